using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Alnotor.Connectivity;
using Alnotor.Infrastructure;
using Alnotor.Warehouse;
using Xunit;
using static Enterprise.Tests.StorageConnectorTests;

namespace Enterprise.Tests
{
    /// <summary>
    /// The sample connectors (165 client side, 166 server side) as add-ins of a database: the DLL in its
    /// "Control Panel\Addins" folder, the connector listed in the server events book that 1C saves through the storage
    /// connector. Reading the book back loads the add-in (its type is known only from there) and gives the connector
    /// with its settings; the book's connectivity manager initialises it and calls it by "connectorId:method".
    /// </summary>
    public class SampleConnectorTests
    {
        private static dynamic LoadFromAddInsFolder(AppInstance instance, string side)
        {
            string addins = Path.Combine(instance.Folder, "Control Panel", "Addins");
            Directory.CreateDirectory(addins);
            string name = "ZalvaVik.Connectivity.TestConnector." + side + ".dll";
            File.Copy(Path.Combine(ProgramRunner.OutDir, name), Path.Combine(addins, name));
            dynamic sample = Activator.CreateInstance(Assembly.LoadFile(Path.Combine(addins, name))
                .GetType("ZalvaVik_TestConnector_" + side + ".TestConnector"));
            sample.Id = side;
            sample.Enabled = true;
            sample.MyStringParam1 = 7;
            var book = new ServerEvents();
            book.ConnectivityManager.Connectors.Add((IConnectivityBase)sample);
            IReflect connector = (IReflect)CreateByProgId("Alnotor.Warehouse.StorageConnector");
            Invoke(connector, "УстановитьТекущуюБазуСМАРТСБезАвт", instance.Id);
            Invoke(connector, "SetServerEvents", book);

            ConnectivityManager manager = ((ServerEvents)Invoke(connector, "GetServerEvents")).ConnectivityManager;
            manager.InitializeAllConnectors(true);
            for (int i = 0; i < 100 && manager.Initializing; i++) Thread.Sleep(50);
            dynamic read = manager.Connectors.FindById(side);
            Assert.Equal("ZalvaVik_TestConnector_" + side + ".TestConnector", ((object)read).GetType().FullName);
            Assert.Equal(7, (int)read.MyStringParam1);
            Assert.True(read.Initialized);
            return manager;
        }

        [Fact]
        public void SampleConnectorsLoadFromTheAddInsFolderAndAnswerAnInvoke()
        {
            AppInstance server = AddFolderDatabase(), client = AddFolderDatabase();
            try
            {
                ConnectivityManager manager = LoadFromAddInsFolder(server, "ServerSide");
                var document = (Document)manager.InvokeMethod("ServerSide:GetDocument", new object[] { "user-1", "doc-7", "Приход" });
                Assert.Equal("doc-7", document.Id);
                Assert.Equal("Приход", document.DocumentTypeName);

                // The client-side sample has no methods: its invoke answers nothing.
                manager = LoadFromAddInsFolder(client, "ClientSide");
                Assert.Null(manager.InvokeMethod("ClientSide:GetDocument", new object[] { "user-1", "doc-7", "Приход" }));
            }
            finally { RemoveDatabase(server); RemoveDatabase(client); }
        }
    }
}
