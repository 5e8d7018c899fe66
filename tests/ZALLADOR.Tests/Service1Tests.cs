/*
 * Tests the SOAP endpoint at /Service1.svc through the shared Sitio fixture. Each test posts a
 * body with its SOAPAction and looks for fragments in the raw response text, so it checks
 * substrings rather than parsing the XML.
 */
using Xunit;

namespace ZALLADOR.Tests
{
    /// <summary>
    /// The Sitio collection gives these classes one shared Sitio instance and runs their tests one
    /// after another, not in parallel.
    /// </summary>
    [Collection("Sitio")]
    public class Service1Tests
    {
        readonly Sitio sitio;
        public Service1Tests(Sitio sitio) { this.sitio = sitio; }

        [Fact]
        public void GetDataYDataContractPorSoap()
        {
            string r = sitio.Soap("/Service1.svc", "http://tempuri.org/IService1/GetData",
                "<GetData xmlns=\"http://tempuri.org/\"><value>5</value></GetData>");
            Assert.Contains("<GetDataResult>You entered: 5</GetDataResult>", r);

            r = sitio.Soap("/Service1.svc", "http://tempuri.org/IService1/GetDataUsingDataContract",
                "<GetDataUsingDataContract xmlns=\"http://tempuri.org/\"><composite xmlns:a=\"http://schemas.datacontract.org/2004/07/ZALLADOR\"><a:BoolValue>true</a:BoolValue><a:StringValue>Hola </a:StringValue></composite></GetDataUsingDataContract>");
            // BoolValue is true, so StringValue "Hola " comes back with Suffix appended. The
            // trailing "</" ties the match to the end of that element's text.
            Assert.Contains("Hola Suffix</", r);
        }

        [Fact]
        public void CompositeNuloEsUnFault()
        {
            string r = sitio.Soap("/Service1.svc", "http://tempuri.org/IService1/GetDataUsingDataContract",
                "<GetDataUsingDataContract xmlns=\"http://tempuri.org/\"></GetDataUsingDataContract>");
            // With no composite element the operation has no argument to use, and the answer is a
            // SOAP fault whose text names the missing composite.
            Assert.Contains("<s:Fault>", r);
            Assert.Contains("composite", r);
        }
    }
}
