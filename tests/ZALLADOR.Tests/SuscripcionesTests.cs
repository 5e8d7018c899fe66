/*
 * Exercises the subscription endpoints of a running site over HTTP and checks their effects by
 * reading the PostgreSQL tables directly. Before every test, the constructor seeds fixed-ID
 * reference rows: a time zone, two producers, a category, a user, a commission, one event and one
 * show. Grupo and Suscripcion create a fresh group and package through the API. Each test then
 * calls further endpoints and compares query results, including the field-change history read by
 * Historial. Post, Get and Texto block on the fixture's shared client, and Texto fails the test on
 * any non-200 status, putting the body in the message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// Subscription packages (Montaje/Suscripcion) as the back office and the web shop call them
    /// over HTTP: groups of packages, packages with their shows and membership promo codes, the
    /// release of stale reservations and of a buyer's marked tickets; a sale of two packages paid in
    /// one gateway transaction (Montaje/TransaccionSuscripcion), and a purchase record read for its total and approved
    /// by a transaction of its own.
    /// </summary>
    [Collection("Sitio")]
    public class SuscripcionesTests
    {
        /// <summary>
        /// Fixture shared by every test class in the "Sitio" collection; xUnit runs those classes
        /// one after another, so the fixed seed IDs do not race.
        /// </summary>
        readonly Sitio sitio;
        public SuscripcionesTests(Sitio sitio)
        {
            this.sitio = sitio;
            // xUnit builds a new instance for each test, so this runs before every test. ON
            // CONFLICT DO NOTHING lets the inserts repeat without failing. The replica role
            // disables PostgreSQL triggers, including foreign-key checks, so rows can reference
            // IDs that were never inserted.
            SgbReservacionTests.Sql(@"SET session_replication_role = replica;
INSERT INTO dbo.""TimeZone"" (""ID"", ""Nombre"", ""Tiempo"") VALUES ('TZ9801', 'America/Caracas', '-04:00') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Productora"" (""ID"", ""Nombre"", ""StatusID"") VALUES (9801, 'Productora 9801', 1), (9802, 'Productora 9802', 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Categoria"" (""ID"", ""StatusID"") VALUES (9801, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Usuario"" (""ID"", ""StatusID"", ""AdministradorReportesIntranet"", ""Login"") VALUES (9801, 1, false, 'suscripcion9801') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Comision"" (""ID"", ""Valor"", ""EsPorcentual"") VALUES (9801, 5, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Evento"" (""ID"", ""Nombre"", ""StatusID"", ""Ano"", ""CategoriaID"", ""CensuraID"", ""GeneroID"", ""LastModified"", ""PrincipalElrodex"", ""Rating"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""esCancha"", ""esElroDex"", ""esTour"")
  VALUES (9801, 'Temporada 9801', 1, 2026, 9801, 1, 1, now(), false, 0, true, true, false, false, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Funcion"" (""ID"", ""StatusID"", ""ProductoraID"", ""ComisionMaxima"", ""DistribucionID"", ""EventoID"", ""Fecha"", ""FechaFinVentaDisponibilidad"", ""Gratuito"", ""LastModified"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""PorcentajeImpuestoMunicipal"", ""CantidadMaximaEntradas"", ""Numero"", ""TimeZoneID"")
  VALUES (9801, 1, 9801, 1, 1, 9801, '2026-03-01 23:00', '2026-03-01', false, now(), true, true, 0, 10, 1, 'TZ9801') ON CONFLICT DO NOTHING;");
        }

        HttpResponseMessage Post(string ruta, params string[] campos)
        {
            // Reads campos as alternating name and value. For example, {"ID","5"} becomes the
            // single field ID=5. With an odd count, the integer division drops the last name.
            var form = new FormUrlEncodedContent(Enumerable.Range(0, campos.Length / 2).Select(i => new KeyValuePair<string, string>(campos[2 * i], campos[2 * i + 1])));
            // Every route here is relative to the Montaje/Suscripcion controller; the
            // TransaccionSuscripcion tests build their URLs by hand.
            return sitio.Http.PostAsync(sitio.Url + "/Montaje/Suscripcion/" + ruta, form).Result;
        }

        static string Texto(HttpResponseMessage r)
        {
            string cuerpo = r.Content.ReadAsStringAsync().Result;
            // The body is read before the assertion so that an error page appears in the failure
            // message.
            Assert.True(r.StatusCode == HttpStatusCode.OK, r.StatusCode + " " + cuerpo);
            return cuerpo;
        }

        HttpResponseMessage Get(string ruta) => sitio.Http.GetAsync(sitio.Url + "/Montaje/Suscripcion/" + ruta).Result;

        /// <summary>
        /// Returns one "Campo|DatoAnterior|DatoNuevo|StatusID" string per history row of the given
        /// table and record, ordered by row ID. Expected arrays therefore list changes in the order
        /// they were written.
        /// </summary>
        static string[] Historial(string tabla, int id) => EsquemaTests.Psql(
            "SELECT \"Campo\" || '|' || \"DatoAnterior\" || '|' || \"DatoNuevo\" || '|' || \"StatusID\" FROM dbo.\"HistorialDeCambios\" WHERE \"Tabla\" = '" + tabla + "' AND \"TablaRegistrioID\" = " + id + " ORDER BY \"ID\"");

        int Grupo(string nombre)
        {
            // The group travels as one JSON string in the GrupoSuscripcion form field under
            // producer 9801. The created group comes back as JSON, and its ID is the return value.
            var g = JObject.Parse(Texto(Post("AgregarGruposuscripcion", "GrupoSuscripcion", "{\"Productor\":{\"ID\":9801},\"Nombre\":\"" + nombre + "\",\"DescripcionEspanol\":\"Temporada\",\"DescripcionIngles\":\"Season\",\"CategorisID\":9801,\"TituloEspanol\":\"Abono\",\"TituloIngles\":\"Pass\",\"StatusID\":1,\"UsuarioID\":9801}")));
            return (int)g["ID"];
        }

        /// <summary>
        /// Builds a package JSON with one event (9801) holding one show (9801). Its sale window is
        /// open long past the test run, and MaximoPortalWeb is 40, the web quota used by the quota
        /// test. An id of 0 is used for creation. descuento becomes that show's percentage
        /// DescuentoTicketAdicional.
        /// </summary>
        static string Paquete(int id, int grupo, string nombre, decimal precio, int descuento) =>
            "{\"ID\":" + id + ",\"Nombre\":\"" + nombre + "\",\"StatusID\":1,\"Items\":\"4 funciones\",\"ItemsIngles\":\"4 shows\",\"MensajeEspanol\":\"Hola\",\"MensajeIngles\":\"Hi\",\"MontoOriginal\":100,"
            + "\"FechaDesde\":\"2026-03-01T00:00:00\",\"FechaFin\":\"2026-06-01T00:00:00\",\"FechaInicioVenta\":\"2026-01-01T00:00:00\",\"FechaFinVenta\":\"2099-06-01T00:00:00\","
            + "\"CantidadTicketsporSuscripcion\":4,\"PrecioBase\":" + precio + ",\"ComisionID\":9801,\"ComisionWebID\":9801,\"CantidadMaximaAVender\":50,\"URL\":\"abono\",\"FantasyNameFecha\":\"Marzo a junio\","
            + "\"CantidadTicketsDescuento\":2,\"MaximoPortalWeb\":40,\"GrupoSuscripcion\":{\"ID\":" + grupo + "},\"TimeZoneID\":\"TZ9801\",\"UsuarioID\":9801,"
            + "\"Eventos\":[{\"EventoID\":9801,\"StatusID\":1,\"funciones\":[{\"FuncionID\":9801,\"StatusID\":1,\"DescuentoTicketAdicional\":" + descuento + ",\"Porcentual\":true,\"DescuentoFuncion\":false}]}]}";

        /// <summary>
        /// Every package created this way starts with PrecioBase 80 and a show discount of 10, the
        /// values the later assertions compare against.
        /// </summary>
        int Suscripcion(int grupo, string nombre) => (int)JObject.Parse(Texto(Post("Agregar", "Suscripcion", Paquete(0, grupo, nombre, 80, 10))))["ID"];

        [Fact]
        public void GrupoAgregarObtenerActualizarYBuscar()
        {
            // An eight-hex-digit suffix keeps names unique, because rows from earlier runs stay in
            // the database.
            string n = Guid.NewGuid().ToString("N").Substring(0, 8);
            int id = Grupo("Abono " + n);
            var g = JObject.Parse(Texto(Post("ObtenerGrupoPorID", "ID", id.ToString())));
            Assert.Equal("Abono " + n, (string)g["Nombre"]);
            Assert.Equal(9801, (int)g["Productor"]["ID"]);
            Assert.Equal("Season", (string)g["DescripcionIngles"]);
            // A new group leaves exactly one history row, with empty field and values and status
            // 18.
            Assert.Equal(new[] { "|||18" }, Historial("GrupoSuscripcion", id));

            // The update moves the group to producer 9802 and renames it; the other fields are
            // sent unchanged.
            Texto(Post("ActualizarGruposuscripcion", "GrupoSuscripcion", "{\"ID\":" + id + ",\"Productor\":{\"ID\":9802},\"Nombre\":\"Pase " + n + "\",\"DescripcionEspanol\":\"Temporada\",\"DescripcionIngles\":\"Season\",\"CategorisID\":9801,\"TituloEspanol\":\"Abono\",\"TituloIngles\":\"Pass\",\"StatusID\":1,\"UsuarioID\":9801}"));
            g = JObject.Parse(Texto(Post("ObtenerGrupoPorID", "ID", id.ToString())));
            Assert.Equal("Pase " + n, (string)g["Nombre"]);
            Assert.Equal(9802, (int)g["Productor"]["ID"]);
            // Only the changed Nombre and ProductorID are logged with status 19. An Imagen row
            // with identical old and new text is also expected, even though no image was sent.
            Assert.Equal(new[] { "|||18", "Nombre|Abono " + n + "|Pase " + n + "|19", "ProductorID|9801|9802|19", "Imagen|Posible cambio de imagen|Posible cambio de imagen|19" }, Historial("GrupoSuscripcion", id));

            // Search is by producer. After the move, the group appears under 9802 and no longer
            // under 9801.
            Assert.Contains(JArray.Parse(Texto(Post("BuscarGruposSuscripcion", "ProductoraID", "9802"))), x => (int)x["ID"] == id && (string)x["Nombre"] == "Pase " + n);
            Assert.DoesNotContain(JArray.Parse(Texto(Post("BuscarGruposSuscripcion", "ProductoraID", "9801"))), x => (int)x["ID"] == id);
            // With 1000 rows per page, the group's page is expected to be the only page.
            var pagina = JObject.Parse(Texto(Post("obtenerPaginadoGruposSuscripcion", "ProductoraID", "9802", "Pagina", "1", "Cantidad", "1000")));
            Assert.Contains((JArray)pagina["GrupoSuscripcion"], x => (int)x["ID"] == id);
            Assert.Equal(1, (int)pagina["CantidadPaginas"]);
        }

        [Fact]
        public void SuscripcionAgregarObtenerYActualizar()
        {
            string n = Guid.NewGuid().ToString("N").Substring(0, 8);
            int grupo = Grupo("Grupo " + n);
            int id = Suscripcion(grupo, "Platea " + n);
            // Creating a package logs the same single empty-valued status-18 row that a group
            // does.
            Assert.Equal(new[] { "|||18" }, Historial("Suscripcion", id));

            var s = JObject.Parse(Texto(Get("ObtenerPorID?ID=" + id)));
            Assert.Equal("Platea " + n, (string)s["Nombre"]);
            Assert.Equal(80m, (decimal)s["PrecioBase"]);
            Assert.Equal("America/Caracas", (string)s["TimeZoneNombre"]);
            // Stored in UTC from the package's zone and shown back in that zone.
            Assert.Equal(new DateTime(2026, 3, 1, 0, 0, 0, DateTimeKind.Utc), ((DateTime)s["FechaDesde"]).ToUniversalTime());
            // Midnight at the seeded -04:00 offset is stored as 04:00 in the column: 00:00 plus
            // four hours.
            Assert.Equal(new[] { "2026-03-01 04:00:00" }, EsquemaTests.Psql("SELECT \"FechaDesde\" FROM dbo.suscripcion WHERE \"ID\" = " + id));
            // Single also asserts that the package came back with exactly one show.
            var funcion = (JObject)((JArray)s["Eventos"][0]["funciones"]).Single();
            Assert.Equal(9801, (int)s["Eventos"][0]["EventoID"]);
            Assert.Equal(10, (int)funcion["DescuentoTicketAdicional"]);
            // Each show with a discount gets the MEMBERSHIP promo code of that value.
            string promo = EsquemaTests.Psql("SELECT \"PromocodeID\" FROM dbo.\"FuncionSuscripcion\" WHERE \"ID\" = " + (int)funcion["ID"])[0];
            // The promo joined to its codes must yield exactly one row: value 10.00, percentage
            // true, code MEMBERSHIP. A second code row would make the arrays differ.
            Assert.Equal(new[] { "10.00|true|MEMBERSHIP" }, EsquemaTests.Psql("SELECT p.\"Valor\" || '|' || p.\"EsPorcentual\" || '|' || c.\"Code\" FROM dbo.\"PromoCode\" p JOIN dbo.\"Codes\" c ON c.\"PromoCodeID\" = p.\"ID\" WHERE p.\"ID\" = " + promo));

            Assert.Equal("Platea " + n, (string)JObject.Parse(Texto(Get("ObtenerPorIDWeb?ID=" + id)))["Nombre"]);
            // This listing fills EventoNombre from the seeded event. Single asserts that the group
            // holds only this package.
            Assert.Equal("Temporada 9801", (string)JArray.Parse(Texto(Get("ObtenerPorGruposuscripcionID?ID=" + grupo))).Single()["Eventos"][0]["EventoNombre"]);
            Assert.Equal("Platea " + n, (string)JArray.Parse(Texto(Get("ObtenerPorGruposuscripcionIDSGB?ID=" + grupo))).Single()["Nombre"]);
            // The web group list carries the producer's name, which comes from the constructor
            // seed.
            Assert.Contains(JArray.Parse(Texto(Get("ObtenerWeb"))), g => (int)g["ID"] == grupo && (string)g["Productor"]["Nombre"] == "Productora 9801");

            // Same ID and group, with name, price and discount changed to Palco, 90 and 15.
            Texto(Post("Actualizar", "Suscripcion", Paquete(id, grupo, "Palco " + n, 90, 15)));
            s = JObject.Parse(Texto(Get("ObtenerPorID?ID=" + id)));
            Assert.Equal("Palco " + n, (string)s["Nombre"]);
            Assert.Equal(90m, (decimal)s["PrecioBase"]);
            Assert.Equal(15, (int)s["Eventos"][0]["funciones"][0]["DescuentoTicketAdicional"]);
            int fs = (int)s["Eventos"][0]["funciones"][0]["ID"];
            // Only the two changed package fields are logged. The old price reads 80.00 as stored,
            // and the new one reads 90 as sent.
            Assert.Equal(new[] { "|||18", "Nombre|Platea " + n + "|Palco " + n + "|19", "PrecioBase|80.00|90|19" }, Historial("Suscripcion", id));
            string nuevoPromo = EsquemaTests.Psql("SELECT \"PromocodeID\" FROM dbo.\"FuncionSuscripcion\" WHERE \"ID\" = " + fs)[0];
            // Changing the discount gives the show a new promo code, so the old code is left
            // untouched.
            Assert.Equal(new[] { "DescuentoTicketAdicional|10|15|19", "PromocodeID|" + promo + "|" + nuevoPromo + "|19" }, Historial("FuncionSuscripcion", fs));
            // The new code carries the new value: 15 becomes 15.00.
            Assert.Equal(new[] { "15.00" }, EsquemaTests.Psql("SELECT \"Valor\" FROM dbo.\"PromoCode\" WHERE \"ID\" = " + nuevoPromo));
        }

        [Fact]
        public void ObtenerPorIDWebSoloConCupoEnLaWebYFaltasDeParametro()
        {
            int id = Suscripcion(Grupo("Cupo"), "Cupo");
            // With MaximoPortalWeb at 40, 39 sold leaves one place on the web, so the web lookup
            // still returns the package.
            EsquemaTests.Psql("UPDATE dbo.suscripcion SET \"CantidadVendida\" = 39 WHERE \"ID\" = " + id);
            Assert.Equal(id, (int)JObject.Parse(Texto(Get("ObtenerPorIDWeb?ID=" + id)))["ID"]);
            EsquemaTests.Psql("UPDATE dbo.suscripcion SET \"CantidadVendida\" = 40 WHERE \"ID\" = " + id);
            // At 40 sold the web quota is used up, and the web lookup answers with the literal
            // body null. The back-office lookup below ignores the quota.
            Assert.Equal("null", Texto(Get("ObtenerPorIDWeb?ID=" + id)));
            Assert.Equal(id, (int)JObject.Parse(Texto(Get("ObtenerPorID?ID=" + id)))["ID"]);

            // All four requests are sent while the array is built. Each carries only an unexpected
            // field, so the expected one is missing, and each must answer 400 with code 2001.
            foreach (var r in new[] { Post("Agregar", "otro", "x"), Post("AgregarGruposuscripcion", "otro", "x"), Post("ActualizarGruposuscripcion", "otro", "x"), Post("BuscarGruposSuscripcion", "otro", "x") })
            {
                Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
                Assert.Equal(2001, (int)JObject.Parse(r.Content.ReadAsStringAsync().Result)["Code"]);
            }
            // A present but non-numeric ID gives a different code, 2002, with the same 400 status.
            var mal = Get("ObtenerPorID?ID=x");
            Assert.Equal(HttpStatusCode.BadRequest, mal.StatusCode);
            Assert.Equal(2002, (int)JObject.Parse(mal.Content.ReadAsStringAsync().Result)["Code"]);
        }

        [Fact]
        public void ActualizarSuscripcionLiberaLasReservasDeMasDe12Minutos()
        {
            int id = Suscripcion(Grupo("Reservas"), "Reservas");
            // Three invoices count as sold. 9801 has status 8 and is twenty minutes old, 9802 has
            // status 8 and is new, and 9803 is old but has status 4. Seconds are truncated so that
            // stored and compared times match.
            SgbReservacionTests.Sql("UPDATE dbo.suscripcion SET \"CantidadVendida\" = 3 WHERE \"ID\" = " + id + @";
INSERT INTO dbo.""FacturaSuscripcion"" (""ID"", ""SuscripcionID"", ""Precio"", ""Comision"", ""StatusID"", ""Fecha"")
  VALUES (9801, " + id + ", 80, 5, 8, date_trunc('second', now()) - interval '20 minutes'), (9802, " + id + ", 80, 5, 8, date_trunc('second', now())), (9803, " + id + ", 80, 5, 4, date_trunc('second', now()) - interval '20 minutes');");
            Assert.Equal("true", Texto(Get("ActualizarSuscripcion")));
            // Only 9801 is released: old enough and in status 8. 9803 stays despite its age.
            Assert.Equal(new[] { "9802", "9803" }, EsquemaTests.Psql("SELECT \"ID\" FROM dbo.\"FacturaSuscripcion\" WHERE \"SuscripcionID\" = " + id + " ORDER BY 1"));
            // Releasing one invoice lowers the sold count from 3 to 2.
            Assert.Equal(new[] { "2" }, EsquemaTests.Psql("SELECT \"CantidadVendida\" FROM dbo.suscripcion WHERE \"ID\" = " + id));
        }

        [Fact]
        public void DesmarcarCompraSuscripcionDevuelveLasComprasDeLosTickets()
        {
            int id = Suscripcion(Grupo("Desmarcar"), "Desmarcar");
            // A buyer (consumer 1) has three marked tickets under one event counter that records 3
            // purchases and 2 discounted. Ticket 9802 is discounted; the other two are not.
            SgbReservacionTests.Sql(@"SET session_replication_role = replica;
INSERT INTO dbo.""ConsumidorSuscripcion"" (""ID"", ""ConsumidorID"", ""FacturaID"", ""SuscriptionID"") VALUES (9801, 1, 1, " + id + @");
INSERT INTO dbo.""DisponibliddadSuscripcionEventoConsumidor"" (""ID"", ""EventoID"", ""CantidadComprasPorSuscripcion"", ""CantidadComprasDescuento"", ""ConsumidorSuscripcionID"", ""CantidadComprasPorSuscripcionPermitidas"", ""CantidadComprasDescuentoPermitidas"")
  VALUES (9801, 9801, 3, 2, 9801, 4, 2);
INSERT INTO dbo.""DisponibliddadSuscripcionEventoConsumidorTicket"" (""ID"", ""DisponibliddadSuscripcionEventoConsumidorID"", ""TicketID"", ""Descuento"")
  VALUES (9801, 9801, 9801, false), (9802, 9801, 9802, true), (9803, 9801, 9803, false);");
            // Unmarks 9801 (plain), 9802 (discounted) and 9999, which is not marked anywhere.
            Assert.Equal("true", Texto(Post("DesmarcarCompraSucripcion", "Tickets", "[{\"Ticketid\":9801,\"Descuento\":false},{\"Ticketid\":9802,\"Descuento\":true},{\"Ticketid\":9999,\"Descuento\":false}]", "ConsumidorID", "1")));
            // The two known tickets are removed, and only 9803 is left.
            Assert.Equal(new[] { "9803" }, EsquemaTests.Psql("SELECT \"TicketID\" FROM dbo.\"DisponibliddadSuscripcionEventoConsumidorTicket\" WHERE \"DisponibliddadSuscripcionEventoConsumidorID\" = 9801"));
            // Each counter drops by the tickets of its kind: 3 to 2 for one plain ticket and 2 to
            // 1 for one discounted ticket. The unknown 9999 changes nothing.
            Assert.Equal(new[] { "2|1" }, EsquemaTests.Psql("SELECT \"CantidadComprasPorSuscripcion\" || '|' || \"CantidadComprasDescuento\" FROM dbo.\"DisponibliddadSuscripcionEventoConsumidor\" WHERE \"ID\" = 9801"));
        }

        [Fact]
        public void RegistroConSuTotalYTransaccionAprobada()
        {
            string ruta = sitio.Url + "/Montaje/TransaccionSuscripcion/";
            int id = Suscripcion(Grupo("Registro"), "Registro");
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "Registro", "{\"SuscripcionID\":" + id + ",\"CantidadFacturaSuscripcion\":2,\"Monto\":160.5,\"email\":\"abono40201@correo.com\",\"FacturaSuscripcionIDs\":\"40201,40202\"}" } });
            // The response body is the new purchase record's ID as plain text, used directly in
            // later URLs.
            string registro = Texto(sitio.Http.PostAsync(ruta + "AgregarDetalleRegistro", form).Result);
            // The total is read back as a bare JSON number and equals the Monto sent, 160.5.
            Assert.Equal(160.5m, (decimal)JToken.Parse(Texto(sitio.Http.GetAsync(ruta + "ObtenerTotalTransaccionSuscripcion?DetalleRegistroID=" + registro).Result)));

            form = new FormUrlEncodedContent(new Dictionary<string, string> { { "Transaccion", "{\"Monto\":160.5,\"numero\":\"4111111111111111\",\"BankMessage\":\"Approved\",\"TransactionId\":\"T-40201\",\"DetalleRegistroSuscripcionID\":" + registro + ",\"MerchantID\":1}" } });
            // The transaction refers to the purchase record, and the body returned is the new
            // transaction's ID.
            string transaccion = Texto(sitio.Http.PostAsync(ruta + "RegistrarSoloTransaccionesSuscripcion", form).Result);
            // The stored card number keeps only its first six and last four digits. The amount is
            // stored with four decimals, and the purchase record becomes Aprobado.
            Assert.Equal(new[] { "411111******1111|160.5000|true" }, EsquemaTests.Psql("SELECT t.\"NumeroTarjeta\" || '|' || t.\"Monto\" || '|' || d.\"Aprobado\" FROM dbo.\"Transaccion\" t JOIN dbo.\"DetalleRegistroSuscripcion\" d ON d.\"ID\" = t.\"DetalleRegistroSuscripcionID\" WHERE t.\"ID\" = " + transaccion));

            // An empty DetalleRegistroID is treated like an absent one: 400 with code 2001.
            var falta = sitio.Http.GetAsync(ruta + "ObtenerTotalTransaccionSuscripcion?DetalleRegistroID=").Result;
            Assert.Equal(HttpStatusCode.BadRequest, falta.StatusCode);
            Assert.Equal(2001, (int)JObject.Parse(falta.Content.ReadAsStringAsync().Result)["Code"]);
        }

        [Fact]
        public void RegistrarTransaccionFacturaPagaLaFacturaConElMontoDeLaTransaccion()
        {
            int id = Suscripcion(Grupo("Venta"), "Venta");
            // Record 37001 asks 286 for two invoices of price 138 plus commission 5 each; 2 × 143
            // = 286. The merchant, payment type and consumer exist only to be referenced.
            SgbReservacionTests.Sql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Merchant"" (""ID"") VALUES (37001);
INSERT INTO dbo.""TipoPago"" (""ID"", ""StatusID"", ""Nombre"") VALUES (37001, 1, 'Tarjeta');
INSERT INTO dbo.""Consumidor"" (""ID"", ""StatusID"", ""Acreditado"", ""FechaRegistro"", ""Guest"", ""RecibeBoletin"", ""Email"") VALUES (37001, 1, false, now(), false, false, 'abono37001@correo.com');
INSERT INTO dbo.""DetalleRegistroSuscripcion"" (""ID"", ""Aprobado"", ""SuscripcionID"", ""CantidadFacturaSuscripcion"", ""Fecha"", ""Monto"", ""FaturasSuscripcionIDs"") VALUES (37001, false, " + id + @", 2, date_trunc('second', now()), 286, '37001,37002');
INSERT INTO dbo.""FacturaSuscripcion"" (""ID"", ""SuscripcionID"", ""Precio"", ""Comision"", ""StatusID"", ""Fecha"") VALUES (37001, " + id + ", 138, 5, 8, date_trunc('second', now())), (37002, " + id + ", 138, 5, 8, date_trunc('second', now()));");
            // The transaction names the consumer, a single merchant payment of 286 against record
            // 37001, and the two invoices to settle.
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "Transaccion", "{\"consumidor\":{\"ID\":37001,\"Email\":\"abono37001@correo.com\",\"Nombre\":\"Ana\",\"Apellido\":\"Paz\"},\"tipoPagoID\":37001," +
                "\"Merchant\":[{\"Monto\":286,\"numero\":\"4111111111111111\",\"BankMessage\":\"Approved\",\"BankResponseCode\":\"100\",\"DetalleRegistroSuscripcionID\":37001,\"MerchantID\":37001}],\"FacturaSuscripcion\":[{\"ID\":37001},{\"ID\":37002}]}" } });
            // The response carries an Error flag and the transaction ID that the payment rows
            // point to.
            var r = JObject.Parse(Texto(sitio.Http.PostAsync(sitio.Url + "/Montaje/TransaccionSuscripcion/RegistrarTransaccionFactura", form).Result));
            Assert.False((bool)r["Error"]);
            // The invoice of both packages and its payment, each of the transaction's 286.
            Assert.Equal(new[] { "286.00|286.0000|37001:4,37002:4" }, EsquemaTests.Psql("SELECT f.\"MontoTotal\" || '|' || p.\"Monto\" || '|' || " +
                "(SELECT string_agg(\"ID\" || ':' || \"StatusID\", ',' ORDER BY \"ID\") FROM dbo.\"FacturaSuscripcion\" WHERE \"FacturaID\" = f.\"ID\") FROM dbo.\"Pago\" p JOIN dbo.\"FacturaPago\" fp ON fp.\"PagoID\" = p.\"ID\" JOIN dbo.\"Factura\" f ON f.\"ID\" = fp.\"FacturaID\" WHERE p.\"TransaccionID\" = " + (int)r["ID"]));

            // A buyer with neither a consumer nor a client record: the invoice takes the order's e-mail.
            SgbReservacionTests.Sql(@"SET session_replication_role = replica;
INSERT INTO dbo.""DetalleRegistroSuscripcion"" (""ID"", ""Aprobado"", ""SuscripcionID"", ""CantidadFacturaSuscripcion"", ""Fecha"", ""Monto"", ""FaturasSuscripcionIDs"", ""Email"") VALUES (37003, false, " + id + @", 1, date_trunc('second', now()), 143, '37003', 'invitado37003@correo.com');
INSERT INTO dbo.""FacturaSuscripcion"" (""ID"", ""SuscripcionID"", ""Precio"", ""Comision"", ""StatusID"", ""Fecha"") VALUES (37003, " + id + ", 138, 5, 8, date_trunc('second', now()));");
            // Consumer ID 0 means no consumer record is involved in this sale.
            form = new FormUrlEncodedContent(new Dictionary<string, string> { { "Transaccion", "{\"consumidor\":{\"ID\":0},\"tipoPagoID\":37001," +
                "\"Merchant\":[{\"Monto\":143,\"numero\":\"4111111111111111\",\"BankMessage\":\"Approved\",\"BankResponseCode\":\"100\",\"DetalleRegistroSuscripcionID\":37003,\"MerchantID\":37001}],\"FacturaSuscripcion\":[{\"ID\":37003}]}" } });
            r = JObject.Parse(Texto(sitio.Http.PostAsync(sitio.Url + "/Montaje/TransaccionSuscripcion/RegistrarTransaccionFactura", form).Result));
            Assert.False((bool)r["Error"]);
            // The invoice's client e-mail is the one stored on record 37003, and the payment
            // equals the transaction's 143.
            Assert.Equal(new[] { "invitado37003@correo.com|143.0000" }, EsquemaTests.Psql("SELECT f.\"EmailCliente\" || '|' || p.\"Monto\" FROM dbo.\"Pago\" p JOIN dbo.\"FacturaPago\" fp ON fp.\"PagoID\" = p.\"ID\" " +
                "JOIN dbo.\"Factura\" f ON f.\"ID\" = fp.\"FacturaID\" WHERE p.\"TransaccionID\" = " + (int)r["ID"]));

            // Such a buyer's approved transaction, invoiced by VerificarTransaccion under the card holder's name.
            SgbReservacionTests.Sql(@"SET session_replication_role = replica;
INSERT INTO dbo.""DetalleRegistroSuscripcion"" (""ID"", ""Aprobado"", ""SuscripcionID"", ""CantidadFacturaSuscripcion"", ""Fecha"", ""Monto"", ""FaturasSuscripcionIDs"", ""Email"") VALUES (37004, false, " + id + @", 1, date_trunc('second', now()), 143, '37004', 'invitado37004@correo.com');
INSERT INTO dbo.""FacturaSuscripcion"" (""ID"", ""SuscripcionID"", ""Precio"", ""Comision"", ""StatusID"", ""Fecha"") VALUES (37004, " + id + ", 138, 5, 8, date_trunc('second', now()));");
            // Only the gateway transaction is recorded here, with a card-holder name and no
            // consumer.
            form = new FormUrlEncodedContent(new Dictionary<string, string> { { "Transaccion", "{\"Monto\":143,\"numero\":\"4111111111111111\",\"BankMessage\":\"Approved\",\"BankResponseCode\":\"100\",\"TarjetaHabiente\":\"Eva Luna\",\"DetalleRegistroSuscripcionID\":37004,\"MerchantID\":37001}" } });
            string transaccion = Texto(sitio.Http.PostAsync(sitio.Url + "/Montaje/TransaccionSuscripcion/RegistrarSoloTransaccionesSuscripcion", form).Result);
            // VerificarTransaccion returns the same transaction ID that was just recorded, and it
            // raises the invoice for record 37004.
            Assert.Equal(transaccion, Texto(sitio.Http.GetAsync(sitio.Url + "/Montaje/TransaccionSuscripcion/VerificarTransaccion?detalleregistrosuscripcionid=37004&usuarioid=1").Result));
            // The invoice takes its client name from TarjetaHabiente, is paid 143, and moves
            // invoice 37004 to status 4.
            Assert.Equal(new[] { "Eva Luna|143.0000|37004:4" }, EsquemaTests.Psql("SELECT f.\"NombreCliente\" || '|' || p.\"Monto\" || '|' || (SELECT string_agg(\"ID\" || ':' || \"StatusID\", ',') FROM dbo.\"FacturaSuscripcion\" WHERE \"FacturaID\" = f.\"ID\") " +
                "FROM dbo.\"Pago\" p JOIN dbo.\"FacturaPago\" fp ON fp.\"PagoID\" = p.\"ID\" JOIN dbo.\"Factura\" f ON f.\"ID\" = fp.\"FacturaID\" WHERE p.\"TransaccionID\" = " + transaccion));
        }
    }
}
