extern alias client;
using System;
using Alnotor.Warehouse.Compact;
using Android.App;
using Android.Content;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;

namespace Enterprise.Tests
{
    /// <summary>
    /// 014's Ixvenor SDK scanner (Alnotor.Compact.Hardware) over the Android.Device stand-in: the system's decode broadcast
    /// reaches the client's scan event, its type by the name the device sends, else by its type byte, an EAN-13 with a
    /// two-digit add-on told by its length.
    /// </summary>
    public class IxvenorSdkScannerTests
    {
        [Fact]
        public void DecodeBroadcast_MapsTheTypeNameElseTheTypeByte() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").DecodeBroadcast_MapsTheTypeNameElseTheTypeByte(); }

        /// <summary>Runs in the client's domain with the driver beside it (ClientDriverDomain).</summary>
        public class Runner : MarshalByRefObject
        {
            public void DecodeBroadcast_MapsTheTypeNameElseTheTypeByte()
            {
                var scanner = new IxvenorSDKBarcodeScanner(Application.Context);
                string scanned = null;
                BarcodeType type = BarcodeType.Unknown;
                scanner.Scan += (sender, e) => { scanned = e.BarcodeData.BarcodeRaw; type = e.BarcodeData.BarcodeType; };
                scanner.TurnOn();
                Func<string, string, sbyte, BarcodeType> scan = (code, typeName, typeByte) =>
                {
                    var broadcast = new Intent("android.intent.ACTION_DECODE_DATA");
                    broadcast.PutExtra("barcode_string", code);
                    broadcast.PutExtra("codetype", typeName);
                    broadcast.PutExtra("barcodeType", typeByte);
                    Application.Context.SendBroadcast(broadcast);
                    return type;
                };

                Assert.Equal(BarcodeType.GS1_DATABAR_Expanded, scan("0104607001234562", "GS1 DataBar Expanded", 8));
                Assert.Equal("0104607001234562", scanned);
                Assert.Equal(BarcodeType.Code128, scan("ABC-1", "", 8));
                Assert.Equal(BarcodeType.EAN13_2Supps, scan("460700123456112", "EAN-13", 0));
                Assert.Equal(BarcodeType.EAN13_2Supps, scan("4607001234561 12", "", 11));
                Assert.Equal("460700123456112", scanned);
                scanner.Dispose();
            }
        }
    }
}
