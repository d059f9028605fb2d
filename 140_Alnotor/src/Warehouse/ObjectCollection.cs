/*
 * An untyped list that also acts as an IExpandable. A field read first tries the collection's own
 * public properties and otherwise combines that field from every expandable item through
 * DocumentQuery.FieldFetch.Add. Replacing an element by index is rejected. The property-descriptor
 * methods return nothing and SetField does nothing.
 */
using System;
using System.Collections;
using System.Reflection;
using Alnotor.Warehouse.Compact;
using Alnotor.DataCollection;
using PropertyInfo = System.Reflection.PropertyInfo;

namespace Alnotor.Warehouse
{
	[EntityType(EntityTypeCode.Array)]
	public class ObjectCollection : CollectionBase, IExpandable
	{
		private static Type thisType;
		private FieldValueCollection _emptyFieldCollection = new FieldValueCollection();

		public ObjectCollection() { }
		/// <summary>
		/// Every item is checked before any is added, so an item that fails validation leaves the
		/// collection empty.
		/// </summary>
		public ObjectCollection(ICollection collection)
		{
			if (collection == null)
				throw new ArgumentNullException("collection");
			var validated = new ArrayList();
			foreach (var item in collection)
			{
				OnValidate(item);
				validated.Add(item);
			}
			InnerList.AddRange(validated);
		}
		public static IList CreateServerHosted()
		{
			// A server-hosted list is returned only when the active session's document is server
			// hosted; otherwise a plain local ObjectCollection is returned.
			if (ActionSession.ActiveSession != null && ActionSession.ActiveSession.Document != null && ActionSession.ActiveSession.Document.ServerHosted)
				return MainApp.DataStorageService.CreateServerHostedCollection();
			return new ObjectCollection();
		}
		protected override void OnSet(int index, object oldValue, object newValue)
		{
			throw new NotSupportedException();
		}
		public int Add(object obj)
		{
			return List.Add(obj);
		}
		public int IndexOf(object obj)
		{
			return List.IndexOf(obj);
		}
		public void Remove(object obj)
		{
			List.Remove(obj);
		}
		public object this[int index]
		{
			get { return List[index]; }
		}
		public object[] ToArray()
		{
			var result = new object[Count];
			for (int i = 0; i < Count; i++)
				result[i] = this[i];
			return result;
		}

		public FieldValueCollection Fields
		{
			get { return _emptyFieldCollection; }
		}

		public PropertyInfo GetProperty(string propertyName, FieldInfoCollection declaredFields)
		{
			return null;
		}

		public PropertyInfo[] GetProperties(FieldInfoCollection declaredFields)
		{
			return new PropertyInfo[0];
		}

		public object GetField(string fieldName)
		{
			if (thisType == null)
				thisType = GetType();
			// The collection's own properties win. For example, "Count" returns the element count
			// and is not combined across the items.
			var pi = thisType.GetProperty(fieldName);
			if (pi != null)
				return pi.GetValue(this, null);
			if (Count == 0)
				return null;
			object result = null;
			// Null and non-expandable items are skipped. The result starts as null, and an empty
			// collection returns null.
			foreach (var item in this)
			{
				if (item != null && item is IExpandable)
				{
					result = DocumentQuery.FieldFetch.Add(result, ((IExpandable)item).GetField(fieldName));
				}
			}
			return result;
		}

		public void SetField(string fieldName, object value)
		{
		}
	}
}
