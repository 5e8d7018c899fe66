/*
 * Confirmation-mail control that stores the amounts, card details, confirmation objects and a
 * LogoTM flag as plain properties and puts the QR image on QrCodePdf. TableTicketsSimple renders
 * the detailed tickets as an HTML string with Puerta in the last column.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;

namespace ZALLADOR.Pages
{
    public partial class CorreoConfirmacionEventoNuevoSkinJallaBex : System.Web.UI.UserControl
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
        /// confirmacion and Confirmacion differ only in case and are separate properties; setting
        /// one does not set the other.
        /// </summary>
        public ZALLADOR.Objetos.Confirmacion confirmacion { get; set; }
        public ZALLADOR.Objetos.Confirmacion Confirmacion { get; set; }

        public EntradaDetallada[] EntradaDetalladas { get; set; }

        public string numeroorden { get; set; }
        /// <summary>
        /// This is a plain flag that nothing in this class reads.
        /// </summary>
        public bool LogoTM { get; set; }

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
        /// Returns an empty string when entradas is null or has no items. Otherwise it writes one
        /// row per entry with Tipo, Fila, Puesto and Puerta at 270, 140, 140 and 140 px, 690 in
        /// all. Every value, Puerta included, goes to string.Format as is, so a null value gives an
        /// empty cell rather than an exception.
        /// </summary>
        public string TableTicketsSimple(EntradaDetallada[] entradas)
        {
            StringBuilder sb = new StringBuilder();
            if (entradas != null && entradas.Count() > 0)
            {
                // The font family is written with &quot; entities because the whole style is
                // placed inside a single-quoted style attribute.
                string style = @"font-family:  &quot;Trebuchet MS&quot;,Helvetica;padding: 10px;vertical-align: top;border: 1px solid #FFFFFF;color: #353B47;text-transform: uppercase;font-size: 12px;font-weight: bold;text-align:left";
                foreach (EntradaDetallada entrada in entradas)
                {
                    sb.Append("<tr cellpadding='3'>");
                    // Only the Tipo cell has padding:0px !important, which overrides the 10px
                    // padding in the shared style.
                    sb.Append(string.Format("<td style='width:270px;{1};padding:0px !important;'> {0} </td>", entrada.Tipo, style));
                    sb.Append(string.Format("<td style='width:140px;{1}'> {0} </td>", entrada.Fila, style));
                    sb.Append(string.Format("<td style='width:140px;{1}'> {0}</td>", entrada.Puesto, style));
                    sb.Append(string.Format("<td style='width:140px;{1}'> {0}</td>", entrada.Puerta, style));
                    sb.Append("</tr>");
                }
            }
            return sb.ToString();
        }
    }
}
