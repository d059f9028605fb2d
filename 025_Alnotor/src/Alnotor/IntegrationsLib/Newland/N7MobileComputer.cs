/*
 * Describes the N7 device to the app: fixed capabilities (arrows, keyboard, numeric keyboard,
 * portrait), a BluetoothInterface created on first access, a scanner chosen by Android API level,
 * and a device id built from the model name and the serial number read from sysfs.
 */
namespace Alnotor.IntegrationsLib.Newland;

using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Java.IO;
using CompactForms;
using Warehouse.Compact;
using Warehouse.Compact.Bluetooth;

public class N7MobileComputer : MobileComputer
{
    private BluetoothInterface bluetooth;
    private Context context;

    /// <summary>
    /// Only one of these two fields is ever assigned, depending on SdkInt; the other stays null.
    /// </summary>
    private NFT10IntentScanner nft10IntentScanner;
    private N7IntentScanner n7IntentScanner;

    public N7MobileComputer(Context context) : base()
    {
        this.context = context;
        // API level 33 and above gets N7IntentScanner, and lower levels get NFT10IntentScanner.
        // Scanner repeats the same test, so it returns whichever one was built here.
        if ((int)Build.VERSION.SdkInt >= 33)
        {
            this.n7IntentScanner = new(context);
        }
        else
        {
            this.nft10IntentScanner = new(context);
        }
    }

    public override BluetoothInterface Bluetooth
    {
        get
        {
            if (this.bluetooth == null)
            {
                this.bluetooth = new BluetoothInterface();
            }

            return this.bluetooth;
        }
    }

    public override bool HasArrows => true;

    public override bool HasKeyboard => true;

    public override bool HasNumericKeyboard => true;

    public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.Portrait;

    public override Alnotor.Barcoding.BarcodeScanner Scanner
    {
        get
        {
            if ((int)Build.VERSION.SdkInt < 33)
                return nft10IntentScanner;
            else
                return n7IntentScanner;
        }
    }

    public override void Dispose()
    {
        this.context = null;
        base.Dispose();
    }

    /// <summary>
    /// Reads the sysfs file on every call, with no caching. On failure it logs, shows a message box
    /// on the stored context and returns "ERRORID".
    /// </summary>
    public string GetSerialNumber()
    {
        try
        {
            return System.IO.File.ReadAllText("/sys/bus/platform/devices/newland-misc/SN").Trim();
        }

        catch (System.Exception exc)
        {
            Log.Write("Newland serialnumber error", exc, Log.LogType.Error);
            MessageBox.Show(this.context, LR.Get("Error getting serial number. Your firmware version is below availability. Please contact support."));
            return "ERRORID";
        }
    }

    /// <summary>
    /// Example: model "nls-n7" becomes "NLS-N7" and then "N7"; serial "n7ab12" becomes "N7AB12",
    /// and since it starts with the model it becomes "AB12", giving "N7-AB12". A failed serial read
    /// gives "N7-ERRORID".
    /// </summary>
    protected override string GetModelAndCode()
    {
        var modelName = Android.OS.Build.Model.ToUpper();
        if (modelName.StartsWith("NLS-"))
            modelName = modelName.Substring(4);

        var serialNumber = GetSerialNumber().ToUpper();
        if (serialNumber.StartsWith(modelName))
            serialNumber = serialNumber.Substring(modelName.Length);

        return modelName + "-" + serialNumber;
    }
}
