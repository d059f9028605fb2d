/*
 * A LinearLayout whose Visibility setter forces Gone on one specific manufacturer and model pair,
 * so there any request to show it is ignored and it takes no space; on every other device the
 * value passes through.
 */
using Android.Content;
using Android.Widget;

namespace Alnotor.CompactForms
{
    public class ManagedRelativeLayout : LinearLayout
    {
        public ManagedRelativeLayout(Context context) : base(context) { }

        public override Android.Views.ViewStates Visibility
        {
            get
            {
                return base.Visibility;
            }
            set
            {
                // Both manufacturer and model must match exactly, case included.
                if(Android.OS.Build.Manufacturer == "Motorola Solutions")
                {
                    if(Android.OS.Build.Model == "MC32N0")
                    {
                        base.Visibility = Android.Views.ViewStates.Gone;
                    }
                    else
                    {
                        base.Visibility = value;
                    }
                }
                else
                {
                    base.Visibility = value;
                }
            }
        }
    }
}
