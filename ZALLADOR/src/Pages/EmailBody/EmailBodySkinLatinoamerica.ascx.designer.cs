namespace ZALLADOR.Pages.EmailBody
{
    public partial class EmailBodySkinLatinoamerica
    {
        protected global::System.Web.UI.WebControls.Image QrCodePdf;
    }
}
