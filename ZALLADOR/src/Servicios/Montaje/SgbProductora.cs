/*
 * Serves two read-only JSON endpoints over the Productoras table through WCF web bindings, with
 * one service instance per call. Detalles looks up one record by ID and projects it, with its
 * address, city and country, into an Objetos.Productora. buscadorPaginado filters by posted
 * fields, sorts by descending ID and slices out one page. Each method opens its own
 * DatabaseDataContext, disposes it in finally, and turns failures into a WebFaultException
 * carrying an Error with a code and message.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using System.Net;
using System.Drawing.Imaging;
using System.Linq.Expressions;
using RestSharp;
using Newtonsoft.Json;
using Productora = ZALLADOR.Objetos.Productora;

namespace ZALLADOR.Servicios.Montaje
{
    [System.ServiceModel.ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbProductora
    {
        private DemonioHandler manejador = DemonioHandler.GetInstance();

        #region Consultas

        [WebGet(UriTemplate = "Detalles?ID={id}", ResponseFormat = WebMessageFormat.Json)]
        public Productora Detalles(string id)
        {
            int productoraID = 0;
            DatabaseDataContext db = null;

            // A null or empty ID is rejected with code 2001 and HTTP 400 before any database work.
            if (String.IsNullOrEmpty(id))
            {
                Error err = new Error();
                err.Code = 2001;
                err.Message = "Faltó definir el parametro\u00A0(ID).";
                throw new WebFaultException<Error>(err, System.Net.HttpStatusCode.BadRequest);
            }
            try
            {
                // A non-numeric ID leaves productoraID at 0, so the query below runs with ID 0.
                Int32.TryParse(id, out productoraID);
            }
            catch
            {
                Error err = new Error();
                err.Code = 2002;
                err.Message = "el parametro\u00A0(ID) tiene un formato errado.";
                throw new WebFaultException<Error>(err, System.Net.HttpStatusCode.BadRequest);
            }


            db = new DatabaseDataContext();

            try
            {
                // FirstOrDefault yields null when no row has this ID; address, city and country
                // are read through navigation properties in the same projection.
                return (
                    from p in db.Productoras
                    where (p.ID == productoraID)
                    select new
                        Productora()
                    {
                        // Columns map one to one, except DireccionID, which becomes 0 when null,
                        // and Status, which takes the description of the related status row.
                        AtencionCliente = p.AtencionCliente,
                        DireccionID = p.DireccionID ?? 0,
                        ID = p.ID,
                        Nombre = p.Nombre,
                        Status = p.Status.Descripcion,
                        StatusID = p.StatusID,
                        Telefonos = p.Telefonos,
                        Website = p.Website,
                        ComisionMaxima = p.ComisionMaxima,
                        ComisionMinima = p.ComisionMinima,
                        Identificador = p.Identificador,
                        Direccion = new Objetos.Direccion()
                        {
                            calle1 = p.Direccion.Calle1,
                            calle2 = p.Direccion.Calle2,
                            ZipCode = p.Direccion.Zipcode,
                            ID = p.Direccion.ID,

                            ciudadRecinto = new Objetos.CiudadRecinto()
                            {
                                ID = p.Direccion.CiudadRecintoID,
                                ciudad = p.Direccion.CiudadRecinto.Ciudad,
                                Estado = p.Direccion.CiudadRecinto.Estado,
                                Pais = new Objetos.Pais()
                                {
                                    ID = p.Direccion.CiudadRecinto.PaisID,
                                    Nombre = p.Direccion.CiudadRecinto.Pais.Nombre,
                                    NombreEspanol = p.Direccion.CiudadRecinto.Pais.NombreEspañol,
                                    Moneda = p.Direccion.CiudadRecinto.Pais.Moneda
                                }
                            }
                        }
                    }).FirstOrDefault();

            }
            catch (System.Exception ex)
            {
                // Any query failure comes back as code 0 with the exception message.
                Error err = new Error();
                err.Code = 0;
                err.Message = ex.Message;
                throw new WebFaultException<Error>(err, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                // Runs whether the query returns or throws, releasing the context opened just
                // before the try.
                db.Dispose();
            }
        }


        [WebInvoke(UriTemplate = "buscadorPaginado", Method = "POST",
         ResponseFormat = WebMessageFormat.Json)]
        public ListaProductora buscadorPaginado(NameValueCollection nvc)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            // Each field is read only when a collection with keys was posted; otherwise it is
            // empty. A missing key gives null, which the IsNullOrEmpty checks below treat the same
            // as empty.
            string proID = (nvc != null && nvc.HasKeys()) ? nvc["ID"] : string.Empty;
            string proNombre = (nvc != null && nvc.HasKeys()) ? nvc["Nombre"] : string.Empty;
            string proStatus = (nvc != null && nvc.HasKeys()) ? nvc["Status"] : string.Empty;

            string pcantidad = (nvc != null && nvc.HasKeys()) ? nvc["cantidad"] : string.Empty;
            string ppagina = (nvc != null && nvc.HasKeys()) ? nvc["pagina"] : string.Empty;

            int cantidad = 0, pagina = 0;
            // Unparsed values stay 0; cantidad 0 returns the whole filtered list as a single page.
            Int32.TryParse(pcantidad, out cantidad);
            Int32.TryParse(ppagina, out pagina);

            List<Productora> listaE = new List<Productora>();

            try
            {
                // Projects only ID, Nombre and StatusID, the fields that the filters and the
                // returned page use.
                var query = from p in db.Productoras
                            select new Productora
                            {
                                ID = p.ID,
                                Nombre = p.Nombre,
                                StatusID = p.StatusID,
                            };

                #region Filtros por parametros

                if (!String.IsNullOrEmpty(proID))
                    query = query.Where(x => x.ID == Int32.Parse(proID));

                // Name match is a case-insensitive substring test, so "sur" matches "Producciones
                // Sur".
                if (!String.IsNullOrEmpty(proNombre))
                    query = query.Where(x => x.Nombre.ToLower().Contains(proNombre.ToLower()));

                // A Status of 0 means no status filter is applied.
                if (!String.IsNullOrEmpty(proStatus) && Int32.Parse(proStatus) != 0)
                    query = query.Where(x => x.StatusID == Int32.Parse(proStatus));



                #endregion

                // Runs the query, then sorts in memory so that pages list the highest IDs first.
                listaE.AddRange(query.ToList().OrderByDescending(x => x.ID));

                ListaProductora listap = new ListaProductora();

                if (listaE != null && listaE.Count > 0)
                {
                    if (cantidad == 0)
                        cantidad = listaE.Count;
                    // Example: with 25 rows, cantidad 10 and pagina 2, the call skips 10 and takes
                    // rows 11 to 20. A pagina of 0 or 1 gives a negative or zero skip, which
                    // returns the first page. Duplicates under ComparadorProductora are then
                    // dropped within the page, and the descending order is applied again.
                    listap.productora = listaE.Skip((cantidad * (pagina - 1))).Take(cantidad).ToList().Distinct(new ComparadorProductora()).OrderByDescending(x => x.ID).ToArray();
                    // The page count rounds up: 25 / 10 = 2.5 has a fractional part, so it becomes
                    // 25 / 10 + 1 = 3, while 20 / 10 = 2 is exact and stays 2.
                    listap.cantidadPaginas = decimal.Parse(listaE.Count().ToString()) / decimal.Parse(cantidad.ToString()) % 1 == 0 ? listaE.Count() / cantidad : int.Parse(((listaE.Count() / cantidad) + 1).ToString());


                }

                // With no matching rows, the object is returned without productora or
                // cantidadPaginas being set.
                return listap;


            }
            catch (System.Exception ex)
            {
                // Failures, such as a non-numeric Status in the filters, come back as code 0 with
                // the exception message.
                Error err = new Error();
                err.Code = 0;
                err.Message = ex.Message;
                throw new WebFaultException<Error>(err, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                // Releases the context on both the return path and the fault path.
                db.Dispose();
            }

        }

        #endregion
    }
}
