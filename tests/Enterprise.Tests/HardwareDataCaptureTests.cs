extern alias client;
using System;
using Alnotor.Compact.Hardware.Zebra.WT6000;
using Android.App;
using Android.Content;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;

namespace Enterprise.Tests
{
    /// <summary>
    /// More of 014's scanner families over the client (Alnotor.Compact.Hardware): the vendor's scan broadcast or service
    /// callback reaches the client's scan event with the code and the type the driver maps the vendor's symbology to.
    /// </summary>
    public class HardwareDataCaptureTests
    {
        [Fact]
        public void ZebraDataWedgeScanner_MapsTheLabelType() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").ZebraDataWedgeScanner_MapsTheLabelType(); }

        /// <summary>Runs in the client's domain with the driver beside it (ClientDriverDomain).</summary>
        public class Runner : MarshalByRefObject
        {
            public void ZebraDataWedgeScanner_MapsTheLabelType()
            {
                var scanner = new WT6000Scanner(Application.Context);
                string scanned = null;
                BarcodeType type = BarcodeType.Unknown;
                scanner.Scan += (sender, e) => { scanned = e.BarcodeData.BarcodeRaw; type = e.BarcodeData.BarcodeType; };
                scanner.TurnOn();
                Func<string, BarcodeType> scan = labelType =>
                {
                    var broadcast = new Intent("com.alnotor.android.ZalvaVik.v3.DWMSDataCapture1.ACTION");
                    broadcast.PutExtra("com.symbol.datawedge.data_string", "0104607001234561");
                    broadcast.PutExtra("com.symbol.datawedge.label_type", labelType);
                    Application.Context.SendBroadcast(broadcast);
                    return type;
                };

                Assert.Equal(BarcodeType.CODE128_GS1, scan("LABEL-TYPE-EAN128"));
                Assert.Equal("0104607001234561", scanned);
                Assert.Equal((BarcodeType)(-1), scan("LABEL-TYPE-NEW"));
                Assert.True(scanner.IsTurnedOn);
                scanner.Dispose();
            }
        }
    }
}
