extern alias client;
using Alnotor.IntegrationsLib.Atol.AtolSmartF20;
using Android.App;
using Android.Content;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;

namespace Enterprise.Tests
{
    /// <summary>
    /// 025's Atol Smart F20 scanner (Alnotor.IntegrationsLib) over the scan service's device (the Android.Device stand-in's
    /// ScanDevice): a read broadcast ("scan.rcv.message") is dropped while the scanner is off; on, its bytes reach Scan with
    /// the type byte mapped (73 GS1-128, an unlisted byte no type), and the scanner is off after the read.
    /// </summary>
    public class AtolSmartF20ScannerTests
    {
        [Fact]
        public void ReadBroadcast_MapsTheTypeByte_OnlyWhileOn() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").ReadBroadcast_MapsTheTypeByte_OnlyWhileOn(); }

        /// <summary>Runs in the client's domain (ClientDriverDomain).</summary>
        public class Runner : System.MarshalByRefObject
        {
            public void ReadBroadcast_MapsTheTypeByte_OnlyWhileOn()
            {
                // the first start's notice (a message box) is taken as shown
                Alnotor.Warehouse.Compact.Preferences.PreferenceUtils.Instance.IsFirstRun = false;
                var scanner = new AtolSmartF20BarcodeScanner(Application.Context);
                string scanned = null;
                var type = BarcodeType.Code39;
                scanner.Scan += (sender, e) => { scanned = e.BarcodeData.BarcodeRaw; type = e.BarcodeData.BarcodeType; };
                System.Action<string, sbyte> read = (code, typeByte) =>
                {
                    var intent = new Intent("scan.rcv.message");
                    intent.PutExtra("barocode", System.Text.Encoding.Default.GetBytes(code));
                    intent.PutExtra("barcodeType", typeByte);
                    Application.Context.SendBroadcast(intent);
                };

                read("0104607001234561", 73);
                Assert.Null(scanned);
                scanner.TurnOn();
                read("0104607001234561", 73);
                Assert.Equal("0104607001234561", scanned);
                Assert.Equal(BarcodeType.EAN128, type);
                Assert.False(scanner.IsTurnedOn);
                scanner.TurnOn();
                read("ABC-1", 1);
                Assert.Equal(BarcodeType.UNKNOWN_TYPE, type);
            }
        }
    }
}
