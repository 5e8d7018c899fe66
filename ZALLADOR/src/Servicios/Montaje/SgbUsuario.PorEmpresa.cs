/*
 * Lists the users that share one EmpresaID or one ProductoraID, projecting each into a Usuario
 * with person data, status text and role assignments. The EmpresaID filter wins when both ids are
 * given, and the ProductoraID filter is used only when the EmpresaID is empty. When both are empty
 * the call is rejected with a 400 fault. Both branches share the same projection and error
 * handling, and the data context is disposed in the finally block.
 */
using System;
using System.Linq;
using System.Web;

using System.Data.SqlClient;
using System.ServiceModel;
using System.ServiceModel.Activation;

using System.ServiceModel.Web;
using System.Net;
using ZALLADOR.Objetos;

using ZALLADOR.Model;
using Persona = ZALLADOR.Objetos.Persona;
using Rol = ZALLADOR.Objetos.Rol;
using Usuario = ZALLADOR.Objetos.Usuario;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbUsuario
    {
        /// <summary>
        /// Both ids arrive as optional query strings, and an empty string means not given. For
        /// example empresaid=&amp;productoraid=7 returns users with ProductoraID 7, while
        /// empresaid=4&amp;productoraid=7 returns only users with EmpresaID 4 and ignores 7.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerPorEmpresaProductora?empresaid={eID}&productoraid={pID}", ResponseFormat = WebMessageFormat.Json)]
        public Usuario[] ObtenerPorEmpresaProductora(string eID = "", string pID = "")
        {

            var db = new DatabaseDataContext();

            try
            {
                if (eID == "") {

                    // Reached only when eID is empty, so this rejects a request that gives neither
                    // filter.
                    if (pID == "") {
                        Error thisError = new Error();
                        thisError.Code = 2001;
                        thisError.Message = "Faltó definir alguno de los parametros.";
                        throw new WebFaultException<Error>(thisError, HttpStatusCode.BadRequest);
                    }


                    // pID is parsed inside the query, so a non-numeric value makes the call fail
                    // and ends in the 204 fault below rather than a 400.
                    var lstUsr = from u in db.Usuarios where u.ProductoraID == Int32.Parse(pID)
                                 select new Usuario
                                 {
                                     // Empresa and Productora names fall back to an empty string
                                     // when the matching id is null, and Persona.ID falls back to
                                     // 0 when PersonaID is null. Roles come from UsuarioRol, with
                                     // PermisoEdicion taken from each assignment's RolEditable.
                                     Cargo = u.Cargo,
                                     Empresa = u.EmpresaID != null ? u.Empresa.Nombre : String.Empty,
                                     EmpresaID = u.EmpresaID,
                                     ID = u.ID,
                                     Login         = u.Login,
                                     Persona       = new Persona()
                                     {
                                         Apellido          = u.Persona.Apellido,
                                         CorreoElectronico = u.Persona.CorreoElectronico,
                                         ID                = (u.PersonaID??0),
                                         Nombre            = u.Persona.Nombre

                                     },
                                     Productora       = u.ProductoraID != null ? u.Productora.Nombre : String.Empty,
                                     ProductoraID     = u.ProductoraID,
                                     Roles            = (from ur in db.UsuarioRols
                                                         where ur.UsuarioID == u.ID
                                                         select new Rol {
                                                             Descripcion   = ur.Rol.Descripcion,
                                                             ID            = ur.RolID,
                                                             Nombre        = ur.Rol.Nombre,
                                                             PermisoEdicion = ur.RolEditable
                                                         }).ToArray(),
                                     Status           = u.Status.Descripcion,
                                     StatusID         = u.StatusID

                                 };
                    return lstUsr.ToArray();

                }


                // Reached only when eID is not empty. This projection repeats the one above, so a
                // change to the returned fields must be made in both places.
                var lstUsr2 = from u in db.Usuarios where u.EmpresaID == Int32.Parse(eID)
                              select new Usuario
                              {
                                  Cargo = u.Cargo,
                                  Empresa = u.EmpresaID != null ? u.Empresa.Nombre : String.Empty,
                                  EmpresaID = u.EmpresaID,
                                  ID = u.ID,
                                  Login         = u.Login,
                                  Persona       = new Persona()
                                  {
                                      Apellido          = u.Persona.Apellido,
                                      CorreoElectronico = u.Persona.CorreoElectronico,
                                      ID                = (u.PersonaID??0),
                                      Nombre            = u.Persona.Nombre

                                  },
                                  Productora       = u.ProductoraID != null ? u.Productora.Nombre : String.Empty,
                                  ProductoraID     = u.ProductoraID,
                                  Roles            = (from ur in db.UsuarioRols
                                                      where ur.UsuarioID == u.ID
                                                      select new Rol {
                                                          Descripcion   = ur.Rol.Descripcion,
                                                          ID            = ur.RolID,
                                                          Nombre        = ur.Rol.Nombre,
                                                          PermisoEdicion = ur.RolEditable
                                                      }).ToArray(),
                                  Status           = u.Status.Descripcion,
                                  StatusID         = u.StatusID


                              };
                return lstUsr2.ToArray();

            }
            catch (WebFaultException<Error>)
            {
                // Rethrows the 400 fault unchanged; without this clause the general catch below
                // would rewrap it as a 204 with code 0.
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a parse or database error, becomes a 204 fault with
                // code 0 and the exception message.
                Error thisError = new Error();
                thisError.Code = 0;
                thisError.Message = ex.Message;
                throw new WebFaultException<Error>(thisError, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

    }
}
