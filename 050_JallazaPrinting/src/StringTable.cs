namespace Jallaza.Printing
{
	/// <summary>
	/// The part's string table, in no part: its texts are hidden behind numeric keys (an obfuscator's table, absent) and
	/// stay hidden; a lookup finds no text and answers an empty one (null would fail the loader: it keys the types by name).
	/// </summary>
	internal class StringTable
	{
		public static readonly StringTable LookupTable = new StringTable();

		public string GetString(int key)
		{
			return "";
		}

		public string W49clf3UP(int key)
		{
			return GetString(key);
		}
	}
}
