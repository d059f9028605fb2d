extern alias client;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;
using CommonDevice = client::Alnotor.Warehouse.Compact.CommonDevice;
using ScanEventArgs = client::Alnotor.Barcoding.ScanEventArgs;

namespace Enterprise.Tests
{
	/// <summary>
	/// The Point Mobile driver (105, Alnotor.Compact.Core.PointMobile.dll) beside the client, over the DeviceApi and
	/// PM_DecodeApi stand-ins: the client takes it as its device, whose id is the model and the terminal's serial number,
	/// its scanner is switched on through the engine library, and a read of the engine, announced by its WM_DECODE_DONE
	/// (played here as a post to the message windows), reaches the client's Scan event, type 24 as UPCE.
	/// </summary>
	public class PointMobileDriverTests
	{
		[Fact]
		public void PM260_IsTheDevice_WithTheSerialAsId_AndItsReadReachesTheClient() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.PointMobile").PM260_IsTheDevice_WithTheSerialAsId_AndItsReadReachesTheClient(); }

		/// <summary>Runs in the client's domain with the Point Mobile driver beside it (ClientDriverDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			[System.Runtime.InteropServices.DllImport("PM_DecodeApi.dll")]
			static extern void PMStandInDecode(string value, uint type);

			public void PM260_IsTheDevice_WithTheSerialAsId_AndItsReadReachesTheClient()
			{
				DeviceApi.CDeviceApi.SerialNumber = "PM26012345";
				var device = CommonDevice.Current;
				Assert.Equal("Alnotor.Warehouse.Compact.PM260MobileComputer", device.GetType().FullName);
				Assert.Equal("PM260-PM26012345", device.GetDeviceId());
				device.TurnOnScanner();
				Assert.True(device.Scanner.IsTurnedOn);

				ScanEventArgs scan = null;
				device.Scan += (sender, e) => scan = e;
				PMStandInDecode("01234565", 24);
				Microsoft.WindowsCE.Forms.MessageWindow.Broadcast(31607, System.IntPtr.Zero, System.IntPtr.Zero);
				ClientJobsTests.Runner.WaitFor(() => scan != null);
				Assert.Equal("01234565", scan.Barcode);
				Assert.Equal(BarcodeType.UPCE, scan.BarcodeData.BarcodeType);
			}
		}
	}
}
