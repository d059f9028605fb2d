extern alias client;
using System;
using System.Reflection;
using Alnotor.Compact.Hardware.Meferi;
using Android.App;
using Android.Content;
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
        public void CheckWayDT92Scanner_OpensAgainOnResume() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").CheckWayDT92Scanner_OpensAgainOnResume(); }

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

            public void CheckWayDT92Scanner_OpensAgainOnResume()
            {
                var scanner = (client::Alnotor.Barcoding.BarcodeScanner)Activator.CreateInstance(typeof(MeferiBarcodeScanner).Assembly
                    .GetType("Alnotor.Compact.Hardware.CheckWay.Scanners.CheckWayDT92_6603Scanner"), Application.Context);
                var opens = new Counter();
                Application.Context.RegisterReceiver(opens, new IntentFilter("com.jbservice.action.OPEN_SCAN"));
                scanner.TurnOn();
                Assert.Equal(1, opens.Count);
                // the client's activity paused and resumed
                foreach (var step in new[] { "OnPause", "OnResume" })
                    scanner.GetType().GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(scanner, null);

                Assert.Equal(2, opens.Count);
                Application.Context.UnregisterReceiver(opens);
                scanner.Dispose();
            }

            class Counter : BroadcastReceiver
            {
                public int Count;
                public override void OnReceive(Context context, Intent intent) => Count++;
            }
        }
    }
}
