using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Services.Protocols;
using System.Xml;
using Alnotor;
using Xunit;

namespace Enterprise.Tests
{
    // The data server's SOAP client Alnotor.DataStorage (Alnotor.Infrastructure: 141's and 115's parts) against a
    // loopback HTTP server that answers as the data server's DataStorage.asmx does.
    public class DataStorageProxyTests
    {
        const string Ns = "http://alnotor.ru/EasyWarehouse";

        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        static string Envelope(string body)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" + body +
                "</soap:Body></soap:Envelope>";
        }

        // Serves one request with the given status and envelope; returns the request's SOAPAction and body.
        static async Task<Tuple<string, XmlDocument>> AnswerOne(HttpListener listener, int status, string envelope)
        {
            var request = listener.GetContextAsync();
            Assert.True(await Task.WhenAny(request, Task.Delay(TimeSpan.FromSeconds(30))) == request, "no request");
            HttpListenerContext context = await request;
            var doc = new XmlDocument();
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                doc.LoadXml(reader.ReadToEnd());
            string action = context.Request.Headers["SOAPAction"];
            byte[] data = Encoding.UTF8.GetBytes(envelope);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(data, 0, data.Length);
            context.Response.Close();
            return Tuple.Create(action, doc);
        }

        static void WithServer(Action<HttpListener, DataStorage> test)
        {
            int port = FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/zalvavik/");
            listener.Start();
            try
            {
                var storage = new DataStorage();
                storage.Url = "http://127.0.0.1:" + port + "/zalvavik/DataStorage.asmx";
                storage.Proxy = new WebProxy(); // straight to loopback, whatever the environment's proxy
                storage.Timeout = 30000;
                test(listener, storage);
            }
            finally
            {
                listener.Close();
            }
        }

        [Fact]
        public void SessionCallSendsArgumentAndReadsResultBack()
        {
            WithServer((listener, storage) =>
            {
                var server = AnswerOne(listener, 200, Envelope(
                    "<GetServerSessionResponse xmlns=\"" + Ns + "\"><GetServerSessionResult>&lt;ServerSession Id=\"s-1\"/&gt;</GetServerSessionResult></GetServerSessionResponse>"));

                string result = storage.GetServerSession("s-1");

                Assert.Equal("<ServerSession Id=\"s-1\"/>", result);
                Tuple<string, XmlDocument> seen = server.Result;
                Assert.Equal("\"" + Ns + "/GetServerSession\"", seen.Item1);
                XmlNode call = seen.Item2.GetElementsByTagName("GetServerSession", Ns)[0];
                Assert.NotNull(call);
                Assert.Equal("s-1", call["sessionId", Ns].InnerText);
            });
        }

        [Fact]
        public void SoapFaultBecomesSoapExceptionOnSyncAndAsyncCalls()
        {
            WithServer((listener, storage) =>
            {
                string fault = Envelope("<soap:Fault><faultcode>soap:Server</faultcode>" +
                    "<faultstring>Server was unable to process request. ---&gt; Session not found</faultstring><detail /></soap:Fault>");

                var server = AnswerOne(listener, 500, fault);
                var e = Assert.Throws<SoapException>(() => storage.GetServerSession("gone"));
                Assert.Contains("Session not found", e.Message);
                Assert.Equal("Server", e.Code.Name);
                server.Wait();

                // The event-based call reports the fault through the Completed event (raised through its
                // backing field), and Result rethrows it.
                server = AnswerOne(listener, 500, fault);
                var done = new ManualResetEventSlim();
                GetServerSessionCompletedEventArgs args = null;
                storage.GetServerSessionCompleted += (sender, a) => { args = a; done.Set(); };
                storage.GetServerSessionAsync("gone");
                Assert.True(done.Wait(TimeSpan.FromSeconds(30)), "no completion");
                Assert.IsType<SoapException>(args.Error);
                var inner = Assert.Throws<System.Reflection.TargetInvocationException>(() => args.Result);
                Assert.IsType<SoapException>(inner.InnerException);
                server.Wait();
            });
        }
    }
}
