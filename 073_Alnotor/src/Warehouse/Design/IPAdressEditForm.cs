using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The address of the handheld (or the server) the debugger connects to over sockets (SocketRPC.IPAdress). In
	/// no part; written from its callers (CommandsManager, EditorMainForm).
	/// </summary>
	public static class IPAdressEditForm
	{
		/// <summary>The user gives the address; Cancel gives up the connection.</summary>
		public static bool SetIpAdressAndPort()
		{
			using (Alnotor.Warehouse.Com.Design.InputValueBox box = new Alnotor.Warehouse.Com.Design.InputValueBox(typeof(string)))
			{
				box.Text = MultiLang.TR.Translate("BLJGsw-2100", "Device address");
				if (box.ShowDialog() != DialogResult.OK)
					return false;
				SocketRPC.IPAdress = (string)box.Value;
				return true;
			}
		}

		/// <summary>The host of a server address ("http://host:port/...").</summary>
		public static string GetIpAdress(string address)
		{
			System.Uri uri;
			return System.Uri.TryCreate(address, System.UriKind.Absolute, out uri) ? uri.Host : null;
		}
	}

	/// <summary>The server's address for the debugger; asked only when the settings give none.</summary>
	public static class IPAdressServerEditForm
	{
		public static bool SetIpAdressAndPort(bool needEditingIP)
		{
			return !needEditingIP || IPAdressEditForm.SetIpAdressAndPort();
		}
	}
}
