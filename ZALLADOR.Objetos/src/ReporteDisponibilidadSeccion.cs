/*
 * Holds availability counts for one section in public fields: capacity, assigned, courtesy, sold,
 * withdrawn, blocked, selected, protected and available. The class computes none of them.
 */
using System;


namespace ZALLADOR.Objetos
{
    public class ReporteDisponibilidadSeccion{
		public Int32 SeccionID;
        public Int32 Capacidad;
        public Int32 cantidadAsignada;
        public Int32 disponibilidadID;
        public Int32 TicketsCortesias;
        public Int32 TicketsVendidos;
        public Int32 TicketsRetirados;
        public Int32 Bloqueados;
        public Int32 TicketsSeleccionados;
        public Int32 TicketsProtegidos;
        public Int32 CantidadDisponible;
        public string SeccionNombre;

    }
}
