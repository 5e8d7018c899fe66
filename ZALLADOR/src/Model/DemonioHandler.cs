/*
 * Carries out ticketing database operations on a single shared DemonioHandler: change history,
 * reservation creation and repricing, membership ticket holds and their expiry, sale-stage
 * availability rollover, refunds, carousel date clipping, block removal, producer withdrawals, and
 * matching digital invoice numbers. Each method builds its own LINQ to SQL DatabaseDataContext.
 * Many of them open its connection, assign a transaction, call SubmitChanges one or more times and
 * commit, then roll back in catch and close and dispose the context in finally. Methods that
 * change seats, stock or sales take one of the private lock objects, so calls sharing that object
 * run one at a time in this process. On failure some methods return false or null, and others
 * rethrow.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Data.SqlClient;
using System.Data.Linq;
using System.Data.Common;
using System.Security.Cryptography;
using System.Net.Mail;
using System.Xml.Serialization;
using System.Data.Linq.SqlClient;
using NLog;
using ZALLADOR.Objetos;
using ZALLADOR.Utilities;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using ZALLADOR.Servicios.Montaje;
using ZALLADOR.Http.Responses.FacturacionDigital;

namespace ZALLADOR.Model
{
    public partial class DemonioHandler
    {
        /// <summary>
        /// The one instance handed out by GetInstance, created when the type initializes. The lock
        /// objects below are instance fields, so they only serialize callers that go through this
        /// shared instance.
        /// </summary>
        private static readonly DemonioHandler instance = new DemonioHandler();
        
        /// <summary>
        /// Lock held by every reservation-creating method, ActualizarReservacion,
        /// CrearReservacionMembresia and Reintegro. Because of it, those calls never overlap within
        /// this process.
        /// </summary>
        private Object lockState = new Object();
        /// <summary>
        /// Lock held by DevolverMembresias and EliminarBloqueo.
        /// </summary>
        private Object dispState = new Object();
        private Object dispPuestoState = new Object();
        /// <summary>
        /// Lock held by Retiro and RetiroBloqueo. Those two take only this lock, so a withdrawal
        /// does not wait on calls that lock lockState.
        /// </summary>
        private Object retiroState = new Object();
        private Object ventaState = new Object();
                
        /// <summary>
        /// Returns the shared instance. Callers must use it rather than a new object for the lock
        /// fields to coordinate them.
        /// </summary>
        public static DemonioHandler GetInstance()
        {
            return instance;
        }

        #region DEMONIO DE: HISTORIA DE CAMBIOS

        /// <summary>
        /// Copies each incoming change record into a database HistorialDeCambio entity and inserts
        /// the whole batch in one transaction. Returns true after commit. On any exception it rolls
        /// back, discards the exception and returns false, so a batch is stored entirely or not at
        /// all. An empty array commits nothing and returns true. A null array throws inside the
        /// try, which ends in rollback and false.
        /// </summary>
        public Boolean HistoriaDeCambios(ZALLADOR.Objetos.HistorialDeCambio[] hdc)
        {
            DatabaseDataContext dbc = new DatabaseDataContext();
            dbc.Connection.Open();
            // Assigning the transaction to dbc.Transaction makes the later SubmitChanges run
            // inside it. Nothing becomes permanent until Commit.
            dbc.Transaction = dbc.Connection.BeginTransaction();
            // Taken once, so every row of the batch gets the same Fecha. It uses DateTime.UtcNow,
            // whereas the other methods here use Comun.ObtenerFechayHora.
            DateTime now = DateTime.UtcNow;
            try
            {
                foreach (ZALLADOR.Objetos.HistorialDeCambio h in hdc)
                {
                    // Resolves to the database entity of this namespace, which the InsertOnSubmit
                    // below accepts. It is not the ZALLADOR.Objetos type received as input.
                    HistorialDeCambio hs = new HistorialDeCambio()
                    {
                        DatoNuevo = h.DatoNuevo,
                        Campo = h.Campo,
                        DatoAnterior = h.DatoAnterior,
                        Fecha = now,
                        StatusID = h.StatusID,
                        Tabla = h.Tabla,
                        TablaRegistrioID = h.TablaRegistrioID,
                        UsuarioID = h.UsuarioID
                    };

                    dbc.HistorialDeCambios.InsertOnSubmit(hs);
                }

                // One SubmitChanges sends all pending inserts together within the open
                // transaction.
                dbc.SubmitChanges();

                dbc.Transaction.Commit();

                return true;
            }
            catch (Exception ex)
            {
                // The exception is dropped, so false is the caller's only sign of failure.
                dbc.Transaction.Rollback();
                return false;
            }
            finally
            {
                // The transaction is detached from the context before the connection is closed and
                // the context disposed, so the context is not left pointing at a finished
                // transaction.
                dbc.Transaction = null;
                dbc.Connection.Close();
                dbc.Dispose();
            }
        }

        #endregion

        #region DEMONIO DE: RESERVACION

        /// <summary>
        /// Validates the sales channel and then hands the tickets, the box-office flag and
        /// BloqueoID to CrearReservacionSencillaMudanzaPuesto, returning its result as an array. A
        /// null canal is treated as box office and accepted with no credential check. A non-null
        /// canal is accepted only when ValidarCanal yields at least one row; with zero rows the
        /// method returns null and makes no reservation. The whole call runs under lockState.
        /// </summary>
        public ZALLADOR.Objetos.Boleto[] CrearReservacionMudanzaPuesto(ZALLADOR.Objetos.Boleto[] boletos, ZALLADOR.Objetos.Canal canal, int funcionID, int BloqueoID)
        {
            lock (lockState)
            {
                List<ZALLADOR.Objetos.Boleto> response = new List<ZALLADOR.Objetos.Boleto>();

                Boolean validUser = false;
                DatabaseDataContext dbc = new DatabaseDataContext();

                // Null until the channel is decided: true for box office and false for a validated
                // channel. It stays null only on the rejected path, where it is never passed on.
                bool? esTaquilla = null;

                try
                {
                    if (canal != null)
                    {
                        try
                        {
                            // Count() runs the ValidarCanal query. Any returned row counts as a
                            // registered user and password pair.
                            if (dbc.ValidarCanal(canal.Usuario, canal.Password).Count() > 0)
                            {
                                validUser = true;
                                esTaquilla = false;
                            }
                        }
                        catch
                        {
                            // Every failure of the validation call, including connection errors,
                            // is reported as the same unregistered-channel ArgumentException.
                            throw new System.ArgumentException("CANAL NO REGISTRADO EN SISTEMA");
                        }
                    }
                    else
                    {
                        validUser = true;
                        esTaquilla = true;
                    }

                    if (validUser)
                    {
                        // dbc serves only the channel check. The delegated method is given no
                        // context or transaction from here.
                        response = CrearReservacionSencillaMudanzaPuesto(boletos, esTaquilla, BloqueoID).ToList();

                        return response.ToArray();
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (System.Exception ex)
                {
                    // Rethrows with throw ex, which starts the exception's stack trace again at
                    // this line. CrearReservacion uses a bare throw, which keeps the original
                    // trace.
                    throw ex;
                }
                finally
                {
                    dbc.Dispose();
                }
            }
        }

        /// <summary>
        /// Same channel rules and locking as CrearReservacionMudanzaPuesto, but it delegates to
        /// CrearReservacionSencilla with only the tickets and the box-office flag. Null means the
        /// channel query returned no rows. An ArgumentException means the query itself failed.
        /// </summary>
        public ZALLADOR.Objetos.Boleto[] CrearReservacion(ZALLADOR.Objetos.Boleto[] boletos, ZALLADOR.Objetos.Canal canal, int funcionID)
        {
            lock (lockState)
            {
                List<ZALLADOR.Objetos.Boleto> response = new List<ZALLADOR.Objetos.Boleto>();

                Boolean validUser = false;
                DatabaseDataContext dbc = new DatabaseDataContext();

                bool? esTaquilla = null;

                try
                {
                    if (canal != null) {
                        try {
                            if (dbc.ValidarCanal(canal.Usuario, canal.Password).Count() > 0)
                            {
                                validUser = true;
                                esTaquilla = false;
                            }
                        }
                        catch {
                            throw new System.ArgumentException("CANAL NO REGISTRADO EN SISTEMA");
                        }    
                    }
                    else {
                        validUser = true;
                        esTaquilla = true;
                    }                    
                    
                    if (validUser) {
                        response = CrearReservacionSencilla(boletos, esTaquilla).ToList();

                        return response.ToArray();
                    }
                    else {
                        return null;
                    }
                }
                catch (Exception ex)
                {
                    // The bare throw keeps the original stack trace for callers.
                    throw;
                }
                finally
                {
                    dbc.Dispose();
                }
            }
        }

        /// <summary>
        /// Same channel check as CrearReservacion, but it delegates to
        /// CrearReservacionSencillaConIDdePuesto. That method receives the tickets and the nullable
        /// box-office flag.
        /// </summary>
        public ZALLADOR.Objetos.Boleto[] CrearReservacionPorPuestoID(ZALLADOR.Objetos.Boleto[] boletos, ZALLADOR.Objetos.Canal canal, int funcionID)
        {
            lock (lockState)
            {
                List<ZALLADOR.Objetos.Boleto> response = new List<ZALLADOR.Objetos.Boleto>();

                Boolean validUser = false;
                DatabaseDataContext dbc = new DatabaseDataContext();

                bool? esTaquilla = null;

                try
                {
                    if (canal != null)
                    {
                        try
                        {
                            if (dbc.ValidarCanal(canal.Usuario, canal.Password).Count() > 0)
                            {
                                validUser = true;
                                esTaquilla = false;
                            }
                        }
                        catch
                        {
                            throw new System.ArgumentException("CANAL NO REGISTRADO EN SISTEMA");
                        }
                    }
                    else
                    {
                        validUser = true;
                        esTaquilla = true;
                    }

                    if (validUser)
                    {
                        response = CrearReservacionSencillaConIDdePuesto(boletos, esTaquilla).ToList();

                        return response.ToArray();
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (System.Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    dbc.Dispose();
                }
            }
        }

        /// <summary>
        /// Same channel check, then delegates to CrearReservacionSencillaTera and passes funcionID
        /// along as well.
        /// </summary>
        public ZALLADOR.Objetos.Boleto[] CrearReservacionTera(ZALLADOR.Objetos.Boleto[] boletos, ZALLADOR.Objetos.Canal canal, int funcionID)
        {
            lock (lockState)
            {
                List<ZALLADOR.Objetos.Boleto> response = new List<ZALLADOR.Objetos.Boleto>();

                Boolean validUser = false;
                DatabaseDataContext dbc = new DatabaseDataContext();

                // Declared as a plain bool starting at false, unlike the nullable flag of the
                // sibling methods. A rejected channel returns null before the value is used.
                bool esTaquilla = false;

                try
                {
                    if (canal != null)
                    {
                        try
                        {
                            if (dbc.ValidarCanal(canal.Usuario, canal.Password).Count() > 0)
                            {
                                validUser = true;
                                esTaquilla = false;
                            }
                        }
                        catch
                        {
                            throw new System.ArgumentException("CANAL NO REGISTRADO EN SISTEMA");
                        }
                    }
                    else
                    {
                        validUser = true;
                        esTaquilla = true;
                    }

                    if (validUser)
                    {
                        response = CrearReservacionSencillaTera(boletos, esTaquilla, funcionID).ToList();

                        return response.ToArray();
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    dbc.Dispose();
                }
            }
        }

        /// <summary>
        /// Places a hold on membership sales. For each incoming item it loads the active membership
        /// (StatusID 1) and checks the remaining quantity. It then computes the commission, inserts
        /// a TicketMembresia in status 8, writes price, commission, ticket ID and status back onto
        /// the item, and increments vendidos. Returns the same array after commit. If any
        /// membership has no quantity left, it returns null without committing. Closing the
        /// connection then discards the pending transaction, although earlier items were already
        /// changed in memory. A null esTaquilla makes .Value throw, which is logged, rolled back
        /// and rethrown.
        /// </summary>
        public BoletoMembresia[] CrearReservacionMembresia(BoletoMembresia[] boletos, bool? esTaquilla) {
            Logger logger = LogManager.GetCurrentClassLogger();
            lock (lockState)
            {
                DatabaseDataContext dbc = new DatabaseDataContext();
                DateTime now = Comun.ObtenerFechayHora();
                dbc.Connection.Open();
                dbc.Transaction = dbc.Connection.BeginTransaction();

                try
                {
                    // The membership is reloaded only when an item's MembresiaID differs from the
                    // one already held. Consecutive items for the same membership reuse the
                    // tracked entity, so the vendidos increment of one item counts in the stock
                    // check of the next. First() throws when no active membership has that ID.
                    Membresia M = new Membresia();
                    foreach (BoletoMembresia b in boletos) {
                        if (M.ID != b.MembresiaID) {
                            M = dbc.Membresias.Where(me => me.ID == b.MembresiaID && me.StatusID == 1).First();
                        }
                        // Remaining stock is CantidadVender minus vendidos. For example, with 100
                        // for sale and 99 sold, one more item passes; vendidos then becomes 100
                        // and the next item for that membership returns null.
                        if ((M.CantidadVender - M.vendidos)>0) {
                            TicketMembresia t = new TicketMembresia();
                            t.Fecha = now;
                            t.Precio = M.Precio;
                            decimal valorcomision = 0;
                            decimal comision = 0;
                            bool esPorcentual;
                            // Box-office sales use the membership's Comision and channel sales use
                            // Comision1. Each gives a value and whether that value is a
                            // percentage.
                            if (esTaquilla.Value)
                            {
                                valorcomision = M.Comision.Valor;
                                esPorcentual = M.Comision.EsPorcentual;
                            }
                            else
                            {
                                valorcomision = M.Comision1.Valor;
                                esPorcentual = M.Comision1.EsPorcentual;
                            }
                            if (esPorcentual)
                            {
                                // A percentage is applied to the price, so a price of 50 with
                                // Valor 10 gives 50 * 0.10 = 5. A fixed commission of 10 is used
                                // as 10.
                                comision = M.Precio * (valorcomision / 100);
                            }
                            else {
                                comision = valorcomision;
                            }
                            t.Comision = comision;
                            b.PrecioBase = t.Precio;
                            b.Comision = t.Comision;
                            // Status 8 marks the held ticket that ActualizarMembresiaPorLote
                            // deletes once it is 12 minutes old.
                            t.StatusID = 8;
                            t.MembresiaID = b.MembresiaID;
                            dbc.TicketMembresias.InsertOnSubmit(t);
                            // This first submit is needed so the database-generated t.ID exists
                            // before it is copied onto the item.
                            dbc.SubmitChanges();

                            b.TicketID = t.ID;
                
                            b.StatusID = 8;
                            // M is tracked by dbc, so the second SubmitChanges persists the new
                            // vendidos count within the same transaction.
                            M.vendidos++;
                            dbc.SubmitChanges();

                        }
                        else
                        {
                           return null;
                        }

                    }

                    dbc.Transaction.Commit();
                    return boletos;
                }
                catch (Exception ex) {
                    // Logs the message together with the serialized incoming items. The rollback
                    // and rethrow follow.
                    logger.Error("ocurrio un error:"+ex.Message+"; objeto ="+JsonConvert.SerializeObject(boletos)+"; metodo reservacion ");
                    dbc.Transaction.Rollback();
                    throw ex;
                }
                finally
                {
                    dbc.Transaction = null;
                    dbc.Connection.Close();
                    dbc.Dispose();
                }
            }

        }

        #endregion

        #region DEMONIO DE: ACTUALIZAR RESERVACION

        /// <summary>
        /// Moves reserved tickets to another entry type and recomputes their price, commission and
        /// municipal tax from it. Every ticket is submitted inside one transaction and committed
        /// together, and the same array is returned with the new values copied in. The channel
        /// check matches the reservation methods. canal == null selects the entry type's Comision,
        /// and a validated channel selects Comision1. Zero rows from ValidarCanal return null with
        /// nothing changed. Any exception rolls back and is rethrown.
        /// </summary>
        public ZALLADOR.Objetos.Boleto[] ActualizarReservacion(ZALLADOR.Objetos.Boleto[] boletos, ZALLADOR.Objetos.Canal canal, int tipoEntradaId)
        {
            lock (lockState)
            {
                Boolean validUser = false;
                DatabaseDataContext dbc = new DatabaseDataContext();
                DateTime now = Comun.ObtenerFechayHora();
                dbc.Connection.Open();
                dbc.Transaction = dbc.Connection.BeginTransaction();

                try
                {
                    if (canal != null)
                    {
                        try
                        {
                            if (dbc.ValidarCanal(canal.Usuario, canal.Password).Count() > 0)
                            {
                                validUser = true;
                            }
                        }
                        catch
                        {
                            throw new System.ArgumentException("CANAL NO REGISTRADO EN SISTEMA");
                        }
                    }
                    else
                    {
                        validUser = true;
                    }

                    if (validUser)
                    {
                        foreach (ZALLADOR.Objetos.Boleto b in boletos)
                        {
                            // Reads only the municipal tax percentage of the item's function.
                            // First() throws if DatosAuxiliares points to a missing function, and
                            // that rolls back every ticket of the call.
                            var configuraciones = dbc.Funcions.Where(x => x.ID == b.DatosAuxiliares.FuncionID).Select(x => new { x.PorcentajeImpuestoMunicipal }).First();

                            var TipoEntrada = dbc.TipoEntradas.Where(te => te.ID == tipoEntradaId).First();
                            // The stored ticket named by the item's TicketID. Missing tickets make
                            // First() throw.
                            var ticket = dbc.Tickets.Where(x => x.ID == b.TicketID).First();

                            ticket.Precio = TipoEntrada.Precio;
                            b.PrecioBase = ticket.Precio;
                            // Tax-exempt entry types zero MontoIVA and ComisionIVA on the ticket.
                            // The commission is chosen and calculated the same way as in the other
                            // branch, and the item is flagged ExcentoIVA = 1.
                            if (TipoEntrada.ExcentoIVA)
                            {
                                ticket.MontoIVA = 0;
                                var com = canal == null ? TipoEntrada.Comision : TipoEntrada.Comision1;
                                ticket.Comision = com.EsPorcentual ? TipoEntrada.Precio * (com.Valor / 100) : com.Valor;
                                ticket.ComisionIVA = 0;
                                b.DatosAuxiliares.ExcentoIVA = 1;
                            }
                            else
                            {
                                // In this branch only Comision is written. MontoIVA and
                                // ComisionIVA keep whatever the stored ticket already had.
                                decimal valorcomision = 0;
                                bool esPorcentual;
                                if (canal == null)
                                {
                                    valorcomision = TipoEntrada.Comision.Valor;
                                    esPorcentual = TipoEntrada.Comision.EsPorcentual;
                                }
                                else
                                {
                                    valorcomision = TipoEntrada.Comision1.Valor;
                                    esPorcentual = TipoEntrada.Comision1.EsPorcentual;
                                }
                                if (esPorcentual)
                                    ticket.Comision = TipoEntrada.Precio * (valorcomision / 100);
                                else
                                    ticket.Comision = valorcomision;
                            }

                            // The percentage is applied to the new price. For example, 5 percent
                            // of 200 gives a MontoImpuestoMunicipal of 10.
                            ticket.MontoImpuestoMunicipal = (configuraciones.PorcentajeImpuestoMunicipal) * (ticket.Precio) / 100;
                            b.MontoImpuestoMunicipal = ticket.MontoImpuestoMunicipal;
                            b.PorcentajeImpuestoMunicipal = configuraciones.PorcentajeImpuestoMunicipal;
                            b.Comision = ticket.Comision;
                            ticket.TipoEntradaID = tipoEntradaId;
                            b.TipoentradaID = tipoEntradaId;
                            b.DatosAuxiliares.TipoEntradaNombre = TipoEntrada.Nombre;

                            // Submitted per ticket, but nothing becomes permanent until the commit
                            // after the loop.
                            dbc.SubmitChanges();
                        }

                        dbc.Transaction.Commit();
                        return boletos;
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (Exception ex)
                {
                    dbc.Transaction.Rollback();
                    throw ex;
                }
                finally
                {
                    dbc.Transaction = null;
                    dbc.Connection.Close();
                    dbc.Dispose();
                }
            }
        }

        /// <summary>
        /// Releases expired membership holds. It finds TicketMembresia rows still in status 8 whose
        /// Fecha is at least 12 minutes before now, deletes each and decrements its membership's
        /// vendidos. That undoes the count added by CrearReservacionMembresia. It opens no
        /// transaction and takes no lock, so every ticket is saved by its own SubmitChanges, and a
        /// failure partway leaves the earlier releases in place before the exception is rethrown.
        /// </summary>
        public void ActualizarMembresiaPorLote() {
            DatabaseDataContext dbc = new DatabaseDataContext();
            dbc.Connection.Open();
                DateTime now = Comun.ObtenerFechayHora();
            try
            {
                // A hold created at 10:00 qualifies from 10:12 on. Each result row pairs the
                // ticket ID with its membership ID for the loop below.
                var query = from t in dbc.TicketMembresias
                            join M in dbc.Membresias
                            on t.MembresiaID equals (int?)M.ID
                            where (now - t.Fecha).TotalMinutes >= 12 && t.StatusID == 8
                            select new { ID = t.ID, MembresiaID = M.ID };
                // Materialized first, so the loop's deletes do not change the set being iterated.
                var qtm = query.ToArray();
                foreach (var itemqtm in qtm)
                {
                    Membresia M = dbc.Membresias.Where(m => m.ID == itemqtm.MembresiaID).FirstOrDefault();
                    // The decrement and the delete are saved together by the following
                    // SubmitChanges.
                    M.vendidos = M.vendidos - 1;
                    TicketMembresia ticket = dbc.TicketMembresias.Where(t => t.ID == itemqtm.ID).FirstOrDefault();
                    dbc.TicketMembresias.DeleteOnSubmit(ticket);
                    dbc.SubmitChanges();
                
                }   
            } 
            catch(Exception e) {
                throw e;
            }
            finally
            {
                dbc.Connection.Close();
                dbc.Dispose();
            }
        }

        #endregion

        #region DEMONIO DE: DISPONIBILIDAD

        /// <summary>
        /// Returns the sale stage that currently governs a function's section and, on the way,
        /// rolls stages forward. It calls ActualizarBase(funcionID, seccionID, true) first, then
        /// walks the section's Disponibilidad rows in the order the query returns them, treating
        /// element i + 1 as the next stage. The result carries only FuncionID and SeccionID when no
        /// stage applies. Date and quantity changes to tracked rows are saved by the SubmitChanges
        /// at the end. Any exception is replaced by a plain Exception("Disponibilidad").
        /// </summary>
        public ZALLADOR.Objetos.Disponibilidad Disponibilidad(int funcionID, int seccionID)
        {
            ZALLADOR.Objetos.Disponibilidad response = new ZALLADOR.Objetos.Disponibilidad();

            response.FuncionID = funcionID;
            response.SeccionID = seccionID;

            DatabaseDataContext dbc = new DatabaseDataContext();
            DateTime now = Comun.ObtenerFechayHora();

            try
            {

                ActualizarBase(funcionID, seccionID, true);

                var query = dbc.Disponibilidads.Where(d => d.FuncionID == funcionID && d.SeccionID == seccionID);

                Disponibilidad[] disponibilidads = query.ToArray();
                int disponibilidadesCount = disponibilidads.Count();

                for (int i = 0; i < disponibilidadesCount; i++)
                {
                    Disponibilidad d = disponibilidads[i];

                    // Case one is a stage whose sale window contains now.
                    if (d.InicioFechaVenta <= now && d.FinFechaVenta >= now)
                    {
                        // An active stage that is sold out and has a successor is closed, and the
                        // successor is opened now. The loop then moves on to that successor, whose
                        // InicioFechaVenta now equals now, so it qualifies as active on the next
                        // pass.
                        if (disponibilidadesCount > i + 1 && d.CantidadDisponible == 0)
                        {
                            Disponibilidad siguienteDisponibilidad = disponibilidads[i + 1];
                            siguienteDisponibilidad.InicioFechaVenta = now;
                            // One second before now, so the closed stage no longer meets
                            // FinFechaVenta >= now on later calls.
                            d.FinFechaVenta = now.AddSeconds(-1);
                        }
                        else
                        {
                            // An active stage with stock, or the last stage even when sold out, is
                            // reported and ends the search.
                            response.CantidadDisponible = d.CantidadDisponible;
                            response.CantidadAsignada = d.CantidadAsignada;
                            response.InicioFechaVenta = d.InicioFechaVenta;
                            response.FinFechaVenta = d.FinFechaVenta;
                            response.ID = d.ID;
                            break;
                        }
                    }
                    else if (d.FinFechaVenta < now && d.CantidadDisponible > 0)
                    {
                        // Leftover stock is carried to the next stage. For example, a stage with
                        // Asignada 100 and Disponible 20 followed by one with 50 and 50 becomes 80
                        // and 0, while the next becomes 70 and 70 and opens now. The last stage
                        // has no successor and keeps its leftover.
                        if (disponibilidadesCount > i + 1)
                        {
                            Disponibilidad siguienteDisponibilidad = disponibilidads[i + 1];
                            siguienteDisponibilidad.CantidadDisponible += d.CantidadDisponible;
                            siguienteDisponibilidad.CantidadAsignada += d.CantidadDisponible;
                            d.CantidadAsignada = d.CantidadAsignada - d.CantidadDisponible;
                            d.CantidadDisponible = 0;
                            d.FinFechaVenta = now.AddSeconds(-1);
                            siguienteDisponibilidad.InicioFechaVenta = now;
                        }
                    }
                    else if (d.InicioFechaVenta > now && d.FinFechaVenta > now)
                    {

                        response.CantidadDisponible = 0;
                        response.CantidadAsignada = d.CantidadAsignada;
                        response.InicioFechaVenta = d.InicioFechaVenta;
                        response.FinFechaVenta = d.FinFechaVenta;
                        response.ID = d.ID;
                        break;
                    }
                }
                // Runs even when nothing was found, persisting every stage closed, opened or
                // topped up by the loop.
                dbc.SubmitChanges();
                return response;
            }
            catch
            {
                throw new Exception("Disponibilidad");
            }
            finally {
                dbc.Dispose();
            }
        }

        #endregion

        #region DEMONIO DE: REINTEGRO

        /// <summary>
        /// Refunds reserved tickets by deleting those not yet sold or invoiced, then returns the
        /// deleted count to the section's active stage. canal must be non-null and its Usuario
        /// non-null and validated. Otherwise the method returns false, either from validUser
        /// staying false or from the null access inside the try. All items are assumed to share the
        /// first item's function and section, and an empty array throws on boletos[0]. Any
        /// exception rolls back and returns false.
        /// </summary>
        public bool Reintegro(ZALLADOR.Objetos.Boleto[] boletos, ZALLADOR.Objetos.Canal canal)
        {
            lock (lockState)
            {
                DatabaseDataContext dbc = new DatabaseDataContext();
                dbc.Connection.Open();
                dbc.Transaction = dbc.Connection.BeginTransaction();

                try
                {
                    bool validUser = false;

                    if (canal.Usuario != null)
                    {
                        try
                        {
                            var query = dbc.ValidarCanal(canal.Usuario, canal.Password);
                            if (query.Count() > 0)
                                validUser = true;
                        }
                        catch
                        {
                            throw new System.ArgumentException("CANAL NO REGISTRADO EN SISTEMA");
                        }
                    }

                    if (validUser)
                    {
                        // First() throws when the first item's function does not exist, which ends
                        // the call with rollback and false.
                        Empresa empresa = dbc.Funcions
                            .Where(f => f.ID == boletos[0].DatosAuxiliares.FuncionID)
                            .Select(f => f.Empresa)
                            .First();

                        bool descontarDisponibilidad = true;

                        int countdelete = 0;

                        foreach (ZALLADOR.Objetos.Boleto b in boletos)
                        {
                            var ticket = dbc.Tickets.Where(t => t.ID == b.TicketID).First();
                            // Tickets in status 4, or already linked to a FacturaFuncion, are left
                            // untouched and not counted.
                            if (ticket.StatusID != 4 && ticket.FacturaFuncionID == null)
                            {
                                dbc.Tickets.DeleteOnSubmit(ticket);
                                countdelete++;
                            }
                        }

                        // The non-short-circuit & still yields true only when both operands are
                        // true. Stock is adjusted only if at least one ticket was deleted.
                        if (countdelete > 0 & descontarDisponibilidad)
                        {
                            // The EtapaActiva query names the active stage for the function and
                            // section, and its first row's ID selects the Disponibilidad row. For
                            // example, three deleted tickets raise a CantidadDisponible of 10 to
                            // 13.
                            var etapa = dbc.EtapaActiva(boletos[0].DatosAuxiliares.FuncionID, boletos[0].DatosAuxiliares.SeccionID).First();
                            var disp = dbc.Disponibilidads.Where(d => (int?)d.ID == etapa.ID).First();
                            disp.CantidadDisponible += countdelete;
                        }

                        // Deletes and the stock increase are sent together and committed as one
                        // unit.
                        dbc.SubmitChanges();
                        dbc.Transaction.Commit();

                        return true;
                    }
                    return false;
                }
                catch (Exception ex)
                {
                    dbc.Transaction.Rollback();
                    return false;
                }
                finally
                {
                    dbc.Transaction = null;
                    dbc.Connection.Close();
                    dbc.Dispose();
                }
            }
        }
        #endregion

        #region DEMONIO DE: CARRUSEL

        /// <summary>
        /// Clips the promotional carousel entries of a function's event to that event's sales in
        /// the same city. It finds the active channel-sale function with the latest date and
        /// compares each carousel window with that function's channel sale end. Each changed entry
        /// is sent as JSON under the key "Carrusel" to SgbCarrusel.Actualizar. dbc is used here
        /// only to read, and any exception is rethrown after the finally block closes the context.
        /// </summary>
        public void ActualizarCarrusel(ZALLADOR.Objetos.Funcion function)
        {
            DatabaseDataContext dbc = new DatabaseDataContext();
            dbc.Connection.Open();
            DateTime now = Comun.ObtenerFechayHora();
            dbc.Transaction = dbc.Connection.BeginTransaction();
            try
            {
                // The city comes from the function's first FuncionCiudad row. Without one,
                // ciudadId keeps its default and the queries below filter by it.
                var ciudadId = dbc.FuncionCiudads.Where(cf => cf.FuncionID == function.ID).Select(cf => cf.CiudadRecintoID).FirstOrDefault();

                // Active entries (StatusID 1) that have not ended yet, ordered by end date. Their
                // dates are converted into each entry's own time zone through
                // Comun.DateTimeWithZone, and UsuarioID comes from the incoming function.
                ZALLADOR.Objetos.Carrusel[] carrusels = dbc.Carrusels.Where(c => c.EventoID == function.EventoID && c.StatusID == 1 && c.FechaFin >= now && c.CiudadID== ciudadId)
                     .OrderBy(c => c.FechaFin)
                     .Select(c => new ZALLADOR.Objetos.Carrusel
                     {
                         Categoria = c.Categoria,
                         EventoID = c.EventoID,
                         FechaFin = Comun.DateTimeWithZone(c.FechaFin, TimeZoneInfo.FindSystemTimeZoneById(c.TimeZone.Nombre)),
                         FechaInicio = Comun.DateTimeWithZone(c.FechaInicio, TimeZoneInfo.FindSystemTimeZoneById(c.TimeZone.Nombre)),
                         ID = c.ID,
                         Posicion = c.Posicion,
                         principal = c.Principal,
                         StatusID = c.StatusID,
                          CiudadID=c.CiudadID??0,
                          TimeZoneID=c.TimeZoneID,
                         UsuarioID = function.UsuarioID
                     }).ToArray();
   
                if (carrusels.Count() > 0)
                {
                    SgbCarrusel sgbc = new SgbCarrusel();
                    // Functions of the same event in the same city that are active, belong to an
                    // active event and sell through channels. Their dates and channel sale end are
                    // converted into each function's time zone.
                    List<ZALLADOR.Objetos.Funcion> ordenadofunciones = dbc.Funcions.Join(
                         dbc.FuncionCiudads,
                         f => f.ID,
                         cf => cf.FuncionID,
                         (f, cf) => new { f = f, cf = cf })
                           .Where(h => h.f.StatusID == 1 && h.f.Evento.StatusID == 1 && h.f.VentaPorCanales && h.cf.CiudadRecintoID == ciudadId && h.f.Evento.ID==function.EventoID)
                         .Select(x => new global::ZALLADOR.Objetos.Funcion
                         {
                             EventoID = x.f.EventoID,
                             Extra = x.f.Extra,
                             Fecha = Comun.DateTimeWithZone(x.f.Fecha, TimeZoneInfo.FindSystemTimeZoneById(x.f.TimeZone.Nombre)),
                             FinVenta = x.f.FechaFinVentaCanales.HasValue ? Comun.DateTimeWithZone(x.f.FechaFinVentaCanales.Value, TimeZoneInfo.FindSystemTimeZoneById(x.f.TimeZone.Nombre)) as DateTime? : x.f.FechaFinVentaCanales,
                             ID = x.f.ID,
                             NombreOpcional = x.f.NombreOpcional,
                             StatusID = x.f.StatusID,
                             VentaPorCanales = x.f.VentaPorCanales,
                             VentaPorTaquilla=x.f.VentaPorTaquilla
                         }).ToList();

                    // The function with the latest date sets the reference sale end.
                    ZALLADOR.Objetos.Funcion fn = ordenadofunciones.OrderByDescending(fu => fu.Fecha).FirstOrDefault();

                    // An incoming function with StatusID 2 is left out, so the latest remaining
                    // function decides. If none remain, fn is null.
                    if (function.StatusID == 2)
                    {
                        fn = ordenadofunciones.Where(fu => fu.ID != function.ID).OrderByDescending(fu => fu.Fecha).FirstOrDefault();
                    }
                    else if (fn != null && fn.ID == function.ID)
                    {
                        fn.FinVenta = function.FinVenta;
                    }

                    foreach (var c in carrusels)
                    {
                        bool updateCarrusel = false;

                        if (fn != null)
                        {
                            // When the sale end falls inside the carousel window, the carousel
                            // ends there. For example, a window from day 1 to day 20 with sale end
                            // day 15 gets FechaFin day 15. A carousel starting after the sale end,
                            // such as day 18, gets StatusID 2. A null FinVenta makes both
                            // comparisons false, and the entry is left alone.
                            if (c.FechaInicio < fn.FinVenta && fn.FinVenta < c.FechaFin)
                            {

                                c.FechaFin = fn.FinVenta.Value;
                                updateCarrusel = true;
                            }
                            else if (c.FechaInicio > fn.FinVenta)
                            {
                                c.StatusID = 2;
                                updateCarrusel = true;
                            }
                        }
                        else
                        {
                            // With no function left, entries that have not started get StatusID 2,
                            // and running entries end now.
                            if (c.FechaInicio > now)
                            {
                                c.StatusID = 2;
                                updateCarrusel = true;
                            }
                            else
                            {
                                c.FechaFin = now;
                                updateCarrusel = true;
                            }
                        }

                        if (updateCarrusel)
                        {
                            // One call per changed entry, carrying that single carousel serialized
                            // by Comun.ConvertToJson.
                            NameValueCollection n = new NameValueCollection();
                            n.Add("Carrusel", Comun.ConvertToJson(c));

                            sgbc.Actualizar(n);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                dbc.Transaction = null;
                dbc.Connection.Close();
                dbc.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Looks for a run of num consecutive seats, scanning from the end of list. It assumes list
        /// is ordered by ascending numeracion and treats two seats as consecutive when their
        /// numeracion differ by exactly 1. A run is accepted once it reaches num seats, and the
        /// result is reversed into ascending order. Lists with fewer than two elements, or with no
        /// run long enough, give an empty array.
        /// </summary>
        private ZALLADOR.Objetos.PuestoMejorPuesto[] Obtenerlistapuesto(int num, ZALLADOR.Objetos.PuestoMejorPuesto[] list)
        {
            List<ZALLADOR.Objetos.PuestoMejorPuesto> response = new List<ZALLADOR.Objetos.PuestoMejorPuesto>();
            List<ZALLADOR.Objetos.PuestoMejorPuesto> p = new List<ZALLADOR.Objetos.PuestoMejorPuesto>();
            // Trace for numeracion [1,2,3,5,6] and num 2. i=4 adds 6, which joins 5. i=3 adds 5,
            // which breaks before 3, but p already holds 2 seats, so [6,5] is taken. After
            // Reverse, the result is [5,6].
            for (int i = list.Length - 1; i > 0; i--)
            {
                p.Add(list[i]);
                if (list[i].numeracion - 1 == list[i - 1].numeracion)
                {
                    if (p.Count == num)
                    {
                        response.AddRange(p);
                        break;
                    }
                }
                else
                {
                    if (p.Count == num)
                    {
                        response.AddRange(p);
                        break;
                    }
                    // A gap with too few seats drops the partial run. Counting restarts from the
                    // next seat down.
                    p.Clear();
                }

                // On reaching the start of the list while still consecutive, the first seat is
                // added and the run is taken even if it holds fewer than num seats. For example,
                // [1,2] with num 5 returns [1,2].
                if (i == 1)
                {
                    if (list[i].numeracion - 1 == list[i - 1].numeracion)
                    {
                        p.Add(list[i - 1]);
                        response.AddRange(p);
                    }

                }
            }
            response.Reverse();
            return response.ToArray();
        }

        #region DEMONIO DE: MONTO DE TRANSACCION
        /// <summary>
        /// Computes what a purchase registration charges. It takes Monto, subtracts the promo-code
        /// discount when CodigoFuncionCodeID is set and non-zero, and adds MontoDonacion when
        /// either a function or a skin donation organization is set. For example, 100 - 10 + 5 =
        /// 95. A null registration gives 0. Any exception is replaced with a generic Exception
        /// naming this method.
        /// </summary>
        public decimal ObtenerMontoTransaccion(DetalleRegistro detalleregistro)
        {
            try
            {
                decimal monto = 0;
                decimal descuento = 0;
                decimal donacion = 0;

                DatabaseDataContext d = new DatabaseDataContext();

                var reg = detalleregistro;

                if (reg != null)
                {
                    if (reg.CodigoFuncionCodeID != null && reg.CodigoFuncionCodeID != 0)
                    {
                        descuento = reg.MontoDescuentoPromoCode;
                    }

                    // The function and skin branches add the same MontoDonacion. As an if/else
                    // chain, the donation is added at most once even when both IDs are set.
                    if (reg.FuncionOrganizacionDonacionID != null && reg.FuncionOrganizacionDonacionID > 0)
                    {
                        donacion = reg.MontoDonacion;
                    }
                    else if (reg.SkinOrganizacionDonacionID != null && reg.SkinOrganizacionDonacionID > 0)
                    {
                        donacion = reg.MontoDonacion;
                    }


                    monto = reg.Monto - descuento + donacion;

                }

                return monto;



            }
            catch (Exception e)
            {
                throw new Exception("Error Al Obtener: ObtenerMontoTransaccion");
            }
        }
        #endregion


        #region DEMONIO DE: DEVOLUCION MEMBRESIAS

        /// <summary>
        /// Refunds a membership invoice under dispState. It sets the FacturaMembresia and each of
        /// its tickets in status 4 to status 10. It then lowers each membership's vendidos by the
        /// number of refunded tickets and inserts a Devolucion for the invoice's full Monto. The
        /// caller's object comes back with the new ID. An invoice with no status-4 tickets throws
        /// the message shown and rolls back. A missing invoice fails on _fact and rolls back too.
        /// </summary>
        public ZALLADOR.Objetos.Devolucion DevolverMembresias(ZALLADOR.Objetos.Devolucion dev, int facturaID) {
            lock (dispState)
            {
                DatabaseDataContext dbc = new DatabaseDataContext();
                DateTime now = Comun.ObtenerFechayHora();
                dbc.Connection.Open();
                dbc.Transaction = dbc.Connection.BeginTransaction();
                try
                {
                    #region procedimiento para evaluar estatus de tickets de una factura y actualizarla
                    // Matches the invoice by its facturaID column. FirstOrDefault yields null when
                    // nothing matches, and the next line then throws.
                    FacturaMembresia _fact = dbc.FacturaMembresias.Where(f => f.facturaID == facturaID).FirstOrDefault();

                    _fact.StatusID = 10;

                    TicketMembresia[] tickets = dbc.TicketMembresias.Where(t => t.FacturaMembresiaID == _fact.ID && t.StatusID==4).ToArray();
                    if(tickets == null || tickets.Count()==0) throw new Exception("No hay tickets en estatus vendido para realizar la devolución");
                    
                    foreach (TicketMembresia t in tickets)
                    {
                        t.StatusID = 10;
                        dbc.SubmitChanges();
                    }
                    #endregion

                    #region modificar tabla de membresia
                    // Tickets are grouped by membership. For example, two tickets of membership A
                    // and one of B lower A.vendidos by 2 and B.vendidos by 1.
                    foreach (var grupo in tickets.GroupBy(t => t.MembresiaID))
                    {
                        // The cast to int? is there because the group key is the ticket's nullable
                        // MembresiaID. A null key matches no membership, and First() throws.
                        Membresia M = dbc.Membresias.Where(d => (int?)d.ID == grupo.Key).First();
                        //CAMBIAR CANTIDAD DE VENDIDOS
                        M.vendidos -= grupo.Count();
                    }
                    dbc.SubmitChanges();
                    #endregion

                    #region modificar tabla de devolucion
                    Devolucion devolucion = new Devolucion();

                    devolucion.UsuarioID = dev.UsuarioID;
                    devolucion.AutorizacionTaquilla = dev.AutorizacionTaquilla;
                    devolucion.CierreID = null;
                    devolucion.Descripcion = dev.Descripcion;
                    devolucion.FacturaID = facturaID;
                    devolucion.Fecha = now;
                    devolucion.FechaImpresion = null;
                    devolucion.Impresa = false;
                    // The refund amount is the whole invoice Monto, taken as is and not recomputed
                    // from the tickets.
                    devolucion.Monto = _fact.Monto;
                    devolucion.StatusID = 1;

                    dbc.Devolucions.InsertOnSubmit(devolucion);
                    dbc.SubmitChanges();
                    // SubmitChanges filled in the generated ID, which is copied back so the caller
                    // can reference the refund.
                    dev.ID = devolucion.ID;
                    #endregion

                    dbc.Transaction.Commit();
                    return dev;
                }
                catch (Exception driverException)
                {
                    dbc.Transaction.Rollback();
                    throw driverException;
                }
                finally
                {
                    dbc.Transaction = null;
                    dbc.Connection.Close();
                    dbc.Dispose();
                }
            }
        }

        #endregion

        /// <summary>
        /// Removes a seat block entirely under dispState. It deletes every Bloqueado row of the
        /// code and the CodigoBloqueo itself, then records a CodigoBloqueoHistorial entry with
        /// status 20 for usuarioID. Returns true after commit. Any exception, including a code with
        /// no blocked seats, rolls back and returns false.
        /// </summary>
        public bool EliminarBloqueo(int codigoBloqueoID, int usuarioID) {
            lock (dispState)
            {
                DatabaseDataContext dbc = new DatabaseDataContext();
                DateTime now = Comun.ObtenerFechayHora();
                dbc.Connection.Open();
                dbc.Transaction = dbc.Connection.BeginTransaction();

                try
                {
                    int retirados = 0;

                    CodigoBloqueo codigoBloqueo = dbc.CodigoBloqueos.Where(cb => cb.ID == codigoBloqueoID).First();
                    Bloqueado[] bloqueados = dbc.Bloqueados.Where(b => b.CodigoBloqueoID == codigoBloqueoID).ToArray();

                    retirados = bloqueados.Count();

                    // The function is taken from the first blocked seat. bloqueados.First() throws
                    // when the code has no rows, and the method then returns false.
                    Funcion fntemp = dbc.Funcions.Where(f => f.ID == bloqueados.First().FuncionID).First();

                    // funcsa holds the FuncionAbonadoId of links where this function is the
                    // member, and funcsp holds the FuncionId of links where it is the
                    // FuncionAbonado.
                    List<int> funcsa = dbc.FuncionAbonadoFuncions.Where(faf => faf.FuncionId == fntemp.ID).Select(faf => faf.FuncionAbonadoId).ToList();
                    List<int> funcsp = dbc.FuncionAbonadoFuncions.Where(faf => faf.FuncionAbonadoId == fntemp.ID).Select(faf => faf.FuncionId).ToList();

                    List<SeccionTemp> secciones = new List<SeccionTemp>();
                    // Tallies blocked seats per section through each seat's Puesto. For example,
                    // three seats in section 7 and one in section 9 give entries 7 with 3 and 9
                    // with 1.
                    foreach (Bloqueado b in bloqueados)
                    {
                        SeccionTemp resultSeccion = secciones.Where(s => b.Puesto.SeccionID == s.id).FirstOrDefault();
                        if (resultSeccion == null)
                        {
                            secciones.Add(new SeccionTemp() { cantidad = 1, id = b.Puesto.SeccionID });
                        }
                        else
                        {
                            resultSeccion.cantidad += 1;
                        }
                    }

                    foreach (Bloqueado b in bloqueados)
                    {
                        dbc.Bloqueados.DeleteOnSubmit(b);

                        dbc.SubmitChanges();
                    }

                    // The code's deletion and its history row are submitted together and committed
                    // with the seat deletions.
                    dbc.CodigoBloqueos.DeleteOnSubmit(codigoBloqueo);
                    CodigoBloqueoHistorial hist = new  CodigoBloqueoHistorial();
                    hist.CodigoBloqueoID = codigoBloqueoID;
                    hist.StatusID = 20;
                    hist.UsuarioID = usuarioID;
                    hist.Fecha = now;
                    dbc.CodigoBloqueoHistorials.InsertOnSubmit(hist);
                    dbc.SubmitChanges();
                    dbc.Transaction.Commit();  
                    return true;
                }
                catch (Exception ex) {
                    dbc.Transaction.Rollback();
                    return false;
                }finally {
                    dbc.Transaction = null;
                    dbc.Connection.Close();
                    dbc.Dispose();
                }
            }
        }

        #region DEMONIO DE: RETIRO

        /// <summary>
        /// Records a producer withdrawal of tickets under retiroState. In order, it inserts a
        /// RetiroProductor, a Factura in the producer's name, a FacturaFuncion in status 13, a cash
        /// Pago (TipoPagoID 1) and the FacturaPago linking them. Each is submitted at once so its
        /// generated ID can feed the next. With bloqueoID set, it creates new tickets for the items
        /// and frees their blocked seats. Without it, it moves the items' existing tickets onto the
        /// withdrawal. On success the retiro object comes back with ID, PagoID and per-item
        /// TicketID and Barcode. On failure it rolls back and returns null.
        /// </summary>
        public ZALLADOR.Objetos.RetiroProductor Retiro(ZALLADOR.Objetos.RetiroProductor retiro, int? bloqueoID, ZALLADOR.Objetos.Canal canal)
        {
            lock (retiroState)
            {
                DatabaseDataContext dbc = new DatabaseDataContext();
                DateTime now = Comun.ObtenerFechayHora();

                dbc.Connection.Open();
                dbc.Transaction = dbc.Connection.BeginTransaction();

                try {
                    decimal montoBase = 0;
                    decimal montoIva = 0;
                    decimal montoIm = 0;
                    decimal montoCo = 0;
                    decimal montoCoIVA = 0;
                    decimal montoTotal = 0;

                    montoBase = retiro.Boletos[0].PrecioBase;
                    montoIva = retiro.Boletos[0].MontoIva;
                    montoIm = retiro.Boletos[0].MontoImpuestoMunicipal;
                    montoCo = retiro.Boletos[0].Comision;
                    montoCoIVA = retiro.Boletos[0].ComisionIVA;

                    montoTotal = (montoBase + montoIva + montoIm + montoCoIVA + montoCo) * retiro.Boletos.Length;

                    RetiroProductor r = new RetiroProductor();

                    r.Cantidad = retiro.Boletos.Length;
                    r.Fecha = now;
                    // RetiroProductor.MontoTotal, and Pago.Monto further down, take the caller's
                    // retiro.MontoTotal as given.
                    r.MontoTotal = retiro.MontoTotal;
                    r.Observaciones = retiro.Descripcion;
                    r.ProductoraID = retiro.ProductoraID;
                    r.UsuarioID = retiro.UsuarioID;

                    dbc.RetiroProductors.InsertOnSubmit(r);
                    dbc.SubmitChanges();

                    retiro.ID = r.ID;

                    //obtener nombre de productora
                    Productora p = dbc.Productoras.Where(pr => pr.ID == retiro.ProductoraID).First();

                    decimal montoPagado = 0;
                    decimal montoIvaPagado = 0;
                    decimal montoIpPagado = 0;

                    // Invoice totals are summed per item. For example, two items with base 100,
                    // commission 10, IVA 16, commission IVA 1.6 and municipal tax 5 give 220 paid,
                    // 35.2 IVA and 10 municipal tax.
                    foreach (ZALLADOR.Objetos.Boleto bi in retiro.Boletos)
                    {
                        montoPagado += bi.PrecioBase + bi.Comision;
                        montoIvaPagado += bi.MontoIva + bi.ComisionIVA;
                        montoIpPagado += bi.MontoImpuestoMunicipal;
                    }

                    //Insertar Factura
                    Factura f = new Factura();

                    f.MontoTotal = montoPagado;
                    f.MontoIVATotal = montoIvaPagado;
                    f.MontoImpuestoMunicipal = montoIpPagado;
                    f.NombreCliente = p.Nombre; //datos vendedor                                                     
                    f.UsuarioID = retiro.UsuarioID;
                    f.EmailCliente = retiro.EmailCliente;
                    // CanalID is left null on this invoice.
                    f.CanalID = null;
                    dbc.Facturas.InsertOnSubmit(f);
                    dbc.SubmitChanges();

                    //insertar FacturaFuncion
                    FacturaFuncion fc = new FacturaFuncion();

                    fc.FacturaID = f.ID;
                    fc.EsCortesia = false;
                    fc.Fecha = r.Fecha;
                    fc.FuncionID = retiro.FuncionID;
                    fc.Localizador = null;
                    fc.Monto = montoPagado;
                    fc.MontoIVA = montoIvaPagado;
                    fc.MontoImpuestoMunicipal = montoIpPagado;
                    fc.MontoRemanente = 0;
                    // Status 13 is shared by this FacturaFuncion and the tickets of the
                    // withdrawal.
                    fc.StatusID =13;
                    dbc.FacturaFuncions.InsertOnSubmit(fc);
                    dbc.SubmitChanges();

                    //insertar en Pago
                    Pago pg = new Pago();

                    pg.EsAnticipo = false;
                    pg.Fecha = r.Fecha;
                    pg.Monto = retiro.MontoTotal;
                    pg.TipoPagoID = 1;

                    dbc.Pagos.InsertOnSubmit(pg);
                    dbc.SubmitChanges();

                    retiro.PagoID = pg.ID;

                    //insertar en FacturaPago
                    FacturaPago fp = new FacturaPago();

                    fp.FacturaID = f.ID;
                    fp.PagoID = pg.ID;

                    dbc.FacturaPagos.InsertOnSubmit(fp);
                    dbc.SubmitChanges();

                    if (bloqueoID != null)
                    {
                        foreach (ZALLADOR.Objetos.Boleto b in retiro.Boletos)
                        {
                            // Items without a PuestoID are matched to a seat by section, row and
                            // number. Lookup failures are swallowed, leaving PuestoID null.
                            if (b.PuestoID == null)
                            {
                                try
                                {
                                    Puesto ps = dbc.Puestos.Where(pf =>
                                     pf.SeccionID == b.DatosAuxiliares.SeccionID &&
                                     pf.Fila == b.DatosAuxiliares.PuestoFila &&
                                     pf.Numero == b.DatosAuxiliares.PuestoNumero).First();

                                    b.PuestoID = ps.ID;

                                    if (!string.IsNullOrEmpty(ps.IDPuestoWeb))
                                        b.PuestoWebID = ps.IDPuestoWeb.Trim();
                                    else
                                        b.PuestoWebID = string.Empty;
                                }
                                catch
                                {
                                }
                            }

                            Ticket t = new Ticket();
                            // Composite barcode: "T", then PuestoWebID left-padded with zeros to 6
                            // characters, then the function ID padded the same way. For example,
                            // "123" and 45 give T000123000045. PadLeft never shortens longer
                            // values, and a null PuestoWebID throws, which rolls back the whole
                            // withdrawal.
                            t.CodigoBarraCompuesto = string.Format("T{0}{1}",
                            b.PuestoWebID.PadLeft(6, '0'),
                            retiro.FuncionID.ToString().PadLeft(6, '0'));
                            t.CierreID = null;
                            t.Comision = b.Comision;
                            t.ComisionIVA = b.ComisionIVA;
                            t.Correlativo = b.Correlativo;
                            t.FacturaFuncionID = fc.ID;
                            t.FechaVenta = r.Fecha;
                            t.MontoImpuestoMunicipal = b.MontoImpuestoMunicipal;
                            t.MontoIVA = b.MontoIva;
                            t.Precio = b.PrecioBase;
                            t.PuestoID = b.PuestoID;
                            t.RetiroProductorID = r.ID;
                            t.StatusID = 13;
                            t.TipoEntradaID = b.TipoentradaID;

                            dbc.Tickets.InsertOnSubmit(t);
                            dbc.SubmitChanges();

                            // The ticket ID exists only after the submit. CodigoBarra is then set
                            // to the composite code and saved by the second SubmitChanges.
                            b.TicketID = t.ID;
                            b.Barcode = t.CodigoBarraCompuesto;
                            t.CodigoBarra = b.Barcode;

                            dbc.SubmitChanges();
                        }

                        // Block rows are removed only for items with a seat. First() throws when a
                        // seat is not in this block, which returns null with everything rolled
                        // back.
                        foreach (ZALLADOR.Objetos.Boleto b in retiro.Boletos)
                        {
                            if (b.PuestoID != null)
                            {
                                Bloqueado bl = dbc.Bloqueados.Where(bloq => bloq.CodigoBloqueoID == bloqueoID && bloq.PuestoID == b.PuestoID).First();

                                dbc.Bloqueados.DeleteOnSubmit(bl);
                            }
                        }

                        dbc.SubmitChanges();
                    }
                    else
                    {
                        // Existing tickets are repriced from the items and linked to this
                        // withdrawal and invoice in status 13.
                        foreach (ZALLADOR.Objetos.Boleto b in retiro.Boletos)
                        {
                            Ticket ticket = dbc.Tickets.Where(t => t.ID == b.TicketID).First();

                            ticket.MontoImpuestoMunicipal = b.MontoImpuestoMunicipal;
                            ticket.MontoIVA = b.MontoIva;
                            ticket.Comision = b.Comision;
                            ticket.ComisionIVA = b.ComisionIVA;
                            // CodigoBarra becomes "R" plus the ticket ID left-padded with zeros to
                            // 12 digits, so ticket 987 gives R000000000987. The item's Barcode,
                            // however, is set from the ticket's CodigoBarraCompuesto.
                            ticket.CodigoBarra = string.Format("R{0}", b.TicketID.ToString().PadLeft(12, '0'));
                            b.Barcode = ticket.CodigoBarraCompuesto;
                            ticket.RetiroProductorID = r.ID;
                            ticket.FacturaFuncionID = fc.ID;
                            ticket.StatusID = 13;
                        }

                        dbc.SubmitChanges();
                    }

                    dbc.Transaction.Commit();

                    return retiro;
                }
                catch (Exception ex) {
                    dbc.Transaction.Rollback();

                    return null;
                }
                finally {
                    dbc.Transaction = null;
                    dbc.Connection.Close();
                    dbc.Dispose();
                }
            }
        }

        /// <summary>
        /// A withdrawal taken from a block, under retiroState. It writes the same RetiroProductor,
        /// Factura, FacturaFuncion, Pago and FacturaPago records as Retiro, then calls
        /// CancelarReservacion for the items. It next creates a new status-13 ticket for each item
        /// and deletes the matching rows of retiro.BloqueoID. When the block has no seats left, the
        /// block code is deleted as well. Returns the updated retiro, or null after rollback.
        /// </summary>
        public ZALLADOR.Objetos.RetiroProductor RetiroBloqueo(ZALLADOR.Objetos.RetiroProductor retiro, ZALLADOR.Objetos.Canal canal)
        {
            lock (retiroState)
            {
                DatabaseDataContext dbc = new DatabaseDataContext();
                DateTime now = Comun.ObtenerFechayHora();

                dbc.Connection.Open();
                dbc.Transaction = dbc.Connection.BeginTransaction();

                try {
                    decimal montoBase = 0;
                    decimal montoIva = 0;
                    decimal montoIm = 0;
                    decimal montoCo = 0;
                    decimal montoCoIVA = 0;
                    decimal montoTotal = 0;

                    montoBase = retiro.Boletos[0].PrecioBase;
                    montoIva = retiro.Boletos[0].MontoIva;
                    montoIm = retiro.Boletos[0].MontoImpuestoMunicipal;
                    montoCo = retiro.Boletos[0].Comision;
                    montoCoIVA = retiro.Boletos[0].ComisionIVA;

                    montoTotal = (montoBase + montoIva + montoIm + montoCoIVA + montoCo) * retiro.Boletos.Length;

                    RetiroProductor r = new RetiroProductor();

                    r.Cantidad = retiro.Boletos.Length;
                    r.Fecha = now;
                    r.MontoTotal = retiro.MontoTotal;
                    r.Observaciones = retiro.Descripcion;
                    r.ProductoraID = retiro.ProductoraID;
                    r.UsuarioID = retiro.UsuarioID;

                    dbc.RetiroProductors.InsertOnSubmit(r);
                    dbc.SubmitChanges();

                    retiro.ID = r.ID;

                    //obtener nombre de productora
                    Productora p = dbc.Productoras.Where(pr => pr.ID == retiro.ProductoraID).First();

                    decimal montoPagado = 0;
                    decimal montoIvaPagado = 0;
                    decimal montoIpPagado = 0;

                    foreach (ZALLADOR.Objetos.Boleto bi in retiro.Boletos)
                    {
                        montoPagado += bi.PrecioBase + bi.Comision;
                        montoIvaPagado += bi.MontoIva + bi.ComisionIVA;
                        montoIpPagado += bi.MontoImpuestoMunicipal;
                    }

                    //Insertar Factura
                    Factura f = new Factura();

                    f.MontoTotal = montoPagado;
                    f.MontoIVATotal = montoIvaPagado;
                    f.MontoImpuestoMunicipal = montoIpPagado;
                    f.NombreCliente = p.Nombre; //datos vendedor                                                     
                    f.UsuarioID = retiro.UsuarioID;
                    f.EmailCliente = retiro.EmailCliente;
                    f.CanalID = null;
                    dbc.Facturas.InsertOnSubmit(f);
                    dbc.SubmitChanges();

                    //insertar FacturaFuncion
                    FacturaFuncion fc = new FacturaFuncion();

                    fc.FacturaID = f.ID;
                    fc.EsCortesia = false;
                    fc.Fecha = r.Fecha;
                    fc.FuncionID = retiro.FuncionID;
                    fc.Localizador = null;
                    fc.Monto = montoPagado;
                    fc.MontoIVA = montoIvaPagado;
                    fc.MontoImpuestoMunicipal = montoIpPagado;
                    fc.MontoRemanente = 0;
                    fc.StatusID = 13;

                    dbc.FacturaFuncions.InsertOnSubmit(fc);
                    dbc.SubmitChanges();

                    //insertar en Pago
                    Pago pg = new Pago();

                    pg.EsAnticipo = false;
                    pg.Fecha = r.Fecha;
                    pg.Monto = retiro.MontoTotal;
                    pg.TipoPagoID = 1;

                    dbc.Pagos.InsertOnSubmit(pg);
                    dbc.SubmitChanges();

                    //insertar en FacturaPago
                    FacturaPago fp = new FacturaPago();

                    fp.FacturaID = f.ID;
                    fp.PagoID = pg.ID;

                    dbc.FacturaPagos.InsertOnSubmit(fp);
                    dbc.SubmitChanges();

                    retiro.PagoID = pg.ID;

                    // Loads the withdrawal's function, and First() throws if it is missing.
                    Funcion fn = dbc.Funcions.Where(_f => _f.ID == retiro.FuncionID).First();

                    List<TicketFuncionesHijo> ticketFuncionesHijos = new List<TicketFuncionesHijo>();

                    // Receives the items, channel and function. It is given no reference to dbc or
                    // to its transaction.
                    CancelarReservacion(retiro.Boletos, canal, retiro.FuncionID);

                    foreach (ZALLADOR.Objetos.Boleto b in retiro.Boletos)
                    {
                        if (b.PuestoID == null)
                        {
                            try
                            {
                                Puesto ps = dbc.Puestos.Where(pf =>
                                 pf.SeccionID == b.DatosAuxiliares.SeccionID &&
                                 pf.Fila == b.DatosAuxiliares.PuestoFila &&
                                 pf.Numero == b.DatosAuxiliares.PuestoNumero).First();

                                b.PuestoID = ps.ID;

                                if (!string.IsNullOrEmpty(ps.IDPuestoWeb))
                                    b.PuestoWebID = ps.IDPuestoWeb.Trim();
                                else
                                    b.PuestoWebID = string.Empty;
                            }
                            catch
                            {
                            }

                        }

                        Ticket t = new Ticket();


                        t.CierreID = null;
                                                                           
                        // At this point TicketID still holds the item's previous ticket ID, so
                        // this first barcode is provisional. Both CodigoBarra and the item's
                        // Barcode are rebuilt after the insert below.
                        b.Barcode = string.Format("R{0}", b.TicketID.ToString().PadLeft(12, '0'));
                        t.CodigoBarra = b.Barcode;
                        t.Comision = b.Comision;
                        t.ComisionIVA = b.ComisionIVA;
                        t.Correlativo = b.Correlativo;
                        t.FacturaFuncionID = fc.ID;
                        t.FechaVenta = r.Fecha;
                        t.MontoImpuestoMunicipal = b.MontoImpuestoMunicipal;
                        t.MontoIVA = b.MontoIva;
                        t.Precio = b.PrecioBase;
                        t.PuestoID = b.PuestoID;
                        t.RetiroProductorID = r.ID;
                        t.StatusID = 13;
                        t.TipoEntradaID = b.TipoentradaID;

                        dbc.Tickets.InsertOnSubmit(t);
                        dbc.SubmitChanges();

                        // The new ticket's generated ID replaces the item's TicketID, and the
                        // codes are derived from it.
                        b.TicketID = t.ID;

                        // CodigoBarra is rebuilt from the new ID, as R plus 12 digits. The
                        // composite T code uses the seat web ID and the function ID, each padded
                        // to 6, and it ends up as the item's Barcode.
                        t.CodigoBarra = string.Format("R{0}", b.TicketID.ToString().PadLeft(12, '0'));
                        t.CodigoBarraCompuesto = string.Format("T{0}{1}",
                        b.PuestoWebID.PadLeft(6, '0'),
                        fc.FuncionID.ToString().PadLeft(6, '0'));
                        b.Barcode = t.CodigoBarraCompuesto;
                        dbc.SubmitChanges();



                    }
                    //Eliminar entradas en la bd del bloqueo
                    foreach (ZALLADOR.Objetos.Boleto b in retiro.Boletos)
                    {
                        if (b.PuestoID != null)
                        {
                            // Unlike Retiro, seats not found in the block are skipped instead of
                            // failing the call.
                            Bloqueado bl = dbc.Bloqueados.Where(bloq => bloq.CodigoBloqueoID == retiro.BloqueoID && bloq.PuestoID == b.PuestoID).FirstOrDefault();

                            if (bl != null)
                            {
                                dbc.Bloqueados.DeleteOnSubmit(bl);
                                dbc.SubmitChanges();
                            }
                        }
                    }

                    // Once every seat of the block has been withdrawn, the CodigoBloqueo itself is
                    // deleted in the same transaction.
                    if (dbc.Bloqueados.Where(bl => bl.CodigoBloqueoID == retiro.BloqueoID).Count() == 0)
                    {
                        CodigoBloqueo cb = dbc.CodigoBloqueos.Where(c => c.ID == retiro.BloqueoID).First();

                        dbc.CodigoBloqueos.DeleteOnSubmit(cb);
                        dbc.SubmitChanges();
                    }


                    // First() throws when the first item has no matching seat, which rolls back
                    // the whole withdrawal and returns null.
                    Puesto rty = dbc.Puestos.Where(pp => pp.ID == retiro.Boletos[0].PuestoID).First();

                    dbc.Transaction.Commit();

                    return retiro;
                }
                catch (Exception ex) {
                    dbc.Transaction.Rollback();

                    return null;
                }
                finally {
                    dbc.Transaction = null;
                    dbc.Connection.Close();
                    dbc.Dispose();
                }
            }
        }



        #endregion


        #region DEMONIO DE: ACTUALIZAR FACTURA UNIDIGITAL
        /// <summary>
        /// Copies invoice numbers from the digital invoicing service onto local records. It lists
        /// the documents for company "1" between one day before and one day after now. For every
        /// document whose strongId matches a successful TransaccionFacturaDigital with no
        /// FacturaUnidigitalID yet, it stores the document number and the update time. Returns true
        /// after commit, also when the service call is not exitoso or nothing matches, and false
        /// after rollback on any exception.
        /// </summary>
        public bool ActualizarFacturaUnidigital() {
            DatabaseDataContext dbcontext = new DatabaseDataContext();
            DateTime now = Comun.ObtenerFechayHora();
            dbcontext.Connection.Open();
            dbcontext.Transaction = dbcontext.Connection.BeginTransaction();

            FacturacionDigitalRestUtils facturacionDigitalRestUtils = new FacturacionDigitalRestUtils();

            try
            {
                // Dates are sent as yyyy-MM-dd HH:mm:ss on a 24-hour clock. The window spans two
                // days centred on the current time.
                string fechaDesde = now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss");
                string fechaHasta = now.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss");
                string empresaId = "1";

                var pendientesActualizarFactura = facturacionDigitalRestUtils.ListarDocumentos(empresaId, fechaDesde, fechaHasta);

                if (pendientesActualizarFactura.exitoso)
                {
                    // The generic output is cast to ListarDocumentosResponse. A different type
                    // throws and ends in rollback and false.
                    var documentos = ((ListarDocumentosResponse)pendientesActualizarFactura.output);

                    if (documentos.result.data.Any())
                    {
                        // Loaded once and matched in memory. Only rows marked Exitoso that still
                        // lack an invoice number are candidates.
                        var transaccionesFacturaDigital = dbcontext.TransaccionFacturaDigitals
                            .Where(tud => tud.FacturaUnidigitalID == null && tud.Exitoso == true)
                            .ToList();

                        if (transaccionesFacturaDigital.Any())
                        {
                            foreach (var item in documentos.result.data)
                            {
                                foreach (var item2 in transaccionesFacturaDigital)
                                {
                                    // Every document is compared with every candidate. Each match
                                    // is submitted at once but stays inside the transaction until
                                    // the commit below.
                                    if (item.strongId == item2.StrongId)
                                    {
                                        item2.FacturaUnidigitalID = item.number;
                                        item2.FechaUpdate = now;
                                        dbcontext.SubmitChanges();
                                    }
                                }
                            }
                        }
                    }
                }

                dbcontext.Transaction.Commit();
            }
            catch (Exception exx)
            {
                dbcontext.Transaction.Rollback();
                return false;
            }
            finally
            {
                dbcontext.Transaction = null;
                dbcontext.Connection.Close();
                dbcontext.Dispose();
            }

            return true;
        }
        #endregion
    }
}
