using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Xml.Linq;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// A blob upload read back: Montaje/Banner/Agregar hands the image to CdnImages, which stores it
    /// in the blob storage that ./start runs; the image is then read at its public URL.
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
    }
}
