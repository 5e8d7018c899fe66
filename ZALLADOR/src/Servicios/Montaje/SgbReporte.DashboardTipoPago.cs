/*
 * Two POST dashboard endpoints read a country, a user and a date range from form-style name/value
 * pairs and return sales summaries as JSON. Both validate in the same order (PaisID, then
 * UsuarioID, then Desde, then Hasta), and each failure raises a BadRequest fault with an Error
 * body. The cleaned dates and integer IDs go to stored procedures on a DatabaseDataContext, and
 * the rows are regrouped in memory. PrincipalTipoPagoCanales totals amounts per currency and
 * payment type across tickets, donations and streaming; PrincipalVentasPorEvento gives revenue per
 * event and each event's share of tickets. Any later exception becomes a NoContent fault carrying
 * the exception message, and the context is disposed in every case.
 */
using ZALLADOR.Objetos;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web;
using System.Web.Http.Results;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbReporte
    {
        /// <summary>
        /// Returns one entry per currency ISO code. Each entry lists every payment type found in
        /// any of the three sources with its summed amount for that currency, so a payment type
        /// seen only in another currency still appears here with 0.
        /// </summary>
        [WebInvoke(UriTemplate = "PrincipalTipoPagoCanales", ResponseFormat = WebMessageFormat.Json, Method = "POST")]
        public VentasPorTipoPago[] PrincipalTipoPagoCanales(NameValueCollection nvc)
        {
            // CORS headers let browser pages on any origin call the endpoint; they are added
            // before validation so error responses carry them too.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

            // An absent or key-less collection yields empty strings, and a present collection
            // without a given key yields null; IsNullOrEmpty below treats both as missing.
            string PaisID = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["PaisID"];
            string Desde = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["Desde"];
            string Hasta = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["Hasta"];
            string UsuarioID = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["UsuarioID"];

            // Only PaisID and UsuarioID are checked for presence; a missing Desde or Hasta reaches
            // DateTime.Parse and is reported as a format error (code 2002) instead.
            if (string.IsNullOrEmpty(PaisID))
            {
                var oError = new Error();
                oError.Code = 2001;
                oError.Message = "Faltó definir el parametro\u00A0(PaisID).";
                throw new WebFaultException<Error>(oError, HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrEmpty(UsuarioID))
            {
                var oError = new Error();
                oError.Code = 2001;
                oError.Message = "Faltó definir el parametro\u00A0(UsuarioID).";
                throw new WebFaultException<Error>(oError, HttpStatusCode.BadRequest);
            }

            DateTime fDesde = new DateTime(2017, 02, 09);
            DateTime fHasta = new DateTime(2017, 02, 09);

            // DateTime.Parse follows the server's current culture; the time of day is dropped so
            // the range starts at midnight of the Desde day.
            try { fDesde = DateTime.Parse(Desde); fDesde = new DateTime(fDesde.Year, fDesde.Month, fDesde.Day); }
            catch
            {
                var oError = new Error();
                oError.Code = 2002;
                oError.Message = "el parametro\u00A0(fDesde) tiene un formato errado.";
                throw new WebFaultException<Error>(oError, HttpStatusCode.BadRequest);
            }

            // Hasta is truncated to midnight and moved one day forward, so a Hasta of day D
            // becomes the start of day D+1 and the whole of day D is inside the range passed on.
            try { fHasta = DateTime.Parse(Hasta); fHasta = new DateTime(fHasta.Year, fHasta.Month, fHasta.Day); fHasta = fHasta.AddDays(1); }
            catch
            {
                var oError = new Error();
                oError.Code = 2002;
                oError.Message = "el parametro\u00A0(fHasta) tiene un formato errado.";
                throw new WebFaultException<Error>(oError, HttpStatusCode.BadRequest);
            }

            // Disposed in the finally block, after the result or fault has been produced.
            var db = new Model.DatabaseDataContext();
            try
            {
                var VentasByTipoPagos = new List<VentasPorTipoPago>();

                // int.Parse runs here, inside the try, so a non-numeric UsuarioID or PaisID
                // surfaces as the NoContent fault with the parse exception's message rather than
                // as a BadRequest. Each source is materialised with ToList because the lists are
                // scanned many times below.
                var ticketslist = db.NewDashBoardHomeRecaudacionTicketsPorTipopago(int.Parse(UsuarioID), fDesde, fHasta, int.Parse(PaisID))
                    .Select(t => new { tipopago = t.tipopago, ISO = t.ISO, cantidad = t.cantidad }).ToList();

                var donacioneslist = db.NewDashBoardHomeRecaudacionDonacionesPorTipopago(int.Parse(UsuarioID), fDesde, fHasta, int.Parse(PaisID))
                    .Select(t => new { tipopago = t.tipopago, ISO = t.ISO, cantidad = t.Cantidad }).ToList();

                var streaminglist = db.NewDashBoardHomeRecaudacionStreamingPorTipopago(int.Parse(UsuarioID), fDesde, fHasta, int.Parse(PaisID))
                    .Select(t => new { tipopago = t.tipopago, ISO = t.ISO, cantidad = t.Cantidad }).ToList();

                // Anonymous types compare by value, so Union already drops repeated ISO codes, and
                // GroupBy keeps one entry per code. The result is the set of distinct currencies
                // across tickets, donations and streaming.
                var recaudacionList = (from t in ticketslist.ToList()
                                       select new { ISO = t.ISO })
                                      .Union(from t in donacioneslist.ToList()
                                             select new { ISO = t.ISO })
                                      .Union(from t in streaminglist.ToList()
                                             select new { ISO = t.ISO })
                                     .GroupBy(x => x.ISO)
                                     .Select(y => new { ISO = y.First().ISO }).ToArray();

                foreach (var t in recaudacionList)
                {
                    var item = new VentasPorTipoPago();
                    item.ISO = t.ISO;
                    // Searches every specific culture for a region whose ISO currency code equals
                    // this ISO and takes its local currency symbol. Cultures whose LCID cannot
                    // build a RegionInfo are mapped to null and skipped, and an unmatched code
                    // leaves Simbolo null.
                    item.Simbolo = System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.AllCultures)
                                    .Where(c => !c.IsNeutralCulture)
                                    .Select(culture =>
                                    {
                                        try
                                        {
                                            return new System.Globalization.RegionInfo(culture.LCID);
                                        }
                                        catch
                                        {
                                            return null;
                                        }
                                    })
                                    .Where(ri => (ri != null) && (ri.ISOCurrencySymbol == t.ISO))
                                    .Select(ri => ri.CurrencySymbol)
                                    .FirstOrDefault();

                    // Distinct payment types over all three sources and all currencies; the list
                    // does not depend on t, so every currency gets the same list of types.
                    var canalList = (from s in ticketslist.ToList()
                                     select new { tipopago = s.tipopago })
                                      .Union(from s in donacioneslist.ToList()
                                             select new { tipopago = s.tipopago })
                                      .Union(from s in streaminglist.ToList()
                                             select new { tipopago = s.tipopago })
                                     .GroupBy(x => x.tipopago)
                                     .Select(y => new { tipopago = y.First().tipopago }).ToArray();

                    var vals = new List<VentasPorTipoPagoTotal>();
                    foreach (var ti in canalList)
                    {
                        decimal val = 0;
                        // Summing nullable amounts skips nulls and gives 0 when nothing matches,
                        // so a type absent in this currency contributes 0. Example: tickets 100
                        // and donations 20 for currency X with type A, and no streaming, give 120.
                        val = ticketslist.Where(m => m.ISO == t.ISO).Where(k => k.tipopago == ti.tipopago).Select(c => c.cantidad).Sum().GetValueOrDefault();
                        val += donacioneslist.Where(m => m.ISO == t.ISO).Where(k => k.tipopago == ti.tipopago).Select(c => c.cantidad).Sum().GetValueOrDefault();
                        val += streaminglist.Where(m => m.ISO == t.ISO).Where(k => k.tipopago == ti.tipopago).Select(c => c.cantidad).Sum().GetValueOrDefault();

                        vals.Add(new VentasPorTipoPagoTotal { Metodo = ti.tipopago, Cantidad = val });
                    }
                    item.Canal = vals.ToArray();
                    VentasByTipoPagos.Add(item);
                }
                return VentasByTipoPagos.ToArray();
            }
            catch (Exception ex)
            {
                // Any failure after validation, including database errors and bad integer IDs,
                // becomes a NoContent fault with code 0 and the raw exception message.
                var error = new Error();
                error.Code = 0;
                error.Message = ex.Message;
                throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }


        /// <summary>
        /// Returns revenue for each row of the NewDashBoardHomeVentasPorEvento result and, per
        /// event id, the ticket count with its percentage of all tickets in the range.
        /// </summary>
        [WebInvoke(UriTemplate = "PrincipalVentasPorEvento", ResponseFormat = WebMessageFormat.Json, Method = "POST")]
        public DashboardVentaPorEventos PrincipalVentasPorEvento(NameValueCollection nvc)
        {
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

            string PaisID = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["PaisID"];
            string Desde = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["Desde"];
            string Hasta = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["Hasta"];
            string UsuarioID = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["UsuarioID"];

            if (string.IsNullOrEmpty(PaisID))
            {
                var oError = new Error();
                oError.Code = 2001;
                oError.Message = "Faltó definir el parametro\u00A0(PaisID).";
                throw new WebFaultException<Error>(oError, HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrEmpty(UsuarioID))
            {
                var oError = new Error();
                oError.Code = 2001;
                oError.Message = "Faltó definir el parametro\u00A0(UsuarioID).";
                throw new WebFaultException<Error>(oError, HttpStatusCode.BadRequest);
            }

            DateTime fDesde = new DateTime(2017, 02, 09);
            DateTime fHasta = new DateTime(2017, 02, 09);

            try { fDesde = DateTime.Parse(Desde); fDesde = new DateTime(fDesde.Year, fDesde.Month, fDesde.Day); }
            catch
            {
                var oError = new Error();
                oError.Code = 2002;
                oError.Message = "el parametro\u00A0(fDesde) tiene un formato errado.";
                throw new WebFaultException<Error>(oError, HttpStatusCode.BadRequest);
            }

            try { fHasta = DateTime.Parse(Hasta); fHasta = new DateTime(fHasta.Year, fHasta.Month, fHasta.Day); fHasta = fHasta.AddDays(1); }
            catch
            {
                var oError = new Error();
                oError.Code = 2002;
                oError.Message = "el parametro\u00A0(fHasta) tiene un formato errado.";
                throw new WebFaultException<Error>(oError, HttpStatusCode.BadRequest);
            }

            var db = new Model.DatabaseDataContext();
            try
            {
                var objetos = new DashboardVentaPorEventos();
                // Procedure rows are materialised once and reused for both the revenue list and
                // the ticket grouping.
                var query = db.NewDashBoardHomeVentasPorEvento(int.Parse(UsuarioID), fDesde, fHasta, int.Parse(PaisID))
                    .Select(t => new { evento = t.evento, ISO = t.ISO, monto = t.monto, tickets = t.tickets, id = t.id, activo = t.activo }).ToList();
                // One revenue entry is made per row, not per event, so an event returned in
                // several rows appears more than once, each with its own ISO. EnVenta is true only
                // when activo equals 1, and a null monto becomes 0.
                objetos.recaudacion = (from y in query
                                       select new VentasPorEventoRecaudacion
                                       {
                                           Evento = y.evento,
                                           EnVenta = (y.activo == 1),
                                           ISO = y.ISO,
                                           Recaudacion = y.monto.GetValueOrDefault()
                                       }).OrderBy(x => x.Evento).ToArray();

                // Total tickets across all rows; a null or zero total makes every percentage 0
                // instead of dividing by zero.
                var _total = query.Sum(x => x.tickets);

                // Grouping by id merges all rows of one event, and the name and EnVenta come from
                // the group's first row. Example: an event with 30 of 120 tickets gets Porcentaje
                // 30 * 100 / 120 = 25.
                objetos.tickets = (from y in query
                                   group y by y.id into newgrp
                                   select new VentasPorEventoTicket
                                  {
                                      Evento = newgrp.First().evento,
                                      EnVenta = (newgrp.First().activo == 1),
                                      Porcentaje = (_total > 0) ? ((newgrp.Sum(t => t.tickets.GetValueOrDefault()) * 100) / _total).GetValueOrDefault() : 0,
                                      Tickets = newgrp.Sum(t => t.tickets.GetValueOrDefault())
                                  }).ToArray();

                return objetos;
            }
            catch (Exception ex)
            {
                var error = new Error();
                error.Code = 0;
                error.Message = ex.Message;
                throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }
    }
}
