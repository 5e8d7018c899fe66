/*
 * Serves a paged JSON list of events over a WCF GET endpoint, optionally limited to one country.
 * The three query-string values arrive as strings and are parsed to integers first. A single
 * DatabaseDataContext then runs two queries: one builds the Evento DTOs for the requested page,
 * and the other counts the matching events so the total number of pages can be worked out. Any
 * failure during querying becomes a WebFaultException carrying an Error, and the context is
 * disposed in the finally block.
 */
using System;
using System.Linq;
using System.Web;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Net;
using System.Data;
using System.Data.Linq.SqlClient;
using System.ServiceModel.Activation;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using Newtonsoft.Json.Linq;
using Evento = ZALLADOR.Objetos.Evento;
using Categoria = ZALLADOR.Objetos.Categoria;
using Genero = ZALLADOR.Objetos.Genero;

namespace ZALLADOR.Servicios.Montaje
{

    public partial class SgbEvento
    {
        /// <summary>
        /// The route binds Pais, cantidad and pagina to pID, c and p; pID defaults to "0", which
        /// selects the unfiltered branch below.
        /// </summary>
        [WebGet(UriTemplate = "Obtener?Pais={pID}&cantidad={c}&pagina={p}", ResponseFormat = WebMessageFormat.Json)]
        public EventoPaginado ObtenerEventos(string c, string p, string pID = "0")
        {
            int Pais;
            DatabaseDataContext dbContext = new DatabaseDataContext();

            try
            {
                // TryParse returns false rather than throwing on bad text and leaves Pais at 0, so
                // a non-numeric country falls through to the all-events branch.
                int.TryParse(pID, out Pais);
            }
            catch
            {
                var ex = new Error();
                ex.Code = 2002;
                ex.Message = "el parametro\u00A0(ID) tiene un formato errado.";
                throw new WebFaultException<Error>(ex, System.Net.HttpStatusCode.BadRequest);
            }

            int cantidad;
            try
            {
                // A non-numeric or zero cantidad leaves 0 here; Take(0) then returns nothing and
                // the page-count division throws, which the catch below turns into a fault.
                int.TryParse(c, out cantidad);
            }
            catch
            {
                var ex = new Error();
                ex.Code = 2002;
                ex.Message = "el parametro\u00A0(Cantidad) tiene un formato errado.";
                throw new WebFaultException<Error>(ex, System.Net.HttpStatusCode.BadRequest);
            }

            int pagina;
            try
            {
                // A non-numeric pagina also becomes 0 here.
                int.TryParse(p, out pagina);
            }
            catch
            {
                var ex = new Error();
                ex.Code = 2002;
                ex.Message = "el parametro\u00A0(Pagina) tiene un formato errado.";
                throw new WebFaultException<Error>(ex, System.Net.HttpStatusCode.BadRequest);
            }

            try
            {
                // Converts the 1-based page number to a 0-based page index, so page 1 skips 0 rows
                // and page 3 with cantidad 10 skips 20.
                pagina--;
                EventoPaginado res = new EventoPaginado();
                // A Pais of 0 means no country filter; any other value limits events to those
                // linked to that country through EventoCiudads.
                if (Pais == 0)
                {
                    // Skip and Take run in SQL before Distinct, so a page holds at most cantidad
                    // events. PrincipalElrodexID is 0 when the event has no Elrodexs rows.
                    var Eventos = (from ev in dbContext.Eventos
                                   select new Evento()
                                   {
                                       Categoria = new Categoria() { ID = ev.CategoriaID, Nombre = ev.Categoria.Nombre, NombreIngles = ev.Categoria.NombreIngles },
                                       Genero = new Genero() { ID = ev.GeneroID, NombreIngles = ev.Genero.NombreIngles, Nombre = ev.Genero.Nombre },
                                       ID = ev.ID,
                                       Nombre = ev.Nombre,
                                       Status = ev.Status.Descripcion,
                                       StatusID = ev.StatusID,
                                       Subtitulo = ev.Subtitulo,
                                       SubtituloIngles = ev.SubtituloIngles,
                                       DescripcionIngles = ev.DescripcionIngles,
                                       VentaPorTaquilla = ev.VentaPorTaquilla,
                                       VentaPorCanales = ev.VentaPorCanales,
                                       PrincipalElrodex = ev.PrincipalElrodex,
                                       EsElroDex = ev.esElroDex,
                                       PrincipalElrodexID = ev.Elrodexs.Count > 0 ? ev.Elrodexs[0].EventoPrincipalID : 0
                                   }).Skip(cantidad * pagina).Take(cantidad).ToList().Distinct(new ComparadorEvento());

                    // Sorting happens after Skip and Take, so it orders only the events within
                    // this page; which rows land on the page depends on the order the database
                    // returns them in.
                    res.Eventos = Eventos.OrderByDescending(x => x.ID).ToArray();
                    // Counts every event by loading all their IDs and counting in memory; this
                    // total drives CantidadPaginas.
                    int contador = (from ev in dbContext.Eventos
                                    select ev.ID).ToList().Count;

                    // Rounds contador / cantidad up to a whole page count. For example, 25 events
                    // at 10 per page gives 2.5, which leaves a remainder, so the result is 25/10+1
                    // = 3. Twenty events give exactly 2.0, so the result is 2.
                    res.CantidadPaginas = decimal.Parse(contador.ToString()) / decimal.Parse(cantidad.ToString()) % 1 == 0 ? contador / cantidad : int.Parse(((contador / cantidad) + 1).ToString());
                }
                else
                {
                    // The filter returns each event once when it has any EventoCiudads row in
                    // this country, so paging counts events rather than city rows.
                    var Eventos = (from ev in dbContext.Eventos
                                   where dbContext.EventoCiudads.Any(ec => ec.EventoID == ev.ID && ec.PaisID == Pais)
                                   select new Evento()
                                   {
                                       Categoria = new Categoria() { ID = ev.CategoriaID, Nombre = ev.Categoria.Nombre, NombreIngles = ev.Categoria.NombreIngles },
                                       Genero = new Genero() { ID = ev.GeneroID, NombreIngles = ev.Genero.NombreIngles, Nombre = ev.Genero.Nombre },
                                       ID = ev.ID,
                                       Nombre = ev.Nombre,
                                       Status = ev.Status.Descripcion,
                                       StatusID = ev.StatusID,
                                       Subtitulo = ev.Subtitulo,
                                       SubtituloIngles = ev.SubtituloIngles,
                                       DescripcionIngles = ev.DescripcionIngles,
                                       VentaPorTaquilla = ev.VentaPorTaquilla,
                                       VentaPorCanales = ev.VentaPorCanales,
                                       PrincipalElrodex = ev.PrincipalElrodex,
                                       EsElroDex = ev.esElroDex,
                                       PrincipalElrodexID = ev.Elrodexs.Count > 0 ? ev.Elrodexs[0].EventoPrincipalID : 0
                                   }).Skip(cantidad * pagina).Take(cantidad).ToList().Distinct(new ComparadorEvento());

                    res.Eventos = Eventos.OrderByDescending(x => x.ID).ToArray();
                    // The join yields one row per matching city entry, so an event in several
                    // cities of the country repeats; Distinct on the IDs makes this count events,
                    // matching the paged query.
                    int contador = (from ev in dbContext.Eventos
                                    join ec in dbContext.EventoCiudads on ev.ID equals ec.EventoID
                                    where ec.PaisID == Pais
                                    select ev.ID).ToList().Distinct().Count();

                    // Uses the same round-up rule as the unfiltered branch, applied to the
                    // country's event count.
                    res.CantidadPaginas = decimal.Parse(contador.ToString()) / decimal.Parse(cantidad.ToString()) % 1 == 0 ? contador / cantidad : int.Parse(((contador / cantidad) + 1).ToString());
                }
                return res;
            }
            catch (Exception ex)
            {
                // Any error raised while querying, including the division by zero when cantidad is
                // 0, is reported with code 0, the exception's message and HTTP status NoContent.
                Error err = new Error();
                err.Code = 0;
                err.Message = ex.Message;
                throw new WebFaultException<Error>(err, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                // Runs on both the success and the error path of the query block, so the context
                // is released once the page has been built or the fault thrown.
                dbContext.Dispose();
            }
        }
    }
}
