/*
 * Drives the Montaje/Campo service over HTTP and checks its effects directly in PostgreSQL through
 * EsquemaTests.Psql. Each request is a form post whose single Campo field holds JSON. The main
 * test seeds two field types and a user with raw SQL, then adds a field, updates it, lists it and
 * pages it. After each write it compares the HistorialDeCambios rows stored for that field. A
 * second test checks the error body returned when the parameter is sent empty.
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
    /// Montaje/Campo: the form fields a function asks its buyers for, added, updated with their change
    /// history, listed and searched page by page.
    /// </summary>
    [Collection("Sitio")]
    public class CamposTests
    {
        readonly Sitio sitio;
        public CamposTests(Sitio sitio) { this.sitio = sitio; }

        /// <summary>
        /// Sends the value under the form key Campo to the named operation and blocks until the
        /// response arrives.
        /// </summary>
        HttpResponseMessage Post(string operacion, string campo)
        {
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "Campo", campo } });
            return sitio.Http.PostAsync(sitio.Url + "/Montaje/Campo/" + operacion, form).Result;
        }

        /// <summary>
        /// Fails with the status and body in the message unless the status is OK, then parses the
        /// body as JSON.
        /// </summary>
        JToken Ok(HttpResponseMessage r)
        {
            string cuerpo = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, r.StatusCode + " " + cuerpo);
            return JToken.Parse(cuerpo);
        }

        /// <summary>
        /// Appends RETURNING ID to the INSERT and returns the new ID as text, taken from the first
        /// line of output.
        /// </summary>
        static string Insertar(string sql) => EsquemaTests.Psql(sql + " RETURNING \"ID\"")[0];

        [Fact]
        public void AgregarActualizarConHistorialYBuscar()
        {
            // Eight hex characters make the type and field names unique to this run, because the
            // list endpoints return every row in the shared database.
            string n = Guid.NewGuid().ToString("N").Substring(0, 8);
            string texto = Insertar("INSERT INTO dbo.\"TipoCampo\" (\"Nombre\") VALUES ('Texto" + n + "')");
            string lista = Insertar("INSERT INTO dbo.\"TipoCampo\" (\"Nombre\") VALUES ('Lista" + n + "')");
            // A bare Usuario row gives the service an existing UsuarioID to record in the history
            // rows.
            string usuario = Insertar("INSERT INTO dbo.\"Usuario\" (\"StatusID\", \"AdministradorReportesIntranet\") VALUES (1, false)");

            var tipos = (JArray)Ok(Post("ObtenerTipoCampo", ""));
            Assert.Contains(tipos, t => (string)t["ID"] == lista && (string)t["Nombre"] == "Lista" + n);

            var campo = Ok(Post("Agregar", "{\"Nombre\":\"RUT" + n + "\",\"Descripcion\":\"Documento\",\"Opcion\":\"\",\"RegExp\":\"^[0-9]+$\",\"TipoCampoID\":" + texto + ",\"UsuarioID\":" + usuario + "}"));
            int id = (int)campo["ID"];
            Assert.True(id > 0);
            // Adding the field writes a single history row: Campo insercion, empty old and new
            // values, status ID 18 and the user.
            Assert.Equal(new[] { "insercion|||18|" + usuario }, Historial(id));

            var cambiado = Ok(Post("Actualizar", "{\"ID\":" + id + ",\"Nombre\":\"RUN" + n + "\",\"Descripcion\":\"Documento\",\"Opcion\":\"a,b\",\"RegExp\":\"^[0-9]+$\",\"TipoCampoID\":" + lista + ",\"UsuarioID\":" + usuario + "}"));
            Assert.Equal("RUN" + n, (string)cambiado["Nombre"]);
            // The update changes the type, the name and the option, so three rows with status ID
            // 19 join the insertion row, and the type change is logged as Categoria. Ordinal
            // sorting places Categoria and Nombre before insercion and opcion, because uppercase
            // letters sort before lowercase ones.
            Assert.Equal(new[] { "Categoria|" + texto + "|" + lista + "|19|" + usuario, "Nombre|RUT" + n + "|RUN" + n + "|19|" + usuario, "insercion|||18|" + usuario, "opcion||a,b|19|" + usuario }, Historial(id));

            var todos = (JArray)Ok(Post("Obtener", ""));
            // Single fails if the new field is missing from the full list or appears in it twice.
            var leido = todos.Single(c => (int)c["ID"] == id);
            Assert.Equal("a,b", (string)leido["Opcion"]);
            Assert.Equal(int.Parse(lista), (int)leido["TipoCampoID"]);

            // Filtering by the new name and the list type, with Pagina=1 and Cant=10, must leave
            // exactly this field and report one page.
            var pagina = Ok(sitio.Http.GetAsync(sitio.Url + "/Montaje/Campo/PaginadoCampo?ID=&Nombre=RUN" + n + "&TipoCampo=" + lista + "&Pagina=1&Cant=10").Result);
            Assert.Equal(id, (int)Assert.Single((JArray)pagina["Campos"])["ID"]);
            Assert.Equal(1, (int)pagina["CantidadPaginas"]);
            // An unknown ID is no field.
            Assert.Equal("null", Post("Actualizar", "{\"ID\":0,\"Nombre\":\"X\",\"TipoCampoID\":" + texto + "}").Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// Turns each history row of the Campo table for this record into
        /// Campo|DatoAnterior|DatoNuevo|StatusID|UsuarioID, sorted ordinally so the comparison does
        /// not depend on the order of insertion.
        /// </summary>
        static string[] Historial(int id) => EsquemaTests.Psql(
            "SELECT \"Campo\" || '|' || \"DatoAnterior\" || '|' || \"DatoNuevo\" || '|' || \"StatusID\" || '|' || \"UsuarioID\" FROM dbo.\"HistorialDeCambios\" " +
            "WHERE \"Tabla\" = 'Campo' AND \"TablaRegistrioID\" = " + id).OrderBy(h => h, StringComparer.Ordinal).ToArray();

        [Fact]
        public void ActualizarSinCampoEsFaltaDeParametro()
        {
            // The form key here is lowercase campo with an empty value, and the service still
            // answers 400 with code 2001.
            HttpResponseMessage r = sitio.Http.PostAsync(sitio.Url + "/Montaje/Campo/Actualizar", new FormUrlEncodedContent(new Dictionary<string, string> { { "campo", "" } })).Result;
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            var error = JObject.Parse(r.Content.ReadAsStringAsync().Result);
            Assert.Equal(2001, (int)error["Code"]);
            Assert.Equal("Faltó definir el parametro\u00A0(Campo).", (string)error["Message"]);
        }
    }
}
