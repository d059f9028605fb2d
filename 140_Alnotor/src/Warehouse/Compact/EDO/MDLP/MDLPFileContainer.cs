/*
 * Prepares an MDLP document for signing and sending through the generic EDO container interface.
 * The constructor reads three required text fields from the document and writes the document's XML
 * file via MDLPConvert, storing the file's path in documentsFolder; construction fails if either
 * step fails. ApplySignature then asks the remote plugin, set earlier by SetRemoteConnection, to
 * sign that file. The card, meta and signature-setter members of the interface do nothing here.
 */
using System;
using System.Text;
using System.Linq;
using Alnotor.Warehouse;
using Com.Alnotor.Plugin;

namespace Alnotor.Warehouse.Compact.EDO.MDLP
{
    public class MDLPFileContainer : Alnotor.Warehouse.EDO.IFileContainer
    {

        string clientId;
        string userId;
        string secreteCode;

        string documentsFolder;
        string invoiceFileSignature;
        bool firstSignatureDone;

        private Document document;
        /// <summary>
        /// Only a non-empty string value is accepted. A missing field, or one holding another type,
        /// throws an exception naming the field.
        /// </summary>
        string GetDocField(string fieldName)
        {
            string value = document.GetField(fieldName) as string;
            if (string.IsNullOrEmpty(value))
                throw new Exception(string.Format(LR.Get("The required field of the document {0} is not filled in"), fieldName));
            return value;
        }

        public string ClientId { get { return clientId; } }
        public string UserId { get { return userId; } }

        public string SecreteCode { get { return secreteCode; } }

        public Document Document { get { return document; } }

        public string DocumentsFolder { get { return documentsFolder; } set { documentsFolder = value; } }

        public string InvoiceFileSignature { get { return invoiceFileSignature; } set { invoiceFileSignature = value; } }

        public bool FirstSignatureDone { get { return firstSignatureDone; } set { firstSignatureDone = value; } }

        public MDLPFileContainer(Document document)
        {
            this.document = document;

            clientId = GetDocField("ИдентификаторУС");
            userId = GetDocField("ИдентификаторКлиента");
            secreteCode = GetDocField("СекретныйКод");

            string f = MDLPConvert.ToXmlFile(document);
            // An empty path means that conversion or writing failed. The exception thrown carries
            // no message, because MDLPConvert has already shown and logged the details.
            if (f == "")
                throw new Exception();

            // Despite its name, this field holds the full path of the generated XML file, which
            // ApplySignature passes to the plugin.
            documentsFolder = f;
        }

        public void AddDocumentFile(object doc)
        {
        }

        public void CreateCardFile()
        {
        }

        public void CreateCustomerInformationFile(string byerFileDirectory)
        {
        }

        public void CreateMetaFile()
        {
        }

        public void CreateSecondCard(string byerFileDirectory)
        {
        }

        public void MarkDocAsSigned()
        {
            // The field is added only once; a document that already has it keeps its existing
            // value.
            if (document != null && document.Fields.FindByFieldName("Signed") == null)
                document.Fields.Add(new FieldValue("Signed", true));
        }

        public void MarkDocAsSent()
        {
            if (document != null && document.Fields.FindByFieldName("Sent") == null)
                document.Fields.Add(new FieldValue("Sent", true));
        }

        public Alnotor.Warehouse.EDO.CertificateInfo ReadCertificate()
        {
            return null;
        }

        public void SetCustomerSignature(string v)
        {
        }

        public void SetInvoiceSignature(string signatureFileNames)
        {
        }

        public void UpdateMetaFile(string byerFileDirectory, string signaturename)
        {
        }

        IPluginInterop _remote;

        public string[] ApplySignature(Alnotor.Warehouse.EDO.CertificateInfo cert, byte[] pin)
        {
            // SetRemoteConnection must be called before signing.
            if (_remote == null)
                throw new Exception(LR.Get("Communication error with the EDO service"));

            new Alnotor.Warehouse.EDO.CertificateInfo(cert.ToBase64());

            // The plugin receives the file path, the certificate as Base64, and the PIN as UTF-8
            // text, or an empty string when no PIN is given.
            string signedResult = _remote.Invoke("signcontainer", new string[] { DocumentsFolder, cert.ToBase64(), pin == null? string.Empty : Encoding.UTF8.GetString(pin) });
            // An exact "OK" reply returns null. "OK|x" (two parts, the first OK in any case)
            // returns ["x"]. Three or more parts throw with the second part as the message, and
            // any other reply throws with the whole reply text.
            if (signedResult != "OK")
            {
                string[] signedResultAll = signedResult.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                Log.Write("error executing SIGNCONTAINER");
                if (signedResultAll.Length == 2 && signedResultAll[0].ToUpper() == "OK")
                {
                    return signedResultAll.Where((member) => member.ToUpper() != "OK").ToList().ToArray();
                }
                if (signedResultAll.Length > 2)
                {
                    throw new Exception(signedResultAll[1]);
                }
                throw new Exception(signedResult);
            }
            return null;
        }

        public void SetRemoteConnection(IPluginInterop remote)
        {
            _remote = remote;
        }

    }

}
