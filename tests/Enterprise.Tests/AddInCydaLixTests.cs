using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace Enterprise.Tests
{
    public class AddInCydaLixTests
    {
        /// <summary>
        /// 1C's process for AddIn.CydaLix: a domain of its own, with 1C's configuration (the GS1 portal's address, the
        /// port that the GS1 test serves the portal on). Under Mono an add-in loaded in two domains of one process binds
        /// the add-in framework twice in the later one, so both tests run the add-in here.
        /// </summary>
        static readonly Lazy<Tuple<AppDomain, int>> OneCProcess = new Lazy<Tuple<AppDomain, int>>(() =>
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
            XDocument config = XDocument.Load(setup.ConfigurationFile);
            config.Root.Add(new XElement("appSettings", new XElement("add", new XAttribute("key", "GS1PortalUrl"), new XAttribute("value", "http://127.0.0.1:" + port + "/"))));
            setup.ConfigurationFile = Path.Combine(Path.GetTempPath(), "1cv8-" + port + ".exe.config");
            config.Save(setup.ConfigurationFile);
            return Tuple.Create(AppDomain.CreateDomain("1C", null, setup), port);
        });

        static OneC InOneC()
        {
            return (OneC)OneCProcess.Value.Item1.CreateInstanceAndUnwrap(typeof(OneC).Assembly.FullName, typeof(OneC).FullName);
        }

        /// <summary>
        /// 1C creates AddIn.CydaLix, initialises it with its connection, gives the organisation's GLN and GS1 password and
        /// asks for a GS1 export file. Without a licence for this machine the add-in refuses: no request id, the licence
        /// error in GetLastError, and the exchange service's message reaches 1C as "СообщениеОбмена" from "CydaLix".
        /// </summary>
        [Fact]
        public void GS1RequestWithoutLicenceIsRefusedAndOneCHearsWhy()
        {
            string[] seen = InOneC().RequestWithoutLicence();

            Assert.Null(seen[0]);
            Assert.StartsWith("Ошибка при проверке лицензии", seen[1]);
            Assert.StartsWith("Лицензиия не проверена, загрузка файла из ГС1 выполнена не будет.", seen[2]);
        }

        /// <summary>
        /// The GS1 portal (MarkingServer's GS1 pages, at the address of 1C's "GS1PortalUrl" setting). 1C's Test and
        /// GetCompanyName log in and read the organisation; a wrong password fails the login. The export task runs behind
        /// the licence check, which stays in force: the test starts where RequestFileForExport's worker starts, with its
        /// task. The request leaves the task Requested with the portal's file name, stored for 1C's GetRequestStatus, and
        /// 1C hears "ИзменениеСтатусаЗадачиОбмена" with "guid|Requested"; the next pass downloads the export.
        /// </summary>
        [Fact]
        public void GS1PortalLoginAndExportTaskStatusReachOneC()
        {
            OneC oneC = InOneC();
            string dir = Path.Combine(Path.GetTempPath(), "gs1-portal-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllLines(Path.Combine(dir, "organisation.txt"), new[] { "4600000000008", "secret", "Меха Север" });
            File.WriteAllText(Path.Combine(dir, "FURS-17.xlsx"), "export of 4600000000008");
            var server = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(ProgramRunner.OutDir, "MarkingServer.exe") + "\" --port "
                + OneCProcess.Value.Item2 + " --gs1 \"" + dir + "\"") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            try
            {
                Assert.StartsWith("listening ", server.StandardOutput.ReadLine());
                string guid = Guid.NewGuid().ToString();
                string[] seen = oneC.Gs1Export(guid);

                Assert.Equal(new[] { "False", "True", "Меха Север" }, seen.Take(3));
                Assert.Equal(new[] { "True", "Requested", "FURS-17" }, seen.Skip(3).Take(3));
                Assert.Equal(guid + "|Requested", seen[6]);
                Assert.Equal("Requested", seen[7]);
                Assert.Equal(new[] { "Completed", "export of 4600000000008" }, seen.Skip(8));
            }
            finally
            {
                server.StandardInput.Close();
                if (!server.WaitForExit(10000))
                    server.Kill();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// 1C's LoadAllKIZes: the add-in signs in to the fur-marking system (MarkingServer's pages, started with --kiz; 1C's
        /// machine resolves the system's address to it) with the certificate whose thumbprint it keeps, its uuid signed
        /// through CryptoPro's COM objects (the CAdESCOM stand-in, which 1C's process has loaded), and reads the codes: without
        /// a licence it keeps the first three. With a certificate the system knows no participant of, the sign-in is
        /// refused: LoadAllKIZes gives nothing and GetLastError tells why. The stocked unmarked codes load in a task
        /// (BeginLoadAllStockedUnmarkedKIZes): 1C hears its "guid|Completed" and takes them by the request id; an unknown
        /// id gives nothing. GetProductionInfo gives a registered GTIN's product, and for one the system does not know
        /// nothing, with the code's message. GetKIZTrackInfo gives a code's events; an empty code is refused, and
        /// GetLastError names the call.
        /// </summary>
        [Fact]
        public void StateSystemJobsSignInThroughCryptoPro()
        {
            // Left in the user's store afterwards: a run of these tests in another checkout may be signing with it.
            string thumbprint = Alnotor.Marcyronia.CryptoApiStandIn.TestCertificates.Register(File.ReadAllBytes(Path.Combine("Data", "kiz", "kiz-signer.pfx")), "test");
            string dir = Path.Combine(Path.GetTempPath(), "kiz-system-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var server = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(ProgramRunner.OutDir, "MarkingServer.exe") + "\" --port "
                + OneCProcess.Value.Item2 + " --kiz \"" + dir + "\"") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            try
            {
                Assert.StartsWith("listening ", server.StandardOutput.ReadLine());
                OneC oneC = InOneC();
                string[] refused = oneC.LoadKizes(thumbprint, OneCProcess.Value.Item2);
                Assert.Null(refused[0]);
                Assert.StartsWith("Ошибка при вызове LoadAllKIZes", refused[1]);
                Assert.Contains("Не получилось выполнить вход", refused[1]);

                Directory.CreateDirectory(Path.Combine(dir, thumbprint));
                File.WriteAllText(Path.Combine(dir, thumbprint, "organization.json"), "{\"inn\":\"7700000001\",\"name\":\"Меха Север\"}");
                File.WriteAllText(Path.Combine(dir, thumbprint, "cises.json"), "[" + string.Join(",",
                    Enumerable.Range(1, 4).Select(i => "{\"kiz\":\"RU-430302-AAA000000" + i + "\",\"tidsgtin\":\"E28011052000000" + i + "\"}")) + "]");
                File.WriteAllText(Path.Combine(dir, thumbprint, "production.json"), "[{\"GTIN\":\"04600000000015\",\"Name\":\"Шуба норковая\"}]");
                Assert.Equal(new[] { "3", "RU-430302-AAA0000001", "RU-430302-AAA0000002", "RU-430302-AAA0000003" }, oneC.LoadKizes(thumbprint, OneCProcess.Value.Item2));
                // The stocked unmarked codes, loaded by a task: its status event reaches 1C, which then takes them.
                File.WriteAllText(Path.Combine(dir, thumbprint, "sale.json"), "[{\"kiz\":\"RU-430302-BBB0000001\",\"ProductName\":\"Шуба\"}]");
                string[] task = oneC.UnmarkedKizesTask();
                Assert.Equal(task[0] + "|Completed", task[1]);
                Assert.Equal(new[] { "1", "RU-430302-BBB0000001", null, "По ид. nosuch не найден запрос." }, task.Skip(2));
                // GetProductionInfo, signed in the same way: a product the system registered, and one it does not know.
                Assert.Equal(new[] { "Шуба норковая", "По GTIN 04600000000099 не получена информация о товаре." },
                    oneC.ProductionInfo("04600000000015", "04600000000099"));
                // GetKIZTrackInfo: a code's events; an empty code is refused.
                File.WriteAllText(Path.Combine(dir, thumbprint, "history.json"), "{\"RU-430302-AAA0000001\":[{\"EventDate\":\"2026-11-02T10:00:00\",\"EventText\":\"Эмиссия\"},{\"EventDate\":\"2026-11-20T12:00:00\",\"EventText\":\"Ввод в оборот\"}]}");
                string[] track = oneC.TrackInfo("RU-430302-AAA0000001");
                Assert.Equal(new[] { "2", "Эмиссия", "Ввод в оборот", null }, track.Take(4));
                Assert.StartsWith("Ошибка при вызове GetKIZTrackInfo", track[4]);
                Assert.Contains("Передан пустой КИЗ.", track[4]);
            }
            finally
            {
                server.StandardInput.Close();
                if (!server.WaitForExit(10000))
                    server.Kill();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>1C's machine resolves the fur-marking system's address to the test's stand-in, as a hosts entry would.</summary>
        class ToThisMachine : IWebRequestCreate
        {
            readonly int _port;
            public ToThisMachine(int port) { _port = port; }
            public WebRequest Create(Uri uri) { return WebRequest.CreateHttp("http://127.0.0.1:" + _port + uri.PathAndQuery); }
        }

        /// <summary>1C's side of the tests, in 1C's process: what the add-in answered, in order.</summary>
        public class OneC : MarshalByRefObject
        {
            public string[] RequestWithoutLicence()
            {
                var host = new OneCHost();
                object addIn = OneCHost.CreateAddIn("AddIn.CydaLix.dll", "AddIn.CydaLix");
                ((_1C.IInitDone)addIn).Init(host);
                try
                {
                    SetProperty(addIn, "Gln", "4600000000008");
                    SetProperty(addIn, "Password", "secret");
                    var request = (string)OneCHost.Invoke(addIn, "RequestFileForExport");
                    var error = (string)OneCHost.Invoke(addIn, "GetLastError");
                    for (int i = 0; i < 50 && host.Events.Count == 0; i++) Thread.Sleep(100);
                    lock (host.Events)
                        return new[] { request, error, host.Events.Where(e => e[0] == "CydaLix" && e[1] == "СообщениеОбмена").Select(e => e[2]).FirstOrDefault() };
                }
                finally
                {
                    ((_1C.IInitDone)addIn).Done();
                }
            }

            public string[] Gs1Export(string guid)
            {
                var seen = new List<string>();
                var host = new OneCHost();
                object addIn = OneCHost.CreateAddIn("AddIn.CydaLix.dll", "AddIn.CydaLix");
                ((_1C.IInitDone)addIn).Init(host);
                try
                {
                    SetProperty(addIn, "Gln", "4600000000008");
                    SetProperty(addIn, "Password", "wrong");
                    seen.Add(OneCHost.Invoke(addIn, "Test").ToString());
                    SetProperty(addIn, "Password", "secret");
                    seen.Add(OneCHost.Invoke(addIn, "Test").ToString());
                    seen.Add((string)OneCHost.Invoke(addIn, "GetCompanyName"));

                    Assembly asm = addIn.GetType().Assembly;
                    Type serviceType = asm.GetType("CydaLix.KIZExchangeService");
                    object service = Activator.CreateInstance(serviceType);
                    serviceType.GetProperty("Gln").SetValue(service, "4600000000008");
                    serviceType.GetProperty("Password").SetValue(service, "secret");
                    Type taskType = asm.GetType("CydaLix.ExchangeTaskWithGuid");
                    object task = Activator.CreateInstance(taskType);
                    taskType.GetProperty("Guid").SetValue(task, guid);
                    SetEnum(task, "Type", "Import");
                    SetEnum(task, "ExchangeTaskType", "RequestFileFromGS1");
                    SetEnum(task, "Status", "None");
                    taskType.GetProperty("CreationTime").SetValue(task, DateTime.Now);
                    var tasks = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(taskType));
                    tasks.Add(task);
                    MethodInfo exchange = serviceType.GetMethod("Exchange", BindingFlags.Instance | BindingFlags.NonPublic);

                    seen.Add(exchange.Invoke(service, new object[] { tasks, "4600000000008", "secret" }).ToString());
                    seen.Add(taskType.GetProperty("Status").GetValue(task).ToString());
                    seen.Add((string)taskType.GetProperty("FileName").GetValue(task));
                    serviceType.GetMethod("SaveTask", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, new[] { task });
                    serviceType.GetMethod("OnExchangeTaskStatusChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, new[] { task });
                    lock (host.Events)
                        seen.Add(host.Events.Where(e => e[0] == "CydaLix" && e[1] == "ИзменениеСтатусаЗадачиОбмена").Select(e => e[2]).FirstOrDefault());
                    seen.Add((string)OneCHost.Invoke(addIn, "GetRequestStatus", guid));

                    exchange.Invoke(service, new object[] { tasks, "4600000000008", "secret" });
                    seen.Add(taskType.GetProperty("Status").GetValue(task).ToString());
                    seen.Add(File.ReadAllText((string)taskType.GetProperty("ResultFilePath").GetValue(task)));
                }
                finally
                {
                    ((_1C.IInitDone)addIn).Done();
                }
                return seen.ToArray();
            }

            /// <summary>LoadAllKIZes' codes (their count first), or nothing and GetLastError.</summary>
            public string[] LoadKizes(string thumbprint, int port)
            {
                WebRequest.RegisterPrefix("https://alpha.cibp-marcyronia.ru/", new ToThisMachine(port));
                Assert.NotNull(typeof(CAdESCOM.CPSigner));
                // The certificate the user picked once, as the add-in keeps it.
                string exchange = Directory.CreateDirectory(Path.Combine(Alnotor.Infrastructure.FolderInfo.GetPlatformDataDir(), "Gs1Exchange")).FullName;
                File.WriteAllText(Path.Combine(exchange, "certThumbPrint.txt"), thumbprint);
                return WithAddIn((host, addIn) =>
                {
                    object kizes = OneCHost.Invoke(addIn, "LoadAllKIZes");
                    return kizes == null ? new[] { null, (string)OneCHost.Invoke(addIn, "GetLastError") } : Kizes(kizes).ToArray();
                });
            }

            /// <summary>
            /// BeginLoadAllStockedUnmarkedKIZes' request id, the status event 1C hears for it, and GetLoadedUnmarkedKIZes' codes
            /// (their count first); then GetLoadedUnmarkedKIZes of a request never made, and GetLastError's message.
            /// </summary>
            public string[] UnmarkedKizesTask()
            {
                return WithAddIn((host, addIn) =>
                {
                    var guid = (string)OneCHost.Invoke(addIn, "BeginLoadAllStockedUnmarkedKIZes");
                    Func<string> status = () => { lock (host.Events) return host.Events.Where(e => e[1] == "ИзменениеСтатусаЗадачиОбмена" && e[2].StartsWith(guid)).Select(e => e[2]).FirstOrDefault(); };
                    for (int i = 0; i < 150 && status() == null; i++) Thread.Sleep(100);
                    var seen = new List<string> { guid, status() };
                    seen.AddRange(Kizes(OneCHost.Invoke(addIn, "GetLoadedUnmarkedKIZes", guid)));
                    seen.Add((string)OneCHost.Invoke(addIn, "GetLoadedUnmarkedKIZes", "nosuch"));
                    var error = (string)OneCHost.Invoke(addIn, "GetLastError");
                    seen.Add(error.Substring(error.IndexOf("По ид.")));
                    return seen.ToArray();
                });
            }

            /// <summary>GetProductionInfo's product name for a known GTIN, and GetLastError's message for an unknown one.</summary>
            public string[] ProductionInfo(string gtin, string unknownGtin)
            {
                return WithAddIn((host, addIn) =>
                {
                    string name = (string)GetProperty(OneCHost.Invoke(addIn, "GetProductionInfo", gtin), "Name");
                    Assert.Null(OneCHost.Invoke(addIn, "GetProductionInfo", unknownGtin));
                    var error = (string)OneCHost.Invoke(addIn, "GetLastError");
                    return new[] { name, error.Substring(error.IndexOf("По GTIN")) };
                });
            }

            /// <summary>GetKIZTrackInfo's events (their count first, then each one's text), then its answer for an empty code and GetLastError.</summary>
            public string[] TrackInfo(string kiz)
            {
                return WithAddIn((host, addIn) =>
                {
                    object track = OneCHost.Invoke(addIn, "GetKIZTrackInfo", kiz);
                    int count = (int)GetProperty(track, "Count");
                    var seen = new List<string> { count.ToString() };
                    seen.AddRange(Enumerable.Range(0, count).Select(i => (string)GetProperty(OneCHost.Invoke(track, "GetItemByIndex", i), "EventText")));
                    seen.Add((string)OneCHost.Invoke(addIn, "GetKIZTrackInfo", ""));
                    seen.Add((string)OneCHost.Invoke(addIn, "GetLastError"));
                    return seen.ToArray();
                });
            }

            /// <summary>1C's calls on a new AddIn.CydaLix, initialised with the organisation's GLN and password.</summary>
            static string[] WithAddIn(Func<OneCHost, object, string[]> calls)
            {
                var host = new OneCHost();
                object addIn = OneCHost.CreateAddIn("AddIn.CydaLix.dll", "AddIn.CydaLix");
                ((_1C.IInitDone)addIn).Init(host);
                try
                {
                    SetProperty(addIn, "Gln", "4600000000008");
                    SetProperty(addIn, "Password", "secret");
                    return calls(host, addIn);
                }
                finally
                {
                    ((_1C.IInitDone)addIn).Done();
                }
            }

            /// <summary>A code collection's count, then its codes, read as 1C reads them.</summary>
            static IEnumerable<string> Kizes(object kizes)
            {
                int count = (int)GetProperty(kizes, "Count");
                return new[] { count.ToString() }.Concat(Enumerable.Range(0, count).Select(i => (string)GetProperty(OneCHost.Invoke(kizes, "GetItemByIndex", i), "Kiz")));
            }

            static object GetProperty(object target, string name)
            {
                return ((IReflect)target).InvokeMember(name, BindingFlags.GetProperty, null, target, null, null, null, null);
            }

            static void SetProperty(object addIn, string name, object value)
            {
                ((IReflect)addIn).InvokeMember(name, BindingFlags.PutDispProperty, null, addIn, new[] { value }, null, null, null);
            }

            static void SetEnum(object target, string name, string value)
            {
                PropertyInfo p = target.GetType().GetProperty(name);
                p.SetValue(target, Enum.Parse(p.PropertyType, value));
            }
        }
    }
}
