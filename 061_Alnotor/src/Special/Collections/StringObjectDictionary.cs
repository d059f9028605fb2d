using System.Collections;

namespace Special.Collections
{
	/// <summary>
	/// Objects by name: a name not set reads null; enumerated as DictionaryEntry items.
	/// </summary>
	public class StringObjectDictionary : DictionaryBase
	{
		public object this[string key]
		{
			get { return Dictionary[key]; }
			set { Dictionary[key] = value; }
		}
	}
}
