/*
 * Exposes the labels of a confirmation email control as string properties, so the code that builds
 * the email can fill in title, seats, order number, place, time and e-ticket details before
 * rendering. Each setter writes straight into a label's Text, so the child controls must already
 * exist when a property is assigned. Page_Load does nothing, so the control shows only what its
 * caller assigned.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ZALLADOR.Pages
{
    public class CorreoConfirmacionEventoNuevoGenerico : System.Web.UI.UserControl
    {
        protected Label idioma;
        protected Label eventoid;
        protected Label nombreFundacionOrg;
        protected Label eticketmessage;
        protected Label ordenLabel;
        protected Image QrCodePdf;
        protected Label tituloLabel;
        protected Label puestosLabel;
        protected Label lblwhen;
        protected Label lblwhen2;
        protected Label Label1;
        protected Label lblwhere;
        protected Label lblwhere2;
        protected Label lblwhere3;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        #region helper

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
        /// Donde, DondeFila2 and DondeFila3 fill three separate venue rows, lblwhere, lblwhere2 and
        /// lblwhere3 in that order.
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

        public string Cuando
        {
            get { return lblwhen.Text; }
            set { lblwhen.Text = value; }
        }

        /// <summary>
        /// Cuando and CuandoHora split the date and the time across lblwhen and lblwhen2.
        /// </summary>
        public string CuandoHora
        {
            get { return lblwhen2.Text; }
            set { lblwhen2.Text = value; }
        }

        /// <summary>
        /// Unlike the label-backed properties above, these auto-properties only hold values. This
        /// code never copies them into a control, so they reach the output only if the markup reads
        /// them.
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

        /// <summary>
        /// Entradas is stored the same way, with no control of its own here.
        /// </summary>
        public Entrada[] Entradas { get; set; }

        /// <summary>
        /// QrCode reads and writes the ImageUrl of the QrCodePdf image, so the assigned string
        /// becomes that image's source.
        /// </summary>
        public string QrCode { get { return QrCodePdf.ImageUrl; } set { QrCodePdf.ImageUrl = value; } }

        #endregion helper

        #region helper eTicket

        /// <summary>
        /// The e-ticket values are also label-backed. Idioma here is backed by the idioma Label,
        /// whose name differs from the property only in case.
        /// </summary>
        public string Idioma { get { return idioma.Text; } set { idioma.Text = value; } }

        public string EventoID { get { return eventoid.Text; } set { eventoid.Text = value; } }

        public string EticketMessage { get { return eticketmessage.Text; } set { eticketmessage.Text = value; } }

        public string NombreFundacionOrg { get { return nombreFundacionOrg.Text; } set { nombreFundacionOrg.Text = value; } }

        #endregion helper
    }
}
