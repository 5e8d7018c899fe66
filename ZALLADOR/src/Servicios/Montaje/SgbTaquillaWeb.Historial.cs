/*
 * Two SgbTaquillaWeb GET endpoints that give a user's history. The first returns the Cierre rows
 * paired with the Apertura they belong to. The second returns the user's Reimpresion invoices
 * together with their tickets. Both require usuarioID and treat pais as optional, switching to a
 * country-specific query when pais parses to a non-zero value. Each call creates and disposes its
 * own data context, and query errors become a WebFaultException<Error> with code 0 and HTTP 204.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel.Activation;
using System.Web;
using IsolationLevel = System.Data.IsolationLevel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using ZALLADOR.Objetos;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbTaquillaWeb
    {

        /// <summary>
        /// Joins each Cierre to its Apertura and keeps only rows where the same user made both and
        /// that user is usuarioID. Without a country, both dates are returned as stored and rows
        /// are ordered newest first by closing date. With a country, only openings in that country
        /// are kept, both dates are converted to the country's time zone, and rows are ordered by
        /// ID descending.
        /// </summary>
        [WebGet(UriTemplate = "HistorialCierre?usuarioID={uID}&pais={pID}", ResponseFormat = WebMessageFormat.Json)]        
        public Cierre[] HistorialCierre(string uID, string pID) {
            int usuarioID = 0, paisID = 0;
            Model.DatabaseDataContext dataContext;
            Error error;

            // Only an empty usuarioID is rejected; non-numeric text parses to 0 and is queried as
            // user 0.
            if (String.IsNullOrEmpty(uID)) {
                error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(usuarioID).";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            try
            {
                int.TryParse(uID, out usuarioID);

            }
            catch
            {
                error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(usuarioID) tiene un formato errado.";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            // A missing or non-numeric pais leaves paisID at 0, which selects the query without a
            // country filter.
            if (!String.IsNullOrEmpty(pID))
            {
                int.TryParse(pID, out paisID);
            }

            dataContext = new Model.DatabaseDataContext();
            try
            {
                if (paisID == 0)
                {
                    return dataContext.Cierres.Join(dataContext.Aperturas,
                                                    c => c.AperturaID, a => a.ID,
                                                    (c, a) => new { c, a })
                                                    .Where(h => h.c.UsuarioID == h.a.UsuarioID && h.c.UsuarioID == usuarioID)
                                                    .Select(a => new Cierre()
                                                    {
                                                        ID = a.c.ID,
                                                        Fecha = a.c.Fecha,
                                                        CantidadTickets = a.c.CantidadTickets,
                                                        MontoCaja = a.c.MontoTotal,
                                                        Apertura = new Apertura() { Fecha = a.a.Fecha }
                                                    }).OrderByDescending(x => x.Fecha).ToArray();
                }
                else
                {
                    // When a country has several TimeZones rows, the first by Nombre is used. When
                    // it has none, First throws and the caller gets the 204 fault. Nombre is
                    // passed to FindSystemTimeZoneById, so it must be a system time zone ID, or
                    // the call throws.
                    var tz = dataContext.TimeZones.Where(t => t.PaisID == paisID).OrderBy(x => x.Nombre).First();

                    // DateTimeWithZone and FindSystemTimeZoneById cannot be turned into SQL. They
                    // sit in the final projection, so LINQ to SQL runs them on each row after
                    // reading it.
                    return dataContext.Cierres.Join(dataContext.Aperturas,
                                                    c => c.AperturaID, a => a.ID,
                                                    (c, a) => new { c, a })
                                                    .Where(h => h.c.UsuarioID == h.a.UsuarioID && h.c.UsuarioID == usuarioID && h.a.PaisID == paisID)
                                                    .Select(a => new Cierre()
                                                    {
                                                        ID = a.c.ID,
                                                        Fecha = Model.Comun.DateTimeWithZone(a.c.Fecha, TimeZoneInfo.FindSystemTimeZoneById(tz.Nombre)),
                                                           CantidadTickets = a.c.CantidadTickets,
                                                        MontoCaja = a.c.MontoTotal,
                                                        Apertura = new Apertura() { Fecha = Model.Comun.DateTimeWithZone(a.a.Fecha, TimeZoneInfo.FindSystemTimeZoneById(tz.Nombre)) }
                                                    }).OrderByDescending(x => x.ID).ToArray();
                }
            }
            catch (Exception ex)
            {
                Error err = new Error();
                err.Code = 0;
                err.Message = ex.Message;
                throw new WebFaultException<Error>(err, HttpStatusCode.NoContent);
            }
            finally
            {
                dataContext.Dispose();
            }
        }

        /// <summary>
        /// Reads the user's invoices from ConsultaFacturasReimpresionPorPais when pais is non-zero,
        /// and from ConsultaFacturasReimpresion otherwise. It then attaches each invoice's tickets
        /// and sets CantidadEntradas to their count.
        /// </summary>
        [WebGet(UriTemplate = "ReimpresionPorUsuarioID?usuarioID={uID}&pais={pID}", ResponseFormat = WebMessageFormat.Json)]
        public Reimpresion[] ReimpresionPorUsuarioID(string uID, string pID) {
            int uid, pid;
            Model.DatabaseDataContext dataContext;
            List<Reimpresion> reimpresiones;
            Error error;
            
            if (String.IsNullOrEmpty(uID)) {
                error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(usuarioID).";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            uid = 0;
            try
            {
                int.TryParse(uID, out uid);
            }
            catch {
                error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(usuarioID) tiene un formato errado.";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            pid = 0;
            // As in HistorialCierre, a missing or non-numeric pais leaves pid at 0 and selects the
            // query without a country.
            if (!String.IsNullOrEmpty(pID))
            {
                int.TryParse(pID, out pid);
            }

            dataContext = new Model.DatabaseDataContext();
            DateTime ah = Model.Comun.ObtenerFechayHora(null);
            try
            {
                reimpresiones = new List<Reimpresion>();
                if (pid != 0)
                {
                    // This branch leaves Tickets unset, but the loop below assigns it for every
                    // entry whenever the list is not empty.
                    reimpresiones = dataContext.ConsultaFacturasReimpresionPorPais(uid, pid).Select(cfr => 
                                                        new Reimpresion()
                                                        { 
                                                            Factura = new Objetos.Factura(){ 
                                                                ID = cfr.FacturaID, 
                                                                NombreCliente = cfr.NombreCliente, 
                                                                EmailCliente = cfr.EmailCLiente,
                                                                CanjeFecha = cfr.CanjeFecha
                                                            },
                                                            FacturaID = cfr.FacturaID, 
                                                            Fecha = cfr.Fecha,
                                                            TransaccionID = cfr.TransaccionID,
                                                            PagoID = cfr.PagoID
                                                        }).ToList();
                }
                else
                {
                    reimpresiones = dataContext.ConsultaFacturasReimpresion(uid).Select(cfr =>
                                                        new Reimpresion()
                                                        {
                                                            Factura = new Objetos.Factura()
                                                            {
                                                                ID = cfr.FacturaID,
                                                                NombreCliente = cfr.NombreCliente,
                                                                EmailCliente = cfr.EmailCLiente,
                                                                CanjeFecha = cfr.CanjeFecha
                                                            },
                                                            FacturaID = cfr.FacturaID,
                                                            Fecha = cfr.Fecha,
                                                            TransaccionID = cfr.TransaccionID,
                                                            PagoID = cfr.PagoID,
                                                            Tickets = new Boleto[] { }
                                                        }).ToList();
                }

                // Fetches the tickets of all invoices in one call rather than one call per
                // invoice. The IDs are passed as a single comma-separated string, so invoices 5
                // and 9 become 5,9.
                if(reimpresiones != null && reimpresiones.Count() > 0)
                {
                    var reimpresionTks = dataContext.ConsultaTicketReimpresionPorFacturas(String.Join(",", reimpresiones.Select(x => x.FacturaID).ToArray())).ToList();

                    foreach (var item in reimpresiones)
                    {
                        // Tickets are matched to invoices in memory by FacturaID; an invoice with
                        // no tickets gets an empty array and CantidadEntradas 0.
                        item.Tickets = reimpresionTks.Where(tk => tk.FacturaID == item.FacturaID)
                                                     .Select(tk => new Boleto()
                                                     {
                                                         TicketID = tk.TicketID,
                                                         PuestoFila = tk.Fila,
                                                         PuestoNumero = tk.Numero,
                                                         DatosAuxiliares = new DatosAuxiliares()
                                                         {
                                                             ZonaNombre = tk.Zona,
                                                             SeccionNombre = tk.Seccion
                                                         }
                                                     }).ToArray();
                        item.CantidadEntradas = item.Tickets.Count();
                    }

                }

                // When no invoice is found, this returns an empty array, not null.
                return reimpresiones.ToArray();
            }
            catch (Exception e)
            {
                Error err = new Error();
                err.Code = 0;
                err.Message = e.Message;
                throw new WebFaultException<Error>(err, HttpStatusCode.NoContent);
            }
            finally
            {
                dataContext.Dispose();
            }
        }

    }
}
