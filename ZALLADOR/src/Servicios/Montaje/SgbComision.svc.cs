/*
 * Exposes commission records through a JSON web service: list them all, insert one from a posted
 * JSON string, or fetch one by numeric ID. Each request gets a new service instance and opens its
 * own DatabaseDataContext, so no state is shared between calls. Rows are copied field by field
 * into Objetos.Comision before they are returned. Any database exception becomes a
 * WebFaultException carrying an Objetos.Error with code 0 and the exception's message.
 */
using ZALLADOR.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;

namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// PerCall creates a new SgbComision for every request, so fields added here would not survive
    /// from one call to the next.
    /// </summary>
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbComision
    {
        [WebGet(UriTemplate = "Obtener", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Comision[] Obtener()
        {
            using (var ctx = new DatabaseDataContext())
            {
                try
                {
                    // ToArray runs the query while the context is still open; a lazily evaluated
                    // sequence would be read only after the using block had disposed the context.
                    var comisiones = ctx.Comisions.Select(c => new Objetos.Comision()
                    { ID = c.ID, EsPorcentual = c.EsPorcentual, Valor = c.Valor }).ToArray();
                    return comisiones;
                }
                catch (Exception ex)
                {
                    var error = new Objetos.Error();
                    error.Code = 0;
                    error.Message = ex.Message;
                    throw new WebFaultException<Objetos.Error>(error, HttpStatusCode.NoContent);
                }
            }
        }

        [WebInvoke(UriTemplate = "Agregar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Comision Agregar(NameValueCollection nvc)
        {
            // A null collection or one with no keys is treated the same as a missing "comision"
            // entry and ends in the 2001 BadRequest fault below.
            var strComision = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["comision"];
            if (string.IsNullOrEmpty(strComision))
            {
                var error = new Objetos.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(comision).";
                throw new WebFaultException<Objetos.Error>(error, HttpStatusCode.BadRequest);
            }
            // The value must be a JSON object matching Objetos.Comision; any ID it carries is
            // ignored on insert and overwritten further down.
            var comision = JsonConvert.DeserializeObject<Objetos.Comision>(strComision);
            using (var ctx = new DatabaseDataContext())
            {
                try
                {
                    // Only EsPorcentual and Valor are copied, so the database alone decides the
                    // new row's ID.
                    var comisionDb = new Comision();
                    comisionDb.EsPorcentual = comision.EsPorcentual;
                    comisionDb.Valor = comision.Valor;
                    ctx.Comisions.InsertOnSubmit(comisionDb);
                    ctx.SubmitChanges();
                    // ID is read back only after SubmitChanges, so the caller receives the value
                    // the data context placed on comisionDb during the insert.
                    comision.ID = comisionDb.ID;
                    return comision;
                }
                catch (Exception ex)
                {
                    var error = new Objetos.Error();
                    error.Code = 0;
                    error.Message = ex.Message;
                    throw new WebFaultException<Objetos.Error>(error, HttpStatusCode.NoContent);
                }
            }
        }

        [WebGet(UriTemplate = "ObtenerComision?ID={ID}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Comision ObtenerComision(string ID)
        {
            if (string.IsNullOrEmpty(ID))
            {
                var error = new Objetos.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(ID).";
                throw new WebFaultException<Objetos.Error>(error, HttpStatusCode.BadRequest);
            }
            var comisionID = 0;
            try
            {
                Int32.TryParse(ID, out comisionID);
            }
            catch
            {
                var error = new Objetos.Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(ID) tiene un formato errado.";
                throw new WebFaultException<Objetos.Error>(error, HttpStatusCode.BadRequest);
            }
            using (var ctx = new DatabaseDataContext())
            {
                try
                {
                    // SingleOrDefault gives null when no row has this ID and throws if more than
                    // one does; that exception is reported through the catch below.
                    var comisionDb = ctx.Comisions
                        .Where(ctemp => ctemp.ID == comisionID).SingleOrDefault();
                    // When nothing matches, the method returns this default-valued Comision rather
                    // than a fault, so callers must check the returned fields to tell that no row
                    // was found.
                    var comision = new Objetos.Comision();
                    if (comisionDb != null)
                    {
                        comision.ID = comisionDb.ID;
                        comision.EsPorcentual = comisionDb.EsPorcentual;
                        comision.Valor = comisionDb.Valor;
                    }
                    return comision;
                }
                catch (Exception ex)
                {
                    var error = new Objetos.Error();
                    error.Code = 0;
                    error.Message = ex.Message;
                    throw new WebFaultException<Objetos.Error>(error, HttpStatusCode.NoContent);
                }
            }
        }
    }

}
