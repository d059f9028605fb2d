using System.Collections.Generic;
using Alnotor.Barcoding;
using Android.App;
using Android.Content;
using BraroLin.UnitechEA360Plugin;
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
	}
}
