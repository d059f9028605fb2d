/*
 * Keeps a typed list of Operation objects on top of BusinessObjectCollection. The list rejects
 * non-Operation items, the same instance twice, and a second operation with an existing name.
 * Adding goes through List, so the validate and insert hooks run, while the constructor that takes
 * an ICollection fills InnerList directly. Replacing an element by index throws, and the typed
 * indexer only reads. Lookups by name are a linear scan.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Alnotor.DataCollection;
using MultiLang;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Коллекция операций.
	/// </summary>
	[Alnotor.DataCollection.EntityType(Alnotor.DataCollection.EntityTypeCode.Collection)]
	[ProgId("Alnotor.Warehouse.OperationCollection")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class OperationCollection : BusinessObjectCollection
	{
		public OperationCollection()
		{
		}

		/// <summary>
		/// Конструктор из ICollection
		/// </summary>
		/// <param name="collection"></param>
		public OperationCollection(ICollection collection)
		{
			// Validates every element before adding any, so one wrong-typed element throws and
			// leaves the collection empty.
			if (collection == null)
				throw new ArgumentNullException("collection");

			foreach (object element in collection)
				OnValidate(element);

			// InnerList bypasses the OnInsert hook, so the duplicate-instance and duplicate-name
			// checks do not apply to elements added here.
			InnerList.AddRange(collection);
		}

		/// <summary>
		/// SerializationInfo and StreamingContext.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		private OperationCollection(SerializationInfo info, StreamingContext context)
		{
			System.Array array = info.GetValue("_items", typeof(object)) as System.Array;
			int count = (int)Alnotor.DataCollection.Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
			// Reaches the private list field of CollectionBase by reflection and replaces it with
			// an ArrayList built from the deserialized "_items" array.
			System.Reflection.FieldInfo fi = typeof(CollectionBase).GetField("list", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			fi.SetValue(this, new ArrayList(array));
		}

		/// <summary>
		/// Called when [validate].
		/// </summary>
		/// <param name="element">The element.</param>
		protected override void OnValidate(Object element)
		{
			// Rejects any element that is not an Operation before the base validation runs.
			base.CheckCollectionItemType(element, typeof(Alnotor.Warehouse.Operation));
			base.OnValidate(element);
		}

		/// <summary>
		/// Called when [insert].
		/// </summary>
		/// <param name="index">The index.</param>
		/// <param name="value">The value.</param>
		protected override void OnInsert(int index, object value)
		{
			// Both checks run before base.OnInsert, so a rejected operation never reaches the
			// list. The first check catches an element the list already contains by Equals. The
			// second catches a different operation with the same name.
			if (List.Contains(value))
				throw new ArgumentException(this.GetType().ToString() + TR.Translate("AZA0rg-4", " cannot contain dublicates."));

			Alnotor.Warehouse.Operation obj = value as Alnotor.Warehouse.Operation;
			if (this.FindByName(obj.Name) != null)
				throw new ArgumentException(TR.Translate("AmyPbA-477", "OperationCollection already contains element with Name = ") + obj.Name.ToString() + TR.Translate("AmyO3Q-470", "."));

			base.OnInsert(index, value);
		}


		/// <summary>
		/// Called when [set].
		/// </summary>
		/// <param name="index">The index.</param>
		/// <param name="oldValue">The old value.</param>
		/// <param name="newValue">The new value.</param>
		protected override void OnSet(int index, object oldValue, object newValue)
		{
			// Any write through the IList indexer lands here and fails, so elements can only be
			// added, inserted or removed.
			throw new System.NotSupportedException();
		}

		public int Add(Alnotor.Warehouse.Operation documentType)
		{
			// Goes through List, so OnValidate and then OnInsert run, and a duplicate throws
			// ArgumentException.
			return this.List.Add(documentType);
		}

		public void Insert(int index, Alnotor.Warehouse.Operation op)
		{
			this.List.Insert(index, op);
		}

		public int IndexOf(Alnotor.Warehouse.Operation documentType)
		{
			return this.List.IndexOf(documentType);
		}

		public bool Contains(Alnotor.Warehouse.Operation documentType)
		{
			return this.List.Contains(documentType);
		}

		public void Remove(Alnotor.Warehouse.Operation documentType)
		{
			this.List.Remove(documentType);
		}

		public Alnotor.Warehouse.Operation this[int index]
		{
			get { return this.List[index] as Alnotor.Warehouse.Operation; }
		}


		/// <summary>
		/// Returns the first operation whose name equals the argument under case-sensitive string
		/// equality, or null. Passing null finds an operation whose Name is null.
		/// </summary>
		public Alnotor.Warehouse.Operation FindByName(string name)
		{
			if (this.Count == 0) return null;
			foreach (Alnotor.Warehouse.Operation d in this)
			{
				if (d.Name == name)
					return d;
			}
			return null;
		}
	}
}
