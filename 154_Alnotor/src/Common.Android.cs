using Android.Content;

namespace Alnotor
{
    /// <summary>
    /// The Android forms' part of Common (MainActivity's Common, in no part, is this class): the activity in front,
    /// and whether the device is worked with arrow keys (then no soft keyboard is shown).
    /// </summary>
    public partial class Common
    {
        public static Context ActiveContext { get; set; }

        public static bool IsArrows { get; set; }

        /// <summary>Whether a list is being scrolled by the arrow keys (a touch on the list ends it).</summary>
        public static bool IsScrollingByArrows { get; set; }
    }
}
