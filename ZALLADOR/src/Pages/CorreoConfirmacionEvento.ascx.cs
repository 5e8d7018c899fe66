/*
 * Confirmation-mail user control whose text and image properties pass straight through to its
 * labels and images, while the money fields and the ticket list are plain stored values. A host
 * sets these on an instance built from the control's markup and then renders it. Page_Load is
 * empty, so the output depends only on what was set beforehand. Label-backed getters read the
 * control's current Text or ImageUrl, so there is no second copy to keep in sync.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ZALLADOR.Pages
{
    public partial class CorreoConfirmacionEvento : System.Web.UI.UserControl
    {
        /// <summary>
        /// Backed by the eventoImagen control, which exists only when the instance is built from
        /// markup; on a bare new instance the field is null and both accessors throw.
        /// </summary>
        public string Imagen
        {
            get { return eventoImagen.ImageUrl; }
            set { eventoImagen.ImageUrl = value; }

        }

        public string Titulo
        {
            // Label.Text reads back an empty string after a null set, so setting Titulo to null
            // and then reading it gives "" rather than null.
            get { return tituloLabel.Text; }
            set { tituloLabel.Text = value; }
        }

        public string FuncionFecha
        {
            get { return funcionFechaLabel.Text; }
            set { funcionFechaLabel.Text = value; }
        }

        public string FuncionHora
        {
            get { return funcionHoraLabel.Text; }
            set { funcionHoraLabel.Text = value; }
        }

        public string Recinto
        {
            get { return recintoLabel.Text; }
            set { recintoLabel.Text = value; }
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

        public string FechaCompra
        {
            get { return fechaCompraLabel.Text; }
            set { fechaCompraLabel.Text = value; }
        }

        public string HoraCompra
        {
            get { return horaCompraLabel.Text; }
            set { horaCompraLabel.Text = value; }
        }

        public string NumeroTarjeta
        {
            get { return tarjetaLabel.Text; }
            set { tarjetaLabel.Text = value; }
        }

        public string Tarjetahabiente
        {
            get { return tarjetahabienteLabel.Text; }
            set { tarjetahabienteLabel.Text = value; }
        }

        /// <summary>
        /// Unlike the properties above, these auto-properties touch no control, so setting Total
        /// alone changes no label text.
        /// </summary>
        public string Total { get; set; }

        public string SubTotal { get; set; }
        public string Comision { get; set; }
        public string Donacion { get; set; }
        public string Descuento { get; set; }

        public string Iva { get; set; }
        public string IvaPorcentaje { get; set; }
        public string ImpuestoMunicipal { get; set; }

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
