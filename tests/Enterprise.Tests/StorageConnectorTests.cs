using System;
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
        private static object CreateByProgId(string progId)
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
        /// late-bound (IReflect.InvokeMember). It opens a folder-exchange database of apps.xml (settings.xml Mode
        /// Folder; its configuration, made here, holds one document type) under its Russian alias, lists the document
        /// types of the loaded configuration, uploads a new document (alias ВыгрузитьДокумент) and reads it back by id
        /// from the exchange folder; a method name the connector does not have ends in the dispatch failure.
        /// </summary>
        [Fact]
        public void StorageConnectorOpensAFolderDatabaseAndKeepsADocumentForOneC()
        {
            string folder = Path.Combine(Path.GetTempPath(), "sc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var instance = new AppInstance { Name = "1C folder test", AppId = Apps.Driver1CWiFiProf.Id, Folder = folder };
            new AppsManager().AddInstance(instance);
            try
            {
                AppInstanceSettings settings = AppInstanceSettings.CreateNewForLocalDB();
                settings.Mode = AppInstanceMode.Folder;
                AppInstanceSettings.SaveSettings(settings, folder);
                var configuration = new Alnotor.Warehouse.Environment();
                configuration.DocumentTypes.Add(new DocumentType { Name = "Приход" });
                Directory.CreateDirectory(instance.Folders.MainDataFolder);
                Alnotor.Warehouse.Environment.PersistToDirectory(configuration, instance.Folders.MainDataFolder);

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

                var wrong = Assert.Throws<COMException>(() => Invoke(connector, "ПолучитьНесуществующее"));
                Assert.Contains("ПолучитьНесуществующее", wrong.Message);
            }
            finally
            {
                new AppsManager().RemoveInstance(instance.Id);
                Directory.Delete(folder, true);
            }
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

        private static object Invoke(IReflect target, string name, params object[] args)
        {
            return target.InvokeMember(name, BindingFlags.InvokeMethod, null, target, args, null, null, null);
        }
    }
}
