namespace ZALLADOR.Pages
{
    public partial class FrameWebDisponible
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdfunctionid;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdcurrency;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdtiposEntrada;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden cantidadMaxima;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hduserid;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdmapid;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdculture;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdqtymax;
    }
}
