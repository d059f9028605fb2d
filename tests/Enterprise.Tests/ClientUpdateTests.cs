extern alias client;
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using Xunit;
using MainApp = client::Alnotor.Warehouse.Compact.MainApp;

namespace Enterprise.Tests
{
	/// <summary>
	/// The handheld client's update check (the splash's MainApp.CheckUpdate through 048's UpdateManager): an update
	/// list on a loopback server answers NeedUpdate for the client's name and last update date; with no newer
	/// package the client goes on, with one it is to update.
	/// </summary>
	public class ClientUpdateTests
	{
		[Fact]
		public void UpdateCheck_GoesOnWithoutANewerPackage() { ClientDomain.Get<Runner>().UpdateCheck_GoesOnWithoutANewerPackage(); }

		/// <summary>
		/// Against the data server (no update list): the splash's update check asks the server's UpdateService whether the
		/// client in the database's "Client Installer" cabinet is newer than the running one (the administrator has started
		/// the update service with the database, as the data service).
		/// </summary>
		[Fact]
		public void UpdateCheck_AgainstTheDataServer_FindsTheNewerClientInItsCabinet()
		{
			string core = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "Alnotor.Compact.Core.dll");
			Directory.CreateDirectory(Path.GetDirectoryName(core));
			Assert.False(System.CodeDom.Compiler.CodeDomProvider.CreateProvider("CSharp").CompileAssemblyFromSource(new System.CodeDom.Compiler.CompilerParameters { OutputAssembly = core },
				"[assembly: System.Reflection.AssemblyInformationalVersion(\"2.5.0.0\")] class C { }").Errors.HasErrors);
			string root, url;
			Alnotor.Infrastructure.AppInstanceSettings settings;
			var server = DataServerTests.StartServer(out root, out url, out settings, null, "Client Installer/install20.ini", "[App]\nCabFiles=client.cab\n");
			try
			{
				DataServerTests.WriteCabinet(Path.Combine(root, "db", "Client Installer", "client.cab"), "Alnotor.Compact.Core.dll", File.ReadAllBytes(core));
				var instance = new Alnotor.Infrastructure.AppInstance { Id = Guid.NewGuid().ToString(), Name = "test", Folder = Path.Combine(root, "db") };
				Assert.Contains("InitializeServiceResponse", CassiniTests.Send(url.Replace("DataStorage.asmx", "UpdateService.asmx"), string.Format(DataServerTests.Soap,
					"<InitializeService xmlns=\"http://alnotor.ru/EasyWarehouse\"><strAppInstance>" + System.Security.SecurityElement.Escape(instance.Serialize()) +
					"</strAppInstance></InitializeService>"), "\"http://alnotor.ru/EasyWarehouse/InitializeService\""));
				Assert.True(ClientDriverDomain.Get<Runner>().UpdateCheckAgainstTheDataServer(url));
			}
			finally
			{
				DataServerTests.Stop(server, root);
				Directory.Delete(Path.GetDirectoryName(core), true);
			}
		}

		/// <summary>Runs in the client's domain (ClientDomain).</summary>
		public class Runner : MarshalByRefObject
		{
			/// <summary>
			/// The splash's start against the data server at url (folderBasedExchange false, dataServerUrl) and its update
			/// check; whether the client is to update.
			/// </summary>
			public bool UpdateCheckAgainstTheDataServer(string url)
			{
				MainApp.ParseArgs(new string[0]);
				Assert.True(MainApp.StartupInitialize());
				MainApp.Configuration.AppSettings["folderBasedExchange"] = "false";
				MainApp.Configuration.AppSettings["dataServerUrl"] = url;
				MainApp.Configuration.SaveDocument();
				Assert.True(MainApp.StartupInitialize());
				MainApp.CheckUpdate();
				try { return MainApp.NeedUpdate; }
				finally { MainApp.NeedUpdate = false; }
			}

			public void UpdateCheck_GoesOnWithoutANewerPackage()
			{
				// The update list: the client's package of 1 November 2026; a later one is added below.
				DateTime published = new DateTime(2026, 11, 1);
				string asked = null;
				var l = new TcpListener(IPAddress.Loopback, 0);
				l.Start();
				int port = ((IPEndPoint)l.LocalEndpoint).Port;
				l.Stop();
				var listener = new HttpListener();
				listener.Prefixes.Add("http://127.0.0.1:" + port + "/update/");
				listener.Start();
				new Thread(() =>
				{
					try
					{
						while (true)
						{
							HttpListenerContext context = listener.GetContext();
							var doc = new XmlDocument();
							using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
								doc.LoadXml(reader.ReadToEnd());
							XmlNode call = doc.GetElementsByTagName("NeedUpdate", "http://alnotor.ru/EasyWarehouse")[0];
							asked = call["appName"].InnerText + " " + call["lastDate"].InnerText;
							bool newer = call["appName"].InnerText == "Alnotor.Compact.Core" && published > XmlConvert.ToDateTime(call["lastDate"].InnerText, XmlDateTimeSerializationMode.Unspecified);
							// One connection a request: under Mono a request of this test sometimes never reached this listener
							// (the client waited its timeout, on CI and on two cores here); a kept-alive connection is not reused then.
							context.Response.KeepAlive = false;
							byte[] data = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
								"<NeedUpdateResponse xmlns=\"http://alnotor.ru/EasyWarehouse\"><NeedUpdateResult>" + (newer ? "true" : "false") + "</NeedUpdateResult></NeedUpdateResponse></soap:Body></soap:Envelope>");
							context.Response.ContentType = "text/xml; charset=utf-8";
							context.Response.OutputStream.Write(data, 0, data.Length);
							context.Response.Close();
						}
					}
					catch (HttpListenerException) { }
					catch (ObjectDisposedException) { }
					catch (InvalidOperationException) { }
				}) { IsBackground = true }.Start();
				try
				{
					MainApp.ParseArgs(new string[0]);
					Assert.True(MainApp.StartupInitialize());
					MainApp.Configuration.AppSettings["updateServiceUrl"] = "http://127.0.0.1:" + port + "/update/UpdateService.asmx";
					MainApp.Configuration.AppSettings["lastUpdate"] = "01.12.2026 10:30";

					MainApp.CheckUpdate();
					Assert.Equal("Alnotor.Compact.Core 2026-12-01T10:30:00", asked);
					Assert.False(MainApp.NeedUpdate);

					published = new DateTime(2026, 12, 10);
					MainApp.CheckUpdate();
					Assert.True(MainApp.NeedUpdate);
				}
				finally
				{
					MainApp.Configuration.AppSettings["updateServiceUrl"] = null;
					MainApp.NeedUpdate = false;
					listener.Close();
				}
			}
		}
	}
}
