extern alias client;
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;
using CommonDevice = client::Alnotor.Warehouse.Compact.CommonDevice;
using FormControl = client::Alnotor.CompactForms.FormControl;
using ScanEventArgs = client::Alnotor.Barcoding.ScanEventArgs;

namespace Enterprise.Tests
{
	/// <summary>
	/// 080's Proton PMC-1200 driver (Alnotor.Compact.Core.Proton, over the MB_Barcode2D stand-in) and 127's PMC-1100
	/// (Alnotor.Compact.Core.Proton.PMC1100, over MB_Barcode1D), each beside the client with the MB_CommonAPI and iphlpapi
	/// stand-ins: CommonDevice takes it, its id is the WLAN adapter's address, and with the scanner on the scan key starts
	/// the scanner, whose read, posted to the driver's window, reaches the client's Scan event, its GS1-128 as GS1128.
	/// </summary>
	public class ProtonDriverTests
	{
		[Theory]
		[InlineData("Alnotor.Compact.Core.Proton", "PMC1200MobileComputer", "PROTONIMG-001A2B3C4D5E0000")]
		[InlineData("Alnotor.Compact.Core.Proton.PMC1100", "PMC1100MobileComputer", "PROTON-001A2B3C4D5E0000")]
		public void Proton_IsTheDevice_WithItsWlanAddress_AndTheScanKeysReadReachesTheClient(string driver, string device, string id) { ClientDriverDomain.Get<Runner>(driver).Proton_IsTheDevice_WithItsWlanAddress_AndTheScanKeysReadReachesTheClient(device, id); }

		/// <summary>Runs in the client's domain with the driver beside it (ClientDriverDomain).</summary>
		public class Runner : MarshalByRefObject
		{
			[DllImport("MB_Barcode2D.dll", EntryPoint = "MBStandInScan")]
			static extern IntPtr ImagerStandInScan();

			[DllImport("MB_Barcode1D.dll", EntryPoint = "MBStandInScan")]
			static extern IntPtr ScannerStandInScan();

			public void Proton_IsTheDevice_WithItsWlanAddress_AndTheScanKeysReadReachesTheClient(string deviceClass, string id)
			{
				Func<IntPtr> MBStandInScan = deviceClass == "PMC1100MobileComputer" ? (Func<IntPtr>)ScannerStandInScan : ImagerStandInScan;
				Environment.SetEnvironmentVariable("IPHLPAPI_ADAPTER", "WLAN1=001A2B3C4D5E");
				try
				{
					var device = CommonDevice.Current;
					Assert.Equal(deviceClass, device.GetType().Name);
					// The adapter's 8 address bytes, the last two unused.
					Assert.Equal(id, device.GetDeviceId());

					ScanEventArgs scan = null;
					device.Scan += (sender, e) => scan = e;
					var scanKey = new KeyEventArgs((Keys)0xD0);
					FormControl.RaiseGlobalKeyDown(null, scanKey);
					Assert.Equal(IntPtr.Zero, MBStandInScan());
					device.TurnOnScanner();
					FormControl.RaiseGlobalKeyDown(null, scanKey);
					IntPtr window = MBStandInScan();
					Assert.NotEqual(IntPtr.Zero, window);

					// The scanner posts its read (MB_MSG_DATA_FROM_IMAG, 127's WM_MB_BarcodeApp_Read): its type number and
					// the code as a Unicode string.
					var ean128 = (int)Enum.Parse(device.GetType().GetNestedType("BarcodeTypes", BindingFlags.NonPublic), "TYPE_EAN128");
					IntPtr code = Marshal.StringToHGlobalUni("0104600000000003");
					try
					{
						typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic)
							.Invoke(Control.FromHandle(window), new object[] { Message.Create(window, 0x464, (IntPtr)ean128, code) });
					}
					finally
					{
						Marshal.FreeHGlobal(code);
					}
					Assert.Equal("0104600000000003", scan.Barcode);
					Assert.Equal(BarcodeType.GS1128, scan.BarcodeData.BarcodeType);

					FormControl.RaiseGlobalKeyUp(null, scanKey);
					Assert.Equal(IntPtr.Zero, MBStandInScan());
				}
				finally
				{
					Environment.SetEnvironmentVariable("IPHLPAPI_ADAPTER", null);
				}
			}
		}
	}
}
