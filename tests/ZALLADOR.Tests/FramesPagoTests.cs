/*
 * Drives each payment page end to end against the shared site and database. Orden reserves one
 * seat of show 34001 and registers its order, Post opens a frame with that order and checks the
 * rendered HTML, and Metodo calls the page's Paid method with a JSON body built from the Tarjeta
 * fields. Each test pays first without approval and checks the declined transaction and the
 * ticket's state, then pays again inside a using of Aprobacion and checks the sale through Venta.
 * Every test reserves its own seat number, A1 to A5, so no two tests reserve the same seat.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// The payment frames (Pages/FrameWebPaid*, FramePaidTB, ConfirmacionSkin): a checkout reserves a seat
    /// (Montaje/Reservacion) and registers its order (Montaje/Transaccion/AgregarDetalleRegistro), posts the order to
    /// the frame, and pays it through the frame's page method. The gateway stand-ins decline unless the test makes
    /// the file approve-charges in the run folder.
    /// </summary>
    [Collection("Sitio")]
    public class FramesPagoTests
    {
        /// <summary>
        /// The fixture shared by the "Sitio" collection; its Http client and Url address every
        /// request.
        /// </summary>
        readonly Sitio sitio;
        public FramesPagoTests(Sitio sitio)
        {
            this.sitio = sitio;
            // Runs before the seed below, which refers to producer, commission and channel IDs
            // 9101 and 9102 not inserted in this file.
            SgbReservacionTests.Datos();
            // A show of its own (34001, at a venue of its own) with seats A1-A8 at 100.00 plus the web commission (10 %),
            // and a consumer.
            Sql(@"SET session_replication_role = replica;
INSERT INTO dbo.""TimeZone"" VALUES ('MIA34001', 'America/New_York', '-05:00', NULL) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""CiudadRecinto"" (""ID"", ""Ciudad"", ""Estado"", ""PaisID"", ""ContieneImagen"", ""PorDefecto"") VALUES (34001, 'Miami', 'FL', 106, false, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Direccion"" (""ID"", ""CiudadRecintoID"", ""Calle1"", ""Calle2"", ""Zipcode"") VALUES (34001, 34001, '1 Bayfront', '', '33101') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Recinto"" (""ID"", ""Nombre"", ""NumeroSalas"", ""StatusID"", ""DireccionID"") VALUES (34001, 'Teatro Bahia', 1, 1, 34001) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Sala"" (""ID"", ""StatusID"", ""RecintoID"", ""Capacidad"", ""Nombre"") VALUES (34001, 1, 34001, 8, 'Sala Uno') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Evento"" (""ID"", ""StatusID"", ""Ano"", ""CategoriaID"", ""CensuraID"", ""GeneroID"", ""LastModified"", ""Nombre"", ""PrincipalElrodex"", ""Rating"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""esCancha"", ""esElroDex"", ""esTour"")
  VALUES (34001, 1, 2026, 1, 1, 1, now(), 'Concierto Bahia', false, 0, true, true, false, false, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Funcion"" (""ID"", ""StatusID"", ""ProductoraID"", ""ComisionMaxima"", ""DistribucionID"", ""EventoID"", ""Fecha"", ""FechaFinVentaCanales"", ""FechaFinVentaDisponibilidad"", ""Gratuito"", ""LastModified"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""PorcentajeImpuestoMunicipal"", ""CantidadMaximaEntradas"", ""Numero"", ""TimeZoneID"")
  VALUES (34001, 1, 9101, 9101, 34001, 34001, '2030-03-01 00:30', now() + interval '29 days', now() + interval '29 days', false, now(), true, true, 0, 10, 1, 'MIA34001') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Distribucion"" (""ID"", ""StatusID"", ""ConMapaHTML"", ""IsListBestSeat"", ""IsMap"", ""MapaSVGID"", ""SalaID"", ""LastModified"") VALUES (34001, 1, false, false, true, 1, 34001, now()) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Zona"" (""ID"", ""ZonaWebIDSVG"", ""StatusID"", ""DistribucionID"", ""Nombre"", ""Orden"", ""Peso"", ""ZonaWebID"") VALUES (34001, 34001, 1, 34001, 'Platea', 1, 1, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Seccion"" (""ID"", ""StatusID"", ""Capacidad"", ""MostrarInvertido"", ""Nombre"", ""Peso"", ""ZonaID"", ""LastModified"") VALUES (34001, 1, 8, false, 'Platea', 1, 34001, now()) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Puesto"" (""ID"", ""Fila"", ""Numero"", ""Peso"", ""Color"", ""SeccionID"", ""StatusID"", ""IDPuestoWeb"", ""Ponderacion"", ""Numeracion"")
  SELECT 34000 + n, 'A', n::text, 1, '000000', 34001, 1, 'A' || n, 1, n FROM generate_series(1, 8) n ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Disponibilidad"" (""ID"", ""Nombre"", ""CantidadDisponible"", ""CantidadAsignada"", ""InicioFechaVenta"", ""FinFechaVenta"", ""SeccionID"", ""FuncionID"", ""CantidadParaDescuento"")
  VALUES (34001, 'Preventa', 8, 8, date_trunc('second', timezone('UTC', now())) - interval '1 day', date_trunc('second', timezone('UTC', now())) + interval '20 days', 34001, 34001, 0) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Etapa"" (""ID"", ""InicioFechaVenta"", ""FinFechaVenta"", ""Nombre"", ""CantidadMaxima"", ""Numeracion"", ""DisponibilidadID"", ""Hereda"")
  VALUES (34001, now() - interval '1 day', now() + interval '20 days', 'Preventa', 8, 1, 34001, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TipoEntrada"" (""ID"", ""StatusID"", ""EtapaID"", ""ComisionID"", ""CantidadCuponeras"", ""ComisionWebID"", ""EsCortesia"", ""EsEspecial"", ""Estandard"", ""ExcentoIVA"", ""FechaInicioVenta"", ""FormatoBoletoID"", ""ImprimirPorFiscal"", ""Nombre"", ""Precio"", ""PrecioDolares"", ""VentaCuponera"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""AjustarPrecioAutomatico"")
  VALUES (34001, 1, 34001, 9101, 0, 9102, false, false, true, false, now() - interval '1 day', 1, false, 'General', 100, 0, false, true, true, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Consumidor"" (""ID"", ""StatusID"", ""Acreditado"", ""FechaRegistro"", ""Guest"", ""RecibeBoletin"", ""Nombre"", ""Apellido"", ""Email"")
  VALUES (34001, 1, false, now(), false, false, 'Eva', 'Paz', 'pagos34001@example.com') ON CONFLICT DO NOTHING;");
        }

        /// <summary>
        /// Shortens calls to the shared SQL helper; being static, it also serves the static Ticket,
        /// Transaccion and Venta.
        /// </summary>
        static string Sql(string sql) { return SgbReservacionTests.Sql(sql); }

        /// <summary>A checkout's order: seat A{numero} reserved on the channel and its DetalleRegistro registered.</summary>
        string Orden(int numero, out string ticket)
        {
            // Reserves one seat of show 34001 on SgbReservacionTests.Canal; the first "TicketID"
            // number in the answer is cut out with a regular expression rather than parsed as
            // JSON.
            string json = Post("/Montaje/Reservacion/CrearReservacion", new Dictionary<string, string>
            {
                { "boletos", "[{\"TipoentradaID\":34001,\"PuestoFila\":\"A\",\"PuestoNumero\":\"" + numero + "\",\"PuestoWebID\":\"A" + numero
                    + "\",\"DatosAuxiliares\":{\"FuncionID\":34001,\"SeccionID\":34001}}]" },
                { "canal", SgbReservacionTests.Canal }, { "funcionId", "34001" }
            });
            ticket = Regex.Match(json, "\"TicketID\":(\\d+)").Groups[1].Value;
            // MontoTicket 110 is the 100.00 price plus the 10 % web commission; the order's
            // "tickets" field is the reserved ticket ID as a string, and its email matches the
            // seeded consumer.
            json = Post("/Montaje/Transaccion/AgregarDetalleRegistro", new Dictionary<string, string>
            {
                { "Registro", "{\"FuncionID\":34001,\"CantidadTicket\":1,\"Fecha\":\"" + DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss") + "\",\"email\":\"pagos34001@example.com\",\"tickets\":\""
                    + ticket + "\",\"canalID\":9101,\"MontoTicket\":110,\"MontoDonacion\":0,\"MontoDescuentoPromocode\":0}" }
            });
            // The first "ID" number in the answer is taken as the DetalleRegistro ID, which the
            // frames receive as DetalleTID and the Paid bodies as detailtid.
            return Regex.Match(json, "\"ID\":(\\d+)").Groups[1].Value;
        }

        string Post(string ruta, Dictionary<string, string> form)
        {
            HttpResponseMessage r = sitio.Http.PostAsync(sitio.Url + ruta, new FormUrlEncodedContent(form)).Result;
            string texto = r.Content.ReadAsStringAsync().Result;
            // Every form post must answer 200; the route and body go into the failure message.
            Assert.True(r.StatusCode == HttpStatusCode.OK, ruta + ": " + texto);
            return texto;
        }

        /// <summary>An ASP.NET AJAX page method: POST Page.aspx/Method with a JSON body; its answer is in "d".</summary>
        string Metodo(string pagina, string metodo, string json)
        {
            // The route is the page path plus "/" plus the method name; the tests look for fields
            // inside the raw answer text rather than unwrapping "d".
            HttpResponseMessage r = sitio.Http.PostAsync(sitio.Url + "/Pages/" + pagina + ".aspx/" + metodo, new StringContent(json, Encoding.UTF8, "application/json")).Result;
            string texto = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, metodo + ": " + texto);
            return texto;
        }

        /// <summary>
        /// The card fields shared by every Paid call, without braces, so each test adds its own
        /// fields and closes the object; FrameWebPaidChase swaps month and year for one expdate
        /// field.
        /// </summary>
        const string Tarjeta = "\"numbercard\":\"4111111111111111\",\"month\":\"12\",\"year\":\"2099\",\"code\":\"123\",\"telephone\":\"5550100\",\"consumidor\":\"34001\"";

        static string Ticket(string ticket)
        {
            // Gives "status|FacturaFuncionID", the ID empty when null; the tests expect "8|" after
            // a declined payment and status 4 once sold.
            return Sql("SELECT \"StatusID\" || '|' || coalesce(\"FacturaFuncionID\"::text, '') FROM dbo.\"Ticket\" WHERE \"ID\" = " + ticket);
        }

        static string Transaccion(string dr)
        {
            // All transactions of the order joined with ";"; the tests expect an empty answer when
            // none was stored, so a refused form must leave no row.
            return Sql("SELECT string_agg(\"BankResponseCode\" || '|' || \"TransactionStatus\" || '|' || \"MerchantID\" || '|' || \"ErrorMessages\", ';') FROM dbo.\"Transaccion\" WHERE \"DetalleRegistroID\" = " + dr);
        }

        [Fact]
        public void FrameWebPaidCobraLaOrdenYFrameWebOnlyPaidUnMontoSobreSuFactura()
        {
            // Seat A1; ticket is set through the out parameter while dr is initialized.
            string ticket, dr = Orden(1, out ticket);
            string html = Post("/Pages/FrameWebPaid.aspx", new Dictionary<string, string>
            {
                { "DetalleTID", dr }, { "ConsumidorID", "34001" }, { "CulturePage", "en-US" }, { "CurrencySimbol", "$" }, { "ConfiguracionISO", "USD" }
            });
            // The frame renders the order ID in a hidden field and the 110 total formatted for
            // en-US as $110.00.
            Assert.Contains("id=\"hddetail\" type=\"hidden\" value=\"" + dr + "\"", html);
            Assert.Contains("value=\"$110.00\"", html);

            // The body is left open after namecard so each call appends its own name value and
            // closing brace.
            string pago = "{" + Tarjeta + ",\"culture\":\"en-US\",\"zipcode\":\"33101\",\"captcha\":\"ok\",\"terms\":true,\"detailtid\":\"" + dr + "\",\"namecard\":";
            Assert.Contains("\"ErrorClient\":\"Por favor introduzca el nombre del tarjetahabiente.\"", Metodo("FrameWebPaid", "Paid", pago + "\"\"}"));
            // An empty cardholder name is refused by the page with no transaction recorded.
            Assert.Equal("", Transaccion(dr));

            // Without Aprobacion the gateway declines: the ticket stays unbilled, and one
            // transaction is stored with bank code 01, status Negada and MerchantID 1.
            string json = Metodo("FrameWebPaid", "Paid", pago + "\"Eva Paz\"}");
            Assert.Contains("\"IsError\":true,\"ErrorClient\":\"La transacción ha sido rechazada.\"", json);
            Assert.Equal("8|", Ticket(ticket));
            Assert.Equal("01|Negada|1|La transacción ha sido rechazada.", Transaccion(dr));

            // Aprobacion lasts only for the using statement, so just this call is approved; the
            // same order dr can be paid again after its decline on this frame.
            using (new Aprobacion()) json = Metodo("FrameWebPaid", "Paid", pago + "\"Eva Paz\"}");
            Assert.Contains("\"IsError\":false", json);
            // Ticket status 4, payment 110.0000, bank code 100, status "approved" and the card
            // masked to its first six and last four digits.
            Assert.Equal("4|110.0000|100|approved|411111******1111", Venta(ticket, json));

            // FrameWebOnlyPaid: 25.50 more on that order's invoice.
            string factura = Sql("SELECT ff.\"FacturaID\" FROM dbo.\"Ticket\" t JOIN dbo.\"FacturaFuncion\" ff ON ff.\"ID\" = t.\"FacturaFuncionID\" WHERE t.\"ID\" = " + ticket);
            html = Post("/Pages/FrameWebOnlyPaid.aspx", new Dictionary<string, string>
            {
                { "FacturaID", factura }, { "FuncionID", "34001" }, { "AmountPaid", "25.50" }, { "CulturePage", "en-US" }, { "ConfiguracionISO", "USD" }
            });
            // FrameWebOnlyPaid echoes the invoice in hdfacturaid and shows AmountPaid 25.50 as
            // $25.50.
            Assert.Contains("id=\"hdfacturaid\" type=\"hidden\" value=\"" + factura + "\"", html);
            Assert.Contains("value=\"$25.50\"", html);
            pago = "{" + Tarjeta + ",\"culture\":\"en-US\",\"zipcode\":\"33101\",\"namecard\":\"Eva Paz\",\"facturaid\":\"" + factura + "\",\"detailtid\":\"" + dr + "\",\"amountpaid\":";
            // A zero amount is refused with its own message; the unapproved 25.50 is then declined
            // by the gateway.
            Assert.Contains("\"ErrorClient\":\"El monto debe ser mayor a cero.\"", Metodo("FrameWebOnlyPaid", "Paid", pago + "0}"));
            Assert.Contains("\"ErrorClient\":\"La transacción ha sido rechazada.\"", Metodo("FrameWebOnlyPaid", "Paid", pago + "25.50}"));
            using (new Aprobacion()) json = Metodo("FrameWebOnlyPaid", "Paid", pago + "25.50}");
            Assert.Contains("\"IsError\":false", json);
            // Both payments must hang off the one invoice, ordered by Pago ID: the order's
            // 110.0000, then the 25.5000 added here.
            Assert.Equal("110.0000|25.5000", Sql("SELECT string_agg(p.\"Monto\"::text, '|' ORDER BY p.\"ID\") FROM dbo.\"FacturaPago\" fp JOIN dbo.\"Pago\" p ON p.\"ID\" = fp.\"PagoID\" WHERE fp.\"FacturaID\" = " + factura));
        }

        [Fact]
        public void FrameWebPaidChaseCobraPorAuthorizeNet()
        {
            // Seat A2, opened on the Chase frame, which must show the same $110.00 total.
            string ticket, dr = Orden(2, out ticket);
            Assert.Contains("value=\"$110.00\"", Post("/Pages/FrameWebPaidChase.aspx", new Dictionary<string, string>
            {
                { "DetalleTID", dr }, { "ConsumidorID", "34001" }, { "CulturePage", "en-US" }, { "ConfiguracionISO", "USD" }
            }));
            // This frame takes the expiry as one expdate field, "12/2099", and also wants the
            // mail.
            string pago = "{" + Tarjeta.Replace("\"month\":\"12\",\"year\":\"2099\"", "\"expdate\":\"12/2099\"") + ",\"culture\":\"en-US\",\"zipcode\":\"33101\",\"mail\":\"pagos34001@example.com\",\"detailtid\":\"" + dr + "\",\"namecard\":";
            Assert.Contains("\"ErrorClient\":\"Por favor introduzca el nombre del tarjetahabiente.\"", Metodo("FrameWebPaidChase", "Paid", pago + "\"\"}"));

            string json = Metodo("FrameWebPaidChase", "Paid", pago + "\"Eva Paz\"}");
            Assert.Contains("\"IsError\":true,\"ErrorClient\":\"This transaction has been declined.\"", json);
            Assert.Equal("8|", Ticket(ticket));
            // The decline is recorded under MerchantID 6, with the gateway's English message.
            Assert.Equal("01|Negada|6|This transaction has been declined.", Transaccion(dr));
            // A new order of the same tickets, for another try.
            string otra = Regex.Match(json, "\"detalleregistroid\":\"(\\d+)\"").Groups[1].Value;
            // The retry below pays this new order instead of dr; its Tickets must hold the same
            // ticket and Aprobado must still be false.
            Assert.Equal(ticket + "|false", Sql("SELECT \"Tickets\" || '|' || \"Aprobado\" FROM dbo.\"DetalleRegistro\" WHERE \"ID\" = " + otra));

            // Replacing the detailtid value in the prebuilt body switches the order without
            // rebuilding the rest.
            using (new Aprobacion()) json = Metodo("FrameWebPaidChase", "Paid", pago.Replace("\"detailtid\":\"" + dr, "\"detailtid\":\"" + otra) + "\"Eva Paz\"}");
            Assert.Contains("\"IsError\":false", json);
            // This gateway's approved status reads "Ok"; the card keeps its first six and last
            // four digits.
            Assert.Equal("4|110.0000|100|Ok|411111******1111", Venta(ticket, json));
        }

        [Fact]
        public void LosFramesDePayUCobranPorPayU()
        {
            // Seat A3, with Chilean culture and CLP, so the total is formatted with a comma
            // decimal separator, $110,00.
            string ticket, dr = Orden(3, out ticket);
            var form = new Dictionary<string, string> { { "DetalleTID", dr }, { "ConsumidorID", "34001" }, { "CulturePage", "es-CL" }, { "ConfiguracionISO", "CLP" } };
            Assert.Contains("value=\"$110,00\"", Post("/Pages/FrameWebPaidPayU.aspx", form));
            // The skin frame takes the same form and renders the currency in hdIso.
            Assert.Contains("id=\"hdIso\" type=\"hidden\" value=\"CLP\"", Post("/Pages/FrameWebPaidPayUSkin.aspx", form));
            // The PayU body adds rut, card brand, payment type, device session and event name to
            // the card fields.
            string pago = "{" + Tarjeta + ",\"culture\":\"es-CL\",\"iso\":\"CLP\",\"rut\":\"11111111-1\",\"mail\":\"pagos34001@example.com\",\"card\":\"visa\",\"typepaid\":\"1\",\"sessiondevice\":\"s1\",\"eventname\":\"Concierto\",\"detailtid\":\"" + dr + "\",\"namecard\":";
            Assert.Contains("\"ErrorClient\":\"Por favor introduzca el nombre del tarjetahabiente.\"", Metodo("FrameWebPaidPayU", "Paid", pago + "\"\"}"));
            // The skin page's Paid also takes "skin", here 1, and refuses an empty name the same
            // way.
            Assert.Contains("\"ErrorClient\":\"Por favor introduzca el nombre del tarjetahabiente.\"", Metodo("FrameWebPaidPayUSkin", "Paid", pago + "\"\",\"skin\":1}"));

            string json = Metodo("FrameWebPaidPayU", "Paid", pago + "\"Eva Paz\"}");
            Assert.Contains("\"IsError\":true,\"ErrorClient\":\"Transaction declined by the financial entity\"", json);
            Assert.Equal("8|", Ticket(ticket));
            // MerchantID 4 records the PayU decline.
            Assert.Equal("01|Negada|4|Transaction declined by the financial entity", Transaccion(dr));

            // Approved, the new order of the same ticket is sold, the card masked; the skin's frame sells another order.
            string otra = Regex.Match(json, "\"detalleregistroid\":\"(\\d+)\"").Groups[1].Value;
            using (new Aprobacion()) json = Metodo("FrameWebPaidPayU", "Paid", pago.Replace("\"detailtid\":\"" + dr, "\"detailtid\":\"" + otra) + "\"Eva Paz\"}");
            Assert.Contains("\"IsError\":false", json);
            // Through this frame the card keeps only its last four digits, while the skin frame
            // below also keeps the first six.
            Assert.Equal("4|110.0000|100|APPROVED|************1111", Venta(ticket, json));
            // Seat A4 gives a second, unpaid order for the skin frame.
            string skin, drSkin = Orden(4, out skin);
            // pago still holds dr, since the earlier Replace returned a new string without
            // changing pago, so this replace swaps in drSkin.
            using (new Aprobacion()) json = Metodo("FrameWebPaidPayUSkin", "Paid", pago.Replace("\"detailtid\":\"" + dr, "\"detailtid\":\"" + drSkin) + "\"Eva Paz\",\"skin\":1}");
            Assert.Equal("4|110.0000|100|APPROVED|411111******1111", Venta(skin, json));

            // ConfirmacionSkin shows that paid order.
            string trx = Regex.Match(json, "\"transaccionid\":(\\d+)").Groups[1].Value;
            // ConfirmacionSkin is read by GET with the transaction and skin in the query string.
            HttpResponseMessage r = sitio.Http.GetAsync(sitio.Url + "/Pages/ConfirmacionSkin.aspx?TransaccionID=" + trx + "&SkinID=1").Result;
            string html = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, html);
            // The show stored at 00:30 appears at 19:30 of the day before, five hours back as the
            // MIA34001 zone's offset; the venue shows as name-city and the seat as section plus
            // web seat ID.
            foreach (string dato in new[] { "<p>" + trx + "</p>", "<p>Concierto Bahia</p>", "<p>28/02/2030 19:30</p>", "<p>Teatro Bahia-Miami</p>", "<p>Platea A4</p>", "id=\"hdskin\" type=\"hidden\" value=\"1\"" })
                Assert.Contains(dato, html);
        }

        [Fact]
        public void FramePaidTBIniciaWebpayYRecibeSuRespuesta()
        {
            // Seat A5; this frame needs only DetalleTID.
            string ticket, dr = Orden(5, out ticket);
            string html = Post("/Pages/FramePaidTB.aspx", new Dictionary<string, string> { { "DetalleTID", dr } });
            // Opening the frame starts a Webpay session: the page shows its message, a return
            // address with action=result, and a 64-character hexadecimal token in hdtoken.
            Assert.Contains("value=\"Sesion iniciada con exito en Webpay\"", html);
            Assert.Contains("id=\"hdurl\" type=\"hidden\" value=\"http://127.0.0.1:8080/Pages/FramePaidTB.aspx?action=result\"", html);
            // If the token does not match, the group is empty and the posts below fail their
            // assertions.
            string token = Regex.Match(html, "id=\"hdtoken\" type=\"hidden\" value=\"([0-9a-f]{64})\"").Groups[1].Value;

            // Webpay's return: a token it never gave is the page's message; its own token is declined and nothing is recorded.
            Assert.Contains("value=\"Invalid token\"", Post("/Pages/FramePaidTB.aspx?action=result", new Dictionary<string, string> { { "token_ws", "otro" } }));
            html = Post("/Pages/FramePaidTB.aspx?action=result", new Dictionary<string, string> { { "token_ws", token } });
            Assert.Contains("value=\"Pago RECHAZADO por webpay [Codigo]=> -1\"", html);
            // Unlike the other frames, a declined return leaves no Transaccion row.
            Assert.Equal("", Transaccion(dr));

            // Approved: the transaction is recorded (Montaje/Transaccion), the order invoiced (VerificarTransaccion) and its
            // confirmation mailed (Montaje/Venta); the browser is sent on to the shop's confirmation page.
            token = Regex.Match(Post("/Pages/FramePaidTB.aspx", new Dictionary<string, string> { { "DetalleTID", dr } }), "id=\"hdtoken\" type=\"hidden\" value=\"([0-9a-f]{64})\"").Groups[1].Value;
            // The token was renewed just above by reopening the frame; r is filled inside the
            // using, so the client and Aprobacion are disposed right after the post.
            HttpResponseMessage r = null;
            // A separate client with AllowAutoRedirect off, so the 301 and its Location can be
            // read rather than followed.
            using (var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            using (new Aprobacion())
                r = http.PostAsync(sitio.Url + "/Pages/FramePaidTB.aspx?action=result", new FormUrlEncodedContent(new Dictionary<string, string> { { "token_ws", token } })).Result;
            // The transaction is looked up by order, since the redirect carries no JSON to take
            // transaccionid from.
            string trx = Sql("SELECT \"ID\" FROM dbo.\"Transaccion\" WHERE \"DetalleRegistroID\" = " + dr);
            Assert.Equal(HttpStatusCode.MovedPermanently, r.StatusCode);
            // The Location must end with the transaction ID after /Confirmacion/Compra/0/1/0/.
            Assert.EndsWith("/Confirmacion/Compra/0/1/0/" + trx, r.Headers.Location.ToString());
            // Venta gets a built "transaccionid" fragment so its regular expression finds trx;
            // this path stores the card as zeros around the mask.
            Assert.Equal("4|110.0000|100|approved|000000******0000", Venta(ticket, "\"transaccionid\":" + trx));
        }

        /// <summary>The sold ticket's status, and the amount, bank code, status and card of the payment's transaction.</summary>
        static string Venta(string ticket, string json)
        {
            // Takes the first "transaccionid" in the answer and joins the ticket through
            // FacturaFuncion, FacturaPago and Pago to Transaccion; the trx filter keeps only the
            // payment made by that transaction, so an invoice with several payments still yields
            // one row.
            string trx = Regex.Match(json, "\"transaccionid\":(\\d+)").Groups[1].Value;
            return Sql(@"SELECT t.""StatusID"" || '|' || p.""Monto"" || '|' || x.""BankResponseCode"" || '|' || x.""TransactionStatus"" || '|' || x.""NumeroTarjeta""
  FROM dbo.""Ticket"" t JOIN dbo.""FacturaFuncion"" ff ON ff.""ID"" = t.""FacturaFuncionID"" JOIN dbo.""FacturaPago"" fp ON fp.""FacturaID"" = ff.""FacturaID""
  JOIN dbo.""Pago"" p ON p.""ID"" = fp.""PagoID"" JOIN dbo.""Transaccion"" x ON x.""ID"" = p.""TransaccionID"" WHERE t.""ID"" = " + ticket + @" AND x.""ID"" = " + trx);
        }
    }
}
