/*
 * Checks the reports of Montaje/Reporte and the price legend of Montaje/Disponibilidad against
 * fixed sales rows the constructor seeds straight into the database. xUnit creates a new instance
 * per test, so the seeding runs before each one; the fixed IDs with ON CONFLICT DO NOTHING make
 * every run after the first a no-op, so all tests read the same rows. Reporte posts url-encoded
 * filter fields and returns the array answer, and each test traces the seeded tickets, invoices
 * and video sales through the totals it expects.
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
    /// The reports of Montaje/Reporte and the seat-map legend of Montaje/Disponibilidad, which the
    /// database computes (030_reportes.sql), over rows inserted here: a show in Chile (CLP) with two
    /// ticket types and their seats, sold by a channel and by a box-office clerk (once in dollars),
    /// and a video sold on the platform and by a third party.
    /// </summary>
    [Collection("Sitio")]
    public class ReportesTests
    {
        /// <summary>
        /// The shared fixture with the HTTP client and the base URL.
        /// </summary>
        readonly Sitio sitio;
        public ReportesTests(Sitio sitio)
        {
            this.sitio = sitio;
            // Replica role turns off triggers, foreign-key checks among them, so rows may point at
            // IDs such as EventoID 1 or SeccionID 1 without the seeding creating their parents.
            // Invoice 9701 is the web channel's, 9702 the box-office clerk's, 9703 the clerk's
            // dollar sale; ticket 9705 is dated at the midnight after the reports' Hasta and 9706
            // has StatusID 8, so both drop out of the sales reports.
            SgbReservacionTests.Sql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Pais"" (""ID"", ""Nombre"", ""Moneda"", ""ISO"", ""PorDefecto"", ""MostrarDecimales"") VALUES (9701, 'Chile', 'Peso', 'CLP', false, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Funcion"" (""ID"", ""StatusID"", ""ProductoraID"", ""ComisionMaxima"", ""DistribucionID"", ""EventoID"", ""Fecha"", ""FechaFinVentaDisponibilidad"", ""Gratuito"", ""LastModified"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""PorcentajeImpuestoMunicipal"", ""CantidadMaximaEntradas"", ""Numero"")
  VALUES (9701, 1, 1, 1, 1, 1, '2026-03-01', '2026-03-01', false, now(), true, true, 0, 10, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FuncionCiudad"" (""ID"", ""FuncionID"", ""PaisID"", ""CiudadRecintoID"") VALUES (9701, 9701, 9701, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Disponibilidad"" (""ID"", ""CantidadDisponible"", ""CantidadAsignada"", ""InicioFechaVenta"", ""FinFechaVenta"", ""SeccionID"", ""FuncionID"", ""CantidadParaDescuento"")
  VALUES (9701, 5, 9, '2026-01-01', '2026-03-01', 1, 9701, 0) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Etapa"" (""ID"", ""InicioFechaVenta"", ""FinFechaVenta"", ""Nombre"", ""CantidadMaxima"", ""Numeracion"", ""DisponibilidadID"", ""Hereda"")
  VALUES (9701, '2026-01-01', '2026-03-01', 'General', 9, 1, 9701, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TipoEntrada"" (""ID"", ""StatusID"", ""EtapaID"", ""AjustarPrecioAutomatico"", ""CantidadCuponeras"", ""EsCortesia"", ""EsEspecial"", ""Estandard"", ""ExcentoIVA"", ""FechaInicioVenta"", ""FormatoBoletoID"", ""ImprimirPorFiscal"", ""Nombre"", ""Precio"", ""PrecioDolares"", ""VentaCuponera"", ""VentaPorCanales"", ""VentaPorTaquilla"")
  VALUES (9701, 1, 9701, false, 0, false, false, true, false, '2026-01-01', 1, false, 'General', 15000, 20, false, true, true),
         (9702, 1, 9701, false, 0, false, false, true, false, '2026-01-01', 1, false, 'Platea', 25000, 30, false, true, true) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Puesto"" (""ID"", ""Fila"", ""Numero"", ""Peso"", ""Color"", ""SeccionID"", ""StatusID"", ""Ponderacion"", ""Numeracion"")
  VALUES (9701, 'B', '1', 1, 'FF0000', 1, 1, 1, 1), (9702, 'B', '2', 1, 'FF0000', 1, 1, 1, 2), (9703, 'C', '1', 1, '0000FF', 1, 1, 1, 3) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TipoEntradaPorPuesto"" (""PuestoID"", ""TipoentradaID"") VALUES (9701, 9701), (9702, 9701), (9703, 9702) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Canal"" (""ID"", ""StatusID"", ""Ente"") VALUES (9701, 1, 'Web 9701') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Usuario"" (""ID"", ""StatusID"", ""AdministradorReportesIntranet"", ""Login"") VALUES (9701, 1, false, 'taquilla9701') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Factura"" (""ID"", ""CanalID"", ""UsuarioID"", ""AplicaUSD"", ""Impresa"", ""MontoIGTFComision"", ""MontoIGTFTickets"", ""MontoIGTFTotalFactura"", ""MontoIVATotal"", ""MontoImpuestoMunicipal"", ""MontoTotal"", ""MontoTotalUSD"")
  VALUES (9701, 9701, NULL, false, false, 0, 0, 0, 0, 0, 55000, 0), (9702, NULL, 9701, false, false, 0, 0, 0, 0, 0, 15000, 0),
         (9703, NULL, 9701, true, false, 0, 0, 0, 0, 0, 0, 30) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FacturaFuncion"" (""ID"", ""Fecha"", ""Monto"", ""EsCortesia"", ""FuncionID"", ""StatusID"", ""FacturaID"")
  VALUES (9701, '2026-02-10', 55000, false, 9701, 4, 9701), (9702, '2026-02-11', 15000, false, 9701, 4, 9702), (9703, '2026-02-11', 30, false, 9701, 4, 9703) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Ticket"" (""ID"", ""FacturaFuncionID"", ""StatusID"", ""Acceso"", ""CantidadAccesos"", ""Comision"", ""ComisionIVA"", ""Correlativo"", ""FechaVenta"", ""MaximaCantidadAccesos"", ""MontoIVA"", ""MontoImpuestoMunicipal"", ""Precio"", ""TipoEntradaID"")
  VALUES (9701, 9701, 4, false, 0, 0, 0, 1, '2026-02-10 12:00', 1, 0, 0, 15000, 9701),
         (9702, 9701, 4, false, 0, 0, 0, 2, '2026-02-10 12:00', 1, 0, 0, 25000, 9702),
         (9703, 9702, 4, false, 0, 0, 0, 3, '2026-02-11 12:00', 1, 0, 0, 15000, 9701),
         (9704, 9703, 4, false, 0, 0, 0, 4, '2026-02-11 13:00', 1, 0, 0, 25000, 9702),
         (9705, 9701, 4, false, 0, 0, 0, 5, '2026-02-16 00:00', 1, 0, 0, 15000, 9701),
         (9706, 9702, 8, false, 0, 0, 0, 6, '2026-02-11 12:00', 1, 0, 0, 15000, 9701) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""VideoTitle"" (""ID"", ""Free"", ""catalogoImage"", ""loginVideoID"", ""oneTimePurchase"", ""playerImage"", ""releaseDate"", ""rentalPrice"", ""videoSubtitle"", ""videotitle"")
  VALUES (9701, false, false, 1, true, false, '2026-01-01', false, false, 'Concierto 9701') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""VentasPlay"" (""ID"", ""VideoID"", ""Fecha"", ""Orden"", ""Cliente"", ""Email"", ""AccesoID"", ""Acceso"", ""CantidadAccesos"", ""Precio"", ""Descuento"", ""PromoCode"", ""TipoPago"", ""Confirmacion"", ""RefPago"", ""Pais"", ""ISO"")
  VALUES (9701, 9701, '2026-02-10 10:00', 501, 'Ana', 'ana@x.cl', 1, 'Entrada', 2, 5000, 1000, 'PROMO', 'Tarjeta', 'C1', 'R1', 'Chile', 'CLP'),
         (9702, 9701, '2026-02-11 10:00', 502, 'Luis', 'luis@x.com', 2, 'Entrada VIP', 1, 10, 0, NULL, 'PayPal', 'C2', 'R2', 'USA', 'USD'),
         (9703, 9701, '2026-02-11 11:00', 503, 'Eva', 'eva@x.cl', 1, 'Entrada', 1, 5000, 0, NULL, 'PayPal', 'C3', 'R3', 'Chile', 'CLP'),
         (9704, 9701, '2026-03-11 11:00', 504, 'Otro', 'o@x.cl', 1, 'Entrada', 9, 5000, 0, NULL, 'Tarjeta', 'C4', 'R4', 'Chile', 'CLP') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""VentasTercero"" (""ID"", ""VideoID"", ""Fecha"", ""Nombre"", ""Cantidad"") VALUES (9701, 9701, '2026-02-10', 'Ticketera', 3), (9702, 9701, '2026-02-12', 'Ticketera', 2) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Visualizacion"" (""ID"", ""StatusID"", ""VideoID"", ""Fecha"", ""VentasTerceroID"")
  VALUES (9701, 1, 9701, '2026-02-10', 9701), (9702, 1, 9701, '2026-02-10', 9701), (9703, 1, 9701, '2026-02-12', 9702), (9704, 1, 9701, '2026-02-12', NULL) ON CONFLICT DO NOTHING;");
        }

        /// <summary>
        /// Pairs the arguments as name then value into form fields; a trailing odd argument is
        /// dropped by the integer division, and a non-200 answer fails the test with its status and
        /// body.
        /// </summary>
        JArray Reporte(string operacion, params string[] campos)
        {
            var form = new FormUrlEncodedContent(Enumerable.Range(0, campos.Length / 2).Select(i => new KeyValuePair<string, string>(campos[2 * i], campos[2 * i + 1])));
            HttpResponseMessage r = sitio.Http.PostAsync(sitio.Url + "/Montaje/Reporte/" + operacion, form).Result;
            string json = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, operacion + ": " + (int)r.StatusCode + " " + json);
            return JArray.Parse(json);
        }

        [Fact]
        public void VentasPorCanalYPorTaquillero()
        {
            // Tickets sold from Feb 1 to Feb 15 inclusive: not the one of Feb 16, nor the reserved one.
            var canales = Reporte("VentasPorCanal", "FuncionID", "[9701]", "Desde", "2026-02-01", "Hasta", "2026-02-15");
            // The answer groups channels by the invoice currency's ISO code; the CLP group holds
            // the peso sales.
            var clp = (JArray)canales.Single(c => (string)c["ISO"] == "CLP")["Canales"];
            var web = clp.Single(c => (string)c["Canal"] == "Web 9701");
            // Invoice 9701's two tickets inside the window: 15000 + 25000 = 40000; its third
            // ticket, 9705, falls outside.
            Assert.Equal(2, (int)web["CantidadTicket"]);
            Assert.Equal(40000m, (decimal)web["monto"]);
            // Box-office sales have no channel, so their row's Canal is JSON null; 15000 is ticket
            // 9703 alone, the reserved 9706 on the same invoice being left out.
            var taquilla = clp.Single(c => c["Canal"].Type == JTokenType.Null);
            Assert.Equal(15000m, (decimal)taquilla["monto"]);
            // Invoice 9703 has AplicaUSD set, so its sale lands in a USD group instead of the CLP
            // one.
            var usd = (JArray)canales.Single(c => (string)c["ISO"] == "USD")["Canales"];
            Assert.Equal(30m, (decimal)usd.Single()["monto"]);   // the dollar invoice: the Platea's PrecioDolares

            var taquilleros = Reporte("VentasPorTaquillero", "FuncionID", "[9701]", "Desde", "2026-02-01", "Hasta", "2026-02-15");
            // The one clerk, login taquilla9701, sold in both currencies, and the answer puts each
            // currency in its own numbered pair of fields.
            var t = (JObject)taquilleros.Single();
            Assert.Equal("taquilla9701", (string)t["taquillero"]);
            // Tickets 9703 in pesos and 9704 in dollars; the reserved ticket is not counted.
            Assert.Equal(2, (int)t["cantidadTicket"]);
            // Monto1 and ISO1 carry the peso total and monto2 the dollar total, with the field
            // names cased as the service returns them.
            Assert.Equal(15000m, (decimal)t["Monto1"]);
            Assert.Equal("CLP", (string)t["ISO1"]);
            Assert.Equal(30m, (decimal)t["monto2"]);
        }

        [Fact]
        public void VentasDeUnVideo()
        {
            // The same window for every video report; the sale with order 504 is dated after Hasta
            // and must never count, although it has 9 accesses.
            string[] filtro = { "videoID", "9701", "Desde", "2026-02-01", "Hasta", "2026-02-15" };
            var accesos = Reporte("StreamingObtenerPorAcceso", filtro);
            var entrada = accesos.Single(a => (string)a["Nombre"] == "Entrada");
            // Cantidad sums CantidadAccesos over the in-window "Entrada" sales: 2 for order 501
            // plus 1 for order 503.
            Assert.Equal(3, (int)entrada["Cantidad"]);
            Assert.Equal(14000m, (decimal)entrada["MontoTotal"]);   // 3 x 5000 less a discount of 1000
            // The VIP sale is the only USD one, so each access type keeps its sales' currency.
            Assert.Equal("USD", (string)accesos.Single(a => (string)a["Nombre"] == "Entrada VIP")["Iso"]);

            var tercero = (JObject)Reporte("StreamingObtenerPorAccesoTercero", filtro).Single();
            Assert.Equal("Ticketera", (string)tercero["Nombre"]);
            // Accesos sums the third party's Cantidad, 3 + 2; Vistas counts the views tied to its
            // sales, two for 9701 and one for 9702, leaving out the view with no VentasTerceroID.
            Assert.Equal(5, (int)tercero["Accesos"]);
            Assert.Equal(3, (int)tercero["Vistas"]);

            var porIso = Reporte("StreamingObtenerVentasPorIsoMetodoPago", filtro);
            var clp = porIso.Single(i => (string)i["Iso"] == "CLP");
            // CLP total: card 2 x 5000 less the 1000 discount = 9000, plus PayPal 5000 = 14000;
            // the USD PayPal sale of 10 sits in its own group.
            Assert.Equal(14000m, (decimal)clp["Total"]);
            Assert.Equal(9000m, (decimal)clp["Metodopago"].Single(m => (string)m["Nombre"] == "Tarjeta")["Total"]);
            Assert.Equal(5000m, (decimal)clp["Metodopago"].Single(m => (string)m["Nombre"] == "PayPal")["Total"]);
            // A flat list ordered by currency, then payment method; the casts drop decimals so a
            // total of 5000.00 compares as 5000.
            Assert.Equal(new[] { "CLP|PayPal|5000", "CLP|Tarjeta|9000", "USD|PayPal|10" },
                Reporte("StreamingObtenerVentasPorMetodoPago", filtro).Select(m => m["Iso"] + "|" + m["MetodoPago"] + "|" + (int)(decimal)m["Total"]));

            var grafica = (JObject)Reporte("StreamingObtenerVentasGrafica", filtro).Single();
            // Local counts the platform's in-window accesses, 2 + 1 + 1 = 4, Tercero the third
            // party's 5, and Total their sum.
            Assert.Equal(4, (int)grafica["Local"]);
            Assert.Equal(5, (int)grafica["Tercero"]);
            Assert.Equal(9, (int)grafica["Total"]);

            var detalle = Reporte("DetalleVentaStream", filtro);
            // Newest sale first, which for these rows is also descending order number.
            Assert.Equal(new[] { 503, 502, 501 }, detalle.Select(d => (int)d["Orden"]));
            var ana = detalle.Single(d => (int)d["Orden"] == 501);
            Assert.Equal("Concierto 9701", (string)ana["Video"]);
            Assert.Equal(1000m, (decimal)ana["Descuento"]);
            // For order 501 Monto is the gross 2 x 5000 = 10000, with the 1000 discount reported
            // apart.
            Assert.Equal(10000m, (decimal)ana["Monto"]);
            Assert.Equal("PROMO", (string)ana["Promocode"]);
            Assert.Equal(2, (int)ana["CantidadAcceso"]);
        }

        [Fact]
        public void LeyendaDePreciosDelMapa()
        {
            // The show goes in the query field named function; the legend comes from the seats
            // tied to the ticket types of show 9701.
            var r = sitio.Http.GetAsync(sitio.Url + "/Montaje/Disponibilidad/preciosLeyenda?function=9701").Result;
            string json = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, (int)r.StatusCode + " " + json);
            var leyenda = JArray.Parse(json);
            // One entry per seat colour: seats 9701 and 9702 are red and tied to the 15000 General
            // type, seat 9703 is blue and tied to the 25000 Platea type, expected in that order.
            Assert.Equal(new[] { "FF0000", "0000FF" }, leyenda.Select(l => (string)l["Color"]));
            // Prices come back as text, without decimals and with a dot grouping thousands; the
            // seeded country has MostrarDecimales false.
            Assert.Equal(new[] { "15.000", "25.000" }, leyenda.Select(l => (string)l["Price"]));
            Assert.All(leyenda, l => Assert.Equal("$", (string)l["Symbol"]));
        }
    }
}
