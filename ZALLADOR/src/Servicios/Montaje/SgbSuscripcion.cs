/*
 * Exposes two WCF web HTTP POST operations. Each takes a form-style collection that holds one
 * JSON-encoded field, deserializes it, and writes it to the database through a LINQ to SQL data
 * context inside one explicit transaction. Agregar creates a subscription, its change-history row,
 * one link row per event and one per show, and reuses or creates a shared discount code for each
 * show. AgregarGruposuscripcion creates a subscription group, optionally hands its decoded image
 * to CdnImages.UploadToCdn, and logs the creation. Each call submits after every insert so
 * generated IDs are ready for later rows, commits once at the end, and on an exception rolls back
 * and returns the default value.
 */
using System;
using System.Linq;
using System.Web;

using System.ServiceModel.Activation;
using System.ServiceModel;
using System.ServiceModel.Web;
using Newtonsoft.Json;

using ZALLADOR.Objetos;
using ZALLADOR.Model;
using System.Collections.Specialized;
using System.Data.Linq;
using System.Net;

namespace ZALLADOR.Servicios.Montaje
{
    [ServiceContract()]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public partial class SgbSuscripcion
    {
        /// <summary>
        /// Expects the subscription as JSON under the "Suscripcion" key. Returns the same
        /// deserialized object with its new ID filled in, or the default value if a step inside the
        /// try fails.
        /// </summary>
        [WebInvoke(
           UriTemplate = "Agregar", Method = "POST",
           RequestFormat = WebMessageFormat.Json,
           ResponseFormat = WebMessageFormat.Json)]
        public Suscripcion Agregar(NameValueCollection nvc) 
        {
            // A null collection, one with no keys, and a missing or empty field all lead to the
            // same BadRequest below.
            var ObjetoJson = (nvc != null && nvc.HasKeys()) ? nvc["Suscripcion"] : string.Empty;

            if ( string.IsNullOrEmpty(ObjetoJson) )
            {
                Error err = new Error();
                err.Code = (int)Enumeracion.errores.Id_Requerido;
                err.Message = "Faltó definir el parametro\u00A0(Suscripcion).";
                // The fault sends the Error object as the response body with HTTP 400, and it is
                // thrown before any connection is opened.
                throw new WebFaultException<Error>(err, HttpStatusCode.BadRequest);
            }

            // This runs before the try, so a JSON error here surfaces as a service fault rather
            // than as a default return.
            var sus = JsonConvert.DeserializeObject<Suscripcion>(ObjetoJson);

            Model.DatabaseDataContext cs = new Model.DatabaseDataContext();

            // FA is read once and reused as the registration time of every promo code created
            // during this call.
            DateTime FA = ZALLADOR.Model.Comun.ObtenerFechayHora();
            cs.Connection.Open();

            // Assigning the transaction to the context makes every SubmitChanges below run inside
            // it, so all inserts commit or roll back together.
            cs.Transaction = cs.Connection.BeginTransaction();
            // The stored zone name is later passed to TimeZoneInfo.FindSystemTimeZoneById, so it
            // must be a time zone ID that the system knows.
            var TimeZone = (from a in cs.TimeZones
                            where a.ID == sus.TimeZoneID
                            select a.Nombre).First();

            try
            {
                // The four dates go through DateTimeWithOutZone with the subscription's time zone
                // before storage. GrupoSuscripcion must be non-null because its ID is read here.
                Model.suscripcion sNew = new Model.suscripcion
                {
                    Nombre = sus.Nombre,
                    Items = sus.Items,
                    ItemsIngles = sus.ItemsIngles,
                    MensajeEspañol = sus.MensajeEspanol,
                    MensajeIngles = sus.MensajeIngles,
                    MontoOriginal = sus.MontoOriginal,
                    FechaDesde = ZALLADOR.Model.Comun.DateTimeWithOutZone(sus.FechaDesde, TimeZoneInfo.FindSystemTimeZoneById(TimeZone)),
                    FechaFin = ZALLADOR.Model.Comun.DateTimeWithOutZone(sus.FechaFin, TimeZoneInfo.FindSystemTimeZoneById(TimeZone)),
                    FechaInicioVenta = ZALLADOR.Model.Comun.DateTimeWithOutZone(sus.FechaInicioVenta, TimeZoneInfo.FindSystemTimeZoneById(TimeZone)),
                    FechaFinVenta = ZALLADOR.Model.Comun.DateTimeWithOutZone(sus.FechaFinVenta, TimeZoneInfo.FindSystemTimeZoneById(TimeZone)),
                    CantidadTicketsPorSuscripcion = sus.CantidadTicketsporSuscripcion,
                    StatusID = sus.StatusID,
                    PrecioBase = sus.PrecioBase,
                    ComisionWebID = sus.ComisionWebID,
                    ComisionID = sus.ComisionID,
                    CantidadMaximaVender = sus.CantidadMaximaAVender,
                    Url = sus.URL,
                    FantasyNameFechas = sus.FantasyNameFecha,
                    CantidadTicketsDescuento = sus.CantidadTicketsDescuento,
                    GrupoSuscripcionID = sus.GrupoSuscripcion.ID,
                    MaximoPortalWeb =sus.MaximoPortalWeb,
                    TimeZoneID=sus.TimeZoneID
                };

               

                cs.suscripcions.InsertOnSubmit(sNew);
                // Submitting at once fills in the generated sNew.ID, which the history row, the
                // returned object and every event link depend on.
                cs.SubmitChanges();

                sus.ID = sNew.ID;

                // The creation is logged with empty field and value columns and a UTC timestamp,
                // not with FA.
                var hc = new Model.HistorialDeCambio()
                {
                    UsuarioID = sus.UsuarioID,
                    Tabla = "Suscripcion",
                    Campo = string.Empty,
                    DatoAnterior = string.Empty,
                    DatoNuevo = string.Empty,
                    TablaRegistrioID = sus.ID,
                    Fecha = DateTime.UtcNow,
                    StatusID = (int)Enumeracion.Status.Creado
                };

                cs.HistorialDeCambios.InsertOnSubmit(hc);
                cs.SubmitChanges();


                // Eventos and each event's funciones must be non-null. A null list throws inside
                // the try and rolls back everything.
                foreach (var item in sus.Eventos)
                {
                    var ev = new Model.EventoSuscripcion()
                    {
                        EventoID = item.EventoID,
                        SuscripcionID = sNew.ID,
                        StatusID = (int)Enumeracion.Status.NoUsado
                    };

                    cs.EventoSuscripcions.InsertOnSubmit(ev);
                    // Submitted per event so that ev.ID exists before its show rows reference it.
                    cs.SubmitChanges();

                    foreach (var f in item.funciones)
                    {
                        var fNew = new Model.FuncionSuscripcion();
                        fNew.EventoSuscripcionID = ev.ID;
                        fNew.FuncionID = f.FuncionID;
                        fNew.DescuentoTicketAdicional = f.DescuentoTicketAdicional;
                        fNew.Porcentual = f.Porcentual;
                        fNew.DescuentoFuncion = f.DescuentoFuncion;

                        // Zero means there is no section or zone discount, so the property is left
                        // unassigned rather than set to 0.
                        if (f.DescuentoSeccionID != 0)
                            fNew.DescuentoSeccionID = f.DescuentoSeccionID;

                        if (f.DescuentoZonaID != 0)
                            fNew.DescuentoZonaID = f.DescuentoZonaID;

                        fNew.StatusID = (int)Enumeracion.Status.NoUsado;

                        // Finds a promo code linked to a "MEMBERSHIP" code whose percent flag and
                        // value match this show's additional-ticket discount, so shows with equal
                        // discounts share one promo code. For example, if two shows both have
                        // Porcentual true and DescuentoTicketAdicional 10, the second finds the
                        // code created for the first, because that insert was already submitted in
                        // the same transaction.
                        var pc = from pcode in cs.PromoCodes
                                 join c in cs.Codes on pcode.ID equals c.PromoCodeID
                                 where c.Code1 == "MEMBERSHIP"
                                 && pcode.EsPorcentual == f.Porcentual
                                 && pcode.Valor == f.DescuentoTicketAdicional
                                 select
                                 pcode;

                        var pcNew = pc.FirstOrDefault();
                        
                        // With no match, a promo code is created that is valid from one day before
                        // now to two years after now, for both the general and the box-office
                        // ranges. Its maximum and amount are zero and all channel flags are off.
                        if (pcNew == null)
                        {
                            pcNew = new Model.PromoCode();
                            pcNew.PorFecha = false;
                            pcNew.FechaFin = ZALLADOR.Model.Comun.DateTimeWithOutZone(DateTime.Now.AddYears(2), TimeZoneInfo.FindSystemTimeZoneById(TimeZone));
                            pcNew.FechaInicio = ZALLADOR.Model.Comun.DateTimeWithOutZone(DateTime.Now.AddDays(-1),TimeZoneInfo.FindSystemTimeZoneById(TimeZone));
                            pcNew.Descripcion = "Membresias Suscripción";
                            pcNew.CantidadMaxima = 0;
                            pcNew.MontoAplicar = 0;
                            pcNew.Valor = f.DescuentoTicketAdicional;
                            pcNew.FechaFinTaquilla = ZALLADOR.Model.Comun.DateTimeWithOutZone(DateTime.Now.AddYears(2), TimeZoneInfo.FindSystemTimeZoneById(TimeZone));
                            pcNew.FechaInicioTaquilla = ZALLADOR.Model.Comun.DateTimeWithOutZone(DateTime.Now.AddDays(-1), TimeZoneInfo.FindSystemTimeZoneById(TimeZone));
                            pcNew.TimeZoneID = sNew.TimeZoneID;
                            pcNew.EsPorcentual = f.Porcentual;
                            pcNew.UnSoloUsoPorCorreo = false;
                            pcNew.Taquilla = false;
                            pcNew.Web = false;
                            pcNew.TomarMaxima = false;
                            pcNew.OmitirCantidad = false;
                            pcNew.TotalFactura = false;
                            pcNew.UsuarioID = sus.UsuarioID;
                            pcNew.FechaRegistro = FA;

                            cs.PromoCodes.InsertOnSubmit(pcNew);
                            cs.SubmitChanges();

                            // This Code row ties the text "MEMBERSHIP" to the new promo code,
                            // which is what lets the lookup above find it for later shows.
                            var code = new Model.Code();
                            code.PromoCodeID = pcNew.ID;
                            code.Code1 = "MEMBERSHIP";
                            code.Utilizado = false;

                            cs.Codes.InsertOnSubmit(code);
                            cs.SubmitChanges();

                            fNew.PromocodeID = pcNew.ID;
                        }
                        else

                            fNew.PromocodeID = pcNew.ID;

                       

                        // Each show link is saved with status NoUsado and points at the promo code
                        // that was found or created.
                        cs.FuncionSuscripcions.InsertOnSubmit(fNew);
                        cs.SubmitChanges();
                    }
                }

                // Commit happens only after every event and show is saved. The caller gets back
                // its own object with only ID changed.
                cs.Transaction.Commit();
                return sus;
            }
            catch (Exception)
            {
                // A failure discards every row from this call, including promo codes created for
                // earlier shows. The caller then receives the default value instead of a fault.
                cs.Transaction.Rollback();
                return default(Suscripcion);
            }
            finally
            {
                // This runs on both the success and the failure path, after the return value has
                // been chosen. It detaches the transaction before closing and disposing the
                // context.
                cs.Transaction = null;
                cs.Connection.Close();
                cs.Dispose();
            }
        }

        /// <summary>
        /// Expects the group as JSON under the "GrupoSuscripcion" key. Returns it with its
        /// generated ID, or the default value if a step inside the try fails.
        /// </summary>
        [WebInvoke(
           UriTemplate = "AgregarGruposuscripcion", Method = "POST",
           RequestFormat = WebMessageFormat.Json,
           ResponseFormat = WebMessageFormat.Json)]
        public Objetos.GrupoSuscripcion AgregarGruposuscripcion(NameValueCollection nvc)
        {
            var ObjetoJson = (nvc != null && nvc.HasKeys()) ? nvc["GrupoSuscripcion"] : string.Empty;

            if (string.IsNullOrEmpty(ObjetoJson))
            {
                Error err = new Error();
                err.Code = (int)Enumeracion.errores.Id_Requerido;
                err.Message = "Faltó definir el parametro\u00A0(GrupoSuscripcion).";
                throw new WebFaultException<Error>(err, HttpStatusCode.BadRequest);
            }

            var GS = JsonConvert.DeserializeObject<Objetos.GrupoSuscripcion>(ObjetoJson);

            Model.DatabaseDataContext cs = new Model.DatabaseDataContext();
            DateTime FA = ZALLADOR.Model.Comun.ObtenerFechayHora();

            cs.Connection.Open();

            cs.Transaction = cs.Connection.BeginTransaction();
            try
            {
                // Productor must be non-null because its ID is read, and CategorisID supplies
                // CategoriaID.
                var gsNew = new Model.GrupoSuscripcion
                {
                    ProductorID = GS.Productor.ID,
                    Nombre = GS.Nombre,
                    DescripcionEspañol = GS.DescripcionEspanol,
                    DescripcionIngles = GS.DescripcionIngles,
                    CategoriaID = GS.CategorisID,
                    TituloEspañol = GS.TituloEspanol,
                    TituloIngles = GS.TituloIngles,
                    StatusID = GS.StatusID
                };

                cs.GrupoSuscripcions.InsertOnSubmit(gsNew);
                cs.SubmitChanges();

                // The ID is needed before the upload, since the CDN call receives it.
                GS.ID = gsNew.ID;

                if (!string.IsNullOrEmpty(GS.Imagen))
                {
                    // This relies on HttpContext.Current, so it only works when the service runs
                    // with ASP.NET compatibility active.
                    string MapPath = HttpContext.Current.Server.MapPath("../");
                    // Imagen is Base64 text, and invalid Base64 throws here and rolls back the
                    // group insert. FA, formatted with day first, is passed along with the new ID.
                    ZALLADOR.Model.CdnImages.UploadToCdn(MapPath, "GrupoSuscripcion", Convert.FromBase64String(GS.Imagen).ToArray(), FA.ToString("dd-MM-yyyy hh:mm:ss"), GS.ID);
                }

                var hc = new Model.HistorialDeCambio()
                {
                    UsuarioID = GS.UsuarioID,
                    Tabla = "GrupoSuscripcion",
                    Campo = string.Empty,
                    DatoAnterior = string.Empty,
                    DatoNuevo = string.Empty,
                    TablaRegistrioID = GS.ID,
                    Fecha = DateTime.UtcNow,
                    StatusID = (int)Enumeracion.Status.Creado
                };

                // The history row is written after the upload, so a failed upload leaves no
                // creation record.
                cs.HistorialDeCambios.InsertOnSubmit(hc);
                cs.SubmitChanges();

                // Commit comes last, so the group and its history row are saved together or not at
                // all.
                cs.Transaction.Commit();
                return GS;
            }
            catch (Exception)
            {
                // Any failure after the transaction opened returns the default value, not a fault.
                cs.Transaction.Rollback();
                return default(Objetos.GrupoSuscripcion);
            }
            finally
            {
                cs.Transaction = null;
                cs.Connection.Close();
                cs.Dispose();
            }
        }
    }
}
