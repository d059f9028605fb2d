/*
 * Records MDLP reply documents against the ids of sent documents, in a state store kept in an XML
 * file under the configuration folder. The store is loaded lazily on first access to DocumentsById
 * and is then shared by all calls on the same instance. ProcessDocumentFeedback parses a reply,
 * builds an MDLPDocumentStateInfo from it and saves the store. AddUnAnsweredDocument and
 * SetNoDocumentFeedback only change the in-memory store, which reaches disk at the next save.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Alnotor.Warehouse;
using Alnotor.Compact.Core.DataModels;

namespace Alnotor.Warehouse.Compact.EDO.MDLP
{
    class MDLPFeedbackProcessor : EDOFeedbackProcessor
    {
        MDLPDocumentsStorage _documentsById;
        private int unansweredDocumentsConut;

        string RepositaryFolder
        {
            get
            {
                return Path.Combine(PathConfiguration.DatabaseConfigurationPath, "MDLP.DocumentStates.xml");
            }
        }

        /// <summary>
        /// Состояния документов и их элементов
        /// </summary>
        public MDLPDocumentsStorage DocumentsById
        {
            get
            {
                if (_documentsById == null)
                    _documentsById = MDLPDocumentsStorage.Load(RepositaryFolder);
                return _documentsById;
            }
        }

        /// <summary>
        /// Each call returns a fresh processor whose store is loaded again from the file on first
        /// use.
        /// </summary>
        public override IEDOFeedbackProcessor getInstance()
        {
            return new MDLPFeedbackProcessor();
        }

        /// <summary>
        /// Добавляет документ, на который нет ответного документа
        /// </summary>
        /// <param name="documentId"></param>
        public override void AddUnAnsweredDocument(string documentId)
        {
            // Replaces any existing entry for the id with an empty state that carries only the id.
            DocumentsById.Documents[documentId] = new MDLPDocumentStateInfo { DocumentID = documentId };
        }

        /// <summary>
        /// Обработать ответный документ для указанного документа
        /// </summary>
        public override string ProcessDocumentFeedback(string documentID,  string feedbackDocument)
        {
            documents docsQ;
            result document;
            XmlSerializer ser = new XmlSerializer(typeof(documents));

            // The reply text is encoded to UTF-8 bytes for the reader. Malformed XML makes
            // Deserialize throw, and nothing here catches it.
            using (XmlReader reader = XmlReader.Create(new MemoryStream(Encoding.UTF8.GetBytes(feedbackDocument))))
                docsQ = ser.Deserialize(reader) as documents;
            // A reply whose root item is not a result gives null here, and the document is then
            // stored without feedback.
            document = docsQ?.Item as result;


            DocumentsById.Documents[documentID] = document != null
                ? new MDLPDocumentStateInfo(documentID, document)
                : new MDLPDocumentStateInfo(documentID) { DocumentID = documentID };
            MDLPDocumentsStorage.Save(DocumentsById);

            return null;
        }

        public override void SetNoDocumentFeedback(string outDocId, string ticketXml)
        {
            // The one-argument constructor marks the state UNKNOWN, and the entry is not saved
            // here.
            DocumentsById.Documents[outDocId] = new MDLPDocumentStateInfo(outDocId);
        }

        public override void selfConfigure()
        {
        }
    }
}
