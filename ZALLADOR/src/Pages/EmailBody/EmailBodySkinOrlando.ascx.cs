/*
 * Orlando skin of the confirmation email, built as a user control. Callers set the public
 * properties and call the string builders, which return HTML row markup with each value inserted
 * as it is, without encoding. The builders read only their arguments and share no state. QrCode is
 * the only member that touches a child control, so it needs QrCodePdf to exist before it is used.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;


using ZALLADOR.Objetos;

namespace ZALLADOR.Pages.EmailBody
{
   /// <summary>
   /// Orlando skin. Its builders match the Piaf skin apart from the surrounding markup.
   /// </summary>
   public class EmailBodySkinOrlando : System.Web.UI.UserControl
   {
      /// <summary>
      /// Until this field is set, reading or writing QrCode throws a NullReferenceException.
      /// </summary>
      protected System.Web.UI.WebControls.Image QrCodePdf;

      /// <summary>
      /// These are plain holders with no checks, and none of the builders below read them.
      /// </summary>
      public ZALLADOR.Objetos.Confirmacion confirmacion { get; set; }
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
      public string SubTotal
      {
         get; set;
      }
      public string DonacionMonto { get; set; }
      protected void Page_Load(object sender, EventArgs e)
      {

      }

      /// <summary>
      /// Passes through to the ImageUrl of QrCodePdf.
      /// </summary>
      public string QrCode
      {
         get { return this.QrCodePdf.ImageUrl; }
         set { this.QrCodePdf.ImageUrl = value; }
      }

      /// <summary>
      /// Five-column rows without a table tag. A null or empty array gives an empty string.
      /// </summary>
      public string TableTickets(Entrada[] entradas)
      {
         System.Text.StringBuilder stb = new System.Text.StringBuilder();

         if (entradas != null && entradas.Count() > 0)
         {
            // css_td comes after each cell's own style in the attribute, so its declarations win
            // over earlier ones unless those are marked !important.
            string css_td = "font-family:  &quot;Trebuchet MS&quot;, &quot;Montserrat&quot;, Helvetica;padding: 0.5rem;vertical-align: top;border: 0;color: #808080;font-size: .8em;border: 1px solid #D1D1D1;text-align:center";

            foreach (Entrada i in entradas)
            {
               stb.Append("<tr>");
               stb.Append(string.Format("<td style='{1}'> {0} </td>", i.Tipo, css_td));
               // string.Format renders a null argument as an empty string, so a missing value
               // gives an empty cell rather than an exception.
               stb.Append(string.Format("<td style='{1}'>{0}</td>", i.Cantidad, css_td));
               stb.Append(string.Format("<td style='{1}'>{0}</td>", i.PrecioBase, css_td));
               stb.Append(string.Format("<td style='{1}'>{0}</td>", i.ComisionWebstring, css_td));
               // Right alignment here survives the later text-align:center only because of
               // !important.
               stb.Append(string.Format("<td style='text-align: right !important;{1}'>{0}</td>", i.PrecioFinal, css_td));
               stb.Append("</tr>");
            }
         }

         return stb.ToString();
      }

      /// <summary>
      /// One row per seat at 60/20/20 percent, with no placeholder for empty values.
      /// </summary>
      public string TableTicketsSimple(EntradaDetallada[] entradas)
      {
         System.Text.StringBuilder stb = new System.Text.StringBuilder();

         if (entradas != null && entradas.Count() > 0)
         {
            // Compared with the ticket rows, seat rows use less padding, a darker colour, bold
            // text and uppercase.
            string css_td = "font-family:  &quot;Trebuchet MS&quot;, &quot;Montserrat&quot;, Helvetica;padding: 0.3rem;vertical-align: top;border: 1px solid #D1D1D1;color: #353B47;text-transform: uppercase;font-size: .8em;font-weight: bold;text-align:center";
            foreach (EntradaDetallada i in entradas)
            {
               stb.Append("<tr>");
               // The widths 60, 20 and 20 add up to 100, so the header for this table needs
               // exactly three columns.
               stb.Append(string.Format("<td style='width:60%;{1}'> {0} </td>", i.Tipo, css_td));
               stb.Append(string.Format("<td style='width:20%;{1}'> {0} </td>", i.Fila, css_td));
               stb.Append(string.Format("<td style='width:20%;{1}'> {0}</td>", i.Puesto, css_td));
               stb.Append("</tr>");
            }
         }
         return stb.ToString();
      }

      /// <summary>
      /// A four-cell promo row with CLP as its fixed third cell.
      /// </summary>
      public string Promocode(string Promocode, string Descuento)
      {
         System.Text.StringBuilder stb = new System.Text.StringBuilder();

         stb.Append("<tr style='height: 25px;'>");
         stb.Append("<td></td>");
         stb.Append(string.Format("<td style='text-align: left; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", Promocode));
         // The currency label is a fixed literal and does not depend on the arguments.
         stb.Append(string.Format("<td style='text-align: right; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", "CLP"));
         // The discount is printed exactly as passed, so the caller must hand in an already
         // formatted amount.
         stb.Append(string.Format("<td style='text-align: right; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", Descuento));
         stb.Append("</tr>");

         return stb.ToString();
      }
   }
}
