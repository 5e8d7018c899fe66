/*
 * Builds the HTML body of a purchase confirmation email as a single string, taking ticket rows and
 * amounts from the per-ticket mail data and event, venue, buyer and purchase time from the
 * confirmation record. The lang argument picks English or Spanish labels and also selects
 * localized heading images and the map language. Markup is appended to one StringBuilder in page
 * order: a header with the purchase time, a greeting, an order summary table with totals, an event
 * section with date, venue and map, and a footer with social links and service hours. Amounts are
 * written exactly as they arrive, each preceded by iso as the currency sign.
 */
using System;
using System.Configuration;
using System.Net.Mail;
using System.Text;
using System.Web;
using ZALLADOR.Objetos;
using ZALLADOR.Pages;

namespace ZALLADOR.Model
{
    public partial class Correo
    {
        /// <summary>
        /// Returns the finished HTML document and does not send anything. Only lang equal to "ES"
        /// in any letter case switches the labels to Spanish; any other value keeps English.
        /// numeroorden is shown as the order number. Every amount cell is preceded by its own cell
        /// holding iso.
        /// </summary>
        public string BodyConfirmationMailWithVoucherChileno(string lang, string iso, CorreoConfirmacionEventoPorTicket correo, Confirmacion confirmacion, string numeroorden)
        {
            // A failure in any step, such as a null field reached through confirmacion or correo,
            // reaches the caller as an exception instead of a partly built body.
            try
            {
                // Short local copies of the arguments and record fields used repeatedly in the
                // markup below.
                string signo = iso;
                string evento = confirmacion.nombreEvento;
                string ordenCliente = numeroorden;
                int eventoId = confirmacion.EventoID;

                StringBuilder sb = new StringBuilder();
                DateTime hoy = DateTime.Now;
                // Event image address: the pathimageevent application setting, then the event id,
                // then a fixed size suffix. For example, EventoID 42 gives a name ending in
                // "42_360_182.jpeg". A missing setting is null, and C# concatenation treats null
                // as empty, so only the file name part remains.
                string mapBaseUrl = ConfigurationManager.AppSettings["pathimageevent"] + eventoId.ToString() + "_360_182.jpeg";
                // Builds the map search text from the venue name up to its first '-', then the
                // city, the state with the zip code, and both street lines. For example, "Teatro
                // Central - Sala 1" contributes "Teatro Central " with its trailing space. A name
                // without '-' is used whole. Uri.EscapeDataString percent-escapes spaces and
                // commas so the text can be placed directly in the q parameter of the map link.
                string addressMap = Uri.EscapeDataString(confirmacion.RecintoNombre.Split('-')[0] + ", " + confirmacion.direccion.ciudadRecinto.ciudad + ", " + confirmacion.direccion.ciudadRecinto.Estado + " " + confirmacion.direccion.ZipCode + ", " + confirmacion.direccion.calle1 + " " + confirmacion.direccion.calle2);

                // English labels are the defaults. The block below replaces them when Spanish is
                // requested.
                string t_Hello = "Hello ";
                string t_oc = "this is your order confirmation for:";
                string t_ordersummary = "Order summary";
                string t_tipo = "Type";
                string t_Cant = "Qty";
                string t_precio = "Price";
                string t_service = "Service fees:";
                string t_pcode = "Promo codes:";
                string t_donations = "Donations:";
                string t_about = "About the event";
                string t_social = "WE ARE SOCIAL!";
                string t_customer = "Customer service hours";
                string t_HOURS = "Mon - Fri: 9:00  to 19:00 / Sat: 10:00 to 18:00";
                string t_call = "";
                string t_order = "Order ";
                // ToUpper makes the test case-insensitive, so "es" and "Es" also match. A null
                // lang throws here.
                if (lang.ToUpper() == "ES")
                {
                    t_Hello = "Hola ";
                    t_oc = "esta es tu confirmación de compra para:";
                    t_ordersummary = "Resumen de compra";
                    t_tipo = "Tipo";
                    t_Cant = "Cant";
                    t_precio = "Precio";
                    t_service = "Cargo de Servicio:";
                    t_pcode = "Código promocional:";
                    t_donations = "Donación:";
                    t_about = "Acerca del evento";
                    t_customer = "Horario de atención al cliente";
                    t_HOURS = "Lun - Vie: 9:00 a 19:00 / Sab: 10:00 a 18:00";
                    t_call = "";
                    t_social = "SIGUENOS EN:";
                    t_order = "Número de Orden ";
                }

                sb.AppendLine("<!DOCTYPE HTML PUBLIC '-//W3C//DTD HTML 4.0 Transitional//EN'>");
                sb.AppendLine("<HTML><HEAD><META http-equiv=Content-Type content='text/html; charset=iso-8859-1'>");
                sb.AppendLine("</HEAD><BODY style='background-color:#f2f2f2;'>");

                // A grey centred wrapper holds one white table of at most 650px. All content down
                // to the event section lives inside that table. It closes on the line after the
                // map.
                sb.AppendLine("<div style='min-width:650px;background-color:#f2f2f2;' align='center'>");
                sb.AppendLine("<table style='max-width:650px;'><tr><td style='height:20px;width:100%'></td></tr></table>");
                sb.AppendLine("<TABLE style='max-width:650px;background-color:#FFF'>");
                sb.AppendLine("<tr><td style='padding-left:5px;padding-right:5px;'>");

                sb.AppendLine("<TABLE style='max-width:650px;width:100%;'><TR>");
                sb.AppendLine("<td align='left' style='max-width:50%;text-align:left;'>");
                sb.AppendLine("<img width='80' src='http://intapi.rennemex.example/Pages/images/TM.png' /></td>");
                sb.AppendLine("<TD align='right' style='max-width:100%;font-size:14px;color:#434343;text-align:right:font-family:Helvetica'>");
                // The purchase time is written with its parameterless ToString and is not
                // HTML-encoded.
                sb.AppendLine(confirmacion.FechaHoraCompra.ToString() + "</TD></TR></TABLE></td></tr>");
                sb.AppendLine("<tr><td height='30'></td></tr>");

                sb.AppendLine("<TR><TD style='padding-left:20px;'><TABLE align=Left>");
                // Greets the buyer by the first whitespace-separated word of the cardholder name.
                // For example, "Ana María Pérez" becomes "Ana". The word is HTML-encoded.
                sb.AppendLine("<TR><TD><FONT face=Helvetica color=#434343 size=5><B>" + t_Hello + HttpUtility.HtmlEncode(confirmacion.tarjetahabiente.Split()[0]) + ",</B></FONT>");
                sb.AppendLine("</TD></TR><TR><TD>");
                sb.AppendLine("<FONT  face=Helvetica color=#434343 size=3>" + t_oc + "<BR /></FONT>");
                sb.AppendLine("</TD></TR><TR><TD><FONT face=Helvetica  color=#0065A8 size=5><B> " + HttpUtility.HtmlEncode(evento) + " <BR /></B></FONT>");
                sb.AppendLine("</TD></TR></TABLE></TD></TR>");

                sb.AppendLine("<tr><td><TABLE><tr><td style='height: 35px;'></td></tr></TABLE></td></tr>");

                sb.AppendLine("<tr><td style='padding-left:20px;'>");
                sb.AppendLine("<table>");
                sb.AppendLine("<tr><td><FONT  face=Helvetica color=#0065A8 size=4><B>" + t_ordersummary + "</B></FONT><BR /></td></tr>");
                // The order number is HTML-encoded and shown after a '#'.
                sb.AppendLine("<tr><td><FONT  face=Helvetica color=#434343 size=4>" + t_order + "<B>#" + HttpUtility.HtmlEncode(ordenCliente) + " </B></FONT></td></tr>");
                sb.AppendLine("</table></td></tr><tr><td><TABLE><tr><td style='height: 5px;'></td></tr></TABLE></td></tr>");

                sb.AppendLine("<tr><td style='padding-left: 20px;padding-right: 20px;'>");
                sb.AppendLine("<table style='max-width:650px;width:100%'>");
                sb.AppendLine("<tr><td width='100%'>");

                // Two inline-block tables sit side by side: the image at most 205px wide and the
                // price grid at most 350px. On a narrow screen the second one wraps below the
                // first.
                sb.AppendLine("<TABLE style=' display: inline-block;vertical-align: top;margin-top:15px;width: 100%;max-width: 205px;margin-right: 10px;'>");
                sb.AppendLine("<tr style='padding:0px;'>");
                sb.AppendLine("<TD style='padding:0px; '>");
                // Although it is held in mapBaseUrl, this is the event image address built from
                // the setting above. It is inserted into the src attribute without encoding.
                sb.AppendLine("<img style='max-width: 200px;width:200px;' src='" + mapBaseUrl + "' />");
                sb.AppendLine("</TD></tr></TABLE>");

                sb.AppendLine("<TABLE style='display: inline-block;vertical-align: top;margin-top:15px;max-width: 350px;'>");
                sb.AppendLine("<tr style='padding:0px;'>");
                sb.AppendLine("<TD style='padding:0px;'>");
                // The summary grid has four columns: type, quantity, a currency-sign column and
                // the amount. Every later row keeps four cells so signs and amounts line up.
                sb.AppendLine("<TABLE><TR><TD style='width: 110px;padding:0px;'><FONT  face=Helvetica color=#434343 size=4><B>" + t_tipo + "</B></FONT></TD>");
                sb.AppendLine("<TD style='padding:0px;text-align:center;'><FONT  face=Helvetica color=#434343 size=4><B>" + t_Cant + "</B></FONT></TD>");
                sb.AppendLine("<TD style='padding:0px;'></TD>");
                sb.AppendLine("<TD style='padding:0px; text-align:right;'><FONT  face=Helvetica color=#434343 size=4><B>" + t_precio + "</B></FONT></TD>");
                sb.AppendLine("</TR><tr><td colspan='4'><HR style='border-top: dashed 1px #f2f2f2;margin-top:0px;' /></td>");
                sb.AppendLine("</tr>");
                // Writes one row per ticket entry. An empty list leaves only the header and the
                // dashed separators. Tipo is HTML-encoded, while Cantidad and PrecioFinal are
                // appended through their string form as given.
                foreach (var row in correo.Entradas)
                {
                    sb.AppendLine("<TR><TD style='font-size:14px;'><FONT  face=Helvetica color=#808284> " + HttpUtility.HtmlEncode(row.Tipo) + " </FONT></TD>");
                    sb.AppendLine("<TD style='text-align:center;font-size:14px;'><FONT face=Helvetica  color=#808284> " + row.Cantidad + " </FONT></TD>");
                    sb.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica  color=#808284>" + signo + "</FONT></TD>");
                    sb.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica  color=#808284> " + row.PrecioFinal + " </FONT></TD></TR>");
                }

                sb.AppendLine("<tr><td colspan='4'><HR style='border-top: dashed 1px #f2f2f2;' /></td>");
                sb.AppendLine("</tr>");

                // Rows from here start with an empty cell so that the label falls in the quantity
                // column. The service fee row is always written, even when Comision is zero.
                sb.AppendLine("<TR style='height:25px;'><td></td>");
                sb.AppendLine("<TD style='text-align:left;font-size:14px;'><FONT face=Helvetica  color=#808284>" + t_service + "</FONT></TD>");
                sb.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica  color=#808284>" + signo + "</FONT></TD>");
                sb.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica color=#808284>" + correo.Comision + "</FONT></TD>");
                sb.AppendLine("</TR>");

                // The discount row appears only when Descuento is non-empty and not exactly the
                // text "0". The test compares text, so "0.00" still produces a row.
                if (!string.IsNullOrEmpty(correo.Descuento) && correo.Descuento != "0")
                {
                    sb.AppendLine("<TR style='height:25px;'><td></td><TD style='text-align:left;font-size:14px;'><FONT face=Helvetica  color=#808284>" + t_pcode + "</FONT></TD>");
                    sb.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica  color=#808284>" + signo + "</FONT></TD>");
                    sb.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica  color=#808284>" + (string.IsNullOrEmpty(correo.Descuento) ? "0" : correo.Descuento) + "</FONT></TD>");
                    sb.AppendLine("</TR>");
                }

                // Donation follows the same rule as the discount: it appears only for non-empty
                // text other than "0".
                if (!string.IsNullOrEmpty(correo.Donacion) && correo.Donacion != "0")
                {
                    sb.AppendLine("<TR style='height:25px;'><td></td><TD style='text-align:left;font-size:14px;'><FONT  face=Helvetica  color=#808284>" + t_donations + "</FONT></TD>");
                    sb.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT  face=Helvetica  color=#808284>" + signo + "</FONT></TD>");
                    sb.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT  face=Helvetica  color=#808284>" + (string.IsNullOrEmpty(correo.Donacion) ? "0" : correo.Donacion) + "</FONT></TD>");
                    sb.AppendLine("</TR>");
                }

                sb.AppendLine("<tr><td></td><td colspan='3'><hr style='border:1px solid #F2F2F2;margin-bottom: 5px;margin-top: 0px;' /></td></tr>");
                // The TOTAL label is the same in both languages. The total is printed as supplied;
                // the rows above are never summed here.
                sb.AppendLine("<TR><td></td><TD style='text-align:left;'><FONT face=Helvetica  color=#434343 size=3><B>TOTAL</B></FONT></TD>");
                sb.AppendLine("<TD style='text-align:right;'><FONT face=Helvetica  color=#434343 size=3><B>" + signo + "</B></FONT></TD>");
                sb.AppendLine("<TD style='text-align:right;'><FONT  face=Helvetica color=#434343 size=3><B>  " + correo.Total + "  </B></FONT></TD>");
                // Closes the summary grid, the side-by-side container and the order summary row in
                // that order.
                sb.AppendLine("</TR></TABLE></TD></tr></TABLE></td></tr></table></td></tr>");


                sb.AppendLine("<tr><td height='30'></td></tr>");
                sb.AppendLine("<tr><td style='padding-left:20px;padding-right:20px;'><FONT  face=Helvetica  color=#0065A8 size=4><B>" + t_about + "</B></FONT><BR /></td></tr>");

                //Donde y cuando
                sb.AppendLine("<tr><td style='padding-left:20px;padding-right:20px;'>");
                sb.AppendLine("<table style='width:100%'><tr><td>");

                sb.AppendLine("<TABLE style='display:inline-block;vertical-align:top;margin-top:5px;max-width:230px;margin-right:10px;'>");
                sb.AppendLine("<tr><td style='vertical-align: top;padding:0px;'>");
                // The "when" and "where" headings are images whose file names end with the
                // lowercased lang. For example, "ES" gives "img_printET_when_es.jpg", so each
                // supported language needs its own image pair.
                sb.AppendLine("<img width='140' style='max-width:140px;width:140px;height:37px;' src='http://intapi.rennemex.example/Pages/images/img_printET_when_" + lang.ToLower() + ".jpg' />");
                sb.AppendLine("</td></tr><tr><td style='height:30px;padding:0px;'></td></tr>");
                // The show date is shown as HTML-encoded text under the "when" heading.
                sb.AppendLine("<tr><td style='width: 220px;padding:0px;font-family:Helvetica;color:#434343;font-size:11px;font-weight: 600;'>" + HttpUtility.HtmlEncode(correo.FechaFuncion) + "</td></tr></TABLE>");

                sb.AppendLine("<TABLE style='display:inline-block;vertical-align:top;margin-top:5px;max-width:180px;'>");
                sb.AppendLine("<tr><td style='vertical-align: top;padding:0px'>");
                sb.AppendLine("<img  width='140' style='max-width:140px;width:140px;height:37px;' src='http://intapi.rennemex.example/Pages/images/img_printET_where_" + lang.ToLower() + ".jpg' />");
                sb.AppendLine("</td></tr><tr><td style='height:30px;padding:0px'></td></tr>");
                // The three venue lines are each HTML-encoded and joined with line breaks. A null
                // line is encoded as empty text.
                sb.AppendLine("<tr><td style='width: 190px;padding:0px;font-family:Helvetica;color:#434343;font-size:11px;font-weight: 600;'>" + HttpUtility.HtmlEncode(correo.Donde) + "<br>" + HttpUtility.HtmlEncode(correo.DondeFila2) + "<br>" + HttpUtility.HtmlEncode(correo.DondeFila3) + "</td></tr>");
                sb.AppendLine("</TABLE><TABLE style='display:inline-block;vertical-align:top;text-align:center;margin-top:5px;'>");
                sb.AppendLine("<tr><td style='height:200px;vertical-align: initial;text-align: right; ;padding:0px'>");
                // The link opens a map search for the escaped address built earlier, with the map
                // language set to the lowercased lang. The ampersand is written as an entity
                // because it sits inside an attribute.
                sb.AppendLine(string.Format("<a href='http://maps.google.com/maps?q={0}&amp;hl={1}' target='_blank'>", addressMap, lang.ToLower()));
                // The coordinates fill both the centre and the marker position. Ampersands are
                // written as &amp; inside the HTML attribute so mail clients read them as separate
                // query parameters.
                sb.AppendLine(string.Format("<img width='170' height='120' src='https://maps.googleapis.com/maps/api/staticmap?center={0}&amp;zoom=13&amp;size=170x120&markers=color:gree%7Clabel:C%7C{0}&format=PNG&key=YOUR_GOOGLE_MAPS_API_KEY' alt='" + HttpUtility.HtmlEncode(confirmacion.RecintoNombre) + "' />", HttpUtility.HtmlEncode(confirmacion.CoordenadasGoogle)));
                // Closes the map cell, the event section tables and the white content table opened
                // at the top.
                sb.AppendLine("</a></td></tr></TABLE></td></tr></table></td></tr></TABLE>");

                // The grey footer is the same for both languages except for the heading and
                // service-hours text. The handle and social links are fixed.
                sb.AppendLine("<TABLE style='max-width:650px;background-color:#f2f2f2;width:100%'>");
                sb.AppendLine("<tr bgcolor='#f2f2f2'><td bgcolor='#f2f2f2' align='center' height='20' valign='top' width='100%' style='padding: 0 0 0 0;'>");
                sb.AppendLine("<table style='border-collapse: collapse;' bgcolor='#f2f2f2' width='100%'><tbody>");
                sb.AppendLine("<tr><td style='max-width:560px;padding: 0 0 0 0;' colspan='2' align='center' height='5' valign='top'>");
                sb.AppendLine("&nbsp;");
                sb.AppendLine("</td></tr>");
                sb.AppendLine("<tr><td align='center'><span style='font-size:14px;color:#706f6f;font-weight:bold;font-family:Helvetica'>");
                sb.AppendLine(t_social);
                sb.AppendLine("</span></td></tr><tr><td align='center'>");
                sb.AppendLine("<span style='font-size:12px;color:#706f6f;font-weight:bold;font-family:Helvetica'>");
                sb.AppendLine("@rennemex_cl");
                sb.AppendLine("</span></td></tr><tr>");
                sb.AppendLine("<td align='center'><center><table width='170'><tbody><tr><td width='30'>");
                sb.AppendLine("<a href='https://www.facebook.com/RennemexChile' target='_blank' style='text-decoration: none;'>");
                sb.AppendLine("<img height='30' src='http://intapi.rennemex.example/Pages/images/FACEBOOK.png' />");
                sb.AppendLine("</a></td><td width='40'></td><td width='30'>");
                sb.AppendLine("<a href='https://twitter.com/rennemex_cl' target='_blank' style='text-decoration: none;'>");
                sb.AppendLine("<img height='30' src='http://intapi.rennemex.example/Pages/images/TWITTER.png' />");
                sb.AppendLine("</a></td><td width='40'></td><td width='30'>");
                sb.AppendLine("<a href='https://www.instagram.com/rennemex_cl' target='_blank' style='text-decoration: none;'>");
                sb.AppendLine("<img height='30' src='http://intapi.rennemex.example/Pages/images/INSTAGRAM.png' />");
                sb.AppendLine("</a></td></tr></tbody></table></center></td></tr></tbody></table></td></tr>");

                sb.AppendLine("<tr bgcolor='#f2f2f2' style='border:0px solid;width: 100%;'>");
                sb.AppendLine("<td bgcolor='#f2f2f2' align='center' valign='top' width='100%' style='width: 100%;'>");
                sb.AppendLine("<table width='100%' style='max-width: 600px;width: 100%;'>");
                sb.AppendLine("<tbody><tr><td align='left'>");
                sb.AppendLine("<span style='font-size:10px;color:#434343;font-family:Helvetica Neue,Helvetica'>");
                // The localized service-hours label and hours come from the language block at the
                // top.
                sb.AppendLine(t_customer);
                sb.AppendLine("<br />" + t_HOURS);
                sb.AppendLine("<br />" + t_call);

                sb.AppendLine("</span></td><td align='right'>");
                sb.AppendLine("<a href='http://rennemex.example' target='_blank'>");
                // The logo links to the site home page and closes the footer, the wrapper div and
                // the document.
                sb.AppendLine("<img width='205' src='http://intapi.rennemex.example/Pages/images/rennemex_black.png' /></a>");
                sb.AppendLine("</td></tr></tbody></table></td></tr></TABLE></div></BODY></HTML>");
                // The caller receives the whole document as one string.
                return sb.ToString();
            }
            catch (Exception ex)
            {
                // Passes the caught exception on to the caller. Nothing is logged here and no
                // partial body is returned.
                throw ex;
            }
        }
    }
}
