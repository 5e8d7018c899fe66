/*
 * Serves the seats (puestos) of a section over HTTP as JSON, reading them from and adding them to
 * the database through LINQ to SQL. Obtener takes a section id from the query string and returns
 * the seats stored for it, with any image encoded as Base64. AgregarPuestoWeb reads a map id, a
 * section name and a section id from a form collection and asks the map integration for the seats
 * of that sector within the section's zone. It then inserts, inside one transaction, the seats not
 * yet stored for the section. Each call creates and disposes its own data context, and validation
 * failures surface as WebFaultException carrying an Error code and message.
 */
using ZALLADOR.Interfaces;
using ZALLADOR.IntegracionMapasTM;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using Newtonsoft.Json;
using System;
using System.Collections.Specialized;
using System.Data.Linq;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using Zona = ZALLADOR.Model.Zona;

namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// PerCall gives each request a new instance, and the class has no fields, so requests share
    /// only the database.
    /// </summary>
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbPuesto
    {
        [WebGet(UriTemplate = "Obtener?seccionID={sID}", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.Puesto[] Obtener(string sID)
        {
            int seccionID = 0;

            // Null or empty input is rejected with code 2001 before any parsing.
            if (string.IsNullOrEmpty(sID))
            {
                Error ex = new Error { Code = 2001, Message = "Faltó definir el parametro\u00A0(seccionID)." };
                throw new WebFaultException<Error>(ex, HttpStatusCode.BadRequest);
            }

            try
            {
                // A non-numeric value such as "abc" leaves seccionID at 0, so the query then looks
                // for section 0.
                int.TryParse(sID, out seccionID);
            }
            catch
            {
                Error ex = new Error { Code = 2002, Message = "el parametro\u00A0(seccionID) tiene un formato errado." };
                throw new WebFaultException<Error>(ex, HttpStatusCode.BadRequest);
            }

            DatabaseDataContext oPDC = new DatabaseDataContext();

            try
            {
                // ToArray runs the query here, before finally disposes the context.
                // Status.Descripcion is read through the seat's related status row.
                return oPDC.Puestos.Where(p => p.SeccionID == seccionID).Select(p => new ZALLADOR.Objetos.Puesto
                {
                    Color = p.Color,
                    Fila = p.Fila,
                    ID = p.ID,
                    Imagen = p.Imagen != null ? Convert.ToBase64String(p.Imagen.ToArray()) : null,
                    Numero = p.Numero,
                    SeccionID = seccionID,
                    Status = p.Status.Descripcion,
                    StatusID = p.StatusID
                }).ToArray();
            }
            catch (Exception ex)
            {
                // Any database or projection error is returned as code 0 with the exception's
                // message.
                Error _Error = new Error { Code = 0, Message = ex.Message };
                throw new WebFaultException<Error>(_Error, HttpStatusCode.NoContent);
            }
            finally
            {
                oPDC.Dispose();
            }
        }


        [WebInvoke(
        UriTemplate = "AgregarPuestoWeb",
        Method = "POST",
        ResponseFormat = WebMessageFormat.Json
        )]
        public bool AgregarPuestoWeb(NameValueCollection nvc)
        {
            // A null or key-less collection yields empty strings, while a missing key yields null
            // from the indexer.
            var mapid = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["mapid"];
            var nameSection = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["namesection"];
            var sid = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["idsection"];
            // namesection holds a JSON string literal, so "\"A\"" deserializes to A.
            var section = string.IsNullOrEmpty(nameSection) ? null : JsonConvert.DeserializeObject<string>(nameSection);

            if (string.IsNullOrEmpty(mapid))
            {
                Error _Error = new Error { Code = 2001, Message = "Faltó definir el parametro\u00A0(Mapa)." };
                throw new WebFaultException<Error>(_Error, HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrEmpty(section))
            {
                Error _Error = new Error { Code = 2001, Message = "Faltó definir el parametro\u00A0(seccion)." };
                throw new WebFaultException<Error>(_Error, HttpStatusCode.BadRequest);
            }


            DatabaseDataContext oPDC = new DatabaseDataContext();
            oPDC.Connection.Open();
            // Assigning the transaction makes every SubmitChanges below join it, so all inserts of
            // one call commit or roll back together.
            oPDC.Transaction = oPDC.Connection.BeginTransaction();

            // All rows inserted by this call share this one timestamp.
            DateTime myDateTime = Comun.ObtenerFechayHora(null);

            try
            {
                ITM itm = new Mapas();
                // sid is not validated; a missing or non-numeric sid, an unknown section or a null
                // ZonaWebID throws here and reaches the catch.
                Zona zonaSelect = oPDC.Seccions.Where(s1 => s1.ID == int.Parse(sid)).Select(s1 => s1.Zona).FirstOrDefault();
                var puestos = itm.GetPuestosBySectors(mapid, section, zonaSelect.Nombre, zonaSelect.ZonaWebID.Value);
                // Any stored seat in the section selects the merge path instead of the bulk
                // insert.
                var puestoInDB = oPDC.Puestos.Where(p1 => p1.SeccionID == int.Parse(sid)).FirstOrDefault();

                if (puestoInDB == null)
                {
                    // For an empty section, every seat returned by the map is inserted with white
                    // color, status 1 and zero weight.
                    foreach (var p in puestos)
                    {
                        ZALLADOR.Model.Puesto item = new ZALLADOR.Model.Puesto
                        {
                            Color = "#FFFFFF",
                            Fila = p.Row,
                            Imagen = null,
                            Numero = p.NumberSeat,
                            Peso = 0,
                            LastModified = myDateTime,
                            SeccionID = int.Parse(sid),
                            IDPuestoWeb = p.ID,
                            StatusID = 1,
                            Numeracion = p.Numeration,
                            Ponderacion = p.Weighing
                        };

                        oPDC.Puestos.InsertOnSubmit(item);
                        // Each insert is submitted at once but stays inside the open transaction
                        // until Commit.
                        oPDC.SubmitChanges();
                    }

                    oPDC.Transaction.Commit();
                    return true;
                }
                else
                {
                    bool added = false;

                    foreach (var p in puestos)
                    {
                        // A seat counts as stored when both section and IDPuestoWeb match. If the
                        // map returns 10 seats and 8 are stored, 2 are inserted.
                        var puestoInDBWeb = oPDC.Puestos.Where(p1 => p1.SeccionID == int.Parse(sid) && p1.IDPuestoWeb == p.ID).FirstOrDefault();
                        
                        //si el puesto web no existe lo agrego a la base de datos web.
                        if (puestoInDBWeb == null)
                        {
                            ZALLADOR.Model.Puesto item = new ZALLADOR.Model.Puesto
                            {
                                Color = "#FFFFFF",
                                Fila = p.Row,
                                Imagen = null,
                                Numero = p.NumberSeat,
                                Peso = 0,
                                LastModified = myDateTime,
                                SeccionID = int.Parse(sid),
                                IDPuestoWeb = p.ID,
                                StatusID = 1,
                                Numeracion = p.Numeration,
                                Ponderacion = p.Weighing
                            };

                            oPDC.Puestos.InsertOnSubmit(item);
                            oPDC.SubmitChanges();
                            added = true;
                        }
                    }

                    // Commit runs only when something was inserted; with no new seats the method
                    // still returns true.
                    if (added)
                    {
                        oPDC.Transaction.Commit();
                    }
                    return true;
                }

            }
            catch(Exception)
            {
                // Rollback undoes every insert of this call, and the caller sees false instead of
                // a fault.
                oPDC.Transaction.Rollback();
                return false;
            }
            finally
            {
                // The transaction is detached before the connection is closed and the context
                // disposed.
                oPDC.Transaction = null;
                oPDC.Connection.Close();
                oPDC.Dispose();
            }
        }
    }
}
