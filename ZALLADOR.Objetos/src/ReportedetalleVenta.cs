/*
 * One detailed sale row: buyer, event, ticket count, card, channel, ticket type, promo code,
 * email, local and USD totals, commission and currency ISO code.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class ReportedetalleVenta
    {
        public int id { set; get; }
        public int FuncionID { set; get; }
        public DateTime fecha { set; get; }
        public string nombreCliente { set; get; }
        public string nombreEvento { set; get; }
        public int cantidadTicket { set; get; }
        /// <summary>
        /// Nullable, so a sale with no order number leaves it null.
        /// </summary>
        public int? orden { set; get; }
        public string tarjeta { set; get; }
        public string CanalVenta { set; get; } 
        public string TipoEntrada { set; get; }
        public string PromoCode { set; get; }
        public string Email { set; get; }
        public Decimal MontoTotal { set; get; }
        public Decimal MontoTotalUsd { set; get; }
        public Decimal Comision { set; get; }
        public string ISO { set; get; }
    }
}
