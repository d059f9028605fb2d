/*
 * Adapts a hardware barcode reader, driven through ReaderManager and broadcast intents, to the
 * app's BarcodeScanner base class. The constructor connects to the reader service, briefly
 * activates the reader to snapshot its symbology settings and set output options, then deactivates
 * it and registers a broadcast receiver whose barcode callback feeds OnBarcode and from there the
 * base class's OnScan. The reader's active state is tracked in two flags: turnedOn is what this
 * app has asked for, and turnedOnOutside is what the device had when the object was built; pause
 * and dispose restore the latter, resume reapplies the former. Symbology reads and writes go
 * through a Decoders object and are filtered by one of five per-reader type lists chosen from the
 * reader model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Preference;
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Preferences;
using Com.Talvavel.Barcode;
using Com.Talvavel.Barcode.Decoder;
using Com.Talvavel.Barcode.Decoderparams;

namespace Alnotor.Hardware.CipherLab
{
    public class CipherLabScanner : BarcodeScanner
    {
        /// <summary>
        /// Broadcast action names; RegisterListeners adds five of them to its IntentFilter, so only
        /// those actions reach CipherLabReceiver.
        /// </summary>
        public const string Intent_DECODE_ERROR = "com.cipherlab.barcodebaseapi.decode_error";
        public const string Intent_ENABLE_2D_READER = "com.cipherlab.barcodebaseapi.enable_2D_Reader";
        public const string Intent_FUNC_BUTTON = "android.intent.action.FUNC_BUTTON";
        public const string Intent_FUNC_RELEASE_BUTTON = "android.intent.action.FUNC_RELEASE_BUTTON";
        public const string Intent_PASS_TO_APP = "com.cipherlab.barcodebaseapi.PASS_DATA_2_APP";
        public const string Intent_READERSERVICE_CONNECTED = "com.cipherlab.barcodebaseapi.SERVICE_CONNECTED";
        public const string Intent_RECEIVE_DATA = "com.cipherlab.barcodebaseapi.GET_DATA";
        public const string Intent_SOFTTRIGGER_DATA = "com.cipherlab.barcodebaseapi.SOFTTRIGGER_DATA";
        /// <summary>
        /// Numeric type code that BarcodeTypeDecode compares against the type value delivered with
        /// a scan; it is the only value mapped to a specific BarcodeType.
        /// </summary>
        internal const int GS1_128 = 85;

        /// <summary>
        /// Types GetSupportedArray returns for the 2D imager models it lists; 37 entries, the
        /// largest set, and the only one with CompositeTLC39 and BritishPostal.
        /// </summary>
        public static readonly BarcodeType[] SUPPORTED_BARCODE_TYPES_2D = {
            BarcodeType.Codabar,
            BarcodeType.Code11,
            BarcodeType.Code39,
            BarcodeType.TriopticCode39,
            BarcodeType.Code93,
            BarcodeType.Code128,
            BarcodeType.GS1_128,
            BarcodeType.ISBT128,
            BarcodeType.Chinese2of5,
            BarcodeType.Industrial2of5,
            BarcodeType.Interleaved2Of5,
            BarcodeType.Matrix2Of5,
            BarcodeType.CompositeCCAB,
            BarcodeType.CompositeCCC,
            BarcodeType.CompositeTLC39,
            BarcodeType.GS1DataBar14,
            BarcodeType.GS1DataBarLimited,
            BarcodeType.GS1DataBarExpanded,
            BarcodeType.MSI,
            BarcodeType.AustrailianPostal,
            BarcodeType.JapanesePostal,
            BarcodeType.DutchPostal,
            BarcodeType.USPostNet,
            BarcodeType.USPlanet,
            BarcodeType.BritishPostal,
            BarcodeType.EAN_JAN8,
            BarcodeType.EAN_JAN13,
            BarcodeType.UpcA,
            BarcodeType.UpcE,
            BarcodeType.UpcE1,
            BarcodeType.Aztec,
            BarcodeType.DataMatrix,
            BarcodeType.MaxiCode,
            BarcodeType.PDF417,
            BarcodeType.MicroPDF417,
            BarcodeType.QRCode,
            BarcodeType.MicroQR
        };

        /// <summary>
        /// Returned for the Intermec2DEX25 reader: 34 entries, the 2D set without Chinese2of5,
        /// CompositeTLC39 and BritishPostal.
        /// </summary>
        public static readonly BarcodeType[] SUPPORTED_BARCODE_TYPES_2DNF = {
            BarcodeType.Codabar,
            BarcodeType.Code11,
            BarcodeType.Code39,
            BarcodeType.TriopticCode39,
            BarcodeType.Code93,
            BarcodeType.Code128,
            BarcodeType.GS1_128,
            BarcodeType.ISBT128,
            BarcodeType.Industrial2of5,
            BarcodeType.Interleaved2Of5,
            BarcodeType.Matrix2Of5,
            BarcodeType.CompositeCCAB,
            BarcodeType.CompositeCCC,
            BarcodeType.GS1DataBar14,
            BarcodeType.GS1DataBarLimited,
            BarcodeType.GS1DataBarExpanded,
            BarcodeType.MSI,
            BarcodeType.AustrailianPostal,
            BarcodeType.JapanesePostal,
            BarcodeType.DutchPostal,
            BarcodeType.USPostNet,
            BarcodeType.USPlanet,
            BarcodeType.EAN_JAN8,
            BarcodeType.EAN_JAN13,
            BarcodeType.UpcA,
            BarcodeType.UpcE,
            BarcodeType.UpcE1,
            BarcodeType.Aztec,
            BarcodeType.DataMatrix,
            BarcodeType.MaxiCode,
            BarcodeType.PDF417,
            BarcodeType.MicroPDF417,
            BarcodeType.QRCode,
            BarcodeType.MicroQR
        };

        /// <summary>
        /// Returned for the Cl1dSm1 reader: 17 linear types, lacking Code11, TriopticCode39 and
        /// Chinese2of5 that the laser sets have.
        /// </summary>
        public static readonly BarcodeType[] SUPPORTED_BARCODE_TYPES_CCD = {
            BarcodeType.Codabar,
            BarcodeType.Code39,
            BarcodeType.Code93,
            BarcodeType.Code128,
            BarcodeType.GS1_128,
            BarcodeType.ISBT128,
            BarcodeType.Industrial2of5,
            BarcodeType.Interleaved2Of5,
            BarcodeType.GS1DataBar14,
            BarcodeType.GS1DataBarLimited,
            BarcodeType.GS1DataBarExpanded,
            BarcodeType.MSI,
            BarcodeType.EAN_JAN8,
            BarcodeType.EAN_JAN13,
            BarcodeType.UpcA,
            BarcodeType.UpcE,
            BarcodeType.UpcE1
        };

        /// <summary>
        /// Returned for Moto1DSE1524: 19 linear types, the LASER set without Chinese2of5.
        /// </summary>
        public static readonly BarcodeType[] SUPPORTED_BARCODE_TYPES_ER_LASER = {
            BarcodeType.Codabar,
            BarcodeType.Code11,
            BarcodeType.Code39,
            BarcodeType.TriopticCode39,
            BarcodeType.Code93,
            BarcodeType.Code128,
            BarcodeType.GS1_128,
            BarcodeType.ISBT128,
            BarcodeType.Industrial2of5,
            BarcodeType.Interleaved2Of5,
            BarcodeType.GS1DataBar14,
            BarcodeType.GS1DataBarLimited,
            BarcodeType.GS1DataBarExpanded,
            BarcodeType.MSI,
            BarcodeType.EAN_JAN8,
            BarcodeType.EAN_JAN13,
            BarcodeType.UpcA,
            BarcodeType.UpcE,
            BarcodeType.UpcE1
        };

        /// <summary>
        /// Returned for the Moto1DSE965 family and Moto1DSE955: 20 linear types.
        /// </summary>
        public static readonly BarcodeType[] SUPPORTED_BARCODE_TYPES_LASER = {
            BarcodeType.Codabar,
            BarcodeType.Code11,
            BarcodeType.Code39,
            BarcodeType.TriopticCode39,
            BarcodeType.Code93,
            BarcodeType.Code128,
            BarcodeType.GS1_128,
            BarcodeType.ISBT128,
            BarcodeType.Chinese2of5,
            BarcodeType.Industrial2of5,
            BarcodeType.Interleaved2Of5,
            BarcodeType.GS1DataBar14,
            BarcodeType.GS1DataBarLimited,
            BarcodeType.GS1DataBarExpanded,
            BarcodeType.MSI,
            BarcodeType.EAN_JAN8,
            BarcodeType.EAN_JAN13,
            BarcodeType.UpcA,
            BarcodeType.UpcE,
            BarcodeType.UpcE1
        };

        /// <summary>
        /// Set in the constructor and set to null by Dispose; almost every member dereferences it,
        /// so nothing should run on this object after Dispose.
        /// </summary>
        protected Com.Talvavel.Barcode.ReaderManager readerManager;
        /// <summary>
        /// The state this app requested through TurnOnInternal or TurnOffInternal, reapplied by
        /// OnResume; it stays false after construction even though the reader is briefly activated
        /// there.
        /// </summary>
        protected bool turnedOn;
        /// <summary>
        /// Whether the reader was already active when this object was created, read after the
        /// constructor's wait; OnPause and Dispose put the reader back into this state.
        /// </summary>
        protected bool turnedOnOutside;

        /// <summary>
        /// Static, so the detected reader model is shared by all instances; None means "not yet
        /// queried" and makes the ReaderType getter ask the manager again.
        /// </summary>
        private static BcReaderType readerType = BcReaderType.None;

        private readonly Context context;
        private CipherLabReceiver receiver;
        /// <summary>
        /// Snapshot taken by Initialize before anything else changes the reader; stays an empty
        /// dictionary if that first read throws.
        /// </summary>
        private Dictionary<BarcodeType, bool> defaultSymbologies = new Dictionary<BarcodeType, bool>();
        private string readerServiceVersion;
        /// <summary>
        /// Filled only by BackupSymbologySettings; restoring before any backup writes the initial
        /// empty dictionary.
        /// </summary>
        private Dictionary<BarcodeType, bool> cachedSymbologies = new Dictionary<BarcodeType, bool>();

        public CipherLabScanner(Context context)
        {
            // A null context throws here, before the reader service is touched.
            this.context = context ?? throw new ArgumentNullException(nameof(context));

            // The fixed 3000 ms sleep that follows blocks the calling thread before Active is
            // read, so the recorded outside state reflects the reader after the service instance
            // has had time to come up.
            this.readerManager = ReaderManager.InitInstance(context);
            System.Threading.Thread.Sleep(3000);
            // Recorded before the ToggleState(true) below; reading it later would always see the
            // reader active.
            this.turnedOnOutside = this.readerManager.Active;
            // The reader is activated only for Initialize and switched off again afterwards, so
            // the object starts with the reader off and turnedOn false unless turnedOnOutside was
            // already true and ToggleState(false) is what changes it.
            this.ToggleState(true);
            this.Initialize();
            this.ToggleState(false);
            this.RegisterListeners();
        }

        /// <summary>Finalizes an instance of the <see cref="CipherLabScanner" /> class.</summary>
        ~CipherLabScanner()
        {
            // The finalizer takes the same path as explicit disposal, including unregistering the
            // receiver and restoring the outside state.
            this.Dispose(false);
        }

        public override bool IsTurnedOn => this.turnedOn;

        public string ReaderServiceVersion
        {
            get
            {
                // Null or empty both trigger a query, so an empty version string from the service
                // is re-requested on every access.
                if (string.IsNullOrEmpty(this.readerServiceVersion))
                    this.readerServiceVersion = this.readerManager.Get_BarcodeServiceVer();

                return this.readerServiceVersion;
            }
        }

        public BcReaderType ReaderType
        {
            get
            {
                // Cached only once the manager reports something other than None; an unknown
                // reader is re-queried on every call, and GetSupportedArray calls this for each
                // symbology read or write.
                if (readerType == BcReaderType.None)
                    readerType = this.readerManager.ReaderType;

                return readerType;
            }
        }

        /// <summary>
        /// Guards RegisterListeners and UnregisterListeners so repeated pause/resume calls do not
        /// register or unregister the receiver twice.
        /// </summary>
        public bool ReceiverRegistered { get; set; }

        /// <summary>
        /// Set by StartSoftScan and cleared by StopSoftScan; within this class it is only read by
        /// StopSoftScan, and no reader call depends on it.
        /// </summary>
        public bool SoftScanEnabled { get; set; }

        /// <summary>CipherLab Activity escape</summary>
        protected override void OnPause()
        {
            // Unregistering first stops scan broadcasts from reaching this object while the
            // activity is not in front; the reader is then handed back in the state found at
            // construction.
            this.UnregisterListeners();
            this.ToggleState(this.turnedOnOutside);
        }

        /// <summary>CipherLab Activity resurrection</summary>
        protected override void OnResume()
        {
            this.RegisterListeners();
            // Reapplies the state this app last requested, which may differ from what another app
            // left on the device while paused.
            this.ToggleState(this.turnedOn);
        }

        /// <summary>
        /// Turns off reading specific Barcode type
        /// </summary>
        /// <param name="type">Barcode type</param>
        public override void DisableBarcodeType(BarcodeType type)
        {
            // Goes through WriteSymbologySetting, which reads the current state first and writes
            // nothing if the type is absent from the reader's list or already disabled.
            this.WriteSymbologySetting(type, false);
        }

        /// <summary>
        /// Turns on reading specific Barcode type
        /// </summary>
        /// <param name="type">Barcode type</param>
        /// <param name="enableOnlyThis">Disable all settings except this one</param>
        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            // With enableOnlyThis, every type in the reader's supported list is written: the
            // chosen type true and all others false. For example QRCode on a 2D reader writes 37
            // entries with only QRCode enabled; a type outside the list leaves all entries false.
            if (enableOnlyThis)
            {
                // The lambda parameter named enable is a BarcodeType from the array, compared with
                // the requested type to give each entry's bool value.
                this.WriteSymbologySettings(GetSupportedArray().ToDictionary(barcodeType => barcodeType, enable => enable == type));
            }
            else
            {
                this.WriteSymbologySetting(type, true);
            }
        }

        /// <summary>
        /// Enables the barcode types that were set on the reader at initialization
        /// </summary>
        public override void EnableDefaultBarcodeTypes()
        {
            // Writes the snapshot taken in Initialize, so types enabled or disabled later through
            // this class return to their state at construction.
            this.WriteSymbologySettings(this.defaultSymbologies);
        }

        public override void BackupSymbologySettings()
        {
            // Reads the live reader state, so it captures changes made outside this class as well.
            this.cachedSymbologies = this.ReadSymbologySettings();
        }

        public override void RestoreSymbologySettings()
        {
            this.WriteSymbologySettings(this.cachedSymbologies);
        }

        /// <summary>
        /// Show scanner settings
        /// </summary>
        public override void ShowSettings()
        {
            try
            {
                var intent = new Intent();
                // The settings screen is launched by explicit package and activity name, so it
                // works only when that external configuration app is installed.
                intent.SetClassName("sw.programme.readerconfig", "sw.programme.readerconfig.MainActivity");
                // Android requires the new-task flag when an activity is started from a context
                // that is not an Activity, as the stored context may be.
                intent.SetFlags(ActivityFlags.NewTask);
                this.context.StartActivity(intent);
            }
            catch (Exception ex)
            {
                // Any failure to launch, such as the app being absent, ends here: the user gets a
                // message pointing to the external configuration app, and the exception is logged.
                MessageBox.Show(AppPreferencesActivity.TheActivity, LR.Get("Для настройки параметров сканера используйте приложение ReaderConfig."), LR.Get("Настройки сканера"));
                Log.Write("Cipherlab setting error", ex);
            }
        }

        /// <summary>
        /// Called by the constructor while the reader is temporarily active; all exceptions are
        /// logged and swallowed, so construction continues even if the reader rejects a setting.
        /// </summary>
        public void Initialize()
        {
            try
            {
                // Taken before EnableAddons changes the EAN-13 symbology, so the defaults reflect
                // the reader as found.
                this.defaultSymbologies = this.ReadSymbologySettings();

                this.EnableAddons();

                // set catch data output
                var oReaderOutputConfiguration = new ReaderOutputConfiguration();
                // The current output configuration is read into the object first, so only the two
                // fields changed below differ from the device's values when it is written back.
                CipherLabHelper.CheckClResult(this.readerManager.Get_ReaderOutputConfiguration(oReaderOutputConfiguration));
                // Turning keyboard emulation off, together with disabling the automatic Enter,
                // means scans reach the app only through the broadcast path handled by
                // CipherLabReceiver.
                oReaderOutputConfiguration.EnableKeyboardEmulation = KeyboardEmulationType.None;
                oReaderOutputConfiguration.AutoEnterWay = OutputEnterWay.Disable;

                // save READER profile
                var oReaderProfile = new ReaderProfile(true);
                System.Threading.Thread.Sleep(50);
                // The configuration is written together with a ReaderProfile, after a 50 ms pause
                // following its creation.
                CipherLabHelper.CheckClResult(this.readerManager.Set_ReaderOutputConfiguration(oReaderOutputConfiguration, oReaderProfile));
            }
            catch (Exception ex)
            {
                Log.Write($"CipherLab Settings Error {ex}");
            }
        }

        /// <summary>
        /// Dispose scanner, release barcode service
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The receiver is removed and the outside state restored before the manager is
            // released, because both steps still need the context registration and readerManager.
            this.UnregisterListeners();
            this.ToggleState(this.turnedOnOutside);

            if (this.readerManager != null)
            {
                // Releasing and nulling the manager makes later ReaderManager-based calls on this
                // instance unusable.
                this.readerManager.Release();
                this.readerManager = null;
            }

            base.Dispose(disposing);
            // Suppressing finalization avoids a second run of this method from the finalizer after
            // explicit disposal.
            GC.SuppressFinalize(this);
        }

        protected void RegisterListeners()
        {
            if (this.ReceiverRegistered)
                return;
            // The filter covers soft-trigger data, passed-through data, service connection, decode
            // errors and the 2D-reader enable action; the other action constants are not
            // registered.
            var intentFilter = new IntentFilter();
            intentFilter.AddAction(Intent_SOFTTRIGGER_DATA);
            intentFilter.AddAction(Intent_PASS_TO_APP);
            intentFilter.AddAction(Intent_READERSERVICE_CONNECTED);
            intentFilter.AddAction(Intent_DECODE_ERROR);
            intentFilter.AddAction(Intent_ENABLE_2D_READER);
            // A new receiver is created on each registration and given OnBarcode as its callback,
            // so scan data is routed to this instance's OnBarcode.
            this.receiver = new CipherLabReceiver(this, new OnBarcodeCallback(this.OnBarcode));
            this.context.RegisterReceiver(this.receiver, intentFilter);
            this.ReceiverRegistered = true;
            // The short sleep after registration and before returning gives the receiver time to
            // take effect before the caller continues; the same 50 ms pattern is used on
            // unregistering.
            System.Threading.Thread.Sleep(50);
        }

        protected void UnregisterListeners()
        {
            if (!this.ReceiverRegistered)
                return;
            // Unregisters the receiver created by the most recent RegisterListeners; the flag
            // check above avoids unregistering one that is not registered.
            this.context.UnregisterReceiver(this.receiver);
            System.Threading.Thread.Sleep(50);
            this.ReceiverRegistered = false;
        }

        protected override void TurnOnInternal()
        {
            // The guard uses the app's own flag, so repeated turn-on requests do nothing;
            // ToggleState itself separately checks the live hardware state.
            if (this.turnedOn)
                return;
            this.ToggleState(true);
            // turnedOn becomes true only after the 200 ms wait, so IsTurnedOn, and with it the
            // soft-trigger key handling, reports on only after activation has had this time.
            System.Threading.Thread.Sleep(200);
            this.turnedOn = true;
        }

        protected override void TurnOffInternal()
        {
            // Turn-off has no delay; the flag is cleared right after deactivation.
            if (!this.turnedOn)
                return;
            this.ToggleState(false);
            this.turnedOn = false;
        }
        /// <summary>
        /// Compares against the manager's live Active value rather than turnedOn, so the reader is
        /// only switched when its real state differs, whatever another app or the service changed.
        /// </summary>
        protected void ToggleState(bool enabled)
        {
            if (enabled == this.readerManager.Active)
                return;
            // The SetActive result is passed to CipherLabHelper.CheckClResult; if that throws,
            // turnedOn is not updated by the Turn methods.
            CipherLabHelper.CheckClResult(this.readerManager.SetActive(enabled));
        }
        protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
        {
            // Only key code 65535 is handled; all other keys pass through unhandled. Release is
            // handled even when the scanner is off.
            if ((int)e.KeyCode != 65535)
                return;
            this.StopSoftScan();
            e.Handled = true;
        }

        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
        {
            // A press of key code 65535 starts a software-triggered scan only while the app has
            // turned the scanner on; when it is off the key is left unhandled for others.
            if (!this.IsTurnedOn || (int)e.KeyCode != 65535)
                return;
            this.StartSoftScan();
            e.Handled = true;
        }

        private void StartSoftScan()
        {
            this.SoftScanEnabled = true;
            // SoftScanTrigger is called on the manager; its result arrives asynchronously as a
            // broadcast, not as a return value here.
            this.readerManager.SoftScanTrigger();
        }

        private void StopSoftScan()
        {
            // Stopping only clears the flag; no call is made to the reader, so releasing the key
            // does not cancel a scan already triggered.
            if (!this.SoftScanEnabled)
                return;
            this.SoftScanEnabled = false;
        }


        /// <summary>
        /// Invoked through the receiver's callback. Virtual so subclasses can change how a scan is
        /// handled; the base's TurnOffAfterSuccessScan runs before OnScan publishes the data.
        /// </summary>
        protected virtual void OnBarcode(string strBarcode, int nBarcodeType)
        {
            this.TurnOffAfterSuccessScan();
            this.OnScan(strBarcode, this.BarcodeTypeDecode(nBarcodeType));
        }

        private BarcodeType BarcodeTypeDecode(int value)
        {
            // For example a type value equal to GS1_128 (85) yields BarcodeType.GS1_128; every
            // other value, including valid codes of other symbologies, yields NoEncoding.
            if (value == GS1_128)
                return BarcodeType.GS1_128;
            return BarcodeType.NoEncoding;
        }

        private void EnableAddons()
        {
            try
            {
                var sharedPreferences = AndroidX.Preference.PreferenceManager.GetDefaultSharedPreferences(this.context);

                // The marker lives in the app's default shared preferences, so the EAN-13 add-on
                // change is applied once per app data rather than once per object or per device
                // session.
                var firstRunKey = sharedPreferences.GetString("firstrun", "");

                // Only the exact string "false" skips the work; a missing key returns the empty
                // default and the add-ons are set.
                if (firstRunKey == "false")
                {
                    return;
                }

                var ean13 = new Ean13();
                // The current EAN-13 settings are read first so that only the two add-on fields
                // change when it is written back.
                CipherLabHelper.CheckClResult(this.readerManager.Get_Symbology(ean13));
                ean13.Addon2 = AddonsType.AutoDiscriminate;
                ean13.Addon5 = AddonsType.AutoDiscriminate;
                CipherLabHelper.CheckClResult(this.readerManager.Set_Symbology(ean13));

                // The marker is stored only after both reader calls succeed; if either throws, the
                // catch below skips this and the next construction tries again.
                var editor = sharedPreferences.Edit();
                editor.PutString("firstrun", "false");
                // Commit writes the preference synchronously, so the marker is on disk before the
                // method returns.
                editor.Commit();
                System.Threading.Thread.Sleep(50);
            }
            catch (Exception ex)
            {
                Log.Write("Failed to enable EAN13 addons.", ex);
            }
        }

        /// <summary>
        /// Reads current symbology settings
        /// </summary>
        /// <returns>Dictinaory with barcode types and settings</returns>
        private Dictionary<BarcodeType, bool> ReadSymbologySettings()
        {
            var decoders = new Decoders();
            // The Decoders object is filled by the reader, then translated into a dictionary keyed
            // by the types supported by the current reader model.
            CipherLabHelper.CheckClResult(this.readerManager.Get_Decoders_Status(decoders));

            return this.GetDecodersValues(decoders);
        }

        /// <summary>
        /// Writes symbology settings
        /// </summary>
        /// <param name="settings">Dictinaory with barcode types and settings</param>
        private void WriteSymbologySettings(Dictionary<BarcodeType, bool> settings)
        {
            // A fresh Decoders is built instead of reading the current one, so the write contains
            // only the fields set from this dictionary; with an empty dictionary no field is set
            // before Set_Decoders_Status is called.
            var decoders = new Decoders();
            foreach (var setting in settings)
                this.SetDecodersValue(decoders, GetSupportedArray(), setting.Key, setting.Value);

            CipherLabHelper.CheckClResult(this.readerManager.Set_Decoders_Status(decoders));
        }

        /// <summary>
        /// Writes current symbology setting
        /// </summary>
        /// <param name="barcodeType">Barcode type</param>
        /// <param name="value">Value to set</param>
        private void WriteSymbologySetting(BarcodeType barcodeType, bool value)
        {
            // Read-modify-write: the whole current set is written back with one entry changed, so
            // other types keep their live state.
            var settings = this.ReadSymbologySettings();
            // A type the reader reports as NotSupport, or that is outside its supported list, is
            // not in the dictionary, so the request is silently dropped; an unchanged value also
            // skips the write.
            if (settings.ContainsKey(barcodeType) && settings[barcodeType] != value)
            {
                settings[barcodeType] = value;
                this.WriteSymbologySettings(settings);
            }
        }

        private Dictionary<BarcodeType, bool> GetDecodersValues(Decoders decoders)
        {
            // Only types in the current reader's list are queried; for an unknown reader the list
            // is empty and so is the result.
            var supportedBarcodeTypes = this.GetSupportedArray();
            var dictionary = new Dictionary<BarcodeType, bool>();
            foreach (var barcodeType in supportedBarcodeTypes)
            {
                // Starts as NotSupport, so any type that falls through to the NoEncoding or
                // default case is left out of the result.
                var state = Enable_State.NotSupport;

                switch (barcodeType)
                {
                    case BarcodeType.AustrailianPostal:
                        state = decoders.EnableAustrailianPostal;
                        break;
                    case BarcodeType.Aztec:
                        state = decoders.EnableAztec;
                        break;
                    case BarcodeType.Chinese2of5:
                        state = decoders.EnableChinese2Of5;
                        break;
                    case BarcodeType.Codabar:
                        state = decoders.EnableCodabar;
                        break;
                    case BarcodeType.Code11:
                        state = decoders.EnableCode11;
                        break;
                    case BarcodeType.Code128:
                        state = decoders.EnableCode128;
                        break;
                    case BarcodeType.Code39:
                        state = decoders.EnableCode39;
                        break;
                    case BarcodeType.Code93:
                        state = decoders.EnableCode93;
                        break;
                    case BarcodeType.CompositeCCAB:
                        state = decoders.EnableCompositeCCAB;
                        break;
                    case BarcodeType.CompositeCCC:
                        state = decoders.EnableCompositeCCC;
                        break;
                    case BarcodeType.CompositeTLC39:
                        state = decoders.EnableCompositeTlc39;
                        break;
                    case BarcodeType.CouponCode:
                        state = decoders.EnableUccCoupon;
                        break;
                    case BarcodeType.DataMatrix:
                        state = decoders.EnableDataMatrix;
                        break;
                    case BarcodeType.Industrial2of5:
                        state = decoders.EnableIndustrial2Of5;
                        break;
                    case BarcodeType.DutchPostal:
                        state = decoders.EnableDutchPostal;
                        break;
                    case BarcodeType.GS1_128:
                        state = decoders.EnableGs1128;
                        break;
                    case BarcodeType.EAN_JAN13:
                        state = decoders.EnableEanJan13;
                        break;
                    case BarcodeType.EAN_JAN8:
                        state = decoders.EnableEanJan8;
                        break;
                    case BarcodeType.GS1DataBarExpanded:
                        state = decoders.EnableGs1DataBarExpanded;
                        break;
                    case BarcodeType.GS1DataBarLimited:
                        state = decoders.EnableGs1DataBarLimited;
                        break;
                    case BarcodeType.GS1DataBar14:
                        state = decoders.EnableGs1DataBar14;
                        break;
                    case BarcodeType.Interleaved2Of5:
                        state = decoders.EnableInterleaved2Of5;
                        break;
                    case BarcodeType.ISBT128:
                        state = decoders.EnableIsbt128;
                        break;
                    case BarcodeType.JapanesePostal:
                        state = decoders.EnableJapanPostal;
                        break;
                    case BarcodeType.Matrix2Of5:
                        state = decoders.EnableMatrix2Of5;
                        break;
                    case BarcodeType.MaxiCode:
                        state = decoders.EnableMaxiCode;
                        break;
                    case BarcodeType.MicroPDF417:
                        state = decoders.EnableMicroPDF417;
                        break;
                    case BarcodeType.MicroQR:
                        state = decoders.EnableMicroQR;
                        break;
                    case BarcodeType.MSI:
                        state = decoders.EnableMsi;
                        break;
                    case BarcodeType.PDF417:
                        state = decoders.EnablePDF417;
                        break;
                    case BarcodeType.QRCode:
                        state = decoders.EnableQRcode;
                        break;
                    case BarcodeType.TriopticCode39:
                        state = decoders.EnableTriopticCode39;
                        break;
                    case BarcodeType.BritishPostal:
                        state = decoders.EnableUKPostal;
                        break;
                    case BarcodeType.NoEncoding:
                        Log.Write("Unknown barcode type: " + barcodeType);
                        break;
                    case BarcodeType.UpcA:
                        state = decoders.EnableUpcA;
                        break;
                    case BarcodeType.UpcE:
                        state = decoders.EnableUpcE;
                        break;
                    case BarcodeType.UpcE1:
                        state = decoders.EnableUpcE1;
                        break;
                    case BarcodeType.UPUFICSPostal:
                        state = decoders.EnableUPUFICSPostal;
                        break;
                    case BarcodeType.USPostNet:
                        state = decoders.EnableUSPostnet;
                        break;
                    case BarcodeType.USPlanet:
                        state = decoders.EnableUSPlanet;
                        break;
                    case BarcodeType.USPS4StateCustomerBarcode:
                        state = decoders.EnableUSPSPostal;
                        break;
                    default:
                        Log.Write("Unsupported barcode type: " + barcodeType);
                        break;
                }

                // NotSupport entries are omitted, so keys in the result are types both listed for
                // this reader model and reported as supported by the device; True maps to true and
                // any other state to false.
                if (state != Enable_State.NotSupport)
                {
                    dictionary.Add(barcodeType, state == Enable_State.True);
                }
            }
            return dictionary;
        }

        private void SetDecodersValue(Decoders decoders, BarcodeType[] supportedBarcodeTypes, BarcodeType barcodeType,
            bool value)
        {
            // Types outside the supplied list are written as NotSupport whatever the requested
            // value; for example Aztec on a laser reader sets EnableAztec to NotSupport even when
            // value is true.
            var state = Enable_State.NotSupport;
            if (supportedBarcodeTypes.Contains(barcodeType))
            {
                state = value ? Enable_State.True : Enable_State.False;
            }

            // Each case sets exactly one Decoders field; NoEncoding and unmatched types are only
            // logged and leave the object unchanged.
            switch (barcodeType)
            {
                case BarcodeType.AustrailianPostal:
                    decoders.EnableAustrailianPostal = state;
                    break;
                case BarcodeType.Aztec:
                    decoders.EnableAztec = state;
                    break;
                case BarcodeType.Chinese2of5:
                    decoders.EnableChinese2Of5 = state;
                    break;
                case BarcodeType.Codabar:
                    decoders.EnableCodabar = state;
                    break;
                case BarcodeType.Code11:
                    decoders.EnableCode11 = state;
                    break;
                case BarcodeType.Code128:
                    decoders.EnableCode128 = state;
                    break;
                case BarcodeType.Code39:
                    decoders.EnableCode39 = state;
                    break;
                case BarcodeType.Code93:
                    decoders.EnableCode93 = state;
                    break;
                case BarcodeType.CompositeCCAB:
                    decoders.EnableCompositeCCAB = state;
                    break;
                case BarcodeType.CompositeCCC:
                    decoders.EnableCompositeCCC = state;
                    break;
                case BarcodeType.CompositeTLC39:
                    decoders.EnableCompositeTlc39 = state;
                    break;
                case BarcodeType.CouponCode:
                    decoders.EnableUccCoupon = state;
                    break;
                case BarcodeType.DataMatrix:
                    decoders.EnableDataMatrix = state;
                    break;
                case BarcodeType.Industrial2of5:
                    decoders.EnableIndustrial2Of5 = state;
                    break;
                case BarcodeType.DutchPostal:
                    decoders.EnableDutchPostal = state;
                    break;
                case BarcodeType.GS1_128:
                    decoders.EnableGs1128 = state;
                    break;
                case BarcodeType.EAN_JAN13:
                    decoders.EnableEanJan13 = state;
                    break;
                case BarcodeType.EAN_JAN8:
                    decoders.EnableEanJan8 = state;
                    break;
                case BarcodeType.GS1DataBarExpanded:
                    decoders.EnableGs1DataBarExpanded = state;
                    break;
                case BarcodeType.GS1DataBarLimited:
                    decoders.EnableGs1DataBarLimited = state;
                    break;
                case BarcodeType.GS1DataBar14:
                    decoders.EnableGs1DataBar14 = state;
                    break;
                case BarcodeType.Interleaved2Of5:
                    decoders.EnableInterleaved2Of5 = state;
                    break;
                case BarcodeType.ISBT128:
                    decoders.EnableIsbt128 = state;
                    break;
                case BarcodeType.JapanesePostal:
                    decoders.EnableJapanPostal = state;
                    break;
                case BarcodeType.Matrix2Of5:
                    decoders.EnableMatrix2Of5 = state;
                    break;
                case BarcodeType.MaxiCode:
                    decoders.EnableMaxiCode = state;
                    break;
                case BarcodeType.MicroPDF417:
                    decoders.EnableMicroPDF417 = state;
                    break;
                case BarcodeType.MicroQR:
                    decoders.EnableMicroQR = state;
                    break;
                case BarcodeType.MSI:
                    decoders.EnableMsi = state;
                    break;
                case BarcodeType.PDF417:
                    decoders.EnablePDF417 = state;
                    break;
                case BarcodeType.QRCode:
                    decoders.EnableQRcode = state;
                    break;
                case BarcodeType.TriopticCode39:
                    decoders.EnableTriopticCode39 = state;
                    break;
                case BarcodeType.BritishPostal:
                    decoders.EnableUKPostal = state;
                    break;
                case BarcodeType.NoEncoding:
                    Log.Write("Unknown barcode type: " + barcodeType);
                    break;
                case BarcodeType.UpcA:
                    decoders.EnableUpcA = state;
                    break;
                case BarcodeType.UpcE:
                    decoders.EnableUpcE = state;
                    break;
                case BarcodeType.UpcE1:
                    decoders.EnableUpcE1 = state;
                    break;
                case BarcodeType.UPUFICSPostal:
                    decoders.EnableUPUFICSPostal = state;
                    break;
                case BarcodeType.USPostNet:
                    decoders.EnableUSPostnet = state;
                    break;
                case BarcodeType.USPlanet:
                    decoders.EnableUSPlanet = state;
                    break;
                case BarcodeType.USPS4StateCustomerBarcode:
                    decoders.EnableUSPSPostal = state;
                    break;
                default:
                    Log.Write("Unsupported barcode type: " + barcodeType);
                    break;
            }
        }

        private BarcodeType[] GetSupportedArray()
        {
            // Uses the cached ReaderType property, so the model is queried from the manager only
            // until it is known.
            var currentReaderType = this.ReaderType;
            if (currentReaderType == BcReaderType.Se47702d || currentReaderType == BcReaderType.Cl2dSm2Sdc
                                                           || currentReaderType == BcReaderType.Moto2DPL4507 ||
                                                           currentReaderType == BcReaderType.Se4750mr2d
                                                           || currentReaderType == BcReaderType.Se4750sr2d ||
                                                           currentReaderType == BcReaderType.Se4850er2d
                                                           || currentReaderType == BcReaderType.Moto2D4500)
            {
                return SUPPORTED_BARCODE_TYPES_2D;
            }
            else if (currentReaderType == BcReaderType.Intermec2DEX25)
            {
                return SUPPORTED_BARCODE_TYPES_2DNF;
            }
            else if (currentReaderType == BcReaderType.Moto1DSE1524)
            {
                return SUPPORTED_BARCODE_TYPES_ER_LASER;
            }
            else if (currentReaderType == BcReaderType.Moto1DSE965E || currentReaderType == BcReaderType.Moto1DSE965I
                                                                    || currentReaderType == BcReaderType.Moto1DSE955 ||
                                                                    currentReaderType == BcReaderType.Moto1DSE965)
            {
                return SUPPORTED_BARCODE_TYPES_LASER;
            }
            else if (currentReaderType == BcReaderType.Cl1dSm1)
            {
                return SUPPORTED_BARCODE_TYPES_CCD;
            }
            else
            {
                // Unlisted reader models get an empty list: reads return an empty dictionary,
                // single-type changes do nothing, and every written type becomes NotSupport.
                return new BarcodeType[0];
            }
        }
    }
}
