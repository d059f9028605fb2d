/*
 * Marks the HT730 as having arrow keys, a full keyboard and a numeric keyboard; the scanner,
 * Bluetooth and disposal come unchanged from the default Unitech computer.
 */
using Android.Content;

namespace Alnotor.IntegrationsLib.UnitechElectronics
{
    internal class HT730MobileComputer : UnitechDefaultMobileComputer
    {
        public HT730MobileComputer(Context context) : base(context)
        {
        }

        public override bool HasArrows => true;
        public override bool HasKeyboard => true;
        public override bool HasNumericKeyboard => true;
    }
}
