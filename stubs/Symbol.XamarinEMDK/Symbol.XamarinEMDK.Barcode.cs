// Stand-in for the barcode feature of the Zebra EMDK for Xamarin (Symbol.XamarinEMDK.Barcode; the device's EMDK
// service, not in the repo): one built-in imager, the default scanner. Its Scanner keeps its enabled state, trigger type
// and configuration (decoder switches, UPC/EAN and reader settings) as set; its Read waits for a label (IsReadPending)
// until CancelRead. No engine decodes here: Scanner.Last.Decode(data, labelType) plays a label under the beam, which
// ends a pending read of an enabled scanner with a Data event (its status Scanning, then Idle).
using System;
using System.Collections.Generic;
using System.Text;

namespace Symbol.XamarinEMDK.Barcode
{
    public class BarcodeManager : Java.Lang.Object
    {
        public IList<ScannerInfo> SupportedDevicesInfo { get; } = new List<ScannerInfo> { new ScannerInfo() };

        public Scanner GetDevice(ScannerInfo info) => Scanner.Last = new Scanner();
    }

    public class ScannerInfo : Java.Lang.Object
    {
        public sealed class DeviceType : Java.Lang.Enum
        {
            DeviceType(string name) : base(System.IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer) { this.name = name; }
            readonly string name;
            public override string ToString() => name;
            public static DeviceType Camera { get; } = new DeviceType("Camera");
            public static DeviceType Imager { get; } = new DeviceType("Imager");
            public static DeviceType Laser { get; } = new DeviceType("Laser");
        }

        public bool IsDefaultScanner => true;

        public DeviceType GetDeviceType() => DeviceType.Imager;
    }

    public sealed class ScannerResults : Java.Lang.Enum
    {
        ScannerResults(string name) : base(System.IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer) { this.name = name; }
        readonly string name;
        public override string ToString() => name;
        public static ScannerResults Success { get; } = new ScannerResults("Success");
        public static ScannerResults ScannerInUse { get; } = new ScannerResults("ScannerInUse");
    }

    public class ScannerException : Exception
    {
        public ScannerResults Result { get; set; }
    }

    public class StatusData : Java.Lang.Object
    {
        public sealed class ScannerStates : Java.Lang.Enum
        {
            ScannerStates(string name) : base(System.IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer) { this.name = name; }
            readonly string name;
            public override string ToString() => name;
            public static ScannerStates Disabled { get; } = new ScannerStates("Disabled");
            public static ScannerStates Error { get; } = new ScannerStates("Error");
            public static ScannerStates Idle { get; } = new ScannerStates("Idle");
            public static ScannerStates Scanning { get; } = new ScannerStates("Scanning");
            public static ScannerStates Waiting { get; } = new ScannerStates("Waiting");
        }

        public ScannerStates State { get; set; }
    }

    public class ScanDataCollection : Java.Lang.Object
    {
        public sealed class LabelType : Java.Lang.Enum
        {
            LabelType(string name) : base(System.IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer) { this.name = name; }
            readonly string name;
            public override string ToString() => name;
            public static LabelType Ean128 { get; } = new LabelType("Ean128");
            public static LabelType Gs1Databar { get; } = new LabelType("Gs1Databar");
            public static LabelType Gs1DatabarExp { get; } = new LabelType("Gs1DatabarExp");
            public static LabelType Gs1DatabarLim { get; } = new LabelType("Gs1DatabarLim");
            public static LabelType Qrcode { get; } = new LabelType("Qrcode");
        }

        public class ScanData : Java.Lang.Object
        {
            public string Data { get; set; }
            public LabelType LabelType { get; set; }
            public byte[] GetRawData() => Encoding.UTF8.GetBytes(Data);
        }

        public ScannerResults Result { get; set; }
        readonly List<ScanData> scanData = new List<ScanData>();
        public IList<ScanData> GetScanData() => scanData;
    }

    public class Scanner : Java.Lang.Object
    {
        public sealed class TriggerTypes : Java.Lang.Enum
        {
            TriggerTypes(string name) : base(System.IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer) { this.name = name; }
            readonly string name;
            public override string ToString() => name;
            public static TriggerTypes Hard { get; } = new TriggerTypes("Hard");
            public static TriggerTypes SoftAlways { get; } = new TriggerTypes("SoftAlways");
        }

        public class DataEventArgs : EventArgs
        {
            public DataEventArgs(ScanDataCollection p0) { P0 = p0; }
            public ScanDataCollection P0 { get; }
        }

        public class StatusEventArgs : EventArgs
        {
            public StatusEventArgs(StatusData p0) { P0 = p0; }
            public StatusData P0 { get; }
        }

        /// <summary>The scanner the barcode manager gave out last (the device's one reader).</summary>
        public static Scanner Last { get; internal set; }

        ScannerConfig config = new ScannerConfig();

        public event EventHandler<DataEventArgs> Data;
        public event EventHandler<StatusEventArgs> Status;
        public bool IsEnabled { get; private set; }
        public bool IsReadPending { get; private set; }
        public TriggerTypes TriggerType { get; set; }

        void SetStatus(StatusData.ScannerStates state) => Status?.Invoke(this, new StatusEventArgs(new StatusData { State = state }));

        public void Enable() { IsEnabled = true; SetStatus(StatusData.ScannerStates.Idle); }
        public void Disable() { IsEnabled = false; IsReadPending = false; SetStatus(StatusData.ScannerStates.Disabled); }
        public void Read() { IsReadPending = true; SetStatus(StatusData.ScannerStates.Waiting); }
        public void CancelRead() { IsReadPending = false; SetStatus(StatusData.ScannerStates.Idle); }
        public void Release() => Disable();
        public ScannerConfig GetConfig() => config;
        public void SetConfig(ScannerConfig config) => this.config = config;

        /// <summary>A label under the beam: it ends a pending read of the enabled scanner (true), else nothing reads it.</summary>
        public bool Decode(string data, ScanDataCollection.LabelType labelType)
        {
            if (!IsEnabled || !IsReadPending) return false;
            SetStatus(StatusData.ScannerStates.Scanning);
            IsReadPending = false;
            var collection = new ScanDataCollection { Result = ScannerResults.Success };
            collection.GetScanData().Add(new ScanDataCollection.ScanData { Data = data, LabelType = labelType });
            Data?.Invoke(this, new DataEventArgs(collection));
            SetStatus(StatusData.ScannerStates.Idle);
            return true;
        }
    }

    public class ScannerConfig : Java.Lang.Object
    {
        public sealed class SupplementalMode : Java.Lang.Enum
        {
            SupplementalMode(string name) : base(System.IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer) { this.name = name; }
            readonly string name;
            public override string ToString() => name;
            public static SupplementalMode Auto { get; } = new SupplementalMode("Auto");
            public static SupplementalMode Always { get; } = new SupplementalMode("Always");
            public static SupplementalMode No { get; } = new SupplementalMode("No");
        }

        public DecoderParameters DecoderParams { get; } = new DecoderParameters();
        public ReaderParameters ReaderParams { get; } = new ReaderParameters();

        public class DecoderParameters : Java.Lang.Object
        {
            public class BaseDecoder : Java.Lang.Object
            {
                public bool Enabled { get; set; }
            }

            public class UpcEanParameters : Java.Lang.Object
            {
                public bool BooklandCode { get; set; }
                public bool CouponCode { get; set; }
                public bool Supplemental2 { get; set; }
                public bool Supplemental5 { get; set; }
                public SupplementalMode SupplementalMode { get; set; } = SupplementalMode.Auto;
                public int SupplementalRetries { get; set; }
            }

            public UpcEanParameters UpcEanParams { get; } = new UpcEanParameters();
            public class AustralianPostalDecoder : BaseDecoder { }
            public AustralianPostalDecoder AustralianPostal { get; } = new AustralianPostalDecoder();
            public class AztecDecoder : BaseDecoder { }
            public AztecDecoder Aztec { get; } = new AztecDecoder();
            public class CanadianPostalDecoder : BaseDecoder { }
            public CanadianPostalDecoder CanadianPostal { get; } = new CanadianPostalDecoder();
            public class Chinese2of5Decoder : BaseDecoder { }
            public Chinese2of5Decoder Chinese2of5 { get; } = new Chinese2of5Decoder();
            public class CodaBarDecoder : BaseDecoder { }
            public CodaBarDecoder CodaBar { get; } = new CodaBarDecoder();
            public class Code11Decoder : BaseDecoder { }
            public Code11Decoder Code11 { get; } = new Code11Decoder();
            public class Code128Decoder : BaseDecoder { }
            public Code128Decoder Code128 { get; } = new Code128Decoder();
            public class Code39Decoder : BaseDecoder { }
            public Code39Decoder Code39 { get; } = new Code39Decoder();
            public class Code93Decoder : BaseDecoder { }
            public Code93Decoder Code93 { get; } = new Code93Decoder();
            public class CompositeABDecoder : BaseDecoder { }
            public CompositeABDecoder CompositeAB { get; } = new CompositeABDecoder();
            public class CompositeCDecoder : BaseDecoder { }
            public CompositeCDecoder CompositeC { get; } = new CompositeCDecoder();
            public class DataMatrixDecoder : BaseDecoder { }
            public DataMatrixDecoder DataMatrix { get; } = new DataMatrixDecoder();
            public class D2of5Decoder : BaseDecoder { }
            public D2of5Decoder D2of5 { get; } = new D2of5Decoder();
            public class DutchPostalDecoder : BaseDecoder { }
            public DutchPostalDecoder DutchPostal { get; } = new DutchPostalDecoder();
            public class Ean13Decoder : BaseDecoder { }
            public Ean13Decoder Ean13 { get; } = new Ean13Decoder();
            public class Ean8Decoder : BaseDecoder { }
            public Ean8Decoder Ean8 { get; } = new Ean8Decoder();
            public class Gs1DatabarExpDecoder : BaseDecoder { }
            public Gs1DatabarExpDecoder Gs1DatabarExp { get; } = new Gs1DatabarExpDecoder();
            public class Gs1DatabarLimDecoder : BaseDecoder { }
            public Gs1DatabarLimDecoder Gs1DatabarLim { get; } = new Gs1DatabarLimDecoder();
            public class Gs1DatabarDecoder : BaseDecoder { }
            public Gs1DatabarDecoder Gs1Databar { get; } = new Gs1DatabarDecoder();
            public class HanXinDecoder : BaseDecoder { }
            public HanXinDecoder HanXin { get; } = new HanXinDecoder();
            public class I2of5Decoder : BaseDecoder { }
            public I2of5Decoder I2of5 { get; } = new I2of5Decoder();
            public class JapanesePostalDecoder : BaseDecoder { }
            public JapanesePostalDecoder JapanesePostal { get; } = new JapanesePostalDecoder();
            public class Korean3of5Decoder : BaseDecoder { }
            public Korean3of5Decoder Korean3of5 { get; } = new Korean3of5Decoder();
            public class Matrix2of5Decoder : BaseDecoder { }
            public Matrix2of5Decoder Matrix2of5 { get; } = new Matrix2of5Decoder();
            public class MaxiCodeDecoder : BaseDecoder { }
            public MaxiCodeDecoder MaxiCode { get; } = new MaxiCodeDecoder();
            public class MicroPDFDecoder : BaseDecoder { }
            public MicroPDFDecoder MicroPDF { get; } = new MicroPDFDecoder();
            public class MicroQRDecoder : BaseDecoder { }
            public MicroQRDecoder MicroQR { get; } = new MicroQRDecoder();
            public class MsiDecoder : BaseDecoder { }
            public MsiDecoder Msi { get; } = new MsiDecoder();
            public class Pdf417Decoder : BaseDecoder { }
            public Pdf417Decoder Pdf417 { get; } = new Pdf417Decoder();
            public class QrCodeDecoder : BaseDecoder { }
            public QrCodeDecoder QrCode { get; } = new QrCodeDecoder();
            public class Tlc39Decoder : BaseDecoder { }
            public Tlc39Decoder Tlc39 { get; } = new Tlc39Decoder();
            public class TriOptic39Decoder : BaseDecoder { }
            public TriOptic39Decoder TriOptic39 { get; } = new TriOptic39Decoder();
            public class UkPostalDecoder : BaseDecoder { }
            public UkPostalDecoder UkPostal { get; } = new UkPostalDecoder();
            public class UpcaDecoder : BaseDecoder { }
            public UpcaDecoder Upca { get; } = new UpcaDecoder();
            public class Upce0Decoder : BaseDecoder { }
            public Upce0Decoder Upce0 { get; } = new Upce0Decoder();
            public class Upce1Decoder : BaseDecoder { }
            public Upce1Decoder Upce1 { get; } = new Upce1Decoder();
            public class Us4StateFicsDecoder : BaseDecoder { }
            public Us4StateFicsDecoder Us4StateFics { get; } = new Us4StateFicsDecoder();
            public class UsPostNetDecoder : BaseDecoder { }
            public UsPostNetDecoder UsPostNet { get; } = new UsPostNetDecoder();
            public class UsPlanetDecoder : BaseDecoder { }
            public UsPlanetDecoder UsPlanet { get; } = new UsPlanetDecoder();
            public class Us4StateDecoder : BaseDecoder { }
            public Us4StateDecoder Us4State { get; } = new Us4StateDecoder();
        }

        public class ReaderParameters : Java.Lang.Object
        {
            public class ContinuousReadParameters : Java.Lang.Object
            {
                public bool IsContinuousScan { get; set; }
                public int SameSymbolTimeout { get; set; }
                public int DifferentSymbolTimeout { get; set; }
            }

            public class ReaderSpecificParameters : Java.Lang.Object
            {
                public class SpecificParameters : Java.Lang.Object
                {
                    public ContinuousReadParameters ContinuousRead { get; } = new ContinuousReadParameters();
                }

                public class ImagerSpecificParameters : SpecificParameters
                {
                    public sealed class PicklistExs : Java.Lang.Enum
                    {
                        PicklistExs(string name) : base(System.IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer) { this.name = name; }
                        readonly string name;
                        public override string ToString() => name;
                        public static PicklistExs Disabled { get; } = new PicklistExs("Disabled");
                        public static PicklistExs Enabled { get; } = new PicklistExs("Enabled");
                    }
                    public PicklistExs PicklistEx { get; set; } = PicklistExs.Disabled;
                }

                public ImagerSpecificParameters ImagerSpecific { get; } = new ImagerSpecificParameters();
                public SpecificParameters LaserSpecific { get; } = new SpecificParameters();
                public SpecificParameters CameraSpecific { get; } = new SpecificParameters();
            }

            public ReaderSpecificParameters ReaderSpecific { get; } = new ReaderSpecificParameters();
        }
    }
}
