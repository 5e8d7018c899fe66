/*
 * Exercises the Montaje/Membresia endpoints end to end over HTTP, posting form fields whose values
 * are mostly JSON documents and reading JSON replies. Enviar builds and posts the form and returns
 * the raw response. Post also requires status OK and parses the body, and Get parses the reply to
 * a GET. Rows the endpoints can't create (commissions, invoices, tickets, consumers, users) are
 * inserted straight into the database through EsquemaTests.Psql, and their IDs come back as
 * strings that are spliced into later JSON and SQL. Names from Nombre are unique, so a filter by
 * name matches only the rows the current test made.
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
    /// Montaje/Membresia over HTTP as the back office and the web site call it: extras, theatre seasons,
    /// groups and memberships with their features, the groups the site shows for sale; membership
    /// invoices listed and read (SP_ObtenerFacturasMembresia, sp_ObtenerMembresiasPorID), the client's
    /// e-mail and phone changed with their history, the refund of an invoice and its faults.
    /// </summary>
    [Collection("Sitio")]
    public class MembresiaTests
    {
        /// <summary>
        /// Fixture shared through the "Sitio" collection; it supplies the HttpClient and the base
        /// URL that every request is built on.
        /// </summary>
        readonly Sitio sitio;
        public MembresiaTests(Sitio sitio) { this.sitio = sitio; }

        /// <summary>
        /// Reads campos as alternating name and value, so an odd count throws at campos[i + 1]. The
        /// status is not checked here, which lets the fault tests inspect a failed reply.
        /// </summary>
        HttpResponseMessage Enviar(string operacion, params string[] campos)
        {
            var form = new List<KeyValuePair<string, string>>();
            // For example, ("ID", "0", "cantidad", "5") becomes the form fields ID=0 and
            // cantidad=5.
            for (int i = 0; i < campos.Length; i += 2) form.Add(new KeyValuePair<string, string>(campos[i], campos[i + 1]));
            return sitio.Http.PostAsync(sitio.Url + "/Montaje/Membresia/" + operacion, new FormUrlEncodedContent(form)).Result;
        }

        JToken Post(string operacion, params string[] campos)
        {
            HttpResponseMessage r = Enviar(operacion, campos);
            string cuerpo = r.Content.ReadAsStringAsync().Result;
            // The message carries the status and the body, so a failing call shows the server's
            // own error text in the test output.
            Assert.True(r.StatusCode == HttpStatusCode.OK, operacion + ": " + r.StatusCode + " " + cuerpo);
            return JToken.Parse(cuerpo);
        }

        /// <summary>
        /// GetStringAsync throws on a non-success status, so a failed GET ends the test before
        /// parsing.
        /// </summary>
        JToken Get(string operacion) => JToken.Parse(sitio.Http.GetStringAsync(sitio.Url + "/Montaje/Membresia/" + operacion).Result);

        /// <summary>
        /// Takes the first line of the psql output, which here is the single value from a RETURNING
        /// clause or a one-row SELECT.
        /// </summary>
        static string Sql(string sql) => EsquemaTests.Psql(sql)[0];

        /// <summary>
        /// Appends the first 8 hex digits of a GUID in "N" format (no hyphens), e.g. "Abono" plus 8
        /// hex characters.
        /// </summary>
        static string Nombre(string prefijo) => prefijo + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Each call creates its own season and commission, then a membership that uses that one
        /// commission for both its box-office and web fields. The sale windows are wide enough to
        /// include the present, so the membership counts as on sale. It returns the new
        /// membership's ID.
        /// </summary>
        int Membresia(string nombre, decimal precio)
        {
            int temporada = (int)Post("AgregarTemporadaDeTeatro", "temporada", "{\"Nombre\":\"" + Nombre("T") + "\",\"Descripcion\":\"Temporada\"}")["ID"];
            // A 10-percent commission; on a 200 price it yields the 20 that the web listing shows
            // as ComionsPortal.
            string comision = Sql("INSERT INTO dbo.\"Comision\" (\"Valor\", \"EsPorcentual\") VALUES (10, true) RETURNING \"ID\"");
            var m = Post("AgregarMembresia", "membresia", "{\"Membresia\":\"" + nombre + "\",\"Descripcion\":\"Todas las funciones\",\"Precio\":" + precio +
                ",\"CantidadVender\":50,\"statusid\":1,\"FechaInicioWeb\":\"2020-01-01T00:00:00\",\"FechaFinWeb\":\"2099-01-01T00:00:00\",\"FechaInicioTaquilla\":\"2020-01-01T00:00:00\",\"FechaFinTaquilla\":\"2099-01-01T00:00:00\"" +
                ",\"comisionID\":" + comision + ",\"ComisionWebID\":" + comision + ",\"TemporadaTeatroID\":" + temporada + "}");
            return (int)m["ID"];
        }

        [Fact]
        public void AdicionalAgregarObtenerActualizarYPaginar()
        {
            string nombre = Nombre("Parking");
            // monto is sent as 15.5 and read back as the decimal 15.5m.
            var nuevo = Post("AgregarAdicionalMembresia", "adicional", "{\"nombre\":\"" + nombre + "\",\"descripcion\":\"Puesto fijo\",\"monto\":15.5}");
            int id = (int)nuevo["ID"];
            Assert.Contains(Get("ObtenerAdicionalMembresia"), a => (int)a["ID"] == id && (decimal)a["monto"] == 15.5m);

            // Update endpoints reply with a bare JSON true, which is cast straight to bool.
            Assert.True((bool)Post("ActualizarAdicionalMembresia", "adicional", "{\"ID\":" + id + ",\"nombre\":\"" + nombre + "\",\"descripcion\":\"Puesto VIP\",\"monto\":20}"));
            var leido = Get("ObtenerAdicionalMembresiaPorID?ID=" + id);
            Assert.Contains(Get("Adicional"), a => (int)a["ID"] == id && (string)a["descripcion"] == "Puesto VIP");
            Assert.Equal("Puesto VIP", (string)leido["descripcion"]);
            Assert.Equal(20m, (decimal)leido["monto"]);

            // ID 0 with the unique name filters down to this one extra; one match and a page size
            // of 5 give exactly one page.
            var pagina = Post("ObtenerAdicionalMembresiaPaginado", "ID", "0", "Nombre", nombre, "cantidad", "5", "pagina", "1");
            Assert.Equal(id, (int)Assert.Single((JArray)pagina["AdicionalMembresia"])["ID"]);
            Assert.Equal(1, (int)pagina["cantidadPaginas"]);
        }

        [Fact]
        public void MembresiaYTemporadaAgregarObtenerYActualizar()
        {
            string nombre = Nombre("Abono");
            int id = Membresia(nombre, 100);
            var m = Get("ObtenerMembresiaPorID?ID=" + id);
            Assert.Equal(nombre, (string)m["Membresia"]);
            Assert.Equal(100m, (decimal)m["Precio"]);
            // A new membership has sold nothing yet.
            Assert.Equal(0, (int)m["Vendidos"]);
            int temporada = (int)m["TemporadaTeatroID"];

            // The JSON that was read back is edited and posted whole, so every field that is not
            // changed keeps its stored value.
            m["Precio"] = 120;
            m["CantidadVender"] = 80;
            Assert.True((bool)Post("ActualizarMembresia", "membresia", m.ToString()));
            m = Get("ObtenerMembresiaPorID?ID=" + id);
            Assert.Equal(120m, (decimal)m["Precio"]);
            Assert.Equal(80, (int)m["CantidadVender"]);
            Assert.Contains(Get("ObtenerMembresias"), x => (string)x["Membresia"] == nombre && (decimal)x["Precio"] == 120m && (int)x["TemporadaTeatroID"] == temporada);
            // Here the paginated listing is filtered by ID rather than by name.
            Assert.Equal(id, (int)Assert.Single((JArray)Post("ObtenerMembresiasPaginado", "ID", id.ToString(), "cantidad", "5", "pagina", "1")["Membresia"])["ID"]);

            string otra = Nombre("Temporada");
            // Renames the season found through the membership, then checks the new name through
            // the by-ID read, the full list and the paginated filter.
            Assert.True((bool)Post("ActualizarTemporadaDeTeatro", "temporada", "{\"ID\":" + temporada + ",\"Nombre\":\"" + otra + "\",\"Descripcion\":\"Nueva\"}"));
            Assert.Equal(otra, (string)Get("ObtenerTemporadaTeatroPorID?ID=" + temporada)["Nombre"]);
            Assert.Contains(Get("ObtenerTemporadaDeTeatro"), t => (int)t["ID"] == temporada && (string)t["Nombre"] == otra);
            Assert.Equal(temporada, (int)Assert.Single((JArray)Post("ObtenerTemporadaDeTeatroPaginado", "ID", "0", "Nombre", otra, "cantidad", "5", "pagina", "1")["TemporadaTeatro"])["ID"]);
        }

        [Fact]
        public void AgrupacionConSusMembresiasYCaracteristicasEnLaWeb()
        {
            string grupo = Nombre("Oro");
            int agrupacion = (int)Post("AgregarAgrupacion", "agrupacion", "{\"name\":\"" + grupo + "\",\"descripcion\":\"Grupo oro\"}")["ID"];
            // A new group starts inactive (status 2) and the site shows none of it.
            Assert.Equal(2, (int)Get("ObtenerAgrupacionesPorID?ID=" + agrupacion)["StatusID"]);
            Assert.DoesNotContain(Get("ObtenerMembresiasSkinWeb"), g => (int)g["ID"] == agrupacion);

            int membresia = Membresia(Nombre("Abono"), 200);
            // This characteristic is tied to the membership through membresiaID, and the next one
            // to the group through MembresiaAgrupacionID; the later listings keep the two apart.
            int rasgo = (int)Post("AgregarCaracteristicas", "caracteristica", "{\"descripcion\":\"Asiento fijo\",\"membresiaID\":" + membresia + "}")["ID"];
            Post("AgregarCaracteristicas", "caracteristica", "{\"descripcion\":\"Bar\",\"MembresiaAgrupacionID\":" + agrupacion + "}");
            Assert.True((bool)Post("AsociarGrupoMembresia", "membresia", "{\"ID\":" + membresia + ",\"magrupacion\":[{\"ID\":" + agrupacion + "}]}"));
            // StatusID 1 activates the group; the web lookup further down only finds it after
            // this.
            Assert.True((bool)Post("ActualizarAgrupacion", "agrupacion", "{\"ID\":" + agrupacion + ",\"name\":\"" + grupo + "\",\"descripcion\":\"Grupo oro\",\"StatusID\":1}"));

            // The group's own list holds just "Bar", not the membership's "Asiento fijo".
            Assert.Equal("Bar", (string)Assert.Single(Get("ObtenerAgrupaciones").Single(g => (int)g["ID"] == agrupacion)["caractristicas"])["descripcion"]);
            Assert.Equal(1, (int)Assert.Single((JArray)Post("ObtenerAgrupacionesPaginado", "ID", "0", "Nombre", grupo, "cantidad", "5", "pagina", "1")["Agrupacion"])["StatusID"]);
            var web = Get("ObtenerMembresiasSkinWeb").Single(g => (int)g["ID"] == agrupacion);
            Assert.Equal("Bar", (string)Assert.Single(web["caractristicas"])["descripcion"]);
            // Exactly one membership is listed under the group, the one linked by
            // AsociarGrupoMembresia.
            var enVenta = Assert.Single(web["Membresias"]);
            Assert.Equal(membresia, (int)enVenta["ID"]);
            Assert.Equal(20m, (decimal)enVenta["ComionsPortal"]); // 10 % of 200
            Assert.Equal("Asiento fijo", (string)Assert.Single(enVenta["caractristicas"])["descripcion"]);

            Assert.True((bool)Post("ActualizarCaracteristicas", "caracteristica", "{\"ID\":" + rasgo + ",\"descripcion\":\"Asiento numerado\"}"));
            Assert.Equal("Asiento numerado", (string)Assert.Single(Get("ObtenerCaracteristicasPorMembresia?membresiaID=" + membresia))["descripcion"]);
            // After the delete, the membership has no characteristics left, while the group's
            // "Bar" is still there.
            Assert.True((bool)Post("EliminarCaracteristicas", "caracteristica", "{\"ID\":" + rasgo + "}"));
            Assert.Empty(Get("ObtenerCaracteristicasPorMembresia?membresiaID=" + membresia));
            Assert.Equal("Bar", (string)Assert.Single(Get("ObtenerCaracteristicasPorAgrupacion?agrupacionID=" + agrupacion))["descripcion"]);
        }

        [Fact]
        public void FacturasListadasCambioDeCorreoYDevolucion()
        {
            // The invoice built below totals 220: two tickets at 100 plus an extra of 20.
            int membresia = Membresia(Nombre("Abono"), 100);
            string cliente = Nombre("Cliente"), email = cliente + "@correo.example";
            int adicional = (int)Post("AgregarAdicionalMembresia", "adicional", "{\"nombre\":\"Parking\",\"descripcion\":\"p\",\"monto\":20}")["ID"];
            string factura = Sql("INSERT INTO dbo.\"Factura\" (\"EmailCliente\", \"NombreCliente\", \"Impresa\", \"MontoIGTFComision\", \"MontoIGTFTickets\", \"MontoIGTFTotalFactura\", \"MontoIVATotal\", \"MontoImpuestoMunicipal\", \"MontoTotal\", \"MontoTotalUSD\") " +
                "VALUES ('" + email + "', '" + cliente + "', false, 0, 0, 0, 0, 0, 220, 0) RETURNING \"ID\"");
            // StatusID 4 is the state the listing filters on below, and the same value marks the
            // tickets as sold.
            string fm = Sql("INSERT INTO dbo.\"FacturaMembresia\" (\"StatusID\", \"Monto\", \"facturaID\", \"Fecha\", \"MembresiaAdicionalID\") VALUES (4, 220, " + factura + ", '2026-12-01', " + adicional + ") RETURNING \"ID\"");
            // Vendidos is set to 2 by hand to match the two tickets inserted directly. The
            // consumer shares the invoice's e-mail and starts with phone 555.
            EsquemaTests.Psql("INSERT INTO dbo.\"TicketMembresia\" (\"MembresiaID\", \"Fecha\", \"StatusID\", \"Precio\", \"Comision\", \"FacturaMembresiaID\") VALUES " +
                "(" + membresia + ", '2026-12-01', 4, 100, 10, " + fm + "), (" + membresia + ", '2026-12-01', 4, 100, 10, " + fm + ");" +
                "UPDATE dbo.\"Membresia\" SET \"vendidos\" = 2 WHERE \"ID\" = " + membresia + ";" +
                "INSERT INTO dbo.\"Consumidor\" (\"StatusID\", \"Acreditado\", \"Email\", \"FechaRegistro\", \"Guest\", \"RecibeBoletin\", \"TelefonoCelular\") VALUES (1, false, '" + email + "', '2026-01-01', false, false, '555')");

            // Only a fragment of the client name is sent (the first two characters are dropped),
            // so the listing has to match part of a name to find this invoice.
            var lista = Post("ObtenerMembresiasFacturacionPaginado", "filtros", "{\"NombreCliente\":\"" + cliente.Substring(2) + "\",\"StatusID\":4,\"Cantidad\":10,\"Pagina\":1}");
            var fila = Assert.Single((JArray)lista["Facturas"]);
            Assert.Equal(int.Parse(fm), (int)fila["FacturaMembresiaID"]);
            // Counts the two tickets; MontoAdicional comes from the extra of 20 and MontoTotal
            // from the invoice's 220.
            Assert.Equal(2, (int)fila["CantidadTickets"]);
            Assert.Equal(membresia, (int)fila["MembresiaID"]);
            Assert.Equal(20m, (decimal)fila["MontoAdicional"]);
            Assert.Equal(220m, (decimal)fila["MontoTotal"]);
            // Before any refund, no invoice for this e-mail is in status 10.
            Assert.Empty((JArray)Post("ObtenerMembresiasFacturacionPaginado", "filtros", "{\"EmailCliente\":\"" + email + "\",\"StatusID\":10,\"Cantidad\":10,\"Pagina\":1}")["Facturas"]);

            // The detail is looked up by membership ID. Telefono comes from the consumer row that
            // shares the invoice's e-mail.
            var detalle = Post("ObtenerMembresiasFacturacionPorID", "filtros", "{\"MembresiaID\":" + membresia + "}");
            Assert.Equal(int.Parse(factura), (int)detalle["FacturaID"]);
            Assert.Equal(cliente, (string)detalle["NombreCliente"]);
            Assert.Equal("555", (string)detalle["Telefono"]);

            // A bare user row, so the change history can be filtered by its ID.
            string usuario = Sql("INSERT INTO dbo.\"Usuario\" (\"StatusID\", \"AdministradorReportesIntranet\") VALUES (1, false) RETURNING \"ID\"");
            string nuevo = Nombre("nuevo") + "@correo.example";
            // The phone goes to the buyers of the invoice's e-mail, the e-mail to the invoice.
            Assert.True((bool)Post("CambiarCorreoSGBMembresia", "TransaccionSGB", "{\"FacturaID\":" + factura + ",\"TelefonoNuevo\":\"999\",\"UsuarioID\":" + usuario + "}"));
            Assert.Equal("999", Sql("SELECT \"TelefonoCelular\" FROM dbo.\"Consumidor\" WHERE \"Email\" = '" + email + "'"));
            Assert.True((bool)Post("CambiarCorreoSGBMembresia", "TransaccionSGB", "{\"FacturaID\":" + factura + ",\"EmailNuevo\":\"" + nuevo + "\",\"UsuarioID\":" + usuario + "}"));
            Assert.Equal(nuevo, Sql("SELECT \"EmailCliente\" FROM dbo.\"Factura\" WHERE \"ID\" = " + factura));
            // Rows are ordered by Tabla, so the Consumidor row comes before the Factura row. Each
            // row reads Tabla|Campo|old|new|StatusID, and the history names the phone field
            // TelCelular.
            Assert.Equal(new[] { "Consumidor|TelCelular|555|999|19", "Factura|EmailCliente|" + email + "|" + nuevo + "|19" }, EsquemaTests.Psql(
                "SELECT \"Tabla\" || '|' || \"Campo\" || '|' || \"DatoAnterior\" || '|' || \"DatoNuevo\" || '|' || \"StatusID\" FROM dbo.\"HistorialDeCambios\" WHERE \"UsuarioID\" = " + usuario + " ORDER BY \"Tabla\""));

            // facturaID travels as its own form field, next to the devolucion JSON.
            var devolucion = Post("Devolver", "facturaID", factura, "devolucion", "{\"Descripcion\":\"No pudo asistir\",\"AutorizacionTaquilla\":true,\"UsuarioID\":" + usuario + "}");
            Assert.True((int)devolucion["ID"] > 0);
            detalle = Post("ObtenerMembresiasFacturacionPorID", "filtros", "{\"MembresiaID\":" + membresia + "}");
            // After the refund the invoice is in status 10 and the refund amount is the full 220.
            // Vendidos falls from 2 to 0, and both tickets move to 10.
            Assert.Equal(10, (int)detalle["StatusID"]);
            Assert.Equal(220m, (decimal)detalle["MontoDevolucion"]);
            Assert.Equal("No pudo asistir", (string)detalle["DescripcionDevolucion"]);
            Assert.Equal(0, (int)Get("ObtenerMembresiaPorID?ID=" + membresia)["Vendidos"]);
            Assert.Equal("10,10", Sql("SELECT string_agg(\"StatusID\"::text, ',') FROM dbo.\"TicketMembresia\" WHERE \"FacturaMembresiaID\" = " + fm));

            // An invoice with no sold ticket left can't be refunded again.
            HttpResponseMessage otra = Enviar("Devolver", "facturaID", factura, "devolucion", "{\"Descripcion\":\"otra vez\"}");
            Assert.NotEqual(HttpStatusCode.OK, otra.StatusCode);
            Assert.Contains("No hay tickets en estatus vendido", otra.Content.ReadAsStringAsync().Result);
            // Still one Devolucion row, so the rejected retry stored nothing.
            Assert.Equal("1", Sql("SELECT count(*) FROM dbo.\"Devolucion\" WHERE \"FacturaID\" = " + factura));

            // An invoice of two memberships gives back each one's own tickets.
            int segunda = Membresia(Nombre("Abono"), 100);
            // This invoice has no client name or e-mail; the refund does not need them.
            factura = Sql("INSERT INTO dbo.\"Factura\" (\"Impresa\", \"MontoIGTFComision\", \"MontoIGTFTickets\", \"MontoIGTFTotalFactura\", \"MontoIVATotal\", \"MontoImpuestoMunicipal\", \"MontoTotal\", \"MontoTotalUSD\") VALUES (false, 0, 0, 0, 0, 0, 200, 0) RETURNING \"ID\"");
            fm = Sql("INSERT INTO dbo.\"FacturaMembresia\" (\"StatusID\", \"Monto\", \"facturaID\", \"Fecha\", \"MembresiaAdicionalID\") VALUES (4, 200, " + factura + ", '2026-12-01', " + adicional + ") RETURNING \"ID\"");
            // One ticket for each membership under the same invoice line, with each membership's
            // Vendidos set to 1.
            EsquemaTests.Psql("INSERT INTO dbo.\"TicketMembresia\" (\"MembresiaID\", \"Fecha\", \"StatusID\", \"Precio\", \"Comision\", \"FacturaMembresiaID\") VALUES (" + membresia + ", '2026-12-01', 4, 100, 0, " + fm + "), (" + segunda + ", '2026-12-01', 4, 100, 0, " + fm + ");" +
                "UPDATE dbo.\"Membresia\" SET \"vendidos\" = 1 WHERE \"ID\" IN (" + membresia + ", " + segunda + ")");
            Post("Devolver", "facturaID", factura, "devolucion", "{\"Descripcion\":\"Dos abonos\",\"UsuarioID\":" + usuario + "}");
            // Both counters fall from 1 to 0, so each ticket is taken off its own membership.
            Assert.Equal(new[] { 0, 0 }, new[] { membresia, segunda }.Select(m => (int)Get("ObtenerMembresiaPorID?ID=" + m)["Vendidos"]));
        }

        [Fact]
        public void DevolverSinFacturaEsBadRequest()
        {
            // The facturaID field is left out entirely.
            HttpResponseMessage r = Enviar("Devolver", "devolucion", "{\"Descripcion\":\"x\"}");
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            var error = JObject.Parse(r.Content.ReadAsStringAsync().Result);
            Assert.Equal(2001, (int)error["Code"]);
            // The expected text has a no-break space (U+00A0) before the parenthesis, and an
            // ordinary space would not match.
            Assert.Equal("Faltó definir el parametro\u00A0(facturaID).", (string)error["Message"]);
        }
    }
}
