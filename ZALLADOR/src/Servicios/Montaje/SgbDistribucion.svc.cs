/*
 * Exposes a per-call WCF REST service that lists, inserts and updates Distribucion rows of a sala
 * through a LINQ to SQL DatabaseDataContext and returns JSON. The three GET operations share one
 * flow: reject a missing salaID with error 2001, parse it, query the rows with that SalaID and
 * project them into lighter transport objects. Agregar and Actualizar read a form field holding a
 * JSON Distribucion, and both push any new image to the CDN in two sizes. Actualizar also records
 * per-field change history through the DemonioHandler. Every failure is reported as an
 * Objetos.Error fault.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using ZALLADOR.Model;
using Objetos = ZALLADOR.Objetos;

namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// PerCall builds a fresh instance for each request, so no request state survives between
    /// calls; each new instance gets its handler again from DemonioHandler.GetInstance.
    /// </summary>
    [ServiceContract]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [AspNetCompatibilityRequirements(RequirementsMode = System.ServiceModel.Activation.AspNetCompatibilityRequirementsMode.Allowed)]
    public class SgbDistribucion
    { 
         /// <summary>
         /// Used only by Actualizar, which passes it the queued change history after a successful
         /// commit.
         /// </summary>
         private Model.DemonioHandler manejador = Model.DemonioHandler.GetInstance();
        [WebGet(UriTemplate = "Obtener?salaID={sID}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Distribucion[] Obtener(string sID)
        {
            
            // An absent or empty salaID query value ends the request with HTTP 400 and error code
            // 2001 before any database work.
            if (string.IsNullOrEmpty(sID))
            {
                var er = new Objetos.Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro\u00A0(salaID).";
                throw new WebFaultException<Objetos.Error>(er, HttpStatusCode.BadRequest);
            }

            var salaID = 0;
            try
            {
                int.TryParse(sID, out salaID);
            }
            catch
            {
                var er = new Objetos.Error();
                er.Code = 2002;
                er.Message = "el parametro\u00A0(salaID) tiene un formato errado.";
                throw new WebFaultException<Objetos.Error>(er, HttpStatusCode.BadRequest);
            }

            // The context is disposed in the finally block whether the query succeeds or throws.
            var db = new DatabaseDataContext();
            try
            {
                // ToArray runs the query right here. A deferred query returned unenumerated would
                // only run after the finally block had disposed the context.
                return (from d in db.Distribucions
                        where d.SalaID == salaID
                        select new Objetos.Distribucion
                        {
                            // Status comes from the related Status row's Descripcion. A null
                            // MapaWebID is sent as 0, so clients never receive a null map id.
                            ID = d.ID,
                            Nombre = d.Nombre,
                            Numerada = d.Numerada,
                            ConMapaHTML = d.ConMapaHTML,
                            SalaID = d.SalaID,
                            Status = d.Status.Descripcion,
                            StatusID = d.StatusID,
                            MapaWebID = d.MapaWebID ?? 0
                        }).ToArray();
            }
            catch (Exception ex)
            {
                // Any database or mapping failure becomes error code 0 carrying the exception
                // message. It is sent with status 204 NoContent, not a server error status.
                var exc = new Objetos.Error();
                exc.Code = 0;
                exc.Message = ex.Message;
                throw new WebFaultException<Objetos.Error>(exc, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Same validation and query as Obtener, with a slimmer projection: it adds MapaSVGID (null
        /// sent as 0) and leaves Numerada, ConMapaHTML, SalaID and MapaWebID unset.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerComboBox?salaID={sID}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Distribucion[] ObtenerComboBox(string sID)
        {

            if (string.IsNullOrEmpty(sID))
            {
                var er = new Objetos.Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro\u00A0(salaID).";
                throw new WebFaultException<Objetos.Error>(er, HttpStatusCode.BadRequest);
            }

            var salaID = 0;
            try
            {
                int.TryParse(sID, out salaID);
            }
            catch
            {
                var er = new Objetos.Error();
                er.Code = 2002;
                er.Message = "el parametro\u00A0(salaID) tiene un formato errado.";
                throw new WebFaultException<Objetos.Error>(er, HttpStatusCode.BadRequest);
            }

            var db = new DatabaseDataContext();
            try
            {
                return (from d in db.Distribucions
                        where d.SalaID == salaID
                        select new Objetos.Distribucion
                        {
                            ID = d.ID,
                            Nombre = d.Nombre,
                            StatusID = d.StatusID,
                            Status = d.Status.Descripcion,
                            MapaSVGID = d.MapaSVGID ?? 0
                        }).ToArray();
            }
            catch (Exception ex)
            {
                var exc = new Objetos.Error();
                exc.Code = 0;
                exc.Message = ex.Message;
                throw new WebFaultException<Objetos.Error>(exc, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Same flow again, projecting each row to a BaseSGB with only ID and Nombre.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerComboBoxSGB?salaID={sID}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.BaseSGB[] ObtenerComboBoxSGB(string sID)
        {
            if (string.IsNullOrEmpty(sID))
            {
                var er = new Objetos.Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro\u00A0(salaID).";
                throw new WebFaultException<Objetos.Error>(er, HttpStatusCode.BadRequest);
            }

            var salaID = 0;
            try
            {
                int.TryParse(sID, out salaID);
            }
            catch
            {
                var er = new Objetos.Error();
                er.Code = 2002;
                er.Message = "el parametro\u00A0(salaID) tiene un formato errado.";
                throw new WebFaultException<Objetos.Error>(er, HttpStatusCode.BadRequest);
            }

            var db = new DatabaseDataContext();
            try
            {
                return (from d in db.Distribucions
                        where d.SalaID == salaID
                        select new Objetos.BaseSGB
                        {
                            ID = d.ID,
                            Nombre = d.Nombre
                        }).ToArray();
            }
            catch (Exception ex)
            {
                var exc = new Objetos.Error();
                exc.Code = 0;
                exc.Message = ex.Message;
                throw new WebFaultException<Objetos.Error>(exc, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        [WebInvoke(Method = "POST", UriTemplate = "Agregar", ResponseFormat = WebMessageFormat.Json)]
        public int Agregar(System.Collections.Specialized.NameValueCollection nvc)
        {
            // A null collection, or one with no keys, yields an empty string, which the check
            // below turns into error 2001. The JSON is deserialized before that check runs.
            var strDistribucion = (nvc != null && nvc.HasKeys()) ? nvc["distribucion"] : "";
            var distribucion = Newtonsoft.Json.JsonConvert.DeserializeObject<Objetos.Distribucion>(strDistribucion); 

            if (string.IsNullOrEmpty(strDistribucion))
            {
                var er = new Objetos.Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro\u00A0(distribucion).";
                throw new WebFaultException<Objetos.Error>(er, HttpStatusCode.BadRequest);
            }

            var db = new DatabaseDataContext();
            // The timestamp is taken once, so the stored LastModified and the timestamp string
            // passed to the CDN uploads match.
            var LastModiefied = Comun.ObtenerFechayHora();
            try
            {
                // Convert.FromBase64String throws FormatException on malformed Base64, which lands
                // in the catch below as error code 0. A null or empty Imagen stores null.
                var dis = new Distribucion
                {
                    LastModified = LastModiefied,
                    Nombre = distribucion.Nombre,
                    Numerada = distribucion.Numerada,
                    ConMapaHTML = distribucion.ConMapaHTML, 
                    Imagen = !string.IsNullOrEmpty(distribucion.Imagen) ? Convert.FromBase64String(distribucion.Imagen) : null,
                    SalaID = distribucion.SalaID,
                    StatusID = distribucion.StatusID
                };

                // SubmitChanges writes the row before any upload. The uploads and the return value
                // then read dis.ID as it stands after the insert.
                db.Distribucions.InsertOnSubmit(dis);
                db.SubmitChanges();

                if (!string.IsNullOrEmpty(distribucion.Imagen))
                {
                    // MapPath is resolved here on the request thread because HttpContext.Current
                    // is not guaranteed on the pool threads that Parallel.Invoke may use.
                    var path = System.Web.HttpContext.Current.Server.MapPath("../");
                    // The 350x350 and 500x500 uploads run concurrently, and Parallel.Invoke
                    // returns only when both finish. A failure in either one arrives as an
                    // AggregateException handled by the catch, after the row has already been
                    // saved.
                    System.Threading.Tasks.Parallel.Invoke(() =>
                    {
                        // The hh in the format is a 12-hour clock, so an hour of 14 appears as 02
                        // in the string passed to UploadToCdn.
                        Model.CdnImages.UploadToCdn(path, "Distribucion", dis.Imagen.ToArray(), dis.LastModified.ToString("dd-MM-yyyy hh:mm:ss"), dis.ID, 350, 350);
                    }, () =>
                    {
                        Model.CdnImages.UploadToCdn(path, "Distribucion", dis.Imagen.ToArray(), dis.LastModified.ToString("dd-MM-yyyy hh:mm:ss"), dis.ID, 500, 500);
                    });
                }

                return dis.ID;
            }
            catch (Exception ex)
            {
                var exc = new Objetos.Error();
                exc.Code = 0;
                exc.Message = ex.Message;
                throw new WebFaultException<Objetos.Error>(exc, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        [WebInvoke(Method = "POST", UriTemplate = "Actualizar", ResponseFormat = WebMessageFormat.Json)]
        public Boolean Actualizar(System.Collections.Specialized.NameValueCollection nvc)
        {
            var strDistribucion = (nvc != null && nvc.HasKeys()) ? nvc["distribucion"] : "";
            var distribucion = Newtonsoft.Json.JsonConvert.DeserializeObject<Objetos.Distribucion>(strDistribucion);

            if (string.IsNullOrEmpty(strDistribucion))
            {
                var er = new Objetos.Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro\u00A0(distribucion).";
                throw new WebFaultException<Objetos.Error>(er, HttpStatusCode.BadRequest);
            }

            var hubocambio = false;
            var HistorialDeCambios = new List<Objetos.HistorialDeCambio>();
            // The connection is opened and the transaction begun by hand so that every
            // SubmitChanges below runs inside it and the catch can roll all of it back.
            var db = new DatabaseDataContext();
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();
            // One timestamp serves every history entry and the new LastModified, so all entries
            // from one update share the same Fecha.
            var currentDate = Comun.ObtenerFechayHora();
            try
            {
                // First throws when no row has the given ID. The catch then rolls back and reports
                // error code 0.
                var dRow = (from dis in db.Distribucions
                            where dis.ID == distribucion.ID
                            select dis).First();

                // Each tracked field follows the same pattern: when it differs, mark a change,
                // queue a history entry with the old and new values as strings, then copy the new
                // value onto the row. For example, renaming A to B queues Campo Nombre with
                // DatoAnterior A and DatoNuevo B.
                if (dRow.Nombre != distribucion.Nombre)
                {
                    hubocambio = true;
                    var history = new Objetos.HistorialDeCambio()
                    {
                        DatoNuevo = distribucion.Nombre.ToString(),
                        Campo = "Nombre",
                        DatoAnterior = dRow.Nombre.ToString(),
                        Fecha = currentDate,
                        StatusID = 19,
                        Tabla = "distribucion",
                        TablaRegistrioID = distribucion.ID,
                        UsuarioID = distribucion.UsuarioID
                    };
                    HistorialDeCambios.Add(history);
                    dRow.Nombre = distribucion.Nombre;
                }

                if (dRow.Numerada != distribucion.Numerada)
                {
                    hubocambio = true;
                    var history = new Objetos.HistorialDeCambio()
                    {
                        DatoNuevo = distribucion.Numerada.ToString(),
                        Campo = "Numerada",
                        DatoAnterior = dRow.Numerada.ToString(),
                        Fecha = currentDate,
                        StatusID = 19,
                        Tabla = "distribucion",
                        TablaRegistrioID = distribucion.ID,
                        UsuarioID = distribucion.UsuarioID
                    };
                    HistorialDeCambios.Add(history);
                    dRow.Numerada = distribucion.Numerada;
                }
                 
                if (dRow.ConMapaHTML != distribucion.ConMapaHTML)
                {
                    hubocambio = true;
                    var history = new Objetos.HistorialDeCambio()
                    {
                        DatoNuevo = distribucion.ConMapaHTML.ToString(),
                        Campo = "ConMapaHTML",
                        DatoAnterior = dRow.ConMapaHTML.ToString(),
                        Fecha = currentDate,
                        StatusID = 19,
                        Tabla = "distribucion",
                        TablaRegistrioID = distribucion.ID,
                        UsuarioID = distribucion.UsuarioID
                    };
                    HistorialDeCambios.Add(history);
                    dRow.ConMapaHTML = distribucion.ConMapaHTML;
                }

                // Changing SalaID moves the distribution to another sala, so it drops out of the
                // GET results for the old salaID.
                if (dRow.SalaID != distribucion.SalaID)
                {
                    hubocambio = true;
                    var history = new Objetos.HistorialDeCambio()
                    {
                        DatoNuevo = distribucion.SalaID.ToString(),
                        Campo = "SalaID",
                        DatoAnterior = dRow.SalaID.ToString(),
                        Fecha = currentDate,
                        StatusID = 19,
                        Tabla = "distribucion",
                        TablaRegistrioID = distribucion.ID,
                        UsuarioID = distribucion.UsuarioID
                    };
                    HistorialDeCambios.Add(history);
                    dRow.SalaID = distribucion.SalaID;
                }

                if (dRow.StatusID != distribucion.StatusID)
                {
                    hubocambio = true;
                    var history = new Objetos.HistorialDeCambio()
                    {
                        DatoNuevo = distribucion.StatusID.ToString(),
                        Campo = "StatusID",
                        DatoAnterior = dRow.StatusID.ToString(),
                        Fecha = currentDate,
                        StatusID = 19,
                        Tabla = "distribucion",
                        TablaRegistrioID = distribucion.ID,
                        UsuarioID = distribucion.UsuarioID
                    };
                    HistorialDeCambios.Add(history);
                    dRow.StatusID = distribucion.StatusID;
                }

                // An empty Imagen leaves the stored image as it is, so an update can replace an
                // image but never clear one.
                if (!string.IsNullOrEmpty(distribucion.Imagen))
                {
                    var newimageconv = Convert.FromBase64String(distribucion.Imagen);
                    // SequenceEqual compares the bytes one by one, so resending the same image
                    // skips the upload. A row with no stored image always counts as changed.
                    if (dRow.Imagen == null || !Enumerable.SequenceEqual(dRow.Imagen.ToArray(), newimageconv))
                    {
                        var path = System.Web.HttpContext.Current.Server.MapPath("../");
                        dRow.Imagen = newimageconv;
                        // These uploads run before the commit and before LastModified is refreshed
                        // below, so they use the row's previous LastModified value. An image
                        // change does not set hubocambio, so it adds no history entry and does not
                        // move LastModified.
                        System.Threading.Tasks.Parallel.Invoke(() =>
                        {
                            Model.CdnImages.UploadToCdn(path, "Distribucion", dRow.Imagen.ToArray(), dRow.LastModified.ToString("dd-MM-yyyy hh:mm:ss"), dRow.ID, 350, 350);
                        }, () =>
                        {
                            Model.CdnImages.UploadToCdn(path, "Distribucion", dRow.Imagen.ToArray(), dRow.LastModified.ToString("dd-MM-yyyy hh:mm:ss"), dRow.ID, 500, 500);
                        });
                    }
                }

                // History goes to the handler only after the commit succeeds, so it is never sent
                // for a rolled-back update.
                if (hubocambio)
                {
                    dRow.LastModified = currentDate;
                    db.SubmitChanges();
                    db.Transaction.Commit();
                    manejador.HistoriaDeCambios(HistorialDeCambios.ToArray());
                }
                else
                {
                    // The row is still submitted and committed here, so an image-only change is
                    // saved and the open transaction is closed.
                    db.SubmitChanges();
                    db.Transaction.Commit();
                }
                return true;
            }
            catch (Exception ex)
            {
                // Undoes every pending write in the transaction. CDN uploads already made are not
                // undone.
                db.Transaction.Rollback();
                var exc = new Objetos.Error();
                exc.Code = 0;
                exc.Message = ex.Message;
                throw new WebFaultException<Objetos.Error>(exc, HttpStatusCode.NoContent);
            }
            finally
            {
                // Disposing the context also releases the connection that was opened by hand
                // above.
                db.Dispose();
            }
        }
    }
}
