// Stand-in for the Jalrilor devices' HDMS SDK (Com.Hyatta.Hdms, the vendor's Java library as bound for Xamarin; not
// in the repo): the manager hands out the scanner and device-control modules; the scanner keeps its parameters (the
// driver reads them back); no scan engine or device stands behind them, so its other settings go nowhere (the device
// serial is empty).
using System.Collections.Generic;

namespace Com.Hyatta.Hdms
{
    public sealed class HDMSManager : Java.Lang.Object
    {
        public enum MODULE_TYPE
        {
            Scanner,
            DeviceControl,
        }

        public static HDMSManager Instance { get; } = new HDMSManager();

        readonly Scanner.ScanManager scanner = new Scanner.ScanManager();
        readonly Device.DeviceControlManager deviceControl = new Device.DeviceControlManager();

        public Java.Lang.Object GetModuleManager(MODULE_TYPE type) => type == MODULE_TYPE.Scanner ? (Java.Lang.Object)scanner : deviceControl;
    }
}

namespace Com.Hyatta.Hdms.Configuration
{
    /// <summary>The scanner parameters' keys (its public static string fields); none is named here.</summary>
    public static class ScannerConstantParamKey
    {
    }
}

namespace Com.Hyatta.Hdms.Device
{
    public sealed class DeviceControlManager : Java.Lang.Object
    {
        public string DeviceSN => string.Empty;
    }
}

namespace Com.Hyatta.Hdms.Scanner
{
    public sealed class ScanManager : Java.Lang.Object
    {
        public enum DecodeMode
        {
            HYATTA_ENGINE,
            SINGLE_TODSPLAY,
        }

        readonly Dictionary<string, string> parameters = new Dictionary<string, string>();

        public bool Open() => true;
        public bool Close() => true;
        public void StartDecode() { }
        public void StopDecode() { }
        public void SetDecodeMode(DecodeMode mode) { }
        public void BarcodePrefix(string prefix) { }
        public void DecodeVibration(bool on) { }
        public void DecodeSound(int sound) { }
        public void BroadcastSetting(string action, string extra) { }

        public void SetParameterInt(string key, int value) => parameters[key] = value.ToString();
        public void SetParameterString(string key, string value) => parameters[key] = value;
        public int GetParameterInt(string key, int defValue) => parameters.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defValue;

        /// <summary>Whether the device's scan key is taken from the engine: no key is here.</summary>
        public void DisableScanKey(bool disable) { }
    }
}
