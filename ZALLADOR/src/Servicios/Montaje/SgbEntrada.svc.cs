/*
 * Exposes web POST endpoints that add and edit ticket-type rows for a stage or function, and
 * methods that list the ticket types on sale in one section of a function. Each endpoint reads its
 * parameters from a form-style NameValueCollection and deserializes the "entrada" JSON into the
 * data object. It maps that object onto the database row through its own DatabaseDataContext,
 * which it always disposes before returning. ActualizarTipoEntrada does its work in an explicit
 * transaction and collects field-level change records. It hands those records to the daemon only
 * after the commit succeeds. The listing methods share one private query and the commission helper
 * MontoComision.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using ZALLADOR.Objetos;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;
using ZALLADOR.Model;
using System.Net;
using HistorialDeCambio = ZALLADOR.Objetos.HistorialDeCambio;

namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// PerCall gives every request a fresh instance, so no state is kept between calls; each method
    /// opens and disposes its own data context.
    /// </summary>
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbEntrada
    {
        /// <summary>
        /// Inserts a new ticket-type row for the stage in "etapaID" from the JSON in "entrada". It
        /// returns the same input object with its new database ID filled in, and it reports every
        /// failure as a WebFaultException carrying an Error.
        /// </summary>
        [WebInvoke(UriTemplate = "Agregar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.TipoEntrada Agregar(System.Collections.Specialized.NameValueCollection nvc)
        {
            // A null collection, or one with no keys, leaves both strings empty, so the checks
            // below reject the request with code 2001.
            String strEtapaID = nvc != null && nvc.HasKeys() ? nvc["etapaID"] : string.Empty;
            String strDatos = nvc != null && nvc.HasKeys() ? nvc["entrada"] : string.Empty;
            ZALLADOR.Objetos.TipoEntrada entrada = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.TipoEntrada>(strDatos);
            if (string.IsNullOrEmpty(strEtapaID))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(etapaID).";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            if (string.IsNullOrEmpty(strDatos))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(entrada).";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            int etapaID = 0;
            try
            {
                Int32.TryParse(strEtapaID, out etapaID);
            }
            catch
            {
                Error error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(etapaID) tiene un formato errado.";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            // The finally block disposes the context on both the success path and the fault path,
            // so nothing outside this method holds it.
            DatabaseDataContext db = new DatabaseDataContext();
            // UTC timestamp stored as the row's LastModified.
            DateTime now = DateTime.UtcNow;
            try
            {
                // Comision and ComisionWeb are optional and map to null foreign keys, while
                // FormatoBoleto is dereferenced directly. A missing FormatoBoleto therefore throws
                // inside the try and comes back as the code 0 fault.
                ZALLADOR.Model.TipoEntrada entradaRow = new ZALLADOR.Model.TipoEntrada()
                    {
                        AbonadoID = entrada.AbonadoID,
                        ComisionID = entrada.Comision != null ? entrada.Comision.ID : (int?)null,
                        ComisionWebID = entrada.ComisionWeb != null ? entrada.ComisionWeb.ID : (int?)null,
                        EtapaID = etapaID,
                        EsCortesia = entrada.EsCortesia,
                        EsEspecial = entrada.EsEspecial,
                        ExcentoIVA = entrada.ExcentoIva,
                        FormatoBoletoID = entrada.FormatoBoleto.ID,
                        LastModified = now,
                        Nombre = entrada.Nombre,
                        Precio = entrada.Precio,
                        StatusID = entrada.StatusID,
                        VentaPorCanales = entrada.VentaPorCanales,
                        VentaPorTaquilla = entrada.VentaPorTaquilla,
                        ImprimirPorFiscal = entrada.ImprimirPorFiscal,
                        CuponeraID = entrada.CuponeraID,
                        VentaCuponera = entrada.VentaCuponera,
                        CantidadCuponeras = entrada.CantidadCuponera,
                        FechaFinVenta = entrada.FechaFinVentaDisponibilidad,
                        FechaInicioVenta = entrada.FechaInicioVentaDisponibilidad
                    };
                db.TipoEntradas.InsertOnSubmit(entradaRow);
                db.SubmitChanges();
                // SubmitChanges fills the row's generated identity, which is copied back so the
                // caller can address the new type in later calls.
                entrada.ID = entradaRow.ID;
                return entrada;
            }
            catch (Exception e)
            {
                // Any exception, whether from the database or a null member, is returned as code 0
                // with the exception's own message.
                Error error = new Error();
                error.Code = 0;
                error.Message = e.Message;
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Overwrites every editable column of the existing row with the same ID as the JSON
        /// object, leaving EtapaID and LastModified untouched. Unlike Agregar, it reports database
        /// failures by returning false instead of throwing a fault.
        /// </summary>
        [WebInvoke(UriTemplate = "Actualizar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Boolean Actualizar(System.Collections.Specialized.NameValueCollection nvc)
        {
            String strDatos = nvc != null && nvc.HasKeys() ? nvc["entrada"] : string.Empty;
            ZALLADOR.Objetos.TipoEntrada entrada = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.TipoEntrada>(strDatos);
            if (string.IsNullOrEmpty(strDatos))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(entrada).";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                // First throws when no row has this ID; the catch below turns that into false.
                ZALLADOR.Model.TipoEntrada entradaRow = db.TipoEntradas.Where(t => t.ID == entrada.ID).First();
                entradaRow.AbonadoID = entrada.AbonadoID;
                entradaRow.ComisionID = entrada.Comision != null ? entrada.Comision.ID : (int?)null;
                entradaRow.ComisionWebID = entrada.ComisionWeb != null ? entrada.ComisionWeb.ID : (int?)null;
                entradaRow.EsCortesia = entrada.EsCortesia;
                entradaRow.EsEspecial = entrada.EsEspecial;
                entradaRow.ExcentoIVA = entrada.ExcentoIva;
                entradaRow.FormatoBoletoID = entrada.FormatoBoleto.ID;
                entradaRow.Nombre = entrada.Nombre;
                entradaRow.Precio = entrada.Precio;
                entradaRow.StatusID = entrada.StatusID;
                entradaRow.VentaPorCanales = entrada.VentaPorCanales;
                entradaRow.VentaPorTaquilla = entrada.VentaPorTaquilla;
                entradaRow.ImprimirPorFiscal = entrada.ImprimirPorFiscal;
                entradaRow.CuponeraID = entrada.CuponeraID;
                entradaRow.VentaCuponera = entrada.VentaCuponera;
                entradaRow.CantidadCuponeras = entrada.CantidadCuponera;
                entradaRow.FechaInicioVenta = entrada.FechaInicioVentaDisponibilidad;
                entradaRow.FechaFinVenta = entrada.FechaFinVentaDisponibilidad;
                // A single SubmitChanges writes all the assignments above together.
                db.SubmitChanges();
                return true;
            }
            catch { return false; } 
            finally { db.Dispose(); }
        }

        /// <summary>
        /// Applies an edit to a ticket type used by function "funcionID" and keeps a history of
        /// what changed. When the price differs, the old row is not edited: a new row is inserted
        /// with the new price and recomputed commissions, and the old row is set to status 19.
        /// Otherwise each differing field is copied onto the row and logged. It returns true on
        /// success and throws a code 0 fault otherwise.
        /// </summary>
        [WebInvoke(UriTemplate = "ActualizarTipoEntrada", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Boolean ActualizarTipoEntrada(System.Collections.Specialized.NameValueCollection nvc)
        {
            String strFuncionID = nvc != null && nvc.HasKeys() ? nvc["funcionID"] : string.Empty;
            String strDatos = nvc != null && nvc.HasKeys() ? nvc["entrada"] : string.Empty;
            ZALLADOR.Objetos.TipoEntrada entrada = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.TipoEntrada>(strDatos);
            if (string.IsNullOrEmpty(strFuncionID))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(funcionID).";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            if (string.IsNullOrEmpty(strDatos))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(entrada).";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            int funcionID = 0;
            try
            {
                Int32.TryParse(strFuncionID, out funcionID);
            }
            catch
            {
                Error error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(funcionID) tiene un formato errado.";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            // The explicit transaction wraps every SubmitChanges on this context. Inserting the
            // new row and retiring the old one are therefore committed together, and nothing is
            // committed if an exception skips Commit.
            DatabaseDataContext db = new DatabaseDataContext();
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();
            DateTime now = Comun.ObtenerFechayHora(null);
            // One record per changed field, each capturing the old and new text; hasUpdate tells
            // whether any field changed.
            List<HistorialDeCambio> campoCambios = new List<HistorialDeCambio>();
            Boolean hasUpdate = false;
            try
            {
                DemonioHandler demon = DemonioHandler.GetInstance();
                // tempfn is the function whose commission limits and sales flags are read below.
                ZALLADOR.Model.TipoEntrada teRow = db.TipoEntradas.Where(_te => _te.ID == entrada.ID).First();
                ZALLADOR.Model.Funcion tempfn = db.Funcions.Where(fn => fn.ID == funcionID).FirstOrDefault();
                // A price change creates a replacement row instead of editing the price in place.
                if (teRow.Precio != entrada.Precio)
                {
                    // The function's minimum and maximum commissions and the row's box-office
                    // commission are required (First throws when missing), while the web
                    // commission may be absent.
                    ZALLADOR.Model.Comision minima = db.Comisions.Where(co => co.ID == tempfn.ComisionMinima).First();
                    ZALLADOR.Model.Comision maxima = db.Comisions.Where(co => co.ID == tempfn.ComisionMaxima).First();
                    ZALLADOR.Model.Comision webComision = db.Comisions.Where(co => co.ID == teRow.ComisionWebID).FirstOrDefault();
                    ZALLADOR.Model.Comision taquillaComision = db.Comisions.Where(co => co.ID == teRow.ComisionID).First();

                    // A percentage commission is that share of the new price, and a fixed one is
                    // its Valor. With price 200 and Valor 5, a percentage gives 10 and a fixed one
                    // gives 5; no web commission gives 0.
                    decimal webComisionCalculado = webComision == null ? 0 : (webComision.EsPorcentual ? ((entrada.Precio * webComision.Valor) / 100) : webComision.Valor);
                    decimal taquillaComisionCalculado = taquillaComision.EsPorcentual ? ((entrada.Precio * taquillaComision.Valor) / 100) : taquillaComision.Valor;

                    // Both commission IDs start as the row's current ones and are replaced only
                    // when a limit below is crossed.
                    entrada.comisionID = teRow.ComisionID.Value;
                    entrada.ComisionWebID = teRow.ComisionWebID.GetValueOrDefault();

                    // Only a fixed-amount minimum is compared; a percentage minimum leaves the
                    // commissions as they are. Example: minimum fixed at 8 with a 5% commission
                    // keeps the commission at price 200 (10 ≥ 8), but at price 100 (5 < 8) the
                    // minimum's ID is used instead.
                    if (!minima.EsPorcentual)
                    {
                        if (webComision != null && webComisionCalculado < minima.Valor)
                        {
                            entrada.ComisionWebID = minima.ID;
                        }

                        if (taquillaComisionCalculado < minima.Valor)
                        {
                            entrada.comisionID = minima.ID;
                        }
                    }

                    // The maximum is checked after the minimum, so when an amount falls below the
                    // minimum and above the maximum, the maximum's ID is the one kept.
                    if (!maxima.EsPorcentual)
                    {
                        if (webComision != null && webComisionCalculado > maxima.Valor)
                        {
                            entrada.ComisionWebID = maxima.ID;
                        }

                        if (taquillaComisionCalculado > maxima.Valor)
                        {
                            entrada.comisionID = maxima.ID;
                        }
                    }

                    // The new row copies stage, flags, format, coupon and sale dates from the old
                    // row. It takes name, price, status and both sales channels from the request,
                    // and it keeps a null web commission when the old row had none.
                    ZALLADOR.Model.TipoEntrada newEntradaRow = new ZALLADOR.Model.TipoEntrada()
                    {
                        AbonadoID = teRow.AbonadoID,
                        ComisionID = entrada.comisionID,
                        ComisionWebID = webComision != null ? entrada.ComisionWebID : (int?)null,
                        EtapaID = teRow.EtapaID,
                        ExcentoIVA = teRow.ExcentoIVA,
                        CantidadCuponeras = teRow.CantidadCuponeras,
                        Estandard = teRow.Estandard,
                        EsCortesia = teRow.EsCortesia,
                        EsEspecial = teRow.EsEspecial,
                        FormatoBoletoID = teRow.FormatoBoletoID,
                        LastModified = now,
                        Nombre = entrada.Nombre,
                        Precio = entrada.Precio,
                        StatusID = entrada.StatusID,
                        VentaPorCanales = entrada.VentaPorCanales,
                        VentaPorTaquilla = entrada.VentaPorTaquilla,
                        ImprimirPorFiscal = teRow.ImprimirPorFiscal,
                        CuponeraID = teRow.CuponeraID,
                        VentaCuponera = teRow.VentaCuponera,
                        FechaFinVenta = teRow.FechaFinVenta,
                        FechaInicioVenta = teRow.FechaInicioVenta
                    };

                    hasUpdate = true;

                    // Only the old row's move to status 19 is logged; the inserted row gets no
                    // history record.
                    campoCambios.Add
                        (new HistorialDeCambio()
                        {
                            DatoNuevo = 19 + "",
                            Campo = "StatusID",
                            DatoAnterior = teRow.StatusID + "",
                            Fecha = now,
                            StatusID = 19,
                            Tabla = "Tipo Entrada",
                            TablaRegistrioID = entrada.ID,
                            UsuarioID = entrada.UsuarioID
                        });

                    // The old row is retired in the same transaction that inserts its replacement.
                    teRow.StatusID = 19;

                    db.TipoEntradas.InsertOnSubmit(newEntradaRow);
                }
                else
                {
                    // Each block records the old value before assigning, so DatoAnterior holds the
                    // stored value and DatoNuevo the requested one.
                    if (teRow.Nombre != entrada.Nombre)
                    {
                        hasUpdate = true;
                        campoCambios.Add
                        (new HistorialDeCambio()
                        {
                            DatoNuevo = entrada.Nombre,
                            Campo = "Nombre",
                            DatoAnterior = teRow.Nombre,
                            Fecha = now,
                            StatusID = 19,
                            Tabla = "Tipo Entrada",
                            TablaRegistrioID = entrada.ID,
                            UsuarioID = entrada.UsuarioID
                        });
                        teRow.Nombre = entrada.Nombre;
                    }
                    if (teRow.StatusID != entrada.StatusID)
                    {
                        hasUpdate = true;
                        campoCambios.Add
                        (new HistorialDeCambio()
                        {
                            DatoNuevo = entrada.StatusID + "",
                            Campo = "StatusID",
                            DatoAnterior = teRow.StatusID + "",
                            Fecha = now,
                            StatusID = 19,
                            Tabla = "Tipo Entrada",
                            TablaRegistrioID = entrada.ID,
                            UsuarioID = entrada.UsuarioID
                        });
                        teRow.StatusID = entrada.StatusID;
                    }
                    if (teRow.Precio != entrada.Precio)
                    {
                        hasUpdate = true;
                        campoCambios.Add
                                (new HistorialDeCambio()
                                {
                                    DatoNuevo = entrada.Precio + "",
                                    Campo = "Precio",
                                    DatoAnterior = teRow.Precio + "",
                                    Fecha = now,
                                    StatusID = 19,
                                    Tabla = "Tipo Entrada",
                                    TablaRegistrioID = entrada.ID,
                                    UsuarioID = entrada.UsuarioID
                                });
                        teRow.Precio = entrada.Precio;
                    }
                    if (teRow.VentaPorCanales != entrada.VentaPorCanales)
                    {
                        // Enabling channel sales on a ticket type also enables them on a function
                        // that had them off. It then copies the function's availability end date
                        // into its channel end date, and the context saves that change in the same
                        // SubmitChanges.
                        if (!tempfn.VentaPorCanales && entrada.VentaPorCanales)
                        {
                            tempfn.VentaPorCanales = true;
                            tempfn.FechaFinVentaCanales = tempfn.FechaFinVentaDisponibilidad;
                        }

                        hasUpdate = true;

                        campoCambios.Add
                        (new HistorialDeCambio()
                        {
                            DatoNuevo = entrada.VentaPorCanales + "",
                            Campo = "VentaPorCanales",
                            DatoAnterior = teRow.VentaPorCanales + "",
                            Fecha = now,
                            StatusID = 19,
                            Tabla = "Tipo Entrada",
                            TablaRegistrioID = entrada.ID,
                            UsuarioID = entrada.UsuarioID
                        });
                        teRow.VentaPorCanales = entrada.VentaPorCanales;
                    }
                    if (teRow.VentaPorTaquilla != entrada.VentaPorTaquilla)
                    {
                        hasUpdate = true;
                        campoCambios.Add
                        (new HistorialDeCambio()
                        {
                            DatoNuevo = entrada.VentaPorTaquilla + "",
                            Campo = "VentaPorTaquilla",
                            DatoAnterior = teRow.VentaPorTaquilla + "",
                            Fecha = now,
                            StatusID = 19,
                            Tabla = "Tipo Entrada",
                            TablaRegistrioID = entrada.ID,
                            UsuarioID = entrada.UsuarioID
                        });
                        teRow.VentaPorTaquilla = entrada.VentaPorTaquilla;
                    }
                    if (teRow.FechaFinVenta != entrada.FechaFinVentaDisponibilidad)
                    {
                        hasUpdate = true;
                        campoCambios.Add
                        (new HistorialDeCambio()
                        {
                            DatoNuevo = entrada.FechaFinVentaDisponibilidad + "",
                            Campo = "FechaFinVenta",
                            DatoAnterior = teRow.FechaFinVenta + "",
                            Fecha = now,
                            StatusID = 19,
                            Tabla = "Tipo Entrada",
                            TablaRegistrioID = entrada.ID,
                            UsuarioID = entrada.UsuarioID
                        });
                        teRow.FechaFinVenta = entrada.FechaFinVentaDisponibilidad;
                    }
                    if (teRow.FechaInicioVenta != entrada.FechaInicioVentaDisponibilidad)
                    {
                        hasUpdate = true;
                        campoCambios.Add
                        (new HistorialDeCambio()
                        {
                            DatoNuevo = entrada.FechaInicioVentaDisponibilidad + "",
                            Campo = "FechaInicioVenta",
                            DatoAnterior = teRow.FechaInicioVenta + "",
                            Fecha = now,
                            StatusID = 19,
                            Tabla = "Tipo Entrada",
                            TablaRegistrioID = entrada.ID,
                            UsuarioID = entrada.UsuarioID
                        });
                        teRow.FechaInicioVenta = entrada.FechaInicioVentaDisponibilidad;
                    }
                }

                // Both branches submit and commit; only the changed branch stamps LastModified and
                // sends the history.
                if (hasUpdate)
                {
                    teRow.LastModified = now;
                    db.SubmitChanges();
                    db.Transaction.Commit();
                    // Runs only after Commit, so the history never includes changes that were
                    // rolled back.
                    demon.HistoriaDeCambios(campoCambios.ToArray());
                }
                else
                {
                    db.SubmitChanges();
                    db.Transaction.Commit();
                }
                return true;
            }
            catch (Exception e)
            {
                // As in Agregar, failures from lookups, the commission logic or the database all
                // come back as code 0 with the exception message.
                Error error = new Error();
                error.Code = 0;
                error.Message = e.Message;
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Los tipos de entrada a la venta ahora en la web (VentaPorCanales) de la sección de la
        /// función que nombran su zona y su sección, con su sección, su etapa y sus comisiones.
        /// Las páginas de mapas pasan siempre codigo "0" y ningún código dice de otro valor.
        /// </summary>
        public ZALLADOR.Objetos.TipoEntrada[] ObtenerporZonaSeccionyFuncionWeb(string zona, string seccion, string funcionID, string codigo)
        {
            // funcionID must be numeric, or int.Parse throws; false asks for the types sold
            // through channels.
            return ObtenerporZonaSeccionyFuncion(zona, seccion, int.Parse(funcionID), false);
        }

        /// <summary>
        /// Como ObtenerporZonaSeccionyFuncionWeb, con los tipos de entrada de la taquilla (VentaPorTaquilla).
        /// </summary>
        public ZALLADOR.Objetos.TipoEntrada[] ObtenerporZonaSeccionyFuncionTaquilla(string zona, string seccion, string funcionID)
        {
            // true asks for the types sold at the box office.
            return ObtenerporZonaSeccionyFuncion(zona, seccion, int.Parse(funcionID), true);
        }

        /// <summary>
        /// Finds the section by joining the function to the zones of its distribution and to their
        /// sections by name; First throws when no pair of names matches. It then asks the stored
        /// procedure for the types on sale now for this function and channel. It keeps only those
        /// of that section and loads their rows with totals including commission.
        /// </summary>
        private ZALLADOR.Objetos.TipoEntrada[] ObtenerporZonaSeccionyFuncion(string zona, string seccion, int funcionID, bool taquilla)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                ZALLADOR.Objetos.Seccion sec = (from f in db.Funcions
                                                join z in db.Zonas on f.DistribucionID equals z.DistribucionID
                                                join s in db.Seccions on z.ID equals s.ZonaID
                                                where f.ID == funcionID && z.Nombre == zona && s.Nombre == seccion
                                                select new ZALLADOR.Objetos.Seccion { ID = s.ID, Nombre = s.Nombre, ZonaID = s.ZonaID }).First();
                // The filter by section runs over the procedure's returned results, comparing each
                // result's SeccionID with the section found above.
                int[] ids = db.sp_ObtenerTiposdeEntrada(funcionID, Comun.ObtenerFechayHora(null), taquilla)
                    .Where(r => r.SeccionID == sec.ID).Select(r => r.ID).ToArray();
                // The final ToArray runs inside the try, so the lazily loaded Comision and
                // Comision1 are read before the finally disposes the context. PrecioTotal uses
                // Comision and PrecioTotalWeb uses Comision1, matching the comisionID and
                // ComisionWebID fields below.
                return db.TipoEntradas.Where(te => ids.Contains(te.ID)).ToArray()
                    .Select(te => new ZALLADOR.Objetos.TipoEntrada
                    {
                        ID = te.ID,
                        Nombre = te.Nombre,
                        Precio = te.Precio,
                        PrecioTotal = te.Precio + MontoComision(te.Comision, te.Precio),
                        PrecioTotalWeb = te.Precio + MontoComision(te.Comision1, te.Precio),
                        EtapaID = te.EtapaID,
                        StatusID = te.StatusID,
                        EsEspecial = te.EsEspecial,
                        EsCortesia = te.EsCortesia,
                        ExcentoIva = te.ExcentoIVA,
                        Estandard = te.Estandard,
                        VentaPorCanales = te.VentaPorCanales,
                        VentaPorTaquilla = te.VentaPorTaquilla,
                        comisionID = te.ComisionID ?? 0,
                        ComisionWebID = te.ComisionWebID ?? 0,
                        Comision = te.Comision == null ? null : new ZALLADOR.Objetos.Comision { ID = te.Comision.ID, Valor = te.Comision.Valor, EsPorcentual = te.Comision.EsPorcentual },
                        ComisionWeb = te.Comision1 == null ? null : new ZALLADOR.Objetos.Comision { ID = te.Comision1.ID, Valor = te.Comision1.Valor, EsPorcentual = te.Comision1.EsPorcentual },
                        Seccion = sec
                    }).ToArray();
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Gives the commission amount for a price, using the same rule as the limit checks in
        /// ActualizarTipoEntrada: Valor percent of the price when EsPorcentual, otherwise Valor
        /// itself, and 0 when there is no commission. Example: price 150 with a 10 percent
        /// commission gives 15, so PrecioTotal becomes 165.
        /// </summary>
        private static decimal MontoComision(ZALLADOR.Model.Comision comision, decimal precio)
        {
            if (comision == null)
                return 0;
            return comision.EsPorcentual ? (precio * comision.Valor) / 100 : comision.Valor;
        }
    }
}
