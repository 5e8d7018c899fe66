/*
 * Serves venue (Recinto) data as a per-call WCF REST service with JSON responses. Read operations
 * return venues with their address, city, state, country and city grouping; write operations
 * create zones, sections, venues and seats. Each operation builds its own DatabaseDataContext and
 * disposes it in finally, and most writing ones open the connection, begin a transaction, commit
 * on success and roll back in catch. Map synchronization resolves city, state and address, then
 * calls the private helpers in the order venue, sala, distribucion, then zones and sections, each
 * returning the ID of a matching row or inserting one. Most failures reach clients as
 * WebFaultException<Error>: code 2001 for a missing parameter, 2002 for a format error, 0
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using ZALLADOR.Model;
using Error = ZALLADOR.Objetos.Error;
using System.Linq;

namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// PerCall gives every request a fresh instance, and the class has no fields, so nothing is
    /// shared between calls. Several write paths resolve a folder through
    /// System.Web.HttpContext.Current.Server.MapPath. HttpContext.Current is only set when ASP.NET
    /// compatibility is actually enabled for the host; the Allowed mode permits that but does not
    /// turn it on.
    /// </summary>
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbRecinto
    {
        /// <summary>
        /// Returns every venue joined to its address and city. Both joins are inner joins, so a
        /// venue whose DireccionID has no Direccion row, or whose address has no CiudadRecinto row,
        /// is left out of the result rather than returned with empty fields.
        /// </summary>
        [WebGet(UriTemplate = "Obtener", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Recinto[] Obtener()
        {
            // The context is disposed in finally, after ToArray has already materialized the rows
            // into plain DTOs, so the returned array no longer depends on the context.
            var db = new DatabaseDataContext();
            try
            {
                // The query is deferred and only runs at ToArray inside this try, so database
                // errors raised during execution still reach the catch below. Status and Estado
                // come through the Status and Estado1 navigation properties, which LINQ to SQL
                // turns into further joins in the same SQL statement.
                var recintos = from r in db.Recintos
                               join d in db.Direccions
                               on r.DireccionID equals d.ID
                               join cr in db.CiudadRecintos
                               on d.CiudadRecintoID equals cr.ID
                               select new Objetos.Recinto()
                               {
                                   ID = r.ID,
                                   Nombre = r.Nombre,
                                   NumeroSalas = r.NumeroSalas,
                                   Status = r.Status.Descripcion,
                                   StatusID = r.StatusID,
                                   Direccion = new Objetos.Direccion()
                                   {
                                       ID = d.ID,
                                       calle1 = d.Calle1,
                                       calle2 = d.Calle2,
                                       ZipCode = d.Zipcode,
                                       ciudadRecinto = new Objetos.CiudadRecinto()
                                       {
                                           ciudad = cr.Ciudad,
                                           Estado = cr.Estado1.Nombre,
                                           ID = cr.ID,
                                           GranCiudad = (from ac in db.AgruparCiudades
                                                         where ac.CiudadRecintoID == cr.ID
                                                         select new Objetos.CiudadRecinto()
                                                         {
                                                             // GranCiudad takes the first AgruparCiudades row
                                                             // whose CiudadRecintoID is this city, or null when
                                                             // there is none. Its ID is the grouping value
                                                             // AgrupaciondeCiudad. Its ciudad is read through
                                                             // that row's own CiudadRecinto, which is the same
                                                             // city cr, because the filter matches on cr.ID.
                                                             ID = ac.AgrupaciondeCiudad,
                                                             ciudad = ac.CiudadRecinto.Ciudad
                                                         }).FirstOrDefault()
                                       }
                                   }
                               };

                // An empty Recintos table, or one where no venue survives the joins, yields an
                // empty array, not a fault.
                return recintos.ToArray();
            }
            catch (Exception ex)
            {
                // Any exception, whether from connecting or from query translation, is reported
                // with code 0 and the exception text.
                Error re = new Error();
                re.Code = 0;
                re.Message = ex.Message;
                // The fault is sent with HTTP 204 NoContent, so a client has to check the status
                // code, not only the body, to tell a failure from a normal answer.
                throw new WebFaultException<Error>(re, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                // Dispose runs on both the success and the fault path, because finally executes
                // after the return value or the thrown fault has been produced.
                db.Dispose();
            }
        }

        /// <summary>
        /// Lightweight list for pickers: only venues with StatusID equal to 1, each reduced to ID
        /// and Nombre, with no joins and no logo.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerSoloRecintos", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.BaseSGB[] ObtenerSoloRecintos()
        {
            // Same lifetime pattern as Obtener: the context is created per call and disposed in
            // finally after the query has been materialized.
            var db = new DatabaseDataContext();
            try
            {
                // Only the two columns are projected, so the generated SQL reads ID and Nombre
                // alone and skips the address and image columns.
                var recintos = from r in db.Recintos
                               where r.StatusID == 1
                               select new Objetos.BaseSGB()
                               {
                                   ID = r.ID,
                                   Nombre = r.Nombre
                               };

                // ToArray executes the query here; when no venue has StatusID 1 the result is an
                // empty array.
                return recintos.ToArray();
            }
            catch (Exception ex)
            {
                // Errors are mapped the same way as in Obtener: code 0, the exception message and
                // HTTP 204.
                Error re = new Error();
                re.Code = 0;
                re.Message = ex.Message;
                throw new WebFaultException<Error>(re, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                // Dispose in finally releases the connection whether the query succeeded or threw.
                db.Dispose();
            }
        }

        /// <summary>
        /// Returns one venue with full address, country, grouped city, map coordinates and a logo
        /// value produced by CdnImages.Recinto. That call receives the logo bytes (null when the
        /// Logo column is null), the venue ID and the size 135 by 135.
        /// </summary>
        [WebGet(UriTemplate = "Detalles?ID={rID}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Recinto Detalles(string rID)
        {
            // Starts at 0 and keeps that value whenever parsing does not succeed.
            int recintoID = 0;

            // A missing ID query parameter is rejected before any database work, with code 2001
            // and HTTP 400.
            if (String.IsNullOrEmpty(rID))
            {
                Error re = new Error();
                re.Code = 2001;
                re.Message = "Faltó definir el parametro (ID).";
                throw new WebFaultException<Error>(re, System.Net.HttpStatusCode.BadRequest);
            }

            try
            {
                // int.TryParse returns false and sets recintoID to 0 for text such as "abc" or
                // "12x", so the query below then searches for a venue with ID 0 instead of raising
                // a format error.
                int.TryParse(rID, out recintoID);
            }
            catch
            {
                Error re = new Error();
                re.Code = 2002;
                re.Message = "el parametro (ID) tiene un formato errado.";
                throw new WebFaultException<Error>(re, System.Net.HttpStatusCode.BadRequest);
            }
            // The context is created only after the parameter checks, so a rejected request never
            // opens a connection.
            var db = new DatabaseDataContext();
            try
            {
                // All nested fields come from navigation properties on the Recinto row: Direccion,
                // CiudadRecinto, Estado1 and Pais. LINQ to SQL translates these into joins within
                // a single query.
                var recinto = from r in db.Recintos
                              where r.ID == recintoID
                              select new Objetos.Recinto()
                              {
                                  // Unlike Obtener, this projection also fills the map
                                  // coordinates, the country (name, Spanish name and currency) and
                                  // the logo.
                                  ID = r.ID,
                                  Nombre = r.Nombre,
                                  NumeroSalas = r.NumeroSalas,
                                  Status = r.Status.Descripcion,
                                  StatusID = r.StatusID,
                                  coordenadasGoogleMaps = r.GoogleMaps,
                                  Direccion = new Objetos.Direccion()
                                  {
                                      calle1 = r.Direccion.Calle1,
                                      calle2 = r.Direccion.Calle2,
                                      ZipCode = r.Direccion.Zipcode,
                                      ID = r.Direccion.ID,
                                      ciudadRecinto = new Objetos.CiudadRecinto()
                                      {
                                          ID = r.Direccion.CiudadRecintoID,
                                          ciudad = r.Direccion.CiudadRecinto.Ciudad,
                                          Estado = r.Direccion.CiudadRecinto.Estado1.Nombre,
                                          GranCiudad = (from ac in db.AgruparCiudades
                                                        where ac.CiudadRecintoID == r.Direccion.CiudadRecintoID
                                                        select new Objetos.CiudadRecinto()
                                                        {
                                                            // The grouping subquery has the same shape as in
                                                            // Obtener: the first AgruparCiudades row for the
                                                            // address's city, or null when there is none.
                                                            ID = ac.AgrupaciondeCiudad,
                                                            ciudad = ac.CiudadRecinto.Ciudad
                                                        }).FirstOrDefault(),
                                          Pais = new Objetos.Pais()
                                          {
                                              ID = r.Direccion.CiudadRecinto.PaisID,
                                              Nombre = r.Direccion.CiudadRecinto.Pais.Nombre,
                                              NombreEspanol = r.Direccion.CiudadRecinto.Pais.NombreEspañol,
                                              Moneda = r.Direccion.CiudadRecinto.Pais.Moneda
                                          }
                                      }
                                  },
                                  Logo = CdnImages.Recinto(((r.Logo != null) ? r.Logo.ToArray() : null), r.ID, 135, 135)
                              };

                // First throws InvalidOperationException when no row has this ID, including the 0
                // left by a failed parse. The catch below turns that into a code 0 fault with HTTP
                // 204.
                return recinto.First();
            }
            catch (Exception ex)
            {
                // The logo call inside the projection also runs during First, so its exceptions
                // are reported here too.
                Error re = new Error();
                re.Code = 0;
                re.Message = ex.Message;
                throw new WebFaultException<Error>(re, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                // The context is released after First has materialized the single DTO.
                db.Dispose();
            }
        }

        /// <summary>
        /// Creates one zone and one section under it from two JSON form fields, "zona" and
        /// "seccion", inside one transaction. It returns the new zone's ID, or 0 when any step
        /// inside the try fails.
        /// </summary>
        [WebInvoke(UriTemplate = "AgregarZonaSeccionSGBLight", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Int32 AgregarZonaSeccionSGBLight(System.Collections.Specialized.NameValueCollection nvc)
        {
            // When the collection is null or has no keys, zona is empty. HasKeys is false only
            // when no named keys were posted.
            string zona = (nvc != null && nvc.HasKeys()) ? nvc["zona"] : string.Empty;
            ZALLADOR.Objetos.Zona objZona = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.Zona>(zona);

            // seccion is read from the same form collection; its JSON is deserialized into the
            // Seccion DTO whose fields feed the section insert below.
            string seccion = (nvc != null && nvc.HasKeys()) ? nvc["seccion"] : string.Empty;
            ZALLADOR.Objetos.Seccion objSeccion = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.Seccion>(seccion);


            // Only zona is required here. An empty or missing value is rejected with code 2001 and
            // HTTP 400 before a connection is opened.
            if (string.IsNullOrEmpty(zona))
            {
                Error re = new Error();
                re.Code = 2001;
                re.Message = "Faltó definir el parametro (zona).";
                throw new WebFaultException<Error>(re, System.Net.HttpStatusCode.BadRequest);

            }

            // Opening the connection and assigning db.Transaction makes each SubmitChanges below
            // run inside this one transaction, so the zone and section inserts are committed or
            // rolled back together.
            DatabaseDataContext db = new DatabaseDataContext();
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();
            // One server timestamp is taken and written as LastModified on both rows. Its
            // formatted text also forms part of the CDN upload arguments.
            DateTime serverdate = Comun.ObtenerFechayHora();

            try
            {
                // Image and photo arrive base64-encoded; text that is not valid base64 makes
                // Convert.FromBase64String throw FormatException, which the catch turns into a
                // rollback and a return value of 0.
                byte[] imagen = null, foto = null;

                if (!string.IsNullOrEmpty(objZona.Imagen))
                {
                    imagen = System.Convert.FromBase64String(objZona.Imagen);
                }

                if (!string.IsNullOrEmpty(objZona.Foto))
                {
                    foto = System.Convert.FromBase64String(objZona.Foto);
                }

                // The zone row copies the DTO fields directly and only adds the decoded images and
                // the server timestamp.
                var rinsert = new Zona
                {
                    Numerada = objZona.Numerada,
                    Nombre = objZona.Nombre,
                    Peso = objZona.Peso,
                    Orden = objZona.Orden,
                    Foto = foto,
                    Imagen = imagen,
                    Color = objZona.Color,
                    Puerta = objZona.Puerta,
                    Generado = objZona.Generado,
                    DistribucionID = objZona.DistribucionID,
                    LastModified = serverdate,
                    StatusID = objZona.StatusID
                };

                // After this SubmitChanges, rinsert.ID holds the generated key. The section below
                // needs it as ZonaID, so the zone has to be saved first.
                db.Zonas.InsertOnSubmit(rinsert);
                db.SubmitChanges();

                // The zone image is uploaded only after the zone row exists, because the upload
                // uses the zone's ID.
                if (imagen != null)
                {
                    // The empty catch discards any upload error, so a CDN problem does not roll
                    // back the zone or stop the section from being added.
                    try
                    {
                        // MapPath("../") turns the parent of the request's virtual path into a
                        // physical folder, which is handed to the upload as its base path.
                        string path = System.Web.HttpContext.Current.Server.MapPath(@"../");
                        // LastModified is nullable on the zone entity, hence .Value. The upload
                        // gets the folder, the "Zona" category, the bytes, the formatted
                        // timestamp, the zone ID and the size 500 by 500.
                        CdnImages.UploadToCdn(path, "Zona", imagen, rinsert.LastModified.Value.ToString("dd-MM-yyyy hh:mm:ss"), rinsert.ID, 500, 500);
                    }
                    catch
                    {
                    }
                }

                #region Agregar seccion
                // Both buffers are cleared so the section never carries over the zone's photo or
                // image when its own fields are empty.
                foto = null;
                imagen = null;

                // The section's photo and image are decoded with the same base64 rules as the
                // zone's.
                if (!string.IsNullOrEmpty(objSeccion.Foto))
                {
                    foto = System.Convert.FromBase64String(objSeccion.Foto);
                }

                // Invalid base64 here also throws; the catch then rolls back the zone that was
                // already inserted in this transaction.
                if (!string.IsNullOrEmpty(objSeccion.Imagen))
                {
                    imagen = System.Convert.FromBase64String(objSeccion.Imagen);
                }

                // ZonaID ties the section to the zone saved above, and MostrarInvertido takes the
                // DTO's MostrarMapaInvertido value.
                Seccion sinsert = new Seccion
                {
                    Nombre = objSeccion.Nombre,
                    Capacidad = objSeccion.Capacidad,
                    Peso = objSeccion.Peso,
                    Color = objSeccion.Color,
                    Puerta = objSeccion.Puerta,
                    Generado = objSeccion.Generado,
                    Foto = foto,
                    Imagen = imagen,
                    Coordenadas = objSeccion.Coordenadas,
                    MostrarInvertido = objSeccion.MostrarMapaInvertido,
                    LastModified = serverdate,
                    ZonaID = rinsert.ID,
                    StatusID = objSeccion.StatusID
                };

                // Flash is only set when supplied; the decoded byte array is converted to
                // System.Data.Linq.Binary, the type the entity column uses.
                if (!string.IsNullOrEmpty(objSeccion.Flash))
                    sinsert.Flash = (System.Data.Linq.Binary)System.Convert.FromBase64String(objSeccion.Flash);


                // This second SubmitChanges generates sinsert.ID, which the section image uploads
                // below need.
                db.Seccions.InsertOnSubmit(sinsert);
                db.SubmitChanges();

                // Section images are uploaded twice, at 200 by 200 and at 150 by 150. The path is
                // resolved on the request thread before the parallel work starts.
                if (imagen != null)
                {
                    string path = System.Web.HttpContext.Current.Server.MapPath(@"../");
                    // Parallel.Invoke blocks until both uploads finish. These uploads have no
                    // local catch, so an exception from either of them reaches the outer catch as
                    // an AggregateException, and the zone and section are both rolled back.
                    System.Threading.Tasks.Parallel.Invoke(() =>
                    {
                        CdnImages.UploadToCdn(path, "Seccion", imagen, sinsert.LastModified.ToString("dd-MM-yyyy hh:mm:ss"), sinsert.ID, 200, 200);
                    },
                    () =>
                    {
                        CdnImages.UploadToCdn(path, "Seccion", imagen, sinsert.LastModified.ToString("dd-MM-yyyy hh:mm:ss"), sinsert.ID, 150, 150);
                    });
                }

                #endregion

                // The commit happens only after both inserts and the section uploads have
                // completed; the zone upload's failures were already discarded.
                db.Transaction.Commit();
                // The new zone ID is returned on success; the new section's ID is not returned.
                return rinsert.ID;

            }
            catch (Exception)
            {
                // Every failure inside the try ends here and is reported as the return value 0
                // rather than as a fault.
                db.Transaction.Rollback();
                return 0;
            }
            finally
            {
                // db.Transaction is cleared before the connection is closed and the context
                // disposed.
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }

        /// <summary>
        /// Creates a venue from the "recinto" JSON, adding its city, state, city grouping and
        /// address when needed. It then adds a sala, a distribucion and zones with sections from
        /// the "MapWeb" JSON and returns the sections touched.
        /// </summary>
        [WebInvoke(UriTemplate = "AgregarRecintoWeb", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Seccion[] AgregarRecintoWeb(System.Collections.Specialized.NameValueCollection nvc)
        {
            // Both fields fall back to an empty string when the form is null or has no keys.
            string rec = (nvc != null && nvc.HasKeys()) ? nvc["recinto"] : string.Empty;
            string mapa = (nvc != null && nvc.HasKeys()) ? nvc["MapWeb"] : string.Empty;

            // Both DTOs are deserialized here, before the recinto check below runs.
            var recinto = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.Recinto>(rec);
            var MapWeb = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.MapaWeb>(mapa);

            // Only recinto is required, with code 2001 and HTTP 400 when it is missing. MapWeb is
            // not checked here.
            if (string.IsNullOrEmpty(rec))
            {
                Error er = new Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro (recinto).";
                throw new WebFaultException<Error>(er, System.Net.HttpStatusCode.BadRequest);
            }

            // The transaction spans the city, state, address and venue inserts that follow.
            DatabaseDataContext db = new DatabaseDataContext();
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();
            // serverDate becomes the venue's LastModified and part of its logo upload arguments.
            var serverDate = Comun.ObtenerFechayHora();

            try
            {
                // City lookup uses Contains, which becomes a SQL LIKE with wildcards on both
                // sides, and takes the first match. A posted "York" therefore reuses an existing
                // "New York" instead of creating a city.
                var cr = db.CiudadRecintos
                .Where(c => c.Ciudad.Contains(recinto.Direccion.ciudadRecinto.ciudad))
                .FirstOrDefault();
                // No city matched, so a city is created, together with a state and a grouping row
                // when needed.
                if(cr == null)
                {
                    // PaisID is the ID of the first country whose English or Spanish name contains
                    // the posted country name. FirstOrDefault over an int projection gives 0 when
                    // no country matches.
                    CiudadRecinto r = new CiudadRecinto
                    {
                        PaisID = db.Pais
                                .Where(p => p.Nombre.Contains(recinto.Direccion.ciudadRecinto.Pais.Nombre)
                                            || p.NombreEspañol.Contains(recinto.Direccion.ciudadRecinto.Pais.Nombre))
                                .Select(p => p.ID)
                                .FirstOrDefault(),
                        Ciudad = recinto.Direccion.ciudadRecinto.ciudad
                    };

                    // The same country lookup is repeated to obtain the PaisID stored on a new
                    // state.
                    var _paisid = db.Pais
                           .Where(p => p.Nombre.Contains(recinto.Direccion.ciudadRecinto.Pais.Nombre)
                                       || p.NombreEspañol.Contains(recinto.Direccion.ciudadRecinto.Pais.Nombre))
                           .Select(p => p.ID)
                           .FirstOrDefault();

                    // A state matches when its abbreviation or its full name equals the posted
                    // Estado text exactly. Unlike the city lookup this is not a substring match,
                    // and it is not limited to the country.
                    var _estado = db.Estados
                         .Where(e => e.Abreviacion == recinto.Direccion.ciudadRecinto.Estado
                                     || e.Nombre == recinto.Direccion.ciudadRecinto.Estado)
                         .FirstOrDefault();
                    // A new state gets the posted text as Nombre only. SubmitChanges runs at once
                    // so its generated ID can be stored on the new city.
                    if (_estado == null)
                    {
                        var _Estado = new Estado()
                        {
                            Nombre = recinto.Direccion.ciudadRecinto.Estado,
                            PaisID = _paisid,
                        };
                        db.Estados.InsertOnSubmit(_Estado);
                        db.SubmitChanges();
                        r.EstadoID = _Estado.ID;
                    }
                    else
                    {
                        // An existing state supplies both its ID and its abbreviation, which is
                        // copied into the city's Estado text column.
                        r.EstadoID = _estado.ID;
                        r.Estado = _estado.Abreviacion;
                    }

                    // Saving the city generates r.ID, which is written back into the DTO so that
                    // the address below uses it in both branches.
                    db.CiudadRecintos.InsertOnSubmit(r);
                    db.SubmitChanges();
                    recinto.Direccion.ciudadRecinto.ID = r.ID;

                    // The grouping value defaults to the new city's own ID, so a city with no
                    // grouping sent forms its own group. For example, a new city with ID 57 and
                    // GranCiudad.ID 12 stores the pair (12, 57); without GranCiudad it stores (57,
                    // 57).
                    var GCID = r.ID;
                    if (recinto.Direccion.ciudadRecinto.GranCiudad != null && recinto.Direccion.ciudadRecinto.GranCiudad.ID != 0)
                    {
                        GCID = recinto.Direccion.ciudadRecinto.GranCiudad.ID;
                    }

                    // The grouping row links the new city to its group and is what the GranCiudad
                    // subqueries in Obtener and Detalles read.
                    AgruparCiudade ag = new AgruparCiudade
                    {
                        AgrupaciondeCiudad = GCID,
                        CiudadRecintoID = r.ID
                    };
                    db.AgruparCiudades.InsertOnSubmit(ag);
                    // This save completes the new-city branch inside the same transaction.
                    db.SubmitChanges();

                }
                else
                {
                    // An existing city is reused as is; no grouping row is added for it.
                    recinto.Direccion.ciudadRecinto.ID = cr.ID;
                }
                //Sí no existe hacer los procesos de crearlo 

                Direccion rDirecion = new Direccion
                {
                    Calle1 = recinto.Direccion.calle1,
                    Calle2 = recinto.Direccion.calle2,
                    Zipcode = recinto.Direccion.ZipCode,
                    CiudadRecintoID = recinto.Direccion.ciudadRecinto.ID
                };
                // Saving the address generates rDirecion.ID, which the venue row references.
                db.Direccions.InsertOnSubmit(rDirecion);
                db.SubmitChanges();

                // Photo, logo and map are stored as decoded bytes when present. A value that is
                // not valid base64 throws and rolls back the city, state and address inserted
                // above.
                Recinto rc = new ZALLADOR.Model.Recinto
                {
                    Foto = (recinto.Foto != null) ? System.Convert.FromBase64String(recinto.Foto) : null,
                    Logo = (recinto.Logo != null) ? System.Convert.FromBase64String(recinto.Logo) : null,
                    Mapa = (recinto.Mapa != null) ? System.Convert.FromBase64String(recinto.Mapa) : null,
                    Nombre = recinto.Nombre,
                    NumeroSalas = recinto.NumeroSalas,
                    StatusID = recinto.StatusID,
                    LastModified = serverDate,
                    DireccionID = rDirecion.ID,
                    RecintoWebID = recinto.RecintoWebID,
                    GoogleMaps = recinto.coordenadasGoogleMaps
                };

                // This save generates rc.ID, which the logo upload and the sala below use.
                db.Recintos.InsertOnSubmit(rc);
                db.SubmitChanges();

                // Only a non-empty logo is uploaded, at 135 by 135, using the same path and
                // timestamp scheme as the other uploads. An upload exception reaches the catch.
                if (!string.IsNullOrEmpty(recinto.Logo))
                {
                    string path = System.Web.HttpContext.Current.Server.MapPath(@"../");
                    System.Threading.Tasks.Parallel.Invoke(() =>
                    {
                        CdnImages.UploadToCdn(path, "Recinto", rc.Logo.ToArray(), rc.LastModified.Value.ToString("dd-MM-yyyy hh:mm:ss"), rc.ID, 135, 135);
                    });
                }

                // The venue, address and any new city or state are committed here, before the map
                // rows are created. The helpers called next each open their own context, so rows
                // they save are not part of this transaction.
                db.Transaction.Commit();

                // A sala named after MapWeb.AuditoriumName is looked up or created for the new
                // venue.
                ZALLADOR.Objetos.Sala sala = new Objetos.Sala
                {
                    Nombre = MapWeb.AuditoriumName,
                    RecintoID = rc.ID
                };
                // The helper returns either the ID of an active sala with this name in this venue
                // or the ID of one it inserts.
                sala.ID = AgregarSalaParaSincronizador(sala, rc.ID);

                // The distribucion carries the map description, the image bytes from MapWeb and
                // the MapWeb.ID used as its lookup key.
                ZALLADOR.Objetos.Distribucion distribucion = new Objetos.Distribucion()
                {
                    Nombre = MapWeb.DescriptionMap,
                    ImagenByte = MapWeb.ImageByte,
                    SalaID = sala.ID,
                    MapaWebID = MapWeb.ID
                };
                // MapWeb.ID is passed separately as the lookup key, so an existing active
                // distribucion with that map ID is reused even if it belongs to another sala.
                distribucion.ID = AgregarDistribucionParaSincronizador(distribucion, MapWeb.ID);
                // Zones and sections are then created or reused under this distribucion, and the
                // list of sections the helper touched is returned.
                return AgregarZonasSeccionParaSincronizador(MapWeb.Zones, distribucion.ID);
            }
            catch (Exception ex)
            {
                if (db.Transaction.Connection != null)
                    db.Transaction.Rollback();
                // The fault wraps the message of whatever exception arrived, which may already be
                // a WebFaultException raised by a helper.
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 0;
                er.Message = ex.Message;
                throw new WebFaultException<Objetos.Error>(er, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                // Cleanup runs whether the method returned sections or threw a fault.
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }

        /// <summary>
        /// Looks up a venue by its RecintoWebID, or by case-insensitive name among venues that
        /// already have a RecintoWebID. It returns null when nothing matches.
        /// </summary>
        [WebGet(UriTemplate = "ExisteRecintoWebID?ID={rID}&Nombre={name}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Recinto ExisteRecintoWebID(string rID,string name)
        {
            // Default values used when name is absent and when parsing fails.
            string recintoNombre = "";
            int recintoWebID = 0;

            // A missing ID is rejected with code 2001 and HTTP 400; only ID is required, Nombre is
            // optional.
            if (String.IsNullOrEmpty(rID))
            {
                Error re = new Error();
                re.Code = 2001;
                re.Message = "Faltó definir el parametro (ID).";
                throw new WebFaultException<Error>(re, System.Net.HttpStatusCode.BadRequest);
            }

            try
            {
                // A non-numeric ID leaves recintoWebID at 0, which is then compared against the
                // RecintoWebID column.
                int.TryParse(rID, out recintoWebID);
            }
            catch
            {
                Error re = new Error();
                re.Code = 2002;
                re.Message = "el parametro (ID) tiene un formato errado.";
                throw new WebFaultException<Error>(re, System.Net.HttpStatusCode.BadRequest);
            }

            if (!String.IsNullOrEmpty(name))
            {
                // The name is lowercased here and the column through r.Nombre.ToLower() in SQL, so
                // "Teatro" and "TEATRO" compare equal.
                recintoNombre = name.ToLower();
            }
            // The context is only created once the parameters have been checked.
            var db = new DatabaseDataContext();
            try
            {
                // The first venue matching either condition is returned; with several matches,
                // which one comes first is left to the database.
                var recinto = (from r in db.Recintos
                              where (r.RecintoWebID == recintoWebID 
                              || ((r.Nombre.ToLower().Equals(recintoNombre)) && (r.RecintoWebID != null)))                              
                               select new Objetos.Recinto()
                               {
                                   // RecintoWebID is filled from the requested value, not from the
                                   // row, so a match found by name reports the caller's ID.
                                   ID = r.ID,
                                   RecintoWebID = recintoWebID
                               }).FirstOrDefault();


                // FirstOrDefault yields null when no venue qualifies, and that null is returned as
                // the response.
                return recinto;
            }
            catch (Exception ex)
            {
                // Query failures use the usual code 0 and HTTP 204 mapping.
                Error re = new Error();
                re.Code = 0;
                re.Message = ex.Message;
                throw new WebFaultException<Error>(re, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                // Dispose runs after FirstOrDefault has executed the query.
                db.Dispose();
            }
        }

        /// <summary>
        /// Adds a sala, a distribucion and zones with sections from "MapWeb" to an existing venue
        /// given by "recintoid", and returns the sections touched.
        /// </summary>
        [WebInvoke(UriTemplate = "SalaRecintoWeb", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Seccion[] SalaRecintoWeb(System.Collections.Specialized.NameValueCollection nvc)
        {
            // Form fields are read with the same null and no-key fallback used by the other POST
            // operations.
            string reintoid = (nvc != null && nvc.HasKeys()) ? nvc["recintoid"] : string.Empty;
            string mapa = (nvc != null && nvc.HasKeys()) ? nvc["MapWeb"] : string.Empty;

            // MapWeb is deserialized before the venue ID is checked.
            var MapWeb = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.MapaWeb>(mapa);

            // A missing venue ID is rejected with code 2001 and HTTP 400.
            if (string.IsNullOrEmpty(reintoid))
            {
                Error er = new Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro (recinto).";
                throw new WebFaultException<Error>(er, System.Net.HttpStatusCode.BadRequest);
            }

            // Stays 0 when the venue ID is not numeric.
            int _ID = 0;

            try
            {
                // Int32.TryParse never throws; text such as "x1" simply leaves _ID at 0 and the
                // sala is then requested for venue 0.
                Int32.TryParse(reintoid, out _ID);
            }
            catch
            {
                Error er = new Error();
                er.Code = 2002;
                er.Message = "el parametro (ID) tiene un formato errado.";
                throw new WebFaultException<Error>(er, System.Net.HttpStatusCode.BadRequest);
            }

            // A connection and transaction are opened on this context, while the three helpers
            // below save through their own contexts.
            DatabaseDataContext db = new DatabaseDataContext();
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();
            var serverDate = Comun.ObtenerFechayHora();
            try
            {
                // The venue ID is not checked against Recintos; the sala lookup and insert use _ID
                // as given.
                ZALLADOR.Objetos.Sala sala = new Objetos.Sala
                {
                    Nombre = MapWeb.AuditoriumName,
                    RecintoID = _ID
                };
                // The sala is found by venue, active status and name, or inserted.
                sala.ID = AgregarSalaParaSincronizador(sala, _ID);

                // The distribucion is keyed by MapWeb.ID, as in AgregarRecintoWeb.
                ZALLADOR.Objetos.Distribucion distribucion = new Objetos.Distribucion()
                {
                    Nombre = MapWeb.DescriptionMap,
                    ImagenByte = MapWeb.ImageByte,
                    SalaID = sala.ID,
                    MapaWebID = MapWeb.ID
                };
                // The helper reuses an active distribucion with this MapaWebID or inserts one and
                // uploads its image.
                distribucion.ID = AgregarDistribucionParaSincronizador(distribucion, MapWeb.ID);
                // The sections created, updated or found by the zone helper are returned to the
                // caller.
                return AgregarZonasSeccionParaSincronizador(MapWeb.Zones, distribucion.ID);
            }
            catch (Exception ex)
            {
                // The rollback covers only this context's transaction; rows already saved by the
                // helpers stay in place.
                db.Transaction.Rollback();
                // The fault carries the message of the exception that reached this catch, with
                // code 0 and HTTP 204.
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 0;
                er.Message = ex.Message;
                throw new WebFaultException<Objetos.Error>(er, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                // The connection opened on this context is closed and the context disposed on
                // every path.
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }

        /// <summary>
        /// Imports one map from the external source: it fetches the map by ID, resolves or creates
        /// city and state, inserts a new address, then finds or creates venue, sala and
        /// distribucion and builds zones. It returns the zones with their sections.
        /// </summary>
        [WebInvoke(UriTemplate = "SincronizadorServicio1", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.Zona[] SincronizadorServicio1(System.Collections.Specialized.NameValueCollection nvc)
        {

            // "ID" is the external map identifier passed to ObtenerPuestoPorSector.
            string idden = (nvc != null && nvc.HasKeys()) ? nvc["ID"] : string.Empty;

            // A missing ID is rejected with code 2001 and HTTP 400.
            if (string.IsNullOrEmpty(idden))
            {
                Error er = new Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro (ID).";
                throw new WebFaultException<Error>(er, System.Net.HttpStatusCode.BadRequest);
            }

            // The external map, with its venue, address, zones and seats, is fetched before any
            // connection is opened.
            ZALLADOR.Interfaces.ITM itmmapas = new ZALLADOR.IntegracionMapasTM.Mapas();
            // int.Parse throws FormatException on non-numeric text. This runs outside the try, so
            // that exception is not turned into an Error fault.
            var mapas = itmmapas.ObtenerPuestoPorSector(int.Parse(idden));

            // The transaction covers only the city, state and address writes below.
            DatabaseDataContext db = new DatabaseDataContext();
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();
            var serverDate = Comun.ObtenerFechayHora();

            try
            {
                // Same substring city match as in AgregarRecintoWeb, here against the map's
                // CityName.
                var cr = db.CiudadRecintos
                .Where(c => c.Ciudad.Contains(mapas.CityName))
                .FirstOrDefault();
                // A new city is only created when no existing city name contains CityName.
                if (cr == null)
                {
                    // The country ID is 0 when no country name contains CountryName.
                    int _paisid = db.Pais
                           .Where(p => p.Nombre.Contains(mapas.CountryName)
                                       || p.NombreEspañol.Contains(mapas.CountryName))
                           .Select(p => p.ID)
                           .FirstOrDefault();

                    // Unlike AgregarRecintoWeb, the state must also belong to the resolved
                    // country, so the same abbreviation under another country does not match.
                    var _estado = db.Estados
                         .Where(e => (e.Abreviacion == mapas.StateName
                                     || e.Nombre == mapas.StateName) && e.PaisID == _paisid)
                         .FirstOrDefault();
                    // A new state stores StateName as both abbreviation and name and is saved at
                    // once to obtain its ID.
                    if (_estado == null)
                    {
                        var _Estado = new Estado()
                        {
                            Abreviacion = mapas.StateName,
                            Nombre = mapas.StateName,
                            PaisID = _paisid,
                        };
                        db.Estados.InsertOnSubmit(_Estado);
                        db.SubmitChanges();
                        // _estado is replaced by an object holding just the ID and the
                        // abbreviation, so the city below can read both the same way in either
                        // branch.
                        _estado = new Estado()
                        {
                            ID = _Estado.ID,
                            Abreviacion = _Estado.Abreviacion
                        };
                    }

                    // The new city takes the country ID, the state's abbreviation text and the
                    // state's ID.
                    CiudadRecinto r = new CiudadRecinto
                    {
                        Ciudad = mapas.CityName,
                        PaisID = _paisid,
                        Estado = _estado.Abreviacion,
                        EstadoID = _estado.ID
                    };
                    // Saving the city generates its ID.
                    db.CiudadRecintos.InsertOnSubmit(r);
                    db.SubmitChanges();
                    // cr now refers to the saved city, so the address below uses cr.ID in both
                    // branches.
                    cr = r;
                }

                // A new address row is inserted on every call, even when the venue already exists.
                ZALLADOR.Model.Direccion direccion = new ZALLADOR.Model.Direccion()
                {
                    Calle1 = mapas.Address1,
                    Calle2 = mapas.Address2,
                    Zipcode = mapas.ZipCode,
                    CiudadRecintoID = cr.ID,
                };
                // Saving the address generates its ID, which is passed to the venue helper.
                db.Direccions.InsertOnSubmit(direccion);
                db.SubmitChanges();

                // Committed before the venue, sala, distribucion and zone helpers run, each on its
                // own context. A later failure leaves the city, state and address saved.
                db.Transaction.Commit();

                // The venue DTO carries the external VenueID as RecintoWebIDNew, which the venue
                // helper uses as its match key.
                ZALLADOR.Objetos.Recinto recinto = new Objetos.Recinto()
                {
                    Nombre = mapas.VenueName,
                    Direccion = new Objetos.Direccion()
                    {
                        ID = direccion.ID
                    },
                    RecintoWebIDNew = mapas.VenueID
                };
                // Returns an active venue matched by RecintoWebIDNew or exact name, or inserts a
                // new one with the new address.
                recinto.ID = AgregarRecintoParaSincronizadorNew(recinto);

                // The sala is keyed by venue, active status and AuditoriumName.
                ZALLADOR.Objetos.Sala sala = new Objetos.Sala
                {
                    Nombre = mapas.AuditoriumName,
                    RecintoID = recinto.ID
                };
                // The helper returns an existing or newly inserted sala ID.
                sala.ID = AgregarSalaParaSincronizador(sala, recinto.ID);

                // The distribucion records the external MapID and the isMap and isListBestSeat
                // flags, and has no image.
                ZALLADOR.Objetos.Distribucion distribucion = new Objetos.Distribucion()
                {
                    Nombre = mapas.NameMap,
                    SalaID = sala.ID,
                    MapaWebIDNew = mapas.MapID,
                    isMap = mapas.isMap,
                    isListBestSeat = mapas.isListBestSeat
                };
                // The helper reuses an active distribucion whose MapaWebIDNew equals MapID, or
                // inserts one.
                distribucion.ID = AgregarDistribucionParaSincronizadorNew(distribucion);

                // Maps without seat positions are described by chipsZone, a JSON array of tags,
                // and each tag becomes a free-allocation zone.
                if(mapas.isMap == false)
                {
                    // The list collects one zone per tag before replacing mapas.Zones.
                    List<ZALLADOR.Objetos.Zones> listzon = new List<Objetos.Zones>();
                    ZALLADOR.Objetos.Zones zones = new ZALLADOR.Objetos.Zones();
                    // The tags are deserialized from the chipsZone JSON text into chipsZone
                    // objects.
                    var chipszone = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.chipsZone[]>(mapas.chipsZone);

                    // For example, tags "General" and "VIP" produce two zones named and described
                    // "General" and "VIP".
                    foreach (ZALLADOR.Objetos.chipsZone cz in chipszone)
                    {
                        zones = new Objetos.Zones
                        {
                            Description = cz.tag,
                            isFreeAllocation = true,
                            Name = cz.tag
                        };
                        listzon.Add(zones);
                    }
                    // The external zones are replaced by these tag zones before they are stored.
                    mapas.Zones = listzon.ToArray();
                    // The free-allocation helper matches zones by name within the distribucion.
                    return AgregarZonasSeccionParaSincronizadorLibreAsingacion(mapas.Zones, distribucion.ID);
                }
                else
                {
                    // Mapped venues go through the helper that matches zones by external sqlId and
                    // sections by idgroup.
                    return AgregarZonasSeccionParaSincronizadorNew(mapas.Zones, distribucion.ID);
                }
            }
            catch (Exception)
            {
                // The Connection check skips the rollback once the commit above has run, since a
                // committed transaction's Connection is null.
                if (db.Transaction.Connection != null)
                    db.Transaction.Rollback();
                // The original exception is rethrown unchanged, so this operation's errors are not
                // wrapped in an Error fault.
                throw;
            }
            finally
            {
                // Cleanup runs after either the zones were returned or the exception propagated.
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }

        /// <summary>
        /// Adds the seats of one local zone from the external map. It fetches that zone's map
        /// again, locates the matching external zone, inserts seats not yet stored for each of its
        /// sections, and then recounts each section's capacity.
        /// </summary>
        [WebInvoke(UriTemplate = "SincronizadorServicio2", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool SincronizadorServicio2(System.Collections.Specialized.NameValueCollection nvc)
        {

            // "ZonaID" is the local zone ID.
            string r = (nvc != null && nvc.HasKeys()) ? nvc["ZonaID"] : string.Empty;

            // A missing ZonaID is rejected with code 2001 and HTTP 400.
            if (string.IsNullOrEmpty(r))
            {
                Error er = new Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro (ZonaID).";
                throw new WebFaultException<Error>(er, System.Net.HttpStatusCode.BadRequest);
            }

            // This first query runs before the connection is explicitly opened; LINQ to SQL opens
            // and closes the connection for it.
            var db = new DatabaseDataContext();

            // The same external map source as in SincronizadorServicio1.
            ZALLADOR.Interfaces.ITM itmmapas = new ZALLADOR.IntegracionMapasTM.Mapas();

            // The zone's external ZonaWebID and its distribucion's MapaWebIDNew are read together.
            // An unknown ZonaID leaves ZLocal null, so the next line throws before any transaction
            // starts.
            var ZLocal = db.Zonas
                            .Where(z => z.ID == int.Parse(r))
                            .Select(z => new { zonaweb = z.ZonaWebID, MapaWeb = z.Distribucion.MapaWebIDNew }).FirstOrDefault();

            // GetValueOrDefault passes 0 when the distribucion has no MapaWebIDNew.
            var mapas = itmmapas.ObtenerPuestoPorSector(ZLocal.MapaWeb.GetValueOrDefault());



            // The transaction covers all seat inserts below.
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();
            // serverdate is taken, but new seats are stamped with DateTime.UtcNow.
            var serverdate = Comun.ObtenerFechayHora();

            try
            {

                // The external zone is the one whose sqlId equals the stored ZonaWebID. When none
                // matches, z is null and the loop throws, which the catch turns into a rollback
                // and a code 0 fault.
                var z = mapas.Zones
                    .Where(x => x.sqlId == ZLocal.zonaweb).FirstOrDefault();

                // Every external sector of that zone is processed.
                foreach (var sec in z.sectors)
                {
                    // The section is found by SeccionWebID alone, not by zone. First throws when
                    // no section has that idgroup, which aborts the whole operation.
                    var _section = db.Seccions
                        .Where(se => se.SeccionWebID == sec.idgroup)
                        .First();

                    // New seats for the current section are collected here and inserted together.
                    List<Puesto> pustos = new List<Puesto>();

                    // Every external seat of the sector is checked against stored seats.
                    foreach (var s in sec.Seats)
                    {
                        // A seat counts as new when no stored seat in this section has the same
                        // IDPuestoWeb, which holds the external sqlId as text. This runs one query
                        // per seat.
                        bool nw = db.Puestos
                            .Where(pu1 => pu1.SeccionID == _section.ID && pu1.IDPuestoWeb == s.sqlId.ToString())
                            .ToList().Count() == 0;

                        // Seats already stored are left as they are and never updated.
                        if (nw)
                        {
                            // New seats take Row and Label from the external seat, with fixed
                            // defaults: weight, ponderation and numbering 0, color white and
                            // StatusID 1.
                            var seatnew = new Puesto
                            {
                                Fila = s.Row,
                                Numero = s.Label,
                                IDPuestoWeb = s.sqlId.ToString(),
                                SeccionID = _section.ID,
                                Peso = 0,
                                Color = "#FFFFFF",
                                LastModified = DateTime.UtcNow,
                                StatusID = 1,
                                Ponderacion = 0,
                                Numeracion = 0
                            };
                            pustos.Add(seatnew);
                        }
                    }

                    // The seats are inserted and saved together, then Capacidad is set to the
                    // number of seats now stored for the section. For example, 40 stored plus 10
                    // new gives 50.
                    if (pustos.Count != 0)
                    {
                        db.Puestos.InsertAllOnSubmit(pustos);
                        db.SubmitChanges();

                        _section.Capacidad = db.Puestos
                                                .Where(pt => pt.SeccionID == _section.ID)
                                                .Select(pt => pt.ID).Count();
                    }
                }

                // Commit happens only after every sector has been processed; any exception rolls
                // back all of the inserted seats.
                db.Transaction.Commit();
                return true;

            }
            catch (Exception ex)
            {
                // Seat import failures are rolled back and reported as a code 0 fault with HTTP
                // 204.
                db.Transaction.Rollback();
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 0;
                er.Message = ex.Message;
                throw new WebFaultException<Objetos.Error>(er, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                // Cleanup runs on both paths.
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }

        /// <summary>
        /// Overwrites the capacity of the first section found under a zone and reports success as a
        /// boolean rather than as a fault.
        /// </summary>
        [WebInvoke(UriTemplate = "SincronizadorServicio3", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool SincronizadorServicio3(System.Collections.Specialized.NameValueCollection nvc)
        {

            // false is the default result when any step inside the try fails.
            bool resultado = false;
            // ZonaID and Capacidad are both read from the form.
            string r = (nvc != null && nvc.HasKeys()) ? nvc["ZonaID"] : string.Empty;
            string c = (nvc != null && nvc.HasKeys()) ? nvc["Capacidad"] : string.Empty;

            // Both parameters are required; each missing one is rejected with code 2001 and HTTP
            // 400.
            if (string.IsNullOrEmpty(r))
            {
                Error er = new Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro (ZonaID).";
                throw new WebFaultException<Error>(er, System.Net.HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrEmpty(c))
            {
                Error er = new Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro (Capacidad).";
                throw new WebFaultException<Error>(er, System.Net.HttpStatusCode.BadRequest);
            }

            // The transaction wraps the single capacity update.
            var db = new DatabaseDataContext();
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();
            // serverdate is not written by this operation.
            var serverdate = Comun.ObtenerFechayHora();

            try
            {
                // Joins zone to section and takes the first section of that zone. A non-numeric
                // ZonaID makes int.Parse throw inside the try, so the result is false.
                var seccion = (from z in db.Zonas
                               join s in db.Seccions
                               on z.ID equals s.ZonaID
                               where z.ID == int.Parse(r)
                               select s).FirstOrDefault();

                // A zone with no section changes nothing and still returns true.
                if (seccion != null)
                {
                    // A non-numeric Capacidad throws here, before anything is saved, and the
                    // method returns false.
                    seccion.Capacidad = int.Parse(c);
                    db.SubmitChanges();
                }
                // resultado is set before the commit; if Commit throws, the catch resets it to
                // false.
                resultado = true;
                db.Transaction.Commit();
            }
            catch (Exception)
            {
                // Every exception is turned into false, with no fault or message returned to the
                // caller.
                resultado = false;
            }
            finally
            {
                // The transaction reference is cleared and the context disposed on both paths.
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }

            // true means the zone query and the commit completed, whether or not a section was
            // updated.
            return resultado;
        }

        /// <summary>
        /// Returns the ID of an active sala with this name in the venue, or inserts one. It has no
        /// catch, so its exceptions reach the calling operation, and its own context is disposed in
        /// finally.
        /// </summary>
        private int AgregarSalaParaSincronizador(ZALLADOR.Objetos.Sala sala, int recintoID)
        {


            // This context is separate from the caller's and saves outside the caller's
            // transaction.
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                // The match needs venue, StatusID 1 and exact name, so an inactive sala with the
                // same name is not reused.
                var _Sala = db.Salas
                        .Where(t1 => t1.RecintoID == recintoID && t1.StatusID == 1
                                    && t1.Nombre == sala.Nombre)
                        .FirstOrDefault();
                // A new sala is inserted only when no active one matched.
                if (_Sala == null)
                {
                    // New salas start with capacity 0, numbering type "Numerada", no map and
                    // StatusID 1. The venue comes from sala.RecintoID, which the callers set to
                    // the same value as recintoID.
                    var Sala = new Sala()
                    {
                        Nombre = sala.Nombre,
                        Capacidad = 0,                                                
                        TipoNumeracion = "Numerada",
                        Mapa = null,
                        RecintoID = sala.RecintoID,
                        StatusID = 1                        
                    };
                    // SubmitChanges generates the ID returned on the next line.
                    db.Salas.InsertOnSubmit(Sala);
                    db.SubmitChanges();
                    return Sala.ID;
                }
                else
                {
                    // An existing sala is returned without updating any of its fields.
                    return _Sala.ID;
                }

            }
            finally
            {
                // Dispose runs after either return.
                db.Dispose();
            }
        }

        /// <summary>
        /// Reuses an active distribucion with the given MapaWebID or inserts one. When the new one
        /// has an image, that image is uploaded at 350 by 350 and at 500 by 500.
        /// </summary>
        private int AgregarDistribucionParaSincronizador(ZALLADOR.Objetos.Distribucion distribucion, int MapaWebID)
        {
            // This helper works on its own context with no explicit transaction, so each
            // SubmitChanges commits on its own.
            DatabaseDataContext db = new DatabaseDataContext();

            // The timestamp becomes LastModified and part of the upload arguments.
            var serverDate = Comun.ObtenerFechayHora();

            try
            {
                // The match is on StatusID 1 and MapaWebID only, not on SalaID.
                var _dis = db.Distribucions
                            .Where(t1 => t1.StatusID == 1 && t1.MapaWebID == MapaWebID)
                            .FirstOrDefault();

                // A new distribucion is inserted only when no active one has this MapaWebID.
                if (_dis == null)
                {
                    // New rows are marked "Numerada" with an HTML map and StatusID 1, and take the
                    // image bytes from the DTO.
                    ZALLADOR.Model.Distribucion dis = new Distribucion()
                    {
                        LastModified = serverDate,
                        Nombre = distribucion.Nombre,
                        Numerada = "Numerada",
                        ConMapaHTML = true,
                        Imagen = distribucion.ImagenByte,
                        SalaID = distribucion.SalaID,
                        StatusID = 1,
                        MapaWebID = distribucion.MapaWebID
                    };

                    // Saving generates dis.ID, which the uploads and the return value use.
                    db.Distribucions.InsertOnSubmit(dis);
                    db.SubmitChanges();

                    // Both the Binary value and its string form must be non-empty before anything
                    // is uploaded.
                    if (dis.Imagen != null && !String.IsNullOrEmpty(dis.Imagen.ToString()))
                    {
                        string path = System.Web.HttpContext.Current.Server.MapPath(@"../");
                        // Parallel.Invoke waits for both sizes to finish; an upload exception
                        // reaches the catch below even though the row is already saved.
                        System.Threading.Tasks.Parallel.Invoke(() =>
                        {
                            CdnImages.UploadToCdn(path, "Distribucion", dis.Imagen.ToArray(), dis.LastModified.ToString("dd-MM-yyyy hh:mm:ss"), dis.ID, 350, 350);
                        },
                        () =>
                        {
                            CdnImages.UploadToCdn(path, "Distribucion", dis.Imagen.ToArray(), dis.LastModified.ToString("dd-MM-yyyy hh:mm:ss"), dis.ID, 500, 500);
                        });
                    }

                    // The new ID is returned after the uploads have completed.
                    return dis.ID;
                }
                else
                {
                    // An existing distribucion is returned unchanged.
                    return _dis.ID;
                }
            }
            catch (Exception ex)
            {
                // Failures, including upload errors, become a code 0 fault with HTTP 204, which
                // the caller's catch may wrap again.
                Error re = new Error();
                re.Code = 0;
                re.Message = ex.Message;
                throw new WebFaultException<Error>(re, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                // The context is disposed on every path.
                db.Dispose();
            }
        }

        /// <summary>
        /// Stores web-map zones and their sections under a distribucion inside its own transaction.
        /// It returns one entry for every section it inserted, updated or found unchanged.
        /// </summary>
        private ZALLADOR.Objetos.Seccion[] AgregarZonasSeccionParaSincronizador(ZALLADOR.Objetos.ZonaWeb[] zonas, int DistID)
        {
            // Collects the ID and name of each section processed, in input order.
            List<Objetos.Seccion> newSecciones = new List<Objetos.Seccion>();
            DatabaseDataContext db = new DatabaseDataContext();

            // The transaction covers every zone and section written by this helper.
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();

            try
            {
                // A null zonas array throws on enumeration and leads to the rollback and fault
                // below.
                foreach (var z in zonas)
                {
                    // The zone is matched on ZonaWebID across all distribuciones, not only under
                    // DistID.
                    var Z = db.Zonas
                                .Where(tz => tz.ZonaWebID == z.ID)
                                .FirstOrDefault();

                    // The entity is built for every zone, but it is only inserted when no match
                    // exists; otherwise only its ID is replaced.
                    var zone = new ZALLADOR.Model.Zona()
                    {
                        Numerada = "numerada",
                        Nombre = z.Description,
                        Peso = 0,
                        Orden = 0,
                        Color = z.color ?? "",
                        Puerta = "",
                        Generado = null,
                        DistribucionID = DistID,
                        LastModified = DateTime.UtcNow,
                        StatusID = 1,
                        ZonaWebID = z.ID
                    };

                    // New zones are saved at once so their IDs are available to the sections
                    // below.
                    if (Z == null)
                    {
                        db.Zonas.InsertOnSubmit(zone);
                        db.SubmitChanges();
                    }
                    else
                    {
                        // An existing zone is reused without updating its name, color or
                        // distribucion.
                        zone.ID = Z.ID;
                    }

                    // Each sector of the zone is matched to a section by name.
                    foreach (ZALLADOR.Objetos.SeccionWeb sec in z.Sectors)
                    {
                        var fseccion = db.Seccions
                                    .Where(t1 => t1.StatusID == 1)
                                    .FirstOrDefault();

                        // The match requires StatusID 1, an exact name and the resolved zone.
                        var section = db.Seccions
                                    .Where(t1 => t1.StatusID == 1 && 
                                    t1.Nombre == sec.Name && t1.ZonaID == zone.ID)
                                    .FirstOrDefault();

                        if (section == null)
                        {

                            // A sector with an empty name takes the zone's description as its
                            // name. Capacity comes from SeatsQuantity.
                            var secnew = new ZALLADOR.Model.Seccion()
                            {
                                Nombre = sec.Name == string.Empty ? z.Description : sec.Name,
                                Capacidad = sec.SeatsQuantity,
                                Peso = 0,
                                Color = z.color ?? "",
                                Puerta = "",
                                Generado = null,
                                Coordenadas = null,
                                MostrarInvertido = false,
                                LastModified = DateTime.UtcNow,
                                ZonaID = zone.ID,
                                StatusID = 1
                            };

                            db.Seccions.InsertOnSubmit(secnew);
                            db.SubmitChanges();

                            // Inserted sections are reported with their new IDs.
                            newSecciones.Add(new Objetos.Seccion
                            {
                                ID = secnew.ID,
                                Nombre = secnew.Nombre
                            });
                        }
                        else if (section != null && section.Capacidad != sec.SeatsQuantity)
                        {
                            /*
                             * Aqui es donde toca solo hacerle el update a las secciones
                             */

                            section.Capacidad = sec.SeatsQuantity;
                            // The capacity is only rewritten when it differs from SeatsQuantity,
                            // and the section is then reported.
                            db.SubmitChanges();

                            newSecciones.Add(new Objetos.Seccion
                            {
                                ID = section.ID,
                                Nombre = section.Nombre
                            });


                        }
                        else
                        {

                            // Sections whose capacity already matches are still reported, so the
                            // result lists every sector.
                            newSecciones.Add(new Objetos.Seccion
                            {
                                ID = section.ID,
                                Nombre = section.Nombre
                            });
                        }
                    }                    
                }
                // All zone and section writes are committed together after the loop.
                db.Transaction.Commit();
                return newSecciones.ToArray();
            }
            catch (Exception ex)
            {
                // Any failure rolls back every zone and section written by this helper and raises
                // a code 0 fault.
                db.Transaction.Rollback();
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 0;
                er.Message = ex.Message;
                throw new WebFaultException<Objetos.Error>(er, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                // The transaction reference is cleared, the connection closed and the context
                // disposed.
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }

        /// <summary>
        /// Returns an active venue matched by external ID or by exact name, or inserts one under
        /// the given address. A matched venue keeps its existing address.
        /// </summary>
        private int AgregarRecintoParaSincronizadorNew(ZALLADOR.Objetos.Recinto recinto)
        {
            // The helper runs on its own context, and its only catch is the caller's.
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                // Either condition is enough, so a venue with the same name but a different
                // external ID is matched too.
                var _rc = db.Recintos
                            .Where(r1 => (r1.RecintoWebIDNew == recinto.RecintoWebIDNew
                                         || r1.Nombre == recinto.Nombre) && r1.StatusID == 1)
                            .FirstOrDefault();

                // A new venue gets the address, the external ID, NumeroSalas 0 and StatusID 1.
                if (_rc == null)
                {
                    ZALLADOR.Model.Recinto rc = new Model.Recinto()
                    {
                        Nombre = recinto.Nombre,
                        DireccionID = recinto.Direccion.ID,
                        RecintoWebIDNew = recinto.RecintoWebIDNew,
                        LastModified = DateTime.UtcNow,
                        NumeroSalas = 0,
                        StatusID = 1
                    };

                    // Saving generates the ID that is returned.
                    db.Recintos.InsertOnSubmit(rc);
                    db.SubmitChanges();
                    return rc.ID;
                }
                else
                {
                    // Only a venue that already has an external ID gets it overwritten. For
                    // example, a venue named "Teatro" with ID 7 matched by name against an
                    // incoming 9 is updated to 9; a null value stays null.
                    if (_rc.RecintoWebIDNew != null)
                    {
                        _rc.RecintoWebIDNew = recinto.RecintoWebIDNew;
                        db.SubmitChanges();
                        return _rc.ID;
                    }
                    else
                    { 
                        return _rc.ID;
                    }
                    
                }
            }
            finally
            {
                // The context is disposed after either return.
                db.Dispose();
            }
        }

        /// <summary>
        /// Reuses an active distribucion with the given MapaWebIDNew or inserts one that also
        /// stores the map flags. No image is uploaded here.
        /// </summary>
        private int AgregarDistribucionParaSincronizadorNew(ZALLADOR.Objetos.Distribucion distribucion)
        {
            DatabaseDataContext db = new DatabaseDataContext();

            // The timestamp is used as LastModified on a new row.
            var serverDate = Comun.ObtenerFechayHora();

            try
            {
                // The match is on StatusID 1 and MapaWebIDNew, not on SalaID.
                var _dis = db.Distribucions
                            .Where(t1 => t1.StatusID == 1 && t1.MapaWebIDNew == distribucion.MapaWebIDNew)
                            .FirstOrDefault();

                if (_dis == null)
                {
                    // Imagen is copied from ImagenByte, which SincronizadorServicio1 does not set.
                    ZALLADOR.Model.Distribucion dis = new Distribucion()
                    {
                        LastModified = serverDate,
                        Nombre = distribucion.Nombre,
                        Numerada = "Numerada",
                        ConMapaHTML = true,
                        Imagen = distribucion.ImagenByte,
                        SalaID = distribucion.SalaID,
                        StatusID = 1,
                        MapaWebIDNew = distribucion.MapaWebIDNew,
                        IsMap = distribucion.isMap,
                        IsListBestSeat = distribucion.isListBestSeat
                    };

                    // Saving generates the returned ID.
                    db.Distribucions.InsertOnSubmit(dis);
                    db.SubmitChanges();

                    return dis.ID;
                }
                else
                {
                    // An existing distribucion keeps its flags and name.
                    return _dis.ID;
                }
            }
            catch (Exception ex)
            {
                // Failures become a code 0 fault, which SincronizadorServicio1 lets propagate.
                Error re = new Error();
                re.Code = 0;
                re.Message = ex.Message;
                throw new WebFaultException<Error>(re, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Stores external zones and their sections under a distribucion in its own transaction. It
        /// returns each zone with the sections created or updated for it, and free-allocation zones
        /// are handled with a single section.
        /// </summary>
        private ZALLADOR.Objetos.Zona[] AgregarZonasSeccionParaSincronizadorNew(ZALLADOR.Objetos.Zones[] zonas, int DistID)
        {
            // Holds one result per input zone, in input order.
            List<Objetos.Zona> newZones = new List<Objetos.Zona>();
            DatabaseDataContext db = new DatabaseDataContext();

            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();

            try
            {
                foreach (var z in zonas)
                {
                    // The zone is matched on ZonaWebID equal to the external sqlId across all
                    // distribuciones.
                    var Z = db.Zonas
                                .Where(tz => tz.ZonaWebID == z.sqlId)
                                .FirstOrDefault();

                    // Built for every zone; it is inserted only when no match exists, otherwise
                    // only its ID is replaced.
                    var zone = new ZALLADOR.Model.Zona()
                    {
                        Numerada = "numerada",
                        Nombre = z.Description,
                        Peso = 0,
                        Orden = 0,
                        Color = "",
                        Puerta = "",
                        Generado = null,
                        DistribucionID = DistID,
                        LastModified = DateTime.UtcNow,
                        StatusID = 1,
                        ZonaWebID = z.sqlId
                    };

                    // A new zone is saved immediately so that its sections can reference its ID.
                    if (Z == null)
                    {
                        db.Zonas.InsertOnSubmit(zone);
                        db.SubmitChanges();
                    }
                    else
                        zone.ID = Z.ID;

                    // ZonaWebID is reported as 0 when the stored value is null.
                    var newZone = new Objetos.Zona
                    {
                        ID = zone.ID,
                        ZonaWebID = zone.ZonaWebID.GetValueOrDefault(),
                        Nombre = zone.Nombre
                    };
                    List<Objetos.Seccion> secciones = new List<Objetos.Seccion>();

                    // Free-allocation zones have one section instead of one section per sector.
                    if (z.isFreeAllocation)
                    {
                        // The single section is created only together with a new zone, with
                        // capacity 0 and the zone's description as its name.
                        if (Z == null)
                        {
                            var section = new Seccion()
                            {
                                Nombre = z.Description,
                                Capacidad = 0,
                                Peso = 0,
                                Puerta = "",
                                MostrarInvertido = false,
                                LastModified = DateTime.UtcNow,
                                ZonaID = zone.ID,
                                StatusID = 1
                            };

                            db.Seccions.InsertOnSubmit(section);
                            db.SubmitChanges();

                            secciones.Add(new Objetos.Seccion
                            {
                                ID = section.ID,
                                Nombre = section.Nombre,
                                SeccionWebID = section.SeccionWebID ?? string.Empty,
                                Capacidad = section.Capacidad

                            });
                        }
                        else
                        {
                            // For an existing free-allocation zone, the first active section of
                            // that zone is reported.
                            var section = db.Seccions
                            .Where(t1 => t1.StatusID == 1 && t1.ZonaID == zone.ID)
                            .FirstOrDefault();


                            secciones.Add(new Objetos.Seccion
                            {
                                ID = section.ID,
                                Nombre = section.Nombre,
                                SeccionWebID = section.SeccionWebID ?? string.Empty,
                                Capacidad = section.Capacidad

                            });
                        }
                    }
                    else
                    {
                        // Mapped zones get one section per sector, matched by idgroup within the
                        // zone.
                        foreach (ZALLADOR.Objetos.Sectors sec in z.sectors)
                        {
                            var section = db.Seccions
                                        .Where(t1 => t1.StatusID == 1 && t1.SeccionWebID == sec.idgroup && t1.ZonaID == zone.ID)
                                        .FirstOrDefault();

                            if (section == null)
                            {

                                // Capacity is the number of seats in the sector, for example 3
                                // seats gives 3 and null Seats gives 0. An empty sector name falls
                                // back to the zone description.
                                var secnew = new ZALLADOR.Model.Seccion()
                                {
                                    Nombre = sec.Name == string.Empty ? z.Description : sec.Name,
                                    Capacidad = sec.Seats != null ? sec.Seats.Length : 0,
                                    Peso = 0,
                                    Puerta = "",
                                    MostrarInvertido = false,
                                    LastModified = DateTime.UtcNow,
                                    ZonaID = zone.ID,
                                    StatusID = 1,
                                    SeccionWebID = sec.idgroup
                                };

                                db.Seccions.InsertOnSubmit(secnew);
                                db.SubmitChanges();

                                secciones.Add(new Objetos.Seccion
                                {
                                    ID = secnew.ID,
                                    Nombre = secnew.Nombre,
                                    SeccionWebID = secnew.SeccionWebID ?? string.Empty,
                                    Capacidad = secnew.Capacidad

                                });
                            }
                            else
                            {
                                /*
                                 * Aqui es donde toca solo hacerle el update a las secciones
                                 */
                                section.Capacidad = sec.Seats != null ? sec.Seats.Length : 0;
                                // Existing sections always get their capacity rewritten from the
                                // seat count and are saved at once.
                                db.SubmitChanges();

                                secciones.Add(new Objetos.Seccion
                                {
                                    ID = section.ID,
                                    Nombre = section.Nombre,
                                    SeccionWebID = section.SeccionWebID ?? string.Empty,
                                    Capacidad = section.Capacidad

                                });
                            }
                        }
                    }
                    // The zone result carries the sections gathered for it in this pass.
                    newZone.Secciones = secciones.ToArray();
                    newZones.Add(newZone);



                }
                // All zones and sections are committed together after the loop.
                db.Transaction.Commit();
                return newZones.ToArray();
            }
            catch (Exception ex)
            {
                // Any failure rolls back every write of this helper and raises a code 0 fault.
                db.Transaction.Rollback();
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 0;
                er.Message = ex.Message;
                throw new WebFaultException<Objetos.Error>(er, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                // The transaction reference is cleared and the context disposed on every path.
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }

        /// <summary>
        /// Stores tag-based zones for maps without seat positions. Zones are matched by name within
        /// the distribucion, and each new zone gets one section named after it.
        /// </summary>
        private ZALLADOR.Objetos.Zona[] AgregarZonasSeccionParaSincronizadorLibreAsingacion(ZALLADOR.Objetos.Zones[] zonas, int DistID)
        {
            // Holds one result per input zone, in input order.
            List<Objetos.Zona> newZones = new List<Objetos.Zona>();
            DatabaseDataContext db = new DatabaseDataContext();

            db.Connection.Open();
            // The transaction covers the zone and section inserts.
            db.Transaction = db.Connection.BeginTransaction();

            try
            {
                foreach (var z in zonas)
                {
                    // The name comparison ignores case and is limited to DistID, so "vip" matches
                    // an existing "VIP" zone in the same distribucion.
                    var Z = db.Zonas
                                .Where(tz => tz.Nombre.ToUpper() == z.Description.ToUpper() && tz.DistribucionID == DistID)
                                .FirstOrDefault();

                    // New zones are marked "LA" and get no ZonaWebID, so their results report
                    // ZonaWebID 0.
                    var zone = new ZALLADOR.Model.Zona()
                    {
                        Numerada = "LA", //LIBRE ASIGNACION
                        Nombre = z.Description,
                        Peso = 0,
                        Orden = 0,
                        Color = "",
                        Puerta = "",
                        Generado = null,
                        DistribucionID = DistID,
                        LastModified = DateTime.UtcNow,
                        StatusID = 1                        
                    };

                    // A new zone is saved at once so its section can reference it.
                    if (Z == null)
                    {
                        db.Zonas.InsertOnSubmit(zone);
                        db.SubmitChanges();
                    }
                    else
                        zone.ID = Z.ID;

                    // The result carries the zone's ID, name and ZonaWebID.
                    var newZone = new Objetos.Zona
                    {
                        ID = zone.ID,
                        ZonaWebID = zone.ZonaWebID.GetValueOrDefault(),
                        Nombre = zone.Nombre
                    };
                    List<Objetos.Seccion> secciones = new List<Objetos.Seccion>();

                    var section = new Seccion();

                    // Only a newly inserted zone gets a section, with capacity 0 and the zone's
                    // name; existing zones are left as they are.
                    if (Z == null)
                    {
                        section = new Seccion()
                        {
                            Nombre = z.Description,
                            Capacidad = 0,
                            Peso = 0,
                            Puerta = "",
                            MostrarInvertido = false,
                            LastModified = DateTime.UtcNow,
                            ZonaID = zone.ID,
                            StatusID = 1
                        };

                        db.Seccions.InsertOnSubmit(section);
                        db.SubmitChanges();
                    }

                    newZone.Secciones = secciones.ToArray();
                    newZones.Add(newZone);
                }
                // The commit happens after every tag has been processed.
                db.Transaction.Commit();
                return newZones.ToArray();
            }
            catch (Exception ex)
            {
                // Any failure rolls back every zone and section written by this helper and raises
                // a code 0 fault.
                db.Transaction.Rollback();
                ZALLADOR.Objetos.Error er = new ZALLADOR.Objetos.Error();
                er.Code = 0;
                er.Message = ex.Message;
                throw new WebFaultException<Objetos.Error>(er, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                // Cleanup runs whether the zones were returned or a fault was thrown.
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }

    }
}
