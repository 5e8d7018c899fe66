namespace ZALLADOR.Pages
{
    public partial class CorreoConfirmacionEventoNuevoSkin
    {
        protected global::System.Web.UI.WebControls.Label idioma;
        protected global::System.Web.UI.WebControls.Label eventoid;
        protected global::System.Web.UI.WebControls.Label nombreFundacionOrg;
        protected global::System.Web.UI.WebControls.Label eticketmessage;
        protected global::System.Web.UI.WebControls.Image QrCodePdf;
        protected global::System.Web.UI.WebControls.Label ordenLabel;
        protected global::System.Web.UI.WebControls.Label tituloLabel;
        protected global::System.Web.UI.WebControls.Label puestosLabel;
        protected global::System.Web.UI.WebControls.Label lblwhen;
        protected global::System.Web.UI.WebControls.Label lblwhen2;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.Label lblwhere;
        protected global::System.Web.UI.WebControls.Label lblwhere2;
        protected global::System.Web.UI.WebControls.Label lblwhere3;
    }
}
