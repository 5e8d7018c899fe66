/*
 * A WCF web-HTTP service that reports seat availability for functions, broken down by zone and
 * section. Both report endpoints first call actualizardisponibilidadporfuncion, which reads
 * availability rows for one function from the DisponibilidadPorFuncion procedure, recomputes the
 * assigned and available counts, and writes any differing values back to the Disponibilidads table
 * before returning the rows. Disponibilidad returns one report per zone for a single function.
 * DisponibilidadFuncionesId takes several function ids and regroups the same per-zone reports into
 * one show entry per function, with sections merged by name. Every failure reaches the client as a
 * WebFaultException<Error> carrying a JavasriptErrorCodes value.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Web;

namespace ZALLADOR.Servicios.Montaje
{    
    /// <summary>
    /// PerCall gives each request a fresh instance, so no state is shared between calls.
    /// HttpContext.Current, used for the CORS headers, is non-null only when the host runs in
    /// ASP.NET compatibility mode, which this attribute allows but does not require.
    /// </summary>
    [ServiceContract]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class LorvitiaReporte
    {
        /// <summary>
        /// Reads the function ids from the posted form field funcionesID. It builds per-zone
        /// reports for each id, then flattens them into one ShowDetailDisponibilidad per function
        /// whose locations are totals per section name.
        /// </summary>
        [WebInvoke(UriTemplate = "DisponibilidadFuncionesId", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ShowDetailDisponibilidad[] DisponibilidadFuncionesId(NameValueCollection nvc)
        {
            // These CORS headers are added on success and on error alike, because they are set
            // before the try block.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers",
                "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

            var db = new DatabaseDataContext();

            try
            {
                List<ReporteDisponibilidad> _reporteList = new List<ReporteDisponibilidad>();
                List<ShowDetailDisponibilidad> showDetails = new List<ShowDetailDisponibilidad>();

                // A null collection or one without keys is treated like a missing field and ends
                // in the BadRequest below.
                string strFuncionesId = (nvc != null && nvc.HasKeys()) ? nvc["funcionesID"] : string.Empty;
                
                if (string.IsNullOrEmpty(strFuncionesId))
                {
                    Error error = new Error();
                    error.Code = (int)JavasriptErrorCodes.WithoutArgument;
                    error.Message = "Faltó definir el parametro\u00A0(funcionesID).";

                    throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
                }

                int[] funcionesId;

                try
                {                   
                    // Expects JSON array text such as [12,15]. Any text that fails to deserialize
                    // is reported as ErrorArgument instead of reaching the generic handler.
                    funcionesId = JsonConvert.DeserializeObject<int[]>(strFuncionesId);
                }
                catch (Exception)
                {
                    Error error = new Error();
                    error.Code = (int)JavasriptErrorCodes.ErrorArgument;
                    error.Message = "el parametro\u00A0(funcionesID) tiene un formato errado.";

                    throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
                }

                foreach (int fId in funcionesId)
                {
                    // Each id triggers the read-and-correct pass, so a report request can also
                    // write to the database.
                    var disponibidadparaactualziar = actualizardisponibilidadporfuncion(fId.ToString());

                    // Rows are grouped by zone. items is never empty because each zone id comes
                    // from the same list, so First is safe.
                    foreach (var zo in disponibidadparaactualziar.Select(x => x.ZonaID).Distinct().ToList())
                    {
                        var items = disponibidadparaactualziar.Where(x => x.ZonaID == zo).ToList();

                        // The derived counts work like this. With CantidadAsignada 100,
                        // RetiroProductor 10, TotalVentas 40, VentasCortesia 6, Protegidos 5 and
                        // Seleccionados 3, the result is assigned 110, available 100-40-5-3 = 52,
                        // sold 40-6 = 34 and selected 3+5 = 8.
                        _reporteList.Add(new ReporteDisponibilidad
                        {
                            FuncionID = fId,
                            ZonaID = items.First().ZonaID,
                            mapawebID = items.First().MapaWebID,
                            SecionDisponibilidad = items.Select(ts => new ReporteDisponibilidadSeccion
                            {
                                SeccionNombre = ts.SeccionNombre,
                                cantidadAsignada = ts.CantidadAsignada + ts.RetiroProductor,
                                CantidadDisponible = ts.CantidadAsignada - ts.TotalVentas - ts.Protegidos - ts.Seleccionados,
                                TicketsVendidos = ts.TotalVentas - ts.VentasCortesia,
                                TicketsRetirados = ts.RetiroProductor,
                                TicketsSeleccionados = ts.Seleccionados + ts.Protegidos,
                                TicketsCortesias = ts.VentasCortesia,
                                Capacidad = ts.Aforo,
                                disponibilidadID = ts.DisponibilidadId,
                                Bloqueados = ts.bloqueados
                            }).ToArray()
                        });
                    }
                }


                // Builds one show entry per distinct FuncionID, in the order each id first
                // appears. The map id comes from that function's first zone.
                foreach (var reporte in _reporteList.GroupBy(r => r.FuncionID).Select(g => g.First()))
                {
                    ShowDetailDisponibilidad disponibilidad = new ShowDetailDisponibilidad
                    {
                        showId = reporte.FuncionID,
                        showName = "Nombre Evento",
                        showMap = reporte.mapawebID,
                        showLocations = new List<showLocations>()
                    };

                    // Collects every section of every zone of this function into one flat list.
                    // Sections sharing a name are merged in the next step.
                    foreach (var grp_zone in _reporteList.Where(r => r.FuncionID == reporte.FuncionID).GroupBy(r => r.ZonaID))
                    {
                        foreach (var reporte_zone in grp_zone)
                        {
                            foreach (var section in reporte_zone.SecionDisponibilidad)
                            {
                                showLocations loc = new showLocations
                                {
                                    available = section.CantidadDisponible,
                                    assigned = section.cantidadAsignada,
                                    blocked = section.Bloqueados,
                                    locationName = section.SeccionNombre,
                                    capacity = section.Capacidad,
                                    protect = section.TicketsProtegidos,
                                    selected = section.TicketsSeleccionados,
                                    sold = section.TicketsVendidos,
                                    pulled = section.TicketsRetirados,
                                    complementary = section.TicketsCortesias

                                };

                                disponibilidad.showLocations.Add(loc);
                            }
                        }
                    }

                    // Sums sections with the same name across zones. For example, "Platea" with 52
                    // available in one zone and 30 in another becomes a single location with 82
                    // available. The other counters are summed the same way.
                    var locacionesAgrupadas = disponibilidad.showLocations.GroupBy(l => l.locationName)
                        .Select(s => new showLocations
                        {
                            available = s.Sum(u => u.available),
                            assigned = s.Sum(u => u.assigned),
                            blocked = s.Sum(u => u.blocked),
                            locationName = s.FirstOrDefault().locationName,
                            capacity = s.Sum(u => u.capacity),
                            protect = s.Sum(u => u.protect),
                            selected = s.Sum(u => u.selected),
                            sold = s.Sum(u => u.sold),
                            pulled = s.Sum(u => u.pulled),
                            complementary = s.Sum(u => u.complementary)
                        }).ToList();

                    disponibilidad.showLocations = locacionesAgrupadas;

                    showDetails.Add(disponibilidad);
                }

                return showDetails.ToArray();

            }
            catch (WebFaultException<Error>)
            {
                // Rethrows the BadRequest faults raised above unchanged, so the generic handler
                // below does not rewrap them as ErrorNoCatalogado.
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception, including database errors, is passed to the client with its
                // own message under ErrorNoCatalogado.
                Error error = new Error
                {
                    Code = (int)JavasriptErrorCodes.ErrorNoCatalogado,
                    Message = ex.Message
                };
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }

        }


        /// <summary>
        /// GET endpoint returning the per-zone reports for a single function id. The derived counts
        /// are the same as in DisponibilidadFuncionesId, but sections are not merged.
        /// </summary>
        [WebGet(UriTemplate = "Disponibilidad?funcionID={fID}", ResponseFormat = WebMessageFormat.Json)]
        public ReporteDisponibilidad[] Disponibilidad(string fID)
        {
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers",
                "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

            var db = new DatabaseDataContext();

            try
            {
                // Only a missing or empty value is rejected here.
                if (string.IsNullOrEmpty(fID))
                {
                    Error error = new Error();
                    error.Code = (int)JavasriptErrorCodes.WithoutArgument;
                    error.Message = "Faltó definir el parametro\u00A0(funcionID).";

                    throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
                }

                int funcionID = 0;

                try
                {
                    // TryParse leaves funcionID at 0 for text that is not an integer, so such
                    // input continues as function 0.
                    int.TryParse(fID, out funcionID);                   
                }
                catch
                {
                    Error error = new Error();
                    error.Code = (int)JavasriptErrorCodes.ErrorArgument;
                    error.Message = "el parametro\u00A0(funcionID) tiene un formato errado.";

                    throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
                }

                // The id is turned back into text because the called method parses its own string
                // argument.
                var disponibidadparaactualziar = actualizardisponibilidadporfuncion(funcionID.ToString());

                List<ReporteDisponibilidad> _reporteList = new List<ReporteDisponibilidad>();

                // One report per distinct zone, in first-appearance order, with each section's
                // counts derived as in the worked example above.
                foreach (var zo in disponibidadparaactualziar.Select(x => x.ZonaID).Distinct().ToList())
                {
                    var items = disponibidadparaactualziar.Where(x => x.ZonaID == zo).ToList();

                    _reporteList.Add(new ReporteDisponibilidad
                    {
                        FuncionID = funcionID,
                        ZonaID = items.First().ZonaID,
                        mapawebID = items.First().MapaWebID,
                        SecionDisponibilidad = items.Select(ts => new ReporteDisponibilidadSeccion
                        {
                            SeccionNombre = ts.SeccionNombre,
                            cantidadAsignada = ts.CantidadAsignada + ts.RetiroProductor,
                            CantidadDisponible = ts.CantidadAsignada - ts.TotalVentas - ts.Protegidos - ts.Seleccionados,
                            TicketsVendidos = ts.TotalVentas - ts.VentasCortesia,
                            TicketsRetirados = ts.RetiroProductor,
                            TicketsSeleccionados = ts.Seleccionados + ts.Protegidos,
                            TicketsCortesias = ts.VentasCortesia,
                            Capacidad = ts.Aforo,
                            disponibilidadID = ts.DisponibilidadId,
                            Bloqueados = ts.bloqueados
                        }).ToArray()
                    });
                }

                return _reporteList.ToArray();
            }
            catch (WebFaultException<Error>)
            {
                // Keeps the BadRequest status of the missing-argument fault.
                throw;
            }
            catch (Exception ex)
            {
                Error error = new Error
                {
                    Code = (int)JavasriptErrorCodes.ErrorNoCatalogado,
                    Message = ex.Message
                };
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Exposed as a GET endpoint and also called directly by both report methods. It returns
        /// the procedure rows and corrects stored counts as a side effect. It adds no CORS headers
        /// of its own.
        /// </summary>
        [WebGet(UriTemplate = "actualizardisponibilidadporfuncion?funcionID={fID}", ResponseFormat = WebMessageFormat.Json)]
        public ReporteDisponibilidadSP[] actualizardisponibilidadporfuncion(string fID)
        {
            var db = new DatabaseDataContext();
            try
            {
                int DispoNueva = 0, dispobileanterior = 0;
                // int.Parse throws on non-numeric text. The catch below turns that into an
                // ErrorNoCatalogado fault.
                int idFuncion = int.Parse(fID);
                // Null columns are mapped to 0 so the arithmetic below never meets a null. The
                // result is materialized into a list, so it is a snapshot: later writes to the
                // tracked entity do not change these objects, and the returned array holds the
                // values as read.
                var Disponibilidad = db.DisponibilidadPorFuncion(idFuncion)
                    .Select(r => new ReporteDisponibilidadSP
                    {
                        Aforo = r.aforo ?? 0,
                        bloqueados = r.bloqueados ?? 0,
                        CantidadAsignada = r.cantidadAsignada ?? 0,
                        CantidadDisponible = r.cantidaddisponible ?? 0,
                        DisponibilidadId = r.disponibilidadid ?? 0,
                        MapaWebID = r.mapawebid ?? 0,
                        Protegidos = r.protegido ?? 0,
                        RetiroProductor = r.retiroProductor ?? 0,
                        SeccionNombre = r.sectionNombre,
                        Seleccionados = r.seleccionados ?? 0,
                        TotalVentas = r.venta ?? 0,
                        VentasCortesia = r.cortesia ?? 0,
                        ZonaID = r.zonaid ?? 0,
                    }).ToList();
                foreach (var zo in Disponibilidad)
                {
                    // Loads the tracked Disponibilidad entity for this row. Corrections are
                    // written to this entity, not to the snapshot row.
                    var tmp = db.Disponibilidads.Where(dis => dis.ID == zo.DisponibilidadId).FirstOrDefault();
                    // The result depends only on idFuncion, so it is the same for every row. It
                    // looks up the map ids of the function's distribution.
                    var tmpevento = (from f in db.Funcions
                                     join d in db.Distribucions on f.DistribucionID equals d.ID
                                     where f.ID == idFuncion
                                     select new { MapaSVGID = d.MapaSVGID ?? 0, MapaWebID = d.MapaWebID ?? 0, MapaWebIDNew = d.MapaWebIDNew ?? 0 }).FirstOrDefault();
                    // Corrections run only when the distribution has at least one non-zero map id.
                    if (tmpevento.MapaSVGID != 0 || tmpevento.MapaWebID != 0 || tmpevento.MapaWebIDNew != 0)
                    {
                        // Assigned plus blocked plus producer-pulled seats should equal capacity.
                        // With Aforo 500, bloqueados 20 and RetiroProductor 30, the expected
                        // assigned count is 450. A row holding 400 would therefore be rewritten to
                        // 450.
                        if (zo.Aforo != zo.CantidadAsignada + zo.bloqueados + zo.RetiroProductor)
                        {
                            DispoNueva = zo.Aforo - zo.bloqueados - zo.RetiroProductor;
                                // Writes only when the stored value actually differs. Each change
                                // is logged at Error level with the old and new values before it
                                // is submitted.
                                if (DispoNueva != tmp.CantidadAsignada)
                                {
                                    Logger _log = LogManager.GetCurrentClassLogger();
                                    _log.Error("LOG REPORTE(actualizardisponibilidadporfuncion | CantidadAsignadaNueva) ->" + DispoNueva.ToString()
                                    + " -- CantidadAsignadaAnterior ->" + tmp.CantidadAsignada.ToString() + " -- FuncionID ->" + fID.ToString() + "; Disponibilidad ID -> " + tmp.ID.ToString());

                                    tmp.CantidadAsignada = DispoNueva;
                                    db.SubmitChanges();
                                }
                            
                        }

                        // Available should equal assigned minus sales. This check and the
                        // recomputation use the snapshot's CantidadAsignada, not any value written
                        // by the step above.
                        if (zo.CantidadAsignada != zo.TotalVentas + zo.CantidadDisponible)
                        {
                           

                                // For example, assigned 400, sold 150, protected 10 and selected 5
                                // give 400-150-10-5 = 235 available.
                                dispobileanterior = zo.CantidadAsignada - zo.TotalVentas - zo.Protegidos - zo.Seleccionados;
                                if (dispobileanterior != tmp.CantidadDisponible)
                                {

                                    Logger _log = LogManager.GetCurrentClassLogger();
                                    _log.Error("LOG REPORTE(actualizardisponibilidadporfuncion | CantidadDisponibleNueva) ->" + dispobileanterior.ToString()
                                    + " -- CantidadDisponibleAnterior ->" + tmp.CantidadDisponible.ToString() + " -- FuncionID ->" + fID.ToString() + "; Disponibilidad ID -> " + tmp.ID.ToString());

                                    // Each correction is submitted on its own, so changes already
                                    // saved remain if a later row throws.
                                    tmp.CantidadDisponible = dispobileanterior;
                                    db.SubmitChanges();
                                }
                            
                        }
                    }
                }
                return Disponibilidad.ToArray();
            }
            catch (Exception ex)
            {
                // All failures, including a bad id, a missing row, and database errors, leave this
                // method as a WebFaultException. The two callers then rethrow it unchanged through
                // their WebFaultException<Error> catch.
                Error error = new Error
                {
                    Code = (int)JavasriptErrorCodes.ErrorNoCatalogado,
                    Message = ex.Message
                };
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }       
    }
}
