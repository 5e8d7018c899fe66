/*
 * Checks Montaje/Disponibilidad against the seed rows of SgbReservacionTests. The first test
 * reserves seat A3 on the web and moves its FechaVenta back with SQL, so crossing the hold limit
 * takes no waiting. The second reads stages and occupied and blocked seats of show 39001, then
 * releases an old reservation for that show alone and checks the Ticket and Disponibilidad rows
 * through psql.
 */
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

        /// <summary>
        /// Posts show 9101, section 9102 and the channel. Section 9102 has only seat A3, so the
        /// body is "0" or "1".
        /// </summary>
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
            // Cuts the ticket ID out of the response with a regex. The ID then picks the row whose
            // FechaVenta is moved back.
            string ticket = Regex.Match(json, "\"TicketID\":(\\d+)").Groups[1].Value;

            Assert.Equal("0", Disponibles());   // held
            // Ages the ticket by moving its sale time back. The two steps add up to 13 minutes,
            // with the first stop at 11, so they fall on either side of the 12-minute hold.
            SgbReservacionTests.Sql("UPDATE dbo.\"Ticket\" SET \"FechaVenta\" = \"FechaVenta\" - interval '11 minutes' WHERE \"ID\" = " + ticket);
            Assert.Equal("0", Disponibles());   // 11 minutes old: still held
            Assert.Equal("1", SgbReservacionTests.Sql("SELECT count(*) FROM dbo.\"Ticket\" WHERE \"ID\" = " + ticket));

            SgbReservacionTests.Sql("UPDATE dbo.\"Ticket\" SET \"FechaVenta\" = \"FechaVenta\" - interval '2 minutes' WHERE \"ID\" = " + ticket);
            Assert.Equal("1", Disponibles());   // 13 minutes old: released
            // The expired ticket row is deleted, not just marked, so its count drops to 0.
            Assert.Equal("0", SgbReservacionTests.Sql("SELECT count(*) FROM dbo.\"Ticket\" WHERE \"ID\" = " + ticket));
        }

        /// <summary>
        /// GETs a Montaje route and requires 200 through Texto.
        /// </summary>
        string Get(string ruta) => SgbReservacionTests.Texto(sitio.Http.GetAsync(sitio.Url + "/Montaje/" + ruta).Result);

        [Fact]
        public void EtapasPuestosOcupadosYBloqueadosDeLaFuncion()
        {
            SgbReservacionTests.DatosFuncion39001();
            // A section's stages in the show's local time (Caracas, UTC-4, to the minute) and a zone's.
            string inicio = SgbReservacionTests.Sql("SELECT (extract(epoch FROM date_trunc('minute', \"InicioFechaVenta\") - interval '4 hours') * 1000)::bigint FROM dbo.\"Etapa\" WHERE \"ID\" = 39002");
            Assert.Contains("\"FechaInicioVenta\":\"\\/Date(" + inicio + ")\\/\"", Get("Disponibilidad/ObtenerEtapaPorSeccionFuncion?seccionID=39002&funcionID=39001"));
            Assert.Contains("\"DisponibilidadID\":39002,", Get("Disponibilidad/ObtenerEtapasPorZonaFuncion?zonaID=39002&funcionid=39001"));

            // Seat B3 reserved, B4 blocked in every show of the distribution.
            string ticket = SgbReservacionTests.Ticket(SgbReservacionTests.ReservarPuesto(sitio, 39003));
            // funcionID 0 makes the block apply to every show of the distribution. Its code is
            // kept so the rows can be deleted by SQL at the end.
            string bloqueo = SgbReservacionTests.Texto(SgbReservacionTests.Form(sitio, "Bloqueo/AgregarMapaWeb", "funcionID", "0", "UsuarioID", "1", "bloqueo", "{\"Nombre\":\"Sala\",\"Puestos\":[{\"ID\":39004}]}"));
            string ocupados = SgbReservacionTests.Texto(SgbReservacionTests.Form(sitio, "Disponibilidad/PuestosOcupados", "funcionID", "39001", "seccionID", "39002", "canal", SgbReservacionTests.CanalWeb));
            Assert.Contains("\"IDPuestoWeb\":\"S39003\"", ocupados);
            Assert.Contains("\"TicketID\":\"" + ticket + "\"}", ocupados);
            Assert.Contains("\"IDPuestoWeb\":\"S39004\"", ocupados);
            // With isweb=true both the reserved B3 and the blocked B4 come back, and with
            // isweb=false only B3. With function=0 the list is "0" followed by the block that
            // covers every show.
            Assert.Equal("[\"S39003\",\"S39004\"]", Get("Disponibilidad/GetBlockedSeats?zone=Zona39002&function=39001&isweb=true&DistribucionId=39001"));
            Assert.Equal("[\"S39003\"]", Get("Disponibilidad/GetBlockedSeats?zone=Zona39002&function=39001&isweb=false&DistribucionId=39001"));
            Assert.Equal("[\"0\",\"S39004\"]", Get("Disponibilidad/GetBlockedSeats?zone=Zona39002&function=0&isweb=true&DistribucionId=39001"));

            // Older than 12 minutes, the show's reservation is released.
            SgbReservacionTests.Sql("UPDATE dbo.\"Ticket\" SET \"FechaVenta\" = \"FechaVenta\" - interval '13 minutes' WHERE \"ID\" = " + ticket);
            // ActualizarBasePorFuncion releases the expired reservation of show 39001. Its ticket
            // is gone and section 39002 has both places again, giving 0|2.
            Assert.Equal("true", Get("Disponibilidad/ActualizarBasePorFuncion?funcion=39001"));
            Assert.Equal("0|2", SgbReservacionTests.Sql("SELECT (SELECT count(*) FROM dbo.\"Ticket\" WHERE \"ID\" = " + ticket + ") || '|' || \"CantidadDisponible\" FROM dbo.\"Disponibilidad\" WHERE \"ID\" = 39002"));
            SgbReservacionTests.Sql("DELETE FROM dbo.\"Bloqueados\" WHERE \"CodigoBloqueoID\" = " + bloqueo);   // Bloqueo/Eliminar takes a show's blocks only

            // An empty zonaID is rejected with 400 and error code 2001 in the body, the same
            // answer ProtegerReservacion gives with no fields at all.
            HttpResponseMessage r = sitio.Http.GetAsync(sitio.Url + "/Montaje/Disponibilidad/ObtenerEtapasPorZonaFuncion?zonaID=&funcionid=39001").Result;
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            Assert.Contains("\"Code\":2001", r.Content.ReadAsStringAsync().Result);
        }
    }
}
