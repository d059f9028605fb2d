// Stand-in for the Symbol (Motorola) EMDK for .NET of Windows CE terminals, its common part (Symbol.dll): the result
// codes, the generic device and reader data, the device selection form, the exceptions and ResourceCoordination's
// TerminalInfo. Only the members the Symbol drivers (081, 094's MK4000, 146) call. No Symbol terminal is attached to
// these machines: a test sets the terminal's model, unit id and ESN in TerminalInfo (none is set by default).
using System;

namespace Symbol
{
    public enum Results
    {
        SUCCESS = 0,
        CANCELED = unchecked((int)0xA0000008),
        E_SCN_READTIMEOUT = unchecked((int)0xA0000024),
        // The MT2000 SDK's names (146).
        SCAN_CANCELED = CANCELED,
        SCAN_NODATA = E_SCN_READTIMEOUT,
    }
}

namespace Symbol.Generic
{
    public class Device
    {
        public Device(string deviceName, string friendlyName)
        {
            DeviceName = deviceName;
            FriendlyName = friendlyName;
        }

        public string DeviceName { get; private set; }
        public string FriendlyName { get; private set; }
    }

    public class ReaderData : IDisposable
    {
        public Results Result { get; set; }
        public string Text { get; set; }

        public void Dispose()
        {
        }
    }
}

namespace Symbol.StandardForms
{
    public static class SelectDevice
    {
        /// <summary>With one device there is nothing to ask: it is taken; with none, null.</summary>
        public static Generic.Device Select(string title, Generic.Device[] devices)
        {
            return devices != null && devices.Length > 0 ? devices[0] : null;
        }
    }
}

namespace Symbol.Exceptions
{
    public class OperationFailureException : Exception
    {
        public OperationFailureException(string message) : base(message)
        {
        }
    }
}

namespace Symbol.ResourceCoordination
{
    public class TerminalInfo
    {
        /// <summary>The terminal's model id (ConfigData.TERMINAL), unit id and electronic serial number.</summary>
        public static int Terminal = -1;
        public static byte[] UnitId;
        public static string SerialNumber;

        public TerminalInfo()
        {
            if (UnitId == null)
                throw new Exceptions.OperationFailureException("RCM_GetUniqueUnitId");
            ConfigData = new ConfigData { TERMINAL = Terminal };
        }

        public byte[] UniqueUnitID { get { return (byte[])UnitId.Clone(); } }
        public string ESN { get { return SerialNumber; } }
        public ConfigData ConfigData { get; private set; }
    }

    public class ConfigData
    {
        public int TERMINAL;
        public int WLAN = 1;
    }
}
