/*
 * Holds one row of a sales breakdown: a name, ticket count, local and USD amounts, commission,
 * promo-code and donation amounts, availability, status and channel. ResumenGeneralVenta and
 * VentaPorCanal reuse this one shape for each of their breakdowns.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class DetalleGeneralVenta
    {
        public Int32 ID { get; set; }
        /// <summary>
        /// Nullable, so a row that is not tied to a single event can leave this null.
        /// </summary>
        public Int32? EventoId { get; set; }
        public String Nombre { get; set; }
        public Int32 CantidadTickets { get; set; }
        public DateTime? Fecha { get; set; }
        public Decimal Monto { get; set; }
        public Decimal MontoUSD { get; set; }
        public Decimal Comision { get; set; }
        public Decimal MontoTotal { get; set; }
        public Decimal MontoTotalUsd { get; set; }
        public Decimal ComisionUsd { get; set; }
        public Decimal Promocode { get; set; }
        public Decimal Donacion { get; set; }
        public Int32 Disponibilidad { get; set; }
        public String Status { get; set; }
        public String Canal { set; get; }
    }
}
