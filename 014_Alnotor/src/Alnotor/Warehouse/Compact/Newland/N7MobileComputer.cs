/*
 * Supplies a handheld's capabilities to the MobileComputer base: it reports arrow, full and
 * numeric keys and portrait orientation, creates its Bluetooth interface on first access, and
 * builds an NFT10IntentScanner over the given context. GetModelAndCode joins the device model with
 * the serial number that GetSerialNumber reads from a sysfs file.
 */
using Android.Content;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact.Bluetooth;
using System;
using System.IO;

namespace Alnotor.Warehouse.Compact.Newland
{
    public class N7MobileComputer : MobileComputer
    {
        BluetoothInterface bluetooth;
        Context context;
        NFT10IntentScanner nft10IntentScanner;

        public N7MobileComputer(Context context)
        {
            this.context = context;
            nft10IntentScanner = new NFT10IntentScanner(context);
        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                // The interface is created on the first access and the same instance is returned
                // after that.
                if (bluetooth == null)
                {
                    bluetooth = new BluetoothInterface();
                }

                return bluetooth;
            }
        }

        public override bool HasArrows => true;

        public override bool HasKeyboard => true;

        public override bool HasNumericKeyboard => true;
        public override Android.Content.PM.ScreenOrientation? PreferredScreenOrientation => Android.Content.PM.ScreenOrientation.Portrait;
        public override BarcodeScanner Scanner => nft10IntentScanner;

        public override void Dispose()
        {
            // The context is cleared before the base disposal. GetSerialNumber passes this field
            // to its message box.
            context = null;

            base.Dispose();
        }

        public string GetSerialNumber()
        {
            try
            {
                // The file is read again on every call, because the value is not cached.
                return System.IO.File.ReadAllText("/sys/bus/platform/devices/newland-misc/SN").Trim();
            }
            catch (Exception e)
            {
                Log.Write("Newland serialnumber error", e);
                // The message appears on each failed call.
                MessageBox.Show(context, LR.Get("Error getting serial number. Your firmware version is below availability. Please contact support."));
                return "ERRORID";
            }
        }

        /// <summary>
        /// For example, model NLS-AB12 becomes AB12, and serial ab12xyz becomes AB12XYZ. The AB12
        /// prefix is removed from the serial, giving AB12-XYZ. A failed read gives AB12-ERRORID.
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
