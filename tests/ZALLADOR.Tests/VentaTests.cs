/*
 * Checks Montaje/Venta by seeding fixed-ID rows (30001 and up) into PostgreSQL and then reading
 * what each operation sends. The constructor runs before every test, since xUnit makes a new
 * instance for each, and ON CONFLICT DO NOTHING lets it run again over rows that are already
 * there. Setting session_replication_role to replica disables triggers, including PostgreSQL's
 * foreign-key triggers, so rows can go in any order and can refer to keys such as 1 that this file
 * never creates. Most tests send a mail to a fresh address from Correo, then Archivo and Recibido
 * find the newest matching file in the Maildir written since inicio and decode it for text checks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using MimeKit;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// Montaje/Venta over HTTP: the confirmation mails of a sale (again to another address, the orders whose mail
    /// has not gone out, the skin's, a free sale's, a subscription's), each read at the SMTP stand-in with the
    /// order's data; a sale returned; the faults of a missing order or e-mail. Its own rows: ids 30001-30005 on a
    /// show (30001, and the free 30002) at a venue of its own.
    /// </summary>
    [Collection("Sitio")]
    public class VentaTests
    {
        /// <summary>
        /// Shared fixture that supplies the HttpClient and the site's base URL.
        /// </summary>
        readonly Sitio sitio;
        /// <summary>
        /// Lower bound for mail file times, so mails from earlier tests are skipped; the two
        /// seconds before construction leave slack for a mail written just around that moment.
        /// </summary>
        readonly DateTime inicio = DateTime.UtcNow.AddSeconds(-2);
        public VentaTests(Sitio sitio)
        {
            this.sitio = sitio;
            // One batch: country 19, a time zone, city, address, venue, a room with six seats of
            // capacity, a layout, zone and section (gate 'Puerta 3'), seats F-7, F-8, G-1 and G-2,
            // the show, two performances (30002 free), and ticket types Adulto at 15000 and
            // Invitado at 0.
            Sql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Pais"" (""ID"", ""Nombre"", ""Moneda"", ""ISO"", ""NombreEspañol"", ""PorDefecto"", ""MostrarDecimales"") VALUES (19, 'Chile', 'Peso', 'CLP', 'Chile', false, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TimeZone"" VALUES ('SCL30001', 'America/Santiago', '-03:00', NULL) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""CiudadRecinto"" (""ID"", ""Ciudad"", ""Estado"", ""PaisID"", ""ContieneImagen"", ""PorDefecto"") VALUES (30001, 'Valparaiso', 'Quinta Region', 19, false, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Direccion"" (""ID"", ""CiudadRecintoID"", ""Calle1"", ""Calle2"", ""Zipcode"") VALUES (30001, 30001, 'Avenida Brasil 30', 'Piso 2', '2340000') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Recinto"" (""ID"", ""Nombre"", ""NumeroSalas"", ""StatusID"", ""DireccionID"") VALUES (30001, 'Teatro Treinta', 1, 1, 30001) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Sala"" (""ID"", ""StatusID"", ""RecintoID"", ""Capacidad"", ""Nombre"") VALUES (30001, 1, 30001, 6, 'Sala Mayor') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Distribucion"" (""ID"", ""StatusID"", ""ConMapaHTML"", ""IsListBestSeat"", ""IsMap"", ""SalaID"", ""LastModified"") VALUES (30001, 1, false, false, false, 30001, now()) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Zona"" (""ID"", ""StatusID"", ""DistribucionID"", ""Nombre"", ""Orden"", ""Peso"") VALUES (30001, 1, 30001, 'Platea', 1, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Seccion"" (""ID"", ""StatusID"", ""Capacidad"", ""MostrarInvertido"", ""Nombre"", ""Peso"", ""ZonaID"", ""LastModified"", ""Puerta"") VALUES (30001, 1, 6, false, 'Platea Baja', 1, 30001, now(), 'Puerta 3') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Puesto"" (""ID"", ""Fila"", ""Numero"", ""Peso"", ""Color"", ""SeccionID"", ""StatusID"", ""Ponderacion"", ""Numeracion"")
  VALUES (30001, 'F', '7', 1, '000000', 30001, 1, 1, 1), (30002, 'F', '8', 1, '000000', 30001, 1, 1, 2), (30003, 'G', '1', 1, '000000', 30001, 1, 1, 3), (30004, 'G', '2', 1, '000000', 30001, 1, 1, 4) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Evento"" (""ID"", ""StatusID"", ""Ano"", ""CategoriaID"", ""CensuraID"", ""GeneroID"", ""LastModified"", ""Nombre"", ""PrincipalElrodex"", ""Rating"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""esCancha"", ""esElroDex"", ""esTour"")
  VALUES (30001, 1, 2026, 1, 1, 1, now(), 'Opera Treinta', false, 0, true, true, false, false, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Funcion"" (""ID"", ""StatusID"", ""ProductoraID"", ""ComisionMaxima"", ""DistribucionID"", ""EventoID"", ""Fecha"", ""FechaFinVentaCanales"", ""FechaFinVentaDisponibilidad"", ""Gratuito"", ""LastModified"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""PorcentajeImpuestoMunicipal"", ""CantidadMaximaEntradas"", ""Numero"", ""TimeZoneID"")
  VALUES (30001, 1, 1, 1, 30001, 30001, '2026-11-20 23:30', '2026-11-20 20:00', '2026-11-20 20:00', false, now(), true, true, 0, 10, 1, 'SCL30001'),
         (30002, 1, 1, 1, 30001, 30001, '2026-11-21 23:30', '2026-11-21 20:00', '2026-11-21 20:00', true, now(), true, true, 0, 10, 2, 'SCL30001') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TipoEntrada"" (""ID"", ""StatusID"", ""EtapaID"", ""CantidadCuponeras"", ""EsCortesia"", ""EsEspecial"", ""Estandard"", ""ExcentoIVA"", ""FechaInicioVenta"", ""FormatoBoletoID"", ""ImprimirPorFiscal"", ""Nombre"", ""Precio"", ""PrecioDolares"", ""VentaCuponera"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""AjustarPrecioAutomatico"")
  VALUES (30001, 1, 1, 0, false, false, true, false, now(), 1, false, 'Adulto', 15000, 0, false, true, true, false), (30002, 1, 1, 0, false, false, true, false, now(), 1, false, 'Invitado', 0, 0, false, true, true, false) ON CONFLICT DO NOTHING;");
            // Sales: 30001 (seats F-7, F-8, paid by card), 30004 (G-1, G-2, to be returned), 30005 (F-7, mail not sent),
            // the free 30002 (G-1, G-2), the subscription invoice 30003 (two of subscription 30001).
            Venta(30001, "F", 30001, 30002);
            // Ticket IDs are p * 10 + id - 300000, so seats 30003 and 30004 of sale 30004 become
            // tickets 30034 and 30044, which the return test sends. For sale 30001 they are 30011
            // and 30021.
            Venta(30004, "G", 30003, 30004);
            // A single seat gives a total of 16500, and its ticket is 30015, distinct from sale
            // 30001's tickets.
            Venta(30005, "F", 30001);
            // The free invoice 30002 carries two Invitado tickets at 0 on performance 30002. The
            // subscription invoice 30003 carries two lines of 50000 with a 2500 fee each, so 2 ×
            // 52500 = 105000, the figure used for MontoTotal, the transaction and the payment.
            // Availability 30001 starts at 1 available.
            Sql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Factura"" (""ID"", ""EmailCliente"", ""NombreCliente"", ""Impresa"", ""MontoIGTFComision"", ""MontoIGTFTickets"", ""MontoIGTFTotalFactura"", ""MontoIVATotal"", ""MontoImpuestoMunicipal"", ""MontoTotal"", ""MontoTotalUSD"", ""CanalID"")
  VALUES (30002, 'gratis30002@correo.example', 'Luis Mora', false, 0, 0, 0, 0, 0, 0, 0, 1), (30003, 'eva30003@correo.example', 'Eva Soto', false, 0, 0, 0, 0, 0, 105000, 0, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FacturaFuncion"" (""ID"", ""Fecha"", ""Monto"", ""EsCortesia"", ""FuncionID"", ""StatusID"", ""FacturaID"") VALUES (30002, '2026-10-01 15:05', 0, false, 30002, 4, 30002) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Ticket"" (""ID"", ""FacturaFuncionID"", ""PuestoID"", ""StatusID"", ""Acceso"", ""CantidadAccesos"", ""Comision"", ""ComisionIVA"", ""Correlativo"", ""FechaVenta"", ""MaximaCantidadAccesos"", ""MontoIVA"", ""MontoImpuestoMunicipal"", ""Precio"", ""TipoEntradaID"")
  VALUES (30050, 30002, 30003, 4, false, 0, 0, 0, 1, '2026-10-01 15:05', 1, 0, 0, 0, 30002), (30051, 30002, 30004, 4, false, 0, 0, 0, 2, '2026-10-01 15:05', 1, 0, 0, 0, 30002) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""GrupoSuscripcion"" (""ID"", ""ProductorID"", ""Nombre"", ""DescripcionIngles"", ""CategoriaID"", ""DescripcionEspañol"", ""TituloIngles"", ""TituloEspañol"", ""StatusID"") VALUES (30001, 1, 'Abono Treinta', '', 1, '', '', '', 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""suscripcion"" (""ID"", ""GrupoSuscripcionID"", ""StatusID"", ""ComisionID"", ""CantidadTicketsDescuento"", ""CantidadTicketsPorSuscripcion"", ""CantidadVendida"", ""ComisionWebID"", ""FechaFinVenta"", ""FechaInicioVenta"", ""MaximoPortalWeb"", ""MontoOriginal"", ""Nombre"", ""PrecioBase"")
  VALUES (30001, 30001, 1, 1, 0, 4, 2, 1, now() + interval '30 days', now() - interval '1 day', 10, 50000, 'Temporada 2026', 50000) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FacturaSuscripcion"" (""ID"", ""SuscripcionID"", ""Precio"", ""Comision"", ""StatusID"", ""Fecha"", ""FacturaID"") VALUES (30001, 30001, 50000, 2500, 4, now(), 30003), (30002, 30001, 50000, 2500, 4, now(), 30003) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Transaccion"" (""ID"", ""Fecha"", ""NumeroTarjeta"", ""Tarjetahabiente"", ""Monto"", ""MontoPaypal"") VALUES (30003, now(), '5500******0004', 'Eva Soto', 105000, 0) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Pago"" (""ID"", ""Monto"", ""Fecha"", ""EsAnticipo"", ""TransaccionID"", ""TipoPagoID"") VALUES (30003, 105000, now(), false, 30003, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FacturaPago"" (""FacturaID"", ""PagoID"") VALUES (30003, 30003) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Disponibilidad"" (""ID"", ""Nombre"", ""CantidadDisponible"", ""CantidadAsignada"", ""InicioFechaVenta"", ""FinFechaVenta"", ""SeccionID"", ""FuncionID"", ""CantidadParaDescuento"")
  VALUES (30001, 'General', 1, 6, date_trunc('second', timezone('UTC', now())) - interval '1 day', date_trunc('second', timezone('UTC', now())) + interval '20 days', 30001, 30001, 0) ON CONFLICT DO NOTHING;");
        }

        /// <summary>A paid sale of show 30001 (id: its transaction, invoice, show line and record): tickets of 15000 with a fee
        /// of 1500 each on the given seats (row, seat ids), paid in full by card by Ana Rojas.</summary>
        static void Venta(int id, string fila, params int[] puestos)
        {
            // Each seat costs 15000 for the ticket plus a 1500 fee, which is 16500. Two seats give
            // 33000, the total the mails and the return expect.
            decimal total = 16500 * puestos.Length;
            // One id serves as the key of the record, transaction, invoice, show line and payment,
            // so the order number, the transaction and the invoice all share it. The buyer's
            // e-mail is ana{id}@correo.example, and CorreoEnviado starts false.
            Sql(@"SET session_replication_role = replica;
INSERT INTO dbo.""DetalleRegistro"" (""ID"", ""Aprobado"", ""FuncionID"", ""CantidadTickets"", ""Fecha"", ""Monto"", ""Email"", ""CanalID"", ""MontoDonacion"", ""MontoTickets"", ""MontoDescuentoPromoCode"")
  VALUES (" + id + ", true, 30001, " + puestos.Length + ", '2026-10-01 15:00', " + total + ", 'ana" + id + @"@correo.example', 1, 0, " + total + @", 0) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Transaccion"" (""ID"", ""Fecha"", ""NumeroTarjeta"", ""Tarjetahabiente"", ""Monto"", ""DetalleRegistroID"", ""MontoPaypal"", ""CorreoEnviado"")
  VALUES (" + id + ", '2026-10-01 15:05', '411111******1111', 'Ana Rojas', " + total + ", " + id + @", 0, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Factura"" (""ID"", ""EmailCliente"", ""NombreCliente"", ""Impresa"", ""MontoIGTFComision"", ""MontoIGTFTickets"", ""MontoIGTFTotalFactura"", ""MontoIVATotal"", ""MontoImpuestoMunicipal"", ""MontoTotal"", ""MontoTotalUSD"", ""CanalID"")
  VALUES (" + id + ", 'ana" + id + "@correo.example', 'Ana Rojas', false, 0, 0, 0, 0, 0, " + total + @", 0, 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FacturaFuncion"" (""ID"", ""Fecha"", ""Monto"", ""EsCortesia"", ""FuncionID"", ""StatusID"", ""FacturaID"") VALUES (" + id + ", '2026-10-01 15:05', " + total + ", false, 30001, 4, " + id + @") ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Ticket"" (""ID"", ""FacturaFuncionID"", ""PuestoID"", ""StatusID"", ""Acceso"", ""CantidadAccesos"", ""Comision"", ""ComisionIVA"", ""Correlativo"", ""FechaVenta"", ""MaximaCantidadAccesos"", ""MontoIVA"", ""MontoImpuestoMunicipal"", ""Precio"", ""TipoEntradaID"")
  VALUES " + string.Join(", ", puestos.Select(p => "(" + (p * 10 + id - 300000) + ", " + id + ", " + p + ", 4, false, 0, 1500, 0, 1, '2026-10-01 15:05', 1, 0, 0, 15000, 30001)")) + @" ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Pago"" (""ID"", ""Monto"", ""Fecha"", ""EsAnticipo"", ""TransaccionID"", ""TipoPagoID"") VALUES (" + id + ", " + total + ", now(), false, " + id + @", 1) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FacturaPago"" (""FacturaID"", ""PagoID"") VALUES (" + id + ", " + id + ") ON CONFLICT DO NOTHING;");
        }

        /// <summary>
        /// psql's output lines are joined with newlines, so a one-value query compares as a plain
        /// string; booleans print as "t" or "f".
        /// </summary>
        static string Sql(string sql) => string.Join("\n", EsquemaTests.Psql(sql));

        /// <summary>
        /// A fresh address for each call, so Archivo finds only the mail that this test caused.
        /// </summary>
        static string Correo(string nombre) => nombre + Guid.NewGuid().ToString("N").Substring(0, 8) + "@correo.example";

        /// <summary>The file of the newest mail to that address that the SMTP stand-in took during the test (Maildir
        /// .run/correo/new).</summary>
        string Archivo(string email)
        {
            // The same mailbox directory that UsuariosTests reads: ZALLADOR_RUN, or .run under
            // Sitio.Raiz.
            string buzon = Path.Combine(Environment.GetEnvironmentVariable("ZALLADOR_RUN") ?? Path.Combine(Sitio.Raiz, ".run"), "correo", "new");
            // Files newer than inicio are read newest first, and the first whose X-RcptTo header
            // names exactly this address wins. Requiring a line break after the address stops a
            // longer address from matching. First throws when nothing matches, and that fails the
            // test.
            return new DirectoryInfo(buzon).GetFiles().Where(f => f.LastWriteTimeUtc >= inicio)
                .OrderByDescending(f => f.LastWriteTimeUtc).Select(f => f.FullName)
                .First(f => File.ReadAllText(f) is string m && (m.Contains("X-RcptTo: " + email + "\n") || m.Contains("X-RcptTo: " + email + "\r")));
        }

        /// <summary>That mail's text, its quoted-printable soft breaks joined and its spaces and UTF-8 letters decoded.</summary>
        string Recibido(string email)
        {
            // Removes quoted-printable soft line breaks, with or without the carriage return.
            string correo = Regex.Replace(File.ReadAllText(Archivo(email)), "=\r?\n", "");
            // Runs of =20 or =80 to =FF are decoded together as UTF-8, because one letter spans
            // several escapes: "=C3=B3" becomes "ó". Other escapes, such as =3D, stay as they are.
            return Regex.Replace(correo, "(=(20|[89A-F][0-9A-F]))+", m => Encoding.UTF8.GetString(m.Value.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries).Select(h => Convert.ToByte(h, 16)).ToArray()));
        }

        HttpResponseMessage Get(string operacion) => sitio.Http.GetAsync(sitio.Url + "/Montaje/Venta/" + operacion).Result;

        HttpResponseMessage Post(string operacion, params string[] campos)
        {
            var form = new List<KeyValuePair<string, string>>();
            // Names and values alternate; an odd count would index past the end and throw.
            for (int i = 0; i < campos.Length; i += 2) form.Add(new KeyValuePair<string, string>(campos[i], campos[i + 1]));
            return sitio.Http.PostAsync(sitio.Url + "/Montaje/Venta/" + operacion, new FormUrlEncodedContent(form)).Result;
        }

        static void Verdadero(HttpResponseMessage r)
        {
            string cuerpo = r.Content.ReadAsStringAsync().Result;
            // Succeeds only when the status is 200 and the body is exactly "true".
            Assert.True(r.StatusCode == HttpStatusCode.OK && cuerpo == "true", r.StatusCode + " " + cuerpo);
        }

        [Fact]
        public void EnviarEmailConfLlegaAlClienteDePrueba()
        {
            // EnviarEmailConf sends to a fixed address with content of its own, not with these
            // rows.
            Assert.Equal(HttpStatusCode.OK, Get("EnviarEmailConf").StatusCode);
            string correo = Recibido("cliente@boleteria.example");
            Assert.Contains("Información de compra sobre Nombre Evento", correo);
            Assert.Contains("<B>3331</B>", correo);
        }

        [Fact]
        public void LaConfirmacionSeReenviaAOtroCorreoConSuETicket()
        {
            string email = Correo("otro");
            Verdadero(Get("ReenviarConfirmacionCompraOtroCorreo?Orden=30001&correo=" + email));
            // Read as MIME: Correo.BodyConfirmationMailWithVOucherNewGenerico in a text/html part (the buyer, the event, the
            // ticket line, fee and total in pesos, the venue) beside the e-ticket (CorreoConfirmacionEventoNuevo.ascx) as a PDF.
            MimeMessage correo = MimeMessage.Load(Archivo(email));
            Assert.Contains("Información de compra sobre Opera Treinta", correo.Subject);
            // The fee is 2 × 1500 = 3000 and the total is 2 × 16500 = 33000, both in peso format
            // with a dot for thousands and a comma for decimals.
            foreach (string dato in new[] { "Hola Ana,", "#30001", "Adulto", "$3.000,00", "$33.000,00", "Teatro Treinta", "Avenida Brasil 30" })
                Assert.Contains(dato, correo.HtmlBody);
            // There must be exactly one attachment part, and it is the e-ticket.
            MimePart pdf = correo.Attachments.OfType<MimePart>().Single();
            // Type and file name are joined so that one assertion shows both.
            Assert.Equal("application/pdf|30001.pdf", pdf.ContentType.MimeType + "|" + pdf.FileName);
            var contenido = new MemoryStream();
            // DecodeTo undoes the part's transfer encoding, leaving the raw PDF bytes.
            pdf.Content.DecodeTo(contenido);
            Assert.StartsWith("%PDF", Encoding.ASCII.GetString(contenido.ToArray(), 0, 4));
            // Sending marks the transaction's mail as sent.
            Assert.Equal("t", Sql("SELECT \"CorreoEnviado\" FROM dbo.\"Transaccion\" WHERE \"ID\" = 30001"));
            // ReenviarConfirmacionCompra: again to the address of the purchase.
            Verdadero(Get("ReenviarConfirmacionCompra?Orden=30001"));
            Assert.Contains("#30001", Recibido("ana30001@correo.example"));
        }

        [Fact]
        public void LasOrdenesSinCorreoSeEnvianAlCorreoDeLaCompra()
        {
            string email = Correo("orden");
            // The purchase mail of 30005 is pointed at a fresh address and the sale is marked
            // unsent again, so the sweep picks it up even when an earlier run already sent it.
            Sql("UPDATE dbo.\"DetalleRegistro\" SET \"Email\" = '" + email + "' WHERE \"ID\" = 30005; UPDATE dbo.\"Transaccion\" SET \"CorreoEnviado\" = false WHERE \"ID\" = 30005");
            Verdadero(Get("obtenerOrdenesaReenviar"));
            Assert.Contains("#30005", Recibido(email));
            // The sweep marks the order as sent once its mail has gone out.
            Assert.Equal("t", Sql("SELECT \"CorreoEnviado\" FROM dbo.\"Transaccion\" WHERE \"ID\" = 30005"));
        }

        [Fact]
        public void LaConfirmacionDelSkinLlevaLosPuestosYElTotal()
        {
            string email = Correo("skin");
            // A skin made by Montaje/Subdominio: its variables carry the colours of the template skin-css/skinSGB.css.
            string n = Guid.NewGuid().ToString("N").Substring(0, 6);
            // A new subdomain is created through Montaje/Subdominio; its CanalID from the answer
            // becomes the skinid.
            var alta = sitio.Http.PostAsync(sitio.Url + "/Montaje/Subdominio/AgregarSubdominio", new FormUrlEncodedContent(new Dictionary<string, string>
                { { "subdominio", "{\"nombre\":\"skin" + n + "\",\"url\":\"https://skin" + n + ".example/\",\"activo\":true}" } })).Result;
            string skin = (string)JObject.Parse(alta.Content.ReadAsStringAsync().Result)["CanalID"];
            // paisId 19 is the country seeded in the constructor.
            Verdadero(Post("EnviarEmailConfirmacionSkin", "transaccionId", "30001", "email", email, "paisId", "19", "idioma", "es", "skinid", skin));
            string correo = Recibido(email);
            // EmailBodySkin.ascx: the order, event, buyer, the seats with their gate, the total, the skin's colours.
            foreach (string dato in new[] { "Información de compra sobre Opera Treinta", "Opera Treinta", "Ana Rojas", "Puerta 3", "> F <", "> 8</td>", "$33.000,00", "color:#444;", "color:#222;" })
                Assert.Contains(dato, correo);
        }

        [Fact]
        public void LaConfirmacionGratuitaLlevaLosPuestos()
        {
            string email = Correo("gratis");
            // The free invoice's e-mail is pointed at this test's fresh address.
            Sql("UPDATE dbo.\"Factura\" SET \"EmailCliente\" = '" + email + "' WHERE \"ID\" = 30002");
            Verdadero(Get("ReenviarConfirmacionCompraGratuita?Orden=30002&idioma=ES"));
            string correo = Recibido(email);
            // The seats come as "G-1, G-2", followed by the count 2 and the order 30002, each
            // inside its own tag.
            foreach (string dato in new[] { ">Opera Treinta<", ">Teatro Treinta<", ">G-1, G-2<", ">2<", ">30002<" })
                Assert.Contains(dato, correo);
        }

        [Fact]
        public void LaConfirmacionDeSuscripcionLlevaLasSuscripcionesYElTotal()
        {
            string email = Correo("abono");
            Verdadero(Post("EnviarEmailConfirmacionSuscripcion", "transaccionid", "30003", "email", email, "idioma", "es"));
            string correo = Recibido(email);
            // The total is 2 × (50000 + 2500) = 105000, written here with a comma for thousands
            // and a dot for decimals, unlike the sale mails.
            foreach (string dato in new[] { "Información de compra sobre Abono Treinta", "Eva,", "Temporada 2026", "$105,000.00" })
                Assert.Contains(dato, correo);
        }

        [Fact]
        public void LaConfirmacionDeSuscripcionSeparacionLlevaLaOrdenYElCliente()
        {
            string email = Correo("separa");
            Verdadero(Post("EnviarEmailConfirmacionSuscripcionSeparacion", "transaccionid", "30003", "email", email));
            // EmailBodyMembershipChile.ascx: the order, buyer, group, subscription, how many and the total.
            Assert.Matches("30003\\s+Eva Soto\\s+Abono Treinta\\s+Temporada 2026\\s+2\\s+105000", Recibido(email));
        }

        [Fact]
        public void UnaVentaDevueltaLiberaSusPuestos()
        {
            HttpResponseMessage r = Post("Devolver", "facturaID", "30004", "devolucion", "{\"UsuarioID\":1,\"Descripcion\":\"No asiste\"}",
                "tickets", "[{\"ID\":30034},{\"ID\":30044}]", "aplicaFacturaDigital", "0");
            string cuerpo = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, cuerpo);
            Assert.Contains("\"CantidadEntradas\":2", cuerpo);
            // The refund is the full 2 × 16500.
            Assert.Contains("\"Monto\":33000", cuerpo);
            // Expected: both tickets and the show line at status 10, and availability up from 1 to
            // 3 after the two seats were released. Both tickets share one status, so string_agg's
            // order does not matter.
            Assert.Equal("10,10|10|3", Sql(@"SELECT (SELECT string_agg(""StatusID""::text, ',') FROM dbo.""Ticket"" WHERE ""FacturaFuncionID"" = 30004) || '|' ||
  (SELECT ""StatusID"" FROM dbo.""FacturaFuncion"" WHERE ""ID"" = 30004) || '|' || (SELECT ""CantidadDisponible"" FROM dbo.""Disponibilidad"" WHERE ""ID"" = 30001)"));
        }

        [Fact]
        public void SinOrdenOCorreoEsBadRequest()
        {
            // Each call leaves out one required order or e-mail parameter.
            foreach (HttpResponseMessage r in new[] {
                Get("ReenviarConfirmacionCompraOtroCorreo?correo=x@correo.example"),
                Get("ReenviarConfirmacionCompraGratuita?idioma=es"),
                Post("EnviarEmailConfirmacionSuscripcion", "email", "x@correo.example", "idioma", "es"),
                Post("EnviarEmailConfirmacionSuscripcion", "transaccionid", "30003", "idioma", "es"),
                Post("EnviarEmailConfirmacionSuscripcionSeparacion", "email", "x@correo.example"),
                Post("EnviarEmailConfirmacionSuscripcionSeparacion", "transaccionid", "30003") })
            {
                Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
                // The error body is JSON, and its code is checked as raw text.
                Assert.Contains("\"Code\":2001", r.Content.ReadAsStringAsync().Result);
            }
        }
    }
}
