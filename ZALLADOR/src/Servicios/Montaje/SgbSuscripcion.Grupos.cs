/*
 * Handles the subscription-group endpoints of the SgbSuscripcion web service: updating a group
 * while logging each changed field, listing a producer's groups (plain and paged), listing the
 * active subscriptions of a group, reading one group by ID, and a cleanup over subscription
 * invoices. Each method creates its own DatabaseDataContext, so calls share no state. The two
 * writing methods open the connection and attach a transaction to the context before any
 * SubmitChanges, so their changes are committed or rolled back as one unit. Their finally blocks
 * then detach the transaction, close the connection and dispose the context. Input arrives as
 * NameValueCollection keys or as a query string, and a missing required key raises a
 * WebFaultException<Error> with code 2001 and HTTP 400.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using Newtonsoft.Json;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;
using GrupoSuscripcion = ZALLADOR.Objetos.GrupoSuscripcion;
using HistorialDeCambio = ZALLADOR.Model.HistorialDeCambio;
using Productora = ZALLADOR.Objetos.Productora;
namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbSuscripcion
    {
        /// <summary>
        /// Expects the key GrupoSuscripcion to hold the whole group as JSON. It loads the stored
        /// row and compares Nombre, ProductorID, both descriptions, CategoriaID, both titles and
        /// StatusID with the request. For each field that differs, it queues a HistorialDeCambio
        /// row with the old and new text and copies the new value onto the tracked entity;
        /// unchanged fields write no history. It returns the deserialized input on success and null
        /// on any failure.
        /// </summary>
        [WebInvoke(UriTemplate = "ActualizarGruposuscripcion", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public GrupoSuscripcion ActualizarGruposuscripcion(NameValueCollection nvc)
        {
            // A null or key-less collection yields an empty string, so it reaches the same 2001
            // fault as a missing key.
            string json = ((nvc != null && nvc.HasKeys()) ? nvc["GrupoSuscripcion"] : string.Empty);
            if (string.IsNullOrEmpty(json))
            {
                Error err = new Error();
                err.Code = 2001;
                err.Message = "Faltó definir el parametro\u00A0(GrupoSuscripcion).";
                throw new WebFaultException<Error>(err, HttpStatusCode.BadRequest);
            }
            GrupoSuscripcion gr = JsonConvert.DeserializeObject<GrupoSuscripcion>(json);
            DatabaseDataContext _ent = new DatabaseDataContext();
            // fecha is used only to stamp the image upload; the history rows take DateTime.UtcNow
            // instead.
            DateTime fecha = Comun.ObtenerFechayHora(null);
            _ent.Connection.Open();
            // The transaction must be on the context before SubmitChanges, so that the history
            // inserts and the group update are written in one unit.
            _ent.Transaction = _ent.Connection.BeginTransaction();
            try
            {
                // First throws when no group has this ID, and the catch below then rolls back and
                // returns null.
                var gs = _ent.GrupoSuscripcions.Where(su => su.ID == gr.ID).First();
                // gs is tracked by the context, so assigning its properties is enough for
                // SubmitChanges to issue the update; nothing is written until then.
                if (gr.Nombre != gs.Nombre)
                {
                    HistorialDeCambio nuevo = new HistorialDeCambio();
                    nuevo.UsuarioID = gr.UsuarioID;
                    nuevo.Tabla = "GrupoSuscripcion";
                    nuevo.Campo = "Nombre";
                    nuevo.DatoAnterior = gs.Nombre;
                    nuevo.DatoNuevo = gr.Nombre;
                    nuevo.TablaRegistrioID = gr.ID;
                    nuevo.Fecha = DateTime.UtcNow;
                    nuevo.StatusID = 19;
                    _ent.HistorialDeCambios.InsertOnSubmit(nuevo);
                    gs.Nombre = gr.Nombre;
                }
                // A request without Productor throws here, and the whole update ends in the catch
                // with a null result.
                if (gr.Productor.ID != gs.ProductorID)
                {
                    HistorialDeCambio nuevo = new HistorialDeCambio();
                    nuevo.UsuarioID = gr.UsuarioID;
                    nuevo.Tabla = "GrupoSuscripcion";
                    nuevo.Campo = "ProductorID";
                    nuevo.DatoAnterior = gs.ProductorID.ToString();
                    nuevo.DatoNuevo = gr.Productor.ID.ToString();
                    nuevo.TablaRegistrioID = gr.ID;
                    nuevo.Fecha = DateTime.UtcNow;
                    nuevo.StatusID = 19;
                    _ent.HistorialDeCambios.InsertOnSubmit(nuevo);
                    gs.ProductorID = gr.Productor.ID;
                }
                if (gr.DescripcionEspanol != gs.DescripcionEspañol)
                {
                    HistorialDeCambio nuevo = new HistorialDeCambio();
                    nuevo.UsuarioID = gr.UsuarioID;
                    nuevo.Tabla = "GrupoSuscripcion";
                    nuevo.Campo = "DescripcionEspañol";
                    nuevo.DatoAnterior = gs.DescripcionEspañol.ToString();
                    nuevo.DatoNuevo = gr.DescripcionEspanol.ToString();
                    nuevo.TablaRegistrioID = gr.ID;
                    nuevo.Fecha = DateTime.UtcNow;
                    nuevo.StatusID = 19;
                    _ent.HistorialDeCambios.InsertOnSubmit(nuevo);
                    gs.DescripcionEspañol = gr.DescripcionEspanol;
                }
                if (gr.DescripcionIngles != gs.DescripcionIngles)
                {
                    HistorialDeCambio nuevo = new HistorialDeCambio();
                    nuevo.UsuarioID = gr.UsuarioID;
                    nuevo.Tabla = "GrupoSuscripcion";
                    nuevo.Campo = "DescripcionIngles";
                    nuevo.DatoAnterior = gs.DescripcionIngles.ToString();
                    nuevo.DatoNuevo = gr.DescripcionIngles.ToString();
                    nuevo.TablaRegistrioID = gr.ID;
                    nuevo.Fecha = DateTime.UtcNow;
                    nuevo.StatusID = 19;
                    _ent.HistorialDeCambios.InsertOnSubmit(nuevo);
                    gs.DescripcionIngles = gr.DescripcionIngles;
                }
                if (gr.CategorisID != gs.CategoriaID)
                {
                    HistorialDeCambio nuevo = new HistorialDeCambio();
                    nuevo.UsuarioID = gr.UsuarioID;
                    nuevo.Tabla = "GrupoSuscripcion";
                    nuevo.Campo = "CategoriaID";
                    nuevo.DatoAnterior = gs.CategoriaID.ToString();
                    nuevo.DatoNuevo = gr.CategorisID.ToString();
                    nuevo.TablaRegistrioID = gr.ID;
                    nuevo.Fecha = DateTime.UtcNow;
                    nuevo.StatusID = 19;
                    _ent.HistorialDeCambios.InsertOnSubmit(nuevo);
                    gs.CategoriaID = gr.CategorisID;
                }
                if (gr.TituloEspanol != gs.TituloEspañol)
                {
                    HistorialDeCambio nuevo = new HistorialDeCambio();
                    nuevo.UsuarioID = gr.UsuarioID;
                    nuevo.Tabla = "GrupoSuscripcion";
                    nuevo.Campo = "TituloEspañol";
                    nuevo.DatoAnterior = gs.TituloEspañol.ToString();
                    nuevo.DatoNuevo = gr.TituloEspanol.ToString();
                    nuevo.TablaRegistrioID = gr.ID;
                    nuevo.Fecha = DateTime.UtcNow;
                    nuevo.StatusID = 19;
                    _ent.HistorialDeCambios.InsertOnSubmit(nuevo);
                    gs.TituloEspañol = gr.TituloEspanol;
                }
                if (gr.TituloIngles != gs.TituloIngles)
                {
                    HistorialDeCambio nuevo = new HistorialDeCambio();
                    nuevo.UsuarioID = gr.UsuarioID;
                    nuevo.Tabla = "GrupoSuscripcion";
                    nuevo.Campo = "TituloIngles";
                    nuevo.DatoAnterior = gs.TituloIngles.ToString();
                    nuevo.DatoNuevo = gr.TituloIngles.ToString();
                    nuevo.TablaRegistrioID = gr.ID;
                    nuevo.Fecha = DateTime.UtcNow;
                    nuevo.StatusID = 19;
                    _ent.HistorialDeCambios.InsertOnSubmit(nuevo);
                    gs.TituloIngles = gr.TituloIngles;
                }
                if (gr.StatusID != gs.StatusID)
                {
                    HistorialDeCambio nuevo = new HistorialDeCambio();
                    nuevo.UsuarioID = gr.UsuarioID;
                    nuevo.Tabla = "GrupoSuscripcion";
                    nuevo.Campo = "StatusID";
                    nuevo.DatoAnterior = gs.StatusID.ToString();
                    nuevo.DatoNuevo = gr.StatusID.ToString();
                    nuevo.TablaRegistrioID = gr.ID;
                    nuevo.Fecha = DateTime.UtcNow;
                    nuevo.StatusID = 19;
                    _ent.HistorialDeCambios.InsertOnSubmit(nuevo);
                    gs.StatusID = gr.StatusID;
                }
                // An Imagen history row is queued on every call, with the same placeholder text in
                // both columns, whether or not an image was sent, since no stored image is read to
                // compare.
                HistorialDeCambio nuevo1 = new HistorialDeCambio();
                nuevo1.UsuarioID = gr.UsuarioID;
                nuevo1.Tabla = "GrupoSuscripcion";
                nuevo1.Campo = "Imagen";
                nuevo1.DatoAnterior = "Posible cambio de imagen";
                nuevo1.DatoNuevo = "Posible cambio de imagen";
                nuevo1.TablaRegistrioID = gr.ID;
                nuevo1.Fecha = DateTime.UtcNow;
                nuevo1.StatusID = 19;
                _ent.HistorialDeCambios.InsertOnSubmit(nuevo1);
                // Imagen is read as base64; invalid text makes Convert.FromBase64String throw,
                // which rolls back every field change as well.
                if (!string.IsNullOrEmpty(gr.Imagen))
                {
                    // MapPath("../") turns the parent of the current request's virtual folder into
                    // a physical path, which becomes UploadToCdn's first argument.
                    var id = System.Web.HttpContext.Current.Server.MapPath("../");
                    // The format uses hh, a 12-hour hour with no AM/PM marker, so 15:04:05 is
                    // written as 03:04:05. The upload runs before SubmitChanges, so a failed
                    // upload leaves the database unchanged.
                    CdnImages.UploadToCdn(id, "GrupoSuscripcion", Convert.FromBase64String(gr.Imagen).ToArray(), fecha.ToString("dd-MM-yyyy hh:mm:ss"), gr.ID, null, null);
                }
                // SubmitChanges sends the queued history inserts and the group update, and Commit
                // then makes them permanent.
                _ent.SubmitChanges();
                _ent.Transaction.Commit();
                return gr;
            }
            catch
            {
                // Every exception, such as a missing row, a missing Productor or a failed upload,
                // ends here and reaches the caller only as null.
                _ent.Transaction.Rollback();
                return null;
            }
            finally
            {
                // Runs on every path, in this order: detach the transaction, close the connection,
                // dispose the context.
                _ent.Transaction = null;
                _ent.Connection.Close();
                _ent.Dispose();
            }
        }
        /// <summary>
        /// Returns only ID and Nombre of every group whose ProductorID equals the ProductoraID key.
        /// Database errors return null instead of a fault.
        /// </summary>
        [WebInvoke(UriTemplate = "BuscarGruposSuscripcion", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public GrupoSuscripcion[] BuscarGruposSuscripcion(NameValueCollection nvc)
        {
            string ID = ((nvc != null && nvc.HasKeys()) ? nvc["ProductoraID"] : string.Empty);
            int pID = 0;
            try
            {
                int.TryParse(ID, out pID);
            }
            catch (Exception)
            {
                Error err = new Error();
                err.Code = 2001;
                err.Message = "El Parametro ID Tiene un valor erroneo";
                throw new WebFaultException<Error>(err, HttpStatusCode.BadRequest);
            }
            // This check runs after parsing. TryParse leaves pID at 0 for empty or non-numeric
            // text, so only empty text is rejected, and text such as abc is queried as producer 0.
            if (string.IsNullOrEmpty(ID))
            {
                Error err = new Error();
                err.Code = 2001;
                err.Message = "Faltó definir el parametro ID";
                throw new WebFaultException<Error>(err, HttpStatusCode.BadRequest);
            }
            DatabaseDataContext _ent = new DatabaseDataContext();
            try
            {
                var gruposus = (from gss in _ent.GrupoSuscripcions where gss.ProductorID == pID select new GrupoSuscripcion { Nombre = gss.Nombre, ID = gss.ID }).ToArray();
                return gruposus;
            }
            catch
            {
                return null;
            }
            finally
            {
                _ent.Dispose();
            }
        }
        /// <summary>
        /// Pages the same ID and Nombre list that BuscarGruposSuscripcion returns, newest first by
        /// ID. Pagina is 1-based and Cantidad is the page size. It returns that page together with
        /// the total number of pages, or null on any error.
        /// </summary>
        [WebInvoke(UriTemplate = "obtenerPaginadoGruposSuscripcion", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public GrupoSuscripcionPaginado obtenerPaginadoGruposSuscripcion(NameValueCollection nvc)
        {
            // Missing keys become null or empty strings; these parse to 0 below rather than
            // raising a fault.
            string ID = (nvc != null && nvc.HasKeys()) ? nvc["ProductoraID"] : string.Empty;
            string PaisID = (nvc != null && nvc.HasKeys()) ? nvc["PaisID"] : string.Empty;
            string pagina = (nvc != null && nvc.HasKeys()) ? nvc["Pagina"] : string.Empty;
            string Cantidad = (nvc != null && nvc.HasKeys()) ? nvc["Cantidad"] : string.Empty;
            int paisValidar;
            int cantidadDiv;
            int pag;
            int productora;
            try { int.TryParse(PaisID, out paisValidar); }
            catch
            {
                Error err = new Error();
                err.Code = 2002;
                err.Message = "el parametro\u00A0(ID) tiene un formato errado.";
                throw new WebFaultException<Error>(err, HttpStatusCode.BadRequest);
            }
            try { int.TryParse(Cantidad, out cantidadDiv); }
            catch
            {
                Error err = new Error();
                err.Code = 2002;
                err.Message = "el parametro\u00A0(Cantidad) tiene un formato errado.";
                throw new WebFaultException<Error>(err, HttpStatusCode.BadRequest);
            }
            try { int.TryParse(pagina, out pag); }
            catch
            {
                Error err = new Error();
                err.Code = 2002;
                err.Message = "el parametro\u00A0(Pagina) tiene un formato errado.";
                throw new WebFaultException<Error>(err, HttpStatusCode.BadRequest);
            }
            try { int.TryParse(ID, out productora); }
            catch
            {
                Error err = new Error();
                err.Code = 2002;
                err.Message = "el parametro\u00A0(productora) tiene un formato errado.";
                throw new WebFaultException<Error>(err, HttpStatusCode.BadRequest);
            }
            DatabaseDataContext _ent = new DatabaseDataContext();
            try
            {
                // Turns the 1-based page into a 0-based index: Pagina 3 with Cantidad 10 skips 20
                // items. A missing Pagina gives -1, and Skip with a negative count skips nothing,
                // so it acts as page 1.
                pag--;
                GrupoSuscripcionPaginado grupoPag = new GrupoSuscripcionPaginado();

                // The producer's whole list is loaded into memory; the ordering, paging and
                // counting below run on this array.
                var gruposus = (from gss in _ent.GrupoSuscripcions where gss.ProductorID == productora select new GrupoSuscripcion { Nombre = gss.Nombre, ID = gss.ID }).ToArray();

                grupoPag.GrupoSuscripcion = gruposus.Distinct().OrderByDescending(x => x.ID).Skip(pag * cantidadDiv).Take(cantidadDiv).ToArray();

                // Rounds count / Cantidad up. With 25 groups and Cantidad 10 the quotient is 2.5,
                // its remainder modulo one is 0.5, so the result is 25/10 + 1 = 3 pages; 20 groups
                // give exactly 2. Cantidad 0 makes the decimal division throw, and the catch
                // returns null.
                grupoPag.CantidadPaginas = Decimal.Parse((gruposus.Count()).ToString()) / Decimal.Parse(cantidadDiv.ToString()) % Decimal.One == 0 ? gruposus.Count() / cantidadDiv : int.Parse(((gruposus.Count() / cantidadDiv) + 1).ToString());
                return grupoPag;
            }
            catch
            {
                return null;
            }
            finally
            {
                _ent.Dispose();
            }
        }
        /// <summary>
        /// A GET with the group ID in the query string. It returns ID and Nombre of the group's
        /// subscriptions whose StatusID is 1, and a non-numeric ID is queried as group 0. Query
        /// errors become fault code 0 carrying the exception message, with HTTP 204.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerPorGruposuscripcionIDSGB?ID={ID}", ResponseFormat = WebMessageFormat.Json)]
        public BaseSGB[] ObtenerPorGruposuscripcionIDSGB(string ID)
        {

            int grupoSuscripcionID;

            DatabaseDataContext _ent = new DatabaseDataContext();

            try
            {
                int.TryParse(ID, out grupoSuscripcionID);
            }
            catch
            {
                Error err = new Error();
                err.Code = 2002;
                err.Message = "el parametro\u00A0(ID) tiene un formato errado.";
                throw new WebFaultException<Error>(err, HttpStatusCode.BadRequest);
            }

            try
            {

                var lst = (from s in _ent.suscripcions
                           where s.GrupoSuscripcionID == grupoSuscripcionID && s.StatusID == 1
                           select new BaseSGB { ID = s.ID, Nombre = s.Nombre }).ToArray();

                return lst;
            }
            catch (Exception ex)
            {
                Error err = new Error();
                err.Code = 0;
                err.Message = ex.Message;
                throw new WebFaultException<Error>(err, HttpStatusCode.NoContent);
            }
            finally
            {
                _ent.Dispose();
            }
        }
        /// <summary>
        /// Returns one group with its editable fields, in the shape ActualizarGruposuscripcion
        /// reads, with Productor carrying only its ID. The outer catch also takes the
        /// WebFaultExceptions raised for an empty ID, so the caller gets null in that case too.
        /// </summary>
        [WebInvoke(UriTemplate = "ObtenerGrupoPorID", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public GrupoSuscripcion ObtenerGrupoPorID(NameValueCollection nvc)
        {
            try
            {
                string ID = ((nvc != null && nvc.HasKeys()) ? nvc["ID"] : string.Empty);
                int sID = 0;
                try
                {
                    var valbol = int.TryParse(ID, out sID);
                }
                catch (Exception)
                {
                    Error err = new Error();
                    err.Code = 2001;
                    err.Message = "El Parametro ID Tiene un valor erroneo";
                    throw new WebFaultException<Error>(err, HttpStatusCode.BadRequest);
                }
                if (string.IsNullOrEmpty(ID))
                {
                    Error err = new Error();
                    err.Code = 2001;
                    err.Message = "Faltó definir el parametro ID";
                    throw new WebFaultException<Error>(err, HttpStatusCode.BadRequest);
                }
                DatabaseDataContext _ent = new DatabaseDataContext();
                // SingleOrDefault gives null when no group has this ID. When more than one matches
                // it throws, which the outer catch also turns into null.
                GrupoSuscripcion gs = (from gss in _ent.GrupoSuscripcions
                                       where gss.ID == sID
                                       select new GrupoSuscripcion
                                       {
                                           ID = gss.ID,
                                           Nombre = gss.Nombre,
                                           DescripcionEspanol = gss.DescripcionEspañol,
                                           DescripcionIngles = gss.DescripcionIngles,
                                           CategorisID = gss.CategoriaID,
                                           TituloEspanol = gss.TituloEspañol,
                                           TituloIngles = gss.TituloIngles,
                                           StatusID = gss.StatusID,
                                           Productor = new Productora { ID = gss.ProductorID },
                                       }).SingleOrDefault();

                return gs;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// A GET with no parameters. It deletes every FacturaSuscripcion whose StatusID is 8 and
        /// whose Fecha is at least 12 minutes before now, and lowers its subscription's
        /// CantidadVendida by one for each invoice deleted. For example, an invoice dated 10:00
        /// qualifies from 10:12 on. It returns true after commit; on any error it rolls back and
        /// rethrows.
        /// </summary>
        [WebGet(UriTemplate = "ActualizarSuscripcion", ResponseFormat = WebMessageFormat.Json)]
        public bool ActualizarSuscripcion()
        {
            DatabaseDataContext _ent = new DatabaseDataContext();
            _ent.Connection.Open();
            // The age cutoff is measured from Comun.ObtenerFechayHora, not from DateTime.UtcNow.
            DateTime now = Comun.ObtenerFechayHora(null);
            _ent.Transaction = _ent.Connection.BeginTransaction();
            try
            {
                var facturaSus = (from t in _ent.FacturaSuscripcions
                                  where (((now - t.Fecha).TotalMinutes >= 12)
                                  && t.StatusID == 8)
                                  select t).Distinct().ToArray();
                if (facturaSus.Count() > 0)
                {
                    foreach (var t in facturaSus)
                    {
                        // FirstOrDefault gives null when the subscription row does not exist; the
                        // next line then throws and the whole batch rolls back.
                        var suscripcionVendida = _ent.suscripcions.Where(sus => sus.ID == t.SuscripcionID).FirstOrDefault();
                        suscripcionVendida.CantidadVendida = suscripcionVendida.CantidadVendida - 1;
                        _ent.FacturaSuscripcions.DeleteOnSubmit(t);
                    }
                    // All decrements and deletions go out in one SubmitChanges inside the
                    // transaction, so they succeed or fail together.
                    _ent.SubmitChanges();
                }
                // Commit also runs when no invoice qualified, and then simply ends a transaction
                // that made no changes.
                _ent.Transaction.Commit();
                return true;
            }
            catch (Exception ex)
            {
                _ent.Transaction.Rollback();
                throw ex;
            }
            finally
            {
                _ent.Transaction = null;
                _ent.Connection.Close();
                _ent.Dispose();
            }
        }
    }
}
