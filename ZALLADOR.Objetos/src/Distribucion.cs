namespace ZALLADOR.Objetos
{
    using System;

    public partial class Distribucion : Base
    {
        public int SalaID
        { get; set; }

        /// <summary>
        /// A string, not a bool, so its accepted values are set by whatever code fills it.
        /// </summary>
        public string Numerada
        {
            get;
            set;
        }

        public string Nombre
        {
            get;
            set;
        }

        public string Status
        {
            get;
            set;
        }

        public string Imagen
        {
            get;
            set;
        }

        public string MapaFlash
        {
            get;
            set;
        }

        public bool ConMapaHTML
        {
            get;
            set;
        }

        public Zona[] Zonas
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable because the layout can exist without being tied to a show; FuncionFecha is null
        /// in step with it.
        /// </summary>
        public Nullable<int> FuncionID
        {
            set;
            get;
        }

        public Nullable<DateTime> FuncionFecha
        {
            set;
            get;
        }

        public Funcion funcion
        {
            get;
            set;
        }

        public string SalaNombre
        {
            get;set;
        }

        public string RecintoNombre
        {
            get;
            set;
        }

        /// <summary>
        /// Raw image bytes, apart from the Imagen string; either one may be set without the other.
        /// </summary>
        public Byte[] ImagenByte
        {
            get;
            set;
        }

        /// <summary>
        /// Nueva imagen que se envia al abrir el mapa.
        /// </summary>
        public Int32 MapaWebIDNew
        {
            get;
            set;
        }

        /// <summary>
        /// Nueva imagen que se envia al abrir el mapa DE COMPRA.
        /// </summary>
        public Int32 MapaWebID
        {
            get;
            set;
        }

        /// <summary>
        /// Boolean que indica si el mapa tiene listado lateral.
        /// </summary>
        public bool isListBestSeat
        {
            get;
            set;
        }
        /// <summary>
        /// Indica el mapa debe mostrar si es una imagen o un mapa svg
        /// </summary>
        public bool isMap
        {
            get;
            set;
        }

        /// <summary>
        /// Only has meaning when isMap selects the SVG map over the image.
        /// </summary>
        public int MapaSVGID
        {
            get;set;
        }
    }
}
