/*
 * A Windows service that hosts the web application found in its own directory through an embedded
 * Cassini server on a configured port. Main picks the mode from the arguments. start, restart and
 * stop control the installed service through ServiceController and exit, /debug runs OnStart in
 * this process and sleeps forever, and anything else hands a new instance to ServiceBase.Run.
 * OnStart reads the port and a version string, starts the server and makes a first SOAP call on a
 * background thread. OnStop asks the hosted data service to release itself over SOAP before
 * stopping the server. The nested TempWebService is the SOAP client for both calls.
 */
using System;
using System.ServiceProcess;
using System.ComponentModel;
using System.Configuration;
using System.Runtime.InteropServices;
using Cassini;
using System.Reflection;
using System.IO;
using Alnotor.Common;
using System.Threading;
using System.Net.Sockets;
using System.Xml.Serialization;
using System.Web.Services;

namespace Alnotor.ZalvaVik.Server
{
	public class WarehouseService : ServiceBase
	{
		#region Native calls

		private const int SW_SHOW = 5;

		[DllImport("user32.dll")]
		public static extern int FindWindow(string lpClassName, string lpWindowName);

		[DllImport("user32.dll")]
		public static extern bool ShowWindow(int hWnd, int nCmdShow);

		#endregion

		/// <summary>
		/// Имя сервиса по умолчанию
		/// </summary>
		public static string DefaultServiceName = "1C driver server PROF";

		private System.ComponentModel.Container components = null;

		// активный сервер кассини из hosting.dll
		private Cassini.Server server = null;

		// порт, который использует сервер
		private int portValue = 9500;

		/// <summary>
		/// Set by StartListeningClients and cleared by StopListeningClients. While it is non-null,
		/// no second listener thread is created.
		/// </summary>
		private Thread listeningThread = null;
		/// <summary>
		/// ListenAutoClients checks this flag every 500 ms; once it is true, the listener closes
		/// its socket.
		/// </summary>
		private bool breakListening = false;

		private UdpClient udpClient = null;
		/// <summary>
		/// Held while udpClient is closed and cleared, so those two steps happen together for any
		/// code that locks on it.
		/// </summary>
		private object udpLockObj = new object();

		// порт для прослушивания широковещательных сообщений авторазмещения
		private int udpPort = 7001;

		public WarehouseService()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Arguments are lowercased and scanned in order. The first start, restart or stop
		/// argument, with or without a slash, runs that command and returns. /debug only sets a
		/// flag, so "/debug stop" still just stops the service.
		/// </summary>
		static void Main(string[] args)
		{
			// Hooked up first, so exceptions from any later step, including thread exceptions,
			// reach the log.
			AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

			if (!Log.IsInitialized)
				Log.Initialize("server_errors");

			// признак использования консольного приложения
			bool consoleMode = false;
			// перебираем параметры
			foreach (string arg in args)
			{
				string curArg = arg.ToLower();

				// консольный режим (через /debug)
				if (curArg == "/debug")
					consoleMode = true;

				// включение
				if (curArg == "/start" || curArg == "start")
				{
					StartService();
					return;
				}

				// перезапуск
				if (curArg == "/restart" || curArg == "restart")
				{
					RestartService();
					return;
				}

				// выключение
				if (curArg == "/stop" || curArg == "stop")
				{
					StopService();
					return;
				}
			}

			// запускаем консольное приложение
			if (consoleMode)
			{
				WarehouseService wsc = new WarehouseService();
				wsc.OnStart(args);
				// Keeps the process alive after OnStart returns; OnStop is never called in this
				// mode.
				System.Threading.Thread.Sleep(Timeout.Infinite);
			}
			// запускаем службу
			else
			{
				ServiceBase.Run(new WarehouseService());
			}
		}

		/// <summary>
		/// ExceptionObject is not always an Exception. In that case the as cast yields null, and
		/// only the logged type name identifies it. IsTerminating means the runtime ends the
		/// process after this handler.
		/// </summary>
		public static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			Log.Write("Unhandled exception (" + e.ExceptionObject.GetType().FullName + "): ", e.ExceptionObject as Exception);
			if (e.IsTerminating) Log.Write("Service process would be terminated.");
		}

		/// <summary>
		/// AutoLog lets ServiceBase write start and stop entries to the event log. ServiceName must
		/// equal the name that the static commands and ConfigForm search for.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ServiceName = WarehouseService.DefaultServiceName;
			this.AutoLog = true;
			this.CanPauseAndContinue = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Handler for starting the service.
		/// </summary>
		protected override void OnStart(string[] args)
		{
			// получаем порт из конфигурации
			int tempIntVal = 0;
			// A missing, non-numeric or zero value keeps the default 9500, while "9600" overrides
			// it.
			string tempStr = ConfigurationManager.AppSettings["serverPort"];
			if (Int32.TryParse(tempStr, out tempIntVal) && tempIntVal != 0)
				portValue = tempIntVal;

			try
			{
				// вычисляем каталог с текущей сборкой (в нём будут положены сборки сервера)
				// код по этой причине может работать только при запуске оттуда же
				string codeBase = Path.GetDirectoryName(this.GetType().Assembly.CodeBase);
				if (codeBase.StartsWith("file:\\"))
					codeBase = codeBase.Substring(6);

				// получаем версию сервера для информирования
				Assembly dataAsm = null;
				try
				{
					// ReflectionOnlyLoadFrom reads metadata without running the DLL's code. A
					// missing or unreadable file leaves dataAsm null.
					dataAsm = Assembly.ReflectionOnlyLoadFrom(Path.Combine(codeBase, @"bin\Alnotor.ZalvaVik.DataService.dll"));
				}
				catch { } // если не загрузить, то будет видна версия текущей сборки
				string verString = "";
				if (dataAsm != null)
					verString = AssemblyFileInfo.GetFileVersion(dataAsm, true);
				else
					verString = AssemblyFileInfo.GetFileVersion(this.GetType().Assembly, false);

				// создаем и запускаем сервер кассини
				server = new Cassini.Server(portValue, "Сервер Драйвер 1С ПРОФ", "/Zalvavik", codeBase, verString);
				// Its virtual path "/Zalvavik" must match the URL that TempWebService builds.
				server.Start();

				// пробуем выполнить первое обращение к серверу, чтобы проверить его работу
				Thread firstInvokeThread = new Thread(FirstInvoke);
				firstInvokeThread.Start();
			}
			catch (Exception ex)
			{
				// Failures are logged and not rethrown, so OnStart returns normally even when the
				// server did not start.
				EventLog.WriteEntry("Не удалось запустить сервер: " + ex.Message, System.Diagnostics.EventLogEntryType.Error);
			}
		}

		/// <summary>
		/// A failed call is only logged as a warning and does not stop the service.
		/// </summary>
		public void FirstInvoke()
		{
			try
			{
				TempWebService ws = new TempWebService(this.portValue);
				ws.CheckConnection();
			}
			catch (Exception ex)
			{
				EventLog.WriteEntry("Первое обращение к серверу не удалось: " + ex.Message, System.Diagnostics.EventLogEntryType.Warning);
			}
		}


		/// <summary>
		/// Public wrappers around the protected handlers, so code outside ServiceBase can drive the
		/// same start and stop logic.
		/// </summary>
		public void Start()
		{
			OnStart(new string[] { });
		}

		public void Stop()
		{
			OnStop();
		}

		/// <summary>
		/// Handler for stoping the service.
		/// </summary>
		protected override void OnStop()
		{
			// The dispose request travels through the running server, so it has to come before
			// server.Stop. Its failure is ignored, so the server stops in any case.
			if (server != null)
			{
				// перед остановкой освобождаем сервис данных
				try
				{
					TempWebService ws = new TempWebService(this.portValue);
					ws.DisposeService();
				}
				catch { }

				// останавливаем сервер
				server.Stop();
				StopListeningClients();
			}
		}

		/// <summary>
		/// Each of the three static commands looks up the service by name, prints errors to the
		/// console and waits up to two minutes. This one acts only on a Running service.
		/// </summary>
		static void StopService()
		{
			ServiceController whService = null;
			ServiceController[] services = ServiceController.GetServices();
			foreach (ServiceController cur in services)
			{
				if (cur.ServiceName == WarehouseService.DefaultServiceName)
				{
					whService = cur;
					break;
				}
			}

			if (whService == null)
			{
				Console.WriteLine(WarehouseService.DefaultServiceName + " не найден.");
			}
			else
			{
				if (whService.Status == ServiceControllerStatus.Running)
				{
					try
					{
						whService.Stop();
						whService.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 2, 0));
					}
					catch (Exception ex)
					{
						Console.WriteLine("Не удалось остановить сервер. " + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Starts the service only when it is Stopped; any other state is left alone.
		/// </summary>
		static void StartService()
		{
			ServiceController whService = null;
			ServiceController[] services = ServiceController.GetServices();
			foreach (ServiceController cur in services)
			{
				if (cur.ServiceName == WarehouseService.DefaultServiceName)
				{
					whService = cur;
					break;
				}
			}

			if (whService == null)
			{
				Console.WriteLine(WarehouseService.DefaultServiceName + " не найден.");
			}
			else
			{
				if (whService.Status == ServiceControllerStatus.Stopped)
				{
					try
					{
						whService.Start();
						whService.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 2, 0));
					}
					catch (Exception ex)
					{
						Console.WriteLine("Не удалось запустить сервер. " + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// A Running service is stopped first, and other non-stopped states are left as they are. A
		/// start is attempted in every case, and its failure is printed.
		/// </summary>
		public static void RestartService()
		{
			ServiceController whService = null;
			ServiceController[] services = ServiceController.GetServices();
			foreach (ServiceController cur in services)
			{
				if (cur.ServiceName == WarehouseService.DefaultServiceName)
				{
					whService = cur;
					break;
				}
			}

			if (whService == null)
			{
				Console.WriteLine(WarehouseService.DefaultServiceName + " не найден.");
			}
			else
			{
				if (whService.Status != ServiceControllerStatus.Stopped)
				{
					if (whService.Status == ServiceControllerStatus.Running)
					{
						try
						{
							whService.Stop();
							whService.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 2, 0));
						}
						catch (Exception ex)
						{
							Console.WriteLine("Не удалось остановить сервер. " + ex.Message);
						}
					}
				}

				try
				{
					whService.Start();
					whService.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 2, 0));
				}
				catch (Exception ex)
				{
					Console.WriteLine("Не удалось запустить сервер. " + ex.Message);
				}
			}
		}

		/// <summary>
		/// Starts at most one listener thread while listeningThread is set.
		/// </summary>
		void StartListeningClients()
		{
			if (listeningThread != null) return;
			listeningThread = new Thread(ListenAutoClients);
			listeningThread.Start();
		}

		/// <summary>
		/// Does not wait for the thread; the thread sees the flag within about 500 ms and closes
		/// the socket itself.
		/// </summary>
		void StopListeningClients()
		{
			if (listeningThread != null)
				breakListening = true;
			listeningThread = null;
		}

		void ListenAutoClients()
		{
			// Binds the broadcast port, starts a single asynchronous receive, and then only polls
			// the stop flag.
			udpClient = new System.Net.Sockets.UdpClient(udpPort);
			udpClient.EnableBroadcast = true;
			udpClient.BeginReceive(Received, null);
			while (!breakListening)
				Thread.Sleep(500);

			lock (udpLockObj)
			{
				udpClient.Close();
				udpClient = null;
			}
		}

		void Received(IAsyncResult ar)
		{
		}

		/// <summary>
		/// Клиент веб-сервиса данных для проверки связи и освобождения сервиса
		/// </summary>
		[WebServiceBindingAttribute(Name = "DataStorageSoap", Namespace = "http://alnotor.ru/EasyWarehouse")]
		[XmlInclude(typeof(object[]))]
		class TempWebService : System.Web.Services.Protocols.SoapHttpClientProtocol
		{
			/// <summary>
			/// The path "/Zalvavik" must match the virtual path given to the server in OnStart.
			/// </summary>
			public TempWebService(int portVal)
			{
				// For port 9500, this gives a localhost address on port 9500 ending in
				// /Zalvavik/DataStorage.asmx.
				this.Url = String.Format("http://localhost:{0}/Zalvavik/DataStorage.asmx", portVal);
			}

			/// <summary>
			/// Invoke looks up this attribute by method name, so the SOAP action and namespaces
			/// here must match the data service. The empty object array sends no parameters.
			/// </summary>
			[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/CheckConnection", RequestNamespace = "http://alnotor.ru/EasyWarehouse", ResponseNamespace = "http://alnotor.ru/EasyWarehouse", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
			public void CheckConnection()
			{
				this.Invoke("CheckConnection", new object[0]);
			}

			[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/DisposeService", RequestNamespace = "http://alnotor.ru/EasyWarehouse", ResponseNamespace = "http://alnotor.ru/EasyWarehouse", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
			public void DisposeService()
			{
				this.Invoke("DisposeService", new object[0]);
			}
		}
	}
}
