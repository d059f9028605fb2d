/*
 * Holds the layout settings of one table column and a typed list of such columns that divides an
 * available width among them. Each column's Width is a Length in pixels or percents. The list sums
 * widths per unit, gives pixel columns their fixed size and shares the remaining width among the
 * other columns in proportion to their values. The RealXxxBorder getters let a positive AllBorder
 * override every side.
 */
using System;
using System.Collections;
using System.Drawing;

using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
    public class ItemsColumn
    {
        public ItemsColumn()
        {
        }

        private string title = null;
        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        
        private string format = null;
        public string Format
        {
            get { return format; }
            set { format = value; }
        }

        /// <summary>
        /// Starts null, so every column needs a Width before any of the list's width methods reads
        /// Width.Units.
        /// </summary>
        private Length width = null;
        public Length Width
        {
            get { return width; }
            set { width = value; }
        }

        private ContentAlignment align = ContentAlignment.TopLeft;

        public ContentAlignment Align
        {
            get { return align; }
            set { align = value; }
        }

        /// <summary>
        /// GetAlign/SetAlign and the Align property read and write the same field.
        /// </summary>
        public ContentAlignment GetAlign()
        {
            return align;
        }

        public void SetAlign(ContentAlignment align)
        {
            this.align = align;
        }

        private int leftBorder = 0;

        public int LeftBorder
        {
            get { return leftBorder; }
            set { leftBorder = value; }
        }

        private int rightBorder = 0;

        public int RightBorder
        {
            get { return rightBorder; }
            set { rightBorder = value; }
        }

        private int topBorder = 0;

        public int TopBorder
        {
            get { return topBorder; }
            set { topBorder = value; }
        }

        private int bottomBorder = 0;

        public int BottomBorder
        {
            get { return bottomBorder; }
            set { bottomBorder = value; }
        }

        /// <summary>
        /// A value above zero overrides all four side borders in the RealXxxBorder getters. Zero or
        /// a negative value leaves the side values in effect.
        /// </summary>
        private int allBorder = 0;

        public int AllBorder
        {
            get { return allBorder; }
            set { allBorder = value; }
        }

        private Color backColor = Color.White;

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; }
        }

        /// <summary>
        /// For example, AllBorder 2 with TopBorder 5 gives 2, and AllBorder 0 with TopBorder 5
        /// gives 5. The other three Real getters follow the same rule.
        /// </summary>
        public int RealTopBorder
        {
            get
            {
                if (allBorder > 0)
                    return allBorder;
                else
                    return topBorder;
            }
        }

        public int RealBottomBorder
        {
            get
            {
                if (allBorder > 0)
                    return allBorder;
                else
                    return bottomBorder;
            }
        }

        public int RealLeftBorder
        {
            get
            {
                if (allBorder > 0)
                    return allBorder;
                else
                    return leftBorder;
            }
        }

        public int RealRightBorder
        {
            get
            {
                if (allBorder > 0)
                    return allBorder;
                else
                    return rightBorder;
            }
        }
    }

    public class ItemsColumnCollection : CollectionBase
    {
        public ItemsColumnCollection() { }

        /// <summary>
        /// Every item is checked before any is added, so one bad item leaves the list empty. This
        /// matters because InnerList.AddRange does not run the OnValidate hook.
        /// </summary>
        public ItemsColumnCollection(ICollection collection)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");

            foreach (object item in collection)
                OnValidate(item);

            InnerList.AddRange(collection);
        }

        protected override void OnValidate(object element)
        {
            // IsAssignableFrom also admits subclasses of ItemsColumn, while null is rejected.
            if (element == null || !typeof(ItemsColumn).IsAssignableFrom(element.GetType()))
                throw new ArgumentException(
                    this.GetType().ToString() + " cannot contain '" +
                    (element == null ? "<null>" : element.ToString()) +
                    "'. It can only contain objects of " + typeof(ItemsColumn).FullName + " type");
            base.OnValidate(element);
        }

        protected override void OnSet(int index, object oldValue, object newValue)
        {
            // Replacing an element through the IList indexer throws, so columns can only be added
            // or removed.
            throw new NotSupportedException();
        }

        public int Add(ItemsColumn column)
        {
            return List.Add(column);
        }

        public int IndexOf(ItemsColumn column)
        {
            return List.IndexOf(column);
        }

        public bool Contains(ItemsColumn column)
        {
            return List.Contains(column);
        }

        public void Remove(ItemsColumn column)
        {
            List.Remove(column);
        }

        public ItemsColumn this[int index] { get { return List[index] as ItemsColumn; } }

        public int GetTotalPixels()
        {
            return GetTotalWidth(Alnotor.CompactForms.LengthUnits.Pixels);
        }

        public int GetTotalPercents()
        {
            return GetTotalWidth(Alnotor.CompactForms.LengthUnits.Percents);
        }

        /// <summary>
        /// Only columns whose Width has exactly the given unit are summed, and columns in other
        /// units are skipped.
        /// </summary>
        public int GetTotalWidth(Alnotor.CompactForms.LengthUnits units)
        {
            int ret = 0;

            foreach (ItemsColumn col in this)
            {
                if (col.Width.Units == units)
                    ret += col.Width.Value;
            }

            return ret;
        }

        /// <summary>
        /// The result has one entry per column, in list order.
        /// </summary>
        public int[] GetColumnWidthsForTotalWidth(int totalWidth)
        {
            int totalPctWidth = GetTotalPercents();
            int totalPixWidth = GetTotalPixels();
            int[] ret = new int[Count];
            int cnt = 0;

            foreach (ItemsColumn col in this)
            {
                if (col.Width.Units == Alnotor.CompactForms.LengthUnits.Pixels)
                {
                    ret[cnt] = col.Width.Value;
                }
                else
                {
                    // Percent values are relative to their own sum, not to 100. For example, with
                    // a total of 500, a 100 px column, and columns of 30 and 70 percent, 400
                    // remains, giving 400*30/100 = 120 and 400*70/100 = 280. Integer division
                    // truncates, so with 400 left and three 33 percent columns, each gets
                    // 400*33/99 = 133 and one pixel goes unassigned.
                    ret[cnt] = ((totalWidth - totalPixWidth) * col.Width.Value) / totalPctWidth;
                }
                cnt++;
            }

            return ret;
        }
    }
}
