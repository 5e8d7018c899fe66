/*
 * Represents one function's portion of an invoice. It holds the function and event ids, the event
 * name and function date, whether it is a courtesy, the municipal tax, VAT and amount, the parent
 * FacturaID, the tickets and returns, and the redemption count, user and status name.
 */
namespace ZALLADOR.Objetos
{
    using System;
    using System.Timers;

    public partial class FacturaFuncion : Base
    {
        public int FuncionID
        {
            get;
            set;
        }

        public int EventoID
        {
            get;
            set;
        }

        /// <summary>
        /// Both boleto and Tickets are separate arrays of different types; this class does not link
        /// them, and both are null until assigned.
        /// </summary>
        public Boleto[] boleto
        {
            get;
            set;
        }

        /// <summary>
        /// Bool- Indica si es cortesia o general
        /// </summary>
        public bool EsCortesia
        {
            get;
            set;
        }

        /// <summary>
        /// Fecha and FechaFuncion are distinct DateTime values; FechaFuncion is documented as the
        /// function's date.
        /// </summary>
        public DateTime Fecha
        {
            get;
            set;
        }

        /// <summary>
        /// Monto del impuesto municipal, no aplica para todos los paises
        /// </summary>
        public decimal MontoImpuestoMunicipal
        {
            get;
            set;
        }

        public decimal MontoIva
        {
            get;
            set;
        }

        public decimal Monto
        {
            get;
            set;
        }

        public int FacturaID
        {
            get;
            set;
        }

        public Ticket[] Tickets
        {
            get;
            set;
        }

        public Devolucion[] Devoluciones
        {
            get;
            set;
        }

        public string EventoNombre
        {
            get;
            set;
        }

        public int CantidadTickets
        {
            get;
            set;
        }
        /// <summary>
        /// Canjeado is nullable, while CantidadTickets is a plain int that defaults to 0.
        /// </summary>
        public int? Canjeado
        {
            get;
            set;
        }

        public string Usuario
        {
            get;
            set;
        }

        /// <summary>
        /// Holds an array of the same FacturaFuncion type, so one entry can contain nested entries;
        /// nothing here limits the depth.
        /// </summary>
        public FacturaFuncion[] facturaFuncion
        {
            set;
            get;
        }
        /// <summary>
        /// string del status
        /// </summary>
        public String statusNombre
        {
            get;
            set;
        }

        /// <summary>
        /// Datatime de la fecha de la funcion
        /// </summary>
        public DateTime FechaFuncion
        {
            get;
            set;
        }
    }
}
