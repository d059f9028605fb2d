// The class FormattedPageBlock, moved here from FormattedPageBlockCollection.cs, whose FormattedPageBlockCollection
// repeats 055's (the Alnotor.Warehouse.Com assembly compiles 055's).
using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Base for every page block in this document: ButtonBlock, LabelPageBlock, TableBlock and the
	/// rest inherit these colours and border widths, and FormattedPageBlockCollection accepts
	/// instances of this class or any subclass.
	/// </summary>
	[ComVisible(false)]
	public class FormattedPageBlock
	{
		public FormattedPageBlock()
		{
		}

		public System.Drawing.Color BackColor
		{
			get { return backColor; }
			set { backColor = value; }
		}

		public System.Drawing.Color ForeColor
		{
			get { return foreColor; }
			set { foreColor = value; }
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

		/// <summary>
		/// Stored independently of the four side borders; setting it changes none of them.
		/// </summary>
		public int AllBorder
		{
			get { return allBorder; }
			set { allBorder = value; }
		}

		/// <summary>
		/// Blocks start with a transparent background, black text and every border at 0.
		/// </summary>
		private System.Drawing.Color backColor = System.Drawing.Color.Transparent;
		private System.Drawing.Color foreColor = System.Drawing.Color.Black;
		private int leftBorder = 0;
		private int rightBorder = 0;
		private int topBorder = 0;
		private int bottomBorder = 0;
		private int allBorder = 0;
	}
}
