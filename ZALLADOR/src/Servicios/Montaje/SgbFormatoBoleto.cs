/*
 * A per-call WCF web service that lists, reads, inserts, updates and searches ticket format
 * records through a LINQ to SQL data context. Each operation opens its own DatabaseDataContext,
 * maps between the database entity ZALLADOR.Model.FormatoBoleto and the transport object aliased
 * as Formato, and disposes the context in a finally block. Images travel as base64 strings on the
 * wire and are stored as binary in the database. Read, insert and search failures become a
 * WebFaultException carrying an Error, while Actualizar reports failure only by returning false.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.Linq;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using Formato = ZALLADOR.Objetos.FormatoBoleto;

namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// PerCall creates a new instance for every request, and the class holds no fields, so no state
    /// is shared between operations.
    /// </summary>
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbFormatoBoleto
    {
        [WebGet(UriTemplate = "Obtener", ResponseFormat = WebMessageFormat.Json)]
        public Formato[] Obtener()
        {
            DatabaseDataContext bd = new DatabaseDataContext();
            // The filter counts whole elapsed days, so a record modified 120 days and 23 hours ago
            // gives Days 120 and is still listed, while one at 121 days is not.
            DateTime now = ZALLADOR.Model.Comun.ObtenerFechayHora();

            try
            {
                //SE FILTRA POR FECHA. Solamente se obtendra los formatos creados o editados en los ultimos 120 dias.
                return bd.FormatoBoletos.Where(fb => (now - fb.LastModified.Value).Days <= 120).Select(fb => new Formato() { ID = fb.ID, Nombre = fb.Nombre }).ToArray();
            }
            catch (Exception x)
            {
                Error error = new Error();
                error.Code = 0;
                error.Message = x.Message;
                // Unexpected failures use Code 0 and HTTP 204 NoContent, which tells them apart
                // from the 2001/BadRequest validation fault in the POST operations.
                throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
            }
            finally
            {
                bd.Dispose();
            }
        }

        [WebGet(UriTemplate = "ObtenerPorID?formato={fbID}", ResponseFormat = WebMessageFormat.Json)]
        public Formato ObtenerPorID(string fbID)
        {
            DatabaseDataContext bd = new DatabaseDataContext();
            DateTime now = ZALLADOR.Model.Comun.ObtenerFechayHora();

            try
            {
                // A non-numeric fbID or an ID with no matching row makes this throw, and the catch
                // turns that into the NoContent fault.
                ZALLADOR.Model.FormatoBoleto fb = bd.FormatoBoletos.Where(f => f.ID == int.Parse(fbID)).First();
                Formato formato = new Formato();
                formato.ID = fb.ID;
                // Image properties stay null when the column is null; Datamax and ImagenDatamax
                // are not returned by this operation.
                if (fb.ImagenBoca != null)
                    formato.ImagenBoca = Convert.ToBase64String(fb.ImagenBoca.ToArray());//obtengo del binary y convierto a base 64
                if (fb.ImageBocaOpcional != null)
                    formato.ImagenBocaOpcional = Convert.ToBase64String(fb.ImageBocaOpcional.ToArray());//obtengo del binary y convierto a base 64
                formato.Nombre = fb.Nombre;
                formato.Boca = fb.Boca;
                formato.BocaOpcional = fb.BocaOpcional;
                return formato;
            }
            catch (Exception x)
            {
                Error error = new Error();
                error.Code = 0;
                error.Message = x.Message;
                throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
            }
            finally
            {
                bd.Dispose();
            }
        }

        [WebInvoke(UriTemplate = "Agregar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public int Agragar(NameValueCollection nvc)
        {
            // A null collection or one without keys yields an empty string, while a missing
            // "formato" key yields null; both are rejected by the check below.
            string formatoJson = nvc != null && nvc.HasKeys() ? nvc["formato"] : string.Empty;
            // Deserialization runs before the emptiness check and outside the try block, so
            // malformed JSON surfaces as a raw exception rather than an Error fault.
            ZALLADOR.Objetos.FormatoBoleto formato = JsonConvert.DeserializeObject<ZALLADOR.Objetos.FormatoBoleto>(formatoJson ?? string.Empty);

            if (string.IsNullOrEmpty(formatoJson))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(formato).";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            DatabaseDataContext bd = new DatabaseDataContext();
            DateTime now = ZALLADOR.Model.Comun.ObtenerFechayHora();

            try
            {
                // Each base64 field is decoded only when non-empty, otherwise the column is stored
                // as null; invalid base64 throws FormatException and ends in the fault.
                byte[] archivoDatamax = null;
                if (!string.IsNullOrEmpty(formato.ImagenDatamax))
                    archivoDatamax = Convert.FromBase64String(formato.ImagenDatamax);

                byte[] imagenBoca = null;
                if (!string.IsNullOrEmpty(formato.ImagenBoca))
                    imagenBoca = Convert.FromBase64String(formato.ImagenBoca);

                byte[] imagenBocaOpcional = null;
                if (!string.IsNullOrEmpty(formato.ImagenBocaOpcional))
                    imagenBocaOpcional = Convert.FromBase64String(formato.ImagenBocaOpcional);

                ZALLADOR.Model.FormatoBoleto fb = new ZALLADOR.Model.FormatoBoleto();
                fb.Boca = formato.Boca;
                fb.Datamax = formato.Datamax;
                fb.ImagenBoca = imagenBoca;
                fb.ImageBocaOpcional = imagenBocaOpcional;
                fb.ImagenDatamax = archivoDatamax;
                // Stamping the server time here places the new record inside the 120-day window
                // used by Obtener and ObtenerSGB.
                fb.LastModified = now;
                fb.Nombre = formato.Nombre;
                fb.BocaOpcional = formato.BocaOpcional;
                bd.FormatoBoletos.InsertOnSubmit(fb);
                // SubmitChanges performs the insert and fills the identity ID back into fb, which
                // is why the ID is read only afterwards.
                bd.SubmitChanges();
                formato.ID = fb.ID;
                return formato.ID;
            }
            catch (Exception x)
            {
                Error error = new Error();
                error.Code = 0;
                error.Message = x.Message;
                throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
            }
            finally
            {
                bd.Dispose();
            }
        }

        [WebInvoke(UriTemplate = "Actualizar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public bool Actualizar(NameValueCollection nvc)
        {
            string formatoJson = nvc != null && nvc.HasKeys() ? nvc["formato"] : string.Empty;
            ZALLADOR.Objetos.FormatoBoleto formato = JsonConvert.DeserializeObject<ZALLADOR.Objetos.FormatoBoleto>(formatoJson ?? string.Empty);

            if (string.IsNullOrEmpty(formatoJson))
            {
                Error error = new Error();
                error.Code = 2001;
                error.Message = "Faltó definir el parametro\u00A0(formato).";
                throw new WebFaultException<Error>(error, HttpStatusCode.BadRequest);
            }

            DatabaseDataContext bd = new DatabaseDataContext();
            DateTime now = ZALLADOR.Model.Comun.ObtenerFechayHora();

            try
            {
                // The record is located by the ID inside the JSON; if none matches, First throws
                // and the method returns false.
                ZALLADOR.Model.FormatoBoleto fb = bd.FormatoBoletos.Where(f => f.ID == formato.ID).First();
                fb.Datamax = formato.Datamax;
                fb.Boca = formato.Boca;
                fb.BocaOpcional = formato.BocaOpcional;
                // Images are overwritten only when a non-empty value is sent, so omitting one
                // keeps the stored image, whereas Nombre, Datamax, Boca and BocaOpcional are
                // always replaced, even with null.
                if (!string.IsNullOrEmpty(formato.ImagenBoca))
                    fb.ImagenBoca = Convert.FromBase64String(formato.ImagenBoca);

                if (!string.IsNullOrEmpty(formato.ImagenDatamax))
                    fb.ImagenDatamax = Convert.FromBase64String(formato.ImagenDatamax);
                if (!string.IsNullOrEmpty(formato.ImagenBocaOpcional))
                    fb.ImageBocaOpcional = Convert.FromBase64String(formato.ImagenBocaOpcional);
                fb.Nombre = formato.Nombre;

                // Refreshing LastModified keeps an edited record visible in the 120-day listings.
                fb.LastModified = now;
                bd.SubmitChanges();
                return true;
            }
            catch
            {
                // Every failure, including a missing record or invalid base64, is reported only as
                // false, with no error details.
                return false;
            }
            finally
            {
                bd.Dispose();
            }
        }


        [WebInvoke(UriTemplate = "buscadorPaginado", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public ListaFormatoBoleto buscadorPaginado(NameValueCollection nvc)
        {
            DatabaseDataContext bd = new DatabaseDataContext();

            // The search reads the keys ID, Nombre, cantidad and pagina; cantidad and pagina fall
            // back to 0 when absent or not numeric.
            string fbID = nvc != null && nvc.HasKeys() ? nvc["ID"] : String.Empty;
            string fbNombre = nvc != null && nvc.HasKeys() ? nvc["Nombre"] : String.Empty;

            string cantidadString = nvc != null && nvc.HasKeys() ? nvc["cantidad"] : String.Empty;
            string paginaString = nvc != null && nvc.HasKeys() ? nvc["pagina"] : String.Empty;

            int cantidad = 0;
            int pagina = 0;

            int.TryParse(cantidadString, out cantidad);
            int.TryParse(paginaString, out pagina);

            List<Formato> lista = new List<Formato>();
            try
            {
                // A non-zero ID takes priority over Nombre, and "0" falls through to the name
                // search; a non-numeric ID throws FormatException and ends in the fault.
                if (!string.IsNullOrEmpty(fbID) && int.Parse(fbID.Trim()) != 0)
                {
                    // Only this branch also projects Boca; the other branches return just ID and
                    // Nombre.
                    List<Formato> listaPorID = bd.FormatoBoletos.Where(x => x.ID == int.Parse(fbID))
                        .Select(x => new Formato() { ID = x.ID, Nombre = x.Nombre, Boca = x.Boca })
                        .ToList<Formato>();
                    lista.AddRange(listaPorID);
                }
                else if (!string.IsNullOrEmpty(fbNombre))
                {
                    // Contains becomes a substring match in the SQL query, so "Bol" matches any
                    // name containing those letters.
                    List<Formato> listaPorNombre = bd.FormatoBoletos.Where(x => x.Nombre.Contains(fbNombre))
                        .Select(x => new Formato() { ID = x.ID, Nombre = x.Nombre })
                        .ToList<Formato>();
                    lista.AddRange(listaPorNombre);
                }
                else
                {
                    // With no filter, every row is loaded before paging is applied in memory.
                    List<Formato> listaTodos = bd.FormatoBoletos.Select(x => new Formato() { ID = x.ID, Nombre = x.Nombre }).ToList<Formato>();
                    lista.AddRange(listaTodos);
                }

                ListaFormatoBoleto respuesta = new ListaFormatoBoleto();
                // When nothing matches, the response is returned with its properties left at their
                // defaults.
                if (lista != null && lista.Count > 0)
                {
                    // A cantidad of 0 means a single page holding all results.
                    if (cantidad == 0)
                        cantidad = lista.Count;
                    // Results are de-duplicated with ComparadorFormatoBoleto and ordered newest ID
                    // first, then the page is cut out: cantidad 10 and pagina 2 skip 10 and take
                    // 10; pagina 0 or 1 gives a skip of zero or less, which skips nothing.
                    respuesta.FormatoBoleto = lista.Distinct(new ComparadorFormatoBoleto()).OrderByDescending(x => x.ID).Skip((cantidad * (pagina - 1))).Take(cantidad).ToArray();
                    // Pages are the ceiling of the count before de-duplication divided by
                    // cantidad: 25 items with cantidad 10 give 2.5, which has a fraction, so
                    // 25/10+1 = 3, while 20 items give exactly 2.
                    respuesta.cantidadPaginas = (decimal.Parse(lista.Count().ToString()) / decimal.Parse(cantidad.ToString())) % 1 == 0 ? lista.Count() / cantidad : int.Parse((lista.Count() / cantidad + 1).ToString());
                }

                return respuesta;
            }
            catch (Exception x)
            {
                Error error = new Error();
                error.Code = 0;
                error.Message = x.Message;
                throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
            }
            finally
            {
                bd.Dispose();
            }
        }




        [WebGet(UriTemplate = "ObtenerSGB", ResponseFormat = WebMessageFormat.Json)]
        public ZALLADOR.Objetos.BaseSGB[] ObtenerSGB()
        {
            DatabaseDataContext bd = new DatabaseDataContext();
            DateTime now = ZALLADOR.Model.Comun.ObtenerFechayHora();

            try
            {
                //SE FILTRA POR FECHA. Solamente se obtendra los formatos creados o editados en los ultimos 120 dias.
                return bd.FormatoBoletos.Where(fb => (now - fb.LastModified.Value).Days <= 120).Select(fb => new ZALLADOR.Objetos.BaseSGB() { ID = fb.ID, Nombre = fb.Nombre }).ToArray();
            }
            catch (Exception x)
            {
                Error error = new Error();
                error.Code = 0;
                error.Message = x.Message;
                throw new WebFaultException<Error>(error, HttpStatusCode.NoContent);
            }
            finally
            {
                bd.Dispose();
            }
        }
    }
}
