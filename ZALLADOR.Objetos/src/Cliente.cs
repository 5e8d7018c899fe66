/*
 * Customer record with contact data, an identifier and an address. TicketPorCliente bundles one
 * customer's tickets for an order with a validity flag, a message, the last access time, a
 * validation flag and the order status.
 */
using System;

namespace ZALLADOR.Objetos
{
    public class Cliente : Base
    {
        #region PROPIEDADES

        public string Email { get; set; }

        public string Nombre { get; set; }

        public string Telefono { get; set; }

        public string Identificador { get; set; }
        public int DireccionConsumidorID { get; set; }
        public DireccionConsumidor Direccion { get; set; }

        #endregion
    }

    public class TicketPorCliente
    {
        public Cliente cliente { get; set; }

        public Ticket[] ticket { get; set; }

        public string orden { get; set; }

        public string mensaje { get; set; }

        public bool valido { get; set; }

        public DateTime ultimoAcceso { get; set; }

        public bool validarTickets { get; set; }
        public int StatusOrden { get; set; }
    }
}
