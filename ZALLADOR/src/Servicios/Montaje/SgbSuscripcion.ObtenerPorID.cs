/*
 * Answers an HTTP GET with one subscription as JSON, looked up by the numeric ID in the query
 * string, together with its events and each event's functions. The ID is parsed first, then a
 * single LINQ projection over the data context fills the subscription, nested event and function
 * arrays, and the first matching row is taken. Its dates are then passed through DateTimeWithZone
 * using time zone names read with the row. Failures become WebFaultException carrying an
 * Objetos.Error body: a malformed ID gives 400 with code 2002, and any later exception gives 204
 * with code 0.
 */
using ZALLADOR.Interfaces;
using ZALLADOR.Model;
using System;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbSuscripcion
    {
        /// <summary>
        /// The UriTemplate binds the ID query value to the string parameter, so a request like
        /// ObtenerPorID?ID=15 calls this method with "15".
        /// </summary>
        [WebGet(UriTemplate = "ObtenerPorID?ID={ID}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Suscripcion ObtenerPorID(string ID)
        {
            // The context is disposed when the using block ends, including when a fault is thrown,
            // so every query must run inside it; ToArray and FirstOrDefault force that.
            using(var db = new DatabaseDataContext())
            {
                int SuscripcionID;
                try
                {
                    // int.Parse throws for null, non-numeric or out-of-range text, for example
                    // "12a" or "3000000000", and those cases go to the catch below.
                    SuscripcionID = int.Parse(ID);
                }
                catch
                {
                    // This parse failure is reported as 400 with code 2002, kept apart from the
                    // lookup failures, which use code 0.
                    var error = new Objetos.Error { Code = 2002, Message = "el parametro\u00A0(ID) tiene un formato errado." };
                    throw new WebFaultException<Objetos.Error>(error, HttpStatusCode.BadRequest);
                }

                try
                {
                    // Nullable columns get defaults here. A null CantidadMaximaVender becomes 0,
                    // and a null FechaDesde or FechaFin becomes the current UTC time when the
                    // query runs. Events and functions come from nested queries matched on
                    // SuscripcionID and EventoSuscripcionID, and each is turned into an array. If
                    // no row matches, FirstOrDefault yields null.
                    Objetos.Suscripcion result = db.suscripcions.Where(s => s.ID == SuscripcionID).Select(
                                s => new Objetos.Suscripcion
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
                                    FechaDesde = s.FechaDesde ?? DateTime.UtcNow,
                                    FechaFin = s.FechaFin ?? DateTime.UtcNow,
                                    FechaFinVenta = s.FechaFinVenta,
                                    FechaInicioVenta = s.FechaInicioVenta,                                   
                                    GrupoSuscripcion = new Objetos.GrupoSuscripcion
                                    {
                                        ID = s.GrupoSuscripcionID,
                                        Productor = new Objetos.Productora
                                        {
                                            ID = s.GrupoSuscripcion.ProductorID
                                        }
                                    },
                                    Items = s.Items,
                                    MontoOriginal = s.MontoOriginal,
                                    StatusID = s.StatusID,
                                    URL = s.Url,
                                    MaximoPortalWeb = s.MaximoPortalWeb,
                                    TimeZoneID = s.TimeZoneID,
                                    TimeZoneNombre = s.TimeZone.Nombre,
                                    ItemsIngles=s.ItemsIngles,
                                    CantidadVendida = s.CantidadVendida,
                                    Eventos = db.EventoSuscripcions.Where(e => e.SuscripcionID == s.ID).Select(
                                    e => new Objetos.EventoSuscripcion
                                    {
                                        ID = e.ID,
                                        StatusID = e.StatusID,
                                        EventoID = e.EventoID,
                                        EventoNombre = e.Evento.Nombre,
                                        funciones = db.FuncionSuscripcions.Where(f => f.EventoSuscripcionID == e.ID)
                                                                                                                .Select(f => new Objetos.FuncionSuscripcion
                                                                                                                {
                                                                                                                    ID = f.ID,
                                                                                                                    StatusID = f.StatusID,
                                                                                                                    FuncionID = f.FuncionID,
                                                                                                                    DescuentoTicketAdicional = f.DescuentoTicketAdicional,
                                                                                                                    Porcentual = f.Porcentual,
                                                                                                                    DescuentoZonaID = f.DescuentoZonaID ?? 0,
                                                                                                                    DescuentoSeccionID = f.DescuentoSeccionID ?? 0,
                                                                                                                    DescuentoFuncion = f.DescuentoFuncion,
                                                                                                                    Fecha = f.Funcion.Fecha,
                                                                                                                    TimeZone = f.Funcion.TimeZone.Nombre
                                                                                                                })
                                                                                                                .ToArray()
                                    }).ToArray()
                                })
                                .FirstOrDefault();
                    // The zone is looked up by the name from the subscription's TimeZone row.
                    // FindSystemTimeZoneById throws when that name is not a known system zone, and
                    // a null result throws on this line as well. Both cases end in the catch
                    // below, so a missing ID gives the 204 fault rather than an empty body.
                    result.FechaDesde = result.FechaDesde.DateTimeWithZone(TimeZoneInfo.FindSystemTimeZoneById( result.TimeZoneNombre));
                    result.FechaFin = result.FechaFin.DateTimeWithZone(TimeZoneInfo.FindSystemTimeZoneById(result.TimeZoneNombre));
                    result.FechaFinVenta = result.FechaFinVenta.DateTimeWithZone(TimeZoneInfo.FindSystemTimeZoneById(result.TimeZoneNombre));
                    result.FechaInicioVenta = result.FechaInicioVenta.DateTimeWithZone(TimeZoneInfo.FindSystemTimeZoneById(result.TimeZoneNombre));
                    // Function dates are converted with each function's own zone name, not the
                    // subscription's, so functions in different zones each use their own name.
                    foreach (var item in result.Eventos)
                    {
                        foreach (var item2 in item.funciones)
                        {
                            item2.Fecha = item2.Fecha.DateTimeWithZone(TimeZoneInfo.FindSystemTimeZoneById(item2.TimeZone));
                        }
                    }
                    // The returned value is the subscription with its dates already converted; the
                    // converted values replace the ones read from the database on the object
                    // itself.
                    return result;
                }
                catch (Exception e)
                {
                    // Every exception raised from the query onward ends up here: a missing row, an
                    // unknown zone name, or a database error. Each becomes code 0 with the
                    // exception's own message under status 204 NoContent.
                    Objetos.Error error = new Objetos.Error { Code = 0, Message = e.Message };
                    throw new WebFaultException<Objetos.Error>(error, HttpStatusCode.NoContent);
                }
            }
        }
    }
}
