using System;

namespace Alnotor
{
    /// <summary>
    /// Bitness of this process and of the operating system.
    /// </summary>
    public static class Is64Bit
    {
        public static bool Process
        {
            get { return Environment.Is64BitProcess; }
        }

        public static bool OperatingSystem
        {
            get { return Environment.Is64BitOperatingSystem; }
        }
    }
}
