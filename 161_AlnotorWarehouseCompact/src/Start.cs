using System;
using System.Windows.Forms;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// The handheld client's start (in no part; written as the shortest start SplashForm needs): it keeps the
	/// command line for MainApp.ParseArgs and runs the splash as the first window of the form stack. The splash
	/// initializes the client, opens the login over itself and stays under the other windows; closing it ends
	/// the program. ZalvaVik.exe's Program calls it.
	/// </summary>
	public static class Start
	{
		public static string[] Arguments { get; private set; }

		public static void Main(string[] args)
		{
			Arguments = args;
			Application.Run((System.Windows.Forms.Form)FormStack.Show(typeof(SplashForm)));
		}
	}
}
