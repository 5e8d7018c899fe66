/*
 * Exposes a JSON GET operation at the "Obtener" template, with a new service instance per call,
 * that reads every row of the Status table through a fresh data context. Each row is copied into
 * an Objetos.Status transfer object carrying only ID and Descripcion. Any exception during the
 * read is rethrown as a WebFaultException carrying its message, and the context is disposed in the
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using ZALLADOR.Model;
using System.Net;

namespace ZALLADOR.Servicios.Montaje
{
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbStatus
    {
        [WebGet(UriTemplate = "Obtener", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Status[] Obtener()
        {
            DatabaseDataContext db = new DatabaseDataContext();

            try
            {
                List<Objetos.Status> lstTmp = new List<Objetos.Status>();

                // ToArray runs the query at once, so all rows are read while the context is still
                // open, before finally disposes it.
                Model.Status[] c = (from x in db.Status select x).ToArray();

                foreach (Model.Status x in c)
                {
                    Objetos.Status temp = new Objetos.Status()
                    {
                        ID = x.ID,
                        Descripcion = x.Descripcion,

                    };
                    lstTmp.Add(temp);
                }

                return lstTmp.ToArray();
            }
            catch (Exception ex)
            {
                throw new WebFaultException<ZALLADOR.Objetos.Error>(new ZALLADOR.Objetos.Error()
                {
                    Code = 0,
                    Message = ex.Message
                }, HttpStatusCode.NoContent);
            }
            finally
            {
                if (db != null) { db.Dispose(); }
            }

        }

    }
}
