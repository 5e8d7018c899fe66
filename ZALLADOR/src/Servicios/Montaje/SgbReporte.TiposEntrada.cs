/*
 * Serves three POST reporting endpoints on SgbReporte. Each takes a form collection holding
 * FuncionID (a JSON array of integers), Desde and Hasta, and turns the two dates into a
 * day-aligned window. It then passes that window and a comma-joined ID list to a stored-procedure
 * call on DatabaseDataContext. The first endpoint groups ticket counts per zone by currency and
 * adds promo code usage, the second totals sold and available tickets, and the third groups
 * payment-method amounts per currency. All three parse parameters the same way, use the same fault
 * codes, and use one context per call that is disposed in a finally block.
 */
namespace ZALLADOR.Servicios.Montaje
{
    using System;
    using System.Collections.Specialized;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Services;
    using System.ServiceModel;
    using System.Data;
    using System.Data.Sql;
    using System.Data.SqlClient;
    using System.ServiceModel.Web;
    using Newtonsoft.Json;
    using System.ServiceModel.Activation;
    using ZALLADOR.Model;
    using ZALLADOR.Objetos;
    using System.Net;

    public partial class SgbReporte
    {

        /// <summary>
        /// Builds the zone and promo code report for the given functions and dates. Validation
        /// failures become HTTP 400 faults before the database is touched. Any error during the
        /// queries becomes a fault with code 0 carrying the exception message.
        /// </summary>
        [WebInvoke(UriTemplate = "TiposEntradaPorSeccionParaReportes", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public DashboardVentaServicio1 TiposEntradaPorSeccionParaReportes(NameValueCollection nvc)
        {
            // Permissive CORS headers are written on every call, before any validation runs.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

            // A null or key-less collection makes all three values empty, which the FuncionID
            // check rejects with code 2001. A single absent key yields null for that value only.
            var FuncionID = (nvc == null || nvc.HasKeys() == false) ? string.Empty : nvc["FuncionID"];
            var dDesde = (nvc == null || nvc.HasKeys() == false) ? string.Empty : nvc["Desde"];
            var dHasta = (nvc == null || nvc.HasKeys() == false) ? string.Empty : nvc["Hasta"];

            DateTime dtD, dtH;
            int[] funcionesID;
            if (string.IsNullOrEmpty(FuncionID))
            {
                // Code 2001 marks a missing parameter and 2002 a malformed one; both are sent with
                // HTTP 400.
                var error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(PaisID).";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            dtD = new DateTime(2017, 2, 9);
            dtH = new DateTime(2017, 2, 9);
            try
            {
                // FuncionID must deserialize as int[], for example [3,7]; any text that does not
                // gives fault 2002.
                funcionesID = JsonConvert.DeserializeObject<int[]>(FuncionID);
            }
            catch
            {
                var error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(funcionesID) tiene un formato errado.";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            try
            {
                // The parsed value is rebuilt from year, month and day, so any time of day is
                // dropped and the window starts at midnight.
                dtD = DateTime.Parse(dDesde);
                dtD = new DateTime(dtD.Year, dtD.Month, dtD.Day);
            }
            catch
            {
                var error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(fDesde) tiene un formato errado.";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            try
            {
                dtH = DateTime.Parse(dHasta);
                dtH = new DateTime(dtH.Year, dtH.Month, dtH.Day);
                // Adding one day moves dtH to the midnight after the Hasta day, so the whole Hasta
                // day falls before it: a Hasta of day N at 15:30 becomes 00:00 of day N+1.
                dtH = dtH.AddDays(1);
            }
            catch
            {
                var error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(fHasta) tiene un formato errado.";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            // Created before the try so the finally block can dispose it whether the queries
            // succeed or throw.
            var context = new DatabaseDataContext();
            try
            {
                // The IDs go to the procedure as one comma-separated string, so [3,7] becomes
                // "3,7". ToList materializes the rows so the loop below can filter them repeatedly
                // without querying again.
                var backstageTicketVentaPorZonaResults = context.BackstageTicketVentaPorZona(dtD, dtH, string.Join(",", funcionesID)).Select(r => r).ToList();
                // Each distinct currency code among the rows drives one pass of the loop.
                var zones = backstageTicketVentaPorZonaResults.Select(x => x.iso).Distinct();
                var tickets = new List<DashboardTicketsVentasPorZona>();
                foreach (var t in zones)
                {
                    // For any code other than USD, only rows with that code are taken. The zone
                    // label is ZonaNombreOpcional when it is not null, otherwise zona, and
                    // duplicates are removed with ComparadorZonaBackstage.
                    if (t != "USD")
                    {
                        tickets.AddRange(backstageTicketVentaPorZonaResults.Where(i => i.iso == t)
                            .Select(i => new DashboardTicketsVentasPorZona() { ISO = t, zona = i.ZonaNombreOpcional ?? i.zona, CantidadTickets = i.Cantidad })
                            .ToList()
                            .Distinct(new ComparadorZonaBackstage()));
                    }
                    else
                    {
                        // The USD pass takes every row whose code is not CLP and labels all of
                        // them USD. With only CLP and USD present this picks exactly the USD rows,
                        // while rows of a third code would appear both under their own code and
                        // under USD.
                        tickets.AddRange(backstageTicketVentaPorZonaResults.Where(i => i.iso != "CLP")
                            .Select(i => new DashboardTicketsVentasPorZona() { ISO = t, zona = i.ZonaNombreOpcional ?? i.zona, CantidadTickets = i.Cantidad })
                            .ToList()
                            .Distinct(new ComparadorZonaBackstage()));
                    }
                }
                // Promo code rows come from a second procedure over the same window and IDs.
                // Descuento gets a percent sign only when porcentual is true (10 becomes "10%").
                // Total is monto times cantidad with a null cantidad counted as 0, so 3 uses at
                // 1500 give 4500.
                var promocode = context.BackstageTicketPromocode(dtD, dtH, string.Join(",", funcionesID)).Select(r => new DashboardPromocode()
                {
                    Cantidad = r.cantidad.GetValueOrDefault(),
                    Codigo = r.code,
                    Descuento = (r.porcentual == true ? (r.descuento.ToString() + '%') : r.descuento.ToString()),
                    ISO = r.ISO,
                    Monto = r.monto,
                    Procentual = r.porcentual,
                    Total = r.monto * r.cantidad.GetValueOrDefault()
                }).ToList();

                // TotalDescuento sums the promo code totals, and ISO lists each currency label
                // found in the zone entries once.
                var respuesta = new DashboardVentaServicio1()
                {
                    Zonas = tickets.ToArray(),
                    Promocode = promocode.ToArray(),
                    TotalDescuento = (promocode.Select(x => x.Total).Sum()),
                    ISO = tickets.Select(x => x.ISO).Distinct().ToArray()

                };
                return respuesta;
            }
            catch (Exception ex)
            {
                // Any exception from the queries or the mapping is wrapped with code 0 and its
                // message and reported with HTTP 204.
                var error = new Error();
                error.Code = 0;
                error.Message = ex.Message;
                throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
            }
            finally
            {
                context.Dispose();
            }


        }

        /// <summary>
        /// Returns two totals for the selected functions and window: the sum of cantidadDisponible
        /// and the sum of ticket. Sum skips null ticket values, and the result is turned into an
        /// int.
        /// </summary>
        [WebInvoke(UriTemplate = "TicketVendidosTicketDisponibles", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public DashboardVentaServicio2 TicketVendidosTicketDisponibles(NameValueCollection nvc)
        {
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

            // Parsing, validation and fault codes repeat the first endpoint step for step, so a
            // change to the parameter rules has to be made in all three methods.
            var FuncionID = (nvc == null || nvc.HasKeys() == false) ? string.Empty : nvc["FuncionID"];
            var dDesde = (nvc == null || nvc.HasKeys() == false) ? string.Empty : nvc["Desde"];
            var dHasta = (nvc == null || nvc.HasKeys() == false) ? string.Empty : nvc["Hasta"];

            DateTime dtD, dtH;
            int[] funcionesID;
            if (string.IsNullOrEmpty(FuncionID))
            {
                var error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(PaisID).";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            dtD = new DateTime(2017, 2, 9);
            dtH = new DateTime(2017, 2, 9);
            try
            {
                funcionesID = JsonConvert.DeserializeObject<int[]>(FuncionID);
            }
            catch
            {
                var error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(funcionesID) tiene un formato errado.";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            try
            {
                dtD = DateTime.Parse(dDesde);
                dtD = new DateTime(dtD.Year, dtD.Month, dtD.Day);
            }
            catch
            {
                var error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(fDesde) tiene un formato errado.";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            try
            {
                dtH = DateTime.Parse(dHasta);
                dtH = new DateTime(dtH.Year, dtH.Month, dtH.Day);
                dtH = dtH.AddDays(1);
            }
            catch
            {
                var error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(fHasta) tiene un formato errado.";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            var context = new DatabaseDataContext();
            try
            {
                // Same comma-joined IDs and day-aligned window as the first endpoint; with no rows
                // both totals come out as 0.
                var resultados = context.BackstageTicketVendidoyDisponibilidad(dtD, dtH, string.Join(",", funcionesID)).Select(r => r).ToList();
                var tickets = new DashboardVentaServicio2()
                {
                    CantidadDisponible = resultados.Sum(x => x.cantidadDisponible),
                    CantidadTickets = resultados.Sum(x => x.ticket).GetValueOrDefault()
                };
                return tickets;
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
                context.Dispose();
            }


        }


        /// <summary>
        /// Returns one entry per currency, each listing payment methods and amounts.
        /// </summary>
        [WebInvoke(UriTemplate = "VentasMetodoPago", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public DashboardVentaServicio3[] VentasMetodoPago(NameValueCollection nvc)
        {
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

            var FuncionID = (nvc == null || nvc.HasKeys() == false) ? string.Empty : nvc["FuncionID"];
            var dDesde = (nvc == null || nvc.HasKeys() == false) ? string.Empty : nvc["Desde"];
            var dHasta = (nvc == null || nvc.HasKeys() == false) ? string.Empty : nvc["Hasta"];

            DateTime dtD, dtH;
            int[] funcionesID;
            if (string.IsNullOrEmpty(FuncionID))
            {
                var error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(PaisID).";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            dtD = new DateTime(2017, 2, 9);
            dtH = new DateTime(2017, 2, 9);
            try
            {
                funcionesID = JsonConvert.DeserializeObject<int[]>(FuncionID);
            }
            catch
            {
                var error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(funcionesID) tiene un formato errado.";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            try
            {
                dtD = DateTime.Parse(dDesde);
                dtD = new DateTime(dtD.Year, dtD.Month, dtD.Day);
            }
            catch
            {
                var error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(fDesde) tiene un formato errado.";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            try
            {
                dtH = DateTime.Parse(dHasta);
                dtH = new DateTime(dtH.Year, dtH.Month, dtH.Day);
                dtH = dtH.AddDays(1);
            }
            catch
            {
                var error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(fHasta) tiene un formato errado.";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            var context = new DatabaseDataContext();
            try
            {
                // Each row is read twice: once through ISO1 and Monto1, once through ISO2 and
                // monto2, both labelled with NombreEspanol.
                var resultados = context.BackstageVentasMetodoPAgo(dtD, dtH, string.Join(",", funcionesID)).Select(r => r).ToList();
                var Ventas = new List<DashboardVentaServicio3>();
                foreach (var item in resultados)
                {
                    // A currency group is built only the first time its ISO1 value appears. It
                    // holds every row of that ISO1 whose Monto1 is not 0; a null Monto1 also
                    // passes this test and is reported as 0.
                    if (Ventas.Where(i => i.ISO == item.ISO1).Any() == false)
                    {                                            
                        var monedaPrincipal = resultados.Where(x => x.ISO1 == item.ISO1 && x.Monto1 != 0).Select(y => new VentaMetodosPago() { ISO = y.ISO1, MetodoPago = y.NombreEspanol, monto = (y.Monto1).GetValueOrDefault() }).ToList();
                        var Nuevo = new DashboardVentaServicio3() { ISO = item.ISO1, Metodos = monedaPrincipal.ToArray() };
                        Ventas.Add(Nuevo);
                    }
                    
                }
                // The count is above zero whenever there is at least one row, because even
                // all-null ISO2 values leave one distinct null. So a USD entry is appended to any
                // non-empty result and is skipped only when there are no rows.
                if (resultados.Select(x => x.ISO2).ToList().Distinct().Count() > 0)
                {
                    // The USD entry takes the second amount of rows whose ISO2 is USD and whose
                    // monto2 is not 0. If some rows also have ISO1 equal to USD, the result holds
                    // two USD entries.
                    var monedaDos = resultados.Where(x => x.ISO2 == "USD" && x.monto2 != 0).Select(y => new VentaMetodosPago() { ISO = y.ISO2, MetodoPago = y.NombreEspanol, monto = (y.monto2).GetValueOrDefault() }).ToList();
                    var Nuevo2 = new DashboardVentaServicio3() { ISO = "USD", Metodos = monedaDos.ToArray() };
                    Ventas.Add(Nuevo2);
                }
                
                // An empty result set yields an empty array.
                return Ventas.ToArray();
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
                context.Dispose();
            }


        }

    }

}
