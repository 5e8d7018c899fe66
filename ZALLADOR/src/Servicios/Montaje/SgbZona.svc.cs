/*
 * Exposes zone records over a JSON web service: three GET endpoints read zones, either by
 * distribution or by function, and two POST endpoints create or edit one zone. Each call checks
 * its string parameter, opens its own DatabaseDataContext, projects database rows into Zona
 * transfer objects and disposes the context in a finally block. Input errors become
 * WebFaultException<Error> faults with codes 2001 or 2002 and status BadRequest, while read and
 * update failures use code 0. Creating and updating decode base64 pictures and push the zone image
 * to the CDN; the update also records a HistorialDeCambio entry per changed field and hands these
 * to the shared DemonioHandler only after its transaction commits.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;
using System.Net;
using System.Collections.Specialized;

using ZALLADOR.Model;
using ZALLADOR.Objetos;

using Newtonsoft.Json;
using HistorialDeCambio = ZALLADOR.Objetos.HistorialDeCambio;
using Seccion = ZALLADOR.Objetos.Seccion;
using Zona = ZALLADOR.Objetos.Zona;
using Status = ZALLADOR.Model.Status;

namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// PerCall makes WCF build a new SgbZona for every request, so no instance state carries over
    /// between calls. ASP.NET compatibility is what makes HttpContext.Current available, and
    /// Agregar and Actualizar read it to map the CDN root folder.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.PerCall)]
    [System.ServiceModel.ServiceContract]
    public class SgbZona
    {
        /// <summary>
        /// Obtained from DemonioHandler.GetInstance whenever a service instance is built. Only
        /// Actualizar uses it, to pass on the collected change history after a successful commit.
        /// </summary>
        private DemonioHandler manejador = DemonioHandler.GetInstance();

        #region BusquedasDirectaConLinq

        /// <summary>
        /// Returns every zone of one distribution, whatever its status, with the status description
        /// taken from the related Status row.
        /// </summary>
        [WebGet(UriTemplate = "Obtener?distribucionID={dID}", ResponseFormat = WebMessageFormat.Json)]
        public Zona[] Obtener(string dID)
        {
            // Stays 0 unless dID parses as an integer.
            int distribucionID = 0;

            // A missing or empty query value is rejected before any database work, with code 2001
            // and HTTP 400.
            if (string.IsNullOrEmpty(dID))
            {
                var error1 = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(distribucionID)."
                };

                // The Error object becomes the JSON body of the response, sent with the given
                // status code.
                throw new WebFaultException<Error>(error1, System.Net.HttpStatusCode.BadRequest);
            }
            else
            {
                try
                {
                    // TryParse signals a bad format by returning false and setting the out value
                    // to 0, so input such as "12a" ends up querying distribution 0.
                    int.TryParse(dID, out distribucionID);
                }
                catch
                {
                    var error2 = new Error
                    {
                        Code = 2002,
                        Message = "el parametro\u00A0(distribucionID) tiene un formato errado."
                    };

                    throw new WebFaultException<Error>(error2, System.Net.HttpStatusCode.BadRequest);
                }

            }

            // Each call owns its context, and the finally block disposes it on both the return
            // path and the fault path.
            var db = new DatabaseDataContext();
            try
            {
                // ToArray runs the LINQ to SQL query inside the try, so database errors surface
                // here and are caught below. DistribucionID is filled from the parameter, which
                // equals the row value because of the filter.
                var response = db.Zonas
                                .Where(z => z.DistribucionID == distribucionID)
                                .Select(

                                    z => new Zona
                                    {
                                        Color = z.Color,
                                        DistribucionID = distribucionID,
                                        Generado = z.Generado,
                                        ID = z.ID,
                                        Nombre = z.Nombre,
                                        Numerada = z.Numerada,
                                        Orden = z.Orden,
                                        Peso = z.Peso,
                                        Puerta = z.Puerta,
                                        Status = z.Status.Descripcion,
                                        StatusID = z.StatusID
                                    }
                            ).ToArray();

                return response;


            }
            catch (Exception ex)
            {

                // Any query failure is reported with code 0 and the exception text as the message,
                // sent with HTTP status NoContent.
                var error = new Error
                {
                    Code = 0,//sin definir un código específico se envia cero [NO SE TIENE RESULTADOS EN LA CONSULTA]
                    Message = ex.Message
                };
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }


        }

        /// <param name="fID">es el fucionID</param>
        [WebGet(UriTemplate = "DeLaFuncion?funcionID={fID}", ResponseFormat = WebMessageFormat.Json)]
        public Zona[] DeLaFuncion(string fID)
        {
            // Lists the active zones of the distribution used by one function, each with its
            // sections and a flag telling whether the section has seats.
            int funcionID = 0;

            if (string.IsNullOrEmpty(fID))
            {
                var error1 = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(funcionID)."
                };

                throw new WebFaultException<Error>(error1, System.Net.HttpStatusCode.BadRequest);
            }
            else
            {
                try
                {
                    int.TryParse(fID, out funcionID);
                }
                catch
                {
                    var error2 = new Error
                    {
                        Code = 2002,
                        Message = "el parametro\u00A0(funcionID) tiene un formato errado."
                    };

                    throw new WebFaultException<Error>(error2, System.Net.HttpStatusCode.BadRequest);
                }

            }

            var db = new DatabaseDataContext();
            try
            {
                // Joining Funcions to Zonas on DistribucionID turns the function ID into its
                // distribution. For example, for function 7 whose DistribucionID is 3, every zone
                // with DistribucionID 3 pairs with it, and only those with the Activo status are
                // kept. Secciones is a nested query per zone, and TieneMapa is true when the
                // section's StatusID is 1 and at least one Puesto row points at the section. A
                // null ZonaWebID is sent as 0.
                var response = db.Funcions
                                    .Join(db.Zonas, f => f.DistribucionID, z => z.DistribucionID, (f, z) => new { f = f, z = z })
                                    .Where(h => (h.f.ID == funcionID) && h.z.StatusID == (int)Status.Activo)
                                        .Select(h =>
                                            new Zona
                                            {
                                                ID = h.z.ID,
                                                Nombre = h.z.Nombre,
                                                DistribucionID = h.z.DistribucionID,
                                                StatusID = h.z.StatusID,
                                                ZonaWebID = h.z.ZonaWebID.HasValue ? h.z.ZonaWebID.Value : 0,
                                                Secciones = db.Seccions
                                                               .Where(se => se.ZonaID == h.z.ID)
                                                               .Select(se =>
                                                                    new Seccion
                                                                    {
                                                                        ID = se.ID,
                                                                        Nombre = se.Nombre,
                                                                        Capacidad = se.Capacidad,
                                                                        TieneMapa = (db.Puestos.Where(p => p.SeccionID == se.ID && se.StatusID == 1).Count() > 0)
                                                                    }
                                                               ).ToArray()
                                            }
                                        )
                                        .ToArray();
                return response;


            }
            catch (Exception ex)
            {

                // Same translation as in Obtener: code 0, the exception message and status
                // NoContent.
                var error = new Error
                {
                    Code = 0,//sin definir un código específico se envia cero [NO SE TIENE RESULTADOS EN LA CONSULTA]
                    Message = ex.Message
                };
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }


        }

        /// <summary>
        /// Usada desde SGB-SGBWEB.SP o sea el sitio de venta o preventa
        /// </summary>
        /// <param name="fID">es el fucionID</param>
        [WebGet(UriTemplate = "ObtenerInfoZonasSBGLight?funcionID={fID}", ResponseFormat = WebMessageFormat.Json)]
        public Zona[] ObtenerInfoZonasSBGLight(string fID)
        {
            // Uses the same projection as DeLaFuncion but without the Activo filter, so zones of
            // every status in the function's distribution come back with their sections. An
            // unknown function ID gives an empty array because the join finds no function row.
            int funcionID = 0;

            if (string.IsNullOrEmpty(fID))
            {
                var error1 = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(funcionID)."
                };

                throw new WebFaultException<Error>(error1, System.Net.HttpStatusCode.BadRequest);
            }
            else
            {
                try
                {
                    int.TryParse(fID, out funcionID);
                }
                catch
                {
                    var error2 = new Error
                    {
                        Code = 2002,
                        Message = "el parametro\u00A0(funcionID) tiene un formato errado."
                    };

                    throw new WebFaultException<Error>(error2, System.Net.HttpStatusCode.BadRequest);
                }

            }

            var db = new DatabaseDataContext();
            try
            {

                // StatusID is included in each item, and it is the only field here that tells
                // which of these zones are inactive.
                var response = db.Funcions
                                    .Join(db.Zonas, f => f.DistribucionID, z => z.DistribucionID, (f, z) => new { f = f, z = z })
                                    .Where(h => (h.f.ID == funcionID))
                                        .Select(h =>
                                            new Zona
                                            {
                                                ID = h.z.ID,
                                                Nombre = h.z.Nombre,
                                                DistribucionID = h.z.DistribucionID,
                                                StatusID = h.z.StatusID,
                                                ZonaWebID = h.z.ZonaWebID.HasValue ? h.z.ZonaWebID.Value : 0,
                                                Secciones = db.Seccions
                                                               .Where(se => se.ZonaID == h.z.ID)
                                                               .Select(se =>
                                                                    new Seccion
                                                                    {
                                                                        ID = se.ID,
                                                                        Nombre = se.Nombre,
                                                                        Capacidad = se.Capacidad,
                                                                        TieneMapa = (db.Puestos.Where(p => p.SeccionID == se.ID && se.StatusID == 1).Count() > 0)
                                                                    }
                                                               ).ToArray()
                                            }
                                        )
                                        .ToArray();
                return response;


            }
            catch (Exception ex)
            {

                var error = new Error
                {
                    Code = 0,//sin definir un código específico se envia cero [NO SE TIENE RESULTADOS EN LA CONSULTA]
                    Message = ex.Message
                };
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }


        }

        #endregion

        #region ACTUALIZAR-INSERTAR

        /// <summary>
        /// Creates one zone from the JSON in the form field "zona" and returns the new ID. It
        /// returns 0 when decoding or saving fails inside the try.
        /// </summary>
        [WebInvoke(UriTemplate = "Agregar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public int Agregar(NameValueCollection nvc)
        {
            // A null collection, or one with no keys, is treated like a missing field, so both end
            // in the 2001 BadRequest fault below.
            string sZona = !(nvc != null && nvc.HasKeys()) ? string.Empty : nvc["zona"];

            if (string.IsNullOrEmpty(sZona))
            {
                var error = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(zona)."
                };

                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            // Deserialization happens before the try, so malformed JSON escapes as an exception
            // rather than the 0 result.
            var vZona = JsonConvert.DeserializeObject<Zona>(sZona);

            var db = new DatabaseDataContext();
            #region FECHA CON HORA->UTC
            Nullable<DateTime> myUTCTime = null;// si enviamos esto nos trae la hora del server procesando la ejecución actual
            // This one timestamp becomes LastModified and is later formatted for the CDN upload.
            DateTime dt = Comun.ObtenerFechayHora(myUTCTime);
            #endregion
            try
            {
                byte[] imagenArray = null;
                byte[] fotoArray = null;

                // Imagen and Foto arrive as base64 text. An empty value leaves the column null,
                // and invalid base64 throws a FormatException, which is caught below so the method
                // returns 0 without inserting.
                if (!string.IsNullOrEmpty(vZona.Imagen))
                    imagenArray = System.Convert.FromBase64String(vZona.Imagen);

                if (!string.IsNullOrEmpty(vZona.Foto))
                    fotoArray = System.Convert.FromBase64String(vZona.Foto);

                // ID is not set here; zona.ID is read only after SubmitChanges, for both the
                // upload and the return value.
                var zona = new ZALLADOR.Model.Zona
                {
                    Numerada = vZona.Numerada,
                    Nombre = vZona.Nombre,
                    Peso = vZona.Peso,
                    Orden = vZona.Orden,
                    Foto = fotoArray,
                    Imagen = imagenArray,
                    Color = vZona.Color,
                    Puerta = vZona.Puerta,
                    Generado = vZona.Generado,
                    DistribucionID = vZona.DistribucionID,
                    LastModified = dt,
                    StatusID = vZona.StatusID
                };
                db.Zonas.InsertOnSubmit(zona);
                // The row is saved before the upload, so a CDN failure cannot undo the insert.
                db.SubmitChanges();

                //****************************SUBO AL CDN LA IMAGEN DE LA ZONA QUE ACABAMOS DE CREAR
                if (imagenArray != null)
                {
                    try
                    {
                        // MapPath("../") resolves the parent of the current request's folder on
                        // disk, which is passed to UploadToCdn as root. LastModified is formatted
                        // as dd-MM-yyyy hh:mm:ss, where hh is the 12-hour clock, so 14:05:09
                        // becomes 02:05:09.
                        var root = System.Web.HttpContext.Current.Server.MapPath("../");
                        //aquí ponemos lo del ancho y el alto de la imagen
                        CdnImages.UploadToCdn(root, "Zona", imagenArray, zona.LastModified.Value.ToString("dd-MM-yyyy hh:mm:ss"), zona.ID, 500, 500);
                    }
                    catch { }//si falla la subida, no pasa nada, el servicio funcionará igual así que ni avisamos
                }
                //****************************TERMINA LA SUBIDA AL CNN DE LA IMAGEN

                return zona.ID;
            }
            catch (Exception)
            {
                // Any failure after deserialization, including base64 and database errors, is
                // reported as ID 0 rather than a fault, so a caller has to read 0 as failure.
                return 0;
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Updates an existing zone from the JSON in the field "zona". Each differing scalar field
        /// is copied onto the stored row and logged, and the pictures are replaced when sent. All
        /// of this is committed in one transaction before true is returned.
        /// </summary>
        [WebInvoke(UriTemplate = "Actualizar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool Actualizar(NameValueCollection nvc)
        {
            string sZona = !(nvc != null && nvc.HasKeys()) ? string.Empty : nvc["zona"];

            if (string.IsNullOrEmpty(sZona))
            {
                var error = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(zona)."
                };

                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            var zona = JsonConvert.DeserializeObject<Zona>(sZona);

            bool cambio = false;
            List<HistorialDeCambio> historial = new List<HistorialDeCambio>();
            var db = new DatabaseDataContext();
            // Opening the connection and assigning db.Transaction makes SubmitChanges run inside
            // this explicit transaction, so the Commit or Rollback below decides whether the
            // changes stay.
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();

            #region FECHA CON HORA->UTC
            Nullable<DateTime> myUTCTime = null;// si enviamos esto nos trae la hora del server procesando la ejecución actual
            DateTime dt = Comun.ObtenerFechayHora(myUTCTime);
            #endregion
            try
            {

                // First throws when no zone has the given ID; that lands in the catch, which rolls
                // back and sends the code 0 fault.
                var zonaOriginal = db.Zonas.Where(zn => zn.ID == zona.ID).First();

                // Each of the nine checks follows the same pattern. It compares the stored and
                // sent values, sets cambio, queues a history row holding both values as text and
                // the sender's UsuarioID, then copies the new value. For a rename from "VIP" to
                // "Platea", Campo is "Nombre", DatoAnterior is "VIP" and DatoNuevo is "Platea". A
                // null name on either side makes ToString throw, which rolls back the whole
                // update.
                if (zonaOriginal.Nombre != zona.Nombre)
                {
                    cambio = true;
                    #region Historia de Cambios

                    var hzonaNombre = new HistorialDeCambio
                    {
                        DatoNuevo = zona.Nombre.ToString(),
                        Campo = "Nombre",
                        DatoAnterior = zonaOriginal.Nombre.ToString(),
                        Fecha = dt,
                        StatusID = (int)ZALLADOR.Objetos.Status.Modificado,
                        Tabla = "Zona",
                        TablaRegistrioID = zonaOriginal.ID,
                        UsuarioID = zona.UsuarioID
                    };
                    historial.Add(hzonaNombre);

                    #endregion
                    zonaOriginal.Nombre = zona.Nombre;

                }
                if (zonaOriginal.Color != zona.Color)
                {
                    cambio = true;
                    #region Historia de Cambios

                    var hzonaColor = new HistorialDeCambio
                    {
                        DatoNuevo = zona.Color.ToString(),
                        Campo = "Color",
                        DatoAnterior = zonaOriginal.Color.ToString(),
                        Fecha = dt,
                        StatusID = (int)ZALLADOR.Objetos.Status.Modificado,
                        Tabla = "Zona",
                        TablaRegistrioID = zonaOriginal.ID,
                        UsuarioID = zona.UsuarioID
                    };
                    historial.Add(hzonaColor);

                    #endregion
                    zonaOriginal.Color = zona.Color;

                }
                // Moving a zone to another distribution is logged like any other field; nothing in
                // this method touches the sections under the zone.
                if (zonaOriginal.DistribucionID != zona.DistribucionID)
                {
                    cambio = true;
                    #region Historia de Cambios

                    var hzonaDistribucionID = new HistorialDeCambio
                    {
                        DatoNuevo = zona.DistribucionID.ToString(),
                        Campo = "DistribucionID",
                        DatoAnterior = zonaOriginal.DistribucionID.ToString(),
                        Fecha = dt,
                        StatusID = (int)ZALLADOR.Objetos.Status.Modificado,
                        Tabla = "Zona",
                        TablaRegistrioID = zonaOriginal.ID,
                        UsuarioID = zona.UsuarioID
                    };
                    historial.Add(hzonaDistribucionID);

                    #endregion
                    zonaOriginal.DistribucionID = zona.DistribucionID;

                }
                if (zonaOriginal.Generado != zona.Generado)
                {
                    cambio = true;
                    #region Historia de Cambios

                    var hzonaGenerado = new HistorialDeCambio
                    {
                        DatoNuevo = zona.Generado.ToString(),
                        Campo = "Generado",
                        DatoAnterior = zonaOriginal.Generado.ToString(),
                        Fecha = dt,
                        StatusID = (int)ZALLADOR.Objetos.Status.Modificado,
                        Tabla = "Zona",
                        TablaRegistrioID = zonaOriginal.ID,
                        UsuarioID = zona.UsuarioID
                    };
                    historial.Add(hzonaGenerado);

                    #endregion
                    zonaOriginal.Generado = zona.Generado;

                }
                if (zonaOriginal.Numerada != zona.Numerada)
                {
                    cambio = true;
                    #region Historia de Cambios

                    var hzonaNumerada = new HistorialDeCambio
                    {
                        DatoNuevo = zona.Numerada.ToString(),
                        Campo = "Numerada",
                        DatoAnterior = zonaOriginal.Numerada.ToString(),
                        Fecha = dt,
                        StatusID = (int)ZALLADOR.Objetos.Status.Modificado,
                        Tabla = "Zona",
                        TablaRegistrioID = zonaOriginal.ID,
                        UsuarioID = zona.UsuarioID
                    };
                    historial.Add(hzonaNumerada);

                    #endregion
                    zonaOriginal.Numerada = zona.Numerada;

                }
                if (zonaOriginal.Orden != zona.Orden)
                {
                    cambio = true;
                    #region Historia de Cambios

                    var hzonaOrden = new HistorialDeCambio
                    {
                        DatoNuevo = zona.Orden.ToString(),
                        Campo = "Orden",
                        DatoAnterior = zonaOriginal.Orden.ToString(),
                        Fecha = dt,
                        StatusID = (int)ZALLADOR.Objetos.Status.Modificado,
                        Tabla = "Zona",
                        TablaRegistrioID = zonaOriginal.ID,
                        UsuarioID = zona.UsuarioID
                    };
                    historial.Add(hzonaOrden);

                    #endregion
                    zonaOriginal.Orden = zona.Orden;

                }
                if (zonaOriginal.Peso != zona.Peso)
                {
                    cambio = true;
                    #region Historia de Cambios

                    var hzonaPeso = new HistorialDeCambio
                    {
                        DatoNuevo = zona.Peso.ToString(),
                        Campo = "Peso",
                        DatoAnterior = zonaOriginal.Peso.ToString(),
                        Fecha = dt,
                        StatusID = (int)ZALLADOR.Objetos.Status.Modificado,
                        Tabla = "Zona",
                        TablaRegistrioID = zonaOriginal.ID,
                        UsuarioID = zona.UsuarioID
                    };
                    historial.Add(hzonaPeso);

                    #endregion
                    zonaOriginal.Peso = zona.Peso;

                }
                if (zonaOriginal.Puerta != zona.Puerta)
                {
                    cambio = true;
                    #region Historia de Cambios

                    var hzonaPuerta = new HistorialDeCambio
                    {
                        DatoNuevo = zona.Puerta.ToString(),
                        Campo = "Puerta",
                        DatoAnterior = zonaOriginal.Puerta.ToString(),
                        Fecha = dt,
                        StatusID = (int)ZALLADOR.Objetos.Status.Modificado,
                        Tabla = "Zona",
                        TablaRegistrioID = zonaOriginal.ID,
                        UsuarioID = zona.UsuarioID
                    };
                    historial.Add(hzonaPuerta);

                    #endregion
                    zonaOriginal.Puerta = zona.Puerta;

                }
                // The status change is logged with the numeric IDs as text, for example
                // DatoAnterior "1" and DatoNuevo "2".
                if (zonaOriginal.StatusID != zona.StatusID)
                {
                    cambio = true;
                    #region Historia de Cambios

                    var hzonaStatus = new HistorialDeCambio
                    {
                        DatoNuevo = zona.StatusID.ToString(),
                        Campo = "StatusID",
                        DatoAnterior = zonaOriginal.StatusID.ToString(),
                        Fecha = dt,
                        StatusID = (int)ZALLADOR.Objetos.Status.Modificado,
                        Tabla = "Zona",
                        TablaRegistrioID = zonaOriginal.ID,
                        UsuarioID = zona.UsuarioID
                    };
                    historial.Add(hzonaStatus);

                    #endregion
                    zonaOriginal.StatusID = zona.StatusID;

                }
                // Foto is overwritten whenever it is sent, without a history row and without
                // setting cambio, so a picture-only edit leaves LastModified unchanged.
                if (!string.IsNullOrEmpty(zona.Foto))
                    zonaOriginal.Foto = System.Convert.FromBase64String(zona.Foto);
                // A sent image is decoded into the row and uploaded to the CDN inside the try.
                // Unlike in Agregar, an upload failure here rolls back the whole update.
                if (!string.IsNullOrEmpty(zona.Imagen))
                {
                    if (zonaOriginal.Imagen == null || zonaOriginal.Imagen.ToArray() != System.Convert.FromBase64String(zona.Imagen))
                    {
                        // The upload uses the LastModified value already stored, because the new
                        // dt is assigned only later in the cambio branch. A null stored
                        // LastModified makes .Value throw and rolls back the update.
                        zonaOriginal.Imagen = System.Convert.FromBase64String(zona.Imagen);

                        //****************************SUBO AL CDN LA IMAGEN DE LA ZONA
                        var root = System.Web.HttpContext.Current.Server.MapPath("../");
                        //aquí ponemos lo del ancho y el alto de la imagen
                        CdnImages.UploadToCdn(root, "Zona", zonaOriginal.Imagen.ToArray(), zonaOriginal.LastModified.Value.ToString("dd-MM-yyyy hh:mm:ss"), zonaOriginal.ID, 500, 500);
                        //****************************TERMINA LA SUBIDA AL CNN DE LA IMAGEN
                    }
                }

                // History goes to the handler only after Commit, so a rolled-back update never
                // produces history rows. LastModified changes only when one of the nine tracked
                // fields changed.
                if (cambio)
                {
                    zonaOriginal.LastModified = dt;
                    db.SubmitChanges();
                    db.Transaction.Commit();
                    manejador.HistoriaDeCambios(historial.ToArray());
                }
                else
                {
                    // SubmitChanges still runs when no tracked field changed, because a new Foto
                    // or Imagen may be pending on the row.
                    db.SubmitChanges();
                    db.Transaction.Commit();
                }

                return true;
            }
            catch (Exception ex)
            {
                // Rollback undoes every pending field change, and the fault carries code 0, the
                // exception text and status NoContent.
                db.Transaction.Rollback();
                var error = new Error
                {
                    Code = 0,//sin definir un código específico se envia cero
                    Message = ex.Message
                };
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                // The context is disposed after either the commit or the rollback, on every path
                // out of the method.
                db.Dispose();
            }

        }
        #endregion
    }


}
