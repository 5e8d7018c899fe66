/*
 * Serves a JSON GET at the "Obtener" template that reads every user row and projects each into a
 * Usuario with its person, company and producer names, status and roles. Any exception becomes a
 * web fault carrying an Error body, and the data context is disposed on every path.
 */
using System;
using System.Linq;
using System.Security;

using System.ServiceModel.Activation;

using ZALLADOR.Objetos;
using DatabaseDataContext = ZALLADOR.Model.DatabaseDataContext;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbUsuario
    {

        #region /*--------------------------------------------OBTENER USUARIOS-------------------------------------------*/
        [System.ServiceModel.Web.WebGet(UriTemplate = "Obtener", ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        public Usuario[] ObtenerUsuarios()
        {
            // A new context is made for each call and released in the finally block, so requests
            // share no context.
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                var _sql = from u in db.Usuarios
                           select new Usuario
                           {
                               // A null company or producer ID yields an empty name, and a null
                               // PersonaID becomes 0.
                               Cargo = u.Cargo,
                               Empresa = u.EmpresaID != null ? u.Empresa.Nombre : string.Empty,
                               EmpresaID = u.EmpresaID,
                               ID = u.ID,
                               Login = u.Login,
                               Persona = new Persona
                               {
                                   Apellido = u.Persona.Apellido,
                                   CorreoElectronico = u.Persona.CorreoElectronico,
                                   ID = u.PersonaID ?? 0,
                                   Nombre = u.Persona.Nombre
                               },
                               Productora = u.ProductoraID != null ? u.Productora.Nombre : string.Empty,
                               ProductoraID = u.ProductoraID,
                               Roles = (from ur in db.UsuarioRols
                                        where ur.UsuarioID == u.ID
                                        select new Rol
                                        {
                                            // Each user's roles come from UsuarioRols rows
                                            // matching its ID, and PermisoEdicion takes the link
                                            // row's RolEditable flag rather than a field of the
                                            // role.
                                            Descripcion = ur.Rol.Descripcion,
                                            ID = ur.RolID,
                                            Nombre = ur.Rol.Nombre,
                                            PermisoEdicion = ur.RolEditable
                                        }).ToArray(),
                               Status = u.Status.Descripcion,
                               StatusID = u.StatusID
                           };
                // ToArray runs the deferred query here, inside the try, so database errors reach
                // the catch and the query ends before the context is disposed.
                return _sql.ToArray();
            }
            catch (Exception ex)
            {
                Error error = new Error();
                // The fault carries code 0 and the exception message, and is sent with HTTP status
                // 204.
                error.Code = 0;
                error.Message = ex.Message;
                throw new System.ServiceModel.Web.WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally 
            {
                db.Dispose();
            }
        }
        #endregion
    }
}
