/*
 * Serves two web endpoints for user accounts. Agregar reads a JSON user from the form field
 * "usuario" and rejects duplicate logins or emails. Inside one database transaction it then
 * inserts a UsuariosTour row, a Persona, a Usuario sharing the UsuariosTour ID, and the user's
 * role and report links. ObtenerUsuariosPorID parses an ID and projects the matching user, with
 * person, roles, reports and status, into a Usuario. Each method creates and disposes its own data
 * context, so they share no state.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Net;
using System.ServiceModel.Configuration;

using ZALLADOR.Objetos;

using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;


using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Data.SqlClient;
using System.Collections.Specialized;


using System.Net.Http;
using System.Net.Http.Headers;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbUsuario    
    {

        /// <summary>
        /// A duplicate login or email comes back as a normal Usuario with Error set to true and
        /// MensajeError filled, not as a fault; only a missing parameter or a failed insert throws.
        /// </summary>
        [WebInvoke(UriTemplate = "Agregar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Usuario Agregar(NameValueCollection nvc)
        {
            // A null collection or one with no keys gives an empty string; otherwise this is the
            // value under "usuario", which is null when that key is absent.
            string data = nvc != null && nvc.HasKeys() ? nvc["usuario"] : string.Empty;

            Usuario usuario = JsonConvert.DeserializeObject<Usuario>(data);

            // An empty or missing field raises code 2001 with HTTP 400 before any database work
            // starts.
            if (string.IsNullOrEmpty(data))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(usuario).";

                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            Usuario retorno = null;
            Model.DatabaseDataContext db = new Model.DatabaseDataContext();

            // The connection is opened here so that the transaction begun next covers every
            // SubmitChanges call below.
            db.Connection.Open();

            // Iniciar transaccion
            db.Transaction = db.Connection.BeginTransaction();

            // Both duplicate checks run inside the transaction and before any insert; on a hit the
            // transaction is rolled back, the context is closed and disposed, and the error object
            // is returned.
            if (db.Usuarios.Where(u => u.Login == usuario.Login).FirstOrDefault() != null)
            {
                retorno = new Usuario() { Error = true, MensajeError = "Login existente" };

                db.Transaction.Rollback();
                db.Connection.Close();
                db.Dispose();
            }
            else if (db.Personas.Where(p => p.CorreoElectronico == usuario.Persona.CorreoElectronico).FirstOrDefault() != null)
            {
                retorno = new Usuario() { Error = true, MensajeError = "Correo existente" };

                db.Transaction.Rollback();
                db.Connection.Close();
                db.Dispose();
            }
            else
            {
                try
                {
                    // The UsuariosTour row is submitted first so that its generated ID exists for
                    // the Usuario row; Rennemex is true only when EmpresaID is 1, so EmpresaID 3
                    // gives false.
                    Model.UsuariosTour usuarioTour = new Model.UsuariosTour() { email = usuario.Persona.CorreoElectronico, Login = usuario.Login, Password = db.ObtenerClave(usuario.Password), Rennemex = usuario.EmpresaID == 1 ? true : false };

                    db.UsuariosTours.InsertOnSubmit(usuarioTour);
                    db.SubmitChanges();

                    // Agregar la persona
                    Model.Persona p = new Model.Persona() { Apellido = usuario.Persona.Apellido, CorreoElectronico = usuario.Persona.CorreoElectronico, Nombre = usuario.Persona.Nombre };

                    db.Personas.InsertOnSubmit(p);
                    // Submitting here fills p.ID, which is used as PersonaID and copied back into
                    // the request object.
                    db.SubmitChanges();

                    ((Base)usuario.Persona).ID = p.ID;

                    // Agregar el usuario                    
                    Model.Usuario u = new Model.Usuario() { ID = usuarioTour.ID, Cargo = usuario.Cargo, EmpresaID = usuario.EmpresaID, Login = usuario.Login, Password = db.ObtenerClave(usuario.Password), PersonaID = p.ID, ProductoraID = usuario.ProductoraID, StatusID = usuario.StatusID,Correo = usuario.Persona.CorreoElectronico };

                    // The Usuario row reuses usuarioTour.ID as its own ID, so the two tables share
                    // one key; the role and report links below point to u.ID.
                    db.Usuarios.InsertOnSubmit(u);
                    db.SubmitChanges();

                    ((Base)usuario).ID = u.ID;

                    // Roles
                    if (usuario.Roles != null)
                    {
                        foreach (Rol rol in usuario.Roles)
                        {
                            // Every role link is marked editable; all links are queued and sent in
                            // one SubmitChanges after the loop.
                            Model.UsuarioRol ur = new Model.UsuarioRol() { RolEditable = true, RolID = rol.ID, UsuarioID = u.ID };

                            db.UsuarioRols.InsertOnSubmit(ur);
                        }

                        db.SubmitChanges();
                    }

                    // Reporte
                    if (usuario.Reporte != null)
                    {
                        foreach (Reporte reporte in usuario.Reporte)
                        {
                            // Report links carry only the report ID; when the list is null this
                            // block is skipped.
                            Model.UsuarioReporteIntranet ur = new Model.UsuarioReporteIntranet() { ReporteID = reporte.ID, UsuarioID = u.ID };

                            db.UsuarioReporteIntranets.InsertOnSubmit(ur);
                        }

                        db.SubmitChanges();
                    }

                    // Confirmar transaccion
                    db.Transaction.Commit();

                    // The caller's own object is returned, now with its ID and Persona.ID set from
                    // the inserted rows.
                    retorno = usuario;
                }
                catch (Exception ex)
                {
                    // Cancelar transaccion
                    db.Transaction.Rollback();

                    // Any exception during the inserts undoes every row written by this call and
                    // is reported with code 0 and status NoContent.
                    Error error = new Error();
                    error.Code = 0;
                    error.Message = ex.Message;

                    throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
                }
                finally
                {
                    // This also runs after the catch rethrows, so the connection is always closed
                    // and the context disposed.
                    db.Transaction = null;
                    db.Connection.Close();

                    db.Dispose();
                }
            }

            return retorno;
        }


        /// <summary>
        /// Read-only lookup that returns null when no user has the given ID.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerUsuariosPorID?ID={uid}", ResponseFormat = WebMessageFormat.Json)]
        public Usuario ObtenerUsuariosPorID(string uid)
        {
            // A missing or empty ID raises code 2001 with HTTP 400.
            if (string.IsNullOrEmpty(uid))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(ID).";

                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            Int32 usuarioid = 0;

            try
            {
                // TryParse leaves usuarioid at 0 for text such as "abc", so the query then runs
                // with ID 0.
                Int32.TryParse(uid, out usuarioid);
            }
            catch
            {

                Error error = new Error();

                error.Code = 2002;
                error.Message = "el parametro\u00A0(ID) tiene un formato errado.";

                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            Model.DatabaseDataContext db = new Model.DatabaseDataContext();

            try
            {
                // Roles and reports are loaded as nested subqueries of one query; a null PersonaID
                // becomes 0, and SingleOrDefault gives null when no row matches.
                var resultado = (from u in db.Usuarios
                                 where u.ID == usuarioid
                                 select new Usuario
                                 {
                                     Cargo = u.Cargo,
                                     EmpresaID = u.EmpresaID,
                                     ID = u.ID,
                                     Login = u.Login,
                                     Persona = new Persona()
                                     {
                                         Apellido = u.Persona.Apellido,
                                         CorreoElectronico = u.Persona.CorreoElectronico,
                                         ID = u.PersonaID ?? 0,
                                         Nombre = u.Persona.Nombre
                                     },
                                     ProductoraID = u.ProductoraID,
                                     Roles = (from ur in db.UsuarioRols where ur.UsuarioID == u.ID select new Rol { Descripcion = ur.Rol.Descripcion, ID = ur.RolID, Nombre = ur.Rol.Nombre, PermisoEdicion = ur.RolEditable }).ToArray(),
                                     Reporte = (from r in db.UsuarioReporteIntranets where r.UsuarioID == u.ID select new Reporte { ID = r.ReporteID }).ToArray(),
                                     Status = u.Status.Descripcion,
                                     StatusID = u.StatusID
                                 }).SingleOrDefault();

                return resultado;
            }

            catch (Exception ex)
            {
                // Query failures reach the caller with code 0, the exception message and status
                // NoContent.
                Error error = new Error();
                error.Code = 0;
                error.Message = ex.Message;

                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                // Disposal runs after the result has been computed, because ToArray and
                // SingleOrDefault have already run the query.
                db.Dispose();
            }

        }
    }
}
