using System;
using System.Linq;

namespace Enterprise.Tests
{
    /// <summary>
    /// A label printer on this machine: a CUPS scheduler of its own (cupsd, Debian's cups-daemon) on a free
    /// loopback port, with one queue (a raw one: the paper is the page's own); the process reaches it through CUPS_SERVER.
    /// </summary>
    internal sealed class LabelPrinter : IDisposable
    {
        readonly string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cups-" + Guid.NewGuid().ToString("N"));
        readonly System.Diagnostics.Process cupsd;
        public readonly string Server;

        public LabelPrinter()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Server = "127.0.0.1:" + port;
            foreach (string sub in new[] { "spool", "cache", "state", "log", "tmp" })
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(folder, sub));
            System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "cupsd.conf"),
                "Listen " + Server + "\nBrowsing No\nDefaultAuthType None\n<Location />\n  Order allow,deny\n  Allow all\n</Location>\n");
            System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "cups-files.conf"), "ServerRoot " + folder + "\n" + string.Concat(
                new[] { ("RequestRoot", "spool"), ("CacheDir", "cache"), ("StateDir", "state"), ("TempDir", "tmp"), ("ErrorLog", "log/error_log") }
                .Select(d => d.Item1 + " " + System.IO.Path.Combine(folder, d.Item2) + "\n")));
            System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "printers.conf"),
                "<DefaultPrinter Label>\nInfo Label\nDeviceURI file:///dev/null\nState Idle\nAccepting Yes\nShared No\n</DefaultPrinter>\n");
            cupsd = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("/usr/sbin/cupsd",
                "-f -c " + System.IO.Path.Combine(folder, "cupsd.conf") + " -s " + System.IO.Path.Combine(folder, "cups-files.conf"))
                { UseShellExecute = false });
            var waited = System.Diagnostics.Stopwatch.StartNew();
            while (true)
            {
                try
                {
                    using (new System.Net.Sockets.TcpClient("127.0.0.1", port))
                        break;
                }
                catch (System.Net.Sockets.SocketException) when (waited.Elapsed < TimeSpan.FromSeconds(30) && !cupsd.HasExited)
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
        }

        /// <summary>The documents of the queue's jobs as the scheduler spooled them (its d-files, in order).</summary>
        public string[] Jobs => System.IO.Directory.GetFiles(System.IO.Path.Combine(folder, "spool"), "d*").OrderBy(f => f, StringComparer.Ordinal).ToArray();

        public void Dispose()
        {
            if (!cupsd.HasExited)
                cupsd.Kill();
            cupsd.WaitForExit(10000);
            cupsd.Dispose();
            System.IO.Directory.Delete(folder, true);
        }
    }
}
