namespace ZALLADOR.Pages
{
    public partial class CorreoConfirmacionEvento
    {
        protected global::System.Web.UI.WebControls.Label idioma;
        protected global::System.Web.UI.WebControls.Label eventoid;
        protected global::System.Web.UI.WebControls.Label nombreFundacionOrg;
        protected global::System.Web.UI.WebControls.Label eticketmessage;
        protected global::System.Web.UI.WebControls.Label ordenLabel;
        protected global::System.Web.UI.WebControls.Image QrCodePdf;
        protected global::System.Web.UI.WebControls.Image eventoImagen;
        protected global::System.Web.UI.WebControls.Label tituloLabel;
        protected global::System.Web.UI.WebControls.Label funcionFechaLabel;
        protected global::System.Web.UI.WebControls.Label funcionHoraLabel;
        protected global::System.Web.UI.WebControls.Label recintoLabel;
        protected global::System.Web.UI.WebControls.Label puestosLabel;
        protected global::System.Web.UI.WebControls.Label fechaCompraLabel;
        protected global::System.Web.UI.WebControls.Label horaCompraLabel;
        protected global::System.Web.UI.WebControls.Label tarjetaLabel;
        protected global::System.Web.UI.WebControls.Label tarjetahabienteLabel;
    }
}
