/*
 * Exposes a WCF web service over company records read through a LINQ to SQL DatabaseDataContext,
 * answering in JSON. One GET operation loads a single company by numeric ID, with its address,
 * city and country filled in. One POST operation filters companies by ID, name or status and
 * returns one page of them with a page count. Each operation opens its own data context and maps
 * database rows into the service's Empresa objects. Any exception is turned into a
 * WebFaultException carrying an Error with code 0 and the exception message.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Web;
using ZALLADOR.Model;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using ZALLADOR.Objetos;
using System.Net;
using System.Collections.Specialized;
using System.Data.Linq.SqlClient;
using CiudadRecinto = ZALLADOR.Objetos.CiudadRecinto;
using Empresa = ZALLADOR.Objetos.Empresa;

namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// PerCall gives each request a new service instance, so nothing set on an instance carries
    /// over between requests. ASP.NET compatibility is allowed here but not required.
    /// </summary>
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbEmpresa
    {
        private DemonioHandler manejador = DemonioHandler.GetInstance();


        /// <summary>
        /// The ID arrives from the query string as text and is parsed inside the query. Text that
        /// is not an integer, or a missing ID, fails and comes back as a fault rather than as an
        /// empty result.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "Obtenerporid?ID={id}", ResponseFormat = WebMessageFormat.Json)]
        public Empresa Obtenerporid(string id)
        {
            using (DatabaseDataContext context = new DatabaseDataContext())
            {
                try
                {
                    // One query follows the Direccion, CiudadRecinto and Pais links to fill the
                    // nested objects. A null DireccionID becomes 0, and Logo bytes are sent as
                    // Base64 text, or null when there is no logo. When no row has that ID,
                    // FirstOrDefault makes the result null.
                    Empresa resultado =
                            context.Empresas.Where(em => em.ID == int.Parse(id)).Select(em => new Empresa
                            {
                                Direccion = new ZALLADOR.Objetos.Direccion
                                {
                                    calle1 = em.Direccion.Calle1,
                                    calle2 = em.Direccion.Calle2,
                                    ID = em.DireccionID ?? 0,
                                    ZipCode = em.Direccion.Zipcode,
                                    ciudadRecinto = new CiudadRecinto
                                    {
                                        ID = em.Direccion.CiudadRecintoID,
                                        ciudad = em.Direccion.CiudadRecinto.Ciudad,
                                        Estado = em.Direccion.CiudadRecinto.Estado,
                                        Pais = new Objetos.Pais
                                        {
                                            ID = em.Direccion.CiudadRecinto.PaisID,
                                            Nombre = em.Direccion.CiudadRecinto.Pais.Nombre,
                                            NombreEspanol = em.Direccion.CiudadRecinto.Pais.NombreEspañol,
                                            Moneda = em.Direccion.CiudadRecinto.Pais.Moneda
                                        }
                                    }
                                },
                                ID  = em.ID,
                                Logo = em.Logo != null ? Convert.ToBase64String(em.Logo.ToArray()) : null,
                                Nombre = em.Nombre,
                                Status = em.Status.Descripcion,
                                StatusID = em.StatusID,
                                Telefono = em.Telefono,
                                IntegracionID = em.IntegracionID,                                
                                Identificador = em.Identificador,
                                principal = (bool)em.Principal
                            }).FirstOrDefault();

                    return resultado;
                }

                catch (Exception ex)
                {
                    // Every failure lands here, whether from parsing or from the database. The
                    // client gets an Error with code 0 and the exception text, under HTTP status
                    // 204 No Content.
                    Error err = new Error();
                    err.Code = 0;
                    err.Message = ex.Message;

                    throw new WebFaultException<Error>(err, HttpStatusCode.NoContent);
                }
                finally
                {
                    context.Dispose();


                }
            }

        }

        /// <summary>
        /// Filters are read from the POST body as name/value pairs: ID, Nombre, Status, cantidad
        /// and pagina. Only one branch below runs, in this order of precedence: ID, then Nombre
        /// (narrowed by Status when given), then Status alone, then no filter at all.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "buscadorPaginado", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ListaEmpresa buscadorPaginado(NameValueCollection nvc)
        {
            using (DatabaseDataContext context = new DatabaseDataContext())
            {
                try
                {
                    // A null body or a body with no keys is treated as all filters empty. Missing
                    // filter keys are treated as empty as well.
                    String empID = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["ID"] ?? string.Empty;
                    String empNombre = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["Nombre"] ?? string.Empty;
                    String empStatus = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["Status"] ?? string.Empty;
                    // Unlike the three filters, cantidad and pagina may stay null here. TryParse
                    // below turns null or non-numeric text into 0 without throwing. A non-numeric
                    // ID or Status, by contrast, throws when parsed and ends as a fault.
                    String cantidad = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["cantidad"];
                    String pagina = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["pagina"];

                    int cant = 0, pag = 0;
                    Int32.TryParse(cantidad, out cant);
                    Int32.TryParse(pagina, out pag);

                    List<Empresa> lstEmpresas = new List<Empresa>();

                    // An ID filter wins over all others. Nombre and Status are then ignored, and
                    // the list holds at most the one matching company.
                    if (empID != string.Empty)
                    {
                        Empresa empresa =
                            context.Empresas.Where(em => em.ID == int.Parse(empID)).Select(em => new Empresa
                            {
                                ID = em.ID,
                                Nombre = em.Nombre,
                                StatusID = em.StatusID
                            }).FirstOrDefault();
                        if (empresa != null)
                            lstEmpresas.Add(empresa);
                    }
                    else if (empNombre != string.Empty)
                    {
                        // A Status of "0" counts as no status filter. Nombre matches any name
                        // containing the text, so "an" matches both "Andes" and "Plana".
                        if (empStatus != string.Empty && int.Parse(empStatus) != 0)
                        {
                            List<Empresa> eventos =
                            context.Empresas.Where(em => em.Nombre.Contains(empNombre) && em.StatusID == int.Parse(empStatus)).Select(em => new Empresa
                            {
                                ID = em.ID,
                                Nombre = em.Nombre,
                                StatusID = em.StatusID
                            }).ToList();
                            lstEmpresas.AddRange(eventos);
                        }
                        else
                        {
                            List<Empresa> eventos =
                            context.Empresas.Where(em => em.Nombre.Contains(empNombre)).Select(em => new Empresa
                            {
                                ID = em.ID,
                                Nombre = em.Nombre,
                                StatusID = em.StatusID
                            }).ToList();
                            lstEmpresas.AddRange(eventos);
                        }
                    }
                    else if (empStatus != string.Empty && int.Parse(empStatus) != 0)
                    {
                        List<Empresa> estatuses =
                            context.Empresas.Where(em => em.StatusID == int.Parse(empStatus)).Select(em => new Empresa
                            {
                                ID = em.ID,
                                Nombre = em.Nombre,
                                StatusID = em.StatusID
                            }).ToList();
                        lstEmpresas.AddRange(estatuses);
                    }

                    else
                    {
                        // With no usable filter, the list is replaced by every company. As in the
                        // other branches, each entry has only ID, Nombre and StatusID filled.
                        lstEmpresas =
                            context.Empresas.Select(em => new Empresa
                            {
                                ID = em.ID,
                                Nombre = em.Nombre,
                                StatusID = em.StatusID
                            }).ToList();
                    }

                    List<Empresa> listaEmpresas = lstEmpresas.Distinct(new ComparadorEmpresa()).ToList<Empresa>();

                    ListaEmpresa retorno = new ListaEmpresa();

                    // With no matches, retorno is returned as it was built, since Empresas and
                    // cantidadPaginas are never assigned on this path.
                    if (lstEmpresas != null && lstEmpresas.Count > 0)
                    {
                        // The page is cut after sorting by descending ID. For example, pagina 2 with
                        // cantidad 10 skips 10 rows and takes the next 10. A pagina of 0 or less
                        // gives a negative skip, which starts at the first row. Without a cantidad,
                        // one page holds them all.
                        if (cant == 0)
                            cant = lstEmpresas.Count;
                        // Entries that ComparadorEmpresa judges equal are dropped before sorting
                        // and paging. The page count below is taken from lstEmpresas as it stood
                        // before that step.
                        retorno.Empresas = lstEmpresas.Distinct(new ComparadorEmpresa()).OrderByDescending(x => x.ID).Skip(cant * (pag - 1)).Take(cant).ToArray();
                        // Page count rounds up. With 25 rows and cantidad 10, 25/10 = 2.5 leaves a
                        // fraction, so the result is 2 + 1 = 3. With 20 rows it is exactly 2.
                        retorno.cantidadPaginas = (decimal.Parse(lstEmpresas.Count().ToString()) / decimal.Parse(cant.ToString()) % 1) == 0 ? lstEmpresas.Count() / cant : int.Parse(((lstEmpresas.Count() / cant) + 1).ToString());
                    }

                    return retorno;

                }
                catch (Exception ex)
                {
                    // Failures are mapped the same way as in Obtenerporid: code 0, the exception
                    // text, and status 204.
                    Error err2 = new Error();
                    err2.Code = 0;
                    err2.Message = ex.Message;

                    throw new WebFaultException<Error>(err2, HttpStatusCode.NoContent);
                }
                finally
                {
                    context.Dispose();

                }
            }
        }
    }
}
