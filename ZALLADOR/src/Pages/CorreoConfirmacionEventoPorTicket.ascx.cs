/*
 * Confirmation-mail control that keeps most values as plain properties, including Titulo, Zona,
 * Fila, Asiento, Pagina and the amounts. Place and date go to labels and the QR code goes to an
 * image. The host sets them on a markup-loaded instance before rendering, and Page_Load does
 * nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ZALLADOR.Pages
{
    public partial class CorreoConfirmacionEventoPorTicket : System.Web.UI.UserControl
    {
        /// <summary>
        /// Titulo here is an auto-property, not a label, so setting it changes no control text.
        /// </summary>
        public string Titulo { get; set; }

        public string Donde
        {
            get { return lblwhere.Text; }
            set { lblwhere.Text = value; }

        }

        public string DondeFila2
        {
            get { return lblwhere2.Text; }
            set { lblwhere2.Text = value; }

        }

        public string DondeFila3
        {
            get { return lblwhere3.Text; }
            set { lblwhere3.Text = value; }

        }

        public string Zona { get; set; }
        public string Fila { get; set; }
        public string Asiento { get; set; }

        /// <summary>
        /// Pagina and TotalDePaginas are strings; no arithmetic or range check ties one to the
        /// other.
        /// </summary>
        public string Pagina { get; set; }
        public string TotalDePaginas { get; set; }

        public string Productora { get; set; }
        public string Rut { get; set; }

        /// <summary>
        /// Cuando is the only date label here; FechaFuncion and HoraFuncion are separate stored
        /// strings.
        /// </summary>
        public string Cuando
        {
            get { return lblwhen.Text; }
            set { lblwhen.Text = value; }
        }

        public string Google { get; set; }
        public string TarjetaHabiente { get; set; }
        public string Direccion { get; set; }

        public string Importe { get; set; }
        public string Localizador { get; set; }
        public string EticketMessage { get; set; }

        public string Total { get; set; }

        public string SubTotal { get; set; }
        public string Comision { get; set; }
        public string Donacion { get; set; }
        public string Descuento { get; set; }

        public string Iva { get; set; }
        public string IvaPorcentaje { get; set; }
        public string ImpuestoMunicipal { get; set; }
        public string FechaFuncion { get; set; }
        public string HoraFuncion { get; set; }

        public Entrada[] Entradas { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        public string QrCode
        {
            get
            {
                return QrCodePdf.ImageUrl;
            }
            set
            {
                QrCodePdf.ImageUrl = value;
            }
        }

        /// <summary>
        /// This flag is only stored; nothing in this class reads it.
        /// </summary>
        public bool FuncionAbonada { get; set; }
    }
}
