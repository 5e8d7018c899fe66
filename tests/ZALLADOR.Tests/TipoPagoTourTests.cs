/*
 * Drives the payment-type and tour operations over HTTP against the shared site. It seeds rows
 * with raw SQL through EsquemaTests.Psql, then checks the JSON answers and, for tours, the
 * database and blob storage. ON CONFLICT DO NOTHING or NOT EXISTS guards keep reruns from adding
 * rows. The tour test runs in a fixed order: dashboard figures, then file generation, which fills
 * the user–tour link and writes the blob, then login.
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
    /// Montaje/TipoPago (LorvitiaTipoPago): a show's payment methods by its country; Montaje/Tour
    /// (LorvitiaTour): a tour's dashboard per country, the tour files in blob storage and the login
    /// that lists a user's tours.
    /// </summary>
    [Collection("Sitio")]
    public class TipoPagoTourTests
    {
        readonly Sitio sitio;
        public TipoPagoTourTests(Sitio sitio) { this.sitio = sitio; }

        /// <summary>
        /// Returns only the first line of output, such as a count; the seed scripts end with SELECT
        /// 1, which gives that line a value.
        /// </summary>
        static string Sql(string sql) => EsquemaTests.Psql(sql)[0];

        /// <summary>
        /// GetStringAsync throws on an error status, so the fault checks call the client directly.
        /// </summary>
        string Get(string ruta) => sitio.Http.GetStringAsync(sitio.Url + "/Montaje/" + ruta).Result;

        /// <summary>
        /// Country 9771 with show 9771; payment methods 9771 (active, of 9771), 9772 (inactive, of
        /// 9771) and 9773 (active, of another country). Foreign keys to the rest are not checked.
        /// </summary>
        [Fact]
        public void TiposDePagoDeLaFuncionPorSuPais()
        {
            // FuncionCiudad gets no fixed ID, so a NOT EXISTS guard keeps one row per show in
            // place of ON CONFLICT. TipoPagoPais is filled by position, with the payment type
            // first.
            Sql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Pais"" (""ID"", ""Nombre"", ""Moneda"", ""ISO"", ""PorDefecto"", ""MostrarDecimales"") VALUES (9771, 'Tourlandia', 'USD', 'TLD', false, true), (9772, 'Otrolandia', 'USD', 'OTL', false, true) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FuncionCiudad"" (""FuncionID"", ""PaisID"", ""CiudadRecintoID"") SELECT 9771, 9771, 1 WHERE NOT EXISTS (SELECT 1 FROM dbo.""FuncionCiudad"" WHERE ""FuncionID"" = 9771);
INSERT INTO dbo.""TipoPago"" (""ID"", ""StatusID"", ""Nombre"", ""NombreEspanol"") VALUES (9771, 1, 'Wire', 'Transferencia'), (9772, 2, 'Check', 'Cheque'), (9773, 1, 'Cash', 'Efectivo') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TipoPagoPais"" VALUES (9771, 9771), (9772, 9771), (9773, 9772) ON CONFLICT DO NOTHING;
SELECT 1");
            // Of the three types, only 9771 is both active and from the show's country.
            var tipos = JArray.Parse(Get("TipoPago/ObtenerPorFuncion?FuncionID=9771"));
            Assert.Equal("Transferencia", (string)Assert.Single(tipos)["NombreEspanol"]);

            // Looked up by ID, the inactive type is still returned, along with its status.
            var uno = JObject.Parse(Get("TipoPago/ObtenerPorID?ID=9772"));
            Assert.Equal("Check", (string)uno["Nombre"]);
            Assert.Equal(2, (int)uno["StatusID"]);

            // The FuncionID is parsed inside the query: a non-numeric one is the fault NoContent.
            Assert.Equal(HttpStatusCode.NoContent, sitio.Http.GetAsync(sitio.Url + "/Montaje/TipoPago/ObtenerPorFuncion?FuncionID=abc").Result.StatusCode);
        }

        /// <summary>
        /// Tour 9771 of company 9771 with show 9772 in country 9771 (two tickets sold of 40.00 and
        /// one cancelled) and user 9771 of that company, who is also a dashboard user.
        /// </summary>
        [Fact]
        public void TourPorPaisArchivoYLogin()
        {
            // Seeds a tour with one show, a three-ticket sale, and a user who is also a
            // tour-dashboard user; both passwords come from ObtenerClave. TourFuncion is filled by
            // position, tour first and then show.
            Sql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Pais"" (""ID"", ""Nombre"", ""Moneda"", ""ISO"", ""NombreEspañol"", ""PorDefecto"", ""MostrarDecimales"") VALUES (9773, 'Tourland', 'USD', 'TRL', 'Tourlandia', false, true) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Empresa"" (""ID"", ""StatusID"", ""Nombre"", ""Principal"") VALUES (9771, 1, 'Giras', false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Persona"" (""ID"", ""Nombre"", ""Apellido"", ""CorreoElectronico"") VALUES (9771, 'Ana', 'Gira', 'gira9771@correo.example') ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Usuario"" (""ID"", ""StatusID"", ""AdministradorReportesIntranet"", ""Login"", ""Password"", ""PersonaID"", ""EmpresaID"") VALUES (9771, 1, false, 'gira9771', dbo.""ObtenerClave""('clave9771'), 9771, 9771) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""UsuariosTour"" (""ID"", ""Login"", ""Password"", ""email"", ""Rennemex"") VALUES (9771, 'gira9771', dbo.""ObtenerClave""('clave9771'), 'gira9771@correo.example', false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TourDashboard"" (""ID"", ""Nombre"", ""FechaFin"", ""EmpresaID"") VALUES (9771, 'Gira 9771', now() + interval '60 days', 9771) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TourFuncion"" VALUES (9771, 9772) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""FuncionCiudad"" (""FuncionID"", ""PaisID"", ""CiudadRecintoID"") SELECT 9772, 9773, 1 WHERE NOT EXISTS (SELECT 1 FROM dbo.""FuncionCiudad"" WHERE ""FuncionID"" = 9772);
INSERT INTO dbo.""FacturaFuncion"" (""ID"", ""Fecha"", ""Monto"", ""EsCortesia"", ""StatusID"", ""FacturaID"", ""FuncionID"") VALUES (9771, now(), 80, false, 1, 1, 9772) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Ticket"" (""ID"", ""FacturaFuncionID"", ""StatusID"", ""Acceso"", ""CantidadAccesos"", ""Comision"", ""ComisionIVA"", ""Correlativo"", ""FechaVenta"", ""MaximaCantidadAccesos"", ""MontoIVA"", ""MontoImpuestoMunicipal"", ""Precio"", ""TipoEntradaID"")
  VALUES (9771, 9771, 4, false, 0, 0, 0, 1, now(), 1, 0, 0, 40, 1), (9772, 9771, 4, false, 0, 0, 0, 2, now(), 1, 0, 0, 40, 1), (9773, 9771, 5, false, 0, 0, 0, 3, now(), 1, 0, 0, 40, 1) ON CONFLICT DO NOTHING;
SELECT 1");
            // NombreTour echoes the nombre argument, not the stored tour name.
            var tour = JObject.Parse(Get("Tour/CalcularTour?id=9771&nombre=Gira"));
            Assert.Equal("Gira", (string)tour["NombreTour"]);
            // The company's users, here only 9771.
            Assert.Equal(9771, (int)Assert.Single((JArray)tour["UsuarioID"]));
            var pais = (JObject)Assert.Single((JArray)tour["Paises"]);
            Assert.Equal("TRL", (string)pais["ISO"]);
            // Tickets 9771 and 9772 have status 4 and count, 2 × 40 = 80; ticket 9773, with status
            // 5, does not.
            Assert.Equal(2, (int)pais["CantidadTicket"]);
            Assert.Equal(80m, (decimal)pais["RecaudadoTicket"]);

            // Generation links the tour user to the tour and writes one JSON blob per tour.
            Assert.Equal("true", Get("Tour/GenerarArchivoTour"));
            Assert.Equal("1", Sql("SELECT count(*) FROM dbo.\"UsuarioTour_Tour\" WHERE \"TourID\" = 9771 AND \"UsuarioID\" = 9771"));
            // The blob is read with a plain HTTP GET from the local storage path, with no account
            // credentials.
            string blob = sitio.Http.GetStringAsync("http://127.0.0.1:" + (Environment.GetEnvironmentVariable("ZALLADOR_BLOB_PORT") ?? "10000") + "/devstoreaccount1/jsontour/tour-9771.json").Result;
            Assert.Equal(2, (int)JObject.Parse(blob)["Paises"][0]["CantidadTicket"]);

            // The plain password is sent; the stored one was made from it by ObtenerClave.
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "username", "gira9771" }, { "password", "clave9771" } });
            // The login answer names the user's company and lists the tours, here the one seeded
            // tour.
            var usuario = JObject.Parse(sitio.Http.PostAsync(sitio.Url + "/Montaje/Tour/Login", form).Result.Content.ReadAsStringAsync().Result);
            Assert.Equal("Giras", (string)usuario["Empresa"]);
            Assert.Equal("Gira 9771", (string)Assert.Single((JArray)usuario["Tours"])["NombreTour"]);

            // CalcularTour answers a bad id with the fault Unauthorized.
            Assert.Equal(HttpStatusCode.Unauthorized, sitio.Http.GetAsync(sitio.Url + "/Montaje/Tour/CalcularTour?id=abc&nombre=x").Result.StatusCode);
        }
    }
}
