/*
 * Handles the seat lifecycle of a function against the database: reserving seats as tickets in
 * status 8, cancelling them, releasing the ones left unsold too long, reporting occupied and
 * blocked seats, managing block codes and returning sold tickets. Each operation opens its own
 * DatabaseDataContext, usually with an explicit transaction that is committed once at the end and
 * rolled back on any exception. Every step that takes or gives back a seat also changes
 * CantidadDisponible of the section's current stage, found through EtapaVigente, so the counter
 * moves with the tickets inside the same transaction. The Bloqueados rows hold seats out of sale
 * for one function, or for all of them when FuncionID is null. Reservar is the only writer without
 * a lock. The other writers lock lockState or dispState, and the seat-map readers take
 * dispPuestoState and then lockState through the release of expired reservations.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZALLADOR.Model
{
    /// <summary>
    /// Reservaciones, disponibilidad de puestos, bloqueos y devoluciones. Estatus de un ticket:
    /// 8 reservado, 7 protegido (en pago), 4 vendido, 13 retiro, 10 devuelto. Una reservación
    /// (estatus 8) que no se protege ni se vende en 12 minutos se libera (ActualizarBase).
    /// </summary>
    public partial class DemonioHandler
    {
        /// <summary>
        /// How long a status-8 ticket may live; LiberarVencidas and ActualizarBasePorLote both use
        /// it as now minus 12 minutes, so a ticket made at 10:18 is expired from 10:30 onwards,
        /// because the comparison is inclusive.
        /// </summary>
        private const int MinutosReservacion = 12;
        /// <summary>
        /// Status given to every ticket Reservar inserts, and the only status that LiberarVencidas
        /// and Bloquear will delete.
        /// </summary>
        private const int TicketReservado = 8;
        private const int TicketProtegido = 7;
        /// <summary>
        /// Returned tickets keep their row with this status, so every occupancy query excludes it
        /// instead of relying on the row being gone; Devolver also writes it as the status of a
        /// FacturaFuncion.
        /// </summary>
        private const int TicketDevuelto = 10;

        #region DEMONIO DE: RESERVACION SENCILLA

        /// <summary>
        /// Reserva el puesto de cada boleto, dado por su ID o por sección, fila y número; un
        /// boleto sin puesto (PuestoWebID "0", libre asignación) solo descuenta disponibilidad.
        /// </summary>
        private ZALLADOR.Objetos.Boleto[] CrearReservacionSencilla(ZALLADOR.Objetos.Boleto[] boletos, bool? esTaquilla)
        {
            return Reservar(boletos, esTaquilla, null);
        }

        /// <summary>
        /// Como CrearReservacionSencilla; los boletos traen el ID del puesto.
        /// </summary>
        private ZALLADOR.Objetos.Boleto[] CrearReservacionSencillaConIDdePuesto(ZALLADOR.Objetos.Boleto[] boletos, bool? esTaquilla)
        {
            // Only the seat ID is checked up front, so a null in any boleto rejects the whole
            // batch before any transaction is opened.
            if (boletos.Any(b => b.PuestoID == null))
                throw new ArgumentException("FALTA EL PUESTO DEL BOLETO");
            return Reservar(boletos, esTaquilla, null);
        }

        /// <summary>
        /// Reservación de la función dada (los boletos pueden traerla vacía).
        /// </summary>
        private ZALLADOR.Objetos.Boleto[] CrearReservacionSencillaTera(ZALLADOR.Objetos.Boleto[] boletos, bool esTaquilla, int funcionID)
        {
            // The function is written onto the caller's boletos before reserving, overwriting
            // whatever they carried, because Reservar reads the function only from
            // DatosAuxiliares.
            foreach (ZALLADOR.Objetos.Boleto b in boletos)
                b.DatosAuxiliares.FuncionID = funcionID;
            return Reservar(boletos, esTaquilla, null);
        }

        /// <summary>
        /// Reserva puestos que están en el bloqueo dado: salen del bloqueo y quedan reservados
        /// (CancelarReservacionBloqueo los devuelve al bloqueo).
        /// </summary>
        private ZALLADOR.Objetos.Boleto[] CrearReservacionSencillaMudanzaPuesto(ZALLADOR.Objetos.Boleto[] boletos, bool? esTaquilla, int BloqueoID)
        {
            // Passing the block code lets Reservar accept seats held by that code and delete their
            // Bloqueado rows instead of rejecting them.
            return Reservar(boletos, esTaquilla, BloqueoID);
        }

        /// <summary>
        /// Shared body of all reservation entry points: inside one transaction, each boleto is
        /// resolved to a seat (or to free seating), checked for occupancy and blocks, charged
        /// against the stage availability and inserted as a status-8 ticket, and the computed
        /// values are written back onto the same boleto objects that are returned. With bloqueoID
        /// null, any block on the seat rejects it.
        /// </summary>
        private ZALLADOR.Objetos.Boleto[] Reservar(ZALLADOR.Objetos.Boleto[] boletos, bool? esTaquilla, int? bloqueoID)
        {
            // One context and one transaction span the whole batch, so a failure on any boleto
            // undoes the tickets and availability changes of the earlier ones too.
            DatabaseDataContext dbc = new DatabaseDataContext();
            DateTime now = Comun.ObtenerFechayHora();
            dbc.Connection.Open();
            dbc.Transaction = dbc.Connection.BeginTransaction();
            try
            {
                foreach (ZALLADOR.Objetos.Boleto b in boletos)
                {
                    int funcionID = b.DatosAuxiliares.FuncionID;
                    // Free seating means no seat ID and either a web ID of "0" (spaces ignored)
                    // or, when there is no web ID, an empty seat number; for example PuestoWebID "
                    // 0 " is free seating, while PuestoWebID null with PuestoNumero "12" is looked
                    // up by section, row and number.
                    bool libreAsignacion = b.PuestoID == null && (b.PuestoWebID == null ? string.IsNullOrEmpty(b.PuestoNumero) : b.PuestoWebID.Trim() == "0");
                    Puesto puesto = null;
                    // A seat ID takes precedence; otherwise the seat is searched by section, row
                    // and number, and free seating never searches at all.
                    if (b.PuestoID != null)
                        puesto = dbc.Puestos.Where(p => p.ID == b.PuestoID).FirstOrDefault();
                    else if (!libreAsignacion)
                        puesto = dbc.Puestos.Where(p => p.SeccionID == b.DatosAuxiliares.SeccionID && p.Fila == b.PuestoFila && p.Numero == b.PuestoNumero).FirstOrDefault();
                    // Only a numbered seat that could not be found is an error; free seating
                    // continues with puesto null.
                    if (puesto == null && !libreAsignacion)
                        throw new ArgumentException("PUESTO NO REGISTRADO EN SISTEMA");

                    if (puesto != null)
                    {
                        // This query sees tickets already submitted earlier in this same
                        // transaction, so the same seat twice in one batch fails on its second
                        // occurrence.
                        if (PuestoOcupado(dbc, funcionID, puesto.ID))
                            throw new ArgumentException(string.Format("EL PUESTO {0}{1} NO ESTA DISPONIBLE", puesto.Fila, puesto.Numero));
                        // Blocks for this function and blocks with no function, which apply to
                        // every function, are both taken into account.
                        Bloqueado[] bloqueos = dbc.Bloqueados.Where(bl => bl.PuestoID == puesto.ID && (bl.FuncionID == funcionID || bl.FuncionID == null)).ToArray();
                        // Every block on the seat must belong to the given code; when bloqueoID is
                        // null the comparison is true for any row, so any block rejects the seat.
                        if (bloqueos.Any(bl => bl.CodigoBloqueoID != bloqueoID))
                            throw new ArgumentException(string.Format("EL PUESTO {0}{1} ESTA BLOQUEADO", puesto.Fila, puesto.Numero));
                        // The matching blocks, including function-wide ones of that code, are
                        // removed so the seat passes from the block to the reservation.
                        foreach (Bloqueado bl in bloqueos)
                            dbc.Bloqueados.DeleteOnSubmit(bl);
                        // The seat's own section replaces the boleto's, so the availability
                        // charged below is always the section where the seat really is.
                        b.DatosAuxiliares.SeccionID = puesto.SeccionID;
                    }

                    // Free seating relies on the section already present in DatosAuxiliares, since
                    // there is no seat to take it from.
                    Disponibilidad disp = EtapaVigente(dbc, funcionID, b.DatosAuxiliares.SeccionID);
                    if (disp == null || disp.CantidadDisponible <= 0)
                        throw new ArgumentException("NO HAY DISPONIBILIDAD EN LA SECCION");
                    // The decrement is saved with the ticket insert below; a count of 0 or less
                    // stops the reservation before anything is inserted.
                    disp.CantidadDisponible -= 1;

                    TipoEntrada tipoEntrada = dbc.TipoEntradas.Where(te => te.ID == b.TipoentradaID).First();
                    decimal porcentajeImpuesto = dbc.Funcions.Where(f => f.ID == funcionID).Select(f => f.PorcentajeImpuestoMunicipal).First();
                    // A null esTaquilla is treated as box office and uses Comision; only an
                    // explicit false uses Comision1.
                    Comision comision = (esTaquilla ?? true) ? tipoEntrada.Comision : tipoEntrada.Comision1;

                    Ticket t = new Ticket();
                    t.StatusID = TicketReservado;
                    t.FechaVenta = now;
                    t.TipoEntradaID = tipoEntrada.ID;
                    t.PuestoID = puesto != null ? (int?)puesto.ID : null;
                    t.Precio = tipoEntrada.Precio;
                    // A percentage commission is applied to the price and a fixed one is taken as
                    // is; with Precio 200, a percentage Valor of 10 gives 200 * (10 / 100) = 20,
                    // while a fixed Valor of 15 gives 15, and a missing commission gives 0.
                    t.Comision = comision == null ? 0 : (comision.EsPorcentual ? tipoEntrada.Precio * (comision.Valor / 100) : comision.Valor);
                    t.ComisionIVA = 0;
                    t.MontoIVA = 0;
                    // The municipal tax is a percentage of the price alone; for example, 8 on a
                    // price of 200 gives 16.
                    t.MontoImpuestoMunicipal = porcentajeImpuesto * tipoEntrada.Precio / 100;
                    dbc.Tickets.InsertOnSubmit(t);
                    // Submitting per boleto assigns t.ID, which is copied onto the boleto next,
                    // and makes the ticket visible to the occupancy check of the following
                    // boletos.
                    dbc.SubmitChanges();

                    // The caller's boleto objects are changed in place; if a later boleto fails,
                    // the earlier ones keep these values even though their rows are rolled back.
                    b.TicketID = t.ID;
                    b.StatusID = TicketReservado;
                    b.FechaVenta = now;
                    b.PrecioBase = t.Precio;
                    b.Comision = t.Comision;
                    b.ComisionIVA = 0;
                    b.MontoIva = 0;
                    b.MontoImpuestoMunicipal = t.MontoImpuestoMunicipal;
                    b.PorcentajeImpuestoMunicipal = porcentajeImpuesto;
                    b.PuestoID = t.PuestoID;
                    // For free seating, row, number and web ID keep whatever the caller sent.
                    if (puesto != null)
                    {
                        b.PuestoFila = puesto.Fila;
                        b.PuestoNumero = puesto.Numero;
                        b.PuestoWebID = string.IsNullOrEmpty(puesto.IDPuestoWeb) ? string.Empty : puesto.IDPuestoWeb.Trim();
                    }
                    b.DatosAuxiliares.DisponibilidadID = disp.ID;
                    b.DatosAuxiliares.TipoEntradaNombre = tipoEntrada.Nombre;
                    b.DatosAuxiliares.ExcentoIVA = tipoEntrada.ExcentoIVA ? 1 : 0;
                    b.DatosAuxiliares.PorcentajeImpuestoMunicipal = porcentajeImpuesto;
                }

                // Pushes the changes made after the last per-boleto submit, such as Bloqueado
                // deletions, before the single commit.
                dbc.SubmitChanges();
                dbc.Transaction.Commit();
                return boletos;
            }
            catch (Exception)
            {
                // Rollback then rethrow, so callers receive the original ArgumentException text,
                // such as a seat that is not available.
                dbc.Transaction.Rollback();
                throw;
            }
            finally
            {
                // The transaction reference is cleared before the connection closes; this runs
                // after the commit or rollback, on success and on failure.
                dbc.Transaction = null;
                dbc.Connection.Close();
                dbc.Dispose();
            }
        }

        /// <summary>
        /// Un puesto está ocupado en la función si tiene un ticket no devuelto de esa función.
        /// </summary>
        private static bool PuestoOcupado(DatabaseDataContext dbc, int funcionID, int puestoID)
        {
            // Statuses 8, 7, 4 and any other value except 10 count as occupied for the seat in
            // this function.
            return TicketsDeFuncion(dbc, funcionID).Any(t => t.PuestoID == puestoID && t.StatusID != TicketDevuelto);
        }

        /// <summary>
        /// Los tickets de una función: su tipo de entrada pertenece a una etapa de una
        /// disponibilidad de la función.
        /// </summary>
        private static IQueryable<Ticket> TicketsDeFuncion(DatabaseDataContext dbc, int funcionID)
        {
            // The from/where chain acts as an inner join, so a ticket whose entry type has no
            // stage, or whose stage has no availability, never belongs to any function and is
            // never seen as occupying a seat.
            return from t in dbc.Tickets
                   from te in dbc.TipoEntradas
                   from e in dbc.Etapas
                   from d in dbc.Disponibilidads
                   where t.TipoEntradaID == te.ID && te.EtapaID == e.ID && e.DisponibilidadID == d.ID && d.FuncionID == funcionID
                   select t;
        }

        /// <summary>
        /// La disponibilidad (etapa) vigente de la sección en la función, o null.
        /// </summary>
        private static Disponibilidad EtapaVigente(DatabaseDataContext dbc, int funcionID, int seccionID)
        {
            // EtapaActiva is called on the context and only its first row is used; when there are
            // no rows, null reaches callers, which either reject the reservation or skip the
            // counter update.
            var etapa = dbc.EtapaActiva(funcionID, seccionID).FirstOrDefault();
            if (etapa == null)
                return null;
            // The returned row's ID is matched against Disponibilidad.ID, so the current stage
            // maps directly to the availability row whose counter is changed.
            return dbc.Disponibilidads.Where(d => (int?)d.ID == etapa.ID).FirstOrDefault();
        }

        /// <summary>
        /// Checks a channel's credentials with ValidarCanal; a match of at least one row is valid.
        /// </summary>
        private static bool CanalValido(DatabaseDataContext dbc, ZALLADOR.Objetos.Canal canal)
        {
            // A null channel is the box office and is accepted without a database call.
            if (canal == null)
                return true;
            try
            {
                // Zero rows returns false, which Cancelar turns into a false result and the public
                // readers turn into an exception.
                return dbc.ValidarCanal(canal.Usuario, canal.Password).Count() > 0;
            }
            catch
            {
                // Any failure of the validation call itself is reported as an unregistered
                // channel, hiding the original exception.
                throw new System.ArgumentException("CANAL NO REGISTRADO EN SISTEMA");
            }
        }

        #endregion

        #region DEMONIO DE: CANCELAR RESERVACION

        /// <summary>
        /// Borra los tickets reservados o protegidos (aún sin factura) de los boletos y devuelve
        /// sus puestos a la disponibilidad. Un canal nulo es la taquilla.
        /// </summary>
        public bool CancelarReservacion(ZALLADOR.Objetos.Boleto[] boletos, ZALLADOR.Objetos.Canal canal, int funcionID)
        {
            return Cancelar(boletos, canal, funcionID, null);
        }

        /// <summary>
        /// Cancela la reservación y devuelve los puestos al bloqueo del que salieron.
        /// </summary>
        public bool CancelarReservacionBloqueo(ZALLADOR.Objetos.Boleto[] boletos, ZALLADOR.Objetos.Canal canal, int funcionID, int codigoBloqueoID)
        {
            return Cancelar(boletos, canal, funcionID, codigoBloqueoID);
        }

        /// <summary>
        /// Shared cancel body under lockState: per boleto, deletes its ticket when it is status 8
        /// or 7 and has no FacturaFuncionID, gives the seat back to the current stage and, with a
        /// block code, puts the seat back into that block for this function. It reports problems
        /// through its bool result, never by throwing.
        /// </summary>
        private bool Cancelar(ZALLADOR.Objetos.Boleto[] boletos, ZALLADOR.Objetos.Canal canal, int funcionID, int? codigoBloqueoID)
        {
            lock (lockState)
            {
                DatabaseDataContext dbc = new DatabaseDataContext();
                dbc.Connection.Open();
                dbc.Transaction = dbc.Connection.BeginTransaction();
                try
                {
                    // An invalid channel returns false before any change, and no boleto is
                    // touched.
                    if (!CanalValido(dbc, canal))
                        return false;

                    foreach (ZALLADOR.Objetos.Boleto b in boletos)
                    {
                        Ticket ticket = dbc.Tickets.Where(t => t.ID == b.TicketID).FirstOrDefault();
                        // Missing, invoiced, sold or returned tickets are skipped silently, so a
                        // boleto list with nothing cancellable still returns true.
                        if (ticket == null || ticket.FacturaFuncionID != null || (ticket.StatusID != TicketReservado && ticket.StatusID != TicketProtegido))
                            continue;

                        // A numbered ticket takes its section from the seat; a free-seating ticket
                        // takes it from the availability that owns its entry type's stage.
                        int seccionID = ticket.PuestoID != null
                            ? dbc.Puestos.Where(p => p.ID == ticket.PuestoID).Select(p => p.SeccionID).First()
                            : (from te in dbc.TipoEntradas
                               from e in dbc.Etapas
                               from d in dbc.Disponibilidads
                               where te.ID == ticket.TipoEntradaID && te.EtapaID == e.ID && e.DisponibilidadID == d.ID
                               select d.SeccionID).First();
                        // The counter of the stage current now is incremented, which may not be
                        // the stage that was decremented at reservation time.
                        Disponibilidad disp = EtapaVigente(dbc, funcionID, seccionID);
                        if (disp != null)
                            disp.CantidadDisponible += 1;

                        // The seat returns to the block only for this function, even if the block
                        // it came from applied to every function; free-seating tickets have no
                        // seat to block.
                        if (codigoBloqueoID != null && ticket.PuestoID != null)
                        {
                            Bloqueado bl = new Bloqueado();
                            bl.CodigoBloqueoID = codigoBloqueoID.Value;
                            bl.FuncionID = funcionID;
                            bl.PuestoID = ticket.PuestoID.Value;
                            dbc.Bloqueados.InsertOnSubmit(bl);
                        }
                        // The ticket row is deleted rather than given a status, so a cancelled
                        // reservation leaves no trace.
                        dbc.Tickets.DeleteOnSubmit(ticket);
                    }

                    dbc.SubmitChanges();
                    dbc.Transaction.Commit();
                    // True also when every boleto was skipped.
                    return true;
                }
                catch (Exception)
                {
                    // Unlike Reservar, failures are swallowed: the transaction is rolled back and
                    // the caller only sees false.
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

        #region DEMONIO DE: ACTUALIZAR BASE

        /// <summary>
        /// Libera las reservaciones vencidas (estatus 8 por más de 12 minutos) de la sección en
        /// la función. Con devolverDisponibilidad, sus puestos vuelven a la disponibilidad.
        /// </summary>
        public void ActualizarBase(int funcionID, int seccionID, bool devolverDisponibilidad)
        {
            LiberarVencidas(funcionID, seccionID, devolverDisponibilidad);
        }

        /// <summary>
        /// ActualizarBase de todas las secciones de la función.
        /// </summary>
        public void ActualizarBasePorFuncion(int funcionID, bool devolverDisponibilidad)
        {
            // Passing null for the section makes LiberarVencidas cover every section of the
            // function.
            LiberarVencidas(funcionID, null, devolverDisponibilidad);
        }

        /// <summary>
        /// ActualizarBase de todas las funciones con reservaciones vencidas.
        /// </summary>
        public void ActualizarBasePorLote()
        {
            // This context is only used to find the functions; each function is then released in
            // its own transaction by LiberarVencidas.
            DatabaseDataContext dbc = new DatabaseDataContext();
            try
            {
                // The cutoff is computed once here and again inside LiberarVencidas, so a ticket
                // crossing the limit in between is picked up by one query and not the other.
                DateTime limite = Comun.ObtenerFechayHora().AddMinutes(-MinutosReservacion);
                int[] funciones = (from t in dbc.Tickets
                                   from te in dbc.TipoEntradas
                                   from e in dbc.Etapas
                                   from d in dbc.Disponibilidads
                                   where t.TipoEntradaID == te.ID && te.EtapaID == e.ID && e.DisponibilidadID == d.ID
                                       && t.StatusID == TicketReservado && t.FechaVenta <= limite
                                   select d.FuncionID).Distinct().ToArray();
                // Functions are processed one by one; an exception in one stops the loop, while
                // the functions already handled stay committed.
                foreach (int funcionID in funciones)
                    LiberarVencidas(funcionID, null, true);
            }
            finally
            {
                dbc.Dispose();
            }
        }

        /// <summary>
        /// Deletes, under lockState and in one transaction, the status-8 tickets of the function
        /// (and optionally one section) older than the cutoff, and optionally gives each seat back
        /// to its section's current stage. Status-7 tickets are never touched, so a protected
        /// reservation never expires here.
        /// </summary>
        private void LiberarVencidas(int funcionID, int? seccionID, bool devolverDisponibilidad)
        {
            lock (lockState)
            {
                DatabaseDataContext dbc = new DatabaseDataContext();
                dbc.Connection.Open();
                dbc.Transaction = dbc.Connection.BeginTransaction();
                try
                {
                    DateTime limite = Comun.ObtenerFechayHora().AddMinutes(-MinutosReservacion);
                    // The section comes from the availability owning the ticket's entry type, so
                    // free-seating tickets are released like numbered ones.
                    var vencidos = (from t in dbc.Tickets
                                    from te in dbc.TipoEntradas
                                    from e in dbc.Etapas
                                    from d in dbc.Disponibilidads
                                    where t.TipoEntradaID == te.ID && te.EtapaID == e.ID && e.DisponibilidadID == d.ID && d.FuncionID == funcionID && (seccionID == null || d.SeccionID == seccionID)
                                        && t.StatusID == TicketReservado && t.FechaVenta <= limite
                                    select new { Ticket = t, d.SeccionID }).ToArray();

                    foreach (var v in vencidos)
                    {
                        // With devolverDisponibilidad false the tickets are deleted but the
                        // counters stay decremented.
                        if (devolverDisponibilidad)
                        {
                            Disponibilidad disp = EtapaVigente(dbc, funcionID, v.SeccionID);
                            if (disp != null)
                                disp.CantidadDisponible += 1;
                        }
                        // Deleting the ticket is what frees the seat, since PuestoOcupado and the
                        // seat maps look only for ticket rows.
                        dbc.Tickets.DeleteOnSubmit(v.Ticket);
                    }

                    dbc.SubmitChanges();
                    dbc.Transaction.Commit();
                }
                catch (Exception)
                {
                    dbc.Transaction.Rollback();
                    // Failures are rethrown, so callers such as DisponibilidadPuestos fail instead
                    // of reporting stale reservations.
                    throw;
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

        #region DEMONIO DE: DISPONIBILIDAD DE PUESTOS

        /// <summary>
        /// Los puestos ocupados (con ticket no devuelto) o bloqueados de la sección en la función.
        /// </summary>
        public ZALLADOR.Objetos.Puesto[] DisponibilidadPuestos(int funcionID, int seccionID, ZALLADOR.Objetos.Canal canal)
        {
            // Holds dispPuestoState and then takes lockState inside ActualizarBase; code that
            // takes both must keep this order.
            lock (dispPuestoState)
            {
                DatabaseDataContext dbc = new DatabaseDataContext();
                try
                {
                    if (!CanalValido(dbc, canal))
                        throw new System.ArgumentException("CANAL NO REGISTRADO EN SISTEMA");
                    // Expired reservations of the section are released and counted back first, so
                    // the seats returned below exclude them.
                    ActualizarBase(funcionID, seccionID, true);

                    // Occupied seats carry the ID of their ticket; blocked seats carry a null
                    // TicketID.
                    var ocupados = (from t in TicketsDeFuncion(dbc, funcionID)
                                    from p in dbc.Puestos
                                    where t.PuestoID == p.ID && p.SeccionID == seccionID && t.StatusID != TicketDevuelto
                                    select new { p, TicketID = (int?)t.ID }).ToArray();
                    // Function-wide blocks (FuncionID null) are included for every function.
                    var bloqueados = (from bl in dbc.Bloqueados
                                      join p in dbc.Puestos on bl.PuestoID equals p.ID
                                      where p.SeccionID == seccionID && (bl.FuncionID == funcionID || bl.FuncionID == null)
                                      select new { p, TicketID = (int?)null }).ToArray();

                    // The two lists are concatenated without removing duplicates, so a seat that
                    // is both occupied and blocked appears twice, once with and once without a
                    // TicketID.
                    return ocupados.Concat(bloqueados).Select(h => new ZALLADOR.Objetos.Puesto
                    {
                        ID = h.p.ID,
                        SeccionID = h.p.SeccionID,
                        Fila = h.p.Fila,
                        Numero = h.p.Numero,
                        Peso = h.p.Peso,
                        StatusID = h.p.StatusID,
                        IDPuestoWeb = h.p.IDPuestoWeb == null ? null : h.p.IDPuestoWeb.Trim(),
                        TicketID = h.TicketID == null ? null : h.TicketID.ToString()
                    }).ToArray();
                }
                finally
                {
                    dbc.Dispose();
                }
            }
        }

        /// <summary>
        /// Las zonas dadas con sus secciones y, en cada sección, su disponibilidad vigente en la
        /// función (la de Disponibilidad(funcionID, seccionID)).
        /// </summary>
        public ZALLADOR.Objetos.Zona[] Disponibilidad(int funcionID, int[] zonasID, ZALLADOR.Objetos.Canal canal)
        {
            DatabaseDataContext dbc = new DatabaseDataContext();
            try
            {
                if (!CanalValido(dbc, canal))
                    throw new System.ArgumentException("CANAL NO REGISTRADO EN SISTEMA");

                // Only the requested zones are returned, in Orden order; IDs with no zone are
                // ignored and a null ZonaWebID becomes 0.
                ZALLADOR.Objetos.Zona[] zonas = dbc.Zonas.Where(z => zonasID.Contains(z.ID)).OrderBy(z => z.Orden)
                    .Select(z => new ZALLADOR.Objetos.Zona
                    {
                        ID = z.ID,
                        Nombre = z.Nombre,
                        Color = z.Color,
                        Orden = z.Orden,
                        Peso = z.Peso,
                        Puerta = z.Puerta,
                        Numerada = z.Numerada,
                        ZonaWebID = z.ZonaWebID ?? 0,
                        DistribucionID = z.DistribucionID,
                        StatusID = z.StatusID
                    }).ToArray();
                // Sections are read per zone in Peso order, one query per zone plus one
                // availability lookup per section.
                foreach (ZALLADOR.Objetos.Zona zona in zonas)
                {
                    zona.Secciones = dbc.Seccions.Where(s => s.ZonaID == zona.ID).OrderBy(s => s.Peso)
                        .Select(s => new ZALLADOR.Objetos.Seccion
                        {
                            ID = s.ID,
                            ZonaID = s.ZonaID,
                            Nombre = s.Nombre,
                            Capacidad = s.Capacidad,
                            Color = s.Color,
                            Peso = s.Peso,
                            Puerta = s.Puerta,
                            SeccionWebID = s.SeccionWebID,
                            StatusID = s.StatusID
                        }).ToArray();
                    foreach (ZALLADOR.Objetos.Seccion seccion in zona.Secciones)
                        seccion.Disponibilidad = new[] { Disponibilidad(funcionID, seccion.ID) };
                }
                return zonas;
            }
            finally
            {
                dbc.Dispose();
            }
        }

        /// <summary>
        /// Cuántas entradas quedan en la etapa vigente de la sección.
        /// </summary>
        public int CantidadPuestos(int funcionID, int seccionID, ZALLADOR.Objetos.Canal canal)
        {
            DatabaseDataContext dbc = new DatabaseDataContext();
            try
            {
                // The channel is checked in a context of its own, disposed before the count is
                // read.
                if (!CanalValido(dbc, canal))
                    throw new System.ArgumentException("CANAL NO REGISTRADO EN SISTEMA");
            }
            finally
            {
                dbc.Dispose();
            }
            // The count comes from the function-and-section overload of Disponibilidad, outside
            // the try block.
            return Disponibilidad(funcionID, seccionID).CantidadDisponible;
        }

        /// <summary>
        /// IDs web de los puestos no disponibles de la zona en la función, para el mapa: los
        /// ocupados y, en la venta web (web "true"), también los bloqueados.
        /// </summary>
        public string[] DisponibilidadPuestosMapaWeb(string funcionID, string zonaNombre, string web)
        {
            lock (dispPuestoState)
            {
                // A non-numeric funcionID makes int.Parse throw before any database work.
                int fid = int.Parse(funcionID);
                bool esWeb;
                // A value that does not parse as a boolean leaves esWeb false; parsing ignores
                // case, so "True" and "true" both enable blocked seats.
                bool.TryParse(web, out esWeb);
                DatabaseDataContext dbc = new DatabaseDataContext();
                try
                {
                    // Expired reservations of the whole function are released first, taking
                    // lockState while dispPuestoState is held.
                    ActualizarBasePorFuncion(fid, true);
                    List<string> result = (from t in TicketsDeFuncion(dbc, fid)
                                           from p in dbc.Puestos
                                           where t.PuestoID == p.ID && p.Seccion.Zona.Nombre == zonaNombre && t.StatusID != TicketDevuelto
                                           select p.IDPuestoWeb).ToList();
                    // Blocked seats are reported only for web sale; otherwise the map shows only
                    // seats with a live ticket.
                    if (esWeb)
                    {
                        result.AddRange(dbc.Bloqueados
                            .Where(bl => (bl.FuncionID == fid || bl.FuncionID == null) && bl.Puesto.Seccion.Zona.Nombre == zonaNombre)
                            .Select(bl => bl.Puesto.IDPuestoWeb));
                    }
                    // Seats without a web ID are dropped, IDs are trimmed and duplicates removed,
                    // so a seat both sold and blocked appears once.
                    return result.Where(id => id != null).Select(id => id.Trim()).Distinct().ToArray();
                }
                finally
                {
                    dbc.Dispose();
                }
            }
        }

        #endregion

        #region DEMONIO DE: BLOQUEOS

        /// <summary>
        /// Crea un bloqueo con los puestos, secciones y zonas dados para la función (0: para la
        /// distribución, en todas sus funciones) y devuelve su ID. Los puestos ya vendidos,
        /// reservados o bloqueados quedan fuera.
        /// </summary>
        public int AgregarBloqueoMapasWeb(ZALLADOR.Objetos.Bloqueo bloqueo, int funcionID, int usuarioID)
        {
            return AgregarBloqueo(bloqueo, funcionID, false);
        }

        /// <summary>
        /// Como AgregarBloqueoMapasWeb, para puestos que el usuario tiene reservados en el mapa:
        /// sus reservaciones se liberan y los puestos pasan al bloqueo.
        /// </summary>
        public int AgregarBloqueoReservacion(ZALLADOR.Objetos.Bloqueo bloqueo, int funcionID, int usuarioID)
        {
            return AgregarBloqueo(bloqueo, funcionID, true);
        }

        /// <summary>
        /// Cambia el nombre del bloqueo y deja en él exactamente los puestos dados.
        /// </summary>
        public bool ActualizarBloqueoWeb(ZALLADOR.Objetos.Bloqueo bloqueo, int funcionID, int usuarioID)
        {
            return ActualizarBloqueo(bloqueo, funcionID, false);
        }

        /// <summary>
        /// Como ActualizarBloqueoWeb; las reservaciones de los puestos que entran se liberan.
        /// </summary>
        public bool ActualizarBloqueoReservacion(ZALLADOR.Objetos.Bloqueo bloqueo, int funcionID, int usuarioID)
        {
            return ActualizarBloqueo(bloqueo, funcionID, true);
        }

        /// <summary>
        /// Creates a block code and blocks its seats inside one transaction under dispState,
        /// returning the new code's ID; any failure is rolled back and rethrown.
        /// </summary>
        private int AgregarBloqueo(ZALLADOR.Objetos.Bloqueo bloqueo, int funcionID, bool liberarReservaciones)
        {
            lock (dispState)
            {
                DatabaseDataContext dbc = new DatabaseDataContext();
                dbc.Connection.Open();
                dbc.Transaction = dbc.Connection.BeginTransaction();
                try
                {
                    // The code row is saved first, so its generated ID exists before the Bloqueado
                    // rows that reference it are built.
                    CodigoBloqueo codigo = new CodigoBloqueo();
                    codigo.Nombre = bloqueo.Nombre;
                    dbc.CodigoBloqueos.InsertOnSubmit(codigo);
                    dbc.SubmitChanges();

                    // funcionID 0 turns into function-wide blocks inside Bloquear; seats that
                    // Bloquear skips are left out silently.
                    Bloquear(dbc, codigo.ID, PuestosDelBloqueo(dbc, bloqueo), funcionID, liberarReservaciones);

                    dbc.SubmitChanges();
                    dbc.Transaction.Commit();
                    return codigo.ID;
                }
                catch (Exception)
                {
                    dbc.Transaction.Rollback();
                    throw;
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
        /// Renames a block code and makes its seat set for this function scope equal to the
        /// requested one: seats no longer listed are unblocked and new ones go through Bloquear.
        /// Failures, including an unknown code, roll back and return false.
        /// </summary>
        private bool ActualizarBloqueo(ZALLADOR.Objetos.Bloqueo bloqueo, int funcionID, bool liberarReservaciones)
        {
            lock (dispState)
            {
                DatabaseDataContext dbc = new DatabaseDataContext();
                dbc.Connection.Open();
                dbc.Transaction = dbc.Connection.BeginTransaction();
                try
                {
                    // First throws when the ID does not exist; the catch below turns that into
                    // false.
                    CodigoBloqueo codigo = dbc.CodigoBloqueos.Where(cb => cb.ID == bloqueo.ID).First();
                    // A null or empty name keeps the current name.
                    if (!string.IsNullOrEmpty(bloqueo.Nombre))
                        codigo.Nombre = bloqueo.Nombre;

                    List<int> puestos = PuestosDelBloqueo(dbc, bloqueo);
                    // 0 means the block applies to all functions, stored as a null FuncionID.
                    int? fid = funcionID == 0 ? (int?)null : funcionID;
                    // Only rows of this code in the same function scope are compared; rows of
                    // other scopes are left as they are.
                    Bloqueado[] actuales = dbc.Bloqueados.Where(bl => bl.CodigoBloqueoID == codigo.ID && bl.FuncionID == fid).ToArray();
                    // For example, with current seats {1, 2, 3} and requested {2, 3, 4}, seat 1 is
                    // unblocked here and only seat 4 is passed on to Bloquear.
                    foreach (Bloqueado bl in actuales.Where(bl => !puestos.Contains(bl.PuestoID)))
                        dbc.Bloqueados.DeleteOnSubmit(bl);

                    // Except also removes duplicates, so each new seat reaches Bloquear once.
                    Bloquear(dbc, codigo.ID, puestos.Except(actuales.Select(bl => bl.PuestoID)).ToList(), funcionID, liberarReservaciones);

                    dbc.SubmitChanges();
                    dbc.Transaction.Commit();
                    return true;
                }
                catch (Exception)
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

        /// <summary>
        /// IDs de los puestos del bloqueo: los puestos por ID (o por ID web dentro de la
        /// sección del bloqueo) y todos los de sus secciones y zonas.
        /// </summary>
        private static List<int> PuestosDelBloqueo(DatabaseDataContext dbc, ZALLADOR.Objetos.Bloqueo bloqueo)
        {
            // Builds the list of seat IDs a Bloqueo describes; null seat, section or zone arrays
            // count as empty.
            List<int> ids = new List<int>();
            foreach (ZALLADOR.Objetos.Puesto p in bloqueo.Puestos ?? new ZALLADOR.Objetos.Puesto[0])
            {
                // A positive ID is trusted as is, without checking that the seat exists.
                if (p.ID > 0)
                {
                    ids.Add(p.ID);
                    continue;
                }
                // Without an ID, the seat is found by web ID in its own section or, when that is 0
                // or less, in the section of the block; none or several matching seats may be
                // added.
                int seccionID = p.SeccionID > 0 ? p.SeccionID : bloqueo.SeccionID;
                string web = p.IDPuestoWeb == null ? null : p.IDPuestoWeb.Trim();
                // Both sides are trimmed, so web IDs differing only in spaces still match.
                ids.AddRange(dbc.Puestos.Where(pu => pu.SeccionID == seccionID && pu.IDPuestoWeb.Trim() == web).Select(pu => pu.ID));
            }
            // Sections and zones add every one of their seats.
            foreach (ZALLADOR.Objetos.Seccion s in bloqueo.Secciones ?? new ZALLADOR.Objetos.Seccion[0])
                ids.AddRange(dbc.Puestos.Where(pu => pu.SeccionID == s.ID).Select(pu => pu.ID));
            foreach (ZALLADOR.Objetos.Zona z in bloqueo.Zonas ?? new ZALLADOR.Objetos.Zona[0])
                ids.AddRange(dbc.Puestos.Where(pu => pu.Seccion.ZonaID == z.ID).Select(pu => pu.ID));
            // Distinct means a seat named directly and also through its section or zone is blocked
            // only once.
            return ids.Distinct().ToList();
        }

        /// <summary>
        /// Inserts one Bloqueado row per seat for the code, skipping seats already blocked and, for
        /// a specific function, seats with a live ticket unless it is a reservation that may be
        /// released. It only stages changes; the caller submits and commits.
        /// </summary>
        private static void Bloquear(DatabaseDataContext dbc, int codigoBloqueoID, List<int> puestos, int funcionID, bool liberarReservaciones)
        {
            int? fid = funcionID == 0 ? (int?)null : funcionID;
            foreach (int puestoID in puestos)
            {
                // For a specific function, a block of the same function or a function-wide block
                // prevents a new one; for a function-wide block (fid null) any existing block on
                // the seat prevents it.
                if (dbc.Bloqueados.Any(bl => bl.PuestoID == puestoID && (bl.FuncionID == fid || bl.FuncionID == null || fid == null)))
                    continue;
                // Tickets are checked only for a specific function; a function-wide block is
                // inserted even if the seat has tickets in some function.
                if (fid != null)
                {
                    // The first live ticket of the seat in this function is taken.
                    Ticket reservado = TicketsDeFuncion(dbc, funcionID).Where(t => t.PuestoID == puestoID && t.StatusID != TicketDevuelto).FirstOrDefault();
                    if (reservado != null)
                    {
                        // Sold or protected tickets always keep their seat, and reservations keep
                        // it unless liberarReservaciones is set; in those cases the seat is left
                        // out of the block.
                        if (!liberarReservaciones || reservado.StatusID != TicketReservado)
                            continue;
                        // A released reservation gives its seat back to the current stage of the
                        // seat's section before the ticket is deleted and the seat passes to the
                        // block.
                        int seccionID = dbc.Puestos.Where(p => p.ID == puestoID).Select(p => p.SeccionID).First();
                        Disponibilidad disp = EtapaVigente(dbc, funcionID, seccionID);
                        if (disp != null)
                            disp.CantidadDisponible += 1;
                        dbc.Tickets.DeleteOnSubmit(reservado);
                    }
                }
                Bloqueado bloqueado = new Bloqueado();
                bloqueado.CodigoBloqueoID = codigoBloqueoID;
                // Null here means the block holds the seat in every function.
                bloqueado.FuncionID = fid;
                bloqueado.PuestoID = puestoID;
                dbc.Bloqueados.InsertOnSubmit(bloqueado);
            }
        }

        #endregion

        #region DEMONIO DE: DEVOLUCION

        /// <summary>
        /// Devuelve los tickets vendidos de la factura: pasan a estatus 10, sus puestos vuelven a
        /// la disponibilidad y se registra la devolución por su monto. Si ya no queda ningún
        /// ticket vendido en una factura por función, también pasa a estatus 10.
        /// </summary>
        public ZALLADOR.Objetos.Devolucion Devolver(ZALLADOR.Objetos.Devolucion dev, ZALLADOR.Objetos.Ticket[] tickets, int facturaID, int aplicaFacturaDigital)
        {
            lock (dispState)
            {
                DatabaseDataContext dbc = new DatabaseDataContext();
                DateTime now = Comun.ObtenerFechayHora();
                dbc.Connection.Open();
                dbc.Transaction = dbc.Connection.BeginTransaction();
                try
                {
                    // Only the IDs of the given tickets are used; other fields of those objects
                    // are ignored.
                    int[] ids = tickets.Select(t => t.ID).ToArray();
                    // Only tickets of this invoice in status 4 (sold) are returned; IDs from other
                    // invoices or already returned ones are ignored without error.
                    Ticket[] devueltos = (from t in dbc.Tickets
                                          from ff in dbc.FacturaFuncions
                                          where t.FacturaFuncionID == ff.ID && ff.FacturaID == facturaID && ids.Contains(t.ID) && t.StatusID == 4
                                          select t).ToArray();
                    // This plain Exception is rolled back and rethrown, so no Devolucion row is
                    // created when nothing was sold.
                    if (devueltos.Length == 0)
                        throw new Exception("No hay tickets en estatus vendido para realizar la devolución");

                    decimal monto = 0;
                    foreach (Ticket t in devueltos)
                    {
                        t.StatusID = TicketDevuelto;
                        // The refund adds every amount stored on the ticket; for example 200 + 20
                        // + 0 + 0 + 16 = 236.
                        monto += t.Precio + t.Comision + t.ComisionIVA + t.MontoIVA + t.MontoImpuestoMunicipal;
                        FacturaFuncion fc = dbc.FacturaFuncions.Where(f => f.ID == t.FacturaFuncionID).First();
                        // A numbered ticket gives back its seat's section; a free-seating ticket
                        // uses the section the caller put in dev.SeccionID.
                        int seccionID = t.PuestoID != null
                            ? dbc.Puestos.Where(p => p.ID == t.PuestoID).Select(p => p.SeccionID).First()
                            : dev.SeccionID;
                        // The function comes from the ticket's FacturaFuncion, so tickets of
                        // several functions in one invoice each update their own section's current
                        // stage.
                        Disponibilidad disp = EtapaVigente(dbc, (int)fc.FuncionID, seccionID);
                        if (disp != null)
                            disp.CantidadDisponible += 1;
                    }
                    // The status changes are saved before the check below, whose query reads the
                    // database and must see them.
                    dbc.SubmitChanges();

                    // Every FacturaFuncion of the invoice is checked, including ones none of these
                    // tickets belong to; any with no status-4 ticket left is also marked 10.
                    foreach (FacturaFuncion fc in dbc.FacturaFuncions.Where(f => f.FacturaID == facturaID).ToArray())
                    {
                        if (!dbc.Tickets.Any(t => t.FacturaFuncionID == fc.ID && t.StatusID == 4))
                            fc.StatusID = TicketDevuelto;
                    }

                    // One Devolucion row covers all returned tickets with their summed amount,
                    // with no cierre and not yet printed.
                    Devolucion devolucion = new Devolucion();
                    devolucion.UsuarioID = dev.UsuarioID;
                    devolucion.AutorizacionTaquilla = dev.AutorizacionTaquilla;
                    devolucion.CierreID = null;
                    devolucion.Descripcion = dev.Descripcion;
                    devolucion.FacturaID = facturaID;
                    devolucion.Fecha = now;
                    devolucion.FechaImpresion = null;
                    devolucion.Impresa = false;
                    devolucion.Monto = monto;
                    devolucion.StatusID = 1;
                    dbc.Devolucions.InsertOnSubmit(devolucion);
                    dbc.SubmitChanges();

                    dbc.Transaction.Commit();
                    // The caller's dev object is filled only after the commit, with the generated
                    // ID, the amount, the time and the number of tickets returned.
                    dev.ID = devolucion.ID;
                    dev.Monto = monto;
                    dev.Fecha = now;
                    dev.CantidadEntradas = devueltos.Length;
                    return dev;
                }
                catch (Exception)
                {
                    dbc.Transaction.Rollback();
                    throw;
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
    }
}
