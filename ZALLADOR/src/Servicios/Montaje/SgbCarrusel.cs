/*
 * Exposes carousel entries as a JSON web service: reading them by display slot, by ID, by event,
 * by country or for the public portal, and adding and updating them. Every read method first
 * validates its query-string text, then parses it into numbers, booleans or dates, then queries
 * the database context. Dates cross the boundary through the TimeZones table: incoming dates pass
 * through M.Comun.DateTimeWithOutZone and outgoing ones through DateTimeWithZone, both with the
 * system zone named by the row matching the caller's TimeZone ID. Failures surface as
 * WebFaultException carrying a C.Error: code 2001 for a missing parameter, 2002 for a bad format,
 * and 0 with the exception text for anything thrown while querying or saving. Updates record each
 * changed field as a C.HistorialDeCambio and pass the batch to the shared DemonioHandler only
 * after the save succeeds.
 */
using System;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web;
using System.Collections.Specialized;
using Newtonsoft.Json;
using C = ZALLADOR.Objetos;
using M = ZALLADOR.Model;
using System.Collections.Generic;
using System.ServiceModel.Activation;
using Microsoft.WindowsAzure.Storage.Blob;

namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// PerCall gives each request a new instance, so no request state outlives a call; ASP.NET
    /// compatibility is allowed, which ObtenerPortalWeb relies on when it reads HttpContext.Current
    /// to locate its JSON file.
    /// </summary>
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbCarrusel
    {

        /// <summary>
        /// Obtained through GetInstance each time an instance is built, which under PerCall means
        /// once per request; only Actualizar uses it, to hand over the change history after a
        /// successful save.
        /// </summary>
        private M.DemonioHandler manejador = M.DemonioHandler.GetInstance();


        /// <summary>
        /// Returns the carousels for one display slot (principal flag, position and city) whose
        /// active period overlaps the requested range. The range is read in the caller's zone, and
        /// the returned dates are converted back into that zone.
        /// </summary>
        [WebGet(ResponseFormat = WebMessageFormat.Json, UriTemplate = "Obtener?Principal={principal}&Posicion={posicion}&Inicio={fInicio}&Fin={fFin}&TimeZone={time}&Ciudad={cID}")]
        public C.Carrusel[] Obtener(string principal, string posicion, string fInicio, string fFin,string time, string cID)
        {
            // Only these four are checked for presence; TimeZone and Ciudad may be absent, but a
            // missing or unknown TimeZone makes the zone lookup below throw before anything is
            // parsed.
            if (string.IsNullOrEmpty(principal))
            {
                var error = new C.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(principal).";

                throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            if (string.IsNullOrEmpty(posicion))
            {
                var error = new C.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(posicion).";

                throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            if (string.IsNullOrEmpty(fInicio))
            {
                var error = new C.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(fInicio).";

                throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            if (string.IsNullOrEmpty(fFin))
            {
                var error = new C.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(fFin).";

                throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }



            var db = new M.DatabaseDataContext();
            bool esPrincipal = false;
            int posicionCarrusel = 0;
             int CiudadID = 0;

            // These start at the current UTC time, but a failed DateTime.TryParse overwrites them
            // with DateTime.MinValue, so an unreadable date leaves no current-time fallback.
            DateTime inicio = DateTime.UtcNow, fin = DateTime.UtcNow;


            // First throws when no TimeZones row has this ID; the call sits outside every try
            // block, so the caller gets that exception rather than a C.Error fault.
            var tz = (from timeZ in db.TimeZones where timeZ.ID == time select timeZ.Nombre).First();

            try
            {
                // int.TryParse does not throw on bad text; it sets CiudadID to 0, so an unreadable
                // or absent city filters for carousels whose CiudadID equals 0.
                int.TryParse(cID, out CiudadID);
            }
            catch
            {
                var error = new C.Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(Ciudad) tiene un formato errado.";
                throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            try
            {
                // Any text other than "true" or "false" in any letter case leaves esPrincipal
                // false, so a typo selects the non-principal carousels instead of raising an
                // error.
                bool.TryParse(principal, out esPrincipal);
            }
            catch
            {
                var error = new C.Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(principal) tiene un formato errado.";
                throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            try
            {
                int.TryParse(posicion, out posicionCarrusel);
            }
            catch
            {
                var error = new C.Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(principal) tiene un formato errado.";
                throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            try
            {
                // The catch here is reached when FindSystemTimeZoneById cannot find the stored
                // zone name or the conversion throws, and that failure is reported as a fInicio
                // format error.
                DateTime.TryParse(fInicio, out inicio);
                inicio = M.Comun.DateTimeWithOutZone(inicio, TimeZoneInfo.FindSystemTimeZoneById(tz)); 
            }
            catch
            {
                var error = new C.Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(fInicio) tiene un formato errado.";
                throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            try
            {
                DateTime.TryParse(fFin, out fin);
                fin = M.Comun.DateTimeWithOutZone(fin, TimeZoneInfo.FindSystemTimeZoneById(tz)); 
            }
            catch
            {
                var error = new C.Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(fFin) tiene un formato errado.";
                throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            C.Carrusel[] carruseles;
            

            try
            {
                // Selects periods that overlap [inicio, fin] with both ends inclusive: a carousel
                // stored from day 1 to day 10 matches a request for days 10 to 15, because 1 <= 15
                // and 10 >= 10. A carousel ending on day 9 does not match.
                carruseles = (from c in db.Carrusels
                              where (c.FechaInicio <= fin && c.FechaFin >= inicio)
                              && c.Principal == esPrincipal
                              && c.Posicion == posicionCarrusel 
                              && c.CiudadID == CiudadID
                              select new C.Carrusel
                              {
                                  Categoria = c.Categoria,
                                  EventoID = c.EventoID,
                                  EventoNombre = c.Evento.Nombre,
                                  FechaFin = M.Comun.DateTimeWithZone(c.FechaFin, TimeZoneInfo.FindSystemTimeZoneById(tz)),
                                  FechaInicio = M.Comun.DateTimeWithZone(c.FechaInicio, TimeZoneInfo.FindSystemTimeZoneById(tz)),
                                  ID = c.ID,
                                  StatusID = c.StatusID,
                                  Posicion = c.Posicion,
                                  principal = c.Principal
                              }).ToArray();
            }
            catch (Exception e)
            {
                // Any query failure becomes HTTP 204 with the exception message in the body.
                var error = new C.Error();
                error.Code = 0;
                error.Message = e.Message;
                throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            return carruseles;
        }


        /// <summary>
        /// Inserts one carousel from the JSON posted in the form field "Carrusel" and returns the
        /// posted object with its new database ID filled in.
        /// </summary>
        [WebInvoke(ResponseFormat = WebMessageFormat.Json, UriTemplate = "Agregar", Method = "POST")]
        public C.Carrusel Agregar(NameValueCollection nvc)
        {
            // A null or key-less collection yields an empty string; a collection that has keys but
            // no "Carrusel" entry yields null from the indexer.
            string json = (nvc != null && nvc.HasKeys()) ? nvc["Carrusel"] : string.Empty;

            var InsCarrusel = JsonConvert.DeserializeObject<C.Carrusel>(json);
            if (string.IsNullOrEmpty(json))
            {
                var error = new C.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(Carrusel).";

                throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
           

            // This context is disposed in the finally block, after either the save or the fault.
            var db = new M.DatabaseDataContext();
            var fecha = M.Comun.ObtenerFechayHora();
             try
            {
                // The zone comes from the payload's TimeZoneID, so the posted FechaInicio and
                // FechaFin are read as times in that zone before they are stored.
                var tz = (from timeZ in db.TimeZones where timeZ.ID == InsCarrusel.TimeZoneID select timeZ.Nombre).First();

                // TimeZoneID is saved with the row, and ObtenerPorID returns it so a client can
                // reuse it.
                var carrusel = new M.Carrusel()
                {
                    Principal = InsCarrusel.principal,
                    FechaFin = M.Comun.DateTimeWithOutZone( InsCarrusel.FechaFin, TimeZoneInfo.FindSystemTimeZoneById(tz)),
                    FechaInicio = M.Comun.DateTimeWithOutZone(InsCarrusel.FechaInicio, TimeZoneInfo.FindSystemTimeZoneById(tz)),
                    EventoID = InsCarrusel.EventoID,
                    Categoria = InsCarrusel.Categoria,
                    Posicion = InsCarrusel.Posicion,
                    StatusID = InsCarrusel.StatusID,
                    TimeZoneID = InsCarrusel.TimeZoneID,
                    CiudadID = InsCarrusel.CiudadID <= 0 ? null : (int?)InsCarrusel.CiudadID,
                    Url = InsCarrusel.Url
                };

                // PaisID is set only for positive values; for zero or negative values the entity's
                // default is kept.
                if (InsCarrusel.PaisID > 0)
                    carrusel.PaisID = InsCarrusel.PaisID;

                // SubmitChanges writes the new row, and after it returns the entity holds the ID
                // the database generated, which is then copied back onto the response object.
                db.Carrusels.InsertOnSubmit(carrusel);
                db.SubmitChanges();
                InsCarrusel.ID = carrusel.ID;

            }
            catch (Exception e)
            {
                // Failures include an unknown TimeZoneID (First throws), a zone name that cannot
                // be resolved, and any database error; all are reported as HTTP 204 with the
                // message.
                var error = new C.Error();
                error.Code = 0;
                error.Message = e.Message;
                throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally { db.Dispose(); }






            // The returned dates are the ones the caller sent, not the converted values that were
            // stored.
            return InsCarrusel;
        }


        /// <summary>
        /// Returns one carousel by ID with its dates in the requested zone, or null when no row has
        /// that ID.
        /// </summary>
        [WebGet(ResponseFormat = WebMessageFormat.Json, UriTemplate = "ObtenerPorID?ID={id}&TimeZone={time}")]
        public C.Carrusel ObtenerPorID(string id,string time)
        {
            int CarruselID;
            if (string.IsNullOrEmpty(id))
            {
                var error = new C.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(ID).";

                throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            

            var db = new M.DatabaseDataContext();


            try
            {
                // An unreadable ID becomes 0 instead of an error, so the lookup then searches for
                // ID 0.
                int.TryParse(id, out CarruselID);
                    
            }
            catch
            {
                var error = new C.Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(principal) tiene un formato errado.";
                throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            C.Carrusel carrusel;
             try
            {


                 // Here the zone lookup sits inside the try block, so an unknown TimeZone ID is
                 // reported as a 204 fault rather than thrown unhandled.
                 var tz = (from c in db.TimeZones where c.ID == time select c.Nombre).First();

                 // A null CiudadID is returned as 0, and Agregar stores 0 or less as null, so 0
                 // means "no city" in both directions.
                 carrusel = (from c in db.Carrusels
                                   where c.ID == CarruselID
                                   select new C.Carrusel
                                   {
                                       Categoria = c.Categoria,
                                       EventoID = c.EventoID,
                                       FechaFin = M.Comun.DateTimeWithZone(c.FechaFin, TimeZoneInfo.FindSystemTimeZoneById(tz)),
                                       FechaInicio = M.Comun.DateTimeWithZone(c.FechaInicio, TimeZoneInfo.FindSystemTimeZoneById(tz)),
                                       ID = c.ID,
                                       Posicion = c.Posicion,
                                       principal = c.Principal,
                                       TimeZoneID = c.TimeZoneID,
                                       CiudadID = c.CiudadID ?? 0,
                                       PaisID = c.PaisID,
                                       Url = c.Url
                                   }).FirstOrDefault();
             }
             catch (Exception e)
             {
                 var error = new C.Error();
                 error.Code = 0;
                 error.Message = e.Message;
                 throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.NoContent);
             }
             return carrusel;
        }



        /// <summary>
        /// Lists the carousels of one event, narrowed to a city when CiudadID parses to a non-zero
        /// number.
        /// </summary>
        [WebGet(ResponseFormat = WebMessageFormat.Json, UriTemplate = "ObtenerPorEventoID?ID={id}&TimeZone={time}&CiudadID={cid}")]
        public C.Carrusel[] ObtenerPorEventoID(string id, string time,string cid)
        {
            int eventoID;
            int ciudadID;
            if (string.IsNullOrEmpty(id))
            {
                var error = new C.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(ID).";

                throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }


            var db = new M.DatabaseDataContext();

            try
            {
                // A missing or unreadable CiudadID parses to 0, which selects the branch below
                // that ignores the city.
                int.TryParse(cid, out ciudadID);
            }
            catch
            {
                var error = new C.Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(CiudadID) tiene un formato errado.";
                throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            try
            {
                int.TryParse(id, out eventoID);

            }
            catch
            {
                var error = new C.Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(principal) tiene un formato errado.";
                throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            C.Carrusel[] carruseles;
            try
            {


                var tz = (from t in db.TimeZones where t.ID == time select t.Nombre).First();
                // With a city of 0 every carousel of the event is returned; otherwise only rows
                // whose CiudadID matches, so rows with a null city are left out of that branch.
                if (ciudadID == 0)
                {
                        carruseles = (from c in db.Carrusels
                                      where c.EventoID == eventoID
                                      select new C.Carrusel
                                      {
                                          Categoria = c.Categoria,
                                          EventoID = c.EventoID,
                                          FechaFin = M.Comun.DateTimeWithZone(c.FechaFin, TimeZoneInfo.FindSystemTimeZoneById(tz)),
                                          FechaInicio = M.Comun.DateTimeWithZone(c.FechaInicio, TimeZoneInfo.FindSystemTimeZoneById(tz)),
                                          ID = c.ID,
                                          Posicion = c.Posicion,
                                          principal = c.Principal,
                                          StatusID = c.StatusID,
                                          CiudadID = c.CiudadID ?? 0
                                      }).ToArray();
                }
                else
                {
                    carruseles = (from c in db.Carrusels
                                  where c.EventoID == eventoID && c.CiudadID == ciudadID
                                  select new C.Carrusel
                                  {
                                      Categoria = c.Categoria,
                                      EventoID = c.EventoID,
                                      FechaFin = M.Comun.DateTimeWithZone(c.FechaFin, TimeZoneInfo.FindSystemTimeZoneById(tz)),
                                      FechaInicio = M.Comun.DateTimeWithZone(c.FechaInicio, TimeZoneInfo.FindSystemTimeZoneById(tz)),
                                      ID = c.ID,
                                      Posicion = c.Posicion,
                                      principal = c.Principal,
                                      StatusID = c.StatusID,
                                      CiudadID = c.CiudadID ?? 0
                                  }).ToArray();
                
                }
            }
            catch (Exception e)
            {
                var error = new C.Error();
                error.Code = 0;
                error.Message = e.Message;
                throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            return carruseles;
        }


        /// <summary>
        /// Lists carousels by country, or every carousel when the ID parses to 0.
        /// </summary>
        [WebGet(ResponseFormat = WebMessageFormat.Json, UriTemplate = "ObtenerPorPaisID?ID={id}&TimeZone={time}")]
        public C.Carrusel[] ObtenerPorPaisID(string id, string time)
        {
            int paisID;
            if (string.IsNullOrEmpty(id))
            {
                var error = new C.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(ID).";

                throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }


            var db = new M.DatabaseDataContext();

            try
            {
                // An unreadable ID becomes 0 and therefore returns the whole table, not an error.
                int.TryParse(id, out paisID);

            }
            catch
            {
                var error = new C.Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(principal) tiene un formato errado.";
                throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            C.Carrusel[] carruseles;
            try
            {


                var tz = (from t in db.TimeZones where t.ID == time select t.Nombre).First();
                // This branch returns all rows with no country filter, and it does not fill Url.
                if (paisID == 0)
                {
                    carruseles = (from c in db.Carrusels
                                  select new C.Carrusel
                                  {
                                      Categoria = c.Categoria,
                                      EventoID = c.EventoID,
                                      FechaFin = M.Comun.DateTimeWithZone(c.FechaFin, TimeZoneInfo.FindSystemTimeZoneById(tz)),
                                      FechaInicio = M.Comun.DateTimeWithZone(c.FechaInicio, TimeZoneInfo.FindSystemTimeZoneById(tz)),
                                      ID = c.ID,
                                      Posicion = c.Posicion,
                                      principal = c.Principal,
                                      StatusID = c.StatusID,
                                      CiudadID = c.CiudadID ?? 0,
                                      PaisID=c.PaisID
                                  }).ToArray();
                }
                else
                {
                    // Rows whose PaisID does not match, including rows with no country, are
                    // excluded here.
                    carruseles = (from c in db.Carrusels
                                  where c.PaisID == paisID
                                  select new C.Carrusel
                                  {
                                      Categoria = c.Categoria,
                                      EventoID = c.EventoID,
                                      FechaFin = M.Comun.DateTimeWithZone(c.FechaFin, TimeZoneInfo.FindSystemTimeZoneById(tz)),
                                      FechaInicio = M.Comun.DateTimeWithZone(c.FechaInicio, TimeZoneInfo.FindSystemTimeZoneById(tz)),
                                      ID = c.ID,
                                      Posicion = c.Posicion,
                                      principal = c.Principal,
                                      StatusID = c.StatusID,
                                      CiudadID = c.CiudadID ?? 0,
                                      PaisID = c.PaisID,
                                      Url = c.Url
                                  }).ToArray();

                }
            }
            catch (Exception e)
            {
                var error = new C.Error();
                error.Code = 0;
                error.Message = e.Message;
                throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            return carruseles;
        }


        /// <summary>
        /// Updates an existing carousel from the posted "Carrusel" JSON, logging one history entry
        /// per changed field, and returns the posted object, or null when no row has its ID.
        /// </summary>
        [WebInvoke(ResponseFormat = WebMessageFormat.Json, UriTemplate = "Actualizar", Method = "POST")]
        public C.Carrusel Actualizar(NameValueCollection nvc)
        {
            string json = (nvc != null && nvc.HasKeys()) ? nvc["Carrusel"] : string.Empty;

            var InsCarrusel = JsonConvert.DeserializeObject<C.Carrusel>(json);
            if (string.IsNullOrEmpty(json))
            {
                var error = new C.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(Carrusel).";

                throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            // actualizado controls whether anything is saved at all: an update that changes
            // nothing neither calls SubmitChanges nor logs history.
            bool actualizado = false;
            var cambios = new List<C.HistorialDeCambio>();

            var db = new M.DatabaseDataContext();
            var fecha = M.Comun.ObtenerFechayHora();
            try
            {
                // Dates in the payload are read in the zone of its own TimeZoneID; the stored
                // TimeZoneID is not changed by this method.
                var tz = (from t in db.TimeZones where t.ID == InsCarrusel.TimeZoneID select t.Nombre).First();

                // Only principal, Url, FechaFin, FechaInicio, EventoID, Categoria, Posicion and
                // StatusID are compared and written; the other payload fields, such as CiudadID
                // and PaisID, are ignored.
                var carrusel = (from car in db.Carrusels where car.ID == InsCarrusel.ID select car).FirstOrDefault();

                if (carrusel != null)
                {
                    // Each history entry stores the old and new value as text, marks it with
                    // status 19, table "Carrusel" and the payload's UsuarioID, and shares one
                    // timestamp taken before the changes.
                    if (carrusel.Principal != InsCarrusel.principal)
                    {
                        actualizado = true;
                        var cambio = new C.HistorialDeCambio()
                        {
                            DatoNuevo = InsCarrusel.principal.ToString(),
                            Campo = "principal",
                            DatoAnterior = carrusel.Principal.ToString(),
                            Fecha = fecha,
                            StatusID = 19,
                            Tabla = "Carrusel",
                            TablaRegistrioID = InsCarrusel.ID,
                            UsuarioID = InsCarrusel.UsuarioID
                        };
                        cambios.Add(cambio);
                        carrusel.Principal = InsCarrusel.principal;

                    }
                    // Null values are logged as empty strings, so a change from null to "" is
                    // detected and saved but logged as "" to "".
                    if (carrusel.Url != InsCarrusel.Url)
                    {
                        actualizado = true;
                        var cambio = new C.HistorialDeCambio()
                        {
                            DatoNuevo = InsCarrusel.Url ?? string.Empty,
                            Campo = "url",
                            DatoAnterior = carrusel.Url ?? string.Empty,
                            Fecha = fecha,
                            StatusID = 19,
                            Tabla = "Carrusel",
                            TablaRegistrioID = InsCarrusel.ID,
                            UsuarioID = InsCarrusel.UsuarioID
                        };
                        cambios.Add(cambio);
                        carrusel.Url = InsCarrusel.Url;

                    }

                    // The incoming date is converted before it is compared, so a payload whose
                    // dates match the stored values after conversion records no change.
                    var nuevaFechaFin = M.Comun.DateTimeWithOutZone(InsCarrusel.FechaFin, TimeZoneInfo.FindSystemTimeZoneById(tz));
                    if (carrusel.FechaFin != nuevaFechaFin)
                    {
                        actualizado = true;
                        var cambio = new C.HistorialDeCambio()
                        {
                            DatoNuevo = nuevaFechaFin.ToString(),
                            Campo = "FechaFin",
                            DatoAnterior = carrusel.FechaFin.ToString(),
                            Fecha = fecha,
                            StatusID = 19,
                            Tabla = "Carrusel",
                            TablaRegistrioID = InsCarrusel.ID,
                            UsuarioID = InsCarrusel.UsuarioID
                        };
                        cambios.Add(cambio);
                        carrusel.FechaFin = nuevaFechaFin;


                    }

                    var nuevaFechaIni = M.Comun.DateTimeWithOutZone(InsCarrusel.FechaInicio, TimeZoneInfo.FindSystemTimeZoneById(tz));

                    if (carrusel.FechaInicio != nuevaFechaIni)
                    {
                        actualizado = true;
                        var cambio = new C.HistorialDeCambio()
                        {
                            DatoNuevo = nuevaFechaIni.ToString(),
                            Campo = "FechaInicio",
                            DatoAnterior = carrusel.FechaInicio.ToString(),
                            Fecha = fecha,
                            StatusID = 19,
                            Tabla = "Carrusel",
                            TablaRegistrioID = InsCarrusel.ID,
                            UsuarioID = InsCarrusel.UsuarioID
                        };
                        cambios.Add(cambio);
                        carrusel.FechaInicio = nuevaFechaIni;


                    }

                    if (carrusel.EventoID != InsCarrusel.EventoID)
                    {
                        actualizado = true;
                        var cambio = new C.HistorialDeCambio()
                        {
                            DatoNuevo = InsCarrusel.EventoID.ToString(),
                            Campo = "EventoID",
                            DatoAnterior = carrusel.EventoID.ToString(),
                            Fecha = fecha,
                            StatusID = 19,
                            Tabla = "Carrusel",
                            TablaRegistrioID = InsCarrusel.ID,
                            UsuarioID = InsCarrusel.UsuarioID
                        };
                        cambios.Add(cambio);
                        carrusel.EventoID = InsCarrusel.EventoID;


                    }

                    if (carrusel.Categoria != InsCarrusel.Categoria)
                    {
                        actualizado = true;
                        var cambio = new C.HistorialDeCambio()
                        {
                            DatoNuevo = InsCarrusel.Categoria.ToString(),
                            Campo = "Categoria",
                            DatoAnterior = carrusel.Categoria.ToString(),
                            Fecha = fecha,
                            StatusID = 19,
                            Tabla = "Carrusel",
                            TablaRegistrioID = InsCarrusel.ID,
                            UsuarioID = InsCarrusel.UsuarioID
                        };
                        cambios.Add(cambio);
                        carrusel.Categoria = InsCarrusel.Categoria;

                    }
                    if (carrusel.Posicion != InsCarrusel.Posicion)
                    {
                        actualizado = true;
                        var cambio = new C.HistorialDeCambio()
                        {
                            DatoNuevo = InsCarrusel.Posicion.ToString(),
                            Campo = "Posicion",
                            DatoAnterior = carrusel.Posicion.ToString(),
                            Fecha = fecha,
                            StatusID = 19,
                            Tabla = "Carrusel",
                            TablaRegistrioID = InsCarrusel.ID,
                            UsuarioID = InsCarrusel.UsuarioID
                        };
                        cambios.Add(cambio);
                        carrusel.Posicion = InsCarrusel.Posicion;

                    }
                    // StatusID inside the history entry is the fixed 19 tag, while the carousel's
                    // own StatusID is the value being compared and changed here.
                    if (carrusel.StatusID != InsCarrusel.StatusID)
                    {
                        actualizado = true;
                        var cambio = new C.HistorialDeCambio()
                        {
                            DatoNuevo = InsCarrusel.StatusID.ToString(),
                            Campo = "StatusID",
                            DatoAnterior = carrusel.StatusID.ToString(),
                            Fecha = fecha,
                            StatusID = 19,
                            Tabla = "Carrusel",
                            TablaRegistrioID = InsCarrusel.ID,
                            UsuarioID = InsCarrusel.UsuarioID
                        };
                        cambios.Add(cambio);
                        carrusel.StatusID = InsCarrusel.StatusID;

                    }

                    // History is sent only after SubmitChanges succeeds; if the save throws, the
                    // catch runs and no history is logged.
                    if (actualizado)
                    {
                        db.SubmitChanges();
                        manejador.HistoriaDeCambios(cambios.ToArray());
                    }

                    // The posted object is returned as sent, including dates in the caller's zone.
                    return InsCarrusel;
                }
                else
                    return null;
            }
            catch (Exception e)
            {
                // An unknown TimeZoneID, an unresolvable zone name or a database error all arrive
                // here, and the context is still disposed by the finally block.
                var error = new C.Error();
                error.Code = 0;
                error.Message = e.Message;
                throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally { db.Dispose(); }
        }


        /// <summary>
        /// Returns the public portal's live carousels for one city, limited to Cantidad items. It
        /// reads from the cached CarruselINT.json when that file has content and falls back to the
        /// database otherwise. UriTemplate maps categoriaID to cId, Cantidad to can and CiudadID to
        /// ciuID by name.
        /// </summary>
        [WebGet(ResponseFormat = WebMessageFormat.Json, UriTemplate = "ObtenerPortalWeb?categoriaID={cId}&Cantidad={Can}&CiudadID={ciuID}")]
        public C.Carrusel[] ObtenerPortalWeb( string ciuID, string can, string cId = "0")
        {
            
            int Ciudad;
            // cId defaults to "0" in the signature, but a template variable missing from the query
            // string still arrives empty, so this check rejects it.
            if (string.IsNullOrEmpty(cId))
            {
                var error = new C.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(ID).";

                throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrEmpty(can))
            {
                var error = new C.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(Cantidad).";

                throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            var db = new M.DatabaseDataContext();
            int CategoriaID;
            try
            {
                // An unreadable category becomes 0, which selects the principal-carousel query
                // rather than a category query.
                int.TryParse(cId, out CategoriaID);

            }
            catch
            {
                var error = new C.Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(ID) tiene un formato errado.";
                throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            try
            {
                int.TryParse(ciuID, out Ciudad);

            }
            catch
            {
                var error = new C.Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(ID) tiene un formato errado.";
                throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
           

            int co;
            try
            {
                // co is the number of items returned; an unreadable Cantidad gives 0, and Take
                // with 0 or a negative count yields an empty array.
                int.TryParse(can, out co);

            }
            catch
            {
                var error = new C.Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(Cantidad) tiene un formato errado.";
                throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            C.Carrusel[] carruseles;
            try
            {
                // MapPath resolves the Json folder under the application root through
                // HttpContext.Current, which is only set when ASP.NET compatibility is active; any
                // failure here falls into the catch below.
                string filePath = HttpContext.Current.Server.MapPath(@"~/Json/");
                string fileName = "CarruselINT.json";
                var json = M.Comun.ObtenerArchivoJson(filePath, fileName);
                // An empty or missing file content sends the request to the database branch. A
                // file with content is used as-is, even if it holds no carousels for this city.
                if (!string.IsNullOrEmpty(json))
                {
                    var Carruseles = JsonConvert.DeserializeObject<List<C.Carrusel>>(json);
                    // Category 0 means the principal slot: rows flagged principal are kept. A
                    // non-zero category keeps rows with the Categoria flag set and a matching
                    // CategoriaID.
                    if (CategoriaID == 0)
                    {
                        // "Live" means FechaInicio <= now <= FechaFin with the cached dates
                        // compared directly to UTC now. The carousel must also be Activo and its
                        // event Evento_Activo, using the EventoStatusID stored in the cached
                        // entries.
                        carruseles = ((from c in Carruseles
                                       where c.FechaInicio <= DateTime.UtcNow
                                       && c.FechaFin >= DateTime.UtcNow && c.CiudadID == Ciudad && c.EventoStatusID == (int)M.Status.Evento_Activo  && c.StatusID == (int)M.Status.Activo && c.principal
                                       select new C.Carrusel
                                       {
                                           Categoria = c.Categoria,
                                           EventoID = c.EventoID,
                                           ID = c.ID,
                                           Posicion = c.Posicion,
                                           principal = c.principal,
                                           StatusID = c.StatusID,
                                           CategoriaID = c.CategoriaID,
                                           EventoNombre = c.EventoNombre,
                                           FechaInicio = c.FechaInicio,
                                           FechaFin = c.FechaFin,

                                       })).Distinct().Take(co).ToArray();
                    }
                    else
                    {
                        // There is no ordering before Take, so when more rows qualify than co
                        // allows, the rows kept follow the order of the cached list.
                        carruseles = ((from c in Carruseles
                                       where c.FechaInicio <= DateTime.UtcNow
                                       && c.FechaFin >= DateTime.UtcNow && c.CiudadID == Ciudad && c.EventoStatusID == (int)M.Status.Evento_Activo && c.StatusID == (int)M.Status.Activo && c.CategoriaID == CategoriaID && c.Categoria
                                       select new C.Carrusel
                                       {
                                           Categoria = c.Categoria,
                                           EventoID = c.EventoID,
                                           ID = c.ID,
                                           Posicion = c.Posicion,
                                           principal = c.principal,
                                           StatusID = c.StatusID,
                                           CategoriaID = c.CategoriaID,
                                           EventoNombre = c.EventoNombre,
                                           FechaInicio = c.FechaInicio,
                                           FechaFin = c.FechaFin,

                                       })).Distinct().Take(co).ToArray();
                    }
                }
                else
                {
                    // In the database fallback the event's status and category come from joining
                    // Eventos on EventoID, so carousels whose event row is missing are dropped by
                    // the join.
                    if (CategoriaID == 0)
                    {
                        // Stored dates are compared straight against DateTime.UtcNow and returned
                        // without DateTimeWithZone, unlike the other read methods.
                        carruseles = (from c in db.Carrusels
                                      join e in db.Eventos on c.EventoID equals e.ID
                                      where c.FechaInicio <= DateTime.UtcNow
                                      && c.FechaFin >= DateTime.UtcNow && c.CiudadID == Ciudad && e.StatusID == (int)M.Status.Evento_Activo  && c.StatusID == (int)M.Status.Activo && c.Principal
                                      select new C.Carrusel
                                      {
                                          Categoria = c.Categoria,
                                          EventoID = c.EventoID,
                                          ID = c.ID,
                                          Posicion = c.Posicion,
                                          principal = c.Principal,
                                          StatusID = c.StatusID,
                                          CategoriaID = e.CategoriaID,
                                          EventoNombre = e.Nombre,
                                          FechaInicio = c.FechaInicio,
                                          FechaFin = c.FechaFin
                                      }).Distinct().Take(co).ToArray();
                    }
                    else
                    {
                        // The category filter goes through the c.Evento navigation while
                        // CategoriaID is projected from the joined e; both refer to the event
                        // matched by EventoID.
                        carruseles = (from c in db.Carrusels
                                      join e in db.Eventos on c.EventoID equals e.ID
                                      where c.FechaInicio <= DateTime.UtcNow
                                      && c.FechaFin >= DateTime.UtcNow && c.CiudadID == Ciudad && e.StatusID == (int)M.Status.Evento_Activo  && c.StatusID == (int)M.Status.Activo && c.Evento.CategoriaID == CategoriaID && c.Categoria
                                      select new C.Carrusel
                                      {
                                          Categoria = c.Categoria,
                                          EventoID = c.EventoID,
                                          ID = c.ID,
                                          Posicion = c.Posicion,
                                          principal = c.Principal,
                                          StatusID = c.StatusID,
                                          CategoriaID = e.CategoriaID,
                                          EventoNombre = e.Nombre,
                                          FechaInicio = c.FechaInicio,
                                          FechaFin = c.FechaFin
                                      }).Distinct().Take(co).ToArray();
                    }
                }
            }
            catch (Exception e)
            {
                var error = new C.Error();
                error.Code = 0;
                error.Message = e.Message;
                throw new WebFaultException<C.Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            return carruseles;
        }

    }


}
