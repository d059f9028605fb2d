/*
 * Drives a device barcode scanner through the EMDK library and feeds decoded barcodes into the
 * shared BarcodeScanner pipeline. Construction asks EMDK for a manager asynchronously; the
 * OnOpened callback then picks the default scanner, creates and configures it, and replays any
 * TurnOn that arrived too early. Hardware trigger keys start and cancel soft reads, and the Data
 * event hands the first decoded label to OnScan. Symbology settings pass between the scanner's
 * ScannerConfig, a BarcodeType-to-bool dictionary and the shared preferences, with a snapshot
 * taken at init and written back on dispose. App pause and resume disable and re-enable the
 * scanner and keep its turned-on state.
 */
extern alias android;
#nullable enable

using Android.Content;
using Android.Database;
using Android.OS;
using Android.Views;
using Alnotor.Barcoding;
using Alnotor.Compact.Core.Zebra.EmdkX;
using Alnotor.CompactForms;
using Java.Lang;
using Symbol.XamarinEMDK;
using Symbol.XamarinEMDK.Barcode;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Thread = System.Threading.Thread;
using Exception = System.Exception;

namespace Alnotor.Compact.Core.Zebra
{
    // the Android forms' FormStack (its OwnerForm the MainActivity), not the shared client's
    using FormStack = android::Alnotor.CompactForms.FormStack;
  /// <summary>
  /// Implements both the app's scanner abstraction and the EMDK listener, so the EMDK service calls
  /// OnOpened and OnClosed on this instance once the manager is ready or goes away.
  /// </summary>
  public class EmdkXScannerBase : BarcodeScanner, EMDKManager.IEMDKListener
  {
    /// <summary>
    /// Used in two ways: as the wait in milliseconds after requesting the EMDK manager, and as the
    /// step that continuous-scan delays are rounded to.
    /// </summary>
    private const int SYMB_TIMEOUT = 500;

    private Context context;
    /// <summary>
    /// Stays null until OnOpened runs, because GetEMDKManager only reports the manager through the
    /// listener callback; DeInitScanner and OnClosed set it back to null.
    /// </summary>
    private EMDKManager? emdkManager;
    private BarcodeManager? barcodeManager;
    protected Scanner? scanner;
    /// <summary>
    /// Set in OnOpened from the default scanner's device type, and GetSupported uses it to choose
    /// between the 1D and the 2D symbology lists.
    /// </summary>
    public EmdkXScannerType scannerType;

    /// <summary>
    /// Records IsTurnedOn when the app pauses, so resume turns the scanner back on only if it was
    /// on before.
    /// </summary>
    private bool _turnOnBeforePause;
    private IList<ScannerInfo>? scannerList;
    /// <summary>
    /// Position of the default scanner in scannerList; it stays -1 until OnOpened finds an entry
    /// flagged as default.
    /// </summary>
    private int defaultScannerIndex = -1;
    private bool _disposed;
    /// <summary>
    /// Volatile because the keep-on thread, key handlers and EMDK callbacks read it from different
    /// threads; IsTurnedOn reports it directly.
    /// </summary>
    private volatile bool enabled;
    private Thread? keepScannerOnThread;
    /// <summary>
    /// True once OnOpened has run; until then TurnOn can only be deferred and InitScanner does
    /// nothing.
    /// </summary>
    private bool openedScannerService;
    /// <summary>
    /// Set when TurnOn arrives before the EMDK service has opened; OnOpened clears it and calls
    /// TurnOn again.
    /// </summary>
    private bool defferedTurnOn;
    /// <summary>
    /// Guards the symbology backup, restore and enable/disable methods so that two
    /// read-modify-write passes over the scanner config do not interleave.
    /// </summary>
    private object lockObj = new object();
    private volatile bool scanning;
    /// <summary>
    /// True between a trigger start and the matching stop, so a repeated start does not issue a
    /// second Read and a stop cancels only a read that this class began.
    /// </summary>
    private volatile bool softTriggerStarted;
    /// <summary>
    /// One permit, so TurnOnInternal and TurnOffInternal never change enabled or defferedTurnOn at
    /// the same time.
    /// </summary>
    private SemaphoreSlim _turnOnOffSemaphore = new SemaphoreSlim(1);

    #region Hard trigger key codes

    /// <summary>
    /// Hardware trigger key codes; subclasses can add or replace them by overriding
    /// GetHardButtonKeyCode.
    /// </summary>
    public const int GUN_TRIGGER_CODE = 10017;
    public const int NORMAL_TRIGGER_CODE = 10016;
    public const int Android81_CODE = 10036;

    /// <summary>
    /// Holds three properties describing one enable request for a barcode type.
    /// </summary>
    private class EnableInfo
    {
      public bool IsEnable { get; set; }
      public BarcodeType BarType { get; set; }
      public bool EnableOnly { get; set; }
    }

    #endregion

    /// <summary>
    /// Set on trigger key down and cleared on key up or on a successful read; WaitIdle polls it, so
    /// releasing the key stops the wait early.
    /// </summary>
    protected volatile bool hardButtonDown;
    /// <summary>
    /// Latest status pushed by the scanner's Status event and polled by WaitIdle; volatile because
    /// the event and the poll run on different threads.
    /// </summary>
    protected volatile StatusData? currentStatus;

    /// <summary>
    /// Symbologies offered when the default scanner is a laser (CCD type); this list maps the UI's
    /// BarcodeType values to decoder switches.
    /// </summary>
    public static BarcodeType[] Supported1D =
      new BarcodeType[]
        {
          BarcodeType.Bookland, // EAN-13 variant 1
          BarcodeType.Chinese2of5,
          BarcodeType.CODA_BAR,
          BarcodeType.Code11,
          BarcodeType.Code128,
          BarcodeType.Code39,
          BarcodeType.Code93,
          BarcodeType.Coupon,
          BarcodeType.D2of5,
          BarcodeType.Ean8,
          BarcodeType.Ean13,
          BarcodeType.Gs1Databar,
          BarcodeType.Gs1DatabarEnhanced,
          BarcodeType.Gs1DatabarLim,
          BarcodeType.I2of5,
          BarcodeType.Korean3of5,
          BarcodeType.Matrix2of5,
          BarcodeType.Msi,
          BarcodeType.TLC39,
          BarcodeType.TriOptic39,
          BarcodeType.UPC_A,
          BarcodeType.UPC_E0,
          BarcodeType.UPC_E1
        };

    /// <summary>
    /// Symbologies offered for imager and camera scanners; it contains every 1D entry plus the two
    /// UPC/EAN supplementals and the 2D and postal codes.
    /// </summary>
    public static BarcodeType[] Supported2D =
      new BarcodeType[]
        {
          BarcodeType.Bookland, // EAN-13 variant 1
          BarcodeType.Chinese2of5,
          BarcodeType.CODA_BAR,
          BarcodeType.Code11,
          BarcodeType.Code128,
          BarcodeType.Code39,
          BarcodeType.Code93,
          BarcodeType.Coupon,
          BarcodeType.D2of5,
          BarcodeType.Ean8,
          BarcodeType.Ean13,
          BarcodeType.Supplemental2,
          BarcodeType.Supplemental5,
          BarcodeType.Gs1Databar,
          BarcodeType.Gs1DatabarEnhanced,
          BarcodeType.Gs1DatabarLim,
          BarcodeType.I2of5,
          BarcodeType.Korean3of5,
          BarcodeType.Matrix2of5,
          BarcodeType.Msi,
          BarcodeType.TLC39,
          BarcodeType.TriOptic39,
          BarcodeType.UPC_A,
          BarcodeType.UPC_E0,
          BarcodeType.UPC_E1,
          BarcodeType.Australian_Postal,
          BarcodeType.Aztec,
          BarcodeType.Canadian_Postal,
          BarcodeType.COMPOSITE_AB,
          BarcodeType.COMPOSITE_C,
          BarcodeType.DataMatrix,
          BarcodeType.Dutch_Postal,
          BarcodeType.Han_Xin,
          BarcodeType.Japanese_Postal,
          BarcodeType.UK_Postal,
          BarcodeType.MaxiCode,
          BarcodeType.MicroPDF,
          BarcodeType.MicroQR,
          BarcodeType.PDF_417,
          BarcodeType.QR_Code,
          BarcodeType.USPS_Intelligent_Mail_Zip,
          BarcodeType.USPS_Intelligent_Mail,
          BarcodeType.US4State,
          BarcodeType.US4StateFICS
        };

    /// <summary>
    /// Supplemental mode read from the config at init or after the settings screen;
    /// Symbologies2Config restores it every time it writes symbology flags.
    /// </summary>
    private ScannerConfig.SupplementalMode defaultSupplementalMode = ScannerConfig.SupplementalMode.Auto;
    /// <summary>
    /// defaultSym is the snapshot taken when the scanner was configured and is written back on
    /// dispose; settingsSym holds the copy made by BackupSymbologySettings.
    /// </summary>
    private Dictionary<BarcodeType, bool>? defaultSym, settingsSym;
    /// <summary>
    /// Encoding used to turn raw QR-code bytes into text in TryProcessmQrCode.
    /// </summary>
    private Encoding CurrentEncoding = Encoding.UTF8;

    /// <summary>
    /// Immutable pair of decoded text and the EMDK label type it was read as.
    /// </summary>
    private class BarcodeWithType
    {
      private string _data;
      private ScanDataCollection.LabelType _type;

      public string Data => _data;
      public ScanDataCollection.LabelType Type => _type;

      public BarcodeWithType(string data, ScanDataCollection.LabelType type)
      {
        _data = data;
        _type = type;
      }
    }

    /// <summary>
    /// True while continuous mode is on; it decides whether a successful read turns the scanner off
    /// and whether key-up shows continuous processing.
    /// </summary>
    private bool _continuousScan = false;
    private bool isKiosk = false;

    /// <summary>
    /// Requests the EMDK manager without the connect wait, because OnOpened finishes setup later,
    /// and subscribes to app pause/resume events.
    /// </summary>
    public EmdkXScannerBase(Context context, bool isKiosk = false)
    {
      Diagnose(".ctor");
      this.context = context;
      if (isKiosk) // для киосков
      {
        this.isKiosk = true;
      }
      ConnectToDecoderInternal(false);
      AttachEventToMainApp();
    }

    /// <summary>
    /// Runs only if Dispose was never called, since DisposeInternal suppresses finalization after
    /// its first full run.
    /// </summary>
    ~EmdkXScannerBase()
    {
      Diagnose(".finalizer");
      Dispose(false);
    }

    /// <summary>
    /// Key codes that count as a scan trigger in OnGlobalKeyDown and OnGlobalKeyUp; the array is
    /// rebuilt on each call, so an override may return a different set per device.
    /// </summary>
    protected virtual int[] GetHardButtonKeyCode()
    {
      return new int[] {
        103, // MC40, MC90, TC56, TC70 
        102, // голубая клавиша MC40, MC92, TC56
        NORMAL_TRIGGER_CODE, // 10016 можно щелкнуть на TC8000 при gun=false, TC56, TC70
        GUN_TRIGGER_CODE, // 10017 можно щелкнуть на TC8000 при gun=true, TC56, TC70
        Android81_CODE
      };
    }

    /// <summary>
    /// Подключиться к сканеру
    /// </summary>
    private bool ConnectToDecoderInternal(bool sleep = true)
    {
      // The manager arrives asynchronously through OnOpened. With sleep set, the method waits
      // SYMB_TIMEOUT ms and reports success only if the callback has stored the manager by then;
      // without it, success means only that the request was accepted. An existing manager counts
      // as connected.
      Diagnose("ConnectToDecoderInternal");
      bool ret = false;
      if (emdkManager == null)
      {
        EMDKResults results = EMDKManager.GetEMDKManager(context, this);
        if (results.StatusCode != EMDKResults.STATUS_CODE.Success)
        {
          Log.Write("EmdkXScanner constructor failed. ErrorCode = " + results.StatusCode + " - Message = " + results.StatusString);
        }
        else
        {
          if (sleep)
          {
            Thread.Sleep(SYMB_TIMEOUT);
            ret = emdkManager != null;
          }
          else
          {
            ret = true;
          }
        }
      }
      else
      {
        ret = true;
      }
      return ret;
    }

    /// <summary>
    /// Public connect waits for the manager, unlike the constructor's non-blocking request.
    /// </summary>
    public override bool ConnectToDecoder()
    {
      Diagnose("ConnectToDecoder");
      return ConnectToDecoderInternal(true);
    }

    /// <summary>
    /// DeInitScanner drops the manager only when a scanner object exists, so the result reports
    /// whether the manager is gone afterwards.
    /// </summary>
    public override bool DisconnectFromDecoder()
    {
      Diagnose("DisconnectFromDecoder");
      DeInitScanner();
      return emdkManager == null;
    }

    public override bool ShowScanButton => false;

    public override bool IsTurnedOn => enabled;

    #region Settings UI

    public override bool IsSettingsAvailable => true;

    /// <summary>
    /// Settings screens get the live scanner config, which GetConfig obtains by creating and
    /// enabling the scanner when needed.
    /// </summary>
    public override bool SettingsOnCreatePreferences(AndroidX.Preference.PreferenceFragmentCompat parentFragment, Bundle bundle, string s)
    {
      Diagnose("SettingsOnCreatePreferences");
      return EmdkScannerParamUtils.Instance.SettingsOnCreatePreferences(parentFragment, bundle, s, GetConfig());
    }

    public override void SettingsOnViewCreated(AndroidX.Preference.PreferenceFragmentCompat parentFragment, View view, Bundle savedInstanceState)
    {
      Diagnose("SettingsOnViewCreated");
      EmdkScannerParamUtils.Instance.SettingsOnViewCreated(parentFragment, GetConfig());
    }

    /// <summary>
    /// Runs when the settings screen closes: it loads the saved preferences into the current
    /// config, takes a new symbology snapshot and supplemental mode as defaults, and applies the
    /// config to the scanner.
    /// </summary>
    public override void SettingsUpdateOnPreferenceActivityExit()
    {
      Diagnose("SettingsUpdateOnPreferenceActivityExit");
      if (scanner != null)
      {
        try // 3050. Ошибку игнорируем, чтобы не прерывать применение остальных настроек (бывает: Scanner is busy performing some task)
        {
          var config = GetConfig();

          EmdkScannerParamUtils.Instance.LoadScannerConfig(config, context);
          defaultSupplementalMode = config.DecoderParams.UpcEanParams.SupplementalMode;
          defaultSym = ReadSymbologies(config);
          scanner.SetConfig(config);
        }
        catch (Exception ex)
        {
          Log.Write("SettingsUpdateOnPreferenceActivityExit", ex, Log.LogType.Error);
        }
      }
    }

    #endregion

    #region Barcode reader configuration from XML

    /// <summary>
    /// Names without the resource namespace prefix get it added, so callers can pass just the file
    /// name of an embedded XML profile; the XML text is applied with the Set flag, and failures are
    /// only logged.
    /// </summary>
    protected virtual void ProcessEmbeddedProfileXML(string profileName, string xmlFileName)
    {
      if (!xmlFileName.StartsWith("Alnotor.Compact.Hardware.EmdkX."))
      {
        xmlFileName = @"Alnotor.Compact.Hardware.EmdkX." + xmlFileName;
      }
      // The profile manager is disposed when the block ends, so it is fetched anew on every call.
      using (ProfileManager? profileManager = emdkManager.GetInstance(EMDKManager.FEATURE_TYPE.Profile) as ProfileManager)
      {
        try
        {
          string[] modifyData = new string[] { LoadProfileString(xmlFileName) };
          profileManager?.ProcessProfile(profileName, ProfileManager.PROFILE_FLAG.Set, modifyData);
        }
        catch (System.Exception ex)
        {
          Log.LogCat($"{ex.GetType()}: {ex.Message}", "ZALVAVIK");
        }
      }
    }

    /// <summary>
    /// Reads the whole embedded resource as text with StreamReader's default encoding detection.
    /// </summary>
    private string LoadProfileString(string fileName)
    {
      using System.IO.Stream? resource = GetType().Assembly.GetManifestResourceStream(fileName);
      using System.IO.StreamReader reader = new System.IO.StreamReader(resource);
      // Returns the full profile XML as one string, which ProfileManager receives as the single
      // element of its data array.
      return reader.ReadToEnd();
    }

    #endregion

    #region TurnOn / TurnOff

    /// <summary>
    /// Hooks for subclasses: OnAfterInit runs at the end of InitScanner and OnBeforeDeinit runs
    /// before a pending read is cancelled and the scanner disabled.
    /// </summary>
    protected virtual void OnAfterInit() { }
    protected virtual void OnBeforeDeinit() { }

    /// <summary>
    /// Before OnOpened the scanner cannot be enabled, so the request is stored in defferedTurnOn
    /// and replayed from OnOpened; afterwards it only sets enabled, and reads still start from the
    /// trigger keys.
    /// </summary>
    protected override void TurnOnInternal()
    {
      Log.Write($"EmdkXScannerBase.TurnOnInternal begin, enabled={enabled}, openedScannerService={openedScannerService}", Log.LogType.Debug);
      Diagnose("TurnOn");
      try
      {
        _turnOnOffSemaphore.Wait();
        if (!openedScannerService)
        {
          Log.Write($"EmdkXScannerBase.TurnOnInternal, defferedTurnOn:=true", Log.LogType.Debug);
          defferedTurnOn = true;
        }
        else
        {
          Log.Write($"EmdkXScannerBase.TurnOnInternal, enabled:=true", Log.LogType.Debug);
          enabled = true;
        }
      }
      finally
      {
        _turnOnOffSemaphore.Release();
      }
      Log.Write($"EmdkXScannerBase.TurnOnInternal end, enabled={enabled}", Log.LogType.Debug);
    }

    /// <summary>
    /// Only clears enabled once the service is open; a pending read is not cancelled here.
    /// </summary>
    protected override void TurnOffInternal()
    {
      Log.Write($"EmdkXScannerBase.TurnOffInternal begin, enabled={enabled}, openedScannerService={openedScannerService}", Log.LogType.Debug);
      Diagnose("TurnOff");
      try
      {
        _turnOnOffSemaphore.Wait();
        if (openedScannerService && enabled)
        {
          Log.Write($"EmdkXScannerBase.TurnOffInternal, enabled:=false", Log.LogType.Debug);
          enabled = false;
        }
      }
      finally
      {
        _turnOnOffSemaphore.Release();
      }
      Log.Write($"EmdkXScannerBase.TurnOffInternal end, enabled={enabled}", Log.LogType.Debug);
    }

    #region This logic use Default wiring/Hardware buttons processing
    /// <summary>
    /// Ignores key presses while scanned barcodes wait in scanQueue and ignores auto-repeat, so
    /// holding the trigger starts exactly one read per press.
    /// </summary>
    protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
    {
      Log.Write("EmdkXScannerBase.OnGlobalKeyDown, KeyCode = " + e.KeyCode.ToString() + " RepeatCount = " + e.Event.RepeatCount.ToString(), Log.LogType.Debug);
      if (this.scanQueue.Count > 0) // 7433
      {
        return;
      }
      if (e.Event.RepeatCount > 0)
      {
        return;
      }

      var keyCode = (int)e.KeyCode;
      if (IsHardButtonScan(keyCode))
      {
        // The flag must be set before SoftTriggerStart, because that method reads only while
        // hardButtonDown is still true after WaitIdle.
        hardButtonDown = true;
        SoftTriggerStart();
      }
    }

    /// <summary>
    /// Key release cancels the pending read, clears the temporary buffer and, in continuous mode
    /// with queued scans, shows the processing indicator.
    /// </summary>
    protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
    {
      Log.Write("EmdkXScannerBase.OnGlobalKeyUp, KeyCode = " + e.KeyCode.ToString() + " RepeatCount = " + e.Event.RepeatCount.ToString(), Log.LogType.Debug);
      if (e.Event.RepeatCount > 0)
      {
        return;
      }
      var keyCode = (int)e.KeyCode;
      if (IsHardButtonScan(keyCode))
      {
        hardButtonDown = false;
        SoftTriggerStop();
        CleanTemporaryBuffer();

        if (_continuousScan && scanQueue.Count > 0)
        {
          ShowContinuousProcessingIfNeed();
        }
      }
    }

    /// <summary>
    /// Linear search of the small code array built by GetHardButtonKeyCode.
    /// </summary>
    private bool IsHardButtonScan(int keyCode)
    {
      return GetHardButtonKeyCode().Contains(keyCode);
    }

    #endregion

    /// <summary>
    /// Kiosk loop: every 2.5 s it starts a new read when the scanner is on, enabled and has none
    /// pending, so a hard-trigger scanner stays armed. It ends when threadExit is set, or on the
    /// first exception, which is logged.
    /// </summary>
    private void KeepScannerOn()
    {
      try
      {
        threadStart = true;
        while (!threadExit)
        {
          if (scanner != null && enabled && !scanner.IsReadPending && scanner.IsEnabled)
          {
            scanner.Read();
          }
          Thread.Sleep(2500);
        }
      }
      catch (Exception ex)
      {
        Log.Write($"SoftTriggerStartKiosk has failed", ex, Log.LogType.Debug);
      }
    }

    /// <summary>
    /// Does not start a second loop while one is already running and recorded.
    /// </summary>
    private void StartThread()
    {
      if (threadStart && keepScannerOnThread != null)
      {
        return;
      }
      keepScannerOnThread = new Thread(() => KeepScannerOn());
      keepScannerOnThread.IsBackground = true;
      keepScannerOnThread.Name = "keepScannerOnThread";
      threadExit = false;
      keepScannerOnThread.Start();
    }

    /// <summary>
    /// Join blocks until the loop sees threadExit, which can take up to one 2.5 s sleep.
    /// </summary>
    private void StopThread()
    {
      if (keepScannerOnThread != null)
      {
        threadStart = false;
        threadExit = true;
        keepScannerOnThread?.Join();
        keepScannerOnThread = null;
      }
    }

    /// <summary>
    /// Kiosk start: creates the scanner if needed, marks the trigger started and the scanner
    /// enabled, then starts the keep-on loop that issues the reads.
    /// </summary>
    protected void SoftTriggerStartKiosk() //Kiosk
    {
      try
      {
        var config = GetConfig();
        if (scanner == null)
        {
          InitScanner();
        }
        softTriggerStarted = true;
        enabled = true;
        StartThread();
      }
      catch (System.Exception ex)
      {
        Log.Write("SoftTriggerStart error", ex);
      }
    }

    /// <summary>
    /// Cancels any read still pending and clears enabled, so the keep-on loop stops issuing new
    /// reads while it keeps running.
    /// </summary>
    protected void SoftTriggerStopKiosk() //Kiosk
    {
      try
      {
        if (enabled && softTriggerStarted)
        {
          Diagnose("SoftTriggerStop");
          Scanner? currentScanner = GetScanner();
          if (currentScanner != null && currentScanner.IsReadPending)
          {
            currentScanner.CancelRead();
          }
        }
        enabled = false;

        softTriggerStarted = false;
      }
      catch (System.Exception ex)
      {
        Log.Write("SoftTriggerStop error", ex);
      }
    }

    /// <summary>
    /// Starts one read for a trigger press. It first waits for the scanner to go idle, then reads
    /// only if the key is still down, so a quick tap that ended during the wait starts nothing.
    /// softTriggerStarted is set even when no read started or an error occurred.
    /// </summary>
    private void SoftTriggerStart()
    {
      try
      {
        Log.Write($"SoftTriggerStart, enabled = {enabled}, softTriggerStarted = {softTriggerStarted}", Log.LogType.Debug);
        if (enabled && !softTriggerStarted)
        {
          Diagnose("SoftTriggerStart");
          Scanner? currentScanner = GetScanner();
          if (currentScanner != null && currentScanner.IsEnabled)
          {
            WaitIdle();
            if (hardButtonDown && currentScanner.IsEnabled)
            {
              currentScanner.Read();
            }
          }
        }
      }
      catch (System.Exception ex)
      {
        Log.Write("SoftTriggerStart error", ex);
      }
      softTriggerStarted = true;
    }

    /// <summary>
    /// Cancels only a read that is still pending, and clears softTriggerStarted in every case, so
    /// the next key press can start again.
    /// </summary>
    private void SoftTriggerStop()
    {
      try
      {
        if (enabled && softTriggerStarted)
        {
          Diagnose("SoftTriggerStop");
          Scanner? currentScanner = GetScanner();
          if (currentScanner != null && currentScanner.IsReadPending)
          {
            currentScanner.CancelRead();
          }
        }
      }
      catch (System.Exception ex)
      {
        Log.Write("SoftTriggerStop error", ex);
      }
      softTriggerStarted = false;
    }

    #endregion

    #region Disposable

    /// <summary>
    /// Both dispose paths run DisposeInternal before the base class and then unsubscribe from app
    /// pause/resume.
    /// </summary>
    public override void Dispose()
    {
      DisposeInternal();
      base.Dispose();
      DettachEventMainApp();
    }

    protected override void Dispose(bool disposing)
    {
      DisposeInternal();
      base.Dispose(disposing);
      DettachEventMainApp();
    }

    /// <summary>
    /// StopThread runs on every call, before the _disposed guard. The first full run writes the
    /// init-time symbology snapshot back to the scanner before releasing it, so settings changed at
    /// runtime are undone.
    /// </summary>
    private void DisposeInternal()
    {
      Diagnose("DisposeInternal");
      StopThread();
      if (_disposed)
      {
        return;
      }

      // Must run before DeInitScanner, because writing the config needs a live scanner.
      WriteSymbologies(defaultSym);
      // Освобождение ресурсов сканера.
      DeInitScanner();
      _disposed = true;
      GC.SuppressFinalize(this);
    }

    #endregion

    #region Initialization

    /// <summary>
    /// EMDK listener callback for the manager closing: drops the barcode manager and releases the
    /// Barcode feature; the scanner field is not cleared here.
    /// </summary>
    public void OnClosed()
    {
      Diagnose("OnClosed");
      if (emdkManager != null)
      {
        if (barcodeManager != null)
        {
          barcodeManager = null;
        }
        emdkManager.Release(EMDKManager.FEATURE_TYPE.Barcode);
        emdkManager = null;
      }
    }

    /// <summary>
    /// EMDK listener callback carrying the manager. It finds the first scanner flagged as default,
    /// records its index and maps its type (laser to CCD, camera or imager to Imager), marks the
    /// service open, creates the scanner, replays a deferred TurnOn and loads continuous settings.
    /// Exceptions are only printed.
    /// </summary>
    public void OnOpened(EMDKManager p0)
    {
      this.emdkManager = p0;
      try
      {

        barcodeManager = (BarcodeManager)emdkManager.GetInstance(EMDKManager.FEATURE_TYPE.Barcode);
        scannerList = barcodeManager.SupportedDevicesInfo;
        if (scannerList != null && scannerList.Count > 0)
        {
          var curIndex = 0;
          foreach (ScannerInfo scannerInfo in scannerList)
          {
            var deviceType = scannerInfo.GetDeviceType();
            if (scannerInfo.IsDefaultScanner)
            {
              defaultScannerIndex = curIndex;

              if (deviceType == ScannerInfo.DeviceType.Laser)
              {
                this.scannerType = EmdkXScannerType.CCD; // лазерный сканер

              }
              else if (deviceType == ScannerInfo.DeviceType.Camera)
              {
                this.scannerType = EmdkXScannerType.Imager; // imager

              }
              else if (deviceType == ScannerInfo.DeviceType.Imager)
              {
                this.scannerType = EmdkXScannerType.Imager; // imager
              }

              break;
            }
            curIndex++;
          }
        }

        // Must be set before GetScanner, since InitScanner does nothing while the service is not
        // marked open.
        this.openedScannerService = true;
        GetScanner(); // this inits scanner
        if (defferedTurnOn)
        {
          defferedTurnOn = false;
          TurnOn();
        }
        // Инициализация настроек непрерывного сканирования
        InitializeContinuousSettings(context);
      }
      catch (System.Exception ex)
      {
        System.Console.WriteLine("Exception:" + ex.StackTrace);
      }
    }

    /// <summary>
    /// Shown on the UI thread when the scanner reports it is in use by another application; caption
    /// and text go through LR.Get, and the link is formatted into the translated text.
    /// </summary>
    private static void DisplayScannerInUseMessage()
    {
      string url = "https://support.example/70235/";
      string caption = "Failed to activate barcode reader.";
      string text = @"The reader is already in use by another application.
The Barcode input option may be enabled in your DataWedge profile. This option prevents the application from working properly.
To learn about other possible problems with the reader, <a href=""{0}"">click here</a>.";
      string translatedCaption = LR.Get(caption);
      MessageBox.Show(string.Format(LR.Get(text), url), translatedCaption);
    }

    /// <summary>
    /// Runs only after OnOpened and only when no scanner exists. It creates the default device,
    /// subscribes to Data and Status, enables it, picks the Hard trigger for kiosks and SoftAlways
    /// otherwise, then loads saved preferences into the config, takes the default symbology
    /// snapshot and applies the config.
    /// </summary>
    protected void InitScanner()
    {
      if (this.openedScannerService && this.scanner == null)
      {
        Diagnose("InitScanner");

        // Получить объект Scanner.
        if (scannerList != null && scannerList.Count > 0)
        {
          // defaultScannerIndex comes from OnOpened's search for the entry flagged as default.
          var index = defaultScannerIndex;
          scanner = barcodeManager.GetDevice(scannerList[index]);
        }
        else
        {
          return;
        }

        if (scanner != null)
        {
          // Добавить обработчик данных штрихкодов.
          scanner.Data -= scanner_Data;
          // Removing the handler first keeps a single subscription if InitScanner runs again for
          // the same object.
          scanner.Data += scanner_Data;

          // Добавить обработчик статуса.
          scanner.Status -= scanner_Status;
          scanner.Status += scanner_Status;

          try
          {
            // включить сканер
            if (!scanner.IsEnabled)
            {
              scanner.Enable();
            }
            if (isKiosk) // для киосков другой тригер
            {
              scanner.TriggerType = Scanner.TriggerTypes.Hard;
            }
            else
            {
              scanner.TriggerType = Scanner.TriggerTypes.SoftAlways;
            }

            // Установить параметры сканирования
            var config = GetConfig();
            try
            {
              // A preference load failure is logged and skipped, so the scanner still gets its
              // current config plus the first-run defaults.
              EmdkScannerParamUtils.Instance.LoadScannerConfig(config, this.context);
            }
            catch (Exception ex)
            {
              Log.Write($"EmdkX.EmdkScannerParamUtils.Instance.LoadScannerConfig(config, this.context) has failed", ex, Log.LogType.Info);
            }
            // ReadSymbologies also applies the first-run defaults to this same config object, so
            // the SetConfig call below sends them to the scanner.
            defaultSym = ReadSymbologies(config);
            defaultSupplementalMode = config.DecoderParams.UpcEanParams.SupplementalMode;
            scanner.SetConfig(config);
          }
          catch (ScannerException e)
          {
            Log.Write($"EmdkXScannerBase.InitScanner, result = { e.Result}, error = " + e.Message, Log.LogType.Debug);
            if (e.Result == ScannerResults.ScannerInUse) // Сканер занят другим приложением
            {
              // The message box has to open on the UI thread, while InitScanner may run from an
              // EMDK callback.
              FormStack.InvokeIfNeeded(new ThreadStart(DisplayScannerInUseMessage), false);
            }
            System.Console.WriteLine(e.StackTrace);
          }
        }

        // Runs even when GetDevice returned null or configuration threw.
        OnAfterInit();
      }
    }

    /// <summary>
    /// Stores the status object as-is so WaitIdle can poll its State.
    /// </summary>
    private void scanner_Status(object sender, Scanner.StatusEventArgs e)
    {
      currentStatus = e.P0;
    }

    /// <summary>
    /// Readable name of a scanner state for the WaitIdle log.
    /// </summary>
    private string GetStatusStr(StatusData.ScannerStates state)
    {
      if (state == StatusData.ScannerStates.Idle)
      {
        return "Idle";
      }
      else if (state == StatusData.ScannerStates.Waiting)
      {
        return "Waiting";
      }
      else if (state == StatusData.ScannerStates.Scanning)
      {
        return "Scanning";
      }
      else if (state == StatusData.ScannerStates.Disabled)
      {
        return "Disabled";
      }
      else if (state == StatusData.ScannerStates.Error)
      {
        return "Error";
      }
      else return "Unknown";
    }

    /// <summary>
    /// Polls the last status every 10 ms for at most 100 rounds (about one second), stopping when
    /// the state is Idle, no status has arrived yet or the trigger key is released. A scanner still
    /// Scanning gets only 7 rounds: the check runs after the increment, so i == 7 breaks at about
    /// 70 ms. Only the first round logs a state other than Scanning or Idle.
    /// </summary>
    private void WaitIdle()
    {
      int i = 0;
      string statusStr = string.Empty;
      while (currentStatus != null && currentStatus.State != StatusData.ScannerStates.Idle && i < 100 && hardButtonDown)
      {
        var state = currentStatus.State;
        if (i == 0 && state != StatusData.ScannerStates.Scanning && state != StatusData.ScannerStates.Idle)
        {
          statusStr = GetStatusStr(state);
          Log.Write("WaitIdle " + statusStr, Log.LogType.Info);
        }

        Thread.Sleep(10);
        i++;
        if ((currentStatus.State == StatusData.ScannerStates.Scanning) && (i == 7))
        {
          break;
        }
      }
      // i reaches 100 only when the loop ran out of rounds instead of stopping early.
      if (i == 100)
      {
        Log.Write($"WaitIdle 100 calls {currentStatus.State}", Log.LogType.Info);
      }
    }

    protected void Enable()
    {
      if (scanner != null && !scanner.IsEnabled)
      {
        scanner.Enable();
      }
    }

    protected void Disable()
    {
      if (scanner != null && scanner.IsEnabled)
      {
        scanner.Disable();
      }
    }

    // Освобождение ресурсов сканера.
    protected void DeInitScanner()
    {
      if (scanner != null)
      {
        try
        {
          Diagnose("DeInitScanner");

          OnBeforeDeinit();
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
          System.Console.WriteLine(e.StackTrace);
        }

        // Unhooking happens outside the try, so handlers are removed even if cancel or disable
        // threw.
        scanner.Data -= scanner_Data;
        scanner.Status -= scanner_Status;
        try
        {
          scanner.Release();
        }
        catch (ScannerException e)
        {
          System.Console.WriteLine(e.StackTrace);
        }

        scanner = null;

        emdkManager?.Release(EMDKManager.FEATURE_TYPE.Barcode);
        emdkManager = null;
      }
    }

    #endregion

    /// <summary>
    /// Пытается получить текст QR-кода из сырых данных
    /// </summary>
    private bool TryProcessmQrCode(ScanDataCollection.ScanData data, out string? decodedText)
    {
      // Возвращает true, если код был обработан из data.GetRawData(),
      // тогда decodedText содержит декодированное значение.
      // В случае false - decodedText = null
      if (data.LabelType!.Equals(ScanDataCollection.LabelType.Qrcode) && Alnotor.Warehouse.Compact.CommonDevice.Current.DeviceName != "TC55")
      {
        try
        {
          var rawScannedData = data.GetRawData();
          var decodedRawData = CurrentEncoding.GetString(rawScannedData, 0, rawScannedData.Length);

          decodedText = decodedRawData;
          return true;
        }
        catch (NoSuchMethodError er)
        {
          Log.Write("Exception when trying obtain raw scanned data. See MS-4720.", er);
          decodedText = null;
          return false;
        }
      }
      else
      {
        decodedText = null;
        return false;
      }
    }

    /// <summary>
    /// Handles only successful reads: it releases the trigger state and cancels the read, then
    /// passes on just the first label in the collection, preferring the raw QR decoding when
    /// TryProcessmQrCode succeeds.
    /// </summary>
    private void scanner_Data(object sender, Scanner.DataEventArgs e)
    {
      Diagnose("scanner_Data");
      var scanDataCollection = e.P0;
      if (scanDataCollection != null && (scanDataCollection.Result == ScannerResults.Success))
      {
        hardButtonDown = false;
        SoftTriggerStop();
        var scanData = scanDataCollection.GetScanData();
        if (scanData != null && (scanData.Count > 0))
        {
          var singleScan = scanData[0];

          var decodedData = singleScan.Data;

          if (TryProcessmQrCode(singleScan, out var mQrDecoded))
          {
            OnBarcode(mQrDecoded, singleScan.LabelType); // Заменяем данные на декодированные
          }
          else
          {
            OnBarcode(decodedData, singleScan.LabelType);
          }
        }
      }
    }

    /// <summary>
    /// Single-scan mode turns the scanner off before OnScan runs, so each trigger yields one
    /// barcode; continuous mode stays on.
    /// </summary>
    private void OnBarcode(string strBarcode, ScanDataCollection.LabelType barcodeType)
    {
      // Для одиночного сканирования сканер отключаем, для непрерывного - нет.
      if (!_continuousScan)
      {
        TurnOffAfterSuccessScan();
      }
      OnScan(strBarcode, Barcode2BarcodeType(barcodeType));
    }

    /// <summary>
    /// Maps only the GS1-128 family (EAN-128 and the three GS1 DataBar labels) to GS1_128; every
    /// other label type reports Unknown.
    /// </summary>
    private BarcodeType Barcode2BarcodeType(ScanDataCollection.LabelType barcodeType)
    {
      // Преобразование типа отсканированного штрих-кода в тип штрих-кода, указанного в
      // перечислении BarcodeType.
      if (barcodeType == ScanDataCollection.LabelType.Ean128 ||
          barcodeType == ScanDataCollection.LabelType.Gs1Databar ||
          barcodeType == ScanDataCollection.LabelType.Gs1DatabarExp ||
          barcodeType == ScanDataCollection.LabelType.Gs1DatabarLim)
        return BarcodeType.GS1_128;
      return BarcodeType.Unknown;
    }

    /// <summary>
    /// Lazily creates the scanner; the result is still null before OnOpened or when no device could
    /// be obtained.
    /// </summary>
    private Scanner? GetScanner()
    {
      if (scanner == null)
        InitScanner();
      return scanner;
    }

    #region Continuous mode

    public override bool ContinuousModeSupported => true;

    public override bool ContinuousModeEnabled => _continuousScan;

    /// <summary>
    /// Rounds the delay with GetProperDelay and uses it for both the same-symbol and
    /// different-symbol timeouts of the imager, laser and camera continuous-read settings.
    /// </summary>
    public override void SetContinuousScanDelay(int value)
    {
      int properDelay = GetProperDelay(value);
      Scanner scanner = GetScanner();
      ScannerConfig config = GetConfig();

      config.ReaderParams.ReaderSpecific.ImagerSpecific.ContinuousRead.DifferentSymbolTimeout = properDelay;
      config.ReaderParams.ReaderSpecific.LaserSpecific.ContinuousRead.DifferentSymbolTimeout = properDelay;
      config.ReaderParams.ReaderSpecific.CameraSpecific.ContinuousRead.DifferentSymbolTimeout = properDelay;

      config.ReaderParams.ReaderSpecific.ImagerSpecific.ContinuousRead.SameSymbolTimeout = properDelay;
      config.ReaderParams.ReaderSpecific.LaserSpecific.ContinuousRead.SameSymbolTimeout = properDelay;
      config.ReaderParams.ReaderSpecific.CameraSpecific.ContinuousRead.SameSymbolTimeout = properDelay;

      scanner.SetConfig(config);
    }

    /// <summary>
    /// Получить просчитанное значения делей
    /// </summary>
    /// <param name="value">Исходное значение</param>
    /// <returns>Просчитанное значение, кратное SYMB_TIMEOUT</returns>
    private int GetProperDelay(int value)
    {
      // Rounds to the nearest multiple of 500, with 500 as the floor. Example: 1200 leaves 200,
      // below 250, so it becomes 1000; 1300 leaves 300 and becomes 1300 + 500 - 300 = 1500; 1250
      // leaves exactly 250 and rounds up to 1500.
      if (value <= SYMB_TIMEOUT) return SYMB_TIMEOUT;
      var leftoverValues = value % SYMB_TIMEOUT;
      if (leftoverValues == 0) return value;
      if (leftoverValues < 250) return value - leftoverValues;
      return value + SYMB_TIMEOUT - leftoverValues;
    }


    /// <summary>
    /// Switches the imager and laser continuous-read flags on and then records continuous mode
    /// locally, so the flag changes only if SetConfig did not throw.
    /// </summary>
    protected override bool EnableContinuousModeInternal()
    {
      try
      {
        Scanner scanner = GetScanner();
        ScannerConfig config = GetConfig();
        config.ReaderParams.ReaderSpecific.ImagerSpecific.ContinuousRead.IsContinuousScan = true;
        config.ReaderParams.ReaderSpecific.LaserSpecific.ContinuousRead.IsContinuousScan = true;
        scanner.SetConfig(config);
        _continuousScan = true;
        return true;
      }
      catch (Exception e)
      {
        Log.Write($"EmdkXSScannerBase EnableContinuousModeInternal() has failed", e, Log.LogType.Error);
        return false;
      }
    }

    /// <summary>
    /// Clears continuous-read for imager, laser and camera; the return value is false on both the
    /// success and the failure path.
    /// </summary>
    protected override bool DisableContinuousModeInternal()
    {
      try
      {
        Scanner scanner = GetScanner();
        ScannerConfig config = GetConfig();
        config.ReaderParams.ReaderSpecific.ImagerSpecific.ContinuousRead.IsContinuousScan = false;
        config.ReaderParams.ReaderSpecific.LaserSpecific.ContinuousRead.IsContinuousScan = false;
        config.ReaderParams.ReaderSpecific.CameraSpecific.ContinuousRead.IsContinuousScan = false;
        scanner.SetConfig(config);
        _continuousScan = false;
        return false;
      }
      catch (Exception e)
      {
        Log.Write($"EmdkXSScannerBase DisableContinuousMode() has failed", e, Log.LogType.Error);
        return false;
      }
    }
    #endregion

    /// <summary>
    /// Saves whether the scanner was on, turns it off and disables the hardware so it stays
    /// inactive while the app is in the background.
    /// </summary>
    private void MainApp_OnPause(object? sender, EventArgs e)
    {
      _turnOnBeforePause = IsTurnedOn;
      TurnOff();
      if (scanner != null)
      {
        scanner.Disable();
      }
    }

    /// <summary>
    /// Re-enables the hardware first, then restores the turned-on state saved at pause.
    /// </summary>
    private void MainApp_onResume(object? sender, EventArgs e)
    {
      if (scanner != null)
      {
        scanner.Enable();
      }
      if (_turnOnBeforePause)
      {
        TurnOn();
      }
    }

    /// <summary>
    /// Detaching first keeps exactly one subscription per handler if this runs more than once.
    /// </summary>
    private void AttachEventToMainApp()
    {
      DettachEventMainApp();
      Alnotor.Warehouse.Compact.MainApp.OnResume += MainApp_onResume;
      Alnotor.Warehouse.Compact.MainApp.OnPause += MainApp_OnPause;
    }

    private void DettachEventMainApp()
    {
      Alnotor.Warehouse.Compact.MainApp.OnResume -= MainApp_onResume;
      Alnotor.Warehouse.Compact.MainApp.OnPause -= MainApp_OnPause;
    }

    /// <summary>
    /// Chooses the symbology list from scannerType; an undefined type is logged and yields null,
    /// which callers test for.
    /// </summary>
    private BarcodeType[] GetSupported()
    {
      BarcodeType[]? supported = null;
      switch (this.scannerType)
      {
        case EmdkXScannerType.Undefined:
          Log.Write("Error - Undefined scaner type");
          break;
        case EmdkXScannerType.CCD:
          supported = Supported1D;
          break;
        case EmdkXScannerType.Imager:
          supported = Supported2D;
          break;
        default:
          Log.Write("Error - Undefined scaner type");
          break;
      }

      return supported;
    }

    /// <summary>
    /// Writes a symbology dictionary into config: Bookland, Coupon and the two supplementals are
    /// flags under UPC/EAN parameters, all others go through their decoder's Enabled switch.
    /// Afterwards the supplemental mode is reset to the stored default, even for an empty
    /// dictionary.
    /// </summary>
    private void Symbologies2Config(Dictionary<BarcodeType, bool>? settings, ScannerConfig config)
    {
      if (settings != null)
      {
        if (settings.Count > 0)
        {
          foreach (KeyValuePair<BarcodeType, bool> pair in settings)
          {
            var result = pair.Value;

            if (pair.Key == BarcodeType.Unknown)
            {
              Log.Write("Error - unknown barcode type");
            }
            else if (pair.Key == BarcodeType.Bookland) // EAN-13 variant 1
            {
              config.DecoderParams.UpcEanParams.BooklandCode = result;
            }
            else if (pair.Key == BarcodeType.Coupon)
            {
              config.DecoderParams.UpcEanParams.CouponCode = result;
            }
            else if (pair.Key == BarcodeType.Supplemental2)
            {
              config.DecoderParams.UpcEanParams.Supplemental2 = result;
            }
            else if (pair.Key == BarcodeType.Supplemental5)
            {
              config.DecoderParams.UpcEanParams.Supplemental5 = result;
            }
            else
            {
              var param = GetParam(config, pair.Key);
              if (param != null)
              {
                param.Enabled = result;
              }
              else
              {
                Log.Write("Error - unsupported barcode type - " + pair.ToString());
              }
            }
          }
        }

        config.DecoderParams.UpcEanParams.SupplementalMode = defaultSupplementalMode;
      }
    }

    /// <summary>
    /// Returns the decoder settings object for a barcode type, or null for Unknown and for types
    /// handled elsewhere (Bookland, Coupon, supplementals) or not listed, which land in the default
    /// branch and are logged.
    /// </summary>
    private ScannerConfig.DecoderParameters.BaseDecoder? GetParam(ScannerConfig config, BarcodeType barcodeType)
    {
      ScannerConfig.DecoderParameters.BaseDecoder? baseDecoder = null;
      switch (barcodeType)
      {
        case BarcodeType.Australian_Postal:
          baseDecoder = config.DecoderParams.AustralianPostal;
          break;
        case BarcodeType.Aztec:
          baseDecoder = config.DecoderParams.Aztec;
          break;
        case BarcodeType.Canadian_Postal:
          baseDecoder = config.DecoderParams.CanadianPostal;
          break;
        case BarcodeType.Chinese2of5:
          baseDecoder = config.DecoderParams.Chinese2of5;
          break;
        case BarcodeType.CODA_BAR:
          baseDecoder = config.DecoderParams.CodaBar;
          break;
        case BarcodeType.Code11:
          baseDecoder = config.DecoderParams.Code11;
          break;
        case BarcodeType.Code128:
          baseDecoder = config.DecoderParams.Code128;
          break;
        case BarcodeType.Code39:
          baseDecoder = config.DecoderParams.Code39;
          break;
        case BarcodeType.Code93:
          baseDecoder = config.DecoderParams.Code93;
          break;
        case BarcodeType.COMPOSITE_AB:
          baseDecoder = config.DecoderParams.CompositeAB;
          break;
        case BarcodeType.COMPOSITE_C:
          baseDecoder = config.DecoderParams.CompositeC;
          break;
        case BarcodeType.DataMatrix:
          baseDecoder = config.DecoderParams.DataMatrix;
          break;
        case BarcodeType.D2of5:
          baseDecoder = config.DecoderParams.D2of5;
          break;
        case BarcodeType.Dutch_Postal:
          baseDecoder = config.DecoderParams.DutchPostal;
          break;
        case BarcodeType.Ean13:
          baseDecoder = config.DecoderParams.Ean13;
          break;
        case BarcodeType.Ean8:
          baseDecoder = config.DecoderParams.Ean8;
          break;
        case BarcodeType.Gs1DatabarEnhanced:
          baseDecoder = config.DecoderParams.Gs1DatabarExp;
          break;
        case BarcodeType.Gs1DatabarLim:
          baseDecoder = config.DecoderParams.Gs1DatabarLim;
          break;
        case BarcodeType.Gs1Databar:
          baseDecoder = config.DecoderParams.Gs1Databar;
          break;
        case BarcodeType.Han_Xin:
          baseDecoder = config.DecoderParams.HanXin;
          break;
        case BarcodeType.I2of5:
          baseDecoder = config.DecoderParams.I2of5;
          break;
        case BarcodeType.Japanese_Postal:
          baseDecoder = config.DecoderParams.JapanesePostal;
          break;
        case BarcodeType.Korean3of5:
          baseDecoder = config.DecoderParams.Korean3of5;
          break;
        case BarcodeType.Matrix2of5:
          baseDecoder = config.DecoderParams.Matrix2of5;
          break;
        case BarcodeType.MaxiCode:
          baseDecoder = config.DecoderParams.MaxiCode;
          break;
        case BarcodeType.MicroPDF:
          baseDecoder = config.DecoderParams.MicroPDF;
          break;
        case BarcodeType.MicroQR:
          baseDecoder = config.DecoderParams.MicroQR;
          break;
        case BarcodeType.Msi:
          baseDecoder = config.DecoderParams.Msi;
          break;
        case BarcodeType.PDF_417:
          baseDecoder = config.DecoderParams.Pdf417;
          break;
        case BarcodeType.QR_Code:
          baseDecoder = config.DecoderParams.QrCode;
          break;
        case BarcodeType.TLC39:
          baseDecoder = config.DecoderParams.Tlc39;
          break;
        case BarcodeType.TriOptic39:
          baseDecoder = config.DecoderParams.TriOptic39;
          break;
        case BarcodeType.UK_Postal:
          baseDecoder = config.DecoderParams.UkPostal;
          break;
        case BarcodeType.Unknown:
          Log.Write("Error - unknown barcode type");
          break;
        case BarcodeType.UPC_A:
          baseDecoder = config.DecoderParams.Upca;
          break;
        case BarcodeType.UPC_E0:
          baseDecoder = config.DecoderParams.Upce0;
          break;
        case BarcodeType.UPC_E1:
          baseDecoder = config.DecoderParams.Upce1;
          break;
        case BarcodeType.US4StateFICS:
          baseDecoder = config.DecoderParams.Us4StateFics;
          break;
        case BarcodeType.USPS_Intelligent_Mail:
          baseDecoder = config.DecoderParams.UsPostNet;
          break;
        case BarcodeType.USPS_Intelligent_Mail_Zip:
          baseDecoder = config.DecoderParams.UsPlanet;
          break;
        case BarcodeType.US4State:
          baseDecoder = config.DecoderParams.Us4State;
          break;
        default:
          Log.Write("Error - unsupported barcode type - " + barcodeType.ToString());
          break;
      }
      return baseDecoder;
    }

    /// <summary>
    /// Builds a snapshot with one entry per supported type, read from the same places
    /// Symbologies2Config writes; types that cannot be mapped are stored as false.
    /// </summary>
    private Dictionary<BarcodeType, bool> Config2Symbologies(ScannerConfig config)
    {
      Dictionary<BarcodeType, bool> result = new Dictionary<BarcodeType, bool>();
      var supported = GetSupported();
      if (supported != null)
      {
        foreach (var item in supported)
        {
          bool enabled = false;

          if (item == BarcodeType.Unknown)
          {
            Log.Write("Error - unknown barcode type");
          }
          else if (item == BarcodeType.Bookland) // EAN-13 variant 1
          {
            enabled = config.DecoderParams.UpcEanParams.BooklandCode;
          }
          else if (item == BarcodeType.Coupon)
          {
            enabled = config.DecoderParams.UpcEanParams.CouponCode;
          }
          else if (item == BarcodeType.Supplemental2)
          {
            enabled = config.DecoderParams.UpcEanParams.Supplemental2;
          }
          else if (item == BarcodeType.Supplemental5)
          {
            enabled = config.DecoderParams.UpcEanParams.Supplemental5;
          }
          else
          {
            var param = GetParam(config, item);
            if (param != null)
            {
              enabled = param.Enabled;
            }
            else
            {
              Log.Write("Error - unsupported barcode type - " + item.ToString());
            }
          }
          result.Add(item, enabled);
        }
      }
      return result;
    }

    /// <summary>
    /// With no config argument the live config is fetched; the snapshot then gets first-run
    /// defaults, which also change the config object passed in.
    /// </summary>
    private Dictionary<BarcodeType, bool> ReadSymbologies(ScannerConfig? config = null)
    {
      if (config == null)
      {
        config = GetConfig();
      }
      if (config != null)
      {
        var result = Config2Symbologies(config);
        try
        {
          InitDefaultSymbologies(result, config);
        }
        catch (Exception)
        {
          throw;
        }
        return result;
      }
      return null;
    }

    /// <summary>
    /// Runs once per installation: if the "firstrun" preference holds the string "false", nothing
    /// changes. Otherwise it enables EAN-8, EAN-13, Code 128 and both supplementals with Auto mode
    /// and 10 retries, in the snapshot, the config and the preferences, then marks first run done.
    /// </summary>
    private void InitDefaultSymbologies(Dictionary<BarcodeType, bool> ret, ScannerConfig config)
    {
      // Если это первый запуск, то включить как минимум
      // EAN-8, EAN-13 и Code128
      var preferences = AndroidX.Preference.PreferenceManager.GetDefaultSharedPreferences(this.context);
      if (preferences != null && preferences.Contains("firstrun") && (string)preferences.All["firstrun"] == "false")
        return; // Если firstrun == "false" - инициализация уже проведена

      var parUtils = EmdkScannerParamUtils.Instance;

      ret[BarcodeType.Ean8] = true;
      config.DecoderParams.Ean8.Enabled = true;

      ret[BarcodeType.Ean13] = true;
      config.DecoderParams.Ean13.Enabled = true;

      ret[BarcodeType.Code128] = true;
      config.DecoderParams.Code128.Enabled = true;

      ret[BarcodeType.Supplemental2] = true;
      ret[BarcodeType.Supplemental5] = true;
      config.DecoderParams.UpcEanParams.Supplemental2 = true;
      config.DecoderParams.UpcEanParams.Supplemental5 = true;
      config.DecoderParams.UpcEanParams.SupplementalMode = ScannerConfig.SupplementalMode.Auto;
      config.DecoderParams.UpcEanParams.SupplementalRetries = 10;

      // These keys come from EmdkScannerParamUtils so the settings screen reads the same entries
      // it writes.
      var editor = preferences.Edit();

      editor.PutBoolean(parUtils.GetDecoderEnableKey(config.DecoderParams.Ean8), true);
      editor.PutBoolean(parUtils.GetDecoderEnableKey(config.DecoderParams.Ean13), true);
      editor.PutBoolean(parUtils.GetDecoderEnableKey(config.DecoderParams.Code128), true);

      editor.PutBoolean(parUtils.GetUPCEANPropertyKeyName(null, "Supplemental2"), true);
      editor.PutBoolean(parUtils.GetUPCEANPropertyKeyName(null, "Supplemental5"), true);

      editor.PutString(parUtils.GetUPCEANPropertyKeyName(null, "SupplementalMode"), "Auto");

      editor.PutInt(parUtils.GetUPCEANPropertyKeyName(null, "SupplementalRetries"), 10);

      // Committed synchronously, so the flag is stored before later reads and the next
      // ReadSymbologies call takes the early return.
      editor.PutString("firstrun", "false");
      editor.Commit();

      if (ret.ContainsKey(BarcodeType.GS1_128))
      {
        ret[BarcodeType.GS1_128] = true;
      }
      if (ret.ContainsKey(BarcodeType.Supplemental2))
      {
        ret[BarcodeType.Supplemental2] = true;
      }
      if (ret.ContainsKey(BarcodeType.Supplemental5))
      {
        ret[BarcodeType.Supplemental5] = true;
      }
      // PDF417, DataMatrix and QR are only in the 2D list, so these extra defaults apply to imager
      // and camera scanners and not to lasers.
      if (ret.ContainsKey(BarcodeType.PDF_417))
      {
        ret[BarcodeType.PDF_417] = true;
        config.DecoderParams.Pdf417.Enabled = true;
      }
      if (ret.ContainsKey(BarcodeType.DataMatrix))
      {
        ret[BarcodeType.DataMatrix] = true;
        config.DecoderParams.DataMatrix.Enabled = true;
      }
      if (ret.ContainsKey(BarcodeType.QR_Code))
      {
        ret[BarcodeType.QR_Code] = true;
        config.DecoderParams.QrCode.Enabled = true;
      }
      // Saves the whole modified config to preferences after the individual keys above.
      EmdkScannerParamUtils.Instance.SaveToPreferences(config, this.context);
    }

    /// <summary>
    /// Enables the scanner and waits 200 ms when needed before reading its config; null means no
    /// scanner could be created.
    /// </summary>
    private ScannerConfig GetConfig()
    {
      Scanner? scanner = GetScanner();
      if (scanner == null)
      {
        return null;
      }
      if (!scanner.IsEnabled)
      {
        scanner.Enable();
        System.Threading.Thread.Sleep(200);
      }
      ScannerConfig result = scanner.GetConfig();
      return result;
    }

    private void SetConfig(ScannerConfig config)
    {
      Scanner? scanner = GetScanner();
      if (scanner != null)
      {
        scanner.SetConfig(config);
      }
    }

    /// <summary>
    /// Null settings do nothing. The 100 ms pause between building the config and applying it
    /// appears in every path here that changes symbologies.
    /// </summary>
    private void WriteSymbologies(Dictionary<BarcodeType, bool>? settings, ScannerConfig? config = null)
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

    /// <summary>
    /// Takes a fresh snapshot of the current symbologies for RestoreSymbologySettings; a failure is
    /// logged and the earlier backup, if any, is kept.
    /// </summary>
    public override void BackupSymbologySettings()
    {
      try
      {
        lock (lockObj)
        {
          settingsSym = ReadSymbologies();
        }
      }
      catch (Exception ex)
      {
        Log.Write($"BackupSymbologySettings error.", ex);
      }
    }

    /// <summary>
    /// Writes back the last backup; without a backup nothing changes.
    /// </summary>
    public override void RestoreSymbologySettings()
    {

      try
      {
        lock (lockObj)
        {
          if (settingsSym != null)
          {
            WriteSymbologies(settingsSym);
          }
        }
      }
      catch (Exception ex)
      {
        Log.Write($"RestoreSymbologySettings error.", ex);
      }
    }

    /// <summary>
    /// Returns the scanner to the snapshot taken at init or after the settings screen, skipping an
    /// empty or missing snapshot.
    /// </summary>
    public override void EnableDefaultBarcodeTypes()
    {
      try
      {
        lock (lockObj)
        {
          if (defaultSym != null && defaultSym.Count > 0)
          {
            WriteSymbologies(defaultSym);
          }
        }
      }
      catch (Exception ex)
      {
        Log.Write($"EnableDefaultBarcodeTypes error.", ex);
      }
    }

    /// <summary>
    /// Changes config in memory only and returns true only when a value actually changed, so
    /// callers can skip SetConfig when nothing differs. Supplemental types reach GetParam here and
    /// are logged as unsupported.
    /// </summary>
    private bool BarcodeEnableSet(BarcodeType barcodeType, bool value, ScannerConfig? config = null)
    {
      bool result = false;
      if (config == null)
      {
        config = GetConfig();
      }
      if (config != null)
      {
        if (barcodeType == BarcodeType.Unknown)
        {
          Log.Write("Error - unknown barcode type");
        }
        else if (barcodeType == BarcodeType.Bookland) // EAN-13 variant 1
        {
          if (config.DecoderParams.UpcEanParams.BooklandCode != value)
          {
            config.DecoderParams.UpcEanParams.BooklandCode = value;
            result = true;
          }
        }
        else if (barcodeType == BarcodeType.Coupon)
        {
          if (config.DecoderParams.UpcEanParams.CouponCode != value)
          {
            config.DecoderParams.UpcEanParams.CouponCode = value;
            result = true;
          }
        }
        else
        {
          var param = GetParam(config, barcodeType);
          if (param != null)
          {
            if (param.Enabled != value)
            {
              param.Enabled = value;
              result = true;
            }
          }
          else
          {
            Log.Write("Error - unsupported barcode type - " + barcodeType.ToString());
          }
        }
      }
      return result;
    }

    /// <summary>
    /// With enableOnlyThis, every supported type is switched off except the requested one; for
    /// example, asking for Code128 on a laser leaves Code128 on and the other 22 types off.
    /// Otherwise only the requested type is switched on. The config is applied once, and only if
    /// some flag changed.
    /// </summary>
    public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
    {
      try
      {
        lock (lockObj)
        {
          var config = GetConfig();
          if (config != null)
          {
            bool sym_changed = false;
            if (enableOnlyThis)
            {
              // Выключить все поддерживаемые типы штрих-кодов, кроме заданного.
              var supported = GetSupported();
              if (supported != null && supported.Length > 0)
              {
                foreach (var item in supported)
                {
                  bool enabled = false;
                  if (item == type)
                  {
                    enabled = true;
                  }
                  var res = BarcodeEnableSet(item, enabled, config);
                  sym_changed |= res;
                }
              }
            }
            else
            {
              sym_changed = BarcodeEnableSet(type, true, config);
            }
            if (sym_changed)
            {
              System.Threading.Thread.Sleep(100);
              SetConfig(config);
            }
          }
        }
      }
      catch (Exception ex)
      {
        Log.Write($"EnableBarcodeType error. barcodeType = {type.ToString()}, EnableOnlyThis = {enableOnlyThis}", ex);
      }
    }

    /// <summary>
    /// Applies the config only when the type was actually enabled before.
    /// </summary>
    public override void DisableBarcodeType(BarcodeType type)
    {
      try
      {
        lock (lockObj)
        {
          var config = GetConfig();
          if (config != null)
          {
            if (BarcodeEnableSet(type, false, config))
            {
              System.Threading.Thread.Sleep(100);
              SetConfig(config);
            }
          }
        }
      }
      catch (Exception ex)
      {
        Log.Write("DisableBarcodeType error. barcodeType = " + type.ToString(), ex);
      }
    }

    /// <summary>
    /// Empty trace hook; the calls throughout the class mark the entry points it would record.
    /// </summary>
    private void Diagnose(string s)
    {
    }

    /// <summary>
    /// Shared between StartThread, StopThread and the keep-on loop: threadStart records that a loop
    /// is running and threadExit asks it to end.
    /// </summary>
    private bool threadStart = false;
    private bool threadExit = false;
  }
}
