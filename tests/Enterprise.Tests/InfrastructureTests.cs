using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Alnotor.Infrastructure;
using Xunit;

namespace Enterprise.Tests
{
    // 014's scanner service AIDL (Alnotor.Compact.Hardware) has a root namespace App: the alias keeps this App the type.
    using App = Alnotor.Infrastructure.App;

    /// <summary>
    /// Alnotor.Infrastructure's database list as Welcome.exe and 1CBaseSelector.exe read it. The list is
    /// apps.xml in the platform's common data folder (%ProgramData%\Alnotor\Common; /usr/share/Alnotor/Common
    /// under Mono), which no setting moves: each test adds its own database to it through AppsManager and
    /// removes it again. The database folders are temporary.
    /// </summary>
    [Collection("apps.xml")]
    public class InfrastructureTests
    {
        static AppInstance AddDatabase(App app, string name)
        {
            string folder = Path.Combine(Path.GetTempPath(), "infra-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var instance = new AppInstance { Name = name, AppId = app.Id, Folder = folder };
            new AppsManager().AddInstance(instance);
            return instance;
        }

        static void RemoveDatabase(AppInstance instance)
        {
            new AppsManager().RemoveInstance(instance.Id);
            Directory.Delete(instance.Folder, true);
        }

        /// <summary>
        /// Starts the program under the test's X display, waits until it has mapped a window titled
        /// as given (or has ended), and kills it. Returns whether the window was there.
        /// </summary>
        static bool ShowsWindow(string exe, string args, string title)
        {
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(ProgramRunner.OutDir, exe) + "\" " + args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var p = Process.Start(psi))
            {
                try
                {
                    for (int i = 0; i < 60 && !p.HasExited; i++)
                    {
                        Thread.Sleep(500);
                        if (MessageBoxProgram.WindowTitles().Contains(title))
                            return true;
                    }
                    return false;
                }
                finally
                {
                    if (!p.HasExited) p.Kill();
                    p.WaitForExit(5000);
                }
            }
        }

        [Fact]
        public void WelcomeOpensTheStartPageOfTheDatabaseGivenById()
        {
            var instance = AddDatabase(Apps.Driver1CWiFiProf, "Welcome test");
            try
            {
                Assert.True(ShowsWindow("Welcome.exe", "/id \"" + instance.Id + "\"", "Начало работы"));
            }
            finally { RemoveDatabase(instance); }
        }

        [Fact]
        public void WelcomeWithAnUnknownIdShowsTheNotFoundMessage()
        {
            Assert.True(ShowsWindow("Welcome.exe", "/id " + Guid.NewGuid(), "Ошибка"));
        }

        [Fact]
        public void BaseSelectorOpensForTheDatabaseGivenById()
        {
            var instance = AddDatabase(Apps.Driver1CWiFiProf, "Selector test");
            try
            {
                Assert.True(ShowsWindow("1CBaseSelector.exe", "/id " + instance.Id, "Подключение промежуточной конфигурации: Selector test"));
            }
            finally { RemoveDatabase(instance); }
        }

        [Fact]
        public void RemovingADatabaseRemovesItsServersFirewallRules()
        {
            var instance = AddDatabase(Apps.Driver1CWiFiProf, "Firewall test");
            AppInstanceSettings.SaveSettings(AppInstanceSettings.CreateNewForLocalDB(), instance.Folder);
            var rules = new HNetCfg.FwPolicy2().Rules;
            foreach (string name in new[] { "Firewall test_Data", "Firewall test_Print", "Firewall test2_Data" })
                rules.Add(new HNetCfg.FWRule { Name = name, Grouping = "ZalvaVik", LocalPorts = "9501", Enabled = true });

            RemoveDatabase(instance);

            Assert.Equal(new[] { "Firewall test2_Data" }, rules.Cast<HNetCfg.FWRule>().Select(r => r.Name).Where(n => n.StartsWith("Firewall test")));
        }
    }
}
