/*
 * One box-office sales row for a web sale: invoice, order, event, function date with time-zone
 * name, ticket type and count, and the total. Each payment method has its own amount, in local and
 * USD forms.
 */
using System;


namespace ZALLADOR.Objetos
{
    public class TaquillaResumenDeVentaWeb
    {
        public int Cantidad { set; get; }
        public decimal Credito { set; get; }
        public decimal Debito { set; get; }
        public decimal Efectivo { set; get; }
        public decimal EfectivoUsd { set; get; }
        public decimal Transferencia { set; get; }
        public string Evento { set; get; }
        public int FacturaId { get; set; }
        public DateTime FuncionFecha { set; get; }
        public string Orden { set; get; }
        public decimal Square { set; get; }
        public string TimeZoneNombre { set; get; }
        public string TipoEntradaNombre { set; get; }
        public decimal Total { set; get; }
        /// <summary>
        /// CreditoUsd and DebitoUsd sit beside MontoCreditoUSD and MontoDebitoUSD, and PagoMovil,
        /// C2P, Zelle and Paypal each have a matching Monto field. The class fills neither member
        /// of any pair from the other.
        /// </summary>
        public decimal CreditoUsd { set; get; }
        public decimal DebitoUsd { set; get; }
        public decimal PagoMovil { set; get; }
        public decimal C2P { set; get; }
        public decimal Zelle { set; get; }
        public decimal Paypal { set; get; }
        public decimal MontoDebitoUSD { get; set; }
        public decimal MontoCreditoUSD { get; set; }
        public decimal MontoPaypal { get; set; }
        public decimal MontoZelle { get; set; }
        public decimal MontoPagoMovil { get; set; }
        public decimal MontoC2P { get; set; }




    }
}
