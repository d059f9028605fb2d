/*
 * Hosts an embedded web server as a Windows service. Main hands the service to the service control
 * manager, or with /debug calls OnStart directly and blocks forever. OnStart picks the port from
 * the application settings, finds the executable's folder and reads a version string from a
 * companion DLL or from this assembly. It then starts the server, which OnStop stops. Unhandled
 * exceptions are appended to installerrors.txt in the common application data folder.
 */
using System;
using System.Reflection;
using System.IO;
using System.Security.Principal;
using System.Diagnostics;

using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Configuration;

namespace Alnotor.Warehouse.Server
{
	/// <summary>
	/// Web server system service
	/// </summary>
	public class PrintService : System.ServiceProcess.ServiceBase
	{
		/// <summary>
		/// ConfigForm and ProjectInstaller find the service by this name, and the installer
		/// registers it under it.
		/// </summary>
		public static string DefaultServiceName = "1C driver print server PROF";

		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "FindWindow")]
		public static extern int FindWindow(string lpClassName,string lpWindowName);

		const int SW_SHOW=5;
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		public static extern bool ShowWindow(int hWnd,int nCmdShow);


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private Cassini.Server server = null;

		/// <summary>
		/// PrintService
		/// </summary>
		public PrintService()
		{
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
			InitializeComponent();
		}

		static void Main(string[] args)
		{
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
			bool debugMode = false;
			foreach(string arg in args)
			{
				string sarg = arg.ToLower();
				// The switch is compared after lowercasing, so /DEBUG also selects debug mode.
				if(sarg == "/debug") debugMode = true;
			}

			if(debugMode)
			{
				PrintService cw = new PrintService();
				cw.OnStart(args);
				// Sleep(-1) waits forever and keeps the process alive for the server, since no
				// service control manager will call OnStop.
				System.Threading.Thread.Sleep(-1);
			}
			else
				ServiceBase.Run(new PrintService());
		}

		public static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			// A FileNotFoundException also records the missing file name and the binding log;
			// errors while writing the log are swallowed, so the handler itself does not throw.
			if(e.ExceptionObject is System.IO.FileNotFoundException)
			{
				string installerrors = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "installerrors.txt");
				try{
					using(StreamWriter sw = new StreamWriter(installerrors, true))
					{
						System.IO.FileNotFoundException fnfex = e.ExceptionObject as System.IO.FileNotFoundException;

						sw.WriteLine(fnfex.FileName);
						sw.WriteLine(fnfex.Message);
						sw.WriteLine(fnfex.FusionLog);
						sw.WriteLine(fnfex.Source);
						sw.WriteLine(fnfex.StackTrace);
						sw.WriteLine("---");
					}
				}
				catch{}
			}
			else if(e.ExceptionObject is System.Exception)
			{
				string installerrors = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "installerrors.txt");
				try{
					using(StreamWriter sw = new StreamWriter(installerrors, true))
					{
						System.Exception ex = e.ExceptionObject as System.Exception;

						sw.WriteLine(ex.Message);
						sw.WriteLine(ex.Source);
						sw.WriteLine(ex.StackTrace);
						sw.WriteLine("---");
					}
				}
				catch{}
			}
		}

		/// <summary>
		/// Designer initialization routine.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            this.ServiceName = DefaultServiceName;
			this.AutoLog = true;
			this.CanPauseAndContinue = false;
		}

		/// <summary>
		/// Dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing == true)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// OnStart
		/// </summary>
		protected override void OnStart(string[] args)
		{
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

			int port = 0;
			string xportval = "";
			try
			{
				xportval = ConfigurationManager.AppSettings["serverPort"];
			}
			catch
			{}
			// A missing setting, non-numeric text or 0 all give 9510: null and "abc" fail
			// TryParse, "0" parses but is rejected, and "8080" is used as is.
			if(!int.TryParse(xportval, out port) || port == 0)
			{
				port = 9510;
			}

			// running the server...
			try
			{
				string executableFolder = Path.GetDirectoryName(this.GetType().Assembly.CodeBase);
				// When the directory of the code-base URI begins with the six characters file:\,
				// they are cut off to leave a plain folder path.
				if(executableFolder.StartsWith("file:\\"))
					executableFolder = executableFolder.Substring(6);

				// bin\Alnotor.ZalvaVik.PrintingService.dll
				Assembly companionAssembly = null;
				try
				{
					// The DLL is loaded reflection-only, just to read its version; if that fails
					// it stays null and this assembly's version is used instead.
					companionAssembly = Assembly.ReflectionOnlyLoadFrom(Path.Combine(executableFolder, @"bin\Alnotor.ZalvaVik.PrintingService.dll"));
				}
				catch
				{}

				string versionStr = "";
				if(companionAssembly != null)
					versionStr = Alnotor.Common.AssemblyFileInfo.GetFileVersion(companionAssembly, true);
				else
					versionStr = Alnotor.Common.AssemblyFileInfo.GetFileVersion(this.GetType().Assembly, false);

				server = new Cassini.Server(port, "Печать Драйвер 1С ПРОФ", "/Zalvavik", executableFolder, versionStr);
				server.Start();
			}
			catch( Exception e )
			{
				// The error goes to the event log and OnStart returns normally, so the service
				// control manager sees a successful start even with no server running.
				EventLog.WriteEntry("Не удалось запустить сервер: " + e.Message, EventLogEntryType.Error);
				return;
			}
		}

		/// <summary>
		/// OnStop
		/// </summary>
		protected override void OnStop()
		{
			// server is still null when OnStart failed before creating it.
			if(server != null)
				server.Stop();
		}
	}
}
