// Stand-in for the signing server that 078's ISMPCryptoAPISecurityLorlemexClient posts to (a connector's signing
// address "Renvitix|http://host:port"): POST /CryptoServerApp_war/services/Crypto/Sign?thumbprint=T&detached=false
// with the data as the body; it answers with the CMS (PKCS#7) signed data, made with the key of the certificate it
// holds (MarkingServer --signer PFX --signer-password P) when T is that certificate's thumbprint, else 404.
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;

namespace MarkingServer
{
    public class SignServer
    {
        readonly X509Certificate2 _certificate;

        public SignServer(string pfxPath, string password)
        {
            _certificate = new X509Certificate2(File.ReadAllBytes(pfxPath), password, X509KeyStorageFlags.Exportable);
        }

        public bool Handle(HttpListenerContext ctx)
        {
            if (ctx.Request.HttpMethod != "POST" || ctx.Request.Url.AbsolutePath != "/CryptoServerApp_war/services/Crypto/Sign")
                return false;
            byte[] body;
            using (var data = new MemoryStream())
            {
                ctx.Request.InputStream.CopyTo(data);
                body = data.ToArray();
            }
            string thumbprint = ctx.Request.QueryString["thumbprint"];
            if (!string.Equals(thumbprint, _certificate.Thumbprint, StringComparison.OrdinalIgnoreCase))
            {
                Write(ctx, 404, new byte[0]);
                return true;
            }
            var cms = new SignedCms(new ContentInfo(body), ctx.Request.QueryString["detached"] == "true");
            cms.ComputeSignature(new CmsSigner(SubjectIdentifierType.IssuerAndSerialNumber, _certificate));
            Write(ctx, 200, cms.Encode());
            return true;
        }

        static void Write(HttpListenerContext ctx, int status, byte[] data)
        {
            try
            {
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "application/octet-stream";
                ctx.Response.ContentLength64 = data.Length;
                ctx.Response.OutputStream.Write(data, 0, data.Length);
                ctx.Response.Close();
            }
            catch (Exception) { }
        }
    }
}
