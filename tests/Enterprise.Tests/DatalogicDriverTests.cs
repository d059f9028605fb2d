extern alias client;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;
using CommonDevice = client::Alnotor.Warehouse.Compact.CommonDevice;
using ScanEventArgs = client::Alnotor.Barcoding.ScanEventArgs;

namespace Enterprise.Tests
{
	/// <summary>
	/// The Datalogic driver (133, Alnotor.Compact.Core.Datalogic.dll) beside the client, over the datalogic SDK
	/// stand-ins: the client takes it as its device, whose id is the terminal's name and serial number, and a good read
	/// of the laser engine reaches the client's scan event with its symbology mapped.
	/// </summary>
	public class DatalogicDriverTests
	{
		[Fact]
		public void Datalogic_IsTheDevice_WithNameAndSerialAsId_AndItsScanArrivesMapped() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Datalogic").Datalogic_IsTheDevice_WithNameAndSerialAsId_AndItsScanArrivesMapped(); }

		/// <summary>
		/// The Falcon driver (116, Alnotor.Compact.Core.Datalogic.Falcon.dll), over the Terminal.API stand-in: its id is
		/// PSC- and the serial number, and a trigger read, posted to the driver's message window, reaches the client's
		/// scan event once the scanner set the trigger to read barcodes.
		/// </summary>
		[Fact]
		public void Falcon_IsTheDevice_AndItsWindowTakesTheRead() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Datalogic.Falcon").Falcon_IsTheDevice_AndItsWindowTakesTheRead(); }

		/// <summary>Runs in the client's domain with the Datalogic driver beside it (ClientDriverDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			public void Datalogic_IsTheDevice_WithNameAndSerialAsId_AndItsScanArrivesMapped()
			{
				datalogic.device.Device.Name = "Skorpio X3";
				var device = CommonDevice.Current;
				Assert.Equal("Alnotor.Warehouse.Compact.DatalogicMobileComputer", device.GetType().FullName);
				Assert.Equal("SkorpioX3-S13D01234", device.GetDeviceId());

				ScanEventArgs scan = null;
				device.Scan += (sender, e) => scan = e;
				var engine = datalogic.datacapture.ScannerEngine.Last;
				Assert.False(engine.Read("12345670", (datalogic.pdc.BARCODE_Identifier)2050));
				device.TurnOnScanner();
				// 2050: the engine's identifier of Interleaved 2 of 5
				Assert.True(engine.Read("12345670", (datalogic.pdc.BARCODE_Identifier)2050));
				Assert.Equal("12345670", scan.Barcode);
				Assert.Equal(BarcodeType.Interleaved2of5, scan.BarcodeData.BarcodeType);
			}

			public void Falcon_IsTheDevice_AndItsWindowTakesTheRead()
			{
				var device = CommonDevice.Current;
				Assert.Equal("Alnotor.Warehouse.Compact.FalconMobileComputer", device.GetType().FullName);
				Assert.Equal("PSC-F3A01234", device.GetDeviceId());

				ScanEventArgs scan = null;
				device.Scan += (sender, e) => scan = e;
				Assert.False(Terminal.API.DcdHandle.Last.Read("4600000000003", Terminal.API.CodeId.EAN_13));
				device.TurnOnScanner();
				Assert.True(Terminal.API.DcdHandle.Last.Read("4600000000003", Terminal.API.CodeId.EAN_13));
				Assert.Equal("4600000000003", scan.Barcode);
			}
		}
	}
}
