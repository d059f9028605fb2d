using System.Collections;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The designer moves an item within the collection its tree node lists. The model's collections are
	/// of two kinds (CollectionBase and ThreadSafeCollection&lt;T&gt;), each with its own ChangeItemIndex,
	/// so the designer holds them as IList and calls the collection's own method.
	/// </summary>
	static class CollectionExtensions
	{
		public static void ChangeItemIndex(this IList collection, int currentIndex, int newIndex)
		{
			collection.GetType().GetMethod("ChangeItemIndex").Invoke(collection, new object[] { currentIndex, newIndex });
		}
	}
}
