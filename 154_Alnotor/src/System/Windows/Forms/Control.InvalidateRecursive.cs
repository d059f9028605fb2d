using Android.Views;

namespace System.Windows.Forms
{
    /// <summary>
    /// The Android forms' Control's view invalidation, moved out of Control.cs (the Android build's replacement of
    /// WinForms' Control, which stays out) for the Android list's row holder, which calls it. Internal while built alone
    /// (no modifier: public with Control.cs), so that assemblies referencing WinForms and this one see WinForms' Control.
    /// </summary>
    partial class Control
    {
		public static void InvalidateRecursive(Android.Views.View view)
		{
			if (view == null) return;

			view.Invalidate();

			var viewGroup = view as ViewGroup;
			if (viewGroup == null) return;

			for (int i = 0; i < viewGroup.ChildCount; ++i)
			{
				InvalidateRecursive(viewGroup.GetChildAt(i));
			}
		}
    }
}
