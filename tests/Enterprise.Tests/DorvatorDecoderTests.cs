extern alias client;
using System;
using Alnotor.Compact.Hardware;
using Android.App;
using Com.Rscja.Barcode;
using Xunit;
using BarcodeScanner = client::Alnotor.Barcoding.BarcodeScanner;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;
using ScanEventArgs = client::Alnotor.Barcoding.ScanEventArgs;

namespace Enterprise.Tests
{
    /// <summary>
    /// 014's Dorvator decoder (DorvaTor/ScannerImpl/BarcodeDecoderImpl, Alnotor.Compact.Hardware) over the Com.Rscja SDK
    /// stand-in: the decode the SDK calls back with reaches the client's scan event, of the unknown type (the driver's AUTO),
    /// and turns the scanner off: the next decode is dropped until the client turns it on again.
    /// </summary>
    public class DorvatorDecoderTests
    {
        [Fact]
        public void Decode_ReachesTheScanEventOnceATurnOn() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").Decode_ReachesTheScanEventOnceATurnOn(); }

        [Fact]
        public void TurnOn_WhileDisconnected_ReadsAfterTheReconnect() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").TurnOn_WhileDisconnected_ReadsAfterTheReconnect(); }

        /// <summary>Runs in the client's domain with the driver beside it (ClientDriverDomain).</summary>
        public class Runner : MarshalByRefObject
        {
            public void Decode_ReachesTheScanEventOnceATurnOn()
            {
                // internal to the driver library: the Dorvator computers create it
                var type = typeof(AlnotorCompactHardware).Assembly.GetType("Alnotor.Compact.Hardware.DorvaTor.ScannerImpl.BarcodeDecoderImpl");
                var scanner = (BarcodeScanner)Activator.CreateInstance(type, Application.Context);
                ScanEventArgs scan = null;
                scanner.Scan += (sender, e) => scan = e;
                var decoder = BarcodeFactory.Instance.BarcodeDecoder;

                scanner.TurnOn();
                Assert.True(decoder.Decode("4607001234561"));
                Assert.Equal("4607001234561", scan.BarcodeData.BarcodeRaw);
                Assert.Equal(BarcodeType.UNKNOWN, scan.BarcodeData.BarcodeType);
                Assert.False(scanner.IsTurnedOn);

                scan = null;
                decoder.Decode("4607001234578");
                Assert.Null(scan);
                scanner.TurnOn();
                decoder.Decode("4607001234578");
                Assert.Equal("4607001234578", scan.BarcodeData.BarcodeRaw);
                scanner.Dispose();
            }

            public void TurnOn_WhileDisconnected_ReadsAfterTheReconnect()
            {
                var type = typeof(AlnotorCompactHardware).Assembly.GetType("Alnotor.Compact.Hardware.DorvaTor.ScannerImpl.BarcodeDecoderImpl");
                var scanner = (BarcodeScanner)Activator.CreateInstance(type, Application.Context);
                ScanEventArgs scan = null;
                scanner.Scan += (sender, e) => scan = e;

                scanner.DisconnectFromDecoder();
                scanner.TurnOn();
                Assert.True(scanner.IsTurnedOn);
                scanner.ConnectToDecoder();
                scanner.TurnOff();
                scanner.TurnOn();
                Assert.True(BarcodeFactory.Instance.BarcodeDecoder.Decode("4607001234561"));
                Assert.Equal("4607001234561", scan.BarcodeData.BarcodeRaw);
                scanner.Dispose();
            }
        }
    }
}
