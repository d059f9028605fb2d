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
	/// 080's Proton PMC-1200 driver (Alnotor.Compact.Core.Proton) beside the client, over the MB_Barcode2D, MB_CommonAPI
	/// and iphlpapi stand-ins: CommonDevice takes it, its id is the WLAN adapter's address, and with the scanner on the
	/// scan key starts the imager, whose read, posted to the driver's window, reaches the client's Scan event, its
	/// GS1-128 as GS1128.
	/// </summary>
	public class ProtonDriverTests
	{
		[Fact]
		public void PMC1200_IsTheDevice_WithItsWlanAddress_AndTheScanKeysReadReachesTheClient() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Proton").PMC1200_IsTheDevice_WithItsWlanAddress_AndTheScanKeysReadReachesTheClient(); }

		/// <summary>Runs in the client's domain with the driver beside it (ClientDriverDomain).</summary>
		public class Runner : MarshalByRefObject
		{
			[DllImport("MB_Barcode2D.dll")]
			static extern IntPtr MBStandInScan();

			public void PMC1200_IsTheDevice_WithItsWlanAddress_AndTheScanKeysReadReachesTheClient()
			{
				Environment.SetEnvironmentVariable("IPHLPAPI_ADAPTER", "WLAN1=001A2B3C4D5E");
				try
				{
					var device = CommonDevice.Current;
					Assert.Equal("PMC1200MobileComputer", device.GetType().Name);
					// The adapter's 8 address bytes, the last two unused.
					Assert.Equal("PROTONIMG-001A2B3C4D5E0000", device.GetDeviceId());

					ScanEventArgs scan = null;
					device.Scan += (sender, e) => scan = e;
					var scanKey = new KeyEventArgs((Keys)0xD0);
					FormControl.RaiseGlobalKeyDown(null, scanKey);
					Assert.Equal(IntPtr.Zero, MBStandInScan());
					device.TurnOnScanner();
					FormControl.RaiseGlobalKeyDown(null, scanKey);
					IntPtr window = MBStandInScan();
					Assert.NotEqual(IntPtr.Zero, window);

					// The imager posts MB_MSG_DATA_FROM_IMAG: its type number and the code as a Unicode string.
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
