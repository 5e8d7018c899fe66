/*
 * Exercises the Montaje/Banner routes over HTTP. Images go up as base64 inside a form field and
 * are fetched back as raw bytes from storage URLs built from the site's own web.config. The
 * country and video banner tests first seed rows with psql and then read back the JSON the routes
 * return.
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
    /// A blob upload read back: Montaje/Banner/Agregar hands the image to CdnImages, which stores it
    /// in the blob storage that ./start runs; the image is then read at its public URL. A country's
    /// banner added, updated by its ID, read and paged; the video portal's banners updated (URL and image) and read.
    /// </summary>
    [Collection("Sitio")]
    public class SgbBannerTests
    {
        readonly Sitio sitio;
        public SgbBannerTests(Sitio sitio) { this.sitio = sitio; }

        /// <summary>
        /// Reads every appSettings add element into key/value pairs once per run. ToDictionary
        /// throws if web.config repeats a key, and that would fail the whole class before any test
        /// runs.
        /// </summary>
        static readonly Dictionary<string, string> Ajustes = XDocument.Load(Path.Combine(Sitio.Raiz, "ZALLADOR", "web.config")).Descendants("appSettings")
            .Elements("add").ToDictionary(e => (string)e.Attribute("key"), e => (string)e.Attribute("value"));

        [Fact]
        public void LaImagenDelBannerSeLeeEnSuUrl()
        {
            // Builds 300 bytes of the pattern 0, 7, 14, … wrapping at 256; for i = 37, 259 becomes
            // 3. The bytes are not a real JPEG, so the test shows they are stored and served
            // unchanged rather than decoded.
            byte[] imagen = Enumerable.Range(0, 300).Select(i => (byte)(i * 7)).ToArray();
            var form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "banner", "{\"CategoriaID\":9201,\"Imagen\":\"" + System.Convert.ToBase64String(imagen) + "\"}" }
            });
            // The banner field carries JSON with the image in base64. The answer echoes the saved
            // banner, so finding CategoriaID 9201 in it shows the category was kept.
            HttpResponseMessage r = sitio.Http.PostAsync(sitio.Url + "/Montaje/Banner/Agregar", form).Result;
            Assert.Equal(HttpStatusCode.OK, r.StatusCode);
            Assert.Contains("\"CategoriaID\":9201", r.Content.ReadAsStringAsync().Result);

            // The URL the pages use: AzureStorageURL + AzureImagesContainer + Banner/<id>.jpeg.
            r = sitio.Http.GetAsync(Ajustes["AzureStorageURL"] + Ajustes["AzureImagesContainer"] + "/Banner/9201.jpeg").Result;
            Assert.Equal(HttpStatusCode.OK, r.StatusCode);
            // The blob is served as image/jpeg even though its bytes are arbitrary.
            Assert.Equal("image/jpeg", r.Content.Headers.ContentType.MediaType);
            Assert.Equal(imagen, r.Content.ReadAsByteArrayAsync().Result);
        }

        [Fact]
        public void BannerPaisAgregarActualizarObtenerYPaginar()
        {
            // Seeds the region that the banner's PaisID refers to. Unlike the seeds in
            // SgbReservacionTests, this INSERT has no ON CONFLICT, so a second run on the same
            // database meets the existing row.
            EsquemaTests.Psql("INSERT INTO dbo.\"Region\" (\"ID\", \"Nombre\") VALUES (37001, 'Region 37001')");
            // Sends the JSON as the banner form field and requires 200 before returning the body
            // text.
            string Post(string operacion, string json)
            {
                HttpResponseMessage r = sitio.Http.PostAsync(sitio.Url + "/Montaje/Banner/" + operacion, new FormUrlEncodedContent(new Dictionary<string, string> { { "banner", json } })).Result;
                Assert.Equal(HttpStatusCode.OK, r.StatusCode);
                return r.Content.ReadAsStringAsync().Result;
            }
            JObject Get(string operacion) => JObject.Parse(sitio.Http.GetStringAsync(sitio.Url + "/Montaje/Banner/" + operacion).Result);
            // Holds the fields shared by the add and the update. It ends with a comma so each call
            // can append its own fields and the closing brace.
            string banner = "\"Posicion\":\"centro\",\"FechaInicio\":\"2026-01-01T00:00:00\",\"FechaFin\":\"2026-02-01T00:00:00\",\"TimeZone\":\"SA Pacific Standard Time\",\"PaisID\":37001,\"Orden\":1,\"TextoBoton\":\"Comprar\",";

            int id = (int)JObject.Parse(Post("AgregarBannerPais", "{" + banner + "\"NombreBanner\":\"Verano\",\"Boton\":true}"))["ID"];
            Assert.True(id > 0);
            // The update carries the ID from the add, and the answer must hold that same ID, which
            // shows the row was updated rather than a new one created.
            Assert.Equal(id, (int)JObject.Parse(Post("ActualizarBannerPais", "{" + banner + "\"ID\":" + id + ",\"NombreBanner\":\"Otoño\",\"Boton\":false}"))["ID"]);

            var leido = Get("ObtenerBannerPais?ID=" + id);
            Assert.Equal("Otoño", (string)leido["NombreBanner"]);
            // After the update sent Boton false, the TextoBoton "Comprar" that was sent again
            // reads back as an empty string.
            Assert.Equal("", (string)leido["TextoBoton"]);
            // Page 1 of size 10 for country 37001 with an empty query holds only this banner, so
            // there is exactly one page.
            var pagina = Get("ObtenerBannerPaisPaginado?Pais=37001&cantidad=10&pagina=1&query=");
            Assert.Equal(id, (int)Assert.Single((JArray)pagina["banners"])["ID"]);
            Assert.Equal(1, (int)pagina["CantidadPaginas"]);
        }

        [Fact]
        public void BannerPlayActualizaSuUrlYSuImagen()
        {
            // Seeds the video portal banner directly, with no image stored for it yet.
            EsquemaTests.Psql("INSERT INTO dbo.\"BannerPlayPortalWeb\" (\"ID\", \"FechaInicio\", \"FechaFin\", \"url\") VALUES (41001, '2026-01-01', '2026-02-01', 'https://play.example/a')");
            byte[] imagen = Enumerable.Range(0, 100).Select(i => (byte)(i * 3)).ToArray();
            string Actualizar(string json) => sitio.Http.PostAsync(sitio.Url + "/Montaje/Banner/ActualizarBannerPlay",
                new FormUrlEncodedContent(new Dictionary<string, string> { { "Banner", json } })).Result.Content.ReadAsStringAsync().Result;
            // The update body is an array. This entry brings a new url and a base64 image, and any
            // answer other than the text null means the banner was found.
            Assert.NotEqual("null", Actualizar("[{\"id\":41001,\"url\":\"https://play.example/b\",\"Imagen\":\"" + System.Convert.ToBase64String(imagen) + "\"}]"));

            var banner = JArray.Parse(sitio.Http.GetStringAsync(sitio.Url + "/Montaje/Banner/ObtenerBannerPlay").Result).Single(b => (int)b["id"] == 41001);
            Assert.Equal("https://play.example/b", (string)banner["url"]);
            // This image is read under banner/bannerplay_<id>.jpeg at the storage root, not under
            // AzureImagesContainer as in the first test.
            Assert.Equal(imagen, sitio.Http.GetByteArrayAsync(Ajustes["AzureStorageURL"] + "banner/bannerplay_41001.jpeg").Result);
            // A banner that does not exist: the code's null.
            Assert.Equal("null", Actualizar("[{\"id\":41999,\"url\":\"https://play.example/c\"}]"));
        }
    }
}
