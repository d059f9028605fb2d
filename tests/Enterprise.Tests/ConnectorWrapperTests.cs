using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using Alnotor.Warehouse;
using Alnotor.ZalvaVik.Interop;
using Xunit;

namespace Enterprise.Tests
{
    // 115's COM wrapper Alnotor.ZalvaVik.Interop.ConnectorWrapper (Alnotor.Warehouse.Com), called as a COM host calls it,
    // against a loopback HTTP server that answers as the data server's DataStorage.asmx does.
    public class ConnectorWrapperTests
    {
        const string Ns = "http://alnotor.ru/EasyWarehouse";

        static string Envelope(string body)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" + body +
                "</soap:Body></soap:Envelope>";
        }

        static string Response(string method, string result)
        {
            return Envelope("<" + method + "Response xmlns=\"" + Ns + "\"><" + method + "Result>" +
                System.Security.SecurityElement.Escape(result) + "</" + method + "Result></" + method + "Response>");
        }

        // Serves requests on a loopback port until the test ends: each SOAPAction's method name picks its
        // (status, envelope); the request bodies are kept by method name.
        static void WithServer(Dictionary<string, Tuple<int, string>> answers, Action<string, Dictionary<string, XmlDocument>> test)
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/zalvavik/");
            listener.Start();
            var seen = new Dictionary<string, XmlDocument>();
            var serving = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = listener.GetContext();
                        string action = context.Request.Headers["SOAPAction"].Trim('"');
                        string method = action.Substring(action.LastIndexOf('/') + 1);
                        var doc = new XmlDocument();
                        using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                            doc.LoadXml(reader.ReadToEnd());
                        lock (seen) seen[method] = doc;
                        Tuple<int, string> answer = answers[method];
                        byte[] data = Encoding.UTF8.GetBytes(answer.Item2);
                        context.Response.StatusCode = answer.Item1;
                        context.Response.ContentType = "text/xml; charset=utf-8";
                        context.Response.OutputStream.Write(data, 0, data.Length);
                        context.Response.Close();
                    }
                }
                catch (HttpListenerException) { }
                catch (ObjectDisposedException) { }
                catch (InvalidOperationException) { }
            }) { IsBackground = true };
            serving.Start();
            try
            {
                test("http://127.0.0.1:" + port + "/zalvavik/DataStorage.asmx", seen);
            }
            finally
            {
                listener.Close();
            }
        }

        [Fact]
        public void InvokeRemoteMethodReturnsServerResultAndAddress()
        {
            // The server's reply: the method's result wrapped in an InvokeResult, in the model's XML form.
            string reply = WarehouseModel.Serializer.Serialize(new InvokeResult { Result = 42, Wrapped = true });
            var answers = new Dictionary<string, Tuple<int, string>>
            {
                { "GetServerSession", Tuple.Create(200, Response("GetServerSession", "")) },
                { "InvokeRemoteMethod", Tuple.Create(200, Response("InvokeRemoteMethod", reply)) },
            };
            WithServer(answers, (url, seen) =>
            {
                IConnectorWrapper wrapper = new ConnectorWrapper();
                wrapper.Create();
                wrapper.Initialize(url);

                string result, address;
                wrapper.InvokeRemoteMethod("Documents,Get", "doc-7", typeof(int), out result, out address);

                Assert.Equal("42", result);
                Assert.Equal(url.Substring(0, url.LastIndexOf('/')), address);
                XmlNode call = seen["InvokeRemoteMethod"].GetElementsByTagName("InvokeRemoteMethod", Ns)[0];
                Assert.Equal("Documents/Get", call["methodPath", Ns].InnerText);
                Assert.Equal("doc-7", call["invokeArgs", Ns].InnerText);
                Assert.Contains("<DeviceId>CP-" + Alnotor.WinMachineHardwareId.Value() + "</DeviceId>", call["deviceInfoXml", Ns].InnerText);
            });
        }

        [Fact]
        public void FaultWithDetailBecomesApplicationExceptionWithServerMessage()
        {
            string fault = Envelope("<soap:Fault><faultcode>soap:Server</faultcode>" +
                "<faultstring>Server was unable to process request.</faultstring>" +
                "<detail><SoapExceptionDetail><DetailedMessage>Document doc-7 not found</DetailedMessage></SoapExceptionDetail></detail></soap:Fault>");
            var answers = new Dictionary<string, Tuple<int, string>>
            {
                { "GetServerSession", Tuple.Create(200, Response("GetServerSession", "")) },
                { "InvokeRemoteMethod", Tuple.Create(500, fault) },
            };
            WithServer(answers, (url, seen) =>
            {
                var wrapper = new ConnectorWrapper();
                wrapper.Create();
                wrapper.Initialize(url);

                string result, address;
                var e = Assert.Throws<ApplicationException>(() =>
                    wrapper.InvokeRemoteMethod("Documents,Get", "doc-7", typeof(int), out result, out address));

                Assert.Equal("Document doc-7 not found", e.Message);
                Assert.IsType<System.Web.Services.Protocols.SoapException>(e.InnerException);
            });
        }
    }
}
