using System;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using Microsoft.Web.Services3;

namespace ZALLADOR.Model.Security
{
    /// <summary>
    /// Firma el Body de un sobre SOAP dentro de su cabecera wsse:Security, y verifica esa firma.
    /// </summary>
    public class WSSecuritySignature<TEnvelope, TCert> : XmlWSSecurity
        where TEnvelope : SoapEnvelope
        where TCert : X509Certificate2
    {
        /// <summary>
        /// Devuelve false si el sobre no trae firma o si no la hizo la llave pública del certificado.
        /// </summary>
        public bool CheckSignature(TEnvelope envelope, TCert certificate)
        {
            XmlElement security = GetSecurity(envelope) as XmlElement;
            if (security == null)
                return false;
            XmlNodeList firmas = security.GetElementsByTagName("Signature", Constants.XMLDSIG);
            if (firmas.Count == 0)
                return false;
            XmlSignature signed = new XmlSignature(envelope.DocumentElement);
            signed.LoadXml((XmlElement)firmas[0]);
            return signed.CheckSignature(certificate, true);
        }

        /// <summary>
        /// Marca el Body con un wsu:Id, lo firma con la llave privada del certificado y deja la firma
        /// en wsse:Security, creando la cabecera que falte.
        /// </summary>
        public void Signature(TEnvelope envelope, TCert certificate)
        {
            XmlNamespaceManager nsmanager = new XmlNamespaceManager(envelope.NameTable);
            nsmanager.AddNamespace(Constants.SOAP, Constants.SOAP_ENVELOPE);
            XmlElement body = (XmlElement)envelope.SelectSingleNode(Constants.ENVELOPE_SOAP_BODY, nsmanager);
            if (body == null)
                throw new Exception("Soap Message Not Exits Body Element");

            XmlElement header = GetEnvelopeHeader(envelope, nsmanager);
            if (header == null)
            {
                header = envelope.CreateElement(Constants.SOAP, "Header", Constants.SOAP_ENVELOPE);
                envelope.DocumentElement.InsertBefore(header, body);
            }
            XmlElement security = GetSecurity(envelope) as XmlElement;
            if (security == null)
            {
                security = envelope.CreateElement(Constants.WSSE, Constants.SECURITY, Constants.WSSECURITY_SECEXT);
                header.AppendChild(security);
            }

            string id = body.GetAttribute("Id", Constants.WSSECURITY_UTILITY);
            if (string.IsNullOrEmpty(id))
            {
                id = "Body-" + Guid.NewGuid().ToString("N");
                XmlAttribute atributo = envelope.CreateAttribute(Constants.WSU, "Id", Constants.WSSECURITY_UTILITY);
                atributo.Value = id;
                body.Attributes.Append(atributo);
            }

            XmlSignature signed = new XmlSignature(envelope.DocumentElement);
            signed.SigningKey = certificate.PrivateKey;
            signed.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigExcC14NTransformUrl;
            Reference referencia = new Reference("#" + id);
            referencia.AddTransform(new XmlDsigExcC14NTransform());
            signed.AddReference(referencia);
            KeyInfo keyInfo = new KeyInfo();
            keyInfo.AddClause(new KeyInfoX509Data(certificate));
            signed.KeyInfo = keyInfo;
            signed.ComputeSignature();
            security.AppendChild(envelope.ImportNode(signed.GetXml(), true));
        }
    }
}
