/*
 * Seeds a small fixed tree of rows numbered from 9481 and reads it back through the Montaje/Evento
 * HTTP endpoints. The tree holds a country and city and one event with a single show in one hall.
 * That hall has one zone split into two sections, each with its own availability, sale stage and
 * ticket type. The constructor runs before every test, and each insert ends in ON CONFLICT DO
 * NOTHING, so seeding again leaves the rows as they are.
 */
using System;
using System.Linq;
using System.Net;
using Microsoft.WindowsAzure.Storage;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>Montaje/Evento (SgbEvento.CiudadesCategorias.cs) over HTTP: a show's detail for the web, and a country's cities and menu of categories.</summary>
    [Collection("Sitio")]
    public class EventosDetalleTests
    {
        readonly Sitio sitio;
        /// <summary>
        /// The seed sets session_replication_role to replica, which in PostgreSQL skips triggers
        /// and with them foreign key checks. Rows may therefore point at IDs that were never
        /// inserted, such as country 9481 or address 1.
        /// </summary>
        public EventosDetalleTests(Sitio sitio)
        {
            this.sitio = sitio;
            // A country (9481) with a city (9481, grouped with itself) where show 9481 of event 9481 is on sale, in hall
            // 9481 of venue 9481, a zone with two sections and one ticket type each (25 and 40).
            EsquemaTests.Psql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Categoria"" (""ID"", ""StatusID"", ""Nombre"", ""NombreIngles"") VALUES (9481, 1, 'Conciertos', 'Concerts') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Genero"" VALUES (9481, 'Rock', 'Rock') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TimeZone"" VALUES ('SCL9481', 'America/Santiago', '-03:00', NULL) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Evento"" (""ID"", ""StatusID"", ""Ano"", ""CategoriaID"", ""CensuraID"", ""GeneroID"", ""LastModified"", ""Nombre"", ""PrincipalElrodex"", ""Rating"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""esCancha"", ""esElroDex"", ""esTour"", ""DescripcionIngles"")
  VALUES (9481, 1, 2026, 9481, 1, 9481, now(), 'Gira', false, 0, true, true, false, false, false, 'Tour') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""CiudadRecinto"" (""ID"", ""Ciudad"", ""PaisID"", ""ContieneImagen"", ""PorDefecto"") VALUES (9481, 'Valparaíso', 9481, false, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""AgruparCiudades"" (""ID"", ""AgrupaciondeCiudad"", ""CiudadRecintoID"") VALUES (9481, 9481, 9481) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Recinto"" (""ID"", ""Nombre"", ""NumeroSalas"", ""LastModified"", ""StatusID"", ""DireccionID"") VALUES (9481, 'Arena Puerto', 1, now(), 1, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Sala"" (""StatusID"", ""RecintoID"", ""Capacidad"", ""ID"", ""Nombre"", ""TipoNumeracion"", ""LastModified"") VALUES (1, 9481, 100, 9481, 'Sala Mar', 1, now()) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Distribucion"" (""ID"", ""StatusID"", ""ConMapaHTML"", ""IsListBestSeat"", ""IsMap"", ""SalaID"", ""LastModified"") VALUES (9481, 1, false, false, false, 9481, now()) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Zona"" (""ID"", ""StatusID"", ""DistribucionID"", ""Nombre"", ""Orden"", ""Peso"") VALUES (9481, 1, 9481, 'Cancha', 1, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Seccion"" (""ID"", ""StatusID"", ""Capacidad"", ""LastModified"", ""Nombre"", ""Peso"", ""ZonaID"", ""MostrarInvertido"", ""Color"")
  VALUES (9481, 1, 50, now(), 'Norte', 1, 9481, false, '#f00'), (9482, 1, 50, now(), 'Sur', 1, 9481, false, '#00f') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Funcion"" (""ID"", ""StatusID"", ""ProductoraID"", ""ComisionMaxima"", ""TimeZoneID"", ""DistribucionID"", ""EventoID"", ""Fecha"", ""FechaFinVentaCanales"", ""FechaFinVentaDisponibilidad"", ""Gratuito"", ""LastModified"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""PorcentajeImpuestoMunicipal"", ""CantidadMaximaEntradas"", ""Numero"")
  VALUES (9481, 1, 1, 1, 'SCL9481', 9481, 9481, now() + interval '30 days', now() + interval '29 days', now() + interval '29 days', false, now(), true, true, 0, 10, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FuncionCiudad"" (""ID"", ""FuncionID"", ""PaisID"", ""CiudadRecintoID"", ""Ciudad"", ""NombrePais"") VALUES (9481, 9481, 9481, 9481, 'Valparaíso', 'Chile') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Disponibilidad"" (""ID"", ""CantidadDisponible"", ""CantidadAsignada"", ""InicioFechaVenta"", ""FinFechaVenta"", ""SeccionID"", ""FuncionID"", ""CantidadParaDescuento"")
  VALUES (9481, 50, 50, now() - interval '1 day', now() + interval '20 days', 9481, 9481, 0), (9482, 50, 50, now() - interval '1 day', now() + interval '20 days', 9482, 9481, 0) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Etapa"" (""ID"", ""InicioFechaVenta"", ""FinFechaVenta"", ""Nombre"", ""CantidadMaxima"", ""Numeracion"", ""DisponibilidadID"", ""Hereda"")
  VALUES (9481, now() - interval '1 day', now() + interval '20 days', 'Preventa', 50, 1, 9481, false), (9482, now() - interval '1 day', now() + interval '20 days', 'Preventa', 50, 1, 9482, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TipoEntrada"" (""ID"", ""StatusID"", ""EtapaID"", ""AjustarPrecioAutomatico"", ""CantidadCuponeras"", ""EsCortesia"", ""EsEspecial"", ""Estandard"", ""ExcentoIVA"", ""FechaInicioVenta"", ""FormatoBoletoID"", ""ImprimirPorFiscal"", ""Nombre"", ""Precio"", ""PrecioDolares"", ""VentaCuponera"", ""VentaPorCanales"", ""VentaPorTaquilla"")
  VALUES (9481, 1, 9481, false, 0, false, false, true, false, now() - interval '1 day', 1, false, 'General', 25, 0, false, true, true),
         (9482, 1, 9482, false, 0, false, false, true, false, now() - interval '1 day', 1, false, 'General', 40, 0, false, true, true) ON CONFLICT DO NOTHING;");
        }

        /// <summary>
        /// Blocks on the request and returns the body as text; the operation string carries its own
        /// query.
        /// </summary>
        string Get(string operacion) => sitio.Http.GetStringAsync(sitio.Url + "/Montaje/Evento/" + operacion).Result;

        [Fact]
        public void DetalleConFuncionesDeUnaFuncion()
        {
            // Asks for the seeded show 9481, which gives one object naming its event, venue and
            // hall.
            var detalle = JObject.Parse(Get("DetalleConFunciones?funcionID=9481&ConsumidorID=1"));
            Assert.Equal(9481, (int)detalle["ID"]);
            Assert.Equal("Gira", (string)detalle["EventoNombre"]);
            Assert.Equal("Arena Puerto", (string)detalle["RecintoNombre"]);
            Assert.Equal("Sala Mar", (string)detalle["SalaNombre"]);
            Assert.Equal("Cancha", (string)Assert.Single((JArray)detalle["distribucion"]["Zonas"])["Nombre"]);
            // Each section's price follows the chain Seccion, Disponibilidad, Etapa, TipoEntrada:
            // Norte reaches the ticket of 25 and Sur the one of 40. Prices are cast through
            // decimal to int and sorted, so neither JSON order nor decimals matter.
            Assert.Equal(new[] { "Norte:25", "Sur:40" }, ((JArray)detalle["precioPorSeccion"]).Select(p => (string)p["Seccion"] + ":" + (int)(decimal)p["precio"]).OrderBy(s => s));
            // These are the lowest and highest of the two ticket prices, 25 and 40.
            Assert.Equal(25m, (decimal)detalle["MenorPrecio"]);
            Assert.Equal(40m, (decimal)detalle["MayorPrecio"]);
        }

        [Fact]
        public void ProximosCiudadesYCategoriasDelPais()
        {
            // Empty cached lists (PaisCiudadINT.json, MegaMenuINT.json): the cities and the menu come from the database.
            string puerto = Environment.GetEnvironmentVariable("ZALLADOR_BLOB_PORT") ?? "10000";
            // Connects to the blob endpoint on the local port from ZALLADOR_BLOB_PORT, 10000 by
            // default, and takes the "json" container.
            var json = CloudStorageAccount.Parse("DefaultEndpointsProtocol=http;AccountName=devstoreaccount1;AccountKey=Eby8vdM02xNOcqFlqUwJPLlmEtlCDXJ1OUzFT50uSRZ6IFsuFq2UVErCz4I6tq/K1SZFPTOtr/KBHBeksoGMGw==;BlobEndpoint=http://127.0.0.1:" + puerto + "/devstoreaccount1;")
                .CreateCloudBlobClient().GetContainerReference("json");
            // Each upload is waited on so that the endpoints below see the emptied blobs.
            json.GetBlockBlobReference("PaisCiudadINT.json").UploadTextAsync("").Wait();
            json.GetBlockBlobReference("MegaMenuINT.json").UploadTextAsync("").Wait();

            // The only event on sale in city 9481 is event 9481, reached through its show's
            // FuncionCiudad row.
            Assert.Equal(9481, (int)Assert.Single(JArray.Parse(Get("ProximosEventosPorCiudad?ciudad=9481")))["ID"]);
            var ciudad = Assert.Single(JArray.Parse(Get("ObtenerCiudad?Pais=9481")));
            Assert.Equal("Valparaíso", (string)ciudad["ciudad"]);
            var categoria = Assert.Single(JArray.Parse(Get("ObtenerCategorias?Pais=9481")));
            Assert.Equal("Conciertos", (string)categoria["CategoriaNombre"]);
            // Categories nest cities, and cities nest genres; Cantidad 1 counts the single Rock
            // event.
            var genero = Assert.Single((JArray)Assert.Single((JArray)categoria["Ciudad"])["genero"]);
            Assert.Equal("Rock", (string)genero["GeneroNombre"]);
            Assert.Equal(1, (int)genero["Cantidad"]);
        }

        [Fact]
        public void DetalleDeUnaFuncionQueNoExisteNoTraeContenido()
        {
            // Show 9489 is never seeded. GetAsync is used instead of Get so the status code can be
            // checked.
            var r = sitio.Http.GetAsync(sitio.Url + "/Montaje/Evento/DetalleConFunciones?funcionID=9489&ConsumidorID=1").Result;
            Assert.Equal(HttpStatusCode.NoContent, r.StatusCode);
        }
    }
}
