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

		/// <summary>Runs in the client's domain (ClientDomain).</summary>
		public class Runner : MarshalByRefObject
		{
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
