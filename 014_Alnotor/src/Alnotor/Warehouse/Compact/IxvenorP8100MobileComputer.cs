/*
 * Ixvenor mobile computer variant whose only change is a landscape preferred screen orientation.
 */
using Android.Content.PM;
using Alnotor.Compact.Hardware.Ixvenor;

namespace Alnotor.Warehouse.Compact
{
    public class IxvenorP8100MobileComputer : IxvenorMobileComputer
    {
        public override ScreenOrientation? PreferredScreenOrientation
        {
            get { return ScreenOrientation.Landscape; }
        }
    }
}
