using System;
using System.Web.UI;

namespace ZALLADOR.Pages
{
    /// <summary>
    /// The page the confirmation mails are rendered in: the mail code creates it, loads an e-mail control
    /// into its Controls and runs it with Server.Execute, and the control's output is the mail's body.
    /// </summary>
    public partial class SendMail : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
