/*
 * Serves two JSON GET operations of the SgbEvento service that read events through a LINQ to SQL
 * data context. The first returns only the ID and name of active events that have recent or future
 * functions, filtered by producer, by company, or across all companies when the company is 1. The
 * second calls a search stored procedure, joins its ids back to events and their cities, and
 * returns one page of detailed events plus a page count. Each method opens its own
 * DatabaseDataContext, disposes it when done, and turns failures during the query into a
 * WebFaultException carrying an Error object.
 */
using ZALLADOR.Objetos;
using ZALLADOR.Model;
using System;
using System.Linq;
using System.Web;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;


namespace ZALLADOR.Servicios.Montaje
{
        public partial class SgbEvento
        {
            /// <summary>
            /// The producer ID takes precedence: any pID other than the string "0" filters by
            /// producer, and eID is read only when pID is "0".
            /// </summary>
            [WebGet(UriTemplate = "ObtenerEventoPorProductoraEmpresa?ProductoraID={pID}&EmpresaID={eID}", ResponseFormat = WebMessageFormat.Json)]
            public ZALLADOR.Objetos.Evento[] ObtenerEventoPorProductoraEmpresa(string pID, string eID)
            {
                DateTime Local = Comun.ObtenerFechayHora();
                using (var Base = new DatabaseDataContext())
                {
                    try
                    {
                        // The parsed value is discarded, so this only checks the format: a
                        // non-numeric or null pID throws here and ends in the fault below instead
                        // of reaching a query.
                        int.Parse(pID);
                        // This compares the text, not the number, so "00" parses but still takes
                        // the producer branch and filters on producer 0.
                        if (pID != "0")
                        {
                            // solo se devuelven los eventos activos
                            return (from ev in Base.Eventos
                                    join fn in Base.Funcions on ev.ID equals fn.EventoID
                                    where fn.ProductoraID == int.Parse(pID)
                                    && ev.StatusID == 1
                                    && (fn.StatusID == 1
                                     || fn.StatusID == 2)
                                    && fn.Fecha > DateTime.UtcNow.AddDays(-2)
                                    select new Objetos.Evento
                                    {
                                        // Only ID and Nombre are filled. ToList runs the query in
                                        // the database first, so the Distinct with
                                        // ComparadorEvento runs in memory and does not need to be
                                        // translated to SQL. The join yields one row per function,
                                        // which is why duplicates appear before Distinct.
                                        ID = ev.ID,
                                        Nombre = ev.Nombre
                                    }).ToList().Distinct(new ComparadorEvento()).ToArray();
                        }
                        else
                        {
                            // Company 1 gets events from every company. Unlike the producer
                            // branch, functions in status 2 are excluded here and in the next
                            // branch. The Fecha filter keeps functions dated within the last two
                            // days or later.
                            if (int.Parse(eID.Trim()) == 1)
                            {
                                // SOLO SE DEVUELVEN LOS EVENTOS ACTIVOS
                                return (from ev in Base.Eventos
                                        join fn in Base.Funcions on ev.ID equals fn.EventoID
                                        where ev.StatusID == 1 && fn.StatusID == 1
                                        && fn.Fecha > DateTime.UtcNow.AddDays(-2)
                                        select new Objetos.Evento
                                        {
                                            ID = ev.ID,
                                            Nombre = ev.Nombre
                                        }).ToList().Distinct(new ComparadorEvento()).ToArray();
                            }
                            else
                            {
                                // SOLO SE DEVUELVEN LOS EVENTOS ACTIVOS
                                return (from ev in Base.Eventos
                                        join fn in Base.Funcions on ev.ID equals fn.EventoID
                                        where fn.EmpresaID == int.Parse(eID)
                                        && ev.StatusID == 1
                                        && fn.StatusID == 1
                                        && fn.Fecha > DateTime.UtcNow.AddDays(-2)
                                        select new Objetos.Evento
                                        {
                                            // Same projection and in-memory de-duplication as the
                                            // other branches, limited to functions of the given
                                            // company.
                                            ID = ev.ID,
                                            Nombre = ev.Nombre
                                        }).ToList().Distinct(new ComparadorEvento()).ToArray();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Objetos.Error er = new Objetos.Error();
                        er.Code = (int)0;
                        er.Message = ex.Message;

                        // Every exception, including a bad pID or eID format, becomes a fault with
                        // Code 0, the exception's message and HTTP status 204.
                        throw new WebFaultException<Objetos.Error>(er, HttpStatusCode.NoContent);
                    }
                }
            }

            /// <summary>
            /// The string parameters come from the query string. eid and pid default to "0", and
            /// the filter values are passed on to the stored procedure as they are.
            /// </summary>
            [WebGet(UriTemplate = "ObtenerFiltroSGBLight?cantidad={c}&pagina={p}&id={id}&nombre={n}&status={sid}&empresa={eid}&productora={pid}", ResponseFormat = WebMessageFormat.Json)]
            public ZALLADOR.Objetos.EventoPaginado ObtenerFiltroSGBLight(string c, string p, string id, string n, string sid, string eid = "0", string pid = "0")
            {
                // The context is not in a using block. The finally clause at the end of the query
                // block disposes it.
                DatabaseDataContext Base = new DatabaseDataContext();
                int PcantItem, Ppagina, i_id, productoraID, empresaID, statusID;

                try
                {
                    // TryParse leaves 0 in the output when the input is null or not a number, so a
                    // bad value turns into a 0 filter here and in the parses that follow.
                    Int32.TryParse(id, out i_id);
                }
                catch
                {
                    Objetos.Error er = new Objetos.Error();
                    er.Code = 2002;
                    er.Message = "el parametro\u00A0(eventoID) tiene un formato errado.";
                    throw new WebFaultException<Objetos.Error>(er, HttpStatusCode.BadRequest);
                }


                try
                {
                    Int32.TryParse(sid, out statusID);
                }
                catch
                {
                    Objetos.Error er = new Objetos.Error();
                    er.Code = 2002;
                    er.Message = "el parametro\u00A0(ID) tiene un formato errado.";
                    throw new WebFaultException<Objetos.Error>(er, HttpStatusCode.BadRequest);
                }

                try
                {
                    Int32.TryParse(pid, out productoraID);
                }
                catch
                {
                    Objetos.Error er = new Objetos.Error();
                    er.Code = 2002;
                    er.Message = "el parametro\u00A0(productoraID) tiene un formato errado.";
                    throw new WebFaultException<Objetos.Error>(er, HttpStatusCode.BadRequest);
                }

                try
                {
                    Int32.TryParse(eid, out empresaID);
                }
                catch
                {
                    Objetos.Error er = new Objetos.Error();
                    er.Code = 2002;
                    er.Message = "el parametro\u00A0(empresaID) tiene un formato errado.";
                    throw new WebFaultException<Objetos.Error>(er, HttpStatusCode.BadRequest);
                }

                try
                {
                    Int32.TryParse(c, out PcantItem);
                }
                catch
                {
                    Objetos.Error er = new Objetos.Error();
                    er.Code = 2002;
                    er.Message = "el parametro\u00A0(Cantidad) tiene un formato errado.";
                    throw new WebFaultException<Objetos.Error>(er, HttpStatusCode.BadRequest);
                }

                try
                {
                    // The page number from the caller is 1-based. For example, c=10 and p=3 give
                    // Ppagina 2, so Skip(20).Take(10) returns items 21 to 30. Page 1 maps to
                    // offset 0.
                    Int32.TryParse(p, out Ppagina);
                    //nota: sql server comienza a paginar desde cero:
                    Ppagina--;
                }
                catch
                {
                    Objetos.Error er = new Objetos.Error();
                    er.Code = 2002;
                    er.Message = "el parametro\u00A0(Pagina) tiene un formato errado.";
                    throw new WebFaultException<Objetos.Error>(er, HttpStatusCode.BadRequest);
                }

                try
                {
                    var retorno = new Objetos.EventoPaginado();
                    // The stored procedure takes the name, company, status, event ID and producer
                    // filters. ToList materializes its rows, so the joins below run in memory over
                    // this list together with the event and city tables.
                    var sps = Base.sp_BuscarEventosFiltrosSGBLight(n, empresaID, statusID, i_id, productoraID).ToList();

                    // Both joins are inner joins, so an id from the procedure with no matching
                    // event, or an event with no EventoCiudads row, is left out of the result.
                    var eventos = (from a in (from sp in sps
                                    join ev in Base.Eventos
                                    on sp.id equals ev.ID
                                    select new
                                    {
                                        sp,
                                        ev
                                    })
                                    join ec in Base.EventoCiudads
                                    on a.ev.ID equals ec.EventoID
                                    select new Objetos.Evento
                                    {
                                        // Category, genre and status text come through the event's
                                        // navigation properties for each joined row.
                                        Categoria = new Objetos.Categoria
                                        {
                                            ID = a.ev.CategoriaID,
                                            Nombre = a.ev.Categoria.Nombre,
                                            NombreIngles = a.ev.Categoria.NombreIngles
                                        },
                                        Genero = new Objetos.Genero
                                        {
                                            ID = a.ev.GeneroID,
                                            NombreIngles = a.ev.Genero.NombreIngles,
                                            Nombre = a.ev.Genero.Nombre
                                        },
                                        ID = a.ev.ID,
                                        Nombre = a.ev.Nombre,
                                        Status = a.ev.Status.Descripcion,
                                        StatusID = a.ev.StatusID,
                                        Subtitulo = a.ev.Subtitulo,
                                        SubtituloIngles = a.ev.SubtituloIngles,
                                        DescripcionIngles = a.ev.DescripcionIngles,
                                        VentaPorTaquilla = a.ev.VentaPorTaquilla,
                                        VentaPorCanales = a.ev.VentaPorCanales,
                                        PrincipalElrodex = a.ev.PrincipalElrodex,
                                        EsElroDex = a.ev.esElroDex,
                                        PrincipalElrodexID = a.ev.Elrodexs.Count > 0 ? a.ev.Elrodexs[0].EventoPrincipalID : 0 
                                    });

                    // The city join repeats an event once per city, so duplicates are removed and
                    // the events sorted by descending ID before Skip/Take; the page count below is
                    // based on the same distinct ids.
                    retorno.Eventos = eventos
                        .Distinct(new ComparadorEvento())
                        .OrderByDescending(x => x.ID)
                        .Skip(PcantItem * Ppagina).Take(PcantItem)                                                
                        .ToArray();

                    // This repeats the same two joins but counts distinct procedure ids, so an
                    // event listed in several cities counts once. The ceiling logic that follows
                    // works like this: with 25 ids and 10 per page, 2.5 has a fraction, so
                    // CantidadPaginas is 25/10+1 = 3; with 20 ids it is exactly 2. A cantidad of 0
                    // makes the decimal division throw, and that ends in the fault below.
                    var totalregistros = (from a in (from sp in sps
                                          join ev in Base.Eventos
                                          on sp.id equals ev.ID
                                          select new
                                          {
                                              sp, 
                                              ev
                                          })
                                   join ec in Base.EventoCiudads
                                   on a.ev.ID equals ec.EventoID
                                   select a.sp.id).Distinct().ToList().Count();

                    //logica matematica elemental: si el resultado es exacto, el resultado de la división es el resultado de la paginacion
                    //en cambio si existen decimales, el resultado de la paginacion, es la división + 1
                    retorno.CantidadPaginas = Decimal.Parse(totalregistros.ToString()) / Decimal.Parse(PcantItem.ToString()) % 1 == 0 ? totalregistros / PcantItem : int.Parse((totalregistros / PcantItem + 1).ToString());
                    
                    // Eventos holds the requested page, and CantidadPaginas is based on the full
                    // distinct total.
                    return retorno;
                }
                catch (Exception ex)
                {
                    // Any failure in the procedure call, the joins or the paging becomes a fault
                    // with Code 0, the exception's message and HTTP status 204.
                    Objetos.Error er = new Objetos.Error();
                    er.Code = 0;
                    er.Message = ex.Message;

                    throw new WebFaultException<Objetos.Error>(er, HttpStatusCode.NoContent);
                }
                finally
                {
                    // Runs after the query block either returns or throws, so the context is
                    // released on both paths.
                    Base.Dispose();
                }
            }
        }
}
