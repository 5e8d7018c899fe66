/*
 * Exposes genre records from a LINQ to SQL database as a JSON REST service. Each operation creates
 * its own DatabaseDataContext, copies database rows into Objetos.Genero objects and disposes the
 * context in finally. The read operations turn any exception into a WebFaultException that carries
 * an Error with Code 0, the exception message and HTTP status 204. The two write operations take a
 * JSON genre from the "genero" form field, and report failure by returning false or null instead
 * of a fault.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Web;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using Newtonsoft.Json;
using Genero = ZALLADOR.Objetos.Genero;

namespace ZALLADOR.Servicios.Montaje
{
	/// <summary>
	/// With PerCall, WCF builds a new instance for every request, and the class keeps no fields, so
	/// no state is shared between calls.
	/// </summary>
	[ServiceContract]
    [System.ServiceModel.Activation.AspNetCompatibilityRequirements(RequirementsMode = System.ServiceModel.Activation.AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
	public class SgbGenero
	{
        [WebGet(UriTemplate = "Obtener", ResponseFormat = WebMessageFormat.Json)]
        public Genero[] Obtener()
        {
            // The context is created outside try so finally can dispose it, and ToArray runs the
            // query inside try, before that disposal.
            DatabaseDataContext cl = new DatabaseDataContext();
            try
            {
                return (from g in cl.Generos
                        select new Genero()
                        {
                            ID = g.ID,
                            NombreIngles = g.NombreIngles,
                            Nombre = g.Nombre
                        }).ToArray();
            }
            catch (Exception ex)
            {
                ZALLADOR.Objetos.Error err = new ZALLADOR.Objetos.Error();
                err.Code = 0;
                err.Message = ex.Message;
                // Callers see the failure as status 204 with an Error body whose Message is the
                // exception text.
                throw new WebFaultException<ZALLADOR.Objetos.Error>(err, HttpStatusCode.NoContent);
            }
            finally { cl.Dispose(); }
        }

        [WebGet(UriTemplate = "ObtenerPorID?genero={gid}", ResponseFormat = WebMessageFormat.Json)]
        public Genero[] ObtenerPorID(string gid)
        {
            DatabaseDataContext cl = new DatabaseDataContext();
            try
            {
                // If gid is not an integer, int.Parse throws and the catch turns that into the
                // fault. Otherwise the array holds zero or one genre.
                return (from g in cl.Generos
                        where g.ID == int.Parse(gid)
                        select new Genero()
                        {
                            ID = g.ID,
                            NombreIngles = g.NombreIngles,
                            Nombre = g.Nombre
                        }).ToArray();
            }
            catch (Exception ex)
            {
                ZALLADOR.Objetos.Error err = new ZALLADOR.Objetos.Error();
                err.Code = 0;
                err.Message = ex.Message;
                throw new WebFaultException<ZALLADOR.Objetos.Error>(err, HttpStatusCode.NoContent);
            }
            finally { cl.Dispose(); }
        }

        [WebInvoke(UriTemplate = "Actualizar", Method ="POST", ResponseFormat = WebMessageFormat.Json)]
        public bool Actualizar(NameValueCollection nvc)
        {
            DatabaseDataContext cl = new DatabaseDataContext();
            try
            {
                // When the collection is null or has no keys, the empty string goes to the
                // deserializer. A missing or unusable value throws later in the try, and the
                // method returns false.
                string json = nvc != null && nvc.HasKeys() ? nvc["genero"] : string.Empty;
                Genero obj = JsonConvert.DeserializeObject<Genero>(json);

                // First throws when no row has that ID, which also ends in false. The incoming ID
                // only selects the row, and only the two name fields are written.
                var genero = cl.Generos.Where(t => t.ID == obj.ID).First();
                genero.Nombre = obj.Nombre;
                genero.NombreIngles = obj.NombreIngles;
                cl.SubmitChanges();
                return true;

            }
            catch (Exception)
            { 
                return false; 
            }
            finally { cl.Dispose(); }
        }

        [WebInvoke(UriTemplate = "Agregar", Method ="POST", ResponseFormat = WebMessageFormat.Json)]
        public Genero Agregar(NameValueCollection nvc)
        {
            DatabaseDataContext cl = new DatabaseDataContext();
            try
            {
                string json = nvc != null && nvc.HasKeys() ? nvc["genero"] : string.Empty;
                Genero obj = JsonConvert.DeserializeObject<Genero>(json);

                // The ID is not copied from the input. The row gets its key from the insert.
                Model.Genero genero = new Model.Genero()
                {
                    Nombre = obj.Nombre,
                    NombreIngles = obj.NombreIngles
                };
                cl.Generos.InsertOnSubmit(genero);
                cl.SubmitChanges();
                // ID is read after SubmitChanges, so the returned object carries the key the
                // inserted row holds.
                obj.ID = genero.ID;

                return obj;

            }
            catch (Exception)
            {
                // Any failure, whether bad JSON or a database error, returns null rather than a
                // fault.
                return null;
            }
            finally { cl.Dispose(); }
        }

        [WebInvoke(UriTemplate = "buscadorPaginado", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ListaGenero buscadorPaginado(NameValueCollection nvc)
        {
            DatabaseDataContext cl = new DatabaseDataContext();

            // A key absent from the collection yields null. A null or empty collection yields
            // empty strings for all four values.
            string genID = nvc != null && nvc.HasKeys() ? nvc["ID"] : string.Empty;
            string genNombre = nvc != null && nvc.HasKeys() ? nvc["Nombre"] : string.Empty;
            string _cantidad = nvc != null && nvc.HasKeys() ? nvc["cantidad"] : string.Empty;
            string _pagina = nvc != null && nvc.HasKeys() ? nvc["pagina"] : string.Empty;

            int cantidad = 0;
            int pagina = 0;

            // TryParse sets the value to 0 when the text is missing or not numeric, so cantidad 0
            // and pagina 0 are the defaults.
            int.TryParse(_cantidad, out cantidad);
            int.TryParse(_pagina, out pagina);

            List<Genero> listaGeneros = new List<Genero>();
            try
            {
                int idBuscado;
                // A numeric ID takes precedence over the name: 0 returns every genre, and any
                // other number returns at most one match.
                if (int.TryParse(genID, out idBuscado))
                {
                    if (idBuscado == 0)
                    {
                        var genTotal = (from g in cl.Generos
                                        select new Genero()
                                        {
                                            ID = g.ID,
                                            Nombre = g.Nombre,
                                            NombreIngles = g.NombreIngles
                                        }).ToList();
                        listaGeneros.AddRange(genTotal);
                    }
                    else
                    {
                        var genTotal = (from g in cl.Generos
                                        where g.ID == idBuscado
                                        select new Genero()
                                        {
                                            ID = g.ID,
                                            Nombre = g.Nombre,
                                            NombreIngles = g.NombreIngles
                                        }).FirstOrDefault();
                        if (genTotal != null)
                            listaGeneros.Add(genTotal);
                    }
                }
                else if (genNombre != null)
                {
                    var genres = (from g in cl.Generos
                                    where g.Nombre.Contains(genNombre)
                                    select new Genero()
                                    {
                                        ID = g.ID,
                                        Nombre = g.Nombre,
                                        NombreIngles = g.NombreIngles
                                    }).ToList();
                    listaGeneros.AddRange(genres);
                }

                ListaGenero lista = new ListaGenero();

                // With no matches, lista is returned with its fields left at their defaults.
                if (listaGeneros != null && listaGeneros.Count > 0)
                {
                    // A page size of 0 becomes the whole result count, so everything fits on one
                    // page.
                    if (cantidad == 0)
                        cantidad = listaGeneros.Count;
                    // Duplicates are removed with ComparadorGeneroMaestro, and the highest IDs
                    // come first. Pages start at 1: cantidad 10 and pagina 3 skip 20 and take 10.
                    // Pagina 0 gives a negative skip, which Skip treats as 0.
                    lista.genero = listaGeneros.Distinct(new ComparadorGeneroMaestro()).OrderByDescending(x => x.ID).Skip(cantidad * (pagina - 1)).Take(cantidad).ToArray();
                    // Rounds count divided by cantidad up, using the count from before Distinct.
                    // For example, 25 and 10 give 2.5, which is not whole, so the result is
                    // 25/10+1 = 3. 20 and 10 give exactly 2.
                    lista.cantidadPaginas = decimal.Parse(listaGeneros.Count().ToString()) / decimal.Parse(cantidad.ToString()) % 1 == 0 ? listaGeneros.Count() / cantidad : int.Parse(((listaGeneros.Count() / cantidad) + 1).ToString());
                }

                return lista;

            }
            catch (Exception ex)
            {
                // Failures in the search follow the same 204 fault pattern as the other read
                // operations.
                ZALLADOR.Objetos.Error err = new ZALLADOR.Objetos.Error();
                err.Code = 0;
                err.Message = ex.Message;
                throw new WebFaultException<ZALLADOR.Objetos.Error>(err, HttpStatusCode.NoContent);
            }
            finally { cl.Dispose(); }
        }
	}
}
