namespace ZALLADOR.Pages
{
    public partial class FramePaidTB
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdurl;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdtoken;

        protected global::System.Web.UI.HtmlControls.HtmlInputText txtmessage;
    }
}
