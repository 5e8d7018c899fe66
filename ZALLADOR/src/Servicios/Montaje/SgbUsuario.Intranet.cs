/*
 * Serves the intranet side of SgbUsuario over WCF web HTTP: logins for an app and a handheld, two
 * probes, report, group and role listings, and replacement of a group's report links. Most methods
 * create their own DatabaseDataContext and dispose it in finally. They turn any exception into a
 * WebFaultException<Error> with code 0 and the exception message: 401 for the login routes,
 * NoContent for the listings. Credentials arrive as form fields in a NameValueCollection, and a
 * null or key-less collection becomes empty strings before ValidarUsuario sees them.
 * AsociarGrupoReportesIntranet is the only method that writes, deleting and reinserting rows
 * inside one transaction.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;
using Reporte = ZALLADOR.Objetos.Reporte;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbUsuario
    {


        /// <summary>
        /// Builds the profile of the user that ValidarUsuario accepts, adding the Persona row and
        /// every role linked through UsuarioRols. First() throws when validation yields no row or
        /// no Persona matches PersonaID, and both cases end as 401.
        /// </summary>
        [WebInvoke(UriTemplate = "LoginApp", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.Usuario LoginApp(NameValueCollection nvc)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                // With keys present but no "username" key, the indexer returns null rather than an
                // empty string, and that null goes to ValidarUsuario.
                string username = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["username"];
                string password = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["password"];

                ValidarUsuarioResult uRow = db.ValidarUsuario(username, password).First();

                ZALLADOR.Objetos.Usuario user = new ZALLADOR.Objetos.Usuario
                {
                    Cargo = uRow.Cargo,
                    EmpresaID = uRow.EmpresaID,
                    ID = uRow.ID,
                    Login = uRow.Login,
                    ProductoraID = uRow.ProductoraID,
                    StatusID = uRow.StatusID,
                    Persona = (from p in db.Personas
                               where p.ID == uRow.PersonaID
                               select new ZALLADOR.Objetos.Persona
                               {
                                   Apellido = p.Apellido,
                                   Nombre = p.Nombre,
                                   ID = p.ID,
                                   CorreoElectronico = p.CorreoElectronico
                               }).First(),
                    Roles = (from ur in db.UsuarioRols
                             where ur.UsuarioID == uRow.ID
                             select new ZALLADOR.Objetos.Rol
                             {
                                 // Roles are not filtered here, so every linked role is returned.
                                 // PermisoEdicion is read from the user-role row, so the same role
                                 // can be editable for one user and not for another.
                                 Descripcion = ur.Rol.Descripcion,
                                 ID = ur.Rol.ID,
                                 Nombre = ur.Rol.Nombre,
                                 PermisoEdicion = ur.RolEditable
                             }).ToArray()
                };


                return user;
            }
            catch (Exception exp)
            {
                Error err=new Error
                {
                    Code=0,
                    Message=exp.Message
                };
                // Database and mapping errors also come back as Unauthorized, so a 401 does not
                // always mean bad credentials.
                throw new WebFaultException<Error>(err, System.Net.HttpStatusCode.Unauthorized);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Returns the validated user's ID with status 200, or 0 with status 204 when validation
        /// yields no row. A failed login is therefore not a fault here; only exceptions produce the
        /// 401.
        /// </summary>
        [WebInvoke(UriTemplate = "LoginHandHelp", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public int LoginHandHelp(NameValueCollection nvc)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                string username = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["username"];
                string password = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["password"];

                // The operation context lets the method set the HTTP status while still returning
                // a plain int body.
                WebOperationContext ctx = WebOperationContext.Current;

                var query = db.ValidarUsuario(username, password);

                if (query.Count() > 0)
                {
                    ctx.OutgoingResponse.StatusCode = HttpStatusCode.OK;
                    // When validation yields rows, the ID of the first one is returned.
                    return query.First().ID;
                }
                else
                {
                    ctx.OutgoingResponse.StatusCode = HttpStatusCode.NoContent;
                    return 0;
                }
            }
            catch (Exception exp)
            {
                Error err = new Error
                {
                    Code = 0,
                    Message = exp.Message
                };
                throw new WebFaultException<Error>(err, System.Net.HttpStatusCode.Unauthorized);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Returns true without touching the database, so a 200 with true only shows that the
        /// service answers.
        /// </summary>
        [WebGet(UriTemplate = "prueba", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public bool prueba()
        {
            return true;
        }

        /// <summary>
        /// Same steps and results as LoginHandHelp under another route. For example, accepted
        /// credentials for user 15 give 15 with status 200, and rejected ones give 0 with status
        /// 204.
        /// </summary>
        [WebInvoke(UriTemplate = "prueba1", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public int prueba1(NameValueCollection nvc)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                string username = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["username"];
                string password = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["password"];

                WebOperationContext ctx = WebOperationContext.Current;

                var query = db.ValidarUsuario(username, password);

                if (query.Count() > 0)
                {
                    ctx.OutgoingResponse.StatusCode = HttpStatusCode.OK;
                    return query.First().ID;
                }
                else
                {
                    ctx.OutgoingResponse.StatusCode = HttpStatusCode.NoContent;
                    return 0;
                }
            }
            catch (Exception exp)
            {
                Error err = new Error
                {
                    Code = 0,
                    Message = exp.Message
                };
                throw new WebFaultException<Error>(err, System.Net.HttpStatusCode.Unauthorized);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Lists every group with the IDs of the reports linked to it through
        /// Grupos_ReportesIntranets. Only IDs are filled, so group and report names stay unset, and
        /// a group with no links gets an empty array.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerReportesIntranetAgrupado", ResponseFormat = WebMessageFormat.Json)]
        public Grupos[] ObtenerReportesIntranetAgrupado()
        {
            var db = new DatabaseDataContext();
            try
            {
                var listado = (from gru in db.Grupos
                               select new Grupos
                               {
                                   ID = gru.ID,
                                   PermisosReportes = (from rep in db.ReporteIntranets
                                                       join gruprep in db.Grupos_ReportesIntranets
                                                           on rep.ID equals gruprep.ReportesIntranetID
                                                       where gruprep.GruposID == gru.ID
                                                       select new ReportesIntranet
                                                       {
                                                           ID = rep.ID
                                                       }).ToArray()
                               }).ToArray();

                return listado;
            }
            catch (Exception exd)
            {
                Error er = new Error
                {
                    Code = 0,
                    Message = exd.Message
                };

                throw new WebFaultException<Error>(er, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }
        [WebGet(UriTemplate = "ObtenerReportesIntranet", ResponseFormat = WebMessageFormat.Json)]
        public Reporte[] ObtenerReportesIntranet()
        {
            var db = new DatabaseDataContext();
            try
            {

                // Only reports with Statusid 1 are listed, as ID and name pairs.
                Reporte[] reportes = (from rep in db.ReporteIntranets
                                      where rep.Statusid == 1
                                      select new Reporte
                                      {
                                          ID = rep.ID,
                                          Nombre = rep.Nombre
                                      }).ToArray();

                return reportes;
            }
            catch (Exception exp)
            {
                Error er = new Error
                {
                    Code = 0,
                    Message = exp.Message
                };

                throw new WebFaultException<Error>(er, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Returns every group as ID and name, without its reports.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerGrupoDeReporte", ResponseFormat = WebMessageFormat.Json)]
        public Grupos[] ObtenerGrupoDeReporte()
        {
            var db = new DatabaseDataContext();
            try
            {
                var g = (from u in db.Grupos
                         select new Grupos
                         {
                             ID = u.ID,
                             Nombre = u.nombre
                         }).ToArray();

                return g;
            }
            catch (Exception exp)
            {
                Error er = new Error
                {
                    Code = 0,
                    Message = exp.Message
                };

                throw new WebFaultException<Error>(er, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Replaces the whole set of reports linked to one group with the set posted. The group
        /// travels as JSON in a single form field.
        /// </summary>
        [WebInvoke(UriTemplate = "AsociarGrupoReportesIntranet", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool AsociarGrupoReportesIntranet(NameValueCollection nvc)
        {
            // The value is taken by position, not by key, so the first form field is used whatever
            // its name.
            string grupo_str = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc[0];

            Grupos grupo = Newtonsoft.Json.JsonConvert.DeserializeObject<Grupos>(grupo_str);

            // An empty or missing value is rejected with code 2001 and status 400.
            if (string.IsNullOrEmpty(grupo_str))
            {
                Error err = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(grupo)."
                };

                throw new WebFaultException<Error>(err, HttpStatusCode.BadRequest);
            }
            else
            {
                DatabaseDataContext db = new DatabaseDataContext();
                db.Connection.Open();
                // Both SubmitChanges calls below run on this transaction, so the deletions and
                // insertions commit or roll back together.
                db.Transaction = db.Connection.BeginTransaction();
                try
                {

                    // The current links are loaded into an array before any of them is marked for
                    // deletion.
                    var reportes_rol = (from ru in db.Grupos_ReportesIntranets
                                        where ru.GruposID == grupo.ID
                                        select ru).ToArray();

                    foreach (Grupos_ReportesIntranet gru in reportes_rol)
                        db.Grupos_ReportesIntranets.DeleteOnSubmit(gru);

                    // Deletes are sent before the inserts are queued. For example, a group linked
                    // to reports 1 and 2 that is posted with [2, 3] ends linked to exactly 2 and
                    // 3.
                    db.SubmitChanges();

                    // A null PermisosReportes throws here, and the catch rolls back the deletions
                    // already sent.
                    foreach (ReportesIntranet rol in grupo.PermisosReportes)
                    {
                        Grupos_ReportesIntranet ru = new Grupos_ReportesIntranet
                        {
                            GruposID = grupo.ID,
                            ReportesIntranetID = rol.ID
                        };

                        db.Grupos_ReportesIntranets.InsertOnSubmit(ru);
                    }

                    db.SubmitChanges();

                    // Nothing is permanent until this commit. A failure before it leaves the
                    // group's old links as they were.
                    db.Transaction.Commit();

                    return true;
                }
                catch
                {
                    // Failures are reported as false rather than as a fault, after the rollback
                    // undoes both steps.
                    db.Transaction.Rollback();
                    return false;
                }
                finally
                {
                    // The transaction reference is cleared before the connection closes and the
                    // context is disposed, on success and failure alike.
                    db.Transaction = null;
                    db.Connection.Close();
                    db.Dispose();
                }
            }
        }

        [WebGet(UriTemplate = "ObtenerRoles", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.Rol[] ObtenerRoles()
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {

                // Lists every role with its SGBLight flag. PermisoEdicion stays unset because no
                // user-role link is involved.
                ZALLADOR.Objetos.Rol[] rol = (from u in db.Rols
                             select new ZALLADOR.Objetos.Rol
                             {
                                 Descripcion = u.Descripcion,
                                 ID = u.ID,
                                 Nombre = u.Nombre,
                                 SGBLight = u.SGBLight
                             }).ToArray();

                return rol;
            }
            catch (Exception exp)
            {
                Error er = new Error
                {
                    Code = 0,
                    Message = exp.Message
                };

                throw new WebFaultException<Error>(er, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }
    }
}
