/*
 * Marks an invoice row in the Factura table as printed through a JSON POST endpoint, storing the
 * document number and the Taquilla sent in the body. The body is checked first, then the invoice's
 * existence, and only then is the raw SQL update run. The caller receives true only when exactly
 * one row changed. A new service instance serves each call, and each call opens its own data
 * context.
 */
using ZALLADOR.Http.Requests.Factura;
using ZALLADOR.Model;
using ZALLADOR.Utilities;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Web.Http;

namespace ZALLADOR.Servicios.Montaje
{
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbFactura
    {
        [WebInvoke(
            Method = "POST",
            UriTemplate = "SetPrinted?id={facturaId}",
            RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json)]
        public bool SetPrinted([FromBody] SetAsPrintedRequest request, int facturaId)
        {
            if (!request.IsValid())
            {
                // A body that fails its own IsValid check stops the call here with 400, before any
                // database work.
                throw new WebFaultException<string>("invalid_body", HttpStatusCode.BadRequest);
            }

            var db = new DatabaseDataContext();

            // Checking existence first lets a missing id return 404 instead of the plain false the
            // update path would give.
            var exists = db.Facturas.Where(f => f.ID == facturaId).Any();

            if (!exists)
            {
                throw new WebFaultException<string>("factura_not_found", HttpStatusCode.NotFound);
            }

            int rowsAffected;

            try
            {
                // ExecuteCommand turns the {0}..{3} placeholders into SQL parameters, so the
                // request values are not spliced into the statement text.
                rowsAffected = db.ExecuteCommand("update Factura set Impresa = {0}, NumeroDocumento = {1}, Taquilla = {2} where ID = {3}", new object[] { 1, request.NumeroDocumento, request.Taquilla, facturaId });
            }
            //TM-27727 Controlar las exceptions al justificar la factura
            catch (Exception ex)
            {
                // Any exception during the update becomes zero affected rows, so the call reports
                // false instead of faulting.
                rowsAffected = 0;
            }

            var success = rowsAffected == 1;

            return success; 
        }
    }
}
