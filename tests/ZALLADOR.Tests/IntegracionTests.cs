using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// The seat map's integration, Lorvarix/Integracion: the seats blocked for a show, those a lock code opens, and a
    /// promotional code checked for the web and the box office (050_acceso.sql), over rows inserted here.
    /// </summary>
    [Collection("Sitio")]
    public class IntegracionTests
    {
        readonly Sitio sitio;
        public IntegracionTests(Sitio sitio)
        {
            this.sitio = sitio;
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
INSERT INTO dbo.""CodeZone"" (""ID"", ""CodeFuncionID"", ""ZoneID"") VALUES (8601, 8601, 8601) ON CONFLICT DO NOTHING;");
        }

        JToken Get(string operacion) => JToken.Parse(sitio.Http.GetStringAsync(sitio.Url + "/Lorvarix/Integracion/" + operacion).Result);

        [Fact]
        public void PuestosBloqueadosYPromocode()
        {
            Assert.Equal(new[] { 301, 302, 303 }, Get("PuestosBloqueadosPorFuncion?funcion=8601").Select(p => (int)p).OrderBy(p => p));

            var candado = Get("ValidarPuestoBloqueado?puestoid=301&codigobloqueo=VIP8601%20&funcionid=8601");
            Assert.True((bool)candado["status"]);
            Assert.Equal(new[] { 301, 302 }, candado["seats"].Select(p => (int)p));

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
            Assert.False((bool)Get("ValidarPromocode?promocode=PROMO8602&funcionid=8601&web=1")["status"]);
            Assert.False((bool)Get("ValidarPuestoBloqueado?puestoid=301&codigobloqueo=OTRO&funcionid=8601")["status"]);

            var r = sitio.Http.GetAsync(sitio.Url + "/Lorvarix/Integracion/ValidarPromocode?funcionid=8601").Result;
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            Assert.Equal(2001, (int)JToken.Parse(r.Content.ReadAsStringAsync().Result)["Code"]);
        }
    }
}
