/*
 * Shows a card-payment frame for a pending ticket purchase and charges it through a static page
 * method. Page_Load copies posted culture, currency, consumer, DetalleTID, EsTaquilla,
 * subscription, billing address and skin into hidden inputs, stores user id and culture in
 * session, and displays the amount derived from the detail record. Paid uses only its arguments:
 * it reloads the DetalleRegistro, recomputes the amount, validates, protects the tickets, then
 * charges. Approval registers the sale with SetObjetTransaction and GetTickets output; denial
 * stores an error record and releases the tickets.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using TM.Resources;
using Microsoft.WindowsAzure.Storage;
using Clifton.Payment.Gateway;
using ZALLADOR.Model;
using Newtonsoft.Json;
using ZALLADOR.Servicios.Montaje;
using ZALLADOR.Objetos;

namespace ZALLADOR.Pages
{
    public partial class FrameWebPaid : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                hdculture.Value = Request.Form["CulturePage"];
                if (string.IsNullOrEmpty(hdculture.Value)) hdculture.Value = "en-US";
                hdcurrentsymbol.Value = Request.Form["CurrencySimbol"];
                hdconsumidor.Value = Request.Form["ConsumidorID"];
                hddetail.Value = Request.Form["DetalleTID"];
                hdTaquilla.Value = Request.Form["EsTaquilla"];
                hdsuscription.Value = Request.Form["Suscripcion"];
                string configurationcurrenlen3 = Request.Form["ConfiguracionISO"];
                // direccion de facturacion
                try
                {
                    // BillingAdress defaults to "0" when absent or empty, and the catch sets the
                    // same value if reading the form fails.
                    hdbillingadress.Value = string.IsNullOrEmpty(Request.Form["BillingAdress"]) ? "0" : Request.Form["BillingAdress"];
                }
                catch (Exception)
                {
                    hdbillingadress.Value = "0";
                }
                // Without a DetalleTID the frame falls back to a fixed setup: en-US, "$", USD
                // formatting, no consumer or detail, and billing flag "1". This runs after the
                // posted values were copied, so it overrides them.
                if (string.IsNullOrEmpty(Request.Form["DetalleTID"]))
                {
                    hdculture.Value = "en-US";
                    hdcurrentsymbol.Value = "$";
                    hdconsumidor.Value = "";
                    hddetail.Value = "";
                    configurationcurrenlen3 = "USD";
                    hdbillingadress.Value = "1";
                }
                // UsuarioID is stored as "0" only when it is not posted at all; an empty posted
                // value is stored as it is.
                HttpContext.Current.Session["UsuarioID"] = Request.Form["UsuarioID"] != null ? Request.Form["UsuarioID"].ToString() : "0";
                // Culture is applied only after the DetalleTID fallback, so thread and session
                // both follow the final value.
                Thread.CurrentThread.CurrentCulture = new CultureInfo(hdculture.Value);
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
                HttpContext.Current.Session["Culture"] = hdculture.Value;
                // totalpaid stays 0 when there is no detail id, so the frame then shows a zero
                // amount.
                var totalpaid = 0m;
                if (!string.IsNullOrEmpty(hddetail.Value))
                {
                    var datacontext = new DatabaseDataContext();
                    // int.Parse throws on a non-numeric DetalleTID. The outer catch then skips the
                    // amount and leaves hdamount unset.
                    var detailtransactionid = int.Parse(hddetail.Value);
                    // An empty Suscripcion takes the regular path, where
                    // DemonioHandler.ObtenerMontoTransaccion computes the amount from the detail
                    // row. Any other value reads the stored Monto from the subscription table
                    // instead.
                    if (string.IsNullOrEmpty(hdsuscription.Value))
                    {
                        var Details = datacontext.DetalleRegistros.Where(c => c.ID == detailtransactionid).SingleOrDefault();
                        DemonioHandler wapi = DemonioHandler.GetInstance();
                        totalpaid = wapi.ObtenerMontoTransaccion(Details);
                    }
                    else
                        totalpaid = datacontext.DetalleRegistroSuscripcions.Where(c => c.ID == detailtransactionid).Select(c => c.Monto).SingleOrDefault();
                }
                // Formatting uses the currency culture for ConfiguracionISO (or USD after the
                // fallback), not the page culture.
                hdamount.Value = totalpaid.ToString("C" + TM.Resources.Resource.CantidadDecimales, CultureInfo.CreateSpecificCulture(ZALLADOR.Model.Comun.TryGetCurrencyCulture(configurationcurrenlen3, "")));
            }
            catch (Exception) { }
            // This is a separate try, so a failure above does not skip the skin and a bad SkinID
            // cannot affect the values above. Parsing and reprinting normalise the id, so " 07"
            // becomes "7", and non-numeric text leaves hdskin unchanged.
            try
            {
                if (Request.Form["SkinID"] != null && Request.Form["SkinID"] != string.Empty)
                {
                    hdskin.Value = int.Parse(Request.Form["SkinID"]).ToString();
                }
            }
            catch { }

        }

        /// <summary>
        /// Pago con tarjeta (Payeezy) de la orden del frame, que la página llama como page method (POST
        /// FrameWebPaid.aspx/Paid, JSON). Protege los boletos del DetalleRegistro y cobra: aprobado, registra la
        /// transacción con su factura y los boletos vendidos; negado, registra el error, libera los boletos y
        /// devuelve el mensaje de la pasarela.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static PagoJsReturn Paid(string numbercard, string month, string year, string captcha, bool terms, string code, string culture, string namecard, string telephone, string zipcode, string detailtid, string consumidor)
        {
            var resultado = new PagoJsReturn();
            // Single throws if no detail row matches. The amount is recomputed from the detail on
            // the server, since no amount argument exists here.
            var detail = new DatabaseDataContext().DetalleRegistros.Single(c => c.ID == int.Parse(detailtid));
            var amount = DemonioHandler.GetInstance().ObtenerMontoTransaccion(detail);
            resultado.ErrorClient = PageValidate(numbercard, month, year, captcha, terms, code, culture, namecard, amount);
            // Tickets are protected only when validation passed, through the short-circuit &&. A
            // failed protection becomes ErrorRealizarReservacion, and the method returns before
            // charging with nothing to release.
            if (resultado.ErrorClient == string.Empty && !new SgbReservacion().ProtegerReservacionPorDetalleRegistro(detail.ID))
                resultado.ErrorClient = TM.Resources.Resource.ErrorRealizarReservacion;
            // The assignment inside the condition sets IsError, and the method returns early on
            // any validation or protection error.
            if (resultado.IsError = resultado.ErrorClient != string.Empty) return resultado;

            // DetalleregistroID, Telefono and ZipCode travel with the charge so that
            // SetObjetTransaction can copy them into the record. The currency is fixed to USD.
            var parameter = new CreditCardParameter { NumberCard = numbercard, Month = month, Year = year, Amount = amount, CardHoldersName = namecard, CardVerification = code, Culture = culture, Telefono = telephone, ZipCode = zipcode, DetalleregistroID = detail.ID, ISO = "USD" };
            var pago = Comun.SelectPaidCreditCard(parameter, (int)CountryID.Usa);
            var respuesta = pago.ResponseMerchant;
            // Approval needs no Error flag, bank code "100", and status "approved" in any letter
            // case.
            if (!pago.Error && respuesta.BankResponseCode == "100" && respuesta.TransactionStatus.ToLower() == "approved")
            {
                // false marks a regular purchase, so the detail id goes into DetalleRegistroID.
                // Monto is then set to the server-computed amount, beside the gateway's Amount
                // text.
                var merchant = SetObjetTransaction(respuesta, parameter, false);
                merchant.Monto = amount;
                // consumidor must parse as an integer and detail.FuncionID must have a value,
                // otherwise int.Parse or .Value throws here. tipoPagoID is fixed at 1, and the
                // object is serialized as a single JSON value rather than an array.
                var transaccion = new RegistrarTransaccion
                {
                    consumidor = new Objetos.Consumidor { ID = int.Parse(consumidor) },
                    canalID = detail.CanalID,
                    tipoPagoID = 1,
                    Merchant = new[] { merchant },
                    FacturaFuncion = new[] { new Objetos.FacturaFuncion { FuncionID = detail.FuncionID.Value, boleto = GetTickets(detail.Tickets) } }
                };
                var collectioncampos = new NameValueCollection();
                collectioncampos.Set("Transaccion", JsonConvert.SerializeObject(transaccion));
                // IsError mirrors registro.Error even though the charge itself was approved, and
                // transaccionid is registro.ID.
                var registro = new SgbTransaccion().RegistrarTransaccionFactura(collectioncampos);
                resultado.transaccionid = registro.ID;
                resultado.IsError = registro.Error;
                return resultado;
            }
            resultado.IsError = true;
            resultado.ErrorClient = Comun.GetErroEnumPayeezy(respuesta, pago.ErrorMerchantShort);
            // suscripcion is false, and pago.MensajeError is passed in to be stored as the gateway
            // message alongside the client-facing text.
            SaveErrorTransaction(resultado.ErrorClient, amount, culture, detailtid, numbercard, namecard, telephone, zipcode, parameter.MerchantID, parameter.ISO, false, pago.MensajeError);
            // Releases the tickets protected above, using the same comma-separated Tickets string.
            // The approved path does not release them.
            new SgbReservacion().DesprotegerReservacion(new NameValueCollection { { "boletos", detail.Tickets } });
            return resultado;
        }

        /// <summary>
        /// Checks run in first-failure order: number, captcha, terms, code, holder name, then a
        /// positive amount. For example, a detail whose computed amount is 0 passes every earlier
        /// check and returns MontoMayorACero.
        /// </summary>
        private static string PageValidate(string numbercard, string month, string year, string captcha, bool terms, string code, string culture, string namecard, decimal amount)
        {
            var errormessage = string.Empty;
            if (string.IsNullOrEmpty(numbercard))
            {
                errormessage = TM.Resources.Resource.NumeroTarjetaTitle;
                return errormessage;
            }
            else if (string.IsNullOrEmpty(captcha))
            {
                errormessage = TM.Resources.Resource.ErrorVerificarCapcha;
                return errormessage;
            }
            else if (!terms)
            {
                errormessage = TM.Resources.Resource.DebeAceptarTerminos;
                return errormessage;
            }
            else if (string.IsNullOrEmpty(code))
            {
                errormessage = TM.Resources.Resource.CodigoSeguridadTitle;
                return errormessage;
            }
            else if (string.IsNullOrEmpty(namecard))
            {
                errormessage = TM.Resources.Resource.Porfavorintroduzcaelnombredeltarjetahabiente;
                return errormessage;
            }
            else if (amount <= 0)
            {
                errormessage = TM.Resources.Resource.MontoMayorACero;
                return errormessage;
            }
            return errormessage;
        }

        /// <summary>
        /// Maps a gateway response plus the charge parameters into a MerchantResponse. A null bank
        /// message, code, gateway message or tag becomes "N/A", "01", "Error" or "0", and an empty
        /// transaction id becomes "PurchaseError". Only the first gateway error description is
        /// kept. CardHoldersName, Telefono and ZipCode must be non-null, because ToUpper and Trim
        /// run on them.
        /// </summary>
        private static ZALLADOR.Objetos.MerchantResponse SetObjetTransaction(Clifton.Payment.Gateway.PayeezyGateway.Response responsepaid, CreditCardParameter parameters, bool suscripcion)
        {
            var responspaid = parameters;
            var respay = responsepaid;
            var resultado = new ZALLADOR.Objetos.MerchantResponse
            {
                Amount = respay.Amount,
                BankMessage = respay.BankMessage != null ? respay.BankMessage : "N/A",
                BankResponseCode = respay.BankResponseCode != null ? respay.BankResponseCode : "01",
                CorrelationId = respay.CorrelationId,
                Currency = respay.Currency
            };
            // The flag picks which id field receives DetalleregistroID; the other field keeps its
            // default.
            if (suscripcion)
                resultado.DetalleRegistroSuscripcionID = responspaid.DetalleregistroID;
            else
                resultado.DetalleRegistroID = responspaid.DetalleregistroID;
            if (respay.ErrorMessages != null && respay.ErrorMessages.Count > 0)
                resultado.ErrorMessages = respay.ErrorMessages[0].Description;
            resultado.GatewayMessage = respay.GatewayMessage != null ? respay.GatewayMessage : "Error";
            resultado.GatewayResponseCode = respay.GatewayResponseCode != null ? respay.GatewayResponseCode : "01";
            resultado.MethodType = respay.MethodType;
            resultado.ParsedBankResponseCode = respay.ParsedBankResponseCode.ToString();
            resultado.ParsedGatewayResponseCode = respay.ParsedGatewayResponseCode.ToString();
            resultado.ParsedMethodType = respay.ParsedMethodType.ToString();
            resultado.ParsedTransactionStatus = respay.ParsedTransactionStatus.ToString();
            resultado.ParsedTransactionType = respay.ParsedTransactionType.ToString();
            resultado.TransactionId = respay.TransactionId;
            if (string.IsNullOrEmpty(resultado.TransactionId))
            {
                resultado.TransactionId = "PurchaseError";
            }
            resultado.TransactionStatus = respay.TransactionStatus;
            resultado.TransactionTag = respay.TransactionTag != null ? respay.TransactionTag : "0";
            resultado.TransactionType = respay.TransactionType;
            resultado.ValidationStatus = respay.ValidationStatus;
            resultado.numero = responspaid.NumberCard;
            resultado.MerchantID = responspaid.MerchantID;
            resultado.TarjetaHabiente = responspaid.CardHoldersName.ToUpper();
            resultado.telefono = responspaid.Telefono.Trim();
            resultado.ZipCode = responspaid.ZipCode.Trim();

            return resultado;
        }

        /// <summary>
        /// Builds one denied record with fixed codes and "Negada" statuses. Unlike the mapping from
        /// a real response, it also stores Monto, and the gateway message field holds
        /// errornocontrolado.
        /// </summary>
        private static void SaveErrorTransaction(string messageerror, decimal amount, string culture, string detailtid, string numbercard, string namecard, string telephone, string zipcode, int merchant, string currency, bool suscripcion, string errornocontrolado)
        {
            var objetoDemonio = new SgbTransaccion();
            var transactionparameters = new List<MerchantResponse>();
            var merchantrespo = new MerchantResponse();
            // Uses two-place banker's rounding and current-culture text, then replaces periods
            // with commas. For example, 7.125 becomes 7.12, which is "7,12" under en-US.
            merchantrespo.Amount = Math.Round(amount, 2).ToString().Replace(".", ",");
            merchantrespo.Monto = Math.Round(amount, 2);
            merchantrespo.BankMessage = "N/A";
            merchantrespo.BankResponseCode = "01";
            merchantrespo.CorrelationId = "0";
            merchantrespo.Currency = currency; //Configuracion Pais
            // The flag selects DetalleRegistroSuscripcionID or DetalleRegistroID. If detailtid is
            // not an integer, int.Parse throws and nothing is written.
            if (suscripcion)
            {
                merchantrespo.DetalleRegistroSuscripcionID = int.Parse(detailtid);
            }
            else
                merchantrespo.DetalleRegistroID = int.Parse(detailtid);
            merchantrespo.ErrorMessages = messageerror;
            merchantrespo.GatewayMessage = errornocontrolado;
            merchantrespo.GatewayResponseCode = "01";
            merchantrespo.MethodType = "CreditCard";
            merchantrespo.ParsedBankResponseCode = "Negada";
            merchantrespo.ParsedGatewayResponseCode = "Negada";
            merchantrespo.ParsedMethodType = "CreditCard";
            merchantrespo.ParsedTransactionStatus = "Negada";
            merchantrespo.ParsedTransactionType = "Negada";
            merchantrespo.TransactionId = "Purchase";
            merchantrespo.TransactionStatus = "Negada";
            merchantrespo.TransactionTag = "0";
            merchantrespo.TransactionType = "purchase";
            merchantrespo.ValidationStatus = "failed";
            merchantrespo.numero = numbercard;
            merchantrespo.MerchantID = merchant;
            // telephone and namecard must be non-null, because Trim and ToUpper run on them.
            // zipcode is stored untrimmed here, unlike in SetObjetTransaction.
            merchantrespo.telefono = telephone.Trim();
            merchantrespo.TarjetaHabiente = namecard.ToUpper();
            merchantrespo.ZipCode = zipcode;
            transactionparameters.Add(merchantrespo);
            var collectioncampos = new NameValueCollection();
            // The record is sent as a one-element JSON array under the Transaccion key.
            collectioncampos.Set("Transaccion", JsonConvert.SerializeObject(transactionparameters.ToArray()));
            var resultadoPago = objetoDemonio.RegistrarTransaccion(collectioncampos);
        }

        /// <summary>
        /// Turns the comma-separated ticket ids into Boleto entries, with one query per id, keeping
        /// their order. For example, "15,16" yields two entries, each with the ticket's Precio as
        /// PrecioBase and its Comision. First throws when an id has no ticket in Activo status, so
        /// every listed ticket must still be active.
        /// </summary>
        private static ZALLADOR.Objetos.Boleto[] GetTickets(string tickets)
        {
            var boletos = new List<ZALLADOR.Objetos.Boleto>();
            var DBContext = new DatabaseDataContext();
            string[] tids = tickets.Split(',');
            for (int i = 0; i < tids.Length; i++)
            {
                boletos.Add(DBContext.Tickets.Where(t => t.ID == int.Parse(tids[i]) && t.StatusID == (int)APITM.Model.Enums.TicketStatus.Activo).Select(t => new ZALLADOR.Objetos.Boleto() { TicketID = t.ID, PrecioBase = t.Precio, Comision = t.Comision }).First());
            }
            return boletos.ToArray();
        }
    }
}
