/*
 * Signs a user in to the reports intranet: it reads the credentials from the posted form fields
 * and validates them with a database routine. It then builds a Usuario with the person's name, the
 * reports assigned directly to the user and, for each of the user's groups, the reports that group
 * grants. Any failure along the way is returned to the caller as an HTTP 401 fault carrying the
 * exception message.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Collections.Specialized;
using System.ServiceModel.Activation;
using System.Security.Cryptography;
using System.Web;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using Clifton.Payment;
using AuthorizeNet.Api.Contracts.V1;
using AuthorizeNet.Api.Controllers;
using AuthorizeNet.Api.Controllers.Bases;
using System.Xml.Serialization;
using RestSharp;
using Transbank.Webpay;
using Webpay.Transbank.Library;
using Encriptar_TM;
using NLog;
using ZALLADOR;
using ZALLADOR.Objetos;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbReporte
    {
        /// <summary>
        /// Exposed as a POST endpoint that answers in JSON.
        /// </summary>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "LoginReportes")]
        public Usuario LoginReportes(NameValueCollection nvc)
        {
            // A single data context serves every query below and is disposed in the finally block.
            var db = new ZALLADOR.Model.DatabaseDataContext();
            try
            {
                // If the collection is null or has no keys, both values become empty strings. A
                // collection that has keys but lacks one of these names yields null for that value
                // instead.
                var username = (nvc != null && nvc.HasKeys()) ? nvc["username"] : string.Empty;
                var password = (nvc != null && nvc.HasKeys()) ? nvc["password"] : string.Empty;
                Usuario u = null;

                // First throws when the validation routine returns no row, so bad credentials end
                // up in the catch block as a 401.
                var uRow = db.ValidarUsuario(username, password).First();
                u = new Usuario();
                u.Login = uRow.Login;
                u.AdmnistradorReportesIntranet = uRow.AdministradorReportesIntranet;
                u.EmpresaID = uRow.EmpresaID;
                u.ProductoraID = uRow.ProductoraID;
                // First also throws if no Persona row matches the PersonaID, which again produces
                // a 401.
                u.Persona = db.Personas.Where(p => p.ID == uRow.PersonaID).Select(p => new Persona { Apellido = p.Apellido, Nombre = p.Nombre, ID = p.ID }).First();

                // Because this is an inner join, a user-report link whose report ID has no
                // ReporteIntranet row is left out.
                u.ReporteIntranet = (from ur in db.UsuarioReporteIntranets
                                     join ri in db.ReporteIntranets on ur.ReporteID equals ri.ID
                                     where ur.UsuarioID == uRow.ID
                                     select new ReportesIntranet
                                     {
                                         Carpeta = ri.Carpeta,
                                         Descripcion = ri.Descripcion,
                                         Fecha = ri.Fecha,
                                         ID = ri.ID,
                                         Nombre = ri.Nombre,
                                         StatusID = ri.Statusid
                                     }).ToList().ToArray();

                // Each group carries its own report list, so a report granted both directly and
                // through a group appears in both places.
                u.gruposReportes = (from ug in db.UsuarioGrupos
                                    join g in db.Grupos on ug.GrupoID equals g.ID
                                    where ug.UsuarioID == uRow.ID
                                    select new Grupos
                                    {
                                        Descripcion = g.Descripcion,
                                        ID = g.ID,
                                        Nombre = g.nombre,
                                        PermisosReportes = (from ur in db.Grupos_ReportesIntranets
                                                            join ri in db.ReporteIntranets on ur.ReportesIntranetID equals ri.ID
                                                            where ur.GruposID == g.ID
                                                            select new ReportesIntranet
                                                            {
                                                                Carpeta = ri.Carpeta,
                                                                Descripcion = ri.Descripcion,
                                                                Fecha = ri.Fecha,
                                                                ID = ri.ID,
                                                                Nombre = ri.Nombre,
                                                                StatusID = ri.Statusid
                                                            }).ToList().ToArray()
                                    }).ToList().ToArray();

                return u;
            }
            catch (Exception x)
            {
                // The response code is always 0, and the exception's own message is what reaches
                // the caller.
                var error = new Error { Code = 0, Message = x.Message };
                throw new WebFaultException<Error>(error, HttpStatusCode.Unauthorized);
            }
            finally
            {
                // Disposal runs after the result is built. Every query was materialised with
                // ToList beforehand, so the returned object does not depend on the closed context.
                db.Dispose();
            }
        }
    }
}
