/*
 * Calls the catalog services over HTTP and checks their JSON bodies as text. The tests add and
 * read back a censorship rating, a category and a commission. They list countries, regions and
 * statuses, and call the public api for shows and for the RUT list kept in blob storage. One test
 * checks the error returned for a malformed country ID. Get and Post assert an OK status before
 * returning the body, and Id pulls the first numeric ID out of a response. Read-only services get
 * their rows seeded first with EsquemaTests.Psql, so the assertions look for the seeded values
 * inside lists that may also hold other tests' rows.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Microsoft.WindowsAzure.Storage;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// The catalog services whose routes Global.asax.cs registers (Montaje/Censura, Categoria,
    /// Comision, Pais, Estatus and api), as their clients call them, over the LINQ to SQL model and
    /// its schema.
    /// </summary>
    [Collection("Sitio")]
    public class CatalogosTests
    {
        readonly Sitio sitio;
        public CatalogosTests(Sitio sitio) { this.sitio = sitio; }

        string Get(string ruta)
        {
            HttpResponseMessage r = sitio.Http.GetAsync(sitio.Url + ruta).Result;
            Assert.Equal(HttpStatusCode.OK, r.StatusCode);
            return r.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Sends one form field whose name depends on the service (censura, categoria, comision,
        /// ruts) and whose value is the JSON object.
        /// </summary>
        string Post(string ruta, string campo, string json)
        {
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { { campo, json } });
            HttpResponseMessage r = sitio.Http.PostAsync(sitio.Url + ruta, form).Result;
            Assert.Equal(HttpStatusCode.OK, r.StatusCode);
            return r.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Takes the digits after the first "ID": in the body and rejects a body with no ID or with
        /// an ID of 0.
        /// </summary>
        static string Id(string json)
        {
            string id = Regex.Match(json, "\"ID\":(\\d+)").Groups[1].Value;
            Assert.NotEqual("", id);
            Assert.NotEqual("0", id);
            return id;
        }

        [Fact]
        public void CensuraAgregarYObtenerPorID()
        {
            string id = Id(Post("/Montaje/Censura/Agregar", "censura", "{\"Nombre\":\"Mayores de 14\",\"NombreIngles\":\"14 and over\"}"));
            string json = Get("/Montaje/Censura/ObtenerPorID?Censura=" + id);
            // The trailing comma keeps an ID of 12 from matching inside an ID of 123.
            Assert.Contains("\"ID\":" + id + ",", json);
            Assert.Contains("\"Nombre\":\"Mayores de 14\",\"NombreIngles\":\"14 and over\"", json);
        }

        [Fact]
        public void CategoriaAgregarConSuStatusYObtenerPorId()
        {
            // A fresh Status row gives the category a StatusID that exists.
            string status = EsquemaTests.Psql("INSERT INTO dbo.\"Status\" (\"Descripcion\") VALUES ('Activo') RETURNING \"ID\"")[0];
            string id = Id(Post("/Montaje/Categoria/Agregar", "categoria", "{\"Nombre\":\"Teatro\",\"NombreIngles\":\"Theatre\",\"StatusID\":" + status + "}"));
            string json = Get("/Montaje/Categoria/ObtenerPorId?ID=" + id);
            Assert.Contains("\"ID\":" + id + ",", json);
            Assert.Contains("\"Nombre\":\"Teatro\"", json);
            Assert.Contains("\"StatusID\":" + status, json);
            // With idioma=ES the dropdown labels use Nombre. With EN they use NombreIngles, and
            // the English list opens with a select-all entry whose value is 0.
            Assert.Contains("{\"label\":\"Teatro\",\"value\":" + id + "}", Get("/Montaje/Categoria/ObtenerParaDropdown?idioma=ES"));
            string ingles = Get("/Montaje/Categoria/ObtenerParaDropdown?idioma=EN");
            Assert.StartsWith("[{\"label\":\"Seleccionar Todos\",\"value\":0}", ingles);
            Assert.Contains("{\"label\":\"Theatre\",\"value\":" + id + "}", ingles);
        }

        [Fact]
        public void ComisionAgregarYObtenerPorID()
        {
            string id = Id(Post("/Montaje/Comision/Agregar", "comision", "{\"Valor\":7.5,\"EsPorcentual\":true}"));
            string json = Get("/Montaje/Comision/ObtenerComision?ID=" + id);
            Assert.Contains("\"ID\":" + id, json);
            Assert.Contains("\"Valor\":7.5", json);
            Assert.Contains("\"EsPorcentual\":true", json);
        }

        [Fact]
        public void PaisObtenerDaCadaPaisConCiudadesUnaVez()
        {
            // Seeds two countries. Only Uruguay gets a state, and the cross join with VALUES gives
            // that state two CiudadRecinto rows, one per city name.
            EsquemaTests.Psql(
                "INSERT INTO dbo.\"Pais\" (\"Nombre\", \"Moneda\", \"ISO\", \"PorDefecto\", \"MostrarDecimales\") VALUES ('Uruguay', 'UYU', 'UY', false, true);" +
                "INSERT INTO dbo.\"Pais\" (\"Nombre\", \"Moneda\", \"ISO\", \"PorDefecto\", \"MostrarDecimales\") VALUES ('Paraguay', 'PYG', 'PY', false, false);" +
                "INSERT INTO dbo.\"Estado\" (\"PaisID\", \"Nombre\") SELECT \"ID\", 'Montevideo' FROM dbo.\"Pais\" WHERE \"ISO\" = 'UY';" +
                "INSERT INTO dbo.\"CiudadRecinto\" (\"Ciudad\", \"PaisID\", \"EstadoID\", \"ContieneImagen\", \"PorDefecto\") " +
                "SELECT c, e.\"PaisID\", e.\"ID\", false, false FROM dbo.\"Estado\" e, (VALUES ('Montevideo'), ('Carrasco')) v(c) WHERE e.\"Nombre\" = 'Montevideo'");

            string json = Get("/Montaje/Pais/Obtener");
            // Obtener must list Uruguay exactly once even though it has two cities, and must leave
            // out Paraguay, which has none. ObtenerTodos includes Paraguay as well.
            Assert.Single(Regex.Matches(json, "\"ISO\":\"UY\""));
            Assert.Contains("\"MostrarDecimales\":true", json);
            Assert.DoesNotContain("\"ISO\":\"PY\"", json);
            Assert.Contains("\"ISO\":\"PY\"", Get("/Montaje/Pais/ObtenerTodos"));

            // The fixed region ID lets the test match the exact JSON object in the list.
            EsquemaTests.Psql("INSERT INTO dbo.\"Region\" VALUES (41000, 'Cono Sur')");
            Assert.Contains("{\"ID\":41000,\"Nombre\":\"Cono Sur\"}", Get("/Montaje/Pais/ObtenerRegiones"));
        }

        [Fact]
        public void PaisIDMalFormadoEsWebFaultBadRequestConSuError()
        {
            // WebFaultException<Error>(…, BadRequest): the status code, and the Error as JSON.
            HttpResponseMessage r = sitio.Http.GetAsync(sitio.Url + "/Montaje/Pais/ObtenerCiudadesPorID?ID=x1").Result;
            // ID=x1 is not a number, and the service answers 400 with error code 2002 in the body.
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            Assert.Contains("\"Code\":2002", r.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void EstatusObtenerDaLaTablaStatus()
        {
            EsquemaTests.Psql("INSERT INTO dbo.\"Status\" (\"Descripcion\") VALUES ('Suspendido')");
            Assert.Contains("\"Descripcion\":\"Suspendido\"", Get("/Montaje/Estatus/Obtener"));
        }

        [Fact]
        public void ApiFuncionDaSoloLasFuncionesDesdeAyer()
        {
            // The dates are written as dd/MM/yyyy text with a time. hoy is today at 20:00 and
            // antes is three days earlier, so only the first falls on or after yesterday.
            string hoy = DateTime.Today.ToString("dd/MM/yyyy") + " 20:00";
            string antes = DateTime.Today.AddDays(-3).ToString("dd/MM/yyyy") + " 20:00";
            EsquemaTests.Psql("INSERT INTO dbo.\"ControlAcceso_Funcion\" (\"id\", \"nombre\", \"fecha\") VALUES " +
                "(901, 'Funcion de hoy', '" + hoy + "'), (902, 'Funcion pasada', '" + antes + "')");
            string json = Get("/api/funcion");
            Assert.Contains("\"nombre\":\"Funcion de hoy\"", json);
            Assert.DoesNotContain("Funcion pasada", json);
        }

        [Fact]
        public void ApiRutsLeeElArchivoDeRutsSinAcceso()
        {
            // The blob endpoint port comes from ZALLADOR_BLOB_PORT, with 10000 as the default.
            string puerto = Environment.GetEnvironmentVariable("ZALLADOR_BLOB_PORT") ?? "10000";
            var cuenta = CloudStorageAccount.Parse("DefaultEndpointsProtocol=http;AccountName=devstoreaccount1;AccountKey=Eby8vdM02xNOcqFlqUwJPLlmEtlCDXJ1OUzFT50uSRZ6IFsuFq2UVErCz4I6tq/K1SZFPTOtr/KBHBeksoGMGw==;BlobEndpoint=http://127.0.0.1:" + puerto + "/devstoreaccount1;");
            // Uploads the file archivoderutssinacceso.txt to the content container. Its three
            // entries are split by semicolons, with a CR LF and spaces around the second one.
            cuenta.CreateCloudBlobClient().GetContainerReference("content").GetBlockBlobReference("archivoderutssinacceso.txt")
                .UploadTextAsync("11111111-1;\r\n 22222222-k ;33333333-3").Wait();

            // The expected list holds each RUT trimmed of the line break and spaces, keeps the
            // lowercase k, and gives each an empty Mensaje.
            Assert.Equal("[{\"Mensaje\":\"\",\"RutNumero\":\"11111111-1\"},{\"Mensaje\":\"\",\"RutNumero\":\"22222222-k\"},{\"Mensaje\":\"\",\"RutNumero\":\"33333333-3\"}]", Get("/api/ObtenerListadoRuts"));
            // A listed RUT (in any case) is not valid; one not listed is.
            Assert.Equal("{\"RecintoID\":\"1\",\"Ruts\":[{\"Rut\":\"22222222-K\",\"Valido\":false},{\"Rut\":\"44444444-4\",\"Valido\":true}]}",
                Post("/api/ValidarRuts", "ruts", "{\"RecintoID\":\"1\",\"Ruts\":[{\"Rut\":\"22222222-K\"},{\"Rut\":\"44444444-4\"}]}"));
        }
    }
}
