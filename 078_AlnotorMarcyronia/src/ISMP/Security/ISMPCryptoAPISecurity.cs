/*
 * Produces CMS signatures with a certificate found by thumbprint: authentication data gets an
 * attached signature returned as raw bytes, and documents get a detached signature returned as
 * Base64. Every public method goes through SignInternal, which throws if no certificate is found.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Alnotor.Marcyronia.ISMP.Security
{
    public class ISMPCryptoAPISecurity : ISMPSecurityBase
    {
        public override byte[] SignAuthData(byte[] data, string certificateThumb)
        {
            return SignInternal(data, certificateThumb, false);
        }

        public override string SignDocument(string document, string certificateThumb)
        {
            return Convert.ToBase64String(SignInternal(Encoding.UTF8.GetBytes(document), certificateThumb, true));
        }

        public override string SignDocument(byte[] document, string certificateThumb)
        {
            return Convert.ToBase64String(SignInternal(document, certificateThumb, true));
        }

        private byte[] SignInternal(byte[] data, string certificateThumb, bool detached)
        {
            X509Certificate2 cert = FindCertificate(certificateThumb);
            if (cert == null)
                throw new MarcyroniaException(string.Format("Сертификат с отпечатком {0} не найден среди личных сертификатов.", certificateThumb));

            ContentInfo contentInfo = new ContentInfo(data);
            // Attached mode (detached false) embeds the signed bytes in the output; detached mode
            // leaves them out, so the receiver needs the original document alongside the
            // signature.
            SignedCms signedCms = new SignedCms(contentInfo, detached);
            CmsSigner signer = new CmsSigner(SubjectIdentifierType.IssuerAndSerialNumber, cert);

            signer.SignedAttributes.Add(new Pkcs9SigningTime(DateTime.Now));
            // With silent set to false, the crypto provider may show a prompt, such as a key PIN
            // dialog.
            signedCms.ComputeSignature(signer, false);
            return signedCms.Encode();
        }
    }
}
