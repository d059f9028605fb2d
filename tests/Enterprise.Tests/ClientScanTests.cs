extern alias client;
using Xunit;
using ScanEventArgs = client::Alnotor.Barcoding.ScanEventArgs;

namespace Enterprise.Tests
{
	/// <summary>
	/// The handheld client's scan (140): what a scanner reads becomes a ScanEventArgs with its BarcodeData, the
	/// model object that the actions match against; its first use loads the model's reflection aliases.
	/// </summary>
	public class ClientScanTests
	{
		[Fact]
		public void HardwareScan_CarriesTheCodeInItsBarcodeData() { ClientDomain.Get<Runner>().HardwareScan_CarriesTheCodeInItsBarcodeData(); }

		/// <summary>Runs in the client's domain (ClientDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			public void HardwareScan_CarriesTheCodeInItsBarcodeData()
			{
				var scan = new ScanEventArgs("4600000000003", true);

				Assert.Equal("4600000000003", scan.Barcode);
				Assert.True(scan.BarcodeData.Hardware);
				Assert.False(scan.Handled);
			}
		}
	}
}
