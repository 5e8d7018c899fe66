/*
 * Three POST endpoints of the user service that read form fields from a NameValueCollection.
 * ActualizarUsuario deserializes a JSON user and, in one transaction, rewrites the user, the
 * UsuariosTours row with the same ID and the person, and replaces its roles and intranet reports
 * wholesale. OlvideMicontrasenaApp sets the stored password for a login to a new value.
 * LoginReportes checks credentials through ValidarUsuario and builds the user view for the reports
 * client, with country data and CORS headers. A missing required field ends as a 400 fault with
 * code 2001, while other failures come back as false or, in login, as 401.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using Newtonsoft.Json;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Web;
using System.ServiceModel.Web;
using UsuarioRol = ZALLADOR.Model.UsuarioRol;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbUsuario
    {
        /// <summary>
        /// Returns false instead of throwing for a duplicate email or any failure after the
        /// transaction starts; only a missing usuario field raises a fault.
        /// </summary>
        [WebInvoke(UriTemplate = "Actualizar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool ActualizarUsuario(NameValueCollection nvc)
        {
            // A null collection or one without keys counts as a missing field, so the 400 fault is
            // raised; the other endpoints read their fields the same way.
            var usuarioJson = nvc != null && nvc.HasKeys() ? nvc["usuario"] : string.Empty;
            if (string.IsNullOrEmpty(usuarioJson))
            {
                var error = new Error();
                error.Code = 2001;
                error.Message = string.Format("Faltó definir el parametro\u00A0{0}.", "(usuario)");
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            var usuario = Newtonsoft.Json.JsonConvert.DeserializeObject<Objetos.Usuario>(usuarioJson);
            var db = new DatabaseDataContext();
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();
            try
            {
                // The email must be unique among the other users; a match returns false before
                // anything is changed.
                if (db.Usuarios.Where(u => u.ID != usuario.ID && u.Persona.CorreoElectronico == usuario.Persona.CorreoElectronico).FirstOrDefault() != null)
                {
                    return false;
                }
                // First throws when either row is missing, which the catch turns into a rollback
                // and false. The UsuariosTours row is looked up by the same ID as the user.
                var usuarioDB = db.Usuarios.Where(u => u.ID == usuario.ID).First();
                var usuariotourDB = db.UsuariosTours.Where(u => u.ID == usuario.ID).First();

                usuarioDB.Cargo = usuario.Cargo;
                usuarioDB.EmpresaID = usuario.EmpresaID;
                // Rennemex is true only when the new EmpresaID is 1.
                usuariotourDB.Rennemex = usuarioDB.EmpresaID == 1 ? true : false;
                // An empty Password keeps the stored one; otherwise the value from ObtenerClave is
                // written to both tables so they hold the same password.
                if (!string.IsNullOrEmpty(usuario.Password))
                {
                    usuarioDB.Password = db.ObtenerClave(usuario.Password);
                    usuariotourDB.Password = usuarioDB.Password;
                }
                usuarioDB.ProductoraID = usuario.ProductoraID;
                usuarioDB.StatusID = usuario.StatusID;
                db.SubmitChanges();

                var personaDB = usuarioDB.Persona;
                personaDB.Apellido = usuario.Persona.Apellido;
                // The email is copied to the UsuariosTours row as well as to the person.
                usuariotourDB.email = usuario.Persona.CorreoElectronico;
                personaDB.CorreoElectronico = usuario.Persona.CorreoElectronico;
                personaDB.Nombre = usuario.Persona.Nombre;
                db.SubmitChanges();

                // Roles are replaced, not merged. All existing rows are deleted and submitted
                // before the new set is inserted, so an empty Roles array leaves the user with
                // none, and every new role is marked editable.
                var usuarioRoles = db.UsuarioRols.Where(ur => ur.UsuarioID == usuario.ID).ToArray();
                foreach (var ur in usuarioRoles)
                    db.UsuarioRols.DeleteOnSubmit(ur);
                db.SubmitChanges();

                foreach (var r in usuario.Roles)
                {
                    var ur = new UsuarioRol
                    {
                        RolEditable = true,
                        RolID = r.ID,
                        UsuarioID = usuario.ID
                    };
                    db.UsuarioRols.InsertOnSubmit(ur);
                }
                db.SubmitChanges();

                // Intranet reports follow the same delete-then-insert replacement as roles.
                var usuarioRoleReportes = db.UsuarioReporteIntranets.Where(ru => ru.UsuarioID == usuario.ID).ToArray();
                foreach (var ru in usuarioRoleReportes)
                    db.UsuarioReporteIntranets.DeleteOnSubmit(ru);
                db.SubmitChanges();

                foreach (var r in usuario.Reporte)
                {
                    var ru = new UsuarioReporteIntranet
                    {
                        ReporteID = r.ID,
                        UsuarioID = usuario.ID
                    };
                    db.UsuarioReporteIntranets.InsertOnSubmit(ru);
                }
                db.SubmitChanges();
                // The commit comes only after both replacements succeed, so a failure midway
                // leaves roles and reports as they were.
                db.Transaction.Commit();
                return true;
            }
            catch
            {
                db.Transaction.Rollback();
                return false;
            }
            finally
            {
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }

        /// <summary>
        /// Both fields are required and checked in order, so a request missing both reports only
        /// username.
        /// </summary>
        [WebInvoke(UriTemplate = "OlvideMicontrasenaApp", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool OlvideMicontrasenaApp(NameValueCollection nvc)
        {
            var username = nvc != null && nvc.HasKeys() ? nvc["username"] : string.Empty;
            var newPassword = nvc != null && nvc.HasKeys() ? nvc["newPassword"] : string.Empty;

            if (string.IsNullOrEmpty(username))
            {
                var error = new Error();
                error.Code = 2001;
                error.Message = string.Format("Faltó definir el parametro\u00A0{0}.", "(username)");
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            if (string.IsNullOrEmpty(newPassword))
            {
                var error = new Error();
                error.Code = 2001;
                error.Message = string.Format("Faltó definir el parametro\u00A0{0}.", "(newPassword)");
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            var db = new DatabaseDataContext();
            try
            {
                // First throws for an unknown login; the catch returns false, the same answer as
                // any database error.
                var u = db.Usuarios.Where(us => us.Login == username).First();
                u.Password = db.ObtenerClave(newPassword);
                db.SubmitChanges();
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                db.Dispose();
            }
        }

        [WebInvoke(UriTemplate = "LoginReportes", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Usuario LoginReportes(NameValueCollection nvc)
        {
            // The CORS headers are added before any work, so they go out on every response,
            // including the 401 fault, and allow any origin.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

            var db = new DatabaseDataContext();
            try
            {
                var username = nvc != null && nvc.HasKeys() ? nvc["username"] : string.Empty;
                var password = nvc != null && nvc.HasKeys() ? nvc["password"] : string.Empty;

                // ValidarUsuario decides whether the credentials match. When it returns no row,
                // First throws and the caller gets a 401 carrying the exception message.
                Model.ValidarUsuarioResult uRow = db.ValidarUsuario(username, password).First();

                // Company and producer are each found by joining on the user's foreign key, and
                // either may be null.
                Model.Empresa EmpresaLogin = db.Usuarios.Join(db.Empresas,
                    u => u.EmpresaID,
                    em => em.ID,
                    (u, em) => new { u, em })
                    .Where(h => h.u.ID == uRow.ID)
                    .Select(h => h.em).FirstOrDefault();

                Model.Productora ProductoraLogin = db.Usuarios.Join(db.Productoras,
                    u => u.ProductoraID,
                    pr => pr.ID,
                    (u, pr) => new { u, pr })
                    .Where(h => h.u.ID == uRow.ID)
                    .Select(h => h.pr).FirstOrDefault();

                // The country comes from the company's address when there is a company, otherwise
                // from the producer's address.
                Model.Pais Pais = EmpresaLogin != null ? EmpresaLogin.Direccion.CiudadRecinto.Pais : ProductoraLogin.Direccion.CiudadRecinto.Pais;

                String NombreProductoraLogin = ProductoraLogin != null ? ProductoraLogin.Nombre : string.Empty;
                String NombreEmpresa = EmpresaLogin != null ? EmpresaLogin.Nombre : string.Empty;

                // The countries with events come from the stored procedure for this user ID and
                // are then mapped to rows of the Pais table.
                var PaisesParaProductoras = db.PaisesPorEmpresaIDOProductoraID(uRow.ID).ToList();

                Objetos.Usuario user = new Objetos.Usuario();
                user.Cargo = uRow.Cargo;
                user.EmpresaID = uRow.EmpresaID;
                user.Empresa = NombreEmpresa;
                user.Productora = NombreProductoraLogin;
                user.ID = uRow.ID;
                user.Login = uRow.Login;
                user.ProductoraID = uRow.ProductoraID;
                user.StatusID = uRow.StatusID;
                user.AdministradorDashboard = false;
                user.Persona = db.Personas.Where(p => p.ID == uRow.PersonaID).Select(p => new Objetos.Persona { ID = p.ID, Nombre = p.Nombre, Apellido = p.Apellido }).First();
                // Only roles flagged Reportes are returned, each carrying RolEditable from the
                // user-role link as PermisoEdicion.
                user.Roles = db.UsuarioRols
                                .Where(ur => ur.UsuarioID == uRow.ID && ur.Rol.Reportes)
                                .Select(ur => new Objetos.Rol { ID = ur.Rol.ID, Nombre = ur.Rol.Nombre, Descripcion = ur.Rol.Descripcion, PermisoEdicion = ur.RolEditable, SGBLight = ur.Rol.SGBLight })
                                .ToArray();
                // Reports are read from ReporteUsuarios, not from the UsuarioReporteIntranets
                // table that ActualizarUsuario rewrites.
                user.Reporte = db.ReporteUsuarios.Where(ur => ur.UsuarioID == uRow.ID).Select(ur => new Objetos.Reporte { ID = ur.ReporteID, UsuarioID = ur.UsuarioID }).ToArray();

                // With no country, every country field falls back to 0 or an empty string.
                user.PaisID = Pais != null ? Pais.ID : 0;
                user.PaisNombre = Pais != null ? Pais.NombreEspañol : string.Empty;
                user.PaisNombreIngles = Pais != null ? Pais.Nombre : string.Empty;
                user.PaisISO = Pais != null ? Pais.ISO : string.Empty;

                user.PaisesConEventos = db.Pais.Where(p => PaisesParaProductoras.Select(x => x.ID).Contains(p.ID))
                    .Select(p => new Objetos.Pais { ID = p.ID, ISO = p.ISO, Nombre = p.Nombre, NombreEspanol = p.NombreEspañol, MostrarDecimales = p.MostrarDecimales, Language_Region = p.Language_Region })
                    .ToArray();

                return user;
            }
            catch (Exception ex)
            {
                // Every failure, lookup errors included, is reported as 401 with code 0 and the
                // exception text.
                var error = new Error();
                error.Code = 0;
                error.Message = ex.Message;
                throw new WebFaultException<Error>(error, HttpStatusCode.Unauthorized);
            }
            finally
            {
                db.Dispose();
            }
        }
    }
}
