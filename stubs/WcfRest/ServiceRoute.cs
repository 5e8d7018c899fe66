// Stand-in for System.ServiceModel.Activation.ServiceRoute (System.ServiceModel.Activation.dll of
// the .NET Framework; Mono 6.8's copy of that assembly lacks it). Added to RouteTable.Routes, it
// sends every request under "<prefix>/" to RestHost, which runs the service's [WebGet] and
// [WebInvoke] operations inside the ASP.NET request. RestHost is the host that the factory
// would build, so the factory itself is not called.
using System.Web.Routing;

namespace System.ServiceModel.Activation
{
    public class ServiceRoute : Route
    {
        public ServiceRoute(string routePrefix, ServiceHostFactoryBase serviceHostFactory, Type serviceType)
            : base(routePrefix + "/{*pathInfo}", new RestHost(routePrefix, serviceType))
        {
        }
    }
}
