namespace Alnotor.Infrastructure
{
	/// <summary>
	/// How a database is connected (written from its callers). Device, Folder and Server are the
	/// modes ModeViewHelper lists; Web is a connection through the web client. InSameProcess,
	/// Standalone, Client, Remote and ZalvaVikServer are the older names callers use for the server
	/// mode (each is compared together with RemoteServerMode, which needs Server).
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public enum AppInstanceMode
	{
		Device = 0,
		Folder = 1,
		Server = 2,
		Web = 3,
		InSameProcess = Server,
		Standalone = Server,
		Client = Server,
		Remote = Server,
		ZalvaVikServer = Server
	}
}
