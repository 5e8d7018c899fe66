/*
 * Represents an invoice. It holds the client's name, email and phone, the channel and ticket
 * count, and the redemption state and date. It also has the municipal tax, VAT and grand total
 * amounts, the commission and IGTF totals, the payments, one entry per function in facturaFuncion,
 * order identifiers, USD amounts, a printed flag, a document number and the box office.
 */
namespace ZALLADOR.Objetos
{
    using System;

    public partial class Factura : Base
    {
        /// <summary>
        /// These five totals are public fields rather than properties, so code that reflects only
        /// over properties will not see them.
        /// </summary>
        public decimal MontoTotalComision;
        public decimal MontoTotalComisionIVA;
        public decimal MontoIGTFTotalFactura;
        public decimal MontoIGTFTickets;
        public decimal MontoIGTFComision;
        public Pago[] Pagos
        {
            get;
            set;
        }

        public DateTime? CanjeFecha
        {
            get;
            set;
        }

        public String NombreCliente
        {
            get;
            set;
        }

        public String EmailCliente
        {
            get;
            set;
        }

        /// <summary>
        /// CanalID, CantidadTickets and Canjeado are nullable, so null is a possible value distinct
        /// from zero.
        /// </summary>
        public int? CanalID
        {
            get;
            set;
        }

        public int? CantidadTickets
        {
            get;
            set;
        }

        public int? Canjeado
        {
            get;
            set;
        }

        public decimal MontoImpuestoMunicipal
        {
            get;
            set;
        }

        public decimal MontoIvaTotal
        {
            get;
            set;
        }

        public decimal MontoTotal
        {
            get;
            set;
        }

        public String Usuario
        {
            get;
            set;
        }

        public DateTime Fecha
        {
            get;
            set;
        }

        /// <summary>
        /// Per-function lines of this invoice; null until assigned.
        /// </summary>
        public FacturaFuncion[] facturaFuncion
        {
            set;
            get;
        }

        public Int32? NumeroOrdenWeb
        {
            get;
            set;
        }

        public string Orden
        {
            get;
            set;
        }

        public string Telefono
        {
            get;
            set;
        }

        public string Suscripcion
        {
            get;
            set;
        }

        public string NombreEvento
        {
            get;
            set;
        }

        public Int32? RecintoID
        {
            get;
            set;
        }

        /// <summary>
        /// AplicaUSD, MontoTotalUSD and MontoConversionUSD are set independently; nothing here
        /// computes the USD amounts from MontoTotal.
        /// </summary>
        public Boolean AplicaUSD
        {
            get;
            set;
        }
        public decimal MontoTotalUSD 
        { 
            get; 
            set; 
        }
        public decimal MontoConversionUSD
        {
            get;
            set;
        }

        public Boolean Impresa
        {
            get;
            set;
        }

        public string NumeroDocumento
        {
            get;
            set;
        }

        public string Taquilla
        {
            get;
            set;
        }
    }
}
