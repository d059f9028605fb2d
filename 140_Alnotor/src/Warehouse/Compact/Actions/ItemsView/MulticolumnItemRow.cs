/*
 * Paints, for each column of a multicolumn list row, a filled background and optional border
 * lines, then lets the base row draw its content on top. The constructor accepts only a
 * MulticolumnListItem and builds a MultiColumnItemHelper from its columns. On each draw, column
 * widths are derived from the view width minus paddings, and columns are walked left to right.
 * Each column's rectangle goes first to DrawBackground and then to DrawBorders, so borders stay
 * visible over the fill.
 */
namespace Alnotor.Warehouse.Compact.Actions.ItemsView
{
    using Android.Content;
    using Android.Graphics;
    using Alnotor.CompactForms.ListControl;
    using System;

    internal class MulticolumnItemRow : Alnotor.CompactForms.ListBox.ItemRow
    {
        private readonly Alnotor.CompactForms.ListControl.MultiColumnItemHelper _multiColumnItemHelper;
        private readonly MulticolumnListItem _listItem;

        public MulticolumnItemRow(int minHeight, Context context, Alnotor.CompactForms.ListItem listItem) : base(minHeight, context, listItem)
        {
            // Both a null item and an item of another type raise ArgumentNullException.
            if (listItem == null || !(listItem is MulticolumnListItem))
            {
                throw new ArgumentNullException("listItem", "listItem must be a " + typeof(MulticolumnListItem).Name + ".");
            }

            _listItem = listItem as MulticolumnListItem;

            _multiColumnItemHelper = new MultiColumnItemHelper(context, _listItem.Columns);
        }

        protected override void OnDraw(Canvas canvas)
        {
            // Draw borders and backgrounds custom
            DrawBordersAndBackgrounds(canvas);
            // The base drawing runs after the custom pass, so the row's content appears over the
            // column backgrounds.
            base.OnDraw(canvas);
        }

        private void DrawBordersAndBackgrounds(Canvas canvas)
        {
            int horizontalMargin = _multiColumnItemHelper.GetHorizontalMargin(2);
            // The margin is doubled to cover both sides of a column.
            horizontalMargin *= 2;

            int availWidth = _multiColumnItemHelper.GetColumnsAvailableWidth(Width - 2 - PaddingLeft - PaddingRight, 2);
            int[] columnWidths = _listItem.Columns.GetWidths(availWidth);
            // The start sits one pixel left of the padding because rectLeft adds 1 back.
            int x = PaddingLeft - 1;
            for (int i = 0; i < _listItem.Columns.Count; i++)
            {
                ItemsColumn column = _listItem.Columns[i];
                // A null column gets no rectangle and does not advance x, so the next column
                // starts where it would have.
                if (column != null)
                {
                    var rectHeight = Height;
                    // For example, with a column width of 50 and a helper margin of 4 (doubled to
                    // 8), rectWidth is 60. If x is -1, the rectangle spans 0 to 59, and the next
                    // column starts at 60.
                    var rectWidth = columnWidths[i] + horizontalMargin + 2;
                    var rectLeft = x + 1;
                    var rectTop = 0;
                    var rectRight = rectLeft + rectWidth - 1;
                    var rectBottom = rectTop + rectHeight;

                    var rect = new Rect(rectLeft, rectTop, rectRight, rectBottom);
                    DrawBackground(canvas, rect, column);
                    DrawBorders(canvas, rect, column);

                    x += rectWidth;
                }
            }
        }

        private void DrawBorders(Canvas canvas, Rect rectangle, ItemsColumn column)
        {
            var paint = new Paint()
            {
                Color = Color.Black,
                StrokeWidth = 0,
                AntiAlias = false
            };
            paint.SetStyle(Paint.Style.Stroke);
            
            int left = rectangle.Left, top = rectangle.Top, right = rectangle.Right, bottom = rectangle.Bottom;
            
            if (column == null) return;
            // A positive AllBorder wins: one outline rectangle is drawn and the per-side widths
            // are ignored.
            if(column.AllBorder > 0)
            {
                paint.StrokeWidth = column.AllBorder;
                canvas.DrawRect(rectangle, paint);
                return;
            }

            // Each side is drawn independently with its own stroke width. A side whose width is
            // zero or less is skipped.
            if(column.LeftBorder > 0)
            {
                paint.StrokeWidth = column.LeftBorder;
                canvas.DrawLine(left, top, left, bottom, paint);
            }

            if(column.TopBorder > 0)
            {
                paint.StrokeWidth = column.TopBorder;
                canvas.DrawLine(left, top, right, top, paint);
            }

            if(column.RightBorder > 0)
            {
                paint.StrokeWidth = column.RightBorder;
                canvas.DrawLine(right, top, right, bottom, paint);
            }

            if(column.BottomBorder > 0)
            {
                paint.StrokeWidth = column.BottomBorder;
                canvas.DrawLine(left, bottom, right, bottom, paint);
            }
        }

        private void DrawBackground(Canvas canvas, Rect rectangle, ItemsColumn column)
        {
            var backColor = column.BackColor;
            // The column's colour is converted into an Android Color, keeping its alpha.
            var color = new Color(backColor.R, backColor.G, backColor.B, backColor.A);
            var paint = new Paint()
            {
                Color = color,
                StrokeWidth = 1,
                AntiAlias = false
            };
            paint.SetStyle(Paint.Style.FillAndStroke);

            canvas.DrawRect(rectangle, paint);
        }
    }
}
