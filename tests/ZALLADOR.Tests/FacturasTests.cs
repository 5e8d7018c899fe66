/*
 * Exercises the invoice endpoints under Montaje against the live site shared through the Sitio
 * collection fixture, seeding rows with fixed IDs around 4901 in the constructor so every test
 * finds them. Each test sends forms or JSON through the Post and PostJson helpers, then checks
 * both the HTTP answer and the stored rows through SgbReservacionTests.Sql. Tests that change
 * seeded rows reset them first, because ON CONFLICT DO NOTHING leaves rows from earlier runs
 * untouched. DocumentoDigital first creates a document at the configured digital-invoicing service
 * through CrearDocumento, then reads it back and lists it through the site.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// Invoices: Montaje/Facturacion (the events of a user, reprint assignments, editing a ticket's nominal data),
    /// Montaje/Factura (marking an invoice printed) and Montaje/FacturaDigital (049_facturas.sql), over rows inserted
    /// here: a user of company 4901 and producer 4901, an event of each with a show, an event of another producer,
    /// an unprinted invoice with two tickets and a ticket's personalized datum.
    /// </summary>
    [Collection("Sitio")]
    public class FacturasTests
    {
        /// <summary>
        /// The fixture shared by the "Sitio" collection; its Http client and Url address every
        /// request in this class.
        /// </summary>
        readonly Sitio sitio;
        public FacturasTests(Sitio sitio)
        {
            this.sitio = sitio;
            // xUnit builds a new instance for each test, so this seed runs before every test.
            // Replication role replica skips triggers, and with them foreign-key checks, for this
            // session, so rows that refer to IDs not inserted here, such as producer 4999, can go
            // in. ON CONFLICT DO NOTHING makes reruns harmless. Funcion 4902 has producer 4999 but
            // company 4901, so it reaches the user only through EmpresaID; 4903 matches neither.
            SgbReservacionTests.Sql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Usuario"" (""ID"", ""StatusID"", ""AdministradorReportesIntranet"", ""Login"", ""EmpresaID"", ""ProductoraID"") VALUES (4901, 1, false, 'factura4901', 4901, 4901) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Evento"" (""ID"", ""StatusID"", ""Ano"", ""CategoriaID"", ""CensuraID"", ""GeneroID"", ""LastModified"", ""Nombre"", ""PrincipalElrodex"", ""Rating"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""esCancha"", ""esElroDex"", ""esTour"")
  VALUES (4901, 1, 2026, 1, 1, 1, now(), 'Zarzuela 4901', false, 0, true, true, false, false, false),
         (4902, 1, 2026, 1, 1, 1, now(), 'Acto 4902', false, 0, true, true, false, false, false),
         (4903, 1, 2026, 1, 1, 1, now(), 'Ajeno 4903', false, 0, true, true, false, false, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Funcion"" (""ID"", ""StatusID"", ""ProductoraID"", ""EmpresaID"", ""ComisionMaxima"", ""DistribucionID"", ""EventoID"", ""Fecha"", ""FechaFinVentaDisponibilidad"", ""Gratuito"", ""LastModified"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""PorcentajeImpuestoMunicipal"", ""CantidadMaximaEntradas"", ""Numero"")
  VALUES (4901, 1, 4901, NULL, 1, 1, 4901, '2030-03-01 20:00', '2030-03-01', false, now(), true, true, 0, 10, 1),
         (4902, 1, 4999, 4901, 1, 1, 4902, '2030-03-02 20:00', '2030-03-02', false, now(), true, true, 0, 10, 1),
         (4903, 1, 4999, NULL, 1, 1, 4903, '2030-03-03 20:00', '2030-03-03', false, now(), true, true, 0, 10, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Factura"" (""ID"", ""UsuarioID"", ""AplicaUSD"", ""Impresa"", ""MontoIGTFComision"", ""MontoIGTFTickets"", ""MontoIGTFTotalFactura"", ""MontoIVATotal"", ""MontoImpuestoMunicipal"", ""MontoTotal"", ""MontoTotalUSD"")
  VALUES (4901, 4901, false, false, 0, 0, 0, 0, 0, 200, 0) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FacturaFuncion"" (""ID"", ""Fecha"", ""Monto"", ""EsCortesia"", ""FuncionID"", ""StatusID"", ""FacturaID"") VALUES (4901, '2026-02-01 10:00', 200, false, 4901, 4, 4901) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Ticket"" (""ID"", ""FacturaFuncionID"", ""StatusID"", ""Acceso"", ""CantidadAccesos"", ""Comision"", ""ComisionIVA"", ""Correlativo"", ""FechaVenta"", ""MaximaCantidadAccesos"", ""MontoIVA"", ""MontoImpuestoMunicipal"", ""Precio"", ""TipoEntradaID"")
  VALUES (4901, 4901, 4, false, 0, 0, 0, 1, '2026-02-01 10:00', 1, 0, 0, 100, 1),
         (4902, 4901, 4, false, 0, 0, 0, 2, '2026-02-01 10:00', 1, 0, 0, 100, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TicketPersonalizado"" (""ID"", ""Dato"", ""Nombre"", ""PersonalizacionID"", ""ticketID"") VALUES (4901, 'Ana Rojas', 'Nombre', 1, 4901) ON CONFLICT DO NOTHING;");
        }

        /// <summary>
        /// Builds a form from alternating name and value arguments: Post(r, "a", "1", "b", "2")
        /// sends a=1&amp;b=2, and an odd last argument is dropped by the integer division.
        /// </summary>
        HttpResponseMessage Post(string ruta, params string[] campos)
        {
            var form = new FormUrlEncodedContent(Enumerable.Range(0, campos.Length / 2).Select(i => new KeyValuePair<string, string>(campos[2 * i], campos[2 * i + 1])));
            // .Result blocks until the response arrives; the status code is not checked here, so
            // each test asserts it itself.
            return sitio.Http.PostAsync(sitio.Url + "/Montaje/" + ruta, form).Result;
        }

        HttpResponseMessage PostJson(string ruta, string json)
        {
            // Sends the body as application/json, for endpoints that bind a JSON object rather
            // than form fields; like Post, it leaves status checks to the caller.
            return sitio.Http.PostAsync(sitio.Url + "/Montaje/" + ruta, new StringContent(json, Encoding.UTF8, "application/json")).Result;
        }

        [Fact]
        public void EventosDelUsuario()
        {
            // The events of the user's producer and of the user's company, by name; not another producer's.
            var eventos = JArray.Parse(sitio.Http.GetStringAsync(sitio.Url + "/Montaje/Facturacion/ObtenerEventos?usuarioID=4901").Result);
            // Comparing "ID:Nombre" strings checks IDs, names and order in a single assertion; the
            // array must hold exactly these two, so a third event fails the test.
            Assert.Equal(new[] { "4902:Acto 4902", "4901:Zarzuela 4901" }, eventos.Select(e => (int)e["ID"] + ":" + (string)e["Nombre"]).ToArray());
        }

        [Fact]
        public void AsignarReimpresion()
        {
            // The reimpression travels as JSON inside one form field named "reimpresion"; on
            // success the answer body is the new Reimpresion ID as plain text, parsed just below.
            var r = Post("Facturacion/AsignarReimpresionTickets", "reimpresion",
                "{\"AsignadoUsuarioID\":4901,\"UsuarioID\":4901,\"FacturaID\":4901,\"Observaciones\":\"Papel roto\",\"Fecha\":\"2026-02-03T10:00:00\",\"Tickets\":[{\"ID\":4901},{\"ID\":4902}]}");
            string json = r.Content.ReadAsStringAsync().Result;
            // The body is passed as the message, so a failing status shows the server's error
            // text.
            Assert.True(r.StatusCode == HttpStatusCode.OK, json);
            int id = int.Parse(json);
            Assert.True(id > 0);
            // string_agg ordered by TicketID folds the TicketReimpreso rows into one string, so
            // both tickets must be linked to the new Reimpresion for "4901,4902" to match.
            Assert.Equal("4901|Papel roto|4901,4902", SgbReservacionTests.Sql(@"SELECT r.""FacturaID"" || '|' || r.""Observaciones"" || '|' || string_agg(t.""TicketID""::text, ',' ORDER BY t.""TicketID"")
  FROM dbo.""Reimpresion"" r JOIN dbo.""TicketReimpreso"" t ON t.""ReimpresionID"" = r.""ID"" WHERE r.""ID"" = " + id + @" GROUP BY r.""FacturaID"", r.""Observaciones"""));

            // A ticket that is not there: the whole assignment is rolled back and 0 comes back.
            int antes = int.Parse(SgbReservacionTests.Sql(@"SELECT count(*) FROM dbo.""Reimpresion"""));
            // Ticket 4901 is listed twice in this request; the assertions below require the answer
            // "0" and an unchanged Reimpresion count.
            r = Post("Facturacion/AsignarReimpresionTickets", "reimpresion",
                "{\"AsignadoUsuarioID\":4901,\"UsuarioID\":4901,\"FacturaID\":4901,\"Fecha\":\"2026-02-03T10:00:00\",\"Tickets\":[{\"ID\":4901},{\"ID\":4901}]}");
            Assert.Equal("0", r.Content.ReadAsStringAsync().Result);
            // Comparing with the count taken before the call, rather than a fixed number, keeps
            // the check valid whatever earlier runs left in the table.
            Assert.Equal(antes, int.Parse(SgbReservacionTests.Sql(@"SELECT count(*) FROM dbo.""Reimpresion""")));
        }

        [Fact]
        public void EditarDatosNominales()
        {
            // Restores the datum and drops earlier history rows for this record, so the single-row
            // history query below matches on every run. TablaRegistrioID is the column's name as
            // it stands.
            SgbReservacionTests.Sql(@"UPDATE dbo.""TicketPersonalizado"" SET ""Dato"" = 'Ana Rojas' WHERE ""ID"" = 4901; DELETE FROM dbo.""HistorialDeCambios"" WHERE ""TablaRegistrioID"" = 4901 AND ""Tabla"" = 'TicketPersonalizado';");
            // The form field "Personalizacion" carries a JSON array of items; the answer echoes
            // the updated items as a JSON array.
            var r = Post("Facturacion/EditarDatosNominal", "Personalizacion", "[{\"ID\":4901,\"UsuarioID\":4901,\"TicketID\":4901,\"Dato\":\"Ana Pérez\"}]");
            string json = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, json);
            Assert.Equal("Ana Pérez", (string)JArray.Parse(json)[0]["Dato"]);
            // Checks the stored row as well as the echo, so an answer built only from the request
            // would not pass.
            Assert.Equal("Ana Pérez", SgbReservacionTests.Sql(@"SELECT ""Dato"" FROM dbo.""TicketPersonalizado"" WHERE ""ID"" = 4901"));
            // The change is kept in the history: field, old and new datum, by whom.
            Assert.Equal("Dato|Ana Rojas|Ana Pérez|4901", SgbReservacionTests.Sql(@"SELECT ""Campo"" || '|' || ""DatoAnterior"" || '|' || ""DatoNuevo"" || '|' || ""UsuarioID"" FROM dbo.""HistorialDeCambios"" WHERE ""Tabla"" = 'TicketPersonalizado' AND ""TablaRegistrioID"" = 4901"));

            // No data: a fault naming the parameter.
            r = Post("Facturacion/EditarDatosNominal", "otro", "x");
            // Without the "Personalizacion" field the endpoint answers 400 with a JSON body whose
            // Code is 2001, the same code InfoDocumentoSinStrongId expects for an empty strongId.
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            Assert.Equal(2001, (int)JObject.Parse(r.Content.ReadAsStringAsync().Result)["Code"]);
        }

        [Fact]
        public void MarcarImpresa()
        {
            // Clearing the three columns first means the later check proves this call wrote them.
            SgbReservacionTests.Sql(@"UPDATE dbo.""Factura"" SET ""Impresa"" = false, ""NumeroDocumento"" = NULL, ""Taquilla"" = NULL WHERE ""ID"" = 4901;");
            // The invoice ID goes in the query string, the document number and box office in the
            // JSON body; success answers with the bare JSON literal true.
            var r = PostJson("Factura/SetPrinted?id=4901", "{\"NumeroDocumento\":\"F-000123\",\"Taquilla\":\"T2\"}");
            string json = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, json);
            Assert.Equal("true", json);
            // PostgreSQL turns the boolean into the text "true" when concatenating, giving
            // "true|F-000123|T2".
            Assert.Equal("true|F-000123|T2", SgbReservacionTests.Sql(@"SELECT ""Impresa"" || '|' || ""NumeroDocumento"" || '|' || ""Taquilla"" FROM dbo.""Factura"" WHERE ""ID"" = 4901"));

            // Both fields are required; an invoice that is not there is not found.
            r = PostJson("Factura/SetPrinted?id=4901", "{\"NumeroDocumento\":\"F-000124\"}");
            // Missing Taquilla alone is enough for a 400 with "invalid_body" in the answer.
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            Assert.Contains("invalid_body", r.Content.ReadAsStringAsync().Result);
            // 4999999 is an ID the seed never creates, so the lookup answers 404 with
            // "factura_not_found".
            r = PostJson("Factura/SetPrinted?id=4999999", "{\"NumeroDocumento\":\"F-000124\",\"Taquilla\":\"T2\"}");
            Assert.Equal(HttpStatusCode.NotFound, r.StatusCode);
            Assert.Contains("factura_not_found", r.Content.ReadAsStringAsync().Result);
        }

        /// <summary>A document created and approved at the digital-invoicing stand-in (setting Url), as the site's invoicing does.</summary>
        string CrearDocumento(string nombre)
        {
            // Reads the service's base address from the appSettings key "Url" in the site's own
            // web.config with a regular expression, trimming any trailing slash so the paths
            // appended below have a single slash.
            string url = System.Text.RegularExpressions.Regex.Match(System.IO.File.ReadAllText(System.IO.Path.Combine(Sitio.Raiz, "ZALLADOR", "web.config")),
                "key=\"Url\" value=\"([^\"]*)\"").Groups[1].Value.TrimEnd('/');
            // The site's credentials: UserName, and the later "password" key of web.config (appSettings ignore case).
            var login = JObject.Parse(sitio.Http.PostAsync(url + "/user/login", new StringContent("{\"username\":\"zallador\",\"password\":\"\"}")).Result.Content.ReadAsStringAsync().Result);
            var pedido = new HttpRequestMessage(HttpMethod.Post, url + "/documents/createandapprove");
            // The login answer's accessToken becomes the bearer token; neither request's status is
            // checked, so a failure shows up later as a missing "result".
            pedido.Headers.Add("Authorization", "Bearer " + (string)login["accessToken"]);
            // Total 11.6 is TaxBase 10 plus TaxAmount 1.6; DocumentoDigital compares the total it
            // reads back through the site with 11.6.
            pedido.Content = new StringContent(new JObject {
                ["SerieStrongId"] = "A", ["DocumentType"] = "FA", ["Name"] = nombre, ["FiscalRegistry"] = "V12345678",
                ["TaxBase"] = 10m, ["TaxAmount"] = 1.6m, ["Total"] = 11.6m, ["EmissionDateAndTime"] = System.DateTime.UtcNow,
                ["Details"] = new JArray(new JObject { ["Description"] = "Comisión", ["Quantity"] = 1, ["Amount"] = 10m, ["OperationCode"] = 4901 }) }.ToString());
            // The "result" field of the answer is taken as the new document's strongId.
            return (string)JObject.Parse(sitio.Http.SendAsync(pedido).Result.Content.ReadAsStringAsync().Result)["result"];
        }

        [Fact]
        public void DocumentoDigital()
        {
            // Each run creates its own document, so its strongId and number are not shared with
            // earlier runs.
            string strongId = CrearDocumento("Cliente 4901");
            var info = JObject.Parse(sitio.Http.GetStringAsync(sitio.Url + "/Montaje/FacturaDigital/Infodocumento?strongId=" + strongId).Result);
            Assert.Equal(strongId, (string)info["result"]["strongId"]);
            Assert.Equal("Cliente 4901", (string)info["result"]["name"]);
            Assert.Equal(11.6m, (decimal)info["result"]["total"]);
            // The number is kept to compare with what actualizarUnidigital writes into the
            // transaction below.
            int numero = (int)info["result"]["number"];

            // A window from one hour before to one hour after now, in UTC, brackets the document
            // just created; the spaces and colons are URL-encoded below.
            var desde = System.DateTime.UtcNow.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss");
            var hasta = System.DateTime.UtcNow.AddHours(1).ToString("yyyy-MM-dd HH:mm:ss");
            // documentList takes its filters in the query string with an empty POST body; only
            // page 1 is read, so the new document must appear on it.
            var r = sitio.Http.PostAsync(sitio.Url + "/Montaje/FacturaDigital/documentList?page=1&fechaIni=" + WebUtility.UrlEncode(desde) + "&fechaFin=" + WebUtility.UrlEncode(hasta), new StringContent("")).Result;
            var lista = JObject.Parse(r.Content.ReadAsStringAsync().Result);
            Assert.Contains(strongId, lista["result"]["data"].Select(d => (string)d["strongId"]));

            // The digital invoice's number reaches the successful transaction of that strongId.
            SgbReservacionTests.Sql(@"DELETE FROM dbo.""TransaccionFacturaDigital"" WHERE ""FacturaID"" = 4901;
INSERT INTO dbo.""TransaccionFacturaDigital"" (""Exitoso"", ""StrongId"", ""FacturaID"", ""MontoFacturaBase"", ""MontoFacturaIGTF"", ""FechaCreacion"", ""TipoTransaccion"")
  VALUES (true, '" + strongId + @"', 4901, 10, 11.6, '2026-02-01 10:00', 'FA'), (false, '" + strongId + @"', 4901, 10, 11.6, '2026-02-01 10:00', 'FA');");
            // actualizarUnidigital takes no input and answers true.
            r = sitio.Http.PostAsync(sitio.Url + "/Montaje/FacturaDigital/actualizarUnidigital", new StringContent("")).Result;
            Assert.Equal("true", r.Content.ReadAsStringAsync().Result);
            // Ordering by Exitoso descending puts the successful row first; "t:<number>,f:" means
            // only the successful row received the document number, while the failed one kept a
            // null FacturaUnidigitalID, shown empty by coalesce.
            Assert.Equal("t:" + numero + ",f:", SgbReservacionTests.Sql(@"SELECT string_agg(CASE WHEN ""Exitoso"" THEN 't' ELSE 'f' END || ':' || coalesce(""FacturaUnidigitalID""::text, ''), ',' ORDER BY ""Exitoso"" DESC) FROM dbo.""TransaccionFacturaDigital"" WHERE ""FacturaID"" = 4901"));
        }

        [Fact]
        public void InfoDocumentoSinStrongId()
        {
            // An empty strongId is refused with 400 and Code 2001.
            var r = sitio.Http.GetAsync(sitio.Url + "/Montaje/FacturaDigital/Infodocumento?strongId=").Result;
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            Assert.Equal(2001, (int)JObject.Parse(r.Content.ReadAsStringAsync().Result)["Code"]);
        }
    }
}
