namespace ZALLADOR.Pages.EmailBody
{
    public partial class EmailBodySkin
    {
        protected global::System.Web.UI.WebControls.Image QrCodePdf;
    }
}
