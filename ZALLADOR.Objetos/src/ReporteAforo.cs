/*
 * Gives occupancy figures for one zone: total capacity, tickets by state, available count, sale
 * and occupancy percentages, and its sections. Every member is a public field except mapawebID.
 */
using System;
namespace ZALLADOR.Objetos
{
    public class ReporteAforo
    {
        public Int32 ZonaID;
        public Int32 TotalAforo;
        public Int32 TicketsVendidos;
        public Int32 TicketsRetirados;
        public Int32 TicketsSeleccionados;
        public Int32 TicketsProtegidos;
        public Int32 TicketsBloqueados;
        public Int32 TicketsReservados;
        public Int32 CantidadDisponible;
		/// <summary>
		/// Decimals; the class does not compute them from the counts.
		/// </summary>
		public Decimal PorcentajeVenta;
		public Decimal PorcentajeOcupacion;
        public String Zona;
        public Seccion[] Secciones;
		public Int32 DistribucionID;
        public int mapawebID { get; set; }
    }
}
