// Stand-in for the newer Transbank Webpay SDK (Transbank.Webpay, not served by NuGet): only the
// members the project calls, answered by the same Pasarela as the older SDK (no network).
namespace Transbank.Webpay
{
    using Transbank.Webpay.Wsdl.Normal;
    using Pasarela = global::Webpay.Transbank.Library.Pasarela;

    public class Configuration
    {
        public string Environment { get; set; }
        public string CommerceCode { get; set; }
        public string Password { get; set; }

        /// <summary>A configuration for the integration (test) environment of Webpay Plus.</summary>
        public static Configuration ForTestingWebpayPlusNormal()
        {
            return new Configuration { Environment = "INTEGRACION", CommerceCode = "0", Password = string.Empty };
        }
    }

    public class Webpay
    {
        private readonly Configuration config;

        public Webpay(Configuration config)
        {
            this.config = config;
        }

        public WebpayNormal NormalTransaction
        {
            get { return new WebpayNormal(config); }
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
    }
}

namespace Transbank.Webpay.Wsdl.Normal
{
    public class wsInitTransactionOutput : global::Webpay.Transbank.Library.Wsdl.Normal.wsInitTransactionOutput
    {
    }

    public class transactionResultOutput : global::Webpay.Transbank.Library.Wsdl.Normal.transactionResultOutput
    {
    }
}
