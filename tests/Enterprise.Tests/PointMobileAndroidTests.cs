extern alias client;

using Android.App;
using Xunit;
using ZalvaVik.PointMobile;
using ZalvaVik.PointMobile.Scanners;

namespace Enterprise.Tests
{
	/// <summary>
	/// 025's Point Mobile Android driver (Alnotor.IntegrationsLib) over the handheld client and the Device.Sdk stand-in:
	/// the engine's read, announced by the SDK's broadcast, reaches the device's scan event (the client's
	/// MobileComputer.Scan) with the SDK's symbology id mapped; a failed read (symbology 0) is dropped; an id the driver
	/// does not list is the unknown type (-1).
	/// </summary>
	public class PointMobileAndroidTests
	{
		[Fact]
		public void PointMobile_ReadReachesTheDevicesScanWithItsSymbologyMapped() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").PointMobile_ReadReachesTheDevicesScanWithItsSymbologyMapped(); }

		/// <summary>Runs in the client's domain (ClientDriverDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			public void PointMobile_ReadReachesTheDevicesScanWithItsSymbologyMapped()
			{
				var device = new PointMobileComputer(Application.Context);
				var scanned = new System.Collections.Generic.List<string>();
				var types = new System.Collections.Generic.List<int>();
				device.Scan += (sender, e) => { scanned.Add(e.BarcodeData.BarcodeRaw); types.Add((int)e.BarcodeData.BarcodeType); };
				var manager = ((PointMobileScanner)device.Scanner).Manager;
				device.TurnOnScanner();
				Assert.True(manager.Decode("", 0, "READ_FAIL"));
				Assert.True(manager.Decode("4607001234561", 25, "EAN-13"));
				device.TurnOnScanner();
				Assert.True(manager.Decode("ABC-123", 99, "NEW"));

				Assert.Equal(new[] { "4607001234561", "ABC-123" }, scanned);
				Assert.Equal(new[] { (int)client::Alnotor.Barcoding.BarcodeType.EAN13, -1 }, types);
				device.Scanner.Dispose();
			}
		}
	}
}
