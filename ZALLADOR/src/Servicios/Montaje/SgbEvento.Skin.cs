/*
 * Serves three WCF web endpoints on the SgbEvento service that read event and showing data through
 * DatabaseDataContext and return JSON. prueba2 maps a stored-procedure result into Funcion
 * objects, then shifts each Fecha from UTC into that row's own time zone. DetallesSkin checks an
 * event ID, adds CORS headers and returns the first matching EventoSkin in the requested language.
 * Agregar answers a POST with a constant. Each call builds its own data context, so requests share
 * no query state.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Data.SqlClient;
using System.Net;
using System.ServiceModel.Activation;
using System.Net.Http.Headers;
using System.Web;
using System.Data.Linq;
using Funcion = ZALLADOR.Objetos.Funcion;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbEvento
    {

        #region "prueba montaje"
        [WebGet(UriTemplate = "prueba2?funcionid={fid}", ResponseFormat = WebMessageFormat.Json)]
        public Funcion[] prueba2(string fid)
        {
            var funcionid = string.Empty;
            // Pads fid with leading zeros to six characters, so "42" becomes "000042"; a value of
            // six or more characters is appended unchanged.
            if (fid.Length < 6)
            {
                for (int i = 0; i < 6 - fid.Length; i++)
                {
                    funcionid += "0";
                }
            }
            funcionid += fid;
            var manager = new DatabaseDataContext();
            var db = manager.FuncionPorEventoConAgotadosSkin(1196);
            // Null columns get defaults: missing ids become 0 and a missing date becomes the
            // current time. Agotado compares the nullable quantity with 0, so a null quantity
            // gives Agotado false while CantidadDisponible becomes 0. FindSystemTimeZoneById
            // throws if timezonenombre is null or not a known zone id, and ToArray runs the query
            // and this mapping once.
            var ftn = db.Select(fn => new Funcion
            {
                Fecha = fn.fecha ?? DateTime.Now,
                ID = fn.funcionID ?? 0,
                TimeZoneNombre = fn.timezonenombre,
                EventoID = fn.eventoid ?? 0,
                EventoNombre = fn.eventoNombre,
                Extra = fn.extra,
                CiudadNombre = fn.cidudadNombre,
                RecintoNombre = fn.recintoNombre,
                ISO = fn.iso,
                googleMaps = fn.googleMaps,
                calle1 = fn.calle1,
                calle2 = fn.calle2,
                Agotado = fn.CantidadDisponible == 0 ? true : false,
                MapaSVGID = fn.mapasvgid ?? 0,
                CantidadDisponible = fn.CantidadDisponible ?? 0,
                RecintoID = fn.recintoid ?? 0,
                PaisNombreIngles = fn.paisNombre,
                WaitList = false,
                Descripcioncorta = "",
                PrimeraFechaAbonado = Comun.DateTimeWithZone(fn.fecha ?? DateTime.Now,
                    TimeZoneInfo.FindSystemTimeZoneById(fn.timezonenombre))
            }).ToArray();

            // Reads each stored Fecha as UTC and replaces it with local time in that row's zone,
            // so 20:00 UTC in a zone at UTC-5 becomes 15:00.
            foreach (var funcion in ftn)
            {
                funcion.Fecha = TimeZoneInfo.ConvertTimeFromUtc(funcion.Fecha,
                    TimeZoneInfo.FindSystemTimeZoneById(funcion.TimeZoneNombre));
            }
            return ftn.ToArray();
        }
        #endregion

        #region "skin Detalles"
        [WebGet(UriTemplate = "DetallesSkin?ID={eID}&Idioma={idioma}", ResponseFormat = WebMessageFormat.Json)]
        public EventoSkin DetallesSkin(string eID, string idioma)
        {
            // A null or empty ID is rejected with error code 2001 and HTTP 400 before any database
            // work.
            if (string.IsNullOrEmpty(eID))
            {
                var error = new Error();
                error.Code = (int)2001;
                error.Message = "Faltó definir el parametro\u00A0(ID).";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            int eventoID = 0;
            try
            {
                int.TryParse(eID, out eventoID);
            }
            catch
            {
                var error = new Error();
                error.Code = (int)2002;
                error.Message = "el parametro\u00A0(ID) tiene un formato errado.";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            #region allow cors
            // These CORS headers are added only after validation passes, so the fault responses
            // above carry none of them; any origin is allowed.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");
            #endregion

            var manager = new DatabaseDataContext();
            var fecha = DateTime.UtcNow;
            try
            {

                // A null or empty language falls back to "es"; any other value is trimmed before
                // it reaches the procedure.
                idioma = string.IsNullOrEmpty(idioma) ? "es" : idioma.Trim();


                // The Where filter keeps only rows whose ID equals the requested one, and
                // FirstOrDefault yields null when none match, which is then returned as the
                // response.
                EventoSkin response = ((manager.sp_ObtenerEventoPorID(eventoID, idioma))
                                .Where(ev => ev.ID == eventoID)
                                .Select(
                                   ev => new EventoSkin()
                                   {
                                       ID = ev.ID,
                                       Nombre = ev.Nombre,
                                       CensuraNombre = ev.CensuraNombre,
                                       Descripcion = ev.Descripcion,
                                       CategoriaNombre = ev.CategoriaNombre,
                                       GeneroNombre = ev.GeneroNombre,
                                       VideoURL = ev.VideoUrl,
                                       TalentoNombre = ev.TalentoNombre,
                                   }
                           )
                           ).FirstOrDefault();

                return response;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs on both success and exception, so the context is disposed either way.
                manager.Dispose();
            }
        }
        #endregion

        #region "test"
        [WebInvoke(UriTemplate = "test", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public int? Agregar(NameValueCollection nvc)
        {
            DateTime fecha = ZALLADOR.Model.Comun.ObtenerFechayHora(null);

            TimeSpan timeZone = ZALLADOR.Model.Comun.ObtenerOffset();
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                // Returns 1 whatever the posted collection holds.
                return 1;
            }
            catch (Exception)
            {

                return null;
            }
        }
        #endregion

        /// <summary>
        /// As a field initializer this runs whenever an SgbEvento instance is constructed, before
        /// any constructor body.
        /// </summary>
        DemonioHandler manejador = DemonioHandler.GetInstance();
    }
}
