using System;
using System.IO;
using System.Security;
using Alnotor.Connectivity.CloudLite;
using Alnotor.Connectivity.MedusaCloud;
using Alnotor.Connectivity.MedusaCloud.Cloud.Model;
using Alnotor.Infrastructure;
using MedusaCloudServer;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The setup wizard (Alnotor.ZalvaVik.Desktop) references PresentationFramework, so, as in EafTests, its code runs in a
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

            /// <summary>The device adding page's connector check and setup, through the helper on the wizard's App.</summary>
            public string AddCloudConnector(string instanceId)
            {
                Alnotor.ZalvaVik.Desktop.App.Instance = new AppsManager().GetAppInstances(true).FindById(instanceId);
                Alnotor.ZalvaVik.Desktop.App.Connector = new Alnotor.Warehouse.StorageConnector();
                Alnotor.ZalvaVik.Desktop.App.Connector.SelectCurrentAppWithoutAuth(instanceId);
                var helper = typeof(Alnotor.ZalvaVik.Desktop.App).Assembly.GetType("Alnotor.ZalvaVik.Desktop.Products.Cloud.MSCloudLiteConnectorHelper");
                var has = helper.GetProperty("HasConnector").GetValue(null, null);
                try { helper.GetMethod("AddConnector").Invoke(null, null); return has + "|added"; }
                catch (System.Reflection.TargetInvocationException ex) { return has + "|" + ex.InnerException.Message; }
            }
        }

        /// <summary>
        /// The helper (MSCloudLiteConnectorHelper) on a database without its signed application description, which
        /// it reads to tell the MDLP cloud's connector id from the others: HasConnector answers true (its catch), so
        /// the page offers no connector, and AddConnector stops at the missing description; the book stays without
        /// one. With the Internet exchange connector put in the book and pointed at the relay stand-in, the cloud
        /// pages' calls as the helper's InvokeMethod makes them (the storage connector's InvokeRemoteMethod of
        /// "InternetExchangeConnector:method" with the InvokeArgs' XML) on the data server: the connection check
        /// registers the server and answers token@publicKey; a terminal asks for registration with that token, the
        /// device list shows it waiting, and the exchange page's registration confirms it. InvokeMethod itself cannot
        /// run under Mono: GetSettings, which every call passes, names WPF's MessageBox in its catch, and Mono
        /// compiles the whole method.
        /// </summary>
        [Fact]
        public void CloudPageCallsReachTheRelayThroughTheDataServer()
        {
            var relay = new CloudRelayServer("http://127.0.0.1:" + CassiniTests.FreePort() + "/");
            relay.Start();
            string root, url;
            AppInstanceSettings settings;
            var server = DataServerTests.StartServer(out root, out url, out settings);
            settings.Mode = AppInstanceMode.Server;
            settings.ServerSettings.DataService.Port = (ushort)new Uri(url).Port;
            AppInstanceSettings.SaveSettings(settings, Path.Combine(root, "db"));
            var instance = new AppInstance { Name = "cloud test", AppId = Apps.Driver1CWiFiProf.Id, Folder = Path.Combine(root, "db") };
            new AppsManager().AddInstance(instance);
            try
            {
                AppDomain domain = AppDomain.CreateDomain("zvdesktop", null, AppDomain.CurrentDomain.SetupInformation);
                try
                {
                    var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
                    Assert.Equal("True|No application descrition file in folder '" + instance.Folder + "'.", runner.AddCloudConnector(instance.Id));
                }
                finally
                {
                    AppDomain.Unload(domain);
                }
                var connector = new Alnotor.Warehouse.StorageConnector();
                connector.SelectCurrentAppWithoutAuth(instance.Id);
                var book = connector.GetServerEvents();
                Assert.Null(book.ConnectivityManager.Connectors.FindById("InternetExchangeConnector"));
                book.ConnectivityManager.Connectors.Add(new CloudLiteConnector { Enabled = true, ConnectionUrl = relay.Prefix });
                connector.SetServerEvents(book);
                Func<string, string, string, object> call = (method, name, value) =>
                {
                    var args = new Alnotor.Warehouse.InvokeArgs();
                    args["URL"] = relay.Prefix;
                    if (name != null)
                        args[name] = value;
                    return ((Alnotor.Warehouse.InvokeResult)connector.FromXml(connector.InvokeRemoteMethod(
                        "InternetExchangeConnector:" + method, connector.ToXml(args)))).Result;
                };

                var check = ((string)call("ПроверитьСоединение", null, null)).Split('@');
                Assert.Contains("PUBLIC KEY", check[1]);
                var terminal = new CloudService { Url = relay.Prefix, Token = check[0] };
                terminal.RegisterNewClient(new DeviceInfo { DeviceId = "tsd-1" });
                Assert.Equal("tsd-1@1", call("СписокУстройство", "SessionKey", "s-1"));
                Assert.Equal(true, call("ЗарегистрироватьУстройство", "DeviceId", "tsd-1"));
                Assert.Equal(DeviceInfo.DeviceStatus.Ready, terminal.GetClientInfo("tsd-1").Status);
            }
            finally
            {
                new AppsManager().RemoveInstance(instance.Id);
                DataServerTests.Stop(server, root);
                relay.Dispose();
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
