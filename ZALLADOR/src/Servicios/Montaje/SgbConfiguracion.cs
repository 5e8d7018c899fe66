/*
 * Exposes a per-call WCF REST service that reads and writes configuration tables through a LINQ to
 * SQL data context: time zones by country or region, country lists, per-country SGB configuration,
 * a monthly conversion-request counter, and merchant configurations with their countries. Every
 * operation creates its own DatabaseDataContext and disposes it in a finally block. Every
 * operation turns any exception into a WebFaultException carrying an Objetos.Error with code 0,
 * the exception message and status NoContent. The counter row is created on demand by
 * ConsultarCantidadConversion and advanced and archived by ActualizarCantidadConversion, which
 * expects that row to exist. AsignarTimezone is the only operation that wraps its several
 * SubmitChanges calls in an explicit transaction.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Net;
using System.Linq;

using ZALLADOR.Objetos;
using ZALLADOR.Servicios.Montaje;
using System.Collections.Specialized;

using ZALLADOR.Model;
using System.Runtime.Serialization.Json;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZALLADOR.Servicios.Montaje
{
    #region " Servicio Web a partir de la base de datos SGB para la nueva version del aplicativo WEB "
    /// <summary>
    /// PerCall gives each request a fresh instance, and the class holds no fields, so the database
    /// is the only state shared between calls.
    /// </summary>
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbConfiguracion
    {
        /// <summary>
        /// Returns the time zones whose PaisID equals the parsed pID, or an empty array when the
        /// country has none. A non-numeric pID makes int.Parse throw while the query runs inside
        /// the try, so the caller gets the standard fault.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerTimeZone?PaisID={pID}", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.TimeZone[] ObtenerTimeZone(String pID)
        {
            // ToArray materializes the rows before the finally block disposes the context, so the
            // returned array does not depend on the context staying open.
            var database = new DatabaseDataContext();
            try
            {
                return (from t in database.TimeZones.Where(t => t.PaisID == int.Parse(pID))
                        select new ZALLADOR.Objetos.TimeZone()
                        {
                            ID = t.ID,
                            Nombre = t.Nombre,
                            Tiempo = t.Tiempo,
                            PaisID = t.PaisID
                        }).ToArray();
            }
            catch (Exception e)
            {
                // Any failure, whether a parse error, a database error or a failed First, is
                // reported the same way: Code 0 with the raw exception message. The same mapping
                // repeats in every operation below.
                var warning = new Objetos.Error();
                warning.Code = 0;
                warning.Message = e.Message;
                throw new WebFaultException<Objetos.Error>(warning, HttpStatusCode.NoContent);
            }
            finally
            {
                database.Dispose();
            }
        }

        /// <summary>
        /// Lists every time zone once. ToArray runs the query first, so the Distinct with
        /// ComparadorTimeZone is applied in memory through the comparer instead of being translated
        /// to SQL.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerTimeZones", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.TimeZone[] ObtenerTimeZones()
        {
            var database = new DatabaseDataContext();
            try
            {
                return (from t in database.TimeZones
                        select new ZALLADOR.Objetos.TimeZone()
                        {
                            ID = t.ID,
                            Nombre = t.Nombre,
                            Tiempo = t.Tiempo,
                            PaisID = t.PaisID
                        }).ToArray().Distinct(new ZALLADOR.Objetos.ComparadorTimeZone()).ToArray();
            }
            catch (Exception e)
            {
                var warning = new Objetos.Error();
                warning.Code = 0;
                warning.Message = e.Message;
                throw new WebFaultException<Objetos.Error>(warning, HttpStatusCode.NoContent);
            }
            finally
            {
                database.Dispose();
            }
        }

        /// <summary>
        /// The join yields one row per time zone, so a country with three zones produces three
        /// identical rows. Distinct sits before ToArray and is applied as part of the query on the
        /// projected ID and Nombre, which collapses those rows to one. Countries without any time
        /// zone never appear.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerPaisesConTimeZone", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.Pais[] ObtenerPaisesConTimeZone()
        {
            var database = new DatabaseDataContext();
            try
            {
                return
                    (from t in database.TimeZones
                     join p in database.Pais
                     on t.PaisID equals p.ID
                     select new ZALLADOR.Objetos.Pais()
                     {
                         ID = p.ID,
                         Nombre = p.Nombre
                     }).Distinct().ToArray();
            }
            catch (Exception e)
            {
                var warning = new Objetos.Error();
                warning.Code = 0;
                warning.Message = e.Message;
                throw new WebFaultException<Objetos.Error>(warning, HttpStatusCode.NoContent);
            }
            finally
            {
                database.Dispose();
            }

        }

        /// <summary>
        /// Builds the start-up configuration for one country from its ISO code and MostrarDecimales
        /// flag, then adds a currency symbol. First throws when no country matches pID, and that
        /// becomes the fault below.
        /// </summary>
        [WebGet(UriTemplate = "Inicio?PaisID={pID}", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.Configuracion Inicio(String pID)
        {
            var database = new DatabaseDataContext();
            try
            {
                var c = new ZALLADOR.Objetos.Configuracion();
                c = (from p in database.Pais.Where(p => p.ID == int.Parse(pID))
                     select new ZALLADOR.Objetos.Configuracion()
                     {
                         ISO = p.ISO,
                         mostrarDecimales = p.MostrarDecimales,

                     }).First();

                String currencySymbol;

                // The currency symbol is looked up from the country's ISO code and copied onto the
                // result before returning.
                ZALLADOR.Model.Comun.TryGetCurrencySymbol(c.ISO, out currencySymbol);
                c.CurrencySymbol = currencySymbol;

                return c;


            }
            catch (Exception e)
            {
                var warning = new Objetos.Error();
                warning.Code = 0;
                warning.Message = e.Message;
                throw new WebFaultException<Objetos.Error>(warning, HttpStatusCode.NoContent);
            }
            finally
            {
                database.Dispose();
            }
        }

        /// <summary>
        /// Only countries with at least one CiudadRecinto are returned, because of the inner join.
        /// A country with four cities comes back as four rows, and the in-memory Distinct with
        /// ComparadorPais, applied after ToList, reduces them.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerPaises", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.Pais[] ObtenerPaises()
        {
            var database = new DatabaseDataContext();
            try
            {

                return
                    (from p in database.Pais
                     join c in database.CiudadRecintos on p.ID equals c.PaisID
                     select new ZALLADOR.Objetos.Pais()
                     {
                         Nombre = p.Nombre,
                         ID = p.ID,

                     }).ToList().Distinct(new ZALLADOR.Objetos.ComparadorPais()).ToArray();
            }
            catch (Exception e)
            {
                var warning = new Objetos.Error();
                warning.Code = 0;
                warning.Message = e.Message;
                throw new WebFaultException<Objetos.Error>(warning, HttpStatusCode.NoContent);
            }
            finally
            {
                database.Dispose();
            }
        }

        /// <summary>
        /// Returns the full SGB configuration row for one country. First throws when the country
        /// has no row, and the result is undefined in order when it has several. A null PaisID in
        /// the table is reported as 0.
        /// </summary>
        [WebGet(UriTemplate = "ConfiguracionSGBWithParameters?PaisID={pid}", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.ConfiguracionSGB ConfiguracionSGBWithParameters(String pid)
        {
            var database = new DatabaseDataContext();
            try
            {
                var response = (from c in database.ConfiguracionSGBs.Where(c => c.PaisID == int.Parse(pid))
                                select new ZALLADOR.Objetos.ConfiguracionSGB()
                                {
                                    Version = c.Version,
                                    Obligatorio = c.Obligatoria,
                                    Url = c.UrlDescarga,
                                    ID = c.ID,
                                    PaisID = c.PaisID ?? 0,
                                    TaquillaURL = c.TaquillaURL
                                }).First();

                return response;

            }
            catch (Exception e)
            {
                var warning = new Objetos.Error();
                warning.Code = 0;
                warning.Message = e.Message;
                throw new WebFaultException<Objetos.Error>(warning, HttpStatusCode.NoContent);
            }
            finally
            {
                database.Dispose();
            }
        }

        /// <summary>
        /// Same lookup as ConfiguracionSGBWithParameters but fixed to PaisID 106. Only Version,
        /// Obligatorio and Url are filled, so ID, PaisID and TaquillaURL keep their default values.
        /// </summary>
        [WebGet(UriTemplate = "ConfiguracionSGB", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.ConfiguracionSGB ConfiguracionSGB()
        {
            var database = new DatabaseDataContext();
            try
            {
                var response = (from c in database.ConfiguracionSGBs.Where(c => c.PaisID == 106)
                                select new ZALLADOR.Objetos.ConfiguracionSGB()
                                {
                                    Version = c.Version,
                                    Obligatorio = c.Obligatoria,
                                    Url = c.UrlDescarga
                                }).First();

                return response;

            }
            catch (Exception e)
            {
                var warning = new Objetos.Error();
                warning.Code = 0;
                warning.Message = e.Message;
                throw new WebFaultException<Objetos.Error>(warning, HttpStatusCode.NoContent);
            }
            finally
            {
                database.Dispose();
            }
        }

        /// <summary>
        /// Reads the request counter from the first Configuracion row. On the very first call no
        /// row exists, so one is inserted with Peticiones 0 and the current time, and 0 is
        /// returned. Later calls only read.
        /// </summary>
        [WebGet(UriTemplate = "ConsultarCantidadConversion", ResponseFormat = WebMessageFormat.Json)]
        public int ConsultarCantidadConversion()
        {
            var database = new DatabaseDataContext();
            try
            {
                var cantPeticiones = (from c in database.Configuracions
                                      select c).FirstOrDefault();

                if (cantPeticiones == null)
                {
                    cantPeticiones = new ZALLADOR.Model.Configuracion() { Fecha = DateTime.Now, Peticiones = 0 };
                    database.Configuracions.InsertOnSubmit(cantPeticiones);
                    database.SubmitChanges();
                }

                return cantPeticiones.Peticiones;

            }
            catch (Exception e)
            {
                var warning = new Objetos.Error();
                warning.Code = 0;
                warning.Message = e.Message;
                throw new WebFaultException<Objetos.Error>(warning, HttpStatusCode.NoContent);
            }
            finally
            {
                database.Dispose();
            }
        }

        /// <summary>
        /// Replaces the set of time zones assigned to a country. The form fields are paisID and
        /// timezone, and timezone is a JSON array of time zone IDs. An unparseable paisID leaves
        /// paisId at 0.
        /// </summary>
        [WebInvoke(UriTemplate = "AsignarTimezone", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public Boolean AsignarTimezone(NameValueCollection nvc)
        {
            var database = new DatabaseDataContext();
            try
            {
                var valuePaisID = nvc != null && nvc.HasKeys() ? nvc["paisID"] : string.Empty;
                var valueTimezone = nvc != null && nvc.HasKeys() ? nvc["timezone"] : string.Empty;
                var tz = JsonConvert.DeserializeObject<string[]>(valueTimezone);
                int paisId = 0;
                int.TryParse(valuePaisID, out paisId);
                
                // The connection is opened and a transaction is attached to the context so that
                // all of the SubmitChanges calls below commit or roll back as one unit.
                database.Connection.Open();
                database.Transaction = database.Connection.BeginTransaction();

                // First step: every zone currently owned by the country is detached by setting its
                // PaisID to null, which frees shared zones for reassignment.
                var oldTimezones = database.TimeZones.Where(t => t.PaisID == paisId);
                foreach (var item in oldTimezones)
                {
                    item.PaisID = null;
                }
                database.SubmitChanges();

                // Second step: rows whose ID ends in "_" plus the country id are deleted. These
                // are the per-country copies that the loop below creates on an earlier call, and
                // they were already detached by the step above.
                oldTimezones = database.TimeZones.Where(t => t.ID.EndsWith($"_{paisId}"));
                database.TimeZones.DeleteAllOnSubmit(oldTimezones);
                database.SubmitChanges();
                
                // The query runs after the earlier submits, so zones freed in the first step now
                // have a null PaisID and are reassigned directly rather than copied.
                var newTimezones = database.TimeZones.Where(t => tz.Contains(t.ID));

                foreach (var item in newTimezones)
                {
                    // A requested zone that already belongs to another country is not taken from
                    // it. Instead, a copy owned by this country is inserted.
                    if (item.PaisID != null && item.PaisID.Value > 0)
                    {
                        // The copy's ID is the text after the first underscore, followed by "_"
                        // and paisId. For "EST_5" and country 12 this gives "5_12". With no
                        // underscore, IndexOf returns -1, so the whole ID is kept: "America1"
                        // becomes "America1_12".
                        var id = $"{item.ID.Substring(item.ID.IndexOf('_') + 1)}_{paisId}";

                        // IDs longer than 10 characters keep only their last 10, so "America1_12"
                        // becomes "merica1_12". Keeping the tail preserves the "_paisId" suffix
                        // that the delete step matches on the next call.
                        if (id.Length > 10)
                            id = id.Substring(id.Length - 10);

                        var timezoneToInsert = new ZALLADOR.Model.TimeZone()
                        {
                            ID = id, 
                            Nombre = item.Nombre,
                            Tiempo = item.Tiempo,
                            PaisID = paisId
                        };

                        database.TimeZones.InsertOnSubmit(timezoneToInsert);
                    }
                    else
                    {
                        item.PaisID = paisId;
                    }
                    database.SubmitChanges();
                }

                // The commit happens only after every requested zone has been processed and
                // submitted. Up to that point nothing is visible outside the transaction.
                database.Transaction.Commit();
                return true;
            }
            catch (Exception e)
            {
                // Any failure undoes the detach, delete and insert steps together before the fault
                // is raised.
                database.Transaction.Rollback();
                var warning = new Objetos.Error();
                warning.Code = 0;
                warning.Message = e.Message;
                throw new WebFaultException<Objetos.Error>(warning, HttpStatusCode.NoContent);
            }
            finally
            {
                // The transaction is detached from the context and the connection is closed before
                // disposal, in both the success and the failure path.
                database.Transaction = null;
                database.Connection.Close();
                database.Dispose();
            }
        }

        /// <summary>
        /// Counts one conversion request. It dereferences the first Configuracion row without
        /// creating it, so that row must already exist, which ConsultarCantidadConversion ensures.
        /// </summary>
        [WebGet(UriTemplate = "ActualizarCantidadConversion", ResponseFormat = WebMessageFormat.Json)]
        public Boolean ActualizarCantidadConversion()
        {
            var database = new DatabaseDataContext();
            try
            {
                var cantPeticiones = (from c in database.Configuracions
                                      select c).FirstOrDefault();

                cantPeticiones.Peticiones++;

                // The counter rolls over when the incremented value passes 1000 or when the stored
                // month number differs from the current one. For example, a stored 1000 becomes
                // 1001: a HistoricoConversion row records 1000 with the old date, and the counter
                // restarts at 1 so that the current request is counted.
                if (cantPeticiones.Peticiones > 1000 || cantPeticiones.Fecha.Month != DateTime.Now.Month)
                {
                    ZALLADOR.Model.HistoricoConversion historico = new ZALLADOR.Model.HistoricoConversion() { Fecha = cantPeticiones.Fecha, Peticiones = cantPeticiones.Peticiones - 1 };
                    cantPeticiones.Peticiones = 1;
                    cantPeticiones.Fecha = DateTime.Now;
                    database.HistoricoConversions.InsertOnSubmit(historico);
                    database.SubmitChanges();
                }
                else
                {
                    // Without a rollover, only the timestamp moves. The incremented count is saved
                    // by this SubmitChanges.
                    cantPeticiones.Fecha = DateTime.Now;
                    database.SubmitChanges();
                }

                // The check runs on the value after the update, so a warning mail goes out on
                // every call while the count is between 951 and 1000. After a reset to 1, no mail
                // is sent.
                if (cantPeticiones.Peticiones > 950)
                {
                    // SubmitChanges has already run at this point, so a failure in EnviarMail
                    // turns into a fault while the incremented counter stays stored.
                    ZALLADOR.Model.Correo GestorCorreos = new ZALLADOR.Model.Correo();
                    var correoSoporte = new ZALLADOR.Objetos.Correo()
                    {
                        EmailFrom = "info@ticketing.example",
                        EmailTo = "soporte@ticketing.example",
                        Body = string.Format("Cantidad de peticiones actuales ({0}) estan por alcanzar el limite permitido", cantPeticiones.Peticiones),
                        Razon = "CurrencyLayer"
                    };
                    GestorCorreos.EnviarMail(correoSoporte);
                }

                return true;

            }
            catch (Exception e)
            {
                var warning = new Objetos.Error();
                warning.Code = 0;
                warning.Message = e.Message;
                throw new WebFaultException<Objetos.Error>(warning, HttpStatusCode.NoContent);
            }
            finally
            {
                database.Dispose();
            }
        }

        /// <summary>
        /// Returns the time zones of every country grouped under the region rID. A zone appears
        /// once for each matching grouping row of its country, and zones with a null PaisID never
        /// match the join.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerTimeZoneRegion?RegionID={rID}", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.TimeZone[] ObtenerTimeZoneRegion(String rID)
        {
            var database = new DatabaseDataContext();
            try
            {
                return (from t in database.TimeZones
                        join arg in database.AgrupacionPaisesPorRegions
                        on t.PaisID equals arg.PaisID
                        where arg.RegionID == int.Parse(rID)
                        select new ZALLADOR.Objetos.TimeZone()
                        {
                            ID = t.ID,
                            Nombre = t.Nombre,
                            Tiempo = t.Tiempo,
                            PaisID = t.PaisID
                        }).ToArray();
            }
            catch (Exception e)
            {
                var warning = new Objetos.Error();
                warning.Code = 0;
                warning.Message = e.Message;
                throw new WebFaultException<Objetos.Error>(warning, HttpStatusCode.NoContent);
            }
            finally
            {
                database.Dispose();
            }
        }

        /// <summary>
        /// Creates a merchant configuration from JSON sent in the first form value. It returns the
        /// same object with the database-generated ID filled in.
        /// </summary>
        [WebInvoke(UriTemplate = "AgregarConfigurarComercio", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.ConfiguracionComercio AgregarConfigurarComercio(NameValueCollection nvc)
        {
            //nombre es la clave del colleccion de parámetro cuando la petición es Content-Type = application/x-www-form-urlencoded.
            var ConfiguracionComercioValue = nvc != null && nvc.HasKeys() ? nvc[0] : string.Empty;

            // This check runs before the context exists and outside the try, so the client
            // receives code 2001 with BadRequest rather than the generic fault.
            if (string.IsNullOrEmpty(ConfiguracionComercioValue))
                throw new WebFaultException<Objetos.Error>(new Objetos.Error() { Code = 2001, Message = "Faltó definir el parametro\u00A0(ConfiguracionComercio)." }, HttpStatusCode.BadRequest);

            var database = new DatabaseDataContext();
            try
            {

                var configElement = JsonConvert.DeserializeObject<ZALLADOR.Objetos.ConfiguracionComercio>(ConfiguracionComercioValue);
                // New merchants always start with StatusID 1 and PorDefecto false, whatever the
                // payload says.
                var comercio = new ZALLADOR.Model.ConfiguracionComercio()
                {
                    Descripcion = configElement.Descripcion,
                    Login = configElement.Login,
                    Password = configElement.Password,
                    StatusID = 1,
                    PorDefecto = false

                };

                if (configElement.Paises != null && configElement.Paises.Length > 0)
                {
                    foreach (var pais in configElement.Paises)
                    {
                        var paisEntity = new ZALLADOR.Model.ConfiguracionComercioPai()
                        {
                            PaisID = pais.PaisID,
                            StatusID = 1
                        };
                        // The children are added through the association, so the single
                        // SubmitChanges below inserts the parent and all country links, and the
                        // foreign key is filled in automatically.
                        comercio.ConfiguracionComercioPais.Add(paisEntity);
                    }

                }
                database.ConfiguracionComercios.InsertOnSubmit(comercio);
                database.SubmitChanges();
                // The generated identity is available only after SubmitChanges, which is why it is
                // copied back at this point.
                configElement.ID = comercio.ID;
                return configElement;

            }
            catch (Exception e)
            {
                var warning = new Objetos.Error();
                warning.Code = 0;
                warning.Message = e.Message;
                throw new WebFaultException<Objetos.Error>(warning, HttpStatusCode.NoContent);
            }
            finally
            {
                database.Dispose();
            }
        }

        /// <summary>
        /// Updates a merchant's fields and replaces its country list. The payload is JSON in the
        /// first form value, as in AgregarConfigurarComercio.
        /// </summary>
        [WebInvoke(UriTemplate = "ActualizarConfigurarComercio", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Boolean ActualizarConfigurarComercio(NameValueCollection nvc)
        {
            //nombre es la clave del colleccion de parámetro cuando la petición es Content-Type = application/x-www-form-urlencoded.
            var ConfiguracionComercioValue = nvc != null && nvc.HasKeys() ? nvc[0] : string.Empty;

            if (string.IsNullOrEmpty(ConfiguracionComercioValue))
                throw new WebFaultException<Objetos.Error>(new Objetos.Error() { Code = 2001, Message = "Faltó definir el parametro\u00A0(ConfiguracionComercio)." }, HttpStatusCode.BadRequest);

            var database = new DatabaseDataContext();

            try
            {
                var comercio = JsonConvert.DeserializeObject<ZALLADOR.Objetos.ConfiguracionComercio>(ConfiguracionComercioValue);

                // This throw is inside the try, so the catch below rewraps it: the client receives
                // Code 0 with this message and status NoContent, not code 2001 with BadRequest.
                // The same applies to the not-found check further down.
                if (comercio == null || comercio.ID == 0)
                {
                    throw new WebFaultException<Objetos.Error>(new Objetos.Error() { Code = 2001, Message = "ID de comercio no puede ser cero." }, HttpStatusCode.BadRequest);
                }

                var config = (from cc in database.ConfiguracionComercios
                              where cc.ID == comercio.ID
                              select cc).FirstOrDefault();

                if (config == null)
                {
                    throw new WebFaultException<Objetos.Error>(new Objetos.Error() { Code = 2001, Message = "ID de comercio no puede ser cero." }, HttpStatusCode.BadRequest);
                }
                config.Descripcion = comercio.Descripcion;
                config.Login = comercio.Login;
                config.Password = comercio.Password;
                // Unlike creation, the status is taken from the payload, so a client can change it
                // here.
                config.StatusID = comercio.StatusID;

                // No transaction surrounds these steps, so each SubmitChanges commits on its own.
                // A failure while inserting countries leaves the field updates and the deletions
                // in place.
                database.SubmitChanges();

                /*Eliminar paises seleccionados*/
                var oldCountries = (from ccp in database.ConfiguracionComercioPais
                                    where ccp.ConfiguracionComercioID == comercio.ID
                                    select ccp).ToList();
                if (oldCountries.Count > 0)
                {
                    // Every existing country link is removed before the new ones are inserted,
                    // giving replace-all semantics. An empty or missing Paises list leaves the
                    // merchant with no countries.
                    database.ConfiguracionComercioPais.DeleteAllOnSubmit(oldCountries);
                    database.SubmitChanges();
                }

                if (comercio.Paises != null && comercio.Paises.Length > 0)
                {
                    var countries = new List<ZALLADOR.Model.ConfiguracionComercioPai>();

                    foreach (var pais in comercio.Paises)
                    {
                        var paisEntity = new ZALLADOR.Model.ConfiguracionComercioPai()
                        {
                            PaisID = pais.PaisID,
                            StatusID = 1,
                            ConfiguracionComercioID = comercio.ID
                        };

                        countries.Add(paisEntity);
                    }

                    // The new links set ConfiguracionComercioID explicitly, because no parent
                    // entity object carries them as it does on creation.
                    database.ConfiguracionComercioPais.InsertAllOnSubmit(countries);
                    database.SubmitChanges();
                }

                return true;
            }
            catch (Exception e)
            {
                var warning = new Objetos.Error();
                warning.Code = 0;
                warning.Message = e.Message;
                throw new WebFaultException<Objetos.Error>(warning, HttpStatusCode.NoContent);
            }
            finally
            {
                database.Dispose();
            }
        }
    }
    #endregion
}
