/*
 * Drives the seat-map pages over HTTP the way a browser would, against one seeded show (function
 * 35001). Its numbered Platea section has seats A1 to A3, and its General section is sold by
 * quantity. Each test opens a page with a form post through Abrir, which starts the server-side
 * session. It then calls that page's JSON methods through Metodo on the same HttpClient, so the
 * session cookie carries state between calls. Results are checked through the pages' answers and
 * directly in the database with SgbReservacionTests.Sql. Seed rows persist between tests, so tests
 * either release what they reserve or compare against a count read first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// The seat-map pages (Pages/*.aspx) as a buyer's browser drives them: the page posted with its
    /// form fields, then its page methods (POST Page.aspx/Method, JSON) in the same session.
    /// </summary>
    [Collection("Sitio")]
    public class PaginasMapasTests
    {
        /// <summary>
        /// The site fixture shared by the "Sitio" collection. xUnit runs one collection's tests one
        /// at a time, so these tests do not race each other over the same seats and quantities.
        /// </summary>
        readonly Sitio sitio;
        public PaginasMapasTests(Sitio sitio)
        {
            this.sitio = sitio;
            // xUnit builds a new instance for every test, so this seed runs before each one. ON
            // CONFLICT DO NOTHING makes the repeats harmless, but it also leaves counts such as
            // Disponibilidad's CantidadDisponible as earlier tests left them. The replica role
            // turns off triggers, and with them foreign-key checks, for this session, so rows can
            // refer to IDs this seed does not insert. Function 35001 allows at most 3 tickets.
            // Commission 35001 is a fixed 5, and 35002 is 10 percent.
            SgbReservacionTests.Sql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Comision"" (""ID"", ""Valor"", ""EsPorcentual"") VALUES (35001, 5, false), (35002, 10, true) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Evento"" (""ID"", ""StatusID"", ""Ano"", ""CategoriaID"", ""CensuraID"", ""GeneroID"", ""LastModified"", ""PrincipalElrodex"", ""Rating"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""esCancha"", ""esElroDex"", ""esTour"", ""Nombre"")
  VALUES (35001, 1, 2030, 1, 1, 1, now(), false, 0, true, true, false, false, false, 'Concierto') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Funcion"" (""ID"", ""StatusID"", ""ProductoraID"", ""ComisionMaxima"", ""DistribucionID"", ""EventoID"", ""Fecha"", ""FechaFinVentaCanales"", ""FechaFinVentaDisponibilidad"", ""Gratuito"", ""LastModified"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""PorcentajeImpuestoMunicipal"", ""CantidadMaximaEntradas"", ""CantidadMaximaEntradasTaquilla"", ""Numero"")
  VALUES (35001, 1, 1, 1, 35001, 35001, now() + interval '30 days', now() + interval '29 days', now() + interval '29 days', false, now(), true, true, 0, 3, 3, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Zona"" (""ID"", ""StatusID"", ""DistribucionID"", ""Nombre"", ""Orden"", ""Peso"", ""ZonaWebID"") VALUES (35001, 1, 35001, 'Platea', 1, 1, 1), (35002, 1, 35001, 'General', 2, 1, 2) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Seccion"" (""ID"", ""StatusID"", ""Capacidad"", ""MostrarInvertido"", ""Nombre"", ""Peso"", ""ZonaID"", ""LastModified"") VALUES (35001, 1, 3, false, 'Platea', 1, 35001, now()), (35002, 1, 9, false, 'General', 1, 35002, now()) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Puesto"" (""ID"", ""Fila"", ""Numero"", ""Peso"", ""Color"", ""SeccionID"", ""StatusID"", ""IDPuestoWeb"", ""Ponderacion"", ""Numeracion"")
  VALUES (35001, 'A', '1', 1, '000000', 35001, 1, 'A1', 1, 1), (35002, 'A', '2', 1, '000000', 35001, 1, 'A2', 1, 2), (35003, 'A', '3', 1, '000000', 35001, 1, 'A3', 1, 3) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Disponibilidad"" (""ID"", ""Nombre"", ""CantidadDisponible"", ""CantidadAsignada"", ""InicioFechaVenta"", ""FinFechaVenta"", ""SeccionID"", ""FuncionID"", ""CantidadParaDescuento"")
  VALUES (35001, 'Preventa', 3, 3, date_trunc('second', timezone('UTC', now())) - interval '1 day', date_trunc('second', timezone('UTC', now())) + interval '20 days', 35001, 35001, 0),
         (35002, 'Preventa', 9, 9, date_trunc('second', timezone('UTC', now())) - interval '1 day', date_trunc('second', timezone('UTC', now())) + interval '20 days', 35002, 35001, 0) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Etapa"" (""ID"", ""InicioFechaVenta"", ""FinFechaVenta"", ""Nombre"", ""CantidadMaxima"", ""Numeracion"", ""DisponibilidadID"", ""Hereda"")
  VALUES (35001, now() - interval '1 day', now() + interval '20 days', 'Preventa', 3, 1, 35001, false), (35002, now() - interval '1 day', now() + interval '20 days', 'Preventa', 9, 1, 35002, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TipoEntrada"" (""ID"", ""StatusID"", ""EtapaID"", ""ComisionID"", ""CantidadCuponeras"", ""ComisionWebID"", ""EsCortesia"", ""EsEspecial"", ""Estandard"", ""ExcentoIVA"", ""FechaInicioVenta"", ""FormatoBoletoID"", ""ImprimirPorFiscal"", ""Nombre"", ""Precio"", ""PrecioDolares"", ""VentaCuponera"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""AjustarPrecioAutomatico"")
  VALUES (35001, 1, 35001, 35001, 0, 35002, false, false, true, false, now() - interval '1 day', 1, false, 'Platea', 100, 0, false, true, true, false),
         (35002, 1, 35002, 35001, 0, 35002, false, false, true, false, now() - interval '1 day', 1, false, 'General', 50, 0, false, true, true, false),
         (35003, 1, 35001, 35001, 0, 35002, false, false, false, false, now() - interval '1 day', 1, false, 'Platea VIP', 150, 0, false, true, true, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TimeZone"" (""ID"", ""Nombre"", ""Tiempo"") VALUES ('TZ35001', 'America/Caracas', '-04:00') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""GrupoSuscripcion"" (""ID"", ""ProductorID"", ""Nombre"", ""DescripcionIngles"", ""CategoriaID"", ""DescripcionEspañol"", ""TituloIngles"", ""TituloEspañol"", ""StatusID"") VALUES (35001, 1, 'Abono', 'Pass', 1, 'Abono', 'Pass', 'Abono', 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""suscripcion"" (""ID"", ""GrupoSuscripcionID"", ""StatusID"", ""ComisionID"", ""TimeZoneID"", ""CantidadTicketsDescuento"", ""CantidadTicketsPorSuscripcion"", ""CantidadVendida"", ""ComisionWebID"", ""FechaFinVenta"", ""FechaInicioVenta"", ""MaximoPortalWeb"", ""MontoOriginal"", ""Nombre"", ""PrecioBase"")
  VALUES (35001, 35001, 1, 35001, 'TZ35001', 0, 4, 0, 35002, date_trunc('second', now()) + interval '20 days', date_trunc('second', now()) - interval '1 day', 2, 400, 'Temporada', 300) ON CONFLICT DO NOTHING;");
        }

        /// <summary>A browser of its own: its own session cookie.</summary>
        static HttpClient Navegador() => new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });

        /// <summary>
        /// Opens a page the way its form would, which also starts the session that later Metodo
        /// calls on the same navegador rely on.
        /// </summary>
        string Abrir(HttpClient navegador, string pagina, params string[] campos)
        {
            // campos alternates names and values, so ("FunctionID","35001","CulturePage","en-US")
            // gives two fields. With an odd count, the integer division drops the last name.
            var form = new FormUrlEncodedContent(Enumerable.Range(0, campos.Length / 2).Select(i => new KeyValuePair<string, string>(campos[2 * i], campos[2 * i + 1])));
            HttpResponseMessage r = navegador.PostAsync(sitio.Url + "/Pages/" + pagina + ".aspx", form).Result;
            string html = r.Content.ReadAsStringAsync().Result;
            // The body goes into the failure message, so a server error page shows in the test
            // output.
            Assert.True(r.StatusCode == HttpStatusCode.OK, pagina + ": " + html);
            // Decoding turns entity-escaped quotes in hidden fields back into plain quotes, which
            // the Contains checks and the hdtiposEntrada regex expect.
            return WebUtility.HtmlDecode(html);
        }

        /// <summary>A page method's answer (the "d" of ASP.NET AJAX); a string answer that is JSON, parsed.</summary>
        JToken Metodo(HttpClient navegador, string pagina, string metodo, string json)
        {
            // Page methods are reached at Page.aspx/Method with a JSON body, and the answer is
            // read in the same session as the page.
            HttpResponseMessage r = navegador.PostAsync(sitio.Url + "/Pages/" + pagina + ".aspx/" + metodo, new StringContent(json, Encoding.UTF8, "application/json")).Result;
            string cuerpo = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, metodo + ": " + cuerpo);
            JToken d = JObject.Parse(cuerpo)["d"];
            // Some methods return their result already serialized as a string, so it is parsed
            // again as an object; arrays and numbers come back as they are.
            return d.Type == JTokenType.String ? JObject.Parse((string)d) : d;
        }

        /// <summary>
        /// Builds ReservarPuesto's arguments for a quantity sale: libreAsignacion true, no row or
        /// seat, and parallel semicolon lists. For example, ("General;Platea", "35002;35001",
        /// "3;1") asks for 3 General and 1 Platea. The zone name is reused as the section name,
        /// which matches the seed, where each zone has one section of the same name.
        /// </summary>
        static string PorCantidad(string zona, string seccionID, string cantidades) =>
            "{\"tipoEntradaId\":\"0\",\"zonaNombres\":\"" + zona + "\",\"seccionNombres\":\"" + zona + "\",\"fila\":\"\",\"numeros\":\"" + cantidades
            + "\",\"puestoId\":\"0\",\"funcionId\":35001,\"libreAsignacion\":\"true\",\"eliminar\":\"false\",\"previous\":0,\"sectionIds\":\"" + seccionID
            + "\",\"zoneIds\":\"\",\"istaquilla\":false,\"hdblt\":\"\",\"hdsrID\":\"s1\",\"culture\":\"en-US\"}";

        /// <summary>Seats of row A of section Platea, by number, in one call of the venue pages' ReservarPuesto.</summary>
        static string Puestos(params string[] numeros)
        {
            // Repeats one value per seat so the name and ID lists line up with numeros.
            // Puestos("1","2") gives "Platea;Platea", "35001;35001" and numeros "1;2", with
            // puestoId A1 taken from the first seat.
            string Cada(string valor) => string.Join(";", numeros.Select(n => valor));
            return "{\"tipoEntradaId\":-1,\"zonaNombres\":\"" + Cada("Platea") + "\",\"seccionNombres\":\"" + Cada("Platea") + "\",\"fila\":\"A\",\"numeros\":\"" + string.Join(";", numeros)
                + "\",\"puestoId\":\"A" + numeros[0] + "\",\"funcionId\":35001,\"libreAsignacion\":\"false\",\"eliminar\":\"false\",\"previous\":0,\"sectionIds\":\"" + Cada("35001")
                + "\",\"zoneIds\":\"" + Cada("35001") + "\",\"istaquilla\":false,\"etapaId\":null}";
        }

        [Fact]
        public void FrameWebSeatsMuestraLaFuncionYReservaPorCantidadEnLaSesion()
        {
            var b = Navegador();
            // The form fields choose the show, the currency symbol used in prices and the culture
            // the session keeps.
            string html = Abrir(b, "FrameWebSeats", "FunctionID", "35001", "CurrencySimbol", "$", "CulturePage", "en-US");
            // The ticket types of the show, as JSON in the hidden field hdtiposEntrada.
            var tipos = JObject.Parse(Regex.Match(html, "id=\"hdtiposEntrada\" type=\"hidden\" value=\"(.*?)\" />", RegexOptions.Singleline).Groups[1].Value)["TiposEntrada"];
            // General's type is priced 50 in the seed and is shown with the posted symbol as "$
            // 50.00".
            Assert.Equal("$ 50.00", (string)tipos.Single(t => (string)t["Zona"] == "General")["Precio"]);
            Assert.Equal("General", (string)Metodo(b, "FrameWebSeats", "GetSections", "{\"id\":\"35002\"}").Single()["Nombre"]);
            // Read before reserving because earlier tests may already have changed the count; the
            // last check compares against this value.
            int libres = (int)Metodo(b, "FrameWebSeats", "GetFreeSeats", "{\"functionid\":\"35001\",\"sectionid\":\"35002\"}");
            // The running total lives in the session that the page opened (with its culture).
            Metodo(b, "FrameWebSeats", "SumRow", "{\"precio\":\"50.00\",\"qty\":\"1\",\"currency\":\"$\",\"lastvalue\":\"0\",\"hdsrID\":\"s1\"}");
            // The second call, for two tickets at 50.00, gives a total of 100.00.
            Assert.Equal("100.00", (string)Metodo(b, "FrameWebSeats", "SumRow", "{\"precio\":\"50.00\",\"qty\":\"2\",\"currency\":\"$\",\"lastvalue\":\"1\",\"hdsrID\":\"s1\"}")["Total"]);

            // The boletosid returned here is what FinishProcess takes as hdsrID to list the
            // reserved tickets.
            var r = Metodo(b, "FrameWebSeats", "ReservarPuesto", PorCantidad("General", "35002", "2"));
            Assert.Equal("", (string)r["error"]);
            var boletos = Metodo(b, "FrameWebSeats", "FinishProcess", "{\"hdsrID\":\"" + (string)r["boletosid"] + "\"}");
            Assert.Equal(new[] { 50m, 50m }, boletos.Select(x => (decimal)x["PrecioBase"]));
            // 5 per ticket matches commission 35001, a fixed amount, whereas mapasWep charges the
            // 10 percent of the web commission.
            Assert.Equal(new[] { 5m, 5m }, boletos.Select(x => (decimal)x["Comision"]));
            // The two reserved tickets come off the section's free count.
            Assert.Equal(libres - 2, (int)Metodo(b, "FrameWebSeats", "GetFreeSeats", "{\"functionid\":\"35001\",\"sectionid\":\"35002\"}"));
        }

        [Fact]
        public void MasPuestosDeLosQuePermiteLaFuncionDanSuMensaje()
        {
            var b = Navegador();
            foreach (string pagina in new[] { "FrameWebSeats", "FrameWebSeatsGroup" })
            {
                // Three General plus one Platea makes 4 tickets, over the 3 that function 35001
                // allows, even though each section alone has room.
                var r = Metodo(b, pagina, "ReservarPuesto", PorCantidad("General;Platea", "35002;35001", "3;1"));
                Assert.Equal("Ha superado la cantidad máxima de puestos permitida para esta función.", (string)r["error"]);
                // The refusal hands back no ticket id, so nothing was reserved.
                Assert.Null(r["boletosid"]);
            }
        }

        [Fact]
        public void MapasWepReservaDosPuestosYOtraSesionNoTomaUnoDeEllos()
        {
            var b = Navegador();
            Abrir(b, "mapasWep", "FunctionID", "35001");
            var r = Metodo(b, "mapasWep", "ReservarPuesto", Puestos("1", "2"));
            Assert.Equal("", (string)r["error"]);
            // With an empty hdblt, FinishProcess lists the tickets this session holds, here A1
            // then A2.
            var boletos = Metodo(b, "mapasWep", "FinishProcess", "{\"hdblt\":\"\"}");
            Assert.Equal(new[] { "A1", "A2" }, boletos.Select(x => (string)x["PuestoWebID"]));
            Assert.Equal(new[] { 10m, 10m }, boletos.Select(x => (decimal)x["Comision"])); // the web commission: 10 % of 100

            // Seat A1 is taken: another buyer's session is refused it, as the page refuses a seat another holds.
            r = Metodo(Navegador(), "mapasWep", "ReservarPuesto", Puestos("1"));
            Assert.Equal("No se pudo realizar la reservación. Por favor intente de nuevo.", (string)r["error"]);
            // Exactly one ticket row for seat 35001 (A1) shows that the second session created
            // none.
            Assert.Equal("1", SgbReservacionTests.Sql("SELECT count(*) FROM dbo.\"Ticket\" WHERE \"PuestoID\" = 35001"));

            // Opening the page again, even without the show's field, gives the session's seats back.
            Abrir(b, "mapasWep");
            // Both seats are free again, which also leaves A1 and A2 available to later tests.
            Assert.Equal("0", SgbReservacionTests.Sql("SELECT count(*) FROM dbo.\"Ticket\" WHERE \"PuestoID\" IN (35001, 35002)"));
        }

        [Fact]
        public void FrameWebDisponibleTomaLosTicketsDeLaSesionYLosActualiza()
        {
            // The tickets come reserved from elsewhere (a buy button), not from this session.
            var r = Metodo(Navegador(), "mapasWep", "ReservarPuesto", Puestos("3"));
            // A fresh browser that never reserved anything, so it holds the ticket only through
            // SetSessionsTickets.
            var b = Navegador();
            string ticket = (string)r["boletosid"];
            // The page must list "Platea VIP" among its types, since the ticket is switched to
            // that type (35003) below.
            Assert.Contains("\"Nombre\": \"Platea VIP\"", Abrir(b, "FrameWebDisponible", "FunctionID", "35001", "MapId", "1", "UserID", "1", "QtyMax", "3", "Culture", "en-US", "CurrencySimbol", "$"));
            // Returns true once the ticket id has been put into this session for function 35001.
            Assert.True((bool)Metodo(b, "FrameWebDisponible", "SetSessionsTickets", "{\"tickets\":\"" + ticket + "\",\"functionid\":\"35001\"}"));

            // previous names the type the ticket has now (35001, Platea) and tipoEntradaId the one
            // wanted (35003, Platea VIP); eliminar "true" cancels the ticket instead.
            string Actualizar(string eliminar) => "{\"tipoEntradaId\":35003,\"ticketid\":\"" + ticket + "\",\"funcionId\":35001,\"eliminar\":\"" + eliminar + "\",\"previous\":35001}";
            r = Metodo(b, "FrameWebDisponible", "ActualizarTickets", Actualizar("false"));
            Assert.Equal(ticket, (string)r["boletosid"]);
            // The row now carries type 35003, its price of 150 and a commission of 15, which is 10
            // percent of 150, as commission 35002 gives.
            Assert.Equal("35003|150.00|15.00", SgbReservacionTests.Sql("SELECT \"TipoEntradaID\" || '|' || \"Precio\" || '|' || \"Comision\" FROM dbo.\"Ticket\" WHERE \"ID\" = " + ticket));
            // The session keeps the updated ticket: deleting it next cancels the reservation.
            Assert.Equal("", (string)Metodo(b, "FrameWebDisponible", "ActualizarTickets", Actualizar("true"))["error"]);
            // The ticket row is gone, which frees seat A3 for other tests.
            Assert.Equal("0", SgbReservacionTests.Sql("SELECT count(*) FROM dbo.\"Ticket\" WHERE \"ID\" = " + ticket));
        }

        [Fact]
        public void FrameWebDisponibleDevuelveElLugarDeUnTicketSinPuesto()
        {
            // A general-admission ticket reserved by quantity elsewhere, then cancelled in FrameWebDisponible's session.
            string disponible = "SELECT \"CantidadDisponible\" FROM dbo.\"Disponibilidad\" WHERE \"ID\" = 35002";
            // Read first because the seed does not reset this count between tests; the last check
            // expects it back at this value.
            string antes = SgbReservacionTests.Sql(disponible);
            // Reserved in a throwaway browser, so b knows the ticket only through
            // SetSessionsTickets.
            string ticket = (string)Metodo(Navegador(), "FrameWebSeats", "ReservarPuesto", PorCantidad("General", "35002", "1"))["boletosid"];
            var b = Navegador();
            Assert.True((bool)Metodo(b, "FrameWebDisponible", "SetSessionsTickets", "{\"tickets\":\"" + ticket + "\",\"functionid\":\"35001\"}"));
            var r = Metodo(b, "FrameWebDisponible", "ActualizarTickets", "{\"tipoEntradaId\":35002,\"ticketid\":\"" + ticket + "\",\"funcionId\":35001,\"eliminar\":\"true\",\"previous\":35002}");
            Assert.Equal("", (string)r["error"]);
            // Joining both values checks in one assertion that the ticket row is gone and that the
            // free quantity is back where it was.
            Assert.Equal("0|" + antes, SgbReservacionTests.Sql("SELECT count(*) FROM dbo.\"Ticket\" WHERE \"ID\" = " + ticket) + "|" + SgbReservacionTests.Sql(disponible));
        }

        [Fact]
        public void LosMarcosYLasPaginasDeRecintosAbren()
        {
            var b = Navegador();
            // Both frame pages must show Platea as a zone in their decoded HTML; the extra fields
            // cover what either page reads.
            foreach (string pagina in new[] { "FrameMapasWeb", "FrameWebSeatsGroup" })
                Assert.Contains("\"Zona\": \"Platea\"", Abrir(b, pagina, "FunctionID", "35001", "CurrencySimbol", "$", "CulturePage", "en-US", "ConfiguracionISO", "USD", "MapId", "1", "UserID", "1"));
            // These pages only have to answer 200 for the show; their content is not checked.
            foreach (string pagina in new[] { "mapasWep2", "mapasWepTemp", "Colony", "Selvotor", "valvivelCenter", "SeatingChart", "FrameWebHtml", "FrameElrodex" })
                Abrir(b, pagina, "FunctionID", "35001");
        }

        [Fact]
        public void FrameWebSeatsSuscriptionReservaElAbonoHastaSuMaximo()
        {
            var b = Navegador();
            // The subscription's MaximoPortalWeb of 2 reaches the page as the hidden field
            // cantidadMaxima.
            Assert.Contains("id=\"cantidadMaxima\" type=\"hidden\" value=\"2\"", Abrir(b, "FrameWebSeatsSuscription", "SuscriptionID", "35001", "CurrencySimbol", "$", "CulturePage", "en-US"));
            var r = Metodo(b, "FrameWebSeatsSuscription", "Reservar", "{\"suscriptionid\":\"35001\",\"qtysuscription\":2}");
            Assert.Equal("", (string)r["error"]);
            // The reservation's boletosid goes in as hdblt to list the two passes.
            var abonos = Metodo(b, "FrameWebSeatsSuscription", "FinishProcess", "{\"hdblt\":\"" + (string)r["boletosid"] + "\"}");
            // Each pass is priced at PrecioBase 300, not at MontoOriginal 400.
            Assert.Equal(new[] { 300m, 300m }, abonos.Select(x => (decimal)x["Precio"]));
            // 30 per pass is 10 percent of 300, from the subscription's web commission 35002.
            Assert.Equal(new[] { 30m, 30m }, abonos.Select(x => (decimal)x["Comision"]));
            // Asking for 3 goes over the maximum of 2, and the refusal uses the same text as the
            // function's limit.
            Assert.Equal("Ha superado la cantidad máxima de puestos permitida para esta función.",
                (string)Metodo(b, "FrameWebSeatsSuscription", "Reservar", "{\"suscriptionid\":\"35001\",\"qtysuscription\":3}")["error"]);
        }
    }
}
