/*
 * Overrides hit testing for a DevExpress tree list: for a mouse point it checks the view's regions
 * in a fixed order (column panel, empty areas, rows, summary footer) and fills a TreeListHitTest
 * with the hit type, the matching element info and the rectangle under the mouse. The first region
 * or part that contains the point wins, so the test order decides overlaps. Any exception is
 * logged and the partly filled result is still returned.
 */
using System;
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.ViewInfo;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Структура данных для размещения графических объектов дерева
	/// настроек среды выполнения.
	/// </summary>
	internal class EnvironmentTreeViewInfo : TreeListViewInfo
	{
		public EnvironmentTreeViewInfo(TreeList treeList) : base(treeList)
		{
		}

		public override TreeListHitTest GetHitTest(Point pt)
		{
			// Only MousePoint is set here, so a point outside every region comes back with the
			// default hit type.
			TreeListHitTest info = new TreeListHitTest();
			info.MousePoint = pt;
			try
			{
				if (ViewRects.ColumnPanel.Contains(pt))
				{
					ColumnInfo ci = GetColumnInfoByPoint(pt, 0);
					info.ColumnInfo = ci;
					info.MouseDest = ci.Bounds;
					if (ci.Type == ColumnInfo.ColumnInfoType.Column)
					{
						// A point within 3 pixels of the indicator's right border is a column
						// edge, and MousePoint.X snaps to it; with IndicatorWidth 20, X from 17 to
						// 23 matches and X becomes 19.
						if (Math.Abs(pt.X - TreeList.IndicatorWidth) <= 3)
						{
							info.HitInfoType = HitInfoType.ColumnEdge;
							info.MousePoint.X = TreeList.IndicatorWidth - 1;
							return info;
						}
						info.HitInfoType = HitInfoType.Column;
						// The rightmost 3 pixels of a column are its resize edge, except for the
						// last column when AutoWidth is on; with 4 columns and AutoWidth, only
						// indexes 0 to 2 qualify.
						if (ci.Bounds.Right - 3 <= pt.X && TreeList.Columns.IndexOf(ci.Column)
							< TreeList.Columns.Count - (TreeList.OptionsView.AutoWidth ? 1 : 0))
						{
							info.HitInfoType = HitInfoType.ColumnEdge;
							info.MousePoint.X = ci.Bounds.Right - 1;
							return info;
						}
						return info;
					}
					else if (ci.Type == ColumnInfo.ColumnInfoType.ColumnButton)
					{
						info.HitInfoType = HitInfoType.ColumnButton;
						return info;
					}
					info.HitInfoType = HitInfoType.BehindColumn;
					int lastColumnWidth = TreeList.OptionsView.AutoWidth ? 1 : 0;
					if (ci.Bounds.Right - 3 <= pt.X && TreeList.Columns.IndexOf(ci.Column)
						< TreeList.Columns.Count - lastColumnWidth)
					{
						info.HitInfoType = HitInfoType.ColumnEdge;
						info.MousePoint.X = ci.Bounds.Right - 1;
						return info;
					}
					return info;
				}
				else if (ViewRects.EmptyBehindColumn.Contains(pt) || ViewRects.EmptyRows.Contains(pt))
				{
					info.HitInfoType = HitInfoType.Empty;
					info.MouseDest = ViewRects.EmptyRows;
					return info;
				}
				else if (ViewRects.Rows.Contains(pt))
				{
					RowInfo ri = GetRowInfoByPoint(pt);
					if (ri != null)
					{
						info.HitInfoType = HitInfoType.Row;
						info.RowInfo = ri;
						info.MouseDest = ri.Bounds;
						// Row parts are tested in order (indicator, expand button, indent,
						// preview, select image, state image, cells), and the first match returns.
						// In the indicator, the bottom 3 pixels count as the row's resize edge.
						if (ri.IndicatorBounds.Contains(pt))
						{
							info.HitInfoType = HitInfoType.RowIndicator;
							info.MouseDest = ri.IndicatorBounds;
							if (ri.IndicatorBounds.Bottom - 3 <= pt.Y)
							{
								info.HitInfoType = HitInfoType.RowIndicatorEdge;
							}
							return info;
						}
						if (ri.ButtonBounds.Contains(pt))
						{
							info.HitInfoType = HitInfoType.Button;
							info.MouseDest = ri.ButtonBounds;
							return info;
						}
						// The indent reports RowIndent only when ShowIndentAsRowStyle is on;
						// otherwise it counts as Empty.
						if (ri.IndentInfo.Bounds.Contains(pt))
						{
							info.MouseDest = ri.IndentInfo.Bounds;
							if (TreeList.OptionsView.ShowIndentAsRowStyle)
							{
								info.HitInfoType = HitInfoType.RowIndent;
								return info;
							}
							info.HitInfoType = HitInfoType.Empty;
							return info;
						}
						if (ri.PreviewBounds.Contains(pt))
						{
							info.HitInfoType = HitInfoType.RowPreview;
							info.MouseDest = ri.PreviewBounds;
							return info;
						}
						if (ri.SelectImageBounds.Contains(pt))
						{
							info.HitInfoType = HitInfoType.SelectImage;
							info.MouseDest = ri.SelectImageBounds;
							return info;
						}
						if (ri.StateImageBounds.Contains(pt))
						{
							info.HitInfoType = HitInfoType.StateImage;
							info.MouseDest = ri.StateImageBounds;
							return info;
						}
						foreach (CellInfo cell in ri.Cells)
						{
							if (cell.Bounds.Contains(pt))
							{
								info.HitInfoType = HitInfoType.Cell;
								info.CellInfo = cell;
								info.ColumnInfo = cell.ColumnInfo;
								info.MouseDest = cell.Bounds;
								return info;
							}
						}
						// A point inside the row but in none of its parts stays a plain Row hit
						// with the row's bounds.
						return info;
					}
					// A point in the rows area with no row under it is taken as a row footer, and
					// the type stays RowFooter even when no footer is found.
					RowFooterInfo rfi = GetRowFooterInfoByPoint(pt);
					info.HitInfoType = HitInfoType.RowFooter;
					info.RowFooterInfo = rfi;
					if (rfi == null)
						return info;
					info.MouseDest = rfi.Bounds;
					if (rfi.IndentInfo.Bounds.Contains(pt))
					{
						info.MouseDest = rfi.IndentInfo.Bounds;
						if (!TreeList.OptionsView.ShowIndentAsRowStyle)
							info.HitInfoType = HitInfoType.Empty;
						return info;
					}
					// A point over a footer item narrows MouseDest to that item; otherwise the
					// whole footer's bounds remain.
					foreach (FooterItem fi in rfi.FooterItems)
					{
						if (fi.ItemBounds.Contains(pt))
						{
							info.MouseDest = fi.ItemBounds;
							info.FooterItem = fi;
							return info;
						}
					}
					return info;
				}
				else if (ViewRects.Footer.Contains(pt))
				{
					info.HitInfoType = HitInfoType.SummaryFooter;
					info.MouseDest = ViewRects.Footer;
					foreach (FooterItem fi in SummaryFooterInfo.FooterItems)
					{
						if (fi.ItemBounds.Contains(pt))
						{
							info.MouseDest = fi.ItemBounds;
							info.FooterItem = fi;
							return info;
						}
					}
					return info;
				}
			}
			catch (Exception ex)
			{
				Log.Write(ex);
			}
			return info;
		}
	}
}
