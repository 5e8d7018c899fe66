/*
 * Drives the buyer, client and mail operations of Montaje/Consumidor through the running site's
 * HTTP client from the shared Sitio fixture. Each case posts form fields, some carrying a JSON
 * object, and checks three things: the JSON answer, rows read back with EsquemaTests.Psql, and
 * mails read from the Maildir of the SMTP receiver. Each case registers addresses made fresh by
 * Correo, so cases need no cleanup and don't clash with rows from earlier runs. Mail checks rely
 * on one message per recipient, which those fresh addresses give.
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
    /// Montaje/Consumidor over HTTP as the web site calls it: a buyer registers (with an address, with an
    /// automatic password), logs in, is found (also from a purchase record) and updated; a new password,
    /// the recovery link and the contact form by mail; a box office client registered with its address
    /// (and a guest buyer); the newsletter and next-show sign-ups; the faults of a missing parameter and
    /// a wrong password.
    /// </summary>
    [Collection("Sitio")]
    public class ConsumidoresTests
    {
        readonly Sitio sitio;
        public ConsumidoresTests(Sitio sitio) { this.sitio = sitio; }

        /// <summary>
        /// Pairs the arguments as name, value, name, value. An odd count throws
        /// IndexOutOfRangeException when it reads the missing value. Posts them form-encoded to
        /// /Montaje/Consumidor/ followed by the operation, and blocks on the result.
        /// </summary>
        HttpResponseMessage Post(string operacion, params string[] campos)
        {
            var form = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < campos.Length; i += 2) form.Add(new KeyValuePair<string, string>(campos[i], campos[i + 1]));
            return sitio.Http.PostAsync(sitio.Url + "/Montaje/Consumidor/" + operacion, new FormUrlEncodedContent(form)).Result;
        }

        /// <summary>
        /// Fails with the operation, status and body in the message unless the answer is 200, so a
        /// server error shows its text; otherwise parses the body, which may be an object, a bool
        /// or null.
        /// </summary>
        JToken PostJson(string operacion, params string[] campos)
        {
            HttpResponseMessage r = Post(operacion, campos);
            string cuerpo = r.Content.ReadAsStringAsync().Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, operacion + ": " + r.StatusCode + " " + cuerpo);
            return JToken.Parse(cuerpo);
        }

        static string Correo(string nombre) => nombre + Guid.NewGuid().ToString("N").Substring(0, 8) + "@correo.example";

        /// <summary>
        /// The "new" folder of the Maildir under ZALLADOR_RUN, or under .run in the repository root
        /// when that variable is unset.
        /// </summary>
        static readonly string buzon = Path.Combine(Environment.GetEnvironmentVariable("ZALLADOR_RUN") ?? Path.Combine(Sitio.Raiz, ".run"), "correo", "new");

        // The one mail to that address in the receiver's Maildir, its quoted-printable soft breaks joined.
        static string Recibido(string email)
        {
            // Single throws when no message, or more than one, names the address, which keeps each
            // check to the mail of its own case. Joining the "=" line ends of quoted-printable
            // lets the regexes match text the encoder split over lines.
            return Regex.Replace(Directory.GetFiles(buzon).Select(File.ReadAllText).Single(m => m.Contains("X-RcptTo: " + email)), "=\r?\n", "");
        }

        [Fact]
        public void RegistrarIniciarSesionBuscarYActualizar()
        {
            string email = Correo("ana");
            // A complete buyer with a password, newsletter flag and birth date. StatusID 1 in the
            // answer marks the accepted registration.
            var nuevo = PostJson("Registrar", "consumidor", "{\"Nombre\":\"Ana\",\"Apellido\":\"Paz\",\"Email\":\"" + email + "\",\"Password\":\"clave1\",\"RecibeBoletin\":true,\"Sexo\":\"F\",\"TelefonoCelular\":\"555\",\"FechaNacimiento\":\"1990-05-04T00:00:00\"}");
            int id = (int)nuevo["ID"];
            Assert.True(id > 0);
            Assert.Equal(1, (int)nuevo["StatusID"]);

            var sesion = PostJson("Login", "email", email, "password", "clave1");
            Assert.Equal(id, (int)sesion["ID"]);
            Assert.Equal("Ana", (string)sesion["Nombre"]);
            Assert.True((bool)sesion["RecibeBoletin"]);
            // The password is stored as MySQL's PASSWORD() gives it: '*' and the hex of SHA1(SHA1(clave)).
            Assert.Equal("*3BEC02CD20AFCF95CDE894CE103A572075A15D6B", (string)sesion["Password"]);
            Assert.False((bool)sesion["Guest"]);

            // The same e-mail again is refused with StatusID 2 and its reason, and no second row.
            var repetido = PostJson("Registrar", "consumidor", "{\"Nombre\":\"Otra\",\"Apellido\":\"Ana\",\"Email\":\"" + email + "\",\"Password\":\"x\"}");
            // StatusID 2 is the refusal; the reason comes HTML-encoded, as the site shows it.
            Assert.Equal(2, (int)repetido["StatusID"]);
            Assert.Equal("El E-mail utilizado ya est&aacute; registrado.", (string)repetido["RazonBloqueo"]);
            // Psql returns each row as text, so the count is compared as "1".
            Assert.Equal("1", EsquemaTests.Psql("SELECT count(*) FROM dbo.\"Consumidor\" WHERE \"Email\" = '" + email + "'")[0]);

            // OlvidoEmail gives the e-mail back only with the right birth date.
            Assert.Equal(email, (string)PostJson("OlvidoEmail", "correo", email, "fechaNacimiento", "1990-05-04")["Email"]);
            // A wrong birth date gives a JSON null body, not an error status.
            Assert.Equal(JTokenType.Null, PostJson("OlvidoEmail", "correo", email, "fechaNacimiento", "1990-05-05").Type);

            // The update replaces the password and phone; the old password then gets 204
            // NoContent, the same answer as an unknown account in the last case.
            Assert.True((bool)PostJson("Actualizar", "consumidor", "{\"ID\":" + id + ",\"Nombre\":\"Ana Maria\",\"Apellido\":\"Paz\",\"Email\":\"" + email + "\",\"Password\":\"clave2\",\"StatusID\":1,\"TelefonoCelular\":\"777\"}"));
            Assert.Equal(HttpStatusCode.NoContent, Post("Login", "email", email, "password", "clave1").StatusCode);
            Assert.Equal("Ana Maria", (string)PostJson("Login", "email", email, "password", "clave2")["Nombre"]);

            Assert.True((bool)PostJson("ActualizarDireccion", "consumidor", "{\"ID\":" + id + ",\"DireccionConsumidor\":{\"Calle\":\"Av. Bolivar 2\",\"Ciudad\":\"Valencia\",\"Estado\":\"Carabobo\",\"ZipCode\":\"2001\",\"Pais\":\"Venezuela\"}}"));
            var encontrado = PostJson("Buscar", "email", email);
            Assert.Equal("777", (string)encontrado["TelefonoCelular"]);
            // The address row's ID is kept so its stored fields can be checked at the end.
            int direccion = (int)encontrado["DireccionConsumidorID"];
            // The payment page finds the buyer of a purchase record by its e-mail.
            string registro = EsquemaTests.Psql("INSERT INTO dbo.\"DetalleRegistro\" (\"Aprobado\", \"CantidadTickets\", \"Fecha\", \"Monto\", \"Email\", \"MontoDonacion\", \"MontoTickets\", \"MontoDescuentoPromoCode\") " +
                "VALUES (true, 2, now(), 50, '" + email + "', 0, 50, 0) RETURNING \"ID\"")[0];
            // Looks the buyer up through the e-mail stored on the purchase record just inserted.
            var comprador = PostJson("BuscarConsumidorPorDetalleRegistro", "detalleregistroid", registro);
            Assert.Equal(id, (int)comprador["ID"]);
            Assert.Equal("Ana Maria", (string)comprador["Nombre"]);

            // The five address fields joined with '|' into one row make a single comparison.
            Assert.Equal(new[] { "Av. Bolivar 2|Valencia|Carabobo|2001|Venezuela" }, EsquemaTests.Psql(
                "SELECT \"Calle\" || '|' || \"Ciudad\" || '|' || \"Estado\" || '|' || \"ZipCode\" || '|' || \"Pais\" FROM dbo.\"DireccionConsumidor\" WHERE \"ID\" = " + direccion));
        }

        [Fact]
        public void RegistrarConDireccionCreaSuCiudadUnaSolaVez()
        {
            // The country is found by name, the state by its abbreviation; the first buyer of a new city
            // creates it (grouped with itself), the next one reuses it.
            string pais = "Pais" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // A country with a unique name; the abbreviation is "R" plus the first five GUID
            // digits of that name, so this state can't match one from another run.
            string paisID = EsquemaTests.Psql("INSERT INTO dbo.\"Pais\" (\"Nombre\", \"Moneda\", \"ISO\", \"PorDefecto\", \"MostrarDecimales\") VALUES ('" + pais + "', 'CLP', 'CHL', false, false) RETURNING \"ID\"")[0];
            string abreviacion = "R" + pais.Substring(4, 5);
            string estado = EsquemaTests.Psql("INSERT INTO dbo.\"Estado\" (\"Nombre\", \"Abreviacion\", \"PaisID\") VALUES ('Region Metropolitana', '" + abreviacion + "', " + paisID + ") RETURNING \"ID\"")[0];
            // The nested shape that Registrar reads for an address: street lines, zip and a city
            // object carrying the state abbreviation and the country name.
            string direccion = ",\"Direccion\":{\"calle1\":\"Alameda 1\",\"calle2\":\"Depto 2\",\"ZipCode\":\"8320000\",\"ciudadRecinto\":{\"ciudad\":\"Santiago\",\"Estado\":\"" + abreviacion + "\",\"Pais\":{\"Nombre\":\"" + pais + "\"}}}";
            var correos = new[] { Correo("rosa"), Correo("raul") };
            foreach (string email in correos)
                Assert.Equal(1, (int)PostJson("Registrar", "consumidor", "{\"Nombre\":\"Rosa\",\"Apellido\":\"Diaz\",\"Email\":\"" + email + "\",\"Password\":\"abc\"" + direccion + "}")["StatusID"]);

            // Joins each new buyer to its address and city, restricted to the new country, and
            // adds the city's grouping IDs joined by commas.
            string[] filas = EsquemaTests.Psql("SELECT d.\"Calle1\" || '|' || d.\"Zipcode\" || '|' || cr.\"ID\" || '|' || cr.\"EstadoID\" || '|' || " +
                "(SELECT string_agg(a.\"AgrupaciondeCiudad\"::text, ',') FROM dbo.\"AgruparCiudades\" a WHERE a.\"CiudadRecintoID\" = cr.\"ID\") " +
                "FROM dbo.\"Consumidor\" c JOIN dbo.\"Direccion\" d ON d.\"ID\" = c.\"DireccionID\" JOIN dbo.\"CiudadRecinto\" cr ON cr.\"ID\" = d.\"CiudadRecintoID\" " +
                "WHERE c.\"Email\" IN ('" + correos[0] + "', '" + correos[1] + "') AND cr.\"PaisID\" = " + paisID);
            // Two rows with the same city ID prove the second buyer reused the city. If the city
            // is 42, each row reads "Alameda 1|8320000|42|<state>|42": the last field being the
            // city's own ID, alone, shows exactly one grouping row, pointing to itself.
            Assert.Equal(2, filas.Length);
            string ciudad = filas[0].Split('|')[2];
            Assert.All(filas, f => Assert.Equal("Alameda 1|8320000|" + ciudad + "|" + estado + "|" + ciudad, f));
        }

        [Fact]
        public void RegistrarConClaveAutomaticaEnviaLaClaveConLaQueInicia()
        {
            // The site makes a 6-character password, stores its hash and mails it in the welcome (over the
            // SMTP receiver that ./start runs, as SgbTalentoTests shows); the buyer logs in with it.
            string email = Correo("auto");
            // No password is sent; the answer carries the one the site made, in plain text.
            var nuevo = PostJson("RegistrarConClaveAutomatica", "lenguaje", "es", "consumidor", "{\"Nombre\":\"Juan\",\"Apellido\":\"Rey\",\"Email\":\"" + email + "\"}");
            Assert.Equal(1, (int)nuevo["StatusID"]);

            string mensaje = Recibido(email);
            Assert.Contains("Subject: Bienvenida", mensaje);
            // The six capitals or digits that follow "Helvetica'> " in the welcome HTML are taken
            // as the mailed password.
            string clave = Regex.Match(mensaje, "Helvetica'> ([A-Z0-9]{6})").Groups[1].Value;
            Assert.Equal((string)nuevo["Password"], clave);
            Assert.Equal((int)nuevo["ID"], (int)PostJson("Login", "email", email, "password", clave)["ID"]);
        }

        [Fact]
        public void GenerarClaveAutomaticaCambiaLaClaveYLaEnvia()
        {
            string email = Correo("olvido");
            int id = (int)PostJson("Registrar", "consumidor", "{\"Nombre\":\"Eva\",\"Apellido\":\"Luz\",\"Email\":\"" + email + "\",\"Password\":\"vieja1\"}")["ID"];
            Assert.True((bool)PostJson("GenerarClaveAutomatica", "lenguaje", "es", "consumidor", "{\"ID\":" + id + ",\"Nombre\":\"Eva\",\"Apellido\":\"Luz\",\"Email\":\"" + email + "\",\"StatusID\":1}"));

            string mensaje = Recibido(email);
            Assert.Contains("Subject: RENNEMEX, Cuenta", mensaje);
            // The reset mail states the new password after "Su nueva clave es: ".
            string clave = Regex.Match(mensaje, "Su nueva clave es: ([A-Z0-9]{6})").Groups[1].Value;
            Assert.Equal(HttpStatusCode.NoContent, Post("Login", "email", email, "password", "vieja1").StatusCode);
            Assert.Equal(id, (int)PostJson("Login", "email", email, "password", clave)["ID"]);

            // Asked with another address, the new password still goes to the account's own, which stays.
            string otra = Correo("otra");
            // The reset runs for the account's ID; the posted address is not where it sends the
            // mail.
            Assert.True((bool)PostJson("GenerarClaveAutomatica", "lenguaje", "es", "consumidor", "{\"ID\":" + id + ",\"Nombre\":\"Eva\",\"Apellido\":\"Luz\",\"Email\":\"" + otra + "\",\"StatusID\":1}"));
            // The first new password stops working, so the second request changed it again.
            Assert.Equal(HttpStatusCode.NoContent, Post("Login", "email", email, "password", clave).StatusCode);
            Assert.Equal(email, EsquemaTests.Psql("SELECT \"Email\" FROM dbo.\"Consumidor\" WHERE \"ID\" = " + id)[0]);
            // Scans every mail in the Maildir for either address. Exactly two hits, both the
            // account's own, means neither reset mail went to the other address.
            Assert.Equal(new[] { email, email }, Directory.GetFiles(buzon).Select(File.ReadAllText).Select(m => Regex.Match(m, "X-RcptTo: (" + email + "|" + otra + ")").Groups[1].Value).Where(x => x != "").ToArray());
        }

        [Fact]
        public void EmailContactoEnviaElFormularioCodificado()
        {
            string destino = Correo("contacto");
            // Angle brackets in the name and in the message check that the form is HTML-encoded
            // before it is mailed.
            Assert.True((bool)PostJson("EmailContacto", "correo", "{\"Nombre\":\"Ana\",\"Apellido\":\"<Paz>\",\"Telefono\":\"555-1234\",\"Email\":\"ana@correo.example\"," +
                "\"EmailTo\":\"" + destino + "\",\"EmailFrom\":\"noreply@zallador.local\",\"Razon\":\"Contacto\",\"Mensaje\":\"Quiero <b>dos</b> entradas\"}"));

            string mensaje = Recibido(destino);
            Assert.Contains("Subject: Contacto", mensaje);
            // Name and surname are joined with a space and followed by a period in the mail.
            Assert.Contains("Ana &lt;Paz&gt;.", mensaje);
            Assert.Contains("555-1234", mensaje);
            Assert.Contains("Quiero &lt;b&gt;dos&lt;/b&gt; entradas", mensaje);
        }

        [Fact]
        public void EmailRecoveryPasswordEnviaElEnlaceDelSitioQueLoPide()
        {
            string email = Correo("recupera");
            Assert.True((bool)PostJson("EmailRecoveryPassword", "idioma", "es", "url", "https://tienda.example", "correo",
                "{\"Nombre\":\"Eva\",\"EmailTo\":\"" + email + "\",\"EmailFrom\":\"noreply@zallador.local\",\"Razon\":\"Recuperar clave\"}"));

            // "=3D" is quoted-printable for "=", decoded so the link's query reads as sent.
            string mensaje = Recibido(email).Replace("=3D", "=");
            Assert.Contains("Subject: Recuperar clave", mensaje);
            // The link is built on the posted site URL, then /Login/OlvideMiClave, with a name
            // parameter.
            Assert.Matches("https://tienda\\.example/Login/OlvideMiClave\\?name=[^'\" ]+", mensaje);
        }

        [Fact]
        public void ClienteRegistrarBuscarYActualizarConSuConsumidorInvitado()
        {
            // "V" plus seven random digits stands in for the client's identity number.
            string email = Correo("luis"), identificador = "V" + new Random().Next(1000000, 9999999);
            var cliente = PostJson("RegistrarCliente", "Cliente", "{\"Nombre\":\"Luis Gil\",\"Email\":\"" + email + "\",\"Identificador\":\"" + identificador + "\",\"Direccion\":{\"Calle\":\"Calle 1\",\"Ciudad\":\"Caracas\",\"Estado\":\"DC\",\"ZipCode\":\"1010\",\"Pais\":\"Venezuela\"}}");
            int id = (int)cliente["ID"];
            Assert.Equal(1, (int)cliente["StatusID"]);

            // BuscarCliente finds it by its identifier too, with its address.
            var buscado = PostJson("BuscarCliente", "email", identificador);
            Assert.Equal(id, (int)buscado["ID"]);
            Assert.Equal(email, (string)buscado["Email"]);
            Assert.Equal("Caracas", (string)buscado["Direccion"]["Ciudad"]);

            // The client gets a guest buyer, its name split in first and last.
            var invitado = PostJson("Buscar", "email", email);
            Assert.True((bool)invitado["Guest"]);
            Assert.Equal("Luis", (string)invitado["Nombre"]);
            Assert.Equal("Gil", (string)invitado["Apellido"]);

            // A second client with the same e-mail is refused with StatusID 2.
            Assert.Equal(2, (int)PostJson("RegistrarCliente", "Cliente", "{\"Nombre\":\"Luis\",\"Email\":\"" + email + "\"}")["StatusID"]);

            string otro = Correo("lgil");
            // Changing the client's name and e-mail also carries the guest buyer over to the new
            // address, as the next two lookups show.
            Assert.True((bool)PostJson("ActualizarCliente", "Cliente", "{\"ID\":" + id + ",\"Nombre\":\"Luis Alberto Gil\",\"Email\":\"" + otro + "\",\"Identificador\":\"" + identificador + "\"}"));
            Assert.Equal("Luis Alberto Gil", (string)PostJson("BuscarCliente", "email", otro)["Nombre"]);
            Assert.True((bool)PostJson("Buscar", "email", otro)["Guest"]);
        }

        [Fact]
        public void SuscripcionYAvisoDeProximasFunciones()
        {
            string email = Correo("boletin");
            // The first sign-up answers true and the second false, as the address is already
            // subscribed.
            Assert.Equal("true", sitio.Http.GetStringAsync(sitio.Url + "/Montaje/Consumidor/Suscripcion?email=" + email).Result);
            Assert.Equal("false", sitio.Http.GetStringAsync(sitio.Url + "/Montaje/Consumidor/Suscripcion?email=" + email).Result);

            string otro = Correo("aviso");
            // With boletin=true one call records the notice for event 7 with status 1 and also
            // subscribes the address.
            Assert.Equal("true", sitio.Http.GetStringAsync(sitio.Url + "/Montaje/Consumidor/ProximosEventos?email=" + otro + "&eventoid=7&boletin=true").Result);
            Assert.Equal(new[] { "7|1" }, EsquemaTests.Psql("SELECT \"EventoID\" || '|' || \"StatusID\" FROM dbo.\"InformarProximaFuncion\" WHERE \"Email\" = '" + otro + "'"));
            Assert.Equal("1", EsquemaTests.Psql("SELECT count(*) FROM dbo.\"SuscripcionBoletin\" WHERE \"CorreoElectronico\" = '" + otro + "'")[0]);
        }

        [Fact]
        public void LoginSinClaveEsBadRequestYConClaveErradaNoContent()
        {
            // Without the password field the site answers 400 with a JSON fault of code 2001.
            HttpResponseMessage r = Post("Login", "email", Correo("nadie"));
            Assert.Equal(HttpStatusCode.BadRequest, r.StatusCode);
            var error = JObject.Parse(r.Content.ReadAsStringAsync().Result);
            Assert.Equal(2001, (int)error["Code"]);
            Assert.Equal("Faltó definir el parametro\u00A0(password).", (string)error["Message"]);

            Assert.Equal(HttpStatusCode.NoContent, Post("Login", "email", Correo("nadie"), "password", "x").StatusCode);
        }
    }
}
