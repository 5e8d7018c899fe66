/*
 * Serves a card payment frame for one DetalleRegistro. Page_Load copies posted form values into
 * hidden inputs, falling back to fixed es-CL/CLP test values when no DetalleTID is posted. It then
 * sets the thread culture, formats the amount due and builds a device session value. The static
 * web methods handle consumer lookup by email, amount refresh and the charge itself. Paid,
 * SetObjetTransaction, SaveErrorTransaction, DuplicateDR and GetTickets share no state; each opens
 * its own DatabaseDataContext.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using ZALLADOR.Model;
using TM.Resources;

namespace ZALLADOR.Pages
{
    public class FrameWebPaidPayUSkin : Page
    {
        /// <summary>
        /// These hidden inputs carry request values to the client. hdculture and hdIso also drive
        /// the server-side formatting of hdamount.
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
        protected HtmlInputHidden hdIso;
        protected HtmlInputHidden hdShowTerms;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Any exception in this block is caught and ignored, so the fields after the failing
            // step keep their markup defaults; the skin block below still runs.
            try
            {
                hdculture.Value = Request.Form["CulturePage"];
                if (string.IsNullOrEmpty(hdculture.Value))
                    hdculture.Value = "es-CL";
                hdcurrentsymbol.Value = Request.Form["CurrencySimbol"];
                hdconsumidor.Value = Request.Form["ConsumidorID"];
                hddetail.Value = Request.Form["DetalleTID"];
                hdtipopago.Value = Request.Form["TipoPago"];
                hdEventName.Value = Request.Form["Evento"];
                var iso = Request.Form["ConfiguracionISO"];
                // Terms are shown by default: a missing, empty or exactly "true" value gives
                // "true", and anything else, including "True", gives "false", because Equals here
                // is case-sensitive.
                hdShowTerms.Value = string.IsNullOrEmpty(Request.Form["ShowCheckTerms"]) || Request.Form["ShowCheckTerms"].Equals("true") ? "true" : "false";

                // Without a DetalleTID, the posted values are replaced by fixed defaults, and the
                // amount below stays 0 because hddetail is then empty.
                if (string.IsNullOrEmpty(Request.Form["DetalleTID"]))
                {
                    hdculture.Value = "es-CL";
                    hdcurrentsymbol.Value = "$";
                    hdconsumidor.Value = "";
                    hddetail.Value = "";
                    iso = "CLP";
                    hdtipopago.Value = "1";
                    hdEventName.Value = "EVENTO PRUEBA";
                }
                hdIso.Value = iso;
                // An unknown culture name makes CultureInfo throw here, which ends the block. The
                // chosen culture is also kept in the session under "Culture".
                Thread.CurrentThread.CurrentCulture = new CultureInfo(hdculture.Value);
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
                HttpContext.Current.Session["Culture"] = hdculture.Value;

                decimal montoTransaccion = 0M;
                if (!string.IsNullOrEmpty(hddetail.Value))
                {
                    DatabaseDataContext dts = new DatabaseDataContext();
                    DetalleRegistro dr = dts.DetalleRegistros.Where(c => c.ID == int.Parse(hddetail.Value)).SingleOrDefault();
                    var demonio = DemonioHandler.GetInstance();
                    // The amount comes from the record through DemonioHandler, the same source
                    // UpdateMonto and Paid use, so all three agree.
                    montoTransaccion = demonio.ObtenerMontoTransaccion(dr);
                }
                // The format string is "C" plus Resource.CantidadDecimales, applied in the culture
                // that Comun.TryGetCurrencyCulture returns for the ISO code. For example, "C0"
                // turns 1500.75 into 1501 with that culture's currency symbol.
                hdamount.Value = montoTransaccion.ToString("C" + Resource.CantidadDecimales, CultureInfo.CreateSpecificCulture(Comun.TryGetCurrencyCulture(iso, "")));

                // The input to Encriptar.Md5 is the session ID followed by the time-of-day text,
                // such as "14:03:27.1234567", so it differs on every load even within one session.
                string sessionId = HttpContext.Current.Session.SessionID;
                TimeSpan ts = DateTime.Now.TimeOfDay;
                string sessionMilisegundos = ts.ToString();
                string md5 = Model.Common.Encriptar.Md5(sessionId + sessionMilisegundos);
                hdsessiondevice.Value = md5;
            }
            catch (Exception)
            {
            }

            try
            {
                // SkinID and SkinNuevo are parsed to int and written back, so only numeric text
                // reaches the fields. A non-numeric SkinID throws, and because the exception is
                // caught, SkinNuevo is skipped too.
                if (Request.Form["SkinID"] != null && Request.Form["SkinID"] != string.Empty)
                {
                    hdskin.Value = int.Parse(Request.Form["SkinID"]).ToString();
                }

                if (Request.Form["SkinNuevo"] != null && Request.Form["SkinNuevo"] != string.Empty)
                {
                    hdSkinNuevo.Value = int.Parse(Request.Form["SkinNuevo"]).ToString();
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Returns the ID of the first consumer whose Email equals the argument exactly, or 0 when
        /// none matches, since FirstOrDefault over an int yields 0.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static int FindConsumidor(string email)
        {
            DatabaseDataContext dts = new DatabaseDataContext();
            int id;
            try
            {
                id = dts.Consumidors.Where(c => c.Email == email).Select(c => c.ID).FirstOrDefault();
            }
            catch (Exception)
            {
                throw;
            }
            return id;
        }

        /// <summary>
        /// Recomputes the formatted amount the same way Page_Load does, so the client can refresh
        /// it. The culture argument is applied to the thread first and must be a valid culture
        /// name. An empty drID gives 0 in the currency's format.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string UpdateMonto(string drID, string culture, string iso)
        {

            string montostring;
            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
                System.Threading.Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

                decimal montoTransaccion = 0M;
                if (!string.IsNullOrEmpty(drID))
                {
                    DatabaseDataContext dts = new DatabaseDataContext();
                    DetalleRegistro dr = dts.DetalleRegistros.Where(c => c.ID == int.Parse(drID)).SingleOrDefault();
                    var demonio = DemonioHandler.GetInstance();
                    montoTransaccion = demonio.ObtenerMontoTransaccion(dr);
                }

                montostring = montoTransaccion.ToString("C" + Resource.CantidadDecimales, CultureInfo.CreateSpecificCulture(Comun.TryGetCurrencyCulture(iso, "")));
            }
            catch (Exception)
            {
                throw;
            }
            return montostring;
        }

        /// <summary>
        /// Pago con tarjeta de crédito o débito (PayU, Chile) de la orden del frame, que la página llama como page method
        /// (POST FrameWebPaidPayUSkin.aspx/Paid, JSON). Protege los boletos del DetalleRegistro y cobra: aprobado, registra la
        /// transacción con su factura y los boletos vendidos; negado, registra el error, libera los boletos, duplica el
        /// DetalleRegistro para otro intento y devuelve el mensaje de la pasarela.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static Objetos.PagoJsReturn Paid(string numbercard, string month, string year, string code, string namecard, string telephone, string rut, string mail, string card, string typepaid, string sessiondevice, string eventname, string culture, string iso, string detailtid, string consumidor, int skin)
        {
            Objetos.PagoJsReturn resultado = new Objetos.PagoJsReturn();
            // Single throws when detailtid matches no record, so the call fails before anything is
            // protected or charged.
            DetalleRegistro dr = new DatabaseDataContext().DetalleRegistros.Single(c => c.ID == int.Parse(detailtid));
            // The country is fixed to Chile. The amount is not taken from the client but is
            // recomputed from the record on the next line.
            Model.CreditCardParameterPayU parameter = new Model.CreditCardParameterPayU { NumberCard = numbercard, Month = month, Year = year, CardVerification = code, CardHoldersName = namecard, Telephone = telephone, Rut = rut, Mail = mail, Card = card, TypePaid = typepaid, deviceSessionId = sessiondevice, EventName = eventname, Culture = culture, ISO = iso, DetalleregistroID = detailtid, ConsumidorID = consumidor, CountryID = (int)CountryID.Chile, skin = skin };
            parameter.Amount = DemonioHandler.GetInstance().ObtenerMontoTransaccion(dr);
            resultado.ErrorClient = PageValidate(parameter, parameter.Amount);
            // Tickets are protected only when validation passed. A failed protection becomes the
            // reservation error message.
            if (resultado.ErrorClient == string.Empty && !new ZALLADOR.Servicios.Montaje.SgbReservacion().ProtegerReservacionPorDetalleRegistro(dr.ID))
                resultado.ErrorClient = Resource.ErrorRealizarReservacion;
            // The assignment sets IsError and tests it in one step, so any client-side error
            // returns before the gateway is called.
            if (resultado.IsError = resultado.ErrorClient != string.Empty) return resultado;

            Objetos.reportingResponsePayU response = Comun.SelectPaidCreditCardPayU(parameter, parameter.CountryID);
            // Only the state "APPROVED" counts as paid. A missing transactionResponse, or any
            // other state, falls through to the refusal path.
            if (response.transactionResponse != null && response.transactionResponse.state == "APPROVED")
            {
                Objetos.MerchantResponse merchant = SetObjetTransaction(response, parameter);
                // Registration uses payment type 1, the record's channel and function, and the
                // tickets from GetTickets, which throws unless every listed ticket has StatusID 7.
                Objetos.RegistrarTransaccion transaccion = new Objetos.RegistrarTransaccion
                {
                    consumidor = new Objetos.Consumidor { ID = int.Parse(consumidor) },
                    canalID = dr.CanalID,
                    tipoPagoID = 1,
                    Merchant = new[] { merchant },
                    FacturaFuncion = new[] { new Objetos.FacturaFuncion { FuncionID = dr.FuncionID.Value, boleto = GetTickets(dr.Tickets) } }
                };
                System.Collections.Specialized.NameValueCollection form = new System.Collections.Specialized.NameValueCollection();
                // The service takes the transaction as JSON under the key "Transaccion". Its
                // returned ID and Error flag become the result.
                form.Set("Transaccion", Newtonsoft.Json.JsonConvert.SerializeObject(transaccion));
                Objetos.Base registro = new ZALLADOR.Servicios.Montaje.SgbTransaccion().RegistrarTransaccionFactura(form);
                resultado.transaccionid = registro.ID;
                resultado.IsError = registro.Error;
                return resultado;
            }
            resultado.IsError = true;
            // The client sees the gateway's response message, or the top-level error when no
            // transaction response came back.
            resultado.ErrorClient = response.transactionResponse != null ? response.transactionResponse.responseMessage : response.error;
            // The refusal is recorded first, then the tickets in dr.Tickets are released, then a
            // new unapproved copy of the record is made for the next attempt. The copy's ID is
            // returned, or "0" when the copy failed.
            SaveErrorTransaction(resultado.ErrorClient, parameter.Amount, parameter);
            new ZALLADOR.Servicios.Montaje.SgbReservacion().DesprotegerReservacion(new System.Collections.Specialized.NameValueCollection { { "boletos", dr.Tickets } });
            resultado.detalleregistroid = DuplicateDR(dr, mail).ToString();
            return resultado;
        }

        #region Merchant

        /// <summary>
        /// Copies function, ticket, amount, donation, promo code and channel fields into a new
        /// unapproved DetalleRegistro. Mail is used only when the original has no email. Returns
        /// the new ID, or 0 when the insert throws.
        /// </summary>
        private static int DuplicateDR(DetalleRegistro modeldr, string Mail)
        {
            DatabaseDataContext dts;
            DetalleRegistro dr;
            int detalleId;

            try
            {
                dts = new DatabaseDataContext();
                dr = new DetalleRegistro()
                {
                    Aprobado = false,
                    FuncionID = modeldr.FuncionID,
                    CantidadTickets = modeldr.CantidadTickets,
                    Fecha = modeldr.Fecha,
                    Monto = modeldr.Monto,
                    Email = (string.IsNullOrEmpty(modeldr.Email) ? Mail : modeldr.Email),
                    Tickets = modeldr.Tickets,
                    CanalID = modeldr.CanalID,
                    FuncionOrganizacionDonacionID = modeldr.FuncionOrganizacionDonacionID,
                    MontoDonacion = modeldr.MontoDonacion,
                    MontoTickets = modeldr.MontoTickets,
                    CodigoFuncionCodeID = modeldr.CodigoFuncionCodeID,
                    MontoDescuentoPromoCode = modeldr.MontoDescuentoPromoCode,
                    FacturaInsertadaDesde = modeldr.FacturaInsertadaDesde
                };
                dts.DetalleRegistros.InsertOnSubmit(dr);
                dts.SubmitChanges();
                detalleId = dr.ID;
            }
            catch (Exception)
            {
                detalleId = 0;
            }
            return detalleId;
        }
        
        /// <summary>
        /// Checks in order: card number, security code, holder name, then an amount above zero. It
        /// returns the first failing check's message, and Paid treats an empty string as passing.
        /// </summary>
        private static string PageValidate(Model.CreditCardParameterPayU parameter, decimal amount)
        {
            string messageallert = string.Empty;
            if (string.IsNullOrEmpty(parameter.NumberCard))
                messageallert = Resource.NumeroTarjetaTitle;
            else if (string.IsNullOrEmpty(parameter.CardVerification))
                messageallert = Resource.CodigoSeguridadTitle;
            else if (string.IsNullOrEmpty(parameter.CardHoldersName))
                messageallert = Resource.Porfavorintroduzcaelnombredeltarjetahabiente;
            else if (amount <= 0)
                messageallert = Resource.MontoMayorACero;
            return messageallert;
        }

        /// <summary>
        /// Records a refused payment as one MerchantResponse with fixed refusal codes. It is sent
        /// to RegistrarTransaccion as a one-element JSON array under "Transaccion".
        /// </summary>
        private static void SaveErrorTransaction(string messageerror, decimal amount, Model.CreditCardParameterPayU parameter)
        {
            ZALLADOR.Servicios.Montaje.SgbTransaccion service = new ZALLADOR.Servicios.Montaje.SgbTransaccion();

            List<Objetos.MerchantResponse> listTransactions = new List<Objetos.MerchantResponse>();

            ZALLADOR.Objetos.MerchantResponse transaccion = new ZALLADOR.Objetos.MerchantResponse();
            // Rounds to two places and puts a comma as the decimal mark. For example, under a
            // culture that prints a dot, 1234.567 becomes "1234,57".
            transaccion.Amount = Math.Round(parameter.Amount, 2).ToString().Replace(".", ",");
            transaccion.Monto = Math.Round(amount, 2);
            transaccion.BankMessage = "N/A";
            transaccion.BankResponseCode = "01";
            transaccion.CorrelationId = "0";
            transaccion.Currency = parameter.ISO;
            transaccion.DetalleRegistroID = int.Parse(parameter.DetalleregistroID);
            transaccion.ErrorMessages = messageerror;
            transaccion.GatewayMessage = "Error Merchant";
            transaccion.GatewayResponseCode = "01";
            transaccion.MethodType = (string.IsNullOrEmpty(parameter.Card) ? "No Reconocida" : parameter.Card);
            transaccion.ParsedBankResponseCode = "Negada";
            transaccion.ParsedGatewayResponseCode = "Negada";
            transaccion.ParsedMethodType = "CreditCard";
            transaccion.ParsedTransactionStatus = "Negada";
            transaccion.ParsedTransactionType = "Negada";
            transaccion.TransactionId = "Purchase";
            transaccion.TransactionStatus = "Negada";
            transaccion.TransactionTag = "0";
            transaccion.TransactionType = "purchase";
            // "skin" is appended when a skin above 0 was given, so skin 3 gives "failedskin";
            // SetObjetTransaction does the same with the gateway state.
            transaccion.ValidationStatus = "failed" + (parameter.skin > 0 ? "skin" : "");
            transaccion.numero = parameter.NumberCard;
            transaccion.MerchantID = parameter.MerchantID;
            // Telephone and CardHoldersName are dereferenced, so both must be non-null.
            // PageValidate already requires a holder name. Rut fills both ZipCode and
            // IdentificadorCliente.
            transaccion.telefono = parameter.Telephone.Trim();
            transaccion.TarjetaHabiente = parameter.CardHoldersName.ToUpper();
            transaccion.ZipCode = parameter.Rut;
            transaccion.IdentificadorCliente = parameter.Rut;
            listTransactions.Add(transaccion);

            System.Collections.Specialized.NameValueCollection col = new System.Collections.Specialized.NameValueCollection();
            col.Set("Transaccion", Newtonsoft.Json.JsonConvert.SerializeObject(listTransactions.ToArray()));

            var responses = service.RegistrarTransaccion(col);
        }

        /// <summary>
        /// Maps an approved gateway response and the card parameters to a MerchantResponse. The
        /// gateway order ID becomes CorrelationId, and its response code becomes
        /// GatewayResponseCode.
        /// </summary>
        private static Objetos.MerchantResponse SetObjetTransaction(Objetos.reportingResponsePayU responsepaid, Model.CreditCardParameterPayU parameters)
        {
            Model.CreditCardParameterPayU parameter = parameters;
            Objetos.reportingResponsePayU resposepaid = responsepaid;

            ZALLADOR.Objetos.MerchantResponse transaccion = new Objetos.MerchantResponse();
            transaccion.Amount = parameters.AmountString;
            transaccion.Monto = parameters.Amount;
            transaccion.BankMessage = "Approved";
            transaccion.BankResponseCode = "100";
            transaccion.CorrelationId = resposepaid.transactionResponse.orderId.ToString();
            transaccion.Currency = parameters.ISO;
            // DetalleRegistroID is left unset when the parameter is empty. Otherwise the trimmed
            // text must parse as an int.
            if (!string.IsNullOrEmpty(parameter.DetalleregistroID))
                transaccion.DetalleRegistroID = int.Parse(parameter.DetalleregistroID.Trim());
            transaccion.ErrorMessages = resposepaid.transactionResponse.responseMessage;
            transaccion.GatewayMessage = "N/A";
            transaccion.GatewayResponseCode = resposepaid.transactionResponse.responseCode;
            transaccion.MethodType = parameters.Card;
            transaccion.ParsedBankResponseCode = "N/A";
            transaccion.ParsedGatewayResponseCode = "N/A";
            transaccion.ParsedMethodType = "N/A";
            transaccion.ParsedTransactionStatus = "N/A";
            transaccion.ParsedTransactionType = "N/A";
            // A gateway transaction ID longer than 20 characters keeps only its first 20, so a
            // 36-character ID is cut to 20. An empty ID becomes "N/A" below.
            transaccion.TransactionId = resposepaid.transactionResponse.transactionId.Length > 20 ? resposepaid.transactionResponse.transactionId.Substring(0, 20) : resposepaid.transactionResponse.transactionId;
            if (string.IsNullOrEmpty(transaccion.TransactionId))
            {
                transaccion.TransactionId = "N/A";
            }
            transaccion.TransactionStatus = resposepaid.transactionResponse.state;
            transaccion.TransactionTag = "0";
            transaccion.TransactionType = "merchant payu";
            transaccion.ValidationStatus = resposepaid.transactionResponse.state + (parameter.skin > 0 ? "skin" : "");
            transaccion.numero = parameter.NumberCard;
            transaccion.MerchantID = parameter.MerchantID;
            transaccion.TarjetaHabiente = parameter.CardHoldersName.ToUpper();
            transaccion.telefono = parameter.Telephone.Trim();
            transaccion.IdentificadorCliente = parameter.Rut.Trim();
            return transaccion;
        }

        #endregion Merchant

        /// <summary>
        /// Splits the comma-separated list and reads each ticket with StatusID 7, keeping its ID,
        /// base price and commission in input order; "12,15" gives two Boletos. An empty string, a
        /// non-numeric entry or a ticket in another status throws, since int.Parse or First fails.
        /// </summary>
        private static Objetos.Boleto[] GetTickets(string tickets)
        {
            List<Objetos.Boleto> boletos = new List<Objetos.Boleto>();
            DatabaseDataContext dataContext = new DatabaseDataContext();
            string[] splitTickets = tickets.Split(new char[] { ',' });
            for (int i = 0; i < splitTickets.Length; i++)
            {
                string tID = splitTickets[i];
                boletos.Add((from t in dataContext.Tickets
                             where t.ID == int.Parse(tID) && t.StatusID == 7
                             select new Objetos.Boleto
                             {
                                 TicketID = t.ID,
                                 PrecioBase = t.Precio,
                                 Comision = t.Comision
                             }).First<Objetos.Boleto>());
            }
            return boletos.ToArray();
        }
    }
}
