using System.Collections.Concurrent;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using ZALLADOR.Model;
using TM.Resources;

namespace ZALLADOR.Pages
{
    public class ConfirmacionSkin : Page
    {
        public Objetos.Confirmacion confirmacion;
        public string numberorder;
        public string idioma;
        public string formatoHora;
        public string formatoFecha;

        protected HtmlInputHidden hdskin;
    }
}
