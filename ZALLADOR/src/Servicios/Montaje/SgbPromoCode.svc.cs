/*
 * Exposes HTTP endpoints with JSON responses for creating, reading and changing promo codes, and
 * the codes and per-function links (CodeFuncion rows) that belong to them. Each write endpoint
 * reads a JSON "Promocode" form field, opens its own data context, and runs every SubmitChanges
 * inside one explicit transaction that is committed at the end or rolled back in the catch, which
 * rethrows the failure as a WebFaultException carrying an Error. Dates arrive in the promo's time
 * zone and are stored through Comun.DateTimeWithOutZone; ObtenerPorID turns them back with
 * Comun.DateTimeWithZone. ActualizarPromocode edits a promo in place and reports the changes as
 * history, while Actualizar closes the existing promo and copies it, with its codes, into a new
 * row. RandomString supplies the random six-character codes used by Agregar and prueba2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;
using System.Collections.Specialized;
using ZALLADOR.Objetos;
using ZALLADOR.Model;
using System.Data.Linq.SqlClient;
using Newtonsoft.Json;
using System.Net;
using System.Data;
using System.Security.Cryptography;
using HistorialDeCambio = ZALLADOR.Objetos.HistorialDeCambio;


namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// PerCall gives every request a fresh instance, so nothing set on an instance survives between
    /// requests; the single field comes from a static GetInstance call.
    /// </summary>
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbPromoCode
    {
        /// <summary>
        /// Used only by ActualizarPromocode, which passes it the collected change history after the
        /// commit succeeds.
        /// </summary>
        private DemonioHandler manejador = DemonioHandler.GetInstance();

        #region Actualizar
        /// <summary>
        /// Updates an existing promo in place. Only PorFecha, the four dates, Taquilla and Web are
        /// compared and copied; any other property in the payload, such as Descripcion or Valor, is
        /// ignored here. Returns true or throws.
        /// </summary>
        [WebInvoke(UriTemplate = "ActualizarPromocode", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool ActualizarPromocode(NameValueCollection nvc)
        {
            // A null collection, a collection without keys, or a missing or empty "Promocode"
            // value all end in error 2001 with status 400 before any database work starts.
            string peticion = nvc == null || nvc.HasKeys() == false ? string.Empty : nvc["Promocode"];
            if (string.IsNullOrEmpty(peticion) == true)
            {
                Error er = new Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro\u00A0(Promocode).";
                throw new WebFaultException<Error>(er, HttpStatusCode.BadRequest);
            }

            // Deserialization runs outside the try block, so a malformed payload fails before a
            // connection is opened and is not turned into an Error by the catch below.
            ZALLADOR.Objetos.PromoCode promo = JsonConvert.DeserializeObject<ZALLADOR.Objetos.PromoCode>(peticion);

            DatabaseDataContext dc = new DatabaseDataContext();
            // Shared by every history entry made in this call, so all changes from one request
            // carry the same timestamp.
            DateTime fechamodificacion = Comun.ObtenerFechayHora();
            TimeSpan offset = Comun.ObtenerOffset();
            DateTime now = DateTime.Now;
            List<string> l = new List<string>();

            try
            {
                List<HistorialDeCambio> l_histo = new List<HistorialDeCambio>();
                bool banderaHistoria = false;
                // Opening the connection explicitly and assigning the transaction makes every
                // SubmitChanges below run in one transaction.
                dc.Connection.Open();
                dc.Transaction = dc.Connection.BeginTransaction();

                // The promo is found by the ID in the payload, and the time zone used for every
                // conversion below is the one already stored on that promo, not the TimeZoneID in
                // the payload. TimeZoneID itself is never updated here.
                ZALLADOR.Model.PromoCode temp = dc.PromoCodes.Where(pc1 => pc1.ID == promo.ID).FirstOrDefault();
                string templ = dc.TimeZones.Where(tmz => tmz.ID == temp.TimeZoneID).Select(tmz => tmz.Nombre).FirstOrDefault();
                // Each of the seven blocks below follows one pattern: compare the stored value
                // with the incoming one, and on a difference set banderaHistoria, record the old
                // and new values as strings (StatusID 19, table "Promocode", the caller's
                // UsuarioID), then assign the new value.
                if (temp.PorFecha != promo.PorFecha)
                {
                    banderaHistoria = true;
                    HistorialDeCambio his = new HistorialDeCambio()
                    {
                        DatoNuevo = promo.PorFecha.ToString(),
                        Campo = "PorFecha",
                        DatoAnterior = temp.PorFecha.ToString(),
                        Fecha = fechamodificacion,
                        StatusID = 19,
                        Tabla = "Promocode",
                        TablaRegistrioID = promo.ID,
                        UsuarioID = promo.UsuarioID
                    };

                    l_histo.Add(his);
                    temp.PorFecha = promo.PorFecha;
                }

                // The incoming date is converted into stored form before the comparison, so
                // sending the same instant again produces no history entry.
                if (temp.FechaInicio != Comun.DateTimeWithOutZone(promo.FechaInicio, TimeZoneInfo.FindSystemTimeZoneById(templ)))
                {
                    banderaHistoria = true;
                    HistorialDeCambio his = new HistorialDeCambio()
                    {
                        DatoNuevo = Comun.DateTimeWithOutZone(promo.FechaInicio, TimeZoneInfo.FindSystemTimeZoneById(templ)).ToString(),
                        Campo = "FechaInicio",
                        DatoAnterior = temp.FechaInicio.ToString(),
                        Fecha = fechamodificacion,
                        StatusID = 19,
                        Tabla = "Promocode",
                        TablaRegistrioID = promo.ID,
                        UsuarioID = promo.UsuarioID
                    };

                    l_histo.Add(his);
                    temp.FechaInicio = Comun.DateTimeWithOutZone(promo.FechaInicio, TimeZoneInfo.FindSystemTimeZoneById(templ));
                }

                if (temp.FechaFin != Comun.DateTimeWithOutZone(promo.FechaFin, TimeZoneInfo.FindSystemTimeZoneById(templ)))
                {
                    banderaHistoria = true;
                    HistorialDeCambio his = new HistorialDeCambio()
                    {
                        DatoNuevo = Comun.DateTimeWithOutZone(promo.FechaFin, TimeZoneInfo.FindSystemTimeZoneById(templ)).ToString(),
                        Campo = "FechaFin",
                        DatoAnterior = temp.FechaFin.ToString(),
                        Fecha = fechamodificacion,
                        StatusID = 19,
                        Tabla = "Promocode",
                        TablaRegistrioID = promo.ID,
                        UsuarioID = promo.UsuarioID
                    };

                    l_histo.Add(his);
                    temp.FechaFin = Comun.DateTimeWithOutZone(promo.FechaFin, TimeZoneInfo.FindSystemTimeZoneById(templ));
                }

                // The stored taquilla dates are nullable. A stored null never equals the converted
                // incoming value, so it is always recorded as a change. Unlike Agregar, a
                // default(DateTime) payload value is converted and stored here rather than
                // becoming null.
                if (temp.FechaInicioTaquilla != Comun.DateTimeWithOutZone(promo.FechaInicioTaquilla, TimeZoneInfo.FindSystemTimeZoneById(templ)))
                {
                    banderaHistoria = true;
                    HistorialDeCambio his = new HistorialDeCambio()
                    {
                        DatoNuevo = Comun.DateTimeWithOutZone(promo.FechaInicioTaquilla, TimeZoneInfo.FindSystemTimeZoneById(templ)).ToString(),
                        Campo = "FechaInicioTaquilla",
                        DatoAnterior = temp.FechaInicioTaquilla.ToString(),
                        Fecha = fechamodificacion,
                        StatusID = 19,
                        Tabla = "Promocode",
                        TablaRegistrioID = promo.ID,
                        UsuarioID = promo.UsuarioID
                    };

                    l_histo.Add(his);
                    temp.FechaInicioTaquilla = Comun.DateTimeWithOutZone(promo.FechaInicioTaquilla, TimeZoneInfo.FindSystemTimeZoneById(templ));
                }

                if (temp.FechaFinTaquilla != Comun.DateTimeWithOutZone(promo.FechaFinTaquilla, TimeZoneInfo.FindSystemTimeZoneById(templ)))
                {
                    banderaHistoria = true;
                    HistorialDeCambio his = new HistorialDeCambio()
                    {
                        DatoNuevo = Comun.DateTimeWithOutZone(promo.FechaFinTaquilla, TimeZoneInfo.FindSystemTimeZoneById(templ)).ToString(),
                        Campo = "FechaFinTaquilla",
                        DatoAnterior = temp.FechaFinTaquilla.ToString(),
                        Fecha = fechamodificacion,
                        StatusID = 19,
                        Tabla = "Promocode",
                        TablaRegistrioID = promo.ID,
                        UsuarioID = promo.UsuarioID
                    };

                    l_histo.Add(his);
                    temp.FechaFinTaquilla = Comun.DateTimeWithOutZone(promo.FechaFinTaquilla, TimeZoneInfo.FindSystemTimeZoneById(templ));
                }

                if (temp.Taquilla != promo.Taquilla)
                {
                    banderaHistoria = true;
                    HistorialDeCambio his = new HistorialDeCambio()
                    {
                        DatoNuevo = promo.Taquilla.ToString(),
                        Campo = "Taquilla",
                        DatoAnterior = temp.Taquilla.ToString(),
                        Fecha = fechamodificacion,
                        StatusID = 19,
                        Tabla = "Promocode",
                        TablaRegistrioID = promo.ID,
                        UsuarioID = promo.UsuarioID
                    };

                    l_histo.Add(his);
                    temp.Taquilla = promo.Taquilla;
                }

                if (temp.Web != promo.Web)
                {
                    banderaHistoria = true;
                    HistorialDeCambio his = new HistorialDeCambio()
                    {
                        DatoNuevo = promo.Web.ToString(),
                        Campo = "Web",
                        DatoAnterior = temp.Web.ToString(),
                        Fecha = fechamodificacion,
                        StatusID = 19,
                        Tabla = "Promocode",
                        TablaRegistrioID = promo.ID,
                        UsuarioID = promo.UsuarioID
                    };

                    l_histo.Add(his);
                    temp.Web = promo.Web;
                }
                // Both branches submit and commit. The history is handed to the handler only after
                // Commit, so entries are sent only for changes that are already saved.
                if (banderaHistoria)
                {
                    dc.SubmitChanges();
                    dc.Transaction.Commit();
                    //Agregando la bitacora por el cambio que se acaba de hacer 
                    manejador.HistoriaDeCambios(l_histo.ToArray());
                }
                else
                {
                    dc.SubmitChanges();
                    dc.Transaction.Commit();
                }

                // Returns true even when no field differed.
                return true;
            }
            catch (Exception e)
            {
                // Any failure inside the try block is rolled back and rethrown as Error code 0
                // with the exception's message and HTTP status 204.
                dc.Transaction.Rollback();
                Error er = new Error();
                er.Code = 0;
                er.Message = e.Message;
                throw new WebFaultException<Error>(er, HttpStatusCode.NoContent);
            }
            finally
            {
                // Runs on every exit path, including the successful return, so the connection
                // opened above is always closed and the context disposed.
                dc.Transaction = null;
                dc.Connection.Close();
                dc.Dispose();
            }
        }
        #endregion Actualizar

        #region Agregar
        /// <summary>
        /// Inserts a new promo, then two kinds of codes. Codes in Generar are random and created
        /// per function; codes in Codigos are taken as given. Each code gets CodeFuncion rows
        /// linking it to functions. All of it is committed together or not at all.
        /// </summary>
        [WebInvoke(UriTemplate = "Agregar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool Agregar(NameValueCollection nvc)
        {
            string peticion = nvc == null || nvc.HasKeys() == false ? string.Empty : nvc["Promocode"];
            if (string.IsNullOrEmpty(peticion) == true)
            {
                Error er = new Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro\u00A0(Promocode).";
                throw new WebFaultException<Error>(er, HttpStatusCode.BadRequest);
            }
            ZALLADOR.Objetos.PromoCode promo = JsonConvert.DeserializeObject<ZALLADOR.Objetos.PromoCode>(peticion);

            DatabaseDataContext dc = new DatabaseDataContext();
            DateTime fechamodificacion = Comun.ObtenerFechayHora();
            TimeSpan offset = Comun.ObtenerOffset();
            DateTime now = DateTime.Now;
            List<string> l = new List<string>();

            try
            {
                dc.Connection.Open();
                dc.Transaction = dc.Connection.BeginTransaction();

                // First() throws when the TimeZoneID has no row; the catch then rolls back and
                // reports it as Error code 0.
                string tempZones = dc.TimeZones.Where(c => c.ID == promo.TimeZoneID).Select(c => c.Nombre).First();
                ZALLADOR.Model.PromoCode pushProm = new ZALLADOR.Model.PromoCode();
                pushProm.PorFecha = promo.PorFecha;
                pushProm.FechaFin = Comun.DateTimeWithOutZone(promo.FechaFin, TimeZoneInfo.FindSystemTimeZoneById(tempZones));
                pushProm.FechaInicio = Comun.DateTimeWithOutZone(promo.FechaInicio, TimeZoneInfo.FindSystemTimeZoneById(tempZones));
                pushProm.Descripcion = promo.Descripcion;
                pushProm.CantidadMaxima = promo.CantidadMaxima;
                pushProm.MontoAplicar = promo.MontoAplicar;
                pushProm.Valor = promo.Valor;
                pushProm.TimeZoneID = promo.TimeZoneID;
                // The payload calls this flag Porcentaje; the table column is EsPorcentual.
                pushProm.EsPorcentual = promo.Porcentaje;
                pushProm.FechaRegistro = fechamodificacion;
                pushProm.Taquilla = promo.Taquilla;
                pushProm.Web = promo.Web;
                // default(DateTime) (0001-01-01) in the payload means "not set" and is stored as
                // null. FechaInicio and FechaFin are always converted and get no such check.
                pushProm.FechaInicioTaquilla = promo.FechaInicioTaquilla != new DateTime() ? Comun.DateTimeWithOutZone(promo.FechaInicioTaquilla, TimeZoneInfo.FindSystemTimeZoneById(tempZones)) : (DateTime?)null;
                pushProm.FechaFinTaquilla = promo.FechaFinTaquilla != new DateTime() ? Comun.DateTimeWithOutZone(promo.FechaFinTaquilla, TimeZoneInfo.FindSystemTimeZoneById(tempZones)) : (DateTime?)null;

                dc.PromoCodes.InsertOnSubmit(pushProm);
                // Submitted before any child row is built, because every Code row below references
                // pushProm.ID.
                dc.SubmitChanges();

                // For each GenerarCodigos item, Cantidad rounds are made, and each round creates
                // one new code for every function listed. For example, Cantidad 3 with 2 functions
                // yields 6 codes, each linked to exactly one function.
                if (promo.Generar != null)
                {
                    //Generar los codigos a apartir de los generales
                    foreach (GenerarCodigos item in promo.Generar)
                    {
                        for (int i = 0; i < item.Cantidad; i++)
                        {
                            string t = string.Empty;

                            foreach (ZALLADOR.Objetos.CodeFuncion j in item.CodigosFuncionGenerar)
                            {
                                // l grows across the whole request. It holds the codes already
                                // linked to this function in the database plus every code
                                // generated so far, and Except(l) avoids adding any code twice. A
                                // new code is checked for uniqueness only against this list.
                                l.AddRange(dc.CodeFuncions.Where(cf1 => j.FuncionID == cf1.FuncionID).Select(cf1 => cf1.Code.Code1).ToList().Except(l).ToList());
                                // Draws 6-character codes until one is not in l; there are 36^6 =
                                // 2,176,782,336 possible codes.
                                do
                                {
                                    t = RandomString(6);
                                } while (l.Where(x => x == t).Count() > 0);
                                // Recorded immediately so later rounds and functions in this
                                // request cannot draw the same code.
                                l.Add(t);
                                ZALLADOR.Model.Code push = new ZALLADOR.Model.Code();
                                push.PromoCodeID = pushProm.ID;
                                push.Code1 = t;
                                dc.Codes.InsertOnSubmit(push);
                                // Submitted per code so the CodeFuncion row below can take
                                // push.ID.
                                dc.SubmitChanges();

                                ZALLADOR.Model.CodeFuncion ft = new ZALLADOR.Model.CodeFuncion();
                                ft.CodesID = push.ID;
                                ft.FuncionID = j.FuncionID;
                                // A new link starts with a use count of 0 and StatusID 1, the
                                // values Actualizar later filters on when it carries links over.
                                ft.Contador = 0;
                                ft.StatusID = 1;
                                // FechaInactivo gets the current UTC instant, passed through the
                                // promo's zone conversion like the other stored dates.
                                ft.FechaInactivo = Comun.DateTimeWithOutZone(DateTime.UtcNow, TimeZoneInfo.FindSystemTimeZoneById(tempZones));
                                dc.CodeFuncions.InsertOnSubmit(ft);
                                dc.SubmitChanges();
                            }
                        }
                    }
                }

                // Caller-supplied codes are stored verbatim and linked to each function in their
                // CodigosFuncion. They are not checked against l or against existing codes.
                if (promo.Codigos != null)
                {
                    foreach (ZALLADOR.Objetos.Code item in promo.Codigos)
                    {
                        ZALLADOR.Model.Code push = new ZALLADOR.Model.Code();
                        push.Code1 = item.Codigo;
                        push.PromoCodeID = pushProm.ID;
                        dc.Codes.InsertOnSubmit(push);
                        dc.SubmitChanges();
                        foreach (ZALLADOR.Objetos.CodeFuncion i in item.CodigosFuncion)
                        {
                            ZALLADOR.Model.CodeFuncion ft = new ZALLADOR.Model.CodeFuncion();
                            ft.CodesID = push.ID;
                            ft.FuncionID = i.FuncionID;
                            ft.Contador = 0;
                            ft.StatusID = 1;
                            ft.FechaInactivo = Comun.DateTimeWithOutZone(DateTime.UtcNow, TimeZoneInfo.FindSystemTimeZoneById(tempZones));
                            dc.CodeFuncions.InsertOnSubmit(ft);
                            dc.SubmitChanges();
                        }
                    }
                }

                // The single commit covers the promo and every code and link inserted above.
                dc.Transaction.Commit();
                return true;
            }
            catch (Exception e)
            {
                dc.Transaction.Rollback();
                Error er = new Error();
                er.Code = 0;
                er.Message = e.Message;
                throw new WebFaultException<Error>(er, HttpStatusCode.NoContent);
            }
            finally
            {
                dc.Transaction = null;
                dc.Connection.Close();
                dc.Dispose();
            }
        }
        #endregion Agregar

        #region ObtenerPorID
        /// <summary>
        /// Returns one promo with its stored dates converted back into its own time zone, plus the
        /// strings of its codes; the codes' function links are not included.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerPorID?id={id}", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.PromoCode ObtenerPorID(string id)
        {
            if (string.IsNullOrEmpty(id) == true)
            {
                Error er = new Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro\u00A0(Promocode).";
                throw new WebFaultException<Error>(er, HttpStatusCode.BadRequest);
            }

            DateTime now = DateTime.UtcNow;
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                List<ZALLADOR.Objetos.PromoCode> l = new List<ZALLADOR.Objetos.PromoCode>();
                // The inner join drops a promo whose TimeZoneID has no matching row, so such a
                // promo gives the same null result as an unknown ID. A non-numeric id makes
                // int.Parse throw inside the try block, and that failure is reported as Error code
                // 0.
                var tempo = from pc in db.PromoCodes
                            join tz in db.TimeZones
                                on pc.TimeZoneID equals tz.ID
                            where pc.ID == int.Parse(id)
                            select new { pc, tz = tz };

                // A null taquilla date comes back as default(DateTime), which is the same "not
                // set" value Agregar and Actualizar turn back into null on write, so the value
                // survives a round trip.
                ZALLADOR.Objetos.PromoCode g = tempo.Select(x => new ZALLADOR.Objetos.PromoCode()
                {
                    ID = x.pc.ID,
                    Descripcion = x.pc.Descripcion,
                    PorFecha = x.pc.PorFecha,
                    FechaInicio = Comun.DateTimeWithZone(x.pc.FechaInicio, TimeZoneInfo.FindSystemTimeZoneById(x.tz.Nombre)),
                    FechaFin = Comun.DateTimeWithZone(x.pc.FechaFin, TimeZoneInfo.FindSystemTimeZoneById(x.tz.Nombre)),
                    FechaInicioTaquilla = x.pc.FechaInicioTaquilla != null ? Comun.DateTimeWithZone(x.pc.FechaInicioTaquilla.Value, TimeZoneInfo.FindSystemTimeZoneById(x.tz.Nombre)) : new DateTime(),
                    FechaFinTaquilla = x.pc.FechaFinTaquilla != null ? Comun.DateTimeWithZone(x.pc.FechaFinTaquilla.Value, TimeZoneInfo.FindSystemTimeZoneById(x.tz.Nombre)) : new DateTime(),
                    Taquilla = x.pc.Taquilla,
                    Web = x.pc.Web,
                    Porcentaje = x.pc.EsPorcentual,
                    Valor = x.pc.Valor,
                    MontoAplicar = x.pc.MontoAplicar,
                    CantidadMaxima = x.pc.CantidadMaxima,
                    TimeZoneID = x.pc.TimeZoneID,
                    Codigos = db.Codes.Where(c => c.PromoCodeID == x.pc.ID).Select(c => new ZALLADOR.Objetos.Code() { Codigo = c.Code1 }).ToArray()
                }).FirstOrDefault();


                // Null when no row matched (FirstOrDefault).
                return g;
            }
            catch (Exception e)
            {
                Error er = new Error();
                er.Code = 0;
                er.Message = e.Message;
                throw new WebFaultException<Error>(er, HttpStatusCode.NoContent);
            }
            finally
            {
                // No connection or transaction was opened explicitly here, so only disposal is
                // needed.
                db.Dispose();
            }
        }
        #endregion ObtenerPorID

        #region Actualizar
        /// <summary>
        /// Replaces a promo with a new version instead of editing it. The old row gets an end date
        /// and PorFecha true; a new row is built from the payload; every old code is copied onto
        /// the new row, and its function links are moved or copied according to their use count.
        /// </summary>
        [WebInvoke(UriTemplate = "Actualizar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool Actualizar(NameValueCollection nvc)
        {
            string peticion = nvc == null || nvc.HasKeys() == false ? string.Empty : nvc["Promocode"];
            if (string.IsNullOrEmpty(peticion) == true)
            {
                Error er = new Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro\u00A0(Promocode).";
                throw new WebFaultException<Error>(er, HttpStatusCode.BadRequest);
            }

            ZALLADOR.Objetos.PromoCode promo = JsonConvert.DeserializeObject<ZALLADOR.Objetos.PromoCode>(peticion);

            DatabaseDataContext dc = new DatabaseDataContext();
            DateTime fechamodificacion = Comun.ObtenerFechayHora();
            TimeSpan offset = Comun.ObtenerOffset();
            DateTime now = DateTime.Now;
            List<string> l = new List<string>();

            try
            {
                dc.Connection.Open();
                dc.Transaction = dc.Connection.BeginTransaction();
                // Here the zone comes from the payload's TimeZoneID (First() throws if it is
                // unknown), whereas ActualizarPromocode uses the zone stored on the promo.
                string templ = dc.TimeZones.Where(c => c.ID == promo.TimeZoneID).Select(c => c.Nombre).First();

                ZALLADOR.Model.PromoCode temp = dc.PromoCodes.Where(pc1 => pc1.ID == promo.ID).FirstOrDefault();

                var toInact = temp.Codes.Join(dc.CodeFuncions, tt => tt.ID, cf => cf.CodesID, (tt, cf) => new { tt, cf }).Where(a => a.cf.Contador != 0).Select(a => a.cf).ToList();
                // The old row's end date becomes the current UTC instant and PorFecha is set true;
                // this is submitted before the replacement is built.
                temp.FechaFin = DateTime.UtcNow;
                temp.PorFecha = true;
                dc.SubmitChanges();

                ZALLADOR.Model.PromoCode pushProm = new ZALLADOR.Model.PromoCode();
                pushProm.PorFecha = promo.PorFecha;
                pushProm.FechaFin = Comun.DateTimeWithOutZone(promo.FechaFin, TimeZoneInfo.FindSystemTimeZoneById(templ));
                pushProm.FechaInicio = Comun.DateTimeWithOutZone(promo.FechaInicio, TimeZoneInfo.FindSystemTimeZoneById(templ));
                pushProm.Descripcion = promo.Descripcion;
                pushProm.CantidadMaxima = promo.CantidadMaxima;
                pushProm.MontoAplicar = promo.MontoAplicar;
                pushProm.Valor = promo.Valor;
                pushProm.TimeZoneID = promo.TimeZoneID;
                pushProm.EsPorcentual = promo.Porcentaje;
                pushProm.FechaRegistro = fechamodificacion;
                pushProm.Taquilla = promo.Taquilla;
                pushProm.Web = promo.Web;
                pushProm.FechaInicioTaquilla = promo.FechaInicioTaquilla != new DateTime() ? Comun.DateTimeWithOutZone(promo.FechaInicioTaquilla, TimeZoneInfo.FindSystemTimeZoneById(templ)) : (DateTime?)null;
                pushProm.FechaFinTaquilla = promo.FechaFinTaquilla != new DateTime() ? Comun.DateTimeWithOutZone(promo.FechaFinTaquilla, TimeZoneInfo.FindSystemTimeZoneById(templ)) : (DateTime?)null;
                dc.PromoCodes.InsertOnSubmit(pushProm);

                // Submitted so that pushProm.ID exists for the copied codes below.
                dc.SubmitChanges();

                // Walks the old promo's codes. Each is re-inserted with the same string under the
                // new promo, then its links are handled in two passes.
                foreach (var item in temp.Codes)
                {
                    ZALLADOR.Model.Code push = new ZALLADOR.Model.Code();
                    push.Code1 = item.Code1;
                    push.PromoCodeID = pushProm.ID;
                    dc.Codes.InsertOnSubmit(push);
                    dc.SubmitChanges();

                    // Materialized first so each loop runs over a fixed list while rows are
                    // deleted, inserted and submitted inside it.
                    var altfunc = item.CodeFuncions.Where(y => y.Contador == 0).ToList();
                    foreach (var j in altfunc)
                    {
                        ZALLADOR.Model.CodeFuncion funcd = new ZALLADOR.Model.CodeFuncion();
                        funcd.CodesID = push.ID;
                        funcd.FuncionID = j.FuncionID;
                        funcd.Contador = j.Contador;
                        funcd.StatusID = j.StatusID;
                        funcd.FechaInactivo = DateTime.UtcNow;
                        // Links that were never used (Contador 0) are moved: the old link is
                        // deleted and a copy with the same function, count and status is created
                        // on the new code.
                        dc.CodeFuncions.DeleteOnSubmit(j);
                        dc.CodeFuncions.InsertOnSubmit(funcd);

                        dc.SubmitChanges();
                    }
                    // Used links that are still at StatusID 1 are copied with their count onto the
                    // new code, and the old link stays but is set to StatusID 2. For example,
                    // links A (0 uses), B (5 uses, status 1) and C (3 uses, status 2) end as: A
                    // only on the new code, B on both with the old one at 2, and C only on the old
                    // code.
                    altfunc = item.CodeFuncions.Where(y => y.Contador != 0 && y.StatusID == 1).ToList();
                    foreach (var j in altfunc)
                    {
                        ZALLADOR.Model.CodeFuncion funcd = new ZALLADOR.Model.CodeFuncion();
                        funcd.CodesID = push.ID;
                        funcd.FuncionID = j.FuncionID;
                        funcd.Contador = j.Contador;
                        funcd.StatusID = j.StatusID;
                        funcd.FechaInactivo = DateTime.UtcNow;
                        dc.CodeFuncions.InsertOnSubmit(funcd);
                        j.StatusID = 2;
                        dc.SubmitChanges();

                    }

                }

                // One commit covers closing the old promo, inserting the new one and all the code
                // and link changes.
                dc.Transaction.Commit();
                return true;
            }
            catch (Exception e)
            {
                dc.Transaction.Rollback();
                Error er = new Error();
                er.Code = 0;
                er.Message = e.Message;
                throw new WebFaultException<Error>(er, HttpStatusCode.NoContent);
            }
            finally
            {
                dc.Transaction = null;
                dc.Connection.Close();
                dc.Dispose();
            }
        }
        #endregion Actualizar

        #region Extra
        /// <summary>
        /// Returns a random string of the requested length. A non-numeric n throws from int.Parse,
        /// a negative n throws from Enumerable.Repeat, and 0 gives an empty string. The catch
        /// rethrows the exception unchanged.
        /// </summary>
        [WebGet(UriTemplate = "prueba?num={n}", ResponseFormat = WebMessageFormat.Json)]
        public string prueba(string n)
        {
            try
            {
                return RandomString(int.Parse(n));
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Inserts n new 6-character codes into CodigoTickets, checking each against the table
        /// before it is inserted, and returns n as received. No explicit transaction is used, so
        /// each SubmitChanges commits on its own, and a failure partway through keeps the codes
        /// inserted before it.
        /// </summary>
        [WebGet(UriTemplate = "prueba2?num={n}", ResponseFormat = WebMessageFormat.Json)]
        public string prueba2(string n)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {

                db.Connection.Open();
                int tn = int.Parse(n);
                for (int i = 0; i < tn; i++)
                {
                    bool itera = true;
                    string txt = string.Empty;

                    while (itera)
                    {
                        txt = RandomString(6);
                        var cd = db.CodigoTickets.Where(ct => ct.Codigo == txt).FirstOrDefault();
                        // A code counts as free when no row has it, or when the row found has ID
                        // 0.
                        if(cd == null || (cd != null && cd.ID == 0) )
                        {
                            itera = false;
                        }
                    }
                    CodigoTicket ticket = new CodigoTicket()
                    {
                        Codigo = txt
                    };
                    db.CodigoTickets.InsertOnSubmit(ticket);
                    db.SubmitChanges();

                }
                return n;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                db.Connection.Close();
                db.Dispose();
            }
        }
        #endregion


        #region Generar Codigos
        /// <summary>
        /// Builds length characters, each chosen from the 36-symbol alphabet through NextIndex. A
        /// new cryptographic generator is created for each call and disposed when the string is
        /// done.
        /// </summary>
        public static string RandomString(int length)
        {
            const string chars = @"ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                return new string(Enumerable.Repeat(chars, length).Select(s => s[NextIndex(random, s.Length)]).ToArray());
            }
        }

        /// <summary>
        /// Unbiased index in [0, max) by rejection sampling, valid for max from 1 to 256. With max
        /// 36: limit = 256 - (256 % 36) = 256 - 4 = 252, so byte values 252 to 255 are redrawn, and
        /// the remaining 252 values map 7 to each index.
        /// </summary>
        private static int NextIndex(RandomNumberGenerator random, int max)
        {
            byte[] buffer = new byte[1];
            int limit = 256 - (256 % max);
            do
            {
                random.GetBytes(buffer);
            } while (buffer[0] >= limit);
            return buffer[0] % max;
        }
        #endregion Generar Codigos
    }
}
