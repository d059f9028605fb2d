using System.Collections.Generic;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// The server's document store, set by the host into StorageManager.DocumentStorage.
    /// </summary>
    public interface IDocumentStorage
    {
        string[] SetDocumentsInternal(ICollection<Document> loadedDocs, bool checkForDemo, string deviceInfoXml);
        void RaiseRemoveDocumentEvent(string[] ids, string clientIp);
        void RemoveDocument(Document storageDoc, string documentId);
    }
}
