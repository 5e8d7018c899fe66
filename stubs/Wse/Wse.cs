// Stand-in for WSE 3.0 (Microsoft.Web.Services3, not served by NuGet): only the members the
// project calls. A SOAP envelope is an XmlDocument; a filter works on one envelope and says
// whether processing goes on; a policy is the list of assertions a proxy is given.
using System.Collections.ObjectModel;
using System.Xml;

namespace Microsoft.Web.Services3
{
    public class SoapEnvelope : XmlDocument
    {
    }

    public enum SoapFilterResult
    {
        Continue,
        Terminate
    }

    public abstract class SoapFilter
    {
        public abstract SoapFilterResult ProcessMessage(SoapEnvelope envelope);
    }
}

namespace Microsoft.Web.Services3.Design
{
    public abstract class PolicyAssertion
    {
    }

    public class Policy
    {
        private readonly Collection<PolicyAssertion> assertions = new Collection<PolicyAssertion>();

        public Collection<PolicyAssertion> Assertions
        {
            get { return assertions; }
        }
    }
}
