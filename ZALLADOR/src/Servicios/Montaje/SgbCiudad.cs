/*
 * Exposes a JSON web service over the city data: look-ups of cities, countries and states, plus
 * inserting and updating a city together with its group of cities. Each method opens its own data
 * context and disposes it in finally. Reads project rows into the DTO types, then de-duplicate
 * them in memory with comparers. Groups live in AgruparCiudades as (AgrupaciondeCiudad,
 * CiudadRecintoID) pairs, where the head city is the group ID. A city that heads no other group
 * keeps a self-row (X, X); adding it to a group deletes that row, and removing it from the group
 * restores the row.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq.SqlClient;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using CiudadRecinto = ZALLADOR.Objetos.CiudadRecinto;
using Estado = ZALLADOR.Objetos.Estado;
using Pais = ZALLADOR.Objetos.Pais;

namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// PerCall gives each request a new instance, so no state is shared between calls. Agregar and
    /// Actualizar read HttpContext.Current, which is only populated when the host runs with ASP.NET
    /// compatibility enabled, and this attribute allows that.
    /// </summary>
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbCiudad
    {
        DemonioHandler manejador = DemonioHandler.GetInstance();
        /// <summary>
        /// Returns the groups whose head city is named cNombre. The join matches the group ID
        /// against the city ID, so a non-head city with that name yields nothing.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerGranCiudadesPorCiudad?Ciudad={cNombre}", ResponseFormat = WebMessageFormat.Json)]
        public CiudadRecinto[] ObtenerGranCiudadesPorCiudad(string cNombre)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                // Every member row of a matching group projects to the same (group ID, head name).
                // Example: group 7 headed by the city with that name, with members 7, 12 and 15,
                // gives three identical rows.
                IQueryable<CiudadRecinto> r_ciudad = (from c in db.AgruparCiudades
                                              join cr in db.CiudadRecintos
                                              on c.AgrupaciondeCiudad equals cr.ID
                                              where cr.Ciudad == cNombre
                                              select new CiudadRecinto()
                {
                    ID = c.AgrupaciondeCiudad,
                    ciudad = cr.Ciudad
                });
                // ToList runs the SQL first, so the custom comparer only applies in memory. It
                // collapses the repeated rows from the join into one entry per group, as the
                // comparer defines equality.
                return r_ciudad.ToList().Distinct(new ComparadorCiudadRecinto()).ToArray();
            }
            catch (Exception exc)
            {
                // Every read failure becomes a WebFaultException with Code 0 and the exception
                // message. Codes 2001 and 2002 are used only for parameter errors.
                Error errorWeb = new Error();
                errorWeb.Code = 0;
                errorWeb.Message = exc.Message;
                throw new WebFaultException<Error>(errorWeb, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Lists only the countries that have at least one city. The path goes from city to its
        /// state (EstadoID) and from the state to its country, so countries with no cities never
        /// appear.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerPaises", ResponseFormat = WebMessageFormat.Json)]
        public Pais[] ObtenerPaises()
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                var r = from c in db.CiudadRecintos
                        join e in db.Estados on c.EstadoID equals e.ID
                        join p in db.Pais on e.PaisID equals p.ID
                        select new Pais() { ID = p.ID, Nombre = e.Pais.Nombre, NombreEspanol = e.Pais.NombreEspañol };
                // Each city produces one row for its country, so the same country repeats once per
                // city until the comparer de-duplicates it in memory.
                return r.ToList().Distinct(new ComparadorPais()).ToArray();
            }
            catch (Exception exc)
            {
                Error errorWeb = new Error();
                errorWeb.Code = 0;
                errorWeb.Message = exc.Message;
                throw new WebFaultException<Error>(errorWeb, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Returns the city with full state and country details, its group members and the group it
        /// belongs to, or null when no city has the ID.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerCiudadPorID?Ciudad={cID}", ResponseFormat = WebMessageFormat.Json)]
        public CiudadRecinto ObtenerCiudadPorID(string cID)
        {

            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                var r_ciudad = (from c in db.CiudadRecintos
                                where c.ID == int.Parse(cID)
                              select new CiudadRecinto()
                              {
                                  // CiudadesAgrupadas lists the rows of the group this city heads.
                                  // That includes its own self-row, so a head with no other
                                  // members still lists itself.
                                  ID = c.ID,
                                  ciudad = c.Ciudad,
                                  Estado = c.Estado,
                                  Imagen = c.ContieneImagen,
                                  ObjEstado = new Estado { Abreviacion = c.Estado1.Abreviacion, ID = c.Estado1.ID, Nombre = c.Estado1.Nombre,
                                      Pais = 
                                      new Pais 
                                      { 
                                          ID = c.Estado1.Pais.ID,
                                          Nombre = c.Estado1.Pais.Nombre,
                                          Moneda = c.Estado1.Pais.Moneda,
                                          ISO = c.Estado1.Pais.ISO,
                                          NombreEspanol = c.Estado1.Pais.NombreEspañol
                                      } 
                                  },
                                  CiudadesAgrupadas = (from cg in db.AgruparCiudades
                                                       join cr in db.CiudadRecintos
                                                       on cg.CiudadRecintoID equals cr.ID
                                                       where cg.AgrupaciondeCiudad == c.ID
                                                       select new CiudadRecinto()
                                                       {
                                                           ID = cg.CiudadRecintoID,
                                                           ciudad = cr.Ciudad
                                                       }).ToList().ToArray(),
                                  GranCiudad = (from cg in db.AgruparCiudades
                                                join cr in db.CiudadRecintos
                                                on cg.AgrupaciondeCiudad equals cr.ID
                                                where cg.CiudadRecintoID == c.ID && cg.AgrupaciondeCiudad != c.ID
                                                select new CiudadRecinto()
                                                {
                                                    // GranCiudad is the group that contains this city as
                                                    // a member, excluding its own self-row. It is null
                                                    // when the city belongs only to itself. If the city
                                                    // sits in several groups, whichever row the database
                                                    // returns first wins.
                                                    ID = cg.AgrupaciondeCiudad,
                                                    ciudad = cr.Ciudad
                                                }).ToList().FirstOrDefault()
                              });




                // FirstOrDefault makes an unknown ID return null rather than throw.
                CiudadRecinto ciudad = r_ciudad.FirstOrDefault();
                return (ciudad);

            }
            catch (Exception exc)
            {
                Error errorWeb = new Error();
                errorWeb.Code = 0;
                errorWeb.Message = exc.Message;
                throw new WebFaultException<Error>(errorWeb, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }
        /// <summary>
        /// Expects a form field named "ciudad" holding the city as JSON. Inserts the city, its
        /// self-row and one group row per listed member, all inside one transaction, and returns
        /// the DTO with the new ID.
        /// </summary>
        [WebInvoke(UriTemplate = "Agregar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public CiudadRecinto Agregar(System.Collections.Specialized.NameValueCollection nvc)
        {

            // A missing collection, or one without keys, is treated the same as an absent field
            // and ends in the 2001 BadRequest below.
            string jsonCiudadRecinto = (nvc != null && nvc.HasKeys()) ? nvc["ciudad"] : string.Empty;
            var ciudad = JsonConvert.DeserializeObject<CiudadRecinto>(jsonCiudadRecinto);
            if (string.IsNullOrEmpty(jsonCiudadRecinto))
            {
                var error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0" + "(" + "ciudad" + ")" + ".";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            // The connection is opened and a transaction is set on the context so that every
            // SubmitChanges below runs inside it. A failure anywhere rolls back all inserts
            // together.
            var db = new DatabaseDataContext();
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();
            var ciudadRecinto = new Model.CiudadRecinto();
            var ahora = DateTime.UtcNow;
            var containsImage = false;
            try
            {
                byte[] imagen = null;
                // ImagenCargada is base64. A malformed string throws here and rolls the
                // transaction back. ContieneImagen is true only when an image was sent.
                if (!string.IsNullOrEmpty(ciudad.ImagenCargada))
                {
                    imagen = Convert.FromBase64String(ciudad.ImagenCargada);
                    containsImage = true;
                }

                #region Guardar Ciudad, actualizandola o creandola



                int ultimoID = 0;

                // ObjEstado and Pais must both be present in the JSON, since their IDs are read
                // directly.
                ciudadRecinto.Ciudad = ciudad.ciudad;
                ciudadRecinto.EstadoID = ciudad.ObjEstado.ID;
                ciudadRecinto.PaisID = ciudad.Pais.ID;
                ciudadRecinto.Estado = ciudad.ObjEstado.Nombre;
                ciudadRecinto.ContieneImagen = containsImage;

                // SubmitChanges is needed at this point because the identity ID is only filled in
                // after the insert, and the group rows below depend on it.
                db.CiudadRecintos.InsertOnSubmit(ciudadRecinto);
                db.SubmitChanges();
                ultimoID = ciudadRecinto.ID;
                ciudad.ID = ultimoID;
                //Guardar la ciudad Principal en la asociacion
                AgruparCiudade agrupacionCiudad = new AgruparCiudade();
                // The new city heads its own group through a self-row, matching the rule every
                // head keeps.
                agrupacionCiudad.AgrupaciondeCiudad = ciudad.ID;
                agrupacionCiudad.CiudadRecintoID = ciudad.ID;

                db.AgruparCiudades.InsertOnSubmit(agrupacionCiudad);
                db.SubmitChanges();

                //Guardar las ciudades Agrupadas.
                if (ciudad.CiudadesAgrupadas != null)
                {
                    foreach (var crto in ciudad.CiudadesAgrupadas)
                    {
                        // Each listed member joins the new group. Its own self-row (member,
                        // member), if any, is then removed so that it no longer counts as a
                        // standalone head.
                        agrupacionCiudad = new AgruparCiudade();
                        agrupacionCiudad.AgrupaciondeCiudad = ciudad.ID;
                        agrupacionCiudad.CiudadRecintoID = crto.ID;
                        db.AgruparCiudades.InsertOnSubmit(agrupacionCiudad);
                        db.SubmitChanges();
                        //5to Aseguramiento que las ciudades no se Repitan
                        var ciudadBorrar = (from ac in db.AgruparCiudades
                                            where ac.CiudadRecintoID == crto.ID && ac.AgrupaciondeCiudad == crto.ID
                                            select ac).FirstOrDefault();
                        // Example: adding city 12 to new group 20 inserts (20, 12) and deletes
                        // (12, 12) if it exists.
                        if (ciudadBorrar != null)
                        {
                            db.AgruparCiudades.DeleteOnSubmit(ciudadBorrar);
                            db.SubmitChanges();
                        }
                    }
                }

                if (imagen != null)
                {
                    // MapPath("../") resolves the parent folder of the current request path and
                    // needs a live HttpContext.
                    string path = System.Web.HttpContext.Current.Server.MapPath("../");

                    // Parallel.Invoke with a single action blocks until the upload finishes. The
                    // upload therefore runs before Commit, and if it throws, the city rows are
                    // rolled back. The timestamp uses hh, a 12-hour clock, so 13:05 is written as
                    // 01:05.
                    System.Threading.Tasks.Parallel.Invoke(() =>
                      CdnImages.UploadToCdn(path, "Ciudad", imagen.ToArray(), DateTime.UtcNow.ToString("dd-MM-yyyy hh:mm:ss"), ultimoID));
                }
                // Commit comes last so that the database rows and the image upload succeed or fail
                // together.
                db.Transaction.Commit();
                return ciudad;
                #endregion
            }
            catch (Exception exc)
            {
                // Errors after the transaction opens are rolled back and reported as Code 0, with
                // the exception message.
                db.Transaction.Rollback();
                Error errorWeb = new Error();
                errorWeb.Code = 0;
                errorWeb.Message = exc.Message;
                throw new WebFaultException<Error>(errorWeb, HttpStatusCode.NoContent);
            }
            finally
            {
                // The transaction reference is cleared before closing, so the disposed context
                // holds no finished transaction.
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }


        /// <summary>
        /// Updates an existing city by ID and reconciles its group so that the members match the
        /// list that was sent. Returns null when no city has that ID.
        /// </summary>
        [WebInvoke(UriTemplate = "Actualizar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public CiudadRecinto Actualizar(System.Collections.Specialized.NameValueCollection nvc)
        {
            // Uses the same "ciudad" form field and the same 2001 check as Agregar.
            string jsonciudadRecinto = (nvc != null && nvc.HasKeys()) ? nvc["ciudad"] : string.Empty;
            var ciudad = JsonConvert.DeserializeObject<CiudadRecinto>(jsonciudadRecinto);
            if (string.IsNullOrEmpty(jsonciudadRecinto))
            {
                var error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0" + "(" + "ciudad" + ")" + ".";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            DatabaseDataContext db = new DatabaseDataContext();
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();

            // The city's ID comes from the JSON body, not from the URL.
            Model.CiudadRecinto cr = db.CiudadRecintos.Where(cr1 => cr1.ID == ciudad.ID).FirstOrDefault();
            // An unknown ID returns null with no fault and leaves the rest of the body unapplied.
            if (cr == null) { return null; }
            else
            {
                var ahora = DateTime.UtcNow;
                try
                {


                    #region Guardar Ciudad, actualizandola o creandola



                    // Name, state and country are overwritten from the body. ContieneImagen is
                    // only ever set to true here, so an update without an image leaves the
                    // previous flag as it was.
                    cr.Ciudad = ciudad.ciudad;
                    cr.EstadoID = ciudad.ObjEstado.ID;
                    cr.PaisID = ciudad.Pais.ID;
                    cr.Estado = ciudad.ObjEstado.Nombre;

                    byte[] imagen = null;
                    if (!string.IsNullOrEmpty(ciudad.ImagenCargada))
                    {
                        imagen = Convert.FromBase64String(ciudad.ImagenCargada);
                        cr.ContieneImagen = true;
                    }

                    db.SubmitChanges();

                    // An empty or absent member list leaves the keep-list empty. Every row of the
                    // group then qualifies for deletion below.
                    List<int> ciudadesAgrupadas = new List<int>();

                    if (ciudad.CiudadesAgrupadas != null && ciudad.CiudadesAgrupadas.Count() > 0)
                        ciudadesAgrupadas = ciudad.CiudadesAgrupadas.Select(x => x.ID).ToList();
                    // Selects this group's rows whose member ID is not in the keep-list. Contains
                    // over a local list is translated to a SQL IN clause.
                    IQueryable<AgruparCiudade> ciudadesAgruparBorrar = db.AgruparCiudades.Where(x => x.AgrupaciondeCiudad == ciudad.ID && !ciudadesAgrupadas.Contains(x.CiudadRecintoID));
                    //Eliminar las Asociaciones de las Ciudades
                    if (ciudadesAgruparBorrar != null)
                    {
                        foreach (var tempAc in ciudadesAgruparBorrar)
                        {
                            // Each removed member loses its row in this group. If it has no
                            // self-row, one is inserted so it becomes its own head again. Example:
                            // removing 15 from group 7 deletes (7, 15) and adds (15, 15) if
                            // missing.
                            db.AgruparCiudades.DeleteOnSubmit(tempAc);
                            //Ciudad que Borrara
                            if (db.AgruparCiudades.Where(ac => ac.AgrupaciondeCiudad == tempAc.CiudadRecintoID && ac.CiudadRecintoID == tempAc.CiudadRecintoID).Count() == 0)
                            {
                                AgruparCiudade acBorrar = new AgruparCiudade();

                                acBorrar.AgrupaciondeCiudad = tempAc.CiudadRecintoID;
                                acBorrar.CiudadRecintoID = tempAc.CiudadRecintoID;
                                db.AgruparCiudades.InsertOnSubmit(acBorrar);
                            }
                            // Submitting per row keeps the database in step with each delete and
                            // restore before the next member is checked.
                            db.SubmitChanges();
                        }
                    }
                    if (ciudad.CiudadesAgrupadas != null)
                    {
                        //Guardar las ciudades Agrupadas.
                        foreach (var crto in ciudad.CiudadesAgrupadas)
                        {
                            // Only members not already in the group are added, so resending the
                            // same list inserts nothing twice.
                            if (db.AgruparCiudades.Where(ac => ac.AgrupaciondeCiudad == cr.ID && ac.CiudadRecintoID == crto.ID).Count() == 0)
                            {
                                //1er aseguramiento para que exista la Asociacion de esta ciudad a el grafo
                                AgruparCiudade agrupacionCiudad = new AgruparCiudade();

                                // New members follow the same rule as in Agregar: insert (head,
                                // member), then drop the member's self-row.
                                agrupacionCiudad.AgrupaciondeCiudad = ciudad.ID;
                                agrupacionCiudad.CiudadRecintoID = crto.ID;
                                db.AgruparCiudades.InsertOnSubmit(agrupacionCiudad);
                                db.SubmitChanges();
                                //5to Aseguramiento que las ciudades no se repitan
                                var ciudadBorrar = (from ac in db.AgruparCiudades
                                                    where ac.CiudadRecintoID == crto.ID && ac.AgrupaciondeCiudad == crto.ID
                                                    select ac).FirstOrDefault();
                                if (ciudadBorrar != null)
                                {
                                    db.AgruparCiudades.DeleteOnSubmit(ciudadBorrar);
                                    db.SubmitChanges();
                                }
                            }
                        }

                    }

                    // The image upload runs synchronously before Commit, as in Agregar, and uses
                    // the existing city ID.
                    if (imagen != null)
                    {
                        string path = System.Web.HttpContext.Current.Server.MapPath("../");

                        System.Threading.Tasks.Parallel.Invoke(() =>
                           CdnImages.UploadToCdn(path, "Ciudad", imagen.ToArray(), DateTime.UtcNow.ToString("dd-MM-yyyy hh:mm:ss"), ciudad.ID));
                    }
                    // Commit happens only after the group reconciliation and the upload have both
                    // succeeded.
                    db.Transaction.Commit();
                    return ciudad;
                    #endregion

                }
                catch (Exception exc)
                {
                    db.Transaction.Rollback();
                    Error errorWeb = new Error();
                    errorWeb.Code = 0;
                    errorWeb.Message = exc.Message;
                    throw new WebFaultException<Error>(errorWeb, HttpStatusCode.NoContent);
                }
                finally
                {
                    db.Transaction = null;
                    db.Connection.Close();
                    db.Dispose();
                }
            }
        }
        /// <summary>
        /// Returns the states of one country, each with its country's ID and names.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerEstadosPorPais?Pais={pID}", ResponseFormat = WebMessageFormat.Json)]
        public Estado[] ObtenerEstadosPorPais(string pID)
        {
            // An empty or missing Pais value is rejected with code 2001 before any database work.
            if (string.IsNullOrEmpty(pID))
            {
                var error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0" + "(" + "Pais" + ")" + ".";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }
            int PaisId = 0;
            try
            {
                // TryParse returns false and sets PaisId to 0 for non-numeric input, so such a
                // value queries country 0 and typically returns an empty array.
                int.TryParse(pID, out PaisId);
            }
            catch
            {
                var error = new Error();
                error.Code = 2002;
                error.Message = "el parametro\u00A0" + "(" + "Pais" + ") tiene un formato errado.";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                var r_ciudad = (from e in db.Estados
                                join p in db.Pais on e.PaisID equals p.ID
                                where p.ID == PaisId
                                select new Estado()
                                {
                                    // The nested Pais subquery fetches the state's country again
                                    // for each state. Its Moneda and ISO are not filled here,
                                    // unlike in ObtenerCiudadPorID.
                                    ID = e.ID,
                                    Nombre = e.Nombre,
                                    Abreviacion = e.Abreviacion,
                                    Pais = db.Pais.Where(pa => pa.ID == e.PaisID).Select(pa => new Pais()
                                    {
                                        ID = pa.ID,
                                        Nombre = pa.Nombre,
                                        NombreEspanol = pa.NombreEspañol
                                    }).FirstOrDefault()
                                });
                // As in the other reads, de-duplication runs in memory with ComparadorEstado after
                // the SQL has run.
                return r_ciudad.ToList().Distinct(new ComparadorEstado()).ToArray();
            }
            catch (Exception exc)
            {
                Error errorWeb = new Error();
                errorWeb.Code = 0;
                errorWeb.Message = exc.Message;
                throw new WebFaultException<Error>(errorWeb, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

    }
}
