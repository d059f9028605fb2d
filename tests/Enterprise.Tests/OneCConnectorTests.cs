using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Alnotor.Connectivity;
using Alnotor.Warehouse;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The configuration of a 1C infobase for the COM connector stand-in: two export functions. Their names are Latin:
    /// the connector calls them by reflection with IgnoreCase, and Mono's case-insensitive member lookup misses
    /// Cyrillic names (on Windows the call goes through the COM object's IDispatch).
    /// </summary>
    public class ShopConfigurationStandIn
    {
        public readonly List<string> Received = new List<string>();

        public string AcceptDocument(string documentXml)
        {
            Received.Add(documentXml);
            return "Принят";
        }

        /// <summary>1C answers an error as a string that starts with '#'.</summary>
        public string PostDocument(string documentId)
        {
            return "#Документ " + documentId + " не найден";
        }
    }

    /// <summary>
    /// 104's 1C 8.3 COM connector as the data server takes its add-ins (SqlServerConnectorTests.ServerSerializerWithAddIns):
    /// its saved settings read, the connectivity manager initialises it (V83.COMConnector by its ProgID, here the
    /// stand-in, Connect with the file infobase's connection string and its user's password; a wrong password is
    /// refused) and a document the server has is passed to a 1C export function; a 1C error reply comes back as the
    /// connector's KnownException.
    /// </summary>
    public class OneCConnectorTests
    {
        [Fact]
        public void DocumentIsPassedToOneCAndAOneCErrorComesBackTranslated()
        {
            var infoBase = new ShopConfigurationStandIn();
            string path = Path.Combine(Path.GetTempPath(), "ib-" + Guid.NewGuid().ToString("N"));
            V83.COMConnector.AddInfoBase(path, () => infoBase);
            V83.COMConnector.AddUser(path, "Склад", "кладовщик");
            var serializer = SqlServerConnectorTests.ServerSerializerWithAddIns();
            var connectors = (ConnectorCollection)serializer.Deserialize(
                "<ConnectorCollection count=\"2\"><OneC_83_Connector id=\"onec\" enabled=\"True\" path=\"" + path + "\" user=\"Склад\" password=\"кладовщик\" />" +
                "<OneC_83_Connector id=\"wrong\" enabled=\"True\" path=\"" + path + "\" user=\"Склад\" password=\"угадал\" /></ConnectorCollection>");
            var manager = new ConnectivityManager();
            manager.Connectors.Add(connectors.FindById("onec"));
            manager.Connectors.Add(connectors.FindById("wrong"));
            manager.InitializeAllConnectors(true);
            for (int i = 0; i < 100 && manager.Initializing; i++) Thread.Sleep(50);
            Assert.True(connectors.FindById("onec").Initialized);
            Assert.False(connectors.FindById("wrong").Initialized);

            var document = new Document { Id = "doc-1c", Name = "Приход 5", DocumentTypeName = "Приход" };
            Assert.Equal("Принят", manager.InvokeMethod("onec:AcceptDocument", new object[] { serializer.Serialize(document) }));
            var received = (Document)serializer.Deserialize(Assert.Single(infoBase.Received));
            Assert.Equal("Приход 5", received.Name);

            var error = Assert.Throws<KnownException>(() => manager.InvokeMethod("onec:PostDocument", new object[] { "doc-1c" }));
            Assert.Equal("Документ doc-1c не найден", error.Message);
        }
    }
}
