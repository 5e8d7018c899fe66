namespace ZALLADOR.Pages.EmailBody
{
    public partial class EmailBodySkinBELRARIA
    {
        protected global::System.Web.UI.WebControls.Image QrCodePdf;
    }
}
