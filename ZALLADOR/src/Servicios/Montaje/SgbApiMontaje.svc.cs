/*
 * Exposes a JSON web service over HTTP GET and POST for access control, with two data sources. The
 * first is the database, through a data context that each operation creates fresh. It is used to
 * list recent functions and to read or update the access flag of a code for a given function. The
 * second is a remote text file named by the ArchivoRutsSinAcceso app setting, which holds
 * semicolon-separated RUTs. It is downloaded on every call, either to mark each submitted RUT as
 * valid or not, or to return the cleaned list. Dates are stored as text in the pattern dd/MM/yyyy
 * HH:mm, and the operations both write and parse that pattern.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;

namespace ZALLADOR.Servicios.Montaje
{   
    /// <summary>
    /// With PerCall, WCF creates a new instance for every request, so the methods share no state;
    /// each one opens its own DatabaseDataContext.
    /// </summary>
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbApi
    {       
        [WebGet(UriTemplate = "funcion", ResponseFormat = WebMessageFormat.Json)]
        public funcionAcceso[] funcion()
        {
            DatabaseDataContext dc = new DatabaseDataContext();
            // ToList loads every function row, so the date filter below runs in memory rather than
            // in the query.
            var funcion = dc.ControlAcceso_Funcions.Select(fa => fa).ToList();

            var result =  (funcion.Where(f =>
            {
                // Cutoff is midnight at the start of yesterday: a row stamped at any time
                // yesterday or today is kept, and anything older is dropped.
                DateTime fechaValida = DateTime.Today.AddDays(-1);
                // ParseExact throws on a row whose fecha is not in this exact pattern, and this
                // method has no catch, so one malformed row fails the whole request.
                DateTime fechaIngreso = DateTime.ParseExact(f.fecha, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture);
                return fechaIngreso >= fechaValida;
            }).Select(x => new funcionAcceso
            {
                id = x.id,
                nombre = x.nombre,
                fecha = x.fecha
            }).ToList()
            ).ToArray();

            return result;
        }

        [WebGet(UriTemplate = "codigo/{cod}/{fnId}/{acceso}")]
        public void ActualizarCodigo(string cod, string fnId, string acceso)
        {
            // These parses sit outside the try, so a non-numeric fnId or acceso is not turned into
            // the 500 below.
            int fn = int.Parse(fnId);
            // Only the value 1 grants access; any other integer, such as 0 or 2, stores false.
            bool ac = int.Parse(acceso) == 1;
            try
            {
                DatabaseDataContext dc = new DatabaseDataContext();
                var codigoAcceso = dc.ControlAcceso_Codigos.Where(ca => ca.codigo == cod && ca.funcion_id == fn).FirstOrDefault();

                if (codigoAcceso != null)
                {
                    codigoAcceso.acceso = ac;
                    // Stamped in the same text pattern that funcion parses, so the two methods
                    // must keep the format in step.
                    codigoAcceso.fecha_ingreso = DateTime.Now.ToString("dd/MM/yyyy HH:mm");
                    dc.SubmitChanges();
                    // The caller learns the outcome only from the status code: 202 when updated,
                    // 404 when no code matches that function, and 500 on any database error.
                    WebOperationContext.Current.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.Accepted;
                }
                else
                {
                    WebOperationContext.Current.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.NotFound;
                }
            }
            catch (Exception)
            {
                WebOperationContext.Current.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.InternalServerError;
            }            
        }

        [WebGet(UriTemplate = "codigo/{cod}/{fnId}", ResponseFormat = WebMessageFormat.Json)]
        public codigoAcceso GetCodigo(string cod, string fnId)
        {            
            // Parsed before the try, so a bad fnId is not caught and does not become a null
            // result.
            int fn = int.Parse(fnId);
            try
            {
                DatabaseDataContext dc = new DatabaseDataContext();
                var codigo = dc.ControlAcceso_Codigos.Where(ca => ca.codigo == cod && ca.funcion_id == fn).Select(ca => new codigoAcceso 
                { 
                    acceso = ca.acceso,
                    codigo = ca.codigo,
                    fecha_ingreso = ca.fecha_ingreso,
                    funcion_id = ca.funcion_id
                }).FirstOrDefault();

                // A missing code and a database error both return null, so the caller cannot tell
                // them apart.
                if (codigo != null)
                {
                    return codigo;
                }
                return null;                
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Método para validar que los ruts válidos que se requieren generar el QR
        /// </summary>
        /// <param name="nvc"></param>
        /// <returns>objeto JSON con el listado de ruts y si son válidos o no para generar QR</returns>
        [WebInvoke(UriTemplate = "ValidarRuts",
         Method = "POST",
         RequestFormat = WebMessageFormat.Json,
         ResponseFormat = WebMessageFormat.Json)]
        public RutValido ValidarRuts(NameValueCollection nvc)
        {                        
            try
            {
                // nvc[0] takes the first value of the posted collection as the JSON text; an empty
                // collection throws, and that ends in the catch.
                var rutEntrada = nvc == null ? string.Empty : nvc[0];


                RutValido rutsValidos = JsonConvert.DeserializeObject<RutValido>(rutEntrada);

                // Runs after deserialization, and the fault thrown here is caught by this method's
                // own catch, so every failure path returns null.
                if(string.IsNullOrEmpty(rutEntrada))
                {
                    Error errorResult = new Error();
                    errorResult.Code = 2001;
                    errorResult.Message = "Faltó definir el parametro\u00A0().";
                    throw new WebFaultException<Error>(errorResult, HttpStatusCode.BadRequest);
                }
                
                WebRequest wrGETURL;
                wrGETURL = WebRequest.Create(System.Configuration.ConfigurationManager.AppSettings["ArchivoRutsSinAcceso"]);
                using (WebResponse wrResponse = wrGETURL.GetResponse())
                {
                    using (Stream objStream = wrResponse.GetResponseStream())
                    {
                        using (StreamReader objReader = new StreamReader(objStream))
                        {
                            //El archivo debe contener los ruts separado por punto y coma ";"
                            var archivoDeRutsSinAcceso = objReader.ReadToEnd().Split(';');
                                                        
                            // Each Rut is compared with every file entry after CR/LF are removed,
                            // whitespace is trimmed and case is upper-cased on both sides. For
                            // example, the file text "111-1;\r\n222-K" with input "222-k" gives a
                            // match, so Valido is false.
                            foreach (var _ruts in rutsValidos.Ruts)
                            {
                                // Valido is true only when no file entry matches, so an empty file
                                // marks every RUT as valid.
                                _ruts.Valido = archivoDeRutsSinAcceso.Where(e => e.Trim().Replace("\r", "").Replace("\n", "").ToUpper().Trim() == _ruts.Rut.Trim().ToUpper()).Count() <= 0 ? true : false;                                                                
                            }                            
                        }
                    }
                }

                return rutsValidos;

            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Método para obtener el listado de ruts que no pueden generar QR
        /// </summary>
        /// <returns>objeto JSON con el listado de ruts sin acceso</returns>
        [WebGet(UriTemplate = "ObtenerListadoRuts", ResponseFormat = WebMessageFormat.Json)]
        public Rut[] ObtenerListadoRuts()
        {
            try
            {                
                var rutNoValidoNoLista = new List<Rut>();                
                Rut rutValidoListado = new Rut();
                WebRequest wrGETURL;
                // Same file and same semicolon split as ValidarRuts, but entries here keep their
                // original case.
                wrGETURL = WebRequest.Create(System.Configuration.ConfigurationManager.AppSettings["ArchivoRutsSinAcceso"]);
                using (WebResponse wrResponse = wrGETURL.GetResponse())
                {
                    using (Stream objStream = wrResponse.GetResponseStream())
                    {
                        using (StreamReader objReader = new StreamReader(objStream))
                        {
                            //El archivo debe contener los ruts separado por punto y coma ";"
                            var archivoDeRutsSinAcceso = objReader.ReadToEnd().Split(';');
                            
                            foreach (var rutLista in archivoDeRutsSinAcceso)
                            {
                                // Removing CR/LF lets line breaks between semicolons be ignored,
                                // so "a;\r\n;b" yields the entries "a" and "b", and the empty
                                // middle entry is skipped below.
                                var rutModificado = rutLista.Trim().Replace("\r", "").Replace("\n", "").Trim();
                                
                                if (!string.IsNullOrEmpty(rutModificado))
                                {
                                    rutValidoListado = new Rut() { Mensaje = string.Empty, RutNumero = rutModificado };
                                    rutNoValidoNoLista.Add(rutValidoListado);
                                }
                            }
                        }
                    }
                }

                return rutNoValidoNoLista.ToArray();
            }
            catch (Exception)
            {
                // A failed download or read returns null, not an empty array.
                return null;
            }
        }

    }

    /// <summary>
    /// JSON shape returned by funcion; fecha is passed through as the stored text.
    /// </summary>
    public class funcionAcceso
    {
        public int id { get; set; }
        public string nombre { get; set; }
        public string fecha { get; set; }
    }

    /// <summary>
    /// JSON shape returned by GetCodigo, copied field by field from the matching database row.
    /// </summary>
    public class codigoAcceso
    {
        public string codigo { get; set; }
        public bool acceso { get; set; }
        public string fecha_ingreso { get; set; }
        public int funcion_id { get; set; }
    }
}
