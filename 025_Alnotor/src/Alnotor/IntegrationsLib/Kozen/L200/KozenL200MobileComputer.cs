/*
 * Describes the handheld to the app. It lazily creates a Bluetooth interface and one
 * KozenL200BarcodeScanner bound to the constructor's context. It reports a fixed manufacturer
 * string and rewrites the base model text so that several model spellings read as S5.
 */
using Android.Content;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.IntegrationsLib.Kozen.L200
{
    public class KozenL200MobileComputer : MobileComputer
    {
        private Context _context;
        private BluetoothInterface _bluetoothInterface;
        private BarcodeScanner _scanner;
        public override BluetoothInterface Bluetooth
        {
            get
            {
                if (_bluetoothInterface == null)
                {
                    _bluetoothInterface = new BluetoothInterface();
                }


                return _bluetoothInterface;
            }
        }

        /// <summary>
        /// The context is kept only to build the scanner on first access to Scanner.
        /// </summary>
        public KozenL200MobileComputer(Context context)
        {
            _context = context;
        }


        public override BarcodeScanner Scanner
        {
            get
            {
                // Created once and reused, so every caller shares the same receiver registration.
                if (_scanner == null)
                {
                    _scanner = new KozenL200BarcodeScanner(_context);
                }

                return _scanner;
            }
        }

        protected override string GetManufacturer()
        {
            return "MERTECH";
        }

        protected override string GetModelAndCode()
        {
            // The text is uppercased first and then each spelling is replaced ignoring case; e.g.
            // "Kozen P5 1234" becomes "KOZEN P5 1234" and then "S5 1234".
            var modelAndCode = base.GetModelAndCode().ToUpper()
                .Replace("L200", "S5", System.StringComparison.OrdinalIgnoreCase)
                .Replace("KOZEN P5", "S5", System.StringComparison.OrdinalIgnoreCase)
                .Replace("KOZENP5", "S5", System.StringComparison.OrdinalIgnoreCase);

            return modelAndCode;
        }
    }
}
