/*
 * Checks the seat map's integration endpoints under /Lorvarix/Integracion against rows with fixed
 * IDs in the 8601 and 8701 ranges. The constructor inserts these rows through
 * SgbReservacionTests.Sql. xUnit builds a new instance for every test, so the constructor runs
 * before each one, and ON CONFLICT DO NOTHING keeps the repeated inserts harmless. The 8601 rows
 * drive the blocked seats, the lock codes and the promotional codes. The 8701 rows build one show
 * with its country, stages, ticket types, zones, sections and a locked seat for the initial map
 * data. Error cases read the status and the JSON Code directly.
 */
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// The seat map's integration, Lorvarix/Integracion: the seats blocked for a show, those a lock code opens, and a
    /// promotional code checked for the web and the box office, and the map's initial data of a show (050_acceso.sql), over rows
    /// inserted here.
    /// </summary>
    [Collection("Sitio")]
    public class IntegracionTests
    {
        readonly Sitio sitio;
        public IntegracionTests(Sitio sitio)
        {
            this.sitio = sitio;
            // In PostgreSQL, session_replication_role = replica turns off triggers for the
            // session, including foreign-key checks. This lets rows point at IDs that are not
            // inserted here, such as show 8601 or section 1. The seats' IDPuestoWeb values (301 to
            // 303, and 401) are what the endpoints report, not the row IDs.
            SgbReservacionTests.Sql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Puesto"" (""ID"", ""Fila"", ""Numero"", ""Peso"", ""Color"", ""SeccionID"", ""StatusID"", ""Ponderacion"", ""Numeracion"", ""IDPuestoWeb"")
  VALUES (8601, 'C', '1', 1, 'FF0000', 1, 1, 1, 1, '301'), (8602, 'C', '2', 1, 'FF0000', 1, 1, 1, 1, '302'), (8603, 'C', '3', 1, 'FF0000', 1, 1, 1, 1, '303') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""CodigoBloqueo"" (""ID"", ""Nombre"") VALUES (8601, 'VIP8601'), (8602, 'PRENSA8601') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Bloqueados"" (""ID"", ""FuncionID"", ""PuestoID"", ""CodigoBloqueoID"") VALUES (8601, 8601, 8601, 8601), (8602, 8601, 8602, 8601), (8603, 8601, 8603, 8602), (8604, 8602, 8601, 8601) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""PromoCode"" (""ID"", ""CantidadMaxima"", ""EsPorcentual"", ""FechaFin"", ""FechaInicio"", ""MontoAplicar"", ""PorFecha"", ""Taquilla"", ""Valor"", ""Web"", ""FechaRegistro"", ""OmitirCantidad"", ""TomarMaxima"", ""TotalFactura"", ""UnSoloUsoPorCorreo"", ""UsuarioID"")
  VALUES (8601, 10, true, '2099-01-01', '2020-01-01', 0, true, false, 10, true, now(), false, false, false, false, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Codes"" (""ID"", ""Code"", ""PromoCodeID"", ""Utilizado"") VALUES (8601, 'PROMO8601', 8601, false), (8602, 'PROMO8602', 8601, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""CodeFuncion"" (""ID"", ""CodesID"", ""FuncionID"", ""Contador"", ""StatusID"", ""ContieneZone"", ""MaximaPorFuncion"", ""TodosLosTickets"")
  VALUES (8601, 8601, 8601, 0, 1, true, 5, false), (8602, 8602, 8601, 5, 1, false, 5, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Zona"" (""ID"", ""StatusID"", ""DistribucionID"", ""Nombre"", ""Orden"", ""Peso"", ""ZonaWebID"") VALUES (8601, 1, 1, 'Balcon', 1, 1, 77) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""CodeZone"" (""ID"", ""CodeFuncionID"", ""ZoneID"") VALUES (8601, 8601, 8601) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Pais"" (""ID"", ""Nombre"", ""Moneda"", ""ISO"", ""PorDefecto"", ""MostrarDecimales"") VALUES (8701, 'Estados Unidos', 'Dolar', 'USD', false, true) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Evento"" (""ID"", ""StatusID"", ""Ano"", ""CategoriaID"", ""CensuraID"", ""GeneroID"", ""LastModified"", ""Nombre"", ""PrincipalElrodex"", ""Rating"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""esCancha"", ""esElroDex"", ""esTour"")
  VALUES (8701, 1, 2026, 1, 1, 1, now(), 'Concierto 8701', false, 0, true, true, false, false, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Funcion"" (""ID"", ""StatusID"", ""ProductoraID"", ""ComisionMaxima"", ""DistribucionID"", ""EventoID"", ""Fecha"", ""FechaFinVentaDisponibilidad"", ""Gratuito"", ""LastModified"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""PorcentajeImpuestoMunicipal"", ""CantidadMaximaEntradas"", ""CantidadMaximaEntradasTaquilla"", ""Numero"")
  VALUES (8701, 1, 1, 1, 8701, 8701, '2030-03-01 20:00', '2030-03-01', false, now(), true, true, 0, 8, 4, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FuncionCiudad"" (""ID"", ""FuncionID"", ""PaisID"", ""CiudadRecintoID"") VALUES (8701, 8701, 8701, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Distribucion"" (""ID"", ""StatusID"", ""ConMapaHTML"", ""IsListBestSeat"", ""IsMap"", ""LastModified"", ""SalaID"", ""MapaWebIDNew"") VALUES (8701, 1, false, false, false, now(), 1, 8701) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Disponibilidad"" (""ID"", ""CantidadDisponible"", ""CantidadAsignada"", ""InicioFechaVenta"", ""FinFechaVenta"", ""SeccionID"", ""FuncionID"", ""CantidadParaDescuento"")
  VALUES (8701, 10, 10, '2020-01-01', '2099-01-01', 8701, 8701, 0), (8702, 10, 10, '2020-01-01', '2099-01-01', 8702, 8701, 0) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Etapa"" (""ID"", ""InicioFechaVenta"", ""FinFechaVenta"", ""Nombre"", ""CantidadMaxima"", ""Numeracion"", ""DisponibilidadID"", ""Hereda"")
  VALUES (8701, '2020-01-01', '2099-01-01', 'Unica', 10, 1, 8701, false), (8702, '2020-01-01', '2099-01-01', 'Unica', 10, 1, 8702, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TipoEntrada"" (""ID"", ""StatusID"", ""EtapaID"", ""AjustarPrecioAutomatico"", ""CantidadCuponeras"", ""EsCortesia"", ""EsEspecial"", ""Estandard"", ""ExcentoIVA"", ""FechaInicioVenta"", ""FormatoBoletoID"", ""ImprimirPorFiscal"", ""Nombre"", ""Precio"", ""PrecioDolares"", ""VentaCuponera"", ""VentaPorCanales"", ""VentaPorTaquilla"")
  VALUES (8701, 1, 8701, false, 0, false, false, true, false, '2020-01-01', 1, false, 'General', 50, 50, false, true, false),
         (8702, 1, 8702, false, 0, false, false, true, false, '2020-01-01', 1, false, 'General', 60, 60, false, true, true),
         (8703, 1, 8701, false, 0, false, false, false, false, '2020-01-01', 1, false, 'VIP', 90, 90, false, true, false),
         (8704, 2, 8701, false, 0, false, false, false, false, '2020-01-01', 1, false, 'Inactiva', 10, 10, false, true, true) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Distribucion"" (""ID"", ""StatusID"", ""ConMapaHTML"", ""IsListBestSeat"", ""IsMap"", ""LastModified"", ""SalaID"", ""MapaWebIDNew"") VALUES (8702, 1, false, false, true, now(), 1, 8702) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Zona"" (""ID"", ""StatusID"", ""DistribucionID"", ""Nombre"", ""Orden"", ""Peso"", ""ZonaWebID"") VALUES (8701, 1, 8702, 'Platea', 1, 1, 11) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Seccion"" (""ID"", ""StatusID"", ""Capacidad"", ""LastModified"", ""Nombre"", ""Peso"", ""ZonaID"", ""MostrarInvertido"", ""SeccionWebID"")
  VALUES (8701, 1, 10, now(), 'Pista', 1, 8701, false, 'S1'), (8702, 1, 10, now(), 'Butacas', 1, 8701, false, 'S2') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Puesto"" (""ID"", ""Fila"", ""Numero"", ""Peso"", ""Color"", ""SeccionID"", ""StatusID"", ""Ponderacion"", ""Numeracion"", ""IDPuestoWeb"") VALUES (8704, 'A', '1', 1, 'FF0000', 8702, 1, 1, 1, '401') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TipoEntradaPorPuesto"" (""PuestoID"", ""TipoentradaID"") VALUES (8704, 8702) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""PuestosCandado"" (""ID"", ""FuncionID"", ""PuestoID"") VALUES (8701, 8701, 8704) ON CONFLICT DO NOTHING;");
        }

        /// <summary>
        /// Get parses the body as any JSON token, because some operations return arrays and others
        /// objects. GetStringAsync throws on a non-success status, so the error checks call
        /// GetAsync instead.
        /// </summary>
        JToken Get(string operacion) => JToken.Parse(sitio.Http.GetStringAsync(sitio.Url + "/Lorvarix/Integracion/" + operacion).Result);

        [Fact]
        public void PuestosBloqueadosYPromocode()
        {
            // The Bloqueados rows for show 8601 cover seats 8601 to 8603, whose web IDs are 301 to
            // 303. Row 8604 belongs to show 8602 and stays out. The result is sorted here because
            // the endpoint's order is not part of the check.
            Assert.Equal(new[] { 301, 302, 303 }, Get("PuestosBloqueadosPorFuncion?funcion=8601").Select(p => (int)p).OrderBy(p => p));

            // The code is sent with a trailing encoded space and still matches VIP8601. Lock code
            // 8601 holds seats 8601 and 8602 in this show, giving 301 and 302. Seat 303 belongs to
            // PRENSA8601.
            var candado = Get("ValidarPuestoBloqueado?puestoid=301&codigobloqueo=VIP8601%20&funcionid=8601");
            Assert.True((bool)candado["status"]);
            Assert.Equal(new[] { 301, 302 }, candado["seats"].Select(p => (int)p));

            // The chain runs PROMO8601 to Codes 8601 to PromoCode 8601. EsPorcentual is true, so
            // percent is true, and Valor 10 becomes price 10. CodeFuncion 8601 has ContieneZone
            // set, and its CodeZone leads to Zona 8601, whose ZonaWebID 77 is the one zone
            // reported.
            var promo = Get("ValidarPromocode?promocode=PROMO8601&funcionid=8601&web=1");
            Assert.True((bool)promo["status"]);
            Assert.True((bool)promo["percent"]);
            Assert.Equal(10m, (decimal)promo["price"]);
            Assert.Equal(new[] { 77 }, promo["zone"].Select(z => (int)z));
        }

        [Fact]
        public void PromocodeNoValido()
        {
            // the promotion is for the web only; PROMO8602 is used up at the show
            Assert.False((bool)Get("ValidarPromocode?promocode=PROMO8601&funcionid=8601&web=0")["status"]);
            // CodeFuncion 8602 already has Contador 5, which equals its MaximaPorFuncion of 5.
            Assert.False((bool)Get("ValidarPromocode?promocode=PROMO8602&funcionid=8601&web=1")["status"]);
            // No CodigoBloqueo row is named OTRO.
            Assert.False((bool)Get("ValidarPuestoBloqueado?puestoid=301&codigobloqueo=OTRO&funcionid=8601")["status"]);

            // Leaving out promocode gives 400 with Code 2001, the missing-parameter code that
            // Recinto/Detalles also uses.
            var r = sitio.Http.GetAsync(sitio.Url + "/Lorvarix/Integracion/ValidarPromocode?funcionid=8601").Result;
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            Assert.Equal(2001, (int)JToken.Parse(r.Content.ReadAsStringAsync().Result)["Code"]);
        }

        [Fact]
        public void DatosInicialesDelMapa()
        {
            // Show 8701 reaches country 8701 through FuncionCiudad, which gives ISO USD and the
            // symbol $. For the web, totalSeatsAllowed comes from CantidadMaximaEntradas, which is
            // 8.
            var web = Get("ObtenerDatosIniciales?funcion=8701&web=1&mapa=8701")["eventSettings"];
            Assert.Equal("Concierto 8701", (string)web["name"]);
            Assert.Equal("USD", (string)web["priceType"]);
            Assert.Equal("$", (string)web["priceTypeSymbol"]);
            Assert.Equal(8, (int)web["totalSeatsAllowed"]);
            // Ticket type 8704 has StatusID 2 and is left out. The order is not by ID: types 8701
            // and 8703 hang from stage 8701, and 8702 from stage 8702.
            Assert.Equal(new[] { 8701, 8703, 8702 }, web["ticketTypes"].Select(t => (int)t["id"]));
            // groupTypes gathers ticket types by name, so General joins 8701 and 8702 across both
            // stages.
            Assert.Equal(new[] { 8701, 8702 }, web["groupTypes"].Single(g => (string)g["name"] == "General")["ticketstypesid"].Select(t => (int)t));

            // For the box office the limit is CantidadMaximaEntradasTaquilla, which is 4. Among
            // the active types, only 8702 has VentaPorTaquilla set.
            var taquilla = Get("ObtenerDatosIniciales?funcion=8701&web=0&mapa=8701")["eventSettings"];
            Assert.Equal(4, (int)taquilla["totalSeatsAllowed"]);
            Assert.Equal(new[] { 8702 }, taquilla["ticketTypes"].Select(t => (int)t["id"]));

            // on a map: the zone and section sold by quantity, the seat sold by seat, locked
            var mapa = Get("ObtenerDatosIniciales?funcion=8701&web=1&mapa=8702");
            Assert.Equal(11, (int)mapa["zones"].Single()["id"]);
            Assert.Equal(new[] { 8701, 8703, 8702 }, mapa["zones"].Single()["ticketTypeId"].Select(t => (int)t));
            Assert.Equal("S1", (string)mapa["sections"].Single()["id"]);
            var asiento = mapa["seats"].Single();
            Assert.Equal(401, (int)asiento["id"]);
            Assert.Equal("S2", (string)asiento["sectionId"]);
            // The seat's ticket types come from TipoEntradaPorPuesto rather than from its
            // section's stage.
            Assert.Equal(new[] { 8702 }, asiento["ticketTypeId"].Select(t => (int)t));
            // lockedSeats lists the web IDs of the PuestosCandado rows for show 8701.
            Assert.Equal(new[] { 401 }, mapa["lockedSeats"].Select(t => (int)t));

            // A map ID with no layout gives 400 with Code 3001.
            var r = sitio.Http.GetAsync(sitio.Url + "/Lorvarix/Integracion/ObtenerDatosIniciales?funcion=8701&web=1&mapa=8799").Result;
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            Assert.Equal(3001, (int)JToken.Parse(r.Content.ReadAsStringAsync().Result)["Code"]);
        }
    }
}
