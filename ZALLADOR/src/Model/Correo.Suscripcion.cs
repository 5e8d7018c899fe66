/*
 * Builds the HTML body of a subscription (membership) order confirmation email from a
 * ConfirmacionSuscripcion and returns it as one string. A single method picks English or Spanish
 * labels from the lang code. It then appends nested layout tables in a fixed order: header with
 * date, greeting, order number, line item with fees, optional donation and total, account button,
 * notes block, social links and hours footer. Customer name, order number and subscription name
 * come from caller data and are HTML-encoded. Amounts use the caller's culture, the date uses the
 * language culture, and two image and link prefixes come from app settings.
 */
using ZALLADOR.Objetos;
using System;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;

namespace ZALLADOR.Model
{
    
    public partial class Correo
    {
        /// <summary>
        /// Returns the finished markup; the caller must pass a non-null lang, since ToUpper on null
        /// throws before any HTML is built. Every lang value other than "ES" (any casing) renders
        /// English, so "es" and "Es" give Spanish while "EN", "FR" or "" all give English. The
        /// confirmation must carry NombreCliente, Suscripcion with its GrupoSuscripcion, and a
        /// facturaSuscripcion array, because each is read without a null check.
        /// </summary>
        public string BodySuscription(string numberOrderOriginal, string lang, ConfirmacionSuscripcion confirmacion, CultureInfo culture)
        {
            // Collects the whole document line by line; it is only turned into a string after the
            // try block finishes, so a failure part way never returns a partial body.
            StringBuilder Message = new StringBuilder();
            try
            {
                // The date shown is the moment the email is built, not a date taken from the
                // confirmation, so a resend on a later day shows the later day.
                DateTime fechaSuscripcion = DateTime.Now;
                // This culture only formats the header date; for example, March 5 shows as "March
                // 05, 2024" in en-US and as "marzo 05, 2024" in es-US. Money is formatted with the
                // culture parameter instead.
                CultureInfo c = new CultureInfo("en-US");
                if (lang.ToUpper() == "ES") c = new CultureInfo("es-US");
                // Greets by first name only, the text before the first space; "Ana María López"
                // becomes "Ana". A name with a leading space yields an empty first token, giving a
                // greeting with no name.
                string nombreCliente = confirmacion.NombreCliente.Split(' ')[0];
                string hello = "Hello ";
                string letmeknow = "this is your order confirmation for:";
                string donation = "Donatios:";
                string social = "WE ARE SOCIAL!";
                string hoursattention = "Customer service hours";
                string monfri = "Mon - Fri: 9:00 a.m. to 7:00 p.m.";
                string satsun = "Sat: 10:00 a.m. to 6:00 p.m.";
                string order = "Order ";
                string typeticket = "Member type";
                string quantity = "Quantity";
                string price = "Price";
                string cargoservicio = "Service fees:";
                // Folder prefix for the localized account button image; English images live under
                // "Eng/", Spanish ones at the base folder, so the Spanish branch sets it to empty.
                string urlLanguage = "Eng/";
                // Overrides every English default at once; a label added above needs a Spanish
                // value here too, or Spanish emails show it in English.
                if (lang.ToUpper() == "ES")
                {
                    hello = "Hola ";
                    letmeknow = "esta es tu confirmación de compra para:";
                    donation = "Donación:";
                    hoursattention = "Horario de atención al cliente";
                    monfri = "Lun - Vie: 8:30 a.m.a 5:30 p.m.";
                    satsun = "Sab - Dom: 9:00 a.m.a 6:00 p.m.";
                    social = "SIGUENOS EN:";
                    order = "Número de Orden ";
                    typeticket = "Membresía";
                    quantity = "Cant";
                    price = "Precio";
                    cargoservicio = "Cargo de Servicio:";
                    urlLanguage = String.Empty;
                }
                // The meta tag declares ISO-8859-1, so the accented Spanish labels display
                // correctly only if the sender encodes the body to match.
                Message.AppendLine("<!DOCTYPE html><html><head><title>Cuerpo Correo Suscripción</title><META http-equiv=Content-Type content='text/html; charset=iso-8859-1'></head>");
                Message.AppendLine("<body style='background-color:#f2f2f2'>");
                Message.AppendLine("<div style='min-width:650px;' align='center'> <div style='max-width:650px;'>");
                Message.AppendLine("<table style='max-width:650px;'><tr><td>");
                Message.AppendLine("<table style='max-width:650px;'><tr><td style='height:20px;width:100%'></td></tr></table>");
                Message.AppendLine("<table style='max-width:650px;width:100%;background-color:#FFF;padding-left: 5px;padding-right: 5px;'>");
                Message.AppendLine("<tr><td colspan='2' height='10'></td></tr>");
                Message.AppendLine("<tr><td align='left' style='max-width:50%;text-align:left;'><img height='25'  src='http://intapi.rennemex.example/Pages/images/TM.png'/></td>");
                Message.AppendLine("<td align='right'><span style='max-width:100%;font-size:12px;color:#434343;font-weight:600;font-family:Helvetica'>" + fechaSuscripcion.ToString("MMMM dd, yyyy", c) + "</span></td></tr>");
                Message.AppendLine("</table>");
                Message.AppendLine("<TABLE style='max-width:650px;width:100%;background-color:#FFF;padding-left: 25px;padding-right: 20px;'>");
                Message.AppendLine("<TR><TD><TABLE style='width: 100%;'>");
                Message.AppendLine("<tr colspan='2'><td height='10'></td></tr>");
                // Labels are constants and go in raw, while the customer name is HTML-encoded, so
                // characters such as "<" or "&" in a name cannot break the markup.
                Message.AppendLine("<TR><TD colspan='2'><FONT face=Helvetica color=#434343 size=5><B>" + hello + " " + WebUtility.HtmlEncode(nombreCliente) + ",</B></FONT></TD></TR>");
                Message.AppendLine("<TR><TD colspan='2'><FONT face=Helvetica color=#434343 size=3>" + letmeknow + "<BR /></FONT></TD></TR>");
                Message.AppendLine("</TABLE></TD></TR>");
                Message.AppendLine("<tr><td height='70'></td></tr>");
                // The order number is the caller's string, encoded and shown after a "#", e.g.
                // "Order #A1234".
                Message.AppendLine("<tr><td style='max-width:550px;font-size:16px;font-family:Helvetica;padding-left: 20px;padding-right: 20px;'><span style='color:#434343;padding-left: 4px;'>" + order + " <B>#" + WebUtility.HtmlEncode(numberOrderOriginal) + "</B></span></td></tr>");
                Message.AppendLine("<tr><td style='padding-left: 20px;padding-right: 20px;'>");
                Message.AppendLine("<table style='max-width:600px;width:100%'>");
                Message.AppendLine("<tr><td width='100%'>");
                Message.AppendLine("<table><tr><td style='vertical-align: top;'>");
                Message.AppendLine("<TABLE style='padding-right:20px;'>");
                // The group image URL is the configured prefix plus the group ID plus ".jpeg";
                // with ID 7 it ends in "7.jpeg". A missing setting concatenates as empty, leaving
                // just "7.jpeg".
                Message.AppendLine("<tr style='padding:0px;'><TD style='padding:0px;'><img style='width: 200px' width='200' src='" + ConfigurationManager.AppSettings["pathgruposuscripcion"] + confirmacion.Suscripcion.GrupoSuscripcion.ID.ToString()  + ".jpeg' /></TD></tr>");
                Message.AppendLine("</TABLE>");
                Message.AppendLine("</td><td style='vertical-align: top;margin-top:15px;;padding-left:20px;'>");
                Message.AppendLine("<TABLE >");
                Message.AppendLine("<tr style='padding:0px;'>");
                Message.AppendLine("<TD style='padding:0px;'>");
                Message.AppendLine("<TABLE><TR>");
                Message.AppendLine("<TD style='width: 160px;padding:0px;'><FONT face=Helvetica color=#434343 size=4><B>" + typeticket + "</B></FONT></TD>");
                Message.AppendLine("<TD style='width: 100px;padding:0px;text-align:center;'><FONT face=Helvetica color=#434343 size=4><B>" + quantity + "</B></FONT></TD>");
                Message.AppendLine("<TD style='padding:0px;'></TD>");
                Message.AppendLine("<TD style='width: 60px;padding:0px; text-align:right;'><FONT face=Helvetica color=#434343 size=4><B>" + price + "</B></FONT></TD>");
                Message.AppendLine("</TR>");
                Message.AppendLine("<tr><td colspan='4'><HR style='border-top: dashed 1px #f2f2f2;margin-top:0px;' /></td></tr>");
                // The four columns under the header row are name, quantity, a literal "$" cell and
                // the amount. The dashed rules span all four through colspan='4'.
                Message.AppendLine("<TR> <TD style='font-size:14px;'><FONT face=Helvetica color=#808284> " + WebUtility.HtmlEncode(confirmacion.Suscripcion.Nombre) + " </FONT></TD>");
                // Quantity is the number of invoice entries in the array, not a field on any
                // entry; three entries show "3".
                Message.AppendLine("<TD style='text-align:center;font-size:14px;'><FONT face=Helvetica color=#808284> " + confirmacion.facturaSuscripcion.Length.ToString() + " </FONT></TD>");
                Message.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica color=#808284>$</FONT></TD>");
                // Price is the sum of Precio over all entries. For example, prices 10 and 15 show
                // 25 formatted as currency with two decimals in the caller's culture. An empty
                // array shows zero.
                Message.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica color=#808284> " + confirmacion.facturaSuscripcion.Sum(e=>e.Precio).ToString("C2", culture) + " </FONT></TD>");
                Message.AppendLine("</TR>");
                Message.AppendLine("<tr><td colspan='4'><HR style='border-top: dashed 1px #f2f2f2;' /></td></tr>");
                Message.AppendLine("<TR style='height:25px;'><td></td>");
                Message.AppendLine("<TD style='text-align:left;font-size:14px;'><FONT face=Helvetica color=#808284>" + cargoservicio + "</FONT></TD>");
                Message.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica color=#808284>$</FONT></TD>");
                // Service fees are summed from each entry's Comision in the same way, and this row
                // leaves the first column empty so its label sits under the quantity column.
                Message.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica color=#808284>" + confirmacion.facturaSuscripcion.Sum(e => e.Comision).ToString("C2", culture) + "</FONT></TD>");
                Message.AppendLine("</TR>");
                // The donation row appears for any nonzero amount, negative values included, and
                // is left out only when Donacion is exactly zero.
                if (confirmacion.Donacion != 0)
                {
                    Message.AppendLine("<TR style='height:25px;'><td></td>");
                    Message.AppendLine(" <TD style='text-align:left;font-size:14px;'><FONT face=Helvetica color=#808284>" + donation + "</FONT></TD>");
                    Message.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica color=#808284>$</FONT></TD>");
                    Message.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica color=#808284>" + confirmacion.Donacion.ToString("C2", culture) + "</FONT></TD>");
                    Message.AppendLine(" </TR>");
                }
                Message.AppendLine("<tr><td></td><td colspan='3'><hr style='border:1px solid #F2F2F2;margin-bottom: 5px;margin-top: 0px;' /></td></tr>");
                Message.AppendLine("<TR><td></td>");
                Message.AppendLine("<TD style='text-align:left;'><FONT face=Helvetica color=#434343 size=4><B>TOTAL</B></FONT></TD>");
                Message.AppendLine("<TD style='text-align:right;'><FONT face=Helvetica color=#434343 size=4><B></B></FONT></TD>");
                // The total is read from TotalFactura as given rather than added up here, so it
                // agrees with the rows above only if the caller keeps the two consistent.
                Message.AppendLine("<TD style='text-align:right;'><FONT face=Helvetica color=#434343 size=4><B>  " + confirmacion.TotalFactura.ToString("C2", culture) + "  </B></FONT></TD>");
                Message.AppendLine("</TR>");
                // These closing tags end, in order, the amounts table, its cell and row, the table
                // beside the image, the image-and-details table, and the order section row.
                // Removing one shifts every section below into the wrong cell.
                Message.AppendLine(" </TABLE>");
                Message.AppendLine(" </TD>");
                Message.AppendLine(" </tr>");
                Message.AppendLine(" </TABLE>");
                Message.AppendLine("</td></tr></table>");
                Message.AppendLine("</td>");
                Message.AppendLine("</tr>");
                Message.AppendLine("</table>");
                Message.AppendLine("</td>");
                Message.AppendLine("</tr>");

                Message.AppendLine("<tr><td height='50'></td></tr>");
                Message.AppendLine(" <tr><td style='padding-left: 20px;padding-right: 20px;' align='center'>");
                Message.AppendLine("<table><tr><td>");
                // The button links to the membership page under the configured site base URL; that
                // value is read on every call, so a changed setting takes effect on the next
                // email.
                Message.AppendLine("<a href='" + ConfigurationManager.AppSettings["UrlWebTMInt"] + "/Mi-Cuenta/Membresia'>");
                // Trim leaves both current prefix values unchanged. The image path differs by
                // language only through the prefix.
                Message.AppendLine("<img src='http://intapi.rennemex.example/Pages/svg/"+urlLanguage.Trim()+"iramicuentamembresia.png' style='cursor:pointer;' />");
                Message.AppendLine("</a>");
                Message.AppendLine("</td></tr></table></td></tr>");

                // A second set of localized strings for the notes block. The Spanish branch below
                // replaces each one, with its own spacing and closing period around the two links.
                var subtitle = "And Don't forget...";
                var question = "•\tFor questions, aditional information or special assistance contact us: questions@rennemex.example / 800-555-0100.";
                var orderTerms = "•\tThis order is subject to rennemex's";
                var privacyPolicy = "Privacy Policy";
                var useterms = "Terms of use";
                var andterms = " and ";
                if (lang.ToUpper() == "ES")
                {
                    subtitle = "Y no olvides...";
                    question = "•\tPara información adicional o asistencia especial contactanos al: questions@rennemex.example / 800-555-0100.";
                    orderTerms = "•\tEstos tickets están sujetos a las ";
                    privacyPolicy = "Politicas de Privacidad";
                    useterms = "Términos de uso.";
                    andterms = " y ";
                }

                Message.AppendLine("<tr><td height='40'></td></tr>");
                Message.AppendLine("<tr><td style='padding-left: 20px;padding-right: 20px;'>");
                Message.AppendLine("<table style='border:1px solid #f2f2f2;'>");
                Message.AppendLine(" <tr><td height='20'></td></tr>");
                Message.AppendLine("<tr><td style='padding-left:35px;'><FONT face=Helvetica color=#434343 size=4 ><b>" + subtitle + "</b></FONT></td></tr>");
                Message.AppendLine("<tr><td height='10'></td></tr>");
                Message.AppendLine("<tr><td style='font-size:12px;padding-left:35px;font-weight: lighter;'><table ><tr><td><FONT face=Helvetica color=#434343><ul style='margin: 5px;'><li>" + question + "</font> </li></ul> </FONT></td></tr></table> </td></tr>");
                // Sentence order is fixed: lead text, privacy link, joining word, terms link. The
                // separator comes from andterms, so both languages read naturally.
                Message.AppendLine("<tr><td style='font-size:12px;padding-left:35px;font-weight: lighter;'><table style='max-width: 480px;'><tr><td><FONT face=Helvetica color=#434343><ul style='margin: 5px;'><li>" + orderTerms + "  <font color=#0065A8> <a href='http://www.rennemex.example/Empresa/Privacidad/' target='_blank'>" + privacyPolicy + "</a> </font> " + andterms + " <font color=#0065A8> <a href='http://www.rennemex.example/Empresa/Terminos/' target='_blank'>" + useterms + "</a> </font>  </li></ul> </FONT></td></tr></table> </td></tr>");
                Message.AppendLine("<tr><td height='30'></td></tr>");
                Message.AppendLine("</table></td></tr>");
                Message.AppendLine("<tr><td height='25'></td></tr>");
                Message.AppendLine("<tr><td style='max-width:650px;'>");
                Message.AppendLine("<TABLE style='max-width:650px;background-color:#FFFFFF;width:100%'>");
                // The social section is a self-contained table inside the outer layout cell. The
                // three icon cells are spaced by empty 40-pixel cells inside a 170-pixel-wide
                // table.
                Message.AppendLine("<tr bgcolor='#FFFFFF'><td bgcolor='#FFFFFF' align='center' height='20' valign='top' width='100%' style='padding: 0 0 0 0;'>");
                Message.AppendLine("<table style='border-collapse: collapse;' bgcolor='#FFFFFF' width='100%'><tbody>");
                Message.AppendLine("<tr><td style='max-width:560px;padding: 0 0 0 0;' colspan='2' align='center' height='5' valign='top'>");
                Message.AppendLine("&nbsp;");
                Message.AppendLine("</td></tr>");
                Message.AppendLine("<tr><td align='center'><span style='font-size:14px;color:#706f6f;font-weight:bold;font-family:Helvetica'>");
                // The heading text is language dependent, while the handle on the following lines
                // is the same for both languages.
                Message.AppendLine(social);
                Message.AppendLine("</span></td></tr><tr><td align='center'>");
                Message.AppendLine("<span style='font-size:12px;color:#706f6f;font-weight:bold;font-family:Helvetica'>");
                Message.AppendLine("@rennemex_usa");
                Message.AppendLine("</span></td></tr><tr>");
                Message.AppendLine("<td align='center'><center><table width='170'><tbody><tr><td width='30'>");
                Message.AppendLine("<a href='https://www.facebook.com/rennemexUSA' target='_blank' style='text-decoration: none;'>");
                Message.AppendLine("<img height='30' src='http://intapi.rennemex.example/Pages/images/FACEBOOK.png' />");
                Message.AppendLine("</a></td><td width='40'></td><td width='30'>");
                Message.AppendLine("<a href='https://twitter.com/rennemex_usa' target='_blank' style='text-decoration: none;'>");
                Message.AppendLine("<img height='30' src='http://intapi.rennemex.example/Pages/images/TWITTER.png' />");
                Message.AppendLine("</a></td><td width='40'></td><td width='30'>");
                Message.AppendLine("<a href='https://www.instagram.com/rennemex_usa' target='_blank' style='text-decoration: none;'>");
                Message.AppendLine("<img height='30' src='http://intapi.rennemex.example/Pages/images/INSTAGRAM.png' />");
                Message.AppendLine("</a></td></tr></tbody></table></center></td></tr></tbody></table></td></tr>");
                Message.AppendLine("<tr><td height='25'></td></tr>");
                Message.AppendLine("<tr bgcolor='#FFFFFF' style='border:0px solid;width: 100%;'>");
                Message.AppendLine("<td bgcolor='#FFFFFF' align='center' valign='top' width='100%' style='width: 100%;border-top: 1px solid;'>");
                Message.AppendLine("<table width='100%' style='max-width: 600px;width: 100%;'>");
                Message.AppendLine("<tbody><tr><td align='left'>");
                Message.AppendLine("<span style='font-size:10px;color:#434343;font-family:Helvetica Neue,Helvetica'>");
                // The hours label and two schedule lines come from the language block above,
                // joined with line breaks into one small-print span beside the logo.
                Message.AppendLine(hoursattention);
                Message.AppendLine("<br />" + monfri);
                Message.AppendLine("<br />" + satsun);
                Message.AppendLine("</span></td><td align='right'>");
                Message.AppendLine("<a href='http://rennemex.example/' target='_blank'>");
                Message.AppendLine("<img width='205' src='http://intapi.rennemex.example/Pages/images/rennemex_black.png' /></a>");
                Message.AppendLine("</td></tr></tbody></table></td></tr></TABLE>");
                // These closes end the footer row and the main white content table opened before
                // the header date. The next line closes the outermost table opened right after the
                // body tag.
                Message.AppendLine("</td></tr></TABLE>");
                Message.AppendLine("</td></tr></table>");
                // A trailing 15-pixel spacer table goes below the content, then the two centering
                // divs, body and html are closed, leaving the document complete.
                Message.AppendLine("<table><tr><td height='15'></td></tr></table></div></div></body></html>");
            }
            catch (Exception ex)
            {
                // Any exception from building the body, such as a null field on the confirmation,
                // is passed on to the caller rather than answered with a partial or fallback body.
                throw ex;
            }
            // Reached only when every append succeeded; the returned string is the full document
            // from the doctype to the closing html tag.
            string body = Message.ToString();

            return body;
        }
    }
}
