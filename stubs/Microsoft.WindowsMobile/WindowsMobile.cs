// Stand-in for the Windows Mobile managed libraries Microsoft.WindowsMobile.Status (SystemState: the device's state
// values) and Microsoft.WindowsMobile.Configuration (ConfigurationManager: provisioning XML): only the members 122's
// radio helpers call. These machines have no phone radio: no operator, no signal, no GPRS coverage, no state values;
// a provisioning document is applied to nothing and answered as given.
using System.Xml;

namespace Microsoft.WindowsMobile.Status
{
    public enum SystemProperty
    {
        PhoneSignalStrength,
        PhoneOperatorName,
        PhoneGprsCoverage
    }

    public static class SystemState
    {
        public static int PhoneSignalStrength { get { return 0; } }

        public static string PhoneOperatorName { get { return ""; } }

        public static bool PhoneGprsCoverage { get { return false; } }

        /// <summary>The value of a state property; null: the device has none.</summary>
        public static object GetValue(SystemProperty property)
        {
            return null;
        }
    }
}

namespace Microsoft.WindowsMobile.Configuration
{
    public static class ConfigurationManager
    {
        public static XmlDocument ProcessConfiguration(XmlDocument configDoc, bool metadata)
        {
            return configDoc;
        }
    }
}
