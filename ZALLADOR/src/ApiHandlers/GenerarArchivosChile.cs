/*
 * HTTP handler that calls GenerarArchivos.Carruseles with a database context scoped to the
 * request, and returns the string it produces as the single Carrusel property of a JSON object.
 */
using System.Web;
using System.Web.Script.Serialization;
using ZALLADOR.Model;

namespace ZALLADOR.ApiHandlers
{
    public class GenerarArchivosChile : IHttpHandler
    {
        /// <summary>
        /// Regenerates the carousel file (CarruselINT.json) only and answers with its text.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            var respuesta = new Respuesta();
            // The data context exists only for the Carruseles call and is disposed before the
            // response is written, so only the returned string leaves this block.
            using (var db = new DatabaseDataContext())
                respuesta.Carrusel = GenerarArchivos.Carruseles(db);
            context.Response.ContentType = "application/json";
            context.Response.Write(new JavaScriptSerializer().Serialize(respuesta));
        }

        public bool IsReusable
        {
            get
            {
                // Returning false tells ASP.NET to create a new handler instance for each request.
                return false;
            }
        }

        public struct Respuesta
        {
            public string Carrusel;
        }

    }
}
