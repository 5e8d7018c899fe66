// Stand-in for System.ServiceModel.Web.WebFaultException<T> (System.ServiceModel.Web.dll of the
// .NET Framework), which Mono 6.8 lacks: a FaultException<T> that carries the HTTP status code.
// RestHost answers it with that status code and its Detail as JSON.
using System.Net;
using System.Web;

namespace System.ServiceModel.Web
{
    public class WebFaultException<T> : FaultException<T>, IWebFault
    {
        public WebFaultException(T detail, HttpStatusCode statusCode)
            : base(detail, new FaultReason(HttpWorkerRequest.GetStatusDescription((int)statusCode)))
        {
            StatusCode = statusCode;
        }

        public HttpStatusCode StatusCode { get; private set; }

        Type IWebFault.DetailType { get { return typeof(T); } }

        object IWebFault.DetailObject { get { return Detail; } }
    }

    /// <summary>
    /// The non-generic WebFaultException (a fault with a status code and no detail); the code
    /// only tests an exception's type against it.
    /// </summary>
    public class WebFaultException : FaultException
    {
        public WebFaultException(HttpStatusCode statusCode)
            : base(new FaultReason(HttpWorkerRequest.GetStatusDescription((int)statusCode)))
        {
            StatusCode = statusCode;
        }

        public HttpStatusCode StatusCode { get; private set; }
    }

    /// <summary>What RestHost reads from a WebFaultException&lt;T&gt; of any T.</summary>
    internal interface IWebFault
    {
        HttpStatusCode StatusCode { get; }
        Type DetailType { get; }
        object DetailObject { get; }
    }
}
