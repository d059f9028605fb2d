/*
 * Process-wide holder of the document storage, created lazily on first access without locking.
 * DocumentStorage stays null until it is assigned.
 */
namespace Alnotor.Warehouse
{
    public class StorageManager
    {
        #region Singleton Pattern

        private static StorageManager _instance;

        private StorageManager()
        {
        }

        public static StorageManager Instance
        {
            get { return _instance ?? (_instance = new StorageManager()); }
        }

        #endregion

        public IDocumentStorage DocumentStorage { get; set; }
    }
}
