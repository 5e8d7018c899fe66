/*
 * Holds the seed data and HTTP helpers that the Sgb test classes share, and tests the
 * Montaje/Reservacion routes. Datos and DatosFuncion39001 write fixed-ID rows through psql with
 * triggers off and ON CONFLICT DO NOTHING, so any test may call them again. Form, Texto,
 * ReservarPuesto and Ticket build requests and read answers, and Sql reads the database back. Each
 * test cancels or deletes the tickets it took, so the shared seats are free for the next test
 * whatever the order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// A reservation and its cancellation through Montaje/Reservacion, which hands them to
    /// DemonioHandler: the seat's ticket, its price and commission, the section's availability.
    /// </summary>
    [Collection("Sitio")]
    public class SgbReservacionTests
    {
        readonly Sitio sitio;
        public SgbReservacionTests(Sitio sitio)
        {
            this.sitio = sitio;
            // The constructor runs before every test, so the show 9101 rows exist before each one.
            Datos();
        }

        /// <summary>
        /// A show (9101) with a section (9101) of seats A1 and A2, a stage on sale now with 2
        /// tickets, a ticket type of 100.00 whose web commission is 10 %, and a channel; a second
        /// section (9102) with seat A3 and its own stage and ticket type. Only these rows: the
        /// foreign keys to the rest of the venue are not checked here. Times in whole seconds, as
        /// SqlClient sends them back in LINQ to SQL's update checks.
        /// </summary>
        internal static void Datos()
        {
            // session_replication_role = replica turns off triggers, foreign key checks among
            // them, so rows such as SalaID 1 and MapaSVGID 1 need not exist. Section 9101's
            // Capacidad, Disponibilidad and Etapa maximum are all 2, and section 9102's are all 1.
            // Comision 9102 (10, EsPorcentual) is the web commission of both ticket types.
            Sql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Comision"" (""ID"", ""Valor"", ""EsPorcentual"") VALUES (9101, 5, false), (9102, 10, true) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Productora"" (""ID"", ""Nombre"", ""StatusID"") VALUES (9101, 'Productora', 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Funcion"" (""ID"", ""StatusID"", ""ProductoraID"", ""ComisionMaxima"", ""DistribucionID"", ""EventoID"", ""Fecha"", ""FechaFinVentaCanales"", ""FechaFinVentaDisponibilidad"", ""Gratuito"", ""LastModified"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""PorcentajeImpuestoMunicipal"", ""CantidadMaximaEntradas"", ""Numero"")
  VALUES (9101, 1, 9101, 9101, 1, 1, now() + interval '30 days', now() + interval '29 days', now() + interval '29 days', false, now(), true, true, 2, 10, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Distribucion"" (""ID"", ""StatusID"", ""ConMapaHTML"", ""IsListBestSeat"", ""IsMap"", ""MapaSVGID"", ""SalaID"", ""LastModified"") VALUES (9101, 1, false, false, true, 1, 1, now()) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Zona"" (""ID"", ""ZonaWebIDSVG"", ""StatusID"", ""DistribucionID"", ""Nombre"", ""Orden"", ""Peso"", ""ZonaWebID"") VALUES (9101, 9101, 1, 9101, 'Platea', 1, 1, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Seccion"" (""ID"", ""StatusID"", ""Capacidad"", ""MostrarInvertido"", ""Nombre"", ""Peso"", ""ZonaID"", ""LastModified"") VALUES (9101, 1, 2, false, 'Platea', 1, 9101, now()), (9102, 1, 1, false, 'Palco', 1, 9101, now()) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Puesto"" (""ID"", ""Fila"", ""Numero"", ""Peso"", ""Color"", ""SeccionID"", ""StatusID"", ""IDPuestoWeb"", ""Ponderacion"", ""Numeracion"")
  VALUES (9101, 'A', '1', 1, '000000', 9101, 1, 'A1', 1, 1), (9102, 'A', '2', 1, '000000', 9101, 1, 'A2', 1, 2),
         (9103, 'A', '3', 1, '000000', 9102, 1, 'A3', 1, 3) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Disponibilidad"" (""ID"", ""Nombre"", ""CantidadDisponible"", ""CantidadAsignada"", ""InicioFechaVenta"", ""FinFechaVenta"", ""SeccionID"", ""FuncionID"", ""CantidadParaDescuento"")
  VALUES (9101, 'Preventa', 2, 2, date_trunc('second', timezone('UTC', now())) - interval '1 day', date_trunc('second', timezone('UTC', now())) + interval '20 days', 9101, 9101, 0),
         (9102, 'Preventa', 1, 1, date_trunc('second', timezone('UTC', now())) - interval '1 day', date_trunc('second', timezone('UTC', now())) + interval '20 days', 9102, 9101, 0) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Etapa"" (""ID"", ""InicioFechaVenta"", ""FinFechaVenta"", ""Nombre"", ""CantidadMaxima"", ""Numeracion"", ""DisponibilidadID"", ""Hereda"")
  VALUES (9101, now() - interval '1 day', now() + interval '20 days', 'Preventa', 2, 1, 9101, false),
         (9102, now() - interval '1 day', now() + interval '20 days', 'Preventa', 1, 1, 9102, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TipoEntrada"" (""ID"", ""StatusID"", ""EtapaID"", ""ComisionID"", ""CantidadCuponeras"", ""ComisionWebID"", ""EsCortesia"", ""EsEspecial"", ""Estandard"", ""ExcentoIVA"", ""FechaInicioVenta"", ""FormatoBoletoID"", ""ImprimirPorFiscal"", ""Nombre"", ""Precio"", ""PrecioDolares"", ""VentaCuponera"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""AjustarPrecioAutomatico"")
  VALUES (9101, 1, 9101, 9101, 0, 9102, false, false, true, false, now() - interval '1 day', 1, false, 'General', 100, 0, false, true, true, false),
         (9102, 1, 9102, 9101, 0, 9102, false, false, true, false, now() - interval '1 day', 1, false, 'Palco', 100, 0, false, true, true, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Canal"" (""ID"", ""StatusID"", ""Ente"", ""Usuario"", ""Password"") VALUES (9101, 1, 'Web', 'web9101', dbo.""ObtenerClave""('clave9101')) ON CONFLICT DO NOTHING;");
        }

        /// <summary>
        /// The channel JSON the routes take: the user and clear-text password of channel 9101,
        /// whose stored Password is dbo.ObtenerClave applied to that text.
        /// </summary>
        internal const string Canal = "{\"Usuario\":\"web9101\",\"Password\":\"clave9101\"}";

        /// <summary>
        /// A show (39001, Caracas time) in three zones (Zona39001-Zona39003) of distribution 39001, one
        /// section each (same IDs: Reservacion, Disponibilidad and Bloqueo tests each use their own), two
        /// seats to a section (B1-B6, IDs and web IDs S39001-S39006); each section a stage of 2 tickets
        /// on sale now with a ticket type of 80.00 (5.00 commission at the box office, 10 % on the web);
        /// the channel web39001; a membership (39001) of 200.00 with one left and a subscription
        /// package (39001) of 300.00, with the same commissions.
        /// </summary>
        internal static void DatosFuncion39001()
        {
            // Builds three of everything with generate_series over 39001..39003. Seat i goes to
            // section 39001 + (i - 39001) / 2 by integer division, so 39001-39002 go to 39001,
            // 39003-39004 to 39002 and 39005-39006 to 39003. Each seat's Numero is i - 39000,
            // giving B1 to B6. Membership CantidadVender 1 with vendidos 0 allows exactly one
            // sale. The subscription starts with CantidadVendida 0.
            Sql(@"SET session_replication_role = replica;
INSERT INTO dbo.""TimeZone"" VALUES ('CCS39001', 'America/Caracas', '-04:00', NULL) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Comision"" (""ID"", ""Valor"", ""EsPorcentual"") VALUES (39001, 5, false), (39002, 10, true) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Funcion"" (""ID"", ""StatusID"", ""ProductoraID"", ""ComisionMaxima"", ""DistribucionID"", ""EventoID"", ""Fecha"", ""FechaFinVentaCanales"", ""FechaFinVentaDisponibilidad"", ""Gratuito"", ""LastModified"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""PorcentajeImpuestoMunicipal"", ""CantidadMaximaEntradas"", ""Numero"", ""TimeZoneID"")
  VALUES (39001, 1, 1, 1, 39001, 1, now() + interval '30 days', now() + interval '29 days', now() + interval '29 days', false, now(), true, true, 0, 10, 1, 'CCS39001') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Zona"" (""ID"", ""ZonaWebIDSVG"", ""StatusID"", ""DistribucionID"", ""Nombre"", ""Orden"", ""Peso"", ""ZonaWebID"") SELECT i, i, 1, 39001, 'Zona' || i, 1, 1, 1 FROM generate_series(39001, 39003) i ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Seccion"" (""ID"", ""StatusID"", ""Capacidad"", ""MostrarInvertido"", ""Nombre"", ""Peso"", ""ZonaID"", ""LastModified"") SELECT i, 1, 2, false, 'Platea', 1, i, now() FROM generate_series(39001, 39003) i ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Puesto"" (""ID"", ""Fila"", ""Numero"", ""Peso"", ""Color"", ""SeccionID"", ""StatusID"", ""IDPuestoWeb"", ""Ponderacion"", ""Numeracion"")
  SELECT i, 'B', i - 39000, 1, '000000', 39001 + (i - 39001) / 2, 1, 'S' || i, 1, i - 39000 FROM generate_series(39001, 39006) i ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Disponibilidad"" (""ID"", ""Nombre"", ""CantidadDisponible"", ""CantidadAsignada"", ""InicioFechaVenta"", ""FinFechaVenta"", ""SeccionID"", ""FuncionID"", ""CantidadParaDescuento"")
  SELECT i, 'Preventa', 2, 2, date_trunc('second', timezone('UTC', now())) - interval '1 day', date_trunc('second', timezone('UTC', now())) + interval '20 days', i, 39001, 0 FROM generate_series(39001, 39003) i ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Etapa"" (""ID"", ""InicioFechaVenta"", ""FinFechaVenta"", ""Nombre"", ""CantidadMaxima"", ""Numeracion"", ""DisponibilidadID"", ""Hereda"")
  SELECT i, timezone('UTC', now()) - interval '1 day', timezone('UTC', now()) + interval '20 days', 'Preventa', 2, 1, i, false FROM generate_series(39001, 39003) i ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TipoEntrada"" (""ID"", ""StatusID"", ""EtapaID"", ""ComisionID"", ""CantidadCuponeras"", ""ComisionWebID"", ""EsCortesia"", ""EsEspecial"", ""Estandard"", ""ExcentoIVA"", ""FechaInicioVenta"", ""FormatoBoletoID"", ""ImprimirPorFiscal"", ""Nombre"", ""Precio"", ""PrecioDolares"", ""VentaCuponera"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""AjustarPrecioAutomatico"")
  SELECT i, 1, i, 39001, 0, 39002, false, false, true, false, now() - interval '1 day', 1, false, 'General', 80, 0, false, true, true, false FROM generate_series(39001, 39003) i ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Canal"" (""ID"", ""StatusID"", ""Ente"", ""Usuario"", ""Password"") VALUES (39001, 1, 'Web', 'web39001', dbo.""ObtenerClave""('clave39001')) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Membresia"" (""ID"", ""Temporada_TeatroID"", ""StatusID"", ""ComisionID"", ""CantidadVender"", ""ComisionWebID"", ""FechaFinTaquilla"", ""FechaFinWeb"", ""FechaInicioTaquilla"", ""FechaInicioWeb"", ""Precio"", ""vendidos"")
  VALUES (39001, 1, 1, 39001, 1, 39002, '2030-01-01', '2030-01-01', '2020-01-01', '2020-01-01', 200, 0) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""GrupoSuscripcion"" VALUES (39001, 1, 'Abono', '', 1, '', '', '', 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.suscripcion (""ID"", ""GrupoSuscripcionID"", ""StatusID"", ""ComisionID"", ""CantidadTicketsDescuento"", ""CantidadTicketsPorSuscripcion"", ""CantidadVendida"", ""ComisionWebID"", ""FechaFinVenta"", ""FechaInicioVenta"", ""MaximoPortalWeb"", ""MontoOriginal"", ""PrecioBase"")
  VALUES (39001, 39001, 1, 39001, 0, 2, 0, 39002, '2030-01-01', '2020-01-01', 4, 300, 300) ON CONFLICT DO NOTHING;");
        }

        /// <summary>
        /// Credentials of channel 39001, used by the show 39001 tests.
        /// </summary>
        internal const string CanalWeb = "{\"Usuario\":\"web39001\",\"Password\":\"clave39001\"}";

        /// <summary>Posts a form (name, value, name, value…) to a Montaje route.</summary>
        internal static HttpResponseMessage Form(Sitio sitio, string ruta, params string[] campos)
        {
            // Pairs campos[0] with campos[1], campos[2] with campos[3], and so on. Integer
            // division drops an odd last name, and no arguments give an empty form, which is how
            // the tests reach the 400 answer.
            var form = new FormUrlEncodedContent(Enumerable.Range(0, campos.Length / 2).Select(i => new KeyValuePair<string, string>(campos[2 * i], campos[2 * i + 1])));
            return sitio.Http.PostAsync(sitio.Url + "/Montaje/" + ruta, form).Result;
        }

        /// <summary>The text of a response that must be 200 OK.</summary>
        internal static string Texto(HttpResponseMessage r)
        {
            // Reads the body before asserting so a failure shows both the status and the server's
            // text.
            string cuerpo = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, r.StatusCode + " " + cuerpo);
            return cuerpo;
        }

        /// <summary>The seat's reservation (the ticket type of its section) through CrearReservacionPorPuestoID on the web channel.</summary>
        internal static string ReservarPuesto(Sitio sitio, int puesto)
        {
            // Derives the ticket type from the seat by the same integer division as the seed: seat
            // 39006 gives 39001 + 5 / 2 = 39003. Only the database PuestoID is sent, with no row
            // or web ID.
            return Texto(Form(sitio, "Reservacion/CrearReservacionPorPuestoID", "boletos", "[{\"TipoentradaID\":" + (39001 + (puesto - 39001) / 2) + ",\"PuestoID\":" + puesto
                + ",\"DatosAuxiliares\":{\"FuncionID\":39001}}]", "canal", CanalWeb, "funcionId", "39001"));
        }

        /// <summary>
        /// Takes the first TicketID in the JSON. With several tickets the rest are ignored, and
        /// with none it returns an empty string.
        /// </summary>
        internal static string Ticket(string boletos) => Regex.Match(boletos, "\"TicketID\":(\\d+)").Groups[1].Value;

        /// <summary>
        /// One ticket of type 9101 in section 9101 by row A and number. The web ID is A plus the
        /// number, so "1" is seat 9101 and "2" is seat 9102.
        /// </summary>
        static string Boletos(string numero)
        {
            return "[{\"TipoentradaID\":9101,\"PuestoFila\":\"A\",\"PuestoNumero\":\"" + numero + "\",\"PuestoWebID\":\"A" + numero
                + "\",\"DatosAuxiliares\":{\"FuncionID\":9101,\"SeccionID\":9101}}]";
        }

        /// <summary>
        /// Sends the ticket JSON, the channel JSON and show 9101 as form fields to a reservation
        /// route.
        /// </summary>
        HttpResponseMessage Post(string operacion, string boletos, string canal)
        {
            var form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "boletos", boletos }, { "canal", canal }, { "funcionId", "9101" }
            });
            return sitio.Http.PostAsync(sitio.Url + "/Montaje/Reservacion/" + operacion, form).Result;
        }

        [Fact]
        public void ReservaElPuestoYLaCancelacionLoDevuelve()
        {
            HttpResponseMessage r = Post("CrearReservacion", Boletos("1"), Canal);
            string json = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, json);
            string ticket = Regex.Match(json, "\"TicketID\":(\\d+)").Groups[1].Value;
            Assert.NotEqual("", ticket);
            Assert.Contains("\"PrecioBase\":100", json);
            Assert.Contains("\"Comision\":10", json);            // the web commission: 10 % of 100
            Assert.Contains("\"MontoImpuestoMunicipal\":2", json); // the show's 2 %
            // A new reservation is stored with StatusID 8 on seat 9101 (A1).
            Assert.Equal("8|9101", Sql("SELECT \"StatusID\" || '|' || \"PuestoID\" FROM dbo.\"Ticket\" WHERE \"ID\" = " + ticket));
            // Section 9101 started with 2 available, and the reservation took one.
            Assert.Equal("1", Sql("SELECT \"CantidadDisponible\" FROM dbo.\"Disponibilidad\" WHERE \"ID\" = 9101"));

            // The seat is taken now: a second reservation of it fails and takes nothing.
            r = Post("CrearReservacion", Boletos("1"), Canal);
            // The failed second attempt leaves CantidadDisponible at 1, so the check for the taken
            // seat runs before anything is subtracted.
            Assert.Equal(HttpStatusCode.InternalServerError, r.StatusCode);
            Assert.Contains("NO ESTA DISPONIBLE", r.Content.ReadAsStringAsync().Result);
            Assert.Equal("1", Sql("SELECT \"CantidadDisponible\" FROM dbo.\"Disponibilidad\" WHERE \"ID\" = 9101"));

            // The cancellation takes the very JSON the reservation returned, deletes the ticket
            // row and gives the place back, bringing the count to 2.
            r = Post("CancelarReservacion", json, Canal);
            Assert.Equal("true", r.Content.ReadAsStringAsync().Result);
            Assert.Equal("0", Sql("SELECT count(*) FROM dbo.\"Ticket\" WHERE \"ID\" = " + ticket));
            Assert.Equal("2", Sql("SELECT \"CantidadDisponible\" FROM dbo.\"Disponibilidad\" WHERE \"ID\" = 9101"));

            // Reserving A1 again shows it is truly free. It is cancelled right away so the seat is
            // left as found.
            r = Post("CrearReservacion", Boletos("1"), Canal);
            Assert.Equal(HttpStatusCode.OK, r.StatusCode);
            Assert.True(Post("CancelarReservacion", r.Content.ReadAsStringAsync().Result, Canal).IsSuccessStatusCode);
        }

        [Fact]
        public void UnCanalQueNoExisteNoReserva()
        {
            // The channel user exists but the password does not match, so no channel is found. The
            // route still answers 200 with the text null, and no ticket is written for seat 9102.
            HttpResponseMessage r = Post("CrearReservacion", Boletos("2"), "{\"Usuario\":\"web9101\",\"Password\":\"otra\"}");
            Assert.Equal(HttpStatusCode.OK, r.StatusCode);
            Assert.Equal("null", r.Content.ReadAsStringAsync().Result);
            Assert.Equal("0", Sql("SELECT count(*) FROM dbo.\"Ticket\" WHERE \"PuestoID\" = 9102"));
        }

        [Fact]
        public void ReservaPorPuestoYPorFuncionLaProtegeYLaReintegra()
        {
            DatosFuncion39001();
            // Reaches section 39001 two ways: by database seat ID 39001, and by row and number B2
            // through CrearReservacionTera. Each takes one of the section's two places, so 0 are
            // left.
            string porPuesto = ReservarPuesto(sitio, 39001);
            string porFuncion = Texto(Form(sitio, "Reservacion/CrearReservacionTera", "boletos", "[{\"TipoentradaID\":39001,\"PuestoFila\":\"B\",\"PuestoNumero\":\"2\",\"DatosAuxiliares\":{\"SeccionID\":39001}}]",
                "canal", CanalWeb, "funcionId", "39001"));
            Assert.Contains("\"Comision\":8", porFuncion);   // the web's 10 % of 80
            string a = Ticket(porPuesto), b = Ticket(porFuncion), ambos = a + "," + b;
            Assert.Equal("39001|39002", Sql("SELECT string_agg(\"PuestoID\"::text, '|' ORDER BY \"PuestoID\") FROM dbo.\"Ticket\" WHERE \"ID\" IN (" + ambos + ")"));
            Assert.Equal("0", Sql("SELECT \"CantidadDisponible\" FROM dbo.\"Disponibilidad\" WHERE \"ID\" = 39001"));

            // Only reserved tickets are protected (in payment); the JS checkout's also takes protected ones.
            Assert.Equal("true", Texto(Form(sitio, "Reservacion/ProtegerReservacion", "boletos", ambos)));
            // The second protect answers false because the tickets are no longer in the reserved
            // status. After a is unprotected, ProtegerReservacionJS accepts one reserved and one
            // protected ticket. Unprotecting both returns both to 8.
            Assert.Equal("false", Texto(Form(sitio, "Reservacion/ProtegerReservacion", "boletos", ambos)));
            Assert.Equal("true", Texto(Form(sitio, "Reservacion/DesprotegerReservacion", "boletos", a)));
            Assert.Equal("true", Texto(Form(sitio, "Reservacion/ProtegerReservacionJS", "boletos", ambos)));
            Assert.Equal("true", Texto(Form(sitio, "Reservacion/DesprotegerReservacion", "boletos", ambos)));
            Assert.Equal("8|8", Sql("SELECT string_agg(\"StatusID\"::text, '|') FROM dbo.\"Ticket\" WHERE \"ID\" IN (" + ambos + ")"));
            // Inserts a payment record listing both ticket IDs, with Monto 176 = 2 × (80 + 8
            // commission). Protecting through this record moves both tickets to 7.
            string registro = Sql("INSERT INTO dbo.\"DetalleRegistro\" (\"Aprobado\", \"CantidadTickets\", \"Fecha\", \"Monto\", \"Tickets\", \"MontoDonacion\", \"MontoTickets\", \"MontoDescuentoPromoCode\") "
                + "VALUES (false, 2, now(), 176, '" + ambos + "', 0, 176, 0) RETURNING \"ID\"");
            Assert.Equal("true", Texto(sitio.Http.GetAsync(sitio.Url + "/Montaje/Reservacion/ProtegerReservacionPorDetalleRegistro?drid=" + registro).Result));
            Assert.Equal("7|7", Sql("SELECT string_agg(\"StatusID\"::text, '|') FROM dbo.\"Ticket\" WHERE \"ID\" IN (" + ambos + ")"));

            // The refund deletes the unsold tickets and gives their seats back.
            Assert.Equal("true", Texto(Form(sitio, "Reservacion/Cancelar", "boletos", porPuesto.TrimEnd(']') + "," + porFuncion.TrimStart('['), "canal", CanalWeb)));
            Assert.Equal("0", Sql("SELECT count(*) FROM dbo.\"Ticket\" WHERE \"ID\" IN (" + ambos + ")"));
            // Both places of section 39001 are back, so the seats are free for other tests.
            Assert.Equal("2", Sql("SELECT \"CantidadDisponible\" FROM dbo.\"Disponibilidad\" WHERE \"ID\" = 39001"));

            // With no form fields at all the route answers 400 with error code 2001.
            HttpResponseMessage r = Form(sitio, "Reservacion/ProtegerReservacion");
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            Assert.Contains("\"Code\":2001", r.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void ReservaMembresiasYSuscripcionesConLaComisionWeb()
        {
            DatosFuncion39001();
            // The membership costs 200 and the web commission is 10 %, which gives 20.
            string membresia = Texto(Form(sitio, "Reservacion/CrearReservacionMembresia", "boletos", "[{\"MembresiaID\":39001}]"));
            Assert.Contains("\"PrecioBase\":200", membresia);
            Assert.Contains("\"Comision\":20", membresia);
            // The new membership ticket has status 8, and vendidos went from 0 to 1, using up the
            // CantidadVender of 1, so the next request answers null.
            Assert.Equal("8|1", Sql("SELECT min(t.\"StatusID\") || '|' || min(m.\"vendidos\") FROM dbo.\"TicketMembresia\" t JOIN dbo.\"Membresia\" m ON m.\"ID\" = t.\"MembresiaID\" WHERE m.\"ID\" = 39001"));
            Assert.Equal("null", Texto(Form(sitio, "Reservacion/CrearReservacionMembresia", "boletos", "[{\"MembresiaID\":39001}]")));   // none left

            // Asks for two subscriptions of package 39001 at 300 each, with a web commission of 10
            // % = 30. Canal here is a plain number, not channel JSON.
            string suscripciones = Texto(Form(sitio, "Reservacion/CrearReservacionSuscripcion", "FacturaSuscripcion", "[{\"SuscripcionID\":39001},{\"SuscripcionID\":39001}]", "Canal", "1"));
            Assert.Contains("\"Comision\":30", suscripciones);
            // Collects the invoice IDs in order. The leading quote in the pattern keeps keys such
            // as SuscripcionID out of the matches.
            var ids = Regex.Matches(suscripciones, "\"ID\":(\\d+)").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal("true", Texto(Form(sitio, "Reservacion/ProtegerReservacionSuscripcion", "FacturaSuscripciones", string.Join(",", ids))));
            Assert.Equal("true", Texto(Form(sitio, "Reservacion/DesprotegerReservacionSuscripcion", "FacturaSuscripciones", ids[0])));
            // ids[1] is still protected, so protecting both again answers false.
            Assert.Equal("false", Texto(Form(sitio, "Reservacion/ProtegerReservacionSuscripcion", "FacturaSuscripciones", string.Join(",", ids))));
            // Only the reserved one is deleted, and it is no longer counted as sold; the protected one is being paid.
            Assert.Equal("true", Texto(Form(sitio, "Reservacion/EliminarReservacionSuscripcion", "FacturaSuscripcion", "[{\"ID\":" + ids[0] + "},{\"ID\":" + ids[1] + "}]", "Canal", "1")));
            // Only ids[1] remains, in status 7, and CantidadVendida is 1.
            Assert.Equal(ids[1] + "|7|1", Sql("SELECT string_agg(f.\"ID\" || '|' || f.\"StatusID\" || '|' || s.\"CantidadVendida\", ';') FROM dbo.\"FacturaSuscripcion\" f JOIN dbo.suscripcion s ON s.\"ID\" = f.\"SuscripcionID\" WHERE s.\"ID\" = 39001"));
        }

        /// <summary>Runs SQL on the site's database (psql) and returns what it prints.</summary>
        internal static string Sql(string sql) => string.Join("\n", EsquemaTests.Psql(sql));
    }
}
