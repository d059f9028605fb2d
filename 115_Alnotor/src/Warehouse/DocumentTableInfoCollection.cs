/*
 * Holds table definitions and keeps each one unique by reference and by Name. Replacing an item by
 * index raises NotSupportedException. Lookups by Name or by the transliterated Uni scan the items
 * in order and return the first match, or null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	[DataCollection.EntityTypeAttribute(DataCollection.EntityTypeCode.Collection)]
	#region ComVisible attributes
	[ComVisible(true)]
	[ProgId("Alnotor.Warehouse.DocumentTableInfoCollection")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	#endregion
	public class DocumentTableInfoCollection : BusinessObjectCollection
	{
		public DocumentTableInfoCollection()
		{ }

		/// <summary>
		/// Each element is type-checked through OnValidate, and then the whole collection is
		/// appended in its existing order.
		/// </summary>
		public DocumentTableInfoCollection(ICollection collection)
		{
			if (collection == null)
				throw new ArgumentNullException("collection");

			foreach (object obj in collection)
				OnValidate(obj);

			this.InnerList.AddRange(collection);
		}

		protected override void OnValidate(object element)
		{
			CheckCollectionItemType(element, typeof(DocumentTableInfo));
			base.OnValidate(element);
		}

		protected override void OnInsert(int index, object value)
		{
			// Reference duplicates are rejected first. Then a Name clash is rejected by an exact,
			// case-sensitive comparison, so "Orders" and "orders" can both be present.
			if (List.Contains(value))
				throw new ArgumentException(this.GetType().ToString() + MultiLang.TR.Translate("AZA0rg-4", " cannot contain dublicates."));

			DocumentTableInfo table = value as DocumentTableInfo;
			if (FindByName(table.Name) != null)
				throw new ArgumentException("DocumentTableInfoCollection already contains element with Name = " + table.Name + ".");

			base.OnInsert(index, value);
		}

		protected override void OnSet(int index, object oldValue, object newValue)
		{
			// Always throws, so assigning through the list indexer is refused.
			throw new NotSupportedException();
		}

		public int Add(DocumentTableInfo documentTableInfo)
		{
			return List.Add(documentTableInfo);
		}

		public int IndexOf(DocumentTableInfo documentTableInfo)
		{
			return List.IndexOf(documentTableInfo);
		}

		public bool Contains(DocumentTableInfo documentTableInfo)
		{
			return List.Contains(documentTableInfo);
		}

		public void Remove(DocumentTableInfo documentTableInfo)
		{
			List.Remove(documentTableInfo);
		}

		public DocumentTableInfo this[int index]
		{
			get
			{
				return List[index] as DocumentTableInfo;
			}
		}

		public DocumentTableInfo FindByName(string name)
		{
			if (this.Count == 0)
				return null;

			IEnumerator enumerator = List.GetEnumerator();

			while (enumerator.MoveNext())
			{
				DocumentTableInfo item = enumerator.Current as DocumentTableInfo;
				if (item.Name == name)
					return item;
			}

			return null;
		}

		public DocumentTableInfo FindByUni(string name)
		{
			if (this.Count == 0)
				return null;

			IEnumerator enumerator = List.GetEnumerator();

			while (enumerator.MoveNext())
			{
				DocumentTableInfo item = enumerator.Current as DocumentTableInfo;
				// Reading Uni may compute each item's transliteration on this first access. The
				// result is then cached on the item.
				if (item.Uni == name)
					return item;
			}

			return null;
		}
	}
}
