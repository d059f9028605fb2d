extern alias client;
using System;
using System.Runtime.InteropServices;
using System.Text;
using Alnotor;
using Microsoft.WindowsCE.Forms;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;
using CommonDevice = client::Alnotor.Warehouse.Compact.CommonDevice;
using ScanEventArgs = client::Alnotor.Barcoding.ScanEventArgs;

namespace Enterprise.Tests
{
	/// <summary>
	/// 110's CipherLab 9500 driver (Alnotor.Compact.Core.CipherLab9500) beside the client: CommonDevice takes it, its id is
	/// the serial number of the userial stand-in, and a read that the reader puts in its message queue and announces by
	/// its registered WM_DECODE broadcast (played here through the coredll stand-in) reaches the client's Scan event, a
	/// read of the RFID head as CipherLab_RFID.
	/// </summary>
	public class DriverCipherLab9500Tests
	{
		[Fact]
		public void CipherLab9500_IsTheDevice_WithItsSerial_AndItsQueuedReadReachesTheClient() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.CipherLab9500").CipherLab9500_IsTheDevice_WithItsSerial_AndItsQueuedReadReachesTheClient(); }

		/// <summary>Runs in the client's domain with the driver beside it (ClientDriverDomain).</summary>
		public class Runner : MarshalByRefObject
		{
			// The writer's side of the reader's queue; the queue and the message's id come from the client's own imports,
			// as the driver has them (the tests' assembly is shared by the domains, and its imports may be bound to another
			// domain's copy of the stand-in).
			[DllImport("coredll.dll")]
			static extern bool WriteMsgQueue(IntPtr queue, byte[] buffer, uint size, uint timeout, uint flags);

			public void CipherLab9500_IsTheDevice_WithItsSerial_AndItsQueuedReadReachesTheClient()
			{
				Environment.SetEnvironmentVariable("USERIAL_SERIAL", "9500 A12;34");
				var device = CommonDevice.Current;
				Assert.Equal("CipherLab9500MobileComputer", device.GetType().Name);
				Assert.Equal("CipherLab-9500-9500A1234", device.GetDeviceId());

				ScanEventArgs scan = null;
				device.Scan += (sender, e) => scan = e;
				device.TurnOnScanner();

				// The reader's DecodeData: the code type at 1, the length at 8, the code at 133 (4232 bytes as marshalled).
				var read = new byte[4232];
				read[1] = (byte)'U';
				BitConverter.GetBytes(16).CopyTo(read, 8);
				Encoding.ASCII.GetBytes("E200001D8914015A").CopyTo(read, 133);
				var options = new NativeMethods.MSGQUEUEOPTIONS { dwMaxMessages = 1, cbMaxMessage = (uint)read.Length };
				Assert.True(WriteMsgQueue(NativeMethods.CreateMsgQueue("CipherLabDataQueue", ref options), read, (uint)read.Length, 0, 0));
				MessageWindow.Broadcast((int)NativeMethods.RegisterWindowMessage("WM_DECODE"), IntPtr.Zero, IntPtr.Zero);

				Assert.Equal("E200001D8914015A", scan.Barcode);
				Assert.Equal(BarcodeType.CipherLab_RFID, scan.BarcodeData.BarcodeType);
				Assert.True(scan.BarcodeData.Hardware);
			}
		}
	}
}
