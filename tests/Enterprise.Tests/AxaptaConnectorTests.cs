using System;
using System.Runtime.InteropServices;
using System.Threading;
using Alnotor.Connectivity;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>An X++ class for the Business Connector stand-in to answer.</summary>
    public static class InventTableStandIn
    {
        public static string ItemName(string itemId) { return "item " + itemId; }
    }

    /// <summary>
    /// 062's Axapta connector as the data server takes its add-ins (SqlServerConnectorTests.ServerSerializerWithAddIns):
    /// its saved settings read, the connectivity manager initialises it (a logon through the Business Connector,
    /// here its stand-in, which knows the user "store") and calls "connectorId:Class.method", a static method of an Axapta
    /// class; the same user with a wrong password is refused.
    /// </summary>
    public class AxaptaConnectorTests
    {
        [Fact]
        public void ConnectorLogsOnThroughTheBusinessConnectorAndCallsAStaticClassMethod()
        {
            AxaptaCOMConnector.Axapta.AddUser("store", "secret");
            var connectors = (ConnectorCollection)SqlServerConnectorTests.ServerSerializerWithAddIns().Deserialize(
                "<ConnectorCollection count=\"2\"><AxaptaConnector id=\"ax\" enabled=\"True\" userName=\"store\" password=\"secret\" " +
                "objectServer=\"AOS@127.0.0.1:2712\" configurationName=\"Shop\" /><AxaptaConnector id=\"wrong\" enabled=\"True\" " +
                "userName=\"store\" password=\"guess\" objectServer=\"AOS@127.0.0.1:2712\" configurationName=\"Shop\" /></ConnectorCollection>");
            var manager = new ConnectivityManager();
            manager.Connectors.Add(connectors.FindById("ax"));
            manager.Connectors.Add(connectors.FindById("wrong"));
            manager.InitializeAllConnectors(true);
            for (int i = 0; i < 100 && manager.Initializing; i++) Thread.Sleep(50);
            Assert.True(connectors.FindById("ax").Initialized);
            Assert.False(connectors.FindById("wrong").Initialized);

            AxaptaCOMConnector.Axapta.AddClass("InventTable", typeof(InventTableStandIn));
            Assert.Equal("item A-1", manager.InvokeMethod("ax:InventTable.itemName", new object[] { "A-1" }));
            var missing = Assert.Throws<COMException>(() => manager.InvokeMethod("ax:CustTable.find", new object[] { "C-1" }));
            Assert.Contains("CustTable", missing.Message);
        }
    }
}
