/*
 * Creates and updates events from a JSON object posted in the form field "evento", and declares
 * the service contract, created per call, that all SgbEvento endpoints share. AgregarEvento
 * inserts the event row, its talent links and an optional Elrodex row, then pushes any supplied
 * images to the CDN at fixed sizes and returns the new ID. ActualizarEvento compares each column
 * with the stored row, writes a change-history entry for each difference and hands them to
 * manejador, then rebuilds the talent links and the Elrodex row. Both methods open the connection
 * and a transaction by hand, so every SubmitChanges joins one transaction that is committed only
 * at the end and rolled back on any failure.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Collections.Specialized;
using System.Linq;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Web;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Net;

namespace ZALLADOR.Servicios.Montaje
{
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public partial class SgbEvento
    {

        /// <summary>
        /// Returns the identity ID of the new event. Validation faults and JSON errors happen
        /// before the transaction starts; anything that fails after it starts rolls back every
        /// insert and comes back as a code 0 fault.
        /// </summary>
        [WebInvoke(UriTemplate = "Agregar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public int? AgregarEvento(NameValueCollection nvc)
        {
            // A null collection, one with no keys, or a missing "evento" entry all end up as an
            // empty string, which triggers the 2001 fault below.
            var strEvento = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["evento"];
            if (string.IsNullOrEmpty(strEvento))
            {
                var error = new ZALLADOR.Objetos.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro" + '\u00A0' + "(evento).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error, HttpStatusCode.BadRequest);
            }
            // This runs before the try, so malformed JSON throws straight to the caller without
            // the Error wrapper, and no data context has been created yet.
            var evento = JsonConvert.DeserializeObject<ZALLADOR.Objetos.Evento>(strEvento);
            DatabaseDataContext dbcontext = new DatabaseDataContext();
            // Opening the connection and assigning Transaction before any SubmitChanges makes
            // every later SubmitChanges run inside this one transaction. The inserts can then be
            // committed or rolled back together.
            dbcontext.Connection.Open();
            dbcontext.Transaction = dbcontext.Connection.BeginTransaction();
            var eRow = new ZALLADOR.Model.Evento();
            var today = DateTime.UtcNow;
            // LastModified is set before the try because its text form, "dd-MM-yyyy hh:mm:ss", is
            // passed to every CDN upload as the image's version stamp.
            eRow.LastModified = today;

            try
            {
                byte[] imagen = null;
                byte[] imagenOpcional = null;
                byte[] posterevento = null;
                // Each image arrives as Base64 text. Null or empty text leaves its column null and
                // skips its upload. Text that is not valid Base64 throws FormatException, which
                // rolls back and becomes a fault.
                if (!String.IsNullOrEmpty(evento.Imagen))
                {
                    imagen = Convert.FromBase64String(evento.Imagen);
                }
                if (!String.IsNullOrEmpty(evento.ImagenOpcional))
                {
                    imagenOpcional = Convert.FromBase64String(evento.ImagenOpcional);
                }
                if (!String.IsNullOrEmpty(evento.ImagenSecundaria))
                {
                    posterevento = Convert.FromBase64String(evento.ImagenSecundaria);
                }
                // eventoID stays 0 until the first SubmitChanges has returned the identity value
                // for the inserted row.
                int eventoID = 0;
                eRow.Ano = evento.Year;
                eRow.CategoriaID = evento.CategoriaID;
                eRow.CensuraID = evento.CensuraID;
                eRow.Descripcion = evento.Descripcion;
                eRow.GeneroID = evento.GeneroID;
                eRow.Imagen = imagen;
                eRow.ImagenSecundaria = posterevento;
                eRow.ImagenOpcional = imagenOpcional;
                eRow.Nombre = evento.Nombre;
                eRow.StatusID = evento.StatusID;
                eRow.Subtitulo = evento.Subtitulo;
                eRow.NotaImportante = evento.NotaImportante;
                eRow.TwitterSearch = evento.TwitterSearch;
                eRow.VentaPorCanales = evento.VentaPorCanales;
                eRow.VentaPorTaquilla = evento.VentaPorTaquilla;
                eRow.VideoUrl = evento.VideoUrl;
                eRow.URL = evento.URL;
                eRow.Rating = evento.Rating;
                eRow.esCancha = evento.EsCancha;
                eRow.esElroDex = evento.EsElroDex;
                eRow.PrincipalElrodex = evento.PrincipalElrodex;
                eRow.DescripcionIngles = evento.DescripcionIngles;
                eRow.SubtituloIngles = evento.SubtituloIngles;
                dbcontext.Eventos.InsertOnSubmit(eRow);
                // This SubmitChanges must run before the links are built, because it fills eRow.ID
                // with the database identity and the talent and Elrodex rows use that ID.
                dbcontext.SubmitChanges();
                eventoID = eRow.ID;

                // Each entry in Talento becomes one link row, so a repeated talent ID is inserted
                // twice. A null Talento throws here and rolls back the event insert as well.
                foreach (var talento in evento.Talento)
                {
                    var eventoTalento = new ZALLADOR.Model.EventoTalento()
                    {
                        TalentoID = talento.ID,
                        EventoID = eventoID
                    };
                    dbcontext.EventoTalentos.InsertOnSubmit(eventoTalento);
                }
                dbcontext.SubmitChanges();
                // The Elrodex row records which principal event this one belongs to. ObtenerEvento
                // later reads the first such row back into PrincipalElrodexID and reports 0 when
                // none exists.
                if (evento.EsElroDex)
                {
                    var mtRow = new ZALLADOR.Model.Elrodex();
                    mtRow.EventoID = eventoID;
                    mtRow.EventoPrincipalID = evento.PrincipalElrodexID;
                    dbcontext.Elrodexs.InsertOnSubmit(mtRow);
                    dbcontext.SubmitChanges();
                }

                // The main image is uploaded in three sizes, 517x262, 360x182 and 305x155, all
                // under the "Evento" folder. The server path is resolved once on the request
                // thread and captured by the lambdas. Parallel.Invoke waits for all three, and if
                // any of them throws, the resulting exception rolls back the database work.
                if (imagen != null)
                {
                    var path = System.Web.HttpContext.Current.Server.MapPath("../");
                    Parallel.Invoke(
                        () => CdnImages.UploadToCdn(path, "Evento", eRow.Imagen.ToArray(),
                            eRow.LastModified.ToString("dd-MM-yyyy hh:mm:ss"), eventoID, 517, 262),
                        () => CdnImages.UploadToCdn(path, "Evento", eRow.Imagen.ToArray(),
                            eRow.LastModified.ToString("dd-MM-yyyy hh:mm:ss"), eventoID, 360, 182),
                        () => CdnImages.UploadToCdn(path, "Evento", eRow.Imagen.ToArray(),
                            eRow.LastModified.ToString("dd-MM-yyyy hh:mm:ss"), eventoID, 305, 155)
                        );
                }
                // The optional image is uploaded in a single 151x237 size to its own folder.
                if (imagenOpcional != null)
                {
                    CdnImages.UploadToCdn(System.Web.HttpContext.Current.Server.MapPath("../"), "EventoOpcional", imagenOpcional, eRow.LastModified.ToString("dd-MM-yyyy hh:mm:ss"), eventoID, 151, 237);
                }
                // The secondary image is stored as the event poster and uploaded at 324x262 under
                // "Poster_Evento". ActualizarEvento uses the same folder and size for it.
                if (posterevento != null)
                {
                    CdnImages.UploadToCdn(System.Web.HttpContext.Current.Server.MapPath("../"), "Poster_Evento", posterevento, eRow.LastModified.ToString("dd-MM-yyyy hh:mm:ss"), eventoID, 324, 262);
                }
                // Commit happens only after all inserts and uploads have succeeded. Because the
                // uploads run before this point, an upload failure prevents the database rows from
                // being kept.
                dbcontext.Transaction.Commit();
                return eventoID;
            }
            catch (Exception err)
            {
                // Any failure inside the try, whether it comes from decoding, the database or an
                // upload, rolls back the transaction and is reported with code 0, the exception
                // message and status NoContent.
                dbcontext.Transaction.Rollback();
                var error = new ZALLADOR.Objetos.Error();
                error.Code = 0;
                error.Message = err.Message;
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error, HttpStatusCode.NoContent);
            }
            finally
            {
                // The transaction reference is cleared and the connection closed before disposal,
                // on both the commit path and the fault path.
                dbcontext.Transaction = null;
                dbcontext.Connection.Close();
                dbcontext.Dispose();
            }
        }

        /// <summary>
        /// Returns true after a full commit and false after any failure inside the try. A missing
        /// "evento" value still raises the 2001 fault, and bad JSON throws before the transaction
        /// starts. Unlike AgregarEvento, failures in the try are not turned into faults.
        /// </summary>
        [WebInvoke(UriTemplate = "Actualizar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool ActualizarEvento(NameValueCollection nvc)
        {
            var strEvento = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["evento"];

            if (string.IsNullOrEmpty(strEvento))
            {
                var error = new ZALLADOR.Objetos.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro" + '\u00A0' + "(evento).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error, HttpStatusCode.BadRequest);
            }
            // The posted object must carry the ID of an existing event and the UsuarioID that is
            // recorded in the change history.
            var evento = JsonConvert.DeserializeObject<ZALLADOR.Objetos.Evento>(strEvento);
            DatabaseDataContext dbcontext = new DatabaseDataContext();
            dbcontext.Connection.Open();
            dbcontext.Transaction = dbcontext.Connection.BeginTransaction();
            var today = DateTime.UtcNow;
            try
            {
                // huboCambio controls whether the column changes and the history entries are
                // submitted. changeLogs collects one entry per changed column in the order the
                // columns are checked below.
                var huboCambio = false;
                List<ZALLADOR.Objetos.HistorialDeCambio> changeLogs = new List<ZALLADOR.Objetos.HistorialDeCambio>();
                // First throws when no event has this ID, so an unknown ID rolls back and returns
                // false.
                ZALLADOR.Model.Evento eRow = dbcontext.Eventos.Where(e => e.ID == evento.ID).First();
                // Every column check follows the same pattern: on a difference, log the old and
                // new values as text with StatusID 19 and table "Evento", then copy the new value
                // onto the tracked row. For example, Ano 2019 against Year 2020 logs DatoAnterior
                // "2019" and DatoNuevo "2020". The Campo label here is "AÑO" rather than the
                // property name.
                if (eRow.Ano != evento.Year)
                {
                    huboCambio = true;
                    ZALLADOR.Objetos.HistorialDeCambio log = new ZALLADOR.Objetos.HistorialDeCambio()
                    {
                        DatoNuevo = evento.Year.ToString(),
                        Campo = "AÑO",
                        DatoAnterior = eRow.Ano.ToString(),
                        Fecha = today,
                        StatusID = 19,
                        Tabla = "Evento",
                        TablaRegistrioID = eRow.ID,
                        UsuarioID = evento.UsuarioID
                    };
                    changeLogs.Add(log);
                    eRow.Ano = evento.Year;
                }
                if (eRow.CategoriaID != evento.CategoriaID)
                {
                    huboCambio = true;
                    ZALLADOR.Objetos.HistorialDeCambio log = new ZALLADOR.Objetos.HistorialDeCambio()
                    {
                        DatoNuevo = evento.CategoriaID.ToString(),
                        Campo = "CategoriaID",
                        DatoAnterior = eRow.CategoriaID.ToString(),
                        Fecha = today,
                        StatusID = 19,
                        Tabla = "Evento",
                        TablaRegistrioID = eRow.ID,
                        UsuarioID = evento.UsuarioID
                    };
                    changeLogs.Add(log);
                    eRow.CategoriaID = evento.CategoriaID;
                }
                if (eRow.CensuraID != evento.CensuraID)
                {
                    huboCambio = true;
                    ZALLADOR.Objetos.HistorialDeCambio log = new ZALLADOR.Objetos.HistorialDeCambio()
                    {
                        DatoNuevo = evento.CensuraID.ToString(),
                        Campo = "CensuraID",
                        DatoAnterior = eRow.CensuraID.ToString(),
                        Fecha = today,
                        StatusID = 19,
                        Tabla = "Evento",
                        TablaRegistrioID = eRow.ID,
                        UsuarioID = evento.UsuarioID
                    };
                    changeLogs.Add(log);
                    eRow.CensuraID = evento.CensuraID;
                }
                // String columns are compared with !=, so null and an empty string count as
                // different. Descripcion is converted with ToString, so a null value on either
                // side throws here, which rolls back the update and returns false.
                if (eRow.Descripcion != evento.Descripcion)
                {
                    huboCambio = true;
                    ZALLADOR.Objetos.HistorialDeCambio log = new ZALLADOR.Objetos.HistorialDeCambio()
                    {
                        DatoNuevo = evento.Descripcion.ToString(),
                        Campo = "Descripcion",
                        DatoAnterior = eRow.Descripcion.ToString(),
                        Fecha = today,
                        StatusID = 19,
                        Tabla = "Evento",
                        TablaRegistrioID = eRow.ID,
                        UsuarioID = evento.UsuarioID
                    };
                    changeLogs.Add(log);
                    eRow.Descripcion = evento.Descripcion;
                }

                if (eRow.GeneroID != evento.GeneroID)
                {
                    huboCambio = true;
                    ZALLADOR.Objetos.HistorialDeCambio log = new ZALLADOR.Objetos.HistorialDeCambio()
                    {
                        DatoNuevo = evento.GeneroID.ToString(),
                        Campo = "GeneroID",
                        DatoAnterior = eRow.GeneroID.ToString(),
                        Fecha = today,
                        StatusID = 19,
                        Tabla = "Evento",
                        TablaRegistrioID = eRow.ID,
                        UsuarioID = evento.UsuarioID
                    };
                    changeLogs.Add(log);
                    eRow.GeneroID = evento.GeneroID;
                }

                // The poster is compared byte by byte with the stored bytes after Base64 decoding.
                // It is replaced and uploaded only when nothing is stored or the bytes differ, and
                // empty text leaves the stored poster untouched.
                byte[] imagenCandyMallSecundario = null;
                if (!String.IsNullOrEmpty(evento.ImagenSecundaria))
                {
                    imagenCandyMallSecundario = Convert.FromBase64String(evento.ImagenSecundaria);
                    // A changed poster sets no huboCambio and adds no history entry. It is still
                    // written, because the SubmitChanges calls for the talent links save every
                    // pending change on the tracked row. Its upload stamp uses the previous
                    // LastModified, since the row has not yet been given today's value.
                    if (eRow.ImagenSecundaria == null || !Enumerable.SequenceEqual(eRow.ImagenSecundaria.ToArray(), Convert.FromBase64String(evento.ImagenSecundaria)))
                    {
                        eRow.ImagenSecundaria = Convert.FromBase64String(evento.ImagenSecundaria);
                        CdnImages.UploadToCdn(System.Web.HttpContext.Current.Server.MapPath("../"), "Poster_Evento", eRow.ImagenSecundaria.ToArray(), eRow.LastModified.ToString("dd-MM-yyyy hh:mm:ss"), eRow.ID, 324, 262);
                    }
                }

                // The main image follows the same compare-then-replace rule and is uploaded in the
                // same three sizes as in AgregarEvento. It records a single history entry with
                // fixed text instead of the image bytes.
                if (!String.IsNullOrEmpty(evento.Imagen))
                {
                    if (eRow.Imagen == null || !Enumerable.SequenceEqual(eRow.Imagen.ToArray(), Convert.FromBase64String(evento.Imagen)))
                    {
                        eRow.Imagen = Convert.FromBase64String(evento.Imagen);
                        var path = System.Web.HttpContext.Current.Server.MapPath("../");
                        Parallel.Invoke(
                            () => CdnImages.UploadToCdn(path, "Evento", eRow.Imagen.ToArray(),
                                eRow.LastModified.ToString("dd-MM-yyyy hh:mm:ss"), eRow.ID, 517, 262),
                            () => CdnImages.UploadToCdn(path, "Evento", eRow.Imagen.ToArray(),
                                eRow.LastModified.ToString("dd-MM-yyyy hh:mm:ss"), eRow.ID, 360, 182),
                            () => CdnImages.UploadToCdn(path, "Evento", eRow.Imagen.ToArray(),
                                eRow.LastModified.ToString("dd-MM-yyyy hh:mm:ss"), eRow.ID, 305, 155)
                            );
                        huboCambio = true;
                        ZALLADOR.Objetos.HistorialDeCambio log = new ZALLADOR.Objetos.HistorialDeCambio()
                        {
                            DatoNuevo = "Se actualizo el registro",
                            Campo = "Imagen",
                            DatoAnterior = "Posible cambio de imagen",
                            Fecha = today,
                            StatusID = 19,
                            Tabla = "Evento",
                            TablaRegistrioID = eRow.ID,
                            UsuarioID = evento.UsuarioID
                        };
                        changeLogs.Add(log);
                    }
                }

                if (eRow.Nombre != evento.Nombre)
                {
                    huboCambio = true;
                    ZALLADOR.Objetos.HistorialDeCambio log = new ZALLADOR.Objetos.HistorialDeCambio()
                    {
                        DatoNuevo = evento.Nombre,
                        Campo = "Nombre",
                        DatoAnterior = eRow.Nombre,
                        Fecha = today,
                        StatusID = 19,
                        Tabla = "Evento",
                        TablaRegistrioID = eRow.ID,
                        UsuarioID = evento.UsuarioID
                    };
                    changeLogs.Add(log);
                    eRow.Nombre = evento.Nombre;
                }
                if (eRow.NotaImportante != evento.NotaImportante)
                {
                    huboCambio = true;
                    ZALLADOR.Objetos.HistorialDeCambio log = new ZALLADOR.Objetos.HistorialDeCambio()
                    {
                        DatoNuevo = evento.NotaImportante,
                        Campo = "NotaImportante",
                        DatoAnterior = eRow.NotaImportante,
                        Fecha = today,
                        StatusID = 19,
                        Tabla = "Evento",
                        TablaRegistrioID = eRow.ID,
                        UsuarioID = evento.UsuarioID
                    };
                    changeLogs.Add(log);
                    eRow.NotaImportante = evento.NotaImportante;
                }
                if (eRow.Subtitulo != evento.Subtitulo)
                {
                    huboCambio = true;
                    ZALLADOR.Objetos.HistorialDeCambio log = new ZALLADOR.Objetos.HistorialDeCambio()
                    {
                        DatoNuevo = evento.Subtitulo,
                        Campo = "Subtitulo",
                        DatoAnterior = eRow.Subtitulo,
                        Fecha = today,
                        StatusID = 19,
                        Tabla = "Evento",
                        TablaRegistrioID = eRow.ID,
                        UsuarioID = evento.UsuarioID
                    };
                    changeLogs.Add(log);
                    eRow.Subtitulo = evento.Subtitulo;
                }
                // StatusID here is the event's own status. The StatusID of 19 set inside each
                // history entry is a separate value.
                if (eRow.StatusID != evento.StatusID)
                {
                    huboCambio = true;
                    ZALLADOR.Objetos.HistorialDeCambio log = new ZALLADOR.Objetos.HistorialDeCambio()
                    {
                        DatoNuevo = evento.StatusID.ToString(),
                        Campo = "StatusID",
                        DatoAnterior = eRow.StatusID.ToString(),
                        Fecha = today,
                        StatusID = 19,
                        Tabla = "Evento",
                        TablaRegistrioID = eRow.ID,
                        UsuarioID = evento.UsuarioID
                    };
                    changeLogs.Add(log);
                    eRow.StatusID = evento.StatusID;
                }
                if (eRow.TwitterSearch != evento.TwitterSearch)
                {
                    huboCambio = true;
                    ZALLADOR.Objetos.HistorialDeCambio log = new ZALLADOR.Objetos.HistorialDeCambio()
                    {
                        DatoNuevo = evento.TwitterSearch.ToString(),
                        Campo = "TwitterSearch",
                        DatoAnterior = eRow.TwitterSearch.ToString(),
                        Fecha = today,
                        StatusID = 19,
                        Tabla = "Evento",
                        TablaRegistrioID = eRow.ID,
                        UsuarioID = evento.UsuarioID
                    };
                    changeLogs.Add(log);
                    eRow.TwitterSearch = evento.TwitterSearch;
                }
                if (eRow.VentaPorCanales != evento.VentaPorCanales)
                {
                    huboCambio = true;
                    ZALLADOR.Objetos.HistorialDeCambio log = new ZALLADOR.Objetos.HistorialDeCambio()
                    {
                        DatoNuevo = evento.VentaPorCanales.ToString(),
                        Campo = "VentaPorCanales",
                        DatoAnterior = eRow.VentaPorCanales.ToString(),
                        Fecha = today,
                        StatusID = 19,
                        Tabla = "Evento",
                        TablaRegistrioID = eRow.ID,
                        UsuarioID = evento.UsuarioID
                    };
                    changeLogs.Add(log);
                    eRow.VentaPorCanales = evento.VentaPorCanales;
                }
                if (eRow.VentaPorTaquilla != evento.VentaPorTaquilla)
                {
                    huboCambio = true;
                    ZALLADOR.Objetos.HistorialDeCambio log = new ZALLADOR.Objetos.HistorialDeCambio()
                    {
                        DatoNuevo = evento.VentaPorTaquilla.ToString(),
                        Campo = "VentaPorTaquilla",
                        DatoAnterior = eRow.VentaPorTaquilla.ToString(),
                        Fecha = today,
                        StatusID = 19,
                        Tabla = "Evento",
                        TablaRegistrioID = eRow.ID,
                        UsuarioID = evento.UsuarioID
                    };
                    changeLogs.Add(log);
                    eRow.VentaPorTaquilla = evento.VentaPorTaquilla;
                }
                if (eRow.esCancha != evento.EsCancha)
                {
                    huboCambio = true;
                    ZALLADOR.Objetos.HistorialDeCambio log = new ZALLADOR.Objetos.HistorialDeCambio()
                    {
                        DatoNuevo = evento.EsCancha.ToString(),
                        Campo = "EsCancha",
                        DatoAnterior = eRow.esCancha.ToString(),
                        Fecha = today,
                        StatusID = 19,
                        Tabla = "Evento",
                        TablaRegistrioID = eRow.ID,
                        UsuarioID = evento.UsuarioID
                    };
                    changeLogs.Add(log);
                    eRow.esCancha = evento.EsCancha;
                }
                if (eRow.esElroDex != evento.EsElroDex)
                {
                    huboCambio = true;
                    ZALLADOR.Objetos.HistorialDeCambio log = new ZALLADOR.Objetos.HistorialDeCambio()
                    {
                        DatoNuevo = evento.EsElroDex.ToString(),
                        Campo = "EsElroDex",
                        DatoAnterior = eRow.esElroDex.ToString(),
                        Fecha = today,
                        StatusID = 19,
                        Tabla = "Evento",
                        TablaRegistrioID = eRow.ID,
                        UsuarioID = evento.UsuarioID
                    };
                    changeLogs.Add(log);
                    eRow.esElroDex = evento.EsElroDex;
                }
                if (eRow.PrincipalElrodex != evento.PrincipalElrodex)
                {
                    huboCambio = true;
                    ZALLADOR.Objetos.HistorialDeCambio log = new ZALLADOR.Objetos.HistorialDeCambio()
                    {
                        DatoNuevo = evento.PrincipalElrodex.ToString(),
                        Campo = "PrincipalElrodex",
                        DatoAnterior = eRow.PrincipalElrodex.ToString(),
                        Fecha = today,
                        StatusID = 19,
                        Tabla = "Evento",
                        TablaRegistrioID = eRow.ID,
                        UsuarioID = evento.UsuarioID
                    };
                    changeLogs.Add(log);
                    eRow.PrincipalElrodex = evento.PrincipalElrodex;
                }
                if (eRow.DescripcionIngles != evento.DescripcionIngles)
                {
                    huboCambio = true;
                    ZALLADOR.Objetos.HistorialDeCambio log = new ZALLADOR.Objetos.HistorialDeCambio()
                    {
                        DatoNuevo = evento.DescripcionIngles,
                        Campo = "DescripcionIngles",
                        DatoAnterior = eRow.DescripcionIngles,
                        Fecha = today,
                        StatusID = 19,
                        Tabla = "Evento",
                        TablaRegistrioID = eRow.ID,
                        UsuarioID = evento.UsuarioID
                    };
                    changeLogs.Add(log);
                    eRow.DescripcionIngles = evento.DescripcionIngles;
                }
                if (eRow.SubtituloIngles != evento.SubtituloIngles)
                {
                    huboCambio = true;
                    ZALLADOR.Objetos.HistorialDeCambio log = new ZALLADOR.Objetos.HistorialDeCambio()
                    {
                        DatoNuevo = evento.SubtituloIngles,
                        Campo = "SubtituloIngles",
                        DatoAnterior = eRow.SubtituloIngles,
                        Fecha = today,
                        StatusID = 19,
                        Tabla = "Evento",
                        TablaRegistrioID = eRow.ID,
                        UsuarioID = evento.UsuarioID
                    };
                    changeLogs.Add(log);
                    eRow.SubtituloIngles = evento.SubtituloIngles;
                }
                if (eRow.Rating != evento.Rating)
                {
                    huboCambio = true;
                    ZALLADOR.Objetos.HistorialDeCambio log = new ZALLADOR.Objetos.HistorialDeCambio()
                    {
                        DatoNuevo = evento.Rating.ToString(),
                        Campo = "Rating",
                        DatoAnterior = eRow.Rating.ToString(),
                        Fecha = today,
                        StatusID = 19,
                        Tabla = "Evento",
                        TablaRegistrioID = eRow.ID,
                        UsuarioID = evento.UsuarioID
                    };
                    changeLogs.Add(log);
                    eRow.Rating = evento.Rating;
                }
                if (eRow.VideoUrl != evento.VideoUrl)
                {
                    huboCambio = true;
                    ZALLADOR.Objetos.HistorialDeCambio log = new ZALLADOR.Objetos.HistorialDeCambio()
                    {
                        DatoNuevo = evento.VideoUrl,
                        Campo = "VideoUrl",
                        DatoAnterior = eRow.VideoUrl,
                        Fecha = today,
                        StatusID = 19,
                        Tabla = "Evento",
                        TablaRegistrioID = eRow.ID,
                        UsuarioID = evento.UsuarioID
                    };
                    changeLogs.Add(log);
                    eRow.VideoUrl = evento.VideoUrl;
                }
                if (eRow.URL != evento.URL)
                {
                    huboCambio = true;
                    ZALLADOR.Objetos.HistorialDeCambio log = new ZALLADOR.Objetos.HistorialDeCambio()
                    {
                        DatoNuevo = evento.URL,
                        Campo = "URL",
                        DatoAnterior = eRow.URL,
                        Fecha = today,
                        StatusID = 19,
                        Tabla = "Evento",
                        TablaRegistrioID = eRow.ID,
                        UsuarioID = evento.UsuarioID
                    };
                    changeLogs.Add(log);
                    eRow.URL = evento.URL;
                }

                // LastModified, the column updates and the history are written only when at least
                // one logged column changed. manejador.HistoriaDeCambios is called here, before
                // the talent and Elrodex steps and before Commit.
                if (huboCambio)
                {
                    eRow.LastModified = today;
                    dbcontext.SubmitChanges();
                    manejador.HistoriaDeCambios(changeLogs.ToArray());
                }

                // The talent links are always rebuilt, even when no column changed. All existing
                // links are deleted and submitted first, then the request's list is inserted. An
                // empty Talento list therefore removes every link, and talent changes add no
                // history entries.
                List<ZALLADOR.Model.EventoTalento> talentosList = dbcontext.EventoTalentos.Where(et => et.EventoID == eRow.ID).ToList();
                foreach (ZALLADOR.Model.EventoTalento et in talentosList)
                {
                    dbcontext.EventoTalentos.DeleteOnSubmit(et);
                }
                dbcontext.SubmitChanges();
                // Only the first Elrodex row for the event is considered. It is deleted when the
                // event is no longer marked EsElroDex or when its principal differs from the
                // request. For example, a stored principal of 10 against a requested 12 deletes
                // the old row, and the step below inserts a new one pointing to 12.
                var elrodexRow = dbcontext.Elrodexs.Where(e => e.EventoID == evento.ID).FirstOrDefault();
                if (elrodexRow != null)
                {
                    if (elrodexRow.EventoPrincipalID != evento.PrincipalElrodexID || !evento.EsElroDex)
                    {
                        dbcontext.Elrodexs.DeleteOnSubmit(elrodexRow);
                        dbcontext.SubmitChanges();
                        elrodexRow = null;
                    }
                }
                // A row is inserted only when the event is marked EsElroDex and no matching row
                // survived the step above, so an unchanged principal keeps its existing row.
                if (evento.EsElroDex && elrodexRow == null)
                {
                    elrodexRow = new ZALLADOR.Model.Elrodex();
                    elrodexRow.EventoPrincipalID = evento.PrincipalElrodexID;
                    elrodexRow.EventoID = evento.ID;
                    dbcontext.Elrodexs.InsertOnSubmit(elrodexRow);
                    dbcontext.SubmitChanges();
                }
                foreach (var talento in evento.Talento)
                {
                    var eventoTalento = new ZALLADOR.Model.EventoTalento()
                    {
                        TalentoID = talento.ID,
                        EventoID = eRow.ID
                    };
                    dbcontext.EventoTalentos.InsertOnSubmit(eventoTalento);
                }

                // This final SubmitChanges saves the new talent links before Commit makes all of
                // the method's changes permanent at once.
                dbcontext.SubmitChanges();
                dbcontext.Transaction.Commit();
                return true;
            }
            catch
            {
                // Any exception inside the try, including the ToString on null text and an unknown
                // ID, rolls back all submitted changes. The caller receives only false, without
                // the error message.
                dbcontext.Transaction.Rollback();
                return false;
            }
            finally
            {
                dbcontext.Dispose();
            }
        }
    }
}
