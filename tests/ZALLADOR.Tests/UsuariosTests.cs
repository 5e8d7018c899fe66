/*
 * Drives the user endpoints under /Montaje/Usuario on the running site over HTTP and checks their
 * JSON or plain-text answers. Each test first builds its own rows straight in the database through
 * EsquemaTests.Psql: a country, city, address and company, then roles. It then creates a user
 * through Agregar and runs that user through a login, password or report flow. Names and logins
 * carry a fresh random suffix from Nuevo, because the database is shared and is not emptied
 * between tests. The Post, Get, Ok and Falta helpers hide the form encoding, the blocking on
 * .Result and the shape of error bodies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// Montaje/Usuario as the back office, the box office and the reports dashboard call it: users
    /// added through Agregar log in, change and reset their password, and are read back and updated.
    /// </summary>
    [Collection("Sitio")]
    public class UsuariosTests
    {
        /// <summary>
        /// Shared site fixture, injected by xUnit because the class belongs to the "Sitio"
        /// collection; tests in one collection do not run in parallel with each other.
        /// </summary>
        readonly Sitio sitio;
        public UsuariosTests(Sitio sitio) { this.sitio = sitio; }

        /// <summary>
        /// campos is read as name/value pairs, so ("Login", "username", "a", "password", "b") posts
        /// two fields; with an odd count, integer division drops the last item.
        /// </summary>
        HttpResponseMessage Post(string operacion, params string[] campos)
        {
            var form = new FormUrlEncodedContent(Enumerable.Range(0, campos.Length / 2).Select(i => new KeyValuePair<string, string>(campos[2 * i], campos[2 * i + 1])));
            return sitio.Http.PostAsync(sitio.Url + "/Montaje/Usuario/" + operacion, form).Result;
        }

        static string Texto(HttpResponseMessage r) => r.Content.ReadAsStringAsync().Result;

        /// <summary>
        /// Asserts 200 first and puts the body in the failure message, then parses the body as a
        /// JSON object; a bare "true" or an array would throw here.
        /// </summary>
        JObject Ok(HttpResponseMessage r)
        {
            string cuerpo = Texto(r);
            Assert.True(r.StatusCode == HttpStatusCode.OK, r.StatusCode + " " + cuerpo);
            return JObject.Parse(cuerpo);
        }

        HttpResponseMessage Get(string operacion) => sitio.Http.GetAsync(sitio.Url + "/Montaje/Usuario/" + operacion).Result;

        /// <summary>
        /// Appends RETURNING "ID" and takes the first row Psql gives back, so callers get the new
        /// ID as text, ready to splice unquoted into SQL or JSON.
        /// </summary>
        static string Insertar(string sql) => EsquemaTests.Psql(sql + " RETURNING \"ID\"")[0];

        /// <summary>A company with its address in a new country; returns the company's and the country's IDs.</summary>
        static string[] EmpresaEnPais(string pais)
        {
            // The English name is pais + " en", the Spanish name is pais and the ISO code is 'XX';
            // the login tests compare PaisNombreIngles, PaisNombre and PaisISO against exactly
            // these.
            string paisID = Insertar("INSERT INTO dbo.\"Pais\" (\"Nombre\", \"Moneda\", \"ISO\", \"NombreEspañol\", \"PorDefecto\", \"MostrarDecimales\") VALUES ('" + pais + " en', 'USD', 'XX', '" + pais + "', false, true)");
            string ciudad = Insertar("INSERT INTO dbo.\"CiudadRecinto\" (\"Ciudad\", \"PaisID\", \"ContieneImagen\", \"PorDefecto\") VALUES ('Capital', " + paisID + ", false, false)");
            string direccion = Insertar("INSERT INTO dbo.\"Direccion\" (\"CiudadRecintoID\") VALUES (" + ciudad + ")");
            // Returns { companyID, countryID }; the address chain Pais → CiudadRecinto → Direccion
            // → Empresa has to be inserted in this order, since each row needs the previous ID.
            return new[] { Insertar("INSERT INTO dbo.\"Empresa\" (\"StatusID\", \"DireccionID\", \"Nombre\", \"Principal\") VALUES (1, " + direccion + ", 'Empresa " + pais + "', false)"), paisID };
        }

        /// <summary>
        /// ToLower turns True into the SQL literal true; the tests show this flag decides which
        /// login answers list the role.
        /// </summary>
        static string Rol(string nombre, bool reportes) =>
            Insertar("INSERT INTO dbo.\"Rol\" (\"Nombre\", \"Descripcion\", \"SGBLight\", \"Reportes\") VALUES ('" + nombre + "', 'rol " + nombre + "', false, " + reportes.ToString().ToLower() + ")");

        int Agregar(string login, string clave, string empresa, params string[] roles)
        {
            var u = Ok(Post("Agregar", "usuario", "{\"Login\":\"" + login + "\",\"Password\":\"" + clave + "\",\"Cargo\":\"Jefa\",\"EmpresaID\":" + empresa +
                ",\"StatusID\":1,\"Persona\":{\"Nombre\":\"Ana\",\"Apellido\":\"Soto\",\"CorreoElectronico\":\"" + login + "@correo.example\"},\"Roles\":[" +
                string.Join(",", roles.Select(r => "{\"ID\":" + r + "}")) + "]}"));
            Assert.False((bool)u["Error"], (string)u["MensajeError"]);
            return (int)u["ID"];
        }

        /// <summary>
        /// Gives "u" plus 10 hex digits, 11 characters in all; the masked e-mail check keeps its
        /// first two and last two characters.
        /// </summary>
        static string Nuevo() => "u" + Guid.NewGuid().ToString("N").Substring(0, 10);

        /// <summary>
        /// Error bodies carry a numeric Code and a Message; the tests expect 2001 for a missing
        /// parameter and 0 for failed logins.
        /// </summary>
        static void Falta(HttpResponseMessage r, HttpStatusCode estado, int codigo, string mensaje)
        {
            Assert.Equal(estado, r.StatusCode);
            var error = JObject.Parse(Texto(r));
            Assert.Equal(codigo, (int)error["Code"]);
            Assert.Equal(mensaje, (string)error["Message"]);
        }

        [Fact]
        public void IngresarCambiarLaClaveYListar()
        {
            string login = Nuevo();
            string[] empresa = EmpresaEnPais("Chile" + login);
            string taquilla = Rol("Taquilla" + login, false), reportes = Rol("Reportes" + login, true);
            int id = Agregar(login, "clave1", empresa[0], taquilla, reportes);

            // The login is sent upper-cased and still accepted, so matching the user name here
            // ignores case.
            var u = Ok(Post("Login", "username", login.ToUpper(), "password", "clave1"));
            Assert.Equal(id, (int)u["ID"]);
            Assert.Equal("Empresa Chile" + login, (string)u["Empresa"]);
            Assert.Equal("", (string)u["Productora"]);
            Assert.Equal(int.Parse(empresa[1]), (int)u["PaisID"]);
            Assert.Equal("Chile" + login, (string)u["PaisNombre"]);
            Assert.Equal(login + "@correo.example", (string)u["Persona"]["CorreoElectronico"]);
            // Only the roles outside the reports.
            Assert.Equal(int.Parse(taquilla), (int)Assert.Single((JArray)u["Roles"])["ID"]);

            Falta(Post("CambiarContrasena", "username", login, "password", "clave1"), HttpStatusCode.BadRequest, 2001, "Faltó definir el parametro\u00A0(newPassword).");
            // A wrong current password answers "false" and changes nothing, which is why the next
            // call with clave1 still succeeds.
            Assert.Equal("false", Texto(Post("CambiarContrasena", "username", login, "password", "otra", "newPassword", "clave2")));
            Assert.Equal("true", Texto(Post("CambiarContrasena", "username", login, "password", "clave1", "newPassword", "clave2")));

            // The old password is refused as 401 with the reason, the new one is taken.
            Falta(Post("Login", "username", login, "password", "clave1"), HttpStatusCode.Unauthorized, 0, "Sequence contains no elements");
            Assert.Equal(id, (int)Ok(Post("Login", "username", login, "password", "clave2"))["ID"]);

            // Obtener lists every user in the shared database, so the test picks its own by ID.
            // Unlike Login, this listing keeps both roles; they are sorted because their order is
            // not part of the contract.
            var todos = JArray.Parse(Texto(Get("Obtener")));
            var listado = todos.Single(x => (int)x["ID"] == id);
            Assert.Equal("Activo", (string)listado["Status"]);
            Assert.Equal("Empresa Chile" + login, (string)listado["Empresa"]);
            Assert.Equal(new[] { int.Parse(taquilla), int.Parse(reportes) }, listado["Roles"].Select(r => (int)r["ID"]).OrderBy(x => x));
        }

        [Fact]
        public void IngresarEnTaquillaPorPais()
        {
            string login = Nuevo();
            string[] empresa = EmpresaEnPais("Peru" + login);
            // Only the second country's ID is used, as the country picked at the box office.
            string otroPais = EmpresaEnPais("Bolivia" + login)[1];
            int id = Agregar(login, "clave1", empresa[0]);

            // The country is the one chosen at the box office, not the company's.
            var u = Ok(Post("LoginTaquilla", "username", login, "password", "clave1", "pais", otroPais));
            Assert.Equal(id, (int)u["ID"]);
            Assert.Equal(int.Parse(otroPais), (int)u["PaisID"]);
            Assert.Equal("Bolivia" + login, (string)u["PaisNombre"]);
            Assert.Equal("Bolivia" + login + " en", (string)u["PaisNombreIngles"]);
            Assert.Equal("Empresa Peru" + login, (string)u["Empresa"]);

            // Country 0 gets the same 401 as a wrong password, and leaving pais out is also
            // refused.
            Falta(Post("LoginTaquilla", "username", login, "password", "clave1", "pais", "0"), HttpStatusCode.Unauthorized, 0, "Sequence contains no elements");
            Assert.Equal(HttpStatusCode.Unauthorized, Post("LoginTaquilla", "username", login, "password", "clave1").StatusCode);

            // The box-office change needs pais too: without it the answer is "false" and the
            // password stays clave1, so the next call can still use it.
            Assert.Equal("false", Texto(Post("CambiarContrasenaTaquilla", "username", login, "password", "clave1", "newPassword", "clave2")));
            Assert.Equal("true", Texto(Post("CambiarContrasenaTaquilla", "username", login, "password", "clave1", "newPassword", "clave2", "pais", otroPais)));
            // The new password also works with the company's own country, so the chosen country is
            // not tied to the user's company.
            Assert.Equal(id, (int)Ok(Post("LoginTaquilla", "username", login, "password", "clave2", "pais", empresa[1]))["ID"]);
        }

        [Fact]
        public void SoloElRol48CierraCaja()
        {
            // ON CONFLICT DO NOTHING lets every run reuse role 48 once it exists, instead of
            // failing on the fixed ID.
            EsquemaTests.Psql("INSERT INTO dbo.\"Rol\" (\"ID\", \"Nombre\", \"Descripcion\", \"SGBLight\", \"Reportes\") VALUES (48, 'Cierre', 'cierra caja', false, false) ON CONFLICT (\"ID\") DO NOTHING");
            string empresa = EmpresaEnPais("Uruguay" + Nuevo())[0];
            int cajero = Agregar(Nuevo(), "c", empresa, "48"), vendedor = Agregar(Nuevo(), "c", empresa, Rol("Venta" + Nuevo(), false));

            Assert.Equal("true", Texto(Get("validarrolusuario?usuarioID=" + cajero)));
            Assert.Equal("false", Texto(Get("validarrolusuario?usuarioID=" + vendedor)));
            // An empty usuarioID counts as missing and gets code 2001.
            Falta(Get("validarrolusuario?usuarioID="), HttpStatusCode.BadRequest, 2001, "Faltó definir el parametro\u00A0(usuarioID).");
        }

        [Fact]
        public void DashboardIngresarLeerYActualizar()
        {
            string login = Nuevo();
            string[] empresa = EmpresaEnPais("Ecuador" + login);
            // caja is not a report role; ventas and aforo are. The user starts with caja and
            // ventas, so the update below can show which kind it replaces.
            string caja = Rol("Caja" + login, false), ventas = Rol("Ventas" + login, true), aforo = Rol("Aforo" + login, true);
            int id = Agregar(login, "clave1", empresa[0], caja, ventas);
            string grupo = Insertar("INSERT INTO dbo.\"Grupo\" (\"nombre\") VALUES ('Comercial')");
            string diario = Insertar("INSERT INTO dbo.\"ReporteIntranet\" (\"Statusid\", \"Fecha\", \"Nombre\") VALUES (1, now(), 'Diario')");
            string mensual = Insertar("INSERT INTO dbo.\"ReporteIntranet\" (\"Statusid\", \"Fecha\", \"Nombre\") VALUES (1, now(), 'Mensual')");
            // Neither insert names its columns, so the values follow the table's column order:
            // group then report, and group then user.
            EsquemaTests.Psql("INSERT INTO dbo.\"Grupos_ReportesIntranet\" VALUES (" + grupo + ", " + diario + "), (" + grupo + ", " + mensual + "); " +
                              "INSERT INTO dbo.\"UsuarioGrupo\" VALUES (" + grupo + ", " + id + ")");

            var u = Ok(Post("LoginDashboard", "username", login, "password", "clave1"));
            Assert.Equal(id, (int)u["ID"]);
            Assert.Equal("XX", (string)u["PaisISO"]);
            // The dashboard login lists only the report roles, the opposite of Login, which left
            // them out.
            Assert.Equal(int.Parse(ventas), (int)Assert.Single((JArray)u["Roles"])["ID"]);
            var g = (JObject)Assert.Single((JArray)u["gruposReportes"]);
            Assert.Equal("Comercial", (string)g["Nombre"]);
            Assert.Equal(new[] { "Diario", "Mensual" }, g["PermisosReportes"].Select(r => (string)r["Nombre"]));
            Assert.Equal(HttpStatusCode.Unauthorized, Post("LoginDashboard", "username", login, "password", "mala").StatusCode);

            string usuario = "{\"ID\":" + id + ",\"Cargo\":\"Gerenta\",\"EmpresaID\":" + empresa[0] + ",\"StatusID\":1,\"Password\":\"clave2\",\"Persona\":{\"Nombre\":\"Ana María\",\"Apellido\":\"Soto\",\"CorreoElectronico\":\"EMAIL\"},\"Roles\":[{\"ID\":" + aforo + "}]}";
            // An e-mail that another user has is refused.
            string otro = Nuevo();
            Agregar(otro, "c", empresa[0]);
            Assert.Equal("false", Texto(Post("ActualizarReports", "usuario", usuario.Replace("EMAIL", otro + "@correo.example"))));
            Assert.Equal("true", Texto(Post("ActualizarReports", "usuario", usuario.Replace("EMAIL", "ana." + login + "@correo.example"))));

            var leido = Ok(Get("ObtenerUsuariosPorIDParaDashboard?ID=" + id));
            Assert.Equal("Gerenta", (string)leido["Cargo"]);
            Assert.Equal("Ana María", (string)leido["Persona"]["Nombre"]);
            Assert.Equal("ana." + login + "@correo.example", (string)leido["Persona"]["CorreoElectronico"]);
            // The report roles are replaced; the others stay.
            Assert.Equal(int.Parse(aforo), (int)Assert.Single((JArray)leido["Roles"])["ID"]);
            // The full read shows caja kept and ventas replaced by aforo, while the dashboard read
            // above shows only aforo.
            Assert.Equal(new[] { int.Parse(caja), int.Parse(aforo) }, Ok(Get("ObtenerUsuariosPorID?ID=" + id))["Roles"].Select(r => (int)r["ID"]).OrderBy(x => x));
            Assert.Equal(id, (int)Ok(Post("Login", "username", login, "password", "clave2"))["ID"]);

            // An empty ID counts as missing.
            Falta(Get("ObtenerUsuariosPorIDParaDashboard?ID="), HttpStatusCode.BadRequest, 2001, "Faltó definir el parametro\u00A0(ID).");
        }

        [Fact]
        public void LaClaveNuevaDeReportsLlegaPorCorreo()
        {
            string login = Nuevo();
            int id = Agregar(login, "clave1", EmpresaEnPais("Panama" + login)[0]);
            // The mailbox is ZALLADOR_RUN/correo/new, or .run/correo/new under Sitio.Raiz. The
            // files present now are recorded so that only mail sent by this call is read.
            string buzon = Path.Combine(Environment.GetEnvironmentVariable("ZALLADOR_RUN") ?? Path.Combine(Sitio.Raiz, ".run"), "correo", "new");
            var antes = new HashSet<string>(Directory.Exists(buzon) ? Directory.GetFiles(buzon) : new string[0]);

            var r = Ok(Get("CambioClaveReports?login=" + login + "&lenguaje=es-CL"));
            Assert.False((bool)r["Error"]);
            Assert.Equal(login.Substring(0, 2) + "******" + login.Substring(login.Length - 2) + "@correo.example", (string)r["Persona"]["CorreoElectronico"]);

            // Other tests may drop mail in the same folder, so the new files are narrowed to the
            // one whose X-RcptTo header names this user.
            string mensaje = Directory.GetFiles(buzon).Where(f => !antes.Contains(f)).Select(File.ReadAllText)
                .Single(m => m.Contains("X-RcptTo: " + login + "@correo.example"));
            // The body is quoted-printable, so it is decoded before the regex takes the six
            // capital letters or digits after that style fragment. With no match the group is
            // empty and the length check fails.
            string clave = Regex.Match(SgbTalentoTests.QuotedPrintable(mensaje), "font-weight:600;font-family:Helvetica Neue,Helvetica'> ([A-Z0-9]{6})").Groups[1].Value;
            Assert.Equal(6, clave.Length);
            // The mailed password replaces clave1 at once.
            Assert.Equal(HttpStatusCode.Unauthorized, Post("Login", "username", login, "password", "clave1").StatusCode);
            Assert.Equal(id, (int)Ok(Post("Login", "username", login, "password", clave))["ID"]);

            // Without a language the mail cannot be made: the error, and the password stays.
            Assert.Equal(HttpStatusCode.BadRequest, Get("CambioClaveReports?login=" + login).StatusCode);
            Assert.Equal(id, (int)Ok(Post("Login", "username", login, "password", clave))["ID"]);

            // An unknown login still answers 200; the failure is reported inside the body.
            var nadie = Ok(Get("CambioClaveReports?login=nadie" + login + "&lenguaje=es-CL"));
            Assert.True((bool)nadie["Error"]);
            Assert.Equal("Login no existente", (string)nadie["MensajeError"]);
        }

        [Fact]
        public void AppYHandHeldIngresanYRecuperanLaClave()
        {
            string login = Nuevo();
            string empresa = EmpresaEnPais("Colombia" + login)[0], caja = Rol("Caja" + login, false);
            int id = Agregar(login, "clave1", empresa, caja);

            // 1: the login is taken, 2: the e-mail is, 0: neither.
            Assert.Equal("1", Texto(Get("ValidarUsuario?login=" + login + "&correo=otro")));
            Assert.Equal("2", Texto(Get("ValidarUsuario?login=otro" + login + "&correo=" + login + "@correo.example")));
            Assert.Equal("0", Texto(Get("ValidarUsuario?login=otro" + login + "&correo=otro")));
            // A missing correo parameter gets code 2001.
            Falta(Get("ValidarUsuario?login=" + login), HttpStatusCode.BadRequest, 2001, "Faltó definir el parametro\u00A0(correo).");

            var u = Ok(Post("LoginApp", "username", login, "password", "clave1"));
            Assert.Equal("Ana", (string)u["Persona"]["Nombre"]);
            Assert.True((bool)Assert.Single((JArray)u["Roles"])["PermisoEdicion"]);
            Assert.Equal(HttpStatusCode.Unauthorized, Post("LoginApp", "username", login, "password", "mala").StatusCode);
            Assert.Equal("Caja" + login, (string)Assert.Single(JArray.Parse(Texto(Get("RolesDelUsuario?username=" + login))))["Nombre"]);
            Assert.Contains(JArray.Parse(Texto(Get("ObtenerRoles"))), r => (int)r["ID"] == int.Parse(caja));
            // productoraid is sent empty. Single holds because this fresh company has only this
            // one user.
            var deLaEmpresa = Assert.Single(JArray.Parse(Texto(Get("ObtenerPorEmpresaProductora?empresaid=" + empresa + "&productoraid="))));
            Assert.Equal(id, (int)deLaEmpresa["ID"]);
            Assert.Equal("Activo", (string)deLaEmpresa["Status"]);

            // The hand-held answers the user's ID, or no content for a wrong password.
            Assert.Equal("true", Texto(Post("OlvideMicontrasenaApp", "username", login, "newPassword", "clave2")));
            // A wrong password gets 204 with no body; the right one returns the bare ID as text,
            // and prueba1 answers the same way.
            Assert.Equal(HttpStatusCode.NoContent, Post("LoginHandHelp", "username", login, "password", "clave1").StatusCode);
            Assert.Equal(id.ToString(), Texto(Post("LoginHandHelp", "username", login, "password", "clave2")));
            Assert.Equal(id.ToString(), Texto(Post("prueba1", "username", login, "password", "clave2")));
            Assert.Equal("false", Texto(Post("OlvideMicontrasenaApp", "username", "nadie" + login, "newPassword", "clave2")));
        }

        [Fact]
        public void GruposDeReportesDeLaIntranetYSusUsuarios()
        {
            string login = Nuevo();
            int id = Agregar(login, "c", EmpresaEnPais("Paraguay" + login)[0]);
            // Report names carry the login so they can be told apart; the second argument fills
            // Statusid, and viejo is given 2.
            Func<string, int, string> reporte = (nombre, status) => Insertar("INSERT INTO dbo.\"ReporteIntranet\" (\"Statusid\", \"Fecha\", \"Nombre\") VALUES (" + status + ", now(), '" + nombre + login + "')");
            string diario = reporte("Diario", 1), mensual = reporte("Mensual", 1), viejo = reporte("Viejo", 2);
            string grupo = Insertar("INSERT INTO dbo.\"Grupo\" (\"nombre\") VALUES ('Comercial" + login + "')");
            string ventas = Insertar("INSERT INTO dbo.\"Reporte\" (\"Nombre\") VALUES ('Ventas" + login + "')");

            // Only the active reports.
            var activos = JArray.Parse(Texto(Get("ObtenerReportesIntranet"))).Select(r => (string)r["ID"]);
            // Other tests' reports are in the list too, so it is intersected with the three made
            // here. IDs come as strings, so they are sorted numerically; viejo must be left out.
            Assert.Equal(new[] { diario, mensual }, activos.Intersect(new[] { diario, mensual, viejo }).OrderBy(int.Parse));
            Assert.Contains(JArray.Parse(Texto(Get("ObtenerGrupoDeReporte"))), g => (string)g["Nombre"] == "Comercial" + login);
            Assert.Contains(JArray.Parse(Texto(Get("ObtenerReporte"))), r => (string)r["ID"] == ventas);

            Assert.Equal("true", Texto(Post("AsociarGrupoReportesIntranet", "grupo", "{\"ID\":" + grupo + ",\"PermisosReportes\":[{\"ID\":" + diario + "},{\"ID\":" + mensual + "}]}")));
            var agrupado = JArray.Parse(Texto(Get("ObtenerReportesIntranetAgrupado"))).Single(g => (string)g["ID"] == grupo);
            Assert.Equal(new[] { diario, mensual }, agrupado["PermisosReportes"].Select(r => (string)r["ID"]).OrderBy(int.Parse));

            // Three form fields are sent: the user JSON, whose AdmnistradorReportesIntranet
            // spelling matches the read below, the groups and the directly granted reports.
            Assert.Equal("true", Texto(Post("AsignarGruposReportesAUsuarios", "usuario", "{\"ID\":" + id + ",\"AdmnistradorReportesIntranet\":true}",
                "grupos", "[{\"ID\":" + grupo + "}]", "reportes", "[{\"ID\":" + mensual + "}]")));
            var u = Ok(Get("GruposYReportes?usuarioLogin=" + login));
            Assert.True((bool)u["AdmnistradorReportesIntranet"]);
            // ReporteIntranet holds only the report granted directly, while the group still brings
            // both of its reports.
            Assert.Equal("Mensual" + login, (string)Assert.Single((JArray)u["ReporteIntranet"])["Nombre"]);
            Assert.Equal(2, Assert.Single((JArray)u["gruposReportes"])["PermisosReportes"].Count());
            // An unknown login gives the literal body "null" rather than an error status.
            Assert.Equal("null", Texto(Get("GruposYReportes?usuarioLogin=nadie" + login)));
        }
    }
}
