// Stand-in for the cloud relay service of Alnotor.Connectivity.MedusaCloud (003): starts CloudRelayServer
// on a loopback prefix and serves until Enter is pressed or the process is ended.
using System;
using System.Threading;

namespace MedusaCloudServer
{
	static class Program
	{
		static int Main(string[] args)
		{
			var prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8765/";
			using (var server = new CloudRelayServer(prefix))
			{
				server.Start();
				Console.WriteLine("Cloud relay stand-in listening on " + server.Prefix);
				if (Console.IsInputRedirected)
					Thread.Sleep(Timeout.Infinite);
				else
					Console.ReadLine();
			}
			return 0;
		}
	}
}
