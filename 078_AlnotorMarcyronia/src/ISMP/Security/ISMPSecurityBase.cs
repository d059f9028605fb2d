/*
 * Gives signing implementations a shared base. Derived classes supply the byte-level signing,
 * while the string form of SignAuthData encodes the text as UTF-8, signs it and returns Base64.
 * FindCertificate looks up a certificate by thumbprint in the personal store, first machine-wide
 * and then for the current user.
 */
namespace Alnotor.Marcyronia.ISMP.Security
{
    using System;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;

    public abstract class ISMPSecurityBase : IISMPSecurity
    {
        public abstract string SignDocument(byte[] document, string certificateThumb);
        public abstract string SignDocument(string document, string certificateThumb);
        public abstract byte[] SignAuthData(byte[] data, string certificateThumb);
        /// <summary>
        /// Virtual, so a derived class can replace it. By default, "abc" becomes the UTF-8 bytes 61
        /// 62 63, those bytes go to the abstract byte overload, and the signature it returns comes
        /// back as Base64 text.
        /// </summary>
        public virtual string SignAuthData(string data, string certificateThumb)
        {
            byte[] dataBytes = Encoding.UTF8.GetBytes(data);
            return Convert.ToBase64String(SignAuthData(dataBytes, certificateThumb));
        }

        /// <summary>
        /// Returns the first certificate whose thumbprint matches, ignoring case, so "ab12" matches
        /// "AB12"; returns null when neither store holds it.
        /// </summary>
        public static X509Certificate2 FindCertificate(string certificateThumb)
        {
            X509Store storesInUseEnumerator = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            storesInUseEnumerator.Open(OpenFlags.ReadOnly);
            try
            {
                var storeCertificate = storesInUseEnumerator.Certificates.GetEnumerator();
                while (storeCertificate.MoveNext())
                {
                    X509Certificate2 cert = storeCertificate.Current;
                    if (string.Compare(cert.Thumbprint, certificateThumb, true) == 0)
                    {
                        return cert;
                    }
                }
            }
            finally
            {
                // Closing in finally also runs on the early return, so the store is closed before
                // the match is handed back.
                storesInUseEnumerator.Close();
            }
            // Reached only when the machine store had no match; the current user's personal store
            // is then searched the same way.
            storesInUseEnumerator = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            storesInUseEnumerator.Open(OpenFlags.ReadOnly);
            try
            {
                var storeCertificate = storesInUseEnumerator.Certificates.GetEnumerator();
                while (storeCertificate.MoveNext())
                {
                    X509Certificate2 cert = storeCertificate.Current;
                    if (string.Compare(cert.Thumbprint, certificateThumb, true) == 0)
                    {
                        return cert;
                    }
                }
            }
            finally
            {
                storesInUseEnumerator.Close();
            }
            return null;
        }
    }
}
