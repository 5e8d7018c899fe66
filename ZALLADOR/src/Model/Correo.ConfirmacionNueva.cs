/*
 * Builds the full HTML body of an event-purchase confirmation email and returns it as one string.
 * Amounts, ticket lines, the order number and venue lines come from the mail model; the event id,
 * buyer name, dates, venue name, address and map coordinates come from the confirmation record.
 * Labels start in English and switch to Spanish only when lang is "ES", while dates are always
 * formatted with the culture lang plus "-US". The markup is nested tables with inline styles,
 * emitted top to bottom: header, greeting, order summary, event details with map, reminder box and
 * footer. Nothing is sent or stored here.
 */
using ZALLADOR.Objetos;
using ZALLADOR.Pages;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using NLog;
using NLog.Targets.Wrappers;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Web;


namespace ZALLADOR.Model
{
    public partial class Correo
    {
        /// <summary>
        /// Produces a complete standalone HTML document, from doctype to closing HTML tag. The lang
        /// value picks the label language and date culture, and it is also built into two image
        /// file names.
        /// </summary>
        public string BodyConfirmationMailWithVOucherNew2(
            string lang,
            string iso,
            CorreoConfirmacionEventoNuevo correo,
            Confirmacion confirmacion)
        {
            try
            {
                // Nothing in this method assigns simbol again, so every currency-symbol cell it
                // fills renders empty.
                string simbol = string.Empty;
                string nom_evento = correo.Titulo;
                string _source = correo.QrCode;
                string _order = correo.NumeroOrden;
                int eventid = confirmacion.EventoID;

                StringBuilder body = new StringBuilder();
                DateTime fechaActual = DateTime.Now;
                // The event banner URL is the configured base path followed by the event id and a
                // fixed "_360_182.jpeg" suffix. An id of 42 gives
                // "<pathimageevent>42_360_182.jpeg", so the base setting must end with any
                // separator it needs.
                string imgEvent = ConfigurationManager.AppSettings["pathimageevent"] + eventid.ToString() + "_360_182.jpeg";
                // Builds the address used only as the Google Maps search query. It takes the venue
                // name up to its first '-', then city, state with ZIP, and the two street lines.
                // For "Arena Norte - Sala A" the name part is "Arena Norte " with its trailing
                // space. A name with no '-' is used whole.
                string direction = confirmacion.RecintoNombre.Split('-')[0] + ", " + confirmacion.direccion.ciudadRecinto.ciudad + ", " + confirmacion.direccion.ciudadRecinto.Estado + " " + confirmacion.direccion.ZipCode + ", " + confirmacion.direccion.calle1 + " " + confirmacion.direccion.calle2;

                // These English labels are the defaults. The ES branch below overwrites only some
                // of them, so text20 and text24 to text28 stay English in both languages.
                string hello = "Hello ";
                string text1 = "This is your order confirmation for:";
                string text2 = "Order summary";
                string text3 = "Type";
                string text4 = "Qty";
                string text5 = "Price";
                string text6 = "Service fees:";
                string text7 = "Promo codes:";
                string text8 = "Donations:";
                string text9 = "About the event";
                string text11 = "WE ARE SOCIAL!";
                string text12 = "Customer service hours";
                string text13 = "Mon - Fri: 9:00 a.m. to 7:00 p.m.";
                string text14 = "Sat: 10:00 a.m. to 6:00 p.m.";
                string text15 = "Order ";
                string text16 = "Thanks for purchasing your ticket with Rennemex!";
                string text20 = "Don't forget...";
                string text24 = "For additional information or any special assistance please contact us 800-555-0100";
                string text25 = "You can digitally display or print the attached e-ticket for admittance.";
                // This label holds raw anchor tags. It is appended without encoding so the links
                // render.
                string text26 = 
                    "Tickets are subject to " +
                    "Rennemex's <a href='https://rennemex.com/Empresa/Privacidad'>Privacy Policy</a> and " +
                    "<a href='https://rennemex.com//Empresa/Terminos'>Terms of Use</a>";
                string text28 = "We hope you enjoy the show!";

                // Takes the first whitespace-separated word of the cardholder name, uppercases its
                // first character and lowercases the rest, so "MARIA LOPEZ" becomes "Maria". An
                // empty cardholder string makes First() throw, which the catch below passes on.
                string name = confirmacion.tarjetahabiente.Split()[0].First().ToString().ToUpper() + string.Join("", confirmacion.tarjetahabiente.Split()[0].ToLower().Skip(1));
                // Long-date ("D") text in the lang-US culture, with its first character
                // uppercased. Some cultures start the long date with a lowercase weekday, and this
                // capitalizes it. The string is formatted twice: once to read the first character
                // and once to take the rest from index 1.
                string fechaCompra = char.ToUpper(confirmacion.FechaHoraCompra.ToString("D", new System.Globalization.CultureInfo(lang.ToLower() + "-US")).ToCharArray()[0]) + confirmacion.FechaHoraCompra.ToString("D", new System.Globalization.CultureInfo(lang.ToLower() + "-US")).Substring(1);
                string fechaEvento = char.ToUpper(confirmacion.FechaHora.ToString("D", new System.Globalization.CultureInfo(lang.ToLower() + "-US")).ToCharArray()[0]) + confirmacion.FechaHora.ToString("D", new System.Globalization.CultureInfo(lang.ToLower() + "-US")).Substring(1);
                // The short time ("t") is added after a line break. That is why fechaEvento holds
                // markup and is later inserted without encoding.
                fechaEvento += "<br>" + confirmacion.FechaHora.ToString("t", new CultureInfo(lang.ToLower() + "-US"));


                

                // The comparison ignores case, so "es" and "Es" also switch to Spanish. Any other
                // value, including null-safe values like "en" or "fr", keeps the English labels.
                if (lang.ToUpper() == "ES")
                {
                    hello = "Hola ";
                    text1 = "esta es tu confirmación de compra para:";
                    text2 = "Resumen de compra";
                    text3 = "Tipo";
                    text4 = "Cant";
                    text5 = "Precio";
                    text6 = "Cargo de Servicio:";
                    text7 = "Promo code:";
                    text8 = "Donación:";
                    text9 = "Acerca del evento";
                    text12 = "Horario de atención al cliente";
                    text13 = "Lun - Vie: 8:30 a.m.a 5:30 p.m.";
                    text14 = "Sab - Dom: 9:00 a.m.a 6:00 p.m.";
                    text11 = "SIGUENOS EN:";
                    text15 = "Número de Orden ";
                    text16 = "¡Gracias por comprar tus tickets con Rennemex!";
                }

                // The header declares ISO-8859-1. The accented Spanish labels depend on the sender
                // encoding the body to match that charset.
                body.AppendLine("<!DOCTYPE HTML PUBLIC '-//W3C//DTD HTML 4.0 Transitional//EN'>");
                body.AppendLine("<HTML><HEAD><META http-equiv=Content-Type content='text/html; charset=iso-8859-1'>");
                body.AppendLine("</HEAD><BODY style='background-color:#f2f2f2;'>");

                // The outer grey wrapper centers a white column capped at 650px, which holds every
                // section up to the footer.
                body.AppendLine("<div><div style='/*min-width:650px;*/background-color:#f2f2f2;' align='center'>");
                body.AppendLine("<TABLE style='max-width:650px;background-color:#FFF'>");
                body.AppendLine("<tr><td style='padding-left:5px;padding-right:5px;'>");
                body.AppendLine("<TABLE style='max-width:650px;width:100%;'><TR>");
                body.AppendLine("<td align='left' style='max-width:50%;text-align:left;'>");
                // The top bar has the logo on the left and the capitalized purchase date on the
                // right.
                body.AppendLine("<img width='80' src='http://intapi.rennemex.com/Pages/images/TM.png' /></td>");
                body.AppendLine("<TD align='right' style='max-width:100%;font-size:14px;color:#434343;text-align:right:font-family:Helvetica'>");
                body.AppendLine(fechaCompra + "</TD></TR></TABLE></td></tr>");
                body.AppendLine("<tr><td height='30'></td></tr>");

                body.AppendLine("<TR><TD style='padding-left:20px;'><TABLE align=Left>");
                // The buyer's first name is HTML-encoded before insertion. The hello and text
                // labels are fixed strings and go in as-is.
                body.AppendLine("<TR><TD><FONT face=Helvetica color=#434343 size=5><B>" + hello + HttpUtility.HtmlEncode(name) + ",</B></FONT>");
                body.AppendLine("</TD></TR><TR><TD style='height: 20px;'><FONT  face=Helvetica color=#434343 size=3>" + text16);
                body.AppendLine("</FONT></TD></TR><TR><TD style='height: 10px;'></TD></TR><TR><TD style='height: 20px;'>");
                body.AppendLine("<FONT  face=Helvetica color=#434343 size=3>" + text1 + "<BR /></FONT>");
                // The event title comes from the mail model and is HTML-encoded.
                body.AppendLine("</TD></TR><TR><TD><FONT face=Helvetica  color=#0065A8 size=5><B> " + HttpUtility.HtmlEncode(nom_evento) + " <BR /></B></FONT>");
                body.AppendLine("</TD></TR></TABLE></TD></TR>");


                body.AppendLine("<tr><td><TABLE><tr><td style='height: 15px;'></td></tr></TABLE></td></tr>");
                body.AppendLine("<tr><td style='padding-left:20px;'>");
                body.AppendLine("<table>");
                body.AppendLine("<tr><td><FONT  face=Helvetica color=#0065A8 size=4><B>" + text2 + "</B></FONT><BR /></td></tr>");
                // The order number is shown after a "#" and inserted as given.
                body.AppendLine("<tr><td><FONT  face=Helvetica color=#434343 size=4>" + text15 + "<B>#" + _order + " </B></FONT></td></tr>");
                body.AppendLine("</table></td></tr><tr><td><TABLE><tr><td style='height: 5px;'></td></tr></TABLE></td></tr>");



                //detalle de ticket
                body.AppendLine("<tr><td style='padding-left: 20px;padding-right: 20px;'>");
                body.AppendLine("<table style='max-width:600px;width:100%'>");
                body.AppendLine("<tr><td width='100%'>");

                // The banner image and the price table are inline-block tables. They sit side by
                // side when there is room and stack on narrow screens.
                body.AppendLine("<TABLE style='display: inline-block;vertical-align: top;padding-right:20px;;margin-top:15px;width: 100%;max-width: 205px;margin-right: 10px;'>");
                body.AppendLine("<tr style='padding:0px;'>");
                body.AppendLine("<TD style='padding:0px; '>");
                body.AppendLine("<img style='max-width: 200px; display:block; width:100%; height:auto;' src='" + imgEvent + "' />");
                body.AppendLine("</TD></tr></TABLE>");


                body.AppendLine("<TABLE style='display: inline-block;vertical-align: top;;margin-top:15px;max-width: 330px;'>");
                body.AppendLine("<tr style='padding:0px;'>");
                body.AppendLine("<TD style='padding:0px;'>");
                // The price table uses four columns: type, quantity, a symbol cell and price.
                // Every later row keeps that four-cell width.
                body.AppendLine("<TABLE><TR><TD style='width: 110px;padding:0px;'><FONT  face=Helvetica color=#434343 size=4><B>" + text3 + "</B></FONT></TD>");
                body.AppendLine("<TD style='padding:0px;text-align:center;'><FONT  face=Helvetica color=#434343 size=4><B>" + text4 + "</B></FONT></TD>");
                body.AppendLine("<TD style='padding:0px;'></TD>");
                body.AppendLine("<TD style='padding:0px; text-align:right;'><FONT  face=Helvetica color=#434343 size=4><B>" + text5 + "</B></FONT></TD>");
                body.AppendLine("</TR><tr><td colspan='4'><HR style='border-top: dashed 1px #f2f2f2;margin-top:0px;' /></td>");
                body.AppendLine("</tr>");

                // Each ticket line becomes one row with its type, quantity, symbol cell and final
                // price. With an empty collection, only the headers and the two dashed rules
                // appear.
                foreach (ZALLADOR.Pages.Entrada ticket in correo.Entradas)
                {
                    body.AppendLine("<TR><TD style='font-size:14px;'><FONT  face=Helvetica color=#808284> " + ticket.Tipo + " </FONT></TD>");
                    body.AppendLine("<TD style='text-align:center;font-size:14px;'><FONT face=Helvetica  color=#808284> " + ticket.Cantidad.ToString() + " </FONT></TD>");
                    body.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica  color=#808284>" + simbol + "</FONT></TD>");
                    body.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica  color=#808284> " + ticket.PrecioFinal + " </FONT></TD></TR>");

                }

                body.AppendLine("<tr><td colspan='4'><HR style='border-top: dashed 1px #f2f2f2;' /></td>");
                body.AppendLine("</tr>");

                // The service-fee row is always emitted. Each row block ends by opening the next
                // row and its empty first cell, and the following block or the TOTAL cells fill
                // the remaining three cells.
                body.AppendLine("<TR style='height:25px;'><td></td>");
                body.AppendLine("<TD style='text-align:left;font-size:14px;white-space: nowrap;'><FONT face=Helvetica  color=#808284>" + text6 + "</FONT></TD>");
                body.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica  color=#808284>" + simbol + "</FONT></TD>");
                body.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica color=#808284>" + correo.Comision + "</FONT></TD>");
                body.AppendLine("</TR><TR style='height:25px;'><td></td>");

                // The promo row appears only when Descuento is non-empty and not exactly "0". A
                // value like "0.00" still shows. The inner fallback to "0" cannot trigger inside
                // this guard.
                if (!string.IsNullOrEmpty(correo.Descuento) && correo.Descuento != "0")
                {
                    body.AppendLine("<TD style='text-align:left;font-size:14px;white-space: nowrap;'><FONT face=Helvetica  color=#808284>" + text7 + "</FONT></TD>");
                    body.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica  color=#808284>" + simbol + "</FONT></TD>");
                    body.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica  color=#808284>" + (string.IsNullOrEmpty(correo.Descuento) ? "0" : correo.Descuento) + "</FONT></TD>");
                    body.AppendLine("</TR><TR style='height:25px;'><td></td>");
                }

                // The subscription-discount row reuses text7 with a new label. It runs after the
                // promo row, so the promo row keeps its own label. Any lang other than ES, in any
                // case, gets "Discount".
                if (!string.IsNullOrEmpty(correo.DescuentoSuscripcion) && correo.DescuentoSuscripcion != "0")
                {
                    text7 = "Descuento";

                    if (lang.ToUpper() != "ES")
                        text7 = "Discount";

                    body.AppendLine("<TD style='text-align:left;font-size:14px;white-space: nowrap;'><FONT face=Helvetica  color=#808284>" + text7 + "</FONT></TD>");
                    body.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica  color=#808284>" + simbol + "</FONT></TD>");
                    body.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT face=Helvetica  color=#808284>" + (string.IsNullOrEmpty(correo.DescuentoSuscripcion) ? "0" : correo.DescuentoSuscripcion) + "</FONT></TD>");
                    body.AppendLine("</TR><TR style='height:25px;'><td></td>");
                }

                // Only a donation adds a thin separator row before TOTAL. It closes the open row,
                // adds the rule row, then opens a fresh row with its leading empty cell for the
                // TOTAL cells.
                if (!string.IsNullOrEmpty(correo.Donacion) && correo.Donacion != "0")
                {
                    body.AppendLine("<TD style='text-align:left;font-size:14px;white-space: nowrap;'><FONT  face=Helvetica  color=#808284>" + text8 + "</FONT></TD>");
                    body.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT  face=Helvetica  color=#808284>" + simbol + "</FONT></TD>");
                    body.AppendLine("<TD style='text-align:right;font-size:14px;'><FONT  face=Helvetica  color=#808284>" + (string.IsNullOrEmpty(correo.Donacion) ? "0" : correo.Donacion) + "</FONT></TD>");
                    body.AppendLine("</TR><tr><td></td><td colspan='3'><hr style='border:1px solid #F2F2F2;margin-bottom: 5px;margin-top: 0px;' /></td>");
                    body.AppendLine("</tr><TR><td></td>");
                }

                // These three cells complete whichever row the preceding block left open. Removing
                // or reordering the optional blocks changes which row they land in.
                body.AppendLine("<TD style='text-align:left;'><FONT face=Helvetica  color=#434343 size=3><B>TOTAL</B></FONT></TD>");
                body.AppendLine("<TD style='text-align:right;'><FONT face=Helvetica  color=#434343 size=3><B>" + simbol + "</B></FONT></TD>");
                body.AppendLine("<TD style='text-align:right;'><FONT  face=Helvetica color=#434343 size=3><B>  " + correo.Total + "  </B></FONT></TD>");
                // This closes the TOTAL row, the price table, the inline column, the detail table
                // and the order-summary cell.
                body.AppendLine("</TR></TABLE></TD></tr></TABLE></td></tr></table></td></tr>");

                body.AppendLine("<tr><td height='30'></td></tr>");

                // The "about the event" section holds three inline-block columns capped at 30%
                // each: when, where and map. They wrap on narrow clients.
                body.AppendLine("<tr><td style='padding-left:20px;padding-right:20px;'><FONT  face=Helvetica  color=#0065A8 size=4><B>" + text9 + "</B></FONT><BR /></td></tr>");
                body.AppendLine("<tr><td style='padding-left:20px;padding-right:20px;'>");
                body.AppendLine("<table style='width:100%'><tr><td>");
                body.AppendLine("<TABLE style='max-width: 30%;display: inline-block;vertical-align: top;margin-top:5px;;margin-right:10px;'>");
                body.AppendLine("<tr><td style='vertical-align: top;padding:0px;'>");
                // The "when" heading is an image whose file name ends in the lowercased lang, such
                // as "img_printET_when_es.jpg". A lang without a matching image shows a broken
                // image.
                body.AppendLine("<img  style='max-width:140px;height:37px;display:block; width:100%; height:auto;' src='http://intapi.rennemex.com/Pages/images/img_printET_when_" + lang.ToLower() + ".jpg' />");
                body.AppendLine("</td></tr><tr><td style='height:30px;padding:0px;'></td></tr>");
                // Event date and time go in unencoded because fechaEvento already contains a line
                // break tag.
                body.AppendLine("<tr><td style='width: 190px;padding:0px;font-family:Helvetica;color:#434343;font-size:10pt;font-weight: 600;'>"+fechaEvento+"</td></tr></TABLE>");

                body.AppendLine("<TABLE style='max-width: 30%;display: inline-block;vertical-align: top;margin-top:5px;'>");
                body.AppendLine("<tr><td style='vertical-align: top;padding:0px'>");
                body.AppendLine("<img  style='max-width:140px;height:37px;display:block; width:100%; height:auto;' src='http://intapi.rennemex.com/Pages/images/img_printET_where_" + lang.ToLower() + ".jpg' />");
                body.AppendLine("</td></tr><tr><td style='height:30px;padding:0px'></td></tr>");
                // The three venue lines from the mail model are each HTML-encoded and separated by
                // line breaks.
                body.AppendLine("<tr><td style='width: 190px;padding:0px;font-family:Helvetica;color:#434343;font-size:10pt;font-weight: 600;'>" + HttpUtility.HtmlEncode(correo.Donde) + "<br>" + HttpUtility.HtmlEncode(correo.DondeFila2) + "<br>" + HttpUtility.HtmlEncode(correo.DondeFila3) + "</td></tr>");

                body.AppendLine("</TABLE><TABLE style='display: inline-block;vertical-align: top;text-align:center;margin-top:5px;margin-left: 10px;max-width: 30%;'>");//Mapa de donde es
                body.AppendLine("<tr><td style='height:150px;vertical-align: initial;text-align: right; ;padding:0px'>");
                // The address is URL-encoded for the query string. "&amp;" is the HTML-escaped
                // separator inside the attribute.
                body.AppendLine(string.Format("<a href='http://maps.google.com/maps?q={0}&amp;hl={1}' target='_blank'>",HttpUtility.UrlEncode(direction),HttpUtility.UrlEncode(lang.ToLower())));
                // The static map is centered on the stored coordinates, and the same value is used
                // for the marker, both inserted as-is. The 170x120 image size matches the 170px
                // max width. The alt text is the encoded full venue name.
                body.AppendLine(string.Format("<img style='display:block; width:100%;max-width:170px; height:auto;height='120' src='https://maps.googleapis.com/maps/api/staticmap?center={0}&amp;zoom=13&amp;size=170x120&markers=color:gree%7Clabel:C%7C{0}&format=PNG&key=YOUR_GOOGLE_MAPS_API_KEY' alt='{1}' />", confirmacion.CoordenadasGoogle, HttpUtility.HtmlEncode(confirmacion.RecintoNombre)));
                body.AppendLine("</a></td></tr></TABLE></td></tr></table></td></tr>");

                // The reminder box holds a heading and three bullet lines, all from the
                // English-only labels.
                body.AppendLine("<tr><td><TABLE style='margin-left:5%;margin-right:5%;max-width:650px;width:90%;margin-bottom: 45px;'>");
                body.AppendLine("<tr bgcolor='#f2f2f2'><td bgcolor='#f2f2f2' align='center' height='20' valign='top' width='100%' style='padding: 0 0 0 0;'>");
                body.AppendLine("<table style='border-collapse: collapse;' bgcolor='#fff' width='100%'><tbody>");
                body.AppendLine("<tr><td style='padding: 0 0 0 0;' colspan='2' align='center' height='5' valign='top'>");
                body.AppendLine("&nbsp;");
                body.AppendLine("</td></tr>");
                body.AppendLine("<tr><td><table style='border:solid 1px; border-color:#B1B3B5; width:100%;'>");
                body.AppendLine("<tr><td style='width:5%;'></td><td style='height:20px;width:95%;'></td></tr>");
                body.AppendLine("<tr style='border-bottom-left-radius: 6px; border-bottom-right-radius: 6px; width: 685px;text-align:left;'><td style='width:5%;'></td>");
                body.AppendLine("<td style='text-align:left;width:95%;'><span class='tituloSemiBold color2' style='font-size: 12pt;'>" + text20 + "</span>");

                body.AppendLine("</td></tr><tr><td style='width:5%;'></td><td style='height:5px;width:95%;'></td></tr><tr><td colspan='2'><table style='width: 100%;'><tr style='text-align:left;'>");
                body.AppendLine("<td style='width:5%;'></td><td style='width:95%;text-align:left;height:25px;'><span class='tituloLight color5' style='font-size:10pt;'>");
                body.AppendLine("&#8226; " + text24 + "</span></td></tr><tr style='text-align:left;'><td style='width:5%;'></td><td style='width:95%;text-align:left;height:25px;'>");
                body.AppendLine("<span class='tituloLight color5' style='font-size:10pt;'>");
                body.AppendLine("&#8226; " + text25 + "</span></td></tr>");
                body.AppendLine("<tr style='text-align:left;'><td style='width:5%;'></td>");
                body.AppendLine("<td style='width:95%;text-align:left;height:25px;'><span class='tituloLight color5' style='font-size:10pt;'>");
                body.AppendLine("&#8226; " + text26 + "</span></td></tr>");


                // The closing line is followed by a spacer row, and the following appends close
                // the reminder box and the white content column opened near the top.
                body.AppendLine("<tr><td colspan='2' style='text-align: center;margin-top: 10px;'><br>" + text28 + "</td></tr><tr><td style='width:5%;'></td><td style='height:20px;width:95%;'></td></tr></table></td></tr></table>");
                body.AppendLine("</td></tr></tbody></table></td></tr>");
                body.AppendLine("</TABLE></td></tr></TABLE>");

                // The footer sits outside the white column on the grey background. It contains the
                // localized social heading, the handle, three social icons, the localized
                // customer-service hours and a linked logo.
                body.AppendLine("<TABLE style='max-width:650px;background-color:#f2f2f2;width:100%'>");
                body.AppendLine("<tr bgcolor='#f2f2f2'><td bgcolor='#f2f2f2' align='center' height='20' valign='top' width='100%' style='padding: 0 0 0 0;'>");
                body.AppendLine("<table style='border-collapse: collapse;' bgcolor='#f2f2f2' width='100%'><tbody>");
                body.AppendLine("<tr><td style='max-width:560px;padding: 0 0 0 0;' colspan='2' align='center' height='5' valign='top'>");
                body.AppendLine("&nbsp;");
                body.AppendLine("</td></tr>");

                body.AppendLine("<tr><td align='center'><span style='font-size:14px;color:#706f6f;font-weight:bold;font-family:Helvetica'>");
                body.AppendLine(text11);
                body.AppendLine("</span></td></tr><tr><td align='center'>");
                body.AppendLine("<span style='font-size:12px;color:#706f6f;font-weight:bold;font-family:Helvetica'>");
                body.AppendLine("@rennemex_usa");
                body.AppendLine("</span></td></tr><tr>");
                body.AppendLine("<td align='center'><center><table width='170'><tbody><tr><td width='30'>");
                body.AppendLine("<a href='https://www.facebook.com/rennemexUSA' target='_blank' style='text-decoration: none;'>");
                body.AppendLine("<img height='30' src='http://intapi.rennemex.com/Pages/images/FACEBOOK.png' />");
                body.AppendLine("</a></td><td width='40'></td><td width='30'>");
                body.AppendLine("<a href='https://twitter.com/rennemex_usa' target='_blank' style='text-decoration: none;'>");
                body.AppendLine("<img height='30' src='http://intapi.rennemex.com/Pages/images/TWITTER.png' />");
                body.AppendLine("</a></td><td width='40'></td><td width='30'>");
                body.AppendLine("<a href='https://www.instagram.com/rennemex_usa' target='_blank' style='text-decoration: none;'>");
                body.AppendLine("<img height='30' src='http://intapi.rennemex.com/Pages/images/INSTAGRAM.png' />");
                body.AppendLine("</a></td></tr></tbody></table></center></td></tr></tbody></table></td></tr>");
                body.AppendLine("<tr bgcolor='#f2f2f2' style='border:0px solid;width: 100%;'>");
                body.AppendLine("<td bgcolor='#f2f2f2' align='center' valign='top' width='100%' style='width: 100%;'>");
                body.AppendLine("<table width='100%' style='max-width: 600px;width: 100%;'>");
                body.AppendLine("<tbody><tr><td align='left'>");
                body.AppendLine("<span style='font-size:10px;color:#434343;font-family:Helvetica Neue,Helvetica'>");
                body.AppendLine(text12);
                body.AppendLine("<br />" + text13);
                body.AppendLine("<br />" + text14);
                body.AppendLine("</span></td><td align='right'>");
                body.AppendLine("<a href='http://rennemex.com/' target='_blank'>");
                body.AppendLine("<img width='205' src='http://intapi.rennemex.com/Pages/images/rennemex_black.png' /></a>");
                body.AppendLine("</td></tr></tbody></table></td></tr></TABLE></div></BODY></HTML>");

                // AppendLine adds line breaks between fragments, which HTML rendering ignores, so
                // the returned string is a single document ready to use as a mail body.
                return body.ToString();
            }
            catch (Exception e)
            {

                // Any exception raised while building the body reaches the caller, so no partial
                // HTML is ever returned.
                throw e;
            }
        }

    }
}
