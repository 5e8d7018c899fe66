/*
 * Exercises the Montaje venue, seat and map operations over HTTP and checks what they write
 * directly in the database. Most tests build their own chain of rows, from country, state, city
 * and address down to venue, hall, layout, zone, section and seat, with Insertar, which returns
 * each new ID as text for the next INSERT and for comparison with JSON IDs. The import tests ask
 * the seat-map service for maps 501 and 502 and then read back the venues, zones, sections and
 * seats it produced. The map-drawing tests post element lists and check the stored map, its
 * elements, the seats tied to them and the JavaScript written to blob storage.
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
    /// Venues, seat maps and seats over HTTP: Montaje/Recinto (the venues with their address, city,
    /// state and country; venues, rooms, zones and sections brought in from a web map or from the
    /// seat-map service, stubs/MapasTM), Montaje/Puesto (a section's seats, read or imported from
    /// the seat-map service) and Montaje/Mapa (SVG maps saved with their seats, the drawing in JS,
    /// seats ordered into rows and columns).
    /// </summary>
    [Collection("Sitio")]
    public class MapasTests
    {
        // A valid 2x2 PNG, for the map image the services resize and upload.
        const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAIAAAACCAIAAAD91JpzAAAAEElEQVR4nGM4IScHRAwQCgAfJgQRoo8irwAAAABJRU5ErkJggg==";

        /// <summary>
        /// The shared site fixture whose client and base URL every request uses.
        /// </summary>
        readonly Sitio sitio;
        public MapasTests(Sitio sitio) { this.sitio = sitio; }

        /// <summary>
        /// Appends RETURNING "ID" to one INSERT and returns the first output line, the
        /// database-assigned ID as text, ready to splice into the next statement. The argument must
        /// be a single INSERT with no RETURNING of its own.
        /// </summary>
        static string Insertar(string sql) => EsquemaTests.Psql(sql + " RETURNING \"ID\"")[0];

        /// <summary>
        /// GETs a path under /Montaje/ and returns the body; a non-success status throws.
        /// </summary>
        string Get(string ruta) => sitio.Http.GetStringAsync(sitio.Url + "/Montaje/" + ruta).Result;

        /// <summary>
        /// Builds one country, state, city and address with two venues on it, one active with web
        /// ID 77123 and one with StatusID 20 and no web ID, then reads them through Obtener,
        /// ObtenerSoloRecintos, Detalles and ExisteRecintoWebID.
        /// </summary>
        [Fact]
        public void RecintoObtenerDetallesYExisteRecintoWebID()
        {
            // Each Insertar feeds its ID to the next, so the chain must be built in this order:
            // country, state, city, address, venue.
            string pais = Insertar("INSERT INTO dbo.\"Pais\" (\"Nombre\", \"Moneda\", \"ISO\", \"NombreEspañol\", \"PorDefecto\", \"MostrarDecimales\") VALUES ('Peru', 'PEN', 'PE', 'Perú', false, true)");
            string estado = Insertar("INSERT INTO dbo.\"Estado\" (\"PaisID\", \"Nombre\") VALUES (" + pais + ", 'Lima')");
            string ciudad = Insertar("INSERT INTO dbo.\"CiudadRecinto\" (\"Ciudad\", \"PaisID\", \"EstadoID\", \"ContieneImagen\", \"PorDefecto\") VALUES ('Miraflores', " + pais + ", " + estado + ", false, false)");
            string direccion = Insertar("INSERT INTO dbo.\"Direccion\" (\"CiudadRecintoID\", \"Calle1\", \"Calle2\", \"Zipcode\") VALUES (" + ciudad + ", 'Av. Larco 100', 'Piso 2', '15074')");
            string recinto = Insertar("INSERT INTO dbo.\"Recinto\" (\"Nombre\", \"NumeroSalas\", \"StatusID\", \"DireccionID\", \"RecintoWebID\", \"GoogleMaps\") VALUES ('Teatro Larco', 2, 1, " + direccion + ", 77123, '-12.1,-77.0')");
            string inactivo = Insertar("INSERT INTO dbo.\"Recinto\" (\"Nombre\", \"NumeroSalas\", \"StatusID\", \"DireccionID\") VALUES ('Teatro Cerrado', 1, 20, " + direccion + ")");

            var todos = JArray.Parse(Get("Recinto/Obtener"));
            // IDs are compared as strings with the Insertar results, and Single also proves the
            // venue is not repeated.
            var r = (JObject)todos.Single(x => (string)x["ID"] == recinto);
            Assert.Equal("Teatro Larco", (string)r["Nombre"]);
            Assert.Equal("Av. Larco 100", (string)r["Direccion"]["calle1"]);
            // The address nests its city, and the city gives its state by name.
            Assert.Equal("Miraflores", (string)r["Direccion"]["ciudadRecinto"]["ciudad"]);
            Assert.Equal("Lima", (string)r["Direccion"]["ciudadRecinto"]["Estado"]);
            // Obtener also returns the venue with StatusID 20.
            Assert.Contains(todos, x => (string)x["ID"] == inactivo);

            // Only active venues are listed by ObtenerSoloRecintos.
            var activos = JArray.Parse(Get("Recinto/ObtenerSoloRecintos"));
            Assert.Equal("Teatro Larco", (string)activos.Single(x => (string)x["ID"] == recinto)["Nombre"]);
            Assert.DoesNotContain(activos, x => (string)x["ID"] == inactivo);

            var d = JObject.Parse(Get("Recinto/Detalles?ID=" + recinto));
            Assert.Equal(2, (int)d["NumeroSalas"]);
            // Detalles gives the GoogleMaps column under the key coordenadasGoogleMaps.
            Assert.Equal("-12.1,-77.0", (string)d["coordenadasGoogleMaps"]);
            Assert.Equal("15074", (string)d["Direccion"]["ZipCode"]);
            // The country's NombreEspañol column is read under the key NombreEspanol, without the
            // tilde.
            Assert.Equal("Perú", (string)d["Direccion"]["ciudadRecinto"]["Pais"]["NombreEspanol"]);
            Assert.Equal("PEN", (string)d["Direccion"]["ciudadRecinto"]["Pais"]["Moneda"]);

            // A venue is found by its web ID, or by its name (any case) when it has a web ID.
            Assert.Equal(recinto, (string)JObject.Parse(Get("Recinto/ExisteRecintoWebID?ID=77123&Nombre="))["ID"]);
            Assert.Equal(recinto, (string)JObject.Parse(Get("Recinto/ExisteRecintoWebID?ID=1&Nombre=TEATRO%20LARCO"))["ID"]);
            // Teatro Cerrado has no web ID, so its name does not match and the body is the JSON
            // literal null.
            Assert.Equal("null", Get("Recinto/ExisteRecintoWebID?ID=1&Nombre=Teatro%20Cerrado"));
        }

        /// <summary>
        /// Detalles without its ID query parameter answers 400 with error code 2001 and a message
        /// naming the parameter.
        /// </summary>
        [Fact]
        public void RecintoDetallesSinIDEsFaltaDeParametro()
        {
            HttpResponseMessage r = sitio.Http.GetAsync(sitio.Url + "/Montaje/Recinto/Detalles").Result;
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            var error = JObject.Parse(r.Content.ReadAsStringAsync().Result);
            Assert.Equal(2001, (int)error["Code"]);
            // The message is compared exactly, accents and the plain space before (ID) included.
            Assert.Equal("Faltó definir el parametro (ID).", (string)error["Message"]);
        }

        /// <summary>
        /// Two sections of one zone, with two seats in A, one active and one with StatusID 20, and
        /// one seat in B, show that Obtener returns every seat of the section asked, whatever its
        /// status, and none of another.
        /// </summary>
        [Fact]
        public void PuestoObtenerDaLosPuestosDeLaSeccion()
        {
            string recinto = Insertar("INSERT INTO dbo.\"Recinto\" (\"Nombre\", \"NumeroSalas\", \"StatusID\") VALUES ('Coliseo', 1, 1)");
            string sala = Insertar("INSERT INTO dbo.\"Sala\" (\"Nombre\", \"Capacidad\", \"RecintoID\", \"StatusID\") VALUES ('Sala', 10, " + recinto + ", 1)");
            string distribucion = Insertar("INSERT INTO dbo.\"Distribucion\" (\"Nombre\", \"SalaID\", \"StatusID\", \"ConMapaHTML\", \"IsListBestSeat\", \"IsMap\", \"LastModified\") VALUES ('General', " + sala + ", 1, true, false, true, now())");
            string zona = Insertar("INSERT INTO dbo.\"Zona\" (\"Nombre\", \"DistribucionID\", \"StatusID\", \"Orden\", \"Peso\") VALUES ('Platea', " + distribucion + ", 1, 1, 1)");
            string seccion = Insertar("INSERT INTO dbo.\"Seccion\" (\"Nombre\", \"ZonaID\", \"StatusID\", \"Capacidad\", \"LastModified\", \"MostrarInvertido\", \"Peso\") VALUES ('A', " + zona + ", 1, 2, now(), false, 1)");
            string otra = Insertar("INSERT INTO dbo.\"Seccion\" (\"Nombre\", \"ZonaID\", \"StatusID\", \"Capacidad\", \"LastModified\", \"MostrarInvertido\", \"Peso\") VALUES ('B', " + zona + ", 1, 2, now(), false, 1)");
            string columnas = "(\"Fila\", \"Numero\", \"Peso\", \"Imagen\", \"Color\", \"SeccionID\", \"StatusID\", \"Ponderacion\", \"Numeracion\")";
            // The first seat has a two-byte bytea image; the second has none and is StatusID 20.
            string p1 = Insertar("INSERT INTO dbo.\"Puesto\" " + columnas + " VALUES ('A', '1', 0, '\\x0102'::bytea, '#FF0000', " + seccion + ", 1, 0, 1)");
            string p2 = Insertar("INSERT INTO dbo.\"Puesto\" " + columnas + " VALUES ('A', '2', 0, NULL, '#FFFFFF', " + seccion + ", 20, 0, 2)");
            // A seat in section B with the same number as A's first; it must not appear.
            Insertar("INSERT INTO dbo.\"Puesto\" " + columnas + " VALUES ('B', '1', 0, NULL, '#FFFFFF', " + otra + ", 1, 0, 1)");

            // Sorted by ID because the service's order is not under test.
            var puestos = JArray.Parse(Get("Puesto/Obtener?seccionID=" + seccion)).OrderBy(p => (int)p["ID"]).ToArray();
            Assert.Equal(new[] { p1, p2 }, puestos.Select(p => (string)p["ID"]));
            // The stored image bytes come back encoded as the text asserted, and a NULL image as a
            // JSON null.
            Assert.Equal("AQI=", (string)puestos[0]["Imagen"]);
            Assert.Equal("#FF0000", (string)puestos[0]["Color"]);
            // StatusID 1 reads as Activo and 20 as Eliminado.
            Assert.Equal("Activo", (string)puestos[0]["Status"]);
            Assert.Equal(JTokenType.Null, puestos[1]["Imagen"].Type);
            Assert.Equal("2", (string)puestos[1]["Numero"]);
            Assert.Equal("Eliminado", (string)puestos[1]["Status"]);
            // SeccionID is a JSON number, so the Insertar text is parsed before comparing.
            Assert.Equal(int.Parse(seccion), (int)puestos[1]["SeccionID"]);
        }

        [Fact]
        public void PuestoAgregarPuestoWebTraeLosPuestosDelSectorDelMapa()
        {
            // The seats come from the seat-map service (stubs/MapasTM, map 501): sector Izquierda
            // of the zone whose web ID is the section's zone's ZonaWebID.
            string recinto = Insertar("INSERT INTO dbo.\"Recinto\" (\"Nombre\", \"NumeroSalas\", \"StatusID\") VALUES ('Auditorio', 1, 1)");
            string sala = Insertar("INSERT INTO dbo.\"Sala\" (\"Nombre\", \"Capacidad\", \"RecintoID\", \"StatusID\") VALUES ('Sala', 10, " + recinto + ", 1)");
            // MapaWebIDNew 501 on the layout and ZonaWebID 9101 on the zone tie these rows to map
            // 501 of the seat-map service.
            string distribucion = Insertar("INSERT INTO dbo.\"Distribucion\" (\"Nombre\", \"SalaID\", \"StatusID\", \"ConMapaHTML\", \"IsListBestSeat\", \"IsMap\", \"LastModified\", \"MapaWebIDNew\") VALUES ('Web', " + sala + ", 1, true, false, true, now(), 501)");
            string zona = Insertar("INSERT INTO dbo.\"Zona\" (\"Nombre\", \"DistribucionID\", \"StatusID\", \"Orden\", \"Peso\", \"ZonaWebID\") VALUES ('Platea', " + distribucion + ", 1, 1, 1, 9101)");
            string seccion = Insertar("INSERT INTO dbo.\"Seccion\" (\"Nombre\", \"ZonaID\", \"StatusID\", \"Capacidad\", \"LastModified\", \"MostrarInvertido\", \"Peso\") VALUES ('Izquierda', " + zona + ", 1, 3, now(), false, 1)");
            // namesection is sent as a JSON string, quotes included; idsection names the section
            // that receives the seats.
            var campos = new Dictionary<string, string> { { "mapid", "501" }, { "namesection", "\"Izquierda\"" }, { "idsection", seccion } };
            // Local helpers so the import can be repeated: Importar posts the same form and
            // returns the body, and Puestos lists the section's stored seats ordered by web ID.
            string Importar() => sitio.Http.PostAsync(sitio.Url + "/Montaje/Puesto/AgregarPuestoWeb", new FormUrlEncodedContent(campos)).Result.Content.ReadAsStringAsync().Result;
            // Each row reads web ID|row|number|Numeracion|Ponderacion|color|status, with the web
            // ID trimmed before joining.
            string[] Puestos() => EsquemaTests.Psql("SELECT trim(\"IDPuestoWeb\") || '|' || \"Fila\" || '|' || \"Numero\" || '|' || \"Numeracion\" || '|' || \"Ponderacion\" || '|' || \"Color\" || '|' || \"StatusID\" FROM dbo.\"Puesto\" WHERE \"SeccionID\" = " + seccion + " ORDER BY \"IDPuestoWeb\"");
            // Seat A3 expects Numeracion 2 and B1 expects 1, so Numeracion counts places within
            // the row, while Ponderacion runs 1 to 3 across the sector; every seat is white and
            // active.
            var esperados = new[] { "800001|A|1|1|1|#FFFFFF|1", "800002|A|3|2|2|#FFFFFF|1", "800003|B|1|1|3|#FFFFFF|1" };

            Assert.Equal("true", Importar());
            Assert.Equal(esperados, Puestos());
            // A second import adds only the seats not stored yet: none.
            Assert.Equal("true", Importar());
            Assert.Equal(esperados, Puestos());
        }

        [Fact]
        public void PuestoAgregarPuestoWebSinMapaEsFaltaDeParametro()
        {
            // Same form as the import but with no mapid field.
            HttpResponseMessage r = sitio.Http.PostAsync(sitio.Url + "/Montaje/Puesto/AgregarPuestoWeb",
                new FormUrlEncodedContent(new Dictionary<string, string> { { "namesection", "\"A\"" }, { "idsection", "1" } })).Result;
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            var error = JObject.Parse(r.Content.ReadAsStringAsync().Result);
            Assert.Equal(2001, (int)error["Code"]);
            Assert.Equal("Faltó definir el parametro\u00A0(Mapa).", (string)error["Message"]);
        }

        [Fact]
        public void RecintoSincronizadoresCreanElRecintoDelMapaYSusPuestos()
        {
            // Map 502 of the seat-map service (stubs/MapasTM): Teatro Sur, Bahia Blanca (BA),
            // Argentina; zone Balcon (9201) with sectors s502a (2 seats) and s502b (1 seat, no
            // name), and the free-allocation zone Pista (9202).
            string pais = Insertar("INSERT INTO dbo.\"Pais\" (\"Nombre\", \"Moneda\", \"ISO\", \"PorDefecto\", \"MostrarDecimales\") VALUES ('Argentina', 'ARS', 'AR', false, true)");
            // Step one asks for map 502 and creates its venue, hall, layout, zones and sections,
            // answering the zones as JSON; the new city is expected under the country inserted
            // just above.
            HttpResponseMessage r = sitio.Http.PostAsync(sitio.Url + "/Montaje/Recinto/SincronizadorServicio1",
                new FormUrlEncodedContent(new Dictionary<string, string> { { "ID", "502" } })).Result;
            string cuerpo = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, cuerpo);
            var zonas = JArray.Parse(cuerpo);
            // Each zone reads name|web ID|sections, each section name:web ID:capacity. Sector
            // s502b has no name and takes its zone's, Balcon; the free-allocation zone Pista gets
            // one section with no web ID and capacity 0. The order Balcon then Pista is what lets
            // zonas[0] and zonas[1] be used below.
            Assert.Equal(new[] { "Balcon|9201|Balcon Norte:s502a:2,Balcon:s502b:1", "Pista|9202|Pista::0" }, zonas.Select(z =>
                (string)z["Nombre"] + "|" + (string)z["ZonaWebID"] + "|" + string.Join(",", z["Secciones"].Select(x => (string)x["Nombre"] + ":" + (string)x["SeccionWebID"] + ":" + (string)x["Capacidad"]))));

            // The venue, its address in a new city of the country, its room and the map's layout.
            Assert.Equal(new[] { "Teatro Sur|Av. Costanera 500|8000|Bahia Blanca|BA|" + pais + "|Sala Sur|Mapa Sur|true|true" }, EsquemaTests.Psql(
                "SELECT r.\"Nombre\" || '|' || d.\"Calle1\" || '|' || d.\"Zipcode\" || '|' || c.\"Ciudad\" || '|' || e.\"Abreviacion\" || '|' || c.\"PaisID\" || '|' || s.\"Nombre\" || '|' || di.\"Nombre\" || '|' || di.\"IsMap\" || '|' || di.\"IsListBestSeat\" " +
                "FROM dbo.\"Recinto\" r JOIN dbo.\"Direccion\" d ON d.\"ID\" = r.\"DireccionID\" JOIN dbo.\"CiudadRecinto\" c ON c.\"ID\" = d.\"CiudadRecintoID\" JOIN dbo.\"Estado\" e ON e.\"ID\" = c.\"EstadoID\" " +
                "JOIN dbo.\"Sala\" s ON s.\"RecintoID\" = r.\"ID\" JOIN dbo.\"Distribucion\" di ON di.\"SalaID\" = s.\"ID\" WHERE r.\"RecintoWebIDNew\" = 7002 AND di.\"MapaWebIDNew\" = 502"));

            // The second step brings the seats of the zone's sectors into their sections.
            string balcon = (string)zonas[0]["ID"];
            // Step two takes the Balcon zone's ID and fills its sections with the seats of sectors
            // s502a and s502b.
            r = sitio.Http.PostAsync(sitio.Url + "/Montaje/Recinto/SincronizadorServicio2",
                new FormUrlEncodedContent(new Dictionary<string, string> { { "ZonaID", balcon } })).Result;
            Assert.Equal("true", r.Content.ReadAsStringAsync().Result);
            // Rows read sector web ID|seat web ID|row|number; s502b's only seat sits in row 2,
            // number 1.
            Assert.Equal(new[] { "s502a|810001|1|1", "s502a|810002|1|2", "s502b|810003|2|1" }, EsquemaTests.Psql(
                "SELECT s.\"SeccionWebID\" || '|' || trim(p.\"IDPuestoWeb\") || '|' || p.\"Fila\" || '|' || p.\"Numero\" FROM dbo.\"Puesto\" p " +
                "JOIN dbo.\"Seccion\" s ON s.\"ID\" = p.\"SeccionID\" WHERE s.\"ZonaID\" = " + balcon + " ORDER BY 1"));

            // The third gives the free-allocation zone's section its capacity.
            string pista = (string)zonas[1]["ID"];
            // Step three goes through the checking Post helper, which fails on any non-200 status,
            // and sets Pista's single section to 250.
            Assert.Equal("true", Post("Recinto/SincronizadorServicio3", new Dictionary<string, string> { { "ZonaID", pista }, { "Capacidad", "250" } }));
            Assert.Equal(new[] { "Pista|250" }, EsquemaTests.Psql("SELECT \"Nombre\" || '|' || \"Capacidad\" FROM dbo.\"Seccion\" WHERE \"ZonaID\" = " + pista));
        }

        [Fact]
        public void IntegracionSincronizarMapaTeravisionTraeElMapaConSusPuestos()
        {
            // Map 501 of stubs/MapasTM: zone Platea (9101) with sectors g1 (3 seats) and g2 (1 seat),
            // and the free-allocation zone Campo (9102), whose capacity is set apart (SincronizadorServicio3).
            // The map's city stands already, so the venue needs no country of its own.
            EsquemaTests.Psql("INSERT INTO dbo.\"Pais\" (\"ID\", \"Nombre\", \"Moneda\", \"ISO\", \"PorDefecto\", \"MostrarDecimales\") VALUES (37002, 'Pais 37002', 'ARS', 'AR', false, true); " +
                "INSERT INTO dbo.\"Estado\" (\"ID\", \"PaisID\", \"Nombre\") VALUES (37002, 37002, 'Santa Fe'); " +
                "INSERT INTO dbo.\"CiudadRecinto\" (\"ID\", \"Ciudad\", \"PaisID\", \"EstadoID\", \"ContieneImagen\", \"PorDefecto\") VALUES (37002, 'Rosario', 37002, 37002, false, false)");
            // This route lies outside /Montaje/ and runs the whole import for map 501 in one GET,
            // answering the text true. The check below wraps SeccionWebID in coalesce because in
            // PostgreSQL || with a NULL yields NULL and Campo's section has no web ID; it picks
            // the 9101 sections by g1 and g2, which leaves out the Izquierda section another test
            // stores under a zone with ZonaWebID 9101 and no section web ID.
            Assert.Equal("true", sitio.Http.GetStringAsync(sitio.Url + "/Lorvarix/Integracion/SincronizarMapaTeravision?mapawebid=501").Result);
            // Each section holds its sector's seats, and its capacity is their count.
            Assert.Equal(new[] { "9101|g1|Izquierda|3|3", "9101|g2|Derecha|1|1", "9102||Campo|0|0" }, EsquemaTests.Psql(
                "SELECT z.\"ZonaWebID\" || '|' || coalesce(s.\"SeccionWebID\", '') || '|' || s.\"Nombre\" || '|' || s.\"Capacidad\" || '|' || (SELECT count(*) FROM dbo.\"Puesto\" p WHERE p.\"SeccionID\" = s.\"ID\") " +
                "FROM dbo.\"Seccion\" s JOIN dbo.\"Zona\" z ON z.\"ID\" = s.\"ZonaID\" WHERE z.\"ZonaWebID\" = 9102 OR s.\"SeccionWebID\" IN ('g1', 'g2') ORDER BY 1"));
        }

        /// <summary>
        /// Posts a form under /Montaje/, asserts a 200 with route, status and body in the failure
        /// message, and returns the body.
        /// </summary>
        string Post(string ruta, Dictionary<string, string> campos)
        {
            HttpResponseMessage r = sitio.Http.PostAsync(sitio.Url + "/Montaje/" + ruta, new FormUrlEncodedContent(campos)).Result;
            string cuerpo = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, ruta + ": " + r.StatusCode + " " + cuerpo);
            return cuerpo;
        }

        [Fact]
        public void RecintoAgregarZonaSeccionSGBLightAgregaLaZonaConSuSeccion()
        {
            string recinto = Insertar("INSERT INTO dbo.\"Recinto\" (\"Nombre\", \"NumeroSalas\", \"StatusID\") VALUES ('Estadio', 1, 1)");
            string sala = Insertar("INSERT INTO dbo.\"Sala\" (\"Nombre\", \"Capacidad\", \"RecintoID\", \"StatusID\") VALUES ('Cancha', 10, " + recinto + ", 1)");
            // The layout is plain: ConMapaHTML, IsListBestSeat and IsMap all false.
            string distribucion = Insertar("INSERT INTO dbo.\"Distribucion\" (\"Nombre\", \"SalaID\", \"StatusID\", \"ConMapaHTML\", \"IsListBestSeat\", \"IsMap\", \"LastModified\") VALUES ('Light', " + sala + ", 1, false, false, false, now())");
            // zona and seccion are JSON, the section with no zone ID of its own; the answer is the
            // new zone's ID, which the query then uses to find the section joined to it.
            string zona = Post("Recinto/AgregarZonaSeccionSGBLight", new Dictionary<string, string>
            {
                { "zona", "{\"Nombre\":\"General\",\"Numerada\":\"N\",\"Peso\":3,\"Orden\":2,\"Color\":\"#123456\",\"Puerta\":\"B\",\"DistribucionID\":" + distribucion + ",\"StatusID\":1}" },
                { "seccion", "{\"Nombre\":\"General\",\"Capacidad\":500,\"Peso\":1,\"Color\":\"#654321\",\"Puerta\":\"B\",\"MostrarMapaInvertido\":true,\"StatusID\":1}" }
            });
            // int.Parse throws on a non-numeric body; a parsed ID must be positive.
            Assert.True(int.Parse(zona) > 0, zona);
            // The section's MostrarMapaInvertido lands in the MostrarInvertido column; the
            // section's Peso and Puerta are not checked.
            Assert.Equal(new[] { "General|N|3|2|#123456|" + distribucion + "|General|500|#654321|true" }, EsquemaTests.Psql(
                "SELECT z.\"Nombre\" || '|' || z.\"Numerada\" || '|' || z.\"Peso\" || '|' || z.\"Orden\" || '|' || z.\"Color\" || '|' || z.\"DistribucionID\" || '|' || s.\"Nombre\" || '|' || s.\"Capacidad\" || '|' || s.\"Color\" || '|' || s.\"MostrarInvertido\" " +
                "FROM dbo.\"Zona\" z JOIN dbo.\"Seccion\" s ON s.\"ZonaID\" = z.\"ID\" WHERE z.\"ID\" = " + zona));
        }

        [Fact]
        public void RecintoAgregarRecintoWebCreaElRecintoConSuMapa()
        {
            // The country is found by the name the venue's Pais carries, Surinam; city Cuenca and
            // state Azuay are new to it.
            Insertar("INSERT INTO dbo.\"Pais\" (\"Nombre\", \"Moneda\", \"ISO\", \"NombreEspañol\", \"PorDefecto\", \"MostrarDecimales\") VALUES ('Surinam', 'SRD', 'SR', 'Surinam', false, true)");
            string recinto = "{\"Nombre\":\"Coliseo Norte\",\"NumeroSalas\":1,\"StatusID\":1,\"RecintoWebID\":66001,\"coordenadasGoogleMaps\":\"-0.2,-78.5\"," +
                "\"Direccion\":{\"calle1\":\"Av. Amazonas 10\",\"calle2\":\"\",\"ZipCode\":\"170135\",\"ciudadRecinto\":{\"ciudad\":\"Cuenca\",\"Estado\":\"Azuay\",\"Pais\":{\"Nombre\":\"Surinam\"}}}}";
            // One zone with one sector of 40 seats, and the map image is the small PNG above.
            string mapa = "{\"ID\":66101,\"ImageByte\":\"" + Png + "\",\"DescriptionMap\":\"Mapa Norte\",\"AuditoriumName\":\"Sala Norte\",\"Zones\":[{\"ID\":66201,\"Description\":\"Tribuna\",\"color\":\"#ABCDEF\",\"Sectors\":[{\"ID\":\"t1\",\"Name\":\"Tribuna A\",\"color\":\"#ABCDEF\",\"SeatsQuantity\":40}]}]}";
            // The answer lists the sections created, here one.
            var secciones = JArray.Parse(Post("Recinto/AgregarRecintoWeb", new Dictionary<string, string> { { "recinto", recinto }, { "MapWeb", mapa } }));
            var seccion = (JObject)Assert.Single(secciones);
            // The section takes the sector's name.
            Assert.Equal("Tribuna A", (string)seccion["Nombre"]);

            // The venue in a new city (its own big city) with a new state of the country, its room,
            // the map's layout, the zone and its section with the seats the map counts.
            Assert.Equal(new[] { "Coliseo Norte|-0.2,-78.5|Av. Amazonas 10|Cuenca|Azuay|Surinam|Sala Norte|Mapa Norte|Tribuna|#ABCDEF|Tribuna A|40|true" }, EsquemaTests.Psql(
                "SELECT r.\"Nombre\" || '|' || r.\"GoogleMaps\" || '|' || d.\"Calle1\" || '|' || c.\"Ciudad\" || '|' || e.\"Nombre\" || '|' || p.\"Nombre\" || '|' || sa.\"Nombre\" || '|' || di.\"Nombre\" || '|' || " +
                "z.\"Nombre\" || '|' || z.\"Color\" || '|' || s.\"Nombre\" || '|' || s.\"Capacidad\" || '|' || (ag.\"AgrupaciondeCiudad\" = c.\"ID\") " +
                "FROM dbo.\"Recinto\" r JOIN dbo.\"Direccion\" d ON d.\"ID\" = r.\"DireccionID\" JOIN dbo.\"CiudadRecinto\" c ON c.\"ID\" = d.\"CiudadRecintoID\" " +
                "JOIN dbo.\"Estado\" e ON e.\"ID\" = c.\"EstadoID\" JOIN dbo.\"Pais\" p ON p.\"ID\" = e.\"PaisID\" AND p.\"ID\" = c.\"PaisID\" JOIN dbo.\"AgruparCiudades\" ag ON ag.\"CiudadRecintoID\" = c.\"ID\" " +
                "JOIN dbo.\"Sala\" sa ON sa.\"RecintoID\" = r.\"ID\" JOIN dbo.\"Distribucion\" di ON di.\"SalaID\" = sa.\"ID\" AND di.\"MapaWebID\" = 66101 " +
                "JOIN dbo.\"Zona\" z ON z.\"DistribucionID\" = di.\"ID\" AND z.\"ZonaWebID\" = 66201 JOIN dbo.\"Seccion\" s ON s.\"ZonaID\" = z.\"ID\" WHERE r.\"RecintoWebID\" = 66001"));
            // The answered section ID is the one stored under zone 66201.
            Assert.Equal((string)seccion["ID"], EsquemaTests.Psql("SELECT s.\"ID\" FROM dbo.\"Seccion\" s JOIN dbo.\"Zona\" z ON z.\"ID\" = s.\"ZonaID\" WHERE z.\"ZonaWebID\" = 66201")[0]);

            // A venue added without a logo is read back without one.
            var detalles = JObject.Parse(Get("Recinto/Detalles?ID=" + EsquemaTests.Psql("SELECT \"ID\" FROM dbo.\"Recinto\" WHERE \"RecintoWebID\" = 66001")[0]));
            Assert.Equal("Coliseo Norte", (string)detalles["Nombre"]);
            // Logo is present in the JSON, as null.
            Assert.Equal(JTokenType.Null, detalles["Logo"].Type);

            // A map without zones fails once the venue is stored: the service's own fault, not the rollback's crash.
            HttpResponseMessage r = sitio.Http.PostAsync(sitio.Url + "/Montaje/Recinto/AgregarRecintoWeb", new FormUrlEncodedContent(new Dictionary<string, string> {
                { "recinto", recinto.Replace("66001", "66002") }, { "MapWeb", "{\"ID\":66102,\"DescriptionMap\":\"Mapa Sur\",\"AuditoriumName\":\"Sala Sur\"}" } })).Result;
            // Only the web ID in the venue JSON changes, so the same city and state data are sent
            // again; 204 No Content is the status expected for this failure.
            Assert.Equal(HttpStatusCode.NoContent, r.StatusCode);
        }

        [Fact]
        public void RecintoSalaRecintoWebAgregaLaSalaDelMapaAUnRecinto()
        {
            // The venue exists beforehand; SalaRecintoWeb adds to it a hall, layout, zone and
            // section from the map.
            string recinto = Insertar("INSERT INTO dbo.\"Recinto\" (\"Nombre\", \"NumeroSalas\", \"StatusID\") VALUES ('Centro de Convenciones', 1, 1)");
            // A map without an image (ImageByte).
            string mapa = "{\"ID\":67101,\"DescriptionMap\":\"Mapa Salon\",\"AuditoriumName\":\"Salon B\",\"Zones\":[{\"ID\":67201,\"Description\":\"Mesas\",\"Sectors\":[{\"ID\":\"m1\",\"Name\":\"\",\"SeatsQuantity\":12}]}]}";
            // The answer is the list of created sections, one here.
            var seccion = (JObject)Assert.Single(JArray.Parse(Post("Recinto/SalaRecintoWeb", new Dictionary<string, string> { { "recintoid", recinto }, { "MapWeb", mapa } })));
            // A sector without a name takes its zone's.
            Assert.Equal("Mesas", (string)seccion["Nombre"]);
            // Capacity 12 comes from the sector's SeatsQuantity, and the section's name repeats
            // the zone's, Mesas.
            Assert.Equal(new[] { "Salon B|Mapa Salon|Mesas|Mesas|12" }, EsquemaTests.Psql(
                "SELECT sa.\"Nombre\" || '|' || di.\"Nombre\" || '|' || z.\"Nombre\" || '|' || s.\"Nombre\" || '|' || s.\"Capacidad\" FROM dbo.\"Sala\" sa " +
                "JOIN dbo.\"Distribucion\" di ON di.\"SalaID\" = sa.\"ID\" AND di.\"MapaWebID\" = 67101 JOIN dbo.\"Zona\" z ON z.\"DistribucionID\" = di.\"ID\" " +
                "JOIN dbo.\"Seccion\" s ON s.\"ZonaID\" = z.\"ID\" WHERE sa.\"RecintoID\" = " + recinto));
        }

        [Fact]
        public void MapaTestGuardaElMapaSVGConSusSeccionesYPuestos()
        {
            string recinto = Insertar("INSERT INTO dbo.\"Recinto\" (\"Nombre\", \"NumeroSalas\", \"StatusID\") VALUES ('Teatro SVG', 1, 1)");
            string sala = Insertar("INSERT INTO dbo.\"Sala\" (\"Nombre\", \"Capacidad\", \"RecintoID\", \"StatusID\") VALUES ('Sala', 10, " + recinto + ", 1)");
            // LastModified in whole seconds, as datetime keeps it: the layout's update checks it.
            string distribucion = Insertar("INSERT INTO dbo.\"Distribucion\" (\"Nombre\", \"SalaID\", \"StatusID\", \"ConMapaHTML\", \"IsListBestSeat\", \"IsMap\", \"LastModified\") VALUES ('SVG', " + sala + ", 1, true, false, true, '2026-01-01 10:00:00')");
            // Builds one map element as JSON; section and color are spliced raw, so callers pass a
            // quoted string or null, while the other fields are always quoted strings.
            string Elemento(int id, string seccion, string color, string espuesto, string fila, string puesto) =>
                "{\"ID\":" + id + ",\"section\":" + seccion + ",\"color\":" + color + ",\"espuesto\":\"" + espuesto + "\",\"fila\":\"" + fila + "\",\"puesto\":\"" + puesto + "\",\"X\":\"10\",\"Y\":\"20\",\"R\":\"5\",\"tipo\":\"circle\"}";
            // Two seats of section Platea and a label outside every section.
            string elementos = "[" + Elemento(1, "\"Platea\"", "\"#FF0000\"", "true", "A", "1") + "," + Elemento(2, "\"Platea\"", "\"#FF0000\"", "TRUE", "A", "2") + "," + Elemento(3, "null", "null", "false", "", "") + "]";
            // The two seats give espuesto as true and TRUE and both end up as seats, so the flag
            // is read whatever its case; the third element has no section. The answer is the new
            // map's ID.
            string mapa = Post("Mapa/test", new Dictionary<string, string>
            {
                { "elemento", elementos },
                { "imagen", "" },
                { "Variable", "{\"numero\":\"7\",\"cont_fila\":2,\"RecNumber\":3,\"LblNumber\":4,\"Nombre\":\"Mapa SVG\",\"DistribucionID\":" + distribucion + "}" },
                { "path", "[\"M0 0 L10 10\",\"M5 5 L15 15\"]" }
            });
            // The Variable fields land in the map row, numero 7 in num, cont_fila 2 in cont_filas,
            // RecNumber 3 and LblNumber 4 in LblNum, and the layout's MapaSVGID now points at the
            // new map.
            Assert.Equal(new[] { "Mapa SVG|7|2|3|4|" + mapa }, EsquemaTests.Psql(
                "SELECT m.\"Nombre\" || '|' || m.\"num\" || '|' || m.\"cont_filas\" || '|' || m.\"RecNumber\" || '|' || m.\"LblNum\" || '|' || d.\"MapaSVGID\" FROM dbo.\"mapas\" m, dbo.\"Distribucion\" d WHERE m.\"ID\" = " + mapa + " AND d.\"ID\" = " + distribucion));
            // Each path string becomes one Path row, kept in the order sent.
            Assert.Equal(new[] { "M0 0 L10 10", "M5 5 L15 15" }, EsquemaTests.Psql("SELECT \"Path\" FROM dbo.\"Path\" WHERE \"MapaID\" = " + mapa + " ORDER BY \"ID\""));
            // The section makes a zone (tied to the map's section) with one section of two seats,
            // each seat tied to its map element.
            Assert.Equal(new[] { "Platea|#FF0000|Platea|2|A|1|#FF0000", "Platea|#FF0000|Platea|2|A|2|#FF0000" }, EsquemaTests.Psql(
                "SELECT z.\"Nombre\" || '|' || z.\"Color\" || '|' || s.\"Nombre\" || '|' || s.\"Capacidad\" || '|' || p.\"Fila\" || '|' || p.\"Numero\" || '|' || p.\"Color\" " +
                "FROM dbo.\"MapaSeccion\" ms JOIN dbo.\"Zona\" z ON z.\"ZonaWebIDSVG\" = ms.\"ID\" AND z.\"DistribucionID\" = " + distribucion + " JOIN dbo.\"Seccion\" s ON s.\"ZonaID\" = z.\"ID\" " +
                "JOIN dbo.\"Puesto\" p ON p.\"SeccionID\" = s.\"ID\" JOIN dbo.\"MapaElementos\" e ON e.\"ID\" = p.\"PuestoWebIDSVG\" AND trim(p.\"IDPuestoWeb\") = e.\"ID\"::text AND e.\"MapaSeccionID\" = ms.\"ID\" " +
                "WHERE ms.\"MapaID\" = " + mapa + " ORDER BY p.\"Numero\""));
            // The label is kept as an element of the map, in black.
            Assert.Equal(new[] { "false|black" }, EsquemaTests.Psql("SELECT \"EsPuesto\" || '|' || \"Color\" FROM dbo.\"MapaElementos\" WHERE \"MapaID\" = " + mapa + " AND \"MapaSeccionID\" IS NULL"));
        }

        [Fact]
        public void MapaTest1GuardaElMapaYSuDibujoEnJS()
        {
            string recinto = Insertar("INSERT INTO dbo.\"Recinto\" (\"Nombre\", \"NumeroSalas\", \"StatusID\") VALUES ('Teatro JS', 1, 1)");
            string sala = Insertar("INSERT INTO dbo.\"Sala\" (\"Nombre\", \"Capacidad\", \"RecintoID\", \"StatusID\") VALUES ('Sala', 10, " + recinto + ", 1)");
            string distribucion = Insertar("INSERT INTO dbo.\"Distribucion\" (\"Nombre\", \"SalaID\", \"StatusID\", \"ConMapaHTML\", \"IsListBestSeat\", \"IsMap\", \"LastModified\") VALUES ('JS', " + sala + ", 1, true, false, true, '2026-01-01 10:00:00')");
            // The seat's transform takes characters 97 to 102 of its matrix.
            string matrix = new string('0', 97) + "123456";
            // Both elements have ID 0, so the service assigns them; the second is a text label,
            // espuesto false, with its own text, fill and position. The six characters after the
            // 97 zeros are 1 to 6, and each becomes one value of the transform in the drawing
            // checked below.
            string elementos = "[{\"ID\":0,\"section\":\"Palco\",\"color\":\"#00AA00\",\"espuesto\":\"true\",\"discapacitado\":\"false\",\"fila\":\"B\",\"puesto\":\"5\",\"X\":\"10.5\",\"Y\":\"20\",\"R\":\"4\",\"matrix\":\"" + matrix + "\"}," +
                "{\"ID\":0,\"espuesto\":\"false\",\"first\":\"x\",\"last\":\"\",\"text\":\"Fila B\",\"fill\":\"#000000\",\"iscontainer\":\"false\",\"X\":\"1\",\"Y\":\"2\",\"matrix\":\"" + matrix + "\"}]";
            // test1 answers only true, so the map is found afterwards by its name, which this test
            // alone uses.
            Assert.Equal("true", Post("Mapa/test1", new Dictionary<string, string>
            {
                { "elemento", elementos },
                { "imagen", "" },
                { "Variable", "{\"numero\":\"1\",\"cont_fila\":1,\"RecNumber\":1,\"LblNumber\":1,\"Nombre\":\"Mapa JS 9402\",\"DistribucionID\":" + distribucion + "}" },
                { "path", "[\"M1 1\"]" }
            }));
            string mapa = EsquemaTests.Psql("SELECT \"ID\" FROM dbo.\"mapas\" WHERE \"Nombre\" = 'Mapa JS 9402'")[0];
            // Splits the seat's row into ID, web ID, row, number, section name, capacity, section
            // web ID and zone web ID.
            string[] puesto = EsquemaTests.Psql("SELECT p.\"ID\" || '|' || trim(p.\"IDPuestoWeb\") || '|' || p.\"Fila\" || '|' || p.\"Numero\" || '|' || s.\"Nombre\" || '|' || s.\"Capacidad\" || '|' || s.\"SeccionWebID\" || '|' || z.\"ZonaWebID\" " +
                "FROM dbo.\"Puesto\" p JOIN dbo.\"Seccion\" s ON s.\"ID\" = p.\"SeccionID\" JOIN dbo.\"Zona\" z ON z.\"ID\" = s.\"ZonaID\" WHERE z.\"DistribucionID\" = " + distribucion)[0].Split('|');
            // The seat's web ID is its element's ID, the key the generated drawing uses.
            string elemento = puesto[1];
            string mapaSeccion = EsquemaTests.Psql("SELECT \"ID\" FROM dbo.\"MapaSeccion\" WHERE \"MapaID\" = " + mapa)[0];
            // Past ID and web ID the row must read B, 5, Palco, capacity 1, and the map section's
            // ID as both the section's and the zone's web ID.
            Assert.Equal(new[] { "B", "5", "Palco", "1", mapaSeccion, mapaSeccion }, puesto.Skip(2));

            // The drawing goes to blob storage as mapas-<map>.js.
            string puerto = System.Environment.GetEnvironmentVariable("ZALLADOR_BLOB_PORT") ?? "10000";
            string js = sitio.Http.GetStringAsync("http://127.0.0.1:" + puerto + "/devstoreaccount1/imagenestmchile/mapas-" + mapa + ".js").Result;
            // X 10.5, Y 20 and R 4 make the circle, the six matrix digits its transform, and the
            // seat's ID and section name are attached as data.
            Assert.Contains("obj[" + elemento + "] = p1.circle(10.5,20,4).transform(['m',1,2,3,4,5,6]).data('ID', '" + elemento + "').data('Zona', 'Palco')", js);
            Assert.Contains("p1.text(1, 2, 'Fila B')", js);
            // The script ends by calling blqpuestos inside its closing brace.
            Assert.EndsWith("blqpuestos();}", js);
        }

        [Fact]
        public void MapaOrdenarAgrupaLosPuestosEnFilasYColumnas()
        {
            // Five points sent out of order: a and b share y 5 and c, d and e share y 9; a and c
            // share x 10, b and d share x 20, and e stands alone at x 30.
            string puestos = "[{\"x\":20,\"y\":5,\"ID\":\"b\"},{\"x\":10,\"y\":5,\"ID\":\"a\"},{\"x\":10,\"y\":9,\"ID\":\"c\"},{\"x\":20,\"y\":9,\"ID\":\"d\"},{\"x\":30,\"y\":9,\"ID\":\"e\"}]";
            HttpResponseMessage r = sitio.Http.PostAsync(sitio.Url + "/Montaje/Mapa/ordenar",
                new FormUrlEncodedContent(new Dictionary<string, string> { { "puestos", puestos } })).Result;
            string cuerpo = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, cuerpo);
            var c = JObject.Parse(cuerpo);
            // Rows by y, each ordered by x; columns by x, each ordered by y.
            Assert.Equal(new[] { "a,b", "c,d,e" }, c["filas"].Select(f => string.Join(",", f["row_id"].Select(i => (string)i["ID"]))));
            // Traced: y 5 gives a at 10 then b at 20, y 9 gives c, d, e; x 10 gives a at 5 then c
            // at 9, x 20 gives b then d, and x 30 gives e.
            Assert.Equal(new[] { "a,c", "b,d", "e" }, c["columnas"].Select(f => string.Join(",", f["column_id"].Select(i => (string)i["ID"]))));
        }
    }
}
