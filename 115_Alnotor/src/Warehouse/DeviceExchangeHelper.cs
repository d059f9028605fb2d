using System.IO;
using System.Xml;
using Alnotor.Infrastructure;
using MultiLang;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Exchange with the terminal connected to this computer: the connected device itself and the
	/// settings of the client on it (appSettings of ZalvaVik.exe.config in its program folder).
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class DeviceExchangeHelper : DeviceExchangerBase
	{
		public DeviceExchangeHelper(AppInstance currentApp, StorageConnector storageConnector) : base(currentApp, storageConnector)
		{ }

		/// <summary>
		/// Connects to the device attached now (see ConnectWithDevice) and keeps it as the
		/// exchangers' shared connection.
		/// </summary>
		public static ITerminal GetTerminal(AppInstance appInstance)
		{
			terminal = ConnectWithDevice(appInstance);
			return terminal;
		}

		public string GetTerminalSetting(string settingName)
		{
			ConnectWithTerminal();
			return GetTerminalSetting(terminal, GetRemoteProgrammPath(terminal), settingName);
		}

		/// <summary>
		/// Writes the value (its string form) under the key in the client's config on the device,
		/// adding the key when it is absent.
		/// </summary>
		public void SetTerminalSetting(string settingName, object settingValue)
		{
			ConnectWithTerminal();
			string configPath = Path.Combine(GetRemoteProgrammPath(terminal), "ZalvaVik.exe.config");
			if (!terminal.DeviceFileExists(configPath)) throw new KnownException(TR.Translate("AZ6t0g-236", "The settings file was not found on the terminal on the path: ") + configPath);
			string localConfigPath = Path.Combine(Path.GetTempPath(), "ZalvaVik.exe.config");
			terminal.CopyFileFromDevice(localConfigPath, configPath, true);
			XmlDocument configDoc = new XmlDocument();
			configDoc.Load(localConfigPath);
			XmlNode appSettings = configDoc.SelectSingleNode("configuration/appSettings");
			if (appSettings == null)
				appSettings = configDoc.DocumentElement.AppendChild(configDoc.CreateElement("appSettings"));
			XmlElement node = appSettings.SelectSingleNode("add[translate(@key, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ', 'abcdefghijklmnopqrstuvwxyz')='" + settingName.ToLower() + "']") as XmlElement;
			if (node == null)
			{
				node = configDoc.CreateElement("add");
				node.SetAttribute("key", settingName);
				appSettings.AppendChild(node);
			}
			node.SetAttribute("value", settingValue == null ? "" : settingValue.ToString());
			configDoc.Save(localConfigPath);
			terminal.CopyFileToDevice(localConfigPath, configPath, true);
		}
	}
}
