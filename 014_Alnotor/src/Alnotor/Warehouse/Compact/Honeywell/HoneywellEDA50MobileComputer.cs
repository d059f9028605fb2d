/*
 * Describes a Honeywell handheld device to the app: the scanner and the Bluetooth interface are
 * each created on first access and then reused, and keyboard features come from one flag given at
 * construction.
 */
using System;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Warehouse.Compact.Honeywell
{
    public class HoneywellEDA50MobileComputer : MobileComputer
    {
        private HoneywellEDA50Scanner scanner;
        private Android.Content.Context context;
        private BluetoothInterface bluetooth;
        private bool _hasKeyboard;

        public HoneywellEDA50MobileComputer(Android.Content.Context context, bool hasKeyboard)
        {
            this.context = context;
            this._hasKeyboard = hasKeyboard;
        }

        protected override string GetManufacturer()
        {
            // On a CK65 model, the device's own manufacturer string is returned upper-cased in
            // place of the base value.
            if (Android.OS.Build.Model == "CK65") return Android.OS.Build.Manufacturer.ToUpper();
            return base.GetManufacturer();
        }

        public override BarcodeScanner Scanner
        {
            get
            {
                // The scanner receives the context that was stored at construction.
                if (scanner == null) scanner = new HoneywellEDA50Scanner(context);
                return scanner;
            }
        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                if (bluetooth == null) bluetooth = new BluetoothInterface();
                return bluetooth;
            }
        }

        public override bool HasKeyboard
        {
            get { return _hasKeyboard; }
        }

        /// <summary>
        /// This property and the other two keyboard properties all return the same flag, so a
        /// device with a keyboard is reported as having arrows and number keys too.
        /// </summary>
        public override bool HasArrows
        {
            get { return _hasKeyboard; }
        }

        public override bool HasNumericKeyboard
        {
            get { return _hasKeyboard; }
        }
    }
}
