/*
 * Serves a JSON GET endpoint that returns one page of events held in at least one city outside the
 * United States and Mexico, newest first. It reads the page size and the 1-based page number from
 * the query string. Each event is built with its category, its genre and the functions returned by
 * FuncionPorEventoConAgotados, and the sorted events are paged in the database. The page is then
 * de-duplicated in memory with ComparadorEvento, and the page count comes from the number of
 * distinct matching event IDs. Any exception during querying or paging becomes a WebFaultException
 * carrying an Error, and the data context is disposed when that work ends.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using ZALLADOR.Objetos.Carrito.Interfaces.Response;
using Clifton.Payment;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Auth;
using Microsoft.WindowsAzure.Storage.Blob;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using System;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using System.Linq;
using System.Net;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbEvento
    {
        /// <summary>
        /// Answers GET ObtenerEuropa?cantidad=..&amp;pagina=.. with an EventoPaginado holding the
        /// page's events and the total page count; both query values arrive as strings.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerEuropa?cantidad={c}&pagina={p}", ResponseFormat = WebMessageFormat.Json)]
        public EventoPaginado ObtenerEuropa(string c, string p)
        {


            // One data context serves the paged query, the nested function lookups and the total
            // count.
            DatabaseDataContext db = new DatabaseDataContext();
            // The cross-origin headers are written before any parameter handling, so they are
            // already on the response when a fault is thrown below.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");
            int cantidad;
            try
            {
                // When c is not a valid integer, TryParse sets cantidad to 0 instead of throwing.
                // A page size of 0 later makes the page-count division throw, and the outer catch
                // reports that.
                Int32.TryParse(c, out cantidad);
            }
            catch
            {
                var err = new Error();
                // The parameter fault uses the ParametroNoValidoFormato code with HTTP 400.
                err.Code = (int)Codigo.ParametroNoValidoFormato;
                err.Message = "el parametro\u00A0(Cantidad) tiene un formato errado.";
                throw new WebFaultException<Error>(err, System.Net.HttpStatusCode.BadRequest);
            }
            int pagina;
            try
            {
                // As with cantidad, a value of p that is not an integer leaves pagina at 0.
                Int32.TryParse(p, out pagina);
            }
            catch
            {
                var err = new Error();
                err.Code = (int)Codigo.ParametroNoValidoFormato;
                err.Message = "el parametro\u00A0(Pagina) tiene un formato errado.";
                throw new WebFaultException<Error>(err, System.Net.HttpStatusCode.BadRequest);
            }
            try
            {
                // The page number is 1-based and becomes a 0-based offset. For example, cantidad
                // 10 and pagina 3 give Skip(20).Take(10), which are events 21 to 30.
                pagina--;
                EventoPaginado ep = new EventoPaginado();
                // One row is produced per event held in a city outside the United States and
                // Mexico, newest first, so paging counts events rather than city rows.
                var queryEventos = from ev in db.Eventos
                                   where db.EventoCiudads.Any(ec => ec.EventoID == ev.ID && ec.PaisID != (int)Paises.Estados_Unidos && ec.PaisID != (int)Paises.Mexico)
                                   orderby ev.ID descending
                                   select new Objetos.Evento()
                                   {
                                       // Each function's date is shifted into its own time zone,
                                       // and a null date falls back to the current UTC time.
                                       // Agotado is true when the available count is 0 or below.
                                       // CantidadMaximaTickets is the smaller of the maximum
                                       // entries and the available count, with nulls read as 0.
                                       // For example, a maximum of 8 with 3 available gives 3.
                                       // PrincipalElrodexID takes the first Elrodex row's
                                       // EventoPrincipalID, or 0 when there is none.
                                       Categoria = new Objetos.Categoria()
                                       {
                                           ID = ev.CategoriaID,
                                           Nombre = ev.Categoria.Nombre,
                                           NombreIngles = ev.Categoria.NombreIngles
                                       },
                                       Genero = new Objetos.Genero()
                                       {
                                           ID = ev.GeneroID,
                                           NombreIngles = ev.Genero.NombreIngles,
                                           Nombre = ev.Genero.Nombre
                                       },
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
                                       PrincipalElrodexID = ev.Elrodexs.Count > 0 ? ev.Elrodexs[0].EventoPrincipalID : 0,
                                       Funcion = db.FuncionPorEventoConAgotados((int?)ev.ID).Select(ev1 => new Objetos.Funcion()
                                       {
                                           EventoID = ev1.eventoid ?? 0,
                                           Extra = ev1.extra,
                                           Fecha = Comun.DateTimeWithZone(ev1.fecha ?? DateTime.UtcNow, TimeZoneInfo.FindSystemTimeZoneById(ev1.timezonenombre)),
                                           ID = ev1.funcionID ?? 0,
                                           ciudadID = ev1.ciudadID ?? 0,
                                           CiudadNombre = ev1.cidudadNombre,
                                           RecintoNombre = ev1.recintoNombre,
                                           RecintoID = ev1.recintoID ?? 0,
                                           DescripcionAbonadoEspanol = ev1.DescripcionAbonadoEspanol,
                                           DescripcionAbonadoIngles = ev1.DescripcionAbonadoIngles,
                                           Abonado = ev1.FuncionAbonada ?? false,
                                           configuration = new Objetos.Configuracion()
                                           {
                                               ISO = ev1.iso,
                                               mostrarDecimales = ev1.mostrardecimal ?? false
                                           },
                                           TimeZoneNombre = ev1.timezonenombre,
                                           direccion = new Objetos.Direccion()
                                           {
                                               calle1 = ev1.calle1,
                                               calle2 = ev1.calle2,
                                               ZipCode = ev1.zipcode
                                           },
                                           PaisNombreEspanol = ev1.PaisNombreEspanol,
                                           PaisNombreIngles = ev1.PaisNombreIngles,
                                           paisID = ev1.paisID ?? 0,
                                           Gratuito = ev1.Gratuito ?? false,
                                           Reservaciongratuito = ev1.ReservacionGratuito ?? false,
                                           googleMaps = ev1.googleMaps,
                                           CantidadDisponible = ev1.CantidadDisponible ?? 0,
                                           Agotado = (ev1.CantidadDisponible ?? 0) <= 0 ? true : false,
                                           CantidadMaximaTickets =
                                                    ((ev1.CantidadMaximaEntradas ?? 0) > (ev1.CantidadDisponible ?? 0) ?
                                                      (ev1.CantidadDisponible ?? 0) : (ev1.CantidadMaximaEntradas ?? 0))
                                       }).ToArray()
                                   };
                // Skip and Take run on the sorted events in the database.
                ep.Eventos = queryEventos.Skip(cantidad * pagina).Take(cantidad).ToList().
                    Distinct(new ComparadorEvento()).OrderByDescending(x => x.ID).ToArray();
                // The total counts distinct event IDs, the same events that Skip and Take page.
                var total = (from ev in db.Eventos
                             join ec in db.EventoCiudads on ev.ID equals ec.EventoID
                             where ec.PaisID != (int)Paises.Estados_Unidos && ec.PaisID != (int)Paises.Mexico select ev.ID).ToList().Distinct().Count();

                // The page count rounds up. With total 25 and cantidad 10, 2.5 has a fractional
                // part, so the count is 25/10 + 1 = 3. With total 20 the quotient is whole, so the
                // count is 2. A total of 0 gives 0 pages.
                ep.CantidadPaginas = (decimal.Parse(total.ToString()) / decimal.Parse(cantidad.ToString()) % decimal.One) == decimal.Zero ? total / cantidad :
                int.Parse(((total / cantidad) + 1).ToString());

                // The status is set explicitly on the success path before the page is returned.
                HttpContext.Current.Response.StatusCode = 200;
                return ep;
            }
            catch (Exception ex)
            {
                Error err = new Error();
                // Any failure in querying, counting or dividing is reported with the Excepcion
                // code and the exception's own message, sent as HTTP 204 NoContent.
                err.Code = (int)Codigo.Excepcion;
                err.Message = ex.Message;
                throw new WebFaultException<Error>(err, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                // Disposal runs whether the try block returns the page or throws the fault.
                db.Dispose();
            }

        }
    }
}
