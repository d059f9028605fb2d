extern alias client;
using System;
using System.Threading;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Core.DeviceDependency.USB;
using Android.App;
using Android.Content.PM;
using Android.Hardware.Usb;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// 140's Android device files (Alnotor.Compact.Android) over the Mono.Android stand-in: the USB HID scanner reads the
    /// reports of the device its configuration names and hands the code they carry to the scan event; a scanner whose
    /// device is not attached opens nothing and takes no code. The orientation listener snaps a sensor angle to the
    /// nearest quarter turn.
    /// </summary>
    public class AndroidClientDeviceTests
    {
        [Fact]
        public void UsbScanner_ReportsOfItsDevice_ReachScan() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").UsbScanner_ReportsOfItsDevice_ReachScan(); }

        [Fact]
        public void UsbScanner_DeviceNotAttached_TakesNoCode() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").UsbScanner_DeviceNotAttached_TakesNoCode(); }

        /// <summary>A disposed scanner closes its connection: a report the device sends afterwards is left for the next reader.</summary>
        [Fact]
        public void UsbScanner_Disposed_ReadsNoMoreFromTheDevice() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").UsbScanner_Disposed_ReadsNoMoreFromTheDevice(); }

        [Fact]
        public void OrientationListener_SnapsToTheNearestQuarterTurn()
        {
            var seen = new System.Collections.Generic.List<ScreenOrientation>();
            var listener = new MyOrientationEventListener(Application.Context, seen.Add);
            foreach (int angle in new[] { 44, 46, 181, 300, 350, -1 })
                listener.OnOrientationChanged(angle);
            Assert.Equal("Portrait ReverseLandscape ReversePortrait Landscape Portrait Unspecified", string.Join(" ", seen));
        }

        /// <summary>A scanner's USB configuration (as the kiosk computers give one): the device by its product name,
        /// its first interface, the first endpoint read; no protocol switch.</summary>
        class ProductConfiguration : IUsbCommutatorConfiguration
        {
            readonly string product;
            public ProductConfiguration(string product) { this.product = product; }
            public bool IsRequiredDevice(UsbDevice usbDevice) => usbDevice.ProductName == product;
            public bool IsRequiredInterface(UsbInterface @interface) => true;
            public bool IsRequiredResponseForChangeInterface(int response) => true;
            public UsbInterfaceEndPoints GetRequiredInterfaceEndPoints(UsbInterface @interface) => new UsbInterfaceEndPoints(@interface.GetEndpoint(0), null);
            public client::Alnotor.Warehouse.Compact.Core.DeviceDependency.USB.UsbControlTransferData? ToggleProtocolInterface(bool toggle, int index) => null;
        }

        /// <summary>Runs in the client's domain (ClientDriverDomain).</summary>
        public class Runner : MarshalByRefObject
        {
            public void UsbScanner_ReportsOfItsDevice_ReachScan()
            {
                var endpoint = new UsbEndpoint(64);
                var device = new UsbDevice("HID POS", "SN-0042", new UsbInterface(endpoint));
                UsbManager.Attach(device);
                var scanner = new DefaultUsbScanner(Application.Context, new ProductConfiguration("HID POS"));
                string scanned = null;
                var done = new ManualResetEvent(false);
                scanner.Scan += (sender, e) => { scanned = e.BarcodeData.BarcodeRaw; done.Set(); };
                scanner.TurnOn();
                endpoint.Send(new byte[] { 0x02, 3, (byte)'A', (byte)'B', (byte)'C' }, new byte[] { 0x02, 2, (byte)'1', (byte)'2' });

                UsbManager.Detach(device);
                Assert.True(done.WaitOne(5000));
                Assert.Equal("ABC12", scanned);
                Assert.Equal("SN-0042", scanner.Serial);
            }

            public void UsbScanner_Disposed_ReadsNoMoreFromTheDevice()
            {
                var endpoint = new UsbEndpoint(64);
                var device = new UsbDevice("Kiosk HID", "SN-0043", new UsbInterface(endpoint));
                UsbManager.Attach(device);
                try
                {
                    new DefaultUsbScanner(Application.Context, new ProductConfiguration("Kiosk HID")).Dispose();
                    Thread.Sleep(300);
                    endpoint.Send(new byte[] { 0x02, 2, (byte)'7', (byte)'8' });
                    Thread.Sleep(300);

                    var next = new UsbCommutator(Application.Context, new ProductConfiguration("Kiosk HID"));
                    string scanned = null;
                    var done = new ManualResetEvent(false);
                    next.OnRecieved += reports => { scanned = DefaultUsbScanner.UsbProtocolDefaultAlgorithm(reports); done.Set(); };
                    Assert.Equal(UsbError.NoError, next.OpenUsbConnection().StatusError);
                    next.StartReadDataFromConnection();
                    Assert.True(done.WaitOne(5000));
                    Assert.Equal("78", scanned);
                }
                finally
                {
                    UsbManager.Detach(device);
                }
            }

            public void UsbScanner_DeviceNotAttached_TakesNoCode()
            {
                var other = new UsbEndpoint(64);
                UsbManager.Attach(new UsbDevice("Label printer", "SN-7", new UsbInterface(other)));
                var scanner = new DefaultUsbScanner(Application.Context, new ProductConfiguration("Kiosk scanner"));
                bool scanned = false;
                scanner.Scan += (sender, e) => scanned = true;
                scanner.TurnOn();
                other.Send(new byte[] { 0x02, 1, (byte)'9' });

                Thread.Sleep(500);
                Assert.False(scanned);
                Assert.Null(scanner.Serial);
            }
        }
    }
}
