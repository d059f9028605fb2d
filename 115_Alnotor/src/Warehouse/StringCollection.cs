/*
 * Holds only strings, and can reject duplicate inserts when created with checkUnique set to true.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	[Serializable]
	[DataCollection.EntityTypeAttribute(DataCollection.EntityTypeCode.Collection)]
	#region ComVisible attributes
	[ComVisible(true)]
	[ProgId("Alnotor.Warehouse.StringCollection")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	#endregion
	public class StringCollection : BusinessObjectCollection
	{
		private bool checkUnique = true;

		/// <summary>
		/// Passes false, so a collection built this way accepts duplicates, although the field's
		/// initializer is true.
		/// </summary>
		public StringCollection()
			: this(false)
		{ }

		public StringCollection(bool checkUnique)
		{
			this.checkUnique = checkUnique;
		}

		/// <summary>
		/// checkUnique keeps its initializer of true here. Later Add calls reject duplicates, while
		/// the initial elements only pass the type check in OnValidate.
		/// </summary>
		public StringCollection(ICollection collection)
		{
			if (collection == null)
				throw new ArgumentNullException("collection");

			foreach (object obj in collection)
				OnValidate(obj);

			this.InnerList.AddRange(collection);
		}

		public string[] ToArray()
		{
			// Copies the items into a new string array in list order.
			return InnerList.ToArray(typeof(string)) as string[];
		}

		protected override void OnValidate(object element)
		{
			CheckCollectionItemType(element, typeof(string));
			base.OnValidate(element);
		}

		public bool CheckUnique
		{
			get { return checkUnique; }
		}

		protected override void OnInsert(int index, object value)
		{
			if (checkUnique && List.Contains(value))
				throw new ArgumentException(this.GetType().ToString() + MultiLang.TR.Translate("AZA0rg-4", " cannot contain dublicates."));

			base.OnInsert(index, value);
		}

		public int Add(string str)
		{
			return List.Add(str);
		}

		public int IndexOf(string str)
		{
			return List.IndexOf(str);
		}

		public bool Contains(string str)
		{
			return List.Contains(str);
		}

		public void Remove(string str)
		{
			List.Remove(str);
		}

		public string this[int index]
		{
			get { return List[index] as string; }
			set { List[index] = value; }
		}
	}
}
