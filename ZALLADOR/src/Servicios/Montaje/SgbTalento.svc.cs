/*
 * Exposes a REST/JSON web service over the Talentos table, with endpoints to list, search by name,
 * add, read one, rename and page through records, plus three GET endpoints that build and send a
 * fixed email. Each request gets its own service instance and its own DatabaseDataContext, which
 * is disposed in a finally block. Agregar and Actualizar open the connection and run SubmitChanges
 * inside an explicit transaction that they commit, or roll back on error. Most failures reach the
 * client as WebFaultException<Error> with code 0, the exception message and status NoContent. A
 * missing "talento" or ID parameter is reported as code 2001 with BadRequest.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using Newtonsoft.Json;
using Correo = ZALLADOR.Model.Correo;
using Error = ZALLADOR.Objetos.Error;
using Talento = ZALLADOR.Objetos.Talento;

namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// PerCall makes a new instance for every request, so nothing is kept between calls and each
    /// method creates its own data context.
    /// </summary>
    [ServiceContract()]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbTalento
    {
        /// <summary>
        /// Returns every row, keeping only ID and Nombre; an empty table gives an empty array.
        /// </summary>
        [WebGet(UriTemplate = "Obtener", ResponseFormat = WebMessageFormat.Json)]
        public Talento[] Obtener()
        {
            var db = new DatabaseDataContext();
            try
            {
                // ToArray runs the query now, while the context is still open; a deferred query
                // left to run after the finally block disposes the context would fail.
                var res = db.Talentos
                    .Select(t => new Talento()
                    {
                        Nombre = t.Nombre,
                        ID = t.ID,
                    })
                    .ToArray();

                return res;
            }
            catch (Exception e) //error por Excepción no esperada
            {
                // Any database or mapping error becomes an Error with code 0 carrying the
                // exception text, sent with status NoContent.
                throw new WebFaultException<Error>(
                    new Error { Code = 0, Message = e.Message },
                    HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Matches rows whose Nombre contains txt anywhere, as a substring; the result has the same
        /// ID/Nombre shape as Obtener.
        /// </summary>
        [WebGet(UriTemplate = "Buscar?txt={txt}", ResponseFormat = WebMessageFormat.Json)]
        public Talento[] Buscar(string txt)
        {
            var db = new DatabaseDataContext();
            try
            {
                var res = db.Talentos.Where(t => t.Nombre.Contains(txt))
                    .Select(t => new Talento()
                    {
                        Nombre = t.Nombre,
                        ID = t.ID
                    })
                    .ToArray();

                return res;
            }
            catch (Exception e) //error por Excepción no esperada
            {
                throw new WebFaultException<Error>(
                    new Error { Code = 0, Message = e.Message },
                    HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Reads the form field "talento" as a JSON Talento, stores only its Nombre and returns the
        /// same object with the new row's ID filled in.
        /// </summary>
        [WebInvoke(UriTemplate = "Agregar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Talento Agregar(NameValueCollection nvc)
        {

            // A null collection or one with no keys is treated like an absent field, which leads
            // to the 2001 error below.
            string data = (nvc != null && nvc.HasKeys()) ? nvc["talento"] : string.Empty;

            Talento t = JsonConvert.DeserializeObject<Talento>(data);

            if (string.IsNullOrEmpty(data))
                throw new WebFaultException<Error>(
                    new Error
                    {
                        Code = 2001,
                        Message = "Faltó definir el parametro\u00A0(talento)."
                    },
                    HttpStatusCode.BadRequest);

            var db = new DatabaseDataContext();
            // Opening the connection and assigning db.Transaction makes SubmitChanges run inside
            // this transaction, so the commit or rollback below decides whether the insert stays.
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();

            try
            {
                var talento = new Model.Talento
                {
                    Nombre=t.Nombre
                };

                db.Talentos.InsertOnSubmit(talento);
                db.SubmitChanges();


                // Copies the entity's ID after SubmitChanges, so the caller gets back the key
                // stored by the insert.
                t.ID = talento.ID;

                db.Transaction.Commit();

                return t;
            }
            catch (Exception e)
            {
                db.Transaction.Rollback();

                throw new WebFaultException<Error>(
                    new Error { Code = 0, Message = e.Message },
                    HttpStatusCode.NoContent);
            }
            finally
            {
                // Detaches the transaction before the connection is closed and the context is
                // disposed, whether the commit or the rollback ran.
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }

        /// <summary>
        /// Looks up one record by the ID query value and returns only its Nombre, leaving ID at its
        /// default; when no row matches, the result is null.
        /// </summary>
        [WebGet(UriTemplate = "Detalles?ID={id}", ResponseFormat = WebMessageFormat.Json)]
        public Talento Detalles(string id)
        {
            var talentoID = 0;

            if (string.IsNullOrEmpty(id))
                throw new WebFaultException<Error>(
                    new Error
                    {
                        Code = 2001,
                        Message = "Faltó definir el parametro\u00A0(ID)."
                    },
                    HttpStatusCode.BadRequest);

            // Built ahead of time for the format-error branch, which reports code 2002 with
            // BadRequest.
            Error error = new Error { Code = 2002, Message = "el parametro\u00A0(ID) tiene un formato errado." };

            try
            {
                // TryParse reports failure through its return value, which is ignored here; for
                // "abc" talentoID stays 0 and the query below looks for ID 0.
                int.TryParse(id, out talentoID);
            }
            catch
            {
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }


            var db = new DatabaseDataContext();
            try
            {
                var res = db.Talentos.Where(t => t.ID==talentoID)
                    .Select(t => new Talento()
                    {
                        Nombre = t.Nombre
                    }).FirstOrDefault();

                return res;
            }
            catch (Exception e)
            {
                throw new WebFaultException<Error>(
                    new Error { Code = 0, Message = e.Message },
                    HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Loads the row with the posted talento's ID, overwrites its Nombre, commits and returns
        /// true; any error rolls back and becomes a NoContent fault.
        /// </summary>
        [WebInvoke(UriTemplate = "Actualizar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool Actualizar(NameValueCollection nvc)
        {

            string data = (nvc != null && nvc.HasKeys()) ? nvc["talento"] : string.Empty;
            Talento talento = JsonConvert.DeserializeObject<Talento>(data);

            if (string.IsNullOrEmpty(data))
                throw new WebFaultException<Error>(
                    new Error
                    {
                        Code = 2001,
                        Message = "Faltó definir el parametro\u00A0(talento)."
                    },
                    HttpStatusCode.BadRequest);

            var db = new DatabaseDataContext();
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();

            try
            {
                // Only Nombre is copied from the posted object, so other fields sent by the client
                // do not change the row.
                var tal = db.Talentos.Where(t => t.ID == talento.ID).FirstOrDefault();

                tal.Nombre = talento.Nombre;

                db.SubmitChanges();
                db.Transaction.Commit();
                return true;
            }
            catch (Exception e)
            {
                db.Transaction.Rollback();

                throw new WebFaultException<Error>(
                    new Error { Code = 0, Message = e.Message },
                    HttpStatusCode.NoContent);
            }
            finally
            {
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }

        /// <summary>
        /// Takes form keys ID, Nombre, cantidad (page size) and pagina (1-based page) and returns
        /// one page of talentos plus the total page count.
        /// </summary>
        [WebInvoke(UriTemplate = "buscadorPaginado", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ListaTalento buscadorPaginado(NameValueCollection nvc)
        {
            var db = new DatabaseDataContext();
            try
            {
                string talID = (nvc != null && nvc.HasKeys()) ? nvc["ID"] : string.Empty;
                string talNombre = (nvc != null && nvc.HasKeys()) ? nvc["Nombre"] : string.Empty;
                string cantidad = (nvc != null && nvc.HasKeys()) ? nvc["cantidad"] : string.Empty;
                string pagina = (nvc != null && nvc.HasKeys()) ? nvc["pagina"] : string.Empty;
                int page = 0;
                int cant = 0;

                // A missing or non-numeric cantidad or pagina leaves the value at 0.
                int.TryParse(cantidad, out cant);
                int.TryParse(pagina, out page);

                
               List<Talento> talList = new List<Talento>();
                    
                int idBuscado;
                // A numeric ID takes priority over Nombre: 0 selects all rows and any other number
                // selects at most one. Only when ID is missing or not numeric is the Nombre filter
                // used.
                if (int.TryParse(talID, out idBuscado))
                {
                    if (idBuscado == 0)
                    {
                        List<Talento> todos = db.Talentos.Select(t => new Talento()
                        {
                            ID = t.ID,
                            Nombre = t.Nombre
                        }).ToList();
                        talList.AddRange(todos);

                    }
                    else
                    {
                        Talento tal = db.Talentos.Where(t => t.ID == idBuscado).Select(t => new Talento()
                        {
                            ID = t.ID,
                            Nombre = t.Nombre
                        }).FirstOrDefault();
                        if (tal != null)
                            talList.Add(tal);

                    }
                }
                else if (talNombre != null)
                {
                    // Same substring match as Buscar; a null Nombre skips the search and talList
                    // stays empty.
                    List<Talento> lista = db.Talentos.Where(t => t.Nombre.Contains(talNombre)).Select(t => new Talento()
                    {
                        ID = t.ID,
                        Nombre = t.Nombre
                    }).ToList();
                    talList.AddRange(lista);

                }

                ListaTalento TalentoRetorno = new ListaTalento();


                // With no matches, the returned ListaTalento keeps its default talento and
                // cantidadPaginas values.
                if (talList != null && talList.Count() > 0)
                {
                    // A page size of 0 means one page holding every match.
                    if (cant == 0)
                        cant = talList.Count;
                    // Removes duplicates with ComparadorTalento, sorts newest ID first and skips
                    // cant*(page-1) rows. For 25 rows, cant 10 and page 2, it skips 10 and takes
                    // rows 11–20. With page 0 the skip count is negative, Skip ignores it, and the
                    // first page comes back.
                    TalentoRetorno.talento = talList.Distinct(new ComparadorTalento()).OrderByDescending(x => x.ID).Skip(cant * (page - 1)).Take(cant).ToArray();
                    // Rounds up the page count: 20 rows with cant 10 divide evenly, giving 2,
                    // while 25 rows leave a remainder of 0.5, so 25/10+1 = 3. The count is taken
                    // from talList before Distinct.
                    TalentoRetorno.cantidadPaginas = decimal.Parse(talList.Count().ToString()) / decimal.Parse(cant.ToString()) % 1M == 0 ? talList.Count() / cant : int.Parse((talList.Count() / cant + 1).ToString());
                }

                return TalentoRetorno;
            }
            catch (Exception e)
            {
                throw new WebFaultException<Error>(
                    new Error { Code = 0, Message = e.Message },
                    HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Builds a welcome email from the MailNoReply app setting to a fixed recipient and sends
        /// it; Idio picks the subject language and is passed on to the body builder.
        /// </summary>
        [WebInvoke(UriTemplate = "Welcome?Idio={Idio}", Method = "GET",
                RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public void EnviarEmailConf(string Idio)
        {
            Correo correo = new Correo();
            string ConsID = "3331";
            string EventoName = "Nombre Evento";
            ZALLADOR.Objetos.Correo cor = new ZALLADOR.Objetos.Correo()
            {
                EmailFrom = ConfigurationManager.AppSettings["MailNoReply"],
                EmailTo = "usuario.prueba@correo.example",
                Nombre = "Usuario Prueba",
            };
            // Only "es" in any case selects Spanish; every other value gives English. The format
            // uses only {1}, so ConsID is passed but does not appear, e.g. "…Order information
            // about Nombre Evento".
            if (Idio.ToLower() == "es")
                cor.Razon = string.Format("RENNEMEX, Información de compra sobre {1} ", ConsID, EventoName);
            else
                cor.Razon = string.Format("RENNEMEX, Order information about {1}", ConsID, EventoName);
            cor.Body = correo.BodyWebSiteWelcomeNew(cor, Idio, "<CLAVE_BIENVENIDA>");
            correo.EnviarMail(cor);
        }

        /// <summary>
        /// Same construction as EnviarEmailConf, but the body comes from BodyPasswordRequestNew.
        /// </summary>
        [WebInvoke(UriTemplate = "PRequest?Idio={Idio}", Method = "GET",
               RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public void Request(string Idio)
        {
            Correo correo = new Correo();
            string ConsID = "3331";
            string EventoName = "Nombre Evento";
            ZALLADOR.Objetos.Correo cor = new ZALLADOR.Objetos.Correo()
            {
                EmailFrom = ConfigurationManager.AppSettings["MailNoReply"],
                Nombre = "Usuario Prueba",
                EmailTo = "usuario.prueba@correo.example",
            };
            // Replaces the EmailTo set in the initializer, so the message goes to this second
            // address.
            cor.EmailTo = "usuario.prueba2@correo.example";
            if (Idio.ToLower() == "es")
                cor.Razon = string.Format("RENNEMEX, Información de compra sobre {1} ", ConsID, EventoName);
            else
                cor.Razon = string.Format("RENNEMEX, Order information about {1}", ConsID, EventoName);
            cor.Body = correo.BodyPasswordRequestNew(cor, Idio, "<CLAVE_SOLICITUD>");
            correo.EnviarMail(cor);
        }

        /// <summary>
        /// Same pattern again, with BodyRecoveryPassNew building the body and an empty string as
        /// its third argument.
        /// </summary>
        [WebInvoke(UriTemplate = "PRecovery?Idio={Idio}", Method = "GET",
                        RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public void Recovery(string Idio)
        {
            Correo correo = new Correo();
            string ConsID = "3331";
            string EventoName = "Nombre Evento";
            ZALLADOR.Objetos.Correo cor = new ZALLADOR.Objetos.Correo()
            {
                EmailFrom = ConfigurationManager.AppSettings["MailNoReply"],
                Nombre = "Usuario Prueba",
                EmailTo = "usuario.prueba@correo.example",
            };
            // As in Request, this assignment overrides the recipient from the initializer.
            cor.EmailTo = "usuario.prueba2@correo.example";
            if (Idio.ToLower() == "es")
                cor.Razon = string.Format("RENNEMEX, Información de compra sobre {1} ", ConsID, EventoName);
            else
                cor.Razon = string.Format("RENNEMEX, Order information about {1}", ConsID, EventoName);
            cor.Body = correo.BodyRecoveryPassNew(cor, Idio, string.Empty);
            correo.EnviarMail(cor);
        }

    }
}
