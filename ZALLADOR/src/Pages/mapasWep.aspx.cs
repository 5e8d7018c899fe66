/*
 * Handles seat reservations for an event map page, keeping the visitor's reserved tickets as a
 * Boleto array in the session under "Tickets". On page load, any tickets left in the session are
 * cancelled through the DemonioHandler singleton. The ReservarPuesto web method then either
 * changes or cancels one ticket already held for the same function, or builds new tickets with
 * CrearBoleto and reserves them. In every case it writes the session array back and returns a
 * hand-built JSON string. FinishProcess later hands the session array back to the client, so the
 * session key is the only state these methods share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using ZALLADOR.Objetos;
using ZALLADOR.Servicios.Montaje;
using System.Data.Linq;
using System.Linq.Expressions;
using TM.Resources;
using Microsoft.ServiceModel.Web;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Dynamic;
using ZALLADOR.Model;
using Canal = ZALLADOR.Objetos.Canal;
using TipoEntrada = ZALLADOR.Objetos.TipoEntrada;

namespace ZALLADOR.Pages
{
    /// <summary>
    /// Page class whose static web methods are called from client script, and which reads and
    /// writes the ASP.NET session through HttpContext.Current.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class mapasWep : System.Web.UI.Page
    {

        
        /// <summary>
        /// Read from app settings once, when the class is first initialised, and shared by every
        /// request; Page_Load uses it for cancellations, while ReservarPuesto builds its own local
        /// channel.
        /// </summary>
        static Canal canal = new Canal { Usuario = System.Configuration.ConfigurationManager.AppSettings["canalUsuariomapasWep"], Password = System.Configuration.ConfigurationManager.AppSettings["canalPasswordmapasWep"] };
        /// <summary>
        /// Loading the page again discards any reservation still held in the session, so each visit
        /// starts with no held tickets.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {            
            try
            {                
                if (HttpContext.Current.Session["Tickets"] != null)
                {
                    var boletos = HttpContext.Current.Session["Tickets"] as Boleto[];
                    // The outer catch absorbs any error here, including a session value that is
                    // not a Boleto array.
                    if (boletos.Count() > 0)
                    {
                        try
                        {
                            var dh = DemonioHandler.GetInstance();
                            // Cancellation is called once per function, because
                            // CancelarReservacion takes a single function ID; tickets for
                            // functions 5 and 7 give two calls.
                            foreach (var grupo in boletos.GroupBy(b => b.DatosAuxiliares.FuncionID))
                                dh.CancelarReservacion(grupo.ToArray(), canal, grupo.Key);
                            // The session is cleared whether the cancellation succeeds or throws,
                            // so a failed cancel is not retried on the next load.
                            HttpContext.Current.Session["Tickets"] = null;
                        }
                        catch (Exception)
                        {
                            HttpContext.Current.Session["Tickets"] = null;
                        }                        
                    }                    
                }                    
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Parameters come from the client as strings: zonaNombres, seccionNombres, numeros and
        /// sectionIds are ';'-separated lists read by index, and libreAsignacion and eliminar must
        /// parse as booleans.
        /// </summary>
        [WebMethod]
        public static string ReservarPuesto(int tipoEntradaId, string zonaNombres, string seccionNombres, string fila, string numeros, string puestoId, int funcionId,
            string libreAsignacion, string eliminar, int previous, string sectionIds, string zoneIds, bool istaquilla, int? etapaId)
        {
            // Collected into one object so the LINQ lambdas below can read the request values.
            ReservaArgumentos arguments = new ReservaArgumentos();
            arguments.funcionId = funcionId;
            arguments.tipoEntradaId = tipoEntradaId;
            arguments.previous = previous;
            arguments.fila = fila;
            arguments.numeros = numeros;

            dynamic doresponse = new ExpandoObject();

            DateTime hoyAhora = Model.Comun.ObtenerFechayHora();
            TipoEntrada te = null;
            List<Boleto> reserved = new List<Boleto>();
            List<Boleto> done = new List<Boleto>();
            Boleto deletedTicket = null;
            // The zone array's length drives the creation loop, so the section, number and section
            // ID lists must each have at least as many entries.
            arguments._zonearray = zonaNombres.Split(';');
            arguments._sectionarray = seccionNombres.Split(';');
            string[] numerosarray = arguments.numeros.Split(';');
            string[] sectionIdsarray = sectionIds.Split(';');
            string zona = "";
            string seccion = "";
            string seccionId = "";
            string numero = "";

            Canal canal;
            // Box-office calls pass a null channel to the handler; web calls use the channel
            // credentials from app settings.
            if (istaquilla)
                canal = null;
            else
                canal = new Canal { Usuario = System.Configuration.ConfigurationManager.AppSettings["canalUsuariomapasWep"], Password = System.Configuration.ConfigurationManager.AppSettings["canalPasswordmapasWep"] };

            DemonioHandler dh = DemonioHandler.GetInstance();
            doresponse.error = "";

            try
            {
                // This branch edits an existing reservation: it runs only when the session already
                // holds a ticket for this function and a ticket type is given; otherwise new
                // tickets are created.
                if (HttpContext.Current.Session["Tickets"] != null && arguments.tipoEntradaId > -1 && (HttpContext.Current.Session["Tickets"] as Boleto[]).ToList().Where(x => x.DatosAuxiliares.FuncionID == arguments.funcionId)
                    .FirstOrDefault() != null)
                {                    
                    if (arguments.tipoEntradaId > -1)
                    {
                        reserved = (HttpContext.Current.Session["Tickets"] as Boleto[]).ToList();
                        // In general admission, tickets have no seat ID, so one is found by zone
                        // and section name together with a ticket type.
                        if (bool.Parse(libreAsignacion))
                        {
                            // For a removal the ticket is matched by the requested type; for a
                            // type change it is matched by the previous type, so it can be
                            // replaced with the new one.
                            if (bool.Parse(eliminar))
                            {
                                deletedTicket = reserved.Where(x => x.DatosAuxiliares.FuncionID == arguments.funcionId && x.PuestoID == null &&
                                x.DatosAuxiliares.ZonaNombre == arguments._zonearray[0] && x.DatosAuxiliares.SeccionNombre == arguments._sectionarray[0] &&
                                x.TipoentradaID == arguments.tipoEntradaId).FirstOrDefault();
                            }
                            else
                            {
                                deletedTicket = reserved.Where(x => x.DatosAuxiliares.FuncionID == arguments.funcionId && x.PuestoID == null &&
                                x.DatosAuxiliares.ZonaNombre == arguments._zonearray[0] && x.DatosAuxiliares.SeccionNombre == arguments._sectionarray[0] &&
                                x.TipoentradaID == arguments.previous).FirstOrDefault();
                            }
                        }
                        else
                        {
                            // For numbered seats the ticket is matched by row and seat number;
                            // First throws when nothing matches, which lands in the catch below.
                            deletedTicket = reserved.Where(x => x.PuestoFila == arguments.fila && x.PuestoNumero == arguments.numeros && x.DatosAuxiliares.FuncionID == arguments.funcionId).First();
                        }

                        if (bool.Parse(eliminar))
                        {
                            // The ticket is removed from the list only after the handler confirms
                            // the cancellation; otherwise the list stays as it was and an error is
                            // reported.
                            if (dh.CancelarReservacion(new Boleto[] { deletedTicket }, canal, arguments.funcionId))
                                reserved.Remove(deletedTicket);
                            else
                            {
                                if (HttpContext.Current.Session["Culture"] != null && HttpContext.Current.Session["Culture"].ToString() == "en-US")
                                    doresponse.error = "We could not make your reservation, please refresh the page again for update the map.";
                                else
                                    doresponse.error = Resource.ErrorOtro;

                                doresponse.TypeError = "Otro";
                            }
                        }
                        else
                        {                            
                            // Only the first returned ticket is used; an empty result throws and
                            // is caught below.
                            Boleto res = dh.ActualizarReservacion(new Boleto[] { deletedTicket }, canal, arguments.tipoEntradaId).First();

                            if (res != null)
                            {
                                reserved.Remove(deletedTicket);
                                reserved.Add(res);
                                done.Add(res);
                            }
                        }
                    }

                    // Written back even when nothing changed, so the session always mirrors the
                    // list.
                    HttpContext.Current.Session["Tickets"] = reserved.ToArray();
                }
                else
                {
                    DatabaseDataContext db = new DatabaseDataContext();
                    // Event ID and name are copied onto every new ticket; SingleOrDefault gives
                    // null when the function is unknown.
                    Objetos.Evento evento = db.Funcions.Where(c => c.ID == arguments.funcionId)
                        .Select(c => new Objetos.Evento() { ID = c.EventoID, Nombre = c.Evento.Nombre }).SingleOrDefault();

                    
                    int length = arguments._zonearray.Length;
                    List<Boleto> boletos = new List<Boleto>();
                    for (int i = 0; i < length; i++)
                    {
                        zona = arguments._zonearray[i];
                        seccion = arguments._sectionarray[i];

                        // A general admission entry with a blank section name uses the zone name
                        // as its section.
                        if (string.IsNullOrEmpty(seccion.Trim()) && bool.Parse(libreAsignacion))
                        {
                            seccion = zona;
                        }

                        seccionId = sectionIdsarray[i];
                        numero = numerosarray[i];

                        SgbEntrada sgbEntradaClient = new SgbEntrada();
                        TipoEntrada[] tiposEntrada;

                        // Web and box-office sales use different queries for the ticket types on
                        // sale.
                        if (!istaquilla)
                            tiposEntrada = sgbEntradaClient.ObtenerporZonaSeccionyFuncionWeb(zona, seccion, arguments.funcionId.ToString(), "0");
                        else
                        {
                            tiposEntrada = sgbEntradaClient.ObtenerporZonaSeccionyFuncionTaquilla(zona, seccion, arguments.funcionId.ToString());
                            if (tiposEntrada != null && tiposEntrada.Count() > 0)
                            {
                                // At the box office, the first type's sale stage must match the
                                // etapaId the client sent. If it does not, all of the session's
                                // tickets are cancelled and an "Etapa" error is returned at once,
                                // before anything is reserved.
                                if (!(tiposEntrada[0].EtapaID == etapaId))
                                {
                                    reserved = (HttpContext.Current.Session["Tickets"] != null) ? (HttpContext.Current.Session["Tickets"] as Boleto[]).ToList() : new List<Boleto>();
                                    if (reserved.Count() > 0)
                                    {
                                        try
                                        {
                                            dh.CancelarReservacion(reserved.ToArray(), canal, arguments.funcionId);
                                            HttpContext.Current.Session["Tickets"] = null;
                                        }
                                        catch (Exception)
                                        {
                                            HttpContext.Current.Session["Tickets"] = null;
                                        }
                                    }
                                    
                                    if (HttpContext.Current.Session["Culture"] != null && HttpContext.Current.Session["Culture"].ToString() == "en-US")
                                        doresponse.error = "We could not make your reservation, please refresh the page again for update the map.";
                                    else
                                        doresponse.error = "No se pudo realizar la reservacion de su(s) entrada(s), por favor refresca la página para actualizar el mapa.";

                                    doresponse.TypeError = "Etapa";

                                    // Serialised here rather than at the end because this path
                                    // returns early.
                                    string etapaJsonString = "{";
                                    foreach (var kvp in doresponse as IDictionary<string, object>)
                                        etapaJsonString += string.Format("\"{0}\":\"{1}\",", kvp.Key, kvp.Value);
                                    etapaJsonString = etapaJsonString.TrimEnd(',') + "}";

                                    return etapaJsonString;
                                }
                            }
                        }

                        // The cheapest type by total price is chosen; with prices 100 and 80 the
                        // 80 type is used.
                        te = tiposEntrada.OrderBy(e => e.PrecioTotal).FirstOrDefault();
                        if (bool.Parse(libreAsignacion))
                        {
                            // In general admission, numero is a ticket count: "3" creates three
                            // tickets with no row or seat and seat ID "0".
                            for (int j = 0; j < int.Parse(numero); j++)
                            {
                                boletos.Add(CrearBoleto(evento, te, zona, seccion, string.Empty, string.Empty, "0", arguments.funcionId, te.Seccion.ID.ToString()));
                            }
                        }
                        else
                        {
                            // For numbered seats, each entry creates one ticket using the single
                            // fila and puestoId given for the whole call.
                            boletos.Add(CrearBoleto(evento, te, zona, seccion, arguments.fila, numero, puestoId, arguments.funcionId, te.Seccion.ID.ToString()));
                        }
                        

                    }

                    // All tickets built in the loop are reserved in a single call for the
                    // function.
                    Boleto[] boletosReservados = dh.CrearReservacion(boletos.ToArray(), canal, arguments.funcionId);                    

                    if (boletosReservados != null)
                    {
                        if (HttpContext.Current.Session["Tickets"] != null)
                        {
                            reserved = (HttpContext.Current.Session["Tickets"] as Boleto[]).ToList();
                        }

                        // New tickets are added to any already in the session rather than
                        // replacing them.
                        reserved.AddRange(boletosReservados.ToList());
                        done.AddRange(boletosReservados);
                    }
                    else
                    {
                        if (HttpContext.Current.Session["Culture"] != null && HttpContext.Current.Session["Culture"].ToString() == "en-US")
                            doresponse.error = "We could not make your reservation, please refresh the page again for update the map.";
                        else
                            doresponse.error = Resource.ErrorOtro;

                        doresponse.TypeError = "Otro";
                    }
                    
                    // The session is only updated when the reservation succeeded.
                    if (boletosReservados != null)
                        HttpContext.Current.Session["Tickets"] = reserved.ToArray();
                }
            }
            catch (Exception ex)
            {
                // Any exception ends up here, including failed lookups and parses; the message
                // tells the user the seat may have been taken.
                if (HttpContext.Current.Session["Culture"] != null && HttpContext.Current.Session["Culture"].ToString() == "en-US")
                    doresponse.error = "We could not make your reservation , may have been selected for another person. Please select (s) other seat (s) or refresh the page again to update the map";
                else
                    doresponse.error = Resource.ErrorRealizarReservacion;

                doresponse.TypeError = "Otro";
                
            }
            
            // Created or changed ticket IDs are joined with ';', so IDs 12 and 15 give "12;15"
            // with no trailing separator.
            if (done.Count > 0)
            {
                doresponse.boletosid = string.Empty;
                int cont = 0;
                foreach (Boleto var in done)
                {
                    doresponse.boletosid += var.TicketID;
                    cont++;

                    if (cont != done.Count)
                    {
                        doresponse.boletosid += ";";
                    }
                }
            }
            else
            {
                // When nothing was created, a removal reports the removed ticket's ID instead.
                if (bool.Parse(eliminar) && deletedTicket != null)
                {
                    doresponse.deleteticketid = deletedTicket.TicketID;
                }
            }

            // Every property is written as a quoted string value; for example, an empty error and
            // boletosid 12;15 give the pairs "error":"" and "boletosid":"12;15".
            string jsonString = "{";
            foreach (var kvp in doresponse as IDictionary<string, object>)
                jsonString += string.Format("\"{0}\":\"{1}\",", kvp.Key, kvp.Value);
            jsonString = jsonString.TrimEnd(',') + "}";

            return jsonString;
        }

        /// <summary>
        /// Builds an unreserved ticket from the chosen type, event and location; the caller passes
        /// it to CrearReservacion.
        /// </summary>
        private static Boleto CrearBoleto(Objetos.Evento evento, TipoEntrada tipoEntrada, string zonaNombre, string seccionNombre, string fila,
            string numero, string puestoId, int functionid, string sectionId)
        {
            Boleto boleto = new Boleto();
            boleto.StatusID = 8;
            boleto.TipoentradaID = tipoEntrada.ID;
            decimal comision = 0;
            if (tipoEntrada.ComisionWeb != null)
            {
                // A percentage commission is taken from the base price: Precio 200 with Valor 10
                // gives 20. Otherwise Valor is a fixed amount. Without ComisionWeb the commission
                // is 0.
                if (tipoEntrada.ComisionWeb.EsPorcentual)
                {
                    comision = tipoEntrada.Precio * (tipoEntrada.ComisionWeb.Valor / 100);
                }
                else
                {
                    comision = tipoEntrada.ComisionWeb.Valor;
                }
            }
            boleto.Comision = comision;
            boleto.PuestoFila = fila;
            boleto.PuestoNumero = numero;

            // Seat ID "0" marks a general admission ticket, which gets a base price of -1 instead
            // of the type's price.
            if (puestoId == "0")
            {
                boleto.PrecioBase = -1;
            }
            else
            {
                boleto.PrecioBase = tipoEntrada.Precio;
            }
            boleto.PuestoWebID = puestoId;
            boleto.DatosAuxiliares = new DatosAuxiliares();
            boleto.DatosAuxiliares.EventoID = evento.ID;
            boleto.DatosAuxiliares.EventoNombre = evento.Nombre;
            boleto.DatosAuxiliares.ZonaNombre = zonaNombre;
            boleto.DatosAuxiliares.SeccionNombre = seccionNombre;

            // The section ID is set only when non-blank and must parse as an integer, otherwise
            // Int32.Parse throws.
            if (!string.IsNullOrEmpty(sectionId.Trim()))
            {
                boleto.DatosAuxiliares.SeccionID = Int32.Parse(sectionId);
            }

            boleto.DatosAuxiliares.FuncionID = functionid;
            boleto.DatosAuxiliares.TipoEntradaNombre = tipoEntrada.Nombre;
            boleto.TipoentradaID = tipoEntrada.ID;
            return boleto;
        }

        /// <summary>
        /// Returns the session's reserved tickets, or null when the stored value is not a Boleto
        /// array.
        /// </summary>
        [WebMethod]
        public static Boleto[] FinishProcess(string hdblt)
        {
            List<Boleto> Impresos = new List<Boleto>();

            try
            {
                Boleto[] Impresos0 = (Boleto[])HttpContext.Current.Session["Tickets"];

                return Impresos0;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Holds the parsed request values for ReservarPuesto; previous is the earlier ticket type,
        /// used to find a general admission ticket whose type is being changed.
        /// </summary>
        private sealed class ReservaArgumentos
        {
            public int funcionId;
            public string[] _zonearray;
            public string[] _sectionarray;
            public int tipoEntradaId;
            public int previous;
            public string fila;
            public string numeros;
        }
    }
}
