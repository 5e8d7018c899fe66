/*
 * WCF JSON GET endpoints for listing free events and cinema showings, plus a lookup of a consumer
 * by email. ObtenerGratuitos and ObtenerEventoCineFunciones each open their own data context and
 * dispose it in a finally block. They call a stored query and convert function dates to the
 * venue's time zone with Model.Comun.DateTimeWithZone. They then shape the rows into
 * Objetos.Evento arrays. Any exception is rethrown as a WebFaultException carrying an
 * Objetos.Error with Code 0 and the exception message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Security.Cryptography;
using NLog;
using Encriptar_TM;


using System.Net;
using System.Data.Linq;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.ServiceModel;
using ZALLADOR.Objetos;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbEvento
    {
        [WebGet(UriTemplate = "ObtenerGratuitos?Ciudad={Ciudad}&Cantidad={c}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Evento[] ObtenerGratuitos(string Ciudad, string c)
        {
            DateTime FechaActual = Model.Comun.ObtenerFechayHora(null);
            Model.DatabaseDataContext dc = new Model.DatabaseDataContext();
            try
            {
                // A non-numeric Ciudad makes int.Parse throw, which the catch turns into a fault.
                // The rows are materialized into a list so the event query below can filter them
                // in memory for each event.
                var ret = (from fg in dc.ObtenerGratuitosPorCiudad(int.Parse(Ciudad))
                           select new { fg.FuncionID, fg.EventoID, fg.timezone, fg.FuncionFecha }).ToList();

                // Distinct event IDs are inner-joined to events, genres and categories, so an
                // event without a matching genre or category is dropped. Take(int.Parse(c)) runs
                // after ToList, so the limit is applied in memory. A zero or negative count yields
                // an empty array.
                Objetos.Evento[] lEventos = (from fg in ret.Select(x => x.EventoID).Distinct()
                                             join ev in dc.Eventos on fg equals ev.ID
                                             join g in dc.Generos on ev.GeneroID equals g.ID
                                             join ca in dc.Categorias on ev.CategoriaID equals ca.ID
                                             select new Objetos.Evento
                                                        {
                                                            // The first and last show dates come from that
                                                            // event's rows, ordered ascending or descending by
                                                            // raw date, then converted using each row's time
                                                            // zone name. A null date is replaced by the current
                                                            // UTC time before conversion.
                                                            Nombre = ev.Nombre,
                                                            ID = ev.ID,
                                                            FechaPrimeraFuncion = ret.Where(y => ev.ID == y.EventoID).OrderBy(y => y.FuncionFecha).Select(x => Model.Comun.DateTimeWithZone(x.FuncionFecha ?? DateTime.UtcNow, TimeZoneInfo.FindSystemTimeZoneById(x.timezone))).Distinct().FirstOrDefault(),
                                                            FechaUltimaFuncion = ret.Where(y => ev.ID == y.EventoID).OrderByDescending(y => y.FuncionFecha).Select(x => Model.Comun.DateTimeWithZone(x.FuncionFecha ?? DateTime.UtcNow, TimeZoneInfo.FindSystemTimeZoneById(x.timezone))).Distinct().FirstOrDefault(),
                                                            Genero = new Objetos.Genero { ID = g.ID, Nombre = g.Nombre, NombreIngles=g.NombreIngles },
                                                            Categoria = new Objetos.Categoria { ID = ca.ID, Nombre = ca.Nombre,NombreIngles=ca.NombreIngles },
                                                            Gratuito = true
                                                        }).ToList().Take(int.Parse(c)).ToArray();

                return lEventos;
            }
            catch (Exception ex)
            {

                Objetos.Error obj = new Objetos.Error();
                obj.Code = 0;
                obj.Message = ex.Message;
                // Errors reach the client as HTTP 204 with an Objetos.Error body rather than as an
                // event array.
                throw new WebFaultException<Objetos.Error>(obj, System.Net.HttpStatusCode.NoContent);

            }
            finally
            {
                dc.Dispose();
            }
        }

        [WebGet(UriTemplate = "ObtenerEventoCineFunciones?ID={cID}&fecha={fecha}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Evento[] ObtenerEventoCineFunciones(string cID, string fecha)
        {
            // Allows any origin to read this response from a browser.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            DateTime FechaActual = Model.Comun.ObtenerFechayHora(null);
            Model.DatabaseDataContext dc = new Model.DatabaseDataContext();
            try
            {
                // fecha is split on dashes as day-month-year. Fewer than three parts or
                // non-numeric parts throw, and the catch reports that as a fault. fechaConsulth
                // becomes midnight of the following day.
                DateTime fechaConsult = new DateTime(Convert.ToInt32(fecha.Split('-')[2]), Convert.ToInt32(fecha.Split('-')[1]), Convert.ToInt32(fecha.Split('-')[0]));
                DateTime fechaConsulth = new DateTime(Convert.ToInt32(fecha.Split('-')[2]), Convert.ToInt32(fecha.Split('-')[1]), Convert.ToInt32(fecha.Split('-')[0]));
                fechaConsulth = fechaConsulth.AddDays(1);

                int RecintoID = Convert.ToInt32(cID.Trim());
                List<Model.FuncionEventoconAgotadosPorRecintoParaCineResult> FuncionesRecinto = dc.FuncionEventoconAgotadosPorRecintoParaCine(RecintoID, fechaConsult).Select(c => c).ToList();
                // Keeps functions whose local time lies between midnight of the requested day and
                // midnight of the next. Both bounds are inclusive, so a show at exactly the next
                // midnight is kept.
                FuncionesRecinto = FuncionesRecinto.Where(x => fechaConsult <= Model.Comun.DateTimeWithZone(x.fecha ?? DateTime.Now, TimeZoneInfo.FindSystemTimeZoneById(x.timezonenombre)) && fechaConsulth >= Model.Comun.DateTimeWithZone(x.fecha ?? DateTime.Now, TimeZoneInfo.FindSystemTimeZoneById(x.timezonenombre))).ToList();

                // Each row produces an Evento, and ComparadorEvento collapses the duplicates. Each
                // Evento's Funcion array holds all rows with the same eventoid, reduced by
                // ComparadorFuncion and sorted by local time. Agotado is true unless every sale
                // window includes the current time and CantidadDisponible is positive. A null in
                // any compared field makes its comparison false, which marks the function Agotado.
                Objetos.Evento[] ret = FuncionesRecinto.Select(c => new Objetos.Evento
                {
                    DescripcionIngles = c.descripcion,
                    Nombre = c.nombre,
                    ID = c.eventoid??0,
                    duracion = c.duracion??0,
                    Censura =new Censura { NombreIngles=c.censura},
                    VideoUrl = c.url,
                    Funcion = FuncionesRecinto.Where(l => l.eventoid == c.eventoid).Select(l => new Funcion
                    {
                        Agotado =
                        !(
                            l.teinicioventa <= DateTime.Now && l.tefinventa >= DateTime.Now && l.fnfechafinventacanales >= DateTime.Now &&
                            l.disInicioFechaVenta <= DateTime.Now && l.etFinFechaVenta >= DateTime.Now &&
                            l.CantidadDisponible > 0 && l.etInicioFechaVenta <= DateTime.Now
                        ),

                        Fecha = Model.Comun.DateTimeWithZone(l.fecha??DateTime.Now, TimeZoneInfo.FindSystemTimeZoneById(l.timezonenombre)),
                        ID = l.funcionID??0,
                        distribucion = new Distribucion { MapaWebID = l.mapawebid??0 }
                    }).Distinct(new ComparadorFuncion()).OrderBy(f => f.Fecha).ToArray()

                }).Distinct(new ComparadorEvento()).ToArray();





                Evento[] lEventos = ret.ToArray();

                return lEventos;
            }
            catch (Exception ex)
            {

                Objetos.Error obj = new Objetos.Error();
                obj.Code = 0;
                obj.Message = ex.Message;

                throw new WebFaultException<Objetos.Error>(obj, System.Net.HttpStatusCode.NoContent);

            }
            finally
            {
                dc.Dispose();
            }

        }

        [WebGet(UriTemplate = "prueba", ResponseFormat = WebMessageFormat.Json)]
        public string prueba()
        {
            string test="PRUEBA@CORREO.EXAMPLE";
            Model.DatabaseDataContext dc = new Model.DatabaseDataContext();
            // Upper-casing the stored email lets the comparison with the upper-case literal match
            // regardless of case. Only the first match is used.
            Model.Consumidor consumidor =dc.Consumidors.Where(con => con.Email.ToUpper() == test).FirstOrDefault();

            return consumidor.Email;

        }

    }
}
