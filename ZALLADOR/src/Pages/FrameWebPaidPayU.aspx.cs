/*
 * Fills hidden inputs from a posted form so the payment frame can render, and exposes static page
 * methods that the page's script calls. Page_Load takes culture, currency symbol, consumer,
 * DetalleRegistro ID, payment type and event name from the form. It sets the request culture,
 * formats the amount owed for that DetalleRegistro and derives a device session hash. Paid reloads
 * the same DetalleRegistro by the ID sent back and recomputes the amount on the server. It then
 * validates the input, protects the tickets and charges the card through
 * Comun.SelectPaidCreditCardPayU. On approval SetObjetTransaction and GetTickets build the record
 * given to RegistrarTransaccionFactura; otherwise SaveErrorTransaction logs a denied record, the
 * tickets are released and DuplicateDR creates a fresh DetalleRegistro for the next attempt.
 */
using ZALLADOR.Model;
using ZALLADOR.Model.Common;
using ZALLADOR.Objetos;
using ZALLADOR.Servicios.Montaje;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Services;
using System.Web.UI.HtmlControls;
using TM.Resources;
using DetalleRegistro = ZALLADOR.Model.DetalleRegistro;
namespace ZALLADOR.Pages
{
    public partial class FrameWebPaidPayU : System.Web.UI.Page
    {
        /// <summary>
        /// Hidden inputs that carry posted values and the formatted amount into the page markup;
        /// only Page_Load writes them.
        /// </summary>
        protected HtmlInputHidden hdculture;
        protected HtmlInputHidden hdcurrentsymbol;
        protected HtmlInputHidden hdconsumidor;
        protected HtmlInputHidden hddetail;
        protected HtmlInputHidden hdTaquilla;
        protected HtmlInputHidden hdamount;
        protected HtmlInputHidden hdtipopago;
        protected HtmlInputHidden hdsessiondevice;
        protected HtmlInputHidden hdEventName;
        protected HtmlInputHidden hdskin;
        protected HtmlInputHidden hdSkinNuevo;
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                hdculture.Value = Request.Form["CulturePage"];
                // A missing or empty CulturePage falls back to es-CL so the CultureInfo
                // constructor below always gets a name.
                if (string.IsNullOrEmpty(hdculture.Value))
                    hdculture.Value = "es-CL";
                hdcurrentsymbol.Value = Request.Form["CurrencySimbol"];
                hdconsumidor.Value = Request.Form["ConsumidorID"];
                hddetail.Value = Request.Form["DetalleTID"];
                hdtipopago.Value = Request.Form["TipoPago"];
                hdEventName.Value = Request.Form["Evento"];
                var ConfigISO = Request.Form["ConfiguracionISO"];

                // Without DetalleTID every value is replaced by fixed defaults, including ISO CLP,
                // and hddetail is emptied. The lookup below is then skipped and the frame shows a
                // zero amount.
                if (string.IsNullOrEmpty(Request.Form["DetalleTID"]))
                {
                    hdculture.Value = "es-CL";
                    hdcurrentsymbol.Value = "$";
                    hdconsumidor.Value = "";
                    hddetail.Value = "";
                    ConfigISO = "CLP";
                    hdtipopago.Value = "1";
                    hdEventName.Value = "EVENTO PRUEBA";
                }

                // The culture drives resource strings and number formatting for the rest of this
                // request, and the session copy keeps it for later requests. An unknown culture
                // name throws here, and the catch leaves the remaining fields unset.
                Thread.CurrentThread.CurrentCulture = new CultureInfo(hdculture.Value);
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
                HttpContext.Current.Session["Culture"] = hdculture.Value;
                decimal amount = default;
                if (!string.IsNullOrEmpty(hddetail.Value))
                {
                    DatabaseDataContext db = new DatabaseDataContext();
                    // int.Parse throws on a non-numeric ID, and SingleOrDefault yields null when
                    // no row matches.
                    DetalleRegistro dr = db.DetalleRegistros.Where(c => c.ID == int.Parse(hddetail.Value)).SingleOrDefault();
                    DemonioHandler handler = DemonioHandler.GetInstance();
                    amount = handler.ObtenerMontoTransaccion(dr);
                }
                // The format is "C" followed by Resource.CantidadDecimales; for example "C2"
                // prints 1500 with two decimals. The currency symbol and separators come from the
                // culture that TryGetCurrencyCulture picks for the ISO code.
                hdamount.Value = amount.ToString("C" + Resource.CantidadDecimales, System.Globalization.CultureInfo.CreateSpecificCulture(Comun.TryGetCurrencyCulture(ConfigISO, "")));


                //Se genera un ID de session_id a partir de la sesion y la hora actual
                string xsessionAux = HttpContext.Current.Session.SessionID;
                // Adding the time of day (for example 14:03:27.1234567) to the session ID makes
                // the hash differ on every load, even within the same session.
                TimeSpan time = DateTime.Now.TimeOfDay;
                string CurrentTime = time.ToString();
                string mm_session_id = Encriptar.Md5(xsessionAux + CurrentTime);
                this.hdsessiondevice.Value = mm_session_id;
            }
            catch (Exception) { }

            // This block has its own try, so a failure above does not skip the skin fields and a
            // bad skin value does not undo them. Parsing and reprinting normalises the value, so "
            // 07" becomes "7"; non-numeric text throws and is ignored.
            try
            {
                if (Request.Form["SkinID"] != null && Request.Form["SkinID"] != string.Empty)
                {
                    hdskin.Value = int.Parse(Request.Form["SkinID"]).ToString();
                }
                if (Request.Form["SkinNuevo"] != null && Request.Form["SkinNuevo"] != string.Empty)
                {
                    hdSkinNuevo.Value = int.Parse(Request.Form["SkinNuevo"]).ToString();
                } 
            }catch { }

        }
        /// <summary>
        /// Returns the ID of the first consumer whose Email equals the argument, or 0 when none
        /// matches, because FirstOrDefault over int yields 0.
        /// </summary>
        [WebMethod]
        public static int FindConsumidor(String email)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                int smConsumidor = (from c in db.Consumidors
                                    where c.Email == email
                                    select c.ID).FirstOrDefault();
                return smConsumidor;
            }
            catch (Exception)
            {
                // Rethrowing with a bare throw keeps the original stack trace for the page-method
                // caller.
                throw;
            }
        }
        /// <summary>
        /// Pago con tarjeta de crédito o débito (PayU, Chile) de la orden del frame, que la página llama como page method
        /// (POST FrameWebPaidPayU.aspx/Paid, JSON). Protege los boletos del DetalleRegistro y cobra: aprobado, registra la
        /// transacción con su factura y los boletos vendidos; negado, registra el error, libera los boletos, duplica el
        /// DetalleRegistro para otro intento y devuelve el mensaje de la pasarela.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static PagoJsReturn Paid(string numbercard, string month, string year, string code, string namecard, string telephone, string rut, string mail, string card, string typepaid, string sessiondevice, string eventname, string culture, string iso, string detailtid, string consumidor)
        {
            PagoJsReturn resultado = new PagoJsReturn();
            // Single throws unless exactly one row has this ID. The charged amount is computed
            // from this row, never taken from the client.
            DetalleRegistro dr = new DatabaseDataContext().DetalleRegistros.Single(c => c.ID == int.Parse(detailtid));
            CreditCardParameterPayU parameter = new CreditCardParameterPayU { NumberCard = numbercard, Month = month, Year = year, CardVerification = code, CardHoldersName = namecard, Telephone = telephone, Rut = rut, Mail = mail, Card = card, TypePaid = typepaid, deviceSessionId = sessiondevice, EventName = eventname, Culture = culture, ISO = iso, DetalleregistroID = detailtid, ConsumidorID = consumidor, CountryID = (int)CountryID.Chile };
            parameter.Amount = DemonioHandler.GetInstance().ObtenerMontoTransaccion(dr);
            // PageValidate returns the first failing message, and an empty string means the input
            // passed.
            resultado.ErrorClient = PageValidate(parameter, parameter.Amount);
            // The && short-circuit means tickets are protected only after validation passes; a
            // protection failure replaces the empty message with an error.
            if (resultado.ErrorClient == string.Empty && !new SgbReservacion().ProtegerReservacionPorDetalleRegistro(dr.ID))
                resultado.ErrorClient = Resource.ErrorRealizarReservacion;
            // The assignment inside the condition both sets IsError and decides the early return,
            // so no charge is attempted on any client error.
            if (resultado.IsError = resultado.ErrorClient != string.Empty) return resultado;

            reportingResponsePayU response = Comun.SelectPaidCreditCardPayU(parameter, parameter.CountryID);
            // Only the state APPROVED counts as paid; a null transactionResponse or any other
            // state falls through to the denial path.
            if (response.transactionResponse != null && response.transactionResponse.state == "APPROVED")
            {
                MerchantResponse merchant = SetObjetTransaction(response, parameter);
                // FuncionID.Value throws if the DetalleRegistro has no function. The ticket list
                // comes from the same comma-separated Tickets string that was protected.
                RegistrarTransaccion transaccion = new RegistrarTransaccion
                {
                    consumidor = new Objetos.Consumidor { ID = int.Parse(consumidor) },
                    canalID = dr.CanalID,
                    tipoPagoID = 1,
                    Merchant = new[] { merchant },
                    FacturaFuncion = new[] { new Objetos.FacturaFuncion { FuncionID = dr.FuncionID.Value, boleto = GetTickets(dr.Tickets) } }
                };
                NameValueCollection form = new NameValueCollection();
                // The service reads the transaction as JSON under the Transaccion key of a
                // form-style collection.
                form.Set("Transaccion", JsonConvert.SerializeObject(transaccion));
                Base registro = new SgbTransaccion().RegistrarTransaccionFactura(form);
                resultado.transaccionid = registro.ID;
                // IsError mirrors the registration result. On this path the tickets stay protected
                // and no duplicate DetalleRegistro is made.
                resultado.IsError = registro.Error;
                return resultado;
            }
            resultado.IsError = true;
            // The gateway's responseMessage is preferred, and the top-level error is used only
            // when no transactionResponse came back.
            resultado.ErrorClient = response.transactionResponse != null ? response.transactionResponse.responseMessage : response.error;
            SaveErrorTransaction(resultado.ErrorClient, parameter.Amount, parameter);
            // Releases the same comma-separated ticket IDs that
            // ProtegerReservacionPorDetalleRegistro protected for this DetalleRegistro.
            new SgbReservacion().DesprotegerReservacion(new NameValueCollection { { "boletos", dr.Tickets } });
            // The client receives the new DetalleRegistro ID for its next attempt, or "0" when the
            // copy failed.
            resultado.detalleregistroid = DuplicateDR(dr, mail).ToString();
            return resultado;
        }

        /// <summary>
        /// Copies the order fields of a failed DetalleRegistro into a new unapproved row. The email
        /// falls back to the one typed in the form when the source row has none. The new ID is
        /// assigned by SubmitChanges, and 0 is returned on any exception.
        /// </summary>
        static int DuplicateDR(DetalleRegistro modeldr, string Mail)
        {
            try
            {
                DatabaseDataContext db = new DatabaseDataContext();
                DetalleRegistro dr = new DetalleRegistro
                {
                    Aprobado = false,
                    FuncionID = modeldr.FuncionID,
                    CantidadTickets = modeldr.CantidadTickets,
                    Fecha = modeldr.Fecha,
                    Monto = modeldr.Monto,
                    Email = string.IsNullOrEmpty(modeldr.Email) ? Mail : modeldr.Email,
                    Tickets = modeldr.Tickets,
                    CanalID = modeldr.CanalID,
                    FuncionOrganizacionDonacionID = modeldr.FuncionOrganizacionDonacionID,
                    MontoDonacion = modeldr.MontoDonacion,
                    MontoTickets = modeldr.MontoTickets,
                    CodigoFuncionCodeID = modeldr.CodigoFuncionCodeID,
                    MontoDescuentoPromoCode = modeldr.MontoDescuentoPromoCode,
                    FacturaInsertadaDesde = modeldr.FacturaInsertadaDesde
                };
                db.DetalleRegistros.InsertOnSubmit(dr);
                db.SubmitChanges();
                return dr.ID;

            }
            catch (Exception)
            {

            }
            return 0;
        }
        /// <summary>
        /// Checks run in a fixed order: card number, security code, holder name, then amount.
        /// Expiry month, year and the other fields are not checked here.
        /// </summary>
        static string PageValidate(CreditCardParameterPayU parameter, decimal amount)
        {
            string MessageError = string.Empty;

            if (string.IsNullOrEmpty(parameter.NumberCard))
                return Resource.NumeroTarjetaTitle;
            if (string.IsNullOrEmpty(parameter.CardVerification))
                return Resource.CodigoSeguridadTitle;
            if (string.IsNullOrEmpty(parameter.CardHoldersName))
                return Resource.Porfavorintroduzcaelnombredeltarjetahabiente;
            if (amount <= decimal.Zero)
                return Resource.MontoMayorACero;
            return MessageError;
        }
        static void SaveErrorTransaction(string messageerror, decimal amount, CreditCardParameterPayU parameter)
        {

            SgbTransaccion service = new SgbTransaccion();
            List<MerchantResponse> responses = new List<MerchantResponse>();
            MerchantResponse merchant = new MerchantResponse();
            // The amount is rounded to two decimals and any point is replaced by a comma, so
            // 1500.456 prints as 1500.46 and becomes "1500,46". Under a culture that already
            // prints a comma the text is unchanged.
            merchant.Amount = Math.Round(parameter.Amount, 2).ToString().Replace(".", ",");
            merchant.Monto = Math.Round(amount, 2);
            merchant.BankMessage = "N/A";
            merchant.BankResponseCode = "01";
            merchant.CorrelationId = "0";
            merchant.Currency = parameter.ISO;
            // Paid has already parsed this ID to load the DetalleRegistro, so the parse here sees
            // the same value.
            merchant.DetalleRegistroID = int.Parse(parameter.DetalleregistroID);
            merchant.ErrorMessages = messageerror;
            merchant.GatewayMessage = "Error Merchant";
            merchant.GatewayResponseCode = "01";
            merchant.MethodType = string.IsNullOrEmpty(parameter.Card) ? "No Reconocida" : parameter.Card;
            merchant.ParsedBankResponseCode = "Negada";
            merchant.ParsedGatewayResponseCode = "Negada";
            merchant.ParsedMethodType = "CreditCard";
            merchant.ParsedTransactionStatus = "Negada";
            merchant.ParsedTransactionType = "Negada";
            merchant.TransactionId = "Purchase";
            merchant.TransactionStatus = "Negada";
            merchant.TransactionTag = "0";
            merchant.TransactionType = "purchase";
            // A positive skin adds "skin" to the status, giving "failedskin" instead of "failed".
            merchant.ValidationStatus = "failed" + (parameter.skin > 0 ? "skin" : "");
            // Only the masked card number is stored in the record.
            merchant.numero = MaskCardNumber(parameter.NumberCard);
            merchant.MerchantID = parameter.MerchantID;
            merchant.telefono = parameter.Telephone.Trim();
            merchant.TarjetaHabiente = parameter.CardHoldersName.ToUpper();
            merchant.ZipCode = parameter.Rut;
            merchant.IdentificadorCliente = parameter.Rut;
            responses.Add(merchant);
            NameValueCollection p = new NameValueCollection();
            // The registration service expects a JSON array of merchant records under the
            // Transaccion key.
            p.Set("Transaccion", JsonConvert.SerializeObject(responses.ToArray()));


            MerchantResponse[] result = service.RegistrarTransaccion(p);

        }
        /// <summary>
        /// Builds the approved merchant record from the gateway response. It takes the order ID as
        /// the correlation ID, the gateway's response code and message, and the transaction state
        /// as both status and validation status.
        /// </summary>
        static MerchantResponse SetObjetTransaction(reportingResponsePayU responsepaid, CreditCardParameterPayU parameters)
        {
            var parameter = parameters;
            var response = responsepaid;

            MerchantResponse merchant = new MerchantResponse();
            merchant.Amount = parameters.AmountString;
            merchant.Monto = parameters.Amount;
            merchant.BankMessage = "Approved";
            merchant.BankResponseCode = "100";
            merchant.CorrelationId = response.transactionResponse.orderId.ToString();
            merchant.Currency = parameters.ISO;
            if (!string.IsNullOrEmpty(parameter.DetalleregistroID))
                merchant.DetalleRegistroID = int.Parse(parameter.DetalleregistroID.Trim());
            merchant.ErrorMessages = response.transactionResponse.responseMessage;
            merchant.GatewayMessage = "N/A";
            merchant.GatewayResponseCode = response.transactionResponse.responseCode;
            merchant.MethodType = parameters.Card;
            merchant.ParsedBankResponseCode = "N/A";
            merchant.ParsedGatewayResponseCode = "N/A";
            merchant.ParsedMethodType = "N/A";
            merchant.ParsedTransactionStatus = "N/A";
            merchant.ParsedTransactionType = "N/A";
            // Transaction IDs longer than 20 characters keep only their first 20, so a
            // 36-character ID is cut to 20; an empty ID is stored as "N/A".
            merchant.TransactionId = response.transactionResponse.transactionId.Length > 20 ? response.transactionResponse.transactionId.Substring(0, 20) : response.transactionResponse.transactionId;
            if (string.IsNullOrEmpty(merchant.TransactionId))
            {
                merchant.TransactionId = "N/A";
            }
            merchant.TransactionStatus = response.transactionResponse.state;
            merchant.TransactionTag = "0";
            merchant.TransactionType = "merchant payu";
            merchant.ValidationStatus = response.transactionResponse.state + (parameter.skin > 0 ? "skin" : "");
            merchant.numero = MaskCardNumber(parameter.NumberCard);
            merchant.MerchantID = parameter.MerchantID;
            merchant.TarjetaHabiente = parameter.CardHoldersName.ToUpper();
            merchant.telefono = parameter.Telephone.Trim();
            merchant.IdentificadorCliente = parameter.Rut.Trim();

            return merchant;
        }
        /// <summary>
        /// Keeps only the last four characters of the trimmed number, so "4111111111111111" becomes
        /// twelve asterisks followed by "1111". Four or fewer characters become all asterisks, and
        /// null or empty input is returned as given.
        /// </summary>
        private static string MaskCardNumber(string number)
        {
            if (string.IsNullOrEmpty(number))
                return number;
            string value = number.Trim();
            if (value.Length <= 4)
                return new string('*', value.Length);
            return new string('*', value.Length - 4) + value.Substring(value.Length - 4);
        }
        /// <summary>
        /// Turns the comma-separated ticket IDs into Boleto entries with price and commission, in
        /// the same order as the string.
        /// </summary>
        static Boleto[] GetTickets(string tickets)
        {

            List<Boleto> tkts = new List<Boleto>();
            DatabaseDataContext db = new DatabaseDataContext();
            string[] _tks = tickets.Split(',');
            for (int i = 0; i < _tks.Length; i++)
            {
                // Each ID must match a ticket whose StatusID is 7. First throws when none does, so
                // one missing ticket aborts the whole list and the registration in Paid.
                tkts.Add((from t in db.Tickets
                          where t.ID == int.Parse(_tks[i]) && t.StatusID == 7
                          select new Boleto
                          {
                              TicketID = t.ID,
                              PrecioBase = t.Precio,
                              Comision = t.Comision
                          }).First());
            }

            return tkts.ToArray();
        }
    }
}
