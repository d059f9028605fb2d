/*
 * Console check that two COM components, looked up by ProgId, can be created and can answer a
 * GetNMethods call. For each ProgId, Test resolves the type and prints the server DLL path found
 * in HKEY_CLASSES_ROOT through the COM helper. It then creates an instance and calls GetNMethods,
 * either through ILanguageExtender or late-bound. A green success line is printed only when the
 * reported count is non-negative. The helper walks from ProgId to CLSID to InProcServer32, and
 * follows CodeBase for servers registered through mscoree.dll.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Microsoft.Win32;

namespace Alnotor.TestDriver1C
{
	class Program
	{
		static void Main(string[] args)
		{

			Console.WriteLine("App start in {0} bit process", Environment.Is64BitProcess ? 64 : 32);
			Console.WriteLine();

			Test("AddIn.Alnotor.TO_RFID", "Native COM");
			Test("AddIn.Alnotor.RfidDriver_Impl", ".NET COM");

			Console.WriteLine("Завершено");
			Console.ReadLine();
		}

		public static void Test(string progId, string name)
		{
			Console.WriteLine("Test [{0}] with ProgId=[{1}] started...", name, progId);

			var	success = false;

			try
			{

				Type typeByProgID = Type.GetTypeFromProgID(progId);
				if (typeByProgID == null)
				{
					WriteLine("Тип с ProgId={0} не найден", ConsoleColor.Red, progId);
					Console.WriteLine();
					return;
				}

				try
				{
					// A failed path lookup is only reported, so the creation test still runs.
					var dllPath = COM.GetDLLPathFromProgID(progId);
					WriteLine("Путь до [{0}]: {1}", ConsoleColor.Yellow, name, dllPath);
				}
				catch (Exception exFilePath)
				{
					WriteLine("Ошибка при поиске пути до [{0}].", ConsoleColor.Red, name);
					WriteLine(exFilePath, ConsoleColor.Red);
				}


				object instance = Activator.CreateInstance(typeByProgID);
				// -1 acts as a sentinel: if the call leaves it unchanged or reports a negative
				// count, success stays false.
				var nMethods = -1;
				if (instance is ILanguageExtender)
				{
					(instance as ILanguageExtender).GetNMethods(ref nMethods);
				}
				else
				{
					// Objects without the ILanguageExtender interface are called late-bound, and
					// any failure of that call lands in the outer catch.
					dynamic dIntance = instance;
					dIntance.GetNMethods(ref nMethods);
				}
				success = nMethods >= 0;
			}
			catch (Exception exCreate)
			{
				WriteLine("Ошибка при создании [{0}].", ConsoleColor.Red, name);
				WriteLine(exCreate, ConsoleColor.Red);
			}

			if (success)
			{
				WriteLine("***************** Проверка [{0}] прошла успешно *****************", ConsoleColor.Green, name);
			}
			Console.WriteLine();
		}

		private static void WriteLine(object message, ConsoleColor red)
		{
			// Restoring the color in finally keeps it from carrying into later output even when
			// writing throws.
			var oldColor = Console.ForegroundColor;
			try
			{
				Console.ForegroundColor = red;
				Console.WriteLine(message);
			}
			finally
			{
				Console.ForegroundColor = oldColor;
			}
		}

		private static void WriteLine(string message, ConsoleColor red, params object[] parameters)
		{
			var oldColor = Console.ForegroundColor;
			try
			{
				Console.ForegroundColor = red;
				Console.WriteLine(message, parameters);
			}
			finally
			{
				Console.ForegroundColor = oldColor;
			}
		}

	}



	public static class COM
	{
		public static string GetDLLPathFromClassID(string classID)
		{
			string iidPath = "\\CLSID\\" + classID + "\\InProcServer32\\";

			string path = GetRegistryValue(Registry.ClassesRoot, iidPath);

			if (path.Equals("mscoree.dll", StringComparison.InvariantCultureIgnoreCase))
			{
				path = GetRegistryValue(Registry.ClassesRoot, iidPath, "CodeBase");
				var uri = new UriBuilder(path);
				path = Path.GetFullPath(uri.Uri.LocalPath);
			}

			return path;
		}

		public static string GetClassIDFromProgID(string progID)
		{
			string classesPath = progID + "\\CLSID\\";
			return GetRegistryValue(Registry.ClassesRoot, classesPath);
		}

		/// <summary>
		/// Returns the named value, or the default value when key is empty. Returns "" when the
		/// subkey is missing or any error is caught and printed.
		/// </summary>
		private static string GetRegistryValue(RegistryKey rootKey, string regPath, string key = "")
		{
			try
			{
				// Next lines demand for registry permissions and appear as registry "sandboxing"
				var permission =
					new RegistryPermission(RegistryPermissionAccess.Read, "HKEY_CLASSES_ROOT\\" + regPath);
				permission.Demand();

				using (var defaultKey = rootKey.OpenSubKey(regPath))
				{
					if (defaultKey != null)
					{
						return (string)defaultKey.GetValue(key);
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("GetDefaultRegistryValue() error");
				Console.WriteLine(ex.ToString());
			}
			return "";
		}

		public static string GetDLLPathFromProgID(string progID)
		{
			string classID = GetClassIDFromProgID(progID);
			string path = GetDLLPathFromClassID(classID);
			// A null path is turned into an empty string here.
			if (string.IsNullOrEmpty(path)) return "";
			return path;
		}
	}

}
