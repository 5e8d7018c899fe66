/*
 * Runs a web frame for reserving subscription seats and adding up their price. Page_Load reads the
 * posted currency, culture and subscription ID, then applies the culture to the thread. It loads
 * the subscription and stores it in session under "Suscription-" plus its ID, clearing any earlier
 * tickets and total. The static web methods have no page instance, so they read that session
 * state. Reservar releases held tickets and reserves new ones, FinishProcess picks reserved
 * tickets by ID, and SumRow keeps a running price total.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Web.UI;
using ZALLADOR.Objetos;
using System.Web.Services;
using ZALLADOR.Servicios.Montaje;
using TM.Resources;
using System.Globalization;
using System.Threading;
using System.Web;
using System.ServiceModel.Activation;
using System.Collections.Specialized;
using Newtonsoft.Json;


namespace ZALLADOR.Pages
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public partial class FrameWebSeatsSuscription : System.Web.UI.Page
    {
        public Suscripcion Suscripcion = new Suscripcion();
        public string currentculture = "";
        /// <summary>
        /// Static, so it is built once from app settings and shared by every request to this page.
        /// </summary>
        static ZALLADOR.Objetos.Canal canal = new Canal { Usuario = System.Configuration.ConfigurationManager.AppSettings["canalUsuarioFrameWebSeatsSuscription"], Password = System.Configuration.ConfigurationManager.AppSettings["canalPasswordFrameWebSeatsSuscription"] };

        /// <summary>
        /// Result of SumRow. Both amounts start as "0", so a failed call still returns numbers
        /// alongside the error text.
        /// </summary>
        public class TotalReturn
        {
            public TotalReturn()
            {
                this.Subtotal = "0";
                this.Total = "0";
            }
            public string Subtotal { get; set; }
            public string Total { get; set; }
            public string error { get; set; }
        }



        protected void Page_Load(object sender, EventArgs e)
        {
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");

            // Each page load starts a fresh selection, so later SumRow calls total from zero and
            // CancelarReserva finds nothing to release.
            HttpContext.Current.Session["TicketsSuscripcion"] = null;
            HttpContext.Current.Session["Total"] = null;

            hdcurrency.Value = Request.Form["CurrencySimbol"];
            this.currentculture = Request.Form["CulturePage"];
            this.hdsuscription.Value = Request.Form["SuscriptionID"];
            HttpContext.Current.Session["CulturePage"] = this.currentculture;
            // The thread culture drives how Resource messages are chosen and how numbers are
            // formatted on this request.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(this.currentculture);
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            SgbSuscripcion suscripciones = new SgbSuscripcion();
            this.Suscripcion = suscripciones.ObtenerPorID(this.hdsuscription.Value.ToString());
            this.cantidadMaxima.Value = Suscripcion.MaximoPortalWeb.ToString();

            // The web methods look this entry up by the ID the client sends back, to read
            // MaximoPortalWeb and PrecioBase.
            HttpContext.Current.Session["Suscription-" + this.Suscripcion.ID.ToString()] = Suscripcion;
        }

        /// <summary>
        /// Releases the tickets held in session by sending them as JSON, with channel "1", to
        /// EliminarReservacionSuscripcion, then empties the session entry.
        /// </summary>
        private static void CancelarReserva(int suscriptionid)
        {
            try
            {


                if (HttpContext.Current.Session["TicketsSuscripcion"] != null)
                {
                    FacturaSuscripcion[] ticketsuscripcion = HttpContext.Current.Session["TicketsSuscripcion"] as FacturaSuscripcion[];
                    if (ticketsuscripcion.Count() > 0)
                    {
                        SgbReservacion reservacion = new SgbReservacion();

                        NameValueCollection descargaparams = new NameValueCollection();
                        descargaparams.Set("FacturaSuscripcion", JsonConvert.SerializeObject(ticketsuscripcion.ToArray()));
                        descargaparams.Set("Canal", "1");
                        reservacion.EliminarReservacionSuscripcion(descargaparams);


                        HttpContext.Current.Session["TicketsSuscripcion"] = null;
                    }
                }
            }
            catch (Exception ex) {
                // Even when the release fails, the session entry is cleared, so the next
                // reservation does not try to release the same tickets again.
                HttpContext.Current.Session["TicketsSuscripcion"] = null;
            }
        }

        [WebMethod]
        public static string Reservar(string suscriptionid, int qtysuscription)
        {
            dynamic returnvalues = new System.Dynamic.ExpandoObject();

            returnvalues.error = string.Empty;
            returnvalues.errorcatch = string.Empty;

            FacturaSuscripcion[] boletosreservados = null;

            try
            {

                // The page's culture is not carried into web method calls, so the culture saved by
                // Page_Load is applied before any Resource message is read.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo((string)HttpContext.Current.Session["CulturePage"]);
                System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                var returndata = true;

                var result = HttpContext.Current.Session["Suscription-" + suscriptionid] as Suscripcion;

                // With MaximoPortalWeb 4, quantities 0 through 4 pass, while -1 or 5 fail.
                returndata = (qtysuscription < 0 || qtysuscription > result.MaximoPortalWeb) ? false : true;

                // Held tickets are released before the validity result is used, so an out-of-range
                // quantity still drops the earlier reservation.
                CancelarReserva(int.Parse(suscriptionid));

                if (returndata)
                {

                    SgbReservacion reservacion = new SgbReservacion();
                    List<FacturaSuscripcion> suscripciontks = new List<FacturaSuscripcion>();
                    FacturaSuscripcion suscripciones = null;

                    // Builds one entry per seat with only SuscripcionID set. For example, a
                    // quantity of 3 gives three entries for the service to fill in.
                    for (int i = 0; i < qtysuscription; i++)
                    {

                        suscripciones = new FacturaSuscripcion();
                        suscripciones.SuscripcionID =  int.Parse(suscriptionid);
                        suscripciontks.Add(suscripciones);
                    }

                    NameValueCollection descargaparams = new NameValueCollection();
                    descargaparams.Set("FacturaSuscripcion", JsonConvert.SerializeObject(suscripciontks.ToArray()));
                    descargaparams.Set("Canal", "1");
                    boletosreservados = reservacion.CrearReservacionSuscripcion(descargaparams);



                    if (boletosreservados != null && boletosreservados.Length > 0)
                    {
                        // Kept for FinishProcess and for the release at the start of the next
                        // Reservar call.
                        HttpContext.Current.Session["TicketsSuscripcion"] = boletosreservados;

                    }
                    else
                    {
                        returnvalues.error = Resource.ErrorOtro;
                        returnvalues.TypeError = "Otro";
                    }
                }
                else
                {
                    returnvalues.error = Resource.PopupMaximoPuestosFuncion;

                    returnvalues.TypeError = "Cantidad Máxima";
                }



            }
            catch (Exception ex)
            {

                returnvalues.errorcatch = ex.Message;
                returnvalues.error = Resource.ErrorRealizarReservacion;
                returnvalues.TypeError = "Reservación";
            }

            // Joins the ticket IDs with ';'. For example, IDs 10, 11 and 12 give "10;11;12", the
            // format FinishProcess splits.
            if (boletosreservados != null && boletosreservados.Length > 0)
            {
                returnvalues.boletosid = string.Empty;
                int cont = 0;

                foreach (FacturaSuscripcion line in boletosreservados)
                {

                    returnvalues.boletosid += line.ID;

                    cont++;
                    if (cont != boletosreservados.Length)
                    {
                        returnvalues.boletosid += ";";
                    }
                }
            }
            else
            {
                returnvalues.boletosid = string.Empty;
            }

            // The JSON is built by hand, and every member becomes a quoted string. An example
            // result is {"error":"","errorcatch":"","boletosid":"10;11"}, plus TypeError when an
            // error was set.
            string jsonResult = "{";

            foreach (KeyValuePair<string, object> kvp in (IDictionary<string, object>)returnvalues)
                jsonResult += string.Format("\"{0}\":\"{1}\",", kvp.Key, kvp.Value);
            jsonResult = jsonResult.TrimEnd(',') + "}";


            return jsonResult;
        }


        /// <summary>
        /// Returns the session tickets whose IDs appear in hdblt, in hdblt's order. With session
        /// IDs 10, 11 and 12, the input "12;10" gives [12, 10]. Unknown IDs are dropped, and a
        /// repeated ID adds its ticket twice. Any exception, such as no tickets in session, returns
        /// null.
        /// </summary>
        [WebMethod]
        public static FacturaSuscripcion[] FinishProcess(string hdblt)
        {

            try
            {
                FacturaSuscripcion[] ticketsarray = (FacturaSuscripcion[])HttpContext.Current.Session["TicketsSuscripcion"];
                List<FacturaSuscripcion> tickets = new List<FacturaSuscripcion>();
                string[] boletostemporales = hdblt.ToString().Split(';');

                if (boletostemporales.Length > 0)
                {
                    for (int i = 0; i < boletostemporales.Length; i++)
                    {
                        foreach (FacturaSuscripcion tk in ticketsarray)
                        {
                            if (boletostemporales[i] == tk.ID.ToString().Trim())
                            {
                                tickets.Add(tk);
                                break;
                            }
                        }
                    }
                    ticketsarray = tickets.ToArray();
                }

                return ticketsarray;
            }
            catch (Exception ex)
            {
                return null;
            }

        }

        /// <summary>
        /// Keeps one running total in session across all rows. The previous amount for a row
        /// (PrecioBase × lastvalue) is removed, then the new amount (PrecioBase × qty) is added.
        /// </summary>
        [WebMethod]
        public static TotalReturn SumRow(string suscriptionid, string qty, string currency, string lastvalue)
        {

            var totales = new TotalReturn();
            totales.error = string.Empty;
         

            try
            {
                HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");

                var dataseatsele = HttpContext.Current.Session["Suscription-" + suscriptionid] as Suscripcion;

                var subtotal = 0m;
                var total = 0m;
                var culture = HttpContext.Current.Session["CulturePage"] as string;
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(culture);
                System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                var formatnumber = "N2";
                // Chilean pesos are shown without decimals, while other cultures use two.
                if ((string)HttpContext.Current.Session["CulturePage"] == "es-CL")
                {
                    formatnumber = "N0";
                }

                // When no total is stored yet, it stays 0, so the first call for any row must pass
                // lastvalue 0 unless PrecioBase is 0.
                if (HttpContext.Current.Session["Total"] != null)
                {

                    total = (decimal)HttpContext.Current.Session["Total"];
                }

                int cantidad = int.Parse(qty);
                int cantidadAnterior = int.Parse(lastvalue);

                if (cantidad < 0 || cantidad > dataseatsele.MaximoPortalWeb)
                {
                    throw new ArgumentOutOfRangeException("qty");
                }

                // This check stops the removed amount from exceeding the stored total, so the
                // total cannot go below zero. For example, with PrecioBase 5000 and total 15000,
                // lastvalue may be at most 3.
                if (cantidadAnterior < 0 || (dataseatsele.PrecioBase * cantidadAnterior) > total)
                {
                    throw new ArgumentOutOfRangeException("lastvalue");
                }

                // For example, with PrecioBase 5000, total 15000, lastvalue 1 and qty 3, the total
                // becomes 10000. The subtotal is 15000, and the new total is 25000, shown as
                // "25.000" in es-CL.
                total = total - (dataseatsele.PrecioBase * cantidadAnterior);
                subtotal = (dataseatsele.PrecioBase) * cantidad;
                total += subtotal;

                HttpContext.Current.Session["Total"] = total;

                totales.Subtotal = subtotal.ToString(formatnumber);
                totales.Total = total.ToString(formatnumber);

                return totales;
            }
            catch (Exception ex)
            {
                // Failures, including the range checks, return before the session total is
                // written, so it stays unchanged and Subtotal and Total still read "0".
                totales.error += ex.Message;

                return totales;
            }

        }
    }
}
