extern alias client;
using System;
using System.Runtime.InteropServices;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;
using CommonDevice = client::Alnotor.Warehouse.Compact.CommonDevice;
using ScanEventArgs = client::Alnotor.Barcoding.ScanEventArgs;

namespace Enterprise.Tests
{
	/// <summary>
	/// 101's Bluebird Pidion driver (Alnotor.Compact.Core.Pidion) beside the client: CommonDevice takes it, the model in
	/// its id comes from the platform id of the PidionSystem stand-in, and a decode of the bbappapi stand-in's reader,
	/// announced to the window the driver handed it, reaches the client's Scan event, GS1-128 (type 26) as EAN128.
	/// </summary>
	public class DriverPidionTests
	{
		[Fact]
		public void Pidion_IsTheDevice_WithItsModel_AndItsDecodeReachesTheClient() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Pidion").Pidion_IsTheDevice_WithItsModel_AndItsDecodeReachesTheClient(); }

		/// <summary>Runs in the client's domain with the driver beside it (ClientDriverDomain).</summary>
		public class Runner : MarshalByRefObject
		{
			[DllImport("bbappapi.dll")]
			static extern IntPtr BBStandInScan(string barcode, byte type);

			public void Pidion_IsTheDevice_WithItsModel_AndItsDecodeReachesTheClient()
			{
				Environment.SetEnvironmentVariable("PIDION_PLATFORMID", "D4C81234");
				var device = CommonDevice.Current;
				Assert.Equal("PidionMobileComputer", device.GetType().Name);
				Assert.StartsWith("PIDION-7000-", device.GetDeviceId());

				ScanEventArgs scan = null;
				device.Scan += (sender, e) => scan = e;
				Assert.Equal(IntPtr.Zero, BBStandInScan("0104600000000003", 26));
				device.TurnOnScanner();
				IntPtr window = BBStandInScan("0104600000000003", 26);
				var control = System.Windows.Forms.Control.FromHandle(window);
				typeof(System.Windows.Forms.Control).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.Invoke(control, new object[] { System.Windows.Forms.Message.Create(window, 1725, IntPtr.Zero, IntPtr.Zero) });

				Assert.Equal("0104600000000003", scan.Barcode);
				Assert.Equal(BarcodeType.EAN128, scan.BarcodeData.BarcodeType);
				Assert.True(scan.BarcodeData.Hardware);
			}
		}
	}
}
