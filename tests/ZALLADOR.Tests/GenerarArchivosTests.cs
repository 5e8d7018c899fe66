/*
 * Tests the handlers that write content files into the blob container "json" and the Montaje
 * services that answer from those files, so changes made in the database afterwards don't show. It
 * also tests the carousel lookups by event and by region. The constructor seeds reference rows
 * under ID 36000 with ON CONFLICT DO NOTHING, so it can run again before every test. Tests that
 * generate files upload empty ones in finally through Vaciar, which sends later tests back to the
 * database. Post here returns the body whatever the status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Microsoft.WindowsAzure.Storage;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// ApiHandlers/GenerarArchivos.ashx and GenerarArchivosChile.ashx over HTTP: the cached content files written to the
    /// blob container json, and the services answering from them after the database has changed. Montaje/Carrusel's
    /// carousels by event and by region.
    /// </summary>
    [Collection("Sitio")]
    public class GenerarArchivosTests
    {
        /// <summary>
        /// The collection fixture, giving the Http client and the site's Url.
        /// </summary>
        readonly Sitio sitio;
        /// <summary>
        /// xUnit builds a new instance for every test, so this seed runs before each one; without
        /// ON CONFLICT, every run after the first would fail.
        /// </summary>
        public GenerarArchivosTests(Sitio sitio)
        {
            this.sitio = sitio;
            // A country (36000) with a city (36000, grouped with itself), a region (the carousel's), a category, rating,
            // genre, user and time zone.
            EsquemaTests.Psql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Pais"" (""ID"", ""Nombre"", ""Moneda"", ""ISO"", ""PorDefecto"", ""MostrarDecimales"") VALUES (36000, 'Archivolandia', 'CLP', 'ARV', false, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""CiudadRecinto"" (""ID"", ""Ciudad"", ""PaisID"", ""ContieneImagen"", ""PorDefecto"") VALUES (36000, 'Rancagua', 36000, false, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Region"" VALUES (36000, 'Centro') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""AgruparCiudades"" (""ID"", ""AgrupaciondeCiudad"", ""CiudadRecintoID"") VALUES (36000, 36000, 36000) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Categoria"" (""ID"", ""StatusID"", ""Nombre"", ""NombreIngles"") VALUES (36000, 1, 'Circo', 'Circus') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Censura"" VALUES (36000, 'Todo espectador', 'All ages') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Genero"" VALUES (36000, 'Acrobacia', 'Acrobatics') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Usuario"" (""ID"", ""StatusID"", ""AdministradorReportesIntranet"", ""Login"") VALUES (36000, 1, false, 'archivos36000') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TimeZone"" VALUES ('SCL36000', 'America/Santiago', '-03:00', NULL) ON CONFLICT DO NOTHING;");
        }

        /// <summary>
        /// Sends one form field and returns the body without checking the status, so a failure
        /// shows up as a body that won't parse.
        /// </summary>
        string Post(string ruta, string campo, string json) =>
            sitio.Http.PostAsync(sitio.Url + "/Montaje/" + ruta, new FormUrlEncodedContent(new[] { new KeyValuePair<string, string>(campo, json) })).Result.Content.ReadAsStringAsync().Result;

        /// <summary>
        /// The path starts at the site root, so callers give /Montaje/ or /ApiHandlers/ themselves.
        /// </summary>
        string Get(string ruta) => sitio.Http.GetStringAsync(sitio.Url + ruta).Result;

        /// <summary>
        /// A main carousel entry for one event in city and country 36000 at position 1, active from
        /// two days ago to ten days ahead. The dates use the "s" format (yyyy-MM-ddTHH:mm:ss) from
        /// UtcNow, so the entry is current whenever the test runs.
        /// </summary>
        static string Carrusel(int evento) => "{\"principal\":true,\"EventoID\":" + evento + ",\"Posicion\":1,\"StatusID\":1,\"TimeZoneID\":\"SCL36000\",\"CiudadID\":36000,\"PaisID\":36000,\"FechaInicio\":\""
            + DateTime.UtcNow.AddDays(-2).ToString("s") + "\",\"FechaFin\":\"" + DateTime.UtcNow.AddDays(10).ToString("s") + "\"}";

        /// <summary>Puts back what ./start ships (an empty file: the services read the database).</summary>
        static void Vaciar(params string[] archivos)
        {
            // Client for the local blob endpoint's development account. The port comes from
            // ZALLADOR_BLOB_PORT and defaults to 10000.
            var json = CloudStorageAccount.Parse("DefaultEndpointsProtocol=http;AccountName=devstoreaccount1;AccountKey=Eby8vdM02xNOcqFlqUwJPLlmEtlCDXJ1OUzFT50uSRZ6IFsuFq2UVErCz4I6tq/K1SZFPTOtr/KBHBeksoGMGw==;BlobEndpoint=http://127.0.0.1:"
                + (Environment.GetEnvironmentVariable("ZALLADOR_BLOB_PORT") ?? "10000") + "/devstoreaccount1;").CreateCloudBlobClient().GetContainerReference("json");
            // Uploading empty text replaces each named blob. Wait blocks so the reset ends before
            // the test does.
            foreach (var archivo in archivos) json.GetBlockBlobReference(archivo).UploadTextAsync("").Wait();
        }

        [Fact]
        public void LosServiciosLeenLosArchivosGenerados()
        {
            // Two events on sale in the city, 30 and 20 tickets sold, one of them in the carousel; a subdomain.
            var ids = new[] { "Trapecio", "Malabares" }.Select(n => int.Parse(Post("Evento/Agregar", "evento", "{\"Nombre\":\"" + n + "\",\"Year\":2026,\"CategoriaID\":36000,\"CensuraID\":36000,"
                + "\"GeneroID\":36000,\"StatusID\":1,\"VentaPorCanales\":true,\"VentaPorTaquilla\":true,\"UsuarioID\":36000,\"Talento\":[]}"))).ToArray();
            EsquemaTests.Psql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Funcion"" (""ID"", ""StatusID"", ""ProductoraID"", ""ComisionMaxima"", ""TimeZoneID"", ""DistribucionID"", ""EventoID"", ""Fecha"", ""FechaFinVentaCanales"", ""FechaFinVentaDisponibilidad"", ""Gratuito"", ""LastModified"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""PorcentajeImpuestoMunicipal"", ""CantidadMaximaEntradas"", ""Numero"")
  SELECT 36000 + i, 1, 1, 1, 'SCL36000', 1, (ARRAY[" + ids[0] + ", " + ids[1] + @"])[i], now() + interval '30 days', now() + interval '29 days', now() + interval '29 days', false, now(), true, true, 0, 10, 1 FROM generate_series(1, 2) i;
INSERT INTO dbo.""FuncionCiudad"" (""FuncionID"", ""PaisID"", ""CiudadRecintoID"", ""Ciudad"", ""NombrePais"") SELECT 36000 + i, 36000, 36000, 'Rancagua', 'Archivolandia' FROM generate_series(1, 2) i;
INSERT INTO dbo.""FacturaFuncion"" (""ID"", ""Fecha"", ""Monto"", ""EsCortesia"", ""StatusID"", ""FacturaID"", ""FuncionID"") SELECT 36000 + i, now(), 100, false, 1, 1, 36000 + i FROM generate_series(1, 2) i;
INSERT INTO dbo.""Ticket"" (""ID"", ""FacturaFuncionID"", ""StatusID"", ""Acceso"", ""CantidadAccesos"", ""Comision"", ""ComisionIVA"", ""Correlativo"", ""FechaVenta"", ""MaximaCantidadAccesos"", ""MontoIVA"", ""MontoImpuestoMunicipal"", ""Precio"", ""TipoEntradaID"")
  SELECT 36100 + g, CASE WHEN g <= 30 THEN 36001 ELSE 36002 END, 4, false, 0, 0, 0, g, now(), 1, 0, 0, 5, 1 FROM generate_series(1, 50) g;
INSERT INTO dbo.""Subdominio"" (""Activo"", ""Subdominio"", ""URL"") VALUES (true, 'carpa36000', 'https://carpa.example/');");
            // The carousel entry is made for the first event only.
            Assert.Equal(ids[0], (int)JObject.Parse(Post("Carrusel/Agregar", "Carrusel", Carrusel(ids[0])))["EventoID"]);
            // The generated files are reset in finally, even when an assertion fails.
            try
            {
                // The handler's answer holds MasVendidos as a JSON array inside a string, so it is
                // parsed twice.
                Assert.Contains(JArray.Parse((string)JObject.Parse(Get("/ApiHandlers/GenerarArchivos.ashx"))["MasVendidos"]), e => (int)e["ID"] == ids[1]);
                // The sales end and the subdomain moves: the services still answer from the files.
                EsquemaTests.Psql("UPDATE dbo.\"Funcion\" SET \"FechaFinVentaCanales\" = now() - interval '1 day' WHERE \"ID\" IN (36001, 36002); UPDATE dbo.\"Subdominio\" SET \"URL\" = 'https://otra.example/' WHERE \"Subdominio\" = 'carpa36000';");
                // The first event is still in the carousel though its online sale has ended,
                // because the answer comes from the file.
                Assert.Equal(ids[0], (int)Assert.Single(JArray.Parse(Get("/Montaje/Carrusel/ObtenerPortalWeb?categoriaID=0&Cantidad=5&CiudadID=36000")))["EventoID"]);
                // Both events are still listed as best sellers.
                var masVendidos = JArray.Parse(Get("/Montaje/Evento/MasVendidos?cantidad=12")).Select(e => (int)e["ID"]);
                Assert.Contains(ids[0], masVendidos);
                Assert.Contains(ids[1], masVendidos);
                // The one city of country 36000, as the generated file has it.
                Assert.Equal("Rancagua", (string)Assert.Single(JArray.Parse(Get("/Montaje/Evento/ObtenerCiudad?Pais=36000")))["ciudad"]);
                // One category, one city group and one genre. Cantidad is 2 because both events
                // have genre 36000.
                var genero = Assert.Single((JArray)Assert.Single((JArray)Assert.Single(JArray.Parse(Get("/Montaje/Evento/ObtenerCategorias?Pais=36000")))["Ciudad"])["genero"]);
                Assert.Equal(2, (int)genero["Cantidad"]);
                // A GET with a Referrer header, sent through SendAsync so the header can be set.
                var consulta = new HttpRequestMessage(HttpMethod.Get, sitio.Url + "/Montaje/Subdominio/Consultar?nombre=carpa36000");
                consulta.Headers.Referrer = new Uri("https://ventas-uno.example/");
                // The subdomain's first URL comes back, not the one written after the files were
                // generated.
                Assert.Equal("https://carpa.example/", JToken.Parse(sitio.Http.SendAsync(consulta).Result.Content.ReadAsStringAsync().Result).ToString());
            }
            finally { Vaciar("CarruselINT.json", "PaisCiudadINT.json", "MasVendidosINT.json", "MegaMenuINT.json", "Subdominios.json"); }
        }

        [Fact]
        public void ChileGeneraSoloElCarrusel()
        {
            // An event of its own for this test, with the reference rows from the constructor.
            EsquemaTests.Psql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Evento"" (""ID"", ""StatusID"", ""Ano"", ""CategoriaID"", ""CensuraID"", ""GeneroID"", ""LastModified"", ""Nombre"", ""PrincipalElrodex"", ""Rating"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""esCancha"", ""esElroDex"", ""esTour"")
  VALUES (36010, 1, 2026, 36000, 36000, 36000, now(), 'Payasos', false, 0, true, true, false, false, false) ON CONFLICT DO NOTHING;");
            // The new carousel entry's ID, used below to find it again.
            int carrusel = (int)JObject.Parse(Post("Carrusel/Agregar", "Carrusel", Carrusel(36010)))["ID"];
            try
            {
                // Generates the files for Chile.
                var respuesta = JObject.Parse(Get("/ApiHandlers/GenerarArchivosChile.ashx"));
                // The answer has exactly one property, Carrusel.
                Assert.Equal("Carrusel", Assert.Single(respuesta.Properties()).Name);
                // Deactivated in the database after the file was written.
                EsquemaTests.Psql("UPDATE dbo.\"Carrusel\" SET \"StatusID\" = 2 WHERE \"ID\" = " + carrusel);
                // Still listed, so the portal answered from the generated file.
                Assert.Contains(JArray.Parse(Get("/Montaje/Carrusel/ObtenerPortalWeb?categoriaID=0&Cantidad=50&CiudadID=36000")), c => (int)c["ID"] == carrusel);
            }
            finally { Vaciar("CarruselINT.json"); }
        }

        [Fact]
        public void CarruselPorEventoYPorRegion()
        {
            // A past carousel of event 41020 in region 41020, with no city: no generated file holds it.
            EsquemaTests.Psql(@"SET session_replication_role = replica; INSERT INTO dbo.""Region"" VALUES (41020, 'Sur');
INSERT INTO dbo.""Evento"" (""ID"", ""StatusID"", ""Ano"", ""CategoriaID"", ""CensuraID"", ""GeneroID"", ""LastModified"", ""Nombre"", ""PrincipalElrodex"", ""Rating"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""esCancha"", ""esElroDex"", ""esTour"")
  VALUES (41020, 1, 2026, 36000, 36000, 36000, now(), 'Magia', false, 0, true, true, false, false, false);");
            // The entry has a country ID of 41020 but no CiudadID, and its January 2025 window is
            // already over.
            int id = (int)JObject.Parse(Post("Carrusel/Agregar", "Carrusel", "{\"principal\":true,\"EventoID\":41020,\"Posicion\":2,\"StatusID\":1,\"TimeZoneID\":\"SCL36000\",\"PaisID\":41020,\"Url\":\"https://magia.example\","
                + "\"FechaInicio\":\"2025-01-01T10:00:00\",\"FechaFin\":\"2025-02-01T10:00:00\"}"))["ID"];
            // With CiudadID=0 the entry is found by its event alone.
            var porEvento = Assert.Single(JArray.Parse(Get("/Montaje/Carrusel/ObtenerPorEventoID?ID=41020&TimeZone=SCL36000&CiudadID=0")));
            Assert.Equal(id, (int)porEvento["ID"]);
            Assert.Equal(2, (int)porEvento["Posicion"]);
            // Asking for city 36000 finds nothing, since the entry has no city.
            Assert.Empty(JArray.Parse(Get("/Montaje/Carrusel/ObtenerPorEventoID?ID=41020&TimeZone=SCL36000&CiudadID=36000")));
            // The same entry is looked up by region, with the same time zone.
            var porRegion = Assert.Single(JArray.Parse(Get("/Montaje/Carrusel/ObtenerPorPaisID?ID=41020&TimeZone=SCL36000")));
            Assert.Equal("https://magia.example", (string)porRegion["Url"]);
            // Written in Santiago's time, stored in UTC (summer, UTC-3), read back in Santiago's.
            Assert.Equal(new[] { "2025-01-01 13:00:00" }, EsquemaTests.Psql("SELECT \"FechaInicio\" FROM dbo.\"Carrusel\" WHERE \"ID\" = " + id));
            // Stored at 13:00 UTC and read back as the 10:00 it was written with.
            Assert.Equal(new DateTime(2025, 1, 1, 10, 0, 0), (DateTime)porRegion["FechaInicio"]);
            // ID=0 lists the entry as well, together with others.
            Assert.Contains(JArray.Parse(Get("/Montaje/Carrusel/ObtenerPorPaisID?ID=0&TimeZone=SCL36000")), c => (int)c["ID"] == id);

            // An empty ID is rejected with BadRequest.
            HttpResponseMessage r = sitio.Http.GetAsync(sitio.Url + "/Montaje/Carrusel/ObtenerPorPaisID?ID=&TimeZone=SCL36000").Result;
            Assert.Equal(System.Net.HttpStatusCode.BadRequest, r.StatusCode);
            Assert.Contains("\"Code\":2001", r.Content.ReadAsStringAsync().Result);
        }
    }
}
