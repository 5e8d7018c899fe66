/*
 * Page whose load handler is empty, so it assigns none of its hidden inputs.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace ZALLADOR.Pages
{
    public partial class FrameWebHtml : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
