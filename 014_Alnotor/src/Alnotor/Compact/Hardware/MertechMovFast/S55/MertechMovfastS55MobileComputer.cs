/*
 * Describes the S55 handheld. It reports no hardware keyboard, arrows or numeric keys, and creates
 * the ring-capable S55 scanner on first access. It maps _axiType to a manufacturer name the same
 * way the S45 GRIP does.
 */
using Android.Content;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Hardware.MertechMovfast.S55
{
    public class MertechMovfastS55MobileComputer : MertechMovfastMobileComputer
    {
        /// <summary>
        /// Kept apart from the base class's private fields; Scanner caches its instance here.
        /// </summary>
        Context _context;
        BarcodeScanner _scanner;

        public MertechMovfastS55MobileComputer(Context context) : base(context)
        {
            _context = context;

            Log.LogCat("MertechMovfastS55MobileComputer init", "MertechIntegration", Log.LogType.Debug);
        }

        public override BarcodeScanner Scanner
        {
            get { return _scanner ?? (_scanner = new MertechMovfastS55BarcodeScanner(_context)); }
        }

        public override bool HasArrows
        {
            get { return false; }
        }

        public override bool HasKeyboard
        {
            get { return false; }
        }

        public override bool HasNumericKeyboard
        {
            get
            {
                return false;
            }
        }

        protected override string GetManufacturer()
        {
            // Old gives MERTECH, Movfast gives MOVFAST, and every other value gives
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
