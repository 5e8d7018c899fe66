/*
 * Exposes three JSON GET endpoints over a LINQ to SQL context that read and update TipoEntrada
 * rows. The two read endpoints validate the ID query parameter, query one stage (etapa), and
 * report failures as WebFaultException<Error> carrying a numeric code. The update endpoint
 * downloads an exchange-rate JSON file and reprices every automatically adjusted, still-on-sale
 * row inside one transaction. Each call builds its own DatabaseDataContext and always disposes it
 * in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;
using System.Linq.Expressions;
using System.Net;
using ZALLADOR.Objetos;
using ZALLADOR.Model;
using Newtonsoft.Json;
using System.Configuration;
using TipoEntrada = ZALLADOR.Objetos.TipoEntrada;
using Comision = ZALLADOR.Objetos.Comision;
using FormatoBoleto = ZALLADOR.Objetos.FormatoBoleto;


namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// PerCall gives every request a fresh instance, so no state is shared between calls.
    /// </summary>
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbTipoEntrada
    {

        [WebGet(UriTemplate = "ObtenerTipoEntradaPorEtapaID?ID={eID}",ResponseFormat = WebMessageFormat.Json)]
            public TipoEntrada[] ObtenerTipoEntradaPorEtapaID(string eID)
        {
            if (string.IsNullOrEmpty(eID))
            {
                Error err = new Error();
                err.Code = 2001;
                err.Message = "Faltó definir el parametro\u00A0(ID).";

                throw (new WebFaultException<Error>(err, HttpStatusCode.BadRequest));
            }

            int etapaID = 0;

            try
            {
                // TryParse does not throw and sets etapaID to 0 for non-numeric input, so the
                // query then runs for stage 0.
                Int32.TryParse(eID, out etapaID);
            }
            catch
            {
                Error err = new Error();
                err.Code = 2002;
                err.Message = "el parametro\u00A0(ID) tiene un formato errado.";

                throw (new WebFaultException<Error>(err, HttpStatusCode.BadRequest));
            }

            DatabaseDataContext db = new DatabaseDataContext();
            List<TipoEntrada> oLista;

            try
            {
                // Rows with status Borrado are left out. PrecioTotal adds te.Comision and
                // PrecioTotalWeb adds te.Comision1. Each is applied either as a percentage or as a
                // flat amount. For example, Precio 100 with a percentual Valor of 10 gives 100 +
                // 100*10/100 = 110, and a flat Valor of 10 also gives 110. A null ComisionID or
                // ComisionWebID becomes 0, and only te.Comision is copied into the result.
                oLista = db.TipoEntradas.Where(te => te.EtapaID == etapaID && te.StatusID != (int)eTipoEntradaStatus.Borrado)
                            .Select(te => new TipoEntrada
                            {
                                ID = te.ID,
                                Precio = te.Precio,
                                PrecioTotal = te.Comision.EsPorcentual ? te.Precio + ((te.Precio * te.Comision.Valor) / 100) : te.Precio + te.Comision.Valor,
                                PrecioTotalWeb = te.Comision1.EsPorcentual ? te.Precio + ((te.Precio * te.Comision1.Valor) / 100) : te.Precio + te.Comision1.Valor,
                                EsEspecial = te.EsEspecial,
                                EsCortesia = te.EsCortesia,
                                ExcentoIva = te.ExcentoIVA,
                                Estandard = te.Estandard,
                                VentaPorCanales = te.VentaPorCanales,
                                VentaPorTaquilla = te.VentaPorTaquilla,
                                EtapaID = te.EtapaID,
                                FormatoBoleto = new FormatoBoleto
                                {
                                    ID = te.FormatoBoletoID
                                },
                                comisionID = te.ComisionID ?? 0,
                                ComisionWebID = te.ComisionWebID ?? 0,
                                Comision = new Comision
                                {
                                    ID = te.Comision.ID,
                                    Valor = te.Comision.Valor,
                                    EsPorcentual = te.Comision.EsPorcentual
                                },
                                StatusID = te.StatusID,
                                Nombre = te.Nombre
                            }).ToList();

                // Rounding happens after ToList, in memory, so the totals are computed unrounded
                // first. Math.Round with two digits rounds halves to even by default.
                foreach (TipoEntrada tipoEntrada in oLista)
                {
                    tipoEntrada.Precio = Math.Round(tipoEntrada.Precio, 2);
                    tipoEntrada.PrecioTotal = Math.Round(tipoEntrada.PrecioTotal, 2);
                    tipoEntrada.PrecioTotalWeb = Math.Round(tipoEntrada.PrecioTotalWeb, 2);
                }

                return oLista.ToArray();
            }
            catch (Exception e)
            {
                // Any query failure is returned as code 0 with the exception message and status
                // NoContent.
                Error err = new Error();
                err.Code = 0;
                err.Message = e.Message;

                throw (new WebFaultException<Error>(err, HttpStatusCode.NoContent));
            }
            finally
            {
                // Disposes the context on every path, including after the return.
                db.Dispose();
            }
        }

        [WebGet(UriTemplate = "ObtenerEstandarPorEtapa?ID={ID}", ResponseFormat = WebMessageFormat.Json)]
        public int ObtenerEstandarPorEtapa(string ID)
        {
            if (string.IsNullOrEmpty(ID))
            {
                Error err = new Error();
                err.Code = 2001;
                err.Message = "Faltó definir el parametro\u00A0(ID).";

                throw (new WebFaultException<Error>(err, HttpStatusCode.BadRequest));
            }

            int etapaID = 0;

            try
            {
                Int32.TryParse(ID, out etapaID);
            }
            catch
            {
                Error err = new Error();
                err.Code = 2002;
                err.Message = "el parametro\u00A0(ID) tiene un formato errado.";

                throw (new WebFaultException<Error>(err, HttpStatusCode.BadRequest));
            }

            DatabaseDataContext db = new DatabaseDataContext();
            int oItem;

            try
            {
                // Returns the ID of the first row that is both Estandard and sold by channels for
                // the stage. This query does not filter on StatusID. FirstOrDefault yields 0 when
                // nothing matches.
                oItem = db.TipoEntradas.Where(te => te.Estandard == true && te.EtapaID == etapaID && te.VentaPorCanales == true).Select(te => te.ID).FirstOrDefault();

                return oItem;
            }
            catch (Exception)
            {
                // A failure also yields 0, so callers see the same value for no match and for an
                // error.
                oItem = 0;
                return oItem;
            }
            finally
            {
                db.Dispose();
            }
        }

        [WebGet(UriTemplate = "actualizarpreciobolivares", ResponseFormat = WebMessageFormat.Json)]
        public bool actualizarpreciobolivares()
        {
            // The download and deserialization run before the context exists. Their exceptions
            // propagate without touching the database.
            var data = ZALLADOR.Model.Comun.ObtenerArchivoJsonDolarToday(ConfigurationManager.AppSettings["dolartoday_json"], "");
            Model.DolarToday jsondolar = JsonConvert.DeserializeObject<Model.DolarToday>(data);

            DatabaseDataContext db = new DatabaseDataContext();
            // The connection is opened and a transaction begun explicitly, so every SubmitChanges
            // in the loop joins the same transaction.
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();

            try
            {
                // Only rows flagged AjustarPrecioAutomatico whose FechaFinVenta is later than the
                // current local time are repriced.
                List<Model.TipoEntrada> tipoEntradas = db.TipoEntradas.Where(te => te.AjustarPrecioAutomatico && te.FechaFinVenta > DateTime.Now).ToList();

                foreach (Model.TipoEntrada tipoEntrada in tipoEntradas)
                {
                    // New price is rate times the dollar price. For example, a rate of 10 and
                    // PrecioDolares 5 give Precio 50.
                    tipoEntrada.Precio = jsondolar.USD.sicad2 * tipoEntrada.PrecioDolares;
                    db.SubmitChanges();
                }

                // Nothing is committed until every row has been submitted.
                db.Transaction.Commit();
            }
            catch
            {
                // A failure on any row undoes all earlier submissions, then rethrows to the
                // caller.
                db.Transaction.Rollback();
                throw;
            }
            finally
            {
                // The transaction is detached before the connection is closed and the context
                // disposed.
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }

            // Reached only when the whole update committed, so the result is always true.
            bool res = true;

            return res;
        }
    }
}
