using System;
using System.IO;
using System.Reflection;

namespace Alnotor.Core.Helpers
{
    /// <summary>
    /// Makes the reader SDKs' native DLLs of the process's architecture loadable before the drivers (040, 102, 106)
    /// first call them: the "x64" or "x86" folder beside the calling driver goes onto the DLL search path (PATH), once
    /// a process.
    /// </summary>
    public static class ArchitectureAutoloader
    {
        private static readonly object _sync = new object();
        private static bool _loaded;

        public static void Load()
        {
            string home = Path.GetDirectoryName(new Uri(Assembly.GetCallingAssembly().CodeBase).LocalPath);
            lock (_sync)
            {
                if (_loaded)
                    return;
                _loaded = true;
                string dir = Path.Combine(home, Environment.Is64BitProcess ? "x64" : "x86");
                if (Directory.Exists(dir))
                    Environment.SetEnvironmentVariable("PATH", dir + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            }
        }
    }
}
