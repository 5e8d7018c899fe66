namespace ZALLADOR.Pages
{
    public partial class FrameMapasWeb
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdfunctionid;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdcurrency;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hddistribucionid;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdtiposEntrada;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden cantidadMaxima;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hduserid;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdmapid;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdtaquilla;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdetapaid;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdculture;
    }
}
