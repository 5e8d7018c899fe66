/*
 * Plain data rows for the sales reports, with no behavior of their own. DataSeccionReportes
 * carries one sale line per entry type and payment, DataTicketReportes carries one ticket, and
 * Merchant pairs a name with an ID. DataReporteVentas filters sale rows by fecha, links them to a
 * function through the tickets' FacturaFuncionID and FuncionID, and sums payments by tpID. Several
 * properties differ only in letter case, such as fecha and Fecha or FuncionID and funcionID. These
 * are separate values, so the one a report reads must be the one that was filled.
 */
using System;

namespace ZALLADOR.Objetos
{
  /// <summary>
  /// Flat row read for reports, with section, entry type, payment, channel, promo code and
  /// availability fields side by side; the report objects are grouped from rows like this.
  /// </summary>
  public  class DataSeccionReportes
  {
        public string TimeZone { get; set; }
       /// <summary>
       /// FuncionID and funcionID below are two separate properties. DataReporteVentas reads
       /// neither; it finds a sale's function through DataTickets instead.
       /// </summary>
       public int FuncionID { get; set; }
       public string SeccionNombre { get; set; }
       public int Seccionid { get; set; }
       public string tipoEntradaNombre { get; set; }
       /// <summary>
       /// Printed in the Precio column through Monto, so 1500.50 prints as "1500.5".
       /// </summary>
       public decimal TipoEntradaPrecio { get; set; }
       public int TipoEntradaID { get; set; }
       /// <summary>
       /// This is the link to tickets. A row is listed under a function only when a ticket of that
       /// function has the same FacturaFuncionID.
       /// </summary>
       public int facturafuncionID { get; set; }
       public decimal monto { get; set; }
       public string TipoPagonombre { get; set; }
       /// <summary>
       /// Matched against TipoPagosParaReportes.ID when the PDF sums totals per payment type.
       /// </summary>
       public int TipoPagoID { get; set; }
       public int CanalID { get; set; }
       public string Canal { get; set; }
        public string CanalEspañol { get; set; }
       public decimal MontoDonacion { get; set; }
       public int codeID { get; set; }
       public int CantidadDisponible { get; set; }
       public int CantidadAsisgnada { get; set; }
       public int disponibilidadID { get; set; }
       public string codigo { get; set; }
       public decimal descuento { get; set; }
       public bool descuentoPorcentual { get; set; }
       public int PromoCodeID { get; set; }
        /// <summary>
        /// The same payment amount is repeated on every line of that payment. Totals take it from
        /// the first row of each tpID, so one payment of 300 spread over three rows counts 300, not
        /// 900.
        /// </summary>
        public decimal montoPago { get; set; }
        public int facturaID { get; set; }
        public int pagoID { get; set; }
        /// <summary>
        /// Drives both the inclusive date window in EnRango and the order of rows in each
        /// function's table. Fecha below is a different property that the report does not read.
        /// </summary>
        public DateTime fecha { get; set; }
        public int DonacionID { get; set; }
        public int transaccionID { get; set; }
        public string nombreCliente { get; set; }
        public int funcionID { get; set; }
        public DateTime funcionfecha { get; set; }
        public string email { get; set; }
        /// <summary>
        /// Printed in the Orden column.
        /// </summary>
        public string Order { get; set; }
        public string MerchantTransactionID { get; set; }
        public string Tarjeta { get; set; }
        /// <summary>
        /// Nullable, so a row with no ticket price stays apart from a price of zero.
        /// </summary>
        public decimal? precioTickets { get; set; }
        public int cantidadTickets { get; set; }
        public string EventoNombre { get; set; }
        public Merchant Merchant { get; set; }
        public decimal facturaFuncionMonto { get; set; }
        public string ZonaNombre { get; set; }
        public int Zonaid { get; set; }
        public string ISO { get; set; }
        public bool AplicaUSD { get; set; }
        public DateTime Fecha { get; set; }
        public bool esInvitacion { get; set; }
        public decimal Precio { get; set; }
        public string CodAutorizacion { get; set; }
        /// <summary>
        /// Groups a payment's rows for the totals. In LINQ GroupBy every null tpID falls into one
        /// group, so within a payment type all such rows add just one montoPago.
        /// </summary>
        public string tpID { get; set; }
        public string descripcionTipoPago { get; set; }
        public string rut { get; set; }
        /// <summary>
        /// Printed in the Código column.
        /// </summary>
        public string codigopromocode { get; set; }
        public string usuarioNombre { get; set; }
        public string codigoTransaccion { get; set; }
        /// <summary>
        /// Printed with invariant culture, and only when the report asks for the Firmados column.
        /// </summary>
        public int Firmados { get; set; }
        /// <summary>
        /// Rows of the model's EventoFunciones and EventoEspecificos, types this library cannot name.
        /// </summary>
        public dynamic eventof { get; set; }
        public dynamic nee { get; set; }
        public int eventoID { get; set; }
        public string nombreEvento { get; set; }
        public int EventMasterID { get; set; }
        public int EventMasterTipo { get; set; }
        public string APIportal { get; set; }
        public bool tipoEntradaHabilitada { get; set; }
        public bool cupon { get; set; }
        public string zonaConvivencia { get; set; }
    }

    /// <summary>
    /// Flat row of one ticket with its zone, section and channel, for grouping in reports.
    /// </summary>
    public class DataTicketReportes
    {
        /// <summary>
        /// VentasDe reads this FacturaFuncionID together with FuncionID. The lower-case
        /// facturafuncionID further down is a separate property it does not touch.
        /// </summary>
        public int FacturaFuncionID { get; set; }
        public int ID { get; set; }
        public decimal Precio { get; set; }
        public decimal Comision { get; set; }
        public string puesto { get; set; }
        public int TipoEntradaID { get; set; }
        public string tipoEntradaNombre { get; set; }
        public string canal { get; set; }
        public int canalID { get; set; }
        public string Zona { get; set; }
        public string Seccion { get; set; }
        public int seccionid { get; set; }
        public string ZonaNombre { get; set; }
        public int Zonaid { get; set; }
        public DateTime Fecha { get; set; }
        public DateTime FechaFuncion { get; set; }
        public int FacturaID { get; set; }
        public int facturafuncionID { get; set; }
        public int FuncionID { get; set; }
        public string nombreCliente { get; set; }
        public string rut { get; set; }
        public string codigoPersona { get; set; }
        public string tiponombre { get; set; }
        public string canalventa { get; set; }
        public int usuarioFuncionID { get; set; }
        public string usuarioNombre { get; set; }
        public DateTime fecha { get; set; }
        public DateTime funcionfecha { get; set; }
        public string TimeZone { get; set; }
        public string Order { get; set; }
        public string ISO { get; set; }
        public string status { get; set; }
        public string nombreEventoEspecifico { get; set; }
    }

    /// <summary>
    /// A name and ID, reached from a sale row through DataSeccionReportes.Merchant.
    /// </summary>
    public class Merchant
    {
        public string nombre { get; set; }
        public int ID { get; set; }
    }

}
