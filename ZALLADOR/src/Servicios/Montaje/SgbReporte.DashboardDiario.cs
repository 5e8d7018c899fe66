/*
 * Two more dashboard endpoints take the same posted inputs (PaisID, UsuarioID, Desde, Hasta) and
 * add the same CORS headers. PrincipalDashboardSeccionGrafica calls three daily procedures, for
 * donations, streaming and tickets. It regroups their rows by currency code, so each currency
 * carries its own three date-ordered series. DashboardTablaPorDia calls a per-show ticket
 * procedure and groups its rows by event and show date, with a currency symbol on each value.
 * Dates here go through TryParse, so an unreadable date does not produce a BadRequest.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Net;
using System.Web;
using System.Collections.Generic;
using ZALLADOR.Objetos;
using ZALLADOR.Model;
using System.Globalization;
using System.Dynamic;
using System.Collections.Specialized;

namespace ZALLADOR.Servicios.Montaje
{
	public partial class SgbReporte
	{
        [WebInvoke(Method = "POST", UriTemplate = "PrincipalDashboardSeccionGrafica", ResponseFormat = WebMessageFormat.Json)]
        public VentasDiariasAgrupadasISO[] PrincipalDashboardSeccionGrafica(NameValueCollection nvc)
        {
            // Adds the same open CORS headers as the other dashboard endpoints.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");
            string sIdPais = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["PaisID"];
            string sDesde = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["Desde"];
            string sHasta = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["Hasta"];
            string sIdUsuario = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["UsuarioID"];

            // A missing country or user is rejected with code 2001. The numeric format is tested
            // only by int.Parse inside the main try, where a bad value becomes a code-0 fault.
            if (string.IsNullOrEmpty(sIdPais)) { throw new WebFaultException<Error>(new Error { Code = 2001, Message = "Faltó definir el parametro\u00A0(PaisID)." }, HttpStatusCode.BadRequest); }
            if (string.IsNullOrEmpty(sIdUsuario)) { throw new WebFaultException<Error>(new Error { Code = 2001, Message = "Faltó definir el parametro\u00A0(UsuarioID)." }, HttpStatusCode.BadRequest); }

            DateTime fDesde = new DateTime(2017, 02, 09);
            DateTime fHasta = new DateTime(2017, 02, 09);
            try
            {
                // When parsing fails, TryParse sets fDesde to DateTime.MinValue and returns false,
                // which is ignored, so a missing or unreadable Desde is sent to the procedures as
                // DateTime.MinValue.
                DateTime.TryParse(sDesde, out fDesde);
                fDesde = new DateTime(fDesde.Year, fDesde.Month, fDesde.Day);
            }
            catch
            {
                throw new WebFaultException<Error>(new Error { Code = 2002, Message = "el parametro\u00A0(fDesde) tiene un formato errado." }, HttpStatusCode.BadRequest);
            }
            try
            {
                // An unreadable Hasta likewise becomes DateTime.MinValue and is then moved one day
                // on. A readable one is cut to midnight and moved to the next midnight as an
                // exclusive end.
                DateTime.TryParse(sHasta, out fHasta);
                fHasta = new DateTime(fHasta.Year, fHasta.Month, fHasta.Day);
                fHasta = fHasta.AddDays(1);
            }
            catch
            {
                throw new WebFaultException<Error>(new Error { Code = 2002, Message = "el parametro\u00A0(fHasta) tiene un formato errado." }, HttpStatusCode.BadRequest);
            }

            DatabaseDataContext cnn = new DatabaseDataContext();
            try
            {
                List<VentasDiariasAgrupadasISO> resultado = new List<VentasDiariasAgrupadasISO>();
                // All three lists share one shape. A null cantidad or monto becomes 0, and a null
                // fecha is replaced by the current UTC time, so that row is dated now.
                List<VentasDiariasDashboard> rDonaciones = cnn.NewDashBoardHomeDonacionesPorDia(int.Parse(sIdUsuario), fDesde, fHasta, int.Parse(sIdPais)).Select(d => new VentasDiariasDashboard { Cantidad = d.cantidad ?? 0, ISO = d.iso, Fecha = d.fecha ?? DateTime.UtcNow, Monto = d.monto ?? 0 }).ToList();
                List<VentasDiariasDashboard> rStreaming = cnn.NewDashBoardHomeStreamingPorDia(int.Parse(sIdUsuario), fDesde, fHasta, int.Parse(sIdPais)).Select(d => new VentasDiariasDashboard { Cantidad = d.cantidad ?? 0, ISO = d.iso, Fecha = d.fecha ?? DateTime.UtcNow, Monto = d.monto ?? 0 }).ToList();
                List<VentasDiariasDashboard> rTickets = cnn.NewDashBoardHomeTicketPorDia(int.Parse(sIdUsuario), fDesde, fHasta, int.Parse(sIdPais)).Select(d => new VentasDiariasDashboard { Cantidad = d.cantidad ?? 0, ISO = d.iso, Fecha = d.fecha ?? DateTime.UtcNow, Monto = d.monto ?? 0 }).ToList();
                // The three lists are merged and grouped by ISO to get each currency code once. A
                // code found in any one source gets an entry, and the series of the other sources
                // are empty for it.
                var isos = (from x in new List<VentasDiariasDashboard>(rDonaciones.Select(d => d).Union(rStreaming.Select(d => d)).Union(rTickets.Select(d => d))) group x by x.ISO into y select new { ISO = y.First().ISO }).ToList().ToArray();
                foreach (var i in isos)
                {
                    VentasDiariasAgrupadasISO u = new VentasDiariasAgrupadasISO();
                    u.ISO = i.ISO;
                    // Donations and tickets keep one entry per procedure row, ordered by date. The
                    // ISO is left out of each entry because the group already carries it.
                    u.Donaciones = (from td in rDonaciones.Where(td => td.ISO == i.ISO)
                                    select new VentasDiariasDashboard { Cantidad = td.Cantidad, Fecha = td.Fecha, Monto = td.Monto }).ToList().OrderBy(x => x.Fecha).ToArray();
                    // Streaming rows are summed per exact Fecha value. Two rows with the same
                    // Fecha, counts 3 and 2 and amounts 30 and 20, become one entry with 5 and 50.
                    // Rows on the same day but at different times stay separate.
                    u.Streaming = (from g in
                                       (from td in rStreaming.Where(td => td.ISO == i.ISO)
                                        group new { Fecha = td.Fecha, Monto = td.Monto, Cantidad = td.Cantidad }
                                        by td.Fecha)
                                   select new VentasDiariasDashboard
                                   {
                                       Fecha = g.Key,
                                       Cantidad = g.Where(x => x.Fecha == g.Key).Sum(y => y.Cantidad),
                                       Monto = g.Where(x => x.Fecha == g.Key).Sum(y => y.Monto)
                                   }).ToList().OrderBy(x => x.Fecha).ToArray();
                    u.Ticket = (from td in rTickets.Where(td => td.ISO == i.ISO)
                                select new VentasDiariasDashboard { Cantidad = td.Cantidad, Fecha = td.Fecha, Monto = td.Monto }).ToList().OrderBy(x => x.Fecha).ToArray();
                    resultado.Add(u);
                }
                // There is one VentasDiariasAgrupadasISO per currency, in the order the codes were
                // grouped; no rows at all gives an empty array.
                return resultado.ToArray();
            }
            catch (Exception ex) { throw new WebFaultException<Error>(new Error { Code = 0, Message = ex.Message }, HttpStatusCode.NoContent); }
            finally
            {
                cnn.Dispose();
            }
        }

        [WebInvoke(UriTemplate = "DashboardTablaPorDia", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public DashboardTablaPorDia.Group[] DashboardTablaPorDia(NameValueCollection nvc)
        {
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");
            string sIdPais = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["PaisID"];
            string sDesde = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["Desde"];
            string sHasta = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["Hasta"];
            string sIdUsuario = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["UsuarioID"];

            if (string.IsNullOrEmpty(sIdPais)) { throw new WebFaultException<Error>(new Error { Code = 2001, Message = "Faltó definir el parametro\u00A0(PaisID)." }, HttpStatusCode.BadRequest); }
            if (string.IsNullOrEmpty(sIdUsuario)) { throw new WebFaultException<Error>(new Error { Code = 2001, Message = "Faltó definir el parametro\u00A0(UsuarioID)." }, HttpStatusCode.BadRequest); }

            DateTime fDesde = new DateTime(2017, 02, 09);
            DateTime fHasta = new DateTime(2017, 02, 09);
            try
            {
                // As in the graph endpoint, TryParse leaves DateTime.MinValue on bad input instead
                // of raising 2002.
                DateTime.TryParse(sDesde, out fDesde);
                fDesde = new DateTime(fDesde.Year, fDesde.Month, fDesde.Day);
            }
            catch
            {
                throw new WebFaultException<Error>(new Error { Code = 2002, Message = "el parametro\u00A0(fDesde) tiene un formato errado." }, HttpStatusCode.BadRequest);
            }
            try
            {
                DateTime.TryParse(sHasta, out fHasta);
                fHasta = new DateTime(fHasta.Year, fHasta.Month, fHasta.Day);
                fHasta = fHasta.AddDays(1);
            }
            catch
            {
                throw new WebFaultException<Error>(new Error { Code = 2002, Message = "el parametro\u00A0(fHasta) tiene un formato errado." }, HttpStatusCode.BadRequest);
            }

            DatabaseDataContext cnn = new DatabaseDataContext();
            try
            {
                // Each ticket row keeps the sale date both as a value and as dd-MM-yyyy text (null
                // when absent), and the show date only as dd-MM-yyyy text. Its symbol comes from
                // the first specific culture whose RegionInfo uses the row's iso code, or is null
                // if none does.
                List<DashboardTablaPorDia> resultado = cnn.NewDashBoardHomeTicketFuncion(int.Parse(sIdUsuario), fDesde, fHasta, int.Parse(sIdPais)).Select(d => {
                        var x = new DashboardTablaPorDia{ Cantidad = d.cantidad, EventoId = d.evid, EventoNombre = d.evnombre, Fecha = d.fecha, FechaString = (d.fecha.HasValue ? d.fecha.Value.ToString("dd-MM-yyyy") : null), FechaFuncionString = d.fechafn.ToString("dd-MM-yyyy"), Monto = d.monto, Iso = d.iso, Simbolo = CultureInfo.GetCultures(CultureTypes.AllCultures).Where(c => !c.IsNeutralCulture).Select(culture => { try { return new RegionInfo(culture.LCID); } catch { return null; } }).Where(ri => ri != null && ri.ISOCurrencySymbol == d.iso).Select(ri => ri.CurrencySymbol).FirstOrDefault() };
                        return x;
                    }).ToList();
                // Grouping is by event ID and show-date text, so two shows of the same event on
                // the same calendar day fall into one group.
                var y = from i in resultado
                        group i by new { i.EventoId, i.FechaFuncionString } into group_ev_fn
                        select new DashboardTablaPorDia.Group {
                            // Within a group, values are ordered by sale date and repeat the
                            // symbol lookup for their own Iso. The event name stays on each value
                            // rather than on the group.
                            EventoId = group_ev_fn.Key.EventoId,
                            FechaFuncion = group_ev_fn.Key.FechaFuncionString,
                            Values = group_ev_fn.OrderBy(i => i.Fecha).Select(i => new DashboardTablaPorDia.Value { Cantidad = i.Cantidad, EventoNombre = i.EventoNombre, Fecha = i.FechaString, Monto = i.Monto, Iso = i.Iso, Simbolo = CultureInfo.GetCultures(CultureTypes.AllCultures).Where(c => !c.IsNeutralCulture).Select(culture => { try { return new RegionInfo(culture.LCID); } catch { return null; } }).Where(ri => ri != null && ri.ISOCurrencySymbol == i.Iso).Select(ri => ri.CurrencySymbol).FirstOrDefault() }).ToList()
                        };
                return y.ToArray();
            }
            catch (Exception ex) { throw new WebFaultException<Error>(new Error { Code = 0, Message = ex.Message }, HttpStatusCode.NoContent); }
            finally
            {
                // The context is released whether the query succeeded or failed.
                cnn.Dispose();
            }
        }
    }
}
