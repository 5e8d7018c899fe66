using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>SgbGenero through its route in Global.asax.cs (Montaje/Genero), as its clients call it.</summary>
    [Collection("Sitio")]
    public class SgbGeneroTests
    {
        readonly Sitio sitio;
        public SgbGeneroTests(Sitio sitio) { this.sitio = sitio; }

        [Fact]
        public void AgregarPorFormularioYObtenerPorID()
        {
            var form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "genero", "{\"Nombre\":\"Zarzuela\",\"NombreIngles\":\"Spanish operetta\"}" }
            });
            HttpResponseMessage r = sitio.Http.PostAsync(sitio.Url + "/Montaje/Genero/Agregar", form).Result;
            string json = r.Content.ReadAsStringAsync().Result;
            Assert.Equal(HttpStatusCode.OK, r.StatusCode);
            Assert.Contains("\"Nombre\":\"Zarzuela\",\"NombreIngles\":\"Spanish operetta\"", json);
            string id = Regex.Match(json, "\"ID\":(\\d+)").Groups[1].Value;
            Assert.NotEqual("0", id);

            r = sitio.Http.GetAsync(sitio.Url + "/Montaje/Genero/ObtenerPorID?genero=" + id).Result;
            json = r.Content.ReadAsStringAsync().Result;
            Assert.Equal(HttpStatusCode.OK, r.StatusCode);
            Assert.StartsWith("[{", json);
            Assert.Contains("\"ID\":" + id + ",", json);
            Assert.Contains("\"Nombre\":\"Zarzuela\"", json);
        }

        [Fact]
        public void IDNoNumericoEsWebFaultNoContent()
        {
            // ObtenerPorID answers any failure with WebFaultException<Error>(…, HttpStatusCode.NoContent).
            HttpResponseMessage r = sitio.Http.GetAsync(sitio.Url + "/Montaje/Genero/ObtenerPorID?genero=abc").Result;
            Assert.Equal(HttpStatusCode.NoContent, r.StatusCode);
        }
    }
}
