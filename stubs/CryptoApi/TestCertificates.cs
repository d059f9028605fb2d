// Stand-in for the certificate lookup behind 078's ISMPCryptoAPISecurity: the Windows personal certificate store
// holding the participant's (GOST) certificate with its private key (CryptoAPI). Register puts a test certificate
// with its private key into the CurrentUser personal store, where ISMPSecurityBase.FindCertificate finds it by its
// thumbprint; the signing itself stays the project's (SignedCms). Mono's store keeps private keys apart, in key
// containers named by the certificate (the hex SHA-256, its signature's hash, of the to-be-signed part), and does
// not write them when a certificate is added, so Register writes the key there too (for certificates valid up to
// 2049: Mono names the container from its own encoding, which differs for later dates). A thumbprint never registered
// is not found, and the signer refuses it.
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Alnotor.Marcyronia.CryptoApiStandIn
{
    public static class TestCertificates
    {
        /// <summary>
        /// Adds the certificate of a PKCS#12 file with its private key to the store; returns its thumbprint.
        /// </summary>
        public static string Register(byte[] pfx, string password)
        {
            var cert = new X509Certificate2(pfx, password, X509KeyStorageFlags.PersistKeySet | X509KeyStorageFlags.Exportable);
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            try { store.Add(cert); }
            finally { store.Close(); }
            if (Type.GetType("Mono.Runtime") != null)
            {
                using (var key = new RSACryptoServiceProvider(new CspParameters { KeyContainerName = MonoKeyContainer(cert) }))
                {
                    key.ImportParameters(((RSA)cert.PrivateKey).ExportParameters(true));
                    key.PersistKeyInCsp = true;
                }
            }
            return cert.Thumbprint;
        }

        /// <summary>
        /// Takes the certificate, and its key, out of the store again.
        /// </summary>
        public static void Remove(string thumbprint)
        {
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            try
            {
                foreach (X509Certificate2 cert in store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false))
                {
                    store.Remove(cert);
                    if (Type.GetType("Mono.Runtime") != null)
                        using (var key = new RSACryptoServiceProvider(new CspParameters { KeyContainerName = MonoKeyContainer(cert) }))
                            key.PersistKeyInCsp = false;
                }
            }
            finally { store.Close(); }
        }

        private static string MonoKeyContainer(X509Certificate2 cert)
        {
            byte[] der = cert.RawData;
            int start = ContentStart(der, 0, out _);
            int tbsEnd = ContentStart(der, start, out int length) + length;
            using (var sha = SHA256.Create())
                return BitConverter.ToString(sha.ComputeHash(der, start, tbsEnd - start)).Replace("-", "");
        }

        // The offset of a DER element's content, and its length.
        private static int ContentStart(byte[] der, int offset, out int length)
        {
            int i = offset + 1;
            length = der[i++];
            if ((length & 0x80) != 0)
            {
                int bytes = length & 0x7f;
                length = 0;
                while (bytes-- > 0)
                    length = (length << 8) | der[i++];
            }
            return i;
        }
    }
}
