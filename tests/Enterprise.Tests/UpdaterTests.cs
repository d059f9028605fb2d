using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The updater (047) merging the configuration an update brings with the installed one, and installing an update.
    /// </summary>
    public class UpdaterTests
    {
        /// <summary>
        /// The updater as its users start it (Program.Main), in a domain of its own with its settings (the product folder,
        /// the updates list on a loopback listener) and Mono's registry (MONO_REGISTRY_PATH: version 1.0 installed, the
        /// ActiveSync key). "Обновить" downloads the zip update 2.0 under its progress bar, which paints without visual
        /// styles, and installs it: its file reaches the product folder and the registry records 2.0.0.0.
        /// </summary>
        [Fact]
        public void ZipUpdateFromTheListReachesTheProductFolder()
        {
            string root = Path.Combine(Path.GetTempPath(), "upd-" + Guid.NewGuid().ToString("N"));
            string folder = "Product" + Guid.NewGuid().ToString("N");
            string product = Path.Combine(root, folder);
            Directory.CreateDirectory(Path.Combine(product, "Server"));
            File.WriteAllText(Path.Combine(product, "Server", "app.txt"), "1.0");
            Directory.CreateDirectory(Path.Combine(root, "package", "Server"));
            File.WriteAllText(Path.Combine(root, "package", "Server", "app.txt"), "2.0");
            new FastZip().CreateZip(Path.Combine(root, "update.zip"), Path.Combine(root, "package"), true, null);
            string registry = Path.Combine(root, "registry", "LocalMachine", "software");
            Directory.CreateDirectory(Path.Combine(registry, "microsoft", "windows", "currentversion", "app paths", "ceappmgr.exe"));
            Directory.CreateDirectory(Path.Combine(registry, "alnotor", "update", folder.ToLowerInvariant()));
            File.WriteAllText(Path.Combine(registry, "alnotor", "update", folder.ToLowerInvariant(), "values.xml"),
                "<values><value name=\"Version\" type=\"string\">1.0.0.0</value></values>");

            string url = "http://127.0.0.1:" + LicensingTests.FreePort() + "/updates/";
            File.WriteAllText(Path.Combine(root, "list.xml"), "<Updates><Update product=\"" + folder + "\" version=\"2.0.0.0\" file=\"update.zip\" url=\"" +
                url + "update.zip\"><Description>2.0</Description></Update></Updates>");
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = listener.GetContext();
                        byte[] body = File.ReadAllBytes(Path.Combine(root, Path.GetFileName(context.Request.Url.AbsolutePath)));
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception) { } // the listener closed
            }) { IsBackground = true }.Start();

            var setup = new AppDomainSetup { ApplicationBase = ProgramRunner.OutDir, ShadowCopyFiles = "false", ConfigurationFile = Path.Combine(root, "Alnotor.Update.exe.config") };
            File.WriteAllText(setup.ConfigurationFile, "<configuration><appSettings><add key=\"InstallPath\" value=\"" + product +
                "\" /><add key=\"UpdateUrl\" value=\"" + url + "list.xml\" /></appSettings></configuration>");
            string before = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
            int exitCode = Environment.ExitCode;
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));
            AppDomain domain = AppDomain.CreateDomain("updater", null, setup);
            try
            {
                var runner = (Runner)domain.CreateInstanceFromAndUnwrap(new Uri(typeof(Runner).Assembly.CodeBase).LocalPath, typeof(Runner).FullName);
                Assert.Equal("2.0.0.0", runner.Update(folder));
                Assert.Equal("2.0", File.ReadAllText(Path.Combine(product, "Server", "app.txt")));
                AppDomain.Unload(domain); // only once the updater has ended: Mono waits for a message loop that waits
            }
            finally
            {
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", before);
                Environment.ExitCode = exitCode;
                listener.Close();
                Directory.Delete(root, true);
                string downloads = Path.Combine(Alnotor.Update.Common.LocalUpdateFolder, folder);
                if (Directory.Exists(downloads))
                    Directory.Delete(downloads, true);
            }
        }

        /// <summary>Runs in the updater's domain, over out/ (the updater's assemblies and native stand-ins).</summary>
        public class Runner : MarshalByRefObject
        {
            /// <summary>
            /// The updater's exe on a thread of its own; "Обновить" once the list is read, "Закрыть" once the update is
            /// done; the installed version that the registry records (or what stopped the updater).
            /// </summary>
            public string Update(string folder)
            {
                Exception error = null;
                var main = new Thread(() =>
                {
                    try { AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Alnotor.Update.exe")); }
                    catch (Exception ex) { error = ex; }
                }) { IsBackground = true };
                main.SetApartmentState(ApartmentState.STA);
                main.Start();
                if (!Click("Обновить"))
                    return "no update offered " + error?.GetBaseException();
                if (!Click("Закрыть") || !main.Join(TimeSpan.FromSeconds(30)))
                    return "the update did not finish " + error?.GetBaseException();
                using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Alnotor\Update\" + folder))
                    return (string)key.GetValue("Version");
            }

            static bool Click(string text)
            {
                for (DateTime deadline = DateTime.Now.AddSeconds(60); DateTime.Now < deadline; Thread.Sleep(200))
                {
                    Form form = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
                    if (form == null || !form.IsHandleCreated)
                        continue;
                    // Looked up on the form's thread, which may still be adding its controls.
                    Button button = null;
                    if ((bool)form.Invoke(new Func<bool>(() => (button = (Button)form.Controls.Find("UpdateBtn", true)[0]).Enabled && button.Text == text)))
                    {
                        form.BeginInvoke(new MethodInvoker(button.PerformClick));
                        return true;
                    }
                }
                return false;
            }
        }

        [Fact]
        public void MergeConfigurationsKeepsTheInstalledElementsAndAddsOnlyMissingOnes()
        {
            string root = Path.Combine(Path.GetTempPath(), "upd-" + Guid.NewGuid().ToString("N"));
            string installed = Path.Combine(root, "Product", "Server", "Alnotor.Warehouse.Environment.xml");
            string update = Path.Combine(root, "Update", "Server", "Alnotor.Warehouse.Environment.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(installed));
            Directory.CreateDirectory(Path.GetDirectoryName(update));
            File.WriteAllText(installed, "<Environment><Settings mode=\"installed\" /><Warehouse id=\"w1\" name=\"Main\" /></Environment>");
            File.WriteAllText(update, "<Environment><Settings mode=\"update\" /><Warehouse id=\"w1\" name=\"New\" /><Warehouse id=\"w2\" name=\"Second\" /></Environment>");
            try
            {
                new Alnotor.Update.Product("Product", Path.Combine(root, "Product"), "1.0").MergeConfigurations(update);

                XElement merged = XElement.Load(installed);
                Assert.Equal("installed", merged.Elements("Settings").Single().Attribute("mode").Value);
                Assert.Equal(new[] { "Main", "Second" }, merged.Elements("Warehouse").Select(w => w.Attribute("name").Value));
            }
            finally { Directory.Delete(root, true); }
        }
    }
}
