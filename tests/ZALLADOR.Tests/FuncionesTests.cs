/*
 * Tests the Montaje/Funcion and Montaje/Entrada endpoints against the running site from the
 * "Sitio" collection fixture, and checks each answer against rows seeded and read back with
 * EsquemaTests.Psql. Each test picks its own base ID b and calls Evento(b) first, so the rows it
 * inserts never share IDs with another test's. Shows, stages and availabilities are then addressed
 * as b plus an offset. Post and Get add "/Montaje/" to the route and block on the shared
 * HttpClient. Ids and Historial turn JSON arrays and change-log rows into plain arrays that
 * Assert.Equal can compare.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// The shows of an event over HTTP: Montaje/Funcion (the producer's lists, the sales site's listing, free
    /// shows, moving a show to another event, a show's charities, freeing lapsed reservations) and Montaje/Entrada
    /// (its ticket types, whose price change makes a new type with its commissions kept between the show's minimum
    /// and maximum).
    /// </summary>
    [Collection("Sitio")]
    public class FuncionesTests
    {
        /// <summary>
        /// The collection fixture; every request here goes through its Http client and Url.
        /// </summary>
        readonly Sitio sitio;
        public FuncionesTests(Sitio sitio) { this.sitio = sitio; }

        string Post(string ruta, params string[] campos)
        {
            // Reads campos as name, value, name, value: ("etapaID", "7", "entrada", "{...}") gives
            // i = 0 and 1 and so two form fields. An odd trailing element is dropped, because 5 /
            // 2 is 2.
            var form = new FormUrlEncodedContent(Enumerable.Range(0, campos.Length / 2).Select(i => new KeyValuePair<string, string>(campos[2 * i], campos[2 * i + 1])));
            // Result blocks until the response arrives, so each test runs its requests strictly in
            // order.
            HttpResponseMessage r = sitio.Http.PostAsync(sitio.Url + "/Montaje/" + ruta, form).Result;
            string cuerpo = r.Content.ReadAsStringAsync().Result;
            // Puts the route, the status and the body into the failure message, so a server error
            // shows its body. Any status but 200 fails the test here.
            Assert.True(r.StatusCode == HttpStatusCode.OK, ruta + ": " + r.StatusCode + " " + cuerpo);
            return cuerpo;
        }

        /// <summary>
        /// GetStringAsync throws on a non-success status, so a failed GET ends the test without its
        /// body; tests that expect an error use sitio.Http directly instead.
        /// </summary>
        string Get(string ruta) => sitio.Http.GetStringAsync(sitio.Url + "/Montaje/" + ruta).Result;

        /// <summary>
        /// Keeps the server's order, so Assert.Equal on the result checks the order as well as the
        /// members. The default field is "ID", and other fields can be named.
        /// </summary>
        static int[] Ids(string json, string campo = "ID") => JArray.Parse(json).Select(f => (int)f[campo]).ToArray();

        /// <summary>
        /// Gives one "Campo|DatoAnterior|DatoNuevo|UsuarioID" string per change-log row of the
        /// given table and record. Rows are ordered by Campo, so an update that logs several fields
        /// compares in a fixed order.
        /// </summary>
        static string[] Historial(string tabla, int id) => EsquemaTests.Psql(
            "SELECT \"Campo\" || '|' || \"DatoAnterior\" || '|' || \"DatoNuevo\" || '|' || \"UsuarioID\" FROM dbo.\"HistorialDeCambios\" " +
            "WHERE \"Tabla\" = '" + tabla + "' AND \"TablaRegistrioID\" = " + id + " ORDER BY \"Campo\"");

        /// <summary>
        /// A producer's user (ID b) and its event b in a venue in Panama (currency USD, time zone Eastern), with
        /// shows b+1 and b+2 to come (b+2 sold out), b+3 past and b+4 to come but inactive (status 2); b+1 sells
        /// ticket types at 80 and 35 (and an old one at 10, status 19), b+2 one at 45.
        /// </summary>
        static void Evento(int b)
        {
            // Template for one Funcion row. {0} is the offset added to b for the ID and is also
            // the Numero, {1} is StatusID, {2} is both Fecha and FechaFinVentaDisponibilidad, and
            // {3} is Extra (a quoted literal or NULL). For example, Format(f, 4, 2, "2030-04-02
            // 01:00", "NULL") gives the inactive show b+4, which belongs to distribution b, event
            // b, company b and time zone 'EST'.
            string f = "(" + b + " + {0}, {1}, 1, 1, " + b + ", " + b + ", '{2}', '{2}', false, '2026-01-01', true, true, 0, 10, {0}, " + b + ", 'EST', {3})";
            // In PostgreSQL, session_replication_role = replica turns off triggers, foreign-key
            // checks among them, so rows may point at IDs nobody inserted (category 1, section 1,
            // ticket format 1). Only the TimeZone row has ON CONFLICT, so calling Evento twice
            // with the same b fails. Event b+9 exists only as a target for CambiarEvento.
            // Availability b+1 has 40 seats left and b+2 has 0, which makes b+2 sold out.
            EsquemaTests.Psql(string.Join("\n",
                "SET session_replication_role = replica;",
                "INSERT INTO dbo.\"TimeZone\" (\"ID\", \"Nombre\", \"Tiempo\") VALUES ('EST', 'Eastern Standard Time', '-05:00') ON CONFLICT DO NOTHING;",
                "INSERT INTO dbo.\"Empresa\" (\"ID\", \"StatusID\", \"Principal\", \"Nombre\") VALUES (" + b + ", 1, false, 'Productora');",
                "INSERT INTO dbo.\"Usuario\" (\"ID\", \"StatusID\", \"AdministradorReportesIntranet\", \"EmpresaID\") VALUES (" + b + ", 1, false, " + b + ");",
                "INSERT INTO dbo.\"Pais\" (\"ID\", \"Nombre\", \"Moneda\", \"ISO\", \"PorDefecto\", \"MostrarDecimales\") VALUES (" + b + ", 'Panama', 'Balboa', 'USD', false, true);",
                "INSERT INTO dbo.\"CiudadRecinto\" (\"ID\", \"Ciudad\", \"PaisID\", \"ContieneImagen\", \"PorDefecto\") VALUES (" + b + ", 'Panama City', " + b + ", false, false);",
                "INSERT INTO dbo.\"Direccion\" (\"ID\", \"CiudadRecintoID\", \"Calle1\", \"Calle2\", \"Zipcode\") VALUES (" + b + ", " + b + ", 'Av. Balboa', 'Local 3', '0801');",
                "INSERT INTO dbo.\"Recinto\" (\"ID\", \"Nombre\", \"NumeroSalas\", \"StatusID\", \"DireccionID\", \"GoogleMaps\") VALUES (" + b + ", 'Teatro Anayansi', 1, 1, " + b + ", '8.97,-79.52');",
                "INSERT INTO dbo.\"Sala\" (\"ID\", \"StatusID\", \"RecintoID\", \"Capacidad\", \"Nombre\") VALUES (" + b + ", 1, " + b + ", 500, 'Sala Principal');",
                "INSERT INTO dbo.\"Distribucion\" (\"ID\", \"StatusID\", \"ConMapaHTML\", \"IsListBestSeat\", \"IsMap\", \"Nombre\", \"SalaID\", \"MapaWebID\", \"LastModified\") VALUES (" + b + ", 1, false, false, false, 'General', " + b + ", 5, now());",
                "INSERT INTO dbo.\"Evento\" (\"ID\", \"StatusID\", \"Ano\", \"CategoriaID\", \"CensuraID\", \"GeneroID\", \"LastModified\", \"Nombre\", \"Subtitulo\", \"PrincipalElrodex\", \"VentaPorCanales\", \"VentaPorTaquilla\", \"esCancha\", \"esElroDex\", \"esTour\", \"Rating\") " +
                    "VALUES (" + b + ", 1, 2030, 1, 1, 1, now(), 'Gira', 'En vivo', false, true, true, false, false, false, 0), (" + b + " + 9, 1, 2030, 1, 1, 1, now(), 'Otra gira', NULL, false, true, true, false, false, false, 0);",
                "INSERT INTO dbo.\"Funcion\" (\"ID\", \"StatusID\", \"ProductoraID\", \"ComisionMaxima\", \"DistribucionID\", \"EventoID\", \"Fecha\", \"FechaFinVentaDisponibilidad\", \"Gratuito\", \"LastModified\", \"VentaPorCanales\", \"VentaPorTaquilla\", \"PorcentajeImpuestoMunicipal\", \"CantidadMaximaEntradas\", \"Numero\", \"EmpresaID\", \"TimeZoneID\", \"Extra\") VALUES " +
                    string.Format(f, 1, 1, "2030-03-01 01:00", "'Estreno'") + ", " + string.Format(f, 2, 1, "2030-03-02 01:00", "NULL") + ", " +
                    string.Format(f, 3, 1, "2020-03-02 01:00", "NULL") + ", " + string.Format(f, 4, 2, "2030-04-02 01:00", "NULL") + ";",
                "INSERT INTO dbo.\"FuncionCiudad\" (\"FuncionID\", \"PaisID\", \"CiudadRecintoID\", \"Ciudad\", \"NombrePais\") SELECT \"ID\", " + b + ", " + b + ", 'Panama City', 'Panamá' FROM dbo.\"Funcion\" WHERE \"EventoID\" = " + b + ";",
                "INSERT INTO dbo.\"Disponibilidad\" (\"ID\", \"CantidadDisponible\", \"CantidadAsignada\", \"InicioFechaVenta\", \"FinFechaVenta\", \"SeccionID\", \"FuncionID\", \"CantidadParaDescuento\") VALUES (" + b + " + 1, 40, 100, now(), now(), 1, " + b + " + 1, 0), (" + b + " + 2, 0, 100, now(), now(), 1, " + b + " + 2, 0);",
                "INSERT INTO dbo.\"Etapa\" (\"ID\", \"InicioFechaVenta\", \"FinFechaVenta\", \"Nombre\", \"CantidadMaxima\", \"Numeracion\", \"DisponibilidadID\", \"Hereda\") VALUES (" + b + " + 1, now(), now(), 'E1', 100, 1, " + b + " + 1, false), (" + b + " + 2, now(), now(), 'E2', 100, 1, " + b + " + 2, false);",
                "INSERT INTO dbo.\"TipoEntrada\" (\"StatusID\", \"EtapaID\", \"AjustarPrecioAutomatico\", \"CantidadCuponeras\", \"EsCortesia\", \"EsEspecial\", \"Estandard\", \"ExcentoIVA\", \"FechaFinVenta\", \"FechaInicioVenta\", \"FormatoBoletoID\", \"ImprimirPorFiscal\", \"Nombre\", \"Precio\", \"PrecioDolares\", \"VentaCuponera\", \"VentaPorCanales\", \"VentaPorTaquilla\") VALUES " +
                    "(1, " + b + " + 1, false, 0, false, false, false, false, now(), now(), 1, false, 'VIP', 80, 0, false, true, true), (1, " + b + " + 1, false, 0, false, false, false, false, now(), now(), 1, false, 'General', 35, 0, false, true, true), " +
                    "(19, " + b + " + 1, false, 0, false, false, false, false, now(), now(), 1, false, 'Vieja', 10, 0, false, true, true), (1, " + b + " + 2, false, 0, false, false, false, false, now(), now(), 1, false, 'General', 45, 0, false, true, true);"));
        }

        [Fact]
        public void LasFuncionesDelProductorPorEvento()
        {
            // Each test's base ID is kept apart from the others', so their rows never share IDs.
            const int b = 9710;
            Evento(b);
            string q = "eventoID=" + b + "&usuarioID=" + b;
            // b+4 is also to come but has status 2, so it is left out, and b+3 goes to the
            // previous list instead.
            Assert.Equal(new[] { b + 1, b + 2 }, Ids(Get("Funcion/FuncionesActuales?" + q)));
            Assert.Equal(new[] { b + 3 }, Ids(Get("Funcion/FuncionesAnteriores?" + q)));
            // The handhelds at the door: the active shows; the self-service: every show, with its status and country.
            Assert.Equal(new[] { b + 1, b + 2 }, Ids(Get("Funcion/ObtenerFuncionesPorEventoIDHandhelp?eventoID=" + b + "&Usuario=" + b)));
            var autogestion = JArray.Parse(Get("Funcion/ObtenerFuncionesPorEventoIDAutoGestion?eventoID=" + b + "&Usuario=" + b));
            // Ordered by date: b+3 on 2020-03-02, then b+1, b+2 and b+4 in March and April 2030.
            // Unlike the lists above, the inactive and past shows are included.
            Assert.Equal(new[] { b + 3, b + 1, b + 2, b + 4 }, autogestion.Select(f => (int)f["ID"]));
            Assert.Equal(new[] { 1, 1, 1, 2 }, autogestion.Select(f => (int)f["StatusID"]));
            // paisID comes from the FuncionCiudad row that Evento gives every show of event b.
            Assert.All(autogestion, f => Assert.Equal(b, (int)f["paisID"]));
            // The reports' list: every show by date, in the show's time zone (01:00 UTC is 20:00 the day before in New York).
            var reportes = JArray.Parse(Get("Funcion/FuncionesTotalesReportes?" + q + "&PaisID=" + b));
            // A leading entry with value 0 comes before the same date order as the self-service
            // list.
            Assert.Equal(new[] { 0, b + 3, b + 1, b + 2, b + 4 }, reportes.Select(f => (int)f["value"]));
            // reportes[2] is show b+1 (index 0 is the 0 entry). Its Fecha of 2030-03-01 01:00 at
            // -05:00 reads 02/28/2030 20:00:00.
            Assert.Contains("2030 20:00:00", (string)reportes[2]["label"]);
            Assert.Contains("02/28/2030", (string)reportes[2]["label"]);
            // Another producer's user sees none of them.
            Assert.Empty(Ids(Get("Funcion/FuncionesActuales?eventoID=" + b + "&usuarioID=1")));
        }

        [Fact]
        public void LasFuncionesPorVenirDeUnaDistribucionSinLasAbonadas()
        {
            // Base ID for this test.
            const int b = 9760;
            Evento(b);
            // Sets FuncionAbonada to the comparison ID = b+2, so only b+2 is flagged and every
            // other show of event b gets false.
            EsquemaTests.Psql("UPDATE dbo.\"Funcion\" SET \"FuncionAbonada\" = (\"ID\" = " + (b + 2) + ") WHERE \"EventoID\" = " + b);
            // Of the four shows in distribution b, only b+1 comes back; b+2 is excluded by the
            // flag set above.
            Assert.Equal(new[] { b + 1 }, Ids(Post("Funcion/ObtenerFuncionesPorDistribucion", "eventoID", b.ToString(), "distribucionID", b.ToString())));
        }

        [Fact]
        public void ElListadoDelSitioDeVentaConAgotadasYPrecioDesde()
        {
            const int b = 9720;
            Evento(b);
            // The sales site's listing takes the event ID and returns one object holding the venue
            // data and the "funciones" array.
            var datos = JObject.Parse(Get("Funcion/ObtenerFuncionesPorEventoIDSkinV2?ID=" + b));
            var funciones = (JArray)datos["funciones"];
            Assert.Equal(new[] { b + 1, b + 2 }, funciones.Select(f => (int)f["ID"]));
            // Agotado follows availability: b+1 still has 40 seats and b+2 has 0.
            Assert.Equal(new[] { false, true }, funciones.Select(f => (bool)f["Agotado"]));
            // b+1 sells types at 80 and 35, so its lowest is 35; the old type at 10 has status 19
            // and does not lower it. b+2 sells only at 45.
            Assert.Equal(new[] { 35m, 45m }, funciones.Select(f => (decimal)f["MenorPrecio"]));
            // PrecioDesde is the lowest of the shows' lowest prices: min(35, 45) = 35.
            Assert.Equal(35m, (decimal)datos["PrecioDesde"]);
            // The currency sign shown for a country whose ISO is USD.
            Assert.Equal("$", (string)datos["Moneda"]);
            Assert.Equal("Teatro Anayansi", (string)datos["Venue"]);
            Assert.Equal("Panama City", (string)datos["Ciudad"]);
            // Calle1 and Calle2 of the venue's address, joined by a space.
            Assert.Equal("Av. Balboa Local 3", (string)datos["Direccion"]);
            Assert.Equal("Sala Principal", (string)funciones[0]["SalaNombre"]);
            // Only b+1 was seeded with an Extra value.
            Assert.Equal("Estreno", (string)funciones[0]["Extra"]);
        }

        [Fact]
        public void CambiarEventoConSuHistorial()
        {
            const int b = 9730;
            Evento(b);
            // The show travels as JSON with its ID, the target EventoID and the user the change is
            // logged under; the answer is the text "true".
            Assert.Equal("true", Post("Funcion/CambiarEvento", "funcion", "{\"ID\":" + (b + 1) + ",\"EventoID\":" + (b + 9) + ",\"UsuarioID\":" + b + "}"));
            // Event b+9 had no shows before the move.
            Assert.Equal(new[] { b + 1 }, Ids(Get("Funcion/ObtenerFuncionesPorEventoIDSimple?ID=" + (b + 9))));
            // One log row: field EventoID, from b to b+9, by user b.
            Assert.Equal(new[] { "EventoID|" + b + "|" + (b + 9) + "|" + b }, Historial("Funcion", b + 1));
            // Lists event b's remaining shows, with paisID and productoraID at 0 and the company
            // set to b.
            var sgb = JArray.Parse(Get("Funcion/ObtenerFuncionesPorEventoIDSGBNuevo?ID=" + b + "&paisID=0&empresaid=" + b + "&productoraID=0"));
            // b+4 is filtered out by the test itself, so this holds whether or not the endpoint
            // lists inactive shows. b+1 is gone after the move.
            Assert.Equal(new[] { b + 3, b + 2 }, sgb.Select(f => (int)f["ID"]).Where(i => i != b + 4));
            // The city name comes from the show's FuncionCiudad row.
            Assert.Equal("Panama City", (string)sgb[0]["CiudadNombre"]);
        }

        [Fact]
        public void FuncionGratuitaAgregarLeerYActualizar()
        {
            const int b = 9740;
            Evento(b);
            // The endpoint answers with the new show's ID as plain text. The event and venue IDs
            // reuse b.
            int id = int.Parse(Post("Funcion/AgregarFuncionGratuita", "funcion",
                "{\"Fecha\":\"2030-05-01T20:00:00\",\"TimeZoneID\":\"EST\",\"CantidadTickets\":50,\"RecintoID\":" + b + ",\"EventoGratuitoID\":" + b + "}"));
            Assert.True(id > 0);
            var detalle = JObject.Parse(Get("Funcion/DetallesGratuita?ID=" + id));
            Assert.Equal(50, (int)detalle["CantidadTickets"]);
            // 20:00 in EST (-05:00) is stored as midnight UTC on the next day.
            Assert.Equal(new[] { "2030-05-02 00:00:00" }, EsquemaTests.Psql("SELECT \"Fecha\" FROM dbo.\"FuncionGratuita\" WHERE \"ID\" = " + id));

            // Only CantidadTickets changes, from 50 to 0; the other fields are sent unchanged.
            Assert.Equal("true", Post("Funcion/ActualizarGratuito", "funcion",
                "{\"ID\":" + id + ",\"Fecha\":\"2030-05-01T20:00:00\",\"TimeZoneID\":\"EST\",\"CantidadTickets\":0,\"RecintoID\":" + b + ",\"EventoGratuitoID\":" + b + ",\"UsuarioID\":" + b + "}"));
            // The change is logged under the table "FuncionGratuito" and the field
            // "CantidadDeTickets", not under the JSON's names.
            Assert.Equal(new[] { "CantidadDeTickets|50|0|" + b }, Historial("FuncionGratuito", id));
            // With no tickets left the show leaves the public list, not the back office's.
            Assert.Empty(Ids(Get("Funcion/ObtenerFuncionesGratuitasPorEventoID?ID=" + b)));
            // The back office's list still holds the show with 0 tickets.
            Assert.Equal(new[] { id }, Ids(Get("Funcion/ObtenerFuncionesGratuitasPorEventoIDSGB?ID=" + b)));
        }

        [Fact]
        public void LasReservasVencidasSeLiberanPorFuncionYPorLote()
        {
            // Base ID for this test.
            const int b = 41010;
            Evento(b);
            // A charity active for show b+1 and one inactive; reservations (status 8) of 20 minutes ago in shows b+1 and
            // b+2, and one just made in b+1 (in whole seconds, as a datetime column keeps them); b+1 sells until 2030.
            string ticket = "({0}, 8, false, 0, 1, 0, 0, 1, date_trunc('second', timezone('UTC', now())) - interval '{1} minutes', 0, 0, 35, (SELECT min(\"ID\") FROM dbo.\"TipoEntrada\" WHERE \"EtapaID\" = {2}))";
            // Charity b is linked to show b+1 with status 1, and charity b+1 with status 2.
            // Charity b's Montos is '5;10'. Show b+1's availability gets a sale window so its
            // tickets count as reservations in a show that is selling.
            EsquemaTests.Psql("SET session_replication_role = replica;" +
                "INSERT INTO dbo.\"OrganizacionDonacion\" (\"ID\", \"Nombre\", \"Descripcion\", \"DescripcionIngles\", \"PaisID\", \"Montos\") VALUES (" + b + ", 'Cruz Roja', 'Ayuda', 'Aid', " + b + ", '5;10'), (" + b + " + 1, 'Caritas', 'Ayuda', 'Aid', " + b + ", NULL);" +
                "INSERT INTO dbo.\"FuncionOrganizacionDonacion\" (\"statusID\", \"OrganizacionDonacionID\", \"FuncionID\") VALUES (1, " + b + ", " + (b + 1) + "), (2, " + (b + 1) + ", " + (b + 1) + ");" +
                "UPDATE dbo.\"Disponibilidad\" SET \"InicioFechaVenta\" = '2020-01-01', \"FinFechaVenta\" = '2030-01-01' WHERE \"ID\" = " + (b + 1) + ";" +
                "INSERT INTO dbo.\"Ticket\" (\"ID\", \"StatusID\", \"Acceso\", \"CantidadAccesos\", \"MaximaCantidadAccesos\", \"Comision\", \"ComisionIVA\", \"Correlativo\", \"FechaVenta\", \"MontoIVA\", \"MontoImpuestoMunicipal\", \"Precio\", \"TipoEntradaID\") VALUES " +
                string.Format(ticket, b + 1, 20, b + 1) + ", " + string.Format(ticket, b + 2, 1, b + 1) + ", " + string.Format(ticket, b + 3, 20, b + 2));
            // Lists which of the three seeded tickets still exist, in ID order.
            string[] Tickets() => EsquemaTests.Psql("SELECT \"ID\" FROM dbo.\"Ticket\" WHERE \"ID\" BETWEEN " + (b + 1) + " AND " + (b + 3) + " ORDER BY 1");

            // The sales site's charities of a show: its active ones, after the show's lapsed reservations are freed.
            var organizacion = Assert.Single(JArray.Parse(Get("Funcion/OrganizacionDonacionPorFuncion?ID=" + (b + 1))));
            Assert.Equal("Cruz Roja", (string)organizacion["Nombre"]);
            // The stored text '5;10' comes back as the array [5, 10].
            Assert.Equal(new[] { 5, 10 }, organizacion["Montos"].Select(m => (int)m));
            // Only ticket b+1 is gone: it is 20 minutes old and in show b+1. Ticket b+2 is too
            // recent, and b+3 belongs to show b+2.
            Assert.Equal(new[] { (b + 2).ToString(), (b + 3).ToString() }, Tickets());
            // The freed seat goes back to availability b+1: 40 becomes 41.
            Assert.Equal(new[] { "41" }, EsquemaTests.Psql("SELECT \"CantidadDisponible\" FROM dbo.\"Disponibilidad\" WHERE \"ID\" = " + (b + 1)));
            // ActualizarFuncion frees those of every show.
            Assert.Equal("true", Get("Funcion/ActualizarFuncion"));
            // b+3 is freed now as well; the 1-minute-old b+2 stays.
            Assert.Equal(new[] { (b + 2).ToString() }, Tickets());
        }

        [Fact]
        public void ObtenerUrlAcortaConElAcortadorDeTinyUrl()
        {
            // A long URL on the site itself, with a query string, to be shortened.
            string larga = sitio.Url + "/Montaje/Funcion/DetallesGratuita?ID=1&origen=correo";
            // The endpoint answers with a JSON string, which JsonConvertString unwraps.
            string corta = JsonConvertString(Get("Funcion/ObtenerUrl?url=" + System.Uri.EscapeDataString(larga)));
            Assert.NotEqual(larga, corta);
            // Asking again for the same URL gives the same short one.
            Assert.Equal(corta, JsonConvertString(Get("Funcion/ObtenerUrl?url=" + System.Uri.EscapeDataString(larga))));
            // Redirects are turned off, so the 302 and its Location header can be checked instead
            // of being followed.
            using (var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                HttpResponseMessage r = http.GetAsync(corta).Result;
                Assert.Equal(HttpStatusCode.Found, r.StatusCode);
                Assert.Equal(larga, r.Headers.Location.ToString());
            }
        }

        /// <summary>
        /// Parses one JSON token and casts it to string: the body "\"abc\"" gives abc.
        /// </summary>
        static string JsonConvertString(string json) => (string)JToken.Parse(json);

        /// <summary>
        /// Sends the stage ID and the ticket type's JSON as the two form fields Entrada/Agregar
        /// reads.
        /// </summary>
        string Entrada(int etapa, string json) => Post("Entrada/Agregar", "etapaID", etapa.ToString(), "entrada", json);

        /// <summary>
        /// A JSON fragment that starts with a comma, so it can be appended just before a closing
        /// brace.
        /// </summary>
        const string Fechas = ",\"FechaInicioVentaDisponibilidad\":\"2030-01-01T00:00:00\",\"FechaFinVentaDisponibilidad\":\"2030-02-01T00:00:00\"";

        /// <summary>
        /// Gives one "Nombre|Precio|StatusID|ComisionID|ComisionWebID|VentaPorCanales" string per
        /// type of the stage, in ID order, so Last() is the newest type. Precio reads as the column
        /// prints it, for example 20.00.
        /// </summary>
        static string[] Entradas(int etapa) => EsquemaTests.Psql(
            "SELECT \"Nombre\" || '|' || \"Precio\" || '|' || \"StatusID\" || '|' || \"ComisionID\" || '|' || \"ComisionWebID\" || '|' || \"VentaPorCanales\" FROM dbo.\"TipoEntrada\" WHERE \"EtapaID\" = " + etapa + " ORDER BY \"ID\"");

        [Fact]
        public void EntradaAgregarActualizarYCambiarPrecio()
        {
            // Stage b+2 belongs to show b+2, through availability b+2.
            const int b = 9750, etapa = b + 2;
            Evento(b);
            // The show's commissions: minimum 1 and maximum 50 (fixed); the type's: 2 at the box office, 10% on the web.
            EsquemaTests.Psql("INSERT INTO dbo.\"Comision\" (\"ID\", \"Valor\", \"EsPorcentual\") VALUES (" + b + " + 1, 1, false), (" + b + " + 2, 50, false), (" + b + " + 3, 2, false), (" + b + " + 4, 10, true);" +
                "INSERT INTO dbo.\"FormatoBoleto\" (\"ID\", \"Nombre\") VALUES (" + b + ", 'Termico');" +
                "UPDATE dbo.\"Funcion\" SET \"ComisionMinima\" = " + b + " + 1, \"ComisionMaxima\" = " + b + " + 2, \"VentaPorCanales\" = false WHERE \"ID\" = " + (b + 2));
            // The box-office commission, web commission and ticket format are referenced by ID
            // only.
            string comisiones = ",\"Comision\":{\"ID\":" + (b + 3) + "},\"ComisionWeb\":{\"ID\":" + (b + 4) + "},\"FormatoBoleto\":{\"ID\":" + b + "}";
            // The answer is the new type as a JSON object, from which its ID is read.
            int id = (int)JObject.Parse(Entrada(etapa, "{\"Nombre\":\"Platea\",\"Precio\":20,\"StatusID\":1,\"VentaPorTaquilla\":true" + comisiones + Fechas + "}"))["ID"];
            // VentaPorCanales was not sent, so the new type stores false.
            Assert.Equal("Platea|20.00|1|" + (b + 3) + "|" + (b + 4) + "|false", Entradas(etapa).Last());

            // Actualizar edits the type in place: the name and price change, and the row stays the
            // newest one of the stage.
            Assert.Equal("true", Post("Entrada/Actualizar", "entrada", "{\"ID\":" + id + ",\"Nombre\":\"Platea Baja\",\"Precio\":25,\"StatusID\":1,\"VentaPorTaquilla\":true" + comisiones + Fechas + "}"));
            Assert.Equal("Platea Baja|25.00|1|" + (b + 3) + "|" + (b + 4) + "|false", Entradas(etapa).Last());

            // Selling it online opens the show's online sale too, until its end of sale; each change is logged.
            Assert.Equal("true", Post("Entrada/ActualizarTipoEntrada", "funcionID", (b + 2).ToString(), "entrada",
                "{\"ID\":" + id + ",\"Nombre\":\"Platea Alta\",\"Precio\":25,\"StatusID\":1,\"VentaPorTaquilla\":true,\"VentaPorCanales\":true,\"UsuarioID\":" + b + Fechas + "}"));
            // Same row, same price: changing only the name and online sale makes no new type.
            Assert.Equal("Platea Alta|25.00|1|" + (b + 3) + "|" + (b + 4) + "|true", Entradas(etapa).Last());
            // Show b+2's FechaFinVentaDisponibilidad, which Evento set equal to its Fecha, is
            // 2030-03-02 01:00; that value now ends its online sale.
            Assert.Equal(new[] { "true|2030-03-02 01:00:00" }, EsquemaTests.Psql("SELECT \"VentaPorCanales\" || '|' || \"FechaFinVentaCanales\" FROM dbo.\"Funcion\" WHERE \"ID\" = " + (b + 2)));
            // Sorted by Campo: Nombre, then VentaPorCanales. Booleans are logged as False and
            // True. The price did not change, so it is not logged.
            Assert.Equal(new[] { "Nombre|Platea Baja|Platea Alta|" + b, "VentaPorCanales|False|True|" + b }, Historial("Tipo Entrada", id));

            // A new price makes a new type and retires the old one (status 19): 10% of 600 is over the maximum, so
            // the web commission becomes the maximum; 2 stays between the limits. The new type stays exempt from VAT.
            EsquemaTests.Psql("UPDATE dbo.\"TipoEntrada\" SET \"ExcentoIVA\" = true WHERE \"ID\" = " + id);
            // Sent without the Fechas fragment.
            Assert.Equal("true", Post("Entrada/ActualizarTipoEntrada", "funcionID", (b + 2).ToString(), "entrada",
                "{\"ID\":" + id + ",\"Nombre\":\"Platea VIP\",\"Precio\":600,\"StatusID\":1,\"VentaPorTaquilla\":true,\"VentaPorCanales\":true,\"UsuarioID\":" + b + "}"));
            // Base ID for this test.
            var filas = Entradas(etapa);
            // The old row keeps its commissions and takes status 19.
            Assert.Equal("Platea Alta|25.00|19|" + (b + 3) + "|" + (b + 4) + "|true", filas[filas.Length - 2]);
            // Box office: 2 lies between 1 and 50, so it stays b+3. Web: 10% of 600 is 60, which
            // is more than 50, so it becomes the maximum commission b+2.
            Assert.Equal("Platea VIP|600.00|1|" + (b + 3) + "|" + (b + 2) + "|true", filas[filas.Length - 1]);
            // The newest row of the stage keeps the ExcentoIVA set on the old one just before the
            // change.
            Assert.Equal("true", EsquemaTests.Psql("SELECT \"ExcentoIVA\"::text FROM dbo.\"TipoEntrada\" WHERE \"EtapaID\" = " + etapa + " ORDER BY \"ID\" DESC LIMIT 1")[0]);
        }

        [Fact]
        public void SinSusParametrosEsWebFaultBadRequest2001()
        {
            // Posts only the entrada field and leaves out etapaID.
            HttpResponseMessage r = sitio.Http.PostAsync(sitio.Url + "/Montaje/Entrada/Agregar",
                new FormUrlEncodedContent(new Dictionary<string, string> { { "entrada", "{\"Nombre\":\"Platea\"}" } })).Result;
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            // The body names the missing parameter in parentheses.
            Assert.Contains("(etapaID)", r.Content.ReadAsStringAsync().Result);
            // An empty ID counts as a missing parameter too.
            r = sitio.Http.GetAsync(sitio.Url + "/Montaje/Funcion/ObtenerFuncionesPorEventoIDSkinV2?ID=").Result;
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            // The error comes back as JSON carrying its Code.
            Assert.Contains("\"Code\":2001", r.Content.ReadAsStringAsync().Result);
        }
    }
}
