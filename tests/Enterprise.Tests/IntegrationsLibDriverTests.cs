using Alnotor.IntegrationsLib.Kozen.L200;
using Android.App;
using Android.Content;
using Xunit;

namespace Enterprise.Tests
{
	/// <summary>
	/// 025's integration drivers (Alnotor.IntegrationsLib) over the handheld client: the Kozen L200's scanner service
	/// broadcast reaches the device's scan event (the client's MobileComputer.Scan) through 140's IntentReceiver.
	/// </summary>
	public class IntegrationsLibDriverTests
	{
		[Fact]
		public void KozenL200_BroadcastReachesTheDevicesScanOnce() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").KozenL200_BroadcastReachesTheDevicesScanOnce(); }

		/// <summary>Runs in the client's domain (ClientDriverDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			public void KozenL200_BroadcastReachesTheDevicesScanOnce()
			{
				var device = new KozenL200MobileComputer(Application.Context);
				string scanned = null;
				int type = 0;
				device.Scan += (sender, e) => { scanned = e.BarcodeData.BarcodeRaw; type = (int)e.BarcodeData.BarcodeType; };
				device.TurnOnScanner();
				var broadcast = new Intent("com.xcheng.scanner.action.BARCODE_DECODING_BROADCAST");
				broadcast.PutExtra("EXTRA_BARCODE_DECODING_DATA", "4607001234561\r\n");
				broadcast.PutExtra("EXTRA_BARCODE_DECODING_SYMBOLE", "EAN13");
				Application.Context.SendBroadcast(broadcast);

				Assert.Equal("4607001234561", scanned);
				Assert.Equal(-1, type);
				Assert.False(device.Scanner.IsTurnedOn);
				device.Scanner.Dispose();
			}
		}
	}
}
