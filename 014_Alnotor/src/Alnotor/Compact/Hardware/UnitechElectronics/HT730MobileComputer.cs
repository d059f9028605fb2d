/*
 * Describes the HT730 handheld as having arrow keys, a full keyboard and a numeric keypad, with
 * the rest inherited from the default Unitech computer.
 */
using Android.Content;

namespace Alnotor.Compact.Hardware.UnitechElectronics
{
    class HT730MobileComputer : UnitechDefaultMobileComputer
    {
        public override bool HasArrows => true;

        public override bool HasKeyboard => true;

        public override bool HasNumericKeyboard => true;

        public HT730MobileComputer(Context context) : base(context)
        {
        }
    }
}
