// Stand-in for the Mono.Android (Xamarin/.NET for Android) widgets, drawables, USB and image types that the
// handheld client's Android forms (154's CompactForms, 140's Android views) use: called members only; nothing is
// drawn or shown here.
using System;

namespace Android.Widget
{
    public class ImageView : Android.Views.View
    {
        public ImageView(Android.Content.Context context) : base(context) { }
    }

    public class SeekBar : Android.Views.View
    {
        public interface IOnSeekBarChangeListener : Android.Runtime.IJavaObject
        {
            void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser);
            void OnStartTrackingTouch(SeekBar seekBar);
            void OnStopTrackingTouch(SeekBar seekBar);
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
    }
}

namespace Android.Util
{
    /// <summary>The display's metrics: a medium-density (160 dpi) screen here.</summary>
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = 1f;
    }
}

namespace Android.Graphics
{
    public static class BitmapFactory
    {
        // No image decoder here: a stream gives no bitmap.
        public static Bitmap DecodeStream(System.IO.Stream stream) => null;
    }
}

namespace Android.Hardware.Usb
{
    // No USB device is attached here: these only carry what the client's USB scanner types name.
    public class UsbDevice : Java.Lang.Object { }
    public class UsbInterface : Java.Lang.Object { }
    public class UsbEndpoint : Java.Lang.Object { }
}

namespace Android.Graphics
{
    public enum ImageFormatType { Unknown = 0, Nv21 = 17, Yuy2 = 20, Jpeg = 256 }

    public class ImageFormat : Java.Lang.Object
    {
        // Android's table for these formats; a compressed or unknown format has none (-1).
        public static int GetBitsPerPixel(ImageFormatType format) => format == ImageFormatType.Nv21 ? 12 : format == ImageFormatType.Yuy2 ? 16 : -1;
    }
}

namespace Android.OS
{
    public interface IParcelableCreator : Android.Runtime.IJavaObject
    {
        Java.Lang.Object CreateFromParcel(Parcel source);
        Java.Lang.Object[] NewArray(int size);
    }
}

namespace Android.Views
{
    /// <summary>A view's saved state (View.BaseSavedState), written to a parcel.</summary>
    public class AbsSavedState : Java.Lang.Object, Android.OS.IParcelable
    {
        protected AbsSavedState(Android.OS.Parcel source) { }
        protected AbsSavedState(Android.OS.IParcelable superState) { }
        public virtual void WriteToParcel(Android.OS.Parcel dest, Android.OS.ParcelableWriteFlags flags) { }
    }
}
