extern alias client;
using System;
using Alnotor.Compact.Hardware.CheckWay.MobileComputers;
using Alnotor.Compact.Hardware.Meferi;
using Android.App;
using Android.Content;
using Android.Serialport;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;

namespace Enterprise.Tests
{
    /// <summary>
    /// 014's scanner families over their vendor SDK stand-ins (Alnotor.Compact.Hardware): a read reaches the device's scan
    /// event with the code and the type the driver maps the vendor's symbology to; a symbology it does not know maps as
    /// the driver says.
    /// </summary>
    public class HardwareSdkScannerTests
    {
        [Fact]
        public void MeferiScanner_MapsTheEngineSymbology() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").MeferiScanner_MapsTheEngineSymbology(); }

        [Fact]
        public void CheckWayDT92Scanner_TakesTheServiceScan() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").CheckWayDT92Scanner_TakesTheServiceScan(); }

        [Fact]
        public void CheckWayID1101Scanner_ReadsTheSerialEngine() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").CheckWayID1101Scanner_ReadsTheSerialEngine(); }

        /// <summary>Runs in the client's domain with the driver beside it (ClientDriverDomain).</summary>
        public class Runner : MarshalByRefObject
        {
            public void MeferiScanner_MapsTheEngineSymbology()
            {
                var device = new DefaultMeferiMobileComputer(Application.Context);
                string scanned = null;
                BarcodeType type = BarcodeType.Code128;
                device.Scan += (sender, e) => { scanned = e.BarcodeData.BarcodeRaw; type = e.BarcodeData.BarcodeType; };
                device.TurnOnScanner();
                Func<string, BarcodeType> scan = symbology =>
                {
                    var broadcast = new Intent(MeferiScanBarcodeReceiver.INTENT_NAME);
                    broadcast.PutExtra("data", "4607001234561");
                    broadcast.PutExtra("type", symbology);
                    Application.Context.SendBroadcast(broadcast);
                    return type;
                };

                Assert.Equal(BarcodeType.EAN13, scan("EAN13"));
                Assert.Equal("4607001234561", scanned);
                Assert.Equal((BarcodeType)(-1), scan("HANXIN"));
                device.Dispose();
            }

            public void CheckWayDT92Scanner_TakesTheServiceScan()
            {
                // the scanner class is internal: its computer creates it (the computer is not built, see README)
                var scanner = (client::Alnotor.Barcoding.BarcodeScanner)Activator.CreateInstance(typeof(MeferiBarcodeScanner).Assembly
                    .GetType("Alnotor.Compact.Hardware.CheckWay.Scanners.CheckWayDT92_6603Scanner"), Application.Context);
                string scanned = null;
                BarcodeType type = BarcodeType.Code128;
                scanner.Scan += (sender, e) => { scanned = e.BarcodeData.BarcodeRaw; type = e.BarcodeData.BarcodeType; };
                scanner.TurnOn();
                var broadcast = new Intent("com.jbservice.action.GET_SCANDATA");
                broadcast.PutExtra("data", "4607001234561");
                Application.Context.SendBroadcast(broadcast);

                Assert.Equal("4607001234561", scanned);
                Assert.Equal((BarcodeType)(-1), type);
                scanner.Dispose();
            }

            public void CheckWayID1101Scanner_ReadsTheSerialEngine()
            {
                var device = new CheckWayID1101MobileComputer(Application.Context);
                try
                {
                    var scanned = new System.Collections.Concurrent.BlockingCollection<Tuple<string, BarcodeType>>();
                    device.Scan += (sender, e) => scanned.Add(Tuple.Create(e.BarcodeData.BarcodeRaw, e.BarcodeData.BarcodeType));
                    Assert.False(device.Scanner.IsTurnedOn);
                    // the port the scanner's driver opened (the device's scan engine line)
                    var port = SerialPort.Last;
                    // the engine's line while the scanner is off: the driver drops it
                    port.Receive(System.Text.Encoding.ASCII.GetBytes("4600000000000\r"));
                    Assert.False(scanned.TryTake(out _, 1000));

                    device.TurnOnScanner();
                    port.Receive(System.Text.Encoding.ASCII.GetBytes("4607001234561\r\n"));
                    Assert.True(scanned.TryTake(out var scan, 20000));
                    Assert.Equal("4607001234561", scan.Item1);
                    Assert.Equal((BarcodeType)(-1), scan.Item2);
                }
                finally
                {
                    device.Dispose();
                }
            }
        }
    }
}
