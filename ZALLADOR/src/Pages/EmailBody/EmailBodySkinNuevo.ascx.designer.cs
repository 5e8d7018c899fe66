namespace ZALLADOR.Pages.EmailBody
{
    public partial class EmailBodySkinNuevo
    {
        protected global::System.Web.UI.WebControls.Image QrCodePdf;
    }
}
