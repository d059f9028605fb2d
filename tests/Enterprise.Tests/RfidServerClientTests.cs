using System;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Threading.Tasks;
using MelleVia.Printing.Management.RfidServerService;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// 043's WCF client of the RFID server's SOAP service against a loopback listener playing the server: the request
    /// carries the operation's message contract, the reply's result comes back.
    /// </summary>
    public class RfidServerClientTests
    {
        [Fact]
        public void RegisterKnownObjectsAndIsConnectedGoOverSoap()
        {
            int port;
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/rfid/");
            listener.Start();
            var requests = new StringBuilder();
            Task server = Task.Run(() =>
            {
                for (int i = 0; i < 2; i++)
                {
                    HttpListenerContext ctx = listener.GetContext();
                    string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                    requests.Append(body);
                    string result = body.Contains("ReaderIsConnected")
                        ? "<ReaderIsConnectedResponse xmlns=\"http://tempuri.org/\"><ReaderIsConnectedResult>true</ReaderIsConnectedResult></ReaderIsConnectedResponse>"
                        : "<RegisterKnownObjectsResponse xmlns=\"http://tempuri.org/\" />";
                    byte[] reply = Encoding.UTF8.GetBytes("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>"
                        + result + "</s:Body></s:Envelope>");
                    ctx.Response.ContentType = "text/xml; charset=utf-8";
                    ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                    ctx.Response.Close();
                }
            });
            try
            {
                var client = new RfidServiceApiSoapClient(new BasicHttpBinding(),
                    new EndpointAddress("http://127.0.0.1:" + port + "/rfid/RfidServiceApi.asmx"));

                client.RegisterKnownObjects(new ArrayOfString { "3000E2001234", "3000E2005678" }, "tx-1");
                bool connected = client.ReaderIsConnected("conn-1");

                Assert.True(connected);
                Assert.True(server.Wait(5000));
                string sent = requests.ToString();
                Assert.Contains("<string>3000E2005678</string>", sent);
                Assert.Contains("<transactionId>tx-1</transactionId>", sent);
                Assert.Contains("<connectionId>conn-1</connectionId>", sent);
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
