/*
 * Calls the ticket set-up services of Montaje through the running site: ticket print formats,
 * promotion codes, ticket types per stage and general configuration. Each case seeds rows with
 * EsquemaTests.Psql, calls the routes by GET or form POST, and checks the JSON answers and the
 * rows they leave. Seeded rows use fixed IDs in the 9301 range with ON CONFLICT DO NOTHING, so a
 * seeding helper may run once per case that needs it. Free-text keys carry a GUID fragment so rows
 * from other runs never match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using Microsoft.WindowsAzure.Storage;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// The ticket set-up services as their clients call them over HTTP: Montaje/TipoEntrada,
    /// Montaje/Promocode, Montaje/FormatoBoleto and Montaje/Configuracion.
    /// </summary>
    [Collection("Sitio")]
    public class EntradasTests
    {
        readonly Sitio sitio;
        public EntradasTests(Sitio sitio) { this.sitio = sitio; }

        /// <summary>
        /// Pairs the arguments as name and value, and posts them form-encoded under /Montaje/. An
        /// odd trailing argument is dropped by the integer division.
        /// </summary>
        HttpResponseMessage Post(string ruta, params string[] campos)
        {
            var form = new FormUrlEncodedContent(Enumerable.Range(0, campos.Length / 2).Select(i => new KeyValuePair<string, string>(campos[2 * i], campos[2 * i + 1])));
            return sitio.Http.PostAsync(sitio.Url + "/Montaje/" + ruta, form).Result;
        }

        /// <summary>
        /// Fails with the status and body unless the answer is 200, and returns the raw body for
        /// the caller to parse or compare.
        /// </summary>
        string Texto(HttpResponseMessage r)
        {
            string cuerpo = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, r.StatusCode + " " + cuerpo);
            return cuerpo;
        }

        string Get(string ruta) => Texto(sitio.Http.GetAsync(sitio.Url + "/Montaje/" + ruta).Result);

        /// <summary>
        /// Converts a parsed JSON date to UTC, so dates compare the same whatever DateTime kind
        /// Json.NET gives them.
        /// </summary>
        static DateTime Fecha(JToken t) => ((DateTime)t).ToUniversalTime();

        [Fact]
        public void FormatoBoletoAgregarObtenerActualizarYBuscar()
        {
            string n = Guid.NewGuid().ToString("N").Substring(0, 8);
            // Three bytes in Base64 check that the image fields make the round trip unchanged.
            string imagen = Convert.ToBase64String(new byte[] { 1, 2, 3 });
            // Agregar answers with the new row's ID as plain text.
            int id = int.Parse(Texto(Post("FormatoBoleto/Agregar", "formato", "{\"Nombre\":\"Termico" + n + "\",\"Boca\":\"<boca/>\",\"BocaOpcional\":\"<opc/>\",\"Datamax\":\"DM\",\"ImagenBoca\":\"" + imagen + "\"}")));
            Assert.True(id > 0);

            var uno = JObject.Parse(Get("FormatoBoleto/ObtenerPorID?formato=" + id));
            Assert.Equal("Termico" + n, (string)uno["Nombre"]);
            Assert.Equal("<boca/>", (string)uno["Boca"]);
            Assert.Equal(imagen, (string)uno["ImagenBoca"]);
            Assert.Contains(JArray.Parse(Get("FormatoBoleto/Obtener")), f => (int)f["ID"] == id);
            Assert.Contains(JArray.Parse(Get("FormatoBoleto/ObtenerSGB")), f => (int)f["ID"] == id && (string)f["Nombre"] == "Termico" + n);

            // The update sends no ImagenBoca, and the later read shows the stored one kept while
            // Nombre and Boca are replaced.
            Assert.Equal("true", Texto(Post("FormatoBoleto/Actualizar", "formato", "{\"ID\":" + id + ",\"Nombre\":\"Laser" + n + "\",\"Boca\":\"<b2/>\",\"ImagenBocaOpcional\":\"" + imagen + "\"}")));
            uno = JObject.Parse(Get("FormatoBoleto/ObtenerPorID?formato=" + id));
            Assert.Equal("Laser" + n, (string)uno["Nombre"]);
            Assert.Equal("<b2/>", (string)uno["Boca"]);
            Assert.Equal(imagen, (string)uno["ImagenBoca"]);
            Assert.Equal(imagen, (string)uno["ImagenBocaOpcional"]);

            // "ser" plus the suffix matches the renamed "Laser" entry only, so the search is by
            // substring, and a single hit fills one page.
            var pagina = JObject.Parse(Texto(Post("FormatoBoleto/buscadorPaginado", "Nombre", "ser" + n, "cantidad", "10", "pagina", "1")));
            Assert.Equal(id, (int)Assert.Single((JArray)pagina["FormatoBoleto"])["ID"]);
            Assert.Equal(1, (int)pagina["cantidadPaginas"]);
        }

        [Fact]
        public void FormatoBoletoObtenerDejaFueraLosDeMasDe120DiasYAgregarSinFormatoEs400()
        {
            int id = int.Parse(Texto(Post("FormatoBoleto/Agregar", "formato", "{\"Nombre\":\"Viejo\"}")));
            // Moves the change date just past the 120-day window that Obtener and ObtenerSGB
            // apply.
            EsquemaTests.Psql("UPDATE dbo.\"FormatoBoleto\" SET \"LastModified\" = now() - interval '121 days' WHERE \"ID\" = " + id);
            Assert.DoesNotContain(JArray.Parse(Get("FormatoBoleto/Obtener")), f => (int)f["ID"] == id);
            Assert.DoesNotContain(JArray.Parse(Get("FormatoBoleto/ObtenerSGB")), f => (int)f["ID"] == id);

            // Without the "formato" field the answer is 400 with fault code 2001.
            HttpResponseMessage r = Post("FormatoBoleto/Agregar", "otro", "x");
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            Assert.Equal(2001, (int)JObject.Parse(r.Content.ReadAsStringAsync().Result)["Code"]);
        }

        [Fact]
        public void PromocodeAgregarObtenerActualizarYReemplazar()
        {
            // PostgreSQL's replica role skips the triggers behind foreign keys for this session.
            // That lets a time zone and a user be inserted without the rows they would reference.
            // The user 9301 is the one the change history is filtered by.
            EsquemaTests.Psql("SET session_replication_role = replica; INSERT INTO dbo.\"TimeZone\" VALUES ('CCS9301', 'America/Caracas', '-04:00', NULL) ON CONFLICT DO NOTHING;"
                + "INSERT INTO dbo.\"Usuario\" (\"ID\", \"StatusID\", \"AdministradorReportesIntranet\", \"Login\") VALUES (9301, 1, false, 'promo9301') ON CONFLICT DO NOTHING;");
            string n = Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.Equal("true", Texto(Post("Promocode/Agregar", "Promocode", "{\"Descripcion\":\"Verano" + n + "\",\"PorFecha\":true,\"FechaInicio\":\"2026-01-01T10:00:00\",\"FechaFin\":\"2026-02-01T10:00:00\","
                + "\"CantidadMaxima\":50,\"MontoAplicar\":100,\"Valor\":10,\"Porcentaje\":true,\"TimeZoneID\":\"CCS9301\",\"FechaFinTaquilla\":\"2026-01-15T09:00:00\",\"Codigos\":[{\"Codigo\":\"V" + n + "\",\"CodigosFuncion\":[]}]}")));
            // Agregar answers only true, so the new promotion is found by its unique description.
            string id = EsquemaTests.Psql("SELECT \"ID\" FROM dbo.\"PromoCode\" WHERE \"Descripcion\" = 'Verano" + n + "'")[0];
            // Stored in UTC: 10:00 in Caracas (UTC-4) is 14:00.
            Assert.Equal("2026-02-01 14:00:00", EsquemaTests.Psql("SELECT \"FechaFin\" FROM dbo.\"PromoCode\" WHERE \"ID\" = " + id)[0]);

            var promo = JObject.Parse(Get("Promocode/ObtenerPorID?id=" + id));
            Assert.Equal("Verano" + n, (string)promo["Descripcion"]);
            // Read back, the end date is the 10:00 that was sent, not the stored 14:00.
            Assert.Equal(new DateTime(2026, 2, 1, 10, 0, 0), Fecha(promo["FechaFin"]));
            Assert.Equal(10m, (decimal)promo["Valor"]);
            Assert.True((bool)promo["Porcentaje"]);
            Assert.Equal("V" + n, (string)Assert.Single((JArray)promo["Codigos"])["Codigo"]);
            Assert.Equal(new DateTime(2026, 1, 15, 9, 0, 0), Fecha(promo["FechaFinTaquilla"]));

            // ActualizarPromocode edits the row in place and names the user that the history rows
            // are written for.
            Assert.Equal("true", Texto(Post("Promocode/ActualizarPromocode", "Promocode", "{\"ID\":" + id + ",\"UsuarioID\":9301,\"PorFecha\":false,\"FechaInicio\":\"2026-01-01T10:00:00\",\"FechaFin\":\"2026-03-01T10:00:00\","
                + "\"FechaInicioTaquilla\":\"2026-01-05T09:00:00\",\"FechaFinTaquilla\":\"2026-01-20T09:00:00\",\"Taquilla\":true,\"Web\":true}")));
            promo = JObject.Parse(Get("Promocode/ObtenerPorID?id=" + id));
            Assert.False((bool)promo["PorFecha"]);
            Assert.Equal(new DateTime(2026, 3, 1, 10, 0, 0), Fecha(promo["FechaFin"]));
            Assert.Equal(new DateTime(2026, 1, 20, 9, 0, 0), Fecha(promo["FechaFinTaquilla"]));
            Assert.True((bool)promo["Taquilla"] && (bool)promo["Web"]);
            // Each changed field goes to the change history with its old and new value.
            Assert.Equal(new[] { "FechaFin", "FechaFinTaquilla", "FechaInicioTaquilla", "PorFecha|True|False", "Taquilla", "Web" },
                EsquemaTests.Psql("SELECT \"Campo\" || CASE WHEN \"Campo\" = 'PorFecha' THEN '|' || \"DatoAnterior\" || '|' || \"DatoNuevo\" ELSE '' END FROM dbo.\"HistorialDeCambios\""
                    + " WHERE \"Tabla\" = 'Promocode' AND \"TablaRegistrioID\" = " + id + " AND \"UsuarioID\" = 9301 AND \"StatusID\" = 19 ORDER BY 1"));

            // Actualizar closes the promotion and opens a new one with its codes.
            Assert.Equal("true", Texto(Post("Promocode/Actualizar", "Promocode", "{\"ID\":" + id + ",\"Descripcion\":\"Otono" + n + "\",\"PorFecha\":true,\"FechaInicio\":\"2026-04-01T10:00:00\",\"FechaFin\":\"2026-05-01T10:00:00\","
                + "\"CantidadMaxima\":20,\"MontoAplicar\":50,\"Valor\":5,\"Porcentaje\":false,\"TimeZoneID\":\"CCS9301\",\"Web\":true,\"FechaInicioTaquilla\":\"2026-04-02T09:00:00\"}")));
            // The old promotion is closed by putting its end at the present: still by date, and
            // ending before a minute from now.
            Assert.Equal("t", EsquemaTests.Psql("SELECT \"PorFecha\" AND \"FechaFin\" < timezone('UTC', now()) + interval '1 minute' FROM dbo.\"PromoCode\" WHERE \"ID\" = " + id)[0]);
            string nuevo = EsquemaTests.Psql("SELECT \"ID\" FROM dbo.\"PromoCode\" WHERE \"Descripcion\" = 'Otono" + n + "'")[0];
            promo = JObject.Parse(Get("Promocode/ObtenerPorID?id=" + nuevo));
            Assert.Equal(5m, (decimal)promo["Valor"]);
            Assert.False((bool)promo["Porcentaje"]);
            // Taquilla was not sent, so the new promotion has it false while Web is true.
            Assert.True((bool)promo["Web"] && !(bool)promo["Taquilla"]);
            Assert.Equal(new DateTime(2026, 4, 2, 9, 0, 0), Fecha(promo["FechaInicioTaquilla"]));
            // The code of the old promotion is carried over to the new one.
            Assert.Equal("V" + n, (string)Assert.Single((JArray)promo["Codigos"])["Codigo"]);
        }

        [Fact]
        public void PromocodeSinPeticionEs400()
        {
            HttpResponseMessage r = Post("Promocode/Agregar", "otro", "x");
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            Assert.Equal(2001, (int)JObject.Parse(r.Content.ReadAsStringAsync().Result)["Code"]);
        }

        [Fact]
        public void PromocodePrueba2GuardaCodigosDeTicketDistintos()
        {
            // The row count before the call shows how many codes the call added.
            int antes = int.Parse(EsquemaTests.Psql("SELECT count(*) FROM dbo.\"CodigoTicket\"")[0]);
            // The route answers the count as a JSON string, quotes included.
            Assert.Equal("\"3\"", Get("Promocode/prueba2?num=3"));
            // The three newest codes by ID are taken as the ones just made. The count check below
            // confirms exactly three rows were added.
            var codigos = EsquemaTests.Psql("SELECT \"Codigo\" FROM dbo.\"CodigoTicket\" ORDER BY \"ID\" DESC LIMIT 3");
            Assert.Equal(antes + 3, int.Parse(EsquemaTests.Psql("SELECT count(*) FROM dbo.\"CodigoTicket\"")[0]));
            Assert.Equal(3, codigos.Distinct().Count());
            Assert.All(codigos, c => Assert.Matches("^[A-Z0-9]{6}$", c));
        }

        /// <summary>
        /// A stage (9301) with a standard ticket type of 100 (commission 5 fixed, web 10 %) that
        /// follows the dollar at 2.50, a special one of 40, and a deleted one (status 3). Times in
        /// whole seconds, as SqlClient sends them back in LINQ to SQL's update checks.
        /// </summary>
        static void TiposDeEntrada()
        {
            // Replica mode lets the stage and ticket types refer to rows that are not seeded, such
            // as availability 9301 and print format 1. The deleted type 9303 belongs to the same
            // stage, so the per-stage lookup has to leave it out.
            EsquemaTests.Psql(@"SET session_replication_role = replica;
INSERT INTO dbo.""Comision"" (""ID"", ""Valor"", ""EsPorcentual"") VALUES (9301, 5, false), (9302, 10, true) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""Etapa"" (""ID"", ""InicioFechaVenta"", ""FinFechaVenta"", ""Nombre"", ""CantidadMaxima"", ""Numeracion"", ""DisponibilidadID"", ""Hereda"")
  VALUES (9301, date_trunc('second', now()) - interval '1 day', date_trunc('second', now()) + interval '20 days', 'Preventa', 10, 1, 9301, false) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""TipoEntrada"" (""ID"", ""StatusID"", ""EtapaID"", ""ComisionID"", ""CantidadCuponeras"", ""ComisionWebID"", ""EsCortesia"", ""EsEspecial"", ""Estandard"", ""ExcentoIVA"", ""FechaInicioVenta"", ""FechaFinVenta"", ""FormatoBoletoID"", ""ImprimirPorFiscal"", ""Nombre"", ""Precio"", ""PrecioDolares"", ""VentaCuponera"", ""VentaPorCanales"", ""VentaPorTaquilla"", ""AjustarPrecioAutomatico"")
  VALUES (9301, 1, 9301, 9301, 0, 9302, false, false, true, false, date_trunc('second', now()) - interval '1 day', date_trunc('second', now()) + interval '20 days', 1, false, 'General', 100, 2.5, false, true, true, true),
         (9302, 1, 9301, 9302, 0, 9301, false, true, false, false, date_trunc('second', now()) - interval '1 day', date_trunc('second', now()) + interval '20 days', 1, false, 'VIP', 40, 0, false, true, false, false),
         (9303, 3, 9301, 9301, 0, 9301, false, false, false, false, date_trunc('second', now()) - interval '1 day', date_trunc('second', now()) + interval '20 days', 1, false, 'Borrada', 10, 0, false, true, true, false) ON CONFLICT DO NOTHING;");
        }

        [Fact]
        public void TipoEntradaPorEtapaConSusComisionesYLaEstandar()
        {
            TiposDeEntrada();
            var tipos = JArray.Parse(Get("TipoEntrada/ObtenerTipoEntradaPorEtapaID?ID=9301"));
            // Only the two live types come back; the deleted 9303 is left out.
            Assert.Equal(new[] { 9301, 9302 }, tipos.Select(t => (int)t["ID"]).OrderBy(i => i));
            var general = tipos.Single(t => (int)t["ID"] == 9301);
            // General at 100 takes the fixed commission 9301 of 5 at the box office, giving 105.
            // On the web it takes 10 % of 100, giving 110.
            Assert.Equal(105m, (decimal)general["PrecioTotal"]);
            Assert.Equal(110m, (decimal)general["PrecioTotalWeb"]);
            var vip = tipos.Single(t => (int)t["ID"] == 9302);
            // VIP has the commissions reversed: 40 plus 10 % is 44, and 40 plus 5 is 45 on the
            // web.
            Assert.Equal(44m, (decimal)vip["PrecioTotal"]);
            Assert.Equal(45m, (decimal)vip["PrecioTotalWeb"]);
            // The stage's standard type is 9301, the only one with Estandard true.
            Assert.Equal("9301", Get("TipoEntrada/ObtenerEstandarPorEtapa?ID=9301"));

            // An empty ID is a missing parameter: 400 with code 2001.
            HttpResponseMessage r = sitio.Http.GetAsync(sitio.Url + "/Montaje/TipoEntrada/ObtenerTipoEntradaPorEtapaID?ID=").Result;
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            Assert.Equal(2001, (int)JObject.Parse(r.Content.ReadAsStringAsync().Result)["Code"]);
        }

        [Fact]
        public void TipoEntradaActualizarPrecioBolivaresConElDolarDelArchivo()
        {
            TiposDeEntrada();
            // The blob endpoint port comes from ZALLADOR_BLOB_PORT, or is 10000 when that variable
            // is unset.
            string puerto = Environment.GetEnvironmentVariable("ZALLADOR_BLOB_PORT") ?? "10000";
            var cuenta = CloudStorageAccount.Parse("DefaultEndpointsProtocol=http;AccountName=devstoreaccount1;AccountKey=Eby8vdM02xNOcqFlqUwJPLlmEtlCDXJ1OUzFT50uSRZ6IFsuFq2UVErCz4I6tq/K1SZFPTOtr/KBHBeksoGMGw==;BlobEndpoint=http://127.0.0.1:" + puerto + "/devstoreaccount1;");
            // Places the rate file in the "json" container, from which the site reads the dollar
            // rates.
            cuenta.CreateCloudBlobClient().GetContainerReference("json").GetBlockBlobReference("dolartoday.json")
                .UploadTextAsync("{\"USD\":{\"dolartoday\":38.5,\"sicad2\":36.2}}").Wait();

            Assert.Equal("true", Get("TipoEntrada/actualizarpreciobolivares"));
            // General follows the dollar: 2.50 × 36.2 (the sicad2 rate, not the 38.5) is 90.50.
            // VIP has automatic adjustment off and stays at 40.00.
            Assert.Equal(new[] { "90.50", "40.00" }, EsquemaTests.Psql("SELECT \"Precio\" FROM dbo.\"TipoEntrada\" WHERE \"ID\" IN (9301, 9302) ORDER BY \"ID\""));
        }

        static void Paises()
        {
            // Two countries: 9301 using the euro, shown with decimals, and 9302 with no time zone
            // and no cities.
            EsquemaTests.Psql(@"INSERT INTO dbo.""Pais"" (""ID"", ""Nombre"", ""Moneda"", ""ISO"", ""PorDefecto"", ""MostrarDecimales"") VALUES (9301, 'Zona Euro', 'Euro', 'EUR', false, true), (9302, 'Otro', 'Peso', 'ZZZ', false, false) ON CONFLICT DO NOTHING;");
        }

        [Fact]
        public void ConfiguracionZonasHorariasDeUnPaisYSuAsignacion()
        {
            Paises();
            // MAD9301 belongs to country 9301 and LIS9301 to none; the grouping puts country 9301
            // in region 9301.
            EsquemaTests.Psql(@"SET session_replication_role = replica;
INSERT INTO dbo.""TimeZone"" VALUES ('MAD9301', 'Europe/Madrid', '+01:00', 9301), ('LIS9301', 'Europe/Lisbon', '+00:00', NULL) ON CONFLICT DO NOTHING;
INSERT INTO dbo.""AgrupacionPaisesPorRegion"" (""PaisID"", ""RegionID"") VALUES (9301, 9301);");
            Assert.Equal("MAD9301", (string)Assert.Single(JArray.Parse(Get("Configuracion/ObtenerTimeZone?PaisID=9301")))["ID"]);
            Assert.Contains(JArray.Parse(Get("Configuracion/ObtenerTimeZones")), t => (string)t["ID"] == "LIS9301");
            Assert.Contains(JArray.Parse(Get("Configuracion/ObtenerPaisesConTimeZone")), p => (int)p["ID"] == 9301);
            Assert.Equal("MAD9301", (string)Assert.Single(JArray.Parse(Get("Configuracion/ObtenerTimeZoneRegion?RegionID=9301")))["ID"]);

            // Two cities make 9301 a country with cities; 9302 has none.
            EsquemaTests.Psql(@"INSERT INTO dbo.""CiudadRecinto"" (""Ciudad"", ""PaisID"", ""ContieneImagen"", ""PorDefecto"") VALUES ('Madrid', 9301, false, false), ('Sevilla', 9301, false, false);");
            var paises = JArray.Parse(Get("Configuracion/ObtenerPaises"));
            // ObtenerPaises lists 9301 once despite its two cities, and leaves out 9302, which has
            // none.
            Assert.Single(paises, p => (int)p["ID"] == 9301);
            Assert.DoesNotContain(paises, p => (int)p["ID"] == 9302);

            var inicio = JObject.Parse(Get("Configuracion/Inicio?PaisID=9301"));
            Assert.Equal("EUR", (string)inicio["ISO"]);
            // The euro symbol is derived for EUR; it is not stored in the seeded row.
            Assert.Equal("€", (string)inicio["CurrencySymbol"]);

            // Madrid already belongs to 9301 and goes to 9302 as a copy, its ID cut to 10 characters;
            // Lisbon, free, moves over.
            Assert.Equal("true", Texto(Post("Configuracion/AsignarTimezone", "paisID", "9302", "timezone", "[\"MAD9301\",\"LIS9301\"]")));
            // "MAD9301" plus "_9302" is twelve characters; keeping the last ten gives
            // "D9301_9302". Ordinal order puts it before "LIS9301".
            Assert.Equal(new[] { "D9301_9302", "LIS9301" }, JArray.Parse(Get("Configuracion/ObtenerTimeZone?PaisID=9302")).Select(t => (string)t["ID"]).OrderBy(s => s, StringComparer.Ordinal));
            // The original Madrid row stays with 9301.
            Assert.Equal("MAD9301", (string)Assert.Single(JArray.Parse(Get("Configuracion/ObtenerTimeZone?PaisID=9301")))["ID"]);
        }

        [Fact]
        public void ConfiguracionSGBPorPaisYLaPorDefecto()
        {
            // One row for country 9303 and one for 106. The answer names its fields Obligatorio
            // and Url, where the columns are Obligatoria and UrlDescarga.
            EsquemaTests.Psql(@"INSERT INTO dbo.""ConfiguracionSGB"" (""Version"", ""Obligatoria"", ""UrlDescarga"", ""PaisID"", ""TaquillaURL"") VALUES ('2.1', true, 'http://127.0.0.1/sgb.zip', 9303, 'http://127.0.0.1/taquilla'), ('3.0', false, 'http://127.0.0.1/ve.zip', 106, NULL);");
            var pais = JObject.Parse(Get("Configuracion/ConfiguracionSGBWithParameters?PaisID=9303"));
            Assert.Equal("2.1", (string)pais["Version"]);
            Assert.True((bool)pais["Obligatorio"]);
            Assert.Equal("http://127.0.0.1/taquilla", (string)pais["TaquillaURL"]);
            // Without a country the route answers with country 106's row.
            var base106 = JObject.Parse(Get("Configuracion/ConfiguracionSGB"));
            Assert.Equal("3.0", (string)base106["Version"]);
            Assert.Equal("http://127.0.0.1/ve.zip", (string)base106["Url"]);
        }

        [Fact]
        public void ConfiguracionContadorDeConversionesPasaAlHistoricoAlCambiarDeMes()
        {
            // Reads the counter first, since other cases and runs also count conversions.
            int antes = int.Parse(Get("Configuracion/ConsultarCantidadConversion"));
            Assert.Equal("true", Get("Configuracion/ActualizarCantidadConversion"));
            Assert.Equal((antes + 1).ToString(), Get("Configuracion/ConsultarCantidadConversion"));

            // Dating the counter back 40 days puts it in an earlier month. The next increment then
            // moves its 7 requests to the history and restarts the count at 1.
            EsquemaTests.Psql("UPDATE dbo.\"Configuracion\" SET \"Fecha\" = \"Fecha\" - interval '40 days', \"Peticiones\" = 7");
            Assert.Equal("true", Get("Configuracion/ActualizarCantidadConversion"));
            Assert.Equal("1", Get("Configuracion/ConsultarCantidadConversion"));
            Assert.Contains("7", EsquemaTests.Psql("SELECT \"Peticiones\" FROM dbo.\"HistoricoConversion\""));
        }

        [Fact]
        public void ConfiguracionComercioAgregarYActualizarSusPaises()
        {
            Paises();
            string n = Guid.NewGuid().ToString("N").Substring(0, 8);
            // Only the description and status 1 identify the new row, as the answer is not used.
            Texto(Post("Configuracion/AgregarConfigurarComercio", "comercio", "{\"Descripcion\":\"Tienda" + n + "\",\"Login\":\"l\",\"Password\":\"p\",\"Paises\":[{\"PaisID\":9301},{\"PaisID\":9302}]}"));
            string id = EsquemaTests.Psql("SELECT \"ID\" FROM dbo.\"ConfiguracionComercio\" WHERE \"Descripcion\" = 'Tienda" + n + "' AND \"StatusID\" = 1")[0];
            Assert.Equal(new[] { "9301", "9302" }, EsquemaTests.Psql("SELECT \"PaisID\" FROM dbo.\"ConfiguracionComercioPais\" WHERE \"ConfiguracionComercioID\" = " + id + " ORDER BY 1"));

            // The update replaces the country list outright, leaving only 9302, and sets status
            // 20.
            Assert.Equal("true", Texto(Post("Configuracion/ActualizarConfigurarComercio", "comercio", "{\"ID\":" + id + ",\"Descripcion\":\"Otra" + n + "\",\"Login\":\"l2\",\"StatusID\":20,\"Paises\":[{\"PaisID\":9302}]}")));
            Assert.Equal("Otra" + n + "|l2|20", EsquemaTests.Psql("SELECT \"Descripcion\" || '|' || \"Login\" || '|' || \"StatusID\" FROM dbo.\"ConfiguracionComercio\" WHERE \"ID\" = " + id)[0]);
            Assert.Equal(new[] { "9302" }, EsquemaTests.Psql("SELECT \"PaisID\" FROM dbo.\"ConfiguracionComercioPais\" WHERE \"ConfiguracionComercioID\" = " + id));

            // With no "comercio" field the post is refused with 400.
            HttpResponseMessage r = Post("Configuracion/AgregarConfigurarComercio");
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
        }
    }
}
