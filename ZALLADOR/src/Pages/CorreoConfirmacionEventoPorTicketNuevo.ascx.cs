/*
 * Stores the data for one ticket confirmation user control on its instance. The location rows, the
 * date text and the QR image pass straight through to a label or an image control. All other
 * members are plain auto-properties, plus one public field, that no control in this class reads.
 * The pass-through members work only once ASP.NET has set the protected control fields from the
 * markup, and Page_Load sets nothing up.
 */
using ZALLADOR.Objetos;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ZALLADOR.Pages
{
    public class CorreoConfirmacionEventoPorTicketNuevo : System.Web.UI.UserControl
    {
        public PersonalizacionTicket[] TicketPersonalizado;

        /// <summary>
        /// ASP.NET assigns this field from the control's markup. QrCode reads and writes its
        /// ImageUrl, so QrCode throws NullReferenceException while this field is still null.
        /// </summary>
        protected System.Web.UI.WebControls.Image QrCodePdf;

        protected Label lblwhen;

        protected Label lblwhere;

        protected Label lblwhere2;

        protected Label lblwhere3;

        /// <summary>
        /// This handler is empty, so the control shows only what the caller set through the
        /// properties before it renders.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        public string Titulo { get; set; }

        /// <summary>
        /// There is no backing field here: the value lives in lblwhere.Text and is rendered by that
        /// label. DondeFila2, DondeFila3 and Cuando work the same way with their own labels.
        /// </summary>
        public string Donde // Primera fila
        {
            get
            {
                return lblwhere.Text;
            }
            set
            {
                lblwhere.Text = value;
            }
        }

        public string DondeFila2 // Segunda fila donde
        {
            get
            {
                return lblwhere2.Text;
            }
            set
            {
                lblwhere2.Text = value;
            }
        }
        
        public string DondeFila3 // Tercera fila donde
        {
            get
            {
                return lblwhere3.Text;
            }
            set
            {
                lblwhere3.Text = value;
            }
        }

        public string Zona { get; set; }

        public string Fila { get; set; }

        public string Asiento { get; set; }

        public string Pagina { get; set; }

        public string TotalDePaginas { get; set; }

        public string Productora { get; set; }

        public string Rut { get; set; }

        public string Cuando
        {
            get
            {
                return lblwhen.Text;
            }
            set
            {
                lblwhen.Text = value;
            }
        }

        public string Google { get; set; }

        public string TarjetaHabiente { get; set; }

        public string Direccion { get; set; }

        public string Importe { get; set; }

        public string Localizador { get; set; }

        public string EticketMessage { get; set; }

        /// <summary>
        /// Total and the other amounts are stored as ready-made text and are never parsed here. A
        /// caller that needs to add them must convert them itself.
        /// </summary>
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

        public Boolean FuncionAbonada { get; set; }

        public Boolean FuncionNominal { get; set; }

    }
}
