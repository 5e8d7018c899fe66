/*
 * Builds a sales summary for one user and country, counting from a given start day, and returns it
 * as JSON from a POST endpoint. The Desde, UsuarioID and PaisID values are checked first. One
 * stored procedure then fetches the invoice, ticket and payment rows. Everything after that is
 * in-memory LINQ over that one list, producing totals by show (Funcion), event, day, channel, show
 * per channel, event per channel and payment type. Two more database reads fill in show dates and
 * event status. Every failure leaves as a WebFaultException<Error> with HTTP 400, and the data
 * context is disposed on every path.
 */
using ZALLADOR.Objetos;
using Clifton.Payment;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Transactions;
using System.Web;
        

namespace ZALLADOR.Servicios.Montaje
{    
    public partial class SgbReporte
    {

       /// <summary>
       /// Takes its parameters from a NameValueCollection rather than a typed body. A null or
       /// key-less collection is treated as every parameter missing, so it fails with code 2001 on
       /// Desde.
       /// </summary>
       [WebInvoke(UriTemplate = "ResumenGeneralVentas", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ResumenGeneralVenta ResumenGeneralVentas(NameValueCollection nvc)
        {
            // Created outside the try so that the finally block can always dispose it, whether the
            // method returns, rethrows a fault or wraps an unexpected exception.
            Model.DatabaseDataContext BD = new Model.DatabaseDataContext();
            try
            {
               
                // Lets browsers on any origin read the JSON response. It is set before validation,
                // so error responses carry the header too.
                HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");

                ResumenGeneralVenta ventas = new ResumenGeneralVenta() {   };
                DateTime fechaactual = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day);
                // If nvc is null or has no keys, all three values become empty strings. A key that
                // is absent from a non-empty collection yields null. Both cases fail the
                // IsNullOrEmpty checks below.
                String desde = (nvc != null && nvc.HasKeys()) ? nvc["Desde"] : string.Empty;
                String UsuarioID = (nvc != null && nvc.HasKeys()) ? nvc["UsuarioID"] : string.Empty;
                String PaisID = (nvc != null && nvc.HasKeys()) ? nvc["PaisID"] : string.Empty;

                // The checks run in a fixed order (Desde, UsuarioID, PaisID), so when several
                // parameters are missing only the first one is reported.
                if (string.IsNullOrEmpty(desde))
                {
                    Error error = new Error();
                    error.Code = 2001;
                    error.Message = "Faltó definir el parametro\u00A0(Desde).";
                    throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
                } //error.Code = 2001 - Empty
                if (string.IsNullOrEmpty(UsuarioID))
                {
                    Error error = new Error();
                    error.Code = 2001;
                    error.Message = "Faltó definir el parametro\u00A0(UsuarioID).";
                    throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
                } //error.Code = 2001 - Empty
                if (string.IsNullOrEmpty(PaisID))
                {
                    Error error = new Error();
                    error.Code = 2001;
                    error.Message = "Faltó definir el parametro\u00A0(PaisID).";
                    throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
                } //error.Code = 2001 - Empty
                // tempUsuarioID2 starts at 0 and is only replaced when TryParse succeeds, so a
                // non-numeric UsuarioID reaches the stored procedure as user 0.
                int tempUsuarioID2 = 0;
                // This default is always either overwritten by the parsed Desde day or abandoned
                // when parsing throws.
                DateTime d = DateTime.UtcNow;

                    try
                    {
                        if (!string.IsNullOrEmpty(UsuarioID))
                        {
                           int.TryParse(UsuarioID, out tempUsuarioID2);
                        }
                    }
                    catch
                    {
                        Error error = new Error();
                        error.Code = 2002;
                        error.Message = "el parametro\u00A0(UsuarioID) tiene un formato errado.";
                        throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
                    } //Pasar Error.Code = 2002 - Formato errado

                    try
                    {
                        // Desde must be exactly eight digits in the order year, month, day.
                        // ParseExact throws FormatException on any other shape, and the catch
                        // turns that into error 2002.
                        DateTime tempDate = DateTime.ParseExact(desde, "yyyyMMdd", System.Globalization.CultureInfo.CurrentUICulture);
                        // Rebuilding from year, month and day drops any time part, so d is
                        // midnight of the requested day.
                        d = new DateTime(tempDate.Year, tempDate.Month, tempDate.Day);
                    }
                    catch
                    {
                        Error error = new Error();
                        error.Code = 2002;
                        error.Message = "el parametro\u00A0(desde) tiene un formato errado.";
                        throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
                    } //Pasar Error.Code = 2002 - Formato errado
                int tempPaisID = 0;

                try
                {
                    if (!string.IsNullOrEmpty(PaisID))
                    {
                        // As with UsuarioID, a non-numeric PaisID leaves tempPaisID at 0 and is
                        // passed on as country 0.
                        int.TryParse(PaisID, out tempPaisID);
                    }
                }
                catch
                {
                    Error error = new Error();
                    error.Code = 2002;
                    error.Message = "el parametro\u00A0(UsuarioID) tiene un formato errado.";
                    throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
                } //Pasar Error.Code = 2002 - Formato errado

                DateTime fecha = d;
                // The stored procedure is asked for data from one day before the requested start.
                // Nullable ticket, price, commission, status, donation and courtesy values are
                // mapped to 0 or false, so the sums and filters below never meet null.
                var listaFacturaDB24Turno = BD.DashBoardFacturasConTickets(tempUsuarioID2, fecha.AddDays(-1), tempPaisID)
                                                   .Select(x => new FacturaParaReporte
                                                   {
                                                       FacturaFuncionID = x.FacturaFuncionID,
                                                       EventoID = x.EventoID,
                                                       FacturaID = x.FacturaID,
                                                       TicketID = x.TicketID ?? 0,
                                                       NombreEvento = x.NombreEvento,
                                                       Precio = x.Precio ?? 0,
                                                       Comision = x.Comision ?? 0,
                                                       FuncionID = x.FuncionID,
                                                       StatusID = x.TicketStatusid ?? 0,
                                                       TimeZoneNombre = x.TimeZoneNombre,
                                                       FechaVenta = x.FechaVenta,
                                                       Canal = x.canal,
                                                       MontoDonacion = x.MontoDonacion ?? 0,
                                                       PagoID = x.pagoId,
                                                       pagoMonto = x.Monto,
                                                       TipoPagoID = x.TipoPagoID,
                                                       TipoPagoNombre = x.TipoPago,
                                                       esCortesia = x.TicketCortesia ?? false
                                                   }).ToList();

                if (listaFacturaDB24Turno.Count() > 0)
                { 
                // Each sale time is rewritten with Model.Comun.DateTimeWithZone, using the time
                // zone named on its own row. FindSystemTimeZoneById throws for an unknown zone
                // name, and the generic catch reports that as code 0.
                listaFacturaDB24Turno.ForEach(x => x.FechaVenta = Model.Comun.DateTimeWithZone(x.FechaVenta, TimeZoneInfo.FindSystemTimeZoneById(x.TimeZoneNombre)));

                // After conversion, only sales strictly later than midnight of the start day are
                // kept. This trims the extra day that the stored procedure was asked for.
                listaFacturaDB24Turno = listaFacturaDB24Turno.Where(x => (x.FechaVenta > fecha)).ToList();
                }

                    //Lista para temporal para los metodos de pagos
                    List<FacturaParaReporte> tempFacturas = listaFacturaDB24Turno.ToList().Distinct(new CompradorFacturaParaReportePorPagoID()).ToList();
                    // tempFacturas is the row list deduplicated with
                    // CompradorFacturaParaReportePorPagoID and is used for payment and donation
                    // sums. tempTicket holds only rows with StatusID 4 that are not courtesy
                    // tickets, deduplicated with CompradorFacturaParaReportePorTicketID, and feeds
                    // every ticket count and price sum.
                    List<FacturaParaReporte> tempTicket = listaFacturaDB24Turno.Where(tp => tp.StatusID == 4 && !tp.esCortesia).ToList().Distinct(new CompradorFacturaParaReportePorTicketID()).ToList();

                    // MontoTotal per show is ticket prices minus one donation per invoice minus
                    // payments whose PagoID is 4. For example, tickets at 50 and 30, a donation of
                    // 5 and a PagoID 4 payment of 10 give 80 - 5 - 10 = 65.
                    ventas.Funcion = tempFacturas.Where(tp => tp.FechaVenta >= fecha).GroupBy(tp => tp.FuncionID).Select(grp => new DetalleGeneralVenta()
                              {
                                  ID = grp.Key,
                                  EventoId = grp.Select(x => x.EventoID).First(),
                                  Nombre = grp.Select(x => x.NombreEvento).First(),
                                  CantidadTickets = tempTicket.Where(tt => tt.FuncionID == grp.Key).Select(tt => tt.TicketID).ToList().Distinct().Count(),
                                  MontoTotal = tempTicket.Where(w => w.FuncionID == grp.Key).Select(x => x.Precio).Sum() - tempFacturas.Where(y => y.FuncionID == grp.Key).Distinct(new ComparadorFacturaParaReportePorFacturaID()).Select(w => w.MontoDonacion).Sum() - tempFacturas.Where(y => y.FuncionID == grp.Key && y.PagoID == 4).Distinct(new CompradorFacturaParaReportePorPagoID()).Select(w => w.pagoMonto).Sum()
                              }).ToArray();
                    //Fin llenar funciones

                    //Llenar fechas de funciones y validaciones
                    List<Model.Funcion> funcionesUsuario = BD.Funcions.Where(fu => ventas.Funcion.Select(x => x.ID).ToList().Contains(fu.ID)).ToList();
                    // The show dates come from a single query over the Funcions table for all
                    // listed IDs, not one query per show. A show with no matching row keeps the
                    // default Fecha returned by FirstOrDefault.
                    ventas.Funcion.ToList().ForEach(x => x.Fecha = funcionesUsuario.Where(y => y.ID == x.ID).Select(y => y.Fecha).FirstOrDefault());

                    //Llenar eventos
                    ventas.Evento = tempFacturas.Where(tp => tp.FechaVenta >= fecha).GroupBy(tp => tp.EventoID).Select(grp => new DetalleGeneralVenta()
                    {
                        ID = grp.Key,
                        Nombre = grp.Select(x => x.NombreEvento).First(),
                        CantidadTickets = tempTicket.Where(tt => tt.EventoID == grp.Key).Select(tt => tt.TicketID).ToList().Distinct().Count(),
                        MontoTotal = tempTicket.Where(w => w.EventoID == grp.Key).Select(x => x.Precio).Sum() - tempFacturas.Where(y => y.EventoID == grp.Key).Distinct(new ComparadorFacturaParaReportePorFacturaID()).Select(w => w.MontoDonacion).Sum() - tempFacturas.Where(y => y.EventoID == grp.Key && y.PagoID == 4).Distinct(new CompradorFacturaParaReportePorPagoID()).Select(w => w.pagoMonto).Sum()
                    }).ToArray();
                    //Fin llenar eventos

                    //Llenar el estado del evento: 1-Activo, 2-Inactivo
                    var eventostemp = BD.DashBoardHomeSP4(string.Join(",", ventas.Evento.Select(x => x.ID)), tempUsuarioID2, tempPaisID).Select(sp4 => new { ID = sp4.EventoID }).ToList();
                    // An event counts as found when its ID appears anywhere in the
                    // DashBoardHomeSP4 result, which is called with the comma-joined event IDs for
                    // this user and country.
                    ventas.Evento.ToList().ForEach(x => x.Status = eventostemp.Where(y => y.ID == x.ID).ToList().Count() > 0 ? "1" : "2");

                    //Agrupar por factura
                    var facturasAgrupadas = tempFacturas.GroupBy(x => x.FacturaID, (key, g) => new
                    {
                        FacturaID = key,
                        FechaVenta = g.Select(z => z.FechaVenta).First(),
                        TimeZoneNombre = g.Select(z => z.TimeZoneNombre).First(),
                        Canal = g.Select(z => z.Canal).First(),
                        Tickets = tempTicket.Where(y => y.FacturaID == key).Select(ti => new Objetos.Ticket() { ID = ti.TicketID, PrecioBase = ti.Precio, Comision = ti.Comision }).ToList(),
                        Pago = tempFacturas.Where(y => y.FacturaID == key).ToList().Distinct(new CompradorFacturaParaReportePorPagoID()).Select(ti => new Objetos.Pago() { ID = ti.PagoID, Monto = ti.pagoMonto, TipoPagoID = ti.TipoPagoID, TipoPago = ti.TipoPagoNombre }).ToArray(),
                        MontoDonacion = g.Select(z => z.MontoDonacion).First(),
                        NombreEvento = g.Select(z => z.NombreEvento).First(),
                        FuncionID = g.Select(z => z.FuncionID).First(),
                        EventoID = g.Select(z => z.EventoID).First()
                    }).ToArray();

                    //Ventas por dia
                    ventas.VentasPorDia = facturasAgrupadas.Where(tp => tp.FechaVenta >= fecha).GroupBy(tp => tp.FechaVenta.ToShortDateString())
                        .Select(grp => new DetalleGeneralVenta()
                        {
                            Fecha = DateTime.Parse(grp.Key),
                            CantidadTickets = grp.Sum(x => x.Tickets.Count()),
                            MontoTotal = grp.Sum(x => x.Pago.Where(z => z.TipoPagoID != 4).Sum(y => y.Monto) - (x.MontoDonacion + x.Tickets.Sum(y => y.Comision)))
                        }).ToArray();
                    //Fin llenar Ventas por Dia

                    ////NUEVO Ventas por Dia por Canal
                    ventas.Canal = facturasAgrupadas.Where(tp => tp.FechaVenta >= Model.Comun.DateTimeWithOutZone(fecha, TimeZoneInfo.FindSystemTimeZoneById(tp.TimeZoneNombre))).GroupBy(tp => tp.Canal)
                        .Select(grp => new DetalleGeneralVenta()
                        {
                            Nombre = grp.Select(x => x.Canal).First(),
                            CantidadTickets = grp.Sum(x => x.Tickets.Count()),
                            MontoTotal = grp.Sum(x => x.Pago.Where(z => z.TipoPagoID != 4).Sum(y => y.Monto) - (x.MontoDonacion + x.Tickets.Sum(y => y.Comision)))
                        }).ToList().ToArray();

                    ////Nuevo Ventas por Funcion por Canal
                    List<VentaPorCanal> VentaCanalDetalle = new List<VentaPorCanal>();
                    // Reused on each loop pass. A new VentaPorCanal is assigned before every Add,
                    // so the list never holds the same object twice.
                    VentaPorCanal tempVentaCanalDetalle = null;

                    // Distinct on an anonymous type compares by its member values, so each channel
                    // name appears once, in the order it first occurs.
                    var canales = facturasAgrupadas.Select(c => new { canal = c.Canal }).ToList().Distinct();

                    foreach (var item in canales)
                    {
                        // The per-channel show breakdown applies no start-day filter of its own
                        // and uses the invoice-level amount rule: non-type-4 payments minus
                        // donation and commissions.
                        tempVentaCanalDetalle = new VentaPorCanal()
                        {
                            Nombre = item.canal,
                            Funcion = facturasAgrupadas.Where(fa => fa.Canal == item.canal).GroupBy(fa => fa.FuncionID).Select(grp => new DetalleGeneralVenta()
                            {
                                ID = grp.Select(x => x.FuncionID).First(),
                                EventoId = grp.Select(x => x.EventoID).First(),
                                Nombre = grp.Select(x => x.NombreEvento).First(),
                                CantidadTickets = grp.Sum(x => x.Tickets.Count()),
                                MontoTotal = grp.Sum(x => x.Pago.Where(z => z.TipoPagoID != 4).Sum(y => y.Monto) - (x.MontoDonacion + x.Tickets.Sum(y => y.Comision)))
                            }).ToArray()
                        };

                        // Reuses funcionesUsuario, which was loaded for ventas.Funcion. A show
                        // that appears only under a channel grouping keeps the default Fecha.
                        tempVentaCanalDetalle.Funcion.ToList().ForEach(x => x.Fecha = funcionesUsuario.Where(y => y.ID == x.ID).Select(y => y.Fecha).FirstOrDefault());

                        VentaCanalDetalle.Add(tempVentaCanalDetalle);
                    }
                    ventas.FuncionPorCanal = VentaCanalDetalle.ToArray();
                    //Fin ////Nuevo Ventas por Funcion por Canal

                    //NUEVO Ventas por Eventos por Canal
                    ventas.EventoPorCanal = facturasAgrupadas.Where(tp => tp.FechaVenta >= fecha).GroupBy(tp => new { tp.EventoID, tp.Canal }).Select(grp => new DetalleGeneralVenta()
                    {
                        ID = grp.Key.EventoID,
                        Nombre = grp.Select(x => x.NombreEvento).First(),
                        Canal = grp.Key.Canal,
                        CantidadTickets = tempTicket.Where(tt => grp.Select(x => x.FacturaID).Contains(tt.FacturaID)).Select(tt => tt.TicketID).ToList().Distinct().Count(),
                        MontoTotal = tempTicket.Where(w => grp.Select(x => x.FacturaID).Contains(w.FacturaID)).Select(x => x.Precio).Sum() - tempFacturas.Where(y => grp.Select(x => x.FacturaID).Contains(y.FacturaID)).Distinct(new ComparadorFacturaParaReportePorFacturaID()).Select(w => w.MontoDonacion).Sum() - tempFacturas.Where(y => grp.Select(x => x.FacturaID).Contains(y.FacturaID) && y.PagoID == 4).Distinct(new CompradorFacturaParaReportePorPagoID()).Select(w => w.pagoMonto).Sum()
                    }).ToArray();
                    //Fin llenar eventos

                        //Nuevo Pagos Detalles
                        List<PagosParaReportes> ListaPagosDetalles = new List<PagosParaReportes>();

                        // One row per invoice whose sale time is at or after the zone-adjusted
                        // start. These rows drive the payment-type breakdown below.
                        IEnumerable<FacturaParaReporte> tempFacturaVenta = tempFacturas.Where(x => x.FechaVenta >= Model.Comun.DateTimeWithOutZone(fecha, TimeZoneInfo.FindSystemTimeZoneById(x.TimeZoneNombre))).ToList().Distinct(new ComparadorFacturaParaReportePorFacturaID());

                        foreach (FacturaParaReporte f in tempFacturaVenta)
                        {
                            // All of this invoice's payments other than TipoPagoID 4, one per
                            // payment. They are then summed per payment type in pagosporfactura.
                            IEnumerable<FacturaParaReporte> pagosNoCredito = tempFacturas.Where(tf => tf.FacturaID == f.FacturaID && tf.TipoPagoID != 4).ToList().Distinct(new CompradorFacturaParaReportePorPagoID());
                            var pagosporfactura = pagosNoCredito.GroupBy(tf => tf.TipoPagoID).Select(grp => new { monto = grp.Sum(x => x.pagoMonto), tipopagoID = grp.First().TipoPagoID, tipopagoNombre = grp.First().TipoPagoNombre, facturaID = f.FacturaID }).ToList();

                            bool Mixed = false;
                            int tipopagoID = 0;
                            // Mixed becomes true when exactly one payment type has a non-negative
                            // total, or when the totals add up to zero. For example, card 60 plus
                            // cash 40 gives two non-negative types and a sum of 100, so Mixed
                            // stays false.
                            if (pagosporfactura.Where(x => x.monto >= 0).Count() == 1 || (pagosporfactura.Sum(x => x.monto)) == 0)
                            {
                                Mixed = true;
                            }
                             
                                // Only an invoice with more than one payment type and Mixed still
                                // false gets a row labelled MIXED. Its TipoPagoid is 0, so all
                                // such invoices share one group later.
                                if (pagosporfactura.Count() > 1 && Mixed == false)
                            {
                                Mixed = false;
                                ListaPagosDetalles.Add(new PagosParaReportes()
                                {
                                    CantidadTickets = tempTicket.Where(x => x.FacturaID == f.FacturaID).Count(),
                                    FacturaID = f.FacturaID,
                                    TipoPagoid = tipopagoID,
                                    TipoPago = "MIXED",
                                    Monto = tempTicket.Where(x => x.FacturaID == f.FacturaID).Sum(x => x.Precio),
                                    Comision = tempTicket.Where(x => x.FacturaID == f.FacturaID).Sum(x => x.Comision),
                                    MontoTotal = pagosNoCredito.Where(y => y.TipoPagoID != 4).Sum(x => x.pagoMonto),
                                    MontoDonacion = tempFacturas.Where(y => y.FacturaID == f.FacturaID).First().MontoDonacion
                                });
                            }
                            else {
                                // Every other case, including an invoice with no qualifying
                                // payments, falls through to the single-type branch.
                                Mixed = true;
                            }

                            
                            // Uses the first payment type on the invoice. The check for at least
                            // one type skips invoices whose only payments were type 4.
                            if (Mixed && pagosporfactura.Count() > 0)
                            {
                                ListaPagosDetalles.Add(new PagosParaReportes()
                                {
                                    CantidadTickets = tempTicket.Where(x => x.FacturaID == f.FacturaID).Count(),
                                    FacturaID = f.FacturaID,
                                    TipoPagoid = pagosporfactura.First().tipopagoID,
                                    TipoPago = pagosporfactura.First().tipopagoNombre.ToUpper(),//Lo pase a mayuscula
                                    Monto = tempTicket.Where(x => x.FacturaID == f.FacturaID).Sum(x => x.Precio),
                                    Comision = tempTicket.Where(x => x.FacturaID == f.FacturaID).Sum(x => x.Comision),
                                    MontoTotal = pagosNoCredito.Where(y => y.TipoPagoID != 4).Sum(x => x.pagoMonto),
                                    MontoDonacion = tempFacturas.Where(y => y.FacturaID == f.FacturaID).First().MontoDonacion
                                });
                            }
                        }

                        // Each payment-type row contributes its payments minus its donation and
                        // commissions. The name is taken from the first row in each group.
                        ventas.Pagos = ListaPagosDetalles.GroupBy(facp => facp.TipoPagoid).Select(grp => new DetalleGeneralVenta()
                        {
                            ID = grp.Select(x => x.TipoPagoid).First(),
                            Nombre = grp.Select(x => x.TipoPago.ToUpper()).First(),//Lo pase a mayuscula
                            MontoTotal = grp.Sum(x => x.MontoTotal - (x.MontoDonacion + x.Comision)),
                            CantidadTickets = grp.Sum(x => x.CantidadTickets)
                        }).ToArray();

                        // Reached only after every section is filled. Any exception thrown while
                        // building them is handled by the catches below.
                        return ventas;

        }
        catch (WebFaultException<Error>)
        {
            // Validation faults are rethrown unchanged, so their 2001 and 2002 codes are not
            // replaced by the generic code 0.
            throw;
        }
        catch (Exception ex)
        {
            // Any other exception, including database errors and unknown time zones, is reported
            // with code 0 and the exception's own message, still as HTTP 400.
            Error error = new Error();
            error.Code = 0;
            error.Message = ex.Message;
            throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
        }
        finally
        {
            // Runs after return or any throw, so the context opened at the start is always
            // disposed.
            BD.Dispose();
        }
        }

    }
}
