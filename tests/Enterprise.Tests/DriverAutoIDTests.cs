extern alias client;
using System;
using System.IO;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;
using CommonDevice = client::Alnotor.Warehouse.Compact.CommonDevice;
using ScanEventArgs = client::Alnotor.Barcoding.ScanEventArgs;

namespace Enterprise.Tests
{
	/// <summary>
	/// The SEUIC (AutoID) D300 driver (156, Alnotor.Compact.Core.AutoID) beside the client: CommonDevice takes it on a
	/// terminal with the SSI2 library, its id is built from the SDK's model and UUID (stubs/SEUIC), and a decode of the
	/// SDK's 2D reader reaches the client's Scan event, GS1-128 as EAN128, once the client turns the scanner on.
	/// </summary>
	public class DriverAutoIDTests
	{
		[Fact]
		public void AutoID_IsTheDevice_WithTheSdkId_AndItsScanReachesTheClient() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.AutoID").AutoID_IsTheDevice_WithTheSdkId_AndItsScanReachesTheClient(); }

		/// <summary>Runs in the client's domain with the driver beside it (ClientDriverDomain).</summary>
		public class Runner : MarshalByRefObject
		{
			public void AutoID_IsTheDevice_WithTheSdkId_AndItsScanReachesTheClient()
			{
				Environment.SetEnvironmentVariable("SEUIC_UUID", "0123456789ABCDEF0123456789ABCDEF");
				Environment.SetEnvironmentVariable("SEUIC_MODEL", "D330T");
				Directory.CreateDirectory("/Windows");
				File.WriteAllText("/Windows/ssi2.dll", "");
				try
				{
					var device = CommonDevice.Current;
					Assert.Equal("Alnotor.Warehouse.Compact.AutoIDMobileComputer", device.GetType().FullName);
					Assert.Equal("AutoID-A6L-0123456789ABCDEF0123456789ABCDEF", device.GetDeviceId());

					ScanEventArgs scan = null;
					device.Scan += (sender, e) => scan = e;
					Assert.False(SCAN.Scanner2D.Scanner.Trigger("0104600000000003", "GS1-128"));
					device.TurnOnScanner();
					Assert.True(SCAN.Scanner2D.Scanner.Trigger("0104600000000003", "GS1-128"));
					Assert.Equal("0104600000000003", scan.Barcode);
					Assert.Equal(BarcodeType.EAN128, scan.BarcodeData.BarcodeType);
					Assert.True(scan.BarcodeData.Hardware);
				}
				finally
				{
					File.Delete("/Windows/ssi2.dll");
				}
			}
		}
	}
}
