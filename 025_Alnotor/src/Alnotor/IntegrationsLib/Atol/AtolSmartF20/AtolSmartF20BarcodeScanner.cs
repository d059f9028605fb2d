/*
 * Drives a hardware scan device and receives its results as broadcast intents. The constructor
 * creates the device and receiver, sets broadcast output, sets the beep and registers the
 * receiver, in that order. OnIntentReceive drops results while the scanner is off, decodes the
 * barcode bytes, turns the scanner off and raises OnScan. Pause unregisters the receiver and
 * switches to edit-box output; resume reverses that and reconnects the decoder. Every device call
 * checks for a null device and logs exceptions, so a failed ScanDevice creation leaves the scanner
 * inert instead of throwing.
 */
using Android.Content;
using Android.Content.PM;
using Android.Device;
using Android.Views;
using Alnotor.Barcoding;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Preferences;
using Alnotor.Warehouse.Compact.QuickScan;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace Alnotor.IntegrationsLib.Atol.AtolSmartF20
{ 
  public sealed class AtolSmartF20BarcodeScanner : BarcodeScanner,
    IIntentReceiverCallback,
    IQuickScanBeamStrategy
  {
    /// <summary>
    /// Exposed through ScannerTriggerKeys; the constants it uses are compile-time values, so the
    /// initializer can use them before their declarations.
    /// </summary>
    private readonly List<Keycode> _scannerTriggerKeys = new List<Keycode>
    {
      (Keycode)LeftScanKeyButton,
      (Keycode)SytaToKeyButton
    };
    
    private const int LeftScanKeyButton = 622;
    private const int SytaToKeyButton = 623;
    private const string ScanAction = "scan.rcv.message";
    private const string BarcodeExtra = "barocode";
    private const string BarcodeTypeExtra = "barcodeType";
    private const string SettingsPackage = "com.bld.settings.scan";
    private const string SettingsActivity = "com.bld.settings.scan.ui.MainActivity";
    private const string FirstRunMessage =
      "To scan using the hardware button, open Settings in ZalvaVik, select Scanning, and then Scan module settings. " +
      "Open the Settings tab and enable Lift to stop scanning. To configure GS1, open Settings in ZalvaVik, select " +
      "Scanning, and then Scan module settings. Open the Barcode tab and enable GS1_128.";

    /// <summary>
    /// The constructor and OnResume set BroadcastOutputMode, and OnPause sets EditBoxOutputMode.
    /// </summary>
    private const int BroadcastOutputMode = 0;
    private const int EditBoxOutputMode = 1;
    
    private readonly Context _context;
    /// <summary>
    /// Maps platform barcode types to parameter ids that SetBarcodeType passes to
    /// ScanDevice.SetParam. Types not listed here go to the base class.
    /// </summary>
    private readonly Dictionary<BarcodeType, int> _barcodeTypes = new Dictionary<BarcodeType, int>
    {
      { BarcodeType.GS1DataBar, 200 },
      { BarcodeType.Codabar, 210 },
      { BarcodeType.CODE128, 250 },
      { BarcodeType.Interleaved2Of5, 230 },
      { BarcodeType.MSI, 240 },
      { BarcodeType.DataMatrix, 710 },
      { BarcodeType.EAN13, 270 },
      { BarcodeType.EAN8, 260 },
      { BarcodeType.EAN128, 390 },
      { BarcodeType.Code93, 320 },
      { BarcodeType.PDF417, 740 },
      { BarcodeType.QrCode, 750 },
      { BarcodeType.UpcA, 280 },
      { BarcodeType.UpcE, 290 },
    };

    /// <summary>
    /// Null when construction failed or after disposal; every method checks for null before using
    /// it.
    /// </summary>
    private ScanDevice _scanDevice;
    private IntentReceiver _receiver;

    /// <summary>
    /// Keeps RegisterReceiver and UnregisterReceiver from running twice.
    /// </summary>
    private bool _isReceiverRegistered;
    private bool _isTurnedOn;

    /// <summary>
    /// The device and receiver must exist before the setup calls, which silently do nothing when
    /// either is null.
    /// </summary>
    public AtolSmartF20BarcodeScanner(Context context)
    {
      _context = context;

      InitializeScanDevice();
      InitializeReceiver();
      SetOutputMode(BroadcastOutputMode);
      SetScanBeep();
      RegisterReceiver();

      ShowFirstRunMessageIfNeeded();
    }

    private void ShowFirstRunMessageIfNeeded()
    {
      try
      {
        if (!PreferenceUtils.Instance.IsFirstRun)
        {
          return;
        }
        
        // The message is queued to a pool thread and the flag is cleared at once, so a message
        // that fails to show is not retried.
        ThreadPool.QueueUserWorkItem(_ => ShowFirstRunMessage());
        PreferenceUtils.Instance.IsFirstRun = false;
      }
      catch (Exception ex)
      {
        Log.Write(ex);
      }
    }

    private void ShowFirstRunMessage()
    {
      try
      {
        MessageBox.Show(
          _context,
          LR.Get(FirstRunMessage),
          LR.Get("Initial setup"),
          MessageBoxButtons.OK);
      }
      catch (Exception ex)
      {
        Log.Write(ex);
      }
    }

    public override bool IsTurnedOn => _isTurnedOn;

    public List<Keycode> ScannerTriggerKeys => _scannerTriggerKeys;

    public override bool IsSettingsAvailable => true;

    /// <summary>
    /// NewTask lets StartActivity work when _context is not an Activity. If the settings activity
    /// can't be started, the base behaviour is used instead.
    /// </summary>
    public override void ShowSettings()
    {
      try
      {
        var intent = new Intent();
        intent.SetClassName(SettingsPackage, SettingsActivity);
        intent.AddFlags(ActivityFlags.NewTask);

        _context.StartActivity(intent);
      }
      catch (Exception ex)
      {
        Log.Write(ex);

        base.ShowSettings();
      }
    }

    /// <summary>
    /// Returns false with no device or when OpenScan throws.
    /// </summary>
    public override bool ConnectToDecoder()
    {
      if (_scanDevice == null)
      {
        return false;
      }

      try
      {
        return _scanDevice.OpenScan();
      }
      catch (Exception ex)
      {
        Log.Write(ex);
        return false;
      }
    }

    /// <summary>
    /// With no device this counts as disconnected and returns true, but an exception from CloseScan
    /// returns false.
    /// </summary>
    public override bool DisconnectFromDecoder()
    {
      if (_scanDevice == null)
      {
        return true;
      }

      try
      {
        return _scanDevice.CloseScan();
      }
      catch (Exception ex)
      {
        Log.Write(ex);
        return false;
      }
    }

    /// <summary>
    /// Base OnPause runs in finally, so lifecycle handling continues even if the device calls fail.
    /// </summary>
    protected override void OnPause()
    {
      try
      {
        UnregisterReceiver();
        SetOutputMode(EditBoxOutputMode);
      }
      catch (Exception ex)
      {
        Log.Write(ex);
      }
      finally
      {
        base.OnPause();
      }
    }

    /// <summary>
    /// The result of ConnectToDecoder is ignored here.
    /// </summary>
    protected override void OnResume()
    {
      try
      {
        SetOutputMode(BroadcastOutputMode);
        RegisterReceiver();
        ConnectToDecoder();
      }
      catch (Exception ex)
      {
        Log.Write(ex);
      }
      finally
      {
        base.OnResume();
      }
    }

    /// <summary>
    /// Turning on or off only flips the flag; OnIntentReceive checks it, while the device stays
    /// open.
    /// </summary>
    protected override void TurnOnInternal() =>
      _isTurnedOn = true;

    protected override void TurnOffInternal() =>
      _isTurnedOn = false;

    /// <summary>
    /// With enableOnlyThis, all 14 mapped ids are set to 0 and then the requested one to 1. For
    /// example, EAN13 gives SetParam(x, 0) for each of the 14 ids, including 270, then
    /// SetParam(270, 1).
    /// </summary>
    public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
    {
      if (!_barcodeTypes.TryGetValue(type, out int parameter))
      {
        base.EnableBarcodeType(type, enableOnlyThis);
        return;
      }

      if (enableOnlyThis)
      {
        // Выключить все существующие типы
        foreach (var value in _barcodeTypes.Values)
        {
          SetBarcodeType(value, false);
        }
      }

      SetBarcodeType(parameter, true);
    }

    public override void DisableBarcodeType(BarcodeType type)
    {
      if (_barcodeTypes.TryGetValue(type, out int parameter))
      {
        SetBarcodeType(parameter, false);
      }
      else
      {
        base.DisableBarcodeType(type);
      }
    }

    /// <summary>
    /// Part of the quick-scan beam strategy; returns false with no device or when StartScan throws.
    /// </summary>
    public bool TryStartFiringBeam()
    {
      if (_scanDevice == null)
      {
        return false;
      }

      try
      {
        return _scanDevice.StartScan();
      }
      catch (Exception ex)
      {
        Log.Write(ex);
        return false;
      }
    }

/// <summary>
    /// Посылает команду на выключение сканирования (сканер может погасить луч сам в случае, если предмет уберут из зоны действия сканера)
    /// </summary>
    public bool TryStopFiringBeam()
    {
      if (_scanDevice == null)
      {
        return false;
      }

      try
      {
        return _scanDevice.StopScan();
      }
      catch (Exception ex)
      {
        Log.Write(ex);
        return false;
      }
    }

    /// <summary>
    /// Unregistering must happen before DisposeReceiver, because UnregisterReceiver does nothing
    /// once _receiver is null.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      try
      {
        DisconnectFromDecoder();
        UnregisterReceiver();
        DisposeReceiver();
        DisposeScanDevice();
      }
      catch (Exception ex)
      {
        Log.Write(ex);
      }
      finally
      {
        base.Dispose(disposing);
      }
    }

    /// <summary>
    /// Turning off before OnScan means any broadcast that arrives before something turns the
    /// scanner back on is dropped. The bytes are decoded with Encoding.Default, and the type comes
    /// from GetBarcodeType.
    /// </summary>
    public void OnIntentReceive(Context context, Intent intent)
    {
      try
      {
        if (!IsTurnedOn || intent == null)
        {
          return;
        }
        
        byte[] rawBarcode = intent.GetByteArrayExtra(BarcodeExtra);
        if (rawBarcode == null)
        {
          return;
        }
        
        TurnOff();
        OnScan(new string(Encoding.Default.GetChars(rawBarcode)), GetBarcodeType(intent));
      }
      catch (Exception ex)
      {
        Log.Write(ex);
      }
    }

    private void RegisterReceiver()
    {
      if (_isReceiverRegistered || _context == null || _receiver == null)
      {
        return;
      }

      try
      {
        // The flag is set only after success, so a failed registration is tried again on the next
        // OnResume.
        _context.SafeRegisterReceiver(_receiver, new IntentFilter(ScanAction), true);
        _isReceiverRegistered = true;
      }
      catch (Exception ex)
      {
        Log.Write(ex);
      }
    }

    private void UnregisterReceiver()
    {
      if (!_isReceiverRegistered || _context == null || _receiver == null)
      {
        return;
      }

      try
      {
        _context.UnregisterReceiver(_receiver);
        // The flag stays set if unregistering throws, so a later call tries again.
        _isReceiverRegistered = false;
      }
      catch (Exception ex)
      {
        Log.Write(ex);
      }
    }

    private void SetOutputMode(int outputMode)
    {
      if (_scanDevice == null)
      {
        return;
      }

      try
      {
        _scanDevice.SetOutScanMode(outputMode);
      }
      catch (Exception ex)
      {
        Log.Write(ex);
      }
    }

    /// <summary>
    /// Opens the decoder before each SetParam. If OpenScan fails, short-circuiting skips SetParam
    /// and returns false.
    /// </summary>
    private bool SetBarcodeType(int parameter, bool enabled)
    {
      if (_scanDevice == null)
      {
        return false;
      }

      try
      {
        return ConnectToDecoder() && _scanDevice.SetParam(parameter, enabled ? 1 : 0);
      }
      catch (Exception ex)
      {
        Log.Write(ex);
        return false;
      }
    }

    private void SetScanBeep()
    {
      if (_scanDevice == null)
      {
        return;
      }

      try
      {
        _scanDevice.SetScanBeep();
      }
      catch (Exception ex)
      {
        Log.Write(ex);
      }
    }

    private void DisposeReceiver()
    {
      if (_receiver == null)
      {
        return;
      }

      try
      {
        _receiver.Dispose();
      }
      catch (Exception ex)
      {
        Log.Write(ex);
      }
      finally
      {
        // Cleared even if Dispose throws, so later register or unregister calls do nothing.
        _receiver = null;
      }
    }

    private void DisposeScanDevice()
    {
      if (_scanDevice == null)
      {
        return;
      }

      try
      {
        _scanDevice.Dispose();
      }
      catch (Exception ex)
      {
        Log.Write(ex);
      }
      finally
      {
        // Once this is null, every device method turns into a no-op.
        _scanDevice = null;
      }
    }

    private void InitializeScanDevice()
    {
      try
      {
        _scanDevice = new ScanDevice();
      }
      catch (Exception ex)
      {
        Log.Write(ex);
      }
    }

    private void InitializeReceiver()
    {
      try
      {
        _receiver = new IntentReceiver(this);
      }
      catch (Exception ex)
      {
        Log.Write(ex);
      }
    }

    /// <summary>
    /// Reads the byte extra, with a default of 0. Only three raw values map to a type; 0 and every
    /// other value give BarcodeType.None.
    /// </summary>
    private static BarcodeType GetBarcodeType(Intent intent)
    {
      switch (intent.GetByteExtra(BarcodeTypeExtra, 0))
      {
        case 73:
          return BarcodeType.EAN128;
        case 106:
          return BarcodeType.CODE128;
        case 125:
          return BarcodeType.GS1DataBarExpanded;
        default:
          return BarcodeType.None;
      }
    }
  }
}
