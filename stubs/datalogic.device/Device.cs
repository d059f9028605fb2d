// Stand-in for the Datalogic SDK's datalogic.device.Device (the terminal's name, serial number and Windows image
// version): only the members the Datalogic drivers (069, 113, 133) call. No terminal is attached to these machines, so
// the stand-in plays one whose values a test sets; an empty value is one the terminal cannot give.
namespace datalogic.device
{
    public class Device
    {
        public static string Name = "Skorpio X3", SerialNumber = "S13D01234", WinImageVersion = "1.02.05";

        public bool GetName(out string name)
        {
            name = Name;
            return !string.IsNullOrEmpty(name);
        }

        public bool GetSerialNumber(out string serial)
        {
            serial = SerialNumber;
            return !string.IsNullOrEmpty(serial);
        }

        public bool GetWinImageVersion(out string version)
        {
            version = WinImageVersion;
            return !string.IsNullOrEmpty(version);
        }
    }
}
