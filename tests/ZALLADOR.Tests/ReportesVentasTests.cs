/*
 * Checks the report operations of Montaje/Reporte against one fixed set of sales seeded by the
 * constructor, tracing each expected figure back to those rows. Post sends alternating form
 * fields, Ok requires a 200 and parses the body, Error checks a JSON error's status, code and
 * message, and Get is a GET passed through Ok. Most figures come from six tickets. Three belong to
 * the first show: a Platea and a Galeria on one web invoice, and a Galeria at the box office.
 * Three belong to the second: two Platea on a web invoice paid 35000 by card plus the 5000 code,
 * and a courtesy ticket.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using iTextSharp.text.pdf;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// The sales reports of Montaje/Reporte (SgbReporte*.cs, 058_reportes.sql)
    /// over sales inserted here: two shows (33001, 33002) of an event of the user's company 33001 in a CLP
    /// country, sold from 10 to 12 April 2026 on the web channel (by card, once with a promotional code of 5000)
    /// and at the box office (cash), and a courtesy ticket; 80000 in tickets, 75000 collected.
    /// </summary>
    [Collection("Sitio")]
    public class ReportesVentasTests
    {
        readonly Sitio sitio;
        public ReportesVentasTests(Sitio sitio)
        {
            this.sitio = sitio;
            // Seeds under session_replication_role = replica, so PostgreSQL skips foreign-key
            // triggers and rows may refer to IDs not inserted here, such as producer 1 or payment
            // type 4. ON CONFLICT DO NOTHING lets the seed rerun before every test. The country's
            // ISO column holds CLP, which is the value the payment-method report groups by. The
            // first show's sections have 9 of 10 and 18 of 20 available, the second's Platea 7 of
            // 10, and seat 33003 is blocked for the first show.
            SgbReservacionTests.Sql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Pais"" (""ID"", ""Nombre"", ""Moneda"", ""ISO"", ""PorDefecto"", ""MostrarDecimales"") VALUES (33001, 'Chile 33001', 'Peso', 'CLP', false, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TimeZone"" (""ID"", ""Nombre"", ""Tiempo"", ""PaisID"") VALUES ('UTC33001', 'UTC', '+00:00', NULL) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Empresa"" (""ID"", ""StatusID"", ""Nombre"", ""Principal"") VALUES (33001, 1, 'Productora 33001', false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Persona"" (""ID"", ""Nombre"", ""Apellido"") VALUES (33001, 'Rosa', 'Reyes') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Usuario"" (""ID"", ""StatusID"", ""AdministradorReportesIntranet"", ""Login"", ""Password"", ""EmpresaID"", ""PersonaID"")
  VALUES (33001, 1, true, 'reportes33001', dbo.""ObtenerClave""('clave33001'), 33001, 33001), (33002, 1, false, 'taquilla33002', NULL, NULL, NULL) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""ReporteIntranet"" (""ID"", ""Statusid"", ""Carpeta"", ""Descripcion"", ""Fecha"", ""Nombre"")
  VALUES (33001, 1, 'Ventas', 'Ventas del dia', '2026-01-01', 'Diario 33001'), (33002, 1, 'Ventas', 'Por canal', '2026-01-01', 'Canales 33002'),
         (33003, 1, 'Ventas', 'Por zona', '2026-01-01', 'Zonas 33003') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""UsuarioReporteIntranet"" (""ReporteID"", ""UsuarioID"") VALUES (33001, 33001) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Grupo"" (""ID"", ""nombre"", ""Descripcion"") VALUES (33001, 'Gerencia 33001', 'Gerentes') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""UsuarioGrupo"" (""GrupoID"", ""UsuarioID"") VALUES (33001, 33001) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Grupos_ReportesIntranet"" (""GruposID"", ""ReportesIntranetID"") VALUES (33001, 33002) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Evento"" (""ID"", ""StatusID"", ""Ano"", ""CategoriaID"", ""CensuraID"", ""GeneroID"", ""LastModified"", ""Nombre"", ""PrincipalElrodex"", ""Rating"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""esCancha"", ""esElroDex"", ""esTour"")
  VALUES (33001, 1, 2026, 1, 1, 1, now(), 'Concierto 33001', false, 0, true, true, false, false, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Recinto"" (""ID"", ""Nombre"", ""NumeroSalas"", ""StatusID"") VALUES (33001, 'Teatro 33001', 1, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Sala"" (""ID"", ""StatusID"", ""RecintoID"", ""Capacidad"", ""Nombre"") VALUES (33001, 1, 33001, 30, 'Sala 33001') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Distribucion"" (""ID"", ""StatusID"", ""ConMapaHTML"", ""IsListBestSeat"", ""IsMap"", ""LastModified"", ""SalaID"", ""MapaWebID"") VALUES (33001, 1, false, false, false, now(), 33001, 33001) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Zona"" (""ID"", ""StatusID"", ""DistribucionID"", ""Nombre"", ""Orden"", ""Peso"") VALUES (33001, 1, 33001, 'Platea 33001', 1, 1), (33002, 1, 33001, 'Galeria 33001', 2, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Seccion"" (""ID"", ""StatusID"", ""ZonaID"", ""Nombre"", ""Capacidad"", ""LastModified"", ""MostrarInvertido"", ""Peso"") VALUES (33001, 1, 33001, 'Platea A', 10, now(), false, 1), (33002, 1, 33002, 'Galeria A', 20, now(), false, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Funcion"" (""ID"", ""StatusID"", ""ProductoraID"", ""EmpresaID"", ""ComisionMaxima"", ""DistribucionID"", ""EventoID"", ""Fecha"", ""FechaFinVentaDisponibilidad"", ""Gratuito"", ""LastModified"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""PorcentajeImpuestoMunicipal"", ""CantidadMaximaEntradas"", ""Numero"", ""TimeZoneID"")
  VALUES (33001, 1, 1, 33001, 1, 33001, 33001, '2026-05-01 20:00', '2026-05-01', false, now(), true, true, 0, 10, 1, 'UTC33001'),
         (33002, 1, 1, 33001, 1, 33001, 33001, '2026-05-02 20:00', '2026-05-02', false, now(), true, true, 0, 10, 2, 'UTC33001') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FuncionCiudad"" (""ID"", ""FuncionID"", ""PaisID"", ""CiudadRecintoID"") VALUES (33001, 33001, 33001, 1), (33002, 33002, 33001, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Disponibilidad"" (""ID"", ""CantidadDisponible"", ""CantidadAsignada"", ""InicioFechaVenta"", ""FinFechaVenta"", ""SeccionID"", ""FuncionID"", ""CantidadParaDescuento"")
  VALUES (33011, 9, 10, '2026-01-01', '2026-05-01', 33001, 33001, 0), (33012, 18, 20, '2026-01-01', '2026-05-01', 33002, 33001, 0),
         (33021, 7, 10, '2026-01-01', '2026-05-02', 33001, 33002, 0) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Etapa"" (""ID"", ""InicioFechaVenta"", ""FinFechaVenta"", ""Nombre"", ""CantidadMaxima"", ""Numeracion"", ""DisponibilidadID"", ""Hereda"")
  VALUES (33011, '2026-01-01', '2026-05-01', 'Unica', 10, 1, 33011, false), (33012, '2026-01-01', '2026-05-01', 'Unica', 20, 1, 33012, false),
         (33021, '2026-01-01', '2026-05-02', 'Unica', 10, 1, 33021, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TipoEntrada"" (""ID"", ""StatusID"", ""EtapaID"", ""AjustarPrecioAutomatico"", ""CantidadCuponeras"", ""EsCortesia"", ""EsEspecial"", ""Estandard"", ""ExcentoIVA"", ""FechaInicioVenta"", ""FormatoBoletoID"", ""ImprimirPorFiscal"", ""Nombre"", ""Precio"", ""PrecioDolares"", ""VentaCuponera"", ""VentaPorCanales"", ""VentaPorTaquilla"")
  VALUES (33011, 1, 33011, false, 0, false, false, true, false, '2026-01-01', 1, false, 'Platea', 20000, 25, false, true, true),
         (33012, 1, 33012, false, 0, false, false, true, false, '2026-01-01', 1, false, 'Galeria', 10000, 12, false, true, true),
         (33021, 1, 33021, false, 0, false, false, true, false, '2026-01-01', 1, false, 'Platea', 20000, 25, false, true, true),
         (33022, 1, 33021, false, 0, true, false, false, false, '2026-01-01', 1, false, 'Cortesia', 0, 0, false, false, true) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Puesto"" (""ID"", ""Fila"", ""Numero"", ""Peso"", ""Color"", ""SeccionID"", ""StatusID"", ""Ponderacion"", ""Numeracion"")
  VALUES (33001, 'A', '1', 1, 'FF0000', 33001, 1, 1, 1), (33002, 'A', '2', 1, 'FF0000', 33001, 1, 1, 2), (33003, 'A', '3', 1, 'FF0000', 33001, 1, 1, 3) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Bloqueados"" (""ID"", ""FuncionID"", ""PuestoID"", ""CodigoBloqueoID"") VALUES (33001, 33001, 33003, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Canal"" (""ID"", ""StatusID"", ""Ente"", ""EnteEspañol"") VALUES (33001, 1, 'Web 33001', 'Web 33001 es') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TipoPago"" (""ID"", ""StatusID"", ""Nombre"", ""NombreEspanol"") VALUES (33001, 1, 'Card 33001', 'Tarjeta 33001'), (33002, 1, 'Cash 33002', 'Efectivo 33002') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""PromoCode"" (""ID"", ""CantidadMaxima"", ""EsPorcentual"", ""FechaFin"", ""FechaInicio"", ""MontoAplicar"", ""PorFecha"", ""Taquilla"", ""Valor"", ""Web"", ""FechaRegistro"", ""OmitirCantidad"", ""TomarMaxima"", ""TotalFactura"", ""UnSoloUsoPorCorreo"", ""UsuarioID"")
  VALUES (33001, 10, false, '2026-12-31', '2026-01-01', 5000, false, false, 5000, true, now(), false, false, false, false, 33001) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Codes"" (""ID"", ""Code"", ""PromoCodeID"", ""Utilizado"") VALUES (33001, 'PROMO33001', 33001, true) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Factura"" (""ID"", ""CanalID"", ""UsuarioID"", ""NombreCliente"", ""EmailCliente"", ""AplicaUSD"", ""Impresa"", ""MontoIGTFComision"", ""MontoIGTFTickets"", ""MontoIGTFTotalFactura"", ""MontoIVATotal"", ""MontoImpuestoMunicipal"", ""MontoTotal"", ""MontoTotalUSD"")
  VALUES (33001, 33001, NULL, 'Ana Perez', 'ana@x.cl', false, false, 0, 0, 0, 0, 0, 30000, 0),
         (33002, NULL, 33002, 'Luis Soto', NULL, false, false, 0, 0, 0, 0, 0, 10000, 0),
         (33003, 33001, NULL, 'Eva Rios', 'eva@x.cl', false, false, 0, 0, 0, 0, 0, 40000, 0),
         (33004, NULL, 33002, 'Invitado Uno', NULL, false, false, 0, 0, 0, 0, 0, 0, 0) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FacturaFuncion"" (""ID"", ""Fecha"", ""Monto"", ""EsCortesia"", ""FuncionID"", ""StatusID"", ""FacturaID"")
  VALUES (33001, '2026-04-10 10:00', 30000, false, 33001, 4, 33001), (33002, '2026-04-11 12:00', 10000, false, 33001, 4, 33002),
         (33003, '2026-04-12 15:00', 40000, false, 33002, 4, 33003), (33004, '2026-04-12 16:00', 0, true, 33002, 4, 33004) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Ticket"" (""ID"", ""FacturaFuncionID"", ""StatusID"", ""PuestoID"", ""Acceso"", ""CantidadAccesos"", ""Comision"", ""ComisionIVA"", ""Correlativo"", ""FechaVenta"", ""MaximaCantidadAccesos"", ""MontoIVA"", ""MontoImpuestoMunicipal"", ""Precio"", ""TipoEntradaID"")
  VALUES (33001, 33001, 4, 33001, true, 1, 0, 0, 1, '2026-04-10 10:00', 1, 0, 0, 20000, 33011),
         (33002, 33001, 4, NULL, false, 0, 0, 0, 2, '2026-04-10 10:00', 1, 0, 0, 10000, 33012),
         (33003, 33002, 4, NULL, false, 0, 0, 0, 3, '2026-04-11 12:00', 1, 0, 0, 10000, 33012),
         (33004, 33003, 4, 33001, false, 0, 0, 0, 4, '2026-04-12 15:00', 1, 0, 0, 20000, 33021),
         (33005, 33003, 4, 33002, false, 0, 0, 0, 5, '2026-04-12 15:00', 1, 0, 0, 20000, 33021),
         (33006, 33004, 4, NULL, false, 0, 0, 0, 6, '2026-04-12 16:00', 1, 0, 0, 0, 33022) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Pago"" (""ID"", ""Monto"", ""Fecha"", ""EsAnticipo"", ""TipoPagoID"", ""CodeID"")
  VALUES (33001, 30000, '2026-04-10 10:00', false, 33001, NULL), (33002, 10000, '2026-04-11 12:00', false, 33002, NULL),
         (33003, 35000, '2026-04-12 15:00', false, 33001, NULL), (33004, 5000, '2026-04-12 15:00', false, 4, 33001) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FacturaPago"" (""FacturaID"", ""PagoID"") VALUES (33001, 33001), (33002, 33002), (33003, 33003), (33003, 33004) ON CONFLICT DO NOTHING;");
        }

        /// <summary>
        /// Sends alternating name/value arguments as a urlencoded form to the named operation; an
        /// odd trailing argument is dropped.
        /// </summary>
        HttpResponseMessage Post(string operacion, params string[] campos)
        {
            var form = new FormUrlEncodedContent(Enumerable.Range(0, campos.Length / 2).Select(i => new KeyValuePair<string, string>(campos[2 * i], campos[2 * i + 1])));
            return sitio.Http.PostAsync(sitio.Url + "/Montaje/Reporte/" + operacion, form).Result;
        }

        /// <summary>
        /// Fails with the status code and body in the message unless the answer is 200, then parses
        /// the body as any JSON token.
        /// </summary>
        static JToken Ok(HttpResponseMessage r)
        {
            string json = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, (int)r.StatusCode + " " + json);
            return JToken.Parse(json);
        }

        /// <summary>
        /// Compares the status, the error body's Code, and its Message exactly, including the
        /// no-break space that several messages hold before the parenthesis.
        /// </summary>
        static void Error(HttpResponseMessage r, HttpStatusCode estado, int codigo, string mensaje)
        {
            Assert.Equal(estado, r.StatusCode);
            var error = JObject.Parse(r.Content.ReadAsStringAsync().Result);
            Assert.Equal(codigo, (int)error["Code"]);
            Assert.Equal(mensaje, (string)error["Message"]);
        }

        JToken Get(string ruta) => Ok(sitio.Http.GetAsync(sitio.Url + "/Montaje/Reporte/" + ruta).Result);

        [Fact]
        public void LoginReportesConSusReportesYGrupos()
        {
            // The user sees report 33001 directly and report 33002 only through group 33001, and
            // the answer lists the two separately.
            var u = Ok(Post("LoginReportes", "username", "reportes33001", "password", "clave33001"));
            Assert.Equal("Rosa", (string)u["Persona"]["Nombre"]);
            Assert.Equal("Diario 33001", (string)u["ReporteIntranet"].Single()["Nombre"]);
            var grupo = u["gruposReportes"].Single();
            Assert.Equal("Gerencia 33001", (string)grupo["Nombre"]);
            Assert.Equal(33002, (int)grupo["PermisosReportes"].Single()["ID"]);
            // A wrong password answers 401 with code 0 and the message asserted here.
            Error(Post("LoginReportes", "username", "reportes33001", "password", "otra"), HttpStatusCode.Unauthorized, 0, "Sequence contains no elements");
        }

        [Fact]
        public void AforoPorZona()
        {
            // Platea of the first show has 10 assigned, 9 available, one ticket sold (33001) and
            // seat 33003 blocked, so 1 of 10 sold gives 10 percent.
            var platea = Get("Aforo?funcionID=33001").Single(z => (int)z["ZonaID"] == 33001);
            Assert.Equal(10, (int)platea["TotalAforo"]);
            Assert.Equal(9, (int)platea["CantidadDisponible"]);
            Assert.Equal(1, (int)platea["TicketsVendidos"]);
            Assert.Equal(1, (int)platea["TicketsBloqueados"]);
            Assert.Equal(10m, (decimal)platea["PorcentajeVenta"]);
            // An empty funcionID counts as missing: 400 with code 2001.
            Error(sitio.Http.GetAsync(sitio.Url + "/Montaje/Reporte/Aforo?funcionID=").Result, HttpStatusCode.BadRequest, 2001, "Faltó definir el parametro\u00A0(funcionID).");
        }

        [Fact]
        public void VentasDeLasFunciones()
        {
            // The filter shared by several operations below: both shows and the three sale days,
            // sent as form fields.
            string[] filtro = { "FuncionID", "[33001,33002]", "Desde", "2026-04-10", "Hasta", "2026-04-12" };
            var dias = Ok(Post("HistogramaVentaSinCortesia", "funcionesID", "[33001,33002]", "fDesde", "2026-04-10", "fHasta", "2026-04-12"));
            // Per sale day, in order: the first web invoice's two tickets, the box office's one,
            // and the second show's two Platea. The courtesy ticket of the last day is left out,
            // and each Monto is that day's ticket prices.
            Assert.Equal(new[] { 2, 1, 2 }, dias.Select(d => (int)d["Cantidad"]));
            Assert.Equal(new[] { 30000m, 10000m, 40000m }, dias.Select(d => (decimal)d["Monto"]));

            var estadisticas = Ok(Post("EstadisticasVenta", "funcionesID", "[33001,33002]", "fDesde", "2026-04-10", "fHasta", "2026-04-12"));
            // Platea sums tickets 33001, 33004 and 33005 at 20000 each across both shows, so
            // ticket types are grouped by name, not by show.
            Assert.Equal(60000m, (decimal)estadisticas["TipoEntrada"].Single(t => (string)t["Nombre"] == "Platea")["Monto"]);
            // The box office counts 2: the cash ticket and the courtesy ticket, both on invoices
            // with no channel.
            Assert.Equal(2, (int)estadisticas["Canal"].Single(c => (string)c["Nombre"] == "Taquilla")["Cantidad"]);
            // The second show has only availability 33021 (10 assigned). The first show has 10
            // plus 20 assigned, plus blocked seat 33003.
            Assert.Equal(new[] { 10, 31 }, estadisticas["Funcion"].Select(f => (int)f["Aforo"]));   // 30 assigned and a blocked seat

            var zonas = Ok(Post("TiposEntradaPorSeccionParaReportes", filtro));
            // Platea 33001 counts 4: the three Platea tickets plus the courtesy one, whose type
            // sits in the second show's Platea section.
            Assert.Equal(4, (int)zonas["Zonas"].Single(z => (string)z["Zona"] == "Platea 33001")["CantidadTickets"]);
            Assert.Equal("PROMO33001", (string)zonas["Promocode"].Single()["Codigo"]);
            // The discount is the 5000 payment tied to code PROMO33001.
            Assert.Equal(5000m, (decimal)zonas["TotalDescuento"]);

            var vendidos = Ok(Post("TicketVendidosTicketDisponibles", filtro));
            // All six tickets, courtesy included, and 9 + 18 + 7 = 34 available.
            Assert.Equal(6, (int)vendidos["CantidadTickets"]);
            Assert.Equal(34, (int)vendidos["CantidadDisponible"]);

            // Methods are grouped under the country's ISO value. Card is 30000 + 35000 and cash is
            // 10000.
            var metodos = Ok(Post("VentasMetodoPago", filtro)).Single(m => (string)m["ISO"] == "CLP")["Metodos"];
            Assert.Equal(65000m, (decimal)metodos.Single(m => (string)m["MetodoPago"] == "Tarjeta 33001")["monto"]);
            Assert.Equal(10000m, (decimal)metodos.Single(m => (string)m["MetodoPago"] == "Efectivo 33002")["monto"]);

            // Only the courtesy ticket type qualifies, with its single ticket.
            var cortesia = Ok(Post("VentasTicketsCortesia", filtro)).Single();
            Assert.Equal("Cortesia", (string)cortesia["tipoEntrada"]);
            Assert.Equal(1, (int)cortesia["cantidadTicket"]);

            // A bare number instead of a JSON array, and a missing end date, both answer 2002, the
            // format error, rather than 2001.
            Error(Post("EstadisticasVenta", "funcionesID", "33001"), HttpStatusCode.BadRequest, 2002, "el parametro\u00A0(funcionesID) tiene un formato errado.");
            Error(Post("EstadisticasVenta", "funcionesID", "[33001]", "fDesde", "2026-04-10"), HttpStatusCode.BadRequest, 2002, "el parametro\u00A0(fHasta) tiene un formato errado.");
        }

        [Fact]
        public void TableroDelUsuarioEnSuPais()
        {
            // The dashboard filter: the seeded country and user with the three sale days.
            string[] filtro = { "PaisID", "33001", "UsuarioID", "33001", "Desde", "2026-04-10", "Hasta", "2026-04-12" };
            var seccion1 = Ok(Post("PrincipalDashboardSeccion1", filtro));
            // Six tickets and 80000, the sum of ticket prices rather than the 75000 collected; the
            // currency symbol reads $.
            Assert.Equal(6, (int)seccion1["Ticket"].Single()["Cantidad"]);
            Assert.Equal(80000m, (decimal)seccion1["totales"].Single()["Totales"]);
            Assert.Equal("$", (string)seccion1["totales"].Single()["Simbolo"]);

            var grafica = Ok(Post("PrincipalDashboardSeccionGrafica", filtro)).Single();
            // The same per-day amounts as the histogram above.
            Assert.Equal(new[] { 30000m, 10000m, 40000m }, grafica["Ticket"].Select(d => (decimal)d["Monto"]));
            var porDia = Ok(Post("DashboardTablaPorDia", filtro));
            // One row per show, dated dd-MM-yyyy; the first show's values cover only its own two
            // sale days.
            Assert.Equal(new[] { "01-05-2026", "02-05-2026" }, porDia.Select(f => (string)f["FechaFuncion"]));
            Assert.Equal(new[] { "10-04-2026", "11-04-2026" }, porDia[0]["Values"].Select(v => (string)v["Fecha"]));
            var desglose = Ok(Post("DashboardTablaDesglosadoFuncion", filtro)).Single();
            Assert.Equal("Tickets", (string)desglose["Rubro"]);
            // The third value is 3, which fits only the last sale day: its two Platea tickets plus
            // the courtesy.
            Assert.Equal(3, (int)desglose["Values"][2]["Cantidad"]);

            var canales = Ok(Post("PrincipalVentasCanales", filtro));
            // The web channel counts four tickets, two on each web invoice.
            Assert.Equal(4, (int)canales.Single(c => (string)c["Canal"] == "Web 33001")["Cantidad"]);
            var tipoPago = Ok(Post("PrincipalTipoPagoCanales", filtro)).Single()["Canal"];
            // Here the payment method appears under its English name; card totals 30000 + 35000.
            Assert.Equal(65000m, (decimal)tipoPago.Single(c => (string)c["Metodo"] == "Card 33001")["Cantidad"]);
            var evento = Ok(Post("PrincipalVentasPorEvento", filtro));
            // The event's takings are the 80000 ticket total, over six tickets.
            Assert.Equal(80000m, (decimal)evento["recaudacion"].Single()["Recaudacion"]);
            Assert.Equal(6, (int)evento["tickets"].Single()["Tickets"]);

            // Without PaisID the answer is 2001, naming that parameter.
            Error(Post("PrincipalVentasCanales", "UsuarioID", "33001"), HttpStatusCode.BadRequest, 2001, "Faltó definir el parametro\u00A0(PaisID).");
        }

        [Fact]
        public void ResumenesDeVentas()
        {
            // This operation takes Desde as yyyyMMdd; the dashed form is rejected at the end of
            // the test.
            var general = Ok(Post("ResumenGeneralVentas", "Desde", "20260410", "UsuarioID", "33001", "PaisID", "33001"));
            Assert.Equal(new[] { 40000m, 40000m }, general["Funcion"].Select(f => (decimal)f["MontoTotal"]));   // the courtesy ticket is left out
            Assert.Equal("1", (string)general["Evento"].Single()["Status"]);
            // Payment names come back upper-cased.
            Assert.Equal(65000m, (decimal)general["Pagos"].Single(p => (string)p["Nombre"] == "CARD 33001")["MontoTotal"]);

            var resumenes = new List<JToken>();
            // Both operations must agree on the promotion, the sold count and the payments. Their
            // dates are dd/MM/yyyy, and Hasta is the day after the last sale.
            foreach (string operacion in new[] { "ResumendeVentasPorFuncionesHistoricos", "ResumendeVentasPorFuncionesNEW" })
            {
                var resumen = Ok(Post(operacion, "funcionesID", "[33001,33002]", "Desde", "10/04/2026", "Hasta", "13/04/2026", "UsuarioID", "33001"));
                Assert.Equal(5000m, (decimal)resumen["MontoPromocion"]);
                // Five sold, because the courtesy ticket is not counted.
                Assert.Equal(5, (int)resumen["disponibilidad"]["Vendidos"]);
                Assert.Equal(65000m, (decimal)resumen["tipopagos"].Single(t => (string)t["nombre"] == "CARD 33001")["total"]);
                Assert.Equal(10000m, (decimal)resumen["tipopagos"].Single(t => (string)t["nombre"] == "CASH 33002")["total"]);
                resumenes.Add(resumen);
            }
            // The counts 2, 1 and 2 are the tickets of the first web invoice, the box-office sale
            // and the second web invoice.
            Assert.Equal(new[] { 2, 1, 2 }, resumenes[0]["detalleVentasPorZona"].Select(d => (int)d["CantidadTickets"]));   // one a sale
            // Only the newer operation is checked for channels: the box office took 10000.
            Assert.Equal(10000m, (decimal)resumenes[1]["ventasPorCanal"].Single(c => (string)c["Canal"] == "Taquilla")["total"]);

            // The error names the parameter in lower case, desde.
            Error(Post("ResumenGeneralVentas", "Desde", "2026-04-10", "UsuarioID", "33001", "PaisID", "33001"), HttpStatusCode.BadRequest, 2002, "el parametro\u00A0(desde) tiene un formato errado.");
        }

        /// <summary>
        /// Builds the JSON request for the PDF/CSV report on both shows, with /Date(ms)/ bounds,
        /// the given format (1 gives a PDF and 2 a CSV, as the test below shows) and firmados
        /// inserted as raw JSON, so callers pass null or a quoted string. A Codigo of 1 means
        /// success, and Mensaje then holds the file's URL.
        /// </summary>
        string Archivo(int formato, string firmados)
        {
            string pedido = "{\"fechaDesde\":\"\\/Date(1775779200000)\\/\",\"fechaHasta\":\"\\/Date(1776038400000)\\/\",\"formato\":" + formato +
                ",\"funciones\":[33001,33002],\"firmados\":" + firmados + ",\"promocodes\":\"PROMO33001\",\"checkin\":\"0\"}";
            var r = Ok(sitio.Http.PostAsync(sitio.Url + "/Montaje/Reporte/GenerarReportePdfVentasCsv", new StringContent(pedido, Encoding.UTF8, "application/json")).Result);
            Assert.Equal(1, (int)r["Codigo"]);
            return (string)r["Mensaje"];
        }

        [Fact]
        public void ReporteDeVentasEnPdfYCsv()
        {
            byte[] pdf = sitio.Http.GetByteArrayAsync(Archivo(1, "null")).Result;
            Assert.Equal("%PDF", Encoding.ASCII.GetString(pdf, 0, 4));
            var lector = new PdfReader(pdf);
            // Code page 28591 (ISO-8859-1) maps each content byte to one character, so the page
            // streams can be searched as text; PDF writes literal strings in parentheses.
            string texto = string.Concat(Enumerable.Range(1, lector.NumberOfPages).Select(p => Encoding.GetEncoding(28591).GetString(lector.GetPageContent(p))));
            Assert.Contains("(Ana Perez)", texto);
            // The first show: 30 assigned and three tickets sold for 20000 + 10000 + 10000.
            Assert.Contains("(Capacidad 30, vendidas 3, disponibles 27, total vendido 40000)", texto);
            Assert.Contains("(65000)", texto);   // the card's two payments, each once

            // Lines are trimmed so that any trailing carriage return or space does not break the
            // comparisons.
            string[] csv = sitio.Http.GetStringAsync(Archivo(2, "null")).Result.Trim().Split('\n').Select(l => l.Trim()).ToArray();
            Assert.Equal(7, csv.Length);   // the heading and six lines: one per ticket type and payment
            // Fields are separated by semicolons; the sale paid partly with the code shows the
            // discount and the code on the ticket's line.
            Assert.Contains("Concierto 33001 02/05/2026;12/04/2026 15:00;33003;Eva Rios;Platea 33001;Platea;20000;Promotion discount;5000;PROMO33001", csv);
            // Column 2 of each data line is the invoice ID, which the check below reads.
            string[] firmados = sitio.Http.GetStringAsync(Archivo(2, "\"1\"")).Result.Trim().Split('\n');
            Assert.Equal(new[] { "33003", "33003", "33004" }, firmados.Skip(1).Select(l => l.Split(';')[2]));   // the sale with the code and the courtesy

            // With no shows given, the request still answers 200, but Codigo is 0.
            var sinFunciones = Ok(sitio.Http.PostAsync(sitio.Url + "/Montaje/Reporte/GenerarReportePdfVentasCsv", new StringContent("{\"formato\":1}", Encoding.UTF8, "application/json")).Result);
            Assert.Equal(0, (int)sinFunciones["Codigo"]);
        }

        [Fact]
        public void ReportesIntranetYCanales()
        {
            // EnteEspanol is read from the column EnteEspañol.
            Assert.Equal("Web 33001 es", (string)Get("ObtenerCanal").Single(c => (int)c["ID"] == 33001)["EnteEspanol"]);
            // The answer is a bare JSON true; the row check then reads Carpeta and Statusid
            // straight from the database.
            Assert.True((bool)Ok(Post("AgregarReporteIntranet", "ReporteIntranet", "{\"Nombre\":\"Taquillas 33\",\"Carpeta\":\"Cajas\",\"StatusID\":1}")));
            Assert.Equal("Cajas|1", SgbReservacionTests.Sql("SELECT \"Carpeta\" || '|' || \"Statusid\" FROM dbo.\"ReporteIntranet\" WHERE \"Nombre\" = 'Taquillas 33'"));
            // Report 33003 is renamed and set to status 2; no other test in this class reads it by
            // its seeded name.
            Assert.True((bool)Ok(Post("actualizarReporteIntranet", "ReporteIntranet", "{\"ID\":33003,\"Nombre\":\"Zonas\",\"Carpeta\":\"Mapas\",\"StatusID\":2}")));
            var reporte = Get("ObtenerReporteIntranet?ID=33003");
            Assert.Equal("Zonas", (string)reporte["Nombre"]);
            Assert.Equal(2, (int)reporte["StatusID"]);
            // ID 0 counts as missing. This message spells parámetro with an accent and uses a
            // plain space, unlike the others.
            Error(sitio.Http.GetAsync(sitio.Url + "/Montaje/Reporte/ObtenerReporteIntranet?ID=0").Result, HttpStatusCode.BadRequest, 2001, "Faltó definir el parámetro (ID).");
        }

        [Fact]
        public void HistogramaDeUnCanalYPlanEmergenciaPorCanalYPorEvento()
        {
            // [OperationContract]s without WebGet/WebInvoke: POST at their name, one parameter bare, several wrapped.
            JToken Json(string operacion, string cuerpo) =>
                Ok(sitio.Http.PostAsync(sitio.Url + "/Montaje/Reporte/" + operacion, new StringContent(cuerpo, Encoding.UTF8, "application/json")).Result);
            // The web channel's sales of 10 and 12 April, by day.
            var dias = Json("obtenerHistogramaVentaDiariaPorSubRed", "33001");
            // The body is the channel ID alone. Cantidad counts invoices, not tickets, since the
            // first web invoice has two tickets, and Monto is the invoice total, 40000 on the last
            // day even though the card paid 35000. Fecha is converted to UTC before formatting, so
            // the day does not depend on the machine's time zone.
            Assert.Equal(new[] { "04-10|1|30000", "04-12|1|40000" },
                dias.Select(d => ((DateTime)d["Fecha"]).ToUniversalTime().ToString("MM-dd") + "|" + d["Cantidad"] + "|" + (int)(decimal)d["Monto"]));
            // 10 to 12 April, by channel (2): the web's card payments (the promotional code left out), the box office's cash.
            var canales = Json("planEmergencia", "{\"fechaInicio\":\"\\/Date(1775779200000)\\/\",\"fechaFin\":\"\\/Date(1775952000000)\\/\",\"tipofecha\":\"venta\",\"idEmpresa\":33001,\"eventoID\":33001,\"funcionID\":2}");
            // The three calls share the range and company and differ only in funcionID. Results
            // are sorted as strings so the service's order does not matter. The box office has one
            // ticket because the courtesy ticket is left out.
            Assert.Equal(new[] { "Taquilla|1|10000", "Web 33001|4|65000" }, canales.Select(c => c["Nombre"] + "|" + c["CantidadTickets"] + "|" + (int)(decimal)c["MontoTotal"]).OrderBy(c => c));
            // By event, each ticket and each invoice is counted once.
            var eventos = Json("planEmergencia", "{\"fechaInicio\":\"\\/Date(1775779200000)\\/\",\"fechaFin\":\"\\/Date(1775952000000)\\/\",\"tipofecha\":\"venta\",\"idEmpresa\":33001,\"eventoID\":33001,\"funcionID\":1}");
            // Five paid tickets, with 30000 + 10000 + 35000 collected.
            Assert.Equal("5|75000", eventos.Select(e => e["CantidadTickets"] + "|" + (int)(decimal)e["MontoTotal"]).Single());
            // By payment type (3), each invoice's payments once: the card's 30000 and 35000, the cash's 10000.
            var tipos = Json("planEmergencia", "{\"fechaInicio\":\"\\/Date(1775779200000)\\/\",\"fechaFin\":\"\\/Date(1775952000000)\\/\",\"tipofecha\":\"venta\",\"idEmpresa\":33001,\"eventoID\":33001,\"funcionID\":3}");
            // Rows carry the payment type's ID: card 33001 with the four web tickets, and cash
            // 33002 with one.
            Assert.Equal(new[] { "33001|4|65000", "33002|1|10000" }, tipos.Select(c => c["ID"] + "|" + c["CantidadTickets"] + "|" + (int)(decimal)c["MontoTotal"]).OrderBy(c => c));
        }

        [Fact]
        public void GruposDeReportesIntranet()
        {
            // Report 38002 is inactive (status 2).
            SgbReservacionTests.Sql("INSERT INTO dbo.\"ReporteIntranet\" (\"ID\", \"Statusid\", \"Fecha\", \"Nombre\") VALUES (38001, 1, now(), 'Aforo 38001'), (38002, 2, now(), 'Viejo 38002') ON CONFLICT DO NOTHING");
            // ObtenerReportes lists inactive reports too.
            Assert.Equal(2, (int)Get("ObtenerReportes").Single(r => (int)r["ID"] == 38002)["StatusID"]);
            // Per user, only the directly assigned report 33001 comes back, not 33002 from the
            // user's group.
            Assert.Equal("Ventas", (string)Get("ObtenerReportesIntranetPorUsuario?usuarioID=33001").Single()["Carpeta"]);

            // A group takes the reports by name; it shows the active ones.
            Assert.True((bool)Ok(Post("AgregarGrupoReporteIntranet", "grupo", "{\"Nombre\":\"Auditoría 38001\",\"Descripcion\":\"Auditores\"}", "ReporteIntranet", "[\"Aforo 38001\",\"Viejo 38002\",\"Diario 33001\"]")));
            // Reports are given by name and the inactive one is dropped, which leaves 33001 and
            // 38001.
            var grupo = Get("ObtenerGruposConReportes").Single(g => (string)g["Nombre"] == "Auditoría 38001");
            Assert.Equal(new[] { 33001, 38001 }, grupo["PermisosReportes"].Select(r => (int)r["ID"]).OrderBy(x => x));
            string cambio = "{\"ID\":" + grupo["ID"] + ",\"Nombre\":\"Auditoría 38002\",\"Descripcion\":\"Auditores\"}";
            // An unknown report name makes the update answer false.
            Assert.False((bool)Ok(Post("actualizarGrupoReporteIntranet", "grupo", cambio, "ReporteIntranet", "[\"No existe 38001\"]")));
            // A valid update renames the group and replaces its reports with only those named.
            Assert.True((bool)Ok(Post("actualizarGrupoReporteIntranet", "grupo", cambio, "ReporteIntranet", "[\"Aforo 38001\"]")));
            grupo = Get("ObtenerGruposConReportes").Single(g => (int)g["ID"] == (int)grupo["ID"]);
            Assert.Equal("Auditoría 38002", (string)grupo["Nombre"]);
            Assert.Equal(38001, (int)grupo["PermisosReportes"].Single()["ID"]);
            // Without the grupo field the answer is 2001, naming grupo.
            Error(Post("AgregarGrupoReporteIntranet", "ReporteIntranet", "[]"), HttpStatusCode.BadRequest, 2001, "Faltó definir el parametro\u00A0(grupo).");
        }
    }
}
