/*
 * Reads an executable path from the registry and starts it, pointing it at the folder this program
 * runs from; if any step fails, an error box is shown instead.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;

namespace StartDemo
{
	class Program
	{
		static void Main(string[] args)
		{
			RegistryKey rk = Registry.LocalMachine;
			try
			{
				rk = rk.OpenSubKey(@"SOFTWARE\1C\1Cv7\7.7");
				if (rk == null)
					throw new Exception();
				string[] SubKeys = rk.GetSubKeyNames();
				if (SubKeys == null || SubKeys.Length == 0)
					throw new Exception();
				// Only the first subkey is used. If it cannot be opened, GetValue throws, which
				// also ends in the catch.
				rk = rk.OpenSubKey(SubKeys[(0)]);
				object _onec_path = rk.GetValue("1CPath");
				if (_onec_path == null)
					throw new Exception();
				string onec_path = _onec_path.ToString();
				// /D is quoted so a startup path with spaces stays one argument.
				string arg = "ENTERPRISE /D\"" + Application.StartupPath + "\" /NAdmin";
				Process.Start(onec_path, arg);
			}
			catch
			{
				MessageBox.Show("Не удалось найти установленный 1C7.7 для запуска демо конфигурации.", "Запуск демо конфигурации",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
