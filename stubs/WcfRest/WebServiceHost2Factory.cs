// Stand-in for Microsoft.ServiceModel.Web.WebServiceHost2Factory (WCF REST Starter Kit, not on
// NuGet). Global.asax.cs hands it to every ServiceRoute. What its hosts added to WCF's web host,
// a form post bound to a NameValueCollection parameter, is done by RestHost (see ServiceRoute).
using System.ServiceModel.Activation;

namespace Microsoft.ServiceModel.Web
{
    public class WebServiceHost2Factory : WebServiceHostFactory
    {
    }
}
