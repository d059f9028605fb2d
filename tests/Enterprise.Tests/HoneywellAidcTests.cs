extern alias client;
using Alnotor.Warehouse.Compact.Honeywell;
using Android.App;
using Com.Honeywell.Aidc;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;
using ScanEventArgs = client::Alnotor.Barcoding.ScanEventArgs;

namespace Enterprise.Tests
{
    /// <summary>
    /// The Honeywell EDA50 (014's scanner and computer; Alnotor.Compact.Hardware) over the AIDC SDK stand-in: the read of
    /// the reader the scanner claims on the SDK's OnCreated reaches the client's scan event with the type its code id maps
    /// to (an id it does not list: the unknown type) and turns the scanner off: the reader then reads nothing until the
    /// client turns it on again.
    /// </summary>
    public class HoneywellAidcTests
    {
        [Fact]
        public void Eda50Read_ReachesTheScanEventAndTurnsOff() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").Eda50Read_ReachesTheScanEventAndTurnsOff(); }

        /// <summary>Runs in the client's domain with the driver beside it (ClientDriverDomain).</summary>
        public class Runner : System.MarshalByRefObject
        {
            public void Eda50Read_ReachesTheScanEventAndTurnsOff()
            {
                var device = new HoneywellEDA50MobileComputer(Application.Context, false);
                ScanEventArgs scan = null;
                device.Scan += (sender, e) => scan = e;
                device.TurnOnScanner();
                Assert.True(BarcodeReader.Last.Decode("4607001234561", "d"));
                Assert.Equal("4607001234561", scan.BarcodeData.BarcodeRaw);
                Assert.Equal(BarcodeType.EAN13, scan.BarcodeData.BarcodeType);
                Assert.False(device.Scanner.IsTurnedOn);

                scan = null;
                Assert.False(BarcodeReader.Last.Decode("4607001234561", "d"));
                Assert.Null(scan);

                device.TurnOnScanner();
                Assert.True(BarcodeReader.Last.Decode("4607001234561", "~"));
                Assert.Equal(BarcodeType.UNKNOWN, scan.BarcodeData.BarcodeType);
            }
        }
    }
}
