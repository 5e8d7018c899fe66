/*
 * Produces HTML fragments for a ticket purchase message from an ASP.NET user control. A caller
 * sets the public properties with order values and may set the QR image through QrCode. The helper
 * methods return table-row markup as strings for ticket lines, seat details, a promo code line and
 * a donation line. The helpers read only their arguments, never the properties, and each starts
 * its own StringBuilder, so they can be called in any order and any number of times.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Configuration;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


using ZALLADOR.Objetos;


namespace ZALLADOR.Pages.EmailBody
{
   public class EmailBodyBELRARIA : System.Web.UI.UserControl
   {
      /// <summary>
      /// QrCode reads and writes this image directly, so using QrCode before this field is assigned
      /// throws a NullReferenceException.
      /// </summary>
      protected System.Web.UI.WebControls.Image QrCodePdf;

      public ZALLADOR.Objetos.Confirmacion confirmacion { get; set; }
      public Entrada[] Entradas { get; set; }
      public EntradaDetallada[] EntradaDetalladas { get; set; }
      public CorreoConfirmacionEventoPorTicketNuevoLago correo { get; set; }
      public string NumeroTarjeta { get; set; }
      public string numeroorden { get; set; }
      public string direccion { get; set; }
      public string TransaccionID { get; set; }
      public string drID { get; set; }
      public string SubTotal { get; set; }
      public string DonacionMonto { get; set; }
      public string Total { get; set; }
      protected void Page_Load(object sender, EventArgs e)
      {
      }

      public string QrCode
      {
         get { return this.QrCodePdf.ImageUrl; }
         set { this.QrCodePdf.ImageUrl = value; }
      }

      /// <summary>
      /// Emits one &lt;tr&gt; per entry with five cells in this order: Tipo, Cantidad, PrecioBase,
      /// ComisionWebstring, PrecioFinal. No &lt;table&gt; tag is added, so the result belongs
      /// inside a five-column table. A null or empty array gives an empty string.
      /// </summary>
      public string TableTickets(Entrada[] entradas)
      {
         System.Text.StringBuilder stb = new System.Text.StringBuilder();

         if (entradas != null && entradas.Count() > 0)
         {
            // The &quot; entities put double quotes around the font names inside the single-quoted
            // style attribute, and the later border: 1px solid overrides the earlier border: 0.
            string css_td = "font-family:  &quot;Trebuchet MS&quot;, &quot;Montserrat&quot;, Helvetica;padding: 0.5rem;vertical-align: top;border: 0;color: #808080;font-size: .8em;border: 1px solid #D1D1D1;text-align:center";

            foreach (Entrada i in entradas)
            {
               stb.Append("<tr>");
               stb.Append(string.Format("<td style='{1}'> {0} </td>", i.Tipo, css_td));
               stb.Append(string.Format("<td style='{1}'>{0}</td>", i.Cantidad, css_td));
               stb.Append(string.Format("<td style='{1}'>{0}</td>", i.PrecioBase, css_td));
               stb.Append(string.Format("<td style='{1}'>{0}</td>", i.ComisionWebstring, css_td));
               // text-align: right !important wins over the text-align:center at the end of
               // css_td, so only the final price cell is right-aligned.
               stb.Append(string.Format("<td style='text-align: right !important;{1}'>{0}</td>", i.PrecioFinal, css_td));
               stb.Append("</tr>");
            }
         }

         return stb.ToString();
      }

      public string TableTicketsSimple(EntradaDetallada[] entradas)
      {
         System.Text.StringBuilder stb = new System.Text.StringBuilder();

         if (entradas != null && entradas.Count() > 0)
         {
            string css_td = "font-family:  &quot;Trebuchet MS&quot;, &quot;Montserrat&quot;, Helvetica;padding: 0.3rem;vertical-align: top;border: 1px solid #D1D1D1;color: #353B47;text-transform: uppercase;font-size: .8em;font-weight: bold;text-align:center";
            foreach (EntradaDetallada i in entradas)
            {
               stb.Append("<tr>");
               // The four widths, 40, 20, 20 and 20 percent, add up to the full row.
               stb.Append(string.Format("<td style='width:40%;{1}'> {0} </td>", i.Tipo, css_td));
               // A null or empty Fila, Puesto or Puerta shows as "-": Fila null and Puesto "12"
               // render as " - " and " 12".
               stb.Append(string.Format("<td style='width:20%;{1}'> {0} </td>", (string.IsNullOrEmpty(i.Fila)) ? "-" : i.Fila, css_td));
               stb.Append(string.Format("<td style='width:20%;{1}'> {0}</td>", (string.IsNullOrEmpty(i.Puesto)) ? "-" : i.Puesto, css_td));
               stb.Append(string.Format("<td style='width:20%;{1}'> {0}</td>", (string.IsNullOrEmpty(i.Puerta)) ? "-" : i.Puerta, css_td));
               stb.Append("</tr>");
            }
         }
         return stb.ToString();
      }

      /// <summary>
      /// Always returns one row, whatever the input: an empty spacer cell, the Promocode text, the
      /// fixed currency "CLP", then Descuento, with the last two right-aligned. A null argument
      /// just leaves its cell blank.
      /// </summary>
      public string Promocode(string Promocode, string Descuento)
      {
         System.Text.StringBuilder stb = new System.Text.StringBuilder();

         stb.Append("<tr style='height: 25px;'>");
         stb.Append("<td></td>");
         stb.Append(string.Format("<td style='text-align: left; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", Promocode));
         stb.Append(string.Format("<td style='text-align: right; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", "CLP"));
         stb.Append(string.Format("<td style='text-align: right; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", Descuento));
         stb.Append("</tr>");

         return stb.ToString();
      }

      /// <summary>
      /// Uses the same four-cell layout as Promocode, putting Donation in the text cell and
      /// Descuento in the amount cell.
      /// </summary>
      public string Donacion(string Donation, string Descuento)
      {
         System.Text.StringBuilder stb = new System.Text.StringBuilder();

         stb.Append("<tr style='height: 25px;'>");
         stb.Append("<td></td>");
         stb.Append(string.Format("<td style='text-align: left; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", Donation));
         stb.Append(string.Format("<td style='text-align: right; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", "CLP"));
         stb.Append(string.Format("<td style='text-align: right; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", Descuento));
         stb.Append("</tr>");

         return stb.ToString();
      }
   }
}
