/*
 * Exercises the web checkout's payment endpoints under /IntegracionJs/PagoJs by posting form
 * fields through TransaccionTests.Post and reading the resulting rows with SQL. Most tests build a
 * ticket and an order with TransaccionTests.Boleto and Orden. They pay once with the default
 * decline, then again inside an Aprobacion scope, checking the ticket's StatusID and the order's
 * latest Transaccion row after each try. Pagar supplies a full default card form, so a test passes
 * only the fields it changes. Other tests cover a membership, a payment made outside, a protected
 * reservation and an order's error trace.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// IntegracionJs/PagoJs: the web checkout's card payment of an order (Montaje/Transaccion's DetalleRegistro)
    /// through the gateway stand-ins, declined unless the test approves (Aprobacion): the order's tickets sold
    /// and invoiced, or released and the error recorded; a membership's payment; a payment made elsewhere.
    /// </summary>
    [Collection("Sitio")]
    public class PagoJsTests
    {
        readonly Sitio sitio;
        public PagoJsTests(Sitio sitio)
        {
            this.sitio = sitio;
            // Loads the shared checkout data first, since the rows below refer to it, such as
            // commissions 9101 and 9102.
            TransaccionTests.Datos();
            // The buyer (31001), and a membership (31001) with an extra (31001) of 15.00.
            Sql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Consumidor"" (""ID"", ""StatusID"", ""Acreditado"", ""FechaRegistro"", ""Guest"", ""RecibeBoletin"", ""Nombre"", ""Apellido"", ""Email"")
  VALUES (31001, 1, false, now(), false, false, 'Ana', 'Rojas', 'pagojs31001@example.com') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Membresia"" (""ID"", ""Temporada_TeatroID"", ""StatusID"", ""ComisionID"", ""CantidadVender"", ""ComisionWebID"", ""FechaFinTaquilla"", ""FechaFinWeb"", ""FechaInicioTaquilla"", ""FechaInicioWeb"", ""Membresia"", ""Precio"", ""vendidos"")
  VALUES (31001, 1, 1, 9101, 10, 9102, now() + interval '30 days', now() + interval '30 days', now() - interval '1 day', now() - interval '1 day', 'Temporada 31001', 200, 0) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""MembresiaAdicionales"" (""ID"", ""Monto"", ""Nombre"") VALUES (31001, 15, 'Estacionamiento') ON CONFLICT DO NOTHING;");
        }

        static string Sql(string sql) { return TransaccionTests.Sql(sql); }

        /// <summary>
        /// Posts the checkout form to one PagoJs operation for an order; merchant sets the
        /// merchantid field the payment is sent with.
        /// </summary>
        string Pagar(string operacion, int orden, int merchant, params string[] otros)
        {
            var campos = new Dictionary<string, string>
            {
                { "drid", orden.ToString() }, { "cardnumber", "4111111111111111" }, { "cardname", "Ana Rojas" }, { "cardcode", "123" },
                { "consid", "31001" }, { "telephone", "555" }, { "zipcode", "33101" }, { "month", "12" }, { "year", "2030" }, { "culture", "en-US" },
                { "merchantid", merchant.ToString() }, { "functionid", "31001" }, { "userid", "0" }, { "channelid", "9101" }
            };
            // otros holds name/value pairs that replace or add fields; for example,
            // ("cardnumber","") blanks the card. It must have an even length, or otros[i + 1] goes
            // out of range.
            for (int i = 0; i < otros.Length; i += 2) campos[otros[i]] = otros[i + 1];
            return TransaccionTests.Post(sitio, "/IntegracionJs/PagoJs/" + operacion, campos);
        }

        static string Estado(string ticket) { return Sql("SELECT \"StatusID\" FROM dbo.\"Ticket\" WHERE \"ID\" = " + ticket); }

        /// <summary>The order's last transaction: its bank message, type, merchant and error.</summary>
        static string Ultima(int orden)
        {
            // The row with the highest ID is the latest attempt. coalesce keeps a null
            // ErrorMessages from nulling the whole string, since PostgreSQL's || gives null when
            // either side is null.
            return Sql("SELECT \"BankMessage\" || '|' || \"TransactionType\" || '|' || \"MerchantID\" || '|' || coalesce(\"ErrorMessages\", '') FROM dbo.\"Transaccion\" WHERE \"DetalleRegistroID\" = "
                + orden + " ORDER BY \"ID\" DESC LIMIT 1");
        }

        [Fact]
        public void PayeezyRechazaYLiberaLosBoletosYAprobadoLosVende()
        {
            string ticket = TransaccionTests.Boleto();
            int orden = TransaccionTests.Orden(sitio, ticket, 1, "pagojs31001@example.com");
            // Without Aprobacion the payment is declined, here for insufficient funds.
            string json = Pagar("Pago", orden, 1);
            Assert.Contains("\"ErrorClient\":\"La transacción ha sido rechazada.\",\"IsError\":true", json);
            // After the decline, the ticket stands at StatusID 8.
            Assert.Equal("8", Estado(ticket));
            Assert.Equal("N/A|purchase|1| - Error Merchant(BankResponseCode != 100):  - NotSufficientFunds", Ultima(orden));

            // The same order is paid again inside an Aprobacion scope, so this attempt is
            // approved.
            using (new Aprobacion()) json = Pagar("Pago", orden, 1);
            Assert.Contains("\"IsError\":false", json);
            Assert.Equal("4", Estado(ticket));
            Assert.Equal("Approved|SkinJsPayeezy|1|", Ultima(orden));
            // The approved payment links the ticket to an invoice of 110.00 for the buyer's email,
            // and the order records where that invoice was inserted from.
            Assert.Equal("110.00|pagojs31001@example.com|transaccion/RegistrarPagotransaccional", Sql(@"SELECT f.""MontoTotal"" || '|' || f.""EmailCliente"" || '|' || d.""FacturaInsertadaDesde""
  FROM dbo.""Ticket"" t JOIN dbo.""FacturaFuncion"" ff ON ff.""ID"" = t.""FacturaFuncionID"" JOIN dbo.""Factura"" f ON f.""ID"" = ff.""FacturaID"", dbo.""DetalleRegistro"" d
  WHERE t.""ID"" = " + ticket + @" AND d.""ID"" = " + orden));
        }

        [Fact]
        public void UnaFuncionEnChileCobraPorElServicioDeTarjetasDeChile()
        {
            // A show in Chile (19): its card payment goes to MerchantTransbank's service (stubs/MerchantTransbank).
            Sql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Pais"" (""ID"", ""Nombre"", ""Moneda"", ""ISO"", ""PorDefecto"", ""MostrarDecimales"") VALUES (19, 'Chile', 'Peso', 'CLP', false, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Funcion"" (""ID"", ""StatusID"", ""ProductoraID"", ""ComisionMaxima"", ""DistribucionID"", ""EventoID"", ""Fecha"", ""FechaFinVentaCanales"", ""FechaFinVentaDisponibilidad"", ""Gratuito"", ""LastModified"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""PorcentajeImpuestoMunicipal"", ""CantidadMaximaEntradas"", ""Numero"", ""TimeZoneID"", ""MerchantID"")
  VALUES (31002, 1, 9101, 9101, 31001, 31001, now() + interval '30 days', now() + interval '29 days', now() + interval '29 days', false, now(), true, true, 0, 10, 1, 'T31001', 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FuncionCiudad"" (""ID"", ""FuncionID"", ""PaisID"", ""CiudadRecintoID"") VALUES (31002, 31002, 19, 31001) ON CONFLICT DO NOTHING;");
            string ticket = TransaccionTests.Boleto();
            int orden = TransaccionTests.Orden(sitio, ticket, 1, "pagojs31001@example.com");
            // Posted as merchant 1, yet the transaction rows below show merchant 3 for this show
            // in country 19.
            string json = Pagar("Pago", orden, 1, "functionid", "31002", "culture", "es-CL");
            Assert.Contains("\"ErrorClient\":\"La transacción ha sido rechazada.\",\"IsError\":true", json);
            // A declined payment reports transaccionid 0.
            Assert.Contains("\"transaccionid\":0", json);
            Assert.Equal("8", Estado(ticket));
            Assert.Equal("N/A|purchase|3| - Error Merchant(BankResponseCode != 100):  - NotSufficientFunds", Ultima(orden));

            using (new Aprobacion()) json = Pagar("Pago", orden, 1, "functionid", "31002", "culture", "es-CL");
            Assert.Contains("\"IsError\":false", json);
            Assert.Equal("4", Estado(ticket));
            // The service approves only an amount in whole pesos (110, not 110.00).
            Assert.Equal("Approved|SkinJsPayeezy|3||110.0000|100", Sql("SELECT \"BankMessage\" || '|' || \"TransactionType\" || '|' || \"MerchantID\" || '|' || coalesce(\"ErrorMessages\", '') || '|' || \"Monto\" || '|' || \"BankResponseCode\" FROM dbo.\"Transaccion\" WHERE \"ID\" = "
                + Regex.Match(json, "\"transaccionid\":(\\d+)").Groups[1].Value));
        }

        [Fact]
        public void AuthorizeNetRechazaConUnaOrdenNuevaYAprobadoVende()
        {
            string ticket = TransaccionTests.Boleto();
            int orden = TransaccionTests.Orden(sitio, ticket, 1, "pagojs31001@example.com");
            // Merchant 6 declines with its own message, which ends with a trailing space.
            string json = Pagar("Pago", orden, 6);
            Assert.Contains("\"ErrorClient\":\"La transacción ha sido rechazada. Por favor intente de nuevo. \",\"IsError\":true", json);
            Assert.Equal("N/A|purchase|6|This transaction has been declined.", Ultima(orden));
            Assert.Equal("8", Estado(ticket));
            // The checkout retries with a copy of the order, which the declined payment hands back.
            int copia = int.Parse(Regex.Match(json, "\"detalleregistroid\":\"(\\d+)\"").Groups[1].Value);
            // The copy holds the same ticket and the amount 110.0000, and it is not yet approved.
            Assert.Equal(ticket + "|110.0000|false", Sql("SELECT \"Tickets\" || '|' || \"Monto\" || '|' || \"Aprobado\" FROM dbo.\"DetalleRegistro\" WHERE \"ID\" = " + copia));

            // The retry pays the copy, not the original order.
            using (new Aprobacion()) json = Pagar("Pago", copia, 6);
            Assert.Contains("\"IsError\":false", json);
            Assert.Equal("Approved|JsChase|6|This transaction has been approved.", Ultima(copia));
            Assert.Equal("4", Estado(ticket));
        }

        [Fact]
        public void UnPagoHechoFueraSeRegistraYSuErrorTambien()
        {
            string ticket = TransaccionTests.Boleto();
            int orden = TransaccionTests.Orden(sitio, ticket, 1, "pagojs31001@example.com");
            // No card is charged here: the fields report a payment made elsewhere, IsError true
            // with its message.
            string json = Pagar("PagoTransaccion", orden, 8, "IsError", "true", "MessageError", "Fondos insuficientes", "BluesnapID", "BS31001", "TransactionID", "TX31001");
            Assert.Contains("\"DescriptionError\":\"Fondos insuficientes\",\"ErrorClient\":\"Error. \",\"IsError\":true", json);
            Assert.Equal("N/A|purchase|8|Fondos insuficientes", Ultima(orden));
            Assert.Equal("8", Estado(ticket));

            // The same order is now reported as paid, and the outside IDs are stored as
            // GatewayMessage and TransactionId.
            json = Pagar("PagoTransaccion", orden, 8, "IsError", "false", "MessageError", "", "BluesnapID", "BS31001", "TransactionID", "TX31001");
            Assert.Contains("\"IsError\":false", json);
            Assert.Equal("Approved|Bluesnap|8||BS31001|TX31001", Sql("SELECT \"BankMessage\" || '|' || \"TransactionType\" || '|' || \"MerchantID\" || '|' || \"ErrorMessages\" || '|' || \"GatewayMessage\" || '|' || \"TransactionId\" FROM dbo.\"Transaccion\" WHERE \"ID\" = "
                + Regex.Match(json, "\"transaccionid\":(\\d+)").Groups[1].Value));
            Assert.Equal("4", Estado(ticket));
        }

        [Fact]
        public void UnaMembresiaRechazadaNoSeVendeYAprobadaSeFactura()
        {
            // A membership ticket at StatusID 8, priced 200 with a commission of 20; RETURNING
            // gives its new ID.
            string boleto = Sql("INSERT INTO dbo.\"TicketMembresia\" (\"MembresiaID\", \"Fecha\", \"StatusID\", \"Precio\", \"Comision\") VALUES (31001, date_trunc('second', now()), 8, 200, 20) RETURNING \"ID\"");
            // Creates the order through the app's own endpoint with the membership, its extra and
            // the ticket; the new order's ID is read from the JSON answer.
            string json = TransaccionTests.Post(sitio, "/Montaje/Transaccion/AgregarDetalleRegistro", new Dictionary<string, string> { { "Registro",
                "{\"MembresiaID\":31001,\"MembresiaAdicionalID\":31001,\"tickets\":\"" + boleto + "\",\"canalID\":9101,\"CantidadTicket\":1,\"Fecha\":\"2026-01-01T00:00:00\",\"email\":\"pagojs31001@example.com\"}" } });
            int orden = int.Parse(Regex.Match(json, "\"ID\":(\\d+)").Groups[1].Value);
            string[] membresia = { "membresiaid", "31001", "membresiaadicionalid", "31001" };

            // The membership fields are added to the default card form.
            Assert.Contains("\"IsError\":true", Pagar("PagoMembresia", orden, 1, membresia));
            // A decline leaves the membership ticket at 8 with no invoice, shown as the empty part
            // after "|".
            Assert.Equal("8|", Sql("SELECT \"StatusID\" || '|' || coalesce(\"FacturaMembresiaID\"::text, '') FROM dbo.\"TicketMembresia\" WHERE \"ID\" = " + boleto));

            using (new Aprobacion()) json = Pagar("PagoMembresia", orden, 1, membresia);
            Assert.Contains("\"IsError\":false", json);
            // 200 + 20 of commission + the extra's 15.
            Assert.Equal("4|235.00|31001|Approved|SkinJsMembership", Sql(@"SELECT tm.""StatusID"" || '|' || fm.""Monto"" || '|' || fm.""MembresiaAdicionalID"" || '|' || tr.""BankMessage"" || '|' || tr.""TransactionType""
  FROM dbo.""TicketMembresia"" tm JOIN dbo.""FacturaMembresia"" fm ON fm.""ID"" = tm.""FacturaMembresiaID"", dbo.""Transaccion"" tr
  WHERE tm.""ID"" = " + boleto + " AND tr.\"ID\" = " + Regex.Match(json, "\"transaccionid\":(\\d+)").Groups[1].Value));
        }

        [Fact]
        public void ProtegerLaReservacionLaFacturaDesdeLaOrden()
        {
            string ticket = TransaccionTests.Boleto();
            int orden = TransaccionTests.Orden(sitio, ticket, 1, "pagojs31001@example.com");
            // Taken a second early, so mails written during the call are not missed by the time
            // filter below.
            DateTime inicio = DateTime.UtcNow.AddSeconds(-1);
            // The endpoint answers with the plain text "true".
            Assert.Equal("true", TransaccionTests.Post(sitio, "/IntegracionJs/PagoJs/ProtegerReservacionEnvio", new Dictionary<string, string> { { "boletos", ticket }, { "drid", orden.ToString() } }));
            Assert.Equal("4", Estado(ticket));
            // The recorded transaction keeps a card number with its middle masked and the order's
            // amount.
            Assert.Equal("Approved|Bluesnap|1||000000******0000|110.0000", Sql("SELECT \"BankMessage\" || '|' || \"TransactionType\" || '|' || \"MerchantID\" || '|' || \"ErrorMessages\" || '|' || \"NumeroTarjeta\" || '|' || \"Monto\" FROM dbo.\"Transaccion\" WHERE \"DetalleRegistroID\" = " + orden));
            // The buyer gets the skin's confirmation of the order (Montaje/Venta) at the SMTP stand-in.
            string buzon = Path.Combine(Environment.GetEnvironmentVariable("ZALLADOR_RUN") ?? Path.Combine(Sitio.Raiz, ".run"), "correo", "new");
            // Only mails written since inicio count, so mails from earlier tests in the same
            // mailbox cannot satisfy the check.
            Assert.Contains(new DirectoryInfo(buzon).GetFiles().Where(f => f.LastWriteTimeUtc >= inicio).Select(f => File.ReadAllText(f.FullName)),
                m => m.Contains("X-RcptTo: pagojs31001@example.com") && m.Contains("Concierto 31001") && m.Contains("Teatro Playa"));
        }

        [Fact]
        public void LaTrazaDeUnaOrdenYLosDatosQueFaltan()
        {
            // The order is built with Orden's default arguments.
            int orden = TransaccionTests.Orden(sitio, TransaccionTests.Boleto());
            Assert.Equal("true", TransaccionTests.Post(sitio, "/IntegracionJs/PagoJs/ActualizarDetalleRegistro", new Dictionary<string, string>
                { { "drid", orden.ToString() }, { "ErrorMessage", "Tarjeta vencida" }, { "Description", "Segundo intento" } }));
            // The two posted texts are stored in TrazaError and TrazaAdicional.
            Assert.Equal("Tarjeta vencida|Segundo intento", Sql("SELECT \"TrazaError\" || '|' || \"TrazaAdicional\" FROM dbo.\"DetalleRegistro\" WHERE \"ID\" = " + orden));

            // No card number: the checkout's own message, and nothing charged.
            Assert.Contains("\"ErrorClient\":\"Por favor introduzca el número de la tarjeta.\",\"IsError\":true", Pagar("Pago", orden, 1, "cardnumber", ""));
            // No Transaccion row exists for the order, so nothing was sent to a gateway.
            Assert.Equal("0", Sql("SELECT count(*) FROM dbo.\"Transaccion\" WHERE \"DetalleRegistroID\" = " + orden));
            // No order: the service's own error.
            var r = sitio.Http.GetAsync(sitio.Url + "/IntegracionJs/PagoJs/RegistrarTransaccionFacturaDesdeDR?detalleregistroid=").Result;
            // An empty detalleregistroid is refused with 400, and the body carries the service's
            // code 2001.
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            Assert.Contains("\"Code\":2001", r.Content.ReadAsStringAsync().Result);
        }
    }
}
