/*
 * Maps URL prefixes to WCF REST service types when the application starts, and answers CORS
 * preflight requests before they reach any service. Application_Start calls RegisterRoutes once,
 * and it fills the global RouteTable with ServiceRoute entries that all share one
 * WebServiceHost2Factory. Later requests whose path begins with a registered prefix are handed to
 * a host for that route's type. Application_BeginRequest runs first on every request and ends
 * OPTIONS requests with preflight headers, so they never reach routing. The other lifecycle
 * handlers are empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using ZALLADOR.Servicios;
using System.ServiceModel.Activation;
using System.Web.Routing;
using Microsoft.ServiceModel.Web;

namespace ZALLADOR
{
    public class Global : System.Web.HttpApplication
    {
        /// <summary>
        /// Fills the global RouteTable with one ServiceRoute per prefix, so a request to
        /// "Montaje/Banner/..." is served by SgbBanner. It adds entries and never clears the table,
        /// so it relies on running only once, from Application_Start.
        /// </summary>
        private void RegisterRoutes()
        {
            // This single factory instance is passed to every route below; each route names the
            // service type the factory builds a host for.
            WebServiceHost2Factory facory = new WebServiceHost2Factory();
            // The "api" prefix is the only one outside Montaje, IntegracionJs and Lorvarix. Each
            // prefix must stay unique, since a second route with the same URL would never be
            // reached.
            RouteTable.Routes.Add(new ServiceRoute("api", facory, typeof(Servicios.Montaje.SgbApi)));
            // Most Montaje segments are the type name without its "Sgb" prefix, such as Banner to
            // SgbBanner, but several differ, so a client must use the segment registered here, not
            // the class name.
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Banner", facory, typeof(Servicios.Montaje.SgbBanner)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Bloqueo", facory, typeof(Servicios.Montaje.SgbBloqueo)));
            // The segment is singular "Campo" while the type is SgbCampos.
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Campo", facory, typeof(Servicios.Montaje.SgbCampos)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Carrusel", facory, typeof(Servicios.Montaje.SgbCarrusel)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Categoria", facory, typeof(Servicios.Montaje.SgbCategoria)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Censura", facory, typeof(Servicios.Montaje.SgbCensura)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Ciudad", facory, typeof(Servicios.Montaje.SgbCiudad)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Comision", facory, typeof(Servicios.Montaje.SgbComision)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Configuracion", facory, typeof(Servicios.Montaje.SgbConfiguracion)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Consumidor", facory, typeof(Servicios.Montaje.SgbConsumidor)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/ControlAcceso", facory, typeof(Servicios.Montaje.SgbControlAcceso)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Disponibilidad", facory, typeof(Servicios.Montaje.SgbDisponibilidad)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Distribucion", facory, typeof(Servicios.Montaje.SgbDistribucion)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Empresa", facory, typeof(Servicios.Montaje.SgbEmpresa)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Entrada", facory, typeof(Servicios.Montaje.SgbEntrada)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Evento", facory, typeof(Servicios.Montaje.SgbEvento)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Facturacion", facory, typeof(Servicios.Montaje.SgbFacturacion)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/FormatoBoleto", facory, typeof(Servicios.Montaje.SgbFormatoBoleto)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Funcion", facory, typeof(Servicios.Montaje.SgbFuncion)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Genero", facory, typeof(Servicios.Montaje.SgbGenero)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Info", facory, typeof(Servicios.Montaje.SgbInfo)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/LoginVideo", facory, typeof(Servicios.Montaje.SgbLoginVideo)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Mapa", facory, typeof(Servicios.Montaje.SgbMapa)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/MixAndMatch", facory, typeof(Servicios.Montaje.SgbMixAndMatch)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Mudanza", facory, typeof(Servicios.Montaje.SgbMudanza)));
            // "OrganizacionDonar" reaches SgbOrganizacionDonacion; the segment is not derived from
            // the type name.
            RouteTable.Routes.Add(new ServiceRoute("Montaje/OrganizacionDonar", facory, typeof(Servicios.Montaje.SgbOrganizacionDonacion)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Productora", facory, typeof(Servicios.Montaje.SgbProductora)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Promocode", facory, typeof(Servicios.Montaje.SgbPromoCode)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Puesto", facory, typeof(Servicios.Montaje.SgbPuesto)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Pais", facory, typeof(Servicios.Montaje.SgbPais)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Recinto", facory, typeof(Servicios.Montaje.SgbRecinto)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Reporte", facory, typeof(Servicios.Montaje.SgbReporte)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Reimpresion", facory, typeof(Servicios.Montaje.SgbReimpresion)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Reservacion", facory, typeof(Servicios.Montaje.SgbReservacion)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Retiro", facory, typeof(Servicios.Montaje.SgbRetiro)));
            // The URL segment differs from the type name, so clients call "SincronizadorMapa", not
            // the class name.
            // RouteTable.Routes.Add(new ServiceRoute("Montaje/SincronizadorMapa", facory, typeof(Servicios.Montaje.SgbSincronizadorMapasComplejos)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Sala", facory, typeof(Servicios.Montaje.SgbSala)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Seccion", facory, typeof(Servicios.Montaje.SgbSeccion)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Subdominio", facory, typeof(Servicios.Montaje.SgbSubdominio)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Suscripcion", facory, typeof(Servicios.Montaje.SgbSuscripcion)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/TaquillaWeb", facory, typeof(Servicios.Montaje.SgbTaquillaWeb)));
            // "Estatus" is served by SgbStatus, an English type name behind a Spanish segment.
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Estatus", facory, typeof(Servicios.Montaje.SgbStatus)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Talento", facory, typeof(Servicios.Montaje.SgbTalento)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/TipoEntrada", facory, typeof(Servicios.Montaje.SgbTipoEntrada)));
            // This route and the next use types named with "Lorvitia" instead of "Sgb", though
            // they sit under the same Montaje prefix.
            RouteTable.Routes.Add(new ServiceRoute("Montaje/TipoPago", facory, typeof(Servicios.Montaje.LorvitiaTipoPago)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Tour", facory, typeof(Servicios.Montaje.LorvitiaTour)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Transaccion", facory, typeof(Servicios.Montaje.SgbTransaccion)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/TransaccionSuscripcion", facory, typeof(Servicios.Montaje.SgbTransaccionSuscripcion)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/TransaccionSkin", facory, typeof(Servicios.Montaje.SgbTransaccionSkin)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Usuario", facory, typeof(Servicios.Montaje.SgbUsuario)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Venta", facory, typeof(Servicios.Montaje.SgbVenta)));
            // RouteTable.Routes.Add(new ServiceRoute("Montaje/VentasPlay", facory, typeof(Servicios.Montaje.SgbVentasPlay)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Video", facory, typeof(Servicios.Montaje.SgbVideo)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Zona", facory, typeof(Servicios.Montaje.SgbZona)));
            // These two routes use their own prefixes but still point to types in the
            // Servicios.Montaje namespace, so the URL prefix says nothing about where the type
            // lives.
            RouteTable.Routes.Add(new ServiceRoute("IntegracionJs/PagoJs", facory, typeof(Servicios.Montaje.SgbPagoJS)));
            RouteTable.Routes.Add(new ServiceRoute("Lorvarix/Integracion", facory, typeof(Servicios.Montaje.SgbIntegracion)));
            // "Montaje/Factura", "Montaje/FacturaDigital" and "Montaje/Facturacion" are separate
            // path segments, so each reaches its own type even though the names share a start.
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Membresia", facory, typeof(Servicios.Montaje.SgbMembresia)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/Factura", facory, typeof(Servicios.Montaje.SgbFactura)));
            RouteTable.Routes.Add(new ServiceRoute("Montaje/FacturaDigital", facory, typeof(Servicios.Montaje.SgbFacturaDigital)));

        }

        /// <summary>
        /// Runs once per application start; the routes must be in the table before the first
        /// request is routed, or service URLs would not resolve.
        /// </summary>
        protected void Application_Start(object sender, EventArgs e)
        {

            RegisterRoutes();
        }

        protected void Session_Start(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Handles CORS preflight: a browser sends OPTIONS before a cross-origin call, and this
        /// answers it directly. Any other method passes through unchanged to routing and the
        /// services.
        /// </summary>
        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            if (HttpContext.Current.Request.HttpMethod == "OPTIONS")
            {
                HttpContext.Current.Response.AddHeader("Cache-Control", "no-cache");
                HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "GET, POST");
                HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");
                // The preflight result may be cached for 1728000 seconds, which is 20 days
                // (1728000 / 86400), so header changes here may not reach browsers at once.
                HttpContext.Current.Response.AddHeader("Access-Control-Max-Age", "1728000");
                // Ending the response here skips routing and the service, so no WCF operation is
                // ever invoked for an OPTIONS request.
                HttpContext.Current.Response.End();
            }
        }

        /// <summary>
        /// Left empty, so no per-request authentication is done in this class.
        /// </summary>
        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {

        }

        protected void Application_Error(object sender, EventArgs e)
        {

        }

        protected void Session_End(object sender, EventArgs e)
        {

        }

        protected void Application_End(object sender, EventArgs e)
        {

        }
    }
}
