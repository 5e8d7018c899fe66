/*
 * Drives the Montaje/Evento HTTP operations end to end against a running site and checks their
 * effects both in the JSON answers and directly in the database through EsquemaTests.Psql. Each
 * test either creates events through Agregar and reads them back, or seeds rows with SQL and then
 * calls the read operations that filter, page and join them. The constructor seeds shared
 * reference rows before every test, and the Post and Get helpers build the operation URL from the
 * Sitio's base address and block on the HTTP call. Tests rely on the seeded IDs 9401 and 9402 and
 * on event names made unique with a fresh GUID fragment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>Montaje/Evento over HTTP: an event added, read back, updated and looked up as its clients do.</summary>
    [Collection("Sitio")]
    public class EventosTests
    {
        /// <summary>
        /// The shared site fixture; its HttpClient and base URL serve every request in the class.
        /// </summary>
        readonly Sitio sitio;
        /// <summary>
        /// xUnit builds a new instance for each test, so this seeding runs before every one; ON
        /// CONFLICT DO NOTHING lets the second and later runs pass over rows already there instead
        /// of failing on duplicate keys.
        /// </summary>
        public EventosTests(Sitio sitio)
        {
            this.sitio = sitio;
            // A category, rating, genre, two performers, a user for the change history, a venue city
            // (9401) and its time zone. Foreign keys to the rest are not checked here.
            EsquemaTests.Psql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Categoria"" (""ID"", ""StatusID"", ""Nombre"", ""NombreIngles"") VALUES (9401, 1, 'Teatro', 'Theater') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Censura"" VALUES (9401, 'Todo espectador', 'All ages') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Genero"" VALUES (9401, 'Comedia', 'Comedy') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Talento"" VALUES (9401, 'Ana'), (9402, 'Luis') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Usuario"" (""ID"", ""StatusID"", ""AdministradorReportesIntranet"", ""Login"") VALUES (9401, 1, false, 'eventos9401') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TimeZone"" VALUES ('SCL9401', 'America/Santiago', '-03:00', NULL) ON CONFLICT DO NOTHING;");
        }

        /// <summary>
        /// Sends a form POST to the named operation, pairing the arguments as name, value, name,
        /// value. The pair count is campos.Length / 2 in integer division, so Post("Agregar",
        /// "evento", json) sends the single field evento=json, and with an odd count the last
        /// argument is dropped. The response is returned whatever its status, so callers check it
        /// themselves.
        /// </summary>
        HttpResponseMessage Post(string operacion, params string[] campos)
        {
            var form = new FormUrlEncodedContent(Enumerable.Range(0, campos.Length / 2).Select(i => new KeyValuePair<string, string>(campos[2 * i], campos[2 * i + 1])));
            // .Result blocks until the response arrives, which keeps each step of a test in order.
            return sitio.Http.PostAsync(sitio.Url + "/Montaje/Evento/" + operacion, form).Result;
        }

        /// <summary>
        /// Returns the body as text; GetStringAsync throws on a non-success status, so a failing
        /// read fails the test with an exception rather than an assertion.
        /// </summary>
        string Get(string operacion) => sitio.Http.GetStringAsync(sitio.Url + "/Montaje/Evento/" + operacion).Result;

        /// <summary>
        /// Builds the JSON carried in the evento form field by plain concatenation: nombre goes
        /// between quotes as given, so it must hold no character JSON would need escaped. Category,
        /// rating, genre and user all point at the 9401 rows the constructor seeds, and Talento
        /// holds one performer. ID 0 is passed when adding and the stored ID when updating.
        /// </summary>
        static string Evento(int id, string nombre, int ano, int talento) =>
            "{\"ID\":" + id + ",\"Nombre\":\"" + nombre + "\",\"Subtitulo\":\"Sub\",\"Year\":" + ano + ",\"CategoriaID\":9401,\"CensuraID\":9401,\"GeneroID\":9401,\"StatusID\":1,"
            + "\"Descripcion\":\"Una obra\",\"DescripcionIngles\":\"A play\",\"VentaPorCanales\":true,\"VentaPorTaquilla\":true,\"URL\":\"obra\",\"UsuarioID\":9401,\"Talento\":[{\"ID\":" + talento + "}]}";

        /// <summary>
        /// Takes one event through its whole life: Agregar returns its ID, ObtenerEvento and
        /// Detalles read it before and after Actualizar, then the change history, the English skin
        /// and the filtered paging are checked.
        /// </summary>
        [Fact]
        public void AgregarObtenerActualizarYBuscar()
        {
            // Eight hex characters of a new GUID make the name unique, so the name filter later
            // finds only this test's event even when earlier runs left events in the database.
            string n = "Obra" + Guid.NewGuid().ToString("N").Substring(0, 8);
            HttpResponseMessage r = Post("Agregar", "evento", Evento(0, n, 2026, 9401));
            string cuerpo = r.Content.ReadAsStringAsync().Result;
            // The body is the failure message, so a server error shows its own text.
            Assert.True(r.StatusCode == HttpStatusCode.OK, cuerpo);
            // Agregar answers with the new event's ID as plain text.
            int id = int.Parse(cuerpo);

            var leido = JObject.Parse(Get("ObtenerEvento?ID=" + id));
            Assert.Equal(n, (string)leido["Nombre"]);
            // Category and performers come back as nested objects resolved from the IDs sent:
            // CategoriaID 9401 reads as the seeded Teatro and Talento 9401 as Ana.
            Assert.Equal("Teatro", (string)leido["Categoria"]["Nombre"]);
            Assert.Equal("Ana", (string)Assert.Single((JArray)leido["Talento"])["Nombre"]);

            // The update adds a trailing b to the name, moves the year from 2026 to 2027 and swaps
            // performer 9401 for 9402; Actualizar answers the literal text true.
            Assert.Equal("true", Post("Actualizar", "evento", Evento(id, n + "b", 2027, 9402)).Content.ReadAsStringAsync().Result);
            var detalle = JObject.Parse(Get("Detalles?ID=" + id));
            Assert.Equal(n + "b", (string)detalle["Nombre"]);
            Assert.Equal(2027, (int)detalle["Year"]);
            // Assert.Single shows the performer list was replaced, not appended to: Ana is gone
            // and only Luis remains.
            Assert.Equal("Luis", (string)Assert.Single((JArray)detalle["Talento"])["Nombre"]);
            // Actualizar writes each changed field in the change history, under the user that sent it.
            var historia = EsquemaTests.Psql("SELECT \"Campo\" || '|' || \"DatoAnterior\" || '|' || \"DatoNuevo\" FROM dbo.\"HistorialDeCambios\" WHERE \"Tabla\" = 'Evento' AND \"TablaRegistrioID\" = " + id + " AND \"UsuarioID\" = 9401 ORDER BY 1");
            // The history names the year field AÑO rather than the JSON key Year; each row reads
            // Campo|DatoAnterior|DatoNuevo, so this line pins old 2026 and new 2027.
            Assert.Contains("AÑO|2026|2027", historia);
            Assert.Contains("Nombre|" + n + "|" + n + "b", historia);

            // DetallesSkin reads sp_ObtenerEventoPorID in the language asked.
            var skin = JObject.Parse(Get("DetallesSkin?ID=" + id + "&Idioma=en"));
            // With Idioma=en the English columns are chosen: the category's NombreIngles Theater
            // and the DescripcionIngles A play.
            Assert.Equal("Theater", (string)skin["CategoriaNombre"]);
            Assert.Equal("A play", (string)skin["Descripcion"]);
            // TalentoNombre is a flat field here rather than the Talento list, and it already
            // shows the updated performer.
            Assert.Equal("Luis", (string)skin["TalentoNombre"]);

            // ObtenerFiltroSGBLight pages the events that sp_BuscarEventosFiltrosSGBLight finds and that are held in a city
            // (here two, in the United States and Mexico, which ObtenerEuropa leaves out).
            EsquemaTests.Psql("INSERT INTO dbo.\"EventoCiudad\" VALUES (" + id + ", 'Miami', 'USA', 9402, 106, 1), (" + id + ", 'Monterrey', 'Mexico', 9403, 107, 1);");
            // The search narrows by the unique name and status 1, with id, empresa and productora
            // sent as 0.
            var pagina = JObject.Parse(Get("ObtenerFiltroSGBLight?cantidad=10&pagina=1&id=0&nombre=" + n + "&status=1&empresa=0&productora=0"));
            // The event is stored with two cities yet appears once in the page.
            Assert.Equal(id, (int)Assert.Single((JArray)pagina["Eventos"])["ID"]);
            // One matching event at ten a page gives a single page.
            Assert.Equal(1, (int)pagina["CantidadPaginas"]);
            // Pages count events, not their cities: one event a page leaves page 2 empty.
            Assert.Empty((JArray)JObject.Parse(Get("ObtenerFiltroSGBLight?cantidad=1&pagina=2&id=0&nombre=" + n + "&status=1&empresa=0&productora=0"))["Eventos"]);
        }

        /// <summary>
        /// Checks that ObtenerProximos, ObtenerGratuitos and Categoriaporciudad return an event
        /// whose function is on sale in the city asked and leave out one whose channel sale has
        /// ended.
        /// </summary>
        [Fact]
        public void ProximosYGratuitosEnVentaEnLaCiudad()
        {
            string n = "Prox" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int id = int.Parse(Post("Agregar", "evento", Evento(0, n, 2026, 9401)).Content.ReadAsStringAsync().Result);
            // Both events come from Agregar, so their IDs are the database's own; the function IDs
            // below are derived as 94000 plus the event ID, so event 12 would get function 94012,
            // and both functions fall 30 days ahead in city 9401.
            int otro = int.Parse(Post("Agregar", "evento", Evento(0, n + "x", 2026, 9401)).Content.ReadAsStringAsync().Result);
            // The first event's free function is on sale in city 9401; the second's channel sale has ended.
            EsquemaTests.Psql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Funcion"" (""ID"", ""StatusID"", ""ProductoraID"", ""ComisionMaxima"", ""TimeZoneID"", ""DistribucionID"", ""EventoID"", ""Fecha"", ""FechaFinVentaCanales"", ""FechaFinVentaDisponibilidad"", ""Gratuito"", ""LastModified"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""PorcentajeImpuestoMunicipal"", ""CantidadMaximaEntradas"", ""Numero"")
  VALUES (94000 + " + id + @", 1, 1, 1, 'SCL9401', 1, " + id + @", now() + interval '30 days', now() + interval '29 days', now() + interval '29 days', true, now(), true, true, 0, 10, 1),
         (94000 + " + otro + @", 1, 1, 1, 'SCL9401', 1, " + otro + @", now() + interval '30 days', now() - interval '1 day', now() - interval '1 day', false, now(), true, true, 0, 10, 1);
INSERT INTO dbo.""FuncionCiudad"" (""FuncionID"", ""PaisID"", ""CiudadRecintoID"", ""Ciudad"", ""NombrePais"")
  VALUES (94000 + " + id + @", 19, 9401, 'Santiago', 'Chile'), (94000 + " + otro + @", 19, 9401, 'Santiago', 'Chile');");

            // Fifty is a cap wide enough that the new event is not cut off by other upcoming
            // events in city 9401.
            var proximos = JArray.Parse(Get("ObtenerProximos?Ciudad=9401&cantidad=50"));
            var evento = Assert.Single(proximos, e => (int)e["ID"] == id);
            // Genero is nested and resolved from GeneroID 9401.
            Assert.Equal("Comedia", (string)evento["Genero"]["Nombre"]);
            // The second event's FechaFinVentaCanales lies a day in the past, so it is not listed
            // though its function is still ahead.
            Assert.DoesNotContain(proximos, e => (int)e["ID"] == otro);
            // No function of this test is tied to city 9402, and the list for that city is
            // expected to be empty.
            Assert.Empty(JArray.Parse(Get("ObtenerProximos?Ciudad=9402&cantidad=50")));

            var gratuitos = JArray.Parse(Get("ObtenerGratuitos?Ciudad=9401&Cantidad=50"));
            // Only the first function has Gratuito true, and the event carries that flag in the
            // answer.
            Assert.True((bool)Assert.Single(gratuitos, e => (int)e["ID"] == id)["Gratuito"]);
            // The second event is left out: its function is not free and its sale has ended.
            Assert.DoesNotContain(gratuitos, e => (int)e["ID"] == otro);
            // Category 9401 in city 9401, with paisID 0, lists the first event.
            Assert.Contains(JArray.Parse(Get("Categoriaporciudad?ID=9401&ciudadID=9401&paisID=0")), e => (int)e["ID"] == id);
        }

        /// <summary>
        /// Seeds by fixed IDs a full chain from event to ticket type and checks the listings that
        /// join it: ObtenerEuropa with venue, address, currency and sold-out flag per function,
        /// Obtener by country, the lookups by producer and by company, and the cinema listing for
        /// one day.
        /// </summary>
        [Fact]
        public void FuncionesConAgotadasPorEventoYPorRecinto()
        {
            // Two events of their own IDs (ObtenerEuropa lists every event held outside the United States and
            // Mexico, with all its functions): 9411 held in Chile, 9412 in the United States. A venue (9411) with
            // its address and hall; two functions of 9411 there, 9411 with 4 tickets left and 9412 with none.
            const int id = 9411, eeuu = 9412;
            // Both events get EventoCiudad rows but only 9411 gets functions; both functions point
            // at layout, hall and venue 9411 and at company 9411, and function 9412 starts two
            // days after 9411. The two Disponibilidad rows differ only in CantidadDisponible, 4
            // against 0, which is what makes 9412 sold out.
            EsquemaTests.Psql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Evento"" (""ID"", ""StatusID"", ""Ano"", ""CategoriaID"", ""CensuraID"", ""GeneroID"", ""LastModified"", ""Nombre"", ""PrincipalElrodex"", ""Rating"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""esCancha"", ""esElroDex"", ""esTour"", ""DescripcionIngles"")
  VALUES (9411, 1, 2026, 9401, 9401, 9401, now(), 'Obra', false, 0, true, true, false, false, false, 'A play'), (9412, 1, 2026, 9401, 9401, 9401, now(), 'Obra', false, 0, true, true, false, false, false, 'A play');
INSERT INTO dbo.""Pais"" (""ID"", ""Nombre"", ""Moneda"", ""ISO"", ""NombreEspañol"", ""PorDefecto"", ""MostrarDecimales"") VALUES (19, 'Chile', 'Peso', 'CLP', 'Chile', false, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Direccion"" VALUES (9411, 9401, 'Av. Uno 1', 'Piso 2', '8320000');
INSERT INTO dbo.""Recinto"" (""ID"", ""Nombre"", ""NumeroSalas"", ""LastModified"", ""StatusID"", ""DireccionID"", ""GoogleMaps"") VALUES (9411, 'Teatro Uno', 1, now(), 1, 9411, '-33.4,-70.6');
INSERT INTO dbo.""Sala"" (""StatusID"", ""RecintoID"", ""Capacidad"", ""ID"", ""Nombre"", ""TipoNumeracion"", ""LastModified"") VALUES (1, 9411, 100, 9411, 'Sala A', 1, now());
INSERT INTO dbo.""Distribucion"" (""ID"", ""StatusID"", ""ConMapaHTML"", ""IsListBestSeat"", ""IsMap"", ""MapaSVGID"", ""SalaID"", ""LastModified"", ""MapaWebID"") VALUES (9411, 1, false, false, true, 7, 9411, now(), 5);
INSERT INTO dbo.""EventoCiudad"" VALUES (" + id + @", 'Santiago', 'Chile', 9401, 19, 9411), (" + eeuu + @", 'Miami', 'USA', 9402, 106, 9411);
INSERT INTO dbo.""Funcion"" (""ID"", ""StatusID"", ""ProductoraID"", ""ComisionMaxima"", ""TimeZoneID"", ""DistribucionID"", ""EventoID"", ""Fecha"", ""FechaFinVentaCanales"", ""FechaFinVentaDisponibilidad"", ""Gratuito"", ""LastModified"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""PorcentajeImpuestoMunicipal"", ""CantidadMaximaEntradas"", ""Numero"", ""EmpresaID"")
  VALUES (9411, 1, 1, 1, 'SCL9401', 9411, " + id + @", now() + interval '30 days', now() + interval '29 days', now() + interval '29 days', false, now(), true, true, 0, 10, 1, 9411),
         (9412, 1, 1, 1, 'SCL9401', 9411, " + id + @", now() + interval '32 days', now() + interval '31 days', now() + interval '31 days', false, now(), true, true, 0, 10, 2, 9411);
INSERT INTO dbo.""FuncionCiudad"" (""FuncionID"", ""PaisID"", ""CiudadRecintoID"", ""Ciudad"", ""NombrePais"") VALUES (9411, 19, 9401, 'Santiago', 'Chile'), (9412, 19, 9401, 'Santiago', 'Chile');
INSERT INTO dbo.""Disponibilidad"" (""ID"", ""Nombre"", ""CantidadDisponible"", ""CantidadAsignada"", ""InicioFechaVenta"", ""FinFechaVenta"", ""SeccionID"", ""FuncionID"", ""CantidadParaDescuento"")
  VALUES (9411, 'General', 4, 4, now() - interval '1 day', now() + interval '20 days', 1, 9411, 0), (9412, 'General', 0, 4, now() - interval '1 day', now() + interval '20 days', 1, 9412, 0);
INSERT INTO dbo.""Etapa"" (""ID"", ""InicioFechaVenta"", ""FinFechaVenta"", ""Nombre"", ""CantidadMaxima"", ""Numeracion"", ""DisponibilidadID"", ""Hereda"")
  VALUES (9411, now() - interval '1 day', now() + interval '20 days', 'Preventa', 4, 1, 9411, false), (9412, now() - interval '1 day', now() + interval '20 days', 'Preventa', 4, 1, 9412, false);
INSERT INTO dbo.""TipoEntrada"" (""ID"", ""StatusID"", ""EtapaID"", ""ComisionID"", ""CantidadCuponeras"", ""ComisionWebID"", ""EsCortesia"", ""EsEspecial"", ""Estandard"", ""ExcentoIVA"", ""FechaInicioVenta"", ""FechaFinVenta"", ""FormatoBoletoID"", ""ImprimirPorFiscal"", ""Nombre"", ""Precio"", ""PrecioDolares"", ""VentaCuponera"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""AjustarPrecioAutomatico"")
  VALUES (9411, 1, 9411, 1, 0, 1, false, false, true, false, now() - interval '1 day', now() + interval '20 days', 1, false, 'General', 100, 0, false, true, true, false),
         (9412, 1, 9412, 1, 0, 1, false, false, true, false, now() - interval '1 day', now() + interval '20 days', 1, false, 'General', 100, 0, false, true, true, false);");

            // ObtenerEuropa: the events held outside the United States and Mexico, each function with its venue and what is left.
            var europa = (JArray)JObject.Parse(Get("ObtenerEuropa?cantidad=1000&pagina=1"))["Eventos"];
            // 9412 is held only in Miami, USA, so it is left out.
            Assert.DoesNotContain(europa, e => (int)e["ID"] == eeuu);
            // Functions are sorted by ID because the order of the answer is not what is under
            // test.
            var funciones = ((JArray)Assert.Single(europa, e => (int)e["ID"] == id)["Funcion"]).OrderBy(f => (int)f["ID"]).ToArray();
            Assert.Equal(new[] { 9411, 9412 }, funciones.Select(f => (int)f["ID"]));
            // Venue name, address and currency are reached through the function's layout, its hall
            // and venue, and country 19.
            Assert.Equal("Teatro Uno", (string)funciones[0]["RecintoNombre"]);
            // Keys here are lower case at the start (direccion, calle1, configuration), unlike
            // most others in the answer.
            Assert.Equal("Av. Uno 1", (string)funciones[0]["direccion"]["calle1"]);
            Assert.Equal("CLP", (string)funciones[0]["configuration"]["ISO"]);
            // The maximum is 4, as in the seeded availability and stage, not the function's
            // CantidadMaximaEntradas of 10.
            Assert.Equal(4, (int)funciones[0]["CantidadMaximaTickets"]);
            Assert.False((bool)funciones[0]["Agotado"]);
            // Function 9412's availability has 0 left of 4 assigned, so it reads as sold out.
            Assert.True((bool)funciones[1]["Agotado"]);

            // Obtener pages the events held in a country; ObtenerEventoPorProductora(Empresa) finds them by their functions'
            // producer or company.
            var chile = (JArray)JObject.Parse(Get("Obtener?Pais=19&cantidad=1000&pagina=1"))["Eventos"];
            Assert.Contains(chile, e => (int)e["ID"] == id);
            // 9412's only city is in country 106, not 19.
            Assert.DoesNotContain(chile, e => (int)e["ID"] == eeuu);
            // Both functions have ProductoraID 1, which other data in the database may share, so
            // only containment is checked.
            Assert.Contains(JArray.Parse(Get("ObtenerEventoPorProductora?ProductoraID=1")), e => (int)e["ID"] == id);
            // Only functions of event 9411 carry EmpresaID 9411; though there are two of them, the
            // event comes back once.
            Assert.Equal(id, (int)Assert.Single(JArray.Parse(Get("ObtenerEventoPorProductoraEmpresa?ProductoraID=0&EmpresaID=9411")))["ID"]);

            // ObtenerEventoCineFunciones: the venue's functions on the day asked, in the venue's time zone.
            string dia = EsquemaTests.Psql("SELECT to_char(timezone('America/Santiago', \"Fecha\" AT TIME ZONE current_setting('TimeZone')), 'DD-MM-YYYY') FROM dbo.\"Funcion\" WHERE \"ID\" = 9411")[0];
            // ID here is venue 9411; function 9412 falls two days later, so only 9411 is on that
            // day.
            var cine = JArray.Parse(Get("ObtenerEventoCineFunciones?ID=9411&fecha=" + dia));
            var enCartelera = Assert.Single(cine);
            // The rating comes with its English name, from the seeded Censura 9401.
            Assert.Equal("All ages", (string)enCartelera["Censura"]["NombreIngles"]);
            var funcion = Assert.Single((JArray)enCartelera["Funcion"]);
            Assert.Equal(9411, (int)funcion["ID"]);
            Assert.False((bool)funcion["Agotado"]);
        }

        [Fact]
        public void AgregarGratuito()
        {
            string n = "Gratis" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // AgregarGratuitos takes only a name and two descriptions and answers the new row's ID
            // as text, which the query then uses to read the row back.
            string id = Post("AgregarGratuitos", "evento", "{\"Nombre\":\"" + n + "\",\"Descripcion\":\"Al aire libre\",\"DescripcionIngles\":\"Open air\"}").Content.ReadAsStringAsync().Result;
            Assert.Equal(new[] { n + "|Al aire libre|Open air" }, EsquemaTests.Psql("SELECT \"Nombre\" || '|' || \"Descripcion\" || '|' || \"DescripcionIngles\" FROM dbo.\"EventosGratuitos\" WHERE \"ID\" = " + int.Parse(id)));
        }

        [Fact]
        public void ObtenerEventosTodosDaCadaEventoUnaVez()
        {
            // Event 41000 is inserted directly with StatusID 2, unlike the 1 used elsewhere, and
            // the full list must still give it exactly once.
            EsquemaTests.Psql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Evento"" (""ID"", ""StatusID"", ""Ano"", ""CategoriaID"", ""CensuraID"", ""GeneroID"", ""LastModified"", ""Nombre"", ""PrincipalElrodex"", ""Rating"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""esCancha"", ""esElroDex"", ""esTour"")
  VALUES (41000, 2, 2026, 9401, 9401, 9401, now(), 'Circo', false, 0, true, true, false, false, false);");
            Assert.Equal("Circo", (string)Assert.Single(JArray.Parse(Get("ObtenerEventosTodos")), e => (int)e["ID"] == 41000)["Nombre"]);
        }

        [Fact]
        public void SinEventoEsFalta2001()
        {
            // Agregar and Actualizar answer a form without "evento" with WebFaultException<Error>(2001, BadRequest).
            foreach (string operacion in new[] { "Agregar", "Actualizar" })
            {
                // The form carries a usuario field but no evento field.
                HttpResponseMessage r = Post(operacion, "usuario", "9401");
                Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
                // The error body is JSON and carries the code in its Code property.
                Assert.Equal(2001, (int)JObject.Parse(r.Content.ReadAsStringAsync().Result)["Code"]);
            }
        }
    }
}
