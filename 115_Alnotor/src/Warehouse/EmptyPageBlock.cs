/*
 * A page block whose only addition is a height, which starts at 1, on top of the colours and
 * borders every block shares.
 */
using System.Runtime.InteropServices;
using MultiLang;

namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	[ml_DisplayTypeName("BMG4Mw-822", "Empty block")]
	public class EmptyPageBlock : FormattedPageBlock
	{
		public EmptyPageBlock()
		{
		}

		public int Height
		{
			get{ return this.height; }
			set{ this.height = value; }
		}

		private int height = 1;
	}
}
