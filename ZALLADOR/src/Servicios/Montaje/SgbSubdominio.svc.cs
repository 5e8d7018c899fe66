/*
 * Exposes a WCF web service for subdomain records, with reads from a JSON file or the database and
 * writes through a LINQ to SQL context. Consultar resolves a name to its URL, the paging and
 * single-item reads project `Model.Subdominio` rows into `Objetos.Subdominio`, and ObtenerCanales
 * lists channels. Adding or updating a subdomain may create a channel row first and then call
 * CrearJsonSkin. CrearJsonSkin builds per-channel skin JSON and CSS files from the `skinSGB`
 * templates and records host-to-skin mappings in blob containers. Each call creates its own data
 * context, and public methods turn any exception into a null result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using Newtonsoft.Json;
using System.Web;
using System.ServiceModel.Web;
using System.Collections.Specialized;
using System.Configuration;
using System.Net;
using System.Text.RegularExpressions;
using System.Web.Hosting;
using System.Dynamic;
using Subdominio = ZALLADOR.Objetos.Subdominio;
using Canal = ZALLADOR.Objetos.Canal;


namespace ZALLADOR.Servicios.Montaje
{

    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceContract]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbSubdominio
    {

        [WebGet(UriTemplate = "Consultar?nombre={nombre}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public string Consultar(string nombre)
        {
            try
            {
                // The wildcard CORS header is added only when the referrer contains one of the
                // three listed host fragments; other callers still get the result.
                if (HttpContext.Current.Request.UrlReferrer != null &&
                    (HttpContext.Current.Request.UrlReferrer.ToString().ToLower().Contains("ventas-uno.example") == true ||
                    HttpContext.Current.Request.UrlReferrer.ToString().ToLower().Contains("ventas-dos.example") == true ||
                    HttpContext.Current.Request.UrlReferrer.ToString().ToLower().Contains("pagos-tres.example") == true))
                {

                    HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
                }
                var directory = System.Web.Hosting.HostingEnvironment.MapPath("~/Json/");
                var file = "Subdominios.json";
                // The file copy is preferred, and the database is queried only when the file
                // content is null or empty.
                var result = Comun.ObtenerArchivoJson(directory, file);



                if (!string.IsNullOrEmpty(result))
                {

                    List<Subdominio> c = JsonConvert.DeserializeObject<List<Subdominio>>(result);
                    // Only active entries match, and the first match's URL is returned; no match
                    // gives an empty string rather than null.
                    return c.Where(s => s.nombre == nombre && s.activo == true).Select(s => s.url).FirstOrDefault() ?? string.Empty;
                }
                else
                {

                    DatabaseDataContext database = new DatabaseDataContext();

                    return database.Subdominios.Where(s => s.Subdominio1 == nombre && s.Activo == true).Select(s => s.URL).FirstOrDefault() ?? string.Empty;
                }

            }
            catch (Exception)
            {
                // Any failure, such as malformed JSON, returns null, which callers can tell apart
                // from the empty-string "not found".
                return null;
            }
        }



        [WebGet(UriTemplate = "ObtenerSubdominioPaginado?cantidad={c}&pagina={p}&query={txt}", ResponseFormat = WebMessageFormat.Json)]
        public SubdominioPaginado ObtenerBannerPaisPaginado(string c, string p, string txt)
        {
            DateTime dt = Comun.ObtenerFechayHora();
            TimeSpan offset = Comun.ObtenerOffset();

            DatabaseDataContext Database = new DatabaseDataContext();


            int full;
            try
            {
                // When TryParse fails it leaves 0 in the out value instead of throwing, so a
                // non-numeric cantidad becomes 0 rather than reaching the catch.
                int.TryParse(c, out full);
            }
            catch
            {
                var err = new Error();
                err.Code = 2002;
                err.Message = "el parametro\u00A0(Cantidad) tiene un formato errado.";
                throw new WebFaultException<Error>(err, HttpStatusCode.BadRequest);
            }

            int page;
            try
            {
                int.TryParse(p, out page);
            }
            catch
            {
                var err = new Error();
                err.Code = 2002;
                err.Message = "el parametro\u00A0(Pagina) tiene un formato errado.";
                throw new WebFaultException<Error>(err, HttpStatusCode.BadRequest);
            }

            try
            {
                // The page number arrives 1-based and is made 0-based for Skip; a non-numeric
                // pagina becomes 0 and then -1, and Skip with a negative count skips nothing.
                page--;

                int count = 0;
                List<Subdominio> subs = new List<Subdominio>();


                SubdominioPaginado subDomPag = new SubdominioPaginado();

                // All rows are loaded into memory before the text filter and paging run.
                subs = Database.Subdominios.Select(t =>
    new Subdominio
    {
        nombre = t.Subdominio1,
        url = t.URL,
        CanalID = t.CanalID ?? 0,
        ID = t.ID

    }).ToList();

                if (!string.IsNullOrEmpty(txt))
                {
                    // The filter is a case-insensitive substring match on the name; a row with a
                    // null name throws here, and the method returns null.
                    subs = subs.Where(x => x.nombre.ToLower().Contains(txt.ToLower())).ToList();
                }



                count = subs.Count();

                // Newest IDs come first; for example, cantidad=10 and pagina=3 skip 20 items and
                // take the next 10.
                subDomPag.Subdominios = subs
                    .OrderByDescending(x => x.ID).Skip<Subdominio>(full * page).Take(full).ToArray<Subdominio>();

                // This is a ceiling division: 25 items at 10 per page gives 2.5, which has a
                // remainder, so 25/10+1 = 3 pages, while 20 items give exactly 2. A cantidad of 0
                // makes the decimal division throw, and the method returns null.
                subDomPag.CantidadPaginas = ((decimal.Parse(count.ToString()) / decimal.Parse(full.ToString())) % 1) == 0 ? count / full : int.Parse(((count / full) + 1).ToString());

                return subDomPag;
            }
            catch (Exception)
            {
                return null;
            }
        }




        [WebGet(UriTemplate = "ObtenerSubdominio?ID={ID}", ResponseFormat = WebMessageFormat.Json)]
        public Subdominio ObtenerSubdominio(string ID)
        {
            DateTime dt = Comun.ObtenerFechayHora();
            TimeSpan offset = Comun.ObtenerOffset();

            try
            {
                DatabaseDataContext Database = new DatabaseDataContext();

                // A non-numeric ID raises an exception that the catch turns into null; an unknown
                // ID also yields null through FirstOrDefault.
                Subdominio result = Database.Subdominios.Where(t => t.ID == Int32.Parse(ID)).Select(t =>
                    new Subdominio
                    {
                        ID = t.ID,
                        nombre = t.Subdominio1,
                        url = t.URL,
                        CanalID = t.CanalID ?? 0
                    }).FirstOrDefault();


                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        #region Guardar skin

        [WebInvoke(UriTemplate = "AgregarSubdominio", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public Subdominio AgregarSubdominio(NameValueCollection nvc)
        {

            DateTime dt = Comun.ObtenerFechayHora();
            TimeSpan offset = Comun.ObtenerOffset();

            try
            {
                DatabaseDataContext Database = new DatabaseDataContext();


                // The subdomain JSON is read from the first value of the posted collection.
                string strSubdominio = nvc == null ? string.Empty : nvc[0];
                Subdominio s = JsonConvert.DeserializeObject<Subdominio>(strSubdominio);

                #region crear canal


                // Non-landing subdomains get a new channel named after the subdomain. It is
                // submitted on its own so its generated ID exists before the subdomain row refers
                // to it.
                if (!s.Landing)
                {
                    var c = new Model.Canal
                    {
                        Ente = s.nombre,
                        EnteEspañol = s.nombre,
                        Usuario = ConfigurationManager.AppSettings["canalUsuario"],
                        Password = Database.ObtenerClave(ConfigurationManager.AppSettings["canalPassword"]),
                        StatusID = 1

                    };
                    Database.Canals.InsertOnSubmit(c);
                    Database.SubmitChanges();

                    s.CanalID = c.ID;
                }

                #endregion

                #region Subdominio



                // A CanalID of 0 means "no channel" and is stored as a null foreign key.
                Model.Subdominio subMod = new Model.Subdominio
                {
                    Subdominio1 = s.nombre,
                    URL = s.url,
                    CanalID = s.CanalID != 0 ? s.CanalID : (int?)null,
                    Activo = s.activo

                };

                Database.Subdominios.InsertOnSubmit(subMod);
                Database.SubmitChanges();
                // The generated key is copied back so the caller receives the stored ID.
                s.ID = subMod.ID;
                #endregion

                if (!s.Landing)
                {
                    // Skin files are built only after both rows are committed; an exception from
                    // CrearJsonSkin still returns null, but the rows stay saved.
                    CrearJsonSkin(s.CanalID, s.url);
                }

                return s;
            }
            catch (Exception)
            {
                return null;
            }

        }

        [WebInvoke(UriTemplate = "ActualizarSubdominio", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public Subdominio ActualizarSubdominio(NameValueCollection nvc)
        {
            DateTime dt = Comun.ObtenerFechayHora();
            TimeSpan offset = Comun.ObtenerOffset();
            try
            {
                DatabaseDataContext Database = new DatabaseDataContext();

                string strSubdominio = nvc == null ? string.Empty : nvc[0];
                Subdominio sub = JsonConvert.DeserializeObject<Subdominio>(strSubdominio);

                // If no row has this ID, subMod is null and the next line throws, so the method
                // returns null.
                Model.Subdominio subMod = Database.Subdominios.Where(tempb => tempb.ID == sub.ID).FirstOrDefault();

                // Only name, URL and channel are copied; the stored Activo flag is left as it was.
                subMod.Subdominio1 = sub.nombre;
                subMod.URL = sub.url;
                subMod.CanalID = sub.CanalID != 0 ? sub.CanalID : (int?)null;
                Database.SubmitChanges();


                if (sub.CanalID > 0)
                {

                    try
                    {
                        // CrearJsonSkin runs only when this BlobExiste call throws; the value it
                        // returns is not used.
                        var skinFile = Comun.BlobExiste("skin-css", string.Format("skin{0}-{1}.json",
                    bool.Parse(ConfigurationManager.AppSettings["test"]) ? "test" : "", sub.CanalID.ToString()));
                    }
                    catch (Exception)
                    {


                        CrearJsonSkin(sub.CanalID, sub.url);

                    }
                }


                return sub;
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion


        [WebGet(UriTemplate = "ObtenerCanales", ResponseFormat = WebMessageFormat.Json)]
        public Canal[] ObtenerCanales()
        {
            DatabaseDataContext Database = new DatabaseDataContext();
            try
            {
                List<Canal> l = new List<Canal>();
                // Channels are projected to ID and both name fields, with the Spanish-named column
                // mapped to EnteEspanol.
                l = Database.Canals.Select(t =>
                    new Canal
                    {

                        Ente = t.Ente,
                        EnteEspanol = t.EnteEspañol,
                        ID = t.ID

                    }).ToList<Canal>();



                return l.ToArray();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Rethrows every error, so the calling method's catch decides the outcome; files written
        /// before a failure stay in their containers.
        /// </summary>
        private void CrearJsonSkin(int canalId, string dominio)
        {
            try
            {
                var directorioContenedor = "skin-css";
                var directory = System.Web.Hosting.HostingEnvironment.MapPath("~/Json/");
                var file = "skinSGB.json";
                var result = Comun.ObtenerArchivoJson(directory, file);
                // The template is parsed twice so dynRecent can be enumerated while dynAll is
                // rewritten, because changing the collection being enumerated would throw.
                var dynRecent = JsonConvert.DeserializeObject<ExpandoObject>(result);
                var dynAll = JsonConvert.DeserializeObject<ExpandoObject>(result);
                IDictionary<string, Object> variables = new ExpandoObject();

                foreach (var item in dynRecent)
                {
                    var c = dynAll as IDictionary<string, Object>;
                    var value = item.Value as IDictionary<string, Object>;
                    // Each template entry is expected to be an object; a non-object entry makes
                    // value null and the lookup throws. For example,
                    // {"fondo":{"value":"#fff","skinvar":true}} flattens to "fondo":"#fff" in
                    // dynAll and also goes into variables.
                    var val = value.ContainsKey("value") ? value["value"] : string.Empty;
                    // A key named canalid in any letter case is overwritten with the channel ID,
                    // whatever the template holds.
                    val = item.Key.ToString().Equals("canalid", StringComparison.InvariantCultureIgnoreCase) ? canalId : val;
                    if (c.ContainsKey(item.Key))
                        c[item.Key] = val;
                    else
                        c.Add(item.Key, val);

                    if (value.ContainsKey("skinvar"))
                    {

                        // Only entries flagged with skinvar reach the variables file; Add throws
                        // if a key is already present.
                        variables.Add(item.Key, val);
                    }



                }

                string retVal = JsonConvert.SerializeObject(dynAll);
                Comun.GenerarJsonEnContenedor(directorioContenedor, string.Format("skin{0}-{1}.json",
                    bool.Parse(ConfigurationManager.AppSettings["test"]) ? "test" : "", canalId), retVal);

                #region skin en css

                retVal = Comun.ObtenerArchivoJsonContenedor(directorioContenedor, "skinSGB.css");

                // Matches CSS custom properties with lowercase alphanumeric names and a single
                // alphanumeric value, optionally starting with #, such as "--primario: #ff0000;",
                // which becomes the pair "--primario" → "#ff0000".
                Regex rgx = new Regex(@"(\--[a-z0-9]+:[ ]*\#?[a-z0-9A-Z]+;)");
                MatchCollection matches = rgx.Matches(retVal);
                for (int i = 0; i < matches.Count; i++)
                {
                    variables.Add(matches[i].Value.Split(':')[0].Trim(), matches[i].Value.Split(':')[1].Trim().Replace(";", ""));
                }
                // The CSS template is saved unchanged under the channel-specific name with a
                // text/css content type; only the extracted variables are used further.
                Comun.GenerarJsonEnContenedor(directorioContenedor, string.Format("skin{0}-{1}.css",
                   bool.Parse(ConfigurationManager.AppSettings["test"]) ? "test" : "", canalId), retVal, "text/css");


                #endregion


                #region creando el skinid.json


                // dominio must be an absolute URL, or the Uri constructor throws; only its host is
                // stored in the mapping.
                Uri myUri = new Uri(dominio);
                var host = myUri.Host;

                result = Comun.ObtenerArchivoJsonContenedor("skin-id", "SubdominiosSkin.json");

                var objs = JsonConvert.DeserializeObject<List<SubdominioSkin>>(result);
                if (objs.Where(x => x.dominio.Equals(host)).Count() == 0)
                {
                    objs.Add(new SubdominioSkin { dominio = host, SkinID = canalId });
                }
                else
                {
                    // The Select mutates the matching entry and Single forces it to run. Single
                    // throws if the host appears more than once.
                    var s = objs.Where(x => x.dominio.Equals(host)).Select(x => { x.SkinID = canalId; return x; }).Single();
                }

                retVal = JsonConvert.SerializeObject(objs);

                // The whole host-to-skin list is rewritten each time, so the last write wins for
                // concurrent calls.
                Comun.GenerarJsonEnContenedor("skin-id", "SubdominiosSkin.json", retVal);





                #endregion





                // Holds the template skinvar entries plus every custom property found in the CSS,
                // in that order.
                retVal = JsonConvert.SerializeObject(variables);

                Comun.GenerarJsonEnContenedor(directorioContenedor, string.Format("skinVariables{0}-{1}.json",
                    bool.Parse(ConfigurationManager.AppSettings["test"]) ? "test" : "", canalId), retVal);

            }
            catch (Exception)
            {

                throw;
            }
        }

    }
}
