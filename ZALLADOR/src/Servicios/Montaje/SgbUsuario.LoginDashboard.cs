/*
 * Checks a user name and password posted as form fields against the database and returns a profile
 * for the dashboard. One data context serves every query. The user row from ValidarUsuario
 * supplies the ID that drives the lookups for company, producer, person, roles, countries and
 * report groups. Any exception along the way is returned to the caller as an HTTP 401 fault
 * carrying the exception message.
 */
using Microsoft.WindowsAzure.Storage;
using System;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Web;
using System.Collections.Specialized;
using System.Net;
using System.Net.Mail;
using RestSharp;
using System.Web.Security;
using System.Linq;
using System.Linq.Expressions;
using ZALLADOR.Model;
using System.Data.Linq;
using Newtonsoft.Json;
using System.Data.SqlClient;
using Newtonsoft.Json.Linq;
using ZALLADOR.Objetos;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbUsuario
    {
        [WebInvoke(UriTemplate = "LoginDashboard",
        Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Usuario LoginDashboard(NameValueCollection nvc)
        {
            // These CORS headers are written before any query runs, so they are set on the
            // response on both the success path and the fault path.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

            using (DatabaseDataContext dc = new DatabaseDataContext())
            {
                try
                {
                    // If the collection is null or has no keys, an empty string goes to
                    // ValidarUsuario in place of each credential.
                    var username = nvc != null && nvc.HasKeys() ? nvc["username"] : string.Empty;
                    var password = nvc != null && nvc.HasKeys() ? nvc["password"] : string.Empty;


                    // First throws when ValidarUsuario returns no row. The catch below turns that
                    // into the 401 fault.
                    var userRow = dc.ValidarUsuario(username, password).First();

                    // Each of these two joins gives null when the user has no linked company or
                    // producer.
                    var empresaUsuario = (from u in dc.Usuarios join em in dc.Empresas on u.EmpresaID equals em.ID where u.ID == userRow.ID select em).FirstOrDefault();
                    var productoraUsuario = (from u in dc.Usuarios join pr in dc.Productoras on u.ProductoraID equals pr.ID where u.ID == userRow.ID select pr).FirstOrDefault();

                    // The country comes from the company's address when there is a company, and
                    // otherwise from the producer's address.
                    var pais = empresaUsuario != null ?  
                        empresaUsuario.Direccion.CiudadRecinto.Pais :
                        productoraUsuario.Direccion.CiudadRecinto.Pais;
                    
                    var Productoras =productoraUsuario !=null? productoraUsuario.Nombre:"";
                    var Empresas = empresaUsuario != null ? empresaUsuario.Nombre : "";
                    // This list is materialized here so that its IDs can be used in the Contains
                    // filter of the PaisesConEventos query below.
                    var PaisesParaProductoras = dc.PaisesPorEmpresaIDOProductoraID(userRow.ID).ToList();
                    
                    // Only roles whose Rol.Reportes flag is set are included.
                    // AdministradorDashboard is always false here.
                    var usuario = new Objetos.Usuario 
                    { 
                        EmpresaID = userRow.EmpresaID,
                        ID = userRow.ID,
                        Login = userRow.Login,
                        ProductoraID = userRow.ProductoraID,
                        StatusID = userRow.StatusID,
                        AdministradorDashboard = false, 
                        Persona = (from p in dc.Personas
                                   where p.ID == userRow.PersonaID
                                   select new Objetos.Persona { Apellido = p.Apellido, Nombre = p.Nombre, ID = p.ID }).First(),
                        Roles = (from ur in dc.UsuarioRols
                                 where ur.UsuarioID == userRow.ID && ur.Rol.Reportes
                                 select new Objetos.Rol
                                 {
                                     Descripcion = ur.Rol.Descripcion,
                                     ID = ur.Rol.ID,
                                     Nombre = ur.Rol.Nombre,
                                     PermisoEdicion = ur.RolEditable,
                                     SGBLight= ur.Rol.SGBLight,
                                 }).ToArray(),
                        PaisID = pais != null ? pais.ID : 0,
                        PaisNombre = pais != null ? pais.NombreEspañol : string.Empty,
                        PaisNombreIngles = pais != null ? pais.Nombre : string.Empty,
                        PaisISO = pais != null ?
                            pais.ISO == "VES" ?
                                pais.ISO = "USD" :
                                pais.ISO :
                            string.Empty,
                        PaisesConEventos =
                           (from p in dc.Pais
                            where PaisesParaProductoras.Select(x => x.ID).Contains(p.ID) 
                            select new Objetos.Pais
                            {
                                ID = p.ID,
                                ISO = p.ISO == "VES" ? "USD" : p.ISO,
                                Nombre = p.Nombre,
                                NombreEspanol = p.NombreEspañol,
                                MostrarDecimales = p.MostrarDecimales,
                                Language_Region=p.Language_Region
                            }).ToArray(),
                    };

                    // Each row pairs one report with one group, so a group with several reports
                    // appears on several rows.
                    var reportes = dc.SPAPI_ObteneReportesPorUsuario(userRow.ID).Select(r => r).ToArray();

                    // One Grupos object is built per row, so a group that has reports 10 and 11
                    // yields two Grupos, each holding both reports. ComparadorGrupos and
                    // ComparadorReportesIntranet decide which of these copies Distinct merges.
                    usuario.gruposReportes = reportes.Select(x => new Objetos.Grupos
                    {
                        ID = x.grupo_ID,
                        Nombre = x.grupo_Nombre,
                        PermisosReportes = reportes.Where(t => t.grupo_ID == x.grupo_ID).Select(t => new Objetos.ReportesIntranet { ID = t.reporte_ID, Nombre = t.reporte_Nombre, Funcion = t.reporte_Funcion, Evento = t.reporte_Evento, Pais = t.reporte_Pais, FechaFin = t.reporte_FechaFin, FechaInicio = t.reporte_Fechainicio, Usuario = t.reporte_Usuario, Categoria = t.reporte_Categoria, Empresa = t.reporte_Empresa, Idioma = t.reporte_Idioma, Top = t.reporte_top, EventoActivos = t.reporte_EventosActivos, FuncionActivos = t.reporte_FuncionActicvos }).ToList().Distinct(new Objetos.ComparadorReportesIntranet()).ToArray(),
                    }).ToList().Distinct(new Objetos.ComparadorGrupos()).ToArray();

                    return usuario;
                }
                catch (Exception aex)
                {
                    // The fault body always has Code 0, and its message is the exception text,
                    // whatever the cause was.
                    Objetos.Error error = new Objetos.Error();
                    error.Code = 0;
                    error.Message = aex.Message;

                    // Every failure in the try block, including database errors and a missing
                    // person row, reaches the client as 401 Unauthorized.
                    throw new WebFaultException<Objetos.Error>(error, HttpStatusCode.Unauthorized);
                }
                finally
                {
                    dc.Dispose();
                }
            }
        }
    }
}
