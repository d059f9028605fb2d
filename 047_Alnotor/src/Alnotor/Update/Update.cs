using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml;

namespace Alnotor.Update
{
	/// <summary>
	/// Версия продукта; персональная версия собрана по персональному ключу
	/// </summary>
	public class UpdateVersion
	{
		public Version Version { get; private set; }
		public bool Personal { get; private set; }

		public static UpdateVersion Parse(string strVersion, bool fPersonal)
		{
			Version version;
			if (!Version.TryParse(strVersion ?? "", out version))
				version = new Version(0, 0, 0, 0);
			return new UpdateVersion { Version = version, Personal = fPersonal };
		}

		public override string ToString()
		{
			return Personal ? Version + " (персональная)" : Version.ToString();
		}
	}

	/// <summary>
	/// Состояние асинхронной загрузки обновления
	/// </summary>
	public class UpdateInfo
	{
		public Update update;
	}

	/// <summary>
	/// Обновление из списка обновлений:
	/// &lt;Update product="" version="" file="" url="" partial="" updateClient="" personal=""&gt;
	///   &lt;Description&gt;&lt;/Description&gt; &lt;File url="" path=""/&gt; &lt;Shortcut name="" target=""/&gt;
	/// &lt;/Update&gt;
	/// </summary>
	public class Update
	{
		private readonly Product _product;
		private readonly string _strUrl;
		private readonly List<KeyValuePair<string, string>> _additionalFiles = new List<KeyValuePair<string, string>>();
		private readonly List<KeyValuePair<string, string>> _shortcuts = new List<KeyValuePair<string, string>>();

		public Update(Product product, XmlElement node, bool fPersonal)
		{
			_product = product;
			Version = UpdateVersion.Parse(node.GetAttribute("version"), fPersonal || node.GetAttribute("personal") == "true");
			FileName = node.GetAttribute("file");
			_strUrl = node.GetAttribute("url");
			IsPartial = node.GetAttribute("partial") == "true";
			IsUpdateClient = node.GetAttribute("updateClient") == "true";
			var description = node["Description"];
			Description = description == null ? null : description.InnerText;
			foreach (XmlElement file in node.SelectNodes("File"))
				_additionalFiles.Add(new KeyValuePair<string, string>(file.GetAttribute("url"), file.GetAttribute("path")));
			foreach (XmlElement shortcut in node.SelectNodes("Shortcut"))
				_shortcuts.Add(new KeyValuePair<string, string>(shortcut.GetAttribute("name"), shortcut.GetAttribute("target")));
			DownloadEvent = new AutoResetEvent(false);
		}

		public UpdateVersion Version { get; private set; }
		public string FileName { get; private set; }
		public bool IsPartial { get; private set; }
		public bool IsUpdateClient { get; private set; }
		public string Description { get; private set; }
		public AutoResetEvent DownloadEvent { get; private set; }

		/// <summary>
		/// Куда загружается файл обновления: LocalUpdateFolder\папка продукта\версия\файл
		/// </summary>
		private string LocalFileName
		{
			get
			{
				string path = Path.Combine(Path.Combine(Common.LocalUpdateFolder, _product.Folder), Version.Version.ToString());
				Directory.CreateDirectory(path);
				return Path.Combine(path, FileName);
			}
		}

		private WebClient CreateClient()
		{
			return new WebClient { Proxy = ProxyManager.Proxy };
		}

		public void DownloadUpdate()
		{
			Log.Write("Download " + _strUrl);
			using (var client = CreateClient())
				client.DownloadFile(_strUrl, LocalFileName);
		}

		public void DownloadUpdateAsync(DownloadProgressChangedEventHandler onProgress, AsyncCompletedEventHandler onCompleted)
		{
			Log.Write("Begin of download update async " + _strUrl);
			var client = CreateClient();
			client.DownloadProgressChanged += onProgress;
			client.DownloadFileCompleted += onCompleted;
			client.DownloadFileCompleted += (s, e) => client.Dispose();
			client.DownloadFileAsync(new Uri(_strUrl), LocalFileName, new UpdateInfo { update = this });
		}

		public void CopyAdditionalFiles(string strInstallPath)
		{
			using (var client = CreateClient())
			{
				foreach (var file in _additionalFiles)
				{
					string dest = Path.Combine(strInstallPath, file.Value);
					Log.Write("Additional file " + file.Key + " to " + dest);
					Directory.CreateDirectory(Path.GetDirectoryName(dest));
					client.DownloadFile(file.Key, dest);
				}
			}
		}

		/// <summary>
		/// Ярлыки на общем рабочем столе (через WScript.Shell)
		/// </summary>
		public void CreateShorcuts(string strInstallPath)
		{
			if (_shortcuts.Count == 0)
				return;
			Type shellType = Type.GetTypeFromProgID("WScript.Shell");
			if (shellType == null)
			{
				Log.Write("WScript.Shell is not available, shortcuts are not created");
				return;
			}
			dynamic shell = Activator.CreateInstance(shellType);
			string desktop = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDesktopDirectory);
			foreach (var shortcut in _shortcuts)
			{
				dynamic link = shell.CreateShortcut(Path.Combine(desktop, shortcut.Key + ".lnk"));
				link.TargetPath = Path.Combine(strInstallPath, shortcut.Value);
				link.WorkingDirectory = Path.GetDirectoryName(link.TargetPath);
				link.Save();
			}
		}
	}
}
