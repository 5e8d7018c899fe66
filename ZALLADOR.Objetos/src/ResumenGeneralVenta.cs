/*
 * Sums sales from a start date: tickets, amount, commission, total, donation and promo-code
 * amounts. It holds breakdowns by event, day, channel, payment, function and event-by-channel,
 * each as DetalleGeneralVenta rows.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class ResumenGeneralVenta
    {
        public DateTime fechaInicial { set; get; }
        public Int32 CantidadTickets { set; get; }
        public Decimal Monto { set; get; }
        public Decimal Comision { set; get; }
        public Decimal MontoTotal { set; get; }
        public Decimal MontoDonacion { set; get; }
        public Decimal MontoPromocode { set; get; }
        public DetalleGeneralVenta[] Evento { set; get; }
        public DetalleGeneralVenta[] VentasPorDia { set; get; }
        public DetalleGeneralVenta[] Canal { set; get; }
        public DetalleGeneralVenta[] Pagos { set; get; }
        public DetalleGeneralVenta[] Funcion { set; get; }
        public DetalleGeneralVenta[] EventoPorCanal { set; get; }
        /// <summary>
        /// The one breakdown that groups rows under a name through VentaPorCanal rather than
        /// listing them flat.
        /// </summary>
        public VentaPorCanal[] FuncionPorCanal { set; get; }


    }
}
