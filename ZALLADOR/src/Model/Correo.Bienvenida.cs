/*
 * Builds the HTML body of a welcome email for a newly registered account. The email shows the
 * recipient's name, login email and generated password, a link to the password-reset page, and
 * localized benefit and contact text. The single method starts from Spanish text, swaps in English
 * text for EN-US and region-specific contact details for ES-CL. It then appends a fixed sequence
 * of nested tables to one StringBuilder. Layout uses table markup with inline styles, and the
 * caller's name, email and password are HTML-encoded before being written.
 */
using System;
using System.Configuration;
using System.Text;
using System.Web;

namespace ZALLADOR.Model
{
    public partial class Correo
    {
        /// <summary>
        /// Returns the complete HTML as one string. mail supplies Nombre and EmailTo, lang picks
        /// the text variant, and clave is the password printed in the credentials box. A null lang
        /// fails at the first ToUpper call, and that exception reaches the caller through the catch
        /// block.
        /// </summary>
        public string BodyWebSiteWelcomeNew(ZALLADOR.Objetos.Correo mail, string lang, string clave)
        {
            try
            {
                // Every fragment is appended in document order. The opening and closing tags must
                // stay balanced across the whole method, because the nesting spans hundreds of
                // lines.
                StringBuilder strBody = new StringBuilder();

                // A new Encriptacion instance is created per call and used only to build the reset
                // link below.
                Encriptar_TM.EncriptarTM.Encriptacion encriptar = new Encriptar_TM.EncriptarTM.Encriptacion();
                // The recipient email is encrypted with TripleDES. Any "%2f" or "/" in the result
                // becomes "-2f" before URL encoding, so the value carries no slash into the query
                // string. Example: encrypted text "ab/c" becomes "ab-2fc" and then stays unchanged
                // through UrlEncode. The base address comes from the UrlWebTMInt app setting. If
                // that key is missing, String.Format inserts an empty string and the link starts
                // with "/Login".
                String Link = String.Format("{0}/Login/OlvideMiClave?name={1}", ConfigurationManager.AppSettings["UrlWebTMInt"], HttpUtility.UrlEncode(encriptar.Encriptar(mail.EmailTo, Encriptar_TM.EncriptarTM.Encriptacion.Algoritmo.TripleDES).Replace("%2f", "-2f").Replace("/", "-2f")));
                // The social handle, phone and social links start with the default values. Only
                // the ES-CL branch replaces them.
                String hastagname = "@rennemex_usa";
                String info1 = "SIGUENOS EN:";
                String info2 = "1-800-555-0100";
                String fb = "https://www.facebook.com/rennemexUSA";
                String twitter = "https://twitter.com/rennemex_usa";
                String instagram = "https://www.instagram.com/rennemex_usa";
                // Defaults are the Spanish texts. Any lang other than EN-US keeps them, including
                // ES-CL, which changes only contact details.
                String subtitle1 = "Gracias por registrarte con nosotros.Hemos creado una contraseña para ti. ";
                String subtitle2 = "Tus credenciales de acceso son:";
                String subtitle3 = "Ahora que posees una cuenta en Rennemex podrás:";
                String subtitle4 = "Y recuerda que... ";
                String subtitle5 = "Puedes cambiar tu contraseña o reiniciarla";
                String Aqui = "Aquí";
                String textotitle1 = "Cuando ingresas a tu cuenta puedes gestionar tus tickets, llevar registro de tu histórico de compras y editar tu perfil";
                String textotitle2 = "Para preguntas y / o asistencia especial nos puedes contactar al ";
                String textotitle3 = "Horario de atención al cliente: ";
                String textotitle4 = "Lun - Vie: 8:30 a.m.a 5:30 p.m.";
                String textotitle5 = "Sab - Dom: 9:00 a.m.a 6:00 p.m.";

                String Hola = "Hola";
                String Titulo = "Bienvenido a RENNEMEX!";
                String CabezeraTabla = "Información de Acceso";
                String Usuario = "Usuario:";
                String Contraeña = "contraseña:";
                String BeneftitExtra = "Obtener acceso preferencial en eventos seleccionados";
                String BeneftitExtraS1 = "Acceso";
                String BeneftitExtraS2 = "preferencial";
                String Beneftit1 = "Disfrutar de promociones y descuentos especiales";
                String Beneftit1S1 = "Promociones";
                String Beneftit1S2 = "y descuentos";
                String Beneftit2 = "Comprar tus tickets de manera rápida y sencilla";
                String Beneftit3S1 = "Compra";
                String Beneftit3S2 = "Express";

                // The comparison is case-insensitive through ToUpper, so "en-us" and "EN-US" both
                // select English.
                if (lang.ToUpper() == "EN-US")
                {
                    info2 = "1-800-555-0100";

                    Hola = "Hello";
                    subtitle1 = "Thank you for registering with us. We have created a secure password for you.";
                    subtitle2 = "Your login credentials are:";
                    subtitle3 = "Now that you have a Rennemex account you will be able to:";
                    subtitle4 = "And don't forget... ";
                    subtitle5 = "You can always change your password or reset it by clicking ";
                    Aqui = "here";
                    textotitle1 = "When accesing your account you can manage your tickets, keep record of passed bookings and update your profile";
                    textotitle2 = "For questions and/or special asistance please call us ";
                    textotitle3 = "Customer service hours:";
                    textotitle4 = "Mon - Fri: 8:30 a.m. a 5:30 p.m. ";
                    textotitle5 = "Sat: 9:00 a.m. a 6:00 p.m.";
                    Titulo = "Welcome to RENNEMEX!";
                    CabezeraTabla = "Login information";
                    Usuario = "User:";
                    Contraeña = "Password:";
                    BeneftitExtraS1 = "Prefered ";
                    BeneftitExtraS2 = "Access";
                    Beneftit1S1 = "Promotions";
                    Beneftit1S2 = "& discounts";
                    Beneftit3S1 = "Express";
                    Beneftit3S2 = "checkout";

                    BeneftitExtra = "Obtain prefered access to selected events";
                    Beneftit1 = "Enjoy special promotions & discounts";
                    Beneftit2 = "Book your tickets faster and easier";
                    // The English footer heading replaces the Spanish one. The handle and social
                    // links keep their default values.
                    info1 = "WE ARE SOCIAL!";
                }
                
                //Si pais es Chile
                if (lang.ToUpper() == "ES-CL")
                {
                    // Chile gets its own phone number, handle and social links, while every
                    // visible text stays Spanish.
                    info2 = "2-2555 0100";
                    hastagname = "@rennemex_cl";
                    fb = "https://www.facebook.com/rennemexCHILE";
                    twitter = "https://twitter.com/rennemex_cl";
                    instagram = "https://www.instagram.com/rennemex_cl";
                }

                // From here on the markup is fixed except where a localized variable, an encoded
                // user value or the reset link is concatenated in.
                strBody.AppendLine("<meta content =' text / html; charset = utf - 8' http-equiv=Content-Type>");
                // Two outer divs set the grey background and a minimum width of 660px. They are
                // closed by the last two appends.
                strBody.AppendLine("<div style= 'BACKGROUND-COLOR: #f2f2f2'>");
                strBody.AppendLine("<div style='min-width:660px' align='center'>");
                //Inicia la tabla completa
                strBody.AppendLine("<table border = '0' cellpadding = '0' cellspacing = '0' style = 'min-width:660px;border-collapse:collapse'>");
                strBody.AppendLine("<tbody>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td colspan = '2' bgcolor = '#f2f2f2' align = 'center' height = '20' valign = 'top' width = '100%'> &nbsp;");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("<tr>");
                //Barra gris superior
                strBody.AppendLine("<td colspan = '2' bgcolor = '#f2f2f2' border = '0' cellpadding = '0' cellspacing = '0' width = '100%'style = 'padding: 0px 15px;max-width: 640px;'>");
                strBody.AppendLine("<center>");
                strBody.AppendLine("<table bgcolor = '#ffffff' style = 'border-collapse:collapse;max-width: 640px;width: 100%;'>");
                strBody.AppendLine("<tbody>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td colspan = '2' style = 'padding-left:15px;padding-top:15px;width: 100px;'>");
                // Fixed logo image loaded from a remote host. The email shows a broken image if
                // that host is unreachable.
                strBody.AppendLine("<img width = '80' src = 'http://intapi.rennemex.com/Pages/images/TM.png'/>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("<tr>");
                //Celda general
                strBody.AppendLine("<td bgcolor = '#ffffff' border = '0' cellpadding = '0' cellspacing = '0' width = '100%'style = 'padding: 0px 15px'>");
                strBody.AppendLine("<table>");
                strBody.AppendLine("<tbody>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td colspan = '2' align = 'center' height = '40' valign = 'top' width = '100%'>&nbsp;");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                //Saludo
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td colspan = '2' style = 'padding: 0px 40px'>");
                // Only the user's name is HTML-encoded here. The greeting word comes from the
                // fixed localized strings.
                strBody.AppendLine("<span  style = 'font-size:20px;color:#000000;font-weight:bold;font-family:Helvetica Neue,Helvetica'> " + Hola + " " + HttpUtility.HtmlEncode(mail.Nombre) + ",");
                strBody.AppendLine("</span>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                //Saludo bienvenida
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td colspan = '2' colspan = '2' style = 'padding: 0px 40px'>");
                // Titulo is one of the fixed localized strings, so it is written without encoding.
                strBody.AppendLine("<span style = 'font-size:20px;color:#000000;font-weight:bold;font-family:Helvetica Neue,Helvetica'> " + Titulo);
                strBody.AppendLine("</span>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td colspan = '2' align = 'center' height = '40' valign = 'top' width = '100%'>&nbsp;");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                //SubTitulo
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td colspan = '2' style = 'padding: 0px 40px'>");
                // The two subtitle lines share one span, separated by a line break.
                strBody.AppendLine("<span style = 'font-size:14px;color:#706f6f;font-family:Helvetica Neue,Helvetica'>" + subtitle1);
                strBody.AppendLine("<br/>" + subtitle2);
                strBody.AppendLine("</span>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td  colspan = '2' align = 'center' height = '40' valign = 'top'> &nbsp; ");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                
                //Datos
                strBody.AppendLine("<tr>");
                // Heading of the credentials block, centered above the label and value columns.
                strBody.AppendLine("<td colspan = '2' style = 'text-align:center'>");
                strBody.AppendLine("<span style = 'font-size:18px;color:#0065a8;font-weight:600;font-family:Helvetica Neue,Helvetica'>" + CabezeraTabla);
                strBody.AppendLine("</span>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td colspan = '2' align = 'center' height = '5' valign = 'top'>&nbsp; ");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td colspan = '2'>");
                // Two-column credentials table capped at 550px. Labels sit right-aligned on the
                // left and values left-aligned on the right, so each label lines up with its value
                // across the middle.
                strBody.AppendLine("<table align = 'center' border = '0' cellpadding = '0' cellspacing = '0' style = 'text-align: right;max-width:550px;border-collapse:separate' width = '100%'>");
                strBody.AppendLine("<tbody>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td id = 'datosClientes'align = 'right' style = 'font-size:0;width: 40%; align:right' valign = 'top'>");
                //Tabla a la izquierda
                strBody.AppendLine("<table id = 'campos' align = 'center' border = '0' cellpadding = '0' cellspacing = '0' style = 'max-width:250px;    margin-right: 0px;' width = '100%'>");
                strBody.AppendLine("<tbody>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td width = '50%' style = 'text-align:right;margin-left:5px;'>");
                strBody.AppendLine("<span align = 'top'  style = 'line-height:15pt;font-size:14px;color:#706f6f;font-family:Helvetica Neue,Helvetica'>" + Usuario);
                strBody.AppendLine("</span>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td width = '50%'  style = 'text-align:right;;margin-left:5px;'>");
                strBody.AppendLine("<span align = 'top'  style = 'line-height:15pt;font-size:14px;color:#706f6f;font-family:Helvetica Neue,Helvetica'>" + Contraeña);
                strBody.AppendLine("</span>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("</tbody>");
                strBody.AppendLine("</table>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("<td>");
                //Tabla a la derecha
                strBody.AppendLine("<table id = 'datos' align = 'center' border = '0' cellpadding = '0' cellspacing = '0' style = 'max-width:250px;    margin-left: 0px;' width = '100%'>");
                strBody.AppendLine("<tbody>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td width = '50%' style = 'text-align:left;margin-left:5px;'>");
                strBody.AppendLine("<span align = 'top' style = 'line-height:15pt;font-size:14px;color:#000000;font-weight:600;font-family:Helvetica Neue,Helvetica'>");
                // The login name shown is the destination address, HTML-encoded so characters such
                // as < or & display literally.
                strBody.AppendLine("<a style = 'color:#000000;text-decoration:none'>" + HttpUtility.HtmlEncode(mail.EmailTo));
                strBody.AppendLine("</a>");
                strBody.AppendLine("</span>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td width = '50%'  style = 'text-align:left;margin-left:5px;'>");
                // The plain password from clave is HTML-encoded and written into the email body.
                strBody.AppendLine("<span align = 'top'  style = 'line-height:15pt;font-size:14px;color:#000000;font-weight:600;font-family:Helvetica Neue,Helvetica'> " + HttpUtility.HtmlEncode(clave));
                strBody.AppendLine("</span>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("</tbody>");
                strBody.AppendLine("</table>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("</tbody>");
                strBody.AppendLine("</table>");
                strBody.AppendLine("</td>");
                // Closes the credentials row so the following rows sit back at the level of the
                // general cell.
                strBody.AppendLine("</tr>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td colspan = '2' align = 'center' height = '40' valign = 'top' width = '100%'>&nbsp;");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                //Cuerpo
                strBody.AppendLine("<tr>");
                // Introductory sentence for the benefits, underlined by a bottom border across the
                // full width.
                strBody.AppendLine("<td colspan = '2' style = 'padding: 0px 40px' width = '100%'>");
                strBody.AppendLine("<table width = '100%'>");
                strBody.AppendLine("<tbody>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td width = '100%' style = 'border-bottom:1px solid #d0d0cf;'>");
                strBody.AppendLine("<span style = 'line-height:15pt;font-size:14px;color:#706f6f;font-family:Helvetica Neue,Helvetica'>" + subtitle3);
                strBody.AppendLine("</span>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("</tbody>");
                strBody.AppendLine("</table>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td style = 'max-width:560px' colspan = '2' align = 'center' height = '5' valign = 'top'>&nbsp;");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                //Caja de beneficios
                strBody.AppendLine("<tr>");
                // Benefits row with three columns at 31%, 38% and 31%, which adds up to 100%. Each
                // column has an icon, a two-line blue heading and a grey description.
                strBody.AppendLine("<td colspan = '2' style = 'padding:0px 40px'>");
                strBody.AppendLine("<table style = 'max-width: 560px;' width = '100%'>");
                strBody.AppendLine("<tbody>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td width = '31%' valign = 'top' align = 'center'>");
                // The icon table and the heading table are both inline-block and 45 tall, so they
                // sit side by side on one line in clients that honour inline-block.
                strBody.AppendLine("<table height = '45' style = 'display: inline-block;'>");
                strBody.AppendLine("<tbody>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td>");
                strBody.AppendLine("<img width = '45'   src = 'http://intapi.rennemex.com/Pages/images/BENEFIT1.jpg'/>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("</tbody>");
                strBody.AppendLine("</table>");
                strBody.AppendLine("<table height = '45'  style = 'display: inline-block;'>");
                strBody.AppendLine("<tbody>");
                strBody.AppendLine("<tr valign = 'middle' height = '45'>");
                strBody.AppendLine("<td>");
                // Heading words are split across two lines by the br in the next append.
                strBody.AppendLine("<span style = 'line-height:16px;font-size:14px;color:#0065a8;font-family:Helvetica Neue,Helvetica'>" + BeneftitExtraS1);
                strBody.AppendLine("<br/>" + BeneftitExtraS2);
                strBody.AppendLine("</span>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("</tbody>");
                strBody.AppendLine("</table>");
                strBody.AppendLine("<table>");
                strBody.AppendLine("<tbody>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td colspan = '2' align = 'center' height = '5' valign = 'top'> &nbsp;");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td align = 'center'>");
                // Description text sits in its own table below the icon and heading, after a
                // 5-high spacer row.
                strBody.AppendLine("<span style = 'line-height:15pt;font-size:12px;color:#706f6f;font-family:Helvetica Neue,Helvetica;width:200px'>" + BeneftitExtra);
                strBody.AppendLine("</span>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("</tbody>");
                strBody.AppendLine("</table>");
                strBody.AppendLine("</td>");
                // The middle column is wider at 38% and holds the promotions benefit.
                strBody.AppendLine("<td width = '38%'valign = 'top' align = 'center'>");
                strBody.AppendLine("<table height = '45' style = 'display: inline-block;'>");
                strBody.AppendLine("<tbody>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td>");
                strBody.AppendLine("<img  width = '45'  src = 'http://intapi.rennemex.com/Pages/images/BENEFIT2.jpg'/>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("</tbody>");
                strBody.AppendLine("</table>");
                strBody.AppendLine("<table height = '45' style = 'display: inline-block;'>");
                strBody.AppendLine("<tbody>");
                strBody.AppendLine("<tr valign = 'middle' height = '45'>");
                strBody.AppendLine("<td>");
                // The middle column pairs the Beneftit1S1 and Beneftit1S2 heading with the
                // Beneftit1 description.
                strBody.AppendLine("<span style = 'line-height:16px;font-size:14px;color:#0065a8;font-family:Helvetica Neue,Helvetica'>" + Beneftit1S1);
                strBody.AppendLine("<br/>" + Beneftit1S2);
                strBody.AppendLine("</span>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("</tbody>");
                strBody.AppendLine("</table>");
                strBody.AppendLine("<table>");
                strBody.AppendLine("<tbody>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td colspan = '2' align = 'center' height = '5' valign = 'top'>&nbsp; ");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td align = 'center'>");
                strBody.AppendLine("<span style = 'line-height:15pt;font-size:12px;color:#706f6f;font-family:Helvetica Neue,Helvetica;width:200px'>" + Beneftit1);
                strBody.AppendLine("</span>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("</tbody>");
                strBody.AppendLine("</table>");
                strBody.AppendLine("</td>");
                // The third column uses the Beneftit3S1 and Beneftit3S2 heading and the Beneftit2
                // description.
                strBody.AppendLine("<td width = '31%' valign = 'top' align = 'center'>");
                strBody.AppendLine("<table height = '45' style = 'display: inline-block;'>");
                strBody.AppendLine("<tbody>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td>");
                strBody.AppendLine("<img width = '45'  src = 'http://intapi.rennemex.com/Pages/images/BENEFIT3.jpg'/>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("</tbody>");
                strBody.AppendLine("</table>");
                strBody.AppendLine("<table height = '45' style = 'display: inline-block;'>");
                strBody.AppendLine("<tbody>");
                strBody.AppendLine("<tr valign = 'middle' height = '45'>");
                strBody.AppendLine("<td>");
                strBody.AppendLine("<span style = 'line-height:16px;font-size:14px;color:#0065a8;font-family:Helvetica Neue,Helvetica'>" + Beneftit3S1);
                strBody.AppendLine("<br/>" + Beneftit3S2);
                strBody.AppendLine("</span>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("</tbody>");
                strBody.AppendLine("</table>");
                strBody.AppendLine("<table>");
                strBody.AppendLine("<tbody>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td colspan = '2' align = 'center' height = '5' valign = 'top'>&nbsp;");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td align = 'center'>");
                strBody.AppendLine("<span style = 'line-height:15pt;font-size:12px;color:#706f6f;font-family:Helvetica Neue,Helvetica;width:200px'>" + Beneftit2);
                strBody.AppendLine("</span>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("</tbody>");
                strBody.AppendLine("</table>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("</tbody>");
                strBody.AppendLine("</table>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("<tr>");
                // Two 5-high spacer rows separate the benefits from the bordered reminder box.
                strBody.AppendLine("<td style = 'max -width:560px' colspan = '2' align = 'center' height = '5' valign = 'top'>&nbsp;");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td style = 'max -width:560px' colspan = '2' align = 'center' height = '5' valign = 'top'>&nbsp;");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("<tr>");
                //Caja cafe
                strBody.AppendLine("<td colspan = '2' style = 'padding: 0px 40px'>");
                strBody.AppendLine("<table width = '100%' style = 'border: 1px solid #d0d0cf;'>");
                strBody.AppendLine("<tbody>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td style = 'max -width:560px' colspan = '2' align = 'center' height = '5' valign = 'top'>&nbsp;");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td>");
                strBody.AppendLine("<table>");
                strBody.AppendLine("<tbody>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td>");
                // The reminder heading span sits inside the list before its items, followed by two
                // line breaks.
                strBody.AppendLine("<ul>");
                strBody.AppendLine("<span style = 'list-style-type: none; font-size:14px;color:#000000;font-weight:600;font-family:Helvetica Neue,Helvetica' > " + subtitle4);
                strBody.AppendLine("</span>");
                strBody.AppendLine("<br/>");
                strBody.AppendLine("<br/>");
                // First item: the password text followed by the reset link built at the start,
                // with the localized Aqui text as anchor text.
                strBody.AppendLine("<li style = 'line-height:15pt;font-size:12px;color:#706f6f;font-family:Helvetica Neue,Helvetica' >" + subtitle5);
                strBody.AppendLine(string.Format("<a style = 'color:#0065a8' href = '{0}'>", Link) + Aqui);
                strBody.AppendLine("</a> ");
                strBody.AppendLine("</li> ");


                // Second item describes what the account lets the user manage. It is plain text
                // with no link.
                strBody.AppendLine("<li style = 'line-height:15pt;font-size:12px;color:#706f6f;font-family:Helvetica Neue,Helvetica' >" + textotitle1);
                strBody.AppendLine("</li> ");


                // Third item ends with the support phone from info2, which differs only for ES-CL.
                strBody.AppendLine("<li style = 'line-height:15pt;font-size:12px;color:#706f6f;font-family:Helvetica Neue,Helvetica' >" + textotitle2);
                // The anchor has no href, so the number is styled like a link but does not dial
                // anything.
                strBody.AppendLine("<a style = 'color:#706f6f;text-decoration:none'>" + info2);
                strBody.AppendLine("</a> ");
                strBody.AppendLine("</li> ");
                strBody.AppendLine("</ul> ");

                strBody.AppendLine("</td> ");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("</tbody>");
                strBody.AppendLine("</table>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");

                // Spacer row with a line break below the reminder box.
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td>");
                strBody.AppendLine("<br/>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                
                // Closes the general cell's inner table. Everything below belongs to the footer
                // rows of the white area.
                strBody.AppendLine("</tbody>");
                strBody.AppendLine("</table>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td  align = 'center' height = '20' valign = 'top' width = '100%'> &nbsp;");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                //Term celda general
                strBody.AppendLine("</tbody>");
                strBody.AppendLine("</table>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                //Term barra gris
                strBody.AppendLine("<tr bgcolor='#f2f2f2'>");
                //Parte inferior
                strBody.AppendLine("<td bgcolor = '#f2f2f2' align = 'center' height = '20' valign = 'top' width = '100%' style='padding: 0 0 0 0;'>");
                strBody.AppendLine("<table style='border - collapse: collapse;' bgcolor = '#f2f2f2' width = '100%'>");
                strBody.AppendLine("<tbody>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td style = 'max -width:560px;padding: 0 0 0 0;' colspan = '2' align = 'center' height = '5' valign = 'top'>&nbsp;");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td align = 'center'>");
                // info1 is the "follow us" heading, switched to English only for EN-US.
                strBody.AppendLine("<span style = 'font-size:14px;color:#706f6f;font-weight:bold;font-family:Helvetica'>" + info1);
                strBody.AppendLine("</span>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td align = 'center'>");
                // The handle shown changes only for ES-CL.
                strBody.AppendLine("<span style = 'font-size:12px;color:#706f6f;font-weight:bold;font-family:Helvetica'>" + hastagname);
                strBody.AppendLine("</span>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td align = 'center'>");
                strBody.AppendLine("<center>");
                // Fixed 170-wide table: three 30-wide icon cells and two 40-wide gaps add up to
                // 30+40+30+40+30 = 170.
                strBody.AppendLine("<table width = '170'>");
                strBody.AppendLine("<tbody>");

                strBody.AppendLine("<tr>");

                strBody.AppendLine("<td width = '30'>");
                // Each icon links to the region's social page and opens in a new window. Only
                // ES-CL replaces the default links.
                strBody.AppendLine("<a href = '" + fb + "' target = '_blank' style = 'text-decoration: none;'>");
                strBody.AppendLine("<img height = '30' src = 'http://intapi.rennemex.com/Pages/images/FACEBOOK.png'/>");
                strBody.AppendLine("</a>");
                strBody.AppendLine("</td>");


                // Empty 40-wide cell that spaces the icons apart.
                strBody.AppendLine("<td width = '40'>");
                strBody.AppendLine("</td>");

                strBody.AppendLine("<td width = '30'>");
                strBody.AppendLine("<a href = '" + twitter + "' target = '_blank' style = 'text-decoration: none;'>");
                strBody.AppendLine("<img height = '30' src = 'http://intapi.rennemex.com/Pages/images/TWITTER.png'/>");
                strBody.AppendLine("</a>");
                strBody.AppendLine("</td>");


                strBody.AppendLine("<td width = '40'>");
                strBody.AppendLine("</td>");

                strBody.AppendLine("<td width = '30'>");
                strBody.AppendLine("<a href = '" + instagram + "' target = '_blank' style = 'text-decoration: none;'>");
                strBody.AppendLine("<img height = '30' src = 'http://intapi.rennemex.com/Pages/images/INSTAGRAM.png'/>");
                strBody.AppendLine("</a>");
                strBody.AppendLine("</td>");

                strBody.AppendLine("</tr>");

                strBody.AppendLine("</tbody>");
                strBody.AppendLine("</table>");
                strBody.AppendLine("</center>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("</tbody>");
                strBody.AppendLine("</table>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                
                // Last grey row: customer service hours on the left, brand logo link on the right,
                // within a table capped at 640px.
                strBody.AppendLine("<tr bgcolor='#f2f2f2'>");
                //Celda de imagen
                strBody.AppendLine("<td bgcolor = '#f2f2f2' align = 'center' height = '20' valign = 'top' width = '100%'>");
                strBody.AppendLine("<table width = '100%' style = 'max-width: 640px;'>");
                strBody.AppendLine("<tbody>");
                strBody.AppendLine("<tr>");
                strBody.AppendLine("<td align='left'>");
                // The three hours lines come from the localized strings. The English version gives
                // a Saturday line where the Spanish one covers Saturday and Sunday.
                strBody.AppendLine("<span style = 'font-size:10px;color:#434343;font-family:Helvetica Neue,Helvetica'>" + textotitle3);
                strBody.AppendLine("<br/>" + textotitle4);
                strBody.AppendLine("<br/>" + textotitle5);
                strBody.AppendLine("</span>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("<td align = 'right'>");
                // Fixed site link around the logo, so it does not change with lang.
                strBody.AppendLine("<a href = 'http://rennemex.com' target = '_blank'>");
                strBody.AppendLine("<img width = '205'  src = 'http://intapi.rennemex.com/Pages/images/rennemex_black.png'/>");
                strBody.AppendLine("</a>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("</tbody>");
                strBody.AppendLine("</table>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                //Fin tabla general
                strBody.AppendLine("</tbody>");
                strBody.AppendLine("</table>");
                strBody.AppendLine("</center>");
                strBody.AppendLine("</td>");
                strBody.AppendLine("</tr>");
                strBody.AppendLine("</tbody>");
                strBody.AppendLine("</table>");
                strBody.AppendLine("</div>");
                strBody.AppendLine("</div>");

                // The builder is converted only once, after every fragment has been appended.
                return strBody.ToString();
            }
            catch (Exception e)
            {
                // Any failure while building, such as a null lang or a failure inside the
                // encryption call, is thrown again as the same exception object.
                throw e;
            }
        }
    }
}
