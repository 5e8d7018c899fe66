/*
 * Exposes WCF REST endpoints that add, update and delete bloqueos for a funcionID, and that look
 * up Puestos with their Secciones and Zonas. The POST methods read form fields from a
 * NameValueCollection and deserialize the bloqueo field from JSON into Objetos.Bloqueo. They then
 * check that the required fields are present and pass the work to DemonioHandler, choosing the
 * reservation or the web variant from the reservacion flag. The GET lookups query
 * DatabaseDataContext directly and project model rows into Objetos.Puesto, Seccion and Zona. A
 * missing parameter becomes an HTTP 400 fault carrying an Error with code 2001, and a query
 * failure becomes a fault carrying the exception message.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using ZALLADOR.Servicios.Montaje;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Configuration;
using System.ServiceModel.Web;

namespace ZALLADOR.Servicios.Montaje
{
	[ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbBloqueo
    {
        /// <summary>
        /// InstanceContextMode.PerCall creates a new SgbBloqueo for each request, so this
        /// initializer runs once per request and stores whatever DemonioHandler.GetInstance returns
        /// at that time.
        /// </summary>
        private DemonioHandler manejador = DemonioHandler.GetInstance();

        [WebInvoke(UriTemplate = "ActualizarWeb", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool ActualizarWeb(System.Collections.Specialized.NameValueCollection nvc)
        {
            // A null collection, or one with no non-null keys, turns every field into an empty
            // string, and a missing key gives null; both are rejected below. NameValueCollection
            // matches keys without regard to letter case by default.
            var funcionID = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["funcionID"];
            var sBloqueo = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["bloqueo"];
            var usuarioID = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["UsuarioID"];
            var Reservacion = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["reservacion"];
            // The bloqueo field carries the block as JSON text, which is turned into an
            // Objetos.Bloqueo here and passed unchanged to the handler.
            ZALLADOR.Objetos.Bloqueo bloqueo = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.Bloqueo>(sBloqueo);

            // The checks run in this order, so only the first missing field is reported, with code
            // 2001 and a message that names it.
            if (string.IsNullOrEmpty(funcionID))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (funcionID).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error, HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrEmpty(sBloqueo))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (bloqueo).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error, HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrEmpty(usuarioID))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (usuario).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error, HttpStatusCode.BadRequest);
            }

            // Int32.TryParse leaves the value at 0 when the text is not an integer, so "12a"
            // reaches the handler as funcionID 0.
            int funcionIDInt = 0;
            try
            {
                Int32.TryParse(funcionID, out funcionIDInt);
            }
            catch
            {
                Objetos.Error error = new Error();
                error.Code = 2002;
                error.Message = "el parametro (funcionID) tiene un formato errado.";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error, HttpStatusCode.BadRequest);
            }

            int usuarioIDInt = 0;
            try
            {
                Int32.TryParse(usuarioID, out usuarioIDInt);
            }
            catch
            {
                Objetos.Error error = new Error();
                error.Code = 2002;
                error.Message = "el parametro (usuarioID) tiene un formato errado.";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error, HttpStatusCode.BadRequest);
            }

            // bool.TryParse accepts "true" or "false" in any letter case; any other text, or an
            // absent field, keeps false and selects the web variant.
            bool oReservacion=false;
            if (!string.IsNullOrEmpty(Reservacion))
            {
                bool.TryParse(Reservacion, out oReservacion);
            }

            try
            {
                // True calls ActualizarBloqueoReservacion and false calls ActualizarBloqueoWeb; an
                // exception from either reaches the client only as false, the same as a false
                // result.
                return oReservacion ? manejador.ActualizarBloqueoReservacion(bloqueo, funcionIDInt, usuarioIDInt) : manejador.ActualizarBloqueoWeb(bloqueo, funcionIDInt, usuarioIDInt);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Takes the same fields and runs the same checks as ActualizarWeb, but returns the int
        /// produced by the handler.
        /// </summary>
        [WebInvoke(UriTemplate = "AgregarMapaWeb", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public int AgregarMapaWeb(System.Collections.Specialized.NameValueCollection nvc)
        {
            var funcionID = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["funcionID"];
            var sBloqueo = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["bloqueo"];
            var usuarioID = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["UsuarioID"];
            var Reservacion = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["reservacion"];
            ZALLADOR.Objetos.Bloqueo bloqueo = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.Bloqueo>(sBloqueo);
            if (string.IsNullOrEmpty(funcionID))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (funcionID).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error, HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrEmpty(sBloqueo))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (bloqueo).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error, HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrEmpty(usuarioID))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (usuario).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error, HttpStatusCode.BadRequest);
            }

            int funcionIDInt = 0;
            try
            {
                Int32.TryParse(funcionID, out funcionIDInt);
            }
            catch
            {
                Objetos.Error error = new Error();
                error.Code = 2002;
                error.Message = "el parametro (funcionID) tiene un formato errado.";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error, HttpStatusCode.BadRequest);
            }

            int usuarioIDInt = 0;
            try
            {
                Int32.TryParse(usuarioID, out usuarioIDInt);
            }
            catch
            {
                Objetos.Error error = new Error();
                error.Code = 2002;
                error.Message = "el parametro (usuarioID) tiene un formato errado.";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error, HttpStatusCode.BadRequest);
            }

            bool oReservacion = false;
            if (!string.IsNullOrEmpty(Reservacion))
            {
                bool.TryParse(Reservacion, out oReservacion);
            }

            try
            {
                // Unlike ActualizarWeb, a handler exception is not swallowed: its message goes
                // back in an Error with code 0 and status NoContent.
                return oReservacion? manejador.AgregarBloqueoReservacion(bloqueo, funcionIDInt, usuarioIDInt) : manejador.AgregarBloqueoMapasWeb(bloqueo, funcionIDInt, usuarioIDInt);
            }
            catch (Exception ex)
            {
                Error error = new Error();
                error.Code = 0;
                error.Message = ex.Message;
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error, HttpStatusCode.NoContent);
            }
        }

        /// <summary>
        /// Both ids come from the query string; a parameter left out of the URL arrives as null and
        /// is rejected by the checks below.
        /// </summary>
        [WebGet(UriTemplate = "Eliminar?codigoBloqueoID={cbID}&usuarioID={uID}", ResponseFormat = WebMessageFormat.Json)]
        public bool Eliminar(string cbID, string uID)
        {
            if (string.IsNullOrEmpty(cbID))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (codigoBloqueoID).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error, HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrEmpty(uID))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (UsuarioID).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error, HttpStatusCode.BadRequest);
            }

            int idInt = 0;
            try
            {
                Int32.TryParse(cbID, out idInt);
            }
            catch
            {
                Objetos.Error error = new Error();
                error.Code = 2002;
                error.Message = "el parametro (codigoBloqueoID) tiene un formato errado.";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error, HttpStatusCode.BadRequest);
            }

            int uIDInt = 0;
            try
            {
                Int32.TryParse(uID, out uIDInt);
            }
            catch
            {
                Objetos.Error error = new Error();
                error.Code = 2002;
                error.Message = "el parametro (usuarioID) tiene un formato errado.";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error, HttpStatusCode.BadRequest);
            }

            try
            {
                // An exception from EliminarBloqueo is reported as false, the same as a false
                // result from it.
                return manejador.EliminarBloqueo(idInt, uIDInt);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// puestos is a comma-separated list of IDPuestoWeb values, for example "A1,A2,B7".
        /// </summary>
        [WebGet(UriTemplate = "ObtenerSeccionesyZonaPorPuestosSvg?puestos={pID}", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.Bloqueo ObtenerSeccionesyZonaPorPuestosSvg(string pID)
        {
            if (string.IsNullOrEmpty(pID))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (puestos).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error, HttpStatusCode.BadRequest);
            }
            
            // Split does not trim, so "A1, A2" yields " A2", which matches no IDPuestoWeb.
            var temp = pID.Split(',');

            // Created before the try so that the finally block disposes it on every path,
            // including the fault path.
            DatabaseDataContext db = new DatabaseDataContext();

            try
            {
                ZALLADOR.Objetos.Bloqueo oBloqueo = new Objetos.Bloqueo();

                // Contains on the array becomes an SQL IN list, so rows come back in database
                // order rather than the order given, and an id repeated in the input still returns
                // its Puesto once.
                ZALLADOR.Model.Puesto[] puestos = db.Puestos.Where(p => temp.Contains(p.IDPuestoWeb)).ToArray();
                List<Objetos.Puesto> oPuestos = new List<Objetos.Puesto>();
                List<Objetos.Seccion> oSecciones = new List<Objetos.Seccion>();
                List<Objetos.Zona> oZonas = new List<Objetos.Zona>();

                // Worked example: for "A1,A2,B7", with A1 and A2 in section 5 and B7 in section 9,
                // this yields three Puestos, Secciones for 5 and 9, and two Zonas.
                foreach (ZALLADOR.Model.Puesto pRow in puestos)
                {
                    // Each SeccionID is looked up only once: the first Puesto of a section fetches
                    // the section and its zone, and later Puestos of that section skip both
                    // queries.
                    if (oSecciones.Where(sTemp => sTemp.ID == pRow.SeccionID).Count() == 0)
                    {
                        Objetos.Seccion oSeccion = db.Seccions.Where(sec => sec.ID == pRow.SeccionID).Select(sec => new Objetos.Seccion()
                        {
                            ID = sec.ID,
                            Nombre = sec.Nombre,
                            ZonaID = sec.ZonaID
                        }).FirstOrDefault();

                        // One zone is added for each new section, keeping oZonas in step with
                        // oSecciones, one entry for each.
                        Objetos.Zona oZona = db.Zonas.Where(zon => zon.ID == oSeccion.ZonaID).Select(zon => new Objetos.Zona()
                        {
                            ID = zon.ID,
                            Nombre = zon.Nombre,
                            DistribucionID = zon.DistribucionID
                        }).FirstOrDefault();

                        oSecciones.Add(oSeccion);
                        oZonas.Add(oZona);
                    }

                    Objetos.Puesto oPuesto = new Objetos.Puesto()
                    {
                        ID = pRow.ID,
                        Fila = pRow.Fila,
                        Numero = pRow.Numero,
                        SeccionID = pRow.SeccionID,
                        IDPuestoWeb = pRow.IDPuestoWeb
                    };

                    oPuestos.Add(oPuesto);
                }

                // Only Puestos, Secciones and Zonas are filled; ID and Nombre of the returned
                // Bloqueo keep their defaults.
                oBloqueo.Puestos = oPuestos.ToArray();
                oBloqueo.Secciones = oSecciones.ToArray();
                oBloqueo.Zonas = oZonas.ToArray();

                return oBloqueo;
            }
            catch (Exception ex)
            {
                // A query failure is returned as an Error with code 0 and the exception message,
                // with status NoContent.
                Error error = new Error();
                error.Code = 0;
                error.Message = ex.Message;
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Lists each CodigoBloqueo that has at least one Bloqueado row for the given funcionID,
        /// with its Puestos and their Secciones and Zonas.
        /// </summary>
        [WebGet(UriTemplate = "PorFuncionMudanza?funcionID={fID}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Bloqueo[] PorFuncionMudanza(string fID)
        {
            int funcionID = 0;

            if (string.IsNullOrEmpty(fID))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (funcionID).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error, HttpStatusCode.BadRequest);
            }

            try
            {
                // Non-numeric text leaves funcionID at 0, and the query below then looks for
                // Bloqueado rows with FuncionID 0.
                Int32.TryParse(fID, out funcionID);
            }
            catch
            {
                Objetos.Error error = new Error();
                error.Code = 2002;
                error.Message = "el parametro (funcionID) tiene un formato errado.";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error, HttpStatusCode.BadRequest);
            }

            DatabaseDataContext db = new DatabaseDataContext();

            try
            {
                List<Objetos.Bloqueo> oBloqueos = new List<Objetos.Bloqueo>();
                // Joins CodigoBloqueo to Bloqueado, keeps the rows of this funcionID and applies
                // Distinct to the codes, so a code with 40 Bloqueado rows appears once instead of
                // 40 times.
                ZALLADOR.Model.CodigoBloqueo[] codigoBloqueos = db.CodigoBloqueos.Join(db.Bloqueados, cb => cb.ID, bl => bl.CodigoBloqueoID, (cb, bl) => new { cb, bl }).Where(cbbl => cbbl.bl.FuncionID == funcionID).Select(cbbl => cbbl.cb).Distinct().ToArray();

                foreach (ZALLADOR.Model.CodigoBloqueo cbRow in codigoBloqueos)
                {
                    Objetos.Bloqueo oBloqueo = new Objetos.Bloqueo();
                    oBloqueo.ID = cbRow.ID;
                    oBloqueo.Nombre = cbRow.Nombre;
                    // A code's Puestos are matched through Bloqueado.PuestoID on CodigoBloqueoID
                    // alone; ToArray runs the query at once, which costs one round trip per code.
                    var oPuestos = db.Puestos.Join(db.Bloqueados, p => p.ID, bl => bl.PuestoID, (p, bl) => new { p, bl }).Where(h => h.bl.CodigoBloqueoID == oBloqueo.ID).Select(h => new Objetos.Puesto()
                    {
                        ID = h.p.ID,
                        Fila = h.p.Fila,
                        Numero = h.p.Numero,
                        SeccionID = h.p.SeccionID,
                        IDPuestoWeb = h.p.IDPuestoWeb
                    }).ToArray();

                    oBloqueo.Puestos = oPuestos;

                    List<Objetos.Seccion> oSecciones = new List<Objetos.Seccion>();
                    List<Objetos.Zona> oZonas = new List<Objetos.Zona>();
                    foreach (Objetos.Puesto pRow in oPuestos)
                    {
                        // Same per-section lookup as ObtenerSeccionesyZonaPorPuestosSvg, restarted
                        // for every code, so a section shared by two codes is fetched once for
                        // each.
                        if (oSecciones.Where(sTemp => sTemp.ID == pRow.SeccionID).Count() == 0)
                        {
                            Objetos.Seccion oSeccion = db.Seccions.Where(sec => sec.ID == pRow.SeccionID).Select(sec => new Objetos.Seccion()
                            {
                                ID = sec.ID,
                                Nombre = sec.Nombre,
                                ZonaID = sec.ZonaID
                            }).FirstOrDefault();

                            Objetos.Zona oZona = db.Zonas.Where(zon => zon.ID == oSeccion.ZonaID).Select(zon => new Objetos.Zona()
                            {
                                ID = zon.ID,
                                Nombre = zon.Nombre,
                                DistribucionID = zon.DistribucionID
                            }).FirstOrDefault();

                            oSecciones.Add(oSeccion);
                            oZonas.Add(oZona);
                        }                      
                    }
                    oBloqueo.Secciones = oSecciones.ToArray();
                    oBloqueo.Zonas = oZonas.ToArray();

                    // A code whose Bloqueado rows match no Puesto is left out of the result.
                    if (oBloqueo.Puestos.Count() > 0)
                        oBloqueos.Add(oBloqueo);
                }

                // Everything returned is an array of Objetos types that has already been read, so
                // disposing the context in finally does not affect the result.
                return oBloqueos.ToArray();
            }
            catch (Exception ex)
            {
                Error error = new Error();
                error.Code = 0;
                error.Message = ex.Message;
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }
    }
}
