using ZALLADOR.Model;
using ZALLADOR.Objetos;
using ZALLADOR.Servicios.Montaje;
using Clifton.Payment.Gateway;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Table.DataServices;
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
using EventDesignTicket.Notifications;

namespace ZALLADOR.Pages
{
    public partial class FrameWebOnlyPaid : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                hdculture.Value = Request.Form["CulturePage"];
                if (string.IsNullOrEmpty(hdculture.Value))
                {
                    hdculture.Value = "en-US";
                }
                HttpContext.Current.Session["Culture"] = hdculture.Value.ToString();
                hdcurrentsymbol.Value = Request.Form["CurrencySimbol"];
                hdfacturaid.Value = Request.Form["FacturaID"];
                hdfuncionid.Value = Request.Form["FuncionID"];
                string configurationcurrenlen3 = Request.Form["ConfiguracionISO"];

                Thread.CurrentThread.CurrentCulture = new CultureInfo(hdculture.Value);
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
                var amountpaid = Request.Form["AmountPaid"];
                var parsemonto = decimal.Parse(amountpaid);
                hdamount.Value = parsemonto.ToString("C" + TM.Resources.Resource.CantidadDecimales, CultureInfo.CreateSpecificCulture(ZALLADOR.Model.Comun.TryGetCurrencyCulture(configurationcurrenlen3, "")));
            }
            catch (Exception)
            {


            }
        }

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
                errormessage = TM.Resources.Resource.Porfavorintroduzcaelnombredeltarjetahabiente;
                return errormessage;
            }
            return errormessage;
        }
        private static void SaveErrorTransaction(string messageerror, decimal amount, string culture, string detailtid, string numbercard, string namecard, string telephone, string zipcode, int merchant, string currency)
        {
            var objetoDemonio = new SgbTransaccion();
            var transactionparameters = new List<MerchantResponse>();
            var merchantrespo = new MerchantResponse();
            merchantrespo.Amount = Math.Round(amount, 2).ToString().Replace(".", ",");
            merchantrespo.BankMessage = "N/A Pago SGB";
            merchantrespo.BankResponseCode = "01";
            merchantrespo.CorrelationId = "0";
            merchantrespo.Currency = currency; //Configuracion Pais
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
