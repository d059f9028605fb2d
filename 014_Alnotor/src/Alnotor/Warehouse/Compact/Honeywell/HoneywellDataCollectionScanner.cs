/*
 * Drives Honeywell AIDC barcode readers behind the BarcodeScanner base class, and can also start a
 * Bluetooth RFID reader alongside them. Construction asks AidcManager to create itself and passes
 * this object as the callback. OnCreated then builds one BarcodeReader per listed device, attaches
 * barcode and trigger listeners, applies stored or default decoder properties and claims each
 * reader. Until that callback sets created, turn-on and turn-off requests are only recorded in
 * deferred flags, which OnCreated acts on later. Each scan arrives in OnBarcodeEvent, where the
 * reader's code ID is mapped to a BarcodeType before the value reaches OnScan. Symbology switches
 * move between BarcodeType values and decoder property keys through a pair of matching switches,
 * and closing the settings screen copies the first reader's properties into SettingsStorage and
 * back onto every reader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alnotor.Barcoding;
using Alnotor.Compact;
using Alnotor.CompactForms;
using Com.Honeywell.Aidc;

using Android.Content;
using Android.Views;

using AndroidX.Preference;
using Alnotor.Compact.Compact.Honeywell.Rfid;
using Alnotor.Warehouse.Compact.Preferences;
using Java.Util;


namespace Alnotor.Warehouse.Compact.Honeywell
{
    public class HoneywellDataCollectionScanner : BarcodeScanner, AidcManager.ICreatedCallback, BarcodeReader.IBarcodeListener, BarcodeReader.ITriggerListener
    {
        /// <summary>
        /// Key code that OnGlobalKeyDown and OnGlobalKeyUp compare incoming events against to start
        /// and stop a software-triggered scan.
        /// </summary>
        private const Keycode SoftScanKeyCode = (Keycode)65535;

        /// <summary>
        /// Runs the actions passed to RunLongAction; here it is used to initialize the Bluetooth
        /// RFID reader.
        /// </summary>
        private Utils.LongActionExecutor _longExecutor = new Utils.LongActionExecutor();
        /// <summary>
        /// Records whether listeners were last added or removed. Registration itself is tracked
        /// per reader in _registeredReaders, so every reader gets its listeners added or removed.
        /// </summary>
        private volatile bool _isRegisteredReceiver;
        /// <summary>
        /// Readers that currently have this object attached as barcode and trigger listener.
        /// Because HashSet.Add and Remove return false for a reader already in the requested state,
        /// AddListeners and RemoveListeners do nothing in that case, so a repeated resume never
        /// registers a reader twice.
        /// </summary>
        private readonly HashSet<BarcodeReader> _registeredReaders = new HashSet<BarcodeReader>();
        /// <summary>
        /// True while a software scan started by the soft-scan key is running; cleared on key up,
        /// on a second key down and in OnFailureEvent.
        /// </summary>
        private bool softStarted;
        protected internal bool isTurned;
        /// <summary>
        /// Set when TurnOnInternal runs before OnCreated has produced a reader; OnCreated clears it
        /// and marks the scanner as on after a reader is claimed.
        /// </summary>
        protected internal bool deferredTurnOn;
        /// <summary>
        /// Set when a turn-off arrives before OnCreated; OnCreated clears it and calls
        /// base.TurnOff() once the first non-null reader exists.
        /// </summary>
        private bool deferredTurnOff;

        /// <summary>
        /// Bluetooth RFID reader, created by TurnOnBlue on first need and reused on later calls.
        /// </summary>
        private IH25RFIDReader BLE_RFID;


        private AidcManager manager;
        /// <summary>
        /// Created in the constructor before AidcManager.Create so OnCreated can append to it.
        /// readers[0] is the reader whose properties are read whenever symbology state is needed
        /// for all readers.
        /// </summary>
        private IList<BarcodeReader> readers;
        private Context context;
        private HoneywellDataCollectionMobileComputer MobileComputer;
        /// <summary>
        /// Becomes true in OnCreated as soon as one non-null reader is created; the turn-on and
        /// turn-off paths defer until then.
        /// </summary>
        private bool created;
        /// <summary>
        /// Symbology switches read from the first reader after OnCreated applies stored settings,
        /// and read again after the settings screen closes; EnableDefaultBarcodeTypes writes them
        /// back to all readers.
        /// </summary>
        private Dictionary<Alnotor.Barcoding.BarcodeType, bool> defaultProperties;
        /// <summary>
        /// Snapshot taken by BackupSymbologySettings and written back by RestoreSymbologySettings;
        /// null until the first backup.
        /// </summary>
        private Dictionary<BarcodeType, bool> properties;

        /// <summary>
        /// Режим работы программного сканирования (без нажатия кнопок),
        /// нажатие кнопки переключает режим сканирования ВКЛ/ВЫКЛ
        /// </summary>
        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
        {
            // Events are ignored while the scanner is off. Auto-repeat events from a held key are
            // dropped, so holding the key does not flip the state on every repeat.
            if (!isTurned) return;
            if (e.Event == null || e.Event.RepeatCount > 0) return;

            // A key down with no soft scan running starts one; a key down while softStarted is
            // still true stops it instead. Normally OnGlobalKeyUp stops the scan, so pressing and
            // releasing the key scans only while it is held.
            if (e.KeyCode == SoftScanKeyCode)
            {
                if (!softStarted)
                {
                    SoftwareTrigger(true);
                    softStarted = true;
                }
                else
                {
                    SoftwareTrigger(false);
                    softStarted = false;
                }
            }
        }

        protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
        {
            if (!isTurned) return;
            if (e.Event == null || e.Event.RepeatCount > 0) return;

            // Releasing the soft-scan key stops a soft scan that this key started; a release with
            // no active soft scan changes nothing.
            if (e.KeyCode == SoftScanKeyCode && softStarted)
            {
                SoftwareTrigger(false);
                softStarted = false;
            }
        }

        private void SoftwareTrigger(bool flag)
        {
            // Sends the same trigger state to every reader, so with several readers all of them
            // start or stop together.
            foreach (var reader in readers) reader.SoftwareTrigger(flag);
        }

        public override bool IsTurnedOn
        {
            get { return isTurned; }
        }

        protected override void TurnOnInternal()
        {
            // Before OnCreated has created a reader, the request is only recorded in
            // deferredTurnOn. Afterwards each reader runs the Bluetooth RFID check, is claimed and
            // has its trigger set to automatic control.
            if (!isTurned)
            {
                if (!created)
                {
                    deferredTurnOn = true;
                    return;
                }

                if (readers != null)
                    foreach (var reader in readers)
                    {
                        // Because isTurned is set inside the loop, it becomes true only when at
                        // least one reader exists, and TurnOnBlue runs once per reader.
                        isTurned = true;
                        TurnOnBlue();
                        reader.Claim();
                        SetTriggerEnabled(reader, true);
                    }
            }
        }

        protected void RunLongAction(Action action, bool waitActionComplete = false, int progressDelay = 1000, bool showProgressDialog = true)
        {
            // Forwards to LongActionExecutor, passing waitActionComplete both as a value and
            // wrapped in a function that returns it.
            _longExecutor.RunLongAction(action, () => waitActionComplete, waitActionComplete, progressDelay, showProgressDialog);
        }
        /// <summary>
        /// Starts the external Bluetooth RFID reader only when the preference enables it and the
        /// configured address, after ToLowerCamelCase, contains "ih" in any letter case. A disabled
        /// preference or an empty address does nothing.
        /// </summary>
        private  void TurnOnBlue()
        {
            //Включение Bluetooth RFID считывателя, если он настроен

            string BTExternalRfidUrl = PreferenceUtils.Instance.BTExternalRfidUrl.ToLowerCamelCase();
            if (PreferenceUtils.Instance.BTExternalRfidEnabled
                && !String.IsNullOrEmpty(BTExternalRfidUrl)
                && BTExternalRfidUrl.Contains("ih", StringComparison.InvariantCultureIgnoreCase)
                )
            {
                // This if guards the assignment below despite the blank line, so
                // IH25RFIDReader.GetReader is called only while no reader is held.
                if(BLE_RFID == null)

                BLE_RFID = IH25RFIDReader.GetReader(context);

                // Initialization runs through RunLongAction when the reader is not on yet or its
                // inner _reader is missing; a reader that is already running is left alone.
                if (!BLE_RFID.IsTurnedOn || BLE_RFID._reader == null)
                {
                    RunLongAction(() => BLE_RFID.Initialize());
                }
            }



        }
        protected override void TurnOffInternal()
        {
            TurnOffInternal(false);
        }

        /// <summary>
        /// force lets the body run even when isTurned is false. Before OnCreated the request is
        /// only recorded in deferredTurnOff. Otherwise each reader's trigger is disabled, but the
        /// readers stay claimed.
        /// </summary>
        protected void TurnOffInternal(bool force)
        {
            if (isTurned | force)
            {
                if (!created)
                {
                    deferredTurnOff = true;
                    return;
                }

                if (readers != null)
                    foreach (var reader in readers)
                    {
                        isTurned = false;
                        SetTriggerEnabled(reader, false);
                    }

                // IsFirstRun reads the preference on each call, so once SetFirstRunCompletedFlag
                // has stored "false" this block no longer runs; a failed commit throws out of this
                // method.
                if (IsFirstRun())
                {
                    base.TurnOn();
                    SetFirstRunCompletedFlag();
                }
            }
        }

        /// <summary>
        /// context and readers are set before AidcManager.Create because OnCreated appends to
        /// readers and IsFirstRun reads context. The RFID reader is started right away, independent
        /// of the barcode readers.
        /// </summary>
        public HoneywellDataCollectionScanner(Context context)
        {
            readers = new List<BarcodeReader>();
            this.context = context;
            AidcManager.Create(context, this);
            TurnOnBlue();
        }

        /// <summary>
        /// Same setup as the single-argument constructor, plus storing the given mobile computer.
        /// </summary>
        public HoneywellDataCollectionScanner(Context context, HoneywellDataCollectionMobileComputer MobileComputer)
        {
            readers = new List<BarcodeReader>();
            this.context = context;
            this.MobileComputer = MobileComputer;
            AidcManager.Create(context, this);
            TurnOnBlue();
        }

        ~HoneywellDataCollectionScanner()
        {
            // The finalizer runs the same teardown as an explicit Dispose.
            Dispose();
        }

        public override void Dispose()
        {
            // Each reader is closed, detached from its listeners and disposed, then the list is
            // emptied and the manager released. A second call finds an empty list and a null
            // manager, so only base.Dispose runs again.
            if (readers != null)
            {
                foreach (var reader in readers)
                {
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

        protected override void OnPause()
        {
            // Detaches listeners from every reader before the base pause handling, so this object
            // stops receiving barcode and trigger events while paused; the readers stay claimed.
            foreach (var reader in readers)
            {
                RemoveListeners(reader);
            }
            base.OnPause();
        }

        protected override void OnResume()
        {
            // Reattaches listeners; readers that still have them are skipped by the
            // _registeredReaders check.
            foreach (var reader in readers)
            {
                AddListeners(reader);
            }
            base.OnResume();
        }


        private void AddListeners(BarcodeReader reader)
        {
            // A null reader is ignored, and listeners are added only when the reader is not yet in
            // _registeredReaders.
            if (reader != null && _registeredReaders.Add(reader))
            {
                reader.AddBarcodeListener(this);
                reader.AddTriggerListener(this);
                _isRegisteredReceiver = true;
            }
        }

        private void RemoveListeners(BarcodeReader reader)
        {
            // A reader that is not in _registeredReaders is left untouched, so its listeners are
            // never removed twice.
            if (reader != null && _registeredReaders.Remove(reader))
            {
                reader.RemoveBarcodeListener(this);
                reader.RemoveTriggerListener(this);
                _isRegisteredReceiver = false;
            }
        }

        private void SetTriggerEnabled(BarcodeReader reader, bool isEnabeld)
        {
            // TRIG_CONTROL_MODE is set to "autoControl" when enabling and "disable" otherwise. The
            // lock serializes these writes per reader. Any exception is swallowed, so a failed
            // change leaves the mode as it was without notice.
            try
            {
                lock (reader)
                {
                    if (reader != null)
                    {
                        string v = isEnabeld ? "autoControl" : "disable";
                        reader.SetProperty("TRIG_CONTROL_MODE", v);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private bool SupportsUpcACheckDigitTransmission(BarcodeReader reader)
        {
            // Not all of the UPC-A supporting scanners have the PROPERTY_UPCA_CHECK_DIGIT_TRANSMIT setting
            // since they may only allow sending the check digit all of the time.
            return reader.AllProperties.Keys.Contains("DEC_UPCA_CHECK_DIGIT_TRANSMIT");
        }

        private void EnableUpcACheckDigitTransmission(BarcodeReader reader)
        {
            // Writes the property only when it currently reads false. An
            // UnsupportedPropertyException is logged and rethrown, so it leaves OnCreated, which
            // calls this outside its try block.
            try
            {
                if (!reader.GetBooleanProperty("DEC_UPCA_CHECK_DIGIT_TRANSMIT"))
                    reader.SetProperty("DEC_UPCA_CHECK_DIGIT_TRANSMIT", true);
            }
            catch (UnsupportedPropertyException exc)
            {
                Log.Write(string.Format("{0} not supports transmit check digit.", reader), exc);
                throw;
            }
        }

        /// <summary>
        /// AIDC callback that completes the setup the constructor started.
        /// </summary>
        public virtual void OnCreated(AidcManager p0)
        {
            // The first-run flag is captured before LoadSystemBarcodeSettings, which can write a
            // "firstrun" value of false, so the UPC-A and charset steps below still use the value
            // seen on entry.
            bool isFistRun = IsFirstRun();
            manager = p0;
            var list = manager.ListBarcodeDevices();

            // One reader is created by name per listed device. The first non-null reader sets
            // created and carries out any deferred turn-off.
            foreach (var info in list)
            {
                BarcodeReader reader = manager.CreateBarcodeReader(info.Name);
                readers.Add(reader);

                if (reader != null)
                {
                    AddListeners(reader);
                    created = true;
                    if (deferredTurnOff)
                    {
                        deferredTurnOff = false;
                        base.TurnOff();
                    }
                }
            }

            // Stored settings are applied to every reader first. The first reader's resulting
            // switches are then kept as defaultProperties and pushed to all readers, so every
            // reader starts with the same enabled set as readers[0].
            if (readers != null && readers.Count > 0)
            {
                LoadSystemBarcodeSettings();
                defaultProperties = GetSymbologiesEnabling(readers[0]);
                SetSymbologiesEnabling(defaultProperties);
            }

            foreach (var reader in readers)
            {
                // Each reader gets automatic trigger control and is claimed. A pending deferred
                // turn-on is resolved by the first reader that claims without an exception, which
                // sets isTurned directly. Any exception is only logged, and the steps below still
                // run for that reader.
                try
                {
                    SetTriggerEnabled(reader, true);
                    reader.Claim();
                    if (deferredTurnOn)
                    {
                        deferredTurnOn = false;
                        isTurned = true;
                    }
                }
                catch (Exception exc)
                {
                    Log.Write(exc);
                }

                // Unlike the first-run steps below, this check runs on every creation. An
                // exception here is outside the try and leaves OnCreated.
                EnsureScanToIntentDisabled(reader);

                // On first run only, UPC-A check digit transmission is turned on where the reader
                // exposes that setting. The charset value "UTF-8" is written as a string because
                // it parses as neither bool nor int.
                if (isFistRun)
                {
                    if (SupportsUpcACheckDigitTransmission(reader))
                        EnableUpcACheckDigitTransmission(reader);
                }

                if (isFistRun)
                {
                    LoadSystemSetting(reader, "DPR_CHARSET", "UTF-8");
                }
            }
        }

        private static void EnsureScanToIntentDisabled(BarcodeReader reader)
        {
            // Writes DPR_SCAN_TO_INTENT only when it currently reads true, so a reader already set
            // to false gets no write.
            if (reader.GetBooleanProperty("DPR_SCAN_TO_INTENT"))
                reader.SetProperty("DPR_SCAN_TO_INTENT", false);
        }

        private void SetFirstRunCompletedFlag()
        {
            // Stores the flag as the string "false", matching the string comparison in IsFirstRun;
            // a failed Commit throws rather than leaving the flag unchanged without notice.
            var prefEditor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            prefEditor.PutString("firstrun", "false");
            if (!prefEditor.Commit())
            {
                throw new Exception("Shared preference changes was not successfully saved.");
            }
        }

        private bool IsFirstRun()
        {
            // A missing preference defaults to "true", so a fresh install counts as first run; any
            // stored value other than exactly "true" counts as not first run.
            var isFirstRun = PreferenceManager.GetDefaultSharedPreferences(context).GetString("firstrun", "true") == "true";
            return isFirstRun;
        }

        public void OnBarcodeEvent(BarcodeReadEvent p0)
        {
            // For each decoded barcode, the base class is asked to turn off after a successful
            // scan, the scan sound plays, and then the data is forwarded with the type mapped from
            // the reader's code ID.
            base.TurnOffAfterSuccessScan();

            string barcodeValue = p0.BarcodeData;
            AudioPlayer.PlayBarcode();

            base.OnScan(barcodeValue, CodeId2BarcodeType(p0.CodeId));
        }

        /// <summary>
        /// Maps a one-character code ID to a BarcodeType. Unknown IDs, a null ID and several listed
        /// IDs yield Invalid. Some IDs share a result: "H" and "Q" both give Interleaved_25, and
        /// "|" and "I" both give GS1_128. The match is case-sensitive, so "a" gives Codabar while
        /// "A" gives Australian_Post.
        /// </summary>
        private BarcodeType CodeId2BarcodeType(string value)
        {
            switch (value)
            {
                case "A":
                    return BarcodeType.Australian_Post;
                case "B":
                    return BarcodeType.Invalid;
                case "C":
                    return BarcodeType.Canada_Post;
                case "D":
                    return BarcodeType.EAN8;
                case "E":
                    return BarcodeType.UPCE0;
                case "H":
                    return BarcodeType.Interleaved_25;
                case "J":
                    return BarcodeType.Japan_Post;
                case "K":
                    return BarcodeType.Netherlands_KIX;
                case "L":
                    return BarcodeType.Planet;
                case "M":
                    return BarcodeType.Invalid;
                case "N":
                    return BarcodeType.Invalid;
                case "P":
                    return BarcodeType.Postnet;
                case "Q":
                    return BarcodeType.Interleaved_25;
                case "R":
                    return BarcodeType.MicroPDF417;
                case "T":
                    return BarcodeType.Invalid;
                case "V":
                    return BarcodeType.CodablockA;
                case "Y":
                    return BarcodeType.NEC_25;
                case "a":
                    return BarcodeType.Codabar;
                case "b":
                    return BarcodeType.Code39;
                case "c":
                    return BarcodeType.UPCA;
                case "d":
                    return BarcodeType.EAN13;
                case "e":
                    return BarcodeType.ITF;
                case "f":
                    return BarcodeType.Matrix25_or_IATA25;
                case "g":
                    return BarcodeType.MSI;
                case "h":
                    return BarcodeType.Code11;
                case "i":
                    return BarcodeType.Code93;
                case "j":
                    return BarcodeType.Code128;
                case "l":
                    return BarcodeType.Code49;
                case "m":
                    return BarcodeType.Code25;
                case "q":
                    return BarcodeType.Invalid;
                case "r":
                    return BarcodeType.PDF417;
                case "s":
                    return BarcodeType.QR;
                case "t":
                    return BarcodeType.Telepen;
                case "w":
                    return BarcodeType.DataMatrix;
                case "x":
                    return BarcodeType.MaxiCode;
                case "y":
                    return BarcodeType.GS1_QR;
                case "z":
                    return BarcodeType.Aztec;
                case "{":
                    return BarcodeType.GS1_DataBar;
                case "|":
                    return BarcodeType.GS1_128;
                case "}":
                    return BarcodeType.GS1_Matrix;
                case "<":
                    return BarcodeType.Code32;
                case ",":
                    return BarcodeType.Invalid;
                case "?":
                    return BarcodeType.Korean_Post;
                case "I":
                    return BarcodeType.GS1_128;
                default:
                    return BarcodeType.Invalid;
            }
        }

        public void OnFailureEvent(BarcodeFailureEvent p0)
        {
            // A failed decode only clears softStarted, so the next soft-scan key down starts a new
            // soft scan instead of stopping one. The readers' trigger state is not touched here.
            Log.LogCatTrace("ZALVAVIK", "OnFailureEvent");
            if (softStarted)
                softStarted = false;
        }

        /// <summary>
        /// Trigger state changes are received but not acted on.
        /// </summary>
        public void OnTriggerEvent(TriggerStateChangeEvent p0)
        {
        }

        /// <summary>
        /// Keeps only the properties whose key String2BarcodeType recognizes and casts their values
        /// to bool. A null reader gives an empty dictionary. An exception partway through, such as
        /// a value that is not a bool, is logged, and the entries collected so far are returned.
        /// </summary>
        private Dictionary<BarcodeType, bool> GetSymbologiesEnabling(BarcodeReader reader)
        {
            var result = new Dictionary<BarcodeType, bool>();
            try
            {
                if (reader != null)
                    foreach (var kvp in reader.AllProperties)
                    {
                        var value = String2BarcodeType(kvp.Key);
                        if (value != BarcodeType.Invalid)
                            result.Add(value, (bool)kvp.Value);
                    }
            }
            catch (Exception exc)
            {
                Log.Write("Error while read device properties.", exc);
            }
            return result;
        }

        /// <summary>
        /// Translates each BarcodeType to its property key, skips types with no key, and sends the
        /// whole batch to every reader with SetProperties; an empty batch sends nothing. A null
        /// dictionary, or a failure on one reader, throws inside the try and is only logged, and
        /// the remaining readers are not written.
        /// </summary>
        private void SetSymbologiesEnabling(Dictionary<BarcodeType, bool> props)
        {
            try
            {
                if (readers != null)
                {
                    var list = new Dictionary<string, Java.Lang.Object>();
                    foreach (var prop in props)
                    {
                        string key = BarcodeType2String(prop.Key);
                        if (!string.IsNullOrEmpty(key))
                            list.Add(key, prop.Value);
                    }

                    if (list.Count > 0)
                        foreach (var reader in readers)
                        {
                            reader.SetProperties(list);
                        }
                }
            }
            catch (Exception exc)
            {
                Log.Write("Error while write device properties.", exc);
            }
        }

        /// <summary>
        /// Returns (Invalid, false) when the name is not a known symbology key; otherwise it
        /// returns the type paired with the value cast to bool. For example, ("DEC_QR_ENABLED",
        /// true) gives (QR, true). A value that is not a bool throws InvalidCastException.
        /// </summary>
        private Tuple<BarcodeType, bool> ConvertProperty(string name, object value)
        {
            var result = new Tuple<BarcodeType, bool>(BarcodeType.Invalid, false);

            BarcodeType type = String2BarcodeType(name);
            if (type != BarcodeType.Invalid)
                result = new Tuple<BarcodeType, bool>(type, ((bool)value));

            return result;
        }

        /// <summary>
        /// Reverse of the overload above: a type with no key gives an empty name and a plain
        /// object, while (Composite, false) gives ("DEC_COMPOSITE_ENABLED", false).
        /// </summary>
        private Tuple<string, object> ConvertProperty(BarcodeType type, bool value)
        {
            var result = new Tuple<string, object>(string.Empty, new object());

            string constName = BarcodeType2String(type);
            if (!string.IsNullOrEmpty(constName))
                result = new Tuple<string, object>(constName, value);

            return result;
        }

        /// <summary>
        /// Returns an empty string for any type without a decoder key, and callers skip that case
        /// with IsNullOrEmpty. Each key returned here maps back to the same type in
        /// String2BarcodeType.
        /// </summary>
        private string BarcodeType2String(BarcodeType type)
        {
            string result = string.Empty;
            switch (type)
            {
                case BarcodeType.Aztec:
                    result = "DEC_AZTEC_ENABLED";
                    break;
                // Interleaved_25 uses DEC_HK25_ENABLED, while ITF has its own key,
                // DEC_I25_ENABLED.
                case BarcodeType.Interleaved_25:
                    result = "DEC_HK25_ENABLED";
                    break;
                case BarcodeType.Codabar:
                    result = "DEC_CODABAR_ENABLED";
                    break;
                case BarcodeType.CodablockA:
                    result = "DEC_CODABLOCK_A_ENABLED";
                    break;
                case BarcodeType.Code11:
                    result = "DEC_CODE11_ENABLED";
                    break;
                case BarcodeType.Code128:
                    result = "DEC_CODE128_ENABLED";
                    break;
                case BarcodeType.Code39:
                    result = "DEC_CODE39_ENABLED";
                    break;
                case BarcodeType.Code93:
                    result = "DEC_CODE93_ENABLED";
                    break;
                case BarcodeType.Composite:
                    result = "DEC_COMPOSITE_ENABLED";
                    break;
                case BarcodeType.DataMatrix:
                    result = "DEC_DATAMATRIX_ENABLED";
                    break;
                case BarcodeType.EAN13:
                    result = "DEC_EAN13_ENABLED";
                    break;
                case BarcodeType.EAN8:
                    result = "DEC_EAN8_ENABLED";
                    break;
                case BarcodeType.GS1_128:
                    result = "DEC_GS1_128_ENABLED";
                    break;
                case BarcodeType.Han_Xin:
                    result = "DEC_HANXIN_ENABLED";
                    break;
                case BarcodeType.Matrix25_or_IATA25:
                    result = "DEC_IATA25_ENABLED";
                    break;
                case BarcodeType.ITF:
                    result = "DEC_I25_ENABLED";
                    break;
                case BarcodeType.ISBT_128:
                    result = "DEC_C128_ISBT_ENABLED";
                    break;
                case BarcodeType.Korean_Post:
                    result = "DEC_KOREA_POST_ENABLED";
                    break;
                case BarcodeType.Code25:
                    result = "DEC_M25_ENABLED";
                    break;
                case BarcodeType.MaxiCode:
                    result = "DEC_MAXICODE_ENABLED";
                    break;
                case BarcodeType.MicroPDF417:
                    result = "DEC_MICROPDF_ENABLED";
                    break;
                case BarcodeType.MSI:
                    result = "DEC_MSI_ENABLED";
                    break;
                case BarcodeType.PDF417:
                    result = "DEC_PDF417_ENABLED";
                    break;
                case BarcodeType.QR:
                    result = "DEC_QR_ENABLED";
                    break;
                case BarcodeType.DataBar_14:
                    result = "DEC_RSS_14_ENABLED";
                    break;
                case BarcodeType.DataBar_Expanded:
                    result = "DEC_RSS_EXPANDED_ENABLED";
                    break;
                case BarcodeType.DataBar_Limited:
                    result = "DEC_RSS_LIMITED_ENABLED";
                    break;
                case BarcodeType.Standard_25:
                    result = "DEC_S25_ENABLED";
                    break;
                case BarcodeType.Telepen:
                    result = "DEC_TELEPEN_ENABLED";
                    break;
                case BarcodeType.TLC39:
                    result = "DEC_TLC39_ENABLED";
                    break;
                case BarcodeType.Trioptic_Code_39:
                    result = "DEC_TRIOPTIC_ENABLED";
                    break;
                case BarcodeType.UPCA:
                    result = "DEC_UPCA_ENABLE";
                    break;
                case BarcodeType.UPCE0:
                    result = "DEC_UPCE0_ENABLED";
                    break;
                case BarcodeType.UPCE1:
                    result = "DEC_UPCE1_ENABLED";
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Inverse of BarcodeType2String. Any other key, including properties that are not
        /// symbology switches, yields Invalid, which lets GetSymbologiesEnabling filter them out.
        /// </summary>
        private BarcodeType String2BarcodeType(string constant)
        {
            var result = BarcodeType.Invalid;
            switch (constant)
            {
                case "DEC_AZTEC_ENABLED":
                    result = BarcodeType.Aztec;
                    break;
                case "DEC_HK25_ENABLED":
                    result = BarcodeType.Interleaved_25;
                    break;
                case "DEC_CODABAR_ENABLED":
                    result = BarcodeType.Codabar;
                    break;
                case "DEC_CODABLOCK_A_ENABLED":
                    result = BarcodeType.CodablockA;
                    break;
                case "DEC_CODE11_ENABLED":
                    result = BarcodeType.Code11;
                    break;
                case "DEC_CODE128_ENABLED":
                    result = BarcodeType.Code128;
                    break;
                case "DEC_CODE39_ENABLED":
                    result = BarcodeType.Code39;
                    break;
                case "DEC_CODE93_ENABLED":
                    result = BarcodeType.Code93;
                    break;
                case "DEC_COMPOSITE_ENABLED":
                    result = BarcodeType.Composite;
                    break;
                case "DEC_DATAMATRIX_ENABLED":
                    result = BarcodeType.DataMatrix;
                    break;
                case "DEC_EAN13_ENABLED":
                    result = BarcodeType.EAN13;
                    break;
                case "DEC_EAN8_ENABLED":
                    result = BarcodeType.EAN8;
                    break;
                case "DEC_GS1_128_ENABLED":
                    result = BarcodeType.GS1_128;
                    break;
                case "DEC_HANXIN_ENABLED":
                    result = BarcodeType.Han_Xin;
                    break;
                case "DEC_IATA25_ENABLED":
                    result = BarcodeType.Matrix25_or_IATA25;
                    break;
                case "DEC_I25_ENABLED":
                    result = BarcodeType.ITF;
                    break;
                case "DEC_C128_ISBT_ENABLED":
                    result = BarcodeType.ISBT_128;
                    break;
                case "DEC_KOREA_POST_ENABLED":
                    result = BarcodeType.Korean_Post;
                    break;
                case "DEC_M25_ENABLED":
                    result = BarcodeType.Code25;
                    break;
                case "DEC_MAXICODE_ENABLED":
                    result = BarcodeType.MaxiCode;
                    break;
                case "DEC_MICROPDF_ENABLED":
                    result = BarcodeType.MicroPDF417;
                    break;
                case "DEC_MSI_ENABLED":
                    result = BarcodeType.MSI;
                    break;
                case "DEC_PDF417_ENABLED":
                    result = BarcodeType.PDF417;
                    break;
                case "DEC_QR_ENABLED":
                    result = BarcodeType.QR;
                    break;
                case "DEC_RSS_14_ENABLED":
                    result = BarcodeType.DataBar_14;
                    break;
                case "DEC_RSS_EXPANDED_ENABLED":
                    result = BarcodeType.DataBar_Expanded;
                    break;
                case "DEC_RSS_LIMITED_ENABLED":
                    result = BarcodeType.DataBar_Limited;
                    break;
                case "DEC_S25_ENABLED":
                    result = BarcodeType.Standard_25;
                    break;
                case "DEC_TELEPEN_ENABLED":
                    result = BarcodeType.Telepen;
                    break;
                case "DEC_TLC39_ENABLED":
                    result = BarcodeType.TLC39;
                    break;
                case "DEC_TRIOPTIC_ENABLED":
                    result = BarcodeType.Trioptic_Code_39;
                    break;
                case "DEC_UPCA_ENABLE":
                    result = BarcodeType.UPCA;
                    break;
                case "DEC_UPCE0_ENABLED":
                    result = BarcodeType.UPCE0;
                    break;
                case "DEC_UPCE1_ENABLED":
                    result = BarcodeType.UPCE1;
                    break;
                default:
                    break;
            }
            return result;
        }

        public override void BackupSymbologySettings()
        {
            // Reads the snapshot from the first reader only; with no readers the previous snapshot
            // is kept.
            if (readers != null && readers.Count > 0)
                properties = GetSymbologiesEnabling(readers[0]);
        }

        public override void RestoreSymbologySettings()
        {
            // Does nothing until a backup has been taken.
            if (properties != null)
                SetSymbologiesEnabling(properties);
        }

        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            // With enableOnlyThis, every symbology read from the first reader is written back as
            // false except type, which is written as true. For example, reading {EAN13: true,
            // Code128: true} with type QR writes both as false and adds no QR entry, because QR
            // was not read. If nothing is read, nothing is written. Without the flag, only this
            // type's switch is set true on every reader, and the other switches stay as they are.
            if (readers != null && readers.Count > 0)
            {
                if (enableOnlyThis)
                {
                    var values = GetSymbologiesEnabling(readers[0]);

                    var newValues = new Dictionary<BarcodeType, bool>(values.Count);
                    foreach (var pair in values)
                    {
                        var key = pair.Key;
                        bool val = (key == type);

                        newValues.Add(key, val);
                    }

                    if (newValues.Count > 0)
                    {
                        SetSymbologiesEnabling(newValues);
                        return;
                    }
                }
                else
                    SetEnablingValue(type, true);
            }
        }

        private void SetEnablingValue(BarcodeType type, bool value)
        {
            // Writes one symbology switch to every reader. A type with no key is skipped. An
            // exception stops the loop at the failing reader and is only logged.
            try
            {
                string key = BarcodeType2String(type);
                if (!string.IsNullOrEmpty(key))
                    foreach (var reader in readers)
                    {
                        reader.SetProperty(key, value);
                    }
            }
            catch (Exception exc)
            {
                Log.Write(string.Format("Error while write device property. BarcodeType = {0}, Value = {1}", type, value), exc);
            }
        }

        public override void DisableBarcodeType(BarcodeType type)
        {
            // Sets only this type's switch to false on all readers.
            if (readers != null)
                SetEnablingValue(type, false);
        }

        public override void EnableDefaultBarcodeTypes()
        {
            // Writes back the switches captured in OnCreated or after the settings screen. Before
            // OnCreated, defaultProperties is null, and SetSymbologiesEnabling only logs the
            // resulting error.
            if (readers != null)
                SetSymbologiesEnabling(defaultProperties);
        }

        private void SaveCurrentSettingsToSystem()
        {
            // Copies every property of the first reader into SettingsStorage as its ToString text,
            // saves it, and reapplies the stored values to all readers, so the other readers end
            // up matching readers[0]. With no readers, readers[0] throws and the error is only
            // logged.
            var sst = new SettingsStorage();
            try
            {
                foreach (var pair in readers[0].AllProperties)
                    sst[pair.Key] = pair.Value.ToString();
                sst.Save();

                LoadSystemBarcodeSettings();
            }
            catch (Exception exc)
            {
                Log.Write("HoneywellEDA50Scanner.SaveCurrentSettingsToSystem", exc);
            }
        }

        private void LoadSystemBarcodeSettings()
        {
            // A new SettingsStorage is opened for each reader. When stored settings exist, each
            // key in the reader's AllDefaultProperties gets its stored value, and
            // DPR_LAUNCH_BROWSER is also applied from storage when it is present. Without stored
            // settings, a fixed set of EAN and PDF417 switches is turned on and DPR_LAUNCH_BROWSER
            // is set false.
            foreach (var reader in readers)
            {
                var sst = new SettingsStorage();
                if (sst.Exists)
                {
                    sst.Load();
                    foreach (var pair in reader.AllDefaultProperties)
                    {
                        LoadSystemSetting(reader, pair.Key, sst[pair.Key]);
                    }
                    string value = sst["DPR_LAUNCH_BROWSER"];
                    if (!string.IsNullOrEmpty(value))
                        LoadSystemSetting(reader, "DPR_LAUNCH_BROWSER", value);

                    AddDefaultFirstRunSetting(reader, sst);
                }
                else
                {
                    LoadSettingsDefault(reader);
                    LoadSystemSetting(reader, "DPR_LAUNCH_BROWSER", "false");
                }
            }
        }

        private void AddDefaultFirstRunSetting(BarcodeReader reader, SettingsStorage storage)
        {
            // Acts only while the "firstrun" preference reads "true". It sets DPR_LAUNCH_BROWSER
            // false on the reader and in storage, then stores "firstrun" as false even if that
            // step failed. Because it clears the same preference it reads, only the first reader
            // handled in a LoadSystemBarcodeSettings pass gets this treatment.
            var sp = PreferenceManager.GetDefaultSharedPreferences(MainApp.Context);
            if (sp.GetString("firstrun", "true") != "true")
                return;

            try
            {
                reader.SetProperty("DPR_LAUNCH_BROWSER", false);

                if (storage.Exists)
                {
                    storage["DPR_LAUNCH_BROWSER"] = "false";
                    storage.Save();
                }
            }
            catch (Exception ex)
            {
                Log.Write("Ошибка установки дефолтного свойства DPR_LAUNCH_BROWSER", ex, default(Log.LogType));
            }

            var prefEditor = sp.Edit();
            prefEditor.PutString("firstrun", "false");
            prefEditor.Commit();
        }

        private void LoadSettingsDefault(BarcodeReader reader)
        {
            // Fallback used when no stored settings exist. It turns on EAN-13 with check digit and
            // 2- and 5-character addenda, EAN-8 with check digit, and PDF417. LoadSystemSetting
            // catches its own errors, so one failing property does not stop the rest.
            try
            {
                // некоторые устройства работают только так
                LoadSystemSetting(reader, "DEC_EAN13_ENABLED", "true");
                LoadSystemSetting(reader, "DEC_EAN13_CHECK_DIGIT_TRANSMIT", "true");
                LoadSystemSetting(reader, "DEC_EAN13_5CHAR_ADDENDA_ENABLED", "true");
                LoadSystemSetting(reader, "DEC_EAN13_2CHAR_ADDENDA_ENABLED", "true");
                LoadSystemSetting(reader, "DEC_EAN8_ENABLED", "true");
                LoadSystemSetting(reader, "DEC_EAN8_CHECK_DIGIT_TRANSMIT", "true");
                LoadSystemSetting(reader, "DEC_PDF417_ENABLED", "true");
            }
            catch (Exception exc)
            {
                Log.Write("Ошибка установки дефолтных значений", exc);
            }
        }

        private void LoadSystemSetting(BarcodeReader reader, string name, string value)
        {
            // Picks the property type from the text, trying bool, then int, then the raw string.
            // For example, "true" sets a bool, "30" sets an int, "UTF-8" sets a string, and "1"
            // becomes the int 1, not a bool. An empty name is ignored, a null or empty value
            // writes nothing, and any exception from SetProperty is logged.
            if (string.IsNullOrEmpty(name)) return;
            try
            {
                bool boolValue = false;
                if (bool.TryParse(value, out boolValue))
                    reader.SetProperty(name, boolValue);
                else
                {
                    int intValue = 0;
                    if (Int32.TryParse(value, out intValue))
                        reader.SetProperty(name, intValue);
                    else
                    {
                        if (!string.IsNullOrEmpty(value))
                            reader.SetProperty(name, value);
                    }
                }
            }
            catch (Exception exc)
            {
                Log.Write("HoneywellEDA50Scanner.LoadDefaultSetting name = " + name + " value = " + value, exc);
            }
        }

        public override bool IsSettingsAvailable
        {
            get { return true; }
        }

        public override void ShowSettings()
        {
            // Opens the decoder settings screen for the first reader with request code 0 and
            // subscribes for its result. StartActivityForResult returns at once, so the copy that
            // follows runs before the user changes anything; with more than one reader, it pushes
            // readers[0]'s current switches to the others.
            if (readers != null && readers.Count > 0)
            {
                Android.Content.Intent intent = new Android.Content.Intent("com.honeywell.decode.intent.action.EDIT_SETTINGS");
                intent.PutExtra("barcodeReader", readers[0]);
                intent.PutExtra("activityTitle", LR.Get("Barcode reader settings"));

                AppPreferencesActivity.TheActivity.OnActivityResultEvent += OwnerForm_OnActivityResultEvent;
                AppPreferencesActivity.TheActivity.StartActivityForResult(intent, 0);

                if (readers.Count > 0)
                {
                    Dictionary<BarcodeType, bool> current = GetSymbologiesEnabling(readers[0]);
                    if (readers.Count > 1)
                        SetSymbologiesEnabling(current);
                }
            }
        }

        private void OwnerForm_OnActivityResultEvent(object sender, ActivityResultEventArgs e)
        {
            // Handles request code 0 from the settings screen. All readers are reclaimed, and a
            // failing claim skips the rest without notice. readers[0]'s properties are then
            // stored, and SaveCurrentSettingsToSystem already reapplies them, so the next line
            // applies them a second time. Finally defaultProperties is refreshed.
            if (e.RequestCode == 0)
            {
                if (readers != null)
                    try
                    {
                        foreach (var reader in readers)
                        {
                            reader.Claim();
                        }
                    }
                    catch (Exception) { }
                SaveCurrentSettingsToSystem();
                LoadSystemBarcodeSettings();
                defaultProperties = GetSymbologiesEnabling(readers[0]);
            }

            // The handler always unsubscribes, so it reacts to one result per ShowSettings call.
            AppPreferencesActivity.TheActivity.OnActivityResultEvent -= OwnerForm_OnActivityResultEvent;
        }

        public override bool ShowScanButton
        {
            get { return false; }
        }
    }
}
