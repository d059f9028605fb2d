extern alias dataservice;
using System;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using Alnotor.Connectivity;
using Alnotor.Warehouse;
using Xunit;
using DataStorage = dataservice::Alnotor.Warehouse.DataStorage;
using ServerEvents = dataservice::Alnotor.Warehouse.ServerEvents;
using DcXmlSerializer = Alnotor.DataCollection.Xml.XmlSerializer;

namespace Enterprise.Tests
{
    /// <summary>A 1C-side connector that answers the provider's sync calls with the books it keeps.</summary>
    public class BooksTestConnector : ConnectorBase
    {
        public string UsersSent, WarehousesSent, Released;

        public override bool Initialized { get { return true; } }
        public override void Initialize() { }
        public override void Deinitialize() { }

        public override object InvokeMethod(string methodName, object[] args)
        {
            if (methodName == "Books.Users")
            {
                UsersSent = (string)args[1];
                var users = new UserCollection();
                users.Add(new User { Id = "u7", Name = "Storekeeper" });
                return DataStorage.ConnectivitySerializer.Serialize(users);
            }
            if (methodName == "GetWarehouses")
            {
                WarehousesSent = (string)args[1];
                var warehouses = new WarehouseCollection();
                warehouses.Add(new Warehouse { Id = "w1", Name = "Main" });
                return DataStorage.ConnectivitySerializer.Serialize(warehouses);
            }
            if (methodName == "ReleaseDocuments")
            {
                Released = (string)args[1];
                return null;
            }
            throw new MissingMethodException("BooksTestConnector", methodName);
        }
    }

    // 077's job: the data server's DefaultDataProvider, created by type name from its assembly beside the server and
    // initialised from app settings, syncs users and warehouses through the server's ConnectivityManager.
    public class DefaultDataProviderTests
    {
        [Fact]
        public void ProviderFromSettingsSyncsUsersAndWarehousesThroughConnector()
        {
            // The serializers the server's start sets (DataStorage's static start).
            SetStatic("serializer", WarehouseModel.Serializer);
            var connectivity = new DcXmlSerializer();
            connectivity.TypeProvider.AddAssembly(typeof(WarehouseModel).Assembly);
            SetStatic("connectivitySerializer", connectivity);
            if (Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader == null)
                Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader = new Alnotor.DataCollection.Xml.XmlSerializationReader(Path.GetTempPath());
            if (Alnotor.Warehouse.Environment.Instance == null)
                Alnotor.Warehouse.Environment.Instance = new Alnotor.Warehouse.Environment();
            if (Authorization.Users.FindById("u1") == null)
                Authorization.Users.Add(new User { Id = "u1", Name = "Local" });

            var connector = new BooksTestConnector { Id = "books", Enabled = true };
            ServerEvents.ConnectivityManager.Connectors.Add(connector);
            try
            {
                var assembly = Assembly.LoadFrom(Path.Combine(ProgramRunner.OutDir, "DataServer", "bin", "Alnotor.Connectivity.DefaultDataProvider.dll"));
                var provider = (IWarehouseDataProvider)Activator.CreateInstance(assembly.GetType("Alnotor.Connectivity.DefaultDataProvider", true));
                provider.Initialize(new NameValueCollection { { "connectorName", "books" }, { "getUsersMethodName", "Books.Users" } });

                UserCollection users = provider.GetUsers();
                Assert.Equal("Storekeeper", ((User)users[0]).Name);
                Assert.Contains("Local", connector.UsersSent);
                WarehouseCollection warehouses = provider.GetWarehouses();
                Assert.Equal("w1", warehouses[0].Id);
                Assert.NotNull(connector.WarehousesSent);

                connector.Enabled = false;
                Assert.Null(provider.GetUsers());
            }
            finally
            {
                ServerEvents.ConnectivityManager.Connectors.Remove(connector);
            }
        }

        [Fact]
        public void ReleaseDocumentsSendsTheIdsToTheReleaseMethod()
        {
            SetStatic("serializer", WarehouseModel.Serializer);
            var connectivity = new DcXmlSerializer();
            connectivity.TypeProvider.AddAssembly(typeof(WarehouseModel).Assembly);
            SetStatic("connectivitySerializer", connectivity);

            var connector = new BooksTestConnector { Id = "books", Enabled = true };
            ServerEvents.ConnectivityManager.Connectors.Add(connector);
            try
            {
                var assembly = Assembly.LoadFrom(Path.Combine(ProgramRunner.OutDir, "DataServer", "bin", "Alnotor.Connectivity.DefaultDataProvider.dll"));
                var provider = (IWarehouseDataProvider)Activator.CreateInstance(assembly.GetType("Alnotor.Connectivity.DefaultDataProvider", true));
                provider.Initialize(new NameValueCollection { { "connectorName", "books" } });

                provider.ReleaseDocuments(new[] { "doc-17" });
                Assert.Contains("doc-17", connector.Released);
            }
            finally
            {
                ServerEvents.ConnectivityManager.Connectors.Remove(connector);
            }
        }

        static void SetStatic(string field, object value)
        {
            typeof(DataStorage).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
        }
    }
}
