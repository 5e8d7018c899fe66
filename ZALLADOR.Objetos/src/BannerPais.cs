using System;
using System.Runtime.Serialization;

namespace ZALLADOR.Objetos
{
    /// <summary>
    /// Country banner for the home page. Not a data contract, as Base is not: its members and
    /// those of Base (ID) are all serialized.
    /// </summary>
    public class BannerPais : Base
    {
        [DataMember]
        public string EventoNombre { get; set; }
        [DataMember]
        public string TextoPrincipal { get; set; }
        [DataMember]
        public string TextoSecundario { get; set; }
        [DataMember]
        public string Posicion { get; set; }
        [DataMember]
        public bool Boton { get; set; }
        [DataMember]
        public string BotonUrl { get; set; }
        /// <summary>
        /// FechaInicio and FechaFin are read together with the TimeZone field below.
        /// </summary>
        [DataMember]
        public DateTime FechaInicio { get; set; }
        [DataMember]
        public DateTime FechaFin { get; set; }
        [DataMember]
        public string TimeZone { get; set; }
        /// <summary>
        /// Banners are grouped by PaisID. Orden sets their order within the country.
        /// </summary>
        [DataMember]
        public int PaisID { get; set; }
        [DataMember]
        public int Orden { get; set; }
        [DataMember]
        public string Imagen { get; set; }
        [DataMember]
        public string ImagenMovil { get; set; }
        [DataMember]
        public string NombreBanner { get; set; }
        [DataMember]
        public string TextoBoton { get; set; }
    }
}
