extern alias client;
using System;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;
using CommonDevice = client::Alnotor.Warehouse.Compact.CommonDevice;
using ScanEventArgs = client::Alnotor.Barcoding.ScanEventArgs;

namespace Enterprise.Tests
{
	/// <summary>
	/// 058's Casio driver beside the client (Alnotor.Compact.Core.Casio.dll): CommonDevice takes its CasioMobileComputer,
	/// whose device id is the model and id code that the terminal's SystemLib stand-in gives, and a code that the
	/// OBReadLib stand-in's laser reads reaches the client's scan event through the driver's message window.
	/// </summary>
	public class CasioDriverTests
	{
		[Fact]
		public void CasioDriver_IsTheDevice_WithItsId_AndItsScansReachTheClient() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Casio").CasioDriver_IsTheDevice_WithItsId_AndItsScansReachTheClient(); }

		/// <summary>Runs in the client's domain with the Casio driver beside it (ClientDriverDomain).</summary>
		public class Runner : MarshalByRefObject
		{
			[DllImport("OBReadLib.dll")]
			static extern IntPtr OBRStandInScan(string barcode, uint type);

			public void CasioDriver_IsTheDevice_WithItsId_AndItsScansReachTheClient()
			{
				// The terminal's libraries in its \Windows folder, where the driver looks for them.
				string bin = AppDomain.CurrentDomain.BaseDirectory;
				Directory.CreateDirectory("/Windows");
				File.Copy(Path.Combine(bin, "libSystemLib.so"), "/Windows/SystemLib.dll", true);
				File.Copy(Path.Combine(bin, "libOBReadLib.so"), "/Windows/OBReadLib.dll", true);
				System.Environment.SetEnvironmentVariable("SYSTEMLIB_MODEL", "7");
				System.Environment.SetEnvironmentVariable("SYSTEMLIB_DEVICEID", "C0A5 10;00|42");
				try
				{
					var device = CommonDevice.Current;
					Assert.Equal("CasioMobileComputer", device.GetType().Name);
					Assert.Equal("IT600-C0A5100042", device.GetDeviceId());

					ScanEventArgs scan = null;
					device.Scanner.Scan += (sender, e) => scan = e;
					device.Scanner.TurnOn();
					IntPtr window = OBRStandInScan("4600000000003", 0x200);
					var message = System.Windows.Forms.Message.Create(window, 0x0930, (IntPtr)1, IntPtr.Zero);
					var control = System.Windows.Forms.Control.FromHandle(window);
					typeof(System.Windows.Forms.Control).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
						.Invoke(control, new object[] { message });

					Assert.Equal("4600000000003", scan.Barcode);
					Assert.Equal(BarcodeType.Code128, scan.BarcodeData.BarcodeType);
					Assert.True(scan.BarcodeData.Hardware);
				}
				finally
				{
					File.Delete("/Windows/SystemLib.dll");
					File.Delete("/Windows/OBReadLib.dll");
				}
			}
		}
	}
}
