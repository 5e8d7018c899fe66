/*
 * Wraps a digital invoicing REST API whose base address comes from the "Url" app setting. Every
 * public operation except Login first calls Login to obtain a bearer token from the configured
 * user name and password, then sends one request and deserializes the JSON reply into a response
 * type held by a result wrapper. No token is kept between calls, so each operation makes two HTTP
 * requests. A reply other than 200 yields null, while an exception is rethrown wrapped with the
 * method name and the text of paso, which names the last step reached.
 */
namespace ZALLADOR.Utilities
{
    using ZALLADOR.Http.Responses.FacturacionDigital;
    using ZALLADOR.Model;
    using ZALLADOR.Servicios.Montaje;
    using Newtonsoft.Json;
    using RestSharp;
    using System;
    using System.Configuration;

    public class FacturacionDigitalRestUtils
    {
        
        /// <summary>
        /// Read once per instance; every endpoint path is appended directly and begins with a
        /// slash, so a trailing slash in the setting produces a doubled one.
        /// </summary>
        private string apiUrl = ConfigurationManager.AppSettings["Url"];

        /// <summary>
        /// Posts the credentials as a JSON body and puts the deserialized token object into output
        /// as FacturacionDigitalTokenOutput, which the other methods cast back to read accessToken.
        /// </summary>
        public FacturacionUnidigital Login()
        {
            // paso is overwritten before each risky step so the wrapped exception message reports
            // where the failure happened.
            string paso = $"Iniciar obtener token de autenticación.";
            string url = apiUrl + "/user/login";
            try
            {
                var client = new RestClient(url);
                var request = new RestRequest();

                var jsonBody = new
                {
                    username = ConfigurationManager.AppSettings["UserName"],
                    password = ConfigurationManager.AppSettings["Password"]
                };
                request.AddParameter("application/json", JsonConvert.SerializeObject(jsonBody), ParameterType.RequestBody);
                paso = $"solicitando la petición.";
                var response = client.Post(request);
                // Only exactly 200 is accepted; any other status, including other 2xx codes, makes
                // Login return null, which callers treat as a failed login.
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    FacturacionDigitalTokenOutput res = JsonConvert.DeserializeObject<FacturacionDigitalTokenOutput>(response.Content);

                    // On this path exitoso is always true, since a 200 status counts as
                    // successful.
                    FacturacionUnidigital objret = new FacturacionUnidigital
                    {
                        exitoso = response.IsSuccessStatusCode ? true : false,
                        output = res
                    };
                    return objret;
                }
                return null;
            }
            catch (Exception ex)
            {
                // The original exception is kept as InnerException, so the HTTP or JSON error
                // detail is still reachable.
                throw new Exception($"Login | ocurrio un error inesperado log: " + paso, ex);
            }
        }

        /// <summary>
        /// Fills the amount-in-words fields and the emission date on the caller's request object,
        /// sends it to create and approve the document, and returns it as input beside the
        /// deserialized output.
        /// </summary>
        public FacturacionDigitalInvoice CrearFacturaUnidigital(FacturacionDigitalModelsRequest facturacionDigital)
        {
            string paso = $"Inicia creaccion de factura digital";
            string url = string.Empty;
            string token = string.Empty;
            try
            {
                // Conversion runs before login, so a failure in enletras is reported with this
                // step rather than a token or network step.
                paso = $"conversion de monto a letras";
                ConversionEnLetras traducir = new ConversionEnLetras();
                string aMontoLetras = traducir.enletras(facturacionDigital.TaxBase.ToString());
                string aMontoLetrasVES = traducir.enletras(facturacionDigital.TaxBaseVES.ToString());
                // The emission timestamp is taken in UTC at call time, not from the caller's data.
                DateTime fecha = DateTime.UtcNow; 
                paso = $"Obtener token";
                FacturacionUnidigital responseToken = Login();
                if (responseToken != null && responseToken.exitoso)
                {
                    // The cast depends on Login storing a FacturacionDigitalTokenOutput in output.
                    token = ((FacturacionDigitalTokenOutput)responseToken.output).accessToken;
                }
                else
                {
                    // This exception is caught by the catch below and wrapped again, so the caller
                    // sees it as the InnerException of a second message.
                    throw new Exception($"CrearFacturaUnidigital | ocurrio un error inesperado al obtener accessToken ver log: " + paso);
                }

                paso = $"armando el payload";
                facturacionDigital.AmountLetters = aMontoLetras;
                facturacionDigital.AmountLettersVES = aMontoLetrasVES;
                facturacionDigital.EmissionDateAndTime = fecha;
                FacturacionDigitalModelsRequest input = facturacionDigital;
                url = apiUrl + "/documents/createandapprove";
                var client = new RestClient(url);
                var request = new RestRequest();
                request.AddHeader("Authorization", "Bearer " + token);
                string jsonInput = JsonConvert.SerializeObject(input);
                // The whole request model, including the three fields just set, is serialized as
                // the JSON body.
                request.AddParameter("application/json", jsonInput, ParameterType.RequestBody);
                paso = $"solicitando la petición.";
                var response = client.Post(request);
                // The status must be exactly 200, so the second condition adds nothing beyond the
                // first.
                if (response.StatusCode == System.Net.HttpStatusCode.OK && response.IsSuccessStatusCode)
                {
                    FacturacionDigitalOutput res = JsonConvert.DeserializeObject<FacturacionDigitalOutput>(response.Content);
                   
                    FacturacionDigitalInvoice objret = new FacturacionDigitalInvoice
                    {
                        exitoso = response.IsSuccessStatusCode ? true : false,
                        input = input,
                        output = res
                    };
                    return objret;
                }
                return null;
            }
            catch (Exception ex)
            {
                throw new Exception($"CrearFacturaUnidigital | ocurrio un error inesperado log: " + paso, ex);
            }
        }

        /// <summary>
        /// Fetches one document's details by strongID; output holds an
        /// InfoDocumentxStrongIDResponse, so callers must cast according to the method they called.
        /// </summary>
        public FacturacionUnidigital ObtenerInfoDocumento(string strongID)
        {
            string paso = $"Iniciar obtener información de la factura digital por strongID";
            string token = string.Empty;
            try
            {
                paso = $"Obtener token";
                FacturacionUnidigital responseToken = Login();
                if (responseToken != null && responseToken.exitoso)
                {
                    token = ((FacturacionDigitalTokenOutput)responseToken.output).accessToken;
                }
                else
                {
                    throw new Exception($"ObtenerInfoDocumento | ocurrio un error inesperado al obtener accessToken ver log: " + paso);
                }
                // strongID is appended to the path unescaped; an empty value gives a path ending
                // in "/info/".
                string url = apiUrl + "/documents/info/" + strongID;
                var client = new RestClient(url);
                var request = new RestRequest();
                request.AddHeader("Authorization", "Bearer " + token);
                paso = $"solicitando la petición.";
                var response = client.Get(request);
                if (response.StatusCode == System.Net.HttpStatusCode.OK && response.IsSuccessStatusCode)
                {
                    InfoDocumentxStrongIDResponse res = JsonConvert.DeserializeObject<InfoDocumentxStrongIDResponse>(response.Content);
                  
                    FacturacionUnidigital objret = new FacturacionUnidigital
                    {
                        exitoso = response.IsSuccessStatusCode ? true : false,
                        output = res
                    };
                    return objret;
                }
                return null;
            }
            catch (Exception ex)
            {
                throw new Exception($"ObtenerInfoDocumento | ocurrio un error inesperado log: " + paso, ex);
            }
        }

        /// <summary>
        /// Lists documents for one page between two dates; output holds a ListarDocumentosResponse.
        /// </summary>
        public FacturacionUnidigital ListarDocumentos(string page, string fecInicio, string fecFin)
        {
            string paso = $"Iniciar obtener información de la factura digital por strongID";
            string token = string.Empty;
            try
            {
                paso = $"Obtener token";
                FacturacionUnidigital responseToken = Login();
                if (responseToken != null && responseToken.exitoso)
                {
                    token = ((FacturacionDigitalTokenOutput)responseToken.output).accessToken;
                }
                else
                {
                    throw new Exception($"ListarDocumentos | ocurrio un error inesperado al obtener accessToken ver log: " + paso);
                }
                // The three arguments are concatenated into the query string without encoding, so
                // callers must pass values already safe for a URL, in whatever date format the
                // service expects.
                string url = apiUrl + "/documents/list?page="+page+"&thefrom="+ fecInicio + "&theTo="+ fecFin;
                var client = new RestClient(url);
                var request = new RestRequest();
                request.AddHeader("Authorization", "Bearer " + token);
                paso = $"solicitando la petición.";
                // This listing is sent as a POST with no body; all criteria travel in the query
                // string.
                var response = client.Post(request);
                if (response.StatusCode == System.Net.HttpStatusCode.OK && response.IsSuccessStatusCode)
                {
                    ListarDocumentosResponse res = JsonConvert.DeserializeObject<ListarDocumentosResponse>(response.Content);

                    FacturacionUnidigital objret = new FacturacionUnidigital
                    {
                        exitoso = response.IsSuccessStatusCode ? true : false,
                        output = res
                    };
                    return objret;
                }
                return null;
            }
            catch (Exception ex)
            {
                throw new Exception($"ListarDocumentos | ocurrio un error inesperado log: " + paso, ex);
            }
        }

    }
}
