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

		/// <summary>
		/// 117's second driver of the terminal (Alnotor.Compact.Core.Honeywell.H5100.dll): it takes only the O5100 model,
		/// its id is the serial number, and a read reaches the scan event as read (a plain EAN-13 has no GS1 form) and
		/// turns the scanner off.
		/// </summary>
		[Fact]
		public void HoneywellH5100_TakesTheO5100_AndItsReadArrives() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Honeywell.H5100").HoneywellH5100_TakesTheO5100_AndItsReadArrives(); }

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

			public void HoneywellH5100_TakesTheO5100_AndItsReadArrives()
			{
				var device = CommonDevice.Current;
				Assert.Equal("Alnotor.Compact.Honeywell.H5100.HoneywellMobileComputer", device.GetType().FullName);
				Assert.NotEqual("H5100-13053B1234", device.GetDeviceId());
				UnitApi.Functions.ModelName = "O5100";
				Assert.Equal("H5100-13053B1234", device.GetDeviceId());

				ScanEventArgs scan = null;
				device.Scan += (sender, e) => scan = e;
				device.TurnOnScanner();
				Assert.True(BCD.net.CBScanner.Last.Decode("4600000000003\r\n", 40));
				Assert.Equal("4600000000003\r\n", scan.Barcode);
				Assert.False(device.Scanner.IsTurnedOn);
			}
		}
	}
}
