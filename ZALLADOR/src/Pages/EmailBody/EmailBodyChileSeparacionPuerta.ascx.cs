/*
 * Holds the data for a confirmation email user control and builds its HTML table rows as strings.
 * Besides the confirmation, tickets, mail object and order number, it carries TransaccionID and
 * drID strings for the caller to set. TableTickets, Promocode and Donacion are independent: each
 * takes its values as arguments, reads no property, and returns bare tr markup that must sit
 * inside a table.
 */
using ZALLADOR.Objetos;
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ZALLADOR.Pages.EmailBody
{
    /// <summary>
    /// Correo de Confirmacion de Evento No Numerada
    /// </summary>
    public class EmailBodyChileSeparacionPuerta : System.Web.UI.UserControl
    {
        #region Properties
        public Confirmacion confirmacion { get; set; }
        public Entrada[] Entradas { get; set; }
        public CorreoConfirmacionEventoPorTicketNuevoLago correo { get; set; }

        public string numeroorden { get; set; }

        public string TransaccionID { get; set; }

        public string drID { get; set; }
        #endregion

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        #endregion
        #region Methods
        /// <summary>
        /// Emits one row per ticket in array order, each holding Tipo, Cantidad, the literal CLP
        /// and PrecioFinal. With a null or zero-length array the loop is skipped and an empty
        /// string comes back.
        /// </summary>
        public string TableTickets(Entrada[] entradas)
        {
            StringBuilder tabla = new StringBuilder();

            if (entradas != null && entradas.Length > 0)
            {
                foreach (var entrada in entradas)
                {
                    tabla.Append("<tr>");
                    tabla.Append(string.Format("<td style='font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", entrada.Tipo));
                    tabla.Append(string.Format("<td style='text-align: center; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", entrada.Cantidad));
                    // The currency cell is a constant, so every row shows CLP.
                    tabla.Append(string.Format("<td style='text-align: right; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", "CLP"));
                    tabla.Append(string.Format("<td style='text-align: right; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", entrada.PrecioFinal));
                    tabla.Append("</tr>");
                }
            }

            return tabla.ToString();
        }
        /// <summary>
        /// Builds one row of fixed 25px height: a blank first cell, then the code text, CLP and the
        /// Descuento amount. That gives four cells, matching the ticket rows.
        /// </summary>
        public string Promocode(string Promocode, string Descuento)
        {
            StringBuilder tabla = new StringBuilder();
            tabla.Append("<tr style='height: 25px;'>");
            tabla.Append("<td></td>");
            tabla.Append(string.Format("<td style='text-align: left; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", Promocode));
            tabla.Append(string.Format("<td style='text-align: right; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", "CLP"));
            tabla.Append(string.Format("<td style='text-align: right; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", Descuento));
            tabla.Append("</tr>");
            return tabla.ToString();
        }
        /// <summary>
        /// Identical markup to Promocode, with Donation in the label cell and Descuento in the last
        /// cell.
        /// </summary>
        public string Donacion(string Donation, string Descuento)
        {
            StringBuilder tabla = new StringBuilder();
            tabla.Append("<tr style='height: 25px;'>");
            tabla.Append("<td></td>");
            tabla.Append(string.Format("<td style='text-align: left; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", Donation));
            tabla.Append(string.Format("<td style='text-align: right; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", "CLP"));
            tabla.Append(string.Format("<td style='text-align: right; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", Descuento));
            tabla.Append("</tr>");
            return tabla.ToString();
        }
        #endregion
    }
}
