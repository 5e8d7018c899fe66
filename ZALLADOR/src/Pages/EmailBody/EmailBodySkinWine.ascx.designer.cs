namespace ZALLADOR.Pages.EmailBody
{
    public partial class EmailBodySkinWine
    {
        protected global::System.Web.UI.WebControls.Image QrCodePdf;
    }
}
