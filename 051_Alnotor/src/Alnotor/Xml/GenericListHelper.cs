using System.Collections;
using System.Collections.Generic;

namespace Alnotor.Xml {
	/// <summary>
	/// Generic list helper abstract implementation
	/// </summary>
	public abstract class GenericListHelper {
		/// <summary>
		/// Populate object with items
		/// </summary>
		public abstract void PopulateObject(object obj, IEnumerable items);
	}

	/// <summary>
	/// Generic list helper typed implementation
	/// </summary>
	public class GenericListHelper<T> : GenericListHelper {

		/// <summary>
		/// Populate object with items
		/// </summary>
		public override void PopulateObject(object obj, IEnumerable items) {
			PopulateObject((IList<T>)obj, items as IEnumerable);
		}

		/// <summary>
		/// Populate object with items
		/// </summary>
		public void PopulateObject(IList<T> list, IEnumerable items) {
			// Items that are not T, null included, are silently skipped, so the list can end up
			// shorter than the source.
			foreach (object item in items)
				if (item is T)
					list.Add((T)item);
		}
	}
}
