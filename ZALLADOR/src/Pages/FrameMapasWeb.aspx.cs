/*
 * Prepares a seat-map frame and manages seat holds ("Tickets") kept in the ASP.NET session,
 * through page load and AJAX page methods. Page_Load first cancels any holds still in the session
 * through the DemonioHandler singleton. It then copies posted form values into hidden fields and
 * fills hdtiposEntrada with hand-built JSON from SetTipoEntrada. ReservarPuesto either changes or
 * cancels a held ticket for the function, or builds new tickets with CrearBoleto and asks
 * DemonioHandler to hold them. The session "Tickets" array and "Culture" value are shared by all
 * these methods, and FinishProcess returns that array.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using ZALLADOR.Servicios.Montaje;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ServiceModel.Activation;
using System.Data.SqlClient;
using System.Data;
using System.Configuration;
using System.Text;
using TM.Resources;
using System.Web.Services;
using System.Dynamic;
using Canal = ZALLADOR.Objetos.Canal;
using Evento = ZALLADOR.Objetos.Evento;
using TipoEntrada = ZALLADOR.Objetos.TipoEntrada;
using Zona = ZALLADOR.Objetos.Zona;

namespace ZALLADOR.Pages
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public partial class FrameMapasWeb : System.Web.UI.Page
    {
        /// <summary>
        /// Static, so it is built once from the canalUsuario/canalPassword app settings and shared
        /// by every request. Only Page_Load's cancellation uses it, because ReservarPuesto declares
        /// its own local canal.
        /// </summary>
        static Canal canal = new Canal() { Usuario = System.Configuration.ConfigurationManager.AppSettings["canalUsuario"], Password = System.Configuration.ConfigurationManager.AppSettings["canalPassword"] };
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Holds left from an earlier visit are released on every load, so reopening the
                // map starts with no held seats.
                if (HttpContext.Current.Session["Tickets"] != null)
                {
                    // If the session value is not a Boleto[], `as` yields null and Count throws
                    // into the outer catch, which skips all hidden-field setup.
                    var boletos = HttpContext.Current.Session["Tickets"] as Boleto[];
                    if (boletos.Count() > 0)
                    {
                        try
                        {
                            var demonioHanlder = DemonioHandler.GetInstance();
                            // CancelarReservacion takes a single function id, so tickets are
                            // grouped by DatosAuxiliares.FuncionID first; tickets for functions 5,
                            // 5 and 7 produce two calls.
                            foreach (var grupo in boletos.GroupBy(b => b.DatosAuxiliares.FuncionID))
                                demonioHanlder.CancelarReservacion(grupo.ToArray(), canal, grupo.Key);
                            HttpContext.Current.Session["Tickets"] = null;
                        }
                        catch (Exception ex)
                        {
                            // The session is cleared even when cancellation throws, so the next
                            // load does not try the same tickets again.
                            HttpContext.Current.Session["Tickets"] = null;
                        }
                    }
                }
                // The ConfiguracionISO value is what SetTipoEntrada receives as its currency
                // argument.
                string culture = Request.Form["ConfiguracionISO"];

                hdculture.Value = Request.Form["CulturePage"];
                // ReservarPuesto reads this session value and picks its English messages only when
                // it equals "en-US".
                HttpContext.Current.Session["Culture"] = hdculture.Value;
                hdcurrency.Value = Request.Form["CurrencySimbol"];
                hdfunctionid.Value = Request.Form["FunctionID"];
                hdmapid.Value = Request.Form["MapId"];
                hduserid.Value = Request.Form["UserID"];
                // Defaults apply only when map, function and user are all empty; if any one of
                // them is posted, the others keep their posted values.
                if (string.IsNullOrEmpty(hdmapid.Value) && string.IsNullOrEmpty(hdfunctionid.Value) && string.IsNullOrEmpty(hduserid.Value))
                {
                    hdmapid.Value = "868";
                    hdfunctionid.Value = "145";
                    hduserid.Value = "2";
                    hdcurrency.Value = "$";
                    culture = "USD";
                }
                // SetTipoEntrada switches to box-office mode for any non-empty EsTaquilla, while
                // the check below looks for exactly "1".
                SetTipoEntrada(hdfunctionid.Value, culture, Request.Form["EsTaquilla"]);
                DatabaseDataContext dc = new DatabaseDataContext();
                // int.Parse throws on a non-numeric FunctionID, and an unknown ID gives a null
                // funcion whose property access throws; both land in the outer catch.
                var funcion = dc.Funcions.Where(c => c.ID == int.Parse(hdfunctionid.Value)).SingleOrDefault();
                if (Request.Form["EsTaquilla"] != "1")
                    cantidadMaxima.Value = funcion.CantidadMaximaEntradas.ToString();
                else
                    cantidadMaxima.Value = funcion.CantidadMaximaEntradasTaquilla.ToString();
                // Falls back to 10 when the stored maximum turns into an empty string.
                if (string.IsNullOrEmpty(cantidadMaxima.Value))
                {
                    cantidadMaxima.Value = "10";
                }
                // Set last, so any exception above leaves hdtaquilla unset.
                hdtaquilla.Value = Request.Form["EsTaquilla"];
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Static page method: it cannot see the page's hidden fields, so its inputs are its
        /// parameters and the session. It returns a JSON-like string built from the members of the
        /// error object.
        /// </summary>
        [WebMethod]
        public static string ReservarPuesto(int tipoEntradaId, string zonaNombres, string seccionNombres, string fila, string numeros, string puestoId, int funcionId, string libreAsignacion, string eliminar, int previous, string sectionIds, string zoneIds,bool istaquilla, int? etapaId)
        {
            // Collects every response member (error, TypeError, boletosid, deleteticketid); they
            // are written out at the end in the order they were added.
            dynamic error = new ExpandoObject();
            Comun.ObtenerFechayHora(null);
            // zonaNombres, seccionNombres, numeros and sectionIds are parallel ';' lists, and
            // index i of each describes one entry: "A;B", "S1;S2", "2;3" asks for 2 tickets in
            // A/S1 and 3 in B/S2. The other lists must be at least as long as the zone list, or
            // indexing throws into the catch.
            var zonearray = zonaNombres.Split((';'));
            var sectionarray = seccionNombres.Split((';'));
            var numerosArray = numeros.Split(';');
            var sectionIdsArray = sectionIds.Split(';');
            string zonaNombre = "";
            string seccionNombre = "";
            string cSeccionId = "";
            string cantidadSeleccionada = "";
            DemonioHandler demonioHanlder = DemonioHandler.GetInstance();
            List<Boleto> TodosBoletos = new List<Boleto>();
            List<Boleto> BoletosRegresados = new List<Boleto>();
            Boleto boletoEliminar = null;
            // Box-office calls pass a null canal to DemonioHandler; web calls use the
            // FrameMapasWeb app-setting credentials.
            Canal canal;
            if(istaquilla)
                canal = null;
            else
                canal = new Canal() { Usuario = System.Configuration.ConfigurationManager.AppSettings["canalUsuarioFrameMapasWeb"], Password = System.Configuration.ConfigurationManager.AppSettings["canalPasswordFrameMapasWeb"] };
            // Starting with an empty string means every response carries an "error" member, empty
            // on success.
            error.error = "";
            try
            {
                // Taken only when the session holds tickets, tipoEntradaId is not negative and at
                // least one held ticket is for funcionId; anything else, including tipoEntradaId
                // -1, goes to the create path.
                if (HttpContext.Current.Session["Tickets"] != null && tipoEntradaId > -1 && (HttpContext.Current.Session["Tickets"] as Boleto[]).ToList().Where(x => x.DatosAuxiliares.FuncionID == funcionId).FirstOrDefault() != null)
                {
                    if (tipoEntradaId > -1)
                    {
                        TodosBoletos = (HttpContext.Current.Session["Tickets"] as Boleto[]).ToList();
                        // bool.Parse throws on text other than true/false. General admission is
                        // matched by function, zone, section and type with no PuestoID; numbered
                        // seats are matched by row and number.
                        if (bool.Parse(libreAsignacion))
                        {
                            // A delete matches the ticket on its current type, tipoEntradaId; a
                            // type change matches it on previous, the type it held before. Only
                            // the first match is taken, so one call touches one ticket.
                            if (bool.Parse(eliminar))
                            {
                                boletoEliminar = TodosBoletos.Where(x => x.DatosAuxiliares.FuncionID == funcionId && x.PuestoID == null && x.DatosAuxiliares.ZonaNombre == zonearray[0] && x.DatosAuxiliares.SeccionNombre == sectionarray[0] && x.TipoentradaID == tipoEntradaId).FirstOrDefault();
                            }
                            else
                            {
                                boletoEliminar = TodosBoletos.Where(x => x.DatosAuxiliares.FuncionID == funcionId && x.PuestoID == null && x.DatosAuxiliares.ZonaNombre == zonearray[0] && x.DatosAuxiliares.SeccionNombre == sectionarray[0] && x.TipoentradaID == previous).FirstOrDefault();
                            }
                        }
                        else
                        {
                            // Here numeros holds one seat number, not a list; First throws when no
                            // held seat matches, and the catch reports the reservation error.
                            boletoEliminar = TodosBoletos.Where(x => x.PuestoFila == fila && x.PuestoNumero == numeros && x.DatosAuxiliares.FuncionID == funcionId).First();
                        }
                        if (bool.Parse(eliminar))
                        {
                            // The ticket leaves the session list only if cancellation reports
                            // success; on false it stays held and a TypeError "Otro" is returned.
                            if (demonioHanlder.CancelarReservacion(new Boleto[] { boletoEliminar }, canal, funcionId))
                                TodosBoletos.Remove(boletoEliminar);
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
                            // First throws if the update returns an empty array. A non-null result
                            // replaces the old ticket in the list and its TicketID is returned
                            // through boletosid.
                            var boleto = demonioHanlder.ActualizarReservacion(new Boleto[] { boletoEliminar }, canal, tipoEntradaId).First();
                            if (boleto != null)
                            {
                                TodosBoletos.Remove(boletoEliminar);
                                TodosBoletos.Add(boleto);
                                BoletosRegresados.Add(boleto);
                            }
                            
                        }
                    }
                    // Rewritten on every pass through this branch, including after a failed
                    // cancel, when the list is unchanged.
                    HttpContext.Current.Session["Tickets"] = TodosBoletos.ToArray();
                }
                else
                {
                    DatabaseDataContext dc = new DatabaseDataContext();
                    // The event's ID and name go into each new ticket; for an unknown function
                    // this is null and CrearBoleto throws on evento.ID.
                    var evento = (from c in dc.Funcions
                                  where c.ID == funcionId
                                  select new Evento()
                                  {
                                      ID = c.EventoID,
                                      Nombre = c.Evento.Nombre
                                  }).SingleOrDefault();
                    int zonearrayLength = zonearray.Length;

                    List<Boleto> boletos = new List<Boleto>();
                    for (var i = 0; i < zonearrayLength; i++)
                    {
                        zonaNombre = zonearray[i];
                        seccionNombre = sectionarray[i];
                        // For general admission with a blank section, the zone name is used as the
                        // section name when looking up ticket types.
                        if (string.IsNullOrEmpty(seccionNombre.Trim()) && bool.Parse(libreAsignacion))
                        {
                            seccionNombre = zonaNombre;
                        }
                        cSeccionId = sectionIdsArray[i];
                        cantidadSeleccionada = numerosArray[i];
                        var sgbEntrada = new SgbEntrada();
                        TipoEntrada[] TiposEntrada;
                        // Web requests look up types with "0" as the last argument; box-office
                        // requests use the box-office lookup and then check the sale stage.
                        if (!istaquilla)
                            TiposEntrada = sgbEntrada.ObtenerporZonaSeccionyFuncionWeb(zonaNombre, seccionNombre, funcionId.ToString(), "0");
                        else
                        {
                            TiposEntrada = sgbEntrada.ObtenerporZonaSeccionyFuncionTaquilla(zonaNombre, seccionNombre, funcionId.ToString());
                            if (TiposEntrada != null && TiposEntrada.Count() > 0)
                            {
                                // If the first returned type is in a different stage from the
                                // etapaId the client sent, every held ticket in the session is
                                // cancelled, the session is cleared and an "Etapa" error is
                                // returned before anything is held.
                                if (TiposEntrada[0].EtapaID != etapaId)
                                {
                                    // This list holds tickets for any function, but the
                                    // cancellation below passes only funcionId.
                                    TodosBoletos = (HttpContext.Current.Session["Tickets"]) != null? (HttpContext.Current.Session["Tickets"] as Boleto[]).ToList():new List<Boleto>();
                                    if (TodosBoletos.Count() > 0)
                                    {
                                        try
                                        {
                                            demonioHanlder.CancelarReservacion(TodosBoletos.ToArray(), canal, funcionId);
                                            HttpContext.Current.Session["Tickets"] = null;
                                        }
                                        catch (Exception ex)
                                        {
                                            HttpContext.Current.Session["Tickets"] = null;
                                        }
                                    }
                                    if (HttpContext.Current.Session["Culture"] != null && HttpContext.Current.Session["Culture"].ToString() == "en-US")
                                    {
                                        error.error = "We could not make your reservation, please refresh the page again for update the map.";
                                    }
                                    else
                                    {
                                        error.error = "No se pudo realizar la reservacion de su(s) entrada(s), por favor refresca la página para actualizar el mapa.";
                                    }
                                    error.TypeError = "Etapa";
                                    // Same flattening as the final response, but only error and
                                    // TypeError exist at this point.
                                    var tr22 = "{";
                                    foreach (KeyValuePair<string, object> item in error)
                                        tr22 += string.Format("\"{0}\":\"{1}\",", item.Key, item.Value);

                                    // omit the trailing comma & add ending bracket
                                    tr22 = tr22.TrimEnd(',') + "}";
                                    return tr22;
                                }
                            }
                        }
                        // New tickets use the cheapest type by PrecioTotal; with no types,
                        // FirstOrDefault gives null and tipoEntrad.Seccion throws into the catch.
                        var tipoEntrad = TiposEntrada.OrderBy(e => e.PrecioTotal).FirstOrDefault();
                        if (bool.Parse(libreAsignacion))
                        {
                            // General admission: one ticket per requested unit, with empty row and
                            // number and puestoId "0", so "3" yields three tickets each with
                            // PrecioBase -1.
                            for (var j = 0; j < int.Parse(cantidadSeleccionada); j++)
                            {
                                boletos.Add(CrearBoleto(evento, tipoEntrad, zonaNombre, seccionNombre, string.Empty, string.Empty, "0", funcionId, tipoEntrad.Seccion.ID.ToString()));
                            }

                        }
                        else
                        {
                            // Numbered seat: cantidadSeleccionada here carries the seat number and
                            // puestoId the map's seat id.
                            Boleto boleto = CrearBoleto(evento, tipoEntrad, zonaNombre, seccionNombre, fila, cantidadSeleccionada, puestoId, funcionId, tipoEntrad.Seccion.ID.ToString());
                            boletos.Add(boleto);
                        }
                    }
                    // Tickets from every zone entry go in one CrearReservacion call; a null result
                    // counts as a failed hold.
                    Boleto[] boletosApartados = demonioHanlder.CrearReservacion(boletos.ToArray(), canal, funcionId);
                    if (boletosApartados != null)
                    {
                        // Tickets already held, for any function, are kept and the new ones are
                        // appended.
                        if (HttpContext.Current.Session["Tickets"] != null)
                        {
                            TodosBoletos = (HttpContext.Current.Session["Tickets"] as Boleto[]).ToList();
                        }
                        TodosBoletos.AddRange(boletosApartados.ToList());
                        BoletosRegresados.AddRange(boletosApartados);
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
                    // The session is written only on success, so a failed hold leaves earlier
                    // holds as they were.
                    if (boletosApartados != null)
                        HttpContext.Current.Session["Tickets"] = TodosBoletos.ToArray();
                }
            }
            catch (Exception ex)
            {
                // Any exception from either branch ends here, with a message suggesting the seat
                // may have been taken by someone else.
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

            // Returned TicketIDs are joined with ';' and no trailing separator; tickets 11 and 12
            // give "11;12".
            if (BoletosRegresados.Count > 0)
            {
                error.boletosid = string.Empty;
                var i = 0;
                foreach (var item in BoletosRegresados)
                {
                    error.boletosid += item.TicketID;
                    i = i + 1;
                    if (i != BoletosRegresados.Count)
                    {
                        error.boletosid += ";";
                    }
                }
            }
            else
            {
                // This bool.Parse runs outside the try, so a non-boolean eliminar makes the call
                // itself fail. boletoEliminar is set whenever a ticket was matched, even if its
                // cancellation returned false.
                if (bool.Parse(eliminar) && boletoEliminar != null)
                {
                    error.deleteticketid = boletoEliminar.TicketID;
                }
            }
            // Each member becomes "key":"value" using the value's string form, so every value is a
            // JSON string: {"error":"","boletosid":"11;12"}.
            var tr = "{";
            foreach (KeyValuePair<string, object> item in error)
                tr += string.Format("\"{0}\":\"{1}\",", item.Key, item.Value);

            // omit the trailing comma & add ending bracket
            tr = tr.TrimEnd(',') + "}";
            return tr;
        }
        /// <summary>
        /// Builds an unsaved ticket for CrearReservacion. The web commission is Precio × Valor /
        /// 100 when percentage-based (Precio 200, Valor 10 gives 20), Valor itself when fixed, and
        /// 0 when the type has no ComisionWeb.
        /// </summary>
        private static Boleto CrearBoleto(Evento evento, TipoEntrada tipoEntrada, string zonaNombre, string seccionNombre, string fila, string numero, string puestoId, int functionid, string sectionId)
        {
            var boleto = new Boleto();
            boleto.StatusID = 8;
            boleto.TipoentradaID = tipoEntrada.ID;
            decimal Comision = tipoEntrada.Precio;
            decimal comisionWeb = 0;
            if (tipoEntrada.ComisionWeb != null)
            {
                if (tipoEntrada.ComisionWeb.EsPorcentual)
                {
                    comisionWeb = tipoEntrada.Precio * (tipoEntrada.ComisionWeb.Valor / 100);
                }
                else
                {
                    comisionWeb = tipoEntrada.ComisionWeb.Valor;
                }
            }
            boleto.Comision = comisionWeb;
            boleto.PuestoFila = fila;
            boleto.PuestoNumero = numero;
            // puestoId "0" marks a general-admission ticket, which gets PrecioBase -1; seated
            // tickets take the type's Precio.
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
            // A blank sectionId leaves SeccionID at its default; a non-numeric one makes int.Parse
            // throw to the caller.
            if (!string.IsNullOrEmpty(sectionId.Trim()))
            {
                boleto.DatosAuxiliares.SeccionID = int.Parse(sectionId);
            }
            boleto.DatosAuxiliares.FuncionID = functionid;
            boleto.DatosAuxiliares.TipoEntradaNombre = tipoEntrada.Nombre;
            boleto.TipoentradaID = tipoEntrada.ID;
            return boleto;
        }
        /// <summary>
        /// Writes {"TiposEntrada":[...]} into hdtiposEntrada. Web mode (empty taquilla) loads zones
        /// with "0" and formats Precio as currency; box-office mode also emits EtapaId and uses
        /// PrecioTotal with a currency prefix.
        /// </summary>
        private void SetTipoEntrada(string functionid, string currency, string taquilla)
        {
            try
            {
                var disponibilidad = new SgbDisponibilidad();
                List<Zona> zonas = null;
                if (string.IsNullOrEmpty(taquilla))
                {
                    zonas = disponibilidad.ObtenerZonaSeccionTipoEntrada(functionid, "0").ToList();
                }
                else
                {
                    zonas = disponibilidad.ObtenerZonaSeccionTipoEntradaPorTaquilla(functionid).ToList();
                }

                List<ZALLADOR.Objetos.TipoEntrada> tiposEntrada = new List<ZALLADOR.Objetos.TipoEntrada>();
                var strEntradas = new StringBuilder();

                strEntradas.AppendLine("{");
                strEntradas.AppendLine("\"TiposEntrada\": [");
                foreach (var zona in zonas)
                {

                    foreach (var seccionTiposEntrada in zona.seccionTipoentrada)
                    {
                        // Types in each section are ordered by Precio, highest first. tiposEntrada
                        // deduplicates by ID across all zones and sections, so each type is listed
                        // once, under the first zone and section where it appears. Cantidad is
                        // that section's CantidadDisponible.
                        List<ZALLADOR.Objetos.TipoEntrada> TipoEntradaformated = seccionTiposEntrada.tipoEntrada.OrderByDescending(t => t.Precio).ToList();
                        if (string.IsNullOrEmpty(taquilla))
                        {
                            TipoEntradaformated.ForEach(x =>
                            {
                                // The list never holds two entries with one ID, so SingleOrDefault
                                // finds at most one.
                                var r = tiposEntrada.Where(c => c.ID == x.ID).SingleOrDefault();
                                if (r == null)
                                {
                                    tiposEntrada.Add(x);
                                    strEntradas.AppendLine("{");
                                    strEntradas.AppendLine(string.Format("\"Zona\": \"{0}\", ", zona.Nombre));
                                    strEntradas.AppendLine(string.Format("\"Seccion\": \"{0}\", ", seccionTiposEntrada.SeccionNombre));
                                    strEntradas.AppendLine(string.Format("\"Id\": {0}, ", x.ID));
                                    strEntradas.AppendLine(string.Format("\"Nombre\": \"{0}\", ", x.Nombre));
                                    // Rounded to two places, then formatted with "C2" under the
                                    // specific culture that Comun.TryGetCurrencyCulture returns
                                    // for the posted value; PrecioTE carries the plain rounded
                                    // number.
                                    strEntradas.AppendLine(string.Format("\"Precio\": \"{0}\", ",  (Math.Round(x.Precio, 2).ToString("C2", System.Globalization.CultureInfo.CreateSpecificCulture(Comun.TryGetCurrencyCulture(currency, ""))))));
                                    strEntradas.AppendLine(string.Format("\"PrecioTE\": \"{0}\", ", Math.Round(x.Precio, 2)));
                                    strEntradas.AppendLine(string.Format("\"Cantidad\": \"{0}\"", seccionTiposEntrada.CantidadDisponible));
                                    strEntradas.AppendLine("},");
                                }
                            });
                        }
                        else
                        {
                            TipoEntradaformated.ForEach(x =>
                            {
                                var r = tiposEntrada.Where(c => c.ID == x.ID).SingleOrDefault();
                                if (r == null)
                                {
                                    tiposEntrada.Add(x);
                                    strEntradas.AppendLine("{");
                                    strEntradas.AppendLine(string.Format("\"Zona\": \"{0}\", ", zona.Nombre));
                                    strEntradas.AppendLine(string.Format("\"Seccion\": \"{0}\", ", seccionTiposEntrada.SeccionNombre));
                                    strEntradas.AppendLine(string.Format("\"Id\": {0}, ", x.ID));
                                    strEntradas.AppendLine(string.Format("\"EtapaId\": {0}, ", x.EtapaID));
                                    strEntradas.AppendLine(string.Format("\"Nombre\": \"{0}\", ", x.Nombre));
                                    // Invariant two-decimal text prefixed by the currency value:
                                    // PrecioTotal 150.5 with "USD" gives "USD 150.50".
                                    strEntradas.AppendLine(string.Format("\"Precio\": \"{1} {0}\", ", (x.PrecioTotal).ToString("F2", System.Globalization.CultureInfo.InvariantCulture).Replace(",", "."), currency));
                                    strEntradas.AppendLine(string.Format("\"PrecioTE\": \"{0}\", ", x.PrecioTotal.ToString("F2", System.Globalization.CultureInfo.InvariantCulture).Replace(",", ".")));
                                    strEntradas.AppendLine(string.Format("\"Cantidad\": \"{0}\"", seccionTiposEntrada.CantidadDisponible));
                                    strEntradas.AppendLine("},");
                                }
                            });
                        }
                    }
                }
                // The last entry ends in "}," plus a newline, so Length - NewLine.Length - 1 is
                // the index of that comma. Removing it keeps the array valid JSON before "]" is
                // added.
                strEntradas.Remove(strEntradas.Length - Environment.NewLine.Length - 1, 1);
                strEntradas.AppendLine("]");
                strEntradas.AppendLine("}");
                // Any exception above leaves hdtiposEntrada unchanged.
                hdtiposEntrada.Value = strEntradas.ToString();
            }
            catch(Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns the session's held tickets as they are, null when there are none or the value is
        /// not a Boleto[]; the session is not cleared here.
        /// </summary>
        [WebMethod]
        public static Boleto[] FinishProcess(string hdblt)
        {
            var boletosdto = new List<Boleto>();
            try
            {
                Boleto[] boletosEnProceso = HttpContext.Current.Session["Tickets"] as Boleto[];
                return boletosEnProceso;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
    }
}
