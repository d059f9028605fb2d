extern alias client;
using Alnotor.Compact.Hardware.Atol.SmartTouch;
using Alnotor.Warehouse.Compact.Preferences;
using Android.App;
using Android.Content;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;

namespace Enterprise.Tests
{
    /// <summary>
    /// 014's Atol Smart Touch scanner (Alnotor.Compact.Hardware): the ScanWedge application's broadcast reaches the client's
    /// scan event with its code, of the unknown type (the broadcast names none); a broadcast without data is no scan.
    /// </summary>
    public class AtolSmartTouchScannerTests
    {
        [Fact]
        public void ScanWedgeBroadcast_ReachesScanOfUnknownType() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").ScanWedgeBroadcast_ReachesScanOfUnknownType(); }

        /// <summary>Runs in the client's domain with the driver beside it (ClientDriverDomain).</summary>
        public class Runner : System.MarshalByRefObject
        {
            public void ScanWedgeBroadcast_ReachesScanOfUnknownType()
            {
                // past the first run (its notice is a dialog)
                PreferenceUtils.Instance.IsFirstRun = false;
                var scanner = new AtolSmartTouchMobileComputer(Application.Context).Scanner;
                string scanned = null;
                BarcodeType type = BarcodeType.EAN13;
                scanner.Scan += (sender, e) => { scanned = e.BarcodeData.BarcodeRaw; type = e.BarcodeData.BarcodeType; };
                scanner.TurnOn();
                System.Action<string> scan = data =>
                {
                    var broadcast = new Intent("DATA_SCAN");
                    broadcast.PutExtra("com.hht.emdk.datawedge.data_length", data.Length);
                    broadcast.PutExtra("com.hht.emdk.datawedge.data_string", data);
                    Application.Context.SendBroadcast(broadcast);
                };

                scan("");
                Assert.Null(scanned);
                scan("4607001234561");
                Assert.Equal("4607001234561", scanned);
                Assert.Equal(BarcodeType.UNKNOWN_TYPE, type);
                scanner.Dispose();
            }
        }
    }
}
