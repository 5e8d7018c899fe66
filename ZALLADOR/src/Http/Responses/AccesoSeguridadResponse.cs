/*
 * Plain response shape for an order's access check: an error flag and message, the order's type
 * and id, an optional status id, and two lists of nested records, one per ticket and one per
 * refund entry. It holds data only; nothing here fills or checks the fields.
 */
using System;
using System.Collections.Generic;

namespace ZALLADOR.Http.Responses
{
    public class AccesoSeguridadResponse
    {
        /// <summary>
        /// Error starts false and ErrorMessage starts null, so a new instance reads as a success
        /// until a caller sets them.
        /// </summary>
        public bool Error { get; set; } = false;

        public string ErrorMessage { get; set; } = null;

        public string OrderType { get; set; }
        public int OrderId { get; set; }

        /// <summary>
        /// Nullable, so "no status" stays distinct from zero.
        /// </summary>
        public int? FacturaFuncionStatusId { get; set; }

        /// <summary>
        /// Neither list is created here; both stay null until assigned, so readers must check
        /// before looping.
        /// </summary>
        public List<AccesoTicket> Tickets { get; set; }

        public List<Devolucion> Devoluciones { get; set; }

        public class AccesoTicket
        {
            public bool Acceso { get; set; }

            /// <summary>
            /// Null when there is no access time to report, kept apart from a real timestamp.
            /// </summary>
            public DateTime? FechaAcceso { get; set; }

            public string Descripcion { get; set; }

            public string TipoEntrada { get; set; }

            public string Puestos { get; set; }

            /// <summary>
            /// Row and seat are kept as separate strings next to the combined Puestos value;
            /// nothing here keeps them in step.
            /// </summary>
            public string PuestoFila { get; set; }
            public string PuestoSilla { get; set; }
            
            public string Puerta { get; set; }

            public string Comprador { get; set; }

            public string NumeroTarjeta { get; set; }

            public string Merchant { get; set; }

            public string TipoPago { get; set; }

            public string Referencia { get; set; }

            public string SeccionNombre { get; set; }

            public string SeccionPuerta { get; set; }

            public string TicketId { get; set; }

            public string Orden { get; set; }

            public int TicketStatus { get; set; }

            public string EmailCliente { get; set; }

            public string CedulaCliente { get; set; }
        }

        public class Devolucion
        {
            public int Id { get; set; }

            /// <summary>
            /// Not nullable, so an unset value reads as DateTime.MinValue.
            /// </summary>
            public DateTime Fecha { get; set; }

            public string Descripcion { get; set; }
        }
    }
}
