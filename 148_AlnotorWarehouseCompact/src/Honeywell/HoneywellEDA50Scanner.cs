/*
 * Drives the device's barcode readers through the AIDC manager. The constructor requests the
 * manager, and OnCreated opens a reader per listed device, registers this object as listener,
 * applies stored or default settings, enables trigger control and claims each reader. TurnOn and
 * TurnOff switch trigger mode on the readers, and calls made before OnCreated are held in deferred
 * flags. Each decoded barcode turns scanning off before it is reported through OnScan, so the
 * caller turns it on again for the next scan. Symbology flags are read from the first reader and
 * written to all of them.
 */
using Android.Content;
using Android.Views;
using Alnotor;
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Com.Honeywell.Aidc;
using Java.Lang;
using System;
using System.Collections.Generic;
using DSystem = System;

namespace Alnotor.Warehouse.Compact.Honeywell
{
    /// <summary>
    /// Implements the three SDK callback interfaces itself, so this one object is the manager's
    /// creation callback and also the barcode and trigger listener of every reader.
    /// </summary>
    public class HoneywellEDA50Scanner : BarcodeScanner, AidcManager.ICreatedCallback, BarcodeReader.IBarcodeListener, BarcodeReader.ITriggerListener
    {
        /// <summary>
        /// Key code matched by the global key handlers to start and stop the software trigger.
        /// </summary>
        private const Keycode ScanKeyCode = (Keycode)65535;

        /// <summary>
        /// True between a software trigger start and its stop; a key down while it is true stops
        /// the scan instead of starting another.
        /// </summary>
        private bool softStarted = false;
        /// <summary>
        /// Scanning state reported by IsTurnedOn; key events are ignored while it is false, and a
        /// decoded barcode sets it back to false through TurnOff.
        /// </summary>
        private bool isTurned = false;

        /// <summary>
        /// Records a TurnOn or TurnOff that arrived before OnCreated, so it can be applied once
        /// readers exist; TurnOff clears a pending TurnOn.
        /// </summary>
        private bool deferredTurnOn = false;
        private bool deferredTurnOff = false;

        private AidcManager manager = null;
        /// <summary>
        /// One entry per device the manager lists. It is created empty in the constructor, so loops
        /// over it do nothing before OnCreated, and Dispose empties it.
        /// </summary>
        private IList<BarcodeReader> readers;

        private Context context;
        /// <summary>
        /// Set in OnCreated once a non-null reader has been created; until then TurnOn and TurnOff
        /// only record deferred requests.
        /// </summary>
        private bool created = false;

        /// <summary>
        /// Symbology flags taken from the first reader after startup settings are applied. They are
        /// refreshed after the settings screen and written back by EnableDefaultBarcodeTypes.
        /// </summary>
        private Dictionary<BarcodeType, bool> defaultProperties;
        /// <summary>
        /// Snapshot taken by BackupSymbologySettings; RestoreSymbologySettings does nothing while
        /// it is null.
        /// </summary>
        private Dictionary<BarcodeType, bool> properties;

        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
        {
            if (!isTurned)
            {
                return;
            }
            // Repeat events from a held key are dropped, so holding the key does not toggle the
            // scan on and off.
            if ((e.Event == null) || (e.Event.RepeatCount > 0))
            {
                return;
            }
            switch (e.KeyCode)
            {
                case ScanKeyCode:
                    // The first key down starts the software trigger on every reader; a key down
                    // while a scan is still started stops it instead.
                    if (!softStarted)
                    {
                        SoftwareTrigger(true);
                        softStarted = true;
                        break;
                    }
                    SoftwareTrigger(false);
                    softStarted = false;
                    break;
            }
        }

        protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
        {
            if (!isTurned)
            {
                return;
            }
            if ((e.Event == null) || (e.Event.RepeatCount > 0))
            {
                return;
            }
            switch (e.KeyCode)
            {
                case ScanKeyCode:
                    // Releasing the key ends a scan started by key down, so a press and hold scans
                    // only while the key is held.
                    if (softStarted)
                    {
                        SoftwareTrigger(false);
                        softStarted = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Sends the same trigger state to every reader; with no readers yet it does nothing.
        /// </summary>
        private void SoftwareTrigger(bool flag)
        {
            foreach (BarcodeReader reader in readers)
                reader.SoftwareTrigger(flag);
        }

        public override bool IsTurnedOn
        {
            get { return isTurned; }
        }

        public override void TurnOn()
        {
            if (!isTurned)
            {
                // Before OnCreated there are no readers to switch, so the request is stored and
                // OnCreated later marks the scanner on.
                if (!created)
                {
                    deferredTurnOn = true;
                    return;
                }
                if (readers != null)
                {
                    foreach (var reader in readers)
                    {
                        isTurned = true;
                        EnableTrigger(reader, true);
                    }
                }
            }
        }

        public override void TurnOff()
        {
            // A TurnOff before OnCreated cancels a pending TurnOn, so of the two calls the last
            // one made decides the deferred state.
            if (!created)
                deferredTurnOn = false;
            if (isTurned)
            {
                if (!created)
                {
                    deferredTurnOff = true;
                    return;
                }
                if (readers != null)
                {
                    foreach (var reader in readers)
                    {
                        isTurned = false;
                        EnableTrigger(reader, false);
                    }
                }
            }
        }

        public HoneywellEDA50Scanner(Context context)
        {
            readers = new List<BarcodeReader>();
            this.context = context;
            // The manager arrives later through OnCreated, since this object is passed as the
            // creation callback; until then readers stays empty.
            AidcManager.Create(context, this);
        }

        ~HoneywellEDA50Scanner()
        {
            // Runs the same cleanup as an explicit Dispose. A second call finds an empty reader
            // list and a null manager, so only base.Dispose runs again.
            Dispose();
        }

        public override void Dispose()
        {
            if (readers != null)
            {
                foreach (var reader in readers)
                {
                    // Each reader is closed and detached from this listener before it is disposed,
                    // and the list is cleared afterwards so later loops see no readers.
                    reader.Close();
                    
                    RemoveListeners(reader);
                    reader.Dispose();
                }
                readers.Clear();
            }
            if (manager != null)
            {
                manager.Dispose();
                manager = null;
            }

            base.Dispose();
        }

        private void AddListeners(BarcodeReader reader)
        {
            if (reader != null)
            {
                reader.AddBarcodeListener(this);
                reader.AddTriggerListener(this);
            }
        }

        private void RemoveListeners(BarcodeReader reader)
        {
            if (reader != null)
            {
                reader.RemoveBarcodeListener(this);
                reader.RemoveTriggerListener(this);
            }
        }

        /// <summary>
        /// Switches a reader's trigger control property between autoControl and disable. Any
        /// exception is swallowed, so one failing reader does not stop the loops in TurnOn, TurnOff
        /// or OnCreated.
        /// </summary>
        private void EnableTrigger(BarcodeReader reader, bool enable)
        {
            try
            {
                if (reader != null)
                {
                    var value = enable ? "autoControl" : "disable";
                    reader.SetProperty("TRIG_CONTROL_MODE", value);
                }
            }
            catch (DSystem.Exception)
            { }
        }


        /// <summary>
        /// Runs once the manager exists: every listed device gets a reader, and each non-null
        /// reader gets this object as listener and marks the scanner created, at which point a
        /// deferred TurnOff is replayed.
        /// </summary>
        public void OnCreated(AidcManager p0)
        {
            this.manager = p0;
            var devices = manager.ListBarcodeDevices();
            foreach (BarcodeReaderInfo device in devices)
            {
                var newReader = manager.CreateBarcodeReader(device.Name);
                readers.Add(newReader);

                if (newReader != null)
                {
                    AddListeners(newReader);
                    created = true;

                    if (deferredTurnOff)
                    {
                        deferredTurnOff = false;
                        TurnOff();
                    }
                }
            }


            if (readers != null && readers.Count > 0)
            {
                LoadSystemBarcodeSettings();
                defaultProperties = GetSymbologiesEnabling(readers[0]);
                // Stored settings were applied to the first reader only, so when there are several
                // readers its symbology flags are copied to the rest.
                if (readers.Count > 1)
                    SetSymbologiesEnabling(defaultProperties);
            }

            foreach (var reader in readers)
            {
                // Trigger control is enabled and each reader claimed whether or not TurnOn was
                // called; a deferred TurnOn therefore only needs to set isTurned, which gates the
                // key handlers and later TurnOn and TurnOff calls.
                EnableTrigger(reader, true);
                reader.Claim();
                if (deferredTurnOn)
                {
                    deferredTurnOn = false;
                    isTurned = true;
                }
            }
        }

        public void OnBarcodeEvent(BarcodeReadEvent p0)
        {
            // Scanning is switched off before the data is handled, so each decoded barcode leaves
            // the scanner off until TurnOn is called again.
            TurnOff();
            var code = p0.BarcodeData;
            // For these two code identifiers the data goes through Ean128.Format. Its result
            // replaces the raw data only when it is non-empty, so when formatting yields nothing
            // the original text is kept.
            if (p0.CodeId == "I" || p0.CodeId == "}")
            {
                var ean128 = Ean128.Format(code);
                if (!string.IsNullOrEmpty(ean128))
                    code = ean128;
            }

            AudioPlayer.PlayBarcode();
            OnScan(code);
        }

        public void OnFailureEvent(BarcodeFailureEvent p0)
        {
            // Clearing softStarted after a failed decode lets the next key down start a new scan
            // rather than stop the failed one.
            if (softStarted)
            {
                softStarted = false;
            }
        }

        public void OnTriggerEvent(TriggerStateChangeEvent p0)
        {
        }

        #region Barcode enabling/disabling

        /// <summary>
        /// Reads every property of the reader and keeps only names that map to a BarcodeType,
        /// casting each value to bool. On any exception the error is logged and the entries
        /// gathered so far are returned, so callers can get a partial or empty map; a null reader
        /// gives an empty map.
        /// </summary>
        private Dictionary<BarcodeType, bool> GetSymbologiesEnabling(BarcodeReader reader)
        {
            var result = new Dictionary<BarcodeType, bool>();
            try
            {
                if (reader != null)
                {
                    foreach (var item in reader.AllProperties)
                    {
                        var type = String2BarcodeType(item.Key);
                        if (type != BarcodeType.Unknown)
                        {
                            result.Add(type, (bool)item.Value);
                        }
                    }
                }
            }
            catch (DSystem.Exception ex)
            {
                Log.Write("Error while read device properties.", ex);
            }

            return result;
        }

        /// <summary>
        /// Converts each flag to its property name, skipping types with no name, and sends the same
        /// property map to every reader. An empty result writes nothing. A null map throws inside
        /// the try and is only logged, as with EnableDefaultBarcodeTypes called before OnCreated
        /// has set defaultProperties.
        /// </summary>
        private void SetSymbologiesEnabling(Dictionary<BarcodeType, bool> props)
        {
            try
            {
                if (readers != null)
                {
                    
                    var symbologies = new Dictionary<string, Java.Lang.Object>();

                    foreach (var item in  props)
                    {
                        var constant = BarcodeType2String(item.Key);

                        if (!string.IsNullOrEmpty(constant))
                        {
                            symbologies.Add(constant, item.Value);
                        }
                    }

                    if (symbologies.Count > 0)
                    {
                        foreach (var reader in readers)
                        {
                            reader.SetProperties(symbologies);
                        }
                    }
                }
            }
            catch (DSystem.Exception ex)
            {
                Log.Write("Error while write device properties.", ex);
            }
        }

        /// <summary>
        /// Maps one reader property to a (BarcodeType, bool) pair. A name without a mapping gives
        /// (Unknown, false), and its value is not cast.
        /// </summary>
        private Tuple<BarcodeType, bool> ConvertProperty(string name, object value)
        {
            var result = new Tuple<BarcodeType, bool>(BarcodeType.Unknown, false);
            var type = String2BarcodeType(name);
            if (type != BarcodeType.Unknown)
            {
                result = new Tuple<BarcodeType, bool>(type, (bool)value);
            }
            return result;
        }

        /// <summary>
        /// Reverse of the overload above: an unmapped type yields an empty name with a plain object
        /// as value, so callers can test the name for emptiness.
        /// </summary>
        private Tuple<string, object> ConvertProperty(BarcodeType type, bool value)
        {
            var result = new Tuple<string, object>(string.Empty, new object());
            var constant = BarcodeType2String(type);
            if (!string.IsNullOrEmpty(constant))
            {
                result = new Tuple<string, object>(constant, value);
            }

            return result;
        }

        /// <summary>
        /// Gives the reader property name for a symbology, or an empty string for any type not
        /// listed, which every caller treats as skip. These cases must stay the exact inverse of
        /// String2BarcodeType, or a flag read from a reader could not be written back, or the other
        /// way round.
        /// </summary>
        private string BarcodeType2String(BarcodeType type)
        {
            var result = string.Empty;
            switch (type)
            {
                case BarcodeType.Code128:
                    result = "DEC_CODE128_ENABLED";
                    break;
                case BarcodeType.Code128Isbt:
                    result = "DEC_C128_ISBT_ENABLED";
                    break;
                case BarcodeType.Code39:
                    result = "DEC_CODE39_ENABLED";
                    break;
                case BarcodeType.Code93:
                    result = "DEC_CODE93_ENABLED";
                    break;
                case BarcodeType.StandardTwoOfFive:
                    result = "DEC_S25_ENABLED";
                    break;
                case BarcodeType.InterleavedTwoOfFive:
                    result = "DEC_I25_ENABLED";
                    break;
                case BarcodeType.IATATwoOfFive:
                    result = "DEC_IATA25_ENABLED";
                    break;
                case BarcodeType.MatrixTwoOfFive:
                    result = "DEC_M25_ENABLED";
                    break;
                case BarcodeType.UPCA:
                    result = "DEC_UPCA_ENABLE";
                    break;
                case BarcodeType.EAN13CheckDigitTransmit:
                    result = "DEC_EAN13_CHECK_DIGIT_TRANSMIT";
                    break;
                case BarcodeType.UPCA2:
                    result = "DEC_UPCE0_ENABLED";
                    break;
                case BarcodeType.UPCA2CheckDigitPreamble:
                    result = "DEC_UPCE1_ENABLED";
                    break;
                case BarcodeType.EAN8:
                    result = "DEC_EAN8_ENABLED";
                    break;
                case BarcodeType.EAN13:
                    result = "DEC_EAN13_ENABLED";
                    break;
                case BarcodeType.CodaBar:
                    result = "DEC_CODABAR_ENABLED";
                    break;
                case BarcodeType.MSI:
                    result = "DEC_MSI_ENABLED";
                    break;
                case BarcodeType.Code11:
                    result = "DEC_CODE11_ENABLED";
                    break;
                case BarcodeType.Trioptic:
                    result = "DEC_TRIOPTIC_ENABLED";
                    break;
                case BarcodeType.Gs1_128Indentification:
                    result = "DEC_GS1_128_ENABLED";
                    break;
                case BarcodeType.Hk25:
                    result = "DEC_HK25_ENABLED";
                    break;
                case BarcodeType.KoreanPostal:
                    result = "DEC_KOREA_POST_ENABLED";
                    break;
                case BarcodeType.Pdf417:
                    result = "DEC_PDF417_ENABLED";
                    break;
                case BarcodeType.GS1Databar:
                    result = "DEC_RSS_14_ENABLED";
                    break;
                case BarcodeType.Hanxin:
                    result = "DEC_HANXIN_ENABLED";
                    break;
                case BarcodeType.GS1DatabarExpanded:
                    result = "DEC_RSS_EXPANDED_ENABLED";
                    break;
                case BarcodeType.GS1DatabarLimited:
                    result = "DEC_RSS_LIMITED_ENABLED";
                    break;
                case BarcodeType.CodaBlockA:
                    result = "DEC_CODABLOCK_A_ENABLED";
                    break;
                case BarcodeType.Tlc39:
                    result = "DEC_TLC39_ENABLED";
                    break;
                case BarcodeType.Maxicode:
                    result = "DEC_MAXICODE_ENABLED";
                    break;
                case BarcodeType.Aztec:
                    result = "DEC_AZTEC_ENABLED";
                    break;
                case BarcodeType.MicroPdf:
                    result = "DEC_MICROPDF_ENABLED";
                    break;
                case BarcodeType.Datamatrix:
                    result = "DEC_DATAMATRIX_ENABLED";
                    break;
                case BarcodeType.Telepen:
                    result = "DEC_TELEPEN_ENABLED";
                    break;
                case BarcodeType.QrCode:
                    result = "DEC_QR_ENABLED";
                    break;
                case BarcodeType.Composite:
                    result = "DEC_COMPOSITE_ENABLED";
                    break;
            }

            return result;
        }

        /// <summary>
        /// Inverse of BarcodeType2String. Any other property name yields Unknown, which is how
        /// GetSymbologiesEnabling drops every property not listed here.
        /// </summary>
        private BarcodeType String2BarcodeType(string constant)
        {
            var result = BarcodeType.Unknown;
            switch (constant)
            {
                case "DEC_CODE128_ENABLED":
                    result = BarcodeType.Code128;
                    break;
                case "DEC_C128_ISBT_ENABLED":
                    result = BarcodeType.Code128Isbt;
                    break;
                case "DEC_CODE39_ENABLED":
                    result = BarcodeType.Code39;
                    break;
                case "DEC_CODE93_ENABLED":
                    result = BarcodeType.Code93;
                    break;
                case "DEC_S25_ENABLED":
                    result = BarcodeType.StandardTwoOfFive;
                    break;
                case "DEC_I25_ENABLED":
                    result = BarcodeType.InterleavedTwoOfFive;
                    break;
                case "DEC_IATA25_ENABLED":
                    result = BarcodeType.IATATwoOfFive;
                    break;
                case "DEC_M25_ENABLED":
                    result = BarcodeType.MatrixTwoOfFive;
                    break;
                case "DEC_UPCA_ENABLE":
                    result = BarcodeType.UPCA;
                    break;
                case "DEC_EAN13_CHECK_DIGIT_TRANSMIT":
                    result = BarcodeType.EAN13CheckDigitTransmit;
                    break;
                case "DEC_UPCE0_ENABLED":
                    result = BarcodeType.UPCA2;
                    break;
                case "DEC_UPCE1_ENABLED":
                    result = BarcodeType.UPCA2CheckDigitPreamble;
                    break;
                case "DEC_EAN8_ENABLED":
                    result = BarcodeType.EAN8;
                    break;
                case "DEC_EAN13_ENABLED":
                    result = BarcodeType.EAN13;
                    break;
                case "DEC_CODABAR_ENABLED":
                    result = BarcodeType.CodaBar;
                    break;
                case "DEC_MSI_ENABLED":
                    result = BarcodeType.MSI;
                    break;
                case "DEC_CODE11_ENABLED":
                    result = BarcodeType.Code11;
                    break;
                case "DEC_TRIOPTIC_ENABLED":
                    result = BarcodeType.Trioptic;
                    break;
                case "DEC_GS1_128_ENABLED":
                    result = BarcodeType.Gs1_128Indentification;
                    break;
                case "DEC_HK25_ENABLED":
                    result = BarcodeType.Hk25;
                    break;
                case "DEC_KOREA_POST_ENABLED":
                    result = BarcodeType.KoreanPostal;
                    break;
                case "DEC_PDF417_ENABLED":
                    result = BarcodeType.Pdf417;
                    break;
                case "DEC_RSS_14_ENABLED":
                    result = BarcodeType.GS1Databar;
                    break;
                case "DEC_HANXIN_ENABLED":
                    result = BarcodeType.Hanxin;
                    break;
                case "DEC_RSS_EXPANDED_ENABLED":
                    result = BarcodeType.GS1DatabarExpanded;
                    break;
                case "DEC_RSS_LIMITED_ENABLED":
                    result = BarcodeType.GS1DatabarLimited;
                    break;
                case "DEC_CODABLOCK_A_ENABLED":
                    result = BarcodeType.CodaBlockA;
                    break;
                case "DEC_TLC39_ENABLED":
                    result = BarcodeType.Tlc39;
                    break;
                case "DEC_MAXICODE_ENABLED":
                    result = BarcodeType.Maxicode;
                    break;
                case "DEC_AZTEC_ENABLED":
                    result = BarcodeType.Aztec;
                    break;
                case "DEC_MICROPDF_ENABLED":
                    result = BarcodeType.MicroPdf;
                    break;
                case "DEC_DATAMATRIX_ENABLED":
                    result = BarcodeType.Datamatrix;
                    break;
                case "DEC_TELEPEN_ENABLED":
                    result = BarcodeType.Telepen;
                    break;
                case "DEC_QR_ENABLED":
                    result = BarcodeType.QrCode;
                    break;
                case "DEC_COMPOSITE_ENABLED":
                    result = BarcodeType.Composite;
                    break;
            }

            return result;
        }

        #endregion

        #region Backup and restore for symbology settings

        /// <summary>
        /// Only the first reader is read; its flags stand for all readers, matching how OnCreated
        /// and SetSymbologiesEnabling keep the readers on one set of flags.
        /// </summary>
        public override void BackupSymbologySettings()
        {
            if (readers != null && readers.Count > 0)
            {
                properties = GetSymbologiesEnabling(readers[0]);
            }
        }

        /// <summary>
        /// Writes the last backup to every reader; without a prior backup nothing changes.
        /// </summary>
        public override void RestoreSymbologySettings()
        {
            if (properties != null)
                SetSymbologiesEnabling(properties);
        }

        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            if (readers != null && readers.Count > 0)
            {
                if (enableOnlyThis)
                {
                    // Because enable/disable properties need to have all fields in BarcodeType, first need to get current settings,
                    // after that change enabling/disabling
                    var props = GetSymbologiesEnabling(readers[0]);
                    // Example: the current flags {Code128: true, EAN13: true, QrCode: false} with
                    // type EAN13 become {Code128: false, EAN13: true, QrCode: false}. A type
                    // absent from the current flags leaves every listed flag false.
                    var resultProps = new Dictionary<BarcodeType, bool>(props.Count);

                    foreach (var item in props)
                    {
                        var t = item.Key;
                        var v = t == type;
                        resultProps.Add(t, v);
                    }
                    if (resultProps.Count > 0)
                    {
                        SetSymbologiesEnabling(resultProps);
                    }
                }
                else
                {
                    // Without enableOnlyThis, only this one property is set to true on every
                    // reader, and all other flags stay as they are.
                    SetEnablingValue(type, true);
                }
            }
        }

        /// <summary>
        /// Writes one flag to every reader, and an unmapped type writes nothing. readers is not
        /// null-checked here, so the callers check it first; an exception is logged together with
        /// the type and value.
        /// </summary>
        private void SetEnablingValue(BarcodeType type, bool value)
        {
            try
            {
                var v = BarcodeType2String(type);
                if (!string.IsNullOrEmpty(v))
                {
                    foreach (var reader in readers)
                    {
                        reader.SetProperty(v, value);
                    }
                }
            }
            catch (DSystem.Exception ex)
            {
                Log.Write(string.Format("Error while write device property. BarcodeType = {0}, Value = {1}", type, value), ex);
            }
        }

        public override void DisableBarcodeType(BarcodeType type)
        {
            if (readers != null)
            {
                SetEnablingValue(type, false);
            }
        }

        public override void EnableDefaultBarcodeTypes()
        {
            // defaultProperties is null until OnCreated has found a reader, and
            // SetSymbologiesEnabling only logs the resulting error.
            if (readers != null)
            {
                SetSymbologiesEnabling(defaultProperties);
            }
        }

        #endregion

        #region Barcode settings

        /// <summary>
        /// Copies every property of the first reader into settings storage as text, saves it, then
        /// loads it back through LoadSystemBarcodeSettings so the stored text is parsed and applied
        /// again. With no readers, readers[0] throws and the error is only logged.
        /// </summary>
        void SaveCurrentSettingsToSystem()
        {
            var settings = new SettingsStorage();
            try
            {
                foreach (var item in readers[0].AllProperties)
                {
                    var key = item.Key;
                    var value = item.Value.ToString();
                    settings[key] = value;
                }
                settings.Save();
                LoadSystemBarcodeSettings();
            }
            catch (DSystem.Exception ex)
            {
                Log.Write("HoneywellEDA50Scanner.SaveCurrentSettingsToSystem", ex);
            }
        }

        /// <summary>
        /// Applies stored settings to the first reader only: for each name in its default
        /// properties the stored value is parsed by LoadSystemSetting, and a null or empty stored
        /// value leaves that property unchanged. Without stored settings it falls back to
        /// LoadSettingsDefault. readers[0] is read outside any try, so callers must ensure a reader
        /// exists.
        /// </summary>
        void LoadSystemBarcodeSettings()
        {
            var reader = readers[0];

            var settings = new SettingsStorage();
            if (settings.Exists)
            {
                settings.Load();
                foreach (var item in reader.AllDefaultProperties)
                {
                    LoadSystemSetting(reader, item.Key, settings[item.Key]);
                }
            }
            else
            {
                LoadSettingsDefault();
            }
        }

        /// <summary>
        /// Enables a fixed set of five properties on the first reader only. LoadSystemSetting
        /// catches its own errors, so this catch only sees the exception from an empty reader list.
        /// </summary>
        void LoadSettingsDefault()
        {
            try
            {
                var reader = readers[0];
                LoadSystemSetting(reader, "DEC_EAN13_ENABLED", "true");
                LoadSystemSetting(reader, "DEC_EAN13_CHECK_DIGIT_TRANSMIT", "true");
                LoadSystemSetting(reader, "DEC_EAN8_ENABLED", "true");
                LoadSystemSetting(reader, "DEC_EAN8_CHECK_DIGIT_TRANSMIT", "true");
                LoadSystemSetting(reader, "DEC_PDF417_ENABLED", "true");
            }
            catch (DSystem.Exception ex)
            {
                Log.Write("Ошибка установки дефолтных значений", ex);
            }
        }

        void LoadSystemSetting(BarcodeReader reader, string settingName)
        {
        }

        /// <summary>
        /// Picks the property type from the text: bool first, then int, then the raw string. For
        /// example "true" is written as the boolean true, "3" as the integer 3 and "autoControl" as
        /// a string. A null or empty value is skipped, and any exception is logged with the name
        /// and value.
        /// </summary>
        void LoadSystemSetting(BarcodeReader reader, string name, string value)
        {
            if (string.IsNullOrEmpty(name))
                return;

            try
            {
                var boolValue = false;
                if (bool.TryParse(value, out boolValue))
                {
                    reader.SetProperty(name, boolValue);
                    return;
                }

                var intValue = 0;
                if (int.TryParse(value, out intValue))
                {
                    reader.SetProperty(name, intValue);
                    return;
                }

                if (!string.IsNullOrEmpty(value))
                    reader.SetProperty(name, value);
            }
            catch (DSystem.Exception ex)
            {
                Log.Write(string.Format("HoneywellEDA50Scanner.LoadDefaultSetting name = {0} value = {1}", name, value), ex);
            }
        }

        public override bool IsSettingsAvailable {
            get { return true; }
        }

        public override void ShowSettings()
        {
            if (readers != null && readers.Count > 0)
            {
                // Opens the settings editor for the first reader and subscribes to the activity
                // result; request code 0 is the value the handler matches.
                var intent = new Intent("com.honeywell.decode.intent.action.EDIT_SETTINGS");
                intent.PutExtra("barcodeReader", readers[0]);
                intent.PutExtra("activityTitle", "Настройки сканера");
                Preferences.AppPreferencesActivity.TheActivity.OnActivityResultEvent += OwnerForm_OnActivityResultEvent;
                Preferences.AppPreferencesActivity.TheActivity.StartActivityForResult(intent, 0);

                // StartActivityForResult returns without waiting for the settings screen, so this
                // copy spreads the first reader's flags as they were before any edits; the result
                // handler later saves and reloads the edited values.
                if (readers.Count > 0)
                {
                    var prop = GetSymbologiesEnabling(readers[0]);
                    if (readers.Count > 1)
                    {
                        SetSymbologiesEnabling(prop);
                    }
                }
            }
        }

        /// <summary>
        /// For request code 0 every reader is claimed again, ignoring failures; then the first
        /// reader's properties are saved and reloaded, and defaultProperties is refreshed from
        /// them. The handler unsubscribes itself on every call, so it runs for only the first
        /// result after each ShowSettings.
        /// </summary>
        private void OwnerForm_OnActivityResultEvent(object sender, ActivityResultEventArgs e)
        {
            if (e.RequestCode == 0)
            {
                if (readers != null)
                {
                    try
                    {
                        foreach (var reader in readers)
                            reader.Claim();
                    }
                    catch (DSystem.Exception)
                    {
                    }
                }
                SaveCurrentSettingsToSystem();
                LoadSystemBarcodeSettings();
                defaultProperties = GetSymbologiesEnabling(readers[0]);
            }
            Preferences.AppPreferencesActivity.TheActivity.OnActivityResultEvent -= OwnerForm_OnActivityResultEvent;
        }

        /// <summary>
        /// No on-screen scan button is offered; scans start from the scan key handlers or the
        /// readers' own trigger control.
        /// </summary>
        public override bool ShowScanButton
        {
            get
            {
                return false;
            }
        }

        #endregion
    }
}
