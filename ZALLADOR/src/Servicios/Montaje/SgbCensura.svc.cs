/*
 * Exposes censorship records from the Censuras table as a JSON web service, with listing, lookup
 * by ID, update, insert and a filtered, paged search. Every method opens its own
 * DatabaseDataContext and turns model rows into Objetos.Censura objects carrying ID, Nombre and
 * NombreIngles. The read and search methods turn failures into a WebFaultException carrying an
 * Error object, while update and insert swallow failures and return false or null. The POST
 * methods take form fields, and update and insert expect a field "censura" holding the record as
 * JSON.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.Linq;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using Newtonsoft.Json;
using Censura = ZALLADOR.Objetos.Censura;

namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// PerCall builds a fresh instance for every request, so no state is shared between calls.
    /// </summary>
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbCensura
    {
        [WebGet(UriTemplate = "Obtener", ResponseFormat = WebMessageFormat.Json)]
        public Censura[] Obtener()
        {
            // The query must be materialized with ToArray before this block ends, because
            // disposing the context makes later enumeration impossible.
            using (var dbContext = new DatabaseDataContext())
            {
                try
                {
                    var res = dbContext.Censuras.Select(c => new Censura()
                    {
                        ID = c.ID,
                        Nombre = c.Nombre,
                        NombreIngles = c.NombreIngles
                    }).ToArray();

                    return res;
                }
                catch (Exception e)
                {
                    var error = new Error();
                    error.Code = 0;
                    error.Message = e.Message;
                    // The fault is sent with HTTP status 204, and the exception text goes in the
                    // Error message with code 0.
                    throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
                }
            }
        }

        [WebGet(UriTemplate = "ObtenerPorID?Censura={cID}", ResponseFormat = WebMessageFormat.Json)]
        public Censura[] ObtenerPorID(string cID)
        {
            using (var dbContext = new DatabaseDataContext())
            {
                try
                {
                    // A cID that is not an integer makes the query throw, and the catch below
                    // turns that into the fault. No matching row gives an empty array rather than
                    // an error.
                    var res = dbContext.Censuras.Where(c => c.ID == int.Parse(cID)).Select(c => new Censura()
                    {
                        ID = c.ID,
                        Nombre = c.Nombre,
                        NombreIngles = c.NombreIngles
                    }).ToArray();

                    return res;
                }
                catch (Exception e)
                {
                    var error = new Error();
                    error.Code = 0;
                    error.Message = e.Message;
                    throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
                }
            }
        }

        [WebInvoke(UriTemplate = "Actualizar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool Actualizar(NameValueCollection nvc)
        {
            using (var dbContext = new DatabaseDataContext())
            {
                try
                {
                    // A missing or empty form leaves an empty string, which gives no usable
                    // object, so the steps below throw and the method returns false.
                    string censuraJson = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["censura"];
                    var censuraActualizar = JsonConvert.DeserializeObject<Censura>(censuraJson);
                    // First throws when no row has this ID, so an unknown ID yields false and
                    // never inserts a row.
                    var censura = dbContext.Censuras.Where(t => t.ID == censuraActualizar.ID).First();
                    censura.Nombre = censuraActualizar.Nombre;
                    censura.NombreIngles = censuraActualizar.NombreIngles;
                    // Only Nombre and NombreIngles are written back to the fetched row. Its ID and
                    // any other columns stay as loaded.
                    dbContext.SubmitChanges();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        [WebInvoke(UriTemplate = "Agregar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Censura Agregar(NameValueCollection nvc)
        {
            using (var dbContext = new DatabaseDataContext())
            {
                try
                {
                    string censuraJson = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["censura"];
                    var censuraAgregar = JsonConvert.DeserializeObject<Censura>(censuraJson);
                    // Any ID in the incoming JSON is ignored for the insert.
                    var censuraModel = new ZALLADOR.Model.Censura()
                    {
                        Nombre = censuraAgregar.Nombre,
                        NombreIngles = censuraAgregar.NombreIngles
                    };
                    dbContext.Censuras.InsertOnSubmit(censuraModel);
                    dbContext.SubmitChanges();
                    // The ID is copied from the model entity only after SubmitChanges, so the
                    // returned object carries the key the entity holds once the insert has run.
                    censuraAgregar.ID = censuraModel.ID;
                    return censuraAgregar;
                }
                catch
                {
                    // Any failure, including bad JSON or a database error, returns null rather
                    // than a fault.
                    return null;
                }
            }
        }

        [WebInvoke(UriTemplate = "buscadorPaginado", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ListaCensura buscadorPaginado(NameValueCollection nvc)
        {
            using (var dbContext = new DatabaseDataContext())
            {
                // All four values are empty when the form is missing. A key absent from a
                // non-empty form comes back as null from the indexer.
                string cenID = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["ID"];
                string cenNombre = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["Nombre"];
                string cg = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["cantidad"];
                string pg = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["pagina"];
                int cantidad = 0, pagina = 0;
                // Failed parses leave cantidad and pagina at 0.
                int.TryParse(cg, out cantidad);
                int.TryParse(pg, out pagina);
                List<Censura> listaCensura = new List<Censura>();
                try
                {
                    //obtener todos los Censuras
                    int idBuscado;
                    // A numeric ID takes precedence over the name. An ID of 0 means every row, and
                    // any other ID selects at most one row.
                    if (int.TryParse(cenID, out idBuscado))
                    {
                        if (idBuscado == 0)
                        {
                            var censuraModel = dbContext.Censuras.Select(c => new Censura()
                            {
                                ID = c.ID,
                                Nombre = c.Nombre,
                                NombreIngles = c.NombreIngles
                            }).ToList();
                            listaCensura.AddRange(censuraModel);
                        }
                        else
                        {
                            var censura = dbContext.Censuras.Where(c => c.ID == idBuscado).Select(c => new Censura()
                            {
                                ID = c.ID,
                                Nombre = c.Nombre,
                                NombreIngles = c.NombreIngles
                            }).FirstOrDefault();
                            if (censura != null)
                                listaCensura.Add(censura);
                        }
                    }
                    else if (cenNombre != null)
                    {
                        // When the form has keys but no Nombre, cenNombre is null, this branch is
                        // skipped and the result is empty.
                        var ejeCuentaCorreo = dbContext.Censuras.Where(c => c.Nombre.Contains(cenNombre)).Select(c => new Censura()
                        {
                            ID = c.ID,
                            Nombre = c.Nombre,
                            NombreIngles = c.NombreIngles
                        }).ToList();
                        listaCensura.AddRange(ejeCuentaCorreo);
                    }

                    //Paginacion
                    ListaCensura retorno = new ListaCensura();
                    // An empty result returns a ListaCensura with its fields left at their
                    // defaults.
                    if (listaCensura != null && listaCensura.Count > 0)
                    {
                        // A page size of 0 puts every result on one page.
                        if (cantidad == 0)
                            cantidad = listaCensura.Count;
                        // Duplicates are removed by ComparadorCensura, then rows are sorted by
                        // highest ID first. For example, with cantidad 10 and pagina 2, rows 11 to
                        // 20 are returned. With pagina 0 the skip count is negative, so nothing is
                        // skipped and the first page is returned.
                        retorno.censura = listaCensura.Distinct(new ComparadorCensura()).OrderByDescending(x => x.ID).Skip(cantidad * (pagina - 1)).Take(cantidad).ToArray();
                        // This rounds count divided by cantidad up, using the count before
                        // duplicates are removed. For example, 25 rows at 10 per page gives 2.5,
                        // which leaves a remainder, so the result is 25/10+1 = 3. With 20 rows the
                        // remainder is zero and the result is 2.
                        retorno.cantidadPaginas = decimal.Parse(listaCensura.Count().ToString()) / decimal.Parse(cantidad.ToString()) % decimal.One == decimal.Zero ? listaCensura.Count() / cantidad : int.Parse((listaCensura.Count() / cantidad + 1).ToString());
                    }

                    return retorno;
                }
                catch (Exception e)
                {
                    var error = new Error();
                    error.Code = 0;
                    error.Message = e.Message;
                    // Search failures use the same 204 fault as the read methods.
                    throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
                }
            }
        }
    }
}
