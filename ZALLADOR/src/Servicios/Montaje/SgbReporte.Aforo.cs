/*
 * Serves a JSON GET endpoint that builds a per-zone capacity report for one function ID. It joins
 * a stored-procedure list of zones with the Zonas table. For each zone it then calls three more
 * stored procedures to fill availability, blocked tickets, capacity and status counts, and derives
 * sale and occupancy percentages. One data context is created per call and disposed in the finally
 * block, and failures reach the caller as a WebFaultException carrying an Error code and message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;
using System.Web.Security;
using ZALLADOR.Model;
using ZALLADOR.Objetos;


namespace ZALLADOR.Servicios.Montaje
{
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public partial class SgbReporte               
    {
        [WebGet(UriTemplate = "Aforo?funcionID={fID}", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.ReporteAforo[] Aforo(string fID)
        {
            var BD = new DatabaseDataContext();

            try
            {
                if (string.IsNullOrEmpty(fID))
                {
                    Error error = new ZALLADOR.Objetos.Error();
                    error.Code = 2001;
                    error.Message = "Faltó definir el parametro\u00A0(funcionID).";

                    throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
                }
                int funcionID = 0;
                try
                {
                    int.TryParse(fID, out funcionID);
                }
                catch
                {
                    ZALLADOR.Objetos.Error error = new ZALLADOR.Objetos.Error();
                    error.Code = 2002;
                    error.Message = "el parametro\u00A0(funcionID) tiene un formato errado.";
                    throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
                }

                // The join keeps only zones whose ZonaID has a matching Zonas row. The array is
                // materialized before the loop so each zone object can be filled in place and
                // returned. A missing MapaWebID becomes 0.
                var zonafuncion = BD.sp_ReporteCantidadDisponible(int.Parse(fID)).Join(BD.Zonas, z => z.ZonaID, zo => zo.ID, (z, zo) => new ZALLADOR.Objetos.ReporteAforo
                {
                    DistribucionID = zo.DistribucionID,
                    ZonaID = z.ZonaID,
                    Zona = z.Zona,
                    mapawebID=zo.Distribucion.MapaWebID.GetValueOrDefault()
                }).ToArray();

                foreach (ZALLADOR.Objetos.ReporteAforo zona in zonafuncion)
                {
                    // First throws when a procedure returns no rows. That exception reaches the
                    // general catch below and becomes a code 0 fault.
                    var result = BD.sp_ReporteCantidadDisponibleAforo(funcionID, zona.ZonaID).Select(d => d).First();
                    zona.CantidadDisponible = result.disponible.GetValueOrDefault();
                    zona.TicketsBloqueados = BD.sp_TicketsBloqueados(funcionID, zona.ZonaID).Select(b => b.Column1.GetValueOrDefault()).First();
                    zona.TotalAforo = result.Capacidad.GetValueOrDefault();
                    // The status rows are loaded once into a list, so the five counts below filter
                    // it in memory instead of calling the procedure again.
                    var tickets = BD.sp_TicketsConStatus(funcionID, zona.ZonaID).Select(t => t).ToList();
                    zona.TicketsProtegidos = tickets.Where(t => t.Statusid == 7).Select(t => t.Statusid).Count();
                    zona.TicketsRetirados = tickets.Where(t => t.Statusid == 13).Select(t => t.Statusid).Count();
                    zona.TicketsSeleccionados = tickets.Where(t => t.Statusid == 8).Select(t => t.Statusid).Count();
                    zona.TicketsVendidos = tickets.Where(t => t.Statusid == 4).Select(t => t.Statusid).Count();
                    zona.TicketsReservados = tickets.Where(t => t.Statusid == 14).Select(t => t.Statusid).Count();
                    // The guard avoids dividing by zero. For example, a capacity of 200 with 50
                    // sold and 80 available gives a sale percentage of 25.00 and an occupancy of
                    // (200-80)*100/200 = 60.00.
                    if (zona.TotalAforo > 0) {
                        zona.PorcentajeVenta = Math.Round(((decimal)zona.TicketsVendidos * 100) / (decimal)zona.TotalAforo, 2);
                        zona.PorcentajeOcupacion = Math.Round(((decimal)(zona.TotalAforo - zona.CantidadDisponible) * 100) / (decimal)zona.TotalAforo, 2);
                    } else {
                        zona.PorcentajeVenta = 0;
                        zona.PorcentajeOcupacion = 0;
                    }
                }
                return zonafuncion;

            }
            catch (WebFaultException<Error>)
            {
                // Faults already built above pass through unchanged, keeping their own code and
                // status instead of being rewrapped as code 0.
                throw;
            }
            catch (Exception ex)
            {
                Error error = new Error();
                error.Code = 0;
                error.Message = ex.Message;

                throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
            }
            finally
            {
                // Disposal runs on success and on every fault path.
                BD.Dispose();
            }
        }
    }
}
