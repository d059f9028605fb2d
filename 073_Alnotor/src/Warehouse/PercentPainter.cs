/*
 * Draws a filled bar in grid cells of chosen columns, sized by the cell's numeric value read as a
 * percentage. Assigning GridView hooks the drawing handler, and no bar appears until
 * PercentFieldNames is set to a non-empty array.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Карегует столбец как прогрессбар.
    /// </summary>
    class PercentPainter : Component
    {
        public PercentPainter()
        {

        }

        GridView gridView;
        /// <summary>
        /// GridView.
        /// </summary>
        public GridView GridView
        {
            get { return gridView; }
            set
            {
                if (value != null)
                {
                    gridView = value;
                    // A null value is ignored and keeps the previous view; each non-null
                    // assignment adds a handler to that view.
                    gridView.CustomDrawCell += new RowCellCustomDrawEventHandler(gridView_CustomDrawCell);
                }
            }
        }

        string[] names;
        /// <summary>
        /// Имена колонок.
        /// </summary>
        public string[] PercentFieldNames
        {
            get { return names; }
            set
            {
                if (value != null)
                {
                    names = value;
                    // Sorts the caller's array in place, because the draw handler's binary search
                    // depends on this order.
                    Array.Sort(names);
                }
                
            }
        }

        Color color = Color.Gold;
        /// <summary>
        /// Цвет прогрессбара.
        /// </summary>
        public Color Color
        {
            get { return color; }
            set
            {
                color = value;
            }
        }

        void gridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            if (names == null || names.Length == 0) return;

            if (Array.BinarySearch(names, e.Column.FieldName) >= 0)
            {
                // A cell whose value cannot be converted to a number gets no bar, since the
                // exception is swallowed.
                try
                {
                    double val = Convert.ToDouble(e.CellValue);
                    // A value of 25 in a 200-pixel cell gives 50 pixels; anything below 1 is
                    // raised to 1.
                    int width = (int)((val * e.Bounds.Width) / 100);//percent
                    if (width < 1) width = 1;

                    Color clr = Color.Green;
                    // 10 or less is red, above 10 up to 50 is yellow, and above 50 is green.
                    if(val <= 10)
                        clr = Color.Red;
                    else if (val <= 50)
                        clr = Color.Yellow;
                    
                    e.Graphics.FillRectangle(new SolidBrush(clr), e.Bounds.X, e.Bounds.Y, width, e.Bounds.Height);
                }
                catch { }
            }
        }
    }
}
