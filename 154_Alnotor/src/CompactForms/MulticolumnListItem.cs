using System;

using Android.Graphics;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Widget;

using Alnotor.Parsing;
using Alnotor.Warehouse.Compact;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// Элемент, выводящий данные в несколько столбцов.
	/// Необходимо задать форматы полей всех столбцов до привязки к списку.
	/// Количество столбцов фиксированно, т.к. создаётся одна ViewGroup для записи
	/// каждого элемента списка.
	/// </summary>
	public class MulticolumnListItem : ListItem
	{
		private ItemsColumnCollection _columns;
		private int _nLeftBorder;
		private int _nTopBorder;
		private int _nRightBorder;
		private int _nBottomBorder;

		public ItemsColumnCollection Columns
		{
			get { return _columns; }
		}

		/// <summary>
		/// Создаёт элемент, содержащий в себе много столбцов
		/// с указанными отступами.
		/// </summary>
		/// <param name="columns"> Список из описаний столбцов, которые будут выведены в элемент </param>
		/// <param name="objItem"> Объект данных элемента списка </param>
		public MulticolumnListItem (ItemsColumnCollection columns, Object objItem,
			int nLeftBorder, int nTopBorder, int nRightBorder, int nBottomBorder) : this (columns, objItem)
		{
			_nLeftBorder = nLeftBorder;
			_nTopBorder = nTopBorder;
			_nRightBorder = nRightBorder;
			_nBottomBorder = nBottomBorder;
		}

		/// <summary>
		/// Создаёт элемент, содержащий в себе много столбцов
		/// без отступов.
		/// </summary>
		/// <param name="columns"> Список из описаний столбцов, которые будут выведены в элемент </param>
		/// <param name="objItem"> Объект данных элемента списка </param>
		public MulticolumnListItem (ItemsColumnCollection columns, Object objItem)
		{
			_columns = columns;
			Tag = objItem;
		}

		public override int GetViewType ()
		{
			// Views are reused only between items that report the same type, so this value must
			// stay unique to the multicolumn row layout.
			return 3;
		}

		public override View ConvertView (ViewGroup viewParent, View viewConvert, bool fGrayed, bool fSelected)
		{
			ListBox.ItemRow item = (ListBox.ItemRow)viewConvert;
			if (((ViewGroup)item).ChildCount != _columns.Count)
				return GetItemView (viewParent, fGrayed, fSelected);
			if (Common.IsArrows || HostListBox != null && HostListBox.MarkSelectedItems) {
				int nHorizMove = (int)TypedValue.ApplyDimension (ComplexUnitType.Dip, 3, FormStack.OwnerForm.Resources.DisplayMetrics);
				item.SetPadding (2 * nHorizMove, 0, 2 * nHorizMove, 0);
			}

			// Saves the current "Item" variable so the finally block can put it back; column
			// formats are evaluated against "Item", so it must point at this row's data object
			// only while the row is drawn.
			Object objScope = CompiledExpression.DefaultLocalScope.GetVariableValue ("Item");
			CompiledExpression.DefaultLocalScope.SetVariableValue ("Item", Tag);
			try {
				SetBackground (item, fGrayed, fSelected);

				// Column widths are split from the list's item width minus this row's own padding,
				// so the padding must be set before this line.
				int nItemsWidth = HostListBox.ItemsWidth - item.PaddingLeft - item.PaddingRight;
				int[] nWidths = _columns.GetWidths (nItemsWidth);

				for (int nIndex = 0; nIndex < _columns.Count; nIndex++) {
					ItemsColumn column = this._columns[nIndex];
					int nProchWidth = nWidths[nIndex];
					// Every column except the last also takes the separator's width, so the row
					// lines up with the header, which draws separators between columns.
					if (nIndex < _columns.Count - 1)
						nProchWidth += ListBoxHeaders.SeparatorWidth;

					// На место нужного столбца помещаю вид нужной ширины
					View itemView = ((ViewGroup)item).GetChildAt (nIndex);
					LinearLayout.LayoutParams params1 =
						new LinearLayout.LayoutParams (nProchWidth, ViewGroup.LayoutParams.FillParent);
					itemView.LayoutParameters = params1;

					// Отрисовываю
					TextBlock formatter = TextBlock.Parse (column.Format);
					formatter.DefaultFontSize = this.Font.Size;
					formatter.Refresh (this);
					formatter.Trim ();
					formatter.ConvertView (itemView, column.Align);
				}
			} catch (Exception e) {
				// A failure in one column is only logged, so the row may show partly updated text.
				CompactForms.Log.Write ("MulticolumnListItem::ConvertView", e);
			} finally {
				CompiledExpression.DefaultLocalScope.SetVariableValue ("Item", objScope);
			}

			return viewConvert;
		}

		public override View GetItemView (ViewGroup viewParent, bool fGrayed, bool fSelected)
		{
			ListBox.ItemRow item = new ListBox.ItemRow (
				HostListBox.MinItemHeight, viewParent.Context, this);

			item.LayoutParameters = new AbsListView.LayoutParams (
				ViewGroup.LayoutParams.FillParent,
				ViewGroup.LayoutParams.WrapContent);

			if (Common.IsArrows || HostListBox != null && HostListBox.MarkSelectedItems) {
				int nHorizMove = (int)TypedValue.ApplyDimension (ComplexUnitType.Dip, 3, FormStack.OwnerForm.Resources.DisplayMetrics);
				item.SetPadding (2 * nHorizMove, 0, 2 * nHorizMove, 0);
			}

			int nItemsWidth = HostListBox.ItemsWidth - item.PaddingLeft - item.PaddingRight;
			int[] nWidths = _columns.GetWidths (nItemsWidth);

			// Without a session the row is returned with padding but no column views, so a later
			// ConvertView builds a new row instead of reusing it.
			if (null == FormStack.Session)
				return item;
			Object objScope = CompiledExpression.DefaultLocalScope.GetVariableValue ("Item");
			CompiledExpression.DefaultLocalScope.SetVariableValue ("Item", Tag);
			SetBackground (item, fGrayed, fSelected);
			try {
				for (int nIndex = 0; nIndex < _columns.Count; nIndex++) {
					ItemsColumn column = _columns[nIndex];
					int nProchWidth = nWidths[nIndex];
					if (nIndex < _columns.Count - 1)
						nProchWidth += ListBoxHeaders.SeparatorWidth;

					TextBlock formatter = TextBlock.Parse (column.Format);
					formatter.DefaultFontSize = this.Font.Size;
					formatter.Refresh (this);
					formatter.Trim ();
					View viewColumn = formatter.GetView (column.Align);
					// A column whose format yields no view is skipped, so ConvertView builds a new
					// row instead of reusing this one.
					if (null != viewColumn) {
						LinearLayout.LayoutParams params1 = new LinearLayout.LayoutParams (
							nProchWidth, ViewGroup.LayoutParams.FillParent);
						item.AddView (viewColumn, params1);
					}
				}
			} finally {
				CompiledExpression.DefaultLocalScope.SetVariableValue ("Item", objScope);
			}

			return item;
		}
	}
}
