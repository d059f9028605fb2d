extern alias client;
using Alnotor.Compact.Core.Zebra.EmdkX.TC25;
using Android.App;
using Android.Content;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;

namespace Enterprise.Tests
{
    /// <summary>
    /// 014's Zebra DataWedge scanner (Compact/Core/Zebra/EmdkX, Alnotor.Compact.Hardware): the profile's scan intent
    /// reaches the client's scan event with its decoder mapped to the client's type.
    /// </summary>
    public class ZebraDataWedgeTests
    {
        [Fact]
        public void DataWedgeScan_MapsTheDecoderAndTurnsOff() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").DataWedgeScan_MapsTheDecoderAndTurnsOff(); }

        /// <summary>Runs in the client's domain with the driver beside it (ClientDriverDomain).</summary>
        public class Runner : System.MarshalByRefObject
        {
            public void DataWedgeScan_MapsTheDecoderAndTurnsOff()
            {
                var scanner = new TC25ScannerDataWedge(Application.Context);
                string scanned = null;
                BarcodeType type = BarcodeType.EAN13;
                scanner.Scan += (sender, e) => { scanned = e.BarcodeData.BarcodeRaw; type = e.BarcodeData.BarcodeType; };
                System.Action<string, string> scan = (data, labelType) =>
                {
                    var broadcast = new Intent("com.alnotor.android.ZalvaVik.v3.DWMSDataCapture1.ACTION");
                    broadcast.PutExtra("com.symbol.datawedge.data_string", data);
                    broadcast.PutExtra("com.symbol.datawedge.label_type", labelType);
                    Application.Context.SendBroadcast(broadcast);
                };

                scan("0104607001234561", "decoder_gs1_databar_exp");
                Assert.Null(scanned);
                scanner.TurnOn();
                scan("0104607001234561", "decoder_gs1_databar_exp");
                Assert.Equal("0104607001234561", scanned);
                Assert.Equal(BarcodeType.GS1_DATABAR, type);
                Assert.False(scanner.IsTurnedOn);

                scanner.TurnOn();
                scan("4607001234561", "LABEL-TYPE-EAN13");
                Assert.Equal("4607001234561", scanned);
                Assert.Equal(BarcodeType.UNKNOWN, type);
                scanner.Dispose();
            }
        }
    }
}
