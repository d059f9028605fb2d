using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace Enterprise.Tests
{
    // 023's Cassini server, started as its users start it: the print server (065) `/debug` hosts the folder of its exe
    // (the web root, with bin/) under /Zalvavik on the configured serverPort; a web service there answers over SOAP.
    public class CassiniTests
    {
        internal static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        internal static string Send(string url, string body, string soapAction, Action<HttpWebRequest> prepare = null)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Proxy = null;
            request.Timeout = 60000;
            prepare?.Invoke(request);
            if (body != null)
            {
                request.Method = "POST";
                request.ContentType = "text/xml; charset=utf-8";
                request.Headers["SOAPAction"] = soapAction;
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                using (var s = request.GetRequestStream()) s.Write(bytes, 0, bytes.Length);
            }
            try
            {
                using (var response = request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream())) return reader.ReadToEnd();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                using (var reader = new StreamReader(ex.Response.GetResponseStream()))
                    return ((HttpWebResponse)ex.Response).StatusCode + " " + reader.ReadToEnd();
            }
        }

        /// <summary>
        /// A copy of the print server's folder (out/PrintServer: the exe, the web root files and bin/) in a temporary
        /// folder, with serverPort set to a free loopback port.
        /// </summary>
        internal static string CopyPrintServer(out int port)
        {
            string root = Path.Combine(Path.GetTempPath(), "cassini-" + Guid.NewGuid().ToString("N"));
            string source = Path.Combine(ProgramRunner.OutDir, "PrintServer");
            foreach (string dir in Directory.GetDirectories(source, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(root + dir.Substring(source.Length));
            Directory.CreateDirectory(root);
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
                File.Copy(file, root + file.Substring(source.Length));
            port = FreePort();
            File.WriteAllText(Path.Combine(root, "Alnotor.PrintServer.exe.config"),
                "<?xml version=\"1.0\"?><configuration><appSettings><add key=\"serverPort\" value=\"" + port + "\"/></appSettings></configuration>");
            return root;
        }

        /// <summary>
        /// Starts `mono Alnotor.PrintServer.exe /debug` in root and waits until /Zalvavik/ answers with the info page;
        /// its printers' CUPS server is cupsServer, when given.
        /// </summary>
        internal static Process StartPrintServer(string root, int port, string cupsServer = null)
        {
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(root, "Alnotor.PrintServer.exe") + "\" /debug")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = root,
            };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.EnvironmentVariables["WINSPOOL_STORE"] = Path.Combine(root, "winspool"); // the raw printers' spooler
            if (cupsServer != null)
                psi.EnvironmentVariables["CUPS_SERVER"] = cupsServer;
            var server = Process.Start(psi);
            ProgramRunner.Drain(server);
            string info = null;
            for (int i = 0; i < 60 && info == null; i++)
            {
                try { info = Send("http://127.0.0.1:" + port + "/Zalvavik/", null, null); }
                catch (WebException) { Thread.Sleep(500); }
            }
            Assert.Contains("Печать Драйвер 1С ПРОФ", info);
            return server;
        }

        internal static void Stop(Process server, string root)
        {
            server.Kill();
            server.WaitForExit(10000);
            try { Directory.Delete(root, true); } catch { }
        }

        [Fact]
        public void PrintServerDebugServesWebServiceOverSoap()
        {
            int port;
            string root = CopyPrintServer(out port);
            File.WriteAllText(Path.Combine(root, "calc.asmx"),
                "<%@ WebService Language=\"C#\" Class=\"Calc\" %>\n" +
                "[System.Web.Services.WebService(Namespace = \"http://t/\")]\n" +
                "public class Calc : System.Web.Services.WebService { [System.Web.Services.WebMethod] public int Add(int a, int b) { return a + b; } }\n");

            using (var server = StartPrintServer(root, port))
            {
                try
                {
                    string baseUrl = "http://127.0.0.1:" + port + "/Zalvavik/";
                    string answer = Send(baseUrl + "calc.asmx",
                        "<?xml version=\"1.0\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                        "<Add xmlns=\"http://t/\"><a>2</a><b>40</b></Add></soap:Body></soap:Envelope>", "\"http://t/Add\"");
                    Assert.Contains("<AddResult>42</AddResult>", answer);

                    Assert.StartsWith("NotFound", Send(baseUrl + "missing.asmx",
                        "<?xml version=\"1.0\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body/></soap:Envelope>", "\"http://t/Add\""));
                }
                finally
                {
                    Stop(server, root);
                }
            }
        }

        [Fact]
        public void HeadRequestAcceptingGzipWithLongContentLengthAnswers()
        {
            int port;
            string root = CopyPrintServer(out port);
            // Drives the worker request as .NET's HttpResponse does for a HEAD: a Content-Length over 1024, no body.
            File.WriteAllText(Path.Combine(root, "head.ashx"),
                "<%@ WebHandler Language=\"C#\" Class=\"HeadHandler\" %>\n" +
                "public class HeadHandler : System.Web.IHttpHandler { public bool IsReusable { get { return false; } }\n" +
                " public void ProcessRequest(System.Web.HttpContext context) {\n" +
                "  var wr = (System.Web.HttpWorkerRequest)((System.IServiceProvider)context).GetService(typeof(System.Web.HttpWorkerRequest));\n" +
                "  wr.SendStatus(200, \"OK\"); wr.SendCalculatedContentLength(4000); wr.FlushResponse(true); } }\n");

            using (var server = StartPrintServer(root, port))
            {
                try
                {
                    var request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + port + "/Zalvavik/head.ashx");
                    request.Proxy = null;
                    request.Timeout = 30000;
                    request.Method = "HEAD";
                    request.Headers["Accept-Encoding"] = "gzip";
                    using (var response = (HttpWebResponse)request.GetResponse())
                        Assert.Equal(4000, response.ContentLength);
                }
                finally
                {
                    Stop(server, root);
                }
            }
        }
    }
}
