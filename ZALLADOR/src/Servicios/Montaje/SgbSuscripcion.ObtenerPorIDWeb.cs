/*
 * Exposes a JSON GET operation that looks up one subscription by its numeric ID and returns it
 * only while it is on sale through the web portal. The ID string is parsed first. A single LINQ
 * query against the database context then filters by status, the sale window and the sold-count
 * limits. It projects the matching row into an Objetos.Suscripcion, together with its group, its
 * producer ID and the names of its active events, converting stored times with the subscription's
 * own time zone. Exceptions raised by the query are returned to the caller as a WebFaultException
 * carrying an Objetos.Error.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Net;
using System.Xml.XPath;
using System.Web;
using System.Net.Http;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbSuscripcion
    {
        /// <summary>
        /// The WebGet template binds the query-string value to the ID parameter, so a request such
        /// as ObtenerPorIDWeb?ID=42 reaches this method with "42", and the returned object is
        /// serialized as JSON.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerPorIDWeb?ID={ID}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Suscripcion ObtenerPorIDWeb(string ID)
        {
            // The context lives for the whole method, and FirstOrDefault runs the query inside the
            // using block, before the context is disposed.
            using (var db = new Model.DatabaseDataContext())
            {
                int SuscripcionID;
                try
                {
                    // When ID is empty, null or not an integer, TryParse returns false and sets
                    // SuscripcionID to 0, so the lookup below runs with ID 0.
                    int.TryParse(ID, out SuscripcionID);
                }
                catch
                {
                    // Code 2002 with HTTP status 400 marks a malformed ID parameter for the
                    // caller.
                    var error = new Objetos.Error() { Code = 2002, Message = "el parametro\u00A0(ID) tiene un formato errado." };
                    throw new WebFaultException<Objetos.Error>(error, HttpStatusCode.BadRequest);
                }

                try
                {
                    // Reading the clock once makes both ends of the sale-window check use the same
                    // instant.
                    var now = DateTime.UtcNow;
                    // A row qualifies only with StatusID 1, with now between FechaInicioVenta and
                    // FechaFinVenta inclusive, and with CantidadVendida strictly below both
                    // MaximoPortalWeb and CantidadMaximaVender. For example, with 50 sold and a
                    // web maximum of 50, the test 50 < 50 fails and nothing is returned. In the
                    // projection, a null CantidadMaximaVender becomes 0, and a missing FechaDesde
                    // or FechaFin falls back to the current UTC time. Eventos holds only the names
                    // of linked events whose link has StatusID 1.
                    var result = db.suscripcions.Where(s => s.ID == SuscripcionID && s.StatusID == 1 && s.FechaFinVenta >= now && s.FechaInicioVenta <= now
                                                        && s.CantidadVendida < s.MaximoPortalWeb && s.CantidadVendida < s.CantidadMaximaVender).Select(s => new Objetos.Suscripcion()
                                                        {
                                                            ID = s.ID,
                                                            Nombre = s.Nombre,
                                                            PrecioBase = s.PrecioBase,
                                                            MensajeEspanol = s.MensajeEspañol,
                                                            MensajeIngles = s.MensajeIngles,
                                                            CantidadMaximaAVender = (int)(s.CantidadMaximaVender ?? 0),
                                                            CantidadTicketsDescuento = s.CantidadTicketsDescuento,
                                                            CantidadTicketsporSuscripcion = s.CantidadTicketsPorSuscripcion,
                                                            ComisionID = s.ComisionID,
                                                            ComisionWebID = s.ComisionWebID,
                                                            FantasyNameFecha = s.FantasyNameFechas,
                                                            FechaDesde = s.FechaDesde != null ? Model.Comun.DateTimeWithZone(s.FechaDesde.Value, TimeZoneInfo.FindSystemTimeZoneById(s.TimeZone.Nombre)) : DateTime.UtcNow,
                                                            FechaFin = s.FechaFin != null ? Model.Comun.DateTimeWithZone(s.FechaFin.Value, TimeZoneInfo.FindSystemTimeZoneById(s.TimeZone.Nombre)) : DateTime.UtcNow,
                                                            FechaFinVenta = Model.Comun.DateTimeWithZone(s.FechaFinVenta, TimeZoneInfo.FindSystemTimeZoneById(s.TimeZone.Nombre)),
                                                            FechaInicioVenta = Model.Comun.DateTimeWithZone(s.FechaInicioVenta, TimeZoneInfo.FindSystemTimeZoneById(s.TimeZone.Nombre)),
                                                            TimeZoneNombre = s.TimeZone.Nombre,
                                                            GrupoSuscripcion = new Objetos.GrupoSuscripcion()
                                                            {
                                                                ID = s.GrupoSuscripcionID,
                                                                Nombre = s.GrupoSuscripcion.Nombre,
                                                                DescripcionEspanol = s.GrupoSuscripcion.DescripcionEspañol,
                                                                DescripcionIngles = s.GrupoSuscripcion.DescripcionIngles,
                                                                CategorisID = s.GrupoSuscripcion.CategoriaID,
                                                                TituloEspanol = s.GrupoSuscripcion.TituloEspañol,
                                                                TituloIngles = s.GrupoSuscripcion.TituloIngles,
                                                                StatusID = s.StatusID,
                                                                Productor = new Objetos.Productora()
                                                                {
                                                                    ID = s.GrupoSuscripcion.ProductorID
                                                                }
                                                            },
                                                            Eventos = db.EventoSuscripcions.Where(e => e.SuscripcionID == s.ID && e.StatusID == 1)
                                                                                           .Join( db.Eventos, e => e.EventoID, ev => ev.ID, (e, ev) => new { e, ev })
                                                                                           .Select(eventoJoin => new Objetos.EventoSuscripcion() { EventoNombre = eventoJoin.ev.Nombre }).ToArray(),
                                                            Items = s.Items,
                                                            ItemsIngles = s.ItemsIngles,
                                                            MontoOriginal = s.MontoOriginal,
                                                            StatusID = s.StatusID,
                                                            URL = s.Url,
                                                            MaximoPortalWeb = s.MaximoPortalWeb,
                                                            TimeZoneID = s.TimeZoneID
                                                        }).FirstOrDefault();
                    // The result is null when no subscription passes the filters.
                    return result;
                }
                catch (Exception ex)
                {
                    // Any exception from the query or the projection, such as a time zone name
                    // that FindSystemTimeZoneById cannot find, is reported with code 0 and the
                    // exception's own message. The fault is sent with HTTP status 204 (NoContent).
                    var error = new Objetos.Error() { Code = 0, Message = ex.Message };
                    throw new WebFaultException<Objetos.Error>(error, HttpStatusCode.NoContent);
                }
            }
        }
    }
}
