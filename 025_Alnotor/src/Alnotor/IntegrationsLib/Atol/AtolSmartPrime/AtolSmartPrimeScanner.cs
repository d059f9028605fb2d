/*
 * Connects the platform scanner to a vendor scan service that talks through broadcasts. The
 * constructor registers a receiver for decode broadcasts through a nested callback that holds only
 * a weak reference to the scanner. Each decode is handled on a pool task, which maps the type,
 * cleans the text and calls OnScan. Turning on or off sends an enable or disable broadcast for
 * each of three key codes to an explicit component. Pause saves the on-state and turns off, and
 * resume turns on again if it was on.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Views;
using Alnotor.Barcoding;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Core;

namespace Alnotor.IntegrationsLib.Atol.AtolSmartPrime
{
  class AtolSmartPrimeScanner : BarcodeScanner
  {
    /// <summary>
    /// The weak reference keeps the registered receiver from holding the scanner alive. Once the
    /// scanner is collected, broadcasts are ignored.
    /// </summary>
    private class CommonAtolSmartPrimeReceiver : IIntentReceiverCallback
    {
      private readonly WeakReference<AtolSmartPrimeScanner> _scanner;

      public CommonAtolSmartPrimeReceiver(AtolSmartPrimeScanner scanner)
      {
        _scanner = new WeakReference<AtolSmartPrimeScanner>(scanner);
      }

      public void OnIntentReceive(Context context, Intent intent)
      {
        AtolSmartPrimeScanner commonScanner;
        if (_scanner.TryGetTarget(out commonScanner))
        {
          try
          {
            // Processing runs on the thread pool, so OnScan and Baloon are called off the
            // broadcast thread, and separate intents may finish in any order.
            System.Threading.Tasks.Task.Run(() =>
              {
                try
                {
                  if (intent != null && intent.HasExtra(XchengExtra))
                  {
                    // While off, a scan shows an error balloon for 4000 ms instead of being passed
                    // on.
                    if (!commonScanner._isTurnedOn)
                    {
                      Baloon.ShowError(LR.Get(@"This window does not support scanning!"), 4000);
                      return;
                    }
                    // A missing type extra becomes "UNKNOWN", which NativeToBarcodeType maps to
                    // None.
                    string nativeCodeType = intent.HasExtra(XchengTypeExtra) ? intent.GetStringExtra(XchengTypeExtra) : "UNKNOWN";
                    BarcodeType codeType = commonScanner.NativeToBarcodeType(nativeCodeType);

                    string barcode = intent.GetStringExtra(XchengExtra);

                    if (string.IsNullOrEmpty(barcode))
                    {
                      Log.Write("Error getting barcode: EXTRA_BARCODE_DECODING_DATA is null or empty");
                      return;
                    }

                    // The last character is taken before any changes. For example, EAN13 "460
                    // 123\n" becomes "460123\n" after removing spaces, and the trailing newline is
                    // then cut to give "460123".
                    var lastCharacter = barcode.Substring(barcode.Length - 1, 1);

                    if (codeType == BarcodeType.EAN13 ||
                        codeType == BarcodeType.EAN13Plus2 ||
                        codeType == BarcodeType.EAN13Plus5)
                    {
                      barcode = barcode.Replace(" ", "");
                    }

                    if (codeType == BarcodeType.GS1DataMatrix)
                    {
                      barcode = TrimGS1DataMatrixIfNeeded(barcode);
                    }

                    if (lastCharacter == "\n")
                    {
                      barcode = barcode.Substring(0, barcode.Length - 1);
                    }

                    commonScanner.OnScan(barcode, codeType);
                  }
                }
                catch (Exception ex)
                {
                  Log.Write("Error getting barcode", ex);
                }
              });
          }
          catch (Exception ex)
          {
            Log.Write("Error OnReceive", ex);
          }
        }
      }

      /// <summary>
      /// TrimStart removes every leading 'è', not just one; other strings are returned unchanged.
      /// </summary>
      private static string TrimGS1DataMatrixIfNeeded(string barcode)
      {
        if (string.IsNullOrEmpty(barcode))
        {
          return barcode;
        }

        if (barcode.StartsWith('è'))
        {
          return barcode.TrimStart('è');
        }

        return barcode;
      }
    }

    /// <summary>
    /// _savedStateTurnedOn holds the on-state captured in OnPause, for OnResume to restore.
    /// </summary>
    bool _isTurnedOn;
    bool _savedStateTurnedOn;
    /// <summary>
    /// These three key codes are enabled or disabled together.
    /// </summary>
    readonly int[] _keyCodes = new[] { 0x8c, 0x8d, 0x8e };
    readonly Context _context;
    IntentReceiver _intentReceiver;
    CommonAtolSmartPrimeReceiver _receiver;
    const string Pkg4710 = @"com.xcheng.scanner4710";
    const string Cls4710 = @"com.xcheng.scanner4710.ScanTestReceiver";
    const string PkgE3 = @"com.kozen.e3service";
    const string ClsE3 = @"com.kozen.e3service.ScanTestReceiver";
    const string XchengAction = "com.xcheng.scanner.action.BARCODE_DECODING_BROADCAST";
    const string XchengExtra = "EXTRA_BARCODE_DECODING_DATA";
    const string XchengTypeExtra = "EXTRA_BARCODE_DECODING_SYMBOLE";
    const string ActionControlScanKey = "com.xcheng.scanner.action.ACTION_CONTROL_SCANKEY";
    const string ScanKeyCode = "extra_scankey_code";
    const string ScanKeyStatus = "extra_scankey_STATUS";
    const string ActionEnableType = "com.xcheng.scanner.action.ENABLE_SCANTYPE_BROADCAST";
    const string ActionDisableType = "com.xcheng.scanner.action.DISABLE_SCANTYPE_BROADCAST";
    const string ScanType = "scantype";

    public AtolSmartPrimeScanner(Context context)
    {
      _context = context;
      RegisterReceiver();
    }

    void RegisterReceiver()
    {
      _receiver = new CommonAtolSmartPrimeReceiver(this);
      _intentReceiver = new IntentReceiver(_receiver);
      _context.SafeRegisterReceiver(_intentReceiver, new IntentFilter(XchengAction), true);
    }

    public override bool IsTurnedOn => _isTurnedOn;

    /// <summary>
    /// The flag check means broadcasts go out only when the state really changes.
    /// </summary>
    protected override void TurnOnInternal()
    {
      if (!_isTurnedOn)
      {
        _isTurnedOn = true;
        foreach (int keyCode in _keyCodes)
        {
          SetKeyEnable(keyCode, true);
        }
      }
    }

    protected override void TurnOffInternal()
    {
      if (_isTurnedOn)
      {
        _isTurnedOn = false;
        foreach (int keyCode in _keyCodes)
        {
          SetKeyEnable(keyCode, false);
        }
      }
    }

    void SetKeyEnable(int key, bool enable)
    {
      Intent intent = new Intent(ActionControlScanKey);
      Bundle bundle = new Bundle();
      bundle.PutInt(ScanKeyCode, key);
      bundle.PutBoolean(ScanKeyStatus, enable);
      intent.PutExtras(bundle);
      SendBroadcast(intent, Pkg4710, Cls4710);
    }

    /// <summary>
    /// IncludeStoppedPackages lets the broadcast reach the target even when its package is stopped,
    /// and the explicit component limits delivery to that one receiver.
    /// </summary>
    void SendBroadcast(Intent intent, string pkg, string cls)
    {
      intent.AddFlags(ActivityFlags.IncludeStoppedPackages);
      intent.SetComponent(new ComponentName(pkg, cls));
      _context.SendBroadcast(intent);
    }

    /// <summary>
    /// Calls TurnOffInternal directly, so only the key-disable broadcasts and the flag change take
    /// effect.
    /// </summary>
    protected override void OnPause()
    {
      _savedStateTurnedOn = _isTurnedOn;
      TurnOffInternal();
    }

    protected override void OnResume()
    {
      if (_savedStateTurnedOn)
      {
        TurnOnInternal();
      }
    }

    /// <summary>
    /// Any exception from UnregisterReceiver is swallowed, so base disposal always runs.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      try
      {
        if (_receiver != null)
        {
          _receiver = null;
          _context.UnregisterReceiver(_intentReceiver);
        }
      }
      catch
      {
      }

      base.Dispose(disposing);
    }

    //переводим значение из ScanApi сканера в тип штрихкода, понимаемый платформой
    BarcodeType NativeToBarcodeType(string codeType)
    {
      if (string.IsNullOrEmpty(codeType))
      {
        return BarcodeType.None;
      }

      // Spaces and hyphens are removed after uppercasing, so "Code-128" gives "CODE128" and "EAN
      // 13+2" gives "EAN13+2".
      switch (codeType.ToUpper().Replace(" ", "").Replace("-", ""))
      {
        case @"CODE128":
          return BarcodeType.CODE128;
        case @"PDF417":
          return BarcodeType.PDF417;
        case @"EAN8":
          return BarcodeType.EAN8;
        case @"EAN13":
          return BarcodeType.EAN13;
        case @"EAN13+2":
          return BarcodeType.EAN13Plus2;
        case @"EAN13+5":
          return BarcodeType.EAN13Plus5;
        case @"EAN128":
          return BarcodeType.EAN128;
        case @"QRCODE":
          return BarcodeType.QrCode;
        case @"DATAMATRIX":
          return BarcodeType.DataMatrix;
        case @"GS1DATAMATRIX":
          return BarcodeType.GS1DataMatrix;
        case @"GS1DATABAR":
          return BarcodeType.GS1DataBar;
        default:
          return BarcodeType.None;
      }
    }

    //переводим типы штрихкодов платформы в тип сканера
    int BarcodeTypeToNative(BarcodeType barcodeType)
    {
      // CODE128 and EAN128 share one native value; unmapped types return -1.
      switch (barcodeType)
      {
        case BarcodeType.CODE128:
        case BarcodeType.EAN128:
          return 0x152;
        case BarcodeType.PDF417:
          return 15;
        case BarcodeType.EAN8:
          return 04;
        case BarcodeType.EAN13:
          return 03;
        case BarcodeType.QrCode:
          return 0x125;
        case BarcodeType.DataMatrix:
          return 0x124;
        case BarcodeType.GS1DataBar:
          return 07;
        default:
          return -1;
      }
    }

    /// <summary>
    /// Picks the enable or disable action and sends the native value in the "scantype" extra to the
    /// same component as the key broadcasts.
    /// </summary>
    void SetSymbolEnable(int symbol, bool enable)
    {
      Intent intent = new Intent(enable ? ActionEnableType : ActionDisableType);
      Bundle bundle = new Bundle();
      bundle.PutInt(ScanType, symbol);
      intent.PutExtras(bundle);
      SendBroadcast(intent, Pkg4710, Cls4710);
    }
  }
}
