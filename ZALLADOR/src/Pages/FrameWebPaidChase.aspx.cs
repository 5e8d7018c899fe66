/*
 * Serves a card-payment page that runs inside a frame: Page_Load reads the posted order data into
 * hidden inputs, sets the thread and session culture, and shows the amount computed from the
 * DetalleRegistro. The browser then calls the static Paid web method with the card data. Paid
 * validates the input, protects the order's tickets and charges the card through
 * Comun.SelectPaidCreditCardChase. An approval is recorded as a transaction with its invoice and
 * tickets. A decline is logged, the tickets are released, and a copy of the DetalleRegistro is
 * returned so the buyer can try again.
 */
using System;
using System.Linq;
using ZALLADOR.Model;
using ZALLADOR.Model.Common;
using TM.Resources;
using System.Threading;
using ZALLADOR.Objetos;
using Newtonsoft.Json;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Globalization;
using AuthorizeNet.Api.Contracts.V1;
using DetalleRegistro = ZALLADOR.Model.DetalleRegistro;

namespace ZALLADOR.Pages
{
    /// <summary>
    /// The page holds no state between requests apart from the session: everything Paid needs comes
    /// back from the client as arguments, and Paid rereads the DetalleRegistro from the database.
    /// </summary>
    public class FrameWebPaidChase : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdculture;
        /// <summary>
        /// Holds the posted CurrencySimbol; on a request without DetalleTID it is set to "$".
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdcurrentsymbol;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdconsumidor;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hddetail;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdTaquilla;
        /// <summary>
        /// Receives the amount already formatted as a currency string for display, not a raw
        /// number.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdamount;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdtipopago;
        /// <summary>
        /// Receives a per-load key built from the session ID and the time of day in Page_Load.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdsessiondevice;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEventName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdskin;
        #region Eventos

        /// <summary>
        /// Inicializador de Datos de la Pagina
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Any exception in this block is swallowed, so hidden fields set before the failing
            // line keep their values and later ones stay empty.
            try
            {
                hdculture.Value = Request.Form["CulturePage"];
                // An empty culture would make the CultureInfo constructor below fail, so it
                // defaults to "en-US".
                if (String.IsNullOrEmpty(hdculture.Value)) hdculture.Value = "en-US";
                hdcurrentsymbol.Value = Request.Form["CurrencySimbol"];
                hdconsumidor.Value = Request.Form["ConsumidorID"];
                hddetail.Value = Request.Form["DetalleTID"];
                hdtipopago.Value = Request.Form["TipoPago"];
                hdEventName.Value = Request.Form["Evento"];
                String Iso = Request.Form["ConfiguracionISO"];
                hdTaquilla.Value = Request.Form["EsTaquilla"];

                // Without a DetalleTID the page falls back to display defaults and an empty
                // detail, so no amount is looked up and 0 is shown; hdTaquilla and hdskin are not
                // reset here.
                if (String.IsNullOrEmpty(Request.Form["DetalleTID"]))
                {
                    hdculture.Value = "en-US";
                    hdcurrentsymbol.Value = "$";
                    hdconsumidor.Value = "";
                    hddetail.Value = "";
                    Iso = "USD";
                    hdtipopago.Value = "";
                    hdEventName.Value = "EVENTO PRUEBA";
                }

                // Logs the detail ID on every load, including the empty one from the fallback
                // branch.
                Comun.LogGeneral("Log_Error_Chase", "Pageload", hddetail.Value);
                // Formatting and resource lookups later on this request follow the culture set
                // here, and the session keeps it for later requests.
                Thread.CurrentThread.CurrentCulture = new CultureInfo(hdculture.Value);
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
                System.Web.HttpContext.Current.Session["Culture"] = hdculture.Value;
                // A request without UsuarioID stores "0" in the session rather than null.
                System.Web.HttpContext.Current.Session["UsuarioID"] = Request.Form["UsuarioID"] != null ? Request.Form["UsuarioID"].ToString() : "0";

                //Se obtiene el Monto desde el ID
                Decimal valor = 0;
                if (!String.IsNullOrEmpty(hddetail.Value))
                {
                    //El detalle registro
                    DatabaseDataContext context = new DatabaseDataContext();
                    // A non-numeric DetalleTID makes Int32.Parse throw here, which jumps to the
                    // catch and leaves hdamount and hdsessiondevice unset.
                    DetalleRegistro drcliente = context.DetalleRegistros.Where(c => c.ID == Int32.Parse(hddetail.Value)).SingleOrDefault();
                    //Se busca el monto calculando los descuento
                    DemonioHandler staticomponent = DemonioHandler.GetInstance();
                    // The amount comes from the server-side record through DemonioHandler, with
                    // discounts applied, never from a posted value.
                    valor = staticomponent.ObtenerMontoTransaccion(drcliente);
                }

                // Formats with the "C" specifier plus the resource's decimal count in the culture
                // matched to the ISO code; for example, with a count of 2 and a US culture, 15.5
                // is shown as "$15.50".
                hdamount.Value = valor.ToString("C" + TM.Resources.Resource.CantidadDecimales, CultureInfo.CreateSpecificCulture(Comun.TryGetCurrencyCulture(Iso, ""))); 
                var mystream = System.Web.HttpContext.Current.Session.SessionID;
                var time = DateTime.Now.TimeOfDay;
                var clavetemp = mystream + time.ToString();
                // Joining the session ID with the time of day, then hashing with Encriptar.Md5,
                // gives a different key on each load of the same session.
                var clave = Encriptar.Md5(clavetemp);
                hdsessiondevice.Value = clave;
            }
            catch (Exception ex)
            {

            }
            try
            {
                // Kept in its own try so a bad SkinID cannot undo the fields already set above.
                if (Request.Form["SkinID"] != null && Request.Form["SkinID"] != String.Empty)
                {
                    // Parsing and then converting back normalizes the value, so " 7 " becomes "7";
                    // a non-numeric value throws and hdskin stays unchanged.
                    hdskin.Value = Int32.Parse(Request.Form["SkinID"]).ToString();
                }
            }
            catch
            {

            }
        }

        #endregion

        /// <summary>
        /// Pago con tarjeta (Authorize.Net) de la orden del frame, que la página llama como page method (POST
        /// FrameWebPaidChase.aspx/Paid, JSON). Protege los boletos del DetalleRegistro y cobra: aprobado, registra la
        /// transacción con su factura y los boletos vendidos; negado, registra el error, libera los boletos, duplica el
        /// DetalleRegistro para otro intento y devuelve el mensaje de la pasarela.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static PagoJsReturn Paid(string numbercard, string expdate, string code, string namecard, string telephone, string zipcode, string culture, string detailtid, string consumidor, string mail)
        {
            PagoJsReturn resultado = new PagoJsReturn();
            // Single throws if no DetalleRegistro has this ID, so an unknown detailtid fails
            // before any charge.
            DetalleRegistro detalle = new DatabaseDataContext().DetalleRegistros.Single(c => c.ID == Int32.Parse(detailtid));
            // The currency is always USD and transaccionID starts empty, which
            // SaveErrorTransaction later turns into "Negada".
            CreditCardParameterChase parameter = new CreditCardParameterChase { NumberCard = numbercard, ExpDate = expdate, CardVerification = code, CardHoldersName = namecard, Telephone = telephone, ZipCode = zipcode, Culture = culture, ISO = "USD", DetalleregistroID = detailtid, ConsumidorID = consumidor, Mail = mail, transaccionID = String.Empty };
            // The amount is recomputed on the server from the record, the same way Page_Load does,
            // so the charge does not rely on what the page displayed.
            parameter.Amount = DemonioHandler.GetInstance().ObtenerMontoTransaccion(detalle);
            resultado.ErrorClient = PageValidate(parameter, parameter.Amount);
            // Because && short-circuits, the tickets are protected only after the input passes
            // validation; if protecting them fails, the reservation error message is returned.
            if (resultado.ErrorClient == String.Empty && !new ZALLADOR.Servicios.Montaje.SgbReservacion().ProtegerReservacionPorDetalleRegistro(detalle.ID))
                resultado.ErrorClient = Resource.ErrorRealizarReservacion;
            // This assignment sets IsError from whether any error message exists, and returns
            // before the gateway is ever called.
            if (resultado.IsError = resultado.ErrorClient != String.Empty) return resultado;

            // The gateway is called for CountryID.Usa.
            createTransactionResponse response = Comun.SelectPaidCreditCardChase(parameter, (int)CountryID.Usa);
            // A charge counts as approved only when the overall result is Ok and the transaction
            // response carries no errors.
            if (response.messages.resultCode == messageTypeEnum.Ok && response.transactionResponse.errors == null)
            {
                MerchantResponse merchant = SetObjetTransaction(response, parameter);
                // Monto is set here because SetObjetTransaction fills only the string Amount.
                merchant.Monto = parameter.Amount;
                RegistrarTransaccion transaccion = new RegistrarTransaccion
                {
                    consumidor = new Objetos.Consumidor { ID = Int32.Parse(consumidor) },
                    canalID = detalle.CanalID,
                    tipoPagoID = 1,
                    Merchant = new[] { merchant },
                    FacturaFuncion = new[] { new Objetos.FacturaFuncion { FuncionID = detalle.FuncionID.Value, boleto = GetTickets(detalle.Tickets) } }
                };
                // The transaction service takes its input as a form collection holding JSON under
                // the "Transaccion" key, the same shape SaveErrorTransaction uses.
                NameValueCollection form = new NameValueCollection();
                form.Set("Transaccion", JsonConvert.SerializeObject(transaccion));
                Base registro = new ZALLADOR.Servicios.Montaje.SgbTransaccion().RegistrarTransaccionFactura(form);
                // The returned ID and error flag come from the registration result, so a charge
                // can be approved while IsError is still true if the registration fails.
                resultado.transaccionid = registro.ID;
                resultado.IsError = registro.Error;
                return resultado;
            }
            // The first gateway error supplies both the message shown to the client and the code
            // stored as the transaction tag.
            transactionResponseError error = response.transactionResponse.errors[0];
            resultado.IsError = true;
            resultado.ErrorClient = error.errorText;
            SaveErrorTransaction(error.errorText, parameter.Amount, parameter, error.errorCode);
            // Releases the same comma-separated ticket list that was protected before the charge.
            new ZALLADOR.Servicios.Montaje.SgbReservacion().DesprotegerReservacion(new NameValueCollection { { "boletos", detalle.Tickets } });
            // The declined record is left as it is and a fresh copy is returned for the retry; a
            // failed copy returns "0".
            resultado.detalleregistroid = DuplicateDR(detalle, mail).ToString();
            return resultado;
        }

        /// <summary>
        /// Metodo para validar los Datos recibidos desde la Pagina Web
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="amount"></param>
        /// <returns></returns>
        private static String PageValidate(CreditCardParameterChase parameter, decimal amount)
        {
            //reset error message
            String messageError = String.Empty;

            //Numero de tarjeta
            if (String.IsNullOrEmpty(parameter.NumberCard))
                return Resource.NumeroTarjetaTitle;
            //Numero de Seguridad
            if (String.IsNullOrEmpty(parameter.CardVerification))
                return Resource.CodigoSeguridadTitle;
            //Nombre del tarjetahabiente
            if (String.IsNullOrEmpty(parameter.CardHoldersName))
                return Resource.Porfavorintroduzcaelnombredeltarjetahabiente;
            //Monto debe ser mayor a Cero
            if (amount <= decimal.Zero)
                return Resource.MontoMayorACero;

            // An empty string means every check passed; each check returns at the first failure in
            // the order card number, security code, holder name, amount. Expiry date and zip code
            // are not checked here.
            return messageError;
        }


        /// <summary>
        /// Este metodo guarda las Transacciones de errores 
        /// </summary>
        /// <param name="messageerror"></param>
        /// <param name="amount"></param>
        /// <param name="parameter"></param>
        /// <param name="transactiontag"></param>
        private static void SaveErrorTransaction(string messageerror, decimal amount, CreditCardParameterChase parameter, string transactiontag)
        {
            // Records the declined attempt as its own transaction so the failure is stored even
            // though no ticket is sold.
            ZALLADOR.Servicios.Montaje.SgbTransaccion transaccion = new ZALLADOR.Servicios.Montaje.SgbTransaccion();

            var responses = new List<MerchantResponse>();
            MerchantResponse response = new MerchantResponse();
            // Math.Round on a decimal uses banker's rounding, and the separator is forced to a
            // comma; for example, 12.345 becomes 12.34 and, with a period-based culture, "12,34".
            response.Amount = (Math.Round(amount, 2)).ToString().Replace(".", ",");
            response.Monto = Math.Round(amount, 2);
            response.BankMessage = "N/A";
            response.BankResponseCode = "01";
            response.CorrelationId = "0";
            response.Currency = parameter.ISO;
            // A detail ID of "0" or an empty string leaves DetalleRegistroID at its default
            // instead of linking the row.
            if (!String.IsNullOrEmpty(parameter.DetalleregistroID) && Int32.Parse(parameter.DetalleregistroID) != 0)
            {
                response.DetalleRegistroID = Int32.Parse(parameter.DetalleregistroID);
            }
            response.ErrorMessages = messageerror;
            response.GatewayMessage = "Error Merchant Chase";
            response.GatewayResponseCode = "01";
            response.MethodType = "CreditCard";
            response.ParsedBankResponseCode = "Negada";
            response.ParsedGatewayResponseCode = "Negada";
            response.ParsedMethodType = "CreditCard";
            response.ParsedTransactionStatus = "Negada";
            response.ParsedTransactionType = "Negada";
            // When called from Paid, transaccionID is always empty, so the stored ID is "Negada".
            response.TransactionId = parameter.transaccionID != string.Empty ? parameter.transaccionID : "Negada";
            response.TransactionStatus = "Negada";
            // The gateway error code from Paid goes here, with "0" used when it is missing.
            response.TransactionTag = String.IsNullOrEmpty(transactiontag) ? "0" : transactiontag;
            response.TransactionType = "purchase";
            response.ValidationStatus = "failed";
            response.numero = parameter.NumberCard;
            response.MerchantID = parameter.MerchantID;
            response.telefono = !String.IsNullOrEmpty(parameter.Telephone) ? parameter.Telephone.Trim() : "N/A";
            // Paid reaches this call only after PageValidate, so the holder name is known to be
            // non-empty before ToUpper.
            response.TarjetaHabiente = parameter.CardHoldersName.ToUpper();
            response.ZipCode = parameter.ZipCode;
            // Uses the enum's status rather than the "Negada" strings above, which are labels
            // only.
            response.StatusID = (Int32) TransaccionEstado.Negada;
            responses.Add(response);
            NameValueCollection form = new NameValueCollection();
            // Unlike Paid, this service receives an array of MerchantResponse rather than a
            // RegistrarTransaccion.
            form.Set("Transaccion", JsonConvert.SerializeObject(responses.ToArray()));
            MerchantResponse[] responsed = transaccion.RegistrarTransaccion(form);
        }


        /// <summary>
        /// Este metodo se utiliza para Guardar los mensajes de error Provenientes de Los Mensajes Bancarios
        /// </summary>
        /// <param name="responsepaid"></param>
        /// <param name="parameters"></param>
        private static MerchantResponse SetObjetTransaction(createTransactionResponse responsepaid, CreditCardParameterChase parameters)
        {
            CreditCardParameterChase parameter = parameters;
            createTransactionResponse response = responsepaid;
            MerchantResponse merchantresponse = new MerchantResponse();
            // Copies the parameter's string amount; Paid sets the numeric Monto separately right
            // after this call.
            merchantresponse.Amount = parameters.AmountString;
            merchantresponse.BankMessage = "Approved";
            merchantresponse.BankResponseCode = "100";
            // The gateway transaction ID is kept whole as the correlation ID, while TransactionId
            // below may be shortened.
            merchantresponse.CorrelationId = response.transactionResponse.transId;
            merchantresponse.Currency = parameters.ISO;
            if (!String.IsNullOrEmpty(parameter.DetalleregistroID))
                merchantresponse.DetalleRegistroID = Int32.Parse(parameter.DetalleregistroID.Trim());
            // ErrorMessages and GatewayResponseCode hold the first transaction message's
            // description and code, or an empty string when there are no messages.
            merchantresponse.ErrorMessages = response.transactionResponse.messages != null && response.transactionResponse.messages.Length > 0 ? response.transactionResponse.messages.First().description : String.Empty;
            merchantresponse.GatewayMessage = "N/A";
            merchantresponse.GatewayResponseCode = response.transactionResponse.messages != null && response.transactionResponse.messages.Length > 0 ? response.transactionResponse.messages.First().code : String.Empty;
            merchantresponse.MethodType = parameters.Card;
            merchantresponse.ParsedBankResponseCode = "N/A";
            merchantresponse.ParsedGatewayResponseCode = "N/A";
            merchantresponse.ParsedMethodType = "N/A";
            merchantresponse.ParsedTransactionStatus = "N/A";
            merchantresponse.ParsedTransactionType = "N/A";
            // Truncated to 20 characters; for example, a 25-character ID keeps its first 20.
            merchantresponse.TransactionId = response.transactionResponse.transId.Length > 20 ? response.transactionResponse.transId.Substring(0, 20) : response.transactionResponse.transId;
            // An empty ID becomes "N/A" so the field is never stored blank.
            if (string.IsNullOrEmpty(merchantresponse.TransactionId))
            {
                merchantresponse.TransactionId = "N/A";
            }
            // Paid calls this method only on an Ok result, so the status and validation fields
            // read "Ok".
            merchantresponse.TransactionStatus = response.messages.resultCode.ToString();
            // Uses the code of the first top-level message, or "0" when the message array is
            // empty.
            merchantresponse.TransactionTag = response.messages != null && response.messages.message.Length > 0 ? response.messages.message.First().code : "0";
            merchantresponse.TransactionType = "merchant";
            merchantresponse.ValidationStatus = response.messages.resultCode.ToString(); ;
            merchantresponse.numero = parameter.NumberCard;
            merchantresponse.MerchantID = parameter.MerchantID;
            merchantresponse.TarjetaHabiente = parameter.CardHoldersName.ToUpper();
            merchantresponse.telefono = !String.IsNullOrEmpty(parameter.Telephone) ? parameter.Telephone.Trim() : "N/A";
            // Unlike the error path, the zip code is trimmed, so a null zip would throw here.
            merchantresponse.ZipCode = parameter.ZipCode.Trim();

            return merchantresponse;
        }


        /// <summary>
        /// Este metodo te Obtiene los Tickets para Pasar al la Clase BaseMerchant
        /// </summary>
        /// <param name="tickets"></param>
        /// <returns></returns>
        private static Boleto[] GetTickets(string tickets)
        {
            List<Boleto> boletos = new List<Boleto>();
            DatabaseDataContext cx = new DatabaseDataContext();
            // Ticket IDs arrive as a comma-separated string; for example, "101,102" means two
            // lookups, and the order of the result follows the order of the list.
            string[] tids = tickets.Split(',');
            for (int i = 0; i < tids.Length; i++)
            {
                // Copying the loop item into a local gives each query its own value to parse.
                var currid = tids[i];
                // Only tickets with StatusID 7 match, and First throws when none does, so one
                // unmatched ID fails the whole invoice registration after the card was charged.
                boletos.Add(cx.Tickets.Where(t => t.ID == int.Parse(currid) && t.StatusID == 7)
                  .Select(t => new Boleto
                  {
                      TicketID = t.ID,
                      PrecioBase = t.Precio,
                      Comision = t.Comision
                  }).First());
            }
            return boletos.ToArray();
        }

        /// <summary>
        /// Este motodo datapiculia un DetalleRegistro para que Los Pagos en Chase no se actualicen
        /// </summary>
        /// <param name="modeldr"></param>
        /// <param name="Mail"></param>
        private static int DuplicateDR(DetalleRegistro modeldr,string Mail)
        {
            // Any failure while inserting is swallowed and reported as ID 0, which Paid returns as
            // detalleregistroid.
            try
            {
                DatabaseDataContext cx = new DatabaseDataContext();
                // Copies the order fields without the ID and with Aprobado false, so the database
                // assigns a new, unapproved record; an empty Email takes the mail typed on the
                // payment form.
                ZALLADOR.Model.DetalleRegistro nuevodr = new ZALLADOR.Model.DetalleRegistro()
                {
                    Aprobado = false,
                    FuncionID = modeldr.FuncionID,
                    CantidadTickets = modeldr.CantidadTickets,
                    Fecha = modeldr.Fecha,
                    Monto = modeldr.Monto,
                    Email = String.IsNullOrEmpty(modeldr.Email) ? Mail : modeldr.Email,
                    Tickets = modeldr.Tickets,
                    CanalID = modeldr.CanalID,
                    FuncionOrganizacionDonacionID = modeldr.FuncionOrganizacionDonacionID,
                    MontoDonacion = modeldr.MontoDonacion,
                    MontoTickets = modeldr.MontoTickets,
                    CodigoFuncionCodeID = modeldr.CodigoFuncionCodeID,
                    MontoDescuentoPromoCode = modeldr.MontoDescuentoPromoCode,
                    FacturaInsertadaDesde = modeldr.FacturaInsertadaDesde
                };
                cx.DetalleRegistros.InsertOnSubmit(nuevodr);
                cx.SubmitChanges();
                // After SubmitChanges, the new row's ID is available on the entity and is returned
                // to the caller.
                return nuevodr.ID;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }
    }
}
