/*
 * Exposes the JSON-over-HTTP operations for sale availability ("Disponibilidad") of a function and
 * its sections. Agregar and Actualizar write availability rows, and Agregar also writes their sale
 * stages ("Etapa"), inside a single database transaction. Sale dates are converted with the time
 * zone of the function's TimeZone record. The read operations query stages and price legends
 * directly. Live seat and count queries, plus base refreshes, are handed to the shared
 * DemonioHandler. Every failure reaches the client as a WebFaultException carrying an Error: code
 * 2001 for a missing parameter, 2002 for a format error and 0 for anything else.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using ZALLADOR.Http.Responses.Disponibilidad;
using ZALLADOR.Model;
using ZALLADOR.Objetos;

namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// WCF service contract on the class itself. PerCall instancing builds a new SgbDisponibilidad
    /// for every request, so the only state that outlives a request is whatever DemonioHandler
    /// holds.
    /// </summary>
    [ServiceContract]
    [AspNetCompatibilityRequirements(
        RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbDisponibilidad
    {
        /// <summary>
        /// Taken from DemonioHandler.GetInstance each time an instance is built, which with PerCall
        /// instancing means once per request. All live availability, seat and base-refresh work
        /// goes through it.
        /// </summary>
        DemonioHandler manejador = DemonioHandler.GetInstance();

        /// <summary>
        /// Creates one availability row from the JSON in the form field "disponibilidad", then one
        /// Etapa row per stage in it. Optionally adds an "Abonado" ticket type. Returns the same
        /// object with the generated IDs written back into it and its stages.
        /// </summary>
        [WebInvoke(UriTemplate = "Agregar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.Disponibilidad Agregar(System.Collections.Specialized.NameValueCollection nvc)
        {
            var db = new DatabaseDataContext();
            db.Connection.Open();
            // Assigning the transaction to the context makes every later SubmitChanges run inside
            // it. A failure at any insert therefore undoes all earlier inserts of this request.
            db.Transaction = db.Connection.BeginTransaction();

            try
            {
                bool hasAbono = false;
                // A null or key-less form gives an empty string here instead of reading the field.
                String _disponibilidad = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["disponibilidad"];

                ZALLADOR.Objetos.Disponibilidad _disp = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.Disponibilidad>(_disponibilidad);
                // Reads the function's time-zone name. First throws when no function has this ID,
                // which lands in the catch and rolls back.
                var temp = (from f in db.Funcions
                            join t in db.TimeZones on f.TimeZoneID equals t.ID
                            where f.ID == _disp.FuncionID
                            select t.Nombre).First();
                // Starts false only when the function is marked FuncionAbonada. That lets the loop
                // below create the "Abonado" ticket type exactly once.
                hasAbono = !_disp.FuncionAbonada;

                // Both sale dates are converted with the function's zone. FindSystemTimeZoneById
                // throws if the stored name is not a system time-zone id, and that also ends in
                // rollback.
                ZALLADOR.Model.Disponibilidad d = new ZALLADOR.Model.Disponibilidad
                {
                    CantidadAsignada = _disp.CantidadAsignada,
                    CantidadDisponible = _disp.CantidadDisponible,
                    InicioFechaVenta = Comun.DateTimeWithOutZone(_disp.InicioFechaVenta, TimeZoneInfo.FindSystemTimeZoneById(temp)),
                    FinFechaVenta = Comun.DateTimeWithOutZone(_disp.FinFechaVenta, TimeZoneInfo.FindSystemTimeZoneById(temp)),
                    LastModified = DateTime.UtcNow,
                    SeccionID = _disp.SeccionID,
                    FuncionID = _disp.FuncionID
                };

                db.Disponibilidads.InsertOnSubmit(d);
                // SubmitChanges is called now rather than at the end because the generated ID is
                // needed immediately. The next line copies it back, and every Etapa row needs it
                // as DisponibilidadID.
                db.SubmitChanges();
                _disp.ID = d.ID;

                // Each stage is inserted and submitted one at a time, so its generated ID is known
                // before any ticket type that points to it is created.
                foreach (ZALLADOR.Objetos.Etapa etTemp in _disp.Etapa)
                {
                    ZALLADOR.Model.Etapa et = new ZALLADOR.Model.Etapa
                    {
                        InicioFechaVenta = Comun.DateTimeWithOutZone(etTemp.FechaInicioVenta, TimeZoneInfo.FindSystemTimeZoneById(temp)),
                        FinFechaVenta = Comun.DateTimeWithOutZone(etTemp.FechaFinVenta, TimeZoneInfo.FindSystemTimeZoneById(temp)),
                        CantidadMaxima = etTemp.CantidadMaxima,
                        Numeracion = etTemp.Numeracion,
                        DisponibilidadID = _disp.ID,
                        Hereda = false,
                        Nombre = etTemp.Nombre

                    };
                    db.Etapas.InsertOnSubmit(et);
                    db.SubmitChanges();
                    // Written back into the incoming stage so the returned object carries the new
                    // IDs and the ticket type below can reference this stage.
                    etTemp.ID = et.ID;
                    // Example: FuncionAbonada true with three stages. hasAbono starts false, the
                    // first stage gets a free "Abonado" ticket type, hasAbono flips to true, and
                    // stages two and three get none. With FuncionAbonada false no stage gets one.
                    if (!hasAbono)
                    {
                        ZALLADOR.Model.TipoEntrada tp = new ZALLADOR.Model.TipoEntrada
                        {
                            Precio = 0,
                            Nombre = "Abonado",
                            EsEspecial = false,
                            ExcentoIVA = false,
                            Estandard = false,
                            VentaPorTaquilla = false,
                            VentaPorCanales = false,
                            LastModified = DateTime.UtcNow,
                            EtapaID = etTemp.ID,
                            FormatoBoletoID = 1,
                            ComisionID = 11,
                            ComisionWebID = 11,
                            StatusID = 25,
                            EsCortesia = false

                        };
                        db.TipoEntradas.InsertOnSubmit(tp);
                        db.SubmitChanges();
                        hasAbono = true;
                    }
                }
                // The commit happens only after every insert has succeeded, so callers never see a
                // partly created availability.
                db.Transaction.Commit();
                return _disp;
            }
            catch (Exception e)
            {
                // Rolls back whatever was submitted so far, for example the availability row when
                // a later stage insert fails.
                db.Transaction.Rollback();
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 0;
                er.Message = e.Message;
                // The original exception is reduced to its message with code 0 and returned under
                // status NoContent. The connection is disposed in finally on every path.
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.NoContent);
            }
            finally { db.Dispose(); }
        }

        /// <summary>
        /// Overwrites an existing availability row, found by the ID in the JSON, with the incoming
        /// quantities, dates, section and function. Stages and ticket types are left untouched.
        /// Returns the incoming object unchanged.
        /// </summary>
        [WebInvoke(UriTemplate = "Actualizar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.Disponibilidad Actualizar(System.Collections.Specialized.NameValueCollection nvc)
        {
            var db = new DatabaseDataContext();
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();

            try
            {
                String disponibilidad = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["disponibilidad"];

                ZALLADOR.Objetos.Disponibilidad _disp = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.Disponibilidad>(disponibilidad);

                // The time zone comes from the incoming FuncionID, which may differ from the
                // function the row currently belongs to.
                var temp = (from f in db.Funcions
                            join t in db.TimeZones on f.TimeZoneID equals t.ID
                            where f.ID == _disp.FuncionID
                            select t.Nombre).First();
                // First throws when no row has this ID. The catch turns that into a rolled-back
                // fault.
                var d = db.Disponibilidads.Where(temporary => temporary.ID == _disp.ID).First();
                d.CantidadAsignada = _disp.CantidadAsignada;
                d.CantidadDisponible = _disp.CantidadDisponible;
                d.InicioFechaVenta = Comun.DateTimeWithOutZone(_disp.InicioFechaVenta, TimeZoneInfo.FindSystemTimeZoneById(temp));
                d.FinFechaVenta = Comun.DateTimeWithOutZone(_disp.FinFechaVenta, TimeZoneInfo.FindSystemTimeZoneById(temp));
                d.LastModified = DateTime.UtcNow;
                d.SeccionID = _disp.SeccionID;
                d.FuncionID = _disp.FuncionID;

                // One SubmitChanges writes all the field changes together, inside the transaction
                // opened above.
                db.SubmitChanges();
                db.Transaction.Commit();
                return _disp;
            }
            catch (Exception e)
            {
                db.Transaction.Rollback();
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 0;
                er.Message = e.Message;
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.NoContent);
            }
            finally { db.Dispose(); }
        }

        /// <summary>
        /// Lists every stage whose availability belongs to the given section and function, with its
        /// sale dates converted back through the function's time zone.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerEtapaPorSeccionFuncion?seccionID={sID}&funcionID={fID}", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.Etapa[] ObtenerEtapaPorSeccionFuncion(string sID, string fID)
        {

            if (string.IsNullOrEmpty(sID))
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro (sID).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.BadRequest);
            }
            if (string.IsNullOrEmpty(fID))
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro (fID).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.BadRequest);
            }
            // TryParse does not throw; for non-numeric text it returns false and leaves the value
            // 0, and the query then runs with 0.
            int seccion = 0;
            try
            {
                Int32.TryParse(sID, out seccion);
            }
            catch
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 2002;
                er.Message = "el parametro (sID) tiene un formato errado.";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.BadRequest);
            }
            int funcionid = 0;
            try
            {
                Int32.TryParse(fID, out funcionid);
            }
            catch
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 2002;
                er.Message = "el parametro (fID) tiene un formato errado.";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.BadRequest);
            }
            var db = new DatabaseDataContext();
            DateTime now = DateTime.UtcNow;
            try
            {
                // First throws when the function does not exist, giving a code 0 fault instead of
                // an empty array.
                var temp = (from f in db.Funcions
                            join t in db.TimeZones on f.TimeZoneID equals t.ID
                            where f.ID == funcionid
                            select t.Nombre).First();
                // Joining stages to availabilities limits them to the section and function pair.
                // When that pair has no availability the result is an empty array.
                List<ZALLADOR.Objetos.Etapa> _eta = (from etTemp in db.Etapas
                                                     join edisp in db.Disponibilidads on etTemp.DisponibilidadID equals edisp.ID
                                                     where edisp.SeccionID == seccion && edisp.FuncionID == funcionid
                                                     select new ZALLADOR.Objetos.Etapa
                                                     {
                                                         // The conversion uses Comun.DateTimeWithZone with
                                                         // the same zone name that Agregar and Actualizar
                                                         // pass to DateTimeWithOutZone.
                                                         FechaInicioVenta = Comun.DateTimeWithZone(etTemp.InicioFechaVenta, TimeZoneInfo.FindSystemTimeZoneById(temp)),
                                                         FechaFinVenta = Comun.DateTimeWithZone(etTemp.FinFechaVenta, TimeZoneInfo.FindSystemTimeZoneById(temp)),
                                                         Nombre = etTemp.Nombre,
                                                         CantidadMaxima = etTemp.CantidadMaxima,
                                                         Numeracion = etTemp.Numeracion,
                                                         DisponibilidadID = etTemp.DisponibilidadID,
                                                         hereda = etTemp.Hereda,
                                                         ID = etTemp.ID,
                                                         EtapaID = etTemp.EtapaID
                                                     }).ToList();

                return _eta.ToArray();
            }
            catch (Exception e)
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 0;
                er.Message = e.Message;
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Operation "Obtener": reads funcionID, zonasID (a JSON int array) and canal (a JSON
        /// Canal). It returns the zones produced by DemonioHandler.Disponibilidad for those zone
        /// IDs.
        /// </summary>
        [WebInvoke(UriTemplate = "Obtener", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.Zona[] Disponibilidad(System.Collections.Specialized.NameValueCollection nvc)
        {
            String _fnid = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["funcionID"];

            String _zonasids = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["zonasID"];
            // Both JSON fields are deserialized as soon as they are read, before the emptiness
            // checks below run.
            var idsArry = Newtonsoft.Json.JsonConvert.DeserializeObject<int[]>(_zonasids);

            String _canal = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["canal"];

            ZALLADOR.Objetos.Canal _cn = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.Canal>(_canal);

            if (string.IsNullOrEmpty(_fnid))
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro (funcionID).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.BadRequest);
            }
            if (string.IsNullOrEmpty(_zonasids))
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro (zonasID).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.BadRequest);
            }
            if (string.IsNullOrEmpty(_canal))
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro (canal).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.BadRequest);
            }

            int fnid = 0;
            try
            {
                // A non-numeric funcionID leaves fnid at 0, and that 0 is what gets passed to the
                // handler.
                Int32.TryParse(_fnid, out fnid);
            }
            catch
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 2002;
                er.Message = "el parametro (funcionID) tiene un formato errado.";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.BadRequest);
            }
            try
            {
                // Any exception from the handler is reported as a code 0 fault with its message.
                return manejador.Disponibilidad(fnid, idsArry, _cn);
            }
            catch (Exception e)
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 0;
                er.Message = e.Message;
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.NoContent);
            }
        }

        /// <summary>
        /// Returns the seats that DemonioHandler.DisponibilidadPuestos gives for one function,
        /// section and sales channel. It follows the same read, check and parse steps as the
        /// operation above.
        /// </summary>
        [WebInvoke(UriTemplate = "PuestosOcupados", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.Puesto[] PuestosOcupados(System.Collections.Specialized.NameValueCollection nvc)
        {
            String _fnid = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["funcionID"];
            String _secid = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["seccionID"];
            String _canal = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["canal"];

            ZALLADOR.Objetos.Canal _cn = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.Canal>(_canal);


            if (string.IsNullOrEmpty(_fnid))
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro (funcionID).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.BadRequest);
            }
            if (string.IsNullOrEmpty(_secid))
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro (seccionID).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.BadRequest);
            }
            if (string.IsNullOrEmpty(_canal))
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro (canal).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.BadRequest);
            }

            int fnid = 0;
            try
            {
                Int32.TryParse(_fnid, out fnid);
            }
            catch
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 2002;
                er.Message = "el parametro (funcionID) tiene un formato errado.";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.BadRequest);
            }
            int secid = 0;
            try
            {
                // A non-numeric seccionID leaves secid at 0.
                Int32.TryParse(_secid, out secid);
            }
            catch
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 2002;
                er.Message = "el parametro (seccionID) tiene un formato errado.";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.BadRequest);
            }
            try
            {
                return manejador.DisponibilidadPuestos(fnid, secid, _cn);
            }
            catch (Exception e)
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 0;
                er.Message = e.Message;
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.NoContent);
            }
        }

        /// <summary>
        /// Returns a count from DemonioHandler.CantidadPuestos for one function, section and
        /// channel, after the same parameter checks as PuestosOcupados.
        /// </summary>
        [WebInvoke(UriTemplate = "PuestosDisponibles", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public int PuestosDisponibles(System.Collections.Specialized.NameValueCollection nvc)
        {
            String _fnid = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["funcionID"];
            String _secid = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["seccionID"];
            String _canal = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["canal"];

            ZALLADOR.Objetos.Canal _cn = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.Canal>(_canal);


            if (string.IsNullOrEmpty(_fnid))
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro (funcionID).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.BadRequest);
            }
            if (string.IsNullOrEmpty(_secid))
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro (seccionID).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.BadRequest);
            }
            if (string.IsNullOrEmpty(_canal))
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro (canal).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.BadRequest);
            }

            int fnid = 0;
            try
            {
                Int32.TryParse(_fnid, out fnid);
            }
            catch
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 2002;
                er.Message = "el parametro (funcionID) tiene un formato errado.";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.BadRequest);
            }
            int secid = 0;
            try
            {
                Int32.TryParse(_secid, out secid);
            }
            catch
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 2002;
                er.Message = "el parametro (seccionID) tiene un formato errado.";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.BadRequest);
            }
            try
            {
                return manejador.CantidadPuestos(fnid, secid, _cn);
            }
            catch (Exception e)
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 0;
                er.Message = e.Message;
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.NoContent);
            }
        }

        /// <summary>
        /// Returns web seat IDs. When function is "0" they are seats blocked at distribution level;
        /// otherwise the handler computes them from the function, zone name and web flag, passed on
        /// as raw strings.
        /// </summary>
        [WebGet(UriTemplate = "GetBlockedSeats?zone={zn}&function={fid}&isweb={web}&DistribucionId={disID}", ResponseFormat = WebMessageFormat.Json)]
        public string[] GetBlockedSeats(string zn, string fid, string web, string disID)
        {
            if (string.IsNullOrEmpty(fid))
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro (funcionID).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrEmpty(zn))
            {
                ZALLADOR.Objetos.Error er2 = new ZALLADOR.Objetos.Error();
                er2.Code = 2001;
                er2.Message = "Faltó definir el parametro (zonaNombre).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er2, HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrEmpty(web))
            {
                ZALLADOR.Objetos.Error er3 = new ZALLADOR.Objetos.Error();
                er3.Code = 2001;
                er3.Message = "Faltó definir el parametro (web).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er3, HttpStatusCode.BadRequest);
            }

            // DistribucionId is required only when function is exactly "0", because only that
            // branch needs it.
            if (string.IsNullOrEmpty(disID) && fid == "0")
            {
                ZALLADOR.Objetos.Error er3 = new ZALLADOR.Objetos.Error();
                er3.Code = 2001;
                er3.Message = "Faltó definir el parametro (DistribucionID).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er3, HttpStatusCode.BadRequest);
            }

            // The "0" branch reads blocks that have no FuncionID, meaning blocks attached to seats
            // rather than to a particular function, within the given distribution.
            if (fid == "0")
            {
                var db = new DatabaseDataContext();
                try
                {
                    List<string> result = new List<string>();
                    // The list always begins with "0", ahead of any seat ID. Example: two blocked
                    // seats A1 and A2 give ["0", "A1", "A2"], and no blocks gives ["0"].
                    result.Add("0");
                    // int.Parse throws on non-numeric text, and the catch below reports that as a
                    // code 0 fault.
                    int distribucionID = int.Parse(disID);

                    // Distinct keeps one entry per combination of block code, name and section, so
                    // a block code is queried again for each section it appears in.
                    var bloqueadosPorZona = db.Bloqueados.Where(bl => bl.FuncionID == null && bl.Puesto.Seccion.Zona.DistribucionID == distribucionID)
                        .Select(bl => new ZALLADOR.Objetos.Bloqueo
                        {
                            ID = bl.CodigoBloqueoID,
                            Nombre = bl.CodigoBloqueo.Nombre,
                            SeccionID = bl.Puesto.SeccionID
                        })
                        .Distinct().ToArray();

                    foreach (var bloqueo in bloqueadosPorZona)
                    {
                        // For one block code, collects the trimmed web IDs of its seats that have
                        // no function and belong to this distribution. Distinct removes repeats
                        // within that code only.
                        var puestos = db.Puestos.Join(db.Bloqueados, p => p.ID, bl => bl.PuestoID, (p, bl) => new { p, bl })
                            .Where(h => bloqueo.ID == h.bl.CodigoBloqueoID && h.bl.FuncionID == null && h.bl.Puesto.Seccion.Zona.DistribucionID == distribucionID).Select(h => h.p.IDPuestoWeb.Trim())
                            .Distinct().ToArray();
                        result.AddRange(puestos);
                    }

                    return result.ToArray();
                }
                catch (Exception e)
                {
                    ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                    er.Code = 0;
                    er.Message = e.Message;
                    throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.NoContent);
                }
                finally { db.Dispose(); }
            }

            try
            {
                // For any non-zero function the raw fid, zn and web strings are handed to the
                // handler unparsed.
                return manejador.DisponibilidadPuestosMapaWeb(fid, zn, web);
            }
            catch (Exception e)
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 0;
                er.Message = e.Message;
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, System.Net.HttpStatusCode.NoContent);
            }
        }

        /// <summary>
        /// Asks the handler to rebuild its base data for one function, passing true as the second
        /// argument. Returns true on success; any failure becomes a fault, so false is never
        /// returned.
        /// </summary>
        [WebGet(UriTemplate = "ActualizarBasePorFuncion?funcion={fid}", ResponseFormat = WebMessageFormat.Json)]
        public bool ActualizarBasePorFuncion(string fid)
        {
            if (string.IsNullOrEmpty(fid))
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro (funcionID).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.BadRequest);
            }

            try
            {
                var loggerActualizacionCalificaFecha = NLog.LogManager.GetCurrentClassLogger();
                // int.Parse throws for non-numeric fid, which the outer catch reports with code 0.
                var funcionId = int.Parse(fid);
                var fechaActualizacionTotal = Comun.ObtenerFechayHora();
                try
                {
                    manejador.ActualizarBasePorFuncion(funcionId, true);
                    return true;
                }
                catch (Exception e)
                {
                    // Logs the function ID before rethrowing. The outer catch then wraps the
                    // exception into the fault.
                    loggerActualizacionCalificaFecha.Error("ocurrio un error: funcionid =" + fid + "; mapa de la sala ejemplo");
                    throw e;
                }
            }
            catch (Exception e)
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 0;
                er.Message = e.Message;
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.NoContent);
            }
        }

        /// <summary>
        /// Builds the price legend (colour and price per sector) for a function. It first tries a
        /// culture-formatted path with currency symbols and falls back to plain amounts when that
        /// path throws.
        /// </summary>
        [WebGet(UriTemplate = "preciosLeyenda?function={fid}", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.DetailSector[] preciosLeyenda(string fid)
        {
            var cnx = new DatabaseDataContext();
            if (string.IsNullOrEmpty(fid))
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro (funcionID).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.BadRequest);
            }
            var funcionId = int.Parse(fid);
            // FirstOrDefault yields the type's default when the function does not exist, so the
            // price-hiding rule then does not apply.
            var fnTipoDesglose = cnx.Funcions.Where(f => f.ID == funcionId).Select(f => f.TipoDesglose).FirstOrDefault();

            try
            {
                CultureInfo _cultureInfo = null;
                try
                {
                    // Picks the first country linked to the function through FuncionCiudads. With
                    // none, pais is null, the next line throws, and control moves to the fallback
                    // below.
                    var pais = cnx.Pais.Join(cnx.FuncionCiudads, p => p.ID, fc => fc.PaisID, (p, fc) => new { p, fc }).Where(h => h.fc.FuncionID == funcionId).Select(h => h.p).FirstOrDefault();

                    // The culture comes from the country's ISO code and name through
                    // Comun.TryGetCurrencyCulture. CreateSpecificCulture throws for a name it does
                    // not know, which also triggers the fallback.
                    _cultureInfo = CultureInfo.CreateSpecificCulture(Comun.TryGetCurrencyCulture(pais.ISO, pais.Nombre));

                    // Amounts are ordered ascending and a null amount is shown as 0. Example: 1500
                    // becomes "1,500.00" with N2 when MostrarDecimales is set, or "1,500" with N0,
                    // under a culture that groups with commas.
                    var importes = cnx.ObtenerLeyenda(int.Parse(fid))
                        .OrderBy(ol => ol.monto)
                        .Select(ol => new DetailSector
                        {
                            Color = ol.color,
                            Price = (ol.monto ?? 0).ToString(pais.MostrarDecimales ? "N2" : "N0", _cultureInfo),
                            ISO = ol.iso
                        }).ToList().Distinct();

                    // importes is a deferred Distinct over a list that was already materialized,
                    // so this loop and the Select below see the same DetailSector objects. That is
                    // why the Symbol set here shows up in the result.
                    foreach (var tempItem in importes)
                    {
                        var moneda = "";
                        Comun.TryGetCurrencySymbol(tempItem.ISO, out moneda);
                        tempItem.Symbol = moneda;
                    }

                    // The result is rebuilt without ISO, and the price is blanked when the
                    // function's TipoDesglose is 1.
                    var result = importes.Select(x => new DetailSector { Color = x.Color, Price = fnTipoDesglose == 1 ? string.Empty : x.Price, Symbol = x.Symbol }).ToArray();

                    return result;
                }
                catch
                {
                    // Any failure in the formatted path is swallowed here, so the client still
                    // gets a legend from the plain path.
                    _cultureInfo = null;
                }

                // Calls ObtenerLeyenda again because the formatted attempt kept nothing. Amounts
                // are printed with ToString and no culture, no symbol is set, and a null amount
                // prints as an empty string.
                var q = (from ol in cnx.ObtenerLeyenda(int.Parse(fid))
                         select new DetailSector
                         {
                             Color = ol.color,
                             Price = // if fnTipoDesglose es 1 entonces ocultar los importes porque cada asiento ya tiene un importe
                                             fnTipoDesglose == 1 ?
                                                 string.Empty
                                                 :
                                                 ol.monto.ToString()

                         }
                         ).ToList();
                var tampList = q.Distinct();
                return tampList.ToArray();
            }
            catch (Exception e)
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 0;
                er.Message = e.Message;
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.NoContent);
            }
        }

        /// <summary>
        /// Lists, section by section, the stages of every section in a zone for one function. Each
        /// entry carries only the stage ID and name and its availability ID.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerEtapasPorZonaFuncion?zonaID={zid}&funcionid={fid}", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.Etapa[] ObtenerEtapasPorZonaFuncion(string zid, string fid)
        {

            if (string.IsNullOrEmpty(zid))
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro (zonaID).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.BadRequest);
            }
            if (string.IsNullOrEmpty(fid))
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro (funcionid).";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.BadRequest);
            }
            int zonaid = 0;
            try
            {
                Int32.TryParse(zid, out zonaid);
            }
            catch
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 2002;
                er.Message = "el parametro (zonaID) tiene un formato errado.";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.BadRequest);
            }
            int funcionID = 0;
            try
            {
                // A non-numeric zonaID or funcionid leaves the value at 0, and then no rows match.
                Int32.TryParse(fid, out funcionID);
            }
            catch
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 2002;
                er.Message = "el parametro (funcionid) tiene un formato errado.";
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.BadRequest);
            }
            var db = new DatabaseDataContext();

            try
            {
                var lista = new List<ZALLADOR.Objetos.Etapa>();
                // Section IDs are loaded first, and one stage query runs per section. The output
                // is grouped by section in the order the database returns them.
                var secciones = db.Seccions.Where(s => s.ZonaID == zonaid).Select(s => s.ID).ToList();
                foreach (int sid in secciones)
                {
                    var _eta = (from e in db.Etapas
                                join d in db.Disponibilidads on e.DisponibilidadID equals d.ID
                                where d.FuncionID == funcionID && d.SeccionID == sid
                                select new ZALLADOR.Objetos.Etapa
                                {
                                    ID = e.ID,
                                    Nombre = e.Nombre,
                                    DisponibilidadID = d.ID
                                }).ToList();
                    lista.AddRange(_eta);
                }
                // A zone without sections, or without stages for this function, yields an empty
                // array.
                return lista.ToArray();
            }
            catch (Exception e)
            {
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 0;
                er.Message = e.Message;
                throw new WebFaultException<ZALLADOR.Objetos.Error>(er, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Las zonas de la función con, en cada sección que tiene tipos de entrada a la venta ahora
        /// en la web, su disponibilidad vigente y esos tipos de entrada
        /// (SgbEntrada.ObtenerporZonaSeccionyFuncionWeb, que recibe el codigo).
        /// </summary>
        public ZALLADOR.Objetos.Zona[] ObtenerZonaSeccionTipoEntrada(string funcionID, string codigo)
        {
            return ObtenerZonaSeccionTipoEntrada(int.Parse(funcionID), false, codigo);
        }

        /// <summary>
        /// Como ObtenerZonaSeccionTipoEntrada, con los tipos de entrada de la taquilla.
        /// </summary>
        public ZALLADOR.Objetos.Zona[] ObtenerZonaSeccionTipoEntradaPorTaquilla(string funcionID)
        {
            return ObtenerZonaSeccionTipoEntrada(int.Parse(funcionID), true, null);
        }

        /// <summary>
        /// Shared by the two public variants: taquilla picks the box-office or web ticket-type
        /// lookup, and codigo is used only by the web one. There is no catch here, so exceptions
        /// reach the caller as they are.
        /// </summary>
        private ZALLADOR.Objetos.Zona[] ObtenerZonaSeccionTipoEntrada(int funcionID, bool taquilla, string codigo)
        {
            var db = new DatabaseDataContext();
            try
            {
                // The stored procedure receives the current date and time and the taquilla flag.
                // Only the distinct section IDs of its rows are kept, and they decide which
                // sections appear at all.
                int[] seccionesID = db.sp_ObtenerTiposdeEntrada(funcionID, Comun.ObtenerFechayHora(null), taquilla).Select(r => r.SeccionID).Distinct().ToArray();
                // Sections are sorted by zone Orden and then by section Peso before grouping.
                var secciones = (from s in db.Seccions
                                 join z in db.Zonas on s.ZonaID equals z.ID
                                 where seccionesID.Contains(s.ID)
                                 orderby z.Orden, s.Peso
                                 select new { s.ID, s.Nombre, s.Capacidad, Zona = z }).ToArray();
                // One SgbEntrada instance serves every section's ticket-type lookup in this call.
                var entradas = new SgbEntrada();
                // GroupBy keeps the order in which each zone first appears, so zones come out by
                // Orden with their sections by Peso. Each section triggers one availability call
                // on the handler and one ticket-type lookup, so cost grows with the number of
                // sections.
                return secciones.GroupBy(s => s.Zona.ID).Select(g => new ZALLADOR.Objetos.Zona
                {
                    ID = g.First().Zona.ID,
                    Nombre = g.First().Zona.Nombre,
                    Color = g.First().Zona.Color,
                    Orden = g.First().Zona.Orden,
                    Peso = g.First().Zona.Peso,
                    Numerada = g.First().Zona.Numerada,
                    ZonaWebID = g.First().Zona.ZonaWebID ?? 0,
                    DistribucionID = g.First().Zona.DistribucionID,
                    StatusID = g.First().Zona.StatusID,
                    seccionTipoentrada = g.Select(s => new SeccionTipoEntrada
                    {
                        SeccionID = s.ID,
                        SeccionNombre = s.Nombre,
                        CapacidadSeccion = s.Capacidad,
                        CantidadDisponible = manejador.Disponibilidad(funcionID, s.ID).CantidadDisponible,
                        tipoEntrada = taquilla
                            ? entradas.ObtenerporZonaSeccionyFuncionTaquilla(s.Zona.Nombre, s.Nombre, funcionID.ToString())
                            : entradas.ObtenerporZonaSeccionyFuncionWeb(s.Zona.Nombre, s.Nombre, funcionID.ToString(), codigo)
                    }).ToArray()
                }).ToArray();
            }
            finally
            {
                // The data context is disposed even when the procedure, the handler or a
                // ticket-type lookup throws.
                db.Dispose();
            }
        }
    }

}
