/*
 * Connects the app's generic BarcodeScanner model to the XcBarcodeScanner service on this device.
 * The constructor initialises the service, registers a broadcast receiver for decoded barcodes and
 * then prepares the scanner's settings profile. On first run it imports an embedded XML profile
 * and, after a delay, enables a default set of symbologies. On later runs it imports the profile
 * again only after a reset; otherwise it exports the live settings, patches them and re-imports
 * them. Scan results arrive as intents through OnIntentReceive and pass to OnScan. Hardware
 * trigger keys start and stop decoding, and OnPause/OnResume move output between keyboard and
 * broadcast modes.
 */
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Alnotor.Barcoding;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Preferences;
using Alnotor.Warehouse.Compact.SymbologyControl;
using Com.Xcheng.Scanner;
using Java.IO;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using IOException = System.IO.IOException;

namespace Alnotor.Compact.Hardware.MertechMovfast
{
    /// <summary>
    /// Because it implements IIntentReceiverCallback, the IntentReceiver built in the constructor
    /// can call back into it. Because it implements ISymbologyStateSetting, the in-memory symbology
    /// manager can read and set symbology states through GetSymbologyState and
    /// ToggleSymbologyState.
    /// </summary>
    public class MertechMovfastBarcodeScanner : BarcodeScanner, IIntentReceiverCallback, ISymbologyStateSetting
    {
        /// <summary>
        /// Name of the embedded profile resource; NAMESPACE_ASSETS is prefixed to it when the
        /// resource is looked up.
        /// </summary>
        private string _assetName;
        /// <summary>
        /// Wait before the first-run symbology setup, 6 s = 6000 ms. It runs well after the 200 ms
        /// profile import, so the types it enables are applied on top of the imported profile.
        /// </summary>
        private readonly int _setupScannerDelay = (int)TimeSpan.FromSeconds(6).TotalMilliseconds;
        private const string LOG_TAG = "MertechMovfastIntegration";
        private const string DEFAULT_ASSET_NAME = "comXchengScannere3PreferencesS40.xml";
        private const string NAMESPACE_ASSETS = "Alnotor.Compact.Hardware.MertechMovfast.Configurations.";
        private const string PROFILE_NAME = "comXchengScannere3Preferences";
        private const string SETTINGS_PACKAGE_NAME = "com.xcheng.scannere3";
        private const string SETTINGS_CLASS_NAME = "com.xcheng.scannere3.MainActivity";
        private const int DELAY_TO_IMPORT = 200;
        /// <summary>
        /// Static, so every instance of this class shares one lock around the temporary export
        /// file.
        /// </summary>
        private static readonly object _fileLock = new object();

        /// <summary>
        /// Passed to the service as is, as the text-case setting.
        /// </summary>
        private const string NONE = "NONE_CASE";
        /// <summary>
        /// Passed to the service as is, to clear prefixes, suffixes and the GS character setting.
        /// </summary>
        private const string EMPTY = "Empty";

        /// <summary>
        /// Default shared-preferences key. CheckReset reads it and clears it, so a raised flag is
        /// seen only once.
        /// </summary>
        private const string RESET_FLAG_KEY = "is_settings_reset";

        /// <summary>
        /// Broadcast action the receiver listens for; the two extras below carry the decoded text
        /// and the symbology name.
        /// </summary>
        private const string INTENT_NAME = "com.xcheng.scanner.action.BARCODE_DECODING_BROADCAST";
        private const string INTENT_DATA_BARCODE = "EXTRA_BARCODE_DECODING_DATA";
        private const string INTENT_DATA_BARCODETYPE = "EXTRA_BARCODE_DECODING_SYMBOLE";

        internal const bool logflag = true;

        /// <summary>
        /// Maps each BarcodeType to the two names the service uses: XBarcodeType for enabling a
        /// type and IntentBarcodeType for matching the symbology reported in a scan. The None entry
        /// has empty names, so SetBarcodeTypeStatus skips it.
        /// </summary>
        private static MertechBarcodeType[] _allBarcodes = new MertechBarcodeType[]
        {
            new MertechBarcodeType(BarcodeType.None, "", ""),
            new MertechBarcodeType(BarcodeType.EAN8, "EAN-8", "EAN-8"),
            new MertechBarcodeType(BarcodeType.EAN13, "EAN-13", "EAN-13"),
            new MertechBarcodeType(BarcodeType.Code128, "Code128", "Code128"),
            new MertechBarcodeType(BarcodeType.GS1_128, "GS1-128", "GS1-128"),
            new MertechBarcodeType(BarcodeType.PDF417, "PDF417", "PDF417"),
            new MertechBarcodeType(BarcodeType.DataMatrix, "DATAMATRIX", "DATAMATRIX"),
            new MertechBarcodeType(BarcodeType.QRCode, "QRCODE", "QRCODE"),
            new MertechBarcodeType(BarcodeType.Databar, "GS1_DATABAR", "GS1-DATABAR"),
            new MertechBarcodeType(BarcodeType.DatabarExp, "GS1_DataBarExpanded", "GS1-EXPANDED"),
            new MertechBarcodeType(BarcodeType.Code39, "Code39", "Code39"),
            new MertechBarcodeType(BarcodeType.Code93, "Code93", "Code93"),
            new MertechBarcodeType(BarcodeType.GS1DataMatrix, "GS1DATAMATRIX", "GS1DATAMATRIX"),
        };
        /// <summary>
        /// Types enabled on first run; these are every entry of _allBarcodes except Code39 and
        /// Code93. Each lookup resolves against the static table when the instance is created.
        /// </summary>
        MertechBarcodeType[] _defaultBarcodes = new MertechBarcodeType[] {
            _allBarcodes.FirstOrDefault(b => b.BarcodeType == BarcodeType.None),
            _allBarcodes.FirstOrDefault(b => b.BarcodeType == BarcodeType.EAN8),
            _allBarcodes.FirstOrDefault(b => b.BarcodeType == BarcodeType.EAN13),
            _allBarcodes.FirstOrDefault(b => b.BarcodeType == BarcodeType.Code128),
            _allBarcodes.FirstOrDefault(b => b.BarcodeType == BarcodeType.GS1_128),
            _allBarcodes.FirstOrDefault(b => b.BarcodeType == BarcodeType.PDF417),
            _allBarcodes.FirstOrDefault(b => b.BarcodeType == BarcodeType.DataMatrix),
            _allBarcodes.FirstOrDefault(b => b.BarcodeType == BarcodeType.QRCode),
            _allBarcodes.FirstOrDefault(b => b.BarcodeType == BarcodeType.Databar),
            _allBarcodes.FirstOrDefault(b => b.BarcodeType == BarcodeType.DatabarExp),
            _allBarcodes.FirstOrDefault(b => b.BarcodeType == BarcodeType.GS1DataMatrix)
        };

        public override bool IsTurnedOn => _isTurnedOn;

        public override bool IsSettingsAvailable => true;

        bool _isTurnedOn = false;
        /// <summary>
        /// Tracks registration so the receiver is never registered or unregistered twice across
        /// OnPause, OnResume and Dispose.
        /// </summary>
        bool _isReceiverRegistered = false;

        MertechScannerResult _scannerResult;
        IntentReceiver _receiver;

        Context _context;

        private InMemorySymbologyStateManager _inMemorySymbologyStateManager;
        private StorageAccessFrameworkManager _saf;

        /// <summary>
        /// Order matters here. The service is initialised before anything else talks to it, and the
        /// receiver is registered before setup so no broadcast is missed. CheckReset runs once,
        /// before the first-run branch, so that branch can use its result. Any exception is logged
        /// and rethrown, which leaves the object unusable.
        /// </summary>
        public MertechMovfastBarcodeScanner(Context context, string assetName = DEFAULT_ASSET_NAME)
        {
            Log.LogCat("MertechMovfastBarcodeScanner Initialize", LOG_TAG, Log.LogType.Info);
            try
            {
                _context = context;
                _assetName = assetName;
                _scannerResult = new MertechScannerResult();
                XcBarcodeScanner.Init(_context, _scannerResult);
                _receiver = new IntentReceiver(this);
                _context.SafeRegisterReceiver(_receiver, new IntentFilter(INTENT_NAME), true);
                _isReceiverRegistered = true;

                // Folder-access helper used by EditConfiguration to create, read, write and delete
                // the temporary export file.
                _saf = new StorageAccessFrameworkManager(_context, "DocumentsFolderUri", "content://com.android.externalstorage.documents/tree/primary%3A");

                // Read once here, because CheckReset clears the flag as it reads it.
                bool isReset = CheckReset();

                // First run: the profile import starts after 200 ms and the default symbologies
                // are enabled after about 6 s, both in the background. The first-run flag is
                // cleared right away, so a crash during setup is not retried on the next start.
                if (PreferenceUtils.Instance.IsFirstRun)
                {
                    _saf.RequestFolderAccess();
                    Task.Run(() => SetupScannerAsync());
                    PreferenceUtils.Instance.IsFirstRun = false;
                    DelayedImportSettigs();
                }
                else
                {
                    // Later runs re-import the profile only after a reset, and otherwise only
                    // patch the exported configuration. Folder access is requested again if the earlier grant is
                    // gone, because EditConfiguration depends on it.
                    SwitchScannerTriggersState(false);
                    if (!_saf.HasAccess)
                    {
                        _saf.RequestFolderAccess();
                    }
                    if (isReset)
                        DelayedImportSettigs();
                    else
                        DelayedEditConfiguration();
                }
                // Broadcast mode makes scans arrive as intents at OnIntentReceive instead of as
                // keystrokes.
                XcBarcodeScanner.SetOutputMethod("BROADCAST_EVENT");

                // Created last, with every BarcodeType in the table including None; the backup and
                // restore methods below depend on it.
                _inMemorySymbologyStateManager = new InMemorySymbologyStateManager(_allBarcodes.AsEnumerable().Select(x => x.BarcodeType).ToList(), this);
            }
            catch (Exception ex)
            {
                Log.LogCat("Initialize err: " + ex, LOG_TAG, Log.LogType.Info);
                throw;
            }
        }
        /// <summary>
        /// Fire-and-forget. The catch only covers scheduling the task, but ImportSettings catches
        /// its own errors.
        /// </summary>
        private void DelayedImportSettigs()
        {
            try
            {
                Log.Write($"DelayedImportSettigs", Log.LogType.Info);
                Task.Run(async () =>
                {
                    await Task.Delay(DELAY_TO_IMPORT);
                    ImportSettings();
                    SwitchScannerTriggersState(false);
                    return;
                });
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }
        /// <summary>
        /// Copies the embedded profile to a file in the public Downloads folder, then has the
        /// service import it under PROFILE_NAME. The copy's result is not checked, so the import is
        /// attempted even if the write failed.
        /// </summary>
        protected void ImportSettings()
        {
            try
            {
                string fileToImport = Path.Combine(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).AbsolutePath, _assetName);
                SaveAssetToFile(_assetName, fileToImport);
                Log.LogCat($"ImportSettings", LOG_TAG, Log.LogType.Info);
                XcBarcodeScanner.ImportSettingsByProfileName(PROFILE_NAME, fileToImport);
            }
            catch (Exception ex)
            {
                Log.LogCat($"ImportSettings err - {ex.Message}", LOG_TAG, Log.LogType.Error); ;
            }
        }
        /// <summary>
        /// Returns false when the resource can't be opened or written. A null stream fails on its
        /// first Read inside SaveAssetStreamToFile, which then returns false.
        /// </summary>
        private bool SaveAssetToFile(string assetName, string pathToFile)
        {
            Log.LogCat($"SaveAssetToFile", LOG_TAG, Log.LogType.Info);
            try
            {
                return SaveAssetStreamToFile(GetAssetStream(assetName), pathToFile);
            }
            catch (Exception ex)
            {
                Log.LogCat($"SaveAssetToFile err - {ex.Message}", LOG_TAG, Log.LogType.Error); ;
                return false;
            }
        }
        /// <summary>
        /// The output file is opened before any byte is read, so an existing file at that path is
        /// truncated even when reading fails. The input stream is disposed here and not by the
        /// caller. Returns true only after the whole stream has been copied.
        /// </summary>
        private bool SaveAssetStreamToFile(Stream stream, string fileNameToSave)
        {
            Log.LogCat($"SaveAssetStreamToFile", LOG_TAG, Log.LogType.Info);
            var result = false;
            try
            {
                using (var rw = new FileOutputStream(fileNameToSave))
                {
                    using (Stream read = stream)
                    {
                        byte[] buffer = new byte[65535];
                        int bytesRead;
                        while ((bytesRead = read.Read(buffer, 0, 65535)) > 0)
                        {
                            rw.Write(buffer, 0, bytesRead);
                        }
                    }
                }
                result = true;
            }
            catch (Exception ex)
            {
                Log.LogCat($"SaveAssetStreamToFile err - {ex.Message}", LOG_TAG, Log.LogType.Error); ;
                return result;
            }

            return result;
        }
        /// <summary>
        /// Looks up the resource by its full name, NAMESPACE_ASSETS plus the file name, and returns
        /// null if it is absent or on error.
        /// </summary>
        private static Stream GetAssetStream(string filename)
        {
            Log.LogCat($"GetAssetStream", LOG_TAG, Log.LogType.Info);
            try
            {
                filename = $"{NAMESPACE_ASSETS}{filename}";
                var assembly = Assembly.GetExecutingAssembly();
                var resources = assembly.GetManifestResourceNames();
                if (resources.Contains(filename))
                {
                    var resource = assembly.GetManifestResourceStream(filename);
                    if (resource != null)
                    {
                        // The one-byte probe tells an empty resource from a non-empty one. The
                        // probe consumes a byte, so the resource is opened again to return a
                        // stream that starts at position zero.
                        if (resource.ReadByte() != -1)
                        {
                            resource.Dispose();
                            resource = assembly.GetManifestResourceStream(filename);
                            return resource;
                        }
                        else
                            resource.Dispose();
                    }
                }

                // An empty resource falls through to here and a fresh stream over it is returned
                // anyway.
                if (resources.Contains(filename))
                    return assembly.GetManifestResourceStream(filename);
            }
            catch (Exception ex)
            {
                Log.LogCat($"GetAssetStream err - {ex.Message}", LOG_TAG, Log.LogType.Error); ;
            }

            return null;
        }
        /// <summary>
        /// Same 200 ms fire-and-forget pattern as DelayedImportSettigs. EditConfiguration catches
        /// its own exceptions.
        /// </summary>
        private void DelayedEditConfiguration()
        {
            try
            {
                Task.Run(async () =>
                {
                    await Task.Delay(DELAY_TO_IMPORT);
                    EditConfiguration();
                    return;
                });
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }
        /// <summary>
        /// Round trip through a temporary file. The service exports its current settings, the file
        /// is read back through the folder-access helper, the GS character setting is cleared, the
        /// file is written back, and the service imports it under PROFILE_NAME. Any failed step
        /// logs and returns before the import, so the live settings stay unchanged.
        /// </summary>
        private void EditConfiguration()
        {
            string filePath = null;
            try
            {
                lock (_fileLock)
                {
                    filePath = Path.Combine("/sdcard/Documents/", "TEMP.xml");

                    // The file is created through the folder-access helper first, so the service's
                    // export has a file at that path to write into.
                    if (!_saf.FileExistsInFolder("TEMP.xml"))
                    {
                        _saf.CreateFileFromFolder("TEMP.xml");
                    }

                    if (!XcBarcodeScanner.ExportSettings(filePath))
                    {
                        Log.Write("XcBarcodeScanner.ExportSettings cant export (IO exception)", Log.LogType.Error);
                        return;
                    }

                    var data = _saf.ReadFileFromFolder("TEMP.xml");

                    if (data == null)
                    {
                        Log.Write($"FileInputStream didnt get all bytes, {filePath} is empty", Log.LogType.Error);
                        return;
                    }

                    // Only PrefCharacterGs is changed; every other exported setting is written
                    // back as read.
                    var bytes = new MertechMovfastPreferencesEditor(data)
                    {
                        PrefCharacterGs = EMPTY,
                    }.ToByteArray();

                    if (bytes == null)
                    {
                        Log.Write("UpdateSettings null bytes", Log.LogType.Error);
                        return;
                    }

                    bool save = _saf.WriteFileToFolder("TEMP.xml", bytes, "application/octet-stream");

                    if (!save)
                    {
                        Log.Write("SaveAssetStreamToFile couldnt save asset", Log.LogType.Error);
                        return;
                    }

                    XcBarcodeScanner.ImportSettingsByProfileName(PROFILE_NAME, filePath);
                }
                return;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                return;
            }
            finally
            {
                try
                {
                    if (_saf.FileExistsInFolder("TEMP.xml"))
                    {
                        _saf.DeleteFileFromFolder("TEMP.xml");
                    }
                }
                catch (Exception ex)
                {
                    Log.Write(ex);
                }

            }
        }
        /// <summary>
        /// Reads the file in 4096-byte chunks until the Java stream reports no more bytes, and
        /// returns the whole content. Returns null on any error. The array is built before the
        /// finally block closes both streams.
        /// </summary>
        public byte[] ReadFileWithFileInputStreamChunked(string filePath)
        {
            Java.IO.FileInputStream fileInputStream = null;
            MemoryStream memoryStream = null;
            try
            {
                fileInputStream = new Java.IO.FileInputStream(filePath);
                memoryStream = new MemoryStream();

                byte[] buffer = new byte[4096];
                int bytesRead;

                while ((bytesRead = fileInputStream.Read(buffer)) > 0)
                {
                    memoryStream.Write(buffer, 0, bytesRead);
                }

                return memoryStream.ToArray();
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                return null;
            }
            finally
            {
                memoryStream?.Close();
                memoryStream?.Dispose();

                fileInputStream?.Close();
                fileInputStream?.Dispose();
            }
        }

        /// <summary>
        /// This version only logs and returns true. It is virtual, so every call in this class
        /// reaches an override if one exists.
        /// </summary>
        public virtual bool SwitchScannerTriggersState(bool enable)
        {
            Log.LogCat($"SwitchScannerTriggersState", LOG_TAG, Log.LogType.Info);

            return true;
        }

        /// <summary>
        /// With no receiver registered, output switches back to keyboard events and the triggers
        /// are enabled while the app is paused.
        /// </summary>
        protected override void OnPause()
        {
            Log.LogCat($"OnPause", LOG_TAG, Log.LogType.Info);
            if (_isReceiverRegistered)
            {
                _context.UnregisterReceiver(_receiver);
                _isReceiverRegistered = false;
            }
            XcBarcodeScanner.SetOutputMethod("KEYBOARD_EVENT");
            SwitchScannerTriggersState(true);
        }
        /// <summary>
        /// Reverses OnPause. It re-registers the receiver, imports the profile again if a reset was
        /// flagged (synchronously, unlike the constructor), reapplies broadcast output and empty
        /// affixes, then snapshots the current symbology states.
        /// </summary>
        protected override void OnResume()
        {
            Log.LogCat($"OnResume", LOG_TAG, Log.LogType.Info);
            if (!_isReceiverRegistered)
            {
                _context.SafeRegisterReceiver(_receiver, new IntentFilter(INTENT_NAME), true);
                _isReceiverRegistered = true;
            }

            if (CheckReset())
            {
                ImportSettings();
            }

            DefaultWorkConfig();
            SwitchScannerTriggersState(false);
            BackupSymbologySettings();
        }
        /// <summary>
        /// Returns true only when the flag was set, and clears it at once, so two calls in a row
        /// return true then false. A preferences error counts as no reset.
        /// </summary>
        private bool CheckReset()
        {
            Log.LogCat($"CheckReset", LOG_TAG, Log.LogType.Info);
            try
            {
                ISharedPreferences instancePreferences = PreferenceManager.GetDefaultSharedPreferences(_context);
                bool resetFlag = instancePreferences.GetBoolean(RESET_FLAG_KEY, false);

                if (resetFlag)
                {
                    Log.LogCat("Integration is reset", LOG_TAG, Log.LogType.Info);
                    ISharedPreferencesEditor editor = instancePreferences.Edit();
                    editor.PutBoolean(RESET_FLAG_KEY, false);
                    editor.Commit();
                }

                return resetFlag;
            }
            catch (Exception ex)
            {
                Log.LogCat($"CheckReset err - {ex.Message}", LOG_TAG, Log.LogType.Error); ;
                return false;
            }
        }
        /// <summary>
        /// Reapplied on every resume, so the decoded text reaches OnScan without added prefixes or
        /// suffixes and with its case unchanged, whatever the profile contains.
        /// </summary>
        private void DefaultWorkConfig()
        {
            Log.LogCat($"DefaultWorkConfig", LOG_TAG, Log.LogType.Info);
            XcBarcodeScanner.SetOutputMethod("BROADCAST_EVENT");
            XcBarcodeScanner.SetTextSuffix(EMPTY);
            XcBarcodeScanner.SetTextSuffix1(EMPTY);
            XcBarcodeScanner.SetTextPrefix(EMPTY);
            XcBarcodeScanner.SetTextPrefix2(EMPTY);
            XcBarcodeScanner.SetTextCase(NONE);
        }

        /// <summary>
        /// Waits _setupScannerDelay, then enables the first-run symbologies on a pool thread.
        /// Errors are logged, not thrown, because nobody awaits this task.
        /// </summary>
        private async Task SetupScannerAsync()
        {
            Log.LogCat($"SetupScannerAsync", LOG_TAG, Log.LogType.Info);
            await Task.Delay(_setupScannerDelay);
            await Task.Run(() =>
            {
                try
                {
                    EnableFirstRunBarcodeTypes();
                }
                catch (Exception ex)
                {
                    Log.Write(ex, Log.LogType.Error);
                }

            });
        }
        /// <summary>
        /// Unregisters the receiver first so no broadcast reaches a disposed object. Errors from
        /// DeInit are swallowed so that base.Dispose always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Log.LogCat($"Dispose", LOG_TAG, Log.LogType.Info);
            if (_isReceiverRegistered)
            {
                _context.UnregisterReceiver(_receiver);
                _isReceiverRegistered = false;
            }
            SwitchScannerTriggersState(true);
            try
            {
                XcBarcodeScanner.DeInit(_context);
            }
            catch { }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Opens the service's own settings screen by explicit component. NewTask is needed because
        /// _context need not be an Activity. If the launch fails, base.ShowSettings is used
        /// instead.
        /// </summary>
        public override void ShowSettings()
        {
            Log.LogCat($"ShowSettings", LOG_TAG, Log.LogType.Info);
            try
            {
                Android.Content.Intent i = new Intent();
                ComponentName comp = new ComponentName(SETTINGS_PACKAGE_NAME, SETTINGS_CLASS_NAME);
                i.SetComponent(comp);
                i.SetFlags(ActivityFlags.NewTask);
                _context.StartActivity(i);
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Error);
                base.ShowSettings();
            }

        }
        /// <summary>
        /// With enableOnlyThis, every mapped type is disabled first. For example,
        /// EnableBarcodeType(QRCode, true) leaves QRCODE as the only enabled type. A type missing
        /// from the table resolves to null and is ignored.
        /// </summary>
        public override void EnableBarcodeType(BarcodeType barcodeType, bool enableOnlyThis)
        {
            Log.LogCat($"EnableBarcodeType", LOG_TAG, Log.LogType.Info);

            if (enableOnlyThis)
            {
                DisableAllBarcodeTypes();
            }

            var barcode = _allBarcodes.FirstOrDefault(b => b.BarcodeType == barcodeType);

            SetBarcodeTypeStatus(barcode, true);
        }
        private void EnableFirstRunBarcodeTypes()
        {
            Log.LogCat($"EnableFirstRunBarcodeTypes", LOG_TAG, Log.LogType.Info);
            foreach (var barcode in _defaultBarcodes)
            {
                SetBarcodeTypeStatus(barcode, true);
            }
        }
        public override void DisableBarcodeType(BarcodeType barcodeType)
        {
            Log.LogCat($"DisableBarcodeType", LOG_TAG, Log.LogType.Info);

            var barcode = _allBarcodes.FirstOrDefault(b => b.BarcodeType == barcodeType);

            SetBarcodeTypeStatus(barcode, false);
        }
        /// <summary>
        /// A null entry (an unmapped type) and an entry with an empty XBarcodeType (None) are both
        /// ignored. Service errors are logged, not thrown, so a loop over all types keeps going
        /// after a failure.
        /// </summary>
        private void SetBarcodeTypeStatus(MertechBarcodeType barcodeType, bool status)
        {
            Log.LogCat($"SetBarcodeTypeStatus", LOG_TAG, Log.LogType.Info);
            if (barcodeType == null)
            {
                return;
            }
            try
            {
                if (barcodeType.XBarcodeType != string.Empty)
                {
                    XcBarcodeScanner.EnableBarcodeType(barcodeType.XBarcodeType, status);
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Error);
            }
        }
        public void DisableAllBarcodeTypes()
        {
            Log.LogCat($"DisableAllBarcodeTypes", LOG_TAG, Log.LogType.Info);
            foreach (var barcode in _allBarcodes)
            {
                SetBarcodeTypeStatus(barcode, false);
            }
        }
        /// <summary>
        /// The reported symbology name is matched against IntentBarcodeType. An unknown or missing
        /// name is reported as BarcodeType.None, and the barcode text is passed on even if it is
        /// null.
        /// </summary>
        public void OnScanBarcode(string barcode, string intentBarcodeType)
        {
            Log.LogCat($"OnScanBarcode", LOG_TAG, Log.LogType.Info);
            var type = BarcodeType.None;
            var barcodeType = _allBarcodes.FirstOrDefault(b => b.IntentBarcodeType == intentBarcodeType);
            if (barcodeType != null)
            {
                type = barcodeType.BarcodeType;
            }
            base.OnScan(barcode, type);
        }

        /// <summary>
        /// The base handler always runs first. Auto-repeat events are ignored, so one held key
        /// calls StartScan only once. Only the listed keys and keycode 309 start decoding, and only
        /// while the scanner is turned on.
        /// </summary>
        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
        {
            Log.LogCat($"OnGlobalKeyDown", LOG_TAG, Log.LogType.Info);
            try
            {
                base.OnGlobalKeyDown(sender, e);
                if (e.Event.RepeatCount > 0)
                {
                    return;
                }
                var ScanKeyU7 = (Keycode)309;
                bool KeycodeXFail = e.KeyCode == Keycode.F10
                    || e.KeyCode == Keycode.F11
                    || e.KeyCode == Keycode.F12
                    || e.KeyCode == Keycode.FeaturedApp1
                    || e.KeyCode == ScanKeyU7;

                if (!KeycodeXFail)
                    return;

                if (_isTurnedOn)
                {
                    XcBarcodeScanner.StartScan();
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// Pairs with OnGlobalKeyDown: releasing one of the same keys stops decoding. Repeats don't
        /// need filtering here because a key is released only once.
        /// </summary>
        protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
        {
            Log.LogCat($"OnGlobalKeyUp", LOG_TAG, Log.LogType.Info);
            try
            {
                base.OnGlobalKeyUp(sender, e);
                var ScanKeyU7 = (Keycode)309;
                bool KeycodeXFail = e.KeyCode == Keycode.F10
                    || e.KeyCode == Keycode.F11
                    || e.KeyCode == Keycode.F12
                    || e.KeyCode == Keycode.FeaturedApp1
                    || e.KeyCode == ScanKeyU7;

                if (!KeycodeXFail)
                    return;

                if (_isTurnedOn)
                {
                    XcBarcodeScanner.StopScan();
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// Called by the registered receiver for each decode broadcast; it reads both extras and
        /// forwards them.
        /// </summary>
        public void OnIntentReceive(Context context, Android.Content.Intent intent)
        {
            Log.LogCat($"OnIntentReceive", LOG_TAG, Log.LogType.Info);
            string barcode = intent.GetStringExtra(INTENT_DATA_BARCODE);
            string intentBarcodeType = intent.GetStringExtra(INTENT_DATA_BARCODETYPE);
            OnScanBarcode(barcode, intentBarcodeType);
        }
        /// <summary>
        /// Guarded by _isTurnedOn, so repeated calls don't switch the triggers again;
        /// TurnOffInternal works the same way.
        /// </summary>
        protected override void TurnOnInternal()
        {
            Log.LogCat($"TurnOnInternal", LOG_TAG, Log.LogType.Info);

            if (!_isTurnedOn)
            {
                SwitchScannerTriggersState(true);
                _isTurnedOn = true;
            }
        }
        protected override void TurnOffInternal()
        {
            Log.LogCat($"TurnOffInternal", LOG_TAG, Log.LogType.Info);
            if (_isTurnedOn)
            {
                SwitchScannerTriggersState(false);
                _isTurnedOn = false;
            }
        }

        /// <summary>
        /// Callback for the in-memory symbology manager; it uses the same lookup and null handling
        /// as EnableBarcodeType.
        /// </summary>
        public void ToggleSymbologyState(BarcodeType type, bool state)
        {
            SetBarcodeTypeStatus(_allBarcodes.FirstOrDefault(x => x.BarcodeType == type), state);
        }

        public override void RestoreSymbologySettings()
        {
            try
            {
                _inMemorySymbologyStateManager.RestoreLast();
            }
            catch (System.Exception ex)
            {
                Log.Write(ex.Message, ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// A type missing from the table makes the lookup null and the member access throw; the
        /// error is caught and the method returns false.
        /// </summary>
        public bool GetSymbologyState(BarcodeType type)
        {
            try
            {
                var state = XcBarcodeScanner.IsBarcodeTypeEnabled(_allBarcodes.FirstOrDefault(x => x.BarcodeType == type).XBarcodeType);
                Log.Write($"{type} state is {state}.", Log.LogType.Info);
                return state;
            }
            catch (System.Exception ex)
            {
                Log.Write(ex.Message, ex, Log.LogType.Error);
            }
            return false;
        }

        /// <summary>
        /// Restores the last backup taken in OnResume instead of applying _defaultBarcodes.
        /// </summary>
        public override void EnableDefaultBarcodeTypes()
        {
            try
            {
                _inMemorySymbologyStateManager.RestoreLast();
            }
            catch (System.Exception ex)
            {
                Log.Write(ex.Message, ex, Log.LogType.Error);
            }
        }

        public override void BackupSymbologySettings()
        {
            try
            {
                _inMemorySymbologyStateManager.BackupCurrent();
            }
            catch (System.Exception ex)
            {
                Log.Write(ex.Message, ex, Log.LogType.Error);
            }
        }
    }
}
