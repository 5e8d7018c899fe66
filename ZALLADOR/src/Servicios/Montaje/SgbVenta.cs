/*
 * Exposes WCF web endpoints of a partial ticket-sales service. They send purchase and subscription
 * confirmation emails, resend a confirmation for one order, for a free order or for every unsent
 * order, and forward refund requests. Each public operation reads query or form parameters and
 * rejects missing ones with a WebFaultException carrying Objetos.Error code 2001 and status 400.
 * It then converts numbers and hands off to mail builders or other members of the class, turning
 * unexpected exceptions into code-0 faults or a false result. CrearCorreo and PuestosCorreo render
 * an HTML confirmation through an ASP.NET user control and turn it into PDF bytes with
 * iTextSharp's XML worker. Instances are per call, so no state is shared between requests.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.tool.xml;
using TM.Resources;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Linq;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Web;
using System.Web.UI;
using Clifton.Payment;
using AuthorizeNet;
using RestSharp;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.IO;
using System.Net;
using System.Drawing.Printing;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using System.Net.Http;

using Newtonsoft.Json;
using System.Collections.Specialized;
using System.Security.Cryptography;

namespace ZALLADOR.Servicios.Montaje
{
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public partial class SgbVenta
    {
        /// <summary>
        /// GET endpoint that takes no input. It builds one confirmation mail from fixed order,
        /// event, language and recipient values and sends it through Model.Correo, so it exercises
        /// the mail pipeline without touching the database.
        /// </summary>
        [WebInvoke(UriTemplate = "EnviarEmailConf", Method = "GET", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public void EnviarEmailConf()
        {
            var mail = new Model.Correo();
            var tID = "3331";
            var _nombreevento = "Nombre Evento";
            var idioma = "ES";

            ZALLADOR.Objetos.Correo correo = new ZALLADOR.Objetos.Correo();
            correo.EmailFrom = System.Configuration.ConfigurationManager.AppSettings["MailNoReply"];
            correo.EmailTo = "cliente@boleteria.example";
            // Only the exact text "es", in any case, selects the Spanish subject, and every other
            // language falls back to English. The format strings contain only placeholder {1}, so
            // the subject shows the event name and the order id argument does not appear.
            if (idioma.ToLower() == "es")
                correo.Razon = string.Format("RENNEMEX, Información de compra sobre {1} ", tID.Trim(), _nombreevento.Trim());
            else
                correo.Razon = string.Format("RENNEMEX, Order information about {1}", tID.Trim(), _nombreevento.Trim());

            // The body comes from Model.Correo's voucher template. The same Model.Correo instance
            // is later used to send, so body generation and delivery share one object.
            correo.Body = mail.BodyConfirmationMailWithVOucher(tID, _nombreevento, "Codigo", idioma);
            // Convert.ToBoolean throws FormatException when the Bbc setting is present but is not
            // "True" or "False", and returns false when the setting is absent.
            correo.bbc = Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings["Bbc"]);

            correo.EmailCopy = System.Configuration.ConfigurationManager.AppSettings["MailCopyTo"];
            correo.Pdf = "";
            correo.PdfName = tID;
            correo.CodigoQr = "Codigo";
            correo.AditionalCopy = "";

            mail.EnviarMail(correo);
        }

        /// <summary>
        /// POST endpoint for a refund. It takes form fields facturaID, devolucion (JSON for one
        /// Objetos.Devolucion), tickets (JSON array of Objetos.Ticket) and aplicaFacturaDigital
        /// (integer), and returns whatever manejador.Devolver produces.
        /// </summary>
        [WebInvoke(UriTemplate = "Devolver", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Devolucion Devolver(NameValueCollection nvc)
        {
            var facturaID = string.Empty;
            var devolucion = string.Empty;
            var tickets = string.Empty;
            var aplicaFacturaDigital = string.Empty;
            Objetos.Devolucion devol = null;
            Objetos.Ticket[] tic = null;
            // A null or key-less collection leaves every field empty, so the first validation
            // below rejects the request with the facturaID message.
            if (nvc != null && nvc.HasKeys())
            {
                facturaID = nvc["facturaID"];
                devolucion = nvc["devolucion"];
                // JSON is deserialized as soon as the field is read, before the emptiness checks.
                // A malformed payload therefore raises a Newtonsoft exception here rather than one
                // of the 2001 faults.
                if (!string.IsNullOrEmpty(devolucion))
                    devol = Newtonsoft.Json.JsonConvert.DeserializeObject<Objetos.Devolucion>(devolucion);
                tickets = nvc["tickets"];
                if (!string.IsNullOrEmpty(tickets))
                    tic = Newtonsoft.Json.JsonConvert.DeserializeObject<Objetos.Ticket[]>(tickets);
                aplicaFacturaDigital = nvc["aplicaFacturaDigital"];
            }
            // The four checks run in a fixed order and stop at the first empty field. A request
            // missing both devolucion and tickets reports only devolucion.
            if (string.IsNullOrEmpty(facturaID))
            {
                Objetos.Error _e = new Objetos.Error();
                _e.Code = 2001;
                _e.Message = "Faltó definir el parametro\u00A0(facturaID).";
                throw new WebFaultException<Objetos.Error>(_e, HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrEmpty(devolucion))
            {
                Objetos.Error _e = new Objetos.Error();
                _e.Code = 2001;
                _e.Message = "Faltó definir el parametro\u00A0(devolucion).";
                throw new WebFaultException<Objetos.Error>(_e, HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrEmpty(tickets))
            {
                Objetos.Error _e = new Objetos.Error();
                _e.Code = 2001;
                _e.Message = "Faltó definir el parametro\u00A0(tickets).";
                throw new WebFaultException<Objetos.Error>(_e, HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrEmpty(aplicaFacturaDigital))
            {
                Objetos.Error _e = new Objetos.Error();
                _e.Code = 2001;
                _e.Message = "Faltó definir el parametro\u00A0(aplicaFacturaDigital).";
                throw new WebFaultException<Objetos.Error>(_e, HttpStatusCode.BadRequest);
            }

            #region conversion de parametros necesarios
            int _facturaID = 0;
            try
            {
                // int.TryParse leaves the output at 0 when the text is not an integer. For
                // facturaID "12a" the value passed on to Devolver is 0.
                int.TryParse(facturaID, out _facturaID);
            }
            catch
            {
                Objetos.Error _e = new Objetos.Error();
                _e.Code = 2002;
                _e.Message = "el parametro\u00A0(facturaID) tiene un formato errado.";
                throw new WebFaultException<Objetos.Error>(_e, HttpStatusCode.BadRequest);
            }

            int _aplicaFacturaDigital = 0;
            try
            {
                // The same rule applies to the flag: "1" gives 1, while "si" or "" gives 0.
                int.TryParse(aplicaFacturaDigital, out _aplicaFacturaDigital);
            }
            catch
            {
                Objetos.Error _e = new Objetos.Error();
                _e.Code = 2002;
                _e.Message = "el parametro\u00A0(aplicaFacturaDigital) tiene un formato errado.";
                throw new WebFaultException<Objetos.Error>(_e, HttpStatusCode.BadRequest);
            }
            #endregion
            // Every exception from the refund logic becomes a fault with code 0 and status 204
            // (NoContent), with the original message in the Error body.
            try
            {
                var result = manejador.Devolver(devol, tic, _facturaID, _aplicaFacturaDigital);
                return result;
            }
            catch (Exception ex)
            {
                Objetos.Error _e = new Objetos.Error();
                _e.Code = 0;
                _e.Message = ex.Message;
                throw new WebFaultException<Objetos.Error>(_e, HttpStatusCode.NoContent);
            }

        }


        /// <summary>
        /// GET endpoint that resends the purchase confirmation of order tID to the address given in
        /// correo, instead of the address stored for the order.
        /// </summary>
        [WebGet(UriTemplate = "ReenviarConfirmacionCompraOtroCorreo?Orden={tID}&correo={email}", ResponseFormat = WebMessageFormat.Json)]
        public bool ReenviarConfirmacionCompraOtroCorreo(string tID, string email)
        {
            #region validacion de datos de entrada
            if (string.IsNullOrEmpty(tID))
            {
                Objetos.Error _e = new Objetos.Error();
                _e.Code = 2001;
                _e.Message = "Faltó definir el parametro\u00A0(transaccionId).";
                throw new WebFaultException<Objetos.Error>(_e, HttpStatusCode.BadRequest);
            }
            #endregion

            #region conversion de parametros necesarios
            int _facturaID = 0;
            try
            {
                // The parsed number is not used further. The original tID string is what goes on
                // to EnviarEmailConfirmacion.
                int.TryParse(tID, out _facturaID);
            }
            catch
            {
                Objetos.Error _e = new Objetos.Error();
                _e.Code = 2002;
                _e.Message = "el parametro\u00A0(Orden) tiene un formato errado.";
                throw new WebFaultException<Objetos.Error>(_e, HttpStatusCode.BadRequest);
            }
            #endregion

            var database = new ZALLADOR.Model.DatabaseDataContext();
            try
            {
                // Builds the same form-style collection that EnviarEmailConfirmacion receives from
                // POST callers. The country id "19" and language "ES" are fixed, and email is
                // passed as given, including null when the query omits it.
                var nvc = new NameValueCollection();
                nvc.Add("transaccionId", tID);
                nvc.Add("email", email);
                nvc.Add("paisId", "19");
                nvc.Add("idioma", "ES");
                // Returns the sender's boolean as is. An exception it throws becomes a code-0
                // fault with status 204.
                var b = EnviarEmailConfirmacion(nvc);

                if (b)
                    return b;
                else
                    return false;
            }
            catch (Exception ex)
            {
                Objetos.Error _e = new Objetos.Error();
                _e.Code = 0;
                _e.Message = ex.Message;
                throw new WebFaultException<Objetos.Error>(_e, HttpStatusCode.NoContent);
            }
            finally
            {
                database.Dispose();
            }
        }

       /// <summary>
       /// GET endpoint that resends the confirmation of every order returned by the stored
       /// procedure sp_ObtenerOrdenesnoEnviadas.
       /// </summary>
       [WebGet(UriTemplate = "obtenerOrdenesaReenviar", ResponseFormat = WebMessageFormat.Json)]
        public bool obtenerOrdenesaReenviar()
        {
            var _database = new ZALLADOR.Model.DatabaseDataContext();
            try
            {

                // ToList materializes all IDs before the loop. The procedure's result reader is
                // therefore finished before each resend runs its own work.
                List<int> listaordenes = _database.sp_ObtenerOrdenesnoEnviadas().Select(d => d.ID).ToList();
                // Resends run one at a time in the procedure's order. The first exception stops
                // the loop, so orders after it are not attempted, while orders already handled
                // stay handled. True is returned only when every call finished without throwing.
                foreach (int item in listaordenes)
                {
                    ReenviarConfirmacionCompra(item.ToString());
                }
                return true;
            }
            catch (Exception ex)
            {
                Objetos.Error _e = new Objetos.Error();
                _e.Code = 0;
                _e.Message = ex.Message;
                throw new WebFaultException<Objetos.Error>(_e, HttpStatusCode.NoContent);
            }
            finally
            {
                _database.Dispose();

            }

        }

        /// <summary>
        /// GET endpoint that resends the confirmation for a free order, identified by invoice id
        /// fID, to the email stored on that invoice, in language pidioma.
        /// </summary>
        [WebGet(UriTemplate = "ReenviarConfirmacionCompraGratuita?Orden={fID}&idioma={pidioma}", ResponseFormat = WebMessageFormat.Json)]
        public bool ReenviarConfirmacionCompraGratuita(string fID, string pidioma)
        {
            #region validacion de datos de entrada
            if (string.IsNullOrEmpty(fID))
            {
                Objetos.Error _e = new Objetos.Error();
                _e.Code = 2001;
                _e.Message = "Faltó definir el parametro\u00A0(facturaid).";
                throw new WebFaultException<Objetos.Error>(_e, HttpStatusCode.BadRequest);
            }
            #endregion

            #region conversion de parametros necesarios
            int facturaID = 0;

            try
            {
                int.TryParse(fID, out facturaID);
            }
            catch
            {
                Objetos.Error _e = new Objetos.Error();
                _e.Code = 2002;
                _e.Message = "el parametro\u00A0(Orden) tiene un formato errado.";
                throw new WebFaultException<Objetos.Error>(_e, HttpStatusCode.BadRequest);
            }


            #endregion

            var database = new ZALLADOR.Model.DatabaseDataContext();
            try
            {
                // First throws when no invoice has this id. The catch below reports that as a
                // code-0 fault with status 204, as it does a null pidioma failing at ToLower.
                var email = (from f in database.Facturas
                             where f.ID == facturaID
                             select f.EmailCliente).First();
                // Unlike the paid resend, this collection uses the key "facturaId" and a
                // lower-cased language, matching what EnviarEmailConfirmacionGratuito reads.
                var nvc = new NameValueCollection();
                nvc.Add("facturaId", facturaID.ToString());
                nvc.Add("email", email);
                nvc.Add("idioma", pidioma.ToLower());
                bool b = this.EnviarEmailConfirmacionGratuito(nvc);

                if (b)
                    return true;
                else
                    return false;

            }
            catch (Exception ex)
            {

                Objetos.Error _e = new Objetos.Error();
                _e.Code = 0;
                _e.Message = ex.Message;
                throw new WebFaultException<Objetos.Error>(_e, HttpStatusCode.NoContent);
            }
            finally
            {
                database.Dispose();
            }
        }

        /// <summary>
        /// Groups seat labels by zone name into the caller's dictionary, adding to any lists
        /// already in it. Each boleto's DatosAuxiliares must be non-null, because its zone name is
        /// the dictionary key.
        /// </summary>
        private void PuestosCorreo(Objetos.Confirmacion confirmacion, Dictionary<string, List<string>> _listtickets)
        {

            List<string> puestos;
            foreach (Objetos.Boleto boleto in confirmacion.boletos)
            {
                var fila = boleto.PuestoFila;
                var numero = boleto.PuestoNumero;
                var _daux = boleto.DatosAuxiliares;
                var _zone = _daux.ZonaNombre;
                var _section = _daux.SeccionNombre;

                // The first boleto seen in a zone creates that zone's list. Without a seat number,
                // the list's single entry is the count of all boletos in that zone. With one, the
                // entry is "fila-numero". Three unnumbered general-admission tickets give ["3"],
                // and seats B/12 and B/13 give ["B-12", "B-13"].
                if (!_listtickets.ContainsKey(_zone))
                {
                    puestos = new List<string>();
                    if (string.IsNullOrEmpty(numero))
                        puestos.Add(confirmacion.boletos.Where(dauxi => dauxi.DatosAuxiliares.ZonaNombre == _zone).ToList().Count().ToString());
                    else
                        puestos.Add(fila + "-" + numero.Trim());
                    _listtickets.Add(_zone, puestos);
                }
                else
                {
                    puestos = _listtickets[_zone];
                    // Later boletos in a known zone add a label only when they carry a seat
                    // number. Unnumbered ones are already covered by the count stored for the
                    // zone's first boleto.
                    if (!string.IsNullOrEmpty(numero))
                        puestos.Add(fila + "-" + numero.Trim());
                }
            }
        }

        /// <summary>
        /// Renders the purchase confirmation for one order and returns it as PDF bytes. It must run
        /// inside an ASP.NET request, because it loads a user control, executes a page and reads
        /// HttpContext.Current. The dictionary passed in is filled with seat labels by zone.
        /// </summary>
        private byte[] CrearCorreo(Objetos.Confirmacion confirmacion, string idioma, CultureInfo culture, Dictionary<string, List<string>> _listtickets)
        {
            var body = new StringBuilder();

            PuestosCorreo(confirmacion, _listtickets);

            var _tickets = string.Empty;
            // Flattens the seat dictionary into one HTML line per zone. Zone "VIP" with ["B-12",
            // "B-13"] becomes "VIP B-12 B-13<br />".
            foreach (var item in _listtickets)
            {
                _tickets += item.Key;
                for (int i = 0; i < item.Value.Count; i++)
                    _tickets += " " + item.Value[i].Trim();
                _tickets += "<br />";
            }
            var mail = new ZALLADOR.Pages.SendMail();
            // The confirmation markup comes from the CorreoConfirmacionEventoNuevo user control,
            // hosted in a SendMail page so it can be executed and rendered to text below.
            var correoContent = mail.LoadControl("~/Pages/CorreoConfirmacionEventoNuevo.ascx") as ZALLADOR.Pages.CorreoConfirmacionEventoNuevo;
            correoContent.Titulo = confirmacion.nombreEvento;
            correoContent.Puestos = _tickets;
            correoContent.NumeroOrden = "FF" + confirmacion.FacturaFuncionID.ToString();
            correoContent.TarjetaHabiente = confirmacion.tarjetahabiente;
            correoContent.EventoID = confirmacion.EventoID.ToString();
            correoContent.LogoCliente = confirmacion.LogoCliente;
            var _templaAux = confirmacion.TemplateMails;
            correoContent.TemplatesMails = _templaAux;
            // The template with the latest FechaLocal wins. TemplateMails must hold at least one
            // entry, because FirstOrDefault returns null for an empty list and the property reads
            // below would then throw.
            var _templateAux2 = _templaAux.OrderByDescending(tm => tm.FechaLocal).ToList();
            var _templateMails = _templateAux2.FirstOrDefault();
            // Each template field that is null or empty falls back to the built-in default text or
            // logo path, field by field, so a template may override only some sections.
            correoContent.LogoTop = !string.IsNullOrEmpty(_templateMails.LogoTop) ? _templateMails.LogoTop : "/Content/Images/logo_rennemex_admin.png";
            correoContent.BodyMessage = !string.IsNullOrEmpty(_templateMails.BodyMessage) ? _templateMails.BodyMessage : @"Con tu compra ayudaran a 'Nombre Del Evento' a gritar ‘Go Green!’, con esta edición te regalamos este timbro exclusivo.";
            correoContent.BodyTerminalFooter = !string.IsNullOrEmpty(_templateMails.BodyTerminalFooter) ? _templateMails.BodyTerminalFooter : string.Format("Gracias por tu orden. <br>Servicio al Cliente: Help Line +1 555.010.0100 www.boleteria.example Email: sac@boleteria.example<br>{0} desarrolla eventos y prácticas que salvaguardan nuestros recursos naturales para que puedan disfrutarlos las nuevas generaciones. Únete a nuestra visión sin emisiones.", confirmacion.nombreEvento);
            correoContent.BodyTicketFooter = !string.IsNullOrEmpty(_templateMails.BodyTicketFooter) ? _templateMails.BodyTicketFooter : string.Format("Recuerde que el recinto automáticamente desechará aquellos tickets que estén mutilados o maltratados. Considere guardar un recibo de mutilación. {0} no se responsabiliza si el ticket es imposible de leer o es rechazado por el recinto.", confirmacion.RecintoNombre);
            correoContent.BodyCentralMessage = !string.IsNullOrEmpty(_templateMails.BodyCentralMessage) ? _templateMails.BodyCentralMessage : @"Con tu compra ayudaran a 'Nombre Del Evento' a gritar ‘Go Green!’, con esta edición te regalamos este timbro exclusivo.";
            correoContent.BodyWarningMessage = !string.IsNullOrEmpty(_templateMails.BodyWarningMessage) ? _templateMails.BodyWarningMessage : @"1. A NIÑOS CON TRES (3) AÑOS DE EDAD EN ADELANTE SE LEE  Y CONSIDERA UNA ENTRADA. 2. CONCIERTOS DE BANDAS DE ROCK - SE EXIGE UN TÚNEL SANITARIO. 3. APLICAN RESTRICCIONES DEL FORMATO # 23 original al 03/10/17 DE ENERO DE 2018. ESTA OBRA, PROPIEDAD DE: PRODUCTORES, ESTÁ PROTEGIDA POR LAS LEYES DE PROPIEDAD INTELECTUAL Y LAS LEYES ANTI-CHOTEO. LA REPROD. O SIMILTD. DE ESTE EVENTO O FORMATO ES LY Y CONSIDERA UN VIOLO. A QUIENQUIERA QUE LLAME SE -NO SE- LE PERM. EL ACCESO Y SE PUEDE EXT. DEL RECINTO. ESTA ENTRADA O TICKET, CONSTITUYE UN LICENCIA  EREVOCABLE PARA EL USO DEL MISMO. TODO TICKET QUE SE UTILICE CON FINES COMERC.VE. O PROMOCIONAL REQ. LA AUTORIZ. ESCRITA DE LA PRODUC. -> DISFR.  -> E&SC";
            correoContent.BodyClientFooter = !string.IsNullOrEmpty(_templateMails.BodyClientFooter) ? _templateMails.BodyClientFooter : @"Envíanos tus comentarios acerca de este mensaje a sac@boleteria.example";

            // One Entrada row per ticket type. Prices are divided by the first boleto's
            // Valor_dolar and taxes by each boleto's own, while Comision and dPrecioFinal stay
            // unconverted. Two boletos with PrecioBase 200, Valor_dolar 20 and Comision 5 give
            // PrecioBase "$10.00", PrecioFinal "$20.00", dPrecioFinal 400 and ComisionWeb 10.
            correoContent.Entradas = confirmacion.boletos.GroupBy(t => t.TipoentradaID)
                                                .Select(grp => new ZALLADOR.Pages.Entrada()
                                                {
                                                    Cantidad = (from gp in grp
                                                                where gp.TipoentradaID == grp.Key
                                                                select gp).Count(),
                                                    ComisionWeb = grp.Sum(x => x.Comision),
                                                    ImpuestoMuncipal = grp.Sum(x => (x.MontoImpuestoMunicipal / x.Valor_dolar)),
                                                    PrecioBase = (grp.Select(x => x.PrecioBase).First() / grp.Select(x => x.Valor_dolar).First()).ToString("C2", culture),
                                                    PrecioFinal = (grp.Sum(x => x.PrecioBase) / grp.Select(x => x.Valor_dolar).First()).ToString("C2", culture),
                                                    dPrecioFinal = grp.Sum(x => x.PrecioBase),
                                                    Tipo = grp.Select(x => x.DatosAuxiliares.TipoEntradaNombre).First()
                                                }).ToArray();
            // The totals sum the Entrada fields as shown, so SubTotal comes from dPrecioFinal. In
            // the example above it formats 400, and Total formats 400 + 10. The municipal tax is
            // shown as a line of its own and is not added into Total.
            correoContent.SubTotal = correoContent.Entradas.Sum(x => x.dPrecioFinal).ToString("c2", culture);
            correoContent.Comision = correoContent.Entradas.Sum(x => x.ComisionWeb).ToString("c2", culture);
            correoContent.Impuestos = correoContent.Entradas.Sum(x => x.ImpuestoMuncipal).ToString("c2", culture);
            // The tax line is attached to the SubTotal text, so the template shows it right under
            // the subtotal without a separate field.
            correoContent.SubTotal += "<br />Impuestos: " + correoContent.Impuestos.ToString();
            correoContent.Total = correoContent.Entradas.Sum(x => x.dPrecioFinal + x.ComisionWeb).ToString("c2", culture);
            correoContent.Idioma = idioma.ToLower();



            // Address text for a map query. The venue name is cut at its first '-'. The direccion
            // object and its ciudadRecinto must be non-null.
            correoContent.Google = string.Format("{0}, {1}, {2} {3}, {4}, {5}", confirmacion.RecintoNombre.Split('-')[0],
                confirmacion.direccion.ciudadRecinto.ciudad,
                confirmacion.direccion.ciudadRecinto.Estado,
                confirmacion.direccion.ZipCode,
                confirmacion.direccion.calle1,
                confirmacion.direccion.calle2);
            // The culture name is built as language plus "-US", so "es" gives "es-US" and "en"
            // gives "en-US". Any other code must also form a culture .NET knows.
            var _fecha = confirmacion.FechaHora.ToString("D", new CultureInfo(idioma.ToLower() + "-US"));
            var n = _fecha.ToCharArray();
            // Spanish long dates begin with a lowercase weekday, for example "martes, 5 de marzo
            // de 2024", so the first character is upper-cased for display.
            n[0] = Char.ToUpper(n[0]);
            correoContent.Cuando = new string(n);
            correoContent.CuandoHora = confirmacion.FechaHora.ToString("t", new CultureInfo(idioma.ToLower() + "-US"));
            correoContent.Donde = confirmacion.RecintoNombre.Split('-')[0];
            correoContent.DondeFila2 = string.Format("{0} {1}",
                confirmacion.direccion.calle1,
                confirmacion.direccion.calle2);
            // RecintoNombre must contain at least one '-'. The part after it is used as the city
            // line, for example "Arena Norte-Monterrey" gives "Monterrey, NL 64000", and a name
            // without '-' throws IndexOutOfRangeException here.
            correoContent.DondeFila3 = string.Format("{0}, {1} {2}",
                confirmacion.RecintoNombre.Split('-')[1],
                confirmacion.direccion.ciudadRecinto.Estado,
                confirmacion.direccion.ZipCode);

            // Accented vowels and Ñ are mapped to plain lowercase letters in the map text only.
            // Upper-case accented letters also become lowercase, so "ÁREA" turns into "aREA".
            correoContent.Google = correoContent.Google.Replace("á", "a").Replace("é", "e").Replace("í", "i").Replace("ó", "o").Replace("ú", "u").Replace("Á", "a").Replace("É", "e").Replace("Í", "i").Replace("Ó", "o").Replace("Ú", "u").Replace("Ñ", "n").Replace("ñ", "n");

            // The QR image URL points back at the current host's GenerateCodeQr.ashx handler, with
            // an empty m value and the function-invoice id as ff, both URL-encoded.
            correoContent.QrCode = string.Format("{0}://{1}/ApiHandlers/GenerateCodeQr.ashx?e=L&q=Two&s=4&m={2}&ff={3}", HttpContext.Current.Request.Url.Scheme, HttpContext.Current.Request.Url.Authority, HttpUtility.UrlEncode(""), HttpUtility.UrlEncode(confirmacion.FacturaFuncionID.ToString()));

            StringWriter writer = new StringWriter(body);
            HtmlTextWriter htmlWriter = new HtmlTextWriter(writer);

            mail.Controls.Add(correoContent);

            // Server.Execute runs the SendMail page with the control attached and writes its HTML
            // into body through the HtmlTextWriter. The false argument leaves the query string and
            // form collections out of the executed page.
            HttpContext.Current.Server.Execute(mail, htmlWriter, false);

            // The same accent-to-entity replacement as ReplaceAcutes, applied to the rendered HTML
            // before it reaches the PDF parser.
            body.Replace("á", "&aacute;");
            body.Replace("é", "&eacute;");
            body.Replace("í", "&iacute;");
            body.Replace("ó", "&oacute;");
            body.Replace("ú", "&uacute;");

            body.Replace("Á", "&Aacute;");
            body.Replace("É", "&Eacute;");
            body.Replace("Í", "&Iacute;");
            body.Replace("Ó", "&Oacute;");
            body.Replace("Ú", "&Uacute;");

            body.Replace("Ñ", "&Ntilde;");
            body.Replace("ñ", "&ntilde;");
            MemoryStream ms = new MemoryStream();
            Document doc = new Document();
            // The PdfWriter ties the document to the in-memory stream, and Open must come before
            // any content is parsed into it.
            PdfWriter write = PdfWriter.GetInstance(doc, ms);

            doc.Open();
            using (System.IO.MemoryStream mes = new System.IO.MemoryStream(Encoding.UTF8.GetBytes(body.ToString())))
            {
                // The XML worker needs well-formed XHTML from the control. After the entity
                // replacement, the listed accented letters reach the byte stream as ASCII, which
                // matches the Encoding.ASCII passed here.
                XMLWorkerHelper.GetInstance().ParseXHtml(write, doc, mes, Encoding.ASCII);
            }
            // Close writes the PDF trailer and closes the stream. MemoryStream.ToArray still
            // returns the full buffer after the stream is closed.
            doc.Close();
            return ms.ToArray();
        }

        /// <summary>
        /// POST endpoint that emails a subscription purchase confirmation. It takes form keys
        /// transaccionid, email and idioma in lowercase, and reports failures after validation as
        /// false instead of a fault.
        /// </summary>
        [WebInvoke(UriTemplate = "EnviarEmailConfirmacionSuscripcion", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public bool EnviarEmailConfirmacionSuscripcion(NameValueCollection nvc)
        {
            // A null collection turns every value into an empty string, so the first check below
            // rejects it with code 2001.
            var transaccionid = nvc == null ? string.Empty : nvc["transaccionid"];
            var email = nvc == null ? string.Empty : nvc["email"];
            var idioma = nvc == null ? string.Empty : nvc["idioma"];

            #region validacion de datos de entrada
            // These faults are thrown before the try blocks, so missing parameters still reach the
            // caller as status 400 rather than as a false result.
            if (string.IsNullOrEmpty(transaccionid))
            {
                Objetos.Error _e = new Objetos.Error();
                _e.Code = 2001;
                _e.Message = "Faltó definir el parametro\u00A0(FacturaID).";
                throw new WebFaultException<Objetos.Error>(_e, HttpStatusCode.BadRequest);
            }
            if (string.IsNullOrEmpty(email))
            {
                Objetos.Error _e = new Objetos.Error();
                _e.Code = 2001;
                _e.Message = "Faltó definir el parametro\u00A0(email).";
                throw new WebFaultException<Objetos.Error>(_e, HttpStatusCode.BadRequest);
            }
            if (string.IsNullOrEmpty(idioma))
            {
                Objetos.Error _e = new Objetos.Error();
                _e.Code = 2001;
                _e.Message = "Faltó definir el parametro\u00A0(idioma).";
                throw new WebFaultException<Objetos.Error>(_e, HttpStatusCode.BadRequest);
            }
            #endregion

            #region conversion de parametros necesarios
            int _facturaID = 0;
            try
            {
                int.TryParse(transaccionid, out _facturaID);
            }
            catch
            {
                Objetos.Error _e = new Objetos.Error();
                _e.Code = 2002;
                _e.Message = "el parametro\u00A0(transaccionid) tiene un formato errado.";
                throw new WebFaultException<Objetos.Error>(_e, HttpStatusCode.BadRequest);
            }
            #endregion

            DateTime faltaprocesar = DateTime.UtcNow;
            var database = new ZALLADOR.Model.DatabaseDataContext();
            try
            {
                var _tID = transaccionid.Trim();

                var culturename = ZALLADOR.Model.Comun.TryGetCurrencyCulture("USD", "");
                // CreateSpecificCulture returns a writable culture, which allows the negative
                // currency pattern to be changed for the amounts formatted in the subscription
                // body.
                var culture = CultureInfo.CreateSpecificCulture(culturename);
                culture.NumberFormat.CurrencyNegativePattern = 12;

                //Se obtiene la información de la confirmación de suscripción
                var transaccionSuscripcion = new SgbTransaccionSuscripcion();
                // Loads the subscription confirmation through SgbTransaccionSuscripcion using the
                // parsed id, which is 0 when transaccionid is not an integer.
                var confirmacion = transaccionSuscripcion.ObtenerConfirmacionSuscricionPorID(_facturaID.ToString());


                // A failure while building or sending the mail is caught here and returns false.
                // The outer catch covers failures while loading the confirmation or culture.
                try
                {
                    #region correousuario
                    Model.Correo email_confirmacion = new Model.Correo();

                    Objetos.Correo correo = new Objetos.Correo();
                    correo.EmailFrom = System.Configuration.ConfigurationManager.AppSettings["MailNoReply"];
                    correo.EmailTo = email;
                    // The subject uses the subscription group name from the confirmation, so
                    // Suscripcion and its GrupoSuscripcion must be non-null. Only "es" in any case
                    // selects Spanish.
                    if (idioma.ToLower() == "es")
                        correo.Razon = string.Format("RENNEMEX, Información de compra sobre {1} ", _tID.Trim(), confirmacion.Suscripcion.GrupoSuscripcion.Nombre.Trim());
                    else
                        correo.Razon = string.Format("RENNEMEX, Order information about {1}", _tID.Trim(), confirmacion.Suscripcion.GrupoSuscripcion.Nombre.Trim());

                    correo.Body = email_confirmacion.BodySuscription(_tID, idioma, confirmacion, culture);
                    correo.bbc = Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings["Bbc"]);

                    correo.EmailCopy = System.Configuration.ConfigurationManager.AppSettings["MailCopyTo"];

                    email_confirmacion.EnviarMail(correo);
                    #endregion 
                }
                catch (Exception)
                {
                    return false;

                }


                return true;

            }

            catch (Exception)
            {
                return false;

            }

        }


        /// <summary>
        /// Replaces the five accented vowels in both cases, plus Ñ and ñ, with HTML named entities
        /// in place, and returns the same StringBuilder so calls can be chained. Other accented
        /// characters, such as ü, are left unchanged. None of the replacement texts contains a
        /// later target, so the order of the steps does not change the result.
        /// </summary>
        StringBuilder ReplaceAcutes(StringBuilder _string)
        {
            _string.Replace("á", "&aacute;");
            _string.Replace("é", "&eacute;");
            _string.Replace("í", "&iacute;");
            _string.Replace("ó", "&oacute;");
            _string.Replace("ú", "&uacute;");

            _string.Replace("Á", "&Aacute;");
            _string.Replace("É", "&Eacute;");
            _string.Replace("Í", "&Iacute;");
            _string.Replace("Ó", "&Oacute;");
            _string.Replace("Ú", "&Uacute;");

            _string.Replace("Ñ", "&Ntilde;");
            _string.Replace("ñ", "&ntilde;");
            return _string;
        }

    }
}
