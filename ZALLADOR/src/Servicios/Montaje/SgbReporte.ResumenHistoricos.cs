/*
 * Builds a historical sales summary for a set of functions and returns it from a JSON POST
 * endpoint. The posted form values are checked and parsed. The requested function IDs are narrowed
 * to those the user can access, and a stored query returns flat sale rows that are then filtered
 * by date. Ticket rows for the invoice-function IDs found are fetched in batches of 2000. Both
 * lists then feed in-memory LINQ aggregations: per-zone ticket counts, availability, promo codes,
 * totals per payment type (including a MIXED bucket), per-day totals, per-channel totals and a
 * per-zone detail. One data context serves the whole call and is disposed in the finally block.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Net;
using System.Web;
using ZALLADOR.IntegracionMapasTM;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using Newtonsoft.Json;
using NLog;
using TM.Resources;
using System.Data.SqlTypes;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbReporte
    {
        #region Reportes
        /// <summary>
        /// Reads funcionesID (a JSON int array), UsuarioID and optional Desde/Hasta dates in
        /// day/month/year form from the posted form collection. A validation failure becomes a 400
        /// fault with an Error body; any other exception is wrapped the same way with code 0.
        /// </summary>
        [WebInvoke(UriTemplate = "ResumendeVentasPorFuncionesHistoricos", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ResumenVentaPorFuncionesParaReportes ResumendeVentasPorFuncionesHistoricos(NameValueCollection nvc)
        {
            // The context is created before the try so that the finally disposes it on every path,
            // including the validation faults thrown inside.
            ZALLADOR.Model.DatabaseDataContext _db = new ZALLADOR.Model.DatabaseDataContext();
            try
            {
                // Lets a browser page from any origin read the response.
                HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");

                var rt = new ResumenVentaPorFuncionesParaReportes();

                // When nvc is null or has no keys, every parameter falls back to an empty string,
                // so the required-parameter checks below reject the request.
                string funcionesID = (nvc != null && nvc.HasKeys()) ? nvc["funcionesID"] : string.Empty;
                string tDesde = (nvc != null && nvc.HasKeys()) ? nvc["Desde"] : string.Empty;
                string tHasta = (nvc != null && nvc.HasKeys()) ? nvc["Hasta"] : string.Empty;
                string sUsuarioID = (nvc != null && nvc.HasKeys()) ? nvc["UsuarioID"] : string.Empty;

                // funcionesID and UsuarioID are both required; a null or empty value for either
                // gives code 2001.
                if (string.IsNullOrEmpty(funcionesID))
                {
                    ZALLADOR.Objetos.Error fecha = new ZALLADOR.Objetos.Error();
                    fecha.Code = 2001;
                    fecha.Message = "Faltó definir el parametro\u00A0(funcionesID).";
                    throw new WebFaultException<ZALLADOR.Objetos.Error>(fecha, HttpStatusCode.BadRequest);
                }

                if (string.IsNullOrEmpty(sUsuarioID))
                {
                    ZALLADOR.Objetos.Error fecha = new ZALLADOR.Objetos.Error();
                    fecha.Code = 2001;
                    fecha.Message = "Faltó definir el parametro\u00A0(UsuarioID).";
                    throw new WebFaultException<ZALLADOR.Objetos.Error>(fecha, HttpStatusCode.BadRequest);
                }

                // Both bounds default to the current UTC time, so an empty Hasta means "up to
                // now". An empty Desde is ignored by the later date filter.
                int usuarioID = 0;
                DateTime desde = DateTime.UtcNow; DateTime hasta = DateTime.UtcNow;
                if (tDesde != string.Empty)
                {
                    // Splits on '/' and builds the date as year = part 2, month = part 1, day =
                    // part 0, so text in DD/MM/YYYY form gives midnight of that day. Too few
                    // parts, non-numeric parts or an impossible day all land in the catch and give
                    // code 2002.
                    try { desde = new DateTime(int.Parse(tDesde.Split('/')[2]), int.Parse(tDesde.Split('/')[1]), int.Parse(tDesde.Split('/')[0])); }
                    catch
                    {
                        ZALLADOR.Objetos.Error fecha = new ZALLADOR.Objetos.Error();
                        fecha.Code = 2002;
                        fecha.Message = "el parametro\u00A0(desde) tiene un formato errado.";
                        throw new WebFaultException<ZALLADOR.Objetos.Error>(fecha, HttpStatusCode.BadRequest);
                    }
                }

                if (tHasta != string.Empty)
                {
                    try { hasta = new DateTime(int.Parse(tHasta.Split('/')[2]), int.Parse(tHasta.Split('/')[1]), int.Parse(tHasta.Split('/')[0])); }
                    catch
                    {
                        ZALLADOR.Objetos.Error fecha = new ZALLADOR.Objetos.Error();
                        fecha.Code = 2002;
                        fecha.Message = "el parametro\u00A0(hasta) tiene un formato errado.";
                        throw new WebFaultException<ZALLADOR.Objetos.Error>(fecha, HttpStatusCode.BadRequest);
                    }
                }

                int[] funciones;

                // funcionesID must be a JSON integer array such as [12,15]; anything that doesn't
                // deserialize to int[] gives code 2002.
                try { funciones = JsonConvert.DeserializeObject<int[]>(funcionesID); }
                catch
                {
                    ZALLADOR.Objetos.Error fecha = new ZALLADOR.Objetos.Error();
                    fecha.Code = 2002;
                    fecha.Message = "el parametro\u00A0(funcionesID) tiene un formato errado.";
                    throw new WebFaultException<ZALLADOR.Objetos.Error>(fecha, HttpStatusCode.BadRequest);
                }

                // Both bounds are passed through Comun.DateTimeWithOutZone with the time zone
                // named on the first requested function's record. Every function in the request is
                // therefore compared against that single zone.
                var fu = _db.Funcions.Where(fn => fn.ID == funciones[0]).FirstOrDefault();
                var desdeSinZona = Comun.DateTimeWithOutZone(desde, TimeZoneInfo.FindSystemTimeZoneById(fu.TimeZone.Nombre));
                var hastaSinZona = Comun.DateTimeWithOutZone(hasta, TimeZoneInfo.FindSystemTimeZoneById(fu.TimeZone.Nombre));

                // int.TryParse reports bad text through its return value, so a non-numeric
                // UsuarioID leaves usuarioID at 0 and no fault is raised here.
                try { int.TryParse(sUsuarioID, out usuarioID); }
                catch
                {
                    ZALLADOR.Objetos.Error fecha = new ZALLADOR.Objetos.Error();
                    fecha.Code = 2002;
                    fecha.Message = "el parametro\u00A0(UsuarioID) tiene un formato errado.";
                    throw new WebFaultException<ZALLADOR.Objetos.Error>(fecha, HttpStatusCode.BadRequest);
                }

                // Keeps only the requested IDs that FuncionesByUsuarioID returns for this user,
                // dropping the rest without an error. For example, requested [1,2,3] with user
                // access to [2,3,9] gives validfun [2,3].
                List<int> validfun = _db.FuncionesByUsuarioID(usuarioID).Where(eu => funciones.ToList().Contains((int)(eu.ID ?? 0))).Select(eu => (int)eu.ID).ToList();

                // The stored query receives the valid IDs as one comma-separated string, and its
                // rows are filtered to those IDs again. Null columns map to 0, false or
                // DateTime.Now. Each row carries section, zone, ticket-type, payment, promo-code,
                // donation and availability fields side by side, so one invoice or payment can
                // appear on several rows; the sums below use Distinct comparers for this reason.
                var net = _db.ResumendeVentasPorFuncionesHistoricos_1(String.Join(",", validfun)).Where(fn => validfun.Contains(fn.FuncionID ?? 0)).Select(fn => new DataSeccionReportes
                {
                    FuncionID = fn.FuncionID ?? 0,
                    SeccionNombre = fn.SeccionNombre,
                    Seccionid = fn.Seccionid ?? 0,
                    tipoEntradaNombre = fn.tipoEntradaNombre,
                    TipoEntradaPrecio = fn.TipoEntradaPrecio ?? 0,
                    TipoEntradaID = fn.TipoEntradaID ?? 0,
                    facturafuncionID = fn.facturafuncionID ?? 0,
                    monto = fn.monto ?? 0,
                    TipoPagonombre = fn.TipoPagonombre,
                    TipoPagoID = fn.TipoPagoID ?? 0,
                    CanalID = fn.CanalID ?? 0,
                    Canal = fn.canal,
                    DonacionID = fn.DonacionID ?? 0,
                    MontoDonacion = fn.MontoDonacion ?? 0,
                    codeID = fn.codeID ?? 0,
                    CantidadDisponible = fn.CantidadDisponible ?? 0,
                    CantidadAsisgnada = fn.CantidadAsisgnada ?? 0,
                    disponibilidadID = fn.disponibilidadID ?? 0,
                    codigo = fn.codigo,
                    descuento = fn.descuento ?? 0,
                    descuentoPorcentual = fn.descuentoPorcentual ?? false,
                    PromoCodeID = fn.PromoCodeID ?? 0,
                    montoPago = fn.montoPago ?? 0,
                    facturaID = fn.facturaID ?? 0,
                    pagoID = fn.pagoID ?? 0,
                    TimeZone = fn.TimeZone,
                    fecha = fn.fecha ?? DateTime.Now,
                    transaccionID = fn.transaccionID ?? 0,
                    funcionID = fn.FuncionID ?? 0,
                    nombreCliente = fn.nombreCliente,
                    funcionfecha = fn.funcionfecha ?? DateTime.Now,
                    facturaFuncionMonto = fn.facturaFuncionMonto ?? 0,
                    ZonaNombre = fn.ZonaNombre,
                    Zonaid = fn.Zonaid ?? 0,
                }); ;

                List<DataSeccionReportes> DataSeccion = new List<DataSeccionReportes>();
                // When any date was given, rows are kept up to hastaSinZona and, only if Desde was
                // non-empty, from desdeSinZona on. When neither was given, every row is kept.
                if (tHasta != string.Empty || tDesde != string.Empty)
                    DataSeccion = net.Where(x => x.fecha <= hastaSinZona && (tDesde == string.Empty || x.fecha >= desdeSinZona)).ToList().Distinct().ToList();
                else
                    DataSeccion = net.ToList().ToList();

                // Ticket rows are gathered in passes. Each pass takes up to 2000 invoice-function
                // IDs not yet requested, sends them as a comma list to the second stored query,
                // and records them in listDataSeccion. The loop ends once every distinct ID has
                // been requested; for example, 4500 distinct IDs take passes of 2000, 2000 and
                // 500.
                List<DataTicketReportes> DataTickets = new List<DataTicketReportes>();
                List<int> listDataSeccion = new List<int>();
                while (DataSeccion.Select(x => (int)x.facturafuncionID).Distinct().ToList().Count > listDataSeccion.Count)
                {
                    var tempPaso = DataSeccion.Select(x => (int)x.facturafuncionID).Distinct().Where(x => !listDataSeccion.Contains(x)).ToList().Take(2000);

                    DataTickets.AddRange(_db.ResumendeVentasPorFuncionesHistoricos_2(String.Join(",", tempPaso)).Select(t => new DataTicketReportes
                    {
                        FacturaFuncionID = t.FacturaFuncionID ?? 0,
                        ID = t.ID ?? 0,
                        Precio = t.Precio ?? 0,
                        Comision = t.Comision ?? 0,
                        puesto = t.puesto,
                        TipoEntradaID = t.TipoEntradaID ?? 0,
                        tipoEntradaNombre = t.tipoEntradaNombre,
                        canal = t.canal,
                        canalID = t.canalID ?? 0,
                        Zona = t.Zona,
                        Seccion = t.Seccion,
                        seccionid = t.eccionid ?? 0,
                        Zonaid = t.Zonaid ?? 0
                    }).ToList());

                    listDataSeccion.AddRange(tempPaso);
                }

                // Keeps one representative row per zone ID. In each resulting
                // VentasPorSeccionParaReportes, the Seccionid and SeccionNombre fields carry the
                // zone ID and zone name.
                List<DataSeccionReportes> Zona = DataSeccion.ToList().Distinct(new ZALLADOR.Objetos.CompradorDataSeccionReportesZonaID()).ToList();

                List<VentasPorSeccionParaReportes> VentasPorSeccion = new List<VentasPorSeccionParaReportes>();
                foreach (DataSeccionReportes tesec in Zona)
                {
                    // Entries are the distinct ticket-type, price and zone combinations whose zone
                    // name matches, sorted by ticket-type name and then by price. Each cantidad
                    // counts distinct invoice-function and ticket-type pairs among rows with the
                    // same zone, price and ticket type, so several payment rows for one purchase
                    // count once.
                    VentasPorSeccionParaReportes tp = new VentasPorSeccionParaReportes
                    {
                        Seccionid = tesec.Zonaid,
                        SeccionNombre = tesec.ZonaNombre,
                        entradas = DataSeccion.Distinct(new ZALLADOR.Objetos.CompradorDataSeccionReportesTipoEntradaPrecioNombreZonaID()).Where(ds => ds.ZonaNombre == tesec.ZonaNombre).Select(item => new TiposEntradaPorSeccionParaReportes
                        {
                            ID = item.TipoEntradaID,
                            NombreTipoentrada = item.tipoEntradaNombre,
                            precio = item.TipoEntradaPrecio,
                            cantidad = DataSeccion.Where(y => y.Zonaid == item.Zonaid && y.TipoEntradaPrecio == item.TipoEntradaPrecio && y.TipoEntradaID == item.TipoEntradaID).ToList().Distinct(new ZALLADOR.Objetos.CompradorDataTicketReportesFacturaFuncionIdTipoEntradaId()).Count()
                        }).ToList().OrderBy(x => x.NombreTipoentrada).ThenBy(y => y.precio).ToArray()
                    };
                    VentasPorSeccion.Add(tp);
                }

                rt.Secciones = VentasPorSeccion.ToArray();

                // Availability is summed once per disponibilidadID by taking the first row of each
                // group, because many sale rows share one availability record.
                var disp = DataSeccion.GroupBy(test => test.disponibilidadID,
                                                    (key, grp) => grp.First()
                                                );
                // Functions that passed the user check but have no sale rows in range still add
                // their CantidadDisponible, read directly from Disponibilidads. Vendidos is the
                // number of ticket rows fetched in the batch loop.
                IEnumerable<int> funcionesSinVentas = validfun.Except(DataSeccion.Select(x => x.FuncionID).ToList().Distinct().ToList());

                int sfun = 0;
                List<int> tem = _db.Disponibilidads.Where(dis => funcionesSinVentas.Contains(dis.FuncionID)).Select(dis => dis.CantidadDisponible).ToList();
                if (tem.Count() != 0) sfun = tem.Sum();
                rt.disponibilidad = new DisponiblidadTodasFunciones { Disponibilidad = disp.Sum(x => x.CantidadDisponible) + sfun, Vendidos = DataTickets.Count() };
                // MontoPromocion sums payment type 4 amounts, counting each row once under the
                // CompradorDataSeccionReportes comparer.
                rt.MontoPromocion = DataSeccion.Where(x => x.TipoPagoID == 4).ToList().Distinct(new ZALLADOR.Objetos.CompradorDataSeccionReportes()).ToList().Select(y => y.montoPago).Sum();
                // Builds one summary per distinct non-zero PromoCodeID. Code, percentage flag and
                // discount value come from its first row, Cantidad counts distinct pagoID values,
                // and total sums montoPago over rows made distinct by
                // CompradorDataSeccionReportes.
                var t2 = DataSeccion.ToList().Where(x => x.PromoCodeID != 0).Select(x => (int)x.PromoCodeID).ToList().Distinct().ToList();

                List<ResumenPromoCodesParaReportes> promocodes = new List<ResumenPromoCodesParaReportes>();
                foreach (int tpc in t2)
                {
                    List<DataSeccionReportes> temp = DataSeccion.ToList().Where(y => y.PromoCodeID == tpc).ToList();
                    ResumenPromoCodesParaReportes rpc = new ResumenPromoCodesParaReportes()
                    {
                        Codigo = temp.First().codigo,
                        Cantidad = temp.Select(x => x.pagoID).ToList().Distinct().Count(),
                        Porcentual = temp.First().descuentoPorcentual,
                        Valor = temp.First().descuento,
                        total = temp.Distinct(new ZALLADOR.Objetos.CompradorDataSeccionReportes()).Select(x => x.montoPago).Sum(),
                        PromoCodeID = tpc,
                    };
                    promocodes.Add(rpc);
                }
                rt.promocodes = promocodes.ToArray();

                // For each invoice, pagosDistintos counts distinct payment types other than 4
                // among rows with montoPago above -1, and tipoPagoID is the first non-4 type (0
                // when none). An invoice with payments of types 1 and 3 gets 2 and is treated as
                // mixed; one paid only with type 1 gets 1.
                var pagosPorFactura = DataSeccion.GroupBy(test => test.facturaID,
                                            (key, grp) => new
                                            {
                                                FacturaID = key,
                                                pagosDistintos = grp.Where(p1 => p1.montoPago > -1 && p1.TipoPagoID != 4).Select(item => item.TipoPagoID).Distinct().Count(),
                                                tipoPagoID = grp.Where(p1 => p1.TipoPagoID != 4).Select(p1 => p1.TipoPagoID).FirstOrDefault()
                                            });

                // Lists the payment types that are the only type on at least one invoice; the loop
                // below computes a total for each of them.
                int[] tipoPagosUnicos = pagosPorFactura.Where(x => x.pagosDistintos == 1 && x.tipoPagoID != 4).Select(x => x.tipoPagoID).Distinct().ToArray();

                // One entry per payment type seen with a non-negative amount, with its name
                // upper-cased. Totals are assigned afterwards, only for the MIXED entry and for
                // types in tipoPagosUnicos.
                var tipoPagos = DataSeccion.Where(x => x.montoPago >= 0).Select(x => new TipoPagosParaReportes
                {
                    ID = x.TipoPagoID,
                    nombre = x.TipoPagonombre.ToUpper()
                }).ToList().Distinct(new ZALLADOR.Objetos.CompradorTipoPagosParaReportes()).ToList();

                // The MIXED entry (ID 0) covers invoices with more than one payment type. Its
                // total is their non-type-4 payments, minus the commissions of tickets joined by
                // invoice-function, minus donations counted once per donation ID. For example,
                // payments 100 and 50, commission 6 and donation 4 give 140.
                List<int> lpmixed = pagosPorFactura.Where(x => x.pagosDistintos > 1).Select(y => y.FacturaID).Distinct().ToList();
                tipoPagos.Add(new TipoPagosParaReportes()
                {
                    nombre = "MIXED",
                    total = lpmixed.Count != 0 ? DataSeccion.Distinct(new ZALLADOR.Objetos.CompradorDataSeccionReportes()).ToList().Where(pa => lpmixed.Contains(pa.facturaID) && pa.TipoPagoID != 4).Select(pa => pa.montoPago).Sum()
                      - DataSeccion.Distinct(new ZALLADOR.Objetos.CompradorDataSeccionReportesFacturaFuncionID()).ToList().Where(ds => lpmixed.Contains(ds.facturaID)).Join(DataTickets, ds => ds.facturafuncionID, dt => dt.FacturaFuncionID, (ds, dt) => dt.Comision).ToList().Sum()
                      - DataSeccion.Distinct(new ZALLADOR.Objetos.CompradorDataSeccionReportesDonacionID()).ToList().Where(ds => lpmixed.Contains(ds.facturaID)).Select(ds => ds.MontoDonacion).ToList().Sum() : 0,
                    ID = 0
                });

                // For each single-type payment type, the total is the ticket prices of that type's
                // invoice-functions, minus the type-4 payment amounts on those invoices (once per
                // pagoID), minus their donations. For example, tickets 80 and 40 with a type-4
                // payment of 20 and no donation give 100.
                foreach (var ttt in tipoPagosUnicos)
                {
                    var tl = DataTickets.Distinct().ToList();

                    List<int> lp = pagosPorFactura.Where(x => x.tipoPagoID == ttt && x.pagosDistintos == 1).Select(y => y.FacturaID).Distinct().ToList();
                    List<int> temp1 = DataSeccion.Where(x => x.TipoPagoID == ttt && lp.Contains(x.facturaID)).Select(y => y.facturafuncionID).Distinct().ToList();
                    var temp2 = tl.Where(t => temp1.Contains(t.FacturaFuncionID)).Distinct().ToList();
                    decimal aux = DataSeccion.Where(x => x.TipoPagoID == 4 && lp.Contains(x.facturaID)).ToList().Distinct(new ZALLADOR.Objetos.CompradorDataSeccionReportesPagoID()).Select(x => x.montoPago).Sum();
                    // The entry is looked up by ID in the list built above, and its total is
                    // overwritten in place.
                    var temp = tipoPagos.Where(x => x.ID == ttt).First();
                    temp.total = temp2.Select(x => x.Precio).Sum() - aux - DataSeccion.Distinct(new ZALLADOR.Objetos.CompradorDataSeccionReportesDonacionID()).ToList().Where(ds => lp.Contains(ds.facturaID)).Select(ds => ds.MontoDonacion).ToList().Sum();
                }

                rt.tipopagos = tipoPagos.ToArray();


                // Collects the distinct sale days as dd/MM/yyyy strings. Each row's fecha is first
                // passed through Comun.DateTimeWithZone with the time zone stored on that row, and
                // rows are ordered before formatting so the days run earliest first.
                var canal = DataSeccion.ToList().OrderBy(X => Comun.DateTimeWithZone(X.fecha, TimeZoneInfo.FindSystemTimeZoneById(X.TimeZone))).Select(y => Comun.DateTimeWithZone(y.fecha, TimeZoneInfo.FindSystemTimeZoneById(y.TimeZone)).ToString("dd'/'MM'/'yyyy")).ToList().Distinct().ToList();
                List<VentasPorDiaReportes> ventasPorDia = new List<VentasPorDiaReportes>();
                foreach (var temp in canal)
                {
                    // Finds the invoices with any row on this day. The day total uses the same
                    // payments-minus-commissions-minus-donations rule as the MIXED entry.
                    List<int> lp = DataSeccion.Where(x => Comun.DateTimeWithZone(x.fecha, TimeZoneInfo.FindSystemTimeZoneById(x.TimeZone)).ToString("dd'/'MM'/'yyyy") == temp.ToString()).Select(y => y.facturaID).Distinct().ToList();

                    decimal ttemp = DataSeccion.ToList().Distinct(new ZALLADOR.Objetos.CompradorDataSeccionReportes()).Where(pa => lp.Contains(pa.facturaID) && pa.TipoPagoID != 4).Select(pa => pa.montoPago).Sum()
              - DataSeccion.Distinct(new ZALLADOR.Objetos.CompradorDataSeccionReportesFacturaFuncionID()).ToList().Where(ds => lp.Contains(ds.facturaID)).Join(DataTickets, ds => ds.facturafuncionID, dt => dt.FacturaFuncionID, (ds, dt) => dt.Comision).ToList().Sum()
              - DataSeccion.Distinct(new ZALLADOR.Objetos.CompradorDataSeccionReportesDonacionID()).ToList().Where(ds => lp.Contains(ds.facturaID)).Select(ds => ds.MontoDonacion).ToList().Sum();
                    ventasPorDia.Add(new VentasPorDiaReportes
                    {
                        dia = temp,
                        total = ttemp
                    });
                }

                rt.ventasPorDia = ventasPorDia.ToArray();

                // Sums the distinct type-4 payments per channel ID, using the
                // CompradorTipoPagosParaReportesPorFactura comparer.
                var tpcPorCanal = DataSeccion.Where(x => x.TipoPagoID == 4).Select(y => new TipoPagosParaReportesPorFactura
                {
                    PagoID = y.pagoID,
                    Ente = y.Canal,
                    facturaID = y.facturaID,
                    monto = y.montoPago,
                    canalID = y.CanalID
                }).Distinct(new ZALLADOR.Objetos.CompradorTipoPagosParaReportesPorFactura()).ToList().GroupBy(tl => tl.canalID,
                                                    (key, grp) => new
                                                    {
                                                        Ente = key,
                                                        Monto = grp.Sum(x => x.monto)
                                                    }
                                                ).ToList();

                // One entry per channel seen in the tickets. Cantidad counts distinct
                // invoice-function and ticket-type pairs on that channel. Monto is 0 for channel
                // IDs 19, 22 and -1; otherwise it sums the channel's positive non-type-4 payments
                // and, only when that sum is non-zero, subtracts the commissions of the channel's
                // tickets.
                rt.ventasPorCanal = DataTickets.Distinct(new ZALLADOR.Objetos.CompradorDataTicketReportesCanalId()).Select(t => new VentasPorCanalParaReportes
                {
                    Canal = t.canal,
                    CanalID = t.canalID,
                    Cantidad = DataTickets.Where(x => x.canalID == t.canalID).ToList().Distinct(new ZALLADOR.Objetos.CompradorDataTicketReportesFacturaFuncionIdTipoEntradaId()).Count(),
                    Monto = t.canalID != 19 && t.canalID != 22 && t.canalID != -1 ? (DataSeccion.Where(y => y.montoPago > 0 && y.TipoPagoID != 4).ToList().Distinct(new ZALLADOR.Objetos.CompradorDataSeccionReportes()).Where(x => x.CanalID == t.canalID).ToList().Select(x => x.montoPago).Sum()
                        != 0 ? DataSeccion.Where(y => y.montoPago > 0 && y.TipoPagoID != 4).ToList().Distinct(new ZALLADOR.Objetos.CompradorDataSeccionReportes()).Where(x => x.CanalID == t.canalID).ToList().Select(x => x.montoPago).Sum() - DataSeccion.ToList().Distinct(new ZALLADOR.Objetos.CompradorDataSeccionReportesFacturaFuncionID()).ToList().Where(x => x.CanalID == t.canalID).Join(DataTickets, ds => ds.facturafuncionID, dt => dt.FacturaFuncionID, (ds, dt) => dt.Comision).Select(x => x).Sum() : DataSeccion.Where(y => y.montoPago > 0 && y.TipoPagoID != 4).ToList().Distinct(new ZALLADOR.Objetos.CompradorDataSeccionReportes()).Where(x => x.CanalID == t.canalID).ToList().Select(x => x.montoPago).Sum()) : 0
                }).ToList().ToArray();


                // One detail row per invoice-function: ticket count, price total minus commission
                // total, first seat, and its section and zone. The next step drops rows with no
                // fetched tickets.
                rt.detalleVentasPorZona = DataSeccion.Distinct(new ZALLADOR.Objetos.CompradorDataSeccionReportesFacturaFuncionID()).ToList().Select(ds => new DetalleVentaReportes
                {
                    CantidadTickets = DataTickets.Where(x => x.FacturaFuncionID == ds.facturafuncionID).Count(),
                    facturaFuncionID = ds.facturafuncionID,
                    monto = DataTickets.Where(x => x.FacturaFuncionID == ds.facturafuncionID).Sum(x => x.Precio) - DataTickets.Where(x => x.FacturaFuncionID == ds.facturafuncionID).Sum(x => x.Comision),
                    Puesto = DataTickets.Where(x => x.FacturaFuncionID == ds.facturafuncionID).Select(x => x.puesto).FirstOrDefault(),
                    SeccionID = ds.Seccionid,
                    SeccionNombre = ds.SeccionNombre,
                    ZonaID = ds.Zonaid,
                    ZonaNombre = ds.ZonaNombre

                }).ToList().Distinct(new ZALLADOR.Objetos.CompradorDetalleVentaReportes()).ToArray();




                rt.detalleVentasPorZona = rt.detalleVentasPorZona.Where(X => X.CantidadTickets > 0).ToArray();


                // fechaInicial is the earliest date from the unfiltered query rows, or the current
                // UTC time when the query returned none.
                if (net.ToList().Count() == 0) rt.fechaInicial = DateTime.UtcNow;
                else rt.fechaInicial = net.OrderBy(x => x.fecha).Select(x => x.fecha).First();

                // comisionFinanciera is always reported as 0.
                rt.configuracion = new ZALLADOR.Objetos.Configuracion
                {
                    comisionFinanciera = 0
                };
                return rt;
            }
            catch (WebFaultException<ZALLADOR.Objetos.Error>)
            {
                // Validation faults are rethrown unchanged so their 2001 or 2002 codes reach the
                // caller.
                throw;
            }
            catch (Exception err)
            {
                // Any other failure becomes a 400 fault with code 0 and the exception message.
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 0;
                er.Message = err.Message;
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.BadRequest);
            }
            finally { _db.Dispose(); }
        }
        #endregion

    }
}
