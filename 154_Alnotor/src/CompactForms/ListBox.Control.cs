using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// The forms' list: draws its ListItems one under another (each item paints and measures itself through
	/// PaintItem/GetItemSize with the list's PaintItemData), keeps the selected item in view, moves the selection
	/// with the arrow keys and raises ItemClick on a tap or Enter. The items come from a ListItemCollection, which
	/// a form may replace with its own (ChildPackingsListItemCollection builds its rows on demand). Written from the
	/// forms and items that use it.
	/// </summary>
	public class ListBox : Control
	{
		/// <summary>
		/// What an item is drawn and measured with: the width it has, the height it is at least, the list's font
		/// and colours.
		/// </summary>
		public class PaintItemData
		{
			public int ItemWidth;
			public int PreferedHeight;
			public Font MainFont;
			public Color ForeColor;
			public Color BackColor;

			/// <summary>
			/// What the list's items are drawn and measured with now.
			/// </summary>
			public static PaintItemData Current(ListBox listBox)
			{
				return listBox.CreatePaintItemData();
			}
		}

		/// <summary>
		/// The list's items; ItemFormat is the template the collection's own rows are written with.
		/// </summary>
		public class ListItemCollection : IEnumerable
		{
			private readonly List<ListItem> items = new List<ListItem>();

			public ListItemCollection(ListBox owner, string itemFormat)
			{
				Owner = owner;
				ItemFormat = itemFormat;
			}

			public ListBox Owner { get; private set; }

			public string ItemFormat { get; private set; }

			public virtual int Count
			{
				get { return items.Count; }
			}

			public virtual ListItem this[int index]
			{
				get { return items[index]; }
			}

			/// <summary>
			/// A ListItem is added as it is; any other object becomes an item showing its text, with the object as Tag.
			/// </summary>
			public virtual void Add(object value)
			{
				ListItem item = value as ListItem ?? new ListItem(Convert.ToString(value), value);
				item.SetHostListBox(Owner);
				item.InternalSetItemIndex(items.Count);
				items.Add(item);
				if (Owner != null) Owner.OnItemsChanged();
			}

			public virtual void Add(ListItem item)
			{
				Add((object)item);
			}

			public virtual void AddRange(object[] items)
			{
				foreach (object item in items)
					Add(item);
			}

			public virtual void AddRange(ListItem[] listItems)
			{
				AddRange((object[])listItems);
			}

			/// <summary>Puts an item (as Add makes it) at index; the items after it move down one.</summary>
			public void Insert(int index, object value)
			{
				ListItem item = value as ListItem ?? new ListItem(Convert.ToString(value), value);
				item.SetHostListBox(Owner);
				items.Insert(index, item);
				for (int i = index; i < items.Count; i++)
					items[i].InternalSetItemIndex(i);
				if (Owner != null) Owner.OnItemsChanged();
			}

			/// <summary>The index of the item that is value or carries it as its Tag, -1 when none does.</summary>
			public virtual int IndexOf(object value)
			{
				return items.FindIndex(item => item == value || item.Tag == value);
			}

			public virtual int IndexOf(ListItem item)
			{
				return IndexOf((object)item);
			}

			public virtual bool Contains(object item)
			{
				return IndexOf(item) >= 0;
			}

			public void Clear()
			{
				items.Clear();
				if (Owner != null) Owner.OnItemsChanged();
			}

			/// <summary>Takes the item at index out; the items after it move up one (the RFID read action's refill).</summary>
			public void RemoveAt(int index)
			{
				items.RemoveAt(index);
				for (int i = index; i < items.Count; i++)
					items[i].InternalSetItemIndex(i);
				if (Owner != null) Owner.OnItemsChanged();
			}

			public IEnumerator GetEnumerator()
			{
				for (int i = 0; i < Count; i++)
					yield return this[i];
			}
		}

		private ListItemCollection items;
		private int selectedIndex = -1;
		private int topIndex;
		private bool pushed;

		public ListBox()
		{
			items = new ListItemCollection(this, null);
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint |
				ControlStyles.Selectable, true);
			BackColor = Color.White;
			TextColor = Color.Black;
			DrawBorder = true;
		}

		public event EventHandler ItemClick;

		/// <summary>Raised when another item (or none) is selected.</summary>
		public event EventHandler SelectedIndexChanged;

		public ListItemCollection Items
		{
			get { return items; }
		}

		public Color TextColor { get; set; }

		public bool DrawBorder { get; set; }

		/// <summary>Whether the keypad's 2 and 8 move the selection up and down, as the arrows do.</summary>
		public bool ProcessNumericArrows { get; set; }

		/// <summary>
		/// Whether the items are measured again on every drawing (for items whose size follows their data).
		/// </summary>
		public bool RecalcItems { get; set; }

		/// <summary>
		/// A template every item is written with instead of its own text.
		/// </summary>
		public string OverrideItemFormat { get; set; }

		public int SelectedIndex
		{
			get { return selectedIndex; }
			set
			{
				int old = selectedIndex;
				selectedIndex = value < -1 || value >= items.Count ? -1 : value;
				EnsureVisible();
				Invalidate();
				if (old != selectedIndex && SelectedIndexChanged != null)
					SelectedIndexChanged(this, EventArgs.Empty);
			}
		}

		public ListItem SelectedItem
		{
			get { return selectedIndex >= 0 && selectedIndex < items.Count ? items[selectedIndex] : null; }
			set
			{
				int index = -1;
				for (int i = 0; value != null && i < items.Count; i++)
					if (items[i] == value) { index = i; break; }
				SelectedIndex = index;
			}
		}

		/// <summary>
		/// Shows another collection (a level of a tree, search results) and selects the item at selectedIndex.
		/// </summary>
		public void SetItemsCollection(ListItemCollection collection, int selectedIndex)
		{
			items = collection ?? new ListItemCollection(this, null);
			topIndex = 0;
			SelectedIndex = selectedIndex;
		}

		/// <summary>
		/// An item's look changed: the list is drawn again.
		/// </summary>
		public void DeleteItemCache(ListItem item)
		{
			Invalidate();
		}

		/// <summary>
		/// The items from first to last changed; the list is drawn again.
		/// </summary>
		public void Invalidate(int first, int last)
		{
			Invalidate();
		}

		/// <summary>
		/// The item changed (a multicolumn row's new session); the list is drawn again.
		/// </summary>
		public void Invalidate(ListItem item)
		{
			Invalidate();
		}

		/// <summary>The item at index changed (the RFID read action's repeated tag); the list is drawn again.</summary>
		public void Invalidate(int index)
		{
			Invalidate(index, index);
		}

		/// <summary>Whether the items are drawn off the form's thread (the RFID read action turns it off); this list draws on it.</summary>
		public bool AsyncDraw { get; set; }

		/// <summary>
		/// The markup graphics of the list, which the items' markup blocks take their mouse events with.
		/// </summary>
		public ITextMarkupGraphics MarkupGraphics
		{
			get { return markupGraphics ?? (markupGraphics = new TextMarkupGraphicsCommon(this)); }
		}

		private ITextMarkupGraphics markupGraphics;

		internal void OnItemsChanged()
		{
			if (selectedIndex >= items.Count) selectedIndex = items.Count - 1;
			Invalidate();
		}

		/// <summary>
		/// The list's columns (a combo box's drop list has one of the full width).
		/// </summary>
		public ColumnHeaderCollection Headers
		{
			get { return headers ?? (headers = new ColumnHeaderCollection(this)); }
		}

		private ColumnHeaderCollection headers;

		/// <summary>
		/// Whether a click chooses an item only once the list has the focus.
		/// </summary>
		public bool ItemClickOnlyAfterFocus { get; set; }

		/// <summary>
		/// Raised once at the first drawing after StartFirstPaintWatching (a drop list takes the focus then).
		/// </summary>
		public event EventHandler FirstPaintEvent;

		private bool firstPaintWatching;

		public void StartFirstPaintWatching()
		{
			firstPaintWatching = true;
		}

		private PaintItemData CreatePaintItemData()
		{
			PaintItemData pd = new PaintItemData();
			pd.ItemWidth = ClientSize.Width - (DrawBorder ? 2 : 0);
			pd.PreferedHeight = Font.Height + 4;
			pd.MainFont = Font;
			pd.ForeColor = TextColor;
			pd.BackColor = BackColor;
			return pd;
		}

		private int ItemHeight(ListItem item, PaintItemData pd)
		{
			if (RecalcItems) item.DeleteViewCache();
			return Math.Max((int)Math.Ceiling(item.GetItemSize(pd).Height), 1);
		}

		private void EnsureVisible()
		{
			if (selectedIndex < 0) return;
			if (selectedIndex < topIndex) { topIndex = selectedIndex; return; }
			PaintItemData pd = CreatePaintItemData();
			int height = 0;
			for (int i = selectedIndex; i >= topIndex; i--)
			{
				height += ItemHeight(items[i], pd);
				if (height > ClientSize.Height) { topIndex = Math.Min(i + 1, selectedIndex); break; }
			}
		}

		private int IndexAt(Point point)
		{
			PaintItemData pd = CreatePaintItemData();
			int y = DrawBorder ? 1 : 0;
			for (int i = topIndex; i < items.Count && y < ClientSize.Height; i++)
			{
				int height = ItemHeight(items[i], pd);
				if (point.Y >= y && point.Y < y + height) return i;
				y += height;
			}
			return -1;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (firstPaintWatching)
			{
				firstPaintWatching = false;
				if (FirstPaintEvent != null)
					FirstPaintEvent(this, EventArgs.Empty);
			}
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			PaintItemData pd = CreatePaintItemData();
			int offset = DrawBorder ? 1 : 0;
			int y = offset;
			for (int i = topIndex; i < items.Count && y < ClientSize.Height; i++)
			{
				ListItem item = items[i];
				item.SetHostListBox(this);
				item.InternalSetItemIndex(i);
				int height = ItemHeight(item, pd);
				item.PaintItem(g, pd, new Point(offset, y), pushed && i == selectedIndex);
				y += height;
			}
			if (DrawBorder)
				using (Pen pen = new Pen(TextColor))
					g.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
			base.OnPaint(e);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			EnsureVisible();
			Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			int index = IndexAt(e.Location);
			if (index < 0) return;
			pushed = true;
			SelectedIndex = index;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (!pushed) return;
			pushed = false;
			Invalidate();
			if (IndexAt(e.Location) == selectedIndex && (!ItemClickOnlyAfterFocus || Focused)) OnItemClick();
		}

		protected override bool IsInputKey(Keys keyData)
		{
			return keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Enter || base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled) return;
			Keys key = !ProcessNumericArrows ? e.KeyCode : e.KeyCode == Keys.D8 ? Keys.Down : e.KeyCode == Keys.D2 ? Keys.Up : e.KeyCode;
			if (key == Keys.Down && selectedIndex < items.Count - 1) { SelectedIndex = selectedIndex + 1; e.Handled = true; }
			else if (key == Keys.Up && selectedIndex > 0) { SelectedIndex = selectedIndex - 1; e.Handled = true; }
			else if (e.KeyCode == Keys.Enter && SelectedItem != null) { OnItemClick(); e.Handled = true; }
		}

		protected virtual void OnItemClick()
		{
			if (ItemClick != null) ItemClick(this, EventArgs.Empty);
		}
	}
}
