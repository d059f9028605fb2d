using System;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// The entry of the client program, ZalvaVik.exe (in no part; the configuration designer and the memory sniffer
	/// name that file): it hands the command line to the client's Start, in Alnotor.Compact.Core beside it.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Start.Main(args);
		}
	}
}
