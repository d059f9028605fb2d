extern alias client;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web.Services.Protocols;
using Alnotor.Infrastructure;
using Alnotor.Warehouse;
using Xunit;

namespace Enterprise.Tests
{
    // The print server's job (065 hosting 131's printing web application): `Alnotor.PrintServer.exe /debug` serves
    // PrintingService.asmx; a label printed through the service's client (141's proxy, as the data server calls it)
    // reaches the network printer named in Web.config, here a listener on loopback; an unknown printer is refused.
    public class PrintServerTests
    {
        [Fact]
        public void PrintLabelReachesNetworkPrinterAndUnknownPrinterIsRefused()
        {
            var printer = new TcpListener(IPAddress.Loopback, 0);
            int port;
            string root = CassiniTests.CopyPrintServer(out port);
            Task<string> received = ListenAsNetworkPrinter(printer, root, "Zebra");
            using (var server = CassiniTests.StartPrintServer(root, port))
            {
                try
                {
                    var service = new Alnotor.Infrastructure.PrintingService.PrintingService();
                    service.Url = "http://127.0.0.1:" + port + "/Zalvavik/PrintingService.asmx";
                    service.Proxy = null;

                    Assert.True(service.PrintLabelDirectFromTemplate("Zebra", "^XA^FO50,50^BCN,100^FD<Barcode>^FS^PQ<LabelsCount>^XZ",
                        new[] { "Barcode" }, new object[] { "4601234567890" }, 2));
                    Assert.True(received.Wait(30000));
                    Assert.Equal("^XA^FO50,50^BCN,100^FD4601234567890^FS^PQ2^XZ", received.Result);

                    Assert.False(service.PrintLabelDirectFromTemplate("Unknown", "^XA^XZ", new string[0], new object[0], 1));
                }
                finally
                {
                    printer.Stop();
                    CassiniTests.Stop(server, root);
                }
            }
        }

        // A network printer given in Web.config by address and port alone, without the protocol, is a TCP printer.
        [Fact]
        public void PrinterGivenByAddressAndPortAloneIsATcpPrinter()
        {
            var info = Alnotor.ZalvaVik.Printing.PrinterInfo.Parse("Zebra", "127.0.0.1:9100");
            Assert.Equal(ProtocolType.Tcp, info.Protocol);
            Assert.Equal("127.0.0.1", info.Address);
            Assert.Equal(9100, info.Port);
        }

        /// <summary>
        /// The network printer name in root's Web.config, a listener on loopback: the task gives what one job sent.
        /// </summary>
        static Task<string> ListenAsNetworkPrinter(TcpListener printer, string root, string name)
        {
            printer.Start();
            File.WriteAllText(Path.Combine(root, "Web.config"),
                "<?xml version=\"1.0\"?><configuration><configSections>" +
                "<section name=\"printers\" type=\"System.Configuration.DictionarySectionHandler\" /></configSections>" +
                "<printers><add key=\"" + name + "\" value=\"tcp:127.0.0.1:" + ((IPEndPoint)printer.LocalEndpoint).Port +
                "\" /></printers></configuration>");
            return Task.Run(() =>
            {
                using (TcpClient client = printer.AcceptTcpClient())
                using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
                    return reader.ReadToEnd();
            });
        }

        // The service's trial print (TestDirectPrint): the pallet label template, read by its name from the web
        // root's LabelTemplates folder (PrintLabelDirect), goes to the printer PM4i-A with its barcode and count; with
        // no such template it answers false.
        [Fact]
        public void TestDirectPrintReadsTheNamedTemplate()
        {
            var printer = new TcpListener(IPAddress.Loopback, 0);
            int port;
            string root = CassiniTests.CopyPrintServer(out port);
            Task<string> received = ListenAsNetworkPrinter(printer, root, "PM4i-A");
            using (var server = CassiniTests.StartPrintServer(root, port))
            {
                try
                {
                    string url = "http://127.0.0.1:" + port + "/Zalvavik/PrintingService.asmx";
                    string call = "<?xml version=\"1.0\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">" +
                        "<soap:Body><TestDirectPrint xmlns=\"http://alnotor.ru/EasyWarehousePrinting\" /></soap:Body></soap:Envelope>";
                    string action = "\"http://alnotor.ru/EasyWarehousePrinting/TestDirectPrint\"";
                    Assert.Contains("<TestDirectPrintResult>false</TestDirectPrintResult>", CassiniTests.Send(url, call, action));

                    Directory.CreateDirectory(Path.Combine(root, "LabelTemplates"));
                    File.WriteAllText(Path.Combine(root, "LabelTemplates", "ЭтикеткаПаллеты.raw"), "^XA^FD<Barcode>^FS^PQ<LabelsCount>^XZ");
                    Assert.Contains("<TestDirectPrintResult>true</TestDirectPrintResult>", CassiniTests.Send(url, call, action));
                    Assert.True(received.Wait(30000));
                    Assert.Equal("^XA^FD12345678^FS^PQ17^XZ", received.Result);
                }
                finally
                {
                    printer.Stop();
                    CassiniTests.Stop(server, root);
                }
            }
        }

        // The text label job from the handheld client's start: a label action prints on the server's printer (sp://p1);
        // the data server (no directPrint) hands the printer's name and the template to the print server
        // (PrintLabelFromXml), which prints it as a raw job on the spooler's printer of that name.
        [Fact]
        public void ClientsLabelOnTheServersPrinterIsARawJobOfThePrintServer()
        {
            int printPort;
            string printRoot = CassiniTests.CopyPrintServer(out printPort);
            string printers = Directory.CreateDirectory(Path.Combine(printRoot, "winspool", "printers")).FullName;
            File.WriteAllText(Path.Combine(printers, "Zebra"), "ZDesigner\nUSB001\n");
            using (var printServer = CassiniTests.StartPrintServer(printRoot, printPort))
            {
                string root = null, url;
                Alnotor.DataStorage admin;
                AppInstanceSettings settings;
                var server = ClientExchangeTests.StartServerWithOperator(out root, out url, out admin, out settings,
                    "Server/LabelTemplates/Box.lbl", "^XA^FDbox^FS^PQ{bthlblqty}^XZ", "Server/LabelTemplates/Line.lbl", "^XA^FD{Barcode}^FS^XZ");
                try
                {
                    settings.Mode = AppInstanceMode.Server;
                    settings.ServerSettings.DataService.Enabled = true;
                    settings.ServerSettings.PrintService.Port = (ushort)printPort;
                    AppInstanceSettings.SaveSettings(settings, Path.Combine(root, "db"));
                    var zebra = new Printer { Id = "p1", PrinterName = "Zebra", ConnectionString = "Zebra" };
                    PrintersBook.Printers.Add(zebra);
                    try { admin.SetPrintersBook(WarehouseModel.Serializer.Serialize(typeof(PrintersBook))); }
                    finally { PrintersBook.Printers.Remove(zebra); }

                    ClientDriverDomain.Get<ClientExchangeTests.Runner>().PrintOnServerPrinter(url, "Ivanov", "p1", "Box");
                    Assert.Equal("^XA^FDbox^FS^PQ1^XZ", File.ReadAllText(Path.Combine(printRoot, "winspool", "jobs", "Zebra-1.prn")));

                    // A label a line (the action's items): the client sends the rows' values as one multi-print, the
                    // print server prints them as one job.
                    ClientDriverDomain.Get<Runner>().PrintLinesOnServerPrinter(url, "p1", "Line", "4601234567890", "4601234567891");
                    Assert.Equal("^XA^FD4601234567890^FS^XZ^XA^FD4601234567891^FS^XZ",
                        File.ReadAllText(Path.Combine(printRoot, "winspool", "jobs", "Zebra-2.prn")));
                }
                finally
                {
                    DataServerTests.Stop(server, root);
                    CassiniTests.Stop(printServer, printRoot);
                }
            }
        }

        // A text label (a template that is no XML) printed as the data server's PrintingManager prints it: the
        // session's values fill the template, and the text is one raw job on the spooler's printer (the winspool
        // stand-in's store); a printer the spooler doesn't know fails the call.
        [Fact]
        public void TextLabelIsARawJobAndUnknownPrinterFails()
        {
            int port;
            string root = CassiniTests.CopyPrintServer(out port);
            string printers = Directory.CreateDirectory(Path.Combine(root, "winspool", "printers")).FullName;
            File.WriteAllText(Path.Combine(printers, "Label printer"), "Generic / Text Only\nUSB001\n");
            using (var server = CassiniTests.StartPrintServer(root, port))
            {
                try
                {
                    var service = new Alnotor.Infrastructure.PrintingService.PrintingService();
                    service.Url = "http://127.0.0.1:" + port + "/Zalvavik/PrintingService.asmx";
                    service.Proxy = null;

                    Assert.True(service.PrintLabelFromXml("Label printer", "^XA^FO50,50^FD{Barcode}^FS^PQ{bthlblqty}^XZ",
                        new[] { "Barcode" }, new object[] { "4601234567890" }, 2, null));
                    Assert.Equal("^XA^FO50,50^FD4601234567890^FS^PQ2^XZ",
                        File.ReadAllText(Path.Combine(root, "winspool", "jobs", "Label printer-1.prn")));

                    Assert.Throws<SoapException>(() => service.PrintLabelFromXml("Unknown", "^XA^FD{Barcode}^FS^XZ",
                        new[] { "Barcode" }, new object[] { "1" }, 1, null));
                }
                finally
                {
                    CassiniTests.Stop(server, root);
                }
            }
        }

        /// <summary>Runs in the client's domain (ClientDomain).</summary>
        public class Runner : MarshalByRefObject
        {
            /// <summary>
            /// The client's start against the data server; a label action prints a label for each of the lines (its
            /// items, the session's Lines; the key Barcode is the line) on the server's printer, the demo print
            /// licence's message closed as the user would.
            /// </summary>
            public void PrintLinesOnServerPrinter(string url, string printerId, string labelName, params string[] lines)
            {
                ClientExchangeTests.Runner.SignIn(url, "Ivanov");
                client::Alnotor.Warehouse.Compact.ActionSession.ActiveSession["Lines"] = lines;
                var action = new client::Alnotor.Warehouse.Compact.PrintLabelAction { LabelName = labelName, Printer = "sp://" + printerId, ItemsForPrint = "{Lines}" };
                action.Keys.Add("Barcode");
                action.Values.Add("{Item}");
                var closeMessages = new System.Windows.Forms.Timer { Interval = 200 };
                closeMessages.Tick += (s, e) =>
                {
                    foreach (System.Windows.Forms.Form f in System.Windows.Forms.Application.OpenForms)
                        if (f.Modal) { f.Close(); break; }
                };
                closeMessages.Start();
                action.Begin();
                closeMessages.Stop();
            }
        }
    }
}
