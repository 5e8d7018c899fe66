/*
 * Subscription definition inheriting Base. It holds bilingual texts, prices and commission ids,
 * date windows, sales limits, a group, a time zone and its events. No field is checked against
 * another.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class Suscripcion:Base
    {
        public string Nombre { get; set; }
        public string Items { get; set; }
        public string ItemsIngles { get; set; }
        public string MensajeIngles { get; set; }
        public string MensajeEspanol { get; set; }
        public decimal MontoOriginal { get; set; }
        /// <summary>
        /// Keeps two separate windows, FechaDesde to FechaFin and FechaInicioVenta to
        /// FechaFinVenta; nothing here checks their order.
        /// </summary>
        public DateTime FechaDesde { get; set; }
        public DateTime FechaFin { get; set; }
        public DateTime FechaInicioVenta { get; set; }
        public DateTime FechaFinVenta { get; set; }
        public int CantidadTicketsporSuscripcion { get; set; }
        public decimal PrecioBase { get; set; }
        public int ComisionID { get; set; }
        public int ComisionWebID { get; set; }
        public int CantidadMaximaAVender { get; set; }
        public string URL { get; set; }
        public string FantasyNameFecha { get; set; }
        public int CantidadTicketsDescuento { get; set; }
        public int MaximoPortalWeb { get; set; }
        public int CantidadVendida { get; set; }
        public GrupoSuscripcion GrupoSuscripcion { get; set; }
        /// <summary>
        /// The time zone is kept as an id and a display name beside the DateTime fields, which hold
        /// no offset of their own.
        /// </summary>
        public string TimeZoneID { get; set; }
        public string TimeZoneNombre { get; set; }
        public EventoSuscripcion[] Eventos { get; set; }
        public int ConsumidorSuscripcionID { get; set; }
    }
}
