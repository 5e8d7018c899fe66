/*
 * Drives the box-office exchange and producer-withdrawal endpoints under /Montaje/Retiro over
 * HTTP, then checks both the JSON they return and the rows they leave in PostgreSQL. Before every
 * test the constructor reloads a fixed set of rows through Datos, whose inserts skip rows that
 * already exist. Changes a test makes to existing rows therefore carry into later tests unless the
 * test resets them itself, as the exchange tests do with CanjeFecha. Canje wraps GET calls and
 * turns a literal null body into a null object, and Post wraps form POSTs built from alternating
 * name and value arguments. Expected values are compared as pipe-joined strings, so one assertion
 * checks several fields at once.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// Montaje/Retiro: the box office exchanges a web order (the transaction that paid it) or a cash order (the
    /// payment) for its tickets (057_retiro.sql), and a producer withdraws tickets; over rows inserted here: a show in
    /// Chile of producer 32001 with a clerk of that producer (32001) and one of another (32002), web orders 32001 and
    /// 32003 (a sold and a returned ticket, a sold ticket), cash order 32002, a protected seat and a blocked one.
    /// </summary>
    [Collection("Sitio")]
    public class RetiroTests
    {
        /// <summary>
        /// The shared fixture of the Sitio collection, which supplies the HTTP client and base URL
        /// for every request; xUnit runs the classes of one collection one at a time, so these
        /// tests do not run alongside the others that use the same rows.
        /// </summary>
        readonly Sitio sitio;
        public RetiroTests(Sitio sitio)
        {
            this.sitio = sitio;
            // xUnit builds a new instance for each test, so Datos runs before every test. Rows a
            // test deleted, such as the lock code in RetiroDeUnBloqueo, are inserted again, but
            // rows it updated keep their new values because conflicting inserts are skipped.
            Datos();
        }

        /// <summary>
        /// Runs SQL through SgbReservacionTests.Sql and returns its result as a string, which the
        /// tests compare with pipe-joined expected text.
        /// </summary>
        internal static string Sql(string sql) => SgbReservacionTests.Sql(sql);

        /// <summary>The show, clerks, orders and seats, also those that ReimpresionTests reprints.</summary>
        internal static void Datos()
        {
            // Setting session_replication_role to replica suspends ordinary triggers, foreign-key
            // checks among them, for the session running this batch. That lets rows point at ones
            // that do not exist, such as clerk 32002, whose producer 32999 is never inserted.
            // Every insert ends with ON CONFLICT DO NOTHING, so running the batch again is
            // harmless but never restores a changed row. Ticket 32002 carries the status the
            // exchange reports as returned, ticket 32011 sits on seat C1 with no invoice, and seat
            // B1 is held by lock code 32001.
            Sql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Pais"" (""ID"", ""Nombre"", ""Moneda"", ""ISO"", ""PorDefecto"", ""MostrarDecimales"") VALUES (32001, 'Chile', 'Peso', 'CLP', false, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TimeZone"" (""ID"", ""Nombre"", ""Tiempo"", ""PaisID"") VALUES ('CL32001', 'America/Santiago', '-03:00', 32001) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Productora"" (""ID"", ""Nombre"", ""StatusID"", ""Identificador"") VALUES (32001, 'Productora 32001', 1, '76.000.001-1') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Evento"" (""ID"", ""StatusID"", ""Ano"", ""CategoriaID"", ""CensuraID"", ""GeneroID"", ""LastModified"", ""Nombre"", ""PrincipalElrodex"", ""Rating"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""esCancha"", ""esElroDex"", ""esTour"")
  VALUES (32001, 1, 2026, 1, 1, 1, now(), 'Opera 32001', false, 0, true, true, false, false, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Funcion"" (""ID"", ""StatusID"", ""ProductoraID"", ""ComisionMaxima"", ""TimeZoneID"", ""DistribucionID"", ""EventoID"", ""Fecha"", ""FechaFinVentaDisponibilidad"", ""Gratuito"", ""LastModified"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""PorcentajeImpuestoMunicipal"", ""CantidadMaximaEntradas"", ""Numero"")
  VALUES (32001, 1, 32001, 1, 'CL32001', 32001, 32001, '2030-05-01 20:00', '2030-05-01', false, now(), true, true, 0, 10, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""CiudadRecinto"" (""ID"", ""Ciudad"", ""PaisID"", ""ContieneImagen"", ""PorDefecto"") VALUES (32001, 'Santiago', 32001, false, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FuncionCiudad"" (""ID"", ""FuncionID"", ""PaisID"", ""CiudadRecintoID"") VALUES (32001, 32001, 32001, 32001) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Recinto"" (""ID"", ""Nombre"", ""NumeroSalas"", ""StatusID"") VALUES (32001, 'Teatro 32001', 1, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Sala"" (""ID"", ""StatusID"", ""RecintoID"", ""Capacidad"", ""Nombre"") VALUES (32001, 1, 32001, 10, 'Sala 32001') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Distribucion"" (""ID"", ""StatusID"", ""ConMapaHTML"", ""IsListBestSeat"", ""IsMap"", ""LastModified"", ""SalaID"") VALUES (32001, 1, false, false, false, now(), 32001) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Zona"" (""ID"", ""StatusID"", ""DistribucionID"", ""Nombre"", ""Orden"", ""Peso"") VALUES (32001, 1, 32001, 'Platea', 1, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Seccion"" (""ID"", ""StatusID"", ""Capacidad"", ""LastModified"", ""Nombre"", ""Peso"", ""ZonaID"", ""MostrarInvertido"", ""Puerta"") VALUES (32001, 1, 10, now(), 'Centro', 1, 32001, false, 'Puerta 2') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Disponibilidad"" (""ID"", ""Nombre"", ""CantidadDisponible"", ""CantidadAsignada"", ""InicioFechaVenta"", ""FinFechaVenta"", ""SeccionID"", ""FuncionID"", ""CantidadParaDescuento"")
  VALUES (32001, 'General', 5, 10, '2026-01-01', '2030-05-01', 32001, 32001, 0) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Etapa"" (""ID"", ""InicioFechaVenta"", ""FinFechaVenta"", ""Nombre"", ""CantidadMaxima"", ""Numeracion"", ""DisponibilidadID"", ""Hereda"") VALUES (32001, '2026-01-01', '2030-05-01', 'General', 10, 1, 32001, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FormatoBoleto"" (""ID"", ""Nombre"", ""Boca"") VALUES (32001, 'Boca 32001', '<STX>$@EVENTO<CR>$@ZONA<CR>') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TipoEntrada"" (""ID"", ""StatusID"", ""EtapaID"", ""AjustarPrecioAutomatico"", ""CantidadCuponeras"", ""EsCortesia"", ""EsEspecial"", ""Estandard"", ""ExcentoIVA"", ""FechaInicioVenta"", ""FormatoBoletoID"", ""ImprimirPorFiscal"", ""Nombre"", ""Precio"", ""PrecioDolares"", ""VentaCuponera"", ""VentaPorCanales"", ""VentaPorTaquilla"")
  VALUES (32001, 1, 32001, false, 0, false, false, true, false, '2026-01-01', 32001, false, 'General', 100, 0, false, true, true) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Puesto"" (""ID"", ""Fila"", ""Numero"", ""Peso"", ""Color"", ""SeccionID"", ""StatusID"", ""Ponderacion"", ""Numeracion"", ""IDPuestoWeb"")
  VALUES (32001, 'A', '1', 1, '000000', 32001, 1, 1, 1, 'A1'), (32011, 'B', '1', 1, '000000', 32001, 1, 1, 2, 'B1'), (32021, 'C', '1', 1, '000000', 32001, 1, 1, 3, 'C1') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Persona"" (""ID"", ""Nombre"", ""Apellido"") VALUES (32001, 'Rosa', 'Vera'), (32002, 'Juan', 'Mora') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Usuario"" (""ID"", ""StatusID"", ""AdministradorReportesIntranet"", ""Login"", ""ProductoraID"", ""Password"", ""PersonaID"")
  VALUES (32001, 1, false, 'retiro32001', 32001, dbo.""ObtenerClave""('clave32001'), 32001), (32002, 1, false, 'retiro32002', 32999, dbo.""ObtenerClave""('clave32002'), 32002) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TipoPago"" (""ID"", ""StatusID"", ""Nombre"") VALUES (32001, 1, 'Crédito'), (32002, 1, 'Efectivo') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Transaccion"" (""ID"", ""Fecha"", ""Monto"", ""MontoPaypal"", ""Tarjetahabiente"", ""NumeroTarjeta"", ""TransactionId"")
  VALUES (32001, '2026-02-01 10:00', 200, 0, 'Ana Rojas', '411111******1111', '7001'), (32003, '2026-02-01 11:00', 100, 0, 'Eva Soto', '411111******2222', '7003') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Pago"" (""ID"", ""Monto"", ""Fecha"", ""EsAnticipo"", ""TipoPagoID"", ""TransaccionID"")
  VALUES (32001, 200, '2026-02-01 10:00', false, 32001, 32001), (32002, 100, '2026-02-01 12:00', false, 32002, NULL), (32003, 100, '2026-02-01 11:00', false, 32001, 32003) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Factura"" (""ID"", ""UsuarioID"", ""AplicaUSD"", ""Impresa"", ""MontoIGTFComision"", ""MontoIGTFTickets"", ""MontoIGTFTotalFactura"", ""MontoIVATotal"", ""MontoImpuestoMunicipal"", ""MontoTotal"", ""MontoTotalUSD"", ""NombreCliente"", ""EmailCliente"")
  VALUES (32001, NULL, false, false, 0, 0, 0, 0, 0, 200, 0, 'Ana Rojas', 'ana32001@example.com'), (32002, 32001, false, false, 0, 0, 0, 0, 0, 100, 0, 'Luis Paz', 'luis32002@example.com'),
         (32003, NULL, false, false, 0, 0, 0, 0, 0, 100, 0, 'Eva Soto', 'eva32003@example.com') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FacturaPago"" (""FacturaID"", ""PagoID"") VALUES (32001, 32001), (32002, 32002), (32003, 32003) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FacturaFuncion"" (""ID"", ""Fecha"", ""Monto"", ""EsCortesia"", ""FuncionID"", ""StatusID"", ""FacturaID"")
  VALUES (32001, '2026-02-01 10:00', 200, false, 32001, 4, 32001), (32002, '2026-02-01 12:00', 100, false, 32001, 4, 32002), (32003, '2026-02-01 11:00', 100, false, 32001, 4, 32003) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""CompraCanal"" (""ID"", ""StatusID"", ""ConsumidorID"", ""FacturaID"", ""TipoEntregaID"") VALUES (32001, 5, 32001, 32001, 1), (32003, 5, 32003, 32003, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Ticket"" (""ID"", ""FacturaFuncionID"", ""StatusID"", ""Acceso"", ""CantidadAccesos"", ""Comision"", ""ComisionIVA"", ""Correlativo"", ""FechaVenta"", ""MaximaCantidadAccesos"", ""MontoIVA"", ""MontoImpuestoMunicipal"", ""Precio"", ""TipoEntradaID"", ""PuestoID"", ""CodigoBarraCompuesto"")
  VALUES (32001, 32001, 4, false, 0, 0, 0, 1, '2026-02-01 10:00', 1, 0, 0, 100, 32001, 32001, 'T32001'),
         (32002, 32001, 10, false, 0, 0, 0, 2, '2026-02-01 10:00', 1, 0, 0, 100, 32001, NULL, 'T32002'),
         (32003, 32002, 4, false, 0, 0, 0, 3, '2026-02-01 12:00', 1, 0, 0, 100, 32001, NULL, 'T32003'),
         (32004, 32003, 4, false, 0, 0, 0, 4, '2026-02-01 11:00', 1, 0, 0, 100, 32001, NULL, 'T32004'),
         (32011, NULL, 7, false, 0, 0, 0, 5, '2026-02-01 11:00', 1, 0, 0, 100, 32001, 32021, NULL) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""CodigoBloqueo"" (""ID"", ""Nombre"") VALUES (32001, 'Productora 32001') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Bloqueados"" (""ID"", ""FuncionID"", ""PuestoID"", ""CodigoBloqueoID"") VALUES (32001, 32001, 32011, 32001) ON CONFLICT DO NOTHING;");
        }

        /// <summary>
        /// Sends a GET with consulta as path and query, blocks on the task results, and hands the
        /// status back separately so callers can check error replies. The endpoint answers a
        /// refused exchange with the JSON literal null, which becomes a null JObject here; any
        /// other body must parse as a JSON object, or JObject.Parse throws.
        /// </summary>
        JObject Canje(string consulta, out HttpStatusCode estado)
        {
            HttpResponseMessage r = sitio.Http.GetAsync(sitio.Url + "/Montaje/Retiro/" + consulta).Result;
            string json = r.Content.ReadAsStringAsync().Result;
            estado = r.StatusCode;
            return json == "null" ? null : JObject.Parse(json);
        }

        /// <summary>
        /// For calls expected to succeed at the HTTP level, this overload fails the test on any
        /// status other than 200. A null result from it therefore means the endpoint refused with a
        /// 200 and a null body, not with an error status.
        /// </summary>
        JObject Canje(string consulta)
        {
            HttpStatusCode estado;
            JObject canje = Canje(consulta, out estado);
            Assert.Equal(HttpStatusCode.OK, estado);
            return canje;
        }

        [Fact]
        public void CanjeWebYEnEfectivoEnChile()
        {
            // Clears the exchange date of both orders first, because an earlier run may have
            // exchanged them and Datos does not undo updates.
            Sql(@"UPDATE dbo.""Factura"" SET ""CanjeFecha"" = NULL WHERE ""ID"" IN (32001, 32002)");
            // A clerk of another producer may not exchange the order.
            Assert.Null(Canje("CanjeTaquillaWebChile?orden=32001&usuarioID=32002"));

            // Same order, but clerk 32001 belongs to the producer that owns the show, so the
            // exchange goes ahead and stamps the invoice.
            var web = Canje("CanjeTaquillaWebChile?orden=32001&usuarioID=32001");
            Assert.Equal(32001, (int)web["eventoid"]);
            // The order had no exchange date before this call, so FechaCanje comes back as a dash.
            // The reference and card holder come from transaction 32001, and the payment type name
            // from payment 32001.
            Assert.Equal("32001|7001|Ana Rojas|Opera 32001|Teatro 32001|-|Crédito", string.Join("|", new[] { "Orden", "Referencia", "Tarjetahabiente", "Evento", "Recinto" }
                .Select(c => (string)web["CompraWeb"][c]).Concat(new[] { (string)web["CompraWeb"]["InfoOrden"]["FechaCanje"], (string)web["CompraWeb"]["InfoOrden"]["MediodePago"] })));
            // Only the sold ticket, with what the box office prints.
            var boleto = (JObject)Assert.Single(web["Boletos"]);
            // Ticket 32001 is on seat A1 in section Centro of zone Platea; the time zone name and
            // the ISO code come from the show's time zone and country rows.
            Assert.Equal("32001|A|1|Centro|Platea|Puerta 2|America/Santiago|CLP", string.Join("|", (string)boleto["TicketID"], (string)boleto["PuestoFila"], (string)boleto["PuestoNumero"],
                (string)boleto["DatosAuxiliares"]["SeccionNombre"], (string)boleto["DatosAuxiliares"]["ZonaNombre"], (string)boleto["DatosAuxiliares"]["Puerta"],
                (string)boleto["DatosAuxiliares"]["timeZoneNombre"], (string)boleto["DatosAuxiliares"]["Iso"]));
            // The order is exchanged: its invoice keeps the date, and a second exchange is refused.
            Assert.Equal("1", Sql(@"SELECT count(*) FROM dbo.""Factura"" WHERE ""ID"" = 32001 AND ""CanjeFecha"" > now() - interval '1 hour'"));
            // The invoice now has its date set, so a repeat by the same clerk comes back null.
            Assert.Null(Canje("CanjeTaquillaWebChile?orden=32001&usuarioID=32001"));

            // The cash order (payment 32002), sold by clerk 32001.
            var efectivo = Canje("CanjeTaquillaEfectivoWebChile?orden=32002&usuarioID=32001");
            // For a cash order the reference is the payment ID itself, and the clerk shown is the
            // login of the invoice's user, 32001.
            Assert.Equal("32002|retiro32001|Efectivo", (string)efectivo["CompraWeb"]["Referencia"] + "|" + (string)efectivo["CompraWeb"]["InfoOrden"]["Taquillero"] + "|" + (string)efectivo["CompraWeb"]["InfoOrden"]["MediodePago"]);
            // Invoice 32002 holds only ticket 32003, through FacturaFuncion 32002.
            Assert.Equal(32003, (int)Assert.Single(efectivo["Boletos"])["TicketID"]);
            // Like the web order, the cash order can be exchanged only once.
            Assert.Null(Canje("CanjeTaquillaEfectivoWebChile?orden=32002&usuarioID=32001"));
        }

        [Fact]
        public void CanjePorPais()
        {
            // Only invoice 32003 is reset. Unlike the Chile endpoints, this one keeps answering
            // after the first exchange, so the same query is reused below.
            Sql(@"UPDATE dbo.""Factura"" SET ""CanjeFecha"" = NULL WHERE ""ID"" = 32003");
            string consulta = "CanjeTaquillaWebPorPais?orden=32003&usuarioID=32001&paisID=32001&efectivo=false";
            var canje = Canje(consulta);
            // Order 32003 has a single sold ticket, 32004, which gives one active ticket and no
            // voided ones.
            Assert.Equal(32004, (int)Assert.Single(canje["Boletos"])["TicketID"]);
            Assert.Equal("1|Vendido|0", (string)canje["InfoBoletos"]["BoletosActivos"]["Cantidad"] + "|" + (string)canje["InfoBoletos"]["BoletosActivos"]["StatusBoleto"] + "|" + (string)canje["InfoBoletos"]["BoletosAnulados"]["Cantidad"]);
            // On the call that exchanges, PuedeCanjear is null or absent; the cast to bool? yields
            // null in either case.
            Assert.Null((bool?)canje["CompraWeb"]["PuedeCanjear"]);

            // Again: the order is told as exchanged (PuedeCanjear false), on the date of its first exchange.
            var otra = Canje(consulta);
            // The second call finds CanjeFecha already set on the invoice and reports PuedeCanjear
            // as false instead of null.
            Assert.False((bool)otra["CompraWeb"]["PuedeCanjear"]);
            // Both sides are formatted to whole seconds in ISO sortable form, so this checks that
            // the reply gives the stored first-exchange date, to the second.
            Assert.Equal(((System.DateTime)otra["CompraWeb"]["InfoOrden"]["FechaCanje"]).ToString("s"), Sql(@"SELECT to_char(""CanjeFecha"", 'YYYY-MM-DD""T""HH24:MI:SS') FROM dbo.""Factura"" WHERE ""ID"" = 32003"));

            // A returned ticket counts among the voided ones.
            canje = Canje("CanjeTaquillaWebPorPais?orden=32001&usuarioID=32001&paisID=32001&efectivo=false");
            // Order 32001 holds sold ticket 32001 and returned ticket 32002, which gives one
            // active and one voided ticket, the voided one with status Devuelto.
            Assert.Equal("1|1|Devuelto", (string)canje["InfoBoletos"]["BoletosActivos"]["Cantidad"] + "|" + (string)canje["InfoBoletos"]["BoletosAnulados"]["Cantidad"] + "|" + (string)canje["InfoBoletos"]["BoletosAnulados"]["StatusBoleto"]);
        }

        /// <summary>
        /// Builds form content from alternating names and values: campos[0] is a name, campos[1]
        /// its value, and so on. With an odd count the last name is dropped, since three arguments
        /// give 3 / 2 = 1 pair. The values "null" that callers pass travel as that literal text.
        /// </summary>
        HttpResponseMessage Post(string operacion, params string[] campos)
        {
            var form = new FormUrlEncodedContent(Enumerable.Range(0, campos.Length / 2).Select(i => new KeyValuePair<string, string>(campos[2 * i], campos[2 * i + 1])));
            return sitio.Http.PostAsync(sitio.Url + "/Montaje/Retiro/" + operacion, form).Result;
        }

        [Fact]
        public void RetiroDelProductorYSuCliente()
        {
            // The producer withdraws the protected ticket on seat C1 (no lock code: the ticket is kept).
            var r = Post("Productor", "canal", "null", "bloqueoID", "null", "retiro", "{\"ProductoraID\":32001,\"FuncionID\":32001,\"UsuarioID\":32001,\"MontoTotal\":100,"
                + "\"Descripcion\":\"Invitados\",\"EmailCliente\":\"prod32001@example.com\",\"Boletos\":[{\"TicketID\":32011,\"PrecioBase\":100,\"TipoentradaID\":32001}]}");
            // The body is read before the status check so that a failing assertion shows the
            // server's message.
            string json = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, json);
            var retiro = JObject.Parse(json);
            // Joins the ticket's status, withdrawal ID and barcode with its FacturaFuncion status,
            // invoice client name and payment ID. In PostgreSQL a null in any part makes the whole
            // concatenation null, so a match also proves the withdrawal gave the ticket an
            // invoice, a payment and a barcode. Until it is personalised below, the invoice
            // carries the producer's name.
            Assert.Equal("13|" + retiro["ID"] + "|R000000032011|13|Productora 32001|" + retiro["PagoID"], Sql(@"SELECT t.""StatusID"" || '|' || t.""RetiroProductorID"" || '|' || t.""CodigoBarra"" || '|' || ff.""StatusID"" || '|' || f.""NombreCliente"" || '|' || fp.""PagoID""
  FROM dbo.""Ticket"" t JOIN dbo.""FacturaFuncion"" ff ON ff.""ID"" = t.""FacturaFuncionID"" JOIN dbo.""Factura"" f ON f.""ID"" = ff.""FacturaID"" JOIN dbo.""FacturaPago"" fp ON fp.""FacturaID"" = f.""ID"" WHERE t.""ID"" = 32011"));

            // The withdrawal's invoice takes the name and e-mail of the producer's client.
            Assert.Equal("true", Post("PersonalizarRetiro", "retiroID", (string)retiro["ID"], "consumidor", "{\"Nombre\":\"Eva Luna\",\"Email\":\"eva32011@example.com\"}").Content.ReadAsStringAsync().Result);
            // Reads the name and e-mail back through the ticket's FacturaFuncion, so the update
            // must have reached the invoice of this withdrawal.
            Assert.Equal("Eva Luna|eva32011@example.com", Sql(@"SELECT f.""NombreCliente"" || '|' || f.""EmailCliente"" FROM dbo.""Ticket"" t JOIN dbo.""FacturaFuncion"" ff ON ff.""ID"" = t.""FacturaFuncionID"" JOIN dbo.""Factura"" f ON f.""ID"" = ff.""FacturaID"" WHERE t.""ID"" = 32011"));
            // Without retiroID the call fails with 400 and code 2001, the same code CanjeSinOrden
            // gets for a missing orden.
            r = Post("PersonalizarRetiro", "consumidor", "{\"Nombre\":\"Eva Luna\"}");
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            Assert.Equal(2001, (int)JObject.Parse(r.Content.ReadAsStringAsync().Result)["Code"]);
        }

        [Fact]
        public void RetiroDeUnBloqueo()
        {
            // The producer withdraws the seat B1 that its lock code holds: a new ticket, the seat and the emptied code released.
            var r = Post("BloqueoProductor", "canal", "null", "retiro", "{\"ProductoraID\":32001,\"BloqueoID\":32001,\"FuncionID\":32001,\"UsuarioID\":32001,\"MontoTotal\":0,"
                + "\"Descripcion\":\"Cortesias\",\"Boletos\":[{\"TicketID\":0,\"PuestoID\":32011,\"PuestoWebID\":\"B1\",\"TipoentradaID\":32001,\"PrecioBase\":0}]}");
            string json = r.Content.ReadAsStringAsync().Result;
            // The body is passed as the assertion message so that a server error is visible when
            // the status is wrong.
            Assert.True(r.StatusCode == HttpStatusCode.OK, json);
            var retiro = JObject.Parse(json);
            // The request sent TicketID 0, so the one ticket in the reply was created by the
            // withdrawal, and its ID is used to read it back.
            var boleto = (JObject)Assert.Single(retiro["Boletos"]);
            Assert.Equal("T0000B1032001", (string)boleto["Barcode"]);
            // The new ticket must be on seat 32011 (B1), linked to this withdrawal, and carry the
            // same composite barcode the reply gave.
            Assert.Equal("13|32011|" + retiro["ID"] + "|T0000B1032001", Sql(@"SELECT ""StatusID"" || '|' || ""PuestoID"" || '|' || ""RetiroProductorID"" || '|' || ""CodigoBarraCompuesto"" FROM dbo.""Ticket"" WHERE ""ID"" = " + boleto["TicketID"]));
            // Both counts must be zero: the seat has left the lock code, and the code, now holding
            // no seat, has been deleted. Datos inserts both again before the next test.
            Assert.Equal("0|0", Sql(@"SELECT (SELECT count(*) FROM dbo.""Bloqueados"" WHERE ""CodigoBloqueoID"" = 32001) || '|' || (SELECT count(*) FROM dbo.""CodigoBloqueo"" WHERE ""ID"" = 32001)"));
        }

        [Fact]
        public void CanjeSinOrden()
        {
            HttpStatusCode estado;
            // An empty orden value is treated as missing, giving 400 with a JSON error object
            // rather than null.
            var error = Canje("CanjeTaquillaWebChile?orden=&usuarioID=32001", out estado);
            Assert.Equal(HttpStatusCode.BadRequest, estado);
            // The message has a non-breaking space (U+00A0) before the parenthesis, and the
            // comparison requires it exactly.
            Assert.Equal("2001|Faltó definir el parametro\u00A0(orden).", (string)error["Code"] + "|" + (string)error["Message"]);
        }
    }
}
