/*
 * Renders a ticket-type picker for one function and keeps the visitor's reserved tickets in the
 * session array "Tickets". Page_Load first cancels any tickets left from an earlier visit. It then
 * copies the posted parameters into hidden fields and writes the function's ticket types as JSON
 * into hdtiposEntrada through SetTipoEntrada. The two static web methods, SetSessionsTickets and
 * ActualizarTickets, read and replace that same session array through HttpContext.Current.
 * SetSessionsTickets loads tickets by ID, and ActualizarTickets then changes the type of one
 * ticket or cancels it, always with the shared channel credentials.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Dynamic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using ZALLADOR.Servicios.Montaje;
using Newtonsoft.Json;
using TM.Resources;
using Boleto = ZALLADOR.Objetos.Boleto;
using Canal = ZALLADOR.Objetos.Canal;
using TipoEntrada = ZALLADOR.Objetos.TipoEntrada;
using Zona = ZALLADOR.Objetos.Zona;

namespace ZALLADOR.Pages
{
    public partial class FrameWebDisponible : Page
    {
        #region properties

        /// <summary>
        /// Static, so the channel user and password are read from appSettings once and shared by
        /// every request and by the static web methods.
        /// </summary>
        private static Objetos.Canal canal = new Canal
        {
            Usuario = ConfigurationManager.AppSettings["canalUsuario"],
            Password = ConfigurationManager.AppSettings["canalPassword"]
        };

        private Dictionary<string, string> args = new Dictionary<string, string>();
        #endregion
        #region Eventos
        protected void Page_Load(object sender, EventArgs e)
        {
            // Si tenia tickets anteriores los cancela
            if (HttpContext.Current.Session["Tickets"] != null)
            {
                var t = HttpContext.Current.Session["Tickets"] as Boleto[];
                // A first ticket with TicketID 0 is treated as holding no reservations, so nothing
                // is cancelled.
                if (t.Count() > 0 && t[0].TicketID != 0)
                {
                    try
                    {
                        var dh = DemonioHandler.GetInstance();
                        // Cancellation is done per function: tickets with FuncionID 115 and 116
                        // make two CancelarReservacion calls, each with its group's key.
                        foreach (var grupo in t.GroupBy(b => b.DatosAuxiliares.FuncionID))
                            dh.CancelarReservacion(grupo.ToArray(), canal, grupo.Key);
                        HttpContext.Current.Session["Tickets"] = null;
                    }
                    catch (Exception ex)
                    {
                        // The session is cleared even when cancelling throws, so a failed cancel
                        // is never retried on the next load.
                        HttpContext.Current.Session["Tickets"] = null;
                    }
                }

            }

            hdculture.Value = Request.Form["Culture"];
            // The culture goes into the session because the static web methods read
            // Session["Culture"] to choose English or resource error messages.
            HttpContext.Current.Session["Culture"] = hdculture.Value;
            hdcurrency.Value = Request.Form["CurrencySimbol"];
            // Recupera eventos id
            hdfunctionid.Value = Request.Form["FunctionID"];
            hdmapid.Value = Request.Form["MapId"];
            hduserid.Value = Request.Form["UserID"];
            hdqtymax.Value = Request.Form["QtyMax"];

            // When no MapId is posted, all the hidden fields get fixed fallback values together,
            // so the page still renders.
            if (string.IsNullOrEmpty(hdmapid.Value))
            {
                hdqtymax.Value = "10";
                hdmapid.Value = "813";
                hdfunctionid.Value = "115";
                hduserid.Value = "2";
                hdcurrency.Value = "$";
            }

            // The ISO code, not the currency symbol, is what SetTipoEntrada uses to pick the
            // culture for formatting prices.
            var iso = string.IsNullOrEmpty(Request.Form["ConfiguracionISO"]) ? "USD" : Request.Form["ConfiguracionISO"];

            SetTipoEntrada(hdfunctionid.Value, iso);
        }
        #endregion
        #region
        /// <summary>
        /// Actualiza los tickets
        /// </summary>
        /// <param name="tipoEntradaId"> Tipo de entrada </param>
        /// <param name="ticketid">Boleto que btiene la id para actualizarlo</param>
        /// <param name="funcionId">Evento que obtiene la funcion id</param>
        /// <param name="eliminar">Propiedad booleana para validar si elimina el ticket</param>
        /// <param name="previous">Previous ticket seleccionado </param>
        /// <returns></returns>
        [WebMethod]
        public static string ActualizarTickets(int tipoEntradaId, string ticketid, int funcionId, string eliminar, int previous)
        {
            // The expando collects the response fields: error is always present, TypeError only on
            // failure, boletosid only when tickets remain.
            dynamic error = new ExpandoObject();
            var ahoraSede = Comun.ObtenerFechayHora();
            TipoEntrada selectedTipoEntrada = null;
            var tickets = new List<Boleto>();
            var dh = DemonioHandler.GetInstance();

            error.error = "";
            try
            {
                // A negative tipoEntradaId skips all work and returns only the tickets list, which
                // is then empty.
                if (tipoEntradaId > -1)
                {
                    tickets = ((Boleto[])HttpContext.Current.Session["Tickets"]).ToList();
                    // First throws when no session ticket has this ID, and the catch turns that
                    // into the reservation error.
                    var entrada = tickets.Where(x => x.TicketID == int.Parse(ticketid)).First();
                    entrada.DatosAuxiliares.FuncionID = funcionId;

                    // eliminar must be the text "true" or "false", or bool.Parse throws and the
                    // reservation error is returned.
                    if (bool.Parse(eliminar))
                    {
                        if (dh.CancelarReservacion(new Boleto[] {entrada}, canal, funcionId))
                        {
                            tickets.Remove(entrada);
                        }
                        else
                        {
                            if (HttpContext.Current.Session["Culture"] != null && HttpContext.Current.Session["Culture"].ToString() == "en-US")
                            {
                                error.error = "We could not make your reservation, please refresh the page again for update the map.";
                            }
                            else
                            {
                                error.error = Resource.ErrorOtro;
                            }
                            error.TypeError = "Otro";
                        }
                    }
                    else
                    {
                        // Only the first returned ticket is used. When it is null, the old entry
                        // stays in the list unchanged.
                        var ticket = dh.ActualizarReservacion(new[] { entrada }, canal, tipoEntradaId).First();

                        if (ticket != null)
                        {
                            tickets.Remove(entrada);
                            tickets.Add(ticket);
                        }
                    }

                    // The list is written back even after a failed cancel, keeping the entrada
                    // whose FuncionID was just overwritten.
                    HttpContext.Current.Session["Tickets"] = tickets.ToArray();
                }
            }
            catch (Exception ex)
            {
                if (HttpContext.Current.Session["Culture"] != null && HttpContext.Current.Session["Culture"].ToString() == "en-US")
                {
                    error.error = "We could not make your reservation , may have been selected for another person. Please select (s) other seat (s) or refresh the page again to update the map";
                }
                else
                {                    
                    error.error = Resource.ErrorRealizarReservacion;
                }                
                error.TypeError = "Otro";

            }

            // Builds a semicolon-separated ID list, for example tickets 5 and 7 give "5;7" with no
            // trailing separator.
            if (tickets.Count > 0)
            {
                error.boletosid = string.Empty;
                int l = 0;
                foreach (var t in tickets)
                {
                    error.boletosid += t.TicketID;

                    l++;
                    if (l != tickets.Count)
                    {
                        error.boletosid += ";";
                    }
                }

            }  

            var json1 = "{";
            // Each expando property becomes "key":"value" as text, so a success looks like
            // {"error":"","boletosid":"5;7"}.
            foreach (var item in (IDictionary<string, object>) error)
                json1 += string.Format("\"{0}\":\"{1}\",", item.Key, item.Value);

            // Only the last comma is trimmed. With no properties the result would be "{}", but
            // error is always set.
            json1 = json1.TrimEnd(',') + "}";

            return json1;
        }

        /// <summary>
        /// Desenmascara la información encriptada de los botones de compra y obtiene los boletos.
        /// </summary>
        /// <param name="tickets">Boletos de los botones que se desencriptarán</param>
        /// <returns>Indica si la desencriptación fue correcta.</returns>
        [WebMethod]
        public static bool SetSessionsTickets(string tickets, string functionid)
        {
            try
            {
                // Si ya tenia tickets reservados los cancela para agregar los del boton
                if (HttpContext.Current.Session["Tickets"] != null)
                {
                    var t = HttpContext.Current.Session["Tickets"] as Boleto[];
                    if (t.Count() > 0 && t[0].TicketID != 0)
                    {
                        try
                        {
                            var dh = DemonioHandler.GetInstance();
                            // Unlike Page_Load, every old ticket is cancelled under the single
                            // functionid passed in, not grouped by their own FuncionID.
                            dh.CancelarReservacion(t, canal, int.Parse(functionid));
                            HttpContext.Current.Session["Tickets"] = null;
                        }
                        catch (Exception ex)
                        {
                            HttpContext.Current.Session["Tickets"] = null;
                        }
                    }

                }
                // Input such as "12;13" becomes ["12","13"], which is sent as a JSON array under
                // the "Boletos" key.
                var ticketids = tickets.ToString().Split(';');

                var sqlT = new SgbTransaccion();
                var boleto = new System.Collections.Specialized.NameValueCollection();
                boleto.Set("Boletos", JsonConvert.SerializeObject(ticketids));

                var t1 = sqlT.ObtenerBoletosPorID(boleto);

                // The loaded tickets replace the session array, and ActualizarTickets later finds
                // entries there by TicketID.
                HttpContext.Current.Session["Tickets"] = t1;
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including an unparsable functionid during cancellation, is reported
                // to the client only as false.
                return false;
            }
        }

        /// <summary>
        /// Llena el div de TiposEntrada de forma provisional estáticamente
        /// </summary>
        private void SetTipoEntrada(string functionid, string currency)
        {
            try
            {
                var sql = new SgbDisponibilidad();

                List<Zona> zonas = null;
                // Each zone lists its sections, and each section lists the ticket types sold in
                // it.
                zonas = sql.ObtenerZonaSeccionTipoEntrada(functionid, "0").ToList();

                var tiposEntrada = new List<TipoEntrada>();
                var strEntradas = new System.Text.StringBuilder();

                strEntradas.AppendLine("{");
                strEntradas.AppendLine("\"TiposEntrada\": [");

                foreach (var zona in zonas)
                {
                    foreach (var sec in zona.seccionTipoentrada)
                    {
                        // Types are visited from highest to lowest price within a section.
                        // Together with the ID check below, this means the first zone and section
                        // containing a type decide its Zona, Seccion and Cantidad.
                        var te = sec.tipoEntrada.OrderByDescending(t => t.Precio).ToList();

                        te.ForEach(x =>
                        {
                            // A type ID already emitted from an earlier section is skipped, so
                            // each ID appears once in the JSON.
                            var t = tiposEntrada.Where(c => c.ID == x.ID).SingleOrDefault();
                            if (t == null)
                            {
                                tiposEntrada.Add(x);
                                strEntradas.AppendLine("{");
                                strEntradas.AppendLine(string.Format("\"Zona\": \"{0}\", ", zona.Nombre));
                                strEntradas.AppendLine(string.Format("\"Seccion\": \"{0}\", ", sec.SeccionNombre));
                                strEntradas.AppendLine(string.Format("\"Id\": {0}, ", x.ID));
                                strEntradas.AppendLine(string.Format("\"Nombre\": \"{0}\", ", x.Nombre));
                                // Precio is the display string in the currency's culture, while
                                // PrecioTE is the rounded plain number, formatted with the
                                // server's current culture.
                                strEntradas.AppendLine(string.Format("\"Precio\": \"{0}\", ", Math.Round(x.Precio, 2).ToString("C2", System.Globalization.CultureInfo.CreateSpecificCulture(Comun.TryGetCurrencyCulture(currency, "")))));
                                strEntradas.AppendLine(string.Format("\"PrecioTE\": \"{0}\", ", Math.Round(x.Precio, 2)));
                                // Cantidad is the section's available count, shared by all types
                                // emitted for that section.
                                strEntradas.AppendLine(string.Format("\"Cantidad\": \"{0}\"", sec.CantidadDisponible));
                                strEntradas.AppendLine("},");
                            }
                        });
                    }
                }

                if (tiposEntrada.Count > 0)
                {
                    // Every entry ends with "},"+NewLine, so removing the character just before
                    // that last newline drops the final comma and leaves a valid array.
                    strEntradas.Remove(strEntradas.Length - Environment.NewLine.Length - 1, 1);
                }
                strEntradas.AppendLine("]");
                strEntradas.AppendLine("}");

                // On any exception this assignment is skipped, so hdtiposEntrada receives nothing
                // from this call.
                hdtiposEntrada.Value = strEntradas.ToString();
            }
            catch (Exception e)
            {
	            
            }
            
        }
        #endregion
    }
}
