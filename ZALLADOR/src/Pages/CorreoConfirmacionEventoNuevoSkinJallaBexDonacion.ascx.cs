/*
 * Carries the data for a donation confirmation email control. The confirmation, detailed tickets,
 * amounts, card, venue and PDF values are plain properties filled by the caller, and Page_Load
 * does nothing. Only QrCode touches a control, through the QrCodePdf image URL.
 */
using System;
using System.Web.UI.WebControls;

namespace ZALLADOR.Pages
{
    public class CorreoConfirmacionEventoNuevoSkinJallaBexDonacion : System.Web.UI.UserControl
    {
        protected Image QrCodePdf;

        /// <summary>
        /// confirmacion and Confirmacion differ only in case and each has its own backing storage,
        /// so a value set through one is not seen through the other.
        /// </summary>
        public Objetos.Confirmacion confirmacion { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        #region helper

        public Objetos.Confirmacion Confirmacion { get; set; }

        public EntradaDetallada[] EntradaDetalladas { get; set; }
        public string numeroorden { get; set; }
        public bool LogoTM { get; set; }

        public string Google { get; set; }
        public string TarjetaHabiente { get; set; }
        public string Direccion { get; set; }
        public string Total { get; set; }
        public string FechaFuncion { get; set; }
        public string SubTotal { get; set; }
        public string Comision { get; set; }
        public string Donacion { get; set; }
        public string Descuento { get; set; }
        public string DescuentoSuscripcion { get; set; }
        public string Iva { get; set; }
        public string IvaPorcentaje { get; set; }
        public string ImpuestoMunicipal { get; set; }
        public string NombreRecinto { get; set; }
        public string NumeroTarjeta { get; set; }
        public string lang { get; set; }
        public string currency { get; set; }

        public ZALLADOR.Objetos.OrganizacionDonacionPdfValues PdfValues { get; set; }

        /// <summary>
        /// Setting QrCode stores the string directly as the QrCodePdf image source.
        /// </summary>
        public string QrCode { get { return QrCodePdf.ImageUrl; } set { QrCodePdf.ImageUrl = value; } }

        #endregion helper
    }
}
