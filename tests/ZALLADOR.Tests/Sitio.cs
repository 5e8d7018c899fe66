/*
 * Gives every test in the "Sitio" collection one running site. The site is started by running
 * "./start start" from the repository root and stopped by "./start stop" when the fixture is
 * disposed. The last line that start prints is taken as the base URL. Tests reach the site through
 * the shared HttpClient, or through Soap, which wraps a body in an envelope and posts it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text;
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// Starts the site once for all tests through ./start, the script a user runs, and stops it
    /// at the end.
    /// </summary>
    public class Sitio : IDisposable
    {
        /// <summary>
        /// Found once, by walking up from the test binaries' folder to the first directory that
        /// holds a file named start.
        /// </summary>
        public static readonly string Raiz = BuscarRaiz();
        public string Url { get; private set; }
        /// <summary>
        /// The long timeout leaves room for requests that wait on slow server work.
        /// </summary>
        public HttpClient Http { get; } = new HttpClient { Timeout = TimeSpan.FromMinutes(3) };

        public Sitio()
        {
            string[] lineas;
            // If start fails, stop still runs before the error is rethrown, so a half-started site
            // is torn down.
            try { lineas = Ejecutar("start").Trim().Split('\n'); }
            catch { Ejecutar("stop"); throw; }
            // The trailing slash is trimmed because callers append paths that begin with "/".
            Url = lineas[lineas.Length - 1].Trim().TrimEnd('/');
        }

        static string BuscarRaiz()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "start"))) dir = dir.Parent;
            // With no start file anywhere above, the fixture fails at once instead of running
            // commands from the wrong directory.
            if (dir == null) throw new InvalidOperationException("no ./start above " + AppDomain.CurrentDomain.BaseDirectory);
            return dir.FullName;
        }

        static string Ejecutar(string args)
        {
            var psi = new ProcessStartInfo("bash", "./start " + args)
            {
                WorkingDirectory = Raiz,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var p = Process.Start(psi))
            {
                string salida = p.StandardOutput.ReadToEnd();
                string error = p.StandardError.ReadToEnd();
                p.WaitForExit();
                // A non-zero exit becomes an exception that carries stderr; otherwise stdout is
                // returned whole.
                if (p.ExitCode != 0) throw new InvalidOperationException("./start " + args + ": " + error);
                return salida;
            }
        }

        public string Soap(string ruta, string accion, string cuerpo)
        {
            var req = new HttpRequestMessage(HttpMethod.Post, Url + ruta)
            {
                Content = new StringContent("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" + cuerpo + "</s:Body></s:Envelope>", Encoding.UTF8, "text/xml")
            };
            // The action header is sent in quotes, as SOAP 1.1 expects.
            req.Headers.Add("SOAPAction", "\"" + accion + "\"");
            // The response body is returned whatever the status code, so callers check faults in
            // the body.
            return Http.SendAsync(req).Result.Content.ReadAsStringAsync().Result;
        }

        public void Dispose()
        {
            Ejecutar("stop");
        }
    }

    /// <summary>
    /// Every class marked [Collection("Sitio")] shares this single Sitio instance, and xUnit runs
    /// the tests within one collection one after another.
    /// </summary>
    [CollectionDefinition("Sitio")]
    public class ColeccionSitio : ICollectionFixture<Sitio> { }
}
