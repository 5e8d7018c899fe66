/*
 * Answers a POST web request with a sales histogram of sold, non-courtesy tickets for a set of
 * functions between two dates. The form fields funcionesID, fDesde and fHasta are parsed into a
 * FiltroHistograma, and a missing or unreadable value is rejected as a 400 fault with code 2001 or
 * 2002. The span between the two dates picks day, month or year buckets. Each branch runs the same
 * ticket query, groups the rows by date and sums their amounts, then pads empty buckets with zero
 * entries and sorts by date. One data context is created for the request and is disposed in the
 * finally block of whichever branch runs.
 */
namespace ZALLADOR.Servicios.Montaje
{
    using ZALLADOR.Model;
    using ZALLADOR.Objetos;
    using Microsoft.SqlServer.Server;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Data.Linq;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.ServiceModel;
    using System.ServiceModel.Activation;
    using System.ServiceModel.Web;

    public partial class SgbReporte
    {
        #region Metodos

        /// <summary>
        /// Parses the filter and converts its bounds with the first function's time zone. It
        /// returns one ReporteHistograma per bucket in ascending date order, and the bucket size
        /// follows from diferenciaTotal.
        /// </summary>
        [WebInvoke(UriTemplate = "HistogramaVentaSinCortesia", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ReporteHistograma[] HistogramaVentaSinCortesia(NameValueCollection nvc)
        {
            #region Construccion de filtros generales

            // Placeholder values: each field is replaced below, or the method throws before the
            // field is read.
            var filtro = new FiltroHistograma
            {
                tz = string.Empty,
                funciones = new[] { 0 },
                desde = DateTime.MinValue,
                hasta = DateTime.MinValue
            };

            // A null collection, or one with no keys, yields empty strings for all three fields,
            // so the check below reports 2001 and nothing dereferences a null collection.
            var functionsKey = !(nvc != null && nvc.HasKeys()) ? string.Empty : nvc["funcionesID"];
            var desde = !(nvc != null && nvc.HasKeys()) ? string.Empty : nvc["fDesde"];
            var hasta = !(nvc != null && nvc.HasKeys()) ? string.Empty : nvc["fHasta"];

            // Only funcionesID is checked up front. A missing date falls through to the Parse
            // calls and gets code 2002 instead.
            if (string.IsNullOrEmpty(functionsKey))
            {
                Error objError = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(funcionesID)."
                };
                throw new WebFaultException<Error>(objError, HttpStatusCode.BadRequest);
            }

            try
            {
                // Expects a JSON array of integers such as [5,7]. Any deserialization failure is
                // reported as error 2002.
                filtro.funciones = JsonConvert.DeserializeObject<int[]>(functionsKey);
            }
            catch
            {
                Error objError = new Error
                {
                    Code = 2002,
                    Message = "el parametro\u00A0(funcionesID) tiene un formato errado."
                };
                throw new WebFaultException<Error>(objError, HttpStatusCode.BadRequest);
            }

            try
            {
                // If the text is missing or does not parse, Parse throws and the catch below
                // returns error 2002.
                filtro.desde = DateTime.Parse(desde);
                // Drops the time of day, so desde starts at midnight of the requested day.
                filtro.desde = new DateTime(filtro.desde.Year, filtro.desde.Month, filtro.desde.Day);
            }
            catch
            {
                Error objError = new Error
                {
                    Code = 2002,
                    Message = "el parametro\u00A0(fDesde) tiene un formato errado."
                };
                throw new WebFaultException<Error>(objError, HttpStatusCode.BadRequest);
            }

            try
            {
                filtro.hasta = DateTime.Parse(hasta);
                // Truncating and then moving one day ahead puts the whole last day inside the
                // range: an fHasta of day 15 gives hasta at midnight of day 16.
                filtro.hasta = new DateTime(filtro.hasta.Year, filtro.hasta.Month, filtro.hasta.Day);
                filtro.hasta = filtro.hasta.AddDays(1);
            }
            catch
            {
                Error objError = new Error
                {
                    Code = 2002,
                    Message = "el parametro\u00A0(fHasta) tiene un formato errado."
                };
                throw new WebFaultException<Error>(objError, HttpStatusCode.BadRequest);
            }

            #endregion Construccion de filtros generales

            // The same context serves the time zone lookup and whichever branch runs below, and
            // that branch's finally block disposes it.
            var db = new DatabaseDataContext();

            // Measured before the zone conversion, on whole-day bounds, so Days counts the
            // requested days. Day 1 through day 30 gives 30 (daily), and day 1 through day 31
            // gives 31 (monthly). A span of 367 days or more goes yearly. When fHasta is earlier
            // than fDesde the value is zero or negative, and the daily branch runs.
            TimeSpan diferenciaTotal = filtro.hasta - filtro.desde;

            // The zone name comes from the first function ID only, and every later conversion uses
            // it for all requested functions.
            filtro.tz = db.Funcions.Where(fn => fn.ID == filtro.funciones[0]).Select(fn => fn.TimeZone.Nombre).FirstOrDefault();

            // Both bounds are converted with the same zone before the query, so the ticket dates
            // are compared against the adjusted values and not the raw request dates.
            filtro.desde = Comun.DateTimeWithOutZone(filtro.desde, TimeZoneInfo.FindSystemTimeZoneById(filtro.tz));
            filtro.hasta = Comun.DateTimeWithOutZone(filtro.hasta, TimeZoneInfo.FindSystemTimeZoneById(filtro.tz));

            // Fewer than 31 whole days, or bounds that are equal after conversion, give one bucket
            // per day.
            if (diferenciaTotal.Days < 31 || filtro.hasta == filtro.desde)
            {
                #region LA DIFERENCIA ENTRE FECHAS ES MENOR A UN MES Ó HASTA ES IGUAL A DESDE

                try
                {
                    // CommandTimeout is in seconds, so the ticket query may run for up to 100
                    // seconds.
                    db.CommandTimeout = 100;

                    // Joins each ticket to its FacturaFuncion and keeps sold, non-courtesy tickets
                    // of the requested functions whose FacturaFuncion date lies between desde and
                    // hasta, both ends inclusive. The amount per ticket is the municipal tax plus
                    // IVA plus the price. Distinct removes a row only when every projected field
                    // matches another row.
                    ReporteHistogramaList[] resultTickets = (from t in db.Tickets
                                                             join ff in db.FacturaFuncions on t.FacturaFuncionID equals ff.ID
                                                             where filtro.funciones.Contains((int)t.FacturaFuncion.FuncionID)
                                                             && t.StatusID == (int)TicketStatusEnum.Vendido
                                                             && ff.Fecha >= filtro.desde && ff.Fecha <= filtro.hasta
                                                             && t.TipoEntrada.EsCortesia == false
                                                             select new ReporteHistogramaList
                                                             {
                                                                 // Every row carries the same zone name, the one read
                                                                 // from the first function.
                                                                 timeZone = filtro.tz,
                                                                 Fecha = ff.Fecha,
                                                                 ticketId = t.ID,
                                                                 Monto = t.MontoImpuestoMunicipal + t.MontoIVA + t.Precio
                                                             })
                                                .Distinct()
                                                .ToArray();

                    // Groups by the date obtenerFecha yields for each row. Cantidad is the number
                    // of rows in the group, because Count counts the projected booleans whether
                    // true or false, and Monto is the sum of the amounts. Three tickets on one
                    // bucket date with amounts 10, 20 and 5 give Cantidad 3 and Monto 35.
                    ReporteHistograma[] consolidado = resultTickets
                        .GroupBy(t => t.obtenerFecha, t => new
                        {
                            Fecha = t.obtenerFecha,
                            Monto = t.Monto
                        })
                        .Select(g => new ReporteHistograma
                        {
                            Fecha = g.Key,
                            Cantidad = g.Select(x => x.Fecha == g.Key).Count(),
                            Monto = g.Sum(x => x.Monto)
                        })
                        .Distinct()
                        .OrderBy(x => x.Fecha)
                        .ToArray();
                    // Zero entries for empty days are collected here first. The real buckets are
                    // appended afterwards, and the whole list is sorted again.
                    var resultado = new List<ReporteHistograma>();

                    // When the converted bounds are equal, no padding is built and the grouped
                    // buckets are returned as they are.
                    if (filtro.hasta != filtro.desde)
                    {
                        // The first padded day comes from desde. The last comes from hasta minus
                        // one day, which undoes the extra day added to fHasta, and both pass
                        // through Comun.DateTimeWithZone.
                        var desdeFechaTransaccion = Comun.DateTimeWithZone(filtro.desde, TimeZoneInfo.FindSystemTimeZoneById(filtro.tz));
                        var hastaFechaTransaccion = Comun.DateTimeWithZone(filtro.hasta.AddDays(-1), TimeZoneInfo.FindSystemTimeZoneById(filtro.tz));

                        DateTime auxiliarDesde = desdeFechaTransaccion;

                        var rango = new List<DateTime> { desdeFechaTransaccion };

                        // Adds one day at a time until the last day is reached, so a request for
                        // days 1 to 3 lists days 1, 2 and 3. If the last day is not later than the
                        // start, only the start day is listed.
                        while (hastaFechaTransaccion > auxiliarDesde)
                        {
                            auxiliarDesde = auxiliarDesde.AddDays(1);
                            rango.Add(auxiliarDesde);
                        }

                        foreach (DateTime fecha in rango)
                        {
                            // A day counts as present only when a bucket's Fecha equals it
                            // exactly, including the time of day.
                            if (consolidado.Where(x => x.Fecha == fecha).Count() == 0)
                            {
                                ReporteHistograma element = new ReporteHistograma
                                {
                                    Cantidad = 0,
                                    Fecha = fecha,
                                    Monto = 0
                                };

                                resultado.Add(element);
                            }
                        }

                        resultado.AddRange(consolidado);

                        consolidado = resultado
                           .OrderBy(x => x.Fecha)
                           .ToArray();
                    }
                    // Sorted ascending by date whether or not padding was added.
                    return consolidado;
                }
                catch (Exception ex)
                {
                    // Any failure in the query, grouping or padding becomes a fault with code 0
                    // and the exception's message, sent with the status NoContent.
                    Error objError = new Error
                    {
                        Code = 0,
                        Message = ex.Message
                    };

                    throw new WebFaultException<Error>(objError, HttpStatusCode.NoContent);
                }
                finally
                {
                    // Runs on both the return and the fault, so the context is released either
                    // way.
                    db.Dispose();
                }

                #endregion LA DIFERENCIA ENTRE FECHAS ES MENOR A UN MES Ó HASTA ES IGUAL A DESDE
            }
            else if (diferenciaTotal.Days < 367)
            {
                #region LA DIFERENCIA ENTRE FECHAS ES MENOR A UN AÑO

                // From 31 to 366 whole days, the buckets are months.
                try
                {
                    db.CommandTimeout = 100;

                    ReporteHistogramaList[] resultTickets = (from t in db.Tickets
                                                             join ff in db.FacturaFuncions on t.FacturaFuncionID equals ff.ID
                                                             where filtro.funciones.Contains((int)t.FacturaFuncion.FuncionID)
                                                             && t.StatusID == (int)TicketStatusEnum.Vendido
                                                             && ff.Fecha >= filtro.desde && ff.Fecha <= filtro.hasta
                                                             && t.TipoEntrada.EsCortesia == false
                                                             select new ReporteHistogramaList
                                                             {
                                                                 timeZone = filtro.tz,
                                                                 Fecha = ff.Fecha,
                                                                 ticketId = t.ID,
                                                                 Monto = t.MontoImpuestoMunicipal + t.MontoIVA + t.Precio
                                                             })
                                .Distinct()
                                .ToArray();

                    ReporteHistograma[] consolidado = resultTickets
                        .GroupBy(t => t.obtenerFecha, t => new
                        {
                            Fecha = t.obtenerFecha,
                            Monto = t.Monto
                        })
                        .Select(g => new ReporteHistograma
                        {
                            Fecha = g.Key,
                            Cantidad = g.Select(x => x.Fecha == g.Key).Count(),
                            Monto = g.Sum(x => x.Monto)
                        })
                        .Distinct()
                        .OrderBy(x => x.Fecha)
                        .ToArray();

                    var resultado = new List<ReporteHistograma>();

                    // Month padding starts at the first day of desde's month and ends one month
                    // before hasta. With desde on day 10 of month M and hasta on day 5 of month
                    // M+3, the start is day 1 of M and the end is day 5 of M+2. The loop then adds
                    // M+1, M+2 and M+3, because day 1 of M+2 is still before the end.
                    DateTime desdeFechaTransaccion = Comun.DateTimeWithZone(new DateTime(filtro.desde.Year, filtro.desde.Month, 1), TimeZoneInfo.FindSystemTimeZoneById(filtro.tz));
                    DateTime hastaFechaTransaccion = Comun.DateTimeWithZone(filtro.hasta.AddMonths(-1), TimeZoneInfo.FindSystemTimeZoneById(filtro.tz));

                    DateTime auxiliarDesde = desdeFechaTransaccion;

                    var rango = new List<DateTime> { desdeFechaTransaccion };

                    // The loop stops only after it has added a month at or past
                    // hastaFechaTransaccion, so the last padded month can lie beyond the end
                    // value.
                    while (hastaFechaTransaccion > auxiliarDesde)
                    {
                        auxiliarDesde = auxiliarDesde.AddMonths(1);
                        rango.Add(auxiliarDesde);
                    }

                    foreach (DateTime fecha in rango)
                    {
                        // Exact Fecha match, as in the daily branch: a month is filled only when a
                        // grouped bucket's date equals the padded date.
                        if (consolidado.Where(x => x.Fecha == fecha).Count() == 0)
                        {
                            ReporteHistograma element = new ReporteHistograma
                            {
                                Cantidad = 0,
                                Fecha = fecha,
                                Monto = 0
                            };

                            resultado.Add(element);
                        }
                    }

                    resultado.AddRange(consolidado);

                    consolidado = resultado
                       .OrderBy(x => x.Fecha)
                       .ToArray();

                    return consolidado;
                }
                catch (Exception ex)
                {
                    // Same fault shape as the daily branch: code 0, the exception's message,
                    // status NoContent.
                    Error objError = new Error
                    {
                        Code = 0,
                        Message = ex.Message
                    };

                    throw new WebFaultException<Error>(objError, HttpStatusCode.NoContent);
                }
                finally
                {
                    // Disposes the shared context on both the return and the fault.
                    db.Dispose();
                }

                #endregion
            }
            else
            {
                #region LA DIFERENCIA ENTRE FECHAS ES MAYOR A UN AÑO

                // Spans beyond 366 whole days use yearly buckets.
                try
                {
                    db.CommandTimeout = 100;

                    ReporteHistogramaList[] resultTickets = (from t in db.Tickets
                                                             join ff in db.FacturaFuncions on t.FacturaFuncionID equals ff.ID
                                                             where filtro.funciones.Contains((int)t.FacturaFuncion.FuncionID)
                                                             && t.StatusID == (int)TicketStatusEnum.Vendido
                                                             && ff.Fecha >= filtro.desde && ff.Fecha <= filtro.hasta
                                                             && t.TipoEntrada.EsCortesia == false
                                                             select new ReporteHistogramaList
                                                             {
                                                                 timeZone = filtro.tz,
                                                                 Fecha = ff.Fecha,
                                                                 ticketId = t.ID,
                                                                 Monto = t.MontoImpuestoMunicipal + t.MontoIVA + t.Precio
                                                             })
                                .Distinct()
                                .ToArray();

                    ReporteHistograma[] consolidado = resultTickets
                        .GroupBy(t => t.obtenerFecha, t => new
                        {
                            Fecha = t.obtenerFecha,
                            Monto = t.Monto
                        })
                        .Select(g => new ReporteHistograma
                        {
                            Fecha = g.Key,
                            Cantidad = g.Select(x => x.Fecha == g.Key).Count(),
                            Monto = g.Sum(x => x.Monto)
                        })
                        .Distinct()
                        .OrderBy(x => x.Fecha)
                        .ToArray();

                    var resultado = new List<ReporteHistograma>();

                    // Year padding uses January 1 of the already converted bounds, with no further
                    // zone conversion. Desde in year Y and hasta in year Y+2 give Y, Y+1 and Y+2.
                    DateTime fechaDesde = new DateTime(filtro.desde.Year, 1, 1);
                    DateTime fechaHasta = new DateTime(filtro.hasta.Year, 1, 1);

                    DateTime auxiliarDesde = fechaDesde;

                    var rango = new List<DateTime> { auxiliarDesde };

                    while (fechaHasta > auxiliarDesde)
                    {
                        auxiliarDesde = auxiliarDesde.AddYears(1);
                        rango.Add(auxiliarDesde);
                    }

                    foreach (var fecha in rango)
                    {
                        // Unlike the other branches, a year counts as filled when any bucket falls
                        // in that year, whatever its exact date.
                        if (consolidado.Where(x => x.Fecha.Year == fecha.Year).Count() == 0)
                        {
                            ReporteHistograma element = new ReporteHistograma
                            {
                                Cantidad = 0,
                                Fecha = fecha,
                                Monto = 0
                            };

                            resultado.Add(element);
                        }
                    }

                    // The grouped buckets are appended unchanged, so a year can hold several
                    // entries if obtenerFecha returns several distinct dates within it.
                    resultado.AddRange(consolidado);

                    consolidado = resultado
                       .OrderBy(x => x.Fecha)
                       .ToArray();

                    return consolidado;
                }
                catch (Exception ex)
                {
                    // Same fault shape as the other branches: code 0, the exception's message,
                    // status NoContent.
                    Error objError = new Error
                    {
                        Code = 0,
                        Message = ex.Message
                    };

                    throw new WebFaultException<Error>(objError, HttpStatusCode.NoContent);
                }
                finally
                {
                    // Releases the context after the yearly result or fault.
                    db.Dispose();
                }
                #endregion
            }
        }
        #endregion Metodos

        /// <summary>
        /// Carries the parsed request between the steps of the method. tz is the zone name of the
        /// first function, and funciones holds the requested function IDs. desde is midnight of
        /// fDesde and hasta is midnight of the day after fHasta, and both are later converted with
        /// tz.
        /// </summary>
        private class FiltroHistograma
        {
            public string tz;
            public int[] funciones;
            public DateTime desde;
            public DateTime hasta;
        }
    }
}
