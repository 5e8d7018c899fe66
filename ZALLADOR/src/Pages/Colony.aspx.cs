/*
 * Reserves seats for an event function and keeps the held tickets in the session entry "Tickets"
 * as a Boleto array. Page_Load cancels any tickets still held there and clears the entry.
 * ReservarPuesto works in one of two modes. If the session already holds a ticket for the
 * requested function, it cancels that ticket or changes its ticket type. Otherwise it builds new
 * tickets with CrearBoleto and reserves them through DemonioHandler. It returns a hand-built JSON
 * string, and FinishProcess hands back whatever the session holds.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using ZALLADOR.Servicios.Montaje;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.ServiceModel.Activation;
using System.Web;
using TM.Resources;
using System.Web.Services;

using System.Dynamic;
using Canal = ZALLADOR.Objetos.Canal;
using TipoEntrada = ZALLADOR.Objetos.TipoEntrada;

namespace ZALLADOR.Pages
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public partial class Colony : System.Web.UI.Page
    {
        /// <summary>
        /// Built once per app domain from the app settings keys for user and password. Only
        /// Page_Load uses this field, because ReservarPuesto declares its own local canal that
        /// hides it.
        /// </summary>
        private static Canal canal = new Canal() { Usuario = System.Configuration.ConfigurationManager.AppSettings["canalUsuarioColony"], Password = System.Configuration.ConfigurationManager.AppSettings["canalPasswordColony"] };

        protected void Page_Load(object sender, EventArgs e)
        {
            // The outer empty catch swallows anything thrown here, such as a session value that is
            // not a Boleto array, whose as-cast yields null so Count() throws.
            try
            {
                //Cancelando reservacion a no de no retorno de no ser asi.
                if (HttpContext.Current.Session["Tickets"] != null)
                {
                    Boleto[] t = HttpContext.Current.Session["Tickets"] as Boleto[];
                    if (t.Count() > 0)
                    {
                        try
                        {
                            DemonioHandler dhandler = DemonioHandler.GetInstance();
                            // CancelarReservacion takes a single function id per call, so held
                            // tickets are grouped by FuncionID and each group is cancelled
                            // separately; two tickets for function 5 and one for function 7 make
                            // two calls.
                            foreach (var grupo in t.GroupBy(b => b.DatosAuxiliares.FuncionID))
                                dhandler.CancelarReservacion(grupo.ToArray(), canal, grupo.Key);
                            HttpContext.Current.Session["Tickets"] = null;
                        }
                        catch (Exception)
                        {
                            // The session is cleared even when cancellation throws, so the same
                            // tickets are not tried again on the next load.
                            HttpContext.Current.Session["Tickets"] = null;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #region WebMethods

        [WebMethod]
        public static string ReservarPuesto(int tipoEntradaId, string zonaNombres, string seccionNombres, string fila, string numeros,
            string puestoId, int funcionId, string libreAsignacion, string eliminar, int previous, string sectionIds, string zoneIds, bool istaquilla, int? etapaId)
        {
            // Every member added here becomes a key of the returned JSON, in insertion order.
            dynamic jsonObject=new ExpandoObject();//creando objeto dinamico
            int funcionID = funcionId;
            int tipoentradaId = tipoEntradaId;
            int previousid = previous;
            string _fila = fila;
            string _numeros = numeros;
            DateTime datetimeArgentina = Comun.ObtenerFechayHora();
            TipoEntrada tipoEntrada; //tipo de entrada
            List<Boleto> boletos = new List<Boleto>(); //boletoscliente
            List<Boleto> newBoletos = new List<Boleto>(); //Boletosnuevos
            Boleto unboleto = null; //referencia de boleto existente
            // The four ';'-separated lists are read in parallel by index, so "A;B" with "S1;S2"
            // pairs zone A with section S1. A shorter list throws inside the loop and ends in the
            // outer catch.
            string[] _zonearray = zonaNombres.Split(new char[] { ';' });
            string[] _sectionarray = seccionNombres.Split(new char[] { ';' });
            string[] _numeros_array = _numeros.Split(new char[] { ';' });
            string[] _sectionids_array = sectionIds.Split(new char[] { ';' });
            string zona = "";
            string seccion = "";
            string sid = "";
            string numeros2 = "";
            Canal canal;
            // Box-office calls pass a null canal to DemonioHandler, while web calls use the
            // configured channel credentials.
            if (istaquilla)
            {
                canal = null;
            }
            else
            {
                canal = new Canal() { Usuario = System.Configuration.ConfigurationManager.AppSettings["canalUsuarioColony"], Password = System.Configuration.ConfigurationManager.AppSettings["canalPasswordColony"] };
            }
            DemonioHandler dhandler = DemonioHandler.GetInstance();

            // Starting with an empty error makes "error" always the first key, even on success.
            jsonObject.error = "";

            try
            {
                // This branch edits an existing hold and needs three things: a session array, a
                // ticket type other than -1, and at least one held ticket for this function. Any
                // other request falls to the creation branch.
                if (HttpContext.Current.Session["Tickets"] != null && tipoentradaId > -1 && (HttpContext.Current.Session["Tickets"] as Boleto[]).ToList().Where(x => x.DatosAuxiliares.FuncionID == funcionID).FirstOrDefault() != null)
                {
                    if (tipoentradaId > -1)
                    {
                        //Obteniendo todos los boletos
                        boletos = (HttpContext.Current.Session["Tickets"] as Boleto[]).ToList();
                        //si es de libre asignacion
                        if (bool.Parse(libreAsignacion))
                        {
                            //si esta eliminando es por que la cantidad seleccionada es menor
                            if (bool.Parse(eliminar))
                            {
                                // When removing a free-seating ticket, the seatless ticket
                                // matching zone, section and the new ticket type is picked.
                                unboleto = boletos.Where(x => x.DatosAuxiliares.FuncionID == funcionID && x.PuestoID == null && x.DatosAuxiliares.ZonaNombre == _zonearray[0] && x.DatosAuxiliares.SeccionNombre == _sectionarray[0] && x.TipoentradaID == tipoentradaId).FirstOrDefault();
                            }
                            else //si no, agrega mas
                            {
                                // When adding, the seatless ticket still carrying the previous
                                // type is picked so that ActualizarReservacion can move it to
                                // tipoentradaId.
                                unboleto = boletos.Where(x => x.DatosAuxiliares.FuncionID == funcionID && x.PuestoID == null && x.DatosAuxiliares.ZonaNombre == _zonearray[0] && x.DatosAuxiliares.SeccionNombre == _sectionarray[0] && x.TipoentradaID == previousid).FirstOrDefault();
                            }
                        }
                        else //Mapa
                        {
                            // First() throws when no held ticket has this row and number, and the
                            // catch then reports the seat as unavailable.
                            unboleto = boletos.Where(x => x.PuestoFila == _fila && x.PuestoNumero == _numeros && x.DatosAuxiliares.FuncionID == funcionID).First();
                        }

                        if (bool.Parse(eliminar) == true)
                        {
                            // The ticket leaves the local list only when cancellation succeeds; a
                            // failure keeps it and sets a "Otro" error.
                            if (dhandler.CancelarReservacion(new Boleto[] { unboleto }, canal, funcionID))
                            {
                                boletos.Remove(unboleto);
                            }
                            else
                            {
                                if (HttpContext.Current.Session["Culture"] != null && HttpContext.Current.Session["Culture"].ToString() == "en-US")
                                {
                                    jsonObject.error= "We could not make your reservation, please refresh the page again for update the map.";
                                }
                                else
                                {
                                    jsonObject.error = Resource.ErrorOtro;
                                }
                                jsonObject.TypeError = "Otro";
                            }
                        }
                        else
                        {
                            // A non-null result replaces the old ticket in the list and is also
                            // added to newBoletos, so its new TicketID is returned in boletosid.
                            Boleto boletocupo= dhandler.ActualizarReservacion(new Boleto[] { unboleto }, canal, tipoentradaId).First();
                            if (boletocupo!=null)
                            {
                                boletos.Remove(unboleto);
                                boletos.Add(boletocupo);
                                newBoletos.Add(boletocupo); //this is a new ticket with a new ticket id
                            }
                        }
                    }
                    // The session is overwritten with the edited list even when the cancellation
                    // above failed.
                    HttpContext.Current.Session["Tickets"] = boletos.ToArray();
                }
                else
                {
                    //instancia a db
                    DatabaseDataContext dbdc = new DatabaseDataContext();
                    // Only the event ID and name are projected for the function; SingleOrDefault
                    // gives null when the function id does not exist.
                    var function=dbdc.Funcions.Where(c => c.ID == funcionID).Select(c=>new ZALLADOR.Objetos.Evento() { 
                        ID=c.EventoID,
                        Nombre=c.Evento.Nombre
                    }).SingleOrDefault();
                    int i = _zonearray.Length;
                    List<Boleto> boletosReserva = new List<Boleto>();

                    for (int index = 0; index < i; index++)
                    {
                        zona = _zonearray[index];
                        seccion = _sectionarray[index];
                        // For free seating, an empty section name falls back to the zone name, so
                        // the lookup and the ticket use the zone as section.
                        if (String.IsNullOrEmpty(seccion.Trim()) && bool.Parse(libreAsignacion))
                        {
                            //si la seccion es nula o vacia y la referencia es true entonces el zoneName es igual a sectionName
                            seccion = zona;
                        }
                        sid = _sectionids_array[index];
                        numeros2 = _numeros_array[index];
                        SgbEntrada sgbe = new SgbEntrada();
                        TipoEntrada[] entradas;
                        if (istaquilla)
                        {
                            entradas = sgbe.ObtenerporZonaSeccionyFuncionTaquilla(zona, seccion, funcionID.ToString());
                            // At the box office, an entry whose EtapaID differs from the caller's
                            // etapaId causes all session tickets to be cancelled. The session is
                            // cleared and an "Etapa" error is returned at once, without reserving
                            // anything.
                            if (entradas != null && entradas.Count() > 0 && entradas[0].EtapaID!= etapaId)
                            {                                
                                boletos = HttpContext.Current.Session["Tickets"] != null ? (HttpContext.Current.Session["Tickets"] as Boleto[]).ToList() : new List<Boleto>();
                                if (boletos.Count() > 0)
                                {
                                    try
                                    {
                                        dhandler.CancelarReservacion(boletos.ToArray(), canal, funcionID);
                                        HttpContext.Current.Session["Tickets"] = null;
                                    }
                                    catch (Exception)
                                    {
                                        HttpContext.Current.Session["Tickets"] = null;
                                    }

                                }
                                if (HttpContext.Current.Session["Culture"] != null && HttpContext.Current.Session["Culture"].ToString() == "en-US")
                                {
                                    jsonObject.error = "We could not make your reservation, please refresh the page again for update the map.";
                                }
                                else
                                {
                                    jsonObject.error = "No se pudo realizar la reservacion de su(s) entrada(s), por favor refresca la página para actualizar el mapa.";
                                }
                                jsonObject.TypeError = "Etapa";
                                // Serialises the expando the same way as the final response, for
                                // example {"error":"...","TypeError":"Etapa"}.
                                string data = "{";
                                foreach (KeyValuePair<string, object> d in jsonObject)
                                    data += String.Format("\"{0}\":\"{1}\",", d.Key, d.Value);
                                data = data.TrimEnd(new char[] { ',' }) + "}";
                                return data;
                            }
                        }
                        else
                        {
                            entradas = sgbe.ObtenerporZonaSeccionyFuncionWeb(zona, seccion, funcionID.ToString(),"0");
                        }


                        // The cheapest entry by PrecioTotal is used. An empty list leaves entrada
                        // null, so the next member access throws and the outer catch reports the
                        // failure.
                        TipoEntrada entrada = entradas.OrderBy( e => e.PrecioTotal).FirstOrDefault();

                        //Reservacion
                        //StatusId=8 - Disponible por Reserva
                        //si es de libre asignacion
                        if (bool.Parse(libreAsignacion))
                        {
                            //añadiendo boletos
                            for (int zz = 0; zz < int.Parse(numeros2); zz++)
                            {
                                // In free-seating mode numeros2 is a count, so "3" adds three
                                // seatless tickets. Passing puestoId "0" makes CrearBoleto set
                                // PrecioBase to -1.
                                boletosReserva.Add(CrearBoleto(function, entrada, zona, seccion, string.Empty, string.Empty, "0", funcionID, entrada.Seccion.ID.ToString()));
                            }
                        }
                        else
                        {
                            //else solo seria de mapa
                            boletosReserva.Add(CrearBoleto(function, entrada, zona, seccion, _fila, numeros2, puestoId, funcionID, entrada.Seccion.ID.ToString()));
                        }

                    }

                    // The tickets for every zone in the request are reserved in one call; a null
                    // result is treated as failure.
                    Boleto[] newboletos = dhandler.CrearReservacion(boletosReserva.ToArray(), canal, funcionID);
                    if (newboletos != null)
                    {
                        // The new tickets are appended to any already held, read afresh from the
                        // session. When the session is empty, boletos is still the empty list
                        // created at the top.
                        if (HttpContext.Current.Session["Tickets"] != null)
                        {
                            boletos = (HttpContext.Current.Session["Tickets"] as Boleto[]).ToList();
                        }

                        boletos.AddRange(newboletos.ToList());

                        newBoletos.AddRange(newboletos);
                    }
                    else
                    {
                        if (HttpContext.Current.Session["Culture"] != null && HttpContext.Current.Session["Culture"].ToString() == "en-US")
                        {
                            jsonObject.error = "We could not make your reservation, please refresh the page again for update the map.";
                        }
                        else
                        {
                            jsonObject.error = Resource.ErrorOtro;
                        }
                        jsonObject.TypeError = "Otro";
                    }
                    // On failure the session is left untouched, so earlier holds remain.
                    if (newboletos != null)
                        HttpContext.Current.Session["Tickets"] = boletos.ToArray();
                }
            }
            catch (Exception ex)
            {
                if (HttpContext.Current.Session["Culture"] != null && HttpContext.Current.Session["Culture"].ToString() == "en-US")
                {
                    jsonObject.error = "We could not make your reservation , may have been selected for another person. Please select (s) other seat (s) or refresh the page again to update the map";
                }
                else
                {
                    jsonObject.error = Resource.ErrorRealizarReservacion;
                }
                jsonObject.TypeError = "Otro";
            }

            if (newBoletos.Count > 0)
            {
                jsonObject.boletosid = string.Empty;

                int i = 0;
                // Joins the new TicketIDs with ';' and no trailing separator. IDs 11, 12 and 13
                // give "11;12;13", because the separator is skipped once i reaches the count.
                foreach (Boleto tbUnused in newBoletos)
                {
                    jsonObject.boletosid += tbUnused.TicketID;
                    i = i + 1;


                    if (i != newBoletos.Count)
                    {
                        jsonObject.boletosid += ";";
                    }
                }
            }
            else
            {
                //Hay que borar el assignment
                if (bool.Parse(eliminar) && unboleto != null)
                {
                    // Set whenever a removal found a ticket and nothing new was created, including
                    // when the cancellation failed and error is also set.
                    jsonObject.deleteticketid = unboleto.TicketID;
                }
            }
            // Each member is written as "key":"value" using its string form, and then the trailing
            // comma is trimmed, for example {"error":"","boletosid":"11;12"}.
            string s = "{";
            foreach (KeyValuePair<string, object> d in jsonObject)
                s += String.Format("\"{0}\":\"{1}\",", d.Key, d.Value);
            s = s.TrimEnd(new char[] { ',' }) + "}";
            return s;
        }

        /// <summary>
        /// Metodo que toma el control del proceso priorpago
        /// </summary>
        /// <param name="hdblt"></param>
        [WebMethod]
        public static Boleto[] FinishProcess(string hdblt) {
            // Returns the session array as stored. The as-cast yields null when the entry is
            // missing or holds another type, and the catch also returns null.
            List<Boleto> boletos = new List<Boleto>();
            try {
                Boleto[] bsselection = HttpContext.Current.Session["Tickets"] as Boleto[];
                return bsselection;
            } catch (Exception) {
                return null;
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Builds an unsaved ticket with the status for reservation, the web commission, seat data
        /// and the auxiliary event, zone and section data that later matching in ReservarPuesto
        /// relies on.
        /// </summary>
        private static Boleto CrearBoleto(ZALLADOR.Objetos.Evento evento, TipoEntrada tipoEntrada,string zonaNombre, string seccionNombre,
            string fila, string numero, string puestoId,int functionid, string sectionId)
        {
            Boleto boleto = new Boleto();
            boleto.StatusID = 8; // Disponible por reserva
            boleto.TipoentradaID = tipoEntrada.ID;
            decimal commission = tipoEntrada.Precio;
            decimal ticketPriceComission;
            ticketPriceComission=0;
            if (tipoEntrada.ComisionWeb != null)
            {
                if (tipoEntrada.ComisionWeb.EsPorcentual)
                {
                    // A percentage commission applies to Precio: a price of 200 with Valor 10
                    // gives 200 * (10 / 100) = 20. A fixed commission uses Valor as is, so 15
                    // gives 15, and no ComisionWeb leaves 0.
                    ticketPriceComission = tipoEntrada.Precio * (tipoEntrada.ComisionWeb.Valor / 100);
                }
                else
                {
                    ticketPriceComission = tipoEntrada.ComisionWeb.Valor;
                }
            }
            boleto.Comision = ticketPriceComission;
            boleto.PuestoFila = fila;
            boleto.PuestoNumero = numero;
            // puestoId "0" marks a seatless free-seating ticket, which gets PrecioBase -1 instead
            // of the ticket type's price.
            if (puestoId == "0")
            {
                //si es de libre asignacion
                boleto.PrecioBase = (decimal)-1;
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
            // A blank sectionId leaves SeccionID at its default value. A non-numeric one makes
            // int.Parse throw, which ReservarPuesto's catch turns into an error response.
            if (!String.IsNullOrEmpty(sectionId.Trim()))
            {
                boleto.DatosAuxiliares.SeccionID = int.Parse(sectionId);
            }
            boleto.DatosAuxiliares.FuncionID = functionid;
            boleto.DatosAuxiliares.TipoEntradaNombre = tipoEntrada.Nombre;
            boleto.TipoentradaID = tipoEntrada.ID;
            return boleto;
        }

        #endregion
    }
}
