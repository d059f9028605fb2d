using System;
using System.Linq;
using System.Reflection;
using Alnotor.Connectivity;
using Alnotor.Connectivity.OneC;
using Alnotor.Warehouse;
using Xunit;
using DcXmlSerializer = Alnotor.DataCollection.Xml.XmlSerializer;

namespace Enterprise.Tests
{
    /// <summary>
    /// 115's connectors in the model: ConnectivityService finds them by reflection, and a saved connector
    /// collection (the settings the designer writes) reads back, an entry of an unknown type kept as it was.
    /// </summary>
    public class ConnectivityServiceTests
    {
        // ConnectivityService is internal to the model; it is called as the model calls it.
        private static ConnectorCollection FindConnectors(ConnectorCollection connectors)
        {
            Type service = typeof(WarehouseModelReference).Assembly.GetType("Alnotor.Warehouse.ConnectivityService", true);
            service.GetMethod("FindConnectors", BindingFlags.Public | BindingFlags.Static).Invoke(null, new object[] { connectors });
            return connectors;
        }

        [Fact]
        public void FindConnectors_creates_the_models_connectors_each_named_by_its_type()
        {
            var connectors = FindConnectors(new ConnectorCollection());

            Assert.IsType<OneC_8_Connector>(connectors.FindById("OneC_8_Connector"));
            Assert.IsType<Alnotor.Connectivity.OneC.V77.OneC_77_Connector>(connectors.FindById("OneC_77_Connector"));
            // CloudLite's Id is fixed, so it keeps it.
            Assert.IsType<Alnotor.Connectivity.CloudLite.CloudLiteConnector>(connectors.FindById("InternetExchangeConnector"));
            // Only IConnector types: the Excel/CSV exchange is a plug-in (IPlugin), not a connector.
            Assert.DoesNotContain(connectors.Cast<IConnectivityBase>(), c => c is Alnotor.Connectivity.ExcelCsv.ExcelCsvConnector);
        }

        [Fact]
        public void FindConnectors_skips_a_type_it_cannot_name_and_a_second_of_the_same_Id()
        {
            var connectors = FindConnectors(new ConnectorCollection());
            int found = connectors.Count;

            // UnknownConnector's Id has no setter, so it cannot be given its type name.
            Assert.DoesNotContain(connectors.Cast<IConnectivityBase>(), c => c is UnknownConnector);
            // Two TaxcomEDOConnector types (two namespaces) get one Id: the collection takes the first only.
            Assert.Single(connectors.Cast<IConnectivityBase>(), c => c.Id == "TaxcomEDOConnector");
            // Found again into the same collection: every Id is taken, nothing is added.
            FindConnectors(connectors);
            Assert.Equal(found, connectors.Count);
        }

        [Fact]
        public void Saved_connector_collection_reads_back_and_keeps_an_unknown_connector_as_written()
        {
            const string partner = "<PartnerConnector id=\"partner\" timeoutBehavaior=\"ReInvoke\" enabled=\"True\"><Route>a</Route></PartnerConnector>";
            var serializer = new DcXmlSerializer();
            WarehouseModelReference.FillSerializer(serializer);
            serializer.SubscribeReadUnknownType += UnknownConnector.SubscribeReadUnknownType;
            var saved = new ConnectorCollection();
            saved.Add(new OneC_8_Connector { Id = "erp", Path = "/srv/base", User = "store", Timeout = 5000, TimeoutBehavaior = TimeoutBehavaior.ReInvoke });
            string xml = serializer.Serialize(saved).Replace("count=\"1\"", "count=\"2\"").Replace("</ConnectorCollection>", partner + "</ConnectorCollection>");

            var read = (ConnectorCollection)serializer.Deserialize(xml);

            var oneC = Assert.IsType<OneC_8_Connector>(read.FindById("erp"));
            Assert.Equal("/srv/base", oneC.Path);
            Assert.Equal("store", oneC.User);
            Assert.Equal(5000, oneC.Timeout);
            Assert.Equal(TimeoutBehavaior.ReInvoke, oneC.TimeoutBehavaior);
            Assert.Equal(OneC_8_Connector.ConnectorTypeName.ComConnector, oneC.OneCTypeName);
            var unknown = Assert.IsType<UnknownConnector>(read.FindById("partner"));
            Assert.True(((IConnectivityBase)unknown).Enabled);
            Assert.Equal(TimeoutBehavaior.ReInvoke, ((IConnector)unknown).TimeoutBehavaior);
            Assert.Contains(partner, serializer.Serialize(read));
        }
    }
}
