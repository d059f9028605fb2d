extern alias client;
using System;
using Alnotor.Warehouse.Compact.Newland;
using Android.App;
using Android.Content;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;

namespace Enterprise.Tests
{
    /// <summary>
    /// 014's Newland NQ700 price checker (Alnotor.Compact.Hardware): the scanner service's broadcast reaches the device's
    /// scan event with the symbology id mapped by the computer's own table.
    /// </summary>
    public class NewlandNq700Tests
    {
        [Fact]
        public void Nq700Scan_MapsTheSymbologyIdByTheComputersTable() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").Nq700Scan_MapsTheSymbologyIdByTheComputersTable(); }

        /// <summary>Runs in the client's domain with the driver beside it (ClientDriverDomain).</summary>
        public class Runner : MarshalByRefObject
        {
            public void Nq700Scan_MapsTheSymbologyIdByTheComputersTable()
            {
                var device = new Nq700MobileComputer(Application.Context);
                BarcodeType type = BarcodeType.EAN13;
                device.Scan += (sender, e) => type = e.BarcodeData.BarcodeType;
                Func<int, BarcodeType> scan = typeCode =>
                {
                    device.TurnOnScanner();
                    var broadcast = new Intent("nlscan.action.SCANNER_RESULT");
                    broadcast.PutExtra("SCAN_STATE", "ok");
                    broadcast.PutExtra("SCAN_BARCODE1", "4607001234561");
                    broadcast.PutExtra("SCAN_BARCODE_TYPE", typeCode);
                    Application.Context.SendBroadcast(broadcast);
                    return type;
                };

                Assert.Equal(BarcodeType.Straight2of5_Industrial, scan(24));
                Assert.Equal(BarcodeType.GS1_DATABAR_OMNIDIRECTIONAL, scan(257));
                Assert.Equal((BarcodeType)(-1), scan(99));
                device.Dispose();
            }
        }
    }
}
