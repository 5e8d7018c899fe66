using System;

namespace ZALLADOR.Objetos
{
    /// <summary>
    /// One sold ticket with its taxes, fee and seat. The fields are public fields, not properties.
    /// </summary>
    public class Boleto : Base
    {
        #region ............. PROPIEDADES ..............
        /// <summary>
        /// Percentages are kept next to the computed amounts, so the amounts can be checked again.
        /// </summary>
        public decimal PorcentajeImpuestoMunicipal;
        public decimal PorcentajeIva;
        public int TicketID;
        public int CanalID;
        public int TipoentradaID;
        public int LocalidadID;
        public int CierreID;
        public int FacturaID;
        public int Correlativo;

        public string Barcode;
        public string Localizador;

        public decimal MontoImpuestoMunicipal;
        public decimal MontoIva;
        public decimal Comision;
        public decimal ComisionIVA;
        /// <summary>
        /// Nullable, because general admission tickets have no seat.
        /// </summary>
        public int? PuestoID;
        public string PuestoNumero;
        public string PuestoFila;
        public decimal PrecioBase;
        public string PuestoWebID;

        public DateTime FechaVenta;
        public DatosAuxiliares DatosAuxiliares;
        public string puerta;
        /// <summary>
        /// The final price paid for the ticket.
        /// </summary>
        public decimal PrecioRef; //PRECIO FINAL CON EL QUE SE ESTÁ COMPRANDO
        public string CedulaCliente;
        /// <summary>
        /// When set, the sale is in US dollars and MontoConversion holds the converted amount.
        /// </summary>
        public bool AplicaUsd;
        public decimal MontoConversion; //PRECIO FINAL CON EL QUE SE ESTÁ COMPRANDO
        public decimal Valor_dolar; //TASA POR LA QUE SE DIVIDEN LOS MONTOS DEL CORREO (1 EN LA MONEDA DE LA FUNCION)
        #endregion
    }
}
