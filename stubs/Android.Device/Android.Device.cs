// Stand-in for the Ixvenor (Urovo) platform SDK as bound for Xamarin (Android.Device, not in the repo): the scan
// manager and the symbologies that 014's Ixvenor SDK scanner calls. It keeps the scanner's open state, trigger lock,
// each symbology's switch and the parameters as set; no engine decodes here (the system's decode broadcast,
// android.intent.ACTION_DECODE_DATA, is what a read would send).
using System.Collections.Generic;
using Android.Device.Scanner.Configuration;

namespace Android.Device
{
    public class ScanManager : Java.Lang.Object
    {
        readonly Dictionary<Symbology, bool> symbologies = new Dictionary<Symbology, bool>();
        readonly Dictionary<int, int> parameters = new Dictionary<int, int>();

        bool triggerLocked;

        public bool ScannerState { get; private set; }

        public bool OpenScanner() => ScannerState = true;

        /// <summary>The output mode (0: the decode broadcast) is the system's: nothing to switch here.</summary>
        public bool SwitchOutputMode(int mode) => true;

        public bool LockTrigger() => triggerLocked = true;

        public bool UnlockTrigger()
        {
            triggerLocked = false;
            return true;
        }

        public bool StartDecode() => ScannerState && !triggerLocked;

        public bool StopDecode() => true;

        public bool EnableSymbology(Symbology symbology, bool enable)
        {
            symbologies[symbology] = enable;
            return true;
        }

        public int SetParameterInts(int[] ids, int[] values)
        {
            for (int i = 0; i < ids.Length; i++)
                parameters[ids[i]] = values[i];
            return 0;
        }
    }

    /// <summary>
    /// The scan service's device of the Atol Smart F20 (the same SDK's older scan API): a closed scanner neither scans
    /// nor takes a parameter; no engine decodes, so its output mode, beep and parameters go nowhere (a read is the
    /// service's "scan.rcv.message" broadcast).
    /// </summary>
    public class ScanDevice : Java.Lang.Object
    {
        bool open;

        public bool OpenScan() => open = true;
        public bool CloseScan() { open = false; return true; }
        public bool StartScan() => open;
        public bool StopScan() => true;
        public void SetOutScanMode(int mode) { }
        public void SetScanBeep() { }
        public bool SetParam(int id, int value) => open;
    }
}

namespace Android.Device.Scanner.Configuration
{
    /// <summary>The engine's symbologies (a Java enum of the binding): one instance a constant.</summary>
    public sealed class Symbology : Java.Lang.Enum
    {
        readonly string name;

        Symbology(string name) : base(System.IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer)
        {
            this.name = name;
        }

        public override string ToString() => name;

        public static Symbology None { get; } = new Symbology("NONE");
        public static Symbology Aztec { get; } = new Symbology("AZTEC");
        public static Symbology Codabar { get; } = new Symbology("CODABAR");
        public static Symbology Code11 { get; } = new Symbology("CODE11");
        public static Symbology Code128 { get; } = new Symbology("CODE128");
        public static Symbology Code32 { get; } = new Symbology("CODE32");
        public static Symbology Code39 { get; } = new Symbology("CODE39");
        public static Symbology Code93 { get; } = new Symbology("CODE93");
        public static Symbology CompositeCcAb { get; } = new Symbology("COMPOSITE_CC_AB");
        public static Symbology Datamatrix { get; } = new Symbology("DATAMATRIX");
        public static Symbology Discrete25 { get; } = new Symbology("DISCRETE25");
        public static Symbology Ean13 { get; } = new Symbology("EAN13");
        public static Symbology Ean8 { get; } = new Symbology("EAN8");
        public static Symbology Gs1128 { get; } = new Symbology("GS1_128");
        public static Symbology Gs1Exp { get; } = new Symbology("GS1_EXP");
        public static Symbology Hanxin { get; } = new Symbology("HANXIN");
        public static Symbology Interleaved25 { get; } = new Symbology("INTERLEAVED25");
        public static Symbology Matrix25 { get; } = new Symbology("MATRIX25");
        public static Symbology Maxicode { get; } = new Symbology("MAXICODE");
        public static Symbology Micropdf417 { get; } = new Symbology("MICROPDF417");
        public static Symbology Msi { get; } = new Symbology("MSI");
        public static Symbology Pdf417 { get; } = new Symbology("PDF417");
        public static Symbology PostalPlanet { get; } = new Symbology("POSTAL_PLANET");
        public static Symbology PostalPostnet { get; } = new Symbology("POSTAL_POSTNET");
        public static Symbology PostalRoyalmail { get; } = new Symbology("POSTAL_ROYALMAIL");
        public static Symbology PostalUpufics { get; } = new Symbology("POSTAL_UPUFICS");
        public static Symbology Qrcode { get; } = new Symbology("QRCODE");
        public static Symbology Trioptic { get; } = new Symbology("TRIOPTIC");
        public static Symbology Upca { get; } = new Symbology("UPCA");
        public static Symbology Upce { get; } = new Symbology("UPCE");
        public static Symbology Upce1 { get; } = new Symbology("UPCE1");
    }
}
