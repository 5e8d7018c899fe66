/*
 * Adds a free event from a POST form whose "evento" field holds JSON, saving it as one
 * EventosGratuito row inside an explicit transaction. The generated ID is read before commit and
 * reused to publish the decoded image to the CDN. The transaction commits only after that upload
 * returns. Any exception inside the try rolls back and yields null, and the finally block always
 * detaches the transaction and disposes the context.
 */
using System;
using System.Collections.Specialized;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Net.Http;
using System.Net;
using System.Net.Mail;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using System.Web;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using TM;
using Clifton.Payment;
using NLog;
using Newtonsoft.Json;
using System.Net.Mime;
using System.Data.SqlClient;
using System.Drawing.Imaging;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbEvento
    {
        [WebInvoke(UriTemplate = "AgregarGratuitos", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public int? AgregarGratuitos(NameValueCollection nvc)
        {
            // A null collection or one with no keys counts as a missing field and leads to the
            // 2001 BadRequest fault below. That throw is outside the try, so it reaches the caller
            // instead of returning null.
            var _evento = nvc == null || nvc.HasKeys() == false ? String.Empty : nvc["evento"];
            if (string.IsNullOrEmpty(_evento))
            {
                var error = new Objetos.Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(evento).";
                throw new WebFaultException<Objetos.Error>(error, HttpStatusCode.BadRequest);
            }
            // Malformed JSON also throws here, before any transaction exists.
            EventosGratuitos gratis = Newtonsoft.Json.JsonConvert.DeserializeObject<Objetos.EventosGratuitos>(_evento);

            DatabaseDataContext oDatabaseDataContext = new DatabaseDataContext();
            oDatabaseDataContext.Connection.Open(); // necesario para trabajar con transacciones
            oDatabaseDataContext.Transaction = oDatabaseDataContext.Connection.BeginTransaction();
            EventosGratuito dataInsert = new EventosGratuito();
            var dataNow = Comun.ObtenerFechayHora(null);
            try
            {
                byte[] imagen = null;
                if (!string.IsNullOrEmpty(gratis.Imagen))
                {
                    // A string that is not valid base64 throws FormatException, which the catch
                    // turns into a rollback and a null result.
                    imagen = Convert.FromBase64String(gratis.Imagen);
                }
                int eventoId = 0;

                dataInsert.Imagen = imagen;
                dataInsert.Nombre = gratis.Nombre;
                dataInsert.Descripcion = gratis.Descripcion;
                dataInsert.DescripcionIngles = gratis.DescripcionIngles;
                oDatabaseDataContext.EventosGratuitos.InsertOnSubmit(dataInsert);
                oDatabaseDataContext.SubmitChanges();
                // SubmitChanges fills ID from the database while the transaction is still
                // uncommitted.
                eventoId = dataInsert.ID;
                //Se preparan las imagenes para publicar en el CDN.
                if (imagen != null)
                {
                    var vLocation = HttpContext.Current.Server.MapPath("../");
                    // Parallel.Invoke waits for its single action, so the commit happens only
                    // after the upload finishes, and an upload exception rolls back the insert.
                    Parallel.Invoke(
                        () => CdnImages.UploadToCdn(vLocation, "EventoGratis", imagen, System.DateTime.Now.ToString("dd-MM-yyyy hh:mm:ss"), eventoId, 517, 262)
                    );
                }
                oDatabaseDataContext.Transaction.Commit();
                return eventoId;
            }
            catch (Exception)
            {
                oDatabaseDataContext.Transaction.Rollback();
                return null;
            }
            finally
            {
                oDatabaseDataContext.Transaction = null;
                oDatabaseDataContext.Connection.Close();
                oDatabaseDataContext.Dispose();
            }
        }
    }
}
