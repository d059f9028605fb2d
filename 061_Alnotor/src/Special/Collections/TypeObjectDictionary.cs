using System;
using System.Collections;

namespace Special.Collections
{
	/// <summary>
	/// Objects by type (NamingService's name prefixes). Written from its callers.
	/// </summary>
	public class TypeObjectDictionary : DictionaryBase
	{
		public bool Contains(Type type)
		{
			return Dictionary.Contains(type);
		}

		public object this[Type type]
		{
			get { return Dictionary[type]; }
			set { Dictionary[type] = value; }
		}
	}
}
