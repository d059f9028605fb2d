/*
 * Keeps the CSI model-based keyboard and scanner setup, but reports the fixed manufacturer "DVS"
 * and a constant model-code string instead.
 */
using Android.Content;

namespace Alnotor.Compact.Hardware.CSI.MobileOne
{
    public class MobyOneBaseAndNeoCL40_MobileComputer : DefaultSCIMobileComputer
    {
        public MobyOneBaseAndNeoCL40_MobileComputer(Context context) : base(context)
        {
        }

        protected override string GetManufacturer()
        {
            return "DVS";
        }

        protected override string GetModelAndCode()
        {
            return "INT10-#DEFAULTSERIALNEEDED#";
        }
    }
}
