/*
 * Builds HTML e-mail bodies as strings for four messages: a contact-form submission, a summary of
 * an uploaded video, and an older and a newer password-recovery message. Each method appends
 * markup to a new StringBuilder, returns the text, and neither reads nor writes any field, so the
 * methods can be called in any order and on any thread. Text typed by users is mostly passed
 * through HttpUtility.HtmlEncode before it is inserted, while links and some other fields go in as
 * given. The recovery methods choose wording, images and contact details from a language string.
 * The newer one also builds the reset link from a caller URL, an application setting and an
 * encrypted form of the recipient address.
 */
using System;

namespace ZALLADOR.Model
{
    public partial class Correo
    {
        /// <summary>
        /// Returns the body for a contact-form submission: a heading, the sender's full name, phone
        /// and e-mail, then the message. Every value taken from mail is HTML-encoded, so markup
        /// typed into the form shows as literal text instead of being rendered.
        /// </summary>
        public string BodySendContactForm(Objetos.Correo mail)
        {
            try
            {
                System.Text.StringBuilder body = new System.Text.StringBuilder();
        
                body.AppendLine("<strong>Datos del contacto</strong><hr><br />");
                // Nombre and Apellido are joined with one space before encoding. String
                // concatenation treats a null part as empty, so a missing Apellido leaves a
                // trailing space before the period, and both missing yields a lone space.
                body.AppendLine(string.Format("<strong>Nombre:</strong> {0}.<br />", System.Web.HttpUtility.HtmlEncode(mail.Nombre + " " + mail.Apellido)));
                body.AppendLine(string.Format("<strong>Tel&eacute;fono contacto:</strong> {0}<br />", System.Web.HttpUtility.HtmlEncode(mail.Telefono)));
                // The four line breaks after the e-mail line set the message block visibly apart
                // from the contact details.
                body.AppendLine(string.Format("<strong>Correo electr&oacute;nico:</strong> {0}<br /><br /><br /><br />", System.Web.HttpUtility.HtmlEncode(mail.Email)));
                body.AppendLine("<strong>Mensaje:</strong><br />");
                // Uses Append rather than AppendLine, so the returned text ends at the last break
                // tag with no trailing newline.
                body.Append(string.Format("{0}<br /><br />", System.Web.HttpUtility.HtmlEncode(mail.Mensaje)));

                return body.ToString();
            }
            catch (Exception ex)
            {
                // Any failure reaches the caller instead of a partial body, for example a
                // NullReferenceException when mail is null.
                throw ex;
            }
        }

        /// <summary>
        /// Returns a plain listing of a video upload's metadata, one labelled field per line, each
        /// followed by four line breaks. The author name and bio, the title and both descriptions
        /// are HTML-encoded. The e-mail, video URL, categories, access, status and dates are
        /// written with their default string conversion, exactly as given.
        /// </summary>
        public string BodySendVideoInformation(Objetos.VideoUpload mail)
        {
            try
            {
                System.Text.StringBuilder body = new System.Text.StringBuilder();

                body.AppendLine("<strong>Informacion sobre el video</strong><hr><br /><br /><br /><br />");
                // mail.Login must be non-null, because it supplies the author name, bio and e-mail
                // here and its ID for the image address below. A null Login throws, and the catch
                // passes the exception on.
                body.AppendLine(string.Format("<strong>Author:</strong> {0}.<br /><br /><br /><br />", System.Web.HttpUtility.HtmlEncode(mail.Login.Author)));
                body.AppendLine(string.Format("<strong>Author Bio:</strong> {0}.<br /><br /><br /><br />", System.Web.HttpUtility.HtmlEncode(mail.Login.AuthorBio)));
                // The author e-mail is inserted as given, without HTML encoding, unlike the name
                // and bio around it.
                body.AppendLine(string.Format("<strong>Author mail:</strong> {0}.<br /><br /><br /><br />", mail.Login.email));
                // The author image address ends with the Login object's ID, read after casting
                // Login to Objetos.Base. For ID 42 the line ends with "authorimage_42.jpeg".
                body.AppendLine(string.Format("<strong>Author image:</strong> {0}.<br /><br /><br /><br />", "http://media.example/imagesvideos/authorimage_" + ((Objetos.Base)mail.Login).ID.ToString() + ".jpeg"));                
                // The video URL and, further down, Categories, ContentAccess and PublicationStatus
                // are inserted unencoded, using whatever ToString their types produce.
                body.AppendLine(string.Format("<strong>Video Url:</strong> {0}.<br /><br /><br /><br />", mail.Url));                
                body.AppendLine(string.Format("<strong>Video Title:</strong> {0}.<br /><br /><br /><br />", System.Web.HttpUtility.HtmlEncode(mail.VideoTitle)));                
                body.AppendLine(string.Format("<strong>Full Description:</strong> {0}<br /><br /><br /><br />", System.Web.HttpUtility.HtmlEncode(mail.FullDescription)));                
                body.AppendLine(string.Format("<strong>Short Description:</strong> {0}<br /><br /><br /><br />", System.Web.HttpUtility.HtmlEncode(mail.ShortDescription)));                
                body.AppendLine(string.Format("<strong>Categories:</strong> {0}<br /><br /><br /><br />", mail.Categories));                
                // These two image addresses use the upload's own ID (mail cast to Objetos.Base),
                // not the author's ID used above. They therefore differ from the author image
                // whenever the two IDs differ.
                body.AppendLine(string.Format("<strong>Player Image:</strong> {0}<br /><br /><br /><br />", "http://media.example/imagesvideos/playerImage_" + ((Objetos.Base)mail).ID.ToString() + "..jpeg"));
                body.AppendLine(string.Format("<strong>Catalog Image:</strong> {0}<br /><br /><br /><br />", "http://media.example/imagesvideos/catalogoImage_" + ((Objetos.Base)mail).ID.ToString() + "..jpeg"));
                body.AppendLine(string.Format("<strong>Content Access:</strong> {0}<br /><br /><br /><br />", mail.ContentAccess));
                // An amount appears only when its flag is set. With OneTimePurchase false the line
                // reads 0, whatever amount is stored. string.Format gets no format provider, so
                // decimals follow the server's current culture, for example 9.99 under en-US and
                // 9,99 under es-ES.
                body.AppendLine(string.Format("<strong>one Time Purchase Amount:</strong> {0}<br /><br /><br /><br />", mail.OneTimePurchase ? mail.OneTimePurchaseAmount : decimal.Zero));
                // The rental amount is gated by RentalPrice in the same way. With RentalPrice
                // false the stored RentalPriceAmouont is replaced by decimal.Zero.
                body.AppendLine(string.Format("<strong>Rental Price Amount:</strong> {0}<br /><br /><br /><br />", mail.RentalPrice ? mail.RentalPriceAmouont : decimal.Zero));
                // The rental duration follows the same RentalPrice flag as the rental amount, so
                // both lines read 0 together when rental is off.
                body.AppendLine(string.Format("<strong>Rental Price Time:</strong> {0}<br /><br /><br /><br />", mail.RentalPrice ? mail.RentalPriceTime : 0));
                body.AppendLine(string.Format("<strong>Publication Status:</strong> {0}<br /><br /><br /><br />", mail.PublicationStatus));
                // Both dates are formatted with no format string or provider. Their text therefore
                // follows each value's default ToString under the current culture and can change
                // with the server's regional settings.
                body.AppendLine(string.Format("<strong>Expiration Date:</strong> {0}<br /><br /><br /><br />", mail.ExpirationDate));
                body.AppendLine(string.Format("<strong>Release Date:</strong> {0}<br /><br /><br /><br />", mail.ReleaseDate));

                return body.ToString();
            }
            catch (System.Exception ex)
            {
                // Any exception raised while reading mail or its Login is passed to the caller,
                // and no partial listing is returned.
                throw ex;
            }
        }

        /// <summary>
        /// Builds the older table-based recovery message: Spanish when lang is "ES" in any letter
        /// case, English otherwise. The recipient's name is read from mail.Mensaje and the reset
        /// link from mail.Body, so callers must fill those two fields rather than Nombre.
        /// </summary>
        public string BodyRecoveryPass(Objetos.Correo mail, String lang)
        {
            try
            {
                System.Text.StringBuilder body = new System.Text.StringBuilder();

                // A null lang throws NullReferenceException here, and the catch rethrows it. Any
                // other value, including "es-MX" or "es", takes the English branch, because only
                // the exact text ES matches after upper-casing.
                if (lang.ToUpper() == "ES")
                {
                    body.AppendLine("<HTML><HEAD><META http-equiv=Content-Type content=\"text/html; charset=iso-8859-1\">");
                    body.AppendLine("</HEAD><BODY><DIV><TABLE align=Center>");
                    body.AppendLine("<TR height=20 ><TD></TD></TR>");
                    body.AppendLine("<TR><TD><img src=\" http://api.tickets.example/Pages/images/header-correos-esp.png \" /></TD></TR>");
                    body.AppendLine("<TR height=10 ><TD></TD></TR>");
                    // The greeting name is HTML-encoded. The link in mail.Body below goes into the
                    // href as given, so the caller must supply a usable URL.
                    body.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=5>Estimado(a) " + System.Web.HttpUtility.HtmlEncode(mail.Mensaje) + "</FONT></TD></TR>");
                    body.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=4>Recibimos una solicitud de recuperación de contraseña de tu parte</FONT></TD></TR>");
                    body.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=3>Para llevar a cabo el cambio de la contraseña haz click en el siguiente botón</FONT></TD></TR>");
                    body.AppendLine("<TR height=10 ><TD></TD></TR>");
                    // The button image is the only element linked to mail.Body. Both branches
                    // share the same layout and differ only in their text and in the header,
                    // button and footer images they load.
                    body.AppendLine("<TR><TD align=Center><A href=" + mail.Body + "><img src=\" http://api.tickets.example/Pages/images/change-passwordes.png \" /></TD></A></TR>");
                    body.AppendLine("<TR height=10 ><TD></TD></TR>");
                    body.AppendLine("<TR><TD align=Center ><TABLE align=Center >");
                    body.AppendLine("<TR><TD><img src=\" http://api.tickets.example/Pages/images/asterisco.png \" /></TD>");
                    body.AppendLine("<TD><TABLE><TR><FONT face=Arial color=#808080 size=2>Si tu no hiciste el requerimiento de restablecer la contraseña,</FONT></TR></BR>");
                    body.AppendLine("<TR><FONT face=Arial color=#808080 size=2puedes eliminar este correo sin ninguna consecuencia.</FONT></TR>");
                    body.AppendLine("</TABLE></TD></TR></TABLE> </TD></TR>");
                    body.AppendLine("<TR height=10 ><TD></TD></TR>");
                    body.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=2>Atentamente, TICKETS.EXAMPLE</FONT></TD></TR>");
                    body.AppendLine("<TR height=10 ><TD></TD></TR>");
                    body.AppendLine("<TR><TD align=Center><img src=\" http://api.tickets.example/Pages/images/siguenos.png \" /></TD></TR>");
                    body.AppendLine("<TR height=20 ><TD></TD></TR>");
                    body.AppendLine("</TABLE></DIV></BODY></HTML>");
                }
                else
                {                    
                    // The English branch mirrors the Spanish rows one for one, so a layout change
                    // has to be made in both branches to keep the two languages alike.
                    body.AppendLine("<HTML><HEAD><META http-equiv=Content-Type content=\"text/html; charset=iso-8859-1\">");
                    body.AppendLine("</HEAD><BODY><DIV><TABLE align=Center>");
                    body.AppendLine("<TR height=20 ><TD></TD></TR>");
                    body.AppendLine("<TR><TD><img src=\" http://api.tickets.example/Pages/images/header-correos-eng.png \" /></TD></TR>");
                    body.AppendLine("<TR height=10 ><TD></TD></TR>");
                    body.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=5>Dear " + System.Web.HttpUtility.HtmlEncode(mail.Mensaje) + "</FONT></TD></TR>");
                    body.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=4>We received a password recovery request</FONT></TD></TR>");
                    body.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=3>To change your password, simply click at the following button</FONT></TD></TR>");
                    body.AppendLine("<TR height=10 ><TD></TD></TR>");
                    body.AppendLine("<TR><TD align=Center><A href=" + mail.Body + "><img src=\" http://api.tickets.example/Pages/images/change-password.png \" /></TD></A></TR>");
                    body.AppendLine("<TR height=10 ><TD></TD></TR>");
                    body.AppendLine("<TR><TD align=Center ><TABLE align=Center >");
                    body.AppendLine("<TR><TD><img src=\" http://api.tickets.example/Pages/images/asterisco.png \" /></TD>");
                    body.AppendLine("<TD><TABLE><TR><TD><FONT face=Arial color=#808080 size=2>If you didn't request a password reset,</FONT></TD></TR>");
                    body.AppendLine("<TR><TD<FONT face=Arial color=#808080 size=2>feel free to delete this email.</FONT></TD></TR>");
                    body.AppendLine("</TABLE></TD></TR></TABLE> </TD></TR>");
                    body.AppendLine("<TR height=10 ><TD></TD></TR>");
                    body.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=2>Sincerely, TICKETS.EXAMPLE</FONT></TD></TR>");
                    body.AppendLine("<TR height=10 ><TD></TD></TR>");
                    body.AppendLine("<TR><TD align=Center><img src=\" http://api.tickets.example/Pages/images/followus.png \" /></TD></TR>");
                    body.AppendLine("<TR height=20 ><TD></TD></TR>");
                    body.AppendLine("</TABLE></DIV></BODY></HTML>");                    
                }

                return body.ToString();
            }
            catch (Exception ex)
            {
                // Failures such as a null mail or lang reach the caller unchanged in type, and no
                // partial body is returned.
                throw ex;
            }
        }

        /// <summary>
        /// Builds the current recovery message as a centred, inline-styled layout: logo, greeting,
        /// explanation, reset button, contact rows, a box of tips and a gray footer with social
        /// links and service hours. Text defaults to Spanish and contact details to one set, and
        /// lang can switch either one. The reset link appears twice, in the button and in a link
        /// inside the tips list.
        /// </summary>
        public string BodyRecoveryPassNew(Objetos.Correo mail, string lang, string url)
        {
            try
            {
                System.Text.StringBuilder body = new System.Text.StringBuilder();

                Encriptar_TM.EncriptarTM.Encriptacion encriptador = new Encriptar_TM.EncriptarTM.Encriptacion();
                string linkTM = string.Empty;

                // mail.Body is used as the link only when both it and url are non-empty; otherwise
                // a new link is generated. For example, with Body set but url empty the else path
                // runs, so Body is ignored and the base address comes from configuration.
                if (!string.IsNullOrEmpty(mail.Body) && !string.IsNullOrEmpty(url))
                {
                    linkTM = mail.Body;                    
                }
                else
                {
                    // The link is the base address, then "/Login/OlvideMiClave?name=", then a
                    // token, where the base is url or else the "UrlWebTMInt" app setting. The
                    // token is mail.EmailTo passed through encriptador.Encriptar; each "/" and any
                    // literal "%2f" becomes "-2f", and the result is then URL-encoded. For
                    // example, "ab/c+=" becomes "ab-2fc+=" and then "ab-2fc%2b%3d". A missing
                    // setting formats as empty, so the link starts with "/Login", and a base
                    // ending in "/" gives "//Login".
                    linkTM = string.Format("{0}/Login/OlvideMiClave?name={1}", !string.IsNullOrEmpty(url) ? url : System.Configuration.ConfigurationManager.AppSettings["UrlWebTMInt"], System.Web.HttpUtility.UrlEncode(encriptador.Encriptar(mail.EmailTo,Encriptar_TM.EncriptarTM.Encriptacion.Algoritmo.GENERAR_KEY_CONTRASENIA).Replace("%2f","-2f").Replace("/","-2f")));                    
                }

                DateTime datetime = DateTime.Now;                                                
                System.Globalization.CultureInfo format_culture = new System.Globalization.CultureInfo("en-US");

                // These defaults apply to every language: the contact details and the Spanish
                // wording. The EN-US block below replaces only the wording and the ES-CL block
                // only the contact details, so the two choices are independent. "en-us" gets
                // English text with the default contacts, "es-cl" keeps Spanish text with the
                // second contact set, and any other value, such as "es-MX", gets both defaults.
                string email = "support@tickets.example";
                string phone = "1-800-555-0100";
                // phone_alt stays empty unless ES-CL sets it. The chat row further down is emitted
                // only when phone_alt is non-empty.
                string phone_alt = string.Empty;
                string user_twitter = "@example_usa";
                string facebook = "https://www.facebook.com/example.usa";
                string twitter = "https://twitter.com/example_usa";
                string instagram = "https://www.instagram.com/example_usa";
                string text_header = " Recibimos una solicitud de recuperación de contraseña de tu parte. ";
                string text_body = " Para llevar a cabo el cambio de contraseña haz click en el siguiente boton:";
                string text_footer_1 = "Si tienes algún problema para accesar a tu cuenta, puedes contactarnos por:";
                string text_footer_2 = "Y recuerda que... ";
                string text_footer_3 = "Puedes cambiar tu contraseña o reiniciarla";
                string text_footer_4 = "Aquí";
                string text_footer_5 = "Cuando ingresas a tu cuenta puedes gestionar tus tickets, llevar registro de tu histórico de compras y editar tu perfil";
                string text_footer_6 = "Para preguntas y / o asistencia especial nos puedes contactar al ";
                string text_footer_7 = "Horario de atención al cliente: ";
                string text_footer_7_1 = "Lun - Vie: 8:30 a.m.a 5:30 p.m.";
                string text_footer_7_2 = "Sab - Dom: 9:00 a.m.a 6:00 p.m.";
                string text_footer_8 = "Hola";
                string text_footer_9 = "SIGUENOS EN:";
                string img_pass = "Cambiar_Contraseña_es.png";

                // ToUpper makes the comparison case-insensitive, so "en-US" and "en-us" both
                // match. A null lang throws here, before any HTML is built, and the catch rethrows
                // the exception.
                if (lang.ToUpper() == "EN-US")
                {
                    text_footer_8 = "Hello";
                    text_header = "We received your password request from control panel.";
                    text_body = "To change your password, simply click at the following button:";
                    text_footer_1 = "if you have any trouble with the login process, you can contact us through:";
                    text_footer_2 = "And don't forget... ";
                    text_footer_3 = "You can always change your password or reset it by clicking ";
                    text_footer_4 = "here";
                    text_footer_5 = "When accesing your account you can manage your tickets, keep record of passed bookings and update your profile";
                    text_footer_6 = "For questions and/or special asistance please call us ";
                    text_footer_7 = "Customer service hours:";
                    text_footer_7_1 = "Mon - Fri: 8:30 a.m. a 5:30 p.m. ";
                    text_footer_7_2 = "Sat: 9:00 a.m. a 6:00 p.m.";
                    text_footer_9 = "WE ARE SOCIAL!";
                    // The button image file name is chosen with the wording, so the English text
                    // is paired with the English button image.
                    img_pass = "Cambiar_Contraseña_en.png";
                }

                // Changes only the contact channels: e-mail, phones, social handle and the three
                // social links. The text keeps the Spanish default, because ES-CL cannot also
                // match EN-US.
                if (lang.ToUpper() == "ES-CL")
                {
                    email = "help@tickets.example";
                    phone = "2-2555 0100";
                    phone_alt = "56-9 5555 0100";                    
                    user_twitter = "@example_cl";
                    facebook = "https://www.facebook.com/example.chile";
                    twitter = "https://twitter.com/example_cl";
                    instagram = "https://www.instagram.com/example_cl";
                }

                // lang must also be a culture name the runtime accepts. A name it rejects can make
                // the CultureInfo constructor throw CultureNotFoundException, which the catch
                // passes on, so no body is returned.
                format_culture = new System.Globalization.CultureInfo(lang);

                // The markup starts with a meta tag and two nested divs rather than html and body
                // elements. The outer div gives the light gray background and the inner one a
                // 660-pixel minimum width.
                body.AppendLine("<meta content =' text / html; charset = utf - 8' http-equiv=Content-Type>");
                body.AppendLine("<div style= 'BACKGROUND-COLOR: #f2f2f2'>");
                body.AppendLine("<div style='min-width:660px' align='center'>");
                // Outermost table. The rows below nest further tables, and every tag opened here
                // is closed in reverse order at the end of the method, so any inserted row must
                // keep that nesting balanced.
                body.AppendLine("<table border = '0' cellpadding = '0' cellspacing = '0' style = 'min-width:660px;border-collapse:collapse'>");
                body.AppendLine("<tbody>");

                body.AppendLine("<tr>");
                body.AppendLine("<td colspan = '2' bgcolor = '#f2f2f2' align = 'center' height = '20' valign = 'top' width = '100%'> &nbsp;");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");

                body.AppendLine("<tr>");
                body.AppendLine("<td colspan = '2' bgcolor = '#f2f2f2' border = '0' cellpadding = '0' cellspacing = '0' width = '100%'" +
                                    "style = 'padding: 0px 15px;max-width: 640px;'>");
                body.AppendLine("<center>");
                // White content card, at most 640 pixels wide. It holds the logo, greeting,
                // message, button, contact rows and tips box, and is closed together with the
                // center tag near the end.
                body.AppendLine("<table bgcolor = '#ffffff' style = 'border-collapse:collapse;max-width: 640px;width: 100%;'>");
                body.AppendLine("<tbody>");

                body.AppendLine("<tr>");
                body.AppendLine("<td colspan = '2' style = 'padding-left:15px;padding-top:15px;width: 100px;'>");
                body.AppendLine("<img width = '80' src = 'http://api.tickets.example/Pages/images/TM.png'/>");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");

                body.AppendLine("<tr>");
                body.AppendLine("<td bgcolor = '#ffffff' border = '0' cellpadding = '0' cellspacing = '0' width = '100%'" +
                                        "style = 'padding: 0px 15px'>");
                body.AppendLine("<table>");
                body.AppendLine("<tbody>");

                body.AppendLine("<tr>");
                // The empty rows with a fixed height and a non-breaking space act as vertical
                // spacers between sections. The nbsp keeps mail clients from collapsing an empty
                // cell.
                body.AppendLine("<td colspan = '2' align = 'center' height = '40' valign = 'top' width = '100%'>&nbsp;");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");

                body.AppendLine("<tr>");
                body.AppendLine("<td colspan = '2' style = 'padding: 0px 40px'>");
                // The greeting word comes from the language block ("Hola" or "Hello"), followed by
                // the HTML-encoded mail.Nombre and a comma. Unlike BodyRecoveryPass, this method
                // reads the name from Nombre, not Mensaje.
                body.AppendLine("<span  style = 'font-size:20px;color:#000000;font-weight:bold;font-family:Helvetica Neue,Helvetica'>" + text_footer_8 + " " + System.Web.HttpUtility.HtmlEncode(mail.Nombre) + ",");
                body.AppendLine("</span>");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");

                body.AppendLine("<tr>");
                body.AppendLine("<td colspan = '2' align = 'center' height = '40' valign = 'top' width = '100%'>&nbsp;");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");

                body.AppendLine("<tr>");
                body.AppendLine("<td colspan = '2' style = 'padding: 0px 40px'>");
                // The header and body texts are the fixed strings chosen above, not user input, so
                // they are inserted without encoding, and their accented characters rely on the
                // UTF-8 meta tag.
                body.AppendLine("<span style = 'font-size:14px;color:#706f6f;font-family:Helvetica Neue,Helvetica'>" + text_header);
                body.AppendLine("<br/>" + text_body);
                body.AppendLine("</span>");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");

                body.AppendLine("<tr>");
                body.AppendLine("<td  colspan = '2' align = 'center' height = '40' valign = 'top'>&nbsp;");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");

                body.AppendLine("<tr>");
                body.AppendLine("<td colspan = '2'>");
                body.AppendLine("<table align = 'center' border = '0' cellpadding = '0' cellspacing = '0' style = 'text-align: center;max-width:550px;border-collapse:separate' width = '100%'>");
                body.AppendLine("<tbody>");
                body.AppendLine("<tr>");
                body.AppendLine("<td id = 'datosClientes'align = 'center' style = 'font-size:0;width: 40%; align:center' valign = 'top'>");                
                // The button wraps the language-specific image chosen in img_pass in the reset
                // link, whether that link was taken from mail.Body or generated above.
                body.AppendLine("<a href='" + linkTM + "'>");                
                body.AppendLine("<img src='http://api.tickets.example/Pages/images/" + img_pass + "' style='width: 170px;'>");
                body.AppendLine("</a>");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");
                body.AppendLine("</tbody>");
                body.AppendLine("</table>");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");

                body.AppendLine("<tr>");
                body.AppendLine("<td colspan = '2' align = 'center' height = '40' valign = 'top' width = '100%'>&nbsp;");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");

                body.AppendLine("<tr>");
                body.AppendLine("<td colspan = '2' style = 'padding: 0px 40px' width = '100%'>");
                body.AppendLine("<table width = '100%'>");
                body.AppendLine("<tbody>");

                body.AppendLine("<tr>");
                body.AppendLine("<td width = '100%' >");
                // Introduces the contact rows that follow. Each row pairs an icon table and a text
                // table, both shown inline-block so they sit side by side within a cell 31% wide.
                body.AppendLine("<span style = 'line-height:15pt;font-size:14px;color:#706f6f;font-family:Helvetica Neue,Helvetica'>" + text_footer_1);
                body.AppendLine("</span>");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");

                body.AppendLine("</tbody>");
                body.AppendLine("</table>");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");

                body.AppendLine("<tr>");
                body.AppendLine("<td style = 'max-width:560px' colspan = '2' align = 'center' height = '5' valign = 'top'>&nbsp;");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");

                body.AppendLine("<tr>");
                body.AppendLine("<td colspan = '2' style = 'padding:0px 40px'>");
                body.AppendLine("<table style = 'max-width: 560px;' width = '100%'>");
                body.AppendLine("<tbody>");

                body.AppendLine("<tr>");
                body.AppendLine("<td width = '31%' valign = 'top' >");
                body.AppendLine("<table height = '20' style = 'display: inline-block;'>");
                body.AppendLine("<tbody>");
                body.AppendLine("<tr>");
                body.AppendLine("<td>");
                body.AppendLine("<img height = '20'   src = 'http://api.tickets.example/Pages/images/Mail.png'/>");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");
                body.AppendLine("</tbody>");
                body.AppendLine("</table>");

                body.AppendLine("<table height = '20'  style = 'display: inline-block;'>");
                body.AppendLine("<tbody>");
                body.AppendLine("<tr valign = 'middle' height = '20'>");
                body.AppendLine("<td>");
                // The support address comes from the defaults or the ES-CL block and is shown as
                // plain text, not as a mailto link.
                body.AppendLine("<span style = 'line-height:16px;font-size:14px;color#706f6f;font-family:Helvetica Neue,Helvetica'>" + email);
                body.AppendLine("</span>");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");
                body.AppendLine("</tbody>");
                body.AppendLine("</table>");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");

                body.AppendLine("<tr>");
                body.AppendLine("<td width = '31%' valign = 'top' >");
                body.AppendLine("<table height = '29' style = 'display: inline-block;'>");
                body.AppendLine("<tbody>");
                body.AppendLine("<tr>");
                body.AppendLine("<td>");
                body.AppendLine("<img height = '29' src = 'http://api.tickets.example/Pages/images/ATC.png'/>");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");
                body.AppendLine("</tbody>");
                body.AppendLine("</table>");

                body.AppendLine("<table height = '29'  style = 'display: inline-block;'>");
                body.AppendLine("<tbody>");
                body.AppendLine("<tr valign = 'middle' height = '29'>");
                body.AppendLine("<td>");
                body.AppendLine("<span style = 'line-height:16px;font-size:14px;color:#706f6f;font-family:Helvetica Neue,Helvetica'>");
                // The phone number sits in an anchor with no href and text-decoration none, so it
                // renders as plain text styled like the rest of the row.
                body.AppendLine("<a style='text-decoration:none'>" + phone);
                body.AppendLine("</a>");
                body.AppendLine("</span>");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");
                body.AppendLine("</tbody>");
                body.AppendLine("</table>");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");

                // Only the ES-CL block gives phone_alt a value. Other languages therefore get two
                // contact rows, mail and phone, while ES-CL gets a third row with the chat icon
                // and the alternate number.
                if (phone_alt != string.Empty)
                {
                    body.AppendLine("<tr>");
                    body.AppendLine("<td width = '31%' valign = 'top' >");
                    body.AppendLine("<table height = 29' style = 'display: inline-block;'>");
                    body.AppendLine("<tbody>");
                    body.AppendLine("<tr>");
                    body.AppendLine("<td>");
                    body.AppendLine("<img height = '29'  src = 'http://api.tickets.example/Pages/images/Chat.png'/>");
                    body.AppendLine("</td>");
                    body.AppendLine("</tr>");
                    body.AppendLine("</tbody>");
                    body.AppendLine("</table>");

                    body.AppendLine("<table height = '29'  style = 'display: inline-block;'>");
                    body.AppendLine("<tbody>");
                    body.AppendLine("<tr valign = 'middle' height = '29'>");
                    body.AppendLine("<td>");
                    body.AppendLine("<span style = 'line-height:16px;font-size:14px;color:#706f6f;font-family:Helvetica Neue,Helvetica'>" + phone_alt);
                    body.AppendLine("</span>");
                    body.AppendLine("</td>");
                    body.AppendLine("</tr>");
                    body.AppendLine("</tbody>");
                    body.AppendLine("</table>");
                    body.AppendLine("</td>");
                    body.AppendLine("</tr>");
                }

                // Closes the contact table and its row, returning to the white card's inner table.
                body.AppendLine("</tbody>");
                body.AppendLine("</table>");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");

                body.AppendLine("<tr>");
                body.AppendLine("<td style = 'max -width:560px' colspan = '2' align = 'center' height = '5' valign = 'top'>&nbsp;");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");

                body.AppendLine("<tr>");
                body.AppendLine("<td style = 'max -width:560px' colspan = '2' align = 'center' height = '5' valign = 'top'>&nbsp;");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");

                body.AppendLine("<tr>");
                body.AppendLine("<td colspan = '2' style = 'padding: 0px 40px'>");
                // Bordered tips box. Its list starts with a bold heading span placed inside the
                // ul, followed by three list items.
                body.AppendLine("<table width = '100%' style = 'border: 1px solid #d0d0cf;'>");
                body.AppendLine("<tbody>");

                body.AppendLine("<tr>");
                body.AppendLine("<td style = 'max -width:560px' colspan = '2' align = 'center' height = '5' valign = 'top'>&nbsp;");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");

                body.AppendLine("<tr>");
                body.AppendLine("<td>");
                body.AppendLine("<table>");
                body.AppendLine("<tbody>");
                body.AppendLine("<tr>");
                body.AppendLine("<td>");
                body.AppendLine("<ul>");

                body.AppendLine("<span style = 'list-style-type: none; font-size:14px;color:#000000;font-weight:600;font-family:Helvetica Neue,Helvetica' >" + text_footer_2);
                body.AppendLine("</span>");

                body.AppendLine("<br/>");
                body.AppendLine("<br/>");

                body.AppendLine("<li style = 'line-height:15pt;font-size:12px;color:#706f6f;font-family:Helvetica Neue,Helvetica' >" + text_footer_3);
                // The second use of linkTM, so the button and this "here"/"Aquí" link both point
                // to the same reset address.
                body.AppendLine("<a style = 'color:#0065a8' href='" + linkTM + "'>" + text_footer_4);
                body.AppendLine("</a>");
                body.AppendLine("</li>");

                body.AppendLine("<li style = 'line-height:15pt;font-size:12px;color:#706f6f;font-family:Helvetica Neue,Helvetica' >" + text_footer_5);
                body.AppendLine("</li>");

                body.AppendLine("<li style = 'line-height:15pt;font-size:12px;color:#706f6f;font-family:Helvetica Neue,Helvetica' >" + text_footer_6);
                // Repeats the main phone number from the contact rows, so in ES-CL it shows that
                // block's value here as well.
                body.AppendLine("<a style = 'color:#706f6f;text-decoration:none'>" + phone);
                body.AppendLine("</a>");
                body.AppendLine("</li>");

                body.AppendLine("</ul>");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");
                body.AppendLine("</tbody>");
                body.AppendLine("</table>");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");

                body.AppendLine("<tr>");
                body.AppendLine("<td>");
                body.AppendLine("<br/>");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");

                body.AppendLine("</tbody>");
                body.AppendLine("</table>");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");

                body.AppendLine("<tr>");
                body.AppendLine("<td  align = 'center' height = '20' valign = 'top' width = '100%'>&nbsp;");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");

                // Closes the white card's inner table and the padded cell around it. The following
                // rows sit directly in the card table, below the content.
                body.AppendLine("</tbody>");
                body.AppendLine("</table>");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");

                // Gray footer row below the card content: a social heading, the account handle,
                // and three icon links.
                body.AppendLine("<tr bgcolor='#f2f2f2'>");
                body.AppendLine("<td bgcolor = '#f2f2f2' align = 'center' height = '20' valign = 'top' width = '100%' style='padding: 0 0 0 0;'>");
                body.AppendLine("<table style='border - collapse: collapse;' bgcolor = '#f2f2f2' width = '100%'>");
                body.AppendLine("<tbody>");

                body.AppendLine("<tr>");
                body.AppendLine("<td style = 'max -width:560px;padding: 0 0 0 0;' colspan = '2' align = 'center' height = '5' valign = 'top'>&nbsp;");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");

                body.AppendLine("<tr>");
                body.AppendLine("<td align = 'center'>");
                body.AppendLine("<span style = 'font-size:14px;color:#706f6f;font-weight:bold;font-family:Helvetica'>" + text_footer_9);
                body.AppendLine("</span>");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");

                body.AppendLine("<tr>");
                body.AppendLine("<td align = 'center'>");
                // The handle is the language-dependent user_twitter value, shown as bold text.
                body.AppendLine("<span style = 'font-size:12px;color:#706f6f;font-weight:bold;font-family:Helvetica'>" + user_twitter);
                body.AppendLine("</span>");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");

                body.AppendLine("<tr>");
                body.AppendLine("<td align = 'center'>");
                body.AppendLine("<center>");
                body.AppendLine("<table width = '170'>");
                body.AppendLine("<tbody>");
                body.AppendLine("<tr>");
                body.AppendLine("<td width = '30'>");
                // Each social link opens in a new tab. The three 30-pixel icons are separated by
                // empty 40-pixel cells inside a 170-pixel table, which fills its width exactly: 3
                // × 30 + 2 × 40 = 170.
                body.AppendLine("<a href = '" + facebook + "' target = '_blank' style = 'text-decoration: none;'>");
                body.AppendLine("<img height = '30' src = 'http://api.tickets.example/Pages/images/FACEBOOK.png'/>");
                body.AppendLine("</a>");
                body.AppendLine("</td>");
                body.AppendLine("<td width = '40'>");
                body.AppendLine("</td>");
                body.AppendLine("<td width = '30'>");
                body.AppendLine("<a href = '" + twitter + "' target = '_blank' style = 'text-decoration: none;'>");
                body.AppendLine("<img height = '30' src = 'http://api.tickets.example/Pages/images/TWITTER.png'/>");
                body.AppendLine("</a>");
                body.AppendLine("</td>");
                body.AppendLine("<td width = '40'>");
                body.AppendLine("</td>");
                body.AppendLine("<td width = '30'>");
                body.AppendLine("<a href = '" + instagram + "' target = '_blank' style = 'text-decoration: none;'>");
                body.AppendLine("<img height = '30' src = 'http://api.tickets.example/Pages/images/INSTAGRAM.png'/>");
                body.AppendLine("</a>");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");
                body.AppendLine("</tbody>");
                body.AppendLine("</table>");
                body.AppendLine("</center>");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");
                body.AppendLine("</tbody>");                
                body.AppendLine("</table>");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");

                body.AppendLine("<tr bgcolor='#f2f2f2'>");
                body.AppendLine("<td bgcolor = '#f2f2f2' align = 'center' height = '20' valign = 'top' width = '100%'>");
                body.AppendLine("<table width = '100%' style = 'max-width: 640px;'>");
                body.AppendLine("<tbody>");
                body.AppendLine("<tr>");
                body.AppendLine("<td align='left'>");
                // The service-hour lines come from the language block, so their days and times
                // differ between the Spanish and English versions.
                body.AppendLine("<span style = 'font-size:10px;color:#434343;font-family:Helvetica Neue,Helvetica'>" + text_footer_7);
                body.AppendLine("<br/>" + text_footer_7_1);
                body.AppendLine("<br/>" + text_footer_7_2);
                body.AppendLine("</span>");
                body.AppendLine("</td>");
                body.AppendLine("<td align = 'right'>");
                // A right-aligned logo linking to the main site sits opposite the service hours in
                // the same two-column row.
                body.AppendLine("<a href = 'http://tickets.example' target = '_blank'>");
                body.AppendLine("<img width = '205'  src = 'http://api.tickets.example/Pages/images/logo_black.png'/>");
                body.AppendLine("</a>");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");
                body.AppendLine("</tbody>");
                body.AppendLine("</table>");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");

                // Closes the white card table, the center tag, and the cell and row that were
                // opened for the card near the top.
                body.AppendLine("</tbody>");
                body.AppendLine("</table>");
                body.AppendLine("</center>");
                body.AppendLine("</td>");
                body.AppendLine("</tr>");

                // Closes the outermost table and both wrapping divs, which balances the tags that
                // opened the document.
                body.AppendLine("</tbody>");               
                body.AppendLine("</table>");
                body.AppendLine("</div>");
                body.AppendLine("</div>");

                // Returns the whole document as one string. AppendLine adds Environment.NewLine
                // after each piece, and HTML treats those line breaks as whitespace.
                return body.ToString();
            }
            catch (Exception ex)
            {
                // Any failure while choosing the language, building the link or assembling the
                // markup reaches the caller, and no partial body is returned.
                throw ex;
            }
        }        
    }
}
