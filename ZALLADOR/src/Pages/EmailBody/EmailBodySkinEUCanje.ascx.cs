/*
 * Carries a purchase's display values in public properties and builds HTML table-row strings with
 * inline styles for tickets, seats and a promo code. Each row builder works only from its
 * parameters: TableTickets writes the item's stored price strings as they are, with no alternate
 * mode, and none of the builders read the properties. QrCode is a thin wrapper over the QrCodePdf
 * image declared in the designer partial, so it depends on that child control existing.
 */
using ZALLADOR.Objetos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.UI;

namespace ZALLADOR.Pages.EmailBody
{
    public partial class EmailBodySkinEUCanje : UserControl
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
        public string MontoTotalUsd { get; set; }
        public string SubTotal { get; set; }
        public string DonacionMonto { get; set; }
        public bool FuncionAbonada { get; set; }
        public List<Confirmacion.FuncionAbonadaItem> FuncionesAbonada { get; set; }

        public bool EsEfectivoUsd { get; set; } = false;
        /// <summary>
        /// Empty on load; the control computes nothing and relies on the caller setting properties
        /// and passing arrays.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Get and set both dereference QrCodePdf, so they throw NullReferenceException while that
        /// field is null.
        /// </summary>
        public string QrCode
        {
            get { return QrCodePdf.ImageUrl; }
            set { QrCodePdf.ImageUrl = value; }
        }

        public string TableTickets(Entrada[] entradas)
        {
            var builder = new StringBuilder();
            // A null array and an empty array are treated alike, and both give back an empty
            // string.
            if (entradas != null && entradas.Count() > 0)
            {
                // &quot; lets the quoted font names sit inside the single-quoted style attribute.
                var style = "font-family:  &quot;Trebuchet MS&quot;, &quot;Montserrat&quot;, Helvetica;padding: 0.5rem;vertical-align: top;border: 0;color: #808080;font-size: .8em;border: 1px solid #D1D1D1;text-align:center";
                // Each element yields one row of five cells: type, quantity, base price, web fee
                // string and final price. A null element throws on item.Tipo, while a null
                // property just leaves its cell empty.
                foreach (var item in entradas)
                {
                    builder.Append("<tr>");
                    builder.Append(string.Format("<td style='{1}'> {0} </td>", item.Tipo, style));
                    builder.Append(string.Format("<td style='{1}'>{0}</td>", item.Cantidad, style));
                    builder.Append(string.Format("<td style='{1}'>{0}</td>", item.PrecioBase, style));
                    builder.Append(string.Format("<td style='{1}'>{0}</td>", item.ComisionWebstring, style));
                    // Because !important wins over the normal text-align:center later in the
                    // style, this last cell is right-aligned and the others are centred.
                    builder.Append(string.Format("<td style='text-align: right !important;{1}'>{0}</td>", item.PrecioFinal, style));
                    builder.Append("</tr>");
                }
            }
            return builder.ToString();
        }

        public string TableTicketsSimple(EntradaDetallada[] entradas)
        {
            var builder = new StringBuilder();
            // Same guard as TableTickets: no rows are written unless the array has at least one
            // element.
            if (entradas != null && entradas.Count() > 0)
            {
                var style = "font-family:  &quot;Trebuchet MS&quot;, &quot;Montserrat&quot;, Helvetica;padding: 0.3rem;vertical-align: top;border: 1px solid #D1D1D1;color: #353B47;text-transform: uppercase;font-size: .8em;font-weight: bold;text-align:center";

                foreach (var item in entradas)
                {
                    builder.Append("<tr>");
                    // The widths 55%, 15%, 15% and 15% sum to 100% over the type, Puerta, Fila and
                    // Puesto cells. The first cell pads its value with a space on each side.
                    builder.Append(string.Format("<td style='width:55%;{1}'> {0} </td>", item.Tipo, style));
                    builder.Append(string.Format("<td style='width:15%;{1}'> {0} </td>", item.Puerta, style));
                    builder.Append(string.Format("<td style='width:15%;{1}'> {0} </td>", item.Fila, style));
                    builder.Append(string.Format("<td style='width:15%;{1}'> {0}</td>", item.Puesto, style));
                    builder.Append("</tr>");
                }
            }
            return builder.ToString();
        }
        public string Promocode(string Promocode, string Descuento)
        {
            var builder = new StringBuilder();
            // Builds exactly one row. Its first cell is empty, its second holds the code, its
            // third always reads "CLP" and its fourth holds Descuento unformatted. For example,
            // ("X1", "500") yields " X1 ", " CLP ", " 500 ".
            builder.Append("<tr style='height: 25px;'>");
            builder.Append("<td></td>");
            builder.Append(string.Format("<td style='text-align: left; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", Promocode));
            builder.Append(string.Format("<td style='text-align: right; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", "CLP"));
            builder.Append(string.Format("<td style='text-align: right; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", Descuento));
            builder.Append("</tr>");
            return builder.ToString();
        }
    }
}
