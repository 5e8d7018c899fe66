/*
 * Exposes JSON web operations over a LINQ to SQL data context for user administration. One
 * replaces a user's group and intranet-report links and an admin flag inside a single transaction.
 * Others list a user's roles and all reports, check whether a login or an email is already taken,
 * and return a filtered page of users with its page count. Each call creates its own context and
 * disposes it in a finally block, so no state is shared between calls. Failures surface as a
 * WebFaultException carrying an Error: code 2001 for a missing parameter, 2002 for a bad format,
 * and 0 with the exception message for anything else.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Linq;
using System.Net;
using ZALLADOR.Objetos;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;
using System.Collections.Specialized;



namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbUsuario
    {

        /// <summary>
        /// Replaces, rather than adds to, the user's group and report links: every existing link is
        /// deleted and the posted lists are inserted. An empty or absent list therefore clears that
        /// kind of link, as long as the other list is present.
        /// </summary>
        [WebInvoke(UriTemplate = "AsignarGruposReportesAUsuarios", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Boolean AsignarGruposreportesAUsuarios(NameValueCollection nvc)
        {
            // A null collection or one with no keys leaves all three values empty, so the request
            // then fails with the missing usuario fault.
            String usu = (nvc == null || nvc.HasKeys() == false) ? string.Empty : (string)nvc["usuario"];
            String gru = (nvc == null || nvc.HasKeys() == false) ? string.Empty : (string)nvc["grupos"];
            String rep = (nvc == null || nvc.HasKeys() == false) ? string.Empty : (string)nvc["reportes"];
            Usuario us = string.IsNullOrEmpty(usu) ? null : Newtonsoft.Json.JsonConvert.DeserializeObject<Usuario>(usu);
            // Deserializing a literal null yields null, so the coalesce guarantees the loops below
            // always get an array, possibly empty.
            Grupos[] gr = (string.IsNullOrEmpty(gru) ? null : Newtonsoft.Json.JsonConvert.DeserializeObject<Grupos[]>(gru)) ?? new Grupos[0];
            ReportesIntranet[] re = (string.IsNullOrEmpty(rep) ? null : Newtonsoft.Json.JsonConvert.DeserializeObject<ReportesIntranet[]>(rep)) ?? new ReportesIntranet[0];

            if (string.IsNullOrEmpty(usu))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0" + "(usuario).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            // One of the two lists is enough; only when both are absent is the call rejected.
            if (string.IsNullOrEmpty(gru) && string.IsNullOrEmpty(rep))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0" + "(grupos) o " + "Faltó definir el parametro\u00A0" + "(reportes).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            // The connection is opened and a transaction begun by hand so that the deletes,
            // inserts and flag update below commit or roll back together.
            Model.DatabaseDataContext db = new Model.DatabaseDataContext();
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();

            try
            {

                // The old links are loaded and marked for deletion before the new ones are queued,
                // and nothing reaches the database until SubmitChanges. Resending the same group
                // ID therefore deletes and reinserts that link rather than duplicating it.
                List<Model.UsuarioGrupo> ugrupos = db.UsuarioGrupos.Where(ug => ug.UsuarioID == us.ID).ToList();

                foreach (Model.UsuarioGrupo ug in ugrupos)
                    db.UsuarioGrupos.DeleteOnSubmit(ug);

                List<Model.UsuarioReporteIntranet> ureportes = db.UsuarioReporteIntranets.Where(ur => ur.UsuarioID == us.ID).ToList();

                foreach (Model.UsuarioReporteIntranet ur in ureportes)
                    db.UsuarioReporteIntranets.DeleteOnSubmit(ur);

                foreach (Grupos gru1 in gr)
                {

                    Model.UsuarioGrupo ug = new Model.UsuarioGrupo()
                    {
                        GrupoID = gru1.ID,
                        UsuarioID = us.ID
                    };

                    db.UsuarioGrupos.InsertOnSubmit(ug);

                }

                foreach (ReportesIntranet rep1 in re)
                {
                    Model.UsuarioReporteIntranet ur = new Model.UsuarioReporteIntranet()
                    {
                        ReporteID = rep1.ID,
                        UsuarioID = us.ID
                    };

                    db.UsuarioReporteIntranets.InsertOnSubmit(ur);

                }


                // If no stored user has this ID, FirstOrDefault returns null and the assignment
                // throws; the catch then rolls everything back and returns false.
                Model.Usuario usuario1 = db.Usuarios.Where(u => u.ID == us.ID).FirstOrDefault();
                // The source property is spelled AdmnistradorReportesIntranet on the incoming
                // object and AdministradorReportesIntranet on the stored row.
                usuario1.AdministradorReportesIntranet = us.AdmnistradorReportesIntranet;

                db.SubmitChanges();

                db.Transaction.Commit();
                return true;

            }
            catch
            {
                // Any failure in the block is reported as false rather than as a fault, after
                // undoing every queued change.
                db.Transaction.Rollback();
                return false;
            }
            finally
            {
                // The transaction is detached before closing so the disposed context holds no
                // reference to it.
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }

        /// <summary>
        /// Returns the roles linked to the given login through UsuarioRols; an unknown login yields
        /// an empty array, not a fault.
        /// </summary>
        [WebGet(UriTemplate = "RolesDelUsuario?username={username}", ResponseFormat = WebMessageFormat.Json)]
        public Rol[] RolesDelUsuario(String username)
        {
            Model.DatabaseDataContext dc1 = new Model.DatabaseDataContext();

            try
            {

                // Each row is one user-role link, so a login linked to a role twice would list
                // that role twice.
                Rol[] roles = (from u in dc1.Usuarios
                               join ur in dc1.UsuarioRols on u.ID equals ur.UsuarioID
                               where u.Login == username
                               select new Rol()
                               {
                                   Descripcion = ur.Rol.Descripcion,
                                   ID = ur.Rol.ID,
                                   Nombre = ur.Rol.Nombre,
                               }).ToArray();


                return roles;
            }
            catch (Exception ex)
            {
                Error error = new Error();
                error.Code = 0;
                error.Message = ex.Message;
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                dc1.Dispose();
            }

        }


        /// <summary>
        /// Lists every report with only its ID and name; other columns are not projected.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerReporte", ResponseFormat = WebMessageFormat.Json)]
        public Reporte[] ObtenerReporte()
        {
            Model.DatabaseDataContext dc1 = new Model.DatabaseDataContext();

            try
            {

                Reporte[] roles = (from u in dc1.Reportes
                                   select new Reporte()
                                   {
                                       ID = u.ID,
                                       Nombre = u.Nombre
                                   }).ToArray();

                return roles;
            }
            catch (Exception ex)
            {
                Error error = new Error();
                error.Code = 0;
                error.Message = ex.Message;
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                dc1.Dispose();
            }




        }






        /// <summary>
        /// Returns 1 if the login is already used, 2 if only the email is, and 0 if neither is. The
        /// login check runs first, so a request matching both returns 1.
        /// </summary>
        [WebGet(UriTemplate = "ValidarUsuario?login={login}&correo={correo}", ResponseFormat = WebMessageFormat.Json)]
        public int ValidarUsuario(String login, String correo)
        {
            Model.DatabaseDataContext dc1 = new Model.DatabaseDataContext();

            if (string.IsNullOrEmpty(login))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0" + "(login).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            if (string.IsNullOrEmpty(correo))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0" + "(correo).";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }


            try
            {
                // SingleOrDefault throws when more than one user has this login, which the catch
                // turns into a code 0 fault with the exception message.
                Model.Usuario usuario1 = (from u in dc1.Usuarios
                                          where u.Login == login
                                          select u).SingleOrDefault();

                if (usuario1 != null)
                {
                    return 1;
                }
                else
                {
                    // The email is looked up in Personas, not Usuarios, and it is only consulted
                    // when the login is free.
                    Model.Persona persona1 = (from u in dc1.Personas
                                              where u.CorreoElectronico == correo
                                              select u).SingleOrDefault();
                    if (persona1 != null)
                    {
                        return 2;
                    }
                    else return 0;
                }
            }
            catch (Exception ex)
            {
                Error error = new Error();
                error.Code = 0;
                error.Message = ex.Message;
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                dc1.Dispose();
            }

        }


        /// <summary>
        /// Returns one page of users matching the stored procedure's filters, optionally narrowed
        /// to a status, together with the total number of pages. Pagina is one-based.
        /// </summary>
        [WebGet(UriTemplate = "Buscar?Login={l}&@EmpresaProductora={ep}&Pagina={pag}&Cantidad={c}&status={s}&uEmpresaID={ueid}&uProductoraID={upid}", ResponseFormat = WebMessageFormat.Json)]
        public UsuarioPaginado Buscar(String l, String ep, String pag, String c, String s, String ueid = "0", String upid = "0")
        {
            // Int32.TryParse leaves each of these at zero when its text cannot be parsed, so a
            // missing or malformed status, company or producer becomes zero.
            Int32 cantidadPagina, pagina, empresaID, productoraID, statusID;

            Model.DatabaseDataContext dc1 = new Model.DatabaseDataContext();


            try
            {
                Int32.TryParse(s, out statusID);
            }
            catch
            {
                Error error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0" + "(status) tiene un formato errado.";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }


            try
            {
                Int32.TryParse(upid, out productoraID);
            }
            catch
            {
                Error error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0" + "(productoraID) tiene un formato errado.";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            try
            {
                Int32.TryParse(ueid, out empresaID);
            }
            catch
            {
                Error error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0" + "(EmpresaID) tiene un formato errado.";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            try
            {
                Int32.TryParse(c, out cantidadPagina);
            }
            catch
            {
                Error error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0" + "(Cantidad) tiene un formato errado.";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            try
            {
                Int32.TryParse(pag, out pagina);
            }
            catch
            {
                Error error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0" + "(Pagina) tiene un formato errado.";
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            try
            {

                // Converts the one-based page to a zero-based index. For example, Pagina=3 and
                // Cantidad=10 skip 20 rows and take the next 10.
                pagina--;


                UsuarioPaginado vp = new UsuarioPaginado();

                // A status of zero means no status filter; any other value keeps only users whose
                // StatusID equals it.
                if (statusID == 0)
                {
                    // The procedure's rows are joined back to Usuarios by ID to project the full
                    // user with company, producer and status names. A null company or producer
                    // gives an empty name.
                    List<Usuario> usuarios = dc1.sp_BuscarUsuariosFiltros(l, ep, empresaID, productoraID).Join(dc1.Usuarios,

                            sp => sp.ID,
                            u => u.ID,
                            (sp, u) => new Usuario()
                            {
                                Cargo = u.Cargo,
                                Empresa = u.EmpresaID != null ? u.Empresa.Nombre : string.Empty,
                                EmpresaID = u.EmpresaID,
                                ID = u.ID,
                                Login = u.Login,
                                Productora = u.ProductoraID != null ? u.Productora.Nombre : string.Empty,
                                ProductoraID = u.ProductoraID,
                                Status = u.Status.Descripcion,
                                StatusID = u.StatusID
                            }
                                ).Skip(cantidadPagina * pagina).Take(cantidadPagina).ToList();

                    // Sorting happens after Skip and Take, so it orders the rows within this page
                    // by descending ID; it does not decide which rows land on the page.
                    vp.Usuario = usuarios.OrderByDescending(x => x.ID).ToArray();

                    // Runs the same procedure and join again without paging to count the distinct
                    // matching user IDs. The distinct step runs in memory after ToList.
                    Int32 paginacion = dc1.sp_BuscarUsuariosFiltros(l, ep, new Nullable<Int32>(empresaID), new Nullable<Int32>(productoraID)).Join(dc1.Usuarios,
                        sp => sp.ID,
                        u => u.ID,
                        (sp, u) => sp.ID).ToList().Distinct().Count();


                    // Rounds the page count up. For example, 25 matches at 10 per page divide to
                    // 2.5, which has a remainder, so 25/10+1 gives 3; 20 matches give exactly 2. A
                    // Cantidad of zero makes the decimal division throw, and the catch turns that
                    // into a fault.
                    vp.CantidadPaginas = (decimal.Parse(paginacion.ToString()) / decimal.Parse(cantidadPagina.ToString()) % 1 == 0) ? (paginacion / cantidadPagina) : int.Parse((paginacion / cantidadPagina + 1).ToString());

                }
                else
                {
                    // Same projection as the unfiltered branch, but the join keeps both sides so
                    // the status filter can be applied before paging.
                    List<Usuario> usuarios = dc1.sp_BuscarUsuariosFiltros(l, ep, empresaID, productoraID).Join(dc1.Usuarios,
                            sp => sp.ID,
                            u => u.ID,
                            (sp, u) => new
                            {
                                sp,
                                u
                            }).Where(a => a.u.StatusID == statusID).Select(a => new Usuario()
                            {
                                Cargo = a.u.Cargo,
                                Empresa = a.u.EmpresaID != null ? a.u.Empresa.Nombre : string.Empty,
                                EmpresaID = a.u.EmpresaID,
                                ID = a.u.ID,
                                Login = a.u.Login,
                                Productora = a.u.ProductoraID != null ? a.u.Productora.Nombre : string.Empty,
                                ProductoraID = a.u.ProductoraID,
                                Status = a.u.Status.Descripcion,
                                StatusID = a.u.StatusID
                            }
                                ).Skip(cantidadPagina * pagina).Take(cantidadPagina).ToList();

                    vp.Usuario = usuarios.OrderByDescending(x => x.ID).ToArray();

                    // Counts with the same status filter so the page total matches the filtered
                    // rows.
                    Int32 paginacion = dc1.sp_BuscarUsuariosFiltros(l, ep, new Nullable<Int32>(empresaID), new Nullable<Int32>(productoraID)).Join(dc1.Usuarios,
                        sp => sp.ID,
                        u => u.ID,
                        (sp, u) => new
                        {
                            sp,
                            u
                        }).Where(a => a.u.StatusID == statusID).Select(a => a.sp.ID).ToList().Distinct().Count();

                    vp.CantidadPaginas = (decimal.Parse(paginacion.ToString()) / decimal.Parse(cantidadPagina.ToString()) % 1 == 0) ? (paginacion / cantidadPagina) : int.Parse((paginacion / cantidadPagina + 1).ToString());

                }


                return (vp);

            }
            catch (Exception ex)
            {
                // Any query or arithmetic failure becomes a code 0 fault with HTTP status
                // NoContent and the exception message.
                Error error = new Error();
                error.Code = 0;
                error.Message = ex.Message;
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                dc1.Dispose();
            }

        }

    }
}
