/*
 * Copies items into a list whose element type is chosen at runtime, so callers can hold the
 * non-generic base without knowing T; items that are not T are skipped.
 */
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Xml;

namespace Alnotor.Xml
{
	abstract class GenericListPopulate
	{
		public abstract void PopulateObject(object obj, System.Collections.IEnumerable items);
	}

	class GenericListPopulate<T> : GenericListPopulate
	{
		public override void PopulateObject(object obj, System.Collections.IEnumerable items)
		{
			PopulateObject((System.Collections.Generic.IList<T>)obj, items);
		}

		public void PopulateObject(System.Collections.Generic.IList<T> list, System.Collections.IEnumerable items)
		{
			foreach (object item in items)
				if (item is T)
					list.Add((T)item);
		}
	}

}
