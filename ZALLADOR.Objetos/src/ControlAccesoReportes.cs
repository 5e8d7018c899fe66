/*
 * Describes one access-report row, adding ticket, seat, zone, access and sale fields to Cliente;
 * CompradorControlAccesoReportesFacturaFuncionID deduplicates these rows by FacturaFuncionID.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class ControlAccesoReportes : Cliente
    {
        public int TicketID { get; set; }
        public string ticketFila { get; set; }
        public string asiento { get; set; }
        public string ZonaNombre { get; set; }
        public bool Acceso { get; set; }
        public DateTime fechaAcceso { get; set; }
        public DateTime FechaVenta { get; set; }
        public string Orden { get; set; }
        public int FacturaFuncionID { get; set; }
        public string SeccionPuerta { get; set; }
    }
}
