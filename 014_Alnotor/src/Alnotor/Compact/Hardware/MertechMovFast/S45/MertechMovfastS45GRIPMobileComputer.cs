/*
 * Describes the S45 GRIP handheld. It reports arrows, a keyboard and numeric keys, and creates the
 * S45 GRIP scanner on first access. The manufacturer name is chosen from the _axiType that the
 * base constructor set.
 */
using Android.Content;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Compact.Hardware.MertechMovfast.S45
{
    public class MertechMovfastS45GRIPMobileComputer : MertechMovfastMobileComputer
    {
        /// <summary>
        /// Separate from the base class's private fields; the scanner cached here is what Scanner
        /// returns.
        /// </summary>
        Context _context;
        BarcodeScanner _scanner;

        public MertechMovfastS45GRIPMobileComputer(Context context) : base(context)
        {
            _context = context;

            Log.LogCat("MertechMovfastS45GRIPMobileComputer init", "MertechIntegration", Log.LogType.Debug);
        }

        public override BarcodeScanner Scanner
        {
            get { return _scanner ?? (_scanner = new MertechMovfastS45GRIPBarcodeScanner(_context)); }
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
            // Only Old and Movfast get distinct names; Default, New and any other value all map to
            // MERTECHMOVFAST.
            switch (_axiType)
            {
                case MertechMovfastAxis.AxiType.Old:
                    return "MERTECH";
                case MertechMovfastAxis.AxiType.Movfast:
                    return "MOVFAST";
                case MertechMovfastAxis.AxiType.Default:
                    return "MERTECHMOVFAST";
                case MertechMovfastAxis.AxiType.New:
                    return "MERTECHMOVFAST";
                default:
                    return "MERTECHMOVFAST";
            }
        }
    
    }
}
