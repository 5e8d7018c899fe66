/*
 * Holds only an order number string and a ConfirmacionSuscripcion object for a subscription email
 * user control; Page_Load does nothing and no HTML is built here.
 */
using ZALLADOR.Objetos;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ZALLADOR.Pages.EmailBody
{
    /// <summary>
    /// Correo de Confirmacion de Suscripcion
    /// </summary>
    public class EmailBodyMembershipChile : System.Web.UI.UserControl
    {
        #region Properties
        public string numberOrderOriginal { get; set; }

        public ConfirmacionSuscripcion confirmacion { get; set; }
        #endregion

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {

        }
        #endregion

    }
}
