namespace Alnotor
{
	/// <summary>
	/// The designer's string extensions (ParameterManager calls them as Alnotor.MyExtensions). Written from
	/// their callers.
	/// </summary>
	public static class MyExtensions
	{
		/// <summary>The text under its translation key (MultiLang.TR): "Server log".Tr("key").</summary>
		public static string Tr(this string text, string key)
		{
			return MultiLang.TR.Translate(key, text);
		}

		/// <summary>Only letters and digits (a name the handheld uses as an identifier).</summary>
		public static bool IsLettersOrDigits(this string str)
		{
			foreach (char c in str)
				if (!char.IsLetterOrDigit(c))
					return false;
			return true;
		}

		/// <summary>Only letters, digits and spaces (a folder's name).</summary>
		public static bool IsLettersOrDigitsOrSpace(this string str)
		{
			foreach (char c in str)
				if (!char.IsLetterOrDigit(c) && c != ' ')
					return false;
			return true;
		}
	}
}
