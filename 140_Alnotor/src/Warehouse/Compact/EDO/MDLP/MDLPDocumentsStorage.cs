using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Alnotor.Warehouse.Compact.EDO.MDLP
{
    /// <summary>
    /// Written from its callers (in no part): the states of the sent MDLP documents by document id, kept in an XML file
    /// (MDLPFeedbackProcessor's MDLP.DocumentStates.xml). The dictionaries are not XML-serializable, so the documents
    /// are saved as a list with their items' SavedItems (MDLPDocumentStateInfo.ItemsToSaved/SavedToItems).
    /// </summary>
    public class MDLPDocumentsStorage
    {
        static readonly XmlSerializer serializer = new XmlSerializer(typeof(MDLPDocumentsStorage));
        string path;

        [XmlIgnore]
        public Dictionary<string, MDLPDocumentStateInfo> Documents { get; } = new Dictionary<string, MDLPDocumentStateInfo>();

        public List<MDLPDocumentStateInfo> SavedDocuments { get; set; } = new List<MDLPDocumentStateInfo>();

        public static MDLPDocumentsStorage Load(string path)
        {
            var storage = new MDLPDocumentsStorage();
            if (File.Exists(path))
                using (var stream = File.OpenRead(path))
                    storage = (MDLPDocumentsStorage)serializer.Deserialize(stream);
            storage.path = path;
            foreach (var document in storage.SavedDocuments)
            {
                // a document with no answer keeps its id in no saved field (MDLPDocumentStateInfo(outDocId))
                if (document.DocumentID == null)
                    continue;
                document.SavedToItems();
                storage.Documents[document.DocumentID] = document;
            }
            return storage;
        }

        public static void Save(MDLPDocumentsStorage storage)
        {
            storage.SavedDocuments = new List<MDLPDocumentStateInfo>(storage.Documents.Values);
            foreach (var document in storage.SavedDocuments)
                document.ItemsToSaved();
            using (var stream = File.Create(storage.path))
                serializer.Serialize(stream, storage);
        }
    }
}
