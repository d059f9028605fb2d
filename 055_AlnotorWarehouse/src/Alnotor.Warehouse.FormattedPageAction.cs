using System.Drawing.Design;
using System.Drawing;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Windows.Forms.Design;


using Alnotor.Execution;
using Alnotor.Parsing;



namespace Alnotor.Warehouse
{
		/// <summary>
		/// Действие, отображающее страницу формы
		/// </summary>
		public class FormattedPageAction : VisualAction
		{
			public FormattedPageAction()
			{
			}


			/// <summary>
			/// False by default, so the page merges with the structures of earlier pages.
			/// </summary>
			bool singlePage = false;

			/// <summary>
			/// Значение, говорящее, что для формирования страницы при сканировании
			/// используется только эта структура, не нужно объединяться со структурами предыдущих страниц 
			/// </summary>
			public bool SinglePage
			{
				get { return singlePage; }
				set { singlePage = value; }
			}

			/// <summary>
			/// White unless set.
			/// </summary>
			Color backColor = Color.White;

			/// <summary>
			/// Фон странцицы по умолчанию
			/// </summary>
			public Color BackColor
			{
				get { return backColor; }
				set { backColor = value; }
			}



			/// <summary>
			/// Created once and exposed without a setter, so callers change its contents but never
			/// replace it.
			/// </summary>
			FormattedPageBlockCollection blocks = new FormattedPageBlockCollection();


			/// <summary>
			/// Коллекция блоков страницы
			/// </summary>
			public FormattedPageBlockCollection Blocks
			{
				get { return blocks; }
			}
    }
}
