using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	public class FormattedPageBlock
	{
		public FormattedPageBlock()
		{
		}

		public System.Drawing.Color BackColor
		{
			get { return backColor; }
			set { backColor = value; }
		}

		public System.Drawing.Color ForeColor
		{
			get { return foreColor; }
			set { foreColor = value; }
		}

		public int LeftBorder
		{
			get { return leftBorder; }
			set { leftBorder = value; }
		}

		public int RightBorder
		{
			get { return rightBorder; }
			set { rightBorder = value; }
		}

		public int TopBorder
		{
			get { return topBorder; }
			set { topBorder = value; }
		}

		public int BottomBorder
		{
			get { return bottomBorder; }
			set { bottomBorder = value; }
		}

		public int AllBorder
		{
			get { return allBorder; }
			set { allBorder = value; }
		}

		/// <summary>
		/// Transparent by default, so the page background shows through the block.
		/// </summary>
		private System.Drawing.Color backColor = System.Drawing.Color.Transparent;
		private System.Drawing.Color foreColor = System.Drawing.Color.Black;
		private int leftBorder = 0;
		private int rightBorder = 0;
		private int topBorder = 0;
		private int bottomBorder = 0;
		/// <summary>
		/// AllBorder is stored apart from the four per-side values; this class does not combine
		/// them.
		/// </summary>
		private int allBorder = 0;
	}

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
