// Stand-in for Java.Security.Cert and Java.Security of Mono.Android (Xamarin/.NET for Android): the X.509 certificate
// factory, over .NET's X509Certificate2 (the subject and issuer names as .NET writes them; a public key's encoding
// format is X.509, as Java gives it for a certificate's key).
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace Java.Security
{
    public interface IPrincipal
    {
    }

    public interface IPublicKey
    {
        string Format { get; }
    }
}

namespace Java.Security.Cert
{
    public abstract class Certificate : Java.Lang.Object
    {
    }

    public sealed class CertificateFactory : Java.Lang.Object
    {
        CertificateFactory() { }

        public static CertificateFactory GetInstance(string type) => type == "X.509" ? new CertificateFactory() : throw new CertificateException(type);

        public Certificate GenerateCertificate(Stream inStream)
        {
            var bytes = new MemoryStream();
            inStream.CopyTo(bytes);
            return new X509Certificate(new X509Certificate2(bytes.ToArray()));
        }
    }

    public class X509Certificate : Certificate
    {
        readonly X509Certificate2 certificate;

        internal X509Certificate(X509Certificate2 certificate) { this.certificate = certificate; }

        public Java.Security.IPrincipal SubjectDN => new Name(certificate.Subject);
        public Java.Security.IPrincipal IssuerDN => new Name(certificate.Issuer);
        public Java.Security.IPublicKey PublicKey => new Key();

        sealed class Name : Java.Lang.Object, Java.Security.IPrincipal
        {
            readonly string name;

            public Name(string name) { this.name = name; }

            public override string ToString() => name;
        }

        sealed class Key : Java.Lang.Object, Java.Security.IPublicKey
        {
            public string Format => "X.509";
        }
    }

    public class CertificateException : Java.Lang.Exception
    {
        public CertificateException(string message) : base(message) { }
    }
}
