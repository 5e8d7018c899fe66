/*
 * Reserves, changes and releases tickets held in the "Tickets" session key, the state that every
 * method here shares. Each page load cancels the tickets still held, one call per function ID,
 * then clears the key. ReservarPuesto either changes or cancels one ticket the session already
 * holds for the requested function, or builds new tickets for each requested zone and reserves
 * them in a single DemonioHandler call. It then writes the resulting list back to the session and
 * answers with a flat JSON object. FinishProcess returns whatever array the session then holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Activation;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using ZALLADOR.Servicios.Montaje;
using Newtonsoft.Json;
using Evento = ZALLADOR.Objetos.Evento;
using Canal = ZALLADOR.Objetos.Canal;
using TipoEntrada = ZALLADOR.Objetos.TipoEntrada;

namespace ZALLADOR.Pages
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class Selvotor : System.Web.UI.Page
    {

        /// <summary>
        /// Built once from app settings and shared by every request; only Page_Load uses it,
        /// because ReservarPuesto builds its own local Canal.
        /// </summary>
        private static Canal canal = new Canal() { Usuario = System.Configuration.ConfigurationManager.AppSettings["canalUsuarioSelvotor"], Password = System.Configuration.ConfigurationManager.AppSettings["canalPasswordSelvotor"] };
        

        protected void Page_Load(object sender, EventArgs e)
        {
            // Any failure during the load-time cleanup is swallowed, so the page still renders.
            try
            {
                //transaction timeout
                if (HttpContext.Current.Session["Tickets"] != null)
                {
                    Boleto[] ticketsReservation = HttpContext.Current.Session["Tickets"] as Boleto[];

                    if (ticketsReservation.Count() > 0)
                    {
                        try
                        {
                            DemonioHandler DB = DemonioHandler.GetInstance();
                            // CancelarReservacion takes a single function ID per call, so tickets
                            // are grouped first; tickets for functions 5, 5 and 7 give two calls.
                            foreach (var grupo in ticketsReservation.GroupBy(b => b.DatosAuxiliares.FuncionID))
                                DB.CancelarReservacion(grupo.ToArray(), Selvotor.canal, grupo.Key);

                            // The key is cleared on success and, in the catch below, on failure
                            // too, so the same tickets are not cancelled again on the next load.
                            HttpContext.Current.Session["Tickets"] = null;
                        }
                        catch (Exception ex)
                        {
                            HttpContext.Current.Session["Tickets"] = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// zonaNombres, seccionNombres, numeros and sectionIds are ';'-separated lists read by the
        /// same index, so the last three need at least as many entries as zonaNombres.
        /// libreAsignacion and eliminar must be "true" or "false" text for bool.Parse. A true
        /// istaquilla sends a null Canal.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string ReservarPuesto(int tipoEntradaId, string zonaNombres, string seccionNombres, string fila, string numeros, string puestoId,
                                             int funcionId, string libreAsignacion, string eliminar, int previous, string sectionIds,string zoneIds, bool istaquilla, int? etapaId)
        {
            //valores necesarios para response
            dynamic response = new System.Dynamic.ExpandoObject();
            DateTime horaServidor = Comun.ObtenerFechayHora();
            List<Boleto> boletos = new List<Boleto>();
            List<Boleto> boletosResultado = new List<Boleto>();
            // Declared outside the try so that the delete response at the end can still report
            // this ticket's ID.
            Boleto existeBoleto = null;

            // An IndexOutOfRangeException from lists of unequal length is caught below and
            // reported with the generic reservation error.
            string[] _zonearray = zonaNombres.Split(';');
            string[] _sectionarray = seccionNombres.Split(';');
            string[] _numeros = numeros.Split(';');
            string[] sectionloader = sectionIds.Split(';');
          
            string zonokey = "";
            string seccionkey = "";
            string puestoIdkey = "";
            string numero = "";
            Canal canal;
            if(istaquilla)
            {
                canal = null;
            }
            else
            canal = new Canal() { Usuario = System.Configuration.ConfigurationManager.AppSettings["canalUsuarioSelvotor"], Password = System.Configuration.ConfigurationManager.AppSettings["canalPasswordSelvotor"] };
            DemonioHandler DB = DemonioHandler.GetInstance();
            // Set first, so "error" is always the first key of the JSON; an empty value means
            // success.
            response.error = "";
           
            try
            {
                // The change/cancel path runs only when the session already holds a ticket for
                // this funcionId. For example, a session holding only function 12 tickets sends a
                // call for function 15 to the create path below.
                if (HttpContext.Current.Session["Tickets"] != null && tipoEntradaId > -1 && ((Boleto[])HttpContext.Current.Session["Tickets"]).ToList()
                                                                            .Where(x => x.DatosAuxiliares.FuncionID == funcionId)
                                                                            .FirstOrDefault() != null)
                {
                    if (tipoEntradaId > -1)
                    {
                        boletos = ((Boleto[])HttpContext.Current.Session["Tickets"]).ToList();
                        // Free-seating tickets have no PuestoID, so the ticket is found by the
                        // first zone and section names and by its ticket type. A delete matches
                        // the current tipoEntradaId; a type change matches the old type passed in
                        // previous.
                        if (bool.Parse(libreAsignacion))
                        {
                            if (bool.Parse(eliminar))
                            {
                                existeBoleto = boletos.Where(x => x.DatosAuxiliares.FuncionID == funcionId && !x.PuestoID.HasValue &&
                                                       x.DatosAuxiliares.ZonaNombre == _zonearray[0] &&
                                                       x.DatosAuxiliares.SeccionNombre == _sectionarray[0] &&
                                                       x.TipoentradaID == tipoEntradaId).FirstOrDefault();
                            }
                            else
                            {
                                existeBoleto = boletos.Where(x => x.DatosAuxiliares.FuncionID == funcionId && !x.PuestoID.HasValue &&
                                                        x.DatosAuxiliares.ZonaNombre == _zonearray[0] &&
                                                        x.DatosAuxiliares.SeccionNombre == _sectionarray[0] &&
                                                        x.TipoentradaID == previous).FirstOrDefault();
                            }


                        }
                        else
                        {
                            // Assigned seats are matched on the row and on the whole numeros
                            // string, not on its split entries. First throws when nothing matches,
                            // and the catch turns that into the reservation error.
                            existeBoleto = boletos.Where(x => x.PuestoFila == fila
                                                          && x.PuestoNumero == numeros && x.DatosAuxiliares.FuncionID == funcionId
                                                         
                                                             ).First();
                        }

                        // The ticket leaves the list only when CancelarReservacion returns true;
                        // on false the list stays as it was and an error is set.
                        if (bool.Parse(eliminar))
                        {
                            //quitar lazo entre boleto y asiento
                            if (DB.CancelarReservacion(new Boleto[] { existeBoleto }, canal, funcionId))
                                boletos.Remove(existeBoleto);
                            else
                            {
                                if (HttpContext.Current.Session["Culture"] != null && HttpContext.Current.Session["Culture"].ToString() == "en-US")
                                    response.error = "We could not make your reservation, please refresh the page again for update the map.";
                                else
                                    response.error = TM.Resources.Resource.ErrorOtro;
                                response.TypeError = "Otro";
                            }
                        }
                        else
                        {
                            // Only the first returned ticket is used. It replaces the old one in
                            // the session list and goes into boletosResultado, so its ID is sent
                            // back.
                            Boleto bol = DB.ActualizarReservacion(new Boleto[] { existeBoleto }, canal, tipoEntradaId).First();
                            if (bol != null)
                            {
                                boletos.Remove(existeBoleto);
                                boletos.Add(bol);
                                boletosResultado.Add(bol);
                            }
                        }

                    }


                    // Written back on both success and failure; after a failed cancel the list is
                    // unchanged.
                    HttpContext.Current.Session["Tickets"] = boletos.ToArray();
                }
                else
                {
                    //busqueda del evento de la funcion
                    DatabaseDataContext db = new DatabaseDataContext();


                    // SingleOrDefault gives null for an unknown function; CrearBoleto then throws
                    // when it reads evento.ID, and the catch reports it.
                    Evento evento = db.Funcions.Where(c => c.ID == funcionId)
                        .Select(c => new Evento { ID = c.EventoID, Nombre = c.Evento.Nombre }).SingleOrDefault();

                    int num = _zonearray.Length;
                    List<Boleto> mismosBoletosByZona = new List<Boleto>();
                    for (int i = 0; i < num; i++)
                    {
                        zonokey = _zonearray[i];
                        seccionkey = _sectionarray[i];

                        // For free seating with a blank section name, the zone name is used as the
                        // section key.
                        if (string.IsNullOrEmpty(seccionkey.Trim()) && bool.Parse(libreAsignacion))
                        {

                            seccionkey = zonokey;
                        }

                        puestoIdkey = sectionloader[i];
                        numero = _numeros[i];


                        SgbEntrada procesoEntrada = new SgbEntrada();
                        TipoEntrada[] tipoEntradas;
                        // Web sales look up types with a fixed "0" argument. Box-office sales also
                        // check that the sale stage still matches the stage the client saw.
                        if (!istaquilla)
                        {
                            tipoEntradas = procesoEntrada.ObtenerporZonaSeccionyFuncionWeb(zonokey, seccionkey, funcionId + "", "0");
                        }
                        else
                        {
                            tipoEntradas = procesoEntrada.ObtenerporZonaSeccionyFuncionTaquilla(zonokey, seccionkey, funcionId + "");
                            if (tipoEntradas != null && tipoEntradas.Count() > 0)
                            {
                                // A null etapaId differs from any non-null EtapaID here. On a
                                // mismatch, every session ticket is cancelled under this funcionId
                                // and the key is cleared. The method then returns at once with
                                // TypeError "Etapa" and reserves nothing.
                                if (tipoEntradas[0].EtapaID != etapaId)
                                {
                                    boletos = HttpContext.Current.Session["Tickets"] != null ? ((Boleto[])HttpContext.Current.Session["Tickets"]).ToList() : new List<Boleto>();
                                    if (boletos.Count() > 0)
                                    {
                                        try
                                        {
                                            DB.CancelarReservacion(boletos.ToArray(), canal, funcionId);
                                            HttpContext.Current.Session["Tickets"] = null;
                                        }
                                        catch (Exception ex)
                                        {
                                            HttpContext.Current.Session["Tickets"] = null;
                                        }
                                    }

                                    if (HttpContext.Current.Session["Culture"] != null && HttpContext.Current.Session["Culture"].ToString() == "en-US")
                                        response.error = "We could not make your reservation, please refresh the page again for update the map.";
                                    else
                                        response.error = "No se pudo realizar la reservacion de su(s) entrada(s), por favor refresca la página para actualizar el mapa.";
                                    response.TypeError = "Etapa";
                                    // Same flat serialization as at the end of the method.
                                    string json = "{";
                                    foreach (KeyValuePair<string, object> attribute in (IDictionary<string, object>)response)
                                        json += String.Format("\"{0}\":\"{1}\",", attribute.Key, attribute.Value);

                                    json = json.TrimEnd(',') + "}";

                                    return json;

                                }
                            }
                        }

                        // The cheapest type by PrecioTotal is used. An empty or null lookup result
                        // makes the following member access throw, which lands in the catch.
                        TipoEntrada tipoEntra = tipoEntradas.OrderBy(e=>e.PrecioTotal).FirstOrDefault();

                        if (bool.Parse(libreAsignacion))
                        {
                            // In free seating, _numeros[i] is a ticket count: "3" makes three
                            // tickets with blank row and number and puestoId "0", so CrearBoleto
                            // gives each a PrecioBase of -1.
                            for (int j = 0; j < int.Parse(_numeros[i]); j++)
                            {
                                mismosBoletosByZona.Add(CrearBoleto(evento, tipoEntra, zonokey, seccionkey, string.Empty, string.Empty, "0", funcionId,tipoEntra.Seccion.ID+""));
                            }

                        }
                        else
                        {
                            // Assigned seats take their number from _numeros[i], but the row and
                            // puestoId come from the single fila and puestoId arguments for every
                            // zone.
                            Boleto b = CrearBoleto(evento, tipoEntra, zonokey, seccionkey, fila, _numeros[i], puestoId, funcionId,tipoEntra.Seccion.ID+"");
                            mismosBoletosByZona.Add(b);
                        }
                    }

                    Boleto[] boletosReservados;

                    // Tickets from all zones go out in one call; a null result is treated as
                    // failure of the whole request.
                    boletosReservados = DB.CrearReservacion(mismosBoletosByZona.ToArray(), canal, funcionId);


                    if (boletosReservados != null)
                    {
                        if (HttpContext.Current.Session["Tickets"] != null)
                        {
                            // New tickets are added to the ones the session already holds, which
                            // may belong to other functions.
                            boletos = (HttpContext.Current.Session["Tickets"] as Boleto[]).ToList();
                        }
                        boletos.AddRange(boletosReservados.ToList());
                        boletosResultado.AddRange(boletosReservados);
                    }
                    else
                    {
                        if (HttpContext.Current.Session["Culture"] != null && HttpContext.Current.Session["Culture"].ToString() == "en-US")
                            response.error = "We could not make your reservation, please refresh the page again for update the map.";
                        else
                            response.error = TM.Resources.Resource.ErrorOtro; 
                        response.TypeError = "Otro";
                    }
                    // The session is only replaced after a successful reservation, so a failure
                    // leaves the earlier tickets in place.
                    if (boletosReservados != null)
                        HttpContext.Current.Session["Tickets"] = boletos.ToArray();
                }
            }
            catch (Exception e)
            {
                // Any exception from either path ends here with the same message, whatever step
                // threw.
                if (HttpContext.Current.Session["Culture"] != null && HttpContext.Current.Session["Culture"].ToString() == "en-US")
                    response.error = "We could not make your reservation , may have been selected for another person. Please select (s) other seat (s) or refresh the page again to update the map";
                else
                    response.error = TM.Resources.Resource.ErrorRealizarReservacion;
                response.TypeError = "Otro";
            }
            // Ticket IDs are joined with ';', and the counter keeps a separator off the end: IDs
            // 41 and 42 give "41;42".
            if (boletosResultado.Count > 0)
            {
                response.boletosid = string.Empty;

                int j = 0;
                foreach (Boleto boleto in boletosResultado)
                {
                    response.boletosid += boleto.TicketID;
                    j++;
                    if (j != boletosResultado.Count)
                        response.boletosid += ";";
                }
            }
            else if (bool.Parse(eliminar) && existeBoleto != null)
            {
                response.deleteticketid = existeBoleto.TicketID;
            }

          


            // Each entry is written as "key":"value" using the value's ToString text, so every
            // value reaches the client as a string; for example {"error":"","boletosid":"41;42"}.
            string j2 = "{";
            foreach (KeyValuePair<string, object> attribute in (IDictionary<string, object>)response)
                j2 += String.Format("\"{0}\":\"{1}\",", attribute.Key, attribute.Value);

            j2 = j2.TrimEnd(',') + "}";

            return j2;
        }

        /// <summary>
        /// Builds an unsaved ticket. Its type, commission and base price come from the chosen
        /// TipoEntrada; its event, zone, section and function come from the arguments.
        /// </summary>
        private static Boleto CrearBoleto(Evento evento, TipoEntrada tipoEntrada, string zonaNombre, string seccionNombre, string fila, string numero, string puestoId, int functionid,string sectionId)
        {
            Boleto boleto = new Boleto();
            boleto.StatusID = 8;//Asiento no disponible status
            boleto.TipoentradaID = tipoEntrada.ID;
            decimal precioEntrada = tipoEntrada.Precio;
            decimal comisionWeb = 0;
            // A percentage commission is charged on Precio: a Precio of 200 with Valor 10 gives
            // 200 * (10 / 100) = 20, exactly, since the arithmetic is decimal. A fixed commission
            // is Valor itself, and a missing one is 0.
            if (tipoEntrada.ComisionWeb != null)
            {
                if (tipoEntrada.ComisionWeb.EsPorcentual)
                {
                    comisionWeb = (tipoEntrada.Precio * (tipoEntrada.ComisionWeb.Valor / 100));
                }
                else
                {
                    comisionWeb = tipoEntrada.ComisionWeb.Valor;
                }
            }
            else
            {
                comisionWeb = 0;
            }
            boleto.Comision = comisionWeb;
            boleto.PuestoFila = fila;
            boleto.PuestoNumero = numero;
            // "0" is the puestoId used for free seating, and it gives a PrecioBase of -1 instead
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
            // SeccionID is only set for a non-blank sectionId; text that is not a number makes
            // int.Parse throw.
            if(!string.IsNullOrEmpty(sectionId.Trim()))
            {

            boleto.DatosAuxiliares.SeccionID = int.Parse(sectionId);
            }
            boleto.DatosAuxiliares.FuncionID = functionid;
            boleto.DatosAuxiliares.TipoEntradaNombre = tipoEntrada.Nombre;
            boleto.TipoentradaID = tipoEntrada.ID;
            return boleto;
        }

        /// <summary>
        /// Ignores hdblt and returns the session's ticket array, or null when the key is empty or
        /// holds something that cannot be cast to Boleto[].
        /// </summary>
        [System.Web.Services.WebMethod]
        public static Boleto[] FinishProcess(string hdblt)
        {
            List<Boleto> b = new List<Boleto>();

            try
            {
                Boleto[] ticketsreservation = (Boleto[])HttpContext.Current.Session["Tickets"];
                return ticketsreservation;

            }
            catch (Exception e)
            {
                return null;
            }



        }
    }
}
