/*
 * Drives the device's EMDK barcode scanner behind the BarcodeScanner base class. The constructor
 * asks EMDK for its manager with this object as listener; the scanner can be created only after
 * OnOpened has stored the BarcodeManager, picked the default device and set openedScannerService,
 * so GetScanner returns null before then and TurnOn is deferred. Presses of key code 103 from
 * FormControl's global key events start a soft-trigger Read on key-down and cancel a pending one
 * on key-up, and each decoded label goes through scanner_Data and OnBarcode to the base OnScan.
 * Symbology switches are read from and written to the device's ScannerConfig as a type-to-bool
 * dictionary, and the state read when the device is created is kept as a baseline that
 * EnableDefaultBarcodeTypes and disposal write back. The public configuration methods serialise on
 * lockObj and log any exception instead of throwing it.
 */
extern alias android;
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Content;
using Android.Views;
using Alnotor.Barcoding;
using Alnotor.Compact.Common;
using Alnotor.CompactForms;
using Symbol.XamarinEMDK;
using Symbol.XamarinEMDK.Barcode;
using Exception = System.Exception;

// ReSharper disable InconsistentNaming
// ReSharper disable once CheckNamespace

namespace Alnotor.Compact.Core.Zebra
{
    using FormControl = android::Alnotor.CompactForms.FormControl;
    public class TC8000Scanner : BarcodeScanner, EMDKManager.IEMDKListener
    {
        /// <summary>
        /// GetSupported returns these 23 linear types when scannerType is CCD (a laser default
        /// device), and Config2Symbologies and the enable-only path of EnableBarcodeType walk them
        /// in this order.
        /// </summary>
        public static Alnotor.Barcoding.BarcodeType[] Supported1D = new[]
                                                                           {
                                                                               // 1D
                                                                               Alnotor.Barcoding.BarcodeType.Bookland,
                                                                               Alnotor.Barcoding.BarcodeType.Chinese2of5,
                                                                               Alnotor.Barcoding.BarcodeType.Codabar,
                                                                               Alnotor.Barcoding.BarcodeType.Code11,
                                                                               Alnotor.Barcoding.BarcodeType.Code128,
                                                                               Alnotor.Barcoding.BarcodeType.Code39,
                                                                               Alnotor.Barcoding.BarcodeType.Code93,
                                                                               Alnotor.Barcoding.BarcodeType.CouponCode,
                                                                               Alnotor.Barcoding.BarcodeType.d2of5,
                                                                               Alnotor.Barcoding.BarcodeType.Ean8,
                                                                               Alnotor.Barcoding.BarcodeType.Ean13,
                                                                               Alnotor.Barcoding.BarcodeType.GS1DataBar,
                                                                               Alnotor.Barcoding.BarcodeType.GS1DataBarExpanded,
                                                                               Alnotor.Barcoding.BarcodeType.GS1DataBarLimited,
                                                                               Alnotor.Barcoding.BarcodeType.I2of5,
                                                                               Alnotor.Barcoding.BarcodeType.Korean3of5,
                                                                               Alnotor.Barcoding.BarcodeType.Matrix2of5,
                                                                               Alnotor.Barcoding.BarcodeType.Msi,
                                                                               Alnotor.Barcoding.BarcodeType.Tlc39,
                                                                               Alnotor.Barcoding.BarcodeType.TriOptic39,
                                                                               Alnotor.Barcoding.BarcodeType.Upca,
                                                                               Alnotor.Barcoding.BarcodeType.Upce0,
                                                                               Alnotor.Barcoding.BarcodeType.Upce1
                                                                           };

        /// <summary>
        /// Used when scannerType is Imager (imager or camera default device): the same 23 linear
        /// types as Supported1D followed by 19 two-dimensional and postal types, 42 in all. Every
        /// entry except Bookland and CouponCode needs a case in GetParam, or reads record it as
        /// false and writes only log it.
        /// </summary>
        public static Alnotor.Barcoding.BarcodeType[] Supported2D = new[]
                                                                           {
                                                                               // 1D
                                                                               Alnotor.Barcoding.BarcodeType.Bookland,
                                                                               Alnotor.Barcoding.BarcodeType.Chinese2of5,
                                                                               Alnotor.Barcoding.BarcodeType.Codabar,
                                                                               Alnotor.Barcoding.BarcodeType.Code11,
                                                                               Alnotor.Barcoding.BarcodeType.Code128,
                                                                               Alnotor.Barcoding.BarcodeType.Code39,
                                                                               Alnotor.Barcoding.BarcodeType.Code93,
                                                                               Alnotor.Barcoding.BarcodeType.CouponCode,
                                                                               Alnotor.Barcoding.BarcodeType.d2of5,
                                                                               Alnotor.Barcoding.BarcodeType.Ean8,
                                                                               Alnotor.Barcoding.BarcodeType.Ean13,
                                                                               Alnotor.Barcoding.BarcodeType.GS1DataBar,
                                                                               Alnotor.Barcoding.BarcodeType.GS1DataBarExpanded,
                                                                               Alnotor.Barcoding.BarcodeType.GS1DataBarLimited,
                                                                               Alnotor.Barcoding.BarcodeType.I2of5,
                                                                               Alnotor.Barcoding.BarcodeType.Korean3of5,
                                                                               Alnotor.Barcoding.BarcodeType.Matrix2of5,
                                                                               Alnotor.Barcoding.BarcodeType.Msi,
                                                                               Alnotor.Barcoding.BarcodeType.Tlc39,
                                                                               Alnotor.Barcoding.BarcodeType.TriOptic39,
                                                                               Alnotor.Barcoding.BarcodeType.Upca,
                                                                               Alnotor.Barcoding.BarcodeType.Upce0,
                                                                               Alnotor.Barcoding.BarcodeType.Upce1,
                                                                       
                                                                               // 2D
                                                                               Alnotor.Barcoding.BarcodeType.AustralianPost,
                                                                               Alnotor.Barcoding.BarcodeType.AztecCode,
                                                                               Alnotor.Barcoding.BarcodeType.CanadianPostal,
                                                                               Alnotor.Barcoding.BarcodeType.CompositeAb,
                                                                               Alnotor.Barcoding.BarcodeType.CompositeC,
                                                                               Alnotor.Barcoding.BarcodeType.DataMatrix,
                                                                               Alnotor.Barcoding.BarcodeType.DutchPostal,
                                                                               Alnotor.Barcoding.BarcodeType.HanXin,
                                                                               Alnotor.Barcoding.BarcodeType.JapanPostal,
                                                                               Alnotor.Barcoding.BarcodeType.UKPostal,
                                                                               Alnotor.Barcoding.BarcodeType.MaxiCode,
                                                                               Alnotor.Barcoding.BarcodeType.MicroPDF,
                                                                               Alnotor.Barcoding.BarcodeType.MicroQR,
                                                                               Alnotor.Barcoding.BarcodeType.PDF417,
                                                                               Alnotor.Barcoding.BarcodeType.QRCode,
                                                                               Alnotor.Barcoding.BarcodeType.USSplanet,
                                                                               Alnotor.Barcoding.BarcodeType.USPostnet,
                                                                               Alnotor.Barcoding.BarcodeType.USStatePostal,
                                                                               Alnotor.Barcoding.BarcodeType.Us4StateFics
                                                                           };

        #region Overriden scanner properties

        #region ScannerType

        /// <summary>
        /// Always false here; in this class reads are started by SoftTriggerStart from the key-down
        /// handler.
        /// </summary>
        public override bool ShowScanButton
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region IsTurnedOn

        /// <summary>
        /// Reflects only the flag set by TurnOn and cleared by TurnOff, without querying the
        /// device; it stays false while a TurnOn is deferred.
        /// </summary>
        public override bool IsTurnedOn
        {
            get
            {
                return enabled;
            }
        }

        #endregion

        #region Add/RemoveBarcodeListener

        /// <summary>
        /// Before OnOpened there is no device to use, so the request is only remembered in
        /// defferedTurnOn and replayed by OnOpened. Once open, turning on only sets enabled, which
        /// gates the key-driven soft trigger; it does not start a read by itself.
        /// </summary>
        public override void TurnOn()
        {
            if (!openedScannerService)
            {
                defferedTurnOn = true;
                return;
            }

            enabled = true;
        }

        /// <summary>
        /// Gets or creates the device, optionally forces the hard trigger type, then may issue a
        /// Read and mark reading; while the service is not open GetScanner returns null and nothing
        /// happens.
        /// </summary>
        private void TurnOnInternal(bool setHard = false)
        {
            var barcodeScanner = GetScanner();
            if (barcodeScanner != null)
            {
                if (setHard && barcodeScanner.TriggerType != Scanner.TriggerTypes.Hard)
                {
                    barcodeScanner.TriggerType = Scanner.TriggerTypes.Hard;
                }

                if (scanning || !enabled)
                {
                    Console.WriteLine("Read barcode calling...");
                    try
                    {
                        // An exception from the 100 ms pause is printed and the Read below still
                        // runs.
                        Thread.Sleep(100);
                    }
                    catch (Exception exc)
                    {
                        Console.WriteLine(exc.StackTrace);
                    }
                    barcodeScanner.Read();
                    reading = true;
                }
            }
        }

        /// <summary>
        /// Before OnOpened enabled cannot have been set, so nothing is cleared; a deferred TurnOn
        /// recorded earlier stays in defferedTurnOn and still turns the scanner on when OnOpened
        /// runs.
        /// </summary>
        public override void TurnOff()
        {
            if (openedScannerService && enabled)
            {
                enabled = false;
            }
        }

        #endregion
        #endregion

        #region Private

        /// <summary>
        /// Position of the default device in scannerList, found by OnOpened; it stays -1 when no
        /// entry is marked default, and InitScanner indexes scannerList with it.
        /// </summary>
        private int defaultScannerIndex = -1;
        private int laserIndex = -1;
        private int imagerIndex = -1;
        private int cameraIndex = -1;
        /// <summary>
        /// Android context handed to EMDKManager.GetEMDKManager in the constructor.
        /// </summary>
        private Context context;
        /// <summary>
        /// Set in OnOpened, then released and cleared in OnClosed.
        /// </summary>
        private EMDKManager emdkManager;
        private BarcodeManager barcodeManager;
        /// <summary>
        /// The opened device, created on demand by GetScanner through InitScanner and set back to
        /// null by DeInitScanner; every config and read call reaches it through GetScanner.
        /// </summary>
        private Scanner scanner;
        /// <summary>
        /// Chooses between Supported1D and Supported2D in GetSupported; values other than CCD and
        /// Imager make GetSupported return null, so Config2Symbologies returns an empty dictionary
        /// and EnableBarcodeType with enableOnlyThis changes nothing.
        /// </summary>
        private TC8000ScannerType scannerType;

        /// <summary>
        /// Set by TurnOn and cleared by TurnOff; SoftTriggerStart and SoftTriggerStop do nothing
        /// while it is false, and IsTurnedOn returns it.
        /// </summary>
        private bool enabled = false;
        private bool reading = false;
        /// <summary>
        /// True between key-down and key-up of key code 103. The handlers change it only after
        /// calling the trigger methods, so for one press SoftTriggerStart sees false and
        /// SoftTriggerStop sees true.
        /// </summary>
        private bool softTriggerStarted = false;
        private bool scanning;
        private bool waiting;

        private class EnableInfo
        {
            public bool IsEnable { get; set; }
            public BarcodeType BarType { get; set; }
            public bool EnableOnly { get; set; }
        }

        /// <summary>
        /// Serialises the public backup, restore, default and enable/disable methods so their read,
        /// modify and SetConfig sequences do not interleave; the key handlers, TurnOn, TurnOff and
        /// disposal do not take it.
        /// </summary>
        private object lockObj = new object();
        #endregion

        /// <summary>
        /// GetEMDKManager registers this object as the listener that later receives the manager
        /// through OnOpened; a failure status is only logged, not thrown, so construction still
        /// completes.
        /// </summary>
        public TC8000Scanner(Context context)
        {
            this.context = context;
            EMDKResults results = EMDKManager.GetEMDKManager(context, this);
            if (results.StatusCode != EMDKResults.STATUS_CODE.Success)
            {
                Log.Write("TC8000Scanner constructor failed. ErrorCode = " + results.StatusCode.ToString() +
                   " - Message = " + results.StatusString);
            }

            // FormControl's events are static, so these subscriptions keep this object referenced
            // until DisposeInternal removes both handlers.
            FormControl.GlobalKeyDown += Alnotor_CompactForms_FormControl_GlobalKeyDown;
            FormControl.GlobalKeyUp += Alnotor_CompactForms_FormControl_GlobalKeyUp;
        }

        // the 1D and 2D scanners' form: the device type is given, not taken from the EMDK's default device
        public TC8000Scanner(Context context, TC8000ScannerType scannerType) : this(context)
        {
            // OnOpened also assigns scannerType when the default device is a laser, camera or
            // imager, so whichever of the two assignments runs later decides the value.
            this.scannerType = scannerType;
        }

        /// <summary>
        /// Runs the same DisposeInternal path as explicit disposal, including writing back the
        /// default symbologies and releasing the device; _disposed makes it do nothing if Dispose
        /// already ran.
        /// </summary>
        ~TC8000Scanner()
        {
            Dispose(false);
        }

        /// <summary>
        /// Auto-repeat events (RepeatCount above zero) are ignored, so a held key yields one start
        /// and one stop. SoftTriggerStop is called before softTriggerStarted is cleared because it
        /// only cancels while the flag is still true.
        /// </summary>
        void Alnotor_CompactForms_FormControl_GlobalKeyUp(object sender, Android.Views.View.KeyEventArgs e)
        {
            if (e.Event.RepeatCount > 0)
                return;

            var keycode = (int)e.KeyCode;
            if (keycode == 103)
            {
                Console.WriteLine("KeyUp " + e.KeyCode);
                SoftTriggerStop();
                softTriggerStarted = false;
            }
        }

        /// <summary>
        /// Same repeat filter as key-up. SoftTriggerStart runs before the flag is set because it
        /// refuses to read when softTriggerStarted is already true; the flag is set even while the
        /// scanner is off, and key-up clears it again.
        /// </summary>
        void Alnotor_CompactForms_FormControl_GlobalKeyDown(object sender, Android.Views.View.KeyEventArgs e)
        {
            if (e.Event.RepeatCount > 0)
                return;

            var keycode = (int)e.KeyCode;
            if (keycode == 103)
            {
                Console.WriteLine("KeyDown " + e.KeyCode);
                SoftTriggerStart();
                softTriggerStarted = true;
            }
        }

        /// <summary>
        /// Issues one Read on the device while turned on; exceptions are logged so the key event
        /// handler does not throw.
        /// </summary>
        private void SoftTriggerStart()
        {
            try
            {
                if (enabled && !softTriggerStarted)
                {
                    Scanner s = GetScanner();
                    if (s != null)
                    {
                        Console.WriteLine("Read calling");
                        s.Read();
                    }
                }
            }
            catch (Exception exc)
            {
                Log.Write("SoftTriggerStart error", exc);
            }
        }

        /// <summary>
        /// Cancels only when IsReadPending is true; if no read is pending, for example because none
        /// was started, nothing is cancelled.
        /// </summary>
        private void SoftTriggerStop()
        {
            try
            {
                if (enabled && softTriggerStarted)
                {
                    Scanner s = GetScanner();
                    if (s != null && s.IsReadPending)
                    {
                        Console.WriteLine("CancelRead calling");
                        s.CancelRead();
                    }
                }
            }
            catch (Exception exc)
            {
                Log.Write("SoftTriggerStop error", exc);
            }
        }

        #region Dispose

        /// <summary>
        /// Guards DisposeInternal so Dispose, Dispose(bool) and the finalizer together run the
        /// cleanup at most once.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Cleans up this class before the base class's own disposal.
        /// </summary>
        public override void Dispose()
        {
            DisposeInternal();
            base.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            DisposeInternal();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Order matters: the key handlers are detached first, then defaultSym is written back
        /// while the device still exists, because WriteSymbologies reaches it through GetScanner
        /// and DeInitScanner sets the field to null. A null defaultSym makes the write do nothing.
        /// </summary>
        private void DisposeInternal()
        {
            if (_disposed)
                return;

            FormControl.GlobalKeyDown -= Alnotor_CompactForms_FormControl_GlobalKeyDown;
            FormControl.GlobalKeyUp -= Alnotor_CompactForms_FormControl_GlobalKeyUp;

            WriteSymbologies(defaultSym, null);
            DeInitScanner();
            _disposed = true;
            GC.SuppressFinalize(this);
        }

        #endregion

        #region IEMDKListener implementation

        /// <summary>
        /// EMDK's closing callback: drops the BarcodeManager reference and releases the manager;
        /// the scanner field and openedScannerService are left as they are.
        /// </summary>
        public void OnClosed()
        {
            if (emdkManager != null)
            {
                if (barcodeManager != null)
                {
                    barcodeManager = null;
                }

                // Release all the resources
                emdkManager.Release();
                emdkManager = null;
            }
        }

        /// <summary>
        /// Called by EMDK when it is ready. It searches SupportedDevicesInfo for the entry marked
        /// default, stores its index and derives scannerType from its device kind; other kinds
        /// leave scannerType unchanged. Only then is openedScannerService set, the device created
        /// and an earlier TurnOn replayed. Any exception is printed, and if it comes before
        /// openedScannerService is set the scanner stays unavailable.
        /// </summary>
        public void OnOpened(EMDKManager p0)
        {
            emdkManager = p0;
            try
            {
                // Get the feature object such as BarcodeManager object for accessing the feature.
                barcodeManager = (BarcodeManager)emdkManager.
                      GetInstance(EMDKManager.FEATURE_TYPE.Barcode);

                // Get the supported devices list.
                scannerList = barcodeManager.SupportedDevicesInfo;
                if ((scannerList != null) && (scannerList.Count > 0))
                {
                    // i tracks the position in scannerList so the stored index matches what
                    // InitScanner reads; the loop stops at the first default entry.
                    int i = 0;
                    foreach (ScannerInfo s in scannerList)
                    {
                        ScannerInfo.DeviceType type = s.GetDeviceType();
                        if (s.IsDefaultScanner)
                        {
                            defaultScannerIndex = i;
                            if (type == ScannerInfo.DeviceType.Laser)
                            {
                                scannerType = TC8000ScannerType.CCD;
                            }
                            else if (type == ScannerInfo.DeviceType.Camera || type == ScannerInfo.DeviceType.Imager)
                            {
                                scannerType = TC8000ScannerType.Imager;
                            }

                            break;
                        }

                        i++;
                    }
                }

                // Must be set before GetScanner, because InitScanner does nothing until this flag
                // is true.
                openedScannerService = true;
                GetScanner();

                // The flag is cleared before TurnOn so the replayed call takes the open path and
                // just sets enabled.
                if (defferedTurnOn)
                {
                    defferedTurnOn = false;
                    TurnOn();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception:" + e.StackTrace);
            }
        }

        #endregion

        #region Internals

        /// <summary>
        /// Builds the device from the default entry of scannerList, hooks its Data and Status
        /// events, enables it if needed, sets the SoftAlways trigger type and records the symbology
        /// state it starts with. It returns early when the service is not open, a device already
        /// exists or the list is missing or empty.
        /// </summary>
        private void InitScanner()
        {
            if (openedScannerService && scanner == null)
            {
                if ((scannerList != null) && (scannerList.Count > 0))
                {
                    var index = -1;
                    index = defaultScannerIndex;

                    //Get selected device information
                    scanner = barcodeManager.GetDevice(scannerList[index]);
                }
                else
                {
                    return;
                }

                if (scanner != null)
                {

                    scanner.Data += scanner_Data;
                    scanner.Status += Scanner_Status;

                    try
                    {
                        if (!scanner.IsEnabled)
                        {
                            scanner.Enable();
                        }

                        scanner.TriggerType = Scanner.TriggerTypes.SoftAlways;

                        //Get scanner runtime configuration

                        ScannerConfig c = GetConfig();
                        // Taken each time the device is created, before any enable or disable call
                        // has changed it; EnableDefaultBarcodeTypes and DisposeInternal write this
                        // snapshot back.
                        defaultSym = ReadSymbologies(c);
                    }
                    catch (ScannerException e)
                    {
                        Console.WriteLine(e.StackTrace);
                    }
                }
            }
        }

        private void Scanner_Status(object sender, Scanner.StatusEventArgs e)
        {
        }

        /// <summary>
        /// Tears the device down by cancelling a pending read, pausing 100 ms, disabling, detaching
        /// the data handler, releasing and clearing the field. A ScannerException while cancelling
        /// or disabling is printed and the release below still runs.
        /// </summary>
        private void DeInitScanner()
        {
            if (scanner != null)
            {
                try
                {
                    if (scanner.IsReadPending)
                    {
                        scanner.CancelRead();
                        Thread.Sleep(100);
                    }

                    if (scanner.IsEnabled)
                    {
                        scanner.Disable();
                    }
                }
                catch (ScannerException e)
                {
                    Console.WriteLine(e.StackTrace);
                }


                scanner.Data -= scanner_Data;
                try
                {
                    scanner.Release();
                }
                catch (ScannerException e)
                {
                    Console.WriteLine(e.StackTrace);
                }
                scanner = null;
            }
        }

        /// <summary>
        /// Handles the device's data event. Only a successful collection is used, and of several
        /// decoded items only the first is passed on with its label type; failed or empty results
        /// produce no scan.
        /// </summary>
        private void scanner_Data(object sender, Scanner.DataEventArgs e)
        {
            ScanDataCollection scanDataCollection = e.P0;
            if ((scanDataCollection != null) && (scanDataCollection.Result == ScannerResults.Success))
            {
                IList<ScanDataCollection.ScanData> scanData = scanDataCollection.GetScanData();
                if (scanData != null && scanData.Count > 0)
                {
                    ScanDataCollection.ScanData data = scanData[0];
                    String dataString = data.Data;
                    ScanDataCollection.LabelType labelType = data.LabelType;
                    OnBarcode(dataString, labelType);
                }
            }
        }

        /// <summary>
        /// EAN-128 labels are rewritten by Ean128.Format, keeping the raw data if that yields null
        /// or an empty string; every other label type reaches OnScan unchanged.
        /// </summary>
        private void OnBarcode(string strBarcode, ScanDataCollection.LabelType barcodeType)
        {
            if (barcodeType == ScanDataCollection.LabelType.Ean128)
            {
                string formatted = Ean128.Format(strBarcode);
                if (!string.IsNullOrEmpty(formatted))
                {
                    strBarcode = formatted;
                }
            }
            
            OnScan(strBarcode);
        }

        /// <summary>
        /// Lazy accessor behind every device operation; it returns null until OnOpened has opened
        /// the service or when no device was obtained, and each caller checks for that.
        /// </summary>
        private Scanner GetScanner()
        {
            if (scanner == null)
            {
                InitScanner();
            }

            return scanner;
        }

        #endregion

        #region Symbologies

        /// <summary>
        /// CCD gives the 23-entry Supported1D and Imager the 42-entry Supported2D; any other value
        /// is logged and yields null, which callers treat as nothing to read or change.
        /// </summary>
        private Alnotor.Barcoding.BarcodeType[] GetSupported()
        {
            BarcodeType[] supported = null;
            switch (scannerType)
            {
                case TC8000ScannerType.Undefined:
                    Log.Write("Error - Undefined scaner type");
                    break;
                case TC8000ScannerType.CCD:
                    supported = Supported1D;
                    break;
                case TC8000ScannerType.Imager:
                    supported = Supported2D;
                    break;
                default:
                    Log.Write("Error - Undefined scaner type");
                    break;
            }

            return supported;
        }

        #region Read/Write both all or independed symbology

        /// <summary>
        /// Applies a type-to-enabled dictionary to a ScannerConfig object only; WriteSymbologies
        /// sends it to the device afterwards. Bookland and CouponCode are flags inside UpcEanParams
        /// rather than decoders, so they are set directly, and every other type goes through
        /// GetParam. A null or empty dictionary leaves the config untouched.
        /// </summary>
        private void Symbologies2Config(Dictionary<BarcodeType, bool> settings, ScannerConfig config)
        {
            if (settings != null && settings.Count > 0)
            {
                foreach (var pair in settings)
                {
                    bool enable = pair.Value;
                    switch (pair.Key)
                    {
                        case BarcodeType.Bookland:
                            config.DecoderParams.UpcEanParams.BooklandCode = enable;
                            break;
                        case BarcodeType.CouponCode:
                            config.DecoderParams.UpcEanParams.CouponCode= enable;
                            break;
                        case BarcodeType.Unknown:
                            Log.Write("Error - unknown barcode type");
                            break;
                        default:
                            ScannerConfig.DecoderParameters.BaseDecoder param = GetParam(config, pair.Key);
                            if (param != null)
                            {
                                param.Enabled = enable;
                            }
                            else
                            {
                                // A key-value pair prints in the form [key, value], so the message
                                // shows both the type and the requested state.
                                Log.Write("Error - unsupported barcode type - " + pair.ToString());
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Maps one barcode type to the matching decoder object inside config; callers set Enabled
        /// on the result and then pass that same config to SetConfig. Names do not always line up:
        /// USStatePostal maps to Us4State, JapanPostal to JapanesePostal and USSplanet to UsPlanet.
        /// Unknown, Bookland, CouponCode and any unlisted type return null after a log entry, which
        /// is why callers handle Bookland and CouponCode before calling here.
        /// </summary>
        private ScannerConfig.DecoderParameters.BaseDecoder GetParam(ScannerConfig config, BarcodeType barcodeType)
        {
            ScannerConfig.DecoderParameters.BaseDecoder param = null;
            switch (barcodeType)
            {
                case BarcodeType.AustralianPost:
                    param = config.DecoderParams.AustralianPostal;
                    break;
                case BarcodeType.AztecCode:
                    param = config.DecoderParams.Aztec;
                    break;
                case BarcodeType.CanadianPostal:
                    param = config.DecoderParams.CanadianPostal;
                    break;
                case BarcodeType.Chinese2of5:
                    param = config.DecoderParams.Chinese2of5;
                    break;
                case BarcodeType.Codabar:
                    param = config.DecoderParams.CodaBar;
                    break;
                case BarcodeType.Code11:
                    param = config.DecoderParams.Code11;
                    break;
                case BarcodeType.Code128:
                    param = config.DecoderParams.Code128;
                    break;
                case BarcodeType.Code39:
                    param = config.DecoderParams.Code39;
                    break;
                case BarcodeType.Code93:
                    param = config.DecoderParams.Code93;
                    break;
                case BarcodeType.CompositeAb:
                    param = config.DecoderParams.CompositeAB;
                    break;
                case BarcodeType.CompositeC:
                    param = config.DecoderParams.CompositeC;
                    break;
                case BarcodeType.DataMatrix:
                    param = config.DecoderParams.DataMatrix;
                    break;
                case BarcodeType.d2of5:
                    param = config.DecoderParams.D2of5;
                    break;
                case BarcodeType.DutchPostal:
                    param = config.DecoderParams.DutchPostal;
                    break;
                case BarcodeType.Ean13:
                    param = config.DecoderParams.Ean13;
                    break;
                case BarcodeType.Ean8:
                    param = config.DecoderParams.Ean8;
                    break;
                case BarcodeType.GS1DataBarExpanded:
                    param = config.DecoderParams.Gs1DatabarExp;
                    break;
                case BarcodeType.GS1DataBarLimited:
                    param = config.DecoderParams.Gs1DatabarLim;
                    break;
                case BarcodeType.GS1DataBar:
                    param = config.DecoderParams.Gs1Databar;
                    break;
                case BarcodeType.HanXin:
                    param = config.DecoderParams.HanXin;
                    break;
                case BarcodeType.I2of5:
                    param = config.DecoderParams.I2of5;
                    break;
                case BarcodeType.JapanPostal:
                    param = config.DecoderParams.JapanesePostal;
                    break;
                case BarcodeType.Korean3of5:
                    param = config.DecoderParams.Korean3of5;
                    break;
                case BarcodeType.Matrix2of5:
                    param = config.DecoderParams.Matrix2of5;
                    break;
                case BarcodeType.MaxiCode:
                    param = config.DecoderParams.MaxiCode;
                    break;
                case BarcodeType.MicroPDF:
                    param = config.DecoderParams.MicroPDF;
                    break;
                case BarcodeType.MicroQR:
                    param = config.DecoderParams.MicroQR;
                    break;
                case BarcodeType.Msi:
                    param = config.DecoderParams.Msi;
                    break;
                case BarcodeType.PDF417:
                    param = config.DecoderParams.Pdf417;
                    break;
                case BarcodeType.QRCode:
                    param = config.DecoderParams.QrCode;
                    break;
                case BarcodeType.Tlc39:
                    param = config.DecoderParams.Tlc39;
                    break;
                case BarcodeType.TriOptic39:
                    param = config.DecoderParams.TriOptic39;
                    break;
                case BarcodeType.UKPostal:
                    param = config.DecoderParams.UkPostal;
                    break;
                case BarcodeType.Unknown:
                    Log.Write("Error - unknown barcode type");
                    break;
                case BarcodeType.Upca:
                    param = config.DecoderParams.Upca;
                    break;
                case BarcodeType.Upce0:
                    param = config.DecoderParams.Upce0;
                    break;
                case BarcodeType.Upce1:
                    param = config.DecoderParams.Upce1;
                    break;
                case BarcodeType.Us4StateFics:
                    param = config.DecoderParams.Us4StateFics;
                    break;
                case BarcodeType.USPostnet:
                    param = config.DecoderParams.UsPostNet;
                    break;
                case BarcodeType.USSplanet:
                    param = config.DecoderParams.UsPlanet;
                    break;
                case BarcodeType.USStatePostal:
                    param = config.DecoderParams.Us4State;
                    break;
                default:
                    Log.Write("Error - unsupported barcode type - " + barcodeType.ToString());
                    break;
            }

            return param;
        }

        /// <summary>
        /// Builds the dictionary the other way round: one entry per supported type, in list order,
        /// holding whether the config has it enabled. Types that cannot be mapped are recorded as
        /// false, so every supported type gets an entry; with an Imager device that means 42 keys.
        /// When scannerType matches neither list the result is empty, not null.
        /// </summary>
        private Dictionary<BarcodeType, bool> Config2Symbologies(ScannerConfig config)
        {
            Dictionary<BarcodeType, bool> settings = new Dictionary<BarcodeType, bool>();
            BarcodeType[] supported = GetSupported();
            if (supported != null)
            {
                foreach (var barcodeType in supported)
                {
                    bool enable = false;
                    switch (barcodeType)
                    {
                        case BarcodeType.Bookland:
                            enable = config.DecoderParams.UpcEanParams.BooklandCode;
                            break;
                        case BarcodeType.CouponCode:
                            enable = config.DecoderParams.UpcEanParams.CouponCode;
                            break;
                        case BarcodeType.Unknown:
                            Log.Write("Error - unknown barcode type");
                            break;
                        default:
                            ScannerConfig.DecoderParameters.BaseDecoder param = GetParam(config, barcodeType);
                            if (param != null)
                            {
                                enable = param.Enabled;
                            }
                            else
                            {
                                Log.Write("Error - unsupported barcode type - " + barcodeType.ToString());
                            }
                            break;
                    }
                    // Add throws on a repeated key; each supported array lists every type once.
                    settings.Add(barcodeType, enable);
                }
            }

            return settings;
        }

        /// <summary>
        /// A config is passed in, as InitScanner does, to avoid a second GetConfig. With no config
        /// and no device the result is null, which BackupSymbologySettings then stores, so a later
        /// restore does nothing.
        /// </summary>
        private Dictionary<BarcodeType, bool> ReadSymbologies(ScannerConfig config = null)
        {
            if (config == null)
            {
                config = GetConfig();
            }
            if (config != null)
            {
                return Config2Symbologies(config);
            }
            return null;
        }

        /// <summary>
        /// Returns the device's current runtime configuration, or null when no device exists; in
        /// this class, changes to it are sent back with SetConfig.
        /// </summary>
        private Symbol.XamarinEMDK.Barcode.ScannerConfig GetConfig()
        {
            Scanner s = GetScanner();
            if (s != null)
            {
                return s.GetConfig();
            }
            return null;
        }

        private void SetConfig(Symbol.XamarinEMDK.Barcode.ScannerConfig config)
        {
            Scanner s = GetScanner();
            if (s != null)
            {
                s.SetConfig(config);
            }
        }

        /// <summary>
        /// Reads the current config unless one is passed and applies the dictionary on top of it,
        /// so types absent from the dictionary keep their current setting. It sends the result back
        /// after the same 100 ms pause that precedes SetConfig in EnableBarcodeType and
        /// DisableBarcodeType. Nothing happens for a null dictionary or when no config is
        /// available.
        /// </summary>
        private void WriteSymbologies(Dictionary<BarcodeType, bool> settings,
            ScannerConfig config = null)
        {
            if (settings != null)
            {
                if (config == null)
                {
                    config = GetConfig();
                }

                if (config != null)
                {
                    Symbologies2Config(settings, config);
                    Thread.Sleep(100);
                    SetConfig(config);
                }
            }
        }
        #endregion
    #endregion

        #region Public methods

        // ================ Backup ================
        private Dictionary<Alnotor.Barcoding.BarcodeType, bool> defaultSym;
        /// <summary>
        /// Snapshot taken by BackupSymbologySettings and written by RestoreSymbologySettings;
        /// defaultSym above holds the state read when the device was created.
        /// </summary>
        private Dictionary<Alnotor.Barcoding.BarcodeType, bool> settingsSym;
        /// <summary>
        /// Set once OnOpened has the BarcodeManager and device list; InitScanner, TurnOn and
        /// TurnOff check it.
        /// </summary>
        private bool openedScannerService;
        /// <summary>
        /// Records a TurnOn that arrived before the service opened, so OnOpened can replay it.
        /// </summary>
        private bool defferedTurnOn;

        /// <summary>
        /// Devices reported by the BarcodeManager in OnOpened; InitScanner opens the entry at
        /// defaultScannerIndex.
        /// </summary>
        private IList<ScannerInfo> scannerList;

        /// <summary>
        /// Replaces any earlier snapshot with the current device state, so a later restore writes
        /// back exactly the types this snapshot holds.
        /// </summary>
        public override void BackupSymbologySettings()
        {
            try
            {
                lock (lockObj)
                {
                    this.settingsSym = ReadSymbologies(null);
                }
            }
            catch (Exception e)
            {
                Log.Write("BackupSymbologySettings error.", e);
            }
        }

        /// <summary>
        /// Writes the snapshot over the current config, so a type switched on since the backup goes
        /// off again if it was off then. Without a prior backup nothing happens; the snapshot is
        /// kept, so a restore can be repeated.
        /// </summary>
        public override void RestoreSymbologySettings()
        {
            try
            {
                lock (lockObj)
                {
                    if (this.settingsSym != null)
                    {
                        WriteSymbologies(settingsSym);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Write("RestoreSymbologySettings error.", e);
            }
        }

        /// <summary>
        /// Reapplies the state captured when the device was created, skipping a missing or empty
        /// snapshot such as the empty dictionary an unmatched scannerType produces.
        /// </summary>
        public override void EnableDefaultBarcodeTypes()
        {
            try
            {
                lock (lockObj)
                {
                    if (this.defaultSym != null && this.defaultSym.Count > 0)
                    {
                        WriteSymbologies(defaultSym);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Write("EnableDefaultBarcodeTypes error.", e);
            }
        }
        // ================ EnableBarcodeType ================
        private bool BarcodeEnableSet(BarcodeType barcodeType, bool value, ScannerConfig config = null)
        {
            // Sets one type's flag on config and reports whether the value actually changed, which
            // lets callers skip SetConfig and its pause when nothing differs. Callers pass their
            // own config so several changes collect before one SetConfig; if none is passed, a
            // fresh one is fetched here. Bookland and CouponCode are handled as UpcEanParams
            // flags, as in Symbologies2Config.
            bool changed = false;
            if (config == null)
            {
                config = GetConfig();
            }
            if (config != null)
            {
                switch (barcodeType)
                {
                    case BarcodeType.Bookland:
                        if (config.DecoderParams.UpcEanParams.BooklandCode != value)
                        {
                            config.DecoderParams.UpcEanParams.BooklandCode = value;
                            changed = true;
                        }
                        break;
                    case BarcodeType.CouponCode:
                        if (config.DecoderParams.UpcEanParams.CouponCode != value)
                        {
                            config.DecoderParams.UpcEanParams.CouponCode = value;
                            changed = true;
                        }
                        break;
                    case BarcodeType.Unknown:
                        Log.Write("Error - unknown barcode type");
                        break;
                    default:
                        ScannerConfig.DecoderParameters.BaseDecoder param = GetParam(config, barcodeType);
                        if (param != null)
                        {
                            if (param.Enabled != value)
                            {
                                param.Enabled = value;
                                changed = true;
                            }
                        }
                        else
                        {
                            Log.Write("Error - unsupported barcode type - " + barcodeType.ToString());
                        }
                        break;
                }
            }

            return changed;
        }

        /// <summary>
        /// With enableOnlyThis, every supported type is set, type on and the rest off: for an
        /// Imager device and QRCode, QRCode becomes true and the other 41 false, and one SetConfig
        /// carries all changes. If type is not in the list, every listed type ends up off; with an
        /// unmatched scannerType nothing changes. Without enableOnlyThis only type is switched on
        /// and the others keep their state.
        /// </summary>
        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            try
            {
                lock (lockObj)
                {
                    ScannerConfig config = GetConfig();
                    if (config != null)
                    {
                        bool changed = false;
                        if (enableOnlyThis)
                        {
                            BarcodeType[] supported = GetSupported();
                            if (supported != null && supported.Length > 0)
                            {
                                foreach (var s in supported)
                                {
                                    var enable = false;
                                    if (s == type)
                                    {
                                        enable = true;
                                    }
                                    var newChanged = BarcodeEnableSet(s, enable, config);
                                    // The results are OR-ed together, so a change to any single
                                    // type causes the write below.
                                    changed |= newChanged;
                                }
                            }
                        }
                        else
                        {
                            changed = BarcodeEnableSet(type, true, config);
                        }
                        if (changed)
                        {
                            Thread.Sleep(100);
                            SetConfig(config);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Write(string.Format("EnableBarcodeType error. barcodeType = {0}, EnableOnlyThis = {1}",
                    type.ToString(), enableOnlyThis), e);
            }
        }
        // ================ DisableBarcodeType ================
        public override void DisableBarcodeType(BarcodeType type)
        {
            // Switches one type off and writes the config only if it was on; a type that cannot be
            // mapped is logged inside BarcodeEnableSet and causes no write.
            try
            {
                lock (lockObj)
                {
                    ScannerConfig config = GetConfig();
                    if (config != null)
                    {
                        if (BarcodeEnableSet(type, false, config))
                        {
                            Thread.Sleep(100);
                            SetConfig(config);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Write(string.Format("DisableBarcodeType error. barcodeType = {0}",
                    type.ToString()), e);
            }
        }
        #endregion
    }
}
