extern alias client;
using Alnotor.Compact.Hardware.Jalrilor;
using Android.App;
using Android.Content;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;

namespace Enterprise.Tests
{
    /// <summary>
    /// 014's Jalrilor HDMS scanner (Alnotor.Compact.Hardware) over the HDMS SDK stand-in: the scan engine's broadcast (the
    /// action and value extra the scanner sets on the engine) reaches Scan with the engine's symbology name mapped to the
    /// client's BarcodeType (an EAN-13 of 15 digits as EAN-13 with a two-digit add-on; "GS1-128 (UCC/EAN-128)" as GS1-128;
    /// a name the table lacks as the unknown type), and the scanner is off after each read.
    /// </summary>
    public class JalrilorHdmsScannerTests
    {
        [Fact]
        public void EngineBroadcast_MapsTheSymbologyName() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").EngineBroadcast_MapsTheSymbologyName(); }

        /// <summary>Runs in the client's domain (ClientDriverDomain).</summary>
        public class Runner : System.MarshalByRefObject
        {
            public void EngineBroadcast_MapsTheSymbologyName()
            {
                var scanner = new HdmsBarcodeScanner(Application.Context);
                string scanned = null;
                var type = BarcodeType.Code39;
                scanner.Scan += (sender, e) => { scanned = e.BarcodeData.BarcodeRaw; type = e.BarcodeData.BarcodeType; };
                System.Action<string, string> read = (code, symbology) =>
                {
                    scanner.TurnOn();
                    var intent = new Intent("SCAN_DATA_BARCODE");
                    intent.PutExtra("SCAN_DATA_BAROCDE_VALUE", code);
                    intent.PutExtra("scandata_symbology", symbology);
                    Application.Context.SendBroadcast(intent);
                    Assert.False(scanner.IsTurnedOn);
                };

                read("460700123456112", "EAN-13");
                Assert.Equal("460700123456112", scanned);
                Assert.Equal(BarcodeType.EAN13_2Supps, type);
                read("0104607001234561", "GS1-128 (UCC/EAN-128)");
                Assert.Equal(BarcodeType.EAN128, type);
                read("ABC", "Telepen");
                Assert.Equal(BarcodeType.UNKNOWN_TYPE, type);
            }
        }
    }
}
