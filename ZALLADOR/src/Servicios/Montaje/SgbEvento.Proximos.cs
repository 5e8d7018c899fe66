/*
 * Exposes two JSON GET endpoints on the partial SgbEvento service that read events through the
 * LINQ to SQL DatabaseDataContext and return them as Evento arrays. Each call creates its own
 * context and turns results into an array before the finally block disposes that context. Any
 * exception inside the query block becomes a WebFaultException carrying an Error with code 0 and
 * HTTP 204. The first endpoint lists upcoming events for a city, ordered by first showing. The
 * second lists active events that have future showings for a producer id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Net;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using System.Data.Linq;
using System.Data.OleDb;

using System.Web.Configuration;

using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;
using RestSharp;

using System.Data;

using Evento = ZALLADOR.Objetos.Evento;
using Categoria = ZALLADOR.Objetos.Categoria;
using Genero = ZALLADOR.Objetos.Genero;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbEvento
    {
        [WebGet(UriTemplate = "ObtenerProximos?Ciudad={cID}&cantidad={c}", ResponseFormat = WebMessageFormat.Json)]
        public Evento[] ObtenerProximosEventos(string cID, string c)
        {
            DateTime Fecha = Comun.ObtenerFechayHora(null);
            ZALLADOR.Model.DatabaseDataContext db = new ZALLADOR.Model.DatabaseDataContext();
           

            int IDCiudad, cnt;
            try
            {
                // int.TryParse does not throw on bad text; it leaves IDCiudad at 0, so a
                // non-numeric Ciudad reaches the query as 0.
                int.TryParse(cID, out IDCiudad);
            }
            catch
            {
                Error ex = new Error();
                ex.Code = 2002;
                ex.Message = "el parametro\u00a0(ID) tiene un formato errado.";
                throw new WebFaultException<Error>(ex, HttpStatusCode.BadRequest);
            }
            try
            {
                // Likewise a missing or non-numeric cantidad gives cnt 0, and Take(0) below then
                // returns an empty array.
                int.TryParse(c, out cnt);
            }
            catch
            {
                Error ex = new Error();
                ex.Code = 2002;
                ex.Message = "el parametro\u00a0(Cantidad) tiene un formato errado.";
                throw new WebFaultException<Error>(ex, HttpStatusCode.BadRequest);
            }

            try
            {
                // ToList runs the database call once, so the per-row lookup below works on the
                // rows in memory instead of querying again.
                var listEvento = (from ev in db.ObtenerProximosEventosPorCiudad(IDCiudad, 0) select ev).ToList();
                // Rows can repeat an event once per showing. For every row, the first showing is
                // found among all rows with the same eventoID, ordered by funcionFecha and
                // converted to that row's timezoneNombre. A missing funcionFecha is taken as the
                // current UTC time.
                var eventos = (from ev in listEvento
                               select new Evento()
                               {
                                   Nombre = ev.eventoNombre,
                                   ID = ev.eventoID.GetValueOrDefault(),
                                   Categoria = new Categoria
                                   {
                                       ID = ev.categoriaID.GetValueOrDefault(),
                                       NombreIngles = ev.categoriaNombreIngles,
                                       Nombre = ev.categoriaNombre,
                                   },
                                   Genero = new Genero
                                   {
                                       ID = ev.generoID.GetValueOrDefault(),
                                       Nombre = ev.generoNombre,
                                       NombreIngles = ev.generoNombreIngles
                                   },
                                   FechaPrimeraFuncion = (from fn in listEvento where fn.eventoID == ev.eventoID orderby fn.funcionFecha select Comun.DateTimeWithZone(fn.funcionFecha ?? DateTime.UtcNow, TimeZoneInfo.FindSystemTimeZoneById(fn.timezoneNombre))).FirstOrDefault()
                               }).ToList().OrderBy(x => x.FechaPrimeraFuncion);
                // Events are sorted by first showing before Distinct, which keeps the first of
                // each group of duplicates in that order. Take(cnt) then trims the list, and
                // ToArray forces all of it before finally disposes db.
                return eventos.Distinct(new ComparadorEvento()).Take(cnt).ToArray();
            }
            catch (Exception ex)
            {
                Error error5 = new Error();
                error5.Code = 0;
                error5.Message = ex.Message;
                // The message of the caught exception is passed to the caller inside the Error
                // body, sent with status 204 NoContent.
                throw new WebFaultException<Error>(error5, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }
        [WebGet(UriTemplate = "ObtenerEventoPorProductora?ProductoraID={pID}", ResponseFormat = WebMessageFormat.Json)]
        public Evento[] ObtenerEventoPorProductora(string pID)
        {
            DateTime Fecha = Comun.ObtenerFechayHora(null);
            
            DatabaseDataContext db = new DatabaseDataContext();
            
            try
            {
                // int.Parse throws on a null or non-numeric pID; the catch below reports that as
                // code 0 with HTTP 204.
                int ProductoraID = int.Parse(pID);

                // The join yields one row per matching showing, so an event with three future
                // showings appears three times. Only events and showings with StatusID 1 and a
                // showing date after the current UTC time are kept.
                var results = from ev in db.Eventos
                                          join fn in db.Funcions on ev.ID equals fn.EventoID
                                          where fn.ProductoraID == ProductoraID
                                          && ev.StatusID == 1
                                           && fn.StatusID == 1
                                          && fn.Fecha > DateTime.UtcNow
                                          select new Evento { ID = ev.ID, Nombre = ev.Nombre };

                // ToList brings the rows into memory before Distinct, so the custom
                // ComparadorEvento comparison runs in .NET rather than in the database query.
                return results.ToList().Distinct(new ComparadorEvento()).ToArray();
            }
            catch (Exception ex)
            {
                Error error5 = new Error();
                error5.Code = 0;
                error5.Message = ex.Message;
                throw new WebFaultException<Error>(error5, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }
    }
}
