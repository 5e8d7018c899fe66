/*
 * Serves box-office POST endpoints and builds ticket print data.
 * CambiarEstatusSolicitudReimpresion moves a pending reprint request to the status sent by the
 * client inside one database transaction; for status 16 it also stores a reprint record plus one
 * row per ticket. ResumenDeVenta and ResumenDeVentaCierre validate form fields, call a stored
 * procedure and map its rows to TaquillaResumenDeVentaWeb, with null amounts turned into zeros.
 * GenerarArchivoWebPrint writes the print stream for an exchange in three passes over its ticket
 * types and hands each ticket's text to GenerarBoleto. Each endpoint creates and disposes its own
 * data context, so calls share no state.
 */
using ZALLADOR.Objetos;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.Common;
using System.Data.Linq.SqlClient;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Text;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbTaquillaWeb
    {
        /// <summary>
        /// Takes a JSON ReimpresionSolicitud under the form key "reimpresion". Returns true when
        /// the work completes or when no pending request matches, and false when any step throws
        /// and the transaction is rolled back.
        /// </summary>
        [WebInvoke(UriTemplate = "CambiarEstatusSolicitudReimpresion", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool CambiarEstatusSolicitudReimpresion(NameValueCollection nvc)
        {
            Model.DatabaseDataContext dc = new Model.DatabaseDataContext();

            DateTime fechaHoraActual = Model.Comun.ObtenerFechayHora();
            TimeSpan ofst = Model.Comun.ObtenerOffset();

            // The connection is opened by hand so that every SubmitChanges below runs in this one
            // transaction, and either all rows are written or none.
            dc.Connection.Open();
            dc.Transaction = dc.Connection.BeginTransaction();
            try
            {
                var jsonReimpresion = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["reimpresion"];
                var jsonNivel = new { reimpresion = JsonConvert.DeserializeObject<ReimpresionSolicitud>(jsonReimpresion) };
                // Only a request with this ID that is still in status 1, the status
                // SolicitarReimpresionTickets gives new requests, is picked up. A request already
                // moved to another status is left untouched and nothing is committed, yet the
                // method still returns true.
                var rFactura = (from rs in dc.ReimpresionSolicituds where rs.ID == jsonNivel.reimpresion.ID && rs.StatusID == 1 select rs).FirstOrDefault();
                if (rFactura != null)
                {
                    rFactura.AutorizadoUsuarioID = jsonNivel.reimpresion.AutorizadoUsuarioID;
                    rFactura.StatusID = jsonNivel.reimpresion.StatusID;
                    dc.SubmitChanges();

                    // Only status 16 creates the reprint record; any other status just stores the
                    // approver and the new status.
                    if (jsonNivel.reimpresion.StatusID == 16)//REIMPRESION
                    {
                        Model.Reimpresion rPedido = new Model.Reimpresion();
                        rPedido.FacturaID = rFactura.FacturaID;
                        rPedido.Observaciones = rFactura.Observacion;
                        rPedido.Fecha = rFactura.Fecha;
                        rPedido.AsignadoUsuarioID = rFactura.UsuarioID;
                        // If the request has no approver, GetValueOrDefault stores 0 as the user.
                        rPedido.UsuarioID = rFactura.AutorizadoUsuarioID.GetValueOrDefault();
                        dc.Reimpresions.InsertOnSubmit(rPedido);
                        // Submitting here fills rPedido.ID from the database, which each ticket
                        // row below needs as its ReimpresionID.
                        dc.SubmitChanges();
                        // The ticket list comes from the posted JSON, not from the stored request,
                        // so the reprinted tickets are whatever the caller sends.
                        foreach (Boleto b in jsonNivel.reimpresion.Tickets)
                        {
                            Model.TicketReimpreso ticreimp = new Model.TicketReimpreso();
                            ticreimp.ReimpresionID = rPedido.ID;
                            ticreimp.TicketID = b.ID;
                            dc.TicketReimpresos.InsertOnSubmit(ticreimp);
                        }
                        dc.SubmitChanges();
                    }

                    dc.Transaction.Commit();
                }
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
        /// Builds the byte stream sent to the ticket printer for one exchange and its invoice,
        /// encoded with the system default code page. In the first pass each distinct ticket type
        /// gets an ID starting at 5, and if its format has an image, that image is written under
        /// the ID. The second pass renders the tickets grouped by type with the same ID. The third
        /// pass writes the same IDs followed by &lt;DF8&gt; for the types that had an image. For
        /// types [3, 7], IDs 5 and 6 are used in every pass.
        /// </summary>
        public static byte[] GenerarArchivoWebPrint(Model.DatabaseDataContext db, Canje canje, Factura factura, string nombreImpresora)
        {
            System.Text.Encoding encoding = Encoding.Default;
            var ms = new System.IO.MemoryStream();
            var sw = new System.IO.StreamWriter(ms, encoding);
            // Distinct ticket type IDs, in the order they first appear among the tickets; this
            // order fixes the ID each type receives in all three passes.
            var tipoIDs = new List<int>(); 
            foreach (Boleto boleto in canje.Boletos)
                if (!tipoIDs.Contains(boleto.TipoentradaID))
                    tipoIDs.Add(boleto.TipoentradaID);

            // CanjeFecha must have a value, or .Value throws; the date is copied onto the exchange
            // before any ticket is rendered.
            canje.FechaCanje = factura.CanjeFecha.Value;

            var parmRuta = new Dictionary<string, string>();
            int dipc = 5;

            var formatos = new Dictionary<int, FormatoBoleto>();
            foreach (int tipoEntradaID in tipoIDs)
            {
                parmRuta.Clear();
                parmRuta.Add("tipoEntradaID", tipoEntradaID.ToString());
                // Loads the format of this ticket type and converts both images to Base64 in the
                // query; First throws if the type ID does not exist.
                var tipo = db.TipoEntradas.Where(te => te.ID == tipoEntradaID).Select(te => new FormatoBoleto
                {
                    Boca = te.FormatoBoleto.Boca,
                    Datamax = te.FormatoBoleto.Datamax,
                    ID = te.FormatoBoleto.ID,
                    ImagenBoca = te.FormatoBoleto.ImagenBoca == null ? null : Convert.ToBase64String(te.FormatoBoleto.ImagenBoca.ToArray()),
                    ImagenDatamax = te.FormatoBoleto.ImagenDatamax == null ? null : Convert.ToBase64String(te.FormatoBoleto.ImagenDatamax.ToArray()),
                    Nombre = te.FormatoBoleto.Nombre,

                }).First();
                formatos.Add(tipoEntradaID, tipo);
                if (tipo.ImagenBoca != null)
                {
                    sw.Write(string.Format("<ID{0}>", dipc));
                    var byteArray = Convert.FromBase64String(tipo.ImagenBoca);
                    // The Base64 image is decoded back to bytes and written between two ESC
                    // characters, after a header carrying its byte length. encoding.GetString
                    // turns the bytes into characters so the StreamWriter writes them back out
                    // with the same encoding.
                    sw.Write("\x1b" + string.Format("<pcx><G{0}>{1}", byteArray.Length.ToString(), encoding.GetString(byteArray)) + "\x1b");
                }
                // The ID advances for every type, with or without an image, so IDs stay aligned
                // with the type order used in the next passes.
                dipc++;
            }

            dipc = 5;
            foreach (int tipoEntradaID in tipoIDs)
            {
                // formatos holds every type added in the first pass, so this lookup always finds
                // one.
                FormatoBoleto formatoBoleto = formatos.Where(x => x.Key == tipoEntradaID).First().Value;
                foreach (Boleto boleto in canje.Boletos)
                    if (boleto.TipoentradaID == tipoEntradaID)
                    {
                        // An invoice ID of 0 marks a print test: the ticket is rendered with a
                        // test banner placed in front of the type's template instead of the plain
                        // template.
                        if (factura.ID != 0)//SE VERIFICA QUE NO SEA PRUEBA DE IMPRESION
                        {
                            sw.Write(GenerarBoleto(canje, boleto.TicketID, formatoBoleto.Boca, dipc, factura.UsuarioID, factura,boleto));
                        }
                        else
                        {
                            string strBoleto = "$<NR><RC350,100><F6><HW1,1>TICKET DE PRUEBA    TICKET DE PRUEBA<CR>" + formatoBoleto.Boca;
                            sw.Write(GenerarBoleto(canje, boleto.TicketID, strBoleto, dipc, factura.UsuarioID, factura, boleto));
                        }
                    }
                dipc++;
            }

            // The third pass reuses the same ID sequence and writes <DF8> only for types that got
            // an image in the first pass.
            dipc = 5;
            foreach (int tipoEntradaID in tipoIDs)
            {
                if (formatos.Where(x => x.Key == tipoEntradaID).First().Value.ImagenBoca != null)
                {
                    sw.Write(string.Format("<ID{0}>", dipc));
                    sw.Write("<DF8>");
                }
                dipc++;
            }

            // Closing the writer flushes it into the memory stream; ToArray still returns the
            // content after the MemoryStream is disposed.
            sw.Close();
            ms.Dispose();
            sw.Dispose();
            var data = ms.ToArray();
            return data;
        }



        #region RESUMEN DE VENTA

        /// <summary>
        /// Returns the sales summary rows of stored procedure SP_TaquillaObtenerResumenDeVenta for
        /// a user and country, read from the form keys UsuarioID and PaisID.
        /// </summary>
        [WebInvoke(UriTemplate = "ResumenDeVenta", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public TaquillaResumenDeVentaWeb[] ResumenDeVenta(NameValueCollection nvc)
        {
            var usuarioID = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["UsuarioID"];
            var paisID = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["PaisID"];

            // A missing or empty key is rejected with HTTP 400 and an Error body naming the field.
            if (string.IsNullOrEmpty(usuarioID))
            {
                Error error = new Error();
                error.Code = (int)Model.ErrorCodes.BadRequest;
                error.Message = string.Format("Faltó definir el parametro\u00A0{0}.", "(usuarioid)");
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrEmpty(paisID))
            {
                Error error = new Error();
                error.Code = (int)Model.ErrorCodes.BadRequest;
                error.Message = string.Format("Faltó definir el parametro\u00A0{0}.", "(PaisID)");
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            // These parses run outside the try, so a non-numeric value throws a FormatException
            // instead of a fault with an Error body.
            int paisIDI = int.Parse(paisID);
            int usuarioIdI = int.Parse(usuarioID);

            Model.DatabaseDataContext dc = new Model.DatabaseDataContext();
            try
            {
                // Nullable amounts become 0. FuncionFecha is shifted into the time zone named in
                // each row, and FindSystemTimeZoneById throws for an unknown name, which fails the
                // whole call. The Monto fields repeat the CreditoUsd, DebitoUsd, PagoMovil, C2P,
                // Zelle and Paypal values. EfectivoUsd is copied as is.
                var result = dc.SP_TaquillaObtenerResumenDeVenta(usuarioIdI, paisIDI)
                .Select(c => new TaquillaResumenDeVentaWeb
                {

                    Cantidad = c.Cantidad.GetValueOrDefault(),
                    Credito = c.Credito.GetValueOrDefault(),
                    Debito = c.Debito.GetValueOrDefault(),
                    Efectivo = c.Efectivo.GetValueOrDefault(),
                    EfectivoUsd = c.EfectivoUsd,
                    Transferencia = c.Transferencia.GetValueOrDefault(),
                    Evento = c.Evento,
                    FacturaId = c.FacturaID,
                    FuncionFecha = Model.Comun.DateTimeWithZone(c.FuncionFecha, TimeZoneInfo.FindSystemTimeZoneById(c.TimeZoneNombre)),
                    Orden = c.Orden,
                    Square = c.Square.GetValueOrDefault(),
                    TimeZoneNombre = c.TimeZoneNombre,
                    TipoEntradaNombre = c.TipoEntradaNombre,
                    Total = c.Total.GetValueOrDefault(),
                    CreditoUsd = c.CreditoUsd.GetValueOrDefault(),
                    DebitoUsd = c.DebitoUsd.GetValueOrDefault(),
                    PagoMovil = c.PagoMovil.GetValueOrDefault(),
                    C2P = c.C2P.GetValueOrDefault(),
                    Zelle = c.Zelle.GetValueOrDefault(),
                    Paypal = c.Paypal.GetValueOrDefault(),
                    MontoCreditoUSD = c.CreditoUsd.GetValueOrDefault(),
                    MontoDebitoUSD = c.DebitoUsd.GetValueOrDefault(),
                    MontoPagoMovil = c.PagoMovil.GetValueOrDefault(),
                    MontoC2P = c.C2P.GetValueOrDefault(),
                    MontoZelle = c.Zelle.GetValueOrDefault(),
                    MontoPaypal = c.Paypal.GetValueOrDefault()
                }).ToList();
                return result.ToArray();

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                dc.Dispose();
            }
        }
        #endregion

        #region RESUMEN DE VENTA CIERRE
        /// <summary>
        /// Works like ResumenDeVenta but also requires CierreID and reads its rows from
        /// SP_TaquillaObtenerCierre. Here EfectivoUsd also passes through GetValueOrDefault, so a
        /// null becomes 0.
        /// </summary>
        [WebInvoke(UriTemplate = "ResumenDeVentaCierre", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public TaquillaResumenDeVentaWeb[] ResumenDeVentaCierre(NameValueCollection nvc)
        {
            var usuarioID = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["UsuarioID"];
            var paisID = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["PaisID"];
            var cierreID = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["CierreID"];


            if (string.IsNullOrEmpty(usuarioID))
            {
                Error error = new Error();
                error.Code = (int)Model.ErrorCodes.BadRequest;
                error.Message = string.Format("Faltó definir el parametro\u00A0{0}.", "(usuarioid)");
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrEmpty(paisID))
            {
                Error error = new Error();
                error.Code = (int)Model.ErrorCodes.BadRequest;
                error.Message = string.Format("Faltó definir el parametro\u00A0{0}.", "(PaisID)");
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrEmpty(cierreID))
            {
                Error error = new Error();
                error.Code = (int)Model.ErrorCodes.BadRequest;
                error.Message = string.Format("Faltó definir el parametro\u00A0{0}.", "(CierreID)");
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }

            int paisIDI = int.Parse(paisID);
            int usuarioIdI = int.Parse(usuarioID);
            // All three parses are outside the try, so a non-numeric field fails with a
            // FormatException rather than a 400 fault.
            int cierreIdI = int.Parse(cierreID);

            Model.DatabaseDataContext dc = new Model.DatabaseDataContext();
            try
            {
                var result = dc.SP_TaquillaObtenerCierre(usuarioIdI, paisIDI, cierreIdI)
                .Select(c => new TaquillaResumenDeVentaWeb
                {

                    Cantidad = c.Cantidad.GetValueOrDefault(),
                    Credito = c.Credito.GetValueOrDefault(),
                    Debito = c.Debito.GetValueOrDefault(),
                    Efectivo = c.Efectivo.GetValueOrDefault(),
                    EfectivoUsd = c.EfectivoUsd.GetValueOrDefault(),
                    Transferencia = c.Transferencia.GetValueOrDefault(),
                    Evento = c.Evento,
                    FacturaId = c.FacturaID,
                    FuncionFecha = Model.Comun.DateTimeWithZone(c.FuncionFecha, TimeZoneInfo.FindSystemTimeZoneById(c.TimeZoneNombre)),
                    Orden = c.Orden,
                    Square = c.Square.GetValueOrDefault(),
                    TimeZoneNombre = c.TimeZoneNombre,
                    TipoEntradaNombre = c.TipoEntradaNombre,
                    Total = c.Total.GetValueOrDefault(),
                    CreditoUsd = c.CreditoUsd.GetValueOrDefault(),
                    DebitoUsd = c.DebitoUsd.GetValueOrDefault(),
                    PagoMovil = c.PagoMovil.GetValueOrDefault(),
                    C2P = c.C2P.GetValueOrDefault(),
                    Zelle = c.Zelle.GetValueOrDefault(),
                    Paypal = c.Paypal.GetValueOrDefault(),
                    MontoCreditoUSD = c.CreditoUsd.GetValueOrDefault(),
                    MontoDebitoUSD = c.DebitoUsd.GetValueOrDefault(),
                    MontoPagoMovil = c.PagoMovil.GetValueOrDefault(),
                    MontoC2P = c.C2P.GetValueOrDefault(),
                    MontoZelle = c.Zelle.GetValueOrDefault(),
                    MontoPaypal = c.Paypal.GetValueOrDefault()
                }).ToList();
                return result.ToArray();

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                dc.Dispose();
            }
        }
        #endregion
    }
}
