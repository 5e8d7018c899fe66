/*
 * Holds the data for one ticket confirmation user control, with a Puerta value added. Donde,
 * DondeFila2, DondeFila3, Cuando and QrCode read and write the Text or ImageUrl of a server
 * control. Every other member only keeps its value on the instance, and nothing here passes it to
 * the output. The control-backed members depend on ASP.NET having filled the protected fields from
 * the markup first, because Page_Load does no setup.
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
    public class CorreoConfirmacionEventoPorTicketNuevoLago : System.Web.UI.UserControl
    {
        public PersonalizacionTicket[] TicketPersonalizado;

        /// <summary>
        /// This field is null until ASP.NET wires it from the markup. Any get or set of QrCode
        /// before then fails, since QrCode touches ImageUrl directly.
        /// </summary>
        protected System.Web.UI.WebControls.Image QrCodePdf;

        protected Label lblwhen;

        protected Label lblwhere;

        protected Label lblwhere2;

        protected Label lblwhere3;

        /// <summary>
        /// This handler does no work on load. The labels and the image keep whatever values the
        /// properties wrote before rendering.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        public string Titulo { get; set; }

        /// <summary>
        /// The getter returns the label's current Text, so it reflects anything written to
        /// lblwhere, not only what this setter stored.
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

        /// <summary>
        /// Like Zona, Fila and Asiento, Puerta is an auto-property that no control in this class
        /// displays.
        /// </summary>
        public string Puerta { get; set; }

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
        /// Amounts such as Total, SubTotal and Iva are held as strings, so no formatting, rounding
        /// or summing happens in this class.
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
