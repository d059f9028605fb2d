using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Alnotor.Connectivity.MedusaCloud;
using Alnotor.Connectivity.MedusaCloud.Cloud.Model;
using Alnotor.Connectivity.MedusaCloud.Security;
using ICSharpCode.SharpZipLib.Zip;
using MedusaCloudServer;
using Xunit;

namespace Enterprise.Tests
{
	/// <summary>
	/// The cloud client (003) against the loopback relay stand-in (stubs/MedusaCloudServer): a server
	/// registers, a device registers and is confirmed, keys are exchanged, and encrypted zips go both ways.
	/// </summary>
	public class MedusaCloudTests : IDisposable
	{
		readonly CloudRelayServer relay;
		readonly string url;
		readonly string dir = Path.Combine(Path.GetTempPath(), "medusa-" + Guid.NewGuid().ToString("N"));

		public MedusaCloudTests()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			var port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			url = "http://127.0.0.1:" + port + "/";
			relay = new CloudRelayServer(url);
			relay.Start();
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			relay.Dispose();
			Directory.Delete(dir, true);
		}

		string Folder(string name)
		{
			var path = Path.Combine(dir, name);
			Directory.CreateDirectory(path);
			return path;
		}

		/// <summary>Registers host and device and exchanges public keys as the two sides do.</summary>
		(CloudService host, CloudService device, string hostPub, string devicePub) Connect()
		{
			var hostKey = SecurityHelper.ECCGenKey(256);
			var deviceKey = SecurityHelper.ECCGenKey(256);
			var host = new CloudService { Url = url, PrivateKey = hostKey };
			var info = host.RegisterServer(new ServerRegInfo { DeviceId = "server-1" });
			host.Token = info.ClientToken;
			host.ServerToken = info.ServerToken;

			var device = new CloudService { Url = url, Token = info.ClientToken, PrivateKey = deviceKey };
			device.RegisterNewClient(new DeviceInfo { DeviceId = "tsd-1" });
			Assert.Equal("tsd-1", host.GetNewDeviceList().Single().DeviceId);
			host.RegisterClient("tsd-1");
			Assert.Equal(DeviceInfo.DeviceStatus.Ready, device.GetClientInfo("tsd-1").Status);

			var hostPub = SecurityHelper.ExportPublic(hostKey);
			var devicePub = SecurityHelper.ExportPublic(deviceKey);
			device.SendPublicKey("tsd-1", new KeyInfo { PublicKey = devicePub, SessionKey = "session-42" }, hostPub);
			var received = host.GetPublicKey("tsd-1");
			Assert.Equal(devicePub, received.PublicKey);
			Assert.Equal("session-42", received.SessionKey);
			return (host, device, hostPub, devicePub);
		}

		[Fact]
		public void DeviceFolderReachesServerEncryptedAndDecrypts()
		{
			var (host, device, hostPub, devicePub) = Connect();
			var outbox = Folder("outbox");
			File.WriteAllText(Path.Combine(outbox, "report.xml"), "<doc>Inventory 17</doc>");
			var blob = Enumerable.Range(0, 70000).Select(i => (byte)(i * 31)).ToArray();
			File.WriteAllBytes(Path.Combine(outbox, "scan.bin"), blob);

			device.PostFromDeviceContentFile("tsd-1", outbox, hostPub);

			Assert.Equal("tsd-1", host.GetFromDeviceList().Single().DeviceId);
			var file = host.GetFromDeviceContentList("tsd-1").Single();
			Assert.EndsWith(".zip.enc", file.FileName);
			var inbox = Folder("inbox");
			Assert.Equal(inbox, host.GetFromDeviceContentFile("tsd-1", file.FileName, devicePub, inbox));
			Assert.Equal("<doc>Inventory 17</doc>", File.ReadAllText(Path.Combine(inbox, "report.xml")));
			Assert.Equal(blob, File.ReadAllBytes(Path.Combine(inbox, "scan.bin")));

			host.DeleteFromDeviceContentFile("tsd-1", file.FileName);
			Assert.Empty(host.GetFromDeviceContentList("tsd-1"));
		}

		[Fact]
		public void ServerZipReachesDeviceEncryptedAndUnpacks()
		{
			var (host, device, hostPub, devicePub) = Connect();
			var catalog = Folder("catalog");
			File.WriteAllText(Path.Combine(catalog, "products.csv"), "4600000000017;Red dry wine\n");
			var zip = Path.Combine(dir, "catalog.zip");
			new FastZip().CreateZip(zip, catalog, false, null);

			host.PostToDeviceContentFile("tsd-1", zip, devicePub, "catalog");

			var file = device.GetToDeviceContentList("tsd-1").Single();
			var target = Folder("device");
			var written = device.GetToDeviceContentFile("tsd-1", file.FileName, hostPub, target);
			Assert.Equal(new[] { Path.Combine(target, "products.csv") }, written);
			Assert.Equal("4600000000017;Red dry wine\n", File.ReadAllText(written[0]));
		}

		[Fact]
		public void WrongKeyAndMissingServerTokenTakeTheErrorPaths()
		{
			var (host, device, hostPub, devicePub) = Connect();
			var outbox = Folder("outbox");
			File.WriteAllText(Path.Combine(outbox, "report.xml"), "<doc/>");
			device.PostFromDeviceContentFile("tsd-1", outbox, hostPub);
			host.PostToDeviceContentFile("tsd-1", outbox, devicePub, "settings");
			var strangerPub = SecurityHelper.ExportPublic(SecurityHelper.ECCGenKey(256));

			// Decryption with another key is logged and reported as "nothing" rather than thrown.
			var inbox = Folder("inbox");
			Assert.Null(host.GetFromDeviceContentFile("tsd-1", "report.zip.enc", strangerPub, inbox));
			Assert.Empty(device.GetToDeviceContentFile("tsd-1", "settings.zip.enc", strangerPub, Folder("device")));
			Assert.False(File.Exists(Path.Combine(inbox, "report.xml")));

			// Confirming needs the server token; the relay's refusal comes back as a CloudException.
			var e = Assert.Throws<CloudException>(() => device.RegisterClient("tsd-1"));
			Assert.Equal("Server token required", e.Message);
		}
	}
}
