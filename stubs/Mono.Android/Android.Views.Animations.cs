// Stand-in for the Android.Views.Animations types of Mono.Android (Xamarin/.NET for Android) that the handheld
// client's Android forms call, and the namespaces they import. No interpolator animates here.

namespace Android.Views.Animations
{
    public class LinearInterpolator : Java.Lang.Object, Android.Animation.ITimeInterpolator
    {
    }

    public class AccelerateDecelerateInterpolator : Java.Lang.Object, Android.Animation.ITimeInterpolator
    {
    }

    /// <summary>A view animation (none runs here).</summary>
    public class Animation : Java.Lang.Object
    {
        public void Reset() { }
    }

    public static class AnimationUtils
    {
        // no animation resources are loaded: an animation that does nothing
        public static Animation LoadAnimation(Android.Content.Context context, int id) => new Animation();
    }

    public class PathInterpolator : Java.Lang.Object, Android.Animation.ITimeInterpolator
    {
        public PathInterpolator(float controlX1, float controlY1, float controlX2, float controlY2) { }
    }
}

namespace Java.Net
{
    public class InetAddress : Java.Lang.Object
    {
    }
}

namespace Android.Database
{
    public interface ICursor : Android.Runtime.IJavaObject
    {
        bool MoveToFirst();
        int GetColumnIndex(string columnName);
        string GetString(int columnIndex);
        int GetInt(int columnIndex);
    }
}

namespace Android.Views.Animations
{
    public interface IInterpolator : Android.Animation.ITimeInterpolator
    {
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction { Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6, Previous = 7 }

    public class InputMethodManager : Java.Lang.Object
    {
        // No soft keyboard here: nothing shows or hides.
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) => false;
        public bool ShowSoftInput(Android.Views.View view, ShowFlags flags) => false;
        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) { }
    }
}

namespace Android.Views
{
    public enum MeasureSpecMode { Unspecified = 0, Exactly = 1073741824, AtMost = int.MinValue }

    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
}

namespace Android.Widget
{
    public class LinearLayout : Android.Views.ViewGroup
    {
        public LinearLayout(Android.Content.Context context) : base(context) { }
        public Orientation Orientation { get; set; }

        public new class LayoutParams : Android.Views.ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public Android.Views.GravityFlags Gravity { get; set; }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public float Weight { get; set; }
        }
    }

    public class PopupWindow : Java.Lang.Object
    {
    }

    public enum Orientation { Horizontal = 0, Vertical = 1 }
}
