/*
 * Serves a JSON GET endpoint that looks up one event by its numeric ID and returns it as an Evento
 * object, or null when no row matches. The ID text is parsed, then a single query projects the
 * event row together with its category, genre, talent list and a computed free-admission flag. Any
 * failure during parsing or querying is turned into a web fault that carries the exception
 * message. The data context is created per call and disposed in the finally block after the result
 * has been materialized.
 */
using System;
using System.Linq;
using System.ServiceModel;
using ZALLADOR.Objetos;

using System.Net;

using ZALLADOR.Model;
using System.Net.Mail;
using System.ServiceModel.Activation;
using System.Security.Policy;
using System.Security.Cryptography;
using Newtonsoft.Json;
using System.ServiceModel.Description;
using ZALLADOR.IntegracionMapasTM;
using System.ServiceModel.Web;
using Newtonsoft.Json.Linq;
using static Newtonsoft.Json.JsonConvert;
using System.Security.Principal;
using Categoria = ZALLADOR.Objetos.Categoria;
using Evento = ZALLADOR.Objetos.Evento;
using Genero = ZALLADOR.Objetos.Genero;
using Talento = ZALLADOR.Objetos.Talento;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbEvento
    {
        /// <summary>
        /// The route binds the query-string value ID to the eID parameter as raw text, so parsing
        /// happens inside the method.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerEvento?ID={eID}", ResponseFormat = WebMessageFormat.Json)]
        public Evento ObtenerEvento(string eID)
        {
            // The timestamp is taken once so both Gratuito subqueries compare against the same
            // instant.
            DateTime now = Comun.ObtenerFechayHora();
            DatabaseDataContext db = new DatabaseDataContext();

            try
            {
                // A null eID, non-numeric text or a value outside the int range throws here and is
                // reported through the catch block below.
                int _eventoid = int.Parse(eID.Trim());

                var _evento = (from ev in db.Eventos
                               where ev.ID == _eventoid
                               select new Evento()
                               {
                                   // SingleOrDefault yields null for no match but throws if more
                                   // than one row shares the ID.
                                   Categoria = new Categoria() { Nombre = ev.Categoria.Nombre, NombreIngles = ev.Categoria.NombreIngles },
                                   Genero = new Genero() { Nombre = ev.Genero.Nombre, NombreIngles = ev.Genero.NombreIngles },
                                   ID = ev.ID,
                                   Nombre = ev.Nombre,
                                   Status = ev.Status.Descripcion,
                                   StatusID = ev.StatusID,
                                   Subtitulo = ev.Subtitulo,
                                   SubtituloIngles = ev.SubtituloIngles,
                                   DescripcionIngles = ev.DescripcionIngles,
                                   Descripcion = ev.Descripcion,
                                   CategoriaID = ev.CategoriaID,
                                   CensuraID = ev.CensuraID,
                                   GeneroID = ev.GeneroID,
                                   VideoUrl = ev.VideoUrl,
                                   VentaPorTaquilla = ev.VentaPorTaquilla,
                                   VentaPorCanales = ev.VentaPorCanales,
                                   PrincipalElrodex = ev.PrincipalElrodex,
                                   EsElroDex = ev.esElroDex,
                                   PrincipalElrodexID = (ev.Elrodexs.Count > 0) ? ev.Elrodexs[0].EventoPrincipalID : 0,
                                   Talento = (from avt in db.EventoTalentos
                                              join t in db.Talentos on avt.TalentoID equals t.ID
                                              where avt.EventoID == ev.ID
                                              select new Talento()
                                              {
                                                  // Talents come from the EventoTalentos link table
                                                  // joined to Talentos, so an event with no links gets
                                                  // an empty array.
                                                  ID = t.ID,
                                                  Nombre = t.Nombre
                                              }).ToArray(),
                                   Gratuito = (from f in db.Funcions
                                               where
                                               f.EventoID == ev.ID &&
                                               f.Gratuito &&
                                               f.FechaFinVentaCanales > now &&
                                               f.VentaPorCanales
                                               select f.ID).ToList().Count() > 0 && (from f in db.Funcions
                                                                                 where
                                                                                 f.EventoID == ev.ID &&
                                                                                 !f.Gratuito &&
                                                                                 f.FechaFinVentaCanales > now &&
                                                                                 f.VentaPorCanales
                                                                                 select f.ID).ToList().Count() == 0,
                                   URL = ev.URL
                               })
                                        .SingleOrDefault();
                // Null here means no event has the given ID, and no fault is raised in that case.
                return _evento;
            }
            catch (Exception ex)
            {
                // Every exception maps to the same fault with Code 0, so callers can tell failures
                // apart only by the message text.
                Error _Error = new Error();
                _Error.Code = 0;
                _Error.Message = ex.Message;
                throw new WebFaultException<Error>(_Error, HttpStatusCode.NoContent);
            }
            finally
            {
                // Disposal runs on both the success and fault paths, and SingleOrDefault and
                // ToArray have already run the queries by this point.
                db.Dispose();
            }
        }
    }
}
