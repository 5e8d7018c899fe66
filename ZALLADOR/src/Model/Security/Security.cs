/*
 * XML-signature support for WS-Security SOAP messages. XmlSignature extends SignedXml so signature
 * references can also point at elements marked with a wsu:Id attribute. XmlWSSecurity gives
 * subclasses helpers that find the wsse Security element and the SOAP header. It can also create
 * Signature elements in the XML-DSig namespace.
 */
using System;
using Microsoft.Web.Services3;
using System.Xml;
using ZALLADOR.Model.Common;

using System.Security.Cryptography.Xml;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

namespace ZALLADOR.Model.Security
{
    public class Class1
    {


    }    

    public sealed class XmlSignature : SignedXml
    {
        public XmlSignature(XmlElement element)
            : base(element)
        { }


        public override XmlElement GetIdElement(XmlDocument document, string idValue)
        {
            // Base SignedXml only matches plain Id, id or ID attributes. WS-Security marks signed
            // parts with wsu:Id in the utility namespace, so a second lookup follows.
            XmlElement elem = base.GetIdElement(document, idValue);
            if (elem == null)
            {
                XmlNamespaceManager nsmanager = new XmlNamespaceManager(document.NameTable);
                nsmanager.AddNamespace(Constants.WSU, Constants.WSSECURITY_UTILITY);

                // Constants.WSU_ID is a format string that takes the id. The namespace manager
                // resolves its wsu prefix in the XPath query.
                elem = (XmlElement)document.SelectSingleNode(String.Format(Constants.WSU_ID, idValue), nsmanager);
                if (elem == null)
                {
                    // A reference that neither lookup resolves ends signing or checking with a
                    // general Exception.
                    throw new Exception("Soap Message Not Exits Body Element");
                }
            }

            return elem;
        }
    }

    public class XmlWSSecurity
    {
        protected XmlNode GetSecurity(SoapEnvelope soap)
        {
            // Takes the first Security element in the WS-Security namespace, searching the whole
            // envelope.
            return soap.DocumentElement.GetElementsByTagName(Constants.SECURITY, Constants.WSSECURITY_SECEXT)[0];
        }

        protected XmlElement GetEnvelopeHeader(SoapEnvelope soap, XmlNamespaceManager nsmanager)
        {
            // The XPath prefix must be registered in the caller's nsmanager; only the first match
            // is returned.
            return (XmlElement)soap.DocumentElement.SelectNodes(Constants.ENVELOPE_SOAP_HEADER, nsmanager)[0];
        }

        protected XmlNode CreateNode(XmlElement element, string data)
        {
            // Creates the node in the element's document but does not insert it; the caller must
            // append it. The prefix comes from Constants.SIGNATURE, the local name from data, and
            // the namespace is XML-DSig.
            return element.OwnerDocument.CreateNode(XmlNodeType.Element, Constants.SIGNATURE, data, Constants.XMLDSIG);
        }

        protected XmlNode CreateNode(XmlNode node, string data)
        {
            // Same as the overload above, for callers that hold an XmlNode instead of an
            // XmlElement.
            return node.OwnerDocument.CreateNode(XmlNodeType.Element, Constants.SIGNATURE, data, Constants.XMLDSIG);
        }
    }


}
