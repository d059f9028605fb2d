namespace Alnotor.Warehouse
{
	/// <summary>
	/// Loads a book (products, cells, tables) in portions: BeginUpload, any number of Upload calls,
	/// then EndUpload, or ResetUpload to drop what was loaded.
	/// </summary>
	public interface IStorageUploadManager<T>
	{
		void BeginUpload(string collectionName, bool overwrite, bool anyway, bool generateFullTextSearch, bool allowVersionUpdate = true);
		void EndUpload(string collectionName, bool overwriteExisting, bool generateFullTextSearch);
		void ResetUpload(string collectionName);
		void Upload(string collectionName, T rows);
	}
}
