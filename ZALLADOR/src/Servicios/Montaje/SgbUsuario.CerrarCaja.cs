/*
 * Answers, through a JSON GET operation on the partial SgbUsuario service, whether a user holds
 * role 48. The uID query value is checked for presence and parsed to an integer. A single
 * UsuarioRol lookup then runs on an explicitly opened connection, with a transaction attached to
 * the data context, and returns true when a matching row exists. On error the transaction is
 * rolled back and the message is rethrown as a WebFaultException. The finally block detaches the
 * transaction, closes the connection if it is open and disposes the context.
 */
using System;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using ZALLADOR.Model;
using System.Net;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbUsuario
    {
        [WebGet(UriTemplate = "validarrolusuario?usuarioID={uID}", ResponseFormat = WebMessageFormat.Json)]
        public bool PuedeCerrarCaja(string uID)
        {
            int usuarioID = 0;
            // A null or empty uID ends the call with error 2001, before any database work.
            if (string.IsNullOrEmpty(uID))
            {
                throw new WebFaultException<Objetos.Error>(new Objetos.Error()
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(usuarioID)."
                }, HttpStatusCode.BadRequest);
            }
            else
            {
                try
                {
                    // A uID that does not parse leaves usuarioID at 0, and the lookup below runs
                    // with that value.
                    int.TryParse(uID, out usuarioID);
                }
                catch
                {
                    throw new WebFaultException<Objetos.Error>(new Objetos.Error()
                    {
                        Code = 2002,
                        Message = "el parametro\u00A0(usuarioID) tiene un formato errado."
                    }, HttpStatusCode.BadRequest);
                }
            }
            NLog.Logger _log = NLog.LogManager.GetCurrentClassLogger();
            DatabaseDataContext db = new DatabaseDataContext();
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();


            try
            {
                UsuarioRol rol = (from u in db.UsuarioRols 
                                 where u.UsuarioID == usuarioID && u.RolID == 48
                                 select u).FirstOrDefault();
                return rol == null ? false : true;

            }
            catch (Exception e)
            { db.Transaction.Rollback();
                throw new WebFaultException<Objetos.Error>(new Objetos.Error()
                {
                    Code = 0,
                    Message = e.Message
                }, HttpStatusCode.NoContent);
            }
            finally
            {
                // Clears the transaction reference before the connection is closed and the context
                // disposed.
                db.Transaction = null;
                if(db.Connection.State == ConnectionState.Open)
                {
                    db.Connection.Close();
                }
                db.Dispose();
            }
        }
    }
}
