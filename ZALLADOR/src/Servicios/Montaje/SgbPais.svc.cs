/*
 * Serves JSON GET endpoints that read country, city-venue and region data through a LINQ data
 * context. Each method creates its own DatabaseDataContext, projects rows into transport objects
 * and turns any query failure into a WebFaultException whose Error has code 0 and the exception
 * message, sent with HTTP 204. ObtenerPorID is the one method with input, and it checks that input
 * before querying. Country lists are materialized and then deduplicated in memory with comparer
 * classes.
 */
using ZALLADOR.Model;
using System.Linq;
using System.Web.UI;
using System;
using System.Net;
using ZALLADOR.Objetos;
using System.ServiceModel.Activation;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Reflection.Emit;

namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// PerCall gives each request a fresh instance, so no state carries between calls.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceContract]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]

    public class SgbPais 
    {
        /// <summary>
        /// The ID query-string value binds to id, and the result is every city-venue row whose
        /// PaisID matches, cut down to ID and ciudad; an unknown country yields an empty array, not
        /// a fault.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerCiudadesPorID?ID={id}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.CiudadRecinto[] ObtenerPorID(string id)
        {
            // Null and empty are rejected with code 2001 and HTTP 400 before any parsing or query.
            if (string.IsNullOrEmpty(id))
            {
                var errorMessage = new Error();
                errorMessage.Code = 2001;
                errorMessage.Message = "Faltó definir el parametro\u00A0(ID).";
                throw new WebFaultException<Error>(errorMessage, HttpStatusCode.BadRequest);
            }
            var DC = new DatabaseDataContext();
            int PaisID;
            try
            {
                // int.Parse throws on text such as "12a" or on values beyond int range such as
                // "99999999999"; the catch reports either as code 2002.
                PaisID = int.Parse(id);
            }
            catch
            {
                var errorMessage = new Error();
                errorMessage.Code = 2002;
                errorMessage.Message = "el parametro\u00A0(ID) tiene un formato errado.";
                throw new WebFaultException<Error>(errorMessage, HttpStatusCode.BadRequest);
            }
            try
            {
                // Where is applied to the table before ToArray, so the country filter runs in the
                // database.
                return DC.CiudadRecintos.Where(cr => cr.PaisID==PaisID).Select(cr => new Objetos.CiudadRecinto { ID = cr.ID, ciudad = cr.Ciudad }).ToArray();;
            }
            catch (Exception e)
            {
                Error errorMessage = new Error();
                errorMessage.Code = 0;
                errorMessage.Message = e.Message;
                // Database errors surface as HTTP 204 with code 0, which sets them apart from the
                // 2001 and 2002 input errors.
                throw new WebFaultException<Error>(errorMessage, HttpStatusCode.NoContent);
            }
        }
        [WebGet(UriTemplate = "Obtener", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Pais[] Obtener()
        {
            var DC = new DatabaseDataContext();
            try
            {
                // The joins keep only countries reached through at least one venue and its state,
                // and each venue adds one row, so three venues in one country give three rows.
                // ToList pulls them into memory, and Distinct then applies ComparadorPais's own
                // equality.
                return (from    cr in DC.CiudadRecintos 
                        join    e in DC.Estados on cr.EstadoID equals e.ID
                        join    p in DC.Pais on e.PaisID equals p.ID
                        select new Objetos.Pais()
                        {
                            Nombre = p.Nombre,
                            ID = p.ID,
                            ISO = p.ISO,
                            NombreEspanol = p.NombreEspañol,
                            MostrarDecimales = p.MostrarDecimales
                                
                        }).ToList().Distinct(new ComparadorPais()).ToArray();               
            }
            catch (Exception e)
            {
                Error errorMessage = new Error();
                errorMessage.Code = 0;
                errorMessage.Message = e.Message;
                throw new WebFaultException<Error>(errorMessage, HttpStatusCode.NoContent);
            }
        }

        [WebGet(UriTemplate = "ObtenerTodos", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Pais[] ObtenerTodos()
        {
            var DC = new DatabaseDataContext();
            try
            {
                // Reads every country, with or without venues, and still passes the rows through
                // ComparadorPais.
                return DC.Pais.Select(p => new Objetos.Pais() { Nombre = p.Nombre, ID = p.ID, ISO = p.ISO, NombreEspanol = p.NombreEspañol, MostrarDecimales = p.MostrarDecimales }).ToList().Distinct(new ComparadorPais()).ToArray();
            }
            catch (Exception e)
            {
                Error errorMessage = new Error();
                errorMessage.Code = 0;
                errorMessage.Message = e.Message;
                throw new WebFaultException<Error>(errorMessage, HttpStatusCode.NoContent);
            }
        }

        [WebGet(UriTemplate = "ObtenerSGB", ResponseFormat = WebMessageFormat.Json)]
        public BaseSGB[] ObtenerSGB()
        {
            var DC = new DatabaseDataContext();
            try
            {
                // Uses the same venue-state-country joins as Obtener but keeps only Nombre and ID,
                // deduplicated in memory by ComparadorCiudadRecintoSGB.
                return (from    cr in DC.CiudadRecintos join e in DC.Estados
                        on cr.EstadoID equals e.ID
                        join p in DC.Pais on e.PaisID equals p.ID                        
                        select new BaseSGB()
                        {
                            Nombre = p.Nombre,
                            ID = p.ID
                        }).ToList().Distinct(new ComparadorCiudadRecintoSGB()).ToArray();
            }
            catch (Exception e)
            {
                Error errorMessage = new Error();
                errorMessage.Code = 0;
                errorMessage.Message = e.Message;
                throw new WebFaultException<Error>(errorMessage, HttpStatusCode.NoContent);
            }
        }

        [WebGet(UriTemplate = "ObtenerRegiones", ResponseFormat = WebMessageFormat.Json)]
        public BaseSGB[] ObtenerRegiones()
        {
            var DC = new DatabaseDataContext();
            try
            {
                // Returns every region as Nombre and ID, with no filter and no deduplication.
                return (from rg in DC.Regions
                        select new BaseSGB()
                        {
                            Nombre = rg.Nombre,
                            ID = rg.ID
                        }).ToArray();
            }
            catch (Exception e)
            {
                Error errorMessage = new Error();
                errorMessage.Code = 0;
                errorMessage.Message = e.Message;
                throw new WebFaultException<Error>(errorMessage, HttpStatusCode.NoContent);
            }
        }
    }
}
