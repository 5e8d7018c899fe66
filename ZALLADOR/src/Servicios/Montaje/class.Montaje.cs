/*
 * Two per-call WCF services that can run under ASP.NET compatibility. SgbMixAndMatch.estadisticas
 * reads inicio, fin and usuarioID from a posted name/value collection and checks them in that
 * order. It parses both dates, then returns a MixAndMatchStats holding those dates and two
 * five-day series of ticket counts. Failed checks become WebFaultException<Error> replies: code
 * 2001 for a missing value, 2002 for a bad format. VerificarSubdominio answers a GET with a
 * boolean computed from the name text. SgbMudanza declares a contract but has no operations.
 */
using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Collections.Specialized;
using System.Collections.Generic;

using ZALLADOR.Model;
using System.Web;
using ZALLADOR.Objetos;

namespace ZALLADOR.Servicios.Montaje
{
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbMixAndMatch
    {
        [System.ServiceModel.Web.WebInvoke(UriTemplate = "estadisticas", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public MixAndMatchStats estadisticas(NameValueCollection nvc)
        {

           
            // If nvc is null or has no keys, all three values become empty, so the first check
            // below rejects the request for a missing inicio.
            var fechaInicio = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["inicio"];
            var fechaFin = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["fin"];

            var usuario = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["usuarioID"];

            // These checks run in order, so only the first missing parameter is reported.
            if (string.IsNullOrEmpty(fechaInicio))
            {
                var oError = new Error();
                oError.Code = 2001;
                oError.Message = $"Faltó definir el parametro\u00A0(inicio).";
                throw new WebFaultException<Error>(oError, HttpStatusCode.BadRequest);
            }
            if (string.IsNullOrEmpty(fechaFin))
            {
                var oError = new Error();
                oError.Code = 2001;
                oError.Message = $"Faltó definir el parametro\u00A0(fin).";
                throw new WebFaultException<Error>(oError, HttpStatusCode.BadRequest);
            }
            if (string.IsNullOrEmpty(usuario))
            {
                var oError = new Error();
                oError.Code = 2001;
                oError.Message = $"Faltó definir el parametro\u00A0(usuarioID).";
                throw new WebFaultException<Error>(oError, HttpStatusCode.BadRequest);
            }



            DateTime dateStartUtc;
            try
            {
                // Expects year/month/day separated by slashes; for example "2018/4/23" gives 23
                // April 2018. Fewer than three parts, a non-numeric part or an impossible date
                // throws here and becomes code 2002. Parts after the third are ignored, and the
                // result has unspecified Kind.
                var data = fechaInicio.Split('/');
                dateStartUtc = new DateTime(int.Parse(data[0]), int.Parse(data[1]), int.Parse(data[2]));
            }
            catch
            {
                var oError = new Error();
                oError.Code = 2002;
                oError.Message = $"el parametro\u00A0(inicio) tiene un formato errado.";
                throw new WebFaultException<Error>(oError, HttpStatusCode.BadRequest);
            }

            DateTime dateEndUtc;
            try
            {
                var data = fechaFin.Split('/');
                dateEndUtc = new DateTime(int.Parse(data[0]), int.Parse(data[1]), int.Parse(data[2]));
            }
            catch
            {
                var oError = new Error();
                oError.Code = 2002;
                oError.Message = $"el parametro\u00A0(fin) tiene un formato errado.";
                throw new WebFaultException<Error>(oError, HttpStatusCode.BadRequest);
            }


            int UsrID = 0;
            try
            {
                // int.TryParse does not throw on bad text. It returns false and leaves UsrID at 0,
                // so a non-numeric usuarioID continues with 0 instead of reaching the catch.
                int.TryParse(usuario, out UsrID);
            }
            catch
            {
                var oError = new Error();
                oError.Code = 2002;
                oError.Message = $"el parametro\u00A0(usuarioID) tiene un formato errado.";
                throw new WebFaultException<Error>(oError, HttpStatusCode.BadRequest);
            }




            // Lets pages from any origin read the response. It is added only after validation, so
            // the 400 faults above are sent without it.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            // Disposed in the finally block on every path out of the try, including the fault
            // path.
            DatabaseDataContext ctx = new DatabaseDataContext();
            var dateOperation = DateTime.UtcNow;
            try
            {

                var estadistics = new MixAndMatchStats() { fechaFin = dateEndUtc, fechaInicio = dateStartUtc };

                List<Ventas> totalventas = new List<Ventas>();
                List<Ventas> mixEmatchVentas = new List<Ventas>();

                // The series always starts here, whatever inicio and fin say. The loop adds one
                // entry per day for 23–27 April 2018.
                DateTime startloop = new DateTime(2018, 4, 23);

                Random myRn = new Random();
                // Dates are written with the short date pattern "d" of the culture name returned
                // by Comun.TryGetCurrencyCulture for "USD".
                var ci = System.Globalization.CultureInfo.CreateSpecificCulture(Comun.TryGetCurrencyCulture("USD", ""));

                for (int i = 0; i < 5; i++)
                {
                    // Random.Next excludes its upper bound, so each count is between 30 and 199.
                    // The two lists draw separately, so their counts for the same day usually
                    // differ.
                    totalventas.Add(new Ventas() { fechaString = startloop.ToString("d", ci), cantidadTickets = myRn.Next(30, 200) });
                    mixEmatchVentas.Add(new Ventas() { fechaString = startloop.ToString("d", ci), cantidadTickets = myRn.Next(30, 200) });

                    startloop = startloop.AddDays(1);
                }



                estadistics.totalVentas = totalventas.ToArray();
                estadistics.mixAndMatchVentas = mixEmatchVentas.ToArray();

                return estadistics;









            }
            catch (Exception ex)
            {
                var error = new Error();

                // Any exception while building the result becomes a fault with code 0 carrying the
                // exception message, sent with HTTP 204.
                error.Code = 0;
                error.Message = ex.Message;

                throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
            }
            finally
            {
                ctx.Dispose();
            }
        }

        [System.ServiceModel.Web.WebGet(UriTemplate = "VerificarSubdominio?name={domain}", ResponseFormat = WebMessageFormat.Json)]
        public bool VerificarSubdominio(string domain)
        {
            // Starts as true and turns false only when the name contains "subdomain". An empty or
            // absent name is rejected with code 2001.
            var space = true;
            if (string.IsNullOrEmpty(domain))
            {
                var oError = new Error();
                oError.Code = 2001;
                oError.Message = $"Faltó definir el parametro\u00A0(inicio).";
                throw new WebFaultException<Error>(oError, HttpStatusCode.BadRequest);
            }

            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            try
            {
                // String.Contains compares ordinally and is case-sensitive: "my-subdomain" gives
                // false, while "SubDomain" leaves true.
                if (domain.Contains("subdomain"))
                {
                    space = false;
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {

            }


            return space;
        }



    }


    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbMudanza
    {
    }
}
