/*
 * A typed collection that holds only Condition objects and is built on CollectionBase. The
 * validate and insert hooks reject nulls, objects of other types and duplicates, and the set hook
 * refuses to replace an element at an index. The serialization constructor rebuilds the backing
 * list from a stored "_items" array.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Reflection;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>
    /// ConditionCollection type.
	/// </summary>
	[LocalizedName("Condition[]", "")]
	[ProgId("Alnotor.Warehouse.ConditionCollection"), EntityType(EntityTypeCode.Collection), ClassInterface(ClassInterfaceType.AutoDual)]
	public class ConditionCollection : CollectionBase
	{
		public ConditionCollection()
		{
		}
		/// <summary>
		/// Every element is validated before any is added, so one bad element leaves the collection
		/// empty; InnerList.AddRange goes around OnInsert, so repeats inside the given collection
		/// are not checked.
		/// </summary>
		public ConditionCollection(ICollection collection)
		{
			if (collection == null) throw new ArgumentNullException("collection");
			foreach (object o in collection)
			{
				this.OnValidate(o);
			}
			this.InnerList.AddRange(collection);
		}
		private ConditionCollection(SerializationInfo info, StreamingContext context)
		{
			Array array = info.GetValue("_items", typeof(object)) as Array;
			int count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));

			// Writes CollectionBase's private list field by reflection so that the backing
			// ArrayList becomes a copy of the deserialized array.
			FieldInfo fieldInfo = typeof(CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance);
			fieldInfo.SetValue(this, new ArrayList(array));
		}

		protected override void OnValidate(object element)
		{
			// Subclasses of Condition pass this test because it uses IsAssignableFrom; null fails
			// it and gets its own "<null>" text in the message.
			if (element == null || !typeof(Condition).IsAssignableFrom(element.GetType()))
				throw new ArgumentException(this.GetType().ToString() + " cannot contain '" + (element == null ? "<null>" : element.ToString()) + "'. It can only contain objects of " + typeof(Condition).FullName + " type");
			base.OnValidate(element);
		}
		protected override void OnInsert(int index, object value)
		{
			// Contains goes by the elements' Equals, so adding the same condition a second time
			// throws before base.OnInsert runs.
			if (List.Contains(value))
				throw new ArgumentException(this.GetType().ToString() + " cannot contain dublicates.");
			base.OnInsert(index, value);
		}
		protected override void OnSet(int index, object oldValue, object newValue)
		{
			// Any assignment through the non-generic IList indexer throws; the typed indexer below
			// has no setter.
			throw new NotSupportedException();
		}

		public int Add(Condition condition)
		{
			return List.Add(condition);
		}
		public int IndexOf(Condition condition)
		{
			return List.IndexOf(condition);
		}

		public bool Contains(Condition condition)
		{
			return List.Contains(condition);
		}

		public void Remove(Condition condition)
		{
			List.Remove(condition);
		}

		public Condition this[int index]
		{
			get
			{
				// A negative or too-large index still throws from List; the "as" cast only gives
				// null for an element that is not a Condition.
				return List[index] as Condition;
			}

		}
	}

}
