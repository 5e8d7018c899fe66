/*
 * Exposes rooms (Sala rows) as a per-call JSON web service: Obtener lists the rooms of one venue,
 * Agregar inserts a room and Actualizar updates one while logging per-field change history. Each
 * method creates its own DatabaseDataContext and disposes it in a finally block, so no database
 * state survives between requests. Room maps travel as Base64 strings and are stored as binary.
 * Request problems become WebFaultException carrying an Objetos.Error with a numeric code and a
 * message. Actualizar saves inside an explicit transaction and passes the change history to the
 * shared handler only after the commit.
 */
using ZALLADOR.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;

namespace ZALLADOR.Servicios.Montaje
{
    [ServiceContract]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class SgbSala
    {
        /// <summary>
        /// Fetched through DemonioHandler.GetInstance whenever an instance is created, which with
        /// PerCall means on every request; only Actualizar uses it, to pass on change history.
        /// </summary>
        private DemonioHandler manejador = DemonioHandler.GetInstance();

        /// <summary>
        /// Handles a request such as GET Obtener?recintoID=5 and returns a JSON array of every room
        /// whose RecintoID is 5, or an empty array when there are none.
        /// </summary>
        [WebGet(UriTemplate = "Obtener?recintoID={rID}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Sala[] Obtener(string rID) 
        {
            // Stays 0 when parsing fails, because TryParse writes 0 to its out argument on
            // failure.
            int recintoID = 0;

            // A missing or empty parameter is rejected with HTTP 400 and code 2001 before any
            // database work.
            if (string.IsNullOrEmpty(rID))
            {
                var err = new Objetos.Error();
                err.Code = 2001;
                err.Message = "Faltó definir el parametro\u00A0(recintoID).";
                throw new WebFaultException<Objetos.Error>(
                        err,
                        HttpStatusCode.BadRequest);
            }

            try
            {
                // The boolean result is ignored, so a non-numeric value such as "x1" leaves
                // recintoID at 0 and the query runs for RecintoID 0.
                Int32.TryParse(rID, out recintoID);
            }
            catch
            {
                var err = new Objetos.Error();
                err.Code = 2002;
                err.Message = "el parametro\u00A0(recintoID) tiene un formato errado.";
                throw new WebFaultException<Objetos.Error>(
                        err,
                        HttpStatusCode.BadRequest);
            }


            var dataContext = new DatabaseDataContext();

            try
            {
                // The query is deferred and runs only at ToArray inside this try, so database
                // errors reach the catch below. A null Mapa stays null and any other map is
                // Base64-encoded. Status comes from the related status row's Descripcion.
                var query = from s in dataContext.Salas
                                .Where(s => s.RecintoID == recintoID)
                            select new Objetos.Sala
                            {
                                Capacidad = s.Capacidad,
                                ID = s.ID,
                                Mapa = s.Mapa == null ? null : Convert.ToBase64String(s.Mapa.ToArray()),
                                Nombre = s.Nombre,
                                RecintoID = recintoID,
                                Status = s.Status.Descripcion,
                                StatusID = s.StatusID,
                                TipoNumeracion = s.TipoNumeracion,
                            };

                // ToArray runs the query before the finally block disposes the context; a lazy
                // result enumerated after disposal could not reach the database.
                return query.ToArray();
            }
            catch (Exception ex)
            {
                // Any failure while reading is reported with code 0, the exception message and
                // status NoContent.
                var err = new Objetos.Error();
                err.Code = 0;
                err.Message = ex.Message;
                throw new WebFaultException<Objetos.Error>(
                        err,
                        HttpStatusCode.NoContent);
            }
            finally
            {
                dataContext.Dispose();
            }
        }        

        /// <summary>
        /// Expects a form collection whose "sala" entry holds an Objetos.Sala as JSON, and returns
        /// the ID of the new row.
        /// </summary>
        [WebInvoke(UriTemplate="Agregar", Method="POST", ResponseFormat=WebMessageFormat.Json)]
        public int Agregar(NameValueCollection nvc)
        {
            // A null collection, or one with no keyed entries, is treated as a missing "sala" and
            // answered with HTTP 400 and code 2001.
            string salaJSON = (nvc != null && nvc.HasKeys()) ? nvc["sala"] : string.Empty;

            if (string.IsNullOrEmpty(salaJSON))
            {
                var err = new Objetos.Error();
                err.Code = 2001;
                err.Message = "Faltó definir el parametro\u00A0(sala).";
                throw new WebFaultException<Objetos.Error>(
                        err,
                        HttpStatusCode.BadRequest);
            }

            // Deserialization runs outside the try below, so an exception from malformed JSON is
            // not turned into the 0 return.
            var sala = JsonConvert.DeserializeObject<Objetos.Sala>(salaJSON);

            var dataContext = new DatabaseDataContext();

            try
            {                
                // The ID is not copied from the input; the row's ID is read back after the insert.
                // An empty or null Mapa is stored as null.
                var nsala = new ZALLADOR.Model.Sala
                {
                    Nombre = sala.Nombre,
                    Capacidad = sala.Capacidad,
                    TipoNumeracion = sala.TipoNumeracion,
                    Mapa = !string.IsNullOrEmpty(sala.Mapa) ? Convert.FromBase64String(sala.Mapa) : null,
                    RecintoID = sala.RecintoID,
                    StatusID = sala.StatusID,
                };

                dataContext.Salas.InsertOnSubmit(nsala);
                dataContext.SubmitChanges();
                // Returns the ID that SubmitChanges has filled in on the inserted entity.
                return nsala.ID;

            }
            catch 
            {
                // Any failure during conversion or insert, such as invalid Base64 in Mapa, yields
                // 0, so callers must treat 0 as "not created".
                return 0;
            }
            finally
            {
                dataContext.Dispose();
            }
        }

        /// <summary>
        /// Returns true once the transaction commits; failures are reported as a fault instead of
        /// false.
        /// </summary>
        [WebInvoke(UriTemplate = "Actualizar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool Actualizar(NameValueCollection nvc)
        {
            string salaJSON = (nvc != null && nvc.HasKeys()) ? nvc["sala"] : string.Empty;

            if (string.IsNullOrEmpty(salaJSON))
            {
                var err = new Objetos.Error();
                err.Code = 2001;
                err.Message = "Faltó definir el parametro\u00A0(sala).";
                throw new WebFaultException<Objetos.Error>(
                        err,
                        HttpStatusCode.BadRequest);
            }

            // sala.ID selects the row to update, and sala.UsuarioID is recorded as the author of
            // every history entry.
            var sala = JsonConvert.DeserializeObject<Objetos.Sala>(salaJSON);

            bool flagCambio = false;
            List<ZALLADOR.Objetos.HistorialDeCambio> historioDeCambios = new List<Objetos.HistorialDeCambio>();


            var dataContext = new DatabaseDataContext();

            // One timestamp is shared by all history entries and by LastModified, so they match
            // exactly.
            var now = Comun.ObtenerFechayHora();

            // The connection is opened and the transaction assigned to the context so that the
            // SubmitChanges calls below run inside it and can be committed or rolled back here.
            dataContext.Connection.Open();
            dataContext.Transaction = dataContext.Connection.BeginTransaction();

            try
            {

                // First throws when no room has this ID; the catch then rolls back and reports a
                // fault.
                var asiento = dataContext.Salas.Where(sa => sa.ID == sala.ID).First();

                // Each tracked field follows the same steps: compare, log old and new values as
                // strings, then assign. For example, Capacidad 100 changed to 120 logs Campo
                // "Capacidad", DatoAnterior "100" and DatoNuevo "120".
                if (asiento.Capacidad != sala.Capacidad)
                {

                    flagCambio = true;

                    var datoCambio = new Objetos.HistorialDeCambio
                    {
                        DatoNuevo = sala.Capacidad.ToString(),
                        Campo = "Capacidad",
                        DatoAnterior = asiento.Capacidad.ToString(),
                        Fecha = now,
                        StatusID = (int)EstatusDato.Valido,
                        Tabla = "Sala",
                        TablaRegistrioID = sala.ID,
                        UsuarioID = sala.UsuarioID,
                    };
                    historioDeCambios.Add(datoCambio);

                    asiento.Capacidad = sala.Capacidad;
                }
                if (asiento.Nombre != sala.Nombre)
                {

                    flagCambio = true;

                    var datoCambio = new Objetos.HistorialDeCambio
                    {
                        DatoNuevo = sala.Nombre.ToString(),
                        Campo = "Nombre",
                        DatoAnterior = asiento.Nombre.ToString(),
                        Fecha = now,
                        StatusID = (int)EstatusDato.Valido,
                        Tabla = "Sala",
                        TablaRegistrioID = sala.ID,
                        UsuarioID = sala.UsuarioID,
                    };
                    historioDeCambios.Add(datoCambio);

                    asiento.Nombre = sala.Nombre;
                }
                if (asiento.RecintoID != sala.RecintoID)
                {

                    flagCambio = true;

                    var datoCambio = new Objetos.HistorialDeCambio
                    {
                        DatoNuevo = sala.RecintoID.ToString(),
                        Campo = "RecintoID",
                        DatoAnterior = asiento.RecintoID.ToString(),
                        Fecha = now,
                        StatusID = (int)EstatusDato.Valido,
                        Tabla = "Sala",
                        TablaRegistrioID = sala.ID,
                        UsuarioID = sala.UsuarioID,
                    };
                    historioDeCambios.Add(datoCambio);

                    asiento.RecintoID = sala.RecintoID;
                }
                if (asiento.StatusID != sala.StatusID)
                {

                    flagCambio = true;

                    var datoCambio = new Objetos.HistorialDeCambio
                    {
                        DatoNuevo = sala.StatusID.ToString(),
                        Campo = "StatusID",
                        DatoAnterior = asiento.StatusID.ToString(),
                        Fecha = now,
                        StatusID = (int)EstatusDato.Valido,
                        Tabla = "Sala",
                        TablaRegistrioID = sala.ID,
                        UsuarioID = sala.UsuarioID,
                    };
                    historioDeCambios.Add(datoCambio);

                    asiento.StatusID = sala.StatusID;
                }
                if (asiento.TipoNumeracion != sala.TipoNumeracion)
                {

                    flagCambio = true;

                    var datoCambio = new Objetos.HistorialDeCambio
                    {
                        DatoNuevo = sala.TipoNumeracion.ToString(),
                        Campo = "TipoNumeracion",
                        DatoAnterior = asiento.TipoNumeracion.ToString(),
                        Fecha = now,
                        StatusID = (int)EstatusDato.Valido,
                        Tabla = "Sala",
                        TablaRegistrioID = sala.ID,
                        UsuarioID = sala.UsuarioID,
                    };
                    historioDeCambios.Add(datoCambio);

                    asiento.TipoNumeracion = sala.TipoNumeracion;
                }

               
                // Mapa is not tracked: it never sets flagCambio or adds history, and an empty
                // value keeps the stored map. A change to the map alone is therefore saved without
                // touching LastModified.
                if (!string.IsNullOrEmpty(sala.Mapa))

                       asiento.Mapa = Convert.FromBase64String(sala.Mapa);


                // LastModified is updated only when a tracked field changed. History goes to
                // manejador only after Commit, so only changes that were persisted are logged.
                if (flagCambio)
                {

                    asiento.LastModified = now;

                    dataContext.SubmitChanges();

                    dataContext.Transaction.Commit();

                    manejador.HistoriaDeCambios(historioDeCambios.ToArray());

                }
                else
                {
                    // Still submits and commits, which is how a map-only change gets saved.
                    dataContext.SubmitChanges();
                    dataContext.Transaction.Commit();
                }


                return true;

            }
            catch (Exception ex)
            {
                // Undoes any pending changes in the transaction, then reports the failure with
                // code 0 and the exception message.
                dataContext.Transaction.Rollback();
                var err = new Objetos.Error();
                err.Code = 0;
                err.Message = ex.Message;
                throw new WebFaultException<Objetos.Error>(
                        err,
                        HttpStatusCode.NoContent);
            }
            finally
            {
                // Runs after commit or rollback on every path, including after the fault is
                // thrown.
                dataContext.Dispose();
            }
        }

    }
}
