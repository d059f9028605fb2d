// Stand-in for the Windows CryptoAPI host service that ISMPCryptoAPISecurity signs through (a GOST
// certificate in the personal store, found by thumbprint). Here each thumbprint gets an RSA test key made on
// the fly; a signature carries the public key, as a CMS signature carries the signer's certificate.
// Signature layout (little-endian Int32 lengths): key length, public key (CSP blob), content length,
// content (attached signatures only), signature length, SHA-256 RSA signature of the content.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Alnotor.Marcyronia.ISMP.Security;

namespace Alnotor.Marcyronia.CryptoApiStandIn
{
    public class TestKeySecurity : ISMPSecurityBase
    {
        private readonly Dictionary<string, RSACryptoServiceProvider> _keys = new Dictionary<string, RSACryptoServiceProvider>();

        public override byte[] SignAuthData(byte[] data, string certificateThumb)
        {
            return Sign(data, certificateThumb, false);
        }

        public override string SignDocument(string document, string certificateThumb)
        {
            return Convert.ToBase64String(Sign(Encoding.UTF8.GetBytes(document), certificateThumb, true));
        }

        public override string SignDocument(byte[] document, string certificateThumb)
        {
            return Convert.ToBase64String(Sign(document, certificateThumb, true));
        }

        private byte[] Sign(byte[] data, string certificateThumb, bool detached)
        {
            if (string.IsNullOrEmpty(certificateThumb))
                throw new MarcyroniaException(string.Format("Сертификат с отпечатком {0} не найден среди личных сертификатов.", certificateThumb));
            RSACryptoServiceProvider key;
            lock (_keys)
            {
                if (!_keys.TryGetValue(certificateThumb, out key))
                {
                    key = new RSACryptoServiceProvider(2048);
                    _keys.Add(certificateThumb, key);
                }
            }
            byte[] signature = key.SignData(data, CryptoConfig.MapNameToOID("SHA256"));
            byte[] publicKey = key.ExportCspBlob(false);
            using (var ms = new MemoryStream())
            using (var w = new BinaryWriter(ms))
            {
                w.Write(publicKey.Length);
                w.Write(publicKey);
                byte[] content = detached ? new byte[0] : data;
                w.Write(content.Length);
                w.Write(content);
                w.Write(signature.Length);
                w.Write(signature);
                w.Flush();
                return ms.ToArray();
            }
        }
    }
}
