/*
 * Describes the Smart Prime device to the platform. The scanner is created in the constructor,
 * which registers its broadcast receiver right away, and Bluetooth is created lazily. The
 * manufacturer string combines Build.Manufacturer and Build.Model. The model code is the
 * ro.product.serial system property, read through reflection.
 */
using Android.Content;
using Android.Device;
using Android.OS;
using Alnotor.IntegrationsLib.Atol.AtolOS;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Java.Lang;
using System;

namespace Alnotor.IntegrationsLib.Atol.AtolSmartPrime
{
  public class AtolSmartPrimeMobileComputer : MobileComputer
  {
    AtolSmartPrimeScanner _atolSmartPrimeScanner;
    Context _context;
    BluetoothInterface _bluetooth;
    string _id;
    string _modelName;

    public AtolSmartPrimeMobileComputer(Context context)
    {
      _context = context;
      _atolSmartPrimeScanner = new AtolSmartPrimeScanner(context);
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

    public override BarcodeScanner Scanner
    {
      get { return _atolSmartPrimeScanner; }
    }

    public override bool HasArrows
    {
      get { return true; }
    }

    public override bool HasKeyboard
    {
      get { return true; }
    }

    public override bool HasNumericKeyboard
    {
      get { return true; }
    }

    protected override string GetModelAndCode()
    {
      return GetSerialNumber();
    }

    protected override string GetManufacturer()
    {
      if (_modelName == null)
      {
        // For example, Manufacturer "atol" and Model "Smart_Prime" give "ATOL-SMARTPRIME". The
        // result is cached after the first call.
        _modelName = (Build.Manufacturer + "-" + Build.Model.Replace("_", "")).ToUpper();
      }

      return _modelName;
    }

    string GetSerialNumber()
    {
      try
      {
        if (_id == null)
        {
          // Reaches android.os.SystemProperties.get(String, String) through Java reflection. The
          // method is static, so the object passed to Invoke is ignored.
          Class scanManagerClass = Class.ForName("android.os.SystemProperties");
          Java.Lang.Object invokedClass = scanManagerClass.GetMethod("get",
            Class.FromType(typeof(Java.Lang.String)),
            Class.FromType(typeof(Java.Lang.String)))
            .Invoke(scanManagerClass,
              new Java.Lang.String("ro.product.serial"),
              new Java.Lang.String(@"N/A"));
          // The default "N/A" means the property is absent, and that becomes a cached "ERRORID".
          // On an exception, "ERRORID" is returned but not cached, so the next call tries again.
          _id = @"N/A" != invokedClass.ToString() ? invokedClass.ToString().ToUpper() : @"ERRORID";
          return _id;
        }
        else
        {
          return _id;
        }
      }
      catch (System.Exception e)
      {
        Log.Write("Atol Smart Prime serial number error", e);
        return @"ERRORID";
      }
    }
  }
}
