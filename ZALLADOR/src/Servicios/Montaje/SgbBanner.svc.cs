/*
 * Exposes a per-call WCF REST service that creates, edits and lists banners, and edits "play"
 * banners, backed by a LINQ to SQL data context and image uploads through CdnImages. Write
 * endpoints receive a posted NameValueCollection whose value holds a JSON object or array, which
 * Newtonsoft deserializes into the transfer types. For country banners the row is saved before any
 * image goes out, because the upload is keyed by the database ID. Every method opens its own
 * DatabaseDataContext, and most failures are caught and turned into a null response rather than an
 * HTTP error.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Data;
using System.Collections.Specialized;
using System.Drawing.Imaging;
using System.Net;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using Newtonsoft.Json;
using System.Web;


namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// PerCall gives each request a fresh instance, so no state is shared between calls. The upload
    /// paths call HttpContext.Current, which exists only when the host runs in ASP.NET
    /// compatibility mode, and this attribute permits that mode.
    /// </summary>
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehaviorAttribute(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbBanner
    {
        [WebInvoke(UriTemplate = "Agregar",
        Method = "POST",
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json)]
        public Banner Agregar(NameValueCollection nvc)
        {
            // These values are only used as the upload timestamp string, formatted with a 12-hour
            // clock ("hh") and no AM/PM marker.
            DateTime FechaModificacion = Comun.ObtenerFechayHora(null);
            TimeSpan Offset = Comun.ObtenerOffset();
            try
            {

                // The JSON is read from the first value in the collection, whatever its key.
                string banner = nvc == null ? string.Empty : nvc[0];
                Banner ban = JsonConvert.DeserializeObject<Banner>(banner);
                // Only the image is handled here: it is base64-decoded and sent to the "Banner"
                // destination keyed by CategoriaID. Nothing is written to the database, and the
                // deserialized object is echoed back.
                if (!string.IsNullOrEmpty(ban.Imagen))
                {
                    // The physical path of the parent of the current virtual directory is passed
                    // as the base path for the upload.
                    string ruta = System.Web.HttpContext.Current.Server.MapPath("../");
                    CdnImages.UploadToCdn(ruta, "Banner", Convert.FromBase64String(ban.Imagen).ToArray(), FechaModificacion.ToString("dd-MM-yyyy hh:mm:ss"), ban.CategoriaID);
                }
                return ban;
            }
            catch (Exception ex)
            {
                // Any failure, including bad JSON or invalid base64, yields a null body instead of
                // a fault.
                return null;
            }
        }


        [WebInvoke(UriTemplate = "AgregarBannerPais",
        Method = "POST",
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json)]
        public BannerPais AgregarBannerPais(NameValueCollection nvc)
        {
            DateTime FechaModificacion = Comun.ObtenerFechayHora(null);
            TimeSpan Offset = Comun.ObtenerOffset();
            try
            {
                DatabaseDataContext m = new DatabaseDataContext();
                string banner = nvc == null ? string.Empty : nvc[0];
                BannerPais ban = JsonConvert.DeserializeObject<BannerPais>(banner);
                // TextoBoton is kept only when Boton is true. Otherwise it is stored as an empty
                // string, so a hidden button never carries stale text.
                BannerPai nBanner = new BannerPai
                {
                    Boton = ban.Boton,
                    BotonUrl = ban.BotonUrl,
                    EventoNombre = ban.EventoNombre,
                    FechaFin = ban.FechaFin,
                    FechaInicio = ban.FechaInicio,
                    NombreBanner = ban.NombreBanner,
                    Orden = ban.Orden,
                    PaisID = ban.PaisID,
                    Posicion = ban.Posicion,
                    TextoPrincipal = ban.TextoPrincipal,
                    TextoSecundario = ban.TextoSecundario,
                    TimeZone = ban.TimeZone,
                    TextoBoton = ban.Boton ? ban.TextoBoton : string.Empty
                };
                m.BannerPais.InsertOnSubmit(nBanner);
                // SubmitChanges must run before the uploads because it fills nBanner.ID, and both
                // images are keyed by that generated ID.
                m.SubmitChanges();
                // The new key is copied back so the caller receives the ID of the created row.
                ban.ID = nBanner.ID;
                if (!string.IsNullOrEmpty(ban.Imagen))
                {
                    string ruta = System.Web.HttpContext.Current.Server.MapPath("../");
                    // Desktop and mobile images go to separate destinations under the same banner
                    // ID, and either may be omitted.
                    CdnImages.UploadToCdn(ruta, "Bannerimagen", Convert.FromBase64String(ban.Imagen).ToArray(), FechaModificacion.ToString("dd-MM-yyyy hh:mm:ss"), nBanner.ID);
                }
                if (!string.IsNullOrEmpty(ban.ImagenMovil))
                {
                    string ruta = System.Web.HttpContext.Current.Server.MapPath("../");
                    CdnImages.UploadToCdn(ruta, "Bannerimagenmovil", Convert.FromBase64String(ban.ImagenMovil).ToArray(), FechaModificacion.ToString("dd-MM-yyyy hh:mm:ss"), nBanner.ID);
                }
                return ban;
            }
            catch (Exception ex)
            {
                // If an upload fails after SubmitChanges, the row stays inserted even though the
                // caller gets null.
                return null;
            }
        }

        [WebInvoke(UriTemplate = "ActualizarBannerPais",
       Method = "POST",
       RequestFormat = WebMessageFormat.Json,
       ResponseFormat = WebMessageFormat.Json)]
        public BannerPais ActualizarBannerPais(NameValueCollection nvc)
        {
            DateTime FechaModificacion = Comun.ObtenerFechayHora(null);
            TimeSpan Offset = Comun.ObtenerOffset();
            try
            {
                DatabaseDataContext m = new DatabaseDataContext();
                string banner = nvc == null ? string.Empty : nvc[0];
                BannerPais ban = JsonConvert.DeserializeObject<BannerPais>(banner);
                // A missing ID leaves tban null. The next assignment then throws, and the catch
                // returns null.
                BannerPai tban = m.BannerPais.Where(tempb => tempb.ID == ban.ID).FirstOrDefault();
                tban.Boton = ban.Boton;
                tban.BotonUrl = ban.BotonUrl;
                tban.EventoNombre = ban.EventoNombre;
                tban.FechaFin = ban.FechaFin;
                tban.FechaInicio = ban.FechaInicio;
                tban.NombreBanner = ban.NombreBanner;
                tban.Orden = ban.Orden;
                tban.PaisID = ban.PaisID;
                tban.Posicion = ban.Posicion;
                tban.TextoPrincipal = ban.TextoPrincipal;
                tban.TextoSecundario = ban.TextoSecundario;
                tban.TimeZone = ban.TimeZone;
                // TextoBoton follows the same rule as on insert and is cleared when the button is
                // turned off.
                tban.TextoBoton = ban.Boton ? ban.TextoBoton : string.Empty;
                // The field changes are committed before the images are decoded. Bad base64
                // therefore still leaves the text update saved.
                m.SubmitChanges();
                if (!string.IsNullOrEmpty(ban.Imagen))
                {
                    string ruta = System.Web.HttpContext.Current.Server.MapPath("../");
                    CdnImages.UploadToCdn(ruta, "Bannerimagen", Convert.FromBase64String(ban.Imagen).ToArray(), FechaModificacion.ToString("dd-MM-yyyy hh:mm:ss"), tban.ID);
                }
                if (!string.IsNullOrEmpty(ban.ImagenMovil))
                {
                    string ruta = System.Web.HttpContext.Current.Server.MapPath("../");
                    CdnImages.UploadToCdn(ruta, "Bannerimagenmovil", Convert.FromBase64String(ban.ImagenMovil).ToArray(), FechaModificacion.ToString("dd-MM-yyyy hh:mm:ss"), tban.ID);
                }
                return ban;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        [WebGet(UriTemplate = "ObtenerBannerPais?ID={bID}",
        ResponseFormat = WebMessageFormat.Json)]
        public BannerPais ObtenerBannerPais(string bID)
        {
            DateTime FechaModificacion = Comun.ObtenerFechayHora(null);
            TimeSpan Offset = Comun.ObtenerOffset();
            try
            {

                var m = new DatabaseDataContext();
                // int.Parse runs inside the query expression, so a non-numeric ID throws and ends
                // in a null response. An unknown ID also returns null, through FirstOrDefault.
                var banner = m.BannerPais.Where(t => t.ID == int.Parse(bID)).Select(t => new BannerPais
                {
                    Boton = t.Boton,
                    BotonUrl = t.BotonUrl,
                    EventoNombre = t.EventoNombre,
                    FechaFin = t.FechaFin,
                    FechaInicio = t.FechaInicio,
                    ID = t.ID,
                    NombreBanner = t.NombreBanner,
                    Orden = t.Orden,
                    PaisID = t.PaisID,
                    TimeZone = t.TimeZone,
                    TextoSecundario = t.TextoSecundario,
                    TextoPrincipal = t.TextoPrincipal,
                    Posicion = t.Posicion,
                    TextoBoton = t.Boton ? t.TextoBoton : string.Empty
                }).FirstOrDefault();
                return banner;

            }
            catch (Exception ex)
            {
                return null;
            }
        }

        [WebGet(UriTemplate = "ObtenerBannerPaisPaginado?Pais={pID}&cantidad={c}&pagina={p}&query={txt}",
ResponseFormat = WebMessageFormat.Json)]
        public BannerPaginado ObtenerBannerPaisPaginado(string c, string p, string txt, string pID = "0")
        {
            int Pais;
            DateTime FechaModificacion = Comun.ObtenerFechayHora(null);
            TimeSpan Offset = Comun.ObtenerOffset();
            var m = new DatabaseDataContext();
            int cantidad, pagina; try
            {
                // A non-numeric or missing country leaves Pais at 0, which selects the
                // all-countries branch below.
                var xs = int.TryParse(pID, out Pais);
            }
            catch
            {
                var error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(ID) tiene un formato errado.";
                // A rejected parameter is reported as HTTP 400 carrying an Error body with code
                // 2002.
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            try
            {
                // A non-numeric cantidad becomes 0. The page-count division then throws, so the
                // caller receives null.
                var xs = int.TryParse(c, out cantidad);
            }
            catch
            {
                var error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(Cantidad) tiene un formato errado.";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            try
            {
                var xs = int.TryParse(p, out pagina);
            }
            catch
            {
                var error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0(Pagina) tiene un formato errado.";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            try
            {
                // Pages arrive 1-based and are made 0-based for Skip. For example, pagina=2 with
                // cantidad=10 skips 10 rows and takes the next 10.
                pagina = pagina - 1;
                int total = 0;
                List<BannerPais> banners = new List<BannerPais>();
                var listado = new BannerPaginado();
                if (Pais == 0)
                {
                    // The whole table is materialized, and filtering, de-duplication and paging
                    // all happen in memory afterwards.
                    banners = m.BannerPais.Select(t => new BannerPais
                    {
                        Boton = t.Boton,
                        BotonUrl = t.BotonUrl,
                        EventoNombre = t.EventoNombre,
                        FechaFin = t.FechaFin,
                        FechaInicio = t.FechaInicio,
                        ID = t.ID,
                        NombreBanner = t.NombreBanner,
                        Orden = t.Orden,
                        PaisID = t.PaisID,
                        TimeZone = t.TimeZone,
                        TextoSecundario = t.TextoSecundario,
                        TextoPrincipal = t.TextoPrincipal,
                        Posicion = t.Posicion,
                        TextoBoton = t.Boton ? t.TextoBoton : string.Empty
                    }).ToList();
                    // With no country filter, total is the raw row count.
                    total = m.BannerPais.Select(ev => ev.ID).ToList().Count();

                }
                else
                {
                    banners = m.BannerPais.Where(t => t.PaisID == Pais).Select(t => new BannerPais
                    {
                        Boton = t.Boton,
                        BotonUrl = t.BotonUrl,
                        EventoNombre = t.EventoNombre,
                        FechaFin = t.FechaFin,
                        FechaInicio = t.FechaInicio,
                        ID = t.ID,
                        NombreBanner = t.NombreBanner,
                        Orden = t.Orden,
                        PaisID = t.PaisID,
                        TimeZone = t.TimeZone,
                        TextoSecundario = t.TextoSecundario,
                        TextoPrincipal = t.TextoPrincipal,
                        Posicion = t.Posicion,
                        TextoBoton = t.Boton ? t.TextoBoton : string.Empty
                    }).ToList();
                    // With a country, total is the count of distinct IDs in that country.
                    total = m.BannerPais.Where(t => t.PaisID == Pais).Select(t => t.ID).ToList().Distinct().Count();
                }
                if (!string.IsNullOrEmpty(txt))
                {
                    // The text search is an ordinal, case-sensitive substring match on
                    // NombreBanner. A row with a null name throws here, which returns null for the
                    // whole page.
                    banners = banners.Where(x => x.NombreBanner.Contains(txt)).ToList();
                    // After a search, total becomes the number of matching rows, counted before
                    // the Distinct below is applied.
                    total = banners.Count();
                }

                // Rows are de-duplicated with ComparadorBannerPais, ordered by descending ID so
                // the newest come first, then sliced to one page.
                listado.banners = banners.Distinct(new ComparadorBannerPais()).OrderByDescending(x => x.ID).Skip((int)pagina * cantidad).Take(cantidad).ToArray();

                // The page count rounds up. For total=25 and cantidad=10, 25/10 is 2.5, which
                // leaves a remainder, so the result is 25/10+1 = 3. For total=20 it is exactly 2.
                // For total=0 the result is 0.
                listado.CantidadPaginas = decimal.Parse(total.ToString()) / decimal.Parse(cantidad.ToString()) % 1 == 0 ? total / cantidad : int.Parse((total / cantidad + 1).ToString());

                return listado;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        [WebGet(UriTemplate = "ObtenerBannerPlay",
        ResponseFormat = WebMessageFormat.Json)]
        public BannerPlay[] ObtenerBannerPlay()
        {
            try
            {
                var m = new DatabaseDataContext();
                // A missing start or end date is replaced with the current time, so clients always
                // receive both dates.
                return m.BannerPlayPortalWebs.Select(t => new BannerPlay()
                {
                    id = t.ID,
                    fechaFin = t.FechaFin ?? DateTime.Now,
                    fechaInicio = t.FechaInicio ?? DateTime.Now,
                    url = t.url,
                }
            ).ToArray();
            }
            catch (Exception)
            {
                return null;
            }
        }

        [WebInvoke(UriTemplate = "ActualizarBannerPlay",
        Method = "POST",
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json)]
        public BannerPlay ActualizarBannerPlay(NameValueCollection nvc)
        {
            try
            {
                var m = new DatabaseDataContext();
                // Unlike the other write endpoints, this one reads the JSON array from the
                // "Banner" key rather than from the first value.
                string banner = nvc == null ? string.Empty : nvc["Banner"];
                BannerPlay[] banners = JsonConvert.DeserializeObject<BannerPlay[]>(banner);
                foreach (var item in banners)
                {
                    // First throws when an ID is unknown. Items before it have already been
                    // committed, and the call returns null.
                    var ban = m.BannerPlayPortalWebs.Where(ba => ba.ID == item.id).First();
                    ban.url = item.url;
                    // The URL is always updated, while the image is replaced only when one is
                    // supplied for this item.
                    if (!string.IsNullOrEmpty(item.Imagen))
                    {
                        byte[] imagen = null;
                        imagen = Convert.FromBase64String(item.Imagen);
                        // Parallel.Invoke returns only after the upload finishes, so each item's
                        // image upload completes before its changes are committed.
                        Parallel.Invoke(() =>
                    {
                        // The upload uses UTC time, whereas the country-banner uploads use the
                        // time from Comun.ObtenerFechayHora.
                        CdnImages.UploadToblob("banner", "bannerplay", imagen.ToArray(), DateTime.UtcNow.ToString("dd-MM-yyyy hh:mm:ss"), item.id);
                    });
                    }
                    // Committing once per item means each banner is saved independently of the
                    // ones after it.
                    m.SubmitChanges();
                }
                // An empty BannerPlay signals success, and null signals that some step failed.
                return new BannerPlay();
            }
            catch (Exception)
            {
                return null;
            }
        }

    }
}
