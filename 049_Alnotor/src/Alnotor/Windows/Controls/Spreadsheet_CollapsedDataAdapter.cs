/*
 * Groups the items of a binding list into buckets keyed by the value at CollapseByColumnName, so
 * that the spreadsheet shows one row per bucket. The dictionary finds a bucket by its key, and
 * dataList keeps the buckets in creation order; a spreadsheet row index is a position in dataList.
 * Binding-list events keep both collections in step, and each change raises Changed. Cells in the
 * collapse column show the bucket's key; other cells show a sum or an item count, and the grouped
 * view cannot be edited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace Alnotor.Windows.Controls
{
	public class Spreadsheet_CollapsedDataAdapter<TItem>: Spreadsheet_IDataAdapter
	{
		private Spreadsheet_IDataAdapter dataAdapter;
		private Spreadsheet_IBindingList bindingList;

		public Spreadsheet_CollapsedDataAdapter(Spreadsheet_IDataAdapter dataAdapter, Spreadsheet_IBindingList bindingList)
		{
			this.dataAdapter = dataAdapter;
			this.bindingList = bindingList;
			this.bindingList.RowAdded += bindingList_RowAdded;
			this.bindingList.RowRemoved += bindingList_RowRemoved;
			this.bindingList.ValueChanged += bindingList_ValueChanged;
		}

		/// <summary>
		/// When the grouping property changes, the item already carries its new value, so RemoveRow
		/// misses under the new key and falls back to scanning every bucket.
		/// </summary>
		void bindingList_ValueChanged(object sender, ObjectChangedEventArgs e)
		{
			if (e.PropertyName == collapseByColumnName)
			{
				TItem item = (TItem)e.Object;
				RemoveRow(item);
				AddRow(item);
			}
		}

		/// <summary>
		/// The adapter must also implement Spreadsheet_IBindingList, or the cast throws
		/// InvalidCastException.
		/// </summary>
		public Spreadsheet_CollapsedDataAdapter(Spreadsheet_IDataAdapter dataAdapter)
			: this(dataAdapter, (Spreadsheet_IBindingList)dataAdapter)
		{
		}

		string collapseByColumnName;

		public string CollapseByColumnName
		{
			get
			{
				return collapseByColumnName;
			}
			set
			{
				// Setting the same name again skips the rebuild.
				if (collapseByColumnName != value)
				{
					collapseByColumnName = value;
					RebuildData();
				}
			}
		}

		private void RebuildData()
		{
			// Rows are re-added in binding-list order, so buckets appear in the order their keys
			// first occur, and each AddRow raises Changed.
			data = new Dictionary<object, List<TItem>>();
			dataList = new List<List<TItem>>();
			foreach (var item in bindingList.Rows)
				AddRow(item);

		}

		private void AddRow(object obj)
		{

			object key = null;
			if (obj != null)
				key = obj.GetType().GetPath(collapseByColumnName, obj);
			// Dictionary keys cannot be null, so items with a null key share one DBNull.Value
			// bucket.
			if (key == null)
				key = DBNull.Value;

			List<TItem> subList;
			if (!data.TryGetValue(key, out subList))
			{
				subList = new List<TItem>();
				data.Add(key, subList);
				dataList.Add(subList);
			}
			// Prevents an item from being listed twice in its bucket.
			if (!subList.Contains((TItem)obj))
				subList.Add((TItem)obj);
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		public int GetCollapsedIndex(object obj)
		{
			object key = null;
			if (obj != null)
				key = obj.GetType().GetPath(collapseByColumnName, obj);
			if (key == null)
				key = DBNull.Value;

			List<TItem> subList;
			// -1 means no bucket exists for the object's current key.
			if (!data.TryGetValue(key, out subList))
				return -1;
			else
				return dataList.IndexOf(subList);
		}

		private void RemoveRow(object obj)
		{
			object key = null;
			if (obj != null)
				key = obj.GetType().GetPath(collapseByColumnName, obj);
			if (key == null)
				key = DBNull.Value;

			bool removed = false;
			List<TItem> subList;
			if (data.TryGetValue(key, out subList))
				removed = subList.Remove((TItem)obj);

			if (removed)
			{
				// Empty buckets are dropped, so each later bucket's row index shifts down by one.
				if (subList.Count == 0)
				{
					data.Remove(key);
					dataList.Remove(subList);
				}
			}
			else
			{
				// Handles items whose key changed after they were bucketed; only the first bucket
				// holding the item is touched.
				foreach (var pair in data)
				{
					var list = pair.Value;
					if (list.Contains((TItem)obj))
					{
						list.Remove((TItem)obj);
						if (list.Count == 0)
						{
							data.Remove(pair.Key);
							dataList.Remove(list);
						}
						break;
					}
				}
			}

			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		private void bindingList_RowAdded(object obj)
		{
			AddRow(obj);
		}

		private void bindingList_RowRemoved(object obj)
		{
			RemoveRow(obj);
		}

		Dictionary<object, List<TItem>> data = new Dictionary<object, List<TItem>>();
		List<List<TItem>> dataList = new List<List<TItem>>();

		public void RebuildContent(Spreadsheet spreadsheet)
		{
			dataAdapter.RebuildContent(spreadsheet);
			// With no buckets this is -1; with three buckets it is 2.
			spreadsheet.SetValue(Spreadsheet.LastDataSourceRowIndexPropertyKey, dataList.Count - 1);
		}

		public void Update(Spreadsheet spreadsheet)
		{
			dataAdapter.Update(spreadsheet);
			spreadsheet.SetValue(Spreadsheet.LastDataSourceRowIndexPropertyKey, dataList.Count - 1);
		}

		public void Refresh(Spreadsheet spreadsheet)
		{
			dataAdapter.Refresh(spreadsheet);
			// Rebuilds the buckets after the inner adapter refreshes, then raises Changed once
			// more.
			RebuildData();

			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		public virtual object GetDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex)
		{
			// Row indexes at or past the bucket count have no data.
			if (rowIndex >= data.Count)
				return null;

			string columnName = spreadsheet.GetDataAdapterColumnName(columnIndex);
			if (columnName == null)
				return null;

			if (columnName == collapseByColumnName)
			{
				// For example, items grouped by a column whose value is "A" show "A" here, taken
				// from the first item.
				if (dataList[rowIndex].Count > 0)
					return typeof(TItem).GetPath(columnName, dataList[rowIndex][0]);
				else
					return null;
			}

			var property = typeof(TItem).GetPathProperty(columnName);
			if (property == null)
				return null;

			// A non-primitive, non-string column, such as DateTime, shows how many items are in
			// the bucket instead of a sum.
			if (!property.PropertyType.IsPrimitive && property.PropertyType != typeof(string))
			{
				if (dataList[rowIndex].Count > 0)
					return dataList[rowIndex].Count;
				else
					return null;
			}
			// Primitive columns are summed over every item in the bucket.
			return dataList[rowIndex].Sum(columnName);
		}

		public bool CanSetDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex)
		{
			// The grouped rows are read-only, so the edit, clear and paste hooks below do nothing.
			return false;
		}

		public void SetDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex, object value)
		{
		}

		public virtual void BeforePasteRange(int[] rowIndexes, int[] columnIndexes)
		{
		}

		public void ClearDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex)
		{
		}

		public bool ClearRow(Spreadsheet spreadsheet, int rowIndex)
		{
			return false;
		}

		public bool Validate(Spreadsheet spreadsheet, int rowIndex, int columnIndex, object value)
		{
			return true;
		}

		public event EventHandler Changed;

		public object GetRow(Spreadsheet spreadsheet, int rowIndex)
		{
			// A grouped row has no single item behind it.
			throw new NotSupportedException();
		}
		public virtual Brush GetForeground(Spreadsheet spreadsheet, int rowIndex, int columnIndex, Brush defaultColumnBrush)
		{
			return defaultColumnBrush;
		}
	}
}
