/*
 * Builds HTML table-row fragments for an email body: a ticket summary row, one detail row per
 * seat, and a promo-code row. Callers set the public properties first (idioma, Estilos, Comision,
 * SubTotal), because the row builders read them instead of taking them as arguments. QrCode has no
 * storage of its own and reads and writes the QrCodePdf image's URL. The two ticket builders
 * return an empty string for a null or empty array, while Promocode always emits a row.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Linq;
using ZALLADOR.Objetos;

namespace ZALLADOR.Pages.EmailBody
{
    public partial class EmailBodySkin : UserControl
    {
        public Confirmacion confirmacion { get; set; }
        public Entrada[] Entradas { get; set; }

        public EntradaDetallada[] EntradaDetalladas { get; set; }

        public string numeroorden { get; set; }

        public string direccion { get; set; }

        public string NumeroTarjeta { get; set; }

        public string Total { get; set; }
        public string TransaccionID { get; set; }

        public string drID { get; set; }

        public string skinid { get; set; }

        public string idioma { get; set; }

        /// <summary>
        /// Indexed by the string keys "--c5", "--c4" and "mostrarCargos"; when null, text falls
        /// back to black and the commission column is left out.
        /// </summary>
        public dynamic Estilos { get; set; }

        public string SubTotal { get; set; }

        public string Comision { get; set; }

        public string DonacionMonto { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        public string QrCode
        {
            get { return QrCodePdf.ImageUrl; }
            set { QrCodePdf.ImageUrl = value; }
        }

        public string TableTickets(Entrada[] entradas)
        {
            StringBuilder texto = new StringBuilder();

            if (entradas != null && entradas.Count() > 0)
            {
                // The font names are written as &quot; entities because this style text goes
                // inside a single-quoted HTML attribute.
                string estilo = string.Format("font-family:  &quot;Trebuchet MS&quot;, &quot;Montserrat&quot;, Helvetica;padding: 0.5rem;vertical-align: top;font-size: .8em;border: 1px solid #D1D1D1;text-align:center;color:{0};", Estilos != null ? Estilos["--c5"] : "#000");

                texto.Append("<tr>");
                // Shows "Entradas" when the lowercased idioma contains "es" (for example "es-CL"),
                // otherwise "Tickets", including when idioma is null.
                texto.Append(string.Format("<td style='{1}'> {0} </td>", (idioma != null && idioma.ToLower().Contains("es")) ? "Entradas" : "Tickets", estilo + "border-right:none;"));
                // Total ticket count; entries with Cantidad 2 and 3 show 5.
                texto.Append(string.Format("<td style='{1}'>{0}</td>", entradas.Sum(x => x.Cantidad), estilo + "border-right:none;border-left:none;"));

                // bool.Parse accepts only "True"/"False" text in any letter case, so any other
                // value under mostrarCargos throws FormatException.
                if (Estilos != null && Estilos["mostrarCargos"] != null && bool.Parse(string.Format("{0}", Estilos["mostrarCargos"])))
                {
                    texto.Append(string.Format("<td style='{1}'>{0}</td>", Comision, estilo + "border-right:none;border-left:none;"));
                }

                // The first cell drops its right border, the middle cells drop both side borders
                // and this last cell drops its left one, so the row looks like one box.
                texto.Append(string.Format("<td style='{1}'>{0}</td>", SubTotal, estilo + "border-left:none;"));
                texto.Append("</tr>");
            }

            return texto.ToString();
        }

        public string TableTicketsSimple(EntradaDetallada[] entradas)
        {
            StringBuilder texto = new StringBuilder();

            if (entradas != null && entradas.Count() > 0)
            {
                string estilo = string.Format("font-family:  &quot;Trebuchet MS&quot;, &quot;Montserrat&quot;, Helvetica;padding: 0.3rem;vertical-align: top;text-transform: uppercase;font-size: .8em;font-weight: bold;text-align:left;color:{0};", Estilos != null ? Estilos["--c4"] : "#000");

                // Each entry gets its own row, with column widths of 40/20/20/20 percent that add
                // up to the full table.
                foreach (var item in entradas)
                {
                    texto.Append("<tr>");
                    texto.Append(string.Format("<td style='width:40%;{1}'> {0} </td>", item.Tipo,estilo));
                    texto.Append(string.Format("<td style='width:20%;{1}'> {0}</td>", item.Puerta, estilo));
                    texto.Append(string.Format("<td style='width:20%;{1}'> {0} </td>", item.Fila, estilo));
                    texto.Append(string.Format("<td style='width:20%;{1}'> {0}</td>", item.Puesto, estilo));
                    texto.Append("</tr>");
                }
            }

            return texto.ToString();
        }

        public string Promocode(string Promocode, string Descuento)
        {
            StringBuilder texto = new StringBuilder();

            // The first cell is left empty and the currency label is fixed to "CLP", giving four
            // columns in all.
            texto.Append("<tr style='height: 25px;'>");
            texto.Append("<td></td>");
            texto.Append(string.Format("<td style='text-align: left; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", Promocode));
            texto.Append(string.Format("<td style='text-align: right; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", "CLP"));
            texto.Append(string.Format("<td style='text-align: right; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", Descuento));
            texto.Append("</tr>");

            return texto.ToString();
        }
    }
}
