// Stand-in for the older Transbank Webpay SDK (Webpay.Transbank.Library, not served by NuGet):
// only the members the project calls, answered by Pasarela (no network). Url, Timeout and the
// WSE policy of the nullify proxy are kept but not used.
using System;
using Webpay.Transbank.Library.Wsdl.Normal;
using Webpay.Transbank.Library.Wsdl.Nullify;

namespace Webpay.Transbank.Library
{
    public class Configuration
    {
        public string Environment { get; set; }
        public string CommerceCode { get; set; }
        public string PublicCert { get; set; }
        public string WebpayCert { get; set; }
        public string Password { get; set; }
    }

    public class Webpay
    {
        /// <summary>Set only by tests: while false, every payment is declined.</summary>
        public static bool ApproveCharges
        {
            get { return Pasarela.ApproveCharges; }
            set { Pasarela.ApproveCharges = value; }
        }

        private readonly Configuration config;

        public Webpay(Configuration config)
        {
            this.config = config;
        }

        public WebpayNormal getNormalTransaction()
        {
            return new WebpayNormal(config);
        }

        public WebpayNullify getNullifyTransaction()
        {
            return new WebpayNullify();
        }
    }

    public class WebpayNormal
    {
        private readonly Configuration config;

        public WebpayNormal(Configuration config)
        {
            this.config = config;
        }

        public wsInitTransactionOutput initTransaction(decimal amount, string buyOrder, string sessionId, string urlReturn, string urlFinal)
        {
            return Pasarela.Iniciar<wsInitTransactionOutput>(config.CommerceCode, amount, buyOrder, sessionId, urlReturn, urlFinal);
        }

        public transactionResultOutput getTransactionResult(string token)
        {
            return Pasarela.Resultado<transactionResultOutput>(token);
        }

        public bool acknowledgeTransaction(string token)
        {
            // Unlike the SDK, which sends the acknowledgement to Transbank, this sends nothing and
            // only reports whether getTransactionResult has already run for the token.
            return Pasarela.Reconocer(token);
        }
    }

    public class WebpayNullify
    {
        public nullificationOutput nullify(string authorizationCode, decimal authorizedAmount, string buyOrder, decimal nullifyAmount, string commerceId)
        {
            return Pasarela.Anular(authorizationCode, authorizedAmount, buyOrder, nullifyAmount);
        }
    }

    /// <summary>The WS-Security policy of a Transbank proxy: the configuration it signs with.</summary>
    public class CustomPolicyAssertion : Microsoft.Web.Services3.Design.PolicyAssertion
    {
        public CustomPolicyAssertion(Configuration config)
        {
            Config = config;
        }

        public Configuration Config { get; private set; }
    }
}

namespace Webpay.Transbank.Library.Wsdl.Normal
{
    public class wsInitTransactionOutput
    {
        public string token { get; set; }
        public string url { get; set; }
    }

    public class cardDetail
    {
        public string cardNumber { get; set; }
        public string cardExpirationDate { get; set; }
    }

    public class wsTransactionDetailOutput
    {
        public decimal amount { get; set; }
        public string authorizationCode { get; set; }
        public string buyOrder { get; set; }
        public string commerceCode { get; set; }
        public string paymentTypeCode { get; set; }
        public int responseCode { get; set; }
        public decimal sharesAmount { get; set; }
        public int sharesNumber { get; set; }
    }

    public class transactionResultOutput
    {
        public string accountingDate { get; set; }
        public string buyOrder { get; set; }
        public cardDetail cardDetail { get; set; }
        public wsTransactionDetailOutput[] detailOutput { get; set; }
        public string sessionId { get; set; }
        public DateTime transactionDate { get; set; }
        public string VCI { get; set; }
    }
}

namespace Webpay.Transbank.Library.Wsdl.Nullify
{
    public class nullificationInput
    {
        public string authorizationCode { get; set; }
        public decimal authorizedAmount { get; set; }
        public string buyOrder { get; set; }
        public long commerceId { get; set; }
        public decimal nullifyAmount { get; set; }
    }

    public class nullificationOutput
    {
        public string authorizationCode { get; set; }
        public DateTime authorizationDate { get; set; }
        public decimal balance { get; set; }
        public decimal nullifiedAmount { get; set; }
        public string token { get; set; }
    }

    public class WSCommerceIntegrationServiceImplService : IDisposable
    {
        public string Url { get; set; }
        public int Timeout { get; set; }
        public bool UseDefaultCredentials { get; set; }
        public Microsoft.Web.Services3.Design.Policy Policy { get; private set; }

        public void SetPolicy(Microsoft.Web.Services3.Design.Policy policy)
        {
            Policy = policy;
        }

        public nullificationOutput nullify(nullificationInput input)
        {
            return Pasarela.Anular(input.authorizationCode, input.authorizedAmount, input.buyOrder, input.nullifyAmount);
        }

        public void Dispose()
        {
        }
    }
}
