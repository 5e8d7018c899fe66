/*
 * Tests the order and payment endpoints under /Montaje/Transaccion of a running site over HTTP,
 * checking both the JSON each call returns and the database rows it leaves. Each test starts from
 * the show seeded by Datos: Boleto inserts a reserved ticket, Orden registers an order for it, and
 * Respuesta builds the gateway answer that the payment calls take. The HTTP helpers fail the test
 * on an unexpected status, and Sql reads results back as text. Aprobacion keeps a marker file in
 * the site's run folder for the span of a using block, and the approved payment asserts expect it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// Montaje/Transaccion: an order (DetalleRegistro) built for reserved tickets, then paid by card (the
    /// gateway's answer recorded), in cash, for free or as a move, with its invoice and the tickets sold;
    /// Transbank's Webpay for Chile; and the reads of orders, tickets and transactions.
    /// </summary>
    [Collection("Sitio")]
    public class TransaccionTests
    {
        /// <summary>
        /// Shared fixture from the xUnit collection "Sitio". Tests in one collection run one at a
        /// time against this instance, so rows one test seeds stay visible to the next.
        /// </summary>
        readonly Sitio sitio;
        public TransaccionTests(Sitio sitio)
        {
            this.sitio = sitio;
            // xUnit builds a new instance for each test, so this seeding runs before every test.
            // The ON CONFLICT DO NOTHING inserts make the repeats harmless.
            Datos();
        }

        /// <summary>
        /// A show (31001) in the United States (106, whose card payments go to Payeezy) with a ticket type of
        /// 100.00 (31001; web commission 10 %, SgbReservacionTests' 9102) and a free one (31002), an event, a venue
        /// (31001), a time zone, a promotion code, a charity and a cash payment type (31001), on SgbReservacionTests' channel.
        /// </summary>
        internal static void Datos()
        {
            // The rows below point at rows that seed creates: producer, stage and commission 9101,
            // web commission 9102 and channel 9101. So it must run first.
            SgbReservacionTests.Datos();
            // In PostgreSQL, session_replication_role = replica stops triggers firing for the
            // session, foreign-key checks included. Rows can then go in any order and may
            // reference ids not inserted here, such as PromoCodeID 31001. The Direccion insert
            // gives no column list, so it depends on the table's column order.
            Sql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Pais"" (""ID"", ""Nombre"", ""Moneda"", ""ISO"", ""PorDefecto"", ""MostrarDecimales"") VALUES (106, 'Estados Unidos', 'Dolar', 'USD', false, true) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TimeZone"" (""ID"", ""Nombre"", ""Tiempo"") VALUES ('T31001', 'Eastern Standard Time', '-05:00') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Evento"" (""ID"", ""StatusID"", ""Ano"", ""CategoriaID"", ""CensuraID"", ""GeneroID"", ""LastModified"", ""Nombre"", ""PrincipalElrodex"", ""Rating"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""esCancha"", ""esElroDex"", ""esTour"")
  VALUES (31001, 1, 2026, 1, 1, 1, now(), 'Concierto 31001', false, 0, true, true, false, false, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Funcion"" (""ID"", ""StatusID"", ""ProductoraID"", ""ComisionMaxima"", ""DistribucionID"", ""EventoID"", ""Fecha"", ""FechaFinVentaCanales"", ""FechaFinVentaDisponibilidad"", ""Gratuito"", ""LastModified"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""PorcentajeImpuestoMunicipal"", ""CantidadMaximaEntradas"", ""Numero"", ""TimeZoneID"", ""MerchantID"")
  VALUES (31001, 1, 9101, 9101, 31001, 31001, now() + interval '30 days', now() + interval '29 days', now() + interval '29 days', false, now(), true, true, 0, 10, 1, 'T31001', 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""CiudadRecinto"" (""ID"", ""Ciudad"", ""Estado"", ""PaisID"", ""ContieneImagen"", ""PorDefecto"") VALUES (31001, 'Miami', 'FL', 106, false, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Direccion"" VALUES (31001, 31001, 'Ocean Dr 1', '', '33139') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Recinto"" (""ID"", ""Nombre"", ""NumeroSalas"", ""LastModified"", ""StatusID"", ""DireccionID"") VALUES (31001, 'Teatro Playa', 1, now(), 1, 31001) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Sala"" (""StatusID"", ""RecintoID"", ""Capacidad"", ""ID"", ""Nombre"", ""TipoNumeracion"", ""LastModified"") VALUES (1, 31001, 100, 31001, 'Sala 1', 1, now()) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Distribucion"" (""ID"", ""StatusID"", ""ConMapaHTML"", ""IsListBestSeat"", ""IsMap"", ""SalaID"", ""LastModified"") VALUES (31001, 1, false, false, false, 31001, now()) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FuncionCiudad"" (""ID"", ""FuncionID"", ""PaisID"", ""CiudadRecintoID"") VALUES (31001, 31001, 106, 31001) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TipoEntrada"" (""ID"", ""StatusID"", ""EtapaID"", ""ComisionID"", ""CantidadCuponeras"", ""ComisionWebID"", ""EsCortesia"", ""EsEspecial"", ""Estandard"", ""ExcentoIVA"", ""FechaInicioVenta"", ""FormatoBoletoID"", ""ImprimirPorFiscal"", ""Nombre"", ""Precio"", ""PrecioDolares"", ""VentaCuponera"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""AjustarPrecioAutomatico"")
  VALUES (31001, 1, 9101, 9101, 0, 9102, false, false, true, false, now() - interval '1 day', 1, false, 'General', 100, 0, false, true, true, false),
         (31002, 1, 9101, 9101, 0, 9102, false, false, true, false, now() - interval '1 day', 1, false, 'Invitado', 0, 0, false, true, true, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Codes"" (""ID"", ""Code"", ""PromoCodeID"", ""Utilizado"") VALUES (31001, 'PROMO31001', 31001, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""OrganizacionDonacion"" (""ID"", ""Nombre"", ""Descripcion"", ""DescripcionIngles"", ""PaisID"") VALUES (31001, 'Fundación 31001', 'Ayuda', 'Help', 106) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FuncionOrganizacionDonacion"" (""ID"", ""statusID"", ""OrganizacionDonacionID"", ""FuncionID"") VALUES (31001, 1, 31001, 31001) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TipoPago"" (""ID"", ""StatusID"", ""Nombre"", ""NombreEspanol"") VALUES (31001, 1, 'Cash', 'Efectivo') ON CONFLICT DO NOTHING;");
        }

        /// <summary>
        /// The asserts treat the return as the query's text output, with several rows joined by
        /// newlines.
        /// </summary>
        internal static string Sql(string sql) { return SgbReservacionTests.Sql(sql); }

        /// <summary>A ticket of the show, reserved (status 8) as Montaje/Reservacion leaves it: price 100.00 and 10.00 of
        /// commission, or free.</summary>
        internal static string Boleto(bool gratis = false)
        {
            // The tail picks one of two rows: paid (commission 10, price 100, type 31001) or free
            // (zeros, type 31002). RETURNING makes Sql hand back the new ticket id, which callers
            // pass around as a string.
            return Sql(@"INSERT INTO dbo.""Ticket"" (""StatusID"", ""Acceso"", ""CantidadAccesos"", ""Comision"", ""ComisionIVA"", ""Correlativo"", ""FechaVenta"", ""MaximaCantidadAccesos"", ""MontoIVA"", ""MontoImpuestoMunicipal"", ""Precio"", ""TipoEntradaID"")
  VALUES (8, false, 0, " + (gratis ? "0, 0, 1, date_trunc('second', now()), 1, 0, 0, 0, 31002" : "10, 0, 1, date_trunc('second', now()), 1, 0, 0, 100, 31001") + @") RETURNING ""ID"";");
        }

        internal static string Post(Sitio sitio, string ruta, Dictionary<string, string> campos, HttpStatusCode estado = HttpStatusCode.OK)
        {
            // .Result blocks on the async call so the test runs synchronously. The body is
            // form-encoded, one field per dictionary entry, with JSON carried as field values.
            HttpResponseMessage r = sitio.Http.PostAsync(sitio.Url + ruta, new FormUrlEncodedContent(campos)).Result;
            string json = r.Content.ReadAsStringAsync().Result;
            // The failure message carries the status and body, so a refused call shows the site's
            // own error text. Callers that expect a refusal pass another status, such as
            // NoContent.
            Assert.True(r.StatusCode == estado, r.StatusCode + " " + json);
            return json;
        }

        string Get(string ruta)
        {
            // ruta carries any query string. The status is checked against OK only, so reads that
            // expect an error use the HttpClient directly.
            HttpResponseMessage r = sitio.Http.GetAsync(sitio.Url + "/Montaje/Transaccion/" + ruta).Result;
            string json = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, json);
            return json;
        }

        string Post(string operacion, string campo, string valor, params string[] otros)
        {
            var campos = new Dictionary<string, string> { { campo, valor } };
            // otros is read as name/value pairs. A later pair overwrites an earlier entry of the
            // same name, including the first field.
            for (int i = 0; i < otros.Length; i += 2) campos[otros[i]] = otros[i + 1];
            return Post(sitio, "/Montaje/Transaccion/" + operacion, campos);
        }

        /// <summary>The order of these tickets, as the checkout registers it (AgregarDetalleRegistro).</summary>
        internal static int Orden(Sitio sitio, string tickets, int cantidad = 1, string email = "orden31001@example.com")
        {
            // Amounts go in as zero and Aprobado as false. The site works out Monto itself, as the
            // 110 in the first test shows.
            string json = Post(sitio, "/Montaje/Transaccion/AgregarDetalleRegistro", new Dictionary<string, string> { { "Registro",
                "{\"FuncionID\":31001,\"tickets\":\"" + tickets + "\",\"canalID\":9101,\"CantidadTicket\":" + cantidad + ",\"Fecha\":\"2026-01-01T00:00:00\",\"email\":\"" + email
                + "\",\"MontoTicket\":0,\"MontoDonacion\":0,\"MontoDescuentoPromocode\":0,\"Aprobado\":false}" } });
            // Takes the first "ID": in the answer. With no match, int.Parse gets an empty string
            // and throws, which fails the test.
            return int.Parse(Regex.Match(json, "\"ID\":(\\d+)").Groups[1].Value);
        }

        [Fact]
        public void UnaOrdenConCorreoCodigoYDonacionDaSuTotal()
        {
            int orden = Orden(sitio, Boleto());
            Assert.Equal("110.0000", Sql("SELECT \"Monto\" FROM dbo.\"DetalleRegistro\" WHERE \"ID\" = " + orden)); // 100 + 10 % web commission

            // Changing the e-mail links the order to a consumer whose ID comes back in the answer.
            // The assert expects a guest named after the e-mail's part before the @.
            string json = Post("ActualizarDetalleRegistroEmail", "DetalleRegistro", "{\"ID\":" + orden + ",\"email\":\"cliente31001@example.com\"}");
            string consumidor = Regex.Match(json, "\"ConsumidorID\":(\\d+)").Groups[1].Value;
            Assert.Equal("cliente31001|true", Sql("SELECT \"Nombre\" || '|' || \"Guest\" FROM dbo.\"Consumidor\" WHERE \"ID\" = " + consumidor));
            // The promotion and the donation each go in their own call, carrying only the order ID
            // and that call's fields.
            Post("ActualizarDetalleRegistroPromoCode", "DetalleRegistro", "{\"ID\":" + orden + ",\"CodigoFuncionCodeID\":31001,\"MontoDescuentoPromocode\":20}");
            Post("ActualizarDetalleRegistroDonacion", "DetalleRegistro", "{\"ID\":" + orden + ",\"FuncionOrganizacionDonacionID\":31001,\"MontoDonacion\":5}");
            Assert.Equal("true", Post("ActualizarDetalleRegistro", "Registro", "{\"ID\":" + orden + ",\"email\":\"cliente31001@example.com\"}"));

            // The promotion is added to the order's amount and taken off its total; the donation is added.
            Assert.Equal("130.0000|31001|20.0000|31001|5.0000|cliente31001@example.com", Sql(@"SELECT ""Monto"" || '|' || ""CodigoFuncionCodeID"" || '|' || ""MontoDescuentoPromoCode""
  || '|' || ""FuncionOrganizacionDonacionID"" || '|' || ""MontoDonacion"" || '|' || ""Email"" FROM dbo.""DetalleRegistro"" WHERE ""ID"" = " + orden));
            // Traced: 100 + 10 commission = 110, plus the 20 of promotion = 130 stored. The total
            // is 130 − 20 + 5 = 115.
            Assert.Equal("115.0000", Get("ObtenerTotalTransaccion?DetalleRegistroID=" + orden));
        }

        [Fact]
        public void ElCorreoDeLaOrdenNoTomaElDeOtroClienteQueLoContiene()
        {
            // This consumer's e-mail ends with the one given to the order below, so a contains or
            // suffix lookup would wrongly pick it.
            string otro = Sql(@"INSERT INTO dbo.""Consumidor"" (""StatusID"", ""Acreditado"", ""FechaRegistro"", ""Guest"", ""RecibeBoletin"", ""Email"")
  VALUES (1, false, now(), false, false, 'cliente.x31002@example.com') RETURNING ""ID"";");
            int orden = Orden(sitio, Boleto());
            string json = Post("ActualizarDetalleRegistroEmail", "DetalleRegistro", "{\"ID\":" + orden + ",\"email\":\"te.x31002@example.com\"}");
            string consumidor = Regex.Match(json, "\"ConsumidorID\":(\\d+)").Groups[1].Value;
            // The order must get its own consumer, and both rows keep their e-mails.
            Assert.NotEqual(otro, consumidor);
            Assert.Equal("cliente.x31002@example.com|te.x31002@example.com", Sql("SELECT (SELECT \"Email\" FROM dbo.\"Consumidor\" WHERE \"ID\" = " + otro
                + ") || '|' || \"Email\" FROM dbo.\"Consumidor\" WHERE \"ID\" = " + consumidor));
        }

        [Fact]
        public void UnClienteNoPasaDelMaximoDeEntradasDeLaFuncion()
        {
            // The show lets a customer buy 10 tickets: an order of 11 is refused, its e-mail left as it was.
            int orden = Orden(sitio, Boleto(), 11, "muchas31001@example.com");
            // NoContent is how the site signals the refusal here. The row's e-mail is then read to
            // see that nothing was written.
            Post(sitio, "/Montaje/Transaccion/ActualizarDetalleRegistro", new Dictionary<string, string> { { "Registro", "{\"ID\":" + orden + ",\"email\":\"otra31001@example.com\"}" } }, HttpStatusCode.NoContent);
            Assert.Equal("muchas31001@example.com", Sql("SELECT \"Email\" FROM dbo.\"DetalleRegistro\" WHERE \"ID\" = " + orden));
        }

        [Fact]
        public void UnPagoRechazadoNoVendeYElAprobadoSeFactura()
        {
            string ticket = Boleto();
            int orden = Orden(sitio, ticket);
            // Respuesta has a single closing brace, so Replace puts the external id field inside
            // the object. The id is 31000000 + order (order 42 gives 31000042), unique per order.
            // The payment calls take the answers as a JSON array.
            string rechazada = Regex.Match(Post("RegistrarTransaccion", "Transaccion", "[" + Respuesta(orden, false, 110).Replace("}", ",\"IdTrxServipag\":" + (31000000 + orden) + "}") + "]"), "\"ID\":(\\d+)").Groups[1].Value;
            // An order with only a rejected transaction reads as "0".
            Assert.Equal("0", Get("ObtenerTransaccion?detalleregistroid=" + orden));
            // The card number is kept masked, first six and last four digits: 4111111111111111
            // becomes 411111******1111. The ticket stays at 8.
            Assert.Equal("N/A|411111******1111|false|8", Sql(@"SELECT t.""BankMessage"" || '|' || t.""NumeroTarjeta"" || '|' || d.""Aprobado"" || '|' || (SELECT ""StatusID"" FROM dbo.""Ticket"" WHERE ""ID"" = " + ticket + @")
  FROM dbo.""Transaccion"" t JOIN dbo.""DetalleRegistro"" d ON d.""ID"" = t.""DetalleRegistroID"" WHERE d.""ID"" = " + orden));

            // Approved: the order is approved and its ticket protected, waiting for its invoice.
            string json = Post("RegistrarTransaccionPago", "Transaccion", "[" + Respuesta(orden, true, 110) + "]");
            // The approved transaction's id, used below to invoice it and to look it up in the
            // pending list.
            string trx = Regex.Match(json, "\"ID\":(\\d+)").Groups[1].Value;
            Assert.Equal("true|7", Sql("SELECT d.\"Aprobado\" || '|' || (SELECT \"StatusID\" FROM dbo.\"Ticket\" WHERE \"ID\" = " + ticket + ") FROM dbo.\"DetalleRegistro\" d WHERE d.\"ID\" = " + orden));
            Assert.Equal(rechazada, Get("ObtenerTransaccion?detalleregistroid=" + orden)); // the approved order's first transaction
            Assert.Equal("31001", Get("ObtenerFuncion?detalleregistroid=" + orden));
            // The lookup by external id finds the rejected transaction, the only one that carries
            // that id.
            Assert.Equal(rechazada, Get("obtenerOrdenPorIdServipag?id=" + (31000000 + orden)));
            // [^}]* keeps the match inside one JSON object, so the event name and amount belong to
            // this transaction.
            Assert.Matches("\"ID\":" + trx + ",[^}]*\"EventoNombre\":\"Concierto 31001\",[^}]*\"MontoPago\":110.0000", Get("TransaccioncionesSinDeterminar"));

            // tipoPagoID 1 is the type the card payments in these tests carry. Each listed ticket
            // goes under its show with base price and commission.
            Assert.Equal("true", Post("RegistrarPago", "Transaccion", "{\"transaccionID\":[" + trx + "],\"canalID\":9101,\"tipoPagoID\":1,\"consumidor\":{\"Nombre\":\"Ana\",\"Apellido\":\"Rojas\",\"Email\":\"orden31001@example.com\"},"
                + "\"FacturaFuncion\":[{\"FuncionID\":31001,\"boleto\":[{\"TicketID\":" + ticket + ",\"PrecioBase\":100,\"Comision\":10}]}]}"));
            // Expected: ticket 4, invoice total 110.00, client name as first name, a space and
            // last name, one Pago of 110 of type 1, and purchase status 5.
            Assert.Equal("4|31001|110.00|Ana Rojas|110.0000|1|5", Sql(@"SELECT t.""StatusID"" || '|' || ff.""FuncionID"" || '|' || f.""MontoTotal"" || '|' || f.""NombreCliente"" || '|' || p.""Monto"" || '|' || p.""TipoPagoID"" || '|' || cc.""StatusID""
  FROM dbo.""Ticket"" t JOIN dbo.""FacturaFuncion"" ff ON ff.""ID"" = t.""FacturaFuncionID"" JOIN dbo.""Factura"" f ON f.""ID"" = ff.""FacturaID"" JOIN dbo.""FacturaPago"" fp ON fp.""FacturaID"" = f.""ID""
  JOIN dbo.""Pago"" p ON p.""ID"" = fp.""PagoID"" JOIN dbo.""CompraCanal"" cc ON cc.""FacturaID"" = f.""ID"" WHERE p.""TransaccionID"" = " + trx + @" AND t.""ID"" = " + ticket));
            // The trailing comma keeps an id such as 12 from matching 123.
            Assert.DoesNotContain("\"ID\":" + trx + ",", Get("TransaccioncionesSinDeterminar"));
            // Without functions or transactions nothing is invoiced, and the call says so.
            Assert.Equal("false", Post("RegistrarPago", "Transaccion", "{\"transaccionID\":[],\"canalID\":9101,\"tipoPagoID\":1,\"consumidor\":{\"Email\":\"orden31001@example.com\"},\"FacturaFuncion\":[]}"));
        }

        [Fact]
        public void EnEfectivoSeFacturaLaOrdenYUnaMudanzaLePaga()
        {
            string ticket = Boleto();
            int orden = Orden(sitio, ticket);
            // The extra pair sends the order id as its own form field next to Transaccion.
            // tipoPagoID 31001 is the cash type seeded by Datos.
            string json = Post("RegistrarPagoEnEfectivo", "Transaccion", "{\"canalID\":9101,\"tipoPagoID\":31001,\"consumidor\":{\"Nombre\":\"Ana\",\"Apellido\":\"Rojas\",\"Email\":\"orden31001@example.com\"},"
                + "\"FacturaFuncion\":[{\"FuncionID\":31001,\"boleto\":[{\"TicketID\":" + ticket + ",\"PrecioBase\":100,\"Comision\":10}]}]}", "DetalleRegistro", orden.ToString());
            // This answer spells the field FacturaId.
            string factura = Regex.Match(json, "\"FacturaId\":(\\d+)").Groups[1].Value;
            Assert.Contains("\"MontoTotal\":110.0000", json);
            // The ticket is invoiced (status 4) to the invoice the answer named.
            Assert.Equal("4|" + factura, Sql("SELECT t.\"StatusID\" || '|' || ff.\"FacturaID\" FROM dbo.\"Ticket\" t JOIN dbo.\"FacturaFuncion\" ff ON ff.\"ID\" = t.\"FacturaFuncionID\" WHERE t.\"ID\" = " + ticket));

            // A move pays a difference on that invoice: its approved transaction is a payment of the invoice.
            json = Post("RegistrarTransaccionMudanza", "Transaccion", "[" + Respuesta(0, true, 30) + "]", "FacturaID", factura);
            // The move's answer was built for order 0 and amount 30. It reaches the invoice only
            // through the FacturaID field.
            string trx = Regex.Match(json, "\"ID\":(\\d+)").Groups[1].Value;
            // Rows come in ID order: the cash payment of 110, type 31001, with no transaction,
            // then the 30 of type 1 with trx. In PostgreSQL '|' || NULL is NULL, so coalesce turns
            // the missing transaction into nothing.
            Assert.Equal("110.0000|31001\n30.0000|1|" + trx, Sql(@"SELECT p.""Monto"" || '|' || p.""TipoPagoID"" || coalesce('|' || p.""TransaccionID"", '') FROM dbo.""Pago"" p
  JOIN dbo.""FacturaPago"" fp ON fp.""PagoID"" = p.""ID"" WHERE fp.""FacturaID"" = " + factura + " ORDER BY p.\"ID\""));
        }

        [Fact]
        public void LaFacturaDeUnPagoConTarjetaLlevaDescuentoYDonacion()
        {
            string ticket = Boleto();
            int orden = Orden(sitio, ticket);
            Post("ActualizarDetalleRegistroPromoCode", "DetalleRegistro", "{\"ID\":" + orden + ",\"CodigoFuncionCodeID\":31001,\"MontoDescuentoPromocode\":20}");
            Post("ActualizarDetalleRegistroDonacion", "DetalleRegistro", "{\"ID\":" + orden + ",\"FuncionOrganizacionDonacionID\":31001,\"MontoDonacion\":5}");
            // BOLETOS is a placeholder each call replaces. Merchant carries the gateway answer for
            // 115, the total the order reaches with promotion and donation.
            string pago = "{\"canalID\":9101,\"tipoPagoID\":1,\"consumidor\":{\"Nombre\":\"Ana\",\"Apellido\":\"Rojas\",\"Email\":\"orden31001@example.com\"},\"Merchant\":[" + Respuesta(orden, true, 115)
                + "],\"FacturaFuncion\":[{\"FuncionID\":31001,\"boleto\":[BOLETOS]}]}";

            // An invoice without tickets is refused: the transaction stays, nothing is invoiced.
            string json = Post("RegistrarTransaccionFactura", "Transaccion", pago.Replace("BOLETOS", ""));
            Assert.Contains("\"Error\":true", json);
            // The refused answer still names its transaction. No Pago is written for it.
            Assert.Equal("0", Sql("SELECT count(*) FROM dbo.\"Pago\" WHERE \"TransaccionID\" = " + Regex.Match(json, "\"ID\":(\\d+)").Groups[1].Value));

            json = Post("RegistrarTransaccionFactura", "Transaccion", pago.Replace("BOLETOS", "{\"TicketID\":" + ticket + ",\"PrecioBase\":100,\"Comision\":10}"));
            Assert.Contains("\"Error\":false", json);
            string trx = Regex.Match(json, "\"ID\":(\\d+)").Groups[1].Value;
            // The invoice is found through the Pago of this transaction.
            string factura = Sql("SELECT fp.\"FacturaID\" FROM dbo.\"FacturaPago\" fp JOIN dbo.\"Pago\" p ON p.\"ID\" = fp.\"PagoID\" WHERE p.\"TransaccionID\" = " + trx);
            // DetalleRegistro is joined without a condition but filtered to one order, only to
            // read which call inserted the invoice.
            Assert.Equal("4|115.00|transaccion/RegistrarPagotransaccional|5", Sql(@"SELECT t.""StatusID"" || '|' || f.""MontoTotal"" || '|' || d.""FacturaInsertadaDesde"" || '|' || cc.""StatusID""
  FROM dbo.""Ticket"" t JOIN dbo.""FacturaFuncion"" ff ON ff.""ID"" = t.""FacturaFuncionID"" JOIN dbo.""Factura"" f ON f.""ID"" = ff.""FacturaID"" JOIN dbo.""CompraCanal"" cc ON cc.""FacturaID"" = f.""ID"",
  dbo.""DetalleRegistro"" d WHERE t.""ID"" = " + ticket + @" AND f.""ID"" = " + factura + @" AND d.""ID"" = " + orden));
            // The card pays 115, the promotion its 20; the charity gets the 5 of the donation.
            Assert.Equal("115.0000|1|\n20.0000|4|31001", Sql(@"SELECT p.""Monto"" || '|' || p.""TipoPagoID"" || '|' || coalesce(p.""CodeID""::text, '') FROM dbo.""Pago"" p
  JOIN dbo.""FacturaPago"" fp ON fp.""PagoID"" = p.""ID"" WHERE fp.""FacturaID"" = " + factura + " ORDER BY p.\"ID\""));
            // The donation is recorded against the invoice, for the seeded charity link.
            Assert.Equal("31001|5.0000", Sql("SELECT \"FuncionOrganizacionDonacionID\" || '|' || \"Monto\" FROM dbo.\"Donacion\" WHERE \"FacturaID\" = " + factura));
        }

        [Fact]
        public void UnaOrdenGratuitaSeFacturaConSuToken()
        {
            string ticket = Boleto(true);
            // Posted directly rather than through Orden, because the purchase token must be read
            // from the answer too.
            string json = Post("AgregarDetalleRegistro", "Registro", "{\"FuncionID\":31001,\"tickets\":\"" + ticket + "\",\"canalID\":9101,\"CantidadTicket\":1,\"email\":\"gratis31001@example.com\"}");
            // The token is read with JObject. The cast gives null if the answer lacks TokenCompra.
            string orden = Regex.Match(json, "\"ID\":(\\d+)").Groups[1].Value, token = (string)JObject.Parse(json)["TokenCompra"];
            // The Merchant entry holds only the order and the holder, with no amount or card
            // number.
            string pago = "{\"canalID\":9101,\"tipoPagoID\":1,\"consumidor\":{\"Nombre\":\"Ana\",\"Email\":\"gratis31001@example.com\"},\"Merchant\":[{\"DetalleRegistroID\":" + orden
                + ",\"TarjetaHabiente\":\"ANA\"}],\"FacturaFuncion\":[{\"FuncionID\":31001,\"boleto\":[{\"TicketID\":" + ticket + "}]}]}";

            Assert.Contains("\"MensajeError\":\"Token no valido o expirado\"", Post("RegistrarTransaccionFacturaEnCero", "Transaccion", pago, "Token", "otro"));
            // The token pays no other order: not a paid one, nor a second free one once it is spent.
            string pagado = Boleto(), gratis = Boleto(true);
            // pagoDe swaps in another ticket and a freshly registered order for it. Matching
            // ":"+id+"}" and ":"+id+"," anchors each swap to a whole JSON value. Every call
            // registers a new order.
            Func<string, string> pagoDe = t => pago.Replace(":" + ticket + "}", ":" + t + "}").Replace(":" + orden + ",", ":" + Regex.Match(Post("AgregarDetalleRegistro", "Registro",
                "{\"FuncionID\":31001,\"tickets\":\"" + t + "\",\"canalID\":9101,\"CantidadTicket\":1,\"email\":\"gratis31001@example.com\"}"), "\"ID\":(\\d+)").Groups[1].Value + ",");
            Assert.Contains("\"MensajeError\":\"Token no valido o expirado\"", Post("RegistrarTransaccionFacturaEnCero", "Transaccion", pagoDe(pagado), "Token", token));
            // The refusal sells nothing: both the paid ticket and the original free ticket stay at
            // 8.
            Assert.Equal("8", Sql("SELECT \"StatusID\" FROM dbo.\"Ticket\" WHERE \"ID\" = " + pagado));
            Assert.Equal("8", Sql("SELECT \"StatusID\" FROM dbo.\"Ticket\" WHERE \"ID\" = " + ticket));

            json = Post("RegistrarTransaccionFacturaEnCero", "Transaccion", pago, "Token", token);
            Assert.Contains("\"Error\":false", json);
            // The free payment writes a transaction of zero with a zeroed masked number, and the
            // ticket is invoiced (4).
            Assert.Equal("0.0000|000000******0000|4", Sql("SELECT tr.\"Monto\" || '|' || tr.\"NumeroTarjeta\" || '|' || (SELECT \"StatusID\" FROM dbo.\"Ticket\" WHERE \"ID\" = " + ticket
                + ") FROM dbo.\"Transaccion\" tr WHERE tr.\"ID\" = " + Regex.Match(json, "\"ID\":(\\d+)").Groups[1].Value));
            // The same token, already spent, is refused for a second free order.
            Assert.Contains("\"MensajeError\":\"Token no valido o expirado\"", Post("RegistrarTransaccionFacturaEnCero", "Transaccion", pagoDe(gratis), "Token", token));
        }

        [Fact]
        public void WebpayRechazaSinAprobacionYAnulaLoAprobado()
        {
            // The placeholder BO occurs only as the BuyOrder value, so Replace sets just that.
            string inicial = "{\"Amount\":15000,\"BuyOrder\":\"BO\",\"SessionID\":\"s31001\",\"urlReturn\":\"http://127.0.0.1/retorno\",\"urlFinal\":\"http://127.0.0.1/final\"}";
            string json = Post("IniciarMerchantChileTB", "Inicial", inicial.Replace("BO", "31001"));
            // The token is 64 lowercase hex digits. If it is missing, the later calls get an empty
            // token.
            string token = Regex.Match(json, "\"Token\":\"([0-9a-f]{64})\"").Groups[1].Value;
            // The JSON answer escapes slashes as \/.
            Assert.Contains("\"Merchanturl\":\"http:\\/\\/127.0.0.1\\/retorno\"", json);
            json = Post("PagoMerchantChileTB", "TokenChile", token);
            // Outside an Aprobacion the test expects these codes.
            Assert.Contains("\"VCI\":\"TSN\"", json);
            Assert.Contains("\"responseCode\":-1", json);
            // Validating a known token reports no error even though the payment was not approved;
            // an unknown token is an error.
            Assert.Contains("\"Error\":false", Post("ValidarPagoMerchantChileTB", "TokenChile", token));
            Assert.Contains("\"Error\":true", Post("ValidarPagoMerchantChileTB", "TokenChile", "otro"));

            string salida;
            // Only the V2 start and payment run while the marker file exists. It is deleted before
            // the annulment.
            using (new Aprobacion())
            {
                token = Regex.Match(Post("IniciarMerchantChileTBV2", "Inicial", inicial.Replace("BO", "31002")), "\"Token\":\"([0-9a-f]{64})\"").Groups[1].Value;
                salida = Post("PagoMerchantChileTBV2", "TokenChile", token);
            }
            Assert.Contains("\"VCI\":\"TSY\"", salida);
            Assert.Contains("\"responseCode\":0", salida);
            // Six-digit authorization code of the approved payment.
            string autorizacion = Regex.Match(salida, "\"authorizationCode\":\"(\\d{6})\"").Groups[1].Value;
            // The whole payment answer is posted back as the transaction to annul.
            json = Post("AnularMerchantChileTB", "TransaccionSalida", salida);
            Assert.Contains("\"nullifiedAmount\":15000,\"token\":\"" + token + "\"", json);
            Assert.DoesNotContain("\"authorizationCode\":\"" + autorizacion + "\"", json);
        }

        [Fact]
        public void LecturasDeBoletosPersonalizacionYOrdenDelSkin()
        {
            string ticket = Boleto();
            // Ids go as a JSON array of strings.
            string json = Post("ObtenerBoletosPorID", "Boletos", "[\"" + ticket + "\"]");
            Assert.Matches("\"Comision\":10.00,.*\"TipoEntradaNombre\":\"General\".*\"PrecioBase\":100.00,.*\"TicketID\":" + ticket + ",\"TipoentradaID\":31001", json);

            // A ticket's personal data: added, then changed in place.
            string dato = "[{\"TicketID\":" + ticket + ",\"PersonalizacionID\":31001,\"Nombre\":\"Nombre\",\"NombreIngles\":\"Name\",\"Dato\":\"DATO\"}]";
            Post("PersonalizacionTickets", "Personalizacion", dato.Replace("DATO", "Ana"));
            // The second post updates the same row. A single line "Luisa|Name" shows no second row
            // was added.
            Post("PersonalizacionTickets", "Personalizacion", dato.Replace("DATO", "Luisa"));
            Assert.Equal("Luisa|Name", Sql("SELECT \"Dato\" || '|' || \"NombreIngles\" FROM dbo.\"TicketPersonalizado\" WHERE \"ticketID\" = " + ticket));

            // The skin's order: the tickets' price with the web commission, no e-mail yet.
            json = Post("AgregarDetalleRegistroSkin", "Registro", "{\"FuncionID\":31001,\"tickets\":\"" + ticket + "\",\"canalID\":9101}");
            Assert.Equal("110.0000|1|false|", Sql("SELECT \"Monto\" || '|' || \"CantidadTickets\" || '|' || \"Aprobado\" || '|' || \"Email\" FROM dbo.\"DetalleRegistro\" WHERE \"ID\" = " + Regex.Match(json, "\"ID\":(\\d+)").Groups[1].Value));

            // A read without its id: the service's own error.
            HttpResponseMessage r = sitio.Http.GetAsync(sitio.Url + "/Montaje/Transaccion/obtenerOrdenPorIdServipag?id=").Result;
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            Assert.Contains("\"Code\":2001", r.Content.ReadAsStringAsync().Result);
        }

        /// <summary>A gateway's answer for the order, as the payment frames post it.</summary>
        static string Respuesta(int orden, bool aprobada, decimal monto)
        {
            // A single JSON object with no nested braces. Approved and rejected answers differ
            // only in BankMessage, BankResponseCode, ErrorMessages and TransactionStatus. monto is
            // written with decimal's ToString, so callers pass whole amounts.
            return "{\"DetalleRegistroID\":" + orden + ",\"Monto\":" + monto + ",\"BankMessage\":\"" + (aprobada ? "Approved" : "N/A") + "\",\"BankResponseCode\":\""
                + (aprobada ? "100" : "01") + "\",\"CorrelationId\":\"c1\",\"Currency\":\"USD\",\"ErrorMessages\":\"" + (aprobada ? "" : "Negada")
                + "\",\"GatewayMessage\":\"N/A\",\"MethodType\":\"credit_card\",\"numero\":\"4111111111111111\",\"TransactionId\":\"ET1\",\"TransactionStatus\":\""
                + (aprobada ? "approved" : "Negada") + "\",\"TransactionTag\":\"0\",\"TransactionType\":\"purchase\",\"ValidationStatus\":\"success\",\"MerchantID\":1,\"TarjetaHabiente\":\"ANA ROJAS\",\"telefono\":\"555\",\"ZipCode\":\"33101\"}";
        }
    }

    /// <summary>While it lives, the payment stand-ins in the site approve the charges they are given: the file
    /// approve-charges in the site's run folder.</summary>
    internal sealed class Aprobacion : IDisposable
    {
        /// <summary>
        /// The folder comes from ZALLADOR_RUN if set, else .run under Sitio.Raiz. The field
        /// initializer runs before the constructor body.
        /// </summary>
        readonly string archivo = Path.Combine(Environment.GetEnvironmentVariable("ZALLADOR_RUN") ?? Path.Combine(Sitio.Raiz, ".run"), "approve-charges");
        /// <summary>
        /// WriteAllText creates the file or empties an existing one. It throws if the folder does
        /// not exist.
        /// </summary>
        public Aprobacion() { File.WriteAllText(archivo, ""); }
        /// <summary>
        /// File.Delete does nothing if the file is already gone.
        /// </summary>
        public void Dispose() { File.Delete(archivo); }
    }
}
