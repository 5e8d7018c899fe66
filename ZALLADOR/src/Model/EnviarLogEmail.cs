/*
 * Records one sent-email audit row per call in the EmailsLogs table, storing the method, sender
 * account, recipient, subject, UTC time and user. The work runs inside an explicit transaction on
 * a data context that the method opens and, once the transaction has begun, closes and disposes in
 * finally.
 */
using System;
using System.Web;

namespace ZALLADOR.Model
{
    public class EnviarLogEmail
    {
        public void SendEmailLogs(string method, string account, string emailTo, string subject, string UserAmazon)
        {
            DatabaseDataContext objdc = new DatabaseDataContext();
            // Comenzamos la transacción
            objdc.Connection.Open();
            // Assigning the transaction to the context makes SubmitChanges run inside it, and
            // Commit follows only a successful SubmitChanges.
            objdc.Transaction = objdc.Connection.BeginTransaction();
            try
            {
                EmailLogs itemcola = new EmailLogs { Api = "ZALLADOR", Metodo = method, EmailFrom = account, EmailTo = emailTo, Subject = subject, Fecha = DateTime.UtcNow, AmazonUser= UserAmazon };
                // Verificamos que exista
                if (itemcola != null)
                {
                    objdc.EmailsLogs.InsertOnSubmit(itemcola);
                    objdc.SubmitChanges();

                    // Si todo sale bien, hacemos commit
                    objdc.Transaction.Commit();
                }
                else
                {
                    objdc.Transaction.Rollback();
                    throw new ArgumentException("Correo no registrado en sistema.");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Cerramos la transacción
                objdc.Transaction = null;
                // The finally block runs after both success and exceptions, so the connection is
                // closed either way.
                objdc.Connection.Close();
                objdc.Dispose();
            }

        }
    }
}
