namespace ZALLADOR.Pages.EmailBody
{
    public partial class EmailBodySkinEUCanje
    {
        protected global::System.Web.UI.WebControls.Image QrCodePdf;
    }
}
