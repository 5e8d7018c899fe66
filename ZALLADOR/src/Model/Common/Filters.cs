/*
 * WSE SOAP filters that check and add XML signatures. The input filter checks each incoming
 * envelope's signature against the public certificate from config. It lets processing continue
 * only when the check passes. The output filter signs each outgoing envelope with the certificate
 * and password from config. Both load their certificate again for every message.
 */
using Microsoft.Web.Services3;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using ZALLADOR.Model.Security;
using Webpay.Transbank.Library;
using System.Security.Cryptography;

namespace ZALLADOR.Model.Common
{
      public class ClientInputFilter : SoapFilter
    {
        private Configuration config;
        public ClientInputFilter(Configuration config)
        {
            this.config = config;
        }

        public override SoapFilterResult ProcessMessage(SoapEnvelope envelope)
        {
            WSSecuritySignature<SoapEnvelope, X509Certificate2> validator = new WSSecuritySignature<SoapEnvelope, X509Certificate2>();

            // Built from config on every call; nothing is cached between messages.
            X509Certificate2 certificateSignature = new X509Certificate2(config.PublicCert);
            // Terminate stops the pipeline, so an envelope with a bad or missing signature never
            // reaches the caller as a normal reply.
            if (validator.CheckSignature(envelope, certificateSignature))
            {
                return SoapFilterResult.Continue;
            }
            else
                return SoapFilterResult.Terminate;
        }


    }

    public class ClientOutputFilter : SoapFilter
    {
        private string issuerNameCertificate = null;
        private Configuration config;

        public ClientOutputFilter(string issuerNameCertificate, Configuration config)
        {
            this.issuerNameCertificate = issuerNameCertificate;
            this.config = config;
        }

        public override SoapFilterResult ProcessMessage(SoapEnvelope envelope)
        {
            WSSecuritySignature<SoapEnvelope, X509Certificate2> signer = new WSSecuritySignature<SoapEnvelope, X509Certificate2>();
            // The password opens the certificate's private key, which signing needs.
            X509Certificate2 certificate = new X509Certificate2(config.WebpayCert, config.Password);
            try
            {
                signer.Signature(envelope, certificate);
            }
            finally
            {
                // Reset frees the certificate's resources even when Signature throws. The
                // exception still propagates, and Continue is never returned in that case.
                certificate.Reset();
            }
            return SoapFilterResult.Continue;
        }
    }

}
