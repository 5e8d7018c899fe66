/*
 * Holds plain data classes for digital invoicing, gateway tokens, payment replies and email
 * bodies, plus RetiroSGB, which reads orders and tickets from the database. Each RetiroSGB public
 * method opens its own DatabaseDataContext and narrows Pagos by TransaccionID for web orders or by
 * Pago.ID for cash orders. That query then goes either to Compra, which builds one CompraWeb, or
 * to Facturas, which turns it into invoice IDs for Boletos or for the status counts. Boletos can
 * stamp invoices as redeemed and save that before it reads the tickets. Every query and navigation
 * read happens before the context is disposed.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using ZALLADOR.Objetos;
using ZALLADOR.Pages;
using System.Configuration;
using Clifton.Payment.Gateway;

namespace ZALLADOR.Model
{
    public class SeccionTemp
    {
        public int id { get; set; }
        public int cantidad { get; set; }
    }

    public class DolarToday
    {
        public USD USD { get; set; }
    }

    public class USD
    {
        public decimal dolartoday { get; set; }
        public decimal sicad2 { get; set; }
    }

    #region AJUSTES FACTURACIÓN DIGITAL

    /// <summary>
    /// Despite its name it does not derive from Exception. It is a plain data object that carries
    /// result text and an error flag.
    /// </summary>
    public class FacturacionDigitalException
    {
        public string result { get; set; }
        public bool haserrors { get; set; }
    }

    public class FacturacionUnidigital
    {
        public object output { get; set; }
        public bool exitoso { get; set; }
    }

    /// <summary>
    /// Carries the request in input next to output and the exitoso flag, so a caller can keep the
    /// sent document together with its outcome.
    /// </summary>
    public class FacturacionDigitalInvoice
    {

        public object output { get; set; }
        public bool exitoso { get; set; }
        public FacturacionDigitalModelsRequest input { get; set; }
    }

    /// <summary>
    /// Amounts come in two sets, one in Currency and one with the VES suffix, with ExchangeRate
    /// carried alongside. Members typed object take any assigned value, so their serialized shape
    /// depends on the caller.
    /// </summary>
    public class FacturacionDigitalModelsRequest
    {
        public object SerieStrongId { get; set; }
        public object DocumentType { get; set; }
        public int Number { get; set; }
        public DateTime EmissionDateAndTime { get; set; }
        public string Name { get; set; }
        public string FiscalRegistry { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public object EmailTo { get; set; }
        public string EmailCc { get; set; }
        public string PaymentType { get; set; }
        public decimal ExemptAmount { get; set; }
        public decimal TaxBase { get; set; }
        public decimal TaxAmount { get; set; }
        public decimal TaxPercent { get; set; }
        public string AmountLetters { get; set; }
        public decimal Total { get; set; }
        public decimal ExemptAmountVES { get; set; }
        public decimal TaxBaseVES { get; set; }
        public decimal TaxAmountVES { get; set; }
        public decimal TaxPercentVES { get; set; }
        public string AmountLettersVES { get; set; }
        public decimal TotalVES { get; set; }
        public string Currency { get; set; }
        public decimal ExchangeRate { get; set; }
        public object BCVMessage { get; set; }
        public string SystemReference { get; set; }
        public string CreditNoteText { get; set; }
        public string Note1 { get; set; }
        public string Note2 { get; set; }
        public string Note3 { get; set; }
        public decimal IGTFBaseAmount { get; set; }
        public decimal IGTFAmount { get; set; }
        public decimal IGTFPercentage { get; set; }
        public decimal GrandTotal { get; set; }
        /// <summary>
        /// Details has no initializer, so the caller must assign the list.
        /// </summary>
        public List<DetalleFacturacionDigital> Details { get; set; }
    }

    /// <summary>
    /// None of the lists has an initializer, so after construction or a reply that omits them they
    /// can be null. success holds plain strings rather than FacturacionDigitalSuccess objects,
    /// while information holds FacturacionDigitalInformation objects.
    /// </summary>
    public class FacturacionDigitalOutput
    {
        public string result { get; set; }
        public List<FacturacionDigitalError> errors { get; set; }
        public List<string> success { get; set; }
        public List<FacturacionDigitalInformation> information { get; set; }
        public bool haserrors { get; set; }
    }

    public class FacturacionDigitalError
    {
        public string code { get; set; }
        public string message { get; set; }
        public string extra { get; set; }
    }

    public class FacturacionDigitalSuccess
    {
        public string message { get; set; }
    }

    public class FacturacionDigitalInformation
    {
        public string message { get; set; }
    }


    /// <summary>
    /// Holds the access and refresh token pair together with the user name they were issued for.
    /// </summary>
    public class FacturacionDigitalTokenOutput
    {
        public string userName { get; set; }
        public string accessToken { get; set; }
        public string refreshToken { get; set; }
    }



    #endregion

    public class LukaPay
    {
    }

    public class TokenResp
    {
        public string Id { get; set; }
        public string Token { get; set; }
    }

    /// <summary>
    /// Credentials object with Username and Password as plain strings. Nothing here masks or clears
    /// them.
    /// </summary>
    public class TokenRequest
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// Error and MensajeError are not declared here, so they come from Base. The constructor sets
    /// them so that a new response starts out as a success with an empty message.
    /// </summary>
    public class MerchanPaymentResponseTM : Base
    {
        /// <summary>
        /// Starts with no error and no gateway reply. ResponseMerchant stays null until a payment
        /// reply is stored.
        /// </summary>
        public MerchanPaymentResponseTM()
        {
            Error = false;
            MensajeError = string.Empty;
            this.ResponseMerchant = null;
        }

        /// <summary>
        /// Nested response type of PayeezyGateway; it holds whatever reply a caller stores after a
        /// payment call.
        /// </summary>
        public PayeezyGateway.Response ResponseMerchant { get; set; }
    }

    /// <summary>
    /// The properties confirmacion and Confirmacion differ only in case and are two independent
    /// values, so setting one leaves the other null. Most amounts are kept as preformatted strings.
    /// The breakdown region keeps decimal values next to their string forms.
    /// </summary>
    public class ModeloCorreoSkin
    {
        public Confirmacion confirmacion { get; set; }
        public Confirmacion Confirmacion { get; set; }
        public EntradaDetallada[] EntradaDetalladas { get; set; }
        public ZALLADOR.Pages.Entrada[] Entradas { get; set; }
        public string numeroorden { get; set; }
        public string Google { get; set; }
        public string TarjetaHabiente { get; set; }
        public string MontoTotalUsd { get; set; }
        public string Direccion { get; set; }
        public string Total { get; set; }
        public string FechaFuncion { get; set; }
        public string SubTotal { get; set; }

        public string Comision { get; set; }
        public string Donacion { get; set; }
        public string Descuento { get; set; }
        public string DescuentoSuscripcion { get; set; }
        public string Iva { get; set; }
        public string skinid { get; set; }
        public string Idioma { get; set; }
        public string IvaPorcentaje { get; set; }
        /// <summary>
        /// The explicit default keeps new instances marked as not paid in USD cash until a caller
        /// says otherwise.
        /// </summary>
        public bool EsEfectivoUsd { get; set; } = false;
        public string ImpuestoMunicipal { get; set; }

        public string NombreRecinto { get; set; }

        public string NumeroTarjeta { get; set; }

        public string QrCode { get; set; }

        #region proporidad para el correo del desglose
        public decimal SubTotalValue { get; set; }
        public decimal ComisionWebValue { get; set; }

        public string ComisionWebValueString { get; set; }

        public decimal PrecioBaseTotal { get; set; }

        public string PrecioBaseTotalString { get; set; }
        public decimal PrecioConComision { get; set; }
        public string PrecioConComisionString { get; set; }

        public decimal ComisionDesglose { get; set; }

        public string ComisionDesgloseString { get; set; }

        /// <summary>
        /// Used as the format provider by SubTotalValueSinIvaString, so it decides the currency
        /// symbol and separators.
        /// </summary>
        public System.Globalization.CultureInfo _Culture { get; set; }

        #endregion
        /// <summary>
        /// Takes a fixed 16% IVA out of SubTotalValue, for example 116.00 / 1.16 = 100.00, then
        /// rounds to two decimals and formats it as currency in _Culture. The rate is fixed here
        /// and does not read IvaPorcentaje. A null _Culture falls back to the current thread
        /// culture.
        /// </summary>
        public string SubTotalValueSinIvaString()
        {
              decimal Iva = 1.16M;

            // CALCULO SUBTOTAL SIN IVA
            decimal IntegerIvaWithOutPorcentsSubTotal = (SubTotalValue / Iva);

            // Math.Round without a mode uses banker's rounding, so an exact midpoint such as 0.125
            // becomes 0.12, not 0.13. C2 then always shows two decimals.
            return Math.Round(IntegerIvaWithOutPorcentsSubTotal, 2).ToString("C2", _Culture);
        }
    }

    /// <summary>
    /// Holds no state, so each call returns a new gateway or reference and reads AppSettings again.
    /// </summary>
    public class PayeezyGatewayModel
    {
        /// <summary>
        /// Builds a gateway for the Test environment from the merchantapikey, merchantapisecret and
        /// merchantapitoken settings, with surrounding whitespace removed. A missing setting makes
        /// Trim throw a NullReferenceException.
        /// </summary>
        public PayeezyGateway GetReference()
        {
            return new PayeezyGateway(System.Configuration.ConfigurationManager.AppSettings["merchantapikey"].Trim(),
            System.Configuration.ConfigurationManager.AppSettings["merchantapisecret"].Trim(),
            System.Configuration.ConfigurationManager.AppSettings["merchantapitoken"].Trim(),
            PayeezyEnvironment.Test);
        }

        /// <summary>
        /// Same as GetReference, but reads the settings ending in live and targets the Live
        /// environment.
        /// </summary>
        public PayeezyGateway GetReferenceLive()
        {
            return new PayeezyGateway(System.Configuration.ConfigurationManager.AppSettings["merchantapikeylive"].Trim(),
            System.Configuration.ConfigurationManager.AppSettings["merchantapisecretlive"].Trim(),
            System.Configuration.ConfigurationManager.AppSettings["merchantapitokenlive"].Trim(),
            PayeezyEnvironment.Live);
        }

        /// <summary>
        /// Returns a new GUID on every call, in the 36-character hyphenated form.
        /// </summary>
        public string GetReferenceNumber()
        {
            return Guid.NewGuid().ToString();
        }
    }

    /// <summary>
    /// antes de acceder a este model es importante cargar las variables de configuración usuario y password de SGB
    /// </summary>
    public sealed class RetiroSGB
    {
        /// <summary>
        /// Created once when the type is initialized, so every GetInstance call returns this same
        /// object.
        /// </summary>
        private static readonly RetiroSGB instance = new RetiroSGB();

        /// <summary>
        /// The instance has no fields. Each method creates and disposes its own context, so sharing
        /// the instance carries no data from one call to the next.
        /// </summary>
        public static RetiroSGB GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// La orden web orden (la transacción que la pagó, Transaccion.ID): la función, el comprador, el pago y el canje
        /// de su primera factura; null si ningún pago de esa transacción tiene factura.
        /// </summary>
        public CompraWeb ConsultarCompraTaquillaWeb(int orden)
        {
            // Compra reads lazy navigation properties such as funcion.Evento and Pago.Transaccion.
            // It has to run inside this using, because reading them after db is disposed would
            // fail.
            using (var db = new DatabaseDataContext())
                return Compra(db, db.Pagos.Where(p => p.TransaccionID == orden), orden);
        }

        /// <summary>
        /// La orden en efectivo orden (el pago, Pago.ID), como ConsultarCompraTaquillaWeb.
        /// </summary>
        public CompraWeb ConsultarCompraEnEfectivo(int orden)
        {
            using (var db = new DatabaseDataContext())
                return Compra(db, db.Pagos.Where(p => p.ID == orden), orden);
        }

        /// <summary>
        /// Los boletos vendidos de la orden web orden; con canjear, sus facturas quedan canjeadas (CanjeFecha).
        /// </summary>
        public Boleto[] ObtenerBoletosOrdenWeb(string orden, bool canjear)
        {
            // int.Parse throws FormatException for text such as "12a", OverflowException beyond
            // the int range, and ArgumentNullException for null, all before any database work.
            int id = int.Parse(orden);
            using (var db = new DatabaseDataContext())
                return Boletos(db, Facturas(db, db.Pagos.Where(p => p.TransaccionID == id)), canjear);
        }

        /// <summary>
        /// Los boletos vendidos de la orden en efectivo orden; con canjear, sus facturas quedan canjeadas.
        /// </summary>
        public Boleto[] ObtenerBoletosOrdenTaquillaEfectivoCanje(string orden, bool canjear)
        {
            // Parses the same way as ObtenerBoletosOrdenWeb, but the order number here is matched
            // against Pago.ID instead of TransaccionID.
            int id = int.Parse(orden);
            using (var db = new DatabaseDataContext())
                return Boletos(db, Facturas(db, db.Pagos.Where(p => p.ID == id)), canjear);
        }

        /// <summary>
        /// Cuántos boletos de la orden (web, o en efectivo) están vendidos (4) y cuántos devueltos (10).
        /// </summary>
        public InfoBoletos ObtenerInfoBoletoOrden(string orden, bool web)
        {
            // A bad order string fails here before the context is opened.
            int id = int.Parse(orden);
            using (var db = new DatabaseDataContext())
            {
                // Facturas returns an array, so facturas.Contains below is sent to SQL as a list
                // of IDs. An empty array makes both counts zero.
                int[] facturas = Facturas(db, web ? db.Pagos.Where(p => p.TransaccionID == id) : db.Pagos.Where(p => p.ID == id));
                // The status IDs are loaded once, and both counts are then done in memory. This
                // avoids two separate count queries against Tickets.
                var estados = (from t in db.Tickets
                               join ff in db.FacturaFuncions on t.FacturaFuncionID equals ff.ID
                               where facturas.Contains(ff.FacturaID)
                               select t.StatusID).ToList();
                return new InfoBoletos
                {
                    BoletosActivos = new Activos { Cantidad = estados.Count(s => s == 4), StatusBoleto = db.Status.Where(s => s.ID == 4).Select(s => s.Descripcion).FirstOrDefault() },
                    BoletosAnulados = new Anulados { Cantidad = estados.Count(s => s == 10), StatusBoleto = db.Status.Where(s => s.ID == 10).Select(s => s.Descripcion).FirstOrDefault() }
                };
            }
        }

        /// <summary>
        /// Distinct keeps each invoice once when several payments or FacturaPago rows point at it.
        /// For example, payments 5 and 6 both linked to invoice 9 give [9]. ToArray runs the query
        /// at once, so callers get a fixed ID list.
        /// </summary>
        private static int[] Facturas(DatabaseDataContext db, IQueryable<Pago> pagos)
        {
            return (from p in pagos join fp in db.FacturaPagos on p.ID equals fp.PagoID select fp.FacturaID).Distinct().ToArray();
        }

        /// <summary>
        /// The inner joins drop payments whose invoices have no FacturaFuncion row. Ordering by
        /// ff.ID before FirstOrDefault picks the lowest FacturaFuncion ID across all matching
        /// invoices, so the result does not depend on the database's row order.
        /// </summary>
        private static CompraWeb Compra(DatabaseDataContext db, IQueryable<Pago> pagos, int orden)
        {
            var compra = (from p in pagos
                          join fp in db.FacturaPagos on p.ID equals fp.PagoID
                          join ff in db.FacturaFuncions on fp.FacturaID equals ff.FacturaID
                          orderby ff.ID
                          select new { Pago = p, FacturaFuncion = ff }).FirstOrDefault();
            // Null is also returned when invoices exist but none has a FacturaFuncion row.
            if (compra == null) return null;

            Factura f = compra.FacturaFuncion.Factura;
            Funcion funcion = compra.FacturaFuncion.Funcion;
            Transaccion tr = compra.Pago.Transaccion;
            // With no CompraCanal row for the invoice, StatusID and ConsumidorID come out as 0.
            CompraCanal cc = db.CompraCanals.FirstOrDefault(c => c.FacturaID == f.ID);
            // A cash payment with no transaction uses its own payment ID, for example "57". A
            // transaction whose TransactionId is null gives "-". The same value fills both
            // Referencia fields.
            string referencia = tr == null ? compra.Pago.ID.ToString() : (tr.TransactionId ?? "-");
            return new CompraWeb
            {
                Orden = orden.ToString(),
                StatusID = cc == null ? 0 : cc.StatusID,
                ConsumidorID = cc == null ? 0 : cc.ConsumidorID,
                Localizador = compra.FacturaFuncion.Localizador,
                Evento = funcion.Evento.Nombre,
                Productora = funcion.Productora?.Nombre,
                Sala = funcion.Distribucion.Sala.Nombre,
                Recinto = funcion.Distribucion.Sala.Recinto.Nombre,
                FechaFuncion = funcion.Fecha,
                FechaCompra = compra.FacturaFuncion.Fecha,
                Tarjetahabiente = tr?.Tarjetahabiente ?? f.NombreCliente,
                NumeroTarjeta = tr?.NumeroTarjeta,
                EmailCliente = f.EmailCliente,
                TipoPagoID = compra.Pago.TipoPagoID,
                Referencia = referencia,
                InfoOrden = new Info_Orden
                {
                    Taquillero = db.Usuarios.Where(u => u.ID == f.UsuarioID).Select(u => u.Login).FirstOrDefault() ?? "-",
                    FechaCanje = f.CanjeFecha.HasValue ? f.CanjeFecha.Value.ToString("s") : "-",
                    MediodePago = compra.Pago.TipoPago.Nombre,
                    Referencia = referencia
                }
            };
        }

        /// <summary>
        /// When canjear is set, invoices are stamped before the tickets are read. Only invoices
        /// with a null CanjeFecha are touched, so an earlier redemption time is never overwritten
        /// by a repeat call.
        /// </summary>
        private static Boleto[] Boletos(DatabaseDataContext db, int[] facturas, bool canjear)
        {
            if (canjear)
            {
                foreach (Factura f in db.Facturas.Where(f => facturas.Contains(f.ID) && f.CanjeFecha == null))
                    f.CanjeFecha = Comun.ObtenerFechayHora();
                // Sends the new CanjeFecha values in one submit. If no invoice needed stamping,
                // there are no changes to send.
                db.SubmitChanges();
            }

            // Only tickets with status 4 are returned, so voided ones (10) are left out. Ordering
            // by t.ID gives the same order on every call.
            var tickets = (from t in db.Tickets
                           join ff in db.FacturaFuncions on t.FacturaFuncionID equals ff.ID
                           where facturas.Contains(ff.FacturaID) && t.StatusID == 4
                           orderby t.ID
                           select t).ToList();
            // ToArray forces this projection to run while db is still open. Every ticket loads its
            // own navigation properties and runs its own country query, so the work grows with the
            // number of tickets.
            return tickets.Select(t =>
            {
                Funcion funcion = t.FacturaFuncion.Funcion;
                Seccion seccion = t.TipoEntrada.Etapa.Disponibilidad.Seccion;
                // Takes the first country linked to the function through FuncionCiudad. With none,
                // Iso is null and Decimales is false.
                Pais pais = (from fc in db.FuncionCiudads join p in db.Pais on fc.PaisID equals p.ID
                             where fc.FuncionID == funcion.ID select p).FirstOrDefault();
                return new Boleto
                {
                    TicketID = t.ID,
                    TipoentradaID = t.TipoEntradaID,
                    FacturaID = t.FacturaFuncion.FacturaID,
                    Barcode = t.CodigoBarraCompuesto,
                    Correlativo = t.Correlativo,
                    PrecioBase = t.Precio,
                    Comision = t.Comision,
                    ComisionIVA = t.ComisionIVA,
                    MontoIva = t.MontoIVA,
                    MontoImpuestoMunicipal = t.MontoImpuestoMunicipal,
                    FechaVenta = t.FechaVenta,
                    Localizador = t.FacturaFuncion.Localizador,
                    PuestoID = t.PuestoID,
                    PuestoFila = t.PuestoID.HasValue ? t.Puesto.Fila : null,
                    PuestoNumero = t.PuestoID.HasValue ? t.Puesto.Numero : null,
                    DatosAuxiliares = new DatosAuxiliares
                    {
                        EventoID = funcion.EventoID,
                        EventoNombre = funcion.Evento.Nombre,
                        FuncionID = funcion.ID,
                        FuncionFecha = funcion.Fecha,
                        FuncionNumero = funcion.Numero,
                        FuncionNombreOpcional = funcion.NombreOpcional,
                        FuncionExtra = funcion.Extra,
                        hora = funcion.Fecha.ToShortTimeString(),
                        timeZoneNombre = funcion.TimeZone?.Nombre,
                        ProductoraNombre = funcion.Productora?.Nombre,
                        SalaID = funcion.Distribucion.SalaID,
                        SalaNombre = funcion.Distribucion.Sala.Nombre,
                        RecintoNombre = funcion.Distribucion.Sala.Recinto.Nombre,
                        DisponibilidadID = t.TipoEntrada.Etapa.DisponibilidadID,
                        SeccionID = seccion.ID,
                        SeccionNombre = seccion.Nombre,
                        ZonaNombre = seccion.Zona.Nombre,
                        Puerta = seccion.Puerta,
                        TipoEntradaNombre = t.TipoEntrada.Nombre,
                        ExcentoIVA = Convert.ToInt32(t.TipoEntrada.ExcentoIVA),
                        ImprimirPorFiscal = t.TipoEntrada.ImprimirPorFiscal,
                        NombreCliente = t.FacturaFuncion.Factura.NombreCliente,
                        EmailCliente = t.FacturaFuncion.Factura.EmailCliente,
                        Iso = pais?.ISO,
                        Decimales = pais != null && pais.MostrarDecimales
                    }
                };
            }).ToArray();
        }
    }

    /// <summary>
    /// secciontmid and sectiontmid are two separate properties that differ in spelling, and setting
    /// one does not set the other.
    /// </summary>
    public class SeccionZona
    {
        public string seccionwebid { get; set; }

        public int secciontmid { get; set; }

        public int zonawebid { get; set; }

        public int tipoentrada { get; set; }

        public int qty { get; set; }

        public bool active { get; set; }

        public bool porpuesto { get; set; }

        public int defaultTicketEstandard { get; set; }

        public int sectiontmid { get; set; }

        public int etapadid { get; set; }

        
    }

    /// <summary>
    /// Pairs a dominio string with a SkinID number.
    /// </summary>
    public class SubdominioSkin
    {
        public string dominio { get; set; }

        public int SkinID { get; set; }

       
    }
}
