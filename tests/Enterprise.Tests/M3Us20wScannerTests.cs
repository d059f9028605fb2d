extern alias client;
using Alnotor.Compact.Core.M3;
using Android.App;
using Android.Content;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;

namespace Enterprise.Tests
{
    /// <summary>
    /// 014's M3 US20W intent scanner (Alnotor.Compact.Hardware, another version than 025's M3 drivers): with no startup
    /// service answering, its serial is unknown; while on, the scanner service's barcode broadcast reaches Scan with the
    /// trailing CR/LF and spaces trimmed, of the unknown type, and the scanner is off after it; while off, nothing.
    /// </summary>
    public class M3Us20wScannerTests
    {
        [Fact]
        public void BarcodeBroadcast_ReachesScanTrimmed_OnlyWhileOn() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").BarcodeBroadcast_ReachesScanTrimmed_OnlyWhileOn(); }

        /// <summary>Runs in the client's domain (ClientDriverDomain).</summary>
        public class Runner : System.MarshalByRefObject
        {
            public void BarcodeBroadcast_ReachesScanTrimmed_OnlyWhileOn()
            {
                var scanner = new M3us20wIntentScaner(Application.Context);
                Assert.Equal("Unknown", scanner.GetDeviceSerial());
                string scanned = null;
                var type = BarcodeType.Code39;
                scanner.Scan += (sender, e) => { scanned = e.BarcodeData.BarcodeRaw; type = e.BarcodeData.BarcodeType; };
                System.Action<string> read = code =>
                {
                    var intent = new Intent(M3Scanner.InternalConst.SCANNER_ACTION_BARCODE);
                    intent.PutExtra(M3Scanner.InternalConst.SCANNER_EXTRA_BARCODE_DATA, code);
                    intent.PutExtra(M3Scanner.InternalConst.SCANNER_EXTRA_BARCODE_CODE_TYPE, "EAN-13");
                    Application.Context.SendBroadcast(intent);
                };

                read("4607001234561\r\n");
                Assert.Null(scanned);
                scanner.TurnOn();
                read("4607001234561 \r\n");
                Assert.Equal("4607001234561", scanned);
                Assert.Equal(BarcodeType.UNKNOWN_TYPE, type);
                Assert.False(scanner.IsTurnedOn);
            }
        }
    }
}
