using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web.Services;
using System.Xml;
using Alnotor.DataCollection.Remoting;
using Xunit;

namespace Enterprise.Tests
{
    // The service a host publishes: RemotingServices.RegisterService(url, type), then a Channel on a port.
    [WebService(Namespace = "http://remoting.test/")]
    public class RemotingTestService
    {
        [WebMethod]
        public int Add(int a, int b) { return a + b; }

        [WebMethod]
        public string Fail(string reason) { throw new InvalidOperationException(reason); }
    }

    public class RemotingTests
    {
        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        // Posts a SOAP call as a web-service client does and returns the response envelope.
        static XmlDocument Call(int port, string url, string method, string args)
        {
            string body = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                "<" + method + " xmlns=\"http://remoting.test/\">" + args + "</" + method + ">" +
                "</soap:Body></soap:Envelope>";
            byte[] data = Encoding.UTF8.GetBytes(body);
            for (int attempt = 0; ; attempt++)
            {
                var req = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + port + url);
                req.Method = "POST";
                req.ContentType = "text/xml; charset=utf-8";
                req.Headers.Add("SOAPAction", "\"http://remoting.test/" + method + "\"");
                req.ServicePoint.Expect100Continue = false;
                req.KeepAlive = false;
                req.Timeout = 10000;
                try
                {
                    using (Stream s = req.GetRequestStream())
                        s.Write(data, 0, data.Length);
                    using (var resp = (HttpWebResponse)req.GetResponse())
                    using (var reader = new StreamReader(resp.GetResponseStream(), Encoding.UTF8))
                    {
                        Assert.Equal(HttpStatusCode.OK, resp.StatusCode);
                        Assert.StartsWith("text/xml", resp.ContentType);
                        var doc = new XmlDocument();
                        doc.LoadXml(reader.ReadToEnd());
                        return doc;
                    }
                }
                catch (WebException e) when (e.Status == WebExceptionStatus.ConnectFailure && attempt < 50)
                {
                    Thread.Sleep(100); // the channel binds on its listening thread
                }
            }
        }

        static XmlNode Find(XmlDocument doc, string localName)
        {
            XmlNodeList nodes = doc.GetElementsByTagName(localName, "*");
            return nodes.Count > 0 ? nodes[0] : null;
        }

        static void Serve(string url, Action<int> calls)
        {
            RemotingServices.RegisterService(url, typeof(RemotingTestService));
            int port = FreePort();
            var channel = new Channel("test", port);
            channel.Open();
            try { calls(port); }
            finally
            {
                Thread.Sleep(200); // let the session see the client's close before the channel closes it
                channel.Close();
            }
        }

        [Fact]
        public void ChannelAnswersSoapCallWithResultInServiceNamespace()
        {
            Serve("/test/Calc.asmx", port =>
            {
                XmlDocument doc = Call(port, "/test/Calc.asmx", "Add", "<a>2</a><b>40</b>");
                XmlNode response = Find(doc, "AddResponse");
                Assert.NotNull(response);
                Assert.Equal("http://remoting.test/", response.NamespaceURI);
                Assert.Equal("42", Find(doc, "AddResult").InnerText);
            });
        }

        [Fact]
        public void UnknownMethodAndThrowingMethodAnswerSoapFault()
        {
            Serve("/test/Faults.asmx", port =>
            {
                XmlDocument doc = Call(port, "/test/Faults.asmx", "Subtract", "<a>2</a><b>40</b>");
                Assert.NotNull(Find(doc, "Fault"));
                Assert.Equal("Server", Find(doc, "faultcode").InnerText);
                Assert.Equal(typeof(MissingMemberException).FullName, Find(doc, "exceptionType").InnerText);
                Assert.Contains("Subtract", Find(doc, "faultstring").InnerText);

                // the service's own exception, not the reflection wrapper, goes back to the client
                doc = Call(port, "/test/Faults.asmx", "Fail", "<reason>disk full</reason>");
                Assert.Equal(typeof(InvalidOperationException).FullName, Find(doc, "exceptionType").InnerText);
                Assert.Equal("disk full", Find(doc, "faultstring").InnerText);
                Assert.Equal("Fail", Find(doc, "faultactor").InnerText);
            });
        }
    }
}
