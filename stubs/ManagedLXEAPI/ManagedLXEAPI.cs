// Stand-in for LXE's ManagedLXEAPI (VersionInfo: the serial number; Scanner: engine and input enable, code ids,
// symbology configuration, the scan event and its data; Display): only the members the LXE drivers (103, 109) call. No
// terminal is attached to these machines, so the stand-in plays one: a test fires a read with Scanner.Last.Read, which
// raises BarcodeScan while the engine is enabled, the data led by the prefix configured for its symbology.
using System.Collections.Generic;

namespace ManagedLXEAPI
{
    public class VersionInfo
    {
        public static string SerialNumber = "";

        public string GetSerialNumber()
        {
            return SerialNumber;
        }
    }

    public class Display
    {
    }

    public class Scanner
    {
        public enum CODE_ID { None = 0, AIM = 1, Symbology = 2 }

        public struct SCAN_SYMBOLOGY
        {
            public string Name;
            public string prefix;
            public int useprefix;
            public int stripid;
        }

        public delegate void ScannerEventHandler(object sender);

        /// <summary>The scanner the driver made last.</summary>
        public static Scanner Last;

        private readonly Dictionary<string, SCAN_SYMBOLOGY> symbologies = new Dictionary<string, SCAN_SYMBOLOGY>();
        private CODE_ID codeId;
        private bool enabled;
        private string data;

        public event ScannerEventHandler BarcodeScan;

        public Scanner()
        {
            Last = this;
        }

        /// <summary>Plays a read of the engine: raised only while it is enabled.</summary>
        public bool Read(string barcode, string symbology)
        {
            SCAN_SYMBOLOGY config;
            if (!enabled || BarcodeScan == null)
                return false;
            data = symbologies.TryGetValue(symbology, out config) && config.useprefix != 0 ? config.prefix + barcode : barcode;
            BarcodeScan(this);
            return true;
        }

        public int ScannerEnable()
        {
            enabled = true;
            return 1;
        }

        public int ScannerDisable()
        {
            enabled = false;
            return 1;
        }

        public int InputEnable()
        {
            return 1;
        }

        public int InputDisable()
        {
            return 1;
        }

        public int HasIntScanner()
        {
            return 1;
        }

        public int ScannerKeysOff()
        {
            return 1;
        }

        public CODE_ID GetCodeID()
        {
            return codeId;
        }

        public bool SetCodeID(CODE_ID id)
        {
            codeId = id;
            return true;
        }

        public void SymGetConfig(ref SCAN_SYMBOLOGY symbology)
        {
            SCAN_SYMBOLOGY config;
            if (symbologies.TryGetValue(symbology.Name, out config))
                symbology = config;
        }

        public void SymSetConfig(SCAN_SYMBOLOGY symbology)
        {
            symbologies[symbology.Name] = symbology;
        }

        public string GetData(ref int length)
        {
            length = data.Length;
            return data;
        }
    }
}
