using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;
using Microsoft.Win32;

namespace Alnotor.Update
{
	/// <summary>
	/// Обновляемый продукт: установленная версия, найденные обновления и резервные копии
	/// </summary>
	public class Product
	{
		private const string RegistryPath = @"SOFTWARE\Alnotor\Update\";

		public Product(string strName, string strInstallPath, string strVersion)
		{
			Name = strName;
			InstallPath = strInstallPath;
			CurrentVersion = UpdateVersion.Parse(strVersion, false);
			Updates = new List<Update>();
			Backups = new List<BackupInfo>();
		}

		public string Name { get; private set; }
		public string InstallPath { get; private set; }
		public UpdateVersion CurrentVersion { get; set; }
		public bool IsUpdateClient { get; set; }
		public List<Update> Updates { get; private set; }
		public List<BackupInfo> Backups { get; private set; }

		/// <summary>
		/// Описание найденных обновлений
		/// </summary>
		public string Description { get; private set; }

		/// <summary>
		/// Имя папки продукта (в папке загрузок и в списке обновлений)
		/// </summary>
		public string Folder
		{
			get { return Path.GetFileName(InstallPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)); }
		}

		public string BackupFolder
		{
			get { return Path.Combine(Path.Combine(Common.LocalUpdateFolder, Folder), "Backup"); }
		}

		/// <summary>
		/// Запрашивает список обновлений и оставляет в Updates версии новее текущей (по возрастанию).
		/// </summary>
		/// <param name="strSource">адрес списка обновлений или персональный ключ (к адресу из настроек)</param>
		/// <returns>true, если есть обновления</returns>
		public bool CheckForUpdates(string strSource)
		{
			string strUrl = Common.UpdateUrl;
			bool fPersonal = false;
			if (!string.IsNullOrEmpty(strSource))
			{
				if (Uri.IsWellFormedUriString(strSource, UriKind.Absolute))
				{
					strUrl = strSource;
				}
				else
				{
					fPersonal = true;
					if (!string.IsNullOrEmpty(strUrl))
						strUrl += (strUrl.Contains("?") ? "&" : "?") + "key=" + Uri.EscapeDataString(strSource);
				}
			}
			if (string.IsNullOrEmpty(strUrl))
				throw new InvalidOperationException("Не задан адрес списка обновлений (UpdateUrl)");

			Log.Write("Check updates: " + strUrl);
			var xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			using (var client = new WebClient())
			{
				client.Proxy = ProxyManager.Proxy;
				xmlDoc.LoadXml(client.DownloadString(strUrl));
			}

			Updates.Clear();
			var descriptions = new List<string>();
			foreach (XmlElement node in xmlDoc.DocumentElement.SelectNodes("Update"))
			{
				string strProduct = node.GetAttribute("product");
				if (!string.IsNullOrEmpty(strProduct) && string.Compare(strProduct, Folder, true) != 0)
					continue;
				var update = new Update(this, node, fPersonal);
				if (update.Version.Version > CurrentVersion.Version)
					Updates.Add(update);
			}
			Updates.Sort((a, b) => a.Version.Version.CompareTo(b.Version.Version));
			Description = string.Join("\r\n\r\n", Updates.Select(x => x.Description).Where(x => !string.IsNullOrEmpty(x)));
			Log.Write("Found updates: " + Updates.Count);
			return Updates.Count > 0;
		}

		/// <summary>
		/// Резервные копии из папки BackupFolder (zip с комментарием "версия\r\nкомментарий")
		/// </summary>
		public void FindAvailableBackups()
		{
			Backups.Clear();
			if (!Directory.Exists(BackupFolder))
				return;
			foreach (var file in Directory.GetFiles(BackupFolder, "*.zip"))
			{
				try
				{
					Backups.Add(new BackupInfo(file));
				}
				catch (Exception ex)
				{
					Log.Write("Backup " + file, ex, Log.LogType.Error);
				}
			}
			Backups.Sort((a, b) => a.BackupDate.CompareTo(b.BackupDate));
		}

		public BackupInfo GetLastBackup()
		{
			FindAvailableBackups();
			return Backups.LastOrDefault();
		}

		/// <summary>
		/// Версия продукта, записанная утилитой при прошлом обновлении
		/// </summary>
		public void ReadRegistry()
		{
			using (var key = Registry.LocalMachine.OpenSubKey(RegistryPath + Folder))
			{
				if (key == null)
					return;
				CurrentVersion = UpdateVersion.Parse(key.GetValue("Version") as string, Convert.ToBoolean(key.GetValue("Personal", "false")));
				IsUpdateClient = Convert.ToBoolean(key.GetValue("UpdateClient", "false"));
			}
		}

		public void UpdateRegistry()
		{
			using (var key = Registry.LocalMachine.CreateSubKey(RegistryPath + Folder))
			{
				key.SetValue("Version", CurrentVersion.Version.ToString());
				key.SetValue("Personal", CurrentVersion.Personal.ToString());
				key.SetValue("UpdateClient", IsUpdateClient.ToString());
			}
		}

		/// <summary>
		/// Объединяет конфигурацию из обновления с установленной: установленная остается,
		/// в нее добавляются элементы верхнего уровня, которых в ней нет (элементы сравниваются
		/// по имени и атрибуту id; установленный элемент с другим содержимым остается как есть).
		/// </summary>
		public void MergeConfigurations(string strSrcEnvFileName)
		{
			string strName = Path.GetFileName(strSrcEnvFileName);
			string strParent = Path.GetFileName(Path.GetDirectoryName(strSrcEnvFileName));
			string strDest = Directory.GetFiles(InstallPath, strName, SearchOption.AllDirectories)
				.FirstOrDefault(x => string.Compare(Path.GetFileName(Path.GetDirectoryName(x)), strParent, true) == 0);
			if (strDest == null)
			{
				Log.Write("\tNo installed " + strName + " in " + strParent);
				return;
			}

			var src = new XmlDocument { XmlResolver = null };
			src.Load(strSrcEnvFileName);
			var dest = new XmlDocument { XmlResolver = null };
			dest.Load(strDest);
			Func<XmlElement, string> key = x => x.Name + "|" + x.GetAttribute("id");
			var existing = new HashSet<string>(dest.DocumentElement.ChildNodes.OfType<XmlElement>().Select(key));
			foreach (XmlElement node in src.DocumentElement.ChildNodes.OfType<XmlElement>().ToList())
			{
				if (existing.Add(key(node)))
					dest.DocumentElement.AppendChild(dest.ImportNode(node, true));
			}
			dest.Save(strDest);
			Log.Write("\tMerged " + strSrcEnvFileName + " into " + strDest);
		}
	}
}
