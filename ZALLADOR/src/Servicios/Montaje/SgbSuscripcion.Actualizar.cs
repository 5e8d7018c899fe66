/*
 * Applies an edited subscription received as JSON to its stored row and to its event and function
 * links, recording each difference as a HistorialDeCambio entry. Changed scalar fields are copied
 * onto the tracked suscripcion entity. EventoSuscripcion rows are then reconciled with sus.Eventos
 * and FuncionSuscripcion rows with each event's funciones: links are inserted, updated or set to
 * status 20. Each function's discount links to a shared MEMBERSHIP promo code that is found or
 * created. All work runs in one transaction; after commit the history goes to DemonioHandler, and
 * any exception rolls back and returns null.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using ZALLADOR.Servicios.Montaje;
using System.ServiceModel;
using ZALLADOR.IntegracionMapasTM;
using HistorialDeCambio = ZALLADOR.Objetos.HistorialDeCambio;
using PromoCode = ZALLADOR.Model.PromoCode;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbSuscripcion
    {
        /// <summary>
        /// Updates a subscription from the Suscripcion form value. Returns the deserialized payload
        /// object, or null when anything inside the transaction fails.
        /// </summary>
        [System.ServiceModel.Web.WebInvoke(Method = "POST",
      ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json,
      RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json,
      UriTemplate = "Actualizar")]
        public Suscripcion Actualizar(NameValueCollection nvc)
        {
            // A null or key-less collection gives an empty string here.
            String suscripcionJsonString = (nvc != null && nvc.HasKeys()) ? nvc["Suscripcion"] : String.Empty;
            Suscripcion sus = Newtonsoft.Json.JsonConvert.DeserializeObject<Suscripcion>(suscripcionJsonString);

            // This check runs before any connection is opened, so a missing payload becomes a 400
            // fault with code 2001 and no database work.
            if (String.IsNullOrEmpty(suscripcionJsonString))
            {
                ZALLADOR.Objetos.Error error = new ZALLADOR.Objetos.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(Suscripcion).";

                throw new System.ServiceModel.Web.WebFaultException<ZALLADOR.Objetos.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            // hc collects history entries in the order changes are detected, and esHistorial
            // records whether any entry was added.
            List<HistorialDeCambio> hc = new List<HistorialDeCambio>();
            bool esHistorial = false;
            DatabaseDataContext databaseDataContext = new DatabaseDataContext();
            // fecactual comes from Comun.ObtenerFechayHora and is used as FechaRegistro on every
            // promo code this call creates. History entries use DateTime.UtcNow instead.
            DateTime fecactual = Comun.ObtenerFechayHora();
            // The connection is opened explicitly and the transaction assigned to the context.
            // Every SubmitChanges below, including those issued mid-loop to obtain new IDs, then
            // joins one unit that the catch can roll back as a whole.
            databaseDataContext.Connection.Open();
            databaseDataContext.Transaction = databaseDataContext.Connection.BeginTransaction();
            try
            {
                // The handler is obtained up front but used only after the commit.
                var demonioHandler = DemonioHandler.GetInstance();

                // First throws when no subscription has the payload ID; that lands in the catch,
                // which rolls back and returns null.
                var suscripcion = databaseDataContext.suscripcions.Where(su => su.ID == sus.ID).First();

                // The zone name is looked up from the payload's TimeZoneID, not the stored one, so
                // every date below is converted with the requested zone. A missing zone row, or a
                // name FindSystemTimeZoneById does not know, also ends in the catch.
                var tiempo = databaseDataContext.TimeZones.Where(c => c.ID == sus.TimeZoneID).Select(c => c.Nombre).First();

                // Each scalar block follows one pattern. Compare the payload value with the stored
                // one. On a difference, set esHistorial and add an entry with table, field, old
                // and new text, the payload user, a UTC timestamp and status 19. Then copy the new
                // value onto the tracked entity so the next SubmitChanges writes it.
                if (sus.Nombre != suscripcion.Nombre)
                {
                    esHistorial = true;
                    HistorialDeCambio hct = new HistorialDeCambio
                    {
                        UsuarioID = sus.UsuarioID,
                        Tabla = "Suscripcion",
                        Campo = "Nombre",
                        DatoAnterior = suscripcion.Nombre,
                        DatoNuevo = sus.Nombre,
                        TablaRegistrioID = sus.ID,
                        Fecha = DateTime.UtcNow,
                        StatusID = 19
                    };
                    hc.Add(hct);
                    // The entity was loaded through this context, so assigning to it is enough for
                    // SubmitChanges to issue the update; no explicit attach is needed.
                    suscripcion.Nombre = sus.Nombre;
                }

                // For Items and ItemsIngles the entry stores a fixed text as both old and new
                // value, not the actual contents.
                if (sus.Items != suscripcion.Items)
                {
                    esHistorial = true;
                    HistorialDeCambio hct = new HistorialDeCambio
                    {
                        UsuarioID = sus.UsuarioID,
                        Tabla = "Suscripcion",
                        Campo = "Items",
                        DatoAnterior = "cambio en los items de la suscripcion",
                        DatoNuevo = "cambio en los items de la suscripcion",
                        TablaRegistrioID = sus.ID,
                        Fecha = DateTime.UtcNow,
                        StatusID = 19
                    };
                    hc.Add(hct);
                    suscripcion.Items = sus.Items;
                }

                if (sus.ItemsIngles != suscripcion.ItemsIngles)
                {
                    esHistorial = true;
                    HistorialDeCambio hct = new HistorialDeCambio
                    {
                        UsuarioID = sus.UsuarioID,
                        Tabla = "Suscripcion",
                        Campo = "ItemsIngles",
                        DatoAnterior = "cambio en los items de la suscripcion",
                        DatoNuevo = "cambio en los items de la suscripcion",
                        TablaRegistrioID = sus.ID,
                        Fecha = DateTime.UtcNow,
                        StatusID = 19
                    };
                    hc.Add(hct);
                    suscripcion.ItemsIngles = sus.ItemsIngles;
                }

                // The payload property is spelled MensajeEspanol, while the column property is
                // MensajeEspañol.
                if (sus.MensajeEspanol != suscripcion.MensajeEspañol)
                {
                    esHistorial = true;
                    HistorialDeCambio hct = new HistorialDeCambio
                    {
                        UsuarioID = sus.UsuarioID,
                        Tabla = "Suscripcion",
                        Campo = "MensajeEspañol",
                        DatoAnterior = suscripcion.MensajeEspañol,
                        DatoNuevo = sus.MensajeEspanol,
                        TablaRegistrioID = sus.ID,
                        Fecha = DateTime.UtcNow,
                        StatusID = 19
                    };
                    hc.Add(hct);
                    suscripcion.MensajeEspañol = sus.MensajeEspanol;
                }

                if (sus.MensajeIngles != suscripcion.MensajeIngles)
                {
                    esHistorial = true;
                    HistorialDeCambio hct = new HistorialDeCambio
                    {
                        UsuarioID = sus.UsuarioID,
                        Tabla = "Suscripcion",
                        Campo = "MensajeIngles",
                        DatoAnterior = suscripcion.MensajeIngles,
                        DatoNuevo = sus.MensajeIngles,
                        TablaRegistrioID = sus.ID,
                        Fecha = DateTime.UtcNow,
                        StatusID = 19
                    };
                    hc.Add(hct);
                    suscripcion.MensajeIngles = sus.MensajeIngles;
                }

                // Old and new values are logged through ToString, so number and date text follows
                // the server's current culture.
                if (sus.MontoOriginal != suscripcion.MontoOriginal)
                {
                    esHistorial = true;
                    HistorialDeCambio hct = new HistorialDeCambio
                    {
                        UsuarioID = sus.UsuarioID,
                        Tabla = "Suscripcion",
                        Campo = "MontoOriginal",
                        DatoAnterior = suscripcion.MontoOriginal.ToString(),
                        DatoNuevo = sus.MontoOriginal.ToString(),
                        TablaRegistrioID = sus.ID,
                        Fecha = DateTime.UtcNow,
                        StatusID = 19
                    };
                    hc.Add(hct);
                    suscripcion.MontoOriginal = sus.MontoOriginal;
                }

                // Payload dates go through Comun.DateTimeWithOutZone with the resolved zone before
                // comparing. The same conversion is repeated for the logged value and the stored
                // value, so all three agree.
                if (Comun.DateTimeWithOutZone(sus.FechaDesde, TimeZoneInfo.FindSystemTimeZoneById(tiempo)) != suscripcion.FechaDesde)
                {
                    esHistorial = true;
                    HistorialDeCambio hct = new HistorialDeCambio
                    {
                        UsuarioID = sus.UsuarioID,
                        Tabla = "Suscripcion",
                        Campo = "FechaDesde",
                        DatoAnterior = suscripcion.FechaDesde.ToString(),
                        DatoNuevo = Comun.DateTimeWithOutZone(sus.FechaDesde, TimeZoneInfo.FindSystemTimeZoneById(tiempo)).ToString(),
                        TablaRegistrioID = sus.ID,
                        Fecha = DateTime.UtcNow,
                        StatusID = 19
                    };
                    hc.Add(hct);
                    suscripcion.FechaDesde = Comun.DateTimeWithOutZone(sus.FechaDesde, TimeZoneInfo.FindSystemTimeZoneById(tiempo));
                }

                if (Comun.DateTimeWithOutZone(sus.FechaFin, TimeZoneInfo.FindSystemTimeZoneById(tiempo)) != suscripcion.FechaFin)
                {
                    esHistorial = true;
                    HistorialDeCambio hct = new HistorialDeCambio
                    {
                        UsuarioID = sus.UsuarioID,
                        Tabla = "Suscripcion",
                        Campo = "FechaFin",
                        DatoAnterior = suscripcion.FechaFin.ToString(),
                        DatoNuevo = Comun.DateTimeWithOutZone(sus.FechaFin, TimeZoneInfo.FindSystemTimeZoneById(tiempo)).ToString(),
                        TablaRegistrioID = sus.ID,
                        Fecha = DateTime.UtcNow,
                        StatusID = 19
                    };
                    hc.Add(hct);
                    suscripcion.FechaFin = Comun.DateTimeWithOutZone(sus.FechaFin, TimeZoneInfo.FindSystemTimeZoneById(tiempo));
                }

                // Payload and entity names differ here (CantidadTicketsporSuscripcion against
                // CantidadTicketsPorSuscripcion), as they do later for CantidadMaximaAVender
                // against CantidadMaximaVender.
                if (sus.CantidadTicketsporSuscripcion != suscripcion.CantidadTicketsPorSuscripcion)
                {
                    esHistorial = true;
                    HistorialDeCambio hct = new HistorialDeCambio
                    {
                        UsuarioID = sus.UsuarioID,
                        Tabla = "Suscripcion",
                        Campo = "CantidadTicketsPorSuscripcion",
                        DatoAnterior = suscripcion.CantidadTicketsPorSuscripcion.ToString(),
                        DatoNuevo = sus.CantidadTicketsporSuscripcion.ToString(),
                        TablaRegistrioID = sus.ID,
                        Fecha = DateTime.UtcNow,
                        StatusID = 19
                    };
                    hc.Add(hct);
                    suscripcion.CantidadTicketsPorSuscripcion = sus.CantidadTicketsporSuscripcion;
                }

                if (sus.StatusID != suscripcion.StatusID)
                {
                    esHistorial = true;
                    HistorialDeCambio hct = new HistorialDeCambio
                    {
                        UsuarioID = sus.UsuarioID,
                        Tabla = "Suscripcion",
                        Campo = "StatusID",
                        DatoAnterior = suscripcion.StatusID.ToString(),
                        DatoNuevo = sus.StatusID.ToString(),
                        TablaRegistrioID = sus.ID,
                        Fecha = DateTime.UtcNow,
                        StatusID = 19
                    };
                    hc.Add(hct);
                    suscripcion.StatusID = sus.StatusID;
                }

                if (sus.PrecioBase != suscripcion.PrecioBase)
                {
                    esHistorial = true;
                    HistorialDeCambio hct = new HistorialDeCambio
                    {
                        UsuarioID = sus.UsuarioID,
                        Tabla = "Suscripcion",
                        Campo = "PrecioBase",
                        DatoAnterior = suscripcion.PrecioBase.ToString(),
                        DatoNuevo = sus.PrecioBase.ToString(),
                        TablaRegistrioID = sus.ID,
                        Fecha = DateTime.UtcNow,
                        StatusID = 19
                    };
                    hc.Add(hct);
                    suscripcion.PrecioBase = sus.PrecioBase;
                }

                // The field is logged as ComisionWeb here and as Comision below, not under the ID
                // column names.
                if (sus.ComisionWebID != suscripcion.ComisionWebID)
                {
                    esHistorial = true;
                    HistorialDeCambio hct = new HistorialDeCambio
                    {
                        UsuarioID = sus.UsuarioID,
                        Tabla = "Suscripcion",
                        Campo = "ComisionWeb",
                        DatoAnterior = suscripcion.ComisionWebID.ToString(),
                        DatoNuevo = sus.ComisionWebID.ToString(),
                        TablaRegistrioID = sus.ID,
                        Fecha = DateTime.UtcNow,
                        StatusID = 19
                    };
                    hc.Add(hct);
                    suscripcion.ComisionWebID = sus.ComisionWebID;
                }

                if (sus.ComisionID != suscripcion.ComisionID)
                {
                    esHistorial = true;
                    HistorialDeCambio hct = new HistorialDeCambio
                    {
                        UsuarioID = sus.UsuarioID,
                        Tabla = "Suscripcion",
                        Campo = "Comision",
                        DatoAnterior = suscripcion.ComisionID.ToString(),
                        DatoNuevo = sus.ComisionID.ToString(),
                        TablaRegistrioID = sus.ID,
                        Fecha = DateTime.UtcNow,
                        StatusID = 19
                    };
                    hc.Add(hct);
                    suscripcion.ComisionID = sus.ComisionID;
                }

                if (sus.CantidadMaximaAVender != suscripcion.CantidadMaximaVender)
                {
                    esHistorial = true;
                    HistorialDeCambio hct = new HistorialDeCambio
                    {
                        UsuarioID = sus.UsuarioID,
                        Tabla = "Suscripcion",
                        Campo = "CantidadMaximaVender",
                        DatoAnterior = suscripcion.CantidadMaximaVender.ToString(),
                        DatoNuevo = sus.CantidadMaximaAVender.ToString(),
                        TablaRegistrioID = sus.ID,
                        Fecha = DateTime.UtcNow,
                        StatusID = 19
                    };
                    hc.Add(hct);
                    suscripcion.CantidadMaximaVender = sus.CantidadMaximaAVender;
                }

                // A stored null Url is logged as NULL. The new value goes through ToString, so a
                // null payload URL that differs from the stored one throws and rolls back the
                // whole update.
                if (sus.URL != suscripcion.Url)
                {
                    esHistorial = true;
                    HistorialDeCambio hct = new HistorialDeCambio
                    {
                        UsuarioID = sus.UsuarioID,
                        Tabla = "Suscripcion",
                        Campo = "Url",
                        DatoAnterior = suscripcion.Url != null ? suscripcion.Url.ToString() : "NULL",
                        DatoNuevo = sus.URL.ToString(),
                        TablaRegistrioID = sus.ID,
                        Fecha = DateTime.UtcNow,
                        StatusID = 19
                    };
                    hc.Add(hct);
                    suscripcion.Url = sus.URL;
                }

                if (sus.FantasyNameFecha != suscripcion.FantasyNameFechas)
                {
                    esHistorial = true;
                    HistorialDeCambio hct = new HistorialDeCambio
                    {
                        UsuarioID = sus.UsuarioID,
                        Tabla = "Suscripcion",
                        Campo = "FantasyNameFechas",
                        DatoAnterior = suscripcion.FantasyNameFechas.ToString(),
                        DatoNuevo = sus.FantasyNameFecha.ToString(),
                        TablaRegistrioID = sus.ID,
                        Fecha = DateTime.UtcNow,
                        StatusID = 19
                    };
                    hc.Add(hct);
                    suscripcion.FantasyNameFechas = sus.FantasyNameFecha;
                }

                if (sus.CantidadTicketsDescuento != suscripcion.CantidadTicketsDescuento)
                {
                    esHistorial = true;
                    HistorialDeCambio hct = new HistorialDeCambio
                    {
                        UsuarioID = sus.UsuarioID,
                        Tabla = "Suscripcion",
                        Campo = "CantidadTicketsDescuento",
                        DatoAnterior = suscripcion.CantidadTicketsDescuento.ToString(),
                        DatoNuevo = sus.CantidadTicketsDescuento.ToString(),
                        TablaRegistrioID = sus.ID,
                        Fecha = DateTime.UtcNow,
                        StatusID = 19
                    };
                    hc.Add(hct);
                    suscripcion.CantidadTicketsDescuento = sus.CantidadTicketsDescuento;
                }

                // The payload must carry a GrupoSuscripcion object; a null one throws here and the
                // update is rolled back.
                if (sus.GrupoSuscripcion.ID != suscripcion.GrupoSuscripcionID)
                {
                    esHistorial = true;
                    HistorialDeCambio hct = new HistorialDeCambio
                    {
                        UsuarioID = sus.UsuarioID,
                        Tabla = "Suscripcion",
                        Campo = "GrupoSuscripcionID",
                        DatoAnterior = suscripcion.GrupoSuscripcionID.ToString(),
                        DatoNuevo = sus.GrupoSuscripcion.ID.ToString(),
                        TablaRegistrioID = sus.ID,
                        Fecha = DateTime.UtcNow,
                        StatusID = 19
                    };
                    hc.Add(hct);
                    suscripcion.GrupoSuscripcionID = sus.GrupoSuscripcion.ID;
                }

                if (sus.MaximoPortalWeb != suscripcion.MaximoPortalWeb)
                {
                    esHistorial = true;
                    HistorialDeCambio hct = new HistorialDeCambio
                    {
                        UsuarioID = sus.UsuarioID,
                        Tabla = "Suscripcion",
                        Campo = "MaximoPortalWeb",
                        DatoAnterior = suscripcion.MaximoPortalWeb.ToString(),
                        DatoNuevo = sus.MaximoPortalWeb.ToString(),
                        TablaRegistrioID = sus.ID,
                        Fecha = DateTime.UtcNow,
                        StatusID = 19
                    };
                    hc.Add(hct);
                    suscripcion.MaximoPortalWeb = sus.MaximoPortalWeb;
                }

                // tiempo was resolved from the payload zone at the start, so dates compared before
                // or after this block all use the new zone, whether or not TimeZoneID changes.
                if (sus.TimeZoneID != suscripcion.TimeZoneID)
                {
                    esHistorial = true;
                    HistorialDeCambio hct = new HistorialDeCambio
                    {
                        UsuarioID = sus.UsuarioID,
                        Tabla = "Suscripcion",
                        Campo = "TimeZoneID",
                        DatoAnterior = suscripcion.TimeZoneID.ToString(),
                        DatoNuevo = sus.TimeZoneID.ToString(),
                        TablaRegistrioID = sus.ID,
                        Fecha = DateTime.UtcNow,
                        StatusID = 19
                    };
                    hc.Add(hct);
                    suscripcion.TimeZoneID = sus.TimeZoneID;
                }

                if (Comun.DateTimeWithOutZone(sus.FechaInicioVenta, TimeZoneInfo.FindSystemTimeZoneById(tiempo)) != suscripcion.FechaInicioVenta)
                {
                    esHistorial = true;
                    HistorialDeCambio hct = new HistorialDeCambio
                    {
                        UsuarioID = sus.UsuarioID,
                        Tabla = "Suscripcion",
                        Campo = "FechaInicioVenta",
                        DatoAnterior = suscripcion.FechaInicioVenta.ToString(),
                        DatoNuevo = Comun.DateTimeWithOutZone(sus.FechaInicioVenta, TimeZoneInfo.FindSystemTimeZoneById(tiempo)).ToString(),
                        TablaRegistrioID = sus.ID,
                        Fecha = DateTime.UtcNow,
                        StatusID = 19
                    };
                    hc.Add(hct);
                    suscripcion.FechaInicioVenta = Comun.DateTimeWithOutZone(sus.FechaInicioVenta, TimeZoneInfo.FindSystemTimeZoneById(tiempo));
                }

                if (Comun.DateTimeWithOutZone(sus.FechaFinVenta, TimeZoneInfo.FindSystemTimeZoneById(tiempo)) != suscripcion.FechaFinVenta)
                {
                    esHistorial = true;
                    HistorialDeCambio hct = new HistorialDeCambio
                    {
                        UsuarioID = sus.UsuarioID,
                        Tabla = "Suscripcion",
                        Campo = "FechaFinVenta",
                        DatoAnterior = suscripcion.FechaFinVenta.ToString(),
                        DatoNuevo = Comun.DateTimeWithOutZone(sus.FechaFinVenta, TimeZoneInfo.FindSystemTimeZoneById(tiempo)).ToString(),
                        TablaRegistrioID = sus.ID,
                        Fecha = DateTime.UtcNow,
                        StatusID = 19
                    };
                    hc.Add(hct);
                    suscripcion.FechaFinVenta = Comun.DateTimeWithOutZone(sus.FechaFinVenta, TimeZoneInfo.FindSystemTimeZoneById(tiempo));
                }

                // All event links of the subscription are loaded, in any status. Both the
                // deactivation pass and the per-event matching below work from this one list.
                var eventosSuscripcionTemp = databaseDataContext.EventoSuscripcions.Where(ev => ev.SuscripcionID == sus.ID).ToList();

                // Selects the links to switch off: those whose event is missing from sus.Eventos
                // and whose status is 1. Example: stored links for events 5 and 8, both status 1,
                // and a payload listing only 5, select the link for 8.
                List<Model.EventoSuscripcion> eventosSuscripcionDesactivar = eventosSuscripcionTemp.Where(x => !sus.Eventos.Select(y => y.EventoID).ToList().Contains(x.EventoID) && x.StatusID == 1).ToList();

                foreach (var e in eventosSuscripcionDesactivar)
                {
                    // Status 20 is written to the link and to each of its function links, with one
                    // history entry per row.
                    var Estado = 20;
                    esHistorial = true;
                    HistorialDeCambio hct = new HistorialDeCambio
                    {
                        UsuarioID = sus.UsuarioID,
                        Tabla = "EventoSuscripcion",
                        Campo = "StatusID",
                        DatoAnterior = e.StatusID.ToString(),
                        DatoNuevo = Estado.ToString(),
                        TablaRegistrioID = e.ID,
                        Fecha = DateTime.UtcNow,
                        StatusID = 19
                    };
                    hc.Add(hct);
                    e.StatusID = Estado;

                    // Only function links still at status 1 are changed; links in any other status
                    // keep it and get no entry.
                    var eventosTemporales = databaseDataContext.FuncionSuscripcions.Where(fn => fn.EventoSuscripcionID == e.ID && fn.StatusID == 1).ToList();
                    foreach (var x in eventosTemporales)
                    {
                        hct = new HistorialDeCambio
                        {
                            UsuarioID = sus.UsuarioID,
                            Tabla = "FuncionSuscripcion",
                            Campo = "StatusID",
                            DatoAnterior = x.StatusID.ToString(),
                            DatoNuevo = Estado.ToString(),
                            TablaRegistrioID = x.ID,
                            Fecha = DateTime.UtcNow,
                            StatusID = 19
                        };
                        hc.Add(hct);
                        x.StatusID = Estado;
                    }
                }


                // Each payload event is matched to a stored link by EventoID. A link switched to
                // 20 above cannot match here, because its event is absent from the payload.
                foreach (var e in sus.Eventos)
                {
                    var eventosTemp = eventosSuscripcionTemp.Where(ev => ev.EventoID == e.EventoID).FirstOrDefault();

                    // A new link is inserted with status 1 and no history entry.
                    if (eventosTemp == null)
                    {
                        var eventoNuevo = new Model.EventoSuscripcion
                        {
                            EventoID = e.EventoID,
                            SuscripcionID = sus.ID,
                            StatusID = 1
                        };

                        databaseDataContext.EventoSuscripcions.InsertOnSubmit(eventoNuevo);
                        // Submitting at once gives the new link its generated ID for the function
                        // rows. It also flushes every change tracked so far, including the
                        // subscription fields and status changes above, all still inside the
                        // transaction.
                        databaseDataContext.SubmitChanges();
                        eventosTemp = eventoNuevo;
                    }
                    else
                    {
                        // An existing link only has its status synchronized with the payload's
                        // StatusID.
                        if (e.StatusID != eventosTemp.StatusID)
                        {
                            esHistorial = true;
                            HistorialDeCambio hct = new HistorialDeCambio
                            {
                                UsuarioID = sus.UsuarioID,
                                Tabla = "EventoSuscripcion",
                                Campo = "StatusID",
                                DatoAnterior = eventosTemp.StatusID.ToString(),
                                DatoNuevo = e.StatusID.ToString(),
                                TablaRegistrioID = eventosTemp.ID,
                                Fecha = DateTime.UtcNow,
                                StatusID = 19
                            };
                            hc.Add(hct);
                            eventosTemp.StatusID = e.StatusID;
                        }

                    }

                    // Function links of this event are loaded in any status, so a function whose
                    // link was at status 20 is found again and updated rather than inserted twice.
                    var funcionesTemporales = databaseDataContext.FuncionSuscripcions.Where(fn => fn.EventoSuscripcionID == eventosTemp.ID).ToList();

                    // Function links at status 1 whose FuncionID is absent from e.funciones get
                    // status 20, mirroring the event-level pass.
                    var fuc = funcionesTemporales.Where(x => !e.funciones.Select(y => y.FuncionID).ToList().Contains(x.FuncionID) && x.StatusID == 1).ToList();

                    foreach (var x in fuc)
                    {
                        var Status = 20;
                        esHistorial = true;
                        HistorialDeCambio hct = new HistorialDeCambio
                        {
                            UsuarioID = sus.UsuarioID,
                            Tabla = "FuncionSuscripcion",
                            Campo = "StatusID",
                            DatoAnterior = x.StatusID.ToString(),
                            DatoNuevo = Status.ToString(),
                            TablaRegistrioID = x.ID,
                            Fecha = DateTime.UtcNow,
                            StatusID = 19
                        };
                        hc.Add(hct);
                        x.StatusID = Status;
                    }

                    // Each payload function either creates a new link or updates the existing one
                    // for the same FuncionID within this event link.
                    foreach (Objetos.FuncionSuscripcion fn in e.funciones)
                    {
                        var funcionTemp = funcionesTemporales.Where(c => c.FuncionID == fn.FuncionID).FirstOrDefault();

                        if (funcionTemp == null)
                        {
                            // A new function link starts at status 1 with the payload's discount
                            // values.
                            var funcionNueva = new Model.FuncionSuscripcion()
                            {
                                EventoSuscripcionID = eventosTemp.ID,
                                FuncionID = fn.FuncionID,
                                DescuentoTicketAdicional = fn.DescuentoTicketAdicional,
                                Porcentual = fn.Porcentual,
                                DescuentoFuncion = fn.DescuentoFuncion,
                                StatusID = 1
                            };

                            // A payload ID of 0 means none, so the section and zone IDs stay unset
                            // in that case.
                            if (fn.DescuentoSeccionID != 0)
                                funcionNueva.DescuentoSeccionID = fn.DescuentoSeccionID;

                            if (fn.DescuentoZonaID != 0)
                                funcionNueva.DescuentoZonaID = fn.DescuentoZonaID;

                            // Promo codes are shared. The lookup joins PromoCodes to Codes and
                            // takes the first with code text MEMBERSHIP, an EsPorcentual equal to
                            // the payload flag, and a Valor equal to DescuentoTicketAdicional as a
                            // decimal. So every function with percentual true and 15 points to the
                            // same promo code.
                            var promocode = databaseDataContext.PromoCodes.Join(databaseDataContext.Codes, pc => pc.ID, c => c.PromoCodeID, (pc, c) => new { pc, c }).Where(pcc => ((pcc.c.Code1 == "MEMBERSHIP") && (pcc.pc.EsPorcentual == fn.Porcentual) && (pcc.pc.Valor == ((Decimal)fn.DescuentoTicketAdicional)))).Select(pcc => pcc.pc).FirstOrDefault();

                            if (promocode == null)
                            {
                                // When none matches, one is created valid from one day before now
                                // to two years after now, for both date ranges, in the resolved
                                // zone. All its boolean options are false, and CantidadMaxima and
                                // MontoAplicar are 0.
                                var promocodeNuevo = new PromoCode
                                {
                                    PorFecha = false,
                                    FechaFin = Comun.DateTimeWithOutZone(DateTime.Now.AddYears(2), TimeZoneInfo.FindSystemTimeZoneById(tiempo)),
                                    FechaInicio = Comun.DateTimeWithOutZone(DateTime.Now.AddDays(-1.0), TimeZoneInfo.FindSystemTimeZoneById(tiempo)),
                                    Descripcion = "Membresias Suscripción",
                                    CantidadMaxima = 0,
                                    MontoAplicar = 0.0m,
                                    Valor = (Decimal)fn.DescuentoTicketAdicional,
                                    FechaFinTaquilla = Comun.DateTimeWithOutZone(DateTime.Now.AddYears(2), TimeZoneInfo.FindSystemTimeZoneById(tiempo)),
                                    FechaInicioTaquilla = Comun.DateTimeWithOutZone(DateTime.Now.AddDays(-1.0), TimeZoneInfo.FindSystemTimeZoneById(tiempo)),
                                    TimeZoneID = sus.TimeZoneID,
                                    EsPorcentual = fn.Porcentual,
                                    UnSoloUsoPorCorreo = false,
                                    Taquilla = false,
                                    Web = false,
                                    TomarMaxima = false,
                                    OmitirCantidad = false,
                                    TotalFactura = false,
                                    UsuarioID = sus.UsuarioID,
                                    FechaRegistro = fecactual
                                };

                                databaseDataContext.PromoCodes.InsertOnSubmit(promocodeNuevo);

                                // Submitting here makes the database assign promocodeNuevo.ID,
                                // which the Code row needs as its PromoCodeID.
                                databaseDataContext.SubmitChanges();

                                // This MEMBERSHIP Code row is what the lookup joins on, so later
                                // requests with the same flag and value reuse this promo code.
                                var code = new Model.Code
                                {
                                    PromoCodeID = promocodeNuevo.ID,
                                    Code1 = "MEMBERSHIP",
                                    Utilizado = false
                                };

                                databaseDataContext.Codes.InsertOnSubmit(code);
                                databaseDataContext.SubmitChanges();
                                funcionNueva.PromocodeID = promocodeNuevo.ID;
                            }
                            else
                            {
                                funcionNueva.PromocodeID = promocode.ID;
                            }

                            // Submitted immediately; funcionTemp then refers to the new row, and
                            // the update branch does not run for it.
                            databaseDataContext.FuncionSuscripcions.InsertOnSubmit(funcionNueva);

                            databaseDataContext.SubmitChanges();
                            funcionTemp = funcionNueva;
                        }
                        else
                        {
                            // For an existing link, each field follows the same compare, log and
                            // copy pattern as the subscription fields.
                            if (fn.StatusID != funcionTemp.StatusID)
                            {
                                esHistorial = true;
                                HistorialDeCambio hct = new HistorialDeCambio
                                {
                                    UsuarioID = sus.UsuarioID,
                                    Tabla = "FuncionSuscripcion",
                                    Campo = "StatusID",
                                    DatoAnterior = funcionTemp.StatusID.ToString(),
                                    DatoNuevo = fn.StatusID.ToString(),
                                    TablaRegistrioID = funcionTemp.ID,
                                    Fecha = DateTime.UtcNow,
                                    StatusID = 19
                                };
                                hc.Add(hct);
                                funcionTemp.StatusID = fn.StatusID;
                            }

                            // A change to DescuentoTicketAdicional or Porcentual also moves the
                            // link to a different shared promo code further down.
                            if (fn.DescuentoTicketAdicional != funcionTemp.DescuentoTicketAdicional)
                            {
                                esHistorial = true;
                                HistorialDeCambio hct = new HistorialDeCambio
                                {
                                    UsuarioID = sus.UsuarioID,
                                    Tabla = "FuncionSuscripcion",
                                    Campo = "DescuentoTicketAdicional",
                                    DatoAnterior = funcionTemp.DescuentoTicketAdicional.ToString(),
                                    DatoNuevo = fn.DescuentoTicketAdicional.ToString(),
                                    TablaRegistrioID = funcionTemp.ID,
                                    Fecha = DateTime.UtcNow,
                                    StatusID = 19
                                };
                                hc.Add(hct);
                                funcionTemp.DescuentoTicketAdicional = fn.DescuentoTicketAdicional;
                            }

                            if (fn.Porcentual != funcionTemp.Porcentual)
                            {
                                esHistorial = true;
                                HistorialDeCambio hct = new HistorialDeCambio
                                {
                                    UsuarioID = sus.UsuarioID,
                                    Tabla = "FuncionSuscripcion",
                                    Campo = "Porcentual",
                                    DatoAnterior = funcionTemp.Porcentual.ToString(),
                                    DatoNuevo = fn.Porcentual.ToString(),
                                    TablaRegistrioID = funcionTemp.ID,
                                    Fecha = DateTime.UtcNow,
                                    StatusID = 19
                                };
                                hc.Add(hct);
                                funcionTemp.Porcentual = fn.Porcentual;
                            }

                            if (fn.DescuentoFuncion != funcionTemp.DescuentoFuncion)
                            {
                                esHistorial = true;
                                HistorialDeCambio hct = new HistorialDeCambio
                                {
                                    UsuarioID = sus.UsuarioID,
                                    Tabla = "FuncionSuscripcion",
                                    Campo = "DescuentoFuncion",
                                    DatoAnterior = funcionTemp.DescuentoFuncion.ToString(),
                                    DatoNuevo = fn.DescuentoFuncion.ToString(),
                                    TablaRegistrioID = funcionTemp.ID,
                                    Fecha = DateTime.UtcNow,
                                    StatusID = 19
                                };
                                hc.Add(hct);
                                funcionTemp.DescuentoFuncion = fn.DescuentoFuncion;
                            }

                            // A stored null ID is treated as 0 so it compares equal to a payload
                            // 0, which means none. When a change is recorded, that old value is
                            // logged as NULL.
                            var zID = funcionTemp.DescuentoZonaID ?? 0;

                            if (fn.DescuentoZonaID != zID)
                            {
                                esHistorial = true;
                                HistorialDeCambio hct = new HistorialDeCambio
                                {
                                    UsuarioID = sus.UsuarioID,
                                    Tabla = "FuncionSuscripcion",
                                    Campo = "DescuentoFuncion",
                                    DatoAnterior = zID != 0 ? funcionTemp.DescuentoZonaID.Value.ToString() : "NULL",
                                    DatoNuevo = fn.DescuentoZonaID.ToString(),
                                    TablaRegistrioID = funcionTemp.ID,
                                    Fecha = DateTime.UtcNow,
                                    StatusID = 19
                                };
                                hc.Add(hct);
                                funcionTemp.DescuentoZonaID = fn.DescuentoZonaID;
                            }

                            var sID = funcionTemp.DescuentoSeccionID ?? 0;

                            if (fn.DescuentoSeccionID != sID)
                            {
                                esHistorial = true;
                                HistorialDeCambio hct = new HistorialDeCambio
                                {
                                    UsuarioID = sus.UsuarioID,
                                    Tabla = "FuncionSuscripcion",
                                    Campo = "DescuentoFuncion",
                                    DatoAnterior = sID != 0 ? funcionTemp.DescuentoSeccionID.Value.ToString() : "NULL",
                                    DatoNuevo = fn.DescuentoSeccionID.ToString(),
                                    TablaRegistrioID = funcionTemp.ID,
                                    Fecha = DateTime.UtcNow,
                                    StatusID = 19
                                };
                                hc.Add(hct);
                                funcionTemp.DescuentoSeccionID = fn.DescuentoSeccionID;
                            }

                            // The promo code is resolved again from the payload's flag and
                            // DescuentoTicketAdicional, and created if missing. This keeps the
                            // link pointing at the promo code that matches its current discount.
                            var PromocodeID = 0;

                            var promocode = databaseDataContext.PromoCodes.Join(databaseDataContext.Codes, pc => pc.ID, c => c.PromoCodeID, (pc, c) => new { pc, c }).Where(pcc => ((pcc.c.Code1 == "MEMBERSHIP") && (pcc.pc.EsPorcentual == fn.Porcentual) && (pcc.pc.Valor == ((Decimal)fn.DescuentoTicketAdicional)))).Select(pcc => pcc.pc).FirstOrDefault();

                            if (promocode == null)
                            {
                                var promocodeNuevo = new PromoCode
                                {
                                    PorFecha = false,
                                    FechaFin = Comun.DateTimeWithOutZone(DateTime.Now.AddYears(2), TimeZoneInfo.FindSystemTimeZoneById(tiempo)),
                                    FechaInicio = Comun.DateTimeWithOutZone(DateTime.Now.AddDays(-1.0), TimeZoneInfo.FindSystemTimeZoneById(tiempo)),
                                    Descripcion = "Membresias Suscripción",
                                    CantidadMaxima = 0,
                                    MontoAplicar = 0.0m,
                                    Valor = (Decimal)fn.DescuentoTicketAdicional,
                                    FechaFinTaquilla = Comun.DateTimeWithOutZone(DateTime.Now.AddYears(2), TimeZoneInfo.FindSystemTimeZoneById(tiempo)),
                                    FechaInicioTaquilla = Comun.DateTimeWithOutZone(DateTime.Now.AddDays(-1.0), TimeZoneInfo.FindSystemTimeZoneById(tiempo)),
                                    TimeZoneID = sus.TimeZoneID,
                                    EsPorcentual = fn.Porcentual,
                                    UnSoloUsoPorCorreo = false,
                                    Taquilla = false,
                                    Web = false,
                                    TomarMaxima = false,
                                    OmitirCantidad = false,
                                    TotalFactura = false,
                                    UsuarioID = sus.UsuarioID,
                                    FechaRegistro = fecactual
                                };

                                // As in the insert path, the promo code is submitted first so its
                                // ID exists for the Code row.
                                databaseDataContext.PromoCodes.InsertOnSubmit(promocodeNuevo);

                                databaseDataContext.SubmitChanges();

                                var code = new Model.Code
                                {
                                    PromoCodeID = promocodeNuevo.ID,
                                    Code1 = "MEMBERSHIP",
                                    Utilizado = false,
                                };

                                databaseDataContext.Codes.InsertOnSubmit(code);
                                databaseDataContext.SubmitChanges();
                                PromocodeID = promocodeNuevo.ID;
                            }
                            else
                            {
                                PromocodeID = promocode.ID;
                            }

                            var piD = funcionTemp.PromocodeID ?? 0;

                            // The comparison is against the nullable stored ID, so a link with no
                            // promo code always counts as changed. Its old value is logged as the
                            // empty text that an empty Nullable gives from ToString.
                            if (PromocodeID != funcionTemp.PromocodeID)
                            {
                                esHistorial = true;
                                HistorialDeCambio hct = new HistorialDeCambio
                                {
                                    UsuarioID = sus.UsuarioID,
                                    Tabla = "FuncionSuscripcion",
                                    Campo = "PromocodeID",
                                    DatoAnterior = funcionTemp.PromocodeID.ToString(),
                                    DatoNuevo = PromocodeID.ToString(),
                                    TablaRegistrioID = funcionTemp.ID,
                                    Fecha = DateTime.UtcNow,
                                    StatusID = 19
                                };
                                hc.Add(hct);
                                funcionTemp.PromocodeID = PromocodeID;
                            }


                        }
                    }
                }


                // Both branches submit the remaining tracked changes and commit. The history goes
                // to DemonioHandler only when at least one change was recorded, and only after the
                // commit.
                if (esHistorial)
                {
                    databaseDataContext.SubmitChanges();
                    databaseDataContext.Transaction.Commit();
                    demonioHandler.HistoriaDeCambios(hc.ToArray());
                }
                else
                {
                    databaseDataContext.SubmitChanges();
                    databaseDataContext.Transaction.Commit();
                }

                // The returned object is the deserialized payload, not a reload of the stored
                // rows, so it carries none of the IDs generated for new links or promo codes.
                return sus;
            }
            catch (Exception)
            {
                // Any exception, including a missing subscription or zone, undoes every change,
                // including rows inserted mid-loop. The caller sees only a null return.
                databaseDataContext.Transaction.Rollback();
                return null;
            }
            finally
            {
                // Runs on every path: the transaction reference is cleared, then the connection is
                // closed and the context disposed.
                databaseDataContext.Transaction = null;
                databaseDataContext.Connection.Close();
                databaseDataContext.Dispose();
            }
        }
    }
}
