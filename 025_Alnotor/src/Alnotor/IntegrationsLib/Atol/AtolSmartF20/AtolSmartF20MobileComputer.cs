/*
 * Describes the SMARTF20 device to the platform. It creates the scanner and Bluetooth interface
 * lazily on first access and releases them in Dispose. It builds the model code from a fixed model
 * name and a cached serial number.
 */
using System;
using Android;
using Android.Content;
using Android.Runtime;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Java.Lang;

namespace Alnotor.IntegrationsLib.Atol.AtolSmartF20
{
  public sealed class AtolSmartF20MobileComputer : MobileComputer
  {
    private const string HardwareModel = @"SMARTF20";

    private readonly Context _context;

    private BarcodeScanner _scanner;
    private BluetoothInterface _bluetooth;

    private string _cachedSerialNumber;

    public AtolSmartF20MobileComputer(Context context)
    {
      _context = context;
    }

    public override bool HasArrows => true;

    public override bool HasKeyboard => true;
    
    public override bool HasNumericKeyboard => true;

    /// <summary>
    /// The scanner's constructor registers its receiver and may show the first-run message, so this
    /// happens on first access here.
    /// </summary>
    public override BarcodeScanner Scanner =>
      _scanner ?? (_scanner = new AtolSmartF20BarcodeScanner(_context));

    public override BluetoothInterface Bluetooth =>
      _bluetooth ?? (_bluetooth = new BluetoothInterface());

    /// <summary>
    /// Each object is disposed in its own try, so a failing scanner doesn't stop Bluetooth
    /// disposal. The fields are nulled, so a later access creates fresh instances.
    /// </summary>
    public override void Dispose()
    {
      try
      {
        _scanner?.Dispose();
      }
      catch (System.Exception ex)
      {
        Log.Write(ex);
      }
      finally
      {
        _scanner = null;
      }

      try
      {
        _bluetooth?.Dispose();
      }
      catch (System.Exception ex)
      {
        Log.Write(ex);
      }
      finally
      {
        _bluetooth = null;
      }
    }

    protected override string GetManufacturer() => @"ATOL";

    protected override string GetModelAndCode()
    {
      try
      {
        // For example, serial "ab12" gives "SMARTF20-AB12".
        return $@"{HardwareModel}-{GetSerialNumber().ToUpperInvariant()}";
      }
      catch (System.Exception ex)
      {
        Log.Write(ex);
        return @"SMARTF20-ERRORID";
      }
    }

    /// <summary>
    /// A failed or blank lookup caches "ERRORID". Because that value is not empty, the property is
    /// never queried again.
    /// </summary>
    private string GetSerialNumber()
    {
      if (!string.IsNullOrEmpty(_cachedSerialNumber))
      {
        return _cachedSerialNumber;
      }

      try
      {
        _cachedSerialNumber = GetSerialAsSystemProperty();
      }
      catch (System.Exception ex)
      {
        Log.Write(ex);
        _cachedSerialNumber = @"ERRORID";
      }

      if (string.IsNullOrWhiteSpace(_cachedSerialNumber))
      {
        _cachedSerialNumber = @"ERRORID";
      }

      return _cachedSerialNumber;
    }
  }
}
