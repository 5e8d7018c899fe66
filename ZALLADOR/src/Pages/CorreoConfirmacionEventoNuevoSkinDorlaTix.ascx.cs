/*
 * Confirmation-mail control that stores the amounts, card details, language, skin id and
 * confirmation objects as plain properties and puts the QR image on QrCodePdf. TableTicketsSimple
 * builds the ticket rows as an HTML string with a Puerta column in second place, and the caller
 * inserts that string into a table.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;

namespace ZALLADOR.Pages
{
    public partial class CorreoConfirmacionEventoNuevoSkinDorlaTix : System.Web.UI.UserControl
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
        /// <summary>
        /// skinid and idioma are only stored; idioma here is a string property, not a label as in
        /// the other mail controls.
        /// </summary>
        public string skinid { get; set; }
        public string idioma {  get; set; }
        public string pruebarevert { get; set; }

        public string IvaPorcentaje { get; set; }
        public string ImpuestoMunicipal { get; set; }
        public string NombreRecinto { get; set; }
        public string NumeroTarjeta { get; set; }
        public ZALLADOR.Objetos.Confirmacion confirmacion { get; set; }
        /// <summary>
        /// This property and the lowercase confirmacion are separate; assigning one leaves the
        /// other as it was.
        /// </summary>
        public ZALLADOR.Objetos.Confirmacion Confirmacion { get; set; }

        public Entrada[] Entradas { get; set; }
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
        /// Returns an empty string for null or empty input. Otherwise each entry adds one row of
        /// four cells, Tipo, Puerta, Fila and Puesto, at 390, 100, 100 and 100 px, 690 in all. For
        /// example, a Puerta of "b2" is written as "B2".
        /// </summary>
        public string TableTicketsSimple(EntradaDetallada[] entradas)
        {
            StringBuilder sb = new StringBuilder();
            if (entradas != null && entradas.Count() > 0)
            {
                // The font family uses &quot; entities because the style sits inside a
                // single-quoted attribute.
                string style = @"font-family:  &quot;Trebuchet MS&quot;,Helvetica;padding: 10px;vertical-align: top;border: 1px solid #FFFFFF;color: #353B47;text-transform: uppercase;font-size: 12px;font-weight: bold;text-align:left";

                foreach (EntradaDetallada entrada in entradas)
                {
                    sb.Append("<tr cellpadding='4'>");
                    sb.Append(string.Format("<td style='width:390px;{1};padding:0px !important;'>{0}</td>", entrada.Tipo, style));
                    // ToUpper is called on Puerta directly, so each entry needs a non-null Puerta
                    // or this line throws NullReferenceException. A null Fila or Puesto just
                    // prints as an empty cell.
                    sb.Append(string.Format("<td style='width:100px;{1};'>{0}</td>", entrada.Puerta.ToUpper(), style));
                    sb.Append(string.Format("<td style='width:100px;{1};'>{0} </td>", entrada.Fila, style));
                    sb.Append(string.Format("<td style='width:100px;{1};'>{0}</td>", entrada.Puesto, style));
                    sb.Append("</tr>");
                }
            }
            return sb.ToString();
        }
    }
}
