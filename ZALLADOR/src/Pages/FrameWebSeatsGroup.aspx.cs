/*
 * Reserves tickets by quantity per zone and section, with no row or seat number, for one function
 * (event showing). Page_Load reads the posted function, currency, culture and box-office flag,
 * fills hidden fields with the purchase limit and number separators, and builds a JSON list of
 * ticket types through SetTipoEntrada. The static web methods then serve callers: SumRow and
 * SumRow2 recompute a row subtotal and running total, ReservarPuesto checks limits and section
 * availability before reserving through DemonioHandler, and FinishProcess reloads tickets by ID.
 * The culture chosen on load is kept in Session["Culture"], and SumRow reads it back from there.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using System.ServiceModel.Activation;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using ZALLADOR.Servicios.Montaje;
using TM.Resources;
using Comision = ZALLADOR.Objetos.Comision;
using Evento = ZALLADOR.Objetos.Evento;
using Seccion = ZALLADOR.Objetos.Seccion;
using TipoEntrada = ZALLADOR.Objetos.TipoEntrada;
using Zona = ZALLADOR.Objetos.Zona;

namespace ZALLADOR.Pages
{

    /// <summary>
    /// Web methods on this page may use the ASP.NET session, which SumRow and ReservarPuesto need
    /// for their session keys.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class FrameWebSeatsGroup : System.Web.UI.Page
    {
        /// <summary>
        /// Hidden inputs carry server values to the page: the function ID, box-office flag,
        /// currency symbol, layout ID, ticket-type JSON, purchase limit, number separators and
        /// skin.
        /// </summary>
        protected HtmlInputHidden hdfunctionid;
        protected HtmlInputHidden hdtaquilla;
        protected HtmlInputHidden hdcurrency;
        protected HtmlInputHidden hddistribucionid;
        protected HtmlInputHidden hdtiposEntrada;
        protected HtmlInputHidden cantidadMaxima;
        protected HtmlInputHidden hdseparatordecimal;
        protected HtmlInputHidden hdseparator;
        protected HtmlInputHidden hdskin;

        /// <summary>
        /// Holds the zones returned by SetTipoEntrada on load; it is null when SetTipoEntrada
        /// caught an exception.
        /// </summary>
        public List<Zona> Zonas = new List<Zona>();
        /// <summary>
        /// Channel credentials come from appSettings and are read once, when the type is first
        /// used. GetFreeSeats sends them with every availability query.
        /// </summary>
        private static readonly ZALLADOR.Objetos.Canal canal = new ZALLADOR.Objetos.Canal()
        {
            Usuario = System.Configuration.ConfigurationManager.AppSettings["canalUsuarioFrameWebSeatsGroup"],
            Password = System.Configuration.ConfigurationManager.AppSettings["canalPasswordFrameWebSeatsGroup"]
        };
        /// <summary>
        /// Culture name such as "es-CL". It drives thread culture, number separators and price
        /// formats for this request.
        /// </summary>
        public string currentculture = "";

        /// <summary>
        /// Order matters here: culture must be set before separators are read and before
        /// SetTipoEntrada formats prices with the current thread culture.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.hdcurrency.Value = this.Request.Form["CurrencySimbol"];
            this.hdfunctionid.Value = this.Request.Form["FunctionID"];
            this.currentculture = this.Request.Form["CulturePage"];
            // When no FunctionID was posted, fixed defaults for currency, function and culture are
            // used together so the page can still render.
            if (string.IsNullOrEmpty(this.hdfunctionid.Value))
            {
                this.hdcurrency.Value = "$";
                this.hdfunctionid.Value = "3263";
                this.currentculture = "es-CL";
            }
            // Clears any running total stored for this function, so SumRow totals start from zero
            // on each page load.
            HttpContext.Current.Session["Total" + this.hdfunctionid.Value] = (object)null;
            HttpContext.Current.Session["Culture"] = (object)this.currentculture;
            // Both culture and UI culture are set, so resource strings and number formatting
            // follow the posted culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(this.currentculture);
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
            // Exposes the culture's currency decimal and group separators. For es-CL these are ","
            // and ".".
            this.hdseparatordecimal.Value = Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;
            this.hdseparator.Value = Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyGroupSeparator;
            DatabaseDataContext dataContext = new DatabaseDataContext();
            var funcion = dataContext.Funcions.Where<ZALLADOR.Model.Funcion>((System.Linq.Expressions.Expression<Func<ZALLADOR.Model.Funcion, bool>>)(c => c.ID == int.Parse(this.hdfunctionid.Value))).Select(c => new
            {
                DistribucionID = c.DistribucionID,
                CantidadMaximaEntradas = c.CantidadMaximaEntradas,
                CantidadMaximaEntradasTaquilla = c.CantidadMaximaEntradasTaquilla
            }).SingleOrDefault();
            // The layout ID is taken from the function record and stored for the page.
            this.hddistribucionid.Value = funcion.DistribucionID.ToString();
            // Only the exact value "1" selects the box-office limit; any other value, or a missing
            // one, uses the web limit.
            if (this.Request.Form["EsTaquilla"] != "1")
                this.cantidadMaxima.Value = funcion.CantidadMaximaEntradas.ToString();
            else
                this.cantidadMaxima.Value = funcion.CantidadMaximaEntradasTaquilla.ToString();
            this.hdtaquilla.Value = this.Request.Form["EsTaquilla"];
            // SetTipoEntrada also fills hdtiposEntrada as a side effect. It treats any non-empty
            // EsTaquilla value as box office.
            this.Zonas = this.SetTipoEntrada(this.hdfunctionid.Value, this.hdcurrency.Value, this.Request.Form["EsTaquilla"], this.currentculture);
            try
            {
                // The skin ID is parsed and written back, so " 07" becomes "7". A non-numeric
                // value throws inside the try, and hdskin keeps its previous value.
                if (this.Request.Form["SkinID"] != null && this.Request.Form["SkinID"] != string.Empty)
                {
                    this.hdskin.Value = int.Parse(this.Request.Form["SkinID"]).ToString();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reserves tickets for several rows at once. zonaNombres, seccionNombres, numeros,
        /// sectionIds and tipoEntradaId are parallel ";"-separated lists with one entry per row,
        /// and the row count is taken from the zones list. The result is a hand-built JSON string
        /// of error, TypeError, hdsrID and boletosid values, whichever were set.
        /// </summary>
        [WebMethod]
        public static string ReservarPuesto(
          string tipoEntradaId,
          string zonaNombres,
          string seccionNombres,
          string fila,
          string numeros,
          string puestoId,
          int funcionId,
          string libreAsignacion,
          string eliminar,
          int previous,
          string sectionIds,
          string zoneIds,
          bool istaquilla,
          string hdblt,
          string hdsrID,
          string culture)
        {
            // Collects the result keys dynamically; at the end they are serialized as string
            // pairs.
            dynamic stackArguments = new ExpandoObject();
            DateTime fechayHora = Comun.ObtenerFechayHora((DateTime?)null);
            TipoEntrada tipoEntrada = (TipoEntrada)null;
            List<ZALLADOR.Objetos.Boleto> reservados = new List<ZALLADOR.Objetos.Boleto>();
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
            string[] zonas = zonaNombres.Split(';');
            string[] secciones = seccionNombres.Split(';');
            // Each entry is the ticket count for its row, e.g. "2;1;4".
            string[] cantidades = numeros.Split(';');
            string[] seccionesIds = sectionIds.Split(';');
            string[] tiposEntradaIds = tipoEntradaId.Split(';');
            string zonaNombre = "";
            string seccionNombre = "";
            string seccionId = "";
            string cantidad = "";
            int tipoEntradaSeleccionado = 0;
            // Total requested across rows. For "2;1;4" this is 7, and it is compared with the
            // function's maximum.
            int totalPuestos = cantidades.Select(c => int.Parse(c.ToString())).Sum();
            // Box-office reservations pass a null channel; web reservations pass the configured
            // channel credentials.
            ZALLADOR.Objetos.Canal canalReserva = istaquilla ? (ZALLADOR.Objetos.Canal)null : new ZALLADOR.Objetos.Canal()
            {
                Usuario = System.Configuration.ConfigurationManager.AppSettings["canalUsuarioFrameWebSeatsGroup"],
                Password = System.Configuration.ConfigurationManager.AppSettings["canalPasswordFrameWebSeatsGroup"]
            };
            DemonioHandler instance = DemonioHandler.GetInstance();
            stackArguments.error = "";
            try
            {
                // A missing box-office maximum becomes 0, so in box office any positive request
                // then exceeds the limit and is rejected.
                var maximos = new DatabaseDataContext().Funcions.Where(c => c.ID == funcionId).Select(c => new
                {
                    CantidadMaximaEntradasTaquilla = c.CantidadMaximaEntradasTaquilla.HasValue ? c.CantidadMaximaEntradasTaquilla.Value : 0,
                    CantidadMaximaEntradas = c.CantidadMaximaEntradas
                }).SingleOrDefault();
                int cantidadMaximaPermitida = istaquilla ? maximos.CantidadMaximaEntradasTaquilla : maximos.CantidadMaximaEntradas;
                // The request is allowed when the total equals the maximum, e.g. 7 with a maximum
                // of 7.
                bool flag = totalPuestos <= cantidadMaximaPermitida;
                if (flag)
                {
                    DatabaseDataContext db = new DatabaseDataContext();
                    // The event ID and name are copied onto every ticket through CrearBoleto.
                    Evento evento = db.Funcions.Where(c => c.ID == funcionId).Select(c => new Evento()
                    {
                        ID = c.EventoID,
                        Nombre = c.Evento.Nombre
                    }).SingleOrDefault();
                    int length = zonas.Length;
                    List<ZALLADOR.Objetos.Boleto> boletos = new List<ZALLADOR.Objetos.Boleto>();
                    // Sums the requested counts per section ID. With sectionIds "12;12;15" and
                    // counts "2;1;4" it holds {12:3, 15:4}, so rows sharing a section are checked
                    // against availability together.
                    Dictionary<string, int> dictionary = new Dictionary<string, int>();
                    for (int index = 0; index < length; ++index)
                    {
                        if (dictionary.ContainsKey(seccionesIds[index]))
                            dictionary[seccionesIds[index]] += int.Parse(cantidades[index]);
                        else
                            dictionary.Add(seccionesIds[index], int.Parse(cantidades[index]));
                    }
                    bool disponible = true;
                    // Availability for every section of the function, from a stored procedure. An
                    // empty result refuses the whole request.
                    List<sp_ObtenerDisponibidadSeccionResult> disponibilidad = db.sp_ObtenerDisponibidadSeccion(new int?(funcionId)).Select(dp => dp).ToList();
                    if (disponibilidad != null && disponibilidad.Count > 0)
                    {
                        // Every section is checked before anything is reserved. One failing
                        // section blocks all rows, and the loop keeps going but sets the same
                        // error.
                        foreach (KeyValuePair<string, int> keyValuePair in dictionary)
                        {
                            KeyValuePair<string, int> item = keyValuePair;
                            sp_ObtenerDisponibidadSeccionResult disponibidadSeccionResult = disponibilidad.Where(x => x.Id == int.Parse(item.Key)).SingleOrDefault();
                            bool excede;
                            // A section missing from the availability result counts as exceeding,
                            // e.g. a request for 3 where Disponible is 2 fails.
                            if (disponibidadSeccionResult != null)
                                excede = item.Value > disponibidadSeccionResult.Disponible;
                            else
                                excede = true;
                            if (excede)
                            {
                                disponible = false;
                                stackArguments.error = Resource.ErrorOtro;
                                stackArguments.TypeError = "Otro";
                            }
                        }
                        if (disponible)
                        {
                            for (int index = 0; index < length; ++index)
                            {
                                zonaNombre = zonas[index];
                                seccionNombre = secciones[index];
                                seccionId = seccionesIds[index];
                                cantidad = cantidades[index];
                                SgbEntrada sgbEntrada = new SgbEntrada();
                                tipoEntradaSeleccionado = int.Parse(tiposEntradaIds[index]);
                                // Ticket types are looked up by zone and section names, using the
                                // box-office or the web query to match the channel.
                                TipoEntrada[] tiposEntrada = istaquilla ? sgbEntrada.ObtenerporZonaSeccionyFuncionTaquilla(zonaNombre, seccionNombre, funcionId.ToString()) : sgbEntrada.ObtenerporZonaSeccionyFuncionWeb(zonaNombre, seccionNombre, funcionId.ToString(), "0");
                                // A selected ID of 0 picks the type with the highest PrecioTotal;
                                // otherwise the matching ID is used. If nothing matches,
                                // tipoEntrada is null, CrearBoleto throws and the outer catch
                                // reports a reservation error.
                                tipoEntrada = tipoEntradaSeleccionado == 0 ? tiposEntrada.OrderByDescending(e => e.PrecioTotal).FirstOrDefault() : tiposEntrada.Where(e => e.ID == tipoEntradaSeleccionado).FirstOrDefault();
                                // One ticket object is created per requested unit, with empty row
                                // and number, and "0" as the seat ID.
                                for (int index1 = 0; index1 < int.Parse(cantidad); ++index1)
                                    boletos.Add(FrameWebSeatsGroup.CrearBoleto(evento, tipoEntrada, zonaNombre, seccionNombre, string.Empty, string.Empty, "0", funcionId, int.Parse(seccionId)));
                            }
                            // All tickets from all rows go out in one reservation call. A null
                            // result means nothing was reserved and produces the generic error.
                            ZALLADOR.Objetos.Boleto[] boletoArray = instance.CrearReservacion(boletos.ToArray(), canalReserva, funcionId);
                            if (boletoArray != null)
                            {
                                reservados.AddRange((IEnumerable<ZALLADOR.Objetos.Boleto>)boletoArray);
                            }
                            else
                            {
                                stackArguments.error = Resource.ErrorOtro;
                                stackArguments.TypeError = "Otro";
                            }
                            // The reserved tickets, possibly none, are stored under "Tickets" plus
                            // the caller's hdsrID, for later steps of the same session.
                            HttpContext.Current.Session["Tickets" + hdsrID] = (object)reservados.ToArray();
                            stackArguments.hdsrID = hdsrID;
                        }
                    }
                    else
                    {
                        stackArguments.error = Resource.ErrorOtro;
                        stackArguments.TypeError = "Otro";
                    }
                }
                else
                {
                    stackArguments.error = Resource.PopupMaximoPuestosFuncion;
                    stackArguments.TypeError = "Cantidad Máxima";
                }
            }
            catch (Exception)
            {
                // Any exception in the checks or the reservation is reported as a reservation
                // error. Tickets already added to reservados are still listed below.
                stackArguments.error = Resource.ErrorRealizarReservacion;
                stackArguments.TypeError = "Reservación";
            }
            // Builds boletosid as ticket IDs joined by ";", e.g. "101;102;103", with no trailing
            // separator.
            if (reservados.Count > 0)
            {
                stackArguments.boletosid = string.Empty;
                int contador = 0;
                foreach (ZALLADOR.Objetos.Boleto boleto in reservados)
                {
                    stackArguments.boletosid += boleto.TicketID;
                    ++contador;
                    if (contador != reservados.Count)
                        stackArguments.boletosid += ";";
                }
            }
            // Each key becomes "key":"value" with the value's ToString text, and the last comma is
            // trimmed. A success yields something like
            // {"error":"","hdsrID":"x","boletosid":"101;102"}.
            string resultado = "{";
            foreach (KeyValuePair<string, object> keyValuePair in (IDictionary<string, object>)stackArguments)
                resultado += string.Format("\"{0}\":\"{1}\",", (object)keyValuePair.Key, keyValuePair.Value);
            resultado = resultado.TrimEnd(',') + "}";
            return resultado;
        }

        /// <summary>
        /// Builds one unsaved ticket for a ticket type, with its commission worked out from the
        /// price.
        /// </summary>
        private static ZALLADOR.Objetos.Boleto CrearBoleto(
          Evento evento,
          TipoEntrada tipoEntrada,
          string zonaNombre,
          string seccionNombre,
          string fila,
          string numero,
          string puestoId,
          int functionid,
          int sectionId)
        {
            // The web commission takes precedence over the general one; with neither, the
            // commission stays 0.
            Comision comision = tipoEntrada.ComisionWeb != null ? tipoEntrada.ComisionWeb : tipoEntrada.Comision;
            decimal montoComision = 0M;
            if (comision != null)
                montoComision = comision.EsPorcentual ? tipoEntrada.Precio * (comision.Valor / 100M) : comision.Valor;
            // StatusID and the other fields are written as given. ReservarPuesto always passes "0"
            // as puestoId, so its tickets get a PrecioBase of -1.
            return new ZALLADOR.Objetos.Boleto()
            {
                StatusID = 8,
                TipoentradaID = tipoEntrada.ID,
                Comision = montoComision,
                PuestoFila = fila,
                PuestoNumero = numero,
                PrecioBase = puestoId == "0" ? new Decimal(-1) : tipoEntrada.Precio,
                PuestoWebID = puestoId,
                DatosAuxiliares = new DatosAuxiliares()
                {
                    EventoID = evento.ID,
                    EventoNombre = evento.Nombre,
                    ZonaNombre = zonaNombre,
                    SeccionNombre = seccionNombre,
                    SeccionID = sectionId,
                    FuncionID = functionid,
                    TipoEntradaNombre = tipoEntrada.Nombre
                }
            };
        }

        /// <summary>
        /// Takes ticket IDs joined by ";" and returns each matching ticket from the database, with
        /// price, seat, commission and ticket-type name. IDs that match nothing are skipped.
        /// </summary>
        [WebMethod]
        public static ZALLADOR.Objetos.Boleto[] FinishProcess(string hdsrID)
        {
            try
            {
                List<ZALLADOR.Objetos.Boleto> boletoList = new List<ZALLADOR.Objetos.Boleto>();
                string[] boletos = hdsrID.Split(';');
                DatabaseDataContext db = new DatabaseDataContext();
                if (boletos.Length != 0)
                {
                    for (int i = 0; i < boletos.Length; ++i)
                    {
                        // IDs are compared as text, so the ID 101 matches "101" but not " 101".
                        // The ticket-type name comes from a nested lookup on TipoEntradas.
                        ZALLADOR.Objetos.Boleto boleto = db.Tickets.Where(d => d.ID.ToString().Trim() == boletos[i]).Select(d => new ZALLADOR.Objetos.Boleto()
                        {
                            TicketID = d.ID,
                            ID = d.ID,
                            PrecioBase = d.Precio,
                            PuestoID = d.PuestoID,
                            Comision = d.Comision,
                            TipoentradaID = d.TipoEntradaID,
                            DatosAuxiliares = new DatosAuxiliares()
                            {
                                TipoEntradaNombre = db.TipoEntradas.Where(te => te.ID == d.TipoEntradaID).Select(te => te.Nombre).First()
                            }
                        }).FirstOrDefault();
                        if (boleto != null)
                            boletoList.Add(boleto);
                    }
                }
                return boletoList.ToArray();
            }
            catch (Exception ex)
            {
                // Errors from the split or the queries are passed on to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// Recomputes one row's subtotal and the running total kept in session. lastvalue is the
        /// row's previous quantity and qty its new one, so the old contribution is removed before
        /// the new one is added.
        /// </summary>
        [WebMethod]
        public static FrameWebSeatsGroup.TotalReturn SumRow(
          string precio,
          string qty,
          string currency,
          string lastvalue,
          string hdsrID)
        {
            FrameWebSeatsGroup.TotalReturn totalReturn = new FrameWebSeatsGroup.TotalReturn();
            try
            {
                // The culture comes from the session set in Page_Load. If it is missing or
                // invalid, this throws and the default TotalReturn of "0" values is returned.
                Thread.CurrentThread.CurrentCulture = new CultureInfo((string)HttpContext.Current.Session["Culture"]);
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
                // Chilean pesos are shown without decimals (N0); other cultures use two decimals
                // (N2).
                string format = "N2";
                if ((string)HttpContext.Current.Session["Culture"] == "es-CL")
                    format = "N0";
                Decimal subtotal = 0M;
                Decimal total = 0M;
                NumberFormatInfo numberFormat;
                try
                {
                    // The price is parsed with the culture's separators, falling back to "." as
                    // the decimal separator if the culture cannot be built.
                    numberFormat = HttpContext.Current.Session["Culture"] != null ? new CultureInfo((string)HttpContext.Current.Session["Culture"]).NumberFormat : new NumberFormatInfo()
                    {
                        NumberDecimalSeparator = "."
                    };
                }
                catch (Exception)
                {
                    numberFormat = new NumberFormatInfo()
                    {
                        NumberDecimalSeparator = "."
                    };
                }
                // The running total is keyed by hdsrID and starts at 0 when nothing is stored.
                if (HttpContext.Current.Session["Total" + hdsrID] != null)
                    total = (Decimal)HttpContext.Current.Session["Total" + hdsrID];
                // Example: price 5000, lastvalue 2, qty 3 and a stored total of 10000 give 10000 -
                // 10000 + 15000 = 15000, and a subtotal of 15000.
                total -= Decimal.Parse(precio, (IFormatProvider)numberFormat) * (Decimal)int.Parse(lastvalue);
                subtotal = Decimal.Parse(precio, (IFormatProvider)numberFormat) * (Decimal)int.Parse(qty);
                total += subtotal;
                // The new total is stored back before formatting, so the next call builds on it.
                HttpContext.Current.Session["Total" + hdsrID] = (object)total;
                totalReturn.Subtotal = subtotal.ToString(format);
                totalReturn.Total = total.ToString(format);
                return totalReturn;
            }
            catch (Exception)
            {
                // Any parse error returns the defaults "0", "0" with an empty Error; the session
                // total keeps its last value.
                return totalReturn;
            }
        }

        /// <summary>
        /// Does the same arithmetic as SumRow, but the running total and culture come from the
        /// caller instead of the session, so nothing is stored. It returns a JSON string with
        /// error, Subtotal and Total.
        /// </summary>
        [WebMethod]
        public static string SumRow2(SumRowDetail detail)
        {
            dynamic stackArguments = new ExpandoObject();
            stackArguments.error = "";
            string resultado = string.Empty;
            try
            {
                // The culture must be valid here; an invalid or null name throws before any result
                // is built.
                Thread.CurrentThread.CurrentCulture = new CultureInfo(detail.culture);
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
                string format = "N2";
                if (detail.culture == "es-CL")
                    format = "N0";
                Decimal subtotal = 0M;
                Decimal total = 0M;
                NumberFormatInfo numberFormat;
                try
                {
                    numberFormat = detail.culture != null ? new CultureInfo(detail.culture).NumberFormat : new NumberFormatInfo()
                    {
                        NumberDecimalSeparator = "."
                    };
                }
                catch (Exception)
                {
                    numberFormat = new NumberFormatInfo()
                    {
                        NumberDecimalSeparator = "."
                    };
                }
                if (!string.IsNullOrEmpty(detail.total))
                    total = Decimal.Parse(detail.total);
                // Removes the previous quantity's amount and adds the new one, as in SumRow: price
                // 5000, lastvalue 1 and qty 2 on a total of 5000 give 10000.
                total -= Decimal.Parse(detail.precio, (IFormatProvider)numberFormat) * (Decimal)int.Parse(detail.lastvalue);
                subtotal = Decimal.Parse(detail.precio, (IFormatProvider)numberFormat) * (Decimal)int.Parse(detail.qty);
                total += subtotal;
                stackArguments.Subtotal = subtotal.ToString(format);
                stackArguments.Total = total.ToString(format);
                // The result is serialized by hand as "key":"value" pairs, with the trailing comma
                // trimmed.
                resultado = "{";
                foreach (KeyValuePair<string, object> keyValuePair in (IDictionary<string, object>)stackArguments)
                    resultado += string.Format("\"{0}\":\"{1}\",", (object)keyValuePair.Key, keyValuePair.Value);
                resultado = resultado.TrimEnd(',') + "}";
            }
            catch (Exception ex)
            {
                // Because resultado is only assigned after every step succeeds, a failure returns
                // an empty string.
                stackArguments.error = ex.Message;
            }
            return resultado;
        }

        /// <summary>
        /// Loads zones with their sections and ticket types, and writes a JSON list of ticket types
        /// to hdtiposEntrada. An empty taquilla string selects the web query with "0"; any other
        /// value selects the box-office query. On any exception, it returns null and leaves the
        /// hidden field unchanged.
        /// </summary>
        private List<Zona> SetTipoEntrada(
          string functionid,
          string currency,
          string taquilla,
          string culture)
        {
            try
            {
                SgbDisponibilidad sgbDisponibilidad = new SgbDisponibilidad();
                List<Zona> zonaList = string.IsNullOrEmpty(taquilla) ? ((IEnumerable<Zona>)sgbDisponibilidad.ObtenerZonaSeccionTipoEntrada(functionid, "0")).ToList<Zona>() : ((IEnumerable<Zona>)sgbDisponibilidad.ObtenerZonaSeccionTipoEntradaPorTaquilla(functionid)).ToList<Zona>();
                // Tracks ticket-type IDs already written, so each type appears once even when
                // several sections offer it. The first zone and section in which it appears supply
                // its Zona, Seccion and Cantidad.
                List<TipoEntrada> tiposEntrada = new List<TipoEntrada>();
                StringBuilder strEntradas = new StringBuilder();
                strEntradas.AppendLine("{");
                strEntradas.AppendLine("\"TiposEntrada\": [");
                foreach (Zona zona in zonaList)
                {
                    foreach (SeccionTipoEntrada seccionTipoentrada in zona.seccionTipoentrada)
                    {
                        // Within a section, types are visited from highest to lowest base price,
                        // which fixes the output order.
                        List<TipoEntrada> list = ((IEnumerable<TipoEntrada>)((IEnumerable<TipoEntrada>)seccionTipoentrada.tipoEntrada).OrderByDescending<TipoEntrada, Decimal>((Func<TipoEntrada, Decimal>)(t => t.Precio))).ToList<TipoEntrada>();
                        if (string.IsNullOrEmpty(taquilla))
                        {
                            list.ForEach((Action<TipoEntrada>)(x =>
                            {
                                // Web branch: the displayed price is the base Precio.
                                TipoEntrada tipoEntrada = tiposEntrada.Where<TipoEntrada>((Func<TipoEntrada, bool>)(c => c.ID == x.ID)).SingleOrDefault<TipoEntrada>();
                                if (tipoEntrada != null)
                                    return;
                                tiposEntrada.Add(x);
                                strEntradas.AppendLine("{");
                                strEntradas.AppendLine(string.Format("\"Zona\": \"{0}\", ", (object)zona.Nombre));
                                strEntradas.AppendLine(string.Format("\"Seccion\": \"{0}\", ", (object)seccionTipoentrada.SeccionNombre));
                                strEntradas.AppendLine(string.Format("\"Id\": {0}, ", (object)x.ID));
                                strEntradas.AppendLine(string.Format("\"Nombre\": \"{0}\", ", (object)x.Nombre));
                                if (culture == "es-CL")
                                {
                                    // Precio is prefixed with the currency symbol, e.g. "$ 5.000"
                                    // for es-CL with N0, while PrecioTE holds just the number.
                                    strEntradas.AppendLine(string.Format("\"Precio\": \"{1} {0}\", ", (object)x.Precio.ToString("N0", (IFormatProvider)Thread.CurrentThread.CurrentCulture.NumberFormat), (object)currency));
                                    strEntradas.AppendLine(string.Format("\"PrecioTE\": \"{0}\", ", (object)x.Precio.ToString("N0", (IFormatProvider)Thread.CurrentThread.CurrentCulture.NumberFormat)));
                                }
                                else
                                {
                                    strEntradas.AppendLine(string.Format("\"Precio\": \"{1} {0}\", ", (object)x.Precio.ToString("N2", (IFormatProvider)Thread.CurrentThread.CurrentCulture.NumberFormat), (object)currency));
                                    strEntradas.AppendLine(string.Format("\"PrecioTE\": \"{0}\", ", (object)x.Precio.ToString("N2", (IFormatProvider)Thread.CurrentThread.CurrentCulture.NumberFormat)));
                                }
                                strEntradas.AppendLine(string.Format("\"Cantidad\": \"{0}\"", (object)seccionTipoentrada.CantidadDisponible));
                                strEntradas.AppendLine("},");
                            }));
                        }
                        else
                        {
                            list.ForEach((Action<TipoEntrada>)(x =>
                            {
                                // Box-office branch: the same entry shape, but with PrecioTotal as
                                // the displayed price.
                                TipoEntrada tipoEntrada = tiposEntrada.Where<TipoEntrada>((Func<TipoEntrada, bool>)(c => c.ID == x.ID)).SingleOrDefault<TipoEntrada>();
                                if (tipoEntrada != null)
                                    return;
                                tiposEntrada.Add(x);
                                strEntradas.AppendLine("{");
                                strEntradas.AppendLine(string.Format("\"Zona\": \"{0}\", ", (object)zona.Nombre));
                                strEntradas.AppendLine(string.Format("\"Seccion\": \"{0}\", ", (object)seccionTipoentrada.SeccionNombre));
                                strEntradas.AppendLine(string.Format("\"Id\": {0}, ", (object)x.ID));
                                strEntradas.AppendLine(string.Format("\"Nombre\": \"{0}\", ", (object)x.Nombre));
                                if (culture == "es-CL")
                                {
                                    strEntradas.AppendLine(string.Format("\"Precio\": \"{1} {0}\", ", (object)x.PrecioTotal.ToString("N0", (IFormatProvider)Thread.CurrentThread.CurrentCulture.NumberFormat), (object)currency));
                                    strEntradas.AppendLine(string.Format("\"PrecioTE\": \"{0}\", ", (object)x.PrecioTotal.ToString("N0", (IFormatProvider)Thread.CurrentThread.CurrentCulture.NumberFormat)));
                                }
                                else
                                {
                                    strEntradas.AppendLine(string.Format("\"Precio\": \"{1} {0}\", ", (object)x.PrecioTotal.ToString("N2", (IFormatProvider)Thread.CurrentThread.CurrentCulture.NumberFormat), (object)currency));
                                    strEntradas.AppendLine(string.Format("\"PrecioTE\": \"{0}\", ", (object)x.PrecioTotal.ToString("N2", (IFormatProvider)Thread.CurrentThread.CurrentCulture.NumberFormat)));
                                }
                                strEntradas.AppendLine(string.Format("\"Cantidad\": \"{0}\"", (object)seccionTipoentrada.CantidadDisponible));
                                strEntradas.AppendLine("},");
                            }));
                        }
                    }
                }
                // Removes the comma after the last entry's "}", which sits just before its
                // newline. With "\r\n" as the newline, the comma is the third character from the
                // end.
                strEntradas.Remove(strEntradas.Length - Environment.NewLine.Length - 1, 1);
                strEntradas.AppendLine("]");
                strEntradas.AppendLine("}");
                hdtiposEntrada.Value = strEntradas.ToString();
                return zonaList;
            }
            catch (Exception)
            {
            }
            return (List<Zona>)null;
        }

        /// <summary>
        /// Loads the zones of a layout and fills each one's sections through GetSections. Any
        /// failure yields an empty list.
        /// </summary>
        private List<Zona> GetZones(string distribucionid)
        {
            List<Zona> zonaList = new List<Zona>();
            try
            {
                SgbZona sgbZona = new SgbZona();
                zonaList = ((IEnumerable<Zona>)sgbZona.Obtener(distribucionid.ToString())).ToList<Zona>();
                foreach (Zona zona in zonaList)
                    zona.Secciones = FrameWebSeatsGroup.GetSections(zona.ID.ToString()).ToArray();
            }
            catch
            {
                zonaList = new List<Zona>();
            }
            return zonaList;
        }

        /// <summary>
        /// Returns the sections of a zone ID. "0" or an empty ID returns an empty list without a
        /// query, and errors also return an empty list.
        /// </summary>
        [WebMethod]
        public static List<Seccion> GetSections(string id)
        {
            List<Seccion> seccionList = new List<Seccion>();
            try
            {
                if (id != "0" && id != "")
                {
                    SgbSeccion sgbSeccion = new SgbSeccion();
                    seccionList = ((IEnumerable<Seccion>)sgbSeccion.Obtener(id.ToString())).ToList<Seccion>();
                }
            }
            catch (Exception)
            {
                seccionList = new List<Seccion>();
            }
            return seccionList;
        }

        /// <summary>
        /// Asks DemonioHandler for the free seat count of a section in a function, using the shared
        /// channel credentials. Unparseable IDs or any failure give 0.
        /// </summary>
        [WebMethod]
        public static int GetFreeSeats(string functionid, string sectionid)
        {
            int freeSeats = 0;
            try
            {
                freeSeats = DemonioHandler.GetInstance().CantidadPuestos(int.Parse(functionid), int.Parse(sectionid), FrameWebSeatsGroup.canal);
            }
            catch (Exception)
            {
                freeSeats = 0;
            }
            return freeSeats;
        }

        /// <summary>
        /// Result of SumRow. Subtotal and Total are preformatted strings that default to "0", so a
        /// failed call still returns displayable values.
        /// </summary>
        public class TotalReturn
        {
            public TotalReturn()
            {
                this.Subtotal = "0";
                this.Total = "0";
                this.Error = string.Empty;
            }

            public string Subtotal { get; set; }

            public string Total { get; set; }

            public string Error { get; set; }
        }
    }
}
