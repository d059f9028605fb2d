// Stand-in for Nordic ID's MHL driver library (NordicId.MHLDriver: the terminal's drivers "Utility", "Scanner",
// "Keyboard" read and written by named values; MHLError): only the members 064's Morphic driver calls. No terminal is
// attached to these machines, so the stand-in plays a Morphic: its serial number is Serial; a scan ("Scanner.Scan")
// reads the label a test puts in Label (with its AIM symbology identifier in Aim), or times out with no label.
using System.Collections.Generic;

namespace NordicId
{
    public enum MHLError { NONE = 0, SCANNER_SCAN_TIMEOUT = 0x0402 }

    public class MHLDriver
    {
        public static string Serial = "NID0061234", Label, Aim;

        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        private readonly string driver;
        private bool open;
        private MHLError lastError;

        public MHLDriver(string driver) : this(driver, false)
        {
        }

        public MHLDriver(string driver, bool exclusive)
        {
            this.driver = driver;
            open = true;
        }

        public bool IsOpen()
        {
            return open;
        }

        public bool Close()
        {
            open = false;
            return true;
        }

        public bool SetDword(string name, int value)
        {
            values[name] = value;
            if (name != "Scanner.Scan")
                return true;
            lock (values)
            {
                if (Label == null)
                {
                    lastError = MHLError.SCANNER_SCAN_TIMEOUT;
                    return false;
                }
                values["Scanner.ScanResultString"] = Label;
                values["Scanner.ScanAIMSI"] = Aim;
                Label = null;
            }
            return true;
        }

        public bool SetBool(string name, bool value)
        {
            values[name] = value;
            return true;
        }

        public string GetString(string name)
        {
            object value;
            if (name == "HWInfo.SerialString")
                return Serial;
            return values.TryGetValue(name, out value) ? value as string : null;
        }

        public int GetLastError()
        {
            return (int)lastError;
        }

        public string GetLastErrorMessage()
        {
            return driver + ": " + lastError;
        }
    }
}
