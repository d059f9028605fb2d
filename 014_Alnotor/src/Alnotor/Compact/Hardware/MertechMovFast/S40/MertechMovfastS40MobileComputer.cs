/*
 * Describes the S40 handheld. It reuses the base Mertech/Movfast behaviour, reports a hardware
 * keyboard with arrows and numeric keys, and returns the manufacturer MOVFAST whatever _axiType
 * holds. It also supplies an S40-specific scanner that is created on first access.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Com.Xcheng.Pandora.Pdaosservice;
using Java.Lang;
using Android.Views;

namespace Alnotor.Compact.Hardware.MertechMovfast.S40
{
    public class MertechMovfastS40MobileComputer : MertechMovfastMobileComputer
    {
        /// <summary>
        /// These fields are separate from the base class's private fields of the same names. The
        /// base constructor runs first, so _context here is set only after it returns.
        /// </summary>
        Context _context;
        BarcodeScanner _scanner;

        public MertechMovfastS40MobileComputer(Context context) : base(context)
        {
            _context = context;

            Log.LogCat("MertechMovfastS40MobileComputer init", "MertechIntegration", Log.LogType.Debug);
        }

        public override BarcodeScanner Scanner
        {
            // Cached in this class's own field, so reading this property never creates the base
            // class's default scanner.
            get { return _scanner ?? (_scanner = new MertechMovfastS40BarcodeScanner(_context)); }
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
            get
            {
                return true;
            }
        }

        protected override string GetManufacturer()
        {
            return "MOVFAST";
        }
    }
}
