/*
 * Answers a POST with sales statistics for a set of functions. It reads function IDs and a date
 * range from the posted form values, validates them, and loads the sold tickets once. From that
 * ticket array it builds three breakdowns: by ticket type, by channel and by function. Each
 * breakdown counts only invoices dated inside the range, judged in the function's own time zone.
 * Bad input becomes a WebFaultException with code 2001 or 2002 and HTTP 400.
 */
using System;
using System.Linq;
using System.Collections.Specialized;
using System.Net;
using System.Web;
using System.ServiceModel;
using ZALLADOR.Model;
using System.ServiceModel.Web;
using System.Data.Linq;
using Newtonsoft.Json;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbReporte
    {
        /// <summary>
        /// Expects funcionesID as a JSON array of integers and fDesde/fHasta as date strings, and
        /// returns ticket counts and amount totals per group.
        /// </summary>
        [WebInvoke(Method = "POST",
          ResponseFormat = WebMessageFormat.Json,
          UriTemplate = "EstadisticasVenta")]
        public Objetos.ReporteVenta EstadisticasVenta(NameValueCollection nvc)
        {
            // A null collection, or one with no keys, yields empty strings for all three values,
            // so the request then fails with code 2001.
            string json = (nvc == null || !nvc.HasKeys()) ? string.Empty : (nvc["funcionesID"]);
            string desde = (nvc == null || !nvc.HasKeys()) ? string.Empty : (nvc["fDesde"]);
            string hasta = (nvc == null || !nvc.HasKeys()) ? string.Empty : (nvc["fHasta"]);

            if (string.IsNullOrEmpty(json))
            {
                ZALLADOR.Objetos.Error er = new Objetos.Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro\u00A0(funcionesID).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, System.Net.HttpStatusCode.BadRequest);
            }

            DateTime Desde = new DateTime(2016, 7, 12);
            DateTime Hasta = new DateTime(2016, 7, 13);
            int[] funciones;
            // For example "[12,15]" gives {12, 15}. Text that is not a JSON array of integers
            // throws and is answered with code 2002.
            try { funciones = JsonConvert.DeserializeObject<int[]>(json); }
            catch
            {
                ZALLADOR.Objetos.Error er = new Objetos.Error();
                er.Code = 2002;
                er.Message = "el parametro\u00A0(funcionesID) tiene un formato errado.";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, System.Net.HttpStatusCode.BadRequest);
            }

            // TryParse does not throw. An empty or unparsable fDesde is therefore not reported and
            // leaves Desde at DateTime.MinValue. The time of day is dropped so the range starts at
            // midnight.
            try { DateTime.TryParse(desde, out Desde); Desde = new DateTime(Desde.Year, Desde.Month, Desde.Day); }
            catch
            {
                ZALLADOR.Objetos.Error er = new Objetos.Error();
                er.Code = 2002;
                er.Message = "el parametro\u00A0(fDesde) tiene un formato errado.";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, System.Net.HttpStatusCode.BadRequest);
            }

            // Adding one day makes the whole fHasta day count. For example, fHasta "2016-07-20"
            // becomes 2016-07-21 00:00. An empty or unparsable fHasta is answered with code 2002.
            try { Hasta = DateTime.Parse(hasta); Hasta = new DateTime(Hasta.Year, Hasta.Month, Hasta.Day); Hasta = Hasta.AddDays(1); }
            catch
            {
                ZALLADOR.Objetos.Error er = new Objetos.Error();
                er.Code = 2002;
                er.Message = "el parametro\u00A0(fHasta) tiene un formato errado.";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, System.Net.HttpStatusCode.BadRequest);
            }

            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                // Keeps tickets with status 4 whose invoice line belongs to a requested function.
                // ToArray runs this query once, so the joins below run as LINQ to Objects over
                // this array and enumerate each joined table.
                var q = db.Tickets.Where(t => t.StatusID == 4 && (funciones.Contains((int)t.FacturaFuncion.FuncionID))).Distinct().ToArray();

                ZALLADOR.Objetos.ReporteVenta r = new Objetos.ReporteVenta();
                // Each join wraps the previous pair in a new anonymous object, so a.a.a.a.a.a
                // reaches the first ticket/FacturaFuncion pair. The chain goes through
                // TipoEntrada, Etapa, Disponibilidad and Funcion to TimeZone, whose Nombre is
                // passed to FindSystemTimeZoneById. Both bounds are inclusive and converted for
                // that zone. Monto is Precio plus MontoIVA plus MontoImpuestoMunicipal, e.g. 100 +
                // 16 + 4 = 120. Cantidad counts every ticket in the group, because Select keeps
                // one element per ticket. Results are sorted by type name.
                r.TipoEntrada = q.Join(db.FacturaFuncions, t => t.FacturaFuncionID, ff => (int?)ff.ID, (t, ff) => new { t, ff })
                                    .Join(db.TipoEntradas, a => a.t.TipoEntradaID, te => te.ID, (a, te) => new { a, te })
                                    .Join(db.Etapas, a => a.te.EtapaID, e => e.ID, (a, e) => new { a, e })
                                    .Join(db.Disponibilidads, a => a.e.DisponibilidadID, dis => dis.ID, (a, dis) => new { a, dis })
                                    .Join(db.Funcions, a => a.dis.FuncionID, fn => fn.ID, (a, fn) => new { a, fn })
                                    .Join(db.TimeZones, a => a.fn.TimeZoneID, tz => tz.ID, (a, tz) => new { a, tz })
                                    .Where(a => a.a.a.a.a.a.ff.Fecha >= Model.Comun.DateTimeWithOutZone(Desde, TimeZoneInfo.FindSystemTimeZoneById(a.tz.Nombre)) && a.a.a.a.a.a.ff.Fecha <= Model.Comun.DateTimeWithOutZone(Hasta, TimeZoneInfo.FindSystemTimeZoneById(a.tz.Nombre)))
                                    .Select(a => new { Nombre = a.a.a.a.a.a.t.TipoEntrada.Nombre, Monto = a.a.a.a.a.a.t.Precio + a.a.a.a.a.a.t.MontoIVA + a.a.a.a.a.a.t.MontoImpuestoMunicipal })
                                    .GroupBy(a => a.Nombre)
                                    .Select(g => new Objetos.ReporteTipoEntrada { Nombre = g.Where(y => y.Nombre == g.Key).First().Nombre, Cantidad = g.Select(x => x.Nombre == g.Key).Count(), Monto = g.Sum(x => x.Monto) })
                                    .OrderBy(x => x.Nombre).ToArray();

                // Uses the same filter, grouped by the invoice's CanalID. Tickets whose invoice
                // has no channel share the null key and are named "Taquilla"; the others take the
                // channel's Ente. No ordering is applied.
                r.Canal = q.Join(db.FacturaFuncions, t => t.FacturaFuncionID, ff => (int?)ff.ID, (t, ff) => new { t, ff })
                           .Join(db.TipoEntradas, a => a.t.TipoEntradaID, te => te.ID, (a, te) => new { a, te })
                           .Join(db.Etapas, a => a.te.EtapaID, e => e.ID, (a, e) => new { a, e })
                           .Join(db.Disponibilidads, a => a.e.DisponibilidadID, dis => dis.ID, (a, dis) => new { a, dis })
                           .Join(db.Funcions, a => a.dis.FuncionID, fn => fn.ID, (a, fn) => new { a, fn })
                           .Join(db.TimeZones, a => a.fn.TimeZoneID, tz => tz.ID, (a, tz) => new { a, tz })
                           .Where(a => a.a.a.a.a.a.ff.Fecha >= Model.Comun.DateTimeWithOutZone(Desde, TimeZoneInfo.FindSystemTimeZoneById(a.tz.Nombre)) && a.a.a.a.a.a.ff.Fecha <= Model.Comun.DateTimeWithOutZone(Hasta, TimeZoneInfo.FindSystemTimeZoneById(a.tz.Nombre)))
                           .Select(a => new { CanalID = a.a.a.a.a.a.t.FacturaFuncion.Factura.CanalID, Nombre = (a.a.a.a.a.a.t.FacturaFuncion.Factura.CanalID != null ? a.a.a.a.a.a.t.FacturaFuncion.Factura.Canal.Ente : "Taquilla"), Monto = a.a.a.a.a.a.t.Precio + a.a.a.a.a.a.t.MontoIVA + a.a.a.a.a.a.t.MontoImpuestoMunicipal })
                           .GroupBy(g => g.CanalID).Select(g => new Objetos.ReporteCanal { Nombre = g.Where(x => x.CanalID == g.Key).First().Nombre, Cantidad = g.Select(x => x.CanalID == g.Key).Count(), Monto = g.Sum(x => x.Monto) }).ToArray();

                // Grouped by function and sorted by function date, newest first. Aforo adds the
                // CantidadAsignada of all Disponibilidad rows of the function to its count of
                // Bloqueados rows, e.g. 300 + 20 = 320. Both values run as separate database
                // queries for every group.
                r.Funcion = q.Join(db.FacturaFuncions, t => t.FacturaFuncionID, ff => (int?)ff.ID, (t, ff) => new { t, ff })
                           .Join(db.TipoEntradas, a => a.t.TipoEntradaID, te => te.ID, (a, te) => new { a, te })
                           .Join(db.Etapas, a => a.te.EtapaID, e => e.ID, (a, e) => new { a, e })
                           .Join(db.Disponibilidads, a => a.e.DisponibilidadID, dis => dis.ID, (a, dis) => new { a, dis })
                           .Join(db.Funcions, a => a.dis.FuncionID, fn => fn.ID, (a, fn) => new { a, fn })
                           .Join(db.TimeZones, a => a.fn.TimeZoneID, tz => tz.ID, (a, tz) => new { a, tz })
                           .Where(a => a.a.a.a.a.a.ff.Fecha >= Model.Comun.DateTimeWithOutZone(Desde, TimeZoneInfo.FindSystemTimeZoneById(a.tz.Nombre)) && a.a.a.a.a.a.ff.Fecha <= Model.Comun.DateTimeWithOutZone(Hasta, TimeZoneInfo.FindSystemTimeZoneById(a.tz.Nombre)))
                           .Select(a => new { FuncionID = a.a.a.a.a.a.t.FacturaFuncion.FuncionID, Fecha = a.a.a.a.a.a.t.FacturaFuncion.Funcion.Fecha, Monto = a.a.a.a.a.a.t.Precio + a.a.a.a.a.a.t.MontoIVA + a.a.a.a.a.a.t.MontoImpuestoMunicipal })
                           .GroupBy(g => g.FuncionID).Select(g => new Objetos.ReporteFuncion
                           {
                               Aforo = 
                               db.Disponibilidads.Where(d => d.FuncionID == g.Key).Select(d => d.CantidadAsignada).Sum()
                               +
                               db.Bloqueados.Where(b=>b.FuncionID == g.Key).Count(),                               
                               Fecha = g.Where(x => x.FuncionID == g.Key).First().Fecha, Cantidad = g.Select(x => x.FuncionID == g.Key).Count(), Monto = g.Sum(x => x.Monto) }).OrderByDescending(x=>x.Fecha).ToArray();

                return r;

            }
            catch (Exception ex)
            {
                // Any failure while querying, including an unknown time zone name, is returned
                // with code 0, the exception's message and HTTP 204 NoContent.
                ZALLADOR.Objetos.Error er = new Objetos.Error();
                er.Code = 0;
                er.Message = (ex.Message);
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, System.Net.HttpStatusCode.NoContent);
            }
            finally { db.Dispose(); }
        }
    }
}
