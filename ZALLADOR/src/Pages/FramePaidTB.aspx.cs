/*
 * Runs a two-step Webpay card payment inside one page, and the action query value picks the step.
 * With no action, or any value other than result or end, it reads a record ID from the posted form
 * and prices that record. It then opens a Webpay transaction whose return and final URLs point
 * back to this page, and passes the payment URL and token to the page through the hidden fields.
 * When Webpay posts back to ?action=result, SaveTransactions records an accepted payment through
 * the HTTP API, then asks for the purchase confirmation and redirects. Every outcome, including
 * any exception message, ends up in the txtmessage field.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Configuration;
using Webpay.Transbank.Library;
using Webpay.Transbank.Library.Wsdl.Normal;
using wsTransactionDetailOutput = Webpay.Transbank.Library.Wsdl.Normal.wsTransactionDetailOutput;
namespace ZALLADOR.Pages
{
    public partial class FramePaidTB : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                string proxyhost = string.Empty;
                string action = Request.Form["action"];
                // A missing or empty action becomes init, which matches no case, so the default
                // branch runs and starts a payment.
                string getaction = !String.IsNullOrEmpty(HttpContext.Current.Request.QueryString["action"]) ? HttpContext.Current.Request.QueryString["action"] : "init";
                string message = string.Empty;
                // Host and URL come from server variables, so the callback URLs built below point
                // back at this same page on whichever host served the request.
                string host = HttpContext.Current.Request.ServerVariables["HTTP_HOST"].ToString();
                string urlpath = HttpContext.Current.Request.ServerVariables["URL"].ToString();
                // Physical path of the current folder; string.Format puts it in place of any {0}
                // placeholder in the settings below.
                string getpath = HttpContext.Current.Server.MapPath(".");

                Webpay.Transbank.Library.Configuration getwpf = new Webpay.Transbank.Library.Configuration();
                // merchantlive must be present and parse as a boolean, or an exception goes to the
                // catch below. False selects the test settings and true selects the live ones.
                if (!bool.Parse(System.Configuration.ConfigurationManager.AppSettings["merchantlive"].ToString()))
                {
                    getwpf.Environment = System.Configuration.ConfigurationManager.AppSettings["environment"];
                    getwpf.CommerceCode = System.Configuration.ConfigurationManager.AppSettings["commerce_code"];
                    getwpf.PublicCert = string.Format(System.Configuration.ConfigurationManager.AppSettings["public_cert"], getpath);
                    getwpf.WebpayCert = string.Format(System.Configuration.ConfigurationManager.AppSettings["webpay_cert"], getpath);
                    getwpf.Password = System.Configuration.ConfigurationManager.AppSettings["password"];
                    proxyhost = System.Configuration.ConfigurationManager.AppSettings["proxytransbanktest"];
                }
                else
                {
                    // In the live branch every setting, not just the certificate paths, passes
                    // through string.Format with the folder path, so braces in these values are
                    // read as placeholders.
                    getwpf.Environment = string.Format(System.Configuration.ConfigurationManager.AppSettings["environmentLive"], getpath);
                    getwpf.CommerceCode = string.Format(System.Configuration.ConfigurationManager.AppSettings["commerce_codeLive"], getpath);
                    getwpf.PublicCert = string.Format(System.Configuration.ConfigurationManager.AppSettings["public_certLive"], getpath);
                    getwpf.WebpayCert = string.Format(System.Configuration.ConfigurationManager.AppSettings["webpay_certLive"], getpath);
                    getwpf.Password = string.Format(System.Configuration.ConfigurationManager.AppSettings["passwordLive"], getpath);
                    proxyhost = System.Configuration.ConfigurationManager.AppSettings["proxytransbankproduccion"];
                }

                Webpay.Transbank.Library.Webpay getwp = new Webpay.Transbank.Library.Webpay(getwpf);

                // Webpay posts the token back to urlreturn and later sends the buyer to urlfinal;
                // both are this page with a different action.
                string urlbase = "http://" + host + urlpath;
                string urlreturn = urlbase + "?action=result";
                string urlfinal = urlbase + "?action=end";

                switch (getaction)
                {
                    // Runs for init and for any unrecognised action. The posted DetalleTID is the
                    // record ID, and it becomes the Webpay buy order.
                    default:
                        string buyordervalue = Request.Form["DetalleTID"];
                        string sessionidvalue = Request.Form["DetalleTID"];
                        Random rnd = new Random();
 
                        // Single throws when no row, or more than one row, has this ID, and
                        // int.Parse throws on a missing or non-numeric DetalleTID; in either case
                        // the catch shows the error instead of starting a payment.
                        decimal amount = DemonioHandler.GetInstance().ObtenerMontoTransaccion(new DatabaseDataContext().DetalleRegistros.Single(c => c.ID == int.Parse(buyordervalue)));
                        string buyorder = buyordervalue;
                        // The session ID is a random number from 0 to 999, sent as text.
                        string sessionId = rnd.Next(0, 1000).ToString();


                        wsInitTransactionOutput initTransaction;
                        initTransaction = getwp.getNormalTransaction().initTransaction(amount, buyorder, sessionId, urlreturn, urlfinal);

                        // An empty or null token means Webpay opened no session, yet the URL and
                        // token are still copied into the hidden fields below.
                        if (initTransaction.token != null && initTransaction.token != "")
                        {
                            message = "Sesion iniciada con exito en Webpay";
                        }
                        else
                        {
                            message = "webpay no disponible";
                        }

                        // The hidden fields carry the Webpay payment URL and token out to the
                        // client.
                        hdurl.Value = initTransaction.url;
                        hdtoken.Value = initTransaction.token;
                        break;
                    case "result":
                        // token_ws is the token Webpay posts to the return URL, and it identifies
                        // the transaction whose result is fetched.
                        string tokenwp = Request.Form["token_ws"];
                        transactionResultOutput response = getwp.getNormalTransaction().getTransactionResult(tokenwp);

                        // Only the first detail entry is checked. Response code 0 means accepted,
                        // and any other code is shown in the message.
                        if (response.detailOutput[0].responseCode == 0)
                        {
                            message = "Pago ACEPTADO por webpay (se deben guardar datos para mostrar voucher)";
                            SaveTransactions(response.detailOutput[0]);
                        }
                        else
                        {
                            message = "Pago RECHAZADO por webpay [Codigo]=> " + response.detailOutput[0].responseCode.ToString();
                        }

                        break;
                    case "end":
                        // Reached through the final URL given to Webpay; nothing is read or stored
                        // here.
                        message = "Transaccion finalizada";
                        break;
                }

                txtmessage.Value = message;
            }
            catch (Exception ex)
            {
                // Any failure, including one rethrown from SaveTransactions, is reduced to its
                // message text in the visible field.
                txtmessage.Value = ex.Message;
            }

        }

        /// <summary>
        /// Records an accepted Webpay payment through the HTTP API in three calls: register the
        /// transaction, look up its ID, then request the purchase confirmation and redirect.
        /// Failures before the last step reach the catch in Page_Load, and failures in the last
        /// step are ignored.
        /// </summary>
        private void SaveTransactions(wsTransactionDetailOutput detail)
        {
            try
            {
                int respuesta = 0;
                if (respuesta == 0)
                {
                    Dictionary<string, string> parametros = new Dictionary<string, string>();
                    ApiClient api = new ApiClient();
                    api.ApiUrl = System.Configuration.ConfigurationManager.AppSettings["ApiTM"];
                    parametros.Clear();
                    MerchantResponse objmerchant = new MerchantResponse();
                    List<MerchantResponse> merchantlist = new List<MerchantResponse>();

                    // Amount is sent as text scaled by 100 next to the unscaled Monto; a payment
                    // of 15000 gives Amount "1500000" and Monto 15000.
                    objmerchant.Amount = (detail.amount * 100).ToString();
                    objmerchant.Monto = detail.amount;
                    // These bank, gateway and status fields are fixed values for an approved
                    // purchase and are not copied from the Webpay detail.
                    objmerchant.BankMessage = "Approved";
                    objmerchant.BankResponseCode = "100";
                    objmerchant.CorrelationId = "0";
                    objmerchant.Currency = "CLP";
                    // buyOrder is the DetalleTID sent when the payment was opened, so it parses
                    // back to the same record ID.
                    objmerchant.DetalleRegistroID = int.Parse(detail.buyOrder);
                    objmerchant.GatewayMessage = "Transaction Normal";
                    objmerchant.MethodType = "card";
                    objmerchant.ParsedBankResponseCode = "Approved";
                    objmerchant.ParsedGatewayResponseCode = "TransactionNormal";
                    objmerchant.ParsedMethodType = "Card";
                    objmerchant.ParsedTransactionStatus = "approved";
                    objmerchant.ParsedTransactionType = "Purchase";
                    objmerchant.TransactionId = "0";
                    objmerchant.TransactionStatus = "approved";
                    objmerchant.TransactionTag = "0";
                    objmerchant.TransactionType = "purchase";
                    objmerchant.ValidationStatus = "success";
                    objmerchant.MerchantID = 3;
                    objmerchant.TarjetaHabiente = "TRANSBANK";
                    objmerchant.telefono = string.Empty;
                    objmerchant.ZipCode = string.Empty;
                    objmerchant.numero = "0".PadRight(16, '0');
                    // The authorization code must be numeric; otherwise int.Parse throws before
                    // anything is sent to the API.
                    objmerchant.IdTrxServipag = int.Parse(detail.authorizationCode);
                    merchantlist.Add(objmerchant);

                    parametros.Clear();
                    // The API takes the record as a JSON array under the Transaccion key, and the
                    // first element of the returned array replaces the local object.
                    parametros.Add("Transaccion", api.ConvertToJson(merchantlist.ToArray()));
                    objmerchant = api.Post<MerchantResponse[]>("Montaje/Transaccion/RegistrarTransaccion", parametros).First();

                    parametros.Clear();
                    // The verification call takes the record ID and a fixed user ID of 0, and
                    // returns the number used as the order ID from here on.
                    parametros.Add("detalleregistroid", objmerchant.DetalleRegistroID.ToString());
                    parametros.Add("usuarioid", "0");
                    objmerchant.ID = api.Get<int>("Montaje/Transaccion/VerificarTransaccion", parametros);

                    // Resending the confirmation and redirecting form one step; an exception in
                    // either is swallowed, so the registration above stays in place and Page_Load
                    // never sees the error.
                    try
                    {
                        parametros.Clear();
                        parametros.Add("Orden", objmerchant.ID.ToString());
                        var data = api.Get<bool>("Montaje/Venta/ReenviarConfirmacionCompra", parametros);
                        // Send runs only after the confirmation call returns.
                        Send(objmerchant.ID);
                    }
                    catch (Exception ex)
                    {
                    }
                }

            }
            catch (Exception ex)
            {
                // throw; rethrows with the original stack trace to Page_Load, whose catch shows
                // the message.
                throw;
            }
        }

        /// <summary>
        /// Sends the buyer on to the purchase confirmation page for this order ID with a permanent
        /// (301) redirect.
        /// </summary>
        private void Send(int transaccionID)
        {
            string urlredi;
            urlredi = "https://www.ticketsite.example/Confirmacion/Compra/0/1/0/" + transaccionID.ToString();
            // Sin terminar la respuesta: el ThreadAbortException de Response.End, atrapado por los catch de
            // Page_Load, deja bajo Mono el hilo en un estado que rompe otra petición posterior en ese hilo.
            Response.RedirectPermanent(urlredi, false);
        }

    }
}
