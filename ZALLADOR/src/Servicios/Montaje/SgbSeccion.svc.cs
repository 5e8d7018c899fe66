/*
 * Exposes a REST service over the Seccion table that lists the sections of a zone, inserts a
 * section and updates one while logging changes to four fields. Obtener only reads and disposes
 * its context in finally. Agregar and Actualizar receive form data whose "seccion" entry holds
 * JSON for an Objetos.Seccion. Each opens its own connection, runs every write inside one explicit
 * transaction, and either commits or rolls back, then clears the transaction, closes and disposes.
 * Agregar also pushes the image to the CDN in two sizes before committing. Actualizar hands the
 * change history to the shared handler only after its commit.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using System.Data.Linq;
using System.Net;
using System.Web;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Seccion = ZALLADOR.Objetos.Seccion;
using HistorialDeCambio = ZALLADOR.Objetos.HistorialDeCambio;


namespace ZALLADOR.Servicios.Montaje
{
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbSeccion
    {
        /// <summary>
        /// Initialized each time an instance is built; with PerCall that is once per request, and
        /// only Actualizar uses it.
        /// </summary>
        DemonioHandler manejador = DemonioHandler.GetInstance();

        /// <summary>
        /// Called as GET Obtener?zonaID=n and answers with a JSON array, empty when the zone has no
        /// sections.
        /// </summary>
        [WebGet(UriTemplate = "Obtener?zonaID={zID}", ResponseFormat = WebMessageFormat.Json)]
        public Seccion[] Obtener(string zID)
        {
            #region Validar filtros
            int zonaID = 0;
            Error e;
            // Both a missing and an empty query value end here as a 400 fault with code 2001.
            if (string.IsNullOrEmpty(zID))
            {
                e = new Error();
                e.Code = 2001;
                e.Message = "Faltó definir el parametro" + '\u00A0' + "(zonaID).";

                throw new WebFaultException<Error>(e, System.Net.HttpStatusCode.BadRequest);
            }

            try 
            {
                // On text that is not an integer, TryParse returns false and sets zonaID to 0, and
                // the query below then filters on 0.
                int.TryParse(zID, out zonaID);
            }
            catch
            {
                e = new Error();
                e.Code = 2002;
                e.Message = "el parametro" + '\u00A0' + "(zonaID) tiene un formato errado.";

                throw new WebFaultException<Error>(e, System.Net.HttpStatusCode.BadRequest);
            }
            
            #endregion
            DatabaseDataContext db = new DatabaseDataContext();

            try
            {
                // LINQ to SQL turns this projection into one SQL query. TieneMapa becomes a
                // subquery per section that is true when at least one Puesto of that section has
                // StatusID 1. Status is read through the related Status row's Descripcion. ZonaID
                // is taken from the parsed value, which equals the column because of the filter.
                var objs = db.Seccions.Where(se => se.ZonaID == zonaID).Select(se => new Seccion()
                {
                    Capacidad = se.Capacidad,
                    Color = se.Color,
                    TieneMapa = db.Puestos.Where(p => p.SeccionID == se.ID && p.StatusID == 1).Count() > 0,
                    Coordenadas = se.Coordenadas,
                    MostrarMapaInvertido = se.MostrarInvertido,
                    Generado = se.Generado,
                    ID = se.ID,
                    Nombre = se.Nombre,
                    Peso = se.Peso,
                    Puerta = se.Puerta,
                    Status = se.Status.Descripcion,
                    StatusID = se.StatusID,
                    ZonaID = zonaID
                }).ToArray();

                return objs;
            }
            catch( Exception exp) 
            {
                // Any query failure reaches the client as a fault with code 0, the exception text
                // and HTTP status NoContent.
                Error error = new Error();
                error.Code = 0;
                error.Message = exp.Message;

                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                // Runs on both the return and the throw paths, so the context is released either
                // way.
                db.Dispose();
            }
        }

        /// <summary>
        /// Returns the new section's ID, or 0 when anything after validation fails.
        /// </summary>
        [WebInvoke(UriTemplate = "Agregar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public int Agregar(NameValueCollection nvc)
        {
            #region Validar filtros
            // A null or keyless collection yields an empty string; otherwise this is the "seccion"
            // entry, which is null when that key is absent.
            string seccionS = !(nvc != null && nvc.HasKeys()) ? string.Empty : nvc["seccion"];
            // Foto, Imagen and Flash arrive in the JSON as base64 text and are decoded below.
            Seccion seccion = JsonConvert.DeserializeObject<Seccion>(seccionS);
            Error e;
            if (string.IsNullOrEmpty(seccionS))
            {
                e = new Error();
                e.Code = 2001;
                e.Message = "Faltó definir el parametro" + '\u00A0' + "(seccion).";

                throw new WebFaultException<Error>(e, System.Net.HttpStatusCode.BadRequest);
            }
            #endregion
            DatabaseDataContext db = new DatabaseDataContext();
            // The connection is opened and a transaction started by hand so that SubmitChanges
            // runs inside it, and the insert can still be undone if a CDN upload fails afterwards.
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();
            // One timestamp serves as LastModified and as part of the CDN file name, so both carry
            // the same value.
            DateTime now = Comun.ObtenerFechayHora();

            try
            { 
                byte[] foto = null;
                byte[] imagen = null;

                // Null or empty images leave the columns null. Malformed base64 throws
                // FormatException, which the catch turns into a rollback and a 0.
                if (!string.IsNullOrEmpty(seccion.Foto))
                    foto = Convert.FromBase64String(seccion.Foto);

                if (!string.IsNullOrEmpty(seccion.Imagen))
                    imagen = Convert.FromBase64String(seccion.Imagen);
                            
                
                Model.Seccion secc = new Model.Seccion
                {
                    Nombre = seccion.Nombre,
                    Capacidad = seccion.Capacidad,
                    Peso = seccion.Peso,
                    Color = seccion.Color,
                    Puerta = seccion.Puerta,
                    Generado  = seccion.Generado,
                    Foto = foto,
                    Imagen = imagen,
                    Coordenadas = seccion.Coordenadas,
                    MostrarInvertido = seccion.MostrarMapaInvertido,
                    LastModified = now,
                    ZonaID = seccion.ZonaID,
                    StatusID = seccion.StatusID
                };

                if (!string.IsNullOrEmpty(seccion.Flash))
                {
                    secc.Flash = Convert.FromBase64String(seccion.Flash);
                }

                // secc.ID is read after this SubmitChanges, by the uploads and the return value,
                // so it must not be read before it.
                db.Seccions.InsertOnSubmit(secc);
                db.SubmitChanges();

                if (imagen != null)
                {
                    // HttpContext.Current is only set when the service runs in ASP.NET
                    // compatibility mode, which the class attribute allows but does not require.
                    String root = HttpContext.Current.Server.MapPath("../");

                    // The same image goes up twice in parallel, at 200x200 and 150x150, with the
                    // same folder, timestamp and ID. Parallel.Invoke waits for both and rethrows
                    // any failure as an AggregateException, which lands in the catch and rolls
                    // back the insert.
                    Parallel.Invoke(
                        () =>
                        {
                            CdnImages.UploadToCdn(
                                    root,
                                    "Seccion",
                                    imagen,
                                    secc.LastModified.ToString("dd-MM-yyyy hh:mm:ss"),
                                    secc.ID,
                                    200,
                                    200);
                        },
                        () =>
                        {
                            CdnImages.UploadToCdn(
                                    root,
                                    "Seccion",
                                    imagen,
                                    secc.LastModified.ToString("dd-MM-yyyy hh:mm:ss"),
                                    secc.ID,
                                    150,
                                    150);
                        }
                    );
                }

                // The commit comes after both uploads have returned, so the row is kept only if
                // neither upload threw.
                db.Transaction.Commit();
                return secc.ID;
            }
            catch
            {
                // Every failure is reported as the return value 0 rather than as a fault, so
                // callers must treat 0 as failure.
                db.Transaction.Rollback();
                return 0;
            }
            finally
            {
                // The transaction reference is cleared before the connection closes, so the
                // context does not hold a finished transaction.
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }

        /// <summary>
        /// Returns true after a commit and false when any step throws, including a lookup that
        /// finds no section.
        /// </summary>
        [WebInvoke(UriTemplate = "Actualizar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool Actualizar(NameValueCollection nvc)
        {
            #region Validar filtros
            string seccionS = !(nvc != null && nvc.HasKeys()) ? string.Empty : nvc["seccion"];
            Seccion seccion = JsonConvert.DeserializeObject<Seccion>(seccionS);
            
            Error e;
            if (string.IsNullOrEmpty(seccionS))
            {
                e = new Error();
                e.Code = 2001;
                e.Message = "Faltó definir el parametro" + '\u00A0' + "(seccion).";

                throw new WebFaultException<Error>(e, System.Net.HttpStatusCode.BadRequest);
            }
            
            // Only Capacidad, Nombre, Puerta and StatusID set this flag and produce history rows;
            // the other fields are saved without history.
            bool datosCambiados = false;
            List<HistorialDeCambio> hisCambios = new List<HistorialDeCambio>();
            #endregion
            DatabaseDataContext db = new DatabaseDataContext();
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();
            DateTime now = Comun.ObtenerFechayHora();

            try
            {
                // First throws when no row has this ID, which ends in rollback and false.
                Model.Seccion sec = db.Seccions.Where(se => se.ID == seccion.ID).First();

                #region hisCambios

                // Each audited field follows the same pattern. The stored and incoming values are
                // compared and, when they differ, a history row records both as text, with the
                // shared timestamp, StatusID 19, table "seccion", the record ID and the caller's
                // UsuarioID. The incoming value then always replaces the stored one, zero
                // included.
                if (sec.Capacidad != seccion.Capacidad)
                {
                    datosCambiados = true;
                    #region HistorialCambio
                    HistorialDeCambio hisCamCupo = new HistorialDeCambio();
                    hisCamCupo.DatoNuevo = seccion.Capacidad.ToString();
                    hisCamCupo.Campo = "Capacidad";
                    hisCamCupo.DatoAnterior = sec.Capacidad.ToString();
                    hisCamCupo.Fecha = now;
                    hisCamCupo.StatusID = 19;
                    hisCamCupo.Tabla = "seccion";
                    hisCamCupo.TablaRegistrioID = seccion.ID;
                    hisCamCupo.UsuarioID = seccion.UsuarioID;
                    hisCambios.Add(hisCamCupo);
                    #endregion
                    sec.Capacidad = seccion.Capacidad;
                }

                if (sec.Nombre != seccion.Nombre)
                {
                    datosCambiados = true;
                    #region HistorialCambio
                    HistorialDeCambio hisCamNom = new HistorialDeCambio();
                    hisCamNom.DatoNuevo = seccion.Nombre.ToString();
                    hisCamNom.Campo = "Nombre";
                    hisCamNom.DatoAnterior = sec.Nombre.ToString();
                    hisCamNom.Fecha = now;
                    hisCamNom.StatusID = 19;
                    hisCamNom.Tabla = "seccion";
                    hisCamNom.TablaRegistrioID = seccion.ID;
                    hisCamNom.UsuarioID = seccion.UsuarioID;
                    hisCambios.Add(hisCamNom);
                    #endregion
                    sec.Nombre = seccion.Nombre;
                }

                if (sec.Puerta != seccion.Puerta)
                {
                    datosCambiados = true;
                    #region HistorialCambio
                    HistorialDeCambio hisCamPuerta = new HistorialDeCambio();
                    hisCamPuerta.DatoNuevo = seccion.Puerta.ToString();
                    hisCamPuerta.Campo = "Puerta";
                    hisCamPuerta.DatoAnterior = sec.Puerta.ToString();
                    hisCamPuerta.Fecha = now;
                    hisCamPuerta.StatusID = 19;
                    hisCamPuerta.Tabla = "seccion";
                    hisCamPuerta.TablaRegistrioID = seccion.ID;
                    hisCamPuerta.UsuarioID = seccion.UsuarioID;
                    hisCambios.Add(hisCamPuerta);
                    #endregion
                    sec.Puerta = seccion.Puerta;
                }

                if (sec.StatusID != seccion.StatusID)
                {
                    datosCambiados = true;
                    #region HistorialCambio
                    HistorialDeCambio hisCamStatus = new HistorialDeCambio();
                    hisCamStatus.DatoNuevo = seccion.StatusID.ToString();
                    hisCamStatus.Campo = "StatusID";
                    hisCamStatus.DatoAnterior = sec.StatusID.ToString();
                    hisCamStatus.Fecha = now;
                    hisCamStatus.StatusID = 19;
                    hisCamStatus.Tabla = "seccion";
                    hisCamStatus.TablaRegistrioID = seccion.ID;
                    hisCamStatus.UsuarioID = seccion.UsuarioID;
                    hisCambios.Add(hisCamStatus);
                    #endregion
                    sec.StatusID = seccion.StatusID;
                }
                #endregion

                // Non-audited fields use fallbacks. A null Color or Coordenadas and a 0 Peso or
                // ZonaID keep the stored value, so this call cannot clear them or set them to 0.
                sec.Color = seccion.Color ?? sec.Color;
                sec.Peso = seccion.Peso != 0 ? seccion.Peso : sec.Peso;
                sec.Coordenadas = seccion.Coordenadas ?? sec.Coordenadas;
                sec.ZonaID = seccion.ZonaID != 0 ? seccion.ZonaID : sec.ZonaID;

                // Empty images keep the stored bytes. This method sends nothing to the CDN and
                // never touches Flash.
                if (!string.IsNullOrEmpty(seccion.Foto))
                    sec.Foto = Convert.FromBase64String(seccion.Foto);

                if (!string.IsNullOrEmpty(seccion.Imagen))
                    sec.Imagen = Convert.FromBase64String(seccion.Imagen);

                // LastModified moves only when an audited field changed. Edits limited to Color,
                // Peso, Coordenadas, ZonaID or the images are saved without updating it.
                if (datosCambiados)
                {
                    sec.LastModified = now;
                    db.SubmitChanges();
                    db.Transaction.Commit();
                    // The history goes to the handler only after the commit, so it describes
                    // changes that were actually saved.
                    this.manejador.HistoriaDeCambios(hisCambios.ToArray());
                } 
                else
                {
                    db.SubmitChanges();
                    db.Transaction.Commit();
                }

                return true;

            }
            catch (Exception)
            {
                db.Transaction.Rollback();
                return false;
            }
            finally
            {
                // Same cleanup as in Agregar; it runs after both commit and rollback.
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }
    }
}
