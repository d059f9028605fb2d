/*
 * Describes an Android handheld to the shared mobile computer model. It reports arrow, full and
 * numeric keyboards as present, returns a scanner created in the constructor, and creates the
 * Bluetooth interface on first request. Identity strings come from Android build data and a system
 * property, and are cached in fields once computed.
 */
using Android.Content;
using Android.OS;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Compact.Hardware.Atol.AtolSmartPrime;

public class AtolSmartPrimeMobileComputer : Alnotor.Warehouse.Compact.MobileComputer
{
    AtolSmartPrimeScanner _atolSmartPrimeScanner;
    private Context _context;
    BluetoothInterface? _bluetooth;
    private string _id;
    private string _modelName;

    public AtolSmartPrimeMobileComputer(Context context)
    {
        _context = context;
        _atolSmartPrimeScanner = new AtolSmartPrimeScanner(context);
    }

    /// <summary>
    /// Creates the Bluetooth interface on first access and returns that same instance on later
    /// calls.
    /// </summary>
    public override BluetoothInterface Bluetooth
    {
        get
        {
            if (_bluetooth == null)
                _bluetooth = new BluetoothInterface();
            return _bluetooth;
        }
    }

    public override BarcodeScanner Scanner
    {
        get
        {
            return _atolSmartPrimeScanner;
        }
    }

    public override bool HasArrows
    {
        get
        {
            return true;
        }
    }

    public override bool HasKeyboard
    {
        get
        {
            return true;
        }
    }

    public override bool HasNumericKeyboard
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// The model-and-code value is the serial number, so it shares the caching and the ERRORID
    /// fallback of GetSerialNumber.
    /// </summary>
    protected override string GetModelAndCode()
    {
        return GetSerialNumber();
    }

    protected override string GetManufacturer()
    {
        // Underscores are removed from the model only, then the whole string is upper-cased; for
        // example "Atol" and "Smart_Prime" give "ATOL-SMARTPRIME".
        if (_modelName == null)
            _modelName = (Build.Manufacturer + "-" + Build.Model.Replace("_", "")).ToUpper();
        return _modelName;
    }
    private string GetSerialNumber()
    {
        try
        {
            if (_id == null)
            {

                // Calls android.os.SystemProperties.get(key, default) through Java reflection for
                // ro.product.serial, with "N/A" returned when the property is absent.
                Java.Lang.Class clazz = Java.Lang.Class.ForName("android.os.SystemProperties");
                Java.Lang.Object serialNumberObj = clazz.GetMethod("get",
                    new Java.Lang.Class[] { Java.Lang.Class.FromType(typeof(Java.Lang.String)), Java.Lang.Class.FromType(typeof(Java.Lang.String)) })
                    .Invoke(clazz, new Java.Lang.Object[] { new Java.Lang.String("ro.product.serial"), new Java.Lang.String("N/A") });
                // An absent property becomes "ERRORID". Any other value is upper-cased and cached,
                // so the reflection runs only once.
                _id = serialNumberObj.ToString() != "N/A" ? serialNumberObj.ToString().ToUpper() : "ERRORID";
                return _id;
            }
            else
            {
                return _id;
            }
        }
        catch (System.Exception ex)
        {
            // A failure returns ERRORID without caching it, so the next call tries the reflection
            // again.
            Log.Write("Atol Smart Prime serial number error", ex, Log.LogType.Error);
            return "ERRORID";
        }
    }
}
