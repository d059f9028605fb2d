using System;
using System.Text;

namespace Alnotor.ExtensionServer.v1
{
    /// <summary>
    /// What is sent to the extension server to be signed: the data as Base64 and the thumbprint of the certificate
    /// to sign with (written from 078's ISMPCryptoAPISecurityRestClient).
    /// </summary>
    public class SignedEntity
    {
        public string CertificateThumb { get; set; }
        public string DataBase64 { get; set; }

        /// <summary>
        /// The text's UTF-8 bytes as Base64.
        /// </summary>
        public void SetDataBase64FromString(string data)
        {
            DataBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(data));
        }
    }
}
