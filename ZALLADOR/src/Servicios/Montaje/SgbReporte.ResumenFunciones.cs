/*
 * Builds a sales summary for a chosen set of functions over an optional date range: sales by
 * section and ticket type, availability, promo codes, totals per payment type and totals per
 * channel. The request gives a JSON array of function IDs, a user ID and optional day/month/year
 * bounds. DashBoardSalesSP1 supplies sale rows, and DashBoardSalesSP2 supplies ticket rows keyed
 * by the facturafuncion IDs of the filtered sale rows. Sale rows are converted to their own time
 * zones and filtered by date before tickets are fetched, and tickets then take their channel from
 * those rows, so that order must be kept. Several equality comparers decide which duplicate rows
 * are dropped before each sum.
 */
using ZALLADOR.Interfaces;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Policy;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Web;
using System.Web.Configuration;
using System.Web.UI;
using TM.Resources;
using static ZALLADOR.Model.Clasificacion;
using static ZALLADOR.Objetos.Enumeracion;
using Configuracion = ZALLADOR.Objetos.Configuracion;
using TipoEntrada = ZALLADOR.Objetos.TipoEntrada;

namespace ZALLADOR.Servicios.Montaje 
{
    public partial class SgbReporte
    {
          /// <summary>
          /// POST endpoint; every fault it raises is BadRequest, with code 2001 or 2002 for
          /// validation and code 0 for any other exception.
          /// </summary>
          [WebInvoke(UriTemplate = "ResumendeVentasPorFuncionesNEW", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ResumenVentaPorFuncionesParaReportes ResumendeVentasPorFuncionesNEW(NameValueCollection nvc)
        {
            // Only the origin header is added, and it is added before any validation.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");

            ResumenVentaPorFuncionesParaReportes resumen = new ResumenVentaPorFuncionesParaReportes();
            DateTime currentDate = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day);
            //convierte string de Ids de funciones en array de ints
            string htmlfuncionesID = ((nvc != null && nvc.HasKeys()) ? nvc["funcionesID"] : string.Empty);
            string htmlDesde = ((nvc != null && nvc.HasKeys()) ? nvc["Desde"] : string.Empty);
            string htmlHasta = ((nvc != null && nvc.HasKeys()) ? nvc["Hasta"] : string.Empty);
            string htmlUsuarioId = ((nvc != null && nvc.HasKeys()) ? nvc["UsuarioID"] : string.Empty);
            try
            {
                // funcionesID and UsuarioID are required; Desde and Hasta may be omitted.
                if (string.IsNullOrEmpty(htmlfuncionesID)) throw new WebFaultException<Error>(new Error() { Code = 2001, Message = "Faltó definir el parametro\u00A0(funcionesID)." }, System.Net.HttpStatusCode.BadRequest);
                if (string.IsNullOrEmpty(htmlUsuarioId)) throw new WebFaultException<Error>(new Error() { Code = 2001, Message = "Faltó definir el parametro\u00A0(UsuarioID)." }, System.Net.HttpStatusCode.BadRequest);
                int UsuarioID = 0;
                // Without Desde the lower bound is the smallest SQL Server datetime, and without
                // Hasta the upper bound is the current UTC time.
                DateTime FechaD = System.Data.SqlTypes.SqlDateTime.MinValue.Value,
                         FechaH = DateTime.UtcNow;

                if (htmlDesde != string.Empty)
                {
                    try
                    {
                        // The text is split on '/' as day/month/year, so the third piece is the
                        // year. Fewer than three pieces or non-numeric parts throw and become the
                        // 2002 fault. The bound is then moved one day earlier.
                        FechaD = new DateTime(int.Parse(htmlDesde.Split('/')[2]), int.Parse(htmlDesde.Split('/')[1]), int.Parse(htmlDesde.Split('/')[0]));
                        FechaD = FechaD.AddDays(-1);
                    }
                    catch
                    {
                        throw new WebFaultException<Error>(new Error() { Code = 2002, Message = "el parametro\u00A0(desde) tiene un formato errado." }, System.Net.HttpStatusCode.BadRequest);
                    }
                }
                if (htmlHasta != string.Empty)
                {
                    try
                    {
                        // Uses the same day/month/year parsing; this bound moves one day later, so
                        // both ends of the range are widened by a day.
                        FechaH = new DateTime(int.Parse(htmlHasta.Split('/')[2]), int.Parse(htmlHasta.Split('/')[1]), int.Parse(htmlHasta.Split('/')[0]));
                        FechaH = FechaH.AddDays(1);
                    }
                    catch
                    {
                        throw new WebFaultException<Error>(new Error() { Code = 2002, Message = "el parametro\u00A0(hasta) tiene un formato errado." }, System.Net.HttpStatusCode.BadRequest);
                    }
                }

                int[] funciones;
                try
                {
                    // Expects a JSON array of integers such as [12, 15]; anything else becomes the
                    // 2002 fault.
                    funciones = JsonConvert.DeserializeObject<int[]>(htmlfuncionesID);
                }
                catch
                {
                    throw new WebFaultException<Error>(new Error() { Code = 2002, Message = "el parametro\u00A0(funcionesID) tiene un formato errado." }, System.Net.HttpStatusCode.BadRequest);
                }
                try
                {
                    // TryParse does not throw, so a non-numeric UsuarioID leaves the value at 0
                    // and the request proceeds with user 0.
                    int.TryParse(htmlUsuarioId, out UsuarioID);
                }
                catch
                {
                    throw new WebFaultException<Error>(new Error() { Code = 2002, Message = "el parametro\u00A0(UsuarioID) tiene un formato errado." }, System.Net.HttpStatusCode.BadRequest);
                }

                using (DatabaseDataContext data = new DatabaseDataContext())
                {
                    //obtengo las funciones del usuario en sesión.
                    List<int> lFuncionesPorUsuario = data.FuncionesByUsuarioID(UsuarioID).Where(eu => funciones.ToList().Contains((int)(eu.ID ?? 0))).Select(eu => (int)eu.ID).ToList();
                    // Sale rows for the requested functions between the bounds. Null CanalID,
                    // CodeId, descuento and PromoCodeID become 0, and descuentoPorcentual is true
                    // only when the value is present and parses to a non-zero integer.
                    List<DataSeccionReportes> DataSeccionTodas = data.DashBoardSalesSP1(UsuarioID, FechaD, FechaH, ConvertIntArrayToString(funciones)).Select(ff => new DataSeccionReportes() { FuncionID = ff.FuncionID, SeccionNombre = ff.SeccionNombre, Seccionid = ff.SeccionID, facturafuncionID = ff.FacturaFuncionID, monto = ff.Monto, TipoPagonombre = ff.TipoPagoNombre, TipoPagoID = ff.TipoPagoID, CanalID = ff.CanalID ?? 0, Canal = ff.Canal, codeID = ff.CodeId ?? 0, Order = ff.order, CantidadDisponible = ff.CantidadDisponible, CantidadAsisgnada = ff.CantidadAsignada, disponibilidadID = ff.disponibilidadID, codigo = ff.codigo, descuento = ff.descuento ?? 0, descuentoPorcentual = ff.descuentoPorcentual.HasValue ? (int.Parse(ff.descuentoPorcentual.ToString()) == 0 ? false : true) : false, PromoCodeID = ff.PromoCodeID ?? 0, montoPago = ff.Monto, facturaID = ff.facturaID, pagoID = ff.pagoID, TimeZone = ff.TimeZone, fecha = ff.fecha, funcionID = ff.FuncionID, nombreCliente=ff.NombreCliente, funcionfecha=ff.FuncionFecha, facturaFuncionMonto=ff.Monto, ZonaNombre = ff.ZonaNombre, Zonaid = ff.ZonaID }).ToList();
                    // Sale and function dates are converted with DateTimeWithZone using each row's
                    // own TimeZone; an ID unknown to FindSystemTimeZoneById throws and ends as the
                    // code 0 fault.
                    DataSeccionTodas.ForEach(x => x.fecha = x.fecha.DateTimeWithZone(TimeZoneInfo.FindSystemTimeZoneById(x.TimeZone)));
                    DataSeccionTodas.ForEach(x => x.funcionfecha = x.funcionfecha.DateTimeWithZone(TimeZoneInfo.FindSystemTimeZoneById(x.TimeZone)));

                    List<DataSeccionReportes> DataSeccion;
                    // The in-memory date filter runs only when a bound was sent, and compares the
                    // converted fecha against the widened bounds.
                    if (htmlHasta != string.Empty || htmlDesde != string.Empty)
                        DataSeccion = DataSeccionTodas.Where(x => x.fecha <= FechaH && x.fecha >= FechaD).ToList().Distinct().ToList();
                    else
                        DataSeccion = DataSeccionTodas.ToList().Distinct().ToList();

                    List<DataTicketReportes> DataTickets = new List<DataTicketReportes>();
                    // Tickets are fetched only for the distinct facturafuncion IDs of the filtered
                    // rows.
                    DataTickets.AddRange(data.DashBoardSalesSP2(
                        ConvertIntArrayToString(DataSeccion.Select(x => x.facturafuncionID).Distinct().ToArray()))
                        .Select(t => new DataTicketReportes { FacturaFuncionID = t.facturafuncion, ID = t.ticketid, Precio = t.precio, puesto = t.puesto, TipoEntradaID = t.tipoentradaid, tipoEntradaNombre = t.TipoEntradaNombre, Zona = t.zona, Zonaid = t.zonaID })
                        .ToList());

                    // Each ticket copies Canal and CanalID from the first sale row with its
                    // facturafuncion ID; a ticket with no such row makes First throw.
                    DataTickets.ForEach(x => x.canal = DataSeccion.Where(y=>y.facturafuncionID == x.FacturaFuncionID).Select(s=>s.Canal).First());
                    DataTickets.ForEach(x => x.canalID = DataSeccion.Where(y => y.facturafuncionID == x.FacturaFuncionID).Select(s => s.CanalID).First());

                    List<DataSeccionReportes> Unicos = DataSeccion.Distinct(new CompradorDataSeccionReportes()).ToList();
                    
                    // Keeps one sale row per zone as judged by CompradorDataSeccionReportesZonaID;
                    // each such row drives one section entry below.
                    List<DataSeccionReportes> ZonasDataSeccion = DataSeccion.Distinct(new CompradorDataSeccionReportesZonaID()).ToList();

                    List<VentasPorSeccionParaReportes> ventasPorSeccionParaReportes = new List<VentasPorSeccionParaReportes>();
                    foreach(DataSeccionReportes item in ZonasDataSeccion)
                    {
                        // Rows with the same zone name, one per facturafuncion; their zone IDs
                        // select the ticket types offered in that zone.
                        List<DataSeccionReportes> ListTipoEntradasPorZona = DataSeccion.Where(x => x.ZonaNombre == item.ZonaNombre).Distinct(new CompradorDataSeccionReportesFacturaFuncionID()).ToList();

                        // Ticket types for those zones are tagged with the zone name and
                        // deduplicated by ComparadorTipoEntradaPorPrecioNombreZona.
                        IEnumerable<TipoEntrada> tipoEntradassPorZona = data.ObtenerTipoentradasPorZonaID(ConvertIntArrayToString(ListTipoEntradasPorZona.Select(x => x.Zonaid).ToArray())).Select(te => new TipoEntrada { ID = te.ID, Nombre = te.Nombre, Precio = te.Precio, Zona = item.ZonaNombre }).ToList().Distinct(new ComparadorTipoEntradaPorPrecioNombreZona());

                        // Ticket counts match on type name, price and zone name together and count
                        // distinct ticket IDs. Types with no sales stay listed with 0, and entries
                        // are ordered by name, then price.
                        VentasPorSeccionParaReportes VentasPorSeccionParaReporteItem = new VentasPorSeccionParaReportes()
                        {
                             Seccionid = item.Zonaid,
                              SeccionNombre = item.ZonaNombre,
                               entradas = tipoEntradassPorZona.Select(ds => new TiposEntradaPorSeccionParaReportes
                               {
                                   CantidadTickets = DataTickets.Where(x => x.tipoEntradaNombre==ds.Nombre && ds.Precio==x.Precio && ds.Zona==x.Zona).Select(y => y.ID).Distinct().Count(),
                                   NombreTipoentrada = ds.Nombre,
                                   precio = ds.Precio,
                                   tipoentradaID = ds.ID
                               }).ToList().OrderBy(x => x.NombreTipoentrada).ThenBy(y => y.precio).ToArray()
                            
                        };

                        ventasPorSeccionParaReportes.Add(VentasPorSeccionParaReporteItem);
                    }



                    resumen.Secciones = ventasPorSeccionParaReportes.ToArray();
                    // One row per disponibilidadID, so each availability record is counted once.
                    IEnumerable<DataSeccionReportes> disponibilidades = (from test in DataSeccion group test by test.disponibilidadID into grp select grp.First());
                    // Functions that belong to the user and were requested but have no sale rows
                    // in range; their availability is read directly from the Disponibilidads
                    // table.
                    IEnumerable<int> funcionesSinVentas = lFuncionesPorUsuario.Except(DataSeccion.Select(x => x.FuncionID).ToList().Distinct().ToList());
                    int dd = 0;
                    List<int> sum = data.Disponibilidads.Where(dis => funcionesSinVentas.Contains(dis.FuncionID)).Select(dis => dis.CantidadDisponible).ToList();
                    // Summing is skipped for an empty list, which leaves dd at 0.
                    if (sum.Count() != 0)
                        dd = sum.Sum();

                    // Example: sale rows with availabilities 40 and 60, plus an unsold function
                    // with 100, give Disponibilidad 200. Vendidos counts every ticket row
                    // returned, without deduplication.
                    resumen.disponibilidad = new DisponiblidadTodasFunciones()
                    {
                        Disponibilidad = disponibilidades.Sum(x => x.CantidadDisponible) + dd,
                        Vendidos = DataTickets.Count()
                    };

                    // Payment type 4 amounts, with duplicate rows removed by
                    // CompradorDataSeccionReportes before summing.
                    resumen.MontoPromocion = DataSeccion.Where(x => x.TipoPagoID == 4).ToList().Distinct(new CompradorDataSeccionReportes()).ToList().Sum(y => y.montoPago);



                    // Distinct non-zero promo code IDs; rows with PromoCodeID 0 carry no code.
                    List<int> ListCodigos = DataSeccion.Where(y => y.PromoCodeID != 0).Select(x => x.PromoCodeID).Distinct().ToList();
                    List<ResumenPromoCodesParaReportes> codigos = new List<ResumenPromoCodesParaReportes>();
                    foreach (int tpc1 in ListCodigos)
                    {
                        List<DataSeccionReportes> p = DataSeccion.Where(y => y.PromoCodeID == tpc1).ToList();

                        // Code text and discount come from the code's first row. Cantidad counts
                        // distinct payments, and total sums payment amounts after duplicate rows
                        // are removed.
                        codigos.Add(new ResumenPromoCodesParaReportes
                        {
                            Codigo = p.First().codigo,
                            Cantidad = p.Select(x => x.pagoID).ToList().Distinct().Count(),
                            Porcentual = p.First().descuentoPorcentual,
                            Valor = p.First().descuento,
                            total = p.Distinct(new CompradorDataSeccionReportes()).Select(x => x.montoPago).Sum(),
                            PromoCodeID = tpc1
                        });
                    }

                    resumen.promocodes = codigos.ToArray();

                    // For each invoice, passes its ID, the count of distinct payment types other
                    // than 4 among rows with montoPago above -1, and its first payment type other
                    // than 4 (0 when there is none).
                    var DataSeccionAgrupados1 = from record in DataSeccion
                                                group record by record.facturaID into grp
                                                select new si<int, int, int>(grp.Key, grp.Where(p1 => p1.montoPago > -1 && p1.TipoPagoID != 4).Select(item => item.TipoPagoID).ToList().Distinct().Count(), grp.Where(p1 => p1.TipoPagoID != 4).Select(p1 => p1.TipoPagoID).FirstOrDefault());


                    // Payment types that were the only type besides 4 on at least one invoice;
                    // each gets its own line. Example: an invoice paid with types 1 and 2 counts
                    // as MIXED, while an invoice paid only with type 1 makes type 1 appear.
                    int[] _tipoPagos = DataSeccionAgrupados1.Where(x => x.pagosDistintos == 1 && x.tipoPagoID != 4).Select(x => x.tipoPagoID).Distinct().ToArray();
                    List<TipoPagosParaReportes> TipoPagosParaReportesList = DataSeccion.Where(y => y.TipoPagoID != 4 && _tipoPagos.Contains(y.TipoPagoID)).Select(x => new TipoPagosParaReportes { ID = x.TipoPagoID, nombre = x.TipoPagonombre.ToUpper() }).ToList().Distinct(new CompradorTipoPagosParaReportes()).ToList();
                    List<int> lpmixed = DataSeccionAgrupados1.Where(x => x.pagosDistintos > 1).Select(y => y.FacturaID).Distinct().ToList();
                    // The MIXED entry (ID 0) is always added. Its total is the non-4 payments of
                    // invoices with more than one type, minus the Comision of their tickets and
                    // their MontoDonacion, or 0 when there are no such invoices.
                    TipoPagosParaReportesList.Add(new TipoPagosParaReportes()
                    {
                        nombre = "MIXED",
                        total = lpmixed.Count != 0 ? (DataSeccion.Distinct(new CompradorDataSeccionReportes()).Where(pa => lpmixed.Contains(pa.facturaID) && pa.TipoPagoID != 4).Select(pa => pa.montoPago).Sum()
                       - DataSeccion.Distinct(new CompradorDataSeccionReportesFacturaFuncionID()).Where(ds => lpmixed.Contains(ds.facturaID)).ToList().Join(DataTickets, ds => ds.facturafuncionID, dt => dt.FacturaFuncionID, (ds, dt) =>
                            dt.Comision).ToList().Sum()
                       - DataSeccion.Distinct(new CompradorDataSeccionReportesDonacionID()).Where(ds => lpmixed.Contains(ds.facturaID)).Select(ds => ds.MontoDonacion).ToList().Sum())
                       : 0,
                        ID = 0

                    });

                    // For each single-type payment method, the total is the price sum of tickets
                    // on invoices paid only with it, minus the type 4 payments on those invoices
                    // (one per pagoID) and their MontoDonacion.
                    foreach (int ttt in _tipoPagos)
                    {
                        List<DataTicketReportes> Temp = DataTickets.Distinct().ToList();
                        List<int> lp = DataSeccionAgrupados1.Where(x => x.tipoPagoID == ttt && x.pagosDistintos == 1).Select(y => y.FacturaID).Distinct().ToList();
                        List<int> temp1 = DataSeccion.Where(x => x.TipoPagoID == ttt && lp.Contains(x.facturaID)).Select(y => y.facturafuncionID).Distinct().ToList();
                        List<DataTicketReportes> temp = Temp.Where(t => temp1.Contains(t.FacturaFuncionID)).Distinct().ToList();
                        var donaciones = DataSeccion.Where(x => x.TipoPagoID == 4 && lp.Contains(x.facturaID)).Distinct(new CompradorDataSeccionReportesPagoID()).ToList().Select(x => x.montoPago).Sum();
                        // The entry is found by ID in the list built above; First throws if no
                        // entry has that ID.
                        TipoPagosParaReportesList.Where(x => x.ID == ttt).First().total =
                             temp.Select(x => x.Precio).Sum()
                              - donaciones
                              - DataSeccion.Distinct(new CompradorDataSeccionReportesDonacionID()).Where(ds => lp.Contains(ds.facturaID)).ToList().Select(ds => ds.MontoDonacion).Sum();
                    }
                    resumen.tipopagos = TipoPagosParaReportesList.ToArray();


                    // Payment type 4 amounts summed per channel ID, after duplicate payments are
                    // removed; each channel's sum is subtracted from that channel's ticket total.
                    List<sj<int, decimal>> tpc = DataSeccion.Where(x => x.TipoPagoID == 4).Select(y => new TipoPagosParaReportesPorFactura() { PagoID = y.pagoID, Ente = y.Canal, facturaID = y.facturaID, monto = y.montoPago, canalID = y.CanalID }).Distinct().ToList().Distinct(new CompradorTipoPagosParaReportesPorFactura()).GroupBy(tl => tl.canalID).Select(grp => new sj<int, decimal>(grp.Key, grp.Sum(x => x.monto))).ToList();
                    // One entry per channel. CantidadTickets counts distinct ticket IDs with that
                    // channel name, and total sums the Precio of that channel's ticket rows minus
                    // its type 4 sum. Example: two tickets of 50 and type 4 payments of 20 give
                    // 80.
                    resumen.ventasPorCanal = DataTickets.Distinct(new CompradorDataTicketReportesCanal()).Select(record => new VentasPorCanalParaReportes()
                    {
                        Canal = record.canal,
                        CantidadTickets = DataTickets.Where(x => x.canal == record.canal).Select(t => t.ID).Distinct().Count(),
                        total = DataTickets.Where(y => y.canalID == record.canalID && DataTickets.Where(x => x.canalID == record.canalID).Select(t => t.ID).Distinct().Contains(y.ID)).Select(item => item.Precio).ToList().Sum()
                        - (tpc.Where(x => x.canal == record.canalID).ToList().Count > 0 ? tpc.Where(x => x.canal == record.canalID).First().Monto : 0)
                    }).ToArray();

                    // The first date comes from all converted rows, before the range filter, and
                    // falls back to the current UTC time when there are none.
                    if (DataSeccionTodas.ToList().Count() == 0) 
                        resumen.fechaInicial = DateTime.UtcNow;
                    else 
                        resumen.fechaInicial = DataSeccionTodas.Select(x => x.fecha).OrderBy(y => y).First();


                    // Financial commission is always reported as 0.
                    resumen.configuracion = new Configuracion()
                    {
                        comisionFinanciera = 0
                    };
                    return resumen;

                }
            }
            catch (WebFaultException<Error>)
            {
                throw;
            }
            catch (Exception e)
            {
                // Any other error, including a database failure or an unknown time zone, becomes a
                // BadRequest fault with code 0 and the exception message.
                Error err = new Error();
                err.Code = 0;
                err.Message = e.Message;
                throw new WebFaultException<Error>(err, System.Net.HttpStatusCode.BadRequest);
            }
           
        }
    }
}
