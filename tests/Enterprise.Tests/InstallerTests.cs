using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The setup custom actions (042, 056, 091, 098, 100). Mono's installutil takes no "/name=value" parameters (it prints
    /// its usage) and leaves Installer.Context null, so the actions that read parameters are run here in its order
    /// (OnBeforeInstall, Install, OnAfterInstall, Commit) with Context.Parameters filled as "/targ=..." fills them on
    /// Windows. The uninstall action needs no parameters and runs through installutil itself.
    /// </summary>
    public class InstallerTests
    {
        static void RunInstall(Installer installer, params (string Name, string Value)[] parameters)
        {
            installer.Context = new InstallContext();
            foreach (var (name, value) in parameters)
                installer.Context.Parameters[name] = value;
            var state = new Hashtable();
            Call(installer, "OnBeforeInstall", state);
            installer.Install(state);
            Call(installer, "OnAfterInstall", state);
            installer.Commit(state);
        }

        static void Call(Installer installer, string method, IDictionary state)
        {
            try { installer.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(installer, new object[] { state }); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "installer-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void InstallCopiesStartupFoldersUnderTarget()
        {
            string targ = TempDir();
            try
            {
                Directory.CreateDirectory(Path.Combine(targ, "StartupTemplates", "Labels"));
                File.WriteAllText(Path.Combine(targ, "StartupTemplates", "Labels", "box.lbl"), "label");
                Directory.CreateDirectory(Path.Combine(targ, "StartupToPDA"));
                File.WriteAllText(Path.Combine(targ, "StartupToPDA", "terminal.cfg"), "pda");
                Directory.CreateDirectory(Path.Combine(targ, "StartupConfigs"));
                File.WriteAllText(Path.Combine(targ, "StartupConfigs", "main.xml"), "<c/>");

                RunInstall(new global::Install.Installer(), ("targ", targ));

                Assert.Equal("label", File.ReadAllText(Path.Combine(targ, "Templates", "Labels", "box.lbl")));
                Assert.Equal("pda", File.ReadAllText(Path.Combine(targ, "На терминал", "terminal.cfg")));
                Assert.Equal("<c/>", File.ReadAllText(Path.Combine(targ, "Конфигурации", "main.xml")));
            }
            finally { Directory.Delete(targ, true); }
        }

        [Fact]
        public void DriverInstallCreatesProgramDataFoldersAndCopiesClientConfig()
        {
            // The folder names are written with backslashes, which Mono maps only under MONO_IOMAP=all (as .ci/run sets).
            Assert.True(Environment.GetEnvironmentVariable("MONO_IOMAP") == "all", "run the tests with MONO_IOMAP=all");
            // Mono fixes CommonApplicationData (/usr/share), so the job runs there; the test removes only what it made.
            string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Alnotor");
            string[] dirs = { root, Path.Combine(root, "Logs"), Path.Combine(root, "Driver1C"),
                Path.Combine(root, "Driver1C", "Backup"), Path.Combine(root, "ClientInstaller") };
            string config = Path.Combine(root, "ClientInstaller", "ZalvaVik.exe.config");
            var existed = dirs.Where(Directory.Exists).ToList();
            byte[] oldConfig = File.Exists(config) ? File.ReadAllBytes(config) : null;
            string targ = TempDir();
            try
            {
                Directory.CreateDirectory(Path.Combine(targ, "Client Installer"));
                File.WriteAllText(Path.Combine(targ, "Client Installer", "ZalvaVik.exe.config"), "<configuration/>");

                RunInstall(new ZalvaVikInstaller.CommonFilesInstaller(), ("targ", targ));

                Assert.All(dirs, d => Assert.True(Directory.Exists(d), d));
                Assert.Equal("<configuration/>", File.ReadAllText(config));
            }
            finally
            {
                Directory.Delete(targ, true);
                if (oldConfig != null) File.WriteAllBytes(config, oldConfig);
                else if (File.Exists(config)) File.Delete(config);
                foreach (string d in Enumerable.Reverse(dirs))
                    if (!existed.Contains(d) && Directory.Exists(d) && !Directory.EnumerateFileSystemEntries(d).Any())
                        Directory.Delete(d);
            }
        }

        [Fact]
        public void UninstallGoesOnWhenTheDriverServiceCannotBeFound()
        {
            // Mono lists no Windows services (ServiceController.GetServices throws), so the code's own catch lets
            // the uninstall go on without stopping anything.
            var (code, output) = ProgramRunner.Run("/usr/lib/mono/4.5/installutil.exe",
                "/u \"" + Path.Combine(ProgramRunner.OutDir, "DriverWiFiInstaller.StopServices.dll") + "\"");
            Assert.Equal(0, code);
            Assert.Contains("M: OnBeforeUninstall", output);
            Assert.Contains("M: OnAfterUninstall", output);
            Assert.DoesNotContain("Can not create installer", output);
        }

        [Fact]
        public async Task VersionCheckDownloadsListAndGoesOnWhenNoNewerVersion()
        {
            int port;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using (var site = new HttpListener())
            {
                site.Prefixes.Add("http://127.0.0.1:" + port + "/");
                site.Start();
                var served = Task.Run(() =>
                {
                    var ctx = site.GetContext();
                    byte[] body = Encoding.UTF8.GetBytes(
                        "<Versions><ObjectVersion id=\"ZalvaVik2008.msi\" version=\"3.1.12.5\"/></Versions>");
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                    return ctx.Request.Url.AbsolutePath;
                });

                // The setup passes its version as "3.1.1205" (= 3.1.12.05); the site lists the same one, so no
                // message box asks to abort. A box would block, hence the time limit.
                var run = Task.Run(() => RunInstall(new global::CheckVersionInstaller.CheckVersionInstaller(),
                    ("ver", "3.1.1205"), ("versionsurl", "http://127.0.0.1:" + port + "/ru/data/versions.xml")));
                Assert.True(await Task.WhenAny(run, Task.Delay(30000)) == run, "the install stopped (message box?)");
                await run;
                // The install may go on without asking the site (its own catch): the request is awaited only so long.
                Assert.True(await Task.WhenAny(served, Task.Delay(10000)) == served, "the installer did not request the versions list");
                Assert.Equal("/ru/data/versions.xml", await served);
            }
        }

        [Fact]
        public void RfidPrintingInstallAddsItsPrintProcessorThroughTheSpooler()
        {
            // Mono has no RegAsm, so Install stops at the COM registration before this step: it is called as Install
            // calls it, through the installer's own winspool.drv declaration and its dllmap to the stand-in beside it.
            var installer = new RfidPrintingInstaller.MainInstaller();
            string spooler = Path.Combine(Path.GetDirectoryName(installer.GetType().Assembly.Location), "libwinspool.so");
            var built = new FileInfo(Path.Combine(ProgramRunner.OutDir, "libwinspool.so"));
            if (!File.Exists(spooler) || File.GetLastWriteTimeUtc(spooler) < built.LastWriteTimeUtc)
                built.CopyTo(spooler, true);
            MethodInfo register = installer.GetType().GetMethod("RegisterPrintProcessor", BindingFlags.NonPublic | BindingFlags.Instance);
            string store = TempDir();
            Environment.SetEnvironmentVariable("WINSPOOL_STORE", store);
            try
            {
                // As the spooler: the processor DLL must be in the print-processor folder first.
                Assert.False((bool)register.Invoke(installer, new object[] { "Clspprf", "Clspprf.dll" }));
                Assert.Equal(126, Marshal.GetLastWin32Error());

                Directory.CreateDirectory(Path.Combine(store, "prtprocs"));
                File.WriteAllText(Path.Combine(store, "prtprocs", "Clspprf.dll"), "");
                Assert.True((bool)register.Invoke(installer, new object[] { "Clspprf", "Clspprf.dll" }));
                Assert.Equal("Clspprf.dll", File.ReadAllText(Path.Combine(store, "Clspprf")).Trim());
            }
            finally
            {
                Environment.SetEnvironmentVariable("WINSPOOL_STORE", null);
                Directory.Delete(store, true);
            }
        }
    }
}
