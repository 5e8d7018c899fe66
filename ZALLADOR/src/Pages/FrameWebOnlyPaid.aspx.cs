/*
 * Shows a card-payment frame for an amount posted by another page and charges it through a static
 * page method. Page_Load copies the posted culture, currency symbol, invoice id and function id
 * into hidden inputs, and formats AmountPaid as currency for display. Paid takes everything from
 * its arguments, because a page method runs without the page instance or its controls. It
 * validates the input and charges through Comun.SelectPaidCreditCard. On approval it records the
 * gateway response against FacturaID; any other outcome stores a denied record through
 * SaveErrorTransaction and returns the error text.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using ZALLADOR.Servicios.Montaje;
using Clifton.Payment.Gateway;
using Microsoft.WindowsAzure.Storage;
using Newtonsoft.Json;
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

namespace ZALLADOR.Pages
{
    public partial class FrameWebOnlyPaid : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                hdculture.Value = Request.Form["CulturePage"];
                // When CulturePage is missing or empty, the culture falls back to en-US before
                // anything reads it.
                if (string.IsNullOrEmpty(hdculture.Value))
                {
                    hdculture.Value = "en-US";
                }
                // Session culture is saved before the amount is parsed, so a missing or malformed
                // AmountPaid still leaves it set.
                HttpContext.Current.Session["Culture"] = hdculture.Value.ToString();
                hdcurrentsymbol.Value = Request.Form["CurrencySimbol"];
                hdfacturaid.Value = Request.Form["FacturaID"];
                hdfuncionid.Value = Request.Form["FuncionID"];
                string configurationcurrenlen3 = Request.Form["ConfiguracionISO"];

                // The thread culture set here governs decimal.Parse below. Under es-ES, for
                // example, "1.234,5" parses as 1234.5, while en-US rejects that text.
                Thread.CurrentThread.CurrentCulture = new CultureInfo(hdculture.Value);
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
                var amountpaid = Request.Form["AmountPaid"];
                // decimal.Parse throws on a missing or non-numeric AmountPaid. The empty catch
                // then leaves hdamount unset, while the fields assigned above keep their values.
                var parsemonto = decimal.Parse(amountpaid);
                // This value is only for display. The format is "C" plus the resource digit count,
                // in the culture that Comun.TryGetCurrencyCulture returns for ConfiguracionISO
                // rather than the page culture. If that resource held 2, 1234.5 would show as
                // $1,234.50 for a US culture.
                hdamount.Value = parsemonto.ToString("C" + TM.Resources.Resource.CantidadDecimales, CultureInfo.CreateSpecificCulture(ZALLADOR.Model.Comun.TryGetCurrencyCulture(configurationcurrenlen3, "")));
            }
            catch (Exception)
            {


            }
        }

        /// <summary>
        /// Pago con tarjeta (Payeezy) de un monto sobre una factura ya emitida (FacturaID y AmountPaid del frame), que la
        /// página llama como page method (POST FrameWebOnlyPaid.aspx/Paid, JSON): aprobado, registra la transacción y su
        /// pago en la factura; negado, registra el error y devuelve el mensaje de la pasarela.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static PagoJsReturn Paid(string numbercard, string month, string year, string code, string culture, string namecard, string telephone, string zipcode, decimal amountpaid, string facturaid, string detailtid)
        {
            var resultado = new PagoJsReturn();
            // Validation runs before any gateway call, and the first failing check decides the
            // message.
            resultado.ErrorClient = PageValidate(numbercard, month, year, code, culture, namecard, amountpaid);
            // The assignment inside the condition stores IsError and tests it at once. A
            // validation failure therefore returns IsError true with ErrorClient set, and no
            // charge is attempted.
            if (resultado.IsError = resultado.ErrorClient != string.Empty) return resultado;

            // The charge currency is fixed to USD, whatever culture or ConfiguracionISO the page
            // used. The amount is the amountpaid argument exactly as passed in.
            var parameter = new CreditCardParameter { NumberCard = numbercard, Month = month, Year = year, Amount = amountpaid, CardHoldersName = namecard, CardVerification = code, Culture = culture, ISO = "USD" };
            var pago = Comun.SelectPaidCreditCard(parameter, (int)CountryID.Usa);
            var respuesta = pago.ResponseMerchant;
            // Approval needs all three conditions: no local Error flag, bank code "100", and a
            // status equal to "approved" in any letter case. Anything else goes to the denial
            // path.
            if (!pago.Error && respuesta.BankResponseCode == "100" && respuesta.TransactionStatus.ToLower() == "approved")
            {
                // If detailtid is not an integer, int.Parse throws here and nothing is recorded.
                // Monto keeps the requested decimal amount, while Amount keeps the gateway's own
                // text.
                var merchantrespo = new MerchantResponse
                {
                    Amount = respuesta.Amount, Monto = amountpaid, BankMessage = respuesta.BankMessage, BankResponseCode = respuesta.BankResponseCode,
                    CorrelationId = respuesta.CorrelationId, Currency = respuesta.Currency, DetalleRegistroID = int.Parse(detailtid),
                    GatewayMessage = respuesta.GatewayMessage, GatewayResponseCode = respuesta.GatewayResponseCode, MethodType = respuesta.MethodType,
                    TransactionId = respuesta.TransactionId, TransactionStatus = respuesta.TransactionStatus, TransactionTag = respuesta.TransactionTag,
                    TransactionType = respuesta.TransactionType, ValidationStatus = respuesta.ValidationStatus, numero = numbercard,
                    MerchantID = parameter.MerchantID, TarjetaHabiente = namecard.ToUpper(), telefono = telephone.Trim(), ZipCode = zipcode
                };
                // FacturaID is sent beside a one-element JSON array holding the response, which
                // ties the payment to the existing invoice. The ID of the first returned record
                // becomes transaccionid.
                var collectioncampos = new NameValueCollection { { "FacturaID", facturaid } };
                collectioncampos.Set("Transaccion", JsonConvert.SerializeObject(new[] { merchantrespo }));
                resultado.transaccionid = new SgbTransaccion().RegistrarTransaccionMudanza(collectioncampos)[0].ID;
                return resultado;
            }
            resultado.IsError = true;
            // The client gets the text that Comun.GetErroEnumPayeezy builds from the gateway
            // response and the short error, and the same text is stored with the denied record.
            resultado.ErrorClient = Comun.GetErroEnumPayeezy(respuesta, pago.ErrorMerchantShort);
            SaveErrorTransaction(resultado.ErrorClient, amountpaid, culture, detailtid, numbercard, namecard, telephone, zipcode, parameter.MerchantID, parameter.ISO);
            return resultado;
        }

        /// <summary>
        /// Checks run in this order: card number, security code, holder name, then a positive
        /// amount. It returns the first matching resource message, or an empty string when all
        /// pass. Month, year and culture are not checked. For example, an empty number with an
        /// empty code yields only the card-number message.
        /// </summary>
        private static string PageValidate(string numbercard, string month, string year, string code, string culture, string namecard, decimal amount)
        {
            var errormessage = string.Empty;
            if (string.IsNullOrEmpty(numbercard))
            {
                errormessage = TM.Resources.Resource.NumeroTarjetaTitle;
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
        /// Stores a declined attempt with fixed denial codes and "Negada" statuses. Only amount,
        /// currency, detail id, card data and error text vary. The record goes through
        /// RegistrarTransaccion and carries no FacturaID.
        /// </summary>
        private static void SaveErrorTransaction(string messageerror, decimal amount, string culture, string detailtid, string numbercard, string namecard, string telephone, string zipcode, int merchant, string currency)
        {
            var objetoDemonio = new SgbTransaccion();
            var transactionparameters = new List<MerchantResponse>();
            var merchantrespo = new MerchantResponse();
            // The amount is rounded to two places with banker's rounding and formatted in the
            // thread's current culture, then any period becomes a comma. For example, 12.345 gives
            // 12.34, which is "12,34" under en-US.
            merchantrespo.Amount = Math.Round(amount, 2).ToString().Replace(".", ",");
            merchantrespo.BankMessage = "N/A Pago SGB";
            merchantrespo.BankResponseCode = "01";
            merchantrespo.CorrelationId = "0";
            merchantrespo.Currency = currency; //Configuracion Pais
            // If detailtid is not an integer, int.Parse throws here and the denied record is not
            // written.
            merchantrespo.DetalleRegistroID = int.Parse(detailtid);
            merchantrespo.ErrorMessages = messageerror;
            merchantrespo.GatewayMessage = "Error Merchant";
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
            merchantrespo.telefono = telephone.Trim();
            merchantrespo.TarjetaHabiente = namecard.ToUpper();
            merchantrespo.ZipCode = zipcode;
            transactionparameters.Add(merchantrespo);
            var collectioncampos = new NameValueCollection();
            collectioncampos.Set("Transaccion", JsonConvert.SerializeObject(transactionparameters.ToArray()));
            var resultadoPago = objetoDemonio.RegistrarTransaccion(collectioncampos);
        }
    }
}
