extern alias client;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;
using CommonDevice = client::Alnotor.Warehouse.Compact.CommonDevice;
using ScanEventArgs = client::Alnotor.Barcoding.ScanEventArgs;
using BarcodeDecoder = Opticon.Bcrctl.BarcodeDecoder;
using FormControl = client::Alnotor.CompactForms.FormControl;
using KeyEventArgs = System.Windows.Forms.KeyEventArgs;
using Keys = System.Windows.Forms.Keys;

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

		/// <summary>
		/// The Opticon H-19 driver (150, Alnotor.Compact.Core.Opticon.H19.dll, over the H1xSDK stand-in): either scan key
		/// (F5, F17) presses the reader's trigger, and the code in front of it reaches the client's scan event.
		/// </summary>
		[Fact]
		public void OpticonH19_ScanKeyReadsTheCode() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Opticon.H19").OpticonH19_ScanKeyReadsTheCode(); }

		[Fact]
		public void OpticonSerialId_WithAShortSerial_TakesTheBaseId() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Opticon.SerialId").OpticonSerialId_WithAShortSerial_TakesTheBaseId(); }

		/// <summary>Runs in the client's domain with the Opticon driver beside it (ClientDriverDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			public void OpticonSerialId_WithAShortSerial_TakesTheBaseId()
			{
				Opticon.Sysctl.SystemInfo.Serial = "2014";
				var device = CommonDevice.Current;
				Assert.Equal("Alnotor.Warehouse.Compact.OpticonMobileComputer", device.GetType().FullName);
				Assert.Equal(new client::Alnotor.Warehouse.Compact.MobileComputer().GetDeviceId(), device.GetDeviceId());
			}

			public void Opticon_IsTheDevice_WithModelAndSerialAsId_AndItsScanArrivesMapped()
			{
				Opticon.Sysctl.SystemInfo.Model = "H21";
				Opticon.Sysctl.SystemInfo.Serial = "20141105007";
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

			public void OpticonH19_ScanKeyReadsTheCode()
			{
				var device = CommonDevice.Current;
				Assert.Equal("Alnotor.Compact.Core.Opticon.H19", device.GetType().Assembly.GetName().Name);

				ScanEventArgs scan = null;
				device.Scan += (sender, e) => scan = e;
				device.TurnOnScanner();
				H1xSDK.BarcodeDevice.Label = "4600000000003";
				foreach (Keys key in new[] { Keys.F5, Keys.F17 })
				{
					scan = null;
					FormControl.RaiseGlobalKeyDown(null, new KeyEventArgs(key));
					FormControl.RaiseGlobalKeyUp(null, new KeyEventArgs(key));
					Assert.Equal("4600000000003", scan.Barcode);
				}
			}
		}
	}
}
