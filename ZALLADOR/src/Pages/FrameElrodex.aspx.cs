/*
 * A web page whose load handler is empty, so no server-side work runs on load.
 */
using System;
namespace ZALLADOR.Pages
{
    public class FrameElrodex : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
