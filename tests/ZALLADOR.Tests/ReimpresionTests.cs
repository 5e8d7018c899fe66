/*
 * Tests how ticket reprints are recorded and printed through Montaje/Reimpresion, on top of the
 * show, order and users that RetiroTests.Datos seeds. ValidarReimpresion checks the login and the
 * role before it writes a reprint record. MarcarTickets sets a reprint's print date and writes the
 * printer text for its tickets to a blob in the etickets container, named after the user the
 * reprint is assigned to. MarcarTicketsSinImpresora sets only the date. Each test marks its own
 * reprint rows, so one test's marking cannot decide another's result.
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
    /// Montaje/Reimpresion: a box-office clerk (role 3, Boleteria) records a reprint of sold tickets, and a reprint
    /// is marked printed, sent to the printer's file or not; over the show and web order of RetiroTests, the clerk
    /// 32001 with the role and 32002 without it, and two reprints of order 32001's invoice assigned to 32001.
    /// </summary>
    [Collection("Sitio")]
    public class ReimpresionTests
    {
        readonly Sitio sitio;
        public ReimpresionTests(Sitio sitio)
        {
            this.sitio = sitio;
            // RetiroTests.Datos seeds the show, the order and the two users this class builds on,
            // so it has to run before the inserts below refer to them.
            RetiroTests.Datos();
            // session_replication_role = replica turns off PostgreSQL triggers, foreign-key checks
            // included, for the session running these inserts. ON CONFLICT DO NOTHING lets the
            // seed rerun before every test. User 32001 gets role 3, and reprints 32001 and 32002
            // each hold ticket 32001.
            RetiroTests.Sql(@"SET session_replication_role = replica;
INSERT INTO dbo.""UsuarioRol"" (""ID"", ""RolID"", ""RolEditable"", ""UsuarioID"") VALUES (32001, 3, false, 32001) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Reimpresion"" (""ID"", ""FacturaID"", ""AsignadoUsuarioID"", ""Fecha"", ""UsuarioID"") VALUES (32001, 32001, 32001, '2026-02-03 10:00', 32001), (32002, 32001, 32001, '2026-02-03 10:00', 32001) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TicketReimpreso"" (""ReimpresionID"", ""TicketID"") VALUES (32001, 32001), (32002, 32001) ON CONFLICT DO NOTHING;");
        }

        /// <summary>
        /// Posts a reprint of tickets 32001 and 32003, assigned to user 32001, with the given
        /// credentials, and returns the raw body ("true" or "false"). The login and password are
        /// pasted into the JSON unescaped.
        /// </summary>
        string Validar(string login, string clave)
        {
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "Reimpresion",
                "{\"LoginUsuario\":\"" + login + "\",\"PasswordUsuario\":\"" + clave + "\",\"Reimpresion\":true,\"Reenvio\":false,\"AsignadoUsuarioID\":32001,\"TicketID\":[32001,32003]}" } });
            return sitio.Http.PostAsync(sitio.Url + "/Montaje/Reimpresion/ValidarReimpresion", form).Result.Content.ReadAsStringAsync().Result;
        }

        [Fact]
        public void ValidarReimpresion()
        {
            // Counting the assigned user's records before and after shows that only the successful
            // call adds one, whatever earlier tests left behind.
            string registros = @"SELECT count(*) FROM dbo.""RegistroReimpresionReenvio"" WHERE ""AsignadoUsuarioID"" = 32001";
            int antes = int.Parse(RetiroTests.Sql(registros));
            Assert.Equal("true", Validar("retiro32001", "clave32001"));
            // Reads the newest record with its tickets aggregated in ID order, so the string reads
            // user|reprint|resend|tickets; the booleans concatenate as the text true or false.
            // Taking max(ID) relies on no other test in the collection writing a record at the
            // same moment.
            Assert.Equal("32001|true|false|32001,32003", RetiroTests.Sql(@"SELECT r.""UsuarioID"" || '|' || r.""Reimpresion"" || '|' || r.""Reenvio"" || '|' || string_agg(d.""TicketID""::text, ',' ORDER BY d.""TicketID"")
  FROM dbo.""RegistroReimpresionReenvio"" r JOIN dbo.""DetalleRegistroReimpresionReenvio"" d ON d.""RegistroReimpresionReenvioID"" = r.""ID""
  WHERE r.""ID"" = (SELECT max(""ID"") FROM dbo.""RegistroReimpresionReenvio"") GROUP BY r.""ID"""));
            // A wrong password, or a user without the box-office role: nothing is recorded.
            Assert.Equal("false", Validar("retiro32001", "otra"));
            Assert.Equal("false", Validar("retiro32002", "clave32002"));
            Assert.Equal(antes + 1, int.Parse(RetiroTests.Sql(registros)));
        }

        [Fact]
        public void MarcarTickets()
        {
            // The blob emulator's port comes from ZALLADOR_BLOB_PORT, or 10000 if it is unset; the
            // connection string points at the emulator's development account on the local host.
            string puerto = Environment.GetEnvironmentVariable("ZALLADOR_BLOB_PORT") ?? "10000";
            var cuenta = CloudStorageAccount.Parse("DefaultEndpointsProtocol=http;AccountName=devstoreaccount1;AccountKey=Eby8vdM02xNOcqFlqUwJPLlmEtlCDXJ1OUzFT50uSRZ6IFsuFq2UVErCz4I6tq/K1SZFPTOtr/KBHBeksoGMGw==;BlobEndpoint=http://127.0.0.1:" + puerto + "/devstoreaccount1;");
            var etickets = cuenta.CreateCloudBlobClient().GetContainerReference("etickets");
            // Printer files for clerk 32001 end in _32001.txt. Earlier ones are deleted first so
            // that Assert.Single below sees only the file this call writes.
            Func<CloudBlockBlob[]> archivos = () => etickets.ListBlobs(null, true).OfType<CloudBlockBlob>().Where(b => b.Name.EndsWith("_32001.txt")).ToArray();
            foreach (var viejo in archivos()) viejo.Delete();

            // The reprint is printed: its date is set and its ticket goes to the printer's file of the clerk it is assigned to.
            Assert.Equal("true", sitio.Http.GetStringAsync(sitio.Url + "/Montaje/Reimpresion/MarcarTickets?reimpresionID=32001&Impresora=Boca1").Result);
            // The call has to do both things: set FechaImpresion and write the printer file, which
            // must contain the expected fragment of the ticket's printed line.
            Assert.Equal("1", RetiroTests.Sql(@"SELECT count(*) FROM dbo.""Reimpresion"" WHERE ""ID"" = 32001 AND ""FechaImpresion"" IS NOT NULL"));
            Assert.Contains("\u0002OPERA 32001Platea", Assert.Single(archivos()).DownloadText());

            // Two ticket types, the first without an image: the second's image, the slot its ticket prints and the slot freed are one.
            RetiroTests.Sql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Funcion"" (""ID"", ""StatusID"", ""ProductoraID"", ""ComisionMaxima"", ""TimeZoneID"", ""DistribucionID"", ""EventoID"", ""Fecha"", ""FechaFinVentaDisponibilidad"", ""Gratuito"", ""LastModified"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""PorcentajeImpuestoMunicipal"", ""CantidadMaximaEntradas"", ""Numero"")
  VALUES (32101, 1, 32001, 1, 'CL32001', 32001, 32001, '2030-05-02 20:00', '2030-05-02', false, now(), true, true, 0, 10, 2) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FuncionCiudad"" (""ID"", ""FuncionID"", ""PaisID"", ""CiudadRecintoID"") VALUES (32101, 32101, 32001, 32001) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Disponibilidad"" (""ID"", ""Nombre"", ""CantidadDisponible"", ""CantidadAsignada"", ""InicioFechaVenta"", ""FinFechaVenta"", ""SeccionID"", ""FuncionID"", ""CantidadParaDescuento"")
  VALUES (32101, 'General', 5, 10, '2026-01-01', '2030-05-02', 32001, 32101, 0) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Etapa"" (""ID"", ""InicioFechaVenta"", ""FinFechaVenta"", ""Nombre"", ""CantidadMaxima"", ""Numeracion"", ""DisponibilidadID"", ""Hereda"") VALUES (32101, '2026-01-01', '2030-05-02', 'General', 10, 1, 32101, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FormatoBoleto"" (""ID"", ""Nombre"", ""Boca"", ""ImagenBoca"") VALUES (32101, 'Sin imagen', '<STX>$@ZONA<CR>', NULL), (32102, 'Con imagen', '<STX>$@IMAGEN<CR>', 'PCX'::bytea) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TipoEntrada"" (""ID"", ""StatusID"", ""EtapaID"", ""AjustarPrecioAutomatico"", ""CantidadCuponeras"", ""EsCortesia"", ""EsEspecial"", ""Estandard"", ""ExcentoIVA"", ""FechaInicioVenta"", ""FormatoBoletoID"", ""ImprimirPorFiscal"", ""Nombre"", ""Precio"", ""PrecioDolares"", ""VentaCuponera"", ""VentaPorCanales"", ""VentaPorTaquilla"")
  VALUES (32101, 1, 32101, false, 0, false, false, true, false, '2026-01-01', 32101, false, 'General', 100, 0, false, true, true),
         (32102, 1, 32101, false, 0, false, false, true, false, '2026-01-01', 32102, false, 'VIP', 100, 0, false, true, true) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Factura"" (""ID"", ""UsuarioID"", ""AplicaUSD"", ""Impresa"", ""MontoIGTFComision"", ""MontoIGTFTickets"", ""MontoIGTFTotalFactura"", ""MontoIVATotal"", ""MontoImpuestoMunicipal"", ""MontoTotal"", ""MontoTotalUSD"", ""NombreCliente"", ""EmailCliente"")
  VALUES (32101, NULL, false, false, 0, 0, 0, 0, 0, 200, 0, 'Ana Rojas', 'ana32101@example.com') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FacturaFuncion"" (""ID"", ""Fecha"", ""Monto"", ""EsCortesia"", ""FuncionID"", ""StatusID"", ""FacturaID"") VALUES (32101, '2026-02-01 10:00', 200, false, 32101, 4, 32101) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Ticket"" (""ID"", ""FacturaFuncionID"", ""StatusID"", ""Acceso"", ""CantidadAccesos"", ""Comision"", ""ComisionIVA"", ""Correlativo"", ""FechaVenta"", ""MaximaCantidadAccesos"", ""MontoIVA"", ""MontoImpuestoMunicipal"", ""Precio"", ""TipoEntradaID"", ""CodigoBarraCompuesto"")
  VALUES (32101, 32101, 4, false, 0, 0, 0, 1, '2026-02-01 10:00', 1, 0, 0, 100, 32101, 'T32101'), (32102, 32101, 4, false, 0, 0, 0, 2, '2026-02-01 10:00', 1, 0, 0, 100, 32102, 'T32102') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Reimpresion"" (""ID"", ""FacturaID"", ""AsignadoUsuarioID"", ""Fecha"", ""UsuarioID"") VALUES (32101, 32101, 32002, '2026-02-03 10:00', 32001) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TicketReimpreso"" (""ReimpresionID"", ""TicketID"") VALUES (32101, 32101), (32101, 32102) ON CONFLICT DO NOTHING;");
            // Reprint 32101 was recorded by user 32001 but assigned to 32002, and its file ends in
            // _32002.txt, so the file follows the assigned user rather than the one who recorded
            // it. Old files are cleared first for the same reason as above.
            Func<CloudBlockBlob[]> deOtro = () => etickets.ListBlobs(null, true).OfType<CloudBlockBlob>().Where(b => b.Name.EndsWith("_32002.txt")).ToArray();
            foreach (var viejo in deOtro()) viejo.Delete();
            // Show 32101 has two ticket types on one stage: 32101 uses the format without an
            // image, and 32102 uses the one whose ImagenBoca holds the bytes PCX. The reprint
            // covers one ticket of each.
            Assert.Equal("true", sitio.Http.GetStringAsync(sitio.Url + "/Montaje/Reimpresion/MarcarTickets?reimpresionID=32101&Impresora=Boca1").Result);
            string texto = Assert.Single(deOtro()).DownloadText();
            // The image upload appears with its bytes after the ESC character. The three markers
            // all carry slot number 6, which is the agreement the comment above requires.
            Assert.Contains("<ID6>\u001b<pcx><G3>PCX", texto);
            Assert.Contains("<LD6>", texto);
            Assert.Contains("<ID6><DF8>", texto);
        }

        [Fact]
        public void MarcarTicketsSinImpresora()
        {
            // Returns the raw body, which is "true", "false" or a JSON error.
            string Marcar(string id) => sitio.Http.GetAsync(sitio.Url + "/Montaje/Reimpresion/MarcarTicketsSinImpresora?reimpresionID=" + id).Result.Content.ReadAsStringAsync().Result;
            // Reprint 32002 is marked only here, so MarcarTickets setting the date of 32001 cannot
            // make this pass.
            Assert.Equal("true", Marcar("32002"));
            Assert.Equal("1", RetiroTests.Sql(@"SELECT count(*) FROM dbo.""Reimpresion"" WHERE ""ID"" = 32002 AND ""FechaImpresion"" IS NOT NULL"));
            // A reprint that does not exist, and none given: false, and the code's missing-parameter error.
            Assert.Equal("false", Marcar("32999"));
            Assert.Equal(2001, (int)JObject.Parse(Marcar(""))["Code"]);
        }
    }
}
