/*
 * Minimal IFileContainer whose only data are three settable properties, while every method does
 * nothing or returns null.
 */
namespace Alnotor.Warehouse.EDO
{
    /// <summary>
    /// The class has no access modifier, so it is internal to this assembly.
    /// </summary>
    class FileContainerBase : IFileContainer
    {
        /// <summary>
        /// The folder that EDOProviderBase signs and zips when it is given a container.
        /// </summary>
        public string DocumentsFolder { get; set; }
        public string InvoiceFileSignature { get; set; }
        public bool FirstSignatureDone { get; set; }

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

        public void MarkDocAsSent()
        {
        }

        public void MarkDocAsSigned()
        {
        }

        /// <summary>
        /// Returns null, so callers get no certificate from this container.
        /// </summary>
        public CertificateInfo ReadCertificate()
        {
            return null;
        }

        public void UpdateMetaFile(string byerFileDirectory)
        {
        }

        public void SetInvoiceSignature(string[] signatureFileNames)
        {
        }

        public void SetInvoiceSignature(string signatureFileNames)
        {
        }

        public void UpdateMetaFile(string byerFileDirectory, string signaturename)
        {
        }

        public void SetCustomerSignature(string v)
        {
        }

        /// <summary>
        /// Returns null, so callers get no signature paths from this container.
        /// </summary>
        public string[] ApplySignature(CertificateInfo cert, byte[] pin)
        {
            return null;
        }

        public void SetRemoteConnection(Com.Alnotor.Plugin.IPluginInterop remote)
        {
        }

    }
}
