namespace Alnotor.DataCollection
{
	/// <summary>
	/// Handles file errors
	/// </summary>
	/// <param name="sender">Sender</param>
	/// <param name="e">File error arguments</param>
	public delegate void FileErrorHandler(object sender, FileErrorEventArgs e);
}
