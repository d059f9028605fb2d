extern alias client;
using System;
using System.Threading;
using Alnotor.IntegrationsLib.Amber;
using Android.App;
using Android.Hardware.Usb;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// 025's Amber EM0x price checker (Alnotor.IntegrationsLib) over the Mono.Android stand-in's USB host: its scanner is
    /// the USB HID scanner of the commutator named "WCM HID POS", and Amber's message algorithm joins the payloads of the
    /// reports (each its length in byte 1, its bytes from byte 5) into one code, the carriage return dropped.
    /// </summary>
    public class AmberKioskTests
    {
        [Fact]
        public void CommutatorReports_ReachScanAsOneCode() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").CommutatorReports_ReachScanAsOneCode(); }

        /// <summary>Runs in the client's domain (ClientDriverDomain).</summary>
        public class Runner : MarshalByRefObject
        {
            public void CommutatorReports_ReachScanAsOneCode()
            {
                var endpoint = new UsbEndpoint(64);
                var device = new UsbDevice(AmberUsbCommutatorConfiguration.AMBER_PRODUCT_NAME, "EM01-7", new UsbInterface(endpoint));
                UsbManager.Attach(device);
                var computer = new AMBER_EM0xMobileComputer(Application.Context);
                string scanned = null;
                var done = new ManualResetEvent(false);
                computer.Scanner.Scan += (sender, e) => { scanned = e.BarcodeData.BarcodeRaw; done.Set(); };
                computer.Scanner.TurnOn();
                endpoint.Send(new byte[] { 0, 4, 0, 0, 0, (byte)'4', (byte)'6', (byte)'0', (byte)'7' },
                    new byte[] { 0, 4, 0, 0, 0, (byte)'0', (byte)'0', (byte)'1', (byte)'\r' });

                UsbManager.Detach(device);
                Assert.True(done.WaitOne(5000));
                Assert.Equal("4607001", scanned);
            }
        }
    }
}
