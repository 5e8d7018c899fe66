/*
 * Describes a free event: its name, with descriptions in Spanish and in English, and the date
 * range from Desde to Hasta. It also holds two time strings with two frequency strings, place and
 * address text, a city name and a city-venue id, two images, a maps link and a time zone. It has
 * no constructor, so strings and the time zone start null and dates start at DateTime.MinValue.
 */
namespace ZALLADOR.Objetos
{
    using System;

    public partial class EventosGratuitos
    {
        public Int32 ID
        {
            get;
            set;
        }

        public String Nombre
        {
            get;
            set;
        }

        public String Descripcion
        {
            get;
            set;
        }

        public String DescripcionIngles
        {
            get;
            set;
        }

        public DateTime Desde
        {
            get;
            set;
        }

        public DateTime Hasta
        {
            get;
            set;
        }

        /// <summary>
        /// hora1 and hora2 are strings rather than DateTime values, so this class enforces no
        /// format for them.
        /// </summary>
        public String hora1
        {
            get;
            set;
        }

        public String Direccion
        {
            get;
            set;
        }

        /// <summary>
        /// CiudadRecintoID holds a numeric id, while Ciudad holds a name string; nothing here ties
        /// the two together.
        /// </summary>
        public Int32 CiudadRecintoID
        {
            get;
            set;
        }

        public String Imagen
        {
            get;
            set;
        }

        public String ImagenSecundaria
        {
            get;
            set;
        }

        public String Ciudad
        {
            get;
            set;
        }

        public String hora2
        {
            get;
            set;
        }

        public String frecuencia1
        {
            get;
            set;
        }

        public String frecuencia2
        {
            get;
            set;
        }

        /// <summary>
        /// String - Url de google maps para ver la direccion en el mapa
        /// </summary>
        public String googleMaps
        {
            get;
            set;
        }

        public string lugar
        {
            get;
            set;
        }

        public string detalleLugar
        {
            get;
            set;
        }

        public TimeZone timeZone
        {
            get;
            set;
        }
    }
}
