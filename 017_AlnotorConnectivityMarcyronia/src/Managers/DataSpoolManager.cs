/*
 * Keeps a process-wide cached copy of spool rows and refreshes it from DataSpoolStorage on a
 * background thread. Instance builds the single manager lazily, and its constructor starts the
 * poller only when the UseDataSpool global is true. The poller compares the storage version with
 * the cached one and reloads the rows only when they differ. Get and Version read the cached pair
 * under _dataLock. Dispose stops the loop and clears the instance.
 */
using Alnotor.Connectivity.Marcyronia.Storages;
using Alnotor.Warehouse;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading;

namespace Alnotor.Connectivity.Marcyronia.Managers
{
	internal class DataSpoolManager : IDisposable
	{

		#region fields

		private Thread _thread;
		/// <summary>
		/// Read by the worker loop at the top of each cycle and set by Dispose.
		/// </summary>
		private bool _disposed = false;

		private static DataSpoolManager _instance;
		private static object _lockInstance = new object();

		private object _dataLock = new object();
		private RowCollection _data = new RowCollection();
		private string _version = "";

		#endregion

		#region constructor

		private DataSpoolManager()
		{
			_disposed = false;
			
			// Reads the service provider from MarcyroniaConnector.Static, so that must be set up
			// before Instance is first used.
			PrepareData();
		}

		#endregion

		#region Singleton

		public static DataSpoolManager Instance
		{
			get
			{
				lock (_lockInstance)
				{
					if (_instance == null)
					{
						_instance = new DataSpoolManager();
					}

					return _instance;
				}
			}
		}

		#endregion

		/// <summary>
		/// Ссылка на коннектор
		/// </summary>
		public MarcyroniaConnector MarcyroniaConnector { get; set; }

		/// <summary>
		/// Версия спулинга
		/// </summary>
		public string Version
		{
			get
			{
				lock (_dataLock)
				{
					return _version;
				}
			}
		}

		/// <summary>
		/// Получить данные из спулинга
		/// </summary>
		/// <returns></returns>
		public RowCollection Get()
		{
			lock (_dataLock)
			{
				return _data;
			}
		}

		/// <summary>
		/// Время обновления спулинга
		/// </summary>
		public int DataSpoolTime
		{
			get
			{
				// Default interval in milliseconds. Only a boxed int above zero overrides it, so
				// 0, a negative number or a non-int value such as the string "30000" all yield
				// 60000.
				int result = 60000;

				GlobalVars globalVars = MarcyroniaConnector.Static.ServiceProvider.GetRequiredService<GlobalVars>();
				if (globalVars == null)
				{
					return result;
				}

				if (!globalVars.Contains("DataSpoolTime"))
				{
					return result;
				}

				if ((globalVars.GetField("DataSpoolTime") as int?) > 0)
				{
					return (globalVars.GetField("DataSpoolTime") as int?).Value;
				}
				else
				{
					return result;
				}
			}
		}

		private void PrepareData()
		{
			GlobalVars globalVars = MarcyroniaConnector.Static.ServiceProvider.GetRequiredService<GlobalVars>();
			if (globalVars == null)
			{
				return;
			}

			if (!globalVars.Contains("UseDataSpool"))
			{
				return;
			}

			// A missing, null or non-bool value counts as false, so the poller starts only for a
			// stored true.
			if (!(globalVars.GetField("UseDataSpool") as bool?).GetValueOrDefault())
			{
				return;
			}

			if (_thread == null || _thread.ThreadState != System.Threading.ThreadState.Running)
			{
				_thread = new System.Threading.Thread(new ThreadStart(() =>
				{
					while (true)
					{
						if (_disposed)
						{
							break;
						}

						try
						{
							var version = DataSpoolStorage.GetVersion();
							if (_version != version)
							{
								var data = DataSpoolStorage.DataSpoolRows();
								// Data and version are swapped together under the same lock that
								// Get and Version use, so a reader never sees new rows paired with
								// the old version.
								lock (_dataLock)
								{
									_data = data;
									_version = version;
								}
							}
						}
						catch (Exception ex)
						{
							// A failed poll is logged and the loop keeps running, with the cached
							// data left as it was.
							LogHelper.WriteError(ex);
						}

						// DataSpoolTime is read again on every cycle, so a changed setting takes
						// effect from the next sleep.
						System.Threading.Thread.Sleep(DataSpoolTime);
					}
				}));

				// As a background thread, it does not keep the process alive on exit.
				_thread.IsBackground = true;
				_thread.Start();
			}
		}

		public void Dispose()
		{
			_disposed = true;
			// The worker checks the flag only between sleeps, so it notices it at the start of its
			// next cycle.
			while (_thread != null && (_thread.ThreadState == System.Threading.ThreadState.Running || _thread.ThreadState == System.Threading.ThreadState.Background))
			{
				System.Threading.Thread.Sleep(1000);
			}

			if (_instance != null)
			{
				// Clearing the singleton lets the next Instance call build a fresh manager that
				// reads the settings again.
				_instance = null;
			}
		}
	}
}
