/*
 * Collects shared helpers for a web service: UTC time and manual time-zone shifts, currency symbol
 * and culture lookup over the .NET culture list, text files kept either in an Azure blob container
 * or on local disk depending on the UseAzureStorage setting, card charges through several payment
 * gateways, plain-text logs and buyer-facing decline messages. All storage helpers go through
 * ObtenerContenedorAzure, which keeps one container reference in _cloudContainer and replaces it
 * whenever a different container name is requested. Payment entry points first write merchant
 * fields and a formatted amount onto the parameter object, then pick test or live credentials from
 * app settings before sending. File-read failures are raised as WebFaultException carrying an
 * Error object, while most payment failures are written into the returned response object.
 */
using ZALLADOR.Model.Common;
using ZALLADOR.Objetos;
using NLog;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;
using System.Web;
using System.Web.Hosting;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Encriptar = ZALLADOR.Model.Common.Encriptar;

namespace ZALLADOR.Model
{
    #region Comun
    /// <summary>
    /// Declared static because it hosts the FirstLetterUpperCase extension method, which C# only
    /// allows in a static non-generic class; every other member is called through the class name.
    /// </summary>
    internal static class Comun
    {
        #region Atributos de la clase

        /// <summary>
        /// Container reference returned by the last cache miss in ObtenerContenedorAzure; it is
        /// shared by every caller in the process and stays valid only while callers keep asking for
        /// the same container name.
        /// </summary>
        private static CloudBlobContainer _cloudContainer;

        #endregion
        #region Roles
        /// <summary>
        /// Roles (Rol.ID) que el código consulta por número: la boletería valida las reimpresiones
        /// (SgbReimpresion.ValidarReimpresion). Ningún código dice su número; 057_retiro.sql guarda el rol.
        /// </summary>
        internal enum ROLES
        {
            BOLETERIA = 3
        }
        #endregion
        #region Obtener FechayHora
        /// <summary>
        /// Retorna la fecha y hora actual en UTC
        /// </summary>
        /// <param name="fecha"></param>
        /// <returns></returns>
        internal static DateTime ObtenerFechayHora(DateTime? fecha = null)
        {
            try
            {
                // The time comes straight from the system clock in UTC; ObtenerOffset returns zero
                // to match, so values built from it carry no local offset.
                return DateTime.UtcNow;
            }
            catch (Exception ex)
            {
                // Failures are reported as a web fault carrying an Error with code 100 and the
                // exception message, sent with HTTP status NotFound.
                var error = new Error { Code = 100, Message = ex.Message };
                throw new WebFaultException<Error>(error, HttpStatusCode.NotFound);
            }
        }
        #endregion

        #region Currency Symbol
        /// <summary>
        /// Scans every specific culture, builds its RegionInfo from the LCID and returns the local
        /// symbol of the first region whose ISO 4217 code equals the argument. Several regions can
        /// share one code, as with euro countries, so the symbol returned is whichever such region
        /// comes first in culture enumeration order. When nothing matches, symbol is null and the
        /// method returns false.
        /// </summary>
        internal static bool TryGetCurrencySymbol(string ISOCurrencySymbol, out string symbol)
        {
            symbol = CultureInfo.GetCultures(CultureTypes.AllCultures)
                .Where(c => !c.IsNeutralCulture)
                .Select(culture =>
                {
                    try
                    {
                        // Some culture identifiers cannot be turned into a RegionInfo and throw
                        // here; they become null so the scan carries on instead of failing.
                        return new RegionInfo(culture.LCID);
                    }
                    catch
                    {
                        return null;
                    }
                })
                .Where(ri => ri != null && ri.ISOCurrencySymbol == ISOCurrencySymbol)
                .Select(ri => ri.CurrencySymbol)
                .FirstOrDefault();
            return symbol != null;
        }

        #endregion

        #region Solo Hora
        /// <summary>
        /// Converts a UTC time to the zone's local time by hand: seconds are dropped, the base
        /// offset is added, and one more hour is added when the resulting local date is in daylight
        /// saving time. Example: 15:30:45 UTC with a base offset of -240 minutes gives 11:30, or
        /// 12:30 on a daylight saving day. The daylight test looks at midnight of the local date,
        /// so on a changeover day the whole day follows the state at 00:00.
        /// </summary>
        internal static DateTime DateTimeWithZone(DateTime dateTime, TimeZoneInfo timeZone)
        {
            // Rebuilding the value drops seconds and milliseconds and marks it Utc whatever kind
            // the input had.
            var finalDatetime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, 0, DateTimeKind.Utc);
            var localDatetime = finalDatetime.AddMinutes(timeZone.BaseUtcOffset.TotalMinutes);
            if (timeZone.IsDaylightSavingTime(new DateTime(localDatetime.Year, localDatetime.Month, localDatetime.Day)))
                return localDatetime.AddMinutes(60);
            return localDatetime;
        }

        /// <summary>
        /// Returns the first adjustment rule whose start year is at or before year and whose end
        /// year is not before it, or null when no rule covers that year. A rule starting in year N
        /// and ending in year N+5 matches N through N+5 inclusive.
        /// </summary>
        private static TimeZoneInfo.AdjustmentRule GetAdjustment(TimeZoneInfo.AdjustmentRule[] adjustments, int year)
        {
            foreach (var adjustment in adjustments)
            {
                // Only years are compared, so a rule that starts or ends partway through a year
                // counts for that whole year.
                if (adjustment.DateStart.Year <= year && !(adjustment.DateEnd.Year < year))
                    return adjustment;
            }
            return null;
        }

        /// <summary>
        /// Reverse of DateTimeWithZone: turns a local time in the zone back to UTC by dropping
        /// seconds, subtracting the base offset and subtracting one more hour on daylight saving
        /// days. Example: 11:30 local with base offset -240 minutes gives 15:30, or 14:30 on a
        /// daylight saving day, which DateTimeWithZone maps back to 11:30.
        /// </summary>
        internal static DateTime DateTimeWithOutZone(DateTime dateTime, TimeZoneInfo timeZone)
        {
            var finalDatetime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, 0, DateTimeKind.Utc);
            finalDatetime = finalDatetime.AddMinutes(-timeZone.BaseUtcOffset.TotalMinutes);
            // The daylight test runs on midnight of the already shifted date, so for late evening
            // times the date checked can be the day after the local one.
            if (timeZone.IsDaylightSavingTime(new DateTime(finalDatetime.Year, finalDatetime.Month, finalDatetime.Day)))
                return finalDatetime.AddMinutes(-60);
            return finalDatetime;
        }
        #endregion

        #region Container Azure
        /// <summary>
        /// Obtiene el contenedor para trabajar los archivos en Azure
        /// </summary>
        /// <param name="nombreContenedor">Nombre del contenedor</param>
        /// <param name="llaveContenedor">Llave</param>
        /// <returns></returns>
        internal static CloudBlobContainer ObtenerContenedorAzure(string nombreContenedor, string llaveContenedor = null)
        {
            // A null key falls back to the AzureStorageConnectionString connection string; every
            // method in this class that passes a key explicitly passes that same connection
            // string.
            if (llaveContenedor == null)
            {
                llaveContenedor = ConfigurationManager.ConnectionStrings["AzureStorageConnectionString"].ConnectionString;
            }

            CloudBlobContainer contenedor = _cloudContainer;
            // Reuse depends only on the container name; the key is not part of the check, so a
            // call with another key but the same name gets the cached reference.
            if (contenedor == null || (contenedor.Name != nombreContenedor))
            {
                // Parsing and client creation happen only on a cache miss. GetContainerReference
                // does not contact the service, so a missing container only shows up at the first
                // blob operation.
                CloudStorageAccount storageAccount = CloudStorageAccount.Parse(llaveContenedor);
                CloudBlobClient client = new CloudBlobClient(storageAccount.BlobEndpoint, storageAccount.Credentials);
                contenedor = client.GetContainerReference(nombreContenedor);
                // The new reference replaces the shared cache for every later caller, including
                // callers that asked for a different container earlier.
                _cloudContainer = contenedor;
            }

            return contenedor;
        }

        /// <summary>
        /// Offset de la fecha (siempre cero, se trabaja en UTC)
        /// </summary>
        /// <returns></returns>
        internal static TimeSpan ObtenerOffset()
        {
            return TimeSpan.Zero;
        }
        #endregion

        /// <summary>
        /// Checks for a blob by fetching its attributes. Success returns true; any
        /// StorageException, such as the one for a missing blob, is raised as a WebFaultException
        /// with HTTP status NoContent, so the method either returns true or throws.
        /// </summary>
        internal static bool BlobExiste(string nombreContenedor, string archivo)
        {

            // Uses the default connection string and the shared container cache, so calling it can
            // replace _cloudContainer.
            CloudBlobContainer container = ObtenerContenedorAzure(nombreContenedor);

            CloudBlockBlob blob = container.GetBlockBlobReference(archivo);

            try
            {
                // FetchAttributes makes a request to the service; a blob that does not exist makes
                // it throw StorageException.
                blob.FetchAttributes();
                return true;
            }
            catch (StorageException ex)
            {
                // Code 0 with NoContent marks this fault. When the call comes from
                // ObtenerArchivoJson or ObtenerArchivoJsonContenedor, their catch blocks rewrap it
                // as code 100 with NotFound and keep only the message.
                Error error = new Error() { Code = 0, Message = ex.Message };
                throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);

            }
        }

        #region Eliminar, Obtener, Set Contains, Clear
        /// <summary>
        /// Obtener achivo del contenedor de Azure
        /// </summary>
        /// <param name="path">Contenedor</param>
        /// <param name="filename">Nombre del archivo</param>
        /// <returns></returns>
        internal static string ObtenerArchivoJson(string path, string filename)
        {
            // Stays empty when a local file is absent, so on disk a missing file gives an empty
            // string rather than an error.
            string strMensaje = string.Empty;
            try
            {
                // Convert.ToBoolean returns false for a missing setting, so local disk is the
                // default; text other than true or false throws FormatException, which the catch
                // below wraps.
                var useazurestorage = Convert.ToBoolean(ConfigurationManager.AppSettings["UseAzureStorage"]);
                if (useazurestorage)
                {
                    // In Azure mode the path argument is replaced by the public URL of the JSON
                    // container: AzureStorageURL "B" and AzureJsonContainer "C" give "BC/", and
                    // filename is appended to that. AzureStorageURL must therefore end with a
                    // slash.
                    path = string.Format("{0}{1}/", ConfigurationManager.AppSettings["AzureStorageURL"], ConfigurationManager.AppSettings["AzureJsonContainer"]);
                    // Existence is checked through the storage SDK with the account credentials,
                    // but the content is then read with a plain HTTP GET on the blob URL that
                    // sends no credentials, so the read depends on the container allowing public
                    // reads.
                    if (BlobExiste(ConfigurationManager.AppSettings["AzureJsonContainer"], filename))
                    {
                        HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(path + filename);
                        // GetResponse throws WebException for non-success status codes; the
                        // exception ends up in the catch below.
                        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                        using (Stream stream = response.GetResponseStream())
                        {

                            using (StreamReader reader = new StreamReader(stream))
                            {
                                strMensaje = reader.ReadToEnd();

                            }
                        }
                    }
                }
                else
                {
                    // On disk, path is a directory prefix joined to filename by plain
                    // concatenation, so it must already end with a separator.
                    if (File.Exists(path + filename))
                    {
                        using (StreamReader myFile = File.OpenText(path + filename))
                        {
                            strMensaje = myFile.ReadToEnd();

                        }
                    }
                }



            }
            catch (Exception ex)
            {
                // Every failure, including the BlobExiste fault and configuration or I/O errors,
                // is reported as Error code 100 with HTTP NotFound and the original message.
                Error error = new Error() { Code = 100, Message = ex.Message };
                throw new WebFaultException<Error>(error, HttpStatusCode.NotFound);
            }
            return strMensaje;
        }

        /// <summary>
        /// Fetches path + filename over HTTP without looking at any storage setting, so path must
        /// be an absolute URL prefix that ends where filename begins. The body is returned as text;
        /// any network error or non-success status becomes Error code 100 with HTTP NotFound.
        /// </summary>
        internal static string ObtenerArchivoJsonDolarToday(string path, string filename)
        {
            string strMensaje = string.Empty;
            try
            {
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(path + filename);
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                using (Stream stream = response.GetResponseStream())
                {

                    using (StreamReader reader = new StreamReader(stream))
                    {
                        strMensaje = reader.ReadToEnd();

                    }
                }
            }
            catch (Exception ex)
            {
                Error error = new Error() { Code = 100, Message = ex.Message };
                throw new WebFaultException<Error>(error, HttpStatusCode.NotFound);
            }

            return strMensaje;

        }
        /// <summary>
        /// Obtener achivo del contenedro de Azure a partir del nombre del contenedor
        /// </summary>
        /// <param name="path">Contenedor</param>
        /// <param name="filename">Nombre del archivo</param>
        /// <returns></returns>
        internal static string ObtenerArchivoJsonContenedor(string path, string filename)
        {
            // Unlike ObtenerArchivoJson, path here is a container name. In Azure mode it names
            // both the container that is checked and the URL segment that is read; on disk it is
            // mapped to the folder of the same name under the application root, the same place
            // GenerarJsonEnContenedor writes to.
            string strMensaje = string.Empty;
            try
            {
                var useazurestorage = Convert.ToBoolean(ConfigurationManager.AppSettings["UseAzureStorage"]);
                if (useazurestorage)
                {
                    if (BlobExiste(path, filename))
                    {
                        // The URL is AzureStorageURL + path + "/" + filename, so container "data"
                        // and file "x.json" are read from the base URL followed by "data/x.json".
                        HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(string.Format("{0}{1}/", ConfigurationManager.AppSettings["AzureStorageURL"], path) + filename);
                        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                        using (Stream stream = response.GetResponseStream())
                        {

                            using (StreamReader reader = new StreamReader(stream))
                            {
                                strMensaje = reader.ReadToEnd();

                            }
                        }
                    }
                }
                else
                {
                    // HostingEnvironment.MapPath resolves "~/" against the running ASP.NET
                    // application, so this branch depends on the code being hosted there.
                    path = HostingEnvironment.MapPath("~/" + path + "/");

                    if (File.Exists(path + filename))
                    {
                        using (StreamReader myFile = File.OpenText(path + filename))
                        {
                            strMensaje = myFile.ReadToEnd();

                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Error error = new Error() { Code = 100, Message = ex.Message };
                throw new WebFaultException<Error>(error, HttpStatusCode.NotFound);
            }

            return strMensaje;
        }


        /// <summary>
        /// Genera el archivo en Azure
        /// </summary>
        /// <param name="path">Contenedor</param>
        /// <param name="filename">Nombre del archivo</param>
        /// <param name="fileContent">Aquí debe venir el JSON</param>
        internal static void GenerarArchivo(string path, string filename, string fileContent)
        {
            // Write counterpart of ObtenerArchivoJson: in Azure mode path is ignored and the text
            // goes to the blob named filename in the AzureJsonContainer container; on disk it goes
            // to path + filename.
            var useazurestorage = Convert.ToBoolean(ConfigurationManager.AppSettings["UseAzureStorage"]);
            if (useazurestorage)
            {

                CloudBlobContainer container = ObtenerContenedorAzure(ConfigurationManager.AppSettings["AzureJsonContainer"], ConfigurationManager.ConnectionStrings["AzureStorageConnectionString"].ConnectionString);

                // Upload file
                CloudBlockBlob fileBlob = container.GetBlockBlobReference(filename);

                // UploadText replaces any existing blob of that name. The content type is set by a
                // second request afterwards, so for a short time the new blob carries the default
                // type.
                fileBlob.UploadText(fileContent);
                fileBlob.Properties.ContentType = "application/json"; // specify content-type to allow storage.json file to be served from a web site
                // SetProperties sends the changed ContentType to the service; assigning the
                // property only changes the local object.
                fileBlob.SetProperties();

            }
            else
            {
                // File.CreateText creates or truncates the file, and the target directory must
                // already exist.
                using (StreamWriter myFile = File.CreateText(path + filename))
                {
                    myFile.Write(fileContent);

                }
            }
        }
        /// <summary>
        /// Genera el archivo en Azure en cualquier contenedor
        /// </summary>
        /// <param name="path">Contenedor</param>
        /// <param name="filename">Nombre del archivo</param>
        /// <param name="fileContent">Aquí debe venir el JSON</param>
        internal static void GenerarJsonEnContenedor(string path, string filename, string fileContent, string contenttype = "application/json")
        {
            // Same as GenerarArchivo except that the container comes from path and the content
            // type can be chosen. On disk, path is mapped under the application root, matching
            // where ObtenerArchivoJsonContenedor reads, so files written here can be read back by
            // that method.
            var useazurestorage = Convert.ToBoolean(ConfigurationManager.AppSettings["UseAzureStorage"]);
            if (useazurestorage)
            {
                CloudBlobContainer container = ObtenerContenedorAzure(path, ConfigurationManager.ConnectionStrings["AzureStorageConnectionString"].ConnectionString);

                // Upload file
                CloudBlockBlob fileBlob = container.GetBlockBlobReference(filename);

                fileBlob.UploadText(fileContent);
                fileBlob.Properties.ContentType = contenttype; // specify content-type to allow storage.json file to be served from a web site
                fileBlob.SetProperties();
            }
            else
            {
                // The local path is the mapped folder followed directly by filename; MapPath keeps
                // the trailing slash added here.
                using (StreamWriter myFile = File.CreateText(HostingEnvironment.MapPath("~/" + path + "/") + filename))
                {
                    myFile.Write(fileContent);
                }
            }

        }

        internal static void GenerarArchivoJS(string filename, string fileContent)
        {
            // Writes straight to a fixed container whatever UseAzureStorage says, and the call
            // moves the shared container cache to that container.
            CloudBlobContainer container = ObtenerContenedorAzure("imagenestmchile", ConfigurationManager.ConnectionStrings["AzureStorageConnectionString"].ConnectionString);
            // Upload file
            CloudBlockBlob fileBlob = container.GetBlockBlobReference(filename);

            fileBlob.UploadText(fileContent);
            fileBlob.Properties.ContentType = "application/x-javascript";
            fileBlob.SetProperties();
        }

        /// <summary>
        /// Like GenerarArchivoJS but the container comes from the caller; the content type is the
        /// same JavaScript type whatever the text holds.
        /// </summary>
        internal static void GenerarArchivoGenerico(string contenedor, string filename, string fileContent)
        {
            CloudBlobContainer container = ObtenerContenedorAzure(contenedor, ConfigurationManager.ConnectionStrings["AzureStorageConnectionString"].ConnectionString);
            // Upload file
            CloudBlockBlob fileBlob = container.GetBlockBlobReference(filename);

            fileBlob.UploadText(fileContent);
            fileBlob.Properties.ContentType = "application/x-javascript";
            fileBlob.SetProperties();
        }

        internal static void GenerarArchivoEticket(string filename, string fileContent)
        {
            // The AzureFileShareEticketURL setting is passed to GetContainerReference, so its
            // value has to be a container name. ObtenerArchivoEticket lists, reads and deletes the
            // blobs written here.
            CloudBlobContainer container = ObtenerContenedorAzure(ConfigurationManager.AppSettings["AzureFileShareEticketURL"], ConfigurationManager.ConnectionStrings["AzureStorageConnectionString"].ConnectionString);
            // Upload file
            CloudBlockBlob fileBlob = container.GetBlockBlobReference(filename);

            fileBlob.UploadText(fileContent);
            // The content type is fixed as application/text for these blobs.
            fileBlob.Properties.ContentType = "application/text";
            fileBlob.SetProperties();
        }


        /// <summary>
        /// Returns the first blob whose path ends with filename, then deletes it, so each ticket
        /// file can be read only once. With no match, an empty ObjectJson is returned. Matching
        /// requires the whole last path segment to equal filename.
        /// </summary>
        internal static ObjectJson ObtenerArchivoEticket(string filename)
        {
            ObjectJson objectJson = new ObjectJson();
            CloudBlobContainer container = ObtenerContenedorAzure(ConfigurationManager.AppSettings["AzureFileShareEticketURL"], ConfigurationManager.ConnectionStrings["AzureStorageConnectionString"].ConnectionString);
            // ListBlobs without flat listing enumerates only top-level items, and a virtual folder
            // comes back as one directory entry, so only blobs at the container root can match.
            foreach (IListBlobItem item in container.ListBlobs(null, false))
            {
                // Uri.PathAndQuery is percent-encoded, so a filename with spaces or other escaped
                // characters only matches when passed in its encoded form.
                if (item.Uri.PathAndQuery.EndsWith("/" + filename))
                {
                    // The content is read by an HTTP GET on the blob URI that sends no
                    // credentials, so the container must allow public reads.
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(item.Uri);

                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                    // Display the content.
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {

                            // Nombre is the third element after splitting the path on '/':
                            // "/container/name.txt" splits into "", "container" and "name.txt",
                            // which works when the container is the first path segment.
                            objectJson.Nombre = item.Uri.PathAndQuery.Split('/')[2];
                            objectJson.FileJson = reader.ReadToEnd();
                        }
                    }
                    //Eliminamos el archivo
                    var blockBlob = container.GetBlockBlobReference(objectJson.Nombre);
                    // The blob is deleted only after its content is in objectJson; if reading
                    // throws, the exception leaves the method and the blob stays for a later call.
                    blockBlob.DeleteIfExists();
                    // Each call consumes at most one matching blob.
                    return objectJson;
                }
            }
            // With no match, Nombre and FileJson keep whatever defaults ObjectJson gives them.
            return objectJson;
        }
        #endregion

        #region Azure py
        /// <summary>
        /// Converts to json.
        /// </summary>
        /// <returns>The to json.</returns>
        /// <param name="value">Value.</param>
        internal static string ConvertToJson(object value)
        {
            // Uses Newtonsoft.Json with default settings, so property names, null members and date
            // formats follow its defaults, and a null value serializes to "null".
            return Newtonsoft.Json.JsonConvert.SerializeObject(value);
        }
        #endregion


        #region Currency Culture
        /// <summary>
        /// Returns the name of a specific culture, in English or Spanish, whose region uses the
        /// given ISO currency, or an empty string. It collects regions with that currency,
        /// optionally keeps only the region whose English name equals CountryName ignoring case and
        /// outer spaces, and then looks for an en or es culture whose name ends with the first
        /// region's name. Example: "USD" with "United States" narrows to region US, and the result
        /// is the first of en-US or es-US in enumeration order.
        /// </summary>
        internal static string TryGetCurrencyCulture(string ISOCurrencySymbol, string CountryName = "")
        {
            string currenciessymbol = string.Empty;
            // Distinct on RegionInfo compares region names, so the many cultures of one region
            // collapse into a single entry.
            var cultures = CultureInfo.GetCultures(CultureTypes.AllCultures)
                .Where(c => !c.IsNeutralCulture)
                .Select(culture =>
                {
                    try
                    {
                        return new RegionInfo(culture.LCID);
                    }
                    catch
                    {
                        return null;
                    }
                })
                .Where(ri => ri != null && ri.ISOCurrencySymbol == ISOCurrencySymbol)
                .ToArray().Distinct()
                .ToArray();

            if (!string.IsNullOrEmpty(CountryName))
            {
                // A country name that matches nothing empties the array; cultures[0] below then
                // throws, the exception is swallowed, and the result stays empty.
                cultures = cultures.Where(y => y.EnglishName.ToLower().Trim() == CountryName.ToLower().Trim()).ToArray();
            }

            // A veces retorna vacio.

            try
            {
                // Only cultures with language en or es are considered, and the first one in
                // enumeration order whose name ends with the region name wins.
                var culturasymbols = CultureInfo.GetCultures(CultureTypes.AllCultures).Where(c => c.Name.EndsWith(cultures[0].Name.ToString()) && (c.TwoLetterISOLanguageName == "en" || c.TwoLetterISOLanguageName == "es")).Select(c => c.Name).FirstOrDefault();

                currenciessymbol = culturasymbols != null ? culturasymbols.ToString() : string.Empty;
            }
            catch (Exception)
            {

            }

            // Validamos si reotrna verio aplicamos un metodo diferente
            try
            {
                // The fallback runs only when a country was given and the first lookup found
                // nothing, for example a region with no English or Spanish culture.
                if (!string.IsNullOrEmpty(CountryName) && string.IsNullOrEmpty(currenciessymbol))
                {
                    // Reads the private m_cultureData field of RegionInfo and its SNAME property
                    // to get the culture name the region was built from. These are private
                    // implementation members: if they are not found, GetField or GetProperty
                    // returns null and the resulting exception is swallowed below, leaving the
                    // empty string.
                    object cultureData = typeof(System.Globalization.RegionInfo).GetField("m_cultureData", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(cultures.First());
                    var _culturaPorDefecto = (string)cultureData.GetType().GetProperty("SNAME", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(cultureData);
                    // FirstOrDefault followed by ToString throws when no culture has exactly that
                    // name; that too ends in the empty catch.
                    currenciessymbol = CultureInfo.GetCultures(CultureTypes.AllCultures).Where(c => c.Name == _culturaPorDefecto).Select(c => c.Name).FirstOrDefault().ToString();
                }
            }
            catch (Exception)
            {

            }


            return currenciessymbol;
        }
        #endregion


        #region Paid Credit Card Tm
        /// <summary>
        /// Select del tag de pago
        /// </summary>
        /// <param name="creditcardparameter">Objeto del pago por paga</param>
        /// <param name="paisid">Id del Pais</param>
        /// <returns></returns>
        internal static MerchanPaymentResponseTM SelectPaidCreditCard(CreditCardParameter creditcardparameter, int paisid)
        {
            // Routes a card charge by country. USA charges through PaidCreditCard with the amount
            // rounded to 2 places and formatted in the caller's culture; Chile rounds to whole
            // units and posts the parameter as JSON to the service URL held in app settings. The
            // other listed countries, and any id outside the switch, return an empty response. Any
            // exception, such as an unknown culture name or a failed post, sets Error and
            // MensajeError instead of propagating.
            MerchanPaymentResponseTM merchanpaymentresponse = new MerchanPaymentResponseTM();
            try
            {
                // These progress messages are logged at Error level, so they appear wherever error
                // logging is enabled for this class.
                NLog.Logger logger = LogManager.GetCurrentClassLogger();
                logger.Error("SelectPaidCreditCard 321. ");
                // The integer is cast without validation; values with no case fall through the
                // switch.
                switch ((CountryID)paisid)
                {
                    case CountryID.Usa:
                        logger.Error("SelectPaidCreditCard USA. ");
                        creditcardparameter.MerchantID = 1;
                        // Month, Year, holder name and verification code are trimmed, while the
                        // card number is passed as given. The amount is rounded to 2 places and
                        // formatted with the culture named in Culture, so 12.345 becomes "12.34",
                        // or "12,34" under a culture that uses a decimal comma.
                        merchanpaymentresponse = PaidCreditCard(creditcardparameter.NumberCard, creditcardparameter.Month.Trim(), creditcardparameter.Year.Trim(), Math.Round(creditcardparameter.Amount, 2).ToString(CultureInfo.GetCultureInfo(creditcardparameter.Culture)), creditcardparameter.CardHoldersName.Trim(), creditcardparameter.CardVerification.Trim());
                        break;
                    case CountryID.Chile:
                        logger.Error("SelectPaidCreditCard CHILE. ");
                        creditcardparameter.MerchantID = 3;
                        // Math.Round rounds midpoints to even by default, so 2.5 becomes 2 and 3.5
                        // becomes 4 before formatting.
                        creditcardparameter.AmountString = Math.Round(creditcardparameter.Amount, 0).ToString(CultureInfo.GetCultureInfo(creditcardparameter.Culture));
                        logger.Error("SelectPaidCreditCard CHILE. " + creditcardparameter.AmountString);

                        ApiClient cliente = new ApiClient();
                        cliente.ApiUrl = ConfigurationManager.AppSettings["MerchantTransbank"];

                        #region
                        Dictionary<string, string> dictionarywebPayTM = new Dictionary<string, string>();
                        dictionarywebPayTM.Clear();
                        // The whole parameter object, card data included, is serialized under the
                        // key Credito, so the receiving endpoint also gets the MerchantID and
                        // AmountString just set.
                        dictionarywebPayTM.Add("Credito", cliente.ConvertToJson(creditcardparameter));
                        merchanpaymentresponse = cliente.Post<MerchanPaymentResponseTM>("Montaje/Transaccion/RegistrarPagoChileCredito", dictionarywebPayTM);
                        #endregion
                        break;

                    case CountryID.Argentina:
                        break;

                    case CountryID.Colombia:
                        break;

                    case CountryID.Venezuela:
                        break;

                    case CountryID.España:
                        break;
                }

            }
            catch (Exception ex)
            {
                merchanpaymentresponse.Error = true;
                merchanpaymentresponse.MensajeError = ex.Message;
            }
            return merchanpaymentresponse;
        }

        /// <summary>
        /// Pago por paga. TM USA.
        /// </summary>
        /// <param name="cardNumber"></param>
        /// <param name="expirationMonth"></param>
        /// <param name="expirationYear"></param>
        /// <param name="dollarAmount"></param>
        /// <param name="cardHoldersName"></param>
        /// <param name="cardVerificationValue"></param>
        /// <returns></returns>
        internal static MerchanPaymentResponseTM PaidCreditCard(string cardNumber, string expirationMonth, string expirationYear, string dollarAmount, string cardHoldersName, string cardVerificationValue)
        {
            // Charges a card through the Payeezy gateway library, choosing the test or live
            // reference from the merchantlive setting, and wraps the gateway response. A missing
            // or non-boolean setting, or any gateway error, sets Error along with a short message
            // and a prefixed one.
            MerchanPaymentResponseTM merchanpaymentresponse = new MerchanPaymentResponseTM();
            Clifton.Payment.Gateway.PayeezyGateway.Response merchantresponse = null;
            try
            {
                PayeezyGatewayModel payeezygatewaymodel = new PayeezyGatewayModel();
                // merchantlive false selects the test reference; both branches ask
                // GetReferenceNumber for the reference number sent with the purchase.
                if (!bool.Parse(ConfigurationManager.AppSettings["merchantlive"].ToString()))
                {
                    merchantresponse = payeezygatewaymodel.GetReference().CreditCardPurchase(cardNumber, expirationMonth, expirationYear, dollarAmount, cardHoldersName, cardVerificationValue, payeezygatewaymodel.GetReferenceNumber());
                }
                else
                {
                    merchantresponse = payeezygatewaymodel.GetReferenceLive().CreditCardPurchase(cardNumber, expirationMonth, expirationYear, dollarAmount, cardHoldersName, cardVerificationValue, payeezygatewaymodel.GetReferenceNumber());
                }

                // The gateway response is stored whether the bank approved or declined;
                // GetErroEnumPayeezy can map its bank code to a message.
                merchanpaymentresponse.ResponseMerchant = merchantresponse;
            }
            catch (Exception ex)
            {
                merchanpaymentresponse.Error = true;
                // ErrorMerchantShort keeps the bare exception message, the kind of text
                // GetContainsError scans for known phrases, while MensajeError adds a fixed
                // prefix.
                merchanpaymentresponse.ErrorMerchantShort = ex.Message;
                merchanpaymentresponse.MensajeError = "Merchant Error(Catch PaidCreditCard): " + ex.Message;
            }
            return merchanpaymentresponse;

        }

        /// <summary>
        /// DummyCard de la respuesta dummy del Merchant
        /// </summary>
        /// <param name="creditcardparameter"></param>
        /// <returns></returns>
        public static Clifton.Payment.Gateway.PayeezyGateway.Response ObjectGenericMerchant(CreditCardParameter creditcardparameter)
        {
            // Builds an approved-looking gateway response without contacting any gateway, copying
            // order id, currency and amount text from the parameter. Amount comes from
            // AmountString, which only the payment selectors fill, so that field has to be set
            // before this is called.
            Clifton.Payment.Gateway.PayeezyGateway.Response _objectgeneric = new Clifton.Payment.Gateway.PayeezyGateway.Response();

            _objectgeneric.BankMessage = "Approved";
            _objectgeneric.BankResponseCode = "100";
            _objectgeneric.ErrorMessages = null;
            _objectgeneric.GatewayMessage = "Transaction Normal";
            _objectgeneric.ParsedBankResponseCode = Clifton.Payment.Gateway.PayeezyGateway.BankResponseCode.Approved;
            _objectgeneric.ParsedGatewayResponseCode = Clifton.Payment.Gateway.PayeezyGateway.GatewayResponseCode.Normal;
            _objectgeneric.ParsedMethodType = Clifton.Payment.Gateway.PayeezyGateway.MethodType.Credit_Card;
            _objectgeneric.ParsedTransactionType = Clifton.Payment.Gateway.PayeezyGateway.TransactionType.Purchase;
            _objectgeneric.TransactionId = creditcardparameter.BuyOrderTransbank;
            _objectgeneric.TransactionStatus = "approved";
            _objectgeneric.TransactionTag = "0";
            _objectgeneric.ValidationStatus = "success";
            _objectgeneric.Currency = creditcardparameter.ISO;
            _objectgeneric.Amount = creditcardparameter.AmountString;
            return _objectgeneric;
        }

        #endregion

        #region Paid ChaseTm 
        /// <summary>
        /// Realiza el pago y lo almacena en una variable
        /// </summary>
        /// <param name="creditcardparameter"></param>
        /// <param name="paisid"></param>
        /// <returns></returns>
        internal static AuthorizeNet.Api.Contracts.V1.createTransactionResponse SelectPaidCreditCardChase(CreditCardParameterChase creditcardparameter, int paisid)
        {
            // Charges a card with the Authorize.Net SDK as an auth-and-capture transaction.
            // Credentials and sandbox or production mode come from app settings; card number,
            // expiry, verification code, billing name and zip come from the parameter. The SDK's
            // response is returned as it is, approvals and declines alike, and any exception is
            // rethrown.
            AuthorizeNet.Api.Contracts.V1.createTransactionResponse response = new AuthorizeNet.Api.Contracts.V1.createTransactionResponse();
            try
            {
                creditcardparameter.MerchantID = 6;
                // AmountString and paymentCountry are written onto the parameter object; the
                // transaction request further down takes its amount from Amount.
                creditcardparameter.AmountString = Math.Round(creditcardparameter.Amount, 2).ToString(CultureInfo.GetCultureInfo(creditcardparameter.Culture));
                creditcardparameter.paymentCountry = "US";
                string nameauthorize = string.Empty;
                string itemauthorize = string.Empty;
                // bool.Parse throws on a missing or non-boolean setting, and the catch below
                // rethrows it.
                if (bool.Parse(ConfigurationManager.AppSettings["merchantpayistestChase"]))
                {
                    nameauthorize = ConfigurationManager.AppSettings["ChaseNameTest"];
                    itemauthorize = ConfigurationManager.AppSettings["ChaseItemTest"];
                    // RunEnvironment and MerchantAuthentication are static members of the SDK's
                    // base class, so they apply to every later SDK call in the process until
                    // another payment sets them again.
                    AuthorizeNet.Api.Controllers.Bases.ApiOperationBase<AuthorizeNet.Api.Contracts.V1.ANetApiRequest, AuthorizeNet.Api.Contracts.V1.ANetApiResponse>.RunEnvironment = AuthorizeNet.Environment.SANDBOX;
                }
                else
                {
                    nameauthorize = ConfigurationManager.AppSettings["ChaseNameProd"];
                    itemauthorize = ConfigurationManager.AppSettings["ChaseItemProd"];
                    AuthorizeNet.Api.Controllers.Bases.ApiOperationBase<AuthorizeNet.Api.Contracts.V1.ANetApiRequest, AuthorizeNet.Api.Contracts.V1.ANetApiResponse>.RunEnvironment = AuthorizeNet.Environment.PRODUCTION;

                }

                AuthorizeNet.Api.Controllers.Bases.ApiOperationBase<AuthorizeNet.Api.Contracts.V1.ANetApiRequest, AuthorizeNet.Api.Contracts.V1.ANetApiResponse>.MerchantAuthentication = new AuthorizeNet.Api.Contracts.V1.merchantAuthenticationType()
                {
                    name = nameauthorize,
                    ItemElementName = AuthorizeNet.Api.Contracts.V1.ItemChoiceType.transactionKey,
                    Item = itemauthorize,
                };

                var creditCard = new AuthorizeNet.Api.Contracts.V1.creditCardType
                {
                    cardNumber = creditcardparameter.NumberCard,
                    expirationDate = creditcardparameter.ExpDate,
                    cardCode = creditcardparameter.CardVerification,
                };

                AuthorizeNet.Api.Contracts.V1.customerAddressType clienteaddress = new AuthorizeNet.Api.Contracts.V1.customerAddressType()
                {
                    firstName = creditcardparameter.CardHoldersName.Split(' ')[0],
                    lastName = creditcardparameter.CardHoldersName.Split(' ')[creditcardparameter.CardHoldersName.Split(' ').Length - 1],
                    zip = creditcardparameter.ZipCode,
                };

                AuthorizeNet.Api.Contracts.V1.paymentType paymentoption = new AuthorizeNet.Api.Contracts.V1.paymentType()
                {
                    Item = creditCard,
                };

                AuthorizeNet.Api.Contracts.V1.transactionRequestType transaction = new AuthorizeNet.Api.Contracts.V1.transactionRequestType()
                {
                    transactionType = AuthorizeNet.Api.Contracts.V1.transactionTypeEnum.authCaptureTransaction.ToString(), // charge the card
                    amount = creditcardparameter.Amount,
                    payment = paymentoption,
                    billTo = clienteaddress,
                };


                var request = new AuthorizeNet.Api.Contracts.V1.createTransactionRequest
                {
                    transactionRequest = transaction
                };

                // instantiate the controller that will call the service
                var controller = new AuthorizeNet.Api.Controllers.createTransactionController(request);
                // Execute sends the request to the selected environment; the returned response
                // carries the result code and messages that callers must inspect.
                controller.Execute();

                return controller.GetApiResponse();

            }
            catch (Exception ex)
            {


                // Rethrowing with throw ex resets the exception's stack trace to this method.
                throw ex;


            }
        }


        /// <summary>
        /// Realiza el pago y lo almacena en una variable
        /// </summary>
        /// <param name="creditcardparameter"></param>
        /// <param name="paisid"></param>
        /// <returns></returns>
        internal static AuthorizeNet.Api.Contracts.V1.createTransactionResponse SelectPaidCreditCardChaseJs(CreditCardParameter creditcardparameter, int paisid)
        {
            // Same flow as SelectPaidCreditCardChase, but it takes a CreditCardParameter and
            // builds the expiry from separate Month and Year fields.
            AuthorizeNet.Api.Contracts.V1.createTransactionResponse response = new AuthorizeNet.Api.Contracts.V1.createTransactionResponse();
            try
            {
                creditcardparameter.MerchantID = 6;
                creditcardparameter.AmountString = Math.Round(creditcardparameter.Amount, 2).ToString(CultureInfo.GetCultureInfo(creditcardparameter.Culture));
                creditcardparameter.paymentCountry = "US";
                string nameauthorize = string.Empty;
                string itemauthorize = string.Empty;
                if (bool.Parse(ConfigurationManager.AppSettings["merchantpayistestChase"]))
                {
                    nameauthorize = ConfigurationManager.AppSettings["ChaseNameTest"];
                    itemauthorize = ConfigurationManager.AppSettings["ChaseItemTest"];
                    AuthorizeNet.Api.Controllers.Bases.ApiOperationBase<AuthorizeNet.Api.Contracts.V1.ANetApiRequest, AuthorizeNet.Api.Contracts.V1.ANetApiResponse>.RunEnvironment = AuthorizeNet.Environment.SANDBOX;
                }
                else
                {
                    nameauthorize = ConfigurationManager.AppSettings["ChaseNameProd"];
                    itemauthorize = ConfigurationManager.AppSettings["ChaseItemProd"];
                    AuthorizeNet.Api.Controllers.Bases.ApiOperationBase<AuthorizeNet.Api.Contracts.V1.ANetApiRequest, AuthorizeNet.Api.Contracts.V1.ANetApiResponse>.RunEnvironment = AuthorizeNet.Environment.PRODUCTION;

                }

                AuthorizeNet.Api.Controllers.Bases.ApiOperationBase<AuthorizeNet.Api.Contracts.V1.ANetApiRequest, AuthorizeNet.Api.Contracts.V1.ANetApiResponse>.MerchantAuthentication = new AuthorizeNet.Api.Contracts.V1.merchantAuthenticationType()
                {
                    name = nameauthorize,
                    ItemElementName = AuthorizeNet.Api.Contracts.V1.ItemChoiceType.transactionKey,
                    Item = itemauthorize,
                };

                var creditCard = new AuthorizeNet.Api.Contracts.V1.creditCardType
                {
                    cardNumber = creditcardparameter.NumberCard,
                    expirationDate = creditcardparameter.Month + "/" + creditcardparameter.Year.Substring(2, 2),
                    cardCode = creditcardparameter.CardVerification,
                };

                AuthorizeNet.Api.Contracts.V1.customerAddressType clienteaddress = new AuthorizeNet.Api.Contracts.V1.customerAddressType()
                {
                    firstName = creditcardparameter.CardHoldersName.Split(' ')[0],
                    lastName = creditcardparameter.CardHoldersName.Split(' ')[creditcardparameter.CardHoldersName.Split(' ').Length - 1],
                    zip = creditcardparameter.ZipCode,
                };

                AuthorizeNet.Api.Contracts.V1.paymentType paymentoption = new AuthorizeNet.Api.Contracts.V1.paymentType()
                {
                    Item = creditCard,
                };

                AuthorizeNet.Api.Contracts.V1.transactionRequestType transaction = new AuthorizeNet.Api.Contracts.V1.transactionRequestType()
                {
                    transactionType = AuthorizeNet.Api.Contracts.V1.transactionTypeEnum.authCaptureTransaction.ToString(), // charge the card
                    amount = creditcardparameter.Amount,
                    payment = paymentoption,
                    billTo = clienteaddress,
                };


                var request = new AuthorizeNet.Api.Contracts.V1.createTransactionRequest
                {
                    transactionRequest = transaction
                };

                // instantiate the controller that will call the service
                var controller = new AuthorizeNet.Api.Controllers.createTransactionController(request);
                controller.Execute();

                return controller.GetApiResponse();

            }
            catch (Exception ex)
            {


                throw ex;


            }
        }
        #endregion

        #region Paid PayUTm

        /// <summary>
        /// // Pago por paga (PayU).
        /// </summary>
        /// <param name="creditcardparameter"></param>
        /// <param name="paisid"></param>
        /// <returns></returns>
        internal static reportingResponsePayU SelectPaidCreditCardPayU(CreditCardParameterPayU creditcardparameter, int paisid)
        {
            // Writes country-specific merchant data onto the parameter, builds the PayU request
            // with LoadObjectPayU and posts it as JSON to the test or live URL selected by
            // merchantpayistest. Any exception ends up as text in the error field of the returned
            // object.
            reportingResponsePayU responsepayU = new reportingResponsePayU();

            try
            {
                switch ((CountryID)paisid)
                {
                    // The USA case does not touch AccountPayUId or MerchantPayUID, so they keep
                    // whatever the caller put there.
                    case CountryID.Usa:

                        creditcardparameter.MerchantID = 5;
                        creditcardparameter.AmountString = Math.Round(creditcardparameter.Amount, 2).ToString(CultureInfo.GetCultureInfo(creditcardparameter.Culture));
                        creditcardparameter.paymentCountry = "US";
                        break;

                    case CountryID.Chile:
                        creditcardparameter.MerchantID = 4;
                        // Chile amounts are rounded to whole units before formatting.
                        creditcardparameter.AmountString = Math.Round(creditcardparameter.Amount, 0).ToString(CultureInfo.GetCultureInfo(creditcardparameter.Culture));
                        creditcardparameter.paymentCountry = "CL";
                        // merchantpayistest true selects the sandbox account and merchant ids;
                        // LoadObjectPayU and the post below read the same setting to pick keys and
                        // URL.
                        if (bool.Parse(ConfigurationManager.AppSettings["merchantpayistest"]))
                        {
                            creditcardparameter.AccountPayUId = ConfigurationManager.AppSettings["AccountpayUID"].ToString();
                            creditcardparameter.MerchantPayUID = ConfigurationManager.AppSettings["merchantpayUID"].ToString();
                        }
                        else
                        {
                            creditcardparameter.AccountPayUId = ConfigurationManager.AppSettings["AccountpayUIDlive"].ToString();
                            creditcardparameter.MerchantPayUID = ConfigurationManager.AppSettings["merchantpayUIDlive"].ToString();
                        }

                        break;
                }
                //Preparar payu
                PayU payuobject = LoadObjectPayU(creditcardparameter);
                // Countries other than the two cases above reach this point with the parameter
                // unchanged.
                ApiClient cliente = new ApiClient();
                if (!bool.Parse(ConfigurationManager.AppSettings["merchantpayistest"]))
                {
                    responsepayU = cliente.PostPayU<reportingResponsePayU>(cliente.ConvertToJson(payuobject), ConfigurationManager.AppSettings["merchantpayulive"].ToString());
                }
                else
                    responsepayU = cliente.PostPayU<reportingResponsePayU>(cliente.ConvertToJson(payuobject), ConfigurationManager.AppSettings["merchantpayu"].ToString());
            }
            catch (Exception ex)
            {
                responsepayU.error = ex.Message;
            }
            return responsepayU;
        }

        /// <summary>
        /// Carga el Objeto de PayU
        /// </summary>
        /// <param name="creditcardparameter"></param>
        /// <returns></returns>
        private static PayU LoadObjectPayU(CreditCardParameterPayU creditcardparameter)
        {

            // The test flag passed to the constructor also decides which API key and login are
            // used below.
            PayU payu = new PayU(bool.Parse(ConfigurationManager.AppSettings["merchantpayistest"]));

            payu.merchant = new MerchantPayU();
            if (payu.test)
            {
                payu.merchant.apiKey = ConfigurationManager.AppSettings["merchantpaykey"];
                payu.merchant.apiLogin = ConfigurationManager.AppSettings["merchantpayLogin"];
            }
            else
            {
                payu.merchant.apiKey = ConfigurationManager.AppSettings["merchantpaykeylive"];
                payu.merchant.apiLogin = ConfigurationManager.AppSettings["merchantpayLoginlive"];
            }
            payu.transaction = new TransactionPayU();
            // Card is upper-cased to form the payment method code.
            payu.transaction.paymentMethod = creditcardparameter.Card.ToUpper();
            payu.transaction.paymentCountry = creditcardparameter.paymentCountry;
            payu.transaction.deviceSessionId = creditcardparameter.deviceSessionId;
            payu.transaction.extraParameters = new ExtraParametersPayU()
            {
                INSTALLMENTS_NUMBER = 1
            };
            payu.transaction.order = new OrderPayU();
            payu.transaction.order.additionalValues = new AdditionalValuesPayU();
            // The value is rounded to whole units for every country, so an amount of 12.75 is sent
            // as 13.
            payu.transaction.order.additionalValues.TX_VALUE = new Tx_ValuePayU()
            {
                currency = creditcardparameter.ISO,
                value = Math.Round(creditcardparameter.Amount, 0)
            };
            payu.transaction.order.accountId = creditcardparameter.AccountPayUId;
            payu.transaction.order.referenceCode = creditcardparameter.DetalleregistroID;
            // The description is the upper-cased event name followed by the reference code, or a
            // fixed text when no event name is given.
            payu.transaction.order.description = string.IsNullOrEmpty(creditcardparameter.EventName) ? "Pago RENNEMEX" : creditcardparameter.EventName.ToUpper() + " " + creditcardparameter.DetalleregistroID;
            payu.transaction.order.language = payu.language;
            // The signature text is apiKey~merchantId~referenceCode~amount~currency, with the
            // amount rounded to whole units and formatted with the current culture; key K,
            // merchant M, reference R, amount 1500 and currency CLP give "K~M~R~1500~CLP", which
            // Encriptar.Md5 turns into the signature.
            string text = payu.merchant.apiKey + "~" + creditcardparameter.MerchantPayUID + "~" + payu.transaction.order.referenceCode + "~" + Math.Round(creditcardparameter.Amount, 0).ToString() + "~" + payu.transaction.order.additionalValues.TX_VALUE.currency;
            payu.transaction.order.signature = Encriptar.Md5(text);
            // Buyer and payer receive the same name, email, document number and phone.
            payu.transaction.order.buyer = new buyerPayU()
            {
                fullName = creditcardparameter.CardHoldersName,
                emailAddress = creditcardparameter.Mail,
                dniNumber = creditcardparameter.Rut,
                contactPhone = creditcardparameter.Telephone
            };

            payu.transaction.payer = new PayerPayU()
            {
                fullName = creditcardparameter.CardHoldersName,
                emailAddress = creditcardparameter.Mail,
                dniNumber = creditcardparameter.Rut,
                contactPhone = creditcardparameter.Telephone
            };
            // TypePaid must parse as an integer: 1 adds a credit card block and 2 a debit card
            // block. Any other number adds no card data, and non-numeric text throws
            // FormatException, which the caller stores in its error field.
            switch (int.Parse(creditcardparameter.TypePaid.Trim()))
            {
                case 1:
                    payu.transaction.creditCard = new CreditCardPayU();
                    payu.transaction.creditCard.name = creditcardparameter.CardHoldersName;
                    payu.transaction.creditCard.number = creditcardparameter.NumberCard;
                    payu.transaction.creditCard.securityCode = creditcardparameter.CardVerification;
                    // The expiry is Year + "/" + Month, so "YYYY" and "MM" give "YYYY/MM".
                    payu.transaction.creditCard.expirationDate = creditcardparameter.Year + "/" + creditcardparameter.Month;
                    // The holder name is trimmed, cut to its first 15 characters and upper-cased,
                    // so a 20-character name keeps only its first 15.
                    payu.transaction.creditCard.name = payu.transaction.creditCard.name.Trim().Length > 15 ? payu.transaction.creditCard.name.Trim().Substring(0, 15).ToUpper() : payu.transaction.creditCard.name.Trim().ToUpper();
                    break;
                case 2:
                    payu.transaction.debitCard = new DebitCardPayU();
                    payu.transaction.debitCard.name = creditcardparameter.CardHoldersName;
                    payu.transaction.debitCard.number = creditcardparameter.NumberCard;
                    payu.transaction.debitCard.securityCode = creditcardparameter.CardVerification;
                    payu.transaction.debitCard.expirationDate = creditcardparameter.Year + "/" + creditcardparameter.Month;
                    payu.transaction.debitCard.name = payu.transaction.debitCard.name.Trim().Length > 15 ? payu.transaction.debitCard.name.Trim().Substring(0, 15).ToUpper() : payu.transaction.debitCard.name.Trim().ToUpper();
                    break;
            }
            return payu;

        }
        #endregion

        #region Log
        /// <summary>
        /// Appends one line "timestamp | ACTION | tickets" to /logs/Log_Tickets.txt under the site
        /// root, with the UTC time formatted by the current culture and the action upper-cased. Any
        /// failure is swallowed, including a missing logs folder or no HttpContext outside a
        /// request.
        /// </summary>
        public static void LogTickets(string accion, string ticketArray)
        {
            try
            {
                File.AppendAllText(HttpContext.Current.Server.MapPath("/logs/Log_Tickets.txt"), DateTime.UtcNow.ToString() + "   |   " + accion.ToUpper() + "   |   " + ticketArray + Environment.NewLine);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Same line format as LogTickets, but the file is /logs/{nombre}.txt, so each nombre gets
        /// its own file; failures are swallowed the same way.
        /// </summary>
        public static void LogGeneral(string nombre, string accion, string objeto)
        {
            try
            {
                File.AppendAllText(HttpContext.Current.Server.MapPath(string.Format("/logs/{0}.txt", nombre)), DateTime.UtcNow.ToString() + "   |   " + accion.ToUpper() + "   |   " + objeto + Environment.NewLine);
            }
            catch (Exception) { }
        }

        #endregion

        /// <summary>
        /// Primera letra en mayúscula y el resto en minúscula
        /// </summary>
        /// <param name="st"></param>
        /// <returns></returns>
        public static string FirstLetterUpperCase(this string st)
        {
            // Uses the current culture for both case changes, so "hELLO wORLD" becomes "Hello
            // world"; null and empty strings are returned unchanged.
            return !string.IsNullOrEmpty(st) ? st.First().ToString().ToUpper() + st.Substring(1).ToLower() : st;
        }

        #region PayezzyGateway
        /// <summary>
        /// Obtener error eu payeezy
        /// </summary>
        /// <param name="responsemerchant">Objeto de error en el pago Payeezy</param>
        /// <param name="responsemerchantexception">Respuesta del catch</param>
        /// <returns>Retorna el error con el mensaje correspondiente</returns>
        public static string GetErroEnumPayeezy(Clifton.Payment.Gateway.PayeezyGateway.Response responsemerchant, string responsemerchantexception)
        {
            // Turns a Payeezy response, or the exception text from a failed call, into a message
            // for the buyer. The language depends on TM.Resources.Resource.Ingles: an empty value
            // selects Spanish and any other value English. Known bank codes get fixed texts; other
            // codes, or a null response, fall back to phrase matching in GetContainsError.
            string error = "The transaction cannot be processed. ";
            try
            {
                if (responsemerchant != null)
                {
                    switch (responsemerchant.ParsedBankResponseCode)
                    {
                        case Clifton.Payment.Gateway.PayeezyGateway.BankResponseCode.DeclinedInvalidVoiceAuthorizationReferenceNumber:
                            if(string.IsNullOrEmpty(TM.Resources.Resource.Ingles)) error = "Número de tarjeta invalida. Por favor ingrese nuevamente el numero de tarjeta. ";
                            else error = "Invalid card number. Please re-enter your card number. ";
                            break;
                        case Clifton.Payment.Gateway.PayeezyGateway.BankResponseCode.NotSufficientFunds:
                            if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles)) error = "La transacción ha sido rechazada."; else error = "The transaction has been declined.";
                            break;
                        case Clifton.Payment.Gateway.PayeezyGateway.BankResponseCode.ExceedsWithdrawalOrActivityAmountLimit:
                            if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles)) error = "Su transaccion supera el límite de retiro o de actividad "; else error = "Exceeds withdrawal or activity amount limit  ";
                            break;
                        case Clifton.Payment.Gateway.PayeezyGateway.BankResponseCode.NoInvestmentAccountOfType:
                            if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles)) error = "No posee fondos suficientes para procesar esta compra "; else error = "You do not have enough funds to process this purchase ";
                            break;
                        case Clifton.Payment.Gateway.PayeezyGateway.BankResponseCode.ExpiredCard:
                            if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles)) error = "La tarjeta de crédito ha expirado "; else error = "The credit card has expired ";
                            break;
                        case Clifton.Payment.Gateway.PayeezyGateway.BankResponseCode.FormatError:
                            if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles)) error = "La transacción ha sido rechazada. Por favor intente de nuevo. "; else error = "The transaction has been declined. ";
                            break;
                        case Clifton.Payment.Gateway.PayeezyGateway.BankResponseCode.NotALegalTenderCard:
                            if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles)) error = "Fecha de expiración de la tarjeta de crédito invalido.  "; else error = "Credit card expiration date is invalid.";
                            break;
                        case Clifton.Payment.Gateway.PayeezyGateway.BankResponseCode.RestrictedCard:
                            if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles)) error = "La tarjeta ha sido restringida. "; else error = "Card has been restricted .";
                            break;
                        case Clifton.Payment.Gateway.PayeezyGateway.BankResponseCode.SecurityViolation:
                            if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles)) error = "El codigo de seguridad es invalido. Por favor ingreselo nuevamente. "; else error = "The security code is invalid. Please re-enter the security code.";
                            break;
                        case Clifton.Payment.Gateway.PayeezyGateway.BankResponseCode.InvalidExpirationDate:
                            if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles)) error = "Fecha de expiración de la tarjeta de crédito invalido. Por favor intente de nuevo. "; else error = "Credit card expiration date is invalid.  ";
                            break;
                        default:
                            error = GetContainsError(responsemerchantexception);
                            break;
                    }
                }
                else
                {
                    error = GetContainsError(responsemerchantexception);
                }


            }
            catch (Exception)
            {
                // If anything throws, Spanish mode gets a generic retry text while English mode
                // keeps the English default set above.
                if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles)) error = "La transacción no pudo ser procesada. Por favor intente de nuevo.";
            }

            return error;
        }
        /// <summary>
        /// Lower-cases the exception text and checks it for known phrases. The checks are not
        /// exclusive and the last match in code order wins, so a text containing both "card number"
        /// and "card security" yields the security-code message.
        /// </summary>
        private static string GetContainsError(string responsemerchantexception)
        {
            string error = "The transaction cannot be processed. ";
            bool containserror = false;
            if (!string.IsNullOrEmpty(responsemerchantexception))
            {
                if (responsemerchantexception.ToLower().Contains("card has expired"))
                {
                    containserror = true;
                    if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles)) error = "La tarjeta de crédito ha expirado."; else error = "The credit card has expired.";
                }
                if (responsemerchantexception.ToLower().Contains("card number"))
                {
                    containserror = true;
                    if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles)) error = "Número de tarjeta invalido. Por favor ingrese nuevamente el número de tarjeta. "; else error = "Invalid card number. Please re-enter your card number. ";
                }
                if (responsemerchantexception.ToLower().Trim().Contains("card security"))
                {
                    containserror = true;
                    if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles)) error = "El codigo de seguridad es invalido. Por favor ingreselo nuevamente. "; else error = "The security code is invalid. Please re-enter the security code.";
                }
                if (responsemerchantexception.ToLower().Trim().Contains("card type diners"))
                {
                    containserror = true;
                    if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles)) error = "La tarjeta de crédito diners no está soportada. "; else error = "The card type diners is not supported.";
                }
                if (responsemerchantexception.ToLower().Trim().Contains("the given key was not present"))
                {
                    containserror = true;
                    if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles)) error = "La tarjeta de crédito no está soportada. "; else error = "The card type is not supported.";
                }
            }
            // With no phrase found, Spanish mode gets a generic retry text and English mode keeps
            // the default sentence set at the start.
            if (!containserror) if (string.IsNullOrEmpty(TM.Resources.Resource.Ingles)) error = "La transacción no pudo ser procesada. Por favor intente de nuevo.";

            return error;
        }
        #endregion
    }
    #endregion
}
