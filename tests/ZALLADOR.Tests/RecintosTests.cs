/*
 * Exercises the venue-layout services end to end: each test builds its own chain of rows, partly
 * straight into the database and partly through the Agregar services, then reads it back over HTTP
 * under Montaje and checks both the JSON answers and the rows the updates write to
 * HistorialDeCambios. The helpers nest, Sala feeding Distribucion feeding Zona feeding Seccion,
 * each taking the ID its parent returned, so no test depends on another test's rows. Membership in
 * the "Sitio" collection gives every test one shared Sitio instance and keeps xUnit from running
 * these tests in parallel with the others of that collection.
 */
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
    /// A venue's layout as the back office builds it over HTTP: Montaje/Sala (rooms of a venue),
    /// Distribucion (layouts of a room), Zona and Seccion, each added, read back and updated, the
    /// updates logged in HistorialDeCambios.
    /// </summary>
    [Collection("Sitio")]
    public class RecintosTests
    {
        // A valid 2x2 PNG, for the images the services resize and upload.
        const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAIAAAACCAIAAAD91JpzAAAAEElEQVR4nGM4IScHRAwQCgAfJgQRoo8irwAAAABJRU5ErkJggg==";

        /// <summary>
        /// The shared fixture with the HTTP client and the base URL, injected by xUnit through the
        /// collection attribute.
        /// </summary>
        readonly Sitio sitio;
        public RecintosTests(Sitio sitio) { this.sitio = sitio; }

        /// <summary>
        /// Sends the JSON as the value of one url-encoded form field named campo, the way these
        /// services take their parameter, and fails the test with route, status and body when the
        /// answer is not 200, so callers only ever see successful bodies.
        /// </summary>
        string Post(string ruta, string campo, string json)
        {
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { { campo, json } });
            HttpResponseMessage r = sitio.Http.PostAsync(sitio.Url + "/Montaje/" + ruta, form).Result;
            string cuerpo = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, ruta + ": " + r.StatusCode + " " + cuerpo);
            return cuerpo;
        }

        /// <summary>
        /// The Agregar services answer with the new ID as plain text; int.Parse fails the test on
        /// anything else, and an ID of zero or below counts as a failed insert.
        /// </summary>
        int Agregar(string servicio, string campo, string json)
        {
            int id = int.Parse(Post(servicio + "/Agregar", campo, json));
            Assert.True(id > 0, servicio + "/Agregar: " + id);
            return id;
        }

        /// <summary>
        /// Every Obtener-style read here answers with a JSON array; JArray.Parse throws on anything
        /// else, which fails the test.
        /// </summary>
        JArray Get(string ruta) => JArray.Parse(sitio.Http.GetStringAsync(sitio.Url + "/Montaje/" + ruta).Result);

        /// <summary>
        /// Appends RETURNING "ID" so the insert reports the generated key and takes the first value
        /// Psql gives back; it stays a string because callers only splice it into JSON and query
        /// strings.
        /// </summary>
        static string Insertar(string sql) => EsquemaTests.Psql(sql + " RETURNING \"ID\"")[0];

        /// <summary>
        /// A venue made directly in the database; each call makes a new one, so Sala/Obtener for it
        /// sees only the room the test adds.
        /// </summary>
        static string Recinto() => Insertar("INSERT INTO dbo.\"Recinto\" (\"Nombre\", \"NumeroSalas\", \"StatusID\") VALUES ('Teatro', 1, 1)");

        /// <summary>
        /// A user whose ID is sent as UsuarioID in each update, which is how the history rows get
        /// their UsuarioID.
        /// </summary>
        static string Usuario() => Insertar("INSERT INTO dbo.\"Usuario\" (\"StatusID\", \"AdministradorReportesIntranet\") VALUES (1, false)");

        /// <summary>
        /// Returns each history row as Campo|DatoAnterior|DatoNuevo|StatusID|UsuarioID, ordered by
        /// Campo so expected arrays can be listed alphabetically; the Tabla filter is an exact
        /// match, so callers pass the name cased as each service logs it, "Sala" but
        /// "distribucion".
        /// </summary>
        static string[] Historial(string tabla, int id) => EsquemaTests.Psql(
            "SELECT \"Campo\" || '|' || \"DatoAnterior\" || '|' || \"DatoNuevo\" || '|' || \"StatusID\" || '|' || \"UsuarioID\" FROM dbo.\"HistorialDeCambios\" " +
            "WHERE \"Tabla\" = '" + tabla + "' AND \"TablaRegistrioID\" = " + id + " ORDER BY \"Campo\"");

        /// <summary>
        /// A room of 300 with StatusID 1 under the given venue; the Sala test's history
        /// expectations rest on these exact values.
        /// </summary>
        int Sala(string recinto) => Agregar("Sala", "sala", "{\"Nombre\":\"Sala 1\",\"Capacidad\":300,\"TipoNumeracion\":\"Par\",\"RecintoID\":" + recinto + ",\"StatusID\":1}");

        /// <summary>
        /// extra is spliced in just before the closing brace, so it must begin with a comma, as the
        /// image field in the Distribucion test does.
        /// </summary>
        int Distribucion(int sala, string extra = "") => Agregar("Distribucion", "distribucion", "{\"Nombre\":\"General\",\"Numerada\":\"N\",\"ConMapaHTML\":true,\"SalaID\":" + sala + ",\"StatusID\":1" + extra + "}");

        /// <summary>
        /// nombre goes into the JSON unescaped, so it must not contain a quote; status lets a test
        /// add a zone in another state, such as the one with StatusID 20 below.
        /// </summary>
        int Zona(int distribucion, string nombre, int status) => Agregar("Zona", "zona",
            "{\"Nombre\":\"" + nombre + "\",\"Color\":\"#FF0000\",\"Numerada\":\"S\",\"Orden\":1,\"Peso\":2,\"Puerta\":\"A\",\"Generado\":\"N\",\"DistribucionID\":" + distribucion + ",\"StatusID\":" + status + "}");

        /// <summary>
        /// Nombre and Capacidad 40 are the values the Seccion test later changes and expects in the
        /// history.
        /// </summary>
        int Seccion(int zona, string nombre) => Agregar("Seccion", "seccion",
            "{\"Nombre\":\"" + nombre + "\",\"Capacidad\":40,\"Peso\":1,\"Color\":\"#00FF00\",\"Puerta\":\"1\",\"Generado\":\"N\",\"Coordenadas\":\"1,2\",\"MostrarMapaInvertido\":true,\"ZonaID\":" + zona + ",\"StatusID\":1}");

        [Fact]
        public void SalaAgregarObtenerYActualizar()
        {
            string recinto = Recinto(), usuario = Usuario();
            int id = Sala(recinto);
            // Assert.Single holds because the venue was just created; StatusID 1 is expected back
            // as the text "Activo".
            var sala = (JObject)Assert.Single(Get("Sala/Obtener?recintoID=" + recinto));
            Assert.Equal(id, (int)sala["ID"]);
            Assert.Equal("Sala 1", (string)sala["Nombre"]);
            Assert.Equal(300, (int)sala["Capacidad"]);
            Assert.Equal("Activo", (string)sala["Status"]);

            // Only Nombre and Capacidad (300 to 500) differ from the insert; every other field is
            // resent unchanged and must leave no history row.
            Assert.Equal("true", Post("Sala/Actualizar", "sala", "{\"ID\":" + id + ",\"Nombre\":\"Sala Grande\",\"Capacidad\":500,\"TipoNumeracion\":\"Par\",\"RecintoID\":" + recinto + ",\"StatusID\":1,\"UsuarioID\":" + usuario + "}"));
            sala = (JObject)Assert.Single(Get("Sala/Obtener?recintoID=" + recinto));
            Assert.Equal("Sala Grande", (string)sala["Nombre"]);
            Assert.Equal(500, (int)sala["Capacidad"]);
            // Exactly two rows in Campo order, Capacidad before Nombre, each with status 19 and
            // the updating user.
            Assert.Equal(new[] { "Capacidad|300|500|19|" + usuario, "Nombre|Sala 1|Sala Grande|19|" + usuario }, Historial("Sala", id));
        }

        [Fact]
        public void DistribucionAgregarConImagenObtenerYActualizar()
        {
            int sala = Sala(Recinto());
            string usuario = Usuario();
            // The Png constant goes base64-encoded in the Imagen field, which the service resizes
            // and uploads under the new layout's ID.
            int id = Distribucion(sala, ",\"Imagen\":\"" + Png + "\"");

            // The image goes to the blob storage in the two sizes the pages ask for, read at AzureStorageURL + AzureImagesContainer.
            var ajustes = XDocument.Load(Path.Combine(Sitio.Raiz, "ZALLADOR", "web.config")).Descendants("appSettings").Elements("add")
                .ToDictionary(e => (string)e.Attribute("key"), e => (string)e.Attribute("value"));
            // Each size is a square JPEG named Distribucion/{id}_{side}_{side}.jpeg; for a layout
            // with ID 12 the 350 one is read at the container URL plus
            // /Distribucion/12_350_350.jpeg.
            foreach (int lado in new[] { 350, 500 })
            {
                HttpResponseMessage r = sitio.Http.GetAsync(ajustes["AzureStorageURL"] + ajustes["AzureImagesContainer"] + "/Distribucion/" + id + "_" + lado + "_" + lado + ".jpeg").Result;
                Assert.Equal(HttpStatusCode.OK, r.StatusCode);
                Assert.Equal("image/jpeg", r.Content.Headers.ContentType.MediaType);
            }

            // The same layout read three ways: Obtener with its full fields, then the two
            // combo-box lists, which carry at least Nombre.
            var dis = (JObject)Assert.Single(Get("Distribucion/Obtener?salaID=" + sala));
            Assert.Equal(id, (int)dis["ID"]);
            Assert.True((bool)dis["ConMapaHTML"]);
            Assert.Equal(sala, (int)dis["SalaID"]);
            Assert.Equal("General", (string)Assert.Single(Get("Distribucion/ObtenerComboBoxSGB?salaID=" + sala))["Nombre"]);

            // The update leaves out Imagen and changes Nombre and Numerada (N to S); ConMapaHTML
            // and the rest are resent as inserted.
            Assert.Equal("true", Post("Distribucion/Actualizar", "distribucion", "{\"ID\":" + id + ",\"Nombre\":\"Platea\",\"Numerada\":\"S\",\"ConMapaHTML\":true,\"SalaID\":" + sala + ",\"StatusID\":1,\"UsuarioID\":" + usuario + "}"));
            dis = (JObject)Assert.Single(Get("Distribucion/ObtenerComboBox?salaID=" + sala));
            Assert.Equal("Platea", (string)dis["Nombre"]);
            // Lower-case table name, as this service logs it; the two rows are the two changed
            // fields.
            Assert.Equal(new[] { "Nombre|General|Platea|19|" + usuario, "Numerada|N|S|19|" + usuario }, Historial("distribucion", id));
        }

        [Fact]
        public void ZonaAgregarObtenerYActualizar()
        {
            int distribucion = Distribucion(Sala(Recinto()));
            string usuario = Usuario();
            // StatusID 1 makes this an active zone.
            int id = Zona(distribucion, "Platea", 1);
            var zona = (JObject)Assert.Single(Get("Zona/Obtener?distribucionID=" + distribucion));
            Assert.Equal(id, (int)zona["ID"]);
            Assert.Equal("Platea", (string)zona["Nombre"]);
            Assert.Equal("#FF0000", (string)zona["Color"]);

            // Changes Nombre and Orden (1 to 3) and resends every other field as inserted, so only
            // those two are logged.
            Assert.Equal("true", Post("Zona/Actualizar", "zona", "{\"ID\":" + id + ",\"Nombre\":\"Platea Baja\",\"Color\":\"#FF0000\",\"Numerada\":\"S\",\"Orden\":3,\"Peso\":2,\"Puerta\":\"A\",\"Generado\":\"N\",\"DistribucionID\":" + distribucion + ",\"StatusID\":1,\"UsuarioID\":" + usuario + "}"));
            zona = (JObject)Assert.Single(Get("Zona/Obtener?distribucionID=" + distribucion));
            Assert.Equal("Platea Baja", (string)zona["Nombre"]);
            Assert.Equal(3, (int)zona["Orden"]);
            Assert.Equal(new[] { "Nombre|Platea|Platea Baja|19|" + usuario, "Orden|1|3|19|" + usuario }, Historial("Zona", id));
        }

        [Fact]
        public void SeccionAgregarObtenerYActualizar()
        {
            int zona = Zona(Distribucion(Sala(Recinto())), "Platea", 1);
            string usuario = Usuario();
            int id = Seccion(zona, "Fila A");
            var seccion = (JObject)Assert.Single(Get("Seccion/Obtener?zonaID=" + zona));
            Assert.Equal(id, (int)seccion["ID"]);
            Assert.Equal("Fila A", (string)seccion["Nombre"]);
            Assert.Equal(40, (int)seccion["Capacidad"]);
            Assert.True((bool)seccion["MostrarMapaInvertido"]);

            // This update leaves out Peso, Color, Generado, Coordenadas and MostrarMapaInvertido;
            // the history expectation shows that fields left out are not logged as changes, only
            // Capacidad (40 to 50) and Nombre.
            Assert.Equal("true", Post("Seccion/Actualizar", "seccion", "{\"ID\":" + id + ",\"Nombre\":\"Fila B\",\"Capacidad\":50,\"Puerta\":\"1\",\"ZonaID\":" + zona + ",\"StatusID\":1,\"UsuarioID\":" + usuario + "}"));
            seccion = (JObject)Assert.Single(Get("Seccion/Obtener?zonaID=" + zona));
            Assert.Equal("Fila B", (string)seccion["Nombre"]);
            Assert.Equal(50, (int)seccion["Capacidad"]);
            Assert.Equal(new[] { "Capacidad|40|50|19|" + usuario, "Nombre|Fila A|Fila B|19|" + usuario }, Historial("seccion", id));
        }

        [Fact]
        public void DeLaFuncionDaSoloLasZonasActivasConSusSecciones()
        {
            int distribucion = Distribucion(Sala(Recinto()));
            // The zone with StatusID 20 must not come back from DeLaFuncion below.
            int activa = Zona(distribucion, "Platea", 1), eliminada = Zona(distribucion, "Palco", 20);
            int conMapa = Seccion(activa, "Fila A"), sinMapa = Seccion(activa, "Fila B");
            // Giving the StatusID 20 zone a section checks that its sections do not bring it back
            // into the result.
            Seccion(eliminada, "Palco 1");
            // A show of this layout (the rest of the show's foreign keys are not checked here), and a seat in one section.
            EsquemaTests.Psql("SET session_replication_role = replica;" +
                "INSERT INTO dbo.\"Funcion\" (\"ID\", \"StatusID\", \"ProductoraID\", \"ComisionMaxima\", \"DistribucionID\", \"EventoID\", \"Fecha\", \"FechaFinVentaDisponibilidad\", \"Gratuito\", \"LastModified\", \"VentaPorCanales\", \"VentaPorTaquilla\", \"PorcentajeImpuestoMunicipal\", \"CantidadMaximaEntradas\", \"Numero\") " +
                "VALUES (9401, 1, 1, 1, " + distribucion + ", 1, now(), now(), false, now(), true, true, 0, 10, 1);" +
                "INSERT INTO dbo.\"Puesto\" (\"Fila\", \"Numero\", \"Peso\", \"Color\", \"SeccionID\", \"StatusID\", \"Ponderacion\", \"Numeracion\") VALUES ('A', '1', 1, '000000', " + conMapa + ", 1, 1, 1)");

            // The show has a fixed ID so the route can name it; only the StatusID 1 zone is
            // returned.
            var zona = (JObject)Assert.Single(Get("Zona/DeLaFuncion?funcionID=9401"));
            Assert.Equal(activa, (int)zona["ID"]);
            // TieneMapa is true only for the section holding the seat inserted above; the seatless
            // section gets false.
            var secciones = ((JArray)zona["Secciones"]).ToDictionary(s => (int)s["ID"], s => (bool)s["TieneMapa"]);
            Assert.Equal(new Dictionary<int, bool> { { conMapa, true }, { sinMapa, false } }, secciones);

            // The sales site's light view gives every zone of the layout.
            Assert.Equal(new[] { activa, eliminada }, Get("Zona/ObtenerInfoZonasSBGLight?funcionID=9401").Select(z => (int)z["ID"]).OrderBy(i => i));
        }

        /// <summary>
        /// Posting Sala/Agregar with no sala field answers 400 with a fault body carrying Code
        /// 2001, the code the other tests' messages tie to a missing parameter.
        /// </summary>
        [Fact]
        public void SinElParametroEsWebFaultBadRequest2001()
        {
            HttpResponseMessage r = sitio.Http.PostAsync(sitio.Url + "/Montaje/Sala/Agregar", new FormUrlEncodedContent(new Dictionary<string, string>())).Result;
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            Assert.Contains("\"Code\":2001", r.Content.ReadAsStringAsync().Result);
        }
    }
}
