/*
 * Exposes WCF REST endpoints for access control. They look up an order, a ticket list or a
 * multiple-access code for a function, mark tickets as admitted, and search buyers and their
 * tickets for the access-control app. Order codes carry a type marker (TR, PA, FF, AM, TI), and
 * the marker picks the private helper that builds the ticket query. The admission helpers all lead
 * to AccesoTickets, which applies the per-ticket counter-or-close rule, and the search helpers
 * lead to BusquedaClienteTickets. Every public operation creates its own DatabaseDataContext and
 * disposes it in a finally block or a using, and each helper opens a separate context of its own.
 * Bad input is reported as WebFaultException<Error>, with code 2001 for a missing parameter and
 * 2002 for a bad format.
 */
using ZALLADOR.Objetos;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Text;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Crypto.Parameters;
using System.Security.Cryptography;
using Org.BouncyCastle.Security;
using System.Web;
using System.Collections.Specialized;
using ZALLADOR.Model;

namespace ZALLADOR.Servicios.Montaje
{
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public partial class SgbControlAcceso
    {
        /// <summary>
        /// GET entry point that admits up to qty tickets of one order for one function. The order
        /// text must carry a type marker. TR tries the order-web lookup and falls back to the
        /// payment lookup, PA uses the payment, FF uses the invoice-function, and AM records one
        /// use of a multiple-access code. Example: orden=TR57, Funcion=3, cantidad=2 strips the
        /// marker to get 57 and asks AccesoOrdenWeb to admit two tickets of function 3.
        /// </summary>
        [WebGet(UriTemplate = "AccesoOrden?orden={oID}&Funcion={fnID}&cantidad={qty}", ResponseFormat = WebMessageFormat.Json)]
        public ControlAcceso AccesoOrden(string oID, string fnID, string qty)
        {
            // These hold the parsed query values. Int32.TryParse leaves a value at 0 when its text
            // is not a number.
            int ordenId = 0;
            int funcionId = 0;
            int cantidad = 0;
            DateTime reqUtcTime = DateTime.UtcNow;
            
            #region Validacion de parametros
            // All three query values are required, and an empty one is refused with code 2001
            // before any database work.
            if (string.IsNullOrEmpty(oID))
            {
                Error error = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro (orden)."
                };

                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrEmpty(fnID))
            {
                Error error = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro (Funcion)."
                };

                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrEmpty(qty))
            {
                Error error = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro (cantidad)."
                };

                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            try
            {
                // A marker such as TR makes oID non-numeric, so ordenId normally stays 0 here. It
                // is filled in by the branch that strips the marker.
                Int32.TryParse(oID, out ordenId);
            }
            catch
            {
                Error error = new Error
                {
                    Code = 2002,
                    Message = "el parametro (orden) tiene un formato errado."
                };

                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            try
            {
                // funcionId and cantidad are forwarded to the helpers as text, and the helpers
                // parse them again with Int32.Parse.
                Int32.TryParse(fnID, out funcionId);
            }
            catch
            {
                Error error = new Error
                {
                    Code = 2002,
                    Message = "el parametro (Funcion) tiene un formato errado."
                };

                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            try
            {
                // A cantidad of 0, whether sent as 0 or left by unparseable text, makes
                // AccesoTickets admit every pending ticket of the order.
                Int32.TryParse(qty, out cantidad);
            }
            catch
            {
                Error error = new Error
                {
                    Code = 2002,
                    Message = "el parametro (cantidad) tiene un formato errado."
                };

                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            #endregion

            // Only the AM branch writes through this context. The TR, PA and FF helpers open and
            // dispose their own contexts.
            ZALLADOR.Model.DatabaseDataContext db = new ZALLADOR.Model.DatabaseDataContext();
            try
            {
                ZALLADOR.Objetos.ControlAcceso ca = new ZALLADOR.Objetos.ControlAcceso();
                // The order and function text are passed to Model.Comun.LogGeneral before
                // dispatch, so this call happens even when a later step throws.
                Model.Comun.LogGeneral("controlacceso ", "borrado ticket y actualizacion de disponibilidad", "orden: " + oID + "; funcion " + fnID);
                
                // Markers are tested in the order TR, PA, FF, AM on the upper-cased text. A code
                // containing more than one marker takes the first branch that matches.
                if (oID.ToUpper().Contains(ZALLADOR.Objetos.OrdenType.TR.ToString()))
                {
                    // Splitting on the marker with empty entries removed leaves the digits first:
                    // TR57 becomes ["57"], which parses to 57.
                    ordenId = Int32.Parse(oID.Split(new string[] { ZALLADOR.Objetos.OrdenType.TR.ToString() }, StringSplitOptions.RemoveEmptyEntries)[0]);
                    ca = AccesoOrdenWeb(ordenId.ToString(), funcionId.ToString(), cantidad.ToString());
                    // When the order-web lookup does not grant access (no tickets, none pending,
                    // or too few pending), the same number is retried as a payment ID.
                    if (!ca.acceso)
                        ca = AccesoPago(ordenId.ToString(), funcionId.ToString(), cantidad.ToString());
                }
                else if (oID.ToUpper().Contains(ZALLADOR.Objetos.OrdenType.PA.ToString()))
                {
                    ordenId = Int32.Parse(oID.Split(new string[] { ZALLADOR.Objetos.OrdenType.PA.ToString() }, StringSplitOptions.RemoveEmptyEntries)[0]);
                    ca = AccesoPago(ordenId.ToString(), funcionId.ToString(), cantidad.ToString());
                }
                else if (oID.ToUpper().Contains(ZALLADOR.Objetos.OrdenType.FF.ToString()))
                {
                    ordenId = Int32.Parse(oID.Split(new string[] { ZALLADOR.Objetos.OrdenType.FF.ToString() }, StringSplitOptions.RemoveEmptyEntries)[0]);
                    ca = AccesoFacturaFuncion(ordenId.ToString(), funcionId.ToString(), cantidad.ToString());
                }
                else if (oID.ToUpper().Contains(ZALLADOR.Objetos.OrdenType.AM.ToString()))
                {
                    string ordenIdP = oID.Split(new string[] { ZALLADOR.Objetos.OrdenType.AM.ToString() }, StringSplitOptions.RemoveEmptyEntries)[0];
                    // The text after the AM marker is treated as a multiple-access code.
                    // BusquedaClienteAccesoMultiples only confirms that the code exists and
                    // returns it as a single ticket whose ID is the code ID.
                    TicketPorCliente ticket = BusquedaClienteAccesoMultiples(ordenIdP.ToString(), funcionId.ToString());
                    if (ticket.valido)
                    {
                        // Each scan of a valid code inserts a new CodigoAccesoMultipleAcceso row
                        // stamped with the UTC time and the function. Earlier rows for the same
                        // code do not limit admission.
                        CodigoAccesoMultipleAcceso ca_tmp = new CodigoAccesoMultipleAcceso();
                        ca_tmp.Fecha = DateTime.UtcNow;
                        ca_tmp.FuncionID = Int32.Parse(fnID);
                        // The code ID is read from ticket.First().ID, because the helper returns
                        // exactly one ticket built from it.
                        ca_tmp.CodigoAccesoMultipleID = ticket.ticket.First().ID;
                        db.CodigoAccesoMultipleAccesos.InsertOnSubmit(ca_tmp);
                        db.SubmitChanges();

                        return new ControlAcceso { acceso = true, mensaje = "", cantidadTickets = 1 };
                    }
                }
                // This line is also reached with the default ControlAcceso when no marker matched
                // or an AM code was not found.
                return ca;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                db.Dispose();
            }
        }



           /// <summary>
           /// Returns the security view of a PA or TR order through stored procedures. The first
           /// two characters are the type and the rest is the number, so PA15 gives type PA and
           /// orderId 15. Any type other than PA, including unknown ones, is looked up with the TR
           /// procedure. Lookup failures come back as an AccesoTicketSeguridad with Error=true
           /// rather than as a fault.
           /// </summary>
           [WebGet(UriTemplate = "AccesoSeguridad?orden={orden}", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.AccesoTicketSeguridad AccesoSeguridad(string orden)
        {
            #region "Validacion de parametros"

            if (string.IsNullOrEmpty(orden))
            {
                Error error = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro (orden)."
                };

                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            string type;
            int orderId;

            try
            {
                // Substring(0, 2) throws for text shorter than two characters, and the catch turns
                // that into code 2002. A non-numeric remainder leaves orderId at 0.
                type = orden.Substring(0, 2);
                Int32.TryParse(orden.Substring(2), out orderId);
            }
            catch
            {
                Error error = new Error
                {
                    Code = 2002,
                    Message = "el parametro (orden) tiene un formato errado."
                };

                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            #endregion

            ZALLADOR.Model.DatabaseDataContext db = new ZALLADOR.Model.DatabaseDataContext();
            try
            {
                if (type == "PA")
                {
                    // Only the first row the procedure returns is used. When there is no row, the
                    // OrdenNotFound result below is returned.
                    var AccessTicketPago = db.SP_AccesoTicketSeguridadPA(orderId).FirstOrDefault();

                    if (AccessTicketPago != null)
                    {
                        return new ZALLADOR.Objetos.AccesoTicketSeguridad
                        {
                            Acceso = AccessTicketPago.Acceso,
                            FechaAcceso = AccessTicketPago.FechaAcceso,
                            Descripcion = AccessTicketPago.Descripcion,
                            TipoEntrada = AccessTicketPago.TipoEntrada,
                            Puestos = AccessTicketPago.Puestos,
                            Puerta= AccessTicketPago.Puerta,
                            Comprador = AccessTicketPago.Comprador,
                            NumeroTarjeta = AccessTicketPago.NumeroTarjeta,
                            Merchant = AccessTicketPago.Merchant,
                            TipoPago = AccessTicketPago.TipoPago,
                            Referencia = AccessTicketPago.Referencia,
                            SeccionNombre = AccessTicketPago.SeccionNombre,
                            Error = false, 
                            ErrorMessage = null, 
                            OrderType = type,
                            OrderId = orderId, 
                            EmailCliente = AccessTicketPago.EmailCliente,
                            CedulaCliente = AccessTicketPago.CedulaCliente
                            
                        };
                    }
                    else {
                        return new ZALLADOR.Objetos.AccesoTicketSeguridad
                        {
                            Error = true,
                            ErrorMessage = "OrdenNotFound",
                            OrderType = type,
                            OrderId = orderId
                        };
                    }
                }
                else {
                    // Uses the same field mapping as the PA branch, fed by the TR procedure.
                    var AccessTicketPago = db.SP_AccesoTicketSeguridadTR(orderId).FirstOrDefault();

                    if (AccessTicketPago != null)
                    {
                        return new ZALLADOR.Objetos.AccesoTicketSeguridad
                        {
                            Acceso = AccessTicketPago.Acceso,
                            FechaAcceso = AccessTicketPago.FechaAcceso,
                            Descripcion = AccessTicketPago.Descripcion,
                            TipoEntrada = AccessTicketPago.TipoEntrada,
                            Puestos = AccessTicketPago.Puestos,
                            Puerta = AccessTicketPago.Puerta,
                            Comprador = AccessTicketPago.Comprador,
                            NumeroTarjeta = AccessTicketPago.NumeroTarjeta,
                            Merchant = AccessTicketPago.Merchant,
                            TipoPago = AccessTicketPago.TipoPago,
                            Referencia = AccessTicketPago.Referencia,
                            SeccionNombre = AccessTicketPago.SeccionNombre,
                            Error = false,
                            ErrorMessage = null,
                            OrderType = type,
                            OrderId = orderId,
                            EmailCliente = AccessTicketPago.EmailCliente,
                            CedulaCliente = AccessTicketPago.CedulaCliente
                        };
                    }
                    else {
                        return new ZALLADOR.Objetos.AccesoTicketSeguridad
                        {
                            Error = true,
                            ErrorMessage = "OrdenNotFound",
                            OrderType = type,
                            OrderId = orderId
                        };
                    }
                }

            }
            catch (Exception e)
            {
                // Database errors are returned in the response with the exception message. The
                // parsed type and ID are kept so the caller can tell which order failed.
                return new ZALLADOR.Objetos.AccesoTicketSeguridad
                {
                    Error = true,
                    ErrorMessage = e.Message,
                    OrderType = type,
                    OrderId = orderId
                };
            }
            finally
            {
                db.Dispose();
            }
        }
        
        /// <summary>
        /// POST that admits a group of tickets as one unit inside an explicit transaction. The form
        /// field tickets is a JSON array of IDs such as [101,102]. funcionID is used only on the
        /// membership path. A first ID below 20000 that matches a multiple-access code is admitted
        /// on its own as a membership; otherwise the IDs are loaded as tickets.
        /// </summary>
        [WebInvoke(UriTemplate = "AccesoMultipleTickets", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.ControlAcceso AccesoMultipleticket(NameValueCollection nvc)
        {
            // A null collection yields empty strings. The tickets field must deserialize into a
            // non-empty int array, because First() is read before the try block.
            string functionID = nvc == null ? string.Empty : nvc["funcionID"];
            string ticketIds = nvc == null ? string.Empty : nvc["tickets"];
            int[] ticketIdsArray = JsonConvert.DeserializeObject<int[]>(ticketIds);

            ZALLADOR.Model.DatabaseDataContext db = new ZALLADOR.Model.DatabaseDataContext();
            // The connection is opened and the transaction is assigned to the context before any
            // query. This way SubmitChanges, Commit and Rollback all work on the same transaction.
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();
            DateTime reqUtcTime = DateTime.UtcNow;

            //Id de tickets viene en los parametros del request. 
            List<int> ticketIdsList = ticketIdsArray.ToList();

            // Only the first ID decides the membership path, and the rest of the list is ignored
            // there. A low ID with no matching code falls through to the ticket query.
            if (ticketIdsList.First() < 20000)
            {
                // Membresia
                var exist = db.CodigoAccesoMultiples.Any(cam => cam.ID == ticketIdsList.First());
                if (exist)
                {
                    CodigoAccesoMultipleAcceso ca_tmp = new CodigoAccesoMultipleAcceso();
                    ca_tmp.Fecha = DateTime.UtcNow;
                    ca_tmp.FuncionID = Int32.Parse(functionID);
                    ca_tmp.CodigoAccesoMultipleID = ticketIdsList.First();
                    db.CodigoAccesoMultipleAccesos.InsertOnSubmit(ca_tmp);
                    db.SubmitChanges();
                    // This early return commits and releases the connection itself, because it
                    // sits outside the try/finally that does so for the ticket path.
                    db.Transaction.Commit();
                    db.Connection.Close();
                    db.Dispose();

                    // Membership admissions have no seat, so fixed placeholder values fill the
                    // name, row, seat, section and door fields.
                    return new ControlAcceso { acceso = true, mensaje = "", cantidadTickets = 1, nombre = "Abonado", fila = "-", silla = "-", seccion = "-", puerta = "-" };
                }
            }

            try
            {
                // IDs without a ticket row are absent from this list, so cantidadTickets can be
                // smaller than the number of IDs sent.
                List<ZALLADOR.Model.Ticket> tickets = (from t in db.Tickets
                                                       where ticketIdsList.Contains(t.ID)
                                                       select t).ToList();

                // Four parallel lists collect seat details in ticket order and are later joined
                // with ", ". Position n of each joined string refers to the same ticket.
                List<string> puestoFilas = new List<string>();
                List<string> puestoSillas = new List<string>();
                List<string> seccionNombres = new List<string>();
                List<string> seccionPuertas = new List<string>();

                // If any ticket already has Acceso set, no ticket is touched and the transaction
                // is rolled back. A partly used group is refused as a whole.
                if (tickets.Where(x => x.Acceso == true).Count() == 0)
                {
                    tickets.ForEach(ticket =>
                    {
                        // Applies the per-ticket rule shared with the other admission paths. While
                        // both counters are set and CantidadAccesos is below
                        // MaximaCantidadAccesos, the counter goes up and Acceso stays false, so
                        // the ticket can be scanned again. Otherwise the ticket is closed with
                        // Acceso true and a UTC FechaAcceso. Example: 1 of 3 becomes 2 of 3 and
                        // stays open, while 3 of 3 or null counters close it.
                        if(ticket.CantidadAccesos < ticket.MaximaCantidadAccesos &&
                            ticket.CantidadAccesos != null && ticket.MaximaCantidadAccesos != null)
                        {
                            ticket.Acceso = false;
                            ticket.CantidadAccesos = (ticket.CantidadAccesos == null ? 1 : ticket.CantidadAccesos + 1);
                        }
                        else
                        {
                            ticket.Acceso = true;
                            ticket.FechaAcceso = DateTime.UtcNow;
                        }
                        
                        // Tickets without a PuestoID report S/N for row and seat instead of
                        // reading Puesto.
                        puestoFilas.Add(ticket.PuestoID == null ? "S/N" : ticket.Puesto.Fila);
                        puestoSillas.Add(ticket.PuestoID == null ? "S/N" : ticket.Puesto.Numero);
                        seccionNombres.Add(ticket.TipoEntrada.Etapa.Disponibilidad.Seccion.Nombre);
                        seccionPuertas.Add(ticket.TipoEntrada.Etapa.Disponibilidad.Seccion.Puerta);
                    });

                    // The changes are saved within the transaction and become permanent only at
                    // Commit.
                    db.SubmitChanges();
                    db.Transaction.Commit();

                    // The buyer name comes from the first loaded ticket's invoice. acceso is true
                    // even for tickets that only had their counter raised.
                    return new ControlAcceso { acceso = true, mensaje = "", cantidadTickets = tickets.Count(), nombre = tickets.First()?.FacturaFuncion.Factura.NombreCliente, fila = String.Join(", ", puestoFilas), silla = String.Join(", ", puestoSillas), seccion = String.Join(", ", seccionNombres), puerta = String.Join(", ", seccionPuertas) };
                }
                else
                {
                    db.Transaction.Rollback();
                    return new ControlAcceso { acceso = false, mensaje = "Uno o mas ticket ya tenian acceso" };
                }

            }
            catch (Exception ex)
            {
                // Any failure undoes every pending ticket update and puts the exception message in
                // debugMessage.
                db.Transaction.Rollback();
                return new ControlAcceso { acceso = false, mensaje = "Ocurrio un error", debugMessage = ex.Message };
            }
            finally
            {
                // Runs on every path through the try, including the refusal branch, and releases
                // the connection opened above.
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }
        
        /// <summary>
        /// App variant of AccesoMultipleticket, with the same JSON form fields, transaction and
        /// whole-group refusal rule. It has no membership path. It returns one ControlAcceso per
        /// ticket, ordered by section name, instead of one joined summary.
        /// </summary>
        [WebInvoke(UriTemplate = "AccesoMultipleTicketsApp", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public ControlAcceso[] AccesoMultipleTicketsApp(NameValueCollection nvc)
        {
            string functionID = nvc == null ? string.Empty : nvc["funcionID"];
            string ticketIds = nvc == null ? string.Empty : nvc["tickets"];
            // The tickets field must hold a JSON int array. Deserialization runs before the try,
            // so a failure here escapes as an exception rather than as the error reply.
            int[] ticketIdsArray = JsonConvert.DeserializeObject<int[]>(ticketIds);
            DateTime reqUtcTime = DateTime.UtcNow;

            ZALLADOR.Model.DatabaseDataContext db = new ZALLADOR.Model.DatabaseDataContext();
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();

            List<int> lista = ticketIdsArray.ToList();

            try
            {
                List<ZALLADOR.Model.Ticket> tickets = (from p in db.Tickets
                                                       where lista.Contains(p.ID)
                                                       select p).ToList();

                // The whole batch is refused when any ticket already has Acceso true, and the
                // rollback leaves every counter unchanged.
                if (tickets.Where(x => x.Acceso == true).Count() == 0)
                {
                    tickets.ForEach(a =>
                    {
                        // Uses the same counter-or-close rule as AccesoTickets. Below the maximum
                        // the counter rises and the ticket stays open; otherwise it is closed with
                        // a UTC timestamp.
                        if (a.CantidadAccesos < a.MaximaCantidadAccesos &&
                            a.CantidadAccesos != null && a.MaximaCantidadAccesos != null)
                        {
                            a.Acceso = false;
                            a.CantidadAccesos = (a.CantidadAccesos == null ? 1 : a.CantidadAccesos + 1);
                        }
                        else
                        {
                            a.Acceso = true;
                            a.FechaAcceso = DateTime.UtcNow;
                        }
                    });

                    db.SubmitChanges();
                    db.Transaction.Commit();

                    // The projection runs after Commit on tickets still attached to the open
                    // context, so navigation properties such as Puesto and Seccion can still be
                    // read. OrderBy groups the seats of each section together and keeps the loaded
                    // order within a section.
                    return (from t in tickets
                            select new ControlAcceso() { acceso = true, fila = t.PuestoID == null ? "S/N" : t.Puesto.Fila, seccion = t.TipoEntrada.Etapa.Disponibilidad.Seccion.Nombre, silla = t.PuestoID == null ? "S/N" : t.Puesto.Numero }).ToList().OrderBy(x => x.seccion).ToArray();
                }
                else
                {
                    db.Transaction.Rollback();
                    return new ControlAcceso[] { new ControlAcceso { acceso = false, mensaje = "Uno o mas ticket ya tenian acceso" } };

                }
            }
            catch (Exception)
            {
                db.Transaction.Rollback();
                // The exception message is not included in this reply, unlike
                // AccesoMultipleticket, which sends it as debugMessage.
                return new ControlAcceso[] { new ControlAcceso { acceso = false, mensaje = "Ocurrio un error" } };
            }
            finally {
                db.Transaction = null;
                db.Connection.Close(); 
                db.Dispose();
            }
        }



        /// <summary>
        /// GET that admits one ticket by its ID, for manual entry. It uses the same
        /// counter-or-close rule with no explicit transaction, so the update is saved by a single
        /// SubmitChanges.
        /// </summary>
        [WebGet(UriTemplate = "AccesoticketManual?ticket={tID}", ResponseFormat = WebMessageFormat.Json)]
        public ControlAcceso AccesoticketManual(string tID)
        {
            int ticketId = 0;

            #region Validacion de parametros
            if (string.IsNullOrEmpty(tID))
            {
                Error error = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro (ticket)."
                };

                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            try
            {
                // Non-numeric text leaves ticketId at 0, which is then looked up like any other
                // ID.
                Int32.TryParse(tID, out ticketId);
            }
            catch
            {
                Error error = new Error
                {
                    Code = 2002,
                    Message = "el parametro (ticket) tiene un formato errado."
                };

                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            #endregion

            DateTime reqUtcTime = DateTime.UtcNow;
            ZALLADOR.Model.DatabaseDataContext db = new ZALLADOR.Model.DatabaseDataContext();
            try
            {
                // First() throws when no ticket has this ID, and the catch rethrows it. A missing
                // ticket therefore surfaces as a fault rather than as an acceso false reply.
                ZALLADOR.Model.Ticket ticket = (from t in db.Tickets
                                                where t.ID == ticketId
                                                select t).First();
                // Only tickets not yet closed are processed. A closed ticket gets the
                // already-admitted message and nothing is written.
                if (!ticket.Acceso)
                {
                    if (ticket.CantidadAccesos < ticket.MaximaCantidadAccesos &&
                            ticket.CantidadAccesos != null && ticket.MaximaCantidadAccesos != null)
                    {
                        ticket.Acceso = false;
                        ticket.CantidadAccesos = (ticket.CantidadAccesos == null ? 1 : ticket.CantidadAccesos + 1);
                    }
                    else
                    {
                        ticket.Acceso = true;
                        ticket.FechaAcceso = DateTime.UtcNow;
                    }

                    db.SubmitChanges();

                    // acceso is true both when the ticket is closed and when only its counter
                    // rose.
                    return new ControlAcceso { acceso = true, mensaje = "", cantidadTickets = 1, fila = ticket.PuestoID == null ? "S/N" : ticket.Puesto.Fila, nombre = ticket.FacturaFuncion.Factura.NombreCliente, seccion = ticket.TipoEntrada.Etapa.Disponibilidad.Seccion.Nombre, silla = ticket.PuestoID == null ? "S/N" : ticket.Puesto.Numero };
                }
                else
                {
                    return new ControlAcceso { acceso = false, mensaje = "Ya se le dio acceso este ticket" };
                }

            }
            catch
            {
                throw;
            }
            finally
            {
                db.Dispose();
            }
        }

        //Funciones para BuscarCliente en la App control de acceso
        [WebGet(UriTemplate = "BusquedaCliente?filtro={texto}&funcion={fnID}", ResponseFormat = WebMessageFormat.Json)]
        public TicketPorCliente[] BusquedaCliente(string texto, string fnID)
        {
            // Searches the buyers of one function by free text and returns one entry per order,
            // with its tickets. The Access-Control headers allow calls from any origin with the
            // listed methods and headers.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");
            
            // This variable holds the value of the funcion query parameter, which is passed as the
            // first argument to ControlAccesoReportes.
            int usuarioId = 0;

            #region Validacion de parametros
            if (string.IsNullOrEmpty(texto))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro (filtro).";

                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            try
            {
                // fnID is not required. An empty or non-numeric value leaves 0, and the procedure
                // runs with that 0.
                Int32.TryParse(fnID, out usuarioId);
            }
            catch
            {
                Error error = new Error();
                error.Code = 2002;
                error.Message = "el parametro (usuarioID) tiene un formato errado.";

                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            #endregion

            DateTime reqUtcTime = DateTime.UtcNow;
            ZALLADOR.Model.DatabaseDataContext db = new ZALLADOR.Model.DatabaseDataContext();
            try
            {
                // Each procedure row becomes a ControlAccesoReportes with nulls replaced. TicketID
                // and FacturaFuncionID default to 0 and Acceso to false. A missing access date
                // becomes DateTime's default and a missing sale date becomes the current UTC time,
                // with both dates shifted to the row's TimeZoneNombre.
                var qTicket = db.ControlAccesoReportes(usuarioId, texto);
                var objects = from ti in qTicket
                              select new ZALLADOR.Objetos.ControlAccesoReportes
                              {
                                  // TimeZoneInfo.FindSystemTimeZoneById throws for a zone name the
                                  // host does not know, which aborts the whole search.
                                  TicketID = ti.TicketID ?? 0,
                                  ticketFila = ti.ticketFila,
                                  asiento = ti.asiento,
                                  ZonaNombre = ti.ZonaNombre,
                                  SeccionPuerta = ti.SeccionPuerta,
                                  Acceso = ti.Acceso ?? false,
                                  fechaAcceso = (ti.fechaAcceso != null ? Model.Comun.DateTimeWithZone(ti.fechaAcceso.Value, TimeZoneInfo.FindSystemTimeZoneById(ti.TimeZoneNombre)) : new DateTime()),
                                  FechaVenta = Model.Comun.DateTimeWithZone(ti.FechaVenta ?? DateTime.UtcNow, TimeZoneInfo.FindSystemTimeZoneById(ti.TimeZoneNombre)),
                                  Orden = ti.Orden,
                                  Nombre = ti.Nombre,
                                  Email = ti.Email,
                                  Telefono = ti.Telefono,
                                  FacturaFuncionID = ti.FacturaFuncionID ?? 0
                              };

                // The list is built once because the grouping below filters it again for every
                // order.
                List<ZALLADOR.Objetos.ControlAccesoReportes> accesoReportesList = objects.ToList();
                // The Distinct comparer keeps one representative row per group. Each
                // representative's FacturaFuncionID then gathers all rows with that ID as the
                // order's tickets, and ComparadorTicket removes duplicate ticket rows. Example:
                // with representatives for FacturaFuncionID 10 and 11, rows 10, 10 and 11 yield
                // two entries, the first holding two tickets.
                var values = accesoReportesList.Distinct(new ZALLADOR.Objetos.CompradorControlAccesoReportesFacturaFuncionID()).ToList().Select(tt => new ZALLADOR.Objetos.TicketPorCliente
                {
                    orden = tt.Orden,
                    cliente = new ZALLADOR.Objetos.Cliente
                    {
                        Nombre = tt.Nombre,
                        Email = tt.Email,
                        Telefono = tt.Telefono
                    },
                    ticket = (from t in accesoReportesList.Where(x => x.FacturaFuncionID == tt.FacturaFuncionID).ToList()
                              select new ZALLADOR.Objetos.Ticket
                              {
                                  ID = t.TicketID,
                                  Fila = t.ticketFila,
                                  Asiento = t.asiento,
                                  Zona = t.ZonaNombre,
                                  acceso = t.Acceso,
                                  FechaAcceso = t.fechaAcceso,
                                  FechaVenta = t.FechaVenta,
                                  Puerta = t.SeccionPuerta
                              }).Distinct(new ZALLADOR.Objetos.ComparadorTicket()).ToArray()
                }).ToArray();
                return values;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                db.Dispose();
            }
        }

        #region VIEJO - POST - BUSQUEDA CLIENTE
        /// <summary>
        /// Runs the same search as BusquedaCliente, exposed through WebInvoke with the filter and
        /// function in the query string, and without the Access-Control headers.
        /// </summary>
        [WebInvoke(UriTemplate = "BusquedaClientePost?filtro={texto}&funcion={fnID}", ResponseFormat = WebMessageFormat.Json)]
        public TicketPorCliente[] BusquedaClientePost(string texto, string fnID)
        {
            int usuarioId = 0;

            #region Validacion de parametros
            if (string.IsNullOrEmpty(texto))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(filtro).";

                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            try
            {
                // As in BusquedaCliente, an unusable function value falls back to 0.
                Int32.TryParse(fnID, out usuarioId);
            }
            catch
            {
                Error error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(usuarioID) tiene un formato errado.";

                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            #endregion

            DateTime reqUtcTime = DateTime.UtcNow;
            ZALLADOR.Model.DatabaseDataContext db = new ZALLADOR.Model.DatabaseDataContext();
            try
            {
                var qTicket = db.ControlAccesoReportes(usuarioId, texto);
                var objects = from ti in qTicket
                              select new ZALLADOR.Objetos.ControlAccesoReportes
                              {
                                  TicketID = ti.TicketID ?? 0,
                                  ticketFila = ti.ticketFila,
                                  asiento = ti.asiento,
                                  ZonaNombre = ti.ZonaNombre,
                                  SeccionPuerta = ti.SeccionPuerta,
                                  Acceso = ti.Acceso ?? false,
                                  fechaAcceso = (ti.fechaAcceso != null ? Model.Comun.DateTimeWithZone(ti.fechaAcceso.Value, TimeZoneInfo.FindSystemTimeZoneById(ti.TimeZoneNombre)) : new DateTime()),
                                  FechaVenta = Model.Comun.DateTimeWithZone(ti.FechaVenta ?? DateTime.UtcNow, TimeZoneInfo.FindSystemTimeZoneById(ti.TimeZoneNombre)),
                                  Orden = ti.Orden,
                                  Nombre = ti.Nombre,
                                  Email = ti.Email,
                                  Telefono = ti.Telefono,
                                  FacturaFuncionID = ti.FacturaFuncionID ?? 0
                              };

                // The list is built once so the per-order filtering below reuses the converted
                // rows.
                List<ZALLADOR.Objetos.ControlAccesoReportes> tempData = objects.ToList();
                // Grouping and ticket deduplication work exactly as in BusquedaCliente.
                var values = tempData.Distinct(new ZALLADOR.Objetos.CompradorControlAccesoReportesFacturaFuncionID()).ToList().Select(tt => new ZALLADOR.Objetos.TicketPorCliente
                {
                    orden = tt.Orden,
                    cliente = new ZALLADOR.Objetos.Cliente
                    {
                        Nombre = tt.Nombre,
                        Email = tt.Email,
                        Telefono = tt.Telefono
                    },
                    ticket = (from t in tempData.Where(x => x.FacturaFuncionID == tt.FacturaFuncionID).ToList()
                              select new ZALLADOR.Objetos.Ticket
                              {
                                  ID = t.TicketID,
                                  Fila = t.ticketFila,
                                  Asiento = t.asiento,
                                  Zona = t.ZonaNombre,
                                  acceso = t.Acceso,
                                  FechaAcceso = t.fechaAcceso,
                                  FechaVenta = t.FechaVenta,
                                  Puerta = t.SeccionPuerta
                              }).Distinct(new ZALLADOR.Objetos.ComparadorTicket()).ToArray()
                }).ToArray();
                return values;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                db.Dispose();
            }
        } 
        #endregion

        /// <summary>
        /// Resolves a scanned code to the buyer and tickets of an order for one function, without
        /// admitting anything. A dynamic code is first decrypted and checked for freshness. The
        /// code text is then routed by its marker to the TR, PA, FF or AM lookup, or returned for
        /// per-ticket validation when it carries TI.
        /// </summary>
        [WebGet(UriTemplate = "BusquedaClienteControlAcceso?orden={oID}&Funcion={fnID}", ResponseFormat = WebMessageFormat.Json)]
        public TicketPorCliente BusquedaClienteControlAcceso(string oID, string fnID)
        {
            int ordenId = 0;
            int funcionID = 0;
            // Holds the current time in Unix seconds, which is later compared with the timestamp
            // inside a dynamic code.
            long actualTime = new DateTimeOffset(DateTime.UtcNow).ToUnixTimeSeconds();

            #region Validacion de parametros
            if (string.IsNullOrEmpty(oID))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(orden).";

                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrEmpty(fnID))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(Funcion).";

                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            

            try
            {
                // A non-numeric function leaves funcionID at 0, and the later lookups run with
                // that 0.
                Int32.TryParse(fnID, out funcionID);
            }
            catch
            {
                Error error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(usuarioID) tiene un formato errado.";

                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            #endregion

            DateTime reqUtcTime = DateTime.UtcNow;
            ZALLADOR.Model.DatabaseDataContext db = new ZALLADOR.Model.DatabaseDataContext();
            try
            {
                ZALLADOR.Objetos.TicketPorCliente tpc = new ZALLADOR.Objetos.TicketPorCliente();
                // This default reply is returned when no marker below matches.
                tpc.mensaje = "1)Orden no existe";

                // Dynamic codes carry the SIM marker. The Base64 text after the @ must decrypt
                // with the key stored for this function.
                if (oID.ToUpper().Contains("RENNEMEX: SIM"))
                {
                    var temp = oID.Split(new string[] { ": SIM@" }, StringSplitOptions.RemoveEmptyEntries);

                    // Array of dynamic code
                    byte[] qrByte = System.Convert.FromBase64String(temp[1]);

                    // Getting pem string by function id
                    string publicKeyPem = "";

                    try
                    {
                        // The function's encKey column holds JSON whose pem property is the key
                        // text. A missing function, bad JSON or a missing property becomes a fault
                        // with status 204 and the exception message.
                        string json = db.Funcions.First(x => x.ID == funcionID).encKey;
                        JObject jsonObject = JsonConvert.DeserializeObject<JObject>(json);
                        publicKeyPem = jsonObject.GetValue("pem").ToString();
                    }
                    catch (Exception ex)
                    {
                        Error error = new Error();
                        error.Code = 0;
                        error.Message = ex.Message;

                        throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
                    }

                    // Creating an RSA object and importing its key parameters
                    var rsa = RSA.Create();
                    // The PEM object is cast to RsaPrivateCrtKeyParameters, so the stored key must
                    // be an RSA private key. DotNetUtilities converts it to RSAParameters for the
                    // .NET RSA object.
                    var pemReader = new PemReader(new StringReader(publicKeyPem));
                    var keyPair = pemReader.ReadObject();
                    var rsaParameters = DotNetUtilities.ToRSAParameters(keyPair as RsaPrivateCrtKeyParameters);
                    rsa.ImportParameters(rsaParameters);

                    // Decrypt data and converting it to string
                    var dataBytes = rsa.Decrypt(qrByte, RSAEncryptionPadding.Pkcs1);
                    // The decrypted text is pipe-separated: a type that must be Ticket, a Unix
                    // timestamp in seconds, and the inner order code.
                    string dataString = Encoding.UTF8.GetString(dataBytes);

                    temp = dataString.Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries);

                    if (temp[0] != "Ticket")
                        return new TicketPorCliente() { orden = oID, valido = false, mensaje = "4)El tipo de código dinámico es incorrecto" };

                    // An unparseable timestamp leaves 0, which fails the freshness test against
                    // any current clock.
                    long dynamicTime;
                    long.TryParse(temp[1], out dynamicTime);

                    // A code is accepted only within 30 seconds either side of server time.
                    // Example: stamped at 1000, it passes when checked at 1025 and fails at 1031.
                    if (Math.Abs(dynamicTime - actualTime) > 30)
                        return new TicketPorCliente() { orden = oID, valido = false, mensaje = "5)El código dinámico ha expirado" };

                    // The decrypted inner code replaces oID and goes through the same marker
                    // checks as a printed code.
                    oID = temp[2];
                }

                // In printed codes the marker follows a prefix, so splitting on TR leaves the
                // prefix first and the number second, which is why index 1 is read. Example:
                // "<prefix>: TR57" yields 57.
                if (oID.ToUpper().Contains("RENNEMEX: TR"))
                {
                    ordenId = Int32.Parse(oID.Split(new string[] { OrdenType.TR.ToString() }, StringSplitOptions.RemoveEmptyEntries)[1]);
                    tpc = BusquedaClienteOrdenWeb(ordenId.ToString(), funcionID.ToString());
                }
                else if (oID.ToUpper().Contains("RENNEMEX: PA"))
                {
                    ordenId = Int32.Parse(oID.Split(new string[] { OrdenType.PA.ToString() }, StringSplitOptions.RemoveEmptyEntries)[1]);
                    tpc = BusquedaClienteAccesoPago(ordenId.ToString(), funcionID.ToString());
                }
                else if (oID.ToUpper().Contains("RENNEMEX: FF"))
                {
                    ordenId = Int32.Parse(oID.Split(new string[] { OrdenType.FF.ToString() }, StringSplitOptions.RemoveEmptyEntries)[1]);                    
                    tpc = BusquedaClienteAccesoFacturaFuncion(ordenId.ToString(), funcionID.ToString());
                }
                else if (oID.ToUpper().Contains("RENNEMEX: TI"))
                {
                    // TI codes are not looked up here. The caller gets validarTickets true and, as
                    // the order, the trimmed text after the marker, so it can validate ticket by
                    // ticket.
                    tpc.validarTickets = true;
                    tpc.orden = oID.Split(new string[] { ": TI" }, StringSplitOptions.RemoveEmptyEntries)[1].Trim();
                }
                else if (oID.ToUpper().Contains("TM: TI"))
                {
                    tpc.validarTickets = true;
                    tpc.orden = oID.Split(new string[] { ": TI" }, StringSplitOptions.RemoveEmptyEntries)[1].Trim();
                }
                //multiple tickets validation
                else if (oID.ToUpper().Contains("TM: AM"))
                {
                    // The AM text is passed untrimmed, and BusquedaClienteAccesoMultiples trims it
                    // before parsing.
                    string ordenIdM = oID.Split(new string[] { ": AM" }, StringSplitOptions.RemoveEmptyEntries)[1];
                    tpc = BusquedaClienteAccesoMultiples(ordenIdM.ToString(), funcionID.ToString());
                }
                //Multiples validation via PDF vochers display barcode
                else if (oID.ToUpper().Contains("RENNEMEX: AM"))
                {
                    // Printed AM barcodes resolve the same way as AM codes read by the app.
                    string ordenCode = oID.Split(new string[] { ": AM" }, StringSplitOptions.RemoveEmptyEntries)[1];
                    tpc = BusquedaClienteAccesoMultiples(ordenCode.ToString(), funcionID.ToString());
                }

                return tpc;
            }
            catch
            {
                throw;
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Looks up the user whose person email matches, ignoring case and surrounding spaces, and
        /// returns its ID and Login. When no user matches, an empty Usuario is returned instead of
        /// null.
        /// </summary>
        [WebGet(UriTemplate = "ValidarEmailApp?correo={c}", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.Usuario ValidarEmailApp(string c)
        {
            #region Validacion de parametros
            if (string.IsNullOrEmpty(c))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(correo).";

                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            #endregion

            DateTime reqUtcTime = DateTime.UtcNow;
            ZALLADOR.Model.DatabaseDataContext db = new ZALLADOR.Model.DatabaseDataContext();
            try
            {
                var obj = new ZALLADOR.Objetos.Usuario();
                // Joins Personas to Usuarios on PersonaID. When several rows match, only the first
                // is used.
                var usuario = (from p in db.Personas
                               join u in db.Usuarios on p.ID equals u.PersonaID
                               where p.CorreoElectronico.ToUpper().Trim() == c.ToUpper().Trim()
                               select new ZALLADOR.Objetos.Usuario { ID = u.ID, Login = u.Login }).FirstOrDefault();

                if (usuario != null)
                    obj = usuario;

                return obj;
            }
            catch
            {
                throw;
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Sends a password-recovery mail to the given address in the given language, and returns
        /// true once sending returns without an exception. The link carries the language, the
        /// user's login and the current UTC time. Each of these is passed through Encriptar with
        /// SHA_256_STRING and then URL-encoded.
        /// </summary>
        [WebGet(UriTemplate = "EnviarCorreoUsuario?correo={c}&idioma={i}", ResponseFormat = WebMessageFormat.Json)]
        public bool EnviarMailRecuperacionContraseña(string c, string i)
        {
            #region Validacion de parametros
            if (string.IsNullOrEmpty(c))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(correo).";

                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            #endregion

            #region Validacion de parametros
            if (string.IsNullOrEmpty(i))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(idioma).";

                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            #endregion

            Encriptar_TM.EncriptarTM.Encriptacion encriptar = new Encriptar_TM.EncriptarTM.Encriptacion();

            ZALLADOR.Model.DatabaseDataContext db = new ZALLADOR.Model.DatabaseDataContext();
            try
            {
                ZALLADOR.Objetos.Correo co = new ZALLADOR.Objetos.Correo();
                // Reuses the email lookup, and the login of the first matching user goes into the
                // name parameter of the link.
                var u = ValidarEmailApp(c);
                // The base address comes from application settings. URL-encoding keeps the encoded
                // values intact inside the query string.
                string url = System.Configuration.ConfigurationManager.AppSettings["RennemexSgb"].ToString() + "RecoveryPassword/Index?lang=" + HttpUtility.UrlEncode(encriptar.Encriptar(i.ToUpper(), Encriptar_TM.EncriptarTM.Encriptacion.Algoritmo.SHA_256_STRING)) + "&name=" + HttpUtility.UrlEncode(encriptar.Encriptar(u.Login, Encriptar_TM.EncriptarTM.Encriptacion.Algoritmo.SHA_256_STRING)) + "&time=" + HttpUtility.UrlEncode(encriptar.Encriptar(DateTime.UtcNow.ToString("yyyyMMddhhmm"), Encriptar_TM.EncriptarTM.Encriptacion.Algoritmo.SHA_256_STRING)); // GEnerando time, username y lan encryptada                
                ZALLADOR.Model.Correo templateCorreo = new ZALLADOR.Model.Correo();

                // The language is upper-cased before it reaches the template and the subject
                // check, so es and ES behave alike.
                co.Body = templateCorreo.BodyRecoveryPassBackstage(co, i.ToUpper(), url);
                co.bbc = false;
                co.EmailFrom = System.Configuration.ConfigurationManager.AppSettings["MailNoReply"];
                co.EmailTo = c;
                // Only ES gets the Spanish subject; every other language gets the English one.
                if (i.ToUpper() == "ES")
                    co.Razon = "Recuperar Contraseña - BACKSTAGE";
                else
                    co.Razon = "Recovery Password - BACKSTAGE";

                templateCorreo.EnviarMail(co);

                return true;
            }
            catch
            {
                throw;
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// POST that stores an email and zipcode registration, but only for a zipcode present in
        /// Condados. The zipcode form field holds a JSON ZipCodeRegister with email and zipcode.
        /// The reply is false for an unknown zipcode and true after the row is saved.
        /// </summary>
        [WebInvoke(UriTemplate = "agregarZipCodeRegister", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool agregarZipCodeRegister(NameValueCollection nvc)
        {
            DateTime reqUtcTime = DateTime.UtcNow;
            ZALLADOR.Model.DatabaseDataContext db = new ZALLADOR.Model.DatabaseDataContext();
            try
            {
                // Tomo los parámetros enviados por POST

                string zipcode = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["zipcode"];

                //Covierte parámetros json enviados por POST
                ZALLADOR.Objetos.ZipCodeRegister zipcode_registrado = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.ZipCodeRegister>(zipcode);

                // Zipcodes are matched exactly, and one matching county row is enough to accept
                // the registration.
                Condado estatusObj = db.Condados.Where(x => x.Zipcode == zipcode_registrado.zipcode).FirstOrDefault();

                if (estatusObj == null)
                    return false;

                // Registrations are stamped with UTC time, which bandShellGetDetailed later
                // filters on.
                Model.BandshellZipcodeRegistration newZipcodeRegistrado = new BandshellZipcodeRegistration
                {
                    Email = zipcode_registrado.email,
                    Zipcode = zipcode_registrado.zipcode,
                    Fecha = DateTime.UtcNow,
                };

                db.BandshellZipcodeRegistrations.InsertOnSubmit(newZipcodeRegistrado);
                db.SubmitChanges();

                return true;

            }
            catch (Exception ex)
            {
                // Se retorna el error si la consulta falla
                Error error = new Error();
                // Any failure, including malformed JSON, is reported as a fault with status 204
                // and the exception message.
                error.Code = 0;
                error.Message = ex.Message;

                throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
            }
        }

        /// <summary>
        /// Returns the registrations saved within a one-day window, each joined to its county.
        /// fecha is a day-month-year value separated by dashes and may be wrapped in quotes.
        /// </summary>
        [WebGet(UriTemplate = "bandShellGetDetailed?fecha={fDesde}", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.ZipCodeRegister[] bandShellGetDetailed(string fDesde)
        {
            // Limpiando fecha de posibles ""
            fDesde = fDesde.Replace("\"", "");

            DateTime reqUtcTime = DateTime.UtcNow;
            ZALLADOR.Model.DatabaseDataContext db = new ZALLADOR.Model.DatabaseDataContext();

            try
            {
                DateTime desde;

                // The split parts are read as [2] year, [1] month and [0] day, so the value must
                // have three dash-separated numbers in d-M-yyyy order. A parse or range error
                // raises a code 2002 fault.
                try
                {
                    // Validando formato de la fecha desde
                    desde = new DateTime(Int32.Parse(fDesde.Split(new char[] { '-' })[2]), Int32.Parse(fDesde.Split(new char[] { '-' })[1]), Int32.Parse(fDesde.Split(new char[] { '-' })[0]));
                }
                catch
                {
                    Error error = new Error
                    {
                        Code = 2002,
                        Message = "el parametro\u00A0(fDesde) tiene un formato errado."
                    };

                    throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
                }


                // Ajuste hora en relación a la zona horaria ET
                desde = desde.AddHours(4);

                // Sumo un día a la fecha hasta
                DateTime hasta = desde.AddDays(1);



                // The window is inclusive at both ends, running from the given day's midnight plus
                // four hours to exactly one day later. Only registrations whose zipcode has a
                // Condados row are returned.
                List<Objetos.ZipCodeRegister> listResult = (from bs in db.BandshellZipcodeRegistrations
                                                            join con in db.Condados on bs.Zipcode equals con.Zipcode
                                                            where bs.Fecha >= desde && bs.Fecha <= hasta
                                                            select new Objetos.ZipCodeRegister
                                                            {
                                                                // County is read from the Condado1 column of the
                                                                // joined county row.
                                                                County = con.Condado1,
                                                                email = bs.Email,
                                                                zipcode = con.Zipcode
                                                            }).ToList();
                return listResult.ToArray();
            }
            catch (Exception ex)
            {
                // Se retorna el error si la consulta falla
                Error error = new Error();
                error.Code = 0;
                error.Message = ex.Message;

                throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Funcion que obtiene la informacion sobre los accesos del multifuncion de acuerdo a los parametros de id de funciones del evento y parametro de 
        /// BUSQUEDA.
        /// </summary>
        [WebInvoke(UriTemplate = "BusquedaClientefunciones", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public List<TicketPorCliente[]> BusquedaClienteFunciones(NameValueCollection nvc)
        {
            // Runs the BusquedaCliente search once per function ID and returns the arrays in the
            // same order as the IDs. The Access-Control headers are the same as in
            // BusquedaCliente.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");

            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

            List<TicketPorCliente[]> results = new List<TicketPorCliente[]>();

            // Both values come from form fields. A null or key-less collection makes them empty,
            // and the checks below refuse that with code 2001.
            string funcionesId = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["funcionesID"];
            string texto = (nvc == null || !nvc.HasKeys()) ? string.Empty : nvc["texto"];
            int[] funciones;

            #region Validacion de parametros
            if (string.IsNullOrEmpty(texto))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(filtro).";

                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrEmpty(funcionesId))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(funcionesID).";

                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            try
            {
                // funcionesID must be a JSON int array such as [12,13]. An empty array passes and
                // yields an empty result list.
                funciones = JsonConvert.DeserializeObject<int[]>(funcionesId);
            }
            catch (Exception)
            {
                Error error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(funcionesID) tiene un formato errado.";

                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            #endregion

            DateTime reqUtcTime = DateTime.UtcNow;
            
            ZALLADOR.Model.DatabaseDataContext db = new ZALLADOR.Model.DatabaseDataContext();
            try
            {
                // Each function gets its own procedure call and its own array, so an order found
                // under two functions appears in both arrays.
                foreach(int funcionID in funciones)
                {
                    var qTicket = db.ControlAccesoReportes(funcionID, texto);
                    var objects = from ti in qTicket
                                  select new ZALLADOR.Objetos.ControlAccesoReportes
                                  {
                                      TicketID = ti.TicketID ?? 0,
                                      ticketFila = ti.ticketFila,
                                      asiento = ti.asiento,
                                      ZonaNombre = ti.ZonaNombre,
                                      SeccionPuerta = ti.SeccionPuerta,
                                      Acceso = ti.Acceso ?? false,
                                      fechaAcceso = (ti.fechaAcceso != null ? Model.Comun.DateTimeWithZone(ti.fechaAcceso.Value, TimeZoneInfo.FindSystemTimeZoneById(ti.TimeZoneNombre)) : new DateTime()),
                                      FechaVenta = Model.Comun.DateTimeWithZone(ti.FechaVenta ?? DateTime.UtcNow, TimeZoneInfo.FindSystemTimeZoneById(ti.TimeZoneNombre)),
                                      Orden = ti.Orden,
                                      Nombre = ti.Nombre,
                                      Email = ti.Email,
                                      Telefono = ti.Telefono,
                                      FacturaFuncionID = ti.FacturaFuncionID ?? 0
                                  };

                    List<ZALLADOR.Objetos.ControlAccesoReportes> tempData = objects.ToList();
                    // Grouping and ticket deduplication are the same as in BusquedaCliente,
                    // applied to this function's rows only.
                    var values = tempData.Distinct(new ZALLADOR.Objetos.CompradorControlAccesoReportesFacturaFuncionID()).ToList().Select(tt => new ZALLADOR.Objetos.TicketPorCliente
                    {
                        orden = tt.Orden,
                        cliente = new ZALLADOR.Objetos.Cliente
                        {
                            Nombre = tt.Nombre,
                            Email = tt.Email,
                            Telefono = tt.Telefono
                        },
                        ticket = (from t in tempData.Where(x => x.FacturaFuncionID == tt.FacturaFuncionID).ToList()
                                  select new ZALLADOR.Objetos.Ticket
                                  {
                                      ID = t.TicketID,
                                      Fila = t.ticketFila,
                                      Asiento = t.asiento,
                                      Zona = t.ZonaNombre,
                                      acceso = t.Acceso,
                                      FechaAcceso = t.fechaAcceso,
                                      FechaVenta = t.FechaVenta,
                                      Puerta = t.SeccionPuerta
                                  }).Distinct(new ZALLADOR.Objetos.ComparadorTicket()).ToArray()
                    }).ToArray();

                    results.Add(values);
                }
                
                return results;
            }
            catch (Exception ex)
            {
                Error error = new Error();
                error.Code = 0;
                error.Message = ex.Message;

                // A failure for any function discards all results and is reported as a fault with
                // status 204.
                throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        //Acceso por orden: TR (orden web, la transaccion del pago), PA (pago) y FF (factura funcion)
        private ControlAcceso AccesoOrdenWeb(string oID, string fnID, string qty)
        {
            // Selects the function's tickets whose invoice has a payment with this transaction ID,
            // ordered by ticket ID so that AccesoTickets admits the lowest IDs first. The context
            // is passed along so the updates are saved by the same context that loaded the
            // tickets.
            int transaccionId = Int32.Parse(oID), funcionId = Int32.Parse(fnID);
            using (ZALLADOR.Model.DatabaseDataContext db = new ZALLADOR.Model.DatabaseDataContext())
            {
                return AccesoTickets(db, (from t in db.Tickets
                                          where t.FacturaFuncion.FuncionID == funcionId
                                          && t.FacturaFuncion.Factura.FacturaPagos.Any(fp => fp.Pago.TransaccionID == transaccionId)
                                          orderby t.ID
                                          select t).ToList(), Int32.Parse(qty));
            }
        }

        private ControlAcceso AccesoPago(string oID, string fnID, string qty)
        {
            // Works like AccesoOrdenWeb but matches the invoice's payments by PagoID.
            int pagoId = Int32.Parse(oID), funcionId = Int32.Parse(fnID);
            using (ZALLADOR.Model.DatabaseDataContext db = new ZALLADOR.Model.DatabaseDataContext())
            {
                return AccesoTickets(db, (from t in db.Tickets
                                          where t.FacturaFuncion.FuncionID == funcionId
                                          && t.FacturaFuncion.Factura.FacturaPagos.Any(fp => fp.PagoID == pagoId)
                                          orderby t.ID
                                          select t).ToList(), Int32.Parse(qty));
            }
        }

        private ControlAcceso AccesoFacturaFuncion(string oID, string fnID, string qty)
        {
            // Matches tickets directly by their FacturaFuncionID, still restricted to the
            // requested function.
            int facturaFuncionId = Int32.Parse(oID), funcionId = Int32.Parse(fnID);
            using (ZALLADOR.Model.DatabaseDataContext db = new ZALLADOR.Model.DatabaseDataContext())
            {
                return AccesoTickets(db, (from t in db.Tickets
                                          where t.FacturaFuncionID == facturaFuncionId && t.FacturaFuncion.FuncionID == funcionId
                                          orderby t.ID
                                          select t).ToList(), Int32.Parse(qty));
            }
        }

        //Da acceso a (cantidad) tickets de la orden que aun no lo tienen
        private ControlAcceso AccesoTickets(ZALLADOR.Model.DatabaseDataContext db, List<ZALLADOR.Model.Ticket> tickets, int cantidad)
        {
            // An empty list means no order matched for this function.
            if (tickets.Count == 0)
                return new ControlAcceso { acceso = false, mensaje = "Orden no existe" };

            // Pending means Acceso is false, which includes tickets whose counter was raised but
            // has not reached the maximum.
            List<ZALLADOR.Model.Ticket> pendientes = tickets.Where(t => !t.Acceso).ToList();
            // When every ticket is closed, the reply carries the latest FechaAcceso, or DateTime's
            // default when none is set.
            if (pendientes.Count == 0)
                return new ControlAcceso { acceso = false, mensaje = "Ya se le dio acceso a los tickets de esta orden", ultimoAcceso = tickets.Max(t => t.FechaAcceso) ?? new DateTime() };
            // A request for more tickets than are pending is refused outright rather than
            // admitting fewer. Example: with 5 tickets, 2 closed and cantidad 4, the reply says
            // only 3 are pending.
            if (cantidad > pendientes.Count)
                return new ControlAcceso { acceso = false, mensaje = "La orden solo tiene " + pendientes.Count + " tickets sin acceso" };

            // A cantidad of 0 or below admits all pending tickets; otherwise the first cantidad
            // tickets by ID are admitted. Example: with 3 pending and cantidad 2, the two lowest
            // IDs are admitted.
            pendientes = pendientes.Take(cantidad > 0 ? cantidad : pendientes.Count).ToList();
            pendientes.ForEach(ticket =>
            {
                // Below the maximum the counter rises and Acceso stays false; otherwise the ticket
                // is closed with a UTC timestamp.
                if (ticket.CantidadAccesos < ticket.MaximaCantidadAccesos &&
                    ticket.CantidadAccesos != null && ticket.MaximaCantidadAccesos != null)
                {
                    ticket.CantidadAccesos = ticket.CantidadAccesos + 1;
                }
                else
                {
                    ticket.Acceso = true;
                    ticket.FechaAcceso = DateTime.UtcNow;
                }
            });
            // One SubmitChanges saves every change in the batch through the caller's context.
            db.SubmitChanges();

            // The buyer's name and email come from the invoice of the first admitted ticket.
            ZALLADOR.Model.Factura factura = pendientes.First().FacturaFuncion.Factura;
            return new ControlAcceso
            {
                acceso = true,
                mensaje = "",
                cantidadTickets = pendientes.Count,
                nombre = factura.NombreCliente,
                emailCliente = factura.EmailCliente,
                fila = String.Join(", ", pendientes.Select(t => t.PuestoID == null ? "S/N" : t.Puesto.Fila)),
                silla = String.Join(", ", pendientes.Select(t => t.PuestoID == null ? "S/N" : t.Puesto.Numero)),
                seccion = String.Join(", ", pendientes.Select(t => t.TipoEntrada.Etapa.Disponibilidad.Seccion.Nombre)),
                puerta = String.Join(", ", pendientes.Select(t => t.TipoEntrada.Etapa.Disponibilidad.Seccion.Puerta))
            };
        }

        //Busqueda del cliente y sus tickets por orden: TR, PA, FF y AM (codigo de acceso multiple)
        private TicketPorCliente BusquedaClienteOrdenWeb(string oID, string fnID)
        {
            // Search counterpart of AccesoOrdenWeb. It uses the same transaction-ID ticket query
            // and hands the result to BusquedaClienteTickets, which reads the tickets without
            // changing them.
            int transaccionId = Int32.Parse(oID), funcionId = Int32.Parse(fnID);
            using (ZALLADOR.Model.DatabaseDataContext db = new ZALLADOR.Model.DatabaseDataContext())
            {
                return BusquedaClienteTickets(oID, (from t in db.Tickets
                                                    where t.FacturaFuncion.FuncionID == funcionId
                                                    && t.FacturaFuncion.Factura.FacturaPagos.Any(fp => fp.Pago.TransaccionID == transaccionId)
                                                    orderby t.ID
                                                    select t).ToList());
            }
        }

        private TicketPorCliente BusquedaClienteAccesoPago(string oID, string fnID)
        {
            // Uses the same ticket query as AccesoPago, for search only.
            int pagoId = Int32.Parse(oID), funcionId = Int32.Parse(fnID);
            using (ZALLADOR.Model.DatabaseDataContext db = new ZALLADOR.Model.DatabaseDataContext())
            {
                return BusquedaClienteTickets(oID, (from t in db.Tickets
                                                    where t.FacturaFuncion.FuncionID == funcionId
                                                    && t.FacturaFuncion.Factura.FacturaPagos.Any(fp => fp.PagoID == pagoId)
                                                    orderby t.ID
                                                    select t).ToList());
            }
        }

        private TicketPorCliente BusquedaClienteAccesoFacturaFuncion(string oID, string fnID)
        {
            // Uses the same ticket query as AccesoFacturaFuncion, for search only.
            int facturaFuncionId = Int32.Parse(oID), funcionId = Int32.Parse(fnID);
            using (ZALLADOR.Model.DatabaseDataContext db = new ZALLADOR.Model.DatabaseDataContext())
            {
                return BusquedaClienteTickets(oID, (from t in db.Tickets
                                                    where t.FacturaFuncionID == facturaFuncionId && t.FacturaFuncion.FuncionID == funcionId
                                                    orderby t.ID
                                                    select t).ToList());
            }
        }

        private TicketPorCliente BusquedaClienteTickets(string oID, List<ZALLADOR.Model.Ticket> tickets)
        {
            // No tickets gives valido false, with the same 1)Orden no existe text as the default
            // reply of BusquedaClienteControlAcceso.
            if (tickets.Count == 0)
                return new TicketPorCliente { orden = oID, valido = false, mensaje = "1)Orden no existe" };

            // The buyer's details come from the first ticket's invoice.
            ZALLADOR.Model.Factura factura = tickets.First().FacturaFuncion.Factura;
            // ultimoAcceso is the latest FechaAcceso over all tickets, or DateTime's default when
            // none has one. Zona here is the zone name of the section, not the section name used
            // in the admission replies.
            return new TicketPorCliente
            {
                orden = oID,
                valido = true,
                mensaje = "",
                cliente = new ZALLADOR.Objetos.Cliente { Nombre = factura.NombreCliente, Email = factura.EmailCliente },
                ultimoAcceso = tickets.Max(t => t.FechaAcceso) ?? new DateTime(),
                ticket = tickets.Select(t => new ZALLADOR.Objetos.Ticket
                {
                    ID = t.ID,
                    Fila = t.PuestoID == null ? "S/N" : t.Puesto.Fila,
                    Asiento = t.PuestoID == null ? "S/N" : t.Puesto.Numero,
                    Zona = t.TipoEntrada.Etapa.Disponibilidad.Seccion.Zona.Nombre,
                    acceso = t.Acceso,
                    FechaAcceso = t.FechaAcceso ?? new DateTime(),
                    FechaVenta = t.FechaVenta,
                    Puerta = t.TipoEntrada.Etapa.Disponibilidad.Seccion.Puerta
                }).ToArray()
            };
        }

        /// <summary>
        /// Confirms that a multiple-access code exists and wraps it as a one-ticket result whose ID
        /// is the code ID and whose acceso is false. Earlier uses of the code are not consulted.
        /// </summary>
        private TicketPorCliente BusquedaClienteAccesoMultiples(string oID, string fnID)
        {
            int codigoId;
            using (ZALLADOR.Model.DatabaseDataContext db = new ZALLADOR.Model.DatabaseDataContext())
            {
                // The text is trimmed before parsing. Non-numeric text or an unknown ID gives
                // valido false.
                if (!Int32.TryParse(oID.Trim(), out codigoId) || !db.CodigoAccesoMultiples.Any(cam => cam.ID == codigoId))
                    return new TicketPorCliente { orden = oID, valido = false, mensaje = "1)Orden no existe" };

                return new TicketPorCliente
                {
                    orden = oID,
                    valido = true,
                    mensaje = "",
                    ticket = new ZALLADOR.Objetos.Ticket[] { new ZALLADOR.Objetos.Ticket { ID = codigoId, acceso = false } }
                };
            }
        }
    }
}
