/*
 * Declares the per-call REST service for the ticket booth: event and function lookups,
 * cash-register opening, test printing and a pending-work check before closing. With PerCall
 * instancing every request gets a new instance, so each method builds its own DatabaseDataContext
 * and disposes it in finally, and nothing is shared between calls. An opening is a row in
 * Aperturas. It counts as closed once a Cierre row references it, which is how RealizarApertura
 * decides whether a new one may be made. Input faults use code 2001 for a missing value and 2002
 * for bad format, and query faults use code 0 with status NoContent.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using Apertura = ZALLADOR.Objetos.Apertura;
using Boleto = ZALLADOR.Objetos.Boleto;
using Canje = ZALLADOR.Objetos.Canje;
using Error = ZALLADOR.Objetos.Error;
using Evento = ZALLADOR.Objetos.Evento;
using Factura = ZALLADOR.Objetos.Factura;
using Funcion = ZALLADOR.Objetos.Funcion;

namespace ZALLADOR.Servicios.Montaje
{
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public partial class SgbTaquillaWeb
    {
        #region REST

        #region [DICIEMBRE 2024 - TMINT-2187]
        /// <summary>
        /// Lists the booth events for a user through the EventosTaquillaChile procedure. The ID is
        /// the only input.
        /// </summary>
        [WebGet(UriTemplate = "EventosChile?usuarioID={uID}", ResponseFormat = WebMessageFormat.Json)]
        public Evento[] EventosChile(string uID)
        {
            if (string.IsNullOrEmpty(uID))
            {
                var objError = new Error();
                objError.Code = 2001;
                objError.Message = "Faltó definir el parametro (usuarioID).";
                throw new WebFaultException<Error>(objError, HttpStatusCode.BadRequest);
            }
            int usuarioID = 0;
            try
            {
                // int.TryParse does not throw on a string, so a non-numeric uID leaves usuarioID
                // at 0 and the query runs with 0.
                int.TryParse(uID, out usuarioID);
            }
            catch
            {
                var objError = new Error();
                objError.Code = 2002;
                objError.Message = "el parametro (usuarioID) tiene un formato errado.";
                throw new WebFaultException<Error>(objError, HttpStatusCode.BadRequest);
            }
            #region DatabaseDataContext
            DatabaseDataContext dba = new DatabaseDataContext();
            var currentDate = Comun.ObtenerFechayHora();
            #endregion

            try
            {

                // The rows are loaded, ordered by fecha and mapped to ID and name. A null ID
                // becomes 0. Repeats are then removed with ComparadorEvento.
                var lista = dba.EventosTaquillaChile(usuarioID).ToList().OrderBy(x => x.fecha).Select(e => new ZALLADOR.Objetos.Evento
                {
                    ID = e.ID.GetValueOrDefault(),
                    Nombre = e.Nombre
                }).Distinct(new ZALLADOR.Objetos.ComparadorEvento());

                var lstEventos = new List<Evento>();
                lstEventos.AddRange(lista);
                return lstEventos.ToArray();
            }
            catch (Exception ex)
            {
                var objError = new Error();
                objError.Code = 0;
                objError.Message = ex.Message;
                throw new WebFaultException<Error>(objError, HttpStatusCode.NoContent);
            }
            finally
            {
                #region DatabaseDataContext
                dba.Dispose();
                #endregion
            }
        }
        #endregion [DICIEMBRE 2024 - TMINT-2187]

        #region [OCTUBRE 2024 - Requerimientos]

        /// <summary>
        /// Same as EventosChile, but the procedure also takes a country, and both values are
        /// required.
        /// </summary>
        [WebGet(UriTemplate = "EventosTaquillaPorPais?usuarioID={uID}&pais={pID}", ResponseFormat = WebMessageFormat.Json)]
        public Evento[] EventosTaquillaPorPais(string uID, string pID)
        {
            if (string.IsNullOrEmpty(uID))
            {
                var objError = new Error();
                objError.Code = 2001;
                objError.Message = "Faltó definir el parametro (usuarioID).";
                throw new WebFaultException<Error>(objError, HttpStatusCode.BadRequest);
            }
            if (string.IsNullOrEmpty(pID))
            {
                var objError = new Error();
                objError.Code = 2001;
                objError.Message = "Faltó definir el parametro (paisID).";
                throw new WebFaultException<Error>(objError, HttpStatusCode.BadRequest);
            }
            int usuarioID = 0;
            int paisID = 0;
            try
            {
                // As in EventosChile, non-numeric values become 0 rather than a 2002 fault.
                int.TryParse(uID, out usuarioID);
            }
            catch
            {
                var objError = new Error();
                objError.Code = 2002;
                objError.Message = "el parametro (usuarioID) tiene un formato errado.";
                throw new WebFaultException<Error>(objError, HttpStatusCode.BadRequest);
            }
            try
            {
                int.TryParse(pID, out paisID);
            }
            catch
            {
                var objError = new Error();
                objError.Code = 2002;
                objError.Message = "el parametro (paisID) tiene un formato errado.";
                throw new WebFaultException<Error>(objError, HttpStatusCode.BadRequest);
            }
            #region DatabaseDataContext
            DatabaseDataContext dba = new DatabaseDataContext();
            var currentDate = Comun.ObtenerFechayHora();
            #endregion

            try
            {

                // Same ordering, mapping and duplicate removal as EventosChile.
                var lista = dba.EventosTaquillaPorPais(usuarioID, paisID).ToList().OrderBy(x => x.fecha).Select(e => new ZALLADOR.Objetos.Evento
                {
                    ID = e.ID.GetValueOrDefault(),
                    Nombre = e.Nombre
                }).Distinct(new ZALLADOR.Objetos.ComparadorEvento());

                var lstEventos = new List<Evento>();
                lstEventos.AddRange(lista);
                return lstEventos.ToArray();
            }
            catch (Exception ex)
            {
                var objError = new Error();
                objError.Code = 0;
                objError.Message = ex.Message;
                throw new WebFaultException<Error>(objError, HttpStatusCode.NoContent);
            }
            finally
            {
                #region DatabaseDataContext
                dba.Dispose();
                #endregion
            }
        }
        /// <summary>
        /// Returns whether the user may make a new opening. The answer is true when they have none,
        /// or when the last one read already has a Cierre.
        /// </summary>
        [WebGet(UriTemplate = "RealizarApertura?usuarioID={uID}&pais={pID}", ResponseFormat = WebMessageFormat.Json)]
        public bool RealizarApertura(string uID, string pID)
        {
            int usuarioID = 0;
            if (string.IsNullOrEmpty(uID))
            {
                var objError = new Error();
                objError.Code = 2001;
                objError.Message = "Faltó definir el parametro (usuarioID).";
                throw new WebFaultException<Error>(objError, HttpStatusCode.BadRequest);
            }
            try
            { int.TryParse(uID, out usuarioID); }
            catch
            {
                var objError = new Error();
                objError.Code = 2002;
                objError.Message = "el parametro (usuarioID) tiene un formato errado.";
                throw new WebFaultException<Error>(objError, HttpStatusCode.BadRequest);
            }
            int paisID = 0;
            // An empty pID leaves paisID at 0, which means all countries. A non-numeric pID throws
            // here, outside the try.
            if (!string.IsNullOrEmpty(pID))
            { paisID = Int32.Parse(pID); }
            #region DatabaseDataContext
            DatabaseDataContext dba = new DatabaseDataContext();
            #endregion
            try
            {
                // Filters by user, and by country only when one was given.
                var aperturas = dba.Aperturas.Where(a => a.UsuarioID == usuarioID);
                if (paisID != 0)
                { aperturas = aperturas.Where(x => x.PaisID == paisID); }
                var aperturasArray = aperturas.ToArray();
                var contador = aperturasArray.Count();

                if (contador > 0)
                {
                    // Last takes the final row of the query result as returned, with no explicit
                    // ordering.
                    var aRow = aperturasArray.Last();
                    // One or more Cierre rows for that opening mean it is closed, so the answer is
                    // true. None means it is still open, so the answer is false. Any error in the
                    // try also returns false.
                    var dbaa = dba.Cierres.Where(c => c.AperturaID == aRow.ID).Count();
                    if (dbaa > 0)
                    { return true; }
                    else
                    { return false; }
                }
                else
                { return true; }
            }
            catch
            { return false; }
            finally
            {
                #region DatabaseDataContext
                dba.Dispose();
                #endregion
            }
        }
        #endregion

        /// <summary>
        /// Returns the user's opening with the latest Fecha. When a country is given, that date is
        /// converted to the country's time zone.
        /// </summary>
        [WebGet(UriTemplate = "ConsultarApertura?usuarioID={uID}&pais={pID}", ResponseFormat = WebMessageFormat.Json)]
        public Apertura ConsultarApertura(string uID, string pID)
        {
            int usuarioID = 0;
            if (string.IsNullOrEmpty(uID))
            {
                var objError = new Error();
                objError.Code = 2001;
                objError.Message = "Faltó definir el parametro (usuarioID).";
                throw new WebFaultException<Error>(objError, HttpStatusCode.BadRequest);
            }
            try
            { int.TryParse(uID, out usuarioID); }
            catch
            {
                var objError = new Error();
                objError.Code = 2002;
                objError.Message = "el parametro (usuarioID) tiene un formato errado.";
                throw new WebFaultException<Error>(objError, HttpStatusCode.BadRequest);
            }
            int paisID = 0;
            if (!string.IsNullOrEmpty(pID))
            { int.TryParse(pID, out paisID); }
            #region DatabaseDataContext
            DatabaseDataContext dba = new DatabaseDataContext();
            #endregion

            try
            {
                var aperturas = dba.Aperturas.Where(ap => ap.UsuarioID == usuarioID);
                var tz = new ZALLADOR.Model.TimeZone();

                if (paisID != 0)
                {
                    aperturas = aperturas.Where(x => x.PaisID == paisID);
                    // When a country has several time zones, the one whose name sorts first is
                    // used. First throws when the country has none.
                    tz = dba.TimeZones.Where(t => t.PaisID == paisID).OrderBy(x => x.Nombre).First();
                }

                // First throws when the user has no matching opening, and the caller then gets the
                // NoContent fault.
                var aperturaResult = aperturas.Select(a => new Apertura { ID = a.ID, Fecha = a.Fecha }).OrderByDescending(x => x.Fecha).First();
                // Without a country, the stored date is returned unconverted.
                aperturaResult.Fecha = paisID == 0 ? aperturaResult.Fecha : Comun.DateTimeWithZone(aperturaResult.Fecha, TimeZoneInfo.FindSystemTimeZoneById(tz.Nombre));
                return aperturaResult;
            }
            catch (Exception ex)
            {
                var objError = new Error();
                objError.Code = 0;
                objError.Message = ex.Message;
                throw new WebFaultException<Error>(objError, HttpStatusCode.NoContent);
            }
            finally
            {
                #region DatabaseDataContext
                dba.Dispose();
                #endregion
            }
        }
        /// <summary>
        /// Inserts a new opening from the JSON in "apertura" and returns it with its new ID. It
        /// returns null on any failure instead of a fault.
        /// </summary>
        [WebInvoke(UriTemplate = "EjecutarApertura", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Apertura EjecutarApertura(System.Collections.Specialized.NameValueCollection nvc)
        {
            string soapXlm = ((nvc != null) && nvc.HasKeys()) ? nvc["apertura"] : string.Empty;
            string pais = ((nvc != null) && nvc.HasKeys()) ? nvc["pais"] : string.Empty;
            if (string.IsNullOrEmpty(soapXlm))
            {
                var objError = new Error();
                objError.Code = 2001;
                objError.Message = "Faltó definir el parametro (apertura).";
                throw new WebFaultException<Error>(objError, HttpStatusCode.BadRequest);
            }
            // Parsed outside the try, so bad JSON throws a plain exception instead of returning
            // null.
            Apertura apertura = JsonConvert.DeserializeObject<Apertura>(soapXlm);
            #region Database
            DatabaseDataContext dba = new DatabaseDataContext();
            #endregion
            var vFecha = Comun.ObtenerFechayHora();
            #region Apertura
            try
            {
                // The date is always taken from the server clock. Only the cash amount and the
                // user come from the request.
                var aRow = new ZALLADOR.Model.Apertura()
                {
                    Fecha = vFecha,
                    MontoEfectivo = apertura.MontoEfectivo,
                    UsuarioID = apertura.UsuarioID
                };
                // PaisID is set only for a non-empty, non-zero "pais". A non-numeric value throws
                // here and the call returns null.
                if (!string.IsNullOrEmpty(pais) && int.Parse(pais) != 0)
                { aRow.PaisID = int.Parse(pais); }
                dba.Aperturas.InsertOnSubmit(aRow);
                dba.SubmitChanges();
                // SubmitChanges fills aRow.ID. The ID is copied onto the deserialized object sent
                // back to the caller.
                apertura.ID = aRow.ID;
                return apertura;
            }
            catch { return null; }
            finally
            {
                #region Database
                dba.Dispose();
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Lists the functions of an event for the booth, through SP_ObtenerFuncionesDeTaquillaWeb.
        /// The event and the user are required, and the country is optional.
        /// </summary>
        [WebGet(UriTemplate = "FuncionesNueva?eventoID={eID}&usuarioID={uID}&PaisID={pID}", ResponseFormat = WebMessageFormat.Json)]
        public Funcion[] FuncionesNueva(string eID, string uID, string pID)
        {
            if (string.IsNullOrEmpty(eID))
            {
                var objError = new Error();
                objError.Code = 2001;
                objError.Message = "Faltó definir el parametro (eventoID).";
                throw new WebFaultException<Error>(objError, HttpStatusCode.BadRequest);
            }
            if (string.IsNullOrEmpty(uID))
            {
                var objError = new Error();
                objError.Code = 2001;
                objError.Message = "Faltó definir el parametro (usuarioID).";
                throw new WebFaultException<Error>(objError, HttpStatusCode.BadRequest);
            }
            int eventoID = 0; try { int.TryParse(eID, out eventoID); }
            catch
            {
                var objError = new Error();
                objError.Code = 2002;
                objError.Message = "el parametro (eventoID) tiene un formato errado.";
                throw new WebFaultException<Error>(objError, HttpStatusCode.BadRequest);
            }
            int usuarioID = 0; try { int.TryParse(uID, out usuarioID); }
            catch
            {
                var objError = new Error();
                objError.Code = 2002;
                objError.Message = "el parametro (usuarioID) tiene un formato errado.";
                throw new WebFaultException<Error>(objError, HttpStatusCode.BadRequest);
            }
            // A missing or non-numeric pID gives 0, which is passed on to the procedure and to the
            // configuration.
            int paisid = 0; try { int.TryParse(pID, out paisid); }
            catch
            {
                var objError = new Error();
                objError.Code = 2002;
                objError.Message = "el parametro (usuarioID) tiene un formato errado.";
                throw new WebFaultException<Error>(objError, HttpStatusCode.BadRequest);
            }
            #region Database
            DatabaseDataContext dba = new DatabaseDataContext();
            SgbConfiguracion config = new SgbConfiguracion();
            #endregion

            try
            {
                // Each function's date is converted with the time zone named in the row's Nombre
                // column, and an unknown name throws. config.Inicio runs once per row. Null map
                // and merchant IDs become 0, and Agotado is true only when the column equals 1.
                var funciones = dba.SP_ObtenerFuncionesDeTaquillaWeb(usuarioID, eventoID, paisid).Select(f => new Funcion()
                {
                    ID = f.ID,
                    Fecha = Comun.DateTimeWithZone(f.Fecha, TimeZoneInfo.FindSystemTimeZoneById(f.Nombre)),
                    Numero = f.Numero,
                    NombreOpcional = f.NombreOpcional,
                    Extra = f.Extra,
                    DistribucionID = f.DistribucionID,
                    PorcentajeImpuestoMunicipal = f.PorcentajeImpuestoMunicipal,
                    FuncionPadreId = f.FuncionPadreId,
                    distribucion = new ZALLADOR.Objetos.Distribucion()
                    {
                        MapaWebID = f.MapaWebID.GetValueOrDefault(),
                        MapaSVGID = f.MapaSVGID.GetValueOrDefault()
                    },
                    EmpresaID = f.EmpresaID,
                    CiudadNombre = f.Ciudad,
                    RecintoNombre = f.RecintoNombre,
                    RecintoID = f.RecintoID,
                    NombreOpcionalRecinto = f.NombreOpcionalRecinto,
                    CantidadMaximaEntradasTaquilla = f.CantidadMaximaEntradasTaquilla,
                    configuration = config.Inicio(paisid.ToString()),
                    paisID = paisid,
                    Abonado = f.FuncionAbonada,
                    mensajeSuperiorEspanol = f.mensajeSuperiorEspanol,
                    mensajeSuperiorIngles = f.mensajeSuperiorIngles,
                    mensajeInferiorEspanol = f.mensajeInferiorEspanol,
                    mensajeInferiorIngles = f.mensajeInferiorIngles,
                    MensajeInterno = f.MensajeInterno,
                    MerchantID = f.MerchantID.GetValueOrDefault(),
                    Agotado = f.Agotado == 1,
                    AplicaIGTF = f.AplicaIGTF
                }).ToArray();
                return funciones;
            }
            catch (Exception ex)
            {
                var objError = new Error();
                objError.Code = 0;
                objError.Message = ex.Message;
                throw new WebFaultException<Error>(objError, HttpStatusCode.NoContent);
            }
            finally
            {
                #region Database
                dba.Dispose();
                #endregion
            }
        }

        /// <summary>
        /// Prints one ticket through GenerarArchivo using the JSON in "boleto" and "factura". It
        /// returns true once the file has been handed off.
        /// </summary>
        [WebInvoke(UriTemplate = "ImprimirTicketPrueba", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool ImprimirTicketPrueba(System.Collections.Specialized.NameValueCollection nvc)
        {
            string soapXlm = ((nvc != null) && nvc.HasKeys()) ? nvc["boleto"] : string.Empty;
            // Both JSON values are parsed before the printer check, so bad JSON throws before the
            // 2001 fault can be raised.
            Boleto boleto = JsonConvert.DeserializeObject<Boleto>(soapXlm);

            string impresors = ((nvc != null) && nvc.HasKeys()) ? nvc["impresora"] : string.Empty;

            string facturaxlm = ((nvc != null) && nvc.HasKeys()) ? nvc["factura"] : string.Empty;
            Factura factura = JsonConvert.DeserializeObject<Factura>(facturaxlm);
            if (string.IsNullOrEmpty(impresors))
            {
                var objError = new Error();
                objError.Code = 2001;
                objError.Message = "Faltó definir el parametro (Impresora).";
                throw new WebFaultException<Error>(objError, HttpStatusCode.BadRequest);
            }
            #region Database
            DatabaseDataContext dba = new DatabaseDataContext();
            var vFecha = Comun.ObtenerFechayHora();
            #endregion
            try
            {
                // The exchange holds only this one ticket, so the three printing passes each cover
                // a single ticket type.
                var canje = new Canje();
                canje.CompraWeb = null;
                canje.Boletos = new Boleto[] { boleto };

                // GenerarArchivo adds the test header only when factura.ID is 0. It throws when
                // factura.CanjeFecha is null, and that becomes the NoContent fault.
                GenerarArchivo(dba, canje, factura, impresors);
                return true;
            }
            catch (Exception ex)
            {
                var objError = new Error();
                objError.Code = 0;
                objError.Message = ex.Message;
                throw new WebFaultException<Error>(objError, HttpStatusCode.NoContent);
            }
            finally
            {
                #region Database
                dba.Dispose();
                #endregion
            }
        }

        /// <summary>
        /// Returns text listing pending work that concerns the user's register. An empty string
        /// means nothing is pending.
        /// </summary>
        [WebGet(UriTemplate = "PuedeCerrarCaja?usuarioID={uID}", ResponseFormat = WebMessageFormat.Json)]
        public string PuedeCerrarCaja(string uID)
        {
            int usuarioID = 0;
            if (string.IsNullOrEmpty(uID))
            {
                var objError = new Error();
                objError.Code = 2001;
                objError.Message = "Faltó definir el parametro (usuarioID).";
                throw new WebFaultException<Error>(objError, HttpStatusCode.BadRequest);
            }
            try
            { int.TryParse(uID, out usuarioID); }
            catch
            {
                var objError = new Error();
                objError.Code = 2002;
                objError.Message = "el parametro (usuarioID) tiene un formato errado.";
                throw new WebFaultException<Error>(objError, HttpStatusCode.BadRequest);
            }
            #region DatabaseDataContext
            DatabaseDataContext dba = new DatabaseDataContext();
            #endregion

            try
            {
                var result = string.Empty;
                // Counts returns that are authorized at the booth, not yet printed, and on
                // invoices made by this user.
                var devoluciones = dba.Devolucions.Where(d => d.AutorizacionTaquilla && d.Impresa == false && d.Factura.UsuarioID == usuarioID);

                if (devoluciones.Count() > 0)
                {
                    var devolucion = devoluciones.First();
                    // The return line puts the count in both places that use {0}, and ends with a
                    // newline.
                    result += (string.Format("- Devolucion | {0} | Por que se te han asignado {0} devoluciones por realizar{1}", devoluciones.Count(), Environment.NewLine));
                }
                // Reprints assigned to the user that have no print date yet. On rows made by
                // CambiarEstatusSolicitudReimpresion, the assignee is the user who made the
                // request.
                var reimpresions = dba.Reimpresions.Where(r => r.AsignadoUsuarioID == usuarioID && r.FechaImpresion.HasValue == false);
                if (reimpresions.Count() > 0)
                {
                    var reimpresion = reimpresions.First();
                    var persona = reimpresion.Usuario.Persona;
                    // Only the first pending reprint is named, however many are pending. The name
                    // comes from the Persona of its Usuario.
                    result += (string.Format("- Reimpresion | {0} {1} | Por que {0} {1} te ha asignado tickets para su reimpresión{2}", persona.Nombre, persona.Apellido, Environment.NewLine));
                }

                // The two lines are joined in order, returns first, then reprints.
                return result;

            }
            catch (Exception ex)
            {
                var objError = new Error();
                objError.Code = 0;
                objError.Message = ex.Message;
                throw new WebFaultException<Error>(objError, HttpStatusCode.NoContent);
            }
            finally
            {
                #region DatabaseDataContext
                dba.Dispose();
                #endregion
            }
        }

        #endregion



    }
}
