/*
 * Confirmation-mail layout where title, seats, order, place and time go to labels, while totals,
 * taxes, card holder, tickets and the template texts are plain properties. Place is split over
 * three labels and time over two, so a caller fills Donde, DondeFila2 and DondeFila3, and Cuando
 * plus CuandoHora, separately. Nothing here formats or joins these values. Page_Load is empty, so
 * whatever the host assigns before rendering is what the control holds.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ZALLADOR.Pages
{
    public partial class CorreoConfirmacionEventoNuevo : System.Web.UI.UserControl
    {
        public string Titulo
        {
            get { return tituloLabel.Text; }
            set { tituloLabel.Text = value; }
        }

        public string Puestos
        {
            get { return puestosLabel.Text; }
            set { puestosLabel.Text = value; }
        }

        public string NumeroOrden
        {
            get { return ordenLabel.Text; }
            set { ordenLabel.Text = value; }
        }

        /// <summary>
        /// This is the first of three location labels; each DondeFila property writes its own
        /// label, and leaving one unset leaves that label's Text untouched.
        /// </summary>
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

        /// <summary>
        /// Only the date part goes here; the time goes separately through CuandoHora to lblwhen2.
        /// </summary>
        public string Cuando
        {
            get { return lblwhen.Text; }
            set { lblwhen.Text = value; }
        }

        public string CuandoHora
        {
            get { return lblwhen2.Text; }
            set { lblwhen2.Text = value; }
        }

        /// <summary>
        /// The auto-properties from here through Impuestos only hold values; this class copies none
        /// of them into a control.
        /// </summary>
        public string Google { get; set; }
        public string TarjetaHabiente { get; set; }
        public string Direccion { get; set; }
        public string Total { get; set; }

        public string SubTotal { get; set; }
        public string Comision { get; set; }
        public string Donacion { get; set; }
        public string Descuento { get; set; }
        public string DescuentoSuscripcion { get; set; }

        public string Iva { get; set; }
        public string IvaPorcentaje { get; set; }
        public string ImpuestoMunicipal { get; set; }

        public Entrada[] Entradas { get; set; }

        /// <summary>
        /// The client's logo, the sale's mail templates and the texts SgbVenta.CrearCorreo takes from the
        /// newest of them; the markup writes them as they are.
        /// </summary>
        public string LogoCliente { get; set; }
        /// <summary>
        /// Keeps whatever array reference the caller passes, including null.
        /// </summary>
        public Objetos.TemplateMail[] TemplatesMails { get; set; }
        public string LogoTop { get; set; }
        public string BodyMessage { get; set; }
        public string BodyTerminalFooter { get; set; }
        public string BodyTicketFooter { get; set; }
        public string BodyCentralMessage { get; set; }
        public string BodyWarningMessage { get; set; }
        public string BodyClientFooter { get; set; }
        public string Impuestos { get; set; }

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

        public string Idioma
        {
            get { return idioma.Text; }
            set { idioma.Text = value; }
        }

        public string EventoID
        {
            get { return eventoid.Text; }
            set { eventoid.Text = value; }
        }

        /// <summary>
        /// Backed by the eticketmessage label, so reading it back returns the label's Text rather
        /// than a stored string.
        /// </summary>
        public string EticketMessage
        {
            get { return eticketmessage.Text; }
            set { eticketmessage.Text = value; }
        }

        public string NombreFundacionOrg
        {
            get { return nombreFundacionOrg.Text; }
            set { nombreFundacionOrg.Text = value; }
        }
    }
}
