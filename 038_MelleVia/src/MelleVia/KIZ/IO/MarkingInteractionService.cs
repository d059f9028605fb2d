/*
 * Signs an XML message and exchanges it with a marking-system endpoint over SOAP 1.1, returning
 * the decoded reply text. Both public communicate methods take the same path: resolve the
 * certificate from the thumbprint, sign the message, wrap the signed envelope in a WCF Message
 * through CreateMessage, send it with the channel's client, then unwrap the base64 payload of the
 * reply. The two static validation methods are separate and check signatures on documents already
 * received.
 */
using System;
using System.IO;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using MelleVia.KIZ.IO.Helpers;
using MelleVia.KIZ.IO.Marcyronia;
using MelleVia.KIZ.IO.RXMarcyroniaService;
using MelleVia.KIZ.IO.TXMarcyroniaService;

namespace MelleVia.KIZ.IO
{
    /// <summary>
    /// Сервис взаимодействия с системой маркировки.
    /// </summary>
    public class MarkingInteractionService : IMarkingInteractionService
    {
        /// <summary>
        /// Общение по исходящему каналу
        /// </summary>
        public string CommunicateMessageTX(string xmlMessage, ref string certificateThumbprint)
        {
            var signedEnvelope = ProduceSignedEnvelope(xmlMessage, ref certificateThumbprint);

            return SendToTxService(signedEnvelope);
        }

        /// <summary>
        /// Общение по входящему каналу
        /// </summary>
        public string CommunicateMessageRX(string xmlMessage, ref string certificateThumbprint)
        {
            var signedEnvelope = ProduceSignedEnvelope(xmlMessage, ref certificateThumbprint);

            return SendToRxService(signedEnvelope);
        }

        private string ProduceSignedEnvelope(string xmlMessage, ref string certificateThumbprint)
        {
            // The thumbprint is passed by reference, so whatever the helper leaves in it is used
            // for signing and is seen by the caller.
            CertificateHelper.GetCerteficate(ref certificateThumbprint);

            var signedEnvelope = CriptoPROCSPWrapper.SignSmev(xmlMessage, certificateThumbprint);
            return signedEnvelope;
        }

        private string SendToTxService(string signedEnvelope)
        {
            var client = new IncomingServiceClient();

            try
            {
                System.ServiceModel.Channels.Message response = null;
                // The message is handed over through a callback because it reads lazily from the
                // XmlReader, so it must be sent before CreateMessage closes the reader.
                CreateMessage(signedEnvelope, "", message =>
                {
                    try
                    {
                        response = client.CommunicateMessage(message);
                    }
                    catch (Exception ex)
                    {
                        // Any failure in the call is rethrown as CommunicationException labelled
                        // TX with the cause kept inside; DecodeMessage is then skipped.
                        throw new CommunicationException("Ошибка обмена сообщениями с сервисом маркировки (TX)", ex);
                    }
                });

                // The response is read only after the callback has returned normally.
                return DecodeMessage(response);
            }
            finally
            {
                // The client is disposed in every case, including when the exchange or the
                // decoding throws.
                if (client != null)
                {
                    ((IDisposable)client).Dispose();
                }
            }
        }

        private string SendToRxService(string signedEnvelope)
        {
            var client = new OutgoingServiceClient();

            try
            {
                System.ServiceModel.Channels.Message response = null;
                CreateMessage(signedEnvelope, "", message =>
                {
                    try
                    {
                        response = client.CommunicateMessage(message);
                    }
                    catch (Exception ex)
                    {
                        // Failures on this channel carry the RX label.
                        throw new CommunicationException("Ошибка обмена сообщениями с сервисом маркировки (RX)", ex);
                    }
                });

                return DecodeMessage(response);
            }
            finally
            {
                if (client != null)
                {
                    ((IDisposable)client).Dispose();
                }
            }
        }

        private string DecodeMessage(System.ServiceModel.Channels.Message respond)
        {
            var responseBody = new XmlDocument();
            // A null resolver stops any external DTDs or entities in the reply from being fetched.
            responseBody.XmlResolver = null;
            // Wrapping the message text in a root element gives LoadXml a single document element
            // to parse.
            responseBody.LoadXml("<root>" + respond.ToString() + "</root>");
            // Only the first base64Binary element in the XML Schema namespace is read. If there is
            // none, the indexer yields null and the InnerText access throws.
            byte[] signedEnvelopeBytes = System.Convert.FromBase64String(responseBody.GetElementsByTagName("base64Binary", "http://www.w3.org/2001/XMLSchema")[0].InnerText);
            // The decoded bytes are taken as UTF-8 text.
            return System.Text.Encoding.UTF8.GetString(signedEnvelopeBytes);
        }

        /// <summary>
        /// Проверка подписи
        /// </summary>
        public static void ValidateSignCOM(XmlDocument xmlDocument)
        {
            var signedElements = xmlDocument.GetElementsByTagName("Signature", "http://www.w3.org/2000/09/xmldsig#")[0];
            // The whole document's outer XML is passed to the wrapper for verification; the local
            // result is not used afterwards.
            var cadesSignedXml = CriptoPROCSPWrapper.Verify(xmlDocument.OuterXml);
        }

        /// <summary>
        /// Проверка подписи
        /// </summary>
        public static void ValidateSign(XmlDocument xmlDocument)
        {
            var signedElements = xmlDocument.GetElementsByTagName("Signature", "http://www.w3.org/2000/09/xmldsig#");
            var signedXml = new MarkingSignedXml(xmlDocument);

            signedXml.LoadXml((XmlElement)signedElements[0]);
            // These two assignments replace whatever the loaded SignedInfo declared, so the check
            // always uses RSA-SHA1 with inclusive C14N.
            signedXml.SignedInfo.SignatureMethod = ("http://www.w3.org/2000/09/xmldsig#rsa-sha1");
            signedXml.SignedInfo.CanonicalizationMethod = ("http://www.w3.org/TR/2001/REC-xml-c14n-20010315");
            // The signing certificate is located through a WS-Security SecurityTokenReference
            // inside KeyInfo, not through an embedded X509Data.
            var keyInfoList = signedXml.KeyInfo.GetXml().GetElementsByTagName("SecurityTokenReference", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd");
            if (keyInfoList == null || keyInfoList.Count == 0)
                throw new XmlException("Тип SecurityTokenReference не найден");

            var referenceList = ((XmlElement)keyInfoList[0]).GetElementsByTagName("Reference", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd");
            var securityTokenReference = referenceList.Count > 0 ? ((XmlElement)referenceList[0]).GetAttribute("URI") : null;
            // The reference must be a same-document fragment. For example, "#Cert-1" passes and is
            // looked up as "Cert-1"; an empty URI or one without '#' is rejected.
            if (String.IsNullOrEmpty(securityTokenReference) || securityTokenReference[0] != '#')
                throw new XmlException("Тип SecurityTokenReference не найден");

            var certificateElement = signedXml.GetIdElement(xmlDocument, securityTokenReference.Substring(1));
            if (certificateElement == null)
                throw new XmlException("Сертификат подписи не найден");

            // The referenced element's text must be a base64-encoded certificate.
            var certificate = new X509Certificate2(Convert.FromBase64String(certificateElement.InnerText));
            // Passing false makes the check cover the certificate's validity as well as the
            // signature value.
            if (!signedXml.CheckSignature(certificate, false))
                throw new SecurityException("Сообщение было подписано неверным сертификатом");
        }

        private void CreateMessage(string signedEnvelope, string action, Action<System.ServiceModel.Channels.Message> result)
        {
            using (var stringReader = new StringReader(signedEnvelope))
            {
                using (XmlReader xmlReader = XmlReader.Create(stringReader))
                {
                    // Both callers pass an empty action. The reader stays open only for the
                    // duration of the callback.
                    var message = System.ServiceModel.Channels.Message.CreateMessage(MessageVersion.Soap11, action, xmlReader);
                    result(message);
                }
            }
        }
    }
}
