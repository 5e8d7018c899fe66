/*
 * Backs a confirmation email user control with a QR image and ticket tables; alongside the
 * confirmation and payment strings it carries a Productora value. QrCode passes through to the
 * QrCodePdf image control. TableTickets lists each ticket in five columns, including the web
 * commission, and prints the price strings exactly as given. TableTicketsSimple lists type, row
 * and seat, and Promocode adds a single discount row; each builder returns bare tr markup and
 * keeps no state.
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
    public partial class EmailBodySkinNuevo : System.Web.UI.UserControl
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

        public string Productora { get; set; }

        #endregion

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {

        }

     
        /// <summary>
        /// Getter and setter both go to QrCodePdf.ImageUrl, so the value set is exactly what
        /// renders as that image's source.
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

            // A null or zero-length array skips both the style and the loop, returning an empty
            // string.
            if (entradas != null && entradas.Count() > 0)
            {
                String Style = @"font-family:  &quot;Trebuchet MS&quot;, &quot;Montserrat&quot;, Helvetica;padding: 0.5rem;vertical-align: top;border: 0;color: #808080;font-size: .8em;border: 1px solid #D1D1D1;text-align:center";

                foreach (var entrada in entradas)
                {
                    tabla.Append("<tr>");
                    tabla.Append(string.Format("<td style='{1}'> {0} </td>", entrada.Tipo, Style));
                    tabla.Append(string.Format("<td style='{1}'>{0}</td>", entrada.Cantidad, Style));
                    // Prices are formatted as received, with no trimming. A null value renders as
                    // an empty cell because string.Format turns null into an empty string.
                    tabla.Append(string.Format("<td style='{1}'>{0}</td>", entrada.PrecioBase, Style));
                    tabla.Append(string.Format("<td style='{1}'>{0}</td>", entrada.ComisionWebstring, Style));
                    // The leading !important right-align beats the text-align:center that ends
                    // Style, so only this column is right-aligned.
                    tabla.Append(string.Format("<td style='text-align: right !important;{1}'>{0}</td>", entrada.PrecioFinal, Style));
                    tabla.Append("</tr>");
                }
            }

            return tabla.ToString();
        }

        /// <summary>
        /// Builds three cells per detailed ticket sized 60/20/20 percent: type, Fila and Puesto,
        /// styled bold and uppercase.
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
                    tabla.Append(string.Format("<td style='width:60%;{1}'> {0} </td>", entrada.Tipo, Style));
                    tabla.Append(string.Format("<td style='width:20%;{1}'> {0} </td>", entrada.Fila, Style));
                    tabla.Append(string.Format("<td style='width:20%;{1}'> {0}</td>", entrada.Puesto, Style));
                    tabla.Append("</tr>");
                }
            }

            return tabla.ToString();
        }

        /// <summary>
        /// Returns one 25px-high, four-cell row: blank, the code text, CLP and Descuento. Unlike
        /// the ticket rows, it styles text with font tags.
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
