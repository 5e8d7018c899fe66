/*
 * Holds the prefixes, namespace URIs and XPath strings used to find the SOAP header, body and
 * WS-Security elements. Each prefix must be bound to its namespace in an XmlNamespaceManager
 * before these XPath strings can be evaluated.
 */
using System.Security.Cryptography.Xml;

namespace ZALLADOR.Model.Security
{
    /// <summary>
    /// Nombres y espacios de nombres de WS-Security y XML-DSig que usan XmlSignature y
    /// XmlWSSecurity.
    /// </summary>
    public static class Constants
    {
        public const string SOAP = "soap";
        public const string SOAP_ENVELOPE = "http://schemas.xmlsoap.org/soap/envelope/";
        public const string ENVELOPE_SOAP_HEADER = "/soap:Envelope/soap:Header";
        public const string ENVELOPE_SOAP_BODY = "/soap:Envelope/soap:Body";
        public const string WSSE = "wsse";
        public const string SECURITY = "Security";
        public const string WSSECURITY_SECEXT = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        public const string WSU = "wsu";
        public const string WSSECURITY_UTILITY = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
        /// <summary>
        /// Composite format string: string.Format with an id yields an XPath that matches any
        /// element whose wsu:Id equals that id.
        /// </summary>
        public const string WSU_ID = "//*[@wsu:Id='{0}']";
        public const string SIGNATURE = "ds";
        public const string XMLDSIG = SignedXml.XmlDsigNamespaceUrl;
    }
}
