using System;
using System.IO;
using System.Reflection;

namespace Alnotor.ZalvaVik.Design
{
	/// <summary>
	/// Written from its caller (087's Main; in no part): an assembly the designer or an add-in asks for
	/// and that is not found beside the program is loaded from the program's AddIns folder, where Main loads the
	/// add-ins from.
	/// </summary>
	public static class AssemblyCommonPathResolver
	{
		public static void Register()
		{
			AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
			{
				string path = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AddIns"), new AssemblyName(args.Name).Name + ".dll");
				return File.Exists(path) ? Assembly.LoadFrom(path) : null;
			};
		}
	}
}
