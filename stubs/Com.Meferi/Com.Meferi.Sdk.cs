// Stand-in for the Meferi devices' barcode SDK (Com.Meferi.Sdk, the vendor's Java library as bound for Xamarin; not in
// the repo): the scan manager keeps each symbology's properties as they are set (the driver reads them back); no scan
// engine stands behind it, so the scanner is never enabled, has no timeout of its own (0) and a key scan fires nothing.
using System.Collections.Generic;

namespace Com.Meferi.Sdk
{
    public class ScanManager : Java.Lang.Object
    {
        readonly Dictionary<string, string> properties = new Dictionary<string, string>();

        public bool ScanEnable => false;
        public int ScanTimeout => 0;
        public void KeyScan(bool start) { }
        public void SetSymbologyProperty(string symbology, string property, string value) => properties[symbology + "." + property] = value;
        public string GetSymbologyProperty(string symbology, string property) => properties.TryGetValue(symbology + "." + property, out var value) ? value : null;
    }
}
