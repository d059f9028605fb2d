extern alias client;
using System;
using Alnotor.IntegrationsLib.M3;
using Android.App;
using Android.Content;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;

namespace Enterprise.Tests
{
    /// <summary>
    /// 025's M3 Mobile PC10 scanner (Alnotor.IntegrationsLib) over the scan emulator's broadcasts: the emulator's status
    /// (open) turns it on, its barcode broadcast reaches Scan with the code type's name mapped (EAN-13) and the end
    /// characters trimmed; a type name the table lacks is the unknown type; the startup service's answer to its serial
    /// request is its Serial.
    /// </summary>
    public class M3ScannerTests
    {
        [Fact]
        public void Pc10_BarcodeBroadcastMapsTheTypeName() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").Pc10_BarcodeBroadcastMapsTheTypeName(); }

        [Fact]
        public void Pc10_SerialIsTheStartupServicesAnswer() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").Pc10_SerialIsTheStartupServicesAnswer(); }

        /// <summary>Runs in the client's domain with the driver beside it (ClientDriverDomain).</summary>
        public class Runner : MarshalByRefObject
        {
            public void Pc10_SerialIsTheStartupServicesAnswer()
            {
                var scanner = new M3MobilePC10IntentScanner(Application.Context);
                var answer = new Intent(M3Scanner.InternalConst.STARTUP_SYSTEM_RESPONSE);
                answer.PutExtra(M3Scanner.InternalConst.GET_SERIAL, "21PC10A0042");
                Application.Context.SendBroadcast(answer);

                Assert.Equal("21PC10A0042", scanner.Serial);
                scanner.Dispose();
            }

            public void Pc10_BarcodeBroadcastMapsTheTypeName()
            {
                var scanner = new M3MobilePC10IntentScanner(Application.Context);
                var status = new Intent(M3Scanner.InternalConst.SCANNER_ACTION_STATUS);
                status.PutExtra(M3Scanner.InternalConst.SCANNER_EXTRA_STATUS, M3Scanner.InternalConst.SCANNER_STATUS_SCANNER_OPEN_SUCCESS);
                Application.Context.SendBroadcast(status);
                Assert.True(scanner.IsTurnedOn);
                string scanned = null;
                var type = BarcodeType.Code128;
                scanner.Scan += (sender, e) => { scanned = e.BarcodeData.BarcodeRaw; type = e.BarcodeData.BarcodeType; };
                Action<string, string> scan = (code, typeName) =>
                {
                    var data = new Intent(M3Scanner.InternalConst.SCANNER_ACTION_BARCODE);
                    data.PutExtra(M3Scanner.InternalConst.SCANNER_EXTRA_BARCODE_DATA, code);
                    data.PutExtra(M3Scanner.InternalConst.SCANNER_EXTRA_BARCODE_CODE_TYPE, typeName);
                    Application.Context.SendBroadcast(data);
                };

                scan("4607001234561\r\n", "EAN-13");
                Assert.Equal("4607001234561", scanned);
                Assert.Equal(BarcodeType.EAN13, type);
                scan("ABC-42", "Han Xin");
                Assert.Equal("ABC-42", scanned);
                Assert.Equal(BarcodeType.UNKNOWN_TYPE, type);
            }
        }
    }
}
