/*
 * Looks up UI strings from the executing assembly's embedded MultiLang resources, using an
 * underscore plus the ID's text as the key. The current thread's UI culture picks the language.
 */
using System.Globalization;
using System.Resources;
using System.Threading;

namespace MultiLang
{
	internal static class TR
	{
		private static string RootNamespace = "Alnotor.DataCollection";
		public static string[] SupportedCultures = new string[] { "ru" };

		private static readonly ResourceManager _resMgr;
		
		static TR()
		{
			// ResourceManager.BaseName must include default namespace of the main program
			if (RootNamespace.Length > 0)
			{
				_resMgr = new ResourceManager(RootNamespace + ".MultiLang", System.Reflection.Assembly.GetExecutingAssembly());
			}
			else
			{
				_resMgr = new ResourceManager("MultiLang", System.Reflection.Assembly.GetExecutingAssembly());
			}
		}

		public static void UseCulture(CultureInfo ci)
		{
			// Later Translate calls on this thread use this culture.
			Thread.CurrentThread.CurrentUICulture = ci;
		}
		
		// ID-Based translation function
		public static string Translate(object StringID)
		{
			return _resMgr.GetString("_" + StringID.ToString());
		}

		// Translation with fallback to the given text
		public static string Translate(object StringID, string Text)
		{
			// A null or empty result, or any exception, gives back the supplied text.
			try
			{
				string lResult;

				lResult = Translate(StringID);
				if (string.IsNullOrEmpty(lResult))
				{
					return Text;
				}
				else
				{
					return lResult;
				}
			}
			catch
			{
				return Text;
			}
		}
	}
}
