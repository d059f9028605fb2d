// Stand-in for Android.Bluetooth of Mono.Android (Xamarin/.NET for Android): the adapter, device and GATT classes
// that the RFID bindings take and return. No Bluetooth stack is reached here.
using Android.Runtime;

namespace Android.Bluetooth
{
    public sealed class BluetoothAdapter : Java.Lang.Object
    {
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
