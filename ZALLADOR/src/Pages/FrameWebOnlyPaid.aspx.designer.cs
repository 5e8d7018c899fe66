namespace ZALLADOR.Pages
{
    public partial class FrameWebOnlyPaid
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdculture;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdcurrentsymbol;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hddetail;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdamount;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdfacturaid;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdfuncionid;
    }
}
