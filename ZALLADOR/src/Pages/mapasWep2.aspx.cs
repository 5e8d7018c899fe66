/*
 * Manages seat and ticket reservations for a performance, keeping the tickets currently held by
 * the visitor in session under "Tickets" as a Boleto array. Each page load releases whatever that
 * array holds through the DemonioHandler singleton and clears it. ReservarPuesto, called from the
 * page as a web method, either changes or cancels a ticket already held for the same function, or
 * builds new tickets with CrearBoleto for each selected zone and asks the handler to reserve them.
 * It then writes the resulting list back to session and answers with a hand-built JSON string.
 * FinishProcess hands the session array back to the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Activation;
using System.Web;
using System.Web.UI;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using ZALLADOR.Servicios.Montaje;
using Newtonsoft.Json;
using TM.Resources;
using Canal = ZALLADOR.Objetos.Canal;

namespace ZALLADOR.Pages
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class mapasWep2 : System.Web.UI.Page
    {
        /// <summary>
        /// Channel credentials read from app settings and shared by every request; only Page_Load
        /// uses this field, since ReservarPuesto declares a local canal that hides it.
        /// </summary>
        static Canal canal = new Canal() { Usuario = System.Configuration.ConfigurationManager.AppSettings["canalUsuariomapasWep2"], Password = System.Configuration.ConfigurationManager.AppSettings["canalPasswordmapasWep2"] };
        /// <summary>
        /// Loading the page releases every reservation left in session, so the map starts with
        /// nothing held. The outer catch swallows anything else, e.g. a session value that is not a
        /// Boleto array, which makes the as cast yield null and Count() throw.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {

                if (HttpContext.Current.Session["Tickets"] != null)
                {

                    var ticket = HttpContext.Current.Session["Tickets"] as Boleto[];
                    if (ticket.Count() > 0)
                    {
                        try
                        {
                            DemonioHandler dh = DemonioHandler.GetInstance();
                            // CancelarReservacion takes one function id per call, so tickets are
                            // grouped first; tickets for functions 5, 5 and 7 give two calls.
                            foreach (var grupo in ticket.GroupBy(b => b.DatosAuxiliares.FuncionID))
                                dh.CancelarReservacion(grupo.ToArray(), canal, grupo.Key);
                            HttpContext.Current.Session["Tickets"] = null;
                        }
                        catch (Exception)
                        {
                            // Session is cleared even when a cancel throws, so groups after the
                            // failing one are dropped from session without being cancelled.
                            HttpContext.Current.Session["Tickets"] = null;
                        }
                    }

                }

            }
            catch (Exception)
            {

            }
        }


        /// <summary>
        /// zonaNombres, seccionNombres, numeros and sectionIds are parallel semicolon-separated
        /// lists read by the same index. libreAsignacion and eliminar must parse as bool
        /// ("true"/"false"). A ticket already held for funcionId, with tipoEntradaId above -1,
        /// sends the call down the change/cancel branch; otherwise new tickets are created.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string ReservarPuesto(int tipoEntradaId, string zonaNombres, string seccionNombres, string fila, string numeros, string puestoId, int funcionId, string libreAsignacion, string eliminar, int previous, string sectionIds, string zoneIds, bool istaquilla, int? etapaId)
        {
            // Each property set on this ExpandoObject becomes one key of the returned JSON, in the
            // order it was first assigned.
            dynamic js = new System.Dynamic.ExpandoObject();
            var hoy = Comun.ObtenerFechayHora();
            ZALLADOR.Objetos.TipoEntrada t = null;
            List<Boleto> ticket = new List<Boleto>();
            List<Boleto> newticket = new List<Boleto>();
            ZALLADOR.Objetos.Boleto boleto = null;


            //arrays para obtener el array de zonas y secciones
            var _zonearray = zonaNombres.Split(';');
            var _sectionarray = seccionNombres.Split(';');
            var _numarray = numeros.Split(';');
            var _sectionids = sectionIds.Split(';');
            string _zone = ""; string _section = ""; string _sectionid = ""; string _qty = "";

            //Inicializa variable para asegurarse que no deja residuos en el caso de taquilla, (NO SE DIO LOGIN)
            Canal canal;
            // At the box office the channel is null, so handler calls carry no channel
            // credentials; otherwise a fresh channel is built from the same settings as the static
            // field.
            if (istaquilla) canal = null;
            else canal = new Canal() { Usuario = System.Configuration.ConfigurationManager.AppSettings["canalUsuariomapasWep2"], Password = System.Configuration.ConfigurationManager.AppSettings["canalPasswordmapasWep2"] };

            DemonioHandler dh = DemonioHandler.GetInstance();

            // Starting with an empty error guarantees the JSON always has an "error" key that
            // callers can test for emptiness.
            js.error = "";

            try
            {
                //Primero se verifica que el usuario tenga una reservacion viva en session
                if (HttpContext.Current.Session["Tickets"] != null && tipoEntradaId > -1 && (HttpContext.Current.Session["Tickets"] as Boleto[]).ToList().Where(x => x.DatosAuxiliares.FuncionID == funcionId).FirstOrDefault() != null)
                {
                    if (tipoEntradaId > -1)
                    {
                        // Change/cancel branch: only the first entry of each split list is used
                        // here.
                        ticket = (HttpContext.Current.Session["Tickets"] as Boleto[]).ToList();
                        if (bool.Parse(libreAsignacion))
                        {
                            if (bool.Parse(eliminar))
                            {

                                // General-admission tickets have no PuestoID, so they are matched
                                // by function, zone, section and ticket type; for a delete the
                                // type is the one sent in tipoEntradaId.
                                boleto = ticket.Where(x => x.DatosAuxiliares.FuncionID == funcionId && !x.PuestoID.HasValue && x.DatosAuxiliares.ZonaNombre == _zonearray[0] && x.DatosAuxiliares.SeccionNombre == _sectionarray[0] && x.TipoentradaID == tipoEntradaId).FirstOrDefault();
                            }
                            else
                            {
                                // For a type change the ticket is found by its old type (previous)
                                // and is later switched to tipoEntradaId.
                                boleto = ticket.Where(x => x.DatosAuxiliares.FuncionID == funcionId && !x.PuestoID.HasValue && x.DatosAuxiliares.ZonaNombre == _zonearray[0] && x.DatosAuxiliares.SeccionNombre == _sectionarray[0] && x.TipoentradaID == previous).FirstOrDefault();

                            }
                        }
                        else
                        {
                            // Assigned seats are matched by row and seat-number strings; First
                            // throws when none match, which lands in the outer catch with the
                            // "selected by another person" message.
                            boleto = ticket.Where(x => x.PuestoFila == fila && x.PuestoNumero == numeros && x.DatosAuxiliares.FuncionID == funcionId).First();
                        }
                        if (bool.Parse(eliminar))
                        {

                            // The ticket leaves the session list only when the handler reports
                            // success; on failure it stays held and TypeError is "Otro".
                            if (dh.CancelarReservacion(new Boleto[] { boleto }, canal, funcionId))
                                ticket.Remove(boleto);
                            else
                            {
                                // The English literal is used only for the exact culture "en-US";
                                // any other or missing culture gets the resource text.
                                if (HttpContext.Current.Session["Culture"] != null && HttpContext.Current.Session["Culture"].ToString() == "en-US")
                                    js.error = "We could not make your reservation, please refresh the page again for update the map.";
                                else
                                    js.error = Resource.ErrorOtro;
                                js.TypeError = "Otro";
                            }
                        }
                        else
                        {
                            //toma el id de la entrada y se hace la actualizacion
                            var updated = dh.ActualizarReservacion(new Boleto[] { boleto }, canal, tipoEntradaId).First();
                            if (updated != null)
                            {
                                ticket.Remove(boleto);
                                ticket.Add(updated);
                                newticket.Add(updated);

                            }
                        }
                    }
                    // In this branch the list is written back whatever the outcome.
                    HttpContext.Current.Session["Tickets"] = ticket.ToArray();

                }
                else
                {
                    // Create branch: the function's event id and name are loaded once and copied
                    // into every ticket built below.
                    var sgbdc = new DatabaseDataContext();
                    //se construye un boleto generico para hacer la reservacion
                    var eventos = sgbdc.Funcions.Where(c => c.ID == funcionId)
                        .Select(c => new ZALLADOR.Objetos.Evento()
                        {
                            ID = c.EventoID,
                            Nombre = c.Evento.Nombre
                        }).SingleOrDefault();


                    //sacando el total de zonas seleccionadas 
                    int zonas = _zonearray.Length;

                    List<Boleto> boletos_Lista = new List<Boleto>();

                    // _sectionarray, _sectionids and _numarray are indexed like _zonearray, so
                    // each needs at least as many entries; a shorter list throws
                    // IndexOutOfRangeException, which the outer catch reports.
                    for (int i = 0; i < zonas; i++)
                    {

                        _zone = _zonearray[i];
                        _section = _sectionarray[i];

                        // For general admission a blank section falls back to the zone name, e.g.
                        // zone "General" with section "" becomes section "General".
                        if (String.IsNullOrEmpty(_section.Trim()) && bool.Parse(libreAsignacion))
                        {
                            _section = _zone;
                        }

                        _sectionid = _sectionids[i];
                        // For general admission _qty is a ticket count; for an assigned seat it is
                        // passed to CrearBoleto as the seat number.
                        _qty = _numarray[i];

                        SgbEntrada sgb = new SgbEntrada();

                        //obtiene los tipos de entrada
                        ZALLADOR.Objetos.TipoEntrada[] tipos;
                        if (!istaquilla) tipos = sgb.ObtenerporZonaSeccionyFuncionWeb(_zone, _section, funcionId.ToString(), "0");
                        else
                        {
                            tipos = sgb.ObtenerporZonaSeccionyFuncionTaquilla(_zone, _section, funcionId.ToString());
                            // At the box office, if the first ticket type's EtapaID differs from
                            // the etapaId the client sent, every held ticket is cancelled under
                            // this funcionId, session is cleared, and an "Etapa" error is returned
                            // at once, skipping the remaining zones.
                            if (tipos != null && tipos.Count() > 0 && tipos[0].EtapaID != etapaId)
                            {
                                ticket = HttpContext.Current.Session["Tickets"] != null ? (HttpContext.Current.Session["Tickets"] as Boleto[]).ToList() : new List<Boleto>();
                                if (ticket.Count() > 0)
                                {
                                    try
                                    {
                                        dh.CancelarReservacion(ticket.ToArray(), canal, funcionId);
                                        HttpContext.Current.Session["Tickets"] = null;
                                    }
                                    catch (Exception)
                                    {
                                        HttpContext.Current.Session["Tickets"] = null;
                                    }
                                }
                                if (HttpContext.Current.Session["Culture"] != null && HttpContext.Current.Session["Culture"].ToString() == "en-US")
                                    js.error = "We could not make your reservation, please refresh the page again for update the map.";
                                else
                                    js.error = "No se pudo realizar la reservacion de su(s) entrada(s), por favor refresca la página para actualizar el mapa.";
                                js.TypeError = "Etapa";

                                // The early return builds the same "key":"value" JSON as the end
                                // of the method, but carries only error and TypeError.
                                var json = "{";

                                foreach (KeyValuePair<string, object> p in js) json += string.Format("\"{0}\":\"{1}\",", p.Key, p.Value);
                                json = json.TrimEnd(',') + "}";
                                return json;
                            }
                        }
                        //para identificar los costos de las entradas
                        //pongo de bajo costo a alto

                        var tipo = tipos.OrderBy(e => e.PrecioTotal).FirstOrDefault();

                        if (bool.Parse(libreAsignacion))
                        {
                            // One ticket per unit of _qty, with empty row and number and puestoId
                            // "0", e.g. "3" yields three identical tickets.
                            for (int q = 0; q < int.Parse(_qty); q++)
                                boletos_Lista.Add(CrearBoleto(eventos, tipo, _zone, _section, string.Empty, string.Empty, "0", funcionId, tipo.Seccion.ID.ToString()));
                        }
                        else
                        {
                            // An assigned seat yields one ticket per zone, using the shared row
                            // and puestoId.
                            var bbt = CrearBoleto(eventos, tipo, _zone, _section, fila, _qty, puestoId, funcionId, tipo.Seccion.ID.ToString());
                            boletos_Lista.Add(bbt);
                        }
                    }//end for

                    // Tickets for all zones are reserved in a single call; a null result is
                    // treated as failure.
                    Boleto[] boletos = dh.CrearReservacion(boletos_Lista.ToArray(), canal, funcionId);

                    if (boletos != null)
                    {
                        // New tickets are appended to any tickets already held, including ones for
                        // other functions. Session is rewritten only when the reservation
                        // succeeded.
                        if (HttpContext.Current.Session["Tickets"] != null)
                        {
                            ticket = (HttpContext.Current.Session["Tickets"] as Boleto[]).ToList();
                        }
                        ticket.AddRange(boletos.ToList());
                        newticket.AddRange(boletos);
                    }
                    else
                    {
                        if (HttpContext.Current.Session["Culture"] != null && HttpContext.Current.Session["Culture"].ToString() == "en-US")
                            js.error = "We could not make your reservation, please refresh the page again for update the map.";
                        else
                            js.error = Resource.ErrorOtro;
                        js.TypeError = "Otro";
                    }
                    if (boletos != null)
                        HttpContext.Current.Session["Tickets"] = ticket.ToArray();
                }
            }
            catch (Exception e)
            {
                if (HttpContext.Current.Session["Culture"] != null && HttpContext.Current.Session["Culture"].ToString() == "en-US")
                    js.error = "We could not make your reservation , may have been selected for another person. Please select (s) other seat (s) or refresh the page again to update the map";
                else
                    js.error = Resource.ErrorRealizarReservacion;
                js.TypeError = "Otro";
            }

            // boletosid joins the TicketIDs created or updated by this call with ';' and no
            // trailing separator, e.g. 11, 12, 13 gives "11;12;13".
            if (newticket.Count > 0)
            {
                js.boletosid = string.Empty;
                int loop = 0;
                foreach (ZALLADOR.Objetos.Boleto i in newticket)
                {
                    js.boletosid += i.TicketID;
                    loop++;
                    if (loop != newticket.Count)
                    {
                        js.boletosid += ";";
                    }
                }
            }
            else
            {
                // When nothing new was produced and the call was a delete, the deleted ticket's id
                // is returned; boleto is set only in the change/cancel branch.
                if (bool.Parse(eliminar))
                {
                    if (boleto != null)
                        js.deleteticketid = boleto.TicketID;
                }
            }

            // Each property is written as a quoted string and the final comma is trimmed, e.g.
            // {"error":"","boletosid":"11;12"}.
            var n = "{";

            foreach (KeyValuePair<string, object> p in js) n += string.Format("\"{0}\":\"{1}\",", p.Key, p.Value);
            n = n.TrimEnd(',') + "}";
            return n;
        }//end funcion ReservarPuesto

      
        /// <summary>
        /// Builds an unsaved ticket with StatusID 8. A percentage web commission is Precio × Valor
        /// / 100, e.g. 200 with 10 gives 20. A flat commission is Valor itself, and no ComisionWeb
        /// gives 0.
        /// </summary>
        private static ZALLADOR.Objetos.Boleto CrearBoleto(ZALLADOR.Objetos.Evento evento, ZALLADOR.Objetos.TipoEntrada tipoEntrada, string zonaNombre, string seccionNombre, string fila, string numero, string puestoId, int functionid, string sectionId)
        {
            ZALLADOR.Objetos.Boleto b = new ZALLADOR.Objetos.Boleto();
            b.StatusID = 8;
            b.TipoentradaID = tipoEntrada.ID;
            decimal tipoEntradaPrecio = tipoEntrada.Precio;
            decimal comision = 0;
            if (tipoEntrada.ComisionWeb != null)
            {
                if (tipoEntrada.ComisionWeb.EsPorcentual)
                {
                    comision = tipoEntrada.Precio * (tipoEntrada.ComisionWeb.Valor / 100);
                }
                else
                {
                    comision = tipoEntrada.ComisionWeb.Valor;
                }
            }
            b.Comision = comision;
            b.PuestoFila = fila;
            b.PuestoNumero = numero;
            // puestoId "0" marks a general-admission ticket, whose PrecioBase is -1; any other
            // value takes the type's price.
            if (puestoId == "0")
                b.PrecioBase = -1;
            else
                b.PrecioBase = tipoEntrada.Precio;
            b.PuestoWebID = puestoId;

            //Esto es lo mas cercano a los datos, osea, nombre del evento, zona, seccion, funcion y entrada
            b.DatosAuxiliares = new Objetos.DatosAuxiliares();
            b.DatosAuxiliares.EventoID = evento.ID;
            b.DatosAuxiliares.EventoNombre = evento.Nombre;
            b.DatosAuxiliares.ZonaNombre = zonaNombre;
            b.DatosAuxiliares.SeccionNombre = seccionNombre;
            // SeccionID is set only for a non-blank sectionId, and int.Parse throws on non-numeric
            // text; ReservarPuesto always passes tipo.Seccion.ID.
            if (!String.IsNullOrEmpty(sectionId.Trim()))
            {
                b.DatosAuxiliares.SeccionID = int.Parse(sectionId);
            }
            b.DatosAuxiliares.FuncionID = functionid;
            b.DatosAuxiliares.TipoEntradaNombre = tipoEntrada.Nombre;
            // Same value as assigned at the start of the method.
            b.TipoentradaID = tipoEntrada.ID;
            return b;
        }//end funcion CrearBoleto

        /// <summary>
        /// Returns the session array as stored, or null when none is held. If the stored value is
        /// not a Boleto array, the cast throws and null is returned; hdblt is not read.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static Boleto[] FinishProcess(string hdblt)
        {

            List<Boleto> ReplyRes = new List<Boleto>();
            try
            {
                var ba = (Boleto[])HttpContext.Current.Session["Tickets"];
                return ba;
            }
            catch (Exception ex)
            {
                return null;
            }

        }
    }

}
