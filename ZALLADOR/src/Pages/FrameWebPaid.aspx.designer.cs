namespace ZALLADOR.Pages
{
    public partial class FrameWebPaid
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdculture;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdcurrentsymbol;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdconsumidor;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hddetail;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdTaquilla;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdamount;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdsuscription;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdskin;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdbillingadress;
    }
}
