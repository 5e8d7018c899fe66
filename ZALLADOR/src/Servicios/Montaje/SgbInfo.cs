/*
 * Declares an empty WCF service contract class that defines no operations, is created anew for
 * each call and may run in ASP.NET compatibility mode.
 */
using System.Web;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;
using System.Dynamic;

using Newtonsoft.Json;
using System.ServiceModel.Channels;

namespace ZALLADOR.Servicios.Montaje
{
    [System.ServiceModel.ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SgbInfo
    {
    }
}
