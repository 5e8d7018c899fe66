/*
 * Looks up one user by login and returns a JSON description of the user's report permissions
 * through a WCF web GET endpoint. A single query against the database context projects the user's
 * ID and admin flag, the intranet reports assigned directly to the user, and every group the user
 * belongs to with that group's own reports. Any failure during the query is turned into a web
 * fault carrying the exception message, and the context is disposed on every path.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Web;
using System.ServiceModel.Web;

using Newtonsoft.Json;
using System.Net.Http;
using TM.Resources;
using System.Security.Cryptography;
using System.Data.Odbc;
using System.Net.Http.Headers;
using System.Security.Policy;
using System.Data.Common;
using NLog;
using System.Data.Sql;
using System.Data.SqlClient;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbUsuario
    {
        #region Métodos

        #region Métodos Fundamentales
        /// <summary>
        /// The usuarioLogin query parameter binds to login, and the returned object is serialized
        /// as JSON.
        /// </summary>
        [WebGet(UriTemplate = "GruposYReportes?usuarioLogin={login}", //NO CAMBIAR
            ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.Usuario GruposYReportes(string login)
        {
            // Declarando la conexión a la DB
            ZALLADOR.Model.DatabaseDataContext db = new ZALLADOR.Model.DatabaseDataContext();
            // The query overwrites this, and when no user has this login FirstOrDefault sets it to
            // null, so the caller gets null rather than an empty user.
            ZALLADOR.Objetos.Usuario salida = new ZALLADOR.Objetos.Usuario();
            try
            {
                // The nested ToArray subqueries are part of the projection and are evaluated when
                // FirstOrDefault runs, so all data is loaded before the context is disposed.
                salida = db.Usuarios.Where(u => u.Login == login)
               .Select(u => new ZALLADOR.Objetos.Usuario
               {
                   ID = u.ID,
                   AdmnistradorReportesIntranet = u.AdministradorReportesIntranet,
                   ReporteIntranet = (
                    from ur in db.UsuarioReporteIntranets
                    join ri in db.ReporteIntranets
                    on ur.ReporteID equals ri.ID
                    where ur.UsuarioID == u.ID
                    select new ZALLADOR.Objetos.ReportesIntranet
                    {
                        // These are reports linked to the user directly through the user-report
                        // table.
                        ID = ri.ID,
                        Nombre = ri.Nombre
                    }).ToArray(),
                   gruposReportes = (
                    from ug in db.UsuarioGrupos
                    join g in db.Grupos
                    on ug.GrupoID equals g.ID
                    where ug.UsuarioID == u.ID
                    select new ZALLADOR.Objetos.Grupos
                    {
                        // A report granted both directly and through groups appears in each list;
                        // nothing removes duplicates.
                        ID = g.ID,
                        Nombre = g.nombre,
                        PermisosReportes = (from gr in db.Grupos_ReportesIntranets
                                            join ri in db.ReporteIntranets
                                            on gr.ReportesIntranetID equals ri.ID
                                            where gr.GruposID == g.ID
                                            select new ZALLADOR.Objetos.ReportesIntranet
                                            {
                                                ID = ri.ID,
                                                Nombre = ri.Nombre
                                            }).ToArray()
                    }).ToArray()

               }).FirstOrDefault();
            }
            catch (Exception eee)
            {
                // Every exception maps to code 0 with only its message kept.
                ZALLADOR.Objetos.Error err = new ZALLADOR.Objetos.Error();
                err.Code = 0;
                err.Message = eee.Message;

                throw new WebFaultException<ZALLADOR.Objetos.Error>(err, HttpStatusCode.NoContent);
            }
            finally
            {
                // This runs after success or failure, and the result is already materialized by
                // then.
                db.Dispose();
            }
            return salida;

        }
        #endregion

        #endregion
    }
}
