/*
 * Exposes a WCF REST service that records card payments for subscription purchases and turns them
 * into invoices. A client first stores a registration detail with AgregarDetalleRegistro. It then
 * posts the payment gateway's response, which RegistrarSoloTransaccionesSuscripcion saves as a
 * Transaccion row, marking the detail approved when the bank message is "Approved". Either
 * RegistrarTransaccionFactura, which chains that call with RegistrarPagotransaccionalSuscripcion,
 * or VerificarTransaccion then creates the invoice, payment, channel purchase, consumer
 * subscription and per-event allowances, and raises the subscription's sold count. Each method
 * opens and disposes its own DatabaseDataContext, and ObtenerConfirmacionSuscricionPorID reads the
 * finished purchase back by transaction ID.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using Factura = ZALLADOR.Model.Factura;
using Pago = ZALLADOR.Model.Pago;

namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// PerCall instancing builds a new instance for every request, and the class has no fields, so
    /// everything that persists between calls lives in the database.
    /// </summary>
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbTransaccionSuscripcion
    {

        /// <summary>
        /// Inserts a DetalleRegistroSuscripcion built from the JSON in form field "Registro" and
        /// returns its database-generated ID. A missing field gives HTTP 400 with code 2001, and a
        /// database failure is reported as code 0 carrying the exception message.
        /// </summary>
        [WebInvoke(UriTemplate = "AgregarDetalleRegistro", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public int AgregarDetalleRegistro(NameValueCollection nvc)
        {

            // A null collection or one without keys yields an empty string, which the check below
            // turns into the 2001 fault.
            string strReg = nvc != null && nvc.HasKeys() ? nvc["Registro"] : string.Empty;

            ZALLADOR.Objetos.DetalleRegistroSuscripcion oReg = JsonConvert.DeserializeObject<ZALLADOR.Objetos.DetalleRegistroSuscripcion>(strReg);

            if (string.IsNullOrEmpty(strReg))
            {
                Error oError = new Error();
                oError.Code = 2001;
                oError.Message = $@"Faltó definir el parametro{'\u00A0'}(Registro).";
                throw new WebFaultException<Error>(oError, HttpStatusCode.BadRequest);
            }

            DatabaseDataContext dc = new DatabaseDataContext();
            dc.Connection.Open();

            ZALLADOR.Model.DetalleRegistroSuscripcion det = new ZALLADOR.Model.DetalleRegistroSuscripcion();

            try
            {
                det.Aprobado = oReg.Aprobado;
                det.SuscripcionID = oReg.SuscripcionID;
                det.CantidadFacturaSuscripcion = oReg.CantidadFacturaSuscripcion;
                det.Fecha = oReg.Fecha;
                det.Monto = oReg.Monto;
                det.Email = oReg.email;
                det.FaturasSuscripcionIDs = oReg.FacturaSuscripcionIDs;
                // A canalID of 0 leaves CanalID unset; VerificarTransaccion later uses an unset
                // CanalID to decide that the invoice carries the user ID instead.
                if (oReg.canalID != 0) det.CanalID = oReg.canalID;

                dc.DetalleRegistroSuscripcions.InsertOnSubmit(det);
                // SubmitChanges fills det.ID with the generated key, which is copied back and
                // returned.
                dc.SubmitChanges();
                oReg.ID = det.ID;
                return oReg.ID;

            }
            catch (Exception ex)
            {
                // No transaction is begun in this method, so the rollback only runs if a
                // transaction was somehow attached to the context.
                if (dc.Transaction != null)
                    dc.Transaction.Rollback();

                Error oError = new Error();
                oError.Code = 0;
                oError.Message = ex.Message;
                throw new WebFaultException<Error>(oError, HttpStatusCode.NoContent);
            }
            finally
            {
                // The finally block runs on both the success and the fault path, closing the
                // connection that was opened explicitly before the try.
                dc.Transaction = null;
                dc.Connection.Close();
                dc.Dispose();
            }

        }


        /// <summary>
        /// Changes only the Email of an existing registration detail, found by the ID in the
        /// "Registro" JSON, and returns true. First() throws when no row has that ID, and the catch
        /// reports this as the code-0 fault.
        /// </summary>
        [WebInvoke(UriTemplate = "ActualizarDetalleRegistro", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool ActualizarDetalleRegistro(NameValueCollection nvc)
        {
            string strDetalle = nvc != null && nvc.HasKeys() ? nvc["Registro"] : string.Empty;

            Objetos.DetalleRegistro Detalle = JsonConvert.DeserializeObject<Objetos.DetalleRegistro>(strDetalle);

            if (string.IsNullOrEmpty(strDetalle))
            {
                Error oError = new Error();
                oError.Code = 2001;
                oError.Message = $@"Faltó definir el parametro{'\u00A0'}(Registro).";
                throw new WebFaultException<Error>(oError, HttpStatusCode.BadRequest);
            }

            DatabaseDataContext dc = new DatabaseDataContext();
            dc.Connection.Open();

            ZALLADOR.Model.DetalleRegistro det = new ZALLADOR.Model.DetalleRegistro();

            try
            {

                ZALLADOR.Model.DetalleRegistroSuscripcion drSuscripcion = dc.DetalleRegistroSuscripcions.Where(drto => drto.ID == Detalle.ID).First();
                // Only the email is copied; every other field in the posted JSON is ignored.
                drSuscripcion.Email = Detalle.email;

                dc.SubmitChanges();
                Detalle.ID = det.ID;

                return true;

            }
            catch (Exception ex)
            {
                if (dc.Transaction != null)
                    dc.Transaction.Rollback();

                Error oError = new Error();
                oError.Code = 0;
                oError.Message = ex.Message;
                throw new WebFaultException<Error>(oError, HttpStatusCode.NoContent);
            }
            finally
            {
                dc.Transaction = null;
                dc.Connection.Close();
                dc.Dispose();
            }

        }


        /// <summary>
        /// Returns the Monto stored on the registration detail with the given ID, or 0 when no such
        /// detail exists.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerTotalTransaccionSuscripcion?DetalleRegistroID={drID}", ResponseFormat = WebMessageFormat.Json)]
        public decimal ObtenerTotalTransaccionSuscripcion(string drID)
        {
            if (string.IsNullOrEmpty(drID))
            {
                Error oError = new Error();
                oError.Code = 2001;
                oError.Message = $@"Faltó definir el parametro{'\u00A0'}(DetalleRegistroID).";
                throw new WebFaultException<Error>(oError, HttpStatusCode.BadRequest);
            }

            int DetalleRegistroID = 0;
            try {
                // TryParse does not throw on bad text and its result is not checked, so an
                // unparsable drID leaves DetalleRegistroID at 0 and the lookup runs with that
                // value.
                int.TryParse(drID, out DetalleRegistroID);
            } catch {
                Error oError = new Error();
                oError.Code = 2002;
                oError.Message = $@"el parametro{'\u00A0'}(DetalleRegistroID) tiene un formato errado.";
                throw new WebFaultException<Error>(oError, HttpStatusCode.BadRequest);
            }

            DateTime dateActual = DateTime.UtcNow;

            DatabaseDataContext dc = new DatabaseDataContext();
            dc.Connection.Open();
            dc.Transaction = dc.Connection.BeginTransaction();

            try
            {
                // SingleOrDefault yields null when no row matches, which the next lines turn into
                // a total of 0.
                var detRegSus = dc.DetalleRegistroSuscripcions.Where(c => c.ID == DetalleRegistroID).SingleOrDefault();
                decimal monto = 0;
                if (detRegSus != null)
                    monto = detRegSus.Monto;
                return monto;
            }
            catch (Exception ex)
            {
                dc.Transaction.Rollback();

                Error oError = new Error();
                oError.Code = 0;
                oError.Message = ex.Message;
                throw new WebFaultException<Error>(oError, HttpStatusCode.NoContent);
            }
            finally
            {
                dc.Transaction = null;
                dc.Connection.Close();
                dc.Dispose();
            }
        }


        /// <summary>
        /// Entry point for a paid purchase. The "Transaccion" field holds a RegistrarTransaccion
        /// whose first Merchant entry is stored as a transaction before the invoice records are
        /// built. It returns a Base whose ID is the new transaction's ID and whose Error flag is
        /// true when invoicing returned false or anything threw. Exceptions are caught here, so the
        /// client always receives a Base rather than a fault, and ID stays 0 if the failure
        /// happened before the transaction was stored.
        /// </summary>
        [WebInvoke(UriTemplate = "RegistrarTransaccionFactura", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Base RegistrarTransaccionFactura(NameValueCollection nvc)
        {

            string strTrans = nvc != null && nvc.HasKeys() ? nvc["Transaccion"] : string.Empty;

            if (string.IsNullOrEmpty(strTrans))
            {
                Error oError = new Error();
                oError.Code = 2001;
                oError.Message = $@"Faltó definir el parametro{'\u00A0'}(Transaccion).";
                throw new WebFaultException<Error>(oError, HttpStatusCode.BadRequest);
            }

            RegistrarTransaccion Trans = JsonConvert.DeserializeObject<RegistrarTransaccion>(strTrans);

            Base regreso = new Base();
            regreso.ID = 0;

            try
            {

                List<int> insertTS = new List<int>();

                NameValueCollection nv = new NameValueCollection();
                // Only Merchant[0] is recorded. It is re-serialized into the same "Transaccion"
                // field shape that the public endpoint expects, so it goes through the same
                // parsing as an external POST.
                nv.Set("Transaccion", JsonConvert.SerializeObject(Trans.Merchant[0]));

                // That call commits its own database transaction before returning, so the
                // Transaccion row and the approval flag persist even if invoicing fails below.
                insertTS.Add(this.RegistrarSoloTransaccionesSuscripcion(nv));

                // transaccionID ends up with exactly one element;
                // RegistrarPagotransaccionalSuscripcion reads it to create payments and to locate
                // the registration detail.
                Trans.transaccionID = insertTS.ToArray();
                regreso.ID = Trans.transaccionID[0];

                // Error is the inverse of the invoicing result; false there means that method
                // rolled back every record it had created.
                regreso.Error = !this.RegistrarPagotransaccionalSuscripcion(Trans);

                return regreso;
            }
            catch (Exception)
            {
                regreso.Error = true;
                return regreso;
            }


        }

        /// <summary>
        /// Builds all invoice records for a purchase inside one database transaction. It fills in
        /// missing buyer data, inserts a Factura, links each FacturaSuscripcion, adds a Pago and
        /// FacturaPago per transaction ID, a CompraCanal and a ConsumidorSuscripcion, creates
        /// per-event allowance rows and raises CantidadVendida. It returns true after commit, and
        /// an empty FacturaSuscripcion or transaccionID list prevents the commit. Other exceptions
        /// are rethrown after rollback. Trans.transaccionID must already be set, as
        /// RegistrarTransaccionFactura does.
        /// </summary>
        public bool RegistrarPagotransaccionalSuscripcion(RegistrarTransaccion Trans)
        {

            DatabaseDataContext dc = new DatabaseDataContext();
            dc.Connection.Open();
            dc.Transaction = dc.Connection.BeginTransaction();

            bool todoBien = true;

            try
            {
                MerchantResponse[] r = Trans.Merchant;

                // Buyer data is filled only when no email came in. It tries the consumer ID first;
                // otherwise it takes the email of the first merchant entry's registration detail,
                // then the name of a Cliente with that email, leaving the surname empty.
                if (string.IsNullOrEmpty(Trans.consumidor.Email))
                {
                    var cons = dc.Consumidors.Where(c => c.ID == Trans.consumidor.ID).FirstOrDefault();
                    if (cons != null)
                    {
                        Trans.consumidor.Nombre = cons.Nombre;
                        Trans.consumidor.Apellido = cons.Apellido;
                        Trans.consumidor.Email = cons.Email;
                    }
                    else
                    {
                        // First() throws when the registration detail does not exist, which aborts
                        // the whole purchase through the catch.
                        Trans.consumidor.Email = dc.DetalleRegistroSuscripcions.Where(dr => dr.ID == Trans.Merchant[0].DetalleRegistroSuscripcionID).Select(dr => dr.Email).First();
                        var clientE = dc.Clientes.Where(c => c.Email == Trans.consumidor.Email).FirstOrDefault();

                        if (clientE != null)
                        {
                            Trans.consumidor.Nombre = clientE.Nombre;
                            Trans.consumidor.Apellido = string.Empty;
                            Trans.consumidor.Email = clientE.Email;
                        }
                    }

                }

                // The total is the sum of every merchant amount. The name is trimmed so that an
                // empty surname leaves no trailing space: "Ana " becomes "Ana".
                Factura f = new Factura()
                {
                    CanalID = Trans.canalID,
                    MontoTotal = r.Sum(tt => tt.Monto),
                    NombreCliente = $"{Trans.consumidor.Nombre} {Trans.consumidor.Apellido}".TrimEnd(),
                    EmailCliente = Trans.consumidor.Email
                };

                if (Trans.codigo != null)
                {
                    // When a code is present its montoDescuento is added to the total: merchant
                    // amounts of 90 with a discount of 10 give 100.
                    f.MontoTotal += Trans.codigo.montoDescuento;
                }

                if (Trans.consumidor.UsuarioID != 0)
                {
                    f.UsuarioID = Trans.consumidor.UsuarioID;
                }

                dc.Facturas.InsertOnSubmit(f);
                // Submitting now makes the database generate f.ID, which every row created below
                // references.
                dc.SubmitChanges();


                if (Trans.FacturaSuscripcion.Count() == 0)
                    todoBien = false;

                foreach (ZALLADOR.Objetos.FacturaSuscripcion ff in Trans.FacturaSuscripcion)
                {
                    // Each invoice-subscription line is pointed at the new invoice with status 4.
                    // Its stored SuscripcionID is copied back into the input, so later lookups
                    // through FacturaSuscripcion[0] use the stored subscription rather than the
                    // client's value.
                    ZALLADOR.Model.FacturaSuscripcion facSys = dc.FacturaSuscripcions.Where(t => t.ID == ff.ID).FirstOrDefault();
                    facSys.FacturaID = f.ID;
                    facSys.StatusID = 4;
                    ff.SuscripcionID = facSys.SuscripcionID;
                    dc.SubmitChanges();
                }

                if (Trans.transaccionID.Count() == 0)
                    todoBien = false;

                foreach (int trans in Trans.transaccionID)
                {
                    // The payment amount is read from the stored Transaccion row, not from the
                    // request.
                    Pago p = new Pago()
                    {
                        Monto = dc.Transaccions.Where(transt => transt.ID == trans).Select(transt => transt.Monto).FirstOrDefault(),
                        Fecha = DateTime.UtcNow,
                        TransaccionID = trans,
                        TipoPagoID = Trans.tipoPagoID
                    };

                    dc.Pagos.InsertOnSubmit(p);
                    // The payment must be submitted before the FacturaPago so that p.ID has been
                    // generated.
                    dc.SubmitChanges();

                    FacturaPago fp = new FacturaPago()
                    {
                        FacturaID = f.ID,
                        PagoID = p.ID
                    };

                    dc.FacturaPagos.InsertOnSubmit(fp);
                    dc.SubmitChanges();
                }

                // The consumer is found by email, which may have been filled in above; with no
                // match, the CompraCanal is saved without a ConsumidorID.
                var consumidorCompra = dc.Consumidors.Where(c => c.Email == Trans.consumidor.Email).FirstOrDefault();

                CompraCanal cc = new CompraCanal()
                {
                    FacturaID = f.ID,
                    StatusID = 5,
                    TipoEntregaID = 1
                };

                if (consumidorCompra != null)
                    cc.ConsumidorID = consumidorCompra.ID;

                dc.CompraCanals.InsertOnSubmit(cc);
                dc.SubmitChanges();


                // The detail is reached through the first transaction's
                // DetalleRegistroSuscripcionID. The label records which path created the invoice,
                // since VerificarTransaccion writes its own label.
                ZALLADOR.Model.DetalleRegistroSuscripcion detalleReg = (from c in dc.DetalleRegistroSuscripcions
                                                 join t in dc.Transaccions on c.ID equals t.DetalleRegistroSuscripcionID
                                                 where t.ID == Trans.transaccionID[0]
                                                 select c).SingleOrDefault();

                detalleReg.FacturaInsertadaDesde = "transaccionSuscripcion/RegistrarPagotransaccionalSuscripcion";
                dc.SubmitChanges();

                // ConsumidorID comes from the consumer ID sent in the request, not from the email
                // lookup above.
                ConsumidorSuscripcion consumSus = new ConsumidorSuscripcion()
                {
                    ConsumidorID = Trans.consumidor.ID,
                    SuscriptionID = Trans.FacturaSuscripcion[0].SuscripcionID,
                    FacturaID = f.ID
                };

                dc.ConsumidorSuscripcions.InsertOnSubmit(consumSus);
                dc.SubmitChanges();

                // Every event attached to the first line's subscription gets an allowance row that
                // starts with zero purchases used.
                var eventSuscr = (from sus in dc.suscripcions
                                  join es in dc.EventoSuscripcions on sus.ID equals es.SuscripcionID
                                  where sus.ID == Trans.FacturaSuscripcion[0].SuscripcionID
                                  select es)
                                  .ToList();

                foreach (var e in eventSuscr)
                {
                    DisponibliddadSuscripcionEventoConsumidor disEventSuscrt = new DisponibliddadSuscripcionEventoConsumidor()
                    {
                        ConsumidorSuscripcionID = consumSus.ID,
                        CantidadComprasDescuento = 0,
                        CantidadComprasPorSuscripcion = 0,
                        EventoID = e.EventoID,
                        CantidadComprasDescuentoPermitidas = e.suscripcion.CantidadTicketsDescuento * Trans.FacturaSuscripcion.Count(),
                        CantidadComprasPorSuscripcionPermitidas = e.suscripcion.CantidadTicketsPorSuscripcion * Trans.FacturaSuscripcion.Count(),
                    };
                    dc.DisponibliddadSuscripcionEventoConsumidors.InsertOnSubmit(disEventSuscrt);
                    dc.SubmitChanges();
                }

                var susTik = dc.suscripcions.Where(s => s.ID == Trans.FacturaSuscripcion[0].SuscripcionID).SingleOrDefault();
                // The sold count rises by the number of invoice-subscription lines, all of them
                // counted against the first line's subscription.
                susTik.CantidadVendida += Trans.FacturaSuscripcion.Count();

                dc.SubmitChanges();

                // Every SubmitChanges above ran inside this one transaction, so a rollback here
                // discards the invoice, payments and allowances together.
                if (todoBien)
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
            catch (Exception ex)
            {
                // After rollback the exception propagates; RegistrarTransaccionFactura catches it
                // and reports Error = true.
                dc.Transaction.Rollback();
                throw ex;
            }
            finally
            {
                dc.Transaction = null;
                dc.Connection.Close();
                dc.Dispose();
            }

        }


        /// <summary>
        /// Stores one gateway response from the "Transaccion" JSON as a Transaccion row with
        /// StatusID 1 and the current UTC time, and returns its new ID. The method commits its own
        /// transaction, so callers cannot roll this insert back.
        /// </summary>
        [WebInvoke(UriTemplate = "RegistrarSoloTransaccionesSuscripcion", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public int RegistrarSoloTransaccionesSuscripcion(NameValueCollection nvc)
        {

            string strTransaccion = nvc != null && nvc.HasKeys() ? nvc["Transaccion"] : string.Empty;

            MerchantResponse mr = JsonConvert.DeserializeObject<MerchantResponse>(strTransaccion);

            if (string.IsNullOrEmpty(strTransaccion))
            {
                Error oError = new Error();
                oError.Code = 2001;
                oError.Message = $@"Faltó definir el parametro{'\u00A0'}(Transaccion).";
                throw new WebFaultException<Error>(oError, HttpStatusCode.BadRequest);
            }

            DatabaseDataContext dc = new DatabaseDataContext();
            dc.Connection.Open();
            dc.Transaction = dc.Connection.BeginTransaction();
            try
            {
                MerchantResponse m = mr;

                ZALLADOR.Model.Transaccion t = new ZALLADOR.Model.Transaccion
                {
                    Fecha = DateTime.UtcNow,
                    BankMessage = m.BankMessage,
                    BankResponseCode = m.BankResponseCode,
                    CorrelationId = m.CorrelationId,
                    Currency = m.Currency,
                    ErrorMessages = m.ErrorMessages,
                    GatewayMessage = m.GatewayMessage,
                    MethodType = m.MethodType,
                    Monto = m.Monto,
                    NumeroTarjeta = m.Mascara,
                    ParsedBankResponseCode = m.ParsedBankResponseCode,
                    ParsedGatewayResponseCode = m.ParsedGatewayResponseCode,
                    ParsedMethodType = m.ParsedMethodType,
                    ParsedTransactionStatus = m.TransactionStatus,
                    ParsedTransactionType = m.ParsedTransactionType,
                    Tarjetahabiente = m.TarjetaHabiente,
                    TransactionId = m.TransactionId,
                    TransactionStatus = m.TransactionStatus,
                    TransactionTag = m.TransactionTag,
                    TransactionType = m.TransactionType,
                    ValidationStatus = m.ValidationStatus,
                    DetalleRegistroSuscripcionID = m.DetalleRegistroSuscripcionID,
                    MerchantID = m.MerchantID,
                    telefono = m.telefono,
                    StatusID = 1,
                    ZipCode = m.ZipCode,
                    IdTrxServipag = m.IdTrxServipag,
                    CodMedioPago = m.CodMedioPago,
                    FechaContable = m.FechaContable
                };



                dc.Transaccions.InsertOnSubmit(t);
                dc.SubmitChanges();

                // m and mr are the same object, so the mr.ID returned below is the newly generated
                // key.
                m.ID = t.ID;

                // The comparison is exact and case-sensitive. Only an "Approved" message sets
                // Aprobado on the detail, which VerificarTransaccion requires. First() throws when
                // the detail is missing, and the rollback then discards the transaction insert
                // too.
                if (m.BankMessage == "Approved")
                {
                    ZALLADOR.Model.DetalleRegistroSuscripcion dregs = dc.DetalleRegistroSuscripcions.Where(dreg => dreg.ID == m.DetalleRegistroSuscripcionID).First();
                    dregs.Aprobado = true;

                    dc.SubmitChanges();
                }

                dc.Transaction.Commit();

                return mr.ID;
            }
            catch (Exception ex)
            {
                dc.Transaction.Rollback();
                throw ex;
            }
            finally
            {
                dc.Transaction = null;
                dc.Connection.Close();
                dc.Dispose();
            }

        }


        /// <summary>
        /// Returns 0 when no approved transaction exists for the detail. It returns the transaction
        /// ID without creating anything when that transaction already has a payment. Otherwise it
        /// creates the invoice, payment, channel purchase, consumer subscription and allowances in
        /// one transaction and returns the transaction ID. Because it creates a Pago, a second call
        /// for the same detail takes the early return.
        /// </summary>
        [WebGet(UriTemplate = "VerificarTransaccion?detalleregistrosuscripcionid={drID}&usuarioid={uID}", ResponseFormat = WebMessageFormat.Json)]
        public int VerificarTransaccion(string drID, string uID)
        {

            DatabaseDataContext dc = new DatabaseDataContext();
            dc.Connection.Open();
            dc.Transaction = dc.Connection.BeginTransaction();

            try
            {
                // A match needs the detail ID parsed from drID, an approved detail,
                // BankResponseCode "100" and a BankMessage equal to "approved" ignoring case. A
                // non-numeric drID makes int.Parse throw, and the call fails through the catch.
                ZALLADOR.Model.Transaccion tr = dc.Transaccions.Where(tr1 => tr1.DetalleRegistroSuscripcionID == int.Parse(drID) && tr1.DetalleRegistroSuscripcion.Aprobado && tr1.BankResponseCode == "100" && tr1.BankMessage.ToLower() == "approved").FirstOrDefault();

                if (tr == null) return 0;

                // An existing payment means the invoice was already produced, by this method or by
                // RegistrarPagotransaccionalSuscripcion.
                if (tr.Pagos.Count() > 0) return tr.ID;

                ZALLADOR.Model.DetalleRegistroSuscripcion _detallereg = tr.DetalleRegistroSuscripcion;

                int suscripcionid = 0;

                ZALLADOR.Model.Consumidor consumidor = dc.Consumidors.Where(c => c.Email == _detallereg.Email).FirstOrDefault();
                // The cardholder name is overwritten with the consumer's full name in upper case:
                // "Ana Pérez" becomes "ANA PÉREZ", and the invoice name below is taken from it.
                // Without a matching consumer, the stored cardholder text is kept.
                if (consumidor != null)
                    tr.Tarjetahabiente = $"{consumidor.Nombre} {consumidor.Apellido}".ToUpper();
                dc.SubmitChanges();

                ZALLADOR.Model.Transaccion transaccion = tr;
                Factura f = new Factura()
                {
                    CanalID = _detallereg.CanalID,
                    MontoTotal = transaccion.Monto,
                    NombreCliente = transaccion.Tarjetahabiente.TrimEnd(),
                    EmailCliente = _detallereg.Email
                };

                // The user ID goes on the invoice only when the detail has no channel, and uID is
                // parsed only in that case.
                if (!_detallereg.CanalID.HasValue)
                {
                    f.UsuarioID = int.Parse(uID);
                }

                dc.Facturas.InsertOnSubmit(f);
                dc.SubmitChanges();


                // The detail keeps its invoice-subscription IDs as comma-separated text: "12,15"
                // yields two lines. Each piece is parsed with int.Parse, and the last line's
                // SuscripcionID becomes suscripcionid for the steps below.
                var fids = tr.DetalleRegistroSuscripcion.FaturasSuscripcionIDs.Split(',');

                foreach (var ff in fids)
                {
                    ZALLADOR.Model.FacturaSuscripcion facSys = dc.FacturaSuscripcions.Where(t => t.ID == int.Parse(ff)).FirstOrDefault();
                    facSys.FacturaID = f.ID;
                    facSys.StatusID = 4;
                    dc.SubmitChanges();
                    suscripcionid = facSys.SuscripcionID;
                }

                // A single payment of type 1 covers the whole transaction amount.
                Pago p = new Pago()
                {
                    Monto = transaccion.Monto,
                    Fecha = DateTime.UtcNow,
                    TransaccionID = tr.ID,
                    TipoPagoID = 1
                };

                dc.Pagos.InsertOnSubmit(p);
                dc.SubmitChanges();

                FacturaPago fp = new FacturaPago()
                {
                    FacturaID = f.ID,
                    PagoID = p.ID
                };

                dc.FacturaPagos.InsertOnSubmit(fp);
                dc.SubmitChanges();

                CompraCanal cc = new CompraCanal()
                {
                    FacturaID = f.ID,
                    StatusID = 5,
                    TipoEntregaID = 1
                };

                if (consumidor != null)
                    cc.ConsumidorID = consumidor.ID;


                dc.CompraCanals.InsertOnSubmit(cc);
                dc.SubmitChanges();


                ZALLADOR.Model.DetalleRegistroSuscripcion dr = (from d in dc.DetalleRegistroSuscripcions
                                                 join xt in dc.Transaccions on d.ID equals xt.DetalleRegistroSuscripcionID
                                                 where xt.ID == tr.ID
                                                 select d).SingleOrDefault();

                dr.FacturaInsertadaDesde = "transaccionSuscripcion/VerificarTransaccion";
                dc.SubmitChanges();

                ConsumidorSuscripcion consumSus = new ConsumidorSuscripcion()
                {
                    ConsumidorID = consumidor != null ? consumidor.ID : 0,
                    SuscriptionID = suscripcionid,
                    FacturaID = f.ID
                };

                dc.ConsumidorSuscripcions.InsertOnSubmit(consumSus);
                dc.SubmitChanges();

                var eventSuscr = (from sus in dc.suscripcions
                                  join es in dc.EventoSuscripcions on sus.ID equals es.SuscripcionID
                                  where sus.ID == suscripcionid
                                  select es)
                                  .ToList();

                foreach (var e in eventSuscr)
                {
                    DisponibliddadSuscripcionEventoConsumidor disEventSuscrt = new DisponibliddadSuscripcionEventoConsumidor()
                    {
                        ConsumidorSuscripcionID = consumSus.ID,
                        CantidadComprasDescuento = 0,
                        CantidadComprasPorSuscripcion = 0,
                        EventoID = e.EventoID,
                        CantidadComprasDescuentoPermitidas = e.suscripcion.CantidadTicketsDescuento * fids.Count(),
                        CantidadComprasPorSuscripcionPermitidas = e.suscripcion.CantidadTicketsPorSuscripcion * fids.Count(),
                    };
                    dc.DisponibliddadSuscripcionEventoConsumidors.InsertOnSubmit(disEventSuscrt);
                    dc.SubmitChanges();
                }

                var susTik = dc.suscripcions.Where(s => s.ID == suscripcionid).SingleOrDefault();
                // The sold count rises by the number of invoice-subscription IDs, all counted
                // against suscripcionid.
                susTik.CantidadVendida += fids.Count();

                dc.SubmitChanges();

                // Committing only here makes every insert and update since the cardholder change
                // persist together.
                dc.Transaction.Commit();

                return tr.ID;
            }
            catch (Exception ex)
            {
                dc.Transaction.Rollback();
                throw ex;
            }
            finally
            {
                dc.Transaction = null;
                dc.Connection.Close();
                dc.Dispose();
            }

        }

        /// <summary>
        /// The confirmation of a subscription purchase (transaccionID): the invoice its payment paid, with the
        /// subscriptions bought on it, the buyer, the total and the donation.
        /// </summary>
        public ConfirmacionSuscripcion ObtenerConfirmacionSuscricionPorID(string transaccionID)
        {
            // The using block disposes the context on return or on exception.
            using (DatabaseDataContext dc = new DatabaseDataContext())
            {
                // A non-numeric transaccionID makes int.Parse throw before any query runs.
                int id = int.Parse(transaccionID);
                // The invoice is reached through the payment made for the transaction and its
                // invoice-payment link; First() throws when the transaction has no payment.
                Factura f = (from p in dc.Pagos
                             join fp in dc.FacturaPagos on p.ID equals fp.PagoID
                             where p.TransaccionID == id
                             select fp.Factura).First();
                var fs = f.FacturaSuscripcions.ToList();
                // Subscription and group details come from the first invoice line only; First()
                // throws when the invoice has no lines.
                var s = fs.First().suscripcion;
                return new ConfirmacionSuscripcion
                {
                    orden = id,
                    facturaSuscripcion = fs.Select(x => new ZALLADOR.Objetos.FacturaSuscripcion { ID = x.ID, SuscripcionID = x.SuscripcionID, Precio = x.Precio, Comision = x.Comision, FacturaID = f.ID, Fecha = x.Fecha }).ToArray(),
                    Suscripcion = new Suscripcion { ID = s.ID, Nombre = s.Nombre, GrupoSuscripcion = new ZALLADOR.Objetos.GrupoSuscripcion { ID = s.GrupoSuscripcionID, Nombre = s.GrupoSuscripcion.Nombre } },
                    NombreCliente = f.NombreCliente,
                    TotalFactura = f.MontoTotal,
                    Donacion = f.Donacions.Sum(d => (decimal?)d.Monto) ?? 0
                };
            }
        }
    }
}
