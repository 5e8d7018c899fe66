/*
 * Handles seat reservations for a seat map page, keeping the caller's held tickets as a Boleto
 * array in session under "Tickets". Page_Load releases any tickets still held there through the
 * DemonioHandler singleton and empties the session entry. ReservarPuesto is a page web method that
 * either changes or cancels one held ticket for the function, or builds new tickets with
 * CrearBoleto and reserves them in one handler call. It then writes the resulting list back to
 * session and answers with a flat JSON string. FinishProcess hands back whatever array the session
 * holds, and the session "Culture" value picks English or resource messages.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using ZALLADOR.Servicios.Montaje;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security;
using System.Web;
using System.Web.Services;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Data.Linq;

using System.ServiceModel.Activation;
using System.Dynamic;
using System.Collections;
using Evento = ZALLADOR.Objetos.Evento;
using Canal = ZALLADOR.Objetos.Canal;
using TipoEntrada = ZALLADOR.Objetos.TipoEntrada;
namespace ZALLADOR.Pages
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public partial class mapasWepTemp : System.Web.UI.Page
    {
        /// <summary>
        /// Built once per application from the app settings keys and shared by every request;
        /// Page_Load uses it, while ReservarPuesto builds its own local canal that hides this
        /// field.
        /// </summary>
        private static Canal canal = new Canal() { Usuario = System.Configuration.ConfigurationManager.AppSettings["canalUsuariomapasWepTemp"], Password = System.Configuration.ConfigurationManager.AppSettings["canalPasswordmapasWepTemp"] };
        
        protected void Page_Load(object sender, EventArgs e)
        {

            try
            {
                // Loading the page releases tickets left in session, so the map starts with
                // nothing held for this caller.
                if (HttpContext.Current.Session["Tickets"] != null)
                {
                    Boleto[] bole = HttpContext.Current.Session["Tickets"] as Boleto[];

                    // bole comes from an "as" cast, so a session value of another type makes it
                    // null and Count throws; the outer catch swallows that.
                    if (bole.Count() > 0)
                    {
                        try
                        {
                            DemonioHandler _Demonio = DemonioHandler.GetInstance();
                            // CancelarReservacion takes one function ID per call, so tickets are
                            // grouped by DatosAuxiliares.FuncionID: tickets for functions 5, 5 and
                            // 7 give two calls, one with two tickets and one with one.
                            foreach (var grupo in bole.GroupBy(b => b.DatosAuxiliares.FuncionID))
                                _Demonio.CancelarReservacion(grupo.ToArray(), canal, grupo.Key);
                            // The session entry is emptied both on success and in the catch below,
                            // so after an exception any groups not yet processed stay reserved on
                            // the handler side but are no longer tracked in session.
                            HttpContext.Current.Session["Tickets"] = null;
                        }
                        catch (Exception)
                        {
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
        /// Reserva el puesto seleccionado
        /// </summary>
        /// <returns>Elemento reservado</returns>
        [WebMethod]
        public static string ReservarPuesto(int tipoEntradaId, string zonaNombres, string seccionNombres, string fila, string numeros, string puestoId, int funcionId, string libreAsignacion, string eliminar, int previous, string sectionIds, string zoneIds, bool istaquilla, int? etapaId)
        {
            #region INIT VALUES
            int functionid = funcionId;
            string[] _zonearray;
            string[] _sectionarray;
            int tipoentradaid= tipoEntradaId;
            int previoustipoentradaid = previous;
            string filaasiento = fila;
            string numeroasiento = numeros;
            // Every property set on oExpando becomes one key of the JSON reply, in the order it
            // was first set.
            dynamic oExpando = new ExpandoObject();
            #endregion
            DateTime fechaActual = Comun.ObtenerFechayHora(null);
            TipoEntrada te = null;
            List<Boleto> ltBoletos = new List<Boleto>();
            List<Boleto> ltBoletosReservados = new List<Boleto>();
            Boleto _boletotoAssign = null;
            // The split lists are parallel: index i of zones, sections, numbers and section IDs
            // describes the same entry, e.g. zones "A;B" with numbers "2;1"; the zone count drives
            // the loop, so shorter lists throw IndexOutOfRangeException into the outer catch.
            _zonearray = zonaNombres.Split(';');
            _sectionarray = seccionNombres.Split(';');
            string[] _numbers = numeros.Split(';');
            string[] _sectionsid = sectionIds.Split(';');
            string zona = "";
            string seccion = "";
            string numerosmonton = "";
            string sectionid = "";
            Canal canal;
            // In box office mode a null channel is passed to the handler; otherwise a channel is
            // built from the same settings keys as the static field.
            if (istaquilla)  canal =null;
            else canal = new Canal() { Usuario = System.Configuration.ConfigurationManager.AppSettings["canalUsuariomapasWepTemp"], Password = System.Configuration.ConfigurationManager.AppSettings["canalPasswordmapasWepTemp"] };
            DemonioHandler _Demonio = DemonioHandler.GetInstance();
            try
            {
                oExpando.error = "";
                // The modify path runs only when session holds tickets, tipoentradaid is not
                // negative and at least one held ticket belongs to this function; any other call
                // is treated as a new reservation.
                if (HttpContext.Current.Session["Tickets"] != null && tipoentradaid > -1 && ((Boleto[])HttpContext.Current.Session["Tickets"]).ToList().Where(x => x.DatosAuxiliares.FuncionID == functionid).FirstOrDefault() != null)
                {
                    #region MODIFICACION
                    if (tipoentradaid > -1)
                    {
                        #region ASIGNACION LIBRE
                        ltBoletos = ((Boleto[])HttpContext.Current.Session["Tickets"]).ToList();
                        // bool.Parse accepts only "true" or "false" in any case; other text throws
                        // FormatException, which the outer catch reports as a reservation error.
                        if (bool.Parse(libreAsignacion))
                        {
                            if (bool.Parse(eliminar))
                            {
                                // Free-assignment tickets have no PuestoID, so one is found by
                                // function, first zone and section name and ticket type: the
                                // current type when deleting, the previous type when switching
                                // types.
                                _boletotoAssign = ltBoletos.Where(x => x.DatosAuxiliares.FuncionID == functionid && x.PuestoID == null && x.DatosAuxiliares.ZonaNombre == _zonearray[0] && x.DatosAuxiliares.SeccionNombre == _sectionarray[0] && x.TipoentradaID == tipoentradaid).FirstOrDefault();
                            }
                            else
                            {
                                _boletotoAssign = ltBoletos.Where(x => x.DatosAuxiliares.FuncionID == functionid && x.PuestoID == null && x.DatosAuxiliares.ZonaNombre == _zonearray[0] && x.DatosAuxiliares.SeccionNombre == _sectionarray[0] && x.TipoentradaID == previoustipoentradaid).FirstOrDefault();
                            }
                        }
                        else
                        {
                            // A numbered seat is found by row, number and function; First throws
                            // when nothing matches, and the outer catch turns that into the
                            // reservation error message.
                            _boletotoAssign = ltBoletos.Where(x => x.PuestoFila == filaasiento && x.PuestoNumero == numeroasiento && x.DatosAuxiliares.FuncionID == functionid).First();
                        }
                        #endregion
                        if (bool.Parse(eliminar))
                        {
                           
                            // The ticket leaves the local list only when the handler reports
                            // success; on failure the list is unchanged and an error with
                            // TypeError "Otro" is returned.
                            if (_Demonio.CancelarReservacion(new Boleto[] { _boletotoAssign }, canal, functionid))
                                 ltBoletos.Remove(_boletotoAssign);
                            else
                            {
                                if (HttpContext.Current.Session["Culture"] != null && HttpContext.Current.Session["Culture"].ToString() == "en-US")
                                {
                                    oExpando.error = "We could not make your reservation, please refresh the page again for update the map.";
                                }
                                else {
                                    oExpando.error = TM.Resources.Resource.ErrorOtro;
                                }
                                oExpando.TypeError = "Otro";
                            }
                        }
                        else
                        {
                            // Only the first returned ticket is used; it replaces the old ticket
                            // in the list and is recorded as reserved so its TicketID is returned
                            // to the client.
                            Boleto BoletoR = _Demonio.ActualizarReservacion(new Boleto[] { _boletotoAssign }, canal, tipoentradaid).First();
                            if (BoletoR != null)
                            {
                                ltBoletos.Remove(_boletotoAssign);
                                ltBoletos.Add(BoletoR);
                                ltBoletosReservados.Add(BoletoR);
                            }
                        }
                    }
                    #endregion
                    // Written back even after a failed cancellation, in which case the stored
                    // contents are unchanged.
                    HttpContext.Current.Session["Tickets"] = ltBoletos.ToArray();
                }
                else//Nueva reservacion
                {
                    #region INIT CONTENT
                    DatabaseDataContext _databaseCtx = new DatabaseDataContext();

                    // Reads the event ID and name for the function; SingleOrDefault yields null
                    // when no function row has this ID.
                    Evento evento = _databaseCtx.Funcions.Where(c => c.ID == functionid).Select(c => new Evento
                    {
                        ID = c.EventoID,
                        Nombre = c.Evento.Nombre
                    }).SingleOrDefault();

                    var largo = _zonearray.Length;
                    List<Boleto> listaBoletosReservacion = new List<Boleto>();
                    for (int i = 0; i < largo; i++)
                    {
                        zona = _zonearray[i];
                        seccion = _sectionarray[i];
                        // For free assignment an empty or blank section name falls back to the
                        // zone name, so the ticket type lookup uses the zone twice.
                        if (string.IsNullOrEmpty(seccion.Trim()) && bool.Parse(libreAsignacion))
                        {
                            seccion = zona;
                        }
                        numerosmonton = _numbers[i];
                        sectionid = _sectionsid[i];


                        SgbEntrada _SgbEntrada = new SgbEntrada();
                        TipoEntrada[] al;

                        
                        if (!istaquilla)
                        al = _SgbEntrada.ObtenerporZonaSeccionyFuncionWeb(zona, seccion, functionid.ToString(), "0");
                        else
                        {
                            al = _SgbEntrada.ObtenerporZonaSeccionyFuncionTaquilla(zona, seccion, functionid.ToString());
                            if (al != null && al.Count() > 0)
                            {
                                // Only the first returned type's EtapaID is compared with the
                                // caller's etapaId; on a mismatch every held ticket is cancelled
                                // in one call under the current functionid, the session is
                                // cleared, and the method returns at once with TypeError "Etapa".
                                if (al[0].EtapaID != etapaId)
                                {
                                    ltBoletos = HttpContext.Current.Session["Tickets"] != null ? ((Boleto[])HttpContext.Current.Session["Tickets"]).ToList() : new List<Boleto>();
                                    if (ltBoletos.Count() > 0)
                                    {
                                        try
                                        {
                                            _Demonio.CancelarReservacion(ltBoletos.ToArray(), canal, functionid);
                                            HttpContext.Current.Session["Tickets"] = null;
                                        }
                                        catch (Exception)
                                        {
                                            HttpContext.Current.Session["Tickets"] = null;
                                        }
                                    }

                                    if (HttpContext.Current.Session["Culture"] != null && HttpContext.Current.Session["Culture"].ToString() == "en-US")
                                    {
                                        oExpando.error = "We could not make your reservation, please refresh the page again for update the map.";
                                    }
                                    else {
                                        oExpando.error = "No se pudo realizar la reservacion de su(s) entrada(s), por favor refresca la página para actualizar el mapa.";

                                    }
                                    oExpando.TypeError = "Etapa";

                                    // Each property is written as "key":"value" via string.Format,
                                    // so every value becomes a quoted string with no escaping,
                                    // e.g. {"error":"...","TypeError":"Etapa"}.
                                    string responsejsonEtapa = "{";
                                    foreach (KeyValuePair<string, object> item in (IDictionary<string, object>)oExpando)
                                    {
                                        responsejsonEtapa += string.Format("\"{0}\":\"{1}\",", item.Key, item.Value);
                                    }
                                    responsejsonEtapa = responsejsonEtapa.TrimEnd(',') + '}';

                                    return responsejsonEtapa;
                                }
                            }
                        }


                        // The cheapest type by PrecioTotal is chosen; FirstOrDefault gives null
                        // when none is returned, and the te.Seccion access below then throws into
                        // the outer catch.
                        te = al.OrderBy(e => e.PrecioTotal).FirstOrDefault();
                        if (bool.Parse(libreAsignacion))
                        {
                            // With free assignment numerosmonton is a count: "3" adds three
                            // tickets with empty row and number and puestoId "0"; otherwise it is
                            // the seat number and one ticket is added for the entry.
                            for (int j = 0; j < int.Parse(numerosmonton); j++)
                            {
                                listaBoletosReservacion.Add(CrearBoleto(evento, te, zona, seccion, string.Empty, string.Empty, "0", functionid, te.Seccion.ID.ToString()));
                            }
                        }
                        else
                        {
                            listaBoletosReservacion.Add(CrearBoleto(evento, te, zona, seccion, filaasiento, numerosmonton, puestoId, functionid, te.Seccion.ID.ToString()));
                        }
                    }
                    // All tickets from every zone are sent in a single call; a null result is
                    // treated as failure.
                    Boleto[] boletosR= _Demonio.CrearReservacion(listaBoletosReservacion.ToArray(), canal, functionid);
                    if (boletosR != null)
                    {
                        #region REALIZACION DE RESERVA
                        if (HttpContext.Current.Session["Tickets"] != null)
                        {
                            ltBoletos = (HttpContext.Current.Session["Tickets"] as Boleto[]).ToList();
                        }
                        // New tickets are appended to those already held so earlier reservations
                        // stay in session.
                        ltBoletos.AddRange(boletosR.ToList());
                        #endregion
                        ltBoletosReservados.AddRange(boletosR);
                    }
                    else
                    {
                        if (HttpContext.Current.Session["Culture"] != null && HttpContext.Current.Session["Culture"].ToString() == "en-US")
                        {
                            oExpando.error = "We could not make your reservation, please refresh the page again for update the map.";
                        }
                        else {
                            oExpando.error = TM.Resources.Resource.ErrorOtro;
                        }
                        oExpando.TypeError = "Otro";

                    }
                    // Session is updated only when the handler returned tickets, leaving it as it
                    // was on failure.
                    if (boletosR != null)
                        HttpContext.Current.Session["Tickets"] = ltBoletos.ToArray();
                    #endregion
                }
            }
            catch (Exception)
            {
                // Any exception in either path ends here with TypeError "Otro"; session changes
                // made before the exception are kept.
                if (HttpContext.Current.Session["Culture"] != null && HttpContext.Current.Session["Culture"].ToString() == "en-US")
                {
                    oExpando.error = "We could not make your reservation , may have been selected for another person. Please select (s) other seat (s) or refresh the page again to update the map";
                }
                else {
                    oExpando.error = TM.Resources.Resource.ErrorRealizarReservacion;
                }
                oExpando.TypeError = "Otro";
            }
            if (ltBoletosReservados.Count > 0)
            {
                // Reserved TicketIDs are joined with ";" and the counter keeps a trailing
                // separator off, e.g. 10;11;12.
                oExpando.boletosid = string.Empty;
                int i = 0;
                foreach (Boleto bolreserva in ltBoletosReservados)
                {
                    oExpando.boletosid += bolreserva.TicketID;
                    i++;
                    if (i != ltBoletosReservados.Count)
                        oExpando.boletosid += ";";
                }
            }
            else
            {
                // When nothing was reserved and a delete was asked, the target TicketID is
                // returned so the client can drop it; it is set even when the cancellation failed,
                // next to the error fields.
                if (bool.Parse(eliminar) && _boletotoAssign != null)
                {
                    oExpando.deleteticketid = _boletotoAssign.TicketID;
                }
            }
            // Same flat string-only JSON layout as the stage-error reply above.
            string responsejson = "{";
            foreach (KeyValuePair<string, object> item in (IDictionary<string, object>)oExpando)
            {
                responsejson += string.Format("\"{0}\":\"{1}\",", item.Key, item.Value);
            }
            responsejson = responsejson.TrimEnd(',') + '}';

            return responsejson;
        }
        /// <summary>
        /// Crea un boleto a partir de los parametros indicados
        /// </summary>
        /// <param name="evento">Evento del boleto</param>
        /// <param name="tipoEntrada">Tipo de entrada seleccionada para la reserva</param>
        /// <param name="zonaNombre">Nombre de la zona del puesto</param>
        /// <param name="seccionNombre">Nombre de la seccion del puesto</param>
        /// <param name="fila">Fila de puesto</param>
        /// <param name="numero">Numero de puesto</param>
        /// <param name="puestoId">Id del puesto</param>
        /// <param name="functionid">Id de la funcion o evento</param>
        /// <param name="sectionId">Id de la seccion del puesto</param>
        /// <returns>Devuelve un nuevo boleto</returns>
        static Boleto CrearBoleto(Evento evento, TipoEntrada tipoEntrada, string zonaNombre, string seccionNombre, string fila, string numero, string puestoId, int functionid,string sectionId)
        {
            #region INIT VALUES
            Boleto _Boleto = new Boleto();
            _Boleto.StatusID = 8;
            _Boleto.TipoentradaID = tipoEntrada.ID;
            decimal precioBoleto = tipoEntrada.Precio;
            decimal comision = 0;
            // A percentage commission is taken from Precio, not PrecioTotal: Precio 200 with Valor
            // 10 gives 200 * (10 / 100) = 20 in decimal; a fixed commission is used as given, and
            // no ComisionWeb leaves it at 0.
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
            _Boleto.Comision = comision;
            _Boleto.PuestoFila = fila;
            _Boleto.PuestoNumero = numero;
            // ReservarPuesto passes "0" for free-assignment tickets, which get PrecioBase -1,
            // while numbered seats carry the type's Precio.
            if (puestoId == "0")
            {
                _Boleto.PrecioBase = -1;
            }
            else
            {
                _Boleto.PrecioBase = tipoEntrada.Precio;
            }
            _Boleto.PuestoWebID = puestoId;
            _Boleto.DatosAuxiliares = new DatosAuxiliares();
            _Boleto.DatosAuxiliares.EventoID = evento.ID;
            _Boleto.DatosAuxiliares.EventoNombre = evento.Nombre;
            _Boleto.DatosAuxiliares.ZonaNombre = zonaNombre;
            _Boleto.DatosAuxiliares.SeccionNombre = seccionNombre;
            // ReservarPuesto passes te.Seccion.ID as text; a blank value leaves SeccionID at its
            // default, and non-numeric text makes int.Parse throw.
            if (!string.IsNullOrEmpty(sectionId.Trim()))
            {
                _Boleto.DatosAuxiliares.SeccionID = int.Parse(sectionId);
            }
            _Boleto.DatosAuxiliares.FuncionID = functionid;
            _Boleto.DatosAuxiliares.TipoEntradaNombre = tipoEntrada.Nombre;
            // Same value as the assignment at the start of the method.
            _Boleto.TipoentradaID = tipoEntrada.ID;
            #endregion
            return _Boleto;
        }
        /// <summary>
        /// Finaliza el proceso de seleccion de los boletos seleccionados
        /// </summary>
        /// <returns>Arreglo de boletos seleccionados</returns>
        [WebMethod]
        public static Boleto[] FinishProcess(string hdblt)
        {
            List<Boleto> _boletstoreturn = new List<Boleto>();

            try
            {
                // A missing session entry casts to null and is returned as is; a value of another
                // type throws InvalidCastException and the catch returns null.
                Boleto[] bleval = ((Boleto[])HttpContext.Current.Session["Tickets"]);
                return bleval;
            }
            catch (Exception)
            {
                #region ERROR
                return null;
                #endregion
            }
        }
    }
}
