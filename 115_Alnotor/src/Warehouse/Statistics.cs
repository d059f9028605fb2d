/*
 * Records usage statistics for servers, application instances, devices, documents, products,
 * licenses and the host machine as rows in tables of one shared SQLite file, and periodically
 * posts that file, gzip-compressed, over HTTP. Statistics is both the base type of every tracked
 * object and the shared entry point: Get returns a MAIN instance whose Get and Create methods
 * build child objects once per id, cache them in dictionaries and log each first appearance as an
 * index/value row. Each object writes through its own SQLiteStatistics table, which exists only
 * when the static file was opened, and the index/value writes are also gated by a static level.
 * The static constructor sets that level to None, so no file is opened and no upload thread
 * starts, and writes report success without storing anything. Subclasses add columns and override
 * GetKeys so that later updates hit exactly the row they inserted, while Dispose stops the upload
 * loop and drops the file for every instance at once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Alnotor.Collections;
using Alnotor.Infrastructure;
using Alnotor.Licensing;
using Alnotor.Warehouse.SQLite;

namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	public class Statistics : IDisposable
	{
		/// <summary>
		/// File name of the statistics database; the static constructor combines the same literal
		/// with the platform logs folder to build SQLITE_DATABASE.
		/// </summary>
		private const string SQLITE_FILENAME = "47B9CCC7-A52D-4DE5-B7CD-37E6E73F7DC8.dat";

		private const string SQLITE_PASSWORD = "<sqlite-password>";

		/// <summary>
		/// Leading columns of every table built by the constructor: the row timestamp and the
		/// owning object's id. Subclass or caller fields are appended after these two, so every row
		/// can be keyed by DateTime plus Id.
		/// </summary>
		private static readonly SQLiteField[] SQLITE_FIELDS = new SQLiteField[] { new SQLiteField("DateTime", typeof(DateTime), true, true, true), new SQLiteField("Id", typeof(string), true, true, true) };

		private const string SQLITE_FIELD_DATETIME = "DateTime";

		private const string SQLITE_FIELD_ID = "Id";

		private const string SQLITE_FIELD_INDEX = "Idx";

		private const string SQLITE_FIELD_VALUE = "Val";

		/// <summary>
		/// Full path of the database, set once in the static constructor; UploadThread reads this
		/// same path when it streams the file to the server.
		/// </summary>
		private static readonly string SQLITE_DATABASE;

		/// <summary>
		/// Name of the system-wide mutex that UploadThread creates, so that only one process runs
		/// the upload loop at a time.
		/// </summary>
		private const string MUTEX_SETTINGS = "{AE2CADD0-4B0E-4F13-9FEB-EB8F7DDAA02D}";

		/// <summary>
		/// Minimum time between uploads; the static constructor sets it to seven days.
		/// </summary>
		private static readonly TimeSpan PERIOD_UPLOAD_STATISTICS;

		/// <summary>
		/// Global gate checked by IsPassLevel and by WriteWMIInfo(string). It is private and only
		/// the static constructor assigns it.
		/// </summary>
		private static Statistics.Level _level;

		/// <summary>
		/// Process-wide MAIN instance returned by Get; _WriteWMIInfo also writes through it
		/// directly.
		/// </summary>
		private static Statistics _statistics;

		/// <summary>
		/// Id of this object; it is written into the Id column of every row the object inserts and
		/// is used as the lookup key for its latest row.
		/// </summary>
		protected string _strId;

		/// <summary>
		/// Shared timer for the subclasses' Start/Stop pairs. A Stopwatch keeps adding time across
		/// several Start/Stop pairs until Reset is called, so each elapsed figure covers everything
		/// since the last reset.
		/// </summary>
		protected Stopwatch _stopWatch;

		/// <summary>
		/// Database shared by every instance. When it is null, constructors create no table and all
		/// writes become no-ops that return true.
		/// </summary>
		protected static SQLiteFile _sqlFile;

		/// <summary>
		/// Sleep between upload checks in milliseconds: 3600000 ms is one hour.
		/// </summary>
		private const int PERIOD_WAIT_UPLOAD = 3600000;

		/// <summary>
		/// Chunk size used when copying the database file into the compressed request stream.
		/// </summary>
		private const int BUFFER_SIZE = 8192;

		/// <summary>
		/// Signalled by Dispose to end the upload loop; WaitOne on it doubles as the hourly sleep.
		/// </summary>
		private static ManualResetEvent _eventStop;

		private const string WMI_CATEGORY_PROCESSOR = "Win32_Processor";

		private const string WMI_CATEGORY_PHYSICALMEMORY = "Win32_PhysicalMemory";

		private const string WMI_PROPERTY_NAME = "Name";

		private const string WMI_PROPERTY_CAPACITY = "Capacity";

		/// <summary>
		/// Property filter for processor queries at Brief level; at Full level no filter is used
		/// and every property is written.
		/// </summary>
		private static readonly string[] WMI_PROPERTIES_PROCESSOR;

		/// <summary>
		/// Property filter for memory queries at Brief level.
		/// </summary>
		private static readonly string[] WMI_PROPERTIES_PHYSICALMEMORY;

		/// <summary>
		/// Each dictionary caches one child object per id, so a repeated Get call returns the same
		/// instance and the registration row is written only when the object is first created.
		/// </summary>
		protected ThreadSafeDictionary<string, Statistics.StatServer> _dictServer = new ThreadSafeDictionary<string, Statistics.StatServer>();

		protected ThreadSafeDictionary<string, Statistics.StatAppInstance> _dictAppInstance = new ThreadSafeDictionary<string, Statistics.StatAppInstance>();

		protected ThreadSafeDictionary<string, Statistics.StatStorageConnector> _dictStorageConnector = new ThreadSafeDictionary<string, Statistics.StatStorageConnector>();

		protected ThreadSafeDictionary<string, Statistics.StatClient> _dictClient = new ThreadSafeDictionary<string, Statistics.StatClient>();

		protected ThreadSafeDictionary<string, Statistics.StatControlPanel> _dictControlPanel = new ThreadSafeDictionary<string, Statistics.StatControlPanel>();

		protected ThreadSafeDictionary<string, Statistics.StatDocument> _dictDocument = new ThreadSafeDictionary<string, Statistics.StatDocument>();

		/// <summary>
		/// Product-set objects, keyed by a generated GUID or by a caller-supplied id, depending on
		/// which GetProducts overload is called.
		/// </summary>
		protected ThreadSafeDictionary<string, Statistics.StatAppInstance.StatProducts> _dictProducts = new ThreadSafeDictionary<string, Statistics.StatAppInstance.StatProducts>();

		protected ThreadSafeDictionary<string, Statistics.StatLicense> _dictLicenses = new ThreadSafeDictionary<string, Statistics.StatLicense>();

		/// <summary>
		/// Per-object table wrapper; stays null when _sqlFile was null at construction time, and
		/// every subclass write path checks this before touching the database.
		/// </summary>
		protected Statistics.SQLiteStatistics _sqlTable = null;

		/// <summary>
		/// This is lazy creation without a lock; two threads calling it at first use could each
		/// build an instance. The MAIN instance adds the Idx and Val columns to the base fields.
		/// </summary>
		public static Statistics Get()
		{
			Statistics result;
			// Returns the cached instance when one exists, so every later caller shares the same
			// MAIN table and child caches.
			if (Statistics._statistics != null)
			{
				result = Statistics._statistics;
			}
			else
			{
				// MAIN gets the Idx and Val columns that SQLiteStatistics.Insert(strId, index,
				// value) fills, so rows of the form DateTime, Id, Idx, Val can be stored in its
				// table.
				Statistics._statistics = new Statistics("MAIN", "MAIN", new SQLiteField[] { new SQLiteField("Idx", typeof(string), false, true, true), new SQLiteField("Val", typeof(string), false, false, false) });
				result = Statistics._statistics;
			}
			return result;
		}

		static Statistics()
		{
			// The database lives in the platform logs folder under the fixed file name.
			Statistics.SQLITE_DATABASE = Path.Combine(FolderInfo.GetPlatformLogsDir(), "47B9CCC7-A52D-4DE5-B7CD-37E6E73F7DC8.dat");
			Statistics.PERIOD_UPLOAD_STATISTICS = TimeSpan.FromDays(7.0);
			Statistics._statistics = null;
			Statistics._sqlFile = null;
			Statistics._eventStop = new ManualResetEvent(false);
			Statistics.WMI_PROPERTIES_PROCESSOR = new string[]
			{
				"Name"
			};
			Statistics.WMI_PROPERTIES_PHYSICALMEMORY = new string[]
			{
				"BankLabel",
				"Capacity"
			};
			// With the level set to None, the block below is skipped: _sqlFile stays null and no
			// upload work item is queued.
			Statistics._level = Statistics.Level.None;
			// Only a level other than None opens the database for read and write and starts the
			// hourly upload loop on a thread-pool thread.
			if (Statistics._level != Statistics.Level.None)
			{
				Statistics._sqlFile = SQLiteFile.GetFileByFileName(Statistics.SQLITE_DATABASE, SQLiteFile.OpenType.ReadWrite, null);
				// UnsafeQueueUserWorkItem does not carry the caller's execution context to the
				// work item; UploadThread takes no parameter, so null is passed.
				ThreadPool.UnsafeQueueUserWorkItem(new WaitCallback(Statistics.UploadThread), null);
			}
		}

		private Statistics(string strId, string strTableName) : this(strId, strTableName, null)
		{
		}

		/// <summary>
		/// Builds the column list as the two base fields followed by arrFields, then opens a table
		/// wrapper with that schema only when the shared file exists. A call with no extra fields
		/// yields a DateTime and Id schema.
		/// </summary>
		private Statistics(string strId, string strTableName, SQLiteField[] arrFields)
		{
			this._strId = strId;
			this._stopWatch = new Stopwatch();
			List<SQLiteField> list = new List<SQLiteField>(Statistics.SQLITE_FIELDS);
			if (arrFields != null)
			{
				list.AddRange(arrFields);
			}
			// If the database was never opened or Dispose has cleared it, the object is created
			// without a table and all its writes become no-ops.
			if (Statistics._sqlFile != null)
			{
				this._sqlTable = new Statistics.SQLiteStatistics(Statistics._sqlFile, strTableName, list.ToArray());
			}
		}

		/// <summary>
		/// Returns the row that Select lists last among those matching listKeys, or null when there
		/// is no table or no row matches; the subclasses use it to find the row to update.
		/// </summary>
		protected List<SQLiteFieldValue> GetLast(List<SQLiteFieldValue> listKeys)
		{
			List<SQLiteFieldValue> result;
			if (this._sqlTable == null)
			{
				result = null;
			}
			else
			{
				List<List<SQLiteFieldValue>> list = this._sqlTable.Select(listKeys);
				if (list.Count == 0)
				{
					result = null;
				}
				else
				{
					result = list[list.Count - 1];
				}
			}
			return result;
		}

		/// <summary>
		/// Rebuilds the key of an existing row from its DateTime and Id values. Subclasses append
		/// their own key columns so that an Update with these keys changes only the row the values
		/// were read from.
		/// </summary>
		protected virtual List<SQLiteFieldValue> GetKeys(List<SQLiteFieldValue> listValues)
		{
			return new List<SQLiteFieldValue>
			{
				new SQLiteFieldValue("DateTime", this.GetDateTime(listValues)),
				new SQLiteFieldValue("Id", this.GetId(listValues))
			};
		}

		/// <summary>
		/// Starting values for a new row: the current UTC time and this object's id. Subclass
		/// SetValue methods append their own columns to this list.
		/// </summary>
		protected virtual List<SQLiteFieldValue> GetValues()
		{
			return new List<SQLiteFieldValue>
			{
				new SQLiteFieldValue("DateTime", DateTime.UtcNow),
				new SQLiteFieldValue("Id", this._strId)
			};
		}

		protected DateTime GetDateTime(List<SQLiteFieldValue> listFields)
		{
			// Unboxing the result of GetFieldValue throws when the DateTime field is missing from
			// the row, because the lookup then returns null.
			return (DateTime)this.GetFieldValue("DateTime", listFields);
		}

		protected string GetId(List<SQLiteFieldValue> listFields)
		{
			return (string)this.GetFieldValue("Id", listFields);
		}

		/// <summary>
		/// Linear search that returns the value of the first field with a matching name, or null
		/// when none matches; the caller casts the result to the expected type.
		/// </summary>
		protected object GetFieldValue(string strFieldName, List<SQLiteFieldValue> listFields)
		{
			foreach (SQLiteFieldValue current in listFields)
			{
				if (current.FieldName == strFieldName)
				{
					return current.FieldValue;
				}
			}
			return null;
		}

		public Statistics.StatServer GetServer(Guid guidId)
		{
			// Guid.ToString gives the hyphenated 36-character form, so a Guid and its string form
			// reach the same cache entry.
			return this.GetServer(guidId.ToString());
		}

		public Statistics.StatServer GetServer(string strId)
		{
			Statistics.StatServer statServer2;
			// The lookup and insert happen under one lock so that two threads asking for the same
			// id get the same object; the database write runs after the lock is released.
			lock (this._dictServer)
			{
				if (this._dictServer.TryGetValue(strId, out statServer2))
				{
					return statServer2;
				}
				statServer2 = new Statistics.StatServer(strId);
				this._dictServer.Add(strId, statServer2);
			}
			// Reached only on the first request for an id; this appends a row with the server
			// index and the id to the table of the instance being called.
			this.SetValue("Alnotor.Statistics.Server", strId);
			return statServer2;
		}

		public Statistics.StatStorageConnector GetStorageConnector(string strId)
		{
			Statistics.StatStorageConnector statStorageConnector2;
			lock (this._dictStorageConnector)
			{
				if (this._dictStorageConnector.TryGetValue(strId, out statStorageConnector2))
				{
					return statStorageConnector2;
				}
				statStorageConnector2 = new Statistics.StatStorageConnector(strId);
				this._dictStorageConnector.Add(strId, statStorageConnector2);
			}
			// As for servers, only a newly created storage connector is logged, under its own
			// index.
			this.SetValue("Alnotor.Statistics.StorageConnector", strId);
			return statStorageConnector2;
		}

		public virtual Statistics.StatAppInstance GetAppInstance(AppInstance ai)
		{
			Statistics.StatAppInstance statAppInstance2;
			lock (this._dictAppInstance)
			{
				// Cached by AppInstance.Id; the StatAppInstance constructor writes the name and
				// mode rows when the object is first created.
				if (this._dictAppInstance.TryGetValue(ai.Id, out statAppInstance2))
				{
					return statAppInstance2;
				}
				statAppInstance2 = new Statistics.StatAppInstance(ai);
				this._dictAppInstance.Add(ai.Id, statAppInstance2);
			}
			this.SetValue("Alnotor.Statistics.AppInstance", ai.Id);
			return statAppInstance2;
		}

		public virtual Statistics.StatLicense GetLicense(DeviceLicensingInfo dli)
		{
			// The cache key comes from StatLicense.GetId: the license Uid when it has one,
			// otherwise a GUID derived from the license data.
			string id = Statistics.StatLicense.GetId(dli);
			Statistics.StatLicense statLicense2;
			lock (this._dictLicenses)
			{
				if (this._dictLicenses.TryGetValue(id, out statLicense2))
				{
					return statLicense2;
				}
				statLicense2 = new Statistics.StatLicense(id, dli);
				this._dictLicenses.Add(id, statLicense2);
			}
			// Uses Update rather than SetValue, so a license id that is already stored for this
			// object under the same index has its row refreshed instead of getting a second one.
			this.Update("Alnotor.Statistics.License", id);
			return statLicense2;
		}

		public virtual Statistics.StatAppInstance.StatProducts GetProducts(out string strId)
		{
			return this.GetProducts(new ProductCollection(), out strId);
		}

		public virtual Statistics.StatAppInstance.StatProducts GetProducts(ProductCollection pc, out string strId)
		{
			// A new GUID on every call, so this overload always creates and caches a new
			// product-set object and hands its id back through the out parameter.
			strId = Guid.NewGuid().ToString();
			Statistics.StatAppInstance.StatProducts result;
			lock (this._dictProducts)
			{
				Statistics.StatAppInstance.StatProducts statProducts = new Statistics.StatAppInstance.StatProducts(pc, strId);
				this._dictProducts.Add(strId, statProducts);
				result = statProducts;
			}
			// The row is written under the product-set index, while the string-id overloads below
			// use the product index.
			this.SetValue("Alnotor.Statistics.AppInstanceProducts", strId);
			return result;
		}

		public virtual Statistics.StatAppInstance.StatProducts GetProducts(string strId)
		{
			return this.GetProducts(new ProductCollection(), strId);
		}

		/// <summary>
		/// Returns the cached object for strId; otherwise it creates one, which inserts a row with
		/// pc.Count in its Rows column, and then logs the id.
		/// </summary>
		public virtual Statistics.StatAppInstance.StatProducts GetProducts(ProductCollection pc, string strId)
		{
			Statistics.StatAppInstance.StatProducts statProducts2;
			lock (this._dictProducts)
			{
				if (this._dictProducts.TryGetValue(strId, out statProducts2))
				{
					return statProducts2;
				}
				statProducts2 = new Statistics.StatAppInstance.StatProducts(pc, strId);
				this._dictProducts.Add(strId, statProducts2);
			}
			this.SetValue("Alnotor.Statistics.Product", strId);
			return statProducts2;
		}

		public virtual Statistics.StatDocument GetDocument(Document doc)
		{
			Statistics.StatDocument statDocument2;
			lock (this._dictDocument)
			{
				// Cached by Document.Id; creating a StatDocument inserts a row with the document
				// type and item counts.
				if (this._dictDocument.TryGetValue(doc.Id, out statDocument2))
				{
					return statDocument2;
				}
				statDocument2 = new Statistics.StatDocument(doc);
				this._dictDocument.Add(doc.Id, statDocument2);
			}
			this.SetValue("Alnotor.Statistics.Document", doc.Id);
			return statDocument2;
		}

		public Statistics.StatClient GetClient(string strId)
		{
			Statistics.StatClient statClient2;
			lock (this._dictClient)
			{
				if (this._dictClient.TryGetValue(strId, out statClient2))
				{
					return statClient2;
				}
				statClient2 = new Statistics.StatClient(strId);
				this._dictClient.Add(strId, statClient2);
			}
			this.SetValue("Alnotor.Statistics.Client", strId);
			return statClient2;
		}

		/// <summary>
		/// Works like the other lookups despite its name: an existing control panel object is
		/// returned and only a new one is logged.
		/// </summary>
		public Statistics.StatControlPanel CreateControlPanel(string strId)
		{
			Statistics.StatControlPanel statControlPanel2;
			lock (this._dictControlPanel)
			{
				if (this._dictControlPanel.TryGetValue(strId, out statControlPanel2))
				{
					return statControlPanel2;
				}
				statControlPanel2 = new Statistics.StatControlPanel(strId);
				this._dictControlPanel.Add(strId, statControlPanel2);
			}
			this.SetValue("Alnotor.Statistics.ControlPanel", strId);
			return statControlPanel2;
		}

		/// <summary>
		/// strIndex is not consulted; the check is false only when the level is None, and true at
		/// both Brief and Full.
		/// </summary>
		private bool IsPassLevel(string strIndex)
		{
			if (Statistics._level == Statistics.Level.None)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns true without writing when the level gate is closed or no table exists; otherwise
		/// the result of SQLiteStatistics.Sum, which is false on any exception.
		/// </summary>
		protected bool Sum(string strIndex, object objValue)
		{
			return !this.IsPassLevel(strIndex) || this._sqlTable == null || this._sqlTable.Sum(this._strId, strIndex, objValue);
		}

		/// <summary>
		/// Changes the Val of the newest row for this id and index, keeping that row's timestamp,
		/// or inserts when none exists.
		/// </summary>
		public bool UpdateLast(string strIndex, object objValue)
		{
			return !this.IsPassLevel(strIndex) || this._sqlTable == null || this._sqlTable.UpdateLast(this._strId, strIndex, objValue);
		}

		/// <summary>
		/// Upsert for this id and index: every matching row gets a new timestamp and value, or a
		/// row is inserted when none matches.
		/// </summary>
		public bool Update(string strIndex, object objValue)
		{
			return !this.IsPassLevel(strIndex) || this._sqlTable == null || this._sqlTable.Update(this._strId, strIndex, objValue);
		}

		/// <summary>
		/// When the gate is closed or no table exists, the result is the boxed bool true rather
		/// than a stored value; otherwise it is the Val of the last row with this index, or null.
		/// </summary>
		public object GetLastValue(string strIndex)
		{
			if (!this.IsPassLevel(strIndex))
			{
				return true;
			}
			if (this._sqlTable == null)
			{
				return true;
			}
			return this._sqlTable.GetLastValue(strIndex);
		}

		/// <summary>
		/// Always appends a new row, so repeated calls with the same index keep a history.
		/// </summary>
		public bool SetValue(string strIndex, object objValue)
		{
			return !this.IsPassLevel(strIndex) || this._sqlTable == null || this._sqlTable.Insert(this._strId, strIndex, objValue);
		}

		public void WriteLicenseInfo(AppInstance ai)
		{
			// Collects terminal licenses from the platform license folder and the instance's own
			// license folder.
			List<DeviceLicensingInfo> licensedDevices = LicenseManager.GetLicensedDevices(new string[]
			{
				FolderInfo.GetPlatformLicenseDir(),
				ai.Folders.LicenseFolder
			}, null, LicenseManager.DeviceType.Terminal);
			// The device count is stored as one upserted row, so each call overwrites the previous
			// count.
			this.Update("Alnotor.Statistics.License.Count", licensedDevices.Count);
			foreach (DeviceLicensingInfo current in licensedDevices)
			{
				// GetLicense caches by license id, so licenses seen on an earlier call are not
				// written again.
				this.GetLicense(current);
			}
		}

		/// <summary>
		/// Runs the hourly upload check until the stop event is signalled. The first pass only
		/// records a settings row; after that, an upload is attempted whenever the recorded time is
		/// at least seven days old.
		/// </summary>
		private static void UploadThread(object objParam)
		{
			Thread.CurrentThread.Name = "Statistics: Upload";
			bool flag = false;
			// createdNew is true only for the process that created the named mutex; any other
			// process returns at once and closes its handle in the finally block.
			Mutex mutex = new Mutex(false, "{AE2CADD0-4B0E-4F13-9FEB-EB8F7DDAA02D}", out flag);
			try
			{
				try
				{
					if (!flag)
					{
						return;
					}
					Statistics.StatSettings statSettings = new Statistics.StatSettings();
					do
					{
						DateTime utcNow = DateTime.UtcNow;
						// Reads the DateTime column of the settings row, which is the time of the
						// last insert or update, not the text stored in Val. It is null unless
						// exactly one such row exists.
						DateTime? dateTime = statSettings.GetDateTime("Alnotor.Statistics.Settings.LastUploadTime");
						if (!dateTime.HasValue)
						{
							// First run: inserting the row stamps it with the current time, so the
							// first upload happens seven days later. For example, a row written on
							// day 0 is 7 days old on day 7, and the upload runs at the first
							// hourly check after that.
							statSettings.Update("Alnotor.Statistics.Settings.LastUploadTime", null);
						}
						else
						{
							// In a do-while loop, continue jumps to the while condition, so a
							// too-recent upload time means another one-hour wait before the next
							// check.
							if (utcNow - dateTime.Value < Statistics.PERIOD_UPLOAD_STATISTICS)
							{
								continue;
							}
							try
							{
								HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create("http://stats.example/statistics");
								httpWebRequest.Method = "POST";
								// The body is written before GetResponse is called; the outer
								// using closes the request stream, and the gzip stream is told to
								// leave it open so that its own disposal only flushes the
								// compressed data.
								using (Stream requestStream = httpWebRequest.GetRequestStream())
								{
									using (GZipStream gzipStream = new GZipStream(requestStream, CompressionMode.Compress, true))
									{
										// FileShare.ReadWrite lets the file be read while the
										// database may still hold it open for writing.
										using (FileStream fileStream = File.Open(Statistics.SQLITE_DATABASE, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
										{
											byte[] array = new byte[8192];
											int num;
											do
											{
												// Copies in 8192-byte chunks until Read returns 0;
												// that last pass writes a zero-length chunk.
												num = fileStream.Read(array, 0, array.Length);
												gzipStream.Write(array, 0, num);
											}
											while (num > 0);
										}
									}
								}
								HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
								// Any status other than 200 leaves the stored time unchanged, so
								// the upload is retried at the next hourly check.
								if (httpWebResponse.StatusCode != HttpStatusCode.OK)
								{
									continue;
								}
								// Update also refreshes the row's DateTime column, which restarts
								// the seven-day wait; Val receives the same time as text.
								statSettings.Update("Alnotor.Statistics.Settings.LastUploadTime", utcNow.ToString());
							}
							catch (Exception exception)
							{
								// Errors from one attempt are logged and the loop keeps running,
								// so a failed request is retried an hour later.
								Log.Write("Upload statistics failed", exception);
							}
						}
					}
					while (!Statistics._eventStop.WaitOne(3600000));
				}
				catch (Exception exception2)
				{
					Log.Write("Statistics:UploadThread failed", exception2);
				}
			}
			finally
			{
				// Closing the handle lets another process create the mutex and take over
				// uploading.
				if (mutex != null)
				{
					mutex.Close();
				}
			}
		}

		/// <summary>
		/// Works on static state, so disposing any instance stops the upload loop and detaches the
		/// database for every instance; objects created afterwards get no table.
		/// </summary>
		public void Dispose()
		{
			if (Statistics._eventStop != null)
			{
				Statistics._eventStop.Set();
				Statistics._eventStop = null;
			}
			Statistics._sqlFile = null;
		}

		public void WriteWMIInfo()
		{
			// For each processor, the first property called Name is upserted under the processor
			// index. With several processors, each one overwrites the same row, so the last one
			// enumerated remains.
			ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_Processor");
			foreach (ManagementObject managementObject in managementObjectSearcher.Get())
			{
				foreach (PropertyData propertyData in managementObject.Properties)
				{
					if (propertyData.Name != "Name")
					{
						continue;
					}
					string value = string.Empty;
					if (propertyData.Value != null)
					{
						value = propertyData.Value.ToString();
					}
					this.Update("Alnotor.Statistics.Common.Processor", value);
					break;
				}
			}
			// Running total of installed memory in bytes across all memory modules.
			ulong num = 0uL;
			managementObjectSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMemory");
			foreach (ManagementObject managementObject in managementObjectSearcher.Get())
			{
				foreach (PropertyData propertyData in managementObject.Properties)
				{
					if (propertyData.Name != "Capacity")
					{
						continue;
					}
					string text = string.Empty;
					if (propertyData.Value != null)
					{
						text = propertyData.Value.ToString();
					}
					ulong num2;
					// Capacity arrives as text; values that do not parse as ulong are skipped, so
					// a module without a readable capacity adds nothing to the total.
					if (!ulong.TryParse(text, out num2))
					{
						continue;
					}
					num += num2;
				}
			}
			// For example, two modules of 4294967296 bytes each give 8589934592 bytes, which
			// GetMemoryCapacity turns into 8 Gb.
			string memoryCapacity = this.GetMemoryCapacity(num);
			this.Update("Alnotor.Statistics.Common.PhysicalMemory", memoryCapacity);
			this.Update("Alnotor.Statistics.Common.OperatingSystem.Version", Environment.OSVersion.ToString());
			// Is64Bit.OperatingSystem selects between the two bitness labels.
			this.Update("Alnotor.Statistics.Common.OperatingSystem.Bitness", Is64Bit.OperatingSystem ? "x64" : "x32");
		}

		/// <summary>
		/// Divides by 1024 three times using integer division, so any fraction is dropped:
		/// 8589934592 gives 8, while 1610612736 bytes (1.5 × 1024³) gives 1.
		/// </summary>
		private string GetMemoryCapacity(ulong ulCapacity)
		{
			ulCapacity /= 1024uL;
			ulCapacity /= 1024uL;
			ulCapacity /= 1024uL;
			return string.Format("{0} Gb", ulCapacity);
		}

		public void WriteWMIInfo(string strIndex)
		{
			string strCategory = null;
			ICollection<string> collProperties = null;
			// Only the processor and memory indexes are handled; any other index returns without
			// querying.
			switch (strIndex)
			{
				case "Alnotor.Statistics.Common.Processor":
					strCategory = "Win32_Processor";
					// At Brief level only the listed properties are written; at Full level the
					// filter stays null and every property of each object is written.
					if (Statistics._level == Statistics.Level.Brief)
					{
						collProperties = Statistics.WMI_PROPERTIES_PROCESSOR;
					}
					break;
				case "Alnotor.Statistics.Common.PhysicalMemory":
					strCategory = "Win32_PhysicalMemory";
					if (Statistics._level == Statistics.Level.Brief)
					{
						collProperties = Statistics.WMI_PROPERTIES_PHYSICALMEMORY;
					}
					break;
				default:
					return;
			}
			this._WriteWMIInfo(strIndex, strCategory, collProperties);
		}

		/// <summary>
		/// Writes one row per property of every matching object, each as name:value, for example
		/// Capacity:4294967296. The rows go to the MAIN instance through the static field, so Get
		/// must have been called before this runs.
		/// </summary>
		private void _WriteWMIInfo(string strIndex, string strCategory, ICollection<string> collProperties)
		{
			ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("SELECT * FROM " + strCategory);
			using (ManagementObjectCollection managementObjectCollection = managementObjectSearcher.Get())
			{
				foreach (ManagementObject managementObject in managementObjectCollection)
				{
					foreach (PropertyData propertyData in managementObject.Properties)
					{
						// A null filter means all properties pass.
						if (collProperties != null && !collProperties.Contains(propertyData.Name))
						{
							continue;
						}
						string text = string.Empty;
						if (propertyData.Value != null)
						{
							text = propertyData.Value.ToString();
						}
						// Null property values become an empty string after the colon.
						text = string.Format("{0}:{1}", propertyData.Name, text);
						Statistics._statistics.SetValue(strIndex, text);
					}
				}
			}
		}

		public enum Level
		{
			None,
			Brief,
			Full
		}

		/// <summary>
		/// Statistics for one application instance in the AppInstances table, with a per-instance
		/// cache of device objects.
		/// </summary>
		public class StatAppInstance : Statistics
		{
			private const string SQLITE_TABLE_NAME = "AppInstances";

			private Dictionary<string, Statistics.StatAppInstance.StatDevice> _dictDevice = new Dictionary<string, Statistics.StatAppInstance.StatDevice>();

			/// <summary>
			/// Creating the object stores the instance's name and mode as upserted rows under its
			/// id.
			/// </summary>
			public StatAppInstance(AppInstance ai) : this(ai.Id)
			{
				this.Update("Alnotor.Statistics.AppInstance.AppName", ai.Name);
				this.Update("Alnotor.Statistics.AppInstance.Mode", ai.GetSettings().Mode);
			}

			private StatAppInstance(string strId) : base(strId, "AppInstances")
			{
			}

			public Statistics.StatAppInstance.StatDevice GetDevice(DeviceInfo deviceInfo)
			{
				// A missing DeviceInfo is replaced by a placeholder id, so all unknown devices
				// share one cached entry and one registration row.
				if (deviceInfo == null)
				{
					deviceInfo = new DeviceInfo { DeviceId = "internal_unknown" };
				}
				Statistics.StatAppInstance.StatDevice statDevice2;
				lock (this._dictDevice)
				{
					if (this._dictDevice.TryGetValue(deviceInfo.DeviceId, out statDevice2))
					{
						return statDevice2;
					}
					statDevice2 = new Statistics.StatAppInstance.StatDevice(deviceInfo);
					this._dictDevice.Add(deviceInfo.DeviceId, statDevice2);
				}
				this.SetValue("Alnotor.Statistics.AppInstance.Device", deviceInfo.DeviceId);
				return statDevice2;
			}

			/// <summary>
			/// Tracks online sessions of one device in the Device table, whose Online and Offline
			/// columns mark when a session started and was last seen. The _devices companion
			/// object, stored in the Devices table under the same id, receives the rows for
			/// connectors and documents used by the device.
			/// </summary>
			public class StatDevice : Statistics
			{
				private const string SQLITE_TABLE_NAME = "Device";

				private const string SQLITE_FIELD_ONLINE = "Online";

				private const string SQLITE_FIELD_OFFLINE = "Offline";

				private Statistics.StatDevices _devices;

				/// <summary>
				/// Extra Device-table columns. Online is part of the row key through the GetKeys
				/// override; Offline is only updated.
				/// </summary>
				private static readonly SQLiteField[] SQLITE_FIELDS = new SQLiteField[]
				{
					new SQLiteField("Online", typeof(string), true, true, true),
					new SQLiteField("Offline", typeof(string), false, false, false)
				};

				private Dictionary<string, Statistics.StatProduct> _dictProduct = new Dictionary<string, Statistics.StatProduct>();

				private Dictionary<string, Statistics.StatServer.StatConnector> _dictConnectors = new Dictionary<string, Statistics.StatServer.StatConnector>();

				public StatDevice(DeviceInfo deviceInfo) : this(deviceInfo.DeviceId)
				{
				}

				private StatDevice(string strId) : base(strId, "Device", Statistics.StatAppInstance.StatDevice.SQLITE_FIELDS)
				{
					// Companion object sharing this device's id but writing to the Devices table.
					this._devices = new Statistics.StatDevices(strId);
				}

				public Statistics.StatProduct GetProduct(string strId)
				{
					Statistics.StatProduct statProduct2;
					lock (this._dictProduct)
					{
						if (this._dictProduct.TryGetValue(strId, out statProduct2))
						{
							return statProduct2;
						}
						statProduct2 = new Statistics.StatProduct(strId);
						this._dictProduct.Add(strId, statProduct2);
					}
					// The base qualifier is needed here: this.SetValue with two strings would
					// resolve to the private Online/Offline overload below instead of the
					// index/value write.
					base.SetValue("Alnotor.Statistics.Product", strId);
					return statProduct2;
				}

				public Statistics.StatServer.StatConnector GetConnector(string strId)
				{
					Statistics.StatServer.StatConnector statConnector2;
					lock (this._dictConnectors)
					{
						if (this._dictConnectors.TryGetValue(strId, out statConnector2))
						{
							return statConnector2;
						}
						statConnector2 = new Statistics.StatServer.StatConnector(strId);
						this._dictConnectors.Add(strId, statConnector2);
					}
					// The connector row goes to the companion Devices object, not to this device's
					// session table.
					this._devices.SetValue("Alnotor.Statistics.Server.Connector", strId);
					return statConnector2;
				}

				/// <summary>
				/// Overrides the MAIN behaviour: the cache is this device's own inherited
				/// dictionary, and the registration row is written to the Devices table.
				/// </summary>
				public override Statistics.StatDocument GetDocument(Document doc)
				{
					Statistics.StatDocument statDocument2;
					lock (this._dictDocument)
					{
						if (this._dictDocument.TryGetValue(doc.Id, out statDocument2))
						{
							return statDocument2;
						}
						statDocument2 = new Statistics.StatDocument(doc);
						this._dictDocument.Add(doc.Id, statDocument2);
					}
					this._devices.SetValue("Alnotor.Statistics.Document", doc.Id);
					return statDocument2;
				}

				private string GetOnline(List<SQLiteFieldValue> listFields)
				{
					return (string)base.GetFieldValue("Online", listFields);
				}

				private string GetOffline(List<SQLiteFieldValue> listFields)
				{
					return (string)base.GetFieldValue("Offline", listFields);
				}

				/// <summary>
				/// Starts a new session row: the base values plus both time strings. Any exception
				/// is logged and reported as false.
				/// </summary>
				private bool SetValue(string strOnline, string strOffline)
				{
					bool result;
					try
					{
						if (this._sqlTable == null)
						{
							result = true;
						}
						else
						{
							List<SQLiteFieldValue> values = base.GetValues();
							values.Add(new SQLiteFieldValue("Online", strOnline));
							values.Add(new SQLiteFieldValue("Offline", strOffline));
							this._sqlTable.Insert(values);
							result = true;
						}
					}
					catch (Exception arg)
					{
						Log.Write("SetValue failed", arg);
						result = false;
					}
					return result;
				}

				/// <summary>
				/// Changes only the Offline column of the given row. The keys are that row's
				/// DateTime, Id and Online, which fixes the session being extended; exceptions give
				/// false without logging.
				/// </summary>
				private bool UpdateOffline(string strOffline, List<SQLiteFieldValue> listLast)
				{
					bool result;
					try
					{
						if (this._sqlTable == null)
						{
							result = true;
						}
						else
						{
							List<SQLiteFieldValue> keys = this.GetKeys(listLast);
							List<SQLiteFieldValue> values = new List<SQLiteFieldValue>
							{
								new SQLiteFieldValue("Offline", strOffline)
							};
							this._sqlTable.Update(keys, values);
							result = true;
						}
					}
					catch (Exception)
					{
						result = false;
					}
					return result;
				}

				/// <summary>
				/// Adds the session start time to the base keys so that updates match exactly one
				/// session row.
				/// </summary>
				protected override List<SQLiteFieldValue> GetKeys(List<SQLiteFieldValue> listValues)
				{
					List<SQLiteFieldValue> keys = base.GetKeys(listValues);
					keys.Add(new SQLiteFieldValue("Online", this.GetOnline(listValues)));
					return keys;
				}

				/// <summary>
				/// Heartbeat that extends the current session or opens a new one. Times are stored
				/// as text from DateTime.ToString and read back with DateTime.TryParse, both using
				/// the current culture.
				/// </summary>
				public bool Alive()
				{
					DateTime utcNow = DateTime.UtcNow;
					string text = utcNow.ToString();
					List<SQLiteFieldValue> list = new List<SQLiteFieldValue>();
					list.Add(new SQLiteFieldValue("Id", this._strId));
					List<SQLiteFieldValue> last = base.GetLast(list);
					// No earlier row for this device: open the first session, with start and
					// last-seen both set to now.
					if (last == null)
					{
						return this.SetValue(text, text);
					}
					string online = this.GetOnline(last);
					// An earlier row without a readable start time stops the heartbeat and returns
					// false, without writing anything.
					if (string.IsNullOrEmpty(online))
					{
						return false;
					}
					DateTime d;
					if (!DateTime.TryParse(online, out d))
					{
						return false;
					}
					string offline = this.GetOffline(last);
					if (!string.IsNullOrEmpty(offline))
					{
						DateTime t;
						if (!DateTime.TryParse(offline, out t))
						{
							return false;
						}
						// A gap of more than one minute starts a new session. For example, if the
						// last seen time is 10:00:00, a call at 10:00:40 extends the session to
						// 10:00:40, while a call at 10:02:00 inserts a new row.
						DateTime dateTime = utcNow - TimeSpan.FromMinutes(1.0);
						if (t < dateTime)
						{
							return this.SetValue(text, text);
						}
					}
					// Also reached when the last row has no Offline value; that row then gets the
					// current time as its last-seen value.
					return this.UpdateOffline(text, last);
				}
			}

			/// <summary>
			/// One product set in the Products table, recording how many rows it had and how long
			/// an upload took.
			/// </summary>
			public class StatProducts : Statistics
			{
				private const string SQLITE_TABLE_NAME = "Products";

				private const string SQLITE_FIELD_ROWS = "Rows";

				private const string SQLITE_FIELD_UPLOADTIME = "UploadTime";

				/// <summary>
				/// Rows and UploadTime are plain value columns and take no part in the row key.
				/// </summary>
				private static readonly SQLiteField[] SQLITE_FIELDS = new SQLiteField[]
				{
					new SQLiteField("Rows", typeof(int), false, false, false),
					new SQLiteField("UploadTime", typeof(int), false, false, false)
				};

				/// <summary>
				/// Creation inserts a row holding the collection's count, with UploadTime left
				/// null.
				/// </summary>
				public StatProducts(ProductCollection pc, string strId) : this(strId)
				{
					this.SetValue(new int?(pc.Count), null);
				}

				private StatProducts(string strId) : base(strId, "Products", Statistics.StatAppInstance.StatProducts.SQLITE_FIELDS)
				{
				}

				/// <summary>
				/// Writes nCount into Rows of this id's latest row, or inserts a row with it when
				/// none exists.
				/// </summary>
				public void UploadCount(int nCount)
				{
					if (this._sqlTable == null)
					{
						return;
					}
					List<SQLiteFieldValue> list = new List<SQLiteFieldValue>();
					list.Add(new SQLiteFieldValue("Id", this._strId));
					List<SQLiteFieldValue> last = base.GetLast(list);
					if (last == null)
					{
						this.SetValue(new int?(nCount), null);
						return;
					}
					// Only the base DateTime and Id keys are needed, since this table adds no key
					// columns.
					list = base.GetKeys(last);
					List<SQLiteFieldValue> values = new List<SQLiteFieldValue>();
					values.Add(new SQLiteFieldValue("Rows", nCount));
					this._sqlTable.Update(list, values);
				}

				public void UploadReset()
				{
					base._stopWatch.Reset();
				}

				public void UploadStart()
				{
					base._stopWatch.Start();
				}

				/// <summary>
				/// Stops the timer and records the total milliseconds since the last reset in the
				/// latest row's UploadTime, or in a new row when none exists.
				/// </summary>
				public void UploadStop()
				{
					base._stopWatch.Stop();
					if (this._sqlTable == null)
					{
						return;
					}
					List<SQLiteFieldValue> list = new List<SQLiteFieldValue>();
					list.Add(new SQLiteFieldValue("Id", this._strId));
					List<SQLiteFieldValue> last = base.GetLast(list);
					if (last == null)
					{
						this.SetValue(null, new long?(base._stopWatch.ElapsedMilliseconds));
						return;
					}
					list = base.GetKeys(last);
					List<SQLiteFieldValue> values = new List<SQLiteFieldValue>
					{
						new SQLiteFieldValue("UploadTime", base._stopWatch.ElapsedMilliseconds)
					};
					this._sqlTable.Update(list, values);
				}

				/// <summary>
				/// Inserts a new row; a null argument stores null in its column. Exceptions are
				/// logged and reported as false.
				/// </summary>
				private bool SetValue(int? nRows, long? lUploadTime)
				{
					bool result;
					try
					{
						if (this._sqlTable == null)
						{
							result = true;
						}
						else
						{
							List<SQLiteFieldValue> values = base.GetValues();
							values.Add(new SQLiteFieldValue("Rows", nRows.HasValue ? (object)nRows.Value : null));
							values.Add(new SQLiteFieldValue("UploadTime", lUploadTime.HasValue ? (object)lUploadTime.Value : null));
							this._sqlTable.Insert(values);
							result = true;
						}
					}
					catch (Exception arg)
					{
						Log.Write("SetValue failed", arg);
						result = false;
					}
					return result;
				}
			}
		}

		/// <summary>
		/// Companion table for device objects, reached through StatDevice._devices; it adds no
		/// columns.
		/// </summary>
		public class StatDevices : Statistics
		{
			private const string SQLITE_TABLE_NAME = "Devices";

			public StatDevices(string strId) : base(strId, "Devices")
			{
			}
		}

		/// <summary>
		/// One document in the Document table. The type and the current and declared item counts
		/// form part of the row key, and UploadTime holds the elapsed upload time.
		/// </summary>
		public class StatDocument : Statistics
		{
			private const string SQLITE_TABLE_NAME = "Document";

			private const string SQLITE_FIELD_DOCTYPE = "DocType";

			private const string SQLITE_FIELD_CURRENT = "Current";

			private const string SQLITE_FIELD_DECLARED = "Declared";

			private const string SQLITE_FIELD_UPLOADTIME = "UploadTime";

			private static readonly SQLiteField[] SQLITE_FIELDS = new SQLiteField[]
			{
				new SQLiteField("DocType", typeof(string), false, true, true),
				new SQLiteField("Current", typeof(long), false, false, true),
				new SQLiteField("Declared", typeof(long), false, false, true),
				new SQLiteField("UploadTime", typeof(long), false, false, false)
			};

			/// <summary>
			/// Creation inserts the type and item counts, leaving UploadTime empty.
			/// </summary>
			public StatDocument(Document doc) : this(doc.Id)
			{
				this.SetValue(doc.DocumentTypeName, doc.CurrentItems.Count, doc.DeclaredItems.Count);
			}

			private StatDocument(string strId) : base(strId, "Document", Statistics.StatDocument.SQLITE_FIELDS)
			{
			}

			public void ResetUpload()
			{
				base._stopWatch.Reset();
			}

			public void BeginUpload()
			{
				base._stopWatch.Start();
			}

			/// <summary>
			/// Stops the timer and stores the elapsed milliseconds on the latest row for this id.
			/// The overridden GetKeys matches that row on its type and counts as well as its time
			/// and id.
			/// </summary>
			public void EndUpload()
			{
				base._stopWatch.Stop();
				if (this._sqlTable == null)
				{
					return;
				}
				List<SQLiteFieldValue> list = new List<SQLiteFieldValue>();
				list.Add(new SQLiteFieldValue("Id", this._strId));
				// When no row exists yet, a new row is inserted holding only the upload time, with
				// no type or counts.
				List<SQLiteFieldValue> last = base.GetLast(list);
				if (last == null)
				{
					this.SetValue(new long?(base._stopWatch.ElapsedMilliseconds));
					return;
				}
				list = this.GetKeys(last);
				List<SQLiteFieldValue> values = new List<SQLiteFieldValue>
				{
					new SQLiteFieldValue("UploadTime", base._stopWatch.ElapsedMilliseconds)
				};
				this._sqlTable.Update(list, values);
			}

			/// <summary>
			/// Inserts a row carrying only the base columns and UploadTime; exceptions are logged
			/// and give false.
			/// </summary>
			private bool SetValue(long? lSearchTime)
			{
				bool result;
				try
				{
					if (this._sqlTable == null)
					{
						result = true;
					}
					else
					{
						List<SQLiteFieldValue> values = base.GetValues();
						values.Add(new SQLiteFieldValue("UploadTime", lSearchTime.HasValue ? (object)lSearchTime.Value : null));
						this._sqlTable.Insert(values);
						result = true;
					}
				}
				catch (Exception arg)
				{
					Log.Write("SetValue failed", arg);
					result = false;
				}
				return result;
			}

			/// <summary>
			/// Document rows are keyed on type and both counts as well as time and id, so an update
			/// changes only the row those values came from.
			/// </summary>
			protected override List<SQLiteFieldValue> GetKeys(List<SQLiteFieldValue> listValues)
			{
				List<SQLiteFieldValue> keys = base.GetKeys(listValues);
				keys.Add(new SQLiteFieldValue("DocType", this.GetDocType(listValues)));
				keys.Add(new SQLiteFieldValue("Current", this.GetCurrent(listValues)));
				keys.Add(new SQLiteFieldValue("Declared", this.GetDeclared(listValues)));
				return keys;
			}

			private bool SetValue(string strDocType, int nCurrent, int nDeclared)
			{
				bool result;
				try
				{
					if (this._sqlTable == null)
					{
						result = true;
					}
					else
					{
						List<SQLiteFieldValue> values = base.GetValues();
						values.Add(new SQLiteFieldValue("DocType", strDocType));
						values.Add(new SQLiteFieldValue("Current", nCurrent));
						values.Add(new SQLiteFieldValue("Declared", nDeclared));
						this._sqlTable.Insert(values);
						result = true;
					}
				}
				catch (Exception arg)
				{
					Log.Write("SetValue failed", arg);
					result = false;
				}
				return result;
			}

			private string GetDocType(List<SQLiteFieldValue> listFields)
			{
				return (string)base.GetFieldValue("DocType", listFields);
			}

			/// <summary>
			/// Unboxes to long, which requires the stored field value to be a boxed long; a missing
			/// field gives null and the cast throws.
			/// </summary>
			private long GetCurrent(List<SQLiteFieldValue> listFields)
			{
				return (long)base.GetFieldValue("Current", listFields);
			}

			private long GetDeclared(List<SQLiteFieldValue> listFields)
			{
				return (long)base.GetFieldValue("Declared", listFields);
			}

			private long GetUploadTime(List<SQLiteFieldValue> listFields)
			{
				return (long)base.GetFieldValue("UploadTime", listFields);
			}
		}

		/// <summary>
		/// One license in the Licenses table, keyed by the id from GetId.
		/// </summary>
		public class StatLicense : Statistics
		{
			private const string SQLITE_TABLE_NAME = "Licenses";

			/// <summary>
			/// Only non-empty license fields are stored, each as an upserted row under its own
			/// index.
			/// </summary>
			public StatLicense(string strId, DeviceLicensingInfo dli) : this(strId)
			{
				if (!string.IsNullOrEmpty(dli.ParentLicense.Application))
				{
					this.Update("Alnotor.Statistics.License.Application", dli.ParentLicense.Application);
				}
				if (!string.IsNullOrEmpty(dli.ParentLicense.CompanyName))
				{
					this.Update("Alnotor.Statistics.License.CompanyName", dli.ParentLicense.CompanyName);
				}
				if (!string.IsNullOrEmpty(dli.ParentLicense.Invoice))
				{
					this.Update("Alnotor.Statistics.License.Invoice", dli.ParentLicense.Invoice);
				}
			}

			public StatLicense(string strId) : base(strId, "Licenses")
			{
			}

			/// <summary>
			/// Prefers the license Uid. Otherwise it hashes the UTF-8 license data with MD5, whose
			/// 16-byte digest is the exact length the Guid constructor needs, so the same data
			/// always maps to the same id and the same cache entry.
			/// </summary>
			public static string GetId(DeviceLicensingInfo dli)
			{
				if (!string.IsNullOrEmpty(dli.ParentLicense.Uid))
				{
					return dli.ParentLicense.Uid;
				}
				MD5 mD = MD5.Create();
				byte[] bytes = Encoding.UTF8.GetBytes(dli.ParentLicense.LicenseData);
				byte[] value = mD.ComputeHash(bytes);
				Guid guid = new Guid(value);
				return guid.ToString();
			}
		}

		public class StatClient : Statistics
		{
			private const string SQLITE_TABLE_NAME = "Clients";

			public StatClient(string strId) : base(strId, "Clients")
			{
			}
		}

		public class StatControlPanel : Statistics
		{
			private const string SQLITE_TABLE_NAME = "ControlPanels";

			public StatControlPanel(string strId) : base(strId, "ControlPanels")
			{
			}
		}

		/// <summary>
		/// Index strings used in the Idx column. Each group's Value is the prefix of the names
		/// beneath it, so the strings form a dotted hierarchy.
		/// </summary>
		public class StatIndex
		{
			public const string Value = "Alnotor.Statistics";

			public static class StatServer
			{
				public const string Value = "Alnotor.Statistics.Server";

				public static class StatCommon
				{
					public const string Value = "Alnotor.Statistics.Server.Common";

					public const string LicenseCount = "Alnotor.Statistics.Server.Common.LicenseCount";

					public const string DeviceId = "Alnotor.Statistics.Server.Common.DeviceId";
				}

				public static class StatConnector
				{
					public const string Value = "Alnotor.Statistics.Server.Connector";

					public static class StatMethod
					{
						public const string Value = "Alnotor.Statistics.Server.Connector.Method";

						public const string InvokeTime = "Alnotor.Statistics.Server.Connector.Method.InvokeTime";
					}
				}
			}

			public static class StatDocument
			{
				public const string Value = "Alnotor.Statistics.Document";

				public const string UploadCount = "Alnotor.Statistics.Document.UploadCount";

				public const string DonwloadCount = "Alnotor.Statistics.Document.DownloadCount";

				public const string UploadTime = "Alnotor.Statistics.Document.UploadTime";

				public const string DonwloadTime = "Alnotor.Statistics.Document.DownloadTime";

				public const string CurrentCount = "Alnotor.Statistics.Document.CurrentCount";

				public const string DeclaredCount = "Alnotor.Statistics.Document.DeclaredCount";

				public const string DocumentType = "Alnotor.Statistics.Document.DocumentType";
			}

			public static class StatStorageConnector
			{
				public const string Value = "Alnotor.Statistics.StorageConnector";

				public const string ConnectorType = "Alnotor.Statistics.StorageConnector.ConnectorType";
			}

			public static class StatAppInstance
			{
				public const string Value = "Alnotor.Statistics.AppInstance";

				public const string AppName = "Alnotor.Statistics.AppInstance.AppName";

				public const string Mode = "Alnotor.Statistics.AppInstance.Mode";

				public static class StatDevice
				{
					public const string Value = "Alnotor.Statistics.AppInstance.Device";

					public const string Online = "Alnotor.Statistics.AppInstance.Device.Online";

					public const string Offline = "Alnotor.Statistics.AppInstance.Device.Offline";
				}

				public static class StatProducts
				{
					public const string Value = "Alnotor.Statistics.AppInstanceProducts";

					public const string UploadCount = "Alnotor.Statistics.AppInstanceProducts.UploadCount";

					public const string UploadTime = "Alnotor.Statistics.AppInstanceProducts.UploadTime";
				}
			}

			public static class StatClient
			{
				public const string Value = "Alnotor.Statistics.Client";
			}

			public static class StatControlPanel
			{
				public const string Value = "Alnotor.Statistics.ControlPanel";
			}

			/// <summary>
			/// Holds the setting names used by the settings table, including the last-upload-time
			/// index that UploadThread reads and writes.
			/// </summary>
			protected internal static class StatSettings
			{
				public const string Value = "Alnotor.Statistics.Settings";

				public const string LastUploadTime = "Alnotor.Statistics.Settings.LastUploadTime";
			}

			public static class StatCommon
			{
				public const string Value = "Alnotor.Statistics.Common";

				public const string Processor = "Alnotor.Statistics.Common.Processor";

				public const string PhysicalMemory = "Alnotor.Statistics.Common.PhysicalMemory";

				public const string OperatingSystemVersion = "Alnotor.Statistics.Common.OperatingSystem.Version";

				public const string OperatingSystemBitness = "Alnotor.Statistics.Common.OperatingSystem.Bitness";
			}

			public static class StatLicense
			{
				public const string Value = "Alnotor.Statistics.License";

				public const string Application = "Alnotor.Statistics.License.Application";

				public const string CompanyName = "Alnotor.Statistics.License.CompanyName";

				public const string Invoice = "Alnotor.Statistics.License.Invoice";

				public const string Count = "Alnotor.Statistics.License.Count";
			}

			public static class StatProduct
			{
				public const string Value = "Alnotor.Statistics.Product";

				public const string Search = "Alnotor.Statistics.Product.Search";

				public const string SearchTime = "Alnotor.Statistics.Product.SearchTime";
			}
		}

		/// <summary>
		/// One product in the Product table, storing the elapsed search time in SearchTime.
		/// </summary>
		public class StatProduct : Statistics
		{
			private const string SQLITE_TABLE_NAME = "Product";

			private const string SQLITE_FIELD_SEARCHTIME = "SearchTime";

			private static readonly SQLiteField[] SQLITE_FIELDS = new SQLiteField[]
			{
				new SQLiteField("SearchTime", typeof(int), false, false, false)
			};

			public StatProduct(string strId) : base(strId, "Product", Statistics.StatProduct.SQLITE_FIELDS)
			{
			}

			public void ResetSearch()
			{
				base._stopWatch.Reset();
			}

			public void StartSearch()
			{
				base._stopWatch.Start();
			}

			/// <summary>
			/// Stops the timer and stores the total elapsed milliseconds since the last reset on
			/// this id's latest row, or inserts a row when none exists.
			/// </summary>
			public void StopSearch()
			{
				base._stopWatch.Stop();
				if (this._sqlTable == null)
				{
					return;
				}
				List<SQLiteFieldValue> list = new List<SQLiteFieldValue>();
				list.Add(new SQLiteFieldValue("Id", this._strId));
				List<SQLiteFieldValue> last = base.GetLast(list);
				if (last == null)
				{
					this.SetValue(new long?(base._stopWatch.ElapsedMilliseconds));
					return;
				}
				list = base.GetKeys(last);
				List<SQLiteFieldValue> values = new List<SQLiteFieldValue>();
				values.Add(new SQLiteFieldValue("SearchTime", base._stopWatch.ElapsedMilliseconds));
				this._sqlTable.Update(list, values);
			}

			/// <summary>
			/// Inserts a row with the base columns and SearchTime; exceptions are logged and
			/// reported as false.
			/// </summary>
			private bool SetValue(long? lSearchTime)
			{
				bool result;
				try
				{
					if (this._sqlTable == null)
					{
						result = true;
					}
					else
					{
						List<SQLiteFieldValue> values = base.GetValues();
						values.Add(new SQLiteFieldValue("SearchTime", lSearchTime.HasValue ? (object)lSearchTime.Value : null));
						this._sqlTable.Insert(values);
						result = true;
					}
				}
				catch (Exception arg)
				{
					Log.Write("SetValue failed", arg);
					result = false;
				}
				return result;
			}
		}

		/// <summary>
		/// Key/value settings in the SETTINGS table under the fixed id SETTINGS. UploadThread uses
		/// it to keep the last upload time, reading the DateTime column that Update refreshes.
		/// </summary>
		private class StatSettings : Statistics
		{
			private const string TABLE_SETTINGS = "SETTINGS";

			private static readonly SQLiteField[] SQLITE_FIELDS = new SQLiteField[]
			{
				new SQLiteField("Idx", typeof(string), false, true, true),
				new SQLiteField("Val", typeof(string), false, false, false)
			};

			public StatSettings() : base("SETTINGS", "SETTINGS", Statistics.StatSettings.SQLITE_FIELDS)
			{
			}

			/// <summary>
			/// Upsert by Id and Idx. When a row exists, its Val is replaced and its DateTime is set
			/// to now; otherwise a new row is inserted. Any exception gives false.
			/// </summary>
			public bool Update(object objIndex, object objValue)
			{
				bool result;
				try
				{
					if (this._sqlTable == null)
					{
						result = true;
					}
					else
					{
						List<SQLiteFieldValue> list = new List<SQLiteFieldValue>();
						list.Add(new SQLiteFieldValue("Id", this._strId));
						list.Add(new SQLiteFieldValue("Idx", objIndex));
						List<SQLiteFieldValue> lastValue = base.GetLast(list);
						if (lastValue == null)
						{
							result = this.SetValue(objIndex, objValue);
						}
						else
						{
							// The overridden GetKeys includes Idx, so only the row for this
							// setting is updated.
							list = this.GetKeys(lastValue);
							List<SQLiteFieldValue> values = new List<SQLiteFieldValue>();
							values.Add(new SQLiteFieldValue("Val", objValue));
							values.Add(new SQLiteFieldValue("DateTime", DateTime.UtcNow));
							this._sqlTable.Update(list, values);
							result = true;
						}
					}
				}
				catch (Exception)
				{
					result = false;
				}
				return result;
			}

			private bool SetValue(object objIndex, object objValue)
			{
				bool result;
				if (this._sqlTable == null)
				{
					result = true;
				}
				else
				{
					result = this._sqlTable.Insert(this._strId, objIndex, objValue);
				}
				return result;
			}

			/// <summary>
			/// Adds Idx to the base keys so that each setting is addressed by its own row.
			/// </summary>
			protected override List<SQLiteFieldValue> GetKeys(List<SQLiteFieldValue> listValues)
			{
				List<SQLiteFieldValue> keys = base.GetKeys(listValues);
				keys.Add(new SQLiteFieldValue("Idx", this.GetIndex(listValues)));
				return keys;
			}

			private string GetIndex(List<SQLiteFieldValue> listFields)
			{
				return (string)base.GetFieldValue("Idx", listFields);
			}

			/// <summary>
			/// Returns the timestamp of the single row for this index, or null when there is no
			/// table or zero or several rows match.
			/// </summary>
			public DateTime? GetDateTime(string strIndex)
			{
				DateTime? result;
				if (this._sqlTable == null)
				{
					result = null;
				}
				else
				{
					result = this._sqlTable.GetDateTime(this._strId, strIndex);
				}
				return result;
			}

			public string GetValue(string strIndex)
			{
				string result;
				if (this._sqlTable == null)
				{
					result = null;
				}
				else
				{
					// The lookup filters on Idx only, and SQLiteStatistics.GetValue throws when
					// more than one row matches; that exception is not caught here.
					object value = this._sqlTable.GetValue(strIndex);
					if (value == null)
					{
						result = null;
					}
					else if (value is string)
					{
						result = (string)value;
					}
					else
					{
						result = value.ToString();
					}
				}
				return result;
			}
		}

		/// <summary>
		/// One server in the Servers table, with a per-server cache of connector objects.
		/// </summary>
		public class StatServer : Statistics
		{
			private const string SQLITE_TABLE_NAME = "Servers";

			protected Dictionary<string, Statistics.StatServer.StatConnector> _dictConnectors = new Dictionary<string, Statistics.StatServer.StatConnector>();

			public StatServer(string strId) : base(strId, "Servers")
			{
			}

			/// <summary>
			/// Same pattern as the MAIN lookups: create once under the lock, then log the new
			/// connector id in this server's table.
			/// </summary>
			public Statistics.StatServer.StatConnector GetConnector(string strId)
			{
				Statistics.StatServer.StatConnector statConnector2;
				lock (this._dictConnectors)
				{
					if (this._dictConnectors.TryGetValue(strId, out statConnector2))
					{
						return statConnector2;
					}
					statConnector2 = new Statistics.StatServer.StatConnector(strId);
					this._dictConnectors.Add(strId, statConnector2);
				}
				this.SetValue("Alnotor.Statistics.Server.Connector", strId);
				return statConnector2;
			}

			/// <summary>
			/// One connector in the Connector table, with a cache of per-method timers.
			/// </summary>
			public class StatConnector : Statistics
			{
				private const string SQLITE_TABLE_NAME = "Connector";

				private Dictionary<string, Statistics.StatServer.StatConnector.StatMethod> _dictMethods = new Dictionary<string, Statistics.StatServer.StatConnector.StatMethod>();

				public StatConnector(string strId) : base(strId, "Connector")
				{
				}

				public Statistics.StatServer.StatConnector.StatMethod GetMethod(string strId)
				{
					Statistics.StatServer.StatConnector.StatMethod statMethod2;
					lock (this._dictMethods)
					{
						if (this._dictMethods.TryGetValue(strId, out statMethod2))
						{
							return statMethod2;
						}
						statMethod2 = new Statistics.StatServer.StatConnector.StatMethod(strId);
						this._dictMethods.Add(strId, statMethod2);
					}
					this.SetValue("Alnotor.Statistics.Server.Connector.Method", strId);
					return statMethod2;
				}

				/// <summary>
				/// Times calls of one connector method in the Methods table.
				/// </summary>
				public class StatMethod : Statistics
				{
					private const string SQLITE_TABLE_NAME = "Methods";

					public StatMethod(string strId) : base(strId, "Methods")
					{
					}

					public void ResetInvoke()
					{
						base._stopWatch.Reset();
					}

					public void BeginInvoke()
					{
						base._stopWatch.Start();
					}

					/// <summary>
					/// Appends a new row on each call. Without ResetInvoke in between, the value is
					/// the running total, not the time of the latest call alone.
					/// </summary>
					public void EndInvoke()
					{
						base._stopWatch.Stop();
						this.SetValue("Alnotor.Statistics.Server.Connector.Method.InvokeTime", base._stopWatch.ElapsedMilliseconds);
					}
				}
			}
		}

		public class StatStorageConnector : Statistics
		{
			private const string SQLITE_TABLE_NAME = "StorageConnectors";

			public StatStorageConnector(string strId) : base(strId, "StorageConnectors")
			{
			}
		}

		/// <summary>
		/// Table wrapper that adds index/value helpers over the DateTime, Id, Idx and Val columns,
		/// plus pass-through Select, Insert and Update for subclasses with other schemas.
		/// </summary>
		protected class SQLiteStatistics : SQLiteTable
		{
			public SQLiteStatistics(SQLiteFile sqlFile, string strTableName, SQLiteField[] arrFields) : base(sqlFile)
			{
				base.Initialize(sqlFile, strTableName, arrFields, null);
			}

			/// <summary>
			/// Searches by Idx alone, across every id in the table, and returns the Val of the last
			/// row returned, or null when there is none.
			/// </summary>
			public object GetLastValue(object objIndex)
			{
				List<SQLiteFieldValue> list = new List<SQLiteFieldValue>();
				list.Add(new SQLiteFieldValue("Idx", objIndex));
				List<List<SQLiteFieldValue>> list2 = base.Select(list);
				if (list2.Count == 0)
				{
					return null;
				}
				return this._GetValue(list2[list2.Count - 1]);
			}

			/// <summary>
			/// Also searches by Idx alone; it expects at most one row and throws when several
			/// match.
			/// </summary>
			public object GetValue(object objIndex)
			{
				List<SQLiteFieldValue> list = new List<SQLiteFieldValue>();
				list.Add(new SQLiteFieldValue("Idx", objIndex));
				List<List<SQLiteFieldValue>> list2 = base.Select(list);
				if (list2.Count == 0)
				{
					return null;
				}
				if (list2.Count > 1)
				{
					throw new Exception("Кол-во строк больше 1");
				}
				return this._GetValue(list2[0]);
			}

			/// <summary>
			/// Matches on both Id and Idx, and returns null unless exactly one row matches, so
			/// duplicate rows hide the timestamp.
			/// </summary>
			public DateTime? GetDateTime(string strId, object objIndex)
			{
				List<SQLiteFieldValue> list = new List<SQLiteFieldValue>();
				list.Add(new SQLiteFieldValue("Id", strId));
				list.Add(new SQLiteFieldValue("Idx", objIndex));
				List<List<SQLiteFieldValue>> list2 = base.Select(list);
				if (list2.Count != 1)
				{
					return null;
				}
				return this._GetDateTime(list2[0]);
			}

			/// <summary>
			/// Adds objValue to the stored counter for this index, matching on Idx only: for
			/// example, a stored "5" plus 3 becomes "8". The first call inserts objValue as it is,
			/// and any failure, including several matching rows, returns false.
			/// </summary>
			public bool Sum(string strId, object objIndex, object objValue)
			{
				bool result;
				try
				{
					List<SQLiteFieldValue> list = new List<SQLiteFieldValue>();
					list.Add(new SQLiteFieldValue("Idx", objIndex));
					List<List<SQLiteFieldValue>> list2 = base.Select(list);
					if (list2.Count == 0)
					{
						result = this.Insert(strId, objIndex, objValue);
					}
					else
					{
						if (list2.Count > 1)
						{
							throw new Exception("Кол-во строк больше 1");
						}
						object objCurrent = this._GetValue(list2[0]);
						objValue = this._Sum(objCurrent, objValue);
						List<SQLiteFieldValue> list3 = new List<SQLiteFieldValue>();
						list3.Add(new SQLiteFieldValue("DateTime", DateTime.UtcNow));
						list3.Add(new SQLiteFieldValue("Idx", objIndex));
						list3.Add(new SQLiteFieldValue("Val", objValue));
						// The keys hold only Idx; the count check above ensures that exactly one
						// row is changed, and its timestamp is refreshed.
						base.Update(list, list3);
						result = true;
					}
				}
				catch (Exception)
				{
					result = false;
				}
				return result;
			}

			private DateTime? _GetDateTime(List<SQLiteFieldValue> listFields)
			{
				foreach (SQLiteFieldValue current in listFields)
				{
					if (current.FieldName == "DateTime")
					{
						// Unboxes the stored value as DateTime, so the column value must be a
						// boxed DateTime.
						return new DateTime?((DateTime)current.FieldValue);
					}
				}
				return null;
			}

			private object _GetValue(List<SQLiteFieldValue> listFields)
			{
				foreach (SQLiteFieldValue current in listFields)
				{
					if (current.FieldName == "Val")
					{
						return current.FieldValue;
					}
				}
				return null;
			}

			/// <summary>
			/// The stored value must be a numeric string and the increment a boxed int; otherwise
			/// the cast or parse throws, and Sum turns that into false. An int overflow in the
			/// addition is not checked and wraps around.
			/// </summary>
			private object _Sum(object objCurrent, object objValue)
			{
				string s = (string)objCurrent;
				int i = int.Parse(s);
				int num = (int)objValue;
				return (i + num).ToString();
			}

			/// <summary>
			/// Replaces Val in this id's newest row for the index while keeping its timestamp, or
			/// inserts a row when none exists.
			/// </summary>
			public bool UpdateLast(string strId, object objIndex, object objValue)
			{
				bool result;
				try
				{
					List<SQLiteFieldValue> list = new List<SQLiteFieldValue>();
					list.Add(new SQLiteFieldValue("Id", strId));
					list.Add(new SQLiteFieldValue("Idx", objIndex));
					List<List<SQLiteFieldValue>> list2 = base.Select(list);
					if (list2.Count == 0)
					{
						result = this.Insert(strId, objIndex, objValue);
					}
					else
					{
						string text = (string)this._GetValue(list2[list2.Count - 1]);
						DateTime? dateTime = this._GetDateTime(list2[list2.Count - 1]);
						// Adding the newest row's timestamp to the keys limits the update to that
						// row, leaving older rows with the same id and index unchanged.
						list.Add(new SQLiteFieldValue("DateTime", dateTime.Value));
						List<SQLiteFieldValue> list3 = new List<SQLiteFieldValue>();
						list3.Add(new SQLiteFieldValue("Val", objValue));
						base.Update(list, list3);
						result = true;
					}
				}
				catch (Exception)
				{
					result = false;
				}
				return result;
			}

			public void Update(List<SQLiteFieldValue> keys, List<SQLiteFieldValue> values)
			{
				base.Update(keys, values);
			}

			/// <summary>
			/// Replaces Val in every row matching this id and index and sets their timestamp to
			/// now, or inserts a row when none matches; exceptions return false.
			/// </summary>
			public bool Update(string strId, object objIndex, object objValue)
			{
				bool result;
				try
				{
					List<SQLiteFieldValue> list = new List<SQLiteFieldValue>();
					list.Add(new SQLiteFieldValue("Id", strId));
					list.Add(new SQLiteFieldValue("Idx", objIndex));
					List<List<SQLiteFieldValue>> list2 = base.Select(list);
					if (list2.Count == 0)
					{
						result = this.Insert(strId, objIndex, objValue);
					}
					else
					{
						List<SQLiteFieldValue> list3 = new List<SQLiteFieldValue>();
						list3.Add(new SQLiteFieldValue("DateTime", DateTime.UtcNow));
						list3.Add(new SQLiteFieldValue("Idx", objIndex));
						list3.Add(new SQLiteFieldValue("Val", objValue));
						base.Update(list, list3);
						result = true;
					}
				}
				catch (Exception)
				{
					result = false;
				}
				return result;
			}

			public void Insert(List<SQLiteFieldValue> values)
			{
				base.Insert(values);
			}

			/// <summary>
			/// Fills all four index/value columns, stamping the row with the current UTC time; it
			/// returns false instead of throwing.
			/// </summary>
			public bool Insert(string strId, object objIndex, object objValue)
			{
				bool result;
				try
				{
					List<SQLiteFieldValue> list = new List<SQLiteFieldValue>();
					list.Add(new SQLiteFieldValue("DateTime", DateTime.UtcNow));
					list.Add(new SQLiteFieldValue("Id", strId));
					list.Add(new SQLiteFieldValue("Idx", objIndex));
					list.Add(new SQLiteFieldValue("Val", objValue));
					base.Insert(list);
					result = true;
				}
				catch (Exception)
				{
					result = false;
				}
				return result;
			}

			public List<List<SQLiteFieldValue>> Select(List<SQLiteFieldValue> keys)
			{
				return base.Select(keys);
			}
		}
	}
}
