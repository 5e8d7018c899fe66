/*
 * Serves read-only JSON endpoints on a partial WCF web service for function detail, upcoming
 * events per city, a country's cities and a country's category menu. Each endpoint opens a
 * DatabaseDataContext and disposes it in a finally block. City and menu lookups first try a cached
 * JSON file under ~/Json/ and fall back to the database only when that file yields an empty
 * string. Failures are reported as WebFaultException<Error> carrying an error code and message,
 * except in ObtenerCiudad, which returns null.
 */
using ZALLADOR;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Web;
using System.Web.Hosting;

using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using Categoria = ZALLADOR.Objetos.Categoria;
using CiudadRecinto = ZALLADOR.Objetos.CiudadRecinto;
using Evento = ZALLADOR.Objetos.Evento;
using Funcion = ZALLADOR.Objetos.Funcion;
using Genero = ZALLADOR.Objetos.Genero;
namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbEvento
    {
        /// <summary>
        /// Returns a single function's detail for a consumer, delegating the lookup to
        /// SgbFuncion.DetalleWebs with both raw string parameters.
        /// </summary>
        [WebGet(UriTemplate = "DetalleConFunciones?funcionID={fnID}&ConsumidorID={cID}", ResponseFormat = WebMessageFormat.Json)]
        public Funcion DetalleConFunciones(string fnID, string cID)
        {
            // An empty or null function ID is rejected with code 2001 and HTTP 400 before any
            // database work.
            if (string.IsNullOrEmpty(fnID))
            {
                var error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (ID).";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            int n = 0;
            try
            {
                int.TryParse(fnID, out n);
            }
            catch
            {
                var error = new Error();
                error.Code = 2002;
                error.Message = "el parametro (ID) tiene un formato errado.";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                // The original fnID string, not the parsed number, is passed on to DetalleWebs.
                return new SgbFuncion().DetalleWebs(fnID, cID);
            }
            catch (Exception ex)
            {
                var error = new Error();
                error.Code = 0;
                error.Message = ex.Message;
                // Any failure in the lookup is surfaced as code 0 with the exception text, sent
                // with status 204.
                throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Lists upcoming events in a city, one entry per event, ordered by the date of its
        /// earliest function.
        /// </summary>
        [WebGet(UriTemplate = "ProximosEventosPorCiudad?ciudad={cID}", ResponseFormat = WebMessageFormat.Json)]
        public Evento[] ProximosEventosPorCiudad(string cID)
        {
            if (string.IsNullOrEmpty(cID))
            {
                var error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (ID).";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            int n = 0;
            try
            {
                // int.TryParse leaves n at 0 when cID is not a number, and that 0 is what reaches
                // the query.
                int.TryParse(cID, out n);
            }
            catch
            {
                var error = new Error();
                error.Code = 2002;
                error.Message = "el parametro (ID) tiene un formato errado.";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                // The query is materialized once so the projection below can rescan the same rows
                // for each event's dates.
                var listEvento = db.ObtenerProximosEventosPorCiudad(n, 0).Select(ev => ev).ToList();
                var mdlEvento =
                    (from ev in listEvento.ToList()
                     select new Evento()
                     {
                         // One Evento is built per returned row, so an event with several function
                         // rows yields several equal copies. For each copy, the first and last
                         // dates come from scanning every row with the same eventoID. A null
                         // funcionFecha is replaced by the current UTC time and then converted to
                         // the zone named in timezoneNombre. For example, rows for one event dated
                         // on the 5th and the 9th give two copies, each with first = 5th and last
                         // = 9th.
                         Nombre = ev.eventoNombre,
                         ID = Convert.ToInt32(ev.eventoID),
                         Categoria = new Categoria()
                         {
                             ID = Convert.ToInt32(ev.categoriaID),
                             NombreIngles = ev.categoriaNombreIngles,
                             Nombre = ev.categoriaNombre,
                         },
                         Genero = new Genero()
                         {
                             ID = Convert.ToInt32(ev.generoID),
                             Nombre = ev.generoNombre,
                             NombreIngles = ev.generoNombreIngles
                         },
                         FechaPrimeraFuncion = listEvento.Where(fn => fn.eventoID == ev.eventoID).OrderBy(fn => fn.funcionFecha).Select(fn => Model.Comun.DateTimeWithZone(fn.funcionFecha ?? DateTime.UtcNow, TimeZoneInfo.FindSystemTimeZoneById(fn.timezoneNombre))).FirstOrDefault(),
                         FechaUltimaFuncion = listEvento.Where(fn => fn.eventoID == ev.eventoID).OrderByDescending(fn => fn.funcionFecha).Select(fn => Model.Comun.DateTimeWithZone(fn.funcionFecha ?? DateTime.UtcNow, TimeZoneInfo.FindSystemTimeZoneById(fn.timezoneNombre))).FirstOrDefault()
                     }).ToList();
                // ComparadorEvento collapses those copies before sorting by the first function
                // date.
                return mdlEvento.Distinct(new ComparadorEvento()).OrderBy(x => x.FechaPrimeraFuncion).ToArray();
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
        /// <summary>
        /// Returns a country's cities as CiudadRecinto items, taken from PaisCiudadINT.json when
        /// available and otherwise from the database.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerCiudad?Pais={pID}", ResponseFormat = WebMessageFormat.Json)]
        public CiudadRecinto[] ObtenerCiudad(string pID)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            var mLibant = Model.Comun.ObtenerOffset();
            var mHoyLib = Model.Comun.ObtenerFechayHora();
            try
            {
                // MapPath resolves the application-relative folder to a physical path on the host.
                string directorio = HostingEnvironment.MapPath("~/Json/");
                string archivo = $"PaisCiudadINT.json";
                string json = Model.Comun.ObtenerArchivoJson(directorio, archivo);

                if (!string.IsNullOrEmpty(json))
                {
                    var paises = Newtonsoft.Json.JsonConvert.DeserializeObject<List<PaisConCiudades>>(json);
                    // int.Parse runs inside the filter for each country entry. A non-numeric pID
                    // therefore throws only when the list has entries, and an empty list gives an
                    // empty array. ComparadorCiudadRecinto then removes repeated cities.
                    return paises.Where(m => m.PaisID == int.Parse(pID)).Select(m => new CiudadRecinto() { ciudad = m.CiudadNombre, ID = m.CiudadID }).ToList().Distinct(new ComparadorCiudadRecinto()).ToArray();
                }
                return db.ObtenerCiudad(int.Parse(pID)).Select(m => new CiudadRecinto() { ciudad = m.Ciudad, ID = m.ID }).ToArray();
            }
            catch
            {
                // Every exception here, including a bad pID or unreadable JSON, ends as a null
                // response rather than a fault.
                return null;
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Returns a country's mega-menu items, filtering MegaMenuINT.json by paisid, or building
        /// them from the database when the file gives no content.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerCategorias?Pais={pID}", ResponseFormat = WebMessageFormat.Json)]
        public MenuItems[] ObtenerCategorias(string pID)
        {
            DatabaseDataContext db = new DatabaseDataContext();

            var mLibant = Model.Comun.ObtenerOffset();
            var mHoyLib = Model.Comun.ObtenerFechayHora();
            try
            {
                string directorio = HostingEnvironment.MapPath("~/Json/");
                string archivo = $"MegaMenuINT.json";
                string json = Model.Comun.ObtenerArchivoJson(directorio, archivo);

                if (!string.IsNullOrEmpty(json))
                {
                    var Menu = Newtonsoft.Json.JsonConvert.DeserializeObject<List<MenuItems>>(json);
                    return Menu.Where(t => t.paisid == int.Parse(pID)).ToArray();
                }

                // The database fallback shares MenuDeLaBase with the file generator, so both
                // sources produce the same shape.
                return MenuDeLaBase(db, int.Parse(pID));
            }
            catch (Exception ex)
            {
                var error = new Error();
                error.Code = 0;
                error.Message = ex.Message;
                // Errors from the file, the parse or the database are all returned as code 0 with
                // status 204.
                throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// The country's menu from the database (MegaMenu): one item per category, its cities and their genres.
        /// GenerarArchivos writes it for every country as MegaMenuINT.json.
        /// </summary>
        internal static MenuItems[] MenuDeLaBase(DatabaseDataContext db, int paisID)
        {
            // The stored procedure result is materialized once, and the three nested queries below
            // all reuse these rows.
            var menu = db.MegaMenu(paisID).Select(m => m).ToList();

            var itm = (from c in menu.ToList()
                       select new MenuItems()
                       {
                           // Each row starts a candidate MenuItems, so duplicates per category
                           // appear here and are merged by ComparadorItems at the end.
                           CategoriaID = c.categoriaid,
                           CategoriaNombre = c.categoria,

                           Ciudad = (from ci in menu
                                     join ac in db.AgruparCiudades on ci.ciudadrecintoid equals ac.CiudadRecintoID
                                     join cr in db.CiudadRecintos on ac.AgrupaciondeCiudad equals cr.ID
                                     where ci.categoriaid == c.categoriaid
                                     select new MenuCiudad()
                                     {
                                         // A row is kept as a city of this category only when its
                                         // ciudadrecintoid has an AgruparCiudades entry whose
                                         // AgrupaciondeCiudad matches a CiudadRecintos ID. The
                                         // joins run in memory against those two database tables,
                                         // and ComparadorCiudad removes repeated cities.
                                         CiudadID = ci.ciudadrecintoid,
                                         CiudadNombre = ci.CiudadNombre,
                                         genero = (from g in menu
                                                   where g.categoriaid == ci.categoriaid && g.ciudadrecintoid == ci.ciudadrecintoid
                                                   select new MenuGenero()
                                                   {
                                                       // Genres come from rows that match both this
                                                       // category and this city, with ComparadorGenero
                                                       // removing repeats. Convert.ToInt32 turns the row's
                                                       // genre ID and event count into plain integers.
                                                       GeneroNombre = g.genero,
                                                       GeneroID = Convert.ToInt32(g.generoid),
                                                       Cantidad = Convert.ToInt32(g.CantidadEventos)
                                                   }).ToArray().Distinct(new ComparadorGenero()).ToArray()
                                     }).ToArray().Distinct(new ComparadorCiudad()).ToArray()

                       }).ToList().Distinct(new ComparadorItems());

            // Items are ordered by CategoriaID so both the file and the database path return
            // categories in a stable order.
            return ((IEnumerable<MenuItems>)itm.OrderBy(x => x.CategoriaID)).ToArray();
        }
    }
}
