/*
 * Exposes REST endpoints for the digital-invoicing service. Two of them pass requests through
 * FacturacionDigitalRestUtils to look up or list documents, and one hands an update job to a
 * DemonioHandler. Each endpoint adds CORS headers and turns failures into WebFaultException<Error>
 * or false. GenerarFacturaDigital is an ordinary public method, not a web operation. It builds one
 * commission line per ticket from a stored procedure and totals them either in VES or in USD with
 * IGTF. It then sends the request, logs the raw result in temporalfacturaunidigital, and records a
 * TransaccionFacturaDigital row. All of that goes through the caller's DatabaseDataContext, and
 * the method writes dPorcentajeIGTF and direccionConsumidor back through ref.
 */
using ZALLADOR.Http.Responses.FacturacionDigital;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using ZALLADOR.Utilities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Linq.SqlClient;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Web;
using Consumidor = ZALLADOR.Model.Consumidor;
using Factura = ZALLADOR.Model.Factura;

namespace ZALLADOR.Servicios.Montaje
{
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbFacturaDigital
    {

        /// <summary>
        /// Set when the instance is built; with PerCall instancing this runs for every request,
        /// taking whatever GetInstance returns.
        /// </summary>
        DemonioHandler manejador = DemonioHandler.GetInstance();

        [WebInvoke(UriTemplate = "Infodocumento?strongId={strongid}", Method = "GET", ResponseFormat = WebMessageFormat.Json)]
        public InfoDocumentxStrongIDResponse getInfoDocumento(string strongid)
        {
            // HttpContext.Current is available here only when the host runs in ASP.NET
            // compatibility mode, which the class attribute permits but does not require.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

            // A null or empty strongId is rejected with 400 and application code 2001 before any
            // remote call.
            if (string.IsNullOrEmpty(strongid))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00a0(StrongID).";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            else
            {
                try
                {
                    InfoDocumentxStrongIDResponse response;
                    FacturacionDigitalRestUtils restUtils = new FacturacionDigitalRestUtils();
                    var responseFD = restUtils.ObtenerInfoDocumento(strongid);
                    // A null result gives an empty response object; otherwise output is cast, and
                    // a mismatched type throws into the catch below.
                    if (responseFD != null)
                    {
                        response = (InfoDocumentxStrongIDResponse)responseFD.output;
                    }
                    else
                    {
                        response = new InfoDocumentxStrongIDResponse();
                    }
                    return response;
                }
                catch (Exception ex)
                {
                    Error error = new Error();
                    error.Code = 0;
                    error.Message = ex.Message;

                    // Every failure, including a failed cast, reaches the client as an Error
                    // carrying ex.Message with HTTP status 204.
                    throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
                }
            }
        }

        [WebInvoke(UriTemplate = "documentList?page={page}&fechaIni={fecInicio}&fechaFin={fecFin}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ListarDocumentosResponse ListarDocumentosPost(string page, string fecInicio, string fecFin)
        {
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

            // Parameters are checked in the order page, fecInicio, fecFin, and only the first
            // missing one is reported; the values are passed on as unparsed strings.
            if (string.IsNullOrEmpty(page))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00a0(page).";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            else if (string.IsNullOrEmpty(fecInicio))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00a0(fecInicio).";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            else if (string.IsNullOrEmpty(fecFin))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00a0(fecFin).";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            else
            {
                try
                {
                    ListarDocumentosResponse response;
                    FacturacionDigitalRestUtils restUtils = new FacturacionDigitalRestUtils();
                    // Null and cast handling match getInfoDocumento: null gives an empty response,
                    // and a wrong output type lands in the catch.
                    var responseFD = restUtils.ListarDocumentos(page, fecInicio, fecFin);
                    if (responseFD != null)
                    {
                        response = (ListarDocumentosResponse)responseFD.output;
                    }
                    else
                    {
                        response = new ListarDocumentosResponse();
                    }
                    return response;
                }
                catch (Exception ex)
                {
                    Error error = new Error();
                    error.Code = 0;
                    error.Message = ex.Message;

                    throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
                }
            }
        }

        [WebInvoke(UriTemplate = "actualizarUnidigital", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool ActualizarFacturaUnidigital()
        {
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

            try
            {
                // Any exception from the handler also yields false, so the client sees the same
                // answer for an error and for a false result.
                return manejador.ActualizarFacturaUnidigital();

            }
            catch (Exception ex)
            {
                return false;
            }
        }


        /// <summary>
        /// Returns the ID of the TransaccionFacturaDigital row it inserts. A null ticketsId
        /// invoices every commission row for detalleRegistroID; a non-null list keeps only matching
        /// TicketIds.
        /// </summary>
        public int GenerarFacturaDigital(int detalleRegistroID, int facturaIdTm, DatabaseDataContext db, ref decimal dPorcentajeIGTF, string nombreEvento, string sysReference, ref string direccionConsumidor, Factura _factura, Consumidor cons, decimal total, string tipoDocumento, int factUnidigitalID, List<int> ticketsId = null)
        {
            int idTransaccion;
            var Identificador = string.Empty;
            var emailPagador = string.Empty;
            var telefono = string.Empty;
            // A missing AplicaIgtf setting converts to false, while text that is not a boolean
            // throws FormatException.
            bool IsAplicaIGTF = Convert.ToBoolean(ConfigurationManager.AppSettings["AplicaIgtf"]);
            // A null AplicaUSD counts as false; the USD/IGTF path below runs only when both this
            // flag and IsAplicaIGTF are true.
            bool EsCompraEnDolar = _factura.AplicaUSD.HasValue ? _factura.AplicaUSD.Value : false;

            DateTime fechaActual = Comun.ObtenerFechayHora();
            string buscarNDocumentoCliente = string.Empty;




            // With a consumer, Dni is used as the fiscal ID; if it is empty, the first Clientes
            // row with the same email supplies it, else the fixed default. If both Dni and email
            // are empty, Identificador stays empty in this branch.
            if (cons != null)
            {
                emailPagador = (cons.Email != null && !string.IsNullOrEmpty(cons.Email)) ? cons.Email : string.Empty;
                Identificador = (cons.Dni != null && !string.IsNullOrEmpty(cons.Dni)) ? cons.Dni : string.Empty;
                if (string.IsNullOrEmpty(Identificador) && !string.IsNullOrEmpty(emailPagador))
                {
                    buscarNDocumentoCliente = db.Clientes.Where(cl => cl.Email == emailPagador).Select(cl => cl.Identificador).FirstOrDefault();
                    Identificador = (string.IsNullOrEmpty(buscarNDocumentoCliente)) ? "V00000000" : buscarNDocumentoCliente;
                }
                // Phone precedence is mobile, then home, then office, then a fixed default.
                telefono = (cons.TelefonoCelular != null && !string.IsNullOrEmpty(cons.TelefonoCelular)) ? cons.TelefonoCelular :
                    (cons.TelefonoCasa != null && !string.IsNullOrEmpty(cons.TelefonoCasa)) ? cons.TelefonoCasa :
                    (cons.TelefonoOficina != null && !string.IsNullOrEmpty(cons.TelefonoOficina)) ? cons.TelefonoOficina : "+58 412-000-0000";
                // This overwrites the caller's ref address; with no consumer the caller's incoming
                // value is kept and used below.
                direccionConsumidor = cons.DireccionConsumidor != null ? cons.DireccionConsumidor.Ciudad + " " + cons.DireccionConsumidor.Calle + " " + cons.DireccionConsumidor.CasaOficDepto : "N/A";
            }
            else
            {
                emailPagador = (_factura.EmailCliente != null && !string.IsNullOrEmpty(_factura.EmailCliente)) ? _factura.EmailCliente : string.Empty;
                if (!string.IsNullOrEmpty(emailPagador))
                {
                    buscarNDocumentoCliente = db.Clientes.Where(cl => cl.Email == emailPagador).Select(cl => cl.Identificador).FirstOrDefault();
                    Identificador = (string.IsNullOrEmpty(buscarNDocumentoCliente)) ? "V00000000" : buscarNDocumentoCliente;
                }
                // Without a consumer, the fiscal ID never ends up empty: the Clientes lookup or
                // the fixed default always fills it.
                Identificador = string.IsNullOrEmpty(Identificador) ? "V00000000" : Identificador;
                telefono = "+58 412-000-0000";
            }


            // Commission rows for the registration detail come from the stored procedure; each row
            // carries TicketId, ValorBoleto, PorcentajeComision, EsPorcentual and PorcentajeIva.
            var detalles = db.SPApi_ObtenerValoresComisionPorDetalleRegistroID(detalleRegistroID).ToList();

            // Variables para determinar montos en USD
            // si el IGTF es aplicado.
            decimal montoBaseIGTF_USD = 0;
            decimal montoTotalIGTF_USD = 0;
            decimal montoImpuestoIGTF_USD = 0;
            decimal montoBaseVES = 0;

            // Variables para la facturación normal por compra de entradas.
            decimal montoTotalIva = 0;
            decimal montoTotalImpuesto = 0;
            decimal montoTotalBase = 0;


            var listaDetallesTm = new List<DetalleFacturacionDigital>();


            // Comisiones por venta de entrada
            if (detalles.Any())
            {
                if (ticketsId != null)
                {
                    // An empty ticketsId list filters out every row rather than keeping all of
                    // them.
                    var detallesFiltrados = detalles.Where(ct => ticketsId.Contains(ct.TicketId)).ToList();
                    detalles = detallesFiltrados;
                }

                foreach (var detalle in detalles)
                {
                    // The commission is either a percentage of the ticket price or a fixed amount,
                    // rounded to 2 places: ValorBoleto 200 at 10% gives 20.00, and a fixed 5.555
                    // gives 5.56.
                    var montoBoleto = detalle.EsPorcentual ? decimal.Round((detalle.ValorBoleto * detalle.PorcentajeComision) / 100, 2) : decimal.Round(detalle.PorcentajeComision, 2);

                    montoTotalImpuesto += montoBoleto;

                    // The commission is treated as IVA-inclusive and the tax is extracted from it:
                    // 20.00 at 16% gives 20 / 1.16 × 0.16 = 2.7586, which rounds to 2.76, leaving
                    // a base of 17.24.
                    var montoImpuesto = decimal.Round((montoBoleto / (1 + (detalle.PorcentajeIva.Value / 100))) * (detalle.PorcentajeIva.Value / 100), 2);
                    montoTotalIva += montoImpuesto;
                    var montoBase = montoBoleto - montoImpuesto;
                    montoTotalBase += montoBase;

                    // Si el cliente realiza pago en USD.

                    if (EsCompraEnDolar && IsAplicaIGTF)
                    {
                        // In USD mode, montoBaseVES is overwritten on every row with the same
                        // caller-supplied total. The IVA is converted by dividing by
                        // MontoConversionUSD: 2.76 / 36.50 = 0.0756, which rounds to 0.08.
                        montoBaseIGTF_USD += montoBoleto;
                        montoImpuestoIGTF_USD += montoImpuesto;
                        montoBaseVES = total;
                        var montoBaseUsd = decimal.Round(montoImpuesto / _factura.MontoConversionUSD.Value, 2);
                        montoTotalIGTF_USD += montoBaseUsd;

                        // Fetches the CargoServicioExtra with ID 1 flagged for the producer whose
                        // relation row has bAplicaMontoTotal set; the query runs once per detail
                        // row.
                        var extra = db.CargoServicioExtras
                                      .Join(db.CargoServicioExtraRelacionals, cex => cex.ID, cexr => cexr.IdCargoServicioExtra, (cex, cexr) => new { cex, cexr })
                                      .Where(h => h.cex.ID == 1 && h.cex.AplicaProductora == true && h.cexr.bAplicaMontoTotal == true)
                                      .Select(h => h.cex)
                                      .FirstOrDefault();
                        // CostoVariable is stored as a fraction and written back as a percentage
                        // (0.03 becomes 3.00); outside the USD path the caller's value is left as
                        // passed.
                        dPorcentajeIGTF = extra != null ? decimal.Round((decimal)extra.CostoVariable * 100, 2) : 0.00M;

                    }

                    // Each ticket becomes one line with quantity 1, priced at its IVA-free base,
                    // and tagged with facturaIdTm as OperationCode.
                    var detalleTm = new DetalleFacturacionDigital
                    {
                        Description = string.Format("Comisión compra de Ticket {0} para Evento {1}", detalle.TicketId, nombreEvento),
                        Quantity = 1,
                        UnitPrice = montoBase,
                        Amount = montoBase,
                        TaxAmount = montoImpuesto,
                        TaxPercent = detalle.PorcentajeIva.Value,
                        IsExempt = false,
                        OperationCode = facturaIdTm
                    };
                    listaDetallesTm.Add(detalleTm);
                }
            }

            #region Request FD
            FacturacionDigitalModelsRequest fdRequest = new FacturacionDigitalModelsRequest();
            fdRequest.SerieStrongId = ConfigurationManager.AppSettings["SerieStrongId"];
            fdRequest.DocumentType = tipoDocumento;
            fdRequest.Number = 1;
            fdRequest.Name = _factura.NombreCliente.Trim();
            // The fiscal ID and phone are trimmed and then cut to 15 and 20 characters
            // respectively.
            fdRequest.FiscalRegistry = (Identificador.Trim().Length > 15 ? Identificador.Trim().Substring(0, 15) : Identificador.Trim());
            fdRequest.EmailCc = emailPagador.Trim();
            fdRequest.EmailTo = ConfigurationManager.AppSettings["Email"];
            fdRequest.Phone = (telefono.Trim().Length > 20 ? telefono.Trim().Substring(0, 20) : telefono.Trim());
            fdRequest.Address = (!string.IsNullOrEmpty(direccionConsumidor.Trim())) ? direccionConsumidor.Trim() : "N/A";
            fdRequest.PaymentType = "Pago inmediato";
            fdRequest.TaxBase = montoTotalBase;
            // TaxBase is always the sum of bases, but TaxAmount switches to the USD-converted IVA
            // in USD mode, so Total mixes the two in that case.
            fdRequest.TaxAmount = EsCompraEnDolar && IsAplicaIGTF ? montoTotalIGTF_USD : montoTotalIva;
            // The IVA rate shown for the whole document is the first detail row's rate.
            fdRequest.TaxPercent = detalles.FirstOrDefault().PorcentajeIva.Value;
            fdRequest.Total = fdRequest.TaxBase + fdRequest.TaxAmount;
            fdRequest.ExemptAmount = 0;
            fdRequest.ExemptAmountVES = 0;
            // The VES block holds the caller's total and the unconverted IVA sum; outside USD mode
            // both stay 0.
            fdRequest.TaxBaseVES = montoBaseVES;
            fdRequest.TaxAmountVES = montoImpuestoIGTF_USD;
            fdRequest.TaxPercentVES = detalles.FirstOrDefault().PorcentajeIva.Value;
            fdRequest.TotalVES = fdRequest.TaxBaseVES + fdRequest.TaxAmountVES;
            fdRequest.Currency = EsCompraEnDolar && IsAplicaIGTF ? "USD" : "VES";
            // ExchangeRate is 0 for VES documents and the rounded conversion rate for USD ones.
            fdRequest.ExchangeRate = EsCompraEnDolar && IsAplicaIGTF ? decimal.Round(_factura.MontoConversionUSD.Value, 2) : 0;
            fdRequest.BCVMessage = ConfigurationManager.AppSettings["BCVMessage"];
            fdRequest.IGTFBaseAmount = fdRequest.Total;
            // IGTF is charged on Total: 20.00 at 3.00% gives 0.60, so GrandTotal is 20.60. In VES
            // mode the rate is whatever the caller passed in dPorcentajeIGTF.
            fdRequest.IGTFAmount = decimal.Round(fdRequest.Total * dPorcentajeIGTF / 100, 2);
            fdRequest.IGTFPercentage = dPorcentajeIGTF;
            fdRequest.GrandTotal = decimal.Round((fdRequest.IGTFAmount + fdRequest.Total), 2);
            fdRequest.SystemReference = sysReference;
            fdRequest.Details = listaDetallesTm;
            if (tipoDocumento.Equals("NC"))
            {
                // Credit notes carry factUnidigitalID as text in CreditNoteText; for any other
                // document type the field is not set.
                fdRequest.CreditNoteText = factUnidigitalID.ToString();
            }

            FacturacionDigitalRestUtils facturacionDigitalRestUtils = new FacturacionDigitalRestUtils();
            FacturacionDigitalInvoice FacturaUnidigital = facturacionDigitalRestUtils.CrearFacturaUnidigital(fdRequest);

            // The raw result is logged before it is inspected, always with Exitoso true.
            // SubmitChanges on the shared context also flushes any other changes the caller has
            // pending on it.
            temporalfacturaunidigital fdResponseSp = new temporalfacturaunidigital()
            {
                Exitoso = true,
                Descripcion = JsonConvert.SerializeObject(new { FacturaUnidigital })
            };

            db.temporalfacturaunidigitals.InsertOnSubmit(fdResponseSp);
            db.SubmitChanges();

            #endregion


            // There are three outcomes: success with a non-empty success list, success with an
            // empty list (recorded with Exitoso false), and failure. On failure, output is cast to
            // FacturacionDigitalException.
            if (FacturaUnidigital.exitoso)
            {
                var successFd = (FacturacionDigitalOutput)FacturaUnidigital.output;
                if (successFd.success.Any())
                {
                    var transaccionFactura = new TransaccionFacturaDigital
                    {
                        Exitoso = FacturaUnidigital.exitoso,
                        StrongId = successFd.result != null ? successFd.result : string.Format("Transacción {0} registrada con éxito.", tipoDocumento),
                        FacturaID = facturaIdTm,
                        MontoFacturaBase = _factura.MontoTotalComisionIVA.Value,
                        MontoFacturaIGTF = fdRequest.Total,
                        TrazaResponse = "Generado en Taquilla " + JsonConvert.SerializeObject(new
                        {
                            Response = successFd,
                            Request = FacturaUnidigital.input
                        }),
                        FechaCreacion = fechaActual,
                        TipoTransaccion = tipoDocumento
                    };

                    db.TransaccionFacturaDigitals.InsertOnSubmit(transaccionFactura);
                    db.SubmitChanges();
                    // ID is read after SubmitChanges, which is when LINQ to SQL fills in
                    // database-generated keys.
                    idTransaccion = transaccionFactura.ID;
                }
                else
                {
                    var transaccionError = new TransaccionFacturaDigital
                    {
                        Exitoso = !FacturaUnidigital.exitoso,
                        StrongId = "Transacción registrada con error.",
                        FacturaID = facturaIdTm,
                        MontoFacturaBase = _factura.MontoTotalComisionIVA.Value,
                        MontoFacturaIGTF = _factura.MontoTotalComision.Value,
                        TrazaResponse = "Generado en Taquilla " + JsonConvert.SerializeObject(new
                        {
                            Response = successFd,
                            Request = FacturaUnidigital.input
                        }),
                        FechaCreacion = fechaActual,
                        TipoTransaccion = tipoDocumento
                    };

                    db.TransaccionFacturaDigitals.InsertOnSubmit(transaccionError);
                    db.SubmitChanges();
                    idTransaccion = transaccionError.ID;
                }

            }
            else
            {
                var error = (FacturacionDigitalException)FacturaUnidigital.output;
                var transaccionError = new TransaccionFacturaDigital
                {
                    Exitoso = FacturaUnidigital.exitoso,
                    StrongId = error.result != null ? error.result : "Transacción registrada con error.",
                    FacturaID = facturaIdTm,
                    MontoFacturaBase = _factura.MontoTotalComisionIVA.Value,
                    MontoFacturaIGTF = _factura.MontoTotalComision.Value,
                    TrazaResponse = "Generado en Taquilla " + JsonConvert.SerializeObject(new
                    {
                        Response = error,
                        Request = FacturaUnidigital.input
                    }),
                    FechaCreacion = fechaActual,
                    TipoTransaccion = tipoDocumento
                };

                db.TransaccionFacturaDigitals.InsertOnSubmit(transaccionError);
                db.SubmitChanges();
                idTransaccion = transaccionError.ID;
            }
            // Every path inserts exactly one transaction row before reaching here, so the returned
            // ID identifies the record of this attempt whatever its outcome.
            return idTransaccion;
        }


    }
}
