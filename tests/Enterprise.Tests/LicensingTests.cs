using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Enterprise.Tests
{
    public class LicensingTests
    {
        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// "Alnotor.Update.exe /forceupdate &lt;address&gt;" asks the given address for the updates list while its
        /// window starts. The address is a loopback listener; the registry (MONO_REGISTRY_PATH) holds the
        /// ActiveSync key, so the window does not stop at the "ActiveSync is not installed" question first.
        /// </summary>
        [Fact]
        public async Task UpdaterForceUpdateRequestsTheGivenUpdatesList()
        {
            string dir = Path.Combine(Path.GetTempPath(), "update-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "registry", "LocalMachine", "software", "microsoft", "windows",
                "currentversion", "app paths", "ceappmgr.exe"));
            int port = FreePort();
            string url = "http://127.0.0.1:" + port + "/updates/list.xml";
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/updates/");
            listener.Start();
            Process p = null;
            try
            {
                var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(ProgramRunner.OutDir, "Alnotor.Update.exe") + "\" /forceupdate " + url)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                };
                psi.EnvironmentVariables["MONO_IOMAP"] = "all";
                psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(dir, "registry");
                foreach (var name in new[] { "http_proxy", "HTTP_PROXY", "all_proxy", "ALL_PROXY" })
                    psi.EnvironmentVariables.Remove(name);
                p = Process.Start(psi);
                p.OutputDataReceived += (s, e) => { };
                p.ErrorDataReceived += (s, e) => { };
                p.BeginOutputReadLine();
                p.BeginErrorReadLine();

                var request = listener.GetContextAsync();
                Assert.True(await Task.WhenAny(request, Task.Delay(TimeSpan.FromSeconds(60))) == request, "no request to " + url);
                var context = await request;
                Assert.Equal("GET", context.Request.HttpMethod);
                Assert.Equal("/updates/list.xml", context.Request.Url.AbsolutePath);
                byte[] body = Encoding.UTF8.GetBytes("<Updates/>");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
                Assert.False(p.HasExited);
            }
            finally
            {
                if (p != null && !p.HasExited)
                    p.Kill();
                p?.WaitForExit(10000);
                listener.Stop();
                Directory.Delete(dir, true);
            }
        }
    }
}
