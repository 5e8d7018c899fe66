/*
 * Drives the block routes together with the reservation routes, using the seed rows and helpers of
 * SgbReservacionTests, and checks each step by counting Bloqueados rows through psql. The first
 * test follows seat 9103 (A3, the only seat of section 9102 in show 9101) through being blocked, a
 * refused reservation, a reservation taken out of the block, a cancellation back into it, and
 * deletion. The second uses show 39001 to move a block onto a reserved seat and then read the
 * blocks and their SVG sections back.
 */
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
            // Every test starts with the show 9101 rows. Their INSERTs skip rows that already
            // exist, so repeating this adds nothing.
            SgbReservacionTests.Datos();
        }

        /// <summary>
        /// One ticket of type 9102 for seat A3 of section 9102 in show 9101. The seat is named by
        /// row, number and web ID A3, never by its database ID 9103.
        /// </summary>
        const string Boleto = "[{\"TipoentradaID\":9102,\"PuestoFila\":\"A\",\"PuestoNumero\":\"3\",\"PuestoWebID\":\"A3\",\"DatosAuxiliares\":{\"FuncionID\":9101,\"SeccionID\":9102}}]";

        HttpResponseMessage Post(string ruta, Dictionary<string, string> campos)
        {
            return sitio.Http.PostAsync(sitio.Url + "/Montaje/" + ruta, new FormUrlEncodedContent(campos)).Result;
        }

        /// <summary>
        /// An empty BodigoBloqueoID reserves outside any block. CrearReservacionMudanzaPuesto is
        /// given the block code in this same field.
        /// </summary>
        HttpResponseMessage Reservar(string operacion, string bloqueo)
        {
            return Post("Reservacion/" + operacion, new Dictionary<string, string>
            {
                { "boletos", Boleto }, { "canal", SgbReservacionTests.Canal }, { "funcionId", "9101" }, { "BodigoBloqueoID", bloqueo }
            });
        }

        /// <summary>
        /// Returns psql's printed count of block rows for seat 9103 in show 9101 as text, so it is
        /// compared with "0" or "1".
        /// </summary>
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
            // AgregarMapaWeb answers with the new block's code as a bare positive integer. The
            // regex rejects an error text or zero, and the body becomes the failure message.
            Assert.True(Regex.IsMatch(codigo, "^[1-9][0-9]*$"), codigo);
            Assert.Equal("1", Bloqueados());

            r = Reservar("CrearReservacion", "");
            // A blocked seat reserved outside its block fails with 500 and ESTA BLOQUEADO in the
            // body.
            Assert.Equal(HttpStatusCode.InternalServerError, r.StatusCode);
            Assert.Contains("ESTA BLOQUEADO", r.Content.ReadAsStringAsync().Result);

            // Taken from its block, the seat leaves the block; cancelled, it goes back to it.
            r = Reservar("CrearReservacionMudanzaPuesto", codigo);
            string boletos = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, boletos);
            Assert.Equal("0", Bloqueados());
            // The cancellation sends the block code as CodigoBloqueoID, while Reservar sends it as
            // BodigoBloqueoID, together with the ticket JSON that the reservation returned.
            r = Post("Reservacion/CancelarReservacion", new Dictionary<string, string>
            {
                { "boletos", boletos }, { "canal", SgbReservacionTests.Canal }, { "funcionId", "9101" }, { "CodigoBloqueoID", codigo }
            });
            Assert.Equal("true", r.Content.ReadAsStringAsync().Result);
            Assert.Equal("1", Bloqueados());

            // Deleting by code and user leaves no block rows for the seat, so a plain reservation
            // then succeeds. That reservation is cancelled at once so A3 is free for the other
            // tests.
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

        [Fact]
        public void ElBloqueoActualizadoTomaLosPuestosReservados()
        {
            // Seeds show 39001; its INSERTs skip rows that already exist. This test uses section
            // 39003 with seats S39005 (B5) and S39006 (B6).
            SgbReservacionTests.DatosFuncion39001();
            string codigo = SgbReservacionTests.Texto(Post("Bloqueo/AgregarMapaWeb", new Dictionary<string, string>
            {
                { "funcionID", "39001" }, { "UsuarioID", "1" }, { "bloqueo", "{\"Nombre\":\"Prensa\",\"SeccionID\":39003,\"Puestos\":[{\"IDPuestoWeb\":\"S39005\"}]}" }
            }));
            // Reserves seat 39006 on the web channel, taking one of section 39003's places.
            SgbReservacionTests.ReservarPuesto(sitio, 39006);

            // Updated with reservation, the block leaves B5 and takes B6 from its reservation.
            Assert.Equal("true", SgbReservacionTests.Texto(Post("Bloqueo/ActualizarWeb", new Dictionary<string, string>
            {
                { "funcionID", "39001" }, { "UsuarioID", "1" }, { "reservacion", "true" }, { "bloqueo", "{\"ID\":" + codigo + ",\"Nombre\":\"Invitados\",\"Puestos\":[{\"ID\":39006}]}" }
            })));
            // One query returns three values joined by bars: the block's seats, the tickets on
            // seat 39006, and section 39003's CantidadDisponible. 39006|0|2 means the block holds
            // only B6, B6's ticket is gone, and the section shows 2 available.
            Assert.Equal("39006|0|2", SgbReservacionTests.Sql("SELECT string_agg(\"PuestoID\"::text, ',') || '|' || (SELECT count(*) FROM dbo.\"Ticket\" WHERE \"PuestoID\" = 39006) || '|' || "
                + "(SELECT \"CantidadDisponible\" FROM dbo.\"Disponibilidad\" WHERE \"ID\" = 39003) FROM dbo.\"Bloqueados\" WHERE \"CodigoBloqueoID\" = " + codigo));
            // PorFuncionMudanza lists the show's blocks with their seats and zone names. The
            // asserts match exact property order, so they depend on how the JSON is serialized.
            string bloqueos = SgbReservacionTests.Texto(sitio.Http.GetAsync(sitio.Url + "/Montaje/Bloqueo/PorFuncionMudanza?funcionID=39001").Result);
            Assert.Contains("\"ID\":" + codigo + ",\"MensajeError\"", bloqueos);
            Assert.Contains("\"Nombre\":\"Invitados\",\"Puestos\":[{\"Color\":null,\"Fila\":\"B\",\"ID\":39006,", bloqueos);
            Assert.Contains("\"Nombre\":\"Zona39003\"", bloqueos);

            // Both web seat IDs lie in section 39003, so that section appears twice, and the
            // result names distribution 39001.
            string svg = SgbReservacionTests.Texto(sitio.Http.GetAsync(sitio.Url + "/Montaje/Bloqueo/ObtenerSeccionesyZonaPorPuestosSvg?puestos=S39005,S39006").Result);
            Assert.Equal(2, Regex.Matches(svg, "\"SeccionID\":39003").Count);
            Assert.Contains("\"DistribucionID\":39001,", svg);

            Assert.Equal("false", SgbReservacionTests.Texto(Post("Bloqueo/ActualizarWeb", new Dictionary<string, string>
            {
                { "funcionID", "39001" }, { "UsuarioID", "1" }, { "bloqueo", "{\"ID\":39999,\"Nombre\":\"Otro\"}" }
            })));   // no such block
            // The block is deleted so section 39003 is left without it for other tests. After
            // that, an empty funcionID is answered with 400.
            Assert.Equal("true", SgbReservacionTests.Texto(sitio.Http.GetAsync(sitio.Url + "/Montaje/Bloqueo/Eliminar?codigoBloqueoID=" + codigo + "&usuarioID=1").Result));
            Assert.Equal(HttpStatusCode.BadRequest, sitio.Http.GetAsync(sitio.Url + "/Montaje/Bloqueo/PorFuncionMudanza?funcionID=").Result.StatusCode);
        }
    }
}
