using System;
using System.Diagnostics;
using System.IO;
using Alnotor.Infrastructure;
using Alnotor.Warehouse;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// 1C's late-bound calls on the COM objects of Alnotor.Warehouse.Com: the type is found by its [ProgId] in the
    /// loaded assembly (Type.GetTypeFromProgID does not work on Mono), created by Activator and called only through
    /// IReflect.InvokeMember, as the host's IDispatch does.
    /// </summary>
    public class StorageConnectorTests
    {
        internal static object CreateByProgId(string progId)
        {
            Type type = typeof(Alnotor.Warehouse.BusinessObject).Assembly.GetTypes()
                .Single(t => t.GetCustomAttribute<ProgIdAttribute>()?.Value == progId);
            return Activator.CreateInstance(type);
        }

        /// <summary>
        /// A licensing info object (a BusinessObject, so its type loads the assembly's alias table first) takes a
        /// property set under the Russian alias its code gives ("Ид") and reads it back under the real name; a name
        /// the type does not have ends in the dispatch failure (COMException) the host reports. A property put comes
        /// as PutDispProperty, the flag COM interop gives a DISPATCH_PROPERTYPUT.
        /// </summary>
        [Fact]
        public void LicensingInfoAnswersLateBoundCallsUnderAliasAndRealName()
        {
            IReflect info = (IReflect)CreateByProgId("Alnotor.Licensing.LicensingInfo");

            info.InvokeMember("Ид", BindingFlags.PutDispProperty, null, info, new object[] { "lic-1" }, null, null, null);
            Assert.Equal("lic-1", info.InvokeMember("Uid", BindingFlags.GetProperty, null, info, new object[0], null, null, null));

            var wrong = Assert.Throws<COMException>(() =>
                info.InvokeMember("НетТакогоСвойства", BindingFlags.GetProperty, null, info, new object[0], null, null, null));
            Assert.Contains("НетТакогоСвойства", wrong.Message);
        }

        /// <summary>
        /// The 1C example: StorageConnector found by its ProgId and created as 1C creates it, then called only
        /// late-bound (IReflect.InvokeMember). It opens a folder-exchange database of apps.xml under its Russian alias, lists the document
        /// types of the loaded configuration, uploads a new document (alias ВыгрузитьДокумент) and reads it back by id
        /// from the exchange folder.
        /// </summary>
        [Fact]
        public void StorageConnectorOpensAFolderDatabaseAndKeepsADocumentForOneC()
        {
            AppInstance instance = AddFolderDatabase();
            try
            {
                IReflect connector = (IReflect)CreateByProgId("Alnotor.Warehouse.StorageConnector");
                Invoke(connector, "УстановитьТекущуюБазуСМАРТСБезАвт", instance.Id);

                IReflect environment = (IReflect)Invoke(connector, "GetEnvironment");
                var types = (DocumentTypeCollection)environment.InvokeMember("DocumentTypes", BindingFlags.GetProperty, null, environment, new object[0], null, null, null);
                Assert.Equal(new[] { "Приход" }, types.Cast<DocumentType>().Select(t => t.Name));

                var document = (Document)Invoke(connector, "CreateDocument");
                document.Id = "doc-1";
                document.Name = "Приход 1";
                document.DocumentTypeName = "Приход";
                Invoke(connector, "ВыгрузитьДокумент", document);

                var read = (Document)Invoke(connector, "GetDocument", "doc-1");
                Assert.Equal("Приход 1", read.Name);
                Assert.Equal("Приход", read.DocumentTypeName);

            }
            finally { RemoveDatabase(instance); }
        }

        /// <summary>
        /// The 1C external-component face of the connector's type: the proxy Alnotor.Reflect hands out for it answers
        /// _1C.ILanguageExtender as the 1C host asks it: the extension name from the ProgId, a method found under its
        /// Russian alias with its parameter count, and -1 for a name the type does not have.
        /// </summary>
        [Fact]
        public void ReflectionProxyAnswersOneCsExtensionInterfaceUnderRussianAliases()
        {
            var extension = (_1C.ILanguageExtender)Alnotor.Reflect.ReflectionAliases.GetProxy(typeof(StorageConnector));

            string name = null;
            extension.RegisterExtensionAs(ref name);
            Assert.Equal("Alnotor.Warehouse.StorageConnector", name);

            int method = -1, parameters = -1;
            extension.FindMethod("ВыгрузитьДокумент", ref method);
            Assert.True(method >= 0);
            extension.GetNParams(method, ref parameters);
            Assert.Equal(1, parameters);

            int unknown = 0;
            extension.FindMethod("НетТакогоМетода", ref unknown);
            Assert.Equal(-1, unknown);
        }

        /// <summary>
        /// A document connector as a database's add-in: a DLL (compiled here with mcs) in the database's
        /// Desktop\Connectors\bin folder, listed in the server events book that 1C saves through the connector. On
        /// selecting the database the connector finds the add-in's connector types by reflection, registers and
        /// initialises the book's connectors, and a document 1C uploads passes the connector's DocumentAdding handler
        /// before it is kept.
        /// </summary>
        [Fact]
        public void DocumentConnectorAddInHandlesTheDocumentAddingEventOfAnUpload()
        {
            AppInstance instance = AddFolderDatabase();
            try
            {
                string addins = Path.Combine(instance.Folder, "Desktop", "Connectors", "bin");
                Directory.CreateDirectory(addins);
                File.WriteAllText(Path.Combine(addins, "Stamp.cs"), StampConnectorSource);
                string references = string.Join(" ", new[] { "Alnotor.Warehouse.Com", "Alnotor.DataCollection", "Alnotor.Common", "Alnotor.Infrastructure" }
                    .Select(a => "-r:\"" + Path.Combine(ProgramRunner.OutDir, a + ".dll") + "\""));
                using (var mcs = Process.Start(new ProcessStartInfo("mcs", "-target:library -nowarn:618 -out:Stamp.dll " + references + " Stamp.cs")
                    { WorkingDirectory = addins, UseShellExecute = false }))
                {
                    mcs.WaitForExit();
                    Assert.Equal(0, mcs.ExitCode);
                }
                File.Delete(Path.Combine(addins, "Stamp.cs"));

                IReflect connector = (IReflect)CreateByProgId("Alnotor.Warehouse.StorageConnector");
                Invoke(connector, "УстановитьТекущуюБазуСМАРТСБезАвт", instance.Id);
                var book = new ServerEvents();
                dynamic stamp = Activator.CreateInstance(Assembly.LoadFile(Path.Combine(addins, "Stamp.dll")).GetType("StampAddIn.StampConnector"));
                stamp.Id = "stamp";
                stamp.Enabled = true;
                book.ConnectivityManager.Connectors.Add((Alnotor.Connectivity.IConnectivityBase)stamp);
                Invoke(connector, "SetServerEvents", book);
                Invoke(connector, "УстановитьТекущуюБазуСМАРТСБезАвт", instance.Id);

                var document = (Document)Invoke(connector, "CreateDocument");
                document.Id = "doc-2";
                document.Name = "Приход 2";
                document.DocumentTypeName = "Приход";
                Invoke(connector, "ВыгрузитьДокумент", document);

                Assert.Equal("Приход 2 (checked)", ((Document)Invoke(connector, "GetDocument", "doc-2")).Name);
            }
            finally { RemoveDatabase(instance); }
        }

        /// <summary>
        /// 1C uploads a products table to a folder database through the connector's products upload (Begin, Upload,
        /// End, as 1C calls them late-bound): the products book written to the database's folder reads back with the
        /// products, and the upload's statistics event is written to the connector's journal.
        /// </summary>
        [Fact]
        public void OneCUploadsProductsToAFolderDatabase()
        {
            // The shlwapi.dll stand-in sits beside the test host's (shadow) copy of the connector, as beside it in out/
            string shlwapi = Path.Combine(Path.GetDirectoryName(typeof(StorageConnector).Assembly.Location), "libshlwapi.so");
            if (!File.Exists(shlwapi))
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libshlwapi.so"), shlwapi);
            AppInstance instance = AddFolderDatabase();
            try
            {
                IReflect connector = (IReflect)CreateByProgId("Alnotor.Warehouse.StorageConnector");
                Invoke(connector, "УстановитьТекущуюБазуСМАРТСБезАвт", instance.Id);
                var products = (ProductCollection)CreateByProgId("Alnotor.Warehouse.ProductCollection");
                var milk = (Product)CreateByProgId("Alnotor.Warehouse.Product");
                milk.Id = "p-1";
                milk.Name = "Молоко";
                products.Add(milk);

                // The day's counters add up over the process: another test's products upload may come first.
                Alnotor.Infrastructure.Statistics.Statistic.Instance.Dispose();
                Invoke(connector, "BeginUploadProducts", true, true, false);
                Invoke(connector, "UploadProducts", products);
                Invoke(connector, "EndUploadProducts");

                using (var book = new TrieProductCollection(Path.Combine(instance.Folder, "Alnotor.Warehouse.ProductsBook.xml"), Path.Combine(instance.Folder, "products.trie")))
                    Assert.Equal("Молоко", book.FindById("p-1").Name);
                Assert.Contains("STAT: CounterPerDay AllProductsCount " + DateTime.Now.ToString("yyyy-MM-dd") + " = 1", Alnotor.Log.GetLogDataToSend());
            }
            finally { RemoveDatabase(instance); }
        }

        /// <summary>
        /// Copying a configuration again into the folder it was copied to before (the files are there already)
        /// overwrites them: the second copy brings the changed document type.
        /// </summary>
        [Fact]
        public void CopyEnvironmentOverwritesAnEarlierCopy()
        {
            string from = Path.Combine(Path.GetTempPath(), "sc-" + Guid.NewGuid().ToString("N"));
            string to = Path.Combine(Path.GetTempPath(), "sc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(from);
            try
            {
                var configuration = new Alnotor.Warehouse.Environment();
                configuration.DocumentTypes.Add(new DocumentType { Name = "Приход" });
                Alnotor.Warehouse.Environment.PersistToDirectory(configuration, from);
                EnvironmentFiles.CopyEnvironment(from, to);
                configuration.DocumentTypes[0].ItemFormat = "второй";
                Alnotor.Warehouse.Environment.PersistToDirectory(configuration, from);

                EnvironmentFiles.CopyEnvironment(from, to);

                Assert.Equal("второй", Alnotor.Warehouse.Environment.LoadFromDirectory(to, null).DocumentTypes[0].ItemFormat);
            }
            finally
            {
                Directory.Delete(from, true);
                if (Directory.Exists(to)) Directory.Delete(to, true);
            }
        }

        /// <summary>
        /// A prefix search for a stored key that has no longer key below it finds that key itself.
        /// </summary>
        [Fact]
        public void FileBasedTrie2FindsAStoredKeyByItsWholeText()
        {
            string folder = Path.Combine(Path.GetTempPath(), "sc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var trie = new FileBasedTrie2(Path.Combine(folder, "products.trie"), true);
                trie.Add("4600001", 7);

                var found = trie.FindAllStartsWith("4600001");

                Assert.NotNull(found);
                Assert.Equal("4600001", (string)Assert.Single(found).Key);
            }
            finally { Directory.Delete(folder, true); }
        }

        /// <summary>
        /// The trie counts each key once, and a trie opened again from its files reads the same count.
        /// </summary>
        [Fact]
        public void FileBasedTrie2CountsItsKeysOnceAndKeepsTheCountWhenReopened()
        {
            string folder = Path.Combine(Path.GetTempPath(), "sc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string file = Path.Combine(folder, "products.trie");
                var trie = new FileBasedTrie2(file, true);
                trie.Add("4600001", 7);
                trie.Add("4600002", 8);
                Assert.Equal(2, trie.Count);
                trie.Dispose();

                var reopened = new FileBasedTrie2(file, false);
                Assert.Equal(2, reopened.Count);
                reopened.Dispose();
            }
            finally { Directory.Delete(folder, true); }
        }

        private const string StampConnectorSource = @"
namespace StampAddIn
{
    public class StampConnector : Alnotor.Connectivity.OrderedConnector
    {
        [Alnotor.Connectivity.EventProcessor(EventType = Alnotor.Connectivity.EventType.DocumentAdding)]
        public void OnDocumentAdding(Alnotor.Warehouse.DeviceInfo device, string documentType, Alnotor.Warehouse.Document document)
        {
            document.Name += "" (checked)"";
        }
    }
}";

        /// <summary>
        /// An exchange factory built from a server address gives a table exchanger (it was built with the absent
        /// application instance and failed on it).
        /// </summary>
        [Fact]
        public void ServerExchangeFactoryBuiltFromAnAddressGivesATableExchanger()
        {
            var factory = new ServerExchangeFactory("http://127.0.0.1:1/", new StorageConnector(false));

            Assert.NotNull(factory.CreateTableExchanger());
        }

        /// <summary>
        /// A folder-exchange database in apps.xml (settings.xml Mode Folder) whose configuration holds one document
        /// type, "Приход" unless another is named; the folder is temporary.
        /// </summary>
        internal static AppInstance AddFolderDatabase(string documentType = "Приход")
        {
            string folder = Path.Combine(Path.GetTempPath(), "sc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var instance = new AppInstance { Name = "1C folder test", AppId = Apps.Driver1CWiFiProf.Id, Folder = folder };
            new AppsManager().AddInstance(instance);
            AppInstanceSettings settings = AppInstanceSettings.CreateNewForLocalDB();
            settings.Mode = AppInstanceMode.Folder;
            AppInstanceSettings.SaveSettings(settings, folder);
            var configuration = new Alnotor.Warehouse.Environment();
            configuration.DocumentTypes.Add(new DocumentType { Name = documentType });
            Directory.CreateDirectory(instance.Folders.MainDataFolder);
            Alnotor.Warehouse.Environment.PersistToDirectory(configuration, instance.Folders.MainDataFolder);
            return instance;
        }

        internal static void RemoveDatabase(AppInstance instance)
        {
            new AppsManager().RemoveInstance(instance.Id);
            Directory.Delete(instance.Folder, true);
        }

        internal static object Invoke(IReflect target, string name, params object[] args)
        {
            return target.InvokeMember(name, BindingFlags.InvokeMethod, null, target, args, null, null, null);
        }
    }
}
