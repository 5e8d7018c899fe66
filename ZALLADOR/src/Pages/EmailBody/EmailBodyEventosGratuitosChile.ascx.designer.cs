namespace ZALLADOR.Pages.EmailBody
{
    public partial class EmailBodyEventosGratuitosChile
    {
        protected global::System.Web.UI.WebControls.Image QrCodePdf;
    }
}
