namespace Alnotor.Infrastructure
{
	/// <summary>
	/// How a database is connected (written from its callers). Device, Folder and Server are the
	/// modes ModeViewHelper lists; Web is a connection through the web client. InSameProcess is the
	/// older name Welcome uses for the server mode.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public enum AppInstanceMode
	{
		Device = 0,
		Folder = 1,
		Server = 2,
		Web = 3,
		InSameProcess = Server,
		// The storage connector's names: DataServer for a connection to the data server, ConnectionExchange
		// for the exchange through a connection's folder.
		DataServer = Server,
		ConnectionExchange = Folder
	}
}
