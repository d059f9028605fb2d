namespace Alnotor.Warehouse
{
    /// <summary>
    /// The server's document store, set by the host into StorageManager.DocumentStorage.
    /// </summary>
    public interface IDocumentStorage
    {
    }
}
