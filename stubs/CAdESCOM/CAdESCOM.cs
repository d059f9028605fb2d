// Stand-in for CryptoPro's COM objects (CAdESCOM with its CAPICOM store), which 038's CriptoPROCSPWrapper creates by
// ProgId and calls late-bound: only the members it calls. The real work is .NET's own: the store is the CurrentUser
// personal store, a CAdES-BES signature is a CMS (PKCS#7) signed data made with SignedCms over the content as
// UTF-16LE (CAdESCOM's default string encoding) with its signing time, by the certificate's own key (RSA here; no
// GOST provider is at hand). Mono cannot activate COM classes: DispatchHelper.GetTypeFromProgID finds these by their
// ProgId once the host has loaded this assembly. SignedXML is created with the others; its members are called only by
// SignSmev and Verify (MarkingInteractionService), which nothing calls.
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace CAdESCOM
{
    [ProgId("CAPICOM.Store")]
    public class Store
    {
        private readonly X509Store _store = new X509Store(StoreName.My, StoreLocation.CurrentUser);

        public void Open()
        {
            _store.Open(OpenFlags.ReadOnly);
        }

        public Certificates Certificates { get { return new Certificates(_store.Certificates); } }
    }

    public class Certificates
    {
        private readonly X509Certificate2Collection _certificates;

        public Certificates(X509Certificate2Collection certificates) { _certificates = certificates; }

        public int Count { get { return _certificates.Count; } }

        /// <summary>1-based, as COM collections are.</summary>
        public Certificate Item(int index) { return new Certificate(_certificates[index - 1]); }

        /// <summary>findType 0 is CAPICOM_CERTIFICATE_FIND_SHA1_HASH, the thumbprint, the only one called.</summary>
        public Certificates Find(int findType, object criteria)
        {
            return new Certificates(_certificates.Find(X509FindType.FindByThumbprint, criteria, false));
        }
    }

    public class Certificate
    {
        internal readonly X509Certificate2 X509;

        public Certificate(X509Certificate2 x509) { X509 = x509; }

        /// <summary>encoding 0 is CAPICOM_ENCODE_BASE64.</summary>
        public string Export(int encoding) { return Convert.ToBase64String(X509.RawData); }
    }

    [ProgId("CAdESCOM.CPSigner")]
    public class CPSigner
    {
        /// <summary>The certificates put into the signature: 0 the chain but its root, 1 the whole chain, 2 the signer's own.</summary>
        public int Options { get; set; }
        public Certificate Certificate { get; set; }
    }

    [ProgId("CAdESCOM.CadesSignedData")]
    public class CadesSignedData
    {
        public string Content { get; set; }

        /// <summary>cadesType 1 is CADESCOM_CADES_BES; the answer is the signature in Base64. The signer comes as COM's
        /// variant does (the caller holds it as an object).</summary>
        public string SignCades(object cpSigner, int cadesType, bool detached)
        {
            var signer = (CPSigner)cpSigner;
            var cms = new SignedCms(new ContentInfo(Encoding.Unicode.GetBytes(Content ?? "")), detached);
            var cmsSigner = new CmsSigner(signer.Certificate.X509)
            {
                IncludeOption = new[] { X509IncludeOption.ExcludeRoot, X509IncludeOption.WholeChain, X509IncludeOption.EndCertOnly }[signer.Options]
            };
            cmsSigner.SignedAttributes.Add(new Pkcs9SigningTime(DateTime.Now));
            cms.ComputeSignature(cmsSigner);
            return Convert.ToBase64String(cms.Encode(), Base64FormattingOptions.InsertLineBreaks);
        }
    }

    [ProgId("CAdESCOM.SignedXML")]
    public class SignedXML
    {
    }
}
