// Written from its callers (073 has no copy of its own): the per-assembly translation lookup of the designer, as
// 115's and 087's TR read theirs. The resource "Alnotor.Warehouse.Com.Design.MultiLang" is absent, so every
// lookup gives the fallback text the call passes.
namespace MultiLang
{
	internal static class TR
	{
		private static string RootNamespace = "Alnotor.Warehouse.Com.Design";
		private static readonly System.Resources.ResourceManager _resMgr =
			new System.Resources.ResourceManager(RootNamespace + ".MultiLang", System.Reflection.Assembly.GetExecutingAssembly());

		public static string Translate(object StringID)
		{
			return _resMgr.GetString("_" + StringID.ToString());
		}

		public static string Translate(object StringID, string Text)
		{
			try
			{
				string translated = Translate(StringID);
				return string.IsNullOrEmpty(translated) ? Text : translated;
			}
			catch
			{
				return Text;
			}
		}

		/// <summary>The text of an id, with a word for the translator (the labels' Add: what is added); the lookup reads the id alone.</summary>
		public static string Translate(object StringID, string Text, string Comment)
		{
			return Translate(StringID, Text);
		}
	}
}
