namespace ZALLADOR.Objetos
{
    using System.Xml.Serialization;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// One ticket type line with its price parts; each amount is stored apart and no total is
    /// computed here.
    /// </summary>
    public class Entrada
    {
        public int TipoEntradaID { get; set; }

        /// <summary>
        /// Int- retorna la cantidad de tiquetes
        /// </summary>
        public int Cantidad { get; set; }

        public decimal PrecioBase { get; set; }

        public decimal ImpuestoMunicipal { get; set; }

        public decimal Iva { get; set; }

        /// <summary>
        /// Int- retorna la comision por ticket
        /// </summary>
        public decimal Comision { get; set; }

        public decimal ComisionIva { get; set; }

        /// <summary>
        /// Descripcion del tipo de entrada
        /// </summary>
        public string TipoEntrada { get; set; }
    }
}
