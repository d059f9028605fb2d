/*
 * RS30 computer variant whose Scanner property lazily creates a CipherLabRS50Scanner from the
 * inherited context and stores it in the inherited scanner field.
 */
using Alnotor.Warehouse.Compact;
using Android.Content;

namespace Alnotor.Compact.Core.CipherLab.RS30
{
    public class CipherLabRS50MobileComputer : CipherLabRS30MobileComputer
    {
        public CipherLabRS50MobileComputer(Context context) : base(context) { }

        public override BarcodeScanner Scanner
        {
            get
            {
                if (this.scanner == null)
                    this.scanner = new CipherLabRS50Scanner(this.context);
                return this.scanner;
            }
        }

    }
}
