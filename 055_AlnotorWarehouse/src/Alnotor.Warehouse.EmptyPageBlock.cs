using System.Drawing.Design;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Windows.Forms.Design;


using Alnotor.Execution;
using Alnotor.Parsing;
namespace Alnotor.Warehouse
{
		/// <summary>
		/// Пустое пространство
		/// </summary>
		public class EmptyPageBlock : FormattedPageBlock
		{
			public EmptyPageBlock()
			{
			}

			/// <summary>
			/// Counted in text rows; the default is one row.
			/// </summary>
			int height = 1;

			/// <summary>
			/// Высота пустого пространства в строках
			/// </summary>
			public int Height
			{
				get { return height; }
				set { height = value; }
			}


    }
}
