using System.Drawing.Design;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Windows.Forms.Design;


using Alnotor.Execution;
using Alnotor.Parsing;
namespace Alnotor.Warehouse
{
		/// <summary>
		/// Кнопка
		/// </summary>
		public class ButtonBlock : FormattedPageBlock
		{
			public ButtonBlock()
			{
				
			}

			/// <summary>
			/// Both text and direction start empty rather than null.
			/// </summary>
			string text = "";

			/// <summary>
			/// Текст на кнопке
			/// </summary>
			public string Text
			{
				get { return text; }
				set { text = value; }
			}


			string direction = "";

			/// <summary>
			/// Переход по кнопке
			/// </summary>
			public string Direction
			{
				get { return direction; }
				set { direction = value; }
			}


    }
}
