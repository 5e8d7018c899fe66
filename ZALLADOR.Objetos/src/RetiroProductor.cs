/*
 * Records one RetiroProductor entry tying a ProductoraID, BloqueoID and FuncionID to an amount, a
 * ticket count and a Boleto array.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class RetiroProductor
    {
        public int ID { get; set; }
        public int ProductoraID { get; set; }
        public int BloqueoID { get; set; }
        public int FuncionID { get; set; }
        /// <summary>
        /// Only TerminalID and UsuarioID are nullable; the other ids read 0 when unset.
        /// </summary>
        public int? TerminalID { get; set; }
        public int? UsuarioID { get; set; }
        public decimal MontoTotal { get; set; }
        public int Cantidad { get; set; }
        public string Observacion { get; set; }
        public DateTime Fecha { get; set; }
        public string Descripcion { get; set; }
        public Boleto[] Boletos { get; set; }
        public int idVentaLocal { get; set; }
        public string EmailCliente { get; set; }
        public int PagoID { get; set; }
        
    }
}
