/*
 * Backs a confirmation email user control that shows a QR image and ticket tables. Callers set the
 * public properties and assign QrCode, which writes straight through to the QrCodePdf image
 * control. They then call the table builders: TableTickets gives a five-column price breakdown,
 * TableTicketsSimple gives type, row and seat per detailed ticket, and Promocode gives a discount
 * row. SinDecimales trims prices for TableTickets only, and no builder keeps state.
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
    public partial class EmailBodyEventosGratuitosChile : System.Web.UI.UserControl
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
        /// There is no backing field: the URL lives in QrCodePdf.ImageUrl. Reading QrCode returns
        /// what that image control holds, and setting it changes the rendered image source.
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
        /// <summary>
        /// Each ticket gives five cells: type, quantity, base price, web commission and final
        /// price, with the three amounts passed through SinDecimales first. Null or empty input
        /// returns an empty string before the style string is built.
        /// </summary>
        public string TableTickets(Entrada[] entradas)
        {
            StringBuilder tabla = new StringBuilder();

            if (entradas != null && entradas.Count() > 0)
            {
                // The font names are quoted with &quot; entities so that the whole style can sit
                // inside a single-quoted style attribute.
                String Style = @"font-family:  &quot;Trebuchet MS&quot;, &quot;Montserrat&quot;, Helvetica;padding: 0.5rem;vertical-align: top;border: 0;color: #808080;font-size: .8em;border: 1px solid #D1D1D1;text-align:center";

                foreach (var entrada in entradas)
                {
                    tabla.Append("<tr>");
                    tabla.Append(string.Format("<td style='{1}'> {0} </td>", entrada.Tipo, Style));
                    tabla.Append(string.Format("<td style='{1}'>{0}</td>", entrada.Cantidad, Style));
                    // SinDecimales drops a trailing separator and two decimal digits when present,
                    // and leaves any other price string as it is. A null one throws
                    // NullReferenceException.
                    tabla.Append(string.Format("<td style='{1}'>{0}</td>", SinDecimales(entrada.PrecioBase), Style));
                    tabla.Append(string.Format("<td style='{1}'>{0}</td>", SinDecimales(entrada.ComisionWebstring), Style));
                    // The right-align comes first but carries !important, so for this cell it
                    // overrides the text-align:center at the end of Style.
                    tabla.Append(string.Format("<td style='text-align: right !important;{1}'>{0}</td>", SinDecimales(entrada.PrecioFinal), Style));
                    tabla.Append("</tr>");
                }
            }

            return tabla.ToString();
        }

        /// <summary>
        /// Example: "12.990,00" has ',' three places from the end, so the result is "12.990".
        /// "12990" has '9' there and comes back unchanged, as does any string shorter than three
        /// characters.
        /// </summary>
        private static string SinDecimales(string precio)
        {
            if (precio.Length >= 3 && !char.IsDigit(precio[precio.Length - 3]))
                return precio.Remove(precio.Length - 3);
            return precio;
        }

        /// <summary>
        /// Builds one row per detailed ticket with type, Fila and Puesto at 60/20/20 percent
        /// widths, styled bold and uppercase. No prices are involved, so nothing is trimmed here,
        /// and null or empty input gives an empty string.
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
        /// Builds a single 25px row: an empty leading cell, the code, CLP and the Descuento amount.
        /// It styles text with font tags rather than the Style string of the ticket tables, and has
        /// four cells against their five.
        /// </summary>
        public string Promocode(string Promocode, string Descuento)
        {
            StringBuilder tabla = new StringBuilder();
            tabla.Append("<tr style='height: 25px;'>");
            tabla.Append("<td></td>");
            tabla.Append(string.Format("<td style='text-align: left; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", Promocode ));
            tabla.Append(string.Format("<td style='text-align: right; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", "CLP"));
            tabla.Append(string.Format("<td style='text-align: right; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", Descuento));
            tabla.Append("</tr>");
            return tabla.ToString();
        }
        #endregion
    }
}
