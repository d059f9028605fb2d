extern alias client;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;
using CommonDevice = client::Alnotor.Warehouse.Compact.CommonDevice;
using FormControl = client::Alnotor.CompactForms.FormControl;
using ScanEventArgs = client::Alnotor.Barcoding.ScanEventArgs;

namespace Enterprise.Tests
{
	/// <summary>
	/// The Nordic ID Morphic driver (064, Alnotor.Compact.Core.NordicIdMorphic.dll) beside the client, over the MHL driver
	/// stand-in: the client takes it as its device, whose id carries the terminal's serial number, and the scan key
	/// (the forms' global key event) makes the scanner read, on its own thread, the label that reaches the client's scan
	/// event with its AIM symbology mapped; with the scanner off the key reads nothing.
	/// </summary>
	public class NordicIdDriverTests
	{
		[Fact]
		public void Morphic_IsTheDevice_AndItsScanKeyReadsTheLabel() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.NordicIdMorphic").Morphic_IsTheDevice_AndItsScanKeyReadsTheLabel(); }

		/// <summary>Runs in the client's domain with the Morphic driver beside it (ClientDriverDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			public void Morphic_IsTheDevice_AndItsScanKeyReadsTheLabel()
			{
				NordicId.MHLDriver.Serial = "NID0061234";
				var device = CommonDevice.Current;
				Assert.Equal("Alnotor.Warehouse.Compact.MorphicMobileComputer", device.GetType().FullName);
				Assert.Equal("NordicID-UNKNOWN-NID0061234", device.GetDeviceId());

				ScanEventArgs scan = null;
				var scanned = new ManualResetEvent(false);
				device.Scan += (sender, e) => { scan = e; scanned.Set(); };
				NordicId.MHLDriver.Label = "0104600000000003";
				NordicId.MHLDriver.Aim = "]C1";
				FormControl.RaiseGlobalKeyDown(null, new KeyEventArgs(Keys.F12));
				Assert.False(scanned.WaitOne(500));

				device.TurnOnScanner();
				FormControl.RaiseGlobalKeyDown(null, new KeyEventArgs(Keys.F12));
				Assert.True(scanned.WaitOne(5000));
				Assert.Equal("0104600000000003", scan.Barcode);
				Assert.Equal(BarcodeType.Code128, scan.BarcodeData.BarcodeType);
			}
		}
	}
}
