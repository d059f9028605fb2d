/*
 * Describes the NFT10 device: portrait orientation, a BluetoothInterface created on first access,
 * one NFT10IntentScanner built in the constructor and always returned by Scanner, and a device id
 * made of the model name and the serial number read from sysfs.
 */
namespace Alnotor.IntegrationsLib.Newland;

using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Java.IO;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

public class NFT10MobileComputer : MobileComputer
{
    private BluetoothInterface bluetooth;
    private Context context;
    /// <summary>
    /// Serial number cache; null until the first successful read.
    /// </summary>
    private string _id;
    private NFT10IntentScanner nft10IntentScanner;


    public NFT10MobileComputer(Context context) : base()
    {
        this.context = context;
        this.nft10IntentScanner = new(context);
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

    public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.Portrait;

    public override BarcodeScanner Scanner => this.nft10IntentScanner;

    public override void Dispose()
    {
        this.context = null;
        base.Dispose();
    }

    /// <summary>
    /// Only a successful read is stored in _id. After an error, "ERRORID" is returned but not
    /// cached, so the next call reads the file again and may show the message box again.
    /// </summary>
    public string GetSerialNumber()
    {
        string result;
        try
        {
            if (this._id == null)
            {
                _id = result = System.IO.File.ReadAllText(@"/sys/bus/platform/devices/newland-misc/SN").Trim();
            }
            else
            {
                result = this._id;
            }

        }
        catch (System.Exception exc)
        {
            Log.Write("Newland serialnumber error", exc, Log.LogType.Error);
            CompactForms.MessageBox.Show(this.context, LR.Get("Error getting serial number. Your firmware version is below availability. Please contact support."));
            result = "ERRORID";
        }
        return result;
    }

    /// <summary>
    /// Example: model "NLS-NFT10" loses its "NLS-" prefix and becomes "NFT10"; serial "NFT10X9"
    /// starts with it and becomes "X9", giving "NFT10-X9". A failed read gives "NFT10-ERRORID".
    /// </summary>
    protected override string GetModelAndCode()
    {
        string text = Android.OS.Build.Model.ToUpper();
        if (text.StartsWith("NLS-"))
        {
            text = text.Substring(4);
        }

        string serialNumber = GetSerialNumber().ToUpper();
        if (serialNumber.StartsWith(text))
        {
            serialNumber = serialNumber.Substring(text.Length);
        }

        return text + "-" + serialNumber;
    }
}
