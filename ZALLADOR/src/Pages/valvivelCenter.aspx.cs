/*
 * Keeps a reservation of show tickets in the session as a Boleto array under "Tickets", working
 * through the DemonioHandler singleton to create, update and cancel reservations. Each page load
 * cancels whatever tickets the session still holds and clears the key. ReservarPuesto, a page web
 * method, either changes or cancels an existing session ticket for the function, or builds new
 * tickets with CrearBoleto and reserves them all at once. It answers with a JSON-like string made
 * from a dynamic result object. FinishProcess returns the session's ticket array so the caller can
 * go on with the current selection.
 */
using Microsoft.Web.Services3;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.ServiceModel.Activation;
using ZALLADOR.Objetos;
using ZALLADOR.Servicios.Montaje;
using ZALLADOR.Model;
using TM.Resources;
using System.Dynamic;
using System.Security.Cryptography;
using System.Web.Configuration;
using Evento = ZALLADOR.Objetos.Evento;
using Canal = ZALLADOR.Objetos.Canal;
using TipoEntrada = ZALLADOR.Objetos.TipoEntrada;

namespace ZALLADOR.Pages
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class valvivelCenter : System.Web.UI.Page
    {
        /// <summary>
        /// Each load of the page releases the reservation held in the session, so the visitor
        /// starts with no seats held. The outer catch swallows every failure, including a session
        /// value that is not a Boleto array.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            try
            {
                if (System.Web.HttpContext.Current.Session["Tickets"] != null)
                {
                    Boleto[] boletos = System.Web.HttpContext.Current.Session["Tickets"] as Boleto[];
                    if (boletos.Count() > 0)
                    {
                        try
                        {
                            DemonioHandler demonizador = DemonioHandler.GetInstance();
                            // CancelarReservacion takes one function ID per call, so the tickets
                            // are grouped by FuncionID. For example, tickets for functions 5, 5
                            // and 7 give two calls: one with two tickets and one with a single
                            // ticket.
                            foreach (var grupo in boletos.GroupBy(b => b.DatosAuxiliares.FuncionID))
                                demonizador.CancelarReservacion(grupo.ToArray(), canal, grupo.Key);
                            System.Web.HttpContext.Current.Session["Tickets"] = null;
                        }
                        catch (Exception)
                        {
                            // The session is cleared even when cancelling throws, so the same
                            // tickets are not cancelled again on the next load.
                            System.Web.HttpContext.Current.Session["Tickets"] = null;
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// A static field, built once from the canalUsuariovalvivelCenter and
        /// canalPasswordvalvivelCenter app settings and shared by every request. Only Page_Load
        /// reads it. ReservarPuesto declares a local canal that hides it.
        /// </summary>
        private static Canal canal = new Canal() { Usuario = System.Configuration.ConfigurationManager.AppSettings["canalUsuariovalvivelCenter"], Password = System.Configuration.ConfigurationManager.AppSettings["canalPasswordvalvivelCenter"] };

        /// <summary>
        /// zonaNombres, seccionNombres, numeros and sectionIds are lists split on ';' and read by
        /// the same index. For free seating, each entry in numeros is a ticket count. For numbered
        /// seating, it is the seat number. previous is the ticket type to search for when the type
        /// of a free-seating ticket is being changed.
        /// </summary>
        [WebMethod]
        public static string ReservarPuesto(int tipoEntradaId, string zonaNombres, string seccionNombres, string fila, string numeros, string puestoId, int funcionId, string libreAsignacion, string eliminar, int previous, string sectionIds, string zoneIds, bool istaquilla, int? etapaId)
        {
            // Collects the fields of the response: error, TypeError, boletosid and deleteticketid.
            // Each member set on it becomes one key of the returned string, in the order it was
            // first set.
            dynamic _error = new ExpandoObject();

            DateTime fechaActConfirmacion = Comun.ObtenerFechayHora();
            TipoEntrada _tipo = null;
            List<Boleto> _boletos = new List<Boleto>();
            List<Boleto> _boletos2 = new List<Boleto>();
            Boleto _boletoback = null;
            // For example, "A;B" becomes ["A","B"]. The loop below indexes the other split lists
            // with the same i, so each list needs at least as many entries as zonaNombres. A
            // shorter list throws, and the outer catch turns that into the generic reservation
            // error.
            string[] _zonearray = zonaNombres.Split(';');
            string[] _sectionarray = seccionNombres.Split(';');
            var _seatarray = numeros.Split(';');
            var _sectionarray2 = sectionIds.Split(';');
            string zonaName = "";
            string sectioncName = "";
            string seccionId = "";
            string puntId = "";
            Canal canal;
            // At the box office (istaquilla) a null channel goes to DemonioHandler. Otherwise the
            // web channel credentials are read from the app settings.
            if (istaquilla)
                canal = null;
            else
                canal = new Canal()
                {
                    Usuario = System.Configuration.ConfigurationManager.AppSettings["canalUsuariovalvivelCenter"],
                    Password = System.Configuration.ConfigurationManager.AppSettings["canalPasswordvalvivelCenter"]
                };
            DemonioHandler demonizador = DemonioHandler.GetInstance();
            _error.error = "";
            try
            {
                // The change/cancel path runs only when the session holds at least one ticket for
                // funcionId and tipoEntradaId is not negative. In every other case, new tickets
                // are reserved.
                if (HttpContext.Current.Session["Tickets"] != null && tipoEntradaId > -1
                    && (HttpContext.Current.Session["Tickets"] as Boleto[]).ToList().Where(x => x.DatosAuxiliares.FuncionID == funcionId).FirstOrDefault() != null)
                {
                    if (tipoEntradaId > -1)
                    {
                        _boletos = (HttpContext.Current.Session["Tickets"] as Boleto[]).ToList();
                        // For free seating, the ticket is found by having no PuestoID and by the
                        // first zone and section names. It is matched on tipoEntradaId when
                        // deleting, and on previous when the type is being changed. For numbered
                        // seating, it is matched on row and seat number, and First throws if no
                        // ticket matches.
                        if (Boolean.Parse(libreAsignacion))
                        {
                            if (Boolean.Parse(eliminar))
                            {
                                _boletoback = _boletos.Where(x => x.DatosAuxiliares.FuncionID == funcionId && x.PuestoID == null && x.DatosAuxiliares.ZonaNombre == _zonearray[0] && x.DatosAuxiliares.SeccionNombre == _sectionarray[0] && x.TipoentradaID == tipoEntradaId).FirstOrDefault();
                            }
                            else
                            {
                                _boletoback = _boletos.Where(x => x.DatosAuxiliares.FuncionID == funcionId && x.PuestoID == null && x.DatosAuxiliares.ZonaNombre == _zonearray[0] && x.DatosAuxiliares.SeccionNombre == _sectionarray[0] && x.TipoentradaID == previous).FirstOrDefault();
                            }
                        }
                        else
                        {
                            _boletoback = _boletos.Where(x => x.PuestoFila == fila && x.PuestoNumero == numeros && x.DatosAuxiliares.FuncionID == funcionId).First();
                        }
                        // A cancelled ticket is removed from the list only when DemonioHandler
                        // reports success. Otherwise an "Otro" error is returned. The list is
                        // written back to the session either way.
                        if (Boolean.Parse(eliminar))
                        {
                            if (demonizador.CancelarReservacion(new Boleto[] { _boletoback }, canal, funcionId))
                                _boletos.Remove(_boletoback);
                            else
                            {
                                if (HttpContext.Current.Session["Culture"] != null && HttpContext.Current.Session["Culture"].ToString() == "en-US")
                                    _error.error = "We could not make your reservation, please refresh the page again for update the map.";
                                else
                                    _error.error = Resource.ErrorOtro;

                                _error.TypeError = "Otro";
                            }
                        }
                        else
                        {
                            // Changing the type replaces the old ticket with the one
                            // DemonioHandler returns. _boletos2 collects it so that its TicketID
                            // is reported in boletosid.
                            Boleto boleto = demonizador.ActualizarReservacion(new Boleto[] { _boletoback }, canal, tipoEntradaId).First();
                            if (boleto != null)
                            {

                                _boletos.Remove(_boletoback);
                                _boletos.Add(boleto);
                                _boletos2.Add(boleto);
                            }
                        }
                    }
                    System.Web.HttpContext.Current.Session["Tickets"] = _boletos.ToArray();
                }
                else
                {
                    // Loads the event ID and name of the function for the new tickets.
                    // SingleOrDefault gives null when no function has that ID.
                    DatabaseDataContext dc = new DatabaseDataContext();
                    var b = dc.Funcions.Where(c => c.ID == funcionId)
                        .Select(c => new Evento
                        {
                            ID = c.EventoID,
                            Nombre = c.Evento.Nombre
                        })
                        .SingleOrDefault();

                    var zonearray = _zonearray.Length;

                    var boletosactualizados = new List<Boleto>();
                    for (int i = 0; i < zonearray; i++)
                    {
                        zonaName = _zonearray[i];
                        sectioncName = _sectionarray[i];
                        // In free seating, a blank section name is replaced by the zone name
                        // before the ticket types are looked up.
                        if (String.IsNullOrEmpty(sectioncName.Trim()) && Boolean.Parse(libreAsignacion))
                        {
                            sectioncName = zonaName;
                        }
                        seccionId = _sectionarray2[i];
                        puntId = _seatarray[i];
                        var tipoentrada = new SgbEntrada();
                        TipoEntrada[] tipos;
                        if (!istaquilla)
                            tipos = tipoentrada.ObtenerporZonaSeccionyFuncionWeb(zonaName, sectioncName, funcionId.ToString(), "0");
                        else
                        {
                            tipos = tipoentrada.ObtenerporZonaSeccionyFuncionTaquilla(zonaName, sectioncName, funcionId.ToString());
                            if (tipos != null && tipos.Count() > 0)
                            {
                                // At the box office, when the cheapest-listed stage (the EtapaID
                                // of the first type) differs from the etapaId the caller holds,
                                // every session ticket is cancelled under this funcionId and the
                                // session is cleared. The method then returns at once with
                                // TypeError "Etapa" and reserves nothing.
                                if (tipos[0].EtapaID != etapaId)
                                {
                                    _boletos = System.Web.HttpContext.Current.Session["Tickets"] != null ? (HttpContext.Current.Session["Tickets"] as Boleto[]).ToList() : new List<Boleto>();
                                    if (_boletos.Count() > 0)
                                    {
                                        try
                                        {
                                            demonizador.CancelarReservacion(_boletos.ToArray(), canal, funcionId);
                                            System.Web.HttpContext.Current.Session["Tickets"] = null;
                                        }
                                        catch (Exception)
                                        {
                                            System.Web.HttpContext.Current.Session["Tickets"] = null;
                                        }
                                    }

                                    if (HttpContext.Current.Session["Culture"] != null && HttpContext.Current.Session["Culture"].ToString() == "en-US")
                                        _error.error = "We could not make your reservation, please refresh the page again for update the map.";
                                    else
                                        _error.error = "No se pudo realizar la reservacion de su(s) entrada(s), por favor refresca la página para actualizar el mapa.";
                                    _error.TypeError = "Etapa";

                                    string caller = "{";
                                    // Builds the response by hand: each pair is written as
                                    // "key":"value" with the value placed raw between quotes, and
                                    // the trailing comma is trimmed. An example is
                                    // {"error":"...","TypeError":"Etapa"}.
                                    IDictionary<string, object> props = _error; foreach (KeyValuePair<string, object> pair in props) caller += string.Format("\"{0}\":\"{1}\",", pair.Key, pair.Value); caller = caller.TrimEnd(',') + "}"; return caller;
                                }
                            }
                        }
                        // Of the ticket types found for this zone and section, the one with the
                        // lowest PrecioTotal is used for every ticket created in this iteration.
                        _tipo = (from e in tipos
                                 orderby e.PrecioTotal
                                 select e).FirstOrDefault();

                        if (Boolean.Parse(libreAsignacion))
                        {
                            // The seat entry is read as a quantity. For example, "3" adds three
                            // tickets with an empty row and number and puestoId "0", so
                            // CrearBoleto gives each one a PrecioBase of -1.
                            for (int p = 0; p < Int32.Parse(puntId); p++)
                            {
                                boletosactualizados.Add(
                                           CrearBoleto(
                                           b,
                                            _tipo,
                                            zonaName, sectioncName,
                                            String.Empty,
                                            String.Empty,
                                           "0",
                                           funcionId,
                                           _tipo.Seccion.ID.ToString())
                                      );
                            }
                        }
                        else
                        {
                            // Numbered seating adds one ticket per entry. The fila argument is
                            // shared by every entry, and the seat number comes from numeros.
                            boletosactualizados.Add(
                                            CrearBoleto(
                                            b,
                                           _tipo,
                                           zonaName, sectioncName,
                                          fila,
                                          puntId,
                                           puestoId,
                                            funcionId,
                                           _tipo.Seccion.ID.ToString())
                                       );
                        }
                    }

                    // All tickets built in the loop are reserved in one call, and null means the
                    // reservation failed. On success, the session list is read again before the
                    // new tickets are appended, because _boletos is still empty in this branch.
                    Boleto[] boletosAgregados = demonizador.CrearReservacion(boletosactualizados.ToArray(), canal, funcionId);
                    if (boletosAgregados != null)
                    {
                        if (HttpContext.Current.Session["Tickets"] != null)
                        {
                            _boletos = ((HttpContext.Current.Session["Tickets"]) as Boleto[]).ToList();
                        }
                        _boletos.AddRange(boletosAgregados.ToList());
                        _boletos2.AddRange(boletosAgregados);
                    }
                    else
                    {
                        if (HttpContext.Current.Session["Culture"] != null && HttpContext.Current.Session["Culture"].ToString() == "en-US")
                            _error.error = "We could not make your reservation, please refresh the page again for update the map.";
                        else
                            _error.error = Resource.ErrorOtro;
                        _error.TypeError = "Otro";
                    }
                    // The session is overwritten only after a successful reservation, so a failed
                    // attempt leaves the earlier tickets in place.
                    if (boletosAgregados != null)
                        HttpContext.Current.Session["Tickets"] = _boletos.ToArray();
                }


            }
            catch (Exception)
            {
                // Any exception in either path gives the message that the seat may have been taken
                // by someone else, with TypeError "Otro".
                if (HttpContext.Current.Session["Culture"] != null && HttpContext.Current.Session["Culture"].ToString() == "en-US")
                    _error.error = "We could not make your reservation , may have been selected for another person. Please select (s) other seat (s) or refresh the page again to update the map";
                else
                    _error.error = Resource.ErrorRealizarReservacion;

                _error.TypeError = "Otro";
            }

            // When tickets were created or updated, boletosid lists their TicketIDs joined by ';',
            // for example "11;12". Otherwise a delete request reports the ticket it targeted in
            // deleteticketid, whether or not the cancellation succeeded.
            if (_boletos2.Count > 0)
            {
                _error.boletosid = String.Empty;
                int count = 0;
                foreach (Boleto item2 in _boletos2)
                {
                    _error.boletosid += item2.TicketID;
                    count++;
                    if (count != _boletos2.Count)
                    {
                        _error.boletosid += ";";
                    }
                }
            }
            else
            {
                if (Boolean.Parse(eliminar) && _boletoback != null)
                {
                    _error.deleteticketid = _boletoback.TicketID;
                }
            }
            // The same hand-built serialization as in the early return for a stage mismatch. Keys
            // appear in the order they were first set on _error.
            string s = "{";
            IDictionary<string, object> prop = _error; foreach (KeyValuePair<string, object> pair in prop) s += string.Format("\"{0}\":\"{1}\",", pair.Key, pair.Value); s = s.TrimEnd(',') + "}"; string returnCall = s;

            return returnCall;
        }

        /// <summary>
        /// Builds an unreserved ticket from a ticket type. The web commission is a percentage of
        /// Precio when EsPorcentual is set, otherwise a fixed amount, and 0 when there is none. For
        /// example, Precio 200 with Valor 10 percent gives 20, and a fixed Valor of 15 gives 15.
        /// </summary>
        private static Boleto CrearBoleto(Evento evento, TipoEntrada tipoEntrada, string zonaNombre, string seccionNombre, string fila, string numero, string puestoId, int functionid, string sectionId)
        {
            Boleto boleto = new Boleto();
            boleto.StatusID = 8;
            boleto.TipoentradaID = tipoEntrada.ID;
            decimal tipoP = tipoEntrada.Precio;
            decimal comisionV;
            comisionV = 0M;
            if (tipoEntrada.ComisionWeb != null)
            {
                if (tipoEntrada.ComisionWeb.EsPorcentual)
                {
                    comisionV = tipoEntrada.Precio * (tipoEntrada.ComisionWeb.Valor / new decimal(100));
                }
                else
                {
                    comisionV = tipoEntrada.ComisionWeb.Valor;
                }
            }
            boleto.Comision = comisionV;
            boleto.PuestoFila = fila;
            boleto.PuestoNumero = numero;
            // The free-seating path always passes puestoId "0", which gives its tickets a
            // PrecioBase of -1. A numbered seat carries the type's Precio.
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
            // SeccionID is parsed only from a non-blank sectionId. A value that is not a number
            // throws to the caller.
            if (!String.IsNullOrEmpty(sectionId.Trim()))
            {
                boleto.DatosAuxiliares.SeccionID = Int32.Parse(sectionId);
            }
            boleto.DatosAuxiliares.FuncionID = functionid;
            boleto.DatosAuxiliares.TipoEntradaNombre = tipoEntrada.Nombre;
            boleto.TipoentradaID = tipoEntrada.ID;
            return boleto;
        }

        /// <summary>
        /// Returns the tickets reserved in the session, or null when there are none. It also
        /// returns null when the session value is not a Boleto array and the cast throws.
        /// </summary>
        [WebMethod]
        public static Boleto[] FinishProcess(string hdblt)
        {
            List<Boleto> Tickets = new List<Boleto>();
            try
            {
                Boleto[] _boletos = (Boleto[])HttpContext.Current.Session["Tickets"];
                return _boletos;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
