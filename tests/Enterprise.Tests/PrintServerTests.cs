using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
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
            printer.Start();
            int printerPort = ((IPEndPoint)printer.LocalEndpoint).Port;
            Task<string> received = Task.Run(() =>
            {
                using (TcpClient client = printer.AcceptTcpClient())
                using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
                    return reader.ReadToEnd();
            });

            int port;
            string root = CassiniTests.CopyPrintServer(out port);
            File.WriteAllText(Path.Combine(root, "Web.config"),
                "<?xml version=\"1.0\"?><configuration><configSections>" +
                "<section name=\"printers\" type=\"System.Configuration.DictionarySectionHandler\" /></configSections>" +
                "<printers><add key=\"Zebra\" value=\"tcp:127.0.0.1:" + printerPort + "\" /></printers></configuration>");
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
    }
}
