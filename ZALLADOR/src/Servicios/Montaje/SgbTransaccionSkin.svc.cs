/*
 * A per-call REST service that authenticates against the Luka payment API and records Luka payment
 * results for skin web sales. GetTokenLuka posts the configured credentials to Luka's login URL
 * and returns the token and id read from the response headers. RegistrarTransaccionLukaSkinWeb
 * receives the payment result and the buyer as JSON form fields. ObtenerObjetoTransaccion maps the
 * payment result to a Transaccion. On an approved payment whose tickets TicketsProtected could
 * protect, the method writes the invoice, ticket, payment, purchase, discount and donation rows
 * inside one database transaction. Any error is stored as a separate Transaccion by
 * SaveErrorTransaction, and a successful sale can trigger an e-ticket email through SendEticket.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using System.Web;
using Factura = ZALLADOR.Model.Factura;
using FacturaFuncion = ZALLADOR.Model.FacturaFuncion;
using Pago = ZALLADOR.Model.Pago;
using Transaccion = ZALLADOR.Model.Transaccion;

namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// PerCall creates a new service instance for each request, so no field state is shared between
    /// calls.
    /// </summary>
    [ServiceContract]
    [AspNetCompatibilityRequirements(
       RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbTransaccionSkin
    {
        [WebInvoke(UriTemplate = "GetTokenLuka", Method = "GET", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Model.TokenResp GetTokenLuka()
        {
            // The CORS headers are written through HttpContext.Current, which is only populated
            // when the host runs with ASP.NET compatibility enabled.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");
            ZALLADOR.Model.TokenResp tokenResp = null;
            try
            {
                ApiClient api = new ApiClient();
                // The credentials come from appSettings; a missing key makes ToString throw, and
                // the catch below passes that exception on.
                TokenRequest tokenRequest = new TokenRequest()
                {
                    Username = ConfigurationManager.AppSettings["loginLuka"].ToString(),
                    Password = ConfigurationManager.AppSettings["passwordLuka"].ToString()
                };
                // The login result is read from the response headers, not the body; if the token
                // or id header is absent, the indexer yields null and the returned TokenResp
                // carries nulls.
                WebHeaderCollection wh = api.CallHeader("POST", ConfigurationManager.AppSettings["urlLuka"].ToString() + "/api/v1/servicio/login", api.ConvertToJson(tokenRequest));
                tokenResp = new TokenResp()
                {
                    Token = wh["token"],
                    Id = wh["id"]
                };
            }
            catch (Exception)
            {
                // Rethrowing with a bare throw keeps the original stack trace; the try/catch
                // otherwise adds no handling.
                throw;
            }
            return tokenResp;
        }

        [WebInvoke(UriTemplate = "RegistrarTransaccionLukaSkinWeb", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Retornoskin RegistrarTransaccionLukaSkinWeb(NameValueCollection nvc)
        {
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");
            // Both fields hold JSON strings and fall back to an empty string when the collection
            // is null or has no keys. Deserialization runs before any try block, so a parse
            // failure is not stored as an error transaction.
            string resultadoTransaccionLuka = nvc != null && nvc.HasKeys() ? nvc["Transaccion"] : string.Empty;
            string consumidorSkin = nvc != null && nvc.HasKeys() ? nvc["ConsumidorSkin"] : string.Empty;
            RespuestaLukaPago Pago = JsonConvert.DeserializeObject<RespuestaLukaPago>(resultadoTransaccionLuka);
            Consumidorskin cskin = JsonConvert.DeserializeObject<Consumidorskin>(consumidorSkin);
            Retornoskin r = new Retornoskin();
            Transaccion trx = null;
            try
            {
                // The Transaccion is built before the database opens. Ticket protection is checked
                // only for approved payments, and it runs in its own data context outside the
                // transaction started below.
                trx = ObtenerObjetoTransaccion(Pago, cskin.detalleregistroId);
                bool ticketsProtected = Pago.Exitoso ? TicketsProtected(cskin.detalleregistroId) : false;
                using (var db = new DatabaseDataContext())
                {
                    try
                    {
                        db.Connection.Open();
                        // One explicit transaction spans every SubmitChanges below, so the
                        // Transaccion, invoice, tickets and payments are committed or rolled back
                        // together.
                        db.Transaction = db.Connection.BeginTransaction();
                        db.Transaccions.InsertOnSubmit(trx);
                        // Submitting now makes the database assign trx.ID, which the Pago at 120
                        // needs as its TransaccionID.
                        db.SubmitChanges();
                        if (Pago.Exitoso)
                        {
                            if (ticketsProtected)
                            {
                                // First throws when the DetalleRegistro does not exist; the inner
                                // catch then rolls back everything, including the Transaccion
                                // insert.
                                var dr = db.DetalleRegistros.Where(s => s.ID == cskin.detalleregistroId).First();
                                dr.Aprobado = true;
                                dr.FacturaInsertadaDesde = "TransaccionSkin/RegistrarTransaccionLukaSkinWeb";
                                db.SubmitChanges();
                                var f = new Factura()
                                {
                                    MontoTotal = trx.Monto,
                                    NombreCliente = new string((cskin.nombre + " " + cskin.apellido).ToCharArray()).TrimEnd(),
                                    EmailCliente = cskin.email,
                                    CanalID = dr.CanalID
                                };
                                db.Facturas.InsertOnSubmit(f);
                                db.SubmitChanges();
                                // The invoice total comes from the payment amount (trx.Monto),
                                // while this line and the Pago use the registration's own Monto.
                                // f.ID is only available because the Factura was submitted just
                                // above.
                                var ff = new FacturaFuncion()
                                {
                                    EsCortesia = false,
                                    Fecha = DateTime.UtcNow,
                                    Monto = dr.Monto,
                                    FuncionID = dr.FuncionID,
                                    StatusID = 4,
                                    FacturaID = f.ID
                                };
                                db.FacturaFuncions.InsertOnSubmit(ff);
                                db.SubmitChanges();
                                // Tickets holds comma-separated ticket IDs. "15,16" gives two
                                // tickets, each linked to ff.ID with status 4. A non-numeric item
                                // throws in int.Parse, and an unknown ID makes ticket null; either
                                // way the inner catch rolls back.
                                string[] ticketArray = dr.Tickets.Split(',');
                                foreach (string item in ticketArray)
                                {
                                    var ticket = db.Tickets.Where(t => t.ID == int.Parse(item)).FirstOrDefault();
                                    ticket.FacturaFuncionID = ff.ID;
                                    ticket.StatusID = 4;
                                    db.SubmitChanges();
                                }
                                // This Pago records the full payment and is tied to the
                                // Transaccion. The discount Pago further down has no TransaccionID
                                // and is linked only through FacturaPago.
                                var p = new Pago()
                                {
                                    Monto = dr.Monto,
                                    Fecha = DateTime.UtcNow,
                                    TransaccionID = trx.ID,
                                    TipoPagoID = 1 //PAGO TOTAL
                                };
                                db.Pagos.InsertOnSubmit(p);
                                db.SubmitChanges();
                                var fp = new FacturaPago()
                                {
                                    FacturaID = f.ID,
                                    PagoID = p.ID
                                };
                                db.FacturaPagos.InsertOnSubmit(fp);
                                db.SubmitChanges();
                                // A consumer id of 0 is resolved by email. If no Consumidor
                                // matches, FirstOrDefault returns 0 and the CompraCanal is stored
                                // with ConsumidorID 0.
                                if(cskin.id == 0)
                                {
                                    cskin.id = db.Consumidors.Where(c => c.Email == cskin.email).Select(c => c.ID).FirstOrDefault(); 
                                }
                                var cc = new CompraCanal()
                                {
                                    ConsumidorID = cskin.id,
                                    FacturaID = f.ID,
                                    StatusID = 5,//Orden Online Completada
                                    TipoEntregaID = 1//E ticket
                                };
                                db.CompraCanals.InsertOnSubmit(cc);
                                db.SubmitChanges();
                                // A discount payment is written only when both a positive discount
                                // amount and a promo code ID are present; either one alone writes
                                // nothing.
                                if (dr.MontoDescuentoPromoCode > 0 && dr.CodigoFuncionCodeID.HasValue)
                                {
                                    var pagoDescuento = new Pago()
                                    {
                                        Monto = dr.MontoDescuentoPromoCode,
                                        Fecha = DateTime.UtcNow,
                                        TipoPagoID = 4, //Monto Descuento Promocion
                                        CodeID = dr.CodigoFuncionCodeID
                                    };
                                    var codeFuncion = db.CodeFuncions.Where(cf => cf.CodesID == dr.CodigoFuncionCodeID && cf.FuncionID == dr.FuncionID).FirstOrDefault();
                                    if (codeFuncion != null)
                                    {
                                        // A code-function link in status 23 is switched to
                                        // inactive. The tracked change is saved by the
                                        // SubmitChanges after the discount Pago is inserted.
                                        if (codeFuncion.StatusID == 23)
                                        {
                                            codeFuncion.StatusID = 2; //CodeInactivo
                                            codeFuncion.FechaInactivo = DateTime.UtcNow;
                                        }
                                    }
                                    db.Pagos.InsertOnSubmit(pagoDescuento);
                                    db.SubmitChanges();
                                    var fpDescuento = new FacturaPago()
                                    {
                                        FacturaID = f.ID,
                                        PagoID = pagoDescuento.ID
                                    };
                                    db.FacturaPagos.InsertOnSubmit(fpDescuento);
                                    db.SubmitChanges();
                                }
                                // A donation row is written only when the registration names a
                                // donation organization; its amount is taken as stored.
                                if (dr.FuncionOrganizacionDonacionID.HasValue)
                                {
                                    var donacion = new Donacion() { 
                                        FacturaID = f.ID,
                                        FuncionOrganizacionDonacionID = dr.FuncionOrganizacionDonacionID.Value,
                                        Monto = dr.MontoDonacion
                                    };
                                    db.Donacions.InsertOnSubmit(donacion);
                                    db.SubmitChanges();
                                }
                            }
                            else
                            {
                                // When protection fails, the error is set but the transaction
                                // still commits with only the Transaccion row. The check after the
                                // finally block then stores a second, error Transaccion.
                                r.error = "Error al proteger los tickets (Skin)";
                            }
                        }
                        else
                        { 
                            // For a declined payment the registration is marked not approved, and
                            // the raw Luka JSON is kept in TrazaAdicional for tracing.
                            var dr = db.DetalleRegistros.Where(s => s.ID == cskin.detalleregistroId).First();
                            dr.Aprobado = false;
                            dr.FacturaInsertadaDesde = "TransaccionSkin/RegistrarTransaccionLukaSkinWeb";
                            dr.TrazaAdicional = resultadoTransaccionLuka;
                            db.SubmitChanges();
                        }
                        db.Transaction.Commit();
                        r.transaccionId = trx.ID;
                        // The e-ticket is sent only for an approved payment with a generated ID,
                        // when the buyer asked for it and no error was recorded.
                        if (Pago.Exitoso && trx.ID > 0 && cskin.enviarEticket)
                        {
                            if (string.IsNullOrEmpty(r.error))
                            {
                                SendEticket(trx.ID, cskin);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Rollback discards the Transaccion insert as well. The CorrelationId set
                        // afterwards changes only the in-memory object, which is never saved.
                        r.error = ex.Message;
                        db.Transaction.Rollback();
                        trx.CorrelationId = "Catch Interno Registrar Pago";
                    }
                    finally
                    {
                        // Clearing the transaction and closing the connection runs on both paths.
                        // The data context is disposed here and again when the using block ends.
                        db.Transaction = null;
                        db.Connection.Close();
                        db.Dispose();
                    }
                    // Any recorded error is stored through SaveErrorTransaction in a fresh
                    // context, and its ID replaces the transaction ID returned to the caller.
                    if (!string.IsNullOrEmpty(r.error.Trim()))
                    {
                        r.transaccionId = SaveErrorTransaction(r.error, Pago, resultadoTransaccionLuka, cskin.detalleregistroId);
                    }
                }
            }
            catch (Exception ex)
            {
                // The outer catch handles failures outside the inner try, such as building the
                // Transaccion, and also stores an error transaction for them.
                r.error = ex.Message;
                trx.CorrelationId = "Catch General";
                r.transaccionId = SaveErrorTransaction(r.error, Pago, resultadoTransaccionLuka, cskin.detalleregistroId);
            }
            return r;
        }

        /// <summary>
        /// Reads the comma-separated ticket list of the registration and passes it under "boletos"
        /// to SgbReservacion.ProtegerReservacion. Any exception, including SingleOrDefault finding
        /// more than one row, is reported as false (not protected).
        /// </summary>
        private bool TicketsProtected(int drID)
        {
            try
            {
                SgbReservacion sgbReservacion = new SgbReservacion();
                DatabaseDataContext db = new DatabaseDataContext();
                string ticket = (from c in db.DetalleRegistros
                                   where c.ID == drID
                                   select c.Tickets).SingleOrDefault();
                NameValueCollection nvc = new NameValueCollection();
                nvc.Add("boletos", ticket);
                bool response = sgbReservacion.ProtegerReservacion(nvc);
                return response;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Rebuilds a Transaccion from the payment result, then overwrites ErrorMessages with the
        /// error text and GatewayMessage with the raw payload. It inserts the row without an
        /// explicit transaction and returns the ID the database generated.
        /// </summary>
        private int SaveErrorTransaction(string messageerror, RespuestaLukaPago dtolukapago, string errornocontrolado, int drID)
        {
            try
            {
                Transaccion transaccion = ObtenerObjetoTransaccion(dtolukapago, drID);

                transaccion.ErrorMessages = messageerror;
                transaccion.GatewayMessage = errornocontrolado;

                using (var db = new DatabaseDataContext())
                {
                    db.Connection.Open();
                    db.Transaccions.InsertOnSubmit(transaccion);
                    db.SubmitChanges();
                }
                return transaccion.ID;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private Transaccion ObtenerObjetoTransaccion(RespuestaLukaPago lukapago, int drID)
        {
            // Approved payments get "Approved", code "100" and Luka's description, trace and IDs.
            // Other payments get fixed placeholder values. StatusID is always 1, whatever the
            // outcome.
            var tr = new Transaccion()
            {
                Fecha = DateTime.UtcNow,
                BankMessage = lukapago.Exitoso ? "Approved" : "N/A",
                BankResponseCode = lukapago.Exitoso ? "100" : "01",
                CorrelationId = lukapago.Exitoso ? "00" : "0",
                Currency = lukapago.Moneda,
                ErrorMessages = lukapago.Exitoso ? lukapago.Descripcion : "0",
                GatewayMessage = lukapago.Exitoso ? lukapago.TrazaId : "0",
                MethodType = "credit_card",
                Monto = lukapago.Monto,
                NumeroTarjeta = (lukapago.InfoTarjeta != null && !string.IsNullOrEmpty(lukapago.InfoTarjeta.UltimosCuatroDigitos) && !string.IsNullOrEmpty(lukapago.InfoTarjeta.Bin)) ? $"{lukapago.InfoTarjeta.Bin}{"******"}{lukapago.InfoTarjeta.UltimosCuatroDigitos}" : "*****",
                Tarjetahabiente = lukapago.TarjetaHabiente != null ? string.Format("{0} {1}", lukapago.TarjetaHabiente.Nombre, lukapago.TarjetaHabiente.Apellido) : "N/A",
                TransactionId = lukapago.Exitoso ? lukapago.TransaccionId.ToString() : "0",
                TransactionTag = lukapago.Exitoso ? lukapago.TransaccionMerchantId.ToString() : "0",
                DetalleRegistroID = drID,
                MerchantID = ObtenerMerchant(lukapago.MedioDePago),
                telefono = lukapago.InfoUsuarioPagador == null || string.IsNullOrEmpty(lukapago.InfoUsuarioPagador.NumeroTelefono) ? "n/a" : lukapago.InfoUsuarioPagador.NumeroTelefono,
                StatusID = 1,
                IdentificadorCliente = lukapago.TarjetaHabiente != null ? lukapago.TarjetaHabiente.NumeroIdentificacionPersonal : "N/A",
                MontoConversionDolares = lukapago.MontoUSD
            };
            return tr;
        }

        /// <summary>
        /// Matching ignores case because of ToLower, so "PayPal" maps to 7. Any unlisted payment
        /// method maps to 9. A null value throws on ToLower.
        /// </summary>
        private int ObtenerMerchant(string tipo)
        {
            int merchantID = 9;
            switch (tipo.ToLower())
            {
                case "payeezy":
                    merchantID = 1; break;
                case "paypal":
                    merchantID = 7; break;
                case "bluesnap":
                    merchantID = 8; break;
                default:
                    break;
            }
            return merchantID;
        }

        /// <summary>
        /// Builds the confirmation request from the transaction ID and the buyer's email, country,
        /// language and skin, then posts it on a background task.
        /// </summary>
        private bool SendEticket(int trId, Consumidorskin consumidorskin)
        {
            bool response = false;
            try
            {
                ApiClient apiClient = new ApiClient();
                var args = new Dictionary<string, string>()
                {
                    { "transaccionId", trId.ToString() },
                    { "email", consumidorskin.email },
                    { "paisId", consumidorskin.paisId.ToString() },
                    { "idioma", consumidorskin.idioma },
                    { "skinid", consumidorskin.skinId.ToString() }
                };
                // The base URL is taken from the incoming request's scheme and authority, so the
                // email endpoint is called on the same host. It is read here, on the request
                // thread, before the background task starts.
                Uri requestUri = WebOperationContext.Current.IncomingRequest.UriTemplateMatch.RequestUri;
                apiClient.ApiUrl = string.Format("{0}://{1}", requestUri.Scheme, requestUri.Authority);
                // The post runs in Task.Run and is not awaited, so the method usually returns
                // false before the post finishes. An exception thrown inside the task is not
                // caught by the surrounding catch.
                Task.Run(() => { response = apiClient.Post<bool>("/Montaje/Venta/EnviarEmailConfirmacionSkin", args); });
            }
            catch (Exception)
            {
            }
            return response;
        }
    }
}
