/*
 * Exposes three JSON web endpoints over tour dashboards, each backed by a fresh LINQ to SQL data
 * context. Login reads a username and password from a form collection, validates them through a
 * stored procedure and assembles a user object with company, producer, tours, person and
 * non-report roles. GenerarArchivoTour takes every tour whose end date is still ahead, builds each
 * dashboard through CalcularTour, writes it as tour-{id}.json to the "jsontour" container and
 * stores any user-tour link not yet recorded. Instances are created per call, so nothing is shared
 * between requests except the database.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using NLog;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Net;
using System.Collections.Specialized;
using Operadores = System.Linq.Expressions.ExpressionType;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;
namespace ZALLADOR.Servicios.Montaje
{
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class LorvitiaTour
    {
        /// <summary>
        /// Returns null on any failure, including bad credentials, so callers cannot tell a
        /// rejected login from a database error.
        /// </summary>
        [WebInvoke(UriTemplate = "Login", Method = "POST",
             ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.Usuario Login(NameValueCollection nvc)
        {
            // These headers are set before the try, so every response carries them, including the
            // null returned on failure.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers",
                "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");
            NLog.Logger log = LogManager.GetCurrentClassLogger();
            try
            {
                var gestor = new DatabaseDataContext();
                // With a null or keyless collection both credentials become empty strings and are
                // still passed to ValidarUsuario; a missing key yields whatever the collection
                // returns for it.
                var logins = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["username"];
                var contras = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["password"];
                // First throws when the procedure returns no row, which sends a failed login into
                // the catch and produces null.
                var uRow = gestor.ValidarUsuario(logins, contras).First();

                // Company and producer names fall back to empty strings when no match is found,
                // but Persona uses First, so a user without a person row also ends in the catch.
                var usuario = new ZALLADOR.Objetos.Usuario()
                {
                    Cargo = uRow.Cargo,
                    Empresa = ((from e in gestor.Empresas where e.ID == uRow.EmpresaID select e.Nombre).FirstOrDefault()) ?? string.Empty,
                    EmpresaID = uRow.EmpresaID,
                    ID = uRow.ID,
                    Login = uRow.Login,
                    Tours = (from t in gestor.UsuarioTour_Tours
                             join td in gestor.TourDashboards on t.TourID equals td.ID
                             where t.UsuarioID == uRow.ID
                             select new ZALLADOR.Objetos.TourDashboard()
                             {
                                 Fechafin = td.FechaFin,
                                 ID = t.TourID,
                                 NombreTour = td.Nombre
                             }).ToArray(),
                    ProductoraID = uRow.ProductoraID,
                    Productora = ((from e in gestor.Productoras where e.ID == uRow.ProductoraID select e.Nombre).FirstOrDefault()) ?? string.Empty,
                    StatusID = uRow.StatusID,
                    Persona = (from p in gestor.Personas
                               where p.ID == uRow.PersonaID
                               select new ZALLADOR.Objetos.Persona()
                               {
                                   Apellido = p.Apellido,
                                   Nombre = p.Nombre,
                                   ID = p.ID,
                                   CorreoElectronico = p.CorreoElectronico
                               }).First(),
                    Roles = (from ur in gestor.UsuarioRols
                             where ur.UsuarioID == uRow.ID && ur.Rol.Reportes == false
                             select new ZALLADOR.Objetos.Rol()
                             {
                                 // Only roles not flagged for reports are returned; PermisoEdicion
                                 // comes from the user-role link, not from the role itself.
                                 Descripcion = ur.Rol.Descripcion,
                                 ID = ur.Rol.ID,
                                 Nombre = ur.Rol.Nombre,
                                 PermisoEdicion = ur.RolEditable,
                                 SGBLight = ur.Rol.SGBLight
                             }).ToArray()
                };
                return usuario;
            }
            catch (Exception ex)
            {
                // Only the message is logged, not the stack trace.
                log.Error("ocurrio un erro: " + ex.Message);
                return null;
            }
        }



        [WebGet(UriTemplate = "GenerarArchivoTour", ResponseFormat = WebMessageFormat.Json)]
        public bool GenerarArchivoTour()
        {

            DatabaseDataContext gestor = new DatabaseDataContext();

            // The query is deferred and runs at ToList below; a tour ending exactly now is
            // excluded.
            var todosTour = gestor.TourDashboards.Where(t => t.FechaFin > DateTime.Now);

            var tours = todosTour.Select(t => new { id = t.ID, nombre = t.Nombre }).ToList();

            var logm = LogManager.GetCurrentClassLogger();
            bool usarAzzureStorage = Convert.ToBoolean(ConfigurationManager.AppSettings["UseAzureStorage"]);
            DateTime ahora = Comun.ObtenerFechayHora();
            List<int> usuarias = new List<int>();

            try
            {
                foreach (var temp in tours)
                {
                    // CalcularTour throws a WebFaultException on error, which this catch turns
                    // into false and which stops the remaining tours; files and links already
                    // written for earlier tours stay in place.
                    var tdd = CalcularTour(temp.id.ToString(), temp.nombre);
                    String nombreArchivo = "tour-" + temp.id.ToString() + ".json";
                    Comun.GenerarArchivoGenerico(contenedor: "jsontour", filename: nombreArchivo, fileContent: Newtonsoft.Json.JsonConvert.SerializeObject(tdd));
                    // A null user id is stored as 0.
                    foreach(Int32? uid in tdd.UsuarioID){
                        var utour =new UsuarioTour_Tour(){
                            UsuarioID = uid??0,
                            TourID = temp.id
                        };

                        // Each link is checked against the database before insertion, so rerunning
                        // the method does not duplicate rows already saved.
                        var existe = gestor.UsuarioTour_Tours.Where(utt=>utt.UsuarioID == utour.UsuarioID&& utt.TourID == utour.TourID).FirstOrDefault();
                        if( existe == null)
                        {
                            gestor.UsuarioTour_Tours.InsertOnSubmit(utour);
                        }
                    }
                    // Changes are saved once per tour, so each tour's links are committed before
                    // the next tour starts.
                    gestor.SubmitChanges();
                }

                // True only when every active tour was processed without an exception.
                return true;
            }
            catch (Exception ex)
            {

                logm.Error("ocurrio un erro: " + ex.Message);
                return false;
            }
        }

        [WebGet(UriTemplate = "CalcularTour?id={id}&nombre={nombre}",
                                ResponseFormat = WebMessageFormat.Json)]
        
        public ZALLADOR.Objetos.TourDashboard CalcularTour(string id, string nombre)
        {
            DatabaseDataContext gestor = new DatabaseDataContext();
            try
            {
                // A non-numeric id makes int.Parse throw, which is reported through the fault
                // below.
                Int32?[] todosUsuarios = gestor.UsariosPorTour(int.Parse(id)).Select(uid => uid.UsuarioID).ToArray();

                var DashBoard = new ZALLADOR.Objetos.TourDashboard()
                {
                    FechaConsulta = DateTime.UtcNow,
                    UsuarioID = todosUsuarios,
                    NombreTour = nombre,
                    Paises = (from tempp in gestor.DashboardTour(int.Parse(id))
                              select new PaisTour()
                              {
                                  // Item count and item revenue are always zero here; ticket count
                                  // and ticket revenue become 0 when the procedure returns null.
                                  CantidadItem = 0,
                                  NombrePais = tempp.PaisNombre,
                                  CantidadTicket = tempp.CantidadTicket ?? 0,
                                  RacudadoItems = new Decimal(0),
                                  ISO = tempp.ISO,
                                  RecaudadoTicket = tempp.recaudado_Ticket ?? new Decimal(0),
                                  NombrePaisEspanol = tempp.PaisNombreEspanol
                              }).ToArray()
                };

                return DashBoard;
            }
            catch (Exception ex)
            {

                var error = new global::ZALLADOR.Objetos.Error()
                {
                    Code = 0,
                    Message = ex.Message
                };
                // Every failure, whatever its cause, reaches the client as 401 Unauthorized with
                // Code 0 and the exception message.
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error, HttpStatusCode.Unauthorized);
            }
            finally
            {

                // Disposing here is only possible because ToArray has already materialised both
                // queries inside the try, so the returned dashboard no longer needs the context.
                gestor.Dispose();

            }

        }

    }
}
