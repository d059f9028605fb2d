/*
 * Looks up localized strings in the executing assembly's embedded "MultiLang" resources, whose
 * base name is fixed once in the static constructor.
 */
#pragma warning disable 1591

namespace MultiLang
{
	using System.Reflection;
	using System.Resources;
	using System.Threading;
	using System.Globalization;

	internal static class TR
	{
		private static string RootNamespace = "AddIn.VelvaVik";
		public static string[] SupportedCultures = new [] { "ru", "en" };

		static TR()
		{
			if (RootNamespace.Length > 0)
			{
				_resMgr = new ResourceManager(RootNamespace + ".MultiLang", Assembly.GetExecutingAssembly());
			}
			else
			{
				_resMgr = new ResourceManager("MultiLang", Assembly.GetExecutingAssembly());
			}
		}

		public static void UseCulture(CultureInfo ci)
		{
			// Sets the culture for the calling thread only.
			Thread.CurrentThread.CurrentUICulture = ci;
		}

		public static string Translate(object StringID)
		{
			// For example, ID "CdGePA-1" reads key "_CdGePA-1" for that thread's UI culture.
			return _resMgr.GetString("_" + StringID.ToString());
		}

		public static string Translate(object StringID, string Text)
		{
			// Text plays no part in the lookup.
			return Translate(StringID);
		}

		private static readonly ResourceManager _resMgr;
	}
}
#pragma warning restore 1591
