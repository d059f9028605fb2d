/*
 * Exposes document cloning through one shared instance, passing both overloads straight to
 * DocumentStorage.Clone.
 */
namespace Alnotor.Warehouse
{
    public class DocumentStorageAccessObject
    {
        private static DocumentStorageAccessObject _obj;

        private DocumentStorageAccessObject()
        {
        }

        [Intellisense(false)]
        public static DocumentStorageAccessObject GetObject()
        {
            // Created on the first call and returned on every later call.
            return _obj ?? (_obj = new DocumentStorageAccessObject());
        }
        public DocumentDescription Clone(DocumentDescription originDocDescription)
        {
            return DocumentStorage.Clone(originDocDescription);
        }
        /// <summary>
        /// The barcode and name for the copy are handed to DocumentStorage unchanged.
        /// </summary>
        public DocumentDescription Clone(DocumentDescription originDocDescription, string copiedDocBarcode, string copiedDocName)
        {
            return DocumentStorage.Clone(originDocDescription, copiedDocBarcode, copiedDocName);
        }
    }
}
