/*
 * Supplies a handheld's capabilities to the MobileComputer base: portrait orientation, a Bluetooth
 * interface created on first access, and an NFT10IntentScanner built over the given context.
 * GetModelAndCode removes an NLS- prefix from the model, strips a repeated model prefix from the
 * serial, and joins the two with a hyphen.
 */
using Android.Content;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact.Bluetooth;
using System;
using System.IO;

namespace Alnotor.Warehouse.Compact.Newland
{
    public class NFT10MobileComputer : MobileComputer
    {
        BluetoothInterface bluetooth;
        Context context;
        NFT10IntentScanner nft10IntentScanner;
        /// <summary>
        /// Caches the serial. It stays null until a read succeeds, so a failed read is retried, and
        /// its message shown again, on the next call.
        /// </summary>
        string _id;

        public NFT10MobileComputer(Context context)
        {
            this.context = context;
            nft10IntentScanner = new NFT10IntentScanner(context);
        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                if (bluetooth == null)
                {
                    bluetooth = new BluetoothInterface();
                }

                return bluetooth;
            }
        }

        public override Android.Content.PM.ScreenOrientation? PreferredScreenOrientation => Android.Content.PM.ScreenOrientation.Portrait;

        public override BarcodeScanner Scanner => nft10IntentScanner;

        public override void Dispose()
        {
            context = null;

            base.Dispose();
        }

        public string GetSerialNumber()
        {
            try
            {
                if (_id == null)
                {
                    // The value is trimmed before caching, so trailing newlines from the sysfs
                    // file are dropped.
                    _id = System.IO.File.ReadAllText("/sys/bus/platform/devices/newland-misc/SN").Trim();
                }
                return _id;
            }
            catch (Exception e)
            {
                Log.Write("Newland serialnumber error", e);
                MessageBox.Show(context, LR.Get("Error getting serial number. Your firmware version is below availability. Please contact support."));
                return "ERRORID";
            }
        }

        /// <summary>
        /// For example, model NLS-AB12 with serial ab12xyz gives AB12-XYZ. A failed read gives
        /// AB12-ERRORID.
        /// </summary>
        protected override string GetModelAndCode()
        {
            string modelNumber = Android.OS.Build.Model.ToUpper();
            if (modelNumber.StartsWith("NLS-"))
                modelNumber = modelNumber.Substring(4);
            string serialNumber = GetSerialNumber().ToUpper();
            if (serialNumber.StartsWith(modelNumber))
                serialNumber = serialNumber.Substring(modelNumber.Length);
            return modelNumber + "-" + serialNumber;
        }
    }
}
