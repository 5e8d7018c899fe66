/*
 * Confirmation-mail control that stores the amounts, card details and confirmation objects as
 * plain properties and sends the QR code to QrCodePdf. TableTicketsSimple turns an
 * EntradaDetallada array into HTML table rows. It returns a string rather than adding controls, so
 * the caller places that string inside a table.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;

namespace ZALLADOR.Pages
{
    public partial class CorreoConfirmacionEventoNuevoSkinColony : System.Web.UI.UserControl
    {
        public string Google { get; set; }
        public string TarjetaHabiente { get; set; }
        public string Direccion { get; set; }
        public string Total { get; set; }

        public string FechaFuncion { get; set; }
        public string SubTotal { get; set; }
        public string Comision { get; set; }
        public string Donacion { get; set; }
        public string Descuento { get; set; }
        public string DescuentoSuscripcion { get; set; }

        public string Iva { get; set; }
        public string IvaPorcentaje { get; set; }
        public string ImpuestoMunicipal { get; set; }
        public string NombreRecinto { get; set; }
        public string NumeroTarjeta { get; set; }
        /// <summary>
        /// confirmacion and Confirmacion are two distinct properties that differ only in case;
        /// setting one leaves the other unchanged.
        /// </summary>
        public ZALLADOR.Objetos.Confirmacion confirmacion { get; set; }
        public ZALLADOR.Objetos.Confirmacion Confirmacion { get; set; }

        public EntradaDetallada[] EntradaDetalladas { get; set; }

        public string numeroorden { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        public string QrCode
        {
            get
            {
                return QrCodePdf.ImageUrl;
            }
            set
            {
                QrCodePdf.ImageUrl = value;
            }
        }


        /// <summary>
        /// Returns an empty string when entradas is null or empty. Otherwise it builds one table
        /// row per entry with cells Tipo, Fila and Puesto at 420, 140 and 140 px, 700 in all.
        /// Values pass through string.Format as given, so a null Fila yields an empty cell. For
        /// example, two entries give two rows and six cells.
        /// </summary>
        public string TableTicketsSimple(EntradaDetallada[] entradas)
        {
            StringBuilder sb = new StringBuilder();
            if (entradas != null && entradas.Count() > 0)
            {
                // &quot; entities keep the font list valid inside the single-quoted style
                // attribute.
                string style = @"font-family:  &quot;Trebuchet MS&quot;,Helvetica;padding: 10px;vertical-align: top;border: 1px solid #FFFFFF;color: #353B47;text-transform: uppercase;font-size: 12px;font-weight: bold;text-align:left";
                foreach (EntradaDetallada entrada in entradas)
                {
                    sb.Append("<tr cellpadding='3'>");
                    // Only the Tipo cell adds padding:0px !important, which overrides the shared
                    // 10px padding.
                    sb.Append(string.Format("<td style='width:420px;{1};padding:0px !important;'> {0} </td>", entrada.Tipo, style));
                    sb.Append(string.Format("<td ' style='width:140px;{1}'> {0} </td>", entrada.Fila, style));
                    sb.Append(string.Format("<td  style='width:140px;{1}'> {0}</td>", entrada.Puesto, style));
                    sb.Append("</tr>");
                }
            }
            return sb.ToString();
        }
    }
}
