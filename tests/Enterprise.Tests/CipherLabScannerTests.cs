extern alias client;
using Alnotor.Hardware.CipherLab;
using Android.App;
using Android.Content;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;

namespace Enterprise.Tests
{
    /// <summary>
    /// 014's CipherLab scanner (Alnotor/Hardware/CipherLab, Alnotor.Compact.Hardware) over the CipherLab reader SDK stand-in
    /// (Com.Talvavel.Barcode): the reader service's broadcast of a read reaches the RS50's scan event, a GS1-128 code
    /// (code type 85) as GS1-128 and any other code type as the unknown type; the reader is off after a read.
    /// </summary>
    public class CipherLabScannerTests
    {
        [Fact]
        public void ReaderServiceRead_MapsTheCodeTypeAndTurnsOff() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").ReaderServiceRead_MapsTheCodeTypeAndTurnsOff(); }

        /// <summary>Runs in the client's domain with the driver beside it (ClientDriverDomain).</summary>
        public class Runner : System.MarshalByRefObject
        {
            public void ReaderServiceRead_MapsTheCodeTypeAndTurnsOff()
            {
                var scanner = new CipherLabRS50MobileComputer(Application.Context).Scanner;
                string scanned = null;
                BarcodeType type = BarcodeType.EAN13;
                scanner.Scan += (sender, e) => { scanned = e.BarcodeData.BarcodeRaw; type = e.BarcodeData.BarcodeType; };
                System.Action<string, sbyte, string> read = (data, codeType, codeTypeName) =>
                {
                    // the reader service's extras (CipherLabReceiver)
                    var broadcast = new Intent(CipherLabScanner.Intent_PASS_TO_APP);
                    broadcast.PutExtra("Decoder_Data", data);
                    broadcast.PutExtra("Decoder_CodeType", codeType);
                    broadcast.PutExtra("Decoder_CodeType_String", codeTypeName);
                    Application.Context.SendBroadcast(broadcast);
                };

                scanner.TurnOn();
                read("0104607001234561", 85, "GS1-128");
                Assert.Equal("0104607001234561", scanned);
                Assert.Equal(BarcodeType.GS1_128, type);
                Assert.False(scanner.IsTurnedOn);

                scanner.TurnOn();
                read("4607001234561", 13, "EAN-13");
                Assert.Equal("4607001234561", scanned);
                Assert.Equal(BarcodeType.UNKNOWN_TYPE, type);
                scanner.Dispose();
            }
        }
    }
}
