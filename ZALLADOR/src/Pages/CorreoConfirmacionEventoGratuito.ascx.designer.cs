namespace ZALLADOR.Pages
{
    public partial class CorreoConfirmacionEventoGratuito
    {
        protected global::System.Web.UI.WebControls.Label idioma;
        protected global::System.Web.UI.WebControls.Label eventoid;
        protected global::System.Web.UI.WebControls.Label eticketmessage;
        protected global::System.Web.UI.WebControls.Label ordenLabel;
        protected global::System.Web.UI.WebControls.Image QrCodePdf;
        protected global::System.Web.UI.WebControls.Image eventoImagen;
        protected global::System.Web.UI.WebControls.Label tituloLabel;
        protected global::System.Web.UI.WebControls.Label funcionFechaLabel;
        protected global::System.Web.UI.WebControls.Label funcionHoraLabel;
        protected global::System.Web.UI.WebControls.Label recintoLabel;
        protected global::System.Web.UI.WebControls.Label QtyTickets;
        protected global::System.Web.UI.WebControls.Label puestosLabel;
    }
}
