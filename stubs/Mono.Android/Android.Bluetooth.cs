// Stand-in for Android.Bluetooth of Mono.Android (Xamarin/.NET for Android): the adapter, device and GATT classes
// that the RFID bindings take and return. No Bluetooth stack is reached here.
using Android.Runtime;

namespace Android.Bluetooth
{
    public sealed class BluetoothAdapter : Java.Lang.Object
    {
        public const string ActionRequestEnable = "android.bluetooth.adapter.action.REQUEST_ENABLE";
        public bool IsEnabled { get; private set; }
        public bool Enable() { IsEnabled = true; return true; }
        public interface ILeScanCallback : IJavaObject
        {
        }
    }

    public sealed class BluetoothDevice : Java.Lang.Object
    {
    }

    public class BluetoothGattCharacteristic : Java.Lang.Object
    {
    }

    public class BluetoothGattDescriptor : Java.Lang.Object
    {
    }

    public class BluetoothGattService : Java.Lang.Object
    {
    }

    public sealed class BluetoothManager : Java.Lang.Object
    {
    }
}

namespace Android.Bluetooth
{
    /// <summary>An RFCOMM socket: its streams (no Bluetooth stack here: nothing connects one).</summary>
    public sealed class BluetoothSocket : Java.Lang.Object
    {
        public System.IO.Stream InputStream { get; }
        public System.IO.Stream OutputStream { get; }
        public bool IsConnected => false;
        public void Close() { }
    }
}

namespace Android.Bluetooth.LE
{
    /// <summary>A Bluetooth LE scan's callback (no scan runs here).</summary>
    public abstract class ScanCallback : Java.Lang.Object
    {
    }
}
