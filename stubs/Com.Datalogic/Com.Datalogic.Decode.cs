// Stand-in for the Datalogic Android SDK's decode API as bound for Xamarin (Com.Datalogic.Decode and its Configuration,
// the vendor's Java library; not in the repo): the members 162's Skorpio 4 plug-in calls. The scan engine keeps the
// device's settings as set (each symbology's switch, the wedges, label prefix and suffix, the symbologies' options); the
// engine's read is played by BarcodeManager.Decode(text, id): a label under the beam, which reaches the read listeners
// of each manager not released.
using System.Collections.Generic;

namespace Com.Datalogic.Decode
{
    public enum BarcodeID
    {
        NotDefined, Aztec, Codabar, Code128, Code32, Code39, Code39Fullascii, Code93, Datamatrix, Discrete25, Ean13,
        Ean13Addon2, Ean13Addon5, Ean8, Ean8Addon2, Ean8Addon5, Gs1128, Gs114, Gs1Exp, Gs1Limit, Interleaved25, Matrix25,
        Maxicode, Micropdf417, MicroQr, Msi, Pdf417, PostalAustralian, PostalJapan, PostalKix, PostalPlanet, PostalPostnet,
        Qrcode, Trioptic, Upca, UpcaAddon2, UpcaAddon5, Upce, UpceAddon2, UpceAddon5,
    }

    public enum Symbology
    {
        Code128, Datamatrix, Ean13, Ean8, EanExt2Digit, EanExt5Digit, Gs1128, Pdf417, Qrcode,
    }

    public interface IDecodeResult
    {
        string Text { get; }
        BarcodeID BarcodeID { get; }
    }

    public interface IReadListener { void OnRead(IDecodeResult p0); }
    public interface ITimeoutListener { void OnScanTimeout(); }
    public interface IStartListener { void OnScanStarted(); }
    public interface IStopListener { void OnScanStopped(); }

    public class BarcodeManager : Java.Lang.Object
    {
        class DecodeResult : Java.Lang.Object, IDecodeResult
        {
            public string Text { get; set; }
            public BarcodeID BarcodeID { get; set; }
        }

        static readonly List<BarcodeManager> open = new List<BarcodeManager>();
        static readonly Dictionary<Symbology, bool> enabled = new Dictionary<Symbology, bool>();
        readonly List<IReadListener> readListeners = new List<IReadListener>();

        public BarcodeManager()
        {
            lock (open) open.Add(this);
        }

        public int AddReadListener(IReadListener listener)
        {
            readListeners.Add(listener);
            return 0;
        }

        public int RemoveReadListener(IReadListener listener) => readListeners.Remove(listener) ? 0 : -1;
        public int StopDecode() => 0;

        public int Release()
        {
            lock (open) open.Remove(this);
            return 0;
        }

        public void EnableAllSymbologies(bool enable)
        {
            foreach (Symbology symbology in System.Enum.GetValues(typeof(Symbology))) enabled[symbology] = enable;
        }

        public void EnableSymbology(Symbology symbology, bool enable) => enabled[symbology] = enable;
        public bool IsSymbologyEnabled(Symbology symbology) => enabled.TryGetValue(symbology, out bool enable) && enable;
        public void CommitProperties() { }

        /// <summary>A label under the beam: reaches the read listeners of each manager not released.</summary>
        public static void Decode(string text, BarcodeID id)
        {
            List<IReadListener> listeners = new List<IReadListener>();
            lock (open) open.ForEach(manager => listeners.AddRange(manager.readListeners));
            foreach (IReadListener listener in listeners) listener.OnRead(new DecodeResult { Text = text, BarcodeID = id });
        }
    }
}

namespace Com.Datalogic.Decode.Configuration
{
    using Com.Datalogic.Device.Configuration;

    public class Wedge { public BooleanProperty Enable { get; } = new BooleanProperty(); }

    public class Formatting
    {
        public TextProperty LabelPrefix { get; } = new TextProperty();
        public TextProperty LabelSuffix { get; } = new TextProperty();
    }

    public class UpcEanExtensions
    {
        public BooleanProperty Enable2Digit { get; } = new BooleanProperty();
        public BooleanProperty Enable5Digit { get; } = new BooleanProperty();
    }

    public class SymbologyBase { public BooleanProperty Enable { get; } = new BooleanProperty(); }
    public class Code128 : SymbologyBase { public BooleanProperty Gs1128 { get; } = new BooleanProperty(); }
    public class Ean : SymbologyBase { public BooleanProperty SendChecksum { get; } = new BooleanProperty(); }

    /// <summary>The device's scanner configuration: one, kept as set (Store keeps it).</summary>
    public class ScannerProperties
    {
        static readonly ScannerProperties device = new ScannerProperties();

        public static ScannerProperties Edit(Com.Datalogic.Decode.BarcodeManager manager) => device;
        public int Store(Com.Datalogic.Decode.BarcodeManager manager, bool save) => 0;

        public Wedge KeyboardWedge { get; } = new Wedge();
        public Wedge IntentWedge { get; } = new Wedge();
        public Formatting Format { get; } = new Formatting();
        public UpcEanExtensions UpcEanExtensions { get; } = new UpcEanExtensions();
        public Code128 Code128 { get; } = new Code128();
        public Ean Ean13 { get; } = new Ean();
        public Ean Ean8 { get; } = new Ean();
        public SymbologyBase Pdf417 { get; } = new SymbologyBase();
        public SymbologyBase Datamatrix { get; } = new SymbologyBase();
        public SymbologyBase QrCode { get; } = new SymbologyBase();
    }
}

namespace Com.Datalogic.Device.Configuration
{
    public class BooleanProperty
    {
        bool value;
        public bool Get() => value;
        public void Set(bool value) => this.value = value;
    }

    public class TextProperty
    {
        string value;
        public string Get() => value;
        public void Set(string value) => this.value = value;
    }
}
