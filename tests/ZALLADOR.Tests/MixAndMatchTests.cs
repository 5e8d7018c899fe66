using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// Montaje/MixAndMatch: the statistics of a range (the code answers five days from 2018-04-23 with
    /// generated counts, whatever the range and user) and whether a subdomain name is free.
    /// </summary>
    [Collection("Sitio")]
    public class MixAndMatchTests
    {
        readonly Sitio sitio;
        public MixAndMatchTests(Sitio sitio) { this.sitio = sitio; }

        [Fact]
        public void Estadisticas()
        {
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "inicio", "2026/3/1" }, { "fin", "2026/3/31" }, { "usuarioID", "32001" } });
            HttpResponseMessage r = sitio.Http.PostAsync(sitio.Url + "/Montaje/MixAndMatch/estadisticas", form).Result;
            string json = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, json);
            Assert.Contains("\"fechaInicio\":\"\\/Date(1772323200000+0000)\\/\"", json);   // the range asked for
            var e = JObject.Parse(json);
            foreach (var serie in new[] { e["totalVentas"], e["mixAndMatchVentas"] })
            {
                Assert.Equal(new[] { "4/23/2018", "4/24/2018", "4/25/2018", "4/26/2018", "4/27/2018" }, serie.Select(v => (string)v["fechaString"]));
                Assert.All(serie, v => Assert.InRange((int)v["cantidadTickets"], 30, 199));
            }
            // A date that is not year/month/day: the parameter's format error.
            form = new FormUrlEncodedContent(new Dictionary<string, string> { { "inicio", "1-3-2026" }, { "fin", "2026/3/31" }, { "usuarioID", "32001" } });
            r = sitio.Http.PostAsync(sitio.Url + "/Montaje/MixAndMatch/estadisticas", form).Result;
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            Assert.Equal(2002, (int)JObject.Parse(r.Content.ReadAsStringAsync().Result)["Code"]);
        }

        [Fact]
        public void VerificarSubdominio()
        {
            string Verificar(string nombre) => sitio.Http.GetAsync(sitio.Url + "/Montaje/MixAndMatch/VerificarSubdominio?name=" + nombre).Result.Content.ReadAsStringAsync().Result;
            Assert.Equal("true", Verificar("teatro32001"));
            Assert.Equal("false", Verificar("mi-subdomain"));
            // No name: the code's missing-parameter error.
            Assert.Equal(2001, (int)JObject.Parse(Verificar(""))["Code"]);
        }
    }
}
