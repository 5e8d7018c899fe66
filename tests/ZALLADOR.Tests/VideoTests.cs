/*
 * Drives the running site's Montaje services over HTTP and checks their replies against the
 * PostgreSQL rows (through EsquemaTests.Psql) and the blob storage. Each test inserts what it
 * needs, such as a company or a back-office user with a fixed ID, then calls the services in
 * order: create, read, update, then read again. Per-run names come from Nuevo, so repeated runs do
 * not trip the duplicate checks. Post checks for an OK status, and PostObjeto parses the body as
 * JSON. The last two tests talk to the server and the storage directly, to see the raw status
 * codes.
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
    /// The video platform over HTTP: Montaje/LoginVideo (its users' accounts, authors and uploads, with the
    /// images in the blob storage) and Montaje/Video (the back office's catalogue of videos).
    /// </summary>
    [Collection("Sitio")]
    public class VideoTests
    {
        // A valid 2x2 PNG, for the images the services upload.
        const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAIAAAACCAIAAAD91JpzAAAAEElEQVR4nGM4IScHRAwQCgAfJgQRoo8irwAAAABJRU5ErkJggg==";

        /// <summary>
        /// The fixture xUnit injects for the "Sitio" collection; it supplies the HttpClient and the
        /// base URL shared by every test here.
        /// </summary>
        readonly Sitio sitio;
        public VideoTests(Sitio sitio) { this.sitio = sitio; }

        string Post(string ruta, params string[] campos)
        {
            // The fields come as name, value pairs, so Post("x", "a", "1", "b", "2") sends
            // a=1&b=2; with an odd count the last name is dropped by the integer division.
            var form = new FormUrlEncodedContent(Enumerable.Range(0, campos.Length / 2).Select(i => new KeyValuePair<string, string>(campos[2 * i], campos[2 * i + 1])));
            // Blocks on .Result, so each call finishes before the next step reads the database.
            HttpResponseMessage r = sitio.Http.PostAsync(sitio.Url + "/Montaje/" + ruta, form).Result;
            string cuerpo = r.Content.ReadAsStringAsync().Result;
            // Puts the route, the status and the body in the message, so a failing service shows
            // its own error text.
            Assert.True(r.StatusCode == HttpStatusCode.OK, ruta + ": " + r.StatusCode + " " + cuerpo);
            return cuerpo;
        }

        JObject PostObjeto(string ruta, params string[] campos) => JObject.Parse(Post(ruta, campos));

        string Get(string ruta) => sitio.Http.GetStringAsync(sitio.Url + "/Montaje/" + ruta).Result;

        /// <summary>
        /// Eight hex characters of a new GUID, used as a suffix that makes logins, e-mails and
        /// titles unique for each run.
        /// </summary>
        static string Nuevo() => Guid.NewGuid().ToString("N").Substring(0, 8);

        // A back-office user, of a fixed ID: users 1 and 739 see every author and video.
        static int Usuario(int id, string empresa = "NULL") => int.Parse(EsquemaTests.Psql("INSERT INTO dbo.\"Usuario\" (\"ID\", \"StatusID\", \"AdministradorReportesIntranet\", \"EmpresaID\") VALUES (" + id + ", 1, false, " + empresa + ") RETURNING \"ID\"")[0]);

        [Fact]
        public void CuentaAgregarEntrarYCambiarContrasena()
        {
            string n = Nuevo(), correo = n + "@correo.test";
            // The account goes as one JSON string in the form field LoginVideo; the SQL below
            // checks that it made a Usuario joined to a Persona.
            var cuenta = PostObjeto("LoginVideo/Agregar", "LoginVideo", "{\"login\":\"u" + n + "\",\"email\":\"" + correo + "\",\"Password\":\"clave1\",\"Nombre\":\"Ana\",\"Apellido\":\"Paz\"}");
            Assert.False((bool)cuenta["Error"]);
            Assert.Equal(new[] { "u" + n + "|Ana|Paz" }, EsquemaTests.Psql("SELECT u.\"Login\" || '|' || p.\"Nombre\" || '|' || p.\"Apellido\" FROM dbo.\"Usuario\" u JOIN dbo.\"Persona\" p ON p.\"ID\" = u.\"PersonaID\" WHERE u.\"Correo\" = '" + correo + "'"));
            // The same login with a different e-mail is refused by name.
            Assert.Equal("Login existente", (string)PostObjeto("LoginVideo/Agregar", "LoginVideo", "{\"login\":\"u" + n + "\",\"email\":\"otro" + correo + "\",\"Password\":\"x\",\"Nombre\":\"A\",\"Apellido\":\"B\"}")["MensajeError"]);
            // A new login with the e-mail of the first account is refused with its own message.
            Assert.Equal("Correo existente", (string)PostObjeto("LoginVideo/Agregar", "LoginVideo", "{\"login\":\"v" + n + "\",\"email\":\"" + correo + "\",\"Password\":\"x\",\"Nombre\":\"A\",\"Apellido\":\"B\"}")["MensajeError"]);

            // The user enters with the e-mail (in any case) and the password, with the bio of the user's author.
            var entrada = PostObjeto("LoginVideo/Login", "username", correo.ToUpperInvariant(), "password", "clave1");
            // The account's ID, which AgregarAutor takes as UsuarioID so that the next Login
            // returns the author's fields.
            int id = (int)entrada["ID"];
            Assert.False((bool)entrada["Error"]);
            Assert.Equal(correo, (string)entrada["email"]);
            Post("LoginVideo/AgregarAutor", "autor", "{\"Author\":\"ANA PAZ\",\"AuthorBio\":\"Cineasta\",\"UsuarioID\":" + id + "}");
            // A second login, because the first one ran before the author existed; AuthoName is
            // the field name the service returns.
            entrada = PostObjeto("LoginVideo/Login", "username", correo, "password", "clave1");
            Assert.Equal("ANA PAZ", (string)entrada["AuthoName"]);
            Assert.Equal("Cineasta", (string)entrada["AuthorBio"]);
            // A wrong password gives an error message in the body, still with status OK, because
            // Post asserts OK.
            Assert.Equal("Usuario no existe", (string)PostObjeto("LoginVideo/Login", "username", correo, "password", "clave2")["MensajeError"]);

            // The current password is wrong, so the service answers "false" and clave1 stays valid
            // for the next line.
            Assert.Equal("false", Post("LoginVideo/CambiarContrasena", "username", correo, "password", "clave2", "newPassword", "clave3"));
            Assert.Equal("true", Post("LoginVideo/CambiarContrasena", "username", correo, "password", "clave1", "newPassword", "clave2"));
            // After the change the old password fails, and the new one logs in to the same ID.
            Assert.True((bool)PostObjeto("LoginVideo/Login", "username", correo, "password", "clave1")["Error"]);
            Assert.Equal(id, (int)PostObjeto("LoginVideo/Login", "username", correo, "password", "clave2")["ID"]);
        }

        [Fact]
        public void AutoresYVideosDelUsuario()
        {
            int usuario = Usuario(9790);
            string n = Nuevo();
            var autor = PostObjeto("LoginVideo/AgregarAutor", "autor", "{\"Author\":\"AUTOR " + n.ToUpperInvariant() + "\",\"AuthorBio\":\"Bio\",\"UsuarioID\":" + usuario + ",\"Imagen\":\"" + Png + "\"}");
            int id = (int)autor["ID"];
            Assert.False((bool)autor["Error"]);
            Assert.Equal(HttpStatusCode.OK, sitio.Http.GetAsync(Azurite("authorimage_" + id)).Result.StatusCode);
            // A second author with the same name for the same user is refused, even though the bio
            // differs.
            Assert.Equal("Autor Existente para este usuario", (string)PostObjeto("LoginVideo/AgregarAutor", "autor", "{\"Author\":\"AUTOR " + n.ToUpperInvariant() + "\",\"AuthorBio\":\"Otra\",\"UsuarioID\":" + usuario + "}")["MensajeError"]);

            Assert.False((bool)PostObjeto("LoginVideo/ActualizarAutor", "autor", "{\"ID\":" + id + ",\"Author\":\"Autor " + n + "\",\"AuthorBio\":\"Directora\",\"UsuarioID\":" + usuario + "}")["Error"]);
            // ID 0 matches no author.
            Assert.Equal("No existe el ID del autor", (string)PostObjeto("LoginVideo/ActualizarAutor", "autor", "{\"ID\":0,\"Author\":\"X\",\"UsuarioID\":" + usuario + "}")["MensajeError"]);

            // An upload: the title with its player image in the blob storage.
            var video = PostObjeto("LoginVideo/AgregarVideo", "video", "{\"VideoTitle\":\"Concierto " + n + "\",\"LoginVideoID\":" + id + ",\"ShortDescription\":\"corto\",\"FullDescription\":\"largo\",\"Categories\":\"Musica\"," +
                "\"ContentAccess\":\"Pago\",\"RentalPrice\":true,\"RentalPriceAmouont\":3.5,\"RentalPriceTime\":48,\"PlayerImage\":\"" + Png + "\",\"Url\":\"http://127.0.0.1/v/" + n + "\"}");
            int videoID = (int)video["ID"];
            Assert.True(videoID > 0);
            // The reply nests the author under Login, already showing the new name.
            Assert.Equal("Autor " + n, (string)video["Login"]["Author"]);
            Assert.Equal(HttpStatusCode.OK, sitio.Http.GetAsync(Azurite("playerImage_" + videoID)).Result.StatusCode);
            // Checks in one row that only the player image was flagged, that the amount keeps two
            // decimals (3.5 becomes 3.50) and the rental hours.
            Assert.Equal(new[] { "true|false|3.50|48" }, EsquemaTests.Psql("SELECT \"playerImage\" || '|' || \"catalogoImage\" || '|' || \"rentalPriceAmount\" || '|' || \"rentalPriceTime\" FROM dbo.\"VideoTitle\" WHERE \"ID\" = " + videoID));
            // Sets the title's UsuarioID straight in the table before the per-user queries below
            // read it.
            EsquemaTests.Psql("UPDATE dbo.\"VideoTitle\" SET \"UsuarioID\" = " + usuario + " WHERE \"ID\" = " + videoID);

            var autores = JArray.Parse(Get("LoginVideo/ObtenerAutores?usuarioID=" + usuario));
            var a = (JObject)Assert.Single(autores);
            Assert.Equal("Directora", (string)a["AuthorBio"]);
            // CantidadDeVideos counts the one upload made above.
            Assert.Equal(1, (int)a["CantidadDeVideos"]);
            var videos = JArray.Parse(Get("LoginVideo/ObtenerVideos?usuarioID=" + usuario));
            Assert.Equal("Concierto " + n, (string)Assert.Single(videos)["VideoTitle"]);
        }

        // The upload's URL in the blob storage that web.config names (AzureStorageURL).
        static string Azurite(string nombre) => XDocument.Load(Path.Combine(Sitio.Raiz, "ZALLADOR", "web.config")).Descendants("appSettings").Elements("add")
            .Where(e => (string)e.Attribute("key") == "AzureStorageURL").Select(e => (string)e.Attribute("value")).Single() + "imagesvideos/" + nombre + ".jpeg";

        [Fact]
        public void CatalogoAgregarFiltrarYActualizar()
        {
            // A new company for each run, so the catalogue filter and the dashboard see only this
            // test's two videos.
            int empresa = int.Parse(EsquemaTests.Psql("INSERT INTO dbo.\"Empresa\" (\"StatusID\", \"Principal\", \"Nombre\") VALUES (1, false, 'Play') RETURNING \"ID\"")[0]);
            int usuario = Usuario(9791, empresa.ToString());
            string n = Nuevo();
            // The JSON tail shared by the adds and the updates; only Nombre and the rental fields
            // vary.
            string video = "\"CompraOneTime\":true,\"PrecioOneTime\":9.5,\"FechaLanzamiento\":\"2030-01-10T20:00:00\",\"FechaFin\":\"2030-02-10T20:00:00\",\"LoginVideoID\":0,\"EmpresaID\":" + empresa + ",\"UsuarioID\":" + usuario;
            Assert.Equal("true", Post("Video/AgregarVideo", "video", "{\"Nombre\":\"Opera " + n + "\"," + video + "}"));
            Assert.Equal("true", Post("Video/AgregarVideo", "video", "{\"Nombre\":\"Ballet " + n + "\"," + video + "}"));

            // The catalogue by name (in any case) within the company; the release date is kept in UTC (New York is 5 h behind in January).
            var filtro = JObject.Parse(Get("Video/ObtenerFiltro?Pagina=1&Nombre=opera " + n.ToUpperInvariant() + "&Cantidad=10&VideoID=0&empresaID=" + empresa + "&productoraID=0"));
            // The name is sent in upper case and still matches only the Opera title.
            var opera = (JObject)Assert.Single((JArray)filtro["Video"]);
            Assert.Equal(1, (int)filtro["CantidadPaginas"]);
            int id = (int)opera["ID"];
            // 20:00 on 10 January plus five hours is stored as 01:00 on the 11th.
            Assert.Equal(new[] { "2030-01-11 01:00:00" }, EsquemaTests.Psql("SELECT \"releaseDate\" FROM dbo.\"VideoTitle\" WHERE \"ID\" = " + id));
            // The suffix n is in both names, so with Cantidad=1 the two matches make two pages.
            Assert.Equal(2, (int)JObject.Parse(Get("Video/ObtenerFiltro?Pagina=1&Nombre=" + n + "&Cantidad=1&VideoID=0&empresaID=" + empresa + "&productoraID=0"))["CantidadPaginas"]);

            // Renames Opera and adds rental terms; ObtenerPorID then returns them.
            Assert.Equal("true", Post("Video/ActualizarVideo", "video", "{\"ID\":" + id + ",\"Nombre\":\"Opera Prima " + n + "\",\"Renta\":true,\"PrecioRenta\":4,\"TiempoRenta\":72," + video + "}"));
            var leido = JObject.Parse(Get("Video/ObtenerPorID?id=" + id));
            Assert.Equal("Opera Prima " + n, (string)leido["Nombre"]);
            Assert.True((bool)leido["Renta"]);
            Assert.Equal(72, (int)leido["TiempoRenta"]);
            // ID 0 matches nothing, and the update answers "false" with status OK.
            Assert.Equal("false", Post("Video/ActualizarVideo", "video", "{\"ID\":0,\"Nombre\":\"X\"," + video + "}"));

            // The company's videos for its users' dashboard, newest first.
            Assert.Equal(new[] { "Ballet " + n, "Opera Prima " + n }, JArray.Parse(Get("Video/ObtenerPorUsuario?usuarioID=" + usuario)).Select(v => (string)v["Nombre"]));
        }

        [Fact]
        public void SinElVideoEsWebFaultBadRequest2001()
        {
            // An empty form, with no video field at all.
            HttpResponseMessage r = sitio.Http.PostAsync(sitio.Url + "/Montaje/Video/AgregarVideo", new FormUrlEncodedContent(new Dictionary<string, string>())).Result;
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            // The service replies 400, with error code 2001 in the JSON body.
            Assert.Contains("\"Code\":2001", r.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void FirmasParaSubirYLeerImagenes()
        {
            // The blob's signature lets a client write the blob imagesvideos, the container's lets it read it.
            string blob = JToken.Parse(Get("LoginVideo/obtenerSASContainer")).ToString(), contenedor = JToken.Parse(Get("LoginVideo/obtenerSAS")).ToString();
            var subida = new HttpRequestMessage(HttpMethod.Put, blob) { Content = new ByteArrayContent(Convert.FromBase64String(Png)) };
            // Azure Blob Storage requires this header on a PUT that creates a blob; the expected
            // reply is 201 Created.
            subida.Headers.Add("x-ms-blob-type", "BlockBlob");
            Assert.Equal(HttpStatusCode.Created, sitio.Http.SendAsync(subida).Result.StatusCode);
            // Inserts the blob name before the query string of the container URL, then checks that
            // the bytes read back are the ones uploaded.
            Assert.Equal(Png, Convert.ToBase64String(sitio.Http.GetByteArrayAsync(contenedor.Replace("?", "/imagesvideos?")).Result));
        }
    }
}
