// Stand-in for the state goods-marking services that 078_AlnotorMarcyronia's clients call: the True API
// (ISMP: certificate sign-in, code info, documents) and the SUZ/OMS code-ordering service (API v2), on one
// loopback HTTP port, with their state kept in memory. Start: mono out/MarkingServer.exe --port N
// [--participant THUMBPRINT]... [--connection ID]...: the participants it knows (by their certificates' thumbprints)
// and the SUZ connection ids it has issued; sign-in refuses any other.
// It prints "listening http://127.0.0.1:N/" once it serves and stops when its standard input closes.
// With --gs1 DIR it serves the GS1 portal's pages too (Gs1Portal.cs), with --kiz DIR the fur-marking system's (KizSystem.cs),
// with --signer PFX (and --signer-password P) the signing server's (SignServer.cs).
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;

namespace MarkingServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 0;
            Gs1Portal gs1 = null;
            KizSystem kiz = null;
            string signer = null, signerPassword = "";
            var participants = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var connections = new HashSet<string>();
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--port")
                    int.TryParse(args[i + 1], out port);
                else if (args[i] == "--gs1")
                    gs1 = new Gs1Portal(args[i + 1]);
                else if (args[i] == "--kiz")
                    kiz = new KizSystem(args[i + 1]);
                else if (args[i] == "--signer")
                    signer = args[i + 1];
                else if (args[i] == "--signer-password")
                    signerPassword = args[i + 1];
                else if (args[i] == "--participant")
                    participants.Add(args[i + 1]);
                else if (args[i] == "--connection")
                    connections.Add(args[i + 1]);
            if (port <= 0)
            {
                Console.Error.WriteLine("usage: MarkingServer.exe --port N");
                return 2;
            }

            SignServer sign = signer == null ? null : new SignServer(signer, signerPassword);
            var listener = new HttpListener();
            string prefix = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(prefix);
            listener.Start();
            var service = new MarkingService(participants, connections);
            var worker = new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); }
                    catch (Exception) { break; }
                    ThreadPool.QueueUserWorkItem(_ =>
                    {
                        if ((gs1 == null || !gs1.Handle(ctx)) && (kiz == null || !kiz.Handle(ctx)) && (sign == null || !sign.Handle(ctx)))
                            service.Handle(ctx);
                    });
                }
            });
            worker.IsBackground = true;
            worker.Start();
            Console.WriteLine("listening " + prefix);
            Console.Out.Flush();

            // Runs until whoever started it closes its standard input.
            while (Console.In.ReadLine() != null) { }
            listener.Stop();
            return 0;
        }
    }
}
