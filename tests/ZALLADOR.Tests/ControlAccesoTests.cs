/*
 * Exercises the Montaje/ControlAcceso endpoints over HTTP against a database seeded with raw SQL.
 * The constructor inserts one show with its seats, two paid orders and a multiple-access code
 * before every test. Each test then seeds any extra rows it needs and calls the endpoints through
 * the Get and Post helpers. The tests check both the JSON the endpoints return and, where it
 * matters, the rows they write. Entry is one-way, so the order of calls inside a test is
 * significant: a ticket let in once is refused from then on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// Access control at the venue, Montaje/ControlAcceso: the app looks up a scanned order (web order TR, payment PA,
    /// sale FF, multiple-access code AM), lets its tickets in and checks them (050_acceso.sql), over rows inserted here:
    /// a show with a web order of two seated tickets paid by card, a sale of one ticket and a multiple-access code;
    /// tickets let in by id (a sale 40001 of four tickets), the app's user by e-mail and the Bandshell's zip codes.
    /// </summary>
    [Collection("Sitio")]
    public class ControlAccesoTests
    {
        /// <summary>
        /// Shared fixture from the "Sitio" collection; it supplies the HTTP client and base URL,
        /// and xUnit does not run tests in the same collection in parallel.
        /// </summary>
        readonly Sitio sitio;
        public ControlAccesoTests(Sitio sitio)
        {
            this.sitio = sitio;
            // xUnit builds a new instance for every test, so this seeding runs before each one; ON
            // CONFLICT DO NOTHING makes repeats harmless. The PostgreSQL replica role switches off
            // triggers, including foreign-key checks, so rows may point at distribution, producer
            // or format IDs that are never inserted.
            SgbReservacionTests.Sql(@"SET session_replication_role = replica;
INSERT INTO dbo.""TimeZone"" (""ID"", ""Nombre"", ""Tiempo"", ""PaisID"") VALUES ('AC8501', 'America/Caracas', '-04:00', NULL) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Evento"" (""ID"", ""StatusID"", ""Ano"", ""CategoriaID"", ""CensuraID"", ""GeneroID"", ""LastModified"", ""Nombre"", ""PrincipalElrodex"", ""Rating"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""esCancha"", ""esElroDex"", ""esTour"")
  VALUES (8501, 1, 2026, 1, 1, 1, now(), 'Concierto 8501', false, 0, true, true, false, false, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Funcion"" (""ID"", ""StatusID"", ""ProductoraID"", ""ComisionMaxima"", ""TimeZoneID"", ""DistribucionID"", ""EventoID"", ""Fecha"", ""FechaFinVentaDisponibilidad"", ""Gratuito"", ""LastModified"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""PorcentajeImpuestoMunicipal"", ""CantidadMaximaEntradas"", ""Numero"")
  VALUES (8501, 1, 1, 1, 'AC8501', 8501, 8501, '2030-03-01 20:00', '2030-03-01', false, now(), true, true, 0, 10, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Zona"" (""ID"", ""StatusID"", ""DistribucionID"", ""Nombre"", ""Orden"", ""Peso"") VALUES (8501, 1, 8501, 'Platea', 1, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Seccion"" (""ID"", ""StatusID"", ""Capacidad"", ""LastModified"", ""Nombre"", ""Peso"", ""ZonaID"", ""MostrarInvertido"", ""Puerta"") VALUES (8501, 1, 10, now(), 'Centro', 1, 8501, false, 'Puerta 3') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Disponibilidad"" (""ID"", ""CantidadDisponible"", ""CantidadAsignada"", ""InicioFechaVenta"", ""FinFechaVenta"", ""SeccionID"", ""FuncionID"", ""CantidadParaDescuento"") VALUES (8501, 7, 10, '2026-01-01', '2030-03-01', 8501, 8501, 0) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Etapa"" (""ID"", ""InicioFechaVenta"", ""FinFechaVenta"", ""Nombre"", ""CantidadMaxima"", ""Numeracion"", ""DisponibilidadID"", ""Hereda"") VALUES (8501, '2026-01-01', '2030-03-01', 'Preventa', 10, 1, 8501, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TipoEntrada"" (""ID"", ""StatusID"", ""EtapaID"", ""AjustarPrecioAutomatico"", ""CantidadCuponeras"", ""EsCortesia"", ""EsEspecial"", ""Estandard"", ""ExcentoIVA"", ""FechaInicioVenta"", ""FormatoBoletoID"", ""ImprimirPorFiscal"", ""Nombre"", ""Precio"", ""PrecioDolares"", ""VentaCuponera"", ""VentaPorCanales"", ""VentaPorTaquilla"")
  VALUES (8501, 1, 8501, false, 0, false, false, true, false, '2026-01-01', 1, false, 'General', 100, 10, false, true, true) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Puesto"" (""ID"", ""Fila"", ""Numero"", ""Peso"", ""Color"", ""SeccionID"", ""StatusID"", ""Ponderacion"", ""Numeracion"") VALUES (8501, 'B', '4', 1, 'FF0000', 8501, 1, 1, 1), (8502, 'B', '5', 1, 'FF0000', 8501, 1, 1, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Factura"" (""ID"", ""AplicaUSD"", ""Impresa"", ""MontoIGTFComision"", ""MontoIGTFTickets"", ""MontoIGTFTotalFactura"", ""MontoIVATotal"", ""MontoImpuestoMunicipal"", ""MontoTotal"", ""MontoTotalUSD"", ""NombreCliente"", ""EmailCliente"")
  VALUES (8501, false, true, 0, 0, 0, 0, 0, 200, 0, 'Luisa Mora', 'luisa8501@correo.com'), (8502, false, true, 0, 0, 0, 0, 0, 100, 0, 'Pedro Gil', 'pedro8502@correo.com') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FacturaFuncion"" (""ID"", ""Fecha"", ""Monto"", ""EsCortesia"", ""FuncionID"", ""StatusID"", ""FacturaID"")
  VALUES (8501, '2026-02-01 10:00', 200, false, 8501, 4, 8501), (8502, '2026-02-02 10:00', 100, false, 8501, 4, 8502) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Ticket"" (""ID"", ""FacturaFuncionID"", ""StatusID"", ""Acceso"", ""CantidadAccesos"", ""MaximaCantidadAccesos"", ""Comision"", ""ComisionIVA"", ""Correlativo"", ""FechaVenta"", ""MontoIVA"", ""MontoImpuestoMunicipal"", ""Precio"", ""TipoEntradaID"", ""PuestoID"")
  VALUES (8501, 8501, 4, false, 0, 0, 0, 0, 1, '2026-02-01 10:00', 0, 0, 100, 8501, 8501), (8502, 8501, 4, false, 0, 0, 0, 0, 2, '2026-02-01 10:00', 0, 0, 100, 8501, 8502),
         (8503, 8502, 4, false, 0, 0, 0, 0, 3, '2026-02-02 10:00', 0, 0, 100, 8501, NULL) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TipoPago"" (""ID"", ""StatusID"", ""Nombre"") VALUES (8501, 1, 'Crédito') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Transaccion"" (""ID"", ""Fecha"", ""Monto"", ""MontoPaypal"", ""NumeroTarjeta"", ""TransactionId"", ""IdentificadorCliente"") VALUES (8501, '2026-02-01 10:00', 200, 0, '4111XXXX1111', 'T-8501', 'V-8501') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Pago"" (""ID"", ""Monto"", ""Fecha"", ""EsAnticipo"", ""TransaccionID"", ""TipoPagoID"") VALUES (8501, 200, '2026-02-01 10:00', false, 8501, 8501) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FacturaPago"" (""FacturaID"", ""PagoID"") VALUES (8501, 8501) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""CodigoAccesoMultiple"" (""ID"") VALUES (8501) ON CONFLICT DO NOTHING;");
        }

        /// <summary>
        /// Issues a GET under /Montaje/ControlAcceso/ and parses the body as JSON without checking
        /// the status code, so a non-JSON error body throws here.
        /// </summary>
        JToken Get(string operacion) => JToken.Parse(sitio.Http.GetStringAsync(sitio.Url + "/Montaje/ControlAcceso/" + operacion).Result);

        [Fact]
        public void OrdenWebBuscadaYConAcceso()
        {
            // The scanned value carries a label before ": " (URL-encoded as %20). The lookup
            // resolves TR8501 to invoice 8501 and returns its two tickets in seat order.
            var orden = Get("BusquedaClienteControlAcceso?orden=RENNEMEX:%20TR8501&Funcion=8501");
            Assert.True((bool)orden["valido"]);
            Assert.Equal("Luisa Mora", (string)orden["cliente"]["Nombre"]);
            Assert.Equal(new[] { "4", "5" }, orden["ticket"].Select(t => (string)t["Asiento"]));

            // Before any entry, the check reports no access. It joins each seat as Fila-Numero
            // ("B-4, B-5") and takes the ID number from the card transaction's
            // IdentificadorCliente.
            var seguridad = Get("AccesoSeguridad?orden=TR8501");
            Assert.False((bool)seguridad["Acceso"]);
            Assert.Equal("B-4, B-5", (string)seguridad["Puestos"]);
            Assert.Equal("V-8501", (string)seguridad["CedulaCliente"]);

            // Lets in one ticket of the order, the first seat (4), and takes the door from the
            // section's Puerta column.
            var acceso = Get("AccesoOrden?orden=TR8501&Funcion=8501&cantidad=1");
            Assert.True((bool)acceso["acceso"]);
            Assert.Equal(1, (int)acceso["cantidadTickets"]);
            Assert.Equal("4", (string)acceso["silla"]);
            Assert.Equal("Puerta 3", (string)acceso["puerta"]);

            // Only one ticket of the order is still out, so asking for two is refused as a whole.
            Assert.False((bool)Get("AccesoOrden?orden=TR8501&Funcion=8501&cantidad=2")["acceso"]);
            // PA8501 is payment 8501, which FacturaPago links to the same invoice, so it reaches
            // the remaining ticket, seat 5.
            Assert.Equal("5", (string)Get("AccesoOrden?orden=PA8501&Funcion=8501&cantidad=1")["silla"]);
            // Both tickets are now in, so a third request through the TR code gets the
            // already-let-in message.
            Assert.Equal("Ya se le dio acceso a los tickets de esta orden", (string)Get("AccesoOrden?orden=TR8501&Funcion=8501&cantidad=1")["mensaje"]);

            // The same payment code now reports access, once tickets of the order have been let
            // in.
            Assert.True((bool)Get("AccesoSeguridad?orden=PA8501")["Acceso"]);
            // A fragment of the buyer's e-mail finds the order. It is listed under the sale prefix
            // FF plus the invoice ID, with every ticket flagged as let in.
            var cliente = Get("BusquedaCliente?filtro=luisa8501&funcion=8501").Single();
            Assert.Equal("FF8501", (string)cliente["orden"]);
            Assert.All(cliente["ticket"], t => Assert.True((bool)t["acceso"]));
        }

        /// <summary>
        /// Posts a form under /Montaje/ControlAcceso/ built from alternating name/value arguments
        /// and parses the JSON reply. An odd trailing argument is dropped by the integer division.
        /// </summary>
        JToken Post(string operacion, params string[] campos) => JToken.Parse(sitio.Http.PostAsync(sitio.Url + "/Montaje/ControlAcceso/" + operacion,
            new FormUrlEncodedContent(Enumerable.Range(0, campos.Length / 2).Select(i => new KeyValuePair<string, string>(campos[2 * i], campos[2 * i + 1])))).Result.Content.ReadAsStringAsync().Result);

        [Fact]
        public void TicketsConAccesoPorIdYBuscadosPorFunciones()
        {
            // Invoice 40001 holds four tickets, 40001 to 40004, with Correlativo 1 to 4. The CASE
            // gives seats C-7 and C-8 only to the first two; the other two get a NULL PuestoID.
            SgbReservacionTests.Sql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Puesto"" (""ID"", ""Fila"", ""Numero"", ""Peso"", ""Color"", ""SeccionID"", ""StatusID"", ""Ponderacion"", ""Numeracion"") VALUES (40001, 'C', '7', 1, 'FF0000', 8501, 1, 1, 1), (40002, 'C', '8', 1, 'FF0000', 8501, 1, 1, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Factura"" (""ID"", ""AplicaUSD"", ""Impresa"", ""MontoIGTFComision"", ""MontoIGTFTickets"", ""MontoIGTFTotalFactura"", ""MontoIVATotal"", ""MontoImpuestoMunicipal"", ""MontoTotal"", ""MontoTotalUSD"", ""NombreCliente"", ""EmailCliente"")
  VALUES (40001, false, true, 0, 0, 0, 0, 0, 400, 0, 'Ana Rios', 'ana40001@correo.com') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FacturaFuncion"" (""ID"", ""Fecha"", ""Monto"", ""EsCortesia"", ""FuncionID"", ""StatusID"", ""FacturaID"") VALUES (40001, '2026-02-03 10:00', 400, false, 8501, 4, 40001) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Ticket"" (""ID"", ""FacturaFuncionID"", ""StatusID"", ""Acceso"", ""CantidadAccesos"", ""MaximaCantidadAccesos"", ""Comision"", ""ComisionIVA"", ""Correlativo"", ""FechaVenta"", ""MontoIVA"", ""MontoImpuestoMunicipal"", ""Precio"", ""TipoEntradaID"", ""PuestoID"")
  SELECT i, 40001, 4, false, 0, 0, 0, 0, i - 40000, '2026-02-03 10:00', 0, 0, 100, 8501, CASE WHEN i < 40003 THEN i END FROM generate_series(40001, 40004) i ON CONFLICT DO NOTHING;");

            // Both tickets are let in together. The per-ticket values come back joined with ", ",
            // and the unseated ticket 40003 shows "S/N" for row and seat.
            var multiple = Post("AccesoMultipleTickets", "funcionID", "8501", "tickets", "[40001,40003]");
            Assert.Equal("True|2|Ana Rios|C, S/N|7, S/N|Puerta 3, Puerta 3", multiple["acceso"] + "|" + multiple["cantidadTickets"] + "|" + multiple["nombre"] + "|" + multiple["fila"] + "|" + multiple["silla"] + "|" + multiple["puerta"]);
            // Ticket 40003 is already in, so the whole batch is refused. The next call can still
            // let in 40002, which shows this refusal left it untouched.
            Assert.Equal("Uno o mas ticket ya tenian acceso", (string)Post("AccesoMultipleTickets", "funcionID", "8501", "tickets", "[40002,40003]")["mensaje"]);
            // The app variant returns an array with one entry per ticket, including the section
            // name.
            var app = Post("AccesoMultipleTicketsApp", "funcionID", "8501", "tickets", "[40002]").Single();
            Assert.Equal("True|C|8|Centro", app["acceso"] + "|" + app["fila"] + "|" + app["silla"] + "|" + app["seccion"]);
            // Lets in a single ticket by ID; 40004 has no seat, so its seat reads "S/N".
            var manual = Get("AccesoticketManual?ticket=40004");
            Assert.Equal("True|Ana Rios|S/N", manual["acceso"] + "|" + manual["nombre"] + "|" + manual["silla"]);
            Assert.Equal("Ya se le dio acceso este ticket", (string)Get("AccesoticketManual?ticket=40004")["mensaje"]);

            // The filter travels in the query string and the POST has no body.
            var cliente = sitio.Http.PostAsync(sitio.Url + "/Montaje/ControlAcceso/BusquedaClientePost?filtro=ana40001&funcion=8501", null).Result.Content.ReadAsStringAsync().Result;
            var orden = JArray.Parse(cliente).Single();
            Assert.Equal("FF40001", (string)orden["orden"]);
            // All four tickets of invoice 40001 are in by this point: two by the batch, one by the
            // app call and one manually.
            Assert.Equal(4, orden["ticket"].Count(t => (bool)t["acceso"]));
            // Returns one array per requested function, in request order. The buyer name matches
            // one order in 8501, and 40999 matches nothing.
            var funciones = Post("BusquedaClientefunciones", "funcionesID", "[8501,40999]", "texto", "Ana Rios");
            Assert.Equal(new[] { 1, 0 }, funciones.Select(f => f.Count()));
            Assert.Equal("ana40001@correo.com", (string)funciones[0][0]["cliente"]["Email"]);
        }

        [Fact]
        public void UsuarioPorCorreoYZipCodesDelBandshell()
        {
            // Set two seconds early, so a mail file written right after the request is not missed
            // through small clock or timestamp differences.
            DateTime inicio = DateTime.UtcNow.AddSeconds(-2);
            SgbReservacionTests.Sql(@"INSERT INTO dbo.""Persona"" (""ID"", ""Nombre"", ""CorreoElectronico"") VALUES (40001, 'Rosa', 'rosa40001@correo.com') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Usuario"" (""ID"", ""StatusID"", ""AdministradorReportesIntranet"", ""Login"", ""PersonaID"") VALUES (40001, 1, false, 'acceso40001', 40001) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Condado"" (""ID"", ""Zipcode"", ""Condado"") VALUES (40001, '40001', 'Condado 40001') ON CONFLICT DO NOTHING;");
            // The e-mail is sent in upper case and still finds the user, so the match ignores
            // case.
            Assert.Equal("acceso40001", (string)Get("ValidarEmailApp?correo=ROSA40001@correo.com")["Login"]);
            Assert.True((bool)Get("EnviarCorreoUsuario?correo=rosa40001@correo.com&idioma=es"));
            // The mail is read from a pickup folder named correo/new. It sits under ZALLADOR_RUN,
            // or under .run in the repository root when that variable is unset.
            string buzon = Path.Combine(Environment.GetEnvironmentVariable("ZALLADOR_RUN") ?? Path.Combine(Sitio.Raiz, ".run"), "correo", "new");
            // Only files written since the test began are read. "=3D" is the quoted-printable form
            // of "=", so the body is checked in its encoded form.
            Assert.Contains(new DirectoryInfo(buzon).GetFiles().Where(f => f.LastWriteTimeUtc >= inicio).Select(f => File.ReadAllText(f.FullName)),
                m => m.Contains("X-RcptTo: rosa40001@correo.com") && m.Contains("BACKSTAGE") && m.Contains("RecoveryPassword/Index?lang=3D"));

            // A zip code of a known county is registered; the registrations of the day (Eastern time) list it with its county.
            Assert.True((bool)Post("agregarZipCodeRegister", "zipcode", "{\"zipcode\":\"40001\",\"email\":\"zip40001@correo.com\"}"));
            // Zip 40999 has no county row, so the registration is refused.
            Assert.False((bool)Post("agregarZipCodeRegister", "zipcode", "{\"zipcode\":\"40999\",\"email\":\"zip40001@correo.com\"}"));
            // The day is taken as UTC minus four hours and formatted day-month-year, the format
            // the endpoint expects for its fecha parameter.
            var registro = Get("bandShellGetDetailed?fecha=" + DateTime.UtcNow.AddHours(-4).ToString("dd-MM-yyyy")).Single(z => (string)z["zipcode"] == "40001");
            Assert.Equal("Condado 40001|zip40001@correo.com", registro["County"] + "|" + registro["email"]);
        }

        [Fact]
        public void VentaYCodigoMultiple()
        {
            // Sale 8502 belongs to function 8501, so asking for it under function 8502 finds no
            // order.
            Assert.Equal("Orden no existe", (string)Get("AccesoOrden?orden=FF8502&Funcion=8502&cantidad=1")["mensaje"]);
            var venta = Get("AccesoOrden?orden=FF8502&Funcion=8501&cantidad=1");
            Assert.True((bool)venta["acceso"]);
            // The sale's only ticket, 8503, has no seat, so its row reads "S/N".
            Assert.Equal("S/N", (string)venta["fila"]);
            Assert.Equal("Pedro Gil", (string)venta["nombre"]);

            // An AM code has no tickets of its own. Access through it is recorded as a row in
            // CodigoAccesoMultipleAcceso for that code and function.
            Assert.True((bool)Get("AccesoOrden?orden=AM8501&Funcion=8501&cantidad=1")["acceso"]);
            Assert.Equal("1", SgbReservacionTests.Sql(@"SELECT count(*) FROM dbo.""CodigoAccesoMultipleAcceso"" WHERE ""CodigoAccesoMultipleID"" = 8501 AND ""FuncionID"" = 8501"));
            // No code 8599 exists, so the lookup is not valid.
            Assert.False((bool)Get("BusquedaClienteControlAcceso?orden=TM:%20AM8599&Funcion=8501")["valido"]);

            // Without cantidad the endpoint answers 400, with Code 2001 in the JSON body.
            var r = sitio.Http.GetAsync(sitio.Url + "/Montaje/ControlAcceso/AccesoOrden?orden=TR8501&Funcion=8501").Result;
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            Assert.Equal(2001, (int)JToken.Parse(r.Content.ReadAsStringAsync().Result)["Code"]);
        }
    }
}
