/*
 * Wraps two remote exchanges behind one API: a GS1 file export (request a file, then download it)
 * and GISM marking queries (KIZ lists, product information, KIZ movement history). Public methods
 * check Gln and Password and the license, then either call the low-level services on the caller's
 * thread or create an ExchangeTaskWithGuid. Such a task is stored in _tasks under a new GUID
 * string, and a thread-pool item runs Exchange on it while holding _lockObject. Callers poll by
 * GUID with the Get* methods or subscribe to the static events, and read failures back through
 * GetLastError. GS1 tasks are also serialized to XML so that a later DownloadExport can find them,
 * and the GISM certificate thumbprint is cached in a field and in a text file.
 */
namespace CydaLix
{
	using LogType = Alnotor.Log.LogType;
	using Alnotor.Core;
	using Alnotor.DataCollection.Xml;
	using Alnotor.Infrastructure;
	using MelleVia.KIZ.DB;
	using MelleVia.KIZ.IO;
	using Alnotor.Warehouse;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using System.Net;
	using System.Runtime.InteropServices;
	using System.Text;
	using System.Threading;

	/// <summary>
	/// Not exposed to COM. The class implements ILog so that it can pass itself as the logger to
	/// the marking service, and every line logged that way also reaches subscribers of
	/// Static_ExchangeMessageRecived.
	/// </summary>
	[ComVisible(false)]
	public class KIZExchangeService : ILog
	{
		#region Public properties
		public static Exception Static_Exception { get; set; }
		public static bool Static_DetailedLog { get; set; }
		/// <summary>
		/// Upper bound on the retry loop in Exchange. After each failed attempt the loop sleeps 200
		/// ms, so one task can spend about 1000 × 0.2 s = 200 s in sleeps alone before it is given
		/// up.
		/// </summary>
		private const int MaxNumberOfAttemptsForConnection = 1000;
		#endregion

		#region Public Events
		/// <summary>
		/// These events are static, so a subscriber receives notifications raised by every instance
		/// of this class, not only by one.
		/// </summary>
		public static event ExchangeTaskStatusChanged Static_ExchangeTaskStatusChanged;
		public static event ExchangeMessageRecived Static_ExchangeMessageRecived;
		public static event DownloadProgress Static_DownloadProgress;
		#endregion

		#region Public properties
		/// <summary>
		/// The setter passes a changed value on to the license service, and assigning the same
		/// value again does nothing. CheckLicense also copies Gln to the license service before
		/// each check.
		/// </summary>
		public string Gln
		{
			get { return _gln; }
			set
			{
				if (_gln != value)
				{
					_gln = value;
					_licenseService.Gln = _gln;
				}
			}
		}

		public string Password { get; set; }
		#endregion

		#region Fields

		private GS1LowLevelInteractionService _gs1LowLevel;
		/// <summary>
		/// Holds the tasks created by this instance, keyed by the GUID string returned to callers.
		/// Entries are added only on the calling thread, and background work items change the task
		/// objects but not the dictionary. Tasks that GetTaskByGuid loads from disk are not added
		/// here.
		/// </summary>
		private Dictionary<string, ExchangeTaskWithGuid> _tasks;
		/// <summary>
		/// Every background work item holds this lock around Exchange, so at most one queued
		/// exchange of this instance runs at a time, and the others wait on pool threads until it
		/// is released.
		/// </summary>
		private readonly object _lockObject = new object();
		/// <summary>
		/// Guards every read, write and delete of the task XML files and of the thumbprint file.
		/// </summary>
		private readonly object _lockFiles = new object();
		/// <summary>
		/// Created lazily by InitSerializer on the first SaveTask call or the first lookup from
		/// disk.
		/// </summary>
		private XmlSerializer _serializer;
		private readonly string GS1_EXCHANGE_FOLDER = "Gs1Exchange";
		private readonly string GS1_TASKS_FOLDER = "Tasks";
		private MarkingWebInteractionService _markingService;
		private LicenseService _licenseService;
		/// <summary>
		/// Set together with _lastErrorMsg by SetLastError, cleared by ResetLastError and read by
		/// GetLastErrorInternal.
		/// </summary>
		private Exception _lastException;
		private string _lastErrorMsg;
		/// <summary>
		/// Each public method that checks the license writes this field, and the Load*Internal
		/// methods read it when they run. A background task therefore uses whatever value the most
		/// recent check left, not the value from when the task was queued.
		/// </summary>
		private bool _isLicensed = false;
		/// <summary>
		/// Cached GISM certificate thumbprint. When it is null or empty, the next
		/// GetGISMCertThumbPrint call reads it from the file.
		/// </summary>
		private string _gismCertThumbPrint;
		private readonly string CERT_FILE = "certThumbPrint.txt";
		private string _gln;
		/// <summary>
		/// Logged when the license check fails before a GS1 call, which then returns null.
		/// </summary>
		private readonly string LIC_ERR_GS1 = "Лицензиия не проверена, загрузка файла из ГС1 выполнена не будет.";
		/// <summary>
		/// Logged when the license check fails before a GISM call. The call still goes on, but the
		/// loaders keep at most three KIZes.
		/// </summary>
		private readonly string LIC_ERR_GISM = "Лицензиия не проверена, при обмене будет загружено не более трех КИЗ-ов.";
		#endregion

		#region Constructor

		/// <summary>
		/// Does no network or disk work. Gln and Password must be set before any exchange method is
		/// called, because Check rejects empty values.
		/// </summary>
		public KIZExchangeService()
		{
			_gs1LowLevel = new GS1LowLevelInteractionService();
			_markingService = new MarkingWebInteractionService();
			_licenseService = new LicenseService();
			_tasks = new Dictionary<string, ExchangeTaskWithGuid>();
		}
		#endregion

		#region ILog
		/// <summary>
		/// Each ILog overload writes to the add-in log and raises Static_ExchangeMessageRecived
		/// with the same text. Anything the marking service logs through this instance is therefore
		/// visible to subscribers.
		/// </summary>
		void ILog.Write(string text)
		{
			AddIn.Log.Write(text);
			OnExchangeMessageRecived(text);
		}

		void ILog.Write(Exception exc)
		{
			AddIn.Log.Write(exc);
			OnExchangeMessageRecived(exc.Message);
		}

		void ILog.Write(string pattern, params object[] args)
		{
			string message = string.Format(pattern, args);
			AddIn.Log.Write(message);
			OnExchangeMessageRecived(message);
		}

		void ILog.Write(string additionText, Exception exp)
		{
			AddIn.Log.Write(additionText, exp);
			// The log receives the full exception, while the event receives only the text, "
			// Ошибка: " and the exception message.
			OnExchangeMessageRecived(additionText + " Ошибка: " + exp.Message);
		}

		/// <summary>
		/// logType is ignored, and the text goes the same way as a plain Write(string).
		/// </summary>
		void ILog.Write(string additionText, LogType logType)
		{
			AddIn.Log.Write(additionText);
			OnExchangeMessageRecived(additionText);
		}

		void ILog.Write(string additionText, Exception exp, LogType logType)
		{
			// logType is ignored here as well, and the message is handled like the two-argument
			// overload above.
			AddIn.Log.Write(additionText, exp);
			OnExchangeMessageRecived(additionText + " Ошибка: " + exp.Message);
		}

		/// <summary>
		/// Writes to the log only; no event is raised for byte arrays.
		/// </summary>
		void ILog.WriteByteArray(string strName, byte[] bArray)
		{
			AddIn.Log.WriteByteArray(strName, bArray);
		}
		#endregion

		#region GS1 exchange methods

		/// <summary>
		/// Запуск проверки корректности ввода пароля, кода организации
		/// </summary>
		/// <returns></returns>
		public bool Test()
		{
			// Does not touch the last-error state. Any failure, including an empty Gln or
			// Password, is only logged and reported as false.
			try
			{
				Check();
				return _gs1LowLevel.Test(Gln, Password);
			}
			catch (Exception exp)
			{
				AddIn.Log.Write("Ошибка при вызове Test", exp);
				return false;
			}
		}

		/// <summary>
		/// Получение наименования организации, в случае ошибки null
		/// </summary>
		/// <returns></returns>
		public string GetCompanyName()
		{
			// Like Test: returns null on any failure and leaves only a log entry.
			try
			{
				Check();
				return _gs1LowLevel.GetCompanyName(Gln, Password);
			}
			catch (Exception exp)
			{
				AddIn.Log.Write("Ошибка при вызове GetCompanyName", exp);
				return null;
			}
		}

		/// <summary>
		/// Запрос файла для экспорта кизов из ГС1, возвращать можно null
		/// </summary>
		/// <returns>Идентификатор задания, в случае ошибки null</returns>
		public string RequestFileForExport()
		{
			// Clears the previous call's error, so that GetLastError describes only this call.
			ResetLastError();
			try
			{
				Check();
				// On failure CheckLicense has already recorded the last error, so GetLastError can
				// explain the null returned here.
				_isLicensed = CheckLicense(LIC_ERR_GS1);
				if (_isLicensed == false)
					return null;

				// ID is a sequence number within this instance: with two tasks already in _tasks,
				// the new one gets 3. Status None tells Exchange to send the export request.
				ExchangeTaskWithGuid task = new ExchangeTaskWithGuid
				{
					ID = _tasks.Count + 1,
					Guid = Guid.NewGuid().ToString(),
					Type = GS1ExchangeTask.Types.Import,
					ExchangeTaskType = TaskType.RequestFileFromGS1,
					Status = GS1ExchangeTask.Statuses.None,
					CreationTime = DateTime.Now
				};
				_tasks.Add(task.Guid, task);
				// Saved before queuing, so the task exists on disk and DownloadExport can find it
				// even from an instance that did not create it.
				SaveTask(task);

				// Exchange moves a None task to Requested once GS1 returns a file name. Exchange
				// returns true for any non-empty list, so res is true here, and the status
				// comparison decides whether the change is announced.
				System.Threading.ThreadPool.QueueUserWorkItem(x =>
				{
					lock (_lockObject)
					{
						try
						{
							var startStatus = task.Status;
							var res = Exchange(new List<ExchangeTaskWithGuid> { task }, Gln, Password);
							if (res)
							{
								SaveTask(task);
								if (startStatus != task.Status)
								{
									OnExchangeTaskStatusChanged(task);
								}
							}
						}
						catch (Exception exp)
						{
							AddIn.Log.Write(exp);
						}
					}
				}
				);
				// The GUID is returned at once, before the request finishes. Callers follow
				// progress with GetRequestStatus or the status event.
				return task.Guid;
			}
			catch (Exception exp)
			{
				SetLastError("Ошибка при вызове RequestFileForExport", exp);
				return null;
			}
		}

		/// <summary>
		/// Загрузка файла с кизами из ГС1, возвращать можно null
		/// </summary>
		/// <returns>Идентификатор задания, в случае ошибки null</returns>
		public string DownloadExport(string requestGuid)
		{
			ResetLastError();
			try
			{
				Check();
				_isLicensed = CheckLicense(LIC_ERR_GS1);
				if (_isLicensed == false)
					return null;

				// The task comes from _tasks or, if this instance did not create it, from its XML
				// file. A task read from the file is a new object, so the SaveTask call below is
				// the only way its new status reaches later lookups. There is no empty check here:
				// a null GUID makes the dictionary lookup throw, and that exception becomes the
				// last error.
				ExchangeTaskWithGuid task = GetTaskByGuid(requestGuid);
				if (task == null)
					throw new Exception(string.Format("По ид. {0} не найден запрос.", requestGuid));

				// The status is not checked before queuing; Exchange decides what to do. Requested
				// leads to a download and Completed, Completed needs no work, and None sends the
				// request again.
				System.Threading.ThreadPool.QueueUserWorkItem(x =>
				{
					lock (_lockObject)
					{
						try
						{
							var startStatus = task.Status;
							var res = Exchange(new List<ExchangeTaskWithGuid> { task }, Gln, Password);
							if (res)
							{
								SaveTask(task);
								if (startStatus != task.Status)
								{
									OnExchangeTaskStatusChanged(task);
								}
							}
						}
						catch (Exception exp)
						{
							AddIn.Log.Write(exp);
						}
					}
				}
				);
				return task.Guid;
			}
			catch (Exception exp)
			{
				SetLastError("Ошибка при вызове DownloadExport", exp);
				return null;
			}
		}

		/// <summary>
		/// Получить статус запроса из временного хранилища по его ид.
		/// </summary>
		/// <param name="requestGuid"></param>
		/// <returns></returns>
		public string GetRequestStatus(string requestGuid)
		{
			ResetLastError();
			try
			{

				if (string.IsNullOrEmpty(requestGuid))
					throw new ArgumentNullException("Задан пустой идентификатор запроса.");

				// Reads the status at call time. While the background item is still running, the
				// status can still be the earlier value. The enum name is returned as a string.
				GS1ExchangeTask task = GetTaskByGuid(requestGuid);
				if (task == null)
					throw new Exception(string.Format("По ид. {0} не найден запрос.", requestGuid));

				return task.Status.ToString();
			}
			catch (Exception exp)
			{
				SetLastError("Ошибка при вызове GetRequestStatus", exp);
				return null;
			}
		}

		/// <summary>
		/// Получить тип запроса по его ид.
		/// </summary>
		/// <param name="requestGuid"></param>
		/// <returns></returns>
		public string GetRequestType(string requestGuid)
		{
			ResetLastError();
			try
			{
				if (string.IsNullOrEmpty(requestGuid))
					throw new ArgumentNullException("Задан пустой идентификатор запроса.");
				ExchangeTaskWithGuid task = GetTaskByGuid(requestGuid);
				if (task == null)
					throw new Exception(string.Format("По ид. {0} не найден запрос.", requestGuid));

				// Returns the TaskType name, for example the name of the GS1 request or of a GISM
				// load.
				return task.ExchangeTaskType.ToString();
			}
			catch (Exception exp)
			{
				SetLastError("Ошибка при вызове GetRequestType", exp);
				return null;
			}
		}

		/// <summary>
		/// Получить путь полученному с ГС1 файлу по ид. запроса
		/// </summary>
		/// <param name="requestGuid"></param>
		/// <returns></returns>
		public string GetDownloadedFilePath(string requestGuid)
		{
			ResetLastError();
			try
			{
				if (string.IsNullOrEmpty(requestGuid))
					throw new ArgumentNullException("Задан пустой идентификатор запроса.");
				ExchangeTaskWithGuid task = GetTaskByGuid(requestGuid);
				if (task == null)
					throw new Exception(string.Format("По ид. {0} не найден запрос.", requestGuid));

				// Only a GS1 task that reached Completed has ResultFilePath, so a task still in
				// None or Requested fails here.
				if (string.IsNullOrEmpty(task.ResultFilePath))
					throw new Exception("Файл не был получен из GS1.");

				return task.ResultFilePath;
			}
			catch (Exception exp)
			{
				SetLastError("Ошибка при вызове GetDownloadedFilePath", exp);
				return null;
			}
		}

		#endregion

		#region GISM exchange methods

		/// <summary>
		/// Получение списка КИЗ
		/// </summary>
		/// <returns></returns>
		public KIZFromGISMCollection LoadAllKIZes()
		{
			// Overload without movement history for each KIZ.
			return LoadAllKIZes(false);
		}

		/// <summary>
		/// Получение списка КИЗ
		/// </summary>
		/// <returns></returns>
		public KIZFromGISMCollection LoadAllKIZes(bool withTrackInfo)
		{
			ResetLastError();
			try
			{
				Check();
				// Unlike the GS1 path, a failed license check does not stop the call;
				// LoadAllKizesInternal reads _isLicensed and keeps at most three KIZes. The
				// license error stays recorded as the last error even when the load succeeds.
				_isLicensed = CheckLicense(LIC_ERR_GISM);
				// Runs on the caller's thread without _lockObject, so it can overlap a queued
				// exchange of the same instance.
				return LoadAllKizesInternal(withTrackInfo);
			}
			catch (Exception exp)
			{
				SetLastError("Ошибка при вызове LoadAllKIZes", exp);
				return null;
			}
		}

		/// <summary>
		/// Запуск задачи на загрузку всех кизов
		/// </summary>
		/// <returns>Ид. задачи</returns>
		public string BeginLoadAllKIZes()
		{
			return BeginLoadAllKIZes(false);
		}

		/// <summary>
		/// Запуск задачи на загрузку всех кизов
		/// </summary>
		/// <returns>Ид. задачи</returns>
		public string BeginLoadAllKIZes(bool withTrackInfo)
		{
			ResetLastError();
			try
			{
				Check();
				_isLicensed = CheckLicense(LIC_ERR_GISM);

				// Has no Type and is never saved to disk. It lives only in this instance's _tasks,
				// so GetLoadedKIZes finds it only through this same instance.
				ExchangeTaskWithGuid task = new ExchangeTaskWithGuid
				{
					ID = _tasks.Count + 1,
					Guid = Guid.NewGuid().ToString(),
					ExchangeTaskType = TaskType.LoadAllKIZes,
					WithKizTrackInfo = withTrackInfo,
					Status = GS1ExchangeTask.Statuses.None,
					CreationTime = DateTime.Now
				};
				_tasks.Add(task.Guid, task);

				// There is no SaveTask here. The object in _tasks is updated in place, and
				// GetLoadedKIZes reads that object.
				System.Threading.ThreadPool.QueueUserWorkItem(x =>
				{
					lock (_lockObject)
					{
						try
						{
							var startStatus = task.Status;
							var res = Exchange(new List<ExchangeTaskWithGuid> { task }, Gln, Password);
							if (res)
							{
								if (startStatus != task.Status)
								{
									OnExchangeTaskStatusChanged(task);
								}
							}
						}
						catch (Exception exp)
						{
							AddIn.Log.Write(exp);
						}
					}
				}
				);

				// Returned before the load finishes; GetLoadedKIZes fails until Exchange has set
				// AllKizes.
				return task.Guid;
			}
			catch (Exception exp)
			{
				SetLastError("Ошибка при вызове BeginLoadAllKIZes", exp);
				return null;
			}
		}

		/// <summary>
		/// Запуск задачи на загрузку всех немаркированных КИЗ-ов.
		/// </summary>
		/// <returns></returns>
		public string BeginLoadAllStockedUnmarkedKIZes()
		{
			return BeginLoadAllStockedUnmarkedKIZes(false);
		}

		/// <summary>
		/// Запуск задачи на загрузку всех немаркированных КИЗ-ов.
		/// </summary>
		/// <param name="withTrackInfo"></param>
		/// <returns></returns>
		public string BeginLoadAllStockedUnmarkedKIZes(bool withTrackInfo)
		{
			ResetLastError();
			try
			{
				Check();
				_isLicensed = CheckLicense(LIC_ERR_GISM);

				// Same shape as BeginLoadAllKIZes. TaskType.LoadAllStockedUnmarkedKIZes makes
				// Exchange call the loader for the unmarked list.
				ExchangeTaskWithGuid task = new ExchangeTaskWithGuid
				{
					ID = _tasks.Count + 1,
					Guid = Guid.NewGuid().ToString(),
					ExchangeTaskType = TaskType.LoadAllStockedUnmarkedKIZes,
					WithKizTrackInfo = withTrackInfo,
					Status = GS1ExchangeTask.Statuses.None,
					CreationTime = DateTime.Now
				};
				_tasks.Add(task.Guid, task);

				System.Threading.ThreadPool.QueueUserWorkItem(x =>
				{
					lock (_lockObject)
					{
						try
						{
							var startStatus = task.Status;
							var res = Exchange(new List<ExchangeTaskWithGuid> { task }, Gln, Password);
							if (res)
							{
								if (startStatus != task.Status)
								{
									OnExchangeTaskStatusChanged(task);
								}
							}
						}
						catch (Exception exp)
						{
							AddIn.Log.Write(exp);
						}
					}
				}
				);

				return task.Guid;
			}
			catch (Exception exp)
			{
				SetLastError("Ошибка при вызове BeginLoadAllStockedUnmarckedKIZ", exp);
				return null;
			}
		}

		/// <summary>
		/// Запуск задачи на загрузку всех маркированных КИЗ-ов.
		/// </summary>
		/// <returns></returns>
		public string BeginLoadAllStockedMarkedKIZes()
		{
			return BeginLoadAllStockedMarkedKIZes(false);
		}


		/// <summary>
		/// Запуск задачи на загрузку всех маркированных КИЗ-ов.
		/// </summary>
		/// <param name="withTrackInfo"></param>
		/// <returns></returns>
		public string BeginLoadAllStockedMarkedKIZes(bool withTrackInfo)
		{
			ResetLastError();
			try
			{
				Check();
				_isLicensed = CheckLicense(LIC_ERR_GISM);

				// Same shape again. TaskType.LoadAllStockedMarkedKIZes makes Exchange call the
				// loader for the marked list.
				ExchangeTaskWithGuid task = new ExchangeTaskWithGuid
				{
					ID = _tasks.Count + 1,
					Guid = Guid.NewGuid().ToString(),
					ExchangeTaskType = TaskType.LoadAllStockedMarkedKIZes,
					WithKizTrackInfo = withTrackInfo,
					Status = GS1ExchangeTask.Statuses.None,
					CreationTime = DateTime.Now
				};
				_tasks.Add(task.Guid, task);

				System.Threading.ThreadPool.QueueUserWorkItem(x =>
				{
					lock (_lockObject)
					{
						try
						{
							var startStatus = task.Status;
							var res = Exchange(new List<ExchangeTaskWithGuid> { task }, Gln, Password);
							if (res)
							{
								if (startStatus != task.Status)
								{
									OnExchangeTaskStatusChanged(task);
								}
							}
						}
						catch (Exception exp)
						{
							AddIn.Log.Write(exp);
						}
					}
				}
				);

				return task.Guid;
			}
			catch (Exception exp)
			{
				SetLastError("Ошибка при вызове BeginLoadAllStockedUnmarckedKIZ", exp);
				return null;
			}
		}

		/// <summary>
		/// Получить загруженные КИЗ-ы
		/// </summary>
		/// <param name="requestGuid"></param>
		/// <returns></returns>
		public KIZFromGISMCollection GetLoadedKIZes(string requestGuid)
		{
			ResetLastError();
			try
			{
				if (string.IsNullOrEmpty(requestGuid))
					throw new ArgumentNullException("Задан пустой идентификатор запроса.");
				ExchangeTaskWithGuid task = GetTaskByGuid(requestGuid);
				if (task == null)
					throw new Exception(string.Format("По ид. {0} не найден запрос.", requestGuid));
				// AllKizes stays null until Exchange completes the task, so this covers a load
				// that is still running or has failed. An empty collection is returned unchanged.
				if (task.AllKizes == null)
					throw new Exception("КИЗ-ы не были загружены.");
				return task.AllKizes;
			}
			catch (Exception exp)
			{
				SetLastError("Ошибка при вызове GetLoadedKIZes", exp);
				return null;
			}
		}

		/// <summary>
		/// Получить загруженные немаркированные КИЗ-ы.
		/// </summary>
		/// <param name="requestGuid"></param>
		/// <returns></returns>
		public StockedUnmarkedKIZFromGISMCollection GetLoadedUnmarkedKIZes(string requestGuid)
		{
			ResetLastError();
			try
			{
				if (string.IsNullOrEmpty(requestGuid))
					throw new ArgumentNullException("Задан пустой идентификатор запроса.");
				ExchangeTaskWithGuid task = GetTaskByGuid(requestGuid);
				if (task == null)
					throw new Exception(string.Format("По ид. {0} не найден запрос.", requestGuid));
				// Null until the background load of the unmarked list has completed.
				if (task.StockedUnmarkedKizes == null)
					throw new Exception("Немаркированные КИЗ-ы не были загружены.");

				return task.StockedUnmarkedKizes;
			}
			catch (Exception exp)
			{
				SetLastError("Ошибка при вызове GetLoadedUnmarkedKIZes", exp);
				return null;
			}
		}

		/// <summary>
		/// Получить загруженные маркированные КИЗ-ы.
		/// </summary>
		/// <param name="requestGuid"></param>
		/// <returns></returns>
		public StockedMarkedKIZFromGISMCollection GetLoadedMarkedKIZes(string requestGuid)
		{
			ResetLastError();
			try
			{
				if (string.IsNullOrEmpty(requestGuid))
					throw new ArgumentNullException("Задан пустой идентификатор запроса.");
				ExchangeTaskWithGuid task = GetTaskByGuid(requestGuid);
				if (task == null)
					throw new Exception(string.Format("По ид. {0} не найден запрос.", requestGuid));
				// Null until the background load of the marked list has completed.
				if (task.StockedMarkedKizes == null)
					throw new Exception("Маркированные КИЗ-ы не были загружены.");

				return task.StockedMarkedKizes;
			}
			catch (Exception exp)
			{
				SetLastError("Ошибка при вызове GetLoadedMarkedKIZes", exp);
				return null;
			}
		}

		/// <summary>
		/// Удаление сохраненного отпечатка серетификата
		/// </summary>
		/// <returns></returns>
		public bool RemoveGISMCertificateThumbPrint()
		{
			ResetLastError();
			try
			{
				// The cache is cleared before the file check, so even when no file exists the next
				// GISM call starts without a thumbprint.
				_gismCertThumbPrint = null;
				string path = GetPathToCertThumbPrint();
				if (!File.Exists(path))
					return true;

				lock (_lockFiles)
				{
					File.Delete(path);
				}
				return true;
			}
			catch (Exception exp)
			{
				SetLastError("Ошибка при вызове RemoveGISMCertificateThumbPrint", exp);
				return false;
			}
		}

		/// <summary>
		/// Получить информацию об обязательности маркировки 
		/// </summary>
		/// <param name="gtin"></param>
		/// <returns></returns>
		public ProductionInfoFromGISM GetProductionInfo(string gtin)
		{
			ResetLastError();
			try
			{
				// An empty GTIN is rejected before the credentials are checked.
				if (string.IsNullOrEmpty(gtin))
					throw new ArgumentException("Передан пустой Gtin.");

				Check();
				_isLicensed = CheckLicense(LIC_ERR_GISM);
				// GetProductionInfoInternal returns null when the service sends no data, and this
				// method turns that into an error.
				var res = GetProductionInfoInternal(gtin);
				if (res == null)
					throw new Exception(string.Format("По GTIN {0} не получена информация о товаре.", gtin));
				return res;
			}
			catch (Exception exp)
			{
				SetLastError("Ошибка при вызове GetProductionInfo", exp);
				return null;
			}
		}

		/// <summary>
		/// Запуск задания получения информации о продукте.
		/// </summary>
		/// <param name="gtin"></param>
		/// <returns></returns>
		public string BeginGetProductionInfo(string gtin)
		{
			ResetLastError();
			try
			{
				if (string.IsNullOrEmpty(gtin))
					throw new ArgumentException("Передан пустой Gtin.");

				Check();
				_isLicensed = CheckLicense(LIC_ERR_GISM);

				// Gtin is stored on the task so that Exchange can send it and
				// GetLoadedProductionInfo can name it in its error text.
				ExchangeTaskWithGuid task = new ExchangeTaskWithGuid
				{
					ID = _tasks.Count + 1,
					Guid = Guid.NewGuid().ToString(),
					ExchangeTaskType = TaskType.GetProductionInfo,
					Status = GS1ExchangeTask.Statuses.None,
					CreationTime = DateTime.Now,
					Gtin = gtin
				};
				_tasks.Add(task.Guid, task);
				System.Threading.ThreadPool.QueueUserWorkItem(x =>
				{
					lock (_lockObject)
					{
						try
						{
							var startStatus = task.Status;
							var res = Exchange(new List<ExchangeTaskWithGuid> { task }, Gln, Password);
							if (res)
							{
								if (startStatus != task.Status)
								{
									OnExchangeTaskStatusChanged(task);
								}
							}
						}
						catch (Exception exp)
						{
							AddIn.Log.Write(exp);
						}
					}
				}
				);

				return task.Guid;
			}
			catch (Exception exp)
			{
				SetLastError("Ошибка при вызове BeginGetProductionInfo", exp);
				return null;
			}
		}

		/// <summary>
		/// Получить информацию об обязательности маркировки по запросу <paramref name="requestGuid"/>
		/// </summary>
		/// <param name="requestGuid"></param>
		/// <returns></returns>
		public ProductionInfoFromGISM GetLoadedProductionInfo(string requestGuid)
		{
			ResetLastError();
			try
			{
				if (string.IsNullOrEmpty(requestGuid))
					throw new ArgumentNullException("Задан пустой идентификатор запроса.");
				ExchangeTaskWithGuid task = GetTaskByGuid(requestGuid);
				if (task == null)
					throw new Exception(string.Format("По ид. {0} не найден запрос.", requestGuid));
				// Exchange marks a GetProductionInfo task Completed even when no data came back. A
				// null here therefore means the task is still running, the service had no
				// information, or the task failed.
				if (task.ProductionInfo == null)
					throw new Exception(string.Format("По GTIN {0} не получена информация о товаре.", task.Gtin));
				return task.ProductionInfo;
			}
			catch (Exception exp)
			{
				SetLastError("Ошибка при вызове GetLoadedProductionInfo", exp);
				return null;
			}
		}

		/// <summary>
		/// Получить историю движения по КИЗ
		/// </summary>
		/// <param name="kiz"></param>
		/// <returns></returns>
		public KIZTrackInfoCollection GetKIZTrackInfo(string kiz)
		{
			ResetLastError();
			try
			{
				if (string.IsNullOrEmpty(kiz))
					throw new ArgumentException("Передан пустой КИЗ.");

				Check();
				_isLicensed = CheckLicense(LIC_ERR_GISM);
				var res = GetKIZTrackInfoInternal(kiz);
				if (res == null)
					throw new Exception(string.Format("По КИЗ {0} не получена история.", kiz));
				// The list from GetKIZTrackInfoInternal is wrapped in the collection type that
				// callers receive.
				return new KIZTrackInfoCollection(res);
			}
			catch (Exception exp)
			{
				SetLastError("Ошибка при вызове GetKIZTrackInfo", exp);
				return null;
			}
		}

		/// <summary>
		/// Запуск задания получения истории движения по КИЗ.
		/// </summary>
		/// <param name="kiz"></param>
		/// <returns></returns>
		public string BeginGetKIZTrackInfo(string kiz)
		{
			ResetLastError();
			try
			{
				if (string.IsNullOrEmpty(kiz))
					throw new ArgumentException("Передан пустой КИЗ.");

				Check();
				_isLicensed = CheckLicense(LIC_ERR_GISM);

				// Kiz is stored on the task so that Exchange knows which code to query and the
				// loaded-result error can name it.
				ExchangeTaskWithGuid task = new ExchangeTaskWithGuid
				{
					ID = _tasks.Count + 1,
					Guid = Guid.NewGuid().ToString(),
					ExchangeTaskType = TaskType.GetKIZTrackInfo,
					Status = GS1ExchangeTask.Statuses.None,
					CreationTime = DateTime.Now,
					Kiz = kiz
				};
				_tasks.Add(task.Guid, task);
				System.Threading.ThreadPool.QueueUserWorkItem(x =>
				{
					lock (_lockObject)
					{
						try
						{
							var startStatus = task.Status;
							var res = Exchange(new List<ExchangeTaskWithGuid> { task }, Gln, Password);
							if (res)
							{
								if (startStatus != task.Status)
								{
									OnExchangeTaskStatusChanged(task);
								}
							}
						}
						catch (Exception exp)
						{
							AddIn.Log.Write(exp);
						}
					}
				}
				);

				return task.Guid;
			}
			catch (Exception exp)
			{
				SetLastError("Ошибка при вызове BeginGetProductionInfo", exp);
				return null;
			}
		}

		/// <summary>
		/// Получить историю движения по КИЗ
		/// </summary>
		/// <param name="requestGuid"></param>
		/// <returns></returns>
		public KIZTrackInfoCollection GetLoadedKIZTrackInfo(string requestGuid)
		{
			ResetLastError();
			try
			{
				if (string.IsNullOrEmpty(requestGuid))
					throw new ArgumentNullException("Задан пустой идентификатор запроса.");
				ExchangeTaskWithGuid task = GetTaskByGuid(requestGuid);
				if (task == null)
					throw new Exception(string.Format("По ид. {0} не найден запрос.", requestGuid));
				// KIZTrackInfo is set only on success. If GetKIZTrackInfoInternal throws anything
				// other than a WebException, the task's attempts end and this stays null.
				if (task.KIZTrackInfo == null)
					throw new Exception(string.Format("По КИЗ {0} не получена информация о истории.", task.Kiz));
				return task.KIZTrackInfo;
			}
			catch (Exception exp)
			{
				SetLastError("Ошибка при вызове GetLoadedKizTrackInfo", exp);
				return null;
			}
		}

		#endregion

		#region Errors

		/// <summary>
		/// Returns "" when no error is recorded. The numeric code from GetLastErrorInternal is
		/// dropped.
		/// </summary>
		public string GetLastError()
		{
			var s = "";
			GetLastErrorInternal(ref s);
			return s;
		}

		/// <summary>
		/// Runs before every remote call. The message thrown here becomes the last error of the
		/// public method that called it.
		/// </summary>
		private void Check()
		{
			if (string.IsNullOrEmpty(Gln))
				throw new Exception("Не указан Gln.");

			if (string.IsNullOrEmpty(Password))
				throw new Exception("Не указан Пароль.");
		}

		/// <summary>
		/// Never throws. A failed check is written through ILog, so message subscribers see errMsg
		/// with the exception message, and it is recorded as the last error before false is
		/// returned.
		/// </summary>
		private bool CheckLicense(string errMsg)
		{
			try
			{
				_licenseService.Gln = Gln;
				_licenseService.CheckLicense();
				return true;
			}
			catch (Exception exp)
			{
				(this as ILog).Write(errMsg, exp);
				SetLastError("Ошибка при проверке лицензии", exp);
				return false;
			}
		}
		#endregion

		#region Common helper methods

		private string ExcangeFolder
		{
			get
			{
				// Creates the folder on demand at every access, so callers never have to create
				// it. It is the common parent of the task files, the downloaded GS1 file and the
				// thumbprint file.
				string platformDir = FolderInfo.GetPlatformDataDir();
				string actualDir = Path.Combine(platformDir, GS1_EXCHANGE_FOLDER);
				if (!Directory.Exists(actualDir))
					Directory.CreateDirectory(actualDir);
				return actualDir;
			}
		}

		private string TasksFolder
		{
			get
			{
				// Task XML files go in a subfolder of the exchange folder, which is also created
				// on demand.
				string actualDir = Path.Combine(ExcangeFolder, GS1_TASKS_FOLDER);
				if (!Directory.Exists(actualDir))
					Directory.CreateDirectory(actualDir);
				return actualDir;
			}
		}

		/// <summary>
		/// Путь для сохранения файла-выгрузки 
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		private string GetPathToImportFile(string fileName)
		{
			// The name comes from the GS1 export request: for "abc" the path is "abc_out.xlsx"
			// inside the exchange folder.
			return Path.Combine(ExcangeFolder, fileName + "_out.xlsx");
		}

		/// <summary>
		/// Returns 1 when anything is recorded and 0 otherwise. With both a message and an
		/// exception, the text is the message, " Описание ошибки: ", the full exception type name,
		/// ", " and the exception message; with only one of them, it is that one's text. prefix is
		/// empty and adds nothing.
		/// </summary>
		private int GetLastErrorInternal(ref string ErrorDescription)
		{
			string prefix = "";
			int errorCode;
			if (_lastException == null)
			{
				if (!string.IsNullOrEmpty(_lastErrorMsg))
				{
					ErrorDescription = prefix + _lastErrorMsg;
					errorCode = 1;
				}
				else
				{
					ErrorDescription = "";
					errorCode = 0;
				}
			}
			else
			{
				StringBuilder msgBuilder = new StringBuilder();
				if (!string.IsNullOrEmpty(_lastErrorMsg))
					msgBuilder.Append(prefix).Append(_lastErrorMsg).Append(" Описание ошибки: ").Append(_lastException.GetType().FullName + ", ").Append(_lastException.Message);
				else
					msgBuilder.Append(prefix).Append(_lastException.Message);
				ErrorDescription = msgBuilder.ToString();
				errorCode = 1;
			}
			return errorCode;
		}

		private void SetLastError(string message, Exception exc)
		{
			// Both values are stored as given, null included. The replacement of a null message by
			// "" affects only the log call.
			_lastErrorMsg = message;
			_lastException = exc;
			if (message == null) message = "";
			AddIn.Log.Write(message, exc);
		}

		private void ResetLastError()
		{
			_lastErrorMsg = null;
			_lastException = null;
		}

		private void InitSerializer()
		{
			_serializer = new XmlSerializer();
			// Registers GS1ExchangeTask under a fixed name so that task files can be written and
			// read back. GetTaskByGuid casts the result to ExchangeTaskWithGuid, which gives null
			// if the file holds another type.
			_serializer.TypeProvider.Add(typeof(GS1ExchangeTask), "GS1ExchangeTask");
		}

		/// <summary>
		/// Сохранить задачу
		/// </summary>
		/// <param name="task"></param>
		private void SaveTask(ExchangeTaskWithGuid task)
		{
			if (_serializer == null)
				InitSerializer();
			// One file per task, named "<guid>.xml". Each save writes to the same path with the
			// task's current state.
			string path = Path.Combine(TasksFolder, task.Guid + ".xml");
			lock (_lockFiles)
			{
				_serializer.Serialize(task, path);
			}
		}

		/// <summary>
		/// Получить задачу по ид.
		/// </summary>
		/// <param name="guid"></param>
		/// <returns></returns>
		private ExchangeTaskWithGuid GetTaskByGuid(string guid)
		{
			// Looks in memory first, then on disk, and returns null when neither has the GUID. A
			// task read from disk is not cached, so each lookup reads the file again.
			if (_tasks.ContainsKey(guid))
				return _tasks[guid];
			else
			{
				string path = Path.Combine(TasksFolder, guid + ".xml");
				if (!File.Exists(path))
					return null;

				if (_serializer == null)
					InitSerializer();
				lock (_lockFiles)
				{
					return _serializer.DeserializeFile(path) as ExchangeTaskWithGuid;
				}
			}
		}

		/// <summary>
		/// Скопировать все элементы, не превышая <paramref name="pos"/>
		/// </summary>
		/// <param name="source"></param>
		/// <param name="target"></param>
		/// <param name="pos"></param>
		private void CopyItems(IList source, IList target, int pos)
		{
			// Copies the first min(source.Count, pos) items in order. With 10 items and pos 3,
			// indices 0–2 are copied; with 2 items, both are copied.
			int c = source.Count < pos ? source.Count : pos;
			for (int i = 0; i < c; i++)
			{
				target.Add(source[i]);
			}
		}

		private void SetKizTrackInfo(IKiz kiz)
		{
			// KIZes without a code are skipped. Errors are logged and swallowed, so one failed
			// history request leaves only that item without track info and the rest of the list
			// goes on.
			if (string.IsNullOrEmpty(kiz.Kiz))
				return;

			IList<MelleVia.KIZ.IO.KIZTrackInfo> trackInfo = null;
			try
			{
				trackInfo = GetKIZTrackInfoInternal(kiz.Kiz);
				kiz.SetTrackInfo(trackInfo);
			}
			catch (Exception exp)
			{
				AddIn.Log.Write(exp);
			}
		}

		#endregion

		#region Low level methods

		private KIZFromGISMCollection LoadAllKizesInternal(bool withTrackInfo)
		{
			// The thumbprint is passed by ref to the marking service, which may replace it. A null
			// cached value is sent as "".
			string tmpThumbPrint = GetGISMCertThumbPrint();
			if (tmpThumbPrint == null)
				tmpThumbPrint = "";
			var compareThumbPrint = tmpThumbPrint;

			// Passes this instance as ILog and OnDownloadProgress as the callback, so service
			// messages and progress reach the static events.
			var data = _markingService.LoadAllKIZes(ref tmpThumbPrint, this, OnDownloadProgress);

			// The returned thumbprint becomes the cache even if the data is null, and it is
			// written to the file only when it differs from the value sent.
			_gismCertThumbPrint = tmpThumbPrint;
			if (tmpThumbPrint != compareThumbPrint)
				SaveGISMCertThumbPrint(tmpThumbPrint);

			// A missing list is an error rather than a null result. In a background task this
			// exception ends that task's attempts.
			if (data == null)
				throw new Exception("Не удалось получить список КИЗ.");

			var res = new KIZFromGISMCollection(data);
			// Without a license the list is cut to at most three items: if the service returns 50,
			// only the first 3 are kept.
			if (_isLicensed == false)
			{
				KIZFromGISMCollection res2 = new KIZFromGISMCollection();
				CopyItems(res, res2, 3);
				res = res2;
			}

			// Sends one more history request for each kept item, one after another on the same
			// thread, after the license cut.
			if (withTrackInfo)
			{
				foreach (KIZFromGISM item in res)
				{
					SetKizTrackInfo(item);
				}
			}
			return res;
		}

		private StockedUnmarkedKIZFromGISMCollection LoadAllStockedUnmarkedKIZesInternal(bool withTrackInfo)
		{
			// Same thumbprint handling, null-data exception and three-item limit as
			// LoadAllKizesInternal, applied to the unmarked list.
			string tmpThumbPrint = GetGISMCertThumbPrint();
			if (tmpThumbPrint == null)
				tmpThumbPrint = "";
			var compareThumbPrint = tmpThumbPrint;

			var data = _markingService.LoadAllStockedUnmarckedKIZ(ref tmpThumbPrint, this, OnDownloadProgress);

			_gismCertThumbPrint = tmpThumbPrint;
			if (tmpThumbPrint != compareThumbPrint)
				SaveGISMCertThumbPrint(tmpThumbPrint);

			if (data == null)
				throw new Exception("Не удалось получить список немаркированных КИЗ.");

			var res = new StockedUnmarkedKIZFromGISMCollection(data);
			if (_isLicensed == false)
			{
				StockedUnmarkedKIZFromGISMCollection res2 = new StockedUnmarkedKIZFromGISMCollection();
				CopyItems(res, res2, 3);
				res = res2;
			}

			if (withTrackInfo)
			{
				foreach (StockedUnmarkedKIZFromGISM item in res)
				{
					SetKizTrackInfo(item);
				}
			}
			return res;
		}

		private StockedMarkedKIZFromGISMCollection LoadAllStockedMarkedKIZesInternal(bool withTrackInfo)
		{
			// Same thumbprint handling, null-data exception and three-item limit as
			// LoadAllKizesInternal, applied to the marked list.
			string tmpThumbPrint = GetGISMCertThumbPrint();
			if (tmpThumbPrint == null)
				tmpThumbPrint = "";
			var compareThumbPrint = tmpThumbPrint;

			var data = _markingService.LoadAllStockedMarkedKiz(ref tmpThumbPrint, this, OnDownloadProgress);

			_gismCertThumbPrint = tmpThumbPrint;
			if (tmpThumbPrint != compareThumbPrint)
				SaveGISMCertThumbPrint(tmpThumbPrint);

			if (data == null)
				throw new Exception("Не удалось получить список немаркированных КИЗ.");

			var res = new StockedMarkedKIZFromGISMCollection(data);
			if (_isLicensed == false)
			{
				StockedMarkedKIZFromGISMCollection res2 = new StockedMarkedKIZFromGISMCollection();
				CopyItems(res, res2, 3);
				res = res2;
			}

			if (withTrackInfo)
			{
				foreach (StockedMarkedKIZFromGISM item in res)
				{
					SetKizTrackInfo(item);
				}
			}
			return res;
		}

		private ProductionInfoFromGISM GetProductionInfoInternal(string gtin)
		{
			// Unlike the list loaders, a missing answer gives null rather than an exception, and
			// the caller decides what null means.
			string tmpThumbPrint = GetGISMCertThumbPrint();
			if (tmpThumbPrint == null)
				tmpThumbPrint = "";
			var compareThumbPrint = tmpThumbPrint;

			var data = _markingService.GetProductionInfo(ref tmpThumbPrint, gtin, this);

			_gismCertThumbPrint = tmpThumbPrint;
			if (tmpThumbPrint != compareThumbPrint)
				SaveGISMCertThumbPrint(tmpThumbPrint);
			if (data == null)
				return null;
			return new ProductionInfoFromGISM(data);
		}

		private List<MelleVia.KIZ.IO.KIZTrackInfo> GetKIZTrackInfoInternal(string kiz)
		{
			string tmpThumbPrint = GetGISMCertThumbPrint();
			if (tmpThumbPrint == null)
				tmpThumbPrint = "";
			var compareThumbPrint = tmpThumbPrint;

			// Passes null as the last argument, where the list loaders pass a progress callback. A
			// missing answer throws, and the message names the KIZ.
			var data = _markingService.GetKIZTrackInfo(ref tmpThumbPrint, kiz, this, null);

			_gismCertThumbPrint = tmpThumbPrint;
			if (tmpThumbPrint != compareThumbPrint)
				SaveGISMCertThumbPrint(tmpThumbPrint);
			if (data == null)
				throw new Exception(string.Format("Не удалось получить историю по КИЗ {0}.", kiz));
			return data;
		}

		#endregion

		#region Exchange algoritm

		/// <summary>
		/// Выполнить обмен по переданным задачам
		/// </summary>
		/// <param name="tasks"></param>
		/// <param name="gln"></param>
		/// <param name="password"></param>
		/// <returns></returns>
		private bool Exchange(List<ExchangeTaskWithGuid> tasks, string gln, string password)
		{
			// Returns false only for an empty list. Otherwise it returns true whatever happened to
			// each task, so callers compare statuses to learn the outcome.
			if (tasks.Count == 0)
			{
				return false;
			}
			foreach (var task in tasks)
			{
				var res = false;
				Exception exp = null;
				try
				{
					// Each pass retries the task's current step. Only WebException is caught
					// inside, so network errors are retried after 200 ms up to
					// MaxNumberOfAttemptsForConnection passes, while any other exception leaves
					// the loop at once through the outer catch.
					int attempts = 0;
					do
					{
						try
						{
							// True for the five GISM task types: the four named inside the negated
							// chain, plus GetKIZTrackInfo. These go from None to Completed in one
							// step, and any other status counts as already done.
							if (
								!(task.ExchangeTaskType != TaskType.LoadAllKIZes
								&& task.ExchangeTaskType != TaskType.LoadAllStockedUnmarkedKIZes
								&& task.ExchangeTaskType != TaskType.LoadAllStockedMarkedKIZes
								&& task.ExchangeTaskType != TaskType.GetProductionInfo)
								|| task.ExchangeTaskType == TaskType.GetKIZTrackInfo)
							{
								if (task.Status == GS1ExchangeTask.Statuses.None)
								{
									if (task.ExchangeTaskType == TaskType.LoadAllKIZes)
									{
										// The loader throws instead of returning null, so this
										// task either completes here or leaves through the outer
										// catch.
										var allKIZes = LoadAllKizesInternal(task.WithKizTrackInfo);
										if (allKIZes != null)
										{
											task.AllKizes = allKIZes;
											task.Status = GS1ExchangeTask.Statuses.Completed;
											res = true;
										}
									}
									else if (task.ExchangeTaskType == TaskType.LoadAllStockedUnmarkedKIZes)
									{
										var unmarkedKizes = LoadAllStockedUnmarkedKIZesInternal(task.WithKizTrackInfo);
										if (unmarkedKizes != null)
										{
											task.StockedUnmarkedKizes = unmarkedKizes;
											task.Status = GS1ExchangeTask.Statuses.Completed;
											res = true;
										}
									}
									else if (task.ExchangeTaskType == TaskType.LoadAllStockedMarkedKIZes)
									{
										var markedKizes = LoadAllStockedMarkedKIZesInternal(task.WithKizTrackInfo);
										if (markedKizes != null)
										{
											task.StockedMarkedKizes = markedKizes;
											task.Status = GS1ExchangeTask.Statuses.Completed;
											res = true;
										}
									}
									else if (task.ExchangeTaskType == TaskType.GetProductionInfo)
									{
										// Completed is set even when prodInfo is null.
										// GetLoadedProductionInfo reports that case as missing
										// information.
										var prodInfo = GetProductionInfoInternal(task.Gtin);
										task.ProductionInfo = prodInfo;
										task.Status = GS1ExchangeTask.Statuses.Completed;
										res = true;
									}
									else if (task.ExchangeTaskType == TaskType.GetKIZTrackInfo)
									{
										var track = GetKIZTrackInfoInternal(task.Kiz);
										var coll = new KIZTrackInfoCollection(track);
										task.KIZTrackInfo = coll;
										task.Status = GS1ExchangeTask.Statuses.Completed;
										res = true;
									}
								}
								else
									res = true;
							}
							else if (task.ExchangeTaskType == TaskType.RequestFileFromGS1)
							{
								// A GS1 task advances one step per Exchange run: None becomes
								// Requested once the export request returns a file name, and
								// Requested becomes Completed after the download.
								// RequestFileForExport and DownloadExport each drive one step. An
								// empty file name keeps the status None and causes a retry.
								if (task.Status == GS1ExchangeTask.Statuses.None)
								{
									string fileName = _gs1LowLevel.RequestExportAndReturnFileName(gln, password);
									if (!string.IsNullOrEmpty(fileName))
									{
										task.FileName = fileName;
										task.Status = GS1ExchangeTask.Statuses.Requested;
										res = true;
									}
								}
								else if (task.Status == GS1ExchangeTask.Statuses.Requested)
								{
									// FileName was set by the previous step, possibly on a task
									// read back from its XML file.
									string fileName = task.FileName;
									string pathToFile = GetPathToImportFile(fileName);
									// The file goes to the exchange folder. ResultFilePath is set
									// only when the download reports success.
									res = _gs1LowLevel.DownloadExport(gln, password, fileName, pathToFile);
									if (res == true)
									{
										task.ResultFilePath = pathToFile;
										task.Status = GS1ExchangeTask.Statuses.Completed;
									}
								}
								else if (task.Status == GS1ExchangeTask.Statuses.Completed)
									res = true;
							}
							else
								res = true;
						}
						catch (WebException webEx)
						{
							AddIn.Log.Write(webEx);
						}

						// The sleep applies only to failed passes, so a successful step returns
						// without delay.
						if (res != true)
						{
							System.Threading.Thread.Sleep(200);
						}

						attempts++;
					} while (res != true && attempts < MaxNumberOfAttemptsForConnection);
				}
				catch (Exception exp2)
				{
					// A non-web exception ends the attempts for this task; it is logged below.
					exp = exp2;
				}

				// After failed attempts the status is left unchanged, so a later Exchange run on
				// the same task continues from the same step.
				if (res != true)
				{
					string msg = null;

					// Only these two types get a log message of their own. Other types log just
					// the exception, if there was one.
					switch (task.ExchangeTaskType)
					{
						case TaskType.RequestFileFromGS1:
							if (!string.IsNullOrEmpty(task.FileName))
								msg = "GS1 Exchange завершён неудачно для файла " + task.FileName;
							else
								msg = "GS1 Exchange завершён неудачно для задачи " + task.Guid;
							break;
						case TaskType.LoadAllKIZes:
							msg = "Загрузка всех КИЗ-ов завершёна неудачно для задачи " + task.Guid;
							break;
					}

					if (msg != null)
						AddIn.Log.Write(msg);
					if (exp != null)
					{
						AddIn.Log.Write(exp);
					}
					// Counts failed Exchange runs of the task, not the passes inside one run.
					task.NumberOfAttempts++;
				}
			}

			return true;
		}
		#endregion

		#region Events

		/// <summary>
		/// Forwards the marking service's progress value unchanged to the static event.
		/// </summary>
		private void OnDownloadProgress(double percent)
		{
			if (Static_DownloadProgress != null)
				Static_DownloadProgress(percent);
		}

		private void OnExchangeTaskStatusChanged(ExchangeTaskWithGuid task)
		{
			// Subscribers receive the task GUID and its new status.
			if (Static_ExchangeTaskStatusChanged != null)
				Static_ExchangeTaskStatusChanged(task.Guid, task.Status);
		}

		/// <summary>
		/// Internal, so it can be called from elsewhere in the assembly. All ILog.Write overloads
		/// raise the event through it.
		/// </summary>
		internal void OnExchangeMessageRecived(string message)
		{
			if (Static_ExchangeMessageRecived != null)
				Static_ExchangeMessageRecived(message);
		}
		#endregion

		#region Certification

		private string GetPathToCertThumbPrint()
		{
			// The thumbprint file sits directly in the exchange folder, next to the downloaded GS1
			// files.
			return Path.Combine(ExcangeFolder, CERT_FILE);
		}

		private void SaveGISMCertThumbPrint(string certThumbPrint)
		{
			// Empty values are never written, so an empty thumbprint from the service leaves the
			// stored one in place. Otherwise StreamWriter replaces the file's contents.
			if (string.IsNullOrEmpty(certThumbPrint))
				return;
			var pathToCertThumbPrint = GetPathToCertThumbPrint();

			lock (_lockFiles)
			{
				using (var sw = new StreamWriter(pathToCertThumbPrint))
				{
					sw.Write(certThumbPrint);
				}
			}
		}

		private string GetGISMCertThumbPrint()
		{
			// Returns the cache if set, otherwise the file contents, or null when there is no
			// file. A value read from the file is cached, and it is taken whole, without trimming.
			if (!string.IsNullOrEmpty(_gismCertThumbPrint))
				return _gismCertThumbPrint;

			var pathToCertThumbPrint = GetPathToCertThumbPrint();
			if (!File.Exists(pathToCertThumbPrint))
				return null;

			string cert;
			lock (_lockFiles)
			{
				using (var sr = new StreamReader(pathToCertThumbPrint))
				{
					cert = sr.ReadToEnd();
				}
			}
			_gismCertThumbPrint = cert;
			return _gismCertThumbPrint;
		}


		#endregion
	}
}
