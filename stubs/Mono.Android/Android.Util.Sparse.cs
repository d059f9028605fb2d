// Stand-in for Android.Util's sparse arrays, Android.Hardware.Camera, Android.OS.IParcelable and Org.Json.JSONObject
// of Mono.Android (Xamarin/.NET for Android), as the bindings take and return them. No Java VM or camera is
// reached here: they hold no Java value.
using Android.Runtime;

namespace Android.Util
{
    public class SparseArray : Java.Lang.Object
    {
    }

    public class SparseBooleanArray : Java.Lang.Object
    {
    }

    public class SparseIntArray : Java.Lang.Object
    {
    }

    public class SparseLongArray : Java.Lang.Object
    {
    }
}

namespace Android.Hardware
{
    public class Camera : Java.Lang.Object
    {
        public interface IPreviewCallback : IJavaObject
        {
            void OnPreviewFrame(byte[] data, Camera camera);
        }

        public class Size : Java.Lang.Object
        {
            public int Width { get; set; }
            public int Height { get; set; }
        }
    }
}

namespace Android.OS
{
    public interface IParcelable : IJavaObject
    {
    }

    [System.Flags]
    public enum ParcelableWriteFlags { None = 0, ReturnValue = 1 }
}

namespace Org.Json
{
    public class JSONObject : Java.Lang.Object
    {
    }
}
