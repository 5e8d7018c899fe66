/*
 * Renders HTML mail bodies from ASP.NET user controls and sends the membership confirmation. Each
 * EmailBody method creates a SendMail page and loads one .ascx. It copies into that control the
 * totals already formatted in ModeloCorreoSkin and data taken from the Objetos.Confirmacion. It
 * then adds the control to the page, runs the page through Server.Execute into a StringBuilder and
 * passes the result through ReplaceAcutes. The methods differ in the control they load, in how
 * they treat a missing detalleRegistro, and in extra fields such as styles or breakdown values.
 * All of them need HttpContext.Current, so they only run while a request is being served.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Web;
using System.Web.Security;
using System.Globalization;
using System.Linq.Expressions;
using System.Net.Mail;
using System.IO;
using System.Text;
using System.Data.Linq.SqlClient;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using ZALLADOR.Pages;
using ZALLADOR.Pages.EmailBody;
using Webpay.Transbank.Library;
using System.Web.UI;

namespace ZALLADOR.Servicios.Montaje
{
    #region WCF Services

    public partial class SgbVenta
    {
        private DemonioHandler manejador = DemonioHandler.GetInstance();

        /// <summary>
        /// Envía Email confirmación a un correo específico al realizar una compra
        /// </summary>
        [WebInvoke(UriTemplate = "EnviarEmailConfirmacionSuscripcionSeparacion", Method = "POST",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        public bool EnviarEmailConfirmacionSuscripcionSeparacion(NameValueCollection nvc)
        {
            // A null collection counts as missing both values. The transaction id is read under
            // the key "transaccionid".
            var transaccionID = nvc == null ? string.Empty : nvc["transaccionid"];
            var email = nvc == null ? string.Empty : nvc["email"];

            // Missing values are reported to the caller as an HTTP 400 fault with code 2001. This
            // happens before any database or mail work; later failures only produce false.
            if (string.IsNullOrEmpty(transaccionID))
            {
                Objetos.Error e = new Objetos.Error();
                e.Code = 2001;
                e.Message = "Faltó definir el parametro\u00A0(TransaccionID).";

                // WebFaultException makes WCF answer with the given status code and send the Error
                // object as the fault detail in the response format.
                throw new WebFaultException<Objetos.Error>(e, System.Net.HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrEmpty(email))
            {
                Objetos.Error e = new Objetos.Error();
                e.Code = 2001;
                e.Message = "Faltó definir el parametro\u00A0(email).";

                throw new WebFaultException<Objetos.Error>(e, System.Net.HttpStatusCode.BadRequest);
            }

            var iTransaccionID = 0;
            try
            {
                // Text that is not an integer leaves iTransaccionID at 0. That id is then passed
                // on as "0".
                int.TryParse(transaccionID, out iTransaccionID);
            }
            catch
            {
                Objetos.Error e = new Objetos.Error();
                e.Code = 2002;
                e.Message = "el parametro\u00A0(transaccionid) tiene un formato errado.";

                throw new WebFaultException<Objetos.Error>(e, System.Net.HttpStatusCode.BadRequest);
            }
            var tiempoUtc = DateTime.UtcNow;
            var sql = new DatabaseDataContext();
            try
            {
                // The trimmed id text, not the parsed number, is what the control receives as the
                // original order number.
                var transactionEncoding = transaccionID.Trim();
                CultureInfo culture = CultureInfo.CreateSpecificCulture("es-CL");
                culture.NumberFormat.CurrencyNegativePattern = 12;

                // The subscription confirmation is loaded by the parsed id converted back to text.
                // An exception from that lookup reaches the outer catch and returns false.
                SgbTransaccionSuscripcion stransaccion = new SgbTransaccionSuscripcion();

                //Obtenemos confirmacion de la suscripcion
                var confirmacion = stransaccion.ObtenerConfirmacionSuscricionPorID(iTransaccionID.ToString());

                // The inner try covers only rendering and sending. Both catch blocks return false,
                // so the caller cannot tell which step failed.
                try
                {
                    Model.Correo mailSender = new Model.Correo();
                    Objetos.Correo correoObj = new Objetos.Correo();

                    SendMail page = new SendMail();
                    // If the loaded control is not an EmailBodyMembershipChile, the as cast gives
                    // null. The next assignment throws and the method returns false.
                    EmailBodyMembershipChile control = page.LoadControl("~/Pages/EmailBody/EmailBodyMembershipChile.ascx") as EmailBodyMembershipChile;
                    //el valor de los siguientes controles se colocan en el codebehind
                    control.confirmacion = confirmacion;
                    control.numberOrderOriginal = transactionEncoding;

                    page.Controls.Add(control);
                    StringBuilder sb = new StringBuilder();
                    StringWriter stringWriter = new StringWriter(sb);
                    HtmlTextWriter htmlWriter = new HtmlTextWriter(stringWriter);
                    // preserveForm false means the executed page does not see the current
                    // request's form and query values. The page's HTML lands in sb.
                    HttpContext.Current.Server.Execute(page, htmlWriter, false);
                    sb = ReplaceAcutes(sb);
                    correoObj.EmailFrom = ConfigurationManager.AppSettings["MailNoReply"];
                    correoObj.EmailTo = email;
                    // Only argument {1}, the trimmed subscription group name, appears in the
                    // subject; the subject is always in Spanish.
                    correoObj.Razon = string.Format("RENNEMEX, Información de compra sobre {1} ", transactionEncoding, confirmacion.Suscripcion.GrupoSuscripcion.Nombre.Trim());
                    correoObj.Body = sb.ToString();
                    correoObj.bbc = Convert.ToBoolean(ConfigurationManager.AppSettings["Bbc"]);
                    correoObj.EmailCopy = ConfigurationManager.AppSettings["MailCopyTo"];

                    // Sending happens only after the body has rendered completely, so a rendering
                    // failure sends nothing.
                    mailSender.EnviarMail(correoObj);
                }
                catch (Exception ex)
                {
                    //Se envía falso para no detener la aplicación
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                //Se envía falso para no detener la aplicación
                return false;
            }
        }

        /// <summary>
        /// Renders the EmailBodySkinOrlando control. correo must already hold its amounts formatted
        /// as text. culture is used only to print a zero donation. Because drID reads
        /// detalleRegistro.ID directly, the confirmation must have a detalleRegistro.
        /// </summary>
        private StringBuilder EmailBodyOrlando(string tID, string numberOrder, ModeloCorreoSkin correo, Objetos.Confirmacion confirmacion, CultureInfo culture)
        {
            SendMail page = new SendMail();
            EmailBodySkinOrlando control = page.LoadControl("~/Pages/EmailBody/EmailBodySkinOrlando.ascx") as EmailBodySkinOrlando;

            // Entradas holds one priced line per ticket type. EntradaDetalladas holds one entry
            // per ticket with its type, row, seat and gate.
            control.Entradas = correo.Entradas;
            control.EntradaDetalladas = correo.EntradaDetalladas;
            control.NumeroTarjeta = confirmacion.MascaraTarjeta;
            // The senders write the literal "0" when there is no donation. It is replaced by zero
            // in the culture, for example $0.00 under en-US, so the body always shows a currency
            // amount.
            control.DonacionMonto = (correo.Donacion != "0") ? correo.Donacion : 0.ToString("c2", culture);
            control.SubTotal = correo.SubTotal;
            control.Total = correo.Total;
            control.TransaccionID = tID;
            control.drID = confirmacion.detalleRegistro.ID.ToString();
            control.idioma = correo.Idioma;
            control.skinid = correo.skinid;
            control.QrCode = correo.QrCode;
            control.confirmacion = confirmacion;
            control.numeroorden = numberOrder; ;
            // For venue "Teatro Azul-Miami", street "100 Main St", second line "Suite 4", state
            // "FL" and zip "33101", this gives "Teatro Azul, 100 Main St Suite 4, FL 33101". The
            // city is not part of the line.
            control.direccion = confirmacion.RecintoNombre.Split('-')[0] + ", " + confirmacion.direccion.calle1 + " " + confirmacion.direccion.calle2 + ", " + confirmacion.direccion.ciudadRecinto.Estado + " " + confirmacion.direccion.ZipCode;

            page.Controls.Add(control);
            StringBuilder sb = new StringBuilder();
            StringWriter stringWriter = new StringWriter(sb);
            HtmlTextWriter htmlWriter = new HtmlTextWriter(stringWriter);
            // The page is executed inside the current request, and its output is collected only
            // through sb.
            HttpContext.Current.Server.Execute(page, htmlWriter, false);
            // What goes back to the caller is the builder that ReplaceAcutes returns.
            sb = ReplaceAcutes(sb);
            return sb;
        }

        /// <summary>
        /// Renders the EmailBodySkinCDC control from the same inputs and in the same order as
        /// EmailBodyOrlando. It also reads detalleRegistro.ID directly, so that object must be set.
        /// </summary>
        private StringBuilder EmailBodyCDC(string tID, string numberOrder, ModeloCorreoSkin correo, Objetos.Confirmacion confirmacion, CultureInfo culture)
        {
            SendMail page = new SendMail();
            EmailBodySkinCDC control = page.LoadControl("~/Pages/EmailBody/EmailBodySkinCDC.ascx") as EmailBodySkinCDC;

            control.Entradas = correo.Entradas;
            control.EntradaDetalladas = correo.EntradaDetalladas;
            control.NumeroTarjeta = confirmacion.MascaraTarjeta;
            control.DonacionMonto = (correo.Donacion != "0") ? correo.Donacion : 0.ToString("c2", culture);
            control.SubTotal = correo.SubTotal;
            control.Total = correo.Total;
            control.TransaccionID = tID;
            control.drID = confirmacion.detalleRegistro.ID.ToString();
            control.idioma = correo.Idioma;
            control.skinid = correo.skinid;
            control.QrCode = correo.QrCode;
            control.confirmacion = confirmacion;
            control.numeroorden = numberOrder; ;
            control.direccion = confirmacion.RecintoNombre.Split('-')[0] + ", " + confirmacion.direccion.calle1 + " " + confirmacion.direccion.calle2 + ", " + confirmacion.direccion.ciudadRecinto.Estado + " " + confirmacion.direccion.ZipCode;

            page.Controls.Add(control);
            StringBuilder sb = new StringBuilder();
            StringWriter stringWriter = new StringWriter(sb);
            HtmlTextWriter htmlWriter = new HtmlTextWriter(stringWriter);
            HttpContext.Current.Server.Execute(page, htmlWriter, false);
            sb = ReplaceAcutes(sb);
            return sb;
        }

        /// <summary>
        /// Renders the EmailBodySkinOcean control with the shared skin fields. correo.Comision is
        /// not passed to this control.
        /// </summary>
        private StringBuilder EmailBodyOcean(string tID, string numberOrder, ModeloCorreoSkin correo, Objetos.Confirmacion confirmacion, CultureInfo culture)
        {
            SendMail page = new SendMail();
            EmailBodySkinOcean control = page.LoadControl("~/Pages/EmailBody/EmailBodySkinOcean.ascx") as EmailBodySkinOcean;

            control.Entradas = correo.Entradas;
            control.EntradaDetalladas = correo.EntradaDetalladas;
            control.NumeroTarjeta = confirmacion.MascaraTarjeta;
            control.DonacionMonto = (correo.Donacion != "0") ? correo.Donacion : 0.ToString("c2", culture);
            control.SubTotal = correo.SubTotal;
            control.Total = correo.Total;
            control.TransaccionID = tID;
            control.drID = confirmacion.detalleRegistro.ID.ToString();
            control.idioma = correo.Idioma;
            control.skinid = correo.skinid;
            control.QrCode = correo.QrCode;
            control.confirmacion = confirmacion;
            control.numeroorden = numberOrder; ;
            control.direccion = confirmacion.RecintoNombre.Split('-')[0] + ", " + confirmacion.direccion.calle1 + " " + confirmacion.direccion.calle2 + ", " + confirmacion.direccion.ciudadRecinto.Estado + " " + confirmacion.direccion.ZipCode;

            page.Controls.Add(control);
            StringBuilder sb = new StringBuilder();
            StringWriter stringWriter = new StringWriter(sb);
            HtmlTextWriter htmlWriter = new HtmlTextWriter(stringWriter);
            HttpContext.Current.Server.Execute(page, htmlWriter, false);
            sb = ReplaceAcutes(sb);
            return sb;
        }

        /// <summary>
        /// Renders the EmailBodySkinPiaf control with the shared skin fields. As with the other
        /// bodies, culture is used only to format a zero donation.
        /// </summary>
        private StringBuilder EmailBodyPiaf(string tID, string numberOrder, ModeloCorreoSkin correo, Objetos.Confirmacion confirmacion, CultureInfo culture)
        {
            SendMail page = new SendMail();
            EmailBodySkinPiaf control = page.LoadControl("~/Pages/EmailBody/EmailBodySkinPiaf.ascx") as EmailBodySkinPiaf;

            control.Entradas = correo.Entradas;
            control.EntradaDetalladas = correo.EntradaDetalladas;
            control.NumeroTarjeta = confirmacion.MascaraTarjeta;
            control.DonacionMonto = (correo.Donacion != "0") ? correo.Donacion : 0.ToString("c2", culture);
            control.SubTotal = correo.SubTotal;
            control.Total = correo.Total;
            control.TransaccionID = tID;
            control.drID = confirmacion.detalleRegistro.ID.ToString();
            control.idioma = correo.Idioma;
            control.skinid = correo.skinid;
            control.QrCode = correo.QrCode;
            control.confirmacion = confirmacion;
            control.numeroorden = numberOrder; ;
            control.direccion = confirmacion.RecintoNombre.Split('-')[0] + ", " + confirmacion.direccion.calle1 + " " + confirmacion.direccion.calle2 + ", " + confirmacion.direccion.ciudadRecinto.Estado + " " + confirmacion.direccion.ZipCode;

            page.Controls.Add(control);
            StringBuilder sb = new StringBuilder();
            StringWriter stringWriter = new StringWriter(sb);
            HtmlTextWriter htmlWriter = new HtmlTextWriter(stringWriter);
            HttpContext.Current.Server.Execute(page, htmlWriter, false);
            sb = ReplaceAcutes(sb);
            return sb;
        }

        /// <summary>
        /// Renders the EmailBodySkinLeClub control. Unlike Orlando, CDC, Ocean and Piaf, it accepts
        /// a confirmation without detalleRegistro and then sends an empty drID.
        /// </summary>
        private StringBuilder EmailBodyLeClub(string tID, string numberOrder, ModeloCorreoSkin correo, Objetos.Confirmacion confirmacion, CultureInfo culture)
        {
            SendMail page = new SendMail();
            EmailBodySkinLeClub control = page.LoadControl("~/Pages/EmailBody/EmailBodySkinLeClub.ascx") as EmailBodySkinLeClub;

            control.Entradas = correo.Entradas;
            control.EntradaDetalladas = correo.EntradaDetalladas;
            control.NumeroTarjeta = confirmacion.MascaraTarjeta;
            control.DonacionMonto = (correo.Donacion != "0") ? correo.Donacion : 0.ToString("c2", culture);
            control.SubTotal = correo.SubTotal;
            control.Total = correo.Total;
            control.TransaccionID = tID;
            control.drID = (confirmacion.detalleRegistro != null) ? confirmacion.detalleRegistro.ID.ToString() : string.Empty;
            control.idioma = correo.Idioma;
            control.skinid = correo.skinid;
            control.QrCode = correo.QrCode;
            control.confirmacion = confirmacion;
            control.numeroorden = numberOrder; ;
            control.direccion = confirmacion.RecintoNombre.Split('-')[0] + ", " + confirmacion.direccion.calle1 + " " + confirmacion.direccion.calle2 + ", " + confirmacion.direccion.ciudadRecinto.Estado + " " + confirmacion.direccion.ZipCode;

            page.Controls.Add(control);
            StringBuilder sb = new StringBuilder();
            StringWriter stringWriter = new StringWriter(sb);
            HtmlTextWriter htmlWriter = new HtmlTextWriter(stringWriter);
            HttpContext.Current.Server.Execute(page, htmlWriter, false);
            sb = ReplaceAcutes(sb);
            return sb;
        }

        /// <summary>
        /// Picks one of two controls by TemplateCanje. Both receive the paid-show data
        /// (FuncionAbonada, FuncionesAbonada) and correo's EsEfectivoUsd and MontoTotalUsd values.
        /// Both accept a missing detalleRegistro. Only the regular EU body also receives the
        /// breakdown.
        /// </summary>
        private StringBuilder EmailBodyEU(string tID, string numberOrder, ModeloCorreoSkin correo, Objetos.Confirmacion confirmacion, CultureInfo culture)
        {
            SendMail page = new SendMail();
            // Only an explicit true selects the canje body; every other value goes to
            // EmailBodySkinEU.
            if (confirmacion.TemplateCanje == true)
            {
                EmailBodySkinEUCanje control = page.LoadControl("~/Pages/EmailBody/EmailBodySkinEUCanje.ascx") as EmailBodySkinEUCanje;
                control.Entradas = correo.Entradas;
                control.EntradaDetalladas = correo.EntradaDetalladas;
                control.FuncionAbonada = confirmacion.FuncionAbonada;
                control.FuncionesAbonada = confirmacion.FuncionesAbonada;
                control.NumeroTarjeta = confirmacion.MascaraTarjeta;
                control.DonacionMonto = (correo.Donacion != "0") ? correo.Donacion : 0.ToString("c2", culture);
                control.SubTotal = correo.SubTotal;
                control.Total = correo.Total;
                control.TransaccionID = tID;
                // These dollar-payment values are copied exactly as the caller computed them;
                // nothing is formatted here.
                control.EsEfectivoUsd = correo.EsEfectivoUsd;
                control.MontoTotalUsd = correo.MontoTotalUsd;
                control.drID = (confirmacion.detalleRegistro != null) ? confirmacion.detalleRegistro.ID.ToString() : string.Empty;
                control.idioma = correo.Idioma;
                control.skinid = correo.skinid;
                control.QrCode = correo.QrCode;
                control.confirmacion = confirmacion;
                control.numeroorden = numberOrder; ;
                control.direccion = confirmacion.RecintoNombre.Split('-')[0] + ", " + confirmacion.direccion.calle1 + " " + confirmacion.direccion.calle2 + ", " + confirmacion.direccion.ciudadRecinto.Estado + " " + confirmacion.direccion.ZipCode;

                page.Controls.Add(control);
                StringBuilder sb = new StringBuilder();
                StringWriter stringWriter = new StringWriter(sb);
                HtmlTextWriter htmlWriter = new HtmlTextWriter(stringWriter);
                HttpContext.Current.Server.Execute(page, htmlWriter, false);
                sb = ReplaceAcutes(sb);
                return sb;
            }
            else
            {
                EmailBodySkinEU control = page.LoadControl("~/Pages/EmailBody/EmailBodySkinEU.ascx") as EmailBodySkinEU;

                control.Entradas = correo.Entradas;
                control.EntradaDetalladas = correo.EntradaDetalladas;
                control.FuncionAbonada = confirmacion.FuncionAbonada;
                control.FuncionesAbonada = confirmacion.FuncionesAbonada;
                control.NumeroTarjeta = confirmacion.MascaraTarjeta;
                control.DonacionMonto = (correo.Donacion != "0") ? correo.Donacion : 0.ToString("c2", culture);
                control.SubTotal = correo.SubTotal;
                control.Total = correo.Total;
                control.TransaccionID = tID;
                control.EsEfectivoUsd = correo.EsEfectivoUsd;
                control.MontoTotalUsd = correo.MontoTotalUsd;
                control.drID = (confirmacion.detalleRegistro != null) ? confirmacion.detalleRegistro.ID.ToString() : string.Empty;
                control.idioma = correo.Idioma;
                control.skinid = correo.skinid;
                control.QrCode = correo.QrCode;
                control.confirmacion = confirmacion;
                control.numeroorden = numberOrder; ;
                control.direccion = confirmacion.RecintoNombre.Split('-')[0] + ", " + confirmacion.direccion.calle1 + " " + confirmacion.direccion.calle2 + ", " + confirmacion.direccion.ciudadRecinto.Estado + " " + confirmacion.direccion.ZipCode;

                // The regular EU body also receives the whole ModeloCorreoSkin and the
                // confirmation's breakdown type, besides the single fields set above.
                control.Correo = correo;
                control.TipoDesglose = confirmacion.TipoDesglose;
                // Each breakdown amount travels with its preformatted text, both copied from
                // correo: base price total, web fee, price including fee, and fee breakdown.
                control.Desglose = new EmailBodySkinEU.DesgloseValues
                {
                    PrecioBaseTotal = correo.PrecioBaseTotal,
                    PrecioBaseTotalString = correo.PrecioBaseTotalString,

                    ComisionWebValue = correo.ComisionWebValue,
                    ComisionWebValueString = correo.ComisionWebValueString,

                    PrecioConComision = correo.PrecioConComision,
                    PrecioConComisionString = correo.PrecioConComisionString,

                    ComisionDesglose = correo.ComisionDesglose,
                    ComisionDesgloseString = correo.ComisionDesgloseString,
                };

                page.Controls.Add(control);
                StringBuilder sb = new StringBuilder();
                StringWriter stringWriter = new StringWriter(sb);
                HtmlTextWriter htmlWriter = new HtmlTextWriter(stringWriter);
                HttpContext.Current.Server.Execute(page, htmlWriter, false);
                sb = ReplaceAcutes(sb);
                return sb;
            }
        }

        /// <summary>
        /// Renders the EmailBodySkinLatinoamerica control with the shared skin fields.
        /// detalleRegistro must be set, because its ID is read directly.
        /// </summary>
        private StringBuilder EmailBodyLatinoamerica(string tID, string numberOrder, ModeloCorreoSkin correo, Objetos.Confirmacion confirmacion, CultureInfo culture)
        {
            SendMail page = new SendMail();
            
            EmailBodySkinLatinoamerica control = page.LoadControl("~/Pages/EmailBody/EmailBodySkinLatinoamerica.ascx") as EmailBodySkinLatinoamerica;

            control.Entradas = correo.Entradas;
            control.EntradaDetalladas = correo.EntradaDetalladas;
            control.NumeroTarjeta = confirmacion.MascaraTarjeta;
            control.DonacionMonto = (correo.Donacion != "0") ? correo.Donacion : 0.ToString("c2", culture);
            control.SubTotal = correo.SubTotal;
            control.Total = correo.Total;
            control.TransaccionID = tID;
            control.drID = confirmacion.detalleRegistro.ID.ToString();
            control.idioma = correo.Idioma;
            control.skinid = correo.skinid;
            control.QrCode = correo.QrCode;
            control.confirmacion = confirmacion;
            control.numeroorden = numberOrder; ;
            control.direccion = confirmacion.RecintoNombre.Split('-')[0] + ", " + confirmacion.direccion.calle1 + " " + confirmacion.direccion.calle2 + ", " + confirmacion.direccion.ciudadRecinto.Estado + " " + confirmacion.direccion.ZipCode;

            page.Controls.Add(control);
            StringBuilder sb = new StringBuilder();
            StringWriter stringWriter = new StringWriter(sb);
            HtmlTextWriter htmlWriter = new HtmlTextWriter(stringWriter);
            HttpContext.Current.Server.Execute(page, htmlWriter, false);
            sb = ReplaceAcutes(sb);
            return sb;
        }

        /// <summary>
        /// Public builder for a membership body. It sets no ticket details, QR, address or styles.
        /// It passes correo.Comision as the membership fee and the additional membership amount as
        /// MontoLegacy. A null detalleRegistro gives a null drID through ?..
        /// </summary>
        public StringBuilder EmailBodyMembershipUsa(string tID, string numberOrder, ModeloCorreoSkin correo, Objetos.Confirmacion confirmacion, CultureInfo culture)
        {
            SendMail page = new SendMail();
            EmailBodyMembershipUSA control = page.LoadControl("~/Pages/EmailBody/EmailBodyMembershipUSA.ascx") as EmailBodyMembershipUSA;

            control.Entradas = correo.Entradas;
            control.NumeroTarjeta = confirmacion.MascaraTarjeta;
            control.DonacionMonto = (correo.Donacion != "0") ? correo.Donacion : 0.ToString("c2", culture);
            control.SubTotal = correo.SubTotal;
            control.Total = correo.Total;
            control.TransaccionID = tID;
            control.drID = confirmacion.detalleRegistro?.ID.ToString();
            control.idioma = correo.Idioma;
            control.skinid = correo.skinid;
            control.ComisionMembresia = correo.Comision;
            // A missing MembresiaAdicional counts as zero, so the amount shows as $0.00 under
            // en-US instead of staying empty.
            control.MontoLegacy = (confirmacion.MembresiaAdicional?.monto ?? decimal.Zero).ToString("c2", culture);

            control.confirmacion = confirmacion;
            control.numeroorden = numberOrder; ;
            page.Controls.Add(control);
            StringBuilder sb = new StringBuilder();
            StringWriter stringWriter = new StringWriter(sb);
            HtmlTextWriter htmlWriter = new HtmlTextWriter(stringWriter);
            HttpContext.Current.Server.Execute(page, htmlWriter, false);
            sb = ReplaceAcutes(sb);
            return sb;
        }

        /// <summary>
        /// Renders the EmailBodyBelvolia control with the shared skin fields. A null
        /// detalleRegistro gives an empty drID.
        /// </summary>
        private StringBuilder EmailBodyBelvolia(string tID, string numberOrder, ModeloCorreoSkin correo, Objetos.Confirmacion confirmacion, CultureInfo culture)
        {
            SendMail page = new SendMail();
            EmailBodyBelvolia control = page.LoadControl("~/Pages/EmailBody/EmailBodyBelvolia.ascx") as EmailBodyBelvolia;
            control.Entradas = correo.Entradas;
            control.EntradaDetalladas = correo.EntradaDetalladas;
            control.NumeroTarjeta = confirmacion.MascaraTarjeta;
            control.DonacionMonto = (correo.Donacion != "0") ? correo.Donacion : 0.ToString("c2", culture);
            control.SubTotal = correo.SubTotal;
            control.Total = correo.Total;
            control.TransaccionID = tID;
            control.drID = (confirmacion.detalleRegistro != null) ? confirmacion.detalleRegistro.ID.ToString() : string.Empty;
            control.idioma = correo.Idioma;
            control.skinid = correo.skinid;
            control.QrCode = correo.QrCode;
            control.confirmacion = confirmacion;
            control.numeroorden = numberOrder; ;
            control.direccion = confirmacion.RecintoNombre.Split('-')[0] + ", " + confirmacion.direccion.calle1 + " " + confirmacion.direccion.calle2 + ", " + confirmacion.direccion.ciudadRecinto.Estado + " " + confirmacion.direccion.ZipCode;

            page.Controls.Add(control);
            StringBuilder sb = new StringBuilder();
            StringWriter stringWriter = new StringWriter(sb);
            HtmlTextWriter htmlWriter = new HtmlTextWriter(stringWriter);
            HttpContext.Current.Server.Execute(page, htmlWriter, false);
            sb = ReplaceAcutes(sb);
            return sb;
        }

        /// <summary>
        /// Body used by EnviarEmailConfirmacionNuevoSkinGenericoIngles. Besides the shared skin
        /// fields, it passes correo.Comision and the skin's style variables. ObtenerConfirmacion
        /// always fills detalleRegistro, so reading its ID directly works for that sender.
        /// </summary>
        private StringBuilder EmailBodySkin(string tID, string numberOrder, ModeloCorreoSkin correo, Objetos.Confirmacion confirmacion, CultureInfo culture, string estilos)
        {
            SendMail page = new SendMail();
            EmailBodySkin control = page.LoadControl("~/Pages/EmailBody/EmailBodySkin.ascx") as EmailBodySkin;

            control.Entradas = correo.Entradas;
            control.EntradaDetalladas = correo.EntradaDetalladas;
            control.NumeroTarjeta = confirmacion.MascaraTarjeta;
            control.DonacionMonto = (correo.Donacion != "0") ? correo.Donacion : 0.ToString("c2", culture);
            control.SubTotal = correo.SubTotal;
            control.Total = correo.Total;
            control.TransaccionID = tID;
            control.drID = confirmacion.detalleRegistro.ID.ToString();
            control.idioma = correo.Idioma;
            control.skinid = correo.skinid;
            control.QrCode = correo.QrCode;
            control.Comision = correo.Comision;
            control.confirmacion = confirmacion;
            control.numeroorden = numberOrder; ;
            control.direccion = confirmacion.RecintoNombre.Split('-')[0] + ", " + confirmacion.direccion.calle1 + " " + confirmacion.direccion.calle2 + ", " + confirmacion.direccion.ciudadRecinto.Estado + " " + confirmacion.direccion.ZipCode;
            // Non-empty style text is parsed by Json.NET into an untyped object, a JObject for a
            // JSON object. Invalid JSON throws here, and the generic skin sender then returns
            // false. Null or empty text leaves Estilos null.
            control.Estilos =  string.IsNullOrEmpty(estilos) ? null : JsonConvert.DeserializeObject(estilos);

            page.Controls.Add(control);
            StringBuilder sb = new StringBuilder();
            StringWriter stringWriter = new StringWriter(sb);
            HtmlTextWriter htmlWriter = new HtmlTextWriter(stringWriter);
            HttpContext.Current.Server.Execute(page, htmlWriter, false);
            sb = ReplaceAcutes(sb);
            return sb;
        }

        /// <summary>
        /// Renders the EmailBodySkinWine control with the shared skin fields. A null
        /// detalleRegistro gives an empty drID.
        /// </summary>
        private StringBuilder EmailBodyWine(string tID, string numberOrder, ModeloCorreoSkin correo, Objetos.Confirmacion confirmacion, CultureInfo culture)
        {
            SendMail page = new SendMail();
            EmailBodySkinWine control = page.LoadControl("~/Pages/EmailBody/EmailBodySkinWine.ascx") as EmailBodySkinWine;

            control.Entradas = correo.Entradas;
            control.EntradaDetalladas = correo.EntradaDetalladas;
            control.NumeroTarjeta = confirmacion.MascaraTarjeta;
            control.DonacionMonto = (correo.Donacion != "0") ? correo.Donacion : 0.ToString("c2", culture);
            control.SubTotal = correo.SubTotal;
            control.Total = correo.Total;
            control.TransaccionID = tID;
            control.drID = (confirmacion.detalleRegistro != null) ? confirmacion.detalleRegistro.ID.ToString() : string.Empty;
            control.idioma = correo.Idioma;
            control.skinid = correo.skinid;
            control.QrCode = correo.QrCode;
            control.confirmacion = confirmacion;
            // numberOrder is the order number shown, separate from TransaccionID. The generic skin
            // sender passes the same id for both.
            control.numeroorden = numberOrder;
            control.direccion = confirmacion.RecintoNombre.Split('-')[0] + ", " + confirmacion.direccion.calle1 + " " + confirmacion.direccion.calle2 + ", " + confirmacion.direccion.ciudadRecinto.Estado + " " + confirmacion.direccion.ZipCode;

            page.Controls.Add(control);
            StringBuilder sb = new StringBuilder();
            StringWriter stringWriter = new StringWriter(sb);
            HtmlTextWriter htmlWriter = new HtmlTextWriter(stringWriter);
            HttpContext.Current.Server.Execute(page, htmlWriter, false);
            // The rendered HTML is returned only after ReplaceAcutes, as in every body builder
            // here.
            sb = ReplaceAcutes(sb);

            return sb;
        }
    }
    #endregion
}
