// The class TableBlockColumn, moved here from TableBlock.cs: the model (Alnotor.Warehouse.Com) compiles it
// with 055's TableBlock classes (TableBlock.cs keeps 115's copies of those).
using System.Collections;
using System.Runtime.InteropServices;
using Alnotor.Warehouse.Design;
using MultiLang;

namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	public class TableBlockColumn
	{
		public TableBlockColumn()
		{			
		}

		public Length Width
		{
			get { return width; }
			set { width = value; }
		}

		public System.Drawing.ContentAlignment Align
		{
			get { return align; }
			set 
			{ 
				// Vertical position is dropped, so every value maps to the Top row. For example,
				// BottomCenter is stored as TopCenter, and any right-side value or an undefined
				// value falls into TopRight.
				switch (value)
				{
					case System.Drawing.ContentAlignment.BottomLeft:
					case System.Drawing.ContentAlignment.MiddleLeft:
					case System.Drawing.ContentAlignment.TopLeft:
						align = System.Drawing.ContentAlignment.TopLeft;
						break;
					case System.Drawing.ContentAlignment.BottomCenter:
					case System.Drawing.ContentAlignment.MiddleCenter:
					case System.Drawing.ContentAlignment.TopCenter:
						align = System.Drawing.ContentAlignment.TopCenter;
						break;
					default:
						align = System.Drawing.ContentAlignment.TopRight;
						break;
				}
			}
		}

		public int LeftBorder
		{
			get { return leftBorder; }
			set { leftBorder = value; }
		}

		public int RightBorder
		{
			get { return rightBorder; }
			set { rightBorder = value; }
		}

		public int TopBorder
		{
			get { return topBorder; }
			set { topBorder = value; }
		}

		public int BottomBorder
		{
			get { return bottomBorder; }
			set { bottomBorder = value; }
		}

		public int AllBorder
		{
			get { return allBorder; }
			set { allBorder = value; }
		}

		public System.Drawing.Color BackColor
		{
			get { return backColor; }
			set { backColor = value; }
		}

		/// <summary>
		/// Unset until assigned; GetTotalWidth reads its Units and Value.
		/// </summary>
		private Length width;
		/// <summary>
		/// TopLeft already fits the normalized set above.
		/// </summary>
		private System.Drawing.ContentAlignment align = System.Drawing.ContentAlignment.TopLeft;
		private int leftBorder = 0;
		private int rightBorder = 0;
		private int topBorder = 0;
		private int bottomBorder = 0;
		private int allBorder = 0;
		private System.Drawing.Color backColor = System.Drawing.Color.Transparent;
	}
}
