namespace ZALLADOR.Pages.EmailBody
{
    public partial class EmailBodySkinLeClub
    {
        protected global::System.Web.UI.WebControls.Image QrCodePdf;
    }
}
