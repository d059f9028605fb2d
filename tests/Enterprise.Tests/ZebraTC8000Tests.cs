extern alias tc8000;
using System.Reflection;
using Android.App;
using Android.Views;
using Symbol.XamarinEMDK.Barcode;
using Xunit;
using EmdkScanner = Symbol.XamarinEMDK.Barcode.Scanner;
using TC8000MobileComputer = tc8000::Alnotor.Compact.Core.Zebra.TC8000MobileComputer;
using TC8000Scanner = tc8000::Alnotor.Compact.Core.Zebra.TC8000Scanner;

namespace Enterprise.Tests
{
    /// <summary>
    /// 013's Zebra TC8000 driver (Alnotor.Compact.Core.Zebra) over the EMDK stand-in: the computer's scanner opens the
    /// EMDK's default device; turned on, a read starts while the trigger key (103) is held and the label reaches the
    /// client's scan event (a GS1-128 one as read while the client's GS1 auto-format is off); turned off, the trigger starts no read.
    /// </summary>
    public class ZebraTC8000Tests
    {
        [Fact]
        public void Trigger_ReadsWhileTurnedOn() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Zebra").Trigger_ReadsWhileTurnedOn(); }

        /// <summary>Runs in the client's domain with the driver beside it (ClientDriverDomain).</summary>
        public class Runner : System.MarshalByRefObject
        {
            public void Trigger_ReadsWhileTurnedOn()
            {
                var scanner = new TC8000MobileComputer(Application.Context).Scanner;
                Assert.IsType<TC8000Scanner>(scanner);
                string scanned = null;
                scanner.Scan += (sender, e) => scanned = e.BarcodeData.BarcodeRaw;
                // the trigger key pressed and released, as the Android forms' global key events hand it on
                System.Action<string> key = name => typeof(TC8000Scanner).GetMethod("Alnotor_CompactForms_FormControl_GlobalKey" + name, BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(scanner, new object[] { null, new View.KeyEventArgs(false, (Keycode)103, new KeyEvent(KeyEventActions.Down, (Keycode)103)) });

                key("Down");
                Assert.False(EmdkScanner.Last.Decode("4607001234561", ScanDataCollection.LabelType.Qrcode));
                key("Up");
                Assert.Null(scanned);

                scanner.TurnOn();
                Assert.True(scanner.IsTurnedOn);
                key("Down");
                Assert.True(EmdkScanner.Last.Decode("4607001234561", ScanDataCollection.LabelType.Qrcode));
                Assert.Equal("4607001234561", scanned);
                key("Up");
                key("Down");
                Assert.True(EmdkScanner.Last.Decode("0104607001234561", ScanDataCollection.LabelType.Ean128));
                Assert.Equal("0104607001234561", scanned);
                key("Up");
                scanner.Dispose();
            }
        }
    }
}
