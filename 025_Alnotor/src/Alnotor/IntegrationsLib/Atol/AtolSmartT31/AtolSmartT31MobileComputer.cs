/*
 * Describes the Smart T31 device, which reports no arrows or keyboards. The constructor asks for
 * the vendor SDK setup permission when needed and shows a one-time setup message. The scanner and
 * Bluetooth interface are created lazily. The model code depends on whether the device code has a
 * license, and otherwise uses the serial from DeviceInfo.
 */
using Android.Content;
using Android.Content.PM;
using Alnotor.CompactForms;
using Alnotor.IntegrationsLib.Atol.AtolOS;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.Warehouse.Compact.Preferences;
using System;
using AndroidX.Core.Content;
using AndroidX.Core.App;
using Android;
using Android.OS;
using Android.App;

namespace Alnotor.IntegrationsLib.Atol.AtolSmartT31
{
  public class AtolSmartT31MobileComputer : MobileComputer
  {
    const string MANUFACTURER_MARKETING_NAME = "ATOL";

    const string SDK_SETUP_PERMISSION = "ru.atol.os.settings.permission.SDK_SETUP";
    const int SDK_SETUP_PERMISSION_REQUEST_CODE = 7341;

    BluetoothInterface _bluetooth;
    BarcodeScanner _scanner;
    Context _context;

    public AtolSmartT31MobileComputer(Context context)
    {
      _context = context;
      // The permission request is issued before the first-run message box.
      RequestSdkSetupPermissionIfNeeded();

      // The message is shown in the constructor, and the flag is cleared right after, so it
      // appears once.
      if (PreferenceUtils.Instance.IsFirstRun)
      {
        string title = LR.Get("Warning!!!");
        MessageBox.ShowOK(LR.Get("You need to:<br/>1)Open Barcode Service<br/>2)Open Barcode types<br/>3)Click 3-dots on Code-39<br/>4)Full ASCII - enable"), title);
        PreferenceUtils.Instance.IsFirstRun = false;
      }
    }

    public override BluetoothInterface Bluetooth
    {
      get
      {
        if (_bluetooth == null)
        {
          _bluetooth = new BluetoothInterface();
        }

        return _bluetooth;
      }
    }

    public override bool HasArrows =>
      false;

    public override bool HasKeyboard =>
      false;

    public override bool HasNumericKeyboard =>
      false;

    public override BarcodeScanner Scanner
    {
      get
      {
        if (_scanner == null)
        {
          // An AtolOS_BarcodeScanner is created on first access and reused afterwards.
          _scanner = new AtolOS_BarcodeScanner(_context);
        }
        return _scanner;
      }
    }

    protected override string GetModelAndCode()
    {
      try
      {
        string serialNumber = null;
        string deviceCode = GetDeviceCode();

        // A licensed device code gives "SMARTT31-<code>". Otherwise the DeviceInfo serial gives
        // "T31-<serial>", or "T31-ERRORID" when it is empty or anything throws.
        if (AtolT31Axis.AxiHasLicense(deviceCode))
        {
          return "SMARTT31" + "-" + deviceCode;
        }
        else
        {
          var device_info = new DeviceInfo(_context);
          serialNumber = device_info.Serial;

          if (string.IsNullOrEmpty(serialNumber))
          {
            return "T31-ERRORID";
          }
          return "T31" + "-" + serialNumber;
        }
      }
      catch (Exception e)
      {
        Log.Write(e);
        return "T31-ERRORID";
      }
    }

    private void RequestSdkSetupPermissionIfNeeded()
    {
      try
      {
        // Runtime permission requests apply only from API 23 (M).
        if (Build.VERSION.SdkInt < BuildVersionCodes.M)
        {
          return;
        }

        if (ContextCompat.CheckSelfPermission(_context, SDK_SETUP_PERMISSION) == Permission.Granted)
        {
          return;
        }

        // RequestPermissions needs an Activity, so a non-activity context skips the request.
        var activity = _context as Activity;
        if (activity == null)
        {
          return;
        }

        // The outcome goes to the activity's permission callback with request code 7341; nothing
        // here waits for it.
        ActivityCompat.RequestPermissions(activity, new[] { SDK_SETUP_PERMISSION }, SDK_SETUP_PERMISSION_REQUEST_CODE);
      }
      catch (Exception ex)
      {
        Log.Write(ex);
      }
    }

    protected override string GetManufacturer()
    {
      return MANUFACTURER_MARKETING_NAME;
    }
  }
}
