/*
 * Produces HTML table rows for a membership purchase message from an ASP.NET user control. A
 * caller fills the public properties with order and membership amounts. TableMemberships also
 * reads MontoLegacy from those properties, so MontoLegacy must be set before it is called, while
 * the other helpers use only their arguments. Each helper builds its markup in a fresh
 * StringBuilder and returns it as a string for the caller to place inside a table.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;


using ZALLADOR.Objetos;

namespace ZALLADOR.Pages.EmailBody
{
   public class EmailBodyMembershipUSA : System.Web.UI.UserControl
   {
      public ZALLADOR.Objetos.Confirmacion confirmacion { get; set; }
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
      public string PrecioMembresia { get; set; }
      public string ComisionMembresia { get; set; }
      public string MontoLegacy { get; set; }
      public string PrecioFinal { get; set; }
      public string skinid { get; set; }
      public string idioma { get; set; }
      protected void Page_Load(object sender, EventArgs e)
      {

      }

      /// <summary>
      /// Writes one five-cell row per entry, then one extra row when adicional is not null. That
      /// extra row is added even if entradas is null or empty, so the result can be just that
      /// single row.
      /// </summary>
      public string TableMemberships(Entrada[] entradas, AdicionalMembresia adicional)
      {
         System.Text.StringBuilder stb = new System.Text.StringBuilder();

         if (entradas != null && entradas.Count() > 0)
         {
            // The &quot; entities quote the font names inside the single-quoted style attribute,
            // and the later border: 1px solid overrides border: 0.
            string css_td = "font-family:  &quot;Trebuchet MS&quot;, &quot;Montserrat&quot;, Helvetica;padding: 0.5rem;vertical-align: top;border: 0;color: #808080;font-size: .8em;border: 1px solid #D1D1D1;text-align:center";

            foreach (Entrada i in entradas)
            {
               stb.Append("<tr>");
               stb.Append(string.Format("<td style='{1}'> {0} </td>", i.Tipo, css_td));
               stb.Append(string.Format("<td style='{1}'>{0}</td>", i.Cantidad, css_td));
               stb.Append(string.Format("<td style='{1}'>{0}</td>", i.PrecioBase, css_td));
               stb.Append(string.Format("<td style='{1}'>{0}</td>", i.ComisionWebstring, css_td));
               // The !important right alignment overrides the text-align:center at the end of
               // css_td.
               stb.Append(string.Format("<td style='text-align: right !important;{1}'>{0}</td>", i.PrecioFinal, css_td));
               stb.Append("</tr>");
            }
         }

         if (adicional != null)
         {
            string css_td = "font-family:  &quot;Trebuchet MS&quot;, &quot;Montserrat&quot;, Helvetica;padding: 0.5rem;vertical-align: top;border: 0;color: #808080;font-size: .8em;border: 1px solid #D1D1D1;text-align:center";
            stb.Append("<tr>");
            // An empty first cell, a three-column cell and a last cell make five columns, matching
            // the width of the entry rows above.
            stb.Append(string.Format("<td style='{1}'>{0}</td>", "", css_td));
            stb.Append(string.Format("<td style='{1}' colspan='3'> {0} </td>", adicional.nombre, css_td));
            // The amount comes from the MontoLegacy property, not from adicional; if MontoLegacy
            // was never set, the cell is empty.
            stb.Append(string.Format("<td style='{1}'>{0}</td>", this.MontoLegacy, css_td));
            stb.Append("</tr>");
         }

         return stb.ToString();
      }

      /// <summary>
      /// Writes the same five cells per entry as TableMemberships but adds no extra row. Null or
      /// empty input yields an empty string.
      /// </summary>
      public string TableTickets(Entrada[] entradas)
      {
         System.Text.StringBuilder stb = new System.Text.StringBuilder();

         if (entradas != null && entradas.Count() > 0)
         {
            string css_td = "font-family:  &quot;Trebuchet MS&quot;, &quot;Montserrat&quot;, Helvetica;padding: 0.5rem;vertical-align: top;border: 0;color: #808080;font-size: .8em;border: 1px solid #D1D1D1;text-align:center";

            foreach (Entrada i in entradas)
            {
               stb.Append("<tr>");
               stb.Append(string.Format("<td style='{1}'> {0} </td>", i.Tipo, css_td));
               stb.Append(string.Format("<td style='{1}'>{0}</td>", i.Cantidad, css_td));
               stb.Append(string.Format("<td style='{1}'>{0}</td>", i.PrecioBase, css_td));
               stb.Append(string.Format("<td style='{1}'>{0}</td>", i.ComisionWebstring, css_td));
               stb.Append(string.Format("<td style='text-align: right !important;{1}'>{0}</td>", i.PrecioFinal, css_td));
               stb.Append("</tr>");
            }
         }

         return stb.ToString();
      }

      /// <summary>
      /// Writes three cells per entry at 60, 20 and 20 percent width. A null or empty array yields
      /// an empty string.
      /// </summary>
      public string TableTicketsSimple(EntradaDetallada[] entradas)
      {
         System.Text.StringBuilder stb = new System.Text.StringBuilder();

         if (entradas != null && entradas.Count() > 0)
         {
            string css_td = "font-family:  &quot;Trebuchet MS&quot;, &quot;Montserrat&quot;, Helvetica;padding: 0.3rem;vertical-align: top;border: 1px solid #D1D1D1;color: #353B47;text-transform: uppercase;font-size: .8em;font-weight: bold;text-align:center";
            foreach (EntradaDetallada i in entradas)
            {
               stb.Append("<tr>");
               stb.Append(string.Format("<td style='width:60%;{1}'> {0} </td>", i.Tipo, css_td));
               // Fila and Puesto are written as they are, so a null value leaves the cell blank
               // rather than showing a placeholder.
               stb.Append(string.Format("<td style='width:20%;{1}'> {0} </td>", i.Fila, css_td));
               stb.Append(string.Format("<td style='width:20%;{1}'> {0}</td>", i.Puesto, css_td));
               stb.Append("</tr>");
            }
         }
         return stb.ToString();
      }

      /// <summary>
      /// Always returns one row, even for null arguments: an empty spacer cell, the Promocode text,
      /// the fixed currency "CLP" and Descuento, with the last two right-aligned.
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
