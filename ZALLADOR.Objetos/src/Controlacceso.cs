/*
 * Carries the outcome of an access check: the acceso flag and messages, holder and ticket count,
 * seat location, gate, last access time and a tieneConflicto flag.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class ControlAcceso
    {
        public bool acceso { get; set; }
        public string mensaje { get; set; }
        public string debugMessage { get; set; }
        public string nombre { get; set; }
        public int cantidadTickets { get; set; }
        public string seccion { get; set; }
        public string fila { get; set; }
        public string silla { get; set; }
        public DateTime ultimoAcceso { get; set; }
        public string puerta { get; set; }
        public bool tieneConflicto { get; set; }
        public string emailCliente { get; set; }
    }
}
