// Stand-in for the Meferi devices' barcode SDK (Com.Meferi.Sdk, the vendor's Java library as bound for Xamarin; not in
// the repo): the scan manager keeps each symbology's properties, the scanner's enabled state, its result output mode and
// its numbered parameters as they are set (the driver reads them back); no scan engine stands behind it (no engine info),
// so it has no timeout of its own (0) and a key scan fires nothing: a read is the system's scan broadcast;
// the device manager's id is the device's serial number as Android gives it (Build.Serial).
using System.Collections.Generic;

namespace Com.Meferi.Sdk
{
    public class ScanManager : Java.Lang.Object
    {
        readonly Dictionary<string, string> properties = new Dictionary<string, string>();

        readonly Dictionary<int, int> parameters = new Dictionary<int, int>();

        public bool ScanEnable { get; set; }
        public int ScanTimeout => 0;
        public void KeyScan(bool start) { }
        public void SetSymbologyProperty(string symbology, string property, string value) => properties[symbology + "." + property] = value;
        public string GetSymbologyProperty(string symbology, string property) => properties.TryGetValue(symbology + "." + property, out var value) ? value : null;
        public string ScanEngineInfo => null;
        public int ScanResultOutputMode { get; set; }
        public void SetParameterInt(int parameter, int value) => parameters[parameter] = value;
    }

    public class DeviceManager : Java.Lang.Object
    {
        public string DeviceId => Android.OS.Build.Serial;
    }
}
