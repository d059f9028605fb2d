using System;
using System.Threading;
using Alnotor.Connectivity;
using Alnotor.Connectivity.OneC;
using Alnotor.Warehouse;
using Xunit;
using DcXmlSerializer = Alnotor.DataCollection.Xml.XmlSerializer;

namespace Enterprise.Tests
{
    /// <summary>A server connector as add-ins write it: ConnectorBase, methods called by name.</summary>
    public class EchoTestConnector : ConnectorBase
    {
        private bool initialized;
        public int InitCount;

        public override bool Initialized { get { return initialized; } }
        public override void Initialize() { InitCount++; initialized = true; }
        public override void Deinitialize() { initialized = false; }

        public override object InvokeMethod(string methodName, object[] args)
        {
            if (methodName == "Echo.Upper")
                return ((string)args[0]).ToUpperInvariant();
            throw new MissingMethodException("EchoTestConnector", methodName);
        }
    }

#pragma warning disable 618 // OrderedConnector is marked obsolete, but the server events still dispatch to it
    /// <summary>A connector whose event handlers the strategy finds by their attributes.</summary>
    public class TableRequestTestConnector : OrderedConnector
    {
        public string LastArg;

        [EventProcessor(EventType = EventType.TableRequest)]
        public object OnTableRequest(DeviceInfo di, string tableName)
        {
            LastArg = tableName;
            return "rows of " + tableName + " for " + di.DeviceId;
        }
    }
#pragma warning restore 618

    /// <summary>A typical connector: each document event goes to the method subscribed for it.</summary>
    public class DocumentEventsTestConnector : ConnectorTypical
    {
        public string Called;

        public override bool Initialized { get { return true; } }
        public override void Initialize() { }
        public override void Deinitialize() { }
        public override object InvokeMethod(string methodName, object[] args) { Called = methodName; return null; }
    }

    /// <summary>A server connector whose method returns a new list each call.</summary>
    public class ListTestConnector : ConnectorBase
    {
        public override bool Initialized { get { return true; } }
        public override void Initialize() { }
        public override void Deinitialize() { }
        public override object InvokeMethod(string methodName, object[] args) { return new System.Collections.Generic.List<string> { "Cells" }; }
    }

    public class ConnectivityTests
    {
        private static ConnectivityManager StartManager(params IConnectivityBase[] connectors)
        {
            var manager = new ConnectivityManager();
            foreach (var connector in connectors)
                manager.Connectors.Add(connector);
            manager.InitializeAllConnectors(true);
            for (int i = 0; i < 100 && manager.Initializing; i++)
                Thread.Sleep(50);
            return manager;
        }

        [Fact]
        public void Manager_initialises_enabled_connectors_and_invokes_connectorId_method()
        {
            var echo = new EchoTestConnector { Id = "echo", Enabled = true };
            var off = new EchoTestConnector { Id = "off", Enabled = false };
            var manager = StartManager(echo, off);

            Assert.True(echo.Initialized);
            Assert.False(off.Initialized);
            Assert.Equal("ABC", manager.InvokeMethod("echo:Echo.Upper", new object[] { "abc" }));
            Assert.Equal(1, echo.InitCount);
        }

        [Fact]
        public void Invoke_rejects_unknown_connector_id_missing_separator_and_passes_connector_errors()
        {
            var manager = StartManager(new EchoTestConnector { Id = "echo", Enabled = true });

            var unknown = Assert.Throws<ArgumentException>(() => manager.InvokeMethod("nobody:Echo.Upper", new object[] { "x" }));
            Assert.Contains("nobody", unknown.Message);
            Assert.Throws<ArgumentException>(() => manager.InvokeMethod("Echo.Upper", new object[] { "x" }));
            Assert.Null(manager.GetConnectorForMethod("nobody:Echo.Upper", false));
            Assert.Throws<MissingMethodException>(() => manager.InvokeMethod("echo:Echo.Lower", new object[] { "x" }));
        }

        [Fact]
        public void Server_event_runs_the_handler_a_connector_marks_by_attribute()
        {
            var connector = new TableRequestTestConnector { Id = "tables", Enabled = true };
            connector.Initialize();
            ServerConnectorsManager.Intialize(new ServerEventsStrategyBase());
            ServerConnectorsManager.Add(connector);

            Assert.True(ServerConnectorsManager.EventExists(EventType.TableRequest));
            Assert.False(ServerConnectorsManager.EventExists(EventType.DocumentAdded));
            var di = new DeviceInfo { DeviceId = "dev-1" };
            object result = ServerConnectorsManager.RunEvent(EventType.TableRequest, new ServerEventParams(di, null, new object[] { "Cells" }));

            Assert.Equal("Cells", connector.LastArg);
            Assert.Equal("rows of Cells for dev-1", result);
        }

        [Fact]
        public void Server_operation_after_a_handler_that_returned_a_list_leaves_the_list_as_it_was()
        {
            var strategy = new ServerEventsStrategyBase();
            ServerConnectorsManager.Intialize(strategy);
            ServerConnectorsManager.Add(new ListTestConnector { Id = "lists", Enabled = true });
            strategy.AddHandler(new ServerEventInvokeInfo(EventType.TableUploaded, "lists", "Lists.Get"));
            strategy.AddHandler(new ServerEventInvokeInfo(EventType.TableUploaded, "", "Mark"));
            var environment = Alnotor.Warehouse.Environment.Instance;
            Alnotor.Warehouse.Environment.Instance = new Alnotor.Warehouse.Environment();
            var mark = new Operation { Name = "Mark", ServerHosted = true };
            mark.Actions.Add(new AssignAction { Expression = "Marked = 1" });
            Alnotor.Warehouse.Environment.Instance.Operations.Add(mark);
            try
            {
                object result = ServerConnectorsManager.RunEvent(EventType.TableUploaded, new ServerEventParams(new DeviceInfo { DeviceId = "dev-1" }, null, new object[] { "Cells" }));

                Assert.Equal(new[] { "Cells" }, (System.Collections.Generic.List<string>)result);
            }
            finally
            {
                Alnotor.Warehouse.Environment.Instance = environment;
            }
        }

        [Fact]
        public void Document_appointing_and_appointed_events_each_reach_the_method_subscribed_for_it()
        {
            var connector = new DocumentEventsTestConnector { Id = "typical", Enabled = true };
            connector.SubscribeEvent(EventType.DocumentAppointed, "Docs.Appointed");
            connector.SubscribeEvent(EventType.DocumentAppointing, "Docs.Appointing");
            var di = new DeviceInfo { DeviceId = "dev-1" };
            var doc = new Document();
            // The server opens a session for each call before it raises the events.
            ServerSession.Add(di);
            try
            {
                connector.DocumentAppointing(di, doc.DocumentTypeName, doc);
                Assert.Equal("Docs.Appointing", connector.Called);
                connector.DocumentAppointed(di, doc.DocumentTypeName, doc);
                Assert.Equal("Docs.Appointed", connector.Called);
            }
            finally
            {
                ServerSession.Remove(Thread.CurrentThread);
            }
        }

        // The Internet exchange connector's "New external document found" handler is subscribed to the document list
        // event, not to AllEvents (which no event raised for one type reaches).
        [Fact]
        public void Internet_exchange_new_external_document_handler_is_subscribed_to_the_document_list_event()
        {
            var strategy = new ServerEventsStrategyBase();
            strategy.CollectEventHandlers(new Alnotor.Connectivity.CloudLite.CloudLiteConnector { NewExternalDocumentListHandler = "OnNewDocuments" });

            Assert.True(strategy.EventExists(EventType.ListDocuments));
        }

        // A saved connector collection (the settings the designer writes) reads back, an entry of an unknown type kept
        // as it was.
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

        // The 1C HTTP client signing in as a Windows user whose logon fails (wrong password or domain) sends nothing.
        [Fact]
        public void Http_client_with_a_failed_windows_logon_sends_no_request()
        {
            var listener = new System.Net.HttpListener();
            string url = "http://127.0.0.1:" + CassiniTests.FreePort() + "/";
            listener.Prefixes.Add(url);
            listener.Start();
            try
            {
                var received = listener.GetContextAsync();
                var client = new Alnotor.Connectivity.OneC.Http1CClient.AlnotorHttpExtension { Url = url + "hs", Timeout = 3000 };
                client.SetUserNamePassword("win:store@nodomain", "wrong");

                Assert.Throws<InvalidOperationException>(() => client.InvokeWithInpersonation("Ping", "{}", ""));
                Assert.False(received.Wait(300));
            }
            finally
            {
                listener.Close();
            }
        }

        // An XML element with a text value and two attributes, and repeated valued elements followed by another
        // element, convert to JSON: the text once, the array under its own name.
        [Fact]
        public void Xml_with_text_attributes_and_repeated_elements_converts_to_json()
        {
            var data = new UEObject();
            data.FromXml("<doc><item a=\"1\" b=\"2\">text</item><v>1</v><v>2</v><w>3</w></doc>");

            var json = Newtonsoft.Json.Linq.JObject.Parse(data.ToJson())["doc"];

            Assert.Equal("text", (string)json["item"]["#text"]);
            Assert.Equal("2", (string)json["item"]["b"]);
            Assert.Equal("[\"1\",\"2\"]", json["v"].ToString(Newtonsoft.Json.Formatting.None));
            Assert.Equal("3", (string)json["w"]);
        }
    }
}
