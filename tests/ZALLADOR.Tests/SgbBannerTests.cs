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
    /// banner added, updated by its ID, read and paged.
    /// </summary>
    [Collection("Sitio")]
    public class SgbBannerTests
    {
        readonly Sitio sitio;
        public SgbBannerTests(Sitio sitio) { this.sitio = sitio; }

        [Fact]
        public void LaImagenDelBannerSeLeeEnSuUrl()
        {
            byte[] imagen = Enumerable.Range(0, 300).Select(i => (byte)(i * 7)).ToArray();
            var form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "banner", "{\"CategoriaID\":9201,\"Imagen\":\"" + System.Convert.ToBase64String(imagen) + "\"}" }
            });
            HttpResponseMessage r = sitio.Http.PostAsync(sitio.Url + "/Montaje/Banner/Agregar", form).Result;
            Assert.Equal(HttpStatusCode.OK, r.StatusCode);
            Assert.Contains("\"CategoriaID\":9201", r.Content.ReadAsStringAsync().Result);

            // The URL the pages use: AzureStorageURL + AzureImagesContainer + Banner/<id>.jpeg.
            var ajustes = XDocument.Load(Path.Combine(Sitio.Raiz, "001_ZALLADOR", "web.config")).Descendants("appSettings").Elements("add")
                .ToDictionary(e => (string)e.Attribute("key"), e => (string)e.Attribute("value"));
            r = sitio.Http.GetAsync(ajustes["AzureStorageURL"] + ajustes["AzureImagesContainer"] + "/Banner/9201.jpeg").Result;
            Assert.Equal(HttpStatusCode.OK, r.StatusCode);
            Assert.Equal("image/jpeg", r.Content.Headers.ContentType.MediaType);
            Assert.Equal(imagen, r.Content.ReadAsByteArrayAsync().Result);
        }

        [Fact]
        public void BannerPaisAgregarActualizarObtenerYPaginar()
        {
            EsquemaTests.Psql("INSERT INTO dbo.\"Region\" (\"ID\", \"Nombre\") VALUES (37001, 'Region 37001')");
            string Post(string operacion, string json)
            {
                HttpResponseMessage r = sitio.Http.PostAsync(sitio.Url + "/Montaje/Banner/" + operacion, new FormUrlEncodedContent(new Dictionary<string, string> { { "banner", json } })).Result;
                Assert.Equal(HttpStatusCode.OK, r.StatusCode);
                return r.Content.ReadAsStringAsync().Result;
            }
            JObject Get(string operacion) => JObject.Parse(sitio.Http.GetStringAsync(sitio.Url + "/Montaje/Banner/" + operacion).Result);
            string banner = "\"Posicion\":\"centro\",\"FechaInicio\":\"2026-01-01T00:00:00\",\"FechaFin\":\"2026-02-01T00:00:00\",\"TimeZone\":\"SA Pacific Standard Time\",\"PaisID\":37001,\"Orden\":1,\"TextoBoton\":\"Comprar\",";

            int id = (int)JObject.Parse(Post("AgregarBannerPais", "{" + banner + "\"NombreBanner\":\"Verano\",\"Boton\":true}"))["ID"];
            Assert.True(id > 0);
            Assert.Equal(id, (int)JObject.Parse(Post("ActualizarBannerPais", "{" + banner + "\"ID\":" + id + ",\"NombreBanner\":\"Otoño\",\"Boton\":false}"))["ID"]);

            var leido = Get("ObtenerBannerPais?ID=" + id);
            Assert.Equal("Otoño", (string)leido["NombreBanner"]);
            Assert.Equal("", (string)leido["TextoBoton"]);
            var pagina = Get("ObtenerBannerPaisPaginado?Pais=37001&cantidad=10&pagina=1&query=");
            Assert.Equal(id, (int)Assert.Single((JArray)pagina["banners"])["ID"]);
            Assert.Equal(1, (int)pagina["CantidadPaginas"]);
        }
    }
}
