/*
 * Holds four strings per ticket, Tipo, Fila, Puesto and Puerta, which the TableTicketsSimple
 * methods write into table cells.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ZALLADOR.Pages
{
    public class EntradaDetallada
    {
        public string Tipo { get; set; }
        public string Fila { get; set; }
        public string Puesto { get; set; }
        public string Puerta { get; set; }
    }
}
