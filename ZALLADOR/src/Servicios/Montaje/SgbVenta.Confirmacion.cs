/*
 * Builds and sends purchase confirmation mails. ObtenerConfirmacion reads a transaction into one
 * Objetos.Confirmacion: the invoice its payment covered, the first show on that invoice, the venue
 * and the tickets. EntradasCorreo groups those tickets into priced lines per ticket type, and
 * UrlCodigoQr builds the QR image address from the current request. Each sender opens its own
 * DatabaseDataContext, fills an ASP.NET user control loaded through a SendMail page, and hands an
 * Objetos.Correo to Model.Correo.EnviarMail. Every failure becomes a false return. The resend
 * endpoint only looks up the buyer's email and fills the collection that EnviarEmailConfirmacion
 * reads.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel.Web;
using System.Text;
using System.Web;
using System.Web.UI;
using ZALLADOR.Model;
using ZALLADOR.Pages;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbVenta
    {
        /// <summary>
        /// Envía el correo de confirmación de una compra (transaccionId) a email: el cuerpo de
        /// Correo.BodyConfirmationMailWithVOucherNewGenerico con el e-ticket en PDF (CrearCorreo), los montos en la
        /// moneda del país paisId; la transacción queda con CorreoEnviado. Falso si no se pudo enviar.
        /// </summary>
        public bool EnviarEmailConfirmacion(NameValueCollection nvc)
        {
            // A missing transaccionId reaches int.Parse as null. That throws inside the try, so
            // the method returns false instead of failing its caller.
            var tID = nvc["transaccionId"];
            // A missing or empty idioma defaults to Spanish. The subject test below lowercases the
            // value, so "ES" also counts as Spanish and any other value gives the English subject.
            var idioma = string.IsNullOrEmpty(nvc["idioma"]) ? "es" : nvc["idioma"];
            try
            {
                using (var db = new DatabaseDataContext())
                {
                    int transaccionID = int.Parse(tID);
                    var confirmacion = ObtenerConfirmacion(db, transaccionID);
                    // paisId is compared with the country ID as text, so "19" matches ID 19 but "
                    // 19" does not. When no country matches, the ISO value falls back to "USD".
                    // That value picks the culture name through Comun.TryGetCurrencyCulture.
                    var iso = db.Pais.Where(p => p.ID.ToString() == nvc["paisId"]).Select(p => p.ISO).FirstOrDefault() ?? "USD";
                    // This culture formats every "C2" amount in the mail body and in the PDF. For
                    // example, an en-US culture prints 1234.5 as $1,234.50.
                    var culture = CultureInfo.CreateSpecificCulture(Comun.TryGetCurrencyCulture(iso, ""));

                    var page = new SendMail();
                    // If the .ascx does not derive from CorreoConfirmacionEventoNuevoGenerico, the
                    // as cast gives null. The next property set then throws and the method returns
                    // false.
                    var control = page.LoadControl("~/Pages/CorreoConfirmacionEventoNuevoGenerico.ascx") as CorreoConfirmacionEventoNuevoGenerico;
                    control.Titulo = confirmacion.nombreEvento;
                    control.NumeroOrden = tID;
                    control.Entradas = EntradasCorreo(confirmacion, culture);
                    // The fee is the sum over all tickets, whatever their type. Two tickets with
                    // Comision 2.50 each show $5.00 under en-US.
                    control.Comision = confirmacion.boletos.Sum(b => b.Comision).ToString("C2", culture);
                    // A null or zero promo discount is shown as the bare text "0" with no currency
                    // sign; any other value is formatted as currency. The donation on the next
                    // line follows the same rule.
                    control.Descuento = (confirmacion.montoDescuento ?? 0) != 0 ? confirmacion.montoDescuento.Value.ToString("C2", culture) : "0";
                    control.Donacion = confirmacion.detalleRegistro.MontoDonacion != 0 ? confirmacion.detalleRegistro.MontoDonacion.ToString("C2", culture) : "0";
                    // The total is the transaction's Monto, taken as zero when null. It is not
                    // recomputed from the ticket lines, so it can differ from their sum.
                    control.Total = (confirmacion.PagoMonto ?? 0).ToString("C2", culture);
                    // ObtenerConfirmacion builds RecintoNombre as venue name, hyphen, city.
                    // Keeping the part before the first hyphen recovers the name, but a venue name
                    // that contains a hyphen is cut at it.
                    control.Donde = confirmacion.RecintoNombre.Split('-')[0];
                    control.DondeFila2 = confirmacion.direccion.calle1 + " " + confirmacion.direccion.calle2;
                    // Gives "city, state zip" from the venue address copied in
                    // ObtenerConfirmacion.
                    control.DondeFila3 = string.Format("{0}, {1} {2}", confirmacion.direccion.ciudadRecinto.ciudad, confirmacion.direccion.ciudadRecinto.Estado, confirmacion.direccion.ZipCode);

                    var correo = new Objetos.Correo();
                    correo.EmailFrom = ConfigurationManager.AppSettings["MailNoReply"];
                    correo.EmailTo = nvc["email"];
                    // Both format strings use only argument {1}, the trimmed event name, so tID
                    // does not appear in the subject.
                    correo.Razon = idioma.ToLower() == "es"
                        ? string.Format("RENNEMEX, Información de compra sobre {1} ", tID, confirmacion.nombreEvento.Trim())
                        : string.Format("RENNEMEX, Order information about {1}", tID, confirmacion.nombreEvento.Trim());
                    // This sender does not add the control to a page or execute it. The filled
                    // control goes to Model.Correo, together with language, ISO and confirmation,
                    // to produce the body.
                    correo.Body = new Model.Correo().BodyConfirmationMailWithVOucherNewGenerico(idioma, iso, control, confirmacion);
                    // A missing Bbc key converts to false. Text other than "true" or "false"
                    // throws, and the whole send returns false.
                    correo.bbc = Convert.ToBoolean(ConfigurationManager.AppSettings["Bbc"]);
                    correo.EmailCopy = ConfigurationManager.AppSettings["MailCopyTo"];
                    // The PDF bytes from CrearCorreo travel Base64-encoded and are named after the
                    // transaction id. An empty dictionary is passed as the last argument.
                    correo.Pdf = Convert.ToBase64String(CrearCorreo(confirmacion, idioma, culture, new Dictionary<string, List<string>>()));
                    correo.PdfName = tID;
                    new Model.Correo().EnviarMail(correo);

                    // The flag is written only after EnviarMail returns without throwing, so a
                    // failed send leaves CorreoEnviado untouched. The {0} and {1} values go to the
                    // command as parameters, not as spliced SQL text.
                    db.ExecuteCommand("update Transaccion set CorreoEnviado = {0} where ID = {1}", new object[] { 1, transaccionID });
                }
                return true;
            }
            catch (Exception)
            {
                //Se envía falso para no detener la aplicación
                return false;
            }
        }

        /// <summary>
        /// Reenvía la confirmación de la compra (tID, la transacción) al correo con que se hizo.
        /// </summary>
        [WebGet(UriTemplate = "ReenviarConfirmacionCompra?Orden={tID}", ResponseFormat = WebMessageFormat.Json)]
        public bool ReenviarConfirmacionCompra(string tID)
        {
            using (var db = new DatabaseDataContext())
            {
                // The transaction id is matched as text. An unknown id gives a null email.
                var email = db.Transaccions.Where(t => t.ID.ToString() == tID).Select(t => t.DetalleRegistro.Email).FirstOrDefault();
                var nvc = new NameValueCollection();
                nvc.Add("transaccionId", tID);
                nvc.Add("email", email);
                // A resend always formats amounts with country 19 and writes the subject in
                // Spanish, whatever the original purchase used.
                nvc.Add("paisId", "19");
                nvc.Add("idioma", "ES");
                // The && short-circuits: when no email was found, false is returned and no mail is
                // attempted.
                return !string.IsNullOrEmpty(email) && EnviarEmailConfirmacion(nvc);
            }
        }

        /// <summary>
        /// Envía la confirmación de una entrada gratuita (facturaId) a email con el control
        /// CorreoConfirmacionEventoGratuito. Falso si no se pudo enviar.
        /// </summary>
        public bool EnviarEmailConfirmacionGratuito(NameValueCollection nvc)
        {
            // Only a missing idioma defaults to "es". An empty value is kept, and since it is not
            // "es" it selects the en-US culture and the English subject.
            var idioma = nvc["idioma"] ?? "es";
            try
            {
                using (var db = new DatabaseDataContext())
                {
                    // facturaId is compared as text. First throws when nothing matches, which ends
                    // in false. When an invoice has several shows, only the first one is mailed.
                    var ff = db.FacturaFuncions.First(f => f.FacturaID.ToString() == nvc["facturaId"]);
                    var fn = ff.Funcion;
                    // The show date is adjusted with the show's own time zone.
                    // FindSystemTimeZoneById throws for a zone name the server does not know, and
                    // that also yields false.
                    var fecha = Comun.DateTimeWithZone(fn.Fecha, TimeZoneInfo.FindSystemTimeZoneById(fn.TimeZone.Nombre));
                    // The culture depends only on the language, never on the country. "D" gives
                    // the long date and "t" the short time, for example 7:30 PM under en-US.
                    var cultura = new CultureInfo(idioma.ToLower() == "es" ? "es-US" : "en-US");
                    var tickets = ff.Tickets.ToList();

                    var page = new SendMail();
                    var control = page.LoadControl("~/Pages/CorreoConfirmacionEventoGratuito.ascx") as CorreoConfirmacionEventoGratuito;
                    // The image address is the configured pathimageevent prefix followed by the
                    // event id and "_360_182.jpeg". For event 42 that is prefix +
                    // "42_360_182.jpeg".
                    control.Imagen = ConfigurationManager.AppSettings["pathimageevent"] + fn.EventoID + "_360_182.jpeg";
                    control.Titulo = fn.Evento.Nombre;
                    control.FuncionFecha = fecha.ToString("D", cultura);
                    control.FuncionHora = fecha.ToString("t", cultura);
                    control.Recinto = fn.Distribucion.Sala.Recinto.Nombre;
                    // A seated ticket shows row and number, such as "B-12". A ticket without a
                    // seat shows its ticket type name. All entries are joined with ", ".
                    control.Puestos = string.Join(", ", tickets.Select(t => t.Puesto != null ? t.Puesto.Fila + "-" + t.Puesto.Numero : t.TipoEntrada.Nombre));
                    control.QtyPuestos = tickets.Count.ToString();
                    control.NumeroOrden = ff.FacturaID.ToString();
                    control.Idioma = idioma.ToLower();
                    control.EventoID = fn.EventoID.ToString();
                    // The QR address takes the FacturaFuncion id, not the invoice id shown as the
                    // order number.
                    control.QrCode = UrlCodigoQr(ff.ID);
                    page.Controls.Add(control);

                    StringBuilder sb = new StringBuilder();
                    // Server.Execute runs the SendMail page, with the control added, inside the
                    // current request and writes its HTML into sb. Without a live HttpContext this
                    // throws and the method returns false.
                    HttpContext.Current.Server.Execute(page, new HtmlTextWriter(new StringWriter(sb)), false);

                    var correo = new Objetos.Correo();
                    correo.EmailFrom = ConfigurationManager.AppSettings["MailNoReply"];
                    correo.EmailTo = nvc["email"];
                    correo.Razon = idioma.ToLower() == "es"
                        ? string.Format("RENNEMEX, Información de compra sobre {0} ", fn.Evento.Nombre.Trim())
                        : string.Format("RENNEMEX, Order information about {0}", fn.Evento.Nombre.Trim());
                    // The rendered HTML goes through ReplaceAcutes before it becomes the body. No
                    // PDF is attached to free-ticket mails.
                    correo.Body = ReplaceAcutes(sb).ToString();
                    correo.bbc = Convert.ToBoolean(ConfigurationManager.AppSettings["Bbc"]);
                    correo.EmailCopy = ConfigurationManager.AppSettings["MailCopyTo"];
                    new Model.Correo().EnviarMail(correo);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Envía la confirmación de una compra hecha en un skin (transaccionId, skinid) a email, con el control
        /// EmailBodySkin y las variables del skin (skin-css/skinVariables[test]-{skinid}.json, si las hay).
        /// </summary>
        [WebInvoke(UriTemplate = "EnviarEmailConfirmacionSkin", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool EnviarEmailConfirmacionNuevoSkinGenericoIngles(NameValueCollection nvc)
        {
            var tID = nvc["transaccionId"];
            // A missing or empty idioma defaults to English here, while EnviarEmailConfirmacion
            // defaults to Spanish.
            var idioma = string.IsNullOrEmpty(nvc["idioma"]) ? "en" : nvc["idioma"];
            try
            {
                using (var db = new DatabaseDataContext())
                {
                    var confirmacion = ObtenerConfirmacion(db, int.Parse(tID));
                    var iso = db.Pais.Where(p => p.ID.ToString() == nvc["paisId"]).Select(p => p.ISO).FirstOrDefault() ?? "USD";
                    var culture = CultureInfo.CreateSpecificCulture(Comun.TryGetCurrencyCulture(iso, ""));
                    var entradas = EntradasCorreo(confirmacion, culture);
                    // SubTotal and Comision are sums over the per-type lines. Lines priced 20 and
                    // 30 with fees 2 and 3 give $50.00 and $5.00 under en-US. Total still comes
                    // from the transaction's Monto.
                    var correoSkin = new ModeloCorreoSkin
                    {
                        Entradas = entradas,
                        EntradaDetalladas = confirmacion.boletos.Select(b => new EntradaDetallada { Tipo = b.DatosAuxiliares.TipoEntradaNombre, Fila = b.PuestoFila, Puesto = b.PuestoNumero, Puerta = b.puerta }).ToArray(),
                        Donacion = confirmacion.detalleRegistro.MontoDonacion != 0 ? confirmacion.detalleRegistro.MontoDonacion.ToString("C2", culture) : "0",
                        SubTotal = entradas.Sum(x => x.dPrecioFinal).ToString("C2", culture),
                        Comision = entradas.Sum(x => x.ComisionWeb).ToString("C2", culture),
                        Total = (confirmacion.PagoMonto ?? 0).ToString("C2", culture),
                        Idioma = idioma.ToLower(),
                        skinid = nvc["skinid"],
                        QrCode = UrlCodigoQr(confirmacion.FacturaFuncionID)
                    };
                    // estilos stays null when the skin has no variables file. EmailBodySkin then
                    // gives the control null Estilos.
                    string estilos = null;
                    try
                    {
                        // When the test setting is true, skin 7 reads skinVariablestest-7.json,
                        // otherwise skinVariables-7.json. A missing or non-boolean test setting
                        // makes bool.Parse throw. The inner catch does not handle that exception,
                        // so the whole send returns false.
                        estilos = Comun.ObtenerArchivoJsonContenedor("skin-css", string.Format("skinVariables{0}-{1}.json",
                            bool.Parse(ConfigurationManager.AppSettings["test"]) ? "test" : "", nvc["skinid"]));
                    }
                    catch (WebFaultException<Objetos.Error>)
                    {
                        //El skin no tiene estilos: el correo sale con los de EmailBodySkin
                    }

                    var correo = new Objetos.Correo();
                    correo.EmailFrom = ConfigurationManager.AppSettings["MailNoReply"];
                    correo.EmailTo = nvc["email"];
                    correo.Razon = idioma.ToLower() == "es"
                        ? string.Format("Información de compra sobre {0} ", confirmacion.nombreEvento.Trim())
                        : string.Format("Order information about {0}", confirmacion.nombreEvento.Trim());
                    // tID is passed both as transaction id and as order number.
                    correo.Body = EmailBodySkin(tID, tID, correoSkin, confirmacion, culture, estilos).ToString();
                    correo.bbc = Convert.ToBoolean(ConfigurationManager.AppSettings["Bbc"]);
                    correo.EmailCopy = ConfigurationManager.AppSettings["MailCopyTo"];
                    new Model.Correo().EnviarMail(correo);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The data of a sale's confirmation mail: the transaction, the invoice its payment paid, the show of
        /// that invoice with its venue, and one Boleto per ticket (amounts in the show's currency, Valor_dolar 1).
        /// </summary>
        internal Objetos.Confirmacion ObtenerConfirmacion(DatabaseDataContext db, int transaccionID)
        {
            // Single throws when no transaction has this id. The senders above catch that and
            // return false.
            var transaccion = db.Transaccions.Single(t => t.ID == transaccionID);
            // Walks from the transaction's payments through FacturaPagos to their invoices. The
            // query has no ordering, so which invoice First returns is left to the database when
            // several match. It throws when no payment is linked to an invoice.
            var factura = (from p in db.Pagos
                           join fp in db.FacturaPagos on p.ID equals fp.PagoID
                           where p.TransaccionID == transaccionID
                           select fp.Factura).First();
            // Only the invoice's first show is used. Tickets for other shows on the same invoice
            // are left out of the confirmation.
            var ff = factura.FacturaFuncions.First();
            var fn = ff.Funcion;
            var recinto = fn.Distribucion.Sala.Recinto;
            // The show's time zone converts both the show date and the purchase date, so the
            // purchase time is reported in the venue's zone.
            var zona = TimeZoneInfo.FindSystemTimeZoneById(fn.TimeZone.Nombre);
            var dr = transaccion.DetalleRegistro;
            var fechaCompra = Comun.DateTimeWithZone(transaccion.Fecha, zona);
            // The card holder falls back to the invoice's customer name when the transaction has
            // none. The tickets are listed in id order. detalleRegistro is always filled here,
            // which the body builders that read its ID rely on.
            return new Objetos.Confirmacion
            {
                nombreEvento = fn.Evento.Nombre,
                EventoID = fn.EventoID,
                FuncionID = fn.ID,
                FechaHora = Comun.DateTimeWithZone(fn.Fecha, zona),
                FechaHoraCompra = fechaCompra,
                RecintoNombre = recinto.Nombre + "-" + recinto.Direccion.CiudadRecinto.Ciudad,
                RecintoId = recinto.ID,
                SalaNombre = fn.Distribucion.Sala.Nombre,
                CoordenadasGoogle = recinto.GoogleMaps,
                direccion = new Objetos.Direccion
                {
                    calle1 = recinto.Direccion.Calle1,
                    calle2 = recinto.Direccion.Calle2,
                    ZipCode = recinto.Direccion.Zipcode,
                    ciudadRecinto = new Objetos.CiudadRecinto { ciudad = recinto.Direccion.CiudadRecinto.Ciudad, Estado = recinto.Direccion.CiudadRecinto.Estado }
                },
                tarjetahabiente = string.IsNullOrEmpty(transaccion.Tarjetahabiente) ? factura.NombreCliente : transaccion.Tarjetahabiente,
                MascaraTarjeta = transaccion.NumeroTarjeta,
                FacturaID = factura.ID,
                FacturaFuncionID = ff.ID,
                Correo = factura.EmailCliente,
                PagoMonto = transaccion.Monto,
                montoDescuento = dr.MontoDescuentoPromoCode,
                detalleRegistro = new Objetos.DetalleRegistro { ID = dr.ID, Monto = dr.Monto, MontoDonacion = dr.MontoDonacion, email = dr.Email },
                TemplateMails = new[] { new Objetos.TemplateMail { FechaLocal = fechaCompra } },
                boletos = ff.Tickets.OrderBy(t => t.ID).ToList().Select(t =>
                {
                    // A seated ticket takes the section of its seat. An unseated one reaches a
                    // section through its ticket type's stage availability. One of the two paths
                    // must exist, or the property reads throw.
                    var seccion = t.Puesto != null ? t.Puesto.Seccion : t.TipoEntrada.Etapa.Disponibilidad.Seccion;
                    // Valor_dolar is fixed at 1, so amounts stay in the show's currency. Row and
                    // seat number stay null for unseated tickets.
                    return new Objetos.Boleto
                    {
                        TicketID = t.ID,
                        TipoentradaID = t.TipoEntradaID,
                        FacturaID = factura.ID,
                        PuestoID = t.PuestoID,
                        PuestoFila = t.Puesto != null ? t.Puesto.Fila : null,
                        PuestoNumero = t.Puesto != null ? t.Puesto.Numero : null,
                        PrecioBase = t.Precio,
                        Comision = t.Comision,
                        MontoImpuestoMunicipal = t.MontoImpuestoMunicipal,
                        Barcode = t.CodigoBarra,
                        FechaVenta = t.FechaVenta,
                        puerta = seccion.Puerta,
                        Valor_dolar = 1,
                        DatosAuxiliares = new Objetos.DatosAuxiliares
                        {
                            TipoEntradaNombre = t.TipoEntrada.Nombre,
                            SeccionNombre = seccion.Nombre,
                            ZonaNombre = seccion.Zona.Nombre,
                            Puerta = seccion.Puerta
                        }
                    };
                }).ToArray()
            };
        }

        /// <summary>One line per ticket type: how many, the price of one and of all, and their web fee.</summary>
        private Entrada[] EntradasCorreo(Objetos.Confirmacion confirmacion, CultureInfo culture)
        {
            // Groups by ticket type. Three tickets of one type at 25 with fee 2 give Cantidad 3,
            // PrecioBase $25.00, PrecioFinal $75.00 and ComisionWeb 6 under en-US. The unit price
            // and type name come from the group's first ticket. Different prices within one type
            // are still summed correctly, but only the first appears as the unit price.
            return confirmacion.boletos.GroupBy(b => b.TipoentradaID).Select(g => new Entrada
            {
                Tipo = g.First().DatosAuxiliares.TipoEntradaNombre,
                Cantidad = g.Count(),
                PrecioBase = g.First().PrecioBase.ToString("C2", culture),
                PrecioFinal = g.Sum(b => b.PrecioBase).ToString("C2", culture),
                dPrecioFinal = g.Sum(b => b.PrecioBase),
                ComisionWeb = g.Sum(b => b.Comision),
                ComisionWebstring = g.Sum(b => b.Comision).ToString("C2", culture)
            }).ToArray();
        }

        /// <summary>
        /// Builds an absolute address to GenerateCodeQr.ashx on the current request's scheme and
        /// host, with the id as the ff value. It reads HttpContext.Current, so it only works while
        /// a request is being served.
        /// </summary>
        private string UrlCodigoQr(int facturaFuncionID)
        {
            return string.Format("{0}://{1}/ApiHandlers/GenerateCodeQr.ashx?e=L&q=Two&s=4&m=&ff={2}", HttpContext.Current.Request.Url.Scheme, HttpContext.Current.Request.Url.Authority, facturaFuncionID);
        }
    }
}
