extern alias client;
using System.Collections.Generic;
using Alnotor.Barcoding;
using Android.App;
using Android.Content;
using BraroLin.UnitechEA360Plugin;
using Alnotor.Warehouse.Compact.Plugins;
using Android.OS;
using Com.Alnotor.Barcoding;
using Xunit;

namespace Enterprise.Tests
{
	/// <summary>
	/// 164's scanner plug-in service (over 004's RemoteBarcodeDeviceService), driven as the host drives it: bound by
	/// its intent, called through the AIDL proxy over Binder.Transact; the decoder's broadcast comes back to the host
	/// as the plug-in's scan broadcast.
	/// </summary>
	public class AndroidPluginTests
	{
		class HostReceiver : BroadcastReceiver
		{
			public readonly List<Intent> Scans = new List<Intent>();

			public override void OnReceive(Context context, Intent intent) => Scans.Add(intent);
		}

		/// <summary>Binds the plug-in as the host does, turns its scanner on over the proxy (the host, in another
		/// process, gets a binder of no local interface: the proxy transacts with it), lets the decoder broadcast a
		/// code and returns what the host receives; unbinds at the end.</summary>
		static Intent Scan(string data, string decodeType)
		{
			var service = new UnitechDeviceService();
			service.OnCreate();
			var bind = new Intent("com.alnotor.intent.barcodeDevicePlugin");
			var plugin = new IRemoteBarcodeDeviceInterfaceStub.Proxy(service.OnBind(bind), "com.alnotor.barcoding.IRemoteBarcodeDeviceInterface");
			var host = new HostReceiver();
			Application.Context.RegisterReceiver(host, new IntentFilter("com.alnotor.plugins.barcodeScannerScan"));
			try
			{
				plugin.TurnOn();
				Assert.True(plugin.GetIsTurnedOn());
				var decoded = new Intent("techain.intent.action.DISPLAY_SCAN_RESULT");
				decoded.PutExtra("decode_data", data);
				decoded.PutExtra("decode_type", decodeType);
				Application.Context.SendBroadcast(decoded);
				Assert.False(plugin.GetIsTurnedOn());
				return Assert.Single(host.Scans);
			}
			finally
			{
				Application.Context.UnregisterReceiver(host);
				service.OnUnbind(bind);
			}
		}

		[Fact]
		public void UnitechPlugin_ScanOverBinderReachesTheHostWithItsType()
		{
			var scan = Scan("4607001234561", "EAN-13");

			Assert.Equal("4607001234561", scan.GetStringExtra("ScannedBarcode"));
			Assert.Equal((int)BarcodeType.EAN13, scan.GetIntExtra("ScannedBarcodeType", 0));
		}

		[Fact]
		public void UnitechPlugin_DisablingAztecSetsTheScannersAztecSymbology()
		{
			var service = new UnitechDeviceService();
			service.OnCreate();
			var bind = new Intent("com.alnotor.intent.barcodeDevicePlugin");
			var plugin = new IRemoteBarcodeDeviceInterfaceStub.Proxy(service.OnBind(bind), "com.alnotor.barcoding.IRemoteBarcodeDeviceInterface");
			var scanService = new HostReceiver();
			Application.Context.RegisterReceiver(scanService, new IntentFilter("techain.intent.action.SETUP_PARAMETERS"));
			try
			{
				plugin.DisableBarcodeType((int)BarcodeType.Aztec);
				Assert.Contains(scanService.Scans, i => i.HasExtra("sym_Aztec") && !i.GetBooleanExtra("sym_Aztec", true));
			}
			finally
			{
				Application.Context.UnregisterReceiver(scanService);
				service.OnUnbind(bind);
			}
		}

		[Fact]
		public void UnitechPluginScan_ReachesTheOpenOperation_AsTheProductsLine() { ClientDriverDomain.Get<Runner>("BraroLin.UnitechEA360Plugin").UnitechPluginScan_ReachesTheOpenOperation_AsTheProductsLine(); }

		/// <summary>Runs in the client's domain with no device driver beside it (ClientDriverDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			/// <summary>The plug-in's binder as the client, in another process, gets it: no local interface, each call a
			/// transaction.</summary>
			class RemoteBinder : Java.Lang.Object, IBinder
			{
				readonly IBinder service;

				public RemoteBinder(IBinder service) { this.service = service; }

				public IInterface QueryLocalInterface(string descriptor) => null;

				public bool Transact(int code, Parcel data, Parcel reply, TransactionFlags flags) => service.Transact(code, data, reply, flags);
			}

			/// <summary>
			/// The terminal whose scanner is 164's plug-in is the device (nothing in the client picks it: CommonDevice loads
			/// a driver it can create without arguments, so the test sets it); the service's binder reaches the connection
			/// as Android hands it over. With an operation open, the scan step turns the plug-in's scanner on over the
			/// binder, the decoder's code comes back as the plug-in's broadcast and is the device's scan with its type: the
			/// product's line takes the quantity typed and is saved.
			/// </summary>
			public void UnitechPluginScan_ReachesTheOpenOperation_AsTheProductsLine()
			{
				const string action = "com.alnotor.intent.barcodeDevicePlugin";
				var service = new UnitechDeviceService();
				service.OnCreate();
				var bind = new Intent(action);
				var connection = new PluginBarcodeScannerConnection();
				var device = new PluginBarcodeMobileComputer(action, connection);
				typeof(client::Alnotor.Warehouse.Compact.CommonDevice).GetProperty("mobileComputer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
					.SetValue(null, device);
				connection.OnServiceConnected(null, new RemoteBinder(service.OnBind(bind)));
				System.Windows.Forms.Form splash = null;
				try
				{
					var workflow = ClientJobsTests.Runner.StartReceipt(out splash);
					var document = workflow.GetDocument();
					Assert.Same(device, client::Alnotor.Warehouse.Compact.CommonDevice.Current);
					client::Alnotor.Barcoding.ScanEventArgs scan = null;
					device.Scan += (sender, e) => scan = e;
					ClientJobsTests.Runner.WaitForStep<client::Alnotor.Warehouse.Compact.ScanAction>(workflow);
					Assert.True(device.Scanner.IsTurnedOn);
					var decoded = new Intent("techain.intent.action.DISPLAY_SCAN_RESULT");
					decoded.PutExtra("decode_data", "4600000000028");
					decoded.PutExtra("decode_type", "EAN-13");
					Application.Context.SendBroadcast(decoded);
					Assert.Equal(client::Alnotor.Barcoding.BarcodeType.EAN13, scan.BarcodeData.BarcodeType);
					ClientJobsTests.Runner.EnterQuantity(workflow, "4");

					workflow.AcceptKeyDown(new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Escape));
					Assert.False(workflow.Working);
					bool finished;
					Assert.Equal(new[] { "2:4" }, ClientJobsTests.Runner.SavedDocument(document, out finished));
				}
				finally
				{
					ClientJobsTests.Runner.Cleanup(splash);
					client::Alnotor.Warehouse.Compact.CommonDevice.DisposeAll();
					service.OnUnbind(bind);
				}
			}
		}
	}
}
