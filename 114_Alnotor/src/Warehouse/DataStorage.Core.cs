using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Services;

using Alnotor.Infrastructure;
using Alnotor.Security;
using Alnotor.Warehouse.DataService.Authorization;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// The data server's core helpers (in no part; written from their callers in the other DataStorage files):
	/// the database instance it serves, its start, logging, the XML of the objects it sends and receives,
	/// document counts and backups.
	/// </summary>
	public partial class DataStorage
	{
		/// <summary>
		/// The database instance this data server serves; set by InitializeService.
		/// </summary>
		public static AppInstance AppInstance { get; private set; }

		/// <summary>
		/// The serializer of the model's objects, set at start.
		/// </summary>
		public static Alnotor.DataCollection.Xml.XmlSerializer Serializer
		{
			get { return serializer; }
		}

		/// <summary>
		/// Starts the data server for the database instance the host hands over (its serialized form):
		/// the first request of a server; later calls find it started and return.
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Service)]
		public void InitializeService(string strAppInstance)
		{
			try
			{
				ProcessMessage("InitializeService вход ");
				lock (Lock.CctorSyncRoot)
				{
					if (AppInstance == null)
					{
						AppInstance instance = AppInstance.Deserialize(strAppInstance);
						Main.AppInstance = instance;
						PathConfiguration.MainPath = instance.Folders.MainDataFolder;
						AppInstance = instance;
					}
				}
				cctorDataStorage();
				IsInitialized = true;
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				throw;
			}
			finally
			{
				ProcessMessage("InitializeService выход\r\n");
			}
		}

		/// <summary>
		/// Whether the "processMessages" setting asks for the entry and exit of each call in the log.
		/// </summary>
		static bool ProcessMessages
		{
			get
			{
				if (_processMessages == null)
				{
					bool value;
					_processMessages = bool.TryParse(ConfigurationManager.AppSettings["processMessages"], out value) && value;
				}
				return _processMessages.Value;
			}
		}

		/// <summary>
		/// Whether document backups are kept (the "enableDocumentBackups" setting; on by default).
		/// </summary>
		static bool EnableDocumentBackups
		{
			get
			{
				if (_enableDocumentBackups == null)
				{
					bool value;
					_enableDocumentBackups = !bool.TryParse(ConfigurationManager.AppSettings["enableDocumentBackups"], out value) || value;
				}
				return _enableDocumentBackups.Value;
			}
		}

		static void ProcessMessage(string message)
		{
			if (ProcessMessages)
				Log.Write(message, Log.LogType.Debug);
		}

		static void ProcessMessage(string message, string deviceInfoXml)
		{
			if (ProcessMessages)
				Log.Write(message + " " + deviceInfoXml, Log.LogType.Debug);
		}

		static void ProcessMessage(string message, DeviceInfo deviceInfo)
		{
			if (ProcessMessages)
				Log.Write(message + (deviceInfo != null ? " " + deviceInfo.DeviceId + " " + deviceInfo.UserId : ""), Log.LogType.Debug);
		}

		static void ProcessException(Exception exception)
		{
			Log.Write("Ошибка сервера данных", exception);
		}

		static void ProcessException(Exception exception, string message)
		{
			Log.Write(message, exception);
		}

		/// <summary>
		/// The client's address of the request ("" without one).
		/// </summary>
		public static string GetClientIp(HttpContext context)
		{
			return context == null ? "" : context.Request.UserHostAddressSafe();
		}

		static object LoadObjectFromString(string objectXml)
		{
			if (string.IsNullOrEmpty(objectXml))
				return null;
			try
			{
				return serializer.Deserialize(objectXml);
			}
			catch (Exception ex)
			{
				Log.Write("Не удалось десериализовать строку " + objectXml, ex);
				throw;
			}
		}

		object LoadObjectFromString(string objectXml, Type type)
		{
			object obj = LoadObjectFromString(objectXml);
			if (obj != null && !type.IsInstanceOfType(obj))
				throw new ArgumentException(string.Format("Ожидался объект типа {0}, получен {1}", type.Name, obj.GetType().Name));
			return obj;
		}

		static string SaveObjectToString(object obj)
		{
			return SaveObjectToString(obj, null);
		}

		/// <summary>
		/// The object's XML, written with the serializer's context (a document's serialization options).
		/// </summary>
		static string SaveObjectToString(object obj, object context)
		{
			if (obj == null)
				return "";
			try
			{
				return context == null ? serializer.Serialize(obj) : serializer.Serialize(obj, context);
			}
			catch (Exception ex)
			{
				Log.Write(string.Format("Не удалось сериализовать объект '{0}({1})' в строку.", obj, obj.GetType().Name), ex);
				throw;
			}
		}

		static byte[] SaveObjectToBytes(object obj)
		{
			return Encoding.UTF8.GetBytes(SaveObjectToString(obj));
		}

		static object LoadObjectFromBytes(byte[] data)
		{
			return LoadObjectFromString(Encoding.UTF8.GetString(data));
		}

		/// <summary>
		/// The content of an XML file of the data folder ("" when there is none).
		/// </summary>
		static string LoadXmlContent(string fileName)
		{
			if (!File.Exists(fileName))
				return "";
			return File.ReadAllText(fileName, Encoding.UTF8);
		}

		static void SaveXmlContent(string fileName, string content)
		{
			File.WriteAllText(fileName, content, Encoding.UTF8);
		}

		/// <summary>
		/// A file name of the data folder for an upload of fileName in progress, unique for the upload.
		/// </summary>
		static string CreateDocumentUploadFileName(string fileName)
		{
			return string.Format("{0}.{1}.upload", fileName, DateTime.Now.ToString(PATTERN_DATETIME));
		}

		static void BackupDocument(Document document, string backupType)
		{
			if (EnableDocumentBackups)
				Backup.BackupDocument(document, backupType);
		}

		/// <summary>
		/// Counts a document in the number of documents waiting for its appointment (DocumentStorage's key).
		/// </summary>
		internal static void IncreaseDocCount(Document document)
		{
			DocumentStorage.ChangeKeyToDocCount(document, 1);
		}

		internal static void DecreaseDocCount(Document document)
		{
			DocumentStorage.ChangeKeyToDocCount(document, -1);
		}

		/// <summary>
		/// Forgets the removal time noted for a document.
		/// </summary>
		internal static void RemoveFromRemovingTimeTable(string documentId)
		{
			lock (docIdToRemoveTime.SyncRoot)
			{
				docIdToRemoveTime.Remove(documentId);
			}
		}

		/// <summary>
		/// Licence check of a device for a document type: "" when licensed, else why not (demo).
		/// </summary>
		static string intCheckLicenseForDevice(string deviceId, string documentTypeName, Alnotor.Connectivity.IConnectivityBase connector)
		{
			return intCheckLicenseForAutoExchange(deviceId, documentTypeName, connector);
		}

		internal static string intCheckLicenseForRemoteCalls(string deviceId, Alnotor.Connectivity.IConnectivityBase connector, string documentTypeName, string unused = null)
		{
			return Alnotor.Connectivity.ConnectivityManagement.CheckLicenseForRemoteCalls(deviceId, connector, documentTypeName);
		}

		internal static string intCheckLicenseForAutoExchange(string deviceId, string documentTypeName, Alnotor.Connectivity.IConnectivityBase connector = null)
		{
			return Alnotor.Connectivity.ConnectivityManagement.CheckLicenseForAutoExchange(deviceId);
		}

		/// <summary>
		/// Stops the scheduled jobs of this server.
		/// </summary>
		void UninitSchedulerService()
		{
			if (schedulerService != null)
			{
				schedulerService.Dispose();
				schedulerService = null;
			}
		}

		/// <summary>
		/// Reads the products into memory at start (a thread of its own).
		/// </summary>
		static void PreloadProducts()
		{
			try
			{
				ProductsBook.Update();
			}
			catch (Exception ex)
			{
				ProcessException(ex, "Предзагрузка товаров");
			}
		}
	}
}
