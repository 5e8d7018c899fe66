/*
 * Builds a skinned HTML order-confirmation email and sends mail over SMTP.
 * BodyConfirmationMailWithVoucherSkin reads the logo, icon and stylesheet locations from app
 * settings keyed by skin ID and language. It downloads the stylesheet, picks English or Spanish
 * labels, and appends table markup row by row into one HTML string. EnviarMail takes a Correo
 * whose Body holds the HTML and wraps it as an HTML view. It can embed a downloaded QR image and
 * attach up to two base64 PDFs, then sends and logs the send. The two methods share no state, and
 * each call builds its own objects.
 */
using ZALLADOR.Objetos;
using ZALLADOR.Pages;
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Text;

namespace ZALLADOR.Model
{
    public class CorreoSkin
    {
        /// <summary>
        /// Returns the whole HTML document as one string. lang sets the label language, where only
        /// "ES" in any case switches to Spanish. It also sets the culture "&lt;lang&gt;-US" used
        /// for dates, so lang must form a valid culture name such as "en" or "es", or CultureInfo
        /// throws. iso is not read. Any exception, including a failed stylesheet download, reaches
        /// the caller through the rethrow at the end.
        /// </summary>
        public string BodyConfirmationMailWithVoucherSkin(string lang, string iso, CorreoConfirmacionEventoNuevoSkin correo, Confirmacion confirmacion, string skinID)
        {
            try
            {
                // Stays empty and fills the spare third column of every price row, so the type,
                // quantity, spacer and amount columns stay aligned with the four header cells.
                string precioF = String.Empty;
                string titulo = correo.Titulo;
                string urlQr = correo.QrCode;
                string numeroOrden = correo.NumeroOrden;
                int eventoID = confirmacion.EventoID;

                StringBuilder html = new StringBuilder();
                DateTime FechaHora_Ahora = DateTime.Now;

                // The event image URL is the setting followed by the event ID and a fixed suffix,
                // so event 42 gives "<pathimageevent>42_360_182.jpeg".
                string pathEventImg = System.Configuration.ConfigurationManager.AppSettings["pathimageevent"] + eventoID.ToString() + "_360_182.jpeg";
                // Search text for the map link: the venue name up to its first '-', then city,
                // state, zip and both street lines. For example, "Teatro Central - Sala A"
                // contributes "Teatro Central " with its trailing space.
                string direccionGoogle = confirmacion.RecintoNombre.Split('-')[0] + ", " + confirmacion.direccion.ciudadRecinto.ciudad + ", " + confirmacion.direccion.ciudadRecinto.Estado + " " + confirmacion.direccion.ZipCode + ", " + confirmacion.direccion.calle1 + " " + confirmacion.direccion.calle2;

                // English defaults. The Spanish branch below overwrites only some of these; the
                // notes and closing line stay in English for every language.
                string hello = "Hello ";
                string labelConfirm = "This is your order confirmation for:";
                string orderSumm = "ORDER SUMMARY";
                string typeT = "Type";
                string qtyT = "Qty";
                string priceT = "Price";
                string serviceF = "Service fees:";
                string promoC = "Promo codes:";
                string donationT = "Donations:";
                string aboutTheEvent = "ABOUT THE EVENT";
                string fontFamily = "Helvetica";
                // Has no default because both branches of the language check assign it, which the
                // compiler requires before it is read.
                string orderNumberT;

                // Each of these settings is a format string. skinID fills {0} for the logo. For
                // the when and where icons, the lowercased lang fills {0} and skinID fills {1}.
                string headerSkin = String.Format(ConfigurationManager.AppSettings["pathLogoSkin"], skinID);
                string imgWhen = String.Format(ConfigurationManager.AppSettings["pathWhenSkin"], lang.ToLower(), skinID);
                string imgWhere = String.Format(ConfigurationManager.AppSettings["pathWhereSkin"], lang.ToLower(), skinID);
                string imgFooter = "http://intapi-prueba.example/Pages/Images/img_footer_atc_en.jpg";

                string notes1 = "Don't forget...";
                string notes5 = "For additional information or any special assistance please contact us 800-555-0100";

                string notes7 = "You can digitally display or print the attached e-ticket for admittance.";
                string notes8 = "Late seating is at the venue’s discretion.";
                // The venue name is cut at its first '-' and HTML-encoded before it goes into the
                // policy note.
                string notes9 = "Tickets are subject to " + WebUtility.HtmlEncode(correo.NombreRecinto.Split('-')[0]) + "'s Policies";

                string lastP = "We hope you enjoy the show!";

                // Takes the first word of the cardholder name, with its first letter upper-cased
                // and the rest lower-cased, so "mARIA lopez" becomes "Maria". A name that is empty
                // or starts with a space gives an empty first word, and First() then throws.
                string hSkinP = Char.ToUpper(confirmacion.tarjetahabiente.Split()[0].First()) + string.Join("", confirmacion.tarjetahabiente.Split()[0].ToLower().Skip(1));

                // Long date pattern "D" in the lang-US culture. The first character is upper-cased
                // because Spanish weekday names such as "martes" start in lower case.
                char[] fh = confirmacion.FechaHoraCompra.ToString("D", new CultureInfo(lang.ToLower() + "-" + "US")).ToCharArray();
                fh[0] = Char.ToUpper(fh[0]);
                string hCompraP = new string(fh);

                // The show date gets the same long-date treatment, then the short time pattern "t"
                // of the same culture is appended after a space.
                fh = confirmacion.FechaHora.ToString("D", new CultureInfo(lang.ToLower() + "-" + "US")).ToCharArray();
                fh[0] = Char.ToUpper(fh[0]);
                string hFunP = new string(fh);
                hFunP = hFunP + " " + confirmacion.FechaHora.ToString("t", new CultureInfo(lang.ToLower() + "-" + "US"));

                // The stylesheet URL comes from a per-skin format string. The downloaded CSS is
                // inlined into a style element because the message has to carry its own styles.
                var pathCss = String.Format(ConfigurationManager.AppSettings["pathCssSkin"], skinID);

                WebClient webClient = new WebClient();
                // Synchronous download. If it fails, the exception propagates and no body is
                // returned.
                string css = webClient.DownloadString(pathCss);

                // ToUpper makes "es", "Es" and "ES" all select Spanish; any other value keeps the
                // English labels.
                if (lang.ToUpper() == "ES")
                {
                    hello = "Hola ";
                    labelConfirm = "Esta es tu confirmación de compra para:";
                    orderSumm = "Resumen de compra";

                    typeT = "Tipo";
                    qtyT = "Cant";
                    priceT = "Precio";
                    serviceF = "Cargo de Servicio:";
                    promoC = "Promo code:";
                    donationT = "Donación:";
                    aboutTheEvent = "Acerca del evento";
                    orderNumberT = "Número de Orden ";
                }
                else
                {
                    orderNumberT = "Order ";
                }

                html.AppendLine(@"<!DOCTYPE HTML PUBLIC '-//W3C//DTD HTML 4.0 Transitional//EN'>");
                html.AppendLine(@"<HTML><HEAD><META http-equiv=Content-Type content='text/html; charset=iso-8859-1'>");
                html.AppendLine(string.Format(@"<style>{0}</style>", css));
                html.AppendLine(@"</HEAD><BODY style='background-color:#f2f2f2;'>");

                html.AppendLine("<div><div style='min-width:650px;background-color:#f2f2f2;padding:20px 0px;' align='center'>");
                html.AppendLine(@"<TABLE style='max-width:650px;background-color:#FFF'>");
                html.AppendLine(@"<tr><td style='padding-left:5px;padding-right:5px;'>");
                html.AppendLine(@"<TABLE style='max-width:650px;width:100%;'><TR>");
                html.AppendLine(@"<td align='left' style='max-width:50%;text-align:left;'>");
                // The skin logo is drawn at a fixed 195x74 size in the left half of the header;
                // the purchase date fills the right half.
                html.AppendLine(@"<img width='195' height='74' src='" + headerSkin + @"' /></td>");
                html.AppendLine(@"<TD align='right' pre style='max-width:50%;font-size:14px;text-align:right:font-family:" + fontFamily + "' class='color5'>");
                html.AppendLine(hCompraP + @" </TD></TR></TABLE></td></tr> ");
                html.AppendLine("<tr><td height='30'></td></tr>");
                html.AppendLine("<TR><TD style='padding-left:20px;'><TABLE align=Left>");
                // The greeting uses the capitalised first name, HTML-encoded because it comes from
                // cardholder input.
                html.AppendLine(@"<TR><TD style='font-size:14pt;' class='tituloSemiBold color2'><FONT face=" + fontFamily + "><B>" + hello + WebUtility.HtmlEncode(hSkinP) + @",</B></FONT>");
                html.AppendLine(@"</TD></TR><TR><TD style='font-size:10pt; height: 20px;' class='tituloRegular color5'>");
                html.AppendLine("<FONT face=" + fontFamily + ">" + labelConfirm + @"<BR /></FONT>");
                html.AppendLine(@"</TD></TR><TR><TD style='font-size:16pt;' class='tituloExtraBold color2'><FONT face=" + fontFamily + "><B> " + WebUtility.HtmlEncode(titulo) + @" <BR /></B></FONT>");
                html.AppendLine("</TD></TR></TABLE></TD></TR>");
                html.AppendLine(@"<tr><td><TABLE><tr><td style='height: 15px;'></td></tr></TABLE></td></tr>");

                html.AppendLine(@"<tr><td style='padding-left:20px;'>");
                html.AppendLine("<table>");
                html.AppendLine(@"<tr><td style='font-size:14pt;' class='tituloExtraBold color4'><FONT  face=" + fontFamily + "><B>" + orderSumm + @"</B></FONT><BR /></td></tr>");
                html.AppendLine(@"<tr><td><FONT face=" + fontFamily + " class='tituloLight color5'><span style='font-size:12pt;'>" + orderNumberT + @"</span></FONT><span class='tituloExtraBold color5' style=font-size:12pt;font-weight:600;'>" + WebUtility.HtmlEncode(numeroOrden) + @" </span></td></tr>");
                html.AppendLine("</table></td></tr><tr><td><TABLE><tr><td style='height: 5px;'></td></tr></TABLE></td></tr>");

                html.AppendLine(@"<tr><td style='padding-left: 20px;padding-right: 20px;'>");
                html.AppendLine(@"<table style='max-width:600px;width:100%'>");
                html.AppendLine(@"<tr><td width='100%'>");

                // The event image and the price summary are inline-block tables side by side, so
                // on a narrow screen the summary wraps below the image.
                html.AppendLine(@"<TABLE style='display: inline-block;vertical-align: top;padding-right:20px;;margin-top:15px;width: 100%;max-width: 205px;margin-right: 10px;'>");
                html.AppendLine(@"<tr style='padding:0px;'>");
                html.AppendLine(@"<TD style='padding:0px; '>");
                html.AppendLine(@"<img style='max-width: 200px' src='" + pathEventImg + @"' />");
                html.AppendLine(@"</TD></tr></TABLE>");
                html.AppendLine(@"<TABLE style='display: inline-block;vertical-align: top;;margin-top:15px;max-width: 330px;'>");
                html.AppendLine(@"<tr style='padding:0px;'>");
                html.AppendLine(@"<TD style='padding:0px;'>");
                html.AppendLine(@"<TABLE><TR><TD style='width: 110px;padding:0px;font-size:12pt;' class='tituloSemiBold color5'><FONT  	face=" + fontFamily + ">" + typeT + "</FONT></TD>");
                html.AppendLine(@"<TD style='padding:0px;text-align:center;font-size:12pt;' class='tituloSemiBold color5'><FONT  		face=" + fontFamily + ">" + qtyT + "</FONT></TD>");
                html.AppendLine(@"<TD style='padding:0px;'></TD>");
                html.AppendLine(@"<TD style='padding:0px; text-align:right;font-size:12pt;' class='tituloSemiBold color5'><FONT  		face=" + fontFamily + ">" + priceT + "</FONT></TD>");
                html.AppendLine(@"</TR><tr><td colspan='4'><HR style='border-top: dashed 1px #f2f2f2;margin-top:0px;' /></td>");
                html.AppendLine(@"</tr>");
                // One row per ticket entry: the type (encoded), the quantity, the empty spacer
                // column, and PrecioFinal inserted as already-formatted text.
                foreach (var entrada in correo.Entradas)
                {
                    html.AppendLine(@"<TR><TD style='font-size:10pt;' class='tituloLight color5'><FONT  face=" + fontFamily + "> " + WebUtility.HtmlEncode(entrada.Tipo) + @" </FONT></TD>");
                    html.AppendLine(@"<TD style='text-align:center;font-size:10pt;' class='tituloLight color5'><FONT face=" + fontFamily + "> " + entrada.Cantidad.ToString() + @" </FONT></TD>");
                    html.AppendLine(@"<TD style='text-align:right; font-size:10pt;' class='tituloLight color5'><FONT face=" + fontFamily + ">" + precioF + "</FONT></TD>");
                    html.AppendLine(@"<TD style='text-align:right; font-size:10pt;' class='tituloLight color5'><FONT face=" + fontFamily + "> " + entrada.PrecioFinal + @" </FONT></TD></TR>");
                }
                // The service fee row always appears, whatever the value of Comision.
                html.AppendLine(@"<tr><td colspan='4'><HR style='border-top: dashed 1px #f2f2f2;' /></td>");
                html.AppendLine(@"</tr>");
                html.AppendLine(@"<TR style='height:25px;'><td></td>");
                html.AppendLine(@"<TD style='text-align:left; font-size:10pt;white-space: nowrap;' class='tituloLight color5'><FONT face=" + fontFamily + ">" + serviceF + "</FONT></TD>");
                html.AppendLine(@"<TD style='text-align:right;font-size:10pt;' class='tituloLight color5'><FONT face=" + fontFamily + ">" + precioF + "</FONT></TD>");
                html.AppendLine(@"<TD style='text-align:right;font-size:10pt;' class='tituloLight color5'><FONT face=" + fontFamily + ">" + correo.Comision + "</FONT></TD>");
                // Closes the fee row and opens a new row with an empty first cell. Each optional
                // block below fills that open row and opens the next, so the separator before
                // TOTAL always lands in an open row.
                html.AppendLine(@"</TR><TR style=''><td></td>");

                // The promo row appears only when Descuento is non-empty and not exactly "0". A
                // value such as "0.00" still shows.
                if (!String.IsNullOrEmpty(correo.Descuento) && correo.Descuento != "0")
                {
                    html.AppendLine(@"<TD style='text-align:left; font-size:10pt;white-space: nowrap;' class='tituloLight color5'><FONT face=" + fontFamily + ">" + promoC + "</FONT></TD>");
                    html.AppendLine(@"<TD style='text-align:right;font-size:10pt;' class='tituloLight color5'><FONT face=" + fontFamily + ">" + precioF + "</FONT></TD>");
                    html.AppendLine(@"<TD style='text-align:right;font-size:10pt;' class='tituloLight color5'><FONT face=" + fontFamily + ">" + (String.IsNullOrEmpty(correo.Descuento) ? "0" : correo.Descuento) + "</FONT></TD>");
                    html.AppendLine(@"</TR><TR style='height:25px;'><td></td>");
                }

                // The subscription-discount row reuses promoC, replacing it with "Descuento" or
                // "Discount" by language. promoC is not read again after this block.
                if (!String.IsNullOrEmpty(correo.DescuentoSuscripcion) && correo.DescuentoSuscripcion != "0")
                {
                    promoC = "Descuento";
                    if (lang.ToUpper() != "ES")
                        promoC = "Discount";
                    html.AppendLine(@"<TD style='text-align:left; font-size:10pt;white-space: nowrap;' class='tituloLight color5'><FONT face=" + fontFamily + ">" + promoC + "</FONT></TD>");
                    html.AppendLine(@"<TD style='text-align:right;font-size:10pt;' class='tituloLight color5'><FONT face=" + fontFamily + ">" + precioF + "</FONT></TD>");
                    html.AppendLine(@"<TD style='text-align:right;font-size:10pt;' class='tituloLight color5'><FONT face=" + fontFamily + ">" + (String.IsNullOrEmpty(correo.DescuentoSuscripcion) ? "0" : correo.DescuentoSuscripcion) + "</FONT></TD>");
                    html.AppendLine(@"</TR><TR style='height:25px;'><td></td>");
                }

                // The donation row adds its own three-column separator before opening the next
                // row.
                if (!String.IsNullOrEmpty(correo.Donacion) && correo.Donacion != "0")
                {
                    html.AppendLine(@"<TD style='text-align:left; font-size:10pt;white-space: nowrap;' class='tituloLight color5'><FONT  face=" + fontFamily + ">" + donationT + "</FONT></TD>");
                    html.AppendLine(@"<TD style='text-align:right;font-size:10pt;' class='tituloLight color5'><FONT  face=" + fontFamily + ">" + precioF + "</FONT></TD>");
                    html.AppendLine(@"<TD style='text-align:right;font-size:10pt;' class='tituloLight color5'><FONT  face=" + fontFamily + ">" + (String.IsNullOrEmpty(correo.Donacion) ? "0" : correo.Donacion) + "</FONT></TD>");
                    html.AppendLine(@"</TR><tr><td></td><td colspan='3'><hr style='border:1px solid #F2F2F2;margin-bottom: 5px;margin-top: 0px;' /></td>");
                    html.AppendLine(@"</tr><TR><td></td>");
                }

                // Finishes the pending row with a separator, then writes the TOTAL row with
                // correo.Total in the last column.
                html.AppendLine(@"<td colspan='3'><hr style='border:1px solid #F2F2F2;margin-bottom: 5px;margin-top: 0px;' /></td></tr><TR style='height:25px;'><td></td>");
                html.AppendLine(@"<TD pre style='text-align:left; font-size:12pt;' class='tituloSemiBold color5'><FONT>TOTAL</FONT></TD>");
                html.AppendLine(@"<TD pre style='text-align:right;font-size:12pt;' class='tituloSemiBold color5'><FONT>" + precioF + "</FONT></TD>");
                html.AppendLine(@"<TD pre style='text-align:right;font-size:12pt;' class='tituloSemiBold color5'><FONT>" + correo.Total + @"</FONT></TD>");
                html.AppendLine(@"</TR></TABLE></TD></tr></TABLE></td></tr></table></td></tr>");

                html.AppendLine(@"<tr><td height='30'></td></tr>");

                // The "about the event" block holds three inline-block tables: the when icon with
                // the show date and time, the where icon with the address lines, and a map
                // thumbnail that links to a map search.
                html.AppendLine(@"<tr><td style='padding-left:20px;padding-right:20px;font-size:14pt;' class='tituloExtraBold color4'><FONT face=" + fontFamily + "><B>" + aboutTheEvent + @"</B></FONT><BR /></td></tr>");
                html.AppendLine(@"<tr><td style='padding-left:20px;padding-right:20px;'>");
                html.AppendLine(@"<table style='width:100%'><tr><td>");

                html.AppendLine(@"<TABLE style='display: inline-block;vertical-align: top;margin-top:5px;;margin-right:10px;'>");
                html.AppendLine(@"<tr><td style='vertical-align: top;padding:0px;'>");
                html.AppendLine(@"<img style='max-width:100px;height: 24.58px;' src='" + imgWhen + @"' />");
                html.AppendLine(@"</td></tr><tr><td style='height:22px;padding:0px;'></td></tr>");
                html.AppendLine(@"<tr><td pre style='width: 190px;padding:0px;font-family:" + fontFamily + ";font-size:10pt;' class='tituloLight color5'>" + hFunP + @"</td></tr></TABLE>");
                html.AppendLine(@"<TABLE style='display: inline-block;vertical-align: top;margin-top:5px;'>");
                html.AppendLine(@"<tr><td style='vertical-align: top;padding:0px;height: 25px;'>");
                html.AppendLine(@"<img style='max-width:105px;height: 24.58px;' src='" + imgWhere + @"' />");
                html.AppendLine(@"</td></tr><tr><td style='height:22px;padding:0px'></td></tr>");
                // The three address lines are each HTML-encoded and joined with line breaks.
                html.AppendLine(@"<tr><td pre style='width: 190px;padding:0px;font-family:" + fontFamily + ";font-size:10pt;' class='tituloLight color5'>" + WebUtility.HtmlEncode(correo.Donde) + "<br>" + WebUtility.HtmlEncode(correo.DondeFila2) + "<br>" + WebUtility.HtmlEncode(correo.DondeFila3) + "</td></tr>");
                html.AppendLine(@"</TABLE><TABLE style='display: inline-block;vertical-align: top;text-align:center;margin-top:5px;'>");
                html.AppendLine(@"<tr><td style='vertical-align: initial;text-align: right; ;padding:0px'>");
                // The address is percent-escaped for the query string and then HTML-encoded for
                // the attribute. hl carries the lowercased language.
                html.AppendLine(String.Format(@"<a href='http://maps.google.com/maps?q={0}&amp;hl={1}' target='_blank'>", WebUtility.HtmlEncode(Uri.EscapeDataString(direccionGoogle)), WebUtility.HtmlEncode(lang.ToLower())));
                // The static map is centred on CoordenadasGoogle, which also places the marker;
                // the venue name is the alt text. Both are HTML-encoded for the attribute.
                html.AppendLine(String.Format(@"<img src='https://maps.googleapis.com/maps/api/staticmap?center={0}&amp;zoom=13&amp;size=170x120&markers=color:gree%7Clabel:C%7C{0}&format=PNG&key=YOUR_GOOGLE_MAPS_API_KEY' alt='{1}' />", WebUtility.HtmlEncode(confirmacion.CoordenadasGoogle), WebUtility.HtmlEncode(confirmacion.RecintoNombre)));

                html.AppendLine(@"</a></td></tr></TABLE></td></tr></table></td></tr>");

                html.AppendLine(@"<tr><td><TABLE style='margin-left:5%;margin-right:5%;max-width:650px;width:90%;'>");

                html.AppendLine("<tr bgcolor='#f2f2f2'><td bgcolor='#f2f2f2' align='center' height='20' valign='top' width='100%' style='padding: 0 0 0 0;'>");

                html.AppendLine(@"<table style='border-collapse: collapse;' bgcolor='#fff' width='100%'><tbody>");

                html.AppendLine(@"<tr><td style='padding: 0 0 0 0;' colspan='2' align='center' height='5' valign='top'>");
                html.AppendLine(@"&nbsp;");
                html.AppendLine(@"</td></tr>");

                html.AppendLine(@"<tr><td><table style='border:solid 1px; border-color:#B1B3B5; width:100%;'>");
                html.AppendLine(@"<tr><td style='width:5%;'></td><td style='height:20px;width:95%;'></td></tr>");
                html.AppendLine(@"<tr style='border-bottom-left-radius: 6px; border-bottom-right-radius: 6px; width: 685px;text-align:left;'><td style='width:5%;'></td>");
                html.AppendLine(@"<td style='text-align:left;width:95%;'><span class='tituloSemiBold color2' style='font-size: 12pt;'>" + notes1 + "</span>");
                html.AppendLine(@"</td></tr><tr><td style='width:5%;'></td><td style='height:5px;width:95%;'></td></tr><tr><td colspan='2'><table style='width: 100%;'><tr style='text-align:left;'>");
                html.AppendLine(@"<td style='width:5%;'></td><td style='width:95%;text-align:left;height:25px;'><span class='tituloLight color5' style='font-size:10pt;'>");
                html.AppendLine("&#8226; " + notes5 + "</span></td></tr><tr style='text-align:left;'><td style='width:5%;'></td><td style='width:95%;text-align:left;height:25px;'>");
                html.AppendLine(@"<span class='tituloLight color5' style='font-size:10pt;'>");
                html.AppendLine("&#8226; " + notes7 + "</span></td></tr>");

                // skinID must parse as an integer here or int.Parse throws. The late-seating note
                // is added only when skinID parses to 1.
                if (int.Parse(skinID) == 1)
                {
                    html.AppendLine(@"<tr style='text-align:left;'><td style='width:5%;'></td><td style='width:95%;text-align:left;height:25px;'><span class='tituloLight color5' style='font-size:10pt;'>&#8226; " + notes8 + "</span></td></tr>");
                }

                html.AppendLine(@"<tr style='text-align:left;'><td style='width:5%;'></td>");
                html.AppendLine(@"<td style='width:95%;text-align:left;height:25px;'><span class='tituloLight color5' style='font-size:10pt;'>");
                html.AppendLine("&#8226; " + notes9 + "</span></td></tr>");
                html.AppendLine("<tr><td colspan='2' style='text-align: center;margin-top: 10px;'><br>" + lastP + @"</td></tr><tr><td style='width:5%;'></td><td style='height:20px;width:95%;'></td></tr></table></td></tr></table>");
                html.AppendLine(@"</td></tr></tbody></table></td></tr>");
                // The footer image URL is fixed and does not depend on skin or language.
                html.AppendLine(@"<tr><td style='width:100%;'><img style='width:100%;margin-top:80px;' src='" + imgFooter + @"' /></td></tr>");
                html.AppendLine(@"</TABLE></td></tr></TABLE>");

                html.AppendLine(@"</div></BODY></HTML>");

                return html.ToString();
            }
            catch (Exception e)
            {
                // Rethrows so callers see every failure from building the body.
                throw e;
            }
        }

        /// <summary>
        /// Sends the message through the SMTP host from app settings, on port 587 with SSL and the
        /// configured user and password. The HTML body, the optional inline QR image and up to two
        /// PDFs all go into one message. After a successful send, it logs the sender, recipient,
        /// subject and SMTP user through EnviarLogEmail. Failures other than the QR download
        /// propagate to the caller.
        /// </summary>
        public void EnviarMail(ZALLADOR.Objetos.Correo correo)
        {
            try
            {
                String from = correo.EmailFrom;
                String to = correo.EmailTo;
                string titulo = correo.Razon;
                string html = correo.Body;
                // When true, EmailCopy and any non-empty additional copies are added as blind
                // copies.
                bool bbc = correo.bbc;
                string emailc = correo.EmailCopy;

                SmtpClient smtp = new SmtpClient(ConfigurationManager.AppSettings["AmazonSmtp"], 587);
                smtp.EnableSsl = true;

                NetworkCredential credential = new NetworkCredential(ConfigurationManager.AppSettings["AmazonUser"], ConfigurationManager.AppSettings["AmazonPass"]);
                smtp.Credentials = credential;

                MailMessage email = new MailMessage();
                email.From = new MailAddress(from);
                // MailAddressCollection.Add accepts a comma-separated list, so EmailTo may name
                // several recipients.
                email.To.Add(to);

                if (bbc)
                {
                    // EmailCopy is added without an emptiness check, so bbc set to true with an
                    // empty EmailCopy makes Add throw.
                    email.Bcc.Add(emailc);
                    if (!string.IsNullOrEmpty(correo.AditionalCopy))
                        email.Bcc.Add(correo.AditionalCopy);
                    if (!string.IsNullOrEmpty(correo.AditionalCopy2))
                        email.Bcc.Add(correo.AditionalCopy2);
                }
                // CR, LF and tab are stripped because MailMessage rejects a subject that contains
                // line breaks.
                email.Subject = titulo.Replace("\n", "").Replace("\r", "").Replace("\t", "");

                // The body becomes a UTF-8 text/html alternate view. The QR image is linked to
                // this view so the HTML can reference it inline.
                AlternateView avHtml = AlternateView.CreateAlternateViewFromString(html, Encoding.UTF8, MediaTypeNames.Text.Html);

                // When a QR URL is given, the image is fetched and embedded with Content-ID
                // "QrCodeHtml", so the HTML can show it as cid:QrCodeHtml. Any failure during the
                // fetch is swallowed and the mail goes out without the image.
                if (!string.IsNullOrEmpty(correo.CodigoQr))
                {
                    try
                    {
                        WebRequest webRequest = WebRequest.Create(correo.CodigoQr);
                        WebResponse response = webRequest.GetResponse();
                        Stream streamCorreo = response.GetResponseStream();
                        LinkedResource logo = new LinkedResource(streamCorreo, "image/png");
                        logo.TransferEncoding = System.Net.Mime.TransferEncoding.QuotedPrintable;
                        // The inline image is named after PdfName with a .png extension.
                        logo.ContentType.Name = string.Format("{0}.png", correo.PdfName);
                        logo.ContentId = "QrCodeHtml";
                        avHtml.LinkedResources.Add(logo);
                    }
                    catch (Exception e)
                    {
                        e.ToString();
                    }
                }

                // Added after the QR resource is linked, so the view already carries the image
                // when it joins the message.
                email.AlternateViews.Add(avHtml);

                Attachment attachment = null;
                if (!string.IsNullOrEmpty(correo.Pdf))
                {
                    // Pdf holds base64 text. Input that is not valid base64 makes FromBase64String
                    // throw, and no mail is sent.
                    MemoryStream fs = new MemoryStream(Convert.FromBase64String(correo.Pdf));
                    attachment = new Attachment(fs, string.Format("{0}.pdf", correo.PdfName));
                    attachment.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
                    email.Attachments.Add(attachment);
                }

                Attachment attachment2 = null;
                // The second PDF follows the same steps, using Pdf2 and PdfName2.
                if (!string.IsNullOrEmpty(correo.Pdf2))
                {
                    MemoryStream fs = new MemoryStream(Convert.FromBase64String(correo.Pdf2));
                    attachment2 = new Attachment(fs, string.Format("{0}.pdf", correo.PdfName2));
                    attachment2.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
                    email.Attachments.Add(attachment2);
                }

                // Synchronous send. The attachments are disposed only after it returns, because
                // their streams are read during the send.
                smtp.Send(email);

                if (attachment != null)
                    attachment.Dispose();

                if (attachment2 != null)
                    attachment2.Dispose();

                // Logging runs only after a successful send, since a failure above jumps to the
                // catch.
                EnviarLogEmail enviarLog = new EnviarLogEmail();
                enviarLog.SendEmailLogs("CorreoSkin/EnviarMail", from, to, titulo, credential.UserName);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
