/*
 * WCF REST service that manages field definitions stored in the Campos table. Agregar inserts one,
 * Actualizar changes one, Obtener and ObtenerTipoCampo list all rows, and PaginadoCampo filters
 * and pages. Because of PerCall, every request gets a new SgbCampos instance, and each method
 * opens its own DatabaseDataContext, so no data context is shared between calls. The POST
 * operations take the JSON of an Objetos.Campo inside a NameValueCollection. Agregar and
 * Actualizar write change-history records, and so does the handler held in manejador. A missing
 * parameter raises a BadRequest fault; most other failures come back as null or an empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Web;
using ZALLADOR.Receptor;
using System.Collections.Specialized;
using ZALLADOR.Model;
using Newtonsoft.Json;
using System.Net;
using System.Net.Mail;
using System.Net.Http;
using ZALLADOR.Objetos;

namespace ZALLADOR.Servicios.Montaje
{
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbCampos
    {
        /// <summary>
        /// Initialised once per service instance, which under PerCall means once per request. Only
        /// Actualizar uses it, to pass on the history records of an update.
        /// </summary>
        private DemonioHandler manejador = DemonioHandler.GetInstance();
        [WebInvoke(UriTemplate = "Agregar", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Campo Agregar(NameValueCollection nvc)
        {
            var dtc = new DatabaseDataContext();
            DateTime fechaHora = Comun.ObtenerFechayHora(null);
            TimeSpan offset = Comun.ObtenerOffset();

            try
            { 
                // Reads the first value by position, whatever its key. A non-null but empty
                // collection makes nvc[0] throw inside the try, and the general catch turns that
                // into a null return.
                string campos = nvc == null ? string.Empty : nvc[0];
                if (string.IsNullOrEmpty(campos))
                {
                    var error = new Error();
                    error.Code = (int)ModelError.ParametroFaltante;
                    error.Message = string.Concat("Faltó definir el parametro", MensajesWeb.Nbs, "(Campo).");
                    throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
                }
                // Invalid JSON, or the literal null, which then fails when InsCamp is read, is
                // also caught below and answered with null.
                var InsCamp = JsonConvert.DeserializeObject<Objetos.Campo>(campos);
                var campo = new Model.Campo
                {
                    Descripcion = InsCamp.Descripcion,
                    Nombre = InsCamp.Nombre,
                    Opciones = InsCamp.Opcion,
                    RegExp = InsCamp.RegExp,
                    TipoCampoID = InsCamp.TipoCampoID,
                    
                };
                dtc.Campos.InsertOnSubmit(campo);
                // This first SubmitChanges must run before the history row is built, because the
                // database generates the key and campo.ID only holds it after the insert.
                dtc.SubmitChanges();

                InsCamp.ID = campo.ID;

                // The insertion is logged with empty old and new values. It is committed by a
                // second SubmitChanges, so if only that step fails, the Campo row stays saved
                // while the caller receives null.
                var historial = new Model.HistorialDeCambio
                {
                    DatoNuevo = string.Empty,
                    Campo = "insercion",
                    DatoAnterior = string.Empty,
                    Fecha = fechaHora,
                    StatusID = (int)ModelStatus.HistorialDeCambioInsercion,
                    Tabla = Objetos.Enumeraciones.TablasDB.Campo.ToString(),
                    TablaRegistrioID = InsCamp.ID,
                    UsuarioID = InsCamp.UsuarioID
                };
                dtc.HistorialDeCambios.InsertOnSubmit(historial);
                dtc.SubmitChanges();


                return InsCamp;


            }
            catch (WebFaultException<Error>)
            {
                // Rethrows so the BadRequest fault reaches the client instead of being swallowed
                // by the general catch that returns null.
                throw;
            }
            catch (Exception)
            {
                return null;
            }


        }


        [WebInvoke(UriTemplate = "Actualizar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Campo Actualizar(NameValueCollection nvc)
        {
            // Unlike Agregar, this reads the value under the key "Campo" and needs the collection
            // to have keys. This check and the deserialisation below sit outside the try, so their
            // exceptions are not wrapped in the NoContent fault.
            string Campos = nvc != null && nvc.HasKeys() ? nvc["Campo"] : string.Empty;
            if (string.IsNullOrEmpty(Campos))
            {
                var error = new Error();
                error.Code = (int)ModelError.ParametroFaltante;
                error.Message = string.Concat("Faltó definir el parametro", MensajesWeb.Nbs, "(Campo).");
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.BadRequest);
            }
            var InsCamp = JsonConvert.DeserializeObject<Objetos.Campo>(Campos);
            bool cambio = false;
            var historiales = new List<Objetos.HistorialDeCambio>();
            var dtc = new DatabaseDataContext();
            var fechaHora = Comun.ObtenerFechayHora(null);
            try
            {
                // Finds the stored row by the ID sent in the JSON. When there is no match, the
                // method returns null without writing anything.
                var Actl_Camp = dtc.Campos.Where(car => car.ID == InsCamp.ID).FirstOrDefault();
                if(Actl_Camp != null)
                {
                    // Each field is compared in turn. On a difference, a history entry keeps the
                    // old and new text, and then the entity is updated. For example, Descripcion
                    // "A" changed to "B" gives DatoAnterior "A" and DatoNuevo "B". A null
                    // Descripcion or Nombre on either side makes ToString throw, which ends in the
                    // fault below.
                    if (Actl_Camp.Descripcion != InsCamp.Descripcion)
                    {
                        cambio = true;
                        var historial = new Objetos.HistorialDeCambio
                        {
                            DatoNuevo = InsCamp.Descripcion.ToString(),
                            Campo = "Descripcion",
                            DatoAnterior = Actl_Camp.Descripcion.ToString(),
                            Fecha = fechaHora,
                            StatusID = (int)ModelStatus.HistorialDeCambioActualizado,
                            Tabla = Objetos.Enumeraciones.TablasDB.Campo.ToString(),
                            TablaRegistrioID = InsCamp.ID,
                            UsuarioID = InsCamp.UsuarioID
                        };                
                        historiales.Add(historial);
                        Actl_Camp.Descripcion = InsCamp.Descripcion;

                    }
                    if (Actl_Camp.Nombre != InsCamp.Nombre)
                    {
                        cambio = true;
                        var historial = new Objetos.HistorialDeCambio
                        {
                            DatoNuevo = InsCamp.Nombre.ToString(),
                            Campo = "Nombre",
                            DatoAnterior = Actl_Camp.Nombre.ToString(),
                            Fecha = fechaHora,
                            StatusID = (int)ModelStatus.HistorialDeCambioActualizado,
                            Tabla = Objetos.Enumeraciones.TablasDB.Campo.ToString(),
                            TablaRegistrioID = InsCamp.ID,
                            UsuarioID = InsCamp.UsuarioID
                        };                
                        historiales.Add(historial);
                        Actl_Camp.Nombre = InsCamp.Nombre;

                    }
                    // Opciones and RegExp may be null, so both sides are coalesced to an empty
                    // string for the history text.
                    if (Actl_Camp.Opciones != InsCamp.Opcion)
                    {
                        cambio = true;
                        var historial = new Objetos.HistorialDeCambio
                        {
                            DatoNuevo = InsCamp.Opcion ?? string.Empty,
                            Campo = "opcion",
                            DatoAnterior = Actl_Camp.Opciones ?? string.Empty,
                            Fecha = fechaHora,
                            StatusID = (int)ModelStatus.HistorialDeCambioActualizado,
                            Tabla = Objetos.Enumeraciones.TablasDB.Campo.ToString(),
                            TablaRegistrioID = InsCamp.ID,
                            UsuarioID = InsCamp.UsuarioID
                        };                
                        historiales.Add(historial);
                        Actl_Camp.Opciones = InsCamp.Opcion;
                    }
                    if (Actl_Camp.RegExp != InsCamp.RegExp)
                    {
                        cambio = true;
                        var historial = new Objetos.HistorialDeCambio
                        {
                            DatoNuevo = InsCamp.RegExp ?? string.Empty,
                            Campo = "RegExp",
                            DatoAnterior = Actl_Camp.RegExp ?? string.Empty,
                            Fecha = fechaHora,
                            StatusID = (int)ModelStatus.HistorialDeCambioActualizado,
                            Tabla = Objetos.Enumeraciones.TablasDB.Campo.ToString(),
                            TablaRegistrioID = InsCamp.ID,
                            UsuarioID = InsCamp.UsuarioID
                        };                
                        historiales.Add(historial);
                        Actl_Camp.RegExp = InsCamp.RegExp;
                    }
                    // A change of type is logged under the label "Categoria", and its numeric IDs
                    // are turned into text.
                    if (Actl_Camp.TipoCampoID != InsCamp.TipoCampoID)
                    {
                        cambio = true;
                        var historial = new Objetos.HistorialDeCambio
                        {
                            DatoNuevo = InsCamp.TipoCampoID.ToString(),
                            Campo = "Categoria",
                            DatoAnterior = Actl_Camp.TipoCampoID.ToString(),
                            Fecha = fechaHora,
                            StatusID = (int)ModelStatus.HistorialDeCambioActualizado,
                            Tabla = Objetos.Enumeraciones.TablasDB.Campo.ToString(),
                            TablaRegistrioID = InsCamp.ID,
                            UsuarioID = InsCamp.UsuarioID
                        };                
                        historiales.Add(historial);
                        Actl_Camp.TipoCampoID = InsCamp.TipoCampoID;
                    }
                    // Nothing is submitted when no field differs, but the input is still echoed
                    // back. History goes to manejador only after SubmitChanges succeeds, so
                    // changes that were not saved are never logged.
                    if (cambio)
                    {
                        dtc.SubmitChanges();
                        manejador.HistoriaDeCambios(historiales.ToArray());
                    }

                    return InsCamp;
                }
                else
                {
                    return null;
                }
               
            }
            catch (Exception ex)
            {
                // Any failure inside the try becomes a fault with code 0, the exception message
                // and HTTP status NoContent.
                var error = new Error();
                error.Code = 0;
                error.Message = ex.Message;
                throw new WebFaultException<Error>(error, System.Net.HttpStatusCode.NoContent);
            }
            finally
            {
                // Runs on every path, including the null return and the fault, so the connection
                // is released.
                dtc.Dispose();
            }
        }


        [WebInvoke(UriTemplate = "ObtenerTipoCampo", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public Objetos.TipoCampo[] ObtenerTipoCampo(NameValueCollection nvc)
        {
            var dtc = new DatabaseDataContext();
            try
            {                
                // Ignores nvc and returns every type as a pair of ID and Nombre. Any database
                // error gives null.
                var tipocampo = dtc.TipoCampos.Select(tp =>
                    new Objetos.TipoCampo
                    {
                        ID = tp.ID,
                        Nombre = tp.Nombre
                    }).ToArray();
                return tipocampo;


            }
            catch (Exception)
            {
                return null;
            }


        }

        [WebInvoke(UriTemplate = "Obtener", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Campo[] Obtener(NameValueCollection nvc)
        {
            var dtc = new DatabaseDataContext();
            try
            {
                // Ignores nvc and projects every Campo row, including Opcion and RegExp. Any
                // database error gives null.
                var campos = dtc.Campos.Select(tp =>
                    new Objetos.Campo
                    {
                        ID = tp.ID,
                        Nombre = tp.Nombre,
                        Descripcion = tp.Descripcion,
                        Opcion = tp.Opciones,
                        RegExp = tp.RegExp,
                        TipoCampoID = tp.TipoCampoID

                    }).ToArray();
                return campos;


            }
            catch (Exception)
            {
                return null;
            }


        }

        /// <summary>
        /// Every query parameter arrives as a string and is parsed inside the method. Empty filter
        /// values are skipped, but Cant and Pagina are required.
        /// </summary>
        [WebGet(UriTemplate = "PaginadoCampo?ID={ID}&Nombre={Nombre}&TipoCampo={TipoCampo}&Pagina={Pagina}&Cant={Cant}", ResponseFormat = WebMessageFormat.Json)]
        public CampoPaginado PaginadoCampo(string ID, string Nombre, string TipoCampo, string Pagina, string Cant)
        {
            try
            {
                var dtc = new DatabaseDataContext();
                var resultado = new CampoPaginado();
                // A missing or non-numeric Cant throws here, and the catch then returns an empty
                // CampoPaginado.
                int cantidad = int.Parse(Cant);
                // This projection leaves out Opcion and RegExp, so rows returned by this endpoint
                // carry no values for them.
                var lista = (from c in dtc.Campos
                             select new Objetos.Campo() { ID = c.ID, Descripcion = c.Descripcion, Nombre = c.Nombre, TipoCampoID = c.TipoCampoID });
                // Each filter given is added to the query, so they combine with AND. Nombre
                // matches as a substring, and ID and TipoCampo match exactly.
                if (!string.IsNullOrEmpty(ID) )
                        lista = lista.Where(x => x.ID == int.Parse(ID));
                   
                if (!string.IsNullOrEmpty(Nombre))
                    lista = lista.Where(x => x.Nombre.Contains(Nombre)); 
                if (!string.IsNullOrEmpty(TipoCampo))
                    lista = lista.Where(x => x.TipoCampoID == int.Parse(TipoCampo));
                // Loads every matching row into memory. Ordering and paging below happen on this
                // list, not in the database.
                var t = lista.ToList();
                // With no matches, resultado is returned as built, leaving Campos and
                // CantidadPaginas at their defaults.
                if (t != null && t.Count() > 0)
                {
                    
                    // Orders by descending ID and skips whole pages. For example, Cant=10 and
                    // Pagina=3 skip 20 rows and return the next 10. A Pagina past the end gives an
                    // empty array.
                    resultado.Campos = t.Distinct().OrderByDescending(x => x.ID).Skip(cantidad * (int.Parse(Pagina) - 1)).Take(cantidad).ToArray();
                    // Rounds the page count up. For 25 rows with Cant=10, 25/10 = 2.5 has
                    // remainder 0.5, so the result is 25/10+1 = 3. For 20 rows there is no
                    // remainder, so the result is 2. A Cant of 0 throws on the division and ends
                    // in the catch.
                    resultado.CantidadPaginas = (decimal.Parse((t.Count()).ToString()) / decimal.Parse(cantidad.ToString()) % 1) == 0 ? (t.Count()) / cantidad : int.Parse(((t.Count()) / cantidad + 1).ToString());
                }
                return resultado;
            }
            catch (Exception)
            {
                // Every failure, from bad numbers to database errors, gives an empty result
                // instead of a fault, so callers cannot tell an error from no matches.
                return new CampoPaginado();
            }

        }
    }
}
