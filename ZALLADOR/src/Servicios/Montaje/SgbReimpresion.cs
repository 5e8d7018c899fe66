/*
 * Exposes ticket reprint operations as a WCF web service that returns JSON. ValidarReimpresion
 * checks a user's login and BOLETERIA role, then records one reprint/resend request with one
 * detail row per ticket. MarcarTickets takes a reprint ID, stamps its print time, turns each
 * ticket of that reprint into a Boleto inside a Canje, and passes it with a printer name to
 * SgbFacturacion.GenerarArchivo. MarcarTicketsSinImpresora only stamps the print time. Each method
 * opens its own DatabaseDataContext with an explicit transaction, commits only after every write
 * succeeds, and closes and disposes everything in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Collections.Specialized;
using NLog;
using Error = ZALLADOR.Objetos.Error;
using Newtonsoft.Json;
using ZALLADOR.Objetos;
using ZALLADOR.Model;
using System.ServiceModel;
using System.ServiceModel.Web;
using Reimpresion = ZALLADOR.Model.Reimpresion;
using UsuarioRol = ZALLADOR.Model.UsuarioRol;
namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// PerCall creates a new instance for every request, so the class holds no shared state. Each
    /// method builds and disposes its own data context.
    /// </summary>
    [ServiceContract]
    [System.ServiceModel.Activation.AspNetCompatibilityRequirements(RequirementsMode = System.ServiceModel.Activation.AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbReimpresion
    {     
           
        [WebInvoke(UriTemplate = "ValidarReimpresion", Method = "POST",
             ResponseFormat = WebMessageFormat.Json)]
        public bool ValidarReimpresion(NameValueCollection nvc)
        {
            Logger logger = LogManager.GetCurrentClassLogger(); // NLog
            DatabaseDataContext db = new DatabaseDataContext();
            db.Connection.Open(); // se abre la conexión
            // The transaction is assigned to the context so that every SubmitChanges below runs
            // inside it. The header and all detail rows are then committed or rolled back
            // together.
            db.Transaction = db.Connection.BeginTransaction(); // se abre la transacción          

            List<ZALLADOR.Objetos.Factura> blockFacturaPersonalizada = new List<ZALLADOR.Objetos.Factura>();

            try
            {
                // The whole request arrives as one JSON string under the form key "Reimpresion". A
                // missing collection or one with no keys leaves an empty string for
                // deserialization. Any exception from this point on is handled by the catch.
                string reimpresion = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["Reimpresion"];      
                ZALLADOR.Objetos.RegistroReimpresionReenvio r = JsonConvert.DeserializeObject<ZALLADOR.Objetos.RegistroReimpresionReenvio>(reimpresion);

                // The first row returned by the stored credential check identifies the user. When
                // no row comes back, the method answers false without writing anything.
                var uRow = db.ValidarUsuario(r.LoginUsuario, r.PasswordUsuario).FirstOrDefault();

                if (uRow == null)
                {
                    return false;
                }

                // The user must hold the BOLETERIA role. Both false returns happen before any
                // insert, so the open transaction has no changes.
                UsuarioRol ur = db.UsuarioRols
                        .FirstOrDefault(u => u.UsuarioID == uRow.ID && u.RolID == (int)Comun.ROLES.BOLETERIA);

                if (ur == null)
                {
                    return false;
                }                        

                // The reprint and resend flags and the assigned user come from the request.
                // UsuarioID is the authenticated user, and Fecha is stored in UTC.
                ZALLADOR.Model.RegistroReimpresionReenvio rr = new ZALLADOR.Model.RegistroReimpresionReenvio()
                {
                    Fecha = DateTime.UtcNow,
                    Reenvio = r.Reenvio,
                    Reimpresion = r.Reimpresion,
                    UsuarioID = uRow.ID,
                    AsignadoUsuarioID = r.AsignadoUsuarioID
                };

                db.RegistroReimpresionReenvios.InsertOnSubmit(rr);
                // The header is submitted first so that LINQ to SQL fills rr.ID from the database.
                // Each detail row needs that ID as its foreign key.
                db.SubmitChanges();

                // Each ticket ID produces one detail row linked to the header. An empty list
                // leaves a header with no details, which still commits.
                foreach (int item in r.TicketID)
                {
                    DetalleRegistroReimpresionReenvio drr = new DetalleRegistroReimpresionReenvio()
                    {
                        TicketID = item,
                        RegistroReimpresionReenvioID = rr.ID
                    };

                    db.DetalleRegistroReimpresionReenvios.InsertOnSubmit(drr);
                    db.SubmitChanges();
                }              

                // The commit only runs after the header and every detail have been submitted. A
                // failure on any ticket therefore discards the header as well.
                db.Transaction.Commit();

                return true;
            }
            catch (Exception e)
            {
                // The rollback undoes every row written in this call. The error message is then
                // returned to the client as a WebFaultException carrying code 0.
                db.Transaction.Rollback();

                Error error = new Error();
                error.Code = 0;
                error.Message = e.Message;

                throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
            }
            finally
            {
                // se cierra la transacción y la conexión
                db.Transaction = null;
                // The finally block runs on every path, including the early false returns and the
                // thrown fault.
                db.Connection.Close();
                db.Dispose();                
            }
        }


        /// <summary>
        /// Both query parameters are required. rID must be the ID of an existing Reimpresion row,
        /// and imNombre is passed on as the printer name.
        /// </summary>
        [WebGet(UriTemplate = "MarcarTickets?reimpresionID={rID}&Impresora={imNombre}",
             ResponseFormat = WebMessageFormat.Json)]
        public bool MarcarTickets(string rID, string imNombre)
        {
            int reimpresionID = 0;

            // Missing parameters are rejected with error code 2001 and HTTP 400 before any
            // database work is done.
            if (string.IsNullOrEmpty(rID))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(reimpresionID).";

                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);

            }

            if (string.IsNullOrEmpty(imNombre))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(impresora).";

                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);

            }

            try
            {
                int.TryParse(rID, out reimpresionID);
            }
            catch
            {
                Error error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(reimpresionID) tiene un formato errado.";

                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);

            }

            DatabaseDataContext db = new DatabaseDataContext();

            db.Connection.Open(); // se abre la conexión
            // One transaction covers both the print timestamp and whatever GenerarArchivo writes.
            // The timestamp only persists if the file generation succeeds.
            db.Transaction = db.Connection.BeginTransaction(); // se abre la transacción

            System.DateTime nowTime = Comun.ObtenerFechayHora();

            try
            {

                // First throws when the ID does not exist. That exception is caught below, logged,
                // rolled back, and reported as false.
                Reimpresion re = db.Reimpresions.First(r => r.ID == reimpresionID);

                re.FechaImpresion = nowTime;

                db.SubmitChanges();

                int reimpresos = db.TicketReimpresos.Count(tr => tr.ReimpresionID == reimpresionID);
                
                var reimpresion = db.Reimpresions.FirstOrDefault(r => r.ID == reimpresionID);

                // The Canje is built from the reprint's invoice. The invoice ID becomes the order
                // number and the customer name becomes the cardholder.
                ZALLADOR.Model.Factura f = db.Facturas.First(f1 => f1.ID == reimpresion.FacturaID);

                Canje canje = new Canje();
                canje.FechaCanje = nowTime;
                canje.CompraWeb = new CompraWeb();
                canje.CompraWeb.Orden = f.ID.ToString();
                canje.CompraWeb.Tarjetahabiente = f.NombreCliente;

                List<Boleto> boletos = new List<Boleto>();

                // The reprint's own TicketReimpresos determine which tickets are rebuilt, one
                // Boleto per ticket.
                foreach (TicketReimpreso item in reimpresion.TicketReimpresos)
                {
                    var t = db.Tickets.First(tk => tk.ID == item.TicketID);

                    Boleto b = new Boleto();
                    b.Barcode = t.CodigoBarraCompuesto;
                    b.Comision = t.Comision;
                    b.ComisionIVA = t.ComisionIVA;
                    b.FechaVenta = t.FechaVenta;
                    b.FacturaID = t.FacturaFuncion.FacturaID;
                    
                    b.MontoIva = t.MontoIVA;
                    b.MontoImpuestoMunicipal = t.MontoImpuestoMunicipal;
                    // The municipal tax percentage is derived from the amount and the base price,
                    // rounded to two decimals. For example, tax 5 on price 80 gives 5*100/80 =
                    // 6.25. A price of 0 yields 0 and avoids a division by zero.
                    b.PorcentajeImpuestoMunicipal = t.Precio > 0 ? Math.Round(t.MontoImpuestoMunicipal * 100 / (decimal) t.Precio, 2) : 0;
                    // Seat row, ID and number are filled only for tickets tied to a seat. Tickets
                    // without a PuestoID get null in all three.
                    b.PuestoFila = t.PuestoID.HasValue ? t.Puesto.Fila : null;
                    b.PuestoID = t.PuestoID.HasValue ? t.PuestoID : null;
                    b.PuestoNumero = t.PuestoID.HasValue ? t.Puesto.Numero : null;
                    b.TicketID = t.ID;
                    b.PrecioBase = t.Precio;
                    b.TipoentradaID = t.TipoEntradaID;
                    // The reference price is price plus commission divided by the invoice's USD
                    // conversion amount, without rounding. For example, (100+10)/40 = 2.75. A null
                    // or zero conversion gives 0.
                    b.PrecioRef = t.FacturaFuncion.Factura.MontoConversionUSD == null || t.FacturaFuncion.Factura.MontoConversionUSD == 0 ? 0 : (t.Precio + t.Comision) / (decimal) t.FacturaFuncion.Factura.MontoConversionUSD;
                    // The customer identifier is found by matching the invoice email against
                    // Clientes. It is null when no customer has that email.
                    b.CedulaCliente = db.Clientes.Where(c => c.Email == t.FacturaFuncion.Factura.EmailCliente).Select(c => c.Identificador).FirstOrDefault();

                    b.DatosAuxiliares = new DatosAuxiliares()
                    {
                        DisponibilidadID = t.TipoEntrada.Etapa.DisponibilidadID,
                        EventoID = t.TipoEntrada.Etapa.Disponibilidad.Funcion.EventoID,
                        EventoNombre = t.TipoEntrada.Etapa.Disponibilidad.Funcion.Evento.Nombre,
                        ExcentoIVA = Convert.ToInt32(t.TipoEntrada.ExcentoIVA),
                        FuncionFecha = t.FacturaFuncion.Funcion.Fecha,
                        FuncionNombreOpcional = t.FacturaFuncion.Funcion.NombreOpcional,
                        FuncionExtra = t.FacturaFuncion.Funcion.Extra,
                        FuncionNumero = t.FacturaFuncion.Funcion.Numero,
                        FuncionID = t.TipoEntrada.Etapa.Disponibilidad.FuncionID,
                        SalaID = t.FacturaFuncion.Funcion.Distribucion.SalaID,
                        SalaNombre = t.FacturaFuncion.Funcion.Distribucion.Sala.Nombre,
                        SeccionID = t.TipoEntrada.Etapa.Disponibilidad.SeccionID,
                        ZonaNombre = t.TipoEntrada.Etapa.Disponibilidad.Seccion.Zona.Nombre,
                        SeccionNombre = t.TipoEntrada.Etapa.Disponibilidad.Seccion.Nombre,
                        TipoEntradaNombre = t.TipoEntrada.Nombre,
                        timeZoneNombre = t.FacturaFuncion.Funcion.TimeZone.Nombre,
                        ProductoraNombre = t.FacturaFuncion.Funcion.Productora.Nombre,
                        ProductoraIdentificador = t.FacturaFuncion.Funcion.Productora.Identificador,
                        Puerta = t.TipoEntrada.Etapa.Disponibilidad.Seccion.Puerta,
                        ImprimirPorFiscal = t.TipoEntrada.ImprimirPorFiscal,
                        hora = t.FacturaFuncion.Funcion.Fecha.ToShortTimeString(),
                        RecintoNombre = t.FacturaFuncion.Funcion.Distribucion.Sala.Recinto.Nombre
                    };

                    // The country comes from the first FuncionCiudad row of the ticket's function,
                    // joined to Pais. It supplies the ISO code and the decimals setting.
                    var pais = (from fc in db.FuncionCiudads join p in db.Pais on fc.PaisID equals p.ID
                                where fc.FuncionID == b.DatosAuxiliares.FuncionID
                                select p).FirstOrDefault();
                    b.DatosAuxiliares.Iso = pais.ISO;
                    b.DatosAuxiliares.Decimales = pais.MostrarDecimales;

                    boletos.Add(b);
                }

                canje.Boletos = boletos.ToArray();

                // The reprint's assigned user is passed on, or 0 when none is set. The call shares
                // this context and transaction, so its writes commit together with the timestamp.
                SgbFacturacion.GenerarArchivo(db, canje, reimpresion.AsignadoUsuarioID.GetValueOrDefault(), imNombre);
                db.Transaction.Commit();
                return true;
            }
            catch (Exception e)
            {
                LogManager.GetCurrentClassLogger().Error(e, "MarcarTickets");
                // A transaction's Connection becomes null once it has been committed or rolled
                // back. Checking it avoids rolling back a transaction that has already finished.
                if (db.Transaction.Connection != null)
                {
                    db.Transaction.Rollback();
                }
                // Unlike ValidarReimpresion, failures here are logged and answered with false
                // instead of a fault.
                return false;
            }
            finally
            {
                // se cierra la transacción y la conexión
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }

        /// <summary>
        /// This endpoint marks a reprint as printed without building tickets or calling
        /// GenerarArchivo.
        /// </summary>
        [WebGet(UriTemplate = "MarcarTicketsSinImpresora?reimpresionID={rID}",
            ResponseFormat = WebMessageFormat.Json)]
        public bool MarcarTicketsSinImpresora(string rID)
        {
            int reimpresionID = 0;

            if (string.IsNullOrEmpty(rID))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(reimpresionID).";

                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            try
            {
                int.TryParse(rID, out reimpresionID);
            }
            catch
            {
                Error error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(reimpresionID) tiene un formato errado.";

                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            DatabaseDataContext db = new DatabaseDataContext();
            db.Connection.Open(); // se abre la conexión

            System.DateTime nowTime = Comun.ObtenerFechayHora();

            try
            {
                // The transaction starts inside the try, so a failure to begin it also ends in the
                // catch.
                db.Transaction = db.Connection.BeginTransaction();

                Reimpresion re = db.Reimpresions.First(r => r.ID == reimpresionID);
                re.FechaImpresion = nowTime;
                // Only FechaImpresion changes. An unknown ID makes First throw, and the call then
                // returns false.
                db.SubmitChanges();
                db.Transaction.Commit();

                return true;
            }
            catch
            {
                db.Transaction.Rollback();
                return false;
            }
            finally
            {
                // se cierra la transacción y la conexión
                db.Transaction = null;
                // The connection is closed and the context disposed on every path, as in the other
                // two methods.
                db.Connection.Close();
                db.Dispose();
            }
        }


    }
}
