/*
 * Lazily creates one shared processor: the first read of Instance builds an
 * MDLP.MDLPFeedbackProcessor, takes its getInstance() result, calls selfConfigure() on that result
 * once, and every later read returns the same cached object.
 */
namespace Alnotor.Warehouse.Compact.EDO
{
    abstract class EDOFeedbackProcessor : IEDOFeedbackProcessor
    {

        static IEDOFeedbackProcessor _instance = null;
        public static IEDOFeedbackProcessor Instance { get
            {
                if (_instance == null)
                {
                    _instance = new MDLP.MDLPFeedbackProcessor().getInstance();
                    _instance.selfConfigure();
                }
                return _instance;
            } }
        public abstract IEDOFeedbackProcessor getInstance();
        public abstract void AddUnAnsweredDocument(string documentId);
        public abstract string ProcessDocumentFeedback(string documentID, string feedbackDocument);
        public abstract void selfConfigure();
        public abstract void SetNoDocumentFeedback(string outDocId, string ticketXml);
    }
}
