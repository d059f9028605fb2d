/*
 * The ASP.NET application class that wires up startup and shutdown. Application_Start calls
 * OnApplicationStartImpl, which installs a DocStorageProxy as the StorageManager's document
 * storage and registers namespaces with SerializationContext. If the workingThreadTime setting is
 * present, it also starts a thread that appends timestamps to working.log. Application_End calls
 * OnApplicationEndImpl, which shuts down DataStorage and then disposes the connectors.
 */
using System;
using System.Configuration;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using Alnotor.ZalvaVik.Server;
using Alnotor.Connectivity;
using System.Threading;
using System.IO;
using Alnotor.DataCollection.DataAccess;
using System.Configuration.Internal;

namespace Alnotor.Warehouse
{
    public class Global : System.Web.HttpApplication
	{
		private System.ComponentModel.IContainer components = null;

		public Global()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Reads HttpRuntime's non-public static FileChangesMonitor through reflection and looks up
		/// its instance field named monitorName, ignoring case. If that field holds an object, its
		/// non-public StopMonitoring method is invoked.
		/// </summary>
		static void StopMonitoring(String monitorName)
		{
			// Get a reference to the changes monitor.
			object changesMonitor = typeof(HttpRuntime).GetProperty("FileChangesMonitor",
				System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
				.GetValue(null, null);

			// Get a reference to the queue.
			object fieldValue = changesMonitor.GetType()
				.GetField(monitorName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.IgnoreCase)
				.GetValue(changesMonitor);
			if( fieldValue != null )
			{
				// Stop monitoring the queue.
				fieldValue.GetType().GetMethod("StopMonitoring",
					System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.Invoke(fieldValue, new object[] { });
			}
		}

		public static void OnApplicationStartImpl()
		{
			var docStorage = new Alnotor.ZalvaVik.Server.DocStorageProxy();
			StorageManager.Instance.DocumentStorage = docStorage;

			SerializationContext.TryOutNamespaces.Add("Alnotor.Warehouse");
			SerializationContext.TryOutNamespaces.Add("Alnotor.Warehouse.Compact");
			SerializationContext.TryOutNamespaces.Add("System");
			SerializationContext.TryOutNamespaces.Add("System.Collections");
			SerializationContext.TryOutNamespaces.Add("System.Collections.Specialized");

			string timeout = ConfigurationSettings.AppSettings["workingThreadTime"];
			// A missing or empty setting means no logging thread is started. WorkLogging reads the
			// setting again and also exits when the value is zero or not a number.
			if (timeout == null || timeout == "")
				return;

			Thread tr = new Thread(WorkLogging);
			try
			{
				tr.Start();
			}
			catch (Exception e)
			{
				Log.Write("Cannot start workThread ", e);
			}
		}

		public void Application_Start(Object sender, EventArgs e)
		{
			OnApplicationStartImpl();
		}

		private static void WorkLogging()
		{
			string logPath = Path.Combine(PathConfiguration.MainPath, "working.log");
			string timeout = ConfigurationSettings.AppSettings["workingThreadTime"];
			int iTimeout = 0;
			try
			{
				// The value is passed to Thread.Sleep, so it is in milliseconds: "60000" writes
				// one line per minute. A non-numeric value throws here, is caught, and leaves 0.
				iTimeout = Convert.ToInt32(timeout);
			}
			catch { }
			if (iTimeout == 0)
				return;

			while (true)
			{
				try
				{
					// The writer opens in append mode and is closed on each pass. A failed write
					// is ignored and tried again after the next sleep.
					using (StreamWriter logWriter = new StreamWriter(logPath, true))
					{
						string curTime = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
						logWriter.WriteLine(curTime);
					}
				}
				catch { }
				Thread.Sleep(iTimeout);
			}
		}

		protected void Session_Start(Object sender, EventArgs e)
		{

		}

		protected void Application_BeginRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_EndRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_AuthenticateRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_Error(Object sender, EventArgs e)
		{

		}

		protected void Session_End(Object sender, EventArgs e)
		{

		}

		public static void OnApplicationEndImpl()
		{
			// DataStorage is shut down first, and the connectors are disposed after it.
			DataStorage.OnApplicationShutdown();
			StopConnectors();
		}
		protected void Application_End(Object sender, EventArgs e)
		{
			OnApplicationEndImpl();
		}

		static void StopConnectors()
		{
			foreach (IConnector connector in ServerEvents.ConnectivityManager.Connectors)
			{
				// Exceptions are swallowed here so one failing connector does not stop the others
				// from being disposed.
				try
				{
					if (connector is IDisposable)
						(connector as IDisposable).Dispose();
				}
				catch { }
			}
		}

		#region Web Form Designer generated code
		/// <summary>
		/// Обязательный метод для поддержки конструктора - не изменяйте
		/// содержимое данного метода при помощи редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
