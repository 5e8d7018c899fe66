/*
 * Serves an HTTP GET that returns, as JSON, the subscriptions of one subscription group that have
 * StatusID 1 and whose sale window contains the current UTC time. Each result carries its four
 * dates shifted into one time zone and the events linked to it. A badly formed ID becomes a
 * BadRequest fault with code 2002, and any failure during the query becomes a NoContent fault
 * carrying the exception message.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using System;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbSuscripcion
    {
        [WebGet(UriTemplate = "ObtenerPorGruposuscripcionID?ID={ID}", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.Suscripcion[] ObtenerPorGruposuscripcionID(string ID)
        {
            Model.DatabaseDataContext db = new Model.DatabaseDataContext();
            int grupoSuscripcionID;
            try
            {
                // A malformed or missing ID throws here and is reported as a bad request.
                grupoSuscripcionID = int.Parse(ID);
            }
            catch
            {
                Objetos.Error err2 = new Objetos.Error();
                err2.Code = 2002;
                err2.Message = "el parametro\u00A0(ID) tiene un formato errado.";
                throw new System.ServiceModel.Web.WebFaultException<Objetos.Error>(err2, HttpStatusCode.BadRequest);
            }
            try
            {
                // First() throws when the group has no subscriptions at all, so an unknown group
                // ends in the catch below instead of returning an empty array. The zone comes from
                // the first row of the group, whatever its status or sale dates, and is applied to
                // every result.
                var tz = (from s in db.suscripcions where s.GrupoSuscripcionID == grupoSuscripcionID select s.TimeZone.Nombre).First();
                // Both sale bounds are inclusive against the current UTC time. For example, a sale
                // from 1 March to 31 March is returned on 15 March but not on 1 April.
                return (from s in db.suscripcions where s.GrupoSuscripcionID == grupoSuscripcionID && s.StatusID == 1 && s.FechaFinVenta >= DateTime.UtcNow && s.FechaInicioVenta <= DateTime.UtcNow select new Objetos.Suscripcion()
                {
                    ID = s.ID,
                    Nombre = s.Nombre,
                    PrecioBase = s.PrecioBase,
                    MensajeEspanol = s.MensajeEspañol,
                    MensajeIngles = s.MensajeIngles,
                    CantidadMaximaAVender = s.CantidadMaximaVender ?? 0,
                    CantidadTicketsDescuento = s.CantidadTicketsDescuento,
                    CantidadTicketsporSuscripcion = s.CantidadTicketsPorSuscripcion,
                    ComisionID = s.ComisionID,
                    ComisionWebID = s.ComisionWebID,
                    FantasyNameFecha = s.FantasyNameFechas,
                    FechaDesde = Comun.DateTimeWithZone(s.FechaDesde ?? System.DateTime.UtcNow, TimeZoneInfo.FindSystemTimeZoneById(tz)),
                    FechaFin = Comun.DateTimeWithZone(s.FechaFin ?? System.DateTime.UtcNow, TimeZoneInfo.FindSystemTimeZoneById(tz)),
                    FechaInicioVenta = Comun.DateTimeWithZone(s.FechaInicioVenta, TimeZoneInfo.FindSystemTimeZoneById(tz)),
                    FechaFinVenta = Comun.DateTimeWithZone(s.FechaFinVenta, TimeZoneInfo.FindSystemTimeZoneById(tz)),
                    GrupoSuscripcion = new ZALLADOR.Objetos.GrupoSuscripcion() { ID = s.GrupoSuscripcionID },
                    Items = s.Items,
                    MontoOriginal = s.MontoOriginal,
                    ItemsIngles = s.ItemsIngles,
                    StatusID = s.StatusID,
                    URL = s.Url,
                    CantidadVendida = s.CantidadVendida,
                    MaximoPortalWeb = s.MaximoPortalWeb,
                    Eventos = (from es in db.EventoSuscripcions where es.SuscripcionID == s.ID select new ZALLADOR.Objetos.EventoSuscripcion()
                    {
                        // The event's own ID is exposed, not the ID of the link row.
                        ID = es.EventoID,
                        EventoNombre = es.Evento.Nombre
                    }).ToArray()

                }).ToArray();
            }
            catch (Exception ex)
            {
                Objetos.Error err = new Objetos.Error();
                err.Code = 0;
                err.Message = ex.Message;
                throw new System.ServiceModel.Web.WebFaultException<ZALLADOR.Objetos.Error>(err, HttpStatusCode.NoContent);
            }
            finally
            {
                // The arrays are already built by ToArray before disposal, so the returned data
                // does not need the context.
                db.Dispose();
            }
        }
    }
}
