extern alias client;
using System;
using Alnotor;
using Microsoft.WindowsCE.Forms;
using Xunit;
using CommonDevice = client::Alnotor.Warehouse.Compact.CommonDevice;
using ScanEventArgs = client::Alnotor.Barcoding.ScanEventArgs;

namespace Enterprise.Tests
{
	/// <summary>
	/// 152's CipherLab CP30/CP50 driver (Alnotor.Compact.Core.CipherLab.CP30) beside the client, over the SystemMobile.dll,
	/// coredll.dll and CipherLab SDK stand-ins: on a CP50 CommonDevice takes it, its id joins the model, the platform's
	/// device id and the read-only serial, and a read announced by the WM_DECODEDATA broadcast reaches the client's Scan
	/// event; on another model the driver refuses and the client keeps its default device.
	/// </summary>
	public class CipherLabCP30DriverTests
	{
		[Fact]
		public void CP50_IsTheDevice_WithItsId_AndItsReadReachesTheClient_AnotherModelIsRefused() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.CipherLab.CP30").CP50_IsTheDevice_WithItsId_AndItsReadReachesTheClient_AnotherModelIsRefused(); }

		/// <summary>Runs in the client's domain with the driver beside it (ClientDriverDomain).</summary>
		public class Runner : MarshalByRefObject
		{
			public void CP50_IsTheDevice_WithItsId_AndItsReadReachesTheClient_AnotherModelIsRefused()
			{
				Environment.SetEnvironmentVariable("CIPHERLAB_DEVDESC", "CP50");
				Environment.SetEnvironmentVariable("CIPHERLAB_SERIAL", "W1");
				Environment.SetEnvironmentVariable("CIPHERLAB_SERIAL_RO", "R1");
				Environment.SetEnvironmentVariable("COREDLL_PRESETID", "AB");
				Environment.SetEnvironmentVariable("COREDLL_PLATFORMID", "12");
				try
				{
					var device = CommonDevice.Current;
					Assert.Equal("CP30MobileComputer", device.GetType().Name);
					// The platform id's UTF-16 bytes as hex, its trailing zeros cut.
					Assert.Equal("CP50-410042000000310032-R1", device.GetDeviceId());

					ScanEventArgs scan = null;
					device.Scan += (sender, e) => scan = e;
					device.TurnOnScanner();
					Reader.ReaderEngineAPI.DecodeData = "4607001234567";
					MessageWindow.Broadcast((int)NativeMethods.RegisterWindowMessage("WM_DECODEDATA"), (IntPtr)7, IntPtr.Zero);
					Assert.Equal("4607001234567", scan.Barcode);

					CommonDevice.DisposeAll();
					Environment.SetEnvironmentVariable("CIPHERLAB_DEVDESC", "CP30");
					Assert.Equal("MobileComputer", CommonDevice.Current.GetType().Name);
				}
				finally
				{
					foreach (string name in new[] { "CIPHERLAB_DEVDESC", "CIPHERLAB_SERIAL", "CIPHERLAB_SERIAL_RO", "COREDLL_PRESETID", "COREDLL_PLATFORMID" })
						Environment.SetEnvironmentVariable(name, null);
				}
			}
		}
	}
}
