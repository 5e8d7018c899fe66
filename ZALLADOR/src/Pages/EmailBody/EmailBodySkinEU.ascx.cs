/*
 * Holds a purchase's display values in public properties and returns HTML table rows, styled
 * inline, for its ticket lists and a promo-code line. TableTickets is the only builder that reads
 * control state: when TipoDesglose is 2 it shows per-ticket amounts from the item's SinIva methods
 * instead of its stored strings. TipoDesglose must therefore be set before that call.
 * TableTicketsSimple and Promocode depend only on their arguments, and QrCode forwards to the
 * QrCodePdf image from the designer partial.
 */
using ZALLADOR.IntegracionMapasTM;
using ZALLADOR.Objetos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.UI;

namespace ZALLADOR.Pages.EmailBody
{
    public partial class EmailBodySkinEU : UserControl
    {
        /// <summary>
        /// Selects which amounts TableTickets shows. Only the value 2 changes anything there; null,
        /// the default, compares unequal to 2 and keeps the stored strings.
        /// </summary>
        public int? TipoDesglose { get; set; }
        public DesgloseValues Desglose { get; set; }
        /// <summary>
        /// Groups totals as decimal values, several of them paired with a string property of
        /// matching name. Nothing in this class keeps a pair in step, so whoever fills one fills
        /// the other.
        /// </summary>
        public class DesgloseValues
        {
            public decimal TotalValue { get; set; }
            public decimal SubTotalValue { get; set; }
            public decimal ComisionWebValue {  get; set; }
            public string ComisionWebValueString { get; set; }
            public decimal PrecioBaseTotal {  get; set; }
            public string PrecioBaseTotalString { get; set; }
            public decimal PrecioConComision { get; set; }
            public string PrecioConComisionString { get; set; }
            public decimal ComisionDesglose {  get; set; }
            public string ComisionDesgloseString { get; set; }

        }
        public Confirmacion confirmacion { get; set; }
        public Entrada[] Entradas { get; set; }
        public EntradaDetallada[] EntradaDetalladas { get; set; }
        public string numeroorden { get; set; }
        public string direccion { get; set; }
        public string NumeroTarjeta { get; set; }
        public string Total { get; set; }
        public string TransaccionID { get; set; }
        public string drID { get; set; }
        public string skinid { get; set; }
        public string idioma { get; set; }
        public string MontoTotalUsd { get; set; }
        public string SubTotal { get; set; }
        public string DonacionMonto { get; set; }
        public ZALLADOR.Model.ModeloCorreoSkin Correo { get; set; }
        public bool FuncionAbonada { get; set; }
        public List<Confirmacion.FuncionAbonadaItem> FuncionesAbonada { get; set; }

        /// <summary>
        /// Starts false through its initializer and changes only if a caller sets it.
        /// </summary>
        public bool EsEfectivoUsd { get; set; } = false;
        /// <summary>
        /// Nothing happens on load; the builders below get their data from arguments and, for
        /// TableTickets, from TipoDesglose.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Passes straight through to QrCodePdf.ImageUrl; if the QrCodePdf field is null, getting
        /// or setting throws NullReferenceException.
        /// </summary>
        public string QrCode
        {
            get { return QrCodePdf.ImageUrl; }
            set { QrCodePdf.ImageUrl = value; }
        }

        public string TableTickets(Entrada[] entradas)
        {

            var builder = new StringBuilder();
            // A null or zero-length array produces an empty string, never null.
            if (entradas != null && entradas.Count() > 0)
            {
                var style = "font-family:  &quot;Trebuchet MS&quot;, &quot;Montserrat&quot;, Helvetica;padding: 0.5rem;vertical-align: top;border: 0;color: #808080;font-size: .8em;border: 1px solid #D1D1D1;text-align:center";
                foreach (var item in entradas)
                {
                    // These start as the item's stored strings and are replaced only when
                    // TipoDesglose is exactly 2. Example: with TipoDesglose null or 1 the
                    // base-price cell shows PrecioBase; with 2 it shows PrecioBaseSinIva().
                    string precioBase = item.PrecioBase;
                    string comisionWeb = item.ComisionWebstring;
                    string precioFinal = item.PrecioFinal;
                    if (TipoDesglose == 2)
                    {
                        precioBase =  item.PrecioBaseSinIva();
                        comisionWeb = item.ComisionWebSinIva();
                        precioFinal = item.PrecioFinalSinIva();
                    }
                    builder.Append("<tr>");
                    // The same five columns appear in both modes, so only the contents of columns
                    // three to five vary with TipoDesglose.
                    builder.Append(string.Format("<td style='{1}'> {0} </td>", item.Tipo, style));
                    builder.Append(string.Format("<td style='{1}'>{0}</td>", item.Cantidad, style));
                    builder.Append(string.Format("<td style='{1}'>{0}</td>", precioBase, style));
                    builder.Append(string.Format("<td style='{1}'>{0}</td>", comisionWeb, style));
                    // The leading text-align: right !important overrides the text-align:center at
                    // the end of the shared style, which keeps the final amount right-aligned.
                    builder.Append(string.Format("<td style='text-align: right !important;{1}'>{0}</td>", precioFinal, style));
                    builder.Append("</tr>");
                }
            }
            return builder.ToString();
        }

        public string TableTicketsSimple(EntradaDetallada[] entradas)
        {
            var builder = new StringBuilder();
            if (entradas != null && entradas.Count() > 0)
            {
                var style = "font-family:  &quot;Trebuchet MS&quot;, &quot;Montserrat&quot;, Helvetica;padding: 0.3rem;vertical-align: top;border: 1px solid #D1D1D1;color: #353B47;text-transform: uppercase;font-size: .8em;font-weight: bold;text-align:center";

                foreach (var item in entradas)
                {
                    builder.Append("<tr>");
                    // Four cells per seat, adding Puerta to the type, row and seat cells; the
                    // widths 55% + 15% + 15% + 15% make 100%.
                    builder.Append(string.Format("<td style='width:55%;{1}'> {0} </td>", item.Tipo, style));
                    builder.Append(string.Format("<td style='width:15%;{1}'> {0} </td>", item.Puerta, style));
                    builder.Append(string.Format("<td style='width:15%;{1}'> {0} </td>", item.Fila, style));
                    builder.Append(string.Format("<td style='width:15%;{1}'> {0}</td>", item.Puesto, style));
                    builder.Append("</tr>");
                }
            }
            return builder.ToString();
        }
        public string Promocode(string Promocode, string Descuento)
        {
            var builder = new StringBuilder();
            // One four-cell row: a blank cell, the code, the literal "CLP" and the discount text
            // unchanged. Null arguments appear as empty cells, since string.Format treats null as
            // empty.
            builder.Append("<tr style='height: 25px;'>");
            builder.Append("<td></td>");
            builder.Append(string.Format("<td style='text-align: left; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", Promocode));
            builder.Append(string.Format("<td style='text-align: right; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", "CLP"));
            builder.Append(string.Format("<td style='text-align: right; font-size: 14px;'><font face='Helvetica' color='#808284'> {0} </font></td>", Descuento));
            builder.Append("</tr>");
            return builder.ToString();
        }
    }
}
