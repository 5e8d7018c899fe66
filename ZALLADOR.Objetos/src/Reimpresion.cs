/*
 * Models reprinting and resending of tickets. RegistroReimpresionReenvio is the request: a user
 * login and password, a reprint flag, a resend flag and the ticket IDs. Reimpresion records a done
 * reprint with its invoice or invoices and tickets. ReimpresionSolicitud is a reprint request with
 * its authorizing user and status.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class RegistroReimpresionReenvio
    {
        public String LoginUsuario { get; set; }
        public String PasswordUsuario { get; set; }
        /// <summary>
        /// Reimpresion and Reenvio are separate flags, so one request can set either, both or
        /// neither.
        /// </summary>
        public Boolean Reimpresion { get; set; }
        public Boolean Reenvio { get; set; }
        /// <summary>
        /// An array, so one request can cover several tickets at once.
        /// </summary>
        public Int32[] TicketID { get; set; }
        public Int32 AsignadoUsuarioID { get; set; }
    }

    public class Reimpresion
    {
        public Int32 ID { get; set; }
        public Int32 CantidadEntradas { get; set; }
        public Int32 AsignadoUsuarioID { get; set; }
        public Int32 UsuarioID { get; set; }
        public Int32 FacturaID { get; set; }
        public String Observaciones { get; set; }
        public String NombreCliente { get; set; }
        public String RifCliente { get; set; }
        public String Terminal { get; set; }
        public String Usuario { get; set; }
        public DateTime Fecha { get; set; }
        public Factura Factura { get; set; }
        /// <summary>
        /// Holds a single invoice in Factura and several in MultipleFactura; neither is filled from
        /// the other here.
        /// </summary>
        public Factura[] MultipleFactura { get; set; }
        public Boleto[] Tickets { get; set; }
        /// <summary>
        /// Nullable, so a reprint not tied to a transaction or payment leaves them null.
        /// </summary>
        public Int32? TransaccionID { set; get; }
        public Int32? PagoID { set; get; }

    }

    public class ReimpresionSolicitud
    {
        public Int32 ID { get; set; }
        public Int32 UsuarioID { get; set; }
        public Int32 FacturaID { get; set; }
        public Int32 AutorizadoUsuarioID { get; set; }
        public String Observacion { get; set; }
        public DateTime Fecha { get; set; }
        public Factura Factura { get; set; }
        public Boleto[] Tickets { get; set; }
        public Int32 CantidadEntradas { get; set; }
        /// <summary>
        /// Nullable for the same reason as in Reimpresion.
        /// </summary>
        public Int32? TransaccionID { set; get; }
        public Int32? PagoID { set; get; }
        public String NombreUsuario { set; get; }
        public Int32 StatusID { set; get; }
        /// <summary>
        /// An int, not a flag.
        /// </summary>
        public int TestRevert { set; get; }
    }
}
