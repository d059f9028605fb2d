/*
 * Looks up localized strings from one embedded resource set and wraps them in attribute classes.
 * Property grid labels and descriptions are translated when each attribute is constructed, falling
 * back to the supplied English text.
 */
using System.Threading;
using System.Globalization;
using System.Reflection;
using System.ComponentModel;
using System.Resources;

namespace MultiLang
{
	internal static class TR
	{
		/// <summary>
		/// RootNamespace is assigned just before the test, so the first branch is the one taken.
		/// </summary>
		static TR()
		{
			RootNamespace = "Alnotor.Connectivity.Marcyronia.Panel";
			if (RootNamespace.Length > 0)
			{
				// The base name must match the embedded resource name
				// "Alnotor.Connectivity.Marcyronia.Panel.MultiLang".
				_resMgr = new ResourceManager(RootNamespace + ".MultiLang", Assembly.GetExecutingAssembly());
			}
			else
			{
				_resMgr = new ResourceManager("MultiLang", Assembly.GetExecutingAssembly());
			}
		}

		/// <summary>
		/// Changes only the calling thread's UI culture, which ResourceManager.GetString uses for
		/// later lookups on that thread.
		/// </summary>
		public static void UseCulture(CultureInfo ci)
		{
			Thread.CurrentThread.CurrentUICulture = ci;
		}

		#region Translations
		private static string Translate(object StringID)
		{
			// Keys carry a leading underscore, so ID "BNK2pA-2" is looked up as "_BNK2pA-2".
			return _resMgr.GetString("_" + StringID.ToString());
		}

		public static string Translate(object StringID, string Text)
		{
			try
			{
				string result = Translate(StringID);
				// A missing or empty entry returns the given Text. The catch also returns Text
				// when the lookup throws, for example when the resource set cannot be found.
				return string.IsNullOrEmpty(result) ? Text : result;
			}
			catch
			{
				return Text;
			}
		}

		public static string[] SupportedCultures = new string[] { "en", "ru" };
		#endregion

		#region Attributes
		internal class ml_DescriptionAttribute : DescriptionAttribute
		{
			/// <summary>
			/// Translation runs in the constructor, so the text follows the UI culture of the
			/// thread that creates the attribute.
			/// </summary>
			public ml_DescriptionAttribute (string StringID, string Text) : base(TR.Translate(StringID, Text)) { }
		}
		internal class ml_CategoryAttribute : CategoryAttribute
		{
			public ml_CategoryAttribute (string StringID, string Text) : base(TR.Translate(StringID, Text)) { }
		}
		internal class ml_DisplayNameAttribute : DisplayNameAttribute
		{
			public ml_DisplayNameAttribute (string StringID, string Text) : base(TR.Translate(StringID, Text)) { }
		}
		internal class ml_DisplayTypeNameAttribute : Alnotor.Warehouse.Design.DisplayTypeNameAttribute
		{
			public ml_DisplayTypeNameAttribute (string StringID, string Text) : base(TR.Translate(StringID, Text)) { }
		}
		internal class ml_SummaryAttribute : Alnotor.DataCollection.SummaryAttribute
		{
			public ml_SummaryAttribute (string StringID, string Text, string cultureName) : base(TR.Translate(StringID, Text), cultureName) { }
		}
		#endregion

		#region Init
		private static string RootNamespace;
		private static readonly ResourceManager _resMgr;
		#endregion
	}
}
