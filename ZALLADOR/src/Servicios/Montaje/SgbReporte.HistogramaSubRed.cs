/*
 * Builds sales-report data for service operations on the partial SgbReporte class. Three histogram
 * operations call one sub-network stored procedure, differing only in the mode argument (1, 2 or
 * 3). Each groups the rows by date and returns a row count and an amount sum for every date.
 * planEmergencia loads invoice rows with their tickets and payments and moves each sale time into
 * that row's own time zone. It keeps only active, non-courtesy tickets, then aggregates by event,
 * channel, payment type or sale date according to funcionID, removing duplicate tickets and
 * payments with comparers before summing. Each operation opens and disposes its own data context,
 * and the two constants are the only shared state.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using SGB.Datos;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Web;
using static TM.Resources.CommonEnum;


namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbReporte
    {
        /// <summary>
        /// Ticket status that planEmergencia keeps. Rows with any other status are dropped before
        /// aggregation, including rows whose null status was defaulted to 0.
        /// </summary>
        private const int StatusTicketActivo = 4;
        /// <summary>
        /// Payment type handled apart from the rest. The by-event total subtracts these payments
        /// from ticket prices, while the channel, payment-type and date totals leave them out of
        /// the payments they add up.
        /// </summary>
        private const int TipoPagoPuntoDigital = 4;

        #region 

        /// <summary>
        /// Returns one entry per distinct date from the procedure called with mode 1. Cantidad
        /// counts every row in a date's group, because the Select turns each row into a boolean and
        /// Count counts them all whatever their value. For three rows on one date with amounts 10,
        /// 20 and 5, the entry has Cantidad 3 and Monto 35. Ordering before grouping keeps the
        /// groups in ascending date order, since GroupBy emits groups in the order their first
        /// element appears.
        /// </summary>
        [OperationContract]
        public List<ReporteHistograma> obtenerHistogramaVentaDiariaPorSubRed(int CanalID)
        {
            var listaReporte = new List<ReporteHistograma>();
            using (SGBDatosModeloDataContext sgbDm = new SGBDatosModeloDataContext())
            {
               var results= sgbDm.spRptDashboard_DetalleCanalSubRed(CanalID, 1)
                 .OrderBy(t => t.obtenerFecha).Select(t => new { Fecha = t.obtenerFecha, Monto = t.Monto })
.GroupBy(g => g.Fecha, t => t).Select(g => new ReporteHistograma
{
    Fecha = g.Key,
    Cantidad = g.Select(x => x.Fecha == g.Key).Count(),
    Monto = g.Sum(x => x.Monto)
});
                // The grouping query is deferred, so this loop is what runs it. It must stay
                // inside the using block while the data context is still open. Each grouped entry
                // is copied into a new ReporteHistograma and added to the returned list.
                foreach (var result in results) {
                    var reporte = new ReporteHistograma();
                    reporte.Fecha = result.Fecha;
                    reporte.Cantidad = result.Cantidad;
                    reporte.Monto = result.Monto;
                    listaReporte.Add(reporte);
                }
            }

            // An empty list comes back when the procedure returns no rows.
            return listaReporte;
        }
        /// <summary>
        /// Works like the daily operation but passes mode 2 to the procedure; the grouping,
        /// counting and summing are the same.
        /// </summary>
        [OperationContract]
        public List<ReporteHistograma> obtenerHistogramaVentaMensualPorSubRed(int CanalID)
        {
            var listaReporte = new List<ReporteHistograma>();
            using (SGBDatosModeloDataContext sgbDm = new SGBDatosModeloDataContext())
            {
                var results = sgbDm.spRptDashboard_DetalleCanalSubRed(CanalID, 2)
                 .OrderBy(t => t.obtenerFecha).Select(t => new { Fecha = t.obtenerFecha, Monto = t.Monto })
.GroupBy(g => g.Fecha, t => t).Select(g => new ReporteHistograma
{
    Fecha = g.Key,
    Cantidad = g.Select(x => x.Fecha == g.Key).Count(),
    Monto = g.Sum(x => x.Monto)
});
                foreach (var result in results)
                {
                    var reporte = new ReporteHistograma();
                    reporte.Fecha = result.Fecha;
                    reporte.Cantidad = result.Cantidad;
                    reporte.Monto = result.Monto;
                    listaReporte.Add(reporte);
                }
            }
            return listaReporte;
        }
        /// <summary>
        /// Works like the daily operation but passes mode 3 to the procedure.
        /// </summary>
        [OperationContract]
        public List<ReporteHistograma> obtenerHistogramaVentaAnualPorSubRed(int CanalID)
        {
            var listaReporte = new List<ReporteHistograma>();
            using (SGBDatosModeloDataContext sgbDm = new SGBDatosModeloDataContext())
            {
                var results = sgbDm.spRptDashboard_DetalleCanalSubRed(CanalID, 3)
                 .OrderBy(t => t.obtenerFecha).Select(t => new { Fecha = t.obtenerFecha, Monto = t.Monto })
.GroupBy(g => g.Fecha, t => t).Select(g => new ReporteHistograma
{
    Fecha = g.Key,
    Cantidad = g.Select(x => x.Fecha == g.Key).Count(),
    Monto = g.Sum(x => x.Monto)
});
                foreach (var result in results)
                {
                    var reporte = new ReporteHistograma();
                    reporte.Fecha = result.Fecha;
                    reporte.Cantidad = result.Cantidad;
                    reporte.Monto = result.Monto;
                    listaReporte.Add(reporte);
                }
            }

            return listaReporte;

        }

        #endregion
        

        /// <summary>
        /// Loads invoice rows filtered by range, company, event and function, and returns one
        /// DetalleGeneralVenta per group of the aggregation that funcionID selects. funcionID both
        /// filters the query and picks the switch case. A value matching no case returns an empty
        /// list.
        /// </summary>
        [OperationContract]
                public List<DetalleGeneralVenta> planEmergencia(DateTime fechaInicio, DateTime fechaFin,
                    string tipofecha, int idEmpresa, int eventoID, int funcionID)
                {
                    var NuevoReporte = new List<DetalleGeneralVenta>();
                    using (var dc = new DataClassReportesDataContext())
                    {
                            var resultados = dc.DashBoardFacturasConTickets(fechaInicio, fechaFin, idEmpresa, eventoID, funcionID, tipofecha);
                        // Each row becomes one FacturaParaReporte, with nullable columns defaulted
                        // to zero or false. It also gets one-element Tickets and Pago arrays, so
                        // the groups below can flatten them with SelectMany and remove duplicates.
                        // A row without a ticket yields a ticket with ID 0, price 0 and commission
                        // 0.
                        var listaFacturas = resultados.
                            Select(p => new FacturaParaReporte
                            {
                                FacturaFuncionID = p.FacturaFuncionID,
                                EventoID = p.EventoID,
                                FacturaID = p.FacturaID,
                                NombreEvento = p.NombreEvento,
                                FuncionID = p.FuncionID,
                                TimeZoneNombre = p.TimeZoneNombre,
                                FechaVenta = p.FechaVenta,
                                Canal = p.canal,
                                MontoDonacion = p.MontoDonacion.GetValueOrDefault(),
                                PagoID = p.pagoId,
                                pagoMonto = p.Monto,
                                TipoPagoID = p.TipoPagoID,
                                TipoPagoNombre = p.TipoPago,
                                TicketID = p.TicketID.GetValueOrDefault(),
                                Precio = p.Precio.GetValueOrDefault(),
                                Comision = p.Comision.GetValueOrDefault(),
                                StatusID = p.TicketStatusid.GetValueOrDefault(),
                                esCortesia = p.TicketCortesia.GetValueOrDefault(),
                                Tickets = new[] { new Objetos.Ticket { ID = p.TicketID.GetValueOrDefault(), PrecioBase = p.Precio.GetValueOrDefault(), Comision = p.Comision.GetValueOrDefault() } },
                                Pago = new[] { new Objetos.Pago { ID = p.pagoId, Monto = p.Monto, TipoPagoID = p.TipoPagoID, TipoPago = p.TipoPago } }
                            }).ToList();
                        // Converts each sale time into the row's named time zone.
                        // FindSystemTimeZoneById throws when the name is not a known system zone.
                        // This step runs before the status filter, so every returned row's zone
                        // name must resolve, even on rows the next line drops.
                        listaFacturas.ForEach(p => p.FechaVenta = Comun.DateTimeWithZone(p.FechaVenta, TimeZoneInfo.FindSystemTimeZoneById(p.TimeZoneNombre)));
                        // Every aggregation below sees only active, non-courtesy tickets.
                        listaFacturas = listaFacturas.Where(p => p.StatusID == StatusTicketActivo && p.esCortesia == false).ToList();
                        switch (funcionID)
                        {
                            case (int)PlantillaFiltroReporteFuncion.PorEvento:
                                {
                                    // Groups by event, taking the name from the first row. Tickets
                                    // are counted once each across the whole event. MontoTotal
                                    // works invoice by invoice: distinct ticket base prices, minus
                                    // the invoice's donation and its distinct punto-digital
                                    // payments. Example: tickets at 100 and 50, donation 10 and a
                                    // punto-digital payment of 20 give 150 − 30 = 120.
                                    var grp = from facturas in listaFacturas
                                              group facturas by facturas.EventoID into facp
                                              select new DetalleGeneralVenta
                                              {
                                                  ID = facp.Key,
                                                  Nombre = facp.Select(x => x.NombreEvento).First(),
                                                  CantidadTickets = facp.SelectMany(x => x.Tickets).Distinct(new ComparadorTicket()).Count(),
                                                  MontoTotal = facp.GroupBy(x => x.FacturaID).Sum(f => f.SelectMany(x => x.Tickets).Distinct(new ComparadorTicket()).Sum(y => y.PrecioBase) - (f.First().MontoDonacion + f.SelectMany(x => x.Pago).Distinct(new ComparadorPago()).Where(y => y.TipoPagoID == TipoPagoPuntoDigital).Sum(z => z.Monto)))
                                              };
                                    NuevoReporte = grp.ToList();
                                }
                                break;
                            case (int)PlantillaFiltroReporteFuncion.PorCanal:
                                {
                                    // Collapses the rows to one entry per invoice. Sale time,
                                    // channel and donation come from the invoice's first row;
                                    // tickets and payments are deduplicated.
                                    var factor = listaFacturas.GroupBy(p => p.FacturaID).Select(z => new
                                    {
                                        key = z.Key,
                                        FechaVenta = z.Select(zz => zz.FechaVenta).First(),
                                        TimeZoneNombre = z.Select(zz => zz.TimeZoneNombre).First(),
                                        Canal = z.Select(zz => zz.Canal).First(),
                                        TicketsDistintos = z.SelectMany(k => k.Tickets).ToList().Distinct(new ComparadorTicket()).ToArray(),
                                        Pagos = z.SelectMany(k => k.Pago).ToList().Distinct(new ComparadorPago()).ToArray(),
                                        MontoDonacion = z.Select(zz => zz.MontoDonacion).First()
                                    });


                                    var listadoFacturasUnicas = factor.Select(tp => new
                                    {
                                        FacturaID = tp.key,
                                        FechaVenta = tp.FechaVenta.ToShortDateString(),//zona horaria
                                        tp.Canal,
                                        Tickets = tp.TicketsDistintos,
                                        tp.Pagos,
                                        tp.MontoDonacion

                                    });


                                    // Groups invoices by channel and adds up their distinct ticket
                                    // counts. Each invoice contributes its payments other than
                                    // punto-digital, minus its donation and ticket commissions.
                                    // Example: a card payment of 200 plus a punto-digital payment
                                    // of 30, donation 5 and commissions 15 give 200 − 20 = 180.
                                    var listadoReportePorCanal = listadoFacturasUnicas.GroupBy(tp => tp.Canal).Select(grp => new DetalleGeneralVenta
                                    {

                                        Nombre = grp.Select(x => x.Canal).First(),
                                        CantidadTickets = grp.Sum(x => x.Tickets.Count()),
                                        MontoTotal = grp.Sum(x => x.Pagos.Where(z => z.TipoPagoID != TipoPagoPuntoDigital).Sum(y => y.Monto) - (x.MontoDonacion + x.Tickets.Sum(y => y.Comision)))
                                    });

                                    NuevoReporte = listadoReportePorCanal.ToList();
                                }
                                break;
                            case (int)PlantillaFiltroReporteFuncion.PorTipoPago:
                                {
                                    // Rows paid with the punto-digital type are excluded entirely.
                                    // Rows repeat an invoice once per joined ticket and payment, so
                                    // they are grouped by invoice and payment type, and its tickets
                                    // and payments are deduplicated before anything is summed.
                                    var puntodigital = listaFacturas.Where(pa => pa.TipoPagoID != TipoPagoPuntoDigital).GroupBy(pa => new { pa.FacturaID, pa.TipoPagoID }).
                                        Select(facp => new PagosParaReportes
                                       {
                                           TipoPagoid = facp.Key.TipoPagoID,
                                           TipoPago = facp.First().TipoPagoNombre,
                                           FacturaID = facp.Key.FacturaID,
                                           Comision = facp.SelectMany(x => x.Tickets).Distinct(new ComparadorTicket()).Sum(x => x.Comision),
                                           MontoTotal = facp.SelectMany(x => x.Pago).Distinct(new ComparadorPago()).Sum(x => x.Monto),
                                           MontoDonacion = facp.First().MontoDonacion,
                                           CantidadTickets = facp.SelectMany(x => x.Tickets).Distinct(new ComparadorTicket()).Count()
                                       });

                                    // Groups the per-invoice, per-type entries by payment type,
                                    // with the name upper-cased. An invoice paid with two such
                                    // types appears in both groups. Each of those groups subtracts
                                    // that invoice's full donation and commission and counts all
                                    // its tickets.
                                    var listadoPagosPorCanal = puntodigital.GroupBy(facp => facp.TipoPagoid).Select(grp => new DetalleGeneralVenta
                                    {
                                        ID = grp.Select(x => x.TipoPagoid).First(),
                                        Nombre = grp.Select(x => x.TipoPago.ToUpper()).First(),
                                        MontoTotal = grp.Sum(x => x.MontoTotal - (x.MontoDonacion + x.Comision)),
                                        CantidadTickets = grp.Sum(x => x.CantidadTickets)

                                    });

                                    NuevoReporte = listadoPagosPorCanal.ToList();
                                }
                                break;

                            case (int)PlantillaFiltroReporteFuncion.PorFecha:
                                {

                                    // Same per-invoice collapse as the channel case: first row's
                                    // sale time, channel and donation, plus distinct tickets and
                                    // payments.
                                    var factor = listaFacturas.GroupBy(p => p.FacturaID).Select(z => new
                                    {
                                        FacturaID = z.Key,
                                        FechaVenta = z.Select(zz => zz.FechaVenta).First(),
                                        TimeZoneNombre = z.Select(zz => zz.TimeZoneNombre).First(),
                                        Canal = z.Select(zz => zz.Canal).First(),
                                        Tickets = z.SelectMany(k => k.Tickets).ToList().Distinct(new ComparadorTicket()).ToArray(),
                                        Pagos = z.SelectMany(k => k.Pago).ToList().Distinct(new ComparadorPago()).ToArray(),
                                        MontoDonacion = z.Select(zz => zz.MontoDonacion).First()
                                    });

                                    // The sale date becomes a short date string in the current
                                    // culture. Invoices on the same calendar day in their own
                                    // converted zone therefore share a key, whatever their time of
                                    // day.
                                    var listadoFacturasUnicas = factor.Select(tp => new
                                    {
                                        FacturaID = tp.FacturaID,
                                        FechaVenta = tp.FechaVenta.ToShortDateString(),
                                        tp.Canal,
                                        Tickets = tp.Tickets,
                                        tp.Pagos,
                                        tp.MontoDonacion

                                    });


                                    // DateTime.Parse reads the key back under the same current
                                    // culture, so Fecha is midnight of that day; ID and Nombre are
                                    // left unset. The total per invoice is the same as in the
                                    // channel case. Example: two invoices on one day, netting 180
                                    // and 40, give a single entry with MontoTotal 220.
                                    var listadoReportePorCanal = listadoFacturasUnicas.GroupBy(tp => tp.FechaVenta).Select(grp => new DetalleGeneralVenta
                                    {
                                        Fecha = DateTime.Parse(grp.Key),
                                        CantidadTickets = grp.Sum(x => x.Tickets.Count()),
                                        MontoTotal = grp.Sum(x => x.Pagos.Where(z => z.TipoPagoID != TipoPagoPuntoDigital).Sum(y => y.Monto) - (x.MontoDonacion + x.Tickets.Sum(y => y.Comision)))
                                    });

                                    NuevoReporte = listadoReportePorCanal.ToList();
                                }
                                break;



                        }
                        // Returned from inside the using block. Every aggregation was materialised
                        // with ToList first, so nothing still depends on the data context.
                        return NuevoReporte;
                    }
                }   
       
    }
}
