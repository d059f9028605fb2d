/*
 * Holds proxy settings in static fields and turns them into an IWebProxy for outgoing requests.
 * The settings load once from proxysettings.xml next to the code base, the first time the class is
 * used. Callers can assign the fields and then call Save, which rewrites that same file. The
 * password goes through Encrypt when saved and Decrypt when loaded, so the two methods must stay
 * exact inverses.
 */
namespace Alnotor.Update
{
	using System;
	using System.Xml;
	using System.Net;
	using System.IO;

	public static class ProxyManager
	{
		private static string _strPath = null;

		/// <summary>
		/// Static constructor that reads the configuration
		/// </summary>
		static ProxyManager()
		{
			_strPath = Common.GetCodebasePath();
			_strPath = Path.Combine(_strPath, "proxysettings.xml");
			// Without the file all fields stay null, so Proxy returns the default proxy; _strPath
			// is already set, so Save can still create the file.
			if (!File.Exists(_strPath)) return;
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, loading fetches no external DTDs or entities that the file refers
			// to.
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(_strPath);
			// All four elements must exist, or the static constructor throws and every later use
			// of the class fails.
			Hostname = xmlDoc.SelectSingleNode("Config/Hostname").InnerText;
			Port = xmlDoc.SelectSingleNode("Config/Port").InnerText;
			Username = xmlDoc.SelectSingleNode("Config/Username").InnerText;
			Password = Decrypt(xmlDoc.SelectSingleNode("Config/Password").InnerText);
		}

		/// <summary>
		/// Gets the hostname.
		/// </summary>
		public static string Hostname;

		/// <summary>
		/// Gets the port.
		/// </summary>
		public static string Port;

		/// <summary>
		/// Gets the username.
		/// </summary>
		public static string Username;

		/// <summary>
		/// Gets the password.
		/// </summary>
		public static string Password;

		/// <summary>
		/// Returns a proxy webservice object.
		/// </summary>
		public static IWebProxy Proxy
		{
			get
			{
				WebProxy proxy = null;
				if (string.IsNullOrEmpty(Hostname)) return WebRequest.DefaultWebProxy;

				int port;
				// A Port such as "8080" uses the host-and-port constructor; an empty or
				// non-numeric Port makes the proxy treat Hostname as a URI string.
				if (int.TryParse(Port, out port))
				{
					proxy = new WebProxy(Hostname, port);
				}
				else
				{
					proxy = new WebProxy(Hostname);
				}

				// Without a username no credentials are attached, and Password is ignored.
				if (string.IsNullOrEmpty(Username)) return proxy;
				proxy.Credentials = new NetworkCredential(Username, Password);

				return proxy;
			}
		}

		/// <summary>
		/// Saves values.
		/// </summary>
		public static void Save()
		{
			XmlDocument xmlDoc = new XmlDocument();
			XmlNode rootNode = xmlDoc.CreateElement("Config");
			xmlDoc.AppendChild(rootNode);

			XmlNode node = xmlDoc.CreateElement("Hostname");
			node.InnerText = Hostname;
			rootNode.AppendChild(node);

			node = xmlDoc.CreateElement("Port");
			node.InnerText = Port;
			rootNode.AppendChild(node);

			node = xmlDoc.CreateElement("Username");
			node.InnerText = Username;
			rootNode.AppendChild(node);

			node = xmlDoc.CreateElement("Password");
			node.InnerText = Encrypt(Password);
			rootNode.AppendChild(node);

			xmlDoc.Save(_strPath);
		}

		/// <summary>
		/// Encrypts a password.
		/// </summary>
		/// <param name="strPassword">The password.</param>
		/// <returns>The encrypted password.</returns>
		/// <remarks>This is not real encryption, but it's shouldn't be readable for
		/// any savvy user.</remarks>
		private static string Encrypt(string strPassword)
		{
			// The password becomes UTF-16 bytes and then Base64, so "ab" turns into "YQBiAA=="; a
			// null Password makes Save throw here.
			byte[] b = System.Text.Encoding.Unicode.GetBytes(strPassword);
			return Convert.ToBase64String(b);
		}

		/// <summary>
		/// Decrypts a password.
		/// </summary>
		/// <param name="strData">The data.</param>
		/// <returns>The decrypted password.</returns>
		/// <remarks>This is not real encryption, but it's shouldn't be readable for
		/// any savvy user.</remarks>
		private static string Decrypt(string strData)
		{
			byte[] b = Convert.FromBase64String(strData);
			return System.Text.Encoding.Unicode.GetString(b);
		}
	}
}
