/*
 * Exposes per-call web endpoints and a ticket print-file builder over one LINQ to SQL data
 * context. AsignarReimpresionTickets saves a reprint header and its ticket rows in a single
 * transaction. ObtenerEventos lists a user's events sorted by name. PersonalizacionTickets
 * overwrites changed personalization data and passes the change records to the shared
 * DemonioHandler after commit. GenerarArchivo builds one printer text stream for an exchange in
 * three passes over its distinct entry types: it writes each type's image, then every ticket
 * rendered from that type's template by GenerarBoleto, then a closing command per image. It then
 * hands the text to Comun.GenerarArchivoEticket.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.Linq;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Xml.Serialization;
using System.Globalization;
using System.Net.Http;
using System.Net.Http.Headers;
using System.ServiceModel;
using System.ServiceModel.Web;
using HistorialDeCambio = ZALLADOR.Objetos.HistorialDeCambio;

namespace ZALLADOR.Servicios.Montaje
{
    /// <summary>
    /// PerCall means a new instance, and a new call to DemonioHandler.GetInstance for the field
    /// below, is made for every request.
    /// </summary>
    [ServiceContract]
    [System.ServiceModel.Activation.AspNetCompatibilityRequirements(RequirementsMode = System.ServiceModel.Activation.AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbFacturacion
    {
        /// <summary>
        /// Used only by PersonalizacionTickets, and only after its transaction commits, so history
        /// is reported only for changes already saved.
        /// </summary>
        DemonioHandler manejador = DemonioHandler.GetInstance();

        /// <summary>
        /// Returns the new reprint ID on success or 0 on any failure. Callers must treat 0 as
        /// "nothing saved", because the catch swallows the exception.
        /// </summary>
        [WebInvoke(UriTemplate = "AsignarReimpresionTickets", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public int AsignarReimpresionTickets(NameValueCollection nvc)
        {

            ZALLADOR.Model.DatabaseDataContext db = new DatabaseDataContext();
            var Now = Comun.ObtenerFechayHora();
            // The offset is added to the client-supplied Fecha below. The server time in Now is
            // not used for the record.
            TimeSpan offset = Comun.ObtenerOffset();

            db.Connection.Open();
            // The explicit transaction makes the two SubmitChanges calls below commit or roll back
            // together, so a header never stays without its ticket rows.
            db.Transaction = db.Connection.BeginTransaction();
            try
            {
                // A null or key-less collection gives an empty JSON string. If deserialization
                // then fails or yields nothing, the first property access throws and the method
                // returns 0 through the catch.
                var jsonreimpresion = nvc != null && nvc.HasKeys() ? nvc["reimpresion"] : string.Empty;
                var objetoReimpresion = JsonConvert.DeserializeObject<Objetos.Reimpresion>(jsonreimpresion);
                // Fecha is shifted by the server offset, e.g. a client time of 10:00 with an
                // offset of -5:00 is stored as 05:00.
                var reimpresionDB = new Model.Reimpresion
                {
                    AsignadoUsuarioID = objetoReimpresion.AsignadoUsuarioID,
                    Observaciones = objetoReimpresion.Observaciones,
                    UsuarioID = objetoReimpresion.UsuarioID,
                    FacturaID = objetoReimpresion.FacturaID,
                    Fecha = objetoReimpresion.Fecha.Add(offset)
                };

                db.Reimpresions.InsertOnSubmit(reimpresionDB);
                // This first submit is needed so LINQ to SQL fills in reimpresionDB.ID, which each
                // TicketReimpreso row below references.
                db.SubmitChanges();

                // One link row per ticket. Duplicate ticket IDs in the payload produce duplicate
                // rows, and an empty list saves a header with no tickets.
                foreach (var ticket in objetoReimpresion.Tickets)
                {
                    TicketReimpreso ticketRenpreso = new TicketReimpreso()
                    {
                        ReimpresionID = reimpresionDB.ID,
                        TicketID = ticket.ID
                    };
                    db.TicketReimpresos.InsertOnSubmit(ticketRenpreso);
                }
                db.SubmitChanges();
                // Commit happens only after both submits succeed. The ID returned is the generated
                // key of the header row.
                db.Transaction.Commit();
                return reimpresionDB.ID;
            }
            catch
            {
                db.Transaction.Rollback();
                // Every exception, including bad JSON, ends here.
                return 0;
            }
            finally
            {
                // The transaction is cleared before the connection is closed so the context is not
                // left holding a finished transaction when it is disposed.
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }

        /// <summary>
        /// Errors reach the client as WebFaultException&lt;Error&gt; bodies: code 2001 for a
        /// missing parameter and code 0 for any unexpected failure.
        /// </summary>
        [WebGet(UriTemplate = "ObtenerEventos?usuarioID={usuarioID}", ResponseFormat = WebMessageFormat.Json)]
        public Objetos.Evento[] ObtenerEventos(string usuarioID)
        {
            var db = new DatabaseDataContext();
            try
            {
                // Checked before any parsing, so an absent query value yields BadRequest with code
                // 2001.
                if (string.IsNullOrEmpty(usuarioID))
                {
                    Error er = new Error();
                    er.Code = 2001;
                    er.Message = "Faltó definir el parametro\u00A0(usuarioID).";
                    throw new WebFaultException<Error>(er, HttpStatusCode.BadRequest);
                }

                int intUsuarioID = 0;
                try
                {
                    // TryParse does not throw. A non-numeric value like "abc" leaves intUsuarioID
                    // at 0, and the query then runs for user 0.
                    int.TryParse(usuarioID, out intUsuarioID);
                }
                catch
                {
                    Error er = new Error();
                    er.Code = 2002;
                    er.Message = "el parametro\u00A0(usuarioID) tiene un formato errado.";
                    throw new WebFaultException<Error>(er, HttpStatusCode.BadRequest);
                }

                // ToArray runs the stored-procedure result immediately, while the context is still
                // open.
                var evs = db.EventosByUsuarioID(intUsuarioID).ToArray();
                var evlist = new List<Objetos.Evento>();
                foreach (var ev in evs)
                {
                    Objetos.Evento evento = new Objetos.Evento();
                    // ID is nullable in the procedure result. A row with a null ID makes Value
                    // throw, and the request is reported through the generic catch.
                    evento.ID = ev.ID.Value;
                    evento.Nombre = ev.Nombre;
                    evlist.Add(evento);
                }

                // Sorted by name in memory, after mapping, so the database order does not matter.
                return evlist.OrderBy(x => x.Nombre).ToArray();
            }
            catch (WebFaultException<Error>)
            {
                // Rethrown unchanged so the 2001 and 2002 faults are not rewrapped as code 0 by
                // the next catch.
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure is reported with HTTP 204 and the exception message as the
                // error text.
                Error er = new Error();
                er.Code = 0;
                er.Message = ex.Message;
                throw new WebFaultException<Error>(er, HttpStatusCode.NoContent);
            }
            finally
            {
                db.Dispose();
            }
        }

        /// <summary>
        /// The caller supplies and owns the open context. The method only reads TipoEntradas from
        /// it, and it does not use nombreImpresora.
        /// </summary>
        public static void GenerarArchivo(DatabaseDataContext db, Objetos.Canje canje, int usuarioID, string nombreImpresora)
        {
            var ahora = Comun.ObtenerFechayHora();
            // The name combines the current time and the user, e.g. "20240131093015_42.txt" for
            // user 42. The "hh" pattern gives a 12-hour clock hour.
            var nombreArchivo = string.Format("{0}_{1}.txt", ahora.ToString("yyyyMMddhhmmss"), usuarioID);

            var encoding = System.Text.Encoding.Default;
            var ms = new System.IO.MemoryStream();
            var writer = new System.IO.StreamWriter(ms, encoding);

            // Distinct entry types in first-seen order. This order fixes which image index each
            // type gets in all three passes below.
            var tiposEntrada = new List<int>();

            foreach (var boleto in canje.Boletos)
            {
                if (!tiposEntrada.Contains(boleto.TipoentradaID))
                    tiposEntrada.Add(boleto.TipoentradaID);
            }

            Dictionary<string, string> parametros = new Dictionary<string, string>();
            // Image slots start at 5 and advance by one per entry type, whether or not that type
            // has an image. For types [7, 3], type 7 uses slot 5 and type 3 uses slot 6.
            var indexImagen = 5;

            Dictionary<int, Objetos.FormatoBoleto> dicFormatoBoleto = new Dictionary<int, Objetos.FormatoBoleto>();
            foreach (var tipoEntradaID in tiposEntrada)
            {
                parametros.Clear();
                parametros.Add("tipoEntradaID", tipoEntradaID.ToString());
                // First throws if the entry type no longer exists, and that aborts the whole file.
                // Images come back as base64 and are decoded again just below.
                var fb = db.TipoEntradas.Where(te => te.ID == tipoEntradaID).Select(te => new Objetos.FormatoBoleto
                {
                    ID = te.FormatoBoleto.ID,
                    Nombre = te.FormatoBoleto.Nombre,
                    Boca = te.FormatoBoleto.Boca,
                    Datamax = te.FormatoBoleto.Datamax,
                    ImagenBoca = te.FormatoBoleto.ImagenBoca == null ? null : Convert.ToBase64String(te.FormatoBoleto.ImagenBoca.ToArray()),
                    ImagenDatamax = te.FormatoBoleto.ImagenDatamax == null ? null : Convert.ToBase64String(te.FormatoBoleto.ImagenDatamax.ToArray()),
                }).First();
                dicFormatoBoleto.Add(tipoEntradaID, fb);


                if (fb.ImagenBoca != null)
                {
                    writer.Write(string.Format("<ID{0}>", indexImagen));
                    var binary = Convert.FromBase64String(fb.ImagenBoca);
                    // The raw bytes are turned into text with the same encoding the writer uses,
                    // prefixed by their byte length and wrapped in escape characters (char 27).
                    writer.Write("\u001b" + string.Format("<pcx><G{0}>{1}", binary.Length, encoding.GetString(binary)) + "\u001b");
                }
                indexImagen++;
            }

            // Reset so tickets get the same slot number their type's image was stored under in the
            // first pass.
            indexImagen = 5;
            foreach (var tipoEntradaID in tiposEntrada)
            {
                // Every type was added to the dictionary in the first pass, so this lookup always
                // finds it.
                var formatoBoleto = dicFormatoBoleto.Where(x => x.Key == tipoEntradaID).First().Value;

                foreach (var boleto in canje.Boletos)
                {
                    if (boleto.TipoentradaID == tipoEntradaID)
                        writer.Write(GenerarBoleto(canje, boleto.TicketID, formatoBoleto.Boca, indexImagen, usuarioID));
                }

                indexImagen++;
            }

            // Third pass: for each type that defined an image, writes its ID followed by the
            // closing command, in the same slot order.
            indexImagen = 5;
            foreach (var tipoEntradaID in tiposEntrada)
            {
                var formatoBoleto = dicFormatoBoleto.Where(x => x.Key == tipoEntradaID).First().Value;
                if (formatoBoleto.ImagenBoca != null)
                {
                    writer.Write(string.Format("<ID{0}>", indexImagen));
                    writer.Write("<DF8>");
                }

                indexImagen++;
            }

            // Closing the writer flushes buffered text into the memory stream before the stream is
            // read.
            writer.Close();

            var bytearray = ms.ToArray();
            ms.Dispose();
            writer.Dispose();

            // The stream bytes are decoded back to a string with the same Default encoding and
            // passed to Comun.GenerarArchivoEticket together with the file name.
            Comun.GenerarArchivoEticket(nombreArchivo, encoding.GetString(ms.ToArray()));
        }

        /// <summary>
        /// Fills one ticket's printer template. The template is cut at '$' into segments, and in
        /// each segment only the first placeholder found in the else-if chain is replaced. Most
        /// text placeholders blank their whole segment when the value is missing.
        /// </summary>
        private static string GenerarBoleto(Objetos.Canje canje, int ticketID, string formato, int indexImagen, int usuarioID)
        {
            // Looks the ticket up again by ID. With duplicate TicketIDs, the first matching
            // ticket's data is used for each of them.
            var boleto = canje.Boletos.Where(x => x.TicketID == ticketID).First();

            // The Decimales flag sets currency precision: 1234.56 prints as "$1,234.56" with C2
            // and "$1,235" with C0 under en-us.
            var culturaPrecio = boleto.DatosAuxiliares.Decimales ? "C2" : "C0";

            // Replaces the literal text "<STX>" with control character 2 before splitting, so the
            // control character stays inside its segment.
            var formato_QR = formato.Replace("<STX>", ((char)2).ToString());
            try
            {
                // '$' only separates segments. It is dropped by the split, and the segments are
                // concatenated back with nothing between them.
                var partes = formato_QR.Split(new[] { '$' });
                // Literal "<CR>" markers are removed from every segment, not turned into control
                // characters.
                partes = partes.Select(x => x.Replace("<CR>", "")).ToArray();

                var fb = new List<string>();
                foreach (var linea in partes)
                {
                    var tmp = linea;
                    // The order of the chain matters: longer names such as @PRECIOREF and
                    // @CEDULACLIENTE are tested before @PRECIO and @CEDULA, which they contain.
                    if (tmp.Contains("@EVENTO"))
                    {
                        tmp = (!string.IsNullOrEmpty(boleto.DatosAuxiliares.EventoNombre)) ? tmp.Replace("@EVENTO", RemoverCaracteresEspeciales(boleto.DatosAuxiliares.EventoNombre.ToUpper())) : string.Empty;
                    }
                    else if (tmp.Contains("@SALA"))
                    {
                        tmp = (!string.IsNullOrEmpty(boleto.DatosAuxiliares.SalaNombre)) ? tmp.Replace("@SALA", RemoverCaracteresEspeciales(boleto.DatosAuxiliares.SalaNombre)) : string.Empty;
                    }
                    else if (tmp.Contains("@ZONA"))
                    {
                        tmp = (!string.IsNullOrEmpty(boleto.DatosAuxiliares.ZonaNombre)) ? tmp.Replace("@ZONA", RemoverCaracteresEspeciales(boleto.DatosAuxiliares.ZonaNombre)) : string.Empty;
                    }
                    else if (tmp.Contains("@FECHA"))
                    {
                        // A nonempty FuncionNombreOpcional replaces the date with that text.
                        // Otherwise the show date is converted to the ticket's time zone and
                        // printed as MM/dd/yyyy.
                        tmp = tmp.Replace("@FECHA",
                             (!string.IsNullOrEmpty(boleto.DatosAuxiliares.FuncionNombreOpcional)) ? RemoverCaracteresEspeciales(boleto.DatosAuxiliares.FuncionNombreOpcional) : Comun.DateTimeWithZone(boleto.DatosAuxiliares.FuncionFecha, TimeZoneInfo.FindSystemTimeZoneById(boleto.DatosAuxiliares.timeZoneNombre)).ToString("MM/dd/yyyy")
                             );
                    }
                    else if (tmp.Contains("@HORA"))
                    {
                        // Unlike most placeholders, a missing time does not drop the segment:
                        // @HORA becomes empty whenever the optional show name is set, and the rest
                        // of the segment is kept.
                        tmp = tmp.Replace("@HORA",
                             (!string.IsNullOrEmpty(boleto.DatosAuxiliares.FuncionNombreOpcional)) ? string.Empty : Comun.DateTimeWithZone(boleto.DatosAuxiliares.FuncionFecha, TimeZoneInfo.FindSystemTimeZoneById(boleto.DatosAuxiliares.timeZoneNombre)).ToShortTimeString()
                             );
                    }
                    else if (tmp.Contains("@FUNEXTRA"))
                    {
                        tmp = (!string.IsNullOrEmpty(boleto.DatosAuxiliares.FuncionExtra)) ? tmp.Replace("@FUNEXTRA", RemoverCaracteresEspeciales(boleto.DatosAuxiliares.FuncionExtra)) : string.Empty;
                    }
                    else if (tmp.Contains("@ENTRADA"))
                    {
                        tmp = (!string.IsNullOrEmpty(boleto.DatosAuxiliares.TipoEntradaNombre)) ? tmp.Replace("@ENTRADA", RemoverCaracteresEspeciales(boleto.DatosAuxiliares.TipoEntradaNombre.ToUpper())) : string.Empty;
                    }
                    else if (tmp.Contains("@CODIGOBARRA"))
                    {
                        // The barcode is inserted unaltered here, while @QR below trims it first.
                        tmp = (!string.IsNullOrEmpty(boleto.Barcode)) ? tmp.Replace("@CODIGOBARRA", boleto.Barcode) : string.Empty;
                    }
                    else if (tmp.Contains("@NUMFUN"))
                    {
                        // Always replaced. There is no empty check, so a segment with @NUMFUN is
                        // never dropped.
                        tmp = tmp.Replace("@NUMFUN", boleto.DatosAuxiliares.FuncionNumero.ToString());
                    }
                    else if (tmp.Contains("@PRECIOREF"))
                    {
                        // The reference price is always formatted with the en-us culture, whatever
                        // the ticket's currency, unlike @PRECIO below.
                        var _precioRef = boleto.PrecioRef;

                        var _precioRef2 = string.Format("{0}", _precioRef.ToString(culturaPrecio, System.Globalization.CultureInfo.CreateSpecificCulture("en-us")));

                        tmp = tmp.Replace("@PRECIOREF", _precioRef2);
                    }
                    else if (tmp.Contains("@PRECIO"))
                    {
                        // The culture comes from Comun.TryGetCurrencyCulture for the ticket's ISO
                        // value, so the symbol and separators follow the ticket's currency.
                        tmp = tmp.Replace("@PRECIO", string.Format("{0}", boleto.PrecioBase.ToString(culturaPrecio, System.Globalization.CultureInfo.CreateSpecificCulture(Comun.TryGetCurrencyCulture(boleto.DatosAuxiliares.Iso, "")))));
                    }
                    else if (tmp.Contains("@IMAGEN"))
                    {
                        // Points to the image stored under the same slot number by
                        // GenerarArchivo's first pass, e.g. slot 6 gives "<LD6>".
                        tmp = tmp.Replace("@IMAGEN", string.Format("<LD{0}>", indexImagen));
                    }
                    else if (tmp.Contains("@QR"))
                    {
                        // Barcode "  ABC123 " becomes "TM: TIABC123". A null barcode throws here,
                        // and the exception propagates to GenerarArchivo.
                        tmp = tmp.Replace("@QR", string.Format("TM: TI{0}", boleto.Barcode.Trim()));
                    }
                    else if (tmp.Contains("@COMISION"))
                    {
                        tmp = tmp.Replace("@COMISION", string.Format("{0}", boleto.Comision.ToString(culturaPrecio, System.Globalization.CultureInfo.CreateSpecificCulture(Comun.TryGetCurrencyCulture(boleto.DatosAuxiliares.Iso, "")))));
                    }
                    else if (tmp.Contains("@SUBTOTAL"))
                    {
                        var subtotal = boleto.PrecioBase;
                        tmp = tmp.Replace("@SUBTOTAL", string.Format("{0}", subtotal.ToString(culturaPrecio, System.Globalization.CultureInfo.CreateSpecificCulture(Comun.TryGetCurrencyCulture(boleto.DatosAuxiliares.Iso, "")))));
                    }
                    else if (tmp.Contains("@TOTAL"))
                    {
                        // Total is base price plus commission, e.g. 100 + 15 = 115, formatted in
                        // the ticket currency.
                        var total = boleto.PrecioBase + boleto.Comision;
                        tmp = tmp.Replace("@TOTAL", string.Format("{0}", total.ToString(culturaPrecio, System.Globalization.CultureInfo.CreateSpecificCulture(Comun.TryGetCurrencyCulture(boleto.DatosAuxiliares.Iso, "")))));
                    }
                    else if (tmp.Contains("@PRODUCTORANOMBRE"))
                    {
                        tmp = tmp.Replace("@PRODUCTORANOMBRE", string.Format("{0}", (!string.IsNullOrEmpty(boleto.DatosAuxiliares.ProductoraNombre) ? boleto.DatosAuxiliares.ProductoraNombre : string.Empty)));
                    }
                    else if (tmp.Contains("@PRODUCTORAIDENTIFICADOR"))
                    {
                        tmp = tmp.Replace("@PRODUCTORAIDENTIFICADOR", string.Format("{0}", (!string.IsNullOrEmpty(boleto.DatosAuxiliares.ProductoraIdentificador) ? boleto.DatosAuxiliares.ProductoraIdentificador : string.Empty)));
                    }
                    else if (tmp.Contains("@SECCION"))
                    {
                        tmp = (!string.IsNullOrEmpty(boleto.DatosAuxiliares.SeccionNombre)) ? tmp.Replace("@SECCION", boleto.DatosAuxiliares.SeccionNombre) : string.Empty;
                    }
                    else if (tmp.Contains("@PUERTA"))
                    {
                        tmp = (!string.IsNullOrEmpty(boleto.DatosAuxiliares.Puerta)) ? tmp.Replace("@PUERTA", boleto.DatosAuxiliares.Puerta) : string.Empty;
                    }
                    else if (tmp.Contains("@FILA"))
                    {
                        // Row text gets ñ/Ñ replaced by '%' and '$' removed, a different treatment
                        // from RemoverCaracteresEspeciales.
                        tmp = (!string.IsNullOrEmpty(boleto.PuestoFila)) ? tmp.Replace("@FILA", boleto.PuestoFila.Replace("ñ", "%").Replace("Ñ", "%").Replace("$", "")) : string.Empty;
                    }
                    else if (tmp.Contains("@ASIENTO"))
                    {
                        tmp = (!string.IsNullOrEmpty(boleto.PuestoNumero)) ? tmp.Replace("@ASIENTO", boleto.PuestoNumero) : string.Empty;
                    }
                    else if (tmp.Contains("@NOMBRE"))
                    {
                        // Name and order number come from the exchange's web purchase. Without
                        // one, the segment is dropped.
                        tmp = (canje.CompraWeb != null) ? tmp.Replace("@NOMBRE", canje.CompraWeb.Tarjetahabiente) : string.Empty;
                    }
                    else if (tmp.Contains("@ORDEN"))
                    {
                        tmp = (canje.CompraWeb != null) ? tmp.Replace("@ORDEN", canje.CompraWeb.Orden) : string.Empty;
                    }
                    else if (tmp.Contains("@CEDULACLIENTE"))
                    {
                        // Only null drops the segment. An empty string replaces the placeholder
                        // with nothing and keeps the rest.
                        tmp = (boleto.CedulaCliente != null) ? tmp.Replace("@CEDULACLIENTE", boleto.CedulaCliente) : string.Empty;
                    }
                    else if (tmp.Contains("@CEDULA"))
                    {
                        tmp = (boleto.CedulaCliente != null) ? tmp.Replace("@CEDULA", boleto.CedulaCliente) : string.Empty;
                    }
                    else if (tmp.Contains("@RECINTO"))
                    {
                        tmp = (!string.IsNullOrEmpty(boleto.DatosAuxiliares.RecintoNombre)) ? tmp.Replace("@RECINTO", boleto.DatosAuxiliares.RecintoNombre) : string.Empty;
                    }
                    else if (tmp.Contains("@VENTA"))
                    {
                        // Sale time in the ticket's time zone followed by the user, e.g.
                        // "31/01/2024 09:30:AM U42".
                        tmp = tmp.Replace("@VENTA", string.Format("{0} U{1}", Comun.DateTimeWithZone(canje.FechaCanje, TimeZoneInfo.FindSystemTimeZoneById(boleto.DatosAuxiliares.timeZoneNombre)).ToString("dd/MM/yyyy hh:mm:tt"), usuarioID));
                    }
                    else if (tmp.Contains("@MONTOIVA"))
                    {
                        var montoiva = boleto.MontoIva;
                        var _montoiva = string.Format("{0}", montoiva.ToString(culturaPrecio, System.Globalization.CultureInfo.CreateSpecificCulture(Comun.TryGetCurrencyCulture(boleto.DatosAuxiliares.Iso, ""))));
                        tmp = tmp.Replace("@MONTOIVA", _montoiva);
                    }
                    else if (tmp.Contains("@MONTOMUNICIPAL"))
                    {
                        var montomunicipa = boleto.MontoImpuestoMunicipal;
                        var _montomunicipal = string.Format("{0}", montomunicipa.ToString(culturaPrecio, System.Globalization.CultureInfo.CreateSpecificCulture(Comun.TryGetCurrencyCulture(boleto.DatosAuxiliares.Iso, ""))));
                        tmp = tmp.Replace("@MONTOMUNICIPAL", _montomunicipal);
                    }
                    // Segments are added even when empty, but empty ones add nothing to the
                    // concatenated result.
                    fb.Add(tmp);
                }
                formato_QR = string.Concat(fb.ToArray());
            }
            catch (Exception ex)
            {
                throw;
            }
            return formato_QR;
        }

        /// <summary>
        /// Maps Spanish accented vowels and Ñ/ñ to plain letters, e.g. "Canción Año" becomes
        /// "Cancion Ano". Other characters, such as ü, pass through unchanged.
        /// </summary>
        private static string RemoverCaracteresEspeciales(string str)
        {
            var aux = str.Replace('Ñ', 'N').Replace('ñ', 'n').Replace('Á', 'A').Replace('á', 'a');
            aux = aux.Replace('É', 'E').Replace('é', 'e').Replace('Í', 'I').Replace('í', 'i');
            aux = aux.Replace('Ó', 'O').Replace('ó', 'o').Replace('Ú', 'U').Replace('ú', 'u');
            return aux;
        }

        /// <summary>
        /// Returns the input array whether or not anything changed. Any failure returns a single
        /// element with Error set and the exception message.
        /// </summary>
        [WebInvoke(UriTemplate = "EditarDatosNominal", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        public PersonalizacionTicket[] PersonalizacionTickets(NameValueCollection nvc)
        {
            // A missing or empty value is rejected with BadRequest before any database work is
            // done.
            var Personalizacion = nvc != null && nvc.HasKeys() ? nvc["Personalizacion"] : string.Empty;

            if (string.IsNullOrEmpty(Personalizacion))
            {
                Error er = new Error();
                er.Code = 2001;
                er.Message = "Faltó definir el parametro\u00A0(Personalizacion).";
                throw new WebFaultException<Error>(er, HttpStatusCode.BadRequest);
            }
            // Deserialization happens outside the try, so malformed JSON escapes as an ordinary
            // exception instead of the error element below.
            var Transpersonalizacion = JsonConvert.DeserializeObject<PersonalizacionTicket[]>(Personalizacion);

            var db = new DatabaseDataContext();
            List<Objetos.HistorialDeCambio> listHistorialdeCambios = new List<HistorialDeCambio>();

            var ahora = Comun.ObtenerFechayHora();
            try
            {
                db.Connection.Open();
                db.Transaction = db.Connection.BeginTransaction();
                // Only rows whose IDs appear in the payload are loaded. Payload IDs with no
                // matching row are ignored silently.
                var TicketDBs = db.TicketPersonalizados.Where(p => Transpersonalizacion.Select(x => x.ID).ToList().Contains(p.ID)).ToList();
                foreach (var ticketPersonalizado_o in TicketDBs)
                {
                    // With duplicate IDs in the payload, the first entry wins.
                    var registroNuevo = Transpersonalizacion.Where(x => x.ID == ticketPersonalizado_o.ID).FirstOrDefault();
                    if (registroNuevo != null && registroNuevo.ID > 0)
                    {
                        // Only real changes produce a history record. Equal values leave both the
                        // row and the history untouched.
                        if (registroNuevo.Dato != ticketPersonalizado_o.Dato)
                        {
                            var hiscambio = new HistorialDeCambio
                            {
                                DatoNuevo = registroNuevo.Dato,
                                Campo = "Dato",
                                DatoAnterior = ticketPersonalizado_o.Dato,
                                Fecha = ahora,
                                StatusID = 19,
                                Tabla = "TicketPersonalizado",
                                TablaRegistrioID = registroNuevo.ID,
                                UsuarioID = registroNuevo.UsuarioID
                            };
                            listHistorialdeCambios.Add(hiscambio);
                            ticketPersonalizado_o.Dato = registroNuevo.Dato;
                        }
                    }
                }

                // SubmitChanges and Commit run only when at least one value changed. With no
                // changes, nothing is written and the history handler is not called.
                if (listHistorialdeCambios.Count() > 0)
                {
                    db.SubmitChanges();
                    db.Transaction.Commit();
                    manejador.HistoriaDeCambios(listHistorialdeCambios.ToArray());
                }

                // The payload is echoed back unmodified. It does not reflect which rows were
                // actually found or changed.
                return Transpersonalizacion;
            }
            catch (Exception ex)
            {
                db.Transaction.Rollback();
                // On failure the transaction is rolled back and the single error element carries
                // the message for the caller.
                return (new List<PersonalizacionTicket>() { new PersonalizacionTicket() { Error = true, MensajeError = ex.Message } }).ToArray();
            }
            finally
            {
                // Cleanup runs on every path, including the path with no changes where the
                // transaction was never committed.
                db.Transaction = null;
                db.Connection.Close();
                db.Dispose();
            }
        }
    }
}
