extern alias client;
using System;
using Alnotor.Compact.Core.CubotT100;
using Alnotor.Compact.Hardware.Seuic;
using Alnotor.Compact.Hardware.Sunmi.Scanners;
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

        [Fact]
        public void ZebraDataWedgeScanner_DefaultTypesAfterOneTypeOnly() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").ZebraDataWedgeScanner_DefaultTypesAfterOneTypeOnly(); }

        [Fact]
        public void DataWedgeScanner_InitializeEndsWithTheDecodersReply() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").DataWedgeScanner_InitializeEndsWithTheDecodersReply(); }

        [Fact]
        public void SunmiScanner_TakesOneScanATurnOn() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").SunmiScanner_TakesOneScanATurnOn(); }

        [Fact]
        public void SeuicCruiseScanner_MapsTheCodeType() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").SeuicCruiseScanner_MapsTheCodeType(); }

        [Fact]
        public void CubotScanner_StartsWithoutTheServicesSettingsFile() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").CubotScanner_StartsWithoutTheServicesSettingsFile(); }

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

            public void ZebraDataWedgeScanner_DefaultTypesAfterOneTypeOnly()
            {
                var scanner = new WT6000Scanner(Application.Context);
                var sent = new ConfigCatcher();
                Application.Context.RegisterReceiver(sent, new IntentFilter("com.symbol.datawedge.api.ACTION"));
                scanner.EnableBarcodeType(BarcodeType.EAN13, true);
                scanner.EnableDefaultBarcodeTypes();

                var decoders = sent.Config.GetBundle("PLUGIN_CONFIG").GetBundle("PARAM_LIST");
                Assert.Equal("true", decoders.GetString("decoder_ean8"));
                Application.Context.UnregisterReceiver(sent);
                scanner.Dispose();
            }

            /// <summary>A new profile gets its default decoders; Initialize ends only when DataWedge has answered them.</summary>
            public void DataWedgeScanner_InitializeEndsWithTheDecodersReply()
            {
                var scanner = new Alnotor.Compact.Hardware.DataWedge.DataWedgeScannerBase(Application.Context);
                var dataWedge = new DataWedgeReplier();
                Application.Context.RegisterReceiver(dataWedge, new IntentFilter("com.symbol.datawedge.api.ACTION"));
                try
                {
                    var initialize = scanner.Initialize();

                    Assert.NotNull(dataWedge.HeldDecoders);
                    Assert.False(initialize.IsCompleted);
                    Application.Context.SendBroadcast(dataWedge.HeldDecoders);
                    Assert.True(initialize.Wait(5000));
                }
                finally
                {
                    scanner.DisconnectFromDecoder();
                    Application.Context.UnregisterReceiver(dataWedge);
                }
            }

            /// <summary>Answers each DataWedge command with SUCCESS at once, but holds the answer to the BARCODE
            /// plug-in's configuration.</summary>
            class DataWedgeReplier : BroadcastReceiver
            {
                public Intent HeldDecoders;
                public override void OnReceive(Context context, Intent intent)
                {
                    var reply = new Intent("com.symbol.datawedge.api.RESULT_ACTION");
                    reply.PutExtra("COMMAND_IDENTIFIER", intent.GetStringExtra("COMMAND_IDENTIFIER"));
                    reply.PutExtra("RESULT", "SUCCESS");
                    if (intent.GetBundleExtra("com.symbol.datawedge.api.SET_CONFIG")?.GetBundle("PLUGIN_CONFIG")?.GetString("PLUGIN_NAME") == "BARCODE")
                        HeldDecoders = reply;
                    else if (intent.HasExtra("COMMAND_IDENTIFIER"))
                        context.SendBroadcast(reply);
                }
            }

            /// <summary>The last SET_CONFIG that the driver sent to DataWedge.</summary>
            class ConfigCatcher : BroadcastReceiver
            {
                public Android.OS.Bundle Config;
                public override void OnReceive(Context context, Intent intent) => Config = intent.GetBundleExtra("com.symbol.datawedge.api.SET_CONFIG") ?? Config;
            }

            public void SeuicCruiseScanner_MapsTheCodeType()
            {
                var scanner = new SeuicCruiseGE2Scanner(Application.Context);
                string scanned = null;
                BarcodeType type = BarcodeType.EAN13;
                scanner.Scan += (sender, e) => { scanned = e.BarcodeData.BarcodeRaw; type = e.BarcodeData.BarcodeType; };
                Func<string, BarcodeType> scan = codeType =>
                {
                    var broadcast = new Intent("com.android.server.scannerservice.broadcast");
                    broadcast.PutExtra("scannerdata", "0104607001234561");
                    broadcast.PutExtra("codetype", codeType);
                    Application.Context.SendBroadcast(broadcast);
                    return type;
                };

                Assert.Equal(BarcodeType.Code128, scan("Code128/ISBT128"));
                Assert.Equal("0104607001234561", scanned);
                Assert.Equal((BarcodeType)(-1), scan("Dot Code X"));
                scanner.Dispose();
            }

            /// <summary>No scanner service here writes its settings file: the scanner type stays the default engine's
            /// and the scanner starts, taking the service's scan broadcast.</summary>
            public void CubotScanner_StartsWithoutTheServicesSettingsFile()
            {
                var scanner = new CubotT100Scanner(Application.Context);
                string scanned = null;
                BarcodeType type = BarcodeType.EAN13;
                scanner.Scan += (sender, e) => { scanned = e.BarcodeData.BarcodeRaw; type = e.BarcodeData.BarcodeType; };
                scanner.TurnOn();
                var broadcast = new Intent("com.xcheng.scanner.action.BARCODE_DECODING_BROADCAST");
                broadcast.PutExtra("EXTRA_BARCODE_DECODING_DATA", "0104607001234561");
                broadcast.PutExtra("EXTRA_BARCODE_DECODING_SYMBOLE", "GS1 128");
                Application.Context.SendBroadcast(broadcast);

                Assert.Equal("0104607001234561", scanned);
                Assert.Equal(BarcodeType.EAN128, type);
                scanner.Dispose();
            }

            public void SunmiScanner_TakesOneScanATurnOn()
            {
                var scanner = new Sunmi_Default_Intent_Based(Application.Context);
                var scanned = new System.Collections.Generic.List<string>();
                BarcodeType type = BarcodeType.EAN13;
                scanner.Scan += (sender, e) => { scanned.Add(e.BarcodeData.BarcodeRaw); type = e.BarcodeData.BarcodeType; };
                Action<string> scan = code =>
                {
                    var broadcast = new Intent("com.sunmi.scanner.ACTION_DATA_CODE_RECEIVED");
                    broadcast.PutExtra("data", code);
                    Application.Context.SendBroadcast(broadcast);
                };

                scanner.TurnOn();
                scan("4607001234561");
                scan("4607001234578");
                Assert.Equal(new[] { "4607001234561" }, scanned);
                Assert.Equal(BarcodeType.Unknown, type);
                Assert.False(scanner.IsTurnedOn);
                scanner.TurnOn();
                scan("4607001234578");
                Assert.Equal("4607001234578", scanned[1]);
                scanner.Dispose();
            }
        }
    }
}
