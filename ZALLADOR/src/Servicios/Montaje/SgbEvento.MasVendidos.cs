/*
 * Two JSON GET endpoints of the SgbEvento service return arrays of event objects.
 * Categoriaporciudad reads upcoming events and free events from stored queries and keeps those of
 * the requested category. It merges the two sources into distinct events, stamps each with its
 * first and last show date, and orders them by the first date. A nonzero city filters free events
 * by venue city; otherwise they are joined to the event-country table and filtered by country.
 * MasVendidos reads a JSON file of events, keeps its first twelve and picks the requested number
 * at random without repeating an ID.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Web.Hosting;
using Genero = ZALLADOR.Objetos.Genero;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbEvento
    {
        /// <summary>
        /// Query values arrive as strings; only ID is checked for presence, while city and country
        /// stay 0 when missing or unparsable.
        /// </summary>
        [WebGet(UriTemplate = "Categoriaporciudad?ID={cID}&ciudadID={ciudad}&paisID={pais}", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.Evento[] Categoriaporciudad(string cID, string ciudad, string pais)
        {
            // Zero is the fallback for all three; a ciudadID of zero routes the request to the
            // country-wide branch below.
            int categoriaID = 0;
            int ciudadID = 0;
            int paisID = 0;

            #region ValidacionesDeParametros

            // A missing ID ends the request with HTTP 400 and code 2001 before any database work.
            if (String.IsNullOrEmpty(cID))
            {
                Error Error = new Error();
                Error.Code = 2001;
                Error.Message = "Faltó definir el parametro\u00A0(ID).";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }

            try
            {
                // TryParse leaves categoriaID at 0 for text such as "abc", so a non-numeric ID
                // filters for category 0 instead of failing.
                int.TryParse(cID, out categoriaID);
            }
            catch
            {
                Error Error = new Error();
                Error.Code = 2002;
                Error.Message = "el parametro\u00A0(ID) tiene un formato errado.";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }

            try
            {
                // As with the ID, a non-numeric country such as "x" leaves paisID at 0.
                int.TryParse(pais, out paisID);

            }
            catch
            {
                Error Error = new Error();
                Error.Code = 2002;
                Error.Message = "el parametro\u00A0(ID) tiene un formato errado.";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }



            try
            {
                int.TryParse(ciudad, out ciudadID);
            }
            catch
            {
                Error Error = new Error();
                Error.Code = 2002;
                Error.Message = "el parametro\u00A0(ID) tiene un formato errado.";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }

            #endregion

            // The context is created before the try so the finally block disposes it on every
            // path, including thrown faults.
            DatabaseDataContext db = new DatabaseDataContext();
            // This time is the cutoff compared with FechaFinVentaCanales in both Gratuito checks.
            DateTime now = Comun.ObtenerFechayHora();
            try
            {
                // Both lists are materialized, so later filters and the date loops run in memory,
                // while each Gratuito projection still queries db.Funcions per event.
                var eventos = db.ObtenerProximosEventosPorCiudad(ciudadID, paisID).Select(ev => ev).ToList();
                var gratuitos = db.ObtenerGratuitos().Select(e => e).ToList();

                // A nonzero city takes this branch and returns from it; city 0 falls through to
                // the country branch.
                if (ciudadID != 0)
                {
                    // Gratuito is true when there is a free, channel-sold show still on sale and no
                    // paid one. For example, 0 and 0 gives false, and 2 free with 1 paid gives
                    // false. Distinct with ComparadorEvento keeps the first
                    // occurrence, so an event present in both sources keeps the computed flag
                    // rather than the forced true.
                    var olvevents = eventos.Where(ev => ev.categoriaID == categoriaID).Select(ev => new Objetos.Evento
                    {
                        Nombre = ev.eventoNombre,
                        ID = ev.eventoID.GetValueOrDefault(),
                        Categoria = new Objetos.Categoria { ID = ev.categoriaID.GetValueOrDefault(), NombreIngles = ev.categoriaNombreIngles, Nombre = ev.categoriaNombre },
                        Genero = new Genero { ID = ev.generoID.GetValueOrDefault(), Nombre = ev.generoNombre, NombreIngles = ev.generoNombreIngles },
                        Gratuito = db.Funcions.Where(f => f.EventoID == ev.eventoID && f.Gratuito && f.FechaFinVentaCanales > now && f.VentaPorCanales).Select(f => f.ID).ToList().Count() > 0 && db.Funcions.Where(f => f.EventoID == ev.eventoID && !f.Gratuito && f.FechaFinVentaCanales > now && f.VentaPorCanales).Select(f => f.ID).ToList().Count() == 0
                    }).Union(gratuitos.Where(ev => ev.categoriaID == categoriaID && ev.ciudadrecintoID == ciudadID).Select(ev => new Objetos.Evento
                    {
                        Nombre = ev.eventoNombre,
                        ID = ev.eventoID.GetValueOrDefault(),
                        Categoria = new Objetos.Categoria { ID = ev.categoriaID.GetValueOrDefault(), NombreIngles = ev.categoriaNombreIngles, Nombre = ev.categoriaNombre },
                        Genero = new Genero { ID = ev.generoID.GetValueOrDefault(), Nombre = ev.generoNombre, NombreIngles = ev.generoNombreIngles },
                        Gratuito = true
                    })).ToList().Distinct(new ComparadorEvento());

                    // olvevents is a deferred Distinct over a materialized list, so the instances
                    // changed here are the same ones OrderBy reads afterwards.
                    foreach (var item in olvevents)
                    {

                        // Show dates for the event come from both sources, each converted by
                        // Comun.DateTimeWithZone with that row's time zone name, with
                        // DateTime.UtcNow used when the show date is null. Union drops equal
                        // dates, and an unknown zone name makes FindSystemTimeZoneById throw,
                        // which ends in the 404 fault.
                        var fechas = gratuitos.Where(fn => fn.eventoID == item.ID).
                            Select(fn => Comun.DateTimeWithZone((fn.funcionFecha != null ? (DateTime)fn.funcionFecha : DateTime.UtcNow), TimeZoneInfo.FindSystemTimeZoneById(fn.timezoneNombre))).
                            Union(eventos.Where(ev => ev.eventoID == item.ID).
                            Select(ev => Comun.DateTimeWithZone((ev.funcionFecha != null ? (DateTime)ev.funcionFecha : DateTime.UtcNow), TimeZoneInfo.FindSystemTimeZoneById(ev.timezoneNombre))));

                        // Min and Max span all collected dates; shows on the 3rd and the 9th of
                        // one month give the 3rd as first and the 9th as last.
                        item.FechaPrimeraFuncion = fechas.Min();
                        item.FechaUltimaFuncion = fechas.Max();


                    }

                    // Ascending by first show date, so the soonest event comes first.
                    var Olveventos = olvevents.OrderBy(x => x.FechaPrimeraFuncion).ToArray();
                    return Olveventos;
                }

                // In the country branch, free events are joined to EventoCiudads on event ID and
                // kept only when that row's PaisID equals paisID, so a country of 0 matches only
                // rows stored with PaisID 0. A free event linked to several rows of one country
                // yields repeats that Distinct removes.
                var eventosFull = eventos.Where(ev => ev.categoriaID == categoriaID).Select(ev => new Objetos.Evento
                {
                    Nombre = ev.eventoNombre,
                    ID = ev.eventoID.GetValueOrDefault(),
                    Categoria = new Objetos.Categoria { ID = ev.categoriaID.GetValueOrDefault(), NombreIngles = ev.categoriaNombreIngles, Nombre = ev.categoriaNombre },
                    Genero = new Genero { ID = ev.generoID.GetValueOrDefault(), Nombre = ev.generoNombre, NombreIngles = ev.generoNombreIngles },
                    Gratuito = db.Funcions.Where(f => f.EventoID == ev.eventoID && f.Gratuito && f.FechaFinVentaCanales > now && f.VentaPorCanales).Select(f => f.ID).ToList().Count() > 0 && db.Funcions.Where(f => f.EventoID == ev.eventoID && !f.Gratuito && f.FechaFinVentaCanales > now && f.VentaPorCanales).Select(f => f.ID).ToList().Count() == 0
                }).Union(gratuitos.Join(db.EventoCiudads, ev => ev.eventoID, ep => (int?)ep.EventoID, (ev, ep) => new { ev, ep })
                 .Where(a => a.ev.categoriaID == categoriaID && a.ep.PaisID == paisID)
                .Select(a => new Objetos.Evento
                {
                    Nombre = a.ev.eventoNombre,
                    ID = a.ev.eventoID.GetValueOrDefault(),
                    Categoria = new Objetos.Categoria { ID = a.ev.categoriaID.GetValueOrDefault(), NombreIngles = a.ev.categoriaNombreIngles, Nombre = a.ev.categoriaNombre },
                    Genero = new Genero { ID = a.ev.generoID.GetValueOrDefault(), Nombre = a.ev.generoNombre, NombreIngles = a.ev.generoNombreIngles },
                    Gratuito = true
                })).ToList().Distinct(new ComparadorEvento());

                // Same date computation as the city branch, over both sources matched by event ID.
                foreach (var item in eventosFull)
                {

                    var fechas = gratuitos.Where(fn => fn.eventoID == item.ID).
                        Select(fn => Comun.DateTimeWithZone((fn.funcionFecha != null ? (DateTime)fn.funcionFecha : DateTime.UtcNow), TimeZoneInfo.FindSystemTimeZoneById(fn.timezoneNombre))).
                        Union(eventos.Where(ev => ev.eventoID == item.ID).
                        Select(ev => Comun.DateTimeWithZone((ev.funcionFecha != null ? (DateTime)ev.funcionFecha : DateTime.UtcNow), TimeZoneInfo.FindSystemTimeZoneById(ev.timezoneNombre))));

                    item.FechaPrimeraFuncion = fechas.Min();
                    item.FechaUltimaFuncion = fechas.Max();


                }

                var eventosos = eventosFull.OrderBy(x => x.FechaPrimeraFuncion).ToArray();
                return eventosos;

            }
            catch (Exception ex)
            {
                // Any failure in the data phase, such as a database error, a time zone lookup or a
                // conversion, becomes code 100 with the exception text and HTTP 404.
                Error Error = new Error();
                Error.Code = 100;
                Error.Message = ex.Message;
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.NotFound);
            }
            finally
            {
                // Runs after the return value is built or the fault is thrown, so the context
                // never outlives the request.
                db.Dispose();
            }
        }
        /// <summary>
        /// c is the number of events to return.
        /// </summary>
        [WebGet(UriTemplate = "MasVendidos?cantidad={c}", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.Evento[] MasVendidos(string c)
        {
            int cantidad = 0;

            #region ValidacionesDeParametros

            // A missing count ends the request with HTTP 400 and code 2001.
            if (String.IsNullOrEmpty(c))
            {
                Error Error = new Error();
                Error.Code = 2001;
                Error.Message = "Faltó definir el parametro\u00A0(cantidad).";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }

            try
            {
                // A non-numeric count leaves cantidad at 0, and zero or a negative value skips the
                // loop, returning an empty array.
                int.TryParse(c, out cantidad);
            }
            catch
            {
                Error Error = new Error();
                Error.Code = 2002;
                Error.Message = "el parametro\u00A0(cantidad) tiene un formato errado.";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }

            #endregion


            DatabaseDataContext db = new DatabaseDataContext();
            DateTime now = Comun.ObtenerFechayHora();
            try
            {
                // MapPath resolves ~/Json/ under the application root, and the events are read
                // from MasVendidosINT.json in that folder.
                string path = HostingEnvironment.MapPath("~/Json/");
                string nombreArchivo = "MasVendidosINT.json";
                string strJsonMV = Comun.ObtenerArchivoJson(path, nombreArchivo);


                // The deserialized events are copied into ListaEventos12 in file order.
                var Eventos_MasVendidos = JsonConvert.DeserializeObject<List<Objetos.Evento>>(strJsonMV);
                List<Objetos.Evento> ListaEventos12 = new List<Objetos.Evento>();
                foreach (var item in Eventos_MasVendidos)
                {

                    ListaEventos12.Add(item);

                }

                var eventosaShared = new List<Objetos.Evento>();

                // Only the first twelve events in file order form the pool; a shorter file gives a
                // smaller pool.
                Objetos.Evento[] eventos12 = ListaEventos12.Take(12).ToArray();

                // Each pass draws one event from the pool and then removes it, so cantidad 3 with
                // twelve events yields three different events, and a request for 20 yields at most
                // twelve.
                for (int i = 0; i < cantidad; i++)
                {
                    Random r = new Random();
                    // Once the pool is empty this guard skips the draw, so extra passes add
                    // nothing.
                    if (eventos12.Count() - 1 >= 0)
                    {
                        // r.Next(n) returns 0 up to n-1, so the index ranges from 0 to count-2;
                        // with one event left, Next(0) returns 0.
                        Objetos.Evento etemp = eventos12[r.Next(eventos12.Count() - 1)];
                        eventosaShared.Add(etemp);
                        // Removal is by ID, so every pool entry sharing the drawn ID leaves
                        // together and no ID repeats.
                        eventos12 = eventos12.Where(val => val.ID != etemp.ID).ToArray();
                    }

                }

                Objetos.Evento[] eventos = eventosaShared.ToArray();

                return eventos;

            }
            catch (Exception ex)
            {
                // As in Categoriaporciudad, a missing or malformed file or any other failure
                // becomes code 100 with HTTP 404.
                Error Error = new Error();
                Error.Code = 100;
                Error.Message = ex.Message;
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.NotFound);
            }
            finally
            {
                db.Dispose();
            }
        }
    }
}
