/*
 * A light-gray header strip sits above a multi-column ListBox, with one cell per column. Column
 * widths come from the list's width minus this strip's horizontal padding. Update builds the cells
 * only once, and only when the list has a single column and a column set. InvalidateViews later
 * refreshes the titles of cells that already exist.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Alnotor.CompactForms.ListControl;
using Alnotor.Warehouse.Compact;

namespace Alnotor.CompactForms
{
	public class ListBoxHeaders : LinearLayout
	{
		public ListBoxHeaders(Context context, ListBox listBox)
			: base(context)
		{
			_listBox = listBox;

			LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

			ListItem.SetDefaultHorizontalPaddings(this);

			SetBackgroundColor(Color.LightGray);
		}

		private const int NSeparatorWidth = 2;
		private readonly ListBox _listBox;
		private List<View> _columns;
		private List<TextBlock> blocks;

		public static int SeparatorWidth
		{
			get {
				return NSeparatorWidth;
			}
		}

		/// <summary>
		/// Widths are computed once for all columns, and a separator goes before every column
		/// except the first, so n columns get n - 1 separators. A column without a title gets an
		/// empty transparent layout, which keeps its width. A null is added to blocks for each
		/// column, which keeps blocks and _columns aligned by index.
		/// </summary>
		internal void CreateColumns()
		{
			_columns = new List<View>();
			blocks = new List<TextBlock>();

			MultiColumnItemHelper helper = new MultiColumnItemHelper(_listBox.Context, _listBox.Columns);

			bool title = false;

			int listWidth = helper.GetColumnsAvailableWidth(_listBox.ColumnWidth - PaddingLeft - PaddingRight, 2);

			int[] widths = _listBox.Columns.GetWidths(listWidth);

			for (int i = 0; i < _listBox.Columns.Count; i++)
			{
				ItemsColumn col = _listBox.Columns[i];

				int width = widths[i];

				if (i > 0)
				{
					var sep = helper.GetSeparator(NSeparatorWidth);
					AddView(sep);
				}

				var lp = new TableRow.LayoutParams(width, ViewGroup.LayoutParams.MatchParent);
				lp.LeftMargin = lp.RightMargin = helper.GetHorizontalMargin(NSeparatorWidth);

				View view;
				if(string.IsNullOrEmpty(col.Title))
				{
					view = new LinearLayout(Context);

					view.SetBackgroundColor(Color.Transparent);
					blocks.Add(null);
				}
				else
				{
					title = true;
					view = new Label(Context);
					((Label)view).SetOrUpdateTemplatedText(col.Title);
					blocks.Add(null);
				}

				if(view != null)
				{ 
					AddView(view, lp);
					_columns.Add(view);
				}
			}

			// Titled headers get 3 dp above and below, doubled; at a density of 2, X is 6, so the
			// padding is 12 px on each side.
			if(title)
			{
				int X = (int)((Android.Util.TypedValue.ApplyDimension(ComplexUnitType.Dip, 3f, FormStack.OwnerForm.Resources.DisplayMetrics)));
				SetPadding(PaddingLeft, 2 * X, PaddingRight, 2 * X);
			}

		}

		/// <summary>
		/// Only Label cells re-evaluate their templated text. Other cells are refreshed only when a
		/// TextBlock is stored at the same index.
		/// </summary>
		public void InvalidateViews()
		{
			if(blocks != null && _columns != null)
			{
				for (int i = 0; i < blocks.Count; i++)
				{
					var blk = blocks[i];
					if(i < _columns.Count)
					{ 
						var view = _columns[i];

						if(view != null)
						{
							if(view is Label lbl)
								lbl.UpdateTemplatedText();
							else if (blk != null)
							{
								blk.Refresh(this);
								blk.ConvertView(view, Common.ContentAlignment.MiddleLeft);
							}
       	        		}
					}
				}
			}
		}

		/// <summary>
		/// The check on _columns keeps cells from being added twice.
		/// </summary>
		public void Update()
		{
			if(_listBox.Columns == null)
				return;

			if(_listBox.ColumnsCount == 1)
			{
				if(_columns == null)
					CreateColumns();
			}
		}
	}
}
