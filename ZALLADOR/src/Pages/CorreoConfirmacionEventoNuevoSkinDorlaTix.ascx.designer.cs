namespace ZALLADOR.Pages
{
    public partial class CorreoConfirmacionEventoNuevoSkinDorlaTix
    {
        protected global::System.Web.UI.WebControls.Image QrCodePdf;
    }
}
