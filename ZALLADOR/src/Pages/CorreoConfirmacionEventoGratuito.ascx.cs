/*
 * Confirmation-mail control with a ticket count and no card or purchase-time fields. Event, seat
 * and order details go to labels and the QR code goes to QrCodePdf. The amounts and the Entradas
 * list are stored without touching any control. Callers set the properties on a markup-loaded
 * instance before it renders, and Page_Load adds nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ZALLADOR.Pages
{
    public partial class CorreoConfirmacionEventoGratuito : System.Web.UI.UserControl
    {
        public string Imagen
        {
            get { return eventoImagen.ImageUrl; }
            set { eventoImagen.ImageUrl = value; }

        }

        public string Titulo
        {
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

        /// <summary>
        /// Stored in the QtyTickets label, so the property name and the control name differ and a
        /// search for one will not find the other.
        /// </summary>
        public string QtyPuestos
        {
            get { return QtyTickets.Text; }
            set { QtyTickets.Text = value; }
        }

        public string NumeroOrden
        {
            get { return ordenLabel.Text; }
            set { ordenLabel.Text = value; }
        }

        /// <summary>
        /// These auto-properties affect no label; setting Total alone changes nothing the labels
        /// show.
        /// </summary>
        public string Total { get; set; }

        public string SubTotal { get; set; }
        public string Comision { get; set; }
        public string Iva { get; set; }
        public string IvaPorcentaje { get; set; }
        public string ImpuestoMunicipal { get; set; }

        public Entrada[] Entradas { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Sets the image's ImageUrl directly; reading it after a null set returns an empty string,
        /// not null.
        /// </summary>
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
    }
}
