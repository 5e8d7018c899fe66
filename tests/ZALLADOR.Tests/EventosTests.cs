using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>Montaje/Evento over HTTP: an event added, read back, updated and looked up as its clients do.</summary>
    [Collection("Sitio")]
    public class EventosTests
    {
        readonly Sitio sitio;
        public EventosTests(Sitio sitio)
        {
            this.sitio = sitio;
            // A category, rating, genre, two performers, a user for the change history, a venue city
            // (9401) and its time zone. Foreign keys to the rest are not checked here.
            EsquemaTests.Psql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Categoria"" (""ID"", ""StatusID"", ""Nombre"", ""NombreIngles"") VALUES (9401, 1, 'Teatro', 'Theater') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Censura"" VALUES (9401, 'Todo espectador', 'All ages') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Genero"" VALUES (9401, 'Comedia', 'Comedy') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Talento"" VALUES (9401, 'Ana'), (9402, 'Luis') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Usuario"" (""ID"", ""StatusID"", ""AdministradorReportesIntranet"", ""Login"") VALUES (9401, 1, false, 'eventos9401') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TimeZone"" VALUES ('SCL9401', 'America/Santiago', '-03:00', NULL) ON CONFLICT DO NOTHING;");
        }

        HttpResponseMessage Post(string operacion, params string[] campos)
        {
            var form = new FormUrlEncodedContent(Enumerable.Range(0, campos.Length / 2).Select(i => new KeyValuePair<string, string>(campos[2 * i], campos[2 * i + 1])));
            return sitio.Http.PostAsync(sitio.Url + "/Montaje/Evento/" + operacion, form).Result;
        }

        string Get(string operacion) => sitio.Http.GetStringAsync(sitio.Url + "/Montaje/Evento/" + operacion).Result;

        static string Evento(int id, string nombre, int ano, int talento) =>
            "{\"ID\":" + id + ",\"Nombre\":\"" + nombre + "\",\"Subtitulo\":\"Sub\",\"Year\":" + ano + ",\"CategoriaID\":9401,\"CensuraID\":9401,\"GeneroID\":9401,\"StatusID\":1,"
            + "\"Descripcion\":\"Una obra\",\"DescripcionIngles\":\"A play\",\"VentaPorCanales\":true,\"VentaPorTaquilla\":true,\"URL\":\"obra\",\"UsuarioID\":9401,\"Talento\":[{\"ID\":" + talento + "}]}";

        [Fact]
        public void AgregarObtenerActualizarYBuscar()
        {
            string n = "Obra" + Guid.NewGuid().ToString("N").Substring(0, 8);
            HttpResponseMessage r = Post("Agregar", "evento", Evento(0, n, 2026, 9401));
            string cuerpo = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, cuerpo);
            int id = int.Parse(cuerpo);

            var leido = JObject.Parse(Get("ObtenerEvento?ID=" + id));
            Assert.Equal(n, (string)leido["Nombre"]);
            Assert.Equal("Teatro", (string)leido["Categoria"]["Nombre"]);
            Assert.Equal("Ana", (string)Assert.Single((JArray)leido["Talento"])["Nombre"]);

            Assert.Equal("true", Post("Actualizar", "evento", Evento(id, n + "b", 2027, 9402)).Content.ReadAsStringAsync().Result);
            var detalle = JObject.Parse(Get("Detalles?ID=" + id));
            Assert.Equal(n + "b", (string)detalle["Nombre"]);
            Assert.Equal(2027, (int)detalle["Year"]);
            Assert.Equal("Luis", (string)Assert.Single((JArray)detalle["Talento"])["Nombre"]);
            // Actualizar writes each changed field in the change history, under the user that sent it.
            var historia = EsquemaTests.Psql("SELECT \"Campo\" || '|' || \"DatoAnterior\" || '|' || \"DatoNuevo\" FROM dbo.\"HistorialDeCambios\" WHERE \"Tabla\" = 'Evento' AND \"TablaRegistrioID\" = " + id + " AND \"UsuarioID\" = 9401 ORDER BY 1");
            Assert.Contains("AÑO|2026|2027", historia);
            Assert.Contains("Nombre|" + n + "|" + n + "b", historia);

            // DetallesSkin reads sp_ObtenerEventoPorID in the language asked.
            var skin = JObject.Parse(Get("DetallesSkin?ID=" + id + "&Idioma=en"));
            Assert.Equal("Theater", (string)skin["CategoriaNombre"]);
            Assert.Equal("A play", (string)skin["Descripcion"]);
            Assert.Equal("Luis", (string)skin["TalentoNombre"]);

            // ObtenerFiltroSGBLight pages the events that sp_BuscarEventosFiltrosSGBLight finds and that are held in a city.
            EsquemaTests.Psql("INSERT INTO dbo.\"EventoCiudad\" VALUES (" + id + ", 'Santiago', 'Chile', 9401, 19, 1);");
            var pagina = JObject.Parse(Get("ObtenerFiltroSGBLight?cantidad=10&pagina=1&id=0&nombre=" + n + "&status=1&empresa=0&productora=0"));
            Assert.Equal(id, (int)Assert.Single((JArray)pagina["Eventos"])["ID"]);
            Assert.Equal(1, (int)pagina["CantidadPaginas"]);
        }

        [Fact]
        public void ProximosSoloLosEnVentaEnLaCiudad()
        {
            string n = "Prox" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int id = int.Parse(Post("Agregar", "evento", Evento(0, n, 2026, 9401)).Content.ReadAsStringAsync().Result);
            int otro = int.Parse(Post("Agregar", "evento", Evento(0, n + "x", 2026, 9401)).Content.ReadAsStringAsync().Result);
            // The first event's function is on sale in city 9401; the second's channel sale has ended.
            EsquemaTests.Psql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Funcion"" (""ID"", ""StatusID"", ""ProductoraID"", ""ComisionMaxima"", ""TimeZoneID"", ""DistribucionID"", ""EventoID"", ""Fecha"", ""FechaFinVentaCanales"", ""FechaFinVentaDisponibilidad"", ""Gratuito"", ""LastModified"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""PorcentajeImpuestoMunicipal"", ""CantidadMaximaEntradas"", ""Numero"")
  VALUES (94000 + " + id + @", 1, 1, 1, 'SCL9401', 1, " + id + @", now() + interval '30 days', now() + interval '29 days', now() + interval '29 days', false, now(), true, true, 0, 10, 1),
         (94000 + " + otro + @", 1, 1, 1, 'SCL9401', 1, " + otro + @", now() + interval '30 days', now() - interval '1 day', now() - interval '1 day', false, now(), true, true, 0, 10, 1);
INSERT INTO dbo.""FuncionCiudad"" (""FuncionID"", ""PaisID"", ""CiudadRecintoID"", ""Ciudad"", ""NombrePais"")
  VALUES (94000 + " + id + @", 19, 9401, 'Santiago', 'Chile'), (94000 + " + otro + @", 19, 9401, 'Santiago', 'Chile');");

            var proximos = JArray.Parse(Get("ObtenerProximos?Ciudad=9401&cantidad=50"));
            var evento = Assert.Single(proximos, e => (int)e["ID"] == id);
            Assert.Equal("Comedia", (string)evento["Genero"]["Nombre"]);
            Assert.DoesNotContain(proximos, e => (int)e["ID"] == otro);
            Assert.Empty(JArray.Parse(Get("ObtenerProximos?Ciudad=9402&cantidad=50")));
        }

        [Fact]
        public void SinEventoEsFalta2001()
        {
            // Agregar and Actualizar answer a form without "evento" with WebFaultException<Error>(2001, BadRequest).
            foreach (string operacion in new[] { "Agregar", "Actualizar" })
            {
                HttpResponseMessage r = Post(operacion, "usuario", "9401");
                Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
                Assert.Equal(2001, (int)JObject.Parse(r.Content.ReadAsStringAsync().Result)["Code"]);
            }
        }
    }
}
