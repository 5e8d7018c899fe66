/*
 * Page class with an empty Page_Load and one static Canal instance.
 */
using ZALLADOR.Objetos;
using NLog;
using System;
using System.Web.Configuration;
using System.Web.Script.Serialization;
using System.Web.Services;
using System.Web.UI;

namespace ZALLADOR.Pages
{
    [System.ServiceModel.Activation.AspNetCompatibilityRequirements(RequirementsMode = System.ServiceModel.Activation.AspNetCompatibilityRequirementsMode.Allowed)]
    public partial class SeatingChart : System.Web.UI.Page
    {
        /// <summary>
        /// Because it is static, one Canal is created when the class is first used and is shared by
        /// every request and page instance.
        /// </summary>
        private static Canal canal = new Canal();
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
