/*
 * Exposes REST endpoints over WCF, one service instance per call, that read and change function
 * rows (Funcion and FuncionGratuita) through a LINQ to SQL DatabaseDataContext. Every endpoint
 * follows the same path: it takes its parameters from the URI or from a posted
 * NameValueCollection, rejects missing ones with a WebFaultException carrying an Error code,
 * queries or updates inside try, and disposes the context in finally. Dates leave most readers
 * converted into each function's own zone with Comun.DateTimeWithZone, and incoming dates are
 * turned back with DateTimeWithOutZone before they are stored or compared. The two update
 * endpoints compare the posted object with the stored row field by field, record each difference
 * as a HistorialDeCambio, commit a transaction, and only then hand the history to the shared
 * DemonioHandler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Web;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using System.Data.Linq;
using System.Configuration;
using Newtonsoft.Json;
using System.Collections.Specialized;
using System.Data.Linq.SqlClient;
using System.Net;
using System.Web.Configuration;
using HistorialDeCambio = ZALLADOR.Objetos.HistorialDeCambio;
using Status = ZALLADOR.Model.Status;

namespace ZALLADOR.Servicios.Montaje
{
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public partial class SgbFuncion
    {
        /// <summary>
        /// Handler used only by the two update endpoints, which pass it their change history after
        /// committing. Because the service is PerCall, this initializer runs on every request.
        /// Endpoints that refresh data create their own DemonioHandler instead.
        /// </summary>
        DemonioHandler manejador = DemonioHandler.GetInstance();

        /// <summary>
        /// Returns every function of an event, joined with its FuncionCiudad row and ordered by
        /// stored date, with no date or status filter. The three optional values narrow the list by
        /// company, country or productora as described further down. WCF hands a missing query
        /// value to the method as null rather than the C# default, but int.TryParse turns both null
        /// and "0" into 0, so the outcome is the same.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerFuncionesPorEventoIDSGBNuevo?ID={eID}&paisID={pid}&empresaid={emID}&productoraID={prid}", ResponseFormat = WebMessageFormat.Json)]
        public FuncionSGB[] ObtenerFuncionesPorEventoIDSGBNuevo(string eID, string pid = "0", string emID = "0",string prid = "0")
        {
            // eID is the only required value. The other three are optional filters.
            if (String.IsNullOrEmpty(eID))
            {
                Error Error = new Error();
                Error.Code = 2001;
                Error.Message = @"Faltó definir el parametro (funcionID).";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }
            // int.TryParse reports failure through its return value, which is ignored here. Input
            // such as "abc" therefore leaves EventoID at 0, and the query runs for event 0 instead
            // of being rejected.
            int EventoID = 0;
            try
            {
                int.TryParse(eID, out EventoID);
            }
            catch
            {
                Error Error = new Error();
                Error.Code = 2002;
                Error.Message = @"el parametro (EventoID) tiene un formato errado.";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }
            // EmpresaID selects the filtering below. The value 1 applies no filter at all. The
            // value 0 falls through to the productora filter. Any other value filters either by
            // country or by company, depending on whether that company is flagged Principal.
            int EmpresaID;
            try
            {
                int.TryParse(emID, out EmpresaID);
            }
            catch
            {
                Error Error = new Error();
                Error.Code = 2002;
                Error.Message = @"el parametro (EmpresaID) tiene un formato errado.";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }
            // paisID is used only when the requesting company is a principal one. It is ignored in
            // every other branch.
            int paisID;
            try
            {
                int.TryParse(pid, out paisID);
            }
            catch
            {
                Error Error = new Error();
                Error.Code = 2002;
                Error.Message = @"el parametro (paisID) tiene un formato errado.";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }
            // productoraID is used only when EmpresaID is 0.
            int productoraID;
            try
            {
                int.TryParse(prid, out productoraID);
            }
            catch
            {
                Error Error = new Error();
                Error.Code = 2002;
                Error.Message = @"el parametro (productoraID) tiene un formato errado.";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }
            DateTime now = DateTime.UtcNow;
            // finally disposes the context, so the query has to be materialized with ToArray
            // before the method returns. Returning the deferred query would make it run later
            // against a disposed context.
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                // This is an inner join. A function with no FuncionCiudad row is left out, and a
                // function with several such rows appears once per row.
                var Funciones = from f in db.Funcions
                                join ec in db.FuncionCiudads
                                    on f.ID equals ec.FuncionID
                                where f.EventoID == EventoID
                                orderby f.Fecha
                                select new
                                {
                                    // Converts the stored date into the function's zone, found by
                                    // the name in TimeZone.Nombre. FindSystemTimeZoneById throws
                                    // when that name is not a system zone id, and the exception
                                    // then leaves the method.
                                    Fecha = (DateTime)Comun.DateTimeWithZone((DateTime)f.Fecha, TimeZoneInfo.FindSystemTimeZoneById(f.TimeZone.Nombre)),
                                    PaisNombreEspanol = ec.NombrePais,
                                    ID = f.ID,
                                    Status = f.Status.Descripcion,
                                    CiudadNombre = ec.Ciudad,
                                    PaisID = ec.PaisID,
                                    EmpresaID = f.EmpresaID,
                                    ProductoraID = f.ProductoraID,
                                    TimeZoneNombre = f.TimeZone.Nombre,
                                    FechaFinVentaCanales = f.FechaFinVentaCanales,
                                    Extra = f.Extra
                                };

                #region Filtrado por Empresa y pais
                // With EmpresaID 1 this whole block is skipped, and the caller gets every joined
                // function of the event.
                if(EmpresaID != 1) //quiere decir que filtra por empresa
                {
                    if(EmpresaID != 0)
                    {
                        // Reads the company's Principal flag. FirstOrDefault gives false when no
                        // company has this ID, so an unknown EmpresaID takes the branch that
                        // filters by EmpresaID.
                        var empres = db.Empresas.Where(e => e.ID == EmpresaID).Select(e => e.Principal).FirstOrDefault();
                        // A principal company sees every function of the event in the requested
                        // country. Any other company sees only functions whose EmpresaID is its
                        // own. Example: a principal company that sends paisID 0 gets only rows
                        // whose PaisID is 0.
                        if(empres)
                            Funciones = Funciones.Where(f => f.PaisID == paisID);
                        else
                            Funciones = Funciones.Where(f => f.EmpresaID == EmpresaID);
                    }
                    else if(productoraID != 0)
                    {
                        // Reached only when EmpresaID is 0 and productoraID is non-zero. When both
                        // are 0 the list stays unfiltered.
                        Funciones = Funciones.Where(f => f.ProductoraID == productoraID);
                    }
                }
                #endregion

                // Projects into FuncionSGB and drops the fields that were needed only for
                // filtering. FechaFinVentaCanales is exposed as FinVenta, and Fecha is already
                // converted to the function's zone.
                var lstFunciones = Funciones.Select(c => new FuncionSGB()
{
                    Fecha = c.Fecha,
                    PaisNombreEspanol = c.PaisNombreEspanol,
                    ID = c.ID,
                    Status = c.Status,
                    CiudadNombre = c.CiudadNombre,
                    FinVenta = c.FechaFinVentaCanales,
                    Extra=c.Extra
                });
                // ToArray runs the composed query here, inside try, before the context is
                // disposed.
                return lstFunciones.ToArray();
            }
            catch (Exception e)
            {
                // Unlike the other endpoints, this one lets any failure, such as an unknown time
                // zone name, leave as the exception itself rather than as a WebFaultException.
                throw e;
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Moves a function to another event. The form field "funcion" holds an Objetos.Funcion
        /// serialized as JSON, and only its ID, EventoID and UsuarioID are read. Returns true both
        /// when the event changed and when it was already the same.
        /// </summary>
        [WebInvoke(UriTemplate = "CambiarEvento", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Boolean CambiarEvento(NameValueCollection nvc)
        {
            // A null or key-less collection yields an empty string, which the check below rejects
            // with code 2001.
            string funcionJson = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["funcion"];

            #region Parametros
            if (String.IsNullOrEmpty(funcionJson))
            {
                Error Error = new Error();
                Error.Code = 2001;
                Error.Message = @"Faltó definir el parametro (funcion).";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }
            #endregion
            // Collects one entry per changed field. The list is sent to the handler only after the
            // commit.
            List<HistorialDeCambio> HistorialDeCambios = new List<HistorialDeCambio>();
            Boolean cambio = false;
            // Deserialization runs before the connection opens and outside try. Malformed JSON
            // therefore surfaces as the Json.NET exception itself, not as a fault built by the
            // catch below.
            Objetos.Funcion funcion = JsonConvert.DeserializeObject<Objetos.Funcion>(funcionJson);
            TimeSpan offset = Comun.ObtenerOffset();
            DatabaseDataContext db = new DatabaseDataContext();
            // The connection is opened explicitly and a transaction is attached to the context.
            // SubmitChanges then runs inside that transaction, and nothing becomes permanent until
            // Commit.
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();
            try
            {
                DateTime horaActual = DateTime.Now;
                DateTime ahora = Comun.ObtenerFechayHora();
                // First throws when no function has this ID. The catch then rolls back and answers
                // with a fault that carries the exception message.
                Model.Funcion BdFuncion = db.Funcions.Where(fu => fu.ID == funcion.ID).First();
                // EventoID is the only field compared. Old and new values are stored as strings,
                // stamped with Comun.ObtenerFechayHora and the caller's UsuarioID.
                if (BdFuncion.EventoID != funcion.EventoID)
                {
                    cambio = true;
                    HistorialDeCambio HistorialDeCambio = new HistorialDeCambio()
                    {
                        DatoNuevo = funcion.EventoID.ToString(),
                        Campo = "EventoID",
                        DatoAnterior = BdFuncion.EventoID.ToString(),
                        Fecha = ahora,
                        StatusID = 19,
                        Tabla = "Funcion",
                        TablaRegistrioID = funcion.ID,
                        UsuarioID = funcion.UsuarioID
                    };
                    HistorialDeCambios.Add(HistorialDeCambio);
                    BdFuncion.EventoID = funcion.EventoID;
                }
                // LastModified is updated only when something changed. The history goes to the
                // handler only after Commit succeeds, so a failed submit or commit never records
                // changes that were not saved.
                if (cambio)
                {
                    BdFuncion.LastModified = ahora;
                    db.SubmitChanges();
                    db.Transaction.Commit();
                    manejador.HistoriaDeCambios(HistorialDeCambios.ToArray());
                }
                else
                {
                    // When nothing changed, the loaded row has no pending updates, and the
                    // transaction is still committed so that it ends cleanly.
                    db.SubmitChanges();
                    db.Transaction.Commit();
                }
                return true;
            }
            catch (Exception ex)
            {
                // Rollback undoes whatever this transaction submitted. The caller then receives
                // HTTP 204 with an Error whose code is 0 and whose message is the exception text.
                db.Transaction.Rollback();
                Error Error = new Error();
                Error.Code = 0;
                Error.Message = ex.Message;
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Lists the upcoming active functions of one event that use a given distribution, leaving
        /// out rows flagged FuncionAbonada. Each function is returned as its ID and its date
        /// converted to local time.
        /// </summary>
        [WebInvoke(UriTemplate = "ObtenerFuncionesPorDistribucion", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.Funcion[] ObtenerFuncionesPorDistribucion(NameValueCollection nvc)
        {
            // Both values come from the posted form, and each missing one is rejected separately
            // with code 2001.
            string eID = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["eventoID"];
            string dID = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["distribucionID"];
            #region Parametros
            if (String.IsNullOrEmpty(eID))
            {
                Error Error = new Error();
                Error.Code = 2001;
                Error.Message = @"Faltó definir el parametro (eventoID).";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }
            if (String.IsNullOrEmpty(dID))
            {
                Error Error = new Error();
                Error.Code = 2001;
                Error.Message = @"Faltó definir el parametro (distribucionID).";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }

            // As in the other endpoints, text that is not a number is not rejected here. TryParse
            // leaves the value at 0, and the query then matches ID 0.
            int EventoID = 0;
            try
            {
                int.TryParse(eID, out EventoID);
            }
            catch
            {
                Error Error = new Error();
                Error.Code = 2002;
                Error.Message = @"el parametro (EventoID) tiene un formato errado.";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }
            int DistribucionID = 0;
            try
            {
                int.TryParse(dID, out DistribucionID);
            }
            catch
            {
                Error Error = new Error();
                Error.Code = 2002;
                Error.Message = @"el parametro (DistribucionID) tiene un formato errado.";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }

            #endregion
            DateTime now = DateTime.UtcNow;
            // The context is disposed in finally. Both queries below are materialized before the
            // return for that reason.
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                // Stored Fecha is compared with the current UTC time, so a function counts as
                // upcoming by the UTC clock. Status must equal Status.Activo.
                var Funciones = from f in db.Funcions
                                where f.Fecha > DateTime.UtcNow &&
                                      f.StatusID == (int)Status.Activo &&
                                      f.EventoID == EventoID &&
                                      f.DistribucionID == DistribucionID &&
                                      f.FuncionAbonada != true
                                orderby f.Fecha
                                select new
                                {
                                    // Same zone conversion as in the other readers. An unknown
                                    // zone name ends in the 204 fault.
                                    Fecha = (DateTime)Comun.DateTimeWithZone((DateTime)f.Fecha, TimeZoneInfo.FindSystemTimeZoneById(f.TimeZone.Nombre)),
                                    ID = f.ID
                                };

                // ToList pulls the rows into memory before they are mapped to Objetos.Funcion.
                var lstFunciones = Funciones.ToList().Select(f => new Objetos.Funcion()
                {
                    Fecha = f.Fecha,
                    ID = f.ID
                });
                // ComparadorFuncion decides which functions count as duplicates. Distinct keeps
                // the first of each group, and the date order from the query is left intact.
                lstFunciones = lstFunciones.ToList().Distinct(new ComparadorFuncion());

                return lstFunciones.ToArray();
            }
            catch (Exception ex)
            {
                Error Error = new Error();
                Error.Code = 0;
                Error.Message = ex.Message;
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Sends the given URL, as the query parameter "url", to the service whose address is in
        /// the tinyUrl app setting, and returns the string it answers. When anything throws,
        /// including a missing setting, the original url is returned unchanged.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerUrl?url={url}", ResponseFormat = WebMessageFormat.Json)]
        public string ObtenerUrl(String url)
        {
            // Lets browser pages from any origin call this endpoint. HttpContext.Current exists
            // only when the service runs in ASP.NET compatibility mode, which the class attribute
            // allows.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");
            string result = string.Empty;

            try
            {

                ApiClient client = new ApiClient();
                client.ApiUrl = System.Configuration.ConfigurationManager.AppSettings["tinyUrl"];
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                parameters.Add("url", url);
                // The empty first argument and the single-entry dictionary are passed unchanged to
                // ApiClient.Get. Its returned string becomes the result.
                result = client.Get("", parameters);
            }
            catch (Exception ex)
            {
                // Any exception turns into a plain fallback value rather than a fault, so callers
                // still get a usable string.
                result = url;
            }
            return result;
        }

        /// <summary>
        /// Returns the upcoming active functions of an event. Each carries the event name, the zone
        /// name and the zones (ID and name) of its distribution, and the list is sorted by local
        /// date.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerFuncionesPorEventoIDSimple?ID={eID}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Funcion[] ObtenerFuncionesPorEventoIDSimple(string eID)
        {
            #region Parametros
            if (String.IsNullOrEmpty(eID))
            {
                Error Error = new Error();
                Error.Code = 2001;
                Error.Message = @"Faltó definir el parametro (funcionID).";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }
            // A non-numeric ID leaves EventoID at 0 rather than being rejected.
            int EventoID = 0;
            try
            {
                int.TryParse(eID, out EventoID);
            }
            catch
            {
                Error Error = new Error();
                Error.Code = 2002;
                Error.Message = @"el parametro (funcionID) tiene un formato errado.";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }
            #endregion
            DateTime now = DateTime.UtcNow;
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                // The nested Zonas query is correlated through each function's DistribucionID. A
                // function whose distribution has no zones gets an empty array.
                var Funciones = from fn in db.Funcions
                                where fn.EventoID == EventoID &&
                                fn.Fecha > DateTime.UtcNow &&
                                fn.StatusID == (int)Status.Activo
                                select new Objetos.Funcion()
                                {
                                    // The date is converted to the function's own zone inside the
                                    // projection. The sort below therefore works on local values.
                                    Fecha = (DateTime)Comun.DateTimeWithZone((DateTime)fn.Fecha, TimeZoneInfo.FindSystemTimeZoneById(fn.TimeZone.Nombre)),
                                    ID = fn.ID,
                                    TimeZoneNombre = fn.TimeZone.Nombre,
                                    EventoID = fn.EventoID,
                                    EventoNombre = fn.Evento.Nombre,
                                    distribucion = new Objetos.Distribucion
                                    {
                                        Zonas = db.Zonas.Where(c => c.DistribucionID == fn.DistribucionID)
                                        .Select(c => new Objetos.Zona { ID = c.ID, Nombre = c.Nombre }).ToArray()
                                    }
                                };

                // Sorting happens after ToList, on dates already converted to local time.
                // Functions in different zones are ordered by wall-clock time, not by absolute
                // time. Example: a 20:00 show in one zone sorts after a 19:00 show in another,
                // even if it starts earlier in UTC.
                var lstFunciones = Funciones.ToList();
                Objetos.Funcion[] result = lstFunciones.OrderBy(f => f.Fecha).ToArray();
                return result;
            }
            catch (Exception ex)
            {
                Error Error = new Error();
                Error.Code = 0;
                Error.Message = ex.Message;
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Refreshes the data for one function through a DemonioHandler, then lists the active
        /// donation organizations linked to that function together with their amount options.
        /// </summary>
        [WebGet(UriTemplate = "OrganizacionDonacionPorFuncion?ID={fID}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.OrganizacionDonacion[] OrganizacionDonacionPorFuncion(string fID)
        {
            #region Parametros
            if (String.IsNullOrEmpty(fID))
            {
                Error Error = new Error();
                Error.Code = 2001;
                Error.Message = @"Faltó definir el parametro (funcionID).";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }
            int funcionID = 0;
            try
            {
                int.TryParse(fID, out funcionID);
            }
            catch
            {
                Error Error = new Error();
                Error.Code = 2002;
                Error.Message = @"el parametro (funcionID) tiene un formato errado.";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }
            #endregion
            // The CORS headers are added only after validation. A BadRequest fault for a missing
            // funcion ID is therefore sent without them.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                // The refresh is requested before the query is built. If it throws, no list is
                // returned and the request ends in the 204 fault.
                DemonioHandler demon = new DemonioHandler();
                demon.ActualizarBasePorFuncion(funcionID, true);
                DateTime now = DateTime.UtcNow;
                // Montos is a semicolon-separated list of integers. For example, "100;250;500"
                // becomes [100, 250, 500]. A null Montos gives an empty array. An empty piece,
                // such as the one left by a trailing ";", or any non-numeric piece makes int.Parse
                // throw, and the whole call fails.
                var organizaciones = db.FuncionOrganizacionDonacions.Where(o => o.FuncionID == funcionID &&
                                                                          o.statusID == (int)Status.Activo).
                                                                          // LINQ to SQL can't translate the split of Montos: the projection runs in memory.
                                                                          AsEnumerable().Select(o => new Objetos.OrganizacionDonacion()
                                                                          {
                                                                              ID = o.ID,
                                                                              Descripcion = o.OrganizacionDonacion.Descripcion,
                                                                              DescripcionIngles   = o.OrganizacionDonacion.DescripcionIngles,
                                                                              Nombre = o.OrganizacionDonacion.Nombre,
                                                                              Montos = o.OrganizacionDonacion.Montos != null ? o.OrganizacionDonacion.Montos.Split(';').ToList().ConvertAll(int.Parse).ToArray() : new List<int>().ToArray()
                                                                          }).ToList();
                return organizaciones.ToArray();
            }
            catch (Exception ex)
            {
                Error Error = new Error();
                Error.Code = 0;
                Error.Message = ex.Message;
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }


        /// <summary>
        /// Runs DemonioHandler.ActualizarBasePorLote and returns true when it finishes without
        /// throwing. Any exception it raises becomes a 204 fault that carries its message.
        /// </summary>
        [WebGet(UriTemplate = "ActualizarFuncion", ResponseFormat = WebMessageFormat.Json)]
        public Boolean ActualizarFuncion()
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                DemonioHandler demon = new DemonioHandler();
                // A new handler is created here rather than the shared manejador field being used.
                demon.ActualizarBasePorLote();
                return true;
            }
            catch (Exception ex)
            {
                Error Error = new Error();
                Error.Code = 0;
                Error.Message = ex.Message;
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Runs DemonioHandler.ActualizarMembresiaPorLote in the same way and returns true when it
        /// does not throw.
        /// </summary>
        [WebGet(UriTemplate = "ActualizarMembresia", ResponseFormat = WebMessageFormat.Json)]
        public Boolean ActualizarMembresia()
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                DemonioHandler demon = new DemonioHandler();
                demon.ActualizarMembresiaPorLote();
                return true;
            }
            catch (Exception ex)
            {
                Error Error = new Error();
                Error.Code = 0;
                Error.Message = ex.Message;
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }


        /// <summary>
        /// Returns the user's upcoming active functions for one event. Visibility comes from the
        /// database function FuncionesByUsuarioID, which is joined on ID, so only IDs it returns
        /// for this user appear. eventoID is bound by WCF as an int, and only uID is checked here.
        /// </summary>
        [WebGet(UriTemplate = "FuncionesActuales?eventoID={eventoID}&usuarioID={uID}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Funcion[] FuncionesActuales(string uID, int eventoID)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            // now comes from Comun.ObtenerFechayHora rather than UtcNow, and it is compared
            // directly with the stored Fecha.
            DateTime now = Comun.ObtenerFechayHora();

            try
            {
                #region Parametros
                // Validation sits inside the outer try, and the connection is created before it,
                // so the context is disposed even when validation fails.
                if (String.IsNullOrEmpty(uID))
                {
                    Error Error = new Error();
                    Error.Code = 2001;
                    Error.Message = @"Faltó definir el parametro (usuarioID).";
                    throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
                }
                int Usuario = 0;
                try
                {
                    int.TryParse(uID, out Usuario);
                }
                catch
                {
                    Error Error = new Error();
                    Error.Code = 2002;
                    Error.Message = @"el parametro (usuarioID) tiene un formato errado.";
                    throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
                }
                #endregion

                // The query selects the full row first and projects afterwards. Zone conversion
                // waits until the results are in memory, in the loop below.
                var Funciones = from f in db.Funcions
                                join fu in db.FuncionesByUsuarioID(Usuario)
                                    on f.ID equals fu.ID
                                where f.Fecha >= now &&
                                f.EventoID == eventoID &&
                                f.StatusID == (int)Status.Activo
                                select f;

                // The date is copied unconverted together with the zone name. The loop needs that
                // name later to convert it.
                var lstFunciones = Funciones.Select(f => new Objetos.Funcion
                {
                    ID = f.ID,
                    Fecha = (DateTime)f.Fecha,
                    TimeZoneNombre = f.TimeZone.Nombre
                });

                // Distinct is applied to the query, and the sort runs in memory on the stored,
                // unconverted dates. The order here therefore follows stored time, not local
                // wall-clock time as in the endpoints that sort after converting.
                Objetos.Funcion[] funciones = lstFunciones.Distinct().ToArray().OrderBy(x => x.Fecha).ToArray();
                foreach (Objetos.Funcion item in funciones)
                {
                    // Each date is converted in place after sorting. The array keeps its order by
                    // stored time.
                    item.Fecha = (DateTime)Comun.DateTimeWithZone(item.Fecha, TimeZoneInfo.FindSystemTimeZoneById(item.TimeZoneNombre));
                }
                return funciones;
            }
            catch (Exception ex)
            {
                Error Error = new Error();
                Error.Code = 0;
                Error.Message = ex.Message;
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Counterpart of FuncionesActuales, for functions whose stored Fecha is strictly before
        /// now. It also returns DistribucionID. A function dated exactly at now appears only in the
        /// upcoming list, which uses &gt;=.
        /// </summary>
        [WebGet(UriTemplate = "FuncionesAnteriores?eventoID={eventoID}&usuarioID={uID}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Funcion[] FuncionesAnteriores(string uID, int eventoID)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            // The same clock as FuncionesActuales is used, so the two lists split at the same
            // instant.
            DateTime now = Comun.ObtenerFechayHora();

            try
            {
                #region Parametros
                if (String.IsNullOrEmpty(uID))
                {
                    Error Error = new Error();
                    Error.Code = 2001;
                    Error.Message = @"Faltó definir el parametro (usuarioID).";
                    throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
                }
                int Usuario = 0;
                try
                {
                    int.TryParse(uID, out Usuario);
                }
                catch
                {
                    Error Error = new Error();
                    Error.Code = 2002;
                    Error.Message = @"el parametro (usuarioID) tiene un formato errado.";
                    throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
                }
                #endregion

                var Funciones = from f in db.Funcions
                                join fu in db.FuncionesByUsuarioID(Usuario)
                                    on f.ID equals fu.ID
                                where f.Fecha < now &&
                                f.EventoID == eventoID &&
                                f.StatusID == (int)Status.Activo
                                select new Objetos.Funcion
                                {
                                    ID = f.ID,
                                    Fecha = (DateTime)f.Fecha,
                                    TimeZoneNombre = f.TimeZone.Nombre,
                                    DistribucionID = f.DistribucionID
                                };

                // Deduplication and sorting work as in FuncionesActuales: the sort follows the
                // stored dates, and conversion happens afterwards.
                Objetos.Funcion[] funciones = Funciones.Distinct().ToArray().OrderBy(x => x.Fecha).ToArray();
                foreach (Objetos.Funcion item in funciones)
                {
                    item.Fecha = (DateTime)Comun.DateTimeWithZone(item.Fecha, TimeZoneInfo.FindSystemTimeZoneById(item.TimeZoneNombre));
                }
                return funciones;
            }
            catch (Exception ex)
            {
                Error Error = new Error();
                Error.Code = 0;
                Error.Message = ex.Message;
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Inserts a new free function built from the posted JSON and returns the ID the database
        /// gave the new row.
        /// </summary>
        [WebInvoke(UriTemplate = "AgregarFuncionGratuita", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public int AgregarFuncionGratuita(NameValueCollection nvc)
        {
            // A null or empty form is rejected below with code 2001 before anything is
            // deserialized or opened.
            string funcionJson = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["funcion"];
            #region Parametros
            if (String.IsNullOrEmpty(funcionJson))
            {
                Error Error = new Error();
                Error.Code = 2001;
                Error.Message = @"Faltó definir el parametro (funcion).";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }
            #endregion
            // Only Fecha, TimeZoneID, CantidadTickets, RecintoID and EventoGratuitoID from the
            // posted object are used.
            Objetos.FuncionGratuita funcion = JsonConvert.DeserializeObject<Objetos.FuncionGratuita>(funcionJson);
            DatabaseDataContext db = new DatabaseDataContext();

            DateTime fechaActual = Comun.ObtenerFechayHora();

            TimeSpan offset = Comun.ObtenerOffset();
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();
            DateTime now = DateTime.Now;
            // The zone name is needed to turn the caller's date back into stored form. First
            // throws when TimeZoneID matches no zone.
            string TimeZoneNombre = db.TimeZones.Where(c => c.ID == funcion.TimeZoneID).Select(c => c.Nombre).First();
            try
            {
                Model.FuncionGratuita FuncionBD = new Model.FuncionGratuita();
                // The posted date is read as local time in the chosen zone and converted with
                // DateTimeWithOutZone before it is stored. The readers apply DateTimeWithZone when
                // they load it.
                FuncionBD.Fecha = (DateTime)Comun.DateTimeWithOutZone(funcion.Fecha, TimeZoneInfo.FindSystemTimeZoneById(TimeZoneNombre));
                FuncionBD.TimeZoneID = funcion.TimeZoneID;
                FuncionBD.CantidadDeTickets = funcion.CantidadTickets;
                FuncionBD.RecintoID = funcion.RecintoID;
                FuncionBD.EventoGratuitoID = funcion.EventoGratuitoID;
                db.FuncionGratuitas.InsertOnSubmit(FuncionBD);
                // The row's ID is read only after SubmitChanges, because the generated key becomes
                // available once the insert has run.
                db.SubmitChanges();
                funcion.ID = FuncionBD.ID;
                db.Transaction.Commit();
                return funcion.ID;
            }
            catch (Exception ex)
            {
                // Rollback undoes the insert when any step after the transaction began fails. The
                // caller then receives the 204 fault.
                db.Transaction.Rollback();
                Error Error = new Error();
                Error.Code = 0;
                Error.Message = ex.Message;
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                // This method opened the connection itself, so it clears the transaction reference
                // and closes the connection before disposing. The other transactional methods rely
                // on Dispose alone.
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }

        /// <summary>
        /// Returns one free function by ID. Its date is returned as stored, not converted to any
        /// zone. First throws for an unknown ID, and the request then ends in the 204 fault.
        /// </summary>
        [WebGet(UriTemplate = "DetallesGratuita?ID={fID}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.FuncionGratuita DetallesGratuita(string fID)
        {
            #region Parametros
            if (String.IsNullOrEmpty(fID))
            {
                Error Error = new Error();
                Error.Code = 2001;
                Error.Message = @"Faltó definir el parametro (funcionID).";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }
            int funcionID = 0;
            try
            {
                int.TryParse(fID, out funcionID);
            }
            catch
            {
                Error Error = new Error();
                Error.Code = 2002;
                Error.Message = @"el parametro (funcionID) tiene un formato errado.";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }
            #endregion

            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                // The query filters on the primary key, so at most one row is expected.
                var Funciones = from f in db.FuncionGratuitas
                                where f.ID == funcionID
                                select new Objetos.FuncionGratuita()
                                {
                                    ID = f.ID,
                                    Fecha = (DateTime)f.Fecha,
                                    RecintoID = f.RecintoID,
                                    TimeZoneID = f.TimeZoneID,
                                    CantidadTickets = f.CantidadDeTickets,
                                    EventoGratuitoID = f.EventoGratuitoID
                                };
                return Funciones.First();
            }
            catch (Exception ex)
            {
                Error Error = new Error();
                Error.Code = 0;
                Error.Message = ex.Message;
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Lists the free functions of a free event that still have tickets, that is,
        /// CantidadDeTickets greater than 0. Dates are returned as stored, and there is no orderby,
        /// so the order is not guaranteed.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerFuncionesGratuitasPorEventoID?ID={eID}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.FuncionGratuita[] ObtenerFuncionesGratuitasPorEventoID(string eID)
        {
            #region Parametros
            if (String.IsNullOrEmpty(eID))
            {
                Error Error = new Error();
                Error.Code = 2001;
                Error.Message = @"Faltó definir el parametro (funcionID).";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }
            int EventoID = 0;
            try
            {
                int.TryParse(eID, out EventoID);
            }
            catch
            {
                Error Error = new Error();
                Error.Code = 2002;
                Error.Message = @"el parametro (funcionID) tiene un formato errado.";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }
            #endregion
            DateTime now = DateTime.UtcNow;
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                // Functions that have run out of tickets, with CantidadDeTickets equal to 0, are
                // left out here. The SGB variant below keeps them.
                var Funciones = from f in db.FuncionGratuitas
                                where f.EventoGratuitoID == EventoID && f.CantidadDeTickets > 0
                                select new Objetos.FuncionGratuita()
                                {
                                    ID = f.ID,
                                    Fecha = (DateTime)f.Fecha,
                                    RecintoID = f.RecintoID,
                                    TimeZoneID = f.TimeZoneID,
                                    CantidadTickets = f.CantidadDeTickets,
                                    EventoGratuitoID = f.EventoGratuitoID
                                };

                var lstFunciones = Funciones.ToList();
                Objetos.FuncionGratuita[] result = lstFunciones.ToArray();
                return result;
            }
            catch (Exception ex)
            {
                Error Error = new Error();
                Error.Code = 0;
                Error.Message = ex.Message;
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Same as ObtenerFuncionesGratuitasPorEventoID but with no ticket filter, so free
        /// functions with zero tickets are included.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerFuncionesGratuitasPorEventoIDSGB?ID={eID}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.FuncionGratuita[] ObtenerFuncionesGratuitasPorEventoIDSGB(string eID)
        {
            #region Parametros
            if (String.IsNullOrEmpty(eID))
            {
                Error Error = new Error();
                Error.Code = 2001;
                Error.Message = @"Faltó definir el parametro (funcionID).";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }
            int EventoID = 0;
            try
            {
                int.TryParse(eID, out EventoID);
            }
            catch
            {
                Error Error = new Error();
                Error.Code = 2002;
                Error.Message = @"el parametro (funcionID) tiene un formato errado.";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }
            #endregion
            DateTime now = DateTime.UtcNow;
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                // Only the event filter applies here. Dates are returned as stored and are not
                // sorted.
                var Funciones = from f in db.FuncionGratuitas
                                where f.EventoGratuitoID == EventoID
                                select new Objetos.FuncionGratuita()
                                {
                                    ID = f.ID,
                                    Fecha = (DateTime)f.Fecha,
                                    RecintoID = f.RecintoID,
                                    TimeZoneID = f.TimeZoneID,
                                    CantidadTickets = f.CantidadDeTickets,
                                    EventoGratuitoID = f.EventoGratuitoID
                                };

                var lstFunciones = Funciones.ToList();
                Objetos.FuncionGratuita[] result = lstFunciones.ToArray();
                return result;
            }
            catch (Exception ex)
            {
                Error Error = new Error();
                Error.Code = 0;
                Error.Message = ex.Message;
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Updates a free function from the posted JSON. Five fields are compared with the stored
        /// row, and each one that differs is overwritten and produces one history entry. Returns
        /// true whether or not anything changed.
        /// </summary>
        [WebInvoke(UriTemplate = "ActualizarGratuito", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Boolean ActualizarGratuito(NameValueCollection nvc)
        {
            string funcionJson = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["funcion"];
            #region Parametros
            if (String.IsNullOrEmpty(funcionJson))
            {
                Error Error = new Error();
                Error.Code = 2001;
                Error.Message = @"Faltó definir el parametro (funcion).";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }

            #endregion
            // One history entry is collected per changed field. The list is sent only after the
            // commit.
            List<HistorialDeCambio> HistorialDeCambios = new List<HistorialDeCambio>();
            Boolean cambio = false;
            // Deserialization happens before the transaction starts. Bad JSON throws before any
            // connection is opened.
            Objetos.FuncionGratuita funcion = JsonConvert.DeserializeObject<Objetos.FuncionGratuita>(funcionJson);
            TimeSpan offset = Comun.ObtenerOffset();
            DatabaseDataContext db = new DatabaseDataContext();
            db.Connection.Open();
            // All field updates share this single transaction, so they are committed together or
            // rolled back together.
            db.Transaction = db.Connection.BeginTransaction();
            try
            {
                DateTime horaActual = DateTime.Now;
                DateTime ahora = Comun.ObtenerFechayHora();
                // The zone name comes from the incoming TimeZoneID. When the date and the zone
                // change together, the new date is read in the new zone.
                string TimeZoneNombre = db.TimeZones.Where(c => c.ID == funcion.TimeZoneID).Select(c => c.Nombre).First();
                // First throws when the free function does not exist. The catch then rolls back.
                Model.FuncionGratuita BdFuncion = db.FuncionGratuitas.Where(fu => fu.ID == funcion.ID).First();
                // Each field check follows the same pattern: record the old and new values as
                // strings, then overwrite the stored value. The order of the checks fixes the
                // order of the history entries.
                if (BdFuncion.RecintoID != funcion.RecintoID)
                {
                    cambio = true;
                    HistorialDeCambio HistorialDeCambio = new HistorialDeCambio()
                    {
                        DatoNuevo = funcion.RecintoID.ToString(),
                        Campo = "RecintoID",
                        DatoAnterior = BdFuncion.RecintoID.ToString(),
                        Fecha = ahora,
                        StatusID = 19,
                        Tabla = "FuncionGratuito",
                        TablaRegistrioID = funcion.ID,
                        UsuarioID = funcion.UsuarioID
                    };
                    HistorialDeCambios.Add(HistorialDeCambio);
                    BdFuncion.RecintoID = funcion.RecintoID;
                }
                // The stored column is CantidadDeTickets and the posted property is
                // CantidadTickets. Both hold the ticket count.
                if (BdFuncion.CantidadDeTickets != funcion.CantidadTickets)
                {
                    cambio = true;
                    HistorialDeCambio HistorialDeCambio = new HistorialDeCambio()
                    {
                        DatoNuevo = funcion.CantidadTickets.ToString(),
                        Campo = "CantidadDeTickets",
                        DatoAnterior = BdFuncion.CantidadDeTickets.ToString(),
                        Fecha = ahora,
                        StatusID = 19,
                        Tabla = "FuncionGratuito",
                        TablaRegistrioID = funcion.ID,
                        UsuarioID = funcion.UsuarioID
                    };
                    HistorialDeCambios.Add(HistorialDeCambio);
                    BdFuncion.CantidadDeTickets = funcion.CantidadTickets;
                }
                if (BdFuncion.EventoGratuitoID != funcion.EventoGratuitoID)
                {
                    cambio = true;
                    HistorialDeCambio HistorialDeCambio = new HistorialDeCambio()
                    {
                        DatoNuevo = funcion.EventoGratuitoID.ToString(),
                        Campo = "EventoGratuitoID",
                        DatoAnterior = BdFuncion.EventoGratuitoID.ToString(),
                        Fecha = ahora,
                        StatusID = 19,
                        Tabla = "FuncionGratuito",
                        TablaRegistrioID = funcion.ID,
                        UsuarioID = funcion.UsuarioID
                    };
                    HistorialDeCambios.Add(HistorialDeCambio);
                    BdFuncion.EventoGratuitoID = funcion.EventoGratuitoID;
                }
                // The posted local date is converted to stored form before the comparison, so both
                // sides of the check below are in the same form.
                DateTime FechaFuncion = (DateTime)Comun.DateTimeWithOutZone(funcion.Fecha, TimeZoneInfo.FindSystemTimeZoneById(TimeZoneNombre));
                // The history entry holds the converted value, not the date as the caller sent it.
                if (BdFuncion.Fecha != FechaFuncion)
                {
                    cambio = true;
                    HistorialDeCambio HistorialDeCambio = new HistorialDeCambio()
                    {
                        DatoNuevo = FechaFuncion.ToString(),
                        Campo = "Fecha",
                        DatoAnterior = BdFuncion.Fecha.ToString(),
                        Fecha = ahora,
                        StatusID = 19,
                        Tabla = "funcion",
                        TablaRegistrioID = funcion.ID,
                        UsuarioID = funcion.UsuarioID
                    };
                    HistorialDeCambios.Add(HistorialDeCambio);
                    BdFuncion.Fecha = FechaFuncion;
                }
                // The zone used for converting the date above is already the incoming one. This
                // check only records and stores the zone ID itself.
                if (BdFuncion.TimeZoneID != funcion.TimeZoneID)
                {
                    cambio = true;
                    HistorialDeCambio HistorialDeCambio = new HistorialDeCambio()
                    {
                        DatoNuevo = funcion.TimeZoneID.ToString(),
                        Campo = "TimeZoneID",
                        DatoAnterior = BdFuncion.TimeZoneID.ToString(),
                        Fecha = ahora,
                        StatusID = 19,
                        Tabla = "funcion",
                        TablaRegistrioID = funcion.ID,
                        UsuarioID = funcion.UsuarioID
                    };
                    HistorialDeCambios.Add(HistorialDeCambio);
                    BdFuncion.TimeZoneID = funcion.TimeZoneID;
                }
                // The history is handed to the shared handler only after Commit succeeds.
                if (cambio)
                {
                    db.SubmitChanges();
                    db.Transaction.Commit();
                    manejador.HistoriaDeCambios(HistorialDeCambios.ToArray());
                }
                else
                {
                    // With no differences there is nothing to submit, and the transaction is still
                    // committed to close it.
                    db.SubmitChanges();
                    db.Transaction.Commit();
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including an unknown zone name or ID, undoes the pending updates
                // before the fault is returned.
                db.Transaction.Rollback();
                Error Error = new Error();
                Error.Code = 0;
                Error.Message = ex.Message;
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Lists the functions of an event that the user can self-manage, as returned by
        /// FuncionesByUsuarioIDEventoIDAutoGestion. Each function carries its country ID, status ID
        /// and the configuration that SgbConfiguracion.Inicio produces for that country.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerFuncionesPorEventoIDAutoGestion?eventoID={eID}&Usuario={uID}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Funcion[] ObtenerFuncionesPorEventoIDAutoGestion(string eID, string uID)
        {
            #region Parametros
            if (String.IsNullOrEmpty(eID))
            {
                Error Error = new Error();
                Error.Code = 2001;
                Error.Message = @"Faltó definir el parametro (funcionID).";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }
            int EventoID = 0;
            try
            {
                int.TryParse(eID, out EventoID);
            }
            catch
            {
                Error Error = new Error();
                Error.Code = 2002;
                Error.Message = @"el parametro (funcionID) tiene un formato errado.";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }
            #endregion
            DateTime now = DateTime.UtcNow;
            DatabaseDataContext db = new DatabaseDataContext();
            // A single SgbConfiguracion instance serves every row of the query below.
            SgbConfiguracion config = new SgbConfiguracion();
            try
            {
                // uID and eID are parsed again here with int.Parse. A null or non-numeric uID
                // throws inside try and ends in the 204 fault.
                var Funciones = from ev in db.FuncionesByUsuarioIDEventoIDAutoGestion(int.Parse(uID), int.Parse(eID))
                                select new
                                {
                                    // Null columns fall back to defaults: a null ID becomes 0, a
                                    // null fecha becomes the server's local DateTime.Now, and a
                                    // null PaisID becomes 0. Inicio is called once per row with
                                    // that row's country.
                                    id = ev.ID ?? 0,
                                    fecha = ev.fecha ?? DateTime.Now,
                                    Paisid = ev.PaisID ?? 0,
                                    Configuration = config.Inicio(ev.PaisID.ToString()),
                                    timezoneNombre = ev.TimeZone,
                                    StatusID = ev.statusid ?? 0
                                };
                // ToList materializes the rows before the zone conversion. Distinct relies on
                // Objetos.Funcion's own equality because no comparer is passed. The result is
                // sorted by local date.
                Objetos.Funcion[] funciones = Funciones.ToList().Select(f => new Objetos.Funcion
                {
                    ID = f.id,
                    Fecha = (DateTime)Comun.DateTimeWithZone(f.fecha, TimeZoneInfo.FindSystemTimeZoneById(f.timezoneNombre)),
                    paisID = (int)f.Paisid,
                    configuration = f.Configuration,
                    StatusID = (int)f.StatusID
                }).Distinct().OrderBy(x => x.Fecha).ToArray();
                return funciones;
            }
            catch (Exception ex)
            {
                Error Error = new Error();
                Error.Code = 0;
                Error.Message = ex.Message;
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Lists the user's functions for an event whose stored date falls within the last five
        /// days or later. Each function is returned as its ID and its local date, with duplicates
        /// removed by ComparadorFuncionSimple.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerFuncionesPorEventoIDHandhelp?eventoID={eID}&Usuario={uID}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.FuncionSimple[] ObtenerFuncionesPorEventoIDHandhelp(string eID, string uID)
        {
            #region Parametros
            if (String.IsNullOrEmpty(eID))
            {
                Error Error = new Error();
                Error.Code = 2001;
                Error.Message = @"Faltó definir el parametro (funcionID).";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }
            int EventoID = 0;
            try
            {
                int.TryParse(eID, out EventoID);
            }
            catch
            {
                Error Error = new Error();
                Error.Code = 2002;
                Error.Message = @"el parametro (funcionID) tiene un formato errado.";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }
            #endregion
            DateTime now = DateTime.UtcNow;
            DatabaseDataContext db = new DatabaseDataContext();
            SgbConfiguracion config = new SgbConfiguracion();
            try
            {
                // The cutoff is five days before the current UTC time. Example: a function stored
                // six days ago is dropped, and one stored four days ago is kept.
                var Funciones = from ev in db.FuncionesByUsuarioIDEventoID(int.Parse(uID), int.Parse(eID))
                                where ev.fecha > DateTime.UtcNow.AddDays(-5)
                                select new
                                {
                                    // A null ID becomes 0 and a null fecha becomes the server's
                                    // local now. Such rows stay in the list.
                                    id = ev.ID ?? 0,
                                    fecha = ev.fecha ?? DateTime.Now,
                                    timezoneNombre = ev.TimeZone
                                };
                // Conversion runs in memory after ToList. Duplicates are removed before sorting by
                // local date.
                Objetos.FuncionSimple[] funciones = Funciones.ToList().Select(f => new Objetos.FuncionSimple
                {
                    ID = f.id,
                    Fecha = (DateTime)Comun.DateTimeWithZone(f.fecha, TimeZoneInfo.FindSystemTimeZoneById(f.timezoneNombre))
                }).Distinct(new ComparadorFuncionSimple()).OrderBy(x => x.Fecha).ToArray();
                return funciones;
            }
            catch (Exception ex)
            {
                Error Error = new Error();
                Error.Code = 0;
                Error.Message = ex.Message;
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Builds the public listing for an event. It returns every function with venue, address,
        /// map IDs, availability, currency symbol and lowest price, plus summary fields: date
        /// range, minimum price, distinct map locations and a shared or mixed currency. Tour events
        /// instead return a prebuilt JSON document downloaded over HTTP.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerFuncionesPorEventoIDSkinV2?ID={eID}", ResponseFormat = WebMessageFormat.Json)]
        public DatosGeneralesParaListadoSkin ObtenerFuncionesPorEventoIDSkinV2(string eID)
        {
            DatosGeneralesParaListadoSkin datos = new DatosGeneralesParaListadoSkin();
            #region Parametros
            if (String.IsNullOrEmpty(eID))
            {
                Error Error = new Error();
                Error.Code = 2001;
                Error.Message = @"Faltó definir el parametro (funcionID).";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }
            int EventoID = 0;
            try
            {
                int.TryParse(eID, out EventoID);
            }
            catch
            {
                Error Error = new Error();
                Error.Code = 2002;
                Error.Message = @"el parametro (funcionID) tiene un formato errado.";
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
            }
            #endregion
            // As in OrganizacionDonacionPorFuncion, the CORS headers are added only after
            // validation succeeds.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");
            DateTime now = DateTime.UtcNow;
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                // FirstOrDefault gives false for an unknown event, which then takes the normal
                // path below.
                var isTour = db.Eventos.Where(ev => ev.ID == EventoID).Select(ev => ev.esTour).FirstOrDefault();
                if (isTour)
                {
                    // For a tour, the downloaded document is deserialized straight into the result
                    // type, and every computation below is skipped. A download or parse error ends
                    // in the 204 fault.
                    using (WebClient wc = new WebClient())
                    {
                        var json = wc.DownloadString("http://tours.example/json/tour" + EventoID + ".json");
                        DatosGeneralesParaListadoSkin datosGenerales = JsonConvert.DeserializeObject<DatosGeneralesParaListadoSkin>(json);
                        return datosGenerales;
                    }
                }

                // The stored procedure supplies one row per function, and nulls fall back to 0,
                // DateTime.Now or false. Agotado is true only when CantidadDisponible is exactly
                // 0. A null count is therefore not marked agotado, yet it still reports 0
                // available.
                var funcionesBase = db.FuncionPorEventoConAgotadosSkinV2(EventoID).Select(fn => new FuncionSkin
                {
                    Fecha = (DateTime)Comun.DateTimeWithZone(fn.fecha ?? DateTime.Now, TimeZoneInfo.FindSystemTimeZoneById(fn.timezonenombre)),
                    ID = fn.funcionID ?? 0,
                    TimeZoneNombre = fn.timezonenombre,
                    EventoID = fn.eventoid ?? 0,
                    EventoNombre = fn.eventoNombre,
                    Extra = fn.extra,
                    CiudadNombre = fn.cidudadNombre,
                    RecintoNombre = fn.recintoNombre,
                    ISO = fn.iso,
                    googleMaps = fn.googleMaps,
                    calle1 = fn.calle1,
                    calle2 = fn.calle2,
                    ZipCode = fn.zipcode,
                    Agotado = fn.CantidadDisponible == 0 ? true : false,
                    MapaWebID = fn.mapawebid ?? 0,
                    MapaSVGID = fn.mapasvgid ?? 0,
                    CantidadDisponible = fn.CantidadDisponible ?? 0,
                    RecintoID = fn.recintoid ?? 0,
                    PaisNombreIngles = fn.paisNombre,
                    SalaNombre = fn.SalaNombre,
                    WaitList = false,
                    Descripcioncorta = fn.descripcionCorta,
                    Paypal = fn.paypal ?? false // para paypal
                }).ToList();
                
                // simboloMoneda keeps the first symbol seen, and moneda turns true as soon as a
                // later function reports a different one. Example: symbols A, A, B give Moneda A
                // and MultiplesMonedas true.
                var moneda = false;
                var simboloMoneda = string.Empty;

                // Each pass makes one call for the currency symbol and one stored-procedure call
                // for the lowest price, so the number of database calls grows with the number of
                // functions.
                foreach (var funcion in funcionesBase)
                {
                    ZALLADOR.Model.Comun.TryGetCurrencySymbol(funcion.ISO, out string symbol);
                    funcion.MonedaSimbolo = symbol;
                    if (simboloMoneda == string.Empty) simboloMoneda = symbol;
                    else if (simboloMoneda != symbol) moneda = true;
                    // When the procedure returns no row, FirstOrDefault gives the default value of
                    // the price type.
                    funcion.MenorPrecio = db.SP_ObtenerMenorPrecioPorFuncion(funcion.ID).Select(te => te.Precio).FirstOrDefault();
                }

                // Every summary below assumes at least one function exists. With an empty list,
                // First throws and the request ends in the 204 fault.
                datos.funciones = funcionesBase.OrderBy(f => f.Fecha).ToArray();
                // Locaciones holds each googleMaps value once.
                datos.Locaciones = funcionesBase.Select(fn => fn.googleMaps).ToList().Distinct().ToArray();
                // Desde and Hasta are the earliest and latest local dates. The sort uses converted
                // values, so functions in different zones compare by wall-clock time.
                datos.Desde = funcionesBase.OrderBy(fn => fn.Fecha).Select(fn => fn.Fecha).ToList().First();
                datos.Hasta = funcionesBase.OrderBy(fn => fn.Fecha).Select(fn => fn.Fecha).ToList().Last();
                // PrecioDesde is the smallest MenorPrecio across all functions, including any that
                // fell back to the default value.
                datos.PrecioDesde = funcionesBase.OrderBy(fn => fn.MenorPrecio).Select(fn => fn.MenorPrecio).ToList().First();
                // Address, city and venue come from the first function in the procedure's order,
                // not in date order.
                datos.Direccion = funcionesBase.First().calle1 + " " + funcionesBase.First().calle2;
                datos.MultiplesMonedas = moneda;
                datos.Moneda = simboloMoneda;
                datos.Ciudad = funcionesBase.First().CiudadNombre;
                datos.Venue = funcionesBase.First().RecintoNombre;

                return datos;
            }
            catch (Exception ex)
            {
                Error Error = new Error();
                Error.Code = 0;
                Error.Message = ex.Message;
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        [WebGet(UriTemplate = "FuncionesTotalesReportes?eventoID={eID}&usuarioID={uID}&PaisID={pID}", ResponseFormat = WebMessageFormat.Json)]
        public DropDown[] FuncionesTotalesReportes(string uID, string eID, string pID)
        {
            // These headers are set before validation, so they are sent even on a BadRequest
            // fault.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");
            DatabaseDataContext db = new DatabaseDataContext();
            DateTime now = Comun.ObtenerFechayHora();

            try
            {
                #region Parametros
                // All three values must be present, and each missing one is rejected separately
                // with code 2001.
                if (String.IsNullOrEmpty(uID))
                {
                    Error Error = new Error();
                    Error.Code = 2001;
                    Error.Message = @"Faltó definir el parametro (usuarioID).";
                    throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
                }

                if (String.IsNullOrEmpty(eID))
                {
                    Error Error = new Error();
                    Error.Code = 2001;
                    Error.Message = @"Faltó definir el parametro (EventoID).";
                    throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
                }

                if (String.IsNullOrEmpty(pID))
                {
                    Error Error = new Error();
                    Error.Code = 2001;
                    Error.Message = @"Faltó definir el parametro (PaisID).";
                    throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
                }
                // As elsewhere, a non-numeric value is not rejected. TryParse leaves it at 0.
                int Usuario = 0;
                int eventoID = 0;
                try
                {
                    int.TryParse(uID, out Usuario);
                }
                catch
                {
                    Error Error = new Error();
                    Error.Code = 2002;
                    Error.Message = @"el parametro (usuarioID) tiene un formato errado.";
                    throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
                }
                try
                {
                    int.TryParse(eID, out eventoID);
                }
                catch
                {
                    Error Error = new Error();
                    Error.Code = 2002;
                    Error.Message = @"el parametro (eventoID) tiene un formato errado.";
                    throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
                }
                int PaisID = 0;
                try
                {
                    int.TryParse(pID, out PaisID);
                }
                catch
                {
                    Error Error = new Error();
                    Error.Code = 2002;
                    Error.Message = @"el parametro (PaisID) tiene un formato errado.";
                    throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.BadRequest);
                }
                #endregion


                // The sort uses the stored fecha before conversion. Each label is the converted
                // date formatted with ToString's default format, and a null ID becomes value 0.
                var Funciones = db.FuncionesByUsuarioIDEventoIDSinStatus(Usuario, eventoID).OrderBy(f => f.fecha)
                                .Select(f => new DropDown
                                {
                                    label = Comun.DateTimeWithZone(f.fecha ?? DateTime.Now, TimeZoneInfo.FindSystemTimeZoneById(f.TimeZone)).ToString(),
                                    value = f.ID ?? 0
                                });


                List<DropDown> lstDrop;

                lstDrop = new List<DropDown>();
                lstDrop.Add(new DropDown() { label = "Seleccionar Todos", value = 0 });
                // ComparadorDropDown removes duplicates among the function rows before they are
                // appended after the leading entry.
                var drop = Funciones.ToList().Distinct(new ComparadorDropDown()).ToList();
                lstDrop.AddRange(drop);

                DropDown[] result = lstDrop.ToArray();
                return result;

            }
            catch (Exception ex)
            {
                Error Error = new Error();
                Error.Code = 0;
                Error.Message = ex.Message;
                throw new WebFaultException<Error>(Error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }
    }
}
