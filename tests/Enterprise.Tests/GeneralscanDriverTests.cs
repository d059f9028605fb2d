extern alias client;

using Alnotor.IntegrationsLib.Generalscan.GSM52;
using Android.App;
using Android.Content;
using Xunit;

namespace Enterprise.Tests
{
	/// <summary>
	/// 025's General Scan GSM52 driver (Alnotor.IntegrationsLib) over the handheld client: the decode wedge's broadcast
	/// reaches the device's scan event (the client's MobileComputer.Scan) with the wedge's type name mapped, a name it
	/// does not list as the unknown type (-1).
	/// </summary>
	public class GeneralscanDriverTests
	{
		[Fact]
		public void GSM52_WedgeBroadcastReachesTheDevicesScanWithItsTypeMapped() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").GSM52_WedgeBroadcastReachesTheDevicesScanWithItsTypeMapped(); }

		/// <summary>Runs in the client's domain (ClientDriverDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			public void GSM52_WedgeBroadcastReachesTheDevicesScanWithItsTypeMapped()
			{
				// the settings alert of the first run was seen
				Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Application.Context).Edit().PutString("isFirstRun", "false").Commit();
				var device = new GSM52_MobileComputer(Application.Context);
				var scanned = new System.Collections.Generic.List<string>();
				var types = new System.Collections.Generic.List<int>();
				device.Scan += (sender, e) => { scanned.Add(e.BarcodeData.BarcodeRaw); types.Add((int)e.BarcodeData.BarcodeType); };
				foreach (string type in new[] { "GS1-128", "Codabar" })
				{
					device.TurnOnScanner();
					var broadcast = new Intent("com.android.decodewedge.decode_action");
					broadcast.PutExtra("com.android.decode.intentwedge.barcode_string", "0104600123456789");
					broadcast.PutExtra("com.android.decode.intentwedge.barcode_type", type);
					Application.Context.SendBroadcast(broadcast);
				}

				Assert.Equal(new[] { "0104600123456789", "0104600123456789" }, scanned);
				Assert.Equal(new[] { (int)client::Alnotor.Barcoding.BarcodeType.GS1_128, -1 }, types);
				device.Scanner.Dispose();
			}
		}
	}
}
