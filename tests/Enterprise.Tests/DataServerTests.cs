using System;
using System.Diagnostics;
using System.IO;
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
        const string Soap = "<?xml version=\"1.0\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>{0}</soap:Body></soap:Envelope>";

        [Fact]
        public void DebugServesDataStorageWhichAnswersOnceInitialized()
        {
            string root = Path.Combine(Path.GetTempPath(), "dataserver-" + Guid.NewGuid().ToString("N"));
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
            if (Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader == null)
                Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader = new Alnotor.DataCollection.Xml.XmlSerializationReader(Path.GetTempPath());
            AppInstanceSettings settings = AppInstanceSettings.CreateNewForLocalDB();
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
            var server = Process.Start(psi);
            try
            {
                string baseUrl = "http://127.0.0.1:" + port + "/Zalvavik/";
                string info = null;
                for (int i = 0; i < 60 && info == null; i++)
                {
                    try { info = CassiniTests.Send(baseUrl, null, null); }
                    catch (WebException) { Thread.Sleep(500); }
                }
                Assert.Contains("Сервер Драйвер 1С ПРОФ", info);

                var client = new Alnotor.DataStorage();
                client.Url = baseUrl + "DataStorage.asmx";
                client.Proxy = null;
                var refused = Assert.ThrowsAny<Exception>(() => client.CheckConnection(null));
                Assert.Contains("InitializeService", refused.Message);

                var instance = new AppInstance { Id = Guid.NewGuid().ToString(), Name = "test", Folder = database };
                string answer = CassiniTests.Send(client.Url, string.Format(Soap,
                    "<InitializeService xmlns=\"http://alnotor.ru/EasyWarehouse\"><strAppInstance>" +
                    System.Security.SecurityElement.Escape(instance.Serialize()) + "</strAppInstance></InitializeService>"),
                    "\"http://alnotor.ru/EasyWarehouse/InitializeService\"");
                Assert.Contains("InitializeServiceResponse", answer);

                Assert.True(client.CheckConnection(null));
                Assert.Contains("Приход", client.GetEnvironment(null));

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
            }
            finally
            {
                server.Kill();
                server.WaitForExit(10000);
                try { Directory.Delete(root, true); } catch { }
            }
        }
    }
}
