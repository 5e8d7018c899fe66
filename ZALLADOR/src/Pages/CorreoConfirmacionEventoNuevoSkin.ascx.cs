/*
 * Confirmation-mail control with label-backed title, seat, order, place and time properties, plus
 * a SkinID and a detailed ticket list held as plain values. Amounts, venue name, card number and
 * the function date are stored without touching any control. Page_Load is empty, so whatever is
 * assigned before rendering is the control's whole state.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ZALLADOR.Pages
{
    public partial class CorreoConfirmacionEventoNuevoSkin : System.Web.UI.UserControl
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

        /// <summary>
        /// The third location row goes to lblwhere3; Donde, DondeFila2 and this property write
        /// independent labels, and none is derived from another.
        /// </summary>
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

        public string CuandoHora
        {
            get { return lblwhen2.Text; }
            set { lblwhen2.Text = value; }
        }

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

        /// <summary>
        /// This declaration hides Control.SkinID, so code holding the object as a Control or
        /// UserControl reads and writes the base property, not this one.
        /// </summary>
        public string SkinID { get; set; }

        public string Iva { get; set; }
        public string IvaPorcentaje { get; set; }
        public string ImpuestoMunicipal { get; set; }
        public string NombreRecinto { get; set; }
        public string NumeroTarjeta { get; set; }

        /// <summary>
        /// Entradas and EntradasDetalladas are separate arrays; setting one does not fill the
        /// other.
        /// </summary>
        public Entrada[] Entradas { get; set; }
        public EntradaDetallada[] EntradasDetalladas { get; set; }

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
        /// Idioma, EventoID, EticketMessage and NombreFundacionOrg keep their text in labels, so a
        /// get returns the label's Text, which is empty after a null set.
        /// </summary>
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
