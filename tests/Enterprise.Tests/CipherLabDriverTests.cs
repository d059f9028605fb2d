extern alias client;
using System;
using System.IO;
using Alnotor;
using Microsoft.WindowsCE.Forms;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;
using CommonDevice = client::Alnotor.Warehouse.Compact.CommonDevice;
using ScanEventArgs = client::Alnotor.Barcoding.ScanEventArgs;

namespace Enterprise.Tests
{
	/// <summary>
	/// 072's CipherLab 9300 driver (Alnotor.Compact.Core.CipherLab) beside the client, over the 9300CE_SYS.dll and CipherLab
	/// SDK stand-ins: CommonDevice takes it, its id is the device description and serial numbers GetSysInfo gives, and a
	/// read the reader engine holds, announced by its registered WM_DECODEDATA broadcast, reaches the client's Scan event
	/// with its code-type prefix mapped.
	/// </summary>
	public class CipherLabDriverTests
	{
		[Fact]
		public void CipherLab9300_IsTheDevice_WithItsSerials_AndItsReadReachesTheClient() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.CipherLab").CipherLab9300_IsTheDevice_WithItsSerials_AndItsReadReachesTheClient(); }

		/// <summary>Runs in the client's domain with the driver beside it (ClientDriverDomain).</summary>
		public class Runner : MarshalByRefObject
		{
			public void CipherLab9300_IsTheDevice_WithItsSerials_AndItsReadReachesTheClient()
			{
				// The terminal's system library in its \Windows folder, where the driver looks for it.
				Directory.CreateDirectory("/Windows");
				File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lib9300CE_SYS.so"), "/Windows/9300CE_SYS.dll", true);
				Environment.SetEnvironmentVariable("CIPHERLAB_DEVDESC", "9300");
				Environment.SetEnvironmentVariable("CIPHERLAB_SERIAL", "A1");
				Environment.SetEnvironmentVariable("CIPHERLAB_SERIAL_PCBA", "B2");
				Environment.SetEnvironmentVariable("CIPHERLAB_SERIAL_RO", "A1");
				try
				{
					var device = CommonDevice.Current;
					Assert.Equal("CipherLabMobileComputer", device.GetType().Name);
					Assert.Equal("9300-A1-B2", device.GetDeviceId());

					ScanEventArgs scan = null;
					device.Scan += (sender, e) => scan = e;
					device.TurnOnScanner();
					Reader.ReaderEngineAPI.DecodeData = "U12345670";
					MessageWindow.Broadcast((int)NativeMethods.RegisterWindowMessage("WM_DECODEDATA"), (IntPtr)7, IntPtr.Zero);

					Assert.Equal("12345670", scan.Barcode);
					Assert.Equal(BarcodeType.Straight2of5_Industrial, scan.BarcodeData.BarcodeType);
				}
				finally
				{
					File.Delete("/Windows/9300CE_SYS.dll");
				}
			}
		}
	}
}
