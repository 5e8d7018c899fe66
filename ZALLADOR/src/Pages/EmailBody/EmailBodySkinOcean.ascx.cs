/*
 * Produces HTML pieces for a ticket purchase message from an ASP.NET user control. A caller sets
 * the public properties with order values and may set the QR image through QrCode, while the
 * helpers read only their arguments. TableTickets and TableTicketsSimple return bare <tr> rows for
 * the caller's table. TableTicketsSimpleCount returns a complete <table> summarising how many
 * entries share each type, and Promocode returns a single discount row.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using ZALLADOR.Objetos;


namespace ZALLADOR.Pages.EmailBody
{
   public class EmailBodySkinOcean : System.Web.UI.UserControl
   {
      /// <summary>
      /// The getter and setter of QrCode dereference this image, so it must be assigned before
      /// QrCode is used.
      /// </summary>
      protected System.Web.UI.WebControls.Image QrCodePdf;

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

      public string QrCode
      {
         get { return this.QrCodePdf.ImageUrl; }
         set { this.QrCodePdf.ImageUrl = value; }
      }

      /// <summary>
      /// Null or empty input returns an empty string; otherwise this writes one five-cell row per
      /// entry, without a &lt;table&gt; wrapper.
      /// </summary>
      public string TableTickets(Entrada[] entradas)
      {
         System.Text.StringBuilder stb = new System.Text.StringBuilder();

         if (entradas != null && entradas.Count() > 0)
         {
            string css_td = "font-weight: bold;font-family:  &quot;Trebuchet MS&quot;, &quot;Montserrat&quot;, Helvetica;padding: 0.5rem;vertical-align: top;border: 0;color: #909090;font-size: .8em;border: 1px solid #D1D1D1;text-align:center";

            foreach (Entrada i in entradas)
            {
               stb.Append("<tr>");
               stb.Append(string.Format("<td style='{1}'> {0} </td>", i.Tipo, css_td));
               stb.Append(string.Format("<td style='{1}'>{0}</td>", i.Cantidad, css_td));
               stb.Append(string.Format("<td style='{1}'>{0}</td>", i.PrecioBase, css_td));
               stb.Append(string.Format("<td style='{1}'>{0}</td>", i.ComisionWebstring, css_td));
               // The !important declaration right-aligns the final price even though css_td ends
               // with text-align:center.
               stb.Append(string.Format("<td style='text-align: right !important;{1}'>{0}</td>", i.PrecioFinal, css_td));
               stb.Append("</tr>");
            }
         }

         return stb.ToString();
      }

      /// <summary>
      /// Writes three cells per entry at 60/20/20 percent width. A null Fila or Puesto leaves its
      /// cell blank.
      /// </summary>
      public string TableTicketsSimple(EntradaDetallada[] entradas)
      {
         System.Text.StringBuilder stb = new System.Text.StringBuilder();

         if (entradas != null && entradas.Count() > 0)
         {
            string css_td = "font-weight: bold;font-family:  &quot;Trebuchet MS&quot;, &quot;Montserrat&quot;, Helvetica;padding: 0.3rem;vertical-align: top;border: 1px solid #D1D1D1;color: #909090;text-transform: uppercase;font-size: .8em;font-weight: bold;text-align:center";
            foreach (EntradaDetallada i in entradas)
            {
               stb.Append("<tr>");
               stb.Append(string.Format("<td style='width:60%;{1}'> {0} </td>", i.Tipo, css_td));
               stb.Append(string.Format("<td style='width:20%;{1}'> {0} </td>", i.Fila, css_td));
               stb.Append(string.Format("<td style='width:20%;{1}'> {0}</td>", i.Puesto, css_td));
               stb.Append("</tr>");
            }
         }
         return stb.ToString();
      }

      /// <summary>
      /// Unlike the other helpers, this one wraps its rows in its own &lt;table&gt;. Null or empty
      /// input returns an empty string with no table at all.
      /// </summary>
      public string TableTicketsSimpleCount(EntradaDetallada[] entradas)
      {
         System.Text.StringBuilder stb = new System.Text.StringBuilder();

         if (entradas != null && entradas.Count() > 0)
         {
            // Projecting to an anonymous type lets Distinct compare by Tipo value, giving one row
            // per distinct type. Types that differ only in letter case stay separate, even though
            // both display in upper case.
            var tipos = (from c in entradas select new { c.Tipo }).Distinct().ToList();

            string css_td = "font-family:  &quot;Trebuchet MS&quot;, &quot;Montserrat&quot;, Helvetica;vertical-align: top;text-transform: uppercase;";
            stb.Append("<table>");
            foreach (var item in tipos)
            {
               stb.Append("<tr>");
               // Each row counts the entries whose Tipo equals the current one: for types "a",
               // "b", "a" the rows read " A : 2 " and " B : 1 ".
               stb.Append(string.Format("<td style='{2}'> {0} : {1} </td>", item.Tipo.ToUpper(), entradas.ToList().Where(e => e.Tipo == item.Tipo).Count(), css_td));
               stb.Append("</tr>");
            }
            stb.Append("</table>");
         }
         string entradas_string = stb.ToString();
         return entradas_string;
      }

      /// <summary>
      /// Always returns one row, even for null arguments: a spacer cell, the Promocode text, the
      /// fixed "CLP" currency and Descuento, with the last two right-aligned.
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
   }
}
