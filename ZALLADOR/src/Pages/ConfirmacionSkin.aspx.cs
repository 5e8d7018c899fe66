/*
 * Loads one order's confirmation for the markup to render. It reads the order number, language and
 * skin from the request and picks date and time format strings from the language.
 */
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

        /// <summary>
        /// La confirmación de la orden pagada (TransaccionID, la transacción que la pagó), en el idioma Idioma ("es" si
        /// no se da) y con el skin SkinID, para el markup.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            numberorder = Request["TransaccionID"];
            idioma = string.IsNullOrEmpty(Request["Idioma"]) ? "es" : Request["Idioma"].ToLower();
            // Any language other than "es" gets month-first dates and a 12-hour clock. For
            // example, "EN" is lowercased to "en" and yields "MM/dd/yyyy" and "hh:mm tt".
            formatoFecha = idioma == "es" ? "dd/MM/yyyy" : "MM/dd/yyyy";
            formatoHora = idioma == "es" ? "HH:mm" : "hh:mm tt";
            hdskin.Value = Request["SkinID"];
            // int.Parse throws when TransaccionID is absent or not a whole number, so confirmacion
            // is then never set.
            using (DatabaseDataContext db = new DatabaseDataContext())
                confirmacion = new Servicios.Montaje.SgbVenta().ObtenerConfirmacion(db, int.Parse(numberorder));
        }
    }
}
