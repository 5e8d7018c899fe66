/*
 * Exercises the box-office operations over HTTP against the shared running site, checking the JSON
 * they return against rows that raw SQL puts in place. The constructor seeds a fixed Venezuelan
 * show with one closed sale and one open sale. Each test posts form fields or reads query strings
 * through two helpers that prefix the TaquillaWeb route. It then compares the answers with the
 * seeded amounts, or with the database read back through SQL. Tests that change state first delete
 * the rows they made on earlier runs, so their single-row and count checks still hold when run
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// The box office, Montaje/TaquillaWeb: a clerk opens the cash box, prints a test ticket, chooses the event, show and payment type,
    /// reads the summary of the sales since the last closing and of a closing, and asks for reprints
    /// (048_taquilla.sql), over rows inserted here: a show in Venezuela sold at the box office, a closing with one
    /// invoice paid in cash, and an open invoice of two tickets paid in cash, in dollar cash and by credit card,
    /// beside a returned ticket (Status 8); the amount of a sale's record, a country's payment types and Chile's events.
    /// </summary>
    [Collection("Sitio")]
    public class TaquillaTests
    {
        /// <summary>
        /// Shared fixture of the Sitio collection; it supplies the HTTP client and the base URL
        /// used by both helpers.
        /// </summary>
        readonly Sitio sitio;
        public TaquillaTests(Sitio sitio)
        {
            this.sitio = sitio;
            // xUnit builds a new instance for every test, so this seed runs before each one and ON
            // CONFLICT DO NOTHING makes the repeats harmless. The replica role turns off
            // foreign-key triggers, which lets rows point at ids such as category 1 or format 1
            // without checks. Invoice 9901 has one ticket of 100 tied to closing 9901. Invoice
            // 9902 has three tickets, one with status 8, none closed, paid with 150 cash, 200
            // credit and 50 cash carrying 5 USD. The final UPDATE gives ticket 9901 seat A7, and
            // format 9901 holds the $@EVENTO and $@ZONA layout used by the test print.
            SgbReservacionTests.Sql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Pais"" (""ID"", ""Nombre"", ""Moneda"", ""ISO"", ""PorDefecto"", ""MostrarDecimales"") VALUES (9901, 'Venezuela', 'Bolivar', 'VES', false, true) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TimeZone"" (""ID"", ""Nombre"", ""Tiempo"", ""PaisID"") VALUES ('VE9901', 'America/Caracas', '-04:00', 9901) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Evento"" (""ID"", ""StatusID"", ""Ano"", ""CategoriaID"", ""CensuraID"", ""GeneroID"", ""LastModified"", ""Nombre"", ""PrincipalElrodex"", ""Rating"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""esCancha"", ""esElroDex"", ""esTour"")
  VALUES (9901, 1, 2026, 1, 1, 1, now(), 'Concierto 9901', false, 0, true, true, false, false, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Funcion"" (""ID"", ""StatusID"", ""ProductoraID"", ""ComisionMaxima"", ""TimeZoneID"", ""DistribucionID"", ""EventoID"", ""Fecha"", ""FechaFinVentaDisponibilidad"", ""Gratuito"", ""LastModified"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""PorcentajeImpuestoMunicipal"", ""CantidadMaximaEntradas"", ""Numero"")
  VALUES (9901, 1, 1, 1, 'VE9901', 9901, 9901, '2030-03-01 20:00', '2030-03-01', false, now(), true, true, 0, 10, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FuncionCiudad"" (""ID"", ""FuncionID"", ""PaisID"", ""CiudadRecintoID"") VALUES (9901, 9901, 9901, 9901) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TipoEntrada"" (""ID"", ""StatusID"", ""EtapaID"", ""AjustarPrecioAutomatico"", ""CantidadCuponeras"", ""EsCortesia"", ""EsEspecial"", ""Estandard"", ""ExcentoIVA"", ""FechaInicioVenta"", ""FormatoBoletoID"", ""ImprimirPorFiscal"", ""Nombre"", ""Precio"", ""PrecioDolares"", ""VentaCuponera"", ""VentaPorCanales"", ""VentaPorTaquilla"")
  VALUES (9901, 1, 1, false, 0, false, false, true, false, '2026-01-01', 9901, false, 'General', 100, 10, false, true, true),
         (9902, 1, 1, false, 0, false, false, true, false, '2026-01-01', 1, false, 'VIP', 300, 30, false, true, true) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TipoPago"" (""ID"", ""StatusID"", ""Nombre"") VALUES (9901, 1, 'Efectivo'), (9902, 1, 'Crédito') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TipoPagoPais"" (""TipoPagoID"", ""PaisID"") VALUES (9901, 9901), (9902, 9901) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Persona"" (""ID"", ""Nombre"", ""Apellido"") VALUES (9902, 'Ana', 'Rojas') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Usuario"" (""ID"", ""StatusID"", ""AdministradorReportesIntranet"", ""Login"", ""PersonaID"") VALUES (9901, 1, false, 'taquilla9901', NULL), (9902, 1, false, 'taquilla9902', 9902) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Apertura"" (""ID"", ""Fecha"", ""MontoEfectivo"", ""UsuarioID"", ""PaisID"") VALUES (9901, '2026-02-01 09:00', 50, 9901, 9901) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Cierre"" (""ID"", ""AperturaID"", ""StatusID"", ""UsuarioID"", ""CantidadTickets"", ""Fecha"", ""MontoTotal"") VALUES (9901, 9901, 1, 9901, 1, '2026-02-01 18:00', 100) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Factura"" (""ID"", ""UsuarioID"", ""AplicaUSD"", ""Impresa"", ""MontoIGTFComision"", ""MontoIGTFTickets"", ""MontoIGTFTotalFactura"", ""MontoIVATotal"", ""MontoImpuestoMunicipal"", ""MontoTotal"", ""MontoTotalUSD"")
  VALUES (9901, 9901, false, true, 0, 0, 0, 0, 0, 100, 0), (9902, 9901, false, true, 0, 0, 0, 0, 0, 400, 0) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FacturaFuncion"" (""ID"", ""Fecha"", ""Monto"", ""EsCortesia"", ""FuncionID"", ""StatusID"", ""FacturaID"", ""Localizador"")
  VALUES (9901, '2026-02-01 10:00', 100, false, 9901, 4, 9901, 'LOC9901'), (9902, '2026-02-02 10:00', 400, false, 9901, 4, 9902, NULL) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Ticket"" (""ID"", ""FacturaFuncionID"", ""StatusID"", ""Acceso"", ""CantidadAccesos"", ""Comision"", ""ComisionIVA"", ""Correlativo"", ""FechaVenta"", ""MaximaCantidadAccesos"", ""MontoIVA"", ""MontoImpuestoMunicipal"", ""Precio"", ""TipoEntradaID"", ""CierreID"")
  VALUES (9901, 9901, 4, false, 0, 0, 0, 1, '2026-02-01 10:00', 1, 0, 0, 100, 9901, 9901),
         (9902, 9902, 4, false, 0, 0, 0, 2, '2026-02-02 10:00', 1, 0, 0, 100, 9901, NULL),
         (9903, 9902, 4, false, 0, 0, 0, 3, '2026-02-02 10:00', 1, 0, 0, 300, 9902, NULL),
         (9904, 9902, 8, false, 0, 0, 0, 4, '2026-02-02 10:00', 1, 0, 0, 300, 9902, NULL) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Pago"" (""ID"", ""Monto"", ""Fecha"", ""EsAnticipo"", ""TipoPagoID"", ""MontoUSD"")
  VALUES (9901, 100, '2026-02-01 10:00', false, 9901, NULL), (9902, 150, '2026-02-02 10:00', false, 9901, NULL),
         (9903, 200, '2026-02-02 10:00', false, 9902, NULL), (9904, 50, '2026-02-02 10:00', false, 9901, 5) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FacturaPago"" (""FacturaID"", ""PagoID"") VALUES (9901, 9901), (9902, 9902), (9902, 9903), (9902, 9904) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Recinto"" (""ID"", ""Nombre"", ""NumeroSalas"", ""StatusID"") VALUES (9901, 'Teatro 9901', 1, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Sala"" (""ID"", ""StatusID"", ""RecintoID"", ""Capacidad"") VALUES (9901, 1, 9901, 10) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Distribucion"" (""ID"", ""StatusID"", ""ConMapaHTML"", ""IsListBestSeat"", ""IsMap"", ""LastModified"", ""SalaID"", ""MapaWebID"") VALUES (9901, 1, false, false, false, now(), 9901, 77) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""CiudadRecinto"" (""ID"", ""Ciudad"", ""PaisID"", ""ContieneImagen"", ""PorDefecto"") VALUES (9901, 'Caracas', 9901, false, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Zona"" (""ID"", ""StatusID"", ""DistribucionID"", ""Nombre"", ""Orden"", ""Peso"") VALUES (9901, 1, 9901, 'Platea', 1, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Seccion"" (""ID"", ""StatusID"", ""Capacidad"", ""LastModified"", ""Nombre"", ""Peso"", ""ZonaID"", ""MostrarInvertido"") VALUES (9901, 1, 10, now(), 'Centro', 1, 9901, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Puesto"" (""ID"", ""Fila"", ""Numero"", ""Peso"", ""Color"", ""SeccionID"", ""StatusID"", ""Ponderacion"", ""Numeracion"") VALUES (9901, 'A', '7', 1, 'FF0000', 9901, 1, 1, 1) ON CONFLICT DO NOTHING;
UPDATE dbo.""Ticket"" SET ""PuestoID"" = 9901 WHERE ""ID"" = 9901;
INSERT INTO dbo.""FormatoBoleto"" (""ID"", ""Nombre"", ""Boca"") VALUES (9901, 'Boca 9901', '<STX>$@EVENTO<CR>$@ZONA<CR>') ON CONFLICT DO NOTHING;");
        }

        /// <summary>
        /// Builds form fields from campos read as name, value, name, value.
        /// ("UsuarioID","9901","PaisID","9901") gives two fields, and with an odd count the last
        /// name is dropped because Range stops at Length / 2. The raw response is returned so
        /// callers can check the status before parsing.
        /// </summary>
        HttpResponseMessage Post(string operacion, params string[] campos)
        {
            var form = new FormUrlEncodedContent(Enumerable.Range(0, campos.Length / 2).Select(i => new KeyValuePair<string, string>(campos[2 * i], campos[2 * i + 1])));
            // Blocking on .Result keeps each test synchronous.
            return sitio.Http.PostAsync(sitio.Url + "/Montaje/TaquillaWeb/" + operacion, form).Result;
        }

        /// <summary>
        /// GetStringAsync throws on a non-success status, so error statuses are checked through
        /// Post instead.
        /// </summary>
        string Get(string operacion) => sitio.Http.GetStringAsync(sitio.Url + "/Montaje/TaquillaWeb/" + operacion).Result;

        [Fact]
        public void ResumenDeVentaYCierre()
        {
            // Sales of clerk 9901 in Venezuela since the last closing.
            var r = Post("ResumenDeVenta", "UsuarioID", "9901", "PaisID", "9901");
            string json = r.Content.ReadAsStringAsync().Result;
            // Passing the body as the failure message makes a server error show its text.
            Assert.True(r.StatusCode == HttpStatusCode.OK, json);
            // Only the open invoice: not the closed one, nor the returned ticket.
            var venta = (JObject)Assert.Single(JArray.Parse(json));
            // Two tickets at 100 + 300 = 400; ticket 9904 with status 8 is not counted.
            Assert.Equal(9902, (int)venta["FacturaId"]);
            Assert.Equal(2, (int)venta["Cantidad"]);
            Assert.Equal(400m, (decimal)venta["Total"]);
            // Names of the counted tickets' types, joined by a comma and a space in this order.
            Assert.Equal("General, VIP", (string)venta["TipoEntradaNombre"]);
            Assert.Equal("Concierto 9901", (string)venta["Evento"]);
            Assert.Equal("9902", (string)venta["Orden"]);   // no locator: the invoice number
            // Payments are split by type: 150 from payment 9902 in Efectivo, 5 from payment 9904's
            // MontoUSD and 200 from payment 9903 in Crédito. Payment 9904's local 50 is not added
            // to Efectivo.
            Assert.Equal(150m, (decimal)venta["Efectivo"]);
            Assert.Equal(5m, (decimal)venta["EfectivoUsd"]);
            Assert.Equal(200m, (decimal)venta["Credito"]);
            // No debit payment was seeded, so the field comes back as zero.
            Assert.Equal(0m, (decimal)venta["Debito"]);

            // The same summary, limited to the sales of closing 9901, which holds only invoice
            // 9901 through ticket 9901's CierreID.
            r = Post("ResumenDeVentaCierre", "UsuarioID", "9901", "PaisID", "9901", "CierreID", "9901");
            json = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, json);
            var cerrada = (JObject)Assert.Single(JArray.Parse(json));
            Assert.Equal(9901, (int)cerrada["FacturaId"]);
            // This invoice has a locator, so Orden shows it instead of the invoice number.
            Assert.Equal("LOC9901", (string)cerrada["Orden"]);
            Assert.Equal(100m, (decimal)cerrada["Efectivo"]);

            // Closing history of the clerk: the one seeded closing, whose MontoTotal of 100 comes
            // back as MontoCaja.
            var cierre = (JObject)Assert.Single(JArray.Parse(Get("HistorialCierre?usuarioID=9901&pais=9901")));
            Assert.Equal(9901, (int)cierre["ID"]);
            Assert.Equal(1, (int)cierre["CantidadTickets"]);
            Assert.Equal(100m, (decimal)cierre["MontoCaja"]);
        }

        [Fact]
        public void AperturaDeCaja()
        {
            // Closings are deleted before openings because closings point at them; this gives
            // clerk 9902 a clean start on every run.
            SgbReservacionTests.Sql(@"DELETE FROM dbo.""Cierre"" WHERE ""UsuarioID"" = 9902; DELETE FROM dbo.""Apertura"" WHERE ""UsuarioID"" = 9902;");
            Assert.Equal("true", Get("RealizarApertura?usuarioID=9902&pais=9901"));   // never opened

            // The opening goes as JSON in one form field, and the answer is the saved row with its
            // new ID.
            var r = Post("EjecutarApertura", "apertura", "{\"UsuarioID\":9902,\"MontoEfectivo\":75}", "pais", "9901");
            var apertura = JObject.Parse(r.Content.ReadAsStringAsync().Result);
            int id = (int)apertura["ID"];
            Assert.True(id > 0);
            // Reads the row back, with the amount cast to integer and the country taken from the
            // pais field, so the result is 75|9901.
            Assert.Equal("75|9901", SgbReservacionTests.Sql(@"SELECT ""MontoEfectivo""::integer || '|' || ""PaisID"" FROM dbo.""Apertura"" WHERE ""ID"" = " + id));
            // ConsultarApertura returns this new opening as the clerk's current one.
            Assert.Equal(id, (int)JObject.Parse(Get("ConsultarApertura?usuarioID=9902&pais=9901"))["ID"]);

            // Open and not closed: no new opening until a closing of it.
            Assert.Equal("false", Get("RealizarApertura?usuarioID=9902&pais=9901"));
            // A closing that points at the new opening lets the clerk open again; the table
            // generates its ID.
            SgbReservacionTests.Sql(@"INSERT INTO dbo.""Cierre"" (""AperturaID"", ""StatusID"", ""UsuarioID"", ""CantidadTickets"", ""Fecha"", ""MontoTotal"") VALUES (" + id + ", 1, 9902, 0, now(), 0);");
            Assert.Equal("true", Get("RealizarApertura?usuarioID=9902&pais=9901"));
        }

        [Fact]
        public void EventosYFuncionesDeTaquilla()
        {
            // The list may hold other events, so the check picks the one with ID 9901 and requires
            // it once.
            var evento = (JObject)Assert.Single(JArray.Parse(Get("EventosTaquillaPorPais?usuarioID=9901&pais=9901")), e => (int)e["ID"] == 9901);
            Assert.Equal("Concierto 9901", (string)evento["Nombre"]);
            // The show's only FuncionCiudad row is for country 9901, so asking for 9701 leaves the
            // event out.
            Assert.DoesNotContain(JArray.Parse(Get("EventosTaquillaPorPais?usuarioID=9901&pais=9701")), e => (int)e["ID"] == 9901);   // not held there

            // Shows of the event for this clerk and country; show 9901 is the only one seeded.
            var funcion = (JObject)Assert.Single(JArray.Parse(Get("FuncionesNueva?eventoID=9901&usuarioID=9901&PaisID=9901")));
            Assert.Equal(9901, (int)funcion["ID"]);
            // City, venue and map come from FuncionCiudad to CiudadRecinto and from Distribucion
            // to Sala to Recinto; the currency code comes from the country.
            Assert.Equal("Caracas", (string)funcion["CiudadNombre"]);
            Assert.Equal("Teatro 9901", (string)funcion["RecintoNombre"]);
            Assert.Equal(77, (int)funcion["distribucion"]["MapaWebID"]);
            Assert.Equal("VES", (string)funcion["configuration"]["ISO"]);
            // With ten seats in the hall and section and few tickets sold, the show is not sold
            // out.
            Assert.False((bool)funcion["Agotado"]);

            // The payment types of the show's country, for the sale.
            Assert.Equal(new[] { "Crédito", "Efectivo" }, JArray.Parse(Get("ObtenerTiposPagosPorFuncion?FuncionID=9901")).Select(t => (string)t["Nombre"]).OrderBy(n => n));
        }

        [Fact]
        public void TotalDelRegistroTiposDePagoYEventosDeChile()
        {
            // Seeds Chile as country 40101: one event with two shows, an active and an inactive
            // payment type, and a sale record of 250.5. The shows point at distribution 1 and city
            // 1, which is accepted because foreign-key triggers are off.
            SgbReservacionTests.Sql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Pais"" (""ID"", ""Nombre"", ""Moneda"", ""ISO"", ""PorDefecto"", ""MostrarDecimales"") VALUES (40101, 'Chile', 'Peso', 'CLP', false, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Evento"" (""ID"", ""StatusID"", ""Ano"", ""CategoriaID"", ""CensuraID"", ""GeneroID"", ""LastModified"", ""Nombre"", ""PrincipalElrodex"", ""Rating"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""esCancha"", ""esElroDex"", ""esTour"")
  VALUES (40101, 1, 2026, 1, 1, 1, now(), 'Festival 40101', false, 0, true, true, false, false, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Funcion"" (""ID"", ""StatusID"", ""ProductoraID"", ""ComisionMaxima"", ""DistribucionID"", ""EventoID"", ""Fecha"", ""FechaFinVentaDisponibilidad"", ""Gratuito"", ""LastModified"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""PorcentajeImpuestoMunicipal"", ""CantidadMaximaEntradas"", ""Numero"")
  VALUES (40101, 1, 1, 1, 1, 40101, '2030-03-01 20:00', '2030-03-01', false, now(), true, true, 0, 10, 1), (40102, 1, 1, 1, 1, 40101, '2030-03-02 20:00', '2030-03-02', false, now(), true, true, 0, 10, 2) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FuncionCiudad"" (""ID"", ""FuncionID"", ""PaisID"", ""CiudadRecintoID"") VALUES (40101, 40101, 40101, 1), (40102, 40102, 40101, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Usuario"" (""ID"", ""StatusID"", ""AdministradorReportesIntranet"", ""Login"") VALUES (40101, 1, false, 'taquilla40101') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TipoPago"" (""ID"", ""StatusID"", ""Nombre"", ""NombreEspanol"") VALUES (40101, 1, 'Cash', 'Efectivo'), (40102, 2, 'Check', 'Cheque') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TipoPagoPais"" (""TipoPagoID"", ""PaisID"") VALUES (40101, 40101), (40102, 40101) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""DetalleRegistro"" (""ID"", ""Aprobado"", ""FuncionID"", ""CantidadTickets"", ""Fecha"", ""Monto"", ""Email"", ""CanalID"", ""MontoDonacion"", ""MontoTickets"", ""MontoDescuentoPromoCode"")
  VALUES (40101, false, 40101, 2, now(), 250.5, 'caja40101@correo.com', 1, 0, 250.5, 0) ON CONFLICT DO NOTHING;");
            // The invariant culture makes the decimal point parse the same way on every machine.
            Assert.Equal(250.5m, decimal.Parse(Get("VerificarTotalEfectivo?detalleRegistro=40101"), System.Globalization.CultureInfo.InvariantCulture));
            // Only the country's active payment types.
            Assert.Equal("Efectivo", (string)JArray.Parse(Get("ObtenerTiposPagos?PaisID=40101")).Single()["NombreEspanol"]);
            // The clerk's events sold at the box office in Chile, once for its two shows.
            Assert.Equal("Festival 40101", (string)JArray.Parse(Get("EventosChile?usuarioID=40101")).Single(e => (int)e["ID"] == 40101)["Nombre"]);
        }

        [Fact]
        public void SolicitudYReimpresion()
        {
            // Clears earlier reprints and requests for both invoices, children before parents, so
            // the single-item checks below still hold on a rerun.
            SgbReservacionTests.Sql(@"DELETE FROM dbo.""TicketReimpreso"" WHERE ""TicketID"" IN (9901, 9902); DELETE FROM dbo.""Reimpresion"" WHERE ""FacturaID"" IN (9901, 9902);
DELETE FROM dbo.""TicketSolicitudReimpreso"" WHERE ""TicketID"" IN (9901, 9902); DELETE FROM dbo.""ReimpresionSolicitud"" WHERE ""FacturaID"" IN (9901, 9902);");
            // The clerk asks to reprint a ticket of each sale; the first request is authorized, the second refused.
            foreach (var venta in new[] { "9901", "9902" })
                Assert.Equal("true", Post("SolicitarReimpresionTickets", "reimpresion",
                    "{\"FacturaID\":" + venta + ",\"UsuarioID\":9901,\"Observacion\":\"Atasco\",\"Fecha\":\"2026-02-03T10:00:00\",\"Tickets\":[{\"ID\":" + venta + "}]}").Content.ReadAsStringAsync().Result);
            // The output has one request ID per line, ordered by invoice, so index 0 belongs to
            // 9901 and index 1 to 9902.
            string[] solicitudes = SgbReservacionTests.Sql(@"SELECT ""ID"" FROM dbo.""ReimpresionSolicitud"" WHERE ""FacturaID"" IN (9901, 9902) ORDER BY ""FacturaID""").Split('\n');
            // The first request gets status 16 with user 9902 as the authorizer and the second
            // gets 20; only the first later shows up as a reprint.
            Assert.Equal("true", Post("CambiarEstatusSolicitudReimpresion", "reimpresion",
                "{\"ID\":" + solicitudes[0] + ",\"AutorizadoUsuarioID\":9902,\"StatusID\":16,\"Tickets\":[{\"ID\":9901}]}").Content.ReadAsStringAsync().Result);
            Assert.Equal("true", Post("CambiarEstatusSolicitudReimpresion", "reimpresion",
                "{\"ID\":" + solicitudes[1] + ",\"AutorizadoUsuarioID\":9902,\"StatusID\":20,\"Tickets\":[{\"ID\":9902}]}").Content.ReadAsStringAsync().Result);

            // Reprints for clerk 9901 in Venezuela: only invoice 9901's, with its payment and the
            // seat, zone and section of ticket 9901 set by the seed's UPDATE.
            var reimpresion = (JObject)Assert.Single(JArray.Parse(Get("ReimpresionPorUsuarioID?usuarioID=9901&pais=9901")));
            Assert.Equal(9901, (int)reimpresion["FacturaID"]);
            Assert.Equal(9901, (int)reimpresion["PagoID"]);
            var boleto = (JObject)Assert.Single(reimpresion["Tickets"]);
            Assert.Equal("9901|A|7|Platea|Centro", (string)boleto["TicketID"] + "|" + (string)boleto["PuestoFila"] + "|" + (string)boleto["PuestoNumero"] + "|"
                + (string)boleto["DatosAuxiliares"]["ZonaNombre"] + "|" + (string)boleto["DatosAuxiliares"]["SeccionNombre"]);
            // Without a country, the same single reprint is found.
            Assert.Single(JArray.Parse(Get("ReimpresionPorUsuarioID?usuarioID=9901")));
            Assert.Empty(JArray.Parse(Get("ReimpresionPorUsuarioID?usuarioID=9902")));   // assigned to the clerk who asked

            // A pending reprint keeps the clerk from closing the cash box, naming who authorized it.
            Assert.StartsWith("- Reimpresion | Ana Rojas |", JToken.Parse(Get("PuedeCerrarCaja?usuarioID=9901")).ToString());
            // Clerk 9902, who authorized but did not ask, has nothing pending, which comes back as
            // an empty JSON string.
            Assert.Equal("", JToken.Parse(Get("PuedeCerrarCaja?usuarioID=9902")).ToString());
        }

        [Fact]
        public void ImprimirTicketDePrueba()
        {
            // Port of the local blob service; the environment can override it.
            string puerto = Environment.GetEnvironmentVariable("ZALLADOR_BLOB_PORT") ?? "10000";
            // Connects to the development account of a blob storage service on the local machine
            // at that port.
            var cuenta = CloudStorageAccount.Parse("DefaultEndpointsProtocol=http;AccountName=devstoreaccount1;AccountKey=Eby8vdM02xNOcqFlqUwJPLlmEtlCDXJ1OUzFT50uSRZ6IFsuFq2UVErCz4I6tq/K1SZFPTOtr/KBHBeksoGMGw==;BlobEndpoint=http://127.0.0.1:" + puerto + "/devstoreaccount1;");
            var etickets = cuenta.CreateCloudBlobClient().GetContainerReference("etickets");
            // Blobs under the prefix 0- whose names end in _9901.txt; it is a function so the list
            // is read fresh before and after the print.
            Func<CloudBlockBlob[]> archivos = () => etickets.ListBlobs("0-", true).OfType<CloudBlockBlob>().Where(b => b.Name.EndsWith("_9901.txt")).ToArray();
            // Deleting earlier files lets the single-file check below hold on a rerun.
            foreach (var viejo in archivos()) viejo.Delete();

            // A test print (invoice 0) of the General ticket type's layout goes to the printer's file.
            var r = Post("ImprimirTicketPrueba", "impresora", "Boca1",
                "boleto", "{\"TicketID\":0,\"TipoentradaID\":9901,\"DatosAuxiliares\":{\"EventoNombre\":\"Concierto 9901\",\"ZonaNombre\":\"Platea\"}}",
                "factura", "{\"ID\":0,\"UsuarioID\":9901,\"CanjeFecha\":\"2026-02-01T10:00:00\"}");
            Assert.Equal("true", r.Content.ReadAsStringAsync().Result);
            // Exactly one file must appear; it is read as text.
            string texto = Assert.Single(archivos()).DownloadText();
            Assert.Contains("TICKET DE PRUEBA", texto);
            // Format 9901's layout is filled in: <STX> becomes character 2, $@EVENTO becomes the
            // event name in upper case, $@ZONA becomes the zone, and <CR> adds nothing between
            // them.
            Assert.Contains("\u0002CONCIERTO 9901Platea", texto);
        }

        [Fact]
        public void CierreSinIdentificador()
        {
            // The request leaves out the CierreID field, so the operation refuses it.
            var r = Post("ResumenDeVentaCierre", "UsuarioID", "9901", "PaisID", "9901");
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            var error = JObject.Parse(r.Content.ReadAsStringAsync().Result);
            // The error is code 2001, with the missing field's name in parentheses in the message.
            Assert.Equal(2001, (int)error["Code"]);
            Assert.Contains("(CierreID)", (string)error["Message"]);
        }
    }
}
