using System;
using Android.Views;
using Android.Widget;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// An item of the Android list (the Android version of the shared ListItem, in no part: written from its Android
	/// callers, ListBoxAdapter(Recycler), ListBoxFixedItemCountMeasure and the list items derived from it). An item
	/// makes the view of its row (GetItemView) and fills a recycled one of its view type again (ConvertView); the plain
	/// item's row is a text view showing its text block, evaluated with the item as its source.
	/// </summary>
	public class ListItem
	{
		private int itemIndex = -1;
		private string text;
		private TextBlock textBlock;

		public ListItem()
		{
		}

		public ListItem(string text, object tag)
		{
			this.text = text;
			Tag = tag;
		}

		public ListItem(string text)
			: this(text, null)
		{
		}

		public ListItem(TextBlock tb, object tag)
		{
			textBlock = tb;
			Tag = tag;
		}

		public ListItem(TextBlock tb)
			: this(tb, null)
		{
		}

		/// <summary>The item's text (empty for none); setting it drops a text block set before.</summary>
		public string Text
		{
			get { return text ?? ""; }
			set
			{
				text = value;
				textBlock = null;
			}
		}

		/// <summary>The item's text, as the combo box's field shows a picked item (CustomAutoCompleteTextView).</summary>
		public override string ToString()
		{
			return Text;
		}

		/// <summary>The item's template: the one given, else one parsed from Text.</summary>
		public virtual TextBlock TextBlock
		{
			get { return textBlock ?? TextBlock.Parse(Text); }
			set { textBlock = value; }
		}

		public object Tag { get; set; }

		/// <summary>Whether the item can be selected.</summary>
		public bool CanSelect { get; set; } = true;

		/// <summary>Whether the item is checked (shown where its list is Checkable).</summary>
		public bool Checked { get; set; }

		/// <summary>The padding left and right of the row, in pixels (a drop-down list sets it).</summary>
		public int DirectPaddingLeft { get; set; }

		public int DirectPaddingRight { get; set; }

		public ListBox HostListBox { get; private set; }

		public void SetHostListBox(ListBox listBox)
		{
			HostListBox = listBox;
		}

		/// <summary>The item's index in its list's items (-1 until it is added).</summary>
		public int Index
		{
			get { return itemIndex; }
		}

		public void InternalSetItemIndex(int index)
		{
			itemIndex = index;
		}

		/// <summary>The kind of row the item makes: a recycled row is given only to an item of its kind.</summary>
		public virtual int GetViewType()
		{
			return 0;
		}

		/// <summary>Makes the view of the item's row (fGrayed: a striped row; fSelected: the marked selection).</summary>
		public virtual View GetItemView(ViewGroup viewParent, bool fGrayed, bool fSelected)
		{
			TextView view = new TextView(viewParent.Context);
			view.SetPadding(DirectPaddingLeft, 0, DirectPaddingRight, 0);
			return ConvertView(viewParent, view, fGrayed, fSelected);
		}

		/// <summary>Whether a recycled row can show this item.</summary>
		public virtual bool CanConvertView(ViewGroup viewParent, View viewConvert)
		{
			return viewConvert != null && viewConvert.GetType() == typeof(TextView);
		}

		/// <summary>Fills a recycled row (one CanConvertView took) with this item.</summary>
		public virtual View ConvertView(ViewGroup viewParent, View viewConvert, bool fGrayed, bool fSelected)
		{
			TextBlock tb = TextBlock;
			tb.Refresh(this);
			((TextView)viewConvert).Text = tb.DisplayedText;
			return viewConvert;
		}

		/// <summary>The list's font changed (the plain item keeps no view of its own to make again).</summary>
		public virtual void OnFontChanged()
		{
		}
	}
}
