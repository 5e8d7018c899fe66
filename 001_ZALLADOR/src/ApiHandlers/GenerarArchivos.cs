using System.Web;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Security.Cryptography;
using ZALLADOR.Objetos;
using ZALLADOR.Model;
using System.Resources;
using System.ServiceModel;
using System.Web.Configuration;
using Newtonsoft.Json;
using ZALLADOR.Configuracion;

namespace ZALLADOR.ApiHandlers
{
    public partial class GenerarArchivos : IHttpHandler
    {
        /// <summary>
        /// Returning false makes ASP.NET create a new handler instance per request, so instance
        /// state from one regeneration never leaks into another.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Result of one regeneration; each field holds the generated text of one cached content
        /// file.
        /// </summary>
        public struct Respuesta
        {
            public string Carrusel;
            public string CiudadPais;
            public string MasVendidos;
            public string PorBusquedaFechaHora;
            public string MegaMenu;
            public string Buscador;
            public string Subdominio;
            public string ProximosEventos;
            public string Gratuitos;
        }
    }
}
