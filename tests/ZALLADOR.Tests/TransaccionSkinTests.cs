/*
 * Runs the web skin's payment-result endpoint end to end against the running site and its
 * database. The constructor seeds a second show with two seats on the shared channel. Each test
 * reserves one seat through the reservation endpoint, writes the order row by SQL, and posts a
 * gateway result built by Registrar. The assertions then read back, through the shared Sql helper,
 * the rows the endpoint wrote. ON CONFLICT DO NOTHING lets the seeding run again for every test
 * instance without failing on rows that are already there.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// Montaje/TransaccionSkin: the web skin posts the Luka gateway's payment result for a reservation
    /// (a DetalleRegistro with the tickets that Montaje/Reservacion reserved); a successful payment turns
    /// it into a sale, a failed one is only recorded.
    /// </summary>
    [Collection("Sitio")]
    public class TransaccionSkinTests
    {
        /// <summary>
        /// The fixture shared by the Sitio collection; its Http client and Url reach the running
        /// site.
        /// </summary>
        readonly Sitio sitio;
        public TransaccionSkinTests(Sitio sitio)
        {
            this.sitio = sitio;
            // The shared seed runs first, and the rows below reuse its producer, commission and
            // channel ids 9101 and 9102. The script then sets the PostgreSQL replica role, which
            // turns off triggers (foreign-key checks among them) for the session, so the rows can
            // go in in any order.
            SgbReservacionTests.Datos();
            // A show of its own (9471) with seats A1 and A2 on sale, on the channel of SgbReservacionTests.
            Sql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Funcion"" (""ID"", ""StatusID"", ""ProductoraID"", ""ComisionMaxima"", ""DistribucionID"", ""EventoID"", ""Fecha"", ""FechaFinVentaCanales"", ""FechaFinVentaDisponibilidad"", ""Gratuito"", ""LastModified"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""PorcentajeImpuestoMunicipal"", ""CantidadMaximaEntradas"", ""Numero"")
  VALUES (9471, 1, 9101, 9101, 1, 1, now() + interval '30 days', now() + interval '29 days', now() + interval '29 days', false, now(), true, true, 2, 10, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Distribucion"" (""ID"", ""StatusID"", ""ConMapaHTML"", ""IsListBestSeat"", ""IsMap"", ""MapaSVGID"", ""SalaID"", ""LastModified"") VALUES (9471, 1, false, false, true, 1, 1, now()) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Zona"" (""ID"", ""ZonaWebIDSVG"", ""StatusID"", ""DistribucionID"", ""Nombre"", ""Orden"", ""Peso"", ""ZonaWebID"") VALUES (9471, 9471, 1, 9471, 'Platea', 1, 1, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Seccion"" (""ID"", ""StatusID"", ""Capacidad"", ""MostrarInvertido"", ""Nombre"", ""Peso"", ""ZonaID"", ""LastModified"") VALUES (9471, 1, 2, false, 'Platea', 1, 9471, now()) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Puesto"" (""ID"", ""Fila"", ""Numero"", ""Peso"", ""Color"", ""SeccionID"", ""StatusID"", ""IDPuestoWeb"", ""Ponderacion"", ""Numeracion"")
  VALUES (9471, 'A', '1', 1, '000000', 9471, 1, 'A1', 1, 1), (9472, 'A', '2', 1, '000000', 9471, 1, 'A2', 1, 2) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Disponibilidad"" (""ID"", ""Nombre"", ""CantidadDisponible"", ""CantidadAsignada"", ""InicioFechaVenta"", ""FinFechaVenta"", ""SeccionID"", ""FuncionID"", ""CantidadParaDescuento"")
  VALUES (9471, 'Preventa', 2, 2, date_trunc('second', timezone('UTC', now())) - interval '1 day', date_trunc('second', timezone('UTC', now())) + interval '20 days', 9471, 9471, 0) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Etapa"" (""ID"", ""InicioFechaVenta"", ""FinFechaVenta"", ""Nombre"", ""CantidadMaxima"", ""Numeracion"", ""DisponibilidadID"", ""Hereda"")
  VALUES (9471, now() - interval '1 day', now() + interval '20 days', 'Preventa', 2, 1, 9471, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TipoEntrada"" (""ID"", ""StatusID"", ""EtapaID"", ""ComisionID"", ""CantidadCuponeras"", ""ComisionWebID"", ""EsCortesia"", ""EsEspecial"", ""Estandard"", ""ExcentoIVA"", ""FechaInicioVenta"", ""FormatoBoletoID"", ""ImprimirPorFiscal"", ""Nombre"", ""Precio"", ""PrecioDolares"", ""VentaCuponera"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""AjustarPrecioAutomatico"")
  VALUES (9471, 1, 9471, 9101, 0, 9102, false, false, true, false, now() - interval '1 day', 1, false, 'General', 100, 0, false, true, true, false) ON CONFLICT DO NOTHING;");
        }

        /// <summary>
        /// Hands the script to the shared helper and returns its result as a string, such as the id
        /// that RETURNING gives back, for callers to parse or compare.
        /// </summary>
        static string Sql(string sql) { return SgbReservacionTests.Sql(sql); }

        /// <summary>Reserves the seat through Montaje/Reservacion and records its DetalleRegistro, as the skin does before paying
        /// (its date in whole seconds, as SqlClient sends it back in the update check).</summary>
        int Reservar(string numero, out string ticket)
        {
            // The boletos field is a JSON array with one ticket of type 9471 for seat A plus
            // numero; its web id, A1 or A2, matches a Puesto row seeded in the constructor.
            var form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "boletos", "[{\"TipoentradaID\":9471,\"PuestoFila\":\"A\",\"PuestoNumero\":\"" + numero + "\",\"PuestoWebID\":\"A" + numero
                    + "\",\"DatosAuxiliares\":{\"FuncionID\":9471,\"SeccionID\":9471}}]" },
                { "canal", SgbReservacionTests.Canal }, { "funcionId", "9471" }
            });
            // Blocking on .Result keeps the helper synchronous; a status other than OK fails the
            // test with the response body as its message.
            HttpResponseMessage r = sitio.Http.PostAsync(sitio.Url + "/Montaje/Reservacion/CrearReservacion", form).Result;
            string json = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, json);
            // The ticket id is cut from the JSON with a regex, and an empty match means no ticket
            // came back, which the next assertion fails.
            ticket = Regex.Match(json, "\"TicketID\":(\\d+)").Groups[1].Value;
            Assert.NotEqual("", ticket);
            // The order starts unapproved so that the endpoint can approve it. Its Monto of 112
            // equals the Monto that Registrar posts, and Tickets holds the id just reserved.
            // RETURNING gives the new row's id for the caller.
            return int.Parse(Sql(@"INSERT INTO dbo.""DetalleRegistro"" (""Aprobado"", ""FuncionID"", ""CantidadTickets"", ""Fecha"", ""Monto"", ""Email"", ""Tickets"", ""CanalID"", ""MontoDonacion"", ""MontoTickets"", ""MontoDescuentoPromoCode"")
  VALUES (false, 9471, 1, date_trunc('second', now()), 112, 'skin9471@example.com', '" + ticket + "', 9101, 0, 100, 0) RETURNING \"ID\";"));
        }

        /// <summary>
        /// Posts a gateway result for the order and returns the id of the Transaccion row it
        /// created. error is the message the response must carry; the default empty string means no
        /// error is expected.
        /// </summary>
        string Registrar(bool exitoso, int detalleRegistro, string error = "")
        {
            // Only Exitoso varies between calls. The bin 411111 and last four 1111 come back in
            // the transaction row masked as 411111******1111.
            string pago = "{\"Monto\":112,\"MontoUSD\":112,\"Moneda\":\"USD\",\"TransaccionId\":7001,\"TransaccionMerchantId\":7002,\"Descripcion\":\"Aprobada\",\"TrazaId\":\"traza-1\",\"Exitoso\":"
                + (exitoso ? "true" : "false") + ",\"MedioDePago\":\"PayPal\",\"InfoTarjeta\":{\"Bin\":\"411111\",\"UltimosCuatroDigitos\":\"1111\"},"
                + "\"TarjetaHabiente\":{\"Nombre\":\"Ana\",\"Apellido\":\"Rojas\",\"NumeroIdentificacionPersonal\":\"V123\"}}";
            // detalleregistroId links this payment to the order from Reservar; the consumer id
            // 9471 is the one later found on the CompraCanal row.
            string consumidor = "{\"id\":9471,\"email\":\"skin9471@example.com\",\"nombre\":\"Ana\",\"apellido\":\"Rojas\",\"detalleregistroId\":"
                + detalleRegistro + ",\"enviarEticket\":false,\"skinId\":1,\"paisId\":1,\"idioma\":\"es\"}";
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "Transaccion", pago }, { "ConsumidorSkin", consumidor } });
            HttpResponseMessage r = sitio.Http.PostAsync(sitio.Url + "/Montaje/TransaccionSkin/RegistrarTransaccionLukaSkinWeb", form).Result;
            string json = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, json);
            // An empty error is matched exactly as "error":"", so a success that also reported an
            // error would fail here.
            Assert.Contains("\"error\":\"" + error + "\"", json);
            string trx = Regex.Match(json, "\"transaccionId\":(\\d+)").Groups[1].Value;
            // The id must be non-zero even when an error is reported, because a repeated result is
            // still recorded as its own transaction.
            Assert.NotEqual("0", trx);
            return trx;
        }

        /// <summary>
        /// Only the shape of the answer is checked: a numeric Id and a 32-digit hexadecimal token.
        /// </summary>
        [Fact]
        public void ElTokenDeLukaVieneDeLasCabecerasDelLogin()
        {
            HttpResponseMessage r = sitio.Http.GetAsync(sitio.Url + "/Montaje/TransaccionSkin/GetTokenLuka").Result;
            string json = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, json);
            Assert.Matches("\"Id\":\"\\d+\"", json);
            Assert.Matches("\"Token\":\"[0-9a-f]{32}\"", json);
        }

        [Fact]
        public void UnPagoExitosoVendeLaReservacion()
        {
            string ticket;
            // Seat A1 is used here; the failed-payment test takes A2, so the two never reserve the
            // same seat.
            int dr = Reservar("1", out ticket);
            string trx = Registrar(true, dr);

            // One query joins several columns with pipes so that a single string compares them
            // all: response code 100, the masked card, the merchant and the order's id.
            Assert.Equal("100|411111******1111|7|" + dr, Sql("SELECT \"BankResponseCode\" || '|' || \"NumeroTarjeta\" || '|' || \"MerchantID\" || '|' || \"DetalleRegistroID\" FROM dbo.\"Transaccion\" WHERE \"ID\" = " + trx));
            // The order is now approved, and the endpoint's route is recorded as where its invoice
            // was inserted.
            Assert.Equal("true|TransaccionSkin/RegistrarTransaccionLukaSkinWeb", Sql("SELECT \"Aprobado\" || '|' || \"FacturaInsertadaDesde\" FROM dbo.\"DetalleRegistro\" WHERE \"ID\" = " + dr));
            // The ticket is sold on the invoice's show line, paid in full by the transaction.
            Assert.Equal("4|9471|4|112.00|Ana Rojas|skin9471@example.com|9101", Sql(@"SELECT t.""StatusID"" || '|' || ff.""FuncionID"" || '|' || ff.""StatusID"" || '|' || f.""MontoTotal"" || '|' || f.""NombreCliente"" || '|' || f.""EmailCliente"" || '|' || f.""CanalID""
  FROM dbo.""Ticket"" t JOIN dbo.""FacturaFuncion"" ff ON ff.""ID"" = t.""FacturaFuncionID"" JOIN dbo.""Factura"" f ON f.""ID"" = ff.""FacturaID"" WHERE t.""ID"" = " + ticket));
            // The payment of 112.0000 is tied through FacturaPago to the invoice, and through
            // CompraCanal to consumer 9471, the id posted in ConsumidorSkin.
            Assert.Equal("112.0000|1|9471|5", Sql(@"SELECT p.""Monto"" || '|' || p.""TipoPagoID"" || '|' || cc.""ConsumidorID"" || '|' || cc.""StatusID""
  FROM dbo.""Pago"" p JOIN dbo.""FacturaPago"" fp ON fp.""PagoID"" = p.""ID"" JOIN dbo.""CompraCanal"" cc ON cc.""FacturaID"" = fp.""FacturaID"" WHERE p.""TransaccionID"" = " + trx));

            // The same result posted again finds the ticket sold, not reserved: it is recorded with the error
            // and sells nothing a second time.
            string otra = Registrar(true, dr, "Error al proteger los tickets (Skin)");
            // The repeated result's error message is stored on its own Transaccion row.
            Assert.Equal("Error al proteger los tickets (Skin)", Sql("SELECT \"ErrorMessages\" FROM dbo.\"Transaccion\" WHERE \"ID\" = " + otra));
            // One invoice for this e-mail shows that the repeat created no second sale.
            Assert.Equal("1", Sql("SELECT count(*) FROM dbo.\"Factura\" WHERE \"EmailCliente\" = 'skin9471@example.com'"));
        }

        [Fact]
        public void UnPagoFallidoSoloQuedaRegistrado()
        {
            string ticket;
            // Seat A2, which the successful test leaves free.
            int dr = Reservar("2", out ticket);
            string trx = Registrar(false, dr);

            // A failure records response code 01 and a TransactionId of 0, even though the result
            // posted a gateway id of 7001.
            Assert.Equal("01|0|" + dr, Sql("SELECT \"BankResponseCode\" || '|' || \"TransactionId\" || '|' || \"DetalleRegistroID\" FROM dbo.\"Transaccion\" WHERE \"ID\" = " + trx));
            // The raw posted result is kept in TrazaAdicional; the LIKE checks that it carries
            // Exitoso false.
            Assert.Equal("false|true", Sql("SELECT \"Aprobado\" || '|' || (\"TrazaAdicional\" LIKE '%\"Exitoso\":false%') FROM dbo.\"DetalleRegistro\" WHERE \"ID\" = " + dr));
            // The seat stays reserved and unsold; nothing is paid.
            Assert.Equal("8|", Sql("SELECT \"StatusID\" || '|' || coalesce(\"FacturaFuncionID\"::text, '') FROM dbo.\"Ticket\" WHERE \"ID\" = " + ticket));
            // No Pago row refers to the failed transaction.
            Assert.Equal("0", Sql("SELECT count(*) FROM dbo.\"Pago\" WHERE \"TransaccionID\" = " + trx));
        }
    }
}
