using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Alnotor.Infrastructure;
using Xunit;

namespace Enterprise.Tests
{
    // The data server's job (070 hosting 114's data web application): `Alnotor.ZalvaVik.Server.exe /debug` serves
    // /Zalvavik/DataStorage.asmx; until the host hands it a database (InitializeService) the service refuses calls;
    // then, through the Alnotor.Infrastructure client, CheckConnection answers, GetEnvironment gives the configuration's
    // document types, an uploaded document is read back, and with password sign-in on a wrong password is refused
    // and a user of a group the administrator set signs in and is let through by the group's role.
    public class DataServerTests
    {
        internal const string Soap = "<?xml version=\"1.0\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>{0}</soap:Body></soap:Envelope>";

        // Starts a copy of out/DataServer with `/debug` on a free port over a database (Server/ with a configuration of
        // one document type, its settings as configure leaves them, and the given files, named from the database folder: a
        // text, or a file of that path copied),
        // waits for its page and initializes the service with the database.
        internal static Process StartServer(out string root, out string url, out AppInstanceSettings settings, Action<AppInstanceSettings> configure = null, params string[] files)
        {
            ClientDomain.SendBodiesAtOnce();
            root = Path.Combine(Path.GetTempPath(), "dataserver-" + Guid.NewGuid().ToString("N"));
            string source = Path.Combine(ProgramRunner.OutDir, "DataServer");
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(root + file.Substring(source.Length)));
                File.Copy(file, root + file.Substring(source.Length));
            }
            int port = CassiniTests.FreePort();
            File.WriteAllText(Path.Combine(root, "Alnotor.ZalvaVik.Server.exe.config"),
                "<?xml version=\"1.0\"?><configuration><appSettings><add key=\"serverPort\" value=\"" + port + "\"/></appSettings></configuration>");
            string database = Path.Combine(root, "db");
            Directory.CreateDirectory(Path.Combine(database, "Server"));
            for (int i = 0; i < files.Length; i += 2)
            {
                string file = Path.Combine(database, files[i]);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                if (File.Exists(files[i + 1])) File.Copy(files[i + 1], file); else File.WriteAllText(file, files[i + 1]);
            }
            if (Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader == null)
                Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader = new Alnotor.DataCollection.Xml.XmlSerializationReader(Path.GetTempPath());
            settings = AppInstanceSettings.CreateNewForLocalDB();
            configure?.Invoke(settings);
            AppInstanceSettings.SaveSettings(settings, database);
            var configuration = new Alnotor.Warehouse.Environment();
            configuration.DocumentTypes.Add(new Alnotor.Warehouse.DocumentType { Name = "Приход" });
            Alnotor.Warehouse.Environment.PersistToDirectory(configuration, Path.Combine(database, "Server"));

            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(root, "Alnotor.ZalvaVik.Server.exe") + "\" /debug")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = root,
            };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            // ASP.NET runs the bin folder's assemblies from shadow copies, beside which Mono looks for their native
            // libraries: the SQLite engine (bin/SQLite.Interop.dll) is found through the library path.
            psi.EnvironmentVariables["LD_LIBRARY_PATH"] = Path.Combine(root, "bin");
            var server = Process.Start(psi);
            ProgramRunner.Drain(server);
            string baseUrl = "http://127.0.0.1:" + port + "/Zalvavik/";
            url = baseUrl + "DataStorage.asmx";
            string info = null;
            for (int i = 0; i < 60 && info == null; i++)
            {
                try { info = CassiniTests.Send(baseUrl, null, null); }
                catch (WebException) { Thread.Sleep(500); }
            }
            Assert.Contains("Сервер Драйвер 1С ПРОФ", info);

            var client = new Alnotor.DataStorage { Url = url, Proxy = null };
            var refused = Assert.ThrowsAny<Exception>(() => client.CheckConnection(null));
            Assert.Contains("InitializeService", refused.Message);

            var instance = new AppInstance { Id = Guid.NewGuid().ToString(), Name = "test", Folder = database };
            string answer = CassiniTests.Send(url, string.Format(Soap,
                "<InitializeService xmlns=\"http://alnotor.ru/EasyWarehouse\"><strAppInstance>" +
                System.Security.SecurityElement.Escape(instance.Serialize()) + "</strAppInstance></InitializeService>"),
                "\"http://alnotor.ru/EasyWarehouse/InitializeService\"");
            Assert.Contains("InitializeServiceResponse", answer);
            return server;
        }

        internal static void Stop(Process server, string root)
        {
            server.Kill();
            server.WaitForExit(10000);
            try { Directory.Delete(root, true); } catch { }
        }

        [Fact]
        public void DebugServesDataStorageWhichAnswersOnceInitialized()
        {
            string root, url;
            AppInstanceSettings settings;
            var server = StartServer(out root, out url, out settings);
            string database = Path.Combine(root, "db");
            try
            {
                var client = new Alnotor.DataStorage { Url = url, Proxy = null };
                Assert.True(client.CheckConnection(null));
                Assert.Contains("Приход", client.GetEnvironment(null));
                Assert.Null(client.Authenticate("Кладовщик", "2718", null, null, false));

                var documents = new Alnotor.Warehouse.DocumentCollection();
                documents.Add(new Alnotor.Warehouse.Document { Id = "doc-1", Name = "Поступление 1", DocumentTypeName = "Приход", WarehouseId = "1" });
                client.SetDocuments(Alnotor.Warehouse.WarehouseModel.Serializer.Serialize(documents));
                Assert.Contains("Поступление 1", client.GetDocumentById("doc-1"));

                // The administrator gives the database a group (SetAuthorization, the Authorization book written by
                // type) and a user of it, and turns on password sign-in: a terminal's client that signs in with a wrong
                // password takes the refusal path (401, which its authentication records); with the right one it gets
                // its token (TokenMS) and the group's role lets GetEnvironment through.
                var group = new Alnotor.Warehouse.UserGroup { Id = "operators", Name = "operators", Role = Alnotor.Security.RoleUserGroup.Operator };
                Alnotor.Warehouse.Authorization.Groups.Add(group);
                string authorization;
                try { authorization = Alnotor.Warehouse.WarehouseModel.Serializer.Serialize(typeof(Alnotor.Warehouse.Authorization)); }
                finally { Alnotor.Warehouse.Authorization.Groups.Remove(group); }
                Assert.Contains("SetAuthorizationResponse", CassiniTests.Send(client.Url, string.Format(Soap,
                    "<SetAuthorization xmlns=\"http://alnotor.ru/EasyWarehouse\"><xml>" +
                    System.Security.SecurityElement.Escape(authorization) + "</xml></SetAuthorization>"),
                    "\"http://alnotor.ru/EasyWarehouse/SetAuthorization\""));
                var users = new Alnotor.Warehouse.UserCollection();
                users.Add(new Alnotor.Warehouse.User { Name = "Кладовщик", Password = "2718", GroupId = "operators" });
                Assert.Contains("SetUsersResponse", CassiniTests.Send(client.Url, string.Format(Soap,
                    "<SetUsers xmlns=\"http://alnotor.ru/EasyWarehouse\"><usersXml>" +
                    System.Security.SecurityElement.Escape(Alnotor.Warehouse.WarehouseModel.Serializer.Serialize(users)) + "</usersXml></SetUsers>"),
                    "\"http://alnotor.ru/EasyWarehouse/SetUsers\""));
                settings.ServerSettings.DataService.PasswordAuth = true;
                AppInstanceSettings.SaveSettings(settings, database);

                var stranger = new Alnotor.DataStorage { Url = client.Url, Proxy = null };
                stranger.ClientAuth = Alnotor.Security.DefaultClientAuthenticate.CreateAuthIfNeed(null, client.Url, () => new Alnotor.Security.TokenSource(), null);
                stranger.ClientAuth.SetCredentials("Кладовщик", "1234");
                Assert.ThrowsAny<Exception>(() => stranger.GetEnvironment(null));
                Assert.True(stranger.ClientAuth.UnauthorizedLastTime);

                var storekeeper = new Alnotor.DataStorage { Url = client.Url, Proxy = null };
                storekeeper.ClientAuth = Alnotor.Security.DefaultClientAuthenticate.CreateAuthIfNeed(null, client.Url, () => new Alnotor.Security.TokenSource(), null);
                storekeeper.ClientAuth.SetCredentials("Кладовщик", "2718");
                Assert.Contains("Приход", storekeeper.GetEnvironment(null));
                Assert.False(storekeeper.ClientAuth.UnauthorizedLastTime);
                // Authenticate (the 1C connector's Login) answers the token the user signed in with; a client that
                // carries only that token (the connector's LoginByToken) is let through.
                string token = storekeeper.Authenticate("Кладовщик", "2718", null, null, false);
                var byToken = new Alnotor.DataStorage { Url = client.Url, Proxy = null };
                byToken.ClientAuth = Alnotor.Security.DefaultClientAuthenticate.CreateAuthIfNeed(null, client.Url, () => new Alnotor.Security.TokenSource(), null);
                byToken.ClientAuth.SetToken("Кладовщик", token);
                Assert.Contains("Приход", byToken.GetEnvironment(null));

                // A terminal behind a proxy (X-Forwarded-For) that keeps giving a wrong password is banned after ten
                // refusals: its address joins the black list and even the right password is refused from it.
                Func<string, string, string> signIn = (address, password) =>
                {
                    var auth = Alnotor.Security.DefaultClientAuthenticate.CreateAuthIfNeed(null, client.Url, () => new Alnotor.Security.TokenSource(), null);
                    auth.SetCredentials("Кладовщик", password);
                    return CassiniTests.Send(client.Url, string.Format(Soap, "<GetEnvironment xmlns=\"http://alnotor.ru/EasyWarehouse\"/>"),
                        "\"http://alnotor.ru/EasyWarehouse/GetEnvironment\"", r => { r.Headers["X-Forwarded-For"] = address; auth.Request(r); });
                };
                for (int i = 0; i < 11; i++)
                    Assert.StartsWith("Unauthorized", signIn("10.9.9.9", "1234"));
                Assert.StartsWith("Forbidden", signIn("10.9.9.9", "1234"));
                Assert.StartsWith("Forbidden", signIn("10.9.9.9", "2718"));
                Assert.Contains("Приход", signIn("10.9.9.8", "2718"));
            }
            finally
            {
                Stop(server, root);
            }
        }

        // A change of user drops the tokens the previous user signed in with: the next request carries the new login and
        // password (Basic), not the previous user's refresh token.
        [Fact]
        public void ChangedCredentialsSignInWithTheNewUserNotThePreviousRefreshToken()
        {
            var auth = new Alnotor.Security.DefaultClientAuthenticate("http://localhost/Zalvavik/DataStorage.asmx") { TokenSource = new Alnotor.Security.TokenSource() };
            auth.SetCredentials("Кладовщик", "2718");
            auth.TokenSource.SetToken("Кладовщик", "access", "refresh", false);
            auth.SetCredentials("Приёмщик", "1234");
            var request = WebRequest.Create("http://localhost/Zalvavik/DataStorage.asmx");
            auth.Request(request);
            Assert.Equal("Basic Приёмщик:1234", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(request.Headers["Authorization"])));
        }

        // The IP black list (Server/blacklist.dat of the database's data folder, db/Server): a request from a listed address, as the proxy in
        // front of the server names it, is refused with 403 whatever it asks; other addresses are served.
        [Fact]
        public void BlackListedAddressIsRefused()
        {
            string root, url;
            AppInstanceSettings settings;
            var server = StartServer(out root, out url, out settings, null, "Server/Server/blacklist.dat", "10.20.30.40\n10.1.0.0/16");
            try
            {
                string request = string.Format(Soap, "<GetEnvironment xmlns=\"http://alnotor.ru/EasyWarehouse\"/>");
                string action = "\"http://alnotor.ru/EasyWarehouse/GetEnvironment\"";
                Assert.StartsWith("Forbidden", CassiniTests.Send(url, request, action, r => r.Headers["X-Forwarded-For"] = "10.20.30.40"));
                Assert.StartsWith("Forbidden", CassiniTests.Send(url, request, action, r => r.Headers["X-Forwarded-For"] = "10.1.2.3"));
                Assert.Contains("Приход", CassiniTests.Send(url, request, action, r => r.Headers["X-Forwarded-For"] = "10.20.30.41"));
            }
            finally
            {
                Stop(server, root);
            }
        }

        // The designer's SetEnvironment saves the configuration it sends in the database's data folder, and GetEnvironment
        // reads it back; a terminal's exchange check (GetClientData) finds its user among the server's users and answers.
        [Fact]
        public void SetEnvironmentReadsBackAndTerminalExchangeCheckAnswers()
        {
            string root, url;
            AppInstanceSettings settings;
            var server = StartServer(out root, out url, out settings);
            try
            {
                var configuration = new Alnotor.Warehouse.Environment();
                configuration.DocumentTypes.Add(new Alnotor.Warehouse.DocumentType { Name = "Расход" });
                Assert.Contains("SetEnvironmentResponse", CassiniTests.Send(url, string.Format(Soap,
                    "<SetEnvironment xmlns=\"http://alnotor.ru/EasyWarehouse\"><xml>" +
                    System.Security.SecurityElement.Escape(Alnotor.Warehouse.WarehouseModel.Serializer.Serialize(configuration)) + "</xml></SetEnvironment>"),
                    "\"http://alnotor.ru/EasyWarehouse/SetEnvironment\""));
                Assert.Contains("Расход", new Alnotor.DataStorage { Url = url, Proxy = null }.GetEnvironment(null));
                Assert.Contains("Расход", Alnotor.Warehouse.Environment.LoadFromDirectory(Path.Combine(root, "db", "Server"), null).DocumentTypes[0].Name);

                var args = new Alnotor.Warehouse.InvokeArgs();
                args["onlypersonal"] = false;
                string answer = CassiniTests.Send(url, string.Format(Soap,
                    "<GetClientData xmlns=\"http://alnotor.ru/EasyWarehouse\"><deviceInfo>" +
                    System.Security.SecurityElement.Escape(Alnotor.Warehouse.WarehouseModel.Serializer.Serialize(new Alnotor.Warehouse.DeviceInfo { DeviceId = "T1", UserId = "Кладовщик", WarehouseId = "1" })) +
                    "</deviceInfo><invokeArgsXml>" + System.Security.SecurityElement.Escape(Alnotor.Warehouse.WarehouseModel.Serializer.Serialize(args)) +
                    "</invokeArgsXml></GetClientData>"), "\"http://alnotor.ru/EasyWarehouse/GetClientData\"");
                Assert.Contains("InvokeResult", answer);
            }
            finally
            {
                Stop(server, root);
            }
        }

        // A background job of the settings (ScheduledJobId_1, ScheduledJobMethod_1): the server's scheduler, started
        // with the database, runs ZipBackupsJob on its first round (30 s after the start), which packs the document
        // backups of days gone by into a zip and deletes them.
        [Fact]
        public void ZipBackupsJobRunsOnItsSchedule()
        {
            string root, url;
            AppInstanceSettings settings;
            var server = StartServer(out root, out url, out settings, s =>
            {
                s.SetValue("ScheduledJobId_1", "zip");
                s.SetValue("ScheduledJobMethod_1", "ZipBackupsJob.ZipBackups");
            }, "Backup/doc-1.xml", "<Document/>");
            try
            {
                string backups = Path.Combine(root, "db", "Backup");
                File.SetLastWriteTime(Path.Combine(backups, "doc-1.xml"), DateTime.Now.AddDays(-3));
                for (int i = 0; i < 120 && File.Exists(Path.Combine(backups, "doc-1.xml")); i++)
                    Thread.Sleep(500);
                Assert.False(File.Exists(Path.Combine(backups, "doc-1.xml")));
                Assert.Single(Directory.GetFiles(backups, "Backup_*.zip"));
            }
            finally
            {
                Stop(server, root);
            }
        }

        // The connector add-in of the tests below (a "*.Connectivity.*.dll", compiled here with mcs): its connector leaves a
        // file in the server's folder when it starts ("Started.<id>") and for each method call ("<method>.<first argument>").
        static string CompileStampAddIn()
        {
            string addin = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(addin);
            File.WriteAllText(Path.Combine(addin, "Stamp.cs"), @"
namespace StampAddIn
{
    public class StampConnector : Alnotor.Connectivity.ConnectorBase
    {
        bool initialized;
        public override bool Initialized { get { return initialized; } }
        public override void Initialize() { initialized = true; System.IO.File.WriteAllText(""Started."" + Id, """"); }
        public override void Deinitialize() { }
        public override object InvokeMethod(string methodName, object[] args)
        {
            System.IO.File.WriteAllText(methodName + ""."" + args[0], """");
            return null;
        }
    }
}");
            string references = string.Join(" ", new[] { "Alnotor.Warehouse.Com", "Alnotor.DataCollection", "Alnotor.Common" }
                .Select(a => "-r:\"" + Path.Combine(ProgramRunner.OutDir, a + ".dll") + "\""));
            using (var mcs = Process.Start(new ProcessStartInfo("mcs", "-target:library -out:Stamp.Connectivity.AddIn.dll " + references + " Stamp.cs")
                { WorkingDirectory = addin, UseShellExecute = false }))
            {
                mcs.WaitForExit();
                Assert.Equal(0, mcs.ExitCode);
            }
            return Path.Combine(addin, "Stamp.Connectivity.AddIn.dll");
        }

        // A connector add-in: a "*.Connectivity.*.dll" (compiled here with mcs) in the database's DataService\bin is
        // registered when the server starts, so the administrator can add its connector (AddConnector) and name its
        // method as the DocumentAdded event (SetServerEvent); a document uploaded then passes the handler, which
        // leaves a file named by the document's id in the server's folder.
        [Fact]
        public void ConnectorAddInHandlesTheDocumentAddedEventOfAnUpload()
        {
            string dll = CompileStampAddIn();
            string root, url;
            AppInstanceSettings settings;
            var server = StartServer(out root, out url, out settings, null, "DataService/bin/Stamp.Connectivity.AddIn.dll", dll);
            try
            {
                dynamic stamp = Activator.CreateInstance(System.Reflection.Assembly.LoadFile(dll).GetType("StampAddIn.StampConnector"));
                stamp.Id = "stamp";
                var serializer = new Alnotor.DataCollection.Xml.XmlSerializer();
                serializer.TypeProvider.Add(stamp.GetType());
                var client = new Alnotor.DataStorage { Url = url, Proxy = null };
                client.AddConnector(serializer.Serialize(stamp), false);
                client.SetServerEvent("DocumentAdded", "stamp:Added");

                var documents = new Alnotor.Warehouse.DocumentCollection();
                documents.Add(new Alnotor.Warehouse.Document { Id = "doc-a", Name = "Поступление", DocumentTypeName = "Приход", WarehouseId = "1" });
                client.SetDocuments(Alnotor.Warehouse.WarehouseModel.Serializer.Serialize(documents));
                for (int i = 0; i < 60 && !File.Exists(Path.Combine(root, "Added.doc-a")); i++)
                    Thread.Sleep(500);
                Assert.True(File.Exists(Path.Combine(root, "Added.doc-a")));
            }
            finally
            {
                Stop(server, root);
                Directory.Delete(Path.GetDirectoryName(dll), true);
            }
        }

        // The model's server-events book (Alnotor.Warehouse.ServerEvents.xml of the documents folder, read by type): the
        // server's start loads it (ConnectivityManagement.InitServerEvents) as the server events the model's exchanges
        // read, and starts its connectors (initializeConnectorsAtStartup): an add-in's connector in it is initialized.
        [Fact]
        public void ServerEventsBookConnectorStartsWithTheServer()
        {
            string dll = CompileStampAddIn();
            dynamic start = Activator.CreateInstance(System.Reflection.Assembly.LoadFile(dll).GetType("StampAddIn.StampConnector"));
            start.Id = "start";
            start.Enabled = true;
            var book = new Alnotor.Warehouse.ServerEvents();
            book.ConnectivityManager.Connectors.Add(start);
            var serializer = new Alnotor.DataCollection.Xml.XmlSerializer();
            serializer.TypeProvider.AddAssembly(typeof(Alnotor.Warehouse.WarehouseModel).Assembly);
            serializer.TypeProvider.Add(typeof(Alnotor.Warehouse.ServerEvents), "ServerEvents", true);
            serializer.TypeProvider.Add(start.GetType());
            string root, url;
            AppInstanceSettings settings;
            var server = StartServer(out root, out url, out settings, null, "DataService/bin/Stamp.Connectivity.AddIn.dll", dll,
                "Server/Documents/Alnotor.Warehouse.ServerEvents.xml", serializer.Serialize(book));
            try
            {
                for (int i = 0; i < 60 && !File.Exists(Path.Combine(root, "Started.start")); i++)
                    Thread.Sleep(500);
                Assert.True(File.Exists(Path.Combine(root, "Started.start")));
            }
            finally
            {
                Stop(server, root);
                Directory.Delete(Path.GetDirectoryName(dll), true);
            }
        }

        // A cabinet of one file, stored without compression (the form the installer's cabinets are read in).
        internal static void WriteCabinet(string path, string name, byte[] content)
        {
            const int Block = 32768;
            byte[] nameBytes = System.Text.Encoding.ASCII.GetBytes(name + "\0");
            int blocks = (content.Length + Block - 1) / Block, coffFiles = 36 + 8, coffData = coffFiles + 16 + nameBytes.Length;
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write(System.Text.Encoding.ASCII.GetBytes("MSCF")); w.Write(0); w.Write(coffData + blocks * 8 + content.Length); w.Write(0); w.Write(coffFiles); w.Write(0);
                w.Write((byte)3); w.Write((byte)1); w.Write((ushort)1); w.Write((ushort)1); w.Write(0); w.Write((ushort)0);
                w.Write(coffData); w.Write((ushort)blocks); w.Write((ushort)0);
                w.Write(content.Length); w.Write(0); w.Write((ushort)0); w.Write(0); w.Write((ushort)0x20); w.Write(nameBytes);
                for (int i = 0; i < content.Length; i += Block)
                {
                    int n = Math.Min(Block, content.Length - i);
                    w.Write(0); w.Write((ushort)n); w.Write((ushort)n); w.Write(content, i, n);
                }
            }
        }

        // UpdateService: the database's "Client Installer" folder names its cabinet in install20.ini; the version of the
        // Alnotor.Compact.Core.dll in it is the client version a terminal's update check (IsMainUpdate) compares with
        // its own, and PrepareMainUpdate packs the cabinet's files into a zip under the database folder.
        [Fact]
        public void UpdateServiceFindsTheClientInItsCabinet()
        {
            string core = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "Alnotor.Compact.Core.dll");
            Directory.CreateDirectory(Path.GetDirectoryName(core));
            var parameters = new System.CodeDom.Compiler.CompilerParameters { OutputAssembly = core };
            Assert.False(System.CodeDom.Compiler.CodeDomProvider.CreateProvider("CSharp").CompileAssemblyFromSource(parameters,
                "[assembly: System.Reflection.AssemblyInformationalVersion(\"2.5.0.0\")] class C { }").Errors.HasErrors);
            string root, url;
            AppInstanceSettings settings;
            var server = StartServer(out root, out url, out settings, null, "Client Installer/install20.ini", "[App]\nCabFiles=client.cab\n");
            try
            {
                WriteCabinet(Path.Combine(root, "db", "Client Installer", "client.cab"), "Alnotor.Compact.Core.dll", File.ReadAllBytes(core));
                string update = url.Replace("DataStorage.asmx", "UpdateService.asmx");
                var instance = new AppInstance { Id = Guid.NewGuid().ToString(), Name = "test", Folder = Path.Combine(root, "db") };
                Func<string, string, string> call = (method, arguments) => CassiniTests.Send(update, string.Format(Soap,
                    "<" + method + " xmlns=\"http://alnotor.ru/EasyWarehouse\">" + arguments + "</" + method + ">"), "\"http://alnotor.ru/EasyWarehouse/" + method + "\"");
                call("InitializeService", "<strAppInstance>" + System.Security.SecurityElement.Escape(instance.Serialize()) + "</strAppInstance>");
                Assert.Contains("<IsMainUpdateResult>true<", call("IsMainUpdate", "<strVersionClient>2.4</strVersionClient>"));
                Assert.Contains("<IsMainUpdateResult>false<", call("IsMainUpdate", "<strVersionClient>2.5.0.0</strVersionClient>"));
                string answer = call("PrepareMainUpdate", "");
                string zip = answer.Substring(answer.IndexOf("<PrepareMainUpdateResult>") + 25);
                zip = Path.Combine(root, "db") + zip.Substring(0, zip.IndexOf('<'));
                Assert.Contains("Alnotor.Compact.Core.dll", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(zip)));
            }
            finally
            {
                Stop(server, root);
            }
        }

        // A terminal's user update check (IsUserUpdate) answers the date of the newest dated folder under "Client Installer"
        // that is later than the terminal's, whatever order the folders are listed in.
        [Fact]
        public void UserUpdateCheckAnswersTheNewestFolder()
        {
            string core = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "Alnotor.Compact.Core.dll");
            Directory.CreateDirectory(Path.GetDirectoryName(core));
            var parameters = new System.CodeDom.Compiler.CompilerParameters { OutputAssembly = core };
            Assert.False(System.CodeDom.Compiler.CodeDomProvider.CreateProvider("CSharp").CompileAssemblyFromSource(parameters,
                "[assembly: System.Reflection.AssemblyInformationalVersion(\"2.5.0.0\")] class C { }").Errors.HasErrors);
            string root, url;
            AppInstanceSettings settings;
            var server = StartServer(out root, out url, out settings, null, "Client Installer/install20.ini", "[App]\nCabFiles=client.cab\n");
            try
            {
                WriteCabinet(Path.Combine(root, "db", "Client Installer", "client.cab"), "Alnotor.Compact.Core.dll", File.ReadAllBytes(core));
                foreach (string folder in new[] { "2024-01-05", "2024-03-07", "2025-06-15", "2024-02-11", "2024-04-01", "2024-05-09" })
                    Directory.CreateDirectory(Path.Combine(root, "db", "Client Installer", folder));
                string update = url.Replace("DataStorage.asmx", "UpdateService.asmx");
                var instance = new AppInstance { Id = Guid.NewGuid().ToString(), Name = "test", Folder = Path.Combine(root, "db") };
                Func<string, string, string> call = (method, arguments) => CassiniTests.Send(update, string.Format(Soap,
                    "<" + method + " xmlns=\"http://alnotor.ru/EasyWarehouse\">" + arguments + "</" + method + ">"), "\"http://alnotor.ru/EasyWarehouse/" + method + "\"");
                call("InitializeService", "<strAppInstance>" + System.Security.SecurityElement.Escape(instance.Serialize()) + "</strAppInstance>");
                Assert.Contains("2025", call("IsUserUpdate", "<strPreset></strPreset><dtClient>2000-01-01T00:00:00</dtClient>"));
            }
            finally
            {
                Stop(server, root);
            }
        }

        // The database of a started data server in data-server mode (settings Mode Server, the data service's port),
        // registered as a 1C app of that name.
        static AppInstance AddServerModeDatabase(string root, string url, AppInstanceSettings settings, string name)
        {
            string database = Path.Combine(root, "db");
            settings.Mode = AppInstanceMode.Server;
            settings.ServerSettings.DataService.Port = (ushort)new Uri(url).Port;
            AppInstanceSettings.SaveSettings(settings, database);
            var instance = new AppInstance { Name = name, AppId = Apps.Driver1CWiFiProf.Id, Folder = database };
            new AppsManager().AddInstance(instance);
            return instance;
        }

        // 115's StorageConnector (the 1C add-in) on a database in data-server mode (settings Mode Server, the data
        // service's port): selecting it by id, the connector talks to the running data server over SOAP (its
        // ServerExchangeHelper through the Alnotor.Infrastructure client at GetDataServerAddress); a document 1C uploads
        // is kept by the server and read back through it, and its attached file (SetDocumentAttachment) is fetched back
        // by the read document's Attachments (GetDocumentAttachment); a name the server lacks gives null.
        [Fact]
        public void StorageConnectorInServerModeKeepsADocumentAndItsAttachmentOnTheDataServer()
        {
            string root, url;
            AppInstanceSettings settings;
            var server = StartServer(out root, out url, out settings);
            var instance = AddServerModeDatabase(root, url, settings, "1C server test");
            try
            {
                var connector = (System.Reflection.IReflect)StorageConnectorTests.CreateByProgId("Alnotor.Warehouse.StorageConnector");
                StorageConnectorTests.Invoke(connector, "УстановитьТекущуюБазуСМАРТСБезАвт", instance.Id);
                var document = (Alnotor.Warehouse.Document)StorageConnectorTests.Invoke(connector, "CreateDocument");
                document.Id = "doc-s";
                document.Name = "Приход с сервера";
                document.DocumentTypeName = "Приход";
                document.WarehouseId = "1";
                string scan = Path.Combine(root, "scan.txt");
                File.WriteAllText(scan, "скан");
                document.Attachments.Add("", scan);
                StorageConnectorTests.Invoke(connector, "ВыгрузитьДокумент", document);

                Assert.Contains("Приход с сервера", new Alnotor.DataStorage { Url = url, Proxy = null }.GetDocumentById("doc-s"));
                var kept = (Alnotor.Warehouse.Document)StorageConnectorTests.Invoke(connector, "GetDocument", "doc-s");
                Assert.Equal("Приход с сервера", kept.Name);
                Assert.Equal("скан", System.Text.Encoding.UTF8.GetString(kept.Attachments.GetAttachment("scan.txt").GetBytes()));
                Assert.Null(kept.Attachments.GetAttachment("other.txt"));
            }
            finally
            {
                new AppsManager().RemoveInstance(instance.Id);
                Stop(server, root);
            }
        }

        // The designer's users and groups in data-server mode: the connector gives them to the server (SetUsersAndGroups,
        // the Authorization book written by type) and reads them back (GetUsers/GetUserGroups through the server's
        // GetAuthorization, whose reading fills the book's static lists and gives back its type).
        [Fact]
        public void StorageConnectorInServerModeReadsBackTheUsersAndGroupsItGave()
        {
            string root, url;
            AppInstanceSettings settings;
            var server = StartServer(out root, out url, out settings);
            var instance = AddServerModeDatabase(root, url, settings, "1C users test");
            var keptUsers = Alnotor.Warehouse.Authorization.Users.Cast<Alnotor.Warehouse.User>().ToList();
            var keptGroups = Alnotor.Warehouse.Authorization.Groups.Cast<Alnotor.Warehouse.UserGroup>().ToList();
            try
            {
                var connector = new Alnotor.Warehouse.StorageConnector(false);
                connector.SelectCurrentApp(instance.Id);
                var users = new Alnotor.Warehouse.UserCollection();
                users.Add(new Alnotor.Warehouse.User { Id = "7", Name = "Петров", Password = "12", GroupId = "store" });
                var groups = new Alnotor.Warehouse.UserGroupCollection();
                groups.Add(new Alnotor.Warehouse.UserGroup { Id = "store", Name = "Кладовщики" });
                connector.SetUsersAndGroups(users, groups);

                Alnotor.Warehouse.Authorization.Users.Clear();
                Alnotor.Warehouse.Authorization.Groups.Clear();
                Assert.Equal("Кладовщики", Assert.Single(connector.GetUserGroups().Cast<Alnotor.Warehouse.UserGroup>()).Name);
                var user = Assert.Single(connector.GetUsers().Cast<Alnotor.Warehouse.User>());
                Assert.Equal(new object[] { "7", "Петров", "store" }, new object[] { user.Id, user.Name, user.GroupId });
            }
            finally
            {
                new AppsManager().RemoveInstance(instance.Id);
                Stop(server, root);
                Alnotor.Warehouse.Authorization.Users.Clear();
                Alnotor.Warehouse.Authorization.Groups.Clear();
                foreach (var user in keptUsers) Alnotor.Warehouse.Authorization.Users.Add(user);
                foreach (var group in keptGroups) Alnotor.Warehouse.Authorization.Groups.Add(group);
            }
        }

        // More than ten documents of a type are sent as a proxy the server keeps (ServerCollectionCollector): the 1C
        // connector in data-server mode reads their count and items through its page retriever (GetCollectionCount,
        // GetCollectionItems).
        [Fact]
        public void StorageConnectorPagesThroughTheServersKeptDocumentCollection()
        {
            string root, url;
            AppInstanceSettings settings;
            var server = StartServer(out root, out url, out settings);
            var instance = AddServerModeDatabase(root, url, settings, "1C collection test");
            try
            {
                var connector = (System.Reflection.IReflect)StorageConnectorTests.CreateByProgId("Alnotor.Warehouse.StorageConnector");
                StorageConnectorTests.Invoke(connector, "УстановитьТекущуюБазуСМАРТСБезАвт", instance.Id);
                for (int i = 1; i <= 12; i++)
                {
                    var document = (Alnotor.Warehouse.Document)StorageConnectorTests.Invoke(connector, "CreateDocument");
                    document.Id = "doc-" + i;
                    document.Name = "Приход " + i;
                    document.DocumentTypeName = "Приход";
                    document.WarehouseId = "1";
                    StorageConnectorTests.Invoke(connector, "ВыгрузитьДокумент", document);
                }

                var documents = (Alnotor.Warehouse.DocumentCollection)StorageConnectorTests.Invoke(connector, "GetDocuments", "Приход", false, false);
                Assert.True(documents.IsRemoteProxyCollection);
                Assert.Equal(12, documents.Count);
                Assert.Equal(Enumerable.Range(1, 12).Select(i => "Приход " + i).OrderBy(n => n),
                    Enumerable.Range(0, documents.Count).Select(i => documents[i].Name).OrderBy(n => n));
            }
            finally
            {
                new AppsManager().RemoveInstance(instance.Id);
                Stop(server, root);
            }
        }

        // The 1C connector's product search by a part of the name in data-server mode (FindProductsByName through
        // 114's FindProductsPacked) finds the product in the server's book, read at its start; a name in no product finds none.
        [Fact]
        public void StorageConnectorFindsAProductByPartOfItsNameInTheServersBook()
        {
            string root, url;
            AppInstanceSettings settings;
            var server = StartServer(out root, out url, out settings, null, "Server/Alnotor.Warehouse.ProductsBook.xml",
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><ProductsBook version=\"v1\"><Products><Product basePackingId=\"шт\" id=\"p-1\" name=\"Молоко 3,2%\">" +
                "<Packings count=\"1\"><Packing barcode=\"4600000000011\" id=\"шт\"></Packing></Packings></Product></Products></ProductsBook>",
                "Server/Documents/update.txt", "");
            var instance = AddServerModeDatabase(root, url, settings, "1C product search test");
            try
            {
                var connector = (System.Reflection.IReflect)StorageConnectorTests.CreateByProgId("Alnotor.Warehouse.StorageConnector");
                StorageConnectorTests.Invoke(connector, "УстановитьТекущуюБазуСМАРТСБезАвт", instance.Id);
                // The server's start reads the book and writes its search files in a thread of its own; until it is done the
                // book refuses readers (its lock timeout is 0: nothing calls Lock.Init), so the search is asked again
                object found;
                for (int i = 0; ; i++)
                {
                    try { found = StorageConnectorTests.Invoke(connector, "GetProductByName", "молоко"); break; }
                    catch (Exception e) when (i < 20 && e.ToString().Contains("Timeout expired")) { Thread.Sleep(1000); }
                }
                Assert.Equal("p-1", ((Alnotor.Warehouse.Product)found).Id);
                Assert.Null(StorageConnectorTests.Invoke(connector, "GetProductByName", "Кефир"));
                // The book as the connector reads it: its count and a page of it; the whole book as its proxy's GetProductsBook
                // gives it (the connector's GetProducts reads it into the model's static book, which this process's other tests share).
                Assert.Equal(1, StorageConnectorTests.Invoke(connector, "GetProductsCount"));
                Assert.Equal("p-1", ((Alnotor.Warehouse.ProductCollection)StorageConnectorTests.Invoke(connector, "GetProducts", 0, 5))[0].Id);
                Assert.Empty((Alnotor.Warehouse.ProductCollection)StorageConnectorTests.Invoke(connector, "GetProducts", 1, 5));
                Assert.Contains("id=\"p-1\"", new Alnotor.DataStorage { Url = url, Proxy = null }.GetProductsBook());
            }
            finally
            {
                new AppsManager().RemoveInstance(instance.Id);
                Stop(server, root);
            }
        }

        // A terminal hands in a finished document (SetDocumentFromTerminal): the licence of its device is checked, and
        // with no licence the server keeps the demo cut of it, its first three lines.
        [Fact]
        public void UnlicensedTerminalsDocumentIsCutToThreeLines()
        {
            string root, url;
            AppInstanceSettings settings;
            var server = StartServer(out root, out url, out settings);
            try
            {
                var document = new Alnotor.Warehouse.Document { Id = "doc-t", Name = "С терминала", DocumentTypeName = "Приход", WarehouseId = "1", DeviceId = "terminal-1" };
                for (int i = 1; i <= 5; i++)
                    document.CurrentItems.Add(new Alnotor.Warehouse.DocumentItem { ProductId = "p-" + i });
                Assert.Contains("<SetDocumentFromTerminalResult>true<", CassiniTests.Send(url, string.Format(Soap,
                    "<SetDocumentFromTerminal xmlns=\"http://alnotor.ru/EasyWarehouse\"><strDocument>" +
                    System.Security.SecurityElement.Escape(Alnotor.Warehouse.WarehouseModel.Serializer.Serialize(document)) + "</strDocument></SetDocumentFromTerminal>"),
                    "\"http://alnotor.ru/EasyWarehouse/SetDocumentFromTerminal\""));
                var kept = (Alnotor.Warehouse.Document)Alnotor.Warehouse.WarehouseModel.Serializer.Deserialize(
                    new Alnotor.DataStorage { Url = url, Proxy = null }.GetDocumentById("doc-t"));
                Assert.Equal(new[] { "p-1", "p-2", "p-3" }, kept.CurrentItems.Cast<Alnotor.Warehouse.DocumentItem>().Select(item => item.ProductId));
            }
            finally
            {
                Stop(server, root);
            }
        }

        // The cells upload (BeginUploadCells, UploadCells, EndUploadCells) writes the warehouse's cells into the cells
        // book of the data folder (Alnotor.Warehouse.Cells.sqlite).
        [Fact]
        public void UploadedCellsAreWrittenToTheCellsBook()
        {
            string root, url;
            AppInstanceSettings settings;
            var server = StartServer(out root, out url, out settings);
            try
            {
                var configuration = new Alnotor.Warehouse.Environment();
                configuration.DocumentTypes.Add(new Alnotor.Warehouse.DocumentType { Name = "Приход" });
                configuration.Warehouses.Add(new Alnotor.Warehouse.Warehouse { Id = "1", Name = "Склад", StorageId = "s1" });
                var cells = new Alnotor.Warehouse.CellCollection();
                cells.Add(new Alnotor.Warehouse.Cell { Id = "c1", Barcode = "A-01", Name = "A-01" });
                Func<string, string, string> call = (method, body) => CassiniTests.Send(url, string.Format(Soap,
                    "<" + method + " xmlns=\"http://alnotor.ru/EasyWarehouse\">" + body + "</" + method + ">"), "\"http://alnotor.ru/EasyWarehouse/" + method + "\"");
                Assert.Contains("SetEnvironmentResponse", call("SetEnvironment", "<xml>" +
                    System.Security.SecurityElement.Escape(Alnotor.Warehouse.WarehouseModel.Serializer.Serialize(configuration)) + "</xml>"));
                Assert.Contains("BeginUploadCellsResponse", call("BeginUploadCells", "<warehouseId>1</warehouseId><overwrite>true</overwrite>"));
                Assert.Contains("UploadCellsResponse", call("UploadCells", "<uploadingCellsXml>" +
                    System.Security.SecurityElement.Escape(Alnotor.Warehouse.WarehouseModel.Serializer.Serialize(cells)) + "</uploadingCellsXml>"));
                System.Threading.Thread.Sleep(1000); // an upload that runs past a second
                Assert.Contains("EndUploadCellsResponse", call("EndUploadCells", ""));
            }
            finally
            {
                Stop(server, root);
            }
        }
    }
}
