/*
 * Handles card payments for ticket reservations and membership purchases as a per-call WCF JSON
 * service. Each payment endpoint reads form values into a PagoJs, checks the card fields and
 * protects the reservation's tickets. It then charges the card through Payeezy or Chase
 * (Authorize.Net), or records a payment the browser already completed, and registers the
 * transaction and invoice through SgbTransaccion. The required order is PageValidate,
 * TicketsProtected, GetParameters, the gateway call, one of the SetObjetTransaction mappers, then
 * RegisterTransaction. Failures are logged as declined transactions through SaveErrorTransaction,
 * and protected tickets are released. Nothing is shared between calls: every method and helper
 * opens its own DatabaseDataContext.
 */
using System;
using System.Collections.Specialized;
using System.ServiceModel;
using System.ServiceModel.Web;
using ZALLADOR.Model;
using System.Collections.Generic;
using System.ServiceModel.Activation;
using Newtonsoft.Json;
using ZALLADOR.Objetos;
using System.Linq;
using System.Web;
using CiudadRecinto = ZALLADOR.Objetos.CiudadRecinto;
using Direccion = ZALLADOR.Objetos.Direccion;
using FacturaFuncion = ZALLADOR.Objetos.FacturaFuncion;
using Status = ZALLADOR.Objetos.Status;
using TipoPago = ZALLADOR.Model.TipoPago;

namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// The class has no fields and WCF builds a new instance per request, so all state lives in
    /// locals. HttpContext.Current, used to add response headers, is only available when the host
    /// runs in ASP.NET compatibility mode, which this attribute permits.
    /// </summary>
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbPagoJS
    {
        #region Metodos Publicos
        /// <summary>
        /// Card payment for a reservation: card fields are checked and the tickets protected before
        /// merchantid picks the gateway. Every outcome, including thrown exceptions, comes back as
        /// a PagoJsReturn rather than a fault; only a missing body raises a fault.
        /// </summary>
        [WebInvoke(UriTemplate = "Pago", Method = "POST", ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        public PagoJsReturn Pago(NameValueCollection nvc)
        {
            // Wildcard CORS header so a browser page on any origin can read the JSON reply.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            // Only the first value is tested, as a presence check; the real fields are read by key
            // below. A null or key-less collection gives an empty string and a 400 fault with code
            // 2001.
            var _json = (nvc != null && nvc.HasKeys()) ? nvc[0] : string.Empty;
            if (string.IsNullOrEmpty(_json))
            {
                throw new
WebFaultException<Error>(new Error { Code = 2001, Message = "Faltó definir el parametro." }, System.Net.HttpStatusCode.BadRequest);
            }

            var _dm = new DatabaseDataContext();

            var _r = new PagoJsReturn();
            var tickets = new NameValueCollection();

            var DHandler = DemonioHandler.GetInstance();

            var _parameter = new CreditCardParameter();

            try
            {
                // int.Parse throws on a missing or non-numeric value, for example an absent drid
                // or "abc". The catch below turns that exception's message into ErrorClient, so a
                // malformed request never reaches a gateway.
                var _pagojs = new PagoJs
                {
                    cardnumber = nvc["cardnumber"],
                    cardname = nvc["cardname"],
                    drid = int.Parse(nvc["drid"]),
                    cardcode = nvc["cardcode"],
                    consid = int.Parse(nvc["consid"]),
                    telephone = nvc["telephone"],
                    zipcode = nvc["zipcode"],
                    month = int.Parse(nvc["month"]),
                    year = int.Parse(nvc["year"]),
                    culture = nvc["culture"],
                    merchantid = int.Parse(nvc["merchantid"]),
                    functionid = int.Parse(nvc["functionid"]),
                    userid = int.Parse(nvc["userid"]),
                    channelid = int.Parse(nvc["channelid"])
                };
                // An empty result means the required card fields are present; otherwise it holds
                // the message for the first missing one.
                var validation = PageValidate(_pagojs);
                if (string.IsNullOrEmpty(validation))
                {
                    // Protection must succeed before any charge. TicketsProtected also fills
                    // tickets with the "boletos" entry, and that same collection is what
                    // PaidPayezy and PaidChase pass to DesprotegerReservacion when the charge
                    // fails.
                    if (TicketsProtected(_pagojs.drid, tickets))
                    {
                        // GetParameters runs only after protection, so in the failed-protection
                        // branch below _parameter is still the default instance created earlier.
                        _parameter = GetParameters(_pagojs);
                        // merchantid 1 goes to the Payeezy flow and 6 to the Chase flow. Any other
                        // value leaves _r as the newly constructed PagoJsReturn, and no charge is
                        // attempted.
                        switch (_pagojs.merchantid)
                        {
                            case 1:
                                _r = PaidPayezy(_parameter, tickets);
                                break;

                            case 6:
                                _r = PaidChase(_parameter, tickets);
                                break;
                            default:
                                break;
                        }

                    }
                    else
                    {
                        var _msgErrorInt = "Oops, something went wrong with your purchase! Please reload your browser.";
                        // Spanish text is used when the Ingles resource string is empty; otherwise
                        // the English text set above stays.
                        if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles))
                            _msgErrorInt = "Vaya, algo salió mal con tu compra! Por favor refresca la página web. ";

                        _r = CreateError(_msgErrorInt, "");
                        // Logging must not change the reply, so any exception from
                        // SaveErrorTransaction is ignored here.
                        try
                        {
                            SaveErrorTransaction(_msgErrorInt + " - Tickets Liberados o Protegidos", _parameter, string.Empty);
                        }
                        catch
                        {
                        }
                    }
                }
                else
                    _r = CreateError(validation, "");
            }
            catch (Exception ex)
            {
                // Exception text from parsing, database lookups or the gateway flows goes to the
                // client as-is, and the attempt is also recorded as a declined transaction when
                // possible.
                _r.ErrorClient = ex.Message;
                _r.IsError = true;

                try
                {
                    SaveErrorTransaction("Catch PagoJsReturn -> " + ex.Message, _parameter, string.Empty);
                }
                catch
                {
                }
            }
            finally
            {
                // The context created above is disposed on every path; the helpers open their own
                // contexts.
                _dm.Dispose();
            }


            return _r;
        }

        /// <summary>
        /// Records a payment the browser already completed elsewhere. Besides the card fields it
        /// reads IsError, MessageError, BluesnapID, TransactionID, amntsd and
        /// TransaccionMerchantId, and no gateway is called here.
        /// </summary>
        [WebInvoke(UriTemplate = "PagoTransaccion", Method = "POST", ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        public PagoJsReturn PagoTransaccion(NameValueCollection nvc)
        {
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            var _json = (nvc != null && nvc.HasKeys()) ? nvc[0] : string.Empty;
            if (string.IsNullOrEmpty(_json))
            {
                throw new
WebFaultException<Error>(new Error { Code = 2001, Message = "Faltó definir el parametro." }, System.Net.HttpStatusCode.BadRequest);
            }

            var _dm = new DatabaseDataContext();
            var _tickets = new NameValueCollection();

            var _r = new PagoJsReturn();

            var DHandler = DemonioHandler.GetInstance();

            var _parameter = new CreditCardParameter();

            try
            {
                // bool.Parse accepts only "true" or "false", in any letter case, so a missing or
                // different IsError value throws into the catch. An empty amntsd becomes 0 and an
                // empty TransaccionMerchantId becomes "0".
                var _pagojs = new PagoJs
                {
                    cardnumber = nvc["cardnumber"],
                    cardname = nvc["cardname"],
                    drid = int.Parse(nvc["drid"]),
                    cardcode = nvc["cardcode"],
                    consid = int.Parse(nvc["consid"]),
                    telephone = nvc["telephone"],
                    zipcode = nvc["zipcode"],
                    month = int.Parse(nvc["month"]),
                    year = int.Parse(nvc["year"]),
                    culture = nvc["culture"],
                    merchantid = int.Parse(nvc["merchantid"]),
                    functionid = int.Parse(nvc["functionid"]),
                    userid = int.Parse(nvc["userid"]),
                    channelid = int.Parse(nvc["channelid"]),
                    MessageError = nvc["MessageError"],
                    Error = bool.Parse(nvc["IsError"]),
                    BluesnapID = nvc["BluesnapID"],
                    TransactionID = nvc["TransactionID"],
                    MontoUSD = String.IsNullOrEmpty(nvc["amntsd"]) ? 0 : decimal.Parse(nvc["amntsd"]),
                    TransaccionMerchantId = String.IsNullOrEmpty(nvc["TransaccionMerchantId"]) ? "0" : nvc["TransaccionMerchantId"]

                };
                // Parameters are built before the error check, so a failure reported by the client
                // is logged with the reservation's amount, currency and card holder.
                _parameter = GetParameters(_pagojs);
                // A failure reported by the client is logged with BluesnapID as the gateway
                // message and returned; tickets are neither protected nor registered on this path.
                if (_pagojs.Error)
                {
                    _r = CreateError("Error. ", _pagojs.MessageError);
                    SaveErrorTransaction(_pagojs.MessageError, _parameter, _pagojs.BluesnapID);
                }
                else
                {
                    var validation = PageValidate(_pagojs);
                    if (string.IsNullOrEmpty(validation))
                    {
                        if (TicketsProtected(_pagojs.drid, _tickets))
                        {
                            // The false flag makes SetObjetTransactionOnly fill the approved
                            // values. RegisterTransaction then writes transaccionid and IsError
                            // into _r.
                            var _merchantrespponse = SetObjetTransactionOnly(_parameter, _pagojs, false);
                            RegisterTransaction(_merchantrespponse, _parameter, _r);
                        }
                        else
                        {
                            var _msgErrorInt = "Oops, something went wrong with your purchase! Please reload your browser.";
                            if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles))
                                _msgErrorInt = "Vaya, algo salió mal con tu compra! Por favor refresca la página web. ";

                            _r = CreateError(_msgErrorInt, "");
                            // This log call has no inner catch, so if it throws, the outer catch
                            // replaces the ErrorClient set just above with the exception message.
                            SaveErrorTransaction(_msgErrorInt + " - Tickets Liberados o Protegidos", _parameter, string.Empty);
                        }


                    }
                    else
                        _r = CreateError(validation, "");

                }

            }
            catch (Exception ex)
            {
                _r.ErrorClient = ex.Message;
                _r.IsError = true;

                try
                {
                    SaveErrorTransaction("Catch PagoJsReturn -> " + ex.Message, _parameter, string.Empty);
                }
                catch
                {
                }

            }
            finally
            {
                _dm.Dispose();
            }


            return _r;
        }

        /// <summary>
        /// Marks a reservation's tickets as protected inside one database transaction and, when all
        /// are found, registers the invoice. Tickets come from the comma-separated "boletos" value,
        /// or from the DetalleRegistro named by drid when that list is empty.
        /// </summary>
        [WebInvoke(UriTemplate = "ProtegerReservacionEnvio", Method = "POST", ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        public bool ProtegerReservacionEnvio(NameValueCollection nvc)
        {
            List<string> _objs = (nvc != null && nvc.HasKeys()) ? nvc["boletos"].ToString().Split(',').ToList() :
                new List<string>();

            string _drid = (nvc != null && nvc.HasKeys()) ? nvc["drid"].ToString() : string.Empty;
            var _dm = new DatabaseDataContext();

            try
            {
                // An explicit connection and transaction mean that either every Reservado ticket
                // becomes Protegido, or, on a missing ticket or an exception, none does.
                _dm.Connection.Open();
                _dm.Transaction = _dm.Connection.BeginTransaction();
                int _num_protecteds = 0;
                if (_objs == null || _objs.Count == 0)
                {
                    // int.Parse on a blank or non-numeric drid throws, which leads to the rollback
                    // in the catch.
                    var tickets = (from c in _dm.DetalleRegistros where c.ID == int.Parse(_drid.Trim()) select c.Tickets).FirstOrDefault();
                    _objs = tickets.Split(',').ToList();

                }

                foreach (string tID in _objs)
                {
                    // Each ID must parse and exist. A missing ticket rolls back all earlier status
                    // changes and the method returns false.
                    var _ticket = (from t in _dm.Tickets where t.ID == int.Parse(tID) select t).FirstOrDefault();
                    if (_ticket == null)
                    {
                        _dm.Transaction.Rollback();
                        return false;
                    }
                    _num_protecteds++;
                    // Only Reservado tickets change. A ticket already Protegido or in any other
                    // status is counted but not written.
                    if (_ticket.StatusID == (int)Status.Ticket.Reservado)
                    {
                        _ticket.StatusID = (int)Status.Ticket.Protegido;
                        _dm.SubmitChanges();
                    }

                }
                // Commit comes before invoicing, so the ticket changes persist even if the
                // invoicing below fails.
                _dm.Transaction.Commit();

                // A missing ticket returns early, so reaching here means every ID was found and,
                // for a non-empty list, the counts match. For "5,7" both are found, 2 equals 2,
                // and the invoice is registered. RegistrarTransaccionFacturaDesdeDR returns false
                // instead of throwing, and its result does not change the true returned here.
                if (_objs != null && _num_protecteds != 0 && _num_protecteds == _objs.Count)
                {
                    RegistrarTransaccionFacturaDesdeDR(_drid);
                }

                return true;
            }
            catch (Exception)
            {
                // Rollback, then rethrow, so the caller sees the original exception as a fault.
                _dm.Transaction.Rollback();
                throw;
            }
            finally
            {
                // Cleared before closing so the context no longer refers to the finished
                // transaction.
                _dm.Transaction = null;
                _dm.Connection.Close();
                _dm.Dispose();
            }
        }

        // Actualiza las trazas del detalle registro
        [WebInvoke(UriTemplate = "ActualizarDetalleRegistro", Method = "POST", ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        public bool ActualizarDetalleRegistro(NameValueCollection nvc)
        {

            // Each value is null when its key is absent from a non-empty collection; a null or
            // empty collection gives empty strings.
            var errorMessage = (nvc != null && nvc.HasKeys()) ? nvc["ErrorMessage"] : string.Empty;
            var description = (nvc != null && nvc.HasKeys()) ? nvc["Description"] : string.Empty;
            var drID = (nvc != null && nvc.HasKeys()) ? nvc["drid"] : string.Empty;

            var _dm = new DatabaseDataContext();
            _dm.Connection.Open();

            try
            {
                // First throws when no row has the ID, and int.Parse throws on an empty or
                // non-numeric drid; both end in the catch, which returns false.
                var selectedDR = _dm.DetalleRegistros
                    .Where(drto => drto.ID == int.Parse(drID)).First();

                if (selectedDR != null)
                {
                    // Both trace columns are overwritten with the request values; a key absent
                    // from the request assigns null.
                    selectedDR.TrazaError = errorMessage;
                    selectedDR.TrazaAdicional = description;
                    _dm.SubmitChanges();
                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                _dm.Transaction = null;
                _dm.Connection.Close();
                _dm.Dispose();
            }
        }

        /// <summary>
        /// Registers a paid transaction and its invoice for a reservation without charging a card,
        /// then emails the confirmation. ProtegerReservacionEnvio calls it once every ticket is
        /// protected. After the empty-parameter check, any failure returns false instead of
        /// throwing.
        /// </summary>
        [WebGet(UriTemplate = "RegistrarTransaccionFacturaDesdeDR?detalleregistroid={drID}", ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        public bool RegistrarTransaccionFacturaDesdeDR(string drID)
        {
            if (string.IsNullOrEmpty(drID))
            {
                throw new WebFaultException<Error>(new Error { Code = 2001, Message = "Faltó definir el parametro (Detalleregistro)." },
                    System.Net.HttpStatusCode.BadRequest);
            }


            try
            {
                var _serv = new SgbReservacion();
                var _tickets = new NameValueCollection();
                var _dm = new DatabaseDataContext();

                var _r = new PagoJsReturn();
                var _parameter = new CreditCardParameter();

                #region Obtener la info del detalle registro
                // SingleOrDefault returns null for an unknown ID; the later dereferences then
                // throw and the catch returns false.
                var _objdr = (from c in _dm.DetalleRegistros
                              where c.ID == int.Parse(drID)
                              select new ZALLADOR.Objetos.DetalleRegistro()
                              {
                                  FuncionID = (int)c.FuncionID,
                                  Monto = c.Monto,
                                  email = c.Email,
                                  tickets = c.Tickets,
                                  ID = c.ID,
                                  canalID = (int)c.CanalID
                              }).SingleOrDefault();
                #endregion

                #region Obtener el merchant de la funcion
                // A function with no merchant, or no matching function, gives null, and the PagoJs
                // below falls back to merchantid 1.
                var _fnmerchantid = (from fn in _dm.Funcions
                                     where fn.ID == _objdr.FuncionID
                                     select fn.MerchantID).FirstOrDefault();
                #endregion de la funcion

                #region obtener el consumidor

                // The consumer is matched by trimmed email; the first match supplies the card
                // holder name, the ID and the mobile phone.
                var _consumidor = (from c in _dm.Consumidors where c.Email.Trim() == _objdr.email.Trim() select new { c.ID, c.Nombre, c.Apellido, c.TelefonoCelular })
                    .FirstOrDefault();

                #endregion

                #region Informacion generada para divisa

                // The card fields are fixed values rather than request data: a masked number, the
                // current month and year, code "0", and "N/A" for the zip and for the phone when
                // none is stored. This gives the Trim and ToUpper calls in GetParameters and the
                // record builders non-null strings.
                var _pagojs = new PagoJs { cardnumber = "000000******0000",
                    cardname = string.Format("{0} {1}", _consumidor.Nombre, _consumidor.Apellido),
                    drid = _objdr.ID,
                    cardcode = "0",
                    consid = _consumidor.ID,
                    telephone = string.IsNullOrEmpty(_consumidor.TelefonoCelular) ? "N/A" : _consumidor.TelefonoCelular,
                    zipcode = "N/A",
                    month = DateTime.Now.Month,
                    year = DateTime.Now.Year,
                    culture = "es",
                    merchantid = _fnmerchantid ?? 1,
                    functionid = _objdr.FuncionID,
                    userid = 0,
                    channelid = _objdr.canalID,
                    MessageError = string.Empty,
                    Error = false,
                    BluesnapID = "N/A",
                    TransactionID = "0"
                };
                #endregion


                _parameter = GetParameters(_pagojs);
                // No gateway is called: the record is built as an approved "Bluesnap" transaction
                // with TransactionID "0".
                var _merchantrespponse = SetObjetTransactionOnly(_parameter, _pagojs, false);

                // RegisterTransaction reports failure through _r.IsError rather than an exception,
                // so the email is sent only after a successful registration.
                RegisterTransaction(_merchantrespponse, _parameter, _r);
                if (_r.IsError)
                    return false;

                var _transacsgb = new SgbVenta();
                // The transaction ID returned by registration identifies the purchase in the
                // email; the channel ID is passed as skinid and the language is fixed to "es".
                var _tnvc = new NameValueCollection
                {
                    { "transaccionId", _r.transaccionid.ToString() },
                    { "email", _objdr.email },
                    { "paisId", _parameter.PaisID.ToString() },
                    { "idioma", "es" },
                    { "skinid", _objdr.canalID.ToString() }
                };

                _transacsgb.EnviarEmailConfirmacionNuevoSkinGenericoIngles(_tnvc);


                return true;



            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region Metodos Privados


        /// <summary>
        /// Charges the card through Comun.SelectPaidCreditCard and registers the purchase when the
        /// bank approves. Any failure, including a failed registration, sets transaccionid to 0,
        /// releases the protected tickets (except for memberships), logs a declined transaction and
        /// fills ErrorClient through Comun.GetErroEnumPayeezy.
        /// </summary>
        private PagoJsReturn PaidPayezy(CreditCardParameter parameter, NameValueCollection tickets)
        {
            var _transaccion = new SgbTransaccion();
            var _paramtransaccion = new NameValueCollection();
            var _merchrespo = new List<MerchantResponse>();
            var _rev = new SgbReservacion();
            var _r = new PagoJsReturn();

            var _retmerch = Comun.SelectPaidCreditCard(parameter, parameter.PaisID);
            if (!_retmerch.Error)
            {
                var _validacionasignar = _retmerch.ResponseMerchant;
                // Approval needs both BankResponseCode "100" and TransactionStatus "approved" in
                // any letter case; anything else is treated as declined. MessageErrorPayeezy takes
                // the first gateway error description, or ErrorMerchantShort when that list is
                // null or empty.
                if (_validacionasignar.BankResponseCode != "100" || _validacionasignar.TransactionStatus.ToLower() != "approved")
                {
                    _r.IsError = true;
                    _r.DescriptionError = "Error Merchant(BankResponseCode != 100): " + _retmerch.MensajeError
                        + " - " + (_validacionasignar.BankMessage ?? "N/A");
                    _r.MessageErrorPayeezy = _validacionasignar.ErrorMessages != null && _validacionasignar.ErrorMessages.Count > 0
                        ? _validacionasignar.ErrorMessages[0].Description
                        : _retmerch.ErrorMerchantShort;
                }
                else
                {
                    var _merchantrespponse = SetObjetTransactionPayezy(_validacionasignar, parameter);
                    // RegisterTransaction can set _r.IsError itself, and the check below picks
                    // that up, so a registration failure also releases the tickets and logs the
                    // attempt.
                    RegisterTransaction(_merchantrespponse, parameter, _r);
                }
            }
            else
            {
                _r.IsError = true;
                _r.DescriptionError = "Error en el Merchant. " + (_retmerch != null ? _retmerch.MensajeError : string.Empty);
                _r.MessageErrorPayeezy = _retmerch != null ? _retmerch.ErrorMerchantShort : string.Empty;
            }
            //Cuando salen errores en el Payeezy, hay que apagar TODO (merchant...reservacion..y el guardar la transaccion)
            if (_r.IsError)
            {
                _r.transaccionid = 0;
                // Membership purchases skip the release; PagoMembresia passes an empty collection
                // here.
                if (!parameter.EsMembresia)
                {
                    // tickets holds the "boletos" entry added by TicketsProtected, which names the
                    // tickets to release.
                    bool _dstckProtect = _rev.DesprotegerReservacion(tickets);
                }
                SaveErrorTransaction(_r.MessageErrorPayeezy + " - " + _r.DescriptionError, parameter, string.Empty);

                //Para mostrar los mensajes de error en Ingles desde el codigo
                _r.ErrorClient = Comun.GetErroEnumPayeezy(_retmerch != null ? _retmerch.ResponseMerchant : null, _r.MessageErrorPayeezy);
            }

            return _r;
        }

        /// <summary>
        /// Charges through Comun.SelectPaidCreditCardChaseJs, which returns an Authorize.Net
        /// createTransactionResponse. Success needs a non-null response with transactionResponse
        /// and messages, resultCode Ok, a first message code of "I00001" and a null errors array;
        /// anything else is handled as a decline.
        /// </summary>
        private PagoJsReturn PaidChase(CreditCardParameter parameter, NameValueCollection tickets)
        {
            var _errormessage = string.Empty;
            var _iserror = false;
            var gatewaycode = string.Empty;
            var _r = new PagoJsReturn();
            var _rev = new SgbReservacion();

            var _retmerch = Comun.SelectPaidCreditCardChaseJs(parameter, parameter.PaisID);
            if (_retmerch != null && _retmerch.transactionResponse != null && _retmerch.messages != null
                && _retmerch.messages.resultCode == AuthorizeNet.Api.Contracts.V1.messageTypeEnum.Ok
                && (_retmerch.messages.message != null && _retmerch.messages.message.Length != 0 && _retmerch.messages.message.First().code == "I00001") //Paso Bien
                && _retmerch.transactionResponse.errors == null) //No hay Errores
            {
                var _merchantrespponse = SetObjetTransactionChase(_retmerch, parameter);

                RegisterTransaction(_merchantrespponse, parameter, _r);
            }
            else
            {
                _iserror = true;
                // On failure, the first top-level message code, when present, is stored in
                // parameter.transaccionID.
                if (_retmerch != null && _retmerch.messages != null && _retmerch.messages.message != null && _retmerch.messages.message.Length != 0)
                    parameter.transaccionID = _retmerch.messages.message.First().code;
            }

            //Cuando salen errores en el Payeezy, hay que apagar TODO (merchant...reservacion..y el guardar la transaccion)
            if (_iserror)
            {
                //Errores Comunes
                if (_retmerch != null && _retmerch.transactionResponse != null && _retmerch.transactionResponse.errors != null && _retmerch.transactionResponse.errors.Length != 0)
                    _errormessage = _retmerch.transactionResponse.errors[0].errorText;

                // When the response or its errors array is null or empty, indexing errors[0]
                // throws, and the catch gives the generic "cannot be processed" message.
                try
                {
                    // Codes grouped by fall-through share one message. Each message is in Spanish
                    // when the Ingles resource string is empty and in English otherwise, and
                    // unlisted codes get the generic message.
                    switch (_retmerch.transactionResponse.errors[0].errorCode)
                    {
                        case "6":
                            {
                                if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles))
                                    _r.ErrorClient = "Número de tarjeta invalido. Por favor ingrese nuevamente el número de tarjeta. ";
                                else
                                    _r.ErrorClient = "Invalid card number. Please re-enter your card number. ";
                                break;
                            }
                        case "7":
                            {
                                if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles))
                                    _r.ErrorClient = "Fecha de expiración de la tarjeta de crédito invalido. Por favor intente de nuevo. ";
                                else
                                    _r.ErrorClient = "Credit card expiration date is invalid. Please try again";
                                break;
                            }
                        case "8":
                            {
                                if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles))
                                    _r.ErrorClient = "La tarjeta de crédito ha expirado";
                                else
                                    _r.ErrorClient = "The credit card has expired.";
                                break;
                            }
                        // Codes 2, 3 and 4 share the declined message.
                        case "2":// The credit card has been declined.
                        case "3":// Error while the transaction was being procesed.
                        case "4"://The card is reported as lost or stolen
                            {
                                if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles))
                                    _r.ErrorClient = "La transacción ha sido rechazada. Por favor intente de nuevo. ";
                                else
                                    _r.ErrorClient = "The transaction has been declined. Please try again. ";
                                break;
                            }
                        // Every code from here down to 145 falls through to one declined message,
                        // the same text used for 2 to 4 apart from trailing spaces.
                        case "65":
                        case "97":
                        case "98":
                        case "99":
                        case "103"://A duplicate transaction has been submitted.

                        case "141"://Transaccion Negada

                        case "165"://Las credenciales son incorrectas
                        case "191":// The transaction amount exceeds the merchant's maximum transaction amount.
                        case "200":// This transaction has been declined.
                        case "201":// This transaction has been declined.
                        case "202":// This transaction has been declined.
                        case "203":// This transaction has been declined.
                        case "204":// This transaction has been declined.
                        case "205":// This transaction has been declined.
                        case "206":// This transaction has been declined.
                        case "207":// This transaction has been declined.
                        case "208":// This transaction has been declined.
                        case "209":// This transaction has been declined.
                        case "210":// This transaction has been declined.
                        case "211":// This transaction has been declined.
                        case "212":// This transaction has been declined.
                        case "213":// This transaction has been declined.
                        case "214":// This transaction has been declined.
                        case "44":
                        case "45":

                        case "215":// This transaction has been declined.
                        case "216":// This transaction has been declined.
                        case "217":// This transaction has been declined.
                        case "218":// This transaction has been declined.
                        case "219":// This transaction has been declined.
                        case "220":// This transaction has been declined.
                        case "221":// This transaction has been declined.
                        case "222":// This transaction has been declined.
                        case "223":// This transaction has been declined.
                        case "224":// This transaction has been declined.
                        case "250":// This transaction has been declined.
                        case "251":// This transaction has been declined.
                        case "145":
                            {
                                if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles))
                                    _r.ErrorClient = "La transacción ha sido rechazada. Por favor intente de nuevo.  ";
                                else
                                    _r.ErrorClient = "The transaction has been declined. Please try again. ";
                                break;
                            }
                        case "312":
                            {
                                if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles))
                                    _r.ErrorClient = "El codigo de seguridad es invalido. Por favor ingreselo nuevamente. ";
                                else
                                    _r.ErrorClient = "The security code is invalid. Please re-enter the security code.";

                                break;
                            }
                        case "315":
                            {
                                if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles))
                                    _r.ErrorClient = "Número de tarjeta invalido. Por favor ingrese nuevamente el numero de tarjeta. ";
                                else
                                    _r.ErrorClient = "Invalid card number. Please re-enter your card number. ";
                                break;
                            }
                        case "316":
                            {
                                if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles))
                                    _r.ErrorClient = "Fecha de expiración de la tarjeta de crédito invalido. Por favor intente de nuevo. ";
                                else
                                    _r.ErrorClient = "Credit card expiration date is invalid. Please try again ";
                                break;
                            }
                        case "317":
                            {
                                if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles))
                                    _r.ErrorClient = "La tarjeta de crédito ha expirado ";
                                else
                                    _r.ErrorClient = "The credit card has expired ";
                                break;
                            }
                        case "27":
                            {
                                if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles))
                                    _r.ErrorClient = "Zip Code no pertenece a la direccion del tarjetahabiente. Por favor intente de nuevo.";
                                else
                                    _r.ErrorClient = "Zip code does not match billing address of cardholder. Please try again.";
                                break;
                            }
                        case "28":
                            {
                                if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles))
                                    _r.ErrorClient = "El merchant no acepta este tipo de tarjeta. Por favor utilice una tarjeta diferente.";
                                else
                                    _r.ErrorClient = "The merchant does not acept this type of credit card. Please use different credit card ";
                                break;
                            }
                        case "72":
                            {
                                if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles))
                                    _r.ErrorClient = "El código de autorización es invalido. Por favor ingreselo de nuevo.";
                                else
                                    _r.ErrorClient = "The authorization code is invalid. Please re-enter your authorization code";
                                break;
                            }
                        case "78":
                            {
                                if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles))
                                    _r.ErrorClient = "El código de la tarjeta es invalido. Por favor ingreselo de nuevo.";
                                else
                                    _r.ErrorClient = "The card code is invalid. Please re-enter your card code";
                                break;
                            }
                        case "37":
                            {
                                if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles))
                                    _r.ErrorClient = "Número de tarjeta invalido. Por favor ingrese nuevamente el número de tarjeta.";
                                else
                                    _r.ErrorClient = "Invalid card number. Please re-enter your card number.";


                                break;
                            }
                        default:
                            {
                                if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles))
                                    _r.ErrorClient = "La transacción no pudo ser procesada. Por favor intente de nuevo.";
                                else
                                    _r.ErrorClient = "The transaction cannot be processed. Please try again.";

                                break;
                            }
                    }
                }
                catch
                {
                    if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles))
                        _r.ErrorClient = "La transacción no pudo ser procesada. Por favor intente de nuevo.";
                    else
                        _r.ErrorClient = "The transaction cannot be processed. Please try again.";
                }

                // The gateway's own error text is preferred for the log; when there is none, the
                // message chosen for the client is logged instead.
                if (string.IsNullOrEmpty(_errormessage))
                    _errormessage = _r.ErrorClient;

                // The first error code goes into the log's gateway message field, or "0" when the
                // gateway returned no errors.
                SaveErrorTransaction(_errormessage + gatewaycode, parameter, _retmerch != null && _retmerch.transactionResponse != null && _retmerch.transactionResponse.errors != null && _retmerch.transactionResponse.errors.Length != 0
                       ? _retmerch.transactionResponse.errors[0].errorCode : "0");

                // A new unapproved copy of the reservation is created, and its ID, or 0 if copying
                // failed, is returned to the client in detalleregistroid.
                _r.detalleregistroid = DuplicateDR(parameter.DetalleregistroID).ToString();
                // Tickets are released on every Chase failure, whatever the membership flag.
                var _dstckProtect = _rev.DesprotegerReservacion(tickets);
            }
            _r.IsError = _iserror;
            return _r;
        }

        /// <summary>
        /// Maps an approved Authorize.Net response onto a MerchantResponse. The bank fields are
        /// fixed to "Approved" and "100" because PaidChase calls this only after its success
        /// checks, and the transaction ID also fills CorrelationId.
        /// </summary>
        static MerchantResponse SetObjetTransactionChase(AuthorizeNet.Api.Contracts.V1.createTransactionResponse responsepaid, CreditCardParameter parameters)
        {
            var _parameters = parameters;
            var _responsepaid = responsepaid;

            var _merchantrespponse = new MerchantResponse();

            _merchantrespponse.Amount = parameters.AmountString;
            _merchantrespponse.BankMessage = "Approved";
            _merchantrespponse.BankResponseCode = "100";
            _merchantrespponse.CorrelationId = _responsepaid.transactionResponse.transId;//Chase no tiene Correlation, entonces uso transId

            _merchantrespponse.Currency = parameters.ISO;
            _merchantrespponse.DetalleRegistroID = _parameters.DetalleregistroID;
            // This takes the first transaction-level message description, or an empty string when
            // there is none.
            _merchantrespponse.ErrorMessages = _responsepaid.transactionResponse.messages != null && _responsepaid.transactionResponse.messages.Length != 0
                ? _responsepaid.transactionResponse.messages.First().description : string.Empty;
            _merchantrespponse.GatewayMessage = "N/A";
            _merchantrespponse.GatewayResponseCode = _responsepaid.transactionResponse.messages != null && _responsepaid.transactionResponse.messages.Length != 0
                ? _responsepaid.transactionResponse.messages.First().code : string.Empty;
            _merchantrespponse.MethodType = "N/A";
            _merchantrespponse.ParsedBankResponseCode = "N/A";
            _merchantrespponse.ParsedGatewayResponseCode = "N/A";
            _merchantrespponse.ParsedMethodType = "N/A";
            _merchantrespponse.ParsedTransactionStatus = "N/A";
            _merchantrespponse.ParsedTransactionType = "N/A";
            // Longer IDs keep only their first 20 characters, so a 25-character transId is stored
            // as its first 20.
            _merchantrespponse.TransactionId = _responsepaid.transactionResponse.transId.Length > 20 ? _responsepaid.transactionResponse.transId.Substring(0, 20) : _responsepaid.transactionResponse.transId;
            _merchantrespponse.TransactionStatus = _responsepaid.messages.resultCode.ToString();
            // The tag holds the first top-level message code, such as the "I00001" that PaidChase
            // required.
            _merchantrespponse.TransactionTag = _responsepaid.messages != null && _responsepaid.messages.message.Length != 0
                ? _responsepaid.messages.message.First().code : "0";
            _merchantrespponse.TransactionType = "JsChase";
            _merchantrespponse.ValidationStatus = _responsepaid.messages.resultCode.ToString();
            _merchantrespponse.numero = _parameters.NumberCard;
            _merchantrespponse.MerchantID = _parameters.MerchantID;
            _merchantrespponse.TarjetaHabiente = _parameters.CardHoldersName.ToUpper();
            _merchantrespponse.telefono = _parameters.Telefono.Trim();
            _merchantrespponse.ZipCode = _parameters.ZipCode.Trim();

            // An empty ID is stored as "N/A".
            if (string.IsNullOrEmpty(_merchantrespponse.TransactionId))
            {
                _merchantrespponse.TransactionId = "N/A";
            }
            return _merchantrespponse;
        }

        /// <summary>
        /// Builds a MerchantResponse, typed "Bluesnap", without contacting a gateway. With error
        /// false, the only value passed in this class, the bank and parsed fields read as approved
        /// with code "100". With true they take "01", "N/A" and "negada", and ErrorMessages carries
        /// the client's message.
        /// </summary>
        private MerchantResponse SetObjetTransactionOnly(CreditCardParameter parameters, PagoJs detail, bool error)
        {
            var _parameters = parameters;

            var _merchantrespponse = new MerchantResponse();

            _merchantrespponse.Amount = parameters.AmountString;
            _merchantrespponse.BankMessage = !error ? "Approved" : "N/A";
            _merchantrespponse.BankResponseCode = !error ? "100" : "01";
            _merchantrespponse.CorrelationId = "00";
            _merchantrespponse.Currency = parameters.ISO;
            _merchantrespponse.DetalleRegistroID = _parameters.DetalleregistroID;
            // BluesnapID goes to GatewayMessage, or "Error" when empty; TransactionID and
            // TransaccionMerchantId default to "0".
            _merchantrespponse.GatewayMessage = !string.IsNullOrEmpty(detail.BluesnapID) ? detail.BluesnapID : "Error";
            _merchantrespponse.GatewayResponseCode = !error ? "" : "01";
            _merchantrespponse.MethodType = "credit_card";
            _merchantrespponse.ParsedBankResponseCode = !error ? "100" : "N/A";
            _merchantrespponse.ParsedGatewayResponseCode = !error ? "100" : "N/A";
            _merchantrespponse.ParsedMethodType = !error ? "Card" : "N/A";
            _merchantrespponse.ParsedTransactionStatus = !error ? "approved" : "negada";
            _merchantrespponse.ParsedTransactionType = !error ? "Purchase" : "negada";
            _merchantrespponse.TransactionId = !string.IsNullOrEmpty(detail.TransactionID) ? detail.TransactionID : "0";
            _merchantrespponse.TransactionStatus = "0";
            _merchantrespponse.TransactionTag = !string.IsNullOrEmpty(parameters.TransaccionMerchantId) ? parameters.TransaccionMerchantId : "0";
            _merchantrespponse.TransactionType = "Bluesnap";
            _merchantrespponse.ErrorMessages = !error ? string.Empty : detail.MessageError;
            _merchantrespponse.ValidationStatus = !error ? "N/A" : "Error";
            _merchantrespponse.numero = _parameters.NumberCard;
            _merchantrespponse.MerchantID = _parameters.MerchantID;
            _merchantrespponse.TarjetaHabiente = _parameters.CardHoldersName.ToUpper();
            _merchantrespponse.telefono = _parameters.Telefono.Trim();
            _merchantrespponse.ZipCode = _parameters.ZipCode.Trim();
            // AmountUSD carries the amntsd value parsed in PagoTransaccion, which is 0 when the
            // request omits it.
            _merchantrespponse.AmountUSD = parameters.AmountUSD;

            return _merchantrespponse;
        }

        /// <summary>
        /// Copies a Payeezy response into a MerchantResponse and puts defaults in place of null
        /// fields: "N/A" bank message, "01" response codes, "Error" gateway message, "0" tag, and
        /// null for the parsed enums.
        /// </summary>
        private MerchantResponse SetObjetTransactionPayezy(Clifton.Payment.Gateway.PayeezyGateway.Response responsepaid, CreditCardParameter parameters)
        {
            var _parameters = parameters;
            var _responsepaid = responsepaid;

            var _merchantrespponse = new MerchantResponse();

            _merchantrespponse.Amount = _responsepaid.Amount;
            _merchantrespponse.BankMessage = _responsepaid.BankMessage != null ? _responsepaid.BankMessage : "N/A";
            _merchantrespponse.BankResponseCode = _responsepaid.BankResponseCode != null ? _responsepaid.BankResponseCode : "01";
            _merchantrespponse.CorrelationId = _responsepaid.CorrelationId;
            _merchantrespponse.Currency = _responsepaid.Currency;
            _merchantrespponse.DetalleRegistroID = _parameters.DetalleregistroID;
            if (_responsepaid.ErrorMessages != null && _responsepaid.ErrorMessages.Count > 0)
                _merchantrespponse.ErrorMessages = _responsepaid.ErrorMessages[0].Description;
            _merchantrespponse.GatewayMessage = _responsepaid.GatewayMessage != null ? _responsepaid.GatewayMessage : "Error";
            _merchantrespponse.GatewayResponseCode = _responsepaid.GatewayResponseCode != null ? _responsepaid.GatewayResponseCode : "01";
            _merchantrespponse.MethodType = _responsepaid.MethodType;
            _merchantrespponse.ParsedBankResponseCode = _responsepaid.ParsedBankResponseCode != null ? _responsepaid.ParsedBankResponseCode.ToString() : null;
            _merchantrespponse.ParsedGatewayResponseCode = _responsepaid.ParsedGatewayResponseCode != null ? _responsepaid.ParsedGatewayResponseCode.ToString() : null;
            _merchantrespponse.ParsedMethodType = _responsepaid.ParsedMethodType != null ? _responsepaid.ParsedMethodType.ToString() : null;
            _merchantrespponse.ParsedTransactionStatus = _responsepaid.ParsedTransactionStatus != null ? _responsepaid.ParsedTransactionStatus.ToString() : null;
            _merchantrespponse.ParsedTransactionType = _responsepaid.ParsedTransactionType != null ? _responsepaid.ParsedTransactionType.ToString() : null;
            _merchantrespponse.TransactionId = _responsepaid.TransactionId;
            // An empty ID is stored as "PurchaseError".
            if (string.IsNullOrEmpty(_merchantrespponse.TransactionId))
            {
                _merchantrespponse.TransactionId = "PurchaseError";
            }
            _merchantrespponse.TransactionStatus = _responsepaid.TransactionStatus;
            _merchantrespponse.TransactionTag = _responsepaid.TransactionTag != null ? _responsepaid.TransactionTag : "0";
            // The transaction type separates membership charges from ticket charges.
            if (parameters.EsMembresia)
            {
                _merchantrespponse.TransactionType = "SkinJsMembership";
            }
            else
                _merchantrespponse.TransactionType = "SkinJsPayeezy";
            _merchantrespponse.ValidationStatus = _responsepaid.ValidationStatus;
            _merchantrespponse.numero = _parameters.NumberCard;
            _merchantrespponse.MerchantID = _parameters.MerchantID;
            _merchantrespponse.TarjetaHabiente = _parameters.CardHoldersName.ToUpper();
            _merchantrespponse.telefono = _parameters.Telefono.Trim();
            _merchantrespponse.ZipCode = _parameters.ZipCode.Trim();

            return _merchantrespponse;
        }

        /// <summary>
        /// Records a failed attempt as a declined transaction: one MerchantResponse with fixed
        /// "Negada"/"failed" values and "01" codes, sent as a one-element JSON array under
        /// "Transaccion" to SgbTransaccion.RegistrarTransaccion. errornocontrolado goes to
        /// GatewayMessage; callers pass a BluesnapID, a gateway error code or an empty string.
        /// </summary>
        private void SaveErrorTransaction(string messageerror, CreditCardParameter parameter, string errornocontrolado)
        {
            var _transaccion = new SgbTransaccion();
            var _responsetransaccion = new List<MerchantResponse>();
            var _tmerchantrespponse = new MerchantResponse();

            // The amount is rounded to two places and its decimal point replaced by a comma. For
            // example, 12.3456 becomes 12.35 and, where ToString prints a dot, "12,35". Monto
            // keeps the rounded numeric value.
            _tmerchantrespponse.Amount = Math.Round(parameter.Amount, 2).ToString().Replace(".", ",");
            _tmerchantrespponse.Monto = Math.Round(parameter.Amount, 2);

            _tmerchantrespponse.BankMessage = "N/A";
            _tmerchantrespponse.BankResponseCode = "01";
            _tmerchantrespponse.CorrelationId = "0";
            _tmerchantrespponse.Currency = parameter.ISO;
            _tmerchantrespponse.DetalleRegistroID = parameter.DetalleregistroID;
            _tmerchantrespponse.ErrorMessages = messageerror;
            _tmerchantrespponse.GatewayMessage = errornocontrolado;
            _tmerchantrespponse.GatewayResponseCode = "01";
            _tmerchantrespponse.MethodType = "CreditCard";
            _tmerchantrespponse.ParsedBankResponseCode = "Negada";
            _tmerchantrespponse.ParsedGatewayResponseCode = "Negada";
            _tmerchantrespponse.ParsedMethodType = "CreditCard";
            _tmerchantrespponse.ParsedTransactionStatus = "Negada";
            _tmerchantrespponse.ParsedTransactionType = "Negada";
            _tmerchantrespponse.TransactionId = "Purchase";
            _tmerchantrespponse.TransactionStatus = "Negada";
            _tmerchantrespponse.TransactionTag = "0";
            _tmerchantrespponse.TransactionType = "purchase";
            _tmerchantrespponse.ValidationStatus = "failed";
            _tmerchantrespponse.numero = parameter.NumberCard;
            _tmerchantrespponse.MerchantID = parameter.MerchantID;
            // Trim and ToUpper need non-null Telefono and CardHoldersName, or this method throws;
            // most callers wrap the call in a catch that ignores such exceptions.
            _tmerchantrespponse.telefono = parameter.Telefono.Trim();
            _tmerchantrespponse.TarjetaHabiente = parameter.CardHoldersName.ToUpper();
            _tmerchantrespponse.ZipCode = parameter.ZipCode;
            _responsetransaccion.Add(_tmerchantrespponse);


            var _param = new NameValueCollection();
            _param.Set("Transaccion", JsonConvert.SerializeObject(_responsetransaccion.ToArray()));
            var _ret = _transaccion.RegistrarTransaccion(_param);

        }

        /// <summary>
        /// Inserts an unapproved copy of a DetalleRegistro with the same function, tickets,
        /// amounts, channel and promo data, and returns the new row's ID as read after
        /// SubmitChanges. A missing source row or any database error returns 0.
        /// </summary>
        private int DuplicateDR(int drid)
        {
            try
            {
                var dm = new DatabaseDataContext();


                var dr = dm.DetalleRegistros.Where(c => c.ID == drid).SingleOrDefault();
                var drnuevo = new ZALLADOR.Model.DetalleRegistro
                {
                    Aprobado = false,
                    FuncionID = dr.FuncionID,
                    CantidadTickets = dr.CantidadTickets,
                    Fecha = dr.Fecha,
                    Monto = dr.Monto,
                    Email = dr.Email,
                    Tickets = dr.Tickets,
                    CanalID = dr.CanalID,
                    FuncionOrganizacionDonacionID = dr.FuncionOrganizacionDonacionID,
                    MontoDonacion = dr.MontoDonacion,
                    MontoTickets = dr.MontoTickets,
                    CodigoFuncionCodeID = dr.CodigoFuncionCodeID,
                    MontoDescuentoPromoCode = dr.MontoDescuentoPromoCode,
                    FacturaInsertadaDesde = dr.FacturaInsertadaDesde
                };

                dm.DetalleRegistros.InsertOnSubmit(drnuevo);
                dm.SubmitChanges();

                return drnuevo.ID;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Turns a comma-separated ID list into Boletos with price and commission. Each ID must
        /// name a ticket in Protegido status, or First throws, so a single unprotected ticket
        /// aborts the caller. For "12,15", both tickets must be protected to get two Boletos.
        /// </summary>
        private Boleto[] GetTickets(string tickets)
        {
            var _r = new List<Boleto>();
            var dm = new DatabaseDataContext();
            var ticket = tickets.Split(',');
            for (int i = 0; i < ticket.Length; i++)
            {
                var _tID = ticket[i];
                _r.Add((from t in dm.Tickets where t.ID == int.Parse(_tID) && t.StatusID == (int)Status.Ticket.Protegido select new Boleto { TicketID = t.ID, PrecioBase = t.Precio, Comision = t.Comision }).First());
            }

            return _r.ToArray();
        }


        /// <summary>
        /// Works like GetTickets but reads TicketMembresias and applies no status filter.
        /// </summary>
        private Boleto[] GetTicketsMembership(string tickets)
        {
            var _r = new List<Boleto>();
            var dm = new DatabaseDataContext();
            var ticket = tickets.Split(',');
            for (int i = 0; i < ticket.Length; i++)
            {
                var _tID = ticket[i];
                _r.Add((from t in dm.TicketMembresias where t.ID == int.Parse(_tID) select new Boleto { TicketID = t.ID, PrecioBase = t.Precio, Comision = t.Comision }).First());
            }

            return _r.ToArray();
        }

        /// <summary>
        /// Builds the CreditCardParameter from the request and the reservation. The charged Amount
        /// is the reservation's Monto minus MontoDescuentoPromoCode, so 100 with a 15 discount
        /// charges 85. drid fills both BuyOrderTransbank and DetalleregistroID. The membership
        /// fields start cleared and PagoMembresia sets them afterwards.
        /// </summary>
        private CreditCardParameter GetParameters(PagoJs pagojs)
        {
            var _parameter = new CreditCardParameter();
            var _dm = new DatabaseDataContext();

            // SingleOrDefault returns null for an unknown drid, and the Amount line below then
            // throws, ending the request in its caller's catch.
            var _sptickets = (from c in _dm.DetalleRegistros
                              where c.ID == pagojs.drid
                              select new
                              {
                                  c.Monto,
                                  c.MontoDescuentoPromoCode,
                                  c.Tickets
                              }).SingleOrDefault();

            _parameter = new CreditCardParameter
            {
                NumberCard = pagojs.cardnumber.Trim(),
                Month = pagojs.month.ToString(),
                Year = pagojs.year.ToString(),
                Amount = _sptickets.Monto - _sptickets.MontoDescuentoPromoCode,
                CardHoldersName = pagojs.cardname.Trim(),
                CardVerification = pagojs.cardcode.Trim(),
                Culture = pagojs.culture,
                Telefono = pagojs.telephone.Trim(),
                ZipCode = pagojs.zipcode.Trim(),
                BuyOrderTransbank = pagojs.drid.ToString(),
                DetalleregistroID = pagojs.drid,
                CanalID = pagojs.channelid,
                FuncionID = pagojs.functionid,
                ConsumidorID = pagojs.consid,
                MerchantID = pagojs.merchantid,
                UsuarioID = pagojs.userid,
                Tickets = _sptickets.Tickets,
                EsMembresia = false,
                MembresiaAdicionalID = 0,
                MembresialID = 0,
                AmountUSD = pagojs.MontoUSD,
                TransaccionMerchantId = pagojs.TransaccionMerchantId
            };

            // A nonzero function takes its currency ISO and country from its FuncionCiudad row
            // joined to Pais; functionid 0 falls back to "USD" and UI.Pais.USA.
            if (pagojs.functionid != 0)
            {
                // SingleOrDefault throws when the function has more than one FuncionCiudad row. It
                // returns null when there is none, and reading fn.ISO then throws.
                var fn = (from fc in _dm.FuncionCiudads
                          join p in _dm.Pais on fc.PaisID equals p.ID
                          where fc.FuncionID == pagojs.functionid
                          select new { fc.PaisID, p.ISO }).SingleOrDefault();
                _parameter.ISO = fn.ISO;
                _parameter.PaisID = fn.PaisID;
            }
            else
            {
                _parameter.ISO = "USD";
                _parameter.PaisID = (int)UI.Pais.USA;
            }

            return _parameter;
        }

        /// <summary>
        /// Reads the reservation's comma-separated ticket list, appends it to the caller's
        /// collection under "boletos", and asks SgbReservacion.ProtegerReservacion to protect those
        /// tickets. The caller keeps that collection to release the tickets later. Any exception,
        /// such as an unknown drID, yields false.
        /// </summary>
        private bool TicketsProtected(int drID, NameValueCollection tickets)
        {
            try
            {
                var _serv = new SgbReservacion();

                var dm = new DatabaseDataContext();
                var _dr = (from c in dm.DetalleRegistros where c.ID == drID select c.Tickets).SingleOrDefault();
                var DHandler = DemonioHandler.GetInstance();
                tickets.Add("boletos", _dr);
                return _serv.ProtegerReservacion(tickets);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Builds an error reply; transaccionid and the other fields keep their defaults.
        /// </summary>
        private PagoJsReturn CreateError(string message, string messagedescription)
        {
            var _ret = new PagoJsReturn();
            _ret.IsError = true;
            _ret.ErrorClient = message;
            _ret.DescriptionError = messagedescription;

            return _ret;
        }

        /// <summary>
        /// Checks card number, security code and holder name, in that order, and returns the
        /// localized message for the first empty one. With a number present but an empty code, it
        /// returns CodigoSeguridadTitle. Expiry, phone and zip are not checked here, and an empty
        /// result means the input passed.
        /// </summary>
        private static string PageValidate(PagoJs pagojs)
        {
            var _ret = string.Empty;
            if (string.IsNullOrEmpty(pagojs.cardnumber))
            {
                _ret = TM.Resources.Resource.NumeroTarjetaTitle;
                return _ret;
            }
            else if (string.IsNullOrEmpty(pagojs.cardcode))
            {
                _ret = TM.Resources.Resource.CodigoSeguridadTitle;
                return _ret;
            }
            else if (string.IsNullOrEmpty(pagojs.cardname))
            {
                _ret = TM.Resources.Resource.Porfavorintroduzcaelnombredeltarjetahabiente;
                return _ret;
            }


            return _ret;
        }

        /// <summary>
        /// Registers a transaction and its invoice through
        /// SgbTransaccion.RegistrarTransaccionFactura and reports the result by writing
        /// transaccionid and IsError into _paidreturn. The payment type is always credit card;
        /// channel, consumer and user IDs are copied only when nonzero.
        /// </summary>
        private void RegisterTransaction(MerchantResponse _transaction, CreditCardParameter parameter, PagoJsReturn _paidreturn)
        {
            var _transaccion = new SgbTransaccion();
            var _paramtransaccion = new NameValueCollection();

            var merchList = new List<MerchantResponse>();
            var facturasList = new List<FacturaFuncion>();

            var _fac = new FacturaFuncion();

            var TransRegistro = new RegistrarTransaccion
            {
                consumidor = new ZALLADOR.Objetos.Consumidor(),
                tipoPagoID = (int)TipoPago.CreditCard,
                MembresiaAdicionalID = parameter.MembresiaAdicionalID,
                MembresiaID = parameter.MembresialID,
                EsMembresia = parameter.EsMembresia
            };

            if (parameter.CanalID != 0)
                TransRegistro.canalID = parameter.CanalID;
            if (parameter.ConsumidorID != 0)
                TransRegistro.consumidor.ID = parameter.ConsumidorID;
            if (parameter.UsuarioID != 0)
                TransRegistro.consumidor.UsuarioID = parameter.UsuarioID;


            _fac = new FacturaFuncion
            {
                EsCortesia = false,
                FuncionID = parameter.FuncionID
            };
            // The ticket lookup runs before the try below. A ticket that is not Protegido, or an
            // unknown membership ticket, therefore throws out of this method to the caller instead
            // of being logged here.
            if (parameter.EsMembresia)
            {
                _fac.boleto = GetTicketsMembership(parameter.Tickets);
            }
            else
                _fac.boleto = GetTickets(parameter.Tickets);

            // Monto is set from the reservation amount computed in GetParameters, whatever the
            // gateway record reported.
            _transaction.Monto = parameter.Amount;

            facturasList.Add(_fac);

            merchList.Add(_transaction);
            TransRegistro.Merchant = merchList.ToArray();
            TransRegistro.FacturaFuncion = facturasList.ToArray();

            // An address is attached only when both street1 and country are set.
            if (!string.IsNullOrEmpty(parameter.street1) && !string.IsNullOrEmpty(parameter.country))
            {
                TransRegistro.consumidor.Direccion = new Direccion
                {
                    calle1 = parameter.street1,
                    calle2 = parameter.street2,
                    ZipCode = parameter.postal_code,
                    ciudadRecinto = new CiudadRecinto
                    {
                        ciudad = parameter.city,
                        Pais = new ZALLADOR.Objetos.Pais { Nombre = parameter.country },
                        Estado = parameter.state
                    }
                };
            }


            try
            {
                _paramtransaccion = new NameValueCollection();
                // The whole request, with consumer, merchant record and one invoice, is sent as
                // JSON under "Transaccion".
                _paramtransaccion.Set("Transaccion", JsonConvert.SerializeObject(TransRegistro));
                var responsetransaccion = _transaccion.RegistrarTransaccionFactura(_paramtransaccion);
                _paidreturn.transaccionid = responsetransaccion.ID;
                // transaccionid is copied from the response even when its Error flag is set.
                _paidreturn.IsError = responsetransaccion.Error;
            }
            catch (Exception ex)
            {
                //Cuando salen errores en el Payeezy, hay que apagar TODO (merchant...reservacion..y el guardar la transaccion)
                _paidreturn.IsError = true;
                // A registration exception zeroes the transaction ID and logs a declined
                // transaction; the exception does not reach the caller.
                _paidreturn.transaccionid = 0;

                SaveErrorTransaction("Catch RegistrarTransaccionFactura -> " + ex.Message, parameter, string.Empty);
            }
        }

        #endregion

        #region Manejo de Membresia

        /// <summary>
        /// Membership purchase through Payeezy. It reads the same card fields plus membresiaid and
        /// membresiaadicionalid, but not merchantid or functionid, and it protects no tickets.
        /// PaidPayezy therefore gets an empty collection, plus the membership flag that makes it
        /// skip the release and use GetTicketsMembership.
        /// </summary>
        [WebInvoke(UriTemplate = "PagoMembresia", Method = "POST", ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        public PagoJsReturn PagoMembresia(NameValueCollection nvc)
        {
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            var _json = (nvc != null && nvc.HasKeys()) ? nvc[0] : string.Empty;
            if (string.IsNullOrEmpty(_json))
            {
                throw new
WebFaultException<Error>(new Error { Code = 2001, Message = "Faltó definir el parametro." }, System.Net.HttpStatusCode.BadRequest);
            }

            var _dm = new DatabaseDataContext();

            var _r = new PagoJsReturn();
            var tickets = new NameValueCollection();

            var DHandler = DemonioHandler.GetInstance();

            var _parameter = new CreditCardParameter();

            try
            {
                var _pagojs = new PagoJs
                {
                    cardnumber = nvc["cardnumber"],
                    cardname = nvc["cardname"],
                    drid = int.Parse(nvc["drid"]),
                    cardcode = nvc["cardcode"],
                    consid = int.Parse(nvc["consid"]),
                    telephone = nvc["telephone"],
                    zipcode = nvc["zipcode"],
                    month = int.Parse(nvc["month"]),
                    year = int.Parse(nvc["year"]),
                    culture = nvc["culture"],
                    userid = int.Parse(nvc["userid"]),
                    channelid = int.Parse(nvc["channelid"]),
                    MembresiaAdicionalID = int.Parse(nvc["membresiaadicionalid"]),
                    MembresiaID = int.Parse(nvc["membresiaid"])
                };
                var validation = PageValidate(_pagojs);
                if (string.IsNullOrEmpty(validation))
                {
                    _parameter = GetParameters(_pagojs);
                    // These must be set after GetParameters, which initializes them to zero and
                    // false.
                    _parameter.MembresialID = _pagojs.MembresiaID;
                    _parameter.MembresiaAdicionalID = _pagojs.MembresiaAdicionalID;
                    _parameter.EsMembresia = true;
                    _r = PaidPayezy(_parameter, tickets);


                }
                else
                    _r = CreateError(validation, "");

                // Returning inside the try still runs the finally, which disposes the context.
                return _r;
            }
            catch (Exception ex)
            {
                _r.ErrorClient = ex.Message;
                _r.IsError = true;

                try
                {
                    SaveErrorTransaction("Catch PagoJsReturn -> " + ex.Message, _parameter, string.Empty);
                }
                catch
                {
                }
                return _r;
            }
            finally
            {
                _dm.Dispose();
            }
        }


        #endregion
    }
}
