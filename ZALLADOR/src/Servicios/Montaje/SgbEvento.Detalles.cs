/*
 * Serves a JSON GET endpoint that returns one event's details, looked up by numeric ID, as a
 * ZALLADOR.Objetos.Evento. The ID text is checked for presence and parsed, then cross-domain
 * headers are added to the current HTTP response before one LINQ to SQL query builds the result.
 * That result includes the censorship, category and genre, the talent list and a computed free
 * flag. Both input problems and query failures are reported by throwing a WebFaultException that
 * carries an Error with a message and a numeric code. A new data context is opened for each call
 * and disposed in the finally block, however the method exits.
 */
using ZALLADOR.Model;
using System;
using System.Linq;
using System.Net;
using System.Web;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbEvento
    {
        /// <summary>
        /// The UriTemplate binds the query-string value of ID to eID, so a request like
        /// Detalles?ID=15 passes the string "15". The returned object is serialized as JSON.
        /// </summary>
        [global::System.ServiceModel.Web.WebGet(UriTemplate = "Detalles?ID={eID}", ResponseFormat = global::System.ServiceModel.Web.WebMessageFormat.Json)]
        public global::ZALLADOR.Objetos.Evento Detalles(String eID)
        {
            // A missing ID or an empty ID= both end here, before any headers are set or the
            // database is touched.
            if (String.IsNullOrEmpty(eID))
            {
                ZALLADOR.Objetos.Error error = new Objetos.Error();
                error.Message = "Faltó definir el parametro\u00A0(ID).";
                error.Code = 2001;

                // The fault turns into an HTTP 400 response whose body is the Error object with
                // code 2001.
                throw new System.ServiceModel.Web.WebFaultException<ZALLADOR.Objetos.Error>(error, HttpStatusCode.BadRequest);
            }

            int eventoID = 0;

            try
            {
                // TryParse reports bad text through its return value and leaves eventoID at 0. For
                // example, "abc" gives 0, and the query then looks up ID 0.
                int.TryParse(eID, out eventoID);
            }
            catch
            {
                ZALLADOR.Objetos.Error error = new Objetos.Error();
                error.Message = "el parametro\u00A0(ID) tiene un formato errado.";
                error.Code = 2002;

                throw new System.ServiceModel.Web.WebFaultException<ZALLADOR.Objetos.Error>(error, HttpStatusCode.BadRequest);
            }

            // Control access for this method - cross domain
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");


            // Each call gets its own context, which the finally block disposes after the return
            // value or fault has been produced.
            DatabaseDataContext db = new DatabaseDataContext();
            // The time is taken once in UTC, so both Gratuito subqueries compare
            // FechaFinVentaCanales against the same instant.
            var now = DateTime.UtcNow;
            try
            {
                // FirstOrDefault gives null when no event has this ID, and that null is returned
                // as is. PrincipalElrodexID takes the first linked elrodex's main event,
                // or 0 when there is none.
                ZALLADOR.Objetos.Evento evento = (from ev in db.Eventos
                                                  where ev.ID == eventoID
                                                  select new ZALLADOR.Objetos.Evento
                                      {
                                          // Gratuito counts only functions sold through channels
                                          // whose channel sale end is still in the future. It is
                                          // true when there is at least one free function and no
                                          // paid one: 2 free and 2 paid gives false, 1 free and 0
                                          // paid gives true, and an event with no such functions
                                          // gives false.
                                          ID = ev.ID,
                                          Nombre = ev.Nombre,
                                          Subtitulo = ev.Subtitulo,
                                          CategoriaID = ev.CategoriaID,
                                          Censura = new Objetos.Censura
                                          {
                                              ID = ev.CensuraID,
                                              Nombre = ev.Censura.Nombre,
                                              NombreIngles = ev.Censura.NombreIngles
                                          },
                                          Descripcion = ev.Descripcion,
                                          DescripcionIngles = ev.DescripcionIngles,
                                          SubtituloIngles = ev.SubtituloIngles,
                                          Categoria = new Objetos.Categoria
                                          {
                                              Nombre = ev.Categoria.Nombre,
                                              NombreIngles = ev.Categoria.NombreIngles
                                          },
                                          Genero = new Objetos.Genero
                                          {
                                              Nombre = ev.Genero.Nombre,
                                              NombreIngles = ev.Genero.NombreIngles
                                          },
                                          NotaImportante = ev.NotaImportante,
                                          TwitterSearch = ev.TwitterSearch,
                                          VideoUrl = ev.VideoUrl,
                                          Rating = ev.Rating,
                                          PrincipalElrodex = ev.PrincipalElrodex,
                                          EsElroDex = ev.esElroDex,
                                          PrincipalElrodexID = ev.Elrodexs.Count > 0 ? ev.Elrodexs[0].EventoPrincipalID : 0,
                                          Talento = (from avt in db.EventoTalentos
                                                     join t in db.Talentos on avt.TalentoID equals t.ID
                                                     where avt.EventoID == ev.ID
                                                     select new ZALLADOR.Objetos.Talento
                                                     {
                                                         // Talents come from the EventoTalentos link table
                                                         // joined to Talentos. An event with no linked
                                                         // talents gets an empty array, not null.
                                                         ID = t.ID,
                                                         Nombre = t.Nombre
                                                     }).ToArray(),
                                          Year = ev.Ano,
                                          Gratuito = (from f in db.Funcions
                                                      where f.EventoID == ev.ID && f.Gratuito && f.FechaFinVentaCanales > now && f.VentaPorCanales
                                                      select f.ID).ToList().Count() > 0 && (from f in db.Funcions
                                                                                        where f.EventoID == ev.ID && !f.Gratuito && f.FechaFinVentaCanales > now && f.VentaPorCanales
                                                                                        select f.ID).ToList().Count() == 0
                                      }).FirstOrDefault();
                // This can be null when no event matches, including the ID 0 case.
                return evento;
            }
            catch (Exception ex)
            {
                // Any exception raised while the query runs, including from navigation properties
                // such as Censura or Categoria, is wrapped here. Only its message is kept, under
                // code 0.
                ZALLADOR.Objetos.Error error = new Objetos.Error();
                error.Message = ex.Message;
                error.Code = 0;
                // The fault is sent with status 204 NoContent, not an error status.
                throw new System.ServiceModel.Web.WebFaultException<ZALLADOR.Objetos.Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                // This also runs when the method returns normally, so evento must be fully
                // materialized before it is returned, which FirstOrDefault and ToArray ensure.
                db.Dispose();
            }
        }
    }
}
