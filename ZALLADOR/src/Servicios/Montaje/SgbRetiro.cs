/*
 * Serves a per-call WCF REST service for box-office redemption of ticket orders and for producer
 * withdrawals. The GET operations check the order and user query strings and create a fresh
 * DatabaseDataContext. They ask a stored procedure whether redemption is enabled, then build a
 * CanjeTaquillaWeb from the purchase and ticket lookups of RetiroSGB.GetInstance(). The POST
 * operations read JSON strings from a form-style NameValueCollection, deserialize them and pass
 * them to DemonioHandler, or update the invoice customer data for a withdrawal through LINQ to
 * SQL. Failures are sent as WebFaultException carrying an Error: code 2001 for a missing
 * parameter, 2002 for a bad format and 0 otherwise.
 */
using System;
using System.Net;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;
using System.Collections.Specialized;
using Newtonsoft.Json;
namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// With PerCall, each request gets a new instance, so nothing in this class survives between
    /// calls except what lives behind the GetInstance() calls.
    /// </summary>
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbRetiro
    {

        public SgbRetiro() { }

        
        /// <summary>
        /// Read from DemonioHandler.GetInstance() each time an instance is built, which under
        /// PerCall means once per request; only the BloqueoProductor and Productor operations use
        /// it.
        /// </summary>
        Model.DemonioHandler manejador = Model.DemonioHandler.GetInstance();

        #region GET

        /// <summary>
        /// Redeems a web order at the box office. It returns null when the procedure gives no row,
        /// when habilitarcanje is false or null, or when RetiroSGB finds no purchase; otherwise it
        /// returns the purchase with its tickets.
        /// </summary>
        [WebGet(UriTemplate = "CanjeTaquillaWebChile?orden={oID}&usuarioID={uID}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.CanjeTaquillaWeb CanjeTaquillaWebChile(string oID, string uID)
        {
            // Both stay 0 when a query value is not an integer, because TryParse reports failure
            // only through its ignored return value; for example orden=abc reaches the procedure
            // as 0.
            int compraOrden = 0;
            int usuarioID = 0;
            DateTime fechaCanje;
            Model.DatabaseDataContext database;

            if (String.IsNullOrEmpty(oID))
            {
                var error = new Objetos.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(orden).";

                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            if (String.IsNullOrEmpty(uID))
            {
                var error = new Objetos.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(usuarioID).";

                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            try { int.TryParse(oID, out compraOrden); }
            catch
            {
                var error = new Objetos.Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(orden) tiene un formato errado.";

                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            try { int.TryParse(uID, out usuarioID); }
            catch
            {
                var error = new Objetos.Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(usuarioID) tiene un formato errado.";

                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            // Taken in UTC before the database call, so it records when the request started rather
            // than when the procedure finished.
            fechaCanje = DateTime.UtcNow;
            // Created outside the try so the finally below always disposes it; every exit after
            // this point, including the early null returns, passes through that finally.
            database = new Model.DatabaseDataContext();

            try
            {
                // Only the first row of the procedure result is used. A null habilitarcanje counts
                // as not allowed, and a null EventoID becomes 0.
                var canjeWeb = database.CanjeTaquillaWebChile(compraOrden, usuarioID);
                var validacionAcceso = canjeWeb.Select(ct => new
                {
                    EmpresaID = ct.EmpresaID,
                    ProductoraID = ct.ProductoraID,
                    FuncionID = ct.FuncionID,
                    EventoID = ct.EventoID ?? 0,

                    PuedeCanjear = ct.habilitarcanje ?? false
                }).FirstOrDefault();

                // No row means the procedure does not accept this order/user pair, and the caller
                // gets an empty null body rather than a fault.
                if (validacionAcceso == null)
                {
                    return null;
                }

                if (!validacionAcceso.PuedeCanjear)
                {
                    return null;
                }

                // esElrodex is always false in this service.
                var canje = new Objetos.CanjeTaquillaWeb()
                {
                    CompraWeb = Model.RetiroSGB.GetInstance().ConsultarCompraTaquillaWeb(compraOrden),
                    FechaCanje = fechaCanje,
                    esElrodex = false
                };

                canje.eventoid = validacionAcceso.EventoID;



                if (canje.CompraWeb == null) return null;

                // Only checks that Referencia converts to an int and discards the value. If the
                // conversion throws, the caller gets code 0 with status 204 NoContent instead of
                // the tickets.
                try { Convert.ToInt32(canje.CompraWeb.Referencia); }
                catch
                {
                    var error = new Objetos.Error();
                    error.Code = 0;
                    error.Message = "Referencia no asignada.";

                    throw new WebFaultException<Objetos.Error>(error, HttpStatusCode.NoContent);
                }

                // Tickets are looked up by CompraWeb.Orden, the order number that RetiroSGB
                // returned, not by the raw query value.
                canje.Boletos = Model.RetiroSGB.GetInstance().ObtenerBoletosOrdenWeb(canje.CompraWeb.Orden, true);
                return canje;
            }
            catch { throw; }
            finally { database.Dispose(); }
        }

        /// <summary>
        /// Follows the same flow as CanjeTaquillaWebChile for cash purchases. It calls the cash
        /// procedure, reads the purchase with ConsultarCompraEnEfectivo and gets the tickets with
        /// ObtenerBoletosOrdenTaquillaEfectivoCanje.
        /// </summary>
        [WebGet(UriTemplate = "CanjeTaquillaEfectivoWebChile?orden={oID}&usuarioID={uID}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.CanjeTaquillaWeb CanjeTaquillaEfectivoWebChile(string oID, string uID)
        {
            int compraOrden = 0;
            int usuarioID = 0;
            DateTime fechaCanje;
            Model.DatabaseDataContext database;

            if (String.IsNullOrEmpty(oID))
            {
                var error = new Objetos.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(orden).";

                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            if (String.IsNullOrEmpty(uID))
            {
                var error = new Objetos.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(usuarioID).";

                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            try { int.TryParse(oID, out compraOrden); }
            catch
            {
                var error = new Objetos.Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(orden) tiene un formato errado.";

                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            try { int.TryParse(uID, out usuarioID); }
            catch
            {
                var error = new Objetos.Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(usuarioID) tiene un formato errado.";

                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            fechaCanje = DateTime.UtcNow;
            database = new Model.DatabaseDataContext();

            try
            {
                var canjeWeb = database.CanjeTaquillaEfectivoWebChile(compraOrden, usuarioID);
                var validacionAcceso = canjeWeb.Select(ct => new
                {
                    EmpresaID = ct.EmpresaID,
                    ProductoraID = ct.ProductoraID,
                    FuncionID = ct.FuncionID,
                    EventoID = ct.EventoID,
                    PuedeCanjear = ct.habilitarcanje ?? false
                }).FirstOrDefault();

                if (validacionAcceso == null)
                {
                    return null;
                }

                if (!validacionAcceso.PuedeCanjear)
                {
                    return null;
                }

                var canje = new Objetos.CanjeTaquillaWeb()
                {
                    CompraWeb = Model.RetiroSGB.GetInstance().ConsultarCompraEnEfectivo(compraOrden),
                    FechaCanje = fechaCanje,
                    esElrodex = false
                };

                // GetValueOrDefault turns a null EventoID into 0, which matches the ?? 0 used by
                // the web variant.
                canje.eventoid = validacionAcceso.EventoID.GetValueOrDefault();

                if (canje.CompraWeb == null) return null;

                try { Convert.ToInt32(canje.CompraWeb.Referencia); }
                catch
                {
                    var error = new Objetos.Error();
                    error.Code = 0;
                    error.Message = "Referencia no asignada.";

                    throw new WebFaultException<Objetos.Error>(error, HttpStatusCode.NoContent);
                }

                canje.Boletos = Model.RetiroSGB.GetInstance().ObtenerBoletosOrdenTaquillaEfectivoCanje(canje.CompraWeb.Orden, true);
                return canje;
            }
            catch { throw; }
            finally { database.Dispose(); }
        }

        /// <summary>
        /// Country-aware redemption that picks the cash or web procedure from the efectivo flag.
        /// Unlike the Chile operations, a missing or disabled redemption row does not return null.
        /// The purchase still comes back with CompraWeb.PuedeCanjear showing the outcome, and the
        /// result also carries InfoBoletos and a FechaCanje taken from the order.
        /// </summary>
        [WebGet(UriTemplate = "CanjeTaquillaWebPorPais?orden={oID}&usuarioID={uID}&paisID={pID}&efectivo={tipo}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.CanjeTaquillaWeb CanjeTaquillaWebPorPais(string oID, string uID, string pID, string tipo)
        {
            int orden = 0, usuarioID = 0, paisID = 0;
            bool esEfectivo = false;
            Objetos.CanjeTaquillaWeb canje;
            DateTime fechaCanje;
            Model.DatabaseDataContext database;

            if (String.IsNullOrEmpty(oID))
            {
                var error = new Objetos.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(orden).";

                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            if (String.IsNullOrEmpty(uID))
            {
                var error = new Objetos.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(usuarioID).";

                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            if (String.IsNullOrEmpty(pID))
            {
                var error = new Objetos.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(paisID).";

                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            if (String.IsNullOrEmpty(tipo))
            {
                var error = new Objetos.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(tipo).";

                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            try { int.TryParse(oID, out orden); }
            catch
            {
                var error = new Objetos.Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(orden) tiene un formato errado.";

                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            try { int.TryParse(uID, out usuarioID); }
            catch
            {
                var error = new Objetos.Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(usuarioID) tiene un formato errado.";

                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            try { int.TryParse(pID, out paisID); }
            catch
            {
                var error = new Objetos.Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(paisID) tiene un formato errado.";

                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            // bool.TryParse accepts only true or false, ignoring case and surrounding white space.
            // Any other value, such as 1, leaves esEfectivo false, so the web branch runs.
            try { bool.TryParse(tipo, out esEfectivo); }
            catch
            {
                var error = new Objetos.Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(tipo) tiene un formato errado.";

                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            fechaCanje = DateTime.UtcNow;
            database = new Model.DatabaseDataContext();

            try
            {
                // The FechaCanje set here is provisional; after the branch it is replaced with the
                // order's own redemption date.
                canje = new Objetos.CanjeTaquillaWeb() { FechaCanje = fechaCanje, esElrodex = false };
                if (esEfectivo)
                {
                    // The country goes first, then order and user, unlike the Chile procedures,
                    // which take only order and user.
                    var canjeWeb = database.CanjeTaquillaWebEfectivo(paisID, orden, usuarioID);
                    var validacionAcceso = canjeWeb.Select(ct => new
                    {
                        EmpresaID = ct.EmpresaID,
                        ProductoraID = ct.ProductoraID,
                        FuncionID = ct.FuncionID,
                        EventoID = ct.EventoID,
                        PuedeCanjear = ct.habilitarcanje ?? false
                    }).FirstOrDefault();

                    // The purchase is read even when the procedure returned no row, so its data
                    // can be returned along with the refusal; null is returned only when no
                    // purchase exists.
                    canje.CompraWeb = Model.RetiroSGB.GetInstance().ConsultarCompraEnEfectivo(orden);
                    if (canje.CompraWeb == null) return null;

                    if (validacionAcceso == null || !validacionAcceso.PuedeCanjear)
                    {
                        // Written only in the refused cases: null when the procedure gave no row,
                        // false when habilitarcanje was false or null. When redemption is allowed,
                        // the flag keeps whatever ConsultarCompraEnEfectivo set.
                        canje.CompraWeb.PuedeCanjear = validacionAcceso?.PuedeCanjear;
                    }

                    canje.eventoid = validacionAcceso?.EventoID ?? 0;

                    // A failed conversion here yields code 0 with 204 NoContent; the web branch
                    // below answers the same case with 400 BadRequest.
                    try { Convert.ToInt32(canje.CompraWeb.Referencia); }
                    catch
                    {
                        var error = new Objetos.Error();
                        error.Code = 0;
                        error.Message = "Referencia no asignada.";

                        throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.NoContent);
                    }
                    canje.Boletos = Model.RetiroSGB.GetInstance().ObtenerBoletosOrdenTaquillaEfectivoCanje(canje.CompraWeb.Orden, true);
                    // InfoBoletos is requested with false in the cash branch and with true in the
                    // web branch.
                    canje.InfoBoletos = Model.RetiroSGB.GetInstance().ObtenerInfoBoletoOrden(canje.CompraWeb.Orden, false);
                }
                else
                {
                    // Same shape as the cash branch, but through the web procedure and the web
                    // purchase and ticket lookups.
                    var canjeWeb = database.CanjeTaquillaWeb(paisID, orden, usuarioID);
                    var validacionAcceso = canjeWeb.Select(ct => new
                    {
                        EmpresaID = ct.EmpresaID,
                        ProductoraID = ct.ProductoraID,
                        FuncionID = ct.FuncionID,
                        EventoID = ct.EventoID,
                        PuedeCanjear = ct.habilitarcanje ?? false
                    }).FirstOrDefault();

                    canje.CompraWeb = Model.RetiroSGB.GetInstance().ConsultarCompraTaquillaWeb(orden);
                    if (canje.CompraWeb == null) return null;

                    // Only a row that exists but is disabled writes PuedeCanjear, and the value
                    // written is false. With no row, unlike the cash branch, the flag keeps
                    // whatever ConsultarCompraTaquillaWeb set.
                    if (validacionAcceso == null || !validacionAcceso.PuedeCanjear || canje.CompraWeb == null)
                    {
                        if (validacionAcceso != null && canje.CompraWeb != null)
                        {
                            canje.CompraWeb.PuedeCanjear = validacionAcceso.PuedeCanjear;
                        }
                    }

                    canje.eventoid = validacionAcceso?.EventoID ?? 0;

                    try { Convert.ToInt32(canje.CompraWeb?.Referencia); }
                    catch
                    {
                        var error = new Objetos.Error();
                        error.Code = 0;
                        error.Message = "Referencia no asignada.";

                        throw new WebFaultException<Objetos.Error>(error, HttpStatusCode.BadRequest);
                    }
                    canje.Boletos = Model.RetiroSGB.GetInstance().ObtenerBoletosOrdenWeb(canje.CompraWeb.Orden, true);
                    canje.InfoBoletos = Model.RetiroSGB.GetInstance().ObtenerInfoBoletoOrden(canje.CompraWeb.Orden, true);

                }
                // InfoOrden.FechaCanje is a string. The value "-" means no redemption date yet and
                // gives the current UTC time; any other value is parsed by Convert.ToDateTime
                // under the current culture. An unparsable value throws, and the exception reaches
                // the caller after the context is disposed.
                canje.FechaCanje = canje.CompraWeb.InfoOrden.FechaCanje == "-" ? DateTime.UtcNow : Convert.ToDateTime(canje.CompraWeb.InfoOrden.FechaCanje);
                return canje;
            }
            catch { throw; }
            finally { database.Dispose(); }
        }
        #endregion

        #region POST

        /// <summary>
        /// Registers a producer withdrawal block. It expects form fields retiro and canal holding
        /// JSON for RetiroProductor and Canal, and returns whatever DemonioHandler.RetiroBloqueo
        /// returns.
        /// </summary>
        [WebInvoke(UriTemplate = "BloqueoProductor", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.RetiroProductor BloqueoProductor(NameValueCollection nvc)
        {
            // A null or key-less collection yields an empty string for each field, and the 2001
            // checks below then reject it. Deserialization runs before those checks, so Json.NET
            // sees the raw text first.
            var strRetiro = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["retiro"];
            var retiro = JsonConvert.DeserializeObject<Objetos.RetiroProductor>(strRetiro);

            var strCanal = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["canal"];
            var canal = JsonConvert.DeserializeObject<Objetos.Canal>(strCanal);

            // Only the raw text is checked; the deserialized object is passed on without
            // inspection.
            if (String.IsNullOrEmpty(strRetiro))
            {
                var error = new Objetos.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(retiro).";

                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            if (String.IsNullOrEmpty(strCanal))
            {
                var error = new Objetos.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(canal).";

                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            try
            {
                // Any exception from the handler becomes code 0 carrying its message, sent with
                // status 204 NoContent.
                return manejador.RetiroBloqueo(retiro, canal);
            }
            catch (Exception ex)
            {
                var error = new Objetos.Error();
                error.Code = 0;
                error.Message = ex.Message;

                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.NoContent);
            }
        }

        /// <summary>
        /// Performs the withdrawal itself. It takes the same retiro and canal fields as
        /// BloqueoProductor plus a bloqueoID field holding a JSON integer or null, all passed to
        /// DemonioHandler.Retiro.
        /// </summary>
        [WebInvoke(UriTemplate = "Productor", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.RetiroProductor Productor(NameValueCollection nvc)
        {
            var strRetiro = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["retiro"];
            var retiro = JsonConvert.DeserializeObject<Objetos.RetiroProductor>(strRetiro);

            var strCanal = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["canal"];
            var canal = JsonConvert.DeserializeObject<Objetos.Canal>(strCanal);

            var strBloqueoID = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["bloqueoID"];
            // Unlike retiro and canal, bloqueoID gets no emptiness check below.
            var bloqueoID = JsonConvert.DeserializeObject<int?>(strBloqueoID);

            if (String.IsNullOrEmpty(strRetiro))
            {
                var error = new Objetos.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(retiro).";

                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            if (String.IsNullOrEmpty(strCanal))
            {
                var error = new Objetos.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(canal).";

                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            try
            {
                return manejador.Retiro(retiro, bloqueoID, canal);
            }
            catch (Exception ex)
            {
                var error = new Objetos.Error();
                error.Code = 0;
                error.Message = ex.Message;

                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.NoContent);
            }
        }

        /// <summary>
        /// Stores the customer name and email on the invoice linked to a withdrawal. retiroID is a
        /// plain integer string and consumidor is JSON for Cliente. It returns true after saving,
        /// and false when no ticket matches or when the lookup or save throws.
        /// </summary>
        [WebInvoke(UriTemplate = "PersonalizarRetiro", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool PersonalizarRetiro(NameValueCollection nvc)
        {
            var strRetiroID = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["retiroID"];
            var strCliente = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["consumidor"];
            var cliente = JsonConvert.DeserializeObject<Objetos.Cliente>(strCliente);
            if (String.IsNullOrEmpty(strRetiroID))
            {
                var error = new Objetos.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(retiroID).";
                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            if (String.IsNullOrEmpty(strCliente))
            {
                var error = new Objetos.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(consumidor).";
                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            // Unlike the GET operations, the context here is created only after the parameter
            // checks pass, and it is disposed in the finally below.
            Model.DatabaseDataContext database = new Model.DatabaseDataContext();
            try
            {
                // A non-numeric retiroID throws while this query runs and ends in the catch that
                // returns false. Distinct then FirstOrDefault picks one FacturaFuncion, so if the
                // withdrawal's tickets point to several, only one invoice is updated.
                var facturaFuncion = database.Tickets.Where(t => t.RetiroProductorID == Convert.ToInt32(strRetiroID)).Select(t => t.FacturaFuncion).Distinct().FirstOrDefault();
                if (facturaFuncion != null)
                {
                    // The change is made on the Factura entity loaded through this context, so
                    // SubmitChanges below saves both fields in one call.
                    facturaFuncion.Factura.NombreCliente = cliente.Nombre;
                    facturaFuncion.Factura.EmailCliente = cliente.Email;
                    database.SubmitChanges();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                // Every failure becomes false rather than a fault, including a consumidor of JSON
                // null that leaves cliente null at the assignment above; the other POST operations
                // answer failures with a fault.
                return false;
            }
            finally
            {
                database.Dispose();
            }
        }

        #endregion
    }
}
