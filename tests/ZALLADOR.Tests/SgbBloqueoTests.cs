using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// A block through Montaje/Bloqueo (DemonioHandler): its seat can't be reserved, a reservation
    /// taken from the block gives the seat back to it when cancelled, and deleting the block frees it.
    /// </summary>
    [Collection("Sitio")]
    public class SgbBloqueoTests
    {
        readonly Sitio sitio;
        public SgbBloqueoTests(Sitio sitio)
        {
            this.sitio = sitio;
            SgbReservacionTests.Datos();
        }

        const string Boleto = "[{\"TipoentradaID\":9102,\"PuestoFila\":\"A\",\"PuestoNumero\":\"3\",\"PuestoWebID\":\"A3\",\"DatosAuxiliares\":{\"FuncionID\":9101,\"SeccionID\":9102}}]";

        HttpResponseMessage Post(string ruta, Dictionary<string, string> campos)
        {
            return sitio.Http.PostAsync(sitio.Url + "/Montaje/" + ruta, new FormUrlEncodedContent(campos)).Result;
        }

        HttpResponseMessage Reservar(string operacion, string bloqueo)
        {
            return Post("Reservacion/" + operacion, new Dictionary<string, string>
            {
                { "boletos", Boleto }, { "canal", SgbReservacionTests.Canal }, { "funcionId", "9101" }, { "BodigoBloqueoID", bloqueo }
            });
        }

        static string Bloqueados()
        {
            return SgbReservacionTests.Sql("SELECT count(*) FROM dbo.\"Bloqueados\" WHERE \"PuestoID\" = 9103 AND \"FuncionID\" = 9101");
        }

        [Fact]
        public void ElPuestoBloqueadoSoloSeReservaDesdeSuBloqueo()
        {
            HttpResponseMessage r = Post("Bloqueo/AgregarMapaWeb", new Dictionary<string, string>
            {
                { "funcionID", "9101" }, { "UsuarioID", "1" },
                { "bloqueo", "{\"Nombre\":\"Prensa\",\"SeccionID\":9102,\"Puestos\":[{\"IDPuestoWeb\":\"A3\"}]}" }
            });
            string codigo = r.Content.ReadAsStringAsync().Result;
            Assert.True(Regex.IsMatch(codigo, "^[1-9][0-9]*$"), codigo);
            Assert.Equal("1", Bloqueados());

            r = Reservar("CrearReservacion", "");
            Assert.Equal(HttpStatusCode.InternalServerError, r.StatusCode);
            Assert.Contains("ESTA BLOQUEADO", r.Content.ReadAsStringAsync().Result);

            // Taken from its block, the seat leaves the block; cancelled, it goes back to it.
            r = Reservar("CrearReservacionMudanzaPuesto", codigo);
            string boletos = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, boletos);
            Assert.Equal("0", Bloqueados());
            r = Post("Reservacion/CancelarReservacion", new Dictionary<string, string>
            {
                { "boletos", boletos }, { "canal", SgbReservacionTests.Canal }, { "funcionId", "9101" }, { "CodigoBloqueoID", codigo }
            });
            Assert.Equal("true", r.Content.ReadAsStringAsync().Result);
            Assert.Equal("1", Bloqueados());

            r = sitio.Http.GetAsync(sitio.Url + "/Montaje/Bloqueo/Eliminar?codigoBloqueoID=" + codigo + "&usuarioID=1").Result;
            Assert.Equal("true", r.Content.ReadAsStringAsync().Result);
            Assert.Equal("0", Bloqueados());
            r = Reservar("CrearReservacion", "");
            Assert.Equal(HttpStatusCode.OK, r.StatusCode);
            Assert.Equal("true", Post("Reservacion/CancelarReservacion", new Dictionary<string, string>
            {
                { "boletos", r.Content.ReadAsStringAsync().Result }, { "canal", SgbReservacionTests.Canal }, { "funcionId", "9101" }
            }).Content.ReadAsStringAsync().Result);
        }
    }
}
