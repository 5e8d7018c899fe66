/*
 * WCF REST endpoints that read and add product categories in the database and return them as JSON.
 * Each operation opens its own DatabaseDataContext, maps entity rows onto the Objetos.Categoria or
 * DropDown types, and disposes the context in a finally block. Listing calls come in three forms:
 * a full list, a paged list filtered by ID or by text, and a dropdown list in one language.
 * Failures come back to the client as WebFaultException<Error>, with code 2001 or 2002 for bad
 * parameters and code 0 for database exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;
using ZALLADOR.Objetos;
using ZALLADOR.Model;
using Newtonsoft.Json.Linq;
using System.Collections.Specialized;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Web.Security;
using ZALLADOR.IntegracionMapasTM;
using System.Web;
using System.Data.Linq;
using System.Web.UI.WebControls;
using Categoria = ZALLADOR.Objetos.Categoria;

namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// PerCall creates a fresh instance for every request, so the class holds no shared state and
    /// each operation creates and disposes its own data context.
    /// </summary>
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]


    public class SgbCategoria
    {

        [OperationContract]
        [WebGet(UriTemplate = "Obtener", ResponseFormat = WebMessageFormat.Json)]
        public Categoria[] Obtener()
        {
            // Returns every category with StatusID included, unlike the paged listing, which
            // leaves StatusID unset.
            DatabaseDataContext Database = new DatabaseDataContext();
            try
            {
                List<Categoria> Categorias = new List<Categoria>();
                var Datas = (from c in Database.Categorias
                             select c).ToArray();

                foreach( var c in Datas)
                {
                    var Categoria = new Categoria();                    
                    Categoria.ID = c.ID;
                    Categoria.Nombre = c.Nombre;
                    Categoria.StatusID = c.StatusID;                    
                    Categoria.NombreIngles = c.NombreIngles;
                    Categorias.Add(Categoria);
                }
                return Categorias.ToArray();
            }
            catch (Exception ex)
            {
                var error = new Error();
                error.Code = 0;
                error.Message = ex.Message;
                // Database errors carry the exception message under code 0 and HTTP 204 NoContent,
                // the same way in every operation here.
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally { Database.Dispose(); }
        }

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json, UriTemplate = "ObtenerCategorias?pagina={p}&cantidad={pag}&query={txt}&id={id}")]
        public CategoriaPaginado ObtenerCategorias(string p, string pag, string txt, string id)
        {
            // These parses run before the try block, so a non-numeric page or page size throws
            // FormatException rather than the Error fault.
            int pagina = int.Parse(p);
            int cantidadxPagina = int.Parse(pag);
            DatabaseDataContext DB = new DatabaseDataContext();
            try
            {
                // Pages arrive 1-based and become 0-based for Skip; for example p=3 and pag=10
                // give Skip(20).Take(10), which returns rows 21 to 30 of the ordered list.
                pagina--;
                var respuesta = new CategoriaPaginado();
                // A nonzero id takes priority and txt is ignored; an id of 0 means no ID filter,
                // the same value ObtenerParaDropdown uses for its "select all" entry.
                if (int.Parse(id) != 0)
                {
                    var categoria = (from c in DB.Categorias
                                     where c.ID == int.Parse(id)
                                     orderby c.ID descending
                                     select new Categoria
                                     {
                                         ID = c.ID,
                                         Nombre = c.Nombre,
                                         NombreIngles = c.NombreIngles
                                     }).ToList().Distinct(new ComparadorCategoria()).ToArray();
                    // Duplicates are removed again and the page is sorted by ID descending after
                    // Skip/Take, so the order returned always matches the query order.
                    respuesta.Categoria = categoria.Skip(cantidadxPagina * pagina).Take(cantidadxPagina).ToList().Distinct(new ComparadorCategoria()).OrderByDescending(x => x.ID).ToArray();
                    // The page count rounds up: 20 rows at 10 per page gives 2.0, which has no
                    // remainder, so 20/10 = 2; 25 rows gives 2.5, so 25/10 + 1 = 3. A page size of
                    // 0 makes the decimal division throw, which ends in the code-0 fault.
                    respuesta.CantidadPaginas = decimal.Parse(categoria.Count().ToString()) / decimal.Parse(cantidadxPagina.ToString()) % 1 == 0 ? categoria.Count() / cantidadxPagina : int.Parse((categoria.Count() / cantidadxPagina + 1).ToString());
                    return respuesta;
                }
                // Only an exact empty string lists every category; any other text goes to the
                // filtered branch.
                if (txt == String.Empty)
                {
                    var categorias = (from c in DB.Categorias
                                      orderby c.ID descending
                                      select new Categoria
                                      {
                                          ID = c.ID,
                                          Nombre = c.Nombre,
                                          NombreIngles = c.NombreIngles
                                      }).ToList().Distinct(new ComparadorCategoria()).ToArray();
                    respuesta.Categoria = categorias.Skip(cantidadxPagina * pagina).Take(cantidadxPagina).ToList().Distinct(new ComparadorCategoria()).OrderByDescending(x => x.ID).ToArray();
                    respuesta.CantidadPaginas = decimal.Parse(categorias.Count().ToString()) / decimal.Parse(cantidadxPagina.ToString()) % 1 == 0 ? categorias.Count() / cantidadxPagina : int.Parse((categorias.Count() / cantidadxPagina + 1).ToString());
                }
                else
                {
                    // LINQ to SQL turns Contains into a SQL LIKE match on either the Spanish or
                    // the English name.
                    var categorias = (from c in DB.Categorias
                                      where c.Nombre.Contains(txt) || c.NombreIngles.Contains(txt)
                                      orderby c.ID descending
                                      select new Categoria
                                      {
                                          ID = c.ID,
                                          Nombre = c.Nombre,
                                          NombreIngles = c.NombreIngles
                                      }).ToList().Distinct(new ComparadorCategoria()).ToArray();
                    respuesta.Categoria = categorias.Skip(cantidadxPagina * pagina).Take(cantidadxPagina).ToList().Distinct(new ComparadorCategoria()).OrderByDescending(x => x.ID).ToArray();
                    respuesta.CantidadPaginas = decimal.Parse(categorias.Count().ToString()) / decimal.Parse(cantidadxPagina.ToString()) % 1 == 0 ? categorias.Count() / cantidadxPagina : int.Parse((categorias.Count() / cantidadxPagina + 1).ToString());
                }
                return respuesta;
            }
            catch (Exception ex)
            {
                var error = new Error();
                error.Code = 0;
                error.Message = ex.Message;
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally { DB.Dispose(); }
        }

        [OperationContract]
        [WebGet(UriTemplate = "ObtenerPorId?ID={ID}", ResponseFormat = WebMessageFormat.Json)]
        public Categoria ObtenerPorId(string ID)
        {
            // A missing or empty ID is rejected with 400 BadRequest and code 2001 before any
            // database work.
            if (string.IsNullOrEmpty(ID))
            {
                var error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (ID).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            int CategoriaID = 0;
            try
            {
                // TryParse leaves CategoriaID at 0 when ID is not a number, so the lookup then
                // searches for ID 0.
                int.TryParse(ID, out CategoriaID);
            }
            catch
            {
                var error = new Error();
                error.Code = 2002;
                error.Message = "el parametro (ID) tiene un formato errado.";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            var Database = new DatabaseDataContext();
            try
            {
                var Categoria = (from c in Database.Categorias
                                 where c.ID == CategoriaID
                                 select new Categoria
                                 {
                                     ID = c.ID,
                                     Nombre = c.Nombre,
                                     NombreIngles = c.NombreIngles,
                                     StatusID = c.StatusID                                     
                                 }).FirstOrDefault();
                // FirstOrDefault makes this return null when no category has the ID.
                return Categoria;
            }
            catch (Exception ex)
            {
                var error = new Error();
                error.Code = 0;
                error.Message = ex.Message;
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally { Database.Dispose(); }
        }


        /// <summary>
        /// Expects a form field named "categoria" that holds a Categoria as JSON, inserts it inside
        /// an explicit transaction, and returns it with its new ID.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "Agregar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]

        public Categoria Agregar(NameValueCollection nvc)
        {
            // A null collection, or one with no keys, is treated the same as a missing field.
            var Solicitud = (nvc != null && nvc.HasKeys()) ? nvc["categoria"] : string.Empty;

            if (string.IsNullOrEmpty(Solicitud))
            {
                var error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (categoria).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            // Deserialization runs outside the try block, so malformed JSON throws before any
            // connection is opened and is not turned into the Error fault.
            Categoria Solicitudes = JsonConvert.DeserializeObject<Categoria>(Solicitud);

            var Database = new DatabaseDataContext();
            Database.Connection.Open();
            // Assigning the transaction to the context makes SubmitChanges run inside it, and the
            // commit happens only after the new ID has been read.
            Database.Transaction = Database.Connection.BeginTransaction();
            try
            {
                // Only StatusID and the two names are copied, so any ID in the incoming JSON is
                // ignored.
                var xD = new ZALLADOR.Model.Categoria()
                {
                    StatusID = Solicitudes.StatusID,
                    NombreIngles = Solicitudes.NombreIngles,
                    Nombre = Solicitudes.Nombre                    
                };
                Database.Categorias.InsertOnSubmit(xD);
                Database.SubmitChanges();
                // The ID is read back from the inserted entity after SubmitChanges and written
                // into the request object that is returned.
                Solicitudes.ID = xD.ID;

                Database.Transaction.Commit();

                return Solicitudes;
            }
            catch (Exception ex)
            {
                // The rollback runs before the fault is built, so a failed insert leaves no row
                // behind.
                Database.Transaction.Rollback();
                var error = new Error();
                error.Code = 0;
                error.Message = ex.Message;
                throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
            }
            finally
            {
                // The transaction reference is cleared before the connection is closed and the
                // context is disposed, in that order, whether the insert committed or rolled back.
                Database.Transaction = null;
                Database.Connection.Close();
                Database.Dispose();
            }
        }


        [OperationContract]
        [WebGet(UriTemplate = "ObtenerParaDropdown?idioma={idioma}", ResponseFormat = WebMessageFormat.Json)]
        public DropDown[] ObtenerParaDropdown(string idioma)
        {
            // These headers allow cross-origin calls from any origin; HttpContext.Current is only
            // available when the service runs in ASP.NET compatibility mode, which the class
            // attribute permits.
            System.Web.HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            System.Web.HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            System.Web.HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");


            DatabaseDataContext Database = new DatabaseDataContext();
            try
            {
                List<DropDown> categorias = new List<DropDown>();
                // The first entry, with value 0, means all categories and matches the "no ID
                // filter" value in ObtenerCategorias.
                categorias.Add(new DropDown() { label = "Seleccionar Todos", value = 0 });
                var Datas = (from c in Database.Categorias
                             select c).ToArray();

                foreach (var c in Datas)
                {
                    var Categoria = new DropDown();
                    // The comparison is case-sensitive: only "ES" gives Spanish labels, and any
                    // other value, including null, gives the English name.
                    if(idioma == "ES")
                        Categoria.label = c.Nombre;
                    else
                        Categoria.label = c.NombreIngles;

                    Categoria.value = c.ID;
                    categorias.Add(Categoria);
                }
                return categorias.ToArray();
            }
            catch (Exception ex)
            {
                var error = new Error();
                error.Code = 0;
                error.Message = ex.Message;
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally { Database.Dispose(); }
        }

       
    }
}
