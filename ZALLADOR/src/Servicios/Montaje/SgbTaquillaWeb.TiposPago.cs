/*
 * Provides GET endpoints for a registered cash amount and for the payment types active in a
 * country. It also holds a private routine that writes an exchange's ticket print stream to a
 * named text file, and a POST endpoint that opens a reprint request. Both payment-type endpoints
 * use one query shape: active types (status 1) joined to the types enabled for the country, with
 * the second endpoint first finding the country from a function ID. Failures in the GET endpoints
 * surface as WebFaultException<Error> carrying the exception message. SolicitarReimpresionTickets
 * stores requests in status 1, the status CambiarEstatusSolicitudReimpresion expects before acting
 * on them.
 */
using Microsoft.Web.Services3;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Web;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Activation;
using ZALLADOR.Objetos;
using ZALLADOR.Model;
using System.ServiceModel.Web;
using System.Text;
using System.Web.Hosting;
using ZALLADOR.IntegracionMapasTM;
using Newtonsoft.Json;
namespace ZALLADOR.Servicios.Montaje
{

    public partial class SgbTaquillaWeb
    {
        /// <summary>
        /// Returns the Monto of the DetalleRegistro whose ID is passed in detalleRegistro.
        /// </summary>
        [WebGet(UriTemplate = "VerificarTotalEfectivo?detalleRegistro={dtID}", ResponseFormat = WebMessageFormat.Json)]
        public decimal VerificarTotalEfectivo(string dtID)
        {
            // An empty or absent value gets code 2001 and a non-integer gets code 2002, both with
            // HTTP 400.
            if (String.IsNullOrEmpty(dtID))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(detalleRegistro).";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            int detalleRegistroID = 0;
            try
            {
                detalleRegistroID = int.Parse(dtID);
            }
            catch
            {
                Error error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(detalleRegistro) tiene un formato errado.";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            DatabaseDataContext db = new DatabaseDataContext();
            var fecha = Comun.ObtenerFechayHora();
            try
            {
                // SingleOrDefault yields 0 for the decimal when no row matches, and throws when
                // more than one row does, which the catch turns into a fault.
                return db.DetalleRegistros.Where(c => c.ID == detalleRegistroID).Select(c => c.Monto).SingleOrDefault();
            }
            catch (Exception ex)
            {
                Error error = new Error();
                error.Code = 0;
                error.Message = ex.Message;
                // Database errors are reported with code 0, the exception message and HTTP status
                // NoContent.
                throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Lists the active payment types (status 1) enabled for the country in PaisID; a country
        /// with no enabled types gives an empty array.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerTiposPagos?PaisID={PaisID}", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.TipoPago[] ObtenerTiposPagos(string PaisID)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                // The join keeps one result per matching TipoPagoPais row, so a type appears once
                // for each of its rows for this country.
                ZALLADOR.Objetos.TipoPago[] ListadoTiposPagos = (from tp in db.TipoPagos
                                                                 join tpp in db.TipoPagoPais on tp.ID equals tpp.TipoPagoID
                                                                 where tp.StatusID == 1 && tpp.PaisID == int.Parse(PaisID)
                                                                 select new ZALLADOR.Objetos.TipoPago
                                                                 {
                                                                     ID = tp.ID,
                                                                     Nombre = tp.Nombre,
                                                                     StatusID = tp.StatusID,
                                                                     NombreEspanol = tp.NombreEspanol
                                                                 }).ToArray();
                return ListadoTiposPagos;
            }
            catch (Exception ex)
            {
                ZALLADOR.Objetos.Error error = new ZALLADOR.Objetos.Error();
                error.Code = 0;
                error.Message = ex.Message;
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        [WebGet(UriTemplate = "ObtenerTiposPagosPorFuncion?FuncionID={fID}", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.TipoPago[] ObtenerTiposPagosPorFuncion(string fID)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                // Takes the country of the first FuncionCiudad row for the function. With no such
                // row the country is 0, and the types are filtered by 0.
                int pais = db.FuncionCiudads.Where(fc => fc.FuncionID == int.Parse(fID)).Select(fc => fc.PaisID).FirstOrDefault();
                ZALLADOR.Objetos.TipoPago[] ListadoTiposPagos = (from tp in db.TipoPagos
                                                                 join tpp in db.TipoPagoPais on tp.ID equals tpp.TipoPagoID
                                                                 where tp.StatusID == 1 && tpp.PaisID == pais
                                                                 select new ZALLADOR.Objetos.TipoPago
                                                                 {
                                                                     ID = tp.ID,
                                                                     Nombre = tp.Nombre,
                                                                     StatusID = tp.StatusID,
                                                                     NombreEspanol = tp.NombreEspanol
                                                                 }).ToArray();
                return ListadoTiposPagos;
            }
            catch (Exception ex)
            {
                ZALLADOR.Objetos.Error error = new ZALLADOR.Objetos.Error();
                error.Code = 0;
                error.Message = ex.Message;
                throw new WebFaultException<ZALLADOR.Objetos.Error>(error, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }


        /// <summary>
        /// Writes a three-pass printer stream. The first pass writes an image for each ticket type
        /// under IDs starting at 5, the second renders each ticket through GenerarBoleto, and the
        /// third writes &lt;DF8&gt; for each type with an image. The text is then handed to
        /// Comun.GenerarArchivoEticket under a name built from the invoice, the time and the user.
        /// </summary>
        private void GenerarArchivo(DatabaseDataContext db, ZALLADOR.Objetos.Canje canje, ZALLADOR.Objetos.Factura factura, string nombreImpresora)
        {
            DateTime fecha = Comun.ObtenerFechayHora();
            // The name is the invoice ID, a dash, a timestamp, an underscore and the user ID. hh
            // is the 12-hour clock, so hour 15 appears as 03: for invoice 120 and user 7 at
            // 15:04:05 the name ends in 030405_7.txt.
            string nombreArchivo = string.Format("{0}-{1}_{2}.txt", factura.ID, fecha.ToString("yyyyMMddhhmmss"), factura.UsuarioID);

            Encoding enc = Encoding.Default;

            var archivo = new MemoryStream();
            var file = new StreamWriter(archivo, enc);

            List<int> tipoentradaIDs = new List<int>();
            foreach (var boleto in canje.Boletos)
            {
                if (!tipoentradaIDs.Contains(boleto.TipoentradaID))
                    tipoentradaIDs.Add(boleto.TipoentradaID);
            }
            // CanjeFecha must be set, or .Value throws.
            canje.FechaCanje = factura.CanjeFecha.Value;

            Dictionary<string, string> parametros = new Dictionary<string, string>();
            int imagenBocaCantidad = 5;
            Dictionary<int, ZALLADOR.Objetos.FormatoBoleto> datosFormato = new Dictionary<int, ZALLADOR.Objetos.FormatoBoleto>();
            foreach (var tipoEntradaID in tipoentradaIDs)
            {
                parametros.Clear();
                parametros.Add("tipoEntradaID", tipoEntradaID.ToString());

                var resultado = db.TipoEntradas.Where(te => te.ID == tipoEntradaID).Select(te => new ZALLADOR.Objetos.FormatoBoleto
                {
                    ID = te.FormatoBoleto.ID,
                    Boca = te.FormatoBoleto.Boca,
                    Datamax = te.FormatoBoleto.Datamax,
                    ImagenBoca = te.FormatoBoleto.ImagenBoca == null ? null : Convert.ToBase64String(te.FormatoBoleto.ImagenBoca.ToArray()),
                    ImagenDatamax = te.FormatoBoleto.ImagenDatamax == null ? null : Convert.ToBase64String(te.FormatoBoleto.ImagenDatamax.ToArray()),
                    Nombre = te.FormatoBoleto.Nombre
                }).First();

                datosFormato.Add(tipoEntradaID, resultado);

                

                // Only types whose format has an image get an ID tag and the image framed by ESC
                // characters. The counter still advances for the other types, so IDs line up with
                // the later loops.
                if (resultado.ImagenBoca != null)
                {
                    file.Write("<ID" + imagenBocaCantidad + ">");

                    byte[] longitudBocaMasculino = Convert.FromBase64String(resultado.ImagenBoca);
                    file.Write(Convert.ToChar(0x1B) + "<pcx><G" + longitudBocaMasculino.Length + ">" + enc.GetString(longitudBocaMasculino) + Convert.ToChar(0x1B));
                }
                imagenBocaCantidad++;
            }

            imagenBocaCantidad = 5;
            foreach (var tipoEntradaID in tipoentradaIDs)
            {
                // Every type in tipoentradaIDs was added to datosFormato above, so this lookup
                // always succeeds.
                ZALLADOR.Objetos.FormatoBoleto datosBoleto = datosFormato.Where(x => x.Key == tipoEntradaID).First().Value;

                foreach (var boleto in canje.Boletos)
                {
                    if (boleto.TipoentradaID == tipoEntradaID)
                    {
                        // Invoice ID 0 is a print test: the test-ticket banner is put in front of
                        // the type's template.
                        if (factura.ID != 0)
                        {
                            file.Write(GenerarBoleto(canje, boleto.TicketID, datosBoleto.Boca, imagenBocaCantidad, factura.UsuarioID, factura, boleto));
                        }
                        else
                        {
                            string boca_prueba = "$<NR><RC350,100><F6><HW1,1>TICKET DE PRUEBA    TICKET DE PRUEBA<CR>" + datosBoleto.Boca;
                            file.Write(GenerarBoleto(canje, boleto.TicketID, boca_prueba, imagenBocaCantidad, factura.UsuarioID, factura, boleto));
                        }
                    }
                }

                imagenBocaCantidad++;
            }
            imagenBocaCantidad = 5;
            foreach (var tipoEntradaID in tipoentradaIDs)
            {
                if (datosFormato.Where(x => x.Key == tipoEntradaID).First().Value.ImagenBoca != null)
                {
                    file.Write("<ID" + imagenBocaCantidad + ">" + "<DF8>");
                }
                imagenBocaCantidad++;
            }

            // Closing flushes the writer into the memory stream. The text is read back from the
            // stream after disposal, which MemoryStream allows, and decoded with the same encoding
            // it was written with.
            file.Close();

            var bytes = archivo.ToArray();
            archivo.Dispose();
            file.Dispose();

            Comun.GenerarArchivoEticket(nombreArchivo, enc.GetString(archivo.ToArray()));
       }

        #region Solicitud reimpresion tickets
        /// <summary>
        /// Crea una nueva solicitud de reimpresion de los tickets seleccionados 
        /// </summary>
        /// <param name="nvc">Coleccion con el json de la solicitud en la clave "reimpresion"</param>
        /// <returns>returna true or false dependiendo si si pudo crear la solicitud actualizar o no</returns>
        [WebInvoke(UriTemplate = "SolicitarReimpresionTickets", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool SolicitarReimpresionTickets(NameValueCollection nvc)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            var fecha = Comun.ObtenerFechayHora();
            var offset = Comun.ObtenerOffset();
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();
            try
            {
                // A missing collection or key leaves an empty string. Any exception from parsing
                // onward is caught, rolled back and answered with false.
                var jsonReimpresion = nvc != null && nvc.HasKeys() ? nvc["reimpresion"] : String.Empty;
                ZALLADOR.Objetos.ReimpresionSolicitud solicitud = JsonConvert.DeserializeObject<ZALLADOR.Objetos.ReimpresionSolicitud>(jsonReimpresion);
                // The client's date is shifted by Comun.ObtenerOffset before it is stored. The
                // request starts in status 1, which is the status
                // CambiarEstatusSolicitudReimpresion looks for.
                var Solicitud = new ZALLADOR.Model.ReimpresionSolicitud
                {
                    FacturaID = solicitud.FacturaID,
                    Observacion = solicitud.Observacion,
                    Fecha = solicitud.Fecha.Add(offset),
                    UsuarioID = solicitud.UsuarioID,
                    StatusID = 1
                };

                db.ReimpresionSolicituds.InsertOnSubmit(Solicitud);
                // Submitting before the loop is what makes Solicitud.ID available; without it
                // every ticket row would get the unsaved default ID.
                db.SubmitChanges();
                foreach (var ticket in solicitud.Tickets)//se llena el campo solicitudID con el correspondiente id de la solicitud q contendra todos los tickets
                {
                    var ticketSolicitud = new ZALLADOR.Model.TicketSolicitudReimpreso
                    {
                        SolicitudID = Solicitud.ID,
                        TicketID = ticket.ID,
                    };
                    db.TicketSolicitudReimpresos.InsertOnSubmit(ticketSolicitud);
                }
                db.SubmitChanges();
                // Both submits run in the transaction opened above, so the request and its ticket
                // rows are committed together or not at all.
                db.Transaction.Commit();
                return true;
            }
            catch (Exception)
            {
                db.Transaction.Rollback();
                return false;
            }
            finally
            {
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }
        #endregion
        
    }
}
