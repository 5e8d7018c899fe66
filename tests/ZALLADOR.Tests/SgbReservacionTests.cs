using System;
using System.Collections.Generic;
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

        internal const string Canal = "{\"Usuario\":\"web9101\",\"Password\":\"clave9101\"}";

        static string Boletos(string numero)
        {
            return "[{\"TipoentradaID\":9101,\"PuestoFila\":\"A\",\"PuestoNumero\":\"" + numero + "\",\"PuestoWebID\":\"A" + numero
                + "\",\"DatosAuxiliares\":{\"FuncionID\":9101,\"SeccionID\":9101}}]";
        }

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
            Assert.Equal("8|9101", Sql("SELECT \"StatusID\" || '|' || \"PuestoID\" FROM dbo.\"Ticket\" WHERE \"ID\" = " + ticket));
            Assert.Equal("1", Sql("SELECT \"CantidadDisponible\" FROM dbo.\"Disponibilidad\" WHERE \"ID\" = 9101"));

            // The seat is taken now: a second reservation of it fails and takes nothing.
            r = Post("CrearReservacion", Boletos("1"), Canal);
            Assert.Equal(HttpStatusCode.InternalServerError, r.StatusCode);
            Assert.Contains("NO ESTA DISPONIBLE", r.Content.ReadAsStringAsync().Result);
            Assert.Equal("1", Sql("SELECT \"CantidadDisponible\" FROM dbo.\"Disponibilidad\" WHERE \"ID\" = 9101"));

            r = Post("CancelarReservacion", json, Canal);
            Assert.Equal("true", r.Content.ReadAsStringAsync().Result);
            Assert.Equal("0", Sql("SELECT count(*) FROM dbo.\"Ticket\" WHERE \"ID\" = " + ticket));
            Assert.Equal("2", Sql("SELECT \"CantidadDisponible\" FROM dbo.\"Disponibilidad\" WHERE \"ID\" = 9101"));

            r = Post("CrearReservacion", Boletos("1"), Canal);
            Assert.Equal(HttpStatusCode.OK, r.StatusCode);
            Assert.True(Post("CancelarReservacion", r.Content.ReadAsStringAsync().Result, Canal).IsSuccessStatusCode);
        }

        [Fact]
        public void UnCanalQueNoExisteNoReserva()
        {
            HttpResponseMessage r = Post("CrearReservacion", Boletos("2"), "{\"Usuario\":\"web9101\",\"Password\":\"otra\"}");
            Assert.Equal(HttpStatusCode.OK, r.StatusCode);
            Assert.Equal("null", r.Content.ReadAsStringAsync().Result);
            Assert.Equal("0", Sql("SELECT count(*) FROM dbo.\"Ticket\" WHERE \"PuestoID\" = 9102"));
        }

        /// <summary>Runs SQL on the site's database (psql) and returns what it prints.</summary>
        internal static string Sql(string sql) => string.Join("\n", EsquemaTests.Psql(sql));
    }
}
