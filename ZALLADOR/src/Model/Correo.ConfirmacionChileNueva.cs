/*
 * Builds the full HTML body of a purchase confirmation email and returns it as one string; nothing
 * is sent here. Labels start in English and switch to Spanish only when lang is "ES" in any case,
 * while lang is also used lowercased in image names and the map link for every language. Purchase,
 * buyer, event and venue data come from confirmacion, the ticket lines and money amounts from
 * correo, and the currency code and order number are passed in directly. Markup is appended in a
 * fixed order (header, greeting, order summary, event details with map, then the social and
 * service footer), and tags opened in one section are closed in later ones, so lines must be moved
 * or removed in matching open and close pairs.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Configuration;
using System.Net;
using System.Text;

namespace ZALLADOR.Model
{
    public partial class Correo
    {
        /// <summary>
        /// Money values such as PrecioFinal, Comision, Descuento, Donacion and Total are written
        /// exactly as they are held, with no formatting or arithmetic, so the caller must pass them
        /// ready to display; iso is printed in its own column beside each amount.
        /// </summary>
        public String BodyConfirmationMailWithVoucherChilenoNuevo(string lang, string iso, ZALLADOR.Pages.CorreoConfirmacionEventoPorTicketNuevo correo, ZALLADOR.Objetos.Confirmacion confirmacion, string numeroorden)
        {
            try
            {
                var currency= iso;
                var eventName = confirmacion.nombreEvento;
                var orderNumber = numeroorden;
                var eventId = confirmacion.EventoID;

                StringBuilder sb = new StringBuilder();

                // The event image path is the pathimageevent app setting followed by the event id
                // and a fixed size suffix, so event 1234 gives the setting value plus
                // "1234_360_182.jpeg"; a missing setting reads as null, and the concatenation then
                // yields just the relative file name.
                string urlimg = ConfigurationManager.AppSettings["pathimageevent"] + eventId.ToString() + "_360_182.jpeg";

                // This address is used only for the map link. The venue name is cut at its first
                // hyphen, so "Teatro Central - Sala 2" becomes "Teatro Central ", and then city,
                // state, zip and both street lines are appended. A null direccion or ciudadRecinto
                // throws here, before any markup is built.
                string address = confirmacion.RecintoNombre.Split('-')[0] + ", " + confirmacion.direccion.ciudadRecinto.ciudad + ", " + confirmacion.direccion.ciudadRecinto.Estado + " " + confirmacion.direccion.ZipCode + ", " + confirmacion.direccion.calle1 + " " + confirmacion.direccion.calle2;

                // English labels are the defaults; txtSatServiceDate2 is empty in both languages,
                // so the footer emits only an extra line break for it.
                string txtHello = "Hello ";
                string txtOrder = "this is your order confirmation for:";
                string txtOrderDetail = "Order summary";
                string txtType = "Type";
                string txtQty = "Qty";
                string txtPrice = "Price";
                string txtServiceFees = "Service fees:";
                string txtPromotional = "Promo codes:";
                string txtDonation = "Donations:";
                string txtAbout = "About the event";
                string txtSocial = "WE ARE SOCIAL!";
                string txtSatService = "Customer service hours";
                string txtSatServiceDate = "Mon - Fri: 9:00  to 19:00 / Sat: 10:00 to 18:00";
                string txtSatServiceDate2 = "";
                string txtNumeroOrden = "Order ";
                // A null lang throws here; any value other than es or ES, such as "en" or "pt",
                // keeps the English labels.
                if (lang.ToUpper() == "ES")
                {
                    txtHello = "Hola ";
                    txtOrder = "esta es tu confirmación de compra para:";
                    txtOrderDetail = "Resumen de compra";
                    txtType = "Tipo";
                    txtQty = "Cant";
                    txtPrice = "Precio";
                    txtServiceFees = "Cargo de Servicio:";
                    txtPromotional = "Código promocional:";
                    txtDonation = "Donación:";
                    txtAbout = "Acerca del evento";
                    txtSatService = "Horario de atención al cliente";
                    txtSatServiceDate = "Lun - Vie: 9:00 a 19:00 / Sab: 10:00 a 18:00";
                    txtSatServiceDate2 = "";
                    txtSocial = "SIGUENOS EN:";
                    txtNumeroOrden = "Número de Orden ";
                }

                sb.AppendLine("<!DOCTYPE HTML PUBLIC '-//W3C//DTD HTML 4.0 Transitional//EN'>");
                // The declared charset tells mail clients to read the body as ISO-8859-1, so
                // whatever encodes this string for sending has to use that encoding for accented
                // labels like "Código" to display correctly.
                sb.AppendLine("<HTML><HEAD><META http-equiv=Content-Type content='text/html; charset=iso-8859-1'>");
                sb.AppendLine("</HEAD><BODY style='background-color:#f2f2f2;'>");
                sb.AppendLine("<div style='min-width:650px;background-color:#f2f2f2;' align='center'>");

                sb.AppendLine("<table style='max-width:650px;'><tr><td style='height:20px;width:100%'></td></tr></table>");
                sb.AppendLine("<TABLE style='max-width:650px;background-color:#FFF'>");
                sb.AppendLine("<tr><td style='padding-left:5px;padding-right:5px;'>");
                sb.AppendLine("<TABLE style='max-width:650px;width:100%;'><TR>");

                sb.AppendLine("<td align='left' style='max-width:50%;text-align:left;'>");
                sb.AppendLine("<img width='80' src='http://intapi.eventsite.example/Pages/images/TM.png' /></td>");
                sb.AppendLine("<TD align='right' style='max-width:100%;font-size:14px;color:#434343;text-align:right:font-family:Helvetica'>");
                // The purchase time goes through ToString() with no format or culture argument and
                // is not HTML-encoded.
                sb.AppendLine(confirmacion.FechaHoraCompra.ToString() + "</TD></TR></TABLE></td></tr>");

                sb.AppendLine("<tr><td height='30'></td></tr>");

                sb.AppendLine("<TR><TD style='padding-left:20px;'><TABLE align=Left>");
                // The greeting uses the first token of the cardholder name from Split() with no
                // separators, which splits on whitespace without dropping empty entries: "Ana
                // María Pérez" gives "Ana", but a leading space gives an empty name, and a null
                // name throws.
                sb.AppendLine("<TR><TD><FONT face=Helvetica color=#434343 size=5><B>" + txtHello + WebUtility.HtmlEncode(confirmacion.tarjetahabiente.Split()[0]) + ",</B></FONT>");
                sb.AppendLine("</TD></TR><TR><TD>");
                sb.AppendLine("<FONT  face=Helvetica color=#434343 size=3>" + txtOrder + "<BR /></FONT>");
                sb.AppendLine("</TD></TR><TR><TD><FONT face=Helvetica  color=#0065A8 size=5><B> " + WebUtility.HtmlEncode(eventName) + " <BR /></B></FONT>");
                sb.AppendLine("</TD></TR></TABLE></TD></TR>");

                sb.AppendLine("<tr><td><TABLE><tr><td style='height: 35px;'></td></tr></TABLE></td></tr>");



                sb.AppendLine("<tr><td style='padding-left:20px;'>");
                sb.AppendLine("<table>");
                sb.AppendLine("<tr><td><FONT  face=Helvetica color=#0065A8 size=4><B>" + txtOrderDetail + "</B></FONT><BR /></td></tr>");
                // The order number is written after a literal "#" and, unlike the names, is not
                // HTML-encoded.
                sb.AppendLine("<tr><td><FONT  face=Helvetica color=#434343 size=4>" + txtNumeroOrden + "<B>#" + orderNumber + " </B></FONT></td></tr>");

                sb.AppendLine("</table></td></tr><tr><td><TABLE><tr><td style='height: 5px;'></td></tr></TABLE></td></tr>");
                sb.AppendLine("<tr><td style='padding-left: 20px;padding-right: 20px;'>");
                sb.AppendLine("<table style='max-width:650px;width:100%'>");
                sb.AppendLine("<tr><td width='100%'>");

                // The image table and the price table are both inline-block, with max widths of
                // 205px and 350px, so they sit side by side on wide screens and stack on narrow
                // ones.
                sb.AppendLine("<TABLE style=' display: inline-block;vertical-align: top;margin-top:15px;width: 100%;max-width: 205px;margin-right: 10px;'>");

                sb.AppendLine("<tr style='padding:0px;'>");
                sb.AppendLine("<TD style='padding:0px; '>");
                sb.AppendLine("<img style='max-width: 200px;width:200px;' src='" + urlimg + "' />");
                sb.AppendLine("</TD></tr></TABLE>");
                sb.AppendLine("<TABLE style='display: inline-block;vertical-align: top;margin-top:15px;max-width: 350px;'>");
                sb.AppendLine("<tr style='padding:0px;'>");
                sb.AppendLine("<TD style='padding:0px;'>");
                // The price table has four columns: type, quantity, currency and amount. The
                // header leaves the currency column blank, and the separator spans all four.
                sb.AppendLine("<TABLE><TR><TD style='width: 110px;padding:0px;'><FONT  face=Helvetica color=#434343 size=4><B>" + txtType + "</B></FONT></TD>");
                sb.AppendLine("<TD style='padding:0px;text-align:center;'><FONT  face=Helvetica color=#434343 size=4><B>" + txtQty + "</B></FONT></TD>");
                sb.AppendLine("<TD style='padding:0px;'></TD>");
                sb.AppendLine("<TD style='padding:0px; text-align:right;'><FONT  face=Helvetica color=#434343 size=4><B>" + txtPrice + "</B></FONT></TD>");
                sb.AppendLine("</TR><tr><td colspan='4'><HR style='border-top: dashed 1px #f2f2f2;margin-top:0px;' /></td>");
                sb.AppendLine("</tr>");

                // Each ticket gets one row, in the order of correo.Entradas, and only Tipo is
                // HTML-encoded. An empty collection leaves the header and separators with no rows,
                // and a null one throws.
                foreach (ZALLADOR.Pages.Entrada entrada in correo.Entradas)
                {
                    sb.AppendLine("<TR><TD style='font-size:14px;'><FONT  face=Helvetica color=#808284> " + WebUtility.HtmlEncode(entrada.Tipo) + " </FONT></TD>");
                    sb.AppendLine("<TD style='text-align:center;font-size:14px;'><FONT face=Helvetica  color=#808284> " + entrada.Cantidad.ToString() + " </FONT></TD>");
                    sb.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica  color=#808284>" + currency + "</FONT></TD>");
                    sb.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica  color=#808284> " + entrada.PrecioFinal + " </FONT></TD></TR>");
                }

                sb.AppendLine("<tr><td colspan='4'><HR style='border-top: dashed 1px #f2f2f2;' /></td>");
                sb.AppendLine("</tr>");
                // The fee row always appears, even for a zero fee. Its leading empty cell shifts
                // the label into the quantity column, and the discount, donation and total rows
                // repeat that layout.
                sb.AppendLine("<TR style='height:25px;'><td></td>");
                sb.AppendLine("<TD style='text-align:left;font-size:14px;'><FONT face=Helvetica  color=#808284>" + txtServiceFees + "</FONT></TD>");
                sb.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica  color=#808284>" + currency + "</FONT></TD>");
                sb.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica color=#808284>" + correo.Comision + "</FONT></TD>");
                sb.AppendLine("</TR>");

                // The discount row is shown only when Descuento is non-empty and not exactly the
                // string "0", so values such as "0.00" or "0,00" still produce a row.
                if (!String.IsNullOrEmpty(correo.Descuento) && correo.Descuento != "0")
                {
                    sb.AppendLine("<TR style='height:25px;'><td></td><TD style='text-align:left;font-size:14px;'><FONT face=Helvetica  color=#808284>" + txtPromotional + "</FONT></TD>");
                    sb.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica  color=#808284>" + currency + "</FONT></TD>");
                    sb.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica  color=#808284>" + (String.IsNullOrEmpty(correo.Descuento) ? "0" : correo.Descuento) + "</FONT></TD>");
                    sb.AppendLine("</TR>");
                }

                // The donation row follows the same rule as the discount row, comparing Donacion
                // against the string "0".
                if (!String.IsNullOrEmpty(correo.Donacion) && correo.Donacion != "0")
                {
                    sb.AppendLine("<TR style='height:25px;'><td></td><TD style='text-align:left;font-size:14px;'><FONT  face=Helvetica  color=#808284>" + txtDonation + "</FONT></TD>");
                    sb.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT  face=Helvetica  color=#808284>" + currency + "</FONT></TD>");
                    sb.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT  face=Helvetica  color=#808284>" + (String.IsNullOrEmpty(correo.Donacion) ? "0" : correo.Donacion) + "</FONT></TD>");
                    sb.AppendLine("</TR>");
                }
                sb.AppendLine("<tr><td></td><td colspan='3'><hr style='border:1px solid #F2F2F2;margin-bottom: 5px;margin-top: 0px;' /></td></tr>");
                // The TOTAL label is the same in both languages, and correo.Total is shown as
                // given rather than summed from the rows above, so it matches them only if the
                // caller's values agree.
                sb.AppendLine("<TR><td></td><TD style='text-align:left;'><FONT face=Helvetica  color=#434343 size=3><B>TOTAL</B></FONT></TD>");
                sb.AppendLine("<TD style='text-align:right;'><FONT face=Helvetica  color=#434343 size=3><B>" + currency + "</B></FONT></TD>");
                sb.AppendLine("<TD style='text-align:right;'><FONT  face=Helvetica color=#434343 size=3><B>  " + correo.Total + "  </B></FONT></TD>");
                sb.AppendLine("</TR></TABLE></TD></tr></TABLE></td></tr></table></td></tr>");
                sb.AppendLine("<tr><td height='30'></td></tr>");

                sb.AppendLine("<tr><td style='padding-left:20px;padding-right:20px;'><FONT  face=Helvetica  color=#0065A8 size=4><B>" + txtAbout + "</B></FONT><BR /></td></tr>");
                sb.AppendLine("<tr><td style='padding-left:20px;padding-right:20px;'>");

                sb.AppendLine("<table style='width:100%'><tr><td>");
                sb.AppendLine("<TABLE style='display:inline-block;vertical-align:top;margin-top:5px;max-width:230px;margin-right:10px;'>");
                sb.AppendLine("<tr><td style='vertical-align: top;padding:0px;'>");
                // Section images are picked by lang lowercased, so "ES" loads the _when_es image
                // and "EN" the _when_en one; unlike the labels, any other lang value also reaches
                // the file name.
                sb.AppendLine("<img width='140' style='max-width:140px;width:140px;height:37px;' src='http://intapi.eventsite.example/Pages/images/img_printET_when_" + lang.ToLower() + ".jpg' />");
                sb.AppendLine("</td></tr><tr><td style='height:30px;padding:0px;'></td></tr>");
                sb.AppendLine("<tr><td style='width: 220px;padding:0px;font-family:Helvetica;color:#434343;font-size:11px;font-weight: 600;'>" + WebUtility.HtmlEncode(correo.FechaFuncion) + "</td></tr></TABLE>");
                sb.AppendLine("<TABLE style='display:inline-block;vertical-align:top;margin-top:5px;max-width:180px;'>");
                sb.AppendLine("<tr><td style='vertical-align: top;padding:0px'>");
                sb.AppendLine("<img  width='140' style='max-width:140px;width:140px;height:37px;' src='http://intapi.eventsite.example/Pages/images/img_printET_where_" + lang.ToLower() + ".jpg' />");
                sb.AppendLine("</td></tr><tr><td style='height:30px;padding:0px'></td></tr>");
                // Each venue line is HTML-encoded and the lines are joined with <br>.
                // WebUtility.HtmlEncode returns null for null, which concatenates as empty, so a
                // missing line leaves a blank line instead of throwing.
                sb.AppendLine("<tr><td style='width: 190px;padding:0px;font-family:Helvetica;color:#434343;font-size:11px;font-weight: 600;'>" + WebUtility.HtmlEncode(correo.Donde) + "<br>" + WebUtility.HtmlEncode(correo.DondeFila2) + "<br>" + WebUtility.HtmlEncode(correo.DondeFila3) + "</td></tr>");

                sb.AppendLine("</TABLE><TABLE style='display:inline-block;vertical-align:top;text-align:center;margin-top:5px;'>");
                sb.AppendLine("<tr><td style='height:200px;vertical-align: initial;text-align: right; ;padding:0px'>");
                // The map link searches for the address built above, with the map language set to
                // lang lowercased. The &amp; is the escaped query separator inside the attribute,
                // and the address is HTML-encoded rather than URL-encoded.
                sb.AppendLine(String.Format("<a href='http://maps.google.com/maps?q={0}&amp;hl={1}' target='_blank'>", WebUtility.HtmlEncode(address), WebUtility.HtmlEncode(lang.ToLower())));
                // The static map image uses CoordenadasGoogle as both centre and marker through
                // the repeated {0}. The alt text, joined in before formatting, shows the full
                // venue name, including anything after the hyphen.
                sb.AppendLine(String.Format("<img width='170' height='120' src='https://maps.googleapis.com/maps/api/staticmap?center={0}&amp;zoom=13&amp;size=170x120&markers=color:gree%7Clabel:C%7C{0}&format=PNG&key=YOUR_GOOGLE_MAPS_API_KEY' alt='" + WebUtility.HtmlEncode(confirmacion.RecintoNombre) + "' />", WebUtility.HtmlEncode(confirmacion.CoordenadasGoogle)));
                sb.AppendLine("</a></td></tr></TABLE></td></tr></table></td></tr></TABLE>");
                // The footer table comes after the white content table has been closed, so it
                // keeps the gray page background.
                sb.AppendLine("<TABLE style='max-width:650px;background-color:#f2f2f2;width:100%'>");
                sb.AppendLine("<tr bgcolor='#f2f2f2'><td bgcolor='#f2f2f2' align='center' height='20' valign='top' width='100%' style='padding: 0 0 0 0;'>");
                sb.AppendLine("<table style='border-collapse: collapse;' bgcolor='#f2f2f2' width='100%'><tbody>");

                sb.AppendLine("<tr><td style='max-width:560px;padding: 0 0 0 0;' colspan='2' align='center' height='5' valign='top'>");
                sb.AppendLine("&nbsp;");
                sb.AppendLine("</td></tr>");
                sb.AppendLine("<tr><td align='center'><span style='font-size:14px;color:#706f6f;font-weight:bold;font-family:Helvetica'>");
                sb.AppendLine(txtSocial);
                sb.AppendLine("</span></td></tr><tr><td align='center'>");
                sb.AppendLine("<span style='font-size:12px;color:#706f6f;font-weight:bold;font-family:Helvetica'>");
                // The social handle and profile links are fixed and do not change with lang.
                sb.AppendLine("@eventsite_cl");
                sb.AppendLine("</span></td></tr><tr>");
                sb.AppendLine("<td align='center'><center><table width='170'><tbody><tr><td width='30'>");
                sb.AppendLine("<a href='https://www.facebook.com/EventSiteChile' target='_blank' style='text-decoration: none;'>");
                sb.AppendLine("<img height='30' src='http://intapi.eventsite.example/Pages/images/FACEBOOK.png' />");
                sb.AppendLine("</a></td><td width='40'></td><td width='30'>");
                sb.AppendLine("<a href='https://twitter.com/eventsite_cl' target='_blank' style='text-decoration: none;'>");
                sb.AppendLine("<img height='30' src='http://intapi.eventsite.example/Pages/images/TWITTER.png' />");
                sb.AppendLine("</a></td><td width='40'></td><td width='30'>");
                sb.AppendLine("<a href='https://www.instagram.com/eventsite_cl' target='_blank' style='text-decoration: none;'>");
                sb.AppendLine("<img height='30' src='http://intapi.eventsite.example/Pages/images/INSTAGRAM.png' />");
                sb.AppendLine("</a></td></tr></tbody></table></center></td></tr></tbody></table></td></tr>");
                sb.AppendLine("<tr bgcolor='#f2f2f2' style='border:0px solid;width: 100%;'>");
                sb.AppendLine("<td bgcolor='#f2f2f2' align='center' valign='top' width='100%' style='width: 100%;'>");
                sb.AppendLine("<table width='100%' style='max-width: 600px;width: 100%;'>");
                sb.AppendLine("<tbody><tr><td align='left'>");
                sb.AppendLine("<span style='font-size:10px;color:#434343;font-family:Helvetica Neue,Helvetica'>");
                sb.AppendLine(txtSatService);
                sb.AppendLine("<br />" + txtSatServiceDate);
                sb.AppendLine("<br />" + txtSatServiceDate2);
                sb.AppendLine("</span></td><td align='right'>");

                sb.AppendLine("<a href='http://eventsite.example' target='_blank'>");
                sb.AppendLine("<img width='205' src='http://intapi.eventsite.example/Pages/images/eventsite_black.png' /></a>");
                // This line closes the outer div, body and html opened at the top, which ends the
                // balanced markup.
                sb.AppendLine("</td></tr></tbody></table></td></tr></TABLE></div></BODY></HTML>");
                return sb.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
