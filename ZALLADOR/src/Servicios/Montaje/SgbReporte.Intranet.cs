using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web;
using System.ServiceModel.Web;
using System.ServiceModel;
using ZALLADOR.Objetos;
using ZALLADOR.Model;
using System.ServiceModel.Activation;
using System.Collections.Specialized;
using Newtonsoft.Json;
using System.Data.Linq;
using System.Net.Mail;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbReporte
    {

        /// <summary>
        /// Looks up one intranet report by ID and returns it as the JSON-serialised
        /// ReportesIntranet shape; an ID of 0 is rejected with a 400 fault carrying code 2001
        /// before the database is queried.
        /// </summary>
        [WebGet(ResponseFormat = WebMessageFormat.Json, UriTemplate = "ObtenerReporteIntranet?ID={id}")]
        public ReportesIntranet ObtenerReporteIntranet(int id)
        {

            // The context is created outside the try block so that the finally block can dispose
            // it on every exit path, including the validation fault.
            DatabaseDataContext db = new DatabaseDataContext();

            try
            {
                if (id == 0)
                {
                    var error = new Error();
                    error.Code = 2001;
                    error.Message = "Faltó definir el parámetro (ID).";
                    throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
                }



                // FirstOrDefault yields null when no row has this ID, so an unknown ID produces a
                // null response body rather than a fault.
                return (from ri in db.ReporteIntranets
                        where ri.ID == id
                        select new ReportesIntranet
                        {
                            ID = ri.ID,
                            Carpeta = ri.Carpeta,
                            Descripcion = ri.Descripcion,
                            Nombre = ri.Nombre,
                            StatusID = ri.Statusid




                        }).FirstOrDefault();
            }
            catch (WebFaultException<Error>)
            {
                // Rethrowing here keeps the 400 validation fault intact; without this clause the
                // general handler below would rewrap it as code 0 with status 204.
                throw;
            }
            catch (Exception ex)
            {
                var error = new Error();
                error.Code = 0;
                error.Message = ex.Message;
                // Any other failure, such as a database error, becomes a fault with code 0
                // carrying the exception text and HTTP 204.
                throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "actualizarReporteIntranet")]
        public Boolean actualizarReporteIntranet(NameValueCollection nvc)
        {

            // A null collection, or one without keys, gives an empty string; a missing
            // "ReporteIntranet" key gives null. IsNullOrEmpty below rejects all three cases.
            var reporteIntranet = nvc != null && nvc.HasKeys() ? nvc["ReporteIntranet"] : string.Empty;

            if (string.IsNullOrEmpty(reporteIntranet))
            {
                var error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(ReporteIntranet).";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }


            // Deserialisation runs before the connection is opened and outside the try block, so
            // malformed JSON raises an exception from here without touching the transaction.
            ReportesIntranet Reportei = JsonConvert.DeserializeObject<ReportesIntranet>(reporteIntranet);


            var db = new DatabaseDataContext();
            // The connection is opened explicitly and a transaction is attached to the context, so
            // SubmitChanges runs inside it and nothing is kept unless Commit is reached.
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();


            try
            {

                var Reportead = (from rr in db.ReporteIntranets
                                 where Reportei.ID == rr.ID
                                 select rr).FirstOrDefault();

                // When no row matches the client's ID, nothing is changed, yet SubmitChanges and
                // Commit still run and the method returns true.
                if (Reportead != null)
                {


                    Reportead.Nombre = Reportei.Nombre;
                    Reportead.Statusid = Reportei.StatusID;
                    Reportead.Carpeta = Reportei.Carpeta;
                    Reportead.Descripcion = Reportei.Descripcion;

                }
                db.SubmitChanges();
                db.Transaction.Commit();
                return true;
            }
            catch
            {
                // Every exception from the lookup, the submit or the commit is rolled back and
                // reported as false instead of as a fault.
                db.Transaction.Rollback();
                return false;
            }
            finally
            {
                // Runs on success and failure alike: it drops the transaction reference, closes
                // the explicitly opened connection and disposes the context.
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }

        }


        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "AgregarReporteIntranet")]
        public Boolean AgregarReporteIntranet(NameValueCollection nvc)
        {

            var reporteIntranet = nvc != null && nvc.HasKeys() ? nvc["ReporteIntranet"] : string.Empty;

            if (string.IsNullOrEmpty(reporteIntranet))
            {
                var error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(ReporteIntranet).";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }


            // Any ID in the JSON is not copied into the new entity; only the name, folder,
            // description and status come from the client.
            var reportei = JsonConvert.DeserializeObject<ReportesIntranet>(reporteIntranet);


            var db = new DatabaseDataContext();
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();

            // The creation timestamp comes from the server through Comun.ObtenerFechayHora, not
            // from the request.
            var fechaActual = Comun.ObtenerFechayHora();

            try
            {
                var reporteIntranetNuevo = new ReporteIntranet
                {

                    Nombre = reportei.Nombre,
                    Carpeta = reportei.Carpeta,
                    Descripcion = reportei.Descripcion,
                    Fecha = fechaActual,
                    Statusid = reportei.StatusID
                };
                // InsertOnSubmit only queues the row. It is written by SubmitChanges inside the
                // open transaction and kept only if Commit succeeds.
                db.ReporteIntranets.InsertOnSubmit(reporteIntranetNuevo);
                db.SubmitChanges();
                db.Transaction.Commit();
                return true;
            }
            catch
            {
                db.Transaction.Rollback();
                return false;
            }
            finally
            {
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }

        }


        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "VentasTicketsCortesia")]
        public List<BackstageVentasTicketsCortesiaResult> VentasTicketsCortesia(NameValueCollection nvc)
        {
            // Individual Response requirements 
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            // These CORS headers are added before any validation, so the 400 faults raised below
            // carry them as well.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

            // Each key is read only when the collection has keys. A missing FuncionID therefore
            // ends up null or empty and is rejected with code 2001.
            var funcionesID = nvc != null && nvc.HasKeys() ? nvc["FuncionID"] : string.Empty;
            var desde = nvc != null && nvc.HasKeys() ? nvc["Desde"] : string.Empty;
            var hasta = nvc != null && nvc.HasKeys() ? nvc["Hasta"] : string.Empty;

            if (string.IsNullOrEmpty(funcionesID))
            {
                var error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(PaisID).";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            var fDesde = new DateTime(2017,02,09);
            var fHasta = new DateTime(2017,02,09);

            int[] funciones;

            try
            {
                // FuncionID must be a JSON array of integers, for example "[3,7]". Any other text
                // is reported as a 400 fault with code 2002.
                funciones = JsonConvert.DeserializeObject<int[]>(funcionesID);
            }
            catch
            {
                var error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(funcionesID) tiene un formato errado.";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            try
            {
                DateTime.TryParse(desde, out fDesde);
                // Rebuilding the DateTime from year, month and day removes the time of day, so an
                // input of 15:30 becomes midnight of that same day.
                fDesde = new DateTime(fDesde.Year, fDesde.Month, fDesde.Day);
            }
            catch
            {
                var error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(fDesde) tiene un formato errado.";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }


            try
            {
                DateTime.TryParse(hasta, out fHasta);
                fHasta = new DateTime(fHasta.Year, fHasta.Month, fHasta.Day);
                // After truncating to midnight, one day is added, so the upper bound falls at the
                // start of the day after the requested "Hasta" date.
                fHasta = fHasta.AddDays(1);
            }
            catch
            {
                var error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(fHasta) tiene un formato errado.";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }


            var db = new DatabaseDataContext();

            try
            {
                // The stored procedure receives the function IDs as one comma-separated string:
                // [3,7] is passed as "3,7". ToList runs the call before the context is disposed in
                // finally.
                var resultado = (from r in db.BackstageVentasTicketsCortesia(fDesde, fHasta, string.Join(",", funciones)) select r).ToList();
                return resultado;
            }
            catch (Exception ex)
            {
                var error = new Error();

                error.Code = 0;
                error.Message = ex.Message;
                // Procedure or connection failures are returned as a 500 fault with code 0 and the
                // exception message.
                throw new WebFaultException<Error>(error, HttpStatusCode.InternalServerError);
            }
            finally
            {
                db.Dispose();

            }


        }

    }
}
