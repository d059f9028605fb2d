using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace Alnotor.Warehouse
{

	/// <summary>
	/// Strongly typed collection of FormattedPageBlock objects
	/// </summary>
	[ComVisible(false)]
	public class FormattedPageBlockCollection : System.Collections.CollectionBase
	{		
		public FormattedPageBlockCollection()
		{
		}

		public FormattedPageBlockCollection(ICollection collection)
		{
			if (collection == null)
			{
				throw new ArgumentNullException("collection");
			}

			// Every element is validated before AddRange, so an invalid source adds nothing.
			foreach (object obj in collection)
			{
				OnValidate(obj);
			}

			InnerList.AddRange(collection);
		}

		protected override void OnValidate(object element)
		{
			// A null, or a type that is not a FormattedPageBlock or derived from it, is rejected
			// with an ArgumentException that names the bad element.
			if (element == null || !typeof (FormattedPageBlock).IsAssignableFrom(element.GetType()))
			{
				throw new ArgumentException(string.Format("{0} cannot contain '{1}'. It can only contain objects of {2} type", this.GetType().ToString(), element == null ? "<null>" : element.ToString(), typeof (FormattedPageBlock).FullName));
			}
			
			base.OnValidate(element);
		}

		/// <summary>
		/// Adds the block to the end of the collection
		/// </summary>		
		public int Add(FormattedPageBlock block)
		{			
			return this.List.Add(block);
		}

		/// <summary>
		/// Returs block index in the collection. If the block is not found in the collection, returns -1.
		/// </summary>
		public int IndexOf(FormattedPageBlock block)
		{
			return this.List.IndexOf(block);
		}

		/// <summary>
		/// Determines whether the block is in the collection.
		/// </summary>
		public bool Contains(FormattedPageBlock block)
		{
			return this.List.Contains(block);
		}

		/// <summary>
		/// Removes the block from the collection
		/// </summary>
		public void Remove(FormattedPageBlock block)
		{
			this.List.Remove(block);
		}

		/// <summary>
		/// Inserts the block at the specified position.
		/// </summary>
		public void Insert(int index, FormattedPageBlock block)
		{
			// Goes through the same validation as Add; an index outside 0..Count throws.
			this.List.Insert(index, block);
		}

		/// <summary>
		/// Gets the block at the specified index.
		/// </summary>
		public FormattedPageBlock this[int index]
		{
			get
			{
				return this.List[index] as FormattedPageBlock;
			}
		}
	}
}
