using System.Collections;
using System.Runtime.InteropServices;
using Alnotor.Warehouse.Design;
using MultiLang;

namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	[ml_DisplayTypeName("BMG4QQ-825", "Table")]
	[Designer("Alnotor.Warehouse.Design.TableBlockDesigner, Alnotor.ZalvaVik.Design")]
	public class TableBlock : FormattedPageBlock
	{
		public TableBlock()
		{
		}

		public TableBlockColumnCollection Columns
		{
			get { return this.columns; }
		}

		public TableBlockRowCollection Rows
		{
			get { return this.rows; }
		}
		
		private TableBlockColumnCollection columns = new TableBlockColumnCollection();
		private TableBlockRowCollection rows = new TableBlockRowCollection();
	}


	/// <summary>
	/// Strongly typed collection of TableBlockColumn objects
	/// </summary>
	[ComVisible(false)]
	public class TableBlockColumnCollection : System.Collections.CollectionBase
	{		
		public TableBlockColumnCollection()
		{
		}

		public TableBlockColumnCollection(ICollection collection)
		{
			if (collection == null)
			{
				throw new System.ArgumentNullException("collection");
			}

			foreach (object obj in collection)
			{
				OnValidate(obj);
			}

			InnerList.AddRange(collection);
		}

		protected override void OnValidate(object element)
		{
			if (element == null || !typeof (TableBlockColumn).IsAssignableFrom(element.GetType()))
			{
				throw new System.ArgumentException(string.Format("{0} cannot contain '{1}'. It can only contain objects of {2} type", this.GetType().ToString(), element == null ? "<null>" : element.ToString(), typeof (TableBlockColumn).FullName));
			}
			
			base.OnValidate(element);
		}

		protected override void OnSet(int index, object oldValue, object newValue)
		{
			// Replacing an element by index always throws, so columns can only be added or
			// removed.
			throw new System.NotSupportedException();
		}		

		/// <summary>
		/// Adds the column to the end of the collection
		/// </summary>		
		public int Add(TableBlockColumn column)
		{			
			return this.List.Add(column);
		}

		/// <summary>
		/// Returs column index in the collection. If the column is not found in the collection, returns -1.
		/// </summary>
		public int IndexOf(TableBlockColumn column)
		{
			return this.List.IndexOf(column);
		}

		/// <summary>
		/// Determines whether the column is in the collection.
		/// </summary>
		public bool Contains(TableBlockColumn column)
		{
			return this.List.Contains(column);
		}

		/// <summary>
		/// Removes the column from the collection
		/// </summary>
		public void Remove(TableBlockColumn column)
		{
			this.List.Remove(column);
		}

		/// <summary>
		/// Gets the column at the specified index.
		/// </summary>
		public TableBlockColumn this[int index]
		{
			get
			{
				return this.List[index] as TableBlockColumn;
			}
		}

		public int GetTotalPixels()
		{
			return this.GetTotalWidth(LengthUnits.Pixels);
		}

		public int GetTotalPercents()
		{
			return this.GetTotalWidth(LengthUnits.Percents);
		}

		public int GetTotalWidth(LengthUnits units)
		{
			int result = 0;

			// Only widths in the requested units are summed, so mixed columns are never converted.
			// For example, 50 px, 30 % and 20 px give 70 for Pixels and 30 for Percents. An empty
			// collection gives 0, and the int sum is unchecked.
			foreach (TableBlockColumn col in this)
				if (col.Width.Units == units)
					result += col.Width.Value;

			return result;
		}
	}

	[ComVisible(false)]
	public class TableBlockRow
	{
		public TableBlockRow()
		{			
		}
		
		public StringCollection Cells
		{
			get { return this.cells; }
		}

		/// <summary>
		/// The Cells list is kept as a string collection per row and is never null.
		/// </summary>
		private StringCollection cells = new StringCollection(false);
	}

	/// <summary>
	/// Strongly typed collection of TableBlockRow objects
	/// </summary>
	[ComVisible(false)]
	public class TableBlockRowCollection : System.Collections.CollectionBase
	{		
		public TableBlockRowCollection()
		{
		}

		public TableBlockRowCollection(ICollection collection)
		{
			if (collection == null)
			{
				throw new System.ArgumentNullException("collection");
			}

			foreach (object obj in collection)
			{
				OnValidate(obj);
			}

			InnerList.AddRange(collection);
		}

		protected override void OnValidate(object element)
		{
			// A null, or any type other than TableBlockRow or a derived one, is rejected.
			if (element == null || !typeof (TableBlockRow).IsAssignableFrom(element.GetType()))
			{
				throw new System.ArgumentException(string.Format("{0} cannot contain '{1}'. It can only contain objects of {2} type", this.GetType().ToString(), element == null ? "<null>" : element.ToString(), typeof (TableBlockRow).FullName));
			}
			
			base.OnValidate(element);
		}

		protected override void OnSet(int index, object oldValue, object newValue)
		{
			// Rows can only be added, inserted or removed; replacing one by index throws.
			throw new System.NotSupportedException();
		}		

		/// <summary>
		/// Adds the row to the end of the collection
		/// </summary>		
		public int Add(TableBlockRow row)
		{			
			return this.List.Add(row);
		}

		/// <summary>
		/// Returs row index in the collection. If the row is not found in the collection, returns -1.
		/// </summary>
		public int IndexOf(TableBlockRow row)
		{
			return this.List.IndexOf(row);
		}

		/// <summary>
		/// Determines whether the row is in the collection.
		/// </summary>
		public bool Contains(TableBlockRow row)
		{
			return this.List.Contains(row);
		}

		/// <summary>
		/// Removes the row from the collection
		/// </summary>
		public void Remove(TableBlockRow row)
		{
			this.List.Remove(row);
		}

		/// <summary>
		/// Inserts the row at the specified position.
		/// </summary>
		public void Insert(int index, TableBlockRow row)
		{
			this.List.Insert(index, row);
		}
		/// <summary>
		/// Gets the row at the specified index.
		/// </summary>
		public TableBlockRow this[int index]
		{
			get
			{
				return this.List[index] as TableBlockRow;
			}
		}
	}
}
