extern alias client;
using System;
using System.Threading;
using Alnotor.IntegrationsLib.Mertech;
using Alnotor.Warehouse.Compact.Core.DeviceDependency.USB;
using Alnotor.Warehouse.Compact.Preferences;
using Android.App;
using Android.Hardware.Usb;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// 025's Gronet PTL2 WC432 / Mertech P8 kiosk computer (Alnotor.IntegrationsLib) over the Mono.Android stand-in's USB
    /// host: with the Gronet commutator attached (TMS, HIDPOS, 0x26f1:0x8803) it is the Gronet, whose scanner reads the
    /// commutator's reports; without it, it is the Mertech P8, whose scanner is the keyboard's (no USB scanner).
    /// </summary>
    public class GronetKioskTests
    {
        [Fact]
        public void GronetCommutator_MakesTheKioskReadItsReports() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").GronetCommutator_MakesTheKioskReadItsReports(); }

        /// <summary>Runs in the client's domain (ClientDriverDomain).</summary>
        public class Runner : MarshalByRefObject
        {
            public void GronetCommutator_MakesTheKioskReadItsReports()
            {
                // past the first run (the Gronet's set-up notice is a message box)
                PreferenceUtils.Instance.IsFirstRun = false;
                Assert.IsNotType<DefaultUsbScanner>(new GronetPTL2WC432_MertechP8_MobileComputer(Application.Context).Scanner);

                var endpoint = new UsbEndpoint(64);
                var device = new UsbDevice("HIDPOS", "PTL2-9", new UsbInterface(endpoint)) { ManufacturerName = "TMS", ProductId = 0x8803, VendorId = 0x26f1 };
                UsbManager.Attach(device);
                var scanner = new GronetPTL2WC432_MertechP8_MobileComputer(Application.Context).Scanner;
                string scanned = null;
                var done = new ManualResetEvent(false);
                scanner.Scan += (sender, e) => { scanned = e.BarcodeData.BarcodeRaw; done.Set(); };
                scanner.TurnOn();
                endpoint.Send(new byte[] { 0x02, 4, (byte)'4', (byte)'6', (byte)'0', (byte)'7' });

                UsbManager.Detach(device);
                Assert.True(done.WaitOne(5000));
                Assert.Equal("4607", scanned);
            }
        }
    }
}
