/*
 * Holds a street address as two street lines and a zip code, linked to its city-venue record.
 */
namespace ZALLADOR.Objetos
{
    public class Direccion : Base
    {
        public string calle1
        {
            get;
            set;
        }

        public string calle2
        {
            get;
            set;
        }

        public string ZipCode
        {
            get;
            set;
        }

        /// <summary>
        /// An object reference that stays null until a caller assigns it.
        /// </summary>
        public CiudadRecinto ciudadRecinto
        {
            get;
            set;
        }
    }
}
