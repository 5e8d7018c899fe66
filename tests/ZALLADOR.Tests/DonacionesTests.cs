/*
 * Exercises the Montaje/OrganizacionDonar endpoints over HTTP, checking replies and, where the API
 * gives no read-back, the stored rows. Every test makes its own country and charities, so paging
 * and skin lists only see rows that test created. Writes go through Post, which sends the charity
 * as JSON inside one form field and requires a 200. Reads go through Get, which parses the reply
 * as JSON.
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
    /// Montaje/OrganizacionDonar over HTTP as the back office calls it: a charity added, read back,
    /// paged by country and updated; its skins on subdomains added, listed and made inactive; the
    /// missing-parameter fault.
    /// </summary>
    [Collection("Sitio")]
    public class DonacionesTests
    {
        /// <summary>
        /// Shared fixture from the "Sitio" collection that supplies the HTTP client and the base
        /// URL.
        /// </summary>
        readonly Sitio sitio;
        public DonacionesTests(Sitio sitio) { this.sitio = sitio; }

        /// <summary>
        /// Wraps the JSON in the form field OrganizacionDonacion. On failure the assertion message
        /// carries the operation, status and body, and on success the raw body is returned.
        /// </summary>
        string Post(string operacion, string json)
        {
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "OrganizacionDonacion", json } });
            HttpResponseMessage r = sitio.Http.PostAsync(sitio.Url + "/Montaje/OrganizacionDonar/" + operacion, form).Result;
            string cuerpo = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, operacion + ": " + r.StatusCode + " " + cuerpo);
            return cuerpo;
        }

        JToken Get(string operacion) => JToken.Parse(sitio.Http.GetStringAsync(sitio.Url + "/Montaje/OrganizacionDonar/" + operacion).Result);

        /// <summary>
        /// Inserts a new country on every call and returns its generated ID as text, so counts by
        /// country are not disturbed by earlier runs.
        /// </summary>
        static string Pais() => EsquemaTests.Psql("INSERT INTO dbo.\"Pais\" (\"Nombre\", \"Moneda\", \"ISO\", \"PorDefecto\", \"MostrarDecimales\") VALUES ('Venezuela', 'VES', 'VEN', false, true) RETURNING \"ID\"")[0];

        /// <summary>
        /// Adds a charity with three amounts and skin texts, and parses the new ID from the reply
        /// body.
        /// </summary>
        int Agregar(string pais, string nombre) => int.Parse(Post("Agregar",
            "{\"Nombre\":\"" + nombre + "\",\"Descripcion\":\"Ayuda\",\"DescripcionIngles\":\"Aid\",\"PaisID\":" + pais + ",\"Montos\":[5,10,20],\"Mensaje\":\"Gracias\",\"MensajeIngles\":\"Thanks\",\"TituloDescriptionSkin1\":\"Quienes somos\",\"DescripcionSkin1\":\"Desde 1950\"}"));

        [Fact]
        public void AgregarObtenerPaginarYActualizar()
        {
            string pais = Pais();
            // Two charities in the same country, so paging by one per page yields two pages.
            int id = Agregar(pais, "Cruz Roja"), otra = Agregar(pais, "Caritas");

            var org = Get("ObtenerPorID?ID=" + id);
            Assert.Equal("Cruz Roja", (string)org["Nombre"]);
            Assert.Equal(new[] { 5, 10, 20 }, org["Montos"].Select(m => (int)m));
            Assert.Equal("Quienes somos", (string)org["TituloDescriptionSkin1"]);
            Assert.Equal("Desde 1950", (string)org["DescripcionSkin1"]);

            // Pages of one of that country's charities, newest first: the second page holds the first one added.
            var pagina = Get("ObtenerPaginado?Pais=" + pais + "&cantidad=1&pagina=2");
            // Two charities at one per page gives CantidadPaginas 2.
            Assert.Equal(2, (int)pagina["CantidadPaginas"]);
            Assert.Equal(id, (int)Assert.Single((JArray)pagina["OrganizacionDonacion"])["ID"]);

            // The update sends no skin fields. The read-back shows them set to null, so omitted
            // fields are overwritten rather than kept.
            Assert.Equal("true", Post("Actualizar", "{\"ID\":" + id + ",\"Nombre\":\"Cruz Roja VE\",\"Descripcion\":\"Ayuda\",\"DescripcionIngles\":\"Aid\",\"PaisID\":" + pais + ",\"Montos\":[50],\"Mensaje\":\"Gracias!\",\"MensajeIngles\":\"Thanks!\"}"));
            org = Get("ObtenerPorID?ID=" + id);
            Assert.Equal("Cruz Roja VE", (string)org["Nombre"]);
            // The amount list is replaced, not merged: [5,10,20] becomes [50].
            Assert.Equal(50, (int)Assert.Single(org["Montos"]));
            Assert.Equal("Gracias!", (string)org["Mensaje"]);
            Assert.Equal(JTokenType.Null, org["TituloDescriptionSkin1"].Type);
        }

        [Fact]
        public void SkinAgregarListarEInactivar()
        {
            int org = Agregar(Pais(), "Fundana");
            // A subdomain row for the skin to point at, inserted directly because the test calls
            // no endpoint that adds one.
            string subdominio = EsquemaTests.Psql("INSERT INTO dbo.\"Subdominio\" (\"Activo\", \"Subdominio\", \"URL\") VALUES (true, 'fundana', 'https://fundana.example') RETURNING \"ID\"")[0];

            // The new skin's ID is no status's ID.
            EsquemaTests.Psql("ALTER TABLE dbo.\"SkinOrganizacionDonacion\" ALTER COLUMN \"ID\" RESTART WITH 37001");
            // The reply body is the new skin's ID.
            int skin = int.Parse(Post("AgregarSkinOrganizacionDonacion", "{\"OrganizacionID\":" + org + ",\"subdominioID\":" + subdominio + ",\"statuID\":1}"));
            // The route has no "?" before the ID, and the reply lists the subdomains of the
            // charity's active skins.
            var sub = Assert.Single((JArray)Get("ObtenerSubdominioPorSkinOrganizacionID=" + org));
            Assert.Equal(int.Parse(subdominio), (int)sub["ID"]);
            Assert.Equal("fundana", (string)sub["nombre"]);
            Assert.Equal("https://fundana.example", (string)sub["url"]);

            // Once inactivated, the skin's subdomain drops out of the list.
            Assert.True((bool)Get("InactivarSkinOrganizacionDonacion?ID=" + skin));
            Assert.Empty((JArray)Get("ObtenerSubdominioPorSkinOrganizacionID=" + org));
            // The skin row is kept with status 2 in the column StatudID rather than being deleted.
            Assert.Equal("2", EsquemaTests.Psql("SELECT \"StatudID\" FROM dbo.\"SkinOrganizacionDonacion\" WHERE \"ID\" = " + skin)[0]);
        }

        [Fact]
        public void AgregarSinOrganizacionEsBadRequest()
        {
            // The form lacks the OrganizacionDonacion field.
            HttpResponseMessage r = sitio.Http.PostAsync(sitio.Url + "/Montaje/OrganizacionDonar/Agregar", new FormUrlEncodedContent(new Dictionary<string, string> { { "x", "1" } })).Result;
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            var error = JObject.Parse(r.Content.ReadAsStringAsync().Result);
            Assert.Equal(2001, (int)error["Code"]);
            Assert.Equal("Faltó definir el parametro\u00A0(OrganizacionDonacion).", (string)error["Message"]);

            // An unknown ID answers 204 with no body, not an error.
            Assert.Equal(HttpStatusCode.NoContent, sitio.Http.GetAsync(sitio.Url + "/Montaje/OrganizacionDonar/ObtenerPorID?ID=0").Result.StatusCode);
        }
    }
}
