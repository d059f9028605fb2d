using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// MelleVia.Api's GEPIR client (GEPIRService, the GS1 registry's company prefix lookup over SOAP) in a host whose
    /// configuration points the service's address setting at a loopback listener playing the registry.
    /// </summary>
    public class MelleViaGepirTests
    {
        /// <summary>The host's side, in a domain of its own: the settings and the service are the library's singletons.</summary>
        public class Host : MarshalByRefObject
        {
            public int[] Lookup(string url, string gtin)
            {
                // The service's address setting (Mono reads no application settings in a domain without an entry
                // program, so the host sets it as a program's configuration file would).
                var settings = (System.Configuration.SettingsBase)typeof(MelleVia.GEPIRService).Assembly
                    .GetType("MelleVia.Properties.Settings").GetProperty("Default").GetValue(null);
                settings["MelleVia_org_gs1ru_gs46_Gepir4xService"] = url;
                return new[] { MelleVia.GEPIRService.Instance.GetCompanyPrefixLength(gtin),
                    MelleVia.GEPIRService.Instance.GetCompanyPrefixLength(gtin) };
            }
        }

        /// <summary>
        /// The registry's one licensee gives the prefix's length; an answer with two licensees counts as not found (-1).
        /// </summary>
        [Fact]
        public void CompanyPrefixLengthComesFromTheRegistrysOneLicensee()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/GEPIR40/");
            listener.Start();
            var requests = new StringBuilder();
            Task server = Task.Run(() =>
            {
                foreach (string parties in new[] { "<gS1CompanyPrefix>4607001</gS1CompanyPrefix>",
                    "<gS1CompanyPrefix>4607001</gS1CompanyPrefix></gepirParty><gepirParty xmlns=\"\"><gS1CompanyPrefix>46070</gS1CompanyPrefix>" })
                {
                    HttpListenerContext ctx = listener.GetContext();
                    requests.Append(new StreamReader(ctx.Request.InputStream).ReadToEnd());
                    byte[] reply = Encoding.UTF8.GetBytes("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>"
                        + "<getKeyLicenseeResponse xmlns=\"http://gepir4.ws.gs1.org/\"><gepirParty xmlns=\"\">" + parties
                        + "</gepirParty></getKeyLicenseeResponse></s:Body></s:Envelope>");
                    ctx.Response.ContentType = "text/xml; charset=utf-8";
                    ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                    ctx.Response.Close();
                }
            });
            AppDomain domain = AppDomain.CreateDomain("gepir", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                var host = (Host)domain.CreateInstanceAndUnwrap(typeof(Host).Assembly.FullName, typeof(Host).FullName);

                int[] lengths = host.Lookup("http://127.0.0.1:" + port + "/GEPIR40/Gepir4xService", "04607001771233");

                Assert.Equal(new[] { 7, -1 }, lengths);
                Assert.True(server.Wait(5000));
                Assert.Contains("<requestedKeyCode codeListVersion=\"1\">gtin</requestedKeyCode>", requests.ToString());
                Assert.Contains("<requestedKeyValue>04607001771233</requestedKeyValue>", requests.ToString());
            }
            finally
            {
                listener.Stop();
                AppDomain.Unload(domain);
            }
        }
    }
}
