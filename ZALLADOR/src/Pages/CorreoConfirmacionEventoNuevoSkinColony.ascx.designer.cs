namespace ZALLADOR.Pages
{
    public partial class CorreoConfirmacionEventoNuevoSkinColony
    {
        protected global::System.Web.UI.WebControls.Image QrCodePdf;
    }
}
