/*
 * Exposes a WCF REST service for a video platform that registers and signs in users, changes
 * passwords, manages authors and video titles, and returns Azure Storage SAS strings. Each call is
 * per-call and opens its own DatabaseDataContext, so no state is shared between requests beyond
 * the database and blob storage. POST endpoints take a NameValueCollection whose values are read
 * either by key or, for JSON payloads, as the first value, then deserialized with Json.NET. Author
 * and video writes save the row first so its generated ID can name the image uploaded to the
 * "imagesvideos" container through CdnImages. Most endpoints add permissive CORS headers to the
 * current ASP.NET response.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Net;
using System.Collections.Specialized;
using System.Configuration;
using System.Web.Configuration;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using System.ServiceModel.Web;
using Microsoft.WindowsAzure.Storage.Blob;
using System.Threading.Tasks;
using LoginVideo = ZALLADOR.Objetos.LoginVideo;
using Persona = ZALLADOR.Model.Persona;
using Usuario = ZALLADOR.Model.Usuario;

namespace ZALLADOR.Servicios.Montaje
{
  /// <summary>
  /// AspNetCompatibility is allowed so HttpContext.Current is available for adding CORS headers;
  /// PerCall gives every request a fresh instance.
  /// </summary>
  [System.ServiceModel.ServiceContract]
  [System.ServiceModel.Activation.AspNetCompatibilityRequirements(RequirementsMode = System.ServiceModel.Activation.AspNetCompatibilityRequirementsMode.Allowed)]
  [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.PerCall)]
  public class SgbLoginVideo
  {

    [WebInvoke(UriTemplate = "CambiarContrasena", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    public bool CambiarContrasena(NameValueCollection nvc)
    {
      // The wildcard origin with these methods and headers is repeated in every endpoint that sets
      // CORS headers; the two SAS endpoints add none.
      HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
      HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
      HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");
      // A null or key-less collection yields empty strings, which the checks below turn into a 400
      // fault with code 2001 naming the missing field.
      var username = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["username"];
      var password = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["password"];
      var newPassword = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["newPassword"];

      if (string.IsNullOrEmpty(username))
      {
        var error = new Error();
        error.Code = 2001;
        error.Message = "Faltó definir el parametro\u00A0(username).";

        throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
      }

      if (string.IsNullOrEmpty(password))
      {
        var error = new Error();
        error.Code = 2001;
        error.Message = "Faltó definir el parametro\u00A0(password).";

        throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
      }

      if (string.IsNullOrEmpty(newPassword))
      {
        var error = new Error();
        error.Code = 2001;
        error.Message = "Faltó definir el parametro\u00A0(newPassword).";

        throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
      }


      // The data context is created only after all three parameters passed validation, so a bad
      // request never touches the database.
      var db = new DatabaseDataContext();

      try
      {
        // First() throws when the credentials match no row; the catch turns that into false, so
        // wrong credentials and database errors both return false, not a fault.
        var usuario = db.ValidarVideoLogin(username, password).First();

        // The row returned by ValidarVideoLogin is not itself updated; the matching Usuarios
        // entity is loaded by ID so the change can be tracked and submitted.
        var u = db.Usuarios.Where(x => x.ID == usuario.ID).First();
        // The stored value is whatever db.ObtenerClave produces from the new password, the same
        // transformation Agregar applies at registration.
        u.Password = db.ObtenerClave(newPassword);
        db.SubmitChanges();
        return true;
      }
      catch (Exception ex)
      {
        return false;
      }
      finally
      {
        db.Dispose();
      }
    }


    [WebInvoke(UriTemplate = "Agregar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    public LoginVideo Agregar(NameValueCollection nvc)
    {
      // FechaHoy and Offset are read but not used in this method; the same pair appears in
      // AgregarVideo and AgregarAutor.
      var FechaHoy = Comun.ObtenerFechayHora();
      var Offset = Comun.ObtenerOffset();

      var LoginNuevo = new LoginVideo();

      DatabaseDataContext db = new DatabaseDataContext();
      // The connection is opened explicitly so the transaction can span the three SubmitChanges
      // calls below; the finally block detaches the transaction and closes it.
      db.Connection.Open();
      db.Transaction = db.Connection.BeginTransaction();

      try
      {
        HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
        HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
        HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");
        // The registration data arrives as a JSON string under the "LoginVideo" key; a missing key
        // leaves an empty string, which deserializes to null and fails on the next line, ending in
        // the catch.
        var login = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["LoginVideo"];

        LoginVideo LoginVideo = JsonConvert.DeserializeObject<LoginVideo>(login);
        // Login uniqueness is checked before e-mail uniqueness; these early returns carry an error
        // object and leave without Commit, the finally block still closing the connection.
        var UserLastemail = db.Usuarios.Where(us => us.Login == LoginVideo.login).FirstOrDefault();
        if (UserLastemail != null)
        {
          LoginNuevo = new LoginVideo { Error = true, MensajeError = "Login existente" };
          return LoginNuevo;
        }

        var usuarioExistelastEmail = db.Usuarios.Where(p => p.Correo == LoginVideo.email).FirstOrDefault();
        if (usuarioExistelastEmail != null)
        {
          LoginNuevo = LoginNuevo = new LoginVideo { Error = true, MensajeError = "Correo existente" };
          return LoginNuevo;
        }


        // When Apellido or Nombre is null they are split from AuthoName on spaces: the last word
        // becomes Apellido, and Nombre is the first two words if there are more than two, else the
        // first. Example: "A B C" gives Apellido "C", Nombre "A B"; "A B" gives "B" and "A"; "A"
        // gives "A" for both. A null AuthoName in that case throws and rolls back.
        var persona = new Persona
        {
          Apellido = LoginVideo.Apellido == null ? LoginVideo.AuthoName.Split(' ')[LoginVideo.AuthoName.Split(' ').Count() - 1] : LoginVideo.Apellido,
          Nombre = LoginVideo.Nombre == null ? LoginVideo.AuthoName.Split(' ').Count() > 2 ? LoginVideo.AuthoName.Split(' ')[0] + " " + LoginVideo.AuthoName.Split(' ')[1] : LoginVideo.AuthoName.Split(' ')[0] : LoginVideo.Nombre,
          CorreoElectronico = LoginVideo.email
        };
        db.Personas.InsertOnSubmit(persona);
        // Submitting here assigns persona.ID, which the Usuario row below needs as PersonaID.
        db.SubmitChanges();


        UsuariosTour usuariostour = new UsuariosTour
        {
          email = LoginVideo.email,
          Login = LoginVideo.login,
          Password = db.ObtenerClave(LoginVideo.Password),
          Rennemex = false
        };

        db.UsuariosTours.InsertOnSubmit(usuariostour);
        // Submitting here assigns usuariostour.ID, which is reused as the Usuario primary key so
        // both rows share the same ID.
        db.SubmitChanges();


        var usuario = new Usuario
        {
          ID = usuariostour.ID,
          Cargo = string.Empty,
          Login = LoginVideo.login,
          Password = db.ObtenerClave(LoginVideo.Password),
          StatusID = 1,
          Correo = LoginVideo.email,
          PersonaID = persona.ID
        };
        db.Usuarios.InsertOnSubmit(usuario);



        db.SubmitChanges();


        // Commit happens only after all three inserts succeeded; the method returns the
        // deserialized request object, not a new record.
        db.Transaction.Commit();
        return LoginVideo;
      }
      catch (Exception ex)
      {
        // Any failure rolls back all three inserts and is reported as a fault with code 0, the
        // exception message and status 204.
        db.Transaction.Rollback();
        Error error = new Error();
        error.Code = 0;
        error.Message = ex.Message;

        throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
      }
      finally
      {
        db.Transaction = null;
        db.Connection.Close();
        db.Dispose();
      }



    }

    [WebInvoke(UriTemplate = "Login", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    public LoginVideo Login(NameValueCollection nvc)
    {
      HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
      HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
      HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

      var db = new DatabaseDataContext();

      try
      {
        // Missing keys are passed on as empty strings rather than rejected, so they simply fail to
        // match in ValidarVideoLogin.
        var username = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["username"];
        var password = nvc == null || !nvc.HasKeys() ? string.Empty : nvc["password"];           

        var usuario = db.ValidarVideoLogin(username, password).FirstOrDefault();             

        // No match is a normal response with Error set and "Usuario no existe"; only exceptions
        // become a 401 fault.
        if (usuario != null)
        {
          var LoginNuevo = new LoginVideo { ID = usuario.ID, AuthoName = usuario.Author, AuthorBio = usuario.AuthorBio, email = usuario.Correo };
          return LoginNuevo;
        }
        else
        {
          return new LoginVideo { Error = true, MensajeError = "Usuario no existe" };
        }



      }
      catch (Exception ex)
      {
        Error error = new Error();
        error.Code = 0;
        error.Message = ex.Message;

        throw new WebFaultException<Error>(error, HttpStatusCode.Unauthorized);
      }
      finally
      {
        db.Dispose();
      }
    }

    [WebGet(UriTemplate = "obtenerSAS", ResponseFormat = WebMessageFormat.Json)]
    public string obtenerSAS()
    {
      // Both SAS endpoints resolve the container from the AzureImagesContainer app setting and the
      // AzureStorageConnectionString connection string; this one returns
      // CdnImages.GetContainerSasUri for the whole container.
      var cloudBlobContainer = Comun.ObtenerContenedorAzure(ConfigurationManager.AppSettings["AzureImagesContainer"], ConfigurationManager.ConnectionStrings["AzureStorageConnectionString"].ConnectionString);
      return CdnImages.GetContainerSasUri(cloudBlobContainer);
    }

    [WebGet(UriTemplate = "obtenerSASContainer", ResponseFormat = WebMessageFormat.Json)]
    public string obtenerSASContainer()
    {
      var cloudBlobContainer = Comun.ObtenerContenedorAzure(ConfigurationManager.AppSettings["AzureImagesContainer"], ConfigurationManager.ConnectionStrings["AzureStorageConnectionString"].ConnectionString);
      // Same container as obtenerSAS, but the string comes from CdnImages.GetBlobSasUri for the
      // name "imagesvideos".
      return CdnImages.GetBlobSasUri(cloudBlobContainer, "imagesvideos");
    }

    [WebInvoke(UriTemplate = "AgregarVideo", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    public VideoUpload AgregarVideo(NameValueCollection nvc)
    {

      HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
      HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
      HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

      var FechaHoy = Comun.ObtenerFechayHora();
      var Offset = Comun.ObtenerOffset();

      DatabaseDataContext db = new DatabaseDataContext();       

      VideoUpload videoU = null;
      try
      {
        // The JSON payload is taken from the first value of the collection whatever its key.
        var datos = nvc == null || !nvc.HasKeys() ? string.Empty : nvc[0];

        videoU = JsonConvert.DeserializeObject<VideoUpload>(datos);
        var video_upload = new VideoTitle();

        // For subtitle and both images only a true/false flag is stored on the title row; the
        // image content itself is sent to blob storage after the insert.
        if (!string.IsNullOrEmpty(videoU.CatalogoImage))
        {
          video_upload.catalogoImage = true;
        }
        if (!string.IsNullOrEmpty(videoU.PlayerImage))
        {
          video_upload.playerImage = true;
        }
        if (!string.IsNullOrEmpty(videoU.VideoSubtitle))
        {
          video_upload.videoSubtitle = true;
        }
        video_upload.categories = videoU.Categories;
        video_upload.contentAccess = videoU.ContentAccess;
        video_upload.expirationDate = videoU.ExpirationDate;
        video_upload.fullDescription = videoU.FullDescription;
        video_upload.loginVideoID = videoU.LoginVideoID;
        video_upload.oneTimePurchase = videoU.OneTimePurchase;
        video_upload.oneTimePurchaseAmount = videoU.OneTimePurchaseAmount;
        video_upload.publicationStatus = videoU.PublicationStatus;
        // A missing release date defaults to the current UTC time.
        video_upload.releaseDate = videoU.ReleaseDate.HasValue ? videoU.ReleaseDate.Value : DateTime.UtcNow;
        video_upload.rentalPrice = videoU.RentalPrice;
        video_upload.rentalPriceAmount = videoU.RentalPriceAmouont;
        video_upload.rentalPriceTime = videoU.RentalPriceTime;
        video_upload.shortDescription = videoU.ShortDescription;
        video_upload.videotitle1 = videoU.VideoTitle;
        video_upload.Url = videoU.Url;
        db.VideoTitles.InsertOnSubmit(video_upload);
        // The insert is submitted before uploading so the generated ID can be copied back and used
        // to name the blobs; no transaction wraps it, so the title row stays saved if a later step
        // fails.
        db.SubmitChanges();

        videoU.ID = video_upload.ID;

        byte[] video = null;
        if (!string.IsNullOrEmpty(videoU.PlayerImage))
        {
          video = Convert.FromBase64String(videoU.PlayerImage);
          // Parallel.Invoke with a single action blocks until the upload finishes, so reusing the
          // video variable for the catalog image cannot change the bytes of this upload.
          Parallel.Invoke(() =>
          {
            CdnImages.UploadToblob("imagesvideos", "playerImage", video.ToArray(), DateTime.UtcNow.ToString("dd-MM-yyyy hh:mm:ss"), videoU.ID);
          });
        }

        if (!string.IsNullOrEmpty(videoU.CatalogoImage))
        {
          video = Convert.FromBase64String(videoU.CatalogoImage);
          Parallel.Invoke(() =>
          {
            CdnImages.UploadToblob("imagesvideos", "catalogoImage", video.ToArray(), DateTime.UtcNow.ToString("dd-MM-yyyy hh:mm:ss"), videoU.ID);
          });
        }



        // Loads the author named by LoginVideoID together with the owning user's e-mail; if no
        // author matches, Login is null and reading its email below throws, which the catch
        // reports as an error.
        videoU.Login = db.LoginVideos.Join(db.Usuarios, lv => lv.UsuarioID, u => u.ID, (lv, u) => new { lv, u })
                        .Where(lu => lu.lv.ID == videoU.LoginVideoID)
                        .Select(lu => new LoginVideo
                        {
                          ID = lu.lv.ID,
                          Author = lu.lv.Author,
                          AuthorBio = lu.lv.AuthorBio,
                          email = lu.u.Correo,
                        }).FirstOrDefault();

        var correo = new Objetos.Correo();
        var cm = new Model.Correo();
        // The mail body is built from the whole upload object, including its new ID and author
        // data, and is sent from the MailNoReply address in lower case.
        correo.Body = cm.BodySendVideoInformation(videoU);

        correo.EmailTo = videoU.Login.email;

        correo.EmailFrom = ConfigurationManager.AppSettings["MailNoReply"].ToLower();
        correo.Razon = "Upload Video";
        cm.EnviarMail(correo);


      }
      catch (Exception ex)
      {
        // Exceptions never escape this endpoint: the result carries Error and the exception
        // message, with a fresh object when deserialization itself failed.
        if (videoU == null)
        {
          videoU = new VideoUpload();
        }

        videoU.Error = true;
        videoU.MensajeError = ex.Message;

      }

      return videoU;

    }

    [WebGet(UriTemplate = "ObtenerVideos?usuarioID={usuarioID}", ResponseFormat = WebMessageFormat.Json)]
    public VideoUpload[] ObtenerVideos(int usuarioID)
    {

      try
      {
        HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
        HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
        HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

        var db = new DatabaseDataContext();

        // For usuarioID 1 or 739 every title is returned without filtering by owner; the inner
        // join still drops titles whose loginVideoID matches no author.
        if (usuarioID == 1 || usuarioID == 739)
        {
          var listado = db.VideoTitles.Join(db.LoginVideos, t => t.loginVideoID, a => a.ID, (t, a) => new VideoUpload()
          {
            ID = t.ID,
            FullDescription = t.fullDescription,
            Url = t.Url,
            Categories = t.categories,
            ContentAccess = t.contentAccess,
            VideoTitle = t.videotitle1,
            VideoSubtitle = t.videoSubtitle.ToString(),
            ExpirationDate = t.expirationDate,
            RentalPrice = t.rentalPrice,
            RentalPriceAmouont = t.rentalPriceAmount == null ? Convert.ToDecimal(0) : t.rentalPriceAmount.Value,
            RentalPriceTime = t.rentalPriceTime == null ? 0 : t.rentalPriceTime.Value,
          }).ToList();
          return listado.ToArray();
        }
        else
        {


          // Other users see only titles whose author row has UsuarioID equal to the requested ID.
          var l = db.VideoTitles.Join(db.LoginVideos, t => t.loginVideoID, a => a.ID, (t, a) => new { t, a })
            .Where(ta => ta.a.UsuarioID == usuarioID)
            .Select(ta => new VideoUpload()
          {
            ID = ta.t.ID,
            FullDescription = ta.t.fullDescription,
            Url = ta.t.Url,
            Categories = ta.t.categories,
            ContentAccess = ta.t.contentAccess,
            VideoTitle = ta.t.videotitle1,
            VideoSubtitle = ta.t.videoSubtitle.ToString(),
            ExpirationDate = ta.t.expirationDate,
            RentalPrice = ta.t.rentalPrice,
            RentalPriceAmouont = ta.t.rentalPriceAmount == null ? Convert.ToDecimal(0) : ta.t.rentalPriceAmount.Value,
            RentalPriceTime = ta.t.rentalPriceTime == null ? 0 : ta.t.rentalPriceTime.Value,
          });


          return l.ToArray();
        }

      }
      catch (Exception ex)
      {
        // Any failure, including a database error, is returned as a null array instead of a fault.
        return null;
      }
    }

    [WebInvoke(UriTemplate = "AgregarAutor", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    public LoginVideo AgregarAutor(NameValueCollection nvc)
    {
      HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
      HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
      HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

      // As in AgregarVideo, the author JSON is read from the first value of the collection
      // whatever its key.
      var login = nvc == null || !nvc.HasKeys() ? string.Empty : nvc[0];

      LoginVideo autor = JsonConvert.DeserializeObject<LoginVideo>(login);

      var db = new DatabaseDataContext();


      // The duplicate check runs outside any try, so a null or unparsable payload throws straight
      // out of the method; the stored name is upper-cased before comparison while the incoming one
      // is compared as sent.
      var existe = db.LoginVideos.Where(c => c.Author.ToUpper() == autor.Author && c.UsuarioID == autor.UsuarioID).Select(c => c.ID).Count() > 0 ? 1 : 0;

      if (existe == 1)
      {


        if (autor == null)
          autor = new LoginVideo();
        autor.Error = true;
        autor.MensajeError = "Autor Existente para este usuario";
        db.Dispose();
        return autor;

      }
      else
      {

        try
        {
          var FechaHoy = Comun.ObtenerFechayHora();
          var Offset = Comun.ObtenerOffset();

          // Only Author, AuthorBio and UsuarioID are saved; submitting assigns the ID returned to
          // the caller and used to name the uploaded image.
          Model.LoginVideo login_uploaded = new Model.LoginVideo
          {
            Author = autor.Author,
            AuthorBio = autor.AuthorBio,
            UsuarioID = autor.UsuarioID,
          };

          db.LoginVideos.InsertOnSubmit(login_uploaded);
          db.SubmitChanges();
          autor.ID = login_uploaded.ID;
          byte[] imagen = null;
          if (!string.IsNullOrEmpty(autor.Imagen))
          {
            imagen = Convert.FromBase64String(autor.Imagen);
            // The author image is stored under "authorimage" with the new author ID, and the call
            // blocks until the upload ends.
            Parallel.Invoke(() =>
            {
              CdnImages.UploadToblob("imagesvideos", "authorimage", imagen.ToArray(), DateTime.UtcNow.ToString("dd-MM-yyyy hh:mm:ss"), login_uploaded.ID);
            });
          }

        }
        catch (Exception ex)
        {
          // Failures are returned on the request object with Error and the exception message
          // rather than as a fault.
          if (autor == null)
            autor = new LoginVideo();
          autor.Error = true;
          autor.MensajeError = ex.Message;
        }
        finally
        {
          db.Transaction = null;
          db.Connection.Close();
          db.Dispose();
        }

        return autor;

      }


    }


    [WebInvoke(UriTemplate = "ActualizarAutor", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    public LoginVideo ActualizarAutor(NameValueCollection nvc)
    {
      HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
      HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
      HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

      // autor is declared outside the try so the catch can attach the error to the deserialized
      // request when it exists.
      LoginVideo autor = null;
      try
      {
        var db = new DatabaseDataContext();
        var login = nvc == null || !nvc.HasKeys() ? string.Empty : nvc[0];                       
        autor = JsonConvert.DeserializeObject<LoginVideo>(login);
        // The author is looked up by the ID in the payload; an unknown ID returns "No existe el ID
        // del autor" without saving anything.
        var autorupdate = db.LoginVideos.Where(c => c.ID == autor.ID).FirstOrDefault();

        if (autorupdate == null)
        {
          if (autor == null)
            autor = new LoginVideo();
          autor.Error = true;
          autor.MensajeError = "No existe el ID del autor";
          return autor;
        }

        // The duplicate check excludes the author's own ID, so saving an author under its current
        // name is not reported as a duplicate.
        var existe = db.LoginVideos.Where(c => c.Author.ToUpper() == autor.Author && c.UsuarioID == autor.UsuarioID && c.ID != autor.ID).Select(c => c.ID).Count() > 0 ? 1 : 0;

        if (existe == 1)
        {
          if (autor == null)
            autor = new LoginVideo();
          autor.Error = true;
          autor.MensajeError = "Ya existe el autor para este usuario";
          return autor;
        }
        autorupdate.Author = autor.Author;
        autorupdate.AuthorBio = autor.AuthorBio;
        // Only Author and AuthorBio are changed; UsuarioID stays as stored.
        db.SubmitChanges();

        byte[] imagen = null;
        if (!string.IsNullOrEmpty(autor.Imagen))
        {
          imagen = Convert.FromBase64String(autor.Imagen);
          // The new image is uploaded under the same "authorimage" name and the stored author ID
          // used by AgregarAutor.
          Parallel.Invoke(() =>
          {
            CdnImages.UploadToblob("imagesvideos", "authorimage", imagen.ToArray(), DateTime.UtcNow.ToString("dd-MM-yyyy hh:mm:ss"), autorupdate.ID);
          });
        }
        return autor;
      }
      catch (Exception ex)
      {

        if (autor == null)
          autor = new LoginVideo();
        autor.Error = true;
        autor.MensajeError = ex.Message;
        return autor;
      }
    }

    [WebGet(UriTemplate = "ObtenerAutores?usuarioID={usuarioID}", ResponseFormat = WebMessageFormat.Json)]
    public LoginVideo[] ObtenerAutores(string usuarioID)
    {
      HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
      HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "DELETE, POST, GET, OPTIONS");
      HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Access-Control-Allow-Headers, Authorization, X-Requested-With");

      int usuarioId = 0;
      try
      {

         // An unparsable or empty usuarioID leaves usuarioId at 0, which matches neither branch's
         // special IDs and filters by UsuarioID 0.
         int.TryParse(usuarioID, out usuarioId);


      }
      catch
      {
        var error = new Error();
        error.Code = 2002;
        error.Message = "el parametro\u00A0(ID) tiene un formato errado.";

        throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
      }

      try
      {

        var db = new DatabaseDataContext();

        // The IDs 1 and 739 list every author; any other ID lists only authors owned by that user.
        if (usuarioId == 1 || usuarioId == 739)
        {
          var listado = new List<LoginVideo>();
          var l = db.LoginVideos.Select(t => new LoginVideo()
          {
            ID = t.ID,
            Author = t.Author,
            AuthorBio = t.AuthorBio,
            CantidadDeVideos = db.VIdeoPlay_uploadeds.Where(vp => vp.middleKey == t.Author.Replace(" ", "").ToLower()).Select(v => v.Filename).Distinct().ToList().Count()

          });
          // The list is materialized before Distinct because ComparadorLoginVideo is applied in
          // memory, not translated to SQL.
          listado = l.ToList().Distinct(new ComparadorLoginVideo()).ToList();
          return listado.ToArray();
        }
        else
        {

          var listado = new List<LoginVideo>();

          var l = db.LoginVideos.Where(t => t.UsuarioID == usuarioId).Select(t => new LoginVideo()
          {
            ID = t.ID,
            Author = t.Author,
            AuthorBio = t.AuthorBio,
            CantidadDeVideos = db.VIdeoPlay_uploadeds.Where(vp => vp.middleKey == t.Author.Replace(" ", "").ToLower()).Select(v => v.Filename).Distinct().ToList().Count() + db.VideoTitles.Where(vt => vt.UsuarioID == usuarioId).Select((VideoTitle vt) => vt.ID).Distinct().ToList().Count()
          });

          listado = l.ToList();
          return listado.ToArray();
        }
      }
      catch (Exception ex)
      {
        // Any failure returns a null array instead of a fault, as in ObtenerVideos.
        return null;
      }



    }





  }
}
