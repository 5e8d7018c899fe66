namespace ZALLADOR.Pages.EmailBody
{
    public partial class EmailBodySkinEU
    {
        protected global::System.Web.UI.WebControls.Image QrCodePdf;
    }
}
