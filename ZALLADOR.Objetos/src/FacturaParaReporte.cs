/*
 * Extends TicketParaReportes with the data for one invoice line in a report: the function and
 * event, the time-zone name, the sale channel and date, the tickets, the discount, the promo code,
 * the subtotal and a currency ISO code. Payment appears twice: as a Pago array and as one
 * flattened payment in PagoID, pagoMonto, TipoPagoID and TipoPagoNombre.
 */
using System;

namespace ZALLADOR.Objetos
{

    public class FacturaParaReporte : TicketParaReportes{

        public int FacturaFuncionid { set; get; }
        public int FuncionID { set; get; }
        public string NombreEvento { set; get; }
        public string TimeZoneNombre { set; get; }
        public Ticket[] Tickets { set; get; }
        public string Canal { set; get; }
        public DateTime FechaVenta  { set; get; }

        public Pago[] Pago { set; get; }
        public Decimal MontoDonacion { set; get; }

        /// <summary>
        /// One payment spread over plain fields, so a report row can show it without walking the
        /// Pago array.
        /// </summary>
        public int PagoID { set; get; }
        public decimal pagoMonto { set; get; }
        public int TipoPagoID { set; get; }
        public string TipoPagoNombre { set; get; }
        public string Funcion { set; get; }
        public decimal Descuento { set; get; }
        public string Orden { set; get; }
        public string PromoCode { set; get; }
        public decimal Subtotal { set; get; }
        public string ISO { set; get; }
    }
}
