extern alias client;

using Alnotor.IntegrationsLib.Atol.AtolOS;
using Alnotor.IntegrationsLib.Cilico.M85;
using Alnotor.IntegrationsLib.Dorvator.MC62;
using Alnotor.IntegrationsLib.Emdoor.RD40TE;
using Alnotor.IntegrationsLib.Emdoor.RT36L;
using Alnotor.IntegrationsLib.iData;
using Alnotor.IntegrationsLib.Jalrilor;
using Alnotor.IntegrationsLib.Kozen.L200;
using Alnotor.IntegrationsLib.Newland;
using Alnotor.IntegrationsLib.Newland.NLS_NQ1500;
using Alnotor.IntegrationsLib.Seuic;
using Android.App;
using Android.Content;
using Xunit;

namespace Enterprise.Tests
{
	/// <summary>
	/// 025's integration drivers (Alnotor.IntegrationsLib) over the handheld client: the Kozen L200's scanner service
	/// broadcast reaches the device's scan event (the client's MobileComputer.Scan) through 140's IntentReceiver; so do the
	/// Emdoor (Saotron) RD40TE's serial-port broadcast, the Newland N7 scanner's result broadcast and the Seuic scanner
	/// service's broadcast; the Seuic scanner sets its symbologies by the service's parameter numbers; the Jalrilor F10,
	/// whose scanner types its codes, gives the GS separator for its scanner's key; the Atol OS decoder broadcast reaches
	/// the device's Scan with the SDK's symbology name mapped, and the next scan does so after a handler failed on one; so
	/// does the InfoWedge data broadcast of the Dorvator MC62; the iData 25 scanner service's result reaches it with its
	/// code id mapped, and nothing after the device is disposed; the Emdoor RT36L's bundled result maps its code id, EAN-13
	/// by the code's length; the Emdoor RT42G shows the settings alert it is given at the first start; the Cilico M85
	/// takes the type from the first extra that maps (UPC-A refined by the length), else from the code's length, and
	/// drops reads while off; the Poscenter scanner's broadcast without its type extra reaches Scan as the unknown type;
	/// the RalsaNo scanner turned on after its start takes the barcode tray's broadcast; the Newland NQ1500's result reaches
	/// its scanner, and nothing after the device is disposed.
	/// </summary>
	public class IntegrationsLibDriverTests
	{
		[Fact]
		public void KozenL200_BroadcastReachesTheDevicesScanOnce() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").KozenL200_BroadcastReachesTheDevicesScanOnce(); }

		[Fact]
		public void EmdoorRD40TE_BroadcastReachesTheDevicesScanAndTheScannerStaysOn() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").EmdoorRD40TE_BroadcastReachesTheDevicesScanAndTheScannerStaysOn(); }

		[Fact]
		public void NewlandN7_ResultMapsItsSymbologyAndTurnsTheScannerOff() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").NewlandN7_ResultMapsItsSymbologyAndTurnsTheScannerOff(); }

		[Fact]
		public void Seuic_ServiceBroadcastReachesTheDevicesScanWithItsTypeNamed() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").Seuic_ServiceBroadcastReachesTheDevicesScanWithItsTypeNamed(); }

		[Fact]
		public void Seuic_EnablingOneTypeTurnsTheOthersOffByTheirParameters() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").Seuic_EnablingOneTypeTurnsTheOthersOffByTheirParameters(); }

		[Fact]
		public void JalrilorF10_ScannersKeyGivesTheGroupSeparator() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").JalrilorF10_ScannersKeyGivesTheGroupSeparator(); }

		[Fact]
		public void AtolOS_DecoderBroadcastMapsTheSymbologyName() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").AtolOS_DecoderBroadcastMapsTheSymbologyName(); }

		[Fact]
		public void AtolOS_ScanAfterAFailedHandlerIsTaken() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").AtolOS_ScanAfterAFailedHandlerIsTaken(); }

		[Fact]
		public void Poscenter_ScanWithoutItsTypeReachesScanAsUnknown() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").Poscenter_ScanWithoutItsTypeReachesScanAsUnknown(); }

		[Fact]
		public void RalsaNo_TurnedOnScannerTakesTheTraysBroadcast() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").RalsaNo_TurnedOnScannerTakesTheTraysBroadcast(); }

		[Fact]
		public void DorvatorMc62_InfoWedgeDataReachesTheDevicesScan() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").DorvatorMc62_InfoWedgeDataReachesTheDevicesScan(); }

		[Fact]
		public void iData25_ResultMapsItsCodeIdAndStopsWhenDisposed() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").iData25_ResultMapsItsCodeIdAndStopsWhenDisposed(); }

		[Fact]
		public void EmdoorRT36L_BundledResultMapsItsCodeIdByLength() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").EmdoorRT36L_BundledResultMapsItsCodeIdByLength(); }

		[Fact]
		public void EmdoorRT42G_FirstStartShowsTheSettingsAlertItIsGiven() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").EmdoorRT42G_FirstStartShowsTheSettingsAlertItIsGiven(); }

		[Fact]
		public void CilicoM85_TypeFromTheFirstMappedExtraElseFromTheLength() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").CilicoM85_TypeFromTheFirstMappedExtraElseFromTheLength(); }

		[Fact]
		public void NewlandNQ1500_ResultReachesTheScannerUntilTheDeviceIsDisposed() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").NewlandNQ1500_ResultReachesTheScannerUntilTheDeviceIsDisposed(); }

		/// <summary>Runs in the client's domain (ClientDriverDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			public void NewlandNQ1500_ResultReachesTheScannerUntilTheDeviceIsDisposed()
			{
				var device = new NQ1500MobileComputer(Application.Context);
				var scanner = device.Scanner;
				var scanned = new System.Collections.Generic.List<string>();
				scanner.Scan += (sender, e) => scanned.Add(e.BarcodeData.BarcodeRaw);
				var result = new Intent("nlscan.action.SCANNER_RESULT");
				result.PutExtra("SCAN_BARCODE1", "4607001234561");
				Application.Context.SendBroadcast(result);
				device.Dispose();
				Application.Context.SendBroadcast(result);

				Assert.Equal(new[] { "4607001234561" }, scanned);
			}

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
				// the scanner's settings notice was shown at an earlier start (a first start shows it and waits)
				Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Application.Context).Edit().PutString("isFirstRun", "false").Commit();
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

			public void iData25_ResultMapsItsCodeIdAndStopsWhenDisposed()
			{
				var device = new iData25MobileComputer(Application.Context);
				var scanned = new System.Collections.Generic.List<string>();
				device.Scan += (sender, e) => scanned.Add(e.BarcodeData.BarcodeRaw + " " + (int)e.BarcodeData.BarcodeType);
				device.TurnOnScanner();
				Assert.True(device.Scanner.IsTurnedOn);
				var result = new Intent("android.intent.action.SCANRESULT");
				result.PutExtra("value", "4607001234561");
				result.PutExtra("type", "d");
				Application.Context.SendBroadcast(result);
				result.PutExtra("type", "?");
				Application.Context.SendBroadcast(result);
				device.Dispose();
				Application.Context.SendBroadcast(result);

				Assert.Equal(new[] { "4607001234561 " + (int)client::Alnotor.Barcoding.BarcodeType.ean13, "4607001234561 -1" }, scanned);
			}

			public void EmdoorRT36L_BundledResultMapsItsCodeIdByLength()
			{
				// the scanner's settings notice was shown at an earlier start (a first start shows it and waits)
				Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Application.Context).Edit().PutString("isFirstRun", "false").Commit();
				var device = new RT36L_MobileComputer(Application.Context);
				var scanned = new System.Collections.Generic.List<string>();
				device.Scan += (sender, e) => scanned.Add(e.BarcodeData.BarcodeRaw + " " + (int)e.BarcodeData.BarcodeType);
				device.TurnOnScanner();
				foreach (var read in new[] { ("4607001234561", 100), ("4607001234561 12", 100), ("ABC-1", 1) })
				{
					var data = new Android.OS.Bundle();
					data.PutString("barcodeData", read.Item1);
					data.PutByte("codeId", (sbyte)read.Item2);
					var broadcast = new Intent("com.kte.service.scan.broadcast.action");
					broadcast.PutExtra("com.kte.service.scan.broadcast.key", data);
					Application.Context.SendBroadcast(broadcast);
				}

				Assert.Equal(new[] { "4607001234561 " + (int)client::Alnotor.Barcoding.BarcodeType.EAN13, "4607001234561 12 " + (int)client::Alnotor.Barcoding.BarcodeType.EAN13_2, "ABC-1 -1" }, scanned);
				device.Scanner.Dispose();
			}

			public void EmdoorRT42G_FirstStartShowsTheSettingsAlertItIsGiven()
			{
				Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Application.Context).Edit().Remove("isFirstRun").Commit();
				// the (modal) notice is noted and closed
				string shown = null;
				var closer = new System.Windows.Forms.Timer { Interval = 100 };
				closer.Tick += (sender, e) =>
				{
					foreach (var box in System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OfType<client::Alnotor.CompactForms.MessageBox>(System.Windows.Forms.Application.OpenForms)))
					{
						shown = box.Message;
						box.Close();
					}
				};
				closer.Start();
				var scanner = new RT42GScanner(Application.Context, "Turn the widget input mode off.");
				closer.Stop();

				Assert.Equal("Turn the widget input mode off.", shown);
				scanner.Dispose();
			}

			public void CilicoM85_TypeFromTheFirstMappedExtraElseFromTheLength()
			{
				// the first start's setup notice was shown at an earlier start
				Alnotor.Warehouse.Compact.Preferences.PreferenceUtils.Instance.IsFirstRun = false;
				var scanner = new CilicoM85Scanner(Application.Context);
				var scanned = new System.Collections.Generic.List<string>();
				scanner.Scan += (sender, e) => scanned.Add(e.BarcodeData.BarcodeRaw + " " + (int)e.BarcodeData.BarcodeType);
				scanner.TurnOn();
				foreach (var read in new[] { ("046000123456", "BARTYPE", "1"), ("04600012345612", "BARTYPE", "1"), ("4607001234561", "type", "xyz"), ("ABC", "type", "xyz") })
				{
					var broadcast = new Intent("com.barcode.sendBroadcast");
					broadcast.PutExtra("BARCODE", read.Item1);
					broadcast.PutExtra(read.Item2, read.Item3);
					Application.Context.SendBroadcast(broadcast);
				}

				Assert.Equal(new[] { "046000123456 " + (int)client::Alnotor.Barcoding.BarcodeType.UPCA, "04600012345612 " + (int)client::Alnotor.Barcoding.BarcodeType.UPCA2,
					"4607001234561 " + (int)client::Alnotor.Barcoding.BarcodeType.EAN13, "ABC -1" }, scanned);
				scanner.TurnOff();
				Application.Context.SendBroadcast(new Intent("com.barcode.sendBroadcast").PutExtra("BARCODE", "4607001234561"));
				Assert.Equal(4, scanned.Count);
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
				Assert.Equal((int)client::Alnotor.Barcoding.BarcodeType.EAN13, type);
				Assert.False(scanner.IsTurnedOn);
				scanner.Dispose();
			}

			public void Seuic_ServiceBroadcastReachesTheDevicesScanWithItsTypeNamed()
			{
				var device = new SeuicD310cMobileComputer(Application.Context);
				string scanned = null;
				int type = 0;
				device.Scan += (sender, e) => { scanned = e.BarcodeData.BarcodeRaw; type = (int)e.BarcodeData.BarcodeType; };
				device.TurnOnScanner();
				var broadcast = new Intent("com.android.server.scannerservice.broadcast");
				broadcast.PutExtra("scannerdata", "046000123456");
				broadcast.PutExtra("codetype", "UPC-A");
				Application.Context.SendBroadcast(broadcast);

				Assert.Equal("046000123456", scanned);
				Assert.Equal((int)client::Alnotor.Barcoding.BarcodeType.UPCA, type);
				device.Scanner.Dispose();
			}

			public void Seuic_EnablingOneTypeTurnsTheOthersOffByTheirParameters()
			{
				var parameters = new ParameterReceiver();
				Application.Context.RegisterReceiver(parameters, new IntentFilter("com.seuic.scanner.action.PARAM_SETTINGS"));
				var scanner = new SeuicCruiseGE2Scanner(Application.Context);
				parameters.Sent.Clear();
				scanner.EnableBarcodeType(client::Alnotor.Barcoding.BarcodeType.EAN13, true);

				Assert.Equal(24, parameters.Sent.Count);
				Assert.Contains("261=0", parameters.Sent);
				Assert.Equal("277=1", parameters.Sent[parameters.Sent.Count - 1]);
				Application.Context.UnregisterReceiver(parameters);
				scanner.Dispose();
			}

			public void JalrilorF10_ScannersKeyGivesTheGroupSeparator()
			{
				var device = new JalrilorF10MobileComputer();
				Assert.True(device.ScannerEmulateKeyboard);
				Assert.Equal("\u001d", device.KeyEventToString(new Android.Views.KeyEvent(0, 0, Android.Views.KeyEventActions.Down, 0, 0, 0, 0, 88, 0, 0)));
				Assert.Null(device.KeyEventToString(new Android.Views.KeyEvent(0, 0, Android.Views.KeyEventActions.Down, 0, 0, 0, 0, 30, 0, 0)));
			}

			public void AtolOS_DecoderBroadcastMapsTheSymbologyName()
			{
				var device = new AtolOS_MobileComputer(Application.Context);
				var types = new System.Collections.Generic.List<int>();
				string scanned = null;
				device.Scan += (sender, e) => { scanned = e.BarcodeData.BarcodeRaw; types.Add((int)e.BarcodeData.BarcodeType); };
				foreach (string symbology in new[] { "UPC-A +5", "Code-93", "Unknown code" })
				{
					var broadcast = new Intent("com.xcheng.scanner.action.BARCODE_DECODING_BROADCAST");
					broadcast.PutExtra("EXTRA_BARCODE_DECODING_DATA", "04600012345612345");
					broadcast.PutExtra("EXTRA_BARCODE_DECODING_SYMBOLE", symbology);
					Application.Context.SendBroadcast(broadcast);
				}

				Assert.Equal("04600012345612345", scanned);
				Assert.Equal(new[] { (int)client::Alnotor.Barcoding.BarcodeType.UPCA_5Supps, (int)client::Alnotor.Barcoding.BarcodeType.Code93, -1 }, types);
				device.Scanner.Dispose();
			}

			public void AtolOS_ScanAfterAFailedHandlerIsTaken()
			{
				var device = new AtolOS_MobileComputer(Application.Context);
				var scanned = new System.Collections.Generic.List<string>();
				device.Scan += (sender, e) =>
				{
					scanned.Add(e.BarcodeData.BarcodeRaw);
					if (scanned.Count == 1)
						throw new System.InvalidOperationException("the first code's document is locked");
				};
				foreach (string code in new[] { "4607001234561", "4607001234578" })
				{
					var broadcast = new Intent("com.xcheng.scanner.action.BARCODE_DECODING_BROADCAST");
					broadcast.PutExtra("EXTRA_BARCODE_DECODING_DATA", code);
					broadcast.PutExtra("EXTRA_BARCODE_DECODING_SYMBOLE", "EAN-13");
					Record.Exception(() => Application.Context.SendBroadcast(broadcast));
				}

				Assert.Equal(new[] { "4607001234561", "4607001234578" }, scanned);
				device.Scanner.Dispose();
			}

			public void Poscenter_ScanWithoutItsTypeReachesScanAsUnknown()
			{
				Alnotor.Warehouse.Compact.Preferences.PreferenceUtils.Instance.IsFirstRun = false;
				var scanner = new Alnotor.IntegrationsLib.Poscenter.PoscenterScanner(Application.Context);
				string scanned = null;
				int type = 0;
				scanner.Scan += (sender, e) => { scanned = e.BarcodeData.BarcodeRaw; type = (int)e.BarcodeData.BarcodeType; };
				var broadcast = new Intent("com.kte.scan.result");
				broadcast.PutExtra("code", "4607001234561");
				Application.Context.SendBroadcast(broadcast);

				Assert.Equal("4607001234561", scanned);
				Assert.Equal((int)client::Alnotor.Barcoding.BarcodeType.unknown, type);
				scanner.Dispose();
			}

			public void RalsaNo_TurnedOnScannerTakesTheTraysBroadcast()
			{
				var scanner = new Alnotor.IntegrationsLib.Ralsano.RalsaNoScanner(Application.Context);
				string scanned = null;
				scanner.Scan += (sender, e) => scanned = e.BarcodeData.BarcodeRaw;
				scanner.TurnOn();
				var broadcast = new Intent("app.dsic.barcodetray.BARCODE_BR_DECODING_DATA");
				broadcast.PutExtra("EXTRA_BARCODE_DECODED_SYMBOLE", 3);
				broadcast.PutExtra("EXTRA_BARCODE_DECODED_DATA", "4607001234561");
				Application.Context.SendBroadcast(broadcast);

				Assert.Equal("4607001234561", scanned);
				scanner.Dispose();
			}

			public void DorvatorMc62_InfoWedgeDataReachesTheDevicesScan()
			{
				var device = new DorvatorMc62MobileComputer(Application.Context);
				string scanned = null;
				int type = 0;
				device.Scan += (sender, e) => { scanned = e.BarcodeData.BarcodeRaw; type = (int)e.BarcodeData.BarcodeType; };
				device.TurnOnScanner();
				var broadcast = new Intent("com.infowedge.data");
				broadcast.PutExtra("data_string", "4607001234561");
				broadcast.PutExtra("symbology", 13);
				Application.Context.SendBroadcast(broadcast);

				Assert.Equal("4607001234561", scanned);
				Assert.Equal(-1, type);
				device.Scanner.Dispose();
			}

			/// <summary>Takes the parameters a Seuic scanner sends its service, as "number=value".</summary>
			class ParameterReceiver : BroadcastReceiver
			{
				public readonly System.Collections.Generic.List<string> Sent = new System.Collections.Generic.List<string>();

				public override void OnReceive(Context context, Intent intent)
				{
					Sent.Add(intent.GetIntExtra("number", -1) + "=" + intent.GetIntExtra("value", -1));
				}
			}
		}
	}
}
