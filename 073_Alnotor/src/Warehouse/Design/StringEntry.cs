using System.Collections.Generic;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// A key and its value as the designer's key/value editors show them in a grid row (an operation
	/// action's parameters and returns, a server task's parameters, the button actions). Written from its
	/// callers.
	/// </summary>
	public class StringEntry
	{
		public StringEntry()
		{
		}

		public StringEntry(string key, string value)
		{
			Key = key;
			Value = value;
		}

		public string Key { get; set; }

		public string Value { get; set; }
	}

	public class StringEntryCollection : List<StringEntry>
	{
	}
}
