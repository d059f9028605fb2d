using System;
using System.Text;
using System.Net;
using System.IO;


namespace Alnotor.Marcyronia.ISMP.Security.SignService
{
    /// <summary>
    /// Signs data by posting it to a remote signing server; every public method goes through
    /// PostData.
    /// </summary>
    class ISMPCryptoAPISecurityLorlemexClient : IISMPSecurity
    {
        private string _uri = "";

        public ISMPCryptoAPISecurityLorlemexClient(string uri)
        {
            if (string.IsNullOrEmpty(uri))
                throw new ArgumentNullException("uri");

            _uri = uri;
        }

        public string SignAuthData(string data, string certificateThumb)
        {
           // The text is signed as UTF-8 bytes and the signature is returned as Base64.
           return Convert.ToBase64String(this.PostData(Encoding.UTF8.GetBytes(data), certificateThumb));
        }

        public byte[] SignAuthData(byte[] data, string certificateThumb)
        {
            return this.PostData(data, certificateThumb);
        }

        public string SignDocument(string document, string certificateThumb)
        {
            return this.SignDocument(Encoding.UTF8.GetBytes(document), certificateThumb);
        }

        public string SignDocument(byte[] document, string certificateThumb)
        {
            return Convert.ToBase64String(this.PostData(document, certificateThumb));
        }

        public override string ToString()
        {
            return this.GetType().Name + " >>> " + _uri;
        }

        /// <summary>
        /// When the request or the read fails, the exception is logged and then rethrown to the
        /// caller.
        /// </summary>
        private byte[] PostData(byte[] data, string certificateThumb)
        {
            if (data == null)
                throw new ArgumentNullException("data");
            // An empty array is rejected the same way as null, with ArgumentNullException.
            if (data.Length == 0)
                throw new ArgumentNullException("data");
            if (string.IsNullOrEmpty(certificateThumb))
                throw new ArgumentNullException("certificateThumb");

            HttpWebResponse response = null;
            byte[] buffer = null;
            try
            {
                    // The thumbprint is added to the query string as is, and detached=false asks
                    // for a signature that contains the signed data.
                    HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(_uri + "/CryptoServerApp_war/services/Crypto/Sign?thumbprint=" + certificateThumb + "&detached=false");
                    httpWebRequest.Method = "POST";
                    httpWebRequest.ContentType = "application/octet-stream";
                    // Timeout is in milliseconds, so 30000 is 30 seconds.
                    httpWebRequest.Timeout = 30000;

                    using (Stream stream = httpWebRequest.GetRequestStream())
                    {
                        stream.Write(data, 0, data.Length);
                    }

                    response = (HttpWebResponse)httpWebRequest.GetResponse();
                    using (response.GetResponseStream())
                    {
                        using (Stream responseStream = response.GetResponseStream())
                        {
                            // The buffer is sized from Content-Length; if the server sends no
                            // length, the value is -1 and creating the array throws, which ends in
                            // the catch and is rethrown.
                            buffer = new Byte[response.ContentLength];
                            int offset = 0;
                            while (offset < buffer.Length)
                            {
                                int read = responseStream.Read(buffer, offset, buffer.Length - offset);
                                // A stream that ends early leaves the rest of the buffer as zeros,
                                // and the short result is still returned.
                                if (read <= 0)
                                    break;
                                offset += read;
                            }
                        }
                    }
             
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                throw;
            }
            finally
            {
                // The response is closed in all cases, including when reading fails.
                if (response != null)
                    response.Close();
            }

            return buffer;
        }
    }

    public class SecurityClientBuilder
    {
        /// <summary>
        /// A URL starting with the "Renvitix|" prefix selects the signing-server client; Replace
        /// removes that text wherever it appears in the URL, not only at the start.
        /// </summary>
        public static IISMPSecurity Create(string url)
        {
            // Ссылка к нашей криптографии
            if (url.StartsWith("Renvitix|"))
            {
                // A null url throws NullReferenceException on StartsWith, before either client is
                // built.
                return new ISMPCryptoAPISecurityLorlemexClient(url.Replace("Renvitix|", ""));
            }
            // Если не наша, делаем по-старому.
            return new ISMPCryptoAPISecurityRestClient(url);

        }
    }
}
