/*
 * Builds the HTML bodies of password e-mails for the partial class Correo: a styled notice for a
 * password request, a plain notice for a report-side password recovery, and a plain welcome
 * message. Each method takes the recipient object, a language code and the new password, appends
 * markup line by line into a StringBuilder, and returns the finished string without sending
 * anything. The language code chooses the wording, and in the first method also the contact
 * details. The recipient's name and the password are HTML-encoded before they are inserted; every
 * other text is a constant in the code. The methods share no state, so they can be called in any
 * order.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Text;
using RestSharp;

namespace ZALLADOR.Model
{
    public partial class Correo 
    {
        /// <summary>
        /// Returns the HTML body of the password-request message: greeting, new password, contact
        /// details, a reminder list with a link back to the site's forgotten-password page, and a
        /// footer logo. It reads mail.EmailTo for the link and mail.Nombre for the greeting, and
        /// reads the base URL from the UrlWebTMInt app setting. A null lang throws at the first
        /// ToUpper, before any HTML is built.
        /// </summary>
        public string BodyPasswordRequestNew(ZALLADOR.Objetos.Correo mail, string lang , string clave)
        {

            // Any exception from the encryption call, the configuration lookup or the culture
            // lookup is rethrown to the caller, so no partial body is ever returned.
            try
            {
                // Every piece of markup goes through AppendLine, so each fragment ends with a
                // newline; the line breaks have no effect on how the HTML renders.
                StringBuilder sbBody = new StringBuilder();

                // A new encryption object is created on every call. It is used once, to turn the
                // recipient's address into the name parameter of the reset link.
                Encriptar_TM.EncriptarTM.Encriptacion EncriptarTM = new Encriptar_TM.EncriptarTM.Encriptacion();
                // The encrypted address has every "/" turned into "-2f" before URL-encoding, so
                // the token never contains a path separator. UrlEncode then escapes the other
                // reserved characters. For a made-up token "Ab/c+", the steps give "Ab-2fc+" and
                // then "Ab-2fc%2b", which is appended after "/Login/OlvideMiClave?name=".
                string urlBtn = String.Format("{0}/Login/OlvideMiClave?name={1}", ConfigurationManager.AppSettings["UrlWebTMInt"],
                System.Web.HttpUtility.UrlEncode(EncriptarTM.Encriptar(mail.EmailTo, Encriptar_TM.EncriptarTM.Encriptacion.Algoritmo.SHA512).Replace("%2f", "-2f").Replace("/", "-2f")));

                DateTime date = DateTime.Now;
                System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-US");

                // The Spanish texts and the general help address and phone below are the defaults.
                // The lang checks further down only overwrite some of them, so an unrecognized
                // code such as "fr-FR" still gets the Spanish wording.
                string correoAyuda = "support@entradia.example";
                string telefonoAyuda = "1 - 800 - 555 - 0100";
                // Stays empty for every language except ES-CL. Further down, that emptiness
                // decides whether the third contact row is written at all.
                string telAyudaLocal = string.Empty;
                // Label shown in the cell to the left of the new password. It is localized with
                // the other texts.
                string teclavecontrasena = "contraseña: ";

                //Textos
                string tituloHola = "Hola";
                // Greeting, intro and reminder texts are plain literals inserted without encoding,
                // so any markup added to them here reaches the e-mail as-is.
                string punto1 = " Recibimos una solicitud de recuperación de contraseña de tu parte. ";
                string puntoTuNueva = " Tu nueva contraseña es:";
                string puntoTrouble = "Si tienes algún problema para accesar a tu cuenta, puedes contactarnos por:";
                string puntoAndRemember = "Y recuerda que... ";
                string puntoChangePassw = "Puedes cambiar tu contraseña o reiniciarla";
                string puntoHere = "Aquí";
                string puntoGestion = "Cuando ingresas a tu cuenta puedes gestionar tus tickets, llevar registro de tu histórico de compras y editar tu perfil";
                string puntoRealizarTransaccion = "Para preguntas y / o asistencia especial nos puedes contactar al ";

                // The check is case-insensitive, so "en-us" and "EN-US" both pick English. Only
                // this exact code switches the texts; "en-GB" keeps the Spanish defaults.
                if (lang.ToUpper() == "EN-US")
                {
                    tituloHola = "Hello";
                    punto1 = "We received your password request from control panel.";
                    puntoTuNueva = "Your new pasword is:";
                    puntoTrouble = "if you have any trouble with the login process, you can contact us through:";
                    puntoAndRemember = "And don't forget... ";
                    // This text is followed directly by the "here" link text, so its ending space
                    // keeps the two words apart in English.
                    puntoChangePassw = "You can always change your password or reset it by clicking ";
                    puntoHere = "here";
                    puntoGestion = "When accesing your account you can manage your tickets, keep record of passed bookings and update your profile";
                    puntoRealizarTransaccion = "For questions and/or special asistance please call us ";
                    teclavecontrasena = "password: ";
                }

                // Only the contact details change for ES-CL, and the Spanish texts stay. For
                // "es-cl": the EN-US check fails, this one matches, and the message gets the
                // Chilean help address, phone and extra local number row.
                if (lang.ToUpper() == "ES-CL")
                {
                    correoAyuda = "ayudacliente@entradia.example";
                    telefonoAyuda = "2-2555 0199";
                    telAyudaLocal = "56 - 9 5555 0123";
                }

                // Building a CultureInfo from lang throws CultureNotFoundException for a name .NET
                // does not recognize. Such a code therefore fails here, after the texts are chosen
                // but before any HTML is appended.
                culture = new System.Globalization.CultureInfo(lang);

                // Declares UTF-8 for the fragment. The two other methods declare ISO-8859-1
                // instead.
                sbBody.AppendLine("<meta content =\' text / html; charset = utf - 8\' http-equiv=Content-Type>");

                // A grey outer block with a 660px minimum-width centered wrapper sets the page
                // background. The white content card is nested inside it. Every tag opened from
                // here must be closed in reverse order by the closing run at the end.
                sbBody.AppendLine("<div style= \'BACKGROUND-COLOR: #f2f2f2\'>");
                sbBody.AppendLine("<div style=\'min-width:660px\' align=\'center\'>");

                // Layout relies on nested tables and inline style attributes rather than a style
                // sheet, which keeps the design together in mail clients that drop head styles.
                sbBody.AppendLine("<table border = \'0\' cellpadding = \'0\' cellspacing = \'0\' style = \'min-width:660px;border-collapse:collapse\'>");
                sbBody.AppendLine("<tbody>");
                sbBody.AppendLine("<tr>");
                sbBody.AppendLine("<td colspan = \'2\' bgcolor = \'#f2f2f2\' align = \'center\' height = \'20\' valign = \'top\' width = \'100%\'> &nbsp;");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");
                sbBody.AppendLine("<tr>");
                sbBody.AppendLine("<td colspan = \'2\' bgcolor = \'#f2f2f2\' border = \'0\' cellpadding = \'0\' cellspacing = \'0\' width = \'100%\'" +
                "style = \'padding: 0px 15px;max-width: 640px;\'>");
                sbBody.AppendLine("<center>");
                // White card capped at 640px. The greeting, password, contact and reminder
                // sections are rows inside its inner table, and the footer logo is its last row.
                sbBody.AppendLine("<table bgcolor = \'#ffffff\' style = \'border-collapse:collapse;max-width: 640px;width: 100%;\'>");
                sbBody.AppendLine("<tbody>");
                sbBody.AppendLine("<tr>");
                sbBody.AppendLine("<td colspan = \'2\' style = \'padding-left:15px;padding-top:15px;width: 100px;\'>");
                // Brand logo at the top left of the card, loaded from the remote image host when
                // the mail is opened.
                sbBody.AppendLine("<img width = \'80\' src = \'http://intapi.entradia.example/Pages/images/TM.png\'/>");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");

                sbBody.AppendLine("<tr>");
                sbBody.AppendLine("<td bgcolor = \'#ffffff\' border = \'0\' cellpadding = \'0\' cellspacing = \'0\' width = \'100%\'" +
                "style = \'padding: 0px 15px\'>");
                sbBody.AppendLine("<table>");
                sbBody.AppendLine("<tbody>");
                sbBody.AppendLine("<tr>");
                // Empty rows of fixed height, holding only a non-breaking space, act as vertical
                // spacers between sections all through the body.
                sbBody.AppendLine("<td colspan = \'2\' align = \'center\' height = \'40\' valign = \'top\' width = \'100%\'> &nbsp; ");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");
                sbBody.AppendLine("<tr>");
                sbBody.AppendLine("<td colspan = \'2\' style = \'padding: 0px 40px\'>");
                // Greeting line. The name is HTML-encoded so characters such as "<" or "&" in it
                // show as text. A null name adds nothing after the greeting word except the comma.
                sbBody.AppendLine("<span  " +
                "style = \'font-size:20px;color:#000000;font-weight:bold;font-family:Helvetica Neue,Helvetica\'> " + tituloHola + " " +
                System.Web.HttpUtility.HtmlEncode(mail.Nombre) + ",");
                sbBody.AppendLine("</span>");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");
                sbBody.AppendLine("<tr>");
                sbBody.AppendLine("<td colspan = \'2\' align = \'center\' height = \'40\' valign = \'top\' width = \'100%\'>&nbsp;");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");
                sbBody.AppendLine("<tr>");
                sbBody.AppendLine("<td colspan = \'2\' style = \'padding: 0px 40px\'>");
                // The intro sentence and the "your new password is" line share one grey span,
                // split by a br tag.
                sbBody.AppendLine("<span style = \'font-size:14px;color:#706f6f;font-family:Helvetica Neue,Helvetica\'> " + punto1);
                sbBody.AppendLine("<br/> " + puntoTuNueva);
                sbBody.AppendLine("</span>");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");
                sbBody.AppendLine("<tr>");
                sbBody.AppendLine("<td  colspan = \'2\' align = \'center\' height = \'40\' valign = \'top\'> &nbsp;");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");
                sbBody.AppendLine("<tr>");
                sbBody.AppendLine("<td colspan = \'2\'>");
                // Two-column row that shows the password: the left cell right-aligns the label and
                // the right cell left-aligns the value. Together they meet at the centre of a
                // table at most 550px wide.
                sbBody.AppendLine("<table align = \'center\' border = \'0\' cellpadding = \'0\' cellspacing = \'0\' " +
                "style = \'text-align: right;max-width:550px;border-collapse:separate\' width = \'100%\'>");
                sbBody.AppendLine("<tbody>");
                sbBody.AppendLine("<tr>");
                // A zero font size on this cell keeps inline whitespace from adding gaps. The
                // nested table inside holds the label text.
                sbBody.AppendLine("<td id = \'datosClientes\'" +
                "align = \'right\' style = \'font-size:0;width: 50%; align:right\' valign = \'top\'>");

                sbBody.AppendLine("<table id = \'campos\' align = \'center\' border = \'0\' cellpadding = \'0\' cellspacing = \'0\' " +
                "style = \'max-width:250px;    margin-right: 0px;\' width = \'100%\'>");
                sbBody.AppendLine("<tbody>");
                sbBody.AppendLine("<tr>");
                sbBody.AppendLine("<td width = \'50%\'  " +
                "style = \'text-align:right;;margin-left:5px;\'>");
                sbBody.AppendLine("<span align = \'top\'  " +
                "style = \'line-height:15pt;font-size:14px;color:#706f6f;font-family:Helvetica Neue,Helvetica\'> " + teclavecontrasena + "&nbsp;");
                sbBody.AppendLine("</span>");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");
                sbBody.AppendLine("</tbody>");
                sbBody.AppendLine("</table>");

                sbBody.AppendLine("</td>");
                sbBody.AppendLine("<td>");
                // The right-hand cell holds the password value in a bold black span, set apart
                // from the grey label.
                sbBody.AppendLine("<table id = \'datos\' align = \'center\' border = \'0\' cellpadding = \'0\' cellspacing = \'0\' " +
                "style = \'max-width:250px;    margin-left: 0px;\' width = \'100%\'>");
                sbBody.AppendLine("<tbody>");
                sbBody.AppendLine("<tr>");
                sbBody.AppendLine("<td width = \'50%\'  " +
                "style = \'text-align:left;margin-left:5px;\'>");
                // The password is HTML-encoded so any symbols in it show exactly as typed instead
                // of being read as markup.
                sbBody.AppendLine("<span align = \'top\'  " +
                "style = \'line-height:15pt;font-size:14px;color:#000000;font-weight:600;font-family:Helvetica Neue,Helvetica\'> " + System.Web.HttpUtility.HtmlEncode(clave));
                sbBody.AppendLine("</span>");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");
                sbBody.AppendLine("</tbody>");
                sbBody.AppendLine("</table>");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");
                sbBody.AppendLine("</tbody>");
                sbBody.AppendLine("</table>");

                // Closes the password row. What follows is the "trouble logging in" sentence and
                // then the list of contact channels.
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");

                sbBody.AppendLine("<tr>");
                sbBody.AppendLine("<td colspan = \'2\' align = \'center\' height = \'40\' valign = \'top\' width = \'100%\'> &nbsp;");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");
                sbBody.AppendLine("<tr>");
                sbBody.AppendLine("<td colspan = \'2\' style = \'padding: 0px 40px\' width = \'100%\'>");
                sbBody.AppendLine("<table width = \'100%\'>");
                sbBody.AppendLine("<tbody>");
                sbBody.AppendLine("<tr>");
                sbBody.AppendLine("<td width = \'100%\' >");
                // Help sentence in the chosen language, placed just above the contact rows.
                sbBody.AppendLine("<span style = \'line-height:15pt;font-size:14px;color:#706f6f;font-family:Helvetica Neue,Helvetica\'> " + puntoTrouble);
                sbBody.AppendLine("</span>");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");
                sbBody.AppendLine("</tbody>");
                sbBody.AppendLine("</table>");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");


                sbBody.AppendLine("<tr>");
                sbBody.AppendLine("<td style = \'max-width:560px\' colspan = \'2\' align = \'center\' height = \'5\' valign = \'top\'> &nbsp;");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");

                // Contact list table, at most 560px wide. Each channel is one row holding an icon
                // table and a text table, both set to display inline-block so the icon sits beside
                // the text.
                sbBody.AppendLine("<tr>");
                sbBody.AppendLine("<td colspan = \'2\' style = \'padding:0px 40px\'>");
                sbBody.AppendLine("<table style = \'max-width: 560px;\' width = \'100%\'>");
                sbBody.AppendLine("<tbody>");

                sbBody.AppendLine("<tr>");
                sbBody.AppendLine("<td width = \'31%\' valign = \'top\' >");
                sbBody.AppendLine("<table height = \'20\' style = \'display: inline-block;\'>");
                sbBody.AppendLine("<tbody>");
                sbBody.AppendLine("<tr>");
                sbBody.AppendLine("<td>");
                sbBody.AppendLine("<img height = \'20\'   " +
                "src = \'http://intapi.entradia.example/Pages/images/Mail.png\'/>");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");
                sbBody.AppendLine("</tbody>");
                sbBody.AppendLine("</table>");
                sbBody.AppendLine("<table height = \'20\'  style = \'display: inline-block;\'>");
                sbBody.AppendLine("<tbody>");
                sbBody.AppendLine("<tr valign = \'middle\' height = \'20\'>");
                sbBody.AppendLine("<td>");
                // Help e-mail address as plain text, without a mailto link. Its value is the one
                // chosen by the lang checks above.
                sbBody.AppendLine("<span style = \'line-height:16px;font-size:14px;color#706f6f;font-family:Helvetica Neue,Helvetica\'>" + correoAyuda);
                sbBody.AppendLine("</span>");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");
                sbBody.AppendLine("</tbody>");
                sbBody.AppendLine("</table>");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");

                sbBody.AppendLine("<tr>");
                sbBody.AppendLine("<td width = \'31%\' valign = \'top\' >");
                sbBody.AppendLine("<table height = \'29\' style = \'display: inline-block;\'>");
                sbBody.AppendLine("<tbody>");
                sbBody.AppendLine("<tr>");
                sbBody.AppendLine("<td>");
                sbBody.AppendLine("<img height = \'29\' " +
                "src = \'http://intapi.entradia.example/Pages/images/ATC.png\'/>");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");
                sbBody.AppendLine("</tbody>");
                sbBody.AppendLine("</table>");
                sbBody.AppendLine("<table height = \'29\'  style = \'display: inline-block;\'>");
                sbBody.AppendLine("<tbody>");
                sbBody.AppendLine("<tr valign = \'middle\' height = \'29\'>");
                sbBody.AppendLine("<td>");
                // Phone number wrapped in an anchor with no href, styled without an underline, so
                // it reads as plain text.
                sbBody.AppendLine("<span style = \'line-height:16px;font-size:14px;color:#706f6f;font-family:Helvetica Neue,Helvetica\'>");
                sbBody.AppendLine("<a style=\'text-decoration:none\'> " + telefonoAyuda);
                sbBody.AppendLine("</a>");
                sbBody.AppendLine("</span>");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");
                sbBody.AppendLine("</tbody>");
                sbBody.AppendLine("</table>");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");

                // Third contact row, written only when a local number was set, which happens only
                // for ES-CL. For any other code the contact table ends after the phone row.
                if (telAyudaLocal != string.Empty)
                {
                    sbBody.AppendLine("<tr>");
                    sbBody.AppendLine("<td width = \'31%\' valign = \'top\' >");
                    sbBody.AppendLine("<table height = 29\' style = \'display: inline-block;\'>");
                    sbBody.AppendLine("<tbody>");
                    sbBody.AppendLine("<tr>");
                    sbBody.AppendLine("<td>");
                    sbBody.AppendLine("<img height = \'29\'  " +
                    "src = \'http://intapi.entradia.example/Pages/images/Chat.png\'/>");
                    sbBody.AppendLine("</td>");
                    sbBody.AppendLine("</tr>");
                    sbBody.AppendLine("</tbody>");
                    sbBody.AppendLine("</table>");
                    sbBody.AppendLine("<table height = \'29\'  style = \'display: inline-block;\'>");
                    sbBody.AppendLine("<tbody>");
                    sbBody.AppendLine("<tr valign = \'middle\' height = \'29\'>");
                    sbBody.AppendLine("<td>");
                    sbBody.AppendLine("<span style = \'line-height:16px;font-size:14px;color:#706f6f;font-family:Helvetica Neue,Helvetica\'>" + telAyudaLocal);
                    sbBody.AppendLine("</span>");
                    sbBody.AppendLine("</td>");
                    sbBody.AppendLine("</tr>");
                    sbBody.AppendLine("</tbody>");
                    sbBody.AppendLine("</table>");
                    sbBody.AppendLine("</td>");
                    sbBody.AppendLine("</tr>");
                }

                // Closes the contact table and its row. Two spacer rows follow before the
                // reminders box.
                sbBody.AppendLine("</tbody>");
                sbBody.AppendLine("</table>");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");

                sbBody.AppendLine("<tr>");
                sbBody.AppendLine("<td style = \'max -width:560px\' colspan = \'2\' align = \'center\' height = \'5\' valign = \'top\'> &nbsp;");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");
                sbBody.AppendLine("<tr>");
                sbBody.AppendLine("<td style = \'max -width:560px\' colspan = \'2\' align = \'center\' height = \'5\' valign = \'top\'> &nbsp;");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");

                sbBody.AppendLine("<tr>");
                sbBody.AppendLine("<td colspan = \'2\' style = \'padding: 0px 40px\'>");
                // Grey-bordered box holding the "remember" list. Its inner table contains a single
                // list.
                sbBody.AppendLine("<table width = \'100%\' " +
                "style = \'border: 1px solid #d0d0cf;\'>");
                sbBody.AppendLine("<tbody>");

                sbBody.AppendLine("<tr>");
                sbBody.AppendLine("<td style = \'max -width:560px\' colspan = \'2\' align = \'center\' height = \'5\' valign = \'top\'> &nbsp;");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");
                sbBody.AppendLine("<tr>");
                sbBody.AppendLine("<td>");
                sbBody.AppendLine("<table>");
                sbBody.AppendLine("<tbody>");
                sbBody.AppendLine("<tr>");
                sbBody.AppendLine("<td>");
                // The heading sits as a span inside the list, ahead of the items, and two br tags
                // separate it from the first bullet.
                sbBody.AppendLine("<ul>");

                sbBody.AppendLine("<span style = \'list-style-type: none; font-size:14px;color:#000000;font-weight:600;font-family:Helvetica Neue,Helvetica\' > " +
                puntoAndRemember);
                sbBody.AppendLine("</span>");
                sbBody.AppendLine("<br/>");
                sbBody.AppendLine("<br/>");

                // First bullet: the change-password sentence followed by the localized "here"
                // link, which points to the reset URL built at the top of the method with the
                // encrypted address token.
                sbBody.AppendLine("<li style = \'line-height:15pt;font-size:12px;color:#706f6f;font-family:Helvetica Neue,Helvetica\' > " + puntoChangePassw);
                sbBody.AppendLine("<a style = \'color:#0065a8\' href = \'" + urlBtn + "\'>" + puntoHere);
                sbBody.AppendLine("</a>");
                sbBody.AppendLine("</li>");

                // Second bullet: account-management note, plain text in the chosen language.
                sbBody.AppendLine("<li style = \'line-height:15pt;font-size:12px;color:#706f6f;font-family:Helvetica Neue,Helvetica\' > " +
                puntoGestion);
                sbBody.AppendLine("</li>");

                // Third bullet repeats the help phone already shown in the contact list. For ES-CL
                // it shows the Chilean number, the same value as the contact row.
                sbBody.AppendLine("<li style = \'line-height:15pt;font-size:12px;color:#706f6f;font-family:Helvetica Neue,Helvetica\' > " +
                puntoRealizarTransaccion);
                sbBody.AppendLine("<a style = \'color:#706f6f;text-decoration:none\'>" + telefonoAyuda);
                sbBody.AppendLine("</a>");
                sbBody.AppendLine("</li>");

                sbBody.AppendLine("</ul>");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");

                sbBody.AppendLine("</tbody>");
                sbBody.AppendLine("</table>");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");

                // A row holding a single br gives bottom padding inside the bordered box before it
                // closes.
                sbBody.AppendLine("<tr>");
                sbBody.AppendLine("<td>");
                sbBody.AppendLine("<br/>");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");

                sbBody.AppendLine("</tbody>");
                sbBody.AppendLine("</table>");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");
                sbBody.AppendLine("<tr>");

                // Spacer row at the bottom of the white card, before the grey footer row.
                sbBody.AppendLine("<td  align = \'center\' height = \'20\' valign = \'top\' width = \'100%\'> &nbsp;");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");
                sbBody.AppendLine("</tbody>");
                sbBody.AppendLine("</table>");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");


                // Footer row on the grey background: a right-aligned brand image that links to the
                // public site and opens in a new window.
                sbBody.AppendLine("<tr bgcolor='#f2f2f2'>");
                sbBody.AppendLine("<td bgcolor = \'#f2f2f2\' align = \'center\' height = \'20\' valign = \'top\' width = \'100%\'>");

                sbBody.AppendLine("<table width = \'100%\' style = \'max-width: 640px;\'>");
                sbBody.AppendLine("<tbody>");

                sbBody.AppendLine("<tr>");
                sbBody.AppendLine("<td align = \'right\' style = \'padding: 20px 0 20px 0; \'>");
                sbBody.AppendLine("<a href = \'http://entradia.example\' target = \'_blank\'>");
                sbBody.AppendLine("<img width = \'205\'  " +
                "src = \'http://intapi.entradia.example/Pages/images/entradia_black.png\'/>");
                sbBody.AppendLine("</a>");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");
                sbBody.AppendLine("</tbody>");
                sbBody.AppendLine("</table>");

                // Closes the footer table, the card, the centered wrapper and the outer table in
                // reverse order of opening, to keep the markup balanced.
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");
                sbBody.AppendLine("</tbody>");
                sbBody.AppendLine("</table>");
                sbBody.AppendLine("</center>");
                sbBody.AppendLine("</td>");
                sbBody.AppendLine("</tr>");
                sbBody.AppendLine("</tbody>");
                sbBody.AppendLine("</table>");

                // Closes the two divs opened at the start, the last tags in the body.
                sbBody.AppendLine("</div>");
                sbBody.AppendLine("</div>");

                // Returns the finished body. The markup has no html or body tags, so it reads as a
                // fragment.
                return sbBody.ToString();

            }
            catch (Exception ex) { throw ex; }

        }


        /// <summary>
        /// Returns the plain-table body for a report-side password recovery: greeting, new
        /// password, a help note with constant contact details, a sign-off and a follow-us image.
        /// Unlike the first method it builds a complete HTML document, does not read mail.EmailTo,
        /// and has no reset link.
        /// </summary>
        public string BodyRecoveryPassReports(ZALLADOR.Objetos.Correo mail, string lang, string clave)
        {

            // Exceptions are rethrown unchanged. A null lang throws at ToUpper.
            try
            {
                StringBuilder sbBody = new StringBuilder();


                // Only an exact "ES" in any case selects Spanish. Every other value, including
                // "ES-CL" or "es-MX", produces the English body. The first method treats those
                // codes the other way round, as Spanish.
                if (lang.ToUpper() == "ES")
                {
                    // Full HTML document with a charset meta tag. The layout uses legacy FONT tags
                    // and table attributes rather than CSS.
                    sbBody.AppendLine("<HTML><HEAD><META http-equiv=Content-Type content=\"text/html; charset=iso-8859-1\">");
                    sbBody.AppendLine("</HEAD><BODY><DIV><TABLE align=Center>");
                    sbBody.AppendLine("<TR height=20 ><TD></TD></TR>");
                    // Spanish header banner image. The English branch uses the matching English
                    // banner.
                    sbBody.AppendLine("<TR><TD><img src=\" http://intapi.entradia.example/Pages/images/header-correos-esp.png \" /></TD></TR>");
                    sbBody.AppendLine("<TR height=10 ><TD></TD></TR>");
                    // Greeting with the HTML-encoded recipient name, centered at the largest of
                    // the three font sizes used.
                    sbBody.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=5>Estimado(a) " + System.Web.HttpUtility.HtmlEncode(mail.Nombre) + "</FONT></TD></TR>");
                    sbBody.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=4>Recibimos una solicitud de recuperación de contraseña de su parte</FONT></TD></TR>");
                    // The new password is HTML-encoded and placed on its own centered line under
                    // the recovery sentence.
                    sbBody.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=3>Su nueva clave es: " + System.Web.HttpUtility.HtmlEncode(clave) + "</FONT></TD></TR>");
                    // Nested table: an asterisk icon on the left and the three-line help note on
                    // the right.
                    sbBody.AppendLine("<TR><TD align=Center ><TABLE align=Center >");
                    sbBody.AppendLine("<TR><TD><img src=\" http://intapi.entradia.example/Pages/images/asterisco.png \" /></TD>");
                    sbBody.AppendLine("<TD><TABLE><TR><FONT face=Arial color=#808080 size=2>Recuerda que si presentas algún problema, puedes escribirnos a</FONT></TR></BR>");
                    // Help address and phone are written straight into the markup. No language or
                    // region changes them in this method.
                    sbBody.AppendLine("<TR><FONT face=Arial color=#0065A8 size=2>support@entradia.example </FONT><FONT face=Arial color=#808080 size=2>o comunicate con nosotros al 1-800-555-0100</FONT></TR>");
                    sbBody.AppendLine("<TR><FONT face=Arial color=#808080 size=2>y te ayudaremos a solventar la situación a la brevedad posible</FONT></TR>");
                    sbBody.AppendLine("</TABLE></TD></TR></TABLE> </TD></TR>");
                    sbBody.AppendLine("<TR height=10 ><TD></TD></TR>");
                    // Sign-off line, followed by the follow-us image and a final spacer row.
                    sbBody.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=2>Atentamente, ENTRADIA.EXAMPLE</FONT></TD></TR>");
                    sbBody.AppendLine("<TR height=10 ><TD></TD></TR>");
                    sbBody.AppendLine("<TR><TD align=Center><img src=\" http://intapi.entradia.example/Pages/images/siguenos.png \" /></TD></TR>");
                    sbBody.AppendLine("<TR height=20 ><TD></TD></TR>");
                    // Closes the table, div, body and html tags, completing the document.
                    sbBody.AppendLine("</TABLE></DIV></BODY></HTML>");
                }
                else
                {
                    // English body. Its structure matches the Spanish branch, with English banner,
                    // text and follow-us image.
                    sbBody.AppendLine("<HTML><HEAD><META http-equiv=Content-Type content=\"text/html; charset=iso-8859-1\">");
                    sbBody.AppendLine("</HEAD><BODY><DIV><TABLE align=Center>");
                    sbBody.AppendLine("<TR height=20 ><TD></TD></TR>");
                    sbBody.AppendLine("<TR><TD><img src=\" http://intapi.entradia.example/Pages/images/header-correos-eng.png \" /></TD></TR>");
                    sbBody.AppendLine("<TR height=10 ><TD></TD></TR>");
                    sbBody.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=5>Dear " + System.Web.HttpUtility.HtmlEncode(mail.Nombre) + "</FONT></TD></TR>");
                    sbBody.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=4>We received a password recovery request</FONT></TD></TR>");
                    sbBody.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=3>Your new password is: " + System.Web.HttpUtility.HtmlEncode(clave) + "</FONT></TD></TR>");
                    sbBody.AppendLine("<TR><TD align=Center ><TABLE align=Center >");
                    sbBody.AppendLine("<TR><TD><img src=\" http://intapi.entradia.example/Pages/images/asterisco.png \" /></TD>");
                    // In this branch each help line sits inside its own TD cell within the TR.
                    sbBody.AppendLine("<TD><TABLE><TR><TD><FONT face=Arial color=#808080 size=2>Remember that if have any trouble, you can send an email to</FONT></TD></TR>");
                    sbBody.AppendLine("<TR><TD><FONT face=Arial color=#0065A8 size=2>support@entradia.example </FONT><FONT face=Arial color=#808080 size=2>or call us at 1-800-555-0100</FONT></TD></TR>");
                    sbBody.AppendLine("<TR><TD><FONT face=Arial color=#808080 size=2>and we will help you resolve you situation as soon possible</FONT></TD></TR>");
                    sbBody.AppendLine("</TABLE></TD></TR></TABLE> </TD></TR>");
                    sbBody.AppendLine("<TR height=10 ><TD></TD></TR>");
                    sbBody.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=2>Sincerely, ENTRADIA.EXAMPLE</FONT></TD></TR>");
                    sbBody.AppendLine("<TR height=10 ><TD></TD></TR>");
                    sbBody.AppendLine("<TR><TD align=Center><img src=\" http://intapi.entradia.example/Pages/images/followus.png \" /></TD></TR>");
                    sbBody.AppendLine("<TR height=20 ><TD></TD></TR>");
                    sbBody.AppendLine("</TABLE></DIV></BODY></HTML>");
                }
                // Returns the single document assembled by whichever branch ran.
                return sbBody.ToString();

            }
            catch (Exception ex) { throw ex; }

        }

        /// <summary>
        /// Returns the welcome body sent with a new account's password. Its layout, branching and
        /// contact text match the recovery-report method; only the headline and greeting differ. It
        /// reads mail.Nombre and the given password, and nothing else from the recipient object.
        /// </summary>
        public string BodyWebSiteWelcome(ZALLADOR.Objetos.Correo mail, string lang, string clave)
        {

            // Exceptions are rethrown to the caller. A null lang throws before anything is
            // appended.
            try
            {
                StringBuilder sbBody = new StringBuilder();

                // Case-insensitive match on exactly "ES". Any other code, for example "es-CL",
                // gets the English welcome.
                if (lang.ToUpper() == "ES")
                {
                    sbBody.AppendLine("<HTML><HEAD><META http-equiv=Content-Type content=\"text/html; charset=iso-8859-1\">");
                    sbBody.AppendLine("</HEAD><BODY><DIV><TABLE align=Center>");
                    sbBody.AppendLine("<TR height=20 ><TD></TD></TR>");
                    sbBody.AppendLine("<TR><TD><img src=\" http://intapi.entradia.example/Pages/images/header-correos-esp.png \" /></TD></TR>");
                    sbBody.AppendLine("<TR height=10 ><TD></TD></TR>");
                    // Formal Spanish greeting with the encoded name, as in the recovery-report
                    // body.
                    sbBody.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=5>Estimado(a) " + System.Web.HttpUtility.HtmlEncode(mail.Nombre) + "</FONT></TD></TR>");
                    // Welcome headline. It is the only line in the Spanish branch that differs
                    // from the recovery-report text.
                    sbBody.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=4>Te damos la bienvenida a entradia.example</FONT></TD></TR>");
                    // Password line, HTML-encoded like everywhere else in this class.
                    sbBody.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=3>Su nueva clave es: " + System.Web.HttpUtility.HtmlEncode(clave) + "</FONT></TD></TR>");
                    sbBody.AppendLine("<TR><TD align=Center ><TABLE align=Center >");
                    sbBody.AppendLine("<TR><TD><img src=\"http://intapi.entradia.example/Pages/images/asterisco.png \" /></TD>");
                    // The same constant help note and contact details as in the recovery-report
                    // body.
                    sbBody.AppendLine("<TD><TABLE><TR><FONT face=Arial color=#808080 size=2>Recuerda que si presentas algún problema, puedes escribirnos a</FONT></TR></BR>");
                    sbBody.AppendLine("<TR><FONT face=Arial color=#0065A8 size=2>support@entradia.example </FONT><FONT face=Arial color=#808080 size=2>o comunicate con nosotros al 1-800-555-0100</FONT></TR>");
                    sbBody.AppendLine("<TR><FONT face=Arial color=#808080 size=2>y te ayudaremos a solventar la situación a la brevedad posible</FONT></TR>");
                    sbBody.AppendLine("</TABLE></TD></TR></TABLE> </TD></TR>");
                    sbBody.AppendLine("<TR height=10 ><TD></TD></TR>");
                    sbBody.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=2>Atentamente, ENTRADIA.EXAMPLE</FONT></TD></TR>");
                    sbBody.AppendLine("<TR height=10 ><TD></TD></TR>");
                    sbBody.AppendLine("<TR><TD align=Center><img src=\"http://intapi.entradia.example/Pages/images/siguenos.png \" /></TD></TR>");
                    sbBody.AppendLine("<TR height=20 ><TD></TD></TR>");
                    sbBody.AppendLine("</TABLE></DIV></BODY></HTML>");
                }
                else
                {
                    // English welcome body, with the same table skeleton as the Spanish branch.
                    sbBody.AppendLine("<HTML><HEAD><META http-equiv=Content-Type content=\"text/html; charset=iso-8859-1\">");
                    sbBody.AppendLine("</HEAD><BODY><DIV><TABLE align=Center>");
                    sbBody.AppendLine("<TR height=20 ><TD></TD></TR>");
                    sbBody.AppendLine("<TR><TD><img src=\"http://intapi.entradia.example/images/header-correos-eng.png \" /></TD></TR>");
                    sbBody.AppendLine("<TR height=10 ><TD></TD></TR>");
                    // Informal English greeting: "Hi," plus the encoded name plus "!". An empty
                    // name leaves "Hi, !".
                    sbBody.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=5>Hi, " + System.Web.HttpUtility.HtmlEncode(mail.Nombre) + "!</FONT></TD></TR>");
                    // English welcome headline. The password line follows it.
                    sbBody.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=4>Welcome to Entradia And thanks for signing up </FONT></TD></TR>");
                    sbBody.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=3>Your new password is: " + System.Web.HttpUtility.HtmlEncode(clave) + "</FONT></TD></TR>");
                    sbBody.AppendLine("<TR><TD align=Center ><TABLE align=Center >");
                    sbBody.AppendLine("<TR><TD><img src=\"http://intapi.entradia.example/Pages/images/asterisco.png \" /></TD>");
                    sbBody.AppendLine("<TD><TABLE><TR><TD><FONT face=Arial color=#808080 size=2>Remember that if have any trouble, you can send an email to</FONT></TD></TR>");
                    sbBody.AppendLine("<TR><TD><FONT face=Arial color=#0065A8 size=2>support@entradia.example </FONT><FONT face=Arial color=#808080 size=2>or call us at 1-800-555-0100</FONT></TD></TR>");
                    sbBody.AppendLine("<TR><TD><FONT face=Arial color=#808080 size=2>and we will help you resolve you situation as soon possible</FONT></TD></TR>");
                    sbBody.AppendLine("</TABLE></TD></TR></TABLE> </TD></TR>");
                    sbBody.AppendLine("<TR height=10 ><TD></TD></TR>");
                    // English sign-off, then the follow-us image and closing spacer.
                    sbBody.AppendLine("<TR><TD align=Center><FONT face=Arial color=#808080 size=2>Sincerely, ENTRADIA.EXAMPLE</FONT></TD></TR>");
                    sbBody.AppendLine("<TR height=10 ><TD></TD></TR>");
                    sbBody.AppendLine("<TR><TD align=Center><img src=\"http://intapi.entradia.example/Pages/images/followus.png \" /></TD></TR>");
                    sbBody.AppendLine("<TR height=20 ><TD></TD></TR>");
                    sbBody.AppendLine("</TABLE></DIV></BODY></HTML>");
                }

                // Returns the assembled welcome document.
                return sbBody.ToString();
            }
            catch (Exception ex) { throw ex; }
        }
    }
}
