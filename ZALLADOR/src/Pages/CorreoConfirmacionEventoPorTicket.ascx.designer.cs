namespace ZALLADOR.Pages
{
    public partial class CorreoConfirmacionEventoPorTicket
    {
        protected global::System.Web.UI.WebControls.Image QrCodePdf;
        protected global::System.Web.UI.WebControls.Label lblwhen;
        protected global::System.Web.UI.WebControls.Label lblwhere;
        protected global::System.Web.UI.WebControls.Label lblwhere2;
        protected global::System.Web.UI.WebControls.Label lblwhere3;
    }
}
