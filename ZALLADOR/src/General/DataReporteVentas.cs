/*
 * Builds the sales report from lists filled in beforehand and publishes it as a file in blob
 * storage. Each public Crear method first picks the sale rows: dated rows through EnRango, or
 * every DataSeccion row for the promo-code CSV. Pdf or Csv then walks the grouped functions whose
 * funcionID was requested and lists each function's sales through VentasDe. Guardar uploads the
 * bytes under a random name. Nothing here loads the lists; the constructor only starts them empty,
 * so an unfilled list gives no rows instead of a null reference.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Microsoft.WindowsAzure.Storage.Blob;
using ZALLADOR.Model;
using ZALLADOR.Objetos;

namespace ZALLADOR.General
{
    /// <summary>
    /// Los datos del reporte de ventas que arma SgbReporte.PdfCsv.cs (tipos de pago, empresa, funciones con su
    /// resumen, ventas y tickets) y su salida: un PDF o un CSV que se guarda en el contenedor "reportes"
    /// del almacenamiento de blobs; el resultado trae su dirección. Las ventas de una función son las de
    /// sus tickets (DataTickets), y el PDF y el CSV por fechas listan las hechas entre desde y hasta; una
    /// venta trae una línea por tipo de entrada y pago, y el total de un pago (tpID) se cuenta una vez.
    /// </summary>
    public class DataReporteVentas
    {
        /// <summary>
        /// Used both to fetch the container and to build the returned address, so the two always
        /// name the same container.
        /// </summary>
        private const string Contenedor = "reportes";

        public List<TipoPagosParaReportes> TipoPagos { get; set; }
        public string Empresa { get; set; }
        public List<DataFuncionesReportes> Funciones { get; set; }
        /// <summary>
        /// One entry per function with its capacity and sales totals. Its funcionID decides which
        /// sections are printed, and its order sets the order of those sections.
        /// </summary>
        public List<DataIgrupadaParaReportes> DataIgrupadas { get; set; }
        public List<DataSeccionReportes> DataSeccion { get; set; }
        /// <summary>
        /// Read only to map each FacturaFuncionID to its FuncionID.
        /// </summary>
        public List<DataTicketReportes> DataTickets { get; set; }
        public UsuarioReporteVentas Usuario { get; set; }

        public DataReporteVentas()
        {
            TipoPagos = new List<TipoPagosParaReportes>();
            Funciones = new List<DataFuncionesReportes>();
            DataIgrupadas = new List<DataIgrupadaParaReportes>();
            DataSeccion = new List<DataSeccionReportes>();
            DataTickets = new List<DataTicketReportes>();
            Usuario = new UsuarioReporteVentas();
        }

        /// <summary>
        /// El PDF de las ventas entre desde y hasta; tipo 1 es el reporte de ventas, el único que se pide.
        /// </summary>
        public ResultadoWeb CrearPdf(DateTime desde, DateTime hasta, List<int> funciones, int tipo)
        {
            // Rows outside the window are dropped before both the per-function tables and the
            // payment totals, so the totals cover the same dates as the tables.
            return Pdf(Titulo(desde, hasta), funciones, EnRango(desde, hasta), false);
        }

        public ResultadoWeb CrearPdfFirmados(DateTime desde, DateTime hasta, List<int> funciones, string promocodes, string opcion)
        {
            // Same as CrearPdf, except the filter text is appended to the title and the Firmados
            // column is added. promocodes and opcion appear only in that title.
            return Pdf(Titulo(desde, hasta) + Filtro(promocodes, opcion), funciones, EnRango(desde, hasta), true);
        }

        public ResultadoWeb CrearCsv(DateTime desde, DateTime hasta, List<int> funciones)
        {
            return Csv(funciones, EnRango(desde, hasta), false);
        }

        public ResultadoWeb CrearCsvPromoCodeCortesia(List<int> funciones, string promocodes, string opcion)
        {
            // Passes every DataSeccion row with no date window and adds the Firmados column.
            return Csv(funciones, DataSeccion, true);
        }

        private static string Titulo(DateTime desde, DateTime hasta)
        {
            // The quoted slashes keep "/" as the separator whatever the current culture uses,
            // giving day/month/four-digit year.
            return string.Format("Reporte de ventas del {0:dd'/'MM'/'yyyy} al {1:dd'/'MM'/'yyyy}", desde, hasta);
        }

        private static string Filtro(string promocodes, string opcion)
        {
            return string.Format(" - códigos: {0}, opción: {1}", promocodes, opcion);
        }

        private List<DataSeccionReportes> EnRango(DateTime desde, DateTime hasta)
        {
            // Both bounds are inclusive and compare full date and time. A hasta at 00:00 therefore
            // leaves out a sale made at 10:30 that same day.
            return DataSeccion.Where(v => v.fecha >= desde && v.fecha <= hasta).ToList();
        }

        private IEnumerable<DataSeccionReportes> VentasDe(int funcionID, List<DataSeccionReportes> ventas)
        {
            // A HashSet keeps each lookup constant-time. A sale whose facturafuncionID matches no
            // ticket appears in no function's table, but it still counts in the PDF payment
            // totals, which use every row in ventas.
            var facturas = new HashSet<int>(DataTickets.Where(t => t.FuncionID == funcionID).Select(t => t.FacturaFuncionID));
            return ventas.Where(v => facturas.Contains(v.facturafuncionID)).OrderBy(v => v.fecha);
        }

        private static string[] Columnas(bool firmados)
        {
            // The order here must match the field order in Fila. PdfPTable starts a new row after
            // every columnas.Length cells, so a column added in only one place shifts every later
            // cell into the wrong column.
            var columnas = new List<string> { "Fecha", "Orden", "Cliente", "Zona", "Tipo de entrada", "Precio", "Tipo de pago", "Monto", "Código" };
            if (firmados) columnas.Add("Firmados");
            return columnas.ToArray();
        }

        private static string[] Fila(DataSeccionReportes v, bool firmados)
        {
            // Null strings stay null here. Pdf prints them as empty cells, and Csv turns them into
            // empty fields through Campo.
            var fila = new List<string> { v.fecha.ToString("dd'/'MM'/'yyyy HH:mm"), v.Order, v.nombreCliente, v.ZonaNombre, v.tipoEntradaNombre,
                Monto(v.TipoEntradaPrecio), v.descripcionTipoPago, Monto(v.montoPago), v.codigopromocode };
            if (firmados) fila.Add(v.Firmados.ToString(CultureInfo.InvariantCulture));
            return fila.ToArray();
        }

        private static string Monto(decimal monto)
        {
            // Rounds to at most two decimals, drops trailing zeros and always uses a period:
            // 1500.50 gives "1500.5", 1200 gives "1200", 3.14159 gives "3.14".
            return monto.ToString("0.##", CultureInfo.InvariantCulture);
        }

        private ResultadoWeb Pdf(string titulo, List<int> funciones, List<DataSeccionReportes> ventas, bool firmados)
        {
            // The whole PDF is built in memory. ToArray is read only after doc.Close finishes the
            // file, and a MemoryStream still returns its bytes after it is closed.
            var ms = new MemoryStream();
            // A4 turned to landscape, with 20-point margins on every side.
            var doc = new Document(PageSize.A4.Rotate(), 20, 20, 20, 20);
            // The writer must be attached before Open, or the content added afterwards is not
            // written to ms.
            PdfWriter.GetInstance(doc, ms);
            doc.Open();
            Font letra = FontFactory.GetFont(FontFactory.HELVETICA, 8), negrita = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 10);
            doc.Add(new Paragraph(Empresa, FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 14)));
            doc.Add(new Paragraph(titulo, letra));
            string[] columnas = Columnas(firmados);
            // Sections follow the order of DataIgrupadas, not the order of funciones. A requested
            // ID with no entry prints nothing.
            foreach (DataIgrupadaParaReportes f in DataIgrupadas.Where(g => funciones.Contains(g.funcionID)))
            {
                doc.Add(new Paragraph(f.EspectaculoNombre + " - " + f.RecintoNombre + " - " + f.Fecha, negrita));
                doc.Add(new Paragraph(string.Format("Capacidad {0}, vendidas {1}, disponibles {2}, total vendido {3}",
                    f.totalFuncion, f.totalVendidas, f.TotalDisponibles, f.totalAcumuladoVendido), letra));
                var tabla = new PdfPTable(columnas.Length) { WidthPercentage = 100, SpacingBefore = 4, SpacingAfter = 8 };
                // The header cells fill the first row of the table.
                foreach (string c in columnas) tabla.AddCell(new Phrase(c, FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 8)));
                foreach (DataSeccionReportes v in VentasDe(f.funcionID, ventas))
                    foreach (string c in Fila(v, firmados)) tabla.AddCell(new Phrase(c ?? string.Empty, letra));
                doc.Add(tabla);
            }
            doc.Add(new Paragraph("Total por tipo de pago", negrita));
            var totales = new PdfPTable(2) { WidthPercentage = 40, HorizontalAlignment = Element.ALIGN_LEFT, SpacingBefore = 4 };
            foreach (TipoPagosParaReportes tp in TipoPagos)
            {
                // Example: payment type 2 has two rows with tpID "X" and montoPago 500, plus one
                // row with tpID "Y" and 200. GroupBy gives groups X and Y, and the sum is 500 +
                // 200 = 700.
                decimal total = ventas.Where(v => v.TipoPagoID == tp.ID).GroupBy(v => v.tpID).Sum(pago => pago.First().montoPago);
                // Payment types that total zero are left out, including those whose payments
                // cancel each other to zero.
                if (total == 0) continue;
                totales.AddCell(new Phrase(tp.Nombre, letra));
                totales.AddCell(new Phrase(Monto(total), letra));
            }
            doc.Add(totales);
            doc.Close();
            return Guardar(".pdf", ms.ToArray(), "application/pdf");
        }

        private ResultadoWeb Csv(List<int> funciones, List<DataSeccionReportes> ventas, bool firmados)
        {
            var csv = new StringBuilder();
            // The header row is the column list with "Funcion" in front, separated by semicolons.
            csv.AppendLine(string.Join(";", new[] { "Funcion" }.Concat(Columnas(firmados))));
            foreach (DataIgrupadaParaReportes f in DataIgrupadas.Where(g => funciones.Contains(g.funcionID)))
                foreach (DataSeccionReportes v in VentasDe(f.funcionID, ventas))
                    csv.AppendLine(string.Join(";", new[] { f.EspectaculoNombre + " " + f.Fecha }.Concat(Fila(v, firmados)).Select(Campo)));
            // Encoding.UTF8.GetBytes never adds a byte order mark, so the file starts directly
            // with the header text.
            return Guardar(".csv", Encoding.UTF8.GetBytes(csv.ToString()), "text/csv");
        }

        private static string Campo(string valor)
        {
            valor = valor ?? string.Empty;
            // A field is quoted only when it contains a semicolon, a double quote or a line feed,
            // and inner quotes are doubled: a"b becomes "a""b".
            return valor.IndexOfAny(new[] { ';', '"', '\n' }) < 0 ? valor : "\"" + valor.Replace("\"", "\"\"") + "\"";
        }

        private static ResultadoWeb Guardar(string extension, byte[] contenido, string tipo)
        {
            // The "N" format gives 32 hex digits with no hyphens, so each report gets its own name
            // and an upload never replaces an earlier file.
            string nombre = "ReporteVentas-" + Guid.NewGuid().ToString("N") + extension;
            CloudBlockBlob archivo = Comun.ObtenerContenedorAzure(Contenedor).GetBlockBlobReference(nombre);
            archivo.Properties.ContentType = tipo;
            archivo.UploadFromByteArray(contenido, 0, contenido.Length);
            // The AzureStorageURL setting is joined to the container with no separator, so it has
            // to end with "/" for the address to be valid.
            return new ResultadoWeb { Codigo = 1, Mensaje = ConfigurationManager.AppSettings["AzureStorageURL"] + Contenedor + "/" + nombre };
        }
    }

    /// <summary>
    /// El usuario del reporte: si tiene códigos, solo cuentan las ventas con uno de ellos.
    /// </summary>
    public class UsuarioReporteVentas
    {
        public string[] codigo { get; set; }
    }
}
