/*
 * Five JSON POST reporting endpoints, each reading filters from the posted form collection,
 * calling one stored query on a fresh DatabaseDataContext and shaping its rows.
 * VentasPorTaquillero and VentasPorCanal take a JSON array of function IDs; the three Streaming
 * endpoints take a numeric videoID instead. All share the same date handling: Desde and Hasta are
 * parsed leniently and cut to midnight, and Hasta is moved forward one day so the whole end day is
 * covered. Each adds permissive CORS headers, disposes its context in finally and turns query
 * failures into a WebFaultException with code 0.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;
using System.Web;
using System.Web.Services;
using System.Xml.Serialization;
using System.Net.Http;
using System.Net.Http.Headers;
using Microsoft.Web.Services3;
using System.Collections.Specialized;
using System.Web.Configuration;
using Microsoft.ServiceModel.Web;
using System.Runtime.Serialization.Json;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using ZALLADOR.Model;
using ZALLADOR.Objetos;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbReporte
    {
        /// <summary>
        /// Returns the stored-query rows as they are, for the given function IDs and date range.
        /// </summary>
        [WebInvoke(UriTemplate = "VentasPorTaquillero", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public List<BackstageVentasPorTaquilleroResult> VentasPorTaquillero(NameValueCollection nvc)
        {
            // Allows browser calls from any origin with the listed methods and request headers.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");
            string funcIDS = (nvc != null && nvc.HasKeys()) ? nvc["FuncionID"] : string.Empty;
            string fDesde = (nvc != null && nvc.HasKeys()) ? nvc["Desde"] : string.Empty;
            string fHasta = (nvc != null && nvc.HasKeys()) ? nvc["Hasta"] : string.Empty;
            // Both dates start from a fixed default, but DateTime.TryParse always writes its out
            // argument and sets DateTime.MinValue when the text can't be parsed, so the default
            // never reaches the query.
            DateTime fD = new DateTime(2017, 02, 09),
                     fH = new DateTime(2017, 02, 09);
            // FuncionID is required; an absent or empty value gives a 400 with code 2001.
            if(string.IsNullOrEmpty(funcIDS))
            {
                Error e = new Error();
                e.Code = 2001;
                e.Message = "Faltó definir el parametro\u00A0(PaisID).";
                throw new WebFaultException<Error>(e, HttpStatusCode.BadRequest);
            }
            int[] funcionesID;
            // FuncionID must be a JSON integer array such as [3,7]; it is later joined into the
            // comma list "3,7" for the stored query.
            try {
                funcionesID = JsonConvert.DeserializeObject<int[]>(funcIDS);
            }
            catch
            {
                Error e = new Error();
                e.Code = 2002;
                e.Message = "el parametro\u00A0(funcionesID) tiene un formato errado.";
                throw new WebFaultException<Error>(e, HttpStatusCode.BadRequest);
            }
            try
            {
                // TryParse doesn't throw, so a bad or empty Desde becomes DateTime.MinValue and
                // then midnight of that day. Parsing follows the server's current culture.
                DateTime.TryParse(fDesde, out fD);
                fD = new DateTime(fD.Year, fD.Month, fD.Day);
            }
            catch
            {
                Error e = new Error();
                e.Code = 2002;
                e.Message = "el parametro\u00A0(fDesde) tiene un formato errado.";
                throw new WebFaultException<Error>(e, HttpStatusCode.BadRequest);
            }
            try
            {
                // Hasta is cut to midnight and advanced one day, so the range ends at the start of
                // the day after Hasta; a Hasta on day 10 gives an upper bound of day 11 at 00:00.
                DateTime.TryParse(fHasta, out fH);
                fH = new DateTime(fH.Year, fH.Month, fH.Day);
                fH = fH.AddDays(1);
            }
            catch
            {
                Error e = new Error();
                e.Code = 2002;
                e.Message = "el parametro\u00A0(fHasta) tiene un formato errado.";
                throw new WebFaultException<Error>(e, HttpStatusCode.BadRequest);
            }

            // The context is only created after all parameters are validated, so a validation
            // fault leaves nothing to dispose.
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                // The function IDs reach the stored query as one comma-separated string.
                var listados = db.BackstageVentasPorTaquillero(fD, fH, string.Join(",", funcionesID)).Select(r => r).ToList();
                return listados;
            }
            catch (Exception e)
            {
                // Query failures are returned as a 500 fault with code 0 and the exception
                // message.
                Error e2 = new Error();
                e2.Code = 0;
                e2.Message = e.Message;
                throw new WebFaultException<Error>(e2, HttpStatusCode.InternalServerError);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Groups channel sales by currency. Each row has a primary amount (Monto1 in ISO1) and a
        /// secondary one (monto2 in ISO2), and one DashboardVentaServicio4 is built per currency,
        /// listing the channels whose amount is non-zero.
        /// </summary>
        [WebInvoke(UriTemplate = "VentasPorCanal", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public DashboardVentaServicio4[] VentasPorCanal(NameValueCollection nvc)
        {
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");
            string funcIDS = (nvc != null && nvc.HasKeys()) ? nvc["FuncionID"] : string.Empty;
            string fDesde = (nvc != null && nvc.HasKeys()) ? nvc["Desde"] : string.Empty;
            string fHasta = (nvc != null && nvc.HasKeys()) ? nvc["Hasta"] : string.Empty;
            DateTime fD = new DateTime(2017, 02, 09),
                     fH = new DateTime(2017, 02, 09);
            if(string.IsNullOrEmpty(funcIDS))
            {
                Error e = new Error();
                e.Code = 2001;
                e.Message = "Faltó definir el parametro\u00A0(PaisID).";
                throw new WebFaultException<Error>(e, HttpStatusCode.BadRequest);
            }
            int[] funcionesID;
            try {
                funcionesID = JsonConvert.DeserializeObject<int[]>(funcIDS);
            }
            catch
            {
                Error e = new Error();
                e.Code = 2002;
                e.Message = "el parametro\u00A0(funcionesID) tiene un formato errado.";
                throw new WebFaultException<Error>(e, HttpStatusCode.BadRequest);
            }
            try
            {
                DateTime.TryParse(fDesde, out fD);
                fD = new DateTime(fD.Year, fD.Month, fD.Day);
            }
            catch
            {
                Error e = new Error();
                e.Code = 2002;
                e.Message = "el parametro\u00A0(fDesde) tiene un formato errado.";
                throw new WebFaultException<Error>(e, HttpStatusCode.BadRequest);
            }
            try
            {
                DateTime.TryParse(fHasta, out fH);
                fH = new DateTime(fH.Year, fH.Month, fH.Day);
                fH = fH.AddDays(1);
            }
            catch
            {
                Error e = new Error();
                e.Code = 2002;
                e.Message = "el parametro\u00A0(fHasta) tiene un formato errado.";
                throw new WebFaultException<Error>(e, HttpStatusCode.BadRequest);
            }

            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                // FuncionID, Desde and Hasta are read and validated exactly as in
                // VentasPorTaquillero before this query runs.
                var listados = db.BackstageVentasPorCanal(fD, fH, string.Join(",", funcionesID)).Select(r => r).ToList();
                List<DashboardVentaServicio4> arrayList = new List<DashboardVentaServicio4>();
                bool usdAgregado = false;
                // Loops over the distinct ISO1 values. A non-USD currency uses only Monto1, and
                // the USD block built from monto2 is added at most once, guarded by usdAgregado.
                foreach (var iso in listados.Select(x => x.ISO1).Distinct())
                {
                    if (iso != "USD")
                    {
                        DashboardVentaServicio4 DashboardVenta = new DashboardVentaServicio4()
                        {
                            ISO = iso,
                            Canales = listados.Where(x => x.ISO1 == iso && x.Monto1 != 0).Select(y => new VentaCanalesPago()
                            {
                                Canal = y.canal,
                                CantidadTicket = y.cantidadTicket.GetValueOrDefault(),
                                ISO = iso,
                                monto = y.Monto1.GetValueOrDefault()
                            }).ToArray()
                        };
                        // Currencies with no channel left after the non-zero filter are omitted
                        // from the result.
                        if (DashboardVenta.Canales.Count() > 0) { arrayList.Add(DashboardVenta); }
                        // The trigger only looks for any positive monto2, whatever its ISO2. The
                        // block keeps only rows whose ISO2 is USD, and usdAgregado is set only if
                        // that leaves at least one channel.
                        if(!usdAgregado && listados.Where(y => y.monto2 > 0).Select(x => x.ISO2).Distinct().Count() > 0)
                        {
                            DashboardVentaServicio4 DashboardVentaUso = new DashboardVentaServicio4()
                            {
                                ISO = "USD",
                                Canales = listados.Where(x => x.ISO2 == "USD" && x.monto2 != 0).Select(y => new VentaCanalesPago()
                                             {
                                                 Canal = y.canal,
                                                 CantidadTicket = y.cantidadTicket.GetValueOrDefault(),
                                                 ISO = "USD",
                                                 monto = y.monto2.GetValueOrDefault()
                                             }).ToArray()
                            };
                            if (DashboardVentaUso.Canales.Count() > 0) { arrayList.Add(DashboardVentaUso); usdAgregado = true; }
                        }
                    }
                    else
                    {
                        // When ISO1 is USD, rows with a non-zero USD amount in either slot are
                        // included, and Monto1 takes precedence over monto2. For example, Monto1 0
                        // and monto2 25 give a monto of 25.
                        DashboardVentaServicio4 DashboardVenta = new DashboardVentaServicio4()
                        {
                            ISO = iso,
                            Canales = listados.Where(x => (x.ISO1 == iso && x.Monto1 != 0) || (x.ISO2 == iso && x.monto2 != 0)).Select(y => new VentaCanalesPago()
                            {
                                Canal = y.canal,
                                CantidadTicket = y.cantidadTicket.GetValueOrDefault(),
                                ISO = iso,
                                monto = ((y.Monto1.GetValueOrDefault() != 0) ? y.Monto1.GetValueOrDefault() : y.monto2.GetValueOrDefault())
                            }).ToArray()
                        };
                        if (DashboardVenta.Canales.Count() > 0) { arrayList.Add(DashboardVenta); }
                    }
                }
                return arrayList.ToArray();
            }
            catch (Exception e)
            {
                Error e2 = new Error();
                e2.Code = 0;
                e2.Message = e.Message;
                // Failures are reported with code 0 under status 204 (NoContent).
                throw new WebFaultException<Error>(e2, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }
        
        /// <summary>
        /// Sales per access type for one video, with the same Desde/Hasta handling as above. There
        /// is no required-parameter check.
        /// </summary>
        [WebInvoke(UriTemplate = "StreamingObtenerPorAcceso", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public VentasPorTipoEntradaDashboard[] StreamingObtenerPorAcceso(NameValueCollection nvc)
        {
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");
            string videoID = (nvc != null && nvc.HasKeys()) ? nvc["videoID"] : string.Empty;
            string fDesde = (nvc != null && nvc.HasKeys()) ? nvc["Desde"] : string.Empty;
            string fHasta = (nvc != null && nvc.HasKeys()) ? nvc["Hasta"] : string.Empty;
            DateTime fD = new DateTime(2017, 02, 09),
                    fH = new DateTime(2017, 02, 09);
            // Unparseable Desde text becomes DateTime.MinValue; Hasta is handled the same way and
            // then pushed to the following midnight.
            try
            {
                DateTime.TryParse(fDesde, out fD);
                fD = new DateTime(fD.Year, fD.Month, fD.Day);
            }
            catch
            {
                Error e = new Error();
                e.Code = 2002;
                e.Message = "el parametro\u00A0(fDesde) tiene un formato errado.";
                throw new WebFaultException<Error>(e, HttpStatusCode.BadRequest);
            }
            try
            {
                DateTime.TryParse(fHasta, out fH);
                fH = new DateTime(fH.Year, fH.Month, fH.Day);
                fH = fH.AddDays(1);
            }
            catch
            {
                Error e = new Error();
                e.Code = 2002;
                e.Message = "el parametro\u00A0(fHasta) tiene un formato errado.";
                throw new WebFaultException<Error>(e, HttpStatusCode.BadRequest);
            }

            DatabaseDataContext db = new DatabaseDataContext();
            int vid = 0;
            // A missing or non-numeric videoID leaves vid at 0, which is passed to the query
            // unchanged.
            int.TryParse(videoID, out vid);
            try
            {
                // Null totals and counts from the query become 0 in the result.
                var listados = db.DashBoardVentasPorAccesoVideo(vid, fD, fH).Select(v => new VentasPorTipoEntradaDashboard { Iso = v.Iso, MontoTotal = v.MontoTotal.GetValueOrDefault(), Nombre = v.Nombre, Precio = v.Precio, Cantidad = v.cantidad.GetValueOrDefault() }).ToList().ToArray();
                return listados;
            }
            catch (Exception e)
            {
                Error e2 = new Error();
                e2.Code = 0;
                e2.Message = e.Message;
                throw new WebFaultException<Error>(e2, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }
        
        /// <summary>
        /// Same inputs and date handling as StreamingObtenerPorAcceso. It returns, per name, the
        /// access count (cantidad) and view count (visualizacion), with nulls as 0.
        /// </summary>
        [WebInvoke(UriTemplate = "StreamingObtenerPorAccesoTercero", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public VentasPorTipoEntradaDashboardTercero[] StreamingObtenerPorAccesoTercero(NameValueCollection nvc)
        {
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");
            string videoID = (nvc != null && nvc.HasKeys()) ? nvc["videoID"] : string.Empty;
            string fDesde = (nvc != null && nvc.HasKeys()) ? nvc["Desde"] : string.Empty;
            string fHasta = (nvc != null && nvc.HasKeys()) ? nvc["Hasta"] : string.Empty;
            DateTime fD = new DateTime(2017, 02, 09),
                     fH = new DateTime(2017, 02, 09);
            try
            {
                DateTime.TryParse(fDesde, out fD);
                fD = new DateTime(fD.Year, fD.Month, fD.Day);
            }
            catch
            {
                Error e = new Error();
                e.Code = 2002;
                e.Message = "el parametro\u00A0(fDesde) tiene un formato errado.";
                throw new WebFaultException<Error>(e, HttpStatusCode.BadRequest);
            }
            try
            {
                DateTime.TryParse(fHasta, out fH);
                fH = new DateTime(fH.Year, fH.Month, fH.Day);
                fH = fH.AddDays(1);
            }
            catch
            {
                Error e = new Error();
                e.Code = 2002;
                e.Message = "el parametro\u00A0(fHasta) tiene un formato errado.";
                throw new WebFaultException<Error>(e, HttpStatusCode.BadRequest);
            }

            DatabaseDataContext db = new DatabaseDataContext();
            int vid = 0;
            // As above, a videoID that isn't a number is sent to the query as 0.
            int.TryParse(videoID, out vid);
            try
            {
                var listados = db.DashBoardVentasPorAccesoVideoTercero(vid, fD, fH).Select(v => new VentasPorTipoEntradaDashboardTercero { Accesos = v.cantidad.GetValueOrDefault(), Vistas = v.visualizacion.GetValueOrDefault(), Nombre = v.nombre }).ToList().ToArray();
                return listados;
            }
            catch (Exception e)
            {
                Error e2 = new Error();
                e2.Code = 0;
                e2.Message = e.Message;
                throw new WebFaultException<Error>(e2, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }
        
        /// <summary>
        /// Totals per payment method and currency for one video, with the same videoID and date
        /// handling as the other Streaming endpoints.
        /// </summary>
        [WebInvoke(UriTemplate = "StreamingObtenerVentasPorMetodoPago", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public VentasVideoPorTipoPago[] StreamingObtenerVentasPorMetodoPago(NameValueCollection nvc)
        {
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");
            string videoID = (nvc != null && nvc.HasKeys()) ? nvc["videoID"] : string.Empty;
            string fDesde = (nvc != null && nvc.HasKeys()) ? nvc["Desde"] : string.Empty;
            string fHasta = (nvc != null && nvc.HasKeys()) ? nvc["Hasta"] : string.Empty;
            DateTime fD = new DateTime(2017, 02, 09),
                     fH = new DateTime(2017, 02, 09);
            try
            {
                DateTime.TryParse(fDesde, out fD);
                fD = new DateTime(fD.Year, fD.Month, fD.Day);
            }
            catch
            {
                Error e = new Error();
                e.Code = 2002;
                e.Message = "el parametro\u00A0(fDesde) tiene un formato errado.";
                throw new WebFaultException<Error>(e, HttpStatusCode.BadRequest);
            }
            try
            {
                DateTime.TryParse(fHasta, out fH);
                fH = new DateTime(fH.Year, fH.Month, fH.Day);
                fH = fH.AddDays(1);
            }
            catch
            {
                Error e = new Error();
                e.Code = 2002;
                e.Message = "el parametro\u00A0(fHasta) tiene un formato errado.";
                throw new WebFaultException<Error>(e, HttpStatusCode.BadRequest);
            }

            DatabaseDataContext db = new DatabaseDataContext();
            int vid = 0;
            int.TryParse(videoID, out vid);
            try
            {
                // Only the currency, payment-method name and total are kept, and a null MontoTotal
                // becomes 0.
                var listados = db.DashBoardVentasVideoPorMetodoPAgo(vid, fD, fH).Select(v => new VentasVideoPorTipoPago { Iso = v.Iso, MetodoPago = v.TipoPAgo, Total = v.MontoTotal.GetValueOrDefault() }).ToList().ToArray();
                return listados;
            }
            catch (Exception e)
            {
                Error e2 = new Error();
                e2.Code = 0;
                e2.Message = e.Message;
                throw new WebFaultException<Error>(e2, HttpStatusCode.NoContent);
            }
            finally
            {
                // Disposal runs after the array has been fully materialized by ToArray, so the
                // returned data doesn't depend on the context.
                db.Dispose();
            }
        }
    }
}
