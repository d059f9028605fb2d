/*
 * Looks up localized strings from the MultiLang resources embedded in this assembly, in the
 * current thread's UI culture, which UseCulture switches.
 */
namespace MultiLang
{
	using System.Resources;
	using System.Threading;
	using System.Reflection;
	using System.Globalization;

	internal static class TR
	{
		private static string RootNamespace = "Alnotor.Warehouse.MethadataDesigner";

		public static string[] SupportedCultures = new string[] {"en", "ru"};

		private static readonly ResourceManager _resMgr;

		static TR()
		{
			if (RootNamespace.Length > 0)
				_resMgr = new ResourceManager(RootNamespace + ".MultiLang", Assembly.GetExecutingAssembly());
			else
				_resMgr = new ResourceManager("MultiLang", Assembly.GetExecutingAssembly());
		}

		public static void UseCulture(CultureInfo ci)
		{
			Thread.CurrentThread.CurrentUICulture = ci;
		}

		public static string Translate(object StringID)
		{
			// The key is the id with an underscore prefix: "BLLqhQ-1" is read as "_BLLqhQ-1".
			return _resMgr.GetString("_" + StringID.ToString());
		}

		public static string Translate(object StringID, string Text)
		{
			// The lookup uses StringID only.
			return Translate(StringID);
		}
	}
}
