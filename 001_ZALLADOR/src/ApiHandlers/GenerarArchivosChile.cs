using System.Web;
using System.Web.SessionState;
using TM.ApiResponses;
using IApi2.Api.Log;
using System.Web.Script.Serialization;
using System.Linq.Expressions;
using ZALLADOR.Api.Utilidades;
using Gma.QrCodeNet.Encoding;
using Gma.QrCodeNet.Encoding.Windows.Render;
using System.Drawing.Imaging;
using ZALLADOR.Api.Servicios.Abstracciones;
using ZALLADOR.Api.Servicios;
using System.Drawing.Drawing2D;
using ZALLADOR.Model;
using ZALLADOR.Functions.SalesInvoiceProcessing;
using ZALLADOR.Http.Responses.FacturacionDigital;
using ZALLADOR.Http.Requests.FacturacionDigital;
using ZALLADOR.Model.Helpers;
using tmFacturacionDigital.api.Response;
using Transbank.Webpay.Common;
using APITM.booVenta;
using APITM.booVenta.Manejador.Venta;
using ZALLADOR.Venta.CrearVentaOrquestador;
using ZALLADOR.Http.Requests;
using System.Security.Cryptography;
using CALVIRIX.Reposicion.Models;
using ZALLADOR.Functions.Utilidades;
using ZALLADOR.Http.Responses.Disponibilidad;
using ZALLADOR.Api.Modelos.Entidades;
using ZALLADOR.Configuracion.Entidades;
using ZALLADOR.Objetos;
using ZALLADOR.Caching;
using APITM.Interfaces.Withoutpayment.Request;
using ZALLADOR.Http.Requests.Taquilla;

namespace ZALLADOR.ApiHandlers
{
    /// <summary>
    /// IsReusable returns false, so ASP.NET makes a new handler for each request. Any per-request
    /// state held in fields therefore never leaks between requests.
    /// </summary>
    public class GenerarArchivosChile : IHttpHandler
    {
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Value type with a single string field. Copies of it are independent, and the default
        /// value leaves Carrusel null.
        /// </summary>
        public struct Respuesta
        {
            public string Carrusel;
        }

    }
}
