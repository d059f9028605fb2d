// Stand-in for the Mono.Android (Xamarin/.NET for Android) widgets, drawables, USB and image types that the
// handheld client's Android forms (154's CompactForms, 140's Android views) use: called members only; nothing is
// drawn or shown here.
using System;

namespace Android.Widget
{
    public class ImageView : Android.Views.View
    {
        public ImageView(Android.Content.Context context) : base(context) { }
        public Android.Graphics.Drawables.Drawable Drawable { get; private set; }
        public void SetImageDrawable(Android.Graphics.Drawables.Drawable drawable) { Drawable = drawable; }
        public void SetImageBitmap(Android.Graphics.Bitmap bm) { Drawable = new Android.Graphics.Drawables.BitmapDrawable(bm); }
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
    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Android.Graphics.Color color) { Color = color; }
        public Android.Graphics.Color Color { get; }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
    }
}

namespace Android.Util
{
    public enum DisplayMetricsDensity { Low = 120, Medium = 160, High = 240, Xhigh = 320 }

    /// <summary>The display's metrics: a medium-density (160 dpi) screen here.</summary>
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = 1f;
        // the display: 480x800 at 160 dpi
        public DisplayMetricsDensity DensityDpi { get; set; } = DisplayMetricsDensity.Medium;
        public float Xdpi { get; set; } = 160f;
        public float Ydpi { get; set; } = 160f;
        public int WidthPixels { get; set; } = 480;
        public int HeightPixels { get; set; } = 800;
        public float ScaledDensity { get; set; } = 1f;
    }
}

namespace Android.Graphics
{
    public static class BitmapFactory
    {
        // No image decoder here: a stream gives no bitmap.
        public static Bitmap DecodeStream(System.IO.Stream stream) => null;
        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id) => null;
    }
}

namespace Android.Hardware.Usb
{
    // No USB device is attached here unless the device's side attaches one (UsbManager.Attach, Detach); an attached device
    // sends the reports its side gives an endpoint (UsbEndpoint.Send), one a bulk read.
    public class UsbDevice : Java.Lang.Object
    {
        readonly UsbInterface[] interfaces;
        public UsbDevice() { }
        public UsbDevice(string productName, string serialNumber, params UsbInterface[] interfaces)
        {
            ProductName = productName;
            SerialNumber = serialNumber;
            this.interfaces = interfaces;
        }
        public string ProductName { get; }
        public string SerialNumber { get; }
        public int InterfaceCount => interfaces?.Length ?? 0;
        public UsbInterface GetInterface(int index) => interfaces[index];
        // the device's side names its maker and ids (the kiosk commutators are told by them)
        public string ManufacturerName { get; set; }
        public int ProductId { get; set; }
        public int VendorId { get; set; }
    }
    public class UsbInterface : Java.Lang.Object
    {
        readonly UsbEndpoint[] endpoints;
        public UsbInterface() { }
        public UsbInterface(params UsbEndpoint[] endpoints) { this.endpoints = endpoints; }
        public UsbEndpoint GetEndpoint(int index) => endpoints[index];
        public int EndpointCount => endpoints?.Length ?? 0;
        public string Name { get; set; }
    }
    public class UsbEndpoint : Java.Lang.Object
    {
        internal readonly System.Collections.Concurrent.BlockingCollection<byte[]> Reports = new System.Collections.Concurrent.BlockingCollection<byte[]>();
        public UsbEndpoint() { }
        public UsbEndpoint(int maxPacketSize) { MaxPacketSize = maxPacketSize; }
        public int MaxPacketSize { get; }
        /// <summary>The device's side: the device sends reports on this endpoint, one after the other.</summary>
        public void Send(params byte[][] reports)
        {
            foreach (var report in reports) Reports.Add(report);
        }
        // an endpoint's transfer type and direction, as the device's side declares them
        public int Attributes { get; set; }
        public UsbAddressing Direction { get; set; }
    }

    /// <summary>The USB service (Context.UsbService): the attached devices, each with permission granted.</summary>
    public class UsbManager : Java.Lang.Object
    {
        static readonly System.Collections.Generic.Dictionary<string, UsbDevice> devices = new System.Collections.Generic.Dictionary<string, UsbDevice>();
        /// <summary>The device's side: a device is plugged in.</summary>
        public static void Attach(UsbDevice device) => devices["/dev/bus/usb/001/" + (devices.Count + 2).ToString("000")] = device;
        /// <summary>The device's side: a device is unplugged.</summary>
        public static void Detach(UsbDevice device)
        {
            foreach (var name in new System.Collections.Generic.List<string>(devices.Keys))
                if (devices[name] == device) devices.Remove(name);
        }
        public System.Collections.Generic.IDictionary<string, UsbDevice> DeviceList => devices;
        public bool HasPermission(UsbDevice device) => true;
        public void RequestPermission(UsbDevice device, Android.App.PendingIntent pi) { }
        public UsbDeviceConnection OpenDevice(UsbDevice device) => new UsbDeviceConnection();
    }

    public class UsbDeviceConnection : Java.Lang.Object
    {
        public bool ClaimInterface(UsbInterface intf, bool force) => true;
        public void Close() { }
        /// <summary>The control request is taken: all its bytes are transferred.</summary>
        public int ControlTransfer(UsbAddressing requestType, int request, int value, int index, byte[] buffer, int length, int timeout) => length;
        /// <summary>Reads the endpoint's next report within the timeout; none: -1.</summary>
        public int BulkTransfer(UsbEndpoint endpoint, byte[] buffer, int length, int timeout)
        {
            if (!endpoint.Reports.TryTake(out byte[] report, timeout)) return -1;
            int count = System.Math.Min(length, report.Length);
            System.Array.Copy(report, buffer, count);
            return count;
        }
    }

    [System.Flags]
    public enum UsbAddressing { Out = 0, In = 128, XferInterrupt = 3 }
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
        /// <summary>The empty state a view's saved state is built on when it has no parent state.</summary>
        public static AbsSavedState EmptyState { get; } = new AbsSavedState((Android.OS.IParcelable)null);
        public virtual void WriteToParcel(Android.OS.Parcel dest, Android.OS.ParcelableWriteFlags flags) { }
    }
}
