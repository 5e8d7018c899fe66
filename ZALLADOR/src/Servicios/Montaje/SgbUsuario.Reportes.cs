/*
 * Serves the reports side of the user service with three web endpoints over the LINQ to SQL
 * context. One reads a user's profile with only the roles flagged for reports, and one rewrites
 * the user, its Persona and its reports roles inside a single transaction. The third replaces a
 * user's password with a random six-character code, emails that code, and returns the address
 * partly hidden. Each method opens its own DatabaseDataContext. Missing input is answered with a
 * WebFaultException carrying an Error with code 2001 and status 400.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using iTextSharp.text;
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage.RetryPolicies;
using Newtonsoft.Json;
using Org.BouncyCastle.Security;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Text;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbUsuario
    {
        /// <summary>
        /// metodo que obtiene los datos de un usuario y se utiliza en el lado de reports 
        /// para enviar los datos de el usuario logeado.
        /// </summary>
        /// <param name="uid">id del usuario a consultar</param>
        /// <returns>datos con el perfil de un usuario</returns>
        [WebGet(UriTemplate = "ObtenerUsuariosPorIDParaDashboard?ID={uid}", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.Usuario ObtenerUsuariosPorIDParaDashboard(string uid)
        {
            var db = new DatabaseDataContext();
            if (string.IsNullOrEmpty(uid))
            {
                var error2 = new ZALLADOR.Objetos.Error();
                error2.Code = 2001;
                error2.Message = "Faltó definir el parametro\u00A0(ID).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error2, HttpStatusCode.BadRequest);
            }
            ZALLADOR.Objetos.Usuario Usuarios;
            // TryParse does not throw on bad text and leaves usuarioid at 0, so a non-numeric ID
            // such as "abc" queries ID 0, and the method returns null when no row has that ID.
            int usuarioid = 0; try { int.TryParse(uid, out usuarioid); }
            catch (Exception)
            {
                var error2 = new ZALLADOR.Objetos.Error();
                error2.Code = 2002;
                error2.Message = "el parametro\u00A0(ID) tiene un formato errado.";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error2, HttpStatusCode.BadRequest);
            }
            // SingleOrDefault gives null for no match and throws for more than one. Any exception
            // in the query is turned into a fault with code 0, the exception message and status
            // NoContent.
            try
            {


                //LINQ expression:
                Usuarios = (from u in db.Usuarios
                            where u.ID == usuarioid
                            select new ZALLADOR.Objetos.Usuario
                            {
                                // Persona.ID falls back to 0 when PersonaID is null. The Roles
                                // subquery keeps only roles whose Reportes flag is set, the
                                // opposite of Login, which keeps Reportes == false.
                                Cargo = u.Cargo,
                                EmpresaID = u.EmpresaID,
                                ID = u.ID,
                                Login = u.Login,
                                Persona = new Objetos.Persona()
                                {
                                    Apellido = u.Persona.Apellido,
                                    CorreoElectronico = u.Persona.CorreoElectronico,
                                    ID = !u.PersonaID.HasValue ? 0 : u.PersonaID.Value,
                                    Nombre = u.Persona.Nombre
                                },
                                ProductoraID = u.ProductoraID,
                                Roles = db.UsuarioRols.Join(db.Rols, ur => ur.RolID, r => r.ID, (ur, r) => new { ur, r })
                        .Where(h => h.ur.UsuarioID == u.ID && h.r.Reportes)
                        .Select(h => new ZALLADOR.Objetos.Rol
                        {
                            Descripcion = h.ur.Rol.Descripcion,
                            ID = h.ur.RolID,
                            Nombre = h.ur.Rol.Nombre,
                            PermisoEdicion = h.ur.RolEditable
                        }).ToArray(),
                                Status = u.Status.Descripcion,
                                StatusID = u.StatusID
                            }).SingleOrDefault();

            }
            catch (Exception ex)
            {
                var error = new Error();
                error.Code = 0;
                error.Message = ex.Message;
                throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
            }
            finally
            {
                // Disposing here is possible because SingleOrDefault and the inner ToArray have
                // already materialized the whole result, including the roles.
                db.Dispose();
            }
            return Usuarios;
        }
        /// <summary>
        /// metodo que actualizara los datos del usario
        /// </summary>
        /// <param name="nvc">coleccion con el objeto usuario a actualizar en formato json</param>
        [WebInvoke(UriTemplate = "ActualizarReports", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool ActualizarReports(System.Collections.Specialized.NameValueCollection nvc)
        {
            // The whole user arrives as JSON under the single key "usuario". A null or keyless
            // collection is treated as missing.
            var content = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["usuario"];

            if (string.IsNullOrEmpty(content))
            {
                var error2 = new ZALLADOR.Objetos.Error();
                error2.Code = 2001;
                error2.Message = "Faltó definir el parametro\u00A0(usuario).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error2, HttpStatusCode.BadRequest);
            }

            // Deserialization runs before the try, so malformed JSON throws out of the method
            // instead of becoming a false result.
            var usuario = JsonConvert.DeserializeObject<ZALLADOR.Objetos.Usuario>(content);

            var db = new DatabaseDataContext();
            // An explicit connection and transaction make the several SubmitChanges calls below
            // commit or roll back as one unit.
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();
            try
            {

                // Another user with the same email makes the update return false before any change
                // is submitted. A null Persona in the JSON throws here and also ends in false.
                if (db.Usuarios.Where(u => u.ID != usuario.ID && u.Persona.CorreoElectronico == usuario.Persona.CorreoElectronico).FirstOrDefault() != null)
                    return false;

                // First throws when the ID does not exist, which sends control to the rollback and
                // a false result.
                Model.Usuario usuariodb = db.Usuarios.Where(u => u.ID == usuario.ID).First();
                usuariodb.Cargo = usuario.Cargo;
                usuariodb.EmpresaID = usuario.EmpresaID;
                // An empty password keeps the stored one. Otherwise the value goes through the
                // database function ObtenerClave, as in CambiarContrasena.
                if (!string.IsNullOrEmpty(usuario.Password))
                    usuariodb.Password = db.ObtenerClave(usuario.Password);
                usuariodb.ProductoraID = usuario.ProductoraID;
                usuariodb.StatusID = usuario.StatusID;
                db.SubmitChanges();

                Model.Persona personaDb = usuariodb.Persona;
                personaDb.Apellido = usuario.Persona.Apellido;
                personaDb.CorreoElectronico = usuario.Persona.CorreoElectronico;
                personaDb.Nombre = usuario.Persona.Nombre;
                db.SubmitChanges();

                // Only the user's reports roles are deleted, and roles with Reportes false are
                // left untouched. Each ID in usuario.Roles is then inserted as editable, whatever
                // its Reportes flag. A null Roles list leaves the user with no reports roles.
                var rolesold = db.UsuarioRols.Where(ur => ur.UsuarioID == usuario.ID && ur.Rol.Reportes).ToArray();

                foreach (var item in rolesold)
                    db.UsuarioRols.DeleteOnSubmit(item);
                db.SubmitChanges();

                if (usuario.Roles != null)
                {
                    foreach (var item in usuario.Roles)
                    {
                        var rol = new Model.UsuarioRol()
                        {
                            RolEditable = true,
                            RolID = item.ID,
                            UsuarioID = usuario.ID
                        };
                        db.UsuarioRols.InsertOnSubmit(rol);
                    }
                    db.SubmitChanges();
                }
                db.Transaction.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback undoes every SubmitChanges already run in this transaction, so a
                // failure in the role step also restores the user and Persona fields.
                db.Transaction.Rollback();
                return false;
            }
            finally
            {
                // The transaction is detached before the connection closes, and this runs on every
                // exit, including the early false return.
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }
    
        /// <summary>
        /// 
        /// Cambia la clave del usuario desde report y le envía un correo con su nueva clave
        /// </summary>
        /// <param name="login">usuario</param>
        /// <param name="lenguaje">idioma del correo que se le envía con la clave nueva</param>
        /// <returns>objeto con el correo oculto</returns>
        [WebGet(UriTemplate = "CambioClaveReports?login={login}&lenguaje={lenguaje}",
           RequestFormat =WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.Usuario CambioClaveReports(string login, string lenguaje)
        {
            // The check is on the login, although the message names the email parameter.
            if (string.IsNullOrEmpty(login))
            {
                var error2 = new ZALLADOR.Objetos.Error();
                error2.Code = 2001;
                error2.Message = "Faltó definir el parametro\u00A0(correo).";                
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error2, HttpStatusCode.BadRequest);
            }
            //LINQ to SQL data context:
            var db = new DatabaseDataContext();
            
            //LINQ expression:
            try
            {
                var random = RandomNumberGenerator.Create();
                // An unknown login is not a fault. It returns a Usuario with Error = true and a
                // message.
                var user = db.Usuarios.Where(u => u.Login == login).FirstOrDefault();
                if (user == null)
                {
                    return new ZALLADOR.Objetos.Usuario() { Error = true, MensajeError = "Login no existente" };
                }
                string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
                // Each of the six characters uses 4 random bytes read as a UInt32 and reduced
                // modulo 36. For example, 40 % 36 = 4 selects 'E'.
                var bytes = new byte[6 * 4];
                random.GetBytes(bytes);
                string code = new string(Enumerable.Range(0, 6).Select(n => chars[(int)(BitConverter.ToUInt32(bytes, n * 4) % (uint)chars.Length)]).ToArray());
                // The new password only sits on the tracked entity until SubmitChanges runs after
                // the mail is sent. If sending throws, the password is not stored and the catch
                // raises a 400 fault.
                user.Password = db.ObtenerClave(code);

                Objetos.Correo mail = new Objetos.Correo()
                {
                    Email = user.Persona.CorreoElectronico,
                    Nombre = user.Persona.Nombre,
                    Apellido = user.Persona.Apellido,
                    EmailTo = user.Persona.CorreoElectronico,
                };

                Model.Correo services = new Model.Correo();
                mail.Body = services.BodyPasswordRequestNew(mail, lenguaje, code);
                mail.bbc = false;
                // A null lenguaje throws here and ends in the generic fault. Any value other than
                // EN-US, compared case-insensitively through ToUpper, gets the Spanish subject.
                if (lenguaje.ToUpper() == "EN-US")
                {
                    mail.Razon = "Recovery Password";
                }
                else
                {
                    mail.Razon = "Recuper Contraseña";
                }
                mail.EmailFrom = System.Configuration.ConfigurationManager.AppSettings["MailNoReply"];
                services.EnviarMail(mail);
                db.SubmitChanges();

                var parte1 = mail.Email.Split('@')[0];
                string final = string.Empty;
                if (parte1.Length > 3)
                {
                    final = parte1.Substring(0, 2) + "******" + parte1.Substring(parte1.Length - 2, 2) + "@" + mail.Email.Split('@')[1];
                }
                else
                {
                    final = parte1.Substring(0, 1) + "***@" + mail.Email.Split('@')[1];
                }



                // Only the masked address is returned, never the new code.
                return new Objetos.Usuario() { Error = false, Persona = new Objetos.Persona() { CorreoElectronico = final } };
            }
            catch (Exception ex)
            {
                // Every failure, including mail and mask errors, is reported with the same code
                // 2001, generic message and status 400.
                var error = new ZALLADOR.Objetos.Error();
                error.Code = 2001;
                error.Message = "erorr en el proceso de recuperar contraseña.";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error, HttpStatusCode.BadRequest);
            }
            finally
            {
              }

          }
    }
}
