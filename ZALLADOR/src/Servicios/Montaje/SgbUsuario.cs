/*
 * Exposes a per-call WCF REST service whose four POST endpoints read form fields from a
 * NameValueCollection and authenticate a user against the database. Login and LoginTaquilla check
 * the credentials through a validation routine on the data context, and the second also passes a
 * numeric country. They then build a Usuario transfer object with person, role and country data,
 * and any failure becomes an HTTP 401 fault. CambiarContrasena and CambiarContrasenaTaquilla
 * reject empty fields with a 400 fault, validate the same way, store the new password and report
 * the outcome as a boolean. Every call creates its own DatabaseDataContext and disposes it in a
 * finally block.
 */
using System;
using System.ServiceModel; 
using System.ServiceModel.Activation;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using System.Collections.Specialized;
using System.Security.Principal;
using System.Security.Cryptography;
using Empresa = ZALLADOR.Model.Empresa;
using Productora = ZALLADOR.Model.Productora;

namespace ZALLADOR.Servicios.Montaje
{
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public partial class SgbUsuario
    {        
        /// <summary>
        /// Authenticates with the username and password form fields and returns the user's profile,
        /// including the country of the linked company or producer.
        /// </summary>
        [WebInvoke(UriTemplate = "Login", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.Usuario Login(NameValueCollection nvc)
        {
            // The context is disposed in the finally block, so every query must run inside the
            // try; this is why Persona uses First and Roles uses ToArray, which execute the
            // queries before disposal.
            DatabaseDataContext db = new DatabaseDataContext();
            ZALLADOR.Objetos.Usuario user;
                        
            try 
            {
                // A null collection, or one with no non-null keys, yields empty strings. A key
                // that is simply absent yields null from the indexer, and that null is passed on
                // to the routine.
                string username = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["username"];
                string password = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["password"];

                // When the routine returns no row for these credentials, First throws
                // InvalidOperationException, and the catch turns that into a 401 fault.
                ValidarUsuarioResult uRow = db.ValidarUsuario(username, password).First();

                // Finds the company through the user's EmpresaID; this is null when the user has
                // no matching company row.
                Empresa objEmpVal = (from u in db.Usuarios
                                     join em in db.Empresas on u.EmpresaID equals em.ID
                                     where u.ID == uRow.ID
                                     select em).FirstOrDefault();

                Productora objPromotor = (from u in db.Usuarios
                                          join pr in db.Productoras on u.ProductoraID equals pr.ID
                                          where u.ID == uRow.ID
                                          select pr).FirstOrDefault();

                ZALLADOR.Model.Pais pais;

                // The company's country takes precedence, and the producer's country is used only
                // when no company was found.
                pais = objEmpVal == null ? objPromotor.Direccion.CiudadRecinto.Pais : objEmpVal.Direccion.CiudadRecinto.Pais;

                // A missing producer or company becomes an empty name rather than null in the
                // response.
                string promotor = objPromotor == null ? string.Empty : objPromotor.Nombre;
                string validador = objEmpVal == null ? string.Empty : objEmpVal.Nombre;

                // Persona uses First, so a user whose PersonaID matches no person row makes this
                // throw, and the login then fails with 401.
                user = new  ZALLADOR.Objetos.Usuario
                {
                    Cargo = uRow.Cargo,
                    EmpresaID = uRow.EmpresaID,
                    Empresa = validador,
                    Productora = promotor,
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
                             && ur.Rol.Reportes == false
                             select new ZALLADOR.Objetos.Rol
                             {
                                 // Only roles not flagged as Reportes are returned. PermisoEdicion
                                 // comes from the user-role link (RolEditable), not from the role
                                 // itself, so the same role can be editable for one user and not
                                 // another.
                                 Descripcion = ur.Rol.Descripcion,
                                 ID = ur.Rol.ID,
                                 Nombre = ur.Rol.Nombre,
                                 PermisoEdicion = ur.RolEditable,
                                 SGBLight = ur.Rol.SGBLight
                             }).ToArray(),
                    PaisID = pais != null ? pais.ID : 0,
                    PaisNombre = pais != null ? pais.NombreEspañol : string.Empty,
                    PaisNombreIngles = pais != null ? pais.Nombre : string.Empty
                };

            }
            catch (Exception e)
            {
                // Every exception, whether bad credentials, a missing row or a database error, is
                // reported the same way: code 0, the exception's own message and status 401.
                Error ex;
                ex = new Error();
                ex.Code = 0;
                ex.Message = e.Message;
                throw new WebFaultException<Error>(ex, HttpStatusCode.Unauthorized);
            }
            finally
            {
                // Runs on success and also before the fault leaves the method, so the connection
                // is released either way.
                db.Dispose();
            }

            // Reached only when the try completed, so user is always assigned here.
            return user;
        }

        /// <summary>
        /// Same flow as Login, but the credentials are checked for a given country and the company,
        /// producer and country names come straight from the routine's result row instead of
        /// separate joins.
        /// </summary>
        [WebInvoke(UriTemplate = "LoginTaquilla", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.Usuario LoginTaquilla(NameValueCollection nvc)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            ZALLADOR.Objetos.Usuario user;
            string username;
            string password;
            string paiss;
            string promotor;
            string validador;
            
            try
            {

                username = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["username"];
                password = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["password"];
                // An empty or non-numeric pais makes int.Parse throw FormatException and a null
                // one ArgumentNullException. Either lands in the catch and becomes a 401.
                paiss = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["pais"];

                ValidarUsuarioPaisResult uRow = db.ValidarUsuarioPais(username, password, int.Parse(paiss)).First();

                // The routine can return null names, so they are normalised to empty strings as in
                // Login.
                promotor = uRow.productora == null ? string.Empty : uRow.productora;
                validador = uRow.empresa == null ? string.Empty : uRow.empresa;

                user = new ZALLADOR.Objetos.Usuario
                {
                    Cargo = uRow.Cargo,
                    EmpresaID = uRow.EmpresaID,
                    Empresa = validador,
                    Productora = promotor,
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
                             && ur.Rol.Reportes == false
                             select new ZALLADOR.Objetos.Rol
                             {
                                 // Same role projection and Reportes filter as Login.
                                 Descripcion = ur.Rol.Descripcion,
                                 ID = ur.Rol.ID,
                                 Nombre = ur.Rol.Nombre,
                                 PermisoEdicion = ur.RolEditable,
                                 SGBLight = ur.Rol.SGBLight
                             }).ToArray(),
                    PaisID = uRow.paisid,
                    PaisNombre = uRow.paisnombreespanol,
                    PaisNombreIngles = uRow.paisnombre
                };
            }
            catch (Exception e)
            {
                // Same mapping as Login: any failure becomes code 0 with the exception message and
                // status 401.
                Error ex;
                ex = new Error();
                ex.Code = 0;
                ex.Message = e.Message;
                throw new WebFaultException<Error>(ex, HttpStatusCode.Unauthorized);
            }
            finally
            {
                db.Dispose();
            }

            return user;
        }

        /// <summary>
        /// Replaces a user's password after re-checking the current one, and returns true on
        /// success or false on any failure after the input checks.
        /// </summary>
        [WebInvoke(UriTemplate = "CambiarContrasena", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool CambiarContrasena(NameValueCollection nvc)
        {
            String username = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["username"];
            String password = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["password"];
            String newPassword = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["newPassword"];

            // These checks run before any context is created, so a request with a missing field
            // gets a 400 without touching the database. All three checks share code 2001, and only
            // the message names the field.
            if (String.IsNullOrEmpty(username))
            {
                Error ex;
                ex = new Error();
                ex.Code = 2001;
                ex.Message = "Faltó definir el parametro\u00A0(username).";
                throw new WebFaultException<Error>(ex, HttpStatusCode.BadRequest);
            }

            if (String.IsNullOrEmpty(password))
            {
                Error ex;
                ex = new Error();
                ex.Code = 2001;
                ex.Message = "Faltó definir el parametro\u00A0(password).";
                throw new WebFaultException<Error>(ex, HttpStatusCode.BadRequest);
            }

            if (String.IsNullOrEmpty(newPassword))
            {
                Error ex;
                ex = new Error();
                ex.Code = 2001;
                ex.Message = "Faltó definir el parametro\u00A0(newPassword).";
                throw new WebFaultException<Error>(ex, HttpStatusCode.BadRequest);
            }

            // Created after validation, so the early throws above have no context to dispose.
            DatabaseDataContext db = new DatabaseDataContext();

            try
            {
                // Re-validates the current password; if no row is returned, First throws and the
                // method returns false.
                ValidarUsuarioResult usuario = db.ValidarUsuario(username, password).First();
                // Loads the tracked Usuario entity so that SubmitChanges writes the modified
                // Password column.
                ZALLADOR.Model.Usuario u = db.Usuarios.Where(x => x.ID == usuario.ID).First();
                // Stores the value that the data context's ObtenerClave returns for the new
                // password, not the raw text.
                u.Password = db.ObtenerClave(newPassword);
                db.SubmitChanges();
                return true;
            }
            catch
            {
                // Unlike Login, failures here are not raised as faults; bad credentials and
                // database errors alike come back as false.
                return false;
            }
            finally
            {
                db.Dispose();
            }


        }

        /// <summary>
        /// Country-scoped version of CambiarContrasena, validating through ValidarUsuarioPais with
        /// the pais field.
        /// </summary>
        [WebInvoke(UriTemplate = "CambiarContrasenaTaquilla", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool CambiarContrasenaTaquilla(NameValueCollection nvc)
        {
            String username = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["username"];
            String password = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["password"];
            String newPassword = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["newPassword"];
            // pais is not among the required-field checks; a missing or non-numeric value fails in
            // int.Parse inside the try and yields false, not a 400.
            String paiss = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["pais"];

            if (String.IsNullOrEmpty(username))
            {
                Error ex;
                ex = new Error();
                ex.Code = 2001;
                ex.Message = "Faltó definir el parametro\u00A0(username).";
                throw new WebFaultException<Error>(ex, HttpStatusCode.BadRequest);
            }

            if (String.IsNullOrEmpty(password))
            {
                Error ex;
                ex = new Error();
                ex.Code = 2001;
                ex.Message = "Faltó definir el parametro\u00A0(password).";
                throw new WebFaultException<Error>(ex, HttpStatusCode.BadRequest);
            }

            if (String.IsNullOrEmpty(newPassword))
            {
                Error ex;
                ex = new Error();
                ex.Code = 2001;
                ex.Message = "Faltó definir el parametro\u00A0(newPassword).";
                throw new WebFaultException<Error>(ex, HttpStatusCode.BadRequest);
            }

            DatabaseDataContext db = new DatabaseDataContext();

            try
            {
                // Credentials must be valid for the given country. No matching row makes First
                // throw, and the method returns false.
                ValidarUsuarioPaisResult usuario = db.ValidarUsuarioPais(username, password, int.Parse(paiss)).First();
                ZALLADOR.Model.Usuario u = db.Usuarios.Where(x => x.ID == usuario.ID).First();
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
                // Releases the context whether the update succeeded or was caught as false.
                db.Dispose();
            }


        }
        
    }
}
