/*
 * Acts as a scanner with no hardware. It keeps only a flag that TurnOn and TurnOff toggle, so
 * IsTurnedOn reports the last call, and every other member keeps the base defaults.
 */
using Android.Content;

namespace Alnotor.Barcoding.Remote
{
    public class RemoteNullBarcodeScanner : RemoteBarcodeScannerBase
    {
        public RemoteNullBarcodeScanner(Context context) : base(context)
        {
        }

        private bool _isTurnedOn = false;
        public override bool IsTurnedOn
        {
            get { return _isTurnedOn; }
        }

        public override void TurnOn()
        {
            _isTurnedOn = true;
        }

        public override void TurnOff()
        {
            _isTurnedOn = false;
        }
    }
}
