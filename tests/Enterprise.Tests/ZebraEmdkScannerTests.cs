extern alias client;
using System.Reflection;
using Alnotor.Compact.Core.Zebra;
using Android.App;
using Android.Views;
using Symbol.XamarinEMDK;
using Symbol.XamarinEMDK.Barcode;
using EmdkScanner = Symbol.XamarinEMDK.Barcode.Scanner;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;

namespace Enterprise.Tests
{
    /// <summary>
    /// 014's Zebra EMDK scanner (EmdkXScannerBase, Alnotor.Compact.Hardware) over the EMDK stand-in: with the EMDK
    /// connection chosen in the settings, the TC25's scanner reads while its trigger key is held, and the label reaches
    /// the client's scan event with the EMDK label type mapped (GS1 labels as GS1-128, the others, a QR code here, as the unknown type).
    /// </summary>
    public class ZebraEmdkScannerTests
    {
        [Fact]
        public void EmdkScan_MapsTheLabelTypeAndTurnsOff() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").EmdkScan_MapsTheLabelTypeAndTurnsOff(); }

        [Fact]
        public void EmdkServiceClosed_TheScannerIsStillDisposed() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").EmdkServiceClosed_TheScannerIsStillDisposed(); }

        /// <summary>Runs in the client's domain with the driver beside it (ClientDriverDomain).</summary>
        public class Runner : System.MarshalByRefObject
        {
            public void EmdkScan_MapsTheLabelTypeAndTurnsOff()
            {
                Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Application.Context).Edit()
                    .PutString("scanner_connection_method", "EMDK").Commit();
                var computer = new TC25MobileComputer(Application.Context);
                var scanner = computer.Scanner;
                Assert.IsType<TC25Scanner>(scanner);
                string scanned = null;
                BarcodeType type = BarcodeType.EAN13;
                scanner.Scan += (sender, e) => { scanned = e.BarcodeData.BarcodeRaw; type = e.BarcodeData.BarcodeType; };
                // the trigger key (103) pressed, as the forms' global key event hands it on
                MethodInfo keyDown = typeof(EmdkXScannerBase).GetMethod("OnGlobalKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
                System.Action trigger = () => keyDown.Invoke(scanner, new object[] { null, new View.KeyEventArgs(false, (Keycode)103, new KeyEvent(KeyEventActions.Down, (Keycode)103)) });

                scanner.TurnOn();
                Assert.False(EmdkScanner.Last.Decode("0104607001234561", ScanDataCollection.LabelType.Ean128));
                trigger();
                Assert.True(EmdkScanner.Last.Decode("0104607001234561", ScanDataCollection.LabelType.Ean128));
                Assert.Equal("0104607001234561", scanned);
                Assert.Equal(BarcodeType.GS1_128, type);
                Assert.False(scanner.IsTurnedOn);

                scanner.TurnOn();
                trigger();
                Assert.True(EmdkScanner.Last.Decode("4607001234561", ScanDataCollection.LabelType.Qrcode));
                Assert.Equal("4607001234561", scanned);
                Assert.Equal(BarcodeType.Unknown, type);
                scanner.Dispose();
                Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Application.Context).Edit().Remove("scanner_connection_method").Commit();
            }

            /// <summary>The EMDK service goes away (its listener, the scanner, is told) while the scanner is held: the
            /// scanner is still disposed, letting go of its reader.</summary>
            public void EmdkServiceClosed_TheScannerIsStillDisposed()
            {
                Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Application.Context).Edit()
                    .PutString("scanner_connection_method", "EMDK").Commit();
                var scanner = new TC25MobileComputer(Application.Context).Scanner;
                scanner.TurnOn();
                ((EMDKManager.IEMDKListener)scanner).OnClosed();

                scanner.Dispose();
                Assert.False(EmdkScanner.Last.IsEnabled);
                Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Application.Context).Edit().Remove("scanner_connection_method").Commit();
            }
        }
    }
}
