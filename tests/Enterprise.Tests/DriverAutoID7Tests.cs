extern alias client;
using System;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;
using CommonDevice = client::Alnotor.Warehouse.Compact.CommonDevice;
using ScanEventArgs = client::Alnotor.Barcoding.ScanEventArgs;

namespace Enterprise.Tests
{
	/// <summary>
	/// 010's AutoID7 driver (Alnotor.Compact.Core.AutoID7, with Alnotor.Compact.Core.AutoID and its ScannerMsg beside it)
	/// on a terminal without the AutoID driver's \Windows\ssi2.dll: CommonDevice takes AutoID7MobileComputer, its id is the
	/// D300CS SDK's UUID (stubs/SEUIC), and a decode of the SSI2 stand-in, announced to the window the driver registered,
	/// reaches the client's Scan event (the driver passes an EAN-13 on as read; it formats only GS1-128, through the
	/// client's AI table, which holds no data here).
	/// </summary>
	public class DriverAutoID7Tests
	{
		[Fact]
		public void AutoID7_IsTheDevice_WithTheSdkId_AndItsScanReachesTheClient() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.AutoID7", "Alnotor.Compact.Core.AutoID").AutoID7_IsTheDevice_WithTheSdkId_AndItsScanReachesTheClient(); }

		/// <summary>Runs in the client's domain with the drivers beside it (ClientDriverDomain).</summary>
		public class Runner : MarshalByRefObject
		{
			[DllImport("SSI2.dll")]
			static extern IntPtr SSIStandInScan(string code, uint type);

			public void AutoID7_IsTheDevice_WithTheSdkId_AndItsScanReachesTheClient()
			{
				Environment.SetEnvironmentVariable("SEUIC_UUID", "0123456789ABCDEF");
				Assert.False(File.Exists("/Windows/ssi2.dll"));
				var device = CommonDevice.Current;
				Assert.Equal("AutoID7MobileComputer", device.GetType().Name);
				Assert.Equal("AutoID7-0123456789ABCDEF", device.GetDeviceId());

				ScanEventArgs scan = null;
				device.Scan += (sender, e) => scan = e;
				device.TurnOnScanner();
				IntPtr window = SSIStandInScan("4600000000003", 0x0D);
				var control = System.Windows.Forms.Control.FromHandle(window);
				typeof(System.Windows.Forms.Control).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.Invoke(control, new object[] { System.Windows.Forms.Message.Create(window, 0x0400, (IntPtr)2, IntPtr.Zero) });

				Assert.Equal("4600000000003", scan.Barcode);
				Assert.True(scan.BarcodeData.Hardware);
			}
		}
	}
}
