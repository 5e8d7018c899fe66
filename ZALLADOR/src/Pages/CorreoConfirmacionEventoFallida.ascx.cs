/*
 * Confirmation-mail control whose public properties all read from or write to a label or the event
 * image, with no stored totals, seats or QR code. The host assigns them on an instance loaded from
 * markup before rendering, and Page_Load does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ZALLADOR.Pages
{
    public partial class CorreoConfirmacionEventoFallida : System.Web.UI.UserControl
    {
        /// <summary>
        /// The image field exists only after the control is built from markup, so on a plain new
        /// instance this property throws on first access.
        /// </summary>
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
        /// Empty, so values the host sets before this event reach rendering unchanged.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
