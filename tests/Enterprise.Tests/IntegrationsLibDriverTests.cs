using Alnotor.IntegrationsLib.Emdoor.RD40TE;
using Alnotor.IntegrationsLib.Kozen.L200;
using Alnotor.IntegrationsLib.Newland;
using Android.App;
using Android.Content;
using Xunit;

namespace Enterprise.Tests
{
	/// <summary>
	/// 025's integration drivers (Alnotor.IntegrationsLib) over the handheld client: the Kozen L200's scanner service
	/// broadcast reaches the device's scan event (the client's MobileComputer.Scan) through 140's IntentReceiver; so do the
	/// Emdoor (Saotron) RD40TE's serial-port broadcast and the Newland N7 scanner's result broadcast.
	/// </summary>
	public class IntegrationsLibDriverTests
	{
		[Fact]
		public void KozenL200_BroadcastReachesTheDevicesScanOnce() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").KozenL200_BroadcastReachesTheDevicesScanOnce(); }

		[Fact]
		public void EmdoorRD40TE_BroadcastReachesTheDevicesScanAndTheScannerStaysOn() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").EmdoorRD40TE_BroadcastReachesTheDevicesScanAndTheScannerStaysOn(); }

		[Fact]
		public void NewlandN7_ResultMapsItsSymbologyAndTurnsTheScannerOff() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").NewlandN7_ResultMapsItsSymbologyAndTurnsTheScannerOff(); }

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

			public void EmdoorRD40TE_BroadcastReachesTheDevicesScanAndTheScannerStaysOn()
			{
				var device = new RD40TE_MobileComputer(Application.Context);
				var scanned = new System.Collections.Generic.List<string>();
				int type = 0;
				device.Scan += (sender, e) => { scanned.Add(e.BarcodeData.BarcodeRaw); type = (int)e.BarcodeData.BarcodeType; };
				device.TurnOnScanner();
				var broadcast = new Intent("com.android.serial.BARCODEPORT_RECEIVEDDATA_ACTION");
				broadcast.PutExtra("DATA", "4607001234561");
				Application.Context.SendBroadcast(broadcast);
				Application.Context.SendBroadcast(broadcast);

				Assert.Equal(new[] { "4607001234561", "4607001234561" }, scanned);
				Assert.Equal(-1, type);
				Assert.True(device.Scanner.IsTurnedOn);
				device.Scanner.Dispose();
			}

			public void NewlandN7_ResultMapsItsSymbologyAndTurnsTheScannerOff()
			{
				var scanner = new N7IntentScanner(Application.Context);
				string scanned = null;
				int type = 0;
				scanner.Scan += (sender, e) => { scanned = e.BarcodeData.BarcodeRaw; type = (int)e.BarcodeData.BarcodeType; };
				scanner.TurnOn();
				var result = new Intent("nlscan.action.SCANNER_RESULT");
				result.PutExtra("SCAN_STATE", "ok");
				result.PutExtra("SCAN_BARCODE1", "4607001234561");
				result.PutExtra("SCAN_BARCODE_TYPE", 13);
				Application.Context.SendBroadcast(result);

				Assert.Equal("4607001234561", scanned);
				Assert.Equal((int)Alnotor.Barcoding.BarcodeType.EAN13, type);
				Assert.False(scanner.IsTurnedOn);
				scanner.Dispose();
			}
		}
	}
}
