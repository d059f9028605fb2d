using System;
using System.Windows.Forms;

namespace Alnotor.Update
{
	static class Program
	{
		/// <summary>
		/// Alnotor.Update.exe [/forceupdate ["адрес списка обновлений"]]
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm());
		}
	}
}
