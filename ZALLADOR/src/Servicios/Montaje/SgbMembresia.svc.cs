/*
 * Exposes a per-call WCF REST service with JSON responses that administers memberships and the
 * records around them: add-on charges, groupings, feature lines, theatre seasons,
 * membership-to-grouping links, membership invoices, refunds and customer contact changes. Each
 * operation opens its own LINQ to SQL DatabaseDataContext, projects rows into transport objects
 * from ZALLADOR.Objetos, materializes them and disposes the context before returning, so no
 * database state is shared between calls. Most POST operations read a JSON document from the
 * posted NameValueCollection, either its first value or a named key, and deserialize it with
 * Newtonsoft.Json. Refund processing and change-history storage are delegated to the shared
 * DemonioHandler. The paginated listings all use the same 1-based skip/take and ceiling page-count
 * arithmetic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Linq.SqlClient;
using System.ServiceModel.Web;
using System.Net;
using System.Collections.Specialized;
using System.Data.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using TM.Resources;
using Clifton.Payment;
using HistorialDeCambio = ZALLADOR.Objetos.HistorialDeCambio;

namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// PerCall makes WCF build a new instance of this class for every request. AspNetCompatibility
    /// Allowed lets the service run inside the ASP.NET pipeline when the host turns that mode on.
    /// </summary>
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbMembresia
    {
        /// <summary>
        /// The handler is fetched through GetInstance each time a service instance is built, which
        /// under PerCall means once per request. Only Devolver and CambiarCorreoSGB use it.
        /// </summary>
        private DemonioHandler manejador = DemonioHandler.GetInstance();

        /// <summary>
        /// Returns every add-on row, unfiltered and in database order. Exceptions propagate to WCF
        /// unchanged and are not wrapped in an Error fault as in ObtenerAdicionalMembresia.
        /// </summary>
        [WebGet(UriTemplate = "Adicional", ResponseFormat = WebMessageFormat.Json)]
        public AdicionalMembresia[] Adicional()
        {
            SgbRecinto srecinto = new SgbRecinto();
            NameValueCollection nvc = new NameValueCollection();
            DateTime now = DateTime.UtcNow;
            try
            {
                // The using block disposes the context on every path. ToArray runs the query
                // before that happens, so no deferred query over a disposed context reaches the
                // serializer.
                using (DatabaseDataContext db = new DatabaseDataContext())
                {
                    AdicionalMembresia[] am = (from m in db.MembresiaAdicionales
                                               select new AdicionalMembresia()
                                               {
                                                   ID = m.ID,
                                                   descripcion = m.Descripcion,
                                                   nombre = m.Nombre,
                                                   monto = m.Monto
                                               }).ToArray();
                    return am;
                }

            }
            catch (Exception)
            {
                // A bare throw rethrows the same exception with its original stack trace.
                throw;
            }

        }

        /// <summary>
        /// Builds the public catalogue. It returns the groupings with StatusID 1, each with its own
        /// features and with the linked memberships that have StatusID 1 and are inside their web
        /// sales window right now.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerMembresiasSkinWeb", ResponseFormat = WebMessageFormat.Json)]       
        public MembersiaAgrupacion[] ObtenerMembresiasSkinWeb()
        {
            SgbRecinto srecinto = new SgbRecinto();
            NameValueCollection nvc = new NameValueCollection();
            // One UTC instant bounds every membership's web window, so all rows in a response are
            // judged against the same moment. FechaInicioWeb and FechaFinWeb are compared directly
            // to this value, without any TimeZoneID conversion.
            DateTime now = DateTime.UtcNow;
            try
            {
                using (DatabaseDataContext db = new DatabaseDataContext())
                {
                    // The inner ToArray calls build each grouping's feature list and membership
                    // list inside the outer projection, so the result is a fully nested tree ready
                    // for JSON.
                    MembersiaAgrupacion[] agrupaciones = (from ma in db.MembresiaAgrupacions
                                                          where ma.StatusID == 1
                                                               select new MembersiaAgrupacion()
                                                          {
                                                              ID = ma.ID,
                                                              descripcion = ma.descripcion,
                                                              name = ma.Nombre,                                                             
                                                              caractristicas = (from cm in db.caracteristicas_Membresias
                                                                                where cm.MembresiaAgrupacionID == ma.ID
                                                                                select new caracteristicasMembresia()
                                                                                {
                                                                                    descripcion = cm.Descripcion
                                                                                }).ToArray(),
                                                              Membresias = (from m in db.Membresias
                                                                            join mma in db.Membresia_MembresiaAgrupacions on m.ID equals mma.MembresiaID
                                                                            where m.FechaFinWeb > now
                                                                               && m.FechaInicioWeb < now
                                                                               && m.StatusID == 1
                                                                               && mma.MembresiaID == m.ID
                                                                               && mma.AgrupacionMembresiaID == ma.ID
                                                                            orderby m.Precio

                                                                            select new membresia()
                                                                            {
                                                                                ID = m.ID,
                                                                                CantidadVender = m.CantidadVender,
                                                                                Membresia = m.Membresia1,
                                                                                Descripcion = m.Descripcion,
                                                                                ComionsPortal = (from c in db.Comisions where c.ID == m.ComisionWebID select (!c.EsPorcentual == true ? c.Valor : ((m.Precio * c.Valor) / 100))).FirstOrDefault(),
                                                                                Precio = m.Precio,
                                                                                caractristicas = (from cm in db.caracteristicas_Membresias
                                                                                                  where cm.MembresiaID == m.ID
                                                                                                  select new caracteristicasMembresia()
                                                                                                  {
                                                                                                        // Membership-level features are selected by
                                                                                                        // MembresiaID, independently of the grouping
                                                                                                        // features above.
                                                                                                        descripcion = cm.Descripcion
                                                                                                  }).ToArray()
                                                                            }).ToArray()
                                                          }).ToArray();


                    return agrupaciones;
                }

            }
            catch (Exception)
            {
                throw;
            }
        }

        #region APIS Membresia    
        
        /// <summary>
        /// Same projection as Adicional, but any failure becomes a WebFaultException&lt;Error&gt;
        /// carrying code 0, the exception message and HTTP status 204 NoContent.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerAdicionalMembresia", ResponseFormat = WebMessageFormat.Json)]
        public AdicionalMembresia[] ObtenerAdicionalMembresia()
        {
            // The context is created outside the try so that the finally block can dispose it on
            // success and on failure alike.
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                AdicionalMembresia[] am = (from m in db.MembresiaAdicionales
                                           select new AdicionalMembresia()
                                           {
                                               ID = m.ID,
                                               descripcion = m.Descripcion,
                                               nombre = m.Nombre,
                                               monto = m.Monto
                                           }).ToArray();
                return am;

            }
            catch (Exception e)
            {
                Error objError = new Error();
                objError.Code = 0;
                objError.Message = e.Message;
                throw new WebFaultException<Error>(objError, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Updates Nombre, Descripcion and Monto of the add-on whose ID is in the JSON body. Any
        /// failure, including an ID with no row (where First throws), is reported to the caller
        /// only as false.
        /// </summary>
        [WebInvoke(UriTemplate = "ActualizarAdicionalMembresia", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Boolean ActualizarAdicionalMembresia(NameValueCollection nvc)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                // Only the first value in the collection is read, whatever its key. A null
                // collection, or one without keys, yields an empty string, which deserializes to
                // null, so the ID access below throws and the method returns false.
                string ins = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc[0];
                AdicionalMembresia _adicmembr = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.AdicionalMembresia>(ins);
                MembresiaAdicionale mem = (from t in db.MembresiaAdicionales where t.ID == _adicmembr.ID select t).First();
                mem.Nombre = _adicmembr.nombre;
                mem.Descripcion = _adicmembr.descripcion;
                mem.Monto = _adicmembr.monto;
                // SubmitChanges writes only the columns the change tracker saw modified on the
                // loaded entity.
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
        /// Inserts a new add-on and returns the posted object with its database-generated ID filled
        /// in. It returns null on any failure.
        /// </summary>
        [WebInvoke(UriTemplate = "AgregarAdicionalMembresia", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public AdicionalMembresia AgregarAdicionalMembresia(NameValueCollection nvc)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                string ins = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc[0];
                AdicionalMembresia adicMem = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.AdicionalMembresia>(ins);
                MembresiaAdicionale newMA = new MembresiaAdicionale()
                {
                    Nombre = adicMem.nombre,
                    Descripcion = adicMem.descripcion,
                    Monto = adicMem.monto
                };

                // InsertOnSubmit only queues the row. Nothing reaches the database until
                // SubmitChanges runs on the next line.
                db.MembresiaAdicionales.InsertOnSubmit(newMA);
                db.SubmitChanges();

                // After SubmitChanges, LINQ to SQL writes the generated identity back into newMA.
                // Copying it here gives the caller the key it needs for later updates.
                adicMem.ID = newMA.ID;

                return adicMem;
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

        #endregion

        #region ADICIONAL MEMBRESIA

        /// <summary>
        /// Lists add-ons newest first, with optional ID and exact-name filters, and returns one
        /// page plus the total page count. It reads the keys ID, Nombre, cantidad and pagina by
        /// name.
        /// </summary>
        [WebInvoke(UriTemplate = "ObtenerAdicionalMembresiaPaginado", Method = "POST", ResponseFormat = WebMessageFormat.Json)]        
        public ListaAdicionalMembresia ObtenerAdicionalMembresiaPaginado(NameValueCollection nvc)
        {
            using (DatabaseDataContext db = new DatabaseDataContext())
            {
                // Each key is looked up on its own. A key absent from a non-empty collection gives
                // null; a null or key-less collection gives an empty string.
                string _groupid = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc["ID"];
                string talNombre = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc["Nombre"];

                string _pag = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc["cantidad"];
                string _pags = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc["pagina"];

                // TryParse leaves 0 when a value is missing or non-numeric, so both cantidad and
                // pagina default to 0.
                int _cant = default;
                int _pag2 = default;
                int.TryParse(_pag, out _cant);
                int.TryParse(_pags, out _pag2);

                ListaAdicionalMembresia _additRecinto = new ListaAdicionalMembresia();

                // The query stays deferred as an IQueryable, so the optional filters and the
                // paging below are composed into the SQL sent to the server.
                var itms = (from g in db.MembresiaAdicionales orderby g.ID descending
                                          select new AdicionalMembresia()
                                          {
                                              ID = g.ID,
                                              descripcion = g.Descripcion,
                                              nombre = g.Nombre,
                                              monto = g.Monto
                                          });

                // ID has to be present and numeric because int.Parse is used. A value of 0 means
                // no ID filter.
                if (int.Parse(_groupid) != 0)
                    itms = itms.Where(e => e.ID == int.Parse(_groupid));


                // The name filter is an exact equality match on Nombre and is skipped when the
                // value is empty.
                if (!string.IsNullOrEmpty(talNombre))
                    itms = itms.Where(e => e.nombre == talNombre);


                if (itms != null)
                {
                    // Pages are 1-based: pagina 3 with cantidad 10 skips 20 rows and returns rows
                    // 21 to 30. Each evaluation issues its own SQL query against the filtered set.
                    _additRecinto.AdicionalMembresia = itms.Skip(_cant * (_pag2 - 1)).Take(_cant).ToArray();
                    // This is a ceiling division of the filtered count by cantidad: the fractional
                    // part of the decimal quotient decides whether there is a partial last page.
                    // For example, 25 rows with cantidad 10 gives 2.5, remainder 0.5, so the
                    // result is 25/10 + 1 = 3 pages, while 20 rows gives 2.0, remainder 0, so 2
                    // pages. cantidad must be positive, otherwise the decimal division throws
                    // DivideByZeroException.
                    _additRecinto.cantidadPaginas = (decimal.Parse(itms.Count().ToString()) / decimal.Parse(_cant.ToString())) % decimal.One == decimal.Zero ? (itms.Count()) / (_cant) : int.Parse(((int)(itms.Count() / _cant) + 1).ToString());
                }

                return _additRecinto;
            }

        }

        /// <summary>
        /// Fetches one add-on by the ID in the query string. It returns null when no row matches,
        /// and SingleOrDefault throws if more than one does.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerAdicionalMembresiaPorID?ID={id}", ResponseFormat = WebMessageFormat.Json)]
        public AdicionalMembresia ObtenerAdicionalMembresiaPorID(int id)
        {

            using (DatabaseDataContext db = new DatabaseDataContext())
            {
                var itms = (from g in db.MembresiaAdicionales
                            where g.ID == id
                            select new AdicionalMembresia
                            {
                                ID = g.ID,
                                descripcion = g.Descripcion,
                                nombre = g.Nombre,
                                monto = g.Monto
                            }).SingleOrDefault();

                return itms;
            }
        }

        #endregion

        #region AGRUPACION MEMBRESIA
        /// <summary>
        /// Lists every grouping, whatever its StatusID, together with its grouping-level features
        /// including their IDs. Errors become an Error fault with HTTP 204.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerAgrupaciones", ResponseFormat = WebMessageFormat.Json)]        
        public MembersiaAgrupacion[] ObtenerAgrupaciones()
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                MembersiaAgrupacion[] agrupaciones = (from g in db.MembresiaAgrupacions
                                                      select new MembersiaAgrupacion()
                                                      {
                                                          ID = g.ID,
                                                          descripcion = g.descripcion,
                                                          name = g.Nombre,
                                                          caractristicas = (from c in db.caracteristicas_Membresias
                                                                            where c.MembresiaAgrupacionID == g.ID
                                                                            select new caracteristicasMembresia()
                                                                            {
                                                                                ID = c.ID,
                                                                                descripcion = c.Descripcion
                                                                            }).ToArray()
                                                      }).ToArray();

                return agrupaciones;
            }
            catch (Exception e)
            {
                Error objError = new Error();
                objError.Code = 0;
                objError.Message = e.Message;
                throw new WebFaultException<Error>(objError, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Overwrites Nombre, descripcion and StatusID of the grouping identified in the JSON body.
        /// Setting StatusID to 1 is what makes the grouping appear in ObtenerMembresiasSkinWeb.
        /// </summary>
        [WebInvoke(UriTemplate = "ActualizarAgrupacion", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Boolean ActualizarAgrupacion(NameValueCollection nvc)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                string ins = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc[0];
                MembersiaAgrupacion _agru = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.MembersiaAgrupacion>(ins);
                MembresiaAgrupacion mem = (from t in db.MembresiaAgrupacions where t.ID == _agru.ID select t).First();
                mem.Nombre = _agru.name;
                mem.descripcion = _agru.descripcion;
                mem.StatusID = _agru.StatusID;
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
        /// Creates a grouping with StatusID 2 whatever the payload says, so a new grouping stays
        /// out of the public catalogue, which requires 1, until ActualizarAgrupacion changes it.
        /// The returned object carries the new ID but still holds the StatusID that was posted, not
        /// the stored 2. It returns null on failure.
        /// </summary>
        [WebInvoke(UriTemplate = "AgregarAgrupacion", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public MembersiaAgrupacion AgregarAgrupacion(NameValueCollection nvc)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                string ins = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc[0];
                MembersiaAgrupacion _agru = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.MembersiaAgrupacion>(ins);
                MembresiaAgrupacion newAgru = new MembresiaAgrupacion()
                {
                    Nombre = _agru.name,
                    descripcion = _agru.descripcion,
                    StatusID = 2
                };

                db.MembresiaAgrupacions.InsertOnSubmit(newAgru);
                db.SubmitChanges();

                _agru.ID = newAgru.ID;

                return _agru;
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
        /// Paged grouping list. It takes the same keys and uses the same 1-based page arithmetic as
        /// ObtenerAdicionalMembresiaPaginado, with the name filter comparing the Nombre column.
        /// </summary>
        [WebInvoke(UriTemplate = "ObtenerAgrupacionesPaginado", Method = "POST", ResponseFormat = WebMessageFormat.Json)]        
        public ListaGrupoMembresia ObtenerAgrupacionesPaginado(NameValueCollection nvc)
        {
            using (DatabaseDataContext db = new DatabaseDataContext())
            {
                string _groupid = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc["ID"];
                string talNombre = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc["Nombre"];

                string _pag = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc["cantidad"];
                string _pags = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc["pagina"];

                int _cant = default;
                int _pag2 = default;
                int.TryParse(_pag, out _cant);
                int.TryParse(_pags, out _pag2);

                ListaGrupoMembresia _cempRecinto = new ListaGrupoMembresia();

                // StatusID is projected so that administrative screens can see inactive groupings
                // alongside active ones. Features are not loaded here.
                var itms = (from g in db.MembresiaAgrupacions orderby g.ID descending
                             select new MembersiaAgrupacion()
                             {
                                 ID = g.ID,
                                 descripcion = g.descripcion,
                                 name = g.Nombre,
                                 StatusID = g.StatusID,
                             });

                // Same precondition as the other paged lists: ID must be numeric, and 0 means no
                // ID filter.
                if (int.Parse(_groupid) != 0)
                    itms = itms.Where(e => e.ID == int.Parse(_groupid));


                if (!string.IsNullOrEmpty(talNombre))
                    itms = itms.Where(e => e.name == talNombre);


                if (itms != null)
                {
                    _cempRecinto.Agrupacion = itms.Skip(_cant * (_pag2 - 1)).Take(_cant).ToArray();
                    _cempRecinto.cantidadPaginas = (decimal.Parse(itms.Count().ToString()) / decimal.Parse(_cant.ToString())) % decimal.One == decimal.Zero ? (itms.Count()) / (_cant) : int.Parse(((int)(itms.Count() / _cant) + 1).ToString());
                }

                return _cempRecinto;
            }
        }   
        
        /// <summary>
        /// Returns a single grouping by ID, with StatusID but without features, or null when
        /// absent.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerAgrupacionesPorID?ID={id}", ResponseFormat = WebMessageFormat.Json)]        
        public MembersiaAgrupacion ObtenerAgrupacionesPorID(int id)
        {            
            using (DatabaseDataContext db = new DatabaseDataContext())
            {
                var itms = (from g in db.MembresiaAgrupacions
                             where g.ID == id
                             select new MembersiaAgrupacion()
                             {
                                 ID = g.ID,
                                 descripcion = g.descripcion,
                                 name = g.Nombre,
                                 StatusID = g.StatusID,
                             }).SingleOrDefault();

                return itms;
            }
        }
        #endregion

        #region CARACTERISTICAS
        /// <summary>
        /// Returns only the features attached directly to one membership. Features of the groupings
        /// it belongs to are not included.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerCaracteristicasPorMembresia?membresiaID={mID}", ResponseFormat = WebMessageFormat.Json)]
        
        public caracteristicasMembresia[] ObtenerCaracteristicasPorMembresia(int mID)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                caracteristicasMembresia[] result = (from g in db.caracteristicas_Membresias
                                                     where g.MembresiaID == mID
                                                     select new caracteristicasMembresia()
                                                     {
                                                         ID = g.ID,
                                                         descripcion = g.Descripcion
                                                     }).ToArray();
                return result;

            }
            catch (Exception e)
            {
                Error objError = new Error();
                objError.Code = 0;
                objError.Message = e.Message;
                throw new WebFaultException<Error>(objError, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Returns only the features attached to the grouping itself, not those attached to its
        /// memberships.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerCaracteristicasPorAgrupacion?agrupacionID={agrID}", ResponseFormat = WebMessageFormat.Json)]
        
        public caracteristicasMembresia[] ObtenerCaracteristicasPorAgrupacion(int agrID)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                caracteristicasMembresia[] result = (from g in db.caracteristicas_Membresias
                                                     where g.MembresiaAgrupacionID == agrID
                                                     select new caracteristicasMembresia()
                                                     {
                                                         ID = g.ID,
                                                         descripcion = g.Descripcion
                                                     }).ToArray();
                return result;

            }
            catch (Exception e)
            {
                Error objError = new Error();
                objError.Code = 0;
                objError.Message = e.Message;
                throw new WebFaultException<Error>(objError, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Inserts a feature line linked to either a membership or a grouping, never both.
        /// membresiaID wins when both IDs are non-zero. When both are 0, the row is stored with no
        /// link, so neither ObtenerCaracteristicasPorMembresia nor
        /// ObtenerCaracteristicasPorAgrupacion will ever return it.
        /// </summary>
        [WebInvoke(UriTemplate = "AgregarCaracteristicas", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public caracteristicasMembresia AgregarCaracteristicas(NameValueCollection nvc)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                string ins = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc[0];
                caracteristicasMembresia _carac = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.caracteristicasMembresia>(ins);
                caracteristicas_Membresia newItem = new caracteristicas_Membresia()
                {
                    Descripcion = _carac.descripcion
                };

                if (_carac.membresiaID != 0)
                    newItem.MembresiaID = _carac.membresiaID;
                else if (_carac.MembresiaAgrupacionID != 0)
                {
                    newItem.MembresiaAgrupacionID = _carac.MembresiaAgrupacionID;
                }

                db.caracteristicas_Membresias.InsertOnSubmit(newItem);
                db.SubmitChanges();

                // The generated key is copied back so the caller can later update or delete this
                // feature by ID.
                _carac.ID = newItem.ID;

                return _carac;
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
        /// Replaces only the Descripcion of a feature; its membership or grouping link stays as it
        /// was. An unknown ID leaves updatedCar null, the assignment throws, and the method returns
        /// false.
        /// </summary>
        [WebInvoke(UriTemplate = "ActualizarCaracteristicas", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Boolean ActualizarCaracteristicas(NameValueCollection nvc)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                string ins = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc[0];
                caracteristicasMembresia _carac = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.caracteristicasMembresia>(ins);
                caracteristicas_Membresia updatedCar = (from c in db.caracteristicas_Membresias where c.ID == _carac.ID select c).SingleOrDefault();
                updatedCar.Descripcion = _carac.descripcion;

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
        /// Deletes the feature whose ID is in the JSON body; no other payload field is read. An
        /// unknown ID makes the delete fail, and the method returns false.
        /// </summary>
        [WebInvoke(UriTemplate = "EliminarCaracteristicas", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Boolean EliminarCaracteristicas(NameValueCollection nvc)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                string ins = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc[0];
                caracteristicasMembresia _carac = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.caracteristicasMembresia>(ins);
                caracteristicas_Membresia updatedCar = (from c in db.caracteristicas_Membresias where c.ID == _carac.ID select c).SingleOrDefault();
                db.caracteristicas_Membresias.DeleteOnSubmit(updatedCar);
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
        #endregion

        #region Membresias
        /// <summary>
        /// Inserts a membership from the JSON body and returns the posted object with its new ID,
        /// or null on failure. vendidos is always stored as 0, so the sold counter starts fresh
        /// whatever Vendidos the caller sends.
        /// </summary>
        [WebInvoke(UriTemplate = "AgregarMembresia", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public membresia AgregarMembresia(NameValueCollection nvc)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                string ins = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc[0];
                membresia _mem = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.membresia>(ins);
                Membresia newMembresia = new Membresia()
                {
                    Membresia1 = _mem.Membresia,
                    Descripcion = _mem.Descripcion,
                    Precio = _mem.Precio,
                    CantidadVender = _mem.CantidadVender,
                    StatusID = _mem.statusid,
                    TimeZoneID = _mem.TimeZoneID,
                    FechaFinTaquilla = _mem.FechaFinTaquilla,
                    FechaFinWeb = _mem.FechaFinWeb,
                    FechaInicioTaquilla = _mem.FechaInicioTaquilla,
                    FechaInicioWeb = _mem.FechaInicioWeb,
                    vendidos = 0,
                    ComisionID = _mem.comisionID,
                    ComisionWebID = _mem.ComisionWebID,
                    Temporada_TeatroID = _mem.TemporadaTeatroID
                    
                };

                // EmpresaID and ProductoraID use 0 to mean "not given". They are assigned only
                // when non-zero; otherwise the columns keep their default, which the readers turn
                // back into 0 with ??.
                if (_mem.EmpresaID != 0)
                    newMembresia.EmpresaID = _mem.EmpresaID;
                if (_mem.ProductoraID != 0)
                    newMembresia.ProductoraID = _mem.ProductoraID;

                db.Membresias.InsertOnSubmit(newMembresia);
                db.SubmitChanges();

                _mem.ID = newMembresia.ID;

                return _mem;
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
        /// Overwrites every editable column of the membership identified by the JSON ID. vendidos
        /// is not touched, so sales already counted survive an edit.
        /// </summary>
        [WebInvoke(UriTemplate = "ActualizarMembresia", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Boolean ActualizarMembresia(NameValueCollection nvc)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                string ins = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc[0];
                membresia _objmembre = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.membresia>(ins);
                Membresia membre = (from c in db.Membresias where _objmembre.ID == c.ID select c).FirstOrDefault();
                membre.Membresia1 = _objmembre.Membresia;
                membre.Descripcion = _objmembre.Descripcion;
                membre.Precio = _objmembre.Precio;
                membre.CantidadVender = _objmembre.CantidadVender;
                membre.StatusID = _objmembre.statusid;
                membre.TimeZoneID = _objmembre.TimeZoneID;
                membre.FechaFinTaquilla = _objmembre.FechaFinTaquilla;
                membre.FechaFinWeb = _objmembre.FechaFinWeb;
                membre.FechaInicioTaquilla = _objmembre.FechaInicioTaquilla;
                membre.FechaInicioWeb = _objmembre.FechaInicioWeb;
                membre.ComisionID = _objmembre.comisionID;
                membre.ComisionWebID = _objmembre.ComisionWebID;
                membre.Temporada_TeatroID = _objmembre.TemporadaTeatroID;

                // Because 0 means "not given", an update cannot clear an existing EmpresaID or
                // ProductoraID. Sending 0 keeps the stored value.
                if (_objmembre.EmpresaID != 0)
                    membre.EmpresaID = _objmembre.EmpresaID;
                if (_objmembre.ProductoraID != 0)
                    membre.ProductoraID = _objmembre.ProductoraID;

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
        /// Lists all memberships newest first with their dates, commissions, season and sold count.
        /// Null EmpresaID and ProductoraID are mapped to 0, matching how the writers treat 0.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerMembresias", ResponseFormat = WebMessageFormat.Json)]       
        public membresia[] ObtenerMembresias()
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                return (from g in db.Membresias
                        orderby g.ID descending
                        select new membresia()
                        {
                            Membresia = g.Membresia1,
                            Descripcion = g.Descripcion,
                            Precio = g.Precio,
                            CantidadVender = g.CantidadVender,
                            statusid = g.StatusID,
                            TimeZoneID = g.TimeZoneID,
                            FechaFinTaquilla = g.FechaFinTaquilla,
                            FechaFinWeb = g.FechaFinWeb,
                            FechaInicioTaquilla = g.FechaInicioTaquilla,
                            FechaInicioWeb = g.FechaInicioWeb,
                            Vendidos = g.vendidos,
                            comisionID = g.ComisionID,
                            ComisionWebID = g.ComisionWebID,
                            TemporadaTeatroID = g.Temporada_TeatroID,
                            ProductoraID = g.ProductoraID ?? 0,
                            EmpresaID = g.EmpresaID ?? 0
                        }).ToArray();
            }
            catch (Exception e)
            {
                Error objError = new Error();
                objError.Code = 0;
                objError.Message = e.Message;
                throw new WebFaultException<Error>(objError, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Paged membership list using the same keys and page arithmetic as the other paged lists.
        /// Only ID, Descripcion, the name and Precio are projected.
        /// </summary>
        [WebInvoke(UriTemplate = "ObtenerMembresiasPaginado", Method = "POST", ResponseFormat = WebMessageFormat.Json)]        
        public ListaMembresia ObtenerMembresiasPaginado(NameValueCollection nvc)
        {
            using (DatabaseDataContext db = new DatabaseDataContext())
            {
                string _id = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc["ID"];
                string _nombre = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc["Nombre"];

                string _pag = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc["cantidad"];
                string _pags = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc["pagina"];

                int _cant = default;
                int _pag2 = default;
                int.TryParse(_pag, out _cant);
                int.TryParse(_pags, out _pag2);

                ListaMembresia _membres = new ListaMembresia();

                var itms = (from g in db.Membresias orderby g.ID descending
                             select new membresia()
                             {                                
                                 ID = g.ID,
                                 Descripcion = g.Descripcion,
                                 Membresia = g.Membresia1,
                                 Precio = g.Precio,
                             });

                // ID must be numeric and present; 0 disables the filter. The name filter compares
                // the Membresia field, which is mapped from the Membresia1 column.
                if (int.Parse(_id) != 0)
                    itms = itms.Where(e => e.ID == int.Parse(_id));


                if (!string.IsNullOrEmpty(_nombre))
                    itms = itms.Where(e => e.Membresia == _nombre);


                if (itms != null)
                {
                    _membres.Membresia = itms.Skip(_cant * (_pag2 - 1)).Take(_cant).ToArray();
                    _membres.cantidadPaginas = (decimal.Parse(itms.Count().ToString()) / decimal.Parse(_cant.ToString())) % decimal.One == decimal.Zero ? (itms.Count()) / (_cant) : int.Parse(((int)(itms.Count() / _cant) + 1).ToString());
                }

                return _membres;
            }
        }
        
        /// <summary>
        /// Returns the full record of one membership, with the same fields AgregarMembresia and
        /// ActualizarMembresia write plus Vendidos, or null when absent.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerMembresiaPorID?ID={id}", ResponseFormat = WebMessageFormat.Json)]
        public membresia ObtenerMembresiaPorID(int id)
        {            
            using (DatabaseDataContext db = new DatabaseDataContext())
            {
                var itms = (from g in db.Membresias
                             where g.ID == id
                             select new membresia()
                             {
                                 ID = g.ID,
                                 Descripcion = g.Descripcion,
                                 Membresia = g.Membresia1,
                                 Precio = g.Precio,
                                 CantidadVender = g.CantidadVender,
                                 EmpresaID = g.EmpresaID ?? 0,
                                 ProductoraID = g.ProductoraID ?? 0,
                                 statusid = g.StatusID,                                 
                                 FechaFinTaquilla = g.FechaFinTaquilla,
                                 FechaFinWeb = g.FechaFinWeb,
                                 FechaInicioTaquilla = g.FechaInicioTaquilla,
                                 FechaInicioWeb = g.FechaInicioWeb,
                                 ComisionWebID = g.ComisionWebID,
                                 comisionID = g.ComisionID,
                                 TemporadaTeatroID = g.Temporada_TeatroID,
                                 TimeZoneID = g.TimeZoneID,
                                 Vendidos = g.vendidos

                             }).SingleOrDefault();

                return itms;
            }
        }
        #endregion

        #region Membresia_Agrupacion
        /// <summary>
        /// Replaces the whole set of grouping links for one membership with the IDs listed in
        /// magrupacion. It does this inside one explicit transaction, so the old links are never
        /// removed without the new ones being stored.
        /// </summary>
        [WebInvoke(UriTemplate = "AsociarGrupoMembresia", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Boolean AsociarGrupoMembresia(NameValueCollection nvc)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            // The connection is opened and the transaction attached by hand so that both
            // SubmitChanges calls below belong to the same transaction instead of each committing
            // on its own.
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();

            try
            {
                string ins = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc[0];
                membresia _membresia = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.membresia>(ins);
                List<Membresia_MembresiaAgrupacion> membresiasmagr = new List<Membresia_MembresiaAgrupacion>();
                // All existing links for the membership are deleted and flushed before the new
                // ones are inserted. The result is exactly the posted list, and an empty
                // magrupacion leaves the membership linked to no grouping.
                var lis = (from c in db.Membresia_MembresiaAgrupacions where c.MembresiaID == _membresia.ID select c).ToList();
                db.Membresia_MembresiaAgrupacions.DeleteAllOnSubmit(lis);
                db.SubmitChanges();

                foreach (var _mag in _membresia.magrupacion)
                {
                    Membresia_MembresiaAgrupacion mma = new Membresia_MembresiaAgrupacion()
                    {
                        MembresiaID = _membresia.ID,
                        AgrupacionMembresiaID = _mag.ID
                    };
                    membresiasmagr.Add(mma);
                }

                db.Membresia_MembresiaAgrupacions.InsertAllOnSubmit(membresiasmagr);
                db.SubmitChanges();

                db.Transaction.Commit();

                return true;
            }
            catch
            {
                // Any failure, such as a missing magrupacion list or a failed insert, also rolls
                // back the delete, so the previous links stay intact; the caller receives only
                // false.
                db.Transaction.Rollback();
                return false;
            }
            finally
            {
                // The finished transaction is detached and the manually opened connection closed
                // before the context is disposed.
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }
        #endregion


        #region TEMPORADA TEATRO
        /// <summary>
        /// Lists every theatre season. Errors become an Error fault with code 0 and HTTP 204.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerTemporadaDeTeatro", ResponseFormat = WebMessageFormat.Json)]
        public TemporadaTeatro[] ObtenerTemporadaDeTeatro()
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {

                TemporadaTeatro[] Temporada = (from g in db.Temporada_Teatros
                                               select new TemporadaTeatro()
                                               {
                                                   ID = g.ID,
                                                   Descripcion = g.Descripcion,
                                                   Nombre = g.Nombre,

                                               }).ToArray();
                return Temporada;

            }
            catch (Exception e)
            {
                Error objError = new Error();
                objError.Code = 0;
                objError.Message = e.Message;
                throw new WebFaultException<Error>(objError, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Overwrites Nombre and Descripcion of the season whose ID is in the JSON body. It returns
        /// false when no such season exists or on any other error.
        /// </summary>
        [WebInvoke(UriTemplate = "ActualizarTemporadaDeTeatro", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Boolean ActualizarTemporadaDeTeatro(NameValueCollection nvc)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                string ins = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc[0];
                TemporadaTeatro _agru = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.TemporadaTeatro>(ins);
                Temporada_Teatro mem = (from t in db.Temporada_Teatros where t.ID == _agru.ID select t).First();
                mem.Nombre = _agru.Nombre;
                mem.Descripcion = _agru.Descripcion;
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
        /// Inserts a season and returns the posted object with its generated ID, or null on
        /// failure.
        /// </summary>
        [WebInvoke(UriTemplate = "AgregarTemporadaDeTeatro", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public TemporadaTeatro AgregarTemporadaDeTeatro(NameValueCollection nvc)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                string ins = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc[0];
                TemporadaTeatro _agru = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.TemporadaTeatro>(ins);
                Temporada_Teatro newAgru = new Temporada_Teatro()
                {
                    Nombre = _agru.Nombre,
                    Descripcion = _agru.Descripcion
                    
                };
                

                db.Temporada_Teatros.InsertOnSubmit(newAgru);
                db.SubmitChanges();

                _agru.ID = newAgru.ID;

                return _agru;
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
        /// Paged season list using the same keys and page arithmetic as the other lists; the name
        /// filter compares Nombre exactly.
        /// </summary>
        [WebInvoke(UriTemplate = "ObtenerTemporadaDeTeatroPaginado", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ListaTemporadaTeatro ObtenerTemporadaDeTeatroPaginado(NameValueCollection nvc)
        {
            using (DatabaseDataContext db = new DatabaseDataContext())
            {
                string _groupid = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc["ID"];
                string talNombre = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc["Nombre"];

                string _pag = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc["cantidad"];
                string _pags = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc["pagina"];

                int _cant = default;
                int _pag2 = default;
                int.TryParse(_pag, out _cant);
                int.TryParse(_pags, out _pag2);

                ListaTemporadaTeatro _cempRecinto = new ListaTemporadaTeatro();

                var itms = (from g in db.Temporada_Teatros
                            orderby g.ID descending
                            select new TemporadaTeatro()
                            {
                                ID = g.ID,
                                Descripcion = g.Descripcion,
                                Nombre = g.Nombre,
                                
                            });

                if (int.Parse(_groupid) != 0)
                    itms = itms.Where(e => e.ID == int.Parse(_groupid));


                if (!string.IsNullOrEmpty(talNombre))
                    itms = itms.Where(e => e.Nombre == talNombre);


                if (itms != null)
                {
                    _cempRecinto.TemporadaTeatro = itms.Skip(_cant * (_pag2 - 1)).Take(_cant).ToArray();
                    _cempRecinto.cantidadPaginas = (decimal.Parse(itms.Count().ToString()) / decimal.Parse(_cant.ToString())) % decimal.One == decimal.Zero ? (itms.Count()) / (_cant) : int.Parse(((int)(itms.Count() / _cant) + 1).ToString());
                }

                return _cempRecinto;
            }
        }

        /// <summary>
        /// Returns one season by ID, or null when absent.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerTemporadaTeatroPorID?ID={id}", ResponseFormat = WebMessageFormat.Json)]
        public TemporadaTeatro ObtenerTemporadaTeatroPorID(int id)
        {
            using (DatabaseDataContext db = new DatabaseDataContext())
            {
                var itms = (from g in db.Temporada_Teatros
                            where g.ID == id
                            select new TemporadaTeatro()
                            {
                                ID = g.ID,
                                Descripcion = g.Descripcion,
                                Nombre = g.Nombre
                                

                            }).SingleOrDefault();

                return itms;
            }
        }
        #endregion

        #region FACTURA MEMBRESIA

        /// <summary>
        /// Invoice listing driven by a FiltrosMembresia JSON body. Channel, status, client name and
        /// email go to the SP_ObtenerFacturasMembresia stored procedure, while the invoice-ID
        /// filter and the paging run in memory on the materialized result.
        /// </summary>
        [WebInvoke(UriTemplate = "ObtenerMembresiasFacturacionPaginado", Method = "POST", ResponseFormat = WebMessageFormat.Json)]       
        public ListaFacturaMembresia ObtenerMembresiasFacturacionPaginado(NameValueCollection nvc)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                string ins = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc[0];
                FiltrosMembresia _objmembre = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.FiltrosMembresia>(ins);
                ListaFacturaMembresia _listFactu = new ListaFacturaMembresia();

                // ToArray runs the stored procedure once and loads every matching row, sorted
                // newest invoice first. Nullable columns become their type's default, a missing
                // FechaCompra becomes the server's local current time, and MontoTotal is cast to
                // decimal.
                FacturaMembresiaRetorno[] listado = (from c in db.SP_ObtenerFacturasMembresia(_objmembre.CanalID, _objmembre.StatusID, _objmembre.NombreCliente, _objmembre.EmailCliente)
                                                     orderby c.FacturaMembresiaID descending
                                                     select new FacturaMembresiaRetorno
                                                     {
                                                         CanalID = c.CanalID ?? default,
                                                         CantidadTickets = c.CantidadTickets ?? default,
                                                         EmailCliente = c.EmailCliente,
                                                         FacturaMembresiaID = c.FacturaMembresiaID ?? default,
                                                         FechaCompra = c.FechaCompra ?? DateTime.Now,
                                                         MembresiaAdicionalID = c.membresiaadicionalID ?? default,
                                                         MembresiaID = c.MembresiaID ?? default,
                                                         MontoAdicional = c.MontoAdicional ?? default,
                                                         MontoTotal = (decimal)c.MontoTotal,
                                                         NombreCliente = c.NombreCliente,
                                                         NombreMembresia = c.NombreMembresia,
                                                         StatusID = c.StatusID ?? default                                                        

                                                     }).ToArray();

                if(_objmembre != null)
                {
                    // An ID of 0 (the default) means no invoice filter. Any other value keeps only
                    // the invoice with that FacturaMembresiaID.
                    if(_objmembre.ID != default)
                    {
                        listado = listado.Where(i => i.FacturaMembresiaID == _objmembre.ID).ToArray();
                    }
                }

                if (listado != null)
                {
                    // Cantidad and Pagina come from the JSON filter, are 1-based, and feed the
                    // same ceiling page count as the other lists; Cantidad must be positive. For
                    // example, 7 invoices with Cantidad 5 gives 1.4, so 7/5 + 1 = 2 pages, and
                    // page 2 holds the last 2 invoices.
                    _listFactu.Facturas = listado.Skip(_objmembre.Cantidad * (_objmembre.Pagina - 1)).Take(_objmembre.Cantidad).ToArray();
                    _listFactu.cantidadPaginas = (decimal.Parse(listado.Count().ToString()) / decimal.Parse(_objmembre.Cantidad.ToString())) % decimal.One == decimal.Zero ? (listado.Count()) / (_objmembre.Cantidad) : int.Parse(((int)(listado.Count() / _objmembre.Cantidad) + 1).ToString());
                }

                return _listFactu;

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// Looks up the invoice for the MembresiaID in the JSON filter and enriches it with the
        /// buyer's mobile number. When the invoice's StatusID is 10, it also adds the refund amount
        /// and description.
        /// </summary>
        [WebInvoke(UriTemplate = "ObtenerMembresiasFacturacionPorID", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public FacturaMembresiaRetorno ObtenerMembresiasFacturacionPorID(NameValueCollection nvc)
        {
            DatabaseDataContext db = new DatabaseDataContext();
            try
            {
                string ins = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc[0];

                FiltrosMembresia _objmembre = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.FiltrosMembresia>(ins);

                // The procedure's results are ordered by FacturaMembresiaID descending before
                // FirstOrDefault, so the highest invoice ID is the one returned. It returns null
                // when the procedure yields nothing.
                FacturaMembresiaRetorno _return = (from c in db.sp_ObtenerMembresiasPorID(_objmembre.MembresiaID)
                                                   orderby c.FacturaMembresiaID descending
                                                    select new FacturaMembresiaRetorno
                                                    {
                                                        CanalID = c.canalID ?? default,
                                                        CantidadTickets = c.CantidadTickets ?? default,
                                                        EmailCliente = c.EmailCliente,
                                                        FacturaMembresiaID = c.FacturaMembresiaID,
                                                        FechaCompra = c.Fecha,
                                                        MembresiaAdicionalID = c.membresiaadicionalID ?? default,
                                                        MembresiaID = c.MembresiaID,
                                                        MontoAdicional = c.Adicional ?? default,
                                                        MontoTotal = (decimal)c.Monto,
                                                        NombreCliente = c.NombreCliente,
                                                        NombreMembresia = c.Membresia,
                                                        StatusID = c.StatusID,
                                                        FacturaID = c.FacturaID,
                                                        MontoDevolucion = 0,
                                                    }).FirstOrDefault();

                if (_return != null)
                {
                    // The phone comes from the first Consumidor row whose Email equals the invoice
                    // email, or null when none matches.
                    _return.Telefono = (from c in db.Consumidors
                                        where c.Email == _return.EmailCliente
                                        select c.TelefonoCelular).FirstOrDefault();
                }

                if(_return != null)
                {
                    // For StatusID 10, the first Devolucion row with the invoice's FacturaID
                    // supplies MontoDevolucion and DescripcionDevolucion. Other statuses keep
                    // MontoDevolucion at the 0 set in the projection.
                    if (_return.StatusID ==10)
                    {
                        var dev = (from c in db.Devolucions
                                   where c.FacturaID == _return.FacturaID
                                   select new
                                   {
                                       Monto = c.Monto,
                                       Descripcion = c.Descripcion
                                   }).FirstOrDefault();

                        _return.MontoDevolucion = dev.Monto;
                        _return.DescripcionDevolucion = dev.Descripcion;
                    }
                }

                
                return _return;

            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                db.Dispose();
            }
        }


        /// <summary>
        /// Refund entry point. It checks the facturaID and devolucion form values, then passes the
        /// deserialized refund and the numeric invoice ID to DemonioHandler.DevolverMembresias and
        /// returns whatever that produces.
        /// </summary>
        [WebInvoke(UriTemplate = "Devolver", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.Devolucion Devolver(NameValueCollection nvc)
        {

            string ins2 = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc["facturaID"];

            string ins = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc["devolucion"];
            ZALLADOR.Objetos.Devolucion dev = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.Devolucion>(ins);

            // Missing values are rejected with code 2001 and HTTP 400. facturaID is checked first,
            // so a request missing both values reports only facturaID.
            if (string.IsNullOrEmpty(ins2))
            {
                Error objError = new Error();
                objError.Code = 2001;
                objError.Message = "Faltó definir el parametro\u00A0(facturaID).";
                throw new WebFaultException<Error>(objError, HttpStatusCode.BadRequest);
            }
            else if (string.IsNullOrEmpty(ins))
            {
                Error objError = new Error();
                objError.Code = 2001;
                objError.Message = "Faltó definir el parametro\u00A0(devolucion).";
                throw new WebFaultException<Error>(objError, HttpStatusCode.BadRequest);
            }

            int _transaccionid = 0;
            try
            {
                // TryParse reports bad input through its return value rather than by throwing. A
                // non-numeric facturaID leaves _transaccionid at 0, and that is the value the
                // handler receives.
                int.TryParse(ins2, out _transaccionid);
            }
            catch
            {
                Error objError = new Error();
                objError.Code = 2002;
                objError.Message = "el parametro\u00A0(facturaID) tiene un formato errado.";
                throw new WebFaultException<Error>(objError, HttpStatusCode.BadRequest);
            }

            try
            {
                // All refund work, including any database changes, happens inside the shared
                // handler; this method only prepares its inputs.
                return manejador.DevolverMembresias(dev, _transaccionid);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion

        /// <summary>
        /// Changes the email on an invoice and/or the mobile phone of the consumers tied to it,
        /// recording one change-history entry per modified field and record. It returns true only
        /// when at least one change was made and the history was handed to the handler.
        /// </summary>
        [WebInvoke(UriTemplate = "CambiarCorreoSGBMembresia", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Boolean CambiarCorreoSGB(NameValueCollection nvc)
        {
            // A missing TransaccionSGB value is rejected with code 2001 and HTTP 400 before any
            // database work starts.
            string ins = (nvc == null || (nvc.HasKeys() == false)) ? string.Empty : nvc["TransaccionSGB"];

            if (string.IsNullOrEmpty(ins))
            {
                Error objError = new Error();
                objError.Code = 2001;
                objError.Message = "Faltó definir el parametro\u00A0(Transaccion).";
                throw new WebFaultException<Error>(objError, HttpStatusCode.BadRequest);
            }

            DatabaseDataContext db = new DatabaseDataContext();
            // One timestamp is shared by every history entry written during this call.
            DateTime now = Comun.ObtenerFechayHora();

            try
            {
                TransaccionSGB _trSGB = Newtonsoft.Json.JsonConvert.DeserializeObject<ZALLADOR.Objetos.TransaccionSGB>(ins);
                if (_trSGB != null)
                {
                    List<HistorialDeCambio> historial = new List<HistorialDeCambio>();
                    string _emailAnterior = null;
                    bool _emailCambiado = false;
                    // Email branch. A history entry records the old invoice email, StatusID 19,
                    // table Factura and the invoice ID before the field is overwritten and saved.
                    // If FacturaID matches no invoice, fact is null, the access throws, and the
                    // method returns false.
                    if (!string.IsNullOrEmpty(_trSGB.EmailNuevo))
                    {
                        //Busca la factura
                        var fact = (from f in db.Facturas
                                    where f.ID == _trSGB.FacturaID
                                    select f).FirstOrDefault();

                        HistorialDeCambio reg = new HistorialDeCambio()
                        {
                            DatoNuevo = _trSGB.EmailNuevo,
                            Campo = "EmailCliente",
                            DatoAnterior = fact.EmailCliente,
                            Fecha = now,
                            StatusID = 19,
                            Tabla = "Factura",
                            TablaRegistrioID = fact.ID,
                            UsuarioID = _trSGB.UsuarioID
                        };

                        historial.Add(reg);

                        // The previous email is kept because the phone branch finds consumers by
                        // email, and from this point the invoice holds the new address.
                        _emailAnterior = fact.EmailCliente;
                        _emailCambiado = true;
                        fact.EmailCliente = _trSGB.EmailNuevo;
                        db.SubmitChanges();
                    }


                    if (!string.IsNullOrEmpty(_trSGB.TelefonoNuevo))
                    {
                        // Consumers still carry the invoice's original email. So if this call
                        // changed it from E1 to E2, the lookup uses E1 rather than the E2 now
                        // stored on the invoice.
                        string _email = (from f in db.Facturas
                                         where f.ID == _trSGB.FacturaID
                                         select f.EmailCliente).FirstOrDefault();
                        if (_emailCambiado)
                            _email = _emailAnterior;

                        var _users = (from c in db.Consumidors
                                       where c.Email == _email
                                       select c).ToList();

                        // Every consumer sharing that email gets its phone replaced and its own
                        // history entry keyed by its Consumidor ID. When no consumer matches,
                        // nothing is recorded for the phone.
                        _users.ForEach(x =>
                        {
                            HistorialDeCambio reg = new HistorialDeCambio()
                            {
                                DatoNuevo = _trSGB.TelefonoNuevo,
                                Campo = "TelCelular",
                                DatoAnterior = x.TelefonoCelular,
                                Fecha = now,
                                StatusID = 19,
                                Tabla = "Consumidor",
                                TablaRegistrioID = x.ID,
                                UsuarioID = _trSGB.UsuarioID
                            };
                            
                            historial.Add(reg);

                            x.TelefonoCelular = _trSGB.TelefonoNuevo;

                        });
                        // The phone changes are saved in a SubmitChanges separate from the email
                        // change. A failure here therefore leaves the already-saved email in place
                        // and returns false without sending any history.
                        db.SubmitChanges();
                    }

                    // History is handed over only after both saves succeed. When both new values
                    // are empty, nothing is changed and the method returns false.
                    if (historial.Count() > 0)
                    {
                        manejador.HistoriaDeCambios(historial.ToArray());
                        return true;
                    }
                }

                return false;
            }
            catch (Exception e)
            {
                // Any exception, including a missing invoice or a failure inside
                // HistoriaDeCambios, is reported only as false.
                return false;
            }
            finally
            {
                db.Dispose();
            }
        }
    }       

}
