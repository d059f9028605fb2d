extern alias client;

using Alnotor.IntegrationsLib.Bluebird;
using Android.App;
using Android.Content;
using Xunit;

namespace Enterprise.Tests
{
	/// <summary>
	/// 025's Bluebird driver (Alnotor.IntegrationsLib) over the handheld client: the BB API's decoding broadcast reaches
	/// the device's scan event (the client's MobileComputer.Scan) with the API's symbology id mapped, an id it does not
	/// list as the unknown type (-1), and the scanner is off after each scan.
	/// </summary>
	public class BluebirdDriverTests
	{
		[Fact]
		public void Bluebird_DecodingBroadcastReachesTheDevicesScanWithItsSymbologyMapped() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").Bluebird_DecodingBroadcastReachesTheDevicesScanWithItsSymbologyMapped(); }

		/// <summary>Runs in the client's domain (ClientDriverDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			public void Bluebird_DecodingBroadcastReachesTheDevicesScanWithItsSymbologyMapped()
			{
				var device = new BluebirdMobileComputer(Application.Context);
				var scanned = new System.Collections.Generic.List<string>();
				var types = new System.Collections.Generic.List<int>();
				device.Scan += (sender, e) => { scanned.Add(e.BarcodeData.BarcodeRaw); types.Add((int)e.BarcodeData.BarcodeType); };
				foreach (int symbology in new[] { 19, 7 })
				{
					device.TurnOnScanner();
					var broadcast = new Intent("kr.co.bluebird.android.bbapi.action.BARCODE_CALLBACK_DECODING_DATA");
					broadcast.PutExtra("EXTRA_INT_DATA2", symbology);
					broadcast.PutExtra("EXTRA_BARCODE_DECODING_DATA", System.Text.Encoding.UTF8.GetBytes("AZ-0001"));
					Application.Context.SendBroadcast(broadcast);
					Assert.False(device.Scanner.IsTurnedOn);
				}

				Assert.Equal(new[] { "AZ-0001", "AZ-0001" }, scanned);
				Assert.Equal(new[] { (int)client::Alnotor.Barcoding.BarcodeType.Aztec, -1 }, types);
				device.Scanner.Dispose();
			}
		}
	}
}
