/*
 * Runs the genre endpoints under /Montaje/Genero end to end over HTTP, through the shared Sitio
 * fixture's client and base URL. One test adds two genres, reads them all and by ID, updates one
 * and pages through the list. The other checks that a non-numeric ID gives 204. Post and Get block
 * on the async client with .Result. Genre names carry a per-run random suffix, so rows already in
 * the table cannot be mistaken for the ones added here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>Montaje/Genero over HTTP: the service, LINQ to SQL, the SQL Server stand-in and PostgreSQL.</summary>
    [Collection("Sitio")]
    public class GeneroTests
    {
        readonly Sitio sitio;
        public GeneroTests(Sitio sitio) { this.sitio = sitio; }

        /// <summary>
        /// Post takes field names and values alternating, and pairs element 2i with element 2i+1.
        /// For example, ("genero", json) becomes the single field genero=json. Because Length / 2
        /// truncates, an odd trailing element is dropped.
        /// </summary>
        HttpResponseMessage Post(string operacion, params string[] campos)
        {
            var form = new FormUrlEncodedContent(Enumerable.Range(0, campos.Length / 2).Select(i => new KeyValuePair<string, string>(campos[2 * i], campos[2 * i + 1])));
            return sitio.Http.PostAsync(sitio.Url + "/Montaje/Genero/" + operacion, form).Result;
        }

        string Get(string operacion) => sitio.Http.GetStringAsync(sitio.Url + "/Montaje/Genero/" + operacion).Result;

        [Fact]
        public void AgregarObtenerActualizarYPaginar()
        {
            // The first eight hex digits of a new GUID make each name unique per run. This is why
            // the list checks below look for their rows with Contains rather than comparing the
            // whole list.
            string n = Guid.NewGuid().ToString("N").Substring(0, 8);
            var a = JObject.Parse(Post("Agregar", "genero", "{\"Nombre\":\"Rock" + n + "\",\"NombreIngles\":\"Rock\"}").Content.ReadAsStringAsync().Result);
            var b = JObject.Parse(Post("Agregar", "genero", "{\"Nombre\":\"Jazz" + n + "\",\"NombreIngles\":\"Jazz\"}").Content.ReadAsStringAsync().Result);
            // The Agregar response is the stored genre as JSON, so the generated ID is read from
            // it.
            int idA = (int)a["ID"], idB = (int)b["ID"];
            // This assumes IDs grow in insertion order, so the second genre added gets the larger
            // ID.
            Assert.True(idA > 0 && idB > idA);

            var todos = JArray.Parse(Get("Obtener"));
            Assert.Contains(todos, g => (int)g["ID"] == idA && (string)g["Nombre"] == "Rock" + n);
            Assert.Contains(todos, g => (int)g["ID"] == idB && (string)g["Nombre"] == "Jazz" + n);

            // ObtenerPorID answers with an array even for one ID, hence the Single checks.
            var uno = JArray.Parse(Get("ObtenerPorID?genero=" + idB));
            Assert.Equal("Jazz" + n, (string)Assert.Single(uno)["Nombre"]);

            // Actualizar answers with the bare text true rather than a JSON object.
            Assert.Equal("true", Post("Actualizar", "genero", "{\"ID\":" + idB + ",\"Nombre\":\"Bossa" + n + "\",\"NombreIngles\":\"Bossa nova\"}").Content.ReadAsStringAsync().Result);
            var cambiado = (JObject)JArray.Parse(Get("ObtenerPorID?genero=" + idB)).Single();
            Assert.Equal("Bossa" + n, (string)cambiado["Nombre"]);
            Assert.Equal("Bossa nova", (string)cambiado["NombreIngles"]);

            // Filtering on idA with one row per page must give exactly that genre and a single
            // page.
            var pagina = JObject.Parse(Post("buscadorPaginado", "ID", idA.ToString(), "cantidad", "1", "pagina", "1").Content.ReadAsStringAsync().Result);
            Assert.Equal(idA, (int)Assert.Single((JArray)pagina["genero"])["ID"]);
            Assert.Equal(1, (int)pagina["cantidadPaginas"]);
            var ahora = JArray.Parse(Get("Obtener"));
            // With ID 0 and one row per page, page 2 must hold the second-largest ID from the list
            // read just before. The page count must equal the number of genres, which shows that
            // ID 0 filters nothing.
            var segunda = JObject.Parse(Post("buscadorPaginado", "ID", "0", "cantidad", "1", "pagina", "2").Content.ReadAsStringAsync().Result);
            Assert.Equal(ahora.Select(g => (int)g["ID"]).OrderByDescending(id => id).ElementAt(1), (int)Assert.Single((JArray)segunda["genero"])["ID"]);   // newest first
            Assert.Equal(ahora.Count, (int)segunda["cantidadPaginas"]);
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
