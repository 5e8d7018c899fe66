/*
 * Builds HTML mail bodies and sends mail over SMTP. The two builders return a whole HTML 4.0 table
 * layout as a string. They pick Spanish when the language code upper-cases to "ES" and English for
 * any other value, and they HTML-encode the caller's text before splicing it in. The order
 * confirmation body shows its QR picture through the content id QrCodeHtml, and EnviarMail
 * supplies that id by downloading the image from the message's QR URL and linking it to the HTML
 * view, so the picture appears only when both are used together. EnviarMail also attaches up to
 * two base64-encoded PDFs, sends with server and credentials from app settings, and logs each
 * completed send.
 */
using System;
using System.IO;
using System.Net;
using ZALLADOR.Objetos;
using System.Net.Mail;
using System.Configuration;
using System.Net.Mime;
using System.Text;
using NLog;



using ZALLADOR.Model;
using Clifton.Payment;

using System.IO.Compression;

namespace ZALLADOR.Model
{
    public partial class Correo
    {        
        #region Cuerpos de Correo

        /// <summary>
        /// Returns the order confirmation page for a purchase of evento with order number
        /// ordenNumero. The image cell points to cid:QrCodeHtml rather than to a URL, so the
        /// picture shows only if the sent message carries a linked resource with that content id.
        /// </summary>
        public string BodyConfirmationMailWithVOucher(string ordenNumero, string evento, string codeQr, string lang)
        {
            try
            {

                StringBuilder sb = new StringBuilder();
                // Encoding runs before either branch, so both languages get the escaped text. For
                // example, an event name "Rock & Pop <Live>" is written as "Rock &amp; Pop
                // &lt;Live&gt;" and cannot open tags in the page.
                evento = WebUtility.HtmlEncode(evento);
                // The order number is escaped once and reused in the visible text and in the QR
                // image's alt attribute, so the encoded value is valid in both places.
                ordenNumero = WebUtility.HtmlEncode(ordenNumero);

                // Upper-casing makes the check ignore letter case: "es" and "Es" pick Spanish,
                // while "EN", an empty string or any other code falls to English. A null lang
                // throws here, and the catch below passes the exception on.
                if (lang.ToUpper() == "ES")
                {

                    sb.AppendLine("<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">");
                    sb.AppendLine("<HTML><HEAD><META http-equiv=Content-Type content=\"text/html; charset=iso-8859-1\">");
                    sb.AppendLine("</HEAD><BODY><DIV><TABLE align=Center style=\"max-width:587px\" >");
                    sb.AppendLine("<TR height=20 ><TD></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center ><img src=\"http://intapi.rennemex.example/Pages/images/header-correos-esp.png \" alt=\" Logo \" /></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center ><FONT face=Arial color=#808080 size=5> Gracias por comprar en rennemex.example </FONT></TD></TR>");
                    sb.AppendLine("<TR><TD><TABLE align=Center >");
                    sb.AppendLine("<TR><TD><TABLE align=Center><TR><TD><FONT face=Arial color=#0065A8 size=5> " + evento + "</FONT><BR />");
                    sb.AppendLine("<FONT face=Arial color=#808080 size=4>Tu número de orden es </FONT> <FONT face=Arial color=#808080 size=4 > <B>" + ordenNumero + "</B></FONT></TD></TR></TABLE></TD>");
                    // This cid reference matches the ContentId set on the linked QR image in
                    // EnviarMail. When that image is not attached, the alt text, which is the
                    // order number, is all that can stand in for it.
                    sb.AppendLine("<TD><img src=\"cid:QrCodeHtml\" alt=\" " + ordenNumero + " \" /></TD></TR></TABLE></TD></TR>");
                    sb.AppendLine("<TR height=10 ><TD></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=3>Anexo encontrarás las condiciones para canjear tu e-ticket.</FONT></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=3>Te recomendamos tomar éstas medidas de seguridad:</FONT></TD></TR>");
                    sb.AppendLine("<TR height=10 ><TD></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=2>• No permitas que otra persona reproduzca tu e-ticket</FONT></TD></TR>");
                    sb.AppendLine("<TR height=1 ><TD></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=2>• Imprime tu e-ticket el día en que realizarás el canje</FONT><br /></TD></TR>");
                    sb.AppendLine("<TR><TD><TABLE align=Center>");
                    sb.AppendLine("<TR height=10 ><TD></TD></TR>");
                    sb.AppendLine("<TR><TD><TABLE align=Center><TR><TD align=Center><FONT face=Arial color=#808080 size=2>Si requieres asistencia adicional, puedes llamarnos al 1-800-555-0100</FONT></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=2>o enviarnos un correo a </FONT><FONT face=Arial color=#808080 size=2>support@rennemex.example</FONT></TD></TR></TABLE></TD></TR></TABLE> </TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><img src=\"http://intapi.rennemex.example/Pages/images/siguenos.png \" /></TD> </TR>");
                    sb.AppendLine("<TR height=20 ><TD></TD></TR>");
                    sb.AppendLine("</TABLE></DIV></BODY></HTML>");

                }
                else
                {
                    // The English branch repeats the Spanish layout row for row, with its own
                    // header image and texts, so a layout change has to be made in both branches.
                    sb.AppendLine("<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">");
                    sb.AppendLine("<HTML><HEAD><META http-equiv=Content-Type content=\"text/html; charset=iso-8859-1\">");
                    sb.AppendLine("</HEAD><BODY><DIV><TABLE align=Center style=\"max-width:587px\" >");
                    sb.AppendLine("<TR height=20 ><TD></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center ><img src=\"http://intapi.rennemex.example/Pages/images/header-correos-eng.png \" alt=\" Logo \" /></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center ><FONT face=Arial color=#808080 size=5> Thank you for buying at rennemex.example </FONT></TD></TR>");
                    sb.AppendLine("<TR><TD><TABLE align=Center >");
                    sb.AppendLine("<TR><TD><TABLE align=Center><TR><TD><FONT face=Arial color=#0065A8 size=5> " + evento + "</FONT><BR />");
                    sb.AppendLine("<FONT face=Arial color=#808080 size=4>Your order number is</FONT> <FONT face=Arial color=#808080 size=4 > <B> " + ordenNumero + "</B></FONT></TD></TR></TABLE></TD>");
                    sb.AppendLine("<TD><img src=\"cid:QrCodeHtml\" alt=\" " + ordenNumero + " \" /></TD></TR></TABLE></TD></TR>");
                    sb.AppendLine("<TR height=10 ><TD></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=3>Find attached the conditions to redeem your e-ticket.</FONT></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=3>We recommend these security tips:</FONT></TD></TR>");
                    sb.AppendLine("<TR height=10 ><TD></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=2>• Do not allow person to reproduce it</FONT></TD></TR>");
                    sb.AppendLine("<TR height=1 ><TD></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=2>• Print your e-ticket on the day you'll redeem it</FONT></TD></TR>");
                    sb.AppendLine("<TR><TD><TABLE align=Center>");
                    sb.AppendLine("<TR height=10 ><TD></TD></TR>");
                    sb.AppendLine("<TR><TD><TABLE align=Center><TR><TD align=Center><FONT face=Arial color=#808080 size=2> For any assistance you can call us at 1-800-555-0100</FONT></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=2>Or send an email to </FONT><FONT face=Arial color=#808080 size=2>support@rennemex.example</FONT></TD></TR></TABLE></TD></TR></TABLE></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><img src=\"http://intapi.rennemex.example/Pages/images/followus.png \" /></TD></TR>");
                    sb.AppendLine("<TR height=20 ><TD></TD></TR>");
                    sb.AppendLine("</TABLE></DIV></BODY></HTML>");
                }

                // Each AppendLine ends its fragment with a newline, and the result is one complete
                // HTML document ready to serve as a mail body.
                return sb.ToString();
            }
            catch (Exception ex)
            {
                // Nothing is handled here: a null language or any other error goes on to the
                // caller.
                throw ex;
            }
        }

        //recuperar contraseña desde cuentas backstage
        public string BodyRecoveryPassBackstage(ZALLADOR.Objetos.Correo mail, string lang, string link)
        {
            // Returns the password recovery page in the chosen language. The only text taken from
            // the caller is the link, which both branches place in the same anchor.
            try
            {
                StringBuilder sb = new StringBuilder();
                // The link is HTML-encoded for the href attribute. An "&" becomes "&amp;", which
                // mail clients decode back to "&" when the link is followed.
                link = WebUtility.HtmlEncode(link);
                
                // Same language rule as the confirmation body: "ES" in any letter case picks
                // Spanish, every other value picks English, and a null lang throws.
                if (lang.ToUpper() == "ES")
                {
                    sb.AppendLine("<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">");
                    sb.AppendLine("<HTML><HEAD><META http-equiv=Content-Type content=\"text/html; charset=iso-8859-1\">");
                    sb.AppendLine("</HEAD><BODY><DIV><TABLE align=Center >");
                    sb.AppendLine("<TR height=20 ><TD></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><img src=\"http://intapi.rennemex.example/Pages/images/img_backstagelogo.png \" alt=\" Logo \" /></TD></TR>");
                    sb.AppendLine("<TR height=20 ><TD></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><FONT face=Arial color=#434343 size=5><B>¡Hola!</B></FONT></TD></TR>");
                    sb.AppendLine("<TR height=10 ><TD></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><FONT face=Arial color=#434343 size=3>Hemos recibido una solicitud de recuperación de contraseña.</FONT></TD></TR>");
                    sb.AppendLine("<TR height=5 ><TD></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><FONT face=Arial color=#434343 size=3>Para realizar este cambio haz click en el siguiente link:</FONT></TD></TR>");
                    sb.AppendLine("<TR height=10 ><TD></TD></TR>");
                    // The encoded link sits between a space on each side inside the quotes. HTML
                    // URL parsing strips such leading and trailing spaces, so the target is the
                    // link itself.
                    sb.AppendLine("<TR><TD align=Center><FONT face=Arial color=#3493C0 size=3><A href=\" " + link + " \" > Recuperar Contraseña </A></FONT></TD></TR>");
                    sb.AppendLine("<TR height=10 ><TD></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><FONT face=Arial color=#434343 size=3>Si no has solicitado la recuperación de tu contraseña,</FONT></TD></TR>");
                    sb.AppendLine("<TR height=5 ><TD></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><FONT face=Arial color=#434343 size=3>puedes ignorar este correo</FONT></TD></TR>");
                    sb.AppendLine("<TR height=10 ><TD></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><FONT face=Arial color=#434343 size=3>Atentamente,</FONT></TD></TR>");
                    sb.AppendLine("<TR height=5 ><TD></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><FONT face=Arial color=#434343 size=3>Rennemex.</FONT></TD></TR>");
                    sb.AppendLine("<TR height=10 ><TD></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><FONT face=Arial color=#B1B3B5 size=3>En caso de presentar cualquier problema puedes contactarnos a </FONT><FONT face=Arial color=#B1B3B5 size=3>support@rennemex.example </FONT></TD></TR>");
                    sb.AppendLine("<TR height=10 ><TD></TD></TR>");
                    sb.AppendLine("<TR height=60 bgcolor=#B1B3B5><TD align=Center><img src=\" http://intapi.rennemex.example/Pages/images/img_logowhite.png \" /></TD> </TR>");
                    sb.AppendLine("<TR height=5 ><TD></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><img src=\" http://intapi.rennemex.example/Pages/images/img_fb.png \" /> &nbsp; &nbsp; &nbsp; &nbsp;" +
                        "<img src=\" http://intapi.rennemex.example/Pages/images/img_tw.png \" /> &nbsp; &nbsp; &nbsp; &nbsp; <img src=\" http://intapi.rennemex.example/Pages/images/img_inst.png \" /></TD> </TR>");
                    sb.AppendLine("<TR height=20 ><TD></TD></TR>");
                    sb.AppendLine("</TABLE></DIV></BODY></HTML>");

                }
                else
                {
                    sb.AppendLine("<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">");
                    sb.AppendLine("<HTML><HEAD><META http-equiv=Content-Type content=\"text/html; charset=iso-8859-1\">");
                    sb.AppendLine("</HEAD><BODY><DIV><TABLE align=Center >");
                    sb.AppendLine("<TR height=20 ><TD></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><img src=\"http://intapi.rennemex.example/Pages/images/img_backstagelogo.png \" alt=\" Logo \" /></TD></TR>");
                    sb.AppendLine("<TR height=20 ><TD></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><FONT face=Arial color=#434343 size=5><B>Hello!</B></FONT></TD></TR>");
                    sb.AppendLine("<TR height=10 ><TD></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><FONT face=Arial color=#434343 size=3>You can reset your password by clicking the link below:</FONT></TD></TR>");
                    sb.AppendLine("<TR height=10 ><TD></TD></TR>");
                    // The English text has fewer lines than the Spanish one, leaving out the
                    // "request received" sentence, but it links to the same encoded value.
                    sb.AppendLine("<TR><TD align=Center><FONT face=Arial color=#3493C0 size=3><A href=\" " + link + " \" > Reset Password </A></FONT></TD></TR>");
                    sb.AppendLine("<TR height=10 ><TD></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><FONT face=Arial color=#434343 size=3>If you didn´t request a password reset, feel free to ignore this e-mail.</FONT></TD></TR>");
                    sb.AppendLine("<TR height=10 ><TD></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><FONT face=Arial color=#434343 size=3>Best regards,</FONT></TD></TR>");
                    sb.AppendLine("<TR height=5 ><TD></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><FONT face=Arial color=#434343 size=3>Rennemex Team.</FONT></TD></TR>");
                    sb.AppendLine("<TR height=10 ><TD></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><FONT face=Arial color=#B1B3B5 size=3>If you have any question please contact us at </FONT><FONT face=Arial color=#B1B3B5 size=3>support@rennemex.example </FONT></TD></TR>");
                    sb.AppendLine("<TR height=10 ><TD></TD></TR>");
                    sb.AppendLine("<TR height=60 bgcolor=#B1B3B5><TD align=Center><img src=\" http://intapi.rennemex.example/Pages/images/img_logowhite.png \" /></TD> </TR>");
                    sb.AppendLine("<TR height=5 ><TD></TD></TR>");
                    sb.AppendLine("<TR><TD align=Center><img src=\" http://intapi.rennemex.example/Pages/images/img_fb.png \" /> &nbsp; &nbsp; &nbsp; &nbsp;" +
                        "<img src=\" http://intapi.rennemex.example/Pages/images/img_tw.png \" /> &nbsp; &nbsp; &nbsp; &nbsp; <img src=\" http://intapi.rennemex.example/Pages/images/img_inst.png \" /></TD> </TR>");
                    sb.AppendLine("<TR height=20 ><TD></TD></TR>");
                    sb.AppendLine("</TABLE></DIV></BODY></HTML>");
                }
               
                return sb.ToString();
            }
            catch (Exception ex)
            {
                // Errors, including a null lang, go on to the caller.
                throw ex;
            }
        }

        #endregion

        /// <summary>
        /// Sends one message described by correo. It reads the addresses, subject and body, builds
        /// the HTML view, and embeds the QR image when CodigoQr is an http or https URL. It then
        /// adds up to two PDF attachments, sends, frees the attachments and logs. A failure outside
        /// the QR step ends the method and reaches the caller; a logging failure comes after the
        /// mail has already gone.
        /// </summary>
        public void EnviarMail(ZALLADOR.Objetos.Correo correo)
        {

            try
            {
                string sMailFrom = correo.EmailFrom;
                string sMailTo = correo.EmailTo;
                string razon = correo.Razon;
                string cuerpo = correo.Body;
                // bbc decides whether the audit copy and the two optional copies are added as
                // blind copies.
                bool bbc = correo.bbc;

                string cuentaCorreoAuditoria = correo.EmailCopy;

                // The host comes from app settings and the port is fixed at 587. With EnableSsl
                // set, SmtpClient upgrades that connection with STARTTLS before it sends the
                // credentials.
                SmtpClient smtpClient = new SmtpClient(ConfigurationManager.AppSettings["AmazonSmtp"], 587);
                smtpClient.EnableSsl = true;
                // The user name in this credential is also passed to the log call after sending.
                NetworkCredential basicCredential = new NetworkCredential(ConfigurationManager.AppSettings["AmazonUser"], ConfigurationManager.AppSettings["AmazonPass"]);
                smtpClient.Credentials = basicCredential;

                MailMessage objetoMail = new MailMessage();

                // The sender address comes from the message object, while the display name is
                // fixed here for every mail.
                objetoMail.From = new MailAddress(sMailFrom, "Rennemex");
                // To.Add accepts a comma-separated list, so one EmailTo string can address several
                // recipients. A null or empty value throws, and nothing is sent.
                objetoMail.To.Add(sMailTo);
                if (bbc)
                {
                    // With bbc set, EmailCopy must hold an address, since Add throws on null or
                    // empty. The two optional copies are checked first and skipped when empty.
                    objetoMail.Bcc.Add(cuentaCorreoAuditoria);
                    if (!string.IsNullOrEmpty(correo.AditionalCopy))
                        objetoMail.Bcc.Add(correo.AditionalCopy);
                    if (!string.IsNullOrEmpty(correo.AditionalCopy2))
                        objetoMail.Bcc.Add(correo.AditionalCopy2);
                }

                // MailMessage rejects a subject that contains CR or LF, so line breaks and tabs
                // are removed: "Orden 123\r\nConfirmada" becomes "Orden 123Confirmada". The log
                // later receives the unstripped razon.
                objetoMail.Subject = razon.Replace("\n", "").Replace("\r", "").Replace("\t", "");

                // The HTML goes into an alternate view so that linked resources such as the QR
                // image can be tied to it; the view's text is encoded as UTF-8.
                AlternateView view1 = AlternateView.CreateAlternateViewFromString(cuerpo, System.Text.Encoding.UTF8, "text/html");

                #region QrCode

                // Only an absolute http or https URL is fetched. An empty value, a relative path,
                // or a file or other scheme skips the image, which leaves the cid reference in the
                // body without a target.
                if (!string.IsNullOrEmpty(correo.CodigoQr)
                    && Uri.TryCreate(correo.CodigoQr, UriKind.Absolute, out Uri qrUri)
                    && (qrUri.Scheme == Uri.UriSchemeHttp || qrUri.Scheme == Uri.UriSchemeHttps))
                {
                    try {
                        // The download runs on the sending thread with WebRequest defaults, so a
                        // slow image server delays the whole send.
                        var request = System.Net.WebRequest.Create(qrUri);
                        var stream = new MemoryStream();
                        // The using blocks close the response and its stream as soon as the bytes
                        // are copied.
                        using (var response = request.GetResponse())
                        using (var responseStream = response.GetResponseStream())
                            responseStream.CopyTo(stream);
                        // Rewinding is required: after CopyTo the position is at the end, and the
                        // mail writer would read zero bytes.
                        stream.Position = 0;


                        // The image is copied into memory, so the response is closed before the
                        // message is sent and the copy is read when Send runs.
                        LinkedResource logoRes = new LinkedResource(stream, "image/png");
                        logoRes.TransferEncoding = TransferEncoding.QuotedPrintable;
                        // The part is named after PdfName with a .png extension, so PdfName "A123"
                        // gives "A123.png", and a null PdfName gives ".png".
                        logoRes.ContentType.Name = string.Format("{0}.png", correo.PdfName);
                        // This id must equal the cid:QrCodeHtml used by the confirmation body, or
                        // clients cannot place the image.
                        logoRes.ContentId = "QrCodeHtml";
                        view1.LinkedResources.Add(logoRes);
                    
                    }catch (Exception ex)
                    {
                        // Any download or resource failure is caught and dropped here, so the mail
                        // still goes out, just without the QR image.
                        ex.ToString();
                    }
                }

                #endregion

                // The HTML view has no plain-text alternative.
                objetoMail.AlternateViews.Add(view1);
                //guardar boleto
                Attachment data = null;
                // Pdf holds base64 text, and its decoded bytes become the first attachment.
                if (!string.IsNullOrEmpty(correo.Pdf))
                {

                    // FromBase64String throws FormatException on text that is not valid base64,
                    // and that ends the whole send through the outer catch.
                    var stream = new MemoryStream(Convert.FromBase64String(correo.Pdf));
                    // The file name is PdfName plus ".pdf"; a null PdfName yields just ".pdf".
                    data = new Attachment(stream, string.Format("{0}.pdf", correo.PdfName), MediaTypeNames.Application.Pdf);
                    // Base64 transfer encoding keeps the binary PDF bytes intact across SMTP.
                    data.TransferEncoding = TransferEncoding.Base64;
                    objetoMail.Attachments.Add(data);
                }

                ////Guardar bolesto 2
                Attachment data2 = null;
                if (!string.IsNullOrEmpty(correo.Pdf2))
                {
                    // The second attachment follows the same rules with its name taken from
                    // PdfName2, and either attachment can be present without the other.
                    var stream2 = new MemoryStream(Convert.FromBase64String(correo.Pdf2));
                    data2 = new Attachment(stream2, string.Format("{0}.pdf", correo.PdfName2), MediaTypeNames.Application.Pdf);
                    data2.TransferEncoding = TransferEncoding.Base64;
                    objetoMail.Attachments.Add(data2);
                }

                // Beside an attachment, Mono's SmtpClient writes a lone view without its boundary (in the
                // preamble); with the body set too, the summary goes out as a part of its own.
                if (objetoMail.Attachments.Count > 0)
                {
                    objetoMail.Body = cuerpo;
                    // IsBodyHtml marks this duplicate body as text/html so it renders like the
                    // view.
                    objetoMail.IsBodyHtml = true;
                }

                // Send reads the attachment and image streams, so they must stay open until it
                // returns.
                smtpClient.Send(objetoMail);
                // Disposing the attachments closes their memory streams. If Send throws, these
                // lines are skipped and the exception reaches the caller.
                if (data != null) data.Dispose();
                if (data2 != null) data2.Dispose();
                EnviarLogEmail enviarLogEmail = new EnviarLogEmail();
                // The log records the route label, sender, recipient, original subject and SMTP
                // user name. It runs only after Send has returned.
                enviarLogEmail.SendEmailLogs("Correo/EnviarMail", sMailFrom, sMailTo, razon, basicCredential.UserName);
            }
            catch (Exception ex) {
                // Errors from settings, addresses, base64 decoding, sending or logging all reach
                // the caller from here.
                throw ex;
            }
        }
    }
}
