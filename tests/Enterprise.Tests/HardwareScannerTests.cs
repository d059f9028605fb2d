extern alias client;
using System;
using Alnotor.Compact.Hardware.Atol.AtolOS;
using Alnotor.Compact.Hardware.Kozen.L200;
using Alnotor.Compact.Hardware.Ralsano;
using Alnotor.Compact.Hardware.Space_ONE;
using Alnotor.Warehouse.Compact.Newland;
using Android.App;
using Android.Content;
using App.Torrador.Barcodetray;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;

namespace Enterprise.Tests
{
    /// <summary>
    /// 014's intent-based scanners over the client (Alnotor.Compact.Hardware): the vendor scanner service's broadcast
    /// reaches the client's scan event with the code and the type the driver maps its symbology to; a setting read from
    /// the barcode tray's service comes back as the service sends it.
    /// </summary>
    public class HardwareScannerTests
    {
        [Fact]
        public void KozenL200Scanner_TakesOneTrimmedScanAsUnknownType() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").KozenL200Scanner_TakesOneTrimmedScanAsUnknownType(); }

        [Fact]
        public void SpaceOneScanner_StaysOnAfterAScan() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").SpaceOneScanner_StaysOnAfterAScan(); }

        [Fact]
        public void RalsaNoScanner_TakesAScanAfterTheFirstTurnOn() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").RalsaNoScanner_TakesAScanAfterTheFirstTurnOn(); }

        [Fact]
        public void RalsaNoTray_CouponReportReadsBackAsTheTraySendsIt()
        {
            var tray = new IBarcodeInterfaceStub.Proxy(new CouponReportTray());
            Assert.Equal<object>(2, tray.SE4750_GetUPC_EAN_JAN_UCC_Coupon_Report());
        }

        /// <summary>The barcode tray's service, whose coupon report setting is 2 (of the values its setter takes).</summary>
        class CouponReportTray : Android.OS.Binder
        {
            protected override bool OnTransact(int code, Android.OS.Parcel data, Android.OS.Parcel reply, Android.OS.TransactionFlags flags)
            {
                reply.WriteNoException();
                reply.WriteInt(2);
                return true;
            }
        }

        [Fact]
        public void AtolOsReceiver_MapsTheSymbologyName() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").AtolOsReceiver_MapsTheSymbologyName(); }

        [Fact]
        public void NewlandScanner_MapsTheTypeCodeAndTurnsOff() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").NewlandScanner_MapsTheTypeCodeAndTurnsOff(); }

        /// <summary>Runs in the client's domain with the driver beside it (ClientDriverDomain).</summary>
        public class Runner : MarshalByRefObject
        {
            public void KozenL200Scanner_TakesOneTrimmedScanAsUnknownType()
            {
                var scanner = new KozenL200BarcodeScanner(Application.Context);
                string scanned = null;
                BarcodeType type = BarcodeType.EAN13;
                scanner.Scan += (sender, e) => { scanned = e.BarcodeData.BarcodeRaw; type = e.BarcodeData.BarcodeType; };
                scanner.TurnOn();
                var broadcast = new Intent("com.xcheng.scanner.action.BARCODE_DECODING_BROADCAST");
                broadcast.PutExtra("EXTRA_BARCODE_DECODING_DATA", "4607001234561\r\n");
                broadcast.PutExtra("EXTRA_BARCODE_DECODING_SYMBOLE", "EAN-13");
                Application.Context.SendBroadcast(broadcast);

                Assert.Equal("4607001234561", scanned);
                Assert.Equal(BarcodeType.UNKNOWN, type);
                Assert.False(scanner.IsTurnedOn);
                scanner.Dispose();
            }

            public void SpaceOneScanner_StaysOnAfterAScan()
            {
                var scanner = new SpaceOneScanner(Application.Context);
                string scanned = null;
                scanner.Scan += (sender, e) => scanned = e.BarcodeData.BarcodeRaw;
                scanner.TurnOn();
                var broadcast = new Intent("com.barcode.sendBroadcast");
                broadcast.PutExtra("BARCODE", "4607001234561");
                Application.Context.SendBroadcast(broadcast);

                Assert.Equal("4607001234561", scanned);
                Assert.True(scanner.IsTurnedOn);
                scanner.Dispose();
            }

            public void RalsaNoScanner_TakesAScanAfterTheFirstTurnOn()
            {
                // the constructor binds the scan service already
                var scanner = new RalsaNoScanner(Application.Context);
                string scanned = null;
                scanner.Scan += (sender, e) => scanned = e.BarcodeData.BarcodeRaw;
                scanner.TurnOn();
                Assert.True(scanner.IsTurnedOn);
                var broadcast = new Intent("app.dsic.barcodetray.BARCODE_BR_DECODING_DATA");
                broadcast.PutExtra("EXTRA_BARCODE_DECODED_SYMBOLE", 3);
                broadcast.PutExtra("EXTRA_BARCODE_DECODED_DATA", "4607001234561");
                Application.Context.SendBroadcast(broadcast);

                Assert.Equal("4607001234561", scanned);
                scanner.Dispose();
            }

            public void NewlandScanner_MapsTheTypeCodeAndTurnsOff()
            {
                var scanner = new NFT10IntentScanner(Application.Context);
                BarcodeType type = BarcodeType.Unknown;
                scanner.Scan += (sender, e) => type = e.BarcodeData.BarcodeType;
                Func<int, BarcodeType> scan = typeCode =>
                {
                    scanner.TurnOn();
                    var broadcast = new Intent("nlscan.action.SCANNER_RESULT");
                    broadcast.PutExtra("SCAN_STATE", "ok");
                    broadcast.PutExtra("SCAN_BARCODE1", "4607001234561");
                    broadcast.PutExtra("SCAN_BARCODE_TYPE", typeCode);
                    Application.Context.SendBroadcast(broadcast);
                    Assert.False(scanner.IsTurnedOn);
                    return type;
                };

                Assert.Equal(BarcodeType.EAN13, scan(12));
                Assert.Equal(BarcodeType.EAN128, scan(5));
                Assert.Equal((BarcodeType)(-1), scan(99));
                scanner.Dispose();
            }

            public void AtolOsReceiver_MapsTheSymbologyName()
            {
                var receiver = new AtolOS_BroadcastReceiver(Application.Context);
                BarcodeType type = BarcodeType.Unknown;
                receiver.BarcodeCallback += (code, codeType) => type = codeType;
                receiver.RegisterReceiver();
                Func<string, BarcodeType> scan = symbology =>
                {
                    var broadcast = new Intent("com.xcheng.scanner.action.BARCODE_DECODING_BROADCAST");
                    broadcast.PutExtra("EXTRA_BARCODE_DECODING_DATA", "4607001234561");
                    broadcast.PutExtra("EXTRA_BARCODE_DECODING_SYMBOLE", symbology);
                    Application.Context.SendBroadcast(broadcast);
                    return type;
                };

                Assert.Equal(BarcodeType.EAN13, scan("EAN-13"));
                Assert.Equal(BarcodeType.Code93, scan("Code 93"));
                Assert.Equal((BarcodeType)(-1), scan("Dot Code X"));
                receiver.UnregisterReceiver();
            }
        }
    }
}
