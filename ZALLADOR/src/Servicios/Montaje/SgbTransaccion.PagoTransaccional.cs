/*
 * Writes a paid show order into the database inside one explicit transaction on a single data
 * context. It fills in missing buyer details, inserts the invoice, and adds a line per show with
 * its tickets pointed at it. It then adds a payment and invoice link per transaction, the channel
 * purchase, and extras taken from the registration detail of the first transaction. Each insert is
 * submitted before its children so that generated IDs such as fac.ID exist when they are
 * referenced. The transaction is committed only when every list in the order was non-empty;
 * otherwise, or on any exception, everything submitted is rolled back.
 */
using System;
using System.Linq;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using Cliente = ZALLADOR.Model.Cliente;
using Ticket = ZALLADOR.Model.Ticket;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbTransaccion
    {
        /// <summary>
        /// Records a paid order of shows, as RegistrarPagotransaccionalMembresia does for a membership: the invoice,
        /// a line per show with its tickets sold, a payment per transaction, the order's promotion discount and
        /// donation, the online order, and the method that invoiced the DetalleRegistro. false, with nothing
        /// recorded, when the order names no show, ticket or transaction.
        /// </summary>
        public bool RegistrarPagotransaccional(RegistrarTransaccion Trans)
        {
            // The connection is opened and the transaction set on the context so that every
            // SubmitChanges below runs inside it and can be undone as one unit.
            DatabaseDataContext dc = new DatabaseDataContext();
            dc.Connection.Open();
            dc.Transaction = dc.Connection.BeginTransaction();

            bool resultado = true;

            try
            {
                MerchantResponse[] _trans = Trans.Merchant;

                // Buyer data is looked up only when no email came with the order. A consumer
                // record with the same ID wins; otherwise the email of the first merchant
                // response's DetalleRegistro is used to find a Cliente, whose name is taken with
                // an empty Apellido.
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
                        Trans.consumidor.Email = dc.DetalleRegistros.Where(dr => dr.ID == Trans.Merchant[0].DetalleRegistroID).Select(dr => dr.Email).First();

                        Cliente cliente = dc.Clientes.Where(c => c.Email == Trans.consumidor.Email).FirstOrDefault();
                        Trans.consumidor.Nombre = cliente.Nombre;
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

                if (Trans.consumidor.UsuarioID != 0)
                    fac.UsuarioID = Trans.consumidor.UsuarioID;

                // Submitting right away gives fac.ID, which the show lines, payment links, channel
                // purchase and donation all reference. The total sums every merchant response, so
                // amounts 150 and 50 give 200, and a buyer "Ana" with an empty Apellido is stored
                // as "Ana" because TrimEnd drops the joining space.
                dc.Facturas.InsertOnSubmit(fac);
                dc.SubmitChanges();

                // An empty show list only marks the result false; the loops and later inserts
                // still run, and the final rollback discards them.
                if (Trans.FacturaFuncion.Count() == 0)
                    resultado = false;

                // Itera las funciones que se van a facturar
                foreach (ZALLADOR.Objetos.FacturaFuncion funci in Trans.FacturaFuncion)
                {
                    // The line amount is base price plus commission over its tickets: two tickets
                    // at 100 + 10 give 220. The line is submitted at once so ff.ID exists for the
                    // tickets.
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

                    if (funci.boleto.Count() == 0)
                        resultado = false;

                    // Vende los boletos de cada función
                    foreach (Boleto bol in funci.boleto)
                    {
                        // Each ticket sold is tied to this show line and given status 4, the same
                        // status the line carries.
                        Ticket ticket = dc.Tickets.FirstOrDefault(t => t.ID == bol.TicketID);
                        ticket.FacturaFuncionID = ff.ID;
                        ticket.StatusID = 4;
                        dc.SubmitChanges();
                    }
                }

                if (Trans.transaccionID.Count() == 0)
                    resultado = false;

                // Inserta los pagos de las transacciones y los asocia a la factura
                foreach (int trans in Trans.transaccionID)
                {
                    // The amount is the Monto of the merchant response with the same ID; with no
                    // matching response, FirstOrDefault yields 0.
                    ZALLADOR.Model.Pago pag = new ZALLADOR.Model.Pago()
                    {
                        Monto = _trans.Where(transt => transt.ID == trans).Select(transt => transt.Monto).FirstOrDefault(),
                        Fecha = DateTime.UtcNow,
                        TransaccionID = trans,
                        TipoPagoID = Trans.tipoPagoID
                    };
                    dc.Pagos.InsertOnSubmit(pag);
                    dc.SubmitChanges();

                    // The invoice-payment link needs pag.ID, so the payment is submitted before
                    // the link is inserted.
                    dc.FacturaPagos.InsertOnSubmit(new FacturaPago() { FacturaID = fac.ID, PagoID = pag.ID });
                    dc.SubmitChanges();
                }

                // Registra la venta a través de canal
                ZALLADOR.Model.Consumidor customer = dc.Consumidors.FirstOrDefault(c => c.Email == Trans.consumidor.Email);

                // The channel purchase gets a ConsumidorID only when a consumer with the buyer's
                // email exists; otherwise that column is left unset.
                CompraCanal compra = new CompraCanal()
                {
                    FacturaID = fac.ID,
                    StatusID = 5,
                    TipoEntregaID = 1
                };

                if (customer != null)
                    compra.ConsumidorID = customer.ID;

                dc.CompraCanals.InsertOnSubmit(compra);
                dc.SubmitChanges();

                // The registration detail is found through the first transaction ID.
                // SingleOrDefault throws if more than one detail matches, and that path rolls
                // everything back.
                ZALLADOR.Model.DetalleRegistro drTemp = (from c in dc.DetalleRegistros
                                                         join t in dc.Transaccions on (int?)c.ID equals t.DetalleRegistroID
                                                         where t.ID == Trans.transaccionID[0]
                                                         select c).SingleOrDefault();
                drTemp.FacturaInsertadaDesde = "transaccion/RegistrarPagotransaccional";
                dc.SubmitChanges();

                // El descuento del código promocional, pagado por la promoción
                if (drTemp.MontoDescuentoPromoCode > 0 && drTemp.CodigoFuncionCodeID.HasValue)
                {
                    // The promo discount becomes its own payment of type 4, with no TransaccionID
                    // but the promotion code's ID. It is linked to the invoice like the
                    // transaction payments.
                    ZALLADOR.Model.Pago pagoDescuento = new ZALLADOR.Model.Pago()
                    {
                        Monto = drTemp.MontoDescuentoPromoCode,
                        Fecha = DateTime.UtcNow,
                        TipoPagoID = 4,
                        CodeID = drTemp.CodigoFuncionCodeID
                    };
                    dc.Pagos.InsertOnSubmit(pagoDescuento);
                    dc.SubmitChanges();

                    dc.FacturaPagos.InsertOnSubmit(new FacturaPago() { FacturaID = fac.ID, PagoID = pagoDescuento.ID });
                    dc.SubmitChanges();
                }

                // La donación del detalle
                if (drTemp.FuncionOrganizacionDonacionID.HasValue)
                {
                    // A donation row is added only when the detail names a donation; its amount is
                    // MontoDonacion as stored on the detail.
                    dc.Donacions.InsertOnSubmit(new Donacion()
                    {
                        FacturaID = fac.ID,
                        FuncionOrganizacionDonacionID = drTemp.FuncionOrganizacionDonacionID.Value,
                        Monto = drTemp.MontoDonacion
                    });
                    dc.SubmitChanges();
                }

                // Only here is the work made permanent; when any list was empty, everything
                // submitted above is rolled back before false is returned.
                if (resultado)
                    dc.Transaction.Commit();
                else
                    dc.Transaction.Rollback();

                return resultado;
            }
            catch (Exception e)
            {
                // Any failure undoes every submitted change before the exception is rethrown to
                // the caller.
                dc.Transaction.Rollback();
                throw e;
            }
            finally
            {
                // This runs on every path, returns included, so the context never keeps the
                // finished transaction or an open connection.
                dc.Transaction = null;
                dc.Connection.Close();
                dc.Dispose();
            }
        }
    }
}
