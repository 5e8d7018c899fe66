/*
 * Two dashboard report endpoints share one input contract, a posted form with PaisID, UsuarioID,
 * Desde and Hasta. Each adds open CORS headers, rejects a missing country or user with code 2001,
 * and parses both dates, widening Hasta to cover its whole day. It then calls a stored procedure
 * on the data context with user, range and country. DashboardTablaDesglosadoFuncion groups the
 * rows by rubro with a currency symbol on each, and PrincipalVentasCanales returns a count per
 * sales channel. Failures during the query become a code-0 fault with status NoContent, and the
 * context is disposed in finally.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Web;

using System.Security;
using System.Security.Cryptography;
using System.Net.Http;
using ZALLADOR.Model;
using TM.Resources;
using System.Collections.Specialized;
using ZALLADOR.Objetos;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbReporte
    {

        [WebInvoke(UriTemplate = "DashboardTablaDesglosadoFuncion", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.DashboardTablaDesglosadoFuncion.Group[] DashboardTablaDesglosadoFuncion(System.Collections.Specialized.NameValueCollection nvc)
        {
            // These headers allow any origin, plus the listed methods and request headers, on this
            // endpoint's response.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");


            // A null collection, or one with no keys, turns every input into an empty string.
            string PaisID = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["PaisID"];
            string Desde = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["Desde"];
            string Hasta = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["Hasta"];
            string UsuarioID = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["UsuarioID"];

            // Only presence is checked here. Whether PaisID and UsuarioID are numeric is tested
            // later by Convert.ToInt32 inside the query try, where a bad value becomes a code-0
            // fault rather than BadRequest.
            if (string.IsNullOrEmpty(PaisID))
            {
                Error err = new Error();
                err.Code = 2001;
                err.Message = "Faltó definir el parametro\u00A0(PaisID).";
                throw new WebFaultException<Error>(
                    err,
                    System.Net.HttpStatusCode.BadRequest);
            }
            if (string.IsNullOrEmpty(UsuarioID))
            {
                Error err = new Error();
                err.Code = 2001;
                err.Message = "Faltó definir el parametro\u00A0(UsuarioID).";
                throw new WebFaultException<Error>(
                    err,
                    System.Net.HttpStatusCode.BadRequest);
            }

            // These starting values are always replaced, because both parses below either succeed
            // or end in a 2002 fault.
            DateTime fDesde = new DateTime(2017, 2, 9);
            DateTime fHasta = new DateTime(2017, 2, 9);
            try
            {


                // DateTime.Parse throws on null, empty or unreadable text, so Desde is required in
                // effect; the time part is then dropped so the range starts at midnight.
                fDesde = DateTime.Parse(Desde);
                fDesde = new DateTime(fDesde.Year, fDesde.Month, fDesde.Day);

            }
            catch
            {
                Error err = new Error();
                err.Code = 2002;
                err.Message = "el parametro\u00A0(fDesde) tiene un formato errado.";
                throw new WebFaultException<Error>(
                    err,
                    System.Net.HttpStatusCode.BadRequest);
            }

            try
            {
                // Hasta is cut to midnight and moved one day on, giving an exclusive upper bound:
                // a Hasta at any time on a day covers that whole day up to the next midnight.
                fHasta = DateTime.Parse(Hasta);
                fHasta = fHasta = new DateTime(fHasta.Year, fHasta.Month, fHasta.Day);
                fHasta = fHasta.AddDays(1);
            }
            catch
            {
                Error err = new Error();
                err.Code = 2002;
                err.Message = "el parametro\u00A0(fHasta) tiene un formato errado.";
                throw new WebFaultException<Error>(
                    err,
                    System.Net.HttpStatusCode.BadRequest);
            }

            DatabaseDataContext db = new DatabaseDataContext();

            try
            {
                // The procedure gets user, start, exclusive end and country, in that order. Each
                // row becomes a flat DashboardTablaDesglosadoFuncion that also holds its date as
                // dd-MM-yyyy text, or null when the date is null.
                var data = db.NewDashBoardHomeDesglosadoFuncion(Convert.ToInt32(UsuarioID), fDesde, fHasta, Convert.ToInt32(PaisID)).Select(d => new DashboardTablaDesglosadoFuncion
                {
                    Cantidad = d.cantidad,
                    Rubro = d.rubro,
                    Fecha = d.fecha,
                    FechaString = d.fecha?.ToString("dd-MM-yyyy"),
                    Monto = d.monto,
                    Iso = d.moneda,
                    Simbolo = CultureInfo.GetCultures(CultureTypes.AllCultures)
                        .Where(c => !c.IsNeutralCulture)
                        .Select(culture =>
                        {
                            // The symbol is found by scanning every specific culture, building its
                            // RegionInfo from the LCID and taking the first region whose ISO
                            // currency code equals the row's moneda. Cultures whose LCID
                            // RegionInfo rejects are skipped by returning null here, and a code
                            // with no match leaves Simbolo null.
                            try
                            {
                                return new RegionInfo(culture.LCID);
                            }
                            catch
                            {
                                return null;
                            }
                        })
                        .Where(ri => ri != null && ri.ISOCurrencySymbol == d.moneda)
                        .Select(ri => ri.CurrencySymbol)
                        .FirstOrDefault(),
                }).ToList();

                // Rows are grouped by rubro in the order each rubro first appears. Each group's
                // values are sorted by the date value but expose only its text form.
                var groupedData = data.GroupBy(i => i.Rubro).Select(group => new DashboardTablaDesglosadoFuncion.Group
                {
                    Rubro = group.Key,
                    Values = group.OrderBy(i => i.Fecha).Select(i => new DashboardTablaDesglosadoFuncion.Value
                    {
                        Cantidad = i.Cantidad,
                        Fecha = i.FechaString, // Usa el string de fecha
                        Monto = i.Monto,
                        Iso = i.Iso,
                        Simbolo = CultureInfo.GetCultures(CultureTypes.AllCultures)
                            .Where(c => !c.IsNeutralCulture)
                            .Select(culture =>
                            {
                                // The same culture scan runs again for each value's Iso code, so
                                // it gives the same symbol as the flat row did.
                                try
                                {
                                    return new RegionInfo(culture.LCID);
                                }
                                catch
                                {
                                    return null;
                                }
                            })
                            .Where(ri => ri != null && ri.ISOCurrencySymbol == i.Iso)
                            .Select(ri => ri.CurrencySymbol)
                            .FirstOrDefault(),
                    }).ToList()
                });

                // There is one Group per distinct rubro; an empty procedure result gives an empty
                // array.
                return groupedData.ToArray();

            }
            catch (Exception ex)
            {
                // Any failure in the query, including a non-numeric UsuarioID or PaisID, is
                // reported with its message and code 0.
                Error err = new Error();
                err.Code = 000;
                err.Message = ex.Message;

                throw new WebFaultException<Error>(
                    err,
                    System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();

            }
        }


        /// <summary>
        /// Uses the same validation and date handling as the endpoint above, feeding the
        /// channel-sales procedure.
        /// </summary>
        [WebInvoke(UriTemplate = "PrincipalVentasCanales", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.VentasPorCanal[] PrincipalVentasCanales(System.Collections.Specialized.NameValueCollection nvc)
        {
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");


            string PaisID = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["PaisID"];
            string Desde = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["Desde"];
            string Hasta = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["Hasta"];
            string UsuarioID = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["UsuarioID"];

            if (string.IsNullOrEmpty(PaisID))
            {
                Error err = new Error();
                err.Code = 2001;
                err.Message = "Faltó definir el parametro\u00A0(PaisID).";
                throw new WebFaultException<Error>(
                    err,
                    System.Net.HttpStatusCode.BadRequest);
            }
            if (string.IsNullOrEmpty(UsuarioID))
            {
                Error err = new Error();
                err.Code = 2001;
                err.Message = "Faltó definir el parametro\u00A0(UsuarioID).";
                throw new WebFaultException<Error>(
                    err,
                    System.Net.HttpStatusCode.BadRequest);
            }

            DateTime fDesde = new DateTime(2017, 2, 9);
            DateTime fHasta = new DateTime(2017, 2, 9);
            try
            {


                // As above, a missing or unreadable Desde ends in a 2002 BadRequest fault.
                fDesde = DateTime.Parse(Desde);
                fDesde = fDesde = new DateTime(fDesde.Year, fDesde.Month, fDesde.Day);

            }
            catch
            {
                Error err = new Error();
                err.Code = 2002;
                err.Message = "el parametro\u00A0(fDesde) tiene un formato errado.";
                throw new WebFaultException<Error>(
                    err,
                    System.Net.HttpStatusCode.BadRequest);
            }

            try
            {
                fHasta = DateTime.Parse(Hasta);
                fHasta = fHasta = new DateTime(fHasta.Year, fHasta.Month, fHasta.Day);
                // Hasta becomes the following midnight, an exclusive end that covers the whole
                // last day.
                fHasta = fHasta.AddDays(1);
            }
            catch
            {
                Error err = new Error();
                err.Code = 2002;
                err.Message = "el parametro\u00A0(fHasta) tiene un formato errado.";
                throw new WebFaultException<Error>(
                    err,
                    System.Net.HttpStatusCode.BadRequest);
            }

            DatabaseDataContext db = new DatabaseDataContext();
        


            try
            {
                // Each row gives a channel and its count; a null count becomes 0 before the cast
                // to int.
                var data = db.NewDashBoardHomeVentaporCanales(
                    Convert.ToInt32(UsuarioID),
                    fDesde,
                    fHasta,
                    Convert.ToInt32(PaisID)
                ).Select(rt =>
                {
                    var ventaPorCanal = new ZALLADOR.Objetos.VentasPorCanal
                    {
                        Canal = rt.canal,
                        Cantidad = (int)(rt.cantidad ?? 0)
                    };

               

                    return ventaPorCanal;
                }).ToList();

                // Rows keep the order in which the procedure returned them.
                return data.ToArray();
            }
            catch (Exception ex)
            {
                Error err = new Error();
                err.Code = 000;
                err.Message = ex.Message;

                throw new WebFaultException<Error>(
                    err,
                    System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();

            }
        }
    }



}
