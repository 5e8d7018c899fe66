/*
 * Exposes a WCF REST service that creates, updates, cancels and changes the status of ticket
 * reservations and subscription invoices. The reservation endpoints read JSON or plain text fields
 * from the posted form collection and check that the required ones are present. They then pass the
 * parsed values to the DemonioHandler instance and turn any failure into a
 * WebFaultException<Error>: code 2001 for a missing parameter, 2002 for a format error, 0 for
 * downstream errors. The protect, unprotect and subscription endpoints work on DatabaseDataContext
 * directly. Each opens a connection and an explicit transaction, submits its changes, commits or
 * rolls back as a whole, and always closes and disposes in finally. No state is shared between
 * calls apart from what the handler itself keeps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Collections.Specialized;
using Newtonsoft.Json;
using System.Net;
using Canal = ZALLADOR.Objetos.Canal;

namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// Each request gets a new instance (PerCall). ASP.NET compatibility is allowed here, not
    /// required, and HttpContext.Current is only available to the endpoints that write CORS headers
    /// when the host runs with compatibility mode on.
    /// </summary>
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbReservacion
    {
        /// <summary>
        /// Filled from DemonioHandler.GetInstance() each time a per-call instance is built. Every
        /// reservation endpoint except the ones that work on the database directly forwards its
        /// parsed input to this object.
        /// </summary>
        private ZALLADOR.Model.DemonioHandler manejador = ZALLADOR.Model.DemonioHandler.GetInstance();

        /// <summary>
        /// Reads boletos and canal as JSON text and funcionId as an integer string from the posted
        /// form. It requires all three and returns whatever Boleto array the handler's
        /// CrearReservacion produces.
        /// </summary>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "CrearReservacion")]
        public ZALLADOR.Objetos.Boleto[] CrearReservacion(NameValueCollection nvc)
        {
            // The CORS headers are written first, before any parsing or validation that could
            // throw. Only this endpoint and CancelarReservacion add them.
            System.Web.HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            System.Web.HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            System.Web.HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");
            // A null collection or one with no keys yields an empty string. Otherwise the indexer
            // returns the value, or null when the key is absent. Every parameter in this class is
            // read with this same pattern.
            string strBoletos = (nvc == null || !nvc.HasKeys()) ? (String.Empty) : (nvc["boletos"]);
            // Deserialization runs before the presence checks below. The emptiness test is applied
            // afterwards to the raw string, not to the deserialized array.
            Boleto[] boletos = JsonConvert.DeserializeObject<Boleto[]>(strBoletos);
            string strCanal = (nvc == null || !nvc.HasKeys()) ? (String.Empty) : (nvc["canal"]);
            Canal canal = JsonConvert.DeserializeObject<Canal>(strCanal);
            string strFuncionId = (nvc == null || !nvc.HasKeys()) ? (String.Empty) : (nvc["funcionId"]);

            // Checks run in the order boletos, canal, funcionId, so only the first missing
            // parameter is reported, with code 2001 and HTTP 400.
            if (String.IsNullOrEmpty(strBoletos))
            {
                Error error = new Error()
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro (boletos)"
                };
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            if (String.IsNullOrEmpty(strCanal))
            {
                Error error = new Error()
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro (canal)."
                };
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            if (String.IsNullOrEmpty(strFuncionId))
            {
                Error error = new Error()
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro (funcionId)."
                };
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            // Starts at 0 and keeps 0 when the text cannot be read as an integer.
            int funcionId = 0;
            try
            {
                // TryParse reports failure through its return value instead of throwing. For "42",
                // funcionId becomes 42; for "abc" it is set to 0, and 0 is what reaches the
                // handler.
                Int32.TryParse(strFuncionId, out funcionId);
            } 
            catch (Exception)
            {
                Error error = new Error()
                {
                    Code = 2002,
                    Message = "el parametro (funcionId) tiene un formato errado."
                };
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            try
            {
                // Any exception raised by the handler is translated in the catch below.
                return manejador.CrearReservacion(boletos, canal, funcionId);
            } 
            catch (Exception x)
            {
                // This is an exact type comparison, so only a plain WebFaultException is rethrown
                // unchanged. A WebFaultException<T>, a subclass or any other exception becomes a
                // 500 fault with code 0 and the original message.
                if (x.GetType() == typeof(WebFaultException))
                {
                    throw;
                }
                Error error = new Error()
                {
                    Code = 0,
                    Message = x.Message
                };
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.InternalServerError);
            }
        }

        /// <summary>
        /// Requires only boletos, deserialized as BoletoMembresia, and calls the handler with false
        /// as the second argument. Handler failures are reported with code 0 and HTTP 204 instead
        /// of 500, and no CORS headers are written.
        /// </summary>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "CrearReservacionMembresia")]
        public ZALLADOR.Objetos.BoletoMembresia[] CrearReservacionMembresia(NameValueCollection nvc)
        {
            string strBoletos = (nvc == null || !nvc.HasKeys()) ? (String.Empty) : (nvc["boletos"]);
            BoletoMembresia[] boletos = JsonConvert.DeserializeObject<BoletoMembresia[]>(strBoletos);

            if (String.IsNullOrEmpty(strBoletos))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (boletos).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            try
            {
                // The membership array goes to the handler unchanged, and the handler's result is
                // returned as is.
                return manejador.CrearReservacionMembresia(boletos, false);
            } 
            catch (Exception x)
            {
                Error error = new Error();
                error.Code = 0;
                error.Message = x.Message;
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
        }

        /// <summary>
        /// Uses the same inputs, validation and funcionId parsing as CrearReservacion, but calls
        /// the handler's CrearReservacionPorPuestoID. Every handler exception, including a
        /// WebFaultException, is reported as code 0 with HTTP 204.
        /// </summary>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "CrearReservacionPorPuestoID")]
        public ZALLADOR.Objetos.Boleto[] CrearReservacionPorPuestoID(NameValueCollection nvc)
        {
            string strBoletos = (nvc == null || !nvc.HasKeys()) ? (String.Empty) : (nvc["boletos"]);
            Boleto[] boletos = JsonConvert.DeserializeObject<Boleto[]>(strBoletos);
            string strCanal = (nvc == null || !nvc.HasKeys()) ? (String.Empty) : (nvc["canal"]);
            Canal canal = JsonConvert.DeserializeObject<Canal>(strCanal);
            string strFuncionId = (nvc == null || !nvc.HasKeys()) ? (String.Empty) : (nvc["funcionId"]);

            if (String.IsNullOrEmpty(strBoletos))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (boletos).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            if (String.IsNullOrEmpty(strCanal))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (canal).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            if (String.IsNullOrEmpty(strFuncionId))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (funcionId).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            int funcionId = 0;
            try
            {
                // For "17", funcionId is 17; text TryParse cannot read, such as "1.5", yields 0.
                Int32.TryParse(strFuncionId, out funcionId);
            } 
            catch (Exception)
            {
                Error error = new Error();
                error.Code = 2002;
                error.Message = "el parametro (funcionId) tiene un formato errado.";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            try
            {
                return manejador.CrearReservacionPorPuestoID(boletos, canal, funcionId);
            } 
            catch (Exception x)
            {
                Error error = new Error();
                error.Code = 0;
                error.Message = x.Message;
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
        }

        /// <summary>
        /// Follows the same flow as CrearReservacionPorPuestoID; only the handler method differs:
        /// CrearReservacionTera receives the parsed tickets, channel and funcionId.
        /// </summary>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "CrearReservacionTera")]
        public ZALLADOR.Objetos.Boleto[] CrearReservacionTera(NameValueCollection nvc)
        {
            string strBoletos = (nvc == null || !nvc.HasKeys()) ? (String.Empty) : (nvc["boletos"]);
            Boleto[] boletos = JsonConvert.DeserializeObject<Boleto[]>(strBoletos);
            string strCanal = (nvc == null || !nvc.HasKeys()) ? (String.Empty) : (nvc["canal"]);
            Canal canal = JsonConvert.DeserializeObject<Canal>(strCanal);
            string strFuncionId = (nvc == null || !nvc.HasKeys()) ? (String.Empty) : (nvc["funcionId"]);

            if (String.IsNullOrEmpty(strBoletos))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (boletos).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            if (String.IsNullOrEmpty(strCanal))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (canal).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            if (String.IsNullOrEmpty(strFuncionId))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (funcionId).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            int funcionId = 0;
            try
            {
                // As in the other creation endpoints, unreadable text leaves funcionId at 0 and
                // the call proceeds.
                Int32.TryParse(strFuncionId, out funcionId);
            } 
            catch (Exception)
            {
                Error error = new Error();
                error.Code = 2002;
                error.Message = "el parametro (funcionId) tiene un formato errado.";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            try 
            {
                return manejador.CrearReservacionTera(boletos, canal, funcionId);
            } 
            catch (Exception x)
            {
                Error error = new Error();
                error.Code = 0;
                error.Message = x.Message;
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
        }

        /// <summary>
        /// Adds an optional block id to the usual boletos, canal and funcionId. The block id is
        /// never validated and defaults to 0.
        /// </summary>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "CrearReservacionMudanzaPuesto")]
        public ZALLADOR.Objetos.Boleto[] CrearReservacionMudanzaPuesto(NameValueCollection nvc)
        {
            string strBoletos = (nvc == null || !nvc.HasKeys()) ? (String.Empty) : (nvc["boletos"]);
            Boleto[] boletos = JsonConvert.DeserializeObject<Boleto[]>(strBoletos);
            string strCanal = (nvc == null || !nvc.HasKeys()) ? (String.Empty) : (nvc["canal"]);
            Canal canal = JsonConvert.DeserializeObject<Canal>(strCanal);
            string strFuncionId = (nvc == null || !nvc.HasKeys()) ? (String.Empty) : (nvc["funcionId"]);
            // The form key is read exactly as BodigoBloqueoID; a different spelling in the request
            // leaves the block id at 0.
            string strBCFuncionId = (nvc == null || !nvc.HasKeys()) ? (String.Empty) : (nvc["BodigoBloqueoID"]);
            int BodigoBloqueoID = 0;

            if (String.IsNullOrEmpty(strBoletos))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (boletos).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            if (String.IsNullOrEmpty(strCanal))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (canal).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            if (String.IsNullOrEmpty(strFuncionId))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (funcionId).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            // Only a non-empty value is parsed. "12" gives 12, while an absent or unreadable value
            // leaves 0, and that 0 is passed on as is.
            if (!String.IsNullOrEmpty(strBCFuncionId)) 
            {
                Int32.TryParse(strBCFuncionId, out BodigoBloqueoID);
            }
            int funcionId = 0;
            try
            {
                Int32.TryParse(strFuncionId, out funcionId);
            } 
            catch (Exception)
            {
                Error error = new Error();
                error.Code = 2002;
                error.Message = "el parametro (funcionId) tiene un formato errado.";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            try
            {
                // The handler receives funcionId first and the block id last.
                return manejador.CrearReservacionMudanzaPuesto(boletos, canal, funcionId, BodigoBloqueoID);
            } 
            catch (Exception x)
            {
                Error error = new Error();
                error.Code = 0;
                error.Message = x.Message;
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
        }

        /// <summary>
        /// Requires boletos, canal and tipoEntradaId; esAbonado is optional. The handler's
        /// ActualizarReservacion receives the tickets, the channel and tipoEntradaId.
        /// </summary>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "Actualizar")]
        public ZALLADOR.Objetos.Boleto[] Actualizar(NameValueCollection nvc)
        {
            string strBoletos = (nvc == null || !nvc.HasKeys()) ? (String.Empty) : (nvc["boletos"]);
            Boleto[] boletos = JsonConvert.DeserializeObject<Boleto[]>(strBoletos);
            string strCanal = (nvc == null || !nvc.HasKeys()) ? (String.Empty) : (nvc["canal"]);
            Canal canal = JsonConvert.DeserializeObject<Canal>(strCanal);
            string strAbonado = (nvc == null || !nvc.HasKeys()) ? (String.Empty) : (nvc["esAbonado"]);
            string strTipoEntradaId = (nvc == null || !nvc.HasKeys()) ? (String.Empty) : (nvc["tipoEntradaId"]);
            // An absent esAbonado is replaced by "false" before validation, so the esAbonado
            // presence check below cannot fail.
            strAbonado = string.IsNullOrEmpty(strAbonado) ? "false" : strAbonado;

            if (String.IsNullOrEmpty(strBoletos))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (boletos).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            if (String.IsNullOrEmpty(strCanal))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (canal).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            if (String.IsNullOrEmpty(strAbonado))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (esAbonado).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            // This message is the only one in the class spelled with "parámetro"; callers matching
            // on message text should expect that.
            if (String.IsNullOrEmpty(strTipoEntradaId))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parámetro (tipoEntradaId).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            bool esAbonado = false;
            try
            {
                // bool.TryParse accepts "true" or "false" in any letter case, with surrounding
                // whitespace ignored. Any other text, such as "1", leaves esAbonado false.
                bool.TryParse(strAbonado, out esAbonado);
            } 
            catch (Exception)
            {
                Error error = new Error();
                error.Code = 2002;
                error.Message = "el parametro (esAbonado) tiene un formato errado.";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            int tipoEntradaId = 0;
            try
            {
                // For "3", tipoEntradaId is 3; unreadable text gives 0, which is then passed to
                // the handler.
                Int32.TryParse(strTipoEntradaId, out tipoEntradaId);
            } 
            catch (Exception)
            {
                Error error = new Error();
                error.Code = 2002;
                error.Message = "el parametro (tipoEntradaId) tiene un formato errado.";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            try
            {
                return manejador.ActualizarReservacion(boletos, canal, tipoEntradaId);
            } 
            catch (Exception x)
            {
                Error error = new Error();
                error.Code = 0;
                error.Message = x.Message;
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
        }

        /// <summary>
        /// Requires boletos, canal and funcionId, and accepts an optional CodigoBloqueoID that
        /// chooses between two handler cancellation methods. The boolean they return is sent back.
        /// </summary>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "CancelarReservacion")]
        public bool CancelarReservacion(NameValueCollection nvc)
        {
            string strBoletos = (nvc == null || !nvc.HasKeys()) ? (String.Empty) : (nvc["boletos"]);
            Boleto[] boletos = JsonConvert.DeserializeObject<Boleto[]>(strBoletos);
            string strCanal = (nvc == null || !nvc.HasKeys()) ? (String.Empty) : (nvc["canal"]);
            Canal canal = JsonConvert.DeserializeObject<Canal>(strCanal);
            string strFuncionId = (nvc == null || !nvc.HasKeys()) ? (String.Empty) : (nvc["funcionId"]);
            // The optional block id is read here but parsed only after funcionId has been handled.
            string strCFuncionId = (nvc == null || !nvc.HasKeys()) ? (String.Empty) : (nvc["CodigoBloqueoID"]);
            // These are the same three CORS headers CrearReservacion writes, added here after the
            // fields have been read and deserialized.
            System.Web.HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            System.Web.HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            System.Web.HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

            if (String.IsNullOrEmpty(strBoletos))
            {
                Error error = new Error()
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro (boletos)."
                };
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            if (String.IsNullOrEmpty(strCanal))
            {
                Error error = new Error()
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro (canal)."
                };
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }


            if (String.IsNullOrEmpty(strFuncionId))
            {
                Error error = new Error()
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro (funcionId)."
                };
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            // As elsewhere, "abc" leaves funcionId at 0, and the cancellation proceeds with 0.
            int funcionId = 0;
            try
            {
                Int32.TryParse(strFuncionId, out funcionId);
            } 
            catch (Exception)
            {
                Error error = new Error()
                {
                    Code = 2002,
                    Message = "el parametro (funcionId) tiene un formato errado."
                };
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            int CFuncionId = 0;
           
            // Absent or unreadable text leaves CFuncionId at 0.
            if (!String.IsNullOrEmpty(strCFuncionId)) 
            {
                Int32.TryParse(strCFuncionId, out CFuncionId);
            }

            try
            {
              
                // A positive id routes to CancelarReservacionBloqueo, so "25" cancels through the
                // block path with 25. "0", "-3" and "x" all take the plain CancelarReservacion
                // path.
                if (CFuncionId > 0)
                {
                    return manejador.CancelarReservacionBloqueo(boletos, canal, funcionId, CFuncionId);
                }
                return manejador.CancelarReservacion(boletos, canal, funcionId);
            } 
            catch (Exception x)
            {
                Error error = new Error()
                {
                    Code = 0,
                    Message = x.Message
                };
                // Handler failures are reported with code 0 and HTTP 204.
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
        }
        
       
        /// <summary>
        /// Requires boletos and canal; esAbonado is optional. The handler's Reintegro method
        /// receives the tickets and the channel and supplies the returned boolean.
        /// </summary>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "Cancelar")]
        public bool Cancelar(NameValueCollection nvc)
        {
            string strBoletos = (nvc == null || !nvc.HasKeys()) ? (String.Empty) : (nvc["boletos"]);
            Boleto[] boletos = JsonConvert.DeserializeObject<Boleto[]>(strBoletos);
            string strCanal = (nvc == null || !nvc.HasKeys()) ? (String.Empty) : (nvc["canal"]);
            Canal canal = JsonConvert.DeserializeObject<Canal>(strCanal);
            string strAbonado = (nvc == null || !nvc.HasKeys()) ? (String.Empty) : (nvc["esAbonado"]);
            // A missing esAbonado becomes "false" before validation, as in Actualizar.
            strAbonado = string.IsNullOrEmpty(strAbonado) ? "false" : strAbonado;

            if (String.IsNullOrEmpty(strBoletos))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (boletos).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            if (String.IsNullOrEmpty(strCanal))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (canal).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            if (String.IsNullOrEmpty(strAbonado))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (esAbonado).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            bool esAbonado = false;
            try
            {
                // Text other than "true" or "false" leaves esAbonado false.
                bool.TryParse(strAbonado, out esAbonado);
            } 
            catch (Exception)
            {
                Error error = new Error();
                error.Code = 2002;
                error.Message = "el parametro (esAbonado) tiene un formato errado.";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            try
            {
                return manejador.Reintegro(boletos, canal);
            } 
            catch (Exception x)
            {
                Error error = new Error();
                error.Code = 0;
                error.Message = x.Message;
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
        }

        /// <summary>
        /// Moves every listed ticket from status 8 to 7 inside one database transaction, so either
        /// all of them change or none do. Returns false when any ticket cannot be moved.
        /// </summary>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "ProtegerReservacion")]
        public bool ProtegerReservacion(NameValueCollection nvc)
        {
            // Unlike the reservation endpoints, boletos is a comma-separated id list, not JSON.
            // Split always returns at least one element, so the empty check below only catches a
            // null or key-less collection. An empty value becomes one empty entry that fails later
            // when parsed.
            List<string> lstBoletos = (nvc == null || !nvc.HasKeys()) ? (new List<string>()) : (nvc["boletos"].ToString().Split(',').ToList());

            if (lstBoletos.Count() == 0)
            {
                var error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (boletos).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            // The context owns the connection and transaction for this call. The finally block
            // clears the transaction, closes the connection and disposes the context on every
            // exit, including the early return false.
            var db = new DatabaseDataContext();
            try
            {
                db.Connection.Open();
                // Assigning the transaction to the context makes each SubmitChanges below run
                // inside it, so nothing becomes permanent until Commit.
                db.Transaction = db.Connection.BeginTransaction();

                foreach (var tID in lstBoletos)
                {
                    // A ticket qualifies only if it has this id and is currently in status 8. For
                    // "10,11" where 11 is already in status 7, ticket 10 is changed and submitted,
                    // then 11 is not found and the rollback undoes 10's change.
                    var t = db.Tickets.Where(x => x.ID == int.Parse(tID) && x.StatusID == 8).FirstOrDefault();
                    if (t == null)
                    {
                        db.Transaction.Rollback();
                        return false;
                    }
                    t.StatusID = 7;
                    // Each change is submitted right away, inside the open transaction.
                    db.SubmitChanges();
                }
                db.Transaction.Commit();
                return true;
            } 
            catch (Exception x)
            {
                // Any exception, including a non-numeric id rejected by int.Parse, rolls back and
                // is reported as code 0 with HTTP 204.
                db.Transaction.Rollback();
                var error = new Error();
                error.Code = 0;
                error.Message = x.Message;
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            } 
            finally
            {
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }

        /// <summary>
        /// Reverses ProtegerReservacion, moving tickets from status 7 back to 8, but it is lenient.
        /// Ids that are not found or not in status 7 are skipped, and the call still commits and
        /// returns true even when nothing changed.
        /// </summary>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "DesprotegerReservacion")]
        public bool DesprotegerReservacion(NameValueCollection nvc)
        {
            List<string> lstBoletos = (nvc == null || !nvc.HasKeys()) ? (new List<string>()) : (nvc["boletos"].ToString().Split(',').ToList());

            if (lstBoletos.Count() == 0)
            {
                var error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (boletos).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            var db = new DatabaseDataContext();
            try
            {
                db.Connection.Open();
                db.Transaction = db.Connection.BeginTransaction();

                foreach (var tID in lstBoletos)
                {
                    // For "10,11" with only 10 in status 7, ticket 10 becomes 8, ticket 11 is
                    // ignored, and the result is true.
                    var t = db.Tickets.Where(x => x.ID == int.Parse(tID) && x.StatusID == 7).FirstOrDefault();
                    if (t != null)
                    {
                        t.StatusID = 8;
                        db.SubmitChanges();
                    }
                }
                db.Transaction.Commit();
                return true;
            } 
            catch (Exception x)
            {
                // A non-numeric id still aborts the whole list, undoing any tickets already
                // switched back.
                db.Transaction.Rollback();
                var error = new Error();
                error.Code = 0;
                error.Message = x.Message;
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            } 
            finally
            {
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }

        /// <summary>
        /// Takes drid from the query string, looks up that DetalleRegistros row and protects the
        /// tickets listed in its Tickets column. It applies the same all-or-nothing status 8 to 7
        /// rule as ProtegerReservacion.
        /// </summary>
        [WebGet(UriTemplate = "ProtegerReservacionPorDetalleRegistro?drid={drid}", ResponseFormat = WebMessageFormat.Json)]
        public bool ProtegerReservacionPorDetalleRegistro(int drid)
        {
            var db = new DatabaseDataContext();
            try
            {
                db.Connection.Open();
                // The lookup runs on the open connection before the transaction starts. Tickets
                // holds a comma-separated id string, which is split below.
                var tickets = db.DetalleRegistros.Where(e => e.ID == drid).Select(s => s.Tickets).FirstOrDefault();
                db.Transaction = db.Connection.BeginTransaction();
                string[] lstBoletos = tickets.Split(',');
                foreach (var tID in lstBoletos)
                {
                    // Returns false and rolls back as soon as one listed ticket is not in status
                    // 8.
                    var t = db.Tickets.Where(x => x.ID == int.Parse(tID) && x.StatusID == 8).FirstOrDefault();
                    if (t == null)
                    {
                        db.Transaction.Rollback();
                        return false;
                    }
                    t.StatusID = 7;
                    db.SubmitChanges();
                }
                db.Transaction.Commit();
                return true;
            } 
            catch (Exception x)
            {
                db.Transaction.Rollback();
                // Unlike the POST endpoints, errors are not wrapped in an Error fault. The
                // exception propagates to the service host after the rollback.
                throw x;
            } 
            finally
            {
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }

        /// <summary>
        /// Creates one FacturaSuscripcion row per posted item, priced from the subscription's base
        /// price and commission, and increments the subscription's CantidadVendida. Returns the
        /// posted array with the new ids, prices and commissions filled in. All items share one
        /// transaction.
        /// </summary>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "CrearReservacionSuscripcion")]
        public ZALLADOR.Objetos.FacturaSuscripcion[] CrearReservacionSuscripcion(NameValueCollection nvc)
        {
            string strFacturaSuscripcion = (nvc == null || !nvc.HasKeys()) ? (String.Empty) : (nvc["FacturaSuscripcion"]);
            // Canal is read from the capitalised key Canal as a plain integer string, unlike the
            // JSON canal used by the reservation endpoints.
            string strCanal = (nvc == null || !nvc.HasKeys()) ? (String.Empty) : (nvc["Canal"]);

            ZALLADOR.Objetos.FacturaSuscripcion[] FacturaSuscripcion = JsonConvert.DeserializeObject<ZALLADOR.Objetos.FacturaSuscripcion[]>(strFacturaSuscripcion);


            if (String.IsNullOrEmpty(strFacturaSuscripcion))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (FacturaSuscripcion).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }


            var db = new DatabaseDataContext();
            try
            {
                db.Connection.Open();
                db.Transaction = db.Connection.BeginTransaction();
                
                foreach (var s in FacturaSuscripcion)
                {

                    Decimal Comision = 0;
                    Decimal Precio= 0;
                    // Int32.Parse runs for every item, so a missing or non-numeric Canal throws
                    // and rolls back everything. Any non-zero value selects the web commission
                    // through ComisionWebID; zero selects ComisionID.
                    if (Int32.Parse(strCanal) != 0)
                    {

                        // The subscription's PrecioBase becomes the item's price unchanged.
                        var PrecioBase = db.suscripcions.Where(sus => sus.ID == s.SuscripcionID).Select(sus => sus.PrecioBase).FirstOrDefault();
                        Precio = PrecioBase;

                        var commissionWeb = db.suscripcions.Join(db.Comisions, sus => sus.ComisionWebID, co => co.ID, (sus, co) => new {sus,co}).Where(h => h.sus.ID == s.SuscripcionID).Select(h => h.co).FirstOrDefault();

                        // A percentage commission is taken from the price: Valor 10 on Precio 250
                        // gives 25. Otherwise Valor is the fixed amount, so Valor 3.5 gives 3.5.
                        // If no commission row matches, the lookup returns null and the item fails
                        // into the catch.
                        Comision = commissionWeb.EsPorcentual ? (commissionWeb.Valor * Precio) / 100 : commissionWeb.Valor;


                    }
                    else
                    {


                        var PrecioBase = db.suscripcions.Where(sus => sus.ID == s.SuscripcionID).Select(sus => sus.PrecioBase).FirstOrDefault();
                        Precio = PrecioBase;

                        var commission = db.suscripcions.Join(db.Comisions, sus => sus.ComisionID, co => co.ID, (sus, co) => new { sus, co }).Where(h => h.sus.ID == s.SuscripcionID).Select(h => h.co).FirstOrDefault();

                        // Uses the same formula as the web branch, applied to the commission
                        // linked through ComisionID.
                        Comision = commission.EsPorcentual ? (commission.Valor * Precio) / 100 : commission.Valor;


                    }
                    // Math.Round on a decimal rounds midpoints to even, so 12.345 becomes 12.34
                    // and 12.355 becomes 12.36. Precio itself is not rounded.
                    Comision = Math.Round(Comision, 2);
                    // New rows start in status 8, the status that the delete and protect endpoints
                    // below look for, and are stamped with the current UTC time.
                    var fs=new Model.FacturaSuscripcion(){
                        Comision=Comision,
                        Precio=Precio,
                        StatusID=8,
                        SuscripcionID=s.SuscripcionID,
                        Fecha =DateTime.UtcNow
                        
                    };
                    db.FacturaSuscripcions.InsertOnSubmit(fs);
                    // First throws if the subscription does not exist, which aborts the whole
                    // batch.
                    var ss = db.suscripcions.Where(sus => sus.ID == s.SuscripcionID).First();
                    ss.CantidadVendida++;
                    // One SubmitChanges per item writes the insert and the counter increment
                    // together inside the transaction.
                    db.SubmitChanges();


                    // fs.ID is read only after SubmitChanges, so a database-generated key is
                    // available to send back.
                    s.ID = fs.ID;
                    s.Comision = Comision ;
                    s.Precio = fs.Precio;


                }
               
            
                db.Transaction.Commit();
                // Returns the same array that was posted, now carrying the saved values.
                return FacturaSuscripcion;
            } 
            catch (Exception x)
            {
                db.Transaction.Rollback();
                Error error = new Error();
                error.Code = 0;
                error.Message = x.Message;
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }

        /// <summary>
        /// Deletes the posted FacturaSuscripcion rows that are still in status 8 and decrements
        /// CantidadVendida once for each deleted row, all in one transaction. Ids that are not
        /// found or are in another status are skipped, and the call still returns true.
        /// </summary>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "EliminarReservacionSuscripcion")]
        public bool EliminarReservacionSuscripcion(NameValueCollection nvc)
        {
            string strFacturaSuscripcion = (nvc == null || !nvc.HasKeys()) ? (String.Empty) : (nvc["FacturaSuscripcion"]);
            string strCanal = (nvc == null || !nvc.HasKeys()) ? (String.Empty) : (nvc["Canal"]);

            ZALLADOR.Objetos.FacturaSuscripcion[] FacturaSuscripcion = JsonConvert.DeserializeObject<ZALLADOR.Objetos.FacturaSuscripcion[]>(strFacturaSuscripcion);

              if (String.IsNullOrEmpty(strFacturaSuscripcion))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (FacturaSuscripcion).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
           
           
            var db = new DatabaseDataContext();
            try
            {
                db.Connection.Open();
                db.Transaction = db.Connection.BeginTransaction();

                foreach (var s in FacturaSuscripcion)
                {


                    // Matching uses the ID sent back by CrearReservacionSuscripcion, so a row
                    // already moved to status 7 by ProtegerReservacionSuscripcion is not deleted.
                    var fs = db.FacturaSuscripcions.Where(su => su.ID == s.ID && su.StatusID==8).FirstOrDefault();
                    if(fs!=null){
                        db.FacturaSuscripcions.DeleteOnSubmit(fs);
                        // This decrement mirrors the increment made when the row was created;
                        // First throws if the subscription row is gone.
                        var ss = db.suscripcions.Where(sus => sus.ID == fs.SuscripcionID).First();
                        ss.CantidadVendida--;
                    }
                    
                    // SubmitChanges runs for every item, including skipped ones, where it has
                    // nothing to write.
                    db.SubmitChanges();
                    

                }


                db.Transaction.Commit();
                return true;
            } 
            catch (Exception x)
            {
                db.Transaction.Rollback();
                Error error = new Error();
                error.Code = 0;
                error.Message = x.Message;
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }

        /// <summary>
        /// Works like ProtegerReservacion for subscription invoices. FacturaSuscripciones is a
        /// comma-separated list of invoice ids, each moved from status 8 to 7, with a rollback and
        /// false as soon as one is missing or not in status 8.
        /// </summary>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "ProtegerReservacionSuscripcion")]
        public bool ProtegerReservacionSuscripcion(NameValueCollection nvc)
        {
            List<string> lstBoletos = (nvc == null || !nvc.HasKeys()) ? (new List<string>()) : (nvc["FacturaSuscripciones"].ToString().Split(',').ToList());

            if (lstBoletos.Count() == 0)
            {
                var error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (FacturaSuscripciones).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            var db = new DatabaseDataContext();
            try
            {
                db.Connection.Open();
                db.Transaction = db.Connection.BeginTransaction();

                foreach (var tID in lstBoletos)
                {
                    // For "4,9" where 9 is already protected, invoice 4 is changed and then undone
                    // by the rollback.
                    var t = db.FacturaSuscripcions.Where(x => x.ID == int.Parse(tID) && x.StatusID == 8).FirstOrDefault();
                    if (t == null)
                    {
                        db.Transaction.Rollback();
                        return false;
                    }
                    t.StatusID = 7;
                    db.SubmitChanges();
                }
                db.Transaction.Commit();
                return true;
            } 
            catch (Exception x)
            {
                db.Transaction.Rollback();
                var error = new Error();
                error.Code = 0;
                error.Message = x.Message;
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            } 
            finally
            {
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }

        /// <summary>
        /// Moves the listed FacturaSuscripcion rows from status 7 back to 8. Unlike
        /// DesprotegerReservacion for tickets, a missing id or one not in status 7 rolls back all
        /// changes and returns false.
        /// </summary>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "DesprotegerReservacionSuscripcion")]
        public bool DesprotegerReservacionSuscripcion(NameValueCollection nvc)
        {
            List<string> lstSubscriptions = (nvc == null || !nvc.HasKeys()) ? (new List<string>()) : (nvc["FacturaSuscripciones"].ToString().Split(',').ToList());

            if (lstSubscriptions.Count() == 0)
            {
                var error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (FacturaSuscripciones).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            var db = new DatabaseDataContext();
            try
            {
                db.Connection.Open();
                db.Transaction = db.Connection.BeginTransaction();

                foreach (var tID in lstSubscriptions)
                {
                    // Only a row currently in status 7 qualifies, so calling this twice for the
                    // same id returns false the second time.
                    var t = db.FacturaSuscripcions.Where(x => x.ID == int.Parse(tID) && x.StatusID == 7).FirstOrDefault();
                    if (t == null)
                    {
                        db.Transaction.Rollback();
                        return false;
                    }
                    t.StatusID = 8;
                    db.SubmitChanges();
                }
                db.Transaction.Commit();
                return true;
            } 
            catch (Exception x)
            {
                db.Transaction.Rollback();
                var error = new Error();
                error.Code = 0;
                error.Message = x.Message;
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            } 
            finally
            {
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }

        /// <summary>
        /// Works like ProtegerReservacion but tolerates tickets already in status 7, which are left
        /// as they are. Tickets in status 8 are moved to 7, and any other status or an unknown id
        /// rolls back and returns false.
        /// </summary>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "ProtegerReservacionJS")]
        public bool ProtegerReservacionJS(NameValueCollection nvc)
        {
            List<string> lstBoletos = (nvc == null || !nvc.HasKeys()) ? (new List<string>()) : (nvc["boletos"].ToString().Split(',').ToList());

            if (lstBoletos.Count() == 0)
            {
                var error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (boletos).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            var db = new DatabaseDataContext();
            try
            {
                db.Connection.Open();
                db.Transaction = db.Connection.BeginTransaction();

                foreach (var tID in lstBoletos)
                {
                    // Unlike ProtegerReservacion, the ticket is fetched by id alone so its status
                    // can be tested below.
                    var t = db.Tickets.Where(x => x.ID == int.Parse(tID)).FirstOrDefault();
                    if (t == null)
                    {
                        db.Transaction.Rollback();
                        return false;
                    }
                    // For "5,6,7" with statuses 8, 7 and 3, ticket 5 is set to 7 and ticket 6 is
                    // skipped. Ticket 7 then causes a rollback that also undoes ticket 5.
                    if (t.StatusID == 8 || t.StatusID == 7)
                    {
                        if (t.StatusID == 8)
                        {
                            t.StatusID = 7;
                            db.SubmitChanges();
                        }
                    }
                    else 
                    {
                        db.Transaction.Rollback();
                        return false;
                    }
                }
                // Commit happens only when every listed ticket ended in status 7, either changed
                // here or already there.
                db.Transaction.Commit();
                return true;
            } 
            catch (Exception x)
            {
                db.Transaction.Rollback();
                var error = new Error();
                error.Code = 0;
                error.Message = x.Message;
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            } 
            finally
            {
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }
    }
}
