using System.IO;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// The client's file operations (in no part; written from their callers: the products book's clean-up, the
	/// document and integration files saved under a temporary name first).
	/// </summary>
	public static class FileOps
	{
		/// <summary>
		/// Deletes a file; a file that is not there or cannot be deleted is left as it is.
		/// </summary>
		public static void TryDelete(string fileName)
		{
			try
			{
				File.Delete(fileName);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Renames (moves) a file; with overwrite a file already under the new name is replaced.
		/// </summary>
		public static void Rename(string sourceFileName, string destFileName, bool overwrite)
		{
			if (overwrite && File.Exists(destFileName))
				File.Delete(destFileName);
			File.Move(sourceFileName, destFileName);
		}
	}
}
