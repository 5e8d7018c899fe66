namespace ZALLADOR.Pages.EmailBody
{
    public partial class EmailBodyBelvolia
    {
        protected global::System.Web.UI.WebControls.Image QrCodePdf;
    }
}
