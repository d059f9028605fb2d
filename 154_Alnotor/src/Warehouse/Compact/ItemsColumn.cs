/*
 * Describes one column of an items list: its title, format, width, alignment, border size for each
 * side and overall, and background colour.
 */
using Alnotor.CompactForms;
using Alnotor.Parsing;

namespace Alnotor.Warehouse.Compact {
	public class ItemsColumn {
		public string Title { get; set; }
		public string Format { get; set; }
		/// <summary>
		/// A Length in pixels or percent; ItemsColumnCollection treats 100 percent as a share of
		/// the width left over.
		/// </summary>
		public Length Width { get; set; }
		public Alnotor.Warehouse.Compact.Common.ContentAlignment Align { get; set; }

		int leftBorder;
		
		public int LeftBorder{
			get{ return leftBorder; }
			set{ leftBorder = value; }
		}

		int rightBorder;
		
		public int RightBorder{
			get{ return rightBorder; }
			set{ rightBorder = value; }
		}

		int topBorder;
		
		public int TopBorder{
			get{ return topBorder; }
			set{ topBorder = value; }
		}

		int bottomBorder;

		public int BottomBorder{
			get{ return bottomBorder; }
			set{ bottomBorder = value; }
		}

		int allBorder;

		public int AllBorder{
			get{ return allBorder; }
			set{ allBorder = value; }
		}

		/// <summary>
		/// Transparent unless it is set.
		/// </summary>
		System.Drawing.Color backColor = System.Drawing.Color.Transparent;
		public System.Drawing.Color BackColor{
			get{ return backColor;  }
			set{ backColor = value;  }
		}
	}
}
