namespace ZALLADOR.Pages
{
    public partial class CorreoConfirmacionEventoNuevoSkinJallaBex
    {
        protected global::System.Web.UI.WebControls.Image QrCodePdf;
    }
}
