/*
 * Holds the outcome of a ticket check at entry: the access flag and time, seat, door and section,
 * buyer and payment details, order and ticket IDs, and an error flag with its message.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class AccesoTicketSeguridad
    {
        public bool Acceso { get; set; }
        /// <summary>
        /// Nullable, so an unset access time is null rather than DateTime.MinValue.
        /// </summary>
        public DateTime? FechaAcceso { get; set; }
        public string Descripcion { get; set; }
        public string TipoEntrada { get; set; }
        public string Puestos { get; set; }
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
        /// <summary>
        /// Nullable, so null, false and true are three separate states; the class does not derive
        /// from Base.
        /// </summary>
        public bool? Error { get; set; }
        public string ErrorMessage { get; set; }
        public string OrderType { get; set; }
        public int OrderId { get; set; }
        public string TicketId { get; set; }
        public string Orden { get; set; }
        public string EmailCliente { get; set; }
        public string CedulaCliente { get; set; }
    }

}
