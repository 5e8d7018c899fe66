/*
 * Dashboard endpoints for the report service. ObtenerCanal lists the channels from the Canals
 * table. PrincipalDashboardSeccion1 returns sales counts and amounts per currency for donations,
 * streaming, tickets and Agregado, plus totals per currency. It reads PaisID, UsuarioID, Desde and
 * Hasta from the posted name/value pairs, validates them, calls four stored procedures with the
 * same arguments, and then combines three of the results in memory. Failures after validation are
 * reported as NoContent faults carrying the exception message, and each method disposes its
 * DatabaseDataContext in a finally block.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using Encriptacion;
using System;
using System.Collections.Specialized;
using System.Data.Linq.SqlClient;
using System.Globalization;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Web;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbReporte
    {
        /// <summary>
        /// GET endpoint with no parameters and no CORS headers; the projection copies ID, Ente and
        /// EnteEspañol from every Canal row into the exposed Canal type.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerCanal", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Canal[] ObtenerCanal()
        {


            DatabaseDataContext db = new DatabaseDataContext();

            try
            {

                return db.Canals.Select(c => new Objetos.Canal
                {
                    ID = c.ID,
                    Ente = c.Ente,
                    EnteEspanol = c.EnteEspañol
                }).ToArray();
            }
            catch (Exception er)
            {
                Objetos.Error err = new Objetos.Error();
                err.Code = 0;
                err.Message = er.Message;
                // A database failure is returned as a NoContent fault with code 0 and the
                // exception message.
                throw new WebFaultException<Objetos.Error>(err, HttpStatusCode.NoContent);

            }
            finally
            {
                db.Dispose();
            }
        }

        [WebInvoke(UriTemplate = "PrincipalDashboardSeccion1", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public VentasTotales PrincipalDashboardSeccion1(NameValueCollection nvc)
        {
            // CORS headers are added first so validation faults also reach browser callers on
            // other origins.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");



            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");


            // A null or key-less collection gives empty strings, and a missing key gives null;
            // both fail the presence checks below.
            string PaisID = (nvc != null && nvc.HasKeys()) ? nvc["PaisID"] : string.Empty;
            string fDesde = (nvc != null && nvc.HasKeys()) ? nvc["Desde"] : string.Empty;
            string fHasta = (nvc != null && nvc.HasKeys()) ? nvc["Hasta"] : string.Empty;
            string UsuarioID = (nvc != null && nvc.HasKeys()) ? nvc["UsuarioID"] : string.Empty;

            if (string.IsNullOrEmpty(PaisID))
            {
                Error err = new Error();
                // The fault code comes from the VMException value ParametroErroneo, and format
                // problems use ParametroErroneoFormato.
                err.Code = (int)VMException.ParametroErroneo;
                err.Message = "Faltó definir el parametro\u00A0(PaisID).";
                throw new WebFaultException<Error>(err, HttpStatusCode.BadRequest);
            }


            if (string.IsNullOrEmpty(UsuarioID))
            {
                Error err = new Error();
                err.Code = (int)VMException.ParametroErroneo;
                err.Message = "Faltó definir el parametro\u00A0(UsuarioID).";
                throw new WebFaultException<Error>(err, HttpStatusCode.BadRequest);
            }

            DateTime dDesde = new DateTime(2017, 2, 9);
            DateTime dHasta = new DateTime(2017, 2, 9);

            try
            {
                // TryParse does not throw on unreadable or empty text; in that case it sets dDesde
                // to DateTime.MinValue, so the range starts at the earliest date. The time part is
                // then dropped.
                DateTime.TryParse(fDesde, out dDesde);
                dDesde = new DateTime(dDesde.Year, dDesde.Month, dDesde.Day);
            }
            catch
            {
                Error err = new Error();
                err.Code = (int)VMException.ParametroErroneoFormato;
                err.Message = "el parametro\u00A0(fDesde) tiene un formato errado.";
                throw new WebFaultException<Error>(err, HttpStatusCode.BadRequest);
            }

            try
            {
                // Hasta is handled the same way, and after truncation it moves one day forward, so
                // a Hasta of day D covers all of D. An empty or unreadable Hasta becomes
                // DateTime.MinValue plus one day.
                DateTime.TryParse(fHasta, out dHasta);
                dHasta = new DateTime(dHasta.Year, dHasta.Month, dHasta.Day);
                dHasta = dHasta.AddDays(1);
            }
            catch
            {
                Error err = new Error();
                err.Code = (int)VMException.ParametroErroneoFormato;
                err.Message = "el parametro\u00A0(fHasta) tiene un formato errado.";
                throw new WebFaultException<Error>(err, HttpStatusCode.BadRequest);
            }


            DatabaseDataContext db = new DatabaseDataContext();


            try
            {
                // Each procedure is called with the same user, range and country, and int.Parse
                // runs here inside the try, so a non-numeric ID becomes a NoContent fault. Null
                // counts and amounts become 0. Simbolo is the local currency symbol of the first
                // region whose ISO currency code matches, or null if none does.
                VentasTotales ventasTotales = new VentasTotales
                {
                    Donaciones = db.NewDashBoardHomeDonaciones(int.Parse(UsuarioID), dDesde, dHasta, int.Parse(PaisID)).Select(d => new ventas
                    {
                        Cantidad = d.cantidad ?? 0,
                        ISO = d.iso,
                        Monto = d.monto ?? 0,
                        Simbolo = CultureInfo.GetCultures(CultureTypes.AllCultures).Where(c => !c.IsNeutralCulture).Select(culture => { try { return new RegionInfo(culture.LCID); } catch { return null; } }).Where(ri => ri != null && ri.ISOCurrencySymbol == d.iso).Select(ri => ri.CurrencySymbol).FirstOrDefault()
                    }).ToList().ToArray(),

                    streaming = db.NewDashBoardHomeStreaming(int.Parse(UsuarioID), dDesde, dHasta, int.Parse(PaisID)).Select(d => new ventas
                    {
                        Cantidad = d.cantidad ?? 0,
                        ISO = d.iso,
                        Monto = d.monto ?? 0,
                        Simbolo = CultureInfo.GetCultures(CultureTypes.AllCultures).Where(c => !c.IsNeutralCulture).Select(culture => { try { return new RegionInfo(culture.LCID); } catch { return null; } }).Where(ri => ri != null && ri.ISOCurrencySymbol == d.iso).Select(ri => ri.CurrencySymbol).FirstOrDefault()
                    }).ToList().ToArray(),

                    Ticket = db.NewDashBoardHomeTicket(int.Parse(UsuarioID), dDesde, dHasta, int.Parse(PaisID)).Select(d => new ventas
                    {
                        Cantidad = d.cantidad ?? 0,
                        ISO = d.iso,
                        Monto = d.monto ?? 0,
                        Simbolo = CultureInfo.GetCultures(CultureTypes.AllCultures).Where(c => !c.IsNeutralCulture).Select(culture => { try { return new RegionInfo(culture.LCID); } catch { return null; } }).Where(ri => ri != null && ri.ISOCurrencySymbol == d.iso).Select(ri => ri.CurrencySymbol).FirstOrDefault()
                    }).ToList().ToArray(),

                    Agregado = db.NewDashBoardHomeAgregado(int.Parse(UsuarioID), dDesde, dHasta, int.Parse(PaisID)).Select(d => new ventas
                    {
                        Cantidad = d.cantidad ?? 0,
                        ISO = d.iso,
                        Monto = 0,
                        Simbolo = CultureInfo.GetCultures(CultureTypes.AllCultures).Where(c => !c.IsNeutralCulture).Select(culture => { try { return new RegionInfo(culture.LCID); } catch { return null; } }).Where(ri => ri != null && ri.ISOCurrencySymbol == d.iso).Select(ri => ri.CurrencySymbol).FirstOrDefault()
                    }).ToList().ToArray()
                };

                // Totals combine donations, streaming and tickets only; Agregado rows are left out
                // and carry Monto 0 anyway. Entries are grouped by ISO and their Monto summed, so
                // donations of 50 and tickets of 150 in one currency give Totales 200, with the
                // symbol looked up from the group's ISO.
                ventasTotales.totales = (from d in ventasTotales.Donaciones.ToList() select d)
                    .Union(from d in ventasTotales.streaming.ToList() select d)
                    .Union(from d in ventasTotales.Ticket.ToList() select d)
                    .ToList()
                    .GroupBy(x => x.ISO)
                    .Select(y => new totales
                    {
                        IsoTotales = y.First().ISO,
                        Totales = y.Sum(d => d.Monto),
                        Simbolo = CultureInfo.GetCultures(CultureTypes.AllCultures).Where(c => !c.IsNeutralCulture).Select(culture => { try { return new RegionInfo(culture.LCID); } catch { return null; } }).Where(ri => ri != null && ri.ISOCurrencySymbol == y.First().ISO).Select(ri => ri.CurrencySymbol).FirstOrDefault()
                    }).ToList().ToArray();

                return ventasTotales;


            }
            catch (Exception er)
            {
                // Any failure, including a database error, is returned as a NoContent fault with
                // code 0 and the exception message.
                Error err = new Error();
                err.Code = 0;
                err.Message = er.Message;
                throw new WebFaultException<Objetos.Error>(err, HttpStatusCode.NoContent);

            }
            finally
            {
                db.Dispose();
            }
        }

    }


}
