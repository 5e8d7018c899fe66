/*
 * Drives the city, company, producer and subdomain endpoints under /Montaje over HTTP and checks
 * their answers against seeded PostgreSQL rows, blob files and web.config settings. Every call
 * goes through the shared Sitio fixture's HttpClient and blocks on .Result. Post and PostJson send
 * form fields and Get reads JSON. The constructor's seed runs before each test, and ON CONFLICT DO
 * NOTHING makes repeats harmless, so the tests do not depend on their order. Cities and subdomains
 * take a random six-character suffix so that names, and the domains written to blob storage, do
 * not repeat.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// Cities, companies, producers and subdomains over HTTP: Montaje/Ciudad, Montaje/Empresa,
    /// Montaje/Productora and Montaje/Subdominio.
    /// </summary>
    [Collection("Sitio")]
    public class OrganizacionTests
    {
        /// <summary>
        /// The collection fixture shared by every class in the "Sitio" collection; xUnit runs that
        /// collection's tests one at a time.
        /// </summary>
        readonly Sitio sitio;
        public OrganizacionTests(Sitio sitio)
        {
            this.sitio = sitio;
            // Seeds one country with two states, one city with an address, three companies and
            // three producers whose names all contain 9451. The first company and the first
            // producer are active (StatusID 1) and have the address. The second of each has
            // StatusID 20. The third of each is active but has nothing else. The search tests
            // below count on these three names matching "9451".
            SgbReservacionTests.Sql(@"
INSERT INTO dbo.""Pais"" (""ID"", ""Nombre"", ""Moneda"", ""ISO"", ""NombreEspañol"", ""PorDefecto"", ""MostrarDecimales"") VALUES (9451, 'Chile', 'CLP', 'CL', 'Chile', false, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Estado"" (""ID"", ""PaisID"", ""Abreviacion"", ""Nombre"") VALUES (9451, 9451, 'RM', 'Metropolitana'), (9452, 9451, 'VS', 'Valparaiso') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""CiudadRecinto"" (""ID"", ""Ciudad"", ""Estado"", ""PaisID"", ""EstadoID"", ""ContieneImagen"", ""PorDefecto"") VALUES (9451, 'Providencia', 'Metropolitana', 9451, 9451, false, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Direccion"" (""ID"", ""CiudadRecintoID"", ""Calle1"", ""Calle2"", ""Zipcode"") VALUES (9451, 9451, 'Alameda 100', 'Of. 2', '7500000') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Empresa"" (""ID"", ""StatusID"", ""DireccionID"", ""Nombre"", ""Identificador"", ""IntegracionID"", ""Logo"", ""Principal"", ""Telefono"") VALUES
  (9451, 1, 9451, 'Boleteria Andes 9451', '76.111.111-1', 7, '\x0102'::bytea, true, '+56 2 1234'),
  (9452, 20, NULL, 'Boleteria Sur 9451', NULL, NULL, NULL, false, NULL),
  (9453, 1, NULL, 'Teatro Norte 9451', NULL, NULL, NULL, false, NULL) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Productora"" (""ID"", ""Nombre"", ""Telefonos"", ""Website"", ""AtencionCliente"", ""StatusID"", ""DireccionID"", ""Identificador"") VALUES
  (9451, 'Producciones Andes 9451', '+56 2 555', 'http://andes.example', 'ayuda@andes.example', 1, 9451, 'P-1'),
  (9452, 'PRODUCCIONES Sur 9451', NULL, NULL, NULL, 20, NULL, NULL),
  (9453, 'Producciones Norte 9451', NULL, NULL, NULL, 1, NULL, NULL) ON CONFLICT DO NOTHING;");
        }

        /// <summary>
        /// Turns alternating name/value arguments into a urlencoded form, so Post("x", "a", "1",
        /// "b", "2") sends a=1&amp;b=2. The number of pairs is Length / 2, so an odd trailing
        /// argument is dropped. No arguments sends an empty form.
        /// </summary>
        HttpResponseMessage Post(string ruta, params string[] campos)
        {
            var form = new FormUrlEncodedContent(Enumerable.Range(0, campos.Length / 2).Select(i => new KeyValuePair<string, string>(campos[2 * i], campos[2 * i + 1])));
            return sitio.Http.PostAsync(sitio.Url + "/Montaje/" + ruta, form).Result;
        }

        /// <summary>
        /// Fails the test unless the status is 200, then parses the body as any JSON token: an
        /// object, an array or a bare value.
        /// </summary>
        JToken PostJson(string ruta, params string[] campos)
        {
            HttpResponseMessage r = Post(ruta, campos);
            Assert.Equal(HttpStatusCode.OK, r.StatusCode);
            return JToken.Parse(r.Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// GetStringAsync raises on a non-success status, so it is used only where a 200 is
        /// expected; error answers are read through GetAsync instead.
        /// </summary>
        JToken Get(string ruta) => JToken.Parse(sitio.Http.GetStringAsync(sitio.Url + "/Montaje/" + ruta).Result);

        /// <summary>
        /// Builds the JSON of a city in the seeded state and country. An id of 0 asks for a new
        /// city, and each grouped ID becomes {"ID":n}, so Ciudad("X", 5, 1, 2) ends in
        /// [{"ID":1},{"ID":2}]. The name is pasted in unescaped, so it must hold no quote or
        /// backslash.
        /// </summary>
        static string Ciudad(string nombre, int id = 0, params int[] agrupadas) =>
            "{\"ID\":" + id + ",\"ciudad\":\"" + nombre + "\",\"ObjEstado\":{\"ID\":9451,\"Nombre\":\"Metropolitana\"},\"Pais\":{\"ID\":9451}"
            + ",\"CiudadesAgrupadas\":[" + string.Join(",", agrupadas.Select(a => "{\"ID\":" + a + "}")) + "]}";

        [Fact]
        public void CiudadAgregarAgruparYActualizar()
        {
            // Six hex characters of a new GUID keep each run's city names apart, which matters
            // because the lookups below go by name.
            string n = Guid.NewGuid().ToString("N").Substring(0, 6);
            int santiago = (int)PostJson("Ciudad/Agregar", "ciudad", Ciudad("Santiago" + n))["ID"];
            int maipu = (int)PostJson("Ciudad/Agregar", "ciudad", Ciudad("Maipu" + n))["ID"];
            // The big city is created with the other two as its group.
            int gran = (int)PostJson("Ciudad/Agregar", "ciudad", Ciudad("Gran Santiago" + n, 0, santiago, maipu))["ID"];

            var g = Get("Ciudad/ObtenerCiudadPorID?Ciudad=" + gran);
            Assert.Equal("Gran Santiago" + n, (string)g["ciudad"]);
            Assert.Equal("Metropolitana", (string)g["Estado"]);
            Assert.Equal("CL", (string)g["ObjEstado"]["Pais"]["ISO"]);
            // The group lists the big city itself along with the two it was given; sorting removes
            // any dependence on the order the service returns them in.
            Assert.Equal(new[] { santiago, maipu, gran }, g["CiudadesAgrupadas"].Select(c => (int)c["ID"]).OrderBy(i => i));
            // A grouped city names its big city, with the big city's ID.
            var m = Get("Ciudad/ObtenerCiudadPorID?Ciudad=" + maipu);
            Assert.Equal(gran, (int)m["GranCiudad"]["ID"]);
            Assert.Equal("Gran Santiago" + n, (string)m["GranCiudad"]["ciudad"]);
            // A city that sits inside a group yields no big city under its own name, while the big
            // city's name yields the big city.
            Assert.Empty(Get("Ciudad/ObtenerGranCiudadesPorCiudad?Ciudad=Santiago" + n));
            Assert.Equal(gran, (int)Assert.Single(Get("Ciudad/ObtenerGranCiudadesPorCiudad?Ciudad=Gran%20Santiago" + n))["ID"]);

            // The JSON property is NombreEspanol, spelled without the ñ of the column it is read
            // from.
            Assert.Contains(Get("Ciudad/ObtenerPaises"), p => (int)p["ID"] == 9451 && (string)p["NombreEspanol"] == "Chile");
            Assert.Equal(new[] { "Metropolitana", "Valparaiso" }, Get("Ciudad/ObtenerEstadosPorPais?Pais=9451").Select(e => (string)e["Nombre"]).OrderBy(s => s));

            // Maipu leaves the group and is its own big city again.
            PostJson("Ciudad/Actualizar", "ciudad", Ciudad("Santiago Centro" + n, gran, gran, santiago));
            g = Get("Ciudad/ObtenerCiudadPorID?Ciudad=" + gran);
            Assert.Equal("Santiago Centro" + n, (string)g["ciudad"]);
            // The update renames the big city and replaces its group with exactly the list sent
            // (itself and Santiago), so Maipu drops out.
            Assert.Equal(new[] { santiago, gran }, g["CiudadesAgrupadas"].Select(c => (int)c["ID"]).OrderBy(i => i));
            m = Get("Ciudad/ObtenerCiudadPorID?Ciudad=" + maipu);
            // The ungrouped city's GranCiudad comes back as a JSON null rather than as a missing
            // property, which is why its Type is checked.
            Assert.Equal(JTokenType.Null, m["GranCiudad"].Type);
            // Once ungrouped, a city's own name yields that city as its big city.
            Assert.Equal(maipu, (int)Assert.Single(Get("Ciudad/ObtenerGranCiudadesPorCiudad?Ciudad=Maipu" + n))["ID"]);
        }

        [Fact]
        public void ParametroFaltanteEsBadRequest2001()
        {
            // Each call leaves out a required value in a different way: an empty query value, a
            // POST with an empty form, and an empty ID. All three answer 400 with code 2001 in a
            // JSON body.
            HttpResponseMessage r = sitio.Http.GetAsync(sitio.Url + "/Montaje/Ciudad/ObtenerEstadosPorPais?Pais=").Result;
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            Assert.Equal(2001, (int)JObject.Parse(r.Content.ReadAsStringAsync().Result)["Code"]);
            r = Post("Ciudad/Agregar");
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            Assert.Equal(2001, (int)JObject.Parse(r.Content.ReadAsStringAsync().Result)["Code"]);
            r = sitio.Http.GetAsync(sitio.Url + "/Montaje/Productora/Detalles?ID=").Result;
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            Assert.Equal(2001, (int)JObject.Parse(r.Content.ReadAsStringAsync().Result)["Code"]);
        }

        [Fact]
        public void EmpresaObtenerYBuscar()
        {
            // Company 9451 is the fully seeded one. StatusID 1 reads as "Activo", and the two-byte
            // bytea logo comes back Base64 encoded.
            var e = Get("Empresa/Obtenerporid?ID=9451");
            Assert.Equal("Boleteria Andes 9451", (string)e["Nombre"]);
            Assert.Equal("Activo", (string)e["Status"]);
            Assert.Equal(Convert.ToBase64String(new byte[] { 1, 2 }), (string)e["Logo"]);
            Assert.True((bool)e["principal"]);
            Assert.Equal("Alameda 100", (string)e["Direccion"]["calle1"]);
            Assert.Equal("Providencia", (string)e["Direccion"]["ciudadRecinto"]["ciudad"]);
            Assert.Equal("CLP", (string)e["Direccion"]["ciudadRecinto"]["Pais"]["Moneda"]);

            // The clients send every field; a Status of 0 filters nothing.
            var todas = PostJson("Empresa/buscadorPaginado", "ID", "", "Nombre", "9451", "Status", "0", "cantidad", "10", "pagina", "1");
            // All three seeded names contain 9451, and status 0 filters nothing. They come back by
            // descending ID, and a page size of ten fits them on one page.
            Assert.Equal(new[] { 9453, 9452, 9451 }, todas["Empresas"].Select(x => (int)x["ID"]));
            Assert.Equal(1, (int)todas["cantidadPaginas"]);
            // Status 1 leaves 9451 and 9453. A page size of one makes two pages, and page 2 holds
            // 9451 because 9453 sorts first.
            var activas = PostJson("Empresa/buscadorPaginado", "ID", "", "Nombre", "9451", "Status", "1", "cantidad", "1", "pagina", "2");
            Assert.Equal(2, (int)activas["cantidadPaginas"]);
            Assert.Equal(9451, (int)Assert.Single(activas["Empresas"])["ID"]);   // newest first
            // An ID overrides the other filters: 9452 comes back even though its name lacks
            // "Teatro" and its status is 20, not 1.
            var porId = PostJson("Empresa/buscadorPaginado", "ID", "9452", "Nombre", "Teatro", "Status", "1", "cantidad", "5", "pagina", "1");
            Assert.Equal("Boleteria Sur 9451", (string)Assert.Single(porId["Empresas"])["Nombre"]);
            // Without a page size, one page holds them all.
            Assert.Equal(3, PostJson("Empresa/buscadorPaginado", "Nombre", "9451", "pagina", "1")["Empresas"].Count());
        }

        [Fact]
        public void ProductoraDetallesYBuscar()
        {
            // Producer 9451 exposes its DireccionID as well as the nested address with the seeded
            // city.
            var p = Get("Productora/Detalles?ID=9451");
            Assert.Equal("Producciones Andes 9451", (string)p["Nombre"]);
            Assert.Equal("Activo", (string)p["Status"]);
            Assert.Equal("http://andes.example", (string)p["Website"]);
            Assert.Equal(9451, (int)p["DireccionID"]);
            Assert.Equal("Providencia", (string)p["Direccion"]["ciudadRecinto"]["ciudad"]);

            // The name matches whatever its case; the page is cut from the list sorted newest ID first.
            var sur = PostJson("Productora/buscadorPaginado", "Nombre", "producciones sur 9451", "cantidad", "5", "pagina", "1");
            // The lowercase query finds the mixed-case seeded name, and with no Status given, the
            // status-20 producer is included.
            Assert.Equal(9452, (int)Assert.Single(sur["productora"])["ID"]);
            // Status 1 leaves 9453 and 9451; page 2 of size one is 9451.
            var activas = PostJson("Productora/buscadorPaginado", "Nombre", "9451", "Status", "1", "cantidad", "1", "pagina", "2");
            Assert.Equal(2, (int)activas["cantidadPaginas"]);
            Assert.Equal(9451, (int)Assert.Single(activas["productora"])["ID"]);
        }

        [Fact]
        public void SubdominioConSuCanalYSuSkin()
        {
            // The suffix keeps subdomain names and domains unique across runs, since the skin list
            // in blob storage keeps entries from earlier starts.
            string n = Guid.NewGuid().ToString("N").Substring(0, 6);
            // Adding a subdomain that is not a landing page also creates a channel whose Ente is
            // the subdomain's name; the answer carries both IDs.
            var s = PostJson("Subdominio/AgregarSubdominio", "subdominio", "{\"nombre\":\"andes" + n + "\",\"url\":\"https://andes" + n + ".example/\",\"activo\":true}");
            int id = (int)s["ID"], canal = (int)s["CanalID"];
            Assert.True(id > 0 && canal > 0);
            Assert.Contains(Get("Subdominio/ObtenerCanales"), c => (int)c["ID"] == canal && (string)c["Ente"] == "andes" + n);
            // The channel's password is stored as ObtenerClave gives it, and the channel validates
            // with the password of the settings (canalUsuario, canalPassword).
            Assert.Contains(canal.ToString(), SgbReservacionTests.Sql("SELECT \"ID\" FROM dbo.\"ValidarCanal\"('web', 'web')").Split('\n'));

            // Reads the appSettings entries of the site's web.config under Sitio.Raiz into a
            // key/value map; ToDictionary throws if a key repeats.
            var ajustes = XDocument.Load(Path.Combine(Sitio.Raiz, "ZALLADOR", "web.config")).Descendants("appSettings").Elements("add")
                .ToDictionary(e => (string)e.Attribute("key"), e => (string)e.Attribute("value"));
            // AzureStorageURL is the blob base the site writes skins to. Paths are appended to it
            // directly, so it has to end in a slash.
            string blobs = ajustes["AzureStorageURL"];
            // Adding the subdomain wrote skintest-<channel>.json naming the channel. It also put
            // an entry into SubdominiosSkin.json whose dominio is the URL's host
            // (andes<n>.example) and whose SkinID is the channel ID.
            Assert.Equal(canal, (int)JObject.Parse(sitio.Http.GetStringAsync(blobs + "skin-css/skintest-" + canal + ".json").Result)["canalid"]);
            Assert.Contains(JArray.Parse(sitio.Http.GetStringAsync(blobs + "skin-id/SubdominiosSkin.json").Result),
                x => (string)x["dominio"] == "andes" + n + ".example" && (int)x["SkinID"] == canal);

            var req = new HttpRequestMessage(HttpMethod.Get, sitio.Url + "/Montaje/Subdominio/Consultar?nombre=andes" + n);
            // The request carries a Referer naming another site. The answer is the stored URL as a
            // JSON string, and JToken.ToString gives it back without quotes.
            req.Headers.Referrer = new Uri("https://ventas-uno.example/");
            Assert.Equal("https://andes" + n + ".example/", JToken.Parse(sitio.Http.SendAsync(req).Result.Content.ReadAsStringAsync().Result).ToString());

            // A landing subdomain gets no channel, so its CanalID is 0.
            var landing = PostJson("Subdominio/AgregarSubdominio", "subdominio", "{\"nombre\":\"promo" + n + "\",\"url\":\"https://promo" + n + ".example/\",\"activo\":true,\"Landing\":true}");
            Assert.Equal(0, (int)landing["CanalID"]);
            // The update renames the landing subdomain, changes its URL and attaches it to the
            // first subdomain's channel; the read-back below confirms the name and the channel.
            PostJson("Subdominio/ActualizarSubdominio", "subdominio", "{\"ID\":" + (int)landing["ID"] + ",\"nombre\":\"oferta" + n + "\",\"url\":\"https://oferta" + n + ".example/\",\"CanalID\":" + canal + "}");
            var leido = Get("Subdominio/ObtenerSubdominio?ID=" + (int)landing["ID"]);
            Assert.Equal("oferta" + n, (string)leido["nombre"]);
            Assert.Equal(canal, (int)leido["CanalID"]);
            // A channel without a skin gets one when a subdomain is moved to it (blob storage outlives
            // the database between starts, so the channel's ID is new each run).
            int sinSkin = new Random().Next(100000, 1000000);
            // The channel is inserted with no skin file; the update below is what writes one.
            SgbReservacionTests.Sql("INSERT INTO dbo.\"Canal\" (\"ID\", \"StatusID\", \"Ente\") VALUES (" + sinSkin + ", 1, 'Sin skin')");
            // Moving the first subdomain to this channel makes the service write the channel's
            // skin file and point the domain's entry in the skin list at it.
            PostJson("Subdominio/ActualizarSubdominio", "subdominio", "{\"ID\":" + id + ",\"nombre\":\"andes" + n + "\",\"url\":\"https://andes" + n + ".example/\",\"CanalID\":" + sinSkin + "}");
            Assert.Equal(sinSkin, (int)JObject.Parse(sitio.Http.GetStringAsync(blobs + "skin-css/skintest-" + sinSkin + ".json").Result)["canalid"]);
            Assert.Contains(JArray.Parse(sitio.Http.GetStringAsync(blobs + "skin-id/SubdominiosSkin.json").Result),
                x => (string)x["dominio"] == "andes" + n + ".example" && (int)x["SkinID"] == sinSkin);
            // The upper-cased suffix still matches both subdomains, so the search ignores case.
            // The landing subdomain was created later, so its higher ID comes first.
            var pagina = Get("Subdominio/ObtenerSubdominioPaginado?cantidad=5&pagina=1&query=" + n.ToUpper());
            Assert.Equal(new[] { (int)landing["ID"], id }, pagina["Subdominios"].Select(x => (int)x["ID"]));
            Assert.Equal(1, (int)pagina["CantidadPaginas"]);
        }
    }
}
