extern alias client;
using Alnotor.IntegrationsLib.SmartLite;
using Android.App;
using Android.Content;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;

namespace Enterprise.Tests
{
    /// <summary>
    /// 025's Atol Smart Lite scanner (Alnotor.IntegrationsLib) over the scanner service's broadcasts: with no service
    /// writing its settings file it takes the SE1800 engine; the decoding broadcast reaches Scan with the end characters
    /// trimmed and a GS1-128 symbology name as GS1-128, any other name as no type, and the scanner is off after the read.
    /// </summary>
    public class AtolSmartLiteScannerTests
    {
        [Fact]
        public void DecodingBroadcast_MapsGs1128_AndTurnsOff() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").DecodingBroadcast_MapsGs1128_AndTurnsOff(); }

        /// <summary>Runs in the client's domain (ClientDriverDomain).</summary>
        public class Runner : System.MarshalByRefObject
        {
            public void DecodingBroadcast_MapsGs1128_AndTurnsOff()
            {
                var scanner = new AtolSmartLiteScanner(Application.Context);
                string scanned = null;
                var type = BarcodeType.Code39;
                scanner.Scan += (sender, e) => { scanned = e.BarcodeData.BarcodeRaw; type = e.BarcodeData.BarcodeType; };
                System.Action<string, string> decode = (data, symbology) =>
                {
                    scanner.TurnOn();
                    var intent = new Intent("com.xcheng.scanner.action.BARCODE_DECODING_BROADCAST");
                    intent.PutExtra("EXTRA_BARCODE_DECODING_DATA", data);
                    intent.PutExtra("EXTRA_BARCODE_DECODING_SYMBOLE", symbology);
                    Application.Context.SendBroadcast(intent);
                    Assert.False(scanner.IsTurnedOn);
                };

                decode("0104607001234561\r\n", "GS1 128");
                Assert.Equal("0104607001234561", scanned);
                Assert.Equal(BarcodeType.EAN128, type);
                decode("ABC-1", "Code 39");
                Assert.Equal("ABC-1", scanned);
                Assert.Equal(BarcodeType.UNKNOWN_TYPE, type);
            }
        }
    }
}
