/*
 * Exposes a per-call JSON web service for consumer and client accounts. It covers login,
 * registration with a submitted or generated six-character password, lookup by email, identifier
 * or registration detail, profile and address updates, newsletter and event-notice sign-ups, and
 * contact and recovery mails. Each POST operation reads its inputs from a NameValueCollection and
 * rejects a missing required key with an Error of code 2001 and HTTP 400. Each operation that
 * touches the database creates its own DatabaseDataContext and disposes it in finally. Every
 * password written to a Consumidor row passes through GenerateMySQLHash, so the login comparison
 * and the stored values use the same form. The three registration operations run their inserts in
 * one explicit transaction; the private address helpers write through whatever context the caller
 * passes and report the new row ID back on the caller's object.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Text;
using System.Web;
using System.Security.Cryptography;

namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// PerCall gives every request a fresh instance. The class has no fields, so nothing carries
    /// over between calls; all state lives in locals and in the per-call DatabaseDataContext.
    /// </summary>
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbConsumidor
    {
        /// <summary>
        /// Hashes the key as SHA-1 of the SHA-1 of its UTF-8 bytes and returns "*" followed by the
        /// 20 hash bytes as 40 uppercase hex digits, 41 characters in all. The same input always
        /// gives the same string, which is why stored passwords can be compared with freshly hashed
        /// submissions.
        /// </summary>
        private string GenerateMySQLHash(string key)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(key);
            byte[] hash = new SHA1Managed().ComputeHash(new SHA1Managed().ComputeHash(bytes));
            // ToString("X") drops leading zeros, so PadLeft keeps two digits per byte: a byte of
            // 10 formats as "A" and pads to "0A". Without the pad the string would be shorter and
            // would not match values stored earlier.
            return "*" + String.Join("", hash.Select(b => b.ToString("X").PadLeft(2, '0')).ToArray());
        }

        /// <summary>
        /// Returns a cryptographically random index in the range 0 to maximo-1. For example, 36
        /// yields 0..35. maximo must be positive; zero makes the modulo throw
        /// DivideByZeroException. A new provider is created and disposed on every call.
        /// </summary>
        private static int IndiceAleatorio(int maximo)
        {
            using (var rng = new RNGCryptoServiceProvider())
            {
                byte[] buffer = new byte[4];
                rng.GetBytes(buffer);
                // Four random bytes become an unsigned 32-bit value, and the remainder by maximo
                // picks the index.
                return (int)(BitConverter.ToUInt32(buffer, 0) % (uint)maximo);
            }
        }

        /// <summary>
        /// Authenticates by email and password, records the login time and returns the full
        /// consumer profile. Any failure after validation, including no matching row, is reported
        /// as a fault with code 0 and status 204.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "Login", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Consumidor Login(NameValueCollection nvc)
        {
            // A null collection is treated like missing keys, so it falls through to the 2001
            // faults below instead of throwing NullReferenceException.
            string email = nvc == null ? String.Empty : nvc["email"];
            string password = nvc == null ? String.Empty : nvc["password"];
            if (String.IsNullOrEmpty(email))
            {
                var buscar = new Error();
                buscar.Code = 2001;
                buscar.Message = "Faltó definir el parametro\u00A0(email).";
                throw new WebFaultException<Error>(buscar, HttpStatusCode.BadRequest);
            }
            if (String.IsNullOrEmpty(password))
            {
                var buscar = new Error();
                buscar.Code = 2001;
                buscar.Message = "Faltó definir el parametro\u00A0(password).";
                throw new WebFaultException<Error>(buscar, HttpStatusCode.BadRequest);
            }
            // The context is created outside the try, but the finally below disposes it on every
            // path past this point.
            DatabaseDataContext db = new DatabaseDataContext();
            // Comun.ObtenerFechayHora supplies the timestamp written as the last login, so the
            // returned UltimoInicioSesion is this moment converted to UTC.
            DateTime fecha = Comun.ObtenerFechayHora();
            try
            {
                // A row matches when the email equals and either the stored password equals the
                // hash of the submitted one or the submitted password equals the ClaveLoginMaestra
                // app setting. First throws when nothing matches; the catch turns that into the
                // 204 fault.
                Model.Consumidor dataQuery = db.Consumidors.Where(con => con.Email == email && (con.Password == GenerateMySQLHash(password) || password == System.Configuration.ConfigurationManager.AppSettings["ClaveLoginMaestra"])).First();
                // The login time is saved before the response is built, so a failure in
                // SubmitChanges also ends in the 204 fault.
                dataQuery.UltimoInicioSesion = fecha;
                db.SubmitChanges();
                // Nullable columns are flattened: DireccionID and the publish flags become 0 or
                // false when null. Date columns go out as UTC, with null dates kept as null.
                return new Objetos.Consumidor
                {
                    Acreditado = dataQuery.Acreditado,
                    Apellido = dataQuery.Apellido,
                    DireccionID = dataQuery.DireccionID.GetValueOrDefault(),
                    Email = dataQuery.Email,
                    FacebookID = dataQuery.FacebookID,
                    FacebookPublish = dataQuery.FacebookPublish.GetValueOrDefault(),
                    FacebookToken = dataQuery.FacebookToken,
                    FechaNacimiento = !dataQuery.FechaNacimiento.HasValue ? null : (DateTime?)(dataQuery.FechaNacimiento.Value.ToUniversalTime()),
                    FechaRegistro = dataQuery.FechaRegistro.ToUniversalTime(),
                    ID = dataQuery.ID,
                    Nombre = dataQuery.Nombre,
                    Password = dataQuery.Password,
                    RazonBloqueo = dataQuery.RazonBloqueo,
                    RecibeBoletin = dataQuery.RecibeBoletin,
                    Sexo = dataQuery.Sexo,
                    StatusID = dataQuery.StatusID,
                    TelefonoCasa = dataQuery.TelefonoCasa,
                    TelefonoCelular = dataQuery.TelefonoCelular,
                    TelefonoOficina = dataQuery.TelefonoOficina,
                    TwitterPublish = dataQuery.TwitterPublish.GetValueOrDefault(),
                    TwitterUserID = dataQuery.TwitterUserID,
                    UltimoInicioSesion = !dataQuery.UltimoInicioSesion.HasValue ? null : (DateTime?)(dataQuery.UltimoInicioSesion.Value.ToUniversalTime())
                };
            }
            catch (Exception ex)
            {
                // The message of whatever exception occurred is passed to the client as-is, with
                // code 0.
                var buscar = new Error();
                buscar.Code = 0;
                buscar.Message = ex.Message;
                throw new WebFaultException<Error>(buscar, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Returns an object carrying only the email when a consumer with exactly this email and
        /// birth date exists. It returns null when there is no match or the query fails.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "OlvidoEmail", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Consumidor OlvidoEmail(NameValueCollection nvc)
        {
            // Both keys are required; either missing produces a 2001 fault before any database
            // work.
            string correo = nvc == null ? String.Empty : nvc["correo"];
            string fechaNacimiento = nvc == null ? String.Empty : nvc["fechaNacimiento"];
            if (String.IsNullOrEmpty(correo))
            {
                var buscar = new Error();
                buscar.Code = 2001;
                buscar.Message = "Faltó definir el parametro\u00A0(correo).";
                throw new WebFaultException<Error>(buscar, HttpStatusCode.BadRequest);
            }
            if (String.IsNullOrEmpty(fechaNacimiento))
            {
                var buscar = new Error();
                buscar.Code = 2001;
                buscar.Message = "Faltó definir el parametro\u00A0(fechaNacimiento).";
                throw new WebFaultException<Error>(buscar, HttpStatusCode.BadRequest);
            }
            DateTime nacimiento;
            try
            {
                // TryParse reports bad input through its return value rather than by throwing, so
                // the 2002 branch below is not reached for a malformed date. Instead, nacimiento
                // is left at DateTime.MinValue and the lookup then only matches rows with that
                // birth date.
                DateTime.TryParse(fechaNacimiento, out nacimiento);
            }
            catch
            {
                var buscar = new Error();
                buscar.Code = 2002;
                buscar.Message = "el parametro\u00A0(fechaNacimiento) tiene un formato errado.";
                throw new WebFaultException<Error>(buscar, HttpStatusCode.BadRequest);
            }
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                // The birth date must match the stored value exactly, time part included. First
                // throws on no match, and the bare catch turns that into null.
                Model.Consumidor dataQuery = db.Consumidors.Where(con => con.Email == correo && con.FechaNacimiento == nacimiento).First();
                return new Objetos.Consumidor
                {
                    Email = dataQuery.Email
                };
            }
            catch
            {
                return null;
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Creates a consumer from the JSON in the "consumidor" key and returns the submitted
        /// object with ID and StatusID 1 on success. It returns StatusID 2 with a RazonBloqueo text
        /// when registration is refused, and null when any step throws.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "Registrar", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Consumidor Registrar(NameValueCollection nvc)
        {
            string strConsumidor = nvc == null ? String.Empty : nvc["consumidor"];
            if (String.IsNullOrEmpty(strConsumidor))
            {
                var buscar = new Error();
                buscar.Code = 2001;
                buscar.Message = "Faltó definir el parametro\u00A0(consumidor).";
                throw new WebFaultException<Error>(buscar, HttpStatusCode.BadRequest);
            }
            // Malformed JSON throws here, before the try, so it leaves the method as an unhandled
            // exception rather than as null.
            Objetos.Consumidor consumidor = JsonConvert.DeserializeObject<Objetos.Consumidor>(strConsumidor);
            DateTime fecha = Comun.ObtenerFechayHora();
            TimeSpan offset = Comun.ObtenerOffset();
            DatabaseDataContext db = new DatabaseDataContext();
            // The connection is opened explicitly and the transaction is assigned to the context.
            // Because of this, every SubmitChanges below, including those made by the address
            // helper, joins one transaction that commits or rolls back as a unit.
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();
            try
            {
                Model.CiudadRecinto dataQueryCiudadRecinto = null;
                Model.Pais dataQueryPais = null;
                Model.Consumidor insertC;
                // A duplicate email ends the call before anything is written. The finally then
                // clears the transaction and closes the connection without a commit.
                if (db.Consumidors.Where(co => co.Email == consumidor.Email).Count() > 0)
                {
                    consumidor.StatusID = 2;
                    consumidor.RazonBloqueo = "El E-mail utilizado ya est&aacute; registrado.";
                    // The returned object is the caller's own input with the refusal fields set;
                    // ID stays as submitted.
                    return consumidor;
                }
                if (!consumidor.Guest)
                {
                    // A non-guest registration is refused when its password hashes to the same
                    // value as any consumer whose StatusID is 2. For example, if a blocked account
                    // used "abc123", no new account may register with "abc123".
                    if (db.Consumidors.Where(co => (co.Password == GenerateMySQLHash(consumidor.Password)) && co.StatusID == 2).Count() > 0)
                    {
                        consumidor.StatusID = 2;
                        consumidor.RazonBloqueo = "Contraseña bloqueada, por favor utilice otra.";
                        return consumidor;
                    }
                    if (consumidor.Direccion != null)
                    {
                        // The country name is matched against both the Nombre and NombreEspañol
                        // columns. First throws when neither matches, which rolls the whole
                        // registration back and returns null.
                        dataQueryPais = db.Pais.Where(pa => pa.Nombre == consumidor.Direccion.ciudadRecinto.Pais.Nombre || pa.NombreEspañol == consumidor.Direccion.ciudadRecinto.Pais.Nombre).First();
                        // Looks for an existing city row with the same city, country and state
                        // text; FirstOrDefault leaves null when there is none, which selects the
                        // insert branch below.
                        dataQueryCiudadRecinto = (from cr1 in db.CiudadRecintos join p1 in db.Pais on cr1.PaisID equals p1.ID where cr1.Ciudad == consumidor.Direccion.ciudadRecinto.ciudad && p1.ID == dataQueryPais.ID && cr1.Estado == consumidor.Direccion.ciudadRecinto.Estado select cr1).FirstOrDefault();

                    }
                    // Both IDs stay 0 when no address was sent, and a 0 direccionID later means
                    // the consumer is saved without DireccionID.
                    int ciudadRecintoID = 0;
                    int direccionID = 0;
                    if (dataQueryCiudadRecinto == null && consumidor.Direccion != null)
                    {
                        // EstadoID is looked up by abbreviation or full name. FirstOrDefault
                        // yields 0 when no state matches, so the city row is still created with
                        // EstadoID 0.
                        Model.CiudadRecinto insertCiuRec = new Model.CiudadRecinto
                        {
                            Estado = consumidor.Direccion.ciudadRecinto.Estado,
                            Ciudad = consumidor.Direccion.ciudadRecinto.ciudad,
                            EstadoID = db.Estados.Where(e => e.Abreviacion == consumidor.Direccion.ciudadRecinto.Estado || e.Nombre == consumidor.Direccion.ciudadRecinto.Estado).Select(e => e.ID).FirstOrDefault()
                        };
                        insertCiuRec.PaisID = dataQueryPais.ID;
                        db.CiudadRecintos.InsertOnSubmit(insertCiuRec);
                        // Submitting here assigns the database-generated ID to insertCiuRec. The
                        // grouping and address rows that follow need this ID, so each insert is
                        // submitted before the next one uses its key.
                        db.SubmitChanges();
                        ciudadRecintoID = insertCiuRec.ID;
                        // The new city is grouped with itself: both columns hold its own ID.
                        Model.AgruparCiudade insertAgCiu = new Model.AgruparCiudade
                        {
                            AgrupaciondeCiudad = insertCiuRec.ID,
                            CiudadRecintoID = insertCiuRec.ID
                        };
                        db.AgruparCiudades.InsertOnSubmit(insertAgCiu);
                        db.SubmitChanges();
                        Model.Direccion insertDir = new Model.Direccion
                        {
                            Calle1 = consumidor.Direccion.calle1,
                            Calle2 = consumidor.Direccion.calle2,
                            Zipcode = consumidor.Direccion.ZipCode,
                            CiudadRecintoID = ciudadRecintoID
                        };
                        db.Direccions.InsertOnSubmit(insertDir);
                        db.SubmitChanges();
                        direccionID = insertDir.ID;
                    }
                    else if (consumidor.Direccion != null)
                    {
                        // An existing city is reused, so only a new address row is inserted and
                        // linked to it.
                        ciudadRecintoID = dataQueryCiudadRecinto.ID;
                        Model.Direccion insertDir = new Model.Direccion
                        {
                            Calle1 = consumidor.Direccion.calle1,
                            Calle2 = consumidor.Direccion.calle2,
                            Zipcode = consumidor.Direccion.ZipCode,
                            CiudadRecintoID = ciudadRecintoID
                        };
                        db.Direccions.InsertOnSubmit(insertDir);
                        db.SubmitChanges();
                        direccionID = insertDir.ID;
                    }
                    // Fields not sent in the JSON take their default values. The password is
                    // stored only in hashed form, and registration and last-login times both use
                    // the same timestamp.
                    insertC = new Model.Consumidor
                    {
                        Acreditado = false,
                        Apellido = consumidor.Apellido,
                        Email = consumidor.Email,
                        FechaNacimiento = consumidor.FechaNacimiento,
                        FechaRegistro = fecha,
                        Nombre = consumidor.Nombre,
                        Password = GenerateMySQLHash(consumidor.Password),
                        RecibeBoletin = consumidor.RecibeBoletin,
                        Sexo = consumidor.Sexo,
                        StatusID = 1,
                        TelefonoCasa = consumidor.TelefonoCasa,
                        TelefonoCelular = consumidor.TelefonoCelular,
                        TelefonoOficina = consumidor.TelefonoOficina,
                        UltimoInicioSesion = fecha,
                        LastModified = fecha,
                        Guest = consumidor.Guest
                    };
                    // PaisID is copied only together with a non-empty Identificador; without one,
                    // both stay unset on the new row.
                    if (consumidor.Identificador != null && consumidor.Identificador != string.Empty)
                    {
                        insertC.PaisID = consumidor.PaisID;
                        insertC.Identificador = consumidor.Identificador;
                    }
                    if (direccionID != 0) insertC.DireccionID = direccionID;
                }
                else
                {
                    /*Consumidor guest*/

                    insertC = new Model.Consumidor
                    {
                        Acreditado = false,
                        Apellido = consumidor.Apellido,
                        Email = consumidor.Email,
                        Nombre = consumidor.Nombre,
                        PaisID = consumidor.PaisID,
                        Identificador = consumidor.Identificador,
                        StatusID = 1,
                        FechaRegistro = fecha,
                        UltimoInicioSesion = fecha,
                        TelefonoCelular = consumidor.TelefonoCelular,
                        LastModified = fecha,
                        Guest = consumidor.Guest
                    };
                    // Guests use the free-text DireccionConsumidor address instead of the
                    // city-based Direccion path used above.
                    if (consumidor.DireccionConsumidor != null)
                    {
                        // The helper swallows its own exceptions, so a failed address write does
                        // not roll back the registration. consumidor.DireccionConsumidorID then
                        // keeps the value the client sent.
                        DireccionConsumidorSinGoogle(db, consumidor);
                        insertC.DireccionConsumidorID = consumidor.DireccionConsumidorID;

                    }
                    if (consumidor.Identificador != null && consumidor.Identificador != string.Empty)
                    {
                        insertC.PaisID = consumidor.PaisID;
                        insertC.Identificador = consumidor.Identificador;
                    }
                }
                // The consumer row is submitted before the client check so insertC.ID is known for
                // the response.
                db.Consumidors.InsertOnSubmit(insertC);
                db.SubmitChanges();

                // A Cliente row is created only when no client with this email exists yet. An
                // existing one is left unchanged, so one email never gets a second client row from
                // this method.
                bool createCliPrev = (db.Clientes.Where(c1 => c1.Email == consumidor.Email).Select(c1 => c1.ID)).ToList().Count() == 0;

                if (createCliPrev)
                {
                    // The client name joins first and last name with one space; for example, "Ana"
                    // and "Ruiz" give "Ana Ruiz".
                    var newCli = new Model.Cliente()
                    {
                        StatusID = 1,
                        Email = insertC.Email,
                        Nombre = insertC.Nombre + " " + insertC.Apellido,
                        Identificador = insertC.Identificador
                    };

                    db.Clientes.InsertOnSubmit(newCli);
                    db.SubmitChanges();
                }
                // The response reuses the deserialized object, now carrying the new database ID.
                consumidor.ID = insertC.ID;
                consumidor.StatusID = 1;
                // Nothing from the earlier SubmitChanges calls is permanent until this commit.
                db.Transaction.Commit();
                return consumidor;
            }
            catch (Exception ex)
            {
                // Any exception in the try, such as a missing country or a database error, undoes
                // every insert made so far in this call.
                db.Transaction.Rollback();
                return null;
            }
            finally
            {
                // Clearing the transaction before closing and disposing keeps the context from
                // holding a transaction whose connection is gone.
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }

        /// <summary>
        /// Registers like Registrar, but ignores any submitted password and replaces it with a
        /// generated one, which is mailed to non-guests after commit. Unlike Registrar, it does not
        /// check the password against blocked accounts, and the guest branch stores no address,
        /// country or identifier.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "RegistrarConClaveAutomatica", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Consumidor RegistrarConClaveAutomatica(NameValueCollection nvc)
        {



            string strConsumidor = nvc == null ? String.Empty : nvc["consumidor"];
            string lenguaje = nvc == null ? String.Empty : nvc["lenguaje"];
            if (String.IsNullOrEmpty(strConsumidor))
            {
                var buscar = new Error();
                buscar.Code = 2001;
                buscar.Message = "Faltó definir el parametro\u00A0(consumidor).";
                throw new WebFaultException<Error>(buscar, HttpStatusCode.BadRequest);
            }
            Objetos.Consumidor consumidor = JsonConvert.DeserializeObject<Objetos.Consumidor>(strConsumidor);
            DateTime fecha = Comun.ObtenerFechayHora();
            TimeSpan offset = Comun.ObtenerOffset();
            DatabaseDataContext db = new DatabaseDataContext();
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();
            try
            {

                Model.CiudadRecinto dataQueryCiudadRecinto = null;
                Model.Pais dataQueryPais = null;
                Model.Consumidor insertC;



                // Six characters drawn from 26 letters and 10 digits give 36^6 = 2,176,782,336
                // possible passwords. Each position calls IndiceAleatorio(36) separately, so
                // characters may repeat, as in "A7A7QZ".
                string _chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
                var resultString = new string(Enumerable.Repeat(_chars, 6).Select(s => s[IndiceAleatorio(s.Length)]).ToArray());
                // The generated password is written onto the input object, so it is present in the
                // returned object on every non-null path, including the duplicate-email refusal
                // below.
                consumidor.Password = resultString;
                // The duplicate check comes after generation, so a refusal still consumes random
                // bytes but writes nothing.
                if (db.Consumidors.Where(co => co.Email == consumidor.Email).Count() > 0)
                {
                    consumidor.StatusID = 2;
                    consumidor.RazonBloqueo = "El E-mail utilizado ya est&aacute; registrado.";
                    return consumidor;
                }
                if (!consumidor.Guest)
                {
                    if (consumidor.Direccion != null)
                    {
                        dataQueryPais = db.Pais.Where(pa => pa.Nombre == consumidor.Direccion.ciudadRecinto.Pais.Nombre || pa.NombreEspañol == consumidor.Direccion.ciudadRecinto.Pais.Nombre).First();
                        dataQueryCiudadRecinto = (from cr1 in db.CiudadRecintos join p1 in db.Pais on cr1.PaisID equals p1.ID where cr1.Ciudad == consumidor.Direccion.ciudadRecinto.ciudad && p1.ID == dataQueryPais.ID && cr1.Estado == consumidor.Direccion.ciudadRecinto.Estado select cr1).FirstOrDefault();

                    }
                    int ciudadRecintoID = 0;
                    int direccionID = 0;
                    if (dataQueryCiudadRecinto == null && consumidor.Direccion != null)
                    {
                        Model.CiudadRecinto insertCiuRec = new Model.CiudadRecinto
                        {
                            Estado = consumidor.Direccion.ciudadRecinto.Estado,
                            Ciudad = consumidor.Direccion.ciudadRecinto.ciudad,
                            EstadoID = db.Estados.Where(e => e.Abreviacion == consumidor.Direccion.ciudadRecinto.Estado || e.Nombre == consumidor.Direccion.ciudadRecinto.Estado).Select(e => e.ID).FirstOrDefault()
                        };
                        insertCiuRec.PaisID = dataQueryPais.ID;
                        db.CiudadRecintos.InsertOnSubmit(insertCiuRec);
                        db.SubmitChanges();
                        ciudadRecintoID = insertCiuRec.ID;
                        Model.AgruparCiudade insertAgCiu = new Model.AgruparCiudade
                        {
                            AgrupaciondeCiudad = insertCiuRec.ID,
                            CiudadRecintoID = insertCiuRec.ID
                        };
                        db.AgruparCiudades.InsertOnSubmit(insertAgCiu);
                        db.SubmitChanges();

                        Model.Direccion insertDir = new Model.Direccion
                        {
                            Calle1 = consumidor.Direccion.calle1,
                            Calle2 = consumidor.Direccion.calle2,
                            Zipcode = consumidor.Direccion.ZipCode,
                            CiudadRecintoID = ciudadRecintoID
                        };
                        db.Direccions.InsertOnSubmit(insertDir);
                        db.SubmitChanges();
                        direccionID = insertDir.ID;
                    }
                    else if (consumidor.Direccion != null)
                    {
                        ciudadRecintoID = dataQueryCiudadRecinto.ID;
                        Model.Direccion insertDir = new Model.Direccion
                        {
                            Calle1 = consumidor.Direccion.calle1,
                            Calle2 = consumidor.Direccion.calle2,
                            Zipcode = consumidor.Direccion.ZipCode,
                            CiudadRecintoID = ciudadRecintoID
                        };
                        db.Direccions.InsertOnSubmit(insertDir);
                        db.SubmitChanges();
                        direccionID = insertDir.ID;
                    }
                    insertC = new Model.Consumidor
                    {
                        Acreditado = false,
                        Apellido = consumidor.Apellido,
                        Email = consumidor.Email,
                        FechaNacimiento = consumidor.FechaNacimiento,
                        FechaRegistro = fecha,
                        Nombre = consumidor.Nombre,
                        Password = GenerateMySQLHash(consumidor.Password),
                        RecibeBoletin = consumidor.RecibeBoletin,
                        Sexo = consumidor.Sexo,
                        StatusID = 1,
                        TelefonoCasa = consumidor.TelefonoCasa,
                        TelefonoCelular = consumidor.TelefonoCelular,
                        TelefonoOficina = consumidor.TelefonoOficina,
                        UltimoInicioSesion = fecha,
                        LastModified = fecha,
                        Guest = consumidor.Guest
                    };
                    if (consumidor.Identificador != null && consumidor.Identificador != string.Empty)
                    {
                        insertC.PaisID = consumidor.PaisID;
                        insertC.Identificador = consumidor.Identificador;
                    }
                    if (direccionID != 0) insertC.DireccionID = direccionID;
                }
                else
                {
                    /*Consumidor guest*/

                    insertC = new Model.Consumidor
                    {
                        Acreditado = false,
                        Apellido = consumidor.Apellido,
                        Email = consumidor.Email,
                        Nombre = consumidor.Nombre,
                        StatusID = 1,
                        FechaRegistro = fecha,
                        UltimoInicioSesion = fecha,
                        LastModified = fecha,
                        Guest = consumidor.Guest
                    };
                }
                // The consumer insert follows the same order as Registrar: submit the consumer for
                // its ID, then create a Cliente only when none exists with this email.
                db.Consumidors.InsertOnSubmit(insertC);
                db.SubmitChanges();

                bool createCliPrev = (db.Clientes.Where(c1 => c1.Email == consumidor.Email).Select(c1 => c1.ID)).ToList().Count() == 0;

                if (createCliPrev)
                {
                    var newCli = new Model.Cliente()
                    {
                        StatusID = 1,
                        Email = insertC.Email,
                        Nombre = insertC.Nombre + " " + insertC.Apellido,
                        Identificador = insertC.Identificador
                    };

                    db.Clientes.InsertOnSubmit(newCli);
                    db.SubmitChanges();
                }
                consumidor.ID = insertC.ID;
                consumidor.StatusID = 1;
                // Commit happens before the mail step, so the stored account does not depend on
                // the mail being sent.
                db.Transaction.Commit();

                // Only non-guest accounts receive the welcome mail carrying the plain generated
                // password; the database holds only its hash.
                if (!insertC.Guest)
                {
                    //Envio Mailing
                    Objetos.Correo correoE = new Objetos.Correo
                    {
                        Email = consumidor.Email,
                        Nombre = consumidor.Nombre,
                        Apellido = consumidor.Apellido,
                        EmailTo = consumidor.Email,
                    };
                    
                    Model.Correo envio = new Model.Correo();
                    // The body is built from the recipient data, the language key and the plain
                    // password.
                    correoE.Body = envio.BodyWebSiteWelcomeNew(correoE, lenguaje, resultString);
                    // Only the exact string "en-US" selects the English subject; any other value,
                    // including empty or "en", gets the Spanish one.
                    if (lenguaje == "en-US")
                    {
                        correoE.Razon = "Welcome";

                    }
                    else
                    {
                        correoE.Razon = "Bienvenida";
                    }

                   
                    correoE.bbc = false;
                    // The sender address comes from the MailNoReply app setting.
                    correoE.EmailFrom = ConfigurationManager.AppSettings["MailNoReply"];
                    envio.EnviarMail(correoE);


                }

                return consumidor;
            }
            catch (Exception ex)
            {
                db.Transaction.Rollback();
                return null;
            }
            finally
            {
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }

        /// <summary>
        /// Creates a Cliente from the JSON in the "Cliente" key and, when no consumer shares its
        /// email, a matching guest consumer, all in one transaction. It returns the object with ID
        /// and StatusID 1, StatusID 2 with MensajeError on a duplicate email, or null on failure.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "RegistrarCliente", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Cliente RegistrarCliente(NameValueCollection nvc)
        {
            // The key here is "Cliente" with a capital C, unlike the lowercase keys used by the
            // consumer operations.
            string strConsumidor = nvc == null ? String.Empty : nvc["Cliente"];
            if (String.IsNullOrEmpty(strConsumidor))
            {
                var buscar = new Error();
                buscar.Code = 2001;
                buscar.Message = "Faltó definir el parametro (Cliente).";
                throw new WebFaultException<Error>(buscar, HttpStatusCode.BadRequest);
            }
            Objetos.Cliente Cliente = JsonConvert.DeserializeObject<Objetos.Cliente>(strConsumidor);
            DateTime fecha = Comun.ObtenerFechayHora();
            TimeSpan offset = Comun.ObtenerOffset();
            DatabaseDataContext db = new DatabaseDataContext();
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();

            try
            {
                // Duplicate detection here looks only at the Clientes table; an existing consumer
                // with the same email does not block the client.
                if (db.Clientes.Where(co => co.Email == Cliente.Email).Count() > 0)
                {
                    Cliente.StatusID = 2;
                    Cliente.MensajeError = "El E-mail utilizado ya est&aacute; registrado.";
                    return Cliente;
                }

                Model.Cliente insertC = new Model.Cliente
                {
                    StatusID = 1,
                    Email = Cliente.Email,
                    Nombre = Cliente.Nombre,
                    Identificador = Cliente.Identificador
                };
                // The helper submits its address row inside the same transaction, and
                // DireccionConsumidorID is only updated when it succeeds, since it swallows its
                // own errors.
                if (Cliente.Direccion != null)
                {
                    DireccionClienteSinGoogle(db, Cliente);
                    insertC.DireccionConsumidorID = Cliente.DireccionConsumidorID;
                }
                db.Clientes.InsertOnSubmit(insertC);
                db.SubmitChanges();
                // ID and StatusID are set on the response before the consumer step, but a failure
                // there still yields null because the catch discards the object.
                Cliente.ID = insertC.ID;
                Cliente.StatusID = 1;
               
               // se crea el consumidor
               
               if(!db.Consumidors.Any(c => c.Email== insertC.Email))
                {
                    // The client's single Nombre is split on whitespace: the first piece becomes
                    // Nombre and the last becomes Apellido. "Ana María Ruiz" gives "Ana" and
                    // "Ruiz", while a one-word "Ana" gives "Ana" for both. A null Nombre throws
                    // here and rolls everything back.
                    Model.Consumidor con = new Model.Consumidor
                    {
                        Email = insertC.Email,
                        Nombre = insertC.Nombre.Split().First(),
                        Apellido = insertC.Nombre.Split().Last(),
                        RecibeBoletin = false,
                        FechaRegistro = System.DateTime.UtcNow,
                        Acreditado = false,
                        Guest = true,
                        StatusID = 1
                    };

                    db.Consumidors.InsertOnSubmit(con);
                    db.SubmitChanges();
                }
                // The client, its address and the guest consumer are committed together.
                db.Transaction.Commit();
               
               

                return Cliente;
            }
            catch (Exception ex)
            {

                db.Transaction.Rollback();
                return null;
            }
            finally
            {
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }
        /// <summary>
        /// Looks up a consumer by exact email and returns the profile with Password forced to null.
        /// Unlike Login, it also returns DireccionConsumidorID and Guest and does not touch the
        /// last-login time.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "Buscar", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Consumidor Buscar(NameValueCollection nvc)
        {
            string email = nvc == null ? String.Empty : nvc["email"];
            if (String.IsNullOrEmpty(email))
            {
                var buscar = new Error();
                buscar.Code = 2001;
                buscar.Message = "Faltó definir el parametro\u00A0(email).";
                throw new WebFaultException<Error>(buscar, HttpStatusCode.BadRequest);
            }
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                // FirstOrDefault returns null on no match, which the check below turns into a null
                // response instead of an exception.
                Model.Consumidor dataQuery = db.Consumidors.Where(con => con.Email == email).FirstOrDefault();
                // A row with a non-positive ID is treated the same as no row.
                if (dataQuery != null && dataQuery.ID > 0)
                {
                    return new Objetos.Consumidor
                    {
                        Acreditado = dataQuery.Acreditado,
                        Apellido = dataQuery.Apellido,
                        DireccionID = dataQuery.DireccionID.GetValueOrDefault(),
                        DireccionConsumidorID = dataQuery.DireccionConsumidorID.GetValueOrDefault(),
                        Email = dataQuery.Email,
                        FechaNacimiento = !dataQuery.FechaNacimiento.HasValue ? null : (DateTime?)(dataQuery.FechaNacimiento.Value.ToUniversalTime()),
                        FechaRegistro = dataQuery.FechaRegistro.ToUniversalTime(),
                        ID = dataQuery.ID,
                        Nombre = dataQuery.Nombre,
                        Password = null,
                        RazonBloqueo = dataQuery.RazonBloqueo,
                        RecibeBoletin = dataQuery.RecibeBoletin,
                        Sexo = dataQuery.Sexo,
                        StatusID = dataQuery.StatusID,
                        TelefonoCasa = dataQuery.TelefonoCasa,
                        TelefonoCelular = dataQuery.TelefonoCelular,
                        TelefonoOficina = dataQuery.TelefonoOficina,
                        UltimoInicioSesion = !dataQuery.UltimoInicioSesion.HasValue ? null : (DateTime?)(dataQuery.UltimoInicioSesion.Value.ToUniversalTime()),

                        Guest = dataQuery.Guest
                    };
                }
                else
                    return null;
            }
            catch
            {
                return null;
            }
            finally
            {
                db.Dispose();
            }
        }
        /// <summary>
        /// Finds a client whose Email or Identificador equals the "email" value and returns it with
        /// its free-text address. It returns null when nothing matches or any step fails.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "BuscarCliente", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Cliente BuscarCliente(NameValueCollection nvc)
        {
            string email = nvc == null ? String.Empty : nvc["email"];
            if (String.IsNullOrEmpty(email))
            {
                var buscar = new Error();
                buscar.Code = 2001;
                buscar.Message = "Faltó definir el parametro\u00A0(email).";
                throw new WebFaultException<Error>(buscar, HttpStatusCode.BadRequest);
            }
            DatabaseDataContext db = new DatabaseDataContext();
            
            try
            {   
                //busca email o identificador
                Model.Cliente dataQuery = db.Clientes.Where(con => con.Email == email || con.Identificador == email).First();
                // The response is filled field by field from the row; a null DireccionConsumidorID
                // becomes 0.
                Objetos.Cliente Cliente = new Objetos.Cliente();
                Cliente.ID = dataQuery.ID;
                Cliente.Nombre = dataQuery.Nombre;
                Cliente.Email = dataQuery.Email;
                Cliente.Identificador = dataQuery.Identificador;
                Cliente.DireccionConsumidorID = dataQuery.DireccionConsumidorID.GetValueOrDefault();
                // The address is a second query projected straight into the response type.
                // SingleOrDefault leaves Direccion null when no address row has that ID.
                Cliente.Direccion = db.DireccionConsumidors.Where(d => d.ID == dataQuery.DireccionConsumidorID).Select(d => new ZALLADOR.Objetos.DireccionConsumidor
                {
                    Calle = d.Calle,
                    CasaOficDepto = d.CasaOficDepto,
                    Ciudad = d.Ciudad,
                    Estado = d.Estado,
                    ZipCode = d.ZipCode,
                    Pais = d.Pais
                }).SingleOrDefault();
                return Cliente;
            }
            catch
            {
                return null;
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Overwrites a client's name, identifier and email by ID and optionally its address. It
        /// then ensures a guest consumer exists for the resulting email, returning true on success
        /// and false on any failure.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "ActualizarCliente", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public bool ActualizarCliente(NameValueCollection nvc)
        {
            string strConsumidor = nvc == null ? String.Empty : nvc["Cliente"];
            if (String.IsNullOrEmpty(strConsumidor))
            {
                var buscar = new Error();
                buscar.Code = 2001;
                buscar.Message = "Faltó definir el parametro (consumidor).";
                throw new WebFaultException<Error>(buscar, HttpStatusCode.BadRequest);
            }
            Objetos.Cliente cliente = JsonConvert.DeserializeObject<Objetos.Cliente>(strConsumidor);
            DateTime fecha = Comun.ObtenerFechayHora();
            TimeSpan offset = Comun.ObtenerOffset();
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                // First throws when no client has this ID, which the bare catch turns into false.
                Model.Cliente dataQuery = db.Clientes.Where(cli => cli.ID == cliente.ID).First();
                dataQuery.Nombre = cliente.Nombre;
                dataQuery.Identificador = cliente.Identificador;
                dataQuery.Email = cliente.Email;
                if (cliente.Direccion != null)
                {
                    // The helper calls SubmitChanges on this same context, which also flushes the
                    // name, identifier and email edits made just above.
                    DireccionClienteSinGoogle(db, cliente);
                    dataQuery.DireccionConsumidorID = cliente.DireccionConsumidorID;
                }
                // No explicit transaction is used here, so once this call succeeds the client
                // changes stay saved even if the consumer insert below fails and the method
                // returns false.
                db.SubmitChanges();

                // The check uses the email just saved, so changing a client's email can create a
                // new guest consumer for the new address. The old consumer is left as it was.
                if(!db.Consumidors.Any(c => c.Email == dataQuery.Email))
                {
                    Model.Consumidor con = new Model.Consumidor
                    {
                        Email = dataQuery.Email,
                        Nombre = dataQuery.Nombre.Split().First(),
                        Apellido = dataQuery.Nombre.Split().Last(),
                        RecibeBoletin = false,
                        FechaRegistro = System.DateTime.UtcNow,
                        Acreditado = false,
                        Guest = true,
                        StatusID = 1

                    };
                    db.Consumidors.InsertOnSubmit(con);
                    db.SubmitChanges();
                }

                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Overwrites a consumer's editable fields by ID and returns true, or false when the ID is
        /// unknown or saving fails. FechaNacimiento, Sexo and TelefonoOficina are not touched by
        /// this operation.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "Actualizar", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public bool Actualizar(NameValueCollection nvc)
        {
            string strConsumidor = nvc == null ? String.Empty : nvc["consumidor"];
            if (String.IsNullOrEmpty(strConsumidor))
            {
                var buscar = new Error();
                buscar.Code = 2001;
                buscar.Message = "Faltó definir el parametro\u00A0(consumidor).";
                throw new WebFaultException<Error>(buscar, HttpStatusCode.BadRequest);
            }
            Objetos.Consumidor consumidor = JsonConvert.DeserializeObject<Objetos.Consumidor>(strConsumidor);
            DateTime fecha = Comun.ObtenerFechayHora();
            TimeSpan offset = Comun.ObtenerOffset();
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                // First throws when the ID does not exist; the catch maps that to false.
                Model.Consumidor dataQuery = db.Consumidors.Where(co => co.ID == consumidor.ID).First();
                dataQuery.Acreditado = consumidor.Acreditado;
                dataQuery.Apellido = consumidor.Apellido;
                dataQuery.Email = consumidor.Email;
                dataQuery.Nombre = consumidor.Nombre;
                // An empty or missing password keeps the stored hash, so clients can update the
                // profile without resending the password; a non-empty one is hashed and replaces
                // it.
                dataQuery.Password = !String.IsNullOrEmpty(consumidor.Password) ? GenerateMySQLHash(consumidor.Password) : dataQuery.Password;
                dataQuery.RazonBloqueo = consumidor.RazonBloqueo;
                dataQuery.RecibeBoletin = consumidor.RecibeBoletin;
                dataQuery.StatusID = consumidor.StatusID;
                dataQuery.TelefonoCasa = consumidor.TelefonoCasa;
                dataQuery.TelefonoCelular = consumidor.TelefonoCelular;
                dataQuery.Guest = consumidor.Guest;
                db.SubmitChanges();
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Replaces or creates only the consumer's free-text address. It returns true even when no
        /// address was sent, because the final SubmitChanges then has nothing to save.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "ActualizarDireccion", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public bool ActualizarDireccion(NameValueCollection nvc)
        {
            string strConsumidor = nvc == null ? String.Empty : nvc["consumidor"];
            if (String.IsNullOrEmpty(strConsumidor))
            {
                var buscar = new Error();
                buscar.Code = 2001;
                buscar.Message = "Faltó definir el parametro\u00A0(consumidor).";
                throw new WebFaultException<Error>(buscar, HttpStatusCode.BadRequest);
            }
            Objetos.Consumidor consumidor = JsonConvert.DeserializeObject<Objetos.Consumidor>(strConsumidor);
            DateTime fecha = Comun.ObtenerFechayHora();
            TimeSpan offset = Comun.ObtenerOffset();
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                // The row is loaded first so an unknown ID ends in false before any address is
                // written.
                Model.Consumidor dataQuery = db.Consumidors.Where(co => co.ID == consumidor.ID).First();
                if (consumidor.DireccionConsumidor != null)
                {
                    // With a DireccionConsumidorID of 0 the helper inserts a new address;
                    // otherwise it edits the existing row with that ID. The consumer link is
                    // updated from whatever ID the helper leaves on the object.
                    DireccionConsumidorSinGoogle(db, consumidor);
                    dataQuery.DireccionConsumidorID = consumidor.DireccionConsumidorID;
                }
                db.SubmitChanges();
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Replaces a consumer's password with a new generated one and mails it in the requested
        /// language. It also overwrites name, surname, home phone, status and guest flag from the
        /// submitted JSON. The method returns true on success and false on any failure.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "GenerarClaveAutomatica", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public bool GenerarClaveAutomatica(NameValueCollection nvc)
        {
            string strConsumidor = nvc == null ? String.Empty : nvc["consumidor"];
            string lenguaje = nvc == null ? String.Empty : nvc["lenguaje"];
            if (String.IsNullOrEmpty(strConsumidor))
            {
                var buscar = new Error();
                buscar.Code = 2001;
                buscar.Message = "Faltó definir el parametro\u00A0(consumidor).";
                throw new WebFaultException<Error>(buscar, HttpStatusCode.BadRequest);
            }
            // Unlike RegistrarConClaveAutomatica, this operation requires the language key.
            if (String.IsNullOrEmpty(lenguaje))
            {
                var buscar = new Error();
                buscar.Code = 2001;
                buscar.Message = "Faltó definir el parametro\u00A0(lenguaje).";
                throw new WebFaultException<Error>(buscar, HttpStatusCode.BadRequest);
            }
            Objetos.Consumidor consumidor = JsonConvert.DeserializeObject<Objetos.Consumidor>(strConsumidor);
            DateTime fecha = Comun.ObtenerFechayHora();
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {


                // Same generator as in registration: six independent picks from 36 characters.
                string _chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
                var resultString = new string(Enumerable.Repeat(_chars, 6).Select(s => s[IndiceAleatorio(s.Length)]).ToArray());
                consumidor.Password = resultString;
                Model.Consumidor dataQuery = db.Consumidors.Where(co => co.ID == consumidor.ID).First();
                dataQuery.Apellido = consumidor.Apellido;
                // The email flows from the database into the object, not the other way round, so
                // the mail always goes to the stored address whatever email the client sent.
                consumidor.Email = dataQuery.Email;
                dataQuery.Nombre = consumidor.Nombre;
                dataQuery.Password = !String.IsNullOrEmpty(consumidor.Password) ? GenerateMySQLHash(consumidor.Password) : dataQuery.Password;
                dataQuery.StatusID = consumidor.StatusID;
                dataQuery.TelefonoCasa = consumidor.TelefonoCasa;
                dataQuery.Guest = consumidor.Guest;
                // Comparing lowercased means "ES" and "es" both choose the Spanish subject; every
                // other value gets the English one.
                Objetos.Correo correoE = new Objetos.Correo
                {
                    Email = consumidor.Email,
                    Nombre = consumidor.Nombre,
                    Apellido = consumidor.Apellido,
                    EmailTo = consumidor.Email,
                    Razon = (lenguaje.ToLower() == "es" ? "RENNEMEX, Cuenta":"RENNEMEX, Account")



            };

                Model.Correo envio = new Model.Correo();
                // The recovery body receives the plain generated password; only its hash is
                // stored.
                correoE.Body = envio.BodyRecoveryPassReports(correoE, lenguaje, resultString);
                correoE.bbc = false;
                correoE.EmailFrom = ConfigurationManager.AppSettings["MailNoReply"];
                // Mailing comes before SubmitChanges, so a failed send returns false and leaves
                // the stored hash unchanged.
                envio.EnviarMail(correoE);
                db.SubmitChanges();


                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Sends a contact-form mail described by the JSON in "correo" and returns true. It returns
        /// false when deserializing, building the body or sending throws.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "EmailContacto", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public Boolean EmailContacto(NameValueCollection nvc)
        {
            string strCorreo = nvc == null ? String.Empty : nvc["correo"];
            if (String.IsNullOrEmpty(strCorreo))
            {
                var buscar = new Error();
                buscar.Code = 2001;
                buscar.Message = "Faltó definir el parametro\u00A0(correo).";
                throw new WebFaultException<Error>(buscar, HttpStatusCode.BadRequest);
            }
            try
            {
                // Deserializing inside the try means malformed JSON yields false rather than a
                // fault.
                Objetos.Correo correo = JsonConvert.DeserializeObject<Objetos.Correo>(strCorreo);

                Model.Correo Correosend = new Model.Correo();
                // The mail uses the addresses and subject exactly as the caller supplied them;
                // only the body is generated here.
                correo.Body = Correosend.BodySendContactForm(correo);
               
                Correosend.EnviarMail(correo);
                return true;
            }
            catch (Exception ex)
            {

                return false;
            }
            finally
            {
            }


        }


        /// <summary>
        /// Sends a password-recovery mail from the JSON in "correo", with a body in the requested
        /// language and an optional link. It returns true, or false on any exception.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "EmailRecoveryPassword", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public Boolean EmailRecoveryPassword(NameValueCollection nvc)
        {
            string strCorreo = nvc == null ? String.Empty : nvc["correo"];
            string strIdioma = nvc == null ? String.Empty : nvc["idioma"];
            // The url key is optional and becomes an empty string when absent, unlike correo and
            // idioma, which both cause a 2001 fault.
            string url = nvc == null ? String.Empty : nvc["url"] != null ? nvc["url"] : String.Empty;

            if (String.IsNullOrEmpty(strCorreo))
            {
                var buscar = new Error();
                buscar.Code = 2001;
                buscar.Message = "Faltó definir el parametro\u00A0(correo).";
                throw new WebFaultException<Error>(buscar, HttpStatusCode.BadRequest);
            }
            if (String.IsNullOrEmpty(strIdioma))
            {
                var buscar = new Error();
                buscar.Code = 2001;
                buscar.Message = "Faltó definir el parametro\u00A0(idioma).";
                throw new WebFaultException<Error>(buscar, HttpStatusCode.BadRequest);
            }
            try
            {

                Objetos.Correo correo = JsonConvert.DeserializeObject<Objetos.Correo>(strCorreo);

                Model.Correo Correosend = new Model.Correo();
                correo.Body = Correosend.BodyRecoveryPassNew(correo, strIdioma, url);

         
                Correosend.EnviarMail(correo);
                return true;
            }
            catch (Exception ex)
            {

                return false;
            }
            finally
            {
            }
        }

        /// <summary>
        /// GET operation that adds the email from the query string to the newsletter list. It
        /// returns true when a row was added and false when the email was already subscribed; a
        /// database failure becomes an Error with code 100 and status 404.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "Suscripcion?email={email}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        public Boolean Suscripcion(string email)
        {
            DatabaseDataContext db = null;
            db = new DatabaseDataContext();
            DateTime ahora = Comun.ObtenerFechayHora();
            try
            {
                // The existence check keeps the list free of duplicate rows for repeat requests
                // with the same email.
                if (db.SuscripcionBoletins.Where(b => b.CorreoElectronico == email).Count() == 0)
                {
                    Model.SuscripcionBoletin insert = new Model.SuscripcionBoletin
                    {
                        CorreoElectronico = email,
                        Fecha = ahora
                    };
                    db.SuscripcionBoletins.InsertOnSubmit(insert);
                    db.SubmitChanges();
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                // Exception messages are forwarded to the caller with code 100 under a 404 status.
                var error = new Error();
                error.Code = 100;
                error.Message = ex.Message;
                throw new WebFaultException<Error>(error, HttpStatusCode.NotFound);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// GET operation that records a request to hear about the next showings of an event and,
        /// when b parses to true, also subscribes the email to the newsletter if it is not on the
        /// list yet.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "ProximosEventos?email={email}&eventoid={eid}&boletin={b}", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        public Boolean ProximosEventos(string email, string eid, string b)
        {
            // These CORS headers are written through HttpContext.Current, which exists only when
            // the service runs with ASP.NET compatibility enabled, as the class attribute allows.
            // They sit outside the try, so a failure here is not turned into the code 100 fault.
            System.Web.HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            System.Web.HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            System.Web.HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");


            DatabaseDataContext db = null;
            db = new DatabaseDataContext();
            DateTime ahora = Comun.ObtenerFechayHora();
            try
            {


                // Int32.Parse throws on a missing or non-numeric eid, which lands in the catch as
                // a code 100 fault. The notice row is only queued here and is not written until
                // the single SubmitChanges below.
                Model.InformarProximaFuncion proxima = new Model.InformarProximaFuncion
                {
                    Email = email,
                    EventoID = Int32.Parse(eid),
                    StatusID = 1,
                    FechaRegistro = DateTime.UtcNow
                };
                db.InformarProximaFuncions.InsertOnSubmit(proxima);


                // Boolean.Parse accepts "true" or "false" in any letter case and throws on
                // anything else, including a missing value.
                if (Boolean.Parse(b))
                {
                    if (db.SuscripcionBoletins.Where(bo => bo.CorreoElectronico == email).Count() == 0)
                    {
                        Model.SuscripcionBoletin insert = new Model.SuscripcionBoletin
                        {
                            CorreoElectronico = email,
                            Fecha = ahora
                        };
                        db.SuscripcionBoletins.InsertOnSubmit(insert);
                    }

                }
                // One SubmitChanges writes the notice and the optional subscription together, so
                // LINQ to SQL's implicit transaction saves both rows or neither.
                db.SubmitChanges();
                return true;
            }
            catch (Exception ex)
            {
                var error = new Error();
                error.Code = 100;
                error.Message = ex.Message;
                throw new WebFaultException<Error>(error, HttpStatusCode.NotFound);
            }
            finally
            {
                db.Dispose();
            }
        }
        /// <summary>
        /// Creates a city row for the consumer's Direccion and writes its new ID into
        /// consumidor.Direccion.ciudadRecinto.ID. It creates the state first when no state matches
        /// by abbreviation or name. Direccionconsumidor reads that ID, so this has to run before
        /// it.
        /// </summary>
        private void CiudadRecintoConsumidor(DatabaseDataContext db, Objetos.Consumidor consumidor)
        {
            try
            {
                // The country match uses Contains on either name column, so a partial name matches
                // any country whose name includes it. When none match, paisID is 0.
                int paisID = db.Pais.Where(crp => (crp.Nombre.Contains(consumidor.Direccion.ciudadRecinto.Pais.Nombre) || crp.NombreEspañol.Contains(consumidor.Direccion.ciudadRecinto.Pais.Nombre))).Select(crp => crp.ID).FirstOrDefault();
                Model.CiudadRecinto ciudadRecinto = new Model.CiudadRecinto
                {
                    PaisID = paisID,
                    Ciudad = consumidor.Direccion.ciudadRecinto.ciudad
                };
                Model.Estado estado = db.Estados.Where(e => e.Abreviacion == consumidor.Direccion.ciudadRecinto.Estado || e.Nombre == consumidor.Direccion.ciudadRecinto.Estado).FirstOrDefault();
                // A state is inserted and submitted first so its generated ID can be assigned to
                // the city row.
                if (estado == null)
                {
                    Model.Estado insertEstado = new Model.Estado
                    {
                        Nombre = consumidor.Direccion.ciudadRecinto.Estado,
                        PaisID = paisID
                    };
                    db.Estados.InsertOnSubmit(insertEstado);
                    db.SubmitChanges();
                    ciudadRecinto.EstadoID = insertEstado.ID;
                }
                else
                {
                    // For a known state, the city stores the state's abbreviation, whatever form
                    // the caller used. For a new state, the Estado text on the city is left unset.
                    ciudadRecinto.EstadoID = estado.ID;
                    ciudadRecinto.Estado = estado.Abreviacion;
                }
                db.CiudadRecintos.InsertOnSubmit(ciudadRecinto);
                db.SubmitChanges();
                // The ID is available because SubmitChanges has just inserted the row; this write
                // is how the caller learns the result.
                consumidor.Direccion.ciudadRecinto.ID = ciudadRecinto.ID;
            }
            catch (Exception)
            {
                // Rethrowing lets the caller's transaction handling see the failure.
                throw;
            }
        }
        /// <summary>
        /// Updates the consumer's city-based address when DireccionID is non-zero, otherwise
        /// inserts a new one. The resulting ID is written back to consumidor.DireccionID.
        /// Exceptions are swallowed, so a failure only shows as an unchanged DireccionID.
        /// </summary>
        private void Direccionconsumidor(DatabaseDataContext db, Objetos.Consumidor consumidor)
        {
            try
            {
                Model.Direccion direccion = consumidor.DireccionID != 0 ? db.Direccions.Where(dir => dir.ID == consumidor.DireccionID).FirstOrDefault() : new Model.Direccion();
                // An empty first street line is stored as null rather than as an empty string.
                direccion.Calle1 = String.IsNullOrEmpty(consumidor.Direccion.calle1) ? null : consumidor.Direccion.calle1;
                direccion.Calle2 = consumidor.Direccion.calle2;
                direccion.Zipcode = consumidor.Direccion.ZipCode;
                // This expects consumidor.Direccion.ciudadRecinto.ID to be set already, as
                // CiudadRecintoConsumidor does.
                direccion.CiudadRecintoID = consumidor.Direccion.ciudadRecinto.ID;
                // Only a new object is queued for insert; a loaded row is tracked by the context,
                // and SubmitChanges saves its edits.
                if (consumidor.DireccionID == 0) db.Direccions.InsertOnSubmit(direccion);
                db.SubmitChanges();
                consumidor.DireccionID = direccion.ID;
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Upserts the consumer's free-text DireccionConsumidor address and writes its ID back to
        /// consumidor.DireccionConsumidorID. An ID of 0 creates a row, any other ID edits that row.
        /// All exceptions are swallowed, so callers must treat an unchanged ID as the only sign of
        /// failure.
        /// </summary>
        private void DireccionConsumidorSinGoogle(DatabaseDataContext db, Objetos.Consumidor consumidor)
        {
            try
            {
                // When the ID is non-zero but no row has it, FirstOrDefault returns null. The next
                // line then throws, and the catch leaves everything unchanged.
                Model.DireccionConsumidor direccion = consumidor.DireccionConsumidorID != 0 ? db.DireccionConsumidors.Where(dir => dir.ID == consumidor.DireccionConsumidorID).FirstOrDefault() : new Model.DireccionConsumidor();
                direccion.Calle = consumidor.DireccionConsumidor.Calle;
                // An empty unit or office line is stored as null.
                direccion.CasaOficDepto = string.IsNullOrEmpty(consumidor.DireccionConsumidor.CasaOficDepto) ? null : consumidor.DireccionConsumidor.CasaOficDepto;
                direccion.Ciudad = consumidor.DireccionConsumidor.Ciudad;
                direccion.Estado = consumidor.DireccionConsumidor.Estado;
                direccion.ZipCode = consumidor.DireccionConsumidor.ZipCode;
                direccion.Pais = consumidor.DireccionConsumidor.Pais;
                if (consumidor.DireccionConsumidorID == 0) db.DireccionConsumidors.InsertOnSubmit(direccion);
                // This SubmitChanges flushes every pending change on the shared context, not just
                // the address, and it joins the caller's transaction when one is set.
                db.SubmitChanges();
                consumidor.DireccionConsumidorID = direccion.ID;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Same upsert as DireccionConsumidorSinGoogle, but it takes the address from
        /// cliente.Direccion and writes the resulting ID to cliente.DireccionConsumidorID.
        /// Exceptions are swallowed here as well.
        /// </summary>
        private void DireccionClienteSinGoogle(DatabaseDataContext db, Objetos.Cliente cliente)
        {
            try
            {
                Model.DireccionConsumidor direccion = cliente.DireccionConsumidorID != 0 ? db.DireccionConsumidors.Where(dir => dir.ID == cliente.DireccionConsumidorID).FirstOrDefault() : new Model.DireccionConsumidor();
                direccion.Calle = cliente.Direccion.Calle;
                direccion.CasaOficDepto = string.IsNullOrEmpty(cliente.Direccion.CasaOficDepto) ? null : cliente.Direccion.CasaOficDepto;
                direccion.Ciudad = cliente.Direccion.Ciudad;
                direccion.Estado = cliente.Direccion.Estado;
                direccion.ZipCode = cliente.Direccion.ZipCode;
                direccion.Pais = cliente.Direccion.Pais;
                if (cliente.DireccionConsumidorID == 0) db.DireccionConsumidors.InsertOnSubmit(direccion);
                db.SubmitChanges();
                cliente.DireccionConsumidorID = direccion.ID;
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Finds the consumer whose email matches the email on the registration detail row with the
        /// given ID. It returns only name, surname, email and ID, or null when there is no match or
        /// the query fails.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "BuscarConsumidorPorDetalleRegistro", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Consumidor BuscarConsumidorPorDetalleRegistro(NameValueCollection nvc)
        {
            string strDetalleregistroid = nvc == null ? String.Empty : nvc["detalleregistroid"];
            if (String.IsNullOrEmpty(strDetalleregistroid))
            {
                var buscar = new Error();
                buscar.Code = 2001;
                buscar.Message = "Faltó definir el parametro\u00A0(detalleregistro).";
                throw new WebFaultException<Error>(buscar, HttpStatusCode.BadRequest);
            }
            int drID = 0;
            try
            {
                // TryParse does not throw on bad input, so a non-numeric value leaves drID at 0
                // and the lookup below simply finds no detail row with that ID.
                Int32.TryParse(strDetalleregistroid, out drID);
            }
            catch
            {
                var buscar = new Error();
                buscar.Code = 2002;
                buscar.Message = "el parametro\u00A0(detalleregistro) tiene un formato errado.";
                throw new WebFaultException<Error>(buscar, HttpStatusCode.BadRequest);
            }

            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                // The join links tables by email, not by a foreign key, so the consumer is found
                // only while both rows carry the same email text; FirstOrDefault picks one match
                // when several exist.
                Model.Consumidor consumidor =
                    (from con in db.Consumidors
                     join d in db.DetalleRegistros on con.Email equals d.Email
                     where d.ID == drID
                     select con
                                  ).FirstOrDefault();
                // A missing consumer or one with a non-positive ID both return null.
                if (consumidor != null && consumidor.ID > 0)
                {
                    return new Objetos.Consumidor
                    {
                        Apellido = consumidor.Apellido,
                        Email = consumidor.Email,
                        ID = consumidor.ID,
                        Nombre = consumidor.Nombre,
                    };
                }
                else
                    return null;
            }
            catch
            {
                return null;
            }
            finally
            {
                db.Dispose();
            }
        }
    }
}
