// Stand-in for the CipherLab barcode reader SDK (Com.Talvavel.Barcode, the vendor's Java library as bound for Xamarin;
// not in the repo): the reader manager of the device's reader service and its settings objects. The reader service is
// played: the manager keeps the reader's active state and each settings object as it is set (Get_* fills the given
// object with the last values set, or the defaults), and every call answers S_OK; the reader type is None (no engine is
// known) and no engine decodes: a read is the reader service's broadcast (PASS_DATA_2_APP) to the application.
using System.Collections.Generic;
using Com.Talvavel.Barcode.Decoder;
using Com.Talvavel.Barcode.Decoderparams;

namespace Com.Talvavel.Barcode
{
    public enum ClResult { SOk = 0 }

    public enum BcReaderType
    {
        None, Cl1dSm1, Cl2dSm2Sdc, Intermec2DEX25, Moto1DSE1524, Moto1DSE955, Moto1DSE965, Moto1DSE965E, Moto1DSE965I, Moto2D4500,
        Moto2DPL4507, Se4750mr2d, Se4750sr2d, Se47702d, Se4850er2d
    }

    public class ReaderManager : Java.Lang.Object
    {
        static ReaderManager instance;
        readonly Dictionary<System.Type, object> settings = new Dictionary<System.Type, object>();

        /// <summary>The manager of the device's reader service, one for the process.</summary>
        public static ReaderManager InitInstance(Android.Content.Context context) => instance ?? (instance = new ReaderManager());

        public bool Active { get; private set; }
        public BcReaderType ReaderType => BcReaderType.None;
        public string Get_BarcodeServiceVer() => string.Empty;
        public ClResult SetActive(bool active) { Active = active; return ClResult.SOk; }
        public ClResult SoftScanTrigger() => ClResult.SOk;
        public void Release() { }

        public ClResult Get_ReaderOutputConfiguration(ReaderOutputConfiguration configuration) => Get(configuration);
        public ClResult Set_ReaderOutputConfiguration(ReaderOutputConfiguration configuration) => Set(configuration);
        public ClResult Set_ReaderOutputConfiguration(ReaderOutputConfiguration configuration, ReaderProfile profile) => Set(configuration);
        public ClResult Get_Symbology(ISymbologyInterface symbology) => Get(symbology);
        public ClResult Set_Symbology(ISymbologyInterface symbology) => Set(symbology);
        public ClResult Get_Decoders_Status(Decoders decoders) => Get(decoders);
        public ClResult Set_Decoders_Status(Decoders decoders) => Set(decoders);
        public ClResult Get_NotificationParams(NotificationParams notification) => Get(notification);
        public ClResult Set_NotificationParams(NotificationParams notification) => Set(notification);

        ClResult Set(object value)
        {
            settings[value.GetType()] = Copy(value, System.Activator.CreateInstance(value.GetType()));
            return ClResult.SOk;
        }

        ClResult Get(object value)
        {
            if (settings.TryGetValue(value.GetType(), out object kept))
                Copy(kept, value);
            return ClResult.SOk;
        }

        static object Copy(object from, object to)
        {
            foreach (var field in from.GetType().GetFields())
                field.SetValue(to, field.GetValue(from));
            return to;
        }
    }
}

namespace Com.Talvavel.Barcode.Decoder
{
    public enum Enable_State { False = 0, True = 1, NotSupport = 2 }
    public enum KeyboardEmulationType { None = 0 }
    public enum OutputEnterWay { Disable = 0 }
    public enum SymbologyType { Codabar, Ean13 }
    public enum BeepType { Mute = 0, Default = 1 }
    public enum AddonsType { Disable = 0, AutoDiscriminate = 1 }
}

namespace Com.Talvavel.Barcode.Decoderparams
{
    public interface ISymbologyInterface
    {
        SymbologyType SymbologyType { get; }
    }

    public class Codabar : Java.Lang.Object, ISymbologyInterface
    {
        public Enable_State Enable = Enable_State.True;
        public SymbologyType SymbologyType => SymbologyType.Codabar;
    }

    public class Ean13 : Java.Lang.Object, ISymbologyInterface
    {
        public AddonsType Addon2, Addon5;
        public SymbologyType SymbologyType => SymbologyType.Ean13;
    }

    /// <summary>The switches of each decoder (all on, as a reader comes).</summary>
    public class Decoders : Java.Lang.Object
    {
        public Decoders()
        {
            foreach (var field in GetType().GetFields())
                field.SetValue(this, Enable_State.True);
        }

        public Enable_State EnableAustrailianPostal, EnableAztec, EnableChinese2Of5, EnableCodabar;
        public Enable_State EnableCode11, EnableCode128, EnableCode39, EnableCode93;
        public Enable_State EnableCompositeCCAB, EnableCompositeCCC, EnableCompositeTlc39, EnableDataMatrix;
        public Enable_State EnableDutchPostal, EnableEanJan13, EnableEanJan8, EnableGs1128;
        public Enable_State EnableGs1DataBar14, EnableGs1DataBarExpanded, EnableGs1DataBarLimited, EnableIndustrial2Of5;
        public Enable_State EnableInterleaved2Of5, EnableIsbt128, EnableJapanPostal, EnableMatrix2Of5;
        public Enable_State EnableMaxiCode, EnableMicroPDF417, EnableMicroQR, EnableMsi;
        public Enable_State EnablePDF417, EnableQRcode, EnableTriopticCode39, EnableUKPostal;
        public Enable_State EnableUPUFICSPostal, EnableUSPSPostal, EnableUSPlanet, EnableUSPostnet;
        public Enable_State EnableUccCoupon, EnableUpcA, EnableUpcE, EnableUpcE1;
    }

    public class ReaderOutputConfiguration : Java.Lang.Object
    {
        public KeyboardEmulationType EnableKeyboardEmulation;
        public OutputEnterWay AutoEnterWay;
        public Enable_State ShowCodeLen, ShowCodeType;
        public string SzPrefixCode, SzSuffixCode;
    }

    public class ReaderProfile : Java.Lang.Object
    {
        public ReaderProfile(bool apply) { }
    }

    public class NotificationParams : Java.Lang.Object
    {
        public BeepType ReaderBeep = BeepType.Default;
    }
}
