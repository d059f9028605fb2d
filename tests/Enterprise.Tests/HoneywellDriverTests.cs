extern alias client;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;
using CommonDevice = client::Alnotor.Warehouse.Compact.CommonDevice;
using ScanEventArgs = client::Alnotor.Barcoding.ScanEventArgs;

namespace Enterprise.Tests
{
	/// <summary>
	/// The Honeywell Dolphin 5100 driver (117, Alnotor.Compact.Core.Honeywell.dll) beside the client, over the UnitApi
	/// and BCD.net stand-ins: the client takes it as its device, whose id is the terminal's serial number, and a code
	/// the imager decodes reaches the client's scan event with its symbology mapped; each code turns the scanner off.
	/// </summary>
	public class HoneywellDriverTests
	{
		[Fact]
		public void Honeywell5100_IsTheDevice_WithTheSerialAsId_AndItsScanArrivesMapped() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Honeywell").Honeywell5100_IsTheDevice_WithTheSerialAsId_AndItsScanArrivesMapped(); }

		/// <summary>Runs in the client's domain with the Honeywell driver beside it (ClientDriverDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			public void Honeywell5100_IsTheDevice_WithTheSerialAsId_AndItsScanArrivesMapped()
			{
				UnitApi.Functions.SerialNumber = " 13053B1234 ";
				var device = CommonDevice.Current;
				Assert.Equal("Alnotor.Warehouse.Compact.HoneywellMobileComputer", device.GetType().FullName);
				Assert.Equal("H5100-13053B1234", device.GetDeviceId());

				ScanEventArgs scan = null;
				device.Scan += (sender, e) => scan = e;
				device.TurnOnScanner();
				// 40: the imager's number of GS1-128
				Assert.True(BCD.net.CBScanner.Last.Decode("0104600000000003\r\n", 40));
				Assert.Equal("0104600000000003", scan.Barcode);
				Assert.Equal(BarcodeType.EAN128, scan.BarcodeData.BarcodeType);
				Assert.False(device.Scanner.IsTurnedOn);
				Assert.False(BCD.net.CBScanner.Last.Decode("4600000000003", 5));
			}
		}
	}
}
