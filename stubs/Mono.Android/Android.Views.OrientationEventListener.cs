// Stand-in for Android.Views.OrientationEventListener of Mono.Android (Xamarin/.NET for Android), as 140's
// MyOrientationEventListener derives from it. No sensors are here: it cannot detect the orientation, and nothing
// calls OnOrientationChanged but the caller itself.
using Android.Content;

namespace Android.Views
{
    public abstract class OrientationEventListener : Java.Lang.Object
    {
        protected OrientationEventListener(Context context) { }

        public virtual bool CanDetectOrientation() => false;

        public abstract void OnOrientationChanged(int orientation);
    }
}
