/*
 * Exposes a JSON GET endpoint that reads events with ID 1312 or higher from the database, maps
 * each to an Evento with only ID and Nombre, and removes duplicates using ComparadorEvento. Any
 * failure is turned into a web fault that carries the exception message.
 */
using System;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;
using ZALLADOR.Objetos;


namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbEvento
    {
        [WebGet(UriTemplate = "ObtenerEventosTodos", ResponseFormat = WebMessageFormat.Json)]
        public Evento[] ObtenerEventosTodos()
        {
            var db = new ZALLADOR.Model.DatabaseDataContext();
            try
            {
                var consulta = from eventos in db.Eventos
                               where eventos.ID >= 1312 //solo a partir de esta id para arriba
                               select new Evento
                               {
                                   ID = eventos.ID,
                                   Nombre = eventos.Nombre,
                               };

                // ToList runs the query first, so Distinct applies the custom comparer in memory
                // rather than in the SQL query.
                return consulta.ToList().Distinct(new ComparadorEvento()).ToArray();

            }
            catch (Exception e)
            {
                var error = new Error();
                error.Code = 0;
                error.Message = e.Message;
                // The fault carries Code 0 and the caught exception's message, sent with HTTP
                // status NoContent.
                throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
            }
            finally
            {
                // Disposes the data context on both the success and the fault paths.
                db.Dispose();
            }

        }

    }
}
