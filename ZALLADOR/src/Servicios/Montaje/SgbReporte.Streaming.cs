/*
 * Serves JSON endpoints over WCF web HTTP for streaming-sales dashboards and intranet report
 * lists. The three POST endpoints share one flow: add CORS headers, read videoID, Desde and Hasta
 * from the posted collection, cut the dates to whole days, call a database query on a fresh
 * DatabaseDataContext, project the rows into response objects, and turn any failure into a
 * WebFaultException<Error>. Each call creates and disposes its own data context, so no state is
 * shared between calls. The two GET endpoints list intranet reports, either all of them or those
 * linked to one user, and two static helpers join arrays into comma-separated text.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Web;
using System.ServiceModel;
using System.ServiceModel.Web;
using ZALLADOR.Objetos;
using System.Net;
using System.Security.Cryptography;
using Clifton.Payment;
using ZALLADOR.Model;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbReporte
    {
        /// <summary>
        /// Returns sales for one video in a date range, grouped by ISO, with the total per ISO and
        /// its breakdown by payment method.
        /// </summary>
        [WebInvoke(UriTemplate = "StreamingObtenerVentasPorIsoMetodoPago", Method = "POST",
        ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        public VentasVideoPorISO[] StreamingObtenerVentasPorIsoMetodoPago(NameValueCollection nvc)
        {
            // Lets a browser page on any origin call this endpoint; the same headers are added by
            // every POST endpoint here.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers",
                "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

            // When the collection is null or has no keys, all three inputs become empty strings. A
            // missing key yields null, which the TryParse calls below handle.
            var videoId = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["videoID"];
            var fDesde = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["Desde"];
            var fHasta = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["Hasta"];


            // These starting values never reach the query, because TryParse always overwrites its
            // out argument.
            DateTime fdesde = new DateTime(2017, 02, 09);
            DateTime fhasta = new DateTime(2017, 02, 09);

            DatabaseDataContext db = null;
            int idVideo = 0;

            try
            {
                // If the text does not parse, TryParse sets fdesde to DateTime.MinValue.
                // Rebuilding the value from year, month and day drops the time, so "2020-03-05
                // 14:30" becomes 2020-03-05 00:00.
                DateTime.TryParse(fDesde, out fdesde);
                fdesde = new DateTime(fdesde.Year, fdesde.Month, fdesde.Day);
            }
            catch
            {
                var error = new Error { Code = 2002, Message = "el parametro\u00A0(fDesde) tiene un formato errado." };
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            try
            {
                DateTime.TryParse(fHasta, out fhasta);
                fhasta = new DateTime(fhasta.Year, fhasta.Month, fhasta.Day);
                // The end date is cut to midnight and moved one day ahead, so "2020-03-05 14:30"
                // becomes 2020-03-06 00:00 before it is passed to the query. If the parsed date is
                // already the last representable day, AddDays throws and the catch reports it as a
                // format error.
                fhasta = fhasta.AddDays(1);
            }
            catch
            {
                var error = new Error { Code = 2002, Message = "el parametro\u00A0(fHasta) tiene un formato errado." };
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            db = new DatabaseDataContext();
            // A missing or non-numeric videoID leaves idVideo at 0, and that 0 is sent to the
            // query.
            int.TryParse(videoId, out idVideo);

            try
            {
                // ToList runs the query once, and the ISO grouping below works on this in-memory
                // list. A null MontoTotal becomes 0.
                var ventasMetodoPagoISLocalISOTercero = db.DashBoardVentasVideoPorMetodoPAgo(idVideo, fdesde, fhasta)
                    .Select(v => new VentasVideoPorTipoPago
                        {
                            Iso = v.Iso, MetodoPago = v.TipoPAgo, Total = (decimal)(v.MontoTotal.GetValueOrDefault())
                        })
                    .ToList();

                var ventasIso = new List<VentasVideoPorISO>();
                // Each distinct ISO produces one result item. For rows (A, card, 10), (A, cash, 5)
                // and (B, card, 7), the result is A with total 15 and two method entries, then B
                // with total 7 and one entry.
                var listaISO = ventasMetodoPagoISLocalISOTercero.Select(x => x.Iso).Distinct().ToList();

                foreach (var iso in listaISO)
                {
                    // Each item's total is the sum of the per-row totals for its ISO, so it always
                    // equals the sum of its Metodopago entries.
                    var item = new VentasVideoPorISO() { Iso = iso, 
                        Total = ventasMetodoPagoISLocalISOTercero.Where(x => x.Iso == iso).Select(y => y.Total).Sum(),
                        Metodopago = ventasMetodoPagoISLocalISOTercero.Where(x=> x.Iso == iso)
                        .Select(m => new VentasVideoPorTipoPagoPorISO {  Nombre = m.MetodoPago, Total = m.Total }).ToArray()
                    };
                    ventasIso.Add(item);
                }

                return ventasIso.ToArray();
                    
            }
            catch (Exception ex)
            {
                // Any error from the query or the mapping is returned as an Error with code 0 and
                // HTTP 204. The finally block disposes the context whether the call succeeds or
                // fails.
                var error = new Error { Code = 0, Message = ex.Message };
                throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
            }
            finally { db.Dispose(); }
}

        /// <summary>
        /// Returns rows for a sales chart for one video and date range. Parameter handling and date
        /// normalization are the same as in the ISO endpoint above.
        /// </summary>
        [WebInvoke(UriTemplate = "StreamingObtenerVentasGrafica", Method = "POST",
        ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        public VentasVideoGrafica[] StreamingObtenerVentasGrafica(NameValueCollection nvc)
        {
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers",
                "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

            var videoId = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["videoID"];
            var fDesde = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["Desde"];
            var fHasta = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["Hasta"];

            DateTime fdesde = new DateTime(2017, 02, 09);
            DateTime fhasta = new DateTime(2017, 02, 09);

            DatabaseDataContext db = null;
            int idVideo = 0;

            try
            {
                DateTime.TryParse(fDesde, out fdesde);
                fdesde = new DateTime(fdesde.Year, fdesde.Month, fdesde.Day);
            }
            catch
            {
                var error = new Error { Code = 2002, Message = "el parametro\u00A0(fDesde) tiene un formato errado." };
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            try
            {
                DateTime.TryParse(fHasta, out fhasta);
                fhasta = new DateTime(fhasta.Year, fhasta.Month, fhasta.Day);
                fhasta = fhasta.AddDays(1);
            }
            catch
            {
                var error = new Error { Code = 2002, Message = "el parametro\u00A0(fHasta) tiene un formato errado." };
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            db = new DatabaseDataContext();
            int.TryParse(videoId, out idVideo);

            try
            {
                // The projection is lazy, so no database work happens until the enumeration below.
                var ventasVideo = db.DashBoardVentasVideoGrafica(idVideo, fdesde, fhasta)
                    .Select(v => new VentasVideoGrafica
                    {
                        Local = v.local,
                        Tercero = v.tercero.GetValueOrDefault(),
                        Total = v.total.GetValueOrDefault()
                    });

                // The query is enumerated here, inside the try, so database errors are caught and
                // the rows are read before the finally block disposes the context. Null tercero
                // and total values become 0.
                return ventasVideo.ToList().ToArray();
            }
            catch (Exception ex)
            {
                var error = new Error { Code = 0, Message = ex.Message };
                throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
            }
            finally { db.Dispose(); }

        }

        /// <summary>
        /// Returns one row per sale for a video and date range, with customer, payment and access
        /// details.
        /// </summary>
        [WebInvoke(UriTemplate = "DetalleVentaStream", Method = "POST",
        ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        public DetalleVentaStreaming[] DetalleVentaStream(NameValueCollection nvc)
        {
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers",
                "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

            var videoId = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["videoID"];
            var fDesde = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["Desde"];
            var fHasta = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["Hasta"];

            DateTime fdesde = new DateTime(2017, 02, 09);
            DateTime fhasta = new DateTime(2017, 02, 09);

            DatabaseDataContext db = null;
            int idVideo = 0;

            try
            {
                DateTime.TryParse(fDesde, out fdesde);
                fdesde = new DateTime(fdesde.Year, fdesde.Month, fdesde.Day);
            }
            catch
            {
                var error = new Error { Code = 2002, Message = "el parametro\u00A0(fDesde) tiene un formato errado." };
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            try
            {
                DateTime.TryParse(fHasta, out fhasta);
                fhasta = new DateTime(fhasta.Year, fhasta.Month, fhasta.Day);
                fhasta = fhasta.AddDays(1);
            }
            catch
            {
                var error = new Error { Code = 2002, Message = "el parametro\u00A0(fHasta) tiene un formato errado." };
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            db = new DatabaseDataContext();
            int.TryParse(videoId, out idVideo);

            try
            {
                // A null fecha is replaced by the server's current local time when the row is
                // mapped. A null monto becomes 0.
                var detVenta = db.DashBoardDetalleVentaStream(idVideo, fdesde, fhasta).Select(v => new DetalleVentaStreaming
                {
                    Acceso = v.AccesoNombre,
                    AccesoID = v.accesoID,
                    CantidadAcceso = v.CantAcceso,
                    Cliente = v.cliente,
                    Confirmacion = v.confirmacion,
                    Descuento = (decimal)v.descuento,
                    Email = v.email,
                    Fecha = v.fecha == null ? DateTime.Now :v.fecha.GetValueOrDefault(),
                    MetodoPago = v.metodopago,
                    Monto = v.monto.GetValueOrDefault(),
                    Orden = v.orden,
                    Pais = v.Pais,
                    Promocode = v.promocode,
                    RefPago = v.refPago,
                    Video = v.video,
                    ISO = v.ISO
                });

                // Enumerating inside the try makes query failures become the 204 Error fault and
                // finishes all reading before the context is disposed.
                var config = detVenta.ToList();

                return config.ToArray();

            }
            catch (Exception ex)
            {
                var error = new Error { Code = 0, Message = ex.Message };
                throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
            }
            finally { db.Dispose(); }
        }

        /// <summary>
        /// Joins the strings with commas and no trailing comma, so ["a","b"] gives "a,b". An empty
        /// array gives an empty string. A null array throws when the foreach starts.
        /// </summary>
        public static string ConvertStringArrayToString(string[] array)
        {
            // Concatenate all the elements into a StringBuilder.
            StringBuilder builder = new StringBuilder();
            foreach (string value in array)
                {
                    builder.Append(value);
                    builder.Append(',');
                }
            // Every element appends a comma, so removing the last character drops only the final
            // separator. The check skips the removal when the array is empty.
            if (builder.Length > 0)
                builder = builder.Remove(builder.Length - 1, 1);
            return builder.ToString();
        }

        /// <summary>
        /// Same joining as the string version, applied to integers, so [1,2,3] gives "1,2,3" and an
        /// empty array gives "".
        /// </summary>
        public static string ConvertIntArrayToString(int[] array)
        {

            StringBuilder builder = new StringBuilder();
            foreach (int value in array)
            {
                builder.Append(value);
                builder.Append(',');
            }
            if (builder.Length > 0)
                builder = builder.Remove(builder.Length - 1, 1);
            return builder.ToString();
        }

        /// <summary>
        /// Lists the intranet reports linked to one user, with the user id taken from the usuarioID
        /// query-string value.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerReportesIntranetPorUsuario?usuarioID={uid}",
            ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        public ReportesIntranet[] ObtenerReportesIntranetPorUsuario(string uid)
        {
            var db = new Model.DatabaseDataContext();

            try
            {
                // An empty or absent usuarioID is rejected before any query runs.
                if (string.IsNullOrEmpty(uid))
                {
                    var error = new Error { Code = 2001, Message = "Faltó definir el parametro\u00A0(usuarioID)." };
                    throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
                }

                var usuarioID = 0;
                try
                {
                    // Non-numeric text leaves usuarioID at 0, and the query then looks up links
                    // for user 0.
                    int.TryParse(uid, out usuarioID);
                }
                catch
                {
                    var error = new Error { Code = 2002, Message = "el parametro\u00A0(usuarioID) tiene un formato errado." };
                    throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
                }

                // The join keeps only the reports that have a UsuarioReporteIntranets row for this
                // user. If that table links a report to the user more than once, the report is
                // returned once for each link.
                return (from ur in db.UsuarioReporteIntranets
                        join ri in db.ReporteIntranets on ur.ReporteID equals ri.ID
                        where ur.UsuarioID == usuarioID
                        select new ReportesIntranet()
                        {
                            Carpeta = ri.Carpeta,
                            Descripcion = ri.Descripcion,
                            Fecha = ri.Fecha,
                            ID = ri.ID,
                            Nombre = ri.Nombre,
                            StatusID = ri.Statusid
                        }).ToArray();
            }
            catch (Exception ex)
            {
                var error = new Error { Code = 0, Message = ex.Message };
                throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
            }finally { db.Dispose(); }

        }

        /// <summary>
        /// Returns every row of ReporteIntranets with no filter, mapped to the same
        /// ReportesIntranet shape as the per-user list.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerReportes",ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        public ReportesIntranet[] ObtenerReportes()
        {
            var db = new Model.DatabaseDataContext();

            try
            {
                // ToArray runs the query inside the try, so errors become the 204 Error fault, and
                // the results are read before the finally block disposes the context.
                return (from t in db.ReporteIntranets
                        select new ReportesIntranet()
                        {
                            Carpeta = t.Carpeta,
                            Descripcion = t.Descripcion,
                            Fecha = t.Fecha,
                            ID = t.ID,
                            Nombre = t.Nombre,
                            StatusID = t.Statusid
                        }).ToArray();
            }
            catch (Exception ex)
            {
                // Any failure, including one while opening the connection, is reported with code 0
                // and the exception message.
                var error = new Error { Code = 0, Message = ex.Message };
                throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
            }
            finally { db.Dispose(); }

        }
    }
}
