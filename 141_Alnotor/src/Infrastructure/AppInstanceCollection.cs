/*
 * Keeps the known application instances and finds them by id, name, folder or connection string.
 * FindByConnectionString turns the string into a URI and uses its trimmed path as an id. It first
 * tries a direct id match, then instances whose cache settings point at that id as their server
 * instance. Either match must also pass CheckConnectionString, against the raw string or its
 * converted URL. If neither route matches, FindByOldStyleAdress compares the normalized host and
 * port with the data server address of each server-mode instance. FindByName returns a new
 * collection, while the other finders return the first match or null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Linq;
using Alnotor.DataCollection;
using Alnotor.Collections;
using Alnotor.Reflect;

namespace Alnotor.Infrastructure
{
	/// <summary>
	/// The class is exposed to COM through an auto dual interface, so script clients see the public
	/// members, including the enumerator marked with dispatch id -4 below.
	/// </summary>
	[EntityType(EntityTypeCode.Icon)]
	[ComVisible(true)]
	[Guid("F04269F1-AB45-4582-8381-6AE38AE5AE79")]
	[ProgId("Alnotor.Infrastructure.AppInstanceCollection")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ReflectionAlias("КоллекцияБазСМАРТСа")]
	public class AppInstanceCollection : ThreadSafeCollection<AppInstance>
	{
		public AppInstanceCollection()
		{
		}

		/// <summary>
		/// The sequence is copied into a new List first, so a null argument fails in the List
		/// constructor.
		/// </summary>
		public AppInstanceCollection(IEnumerable<AppInstance> insts) : base(new List<AppInstance>(insts))
		{
		}

		/// <summary>
		/// Найти по идентификатору
		/// </summary>
		/// <param name="strId"></param>
		/// <returns></returns>
		[ReflectionAlias("НайтиПоИд")]
		public AppInstance FindById(string strId)
		{
			// A linear scan that returns the first instance in enumeration order whose Id equals
			// the argument exactly.
			foreach (AppInstance app in this)
			{
				if (app.Id == strId)
				{
					return app;
				}
			}

			return null;
		}

		/// <summary>
		/// Найти базу СМАРТС по строке подключения
		/// </summary>
		/// <param name="conString"></param>
		/// <returns></returns>
		[ReflectionAlias("НайтиПоСтрокеПодключения")]
		public AppInstance FindByConnectionString(string conString)
		{
			try
			{
				if (string.IsNullOrEmpty(conString))
				{
					// The empty-input error goes through the catch below like any other failure,
					// so it is logged with the input and then rethrown.
					throw new Exception("Строка подключения пустая");
				}

				string url = conString.HttpView();
				Uri uri = new Uri(url);
				string id = uri.AbsolutePath.Trim(new char[] { '/' });
				// A bare host and port has no path to use as an id, so only the address comparison
				// is left.
				if (string.IsNullOrEmpty(id))
				{
					return FindByOldStyleAdress(conString);
				}

				AppInstance app = FindById(id);
				if (app != null)
				{
					// An id match alone is not enough: the instance must also know this exact
					// string, either as given or in its converted URL form.
					if (CheckConnectionString(conString, app) || CheckConnectionString(url, app))
					{
						return app;
					}
				}

				foreach (AppInstance instance in this)
				{
					try
					{
						// Instances whose cache settings throw are skipped, so one broken entry
						// does not end the search.
						if (instance.CacheSettings.ServerAppInstanceId == id)
						{
							if (CheckConnectionString(conString, instance) || CheckConnectionString(url, instance))
							{
								return instance;
							}
						}
					}
					catch
					{
					}
				}

				return FindByOldStyleAdress(conString);
			}
			catch (Exception ex)
			{
				Log.Write(string.Format(MultiLang.TR.Translate("AXsKvA-63", "Search for database using connection string '{0}'."), conString), ex);
				throw;
			}
		}

		/// <summary>
		/// Returns true when the string equals the instance's main connection string or any string
		/// from its connection barcode. The comparison is exact and case-sensitive, and a null
		/// instance gives false.
		/// </summary>
		bool CheckConnectionString(string connectionString, AppInstance app)
		{
			if (app == null)
			{
				return false;
			}

			if (app.ConnectionString == connectionString)
			{
				return true;
			}

			string[] strs = app.ConnectionBarcode.GetAllConnectionStrings();
			foreach (string connString in strs)
			{
				if (connectionString == connString)
				{
					return true;
				}
			}
			return false;
		}

		AppInstance FindByOldStyleAdress(string address)
		{
			// A scheme is prepended so that a bare host:port can be parsed; anything already
			// starting with http, including https, is left as it is.
			if (address != null && !address.StartsWith("http", StringComparison.InvariantCultureIgnoreCase))
			{
				address = "http:\\\\" + address;
			}

			Uri uri = new Uri(address);

			string host = uri.Host.ToLower().Replace(@"127.0.0.1", "localhost").Replace(Environment.MachineName.ToLower(), "localhost");

			System.Net.IPAddress addr;
			// This is tested before local adapter addresses are rewritten, so it records whether
			// the caller wrote a literal IP address, and that decides the DNS pass at the end.
			bool isAddress = System.Net.IPAddress.TryParse(host, out addr);

			NetworkAdapter[] addrs = NetworkAdapter.GetNetworkAdapters(true);
			foreach (NetworkAdapter addr2 in addrs)
			{
				host = host.Replace(addr2.IPAddress, "localhost");
			}

			// Uri.Port falls back to the scheme default, 80 for http, when no port is written.
			int port = uri.Port;

			// Entries are keyed by host name. A second instance on the same host makes Add throw;
			// the catch below logs it and leaves that instance out.
			Dictionary<string, AppInstance> remoteHostInstances = new Dictionary<string, AppInstance>();

			foreach (AppInstance app in this)
			{
				if (app.CacheSettings.ServerMode)
				{
					try
					{
						Uri uri2 = new Uri(app.CacheSettings.GetDataServerAddress().HttpView());
						string host2 = uri2.Host.ToLower().Replace(@"127.0.0.1", "localhost").Replace(Environment.MachineName.ToLower(), "localhost");
						int port2 = uri2.Port;
						if (host2 == host && port2 == port)
						{
							return app;
						}
						else if (port2 == port && app.CacheSettings.RemoteServerMode && !System.Net.IPAddress.TryParse(host2, out addr))
						{
							// A caller's IP cannot be compared with a host name directly, so
							// same-port remote instances named by host are kept for DNS
							// resolution.
							remoteHostInstances.Add(host2, app);
						}
					}
					catch (Exception ex)
					{
						Log.Write(string.Format(MultiLang.TR.Translate("AXsKyg-64", "Failed to get data server address for database '{0}' '{1}'"), app.Id, app.Name), ex);
					}
				}
			}

			// Each remembered host name is resolved, and the instance whose addresses include the
			// caller's IP is returned. Lookup failures are ignored.
			if (isAddress)
			{
				foreach (string remoteHost in remoteHostInstances.Keys)
				{
					try
					{
						System.Net.IPHostEntry hostEntry = System.Net.Dns.GetHostEntry(remoteHost);
						foreach (System.Net.IPAddress addr2 in hostEntry.AddressList)
						{
							if (addr2.ToString() == host)
							{
								return remoteHostInstances[remoteHost];
							}
						}
					}
					catch (Exception)
					{
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Для обратной совместимости
		/// Перебирает набор
		/// </summary>
		/// <returns></returns>
		[DispId(-4)]
		[ComVisible(true)]
		public IEnumerator GetEnumeratorForCom()
		{
			// The collection is copied with ToArray, so COM clients iterate over a snapshot.
			return this.ToArray().GetEnumerator();
		}

		/// <summary>
		/// Найти базы СМАРТС по имени
		/// </summary>
		/// <param name="strName"></param>
		/// <returns></returns>
		[ReflectionAlias("НайтиПоИмени")]
		public AppInstanceCollection FindByName(string strName)
		{
			// A name with no match gives an empty collection, never null.
			AppInstanceCollection appCollection = new AppInstanceCollection();
			foreach (AppInstance appInst in this)
			{
				if (appInst.Name == strName)
				{
					appCollection.Add(appInst);
				}
			}
			return appCollection;
		}

		/// <summary>
		/// Найти базы СМАРТС по папке
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		[ReflectionAlias("НайтиПоПапке")]
		public AppInstance FindByFolder(string path, bool searchForParent = false)
		{
			// Both sides are trimmed, stripped of trailing backslashes and lowercased, so
			// C:\Apps\Db\ matches c:\apps\db.
			string strPath = path.Trim().TrimEnd('\\').ToLower();
			foreach (AppInstance appInst in this)
			{
				string instancePath = appInst.Folder.Trim().TrimEnd('\\').ToLower();
				if (instancePath == strPath)
					return appInst;
			}

			// Each recursive call climbs one directory until an instance folder matches or the
			// root is reached. Example: c:\apps\db\sub finds an instance at c:\apps\db on the
			// second call.
			if (searchForParent)
			{
				// проверяем на всякий случай, есть ли такая папка в подпапке продукта?
				DirectoryInfo dir = new DirectoryInfo(path);
				if (dir.Parent == null)
				{
					return null;
				}

				return this.FindByFolder(dir.Parent.FullName, searchForParent);
			}

			return null;
		}

		/// <summary>
		/// Для обратной совместимости
		/// </summary>
		/// <param name="strName"></param>
		/// <returns></returns>
		[ComVisible(false)]
		public AppInstanceCollection this[string strName]
		{
			get { return this.FindByName(strName); }
		}

		/// <summary>
		/// Сериализовать в строку
		/// </summary>
		/// <returns>Сериализованное представление базы</returns>
		[ComVisible(false)]
		public string SerializeToString()
		{
			return AppsManager.Serializer.Serialize(this);
		}
	}
}
