extern alias client;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;
using CommonDevice = client::Alnotor.Warehouse.Compact.CommonDevice;
using ScanEventArgs = client::Alnotor.Barcoding.ScanEventArgs;
using BarcodeDecoder = Opticon.Bcrctl.BarcodeDecoder;

namespace Enterprise.Tests
{
	/// <summary>
	/// The Opticon driver (157, Alnotor.Compact.Core.Opticon.dll) beside the client, over the Opticon.Sysctl and
	/// Opticon.Bcrctl stand-ins: the client takes it as its device, whose id is the model and serial number, and a
	/// decode of the reader reaches the client's scan event with its symbology mapped once the scanner is on.
	/// </summary>
	public class OpticonDriverTests
	{
		[Fact]
		public void Opticon_IsTheDevice_WithModelAndSerialAsId_AndItsScanArrivesMapped() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Opticon").Opticon_IsTheDevice_WithModelAndSerialAsId_AndItsScanArrivesMapped(); }

		/// <summary>Runs in the client's domain with the Opticon driver beside it (ClientDriverDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			public void Opticon_IsTheDevice_WithModelAndSerialAsId_AndItsScanArrivesMapped()
			{
				var device = CommonDevice.Current;
				Assert.Equal("Alnotor.Warehouse.Compact.OpticonMobileComputer", device.GetType().FullName);
				Assert.Equal("H21-20141105007", device.GetDeviceId());

				ScanEventArgs scan = null;
				device.Scan += (sender, e) => scan = e;
				device.TurnOnScanner();
				Assert.True(BarcodeDecoder.Last.Decode("12345670", BarcodeDecoder.CodeIdTypes.STANDARD25));
				Assert.Equal("12345670", scan.Barcode);
				Assert.Equal(BarcodeType.Interleaved2of5, scan.BarcodeData.BarcodeType);

				device.TurnOffScanner();
				Assert.False(BarcodeDecoder.Last.Decode("12345670", BarcodeDecoder.CodeIdTypes.STANDARD25));
			}
		}
	}
}
