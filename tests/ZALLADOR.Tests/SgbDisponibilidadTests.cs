using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// Seat availability through Montaje/Disponibilidad (DemonioHandler): a reservation holds its
    /// seat for 12 minutes; asking for availability after that gives the seat back.
    /// </summary>
    [Collection("Sitio")]
    public class SgbDisponibilidadTests
    {
        readonly Sitio sitio;
        public SgbDisponibilidadTests(Sitio sitio)
        {
            this.sitio = sitio;
            SgbReservacionTests.Datos();
        }

        string Disponibles()
        {
            var form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "funcionID", "9101" }, { "seccionID", "9102" }, { "canal", SgbReservacionTests.Canal }
            });
            return sitio.Http.PostAsync(sitio.Url + "/Montaje/Disponibilidad/PuestosDisponibles", form).Result.Content.ReadAsStringAsync().Result;
        }

        [Fact]
        public void UnaReservacionVencidaDevuelveSuPuesto()
        {
            var form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "boletos", "[{\"TipoentradaID\":9102,\"PuestoFila\":\"A\",\"PuestoNumero\":\"3\",\"PuestoWebID\":\"A3\",\"DatosAuxiliares\":{\"FuncionID\":9101,\"SeccionID\":9102}}]" },
                { "canal", SgbReservacionTests.Canal }, { "funcionId", "9101" }
            });
            HttpResponseMessage r = sitio.Http.PostAsync(sitio.Url + "/Montaje/Reservacion/CrearReservacion", form).Result;
            string json = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, json);
            string ticket = Regex.Match(json, "\"TicketID\":(\\d+)").Groups[1].Value;

            Assert.Equal("0", Disponibles());   // held
            SgbReservacionTests.Sql("UPDATE dbo.\"Ticket\" SET \"FechaVenta\" = \"FechaVenta\" - interval '11 minutes' WHERE \"ID\" = " + ticket);
            Assert.Equal("0", Disponibles());   // 11 minutes old: still held
            Assert.Equal("1", SgbReservacionTests.Sql("SELECT count(*) FROM dbo.\"Ticket\" WHERE \"ID\" = " + ticket));

            SgbReservacionTests.Sql("UPDATE dbo.\"Ticket\" SET \"FechaVenta\" = \"FechaVenta\" - interval '2 minutes' WHERE \"ID\" = " + ticket);
            Assert.Equal("1", Disponibles());   // 13 minutes old: released
            Assert.Equal("0", SgbReservacionTests.Sql("SELECT count(*) FROM dbo.\"Ticket\" WHERE \"ID\" = " + ticket));
        }
    }
}
