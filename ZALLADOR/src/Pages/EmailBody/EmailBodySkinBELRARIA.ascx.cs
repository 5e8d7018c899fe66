/*
 * Backs a confirmation email user control with a QR image and ticket tables, built from caller-set
 * properties and the strings the table methods return. QrCode stores its value in the QrCodePdf
 * image. TableTickets renders four columns (type, quantity, base price and final price), trimming
 * each price in place. TableTicketsSimple adds a door column to the type, row and seat listing,
 * and Promocode gives one discount row; the methods share no state and return bare tr markup.
 */
using ZALLADOR.Objetos;
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ZALLADOR.Pages.EmailBody
{
    /// <summary>
    /// Correo de Confirmacion
    /// </summary>
    public partial class EmailBodySkinBELRARIA : System.Web.UI.UserControl
    {
        #region Properties
        public Confirmacion confirmacion { get; set; }
        public Entrada[] Entradas { get; set; }
        public EntradaDetallada[] EntradaDetalladas { get; set; }

        public string numeroorden { get; set; }

        public string direccion { get; set; }

        public string NumeroTarjeta { get; set; }

        public string Total { get; set; }

        public string TransaccionID { get; set; }

        public string drID { get; set; }

        public string SubTotal { get; set; }

        public string DonacionMonto { get; set; }

        #endregion

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {

        }

     
        /// <summary>
        /// Reads and writes QrCodePdf.ImageUrl directly, so the image control is the only place the
        /// URL lives.
        /// </summary>
        public string QrCode
        {
            set
            {
                this.QrCodePdf.ImageUrl = value;
            }
            get
            {
                return this.QrCodePdf.ImageUrl;
            }
        }
        #endregion

        #region Methods
        public string TableTickets(Entrada[] entradas)
        {
            StringBuilder tabla = new StringBuilder();

            if (entradas != null && entradas.Count() > 0)
            {
                // Style declares border twice; CSS keeps the later 1px solid #D1D1D1 one, so the
                // cells are bordered.
                String Style = @"font-family:  &quot;Trebuchet MS&quot;, &quot;Montserrat&quot;, Helvetica;padding: 0.5rem;vertical-align: top;border: 0;color: #808080;font-size: .8em;border: 1px solid #D1D1D1;text-align:center";

                foreach (var entrada in entradas)
                {
                    tabla.Append("<tr>");
                    tabla.Append(string.Format("<td style='{1}'> {0} </td>", entrada.Tipo, Style));
                    tabla.Append(string.Format("<td style='{1}'>{0}</td>", entrada.Cantidad, Style));
                    // Remove(Length - 4, 3) deletes the three characters before the last one and
                    // keeps that last character. Example: "1234567" (length 7) loses "456" and
                    // becomes "1237". A null price throws NullReferenceException, and one shorter
                    // than four characters throws ArgumentOutOfRangeException.
                    tabla.Append(string.Format("<td style='{1}'>{0}</td>", entrada.PrecioBase.Remove(entrada.PrecioBase.Length - 4, 3), Style));
                    // PrecioFinal gets the same trim. The !important right-align wins over the
                    // center at the end of Style.
                    tabla.Append(string.Format("<td style='text-align: right !important;{1}'>{0}</td>", entrada.PrecioFinal.Remove(entrada.PrecioFinal.Length - 4, 3), Style));
                    tabla.Append("</tr>");
                }
            }

            return tabla.ToString();
        }

        /// <summary>
        /// Builds four cells per detailed ticket at 40/20/20/20 percent: type, Fila, Puesto and
        /// Puerta. Empty or null input yields an empty string.
        /// </summary>
        public string TableTicketsSimple(EntradaDetallada[] entradas)
        {
            StringBuilder tabla = new StringBuilder();

            if (entradas != null && entradas.Count() > 0)
            {
                String Style = @"font-family:  &quot;Trebuchet MS&quot;, &quot;Montserrat&quot;, Helvetica;padding: 0.3rem;vertical-align: top;border: 1px solid #D1D1D1;color: #353B47;text-transform: uppercase;font-size: .8em;font-weight: bold;text-align:center";

                foreach (var entrada in entradas)
                {
                    tabla.Append("<tr>");
                    tabla.Append(string.Format("<td style='width:40%;{1}'> {0} </td>", entrada.Tipo, Style));
                    tabla.Append(string.Format("<td style='width:20%;{1}'> {0} </td>", entrada.Fila, Style));
                    tabla.Append(string.Format("<td style='width:20%;{1}'> {0}</td>", entrada.Puesto, Style));
                    tabla.Append(string.Format("<td style='width:20%;{1}'> {0}</td>", entrada.Puerta, Style));
                    tabla.Append("</tr>");
                }
            }

            return tabla.ToString();
        }

        /// <summary>
        /// Builds one 25px row with a blank first cell, the code, CLP and Descuento, giving four
        /// cells like TableTickets in this class.
        /// </summary>
        public string Promocode(string Promocode , string Descuento)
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
        #endregion
    }
}
