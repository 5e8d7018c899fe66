/*
 * Builds the printer spool file for an exchange and fills in ticket templates.
 * GenerarArchivoMultiplesFacturas groups the exchange's tickets by ticket type and loads each
 * type's FormatoBoleto once. It writes an optional logo block, then one rendered ticket per
 * Boleto, then a closing logo command, all into a memory buffer that is finally written to a .txt
 * file under the "remoteTicketsStorage" folder. GenerarBoleto renders one ticket by filling '@'
 * placeholders from the Boleto, the Canje and the first Factura. The remaining members convert
 * model tickets and payments into the Objetos types and compare RPSGB functions by ID.
 */
using ZALLADOR.Model;
using ZALLADOR.Objetos;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Boleto = ZALLADOR.Objetos.Boleto;
using Canje = ZALLADOR.Objetos.Canje;
using DatosAuxiliares = ZALLADOR.Objetos.DatosAuxiliares;
using Distribucion = ZALLADOR.Objetos.Distribucion;
using Factura = ZALLADOR.Objetos.Factura;
using FormatoBoleto = ZALLADOR.Objetos.FormatoBoleto;
using Pago = ZALLADOR.Objetos.Pago;
using Ticket = ZALLADOR.Model.Ticket;
using Path = System.IO.Path;

namespace ZALLADOR.Servicios.Montaje
{
    public partial class SgbTaquillaWeb
    {
        /// <summary>
        /// Only factura[0] is read, so the array must hold at least one element. Every Boleto in
        /// canje.Boletos must have a TipoentradaID that exists in db.TipoEntradas.
        /// </summary>
        private void GenerarArchivoMultiplesFacturas(DatabaseDataContext db, Canje canje, Factura[] factura, string nombreImpresora)
        {
            var time = Comun.ObtenerFechayHora();
            var urlStorageImpreora = System.Configuration.ConfigurationManager.AppSettings["remoteTicketsStorage"];
            // The setting is joined to the file name with no separator added, so it must end with
            // a directory separator. The name has the form
            // {storage}{facturaID}-{timestamp}_{userID}.txt. "hh" is the 12-hour clock, so a time
            // of 14:05:09 is written as 020509.
            string filePath = string.Format("{0}{1}-{2}_{3}.txt", urlStorageImpreora, factura[0].ID, time.ToString("yyyyMMddhhmmss"), factura[0].UsuarioID);
            var path = urlStorageImpreora;

            // With a setting that ends in a separator, GetDirectoryName returns that folder
            // itself, so it is the folder that gets created.
            if (!Directory.Exists(Path.GetDirectoryName(path))) Directory.CreateDirectory(Path.GetDirectoryName(path));
            // A spool file with the same name is removed first. FileMode.Create further down would
            // also overwrite it.
            if (File.Exists(filePath)) File.Delete(filePath);

            // The logo bytes are turned into a string and written back through this same encoding,
            // so both steps must use one encoding.
            var enc = System.Text.Encoding.Default;

            // The whole spool is assembled in memory and only reaches disk at the end. A failure
            // part-way through leaves no partial file behind.
            MemoryStream ms = new MemoryStream();
            StreamWriter sw = new StreamWriter(ms, enc);
            var tiposEntrada = new List<int>();
            // Ticket types are collected without duplicates and in first-seen order. That order
            // fixes both the printing order and the slot number given to each type.
            foreach (var boleto in canje.Boletos)
            {
                if (!tiposEntrada.Contains(boleto.TipoentradaID))
                    tiposEntrada.Add(boleto.TipoentradaID);
            }

            var sendVars = new Dictionary<string, string>();
            // Slot numbers start at 5 and go up by one per ticket type, in the order of
            // tiposEntrada. The second and third loops reset to 5, so each type keeps the same
            // slot in all three passes.
            var imageIndex = 5;
            var formatoBoletoDict = new Dictionary<int, FormatoBoleto>();
            foreach (var tipoEntradaID in tiposEntrada)
            {
                sendVars.Clear();
                sendVars.Add("tipoEntradaID", tipoEntradaID.ToString());

                // First() throws if no TipoEntrada has this ID. The two images are carried as
                // Base64 strings inside FormatoBoleto.
                var result2 = (from te in db.TipoEntradas
                               where te.ID == tipoEntradaID
                               select new FormatoBoleto()
                               {
                                   Boca = te.FormatoBoleto.Boca,
                                   Datamax = te.FormatoBoleto.Datamax,
                                   ID = te.FormatoBoleto.ID,
                                   ImagenBoca = te.FormatoBoleto.ImagenBoca == null ? null : Convert.ToBase64String(te.FormatoBoleto.ImagenBoca.ToArray()),
                                   ImagenDatamax = te.FormatoBoleto.ImagenDatamax == null ? null : Convert.ToBase64String(te.FormatoBoleto.ImagenDatamax.ToArray()),
                                   Nombre = te.FormatoBoleto.Nombre
                               }).First();

                // Add throws on a duplicate key; tiposEntrada has none, so each type is loaded
                // exactly once.
                formatoBoletoDict.Add(tipoEntradaID, result2);
                // Only the first ticket type's logo is sent, into slot 5; each type has its own slot,
                // so the logos of later types are loaded but never uploaded.
                if (result2.ImagenBoca != null && imageIndex == 5)
                {
                    sw.Write(string.Format("<ID{0}>", imageIndex));
                    var b = Convert.FromBase64String(result2.ImagenBoca);
                    // The block is wrapped in ESC (0x1B) characters. The length given is the
                    // decoded byte count, e.g. a 2048-byte image writes "<G2048>" before its data.
                    sw.Write("\u001B" + string.Format("<pcx><G{0}>{1}", b.Length, enc.GetString(b)) + "\u001B");
                }
                imageIndex++;
            }

            imageIndex = 5;

            foreach (var tipoEntradaID in tiposEntrada)
            {
                // Equivalent to formatoBoletoDict[tipoEntradaID]; the key always exists because
                // the dictionary was filled from the same list.
                var formatoBoleto = formatoBoletoDict.Where(x => x.Key == tipoEntradaID).First().Value;
                var currentBoletos = canje.Boletos;
                foreach (var boleto in currentBoletos)
                {
                    // Tickets print grouped by type, and within a type in their order in
                    // canje.Boletos. Each ticket gets its type's slot number for the @IMAGEN
                    // placeholder and the Boca template of its format.
                    if (boleto.TipoentradaID == tipoEntradaID)
                        sw.Write(GenerarBoleto(canje, boleto.TicketID, formatoBoleto.Boca, imageIndex, factura[0].UsuarioID, factura[0], boleto));
                }
                imageIndex++;
            }

            imageIndex = 5;

            foreach (var tipoEntradaID in tiposEntrada)
            {
                var formatoBoleto = formatoBoletoDict.Where(x => x.Key == tipoEntradaID).First().Value;
                // Same test as in the first loop, so the closing commands are written only when
                // the opening block for slot 5 was written.
                if (formatoBoleto.ImagenBoca != null && imageIndex == 5)
                {
                    sw.Write(string.Format("<ID{0}>", imageIndex));
                    sw.Write("<DF8>");
                }
                imageIndex++;
            }

            // Closing the writer flushes its buffer into ms. ToArray still works on a closed
            // MemoryStream, so the bytes are read after the close.
            sw.Close();
            var arrImage = ms.ToArray();
            ms.Dispose();
            sw.Dispose();

            // FileMode.Create creates the file or truncates an existing one, then the whole buffer
            // is written in a single call.
            FileStream s2 = new FileStream(filePath, FileMode.Create, FileAccess.Write);
            s2.Write(arrImage, 0, arrImage.Length);
            s2.Close();
            s2.Dispose();
            return;
        }

        private static string GenerarBoleto(Canje canje, int ticketID, string formato, int indexImagen, int usuarioID, Factura factura, Boleto boleto)
        {
            // "C2" gives currency with two decimals and "C0" with none. For example, 1234.56 under
            // en-US becomes "$1,234.56" or "$1,235".
            var formatDecimal = boleto.DatosAuxiliares.Decimales ? "C2" : "C0";
            // The literal text "<STX>" in the template becomes the single control character 0x02.
            formato = formato.Replace("<STX>", '\u0002'.ToString());

            try
            {
                string[] lines = formato.Split(new char[] { '$' });
                lines = lines.Select(x => x.Replace("<CR>", "")).ToArray();
                List<string> data = new List<string>();
                foreach (string item in lines)
                {
                    var aux = item;

                    if (aux.Contains("@EVENTO"))
                    {
                        // For most text fields an empty value blanks the whole segment, not just
                        // the placeholder, so any label text sharing that segment disappears too.
                        aux = !string.IsNullOrEmpty(boleto.DatosAuxiliares.EventoNombre) ? aux.Replace("@EVENTO", RemoverCaracteresEspeciales(boleto.DatosAuxiliares.EventoNombre.ToUpper())) : string.Empty;
                    }
                    else if (aux.Contains("@SALA"))
                    {
                        aux = !string.IsNullOrEmpty(boleto.DatosAuxiliares.SalaNombre) ? aux.Replace("@SALA", RemoverCaracteresEspeciales(boleto.DatosAuxiliares.SalaNombre)) : string.Empty;
                    }
                    else if (aux.Contains("@ZONA"))
                    {
                        aux = !string.IsNullOrEmpty(boleto.DatosAuxiliares.ZonaNombre) ? aux.Replace("@ZONA", RemoverCaracteresEspeciales(boleto.DatosAuxiliares.ZonaNombre)) : string.Empty;
                    }
                    else if (aux.Contains("@FECHA"))
                    {
                        string nombreFunc = string.Empty;

                        // An optional function name takes the place of the date. In that case
                        // @HORA below is filled with an empty string, while the rest of its
                        // segment is kept.
                        if (!string.IsNullOrEmpty(boleto.DatosAuxiliares.FuncionNombreOpcional))
                        {
                            nombreFunc = RemoverCaracteresEspeciales(boleto.DatosAuxiliares.FuncionNombreOpcional);
                        }
                        else
                        {
                            // FindSystemTimeZoneById throws when timeZoneNombre is not a known
                            // zone ID. "d" is the short date pattern of the culture named by
                            // Comun.TryGetCurrencyCulture.
                            nombreFunc = Comun.DateTimeWithZone(boleto.DatosAuxiliares.FuncionFecha, TimeZoneInfo.FindSystemTimeZoneById(boleto.DatosAuxiliares.timeZoneNombre)).ToString("d", CultureInfo.CreateSpecificCulture(Comun.TryGetCurrencyCulture(boleto.DatosAuxiliares.Iso, "")));
                        }

                        aux = aux.Replace("@FECHA", nombreFunc);
                    }
                    else if (aux.Contains("@HORA"))
                    {
                        var horaFunc = string.Empty;
                        if (string.IsNullOrEmpty(boleto.DatosAuxiliares.FuncionNombreOpcional)) horaFunc = Comun.DateTimeWithZone(boleto.DatosAuxiliares.FuncionFecha, TimeZoneInfo.FindSystemTimeZoneById(boleto.DatosAuxiliares.timeZoneNombre)).ToString("t", CultureInfo.CreateSpecificCulture(Comun.TryGetCurrencyCulture(boleto.DatosAuxiliares.Iso, "")));

                        aux = aux.Replace("@HORA", horaFunc);
                    }
                    else if (aux.Contains("@FUNEXTRA"))
                    {
                        aux = !string.IsNullOrEmpty(boleto.DatosAuxiliares.FuncionExtra) ? aux.Replace("@FUNEXTRA", RemoverCaracteresEspeciales(boleto.DatosAuxiliares.FuncionExtra)) : string.Empty;
                    }
                    else if (aux.Contains("@ENTRADA"))
                    {
                        aux = !string.IsNullOrEmpty(boleto.DatosAuxiliares.TipoEntradaNombre) ? aux.Replace("@ENTRADA", RemoverCaracteresEspeciales(boleto.DatosAuxiliares.TipoEntradaNombre.ToUpper())) : string.Empty;
                    }
                    else if (aux.Contains("@CODIGOBARRA"))
                    {
                        aux = !string.IsNullOrEmpty(boleto.Barcode) ? aux.Replace("@CODIGOBARRA", boleto.Barcode) : string.Empty;
                    }
                    else if (aux.Contains("@NUMFUN"))
                    {
                        aux = aux.Replace("@NUMFUN", boleto.DatosAuxiliares.FuncionNumero.ToString());
                    }
                    else if (aux.Contains("@PRECIOREF"))
                    {
                        var precioRef = boleto.PrecioRef;
                        // The reference price is always formatted in en-US, unlike the other
                        // amounts, which use the culture derived from Iso.
                        var precioRefConFormato = string.Format("{0}", precioRef.ToString(formatDecimal, CultureInfo.CreateSpecificCulture("en-us")));
                        aux = aux.Replace("@PRECIOREF", precioRefConFormato);
                    }
                    else if (aux.Contains("@PRECIO"))
                    {
                        var montoConFormato = string.Format("{0}", boleto.PrecioBase.ToString(formatDecimal, CultureInfo.CreateSpecificCulture(Comun.TryGetCurrencyCulture(boleto.DatosAuxiliares.Iso, ""))));
                        aux = aux.Replace("@PRECIO", montoConFormato);
                    }
                    else if (aux.Contains("@IMAGEN"))
                    {
                        // Points the ticket at the image slot given by the caller, e.g.
                        // indexImagen 5 writes "<LD5>".
                        aux = aux.Replace("@IMAGEN", string.Format("<LD{0}>", indexImagen));
                    }
                    else if (aux.Contains("@QR"))
                    {
                        // Unlike @CODIGOBARRA, this branch calls Trim without a null check, so
                        // Barcode must be non-null here.
                        aux = aux.Replace("@QR", string.Format("TM: TI{0}", boleto.Barcode.Trim()));
                    }
                    else if (aux.Contains("@COMISION"))
                    {
                        var montoConFormato = string.Format("{0}", boleto.Comision.ToString(formatDecimal, CultureInfo.CreateSpecificCulture(Comun.TryGetCurrencyCulture(boleto.DatosAuxiliares.Iso, ""))));
                        aux = aux.Replace("@COMISION", montoConFormato);
                    }
                    else if (aux.Contains("@SUBTOTAL"))
                    {
                        // @SUBTOTAL prints the same value as @PRECIO, PrecioBase without the
                        // commission.
                        var monto = boleto.PrecioBase;
                        var montoConFormato = string.Format("{0}", monto.ToString(formatDecimal, CultureInfo.CreateSpecificCulture(Comun.TryGetCurrencyCulture(boleto.DatosAuxiliares.Iso, ""))));
                        aux = aux.Replace("@SUBTOTAL", montoConFormato);
                    }
                    else if (aux.Contains("@TOTAL"))
                    {
                        // For example, PrecioBase 100 plus Comision 15 prints as 115 in the chosen
                        // currency format.
                        var monto = boleto.PrecioBase + boleto.Comision;
                        var montoConFormato = string.Format("{0}", monto.ToString(formatDecimal, CultureInfo.CreateSpecificCulture(Comun.TryGetCurrencyCulture(boleto.DatosAuxiliares.Iso, ""))));
                        aux = aux.Replace("@TOTAL", montoConFormato);
                    }
                    else if (aux.Contains("@PRODUCTORANOMBRE"))
                    {
                        aux = aux.Replace("@PRODUCTORANOMBRE", string.Format("{0}", !string.IsNullOrEmpty(boleto.DatosAuxiliares.ProductoraNombre) ? boleto.DatosAuxiliares.ProductoraNombre : string.Empty));
                    }
                    else if (aux.Contains("@RUT"))
                    {
                        aux = aux.Replace("@RUT", string.Format("{0}", !string.IsNullOrEmpty(boleto.DatosAuxiliares.ProductoraIdentificador) ? boleto.DatosAuxiliares.ProductoraIdentificador : string.Empty));
                    }
                    else if (aux.Contains("@SECCION"))
                    {
                        aux = !string.IsNullOrEmpty(boleto.DatosAuxiliares.SeccionNombre) ? aux.Replace("@SECCION", boleto.DatosAuxiliares.SeccionNombre) : string.Empty;
                    }
                    else if (aux.Contains("@PUERTA"))
                    {
                        aux = !string.IsNullOrEmpty(boleto.DatosAuxiliares.Puerta) ? aux.Replace("@PUERTA", boleto.DatosAuxiliares.Puerta) : string.Empty;
                    }
                    else if (aux.Contains("@FILA"))
                    {
                        // In the row value ñ and Ñ become '%' rather than N, and any '$' is
                        // removed.
                        aux = !string.IsNullOrEmpty(boleto.PuestoFila) ? aux.Replace("@FILA", boleto.PuestoFila.Replace("ñ", "%").Replace("Ñ", "%").Replace("$", "")) : string.Empty;
                    }
                    else if (aux.Contains("@ASIENTO"))
                    {
                        aux = !string.IsNullOrEmpty(boleto.PuestoNumero) ? aux.Replace("@ASIENTO", boleto.PuestoNumero) : string.Empty;
                    }
                    else if (aux.Contains("@NOMBREFACTURA"))
                    {
                        aux = (boleto != null && !string.IsNullOrEmpty(boleto.DatosAuxiliares.NombreCliente)) ? aux.Replace("@NOMBREFACTURA", boleto.DatosAuxiliares.NombreCliente) : string.Empty;
                    }
                    else if (aux.Contains("@EMAILFACTURA"))
                    {
                        aux = (boleto != null && !string.IsNullOrEmpty(boleto.DatosAuxiliares.EmailCliente)) ? aux.Replace("@EMAILFACTURA", boleto.DatosAuxiliares.EmailCliente) : string.Empty;
                    }
                    else if (aux.Contains("@NOMBRE"))
                    {
                        // If Tarjetahabiente is null, String.Replace treats it as empty and only
                        // removes the placeholder.
                        aux = (canje.CompraWeb != null) ? aux.Replace("@NOMBRE", canje.CompraWeb.Tarjetahabiente) : string.Empty;
                    }
                    else if (aux.Contains("@ORDEN"))
                    {
                        aux = (canje.CompraWeb != null) ? aux.Replace("@ORDEN", canje.CompraWeb.Orden) : string.Empty;
                    }
                    else if (aux.Contains("@CEDULACLIENTE"))
                    {
                        aux = (boleto.CedulaCliente != null) ? aux.Replace("@CEDULACLIENTE", boleto.CedulaCliente) : string.Empty;
                    }
                    else if (aux.Contains("@CEDULA"))
                    {
                        aux = (canje.CompraWeb != null) ? aux.Replace("@CEDULA", canje.CompraWeb.CedulaTarjetaHabiente) : string.Empty;
                    }
                    else if (aux.Contains("@RECINTO"))
                    {
                        aux = !string.IsNullOrEmpty(boleto.DatosAuxiliares.RecintoNombre) ? aux.Replace("@RECINTO", boleto.DatosAuxiliares.RecintoNombre) : string.Empty;
                    }
                    else if (aux.Contains("@VENTA"))
                    {
                        // Prints the exchange date and time with the "g" pattern, followed by " U"
                        // and the user ID, e.g. "… U7" for user 7.
                        aux = aux.Replace("@VENTA",
                            string.Format("{0} U{1}",
                                Comun.DateTimeWithZone(canje.FechaCanje, TimeZoneInfo.FindSystemTimeZoneById(boleto.DatosAuxiliares.timeZoneNombre)).ToString("g", CultureInfo.CreateSpecificCulture(Comun.TryGetCurrencyCulture(boleto.DatosAuxiliares.Iso, ""))), usuarioID));
                    }
                    else if (aux.Contains("@LOCALIZADOR"))
                    {
                        // The locator is the ID of the invoice the caller passes in, factura[0] in
                        // GenerarArchivoMultiplesFacturas.
                        aux = aux.Replace("@LOCALIZADOR", factura.ID.ToString());
                    }
                    else if (aux.Contains("@TICKETID"))
                    {
                        aux = aux.Replace("@TICKETID", ticketID.ToString());
                    }
                    else if (aux.Contains("@MONTOIVA"))
                    {
                        var monto = boleto.MontoIva;
                        var montoConFormato = string.Format("{0}", monto.ToString(formatDecimal, CultureInfo.CreateSpecificCulture(Comun.TryGetCurrencyCulture(boleto.DatosAuxiliares.Iso, ""))));
                        aux = aux.Replace("@MONTOIVA", montoConFormato);
                    }
                    else if (aux.Contains("@MONTOMUNICIPAL"))
                    {
                        var monto = boleto.MontoImpuestoMunicipal;
                        var montoConFormato = string.Format("{0}", monto.ToString(formatDecimal, CultureInfo.CreateSpecificCulture(Comun.TryGetCurrencyCulture(boleto.DatosAuxiliares.Iso, ""))));
                        aux = aux.Replace("@MONTOMUNICIPAL", montoConFormato);
                    }

                    data.Add(aux);
                }
                return string.Concat(data.ToArray());
            }
            catch
            {
                // The bare throw rethrows the original exception with its stack, so errors reach
                // the caller unchanged.
                throw;
            }
        }

        public class FuncionRPSGB
        {
            public int ID { get; set; }
            public int DistribucionID { get; set; }
            public DateTime Fecha { get; set; }
            public string CiudadNombre { get; set; }
            public Distribucion distribucion { get; set; }
            public string RecintoNombre { get; set; }
            public FuncionRPSGB()
            { }
        }

        /// <summary>
        /// Two functions are equal when their IDs match. GetHashCode also uses only the ID, so the
        /// two stay consistent for Distinct or HashSet. Both arguments must be non-null.
        /// </summary>
        public class ComparadorFuncionRPSGB : IEqualityComparer<FuncionRPSGB>
        {
            public bool Equals(FuncionRPSGB x, FuncionRPSGB y)
            {
                if (x.ID == y.ID)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            public int GetHashCode(FuncionRPSGB obj)
            {
                return obj.ID.GetHashCode();
            }
        }

        /// <summary>
        /// Maps the Spanish accented vowels and ñ/Ñ to plain letters, e.g. "Canción" becomes
        /// "Cancion". Other characters such as ü pass through unchanged. str must be non-null; the
        /// callers above check IsNullOrEmpty first.
        /// </summary>
        private static string RemoverCaracteresEspeciales(string str)
        {
            var strFormatted = str.Replace('Ñ', 'N').Replace('ñ', 'n').Replace('Á', 'A').Replace('á', 'a');
            strFormatted = strFormatted.Replace('É', 'E').Replace('é', 'e').Replace('Í', 'I').Replace('í', 'i');
            strFormatted = strFormatted.Replace('Ó', 'O').Replace('ó', 'o').Replace('Ú', 'U').Replace('ú', 'u');
            return strFormatted;
        }

        /// <summary>
        /// Copies prices, taxes and type data from each model Ticket into a Boleto, keeping input
        /// order.
        /// </summary>
        private Boleto[] GetTicketsArray(Ticket[] tickets)
        {
            List<Boleto> ret = new List<Boleto>();
            foreach (var ticket in tickets)
            {
                // The rates are derived as amount × 100 / price, rounded to 2 places. For example,
                // Precio 200 with MontoIVA 38 gives PorcentajeIva 19. A price of 0 yields 0
                // instead of dividing by zero.
                var a = new Boleto()
                {
                    Comision = ticket.Comision,
                    ComisionIVA = ticket.ComisionIVA,
                    MontoImpuestoMunicipal = ticket.MontoImpuestoMunicipal,
                    MontoIva = ticket.MontoIVA,
                    PrecioBase = ticket.Precio,
                    TipoentradaID = ticket.TipoEntradaID,
                    DatosAuxiliares = new DatosAuxiliares()
                    {
                        ExcentoIVA = Convert.ToInt32(ticket.TipoEntrada.ExcentoIVA),
                        TipoEntradaNombre = ticket.TipoEntrada.Nombre,
                        PorcentajeImpuestoMunicipal = ticket.FacturaFuncion.Funcion.PorcentajeImpuestoMunicipal
                    },
                    PorcentajeImpuestoMunicipal = ticket.Precio != 0 ? Math.Round(ticket.MontoImpuestoMunicipal * 100 / ticket.Precio, 2) : 0,
                    PorcentajeIva = ticket.Precio != 0 ? Math.Round(ticket.MontoIVA * 100 / ticket.Precio, 2) : 0
                };
                ret.Add(a);
            }
            return ret.ToArray();
        }

        /// <summary>
        /// Only Monto is carried over from each model payment; the output keeps the input order.
        /// </summary>
        private Pago[] GetPagosArray(ZALLADOR.Model.Pago[] pagos)
        {
            List<Pago> ret = new List<Pago>();
            foreach (var p in pagos)
            {
                var pago = new Pago()
                {
                    Monto = p.Monto
                };
                ret.Add(pago);
            }
            return ret.ToArray();
        }
    }
}
