/*
 * Exposes JSON web endpoints that list, read, create and update donation organizations, and that
 * link organizations to subdomains, activate or deactivate those links, and list them. Each
 * request builds its own DatabaseDataContext, queries or changes rows through LINQ to SQL, and
 * copies fields between the Model entities and the Objetos types sent to clients. Montos is stored
 * as one semicolon-joined string and split back into integers on read. Any failure inside a try
 * becomes a WebFaultException carrying an Objetos.Error with code 0 and status NoContent. A
 * missing form parameter gives code 2001 with BadRequest instead.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Web;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using Newtonsoft.Json;
using Evento = ZALLADOR.Model.Evento;

namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// PerCall creates a fresh service instance for every request, so no state is kept between
    /// calls and each method opens its own data context.
    /// </summary>
    [ServiceContract]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class SgbOrganizacionDonacion
    {
        /// <summary>
        /// pagina is 1-based in the query string. The whole country's rows are loaded into memory,
        /// then deduplicated, sorted and sliced here instead of in SQL. The Montos and skin fields
        /// are not filled in this listing.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "ObtenerPaginado?Pais={pID}&cantidad={c}&pagina={p}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.OrganizacionDonacionPaginado ObtenerPaginado(string c, string p, string pID)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            // These parses run before the try block, so a non-numeric value throws as raised,
            // without the Error wrapping used below.
            int pagina = int.Parse(p);
            int cantidad = int.Parse(c);
            try
            {
                // Turns the 1-based page into a zero-based offset, so page 1 skips nothing.
                pagina--;
                Objetos.OrganizacionDonacionPaginado clientes = new Objetos.OrganizacionDonacionPaginado();
                // ToList runs the query at once, so the filtering, dedup and paging below all work
                // on this in-memory list.
                List<Objetos.OrganizacionDonacion> allOrganizacionDonacion = db.OrganizacionDonacions.Where(od => od.PaisID == int.Parse(pID)).Select(od => new Objetos.OrganizacionDonacion
                {
                    ID = od.ID,
                    Nombre = od.Nombre,
                    Descripcion = od.Descripcion,
                    DescripcionIngles = od.DescripcionIngles,
                    PaisID = od.PaisID,
                    MensajeIngles = od.MensajeIngles,
                    Mensaje = od.Mensaje
                }).ToList();

                // Distinct uses ComparadorOrganizacionDonacion to decide equality, and descending
                // ID puts the highest IDs first. Example: cantidad 10 and pagina 3 gives an offset
                // of 2, so 20 items are skipped and the next 10 are returned.
                clientes.OrganizacionDonacion = allOrganizacionDonacion.Distinct(new Objetos.ComparadorOrganizacionDonacion()).OrderByDescending(x => x.ID).Skip(cantidad * pagina).Take(cantidad).ToArray();

                // Rounds the page count up. With 25 rows and cantidad 10, 2.5 has a remainder, so
                // 25/10+1 gives 3. With 20 rows the division is exact and gives 2. A cantidad of 0
                // makes the decimal division throw, and that ends in the fault below.
                clientes.CantidadPaginas = decimal.Parse(allOrganizacionDonacion.Count().ToString()) / decimal.Parse(cantidad.ToString()) % decimal.One == decimal.Zero ? allOrganizacionDonacion.Count() / cantidad : int.Parse(((allOrganizacionDonacion.Count() / cantidad) + 1).ToString());
                return clientes;
            }
            catch (Exception ex)
            {
                // Every exception in the try, including a bad pID parse or a database error,
                // reaches the client as this Error with code 0 and HTTP 204.
                Objetos.Error error = new Objetos.Error();
                error.Code = 0;
                error.Message = ex.Message;
                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.NoContent);
            }
        }

        /// <summary>
        /// Returns one organization with every field, including Montos and the three skin titles
        /// and descriptions.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "ObtenerPorID?ID={id}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.OrganizacionDonacion ObtenerPorID(string id)
        {
            DatabaseDataContext db = new DatabaseDataContext();

            try
            {
                // FirstOrDefault gives null when no row matches the ID. The reads in the
                // initializer below then throw, and the client gets the NoContent fault.
                Model.OrganizacionDonacion Organizacion = db.OrganizacionDonacions.Where(od => od.ID == int.Parse(id)).FirstOrDefault();
                // Montos "5;10;20" becomes [5,10,20]. Any empty or non-numeric piece, such as one
                // left by a trailing semicolon, makes int.Parse throw, which ends in the fault.
                Objetos.OrganizacionDonacion orga = new Objetos.OrganizacionDonacion
                {
                    ID = Organizacion.ID,
                    Nombre = Organizacion.Nombre,
                    Descripcion = Organizacion.Descripcion,
                    DescripcionIngles = Organizacion.DescripcionIngles,
                    PaisID = Organizacion.PaisID,
                    MensajeIngles = Organizacion.MensajeIngles,
                    Mensaje = Organizacion.Mensaje,
                    Montos = Organizacion.Montos == null ? null : Organizacion.Montos.Split(new char[] { ';' }).Select(int.Parse).ToArray(),
                    DescripcionSkin1 = Organizacion.DescripcionSkin1,
                    DescripcionSkin2 = Organizacion.DescripcionSkin2,
                    DescripcionSkin3 = Organizacion.DescripcionSkin3,
                    TituloDescriptionSkin1 = Organizacion.TituloDescriptionSkin1,
                    TituloDescriptionSkin2 = Organizacion.TituloDescriptionSkin2,
                    TituloDescriptionSkin3 = Organizacion.TituloDescriptionSkin3
                };

                return orga;
            }
            catch (Exception ex)
            {
                Objetos.Error error = new Objetos.Error();
                error.Code = 0;
                error.Message = ex.Message;
                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.NoContent);
            }
        }

        /// <summary>
        /// The body is read as form fields, and the organization comes as JSON in the field named
        /// OrganizacionDonacion.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "Agregar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public int? Agregar(NameValueCollection nvc)
        {
            // A null collection, one with no keys, or an absent field all give an empty string, so
            // the check below handles all three the same way.
            string jsonString = nvc != null && nvc.HasKeys() ? nvc["OrganizacionDonacion"] ?? string.Empty : string.Empty;
            Objetos.OrganizacionDonacion nuevaOrganizacion = JsonConvert.DeserializeObject<Objetos.OrganizacionDonacion>(jsonString);
            // The JSON is deserialized first, but a missing or empty field is rejected here with
            // error 2001 and BadRequest before any database work.
            if (string.IsNullOrEmpty(jsonString))
            {
                Objetos.Error err = new Objetos.Error();
                err.Code = 2001;
                err.Message = "Faltó definir el parametro\u00A0(OrganizacionDonacion).";
                throw new WebFaultException<Objetos.Error>(err, System.Net.HttpStatusCode.BadRequest);
            }

            DatabaseDataContext db = new DatabaseDataContext();
            Evento evt = new Evento();
            DateTime now = DateTime.UtcNow;
            evt.LastModified = now;

            try
            {
                // The ID is not copied from the request. The row is inserted as new, and its ID is
                // read back after the submit. Montos [5,10,20] is stored as "5;10;20", the format
                // ObtenerPorID splits.
                Model.OrganizacionDonacion orga = new Model.OrganizacionDonacion
                {
                    Nombre = nuevaOrganizacion.Nombre,
                    Descripcion = nuevaOrganizacion.Descripcion,
                    DescripcionIngles = nuevaOrganizacion.DescripcionIngles,
                    PaisID = nuevaOrganizacion.PaisID,
                    Montos = nuevaOrganizacion.Montos == null ? null : string.Join(";", (IEnumerable<int>)nuevaOrganizacion.Montos.ToList()),
                    MensajeIngles = nuevaOrganizacion.MensajeIngles,
                    Mensaje = nuevaOrganizacion.Mensaje,
                    TituloDescriptionSkin1 = nuevaOrganizacion.TituloDescriptionSkin1,
                    TituloDescriptionSkin2 = nuevaOrganizacion.TituloDescriptionSkin2,
                    TituloDescriptionSkin3 = nuevaOrganizacion.TituloDescriptionSkin3,
                    DescripcionSkin1 = nuevaOrganizacion.DescripcionSkin1,
                    DescripcionSkin2 = nuevaOrganizacion.DescripcionSkin2,
                    DescripcionSkin3 = nuevaOrganizacion.DescripcionSkin3
                };

                db.OrganizacionDonacions.InsertOnSubmit(orga);
                // The insert happens only here. If it fails, the exception is turned into the code
                // 0 fault.
                db.SubmitChanges();

                // Returns the ID the entity holds once the insert has been submitted.
                return orga.ID;
            }
            catch (Exception ex)
            {
                Objetos.Error error = new Objetos.Error();
                error.Code = 0;
                error.Message = ex.Message;
                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                // The context is disposed on both the success path and the fault path.
                db.Dispose();
            }
        }

        /// <summary>
        /// Overwrites every listed column of the row whose ID matches the posted one. A field left
        /// out of the JSON arrives as its default and replaces the stored value, so callers must
        /// send the full record.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "Actualizar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool Actualizar(NameValueCollection nvc)
        {
            string jsonString = nvc != null && nvc.HasKeys() ? nvc["OrganizacionDonacion"] ?? string.Empty : string.Empty;
            Objetos.OrganizacionDonacion organizacion = JsonConvert.DeserializeObject<Objetos.OrganizacionDonacion>(jsonString);
            if (string.IsNullOrEmpty(jsonString))
            {
                Objetos.Error err = new Objetos.Error();
                err.Code = 2001;
                err.Message = "Faltó definir el parametro\u00A0(OrganizacionDonacion).";
                throw new WebFaultException<Objetos.Error>(err, System.Net.HttpStatusCode.BadRequest);
            }

            DatabaseDataContext db = new DatabaseDataContext();
            DateTime now = DateTime.UtcNow;
            try
            {
                // An unknown or absent ID leaves orga null. The first assignment then throws, and
                // the client receives the NoContent fault.
                Model.OrganizacionDonacion orga = db.OrganizacionDonacions.Where(o => o.ID == organizacion.ID).FirstOrDefault();

                orga.Nombre = organizacion.Nombre;
                orga.Descripcion = organizacion.Descripcion;
                orga.DescripcionIngles = organizacion.DescripcionIngles;
                // Uses the same semicolon encoding as Agregar. A null array clears the stored
                // amounts.
                orga.Montos = organizacion.Montos == null ? null : string.Join(";", (IEnumerable<int>)organizacion.Montos.ToList());
                orga.PaisID = organizacion.PaisID;
                orga.Mensaje = organizacion.Mensaje;
                orga.MensajeIngles = organizacion.MensajeIngles;
                orga.TituloDescriptionSkin1 = organizacion.TituloDescriptionSkin1;
                orga.TituloDescriptionSkin2 = organizacion.TituloDescriptionSkin2;
                orga.TituloDescriptionSkin3 = organizacion.TituloDescriptionSkin3;
                orga.DescripcionSkin1 = organizacion.DescripcionSkin1;
                orga.DescripcionSkin2 = organizacion.DescripcionSkin2;
                orga.DescripcionSkin3 = organizacion.DescripcionSkin3;


                // All property changes are tracked by the context and written in this single
                // submit.
                db.SubmitChanges();

                return true;
            }
            catch (Exception ex)
            {
                Objetos.Error error = new Objetos.Error();
                error.Code = 0;
                error.Message = ex.Message;
                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                // Cleanup clears the transaction, closes the connection and disposes the context
                // whether the update succeeded or faulted.
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }

        #region SkinSubdomiiOrganizacion

        /// <summary>
        /// Joins the link rows to Subdominios on SubdominioID and keeps only links for this
        /// organization whose status is Activo. An organization with no active links gives an empty
        /// array, not a fault.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "ObtenerSubdominioPorSkinOrganizacionID={id}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Subdominio[] ObtenerSkinOrganizacionPorID(string id)
        {
            DatabaseDataContext db = new DatabaseDataContext();

            try
            {
                var skinsInOrganizacion = (from od in db.SkinOrganizacionDonacions
                                           join s in db.Subdominios on od.SubdominioID equals s.ID
                                           where od.OrganizacionDonacionID == int.Parse(id) 
                                           && od.StatudID == (int)TM.Resources.SGB.SGBEstatuses.Activo
                                           select new Objetos.Subdominio
                                           {
                                               // The subdomain's Subdominio1 column is returned as
                                               // the nombre property.
                                               nombre = s.Subdominio1,
                                               ID = s.ID,
                                               url = s.URL

                                           }).ToList();

                return skinsInOrganizacion.ToArray();

            }
            catch (Exception ex)
            {
                Objetos.Error error = new Objetos.Error();
                error.Code = 0;
                error.Message = ex.Message;
                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.NoContent);
            }
        }

        /// <summary>
        /// Deactivates a link by setting its status to Inactivo instead of deleting the row. The
        /// link then no longer appears in ObtenerSkinOrganizacionPorID. This change is served
        /// through an HTTP GET.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "InactivarSkinOrganizacionDonacion?ID={id}", ResponseFormat = WebMessageFormat.Json)]
        public bool ActualizarSkinOrganizacionDonacion(string id)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            DateTime now = DateTime.UtcNow;
            try
            {
                // The id is the link row's own ID, not the organization's. No match leaves
                // skinOrga null, and the assignment below throws into the fault path.
                Model.SkinOrganizacionDonacion skinOrga = db.SkinOrganizacionDonacions.Where(o => o.ID == int.Parse(id)).FirstOrDefault();

                skinOrga.StatudID = (int)TM.Resources.SGB.SGBEstatuses.Inactivo;


                db.SubmitChanges();

                return true;
            }
            catch (Exception ex)
            {
                Objetos.Error error = new Objetos.Error();
                error.Code = 0;
                error.Message = ex.Message;
                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }


        /// <summary>
        /// Reads the same OrganizacionDonacion form field as Agregar, but deserializes it as a link
        /// between an organization and a subdomain.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "AgregarSkinOrganizacionDonacion", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public int? AgregarSkinOrganizacionDonacion(NameValueCollection nvc)
        {
            string jsonString = nvc != null && nvc.HasKeys() ? nvc["OrganizacionDonacion"] ?? string.Empty : string.Empty;
            Objetos.SkinOrganizacionDonacion nuevaOrganizacion = JsonConvert.DeserializeObject<Objetos.SkinOrganizacionDonacion>(jsonString);
            if (string.IsNullOrEmpty(jsonString))
            {
                Objetos.Error err = new Objetos.Error();
                err.Code = 2001;
                err.Message = "Faltó definir el parametro\u00A0(OrganizacionDonacion).";
                throw new WebFaultException<Objetos.Error>(err, System.Net.HttpStatusCode.BadRequest);
            }

            DatabaseDataContext db = new DatabaseDataContext();
            Evento evt = new Evento();
            DateTime now = DateTime.UtcNow;
            evt.LastModified = now;

            try
            {
                // The status is taken from the request as sent. Whether the link shows up in
                // ObtenerSkinOrganizacionPorID depends on the caller passing the Activo value.
                Model.SkinOrganizacionDonacion skinOrga = new Model.SkinOrganizacionDonacion
                {
                    OrganizacionDonacionID = nuevaOrganizacion.OrganizacionID,
                    SubdominioID = nuevaOrganizacion.subdominioID,
                    StatudID = nuevaOrganizacion.statuID
                };

                db.SkinOrganizacionDonacions.InsertOnSubmit(skinOrga);
                db.SubmitChanges();

                // Returns the new link's ID after the submit. Callers pass that ID later to
                // InactivarSkinOrganizacionDonacion.
                return skinOrga.ID;
            }
            catch (Exception ex)
            {
                Objetos.Error error = new Objetos.Error();
                error.Code = 0;
                error.Message = ex.Message;
                throw new WebFaultException<Objetos.Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }
        #endregion

    }
}
