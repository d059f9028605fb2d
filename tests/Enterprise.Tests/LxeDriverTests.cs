extern alias client;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;
using CommonDevice = client::Alnotor.Warehouse.Compact.CommonDevice;
using ScanEventArgs = client::Alnotor.Barcoding.ScanEventArgs;

namespace Enterprise.Tests
{
	/// <summary>
	/// The LXE MX7 Tecton driver (103, Alnotor.Compact.Core.LXE.dll) beside the client, over the ManagedLXEAPI stand-in:
	/// the client takes it as its device, whose id is the terminal's serial number, and a GS1-128 read reaches the
	/// client's scan event as EAN128 without the prefix the driver configured the engine to lead it with.
	/// </summary>
	public class LxeDriverTests
	{
		[Fact]
		public void LxeMX7_IsTheDevice_WithTheSerialAsId_AndItsScanArrivesMapped() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.LXE").LxeMX7_IsTheDevice_WithTheSerialAsId_AndItsScanArrivesMapped(); }

		/// <summary>
		/// The LXE HX2 driver (109, Alnotor.Compact.Core.LXE.HX2.dll): its id is LXE-HX2- and the serial number; the engine
		/// leads each read with its symbology's letter, which the driver strips and maps ('K': Code128); a read while the
		/// scanner is off only beeps.
		/// </summary>
		[Fact]
		public void LxeHX2_IsTheDevice_AndMapsTheSymbologyLetter() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.LXE.HX2").LxeHX2_IsTheDevice_AndMapsTheSymbologyLetter(); }

		/// <summary>Runs in the client's domain with the LXE driver beside it (ClientDriverDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			public void LxeMX7_IsTheDevice_WithTheSerialAsId_AndItsScanArrivesMapped()
			{
				ManagedLXEAPI.VersionInfo.SerialNumber = "MX7A012345";
				var device = CommonDevice.Current;
				Assert.Equal("Alnotor.Warehouse.Compact.MX7TectonMobileComputer", device.GetType().FullName);
				Assert.Equal("LXE-MX7A012345", device.GetDeviceId());

				ScanEventArgs scan = null;
				device.Scan += (sender, e) => scan = e;
				device.TurnOnScanner();
				Assert.True(ManagedLXEAPI.Scanner.Last.Read("0104600000000003", "EAN128"));
				Assert.Equal("0104600000000003", scan.Barcode);
				Assert.Equal(BarcodeType.EAN128, scan.BarcodeData.BarcodeType);
			}

			public void LxeHX2_IsTheDevice_AndMapsTheSymbologyLetter()
			{
				ManagedLXEAPI.VersionInfo.SerialNumber = "MX7A012345";
				var device = CommonDevice.Current;
				Assert.Equal("Alnotor.Warehouse.Compact.HX2MobileComputer", device.GetType().FullName);
				Assert.Equal("LXE-HX2-MX7A012345", device.GetDeviceId());

				ScanEventArgs scan = null;
				device.Scan += (sender, e) => scan = e;
				Assert.True(ManagedLXEAPI.Scanner.Last.Read("K0104600000000003", "Code128"));
				Assert.Null(scan);
				device.TurnOnScanner();
				Assert.True(ManagedLXEAPI.Scanner.Last.Read("K0104600000000003", "Code128"));
				Assert.Equal("0104600000000003", scan.Barcode);
				Assert.Equal(BarcodeType.Code128, scan.BarcodeData.BarcodeType);
			}
		}
	}
}
