/*
 * Describes the Android device: it creates an AtolOS_BarcodeScanner for the given context and a
 * Bluetooth interface, and reports arrow keys plus full and numeric keyboards as present.
 */
using Android.Content;
using Android.OS;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.IntegrationsLib.Atol.AtolOS
{
    public class AtolOS_MobileComputer : MobileComputer
    {
        private readonly Context _context;
        private readonly BarcodeScanner _barcodeScanner;
        private readonly BluetoothInterface _bluetooth = new BluetoothInterface();

        public AtolOS_MobileComputer(Context context)
        {
            Log.Write("AtolOS_MobileComputer created", Log.LogType.Debug);
            _context = context;
            _barcodeScanner = new AtolOS_BarcodeScanner(_context);
        }

        public override BarcodeScanner Scanner => _barcodeScanner;

        public override BluetoothInterface Bluetooth => _bluetooth;

        public override bool HasArrows => true;

        public override bool HasKeyboard => true;

        public override bool HasNumericKeyboard => true;

        protected override string GetManufacturer()
        {
            return "Atol";
        }

        /// <summary>
        /// Strips dots, spaces, hyphens and underscores from the model, so "T-51 A" becomes "T51A".
        /// It then joins that with a fixed serial string, giving "T51A-#DEFAULTSERIALNEEDED#".
        /// </summary>
        protected override string GetModelAndCode()
        {
            var modelName = Build.Model
                .Replace(".", "")
                .Replace(" ", "")
                .Replace("-", "")
                .Replace("_", "");
            var serialNumber = "#DEFAULTSERIALNEEDED#";
            return modelName + "-" + serialNumber;
        }
    }
}
