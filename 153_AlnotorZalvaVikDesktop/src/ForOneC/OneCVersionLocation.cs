using System;

namespace Alnotor.ZalvaVik.Desktop.ForOneC
{
    /// <summary>
    /// A 1C:Enterprise 8 platform chosen for the connection: its version and executable. Written from its callers
    /// (OneCContext); GetOneCRegisteredVersion is the platform the registry registers as the COM application.
    /// </summary>
    public class OneCVersionLocation
    {
        public Version Version { get; set; }
        public string Path { get; set; }

        /// <summary>
        /// The newest platform registered as V83.Application or V82.Application (OneCInstance.LoadCurrentPlatform);
        /// 0.0 when neither is.
        /// </summary>
        public static Version GetOneCRegisteredVersion()
        {
            var platform = OneCInstance.LoadCurrentPlatform(8, 3) ?? OneCInstance.LoadCurrentPlatform(8, 2);
            return platform == null ? new Version(0, 0) : platform.Version;
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", Version, Path);
        }
    }
}
