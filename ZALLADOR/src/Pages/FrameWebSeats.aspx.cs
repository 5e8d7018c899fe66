/*
 * Backs a seat-selection frame for one function. Page_Load reads the posted form, sets the thread
 * culture, and loads the function's ticket limits. It fills hidden inputs, including a JSON list
 * of ticket types built by SetTipoEntrada, for the client script to read. The static web methods
 * are called afterwards. ReservarPuesto cancels any reservation held in session under "Tickets"
 * plus the caller's key, checks quantity and section availability, and reserves one ticket per
 * requested unit through DemonioHandler. FinishProcess reloads tickets by id, SumRow and SumRow2
 * recompute a running price total, and GetSections and GetFreeSeats answer lookups. Session keys
 * "Culture", "Total…" and "Tickets…" carry state between these calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.ServiceModel.Activation;
using System.Text;
using ZALLADOR.Objetos;
using ZALLADOR.Servicios.Montaje;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using System.Threading;
using System.Globalization;
using TM.Resources;
using System.Collections.Generic;
using System.Text;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using ZALLADOR.Servicios.Montaje;
using Evento = ZALLADOR.Objetos.Evento;
using TipoEntrada = ZALLADOR.Objetos.TipoEntrada;
using Canal = ZALLADOR.Objetos.Canal;
using Comision = ZALLADOR.Objetos.Comision;
using Seccion = ZALLADOR.Objetos.Seccion;
using Zona = ZALLADOR.Objetos.Zona;

namespace ZALLADOR.Pages
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class FrameWebSeats : System.Web.UI.Page
    {
        /// <summary>
        /// Hidden inputs written by Page_Load so the client script can read the function id,
        /// box-office flag, currency symbol, layout id, ticket-type JSON, maximum quantity,
        /// currency separators and skin.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdfunctionid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdtaquilla;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdcurrency;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hddistribucionid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdtiposEntrada;
        protected System.Web.UI.HtmlControls.HtmlInputHidden cantidadMaxima;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdseparatordecimal;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdseparator;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdskin;

        /// <summary>
        /// Replaced by SetTipoEntrada's result in Page_Load, which is null if that method failed.
        /// </summary>
        public List<Zona> Zonas = new List<Zona>();
        /// <summary>
        /// Comes from the posted CulturePage value and is copied into Session["Culture"], where
        /// SumRow reads it later.
        /// </summary>
        public string currentculture = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            hdcurrency.Value = Request.Form["CurrencySimbol"];
            hdfunctionid.Value = Request.Form["FunctionID"];
            currentculture = Request.Form["CulturePage"] as string;
            // With no posted FunctionID, a fixed currency symbol, function id and culture are used
            // together so the page can still render.
            if (string.IsNullOrEmpty(hdfunctionid.Value))
            {
                hdcurrency.Value = "$";
                hdfunctionid.Value = "5120";
                currentculture = "en-US";
            }
            // Clears the running total stored under "Total" plus the function id.
            Session["Total" + hdfunctionid.Value] = null;
            Session["Culture"] = currentculture;
            // new CultureInfo throws if the culture is null or unknown, e.g. when FunctionID is
            // posted but CulturePage is not.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(currentculture);
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
            // The culture's currency separators are sent to the client so it parses and formats
            // amounts the same way the server does.
            hdseparatordecimal.Value = Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;
            hdseparator.Value = Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyGroupSeparator;
            var db = new DatabaseDataContext();
            // SingleOrDefault gives null when no function has this id, and the next line then
            // throws because gm is dereferenced.
            var gm = db.Funcions.Where(c => c.ID == int.Parse(hdfunctionid.Value))
                .Select(c => new { c.DistribucionID, c.CantidadMaximaEntradas, c.CantidadMaximaEntradasTaquilla }).SingleOrDefault();
            hddistribucionid.Value = gm.DistribucionID.ToString();
            // Only the exact value "1" selects the box-office cap; anything else, including a
            // missing field, uses the web cap.
            if (Request.Form["EsTaquilla"] != "1")
                cantidadMaxima.Value = gm.CantidadMaximaEntradas.ToString();
            else
                cantidadMaxima.Value = gm.CantidadMaximaEntradasTaquilla.ToString();
            hdtaquilla.Value = Request.Form["EsTaquilla"];
            // Must run after the thread culture is set above, because SetTipoEntrada formats
            // prices with it. It treats any non-empty EsTaquilla as box office, which is looser
            // than the "1" check above.
            Zonas = SetTipoEntrada(hdfunctionid.Value, hdcurrency.Value, Request.Form["EsTaquilla"], currentculture);
            try
            {
                // Parsing and re-printing keeps only a valid integer; a non-numeric SkinID throws,
                // and the empty catch leaves hdskin unchanged.
                if (Request.Form["SkinID"] != null && Request.Form["SkinID"] != string.Empty)
                {
                    hdskin.Value = int.Parse(Request.Form["SkinID"]).ToString();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Web-channel credentials read once from AppSettings. GetFreeSeats uses this field, while
        /// ReservarPuesto builds its own local channel.
        /// </summary>
        private static Canal canal = new Canal { Usuario = System.Configuration.ConfigurationManager.AppSettings["canalUsuarioFrameWebSeats"], Password = System.Configuration.ConfigurationManager.AppSettings["canalPasswordFrameWebSeats"] };
        
        #region WebMethods
        /// <summary>
        /// Rows are passed as parallel ';'-separated lists: entry i of zonaNombres, seccionNombres,
        /// numeros, sectionIds and tipoEntradaId describes one row. Returns a JSON object with
        /// error, TypeError and, on success, hdsrID and boletosid. For example, numeros "2;3"
        /// requests 5 tickets, and with a cap of 4 the reply is the maximum-quantity error.
        /// </summary>
        [WebMethod]
        public static string ReservarPuesto(string tipoEntradaId, string zonaNombres, string seccionNombres, string fila, string numeros ,
                                            string puestoId, int funcionId, string libreAsignacion, string eliminar, int previous, string sectionIds, string zoneIds, bool istaquilla, string hdblt, string hdsrID, string culture)
        {
            // Receives the applicable cap, box-office or web, at step 135.
            int taquillaW=0;
            // Every property set on r becomes one JSON property at the end, so the reply's shape
            // depends on which branch ran.
            dynamic r = new System.Dynamic.ExpandoObject();
            DateTime ahora = Comun.ObtenerFechayHora();
            TipoEntrada te = null;
            List<Boleto> boletos = new List<Boleto>();
            List<Boleto> boletosReservados = new List<Boleto>();
            // Sets the thread culture from the caller's culture so the localized Resource messages
            // below come out in that culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

            var zonasnames = zonaNombres.Split(';');
            var seccionnames = seccionNombres.Split(';');
            var cantidades = numeros.Split(';');
            var sctionsidsw = sectionIds.Split(';');
            // A ticket-type id of 0 in this list means "take the most expensive type" (see step
            // 187).
            var tepi = tipoEntradaId.Split(';'); ;

            string tmpzName = "";
            string tmpsName = "";
            string tmpsid = "";
            string tmpcount = "";
            int _tentrada = 0;
            // This runs before the try block, so an empty or non-numeric count throws out of the
            // method instead of producing an error JSON.
            int totCant = cantidades.Select(c => int.Parse(c.ToString())).Sum();
            Canal canal;
            // Box-office calls pass a null channel to DemonioHandler; web calls pass the
            // configured web credentials.
            if (istaquilla)
                canal = null;
            else
                canal = new Canal { Usuario = System.Configuration.ConfigurationManager.AppSettings["canalUsuarioFrameWebSeats"], Password = System.Configuration.ConfigurationManager.AppSettings["canalPasswordFrameWebSeats"] };
            DemonioHandler dh = DemonioHandler.GetInstance();

            // Starts empty, so a successful reply carries "error":"".
            r.error = "";
            try
            {
                DatabaseDataContext db = new DatabaseDataContext();
                //Cancela la reserva previa que no fue liberada cuando el usuario procede a Comprar.
                if (HttpContext.Current.Session["Tickets" + hdsrID] != null)
                {                                
                    // A ticket array left in session by an earlier call under the same key is
                    // cancelled first, so one key never holds two reservations.
                    Boleto[] previuoswtkts = HttpContext.Current.Session["Tickets" + hdsrID] as Boleto[];  
                    if (previuoswtkts.Count()>0) {
                        dh.CancelarReservacion(previuoswtkts,canal, funcionId);
                        HttpContext.Current.Session["Tickets" + hdsrID] = null;
                    }
                    
                }

                // A missing box-office cap counts as 0, which blocks any box-office request above
                // zero. If no function matches, col is null, the next line throws, and the catch
                // reports a reservation error.
                var col = db.Funcions.Where(c => c.ID == funcionId).Select(c => new { capacidad = c.CantidadMaximaEntradasTaquilla == null ? 0 : c.CantidadMaximaEntradasTaquilla.Value, capacidadw = c.CantidadMaximaEntradas }).SingleOrDefault();
                taquillaW = istaquilla ? col.capacidad : col.capacidadw;
                // The sum over all rows is compared with the cap, not each row separately.
                if (totCant <= taquillaW)
                {
                    var de = db.Funcions.Where(c => c.ID == funcionId).Select(c => new Evento { ID = c.EventoID, Nombre = c.Evento.Nombre }).SingleOrDefault();
                    int messectionsIdsLenght = zonasnames.Length;
                    List<Boleto> boletositan = new List<Boleto>();
                    // Rows can repeat a section under different ticket types, so counts are summed
                    // per section id. For example, sectionIds "10;10" with numeros "2;3" gives
                    // {"10": 5}. The loop length comes from zonasnames, so the other lists must be
                    // at least as long or indexing throws into the catch.
                    Dictionary<string, int> seccionMasCantidad = new Dictionary<string, int>();
                    int i = 0;
                    //Puede que usuario seleccione la misma sección en dos opciones de tipo entrada diferente.
                    for (i = 0; i < messectionsIdsLenght; i++)
                    {
                        if (seccionMasCantidad.ContainsKey(sctionsidsw[i]))
                        {
                            seccionMasCantidad[sctionsidsw[i]] += int.Parse(cantidades[i]);
                        }
                        else
                        {
                            seccionMasCantidad.Add(sctionsidsw[i], int.Parse(cantidades[i]));
                        }
                    }
                    var bandera = true;
                    // Stored-procedure availability for every section of the function; an empty
                    // result is reported as a generic error.
                    var secstotals = db.sp_ObtenerDisponibidadSeccion(funcionId).Select(dp => dp).ToList();
                    if (secstotals != null && secstotals.Count > 0)
                    {
                        // Each section is checked. One that is absent from the availability list,
                        // or asked for more than Disponible (e.g. 5 requested, 4 free), clears
                        // bandera. The loop goes on, but any failure stops all reservations.
                        foreach (var item in seccionMasCantidad)
                        {
                            var dat = secstotals.Where(x => x.Id == int.Parse(item.Key)).SingleOrDefault();
                            if (dat == null || item.Value > dat.Disponible)
                            {
                                bandera = false;
                                r.error = Resource.ErrorOtro;
                                r.TypeError = "Otro";
                            }
                        }

                        if (bandera)
                        {
                            // Builds the ticket objects row by row, looking up the ticket types
                            // for the row's zone and section through the web or box-office query.
                            for (i = 0; i < messectionsIdsLenght; i++)
                            {
                                tmpzName = zonasnames[i];
                                tmpsName = seccionnames[i];
                                tmpsid = sctionsidsw[i];
                                tmpcount = cantidades[i];

                                SgbEntrada sgbusr = new SgbEntrada();
                                _tentrada = int.Parse(tepi[i]);
                                TipoEntrada[] tparray;
                                if (!istaquilla)
                                    tparray = sgbusr.ObtenerporZonaSeccionyFuncionWeb(tmpzName, tmpsName, funcionId.ToString(), "0");
                                else
                                    tparray = sgbusr.ObtenerporZonaSeccionyFuncionTaquilla(tmpzName, tmpsName, funcionId.ToString());

                                // Type 0 picks the highest PrecioTotal. An id that is not in the
                                // list leaves te null, and CrearBoleto then throws into the catch.
                                if (_tentrada == 0)
                                {
                                    te = tparray.OrderByDescending(e => e.PrecioTotal).FirstOrDefault();
                                }
                                else
                                {
                                    te = tparray.Where(e => e.ID == _tentrada).FirstOrDefault();
                                }

                                // One Boleto per requested unit, with no row or seat number and
                                // seat id "0", so CrearBoleto sets PrecioBase to -1.
                                for (int j = 0; j < int.Parse(tmpcount); j++)
                                {
                                    boletositan.Add(CrearBoleto(de, te, tmpzName, tmpsName, "", "", "0", funcionId, int.Parse(tmpsid)));
                                }
                            }
                            // All tickets from all rows are reserved in one call; a null result is
                            // treated as a generic error.
                            var test = dh.CrearReservacion(boletositan.ToArray(), canal, funcionId);
                            if (test != null)
                            {
                                boletosReservados.AddRange(test);
                            }
                            else
                            {
                                r.error = Resource.ErrorOtro;
                                r.TypeError = "Otro";
                            }
                            // Stored even when empty, so the next call under this key cancels
                            // whatever this one reserved.
                            HttpContext.Current.Session["Tickets" + hdsrID] = boletosReservados.ToArray();
                            r.hdsrID = hdsrID;
                        }
                    }
                    else
                    {
                        r.error = Resource.ErrorOtro;
                        r.TypeError = "Otro";
                    }
                }
                else
                {
                    r.error = Resource.PopupMaximoPuestosFuncion;
                    r.TypeError = "Cantidad Máxima";
                }
            }
            catch (Exception ex)
            {
                r.error = Resource.ErrorRealizarReservacion;
                r.TypeError = "Reservación";
            }

            // TicketIDs are joined with ';' and no trailing separator; ids 11 and 12 give "11;12",
            // the format FinishProcess splits.
            if (boletosReservados.Count > 0)
            {
                r.boletosid = string.Empty;
                int count = 0;
                foreach (var el in boletosReservados)
                {
                    r.boletosid += el.TicketID;
                    count++;
                    if (count != boletosReservados.Count)
                        r.boletosid += ";";
                }
            };
            // Each value is written as a quoted string exactly as it is, without escaping, so r's
            // values end up as JSON strings.
            string jsonString = "{";
            foreach (var kvp in (IDictionary<string, object>)r)
                jsonString += string.Format("\"{0}\":\"{1}\",", kvp.Key, kvp.Value);
            // Drops the comma after the last property; r always has at least error, so the braces
            // never close an empty body with a stray comma.
            jsonString = jsonString.TrimEnd(',');
            jsonString += "}";
            return jsonString;
        }
        
        /// <summary>
        /// The web commission wins over the general one when both exist. A percentage commission is
        /// taken from Precio, not PrecioTotal: Precio 20000 with Valor 10 gives 2000; a fixed
        /// commission is Valor itself; no commission gives 0.
        /// </summary>
        private static Boleto CrearBoleto(Evento evento, TipoEntrada tipoEntrada, string zonaNombre, string seccionNombre, string fila, string numero, string puestoId, int functionid, int sectionId)
        {
            var nb = new Boleto();
            nb.StatusID = 8;
            nb.TipoentradaID = tipoEntrada.ID;
            decimal precio = tipoEntrada.Precio;
            decimal comision = 0;
            Comision c = tipoEntrada.ComisionWeb != null ? tipoEntrada.ComisionWeb : tipoEntrada.Comision;
            if (c != null)
            {
                if (c.EsPorcentual)
                    comision = tipoEntrada.Precio * (c.Valor / 100);
                else
                    comision = c.Valor;
            }
            nb.Comision = comision;
            nb.PuestoFila = fila;
            nb.PuestoNumero = numero;
            // Seat id "0" sets PrecioBase to -1 instead of the type's price; ReservarPuesto always
            // passes "0".
            if (puestoId == "0")
            {
                nb.PrecioBase = -1;
            }
            else
            {
                nb.PrecioBase = tipoEntrada.Precio;
            }
            nb.PuestoWebID = puestoId;
            nb.DatosAuxiliares = new DatosAuxiliares();
            nb.DatosAuxiliares.EventoID = evento.ID;
            nb.DatosAuxiliares.EventoNombre = evento.Nombre;
            nb.DatosAuxiliares.ZonaNombre = zonaNombre;
            nb.DatosAuxiliares.SeccionNombre = seccionNombre;
            nb.DatosAuxiliares.SeccionID = sectionId;
            nb.DatosAuxiliares.FuncionID = functionid;
            nb.DatosAuxiliares.TipoEntradaNombre = tipoEntrada.Nombre;
            nb.TipoentradaID = tipoEntrada.ID;
            return nb;
        }        

        /// <summary>
        /// Despite its name, the argument is a ';'-separated list of ticket ids. Each id is matched
        /// against the ticket id as text, and ids that match nothing are skipped. An empty string
        /// splits into one empty id, which yields an empty array. The ticket-type name lookup uses
        /// First, so a ticket without a matching type throws.
        /// </summary>
        [WebMethod]
        public static Boleto[] FinishProcess(string hdsrID)
        {
            try
            {
                string[] boletos = hdsrID.Split(';');
                DatabaseDataContext db = new DatabaseDataContext();
                List<Boleto> boletosid = new List<Boleto>();
                if (boletos.Count() > 0)
                {
                    for (int i = 0; i < boletos.Length; i++)
                    {
                        Boleto b = db.Tickets.Where(d => d.ID.ToString().Trim() == boletos[i]).Select(d => new Boleto()
                        {
                            TicketID = d.ID,
                            ID = d.ID,
                            PrecioBase = d.Precio,
                            PuestoID = d.PuestoID,
                            Comision = d.Comision,
                            TipoentradaID = d.TipoEntradaID,
                            DatosAuxiliares = new DatosAuxiliares()
                            {
                                TipoEntradaNombre = db.TipoEntradas.Where(te => te.ID == d.TipoEntradaID)
                                                        .Select(te => te.Nombre).First()
                            }
                        }).FirstOrDefault();
                        if (b != null)
                            boletosid.Add(b);
                    }
                }
                return boletosid.ToArray();
            }
            catch (Exception ex)
            {
                // Any failure is passed back to the caller as an exception rather than as an empty
                // result.
                throw ex;
            }

        }

        /// <summary>
        /// Keeps a running total in session under "Total" plus hdsrID. It subtracts the row's
        /// previous amount (precio × lastvalue) and adds the new one (precio × qty). For example,
        /// total 100, precio 25, lastvalue 2 and qty 3 give 100 − 50 + 75 = 125, with subtotal 75.
        /// </summary>
        [WebMethod]
        public static TotalReturn SumRow(string precio, string qty, string currency, string lastvalue, string hdsrID)
        {
            TotalReturn total = new TotalReturn();
            try
            {
                // With no culture in session, this throws and the outer catch returns the default
                // "0" values.
                Thread.CurrentThread.CurrentCulture = new CultureInfo((string)HttpContext.Current.Session["Culture"]);
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
                // es-CL amounts are shown without decimals (N0); all other cultures use two (N2).
                string format = "N2";
                if ((string)HttpContext.Current.Session["Culture"] == "es-CL")
                    format = "N0";
                decimal pprecio = 0;
                decimal ptotal = 0;
                System.Globalization.NumberFormatInfo provider = null;
                // A culture that cannot be built falls back to a bare format with "." as the
                // decimal separator.
                try
                {
                    if (HttpContext.Current.Session["Culture"] != null)
                    {
                        provider = (new CultureInfo((string)HttpContext.Current.Session["Culture"])).NumberFormat;
                    }
                    else
                    {
                        provider = new System.Globalization.NumberFormatInfo();
                        provider.NumberDecimalSeparator = ".";
                    }
                }
                catch (Exception ex)
                {
                    provider = new System.Globalization.NumberFormatInfo();
                    provider.NumberDecimalSeparator = ".";
                }
                if (HttpContext.Current.Session["Total" + hdsrID] != null)
                    ptotal = (decimal)HttpContext.Current.Session["Total" + hdsrID];
                // Uses the session culture's number format, so "1.500" in es-CL parses as one
                // thousand five hundred.
                ptotal -= decimal.Parse(precio, provider) * int.Parse(lastvalue);
                pprecio = decimal.Parse(precio, provider) * int.Parse(qty);
                ptotal += pprecio;
                // Saved only after every parse has succeeded, so a bad input leaves the stored
                // total unchanged.
                HttpContext.Current.Session["Total" + hdsrID] = ptotal;
                total.Subtotal = pprecio.ToString(format);
                total.Total = ptotal.ToString(format);
                return total;
            }
            catch (Exception ex)
            {
                return total;
            }
        }

        /// <summary>
        /// Does the same arithmetic as SumRow, but the running total comes from the caller in
        /// detail.total and nothing is stored in session. Success returns
        /// {"error":"","Subtotal":…,"Total":…}.
        /// </summary>
        [WebMethod]
        public static string SumRow2(SumRowDetail detail)
        {
            dynamic r = new System.Dynamic.ExpandoObject();
            r.error = "";
            string jsonString = string.Empty;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(detail.culture);
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
                string format = "N2";
                if (detail.culture == "es-CL")
                    format = "N0";
                decimal pprecio = 0;
                decimal ptotal = 0;
                System.Globalization.NumberFormatInfo provider = null;
                try
                {
                    if (detail.culture != null)
                    {
                        provider = (new CultureInfo(detail.culture)).NumberFormat;
                    }
                    else
                    {
                        provider = new System.Globalization.NumberFormatInfo();
                        provider.NumberDecimalSeparator = ".";
                    }
                }
                catch (Exception ex)
                {
                    provider = new System.Globalization.NumberFormatInfo();
                    provider.NumberDecimalSeparator = ".";
                }
                // detail.total is parsed with the thread culture, which was set to detail.culture
                // above, not with provider; an empty total starts from 0.
                if (!string.IsNullOrEmpty(detail.total))
                    ptotal = decimal.Parse(detail.total);
                ptotal -= decimal.Parse(detail.precio, provider) * int.Parse(detail.lastvalue);
                pprecio = decimal.Parse(detail.precio, provider) * int.Parse(detail.qty);
                ptotal += pprecio;
                r.Subtotal = pprecio.ToString(format);
                r.Total = ptotal.ToString(format);

                jsonString = "{";
                foreach (var kvp in (IDictionary<string, object>)r)
                    jsonString += string.Format("\"{0}\":\"{1}\",", kvp.Key, kvp.Value);
                jsonString = jsonString.TrimEnd(',');
                jsonString += "}";
            }
            catch (Exception ex)
            {
                r.error = ex.Message;
            }
            return jsonString;
        }


        #endregion     

        /// <summary>
        /// Builds JSON for hdtiposEntrada listing each ticket type once. The first occurrence by ID
        /// wins across all zones and sections, and within a section types are taken in descending
        /// Precio order. Each entry carries the zone, section, id, name, price with currency
        /// symbol, bare price and the section's available count.
        /// </summary>
        private List<Zona> SetTipoEntrada(string functionid, string currency, string taquilla, string culture)
        {
            try
            {
                SgbDisponibilidad s = new SgbDisponibilidad();
                List<Zona> zonas = null;
                // An empty taquilla value selects the web query; any other value selects the
                // box-office query.
                if (string.IsNullOrEmpty(taquilla))
                {
                    zonas = s.ObtenerZonaSeccionTipoEntrada(functionid, "0").ToList();
                }
                else
                {
                    zonas = s.ObtenerZonaSeccionTipoEntradaPorTaquilla(functionid).ToList();
                }
                List<TipoEntrada> tiposEntrada = new List<TipoEntrada>();
                StringBuilder strEntradas = new StringBuilder();
                strEntradas.AppendLine("{");
                strEntradas.AppendLine("\"TiposEntrada\": [");
                foreach (Zona z in zonas)
                {

                    foreach (SeccionTipoEntrada s2 in z.seccionTipoentrada)
                    {
                        List<TipoEntrada> entradas = s2.tipoEntrada.OrderByDescending(t => t.Precio).ToList();
                        // Web listings show Precio, while box-office listings show PrecioTotal;
                        // apart from that the two branches build identical entries.
                        if (string.IsNullOrEmpty(taquilla))
                        {
                            entradas.ForEach(x =>
                            {
                                TipoEntrada te = tiposEntrada.Where(c => c.ID == x.ID).SingleOrDefault();
                                if (te == null)
                                {
                                    tiposEntrada.Add(x);
                                    strEntradas.AppendLine("{");
                                    strEntradas.AppendLine(string.Format("\"Zona\": \"{0}\", ", z.Nombre));
                                    strEntradas.AppendLine(string.Format("\"Seccion\": \"{0}\", ", s2.SeccionNombre));
                                    strEntradas.AppendLine(string.Format("\"Id\": {0}, ", x.ID));
                                    strEntradas.AppendLine(string.Format("\"Nombre\": \"{0}\", ", x.Nombre));
                                    if (culture == "es-CL")
                                    { 
                                        strEntradas.AppendLine(string.Format("\"Precio\": \"{1} {0}\", ", x.Precio.ToString("N0", Thread.CurrentThread.CurrentCulture.NumberFormat), currency));
                                        strEntradas.AppendLine(string.Format("\"PrecioTE\": \"{0}\", ", x.Precio.ToString("N0", Thread.CurrentThread.CurrentCulture.NumberFormat)));
                                    }
                                    else
                                    { 
                                        strEntradas.AppendLine(string.Format("\"Precio\": \"{1} {0}\", ", x.Precio.ToString("N2", Thread.CurrentThread.CurrentCulture.NumberFormat), currency));
                                        strEntradas.AppendLine(string.Format("\"PrecioTE\": \"{0}\", ", x.Precio.ToString("N2", Thread.CurrentThread.CurrentCulture.NumberFormat)));
                                    }
                                    strEntradas.AppendLine(string.Format("\"Cantidad\": \"{0}\"", s2.CantidadDisponible));
                                    strEntradas.AppendLine("},");
                                }
                            });
                        }
                        else
                        {
                            entradas.ForEach(x =>
                            {
                                TipoEntrada te = tiposEntrada.Where(c => c.ID == x.ID).SingleOrDefault();
                                if (te == null)
                                {
                                    tiposEntrada.Add(x);
                                    strEntradas.AppendLine("{");
                                    strEntradas.AppendLine(string.Format("\"Zona\": \"{0}\", ", z.Nombre));
                                    strEntradas.AppendLine(string.Format("\"Seccion\": \"{0}\", ", s2.SeccionNombre));
                                    strEntradas.AppendLine(string.Format("\"Id\": {0}, ", x.ID));
                                    strEntradas.AppendLine(string.Format("\"Nombre\": \"{0}\", ", x.Nombre));
                                    if (culture == "es-CL")
                                    {
                                        strEntradas.AppendLine(string.Format("\"Precio\": \"{1} {0}\", ", x.PrecioTotal.ToString("N0", Thread.CurrentThread.CurrentCulture.NumberFormat), currency));
                                        strEntradas.AppendLine(string.Format("\"PrecioTE\": \"{0}\", ", x.PrecioTotal.ToString("N0", Thread.CurrentThread.CurrentCulture.NumberFormat)));
                                    }
                                    else
                                    {
                                        strEntradas.AppendLine(string.Format("\"Precio\": \"{1} {0}\", ", x.PrecioTotal.ToString("N2", Thread.CurrentThread.CurrentCulture.NumberFormat), currency));
                                        strEntradas.AppendLine(string.Format("\"PrecioTE\": \"{0}\", ", x.PrecioTotal.ToString("N2", Thread.CurrentThread.CurrentCulture.NumberFormat)));
                                    }
                                    strEntradas.AppendLine(string.Format("\"Cantidad\": \"{0}\"", s2.CantidadDisponible));
                                    strEntradas.AppendLine("},");
                                }
                            });                            
                        }
                    }
                }
                // Every entry ends with "}," plus a newline, so stepping back over the newline and
                // one character removes the last comma. With "\r\n" that is Length − 2 − 1.
                if (tiposEntrada.Count > 0)
                    strEntradas.Remove(strEntradas.Length - Environment.NewLine.Length - 1, 1);
                strEntradas.AppendLine("]");
                strEntradas.AppendLine("}");
                hdtiposEntrada.Value = strEntradas.ToString();
                return zonas;
            }
            catch (Exception ex)
            {
                // On any failure the method returns null and hdtiposEntrada is left unset.
                return null;
            }
        }

        /// <summary>
        /// Loads the zones of a layout and attaches each zone's sections through GetSections; any
        /// failure gives an empty list.
        /// </summary>
        private List<Zona> GetZones(string distribucionid)
        {
            List<Zona> Zonas = new List<Zona>();
            try
            {
                SgbZona sm = new SgbZona();
                Zonas = sm.Obtener(distribucionid.ToString()).ToList();
                foreach (var zona in Zonas)
                {
                    zona.Secciones = GetSections(zona.ID.ToString()).ToArray();
                }
            }
            catch
            {
                Zonas = new List<Zona>();
            }
            return Zonas;
        }

        /// <summary>
        /// An id of "0" or "" returns an empty list without a lookup, and errors also give an empty
        /// list.
        /// </summary>
        [WebMethod]
        public static List<Seccion> GetSections(string id)
        {
            List<Seccion> secciones = new List<Seccion>();
            try
            {
                if (id != "0" && id != "")
                {
                    SgbSeccion sm = new SgbSeccion();
                    secciones = sm.Obtener(id.ToString()).ToList();
                }
            }
            catch (Exception ex)
            {
                secciones = new List<Seccion>();
            }
            return secciones;

        }
        

        /// <summary>
        /// Always queries with the static web channel. Unparsable ids or lookup errors return 0,
        /// which reads the same as "no free seats".
        /// </summary>
        [WebMethod]
        public static int GetFreeSeats(string functionid, string sectionid)
        {
            int puestos = 0;
            try
            {
                DemonioHandler dh = DemonioHandler.GetInstance();
                puestos = dh.CantidadPuestos(int.Parse(functionid), int.Parse(sectionid), canal);
            }
            catch (Exception ex)
            {
                puestos = 0;
            }
            return puestos;
        }

        /// <summary>
        /// Its constructor defaults to "0" totals and an empty error, so a SumRow call that fails
        /// returns zeros rather than nulls.
        /// </summary>
        public class TotalReturn
        {
            public TotalReturn()
            {
                Subtotal = "0";
                Total = "0";
                Error = string.Empty;
            }
            public string Subtotal { get; set; }
            public string Total { get; set; }
            public string Error { get; set; }
        }
    }
}
