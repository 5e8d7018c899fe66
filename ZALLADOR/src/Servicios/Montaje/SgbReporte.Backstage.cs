/*
 * Builds the data behind the backstage sales reports from ticket and section rows loaded through
 * DBHelper, from a stored procedure and from a LINQ data context. Two aggregators turn
 * per-entry-type sales rows into per-zone totals. Each returns a first set in the rows' own
 * currency and a second set labelled USD in one array. The detail builders load tickets and
 * DataSeccion rows for the given functions, narrow them by date window, email and order, and key
 * everything by FacturaFuncionID, emitting one row per ticket with per-factura totals repeated on
 * each. The transaction builders reuse ReportesObtenerDetalleVenta to pick facturas, then reload
 * the unfiltered tickets to break each factura down by entry type.
 */
using VELMERO.Interfaces;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using AuthorizeNet.Api.Controllers.Bases;
using Clifton.Payment;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Web;
using System.Windows.Input;


namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbReporte
    {
        #region VENTAS # SELL REPORT CONTROLLER
        /// <summary>
        /// Each input row seeds one entry whose totals are recomputed over all matching rows, so
        /// rows sharing a zone carry identical totals. The Distinct with
        /// ComparadorSellReportController is applied to drop those repeats. Any exception is passed
        /// on to the caller.
        /// </summary>
        public DashboardTicketsVentasPorZona[] ObtenerVentasTotalesSegunBackstageTicketsVentaPorZonaResults(List<BackstageTicketVentaPorZonaResult> backstageTicketVentaPorZonaResults)
        {
            try
            {
                // First set, in the row's own currency, keyed by zona and iso. Monto sums precio
                // times cantidadticket, and a null quantity counts as 0. For example, (VES, precio
                // 400, qty 3) and (VES, precio 400, qty 2) in one zone give Monto 2000 and Tickets
                // 5. Only rows whose dolares equals zero count, and a null dolares fails that
                // test, so the direct cast of dolares in the entry-type projection never sees
                // null. A zone whose rows are all dollar-priced still gets an entry, with zero
                // totals and no entry types.
                var ventaspais = (from z in backstageTicketVentaPorZonaResults
                                  select new DashboardTicketsVentasPorZona()
                                  {
                                      // Zone identity fields are copied from the seeding row,
                                      // while Monto, Tickets and tipoEntrada are gathered from
                                      // every row with the same zona and iso.
                                      ISO = z.iso,
                                      Zona = z.zona,
                                      ZonaNombreOpcional = z.ZonaNombreOpcional,
                                      ZonaId = z.ZonaId,
                                      ZonaPadreId = z.ZonaPadreId,
                                      Monto = backstageTicketVentaPorZonaResults
                                          .Where(x => x.zona == z.zona && x.iso == z.iso && x.dolares == 0)
                                          .Sum(y => (y.precio * (decimal)(y.cantidadticket ?? 0))),
                                      Tickets = backstageTicketVentaPorZonaResults
                                          .Where(x => x.zona == z.zona && x.iso == z.iso && x.dolares == 0)
                                          .Sum(y => y.cantidadticket ?? 0),
                                      tipoEntrada = backstageTicketVentaPorZonaResults
                                          .Where(te => te.zona == z.zona && te.iso == z.iso && te.dolares == 0)
                                          .Select(te => new TiposEntradaPorZonaBackstage()
                                          {
                                              ID = te.tipoentradaid,
                                              CantidadTickets = te.cantidadticket ?? 0,
                                              NombreTipoentrada = te.tipoentradanombre,
                                              precio = te.precio,
                                              precioDolares = (decimal)te.dolares,
                                              ISO = te.iso,
                                              total = (decimal)(te.cantidadticket ?? 0) * te.precio,
                                              totalDolares = (decimal)(te.cantidadticket ?? 0) * (decimal)te.dolares
                                          }).ToList().Distinct(new ComparadorTiposEntradaPorZonaBackstage()).ToArray()
                                  }).Distinct(new ComparadorSellReportController()).ToList();

                // Second set, labelled USD. Seeds and sums take rows whose iso is not USD, except
                // VES rows with a positive dolares, and group by zona alone. Each row adds dolares
                // when positive, else precio, times cantidadticket; for example, rows with dolares
                // 10, qty 2 and dolares 15, qty 1 give Monto 35 and Tickets 3. Entry-type
                // CantidadTickets and total sum cantidadticket over every input row with the same
                // tipoentradaid and dolares, whatever its zone or currency. totalDolares matches
                // on tipoentradanombre instead, and two null dolares values compare equal.
                var ventaseneldolar = backstageTicketVentaPorZonaResults
                        .Where(z => (z.iso != "USD" && (z.iso == "VES" && z.dolares > 0) != true))
                                     .Select(z => new DashboardTicketsVentasPorZona()
                                     {
                                         ISO = "USD",
                                         Zona = z.zona,
                                         ZonaNombreOpcional = z.ZonaNombreOpcional,
                                         ZonaId = z.ZonaId,
                                         ZonaPadreId = z.ZonaPadreId,
                                         Monto =
                                         backstageTicketVentaPorZonaResults.Where(x => x.zona == z.zona && (x.iso != "USD" && (x.iso == "VES" && x.dolares > 0) != true))
                                         .Sum(y => ((y.dolares > 0 ? (y.dolares ?? 0) : y.precio) * (decimal)(y.cantidadticket ?? 0))),
                                         Tickets =
                                         backstageTicketVentaPorZonaResults
                                         .Where(x => x.zona == z.zona && (x.iso != "USD" && (x.iso == "VES" && x.dolares > 0) != true))
                                         .Sum(y => y.cantidadticket ?? 0),
                                         tipoEntrada = backstageTicketVentaPorZonaResults
                                         .Where(te => te.zona == z.zona && (te.iso != "USD" && (te.iso == "VES" && te.dolares > 0) != true))
                                         .Select(te => new TiposEntradaPorZonaBackstage()
                                         {
                                             ID = te.tipoentradaid,
                                             CantidadTickets = backstageTicketVentaPorZonaResults.Where(x => x.tipoentradaid == te.tipoentradaid && x.dolares == te.dolares).Sum(y => y.cantidadticket) ?? 0,
                                             NombreTipoentrada = te.tipoentradanombre,
                                             precio = (te.dolares > 0 ? te.dolares : te.precio) ?? 0,
                                             precioDolares = te.dolares ?? 0,
                                             ISO = "USD",
                                             total = (decimal)(backstageTicketVentaPorZonaResults.Where(x => x.tipoentradaid == te.tipoentradaid
                                                                                                              && x.dolares == te.dolares)
                                                                                                              .Sum(y => y.cantidadticket) ?? 0) * (te.dolares > 0 ? te.dolares : te.precio) ?? 0,
                                             totalDolares = (te.dolares ?? 0) * (decimal)(backstageTicketVentaPorZonaResults.Where(x => x.tipoentradanombre == te.tipoentradanombre && x.dolares == te.dolares).Sum(y => y.cantidadticket) ?? 0)
                                         }).ToList().Distinct(new ComparadorTiposEntradaPorZonaBackstage()).ToArray()
                                     }).Distinct(new ComparadorSellReportController()).ToList();

                // All own-currency entries come first, then the USD-labelled ones. A first-set
                // entry seeded by a USD row also carries ISO USD, so ISO alone does not tell the
                // two sets apart.
                ventaspais.AddRange(ventaseneldolar);

                return ventaspais.ToArray();
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// Builds one detail row per ticket of the sections that fall in the date window. Only
        /// facturas tied to an EventoFunciones row with a nonzero FacturaFuncionID are kept.
        /// Facturas whose event master type is Convivencia get a second row per ticket with the
        /// joined convivencia zones, and every row then receives its checklist questions and
        /// answers.
        /// </summary>
        private List<DetalleVentaReportes> ObtenerDetalleVenta(int[] funciones, DateTime FechaD, DateTime FechaH, string Email, string Order)
        {
            List<DetalleVentaReportes> DetalleVenta = new List<DetalleVentaReportes>();

            // The window is checked per section row: FechaD and FechaH pass through
            // Comun.DateTimeWithOutZone with that row's own TimeZone id before being compared with
            // tp.fecha, so rows in different zones get different bounds. Both ends are inclusive.
            // An unknown TimeZone id makes FindSystemTimeZoneById throw, which ends the whole
            // report.
            var listDataSeccion = DBHelper.ObtenerDataSeccion(funciones).Where(tp => tp.fecha >= Comun.DateTimeWithOutZone(FechaD, TimeZoneInfo.FindSystemTimeZoneById(tp.TimeZone))
                                        && tp.fecha <= Comun.DateTimeWithOutZone(FechaH, TimeZoneInfo.FindSystemTimeZoneById(tp.TimeZone))).ToList();

            // Tickets are fetched for every factura in the date window before the email and order
            // filters run. Those filters narrow DataSeccion, and then the tickets to its facturas.
            var DataTickets = DBHelper.ObtenerDatosTicket(listDataSeccion.Select(x => x.facturafuncionID).ToArray());
            // DataSeccion is the list the email and order filters shrink. listDataSeccion stays
            // whole and is what the event lookup below is built from.
            var DataSeccion = listDataSeccion;

            if (!string.IsNullOrEmpty(Email))
            {
                // Email must match exactly, using case-sensitive string equality.
                DataSeccion = DataSeccion.Where(x => x.email == Email).ToList();
            }

            if (!string.IsNullOrEmpty(Order))
            {
                // Order is accepted as the order code or as the transaction or payment id in text
                // form; for example "1042" matches a row whose pagoID is 1042.
                DataSeccion = DataSeccion.Where(x => x.Order == Order || x.transaccionID.ToString() == Order || x.pagoID.ToString() == Order).ToList();
            }

            // With neither filter set, every ticket fetched for the window stays. If a filter
            // matches nothing, temp is empty, no ticket survives and the report comes back empty.
            if (!string.IsNullOrEmpty(Email) || !string.IsNullOrEmpty(Order))
            {
                var temp = DataSeccion.Select(x => x.facturafuncionID).ToList();
                DataTickets = DataTickets.Where(x => temp.Contains(x.FacturaFuncionID)).ToList();
            }

            // Events are looked up for every section in the window, not only those left by the
            // filters; the ticket narrowing above is what limits the output.
            var listDataSeccion_Eventos = ObtenerVariosEventos(listDataSeccion.Select(x => x.eventoID).ToArray());
            // Event pairs whose function has FacturaFuncionID zero are dropped, so a ticket can
            // only qualify through a nonzero id.
            var listDataSeccion_EventosFiltrados = listDataSeccion_Eventos.Where(x => x.eventof.FacturaFuncionID != 0).ToList();
            // The lookup lets the convivencia rows join all zonaConvivencia values of a factura's
            // event pairs by its FacturaFuncionID.
            var lookupEventoFunciones = listDataSeccion_EventosFiltrados.ToLookup(x => x.eventof.FacturaFuncionID, y => y);
            // This list gates both AddRange calls: a ticket whose FacturaFuncionID is not in it
            // yields no row.
            var eventosDelUsuario = listDataSeccion_EventosFiltrados.Select(x => x.eventof.FacturaFuncionID).Distinct().ToList();

            // Per-factura values are recomputed for each ticket. A factura with ticket ID 1 at 20
            // and ID 2 at 30 gives two rows, each with CantidadTickets 2 and SubTotal 50. Dates go
            // back through Comun.DateTimeWithZone with the ticket's TimeZone. Descuento sums
            // montoPago of coupon payments after CompradorDataSeccionReportes removes repeats.
            // PromoCode joins the distinct non-empty coupon codes with commas, so "A", "A", "B"
            // become "A,B".
            DetalleVenta.AddRange(DataTickets
                .Where(f => eventosDelUsuario.Contains(f.FacturaFuncionID))
                .Select(f => new DetalleVentaReportes
                {

                    facturafuncionid = f.FacturaFuncionID,
                    tipoentrada = f.tipoEntradaNombre,
                    fecha = Comun.DateTimeWithZone(f.fecha, TimeZoneInfo.FindSystemTimeZoneById(f.TimeZone)),
                    puesto = f.puesto,
                    orden = f.Order,
                    ISO = f.ISO,
                    Status = f.status,
                    nee = f.nombreEventoEspecifico,
                    nombre = f.nombreCliente,
                    funcion = Comun.DateTimeWithZone(f.funcionfecha, TimeZoneInfo.FindSystemTimeZoneById(f.TimeZone)),
                    valor = f.Precio,
                    CantidadTickets = DataTickets.Where(t => t.FacturaFuncionID == f.FacturaFuncionID).Select(t => t.ID).ToList().Distinct().Count(),
                    SubTotal = DataTickets.Where(t => t.FacturaFuncionID == f.FacturaFuncionID).Sum(t => t.Precio),
                    Descuento = DataSeccion.Where(ds => ds.facturafuncionID == f.FacturaFuncionID && ds.TipoPagoID == (int)EnumTipoPago.Cupon).ToList()
                    .Distinct(new CompradorDataSeccionReportes()).Sum(x => x.montoPago),
                    PromoCode = string.Join<string>(",", DataSeccion.Where(y => y.facturafuncionID == f.FacturaFuncionID && y.TipoPagoID == (int)EnumTipoPago.Cupon && !String.IsNullOrEmpty(y.codigo)).Select(x => x.codigo).ToList().Distinct())
                }));


            // Convivencia facturas get a second row per ticket on top of the one added above. It
            // is identical except that puesto holds the comma-joined zonaConvivencia values from
            // the lookup. The type is the first distinct EventMasterTipo of the factura's
            // DataSeccion rows. The guard only skips work: with no filtered events,
            // eventosDelUsuario is empty and nothing would be added.
            if (listDataSeccion_EventosFiltrados.Count > 0)
            {
                DetalleVenta.AddRange(DataTickets
                     .Where(f => eventosDelUsuario.Contains(f.FacturaFuncionID) && DataSeccion.Where(d => d.facturafuncionID == f.FacturaFuncionID).Select(n => n.EventMasterTipo).ToList().Distinct().FirstOrDefault() == (int)EnumEventMasterTipo.Convivencia)
                     .Select(f => new DetalleVentaReportes
                     {
                         facturafuncionid = f.FacturaFuncionID,
                         tipoentrada = f.tipoEntradaNombre,
                         fecha = Comun.DateTimeWithZone(f.fecha, TimeZoneInfo.FindSystemTimeZoneById(f.TimeZone)),
                         puesto = string.Join<string>(",", lookupEventoFunciones[f.FacturaFuncionID].Select(s => s.zonaConvivencia)),
                         orden = f.Order,
                         ISO = f.ISO,
                         Status = f.status,
                         nee = f.nombreEventoEspecifico,
                         nombre = f.nombreCliente,
                         funcion = Comun.DateTimeWithZone(f.funcionfecha, TimeZoneInfo.FindSystemTimeZoneById(f.TimeZone)),
                         valor = f.Precio,
                         CantidadTickets = DataTickets.Where(t => t.FacturaFuncionID == f.FacturaFuncionID).Select(t => t.ID).ToList().Distinct().Count(),
                         SubTotal = DataTickets.Where(t => t.FacturaFuncionID == f.FacturaFuncionID).Sum(t => t.Precio),
                         Descuento = DataSeccion.Where(ds => ds.facturafuncionID == f.FacturaFuncionID && ds.TipoPagoID == (int)EnumTipoPago.Cupon).ToList()
                         .Distinct(new CompradorDataSeccionReportes()).Sum(x => x.montoPago),
                         PromoCode = string.Join<string>(",", DataSeccion.Where(y => y.facturafuncionID == f.FacturaFuncionID && y.TipoPagoID == (int)EnumTipoPago.Cupon && !String.IsNullOrEmpty(y.codigo)).Select(x => x.codigo).ToList().Distinct())
                     }));
            }

            // Makes one DBHelper.ObtenerChecklistFromReportDTO call per row, so a factura listed
            // for several tickets is queried once per ticket. Checklist keeps the returned order
            // and is an empty array, not null, when there are no answers.
            foreach(var item in DetalleVenta)
            {
                List<FChecklistReportDTO> listPreguntasResp = DBHelper.ObtenerChecklistFromReportDTO(item.facturafuncionid);
                item.Checklist = new CheckPreguntasRespuestas[listPreguntasResp.Count];
                for (int i = 0; i < listPreguntasResp.Count; i++)
                {
                    item.Checklist[i] = new CheckPreguntasRespuestas();
                    item.Checklist[i].Pregunta = listPreguntasResp[i].Pregunta;
                    item.Checklist[i].Respuestas = listPreguntasResp[i].Respuesta;
                }
            }
            return DetalleVenta;

        }

        /// <summary>
        /// Joins each function with its specific events for the given event ids. An event with
        /// several specific events produces one entry per pair. Any failure is passed on to the
        /// caller.
        /// </summary>
        private List<DataSeccionReportes> ObtenerVariosEventos(int[] eventos)
        {
            try
            {
                // The context is opened on DBHelper.ConnectionString, and the query runs against
                // the database only when ToList is reached.
                var db = new DatabaseDataContext(DBHelper.ConnectionString);

                // The join is inner, so an event with no EventoEspecificos row whose EventoPadreID
                // equals it yields nothing; an empty eventos array yields an empty list.
                var list = (from ef in db.EventoFunciones
                            join ees in db.EventoEspecificos
                            on ef.EventoID equals ees.EventoPadreID
                            where eventos.Contains(ef.EventoID)
                            select new DataSeccionReportes
                            {
                                // Only eventof, nee and eventoID are filled; callers read
                                // eventof.FacturaFuncionID to tie these pairs to tickets.
                                eventof = ef,
                                nee = ees,
                                eventoID = ef.EventoID
                            }).ToList();

                return list;
            }
            catch (Exception ex)
            {
                throw;
            }


        }
        #endregion
        #region ReportesMontajes
        /// <summary>
        /// Lists one row per ticket of the given functions, limited to facturas linked to an
        /// EventoFunciones entry and optionally to one preorder. There is no date window, and fecha
        /// and funcion are copied without the time zone conversion the other detail methods apply.
        /// request must not be null, since Preorden is read from it.
        /// </summary>
        public List<DetalleVentaReportes> Reportesventaxfacturaporzona(int[] funciones, Datamontajeprofiles request)

        {
            List<DetalleVentaReportes> Detalleporzona = new List<DetalleVentaReportes>();

            var DataTickets = DBHelper.ObtenerDatosTicket(funciones);

            var secciones = DBHelper.ObtenerDataSeccion(funciones);
            // Only sections whose entry type is enabled feed the per-factura fields below; the
            // event lookup still uses all sections.
            var DataSeccion = secciones.Where(x => x.tipoEntradaHabilitada).ToList();

            // Preorden matches the order code exactly, with no transaction or payment id
            // alternative.
            if (!string.IsNullOrEmpty(request.Preorden))
            {
                DataSeccion = DataSeccion.Where(x => x.Order == request.Preorden).ToList();
            }

            var temp = DataSeccion.Select(x => x.facturafuncionID).ToList();

            // Without Preorden, tickets are not narrowed to the enabled sections. A ticket whose
            // factura has no enabled section is still listed; Eventomasterid, Apiportal, nee and
            // Email fall to their defaults through FirstOrDefault, Descuento is 0 and PromoCode is
            // empty.
            if (!string.IsNullOrEmpty(request.Preorden))
            {
                DataTickets = DataTickets.Where(x => temp.Contains(x.FacturaFuncionID)).ToList();
            }

            // The event ids of the functions' sections are passed here, so the join matches
            // EventoID against these values.
            var listDataSeccion_Eventos = ObtenerVariosEventos(secciones.Select(x => x.eventoID).Distinct().ToArray());

            // A ticket appears only if its FacturaFuncionID is a nonzero one found among the
            // joined event pairs.
            var listDataSeccion_EventosFiltrados = listDataSeccion_Eventos.Where(x => x.eventof.FacturaFuncionID != 0).ToList();

            var eventosDelUsuario = listDataSeccion_EventosFiltrados.Select(x => x.eventof.FacturaFuncionID).Distinct().ToList();

            // Eventomasterid, Apiportal, nee and Email take the first distinct value among the
            // factura's remaining sections. Descuento and PromoCode select coupon rows by the
            // cupon flag, where the other detail methods test TipoPagoID.
            Detalleporzona.AddRange(DataTickets
                .Where(f => eventosDelUsuario.Contains(f.FacturaFuncionID))
                .Select(f => new DetalleVentaReportes
                {

                    facturafuncionid = f.FacturaFuncionID,
                    Eventomasterid = DataSeccion.Where(ds => ds.facturafuncionID == f.FacturaFuncionID).Select(x => x.EventMasterID).ToList().Distinct().FirstOrDefault(),
                    Apiportal = DataSeccion.Where(ds => ds.facturafuncionID == f.FacturaFuncionID).Select(x => x.APIportal).ToList().Distinct().FirstOrDefault(),
                    tipoentrada = f.tipoEntradaNombre,
                    fecha = f.fecha,
                    puesto = f.puesto,
                    orden = f.Order,
                    ISO = f.ISO,
                    Status = f.status,
                    nombre = f.nombreCliente,
                    nee = DataSeccion.Where(tem => tem.facturafuncionID == f.FacturaFuncionID).Select(w => w.nombreEvento).ToList().Distinct().FirstOrDefault(),
                    funcion = f.funcionfecha,
                    valor = f.Precio,
                    Email = DataSeccion.Where(ds => ds.facturafuncionID == f.FacturaFuncionID).Select(x => x.email).ToList().Distinct().FirstOrDefault(),
                    CantidadTickets = DataTickets.Where(t => t.FacturaFuncionID == f.FacturaFuncionID).Select(t => t.ID).ToList().Distinct().Count(),
                    SubTotal = DataTickets.Where(t => t.FacturaFuncionID == f.FacturaFuncionID).Sum(t => t.Precio),
                    Descuento = DataSeccion.Where(ds => ds.facturafuncionID == f.FacturaFuncionID && ds.cupon == true).ToList()
                    .Distinct(new CompradorDataSeccionReportes()).Sum(x => x.montoPago),
                    PromoCode = string.Join<string>(",", DataSeccion.Where(y => y.facturafuncionID == f.FacturaFuncionID && y.cupon == true && !String.IsNullOrEmpty(y.codigo)).Select(x => x.codigo).ToList().Distinct()),
                }));


            return Detalleporzona;

        }

        /// <summary>
        /// Same two-set layout as the first aggregator, but driven by the currency code t. The
        /// first set covers only rows with iso equal to t and dolares zero. The USD set covers rows
        /// in t plus rows with a positive dolares price. If t matches no row, the first set is
        /// empty and the second holds only zones that have dollar-priced VES rows.
        /// </summary>
        public DashboardTicketsVentasPorZona[] EstadisticasVentasTotales(string t, List<BackstageTicketVentaPorZonaResult> backstageTicketVentaPorZonaResults)
        {
            try
            {
                // Seeds come only from rows in currency t, so a zone without such rows gets no
                // entry here. A zone whose rows in t all have a positive or null dolares gets an
                // entry with zero totals.
                var ventaspais = (from z in backstageTicketVentaPorZonaResults.Where(z => z.iso == t)
                                  select new DashboardTicketsVentasPorZona()
                                  {
                                      ISO = z.iso,
                                      Zona = z.zona,
                                      ZonaNombreOpcional = z.ZonaNombreOpcional,
                                      ZonaId = z.ZonaId,
                                      ZonaPadreId = z.ZonaPadreId,
                                      Monto =
                                      backstageTicketVentaPorZonaResults
                                      .Where(x => x.zona == z.zona && x.iso == t && x.dolares == 0)
                                      .Sum(y => (y.precio * (decimal)(y.cantidadticket ?? 0))),
                                      Tickets =
                                      backstageTicketVentaPorZonaResults
                                      .Where(x => x.zona == z.zona && x.iso == t && x.dolares == 0)
                                      .Sum(y => y.cantidadticket ?? 0),
                                      tipoEntrada = backstageTicketVentaPorZonaResults
                                      .Where(te => te.zona == z.zona && te.iso == t && te.dolares == 0)
                                      .Select(te => new TiposEntradaPorZonaBackstage()
                                      {
                                          ID = te.tipoentradaid,
                                          CantidadTickets = te.cantidadticket ?? 0,
                                          NombreTipoentrada = te.tipoentradanombre,
                                          precio = te.precio,
                                          precioDolares = te.dolares ?? 0,
                                          ISO = te.iso,
                                          total = (decimal)(te.cantidadticket ?? 0) * te.precio,
                                          totalDolares = (decimal)(te.cantidadticket ?? 0) * (te.dolares ?? 0)
                                      }).ToList().Distinct(new ComparadorTiposEntradaPorZonaBackstage()).ToArray(),
                                  }).Distinct(new ComparadorSellReportController()).ToList();

                // Seeds are rows in t or VES rows with a dollar price, while the sums take every
                // row of the zone that is in t or has a positive dolares, in any currency. A null
                // cantidadticket makes the product null, and the ?? turns it into 0. With t =
                // "USD", rows (USD, dolares 0, precio 20, qty 2) and (VES, dolares 10, precio 400,
                // qty 3) give Monto 40 + 30 = 70 and Tickets 5. The first set shows Monto 40 and
                // Tickets 2. Entry-type counts follow the same matching as the first aggregator's
                // USD set.
                var ventaseneldolar = backstageTicketVentaPorZonaResults
                        .Where(z => (z.iso == t || (z.iso == "VES" && z.dolares > 0)))
                                     .Select(z => new DashboardTicketsVentasPorZona()
                                     {
                                         ISO = "USD",
                                         Zona = z.zona,
                                         ZonaNombreOpcional = z.ZonaNombreOpcional,
                                         ZonaId = z.ZonaId,
                                         ZonaPadreId = z.ZonaPadreId,
                                         Monto =
                                         backstageTicketVentaPorZonaResults
                                         .Where(x => x.zona == z.zona && (x.iso == t || x.dolares > 0))
                                         .Sum(y => ((y.dolares > 0 ? (y.dolares ?? 0) : y.precio) * y.cantidadticket) ?? 0),
                                         Tickets =
                                         backstageTicketVentaPorZonaResults
                                         .Where(x => x.zona == z.zona && (x.iso == t || x.dolares > 0))
                                         .Sum(y => y.cantidadticket ?? 0),
                                         tipoEntrada = backstageTicketVentaPorZonaResults.Where(te => te.zona == z.zona && (te.iso == t || te.dolares > 0))
                                         .Select(te => new TiposEntradaPorZonaBackstage()
                                         {
                                             ID = te.tipoentradaid,
                                             CantidadTickets = backstageTicketVentaPorZonaResults
                                             .Where(x => x.tipoentradaid == te.tipoentradaid && x.dolares == te.dolares)
                                             .Sum(y => y.cantidadticket) ?? 0,
                                             NombreTipoentrada = te.tipoentradanombre,
                                             precio = (te.dolares > 0 ? te.dolares : te.precio) ?? 0,
                                             precioDolares = te.dolares ?? 0,
                                             ISO = "USD",
                                             total = (decimal)(backstageTicketVentaPorZonaResults
                                             .Where(x => x.tipoentradaid == te.tipoentradaid
                                                                                                              && x.dolares == te.dolares)
                                                                                                              .Sum(y => y.cantidadticket) ?? 0)
                                                                                                              * (te.dolares > 0 ? te.dolares : te.precio) ?? 0,
                                             totalDolares = (te.dolares ?? 0) * (decimal)(backstageTicketVentaPorZonaResults
                                             .Where(x => x.tipoentradanombre == te.tipoentradanombre && x.dolares == te.dolares)
                                             .Sum(y => y.cantidadticket) ?? 0)
                                         }).ToList().Distinct(new ComparadorTiposEntradaPorZonaBackstage()).ToArray()
                                     }).Distinct(new ComparadorSellReportController()).ToList();

                // The entries for t come first, followed by the USD-labelled ones; when t is USD
                // both sets carry ISO USD.
                ventaspais.AddRange(ventaseneldolar);

                return ventaspais.ToArray();

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Runs the proc_MontajesFacturaParaReportesBackstage procedure with the date range and
        /// email, and maps each result row to one FacturaParaReporte in reader order.
        /// </summary>
        public List<FacturaParaReporte> FacturaParaReportesBackstage(int[] funciones, string Email, int paisID, DateTime desde, DateTime hasta)
        {
            using (SqlConnection con = new SqlConnection(DBHelper.ConnectionString))
            using (SqlCommand cmd = new SqlCommand("proc_MontajesFacturaParaReportesBackstage", con))
            {
                con.Open();

                // The bounds reach the procedure as given, with none of the per-row time zone
                // conversion the detail methods apply.
                cmd.Parameters.Add("@begin", SqlDbType.DateTime).Value = desde;
                cmd.Parameters.Add("@end", SqlDbType.DateTime).Value = hasta;
                cmd.Parameters.Add("@email", SqlDbType.VarChar).Value = Email;

                cmd.CommandType = CommandType.StoredProcedure;

                var reader = cmd.ExecuteReader();

                FacturaParaReporte result;

                List<FacturaParaReporte> data = new List<FacturaParaReporte>();

                // Each column falls back on DBNull to an empty string for text, 0 for amounts and
                // DateTime.MinValue for the sale date. Non-null values are cast directly, so a
                // column whose type does not map to string, decimal, DateTime or int throws
                // InvalidCastException.
                while (reader.Read())
                {
                    // Tickets becomes an array sized by the count column with every slot null, so
                    // only its Length carries data; a count of 3 gives three empty slots.
                    result = new FacturaParaReporte
                    {
                        Funcion = reader["Funcion"] == DBNull.Value ? "" : (string)reader["Funcion"],
                        Descuento = reader["Descuento"] == DBNull.Value ? 0 : (decimal)reader["Descuento"],
                        FechaVenta = reader["FechaVenta"] == DBNull.Value ? DateTime.MinValue : (DateTime)reader["FechaVenta"],
                        Orden = reader["Orden"] == DBNull.Value ? "" : (string)reader["Orden"],
                        PromoCode = reader["PromoCode"] == DBNull.Value ? "" : (string)reader["PromoCode"],
                        Subtotal = reader["Subtotal"] == DBNull.Value ? 0 : (decimal)reader["Subtotal"],
                        ISO = reader["ISO"] == DBNull.Value ? "" : (string)reader["ISO"],
                        Tickets = new Objetos.Ticket[reader["Tickets"] == DBNull.Value ? 0 : (int)reader["Tickets"]],
                        Canal = reader["Canal"] == DBNull.Value ? "" : (string)reader["Canal"]
                    };

                    data.Add(result);

                }

                // The reader is closed before the connection, and the using blocks dispose the
                // command and connection even when reading throws.
                reader.Close();

                con.Close();

                return data;

            }

        }

        /// <summary>
        /// Passes every argument straight to DBHelper.RetornarDetalleGeneralVenta and returns its
        /// list as is.
        /// </summary>
        public List<DetalleGeneralVenta> GetDetalleGenerarPorCanalMetodoPago(int[] funciones, string Email, int paisID, DateTime desde, DateTime hasta)
        {
            return DBHelper.RetornarDetalleGeneralVenta(funciones, Email, paisID, desde, hasta);



        }

        #endregion

        #region Reportes Backstage

        /// <summary>
        /// Lists one entry per ticket row, so a factura with several tickets appears once per
        /// ticket, each with the same totals. Email and Order narrow DataSeccion, and the tickets
        /// listed are those of the facturas left in it.
        /// </summary>
        public List<DetalleVentaReportes> ReportesObtenerDetalleVenta(int[] funciones, DateTime FechaD, DateTime FechaH, string Email, string Order)
        {
            List<DetalleVentaReportes> DetalleVenta = new List<DetalleVentaReportes>();



            // Here the date window filters tickets rather than sections. Each ticket's fecha is
            // compared, inclusively, with FechaD and FechaH converted through that ticket's own
            // TimeZone.
            var DataTickets = DBHelper.ObtenerDatosTicket(funciones).Where(f => f.fecha >= Comun.DateTimeWithOutZone(FechaD, TimeZoneInfo.FindSystemTimeZoneById(f.TimeZone))
                                        && f.fecha <= Comun.DateTimeWithOutZone(FechaH, TimeZoneInfo.FindSystemTimeZoneById(f.TimeZone))).ToList();

            // Sections are loaded with no date filter; only the email and order filters below
            // narrow them.
            var DataSeccion = DBHelper.ObtenerDataSeccion(funciones);

            if (!string.IsNullOrEmpty(Email))
            {
                DataSeccion = DataSeccion.Where(x => x.email == Email).ToList();
            }

            if (!string.IsNullOrEmpty(Order))
            {
                DataSeccion = DataSeccion.Where(x => x.Order == Order || x.transaccionID.ToString() == Order || x.pagoID.ToString() == Order).ToList();
            }

            // With neither filter set, every ticket in the window is listed. A ticket with no
            // matching section row gets Descuento 0 and an empty PromoCode.
            if (!string.IsNullOrEmpty(Email) || !string.IsNullOrEmpty(Order))
            {
                var temp = DataSeccion.Select(x => x.facturafuncionID).ToList();
                DataTickets = DataTickets.Where(x => temp.Contains(x.FacturaFuncionID)).ToList();
            }

            // There is no event join here, so every remaining ticket gives a row. CantidadTickets
            // and SubTotal are counted over the window-filtered ticket list only.
            DetalleVenta.AddRange(DataTickets
                .Select(f => new DetalleVentaReportes
                {

                    facturafuncionid = f.FacturaFuncionID,
                    fecha = Comun.DateTimeWithZone(f.fecha, TimeZoneInfo.FindSystemTimeZoneById(f.TimeZone)),
                    orden = f.Order,
                    ISO = f.ISO,
                    nombre = f.nombreCliente,
                    funcion = Comun.DateTimeWithZone(f.funcionfecha, TimeZoneInfo.FindSystemTimeZoneById(f.TimeZone)),
                    CantidadTickets = DataTickets.Where(t => t.FacturaFuncionID == f.FacturaFuncionID).Select(t => t.ID).ToList().Distinct().Count(),
                    SubTotal = DataTickets.Where(t => t.FacturaFuncionID == f.FacturaFuncionID).Sum(t => t.Precio),
                    Descuento = DataSeccion.Where(ds => ds.facturafuncionID == f.FacturaFuncionID && ds.TipoPagoID == (int)EnumTipoPago.Cupon).ToList()
                    .Distinct(new CompradorDataSeccionReportes()).Sum(x => x.montoPago),
                    PromoCode = string.Join<string>(",", DataSeccion.Where(y => y.facturafuncionID == f.FacturaFuncionID && y.TipoPagoID == (int)EnumTipoPago.Cupon && !String.IsNullOrEmpty(y.codigo)).Select(x => x.codigo).ToList().Distinct())
                }));

            // Checklist fill works as in ObtenerDetalleVenta: one query per row, and an empty
            // array when a factura has no answers.
            foreach (var item in DetalleVenta)
            {
                List<FChecklistReportDTO> listPreguntasResp = DBHelper.ObtenerChecklistFromReportDTO(item.facturafuncionid);
                item.Checklist = new CheckPreguntasRespuestas[listPreguntasResp.Count];
                for (int i = 0; i < listPreguntasResp.Count; i++)
                {
                    item.Checklist[i] = new CheckPreguntasRespuestas();
                    item.Checklist[i].Pregunta = listPreguntasResp[i].Pregunta;
                    item.Checklist[i].Respuestas = listPreguntasResp[i].Respuesta;
                }
            }

            return DetalleVenta;
        }
        /// <summary>
        /// ReportesObtenerDetalleVenta decides which facturas qualify. Tickets and sections are
        /// then reloaded without date, email or order filters, so a qualifying factura shows all
        /// its tickets and payments. CanalMetodoPago lists the factura's section rows after
        /// CompradorDataSeccionReportes removes repeats, with channel, authorization code, email,
        /// card and payment type.
        /// </summary>
        public DetalleVentaPorTransaccionBackstage[] ReportesDetalleTransaccion(int[] funciones, DateTime FechaD, DateTime FechaH, string Email, string Order)
        {
            try
            {

                var detalleVenta = ReportesObtenerDetalleVenta(funciones, FechaD, FechaH, Email, Order);

                var DataTickets = DBHelper.ObtenerDatosTicket(funciones);

                var DataSeccion = DBHelper.ObtenerDataSeccion(funciones);

                // One entry is produced per ticket of a qualifying factura, not per factura, so a
                // factura with three tickets yields three identical breakdowns. The factura id
                // list is rebuilt from detalleVenta for each ticket tested.
                var ventaseneldolar = (from f in DataTickets.Where(d => detalleVenta.Select(de => de.facturafuncionid).ToList().Contains(d.FacturaFuncionID))
                                       select new DetalleVentaPorTransaccionBackstage()
                                       {
                                           // Groups are per TipoEntradaID within the factura, and
                                           // valor, tipoentrada and zona come from the group's
                                           // first ticket. puesto joins with " ," the non-empty
                                           // seats of that entry type across all loaded tickets of
                                           // the functions, not only this factura's. For example,
                                           // two type-3 tickets at 25 each give CantidadTickets 2
                                           // and SubTotal 50.
                                           Detalletickets = DataTickets.Where(t => t.FacturaFuncionID == f.FacturaFuncionID)
                                               .GroupBy(t => t.TipoEntradaID)
                                               .Select(grp => new ticketPorZonaDetalleVentaReportes
                                               {
                                                   CantidadTickets = DataTickets.Where(t => t.FacturaFuncionID == f.FacturaFuncionID && t.TipoEntradaID == grp.Key).Select(x => x.ID).ToList().Distinct().Count(),
                                                   puesto = String.Join(" ,", DataTickets.Where(pe => pe.puesto != String.Empty && pe.TipoEntradaID == grp.Key).Select(t => t.puesto).ToList()),
                                                   SubTotal = DataTickets.Where(t => t.FacturaFuncionID == f.FacturaFuncionID && t.TipoEntradaID == grp.Key).Sum(t => t.Precio),
                                                   tipoentrada = grp.First().tipoEntradaNombre,
                                                   zona = grp.First().Zona,
                                                   valor = grp.First().Precio
                                               }).ToArray(),
                                           CanalMetodoPago = DataSeccion.Where(ds => ds.facturafuncionID == f.FacturaFuncionID).ToList().Distinct(new CompradorDataSeccionReportes())
                                           .Select(x => new CanalMetodoPAgoReportes()
                                           {
                                               Canal = x.Canal,
                                               CodigoAutorizacion = x.MerchantTransactionID,
                                               Email = x.email,
                                               Tarjeta = x.Tarjeta,
                                               TipoPago = x.TipoPagonombre,
                                               CanalEspañol = x.CanalEspañol
                                           }).ToArray()
                                       }).ToList();

                return ventaseneldolar.ToArray();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Keeps one entry per row returned by ReportesObtenerDetalleVenta and splits that row's
        /// factura tickets by entry type and seat together.
        /// </summary>
        public DetalleVentaPorTransaccionBackstage[] ReportesDetalleTransaccionv(int[] funciones, DateTime FechaD, DateTime FechaH, string Email, string Order)
        {
            try
            {

                var detalleVenta = ReportesObtenerDetalleVenta(funciones, FechaD, FechaH, Email, Order);


                // Tickets are reloaded unfiltered, so each breakdown covers the whole factura even
                // when the date window kept only part of it.
                var DataTickets = DBHelper.ObtenerDatosTicket(funciones);

                var DataSeccion = DBHelper.ObtenerDataSeccion(funciones);

                // Consider a factura with tickets (type 3, seat A1, 20), (type 3, seat A2, 20) and
                // (type 5, empty seat, 15). It yields groups (3, A1), (3, A2) and (5, empty), each
                // with CantidadTickets 1. Because detalleVenta lists that factura three times,
                // three identical entries are returned.
                var ventaspais = (from d in detalleVenta
                                  select new DetalleVentaPorTransaccionBackstage()
                                  {
                                      Detalletickets = DataTickets.Where(t => t.FacturaFuncionID == d.facturafuncionid)
                                          .GroupBy(t => new { t.TipoEntradaID, t.puesto })
                                          .Select(grp => new ticketPorZonaDetalleVentaReportes
                                          {
                                              CantidadTickets = DataTickets.Where(t => t.FacturaFuncionID == d.facturafuncionid && t.TipoEntradaID == grp.Key.TipoEntradaID && t.puesto == grp.Key.puesto).Select(x => x.ID).ToList().Distinct().Count(),
                                              puesto = grp.Key.puesto,
                                              SubTotal = DataTickets.Where(t => t.FacturaFuncionID == d.facturafuncionid && t.TipoEntradaID == grp.Key.TipoEntradaID && t.puesto == grp.Key.puesto).Sum(t => t.Precio),
                                              tipoentrada = grp.First().tipoEntradaNombre,
                                              zona = grp.First().Zona,
                                              valor = grp.First().Precio
                                          }).ToArray(),

                                  }).ToList();

                return ventaspais.ToArray();



            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

    }
}
