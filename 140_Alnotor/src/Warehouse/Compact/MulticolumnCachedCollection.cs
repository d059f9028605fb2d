using System.Collections;
using System.Collections.Generic;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// A list box's rows over a list of objects (in no part; written from its callers, the RFID read action of 135 and
	/// the server choice of AppsOps): each object is shown as a multicolumn row of the columns' formats, bound to the
	/// session with the object as the row's item; a row is made when it is first shown and kept until it is refreshed.
	/// </summary>
	public class MulticolumnCachedCollection : ListBox.ListItemCollection
	{
		private readonly ItemsColumnCollection columns;
		private readonly Dictionary<int, MulticolumnListItem> rows = new Dictionary<int, MulticolumnListItem>();
		private ActionSession session;
		private IList source;

		public MulticolumnCachedCollection(ListBox owner, ActionSession session, IList source, ItemsColumnCollection columns)
			: base(owner, null)
		{
			this.columns = columns;
			this.session = session;
			this.source = source;
		}

		public override int Count
		{
			get { return source.Count; }
		}

		public override ListItem this[int index]
		{
			get
			{
				MulticolumnListItem row;
				if (!rows.TryGetValue(index, out row))
				{
					List<string> formats = new List<string>();
					foreach (ItemsColumn column in columns)
						formats.Add(column.Format);
					row = new MulticolumnListItem(columns, columns.GetColumnWidthsForTotalWidth(Owner.Width - 4));
					row.Tag = source[index];
					row.SetHostListBox(Owner);
					row.InternalSetItemIndex(index);
					row.DataBind(session, formats.ToArray());
					rows[index] = row;
				}
				return row;
			}
		}

		public override int IndexOf(object value)
		{
			return source.IndexOf(value is ListItem ? ((ListItem)value).Tag : value);
		}

		/// <summary>The rows now show source, in session.</summary>
		public void RefreshBinding(ActionSession session, IList source)
		{
			this.session = session;
			this.source = source;
			rows.Clear();
			Owner.Invalidate();
		}

		/// <summary>The row at index is made again from its object.</summary>
		public void RefreshBinding(ActionSession session, int index)
		{
			this.session = session;
			rows.Remove(index);
		}
	}
}
