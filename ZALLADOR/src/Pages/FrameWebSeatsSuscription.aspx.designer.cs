namespace ZALLADOR.Pages
{


    public partial class FrameWebSeatsSuscription
    {

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdsuscription;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdcurrency;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden cantidadMaxima;
    }
}
