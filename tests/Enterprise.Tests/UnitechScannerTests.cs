extern alias client;
using System;
using Alnotor.Compact.Hardware.UnitechElectronics;
using Android.App;
using Android.Content;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;

namespace Enterprise.Tests
{
    /// <summary>
    /// 014's Unitech HT330 scanner (Alnotor.Compact.Hardware): the scan service's two broadcasts, the code and then its
    /// type, reach the client's scan event with the service's type code mapped (8, EAN-13), a code the scanner's table
    /// lacks as the unknown type.
    /// </summary>
    public class UnitechScannerTests
    {
        [Fact]
        public void ScanServiceBroadcasts_MapTheTypeCode() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").ScanServiceBroadcasts_MapTheTypeCode(); }

        /// <summary>Runs in the client's domain with the driver beside it (ClientDriverDomain).</summary>
        public class Runner : MarshalByRefObject
        {
            public void ScanServiceBroadcasts_MapTheTypeCode()
            {
                // past the first run (its notice is a dialog)
                Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Application.Context).Edit().PutString("firstrun", false.ToString()).Commit();
                // the scanner class is internal: the HT330 computer creates it where the scan service of the HT330's version
                // is installed
                var scanner = (client::Alnotor.Barcoding.BarcodeScanner)Activator.CreateInstance(typeof(UnitechDefaultScanner).Assembly
                    .GetType("Alnotor.Compact.Hardware.UnitechElectronics.UnitechHT330Scanner"), Application.Context);
                string scanned = null;
                BarcodeType type = BarcodeType.Code128;
                scanner.Scan += (sender, e) => { scanned = e.BarcodeData.BarcodeRaw; type = e.BarcodeData.BarcodeType; };
                scanner.TurnOn();
                Action<int> scan = typeCode =>
                {
                    var data = new Intent("unitech.scanservice.data");
                    data.PutExtra("text", "4607001234561\n");
                    Application.Context.SendBroadcast(data);
                    var dataType = new Intent("unitech.scanservice.datatype");
                    dataType.PutExtra("text", typeCode);
                    Application.Context.SendBroadcast(dataType);
                };

                scan(0x8);
                Assert.Equal("4607001234561", scanned);
                Assert.Equal(BarcodeType.EAN13, type);
                scan(0x999);
                Assert.Equal(BarcodeType.UNKNOWN_TYPE, type);
                scanner.Dispose();
            }
        }
    }
}
