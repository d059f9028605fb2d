using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.IO;
using System.Linq;


namespace Alnotor.Warehouse.HYDB {
	/// <summary>
	/// HYDB settings of a table
	/// </summary>
	[Android.Runtime.Preserve(AllMembers = true, Conditional = true)]
	public class HYDBSettings {
		#region Private
		private bool onTheFlyUpdate;
		/// <summary>
		/// Starts with one slot that holds default(DataSearchMode), so SearchOrder.Count is 1 until
		/// something replaces the contents.
		/// </summary>
		private readonly DataSearchModeCollection searchOrder = new DataSearchModeCollection(new DataSearchMode[1]);
		private string version;
		/// <summary>
		/// Shared cache of settings by table name, filled by Update and GetSettings; it is not
		/// locked, so callers from several threads would race on it.
		/// </summary>
		private static readonly Dictionary<string, HYDBSettings> settings = new Dictionary<string, HYDBSettings>();
		#endregion
		/// <summary>
		/// Update on the fly or not.
		/// </summary>
		public bool OnTheFlyUpdate {
			get { return onTheFlyUpdate; }
			private set { onTheFlyUpdate = value; }
		}


		/// <summary>
		/// Search order.
		/// </summary>
		public DataSearchModeCollection SearchOrder {
			get { return searchOrder; }
		}

		public string Version {
			get { return version; }
			set { version = value; }
		}


		/// <summary>
		/// Is server priority or not.
		/// </summary>
		public bool ServerSearchPriority {
			get {
				var serverIndex = SearchOrder.IndexOf(DataSearchMode.Server);
				var erpIndex = SearchOrder.IndexOf(DataSearchMode.Erp);
				// Neither server nor ERP is listed, so device-only or empty orders give device
				// priority.
				if (serverIndex < 0 && erpIndex < 0) return false;     

				var deviceIndex = SearchOrder.IndexOf(DataSearchMode.Device);
				//Если устройство не указано в приоритетах - приоритет у сервера
				if (deviceIndex < 0) return true;

				//В остальных случаях получаем наиболее приоритетный индекс времени сортировок
				serverIndex = serverIndex < 0 ? erpIndex : serverIndex;
				// If only one of server or ERP is present, both indexes take its value so the
				// minimum below is that one; e.g. order Device, Erp gives server=erp=1 and
				// device=0, so false.
				erpIndex = erpIndex < 0 ? serverIndex : erpIndex;
				var serverOrErpIndex = serverIndex < erpIndex ? serverIndex : erpIndex;

				// Whichever of server or ERP comes earliest wins over device; equal indexes cannot
				// occur because each mode sits at its own position.
				return serverOrErpIndex < deviceIndex;
			}
		}

		/// <summary>
		/// Is device priority or not
		/// </summary>
		public bool DeviceSearchPriority {
			get { return !ServerSearchPriority; }
		}

		/// <summary>
		/// Is server handler or not.
		/// </summary>
		public bool ServerTable {
			// Needs both a server entry in the order and server search enabled on the app; ERP
			// alone does not count here.
			get { return ServerSide && MainApp.GetOne().ServerSearchAvailable; }
		}

		/// <summary>
		/// Is server in the search order or not.
		/// </summary>
		public bool ServerSide {
			get { return SearchOrder.Contains(DataSearchMode.Server); }
		}

		/// <summary>
		/// Is ERP in the search order or not.
		/// </summary>
		public bool ErpSide {
			get { return SearchOrder.Contains(DataSearchMode.Erp); }
		}

		/// <summary>
		/// Is client handler or not.
		/// </summary>
		public bool DeviceSide {
			get { return SearchOrder.Contains(DataSearchMode.Device); }
		}

		/// <summary>
		/// True, if device is in the search order or the server side table is unavailable. Otherwise false.
		/// </summary>
		public bool DeviceSideTable {
			// With device absent, this is true whenever the server route is offline or
			// unavailable, so a device lookup is still made.
			get { return DeviceSide || !ServerSideTable; }
		}

		/// <summary>
		/// False, if server search isn't available or app is offline, or only device is in the search order. Otherwise true.
		/// </summary>
		public bool ServerSideTable {
			// An order with neither device nor server nor ERP counts as server-side, as long as
			// the app is online with server search available.
			get { return MainApp.GetOne().ServerSearchAvailable && MainApp.Online && (ServerSide || ErpSide || !DeviceSide); }
		}

		/// <summary>
		/// отдельный статический метод для обновления настроек
		/// </summary>
		public static void Update() {
			var currentApp = MainApp.CurrentApp;
			// Without a current app there is nothing to load, and the cache is left as it is.
			if (currentApp == null) return;

			var xmlSerializer = new Alnotor.DataCollection.Xml.XmlSerializer();
			xmlSerializer.TypeProvider.Add(typeof (HYDBSettings));
			if (!Directory.Exists(PathConfiguration.DatabaseSettingsFolderPath))
				Directory.CreateDirectory(PathConfiguration.DatabaseSettingsFolderPath);
			foreach (var file in Directory.GetFiles(PathConfiguration.DatabaseSettingsFolderPath, "HYDB.*.xml")) {
				// File names look like HYDB.<table>.xml, so the second dot-separated part is the
				// table name; a table name containing a dot would be cut at that dot.
				var tableName = Path.GetFileNameWithoutExtension(file).Split('.')[1];
				// A file that does not deserialize to HYDBSettings stores null under that table,
				// and GetSettings then returns null for it.
				settings[tableName] = xmlSerializer.DeserializeFile(file) as HYDBSettings;
			}
		}

		/// <summary>
		/// получение локальных настроек, если они есть.
		/// </summary>
		/// <param name="tableName">имя таблицы</param>
		/// <returns>настройки HYDB</returns>
		public static HYDBSettings GetSettings(string tableName) {
			if (MainApp.CurrentApp == null || string.IsNullOrEmpty(tableName)) return null;
			HYDBSettings result;
			// On a miss the whole folder is reloaded once, and after that a default object is
			// cached so later misses for the same name do not reload again.
			if (!settings.TryGetValue(tableName, out result)) {
				//1. Может ни одна из компонентов фаза еще не инициализирована - поэтому обновляем настройки
				//2. Может в принципе нет данных по настройкам, то создаем их
				//3. Может у пользователя нет прав на чтение настроек, то создаем настройки
				try {
					Update();
				} catch (UnauthorizedAccessException) {
				} catch (IOException) {
				}
				if (!settings.TryGetValue(tableName, out result)) {
					result = new HYDBSettings();
					settings[tableName] = result;
				}
			}
			return result;
		}

		/// <summary>
		/// get versions, from loaded settings, where key - table name, value - store version
		/// </summary>
		/// <returns></returns>
		public static ListDictionary GetVersions() {
			var result = new ListDictionary();
			foreach (var setting in settings) {
				// A null value in the cache (a failed deserialize) gives a null version.
				result[setting.Key] = setting.Value == null ? null : setting.Value.Version;
			}
			return result;
		}
	}
}
