/*
 * Serves the purchase back end as WCF REST endpoints: it stores a buyer's selection
 * (DetalleRegistro) with a server-computed total, records gateway results as Transaccion rows,
 * turns paid selections into Factura, Pago, FacturaPago and CompraCanal rows, and drives Webpay
 * card payments. Most endpoints read one JSON form field, open their own DatabaseDataContext and
 * wrap related writes in one transaction that is rolled back on any exception. A selection's ID
 * travels in MerchantResponse.DetalleRegistroID, which links payments back to it.
 * RegistrarTransaccionFactura chains helpers that commit separately, so a recorded Transaccion
 * survives a failed invoice. Zero totals instead get a TokenCompra that
 * RegistrarTransaccionFacturaEnCero accepts for ten minutes.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Linq;
using ZALLADOR.Objetos;
using System.Collections.Specialized;
using System.Configuration;
using ZALLADOR.Model;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;
using System.Net;
using ZALLADOR.Http.Responses.Transaccion;
using System.ServiceModel;
using System.Security.Cryptography;
using Newtonsoft.Json;
using CiudadRecinto = ZALLADOR.Model.CiudadRecinto;
using Cliente = ZALLADOR.Model.Cliente;
using Estado = ZALLADOR.Model.Estado;
using FacturaMembresia = ZALLADOR.Model.FacturaMembresia;
using Ticket = ZALLADOR.Model.Ticket;
using TipoEntrada = ZALLADOR.Model.TipoEntrada;

namespace ZALLADOR.Servicios.Montaje
{
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.PerCall)]
    public partial class SgbTransaccion
    {
        /// <summary>
        /// Creates a DetalleRegistro row from the JSON in the form field Registro and returns the
        /// same input object with its new database ID. The ticket amount is recomputed on the
        /// server from the tickets' prices and commissions, or from membership prices, and not
        /// taken from the client. When the resulting Monto is zero, the method also issues a
        /// purchase token, which the zero-amount checkout endpoint requires later.
        /// </summary>
        [WebInvoke(UriTemplate = "AgregarDetalleRegistro", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.DetalleRegistro AgregarDetalleRegistro(NameValueCollection nvc)
        {
            // A null collection or one with no keys yields an empty string, which the check below
            // rejects with error code 2001 before any database work starts.
            string Registro = nvc != null && nvc.HasKeys() ? nvc["Registro"] : string.Empty;
            ZALLADOR.Objetos.DetalleRegistro detallereg = JsonConvert.DeserializeObject<ZALLADOR.Objetos.DetalleRegistro>(Registro);

            // A missing parameter ends the call here with HTTP 400 and code 2001. No data context
            // has been created yet, so nothing needs cleanup.
            if (string.IsNullOrEmpty(Registro))
            {
                var _affr = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(Registro)."
                };
                throw new WebFaultException<Error>(_affr, HttpStatusCode.BadRequest);
            }

            // These CORS headers are written through HttpContext.Current, which exists only when
            // the host runs WCF in ASP.NET compatibility mode; the class attribute allows that
            // mode. The same three headers are repeated in the other DetalleRegistro endpoints.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

            // Each call owns its data context, and the finally block below closes and disposes it
            // whether the call commits, rolls back or throws.
            DatabaseDataContext dc = new DatabaseDataContext();

            dc.Connection.Open();
            // One explicit transaction covers both the DetalleRegistro insert and the optional
            // TokenCompra insert. LINQ to SQL sends every SubmitChanges below through
            // dc.Transaction, so a failure in either insert rolls back both.
            dc.Transaction = dc.Connection.BeginTransaction();

            ZALLADOR.Model.DetalleRegistro drp = new ZALLADOR.Model.DetalleRegistro();

            try
            {
                // Accumulates the server-side ticket total; despite the variable name, the value
                // it ends up holding includes each ticket's commission.
                decimal montoSinComision = 0;
                // tickets is a comma-separated list of IDs, e.g. "15,16,20" becomes [15,16,20].
                // Any entry that is not an integer, including the empty piece left by a trailing
                // comma as in "15,16,", makes int.Parse throw, which lands in the catch below and
                // rolls back.
                int[] ticketId = detallereg.tickets.Split(',').ToList().Select(x => int.Parse(x)).ToArray();
                // A positive FuncionID selects the event path, where the IDs are Ticket rows;
                // otherwise the IDs are read as TicketMembresia rows for a membership purchase.
                if (detallereg.FuncionID > 0)
                {
                    // The projection yields one TipoEntrada per ticket row, so two tickets of the
                    // same type appear twice and are both counted in the sum.
                    List<TipoEntrada> tpl = dc.Tickets.Where(t => ticketId.Contains(t.ID)).Select(t => t.TipoEntrada).ToList();
                    // The channel decides which commission applies: a nonzero canalID uses
                    // Comision1, zero uses Comision. A percentage commission adds Valor percent of
                    // Precio, a fixed one adds Valor. Example: tickets of Precio 50 with a 10
                    // percent commission and Precio 30 with a fixed 2 give (50 + 5) + (30 + 2) =
                    // 87.
                    montoSinComision = detallereg.canalID != 0 ?
                        tpl.Sum(x => x.Precio + (x.Comision1.EsPorcentual

                                    ? (x.Comision1.Valor * x.Precio) / 100
                                    : x.Comision1.Valor))
                                :
                                tpl.Sum(x => x.Precio + (x.Comision.EsPorcentual

                                    ? (x.Comision.Valor * x.Precio) / 100
                                    : x.Comision.Valor));

                    // Only the event path sets FuncionID and only the membership path sets
                    // MembresiaID, so a new row carries one of the two and leaves the other null.
                    drp.FuncionID = detallereg.FuncionID;
                }
                else
                {
                    // Membership tickets carry their own Precio and Comision, so the total is a
                    // plain sum, e.g. two memberships at 40 + 4 give 88. No TipoEntrada commission
                    // rules apply here.
                    montoSinComision = dc.TicketMembresias.Where(tm => ticketId.Contains(tm.ID)).Sum(tm => tm.Precio + tm.Comision);
                    // The additional-membership amount is added only for a positive ID. If no
                    // MembresiaAdicional row matches, FirstOrDefault yields 0 and the total stays
                    // as it was.
                    if (detallereg.MembresiaAdicionalID != null && detallereg.MembresiaAdicionalID > 0)
                    {
                        montoSinComision = montoSinComision + dc.MembresiaAdicionales.Where(ma => ma.ID == detallereg.MembresiaAdicionalID).Select(ma => ma.Monto).FirstOrDefault();
                    }
                    drp.MembresiaID = detallereg.MembresiaID;
                }

                drp.MontoDonacion = detallereg.MontoDonacion;

                // A zero or null promo-code link is not written, so the column keeps its default
                // in those cases.
                if (detallereg.CodigoFuncionCodeID != null && detallereg.CodigoFuncionCodeID != 0)
                    drp.CodigoFuncionCodeID = detallereg.CodigoFuncionCodeID;

                drp.MontoDescuentoPromoCode = detallereg.MontoDescuentoPromocode;
                // The client value survives only when it equals the server total; any mismatch is
                // replaced. With a client MontoTicket of 80 and a server total of 87, the stored
                // value is 87.
                drp.MontoTickets = detallereg.MontoTicket != montoSinComision ? montoSinComision : detallereg.MontoTicket;

                drp.FuncionOrganizacionDonacionID = detallereg.FuncionOrganizacionDonacionID;
                drp.Aprobado = detallereg.Aprobado;
                drp.CantidadTickets = detallereg.CantidadTicket;
                drp.Fecha = detallereg.Fecha;
                // Monto counts tickets plus donation; the promo discount stored above is not
                // subtracted here. Example: 87 in tickets and a donation of 5 give Monto 92.
                drp.Monto = drp.MontoTickets + drp.MontoDonacion;
                drp.Email = detallereg.email;
                drp.Tickets = detallereg.tickets;

                // A zero canalID leaves CanalID unset, which is also the value that chose Comision
                // instead of Comision1 above.
                if (detallereg.canalID != 0)
                    drp.CanalID = detallereg.canalID;


                // The USD amount and the conversion figure are copied only when the client flags
                // the purchase as USD; otherwise those columns stay empty.
                if (detallereg.AplicaUSD)
                {
                    drp.MontoUsd = detallereg.MontoUSD;
                    drp.MontoConversion = detallereg.MontoConversionUSD;
                }

                dc.DetalleRegistros.InsertOnSubmit(drp);
                // Submitting inside the transaction makes the database assign drp.ID, which is
                // copied back so the caller can pass it as DetalleRegistroID to the payment
                // endpoints.
                dc.SubmitChanges();
                detallereg.ID = drp.ID;

                // A zero total, meaning no ticket cost and no donation, skips the card gateway.
                // Instead a ten-character token is issued, and RegistrarTransaccionFacturaEnCero
                // checks it together with Monto being zero.
                if (drp.Monto == 0)
                {
                    string rString = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789!#$%&/()=?¡¿'*+-";
                    char[] charArray = new char[10];
                    // Each of the ten characters is chosen by taking a fresh 32-bit value from the
                    // cryptographic generator modulo the alphabet length, so every position
                    // indexes a character inside rString.
                    using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
                    {
                        byte[] buffer = new byte[4];
                        for (int i = 0; i < charArray.Length; i++)
                        {
                            rng.GetBytes(buffer);
                            charArray[i] = rString[(int)(BitConverter.ToUInt32(buffer, 0) % (uint)rString.Length)];
                        }
                    }

                    var tokennuevo = new String(charArray);
                    // The token time is stored in UTC because the zero-amount checkout compares it
                    // against DateTime.UtcNow with a ten-minute window.
                    TokenCompra tc = new TokenCompra() { Fecha = DateTime.UtcNow, Token = tokennuevo };
                    dc.TokenCompras.InsertOnSubmit(tc);
                    dc.SubmitChanges();
                    detallereg.TokenCompra = tokennuevo.ToString();
                }
                // Committing only after both inserts means the caller never receives a token for a
                // DetalleRegistro that was not saved, or an ID without its token.
                dc.Transaction.Commit();
                return detallereg;
            }
            catch (Exception e)
            {
                // Any failure, including a bad ticket list or a missing commission row, undoes the
                // inserts and is reported as a fault with code 0, the exception message and status
                // 204.
                dc.Transaction.Rollback();
                var _affr = new Error
                {
                    Code = 0,
                    Message = e.Message
                };

                throw new WebFaultException<Error>(_affr, HttpStatusCode.NoContent);
            }
            finally
            {
                // This runs after the commit or rollback and on return, clearing the transaction
                // reference before the connection is closed and the context disposed.
                dc.Transaction = null;
                dc.Connection.Close();
                dc.Dispose();
            }
        }

        /// <summary>
        /// Sets the donation organization and amount on an existing DetalleRegistro, found by the
        /// ID in the JSON field DetalleRegistro, and returns the input with Monto read from the
        /// stored row. Only one SubmitChanges is issued, so there is no explicit transaction.
        /// </summary>
        [WebInvoke(UriTemplate = "ActualizarDetalleRegistroDonacion", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.DetalleRegistro ActualizarDetalleRegistroDonacion(NameValueCollection nvc)
        {
            // Unlike AgregarDetalleRegistro, this endpoint reads the field named DetalleRegistro,
            // although the error message below still names Registro.
            string Registro = nvc != null && nvc.HasKeys() ? nvc["DetalleRegistro"] : string.Empty;
            ZALLADOR.Objetos.DetalleRegistro Detalle = JsonConvert.DeserializeObject<ZALLADOR.Objetos.DetalleRegistro>(Registro);

            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

            if (string.IsNullOrEmpty(Registro))
            {
                var _affr = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(Registro)."
                };
                throw new WebFaultException<Error>(_affr, HttpStatusCode.BadRequest);
            }

            DatabaseDataContext dc = new DatabaseDataContext();

            dc.Connection.Open();
            try
            {
                // An unknown ID makes FirstOrDefault return null, so the assignment below throws
                // and the call ends in the 204 fault.
                ZALLADOR.Model.DetalleRegistro drs = dc.DetalleRegistros.Where(x => x.ID == Detalle.ID).FirstOrDefault();

                drs.FuncionOrganizacionDonacionID = Detalle.FuncionOrganizacionDonacionID;
                drs.MontoDonacion = Detalle.MontoDonacion;
                dc.SubmitChanges();

                // Monto is read from the stored row and is not recomputed by this method, which
                // changes only MontoDonacion and the organization.
                Detalle.Monto = drs.Monto;
                return Detalle;
            }
            catch (Exception e)
            {
                var _affr = new Error
                {
                    Code = 0,
                    Message = e.Message
                };

                throw new WebFaultException<Error>(_affr, HttpStatusCode.NoContent);
            }
            finally
            {
                dc.Transaction = null;
                dc.Connection.Close();
                dc.Dispose();
            }
        }

        /// <summary>
        /// Attaches a promo code and its discount to an existing DetalleRegistro found by the JSON
        /// ID, and adjusts the stored Monto by that discount, using a single SubmitChanges without
        /// an explicit transaction.
        /// </summary>
        [WebInvoke(UriTemplate = "ActualizarDetalleRegistroPromoCode", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.DetalleRegistro ActualizarDetalleRegistroPromoCode(NameValueCollection nvc)
        {
            string Registro = nvc != null && nvc.HasKeys() ? nvc["DetalleRegistro"] : string.Empty;
            ZALLADOR.Objetos.DetalleRegistro Detalle = JsonConvert.DeserializeObject<ZALLADOR.Objetos.DetalleRegistro>(Registro);

            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

            if (string.IsNullOrEmpty(Registro))
            {
                var _affr = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(Registro)."
                };
                throw new WebFaultException<Error>(_affr, HttpStatusCode.BadRequest);
            }

            DatabaseDataContext dc = new DatabaseDataContext();

            dc.Connection.Open();
            try
            {
                // An unknown ID yields null here and the next assignment throws, which ends in the
                // 204 fault.
                ZALLADOR.Model.DetalleRegistro drs = dc.DetalleRegistros.Where(x => x.ID == Detalle.ID).FirstOrDefault();

                drs.CodigoFuncionCodeID = Detalle.CodigoFuncionCodeID;
                drs.MontoDescuentoPromoCode = Detalle.MontoDescuentoPromocode;
                // The stored discount value is added to Monto as it stands: a Monto of 92 with a
                // MontoDescuentoPromoCode of 10 becomes 102.
                drs.Monto = drs.Monto + drs.MontoDescuentoPromoCode;
                dc.SubmitChanges();
                // The input object goes back unchanged; the adjusted Monto is not copied into it.
                return Detalle;
            }
            catch (Exception e)
            {
                var _affr = new Error
                {
                    Code = 0,
                    Message = e.Message
                };

                throw new WebFaultException<Error>(_affr, HttpStatusCode.NoContent);
            }
            finally
            {
                dc.Transaction = null;
                dc.Connection.Close();
                dc.Dispose();
            }
        }
        /// <summary>
        /// Se actualiza el email del detalle de registro y el email del customer y si no existe el customer se crea.
        /// </summary>
        [WebInvoke(UriTemplate = "ActualizarDetalleRegistroEmail", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.DetalleRegistro ActualizarDetalleRegistroEmail(NameValueCollection nvc)
        {
            string Registro = nvc != null && nvc.HasKeys() ? nvc["DetalleRegistro"] : string.Empty;
            // IDConsumidor is optional; when it is missing or not an integer, consumidorID stays 0
            // and the consumer is matched by email alone.
            string ConsumidorID = nvc != null && nvc.HasKeys() ? nvc["IDConsumidor"] : string.Empty;
            ZALLADOR.Objetos.DetalleRegistro Detalle = JsonConvert.DeserializeObject<ZALLADOR.Objetos.DetalleRegistro>(Registro);

            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

            if (string.IsNullOrEmpty(Registro))
            {
                var _affr = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(Registro)."
                };
                throw new WebFaultException<Error>(_affr, HttpStatusCode.BadRequest);
            }

            int consumidorID = 0;
            if (!string.IsNullOrEmpty(ConsumidorID))
                int.TryParse(ConsumidorID, out consumidorID);

            DatabaseDataContext dc = new DatabaseDataContext();

            dc.Connection.Open();
            try
            {
                // Actualiza el email
                ZALLADOR.Model.DetalleRegistro drs = dc.DetalleRegistros.Where(x => x.ID == Detalle.ID).FirstOrDefault();

                // The new email is saved on its own before the consumer step, and no transaction
                // is open, so it stays saved even if the consumer update or insert below fails.
                drs.Email = Detalle.email;
                dc.SubmitChanges();

                // Se busca el customer
                ZALLADOR.Model.Consumidor consumidor = dc.Consumidors.Where(c => c.Email == Detalle.email || c.ID == consumidorID).FirstOrDefault();

                // When neither the email nor the ID matched, a guest consumer is created. Both
                // Nombre and Apellido take the text before the first '@', e.g. an email whose
                // local part is ana gives Nombre ana and Apellido ana. An email without '@' is
                // used whole.
                if (consumidor == null)
                {
                    ZALLADOR.Model.Consumidor cons = new ZALLADOR.Model.Consumidor
                    {
                        Email = Detalle.email,
                        Nombre = Detalle.email.Split('@')[0],
                        Apellido = Detalle.email.Split('@')[0],
                        Guest = true,
                        RecibeBoletin = false,
                        Acreditado = false,
                        FechaRegistro = DateTime.Now,
                        StatusID = 1
                    };

                    dc.Consumidors.InsertOnSubmit(cons);
                    // Submitting assigns cons.ID, which is returned to the caller through
                    // Detalle.ConsumidorID.
                    dc.SubmitChanges();

                    consumidor = cons;
                }
                else
                {
                    // A consumer found by ID, not by email, has its email overwritten with the new
                    // one, so the ID match takes priority in keeping both records aligned.
                    consumidor.Email = Detalle.email;
                    dc.SubmitChanges();
                }

                // The caller receives the ID of the consumer that now carries this email, whether
                // found or newly created.
                Detalle.ConsumidorID = consumidor.ID;

                return Detalle;
            }
            catch (Exception e)
            {
                var _affr = new Error
                {
                    Code = 0,
                    Message = e.Message
                };

                throw new WebFaultException<Error>(_affr, HttpStatusCode.NoContent);
            }
            finally
            {
                dc.Transaction = null;
                dc.Connection.Close();
                dc.Dispose();
            }
        }

        /// <summary>
        /// Replaces the email on an existing DetalleRegistro after asking the
        /// CustomerPuedeComprarTickets stored procedure whether the buyer may still buy tickets for
        /// that function. Returns true when the email was saved.
        /// </summary>
        [WebInvoke(UriTemplate = "ActualizarDetalleRegistro", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool ActualizarDetalleRegistro(NameValueCollection nvc)
        {
            string Registro = nvc != null && nvc.HasKeys() ? nvc["Registro"] : string.Empty;
            ZALLADOR.Objetos.DetalleRegistro Detalle = JsonConvert.DeserializeObject<ZALLADOR.Objetos.DetalleRegistro>(Registro);

            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

            if (string.IsNullOrEmpty(Registro))
            {
                var _affr = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(Registro)."
                };
                throw new WebFaultException<Error>(_affr, HttpStatusCode.BadRequest);
            }

            DatabaseDataContext dc = new DatabaseDataContext();

            dc.Connection.Open();
            ZALLADOR.Model.DetalleRegistro drp = new ZALLADOR.Model.DetalleRegistro();

            try
            {
                // First throws when the ID does not exist, which ends in the 204 fault.
                ZALLADOR.Model.DetalleRegistro drto = dc.DetalleRegistros.Where(x => x.ID == Detalle.ID).First();

                // The purchase check uses the email and FuncionID already stored on the row,
                // before the new email is written.
                CustomerPuedeComprarTicketsResult resultado = dc.CustomerPuedeComprarTickets(drto.Email, drto.FuncionID).Select(r => r).FirstOrDefault();

                // No row from the procedure means no limit applies and the email update goes
                // ahead.
                if (resultado != null)
                {
                    // PuedeComprar is nullable, so a null value makes .Value throw as well.
                    if (!resultado.PuedeComprar.Value)
                    {
                        var _affr = new Error
                        {
                            Code = 1,
                            Message = "El cliente no puede comprar mas tickets"
                        };
                        // The whole procedure result travels as Payload so the response carries
                        // the figures behind the refusal.
                        _affr.Payload = resultado;
                        throw new WebFaultException<Error>(_affr, HttpStatusCode.Conflict);
                    }
                }

                drto.Email = Detalle.email;
                dc.SubmitChanges();

                Detalle.ID = drp.ID;
                return true;
            }
            catch (Exception e)
            {
                Error error = new Error();
                error.Code = 0;
                error.Message = e.Message;

                throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
            }
            finally
            {
                dc.Transaction = null;
                dc.Connection.Close();
                dc.Dispose();
            }
        }

        /// <summary>
        /// Builds an invoice for event tickets from Transaccion rows that are already stored: the
        /// Factura total is the sum of their Monto, and one FacturaFuncion per function links its
        /// tickets. It also adds one Pago and FacturaPago per transaction and a CompraCanal record.
        /// Everything runs in one database transaction, committed only when functions, tickets and
        /// transaction IDs are all non-empty.
        /// </summary>
        [WebInvoke(UriTemplate = "RegistrarPago", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool RegistrarPago(NameValueCollection nvc)
        {
            string _Transaccion = nvc != null && nvc.HasKeys() ? nvc["Transaccion"] : string.Empty;
            RegistrarTransaccion transaccion = JsonConvert.DeserializeObject<RegistrarTransaccion>(_Transaccion);

            DatabaseDataContext dc = new DatabaseDataContext();

            if (string.IsNullOrEmpty(_Transaccion))
            {
                var _affr = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(Transaccion)."
                };
                throw new WebFaultException<Error>(_affr, HttpStatusCode.BadRequest);
            }

            dc.Connection.Open();
            // One transaction covers every insert and ticket update below, so either the whole
            // invoice is kept or none of it.
            dc.Transaction = dc.Connection.BeginTransaction();

            bool resultado = true;

            try
            {
                // The ID array is translated to an IN list, so only existing Transaccion rows are
                // loaded. Unknown IDs contribute nothing to the invoice total and give a Pago of 0
                // below.
                List<ZALLADOR.Model.Transaccion> tra = dc.Transaccions.Where(bdTr => transaccion.transaccionID.ToList().Contains(bdTr.ID)).ToList();

                // Inserta la factura
                ZALLADOR.Model.Factura fac = new ZALLADOR.Model.Factura()
                {
                    CanalID = transaccion.canalID,
                    MontoTotal = tra.Sum(tt => tt.Monto),
                    NombreCliente = (transaccion.consumidor.Nombre + " " + transaccion.consumidor.Apellido).TrimEnd(),
                    EmailCliente = transaccion.consumidor.Email,
                };

                // The USD flag, conversion figure and USD total are copied only for purchases
                // marked as USD.
                if (transaccion.AplicaUSD)
                {
                    fac.AplicaUSD = true;
                    fac.MontoConversionUSD = transaccion.MontoConversionUSD;
                    fac.MontoTotalUSD = transaccion.MontoUSD;
                }

                // A UsuarioID of 0 is treated as no user, leaving the column unset.
                if (transaccion.consumidor.UsuarioID != 0)
                {
                    fac.UsuarioID = transaccion.consumidor.UsuarioID;
                }
                dc.Facturas.InsertOnSubmit(fac);
                // The invoice is submitted first because fac.ID is needed as the foreign key of
                // every FacturaFuncion, FacturaPago and CompraCanal row created below.
                dc.SubmitChanges();


                // An empty function list does not stop processing; it only flags the result, and
                // the rollback at the end removes whatever was inserted meanwhile.
                if (transaccion.FacturaFuncion.Count() == 0)
                    resultado = false;

                // Itera las funciones que se van a facturar
                foreach (ZALLADOR.Objetos.FacturaFuncion funci in transaccion.FacturaFuncion)
                {
                    // Inserta la relación de factura con la función
                    ZALLADOR.Model.FacturaFuncion ff = new ZALLADOR.Model.FacturaFuncion()
                    {
                        EsCortesia = funci.EsCortesia,
                        Fecha = DateTime.UtcNow,
                        Monto = funci.boleto.Sum(t => t.PrecioBase + t.Comision),
                        FuncionID = funci.FuncionID,
                        StatusID = 4,
                        FacturaID = fac.ID
                    };
                    // Each FacturaFuncion amount sums PrecioBase plus Comision of its boletos,
                    // e.g. boletos of 50 + 5 and 30 + 2 give 87, independent of the transaction
                    // amounts used for the Factura total.
                    dc.FacturaFuncions.InsertOnSubmit(ff);
                    dc.SubmitChanges();


                    // A function with no boletos also flags the whole call for rollback.
                    if (funci.boleto.Count() == 0)
                        resultado = false;

                    // Itera los boletos de cada función
                    foreach (Boleto bol in funci.boleto)
                    {
                        // A TicketID with no Ticket row gives null here, the next line throws, and
                        // the catch rolls back the whole invoice.
                        Ticket boletoMembresia = dc.Tickets.FirstOrDefault(t => t.ID == bol.TicketID);

                        // Actualiza los boletos
                        boletoMembresia.FacturaFuncionID = ff.ID;
                        // The ticket takes status 4, the same status given to its FacturaFuncion,
                        // and is tied to that FacturaFuncion through FacturaFuncionID.
                        boletoMembresia.StatusID = 4;
                        dc.SubmitChanges();

                    }

                }

                // Revisa que las transacciones hayan sido aprobadas
                if (transaccion.transaccionID.Count() == 0)
                    resultado = false;

                // Itera las transacciones
                foreach (int trans in transaccion.transaccionID)
                {
                    // Inserta los pagos correspondientes a las transacciones
                    ZALLADOR.Model.Pago pag = new ZALLADOR.Model.Pago()
                    {
                        Monto = tra.Where(transt => transt.ID == trans).Select(transt => transt.Monto).FirstOrDefault(),
                        Fecha = DateTime.UtcNow,
                        TransaccionID = trans,
                        TipoPagoID = transaccion.tipoPagoID
                    };

                    // When the purchase is in USD, each Pago receives the request's total
                    // MontoUSD, so two transactions would each carry the same USD figure.
                    if (transaccion.AplicaUSD)
                    {
                        pag.MontoUSD = transaccion.MontoUSD;
                    }
                    // Submitting assigns pag.ID, which the FacturaPago row below needs.
                    dc.Pagos.InsertOnSubmit(pag);
                    dc.SubmitChanges();

                    // Asocia los pagos a la factura
                    FacturaPago facpag = new FacturaPago()
                    {
                        FacturaID = fac.ID,
                        PagoID = pag.ID
                    };
                    dc.FacturaPagos.InsertOnSubmit(facpag);
                    dc.SubmitChanges();
                }

                // Registra la venta a través de canal
                ZALLADOR.Model.Consumidor customer = dc.Consumidors.FirstOrDefault(c => c.Email == transaccion.consumidor.Email);

                // The channel sale record is linked to the invoice with status 5 and delivery type
                // 1. Its consumer is looked up by email and left unset when no Consumidor has that
                // email.
                CompraCanal valor = new CompraCanal()
                {
                    FacturaID = fac.ID,
                    StatusID = 5,
                    TipoEntregaID = 1
                };

                if (customer != null)
                    valor.ConsumidorID = customer.ID;

                dc.CompraCanals.InsertOnSubmit(valor);
                dc.SubmitChanges();

                // With any empty list flagged above, the call returns false after rolling back
                // rather than throwing, so the caller must check the result.
                if (resultado)
                {
                    dc.Transaction.Commit();
                }
                else
                {
                    dc.Transaction.Rollback();
                }

                return resultado;
            }
            catch (Exception e)
            {
                // Unexpected errors also roll back and are reported as a fault with code 0 and
                // status 204.
                dc.Transaction.Rollback();
                Error value = new Error()
                {
                    Code = 0,
                    Message = e.Message
                };

                throw new WebFaultException<Error>(value, HttpStatusCode.NoContent);
            }
            finally
            {
                dc.Transaction = null;
                dc.Connection.Close();
                dc.Dispose();
            }
        }

        /// <summary>
        /// Records a cash payment for a DetalleRegistro whose ID comes in the DetalleRegistro form
        /// field. The invoice and its single Pago use the registration's Monto instead of gateway
        /// transactions. When the first function's country is 12, ticket base price, VAT,
        /// commission, commission VAT and municipal tax are split into separate invoice columns,
        /// with IGTF totals added in USD. Blocked-seat rows for the last seat are removed. The
        /// response carries the new Pago and Factura IDs and the invoice total.
        /// </summary>
        [WebInvoke(UriTemplate = "RegistrarPagoEnEfectivo", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public RegistrarPagoEnEfectivoResponse RegistrarPagoEnEfectivo(NameValueCollection nvc)
        {
            string _Transaccion = nvc != null && nvc.HasKeys() ? nvc["Transaccion"] : string.Empty;
            // Here the DetalleRegistro field holds only the numeric ID, not a JSON object.
            string _IDDetalleRegistro = nvc != null && nvc.HasKeys() ? nvc["DetalleRegistro"] : string.Empty;
            RegistrarTransaccion transaccion = JsonConvert.DeserializeObject<RegistrarTransaccion>(_Transaccion);

            if (string.IsNullOrEmpty(_Transaccion))
            {
                var _affr = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(Transaccion)."
                };
                throw new WebFaultException<Error>(_affr, HttpStatusCode.BadRequest);
            }


            if (string.IsNullOrEmpty(_IDDetalleRegistro))
            {
                var _affr = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(DetalleRegistro)."
                };
                throw new WebFaultException<Error>(_affr, HttpStatusCode.BadRequest);
            }

            // A value that is not an integer leaves detalleRegistroID at 0, so the amount lookup
            // below finds no row and yields 0.
            int detalleRegistroID = 0;
            try
            {
                int.TryParse(_IDDetalleRegistro, out detalleRegistroID);
            }
            catch
            {
                var _affr = new Error
                {
                    Code = 2002,
                    Message = "el parametro\u00A0(detalleRegistro) tiene un formato errado."
                };
                throw new WebFaultException<Error>(_affr, HttpStatusCode.BadRequest);
            }

            DatabaseDataContext dc = new DatabaseDataContext();

            dc.Connection.Open();
            dc.Transaction = dc.Connection.BeginTransaction();

            bool resultado = true;
            bool esTPV = false;

            decimal totalPrecioBase = 0;
            decimal totalIva = 0;
            decimal totalImpuestoMunicipal = 0;
            decimal totalComision = 0;
            decimal totalComisionIva = 0;
            try
            {
                int? puestoID = null;
                int funcionID = 0;

                // The country comes from the first function in the request only; no matching
                // FuncionCiudad row gives 0.
                int paisID = dc.FuncionCiudads
                                .Where(func => func.FuncionID == transaccion.FacturaFuncion.FirstOrDefault().FuncionID)
                                .Select(func => func.PaisID)
                                .FirstOrDefault();
                // esTPV turns on only for country 12 and controls both the tax accumulation and
                // the invoice breakdown below.
                esTPV = paisID > 0 ? paisID == 12 : false;

                // SingleOrDefault gives 0 when the registration does not exist, so such a call
                // would write an invoice and payment of 0.
                decimal montoDetalle = dc.DetalleRegistros.Where(c => c.ID == detalleRegistroID).Select(c => c.Monto).SingleOrDefault();

                // The invoice starts with the registration's Monto as its total and zero IGTF
                // amounts; for country 12 the total is replaced further down.
                ZALLADOR.Model.Factura fac = new ZALLADOR.Model.Factura()
                {
                    CanalID = transaccion.canalID,
                    MontoTotal = montoDetalle,
                    NombreCliente = (transaccion.consumidor.Nombre + " " + transaccion.consumidor.Apellido).TrimEnd(),
                    EmailCliente = transaccion.consumidor.Email,
                    MontoIGTFTotalFactura = 0,
                    MontoIGTFTickets = 0,
                    MontoIGTFComision = 0,
                    Impresa = false
                };

                if (transaccion.consumidor.UsuarioID != 0)
                {
                    fac.UsuarioID = transaccion.consumidor.UsuarioID;
                }

                if (transaccion.AplicaUSD)
                {
                    fac.AplicaUSD = true;
                    fac.MontoConversionUSD = transaccion.MontoConversionUSD;
                    fac.MontoTotalUSD = transaccion.MontoUSD;
                }

                dc.Facturas.InsertOnSubmit(fac);
                // Submitting now assigns fac.ID for the FacturaFuncion, FacturaPago and
                // CompraCanal rows.
                dc.SubmitChanges();

                // An empty function list flags the call so the final step rolls everything back.
                if (!transaccion.FacturaFuncion.Any())
                {
                    resultado = false;
                }

                foreach (ZALLADOR.Objetos.FacturaFuncion funci in transaccion.FacturaFuncion)
                {
                    ZALLADOR.Model.FacturaFuncion ff = new ZALLADOR.Model.FacturaFuncion()
                    {
                        EsCortesia = funci.EsCortesia,
                        Fecha = DateTime.UtcNow,
                        Monto = funci.boleto.Sum(t => t.PrecioBase + t.Comision),
                        FuncionID = funci.FuncionID,
                        StatusID = 4,
                        FacturaID = fac.ID
                    };

                    dc.FacturaFuncions.InsertOnSubmit(ff);
                    dc.SubmitChanges();

                    // funcionID keeps the last function processed, which together with the last
                    // seat selects the blocked-seat rows removed below.
                    funcionID = funci.FuncionID;

                    if (!funci.boleto.Any())
                    {
                        resultado = false;
                    }

                    foreach (Boleto bol in funci.boleto)
                    {
                        // The five tax totals are accumulated only when esTPV is set; otherwise
                        // they stay 0 and are not used.
                        if (esTPV)
                        {
                            totalPrecioBase += bol.PrecioBase;
                            totalIva += bol.MontoIva;
                            totalComision += bol.Comision;
                            totalComisionIva += bol.ComisionIVA;
                            totalImpuestoMunicipal += bol.MontoImpuestoMunicipal;
                        }

                        // A TicketID with no Ticket row makes the next line throw and rolls back
                        // the whole payment.
                        Ticket ticketLinea = dc.Tickets.FirstOrDefault(t => t.ID == bol.TicketID);

                        ticketLinea.FacturaFuncionID = ff.ID;
                        ticketLinea.StatusID = 4;

                        dc.SubmitChanges();

                        // puestoID is overwritten for every boleto, so after the loops it holds
                        // the last boleto's seat, or 0 when that boleto has none.
                        puestoID = bol.PuestoID.GetValueOrDefault();
                    }
                }

                // Only blocks for that single seat and function are removed: boletos for seats 101
                // and 102 of function 9 remove the blocks for seat 102 of function 9.
                List<Bloqueado> bloq = dc.Bloqueados.Where(l => l.PuestoID == puestoID && l.FuncionID == funcionID).ToList();

                if (bloq.Any())
                {
                    foreach (var blok in bloq)
                    {
                        dc.Bloqueados.DeleteOnSubmit(blok);
                        dc.SubmitChanges();
                    }
                }

                if (esTPV)
                {
                    // For country 12 the invoice total becomes the base ticket price alone,
                    // replacing the registration Monto, while taxes and commission go to their own
                    // columns.
                    fac.MontoTotal = totalPrecioBase; // TOTAL TICKETS
                    fac.MontoIVATotal = totalIva; // TOTAL IVA TICKET
                    fac.MontoTotalComision = totalComision; // TOTAL COMISION
                    fac.MontoTotalComisionIVA = totalComisionIva; // TOTAL IVA COMISION
                    fac.MontoImpuestoMunicipal = totalImpuestoMunicipal; // TOTAL MONTO MUNICIPAL
                    // Example: base 100, ticket VAT 16, commission 10, commission VAT 1.6 and
                    // municipal tax 2 give a montoTotal of 129.6.
                    decimal montoTotal = totalPrecioBase + totalIva + totalComision + totalComisionIva + totalImpuestoMunicipal;

                    if (transaccion.AplicaUSD & esTPV)
                    {
                        // The surcharge row must have ID 1, AplicaProductora set, and a related
                        // row with bAplicaMontoTotal set; when none qualifies, the IGTF columns
                        // stay 0.
                        var cargo = (from cex in dc.CargoServicioExtras
                                     join cexr in dc.CargoServicioExtraRelacionals
                                     on cex.ID equals cexr.IdCargoServicioExtra
                                     where cex.ID == 1 && cex.AplicaProductora == true && cexr.bAplicaMontoTotal == true
                                     select cex).FirstOrDefault();

                        if (cargo != null)
                        {
                            // Each IGTF figure is the amount plus that amount times CostoVariable,
                            // rounded to two decimals. With CostoVariable 0.03: 129.6 gives 129.6
                            // + 3.89 = 133.49, commission 11.6 gives 11.6 + 0.35 = 11.95, and
                            // tickets 116 give 116 + 3.48 = 119.48. Math.Round uses banker's
                            // rounding, so an exact midpoint such as 0.125 becomes 0.12.
                            fac.MontoIGTFTotalFactura = montoTotal + Math.Round(montoTotal * cargo.CostoVariable.Value, 2);
                            fac.MontoIGTFComision = totalComision + totalComisionIva + Math.Round((totalComision + totalComisionIva) * cargo.CostoVariable.Value, 2);
                            fac.MontoIGTFTickets = totalPrecioBase + totalIva + Math.Round((totalPrecioBase + totalIva) * cargo.CostoVariable.Value, 2);
                        }
                    }
                }

                // Inserta el pago
                ZALLADOR.Model.Pago pag = new ZALLADOR.Model.Pago()
                {
                    Monto = montoDetalle,
                    Fecha = DateTime.UtcNow,
                    TipoPagoID = transaccion.tipoPagoID
                };

                // This Pago has no TransaccionID and uses the registration amount, not
                // fac.MontoTotal, which may have been replaced for country 12.
                if (transaccion.AplicaUSD)
                {
                    pag.MontoUSD = transaccion.MontoUSD;
                }
                dc.Pagos.InsertOnSubmit(pag);
                // Submitting assigns pag.ID for the FacturaPago link below.
                dc.SubmitChanges();


                FacturaPago facpag = new FacturaPago()
                {
                    FacturaID = fac.ID,
                    PagoID = pag.ID
                };

                dc.FacturaPagos.InsertOnSubmit(facpag);
                dc.SubmitChanges();

                // The channel sale record follows the same rule as RegistrarPago: linked by email
                // when a Consumidor exists, otherwise left without consumer.
                ZALLADOR.Model.Consumidor customer = dc.Consumidors.FirstOrDefault(c => c.Email == transaccion.consumidor.Email);

                CompraCanal valor = new CompraCanal()
                {
                    FacturaID = fac.ID,
                    StatusID = 5,
                    TipoEntregaID = 1
                };

                if (customer != null)
                {
                    valor.ConsumidorID = customer.ID;
                }

                dc.CompraCanals.InsertOnSubmit(valor);
                dc.SubmitChanges();

                // As in RegistrarPago, a flagged call rolls back instead of throwing.
                if (resultado)
                {
                    dc.Transaction.Commit();
                }
                else
                {
                    dc.Transaction.Rollback();
                }

                // MontoTotal is the registration Monto, or for country 12 the base ticket total.
                RegistrarPagoEnEfectivoResponse response = new RegistrarPagoEnEfectivoResponse()
                {
                    PagoId = pag.ID,
                    FacturaId = fac.ID,
                    MontoTotal = fac.MontoTotal
                };

                return response;
            }
            catch (Exception e)
            {
                dc.Transaction.Rollback();
                Error error = new Error()
                {
                    Code = 0,
                    Message = e.Message
                };

                throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
            }
            finally
            {
                dc.Transaction = null;
                dc.Connection.Close();
                dc.Dispose();
            }
        }

        /// <summary>
        /// Stores every gateway response in the JSON array Transaccion as a Transaccion row with
        /// status 1, inside one database transaction. For each response whose BankMessage is
        /// Approved, it marks the linked DetalleRegistro approved and, for event registrations,
        /// moves its listed tickets to status 7. Returns the input array with each element's new
        /// ID.
        /// </summary>
        [WebInvoke(UriTemplate = "RegistrarTransaccion", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public MerchantResponse[] RegistrarTransaccion(NameValueCollection nvc)
        {
            string _Transaccion = nvc != null && nvc.HasKeys() ? nvc["Transaccion"] : string.Empty;

            MerchantResponse[] _trans = JsonConvert.DeserializeObject<MerchantResponse[]>(_Transaccion);

            DatabaseDataContext dc = new DatabaseDataContext();

            if (string.IsNullOrEmpty(_Transaccion))
            {
                var _affr = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(Transaccion)."
                };
                throw new WebFaultException<Error>(_affr, HttpStatusCode.BadRequest);
            }

            dc.Connection.Open();

            // One transaction spans the whole array, so a failure on any element undoes every
            // element already stored.
            dc.Transaction = dc.Connection.BeginTransaction();

            try
            {

                foreach (MerchantResponse _tr in _trans)
                {
                    //y entra a Volcar los datos a transaccion
                    ZALLADOR.Model.Transaccion _transa = new ZALLADOR.Model.Transaccion
                    {
                        Fecha = DateTime.UtcNow,
                        BankMessage = _tr.BankMessage,
                        BankResponseCode = _tr.BankResponseCode,
                        CorrelationId = _tr.CorrelationId,
                        Currency = _tr.Currency,
                        ErrorMessages = _tr.ErrorMessages,
                        GatewayMessage = _tr.GatewayMessage,
                        MethodType = _tr.MethodType,
                        Monto = _tr.Monto,
                        NumeroTarjeta = _tr.Mascara,
                        ParsedBankResponseCode = _tr.ParsedBankResponseCode,
                        ParsedGatewayResponseCode = _tr.ParsedGatewayResponseCode,
                        ParsedMethodType = _tr.ParsedMethodType,
                        ParsedTransactionStatus = _tr.TransactionStatus,
                        ParsedTransactionType = _tr.ParsedTransactionType,
                        Tarjetahabiente = _tr.TarjetaHabiente,
                        TransactionId = _tr.TransactionId,
                        TransactionStatus = _tr.TransactionStatus,
                        TransactionTag = _tr.TransactionTag,
                        TransactionType = _tr.TransactionType,
                        ValidationStatus = _tr.ValidationStatus,
                        MerchantID = _tr.MerchantID,
                        telefono = _tr.telefono,
                        StatusID = 1,
                        ZipCode = _tr.ZipCode,
                        IdTrxServipag = _tr.IdTrxServipag,
                        CodMedioPago = _tr.CodMedioPago,
                        FechaContable=_tr.FechaContable,
                        MontoPaypal = _tr.MontoPaypal
                    };

                    // Zero IDs are left unset, so a response can be tied to a registration, a
                    // subscription registration, both or neither.
                    if (_tr.DetalleRegistroID != 0)
                    {
                        _transa.DetalleRegistroID = _tr.DetalleRegistroID;
                    }

                    if (_tr.DetalleRegistroSuscripcionID != 0)
                    {
                        _transa.DetalleRegistroSuscripcionID = _tr.DetalleRegistroSuscripcionID;
                    }

                    dc.Transaccions.InsertOnSubmit(_transa);
                    dc.SubmitChanges();

                    // The new ID is written back into the array element that is returned to the
                    // caller.
                    _tr.ID = _transa.ID;


                    // Only the exact, case-sensitive text Approved triggers approval; every other
                    // message just stores the row.
                    if (_tr.BankMessage == "Approved")
                    {
                        // An approved response with no matching registration, e.g.
                        // DetalleRegistroID 0, makes First throw and rolls back the whole batch.
                        ZALLADOR.Model.DetalleRegistro detRegistro = dc.DetalleRegistros.Where(dreg => dreg.ID == _tr.DetalleRegistroID).First();
                        detRegistro.Aprobado = true;
                        dc.SubmitChanges();
                        // Membership registrations have no FuncionID, so their ticket IDs are not
                        // touched here.
                        if (detRegistro.FuncionID != null)
                        {
                            // The ticket list is read again from the stored registration. Pieces
                            // that are not integers are skipped, e.g. "15,,16" updates 15 and 16.
                            string[] tickets = dc.DetalleRegistros.Where(dr1 => dr1.ID == _tr.DetalleRegistroID).Select(dr1 => dr1.Tickets).First().Split(',');
                            foreach (string t in tickets)
                            {
                                int ID;
                                if (int.TryParse(t, out ID))
                                {
                                    var ticketActualizar = dc.Tickets.Where(ti => ti.ID == int.Parse(t)).FirstOrDefault();

                                    // IDs without a Ticket row are skipped silently; each found
                                    // ticket gets status 7 and is submitted at once inside the
                                    // same transaction.
                                    if (ticketActualizar != null)
                                    {
                                        ticketActualizar.StatusID = 7;
                                        dc.SubmitChanges();
                                    }
                                }
                            }
                        }
                    }
                }
                dc.Transaction.Commit();
                return _trans;
            }
            catch (Exception e)
            {
                dc.Transaction.Rollback();
                // Unlike most endpoints here, the error goes out as the raw exception rather than
                // a WebFaultException with code 0.
                throw e;
            }
            finally
            {
                dc.Transaction = null;
                dc.Connection.Close();
                dc.Dispose();
            }


        }

        /// <summary>
        /// Returns the Transaccion ID whose IdTrxServipag equals the numeric order ID. A value that
        /// is not an integer is searched as 0, and a missing match makes First throw, reported as a
        /// 204 fault.
        /// </summary>
        [WebGet(UriTemplate = "obtenerOrdenPorIdServipag?id={oID}", ResponseFormat = WebMessageFormat.Json)]
        public int obtenerOrdenPorIdServipag(string oID)
        {
            DatabaseDataContext dc;

            if (string.IsNullOrEmpty(oID))
            {

                var _affr = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(Orden)."
                };
                throw new WebFaultException<Error>(_affr, HttpStatusCode.BadRequest);

            }

            int servipagID = 0;
            try
            {
                int.TryParse(oID, out servipagID);
            }
            catch
            {
                var _affr = new Error
                {
                    Code = 2002,
                    Message = "el parametro\u00A0(Orden) tiene un formato errado."
                };
                throw new WebFaultException<Error>(_affr, HttpStatusCode.BadRequest);
            }
            // No explicit Open is needed here because LINQ to SQL opens and closes the connection
            // around the single query.
            dc = new DatabaseDataContext();

            try
            {

                return dc.Transaccions.Where(tr => tr.IdTrxServipag == servipagID).Select(tr => tr.ID).First();
            }
            catch (Exception e)
            {
                var _affr = new Error
                {
                    Code = 0,
                    Message = e.Message
                };

                throw new WebFaultException<Error>(_affr, HttpStatusCode.NoContent);
            }
            finally
            {
                dc.Dispose();
            }
        }

        /// <summary>
        /// Runs the card checkout end to end for one gateway response: it stores Merchant[0] as a
        /// Transaccion, saves the consumer's address when one is given, then invoices the purchase
        /// through the membership or the event helper. Each step uses its own data context and
        /// transaction, so the stored Transaccion stays even if invoicing fails. Failures come back
        /// as Error true instead of a fault.
        /// </summary>
        [WebInvoke(UriTemplate = "RegistrarTransaccionFactura", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Base RegistrarTransaccionFactura(NameValueCollection nvc)
        {
            var _Transaccion = nvc != null && nvc.HasKeys() ? nvc["Transaccion"] : string.Empty;
            RegistrarTransaccion _trans;

            if (string.IsNullOrEmpty(_Transaccion))
            {
                var _affr = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(Transaccion)."
                };
                throw new WebFaultException<Error>(_affr, HttpStatusCode.BadRequest);
            }

            _trans = JsonConvert.DeserializeObject<RegistrarTransaccion>(_Transaccion);
            Base res = new Base();
            res.ID = 0;

            try
            {
                List<int> listatrans = new List<int>();
                // Only the first Merchant entry is stored. An empty array throws here, which the
                // catch turns into Error true with ID 0.
                listatrans.Add(RegistrarSoloTransacciones(_trans.Merchant[0]));

                if (_trans.consumidor != null)
                {
                    if (_trans.consumidor.Direccion != null)
                    {
                        // The address result is not checked, so a false return does not stop
                        // invoicing.
                        RegistrarDireccionConsumidor(_trans.consumidor);
                    }
                }

                // transaccionID is replaced by the single new ID; the invoice helpers create one
                // Pago per entry of this array.
                _trans.transaccionID = listatrans.ToArray();
                res.ID = _trans.transaccionID[0];

                if (_trans.MembresiaID != 0)
                {
                    // A nonzero MembresiaID selects membership invoicing, and Error is the inverse
                    // of the helper's success flag.
                    res.Error = !RegistrarPagotransaccionalMembresia(_trans);
                }
                else
                    res.Error = !RegistrarPagotransaccional(_trans);
                return res;

            }
            catch (Exception)
            {
                // res.ID keeps the Transaccion ID when storing it succeeded, so a caller can tell
                // a recorded payment with a failed invoice from a call that stored nothing.
                res.Error = true;
                return res;
            }
        }

        /// <summary>
        /// Saves a consumer's address in one transaction: finds or creates the city, creating its
        /// state when needed, inserts the Direccion and points the consumer at it. Returns false
        /// after rolling back on any error.
        /// </summary>
        public bool RegistrarDireccionConsumidor(ZALLADOR.Objetos.Consumidor Cons)
        {
            DatabaseDataContext dc = new DatabaseDataContext();
            dc.Connection.Open();
            dc.Transaction = dc.Connection.BeginTransaction();

            try
            {
                // Contains becomes a SQL LIKE, so the first city containing the text matches, e.g.
                // the text San matches any city with San in its name.
                CiudadRecinto ciudadRecinto = dc.CiudadRecintos.FirstOrDefault(c => c.Ciudad.Contains(Cons.Direccion.ciudadRecinto.ciudad));

                if (ciudadRecinto != null)
                {
                    // The found ID is written into the incoming object because the Direccion below
                    // reads it from there.
                    Cons.Direccion.ciudadRecinto.ID = ciudadRecinto.ID;
                }
                else
                {
                    // The country is matched by substring in either the English or the Spanish
                    // name; no match gives PaisID 0.
                    CiudadRecinto ciudadRecint = new CiudadRecinto
                    {
                        PaisID = dc.Pais.Where(p => p.Nombre.Contains(Cons.Direccion.ciudadRecinto.Pais.Nombre) || p.NombreEspañol.Contains(Cons.Direccion.ciudadRecinto.Pais.Nombre)).Select(p => p.ID).FirstOrDefault(),
                        Ciudad = Cons.Direccion.ciudadRecinto.ciudad
                    };
                    // The same country query runs again to give a new Estado its country.
                    int paisID = dc.Pais.Where(p => p.Nombre.Contains(Cons.Direccion.ciudadRecinto.Pais.Nombre) || p.NombreEspañol.Contains(Cons.Direccion.ciudadRecinto.Pais.Nombre)).Select(p => p.ID).FirstOrDefault();

                    // The state is matched exactly by abbreviation or by full name.
                    Estado estado = dc.Estados.Where(e => e.Abreviacion == Cons.Direccion.ciudadRecinto.Estado || e.Nombre == Cons.Direccion.ciudadRecinto.Estado).FirstOrDefault();

                    if (estado == null)
                    {
                        // A new state stores the given text as its name. In this branch the city's
                        // Estado text is not set, while a found state fills it with the
                        // abbreviation.
                        Estado est = new Estado
                        {
                            Nombre = Cons.Direccion.ciudadRecinto.Estado,
                            PaisID = paisID
                        };

                        dc.Estados.InsertOnSubmit(est);
                        dc.SubmitChanges();

                        ciudadRecint.EstadoID = est.ID;
                    }
                    else
                    {
                        ciudadRecint.EstadoID = estado.ID;
                        ciudadRecint.Estado = estado.Abreviacion;
                    }

                    dc.CiudadRecintos.InsertOnSubmit(ciudadRecint);
                    // Submitting assigns the city ID, which is copied into the incoming object for
                    // the Direccion.
                    dc.SubmitChanges();

                    Cons.Direccion.ciudadRecinto.ID = ciudadRecint.ID;
                }

                ZALLADOR.Model.Direccion dir = new ZALLADOR.Model.Direccion
                {
                    Calle1 = Cons.Direccion.calle1,
                    Calle2 = Cons.Direccion.calle2,
                    Zipcode = Cons.Direccion.ZipCode,
                    CiudadRecintoID = Cons.Direccion.ciudadRecinto.ID
                };

                dc.Direccions.InsertOnSubmit(dir);
                dc.SubmitChanges();

                // A consumer ID with no row makes the next line throw, which rolls back the
                // address and any city or state created above.
                ZALLADOR.Model.Consumidor cs = dc.Consumidors.FirstOrDefault(c => c.ID == Cons.ID);
                cs.DireccionID = dir.ID;
                dc.SubmitChanges();

                dc.Transaction.Commit();

                return true;
            }
            catch (Exception)
            {
                dc.Transaction.Rollback();
                return false;
            }
            finally
            {
                dc.Transaction = null;
                dc.Connection.Close();
                dc.Dispose();
            }
        }

        /// <summary>
        /// Invoices a membership purchase in one transaction. It fills missing buyer data, creates
        /// a Factura totaling all Merchant amounts, one FacturaMembresia per FacturaFuncion entry
        /// with its TicketMembresia rows moved to status 4, a Pago and FacturaPago per transaction
        /// ID and a CompraCanal record, then stamps the DetalleRegistro with this route's name.
        /// Returns false after rollback when a list is empty and rethrows other errors.
        /// </summary>
        public bool RegistrarPagotransaccionalMembresia(RegistrarTransaccion Trans)
        {
            DatabaseDataContext dc = new DatabaseDataContext();
            dc.Connection.Open();
            dc.Transaction = dc.Connection.BeginTransaction();

            bool resultado = true;

            try
            {
                MerchantResponse[] _trans = Trans.Merchant;

                // Without an email the buyer data is filled in: first from the Consumidor with the
                // given ID, otherwise from the registration's email and the Cliente that has it.
                if (string.IsNullOrEmpty(Trans.consumidor.Email))
                {
                    ZALLADOR.Model.Consumidor consumidor = dc.Consumidors.Where(c => c.ID == Trans.consumidor.ID).FirstOrDefault();

                    if (consumidor != null)
                    {
                        Trans.consumidor.Nombre = consumidor.Nombre;
                        Trans.consumidor.Apellido = consumidor.Apellido;
                        Trans.consumidor.Email = consumidor.Email;
                    }
                    else
                    {
                        // First throws when the first Merchant entry's registration does not
                        // exist, and a missing Cliente makes the next lines throw; both roll back.
                        Trans.consumidor.Email = dc.DetalleRegistros.Where(dr => dr.ID == Trans.Merchant[0].DetalleRegistroID).Select(dr => dr.Email).First();

                        Cliente cliente = dc.Clientes.Where(c => c.Email == Trans.consumidor.Email).FirstOrDefault();
                        Trans.consumidor.Nombre = cliente.Nombre;
                        // An empty Apellido lets TrimEnd drop the joining space, so Ana plus an
                        // empty surname gives the invoice name Ana.
                        Trans.consumidor.Apellido = "";
                        Trans.consumidor.Email = cliente.Email;
                    }

                }

                // Inserta la factura
                ZALLADOR.Model.Factura fac = new ZALLADOR.Model.Factura()
                {
                    CanalID = Trans.canalID,
                    MontoTotal = _trans.Sum(tt => tt.Monto),
                    NombreCliente = (Trans.consumidor.Nombre + " " + Trans.consumidor.Apellido).TrimEnd(),
                    EmailCliente = Trans.consumidor.Email
                };
                dc.Facturas.InsertOnSubmit(fac);
                // Submitting assigns fac.ID for the membership, payment and channel rows.
                dc.SubmitChanges();

                if (Trans.FacturaFuncion.Count() == 0)
                    resultado = false;

                // Itera las funciones o membresias que se van a facturar
                foreach (ZALLADOR.Objetos.FacturaFuncion funci in Trans.FacturaFuncion)
                {
                    // Inserta la relación de factura con la membresía
                    var ff = new FacturaMembresia()
                    {
                        Fecha = DateTime.UtcNow,
                        Monto = _trans.Sum(t => t.Monto),
                        facturaID = fac.ID,
                        StatusID = 4
                    };

                    // Every FacturaMembresia gets the sum of all Merchant amounts as its Monto;
                    // with two FacturaFuncion entries and a total of 120, both rows hold 120. A
                    // zero MembresiaAdicionalID leaves that column unset.
                    if (Trans.MembresiaAdicionalID != 0)
                    {
                        ff.MembresiaAdicionalID = Trans.MembresiaAdicionalID;
                    }


                    dc.FacturaMembresias.InsertOnSubmit(ff);
                    dc.SubmitChanges();

                    if (funci.boleto.Count() == 0)
                        resultado = false;

                    // Itera los boletos de cada función
                    foreach (Boleto bol in funci.boleto)
                    {
                        // A TicketID with no TicketMembresia row gives null and the next line
                        // throws, rolling back the invoice.
                        TicketMembresia boletoMembresia = dc.TicketMembresias.FirstOrDefault(t => t.ID == bol.TicketID);

                        // Actualiza los boletos
                        boletoMembresia.FacturaMembresiaID = ff.ID;
                        boletoMembresia.StatusID = 4;
                        dc.SubmitChanges();
                    }
                }

                // Revisa que las transacciones hayan sido aprobadas
                if (Trans.transaccionID.Count() == 0)
                    resultado = false;

                // Itera las transacciones
                foreach (int trans in Trans.transaccionID)
                {
                    // Inserta los pagos correspondientes a las transacciones
                    var pag = new ZALLADOR.Model.Pago()
                    {
                        Monto = _trans.Where(transt => transt.ID == trans).Select(transt => transt.Monto).FirstOrDefault(),
                        Fecha = DateTime.UtcNow,
                        TransaccionID = trans,
                        TipoPagoID = Trans.tipoPagoID
                    };
                    // Pago.Monto comes from the Merchant entry whose ID equals the transaction ID;
                    // RegistrarSoloTransacciones wrote that ID into Merchant[0], so the first
                    // payment gets its amount. An unmatched ID gives 0.
                    dc.Pagos.InsertOnSubmit(pag);
                    dc.SubmitChanges();

                    // Asocia los pagos a la factura
                    var facpag = new FacturaPago()
                    {
                        FacturaID = fac.ID,
                        PagoID = pag.ID
                    };
                    dc.FacturaPagos.InsertOnSubmit(facpag);
                    dc.SubmitChanges();
                }

                // Registra la venta a través de canal
                ZALLADOR.Model.Consumidor customer = dc.Consumidors.FirstOrDefault(c => c.Email == Trans.consumidor.Email);

                var res = new CompraCanal()
                {
                    FacturaID = fac.ID,
                    StatusID = 5,
                    TipoEntregaID = 1
                };

                if (customer != null)
                    res.ConsumidorID = customer.ID;

                dc.CompraCanals.InsertOnSubmit(res);
                dc.SubmitChanges();


                // The registration is found through the Transaccion that
                // RegistrarSoloTransacciones committed earlier on another context; a missing one
                // makes the next line throw.
                ZALLADOR.Model.DetalleRegistro drTemp = (from c in dc.DetalleRegistros
                                                         join t in dc.Transaccions on (int?)c.ID equals t.DetalleRegistroID
                                                         where t.ID == Trans.transaccionID[0]
                                                         select c).SingleOrDefault();
                // Stamps which route inserted the invoice for this registration.
                drTemp.FacturaInsertadaDesde = "transaccion/RegistrarPagotransaccionalMembresia";
                dc.SubmitChanges();

                if (resultado)
                {
                    dc.Transaction.Commit();

                    return true;
                }
                else
                {
                    dc.Transaction.Rollback();

                    return false;
                }
            }
            catch (Exception e)
            {
                dc.Transaction.Rollback();
                // The error propagates to RegistrarTransaccionFactura, which reports it as Error
                // true.
                throw e;
            }
            finally
            {
                dc.Transaction = null;
                dc.Connection.Close();
                dc.Dispose();
            }
        }

        /// <summary>
        /// Stores one gateway response as a Transaccion with status 1 in its own transaction and
        /// returns the new ID. When BankMessage is Approved, the linked DetalleRegistro is marked
        /// approved. Unlike RegistrarTransaccion it always writes DetalleRegistroID, adds the
        /// client identifier and USD conversion, and does not change tickets.
        /// </summary>
        public int RegistrarSoloTransacciones(MerchantResponse Trans)
        {
            DatabaseDataContext dc = new DatabaseDataContext();
            dc.Connection.Open();
            dc.Transaction = dc.Connection.BeginTransaction();

            try
            {
                MerchantResponse _tr = Trans;
                //Y entra a Volcar los datos a transaccion
                ZALLADOR.Model.Transaccion _transa = new ZALLADOR.Model.Transaccion
                {
                    Fecha = DateTime.UtcNow,
                    BankMessage = _tr.BankMessage,
                    BankResponseCode = _tr.BankResponseCode,
                    CorrelationId = _tr.CorrelationId,
                    Currency = _tr.Currency,
                    ErrorMessages = _tr.ErrorMessages,
                    GatewayMessage = _tr.GatewayMessage,
                    MethodType = _tr.MethodType,
                    Monto = _tr.Monto,
                    NumeroTarjeta = _tr.Mascara,
                    ParsedBankResponseCode = _tr.ParsedBankResponseCode,
                    ParsedGatewayResponseCode = _tr.ParsedGatewayResponseCode,
                    ParsedMethodType = _tr.ParsedMethodType,
                    ParsedTransactionStatus = _tr.TransactionStatus,
                    ParsedTransactionType = _tr.ParsedTransactionType,
                    Tarjetahabiente = _tr.TarjetaHabiente,
                    TransactionId = _tr.TransactionId,
                    TransactionStatus = _tr.TransactionStatus,
                    TransactionTag = _tr.TransactionTag,
                    TransactionType = _tr.TransactionType,
                    ValidationStatus = _tr.ValidationStatus,
                    DetalleRegistroID = _tr.DetalleRegistroID,
                    MerchantID = _tr.MerchantID,
                    telefono = _tr.telefono,
                    StatusID = 1,
                    ZipCode = _tr.ZipCode,
                    IdTrxServipag = _tr.IdTrxServipag,
                    CodMedioPago = _tr.CodMedioPago,
                    FechaContable = _tr.FechaContable,
                    IdentificadorCliente = _tr.IdentificadorCliente,
                    MontoConversionDolares = _tr.AmountUSD,
                };
                dc.Transaccions.InsertOnSubmit(_transa);
                dc.SubmitChanges();
                // The ID is also written into the caller's object;
                // RegistrarPagotransaccionalMembresia uses it to match payment amounts.
                _tr.ID = _transa.ID;


                if (_tr.BankMessage == "Approved")
                {
                    // An approved response without a matching registration makes First throw, so
                    // the Transaccion insert is rolled back too.
                    ZALLADOR.Model.DetalleRegistro detRegistro = dc.DetalleRegistros.Where(dreg => dreg.ID == _tr.DetalleRegistroID).First();

                    detRegistro.Aprobado = true;
                    dc.SubmitChanges();
                }
                dc.Transaction.Commit();
                return Trans.ID;
            }
            catch (Exception e)
            {
                dc.Transaction.Rollback();
                throw e;
            }
            finally
            {
                dc.Transaction = null;
                dc.Connection.Close();
                dc.Dispose();
            }
        }

        /// <summary>
        /// Completes a zero-amount purchase. A valid, unexpired token and a registration whose
        /// Monto is exactly 0 are required; the registration's tickets are then protected, a zero
        /// Transaccion is stored and the event invoice is built. Used tokens are deleted
        /// afterwards. All errors come back in the result object.
        /// </summary>
        [WebInvoke(UriTemplate = "RegistrarTransaccionFacturaEnCero", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Base RegistrarTransaccionFacturaEnCero (NameValueCollection nvc)
        {
            string _Transaccion = nvc != null && nvc.HasKeys() ? nvc["Transaccion"] : string.Empty;
            // The token is the one issued by AgregarDetalleRegistro when the registration total
            // was zero.
            string token = nvc != null && nvc.HasKeys() ? nvc["Token"] : string.Empty;

            if (string.IsNullOrEmpty(_Transaccion))
            {
                var _affr = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(Transaccion)."
                };
                throw new WebFaultException<Error>(_affr, HttpStatusCode.BadRequest);
            }

            RegistrarTransaccion transaccion = JsonConvert.DeserializeObject<RegistrarTransaccion>(_Transaccion);
            Base res = new Base();
            res.ID = 0;

            // The reservation service holds the registration's tickets while the zero payment is
            // recorded and is released again on early failure.
            var reserva = new SgbReservacion();
            NameValueCollection boletos = new NameValueCollection();

            try
            {
                DatabaseDataContext dc = new DatabaseDataContext();

                // A token is valid when it matches exactly and was stored less than ten minutes
                // ago in UTC: one stored at minute 0 is accepted until just before minute 10. All
                // matches are kept so they can be deleted together.
                var tokensValidos = dc.TokenCompras.Where(to => to.Token == token && to.Fecha.AddMinutes(10) > DateTime.UtcNow).ToList();
                // Both conditions must hold; the Monto check ties the token to registrations that
                // really total zero.
                if (tokensValidos.Count != 0
                    && dc.DetalleRegistros.Any(c => c.ID == transaccion.Merchant[0].DetalleRegistroID && c.Monto == 0))
                {
                    // The stored ticket list is passed under the key boletos, the form the
                    // reservation service reads.
                    string aux = dc.DetalleRegistros.Where(c => c.ID == transaccion.Merchant[0].DetalleRegistroID).Select(c => c.Tickets).SingleOrDefault();

                    boletos.Add("boletos", aux);

                    // A false result aborts through the catch, which releases the protection
                    // again.
                    if (!reserva.ProtegerReservacion(boletos))
                    {
                        throw new Exception("No Existen los tickets");
                    }

                    List<int> listatrans = new List<int>();
                    // The zero transaction is committed by its helper, so it stays even if
                    // invoicing fails next.
                    listatrans.Add(RegistrarSoloTransaccionesEnCero(transaccion.Merchant[0]));
                    transaccion.transaccionID = listatrans.ToArray();
                    res.ID = transaccion.transaccionID[0];

                    // Only the event invoice helper is used on this path; membership totals are
                    // not invoiced here.
                    res.Error = !RegistrarPagotransaccional(transaccion);
                    // Tokens are deleted once invoicing has run, whether or not it succeeded, so a
                    // token reaching this point cannot be used again.
                    dc.TokenCompras.DeleteAllOnSubmit(tokensValidos);
                    dc.SubmitChanges();

                    return res;
                }
                else
                {
                    // An invalid or expired token, or a registration with a nonzero amount, writes
                    // nothing and only returns this message.
                    res.Error = true;
                    res.MensajeError = "Token no valido o expirado";

                    return res;
                }

            }
            catch (Exception e)
            {
                // The reservation is released only while no transaction has been stored; after
                // that, the tickets stay protected.
                if (res != null && res.ID == 0) reserva.DesprotegerReservacion(boletos);
                res.Error = true;
                res.MensajeError = e.Message;
                return res;
            }
        }

        /// <summary>
        /// Stores a zero Transaccion for a registration without a gateway call, using a fixed
        /// masked card number and the holder name, and marks the registration approved without
        /// checking any bank message. Runs in its own transaction and returns the new ID.
        /// </summary>
        public int RegistrarSoloTransaccionesEnCero(MerchantResponse Trans)
        {
            DatabaseDataContext dc = new DatabaseDataContext();
            dc.Connection.Open();
            dc.Transaction = dc.Connection.BeginTransaction();

            try
            {
                ZALLADOR.Model.Transaccion _transa = new ZALLADOR.Model.Transaccion
                {
                    Fecha = DateTime.UtcNow,
                    Monto = 0,
                    DetalleRegistroID = Trans.DetalleRegistroID,
                    StatusID = 1,
                    Tarjetahabiente = Trans.TarjetaHabiente,
                    NumeroTarjeta = "000000******0000"
                };

                dc.Transaccions.InsertOnSubmit(_transa);
                dc.SubmitChanges();
                Trans.ID = _transa.ID;

                // A missing registration makes First throw, rolling back the zero transaction as
                // well.
                ZALLADOR.Model.DetalleRegistro detRegistro = dc.DetalleRegistros.Where(dreg => dreg.ID == Trans.DetalleRegistroID).First();

                detRegistro.Aprobado = true;
                dc.SubmitChanges();
                dc.Transaction.Commit();
                return Trans.ID;
            }
            catch (Exception e)
            {
                dc.Transaction.Rollback();
                throw e;
            }
            finally
            {
                dc.Transaction = null;
                dc.Connection.Close();
                dc.Dispose();
            }
        }

        /// <summary>
        /// Stores each gateway response like RegistrarTransaccion, in one transaction with status
        /// 1, but always writes DetalleRegistroID and omits the later fields such as the order and
        /// accounting data. For an approved response it marks the registration approved and sets
        /// its listed tickets to status 7 without checking FuncionID.
        /// </summary>
        [WebInvoke(UriTemplate = "RegistrarTransaccionPago", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public MerchantResponse[] RegistrarTransaccionPago(NameValueCollection nvc)
        {
            string _Transaccion = nvc != null && nvc.HasKeys() ? nvc["Transaccion"] : string.Empty;

            MerchantResponse[] _trans = JsonConvert.DeserializeObject<MerchantResponse[]>(_Transaccion);

            DatabaseDataContext dc = new DatabaseDataContext();

            if (string.IsNullOrEmpty(_Transaccion))
            {
                var _affr = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(Transaccion)."
                };
                throw new WebFaultException<Error>(_affr, HttpStatusCode.BadRequest);
            }

            dc.Connection.Open();
            dc.Transaction = dc.Connection.BeginTransaction();
            try
            {

                foreach (MerchantResponse _tr in _trans)
                {
                    //Y entra a Volcar los datos a transaccion
                    ZALLADOR.Model.Transaccion _transa = new ZALLADOR.Model.Transaccion
                    {
                        Fecha = DateTime.UtcNow,
                        BankMessage = _tr.BankMessage,
                        BankResponseCode = _tr.BankResponseCode,
                        CorrelationId = _tr.CorrelationId,
                        Currency = _tr.Currency,
                        ErrorMessages = _tr.ErrorMessages,
                        GatewayMessage = _tr.GatewayMessage,
                        MethodType = _tr.MethodType,
                        Monto = _tr.Monto,
                        NumeroTarjeta = _tr.Mascara,
                        ParsedBankResponseCode = _tr.ParsedBankResponseCode,
                        ParsedGatewayResponseCode = _tr.ParsedGatewayResponseCode,
                        ParsedMethodType = _tr.ParsedMethodType,
                        ParsedTransactionStatus = _tr.TransactionStatus,
                        ParsedTransactionType = _tr.ParsedTransactionType,
                        Tarjetahabiente = _tr.TarjetaHabiente,
                        TransactionId = _tr.TransactionId,
                        TransactionStatus = _tr.TransactionStatus,
                        TransactionTag = _tr.TransactionTag,
                        TransactionType = _tr.TransactionType,
                        ValidationStatus = _tr.ValidationStatus,
                        DetalleRegistroID = _tr.DetalleRegistroID,
                        MerchantID = _tr.MerchantID,
                        telefono = _tr.telefono,
                        StatusID = 1,
                        ZipCode = _tr.ZipCode
                    };
                    dc.Transaccions.InsertOnSubmit(_transa);
                    dc.SubmitChanges();
                    _tr.ID = _transa.ID;


                    if (_tr.BankMessage == "Approved")
                    {
                        ZALLADOR.Model.DetalleRegistro detRegistro = dc.DetalleRegistros.Where(dreg => dreg.ID == _tr.DetalleRegistroID).First();
                        detRegistro.Aprobado = true;
                        dc.SubmitChanges();
                        // Pieces that are not integers are skipped and IDs without a Ticket row
                        // are ignored; a registration without a ticket list makes Split throw and
                        // rolls back the batch.
                        string[] tickets = dc.DetalleRegistros.Where(dr1 => dr1.ID == _tr.DetalleRegistroID).Select(dr1 => dr1.Tickets).First().Split(',');
                        foreach (string t in tickets)
                        {
                            int ID;
                            if (int.TryParse(t, out ID))
                            {
                                var ticketActualizar = dc.Tickets.Where(ti => ti.ID == int.Parse(t)).FirstOrDefault();

                                if (ticketActualizar != null)
                                {
                                    ticketActualizar.StatusID = 7;
                                    dc.SubmitChanges();
                                }
                            }
                        }
                    }
                }
                dc.Transaction.Commit();
                return _trans;
            }
            catch (Exception e)
            {
                dc.Transaction.Rollback();
                // Like RegistrarTransaccion, it rolls back the whole batch and rethrows the raw
                // exception.
                throw e;
            }
            finally
            {
                dc.Transaction = null;
                dc.Connection.Close();
                dc.Dispose();
            }
        }

        /// <summary>
        /// Lists the transactions returned by the stored procedure sp_transaccionesSinRegistro
        /// together with their registration, event name and function date. Both dates are converted
        /// into the function's time zone, and each item reports whether any of its listed tickets
        /// still exists.
        /// </summary>
        [WebGet(UriTemplate = "TransaccioncionesSinDeterminar", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.Transaccion[] TransaccioncionesSinDeterminar()
        {
            DatabaseDataContext dc = new DatabaseDataContext();
            try
            {
                // The inner joins keep only registrations tied to a function and a time zone, so
                // membership registrations never appear.
                List<ZALLADOR.Objetos.Transaccion> valores = (from tr in dc.sp_transaccionesSinRegistro()
                                                              join dr in dc.DetalleRegistros on tr.DetalleRegistroID equals dr.ID
                                                              join fn in dc.Funcions on dr.FuncionID equals (int?)fn.ID
                                                              join tz in dc.TimeZones on fn.TimeZoneID equals tz.ID
                                                              select new ZALLADOR.Objetos.Transaccion
                                                              {
                                                                  // tz.Nombre must be a valid system time zone ID;
                                                                  // otherwise FindSystemTimeZoneById throws and the
                                                                  // call ends in the 204 fault.
                                                                  ID = tr.ID,
                                                                  Fecha = Comun.DateTimeWithZone(tr.Fecha, TimeZoneInfo.FindSystemTimeZoneById(tz.Nombre)),
                                                                  MontoPago = tr.Monto,
                                                                  detalleRegistro = new ZALLADOR.Objetos.DetalleRegistro()
                                                                  {
                                                                      email = dr.Email,
                                                                      CantidadTicket = dr.CantidadTickets,
                                                                      tickets = dr.Tickets,
                                                                      TieneTickets = false
                                                                  },
                                                                  EventoNombre = fn.Evento.Nombre,
                                                                  FuncionFecha = Comun.DateTimeWithZone(fn.Fecha, TimeZoneInfo.FindSystemTimeZoneById(tz.Nombre)),
                                                              }).ToList();

                foreach (ZALLADOR.Objetos.Transaccion trans in valores)
                {
                    // Every piece must be an integer; one bad piece in any registration faults the
                    // whole list.
                    List<int> lista = trans.detalleRegistro.tickets.Split(',').Select(int.Parse).ToList();

                    List<int> ticket = dc.Tickets.Where(ti => lista.Contains(ti.ID)).Select(ti => ti.ID).ToList();

                    // TieneTickets is true when at least one listed ID still has a Ticket row,
                    // e.g. "15,16" with only 16 remaining gives true.
                    trans.detalleRegistro.TieneTickets = ticket.ToList().Count > 0 ? true : false;

                }

                return valores.ToArray();
            }
            catch (Exception e)
            {
                var _affr = new Error
                {
                    Code = 0,
                    Message = e.Message
                };

                throw new WebFaultException<Error>(_affr, HttpStatusCode.NoContent);
            }
            finally
            {
                dc.Transaction = null;
                dc.Connection.Close();
                dc.Dispose();
            }
        }

        /// <summary>
        /// Returns price, commission, barcode and ticket type name for the tickets whose IDs appear
        /// in the JSON string array Boletos, in the order the query returns them.
        /// </summary>
        [WebInvoke(UriTemplate = "ObtenerBoletosPorID", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Boleto[] ObtenerBoletosPorID(NameValueCollection nvc)
        {
            string _Boletos = nvc != null && nvc.HasKeys() ? nvc["Boletos"] : string.Empty;

            string[] boletos = JsonConvert.DeserializeObject<string[]>(_Boletos);
            DatabaseDataContext dc = new DatabaseDataContext();

            if (string.IsNullOrEmpty(_Boletos))
            {
                var _affr = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(Boletos)."
                };
                throw new WebFaultException<Error>(_affr, HttpStatusCode.BadRequest);
            }

            dc.Connection.Open();

            try
            {
                Boleto[] _trans = null;
                // The match compares the ticket ID as text, so an ID must be written exactly as
                // its digits: "7" matches ticket 7 while "007" does not.
                _trans = dc.Tickets
                            .Where(b => boletos.ToList()
                                           .Contains(b.ID.ToString()))
                                           .Select(b => new Boleto()
                                           {
                                               Barcode = b.CodigoBarraCompuesto,
                                               PrecioBase = b.Precio,
                                               Comision = b.Comision,
                                               DatosAuxiliares =  new DatosAuxiliares
                                               {
                                                   TipoEntradaNombre = b.TipoEntrada.Nombre
                                               },
                                               TipoentradaID = b.TipoEntradaID,
                                               TicketID = b.ID
                                           }).ToArray();

                return _trans;
            }
            catch (Exception e)
            {

                dc.Transaction.Rollback();
                var _affr = new Error
                {
                    Code = 0,
                    Message = e.Message
                };

                throw new WebFaultException<Error>(_affr, HttpStatusCode.NoContent);
            }

            finally
            {
                dc.Transaction = null;
                dc.Connection.Close();
                dc.Dispose();
            }
        }

        /// <summary>
        /// Returns the amount that DemonioHandler computes for a registration and, for event
        /// registrations, pushes FechaVenta of each listed ticket in status 8 forward by the
        /// minutes in the HolguraTicket setting. Errors in that extension are ignored, so the
        /// amount is still returned.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerTotalTransaccion?DetalleRegistroID={drID}", ResponseFormat = WebMessageFormat.Json)]
        public decimal ObtenerTotalTransaccion(string drID)
        {
            if (string.IsNullOrEmpty(drID))
            {
                var _affr = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(DetalleRegistroID)."
                };
                throw new WebFaultException<Error>(_affr, HttpStatusCode.BadRequest);
            }

            int DetalleRegistroID = 0;
            try
            {
                // A value that is not an integer leaves the ID at 0, so SingleOrDefault finds no
                // registration and passes null on.
                int.TryParse(drID, out DetalleRegistroID);
            }
            catch
            {
                var _affr = new Error
                {
                    Code = 2002,
                    Message = "el parametro\u00A0(DetalleRegistroID) tiene un formato errado."
                };
                throw new WebFaultException<Error>(_affr, HttpStatusCode.BadRequest);
            }

            DatabaseDataContext dc = new DatabaseDataContext();
            dc.Connection.Open();

            try
            {
                ZALLADOR.Model.DetalleRegistro drp = dc.DetalleRegistros.SingleOrDefault(c => c.ID == DetalleRegistroID);

                DemonioHandler reclamo = DemonioHandler.GetInstance();
                decimal monto = reclamo.ObtenerMontoTransaccion(drp);

                // The extension step sits in its own try so that a bad setting or ticket ID cannot
                // stop the amount from being returned.
                try
                {
                    if (drp.FuncionID.HasValue && !string.IsNullOrEmpty(drp.Tickets))
                    {
                        string[] tickets = drp.Tickets.Split(',');
                        // HolguraTicket must be an integer; a missing or invalid setting throws
                        // here and no ticket is extended.
                        int esConvenio = int.Parse(ConfigurationManager.AppSettings["HolguraTicket"]);

                        foreach (var ticket in tickets)
                        {
                            if (!string.IsNullOrEmpty(ticket.Trim()))
                            {
                                // Only tickets in status 8 are extended; other statuses are left
                                // alone.
                                var ticketAux = dc.Tickets.SingleOrDefault(t => t.ID == int.Parse(ticket) &&
                                                                               t.StatusID == 8);

                                if (ticketAux != null)
                                {
                                    // Example: with HolguraTicket 15 a FechaVenta of 10:00 becomes
                                    // 10:15. Each change is submitted at once without a
                                    // transaction, so an error midway keeps the earlier ones.
                                    ticketAux.FechaVenta = ticketAux.FechaVenta.AddMinutes(esConvenio);
                                    dc.SubmitChanges();
                                }
                            }
                        }
                    }
                }
                catch { };

                return monto;
            }
            catch (Exception e)
            {
                var _affr = new Error
                {
                    Code = 0,
                    Message = e.Message
                };

                throw new WebFaultException<Error>(_affr, HttpStatusCode.NoContent);
            }
            finally
            {
                dc.Connection.Close();
                dc.Dispose();
            }
        }

        /// <summary>
        /// Stores gateway responses as Transaccion rows and, for each approved one, adds a Pago
        /// with payment type 1 for the transaction amount and links it to the existing invoice
        /// given in the FacturaID form field. All of it runs in one transaction; no registration or
        /// ticket is changed.
        /// </summary>
        [WebInvoke(UriTemplate = "RegistrarTransaccionMudanza", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public MerchantResponse[] RegistrarTransaccionMudanza(NameValueCollection nvc)
        {
            string _Transaccion = nvc != null && nvc.HasKeys() ? nvc["Transaccion"] : string.Empty;

            if (string.IsNullOrEmpty(_Transaccion))
            {
                var _affr = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(Transaccion)."
                };
                throw new WebFaultException<Error>(_affr, HttpStatusCode.BadRequest);
            }

            MerchantResponse[] _trans = JsonConvert.DeserializeObject<MerchantResponse[]>(_Transaccion);

            // FacturaID is required; a missing or non-numeric value throws here, before the
            // database is opened.
            int FacturaID = int.Parse(nvc["FacturaID"]);

            DatabaseDataContext dc = new DatabaseDataContext();
            dc.Connection.Open();
            dc.Transaction = dc.Connection.BeginTransaction();

            try
            {
                foreach (MerchantResponse _tr in _trans)
                {
                    //Y entra a Volcar los datos a transaccion
                    ZALLADOR.Model.Transaccion _transa = new ZALLADOR.Model.Transaccion
                    {
                        Fecha = DateTime.UtcNow,
                        BankMessage = _tr.BankMessage,
                        BankResponseCode = _tr.BankResponseCode,
                        CorrelationId = _tr.CorrelationId,
                        Currency = _tr.Currency,
                        ErrorMessages = _tr.ErrorMessages,
                        GatewayMessage = _tr.GatewayMessage,
                        MethodType = _tr.MethodType,
                        Monto = _tr.Monto,
                        NumeroTarjeta = _tr.Mascara,
                        ParsedBankResponseCode = _tr.ParsedBankResponseCode,
                        ParsedGatewayResponseCode = _tr.ParsedGatewayResponseCode,
                        ParsedMethodType = _tr.ParsedMethodType,
                        ParsedTransactionStatus = _tr.TransactionStatus,
                        ParsedTransactionType = _tr.ParsedTransactionType,
                        Tarjetahabiente = _tr.TarjetaHabiente,
                        TransactionId = _tr.TransactionId,
                        TransactionStatus = _tr.TransactionStatus,
                        TransactionTag = _tr.TransactionTag,
                        TransactionType = _tr.TransactionType,
                        ValidationStatus = _tr.ValidationStatus,
                        MerchantID = _tr.MerchantID,
                        telefono = _tr.telefono,
                        StatusID = 1,
                        ZipCode = _tr.ZipCode,
                        IdTrxServipag = _tr.IdTrxServipag,
                        CodMedioPago = _tr.CodMedioPago,
                        FechaContable = _tr.FechaContable
                    };

                    // A zero DetalleRegistroID leaves the link unset.
                    if (_tr.DetalleRegistroID != 0)
                    {
                        _transa.DetalleRegistroID = _tr.DetalleRegistroID;
                    }

                    dc.Transaccions.InsertOnSubmit(_transa);
                    dc.SubmitChanges();

                    _tr.ID = _transa.ID;


                    // Only approved responses produce payment rows; others are stored as
                    // Transaccion only.
                    if (_tr.BankMessage == "Approved")
                    {
                        ZALLADOR.Model.Pago _pagoNuevo = new ZALLADOR.Model.Pago
                        {
                            Monto = _transa.Monto,
                            Fecha = DateTime.UtcNow,
                            TransaccionID = _tr.ID,
                            TipoPagoID = 1
                        };

                        dc.Pagos.InsertOnSubmit(_pagoNuevo);
                        dc.SubmitChanges();

                        FacturaPago _facPag = new FacturaPago
                        {
                            FacturaID = FacturaID,
                            PagoID = _pagoNuevo.ID
                        };

                        dc.FacturaPagos.InsertOnSubmit(_facPag);
                        dc.SubmitChanges();
                    }
                }
                dc.Transaction.Commit();
                return _trans;
            }
            catch (Exception e)
            {
                dc.Transaction.Rollback();
                throw e;
            }
            finally
            {
                dc.Transaction = null;
                dc.Connection.Close();
                dc.Dispose();
            }
        }

        /// <summary>
        /// Starts a Webpay payment: builds the library configuration from application settings,
        /// test or live by the merchantlive flag, calls initTransaction with the amount, buy order,
        /// session and the two return URLs, and returns the input with the token, the payment URL
        /// and the commerce code used. On failure the URL is null and Token holds the error
        /// message.
        /// </summary>
        [WebInvoke(UriTemplate = "IniciarMerchantChileTB", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public InicialTransbank IniciarMerchantChileTB(NameValueCollection nvc)
        {
            string _iniciales = nvc != null && nvc.HasKeys() ? nvc["Inicial"] : string.Empty;

            InicialTransbank _inicial = JsonConvert.DeserializeObject<InicialTransbank>(_iniciales);

            if (string.IsNullOrEmpty(_iniciales))
            {
                var _affr = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(Inicial)."
                };
                throw new WebFaultException<Error>(_affr, HttpStatusCode.BadRequest);
            }

            Webpay.Transbank.Library.Configuration config = new Webpay.Transbank.Library.Configuration();


            Webpay.Transbank.Library.Wsdl.Normal.wsInitTransactionOutput _wsInitTransactionOutput = null;
            try
            {

                // Certificate settings are format strings whose {0} is filled with the physical
                // folder of the service, so certificate files are found relative to it.
                string secretPath = HttpContext.Current.Server.MapPath(".");
                string _proxy = String.Empty;

                // merchantlive must read true or false in any letter case; other text throws and
                // is reported through Token like any other failure.
                if (!Convert.ToBoolean(ConfigurationManager.AppSettings["merchantlive"].ToString()))
                {
                    config.Environment = ConfigurationManager.AppSettings["environment"];
                    config.CommerceCode = ConfigurationManager.AppSettings["commerce_code"];
                    config.PublicCert = string.Format(ConfigurationManager.AppSettings["public_cert"], secretPath);
                    config.WebpayCert = string.Format(ConfigurationManager.AppSettings["webpay_cert"], secretPath);
                    config.Password = ConfigurationManager.AppSettings["password"];
                    _proxy = ConfigurationManager.AppSettings["proxytransbanktest"];
                }
                else
                {
                    // The live branch reads the settings ending in LiveTM, all passed through
                    // string.Format; a value without {0} comes out unchanged.
                    config.Environment = string.Format(ConfigurationManager.AppSettings["environmentLiveTM"], secretPath);
                    config.CommerceCode = string.Format(ConfigurationManager.AppSettings["commerce_codeLiveTM"], secretPath);
                    config.PublicCert = string.Format(ConfigurationManager.AppSettings["public_certLiveTM"], secretPath);
                    config.WebpayCert = string.Format(ConfigurationManager.AppSettings["webpay_certLiveTM"], secretPath);
                    config.Password = string.Format(ConfigurationManager.AppSettings["passwordLiveTM"], secretPath);
                    _proxy = ConfigurationManager.AppSettings["proxytransbankproduccion"];
                }

                // Logs the two certificate paths that were resolved.
                Comun.LogGeneral("tansbankRechazo ", "prueba", config.PublicCert);
                Comun.LogGeneral("tansbankRechazo ", "prueba", config.WebpayCert);

                Webpay.Transbank.Library.Webpay _webpay = new Webpay.Transbank.Library.Webpay(config);
                _wsInitTransactionOutput = _webpay.getNormalTransaction().initTransaction(_inicial.Amount, _inicial.BuyOrder, _inicial.SessionID, _inicial.urlReturn, _inicial.urlFinal);

                _inicial.Token = _wsInitTransactionOutput.token;
                _inicial.Merchanturl = _wsInitTransactionOutput.url;
                // transbankcaja records which commerce code started the payment.
                _inicial.transbankcaja = config.CommerceCode;
            }
            catch (Exception e)
            {
                Comun.LogGeneral("tansbankRechazo ", "transaccion ", e.Message);
                // Callers detect failure by a null Merchanturl, because Token then carries the
                // exception message instead of a token.
                _inicial.Merchanturl = null;
                _inicial.Token = e.Message;
            }

            finally
            {
            }
            return _inicial;
        }

        /// <summary>
        /// Reads the Webpay result for a token and maps it into TransaccionSalidaTB: order,
        /// session, accounting date, VCI, card details when present, and the first detail entry
        /// stamped with the commerce code used. Failures return an object with Error set and the
        /// message.
        /// </summary>
        [WebInvoke(UriTemplate = "PagoMerchantChileTB", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public TransaccionSalidaTB PagoMerchantChileTB(NameValueCollection nvc)
        {
            string token_ws = nvc != null && nvc.HasKeys() ? nvc["TokenChile"] : string.Empty;
            string FuncionID = nvc != null && nvc.HasKeys() ? nvc["FuncionID"] : string.Empty;
            TransaccionSalidaTB _transaccionSalida = null;

            if (string.IsNullOrEmpty(token_ws))
            {
                var _affr = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(TokenChile)."
                };
                throw new WebFaultException<Error>(_affr, HttpStatusCode.BadRequest);
            }

            try
            {
                string secretPath = HttpContext.Current.Server.MapPath(".");
                Webpay.Transbank.Library.Configuration config = new Webpay.Transbank.Library.Configuration();
                // Same test or live selection as IniciarMerchantChileTB, with the same setting
                // keys.
                if (!Convert.ToBoolean(ConfigurationManager.AppSettings["merchantlive"].ToString()))
                {
                    config.Environment = ConfigurationManager.AppSettings["environment"];
                    config.CommerceCode = ConfigurationManager.AppSettings["commerce_code"];
                    config.PublicCert = string.Format(ConfigurationManager.AppSettings["public_cert"], secretPath);
                    config.WebpayCert = string.Format(ConfigurationManager.AppSettings["webpay_cert"], secretPath);
                    config.Password = ConfigurationManager.AppSettings["password"];
                }
                else
                {
                    config.Environment = string.Format(ConfigurationManager.AppSettings["environmentLiveTM"], secretPath);
                    config.CommerceCode = string.Format(ConfigurationManager.AppSettings["commerce_codeLiveTM"], secretPath);
                    config.PublicCert = string.Format(ConfigurationManager.AppSettings["public_certLiveTM"], secretPath);
                    config.WebpayCert = string.Format(ConfigurationManager.AppSettings["webpay_certLiveTM"], secretPath);
                    config.Password = string.Format(ConfigurationManager.AppSettings["passwordLiveTM"], secretPath);
                }


                Webpay.Transbank.Library.Webpay _webpay = new Webpay.Transbank.Library.Webpay(config);
                Webpay.Transbank.Library.Wsdl.Normal.transactionResultOutput _transaccionSalidaTBL = _webpay.getNormalTransaction().getTransactionResult(token_ws);


                _transaccionSalida = new TransaccionSalidaTB();
                _transaccionSalida.accountingDate = _transaccionSalidaTBL.accountingDate;
                _transaccionSalida.buyOrder = _transaccionSalidaTBL.buyOrder;
                _transaccionSalida.sessionId = _transaccionSalidaTBL.sessionId;
                _transaccionSalida.VCI = _transaccionSalidaTBL.VCI;
                // Card details are copied only when Webpay returned them, so cardDetail stays null
                // otherwise.
                if (_transaccionSalidaTBL.cardDetail != null)
                {
                    _transaccionSalida.cardDetail = new cardDetail();
                    _transaccionSalida.cardDetail.cardExpirationDate = _transaccionSalidaTBL.cardDetail.cardExpirationDate;
                    _transaccionSalida.cardDetail.cardNumber = _transaccionSalidaTBL.cardDetail.cardNumber;
                }
                List<wsTransactionDetailOutput> _transacDetailOut = new List<wsTransactionDetailOutput>();
                wsTransactionDetailOutput _tranDetailOut_ = new wsTransactionDetailOutput();
                // Only the first detail entry is copied; an empty or missing list throws and ends
                // in the error object.
                _tranDetailOut_.authorizationCode = _transaccionSalidaTBL.detailOutput[0].authorizationCode;
                _tranDetailOut_.paymentTypeCode = _transaccionSalidaTBL.detailOutput[0].paymentTypeCode;
                _tranDetailOut_.responseCode = _transaccionSalidaTBL.detailOutput[0].responseCode;
                _tranDetailOut_.amount = _transaccionSalidaTBL.detailOutput[0].amount;
                _tranDetailOut_.buyOrder = _transaccionSalidaTBL.detailOutput[0].buyOrder;
                _tranDetailOut_.commerceCode = _transaccionSalidaTBL.detailOutput[0].commerceCode;
                _tranDetailOut_.sharesAmount = _transaccionSalidaTBL.detailOutput[0].sharesAmount;
                _tranDetailOut_.sharesNumber = _transaccionSalidaTBL.detailOutput[0].sharesNumber;
                _tranDetailOut_.transbankcaja = config.CommerceCode;
                _transacDetailOut.Add(_tranDetailOut_);
                _transaccionSalida.detailOutput = _transacDetailOut.ToArray();

            }
            catch (Exception ex)
            {
                // The error object carries no payment data, only Error and the message.
                _transaccionSalida = new TransaccionSalidaTB();
                _transaccionSalida.Error = true;
                _transaccionSalida.MensajeError = ex.Message;
            }

            finally
            {
            }
            return _transaccionSalida;
        }

        /// <summary>
        /// Nullifies a Webpay payment for the full amount using the authorization code, amount and
        /// buy order of a TransaccionSalidaTB, and returns the authorization data and nullified
        /// amount. Its live branch reads the settings ending in Live, not LiveTM. Failures return
        /// Error with the original code and amount.
        /// </summary>
        [WebInvoke(UriTemplate = "AnularMerchantChileTB", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public AnularTB AnularMerchantChileTB(NameValueCollection nvc)
        {
            string _transaccionSalida = nvc != null && nvc.HasKeys() ? nvc["TransaccionSalida"] : string.Empty;
            // The JSON is read before the emptiness check; the amount line below then needs a
            // valid object with at least one detail entry.
            TransaccionSalidaTB _transaccion = JsonConvert.DeserializeObject<TransaccionSalidaTB>(_transaccionSalida);
            AnularTB _anulcancionTully = null;

            if (string.IsNullOrEmpty(_transaccionSalida))
            {
                var _affr = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(TransaccionSalida)."
                };
                throw new WebFaultException<Error>(_affr, HttpStatusCode.BadRequest);
            }

            // The amount is rounded to whole units with banker's rounding: 1500.5 gives 1500 and
            // 1501.5 gives 1502. This runs outside the try, so a bad input throws instead of
            // returning an error object.
            decimal nullifyAmount = Math.Round(_transaccion.detailOutput[0].amount, 0);

            try
            {

                string secretPath = HttpContext.Current.Server.MapPath(".");
                Webpay.Transbank.Library.Configuration config = new Webpay.Transbank.Library.Configuration();
                string _proxy = String.Empty;
                if (!Convert.ToBoolean(ConfigurationManager.AppSettings["merchantlive"].ToString()))
                {

                    config.Environment = ConfigurationManager.AppSettings["environment"];
                    config.CommerceCode = ConfigurationManager.AppSettings["commerce_code"];
                    config.PublicCert = string.Format(ConfigurationManager.AppSettings["public_cert"], secretPath);
                    config.WebpayCert = string.Format(ConfigurationManager.AppSettings["webpay_cert"], secretPath);
                    config.Password = ConfigurationManager.AppSettings["password"];
                    _proxy = ConfigurationManager.AppSettings["proxytransbanktest"];
                }
                else
                {
                    config.Environment = string.Format(ConfigurationManager.AppSettings["environmentLive"], secretPath);
                    config.CommerceCode = string.Format(ConfigurationManager.AppSettings["commerce_codeLive"], secretPath);
                    config.PublicCert = string.Format(ConfigurationManager.AppSettings["public_certLive"], secretPath);
                    config.WebpayCert = string.Format(ConfigurationManager.AppSettings["webpay_certLive"], secretPath);
                    config.Password = string.Format(ConfigurationManager.AppSettings["passwordLive"], secretPath);
                    _proxy = ConfigurationManager.AppSettings["proxytransbankproduccion"];


                }



                Webpay.Transbank.Library.Webpay _webpay = new Webpay.Transbank.Library.Webpay(config);
                // The authorized and the nullified amount are the same rounded figure, so the
                // whole amount is nullified.
                Webpay.Transbank.Library.Wsdl.Nullify.nullificationOutput _callbackTBK = _webpay.getNullifyTransaction().nullify(_transaccion.detailOutput[0].authorizationCode, Convert.ToInt64(Math.Round(_transaccion.detailOutput[0].amount, 0)), _transaccion.buyOrder, nullifyAmount, null);



                _anulcancionTully = new AnularTB();
                _anulcancionTully.authorizationCode = _callbackTBK.authorizationCode;
                _anulcancionTully.authorizationDate = _callbackTBK.authorizationDate;
                _anulcancionTully.nullifiedAmount = (decimal)_callbackTBK.nullifiedAmount;
                _anulcancionTully.token = _callbackTBK.token;
            }
            catch (Exception ex)
            {
                // On failure the response still carries the original authorization code and the
                // rounded amount, with Error and the message set.
                _anulcancionTully = new AnularTB();
                _anulcancionTully.Error = true;
                _anulcancionTully.MensajeError = ex.Message;
                _anulcancionTully.authorizationCode = _transaccion.detailOutput[0].authorizationCode;
                _anulcancionTully.nullifiedAmount = nullifyAmount;
                _anulcancionTully.nullifiedAmount = Convert.ToInt64(Math.Round(_transaccion.detailOutput[0].amount, 0));
            }

            finally
            {
            }
            return _anulcancionTully;
        }


        /// <summary>
        /// Confirms a Webpay transaction by token through acknowledgeTransaction and returns Error
        /// as the inverse of the result. Exceptions return Error with the message followed by
        /// Token, e.g. timeout becomes timeoutToken.
        /// </summary>
        [WebInvoke(UriTemplate = "ValidarPagoMerchantChileTB", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Base ValidarPagoMerchantChileTB(NameValueCollection nvc)
        {
            string token_ws = nvc != null && nvc.HasKeys() ? nvc["TokenChile"] : string.Empty;
            string FuncionID = nvc != null && nvc.HasKeys() ? nvc["FuncionID"] : string.Empty;

            Base resultado = new Base();

            if (string.IsNullOrEmpty(token_ws))
            {
                var _affr = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(TokenChile)."
                };
                throw new WebFaultException<Error>(_affr, HttpStatusCode.BadRequest);
            }

            try
            {
                string secretPath = HttpContext.Current.Server.MapPath(".");
                Webpay.Transbank.Library.Configuration config = new Webpay.Transbank.Library.Configuration();
                // Same test or live selection as the other Webpay methods reading the LiveTM
                // settings.
                if (!Convert.ToBoolean(ConfigurationManager.AppSettings["merchantlive"].ToString()))
                {
                    config.Environment = ConfigurationManager.AppSettings["environment"];
                    config.CommerceCode = ConfigurationManager.AppSettings["commerce_code"];
                    config.PublicCert = string.Format(ConfigurationManager.AppSettings["public_cert"], secretPath);
                    config.WebpayCert = string.Format(ConfigurationManager.AppSettings["webpay_cert"], secretPath);
                    config.Password = ConfigurationManager.AppSettings["password"];
                }
                else
                {
                    config.Environment = string.Format(ConfigurationManager.AppSettings["environmentLiveTM"], secretPath);
                    config.CommerceCode = string.Format(ConfigurationManager.AppSettings["commerce_codeLiveTM"], secretPath);
                    config.PublicCert = string.Format(ConfigurationManager.AppSettings["public_certLiveTM"], secretPath);
                    config.WebpayCert = string.Format(ConfigurationManager.AppSettings["webpay_certLiveTM"], secretPath);
                    config.Password = string.Format(ConfigurationManager.AppSettings["passwordLiveTM"], secretPath);
                }
                Webpay.Transbank.Library.Webpay _webpay = new Webpay.Transbank.Library.Webpay(config);
                resultado.Error = !_webpay.getNormalTransaction().acknowledgeTransaction(token_ws);
            }
            catch (Exception ex)
            {
                resultado = new Base();
                resultado.Error = true;
                resultado.MensajeError = ex.Message + "Token";
            }

            finally
            {
            }
            return resultado;
        }

        /// <summary>
        /// Builds a nullification request from its parameters, with the commerce ID parsed from
        /// config.CommerceCode, and sends it to the Webpay nullify service. The test or live
        /// endpoint is chosen by merchantlive, and a WSE policy built from config is attached. A
        /// non-numeric commerce code throws before any call.
        /// </summary>
        private Webpay.Transbank.Library.Wsdl.Nullify.nullificationOutput Nullify
        (string authorizationCode, decimal authorizedAmount, string buyOrder, decimal nullifyAmount, Webpay.Transbank.Library.Configuration config)
        {

            try
            {
                Webpay.Transbank.Library.Wsdl.Nullify.nullificationInput nullifyInput = new Webpay.Transbank.Library.Wsdl.Nullify.nullificationInput();
                nullifyInput.authorizationCode = authorizationCode;
                nullifyInput.authorizedAmount = authorizedAmount;
                nullifyInput.buyOrder = buyOrder;
                nullifyInput.commerceId = Convert.ToInt64(config.CommerceCode);
                nullifyInput.nullifyAmount = nullifyAmount;

                using (Webpay.Transbank.Library.Wsdl.Nullify.WSCommerceIntegrationServiceImplService Wsanularcion = new Webpay.Transbank.Library.Wsdl.Nullify.WSCommerceIntegrationServiceImplService())
                {
                    if (!Convert.ToBoolean(ConfigurationManager.AppSettings["merchantlive"].ToString()))
                    {
                        Wsanularcion.Url = "https://webpay3gint.transbank.cl/WSWebpayTransaction/cxf/WSCommerceIntegrationService?wsdl";
                    }
                    else
                    {
                        Wsanularcion.Url = "https://webpay3g.transbank.cl/WSWebpayTransaction/cxf/WSCommerceIntegrationService?wsdl";
                    }

                    Microsoft.Web.Services3.Design.Policy policy = new Microsoft.Web.Services3.Design.Policy();
                    policy.Assertions.Add(new Webpay.Transbank.Library.CustomPolicyAssertion(config));
                    // The custom policy assertion receives config, so the request is handled with
                    // the configured certificates.
                    Wsanularcion.SetPolicy(policy);

                    // 60000 ms, so the call waits up to 60 seconds.
                    Wsanularcion.Timeout = 60000;
                    Wsanularcion.UseDefaultCredentials = false;

                    Webpay.Transbank.Library.Wsdl.Nullify.nullificationOutput nullifyOut = Wsanularcion.nullify(nullifyInput);


                    return nullifyOut;
                }

            }
            catch (Exception e)
            {
                throw e;
            }

        }

        /// <summary>
        /// Saves per-ticket personalization values from the JSON array Personalizacion in one
        /// transaction. A row keyed by ticket and PersonalizacionID gets only its Dato replaced,
        /// while a missing one is inserted with names, keys and Dato. Returns the input array.
        /// </summary>
        [WebInvoke(UriTemplate = "PersonalizacionTickets", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public PersonalizacionTicket[] PersonalizacionTickets(NameValueCollection nvc)
        {
            string _Personalizacion = nvc != null && nvc.HasKeys() ? nvc["Personalizacion"] : string.Empty;

            PersonalizacionTicket[] _pers = JsonConvert.DeserializeObject<PersonalizacionTicket[]>(_Personalizacion);

            DatabaseDataContext dc = new DatabaseDataContext();

            if (string.IsNullOrEmpty(_Personalizacion))
            {
                var _affr = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(Personalizacion)."
                };
                throw new WebFaultException<Error>(_affr, HttpStatusCode.BadRequest);
            }

            dc.Connection.Open();
            dc.Transaction = dc.Connection.BeginTransaction();

            try
            {
                foreach (PersonalizacionTicket tikPer in _pers)
                {
                    var valorNuevo = dc.TicketPersonalizados.Where(tp => tp.ticketID == tikPer.TicketID && tp.PersonalizacionID == tikPer.PersonalizacionID).FirstOrDefault();

                    // Updates are submitted at once inside the transaction; inserts are only
                    // queued and written by the final SubmitChanges.
                    if (valorNuevo != null)
                    {
                        valorNuevo.Dato = tikPer.Dato;
                        dc.SubmitChanges();
                    }
                    else
                    {
                        TicketPersonalizado _tikperson = new TicketPersonalizado
                        {
                            Nombre = tikPer.Nombre,
                            NombreIngles = tikPer.NombreIngles,
                            ticketID = tikPer.TicketID,
                            PersonalizacionID = tikPer.PersonalizacionID,
                            Dato = tikPer.Dato
                        };

                        dc.TicketPersonalizados.InsertOnSubmit(_tikperson);
                    }




                }


                dc.SubmitChanges();
                // Commit after the last submit makes all updates and inserts visible together; any
                // failure rolls back all of them and rethrows.
                dc.Transaction.Commit();
                return _pers;
            }
            catch (Exception e)
            {
                dc.Transaction.Rollback();
                throw e;
            }
            finally
            {
                dc.Transaction = null;
                dc.Connection.Close();
                dc.Dispose();
            }
        }

        /// <summary>
        /// Returns the first Transaccion ID for a registration that is marked approved, or 0 when
        /// there is none. A missing or non-numeric ID makes int.Parse throw, which also yields 0.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerTransaccion?detalleregistroid={drID}", ResponseFormat = WebMessageFormat.Json)]
        public int ObtenerTransaccion(string drID)
        {
            DatabaseDataContext dc = new DatabaseDataContext();
            dc.Connection.Open();

            try
            {
                int valor = dc.Transaccions.Where(tr1 => tr1.DetalleRegistroID == int.Parse(drID) && tr1.DetalleRegistro.Aprobado == true).Select(tr1 => tr1.ID).FirstOrDefault();
                return valor;
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dc.Transaction = null;
                dc.Connection.Close();
                dc.Dispose();
            }
        }

        /// <summary>
        /// Returns the FuncionID of a registration, or 0 for a membership registration, a missing
        /// row or an ID that is not numeric.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerFuncion?detalleregistroid={drID}", ResponseFormat = WebMessageFormat.Json)]
        public int ObtenerFuncion(string drID)
        {
            DatabaseDataContext dc = new DatabaseDataContext();
            dc.Connection.Open();

            try
            {
                int valor = dc.DetalleRegistros.Where(tr1 => tr1.ID == int.Parse(drID)).Select(tr1 => tr1.FuncionID).FirstOrDefault() ?? 0;
                return valor;
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {

                dc.Connection.Close();
                dc.Dispose();
            }
        }

        /// <summary>
        /// Creates an event DetalleRegistro from ticket IDs alone: the amount is computed on the
        /// server, donation and promo are 0, the row is not approved, the ticket count comes from
        /// the list, the date is server local time and the email is empty. Errors come back in the
        /// object's Error and MensajeError, and no purchase token is issued even for a zero total.
        /// </summary>
        [WebInvoke(UriTemplate = "AgregarDetalleRegistroSkin", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.DetalleRegistro AgregarDetalleRegistroSkin(NameValueCollection nvc)
        {

            // The first form value is taken whatever its key is.
            string Registro = nvc != null && nvc.HasKeys() ? nvc[0] : string.Empty;

            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

            ZALLADOR.Objetos.DetalleRegistro detallereg = JsonConvert.DeserializeObject<ZALLADOR.Objetos.DetalleRegistro>(Registro);
            DatabaseDataContext dc = new DatabaseDataContext();

            if (string.IsNullOrEmpty(Registro))
            {
                var _affr = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(Registro)."
                };
                throw new WebFaultException<Error>(_affr, HttpStatusCode.BadRequest);
            }

            dc.Connection.Open();

            ZALLADOR.Model.DetalleRegistro drp = new ZALLADOR.Model.DetalleRegistro();

            try
            {
                decimal montoSinComision = 0;

                // Same parsing rule as AgregarDetalleRegistro: any entry that is not an integer
                // fails the call.
                int[] ticketId = detallereg.tickets.Split(',').ToList().Select(x => int.Parse(x)).ToArray();

                List<TipoEntrada> tpl = dc.Tickets.Where(t => ticketId.Contains(t.ID)).Select(t => t.TipoEntrada).ToList();
                // Same commission rule as AgregarDetalleRegistro: Comision1 for a nonzero channel,
                // Comision otherwise, percentage or fixed.
                montoSinComision = detallereg.canalID != 0 ?
                    tpl.Sum(x => x.Precio + (x.Comision1.EsPorcentual

                                ? (x.Comision1.Valor * x.Precio) / 100
                                : x.Comision1.Valor))
                            :
                            tpl.Sum(x => x.Precio + (x.Comision.EsPorcentual

                                ? (x.Comision.Valor * x.Precio) / 100
                                : x.Comision.Valor));
                drp.FuncionID = detallereg.FuncionID;
                drp.MontoDonacion = 0;
                drp.MontoDescuentoPromoCode = 0;
                drp.MontoTickets = montoSinComision;
                drp.Aprobado = false;
                // The count comes from the list, e.g. "15,16,20" gives 3, not from the client.
                drp.CantidadTickets = ticketId.Count();
                drp.Fecha = DateTime.Now;
                drp.Monto = drp.MontoTickets + drp.MontoDonacion;
                drp.Email = "";
                drp.Tickets = detallereg.tickets;
                if (detallereg.canalID != 0)
                    drp.CanalID = detallereg.canalID;

                dc.DetalleRegistros.InsertOnSubmit(drp);
                // One submit without a transaction; the assigned ID is copied back to the returned
                // object.
                dc.SubmitChanges();
                detallereg.ID = drp.ID;

            }
            catch (Exception e)
            {
                // The caller must check Error, because the object is returned normally even when
                // saving failed.
                detallereg.Error = true;
                detallereg.MensajeError = e.Message;

            }
            finally
            {
                dc.Connection.Close();
                dc.Dispose();
            }
            return detallereg;
        }

        /// <summary>
        /// Starts a Webpay payment like IniciarMerchantChileTB but through the Transbank.Webpay
        /// library. In test mode the configuration passed to Webpay is the library's
        /// ForTestingWebpayPlusNormal preset; in live mode it is a default Configuration. On
        /// failure the URL is null and Token holds the message.
        /// </summary>
        [WebInvoke(UriTemplate = "IniciarMerchantChileTBV2", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public InicialTransbank IniciarMerchantChileTBV2(NameValueCollection nvc)
        {
            string _iniciales = nvc != null && nvc.HasKeys() ? nvc["Inicial"] : string.Empty;

            InicialTransbank _inicial = JsonConvert.DeserializeObject<InicialTransbank>(_iniciales);

            if (string.IsNullOrEmpty(_iniciales))
            {
                var _affr = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(Inicial)."
                };
                throw new WebFaultException<Error>(_affr, HttpStatusCode.BadRequest);
            }


            Transbank.Webpay.Configuration config = new Transbank.Webpay.Configuration();

            try
            {

                string secretPath = HttpContext.Current.Server.MapPath(".");
                string _proxy = String.Empty;

                if (!Convert.ToBoolean(ConfigurationManager.AppSettings["merchantlive"].ToString()))
                {
                    config.Environment = ConfigurationManager.AppSettings["environment"];
                    config.CommerceCode = ConfigurationManager.AppSettings["commerce_code"];
                    config.Password = ConfigurationManager.AppSettings["password"];
                    _proxy = ConfigurationManager.AppSettings["proxytransbanktest"];
                    // This preset replaces the whole configuration object, so it is what the
                    // Webpay instance below receives.
                    config = Transbank.Webpay.Configuration.ForTestingWebpayPlusNormal();
                }

                Comun.LogGeneral("tansbankRechazo ", "prueba", "prueba");

                var _webpay = new Transbank.Webpay.Webpay(config);
                var _wsInitTransactionOutput = _webpay.NormalTransaction.initTransaction(_inicial.Amount, _inicial.BuyOrder, _inicial.SessionID, _inicial.urlReturn, _inicial.urlFinal);

                _inicial.Token = _wsInitTransactionOutput.token;
                _inicial.Merchanturl = _wsInitTransactionOutput.url;
                _inicial.transbankcaja = config.CommerceCode;
            }
            catch (Exception e)
            {
                // Unlike the first version, this failure path does not log.
                _inicial.Merchanturl = null;
                _inicial.Token = e.Message;
            }

            finally
            {
            }
            return _inicial;
        }

        /// <summary>
        /// Reads a Webpay result like PagoMerchantChileTB but through the Transbank.Webpay library,
        /// with the test preset when merchantlive is false. The first detail entry and card details
        /// are mapped the same way, and failures return Error with the message.
        /// </summary>
        [WebInvoke(UriTemplate = "PagoMerchantChileTBV2", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public TransaccionSalidaTB PagoMerchantChileTBV2(NameValueCollection nvc)
        {
            string token_ws = nvc != null && nvc.HasKeys() ? nvc["TokenChile"] : string.Empty;
            string FuncionID = nvc != null && nvc.HasKeys() ? nvc["FuncionID"] : string.Empty;
            TransaccionSalidaTB _transaccionSalida = null;

            if (string.IsNullOrEmpty(token_ws))
            {
                var _affr = new Error
                {
                    Code = 2001,
                    Message = "Faltó definir el parametro\u00A0(TokenChile)."
                };
                throw new WebFaultException<Error>(_affr, HttpStatusCode.BadRequest);
            }

            try
            {
                string secretPath = HttpContext.Current.Server.MapPath(".");
                Transbank.Webpay.Configuration config = new Transbank.Webpay.Configuration();
                // In live mode the default configuration is used unchanged.
                if (!Convert.ToBoolean(ConfigurationManager.AppSettings["merchantlive"].ToString()))
                    config = Transbank.Webpay.Configuration.ForTestingWebpayPlusNormal();

                var _webpay = new Transbank.Webpay.Webpay(config);
                Transbank.Webpay.Wsdl.Normal.transactionResultOutput _transaccionSalidaTBL = _webpay.NormalTransaction.getTransactionResult(token_ws);

                _transaccionSalida = new TransaccionSalidaTB();
                _transaccionSalida.accountingDate = _transaccionSalidaTBL.accountingDate;
                _transaccionSalida.buyOrder = _transaccionSalidaTBL.buyOrder;
                _transaccionSalida.sessionId = _transaccionSalidaTBL.sessionId;
                _transaccionSalida.VCI = _transaccionSalidaTBL.VCI;

                if (_transaccionSalidaTBL.cardDetail != null)
                {
                    _transaccionSalida.cardDetail = new cardDetail();
                    _transaccionSalida.cardDetail.cardExpirationDate = _transaccionSalidaTBL.cardDetail.cardExpirationDate;
                    _transaccionSalida.cardDetail.cardNumber = _transaccionSalidaTBL.cardDetail.cardNumber;
                }
                List<wsTransactionDetailOutput> _transacDetailOut = new List<wsTransactionDetailOutput>();
                wsTransactionDetailOutput _tranDetailOut_ = new wsTransactionDetailOutput();
                _tranDetailOut_.authorizationCode = _transaccionSalidaTBL.detailOutput[0].authorizationCode;
                _tranDetailOut_.paymentTypeCode = _transaccionSalidaTBL.detailOutput[0].paymentTypeCode;
                _tranDetailOut_.responseCode = _transaccionSalidaTBL.detailOutput[0].responseCode;
                _tranDetailOut_.amount = _transaccionSalidaTBL.detailOutput[0].amount;
                _tranDetailOut_.buyOrder = _transaccionSalidaTBL.detailOutput[0].buyOrder;
                _tranDetailOut_.commerceCode = _transaccionSalidaTBL.detailOutput[0].commerceCode;
                _tranDetailOut_.sharesAmount = _transaccionSalidaTBL.detailOutput[0].sharesAmount;
                _tranDetailOut_.sharesNumber = _transaccionSalidaTBL.detailOutput[0].sharesNumber;
                _tranDetailOut_.transbankcaja = config.CommerceCode;
                _transacDetailOut.Add(_tranDetailOut_);
                _transaccionSalida.detailOutput = _transacDetailOut.ToArray();
            }
            catch (Exception ex)
            {
                _transaccionSalida = new TransaccionSalidaTB();
                _transaccionSalida.Error = true;
                _transaccionSalida.MensajeError = ex.Message;
            }

            finally
            {
            }

            return _transaccionSalida;
        }

        /// <summary>
        /// Filled from DemonioHandler.GetInstance when the service object is built; with per-call
        /// instancing that initializer runs for every request.
        /// </summary>
        private DemonioHandler manejador = DemonioHandler.GetInstance();
    }
}
