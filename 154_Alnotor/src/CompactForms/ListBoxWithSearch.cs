using System;
using System.Windows.Forms;
using System.Drawing;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// Список с полем для быстрого поиска по значениям
	/// </summary>
	public class ListBoxWithSearch: Control
	{
		//****** Поля
		private AdvListBox			listBox;
		private TextBox				textBox;
		private System.Windows.Forms.Label				searchLabel;

		//****** Поиск
		private TextSearchTable 	searchTable;
		private bool				searchEnabled = true;

		public ListBoxWithSearch()
		{			
			// Инициализация элементов управления...
			InitializeComponent();

			// Every edit of the search text reselects the best matching item.
			textBox.TextChanged += new EventHandler(textBox_TextChanged);
			textBox.KeyDown += new KeyEventHandler(textBox_KeyDown);

			ArrangeControls();
		}

		private void InitializeComponent()
		{
			listBox = new AdvListBox();
			textBox = new TextBox();
			searchLabel = new System.Windows.Forms.Label();

			searchLabel.Location = new System.Drawing.Point(1, 1);
			searchLabel.Size = new System.Drawing.Size(100, 18);
			searchLabel.Text = LocalizationResources.GetString("CompactFrms\\ListBoxWithSearch.cs:37");
			textBox.Location = new System.Drawing.Point(105, 1);
			textBox.Size = new System.Drawing.Size(200, 18);
			textBox.Visible = true;

			listBox.Location = new System.Drawing.Point(1, 20);
			listBox.Size = new System.Drawing.Size(300, 300);
			listBox.KeyDown += new KeyEventHandler(listBox_KeyDown);
			
			this.Controls.Add(listBox);
			this.Controls.Add(textBox);
			this.Controls.Add(searchLabel);
		}
		
		protected void ArrangeControls()
		{
			if (searchEnabled)
			{
				searchLabel.Location = new System.Drawing.Point(1, 1);
				searchLabel.Size = new System.Drawing.Size(100, 18);
				searchLabel.Text = LocalizationResources.GetString("CompactFrms\\ListBoxWithSearch.cs:58");
				searchLabel.Visible = true;

				// The search box fills the width beside the 100-pixel label, e.g. a width of 240
				// gives 134.
				int textBoxWidth = this.Width - searchLabel.Width - 6;
				textBox.Location = new System.Drawing.Point(105, 1);
				textBox.Size = new System.Drawing.Size(textBoxWidth, 18);
				textBox.Visible = true;

				int listBoxWidth = this.Width - 2;
				// The list starts at 23 and leaves one pixel below, so it uses the rest of the
				// height.
				int listBoxHeight = this.Height - 24;
				listBox.Location = new System.Drawing.Point(1, 23);
				listBox.Size = new System.Drawing.Size(listBoxWidth, listBoxHeight);
			}
			else
			{
				searchLabel.Visible = false;
				textBox.Visible = false;

				listBox.Location = new System.Drawing.Point(1, 1);
				listBox.Size = new System.Drawing.Size(Width - 2, Height - 2);
			}
		}

		/// <summary>
		/// Включает/отключает наличие поля для поиска по буквам.
		/// В выключенном состоянии поле поиска скрыто, а список
		/// занимает всю площадь элемента
		/// </summary>
		public bool SearchEnabled
		{
			get{ return searchEnabled; }
			set
			{
				if (searchEnabled != value)
				{
					searchEnabled = value;
					ArrangeControls();

					// Focus goes to the search box only when search is turned on, so typing lands
					// there at once.
					if (value)
						textBox.Focus();
				}
			}
		}

		#region Прочая реализация
		/// <summary>
		/// Когда компонент получает фокус он активизирует компонент
		/// для ввода искомого текста
		/// </summary>
		/// <param name="e"></param>
		protected override void OnGotFocus(EventArgs e)
		{
			// The control itself holds no input, so focus is passed on to the search box.
			textBox.Focus();
			listBox.Update();

			base.OnGotFocus (e);
		}

		/// <summary>
		/// Доступ к коллекции всех элементов списка
		/// </summary>
		public AdvListBox.ListItemCollection Items
		{
			get { return listBox.Items; }
		}
		/// <summary>
		/// Выбранный элемент списка
		/// </summary>
		public ListItem SelectedItem 
		{
			get { return listBox.SelectedItem; }
		}

		public int SelectedIndex
		{
			get { return listBox.SelectedIndex; }
		}

		public event EventHandler SelectedIndexChanged
		{
			add{ listBox.SelectedIndexChanged+=value; }
			remove{ listBox.SelectedIndexChanged-=value; }
		}

		public new void Update()
		{
			base.Update ();
			listBox.Update();
			listBox.Invalidate();
		}

		/// <summary>
		/// Передать фокус ввода списку (чтобы передать
		/// фокус ввода можно использовать специальные клавиши)
		/// </summary>
		public void FocusItems()
		{
			listBox.Focus();
		}
		#endregion

		#region Доступ к компонентам для дополнительной настройки
		/// <summary>
		/// Доступ для модификации поля ввода поиска
		/// </summary>
		public String SearchString
		{
			get { return textBox.Text; }
			set { textBox.Text = value; }
		}

		/// <summary>
		/// Шрифт, используемый для строк в списке
		/// </summary>
		public Font ListBoxFont
		{
			get { return listBox.Font; }
			set { listBox.Font = value; }
		}

		/// <summary>
		/// Шрифт, используемый для надписи и поля ввода поиска
		/// </summary>
		public Font TextBoxFont
		{
			get { return textBox.Font; }
			set
			{
				textBox.Font = value;
				searchLabel.Font = value;
			}
		}
		#endregion

		private void textBox_TextChanged(object sender, EventArgs e)
		{
			SelectMatchItem();
		}

		#region Alignment
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			
			// Выровнять элементы
			ArrangeControls();
		}
		#endregion

		#region Переброс клавиш на уровень выше

		/// <summary>
		/// Позволяет форме, содержащей список, передать
		/// событие нажатия клавиши этому элементу
		/// </summary>
		/// <param name="e"></param>
		public void AcceptKeyDown(KeyEventArgs e)
		{
			OnKeyDown(e);
		}

		/// <summary>
		/// Позволяет форме, содержащей список, передать
		/// событие отпускания клавиши этому элементу
		/// </summary>
		/// <param name="e"></param>
		public void AcceptKeyUp(KeyEventArgs e)
		{
			OnKeyUp(e);
		}

		#endregion

		#region Работа с TextSearchTable

		/// <summary>
		/// Построить таблицу для эффективного поиска по введенному тексту
		/// </summary>
		public void BuildSearchTable()
		{
			// Values are list positions, so the table must be rebuilt after the items change or
			// indexes point to the wrong rows.
			searchTable = new TextSearchTable();
			int valueIndex = 0;
			foreach (ListItem item in listBox.Items)
			{
				searchTable.Add(item.Text, valueIndex);
				++valueIndex;
			}
			searchTable.BuildTable();
		}

		/// <summary>
		/// Задать таблицу для эффективного поиска по введенному тексту
		/// </summary>
		public void SetSearchTable(TextSearchTable searchTable)
		{
			// Null is rejected; searching without a table only happens before one is set.
			if (searchTable == null)
				throw new ArgumentNullException("searchTable");

			this.searchTable = searchTable;
		}
		#endregion

		#region Выбор в списке итема по совпадению
		/// <summary>
		/// Выбирается элемент, наиболее совпадающий с текстом,
		/// введенным в поле поиска
		/// </summary>
		protected void SelectMatchItem()
		{
			if (searchTable != null)
			{
				// With an empty table GetValue throws; so does typing into a list built from zero
				// items.
				object valObj = searchTable.GetValue(SearchString);

				if (valObj != null)
				{
					int valueIndex = (int)valObj;
					// A stale table may return an index beyond the current list; such results are
					// ignored.
					if (valueIndex >= 0 && valueIndex < listBox.Items.Count)
						listBox.SelectedIndex = valueIndex;
				}
			}
			else
			{
				// Стандартный перебор
				int matchChars = 0;
				int matchIndex = -1;
				int curInd = 0;
				foreach (ListItem item in listBox.Items)
				{
					// The item with the most matching characters wins; on a tie the earlier one
					// stays.
					int curMatchChars = item.CompareTo(SearchString);
					if (curMatchChars > matchChars)
					{
						matchChars = curMatchChars;
						matchIndex = curInd;
					}
					curInd++;
				}
				if (matchIndex != -1)
					listBox.SelectedIndex = matchIndex;
			}
		}
		#endregion

		#region Handlers
		private void textBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter moves to the list instead of being forwarded to this control's key handling.
			if (e.KeyCode == Keys.Enter)
				listBox.Focus();
			else
				OnKeyDown(e);
		}

		private void listBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				// Escape in the list returns to the search box and is marked handled.
				e.Handled = true;
				textBox.Focus();
			}
			else
				OnKeyDown(e);
		}
		#endregion
	}
}
