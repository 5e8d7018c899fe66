/*
 * Checks that requesting the Spanish welcome page drops exactly one new message for the test user
 * into the mail receiver's delivery folder. It takes a snapshot of the folder, makes the request,
 * and picks out the new file. It then checks the sender and content-type headers, decodes the
 * quoted-printable body and checks the greeting, the escaped placeholder and the password-reset
 * link. Last, it checks the matching row in the e-mail log table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// A mail through Montaje/Talento/Welcome: Model.Correo renders the welcome body, sends it over
    /// SMTP with STARTTLS and login to the receiver that ./start runs, and logs the send.
    /// </summary>
    [Collection("Sitio")]
    public class SgbTalentoTests
    {
        readonly Sitio sitio;
        public SgbTalentoTests(Sitio sitio) { this.sitio = sitio; }

        [Fact]
        public void LaBienvenidaLlegaAlReceptorConSuCuerpo()
        {
            // The receiver writes each message as a file under correo/new in the run folder, which
            // is taken from ZALLADOR_RUN or else from .run under the repository root.
            string buzon = Path.Combine(Environment.GetEnvironmentVariable("ZALLADOR_RUN") ?? Path.Combine(Sitio.Raiz, ".run"), "correo", "new");
            // Files already present are remembered so that earlier tests' messages are not picked
            // up; a missing folder counts as empty.
            var antes = new HashSet<string>(Directory.Exists(buzon) ? Directory.GetFiles(buzon) : new string[0]);

            var r = sitio.Http.GetAsync(sitio.Url + "/Montaje/Talento/Welcome?Idio=es").Result;
            Assert.True(r.StatusCode == HttpStatusCode.OK, r.Content.ReadAsStringAsync().Result);

            // Single fails both when no new message names this recipient in its X-RcptTo header
            // and when more than one does.
            string mensaje = Directory.GetFiles(buzon).Where(f => !antes.Contains(f)).Select(File.ReadAllText)
                .Single(m => m.Contains("X-RcptTo: usuario.prueba@correo.example"));
            Assert.Contains("From: \"Rennemex\" <noreply@zallador.local>", mensaje);
            Assert.Contains("Content-Type: text/html; charset=utf-8", mensaje);
            // Headers end at the first blank line, so the body starts two characters after the
            // first "\n\n".
            string cuerpo = QuotedPrintable(mensaje.Substring(mensaje.IndexOf("\n\n", StringComparison.Ordinal) + 2));
            Assert.Contains("Hola Usuario Prueba,", cuerpo);
            Assert.Contains("Hemos creado una contraseña para ti.", cuerpo);
            // The placeholder arrives HTML-escaped, so the literal angle brackets never reach the
            // body.
            Assert.Contains("&lt;CLAVE_BIENVENIDA&gt;", cuerpo);
            Assert.Matches("href = 'http://127\\.0\\.0\\.1:8080/Login/OlvideMiClave\\?name=[^']+'", cuerpo);

            // Each log row is flattened into method|recipient|user so that one Contains can match
            // it.
            Assert.Contains("Correo/EnviarMail|usuario.prueba@correo.example|zallador",
                SgbReservacionTests.Sql("SELECT \"Metodo\" || '|' || \"EmailTo\" || '|' || \"AmazonUser\" FROM dbo.\"EmailLogs\""));
        }

        internal static string QuotedPrintable(string texto)
        {
            // Soft line breaks (an "=" at line end) are removed first, so an escape split across
            // two lines joins back into one "=XX".
            texto = Regex.Replace(texto, "=\r?\n", "");
            var bytes = new List<byte>();
            for (int i = 0; i < texto.Length; i++)
            {
                // Every "=XX" becomes one raw byte and every other character is re-encoded as
                // UTF-8, so a two-byte character sent as two escapes is rebuilt whole.
                if (texto[i] == '=' && i + 2 < texto.Length && Uri.IsHexDigit(texto[i + 1]) && Uri.IsHexDigit(texto[i + 2]))
                {
                    bytes.Add(Convert.ToByte(texto.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else bytes.AddRange(Encoding.UTF8.GetBytes(texto[i].ToString()));
            }
            // Decoding happens once over all collected bytes, because decoding each escape on its
            // own would break multi-byte characters.
            return Encoding.UTF8.GetString(bytes.ToArray());
        }
    }
}
