using System;
using System.IO;
using System.Security;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The setup wizard (ZalvaVik.Desktop) references PresentationFramework, so, as in EafTests, its code runs in a
    /// domain of its own. The 1C platform discovery reads Mono's registry (MONO_REGISTRY_PATH), made here.
    /// </summary>
    public class ZalvaVikDesktopTests
    {
        public class Runner : MarshalByRefObject
        {
            public string Run(string registry)
            {
                // The variable is the process's: the other tests' registry is put back afterwards.
                string before = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
                try
                {
                    var registered = Alnotor.ZalvaVik.Desktop.ForOneC.OneCVersionLocation.GetOneCRegisteredVersion();
                    var platform = Alnotor.ZalvaVik.Desktop.OneCInstance.LoadCurrentPlatform(8, 3);
                    var missingExe = Alnotor.ZalvaVik.Desktop.OneCInstance.LoadCurrentPlatform(8, 2);
                    return registered + "|" + platform.Path + "|" + (missingExe == null);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", before);
                }
            }
        }

        static void SetDefault(string registry, string key, string value)
        {
            string dir = Path.Combine(registry, "ClassesRoot", key.ToLowerInvariant());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "values.xml"),
                "<values>\n<value name=\"\" type=\"string\">" + SecurityElement.Escape(value) + "</value>\n</values>\n");
        }

        /// <summary>
        /// V83.Application's CLSID leads to its LocalServer32 executable, which exists: the registered platform is
        /// 8.3 at that path. V82.Application is registered too, but its executable is gone: no 8.2 platform.
        /// </summary>
        [Fact]
        public void OneCPlatformDiscoveryReadsTheRegistry()
        {
            string dir = Path.Combine(Path.GetTempPath(), "zvdesktop-" + Guid.NewGuid().ToString("N"));
            string registry = Path.Combine(dir, "registry");
            string exe = Path.Combine(dir, "1cv8", "8.3.22.1709", "bin", "1cv8.exe");
            Directory.CreateDirectory(Path.GetDirectoryName(exe));
            File.WriteAllText(exe, "");
            SetDefault(registry, "V83.Application/CLSID", "{A1B2C3D4-0000-0000-0000-000000000083}");
            SetDefault(registry, "CLSID/{A1B2C3D4-0000-0000-0000-000000000083}/LocalServer32", exe);
            SetDefault(registry, "V82.Application/CLSID", "{A1B2C3D4-0000-0000-0000-000000000082}");
            SetDefault(registry, "CLSID/{A1B2C3D4-0000-0000-0000-000000000082}/LocalServer32", Path.Combine(dir, "gone", "1cv8.exe"));
            AppDomain domain = AppDomain.CreateDomain("zvdesktop", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
                Assert.Equal("8.3|" + exe + "|True", runner.Run(registry));
            }
            finally
            {
                AppDomain.Unload(domain);
                Directory.Delete(dir, true);
            }
        }
    }
}
