/*
 * Page block carrying a table column collection and a ViewItems template string. The column
 * collection is created once and has no setter, so it is filled in place.
 */
using System.Drawing.Design;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Windows.Forms.Design;


using Alnotor.Execution;
using Alnotor.Parsing;
namespace Alnotor.Warehouse
{
		/// <summary>
		/// Многоколоночная таблица
		/// </summary>
		public class DynamicTableBlock : FormattedPageBlock
		{
			public DynamicTableBlock()
			{
			}

			ItemsColumnCollection columns = new ItemsColumnCollection();


			/// <summary>
			/// Колонки таблицы
			/// </summary>
			public ItemsColumnCollection Columns
			{
				get { return columns; }
			}

			string viewItems = "";

			/// <summary>
			/// Шаблон
			/// </summary>
			public string ViewItems
			{
				get { return viewItems; }
				set { viewItems = value; }
			}


    }
}
