/*
 * Holds the pieces of a per-show sales summary for reports. The root
 * ResumenVentaPorFuncionesParaReportes gathers arrays of section, promocode, payment type, daily,
 * channel and per-order detail rows, plus one availability block. Values are stored as set except
 * for three computed totals, two aliases that forward to another property, and an email getter
 * that masks on read.
 */
using System;
using System.Linq;

namespace ZALLADOR.Objetos
{
    /// <summary>
    /// Only stores these arrays and keeps no sum across them, so MontoPromocion is set on its own
    /// rather than added up from promocodes.
    /// </summary>
    public class ResumenVentaPorFuncionesParaReportes
    {
        public DateTime fechaInicial { get; set; }
        public Configuracion configuracion { get; set; }

        public VentasPorSeccionParaReportes[] Secciones {get; set;}
        public ResumenPromoCodesParaReportes[] promocodes { get; set; }
        public DisponiblidadTodasFunciones disponibilidad { get; set; }
        public TipoPagosParaReportes[] tipopagos { get; set; }
        public VentasPorDiaReportes[] ventasPorDia { get; set; }
        public VentasPorCanalParaReportes[] ventasPorCanal { get; set; }
        public DetalleVentaReportes[] detalleVentasPorZona { get; set; }
        public decimal MontoPromocion { get; set; }

        
        
    }

    public class VentasPorSeccionParaReportes
    {
        public string SeccionNombre { get; set; }
        public int Seccionid { get; set; }
        /// <summary>
        /// Each section row carries its own ticket-type breakdown in entradas and payment-type
        /// totals in MetodosPAgo.
        /// </summary>
        public TiposEntradaPorSeccionParaReportes[] entradas { get; set; }
        public TipoPagosParaReportes[] MetodosPAgo { get; set; }
    }



    public class TiposEntradaPorSeccionParaReportes
    {
        public string NombreTipoentrada { get; set; }
        public decimal precio { get; set; }
        public int tipoentradaID { get; set; }
        public int CantidadTickets { get; set; }
        /// <summary>
        /// Computed on every read as precio times CantidadTickets and has no setter. For example,
        /// precio 12.50 with 4 tickets gives 50.00. Writing cantidad changes it too, because that
        /// setter writes CantidadTickets.
        /// </summary>
        public decimal total { get { return this.precio * this.CantidadTickets; } }
        public int ID { get; set; }
        /// <summary>
        /// CantidadTickets under the name that the historical summary sets.
        /// </summary>
        public int cantidad { get { return this.CantidadTickets; } set { this.CantidadTickets = value; } }
    }

    public class ResumenPromoCodesParaReportes
    {
        public string Codigo { get; set; }
        public decimal Valor { get; set; }
        public bool Porcentual { get; set; }
        public int Cantidad { get; set; }
        public decimal total { get; set; }
        public int PromoCodeID { get; set; }
    }

    public class DisponiblidadTodasFunciones
    {
        public int Disponibilidad { get; set; }
        public int Vendidos { get; set; }
        /// <summary>
        /// Derived on read as Disponibilidad plus Vendidos and cannot be set directly. For example,
        /// 120 free and 80 sold give 200.
        /// </summary>
        public int TotalAsignado { get { return this.Disponibilidad + this.Vendidos; } }

    }

    public class TipoPagosParaReportes
    {
        /// <summary>
        /// nombre and Nombre are two independent properties that differ only in case; setting one
        /// leaves the other unchanged.
        /// </summary>
        public string nombre { get; set; }
        public decimal total { get; set; }
        public int ID { get; set; }
        public string Nombre { get; set; }
    }

    public class TipoPagosParaReportesPorFactura
    {
        public int facturaID { get; set; }
        public int TipoPagoID { get; set; }
        public int FacturaFuncionID { get; set; }
        public int PagoID { get; set; }
        public string Ente { get; set; }
        public decimal monto { get; set; }
        public int canalID { get; set; }
        
    }
   public class VentasPorCanalParaReportes
   {
        public string Canal { get; set; }
        /// <summary>
        /// total and Monto, and CantidadTickets and Cantidad, are separate stored pairs with no
        /// link between them.
        /// </summary>
        public decimal total { get; set; }
        public int CantidadTickets { get; set; }
        public int CanalID { get; set; }
        public int Cantidad { get; set; }
        public decimal Monto { get; set; }

        
   }

    public class VentasPorDiaReportes
    {
        public decimal total { get; set; }
        public string dia { get; set; }

    }

    public class DetalleVentaReportes
    {
        public int facturafuncionid { get; set; }
        public DateTime fecha { get; set; }
        public string orden { get; set; }
        public string nombre { get; set; }
        public DateTime funcion { get; set; }
        public int CantidadTickets { get; set; }
        public decimal SubTotal { get; set; }
        public string PromoCode { get; set; }
        public string Evento { get; set; }
        public decimal Descuento { get; set; }
        /// <summary>
        /// Computed on read as SubTotal minus Descuento, so 100 with a 15 discount gives 85. A
        /// discount larger than the subtotal makes it negative.
        /// </summary>
        public decimal total { get { return this.SubTotal  - this.Descuento; } }
        public string ISO { get; set; }
        /// <summary>
        /// Uses the same two element types that DetalleVentaPorTransaccionBackstage holds under
        /// Detalletickets and CanalMetodoPago.
        /// </summary>
        public ticketPorZonaDetalleVentaReportes[] Detallletickets { get; set; }
        public CanalMetodoPAgoReportes[] CanalMetodoPago { get; set; }
        public string tipoentrada { get; set; }
        public string puesto { get; set; }
        public string Status { get; set; }
        public string nee { get; set; }
        public decimal valor { get; set; }
        public CheckPreguntasRespuestas[] Checklist { get; set; }
        public int Eventomasterid { get; set; }
        public string Apiportal { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// facturafuncionid under the name that the historical summary sets; CompradorDetalleVentaReportes reads
        /// facturafuncionid.
        /// </summary>
        public int facturaFuncionID { get { return this.facturafuncionid; } set { this.facturafuncionid = value; } }
        public decimal monto { get; set; }
        public string Puesto { get; set; }
        public int SeccionID { get; set; }
        public string SeccionNombre { get; set; }
        public int ZonaID { get; set; }
        public string ZonaNombre { get; set; }
    }

    /// <summary>
    /// A question of a sale's checklist with its answer.
    /// </summary>
    public class CheckPreguntasRespuestas
    {
        public string Pregunta { get; set; }
        public string Respuestas { get; set; }
    }

    public class DetalleVentaPorTransaccionBackstage
    {
        public ticketPorZonaDetalleVentaReportes[] Detalletickets { get; set; }
        public CanalMetodoPAgoReportes[] CanalMetodoPago { get; set; }
    }

    public class ticketPorZonaDetalleVentaReportes
    {
        public string zona { get; set; }
        public string tipoentrada { get; set; }
        public decimal valor { get; set; }
        public int CantidadTickets { get; set; }
        public decimal SubTotal { get; set; }
        public string puesto { get; set; }
    }

    public class CanalMetodoPAgoReportes
    {
        public string Canal { get; set; }
        public string CanalEspañol { get; set; }
        public string TipoPago { get; set; }
        public string Tarjeta { get; set; }
        public string CodigoAutorizacion { get; set; }

        /// <summary>
        /// Backing field for Email: it keeps the full value, and only the getter masks it.
        /// </summary>
        private string _Email;
        public string Email
        {
            get
            {
                // Null, empty, or values without "@" come back unchanged, so the Split below never
                // runs on them.
                if (string.IsNullOrEmpty(_Email) || !_Email.Contains("@"))
                    return _Email;

                // Keeps at most two characters before "@", then six asterisks, then "@" and the
                // text after the first "@". A local part "abcd" becomes "ab******", and a
                // one-letter local part keeps its letter. Only the segment between the first "@"
                // and any second "@" is kept.
                string[] c = _Email.Split('@');
                return c[0].Substring(0, Math.Min(2, c[0].Length)) + "******" + "@" + c[1];
            }
            set { _Email = value; }
        }
        public Merchant Merchant { get; set; }
    }
}
