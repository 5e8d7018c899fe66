/*
 * Exposes video title records as a WCF REST service that returns JSON. Two GET endpoints read rows
 * from VideoTitles, or from the DashBoardObtenerVideoPorProductoraEmpresa procedure, into Videos
 * objects. Two POST endpoints take a JSON Videos from the "video" form field and update or insert
 * a row. Every call builds its own DatabaseDataContext and disposes it in finally, and the writes
 * wrap SubmitChanges in an explicit transaction. ObtenerPorID converts stored dates into Eastern
 * Standard Time, and the writes convert incoming dates back from it, both through Comun helpers.
 */
using System;
using System.Linq;
using System.Web;
using System.ServiceModel.Web;
using ZALLADOR.Objetos;
using ZALLADOR.Model;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Net;
using Newtonsoft.Json;
using System.Collections.Specialized;

namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// PerCall gives each request a fresh instance, so nothing is shared between calls. Allowing
    /// ASP.NET compatibility is what lets ObtenerPorUsuario reach HttpContext.Current, but only
    /// when the host enables that mode.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [ServiceContract]
    public class SgbVideo
    {

        /// <summary>
        /// All query values arrive as strings. Pagina is 1-based, and Cantidad is the page size.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerFiltro?Pagina={p}&Nombre={Nombre}&Cantidad={cant}&VideoID={vID}&empresaID={emid}&productoraID={pid}", ResponseFormat = WebMessageFormat.Json)]
        public FiltroVideo ObtenerFiltro(string p, string Nombre, string cant, string vID = "0",string emid="0",string pid="0")
        {
            DatabaseDataContext context = new DatabaseDataContext();

            int EmpresaID;
            int videoID = 0;
            int productoraID;
            int pagina = 0;
            int cantidad = 0;

            // TryParse leaves 0 when a value is missing or not numeric, and 0 switches the
            // matching filter off below.
            int.TryParse(vID, out videoID);
            int.TryParse(pid, out productoraID);
            int.TryParse(p, out pagina);
            int.TryParse(cant, out cantidad);
            int.TryParse(emid, out EmpresaID);
            // Turns the 1-based page into a 0-based page index. A page of 0 or one that does not
            // parse becomes -1, so the Skip below skips nothing and the first page comes back.
            pagina = pagina - 1;

            try
            {
                // The query is only composed here, so the Where clauses below are added to it
                // before ToList runs it against the database.
                var Videos = (from v in context.VideoTitles
                              select new Videos
                              {
                                  ID = v.ID,
                                  Nombre = v.videotitle1,
                                  CompraOneTime = v.oneTimePurchase,
                                  PrecioOneTime = (v.oneTimePurchaseAmount ?? 0),
                                  Gratuito = v.Free,
                                  FechaLanzamiento = v.releaseDate,
                                  LoginVideoID = v.loginVideoID,
                                  DescripcionCorta = v.shortDescription,
                                  DescripcionLarga = v.fullDescription,
                                  EmpresaID = v.EmpresaID ?? 0,
                                  FechaFin = v.expirationDate ?? new DateTime(1900,1,1),
                                  Incluye = v.Incluye,
                                  LinkAcceso = v.LinkAcceso,
                                  NoOlvides = v.NoOlvides,
                                  PrecioRenta = v.rentalPriceAmount ?? 0,
                                  ProductoraID = v.ProductoraID ?? 0,
                                  Renta =  v.rentalPrice,
                                  TiempoRenta = v.rentalPriceTime ?? 0,
                                  Url = v.Url,
                                  UsuarioID=v.UsuarioID??0
                              });

                // EmpresaID 0 (absent) and EmpresaID 1 both skip the company filter, so either one
                // returns videos of every company.
                if (EmpresaID != 1 && EmpresaID!=0)
                    Videos = Videos.Where(x=>x.EmpresaID==EmpresaID);
                // Case-insensitive substring match on the title, made by upper-casing both sides.
                // It applies unless Nombre is exactly empty.
                if (Nombre != string.Empty)
                    Videos = Videos.Where(x => x.Nombre.ToUpper().Contains(Nombre.ToUpper()));
                if (productoraID != 0)
                    Videos = Videos.Where(x => x.ProductoraID == productoraID);
                if (videoID != 0)
                    Videos = Videos.Where(x => x.ID == videoID);

                FiltroVideo f = new FiltroVideo();

                // Runs the query newest ID first and then removes duplicates in memory using
                // ComparadorVideoSimple. The page count is taken from this full filtered list.
                var videosList =Videos.OrderByDescending(x=>x.ID).ToList().Distinct(new ComparadorVideoSimple()).ToList();

                // Takes one page of the list. For example, Pagina=2 and Cantidad=10 give index 1,
                // which skips 10 and takes 10, so items 11 to 20 come back, again ordered by
                // descending ID.
                f.Video = videosList.ToList().Skip(pagina * cantidad).Take(cantidad).ToList().Distinct(new ComparadorVideoSimple()).OrderByDescending(x => x.ID).ToArray();
                // Rounds the page count up. With 25 videos and Cantidad 10, 2.5 % 1 is not 0, so
                // the result is 25/10 + 1 = 3; with 20 videos it is exactly 2. A Cantidad of 0
                // throws DivideByZeroException in the decimal division, and the catch below
                // reports it.
                f.CantidadPaginas = decimal.Parse(videosList.Count().ToString()) / decimal.Parse(cantidad.ToString()) % 1 == 0 ? videosList.Count() / cantidad : int.Parse((((videosList.Count() / cantidad)) + 1).ToString());

                return f;
            }
            catch (Exception ex)
            {
                // Any failure becomes an Error with Code 0 and the exception text, sent as a
                // WebFaultException with status NoContent.
                Error g = new Error();
                g.Code = 0;
                g.Message = ex.Message;

                throw new WebFaultException<Error>(g, HttpStatusCode.NoContent);
            }
            finally
            {
                context.Dispose();
            }
        }

        /// <summary>
        /// Returns only ID and Nombre for each video the procedure yields for the given user.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerPorUsuario?usuarioID={uID}", ResponseFormat = WebMessageFormat.Json)]
        public Videos[] ObtenerPorUsuario(string uID)
        {
            // These CORS headers are written straight onto the ASP.NET response. That needs
            // HttpContext.Current, so the host must run in compatibility mode.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

            DatabaseDataContext context = new DatabaseDataContext();

            int usuarioID = 0;
            // A user ID that does not parse is passed to the procedure as 0.
            int.TryParse(uID, out usuarioID);

            try
            {
                Videos[] videos = (from v in context.DashBoardObtenerVideoPorProductoraEmpresa(usuarioID)
                                  select new Videos { ID = v.ID, Nombre = v.Nombre }).ToList().ToArray();

                return videos;
            }
            catch (Exception ex)
            {
                Error g = new Error();
                g.Code = 0;
                g.Message = ex.Message;

                throw new WebFaultException<Error>(g, HttpStatusCode.NoContent);
            }
            finally
            {
                context.Dispose();
            }
        }

        /// <summary>
        /// Returns the single video with that ID, or null when none matches, because of
        /// FirstOrDefault.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerPorID?id={vID}", ResponseFormat = WebMessageFormat.Json)]
        public Videos ObtenerPorID(string vID)
        {
            DatabaseDataContext context = new DatabaseDataContext();

            int videoID = 0;
            int.TryParse(vID, out videoID);

            try
            {
                Videos video = 
                    context.VideoTitles.Where(v => v.ID == videoID).Select(v =>
                    new Videos
                    {
                        ID = v.ID,
                        Nombre = v.videotitle1,
                        CompraOneTime = v.oneTimePurchase,
                        PrecioOneTime = (v.oneTimePurchaseAmount ?? 0),
                        Gratuito = v.Free,
                        FechaLanzamiento = Comun.DateTimeWithZone(v.releaseDate, TimeZoneInfo.FindSystemTimeZoneById("Eastern Standard Time")),
                        LoginVideoID = v.loginVideoID,
                        DescripcionCorta = v.shortDescription,
                        DescripcionLarga = v.fullDescription,
                        EmpresaID = v.EmpresaID ?? 0,
                        FechaFin = Comun.DateTimeWithZone(v.expirationDate ?? new DateTime(1900, 1, 1), TimeZoneInfo.FindSystemTimeZoneById("Eastern Standard Time")),
                        Incluye = v.Incluye,
                        LinkAcceso = v.LinkAcceso,
                        NoOlvides = v.NoOlvides,
                        PrecioRenta = v.rentalPriceAmount ?? 0,
                        ProductoraID = v.ProductoraID ?? 0,
                        Renta = v.rentalPrice,
                        TiempoRenta = v.rentalPriceTime ?? 0,
                        Url = v.Url,
                        UsuarioID = v.UsuarioID ?? 0
                    }).FirstOrDefault();

                return video;
            }
            catch (Exception ex)
            {
                Error g = new Error();
                g.Code = 0;
                g.Message = ex.Message;

                throw new WebFaultException<Error>(g, HttpStatusCode.NoContent);
            }
            finally
            {
                context.Dispose();
            }
        }

        /// <summary>
        /// Overwrites an existing row with the posted video and reports the outcome only as true or
        /// false.
        /// </summary>
        [WebInvoke(UriTemplate = "ActualizarVideo", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool ActualizarVideo(NameValueCollection nvc)
        {
            // A null or key-less form collection is treated like a missing field. Either way the
            // call ends in a 400 with code 2001.
            string strVideo = nvc == null || !nvc.HasKeys() ? string.Empty : (nvc["video"]);

            if (string.IsNullOrEmpty(strVideo))
            {
                Error p = new Error();
                p.Code = 2001;
                p.Message = "Faltó definir el parametro\u00A0(Video).";
                throw new WebFaultException<Error>(p, HttpStatusCode.BadRequest);
            }

            // Deserialization happens before the context and transaction exist, so malformed JSON
            // throws out of the method instead of returning false.
            Videos Video = JsonConvert.DeserializeObject<Videos>(strVideo);

            DatabaseDataContext context = new DatabaseDataContext();
            // The connection is opened explicitly and its transaction is assigned to the context,
            // so SubmitChanges writes inside that transaction.
            context.Connection.Open();
            context.Transaction = context.Connection.BeginTransaction();

            try
            {
                // An unknown ID returns false before any field is changed or submitted.
                VideoTitle v = context.VideoTitles.Where(vi => vi.ID == Video.ID).FirstOrDefault();

                if (v == null)
                    return false;

                v = context.VideoTitles.Where(vi => vi.ID == Video.ID).First();

                v.videotitle1 = Video.Nombre;
                v.oneTimePurchase = Video.CompraOneTime;
                v.oneTimePurchaseAmount =Video.PrecioOneTime;
                v.Free = Video.Gratuito;
                // Incoming dates are taken as Eastern Standard Time and converted back with
                // DateTimeWithOutZone, which mirrors ObtenerPorID.
                v.releaseDate = Comun.DateTimeWithOutZone(Video.FechaLanzamiento, TimeZoneInfo.FindSystemTimeZoneById("Eastern Standard Time"));
                v.loginVideoID = Video.LoginVideoID;
                v.shortDescription = Video.DescripcionCorta;
                v.fullDescription = Video.DescripcionLarga;
                // An EmpresaID of 0 means "not given" and keeps the stored company. ProductoraID
                // below works the same way, while every other field is overwritten even when it is
                // empty.
                if(Video.EmpresaID!=0)
                    v.EmpresaID = Video.EmpresaID;
                v.expirationDate = Comun.DateTimeWithOutZone(Video.FechaFin, TimeZoneInfo.FindSystemTimeZoneById("Eastern Standard Time"));
                v.Incluye = Video.Incluye;
                v.LinkAcceso = Video.LinkAcceso;
                v.NoOlvides = Video.NoOlvides;
                v.rentalPriceAmount = Video.PrecioRenta;
                if (Video.ProductoraID != 0)
                    v.ProductoraID = Video.ProductoraID;
                v.rentalPrice = Video.Renta;
                v.rentalPriceTime = Video.TiempoRenta;
                v.Url = Video.Url;
                v.UsuarioID = Video.UsuarioID;

                // The commit follows SubmitChanges. Any exception in this block rolls the
                // transaction back and turns into a false result.
                context.SubmitChanges();
                context.Transaction.Commit();

                return true;
            }
            catch (Exception)
            {
                context.Transaction.Rollback();
                return false;
            }
            finally
            {
                // The transaction is detached from the context before the connection is closed and
                // the context is disposed.
                context.Transaction = null;
                context.Connection.Close();
                context.Dispose();
            }
        }

        /// <summary>
        /// Inserts a new row from the posted video, with the same payload rules and the same 2001
        /// error as ActualizarVideo.
        /// </summary>
        [WebInvoke(UriTemplate = "AgregarVideo", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool AgregarVideo(NameValueCollection nvc)
        {
            string strVideo = nvc == null || !nvc.HasKeys() ? string.Empty : (nvc["video"]);

            if (string.IsNullOrEmpty(strVideo))
            {
                Error p = new Error();
                p.Code = 2001;
                p.Message = "Faltó definir el parametro\u00A0(Video).";
                throw new WebFaultException<Error>(p, HttpStatusCode.BadRequest);
            }

            Videos Video = JsonConvert.DeserializeObject<Videos>(strVideo);

            DatabaseDataContext context = new DatabaseDataContext();
            context.Connection.Open();
            context.Transaction = context.Connection.BeginTransaction();

            try
            {
                VideoTitle v = new VideoTitle();

                v.videotitle1 = Video.Nombre;
                v.oneTimePurchase = Video.CompraOneTime;
                v.oneTimePurchaseAmount = Video.PrecioOneTime;
                v.Free = Video.Gratuito;
                v.releaseDate = Comun.DateTimeWithOutZone(Video.FechaLanzamiento, TimeZoneInfo.FindSystemTimeZoneById("Eastern Standard Time"));
                v.loginVideoID = Video.LoginVideoID;
                v.shortDescription = Video.DescripcionCorta;
                v.fullDescription = Video.DescripcionLarga;
                // When EmpresaID is 0 the column keeps the new entity's default instead of being
                // set to 0, and ProductoraID is handled the same way.
                if (Video.EmpresaID != 0)
                    v.EmpresaID = Video.EmpresaID;
                v.expirationDate = Comun.DateTimeWithOutZone(Video.FechaFin, TimeZoneInfo.FindSystemTimeZoneById("Eastern Standard Time"));
                v.Incluye = Video.Incluye;
                v.LinkAcceso = Video.LinkAcceso;
                v.NoOlvides = Video.NoOlvides;
                v.rentalPriceAmount = Video.PrecioRenta;
                if (Video.ProductoraID != 0)
                    v.ProductoraID = Video.ProductoraID;
                v.rentalPrice = Video.Renta;
                v.rentalPriceTime = Video.TiempoRenta;
                v.Url = Video.Url;
                v.UsuarioID = Video.UsuarioID;

                // InsertOnSubmit only queues the row, and the INSERT runs at SubmitChanges inside
                // the transaction. The caller gets true but not the new ID.
                context.VideoTitles.InsertOnSubmit(v);
                
                context.SubmitChanges();
                context.Transaction.Commit();

                return true;
            }
            catch (Exception)
            {
                // A failed insert rolls back, so no partial row remains, and the method returns
                // false.
                context.Transaction.Rollback();
                return false;
            }
            finally
            {
                context.Transaction = null;
                context.Connection.Close();
                context.Dispose();
            }
        }
    }
}
