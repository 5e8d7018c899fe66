/*
 * Builds the HTML body of an order confirmation email as one string, with the text in Spanish when
 * lang is "ES" and in English otherwise. It reads the greeting name, purchase and event dates,
 * venue address and map coordinates from the Confirmacion argument. It reads the event title,
 * order number, ticket lines, fees, discounts, donation and total from the
 * CorreoConfirmacionEventoNuevoGenerico argument. The markup is built in a single pass, from
 * header and greeting through the order summary table to the when/where/map block and a closing
 * spacer. Nothing is stored between calls, so each call depends only on its arguments and the app
 * settings.
 */
using System;
using System.Linq;
using System.Web;
using ZALLADOR.Objetos;
using Clifton.Payment;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Configuration;
using System.Security.Cryptography.X509Certificates;
using System.Net.Mail;
using ZALLADOR.Pages;
using System.Globalization;
namespace ZALLADOR.Model
{
    public partial class Correo
    {
        /// <summary>
        /// Produces the HTML in document order by appending to one StringBuilder. lang sets the
        /// label texts, the culture "&lt;lang&gt;-US" used for dates, and the suffix of the
        /// localized image names. Both objects must be non-null, along with the address and
        /// cardholder fields the method reads, or the call throws before any HTML is returned.
        /// </summary>
        public string BodyConfirmationMailWithVOucherNewGenerico(string lang,string iso,CorreoConfirmacionEventoNuevoGenerico correo,Confirmacion confirmacion)
 {

            try
            {
                // cantidad is never reassigned, so every cell filled from it renders empty. Those
                // cells only keep each summary row at four columns, lined up with the Type, Qty,
                // blank and Price header.
                string cantidad = string.Empty;
                string TituloEvento = correo.Titulo;
                string cod = correo.QrCode;
                string orden = correo.NumeroOrden;
                var EventoID = confirmacion.EventoID;


                System.Text.StringBuilder builder = new StringBuilder();
                var date = DateTime.Now;
                // The event image URL is the "pathimageevent" app setting followed by the event id
                // and a fixed size suffix. For event 123 the name ends in "123_360_182.jpeg". If
                // the setting is missing, string concatenation treats the null as empty and only
                // the file name remains.
                string imgEvento =ConfigurationManager.AppSettings["pathimageevent"] + EventoID.ToString() + "_360_182.jpeg";
                // Only the part of the venue name before its first '-' is kept; a name with no
                // hyphen is used whole. The result is later URL-escaped to form the map search
                // query, so its order of venue, city, state, zip and streets is the query text.
                var dire = confirmacion.RecintoNombre.Split('-')[0] + ", " +confirmacion.direccion.ciudadRecinto.ciudad + ", " + confirmacion.direccion.ciudadRecinto.Estado + " " + confirmacion.direccion.ZipCode + ", " + confirmacion.direccion.calle1 + " " + confirmacion.direccion.calle2;

                string txthola = "Hello ";
                string txtmsg = "This is your order confirmation for:";
                string txtres = "Order summary";
                string th1 = "Type";
                string th2 = "Qty";
                string th3 = "Price";
                string strfee = "Service fees:";
                string strcode = "Promo codes:";
                string strdonar = "Donations:";
                string strabout = "About the event";
                string strsocial = "WE ARE SOCIAL!";
                string strCustSupp = "Customer service hours";
                string strCustSuppMF = "Mon - Fri: 9:00 a.m. to 7:00 p.m.";
                string strCustSuppSaSu = "Sat: 10:00 a.m. to 6:00 p.m.";
                string strnro = "Order ";
                string strcomprar = "Thanks for purchasing your ticket with Rennemex!";
                string strDontF = "Don't forget...";
                string strAddi = "For additional information or any special assistance please contact us 800-555-0100";
                var strDigital = "You can digitally display or print the attached e-ticket for admittance.";
                var strTimd = "Tickets are subject to Rennemex's <a href='https://rennemex.com/Empresa/Privacidad'>Privacy Policy</a> and <a href='https://rennemex.com//Empresa/Terminos'>Terms of Use</a>";
                var swhoswhat = "We hope you enjoy the show!";
                string nombreusuario;

                // The first word of the cardholder name is used as the greeting name. A null
                // separator splits on whitespace, and empty words are dropped. An empty name
                // leaves an empty greeting name.
                nombreusuario = confirmacion.tarjetahabiente.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault() ?? string.Empty;
                // Capitalizes the first letter and lowercases the rest, so "eXAMPLE" becomes
                // "Example". The length check keeps First() from throwing on an empty name.
                if (nombreusuario.Length > 0)
                    nombreusuario = char.ToUpper(nombreusuario.First()) + String.Join("", nombreusuario.ToLower().Skip(1));
                // Encoding comes after the case change, so the capitalization works on the raw
                // letters and not on entity text such as "&amp;".
                nombreusuario = HttpUtility.HtmlEncode(nombreusuario);
                // "D" is the long date pattern of the culture "<lang>-US", for example "es-US" or
                // "en-US". Its first character is uppercased so a weekday that the culture writes
                // in lowercase still starts the line with a capital. A lang that forms no known
                // culture name makes the CultureInfo constructor throw.
                var fechacompra = Char.ToUpper(confirmacion.FechaHoraCompra.ToString("D", new CultureInfo(lang.ToLower() + "-US")).ToCharArray()[0]) + confirmacion.FechaHoraCompra.ToString("D", new CultureInfo(lang.ToLower() + "-US")).Substring(1);

                var fechahora = Char.ToUpper(confirmacion.FechaHora.ToString("D", new CultureInfo(lang.ToLower() + "-US")).ToCharArray()[0]) + confirmacion.FechaHora.ToString("D", new CultureInfo(lang.ToLower() + "-US")).Substring(1);
                // The event date gets the culture's short time ("t") on a second line. This string
                // goes straight into the HTML, so the "<br>" is markup and not text.
                fechahora = fechahora + "<br>" +  confirmacion.FechaHora.ToString("t", new CultureInfo(lang.ToLower() + "-US"));

                // The comparison ignores case, so "es" and "ES" both switch the labels. Any other
                // lang keeps the English defaults but still drives the date culture and the image
                // names.
                if (lang.ToUpper() == "ES")
                {
                     txthola = "Hola ";
                     txtmsg = "esta es tu confirmación de compra para:";
                     txtres = "Resumen de compra";
                      th1 = "Tipo";
                      th2 = "Cant";
                      th3 = "Precio";
                     strfee = "Cargo de Servicio:";
                     strcode = "Promo code:";
                    strdonar = "Donación:";
                    strabout = "Acerca del evento";
                    strCustSupp = "Horario de atención al cliente";
                    strCustSuppMF = "Lun - Vie: 8:30 a.m.a 5:30 p.m.";
                    strCustSuppSaSu = "Sab - Dom: 9:00 a.m.a 6:00 p.m.";
                     strsocial = "SIGUENOS EN:";
                     strnro = "Número de Orden ";
                     strcomprar = "¡Gracias por comprar tus tickets con Rennemex!";
                }
                // The returned string declares itself as ISO-8859-1 in this meta tag.
                builder.AppendLine("<!DOCTYPE HTML PUBLIC '-//W3C//DTD HTML 4.0 Transitional//EN'>");
			    builder.AppendLine("<HTML><HEAD><META http-equiv=Content-Type content='text/html; charset=iso-8859-1'>");
                builder.AppendLine("</HEAD><BODY style='background-color:#f2f2f2;'>");
                builder.AppendLine("<div><div style='/*min-width:650px;*/background-color:#f2f2f2;' align='center'>");
                builder.AppendLine("<TABLE style='max-width:650px;background-color:#FFF'>");
                builder.AppendLine("<tr><td style='padding-left:5px;padding-right:5px;'>");
                builder.AppendLine("<TABLE style='max-width:650px;width:100%;'><TR>");
                builder.AppendLine("<td align='left' style='max-width:50%;text-align:left;'>");
                builder.AppendLine("<img width='80' src='http://intapi.rennemex.com/Pages/images/TM.png' /></td>");
                builder.AppendLine("<TD align='right' style='max-width:100%;font-size:14px;color:#434343;text-align:right:font-family:Helvetica'>");
                // The purchase date fills the right-hand cell of the header row, beside the logo.
                builder.AppendLine(fechacompra + "</TD></TR></TABLE></td></tr>");
                builder.AppendLine("<tr><td height='30'></td></tr>");
                builder.AppendLine("<TR><TD style='padding-left:20px;'><TABLE align=Left>");
                //HOLA
                builder.AppendLine("<TR><TD><FONT face=Helvetica color=#434343 size=5><B>" + txthola + nombreusuario + ",</B></FONT>");
                builder.AppendLine("</TD></TR><TR><TD style='height: 20px;'><FONT color=#434343 face=Helvetica  size=3>" + strcomprar);
                //comprar
                builder.AppendLine("</FONT></TD></TR><TR><TD style='height: 10px;'></TD></TR><TR><TD style='height: 20px;'>");
                builder.AppendLine("<FONT color=#434343 face=Helvetica  size=3>" + txtmsg + "<BR /></FONT>");
                // The event title comes from the mail data and is HTML-encoded before it is
                // inserted.
                builder.AppendLine("</TD></TR><TR><TD><FONT face=Helvetica color=#0065A8 size=5><B> " + HttpUtility.HtmlEncode(TituloEvento) + " <BR /></B></FONT>");
                builder.AppendLine("</TD></TR></TABLE></TD></TR>");
                builder.AppendLine("<tr><td><TABLE><tr><td style='height: 15px;'></td></tr></TABLE></td></tr>");              
                    
                builder.AppendLine("<tr><td style='padding-left:20px;'>");
                builder.AppendLine("<table>");
                builder.AppendLine("<tr><td><FONT face=Helvetica color=#0065A8 size=4><B>" + txtres + "</B></FONT><BR /></td></tr>");
                // The order number is inserted as given, after a literal '#'.
                builder.AppendLine("<tr><td><FONT face=Helvetica color=#434343 size=4>" + strnro + "<B>#" + orden + " </B></FONT></td></tr>");
                builder.AppendLine("</table></td></tr><tr><td><TABLE><tr><td style='height: 5px;'></td></tr></TABLE></td></tr>");
                //Order summary
                builder.AppendLine("<tr><td style='padding-left: 20px;padding-right: 20px;'>");
                builder.AppendLine("<table style='max-width:600px;width:100%'>");
                builder.AppendLine("<tr><td width='100%'>");
                builder.AppendLine("<TABLE style='display: inline-block;vertical-align: top;padding-right:20px;;margin-top:15px;width: 100%;max-width: 205px;margin-right: 10px;'>");
                builder.AppendLine("<tr style='padding:0px;'>");
                builder.AppendLine("<TD style='padding:0px; '>");
                // The event image sits in an inline-block table capped at 205px, and the summary
                // table follows it as a second inline-block. On a narrow screen the summary can
                // wrap below the image.
                builder.AppendLine("<img style='max-width: 200px; display:block; width:100%; height:auto;' src='" + imgEvento + "' />");
                //imagen del evento
                builder.AppendLine("</TD></tr></TABLE>");


                builder.AppendLine("<TABLE style='display: inline-block;vertical-align: top;;margin-top:15px;max-width: 330px;'>");
                builder.AppendLine("<tr style='padding:0px;'>");
                builder.AppendLine("<TD style='padding:0px;'>");
                //resumen de la orden   
                builder.AppendLine("<TABLE><TR><TD style='width: 110px;padding:0px;'><FONT face=Helvetica color=#434343 size=4><B>" + th1 + "</B></FONT></TD>"); //Type
                builder.AppendLine("<TD style='padding:0px;text-align:center;'><FONT face=Helvetica color=#434343 size=4><B>" + th2 + "</B></FONT></TD>");  //Quantity
                builder.AppendLine("<TD style='padding:0px;'></TD>");
                builder.AppendLine("<TD style='padding:0px; text-align:right;'><FONT face=Helvetica color=#434343 size=4><B>" + th3 + "</B></FONT></TD>"); //Price
                builder.AppendLine("</TR><tr><td colspan='4'><HR style='border-top: dashed 1px #f2f2f2;margin-top:0px;' /></td>");
                builder.AppendLine("</tr>");
                // Writes one row per ticket line, in the order of correo.Entradas, with type,
                // quantity, the empty cantidad cell and the final price. An empty list leaves only
                // the header and separators. A null list throws.
                foreach (ZALLADOR.Pages.Entrada e in correo.Entradas)
                {
                    // The ticket type is HTML-encoded, and the quantity and final price are
                    // inserted as their string forms.
                    builder.AppendLine("<TR><TD style='font-size:14px;'><FONT face=Helvetica color=#808284> " + HttpUtility.HtmlEncode(e.Tipo) + " </FONT></TD>");
                    builder.AppendLine("<TD style='text-align:center;font-size:14px;'><FONT face=Helvetica color=#808284> " + e.Cantidad.ToString() + " </FONT></TD>");
                    builder.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica color=#808284>" + cantidad + "</FONT></TD>");
                    builder.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica color=#808284> " + e.PrecioFinal + " </FONT></TD></TR>");
                }
                builder.AppendLine("<tr><td colspan='4'><HR style='border-top: dashed 1px #f2f2f2;' /></td>");
                builder.AppendLine("</tr>");
                // From here on each summary line closes the current TR and opens the next one with
                // an empty first cell. The following block then fills the three remaining cells.
                // Inserting a row anywhere else must follow the same pattern, or the TOTAL cells
                // shift out of their columns.
                builder.AppendLine("<TR style='height:25px;'><td></td>");
                builder.AppendLine("<TD style='text-align:left;font-size:14px;white-space: nowrap;'><FONT face=Helvetica color=#808284>" + strfee + "</FONT></TD>");
                builder.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica color=#808284>" + cantidad + "</FONT></TD>");
                // The service fee row is always written, even when the fee is zero or empty.
                builder.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica color=#808284>" + correo.Comision + "</FONT></TD>");
                builder.AppendLine("</TR><TR style='height:25px;'><td></td>");
                // The promo discount row appears only for a non-empty value other than the exact
                // string "0". A value such as "0.00" fails the string comparison and is still
                // shown.
                if (!string.IsNullOrEmpty(correo.Descuento) && correo.Descuento != "0")
                {
                    builder.AppendLine("<TD style='text-align:left;font-size:14px;white-space: nowrap;'><FONT face=Helvetica color=#808284>" + strcode + "</FONT></TD>");
                    builder.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica color=#808284>" + cantidad + "</FONT></TD>");
                    builder.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica color=#808284>" + (string.IsNullOrEmpty(correo.Descuento) ? "0" : correo.Descuento) + "</FONT></TD>");
                    builder.AppendLine("</TR><TR style='height:25px;'><td></td>");
                }
                if (!string.IsNullOrEmpty(correo.DescuentoSuscripcion) && correo.DescuentoSuscripcion != "0")
                {
                    // strcode is reused as the subscription discount label. The promo row above
                    // has already been written, so changing it here does not alter that row.
                    strcode = "Descuento";
                    if (lang.ToUpper() != "ES")
                        strcode = "Discount";

                    builder.AppendLine("<TD style='text-align:left;font-size:14px;white-space: nowrap;'><FONT face=Helvetica color=#808284>" + strcode + "</FONT></TD>");
                    builder.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica color=#808284>" + cantidad + "</FONT></TD>");
                    builder.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica color=#808284>" + (string.IsNullOrEmpty(correo.DescuentoSuscripcion) ? "0" : correo.DescuentoSuscripcion) + "</FONT></TD>");
                    builder.AppendLine("</TR><TR style='height:25px;'><td></td>");
                }
                // The donation row follows the same rule as the discounts. It also adds a solid
                // rule under the amounts before the TOTAL row.
                if (!string.IsNullOrEmpty(correo.Donacion) && correo.Donacion != "0")
                {
                    builder.AppendLine("<TD style='text-align:left;font-size:14px;white-space: nowrap;'><FONT face=Helvetica color=#808284>" + strdonar + "</FONT></TD>");
                    builder.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica color=#808284>" + cantidad + "</FONT></TD>");
                    builder.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica color=#808284>" + (string.IsNullOrEmpty(correo.Donacion) ? "0" : correo.Donacion) + "</FONT></TD>");
                    //donacion
                    builder.AppendLine("</TR><tr><td></td><td colspan='3'><hr style='border:1px solid #F2F2F2;margin-bottom: 5px;margin-top: 0px;' /></td>");
                    builder.AppendLine("</tr><TR><td></td>");
                }
                // TOTAL fills the three cells left open by the last row written above, whether
                // that is the fee, discount or donation row.
                builder.AppendLine("<TD style='text-align:left;'><FONT face=Helvetica color=#434343 size=3><B>TOTAL</B></FONT></TD>");
                builder.AppendLine("<TD style='text-align:right;'><FONT face=Helvetica color=#434343 size=3><B>" + cantidad + "</B></FONT></TD>");
                builder.AppendLine("<TD style='text-align:right;'><FONT face=Helvetica color=#434343 size=3><B>  " + correo.Total + "  </B></FONT></TD>");
                // Closes the summary table, both inline-block containers and the order section in
                // one step, so the nesting opened before the image must stay matched here.
                builder.AppendLine("</TR></TABLE></TD></tr></TABLE></td></tr></table></td></tr>");
                builder.AppendLine("<tr><td height='30'></td></tr>");

                //about the events
                builder.AppendLine("<tr><td style='padding-left:20px;padding-right:20px;'><FONT face=Helvetica color=#0065A8 size=4><B>" + strabout + "</B></FONT><BR /></td></tr>");
                builder.AppendLine("<tr><td style='padding-left:20px;padding-right:20px;'>");
                builder.AppendLine("<table style='width:100%'><tr><td>");
                //when
                builder.AppendLine("<TABLE style='max-width: 30%;display: inline-block;vertical-align: top;margin-top:5px;;margin-right:10px;'>");
                builder.AppendLine("<tr><td style='vertical-align: top;padding:0px;'>");

                // The "when" heading is an image whose file name ends with the lowercased lang, so
                // each language needs its own image file.
                builder.AppendLine("<img  style='max-width:140px;height:37px;display:block; width:100%; height:auto;' src='http://intapi.rennemex.com/Pages/images/img_printET_when_" + lang.ToLower() + ".jpg' />");
                builder.AppendLine("</td></tr><tr><td style='height:30px;padding:0px;'></td></tr>");
                // fechahora holds the long date and the time split by a line break.
                builder.AppendLine("<tr><td style='width: 190px;padding:0px;font-family:Helvetica;color:#434343;font-size:10pt;font-weight: 600;'>"+ fechahora + "</td></tr></TABLE>");
                //donde
                builder.AppendLine("<TABLE style='max-width: 30%;display: inline-block;vertical-align: top;margin-top:5px;'>");
                builder.AppendLine("<tr><td style='vertical-align: top;padding:0px'>");
                builder.AppendLine("<img  style='max-width:140px;height:37px;display:block; width:100%; height:auto;' src='http://intapi.rennemex.com/Pages/images/img_printET_where_" + lang.ToLower() + ".jpg' />");
                builder.AppendLine("</td></tr><tr><td style='height:30px;padding:0px'></td></tr>");
                // The three venue lines from the mail data are each HTML-encoded and joined with
                // line breaks. A null line is encoded to empty and leaves a blank line.
                builder.AppendLine("<tr><td style='width: 190px;padding:0px;font-family:Helvetica;color:#434343;font-size:10pt;font-weight: 600;'>" + HttpUtility.HtmlEncode(correo.Donde) + "<br>" + HttpUtility.HtmlEncode(correo.DondeFila2) + "<br>" + HttpUtility.HtmlEncode(correo.DondeFila3) + "</td></tr>");
                builder.AppendLine("</TABLE>");
                builder.AppendLine("<TABLE style='display: inline-block;vertical-align: top;text-align:center;margin-top:5px;margin-left: 10px;max-width: 30%;'>");
                builder.AppendLine("<tr><td style='height:150px;vertical-align: initial;text-align: right; ;padding:0px'>");
                // The address and lang are escaped for the URL first, then for the HTML attribute,
                // so an '&' in the address cannot end the query. The '&' between parameters is
                // written as &amp; because it sits inside HTML.
                builder.AppendLine("<a href='http://maps.google.com/maps?q=" + HttpUtility.HtmlAttributeEncode(Uri.EscapeDataString(dire)) +"&amp;hl=" + HttpUtility.HtmlAttributeEncode(Uri.EscapeDataString(lang.ToLower())) +"' target='_blank'>");
                // The static map uses the same coordinate string for its center and its marker.
                // The image is sized 170x120 and the venue name is its alt text.
                builder.AppendLine("<img style='display:block; width:100%;max-width:170px; height:auto;height='120' src='https://maps.googleapis.com/maps/api/staticmap?center=" + HttpUtility.HtmlAttributeEncode(confirmacion.CoordenadasGoogle) + "&amp;zoom=13&amp;size=170x120&markers=color:gree%7Clabel:C%7C"+ HttpUtility.HtmlAttributeEncode(confirmacion.CoordenadasGoogle) + "&format=PNG&key=YOUR_GOOGLE_MAPS_API_KEY' alt='" + HttpUtility.HtmlAttributeEncode(confirmacion.RecintoNombre) +"' />");
                builder.AppendLine("</a></td></tr></TABLE></td></tr></table></td></tr>");

                // A closing spacer: a white strip inside a gray cell with a bottom margin, holding
                // only a non-breaking space.
                builder.AppendLine("<tr><td><TABLE style='margin-left:5%;margin-right:5%;max-width:650px;width:90%;margin-bottom: 45px;'>");
                builder.AppendLine("<tr bgcolor='#f2f2f2'><td bgcolor='#f2f2f2' align='center' height='20' valign='top' width='100%' style='padding: 0 0 0 0;'>");
                builder.AppendLine("<table style='border-collapse: collapse;' bgcolor='#fff' width='100%'><tbody>");
                builder.AppendLine("<tr><td style='padding: 0 0 0 0;' colspan='2' align='center' height='5' valign='top'>");
                builder.AppendLine("&nbsp;");
                builder.AppendLine("</td></tr>");
                builder.AppendLine("</TABLE></td></tr></TABLE>");
                // Closes the outer centering div and the document.
                builder.AppendLine("</div></BODY></HTML>");

                // The full document is returned as one string; sending and encoding it for the
                // mail are left to the caller.
                return builder.ToString();
            }
            catch (Exception ex)
            {
                
                // Any exception raised while the HTML is built, such as a null field or an unknown
                // culture, reaches the caller, and no partial HTML is returned.
                throw ex;
            }
        }
    }
}
