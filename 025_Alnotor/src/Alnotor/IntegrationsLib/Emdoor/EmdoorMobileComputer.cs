/*
 * Shared base for a family of Android handhelds. Each subclass passes in its own scanner and names
 * its Model. This class returns that scanner, a fixed manufacturer string and a model-and-code
 * text, and it reports every device capability it overrides as present.
 */
using Alnotor.Warehouse.Compact;
using Alnotor.IntegrationsLib.Emdoor__Saotron_;
using Android.Content;

namespace Alnotor.IntegrationsLib.Emdoor
{
    public abstract class EmdoorMobileComputer : AndroidMobileComputer
    {
        protected Context _context;
        protected EmdoorScanner _scanner;
        protected abstract string Model { get; }

        public EmdoorMobileComputer(Context context, EmdoorScanner scanner)
        {
            _context = context;
            _scanner = scanner;
        }

        protected override string GetManufacturer()
        {
            return "Saotron";
        }

        /// <summary>
        /// Joins Model and a fixed serial text with a hyphen, so for example the result is "RT42G-"
        /// followed by that text.
        /// </summary>
        protected override string GetModelAndCode()
        {
            var serial = "#DEFAULTSERIALNEEDED#";
            return $"{Model}-{serial}";
        }

        public override BarcodeScanner Scanner => _scanner;

        public override bool HasScannerObject => true;

        public override bool IsHardwareScanner => true;

        public override bool HasArrows => true;

        public override bool HasNumericKeyboard => true;

        public override bool HasKeyboard => true;        
    }
}
