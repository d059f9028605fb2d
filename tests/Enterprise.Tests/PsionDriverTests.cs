extern alias client;
using Xunit;
using CommonDevice = client::Alnotor.Warehouse.Compact.CommonDevice;
using ScanEventArgs = client::Alnotor.Barcoding.ScanEventArgs;

namespace Enterprise.Tests
{
	/// <summary>
	/// The Psion Teklogix driver (108, Alnotor.Compact.Core.PsionTeklogix.dll) beside the client, over the PsionTeklogix
	/// stand-in: the client takes it as its device, and a read of a symbology the driver switched on reaches the
	/// client's scan event and turns the scanner off; one it left off is not read.
	/// </summary>
	public class PsionDriverTests
	{
		[Fact]
		public void Psion_IsTheDevice_AndReadsTheSymbologiesItSwitchedOn() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.PsionTeklogix").Psion_IsTheDevice_AndReadsTheSymbologiesItSwitchedOn(); }

		/// <summary>Runs in the client's domain with the Psion driver beside it (ClientDriverDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			public void Psion_IsTheDevice_AndReadsTheSymbologiesItSwitchedOn()
			{
				var device = CommonDevice.Current;
				Assert.Equal("Alnotor.Compact.Core.PsionTeklogix.PsionTeklogixMobileComputer", device.GetType().FullName);

				ScanEventArgs scan = null;
				device.Scan += (sender, e) => scan = e;
				device.TurnOnScanner();
				var scanner = PsionTeklogix.Barcode.Scanner.Last;
				Assert.False(scanner.Scan("12345670", "Code93"));
				Assert.True(scanner.Scan("4600000000003", "EAN13"));
				Assert.Equal("4600000000003", scan.Barcode);
				Assert.False(device.Scanner.IsTurnedOn);
			}
		}
	}
}
