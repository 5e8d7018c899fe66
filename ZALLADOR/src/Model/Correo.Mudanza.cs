/*
 * Builds the HTML body of an email that shows a customer the changes made to a ticket purchase, as
 * part of the partial class Correo. BodyMoveSeats picks English or Spanish labels from the lang
 * code. It HTML-encodes the customer's first name, event names and ticket labels, and flattens the
 * ticket dictionaries carried by MudanzaCorreo into line-broken text. It then appends a fixed nest
 * of tables to one StringBuilder and returns it as a string. Three Confirmacion objects feed the
 * page: the original order fills the greeting and left column, the new order fills the right
 * column and first summary, and an optional remaining order adds a second summary.
 */
using System;
using System.Globalization;
using System.Net;
using System.Text;
using ZALLADOR.Objetos;



namespace ZALLADOR.Model
{
    public partial class Correo
    {
        #region Cambio de asientos

        /// <summary>
        /// Returns the whole email document as one string. confirmacionoriginal, confirmacionnueva
        /// and mudanza must be non-null, and confirmacionoriginal.tarjetahabiente must be non-null.
        /// confirmacionremanente may be null, in which case its summary block is left out.
        /// numberOrderOriginal is shown in the headline and is independent of the FF numbers
        /// printed in the summaries.
        /// </summary>
        public string BodyMoveSeats(string numberOrderOriginal, string lang, Confirmacion confirmacionnueva, Confirmacion confirmacionoriginal, Confirmacion confirmacionremanente, MudanzaCorreo mudanza)
        {
            StringBuilder html = new StringBuilder();

            try
            {
                // This culture is used only for the purchase timestamp in the header. Event dates
                // use a culture built from lang plus "-US" further down.
                var culturByRegion = new CultureInfo("en-US");
                if (lang.ToUpper() == "ES") culturByRegion = new CultureInfo("es-US");

                // The English defaults below stay in force for any lang other than "es" in any
                // letter case. For example, "fr" or "EN" both produce the English email.
                var hola = "Hello ";
                var agradecemos = string.Empty;
                var parafrase = "Here you will find the changes made to your ticket purchase for order #";
                var resumen = "Summary ";
                var seguenos = "WE ARE SOCIAL!";
                var atencion = "Customer service hours";
                var time = "Mon - Fri: 9:00 a.m. to 7:00 p.m.";
                var time2 = "Sat: 10:00 a.m. to 6:00 p.m.";
                var orden = "Order ";
                var evento = "Event:";
                var fd = "Event Date:";
                var coleccion1 = "Original tickets";
                var coleccion2 = "New tickets";

                // Spanish replaces every label except agradecemos, which is empty in both
                // languages. These label strings are inserted into the markup without encoding, so
                // any new text here must already be valid HTML.
                if (lang.ToUpper() == "ES")
                {
                    hola = "Hola ";
                    agradecemos = string.Empty;
                    parafrase = "Aquí encontrará los cambios realizados a su orden de compra #";
                    resumen = "Resumen de compra";
                    coleccion1 = "Tickets anteriores";
                    coleccion2 = "Nuevos tickets";
                    atencion = "Horario de atención al cliente";
                    time = "Lun - Vier: 9:00 a.m. a 7:00 p.m.";
                    time2 = "Sab: 10:00 a.m. a 6:00 p.m.";
                    seguenos = "SIGUENOS EN:";
                    orden = "Número de orden ";
                    evento = "Evento:";
                    fd = "Fecha del Evento:";
                }

                // Only the first space-separated word of the cardholder name is used. For example,
                // "Ana María López" greets "Ana". A name with a leading space yields an empty
                // first word.
                var containname = WebUtility.HtmlEncode(confirmacionoriginal.tarjetahabiente.Split(' ')[0]);
                var orderNumber = WebUtility.HtmlEncode(numberOrderOriginal);
                var evento1 = WebUtility.HtmlEncode(confirmacionoriginal.nombreEvento);
                // Format "f" gives the long date with short time in the culture built from lang.
                // For example, "es" becomes "es-US". lang therefore has to be a code that combines
                // with "-US" into a culture name.
                var fd1 = confirmacionoriginal.FechaHora.ToString("f", new System.Globalization.CultureInfo(lang.ToLower() + "-US"));
                // ToTitleCase capitalizes the first letter of each word, so Spanish weekday and
                // month names such as "domingo" and "marzo" become "Domingo" and "Marzo". It uses
                // the thread's current culture, not the lang culture.
                fd1 = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(fd1);

                var evento2 = WebUtility.HtmlEncode(confirmacionnueva.nombreEvento);
                // The new order is labelled by its FacturaFuncionID with an "FF" prefix. For
                // example, 4521 is shown later as "#FF4521".
                var orden2 = "FF" + confirmacionnueva.FacturaFuncionID;
                var fd2 = confirmacionnueva.FechaHora.ToString("f", new System.Globalization.CultureInfo(lang.ToLower() + "-US"));
                fd2 = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(fd2);


                var seturl = string.Empty;
                var seturl2 = string.Empty;
                var seturl3 = string.Empty;

                // Each entry's key becomes a heading line, followed by one line per ticket label,
                // trimmed and prefixed by a space. For example, key "Sec A" with ["R1 S1 ", "R1
                // S2"] gives "Sec A: <br /> R1 S1<br /> R1 S2<br />". An empty dictionary leaves
                // the left column with only "Tickets:".
                foreach (var d1 in mudanza.TicketsEventoOriginal)
                {
                    seturl = seturl + WebUtility.HtmlEncode(d1.Key) + ": <br />";
                    for (var i = 0; i < d1.Value.Count; i++)
                        seturl = seturl + " " + WebUtility.HtmlEncode(d1.Value[i].Trim()) + "<br />";
                }

                var ordenartickets = string.Empty;

                // Two renderings of the new tickets are built in the same pass. seturl2 holds one
                // ticket per line for the comparison column. ordenartickets holds each key
                // followed by its tickets on a single line for the summary.
                foreach (var d1 in mudanza.TicketsEventoNuevo)
                {
                    seturl2 = seturl2 + WebUtility.HtmlEncode(d1.Key) + ": <br />";
                    ordenartickets = ordenartickets + WebUtility.HtmlEncode(d1.Key) + " ";

                    for (var i = 0; i < d1.Value.Count; i++)
                    {
                        seturl2 = seturl2 + " " + WebUtility.HtmlEncode(d1.Value[i].Trim()) + "<br />";
                        ordenartickets = ordenartickets + WebUtility.HtmlEncode(d1.Value[i].Trim());
                        // Tickets within a key are separated by ", " and the last one ends with ".
                        // ". For example, "Sec A" with two tickets gives "Sec A R1 S1, R1 S2. <br
                        // />". A key with an empty list gives just "Sec A <br />".
                        if (i + 1 < d1.Value.Count) ordenartickets = ordenartickets + ", "; else ordenartickets = ordenartickets + ". ";
                    }
                    ordenartickets = ordenartickets + "<br />";
                }


                var ordenartickets2 = string.Empty;



                // The remaining-ticket text is built whenever a remaining order exists. It is only
                // shown later if that order also has at least one boleto.
                if (confirmacionremanente != null)
                {
                    foreach (var d1 in mudanza.TicketsEventoRemanente)
                    {
                        seturl3 = seturl3 + WebUtility.HtmlEncode(d1.Key) + ": <br />";
                        ordenartickets2 = ordenartickets2 + WebUtility.HtmlEncode(d1.Key) + " ";
                        for (var i = 0; i < d1.Value.Count; i++)
                        {
                            seturl3 = seturl3 + " " + WebUtility.HtmlEncode(d1.Value[i].Trim()) + "<br />";
                            ordenartickets2 = ordenartickets2 + WebUtility.HtmlEncode(d1.Value[i].Trim());
                            if (i + 1 < d1.Value.Count) ordenartickets2 = ordenartickets2 + ", "; else ordenartickets2 = ordenartickets2 + ". ";
                        }
                        ordenartickets2 = ordenartickets2 + "<br />";
                    }
                }

                // From here the markup is appended strictly in document order. Every opening
                // table, row and cell must be matched by a later closing append, so blocks cannot
                // be reordered or removed on their own.
                html.AppendLine("<!DOCTYPE html><html><head><title></title><META http-equiv=Content-Type content='text/html; charset=iso-8859-1'></head>");
                html.AppendLine("<body style='background-color:#f2f2f2'>");
                html.AppendLine("<div style='min-width:650px;' align='center'><div style='max-width:650px;'>");
                html.AppendLine("<table style='max-width:650px;background-color: #FFFFFF;'><tr><td>");

                html.AppendLine("<table style='max-width:650px;'><tr><td style='height:20px;width:100%'></td></tr></table>");

                html.AppendLine(
                    "<TABLE style='max-width:650px;background-color:#FFF;padding-left: 20px;padding-right: 20px;'>");

                html.AppendLine("<TR><TD><TABLE style='width: 100%;'>");
                // The purchase time of the new order is shown with a 12-hour clock. Its AM/PM
                // designator and digits follow culturByRegion.
                html.AppendLine("<tr style='text-align:right'><td style='width:100%'><span style='font-size:12px;color:#434343;font-weight:100;font-family:Helvetica'>" + confirmacionnueva.FechaHoraCompra.ToString("MM/dd/yyyy hh:mm:ss tt", culturByRegion) + "</span></td></tr>");
                // hola already ends in a space and another one is added here, so the greeting
                // renders as "Hello  Ana," with two spaces, which HTML collapses to one.
                html.AppendLine("<TR><TD><FONT face=Helvetica color=#434343 size=5><B>" + hola + " " + containname + ",</B></FONT></TD></TR>");
                // agradecemos is always empty, so this row renders as a bare line break that adds
                // spacing.
                html.AppendLine("<TR><TD><FONT face=Helvetica color=#434343 size=3>" + agradecemos + "<BR /></FONT></TD></TR>");

                html.AppendLine("</TABLE></TD></TR>");
                html.AppendLine("<tr><td height='10'></td></tr>");
                // The headline joins the phrase ending in "#" directly with the encoded original
                // order number. For example, it reads "...for order #12345".
                html.AppendLine("<tr><td style='max-width:550px;'><FONT face=Helvetica color=#0065A8 size=5><B>" + parafrase + orderNumber + "</B></FONT></td></tr>");
                html.AppendLine("<tr><td height='40'></td></tr>");
                // This nested table is the two-column comparison. Each row has an original cell on
                // the left and a new cell on the right for event, date and tickets, in that order.
                html.AppendLine("<tr><td><table>");
                html.AppendLine("<tr>");
                html.AppendLine($"<td style='min-width:250px;'><FONT face=Helvetica color=#0065A8 size=4><B>{coleccion1}</B></FONT></td>");
                html.AppendLine($"<td><FONT face=Helvetica color=#0065A8 size=4><B>{coleccion2}</B></FONT></td>");
                html.AppendLine("</tr>");
                html.AppendLine("<tr>");
                html.AppendLine(" <td style='border-bottom: 1px dashed #d0d2d3;border-top: 1px solid #d0d2d3;'>");
                html.AppendLine("<table>");
                html.AppendLine($"<tr><td><FONT face=Helvetica color=#434343 size=3>{evento}</FONT></td></tr>");
                html.AppendLine($"<tr><td><FONT face=Helvetica color=#434343 size=3> <B> {evento1}</B></FONT></td></tr>");
                html.AppendLine("</table>");
                html.AppendLine("</td>");
                html.AppendLine("<td style='border-left: 1px solid #d0d2d3; border-bottom: 1px dashed #d0d2d3;border-top: 1px solid #d0d2d3;'>");
                html.AppendLine("<table>");
                html.AppendLine($"<tr><td><FONT face=Helvetica color=#434343 size=3>{evento}</FONT></td></tr>");
                html.AppendLine($"<tr><td><FONT face=Helvetica color=#434343 size=3> <b> {evento2}</b></FONT></td></tr>");
                html.AppendLine("</table>");
                html.AppendLine("</td>");
                html.AppendLine("</tr>");

                html.AppendLine("<tr>");
                html.AppendLine("<td style='border-bottom: 1px dashed #d0d2d3;'>");
                html.AppendLine(" <table>");
                html.AppendLine($"<tr><td><FONT face=Helvetica color=#434343 size=3>{fd}</FONT></td></tr>");
                html.AppendLine($"<tr><td><FONT face=Helvetica color=#434343 size=3> <b> {fd1}</b></FONT></td></tr>");
                html.AppendLine("</table>");
                html.AppendLine("</td>");
                html.AppendLine("<td style='border-left: 1px solid #d0d2d3; border-bottom: 1px dashed #d0d2d3;'>");
                html.AppendLine(" <table>");
                html.AppendLine($"<tr><td><FONT face=Helvetica color=#434343 size=3>{fd}</FONT></td></tr>");
                html.AppendLine($" <tr><td><FONT face=Helvetica color=#434343 size=3> <b> {fd2}</b></FONT></td></tr>");
                html.AppendLine("</table>");
                html.AppendLine("</td>");
                html.AppendLine("</tr>");
                html.AppendLine("<tr>");
                html.AppendLine("<td style='border-bottom: 1px dashed #d0d2d3;'>");
                html.AppendLine("<table>");
                // The ticket lists are wrapped in a single <b>, so every key and ticket line in
                // both columns renders bold.
                html.AppendLine("<tr><td><FONT face=Helvetica color=#434343 size=3> Tickets: <br/> <b>" + seturl + "</b></FONT></td></tr>");
                html.AppendLine("</table>");
                html.AppendLine("</td>");
                html.AppendLine("<td style='border-left: 1px solid #d0d2d3; border-bottom: 1px dashed #d0d2d3;vertical-align: top;'>");
                html.AppendLine("<table>");
                html.AppendLine("<tr><td><FONT face=Helvetica color=#434343 size=3>Tickets: <br/> <b>" + seturl2 + "</b></FONT></td></tr>");
                html.AppendLine("</table>");
                html.AppendLine("</td>");
                html.AppendLine("</tr>");
                // This closes the comparison table and its wrapping row, returning to the main
                // content table before the summary starts.
                html.AppendLine("</table> </td></tr>");


                // The summary lists only the new order and, below it, any remaining order. The
                // original tickets appear only in the comparison above.
                html.AppendLine("<tr><td height='40'></td></tr>");
                html.AppendLine(
                    "<tr style='text-align:center;width:100%' align='center'><td><FONT face=Helvetica color=#0065A8 size=4><B>" + resumen + "</B></FONT></td></tr>");
                html.AppendLine("<tr><td height='30'></td></tr>");

                // orden already ends in a space, so this reads for example "Order #FF4521".
                html.AppendLine("<tr ><td><FONT face=Helvetica color=#0065A8 size=4><B>" + orden + "#" + orden2 + "</B></FONT></td></tr>");
                html.AppendLine(
                    "<tr><td height='5' style='border-bottom: 1px solid #D0D2D3;padding-left:20px;padding-rigth:20px;'></td></tr>");
                html.AppendLine("<tr><td style='padding-left:40px;padding-top:5px;font-size:14px;'><table>");
                html.AppendLine("<tr><td><FONT face=Helvetica color=#434343 >" + evento + "</FONT><FONT face=Helvetica color=#434343 style='padding-left:20px;'><b>" + evento2 + "</b></FONT></td></tr>");
                html.AppendLine("<tr><td><FONT face=Helvetica color=#434343 >" + fd + "</FONT><FONT face=Helvetica color=#434343  style='padding-left:20px;'><b>" + fd2 + "</b></FONT></td></tr>");
                html.AppendLine("<tr><td><FONT face=Helvetica color=#434343 >Tickets: </FONT><FONT face=Helvetica color=#434343><b>" + ordenartickets + "</b></FONT></td></tr>");
                html.AppendLine("</table></td></tr>");


                // The remaining-order block needs a non-null remaining confirmation and a
                // non-empty boletos array. Its ticket text still comes from
                // mudanza.TicketsEventoRemanente, not from boletos.
                if (confirmacionremanente != null && confirmacionremanente.boletos != null)
                    if (confirmacionremanente.boletos.Length > 0)
                    {
                        // The remaining order's date gets the same "f" format and title-casing as
                        // the other two event dates.
                        var fd4 = confirmacionremanente.FechaHora.ToString("f", new System.Globalization.CultureInfo(lang.ToLower() + "-US"));
                        fd4 = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(fd4);
                        html.AppendLine("<tr><td height='20'></td></tr>");
                        // Here orden is followed by " #FF", so this heading has one more space
                        // before "#" than the new-order heading. For example, it reads "Order
                        // #FF4522".
                        html.AppendLine("<tr><td><FONT face=Helvetica color=#0065A8 size=4><B>" + orden + " #FF" + confirmacionremanente.FacturaFuncionID + "</B></FONT></td></tr>");
                        html.AppendLine(
                            "<tr><td height='5' style='border-bottom: 1px solid #D0D2D3;padding-left:20px;padding-rigth:20px;'></td></tr>");
                        html.AppendLine("<tr><td style='padding-left:40px;padding-top:5px;font-size:14px'><table>");
                        html.AppendLine("<tr><td><FONT face=Helvetica color=#434343 >" + evento + "</FONT><FONT face=Helvetica color=#434343 style='padding-left:10px;'><b>" + WebUtility.HtmlEncode(confirmacionremanente.nombreEvento) + "</b></FONT></td></tr>");
                        html.AppendLine("<tr><td><FONT face=Helvetica color=#434343 >" + fd + "</FONT><FONT face=Helvetica color=#434343  style='padding-left:10px;'><b>" + fd4 + "</b></FONT></td></tr>");
                        html.AppendLine("<tr><td><FONT face=Helvetica color=#434343>Tickets: </FONT><FONT face=Helvetica color=#434343> <b>" + ordenartickets2 + "</b></FONT></td></tr>");
                        html.AppendLine("</table></td></tr>");
                    }


                // The reminder sentences are plain strings. y3, y32 and y4 are concatenated into
                // one bullet, so their leading and trailing spaces decide the spacing between the
                // parts.
                var y1 = "And don't forget...";
                var y2 = "\tFor questions, aditional information or special assistance contact us: support@rennemex.example / 800-555-0199.";
                var y3 = "\tYou must show or";
                var y32 = " print the attached e-ticket ";
                var y4 = "to be admitted.";
                var y5 = "\tThis order is subject to rennemex's";
                var y6 = "Privacy Policy";
                var y7 = "Terms of use";
                var y8 = " and ";

                // Spanish swaps all nine reminder strings, using the same case-insensitive "ES"
                // test as the labels above.
                if (lang.ToUpper() == "ES")
                {
                    y1 = "Recuerda que...";
                    y2 = "\tPara información adicional o asistencia especial contactanos al: support@rennemex.example / 800-555-0199.";
                    y3 = "\tDebe mostrar o ";
                    y32 = " imprimir el archivo adjunto";
                    y4 = "para la admisión al evento.";
                    y5 = "\tEstos tickets están sujetos a las ";
                    y6 = "Politicas de Privacidad";
                    y7 = "Términos de uso.";
                    y8 = " y ";
                }


                html.AppendLine("<tr><td height='40'></td></tr>");
                // Three bullets follow the heading, each in its own single-item list: contact
                // details, the instruction to show or print the attachment, and the privacy and
                // terms links joined by y8.
                html.AppendLine("<tr><td><FONT face=Helvetica color=#0065A8 size=4 style='padding-left:10px;'><b>" + y1 + "</b></FONT></td></tr>");
                html.AppendLine("<tr><td style='font-size:14px;padding-left:10px;'><table style='max-width: 480px;'><tr><td><FONT face=Helvetica color=#434343><ul style='margin: 5px;'><li>" + y2 + "</font> </li></ul> </FONT></td></tr></table> </td></tr>");
                html.AppendLine("<tr><td style='font-size:14px;padding-left:10px;'><table style='max-width: 480px;'><tr><td><FONT face=Helvetica color=#434343><ul style='margin: 5px;'><li>" + y3 + y32 + y4 + "</li></ul> </FONT></td></tr></table> </td></tr>");
                html.AppendLine("<tr><td style='font-size:14px;padding-left:10px;'><table style='max-width: 480px;'><tr><td><FONT face=Helvetica color=#434343><ul style='margin: 5px;'><li>" + y5 + "  <font color=#0065A8> <a href='http://www.rennemex.example/Empresa/Privacidad/' target='_blank'>" + y6 + "</a> </font> " + y8 + " <font color=#0065A8> <a href='http://www.rennemex.example/Empresa/Terminos/' target='_blank'>" + y7 + "</a> </font>  </li></ul> </FONT></td></tr></table> </td></tr>");

                // This closes the main content table opened near the top, before the footer table
                // begins.
                html.AppendLine("</TABLE></td></tr>");
                html.AppendLine("<tr><td style='max-width:650px;'>");
                html.AppendLine(
                    "<TABLE style='max-width:650px;background-color:#FFFFFF;width:100%'>");
                html.AppendLine("<tr bgcolor='#FFFFFF'><td bgcolor='#FFFFFF' align='center' height='20' valign='top' width='100%' style='padding: 0 0 0 0;'>");
                html.AppendLine("<table style='border-collapse: collapse;' bgcolor='#FFFFFF' width='100%'><tbody>");
                html.AppendLine("<tr><td style='max-width:560px;padding: 0 0 0 0;' colspan='2' align='center' height='5' valign='top'>");
                html.AppendLine("&nbsp;");
                html.AppendLine("</td></tr>");
                // The footer's first part is the social heading, the account handle and three
                // linked icons, laid out in a fixed 170-pixel table.
                html.AppendLine("<tr><td align='center'><span style='font-size:14px;color:#706f6f;font-weight:bold;font-family:Helvetica'>");
                html.AppendLine(seguenos);
                html.AppendLine(
                    "</span></td></tr><tr><td align='center'>");
                html.AppendLine(
                    "<span style='font-size:12px;color:#706f6f;font-weight:bold;font-family:Helvetica'>");
                html.AppendLine("@rennemex_usa");
                html.AppendLine("</span></td></tr><tr>");
                html.AppendLine("<td align='center'><center><table width='170'><tbody><tr><td width='30'>");
                html.AppendLine(
                    "<a href='https://www.facebook.com/rennemexUSA' target='_blank' style='text-decoration: none;'>");
                html.AppendLine(
                    "<img height='30' src='http://intapi.rennemex.example/Pages/images/FACEBOOK.png' />");
                html.AppendLine("</a></td><td width='40'></td><td width='30'>");
                html.AppendLine(
                    "<a href='https://twitter.com/rennemex_usa' target='_blank' style='text-decoration: none;'>");
                html.AppendLine(
                    "<img height='30' src='http://intapi.rennemex.example/Pages/images/TWITTER.png' />");
                html.AppendLine("</a></td><td width='40'></td><td width='30'>");
                html.AppendLine(
                    "<a href='https://www.instagram.com/rennemex_usa' target='_blank' style='text-decoration: none;'>");
                html.AppendLine(
                    "<img height='30' src='http://intapi.rennemex.example/Pages/images/INSTAGRAM.png' />");
                html.AppendLine("</a></td></tr></tbody></table></center></td></tr></tbody></table></td></tr>");
                // This footer row has a top border and holds customer-service hours on the left
                // and a linked logo on the right.
                html.AppendLine(
                    "<tr bgcolor='#FFFFFF' style='border:0px solid;width: 100%;'>");
                html.AppendLine(
                    "<td bgcolor='#FFFFFF' align='center' valign='top' width='100%' style='width: 100%;border-top:1px solid #434343;'>");
                html.AppendLine("<table width='100%' style='max-width: 600px;width: 100%;'>");
                html.AppendLine("<tbody><tr><td align='left'>");
                html.AppendLine(
                    "<span style='font-size:10px;color:#434343;font-family:Helvetica Neue,Helvetica'>");
                html.AppendLine(atencion);
                html.AppendLine("<br />" + time);
                html.AppendLine("<br />" + time2);

                html.AppendLine("</span></td><td align='right'>");
                html.AppendLine("<a href='http://rennemex.example/' target='_blank'>");
                html.AppendLine(
                    "<img width='205' src='http://intapi.rennemex.example/Pages/images/rennemex_black.png' /></a>");
                html.AppendLine("</td></tr></tbody></table></td></tr></TABLE>");
                html.AppendLine("</td></tr></table>");

                // This closes the outer wrapper table and both centering divs opened at the start,
                // then ends the document.
                html.AppendLine(
                    "<table><tr><td height='10'></td></tr></table></div></div></body></html>");
            }
            catch (System.Exception ex)
            {
                // Any failure, such as a null confirmation or an unknown culture name, is rethrown
                // to the caller, so no partial HTML is ever returned.
                throw ex;
            }
            // This line is reached only when every append succeeded, and it returns the complete
            // document.
            return html.ToString();
        }

        #endregion

    }
}
