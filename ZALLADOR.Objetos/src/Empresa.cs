namespace ZALLADOR.Objetos
{
    using System;

    /// <summary>
    /// A producer company; both the nested Direccion and DireccionID are held, and nothing keeps
    /// them in step.
    /// </summary>
    public class Empresa : Base
    {
        /// <summary>
        /// RSLCaja (CajaID) Caja asociada a la productora
        /// </summary>
        public int CajaID
        {
            get;
            set;
        }

        /// <summary>
        /// CajaID en RSLIntegracion, nulable
        /// </summary>
        public int? IntegracionID
        {
            // Null when the company has no counterpart in the integration system.
            get;
            set;
        }

        public string Status
        {
            get;
            set;
        }

        public string Nombre
        {
            get;
            set;
        }

        public string Identificador
        {
            get;
            set;
        }

        /// <summary>
        /// Por facilidad le agrego esta propiedad acá
        /// </summary>
        public Direccion Direccion
        {
            get;
            set;
        }

        public int DireccionID
        {
            get;
            set;
        }

        public string Telefono
        {
            get;
            set;
        }

        public string Logo
        {
            get;
            set;
        }

        /// <summary>
        /// Nothing here stops more than one company from being flagged as principal.
        /// </summary>
        public Boolean principal
        {
            get;
            set;
        }
    }
}
