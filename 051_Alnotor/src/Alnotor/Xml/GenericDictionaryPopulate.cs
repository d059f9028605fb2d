using System.Collections;
using System.Collections.Generic;

namespace Alnotor.Xml {
	/// <summary>
	/// Generic dictionary populate class abstract implementation
	/// </summary>
	public abstract class GenericDictionaryPopulate {
		/// <summary>
		/// Populate object with items
		/// </summary>
		public abstract void PopulateObject(object obj, IEnumerable items);
	}

	/// <summary>
	/// Generic dictionary populate class typed implementation
	/// </summary>
	public class GenericDictionaryPopulate<TKey, TValue> : GenericDictionaryPopulate {

		/// <summary>
		/// Populate object with items
		/// </summary>
		public override void PopulateObject(object obj, IEnumerable items) {
			PopulateObject((IDictionary<TKey, TValue>)obj, items as IEnumerable);
		}

		/// <summary>
		/// Populate object with items
		/// </summary>
		public void PopulateObject(IDictionary<TKey, TValue> dict, IEnumerable items) {
			// Each item must be a KeyValuePair of exactly these types or the cast throws. A
			// duplicate key makes Add throw partway through, leaving earlier entries added.
			foreach (KeyValuePair<TKey, TValue> item in items)
					dict.Add(item.Key, item.Value);
		}
	}
}
