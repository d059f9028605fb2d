using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Контейнер ячеек.
	/// Хранит информацию о ширине отображаемых ячеек и разметке текста.
	/// </summary>
	public class TableBlock: FormattedPageBlock
	{
		private int lastWidth = -1;
		private int lastHeight = 0;
        private List<ITextMarkup[]> markups;
        private int[] columnWidths;
        private int[] rowHeights;
		private TableBlockColumnCollection columns = new TableBlockColumnCollection();
		private TableBlockRowCollection rows = new TableBlockRowCollection();

		/// <summary>
		/// Столбцы.
		/// </summary>
		public TableBlockColumnCollection Columns => columns;

		/// <summary>
		/// Строки.
		/// </summary>
		public TableBlockRowCollection Rows => rows;

		/// <summary>
		/// Получает высоту блока при определенной ширине рендера.
		/// </summary>
		/// <param name="width">Ширина рендера.</param>
		/// <returns>Высота блока.</returns>
		public override int GetBlockHeight(int width)
		{
            // Before Bind, or with no rows, the block has no height, and column and row sizes are
            // not computed.
            if (markups == null || markups.Count == 0)
            {
                return 0;
            }

            if (lastWidth == width)
            {
                return lastHeight;
            }

            // Available width for the columns, excluding the block's own left and right borders.
            int count = width - RealLeftBorder - RealRightBorder;
            // Sums only the percentage columns, so a width of 25 means 25/span1 of the remaining
            // space, not necessarily 25% of it.
            int span1 = this.columns.GetTotalPercents();
            int tw = this.columns.GetTotalPixels();

			columnWidths = new int[columns.Count];
			int pos = 0;
			foreach (TableBlockColumn column in columns)
			{
				if (column.Width.Units == Alnotor.CompactForms.LengthUnits.Pixels) {
					columnWidths[pos] = column.Width.Value;
				}
				else
				{
					// A percentage column gets its share of the width left after fixed pixel
					// columns. For example, with 240 available, 40 in pixels and percents
					// totalling 100, a 25% column gets (240 - 40) * 25 / 100 = 50. Integer
					// division truncates, so the percentage columns can add up to slightly less
					// than the remainder.
					columnWidths[pos] = (count - tw) * column.Width.Value / span1;
				}
				pos++;
			}

            rowHeights = new int[markups.Count];
			lastHeight = 0;
			for (int k = 0; k < markups.Count; k++)
            {
                // Only row 0 is measured as the first row, which is the one that keeps its top
                // border.
                rowHeights[k] = GetItemHeight(width, markups[k], k==0);
                lastHeight += rowHeights[k];
            }

			return lastHeight;
		}

        public override void Bind(ActionSession session)
        {
            base.Bind(session);
            // After the first bind the markups already exist and are only refreshed for the
            // current form and font. Rows or cells added later are not turned into markups.
            if (markups != null)
            {
                foreach (ITextMarkup[] tms in markups)
                {
                    foreach (ITextMarkup tm in tms)
                    {
                        tm.Refresh(Session.WorkspaceForm, Font);
                    }
                }
            }
            else
            {
                markups = new List<ITextMarkup[]>();
                foreach (TableBlockRow row in rows)
                {
                    ITextMarkup[] rtms = new ITextMarkup[row.Cells.Count];
                    for (int i = 0; i < row.Cells.Count; i++)
                    {
                        // One markup per cell, built in the same order as the cells. Paint indexes
                        // it by column, so each row needs at least as many cells as there are
                        // columns.
                        rtms[i] = TextMarkup.Markup(row.Cells[i], Font, Session.WorkspaceForm, null, true);
                        rtms[i].Refresh(Session.WorkspaceForm, Font);
                    }
                    markups.Add(rtms);
                }
            }

            // Forces the next GetBlockHeight to recompute, since a refresh may change text sizes.
            lastWidth = -1; // Сброс кеша
        }

        public override int Paint(Graphics g, int width, Point offset, bool mouseDown)
		{
            // Не рисуем таблицу при перетаскивании, это съедает кучу производительности
            if (mouseDown) return this.GetBlockHeight(width); 

            base.Paint(g, width, offset, mouseDown);
			int height = GetBlockHeight(width);
            int y = offset.Y;
			Brush brush = new SolidBrush(ForeColor);


            for (int r = 0; r < markups.Count; r++)
            {
                int x = offset.X;

                ITextMarkup[] tms = markups[r];

                for (int i = 0; i < this.columnWidths.Length; i++)
                {
                    int tbTop = 0;
                    if (columns[i].RealTopBorder > 0)
                    {
                        // A top border is drawn only on the first row, or where the column has no
                        // bottom border. Otherwise the bottom border of the row above acts as the
                        // divider, and tbTop stays 0 so the fill and text start at the row top.
                        if (r == 0 || columns[i].RealBottomBorder == 0)
                        {
                            g.FillRectangle(brush, new Rectangle(x, y, columnWidths[i], columns[i].RealTopBorder));
                            tbTop = columns[i].RealTopBorder;
                        }
                    }

                    int tbBottom = 0;
                    if (columns[i].RealBottomBorder > 0)
                    {
                        // The bottom border sits at the bottom of this row's measured height, so
                        // it relies on rowHeights from the last GetBlockHeight call.
                        g.FillRectangle(brush, new Rectangle(x, y + rowHeights[r] - columns[i].RealBottomBorder, columnWidths[i], columns[i].RealBottomBorder));
                        tbBottom = columns[i].RealBottomBorder;
                    }

                    int lbLeft = 0;
                    int lbRight = 0;
                    if (columns[i].RealLeftBorder > 0)
                    {
                        // A left border is drawn only for the first column, or where the column
                        // has no right border. Otherwise lbLeft stays 0 and the space is not
                        // reserved.
                        if (i == 0 || columns[i].RealRightBorder == 0)
                        {
                            g.FillRectangle(brush, new Rectangle(x, y, columns[i].RealLeftBorder, rowHeights[r]));
                            lbLeft = columns[i].RealLeftBorder;
                        }
                    }
                    if (columns[i].RealRightBorder > 0)
                    {
                        // Если этот прямоугольник не заполнить, то он будет выезжать за границу
                        g.FillRectangle(brush, new Rectangle(x + columnWidths[i] - columns[i].RealRightBorder, y, columns[i].RealRightBorder, rowHeights[r]));
                        lbRight = columns[i].RealRightBorder;
                    }

                    // The column background is filled only when it differs from the block's own
                    // colour and is not transparent. The fill covers just the area inside the
                    // borders drawn above, so it does not paint over them.
                    if (columns[i].BackColor != this.BackColor && columns[i].BackColor != Color.Transparent) {
                        g.FillRectangle(new SolidBrush(columns[i].BackColor), new Rectangle(x + lbLeft, y + tbTop, columnWidths[i] - lbLeft - lbRight, rowHeights[r] - tbTop - tbBottom));
                    }

                    // Text is inset 2 pixels from each drawn border, matching the 4 subtracted in
                    // GetItemHeight. The height is unbounded because the row height was already
                    // measured to fit the tallest cell.
                    tms[i].DrawText(g, ForeColor, new Rectangle(x + 2 + lbLeft, y + 2 + tbTop, columnWidths[i] - 4 - lbLeft - lbRight, int.MaxValue), columns[i].Align);

                    x += columnWidths[i];
                }

                y += rowHeights[r];
            }

			return height;
		}

		// Получает высоту элемента
        private int GetItemHeight(int width, ITextMarkup[] values, bool first)
		{
			float result = 0f;
			for (int i = 0; i < columnWidths.Length; i++)
			{
				int lr = 0;
				if (i == 0)
				{
					// The first column reserves both side borders. In later columns with both
					// borders, only the right one is counted, treating the left one as shared with
					// the neighbour.
					lr = columns[i].RealLeftBorder + columns[i].RealRightBorder;
				}
				else
				{
					if (columns[i].RealLeftBorder > 0 && columns[i].RealRightBorder > 0)
					{
						lr = columns[i].RealRightBorder;
					}
					else
					{
						lr = columns[i].RealLeftBorder + columns[i].RealRightBorder;
					}
				}
				SizeF size = values[i].MeasureText(columnWidths[i] - lr - 4/*текст отступает до бордера на 2 пикселя*/);
				float h = size.Height;

				// The first row counts both top and bottom borders. Later rows with both borders
				// count only the bottom one, matching the way Paint skips their top border.
				if (first) 
				{
					h += columns[i].RealTopBorder + columns[i].RealBottomBorder;
				} 
				else 
				{
					if (columns[i].RealBottomBorder > 0 && columns[i].RealTopBorder > 0)
					{
						h += columns[i].RealBottomBorder;
					}
					else
					{
						h += columns[i].RealTopBorder + columns[i].RealBottomBorder;
					}
				}
				if (result < h) {
					result = h;
				}
			}

			// Adds 2 pixels of padding above and 2 below the text.
			return (int)result + 4/*текст отступает до бордера на 2 пикселя*/;
		}

        public override IHardBlock GetButtonForPosition(Point p)
        {
            // There are no markups before Bind, so nothing can be hit.
            if (this.markups == null)
            {
                return null;
            }

            foreach (var r in this.markups)
            {
                if (r == null)
                {
                    continue;
                }
                foreach (var c in r)
                {
                    // Rows and cells are checked in order, and the first markup that reports an
                    // element wins.
                    var result = c.GetButtonForPosition(p);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }

            return null;
        }
    }


	/// <summary>
	/// Свойства столбца.
	/// </summary>
	public class TableBlockColumn {
		private Length width;
		private ContentAlignment align;
		/// <summary>
		/// White by default, so a column is filled unless the block background is also white or the
		/// colour is set to transparent.
		/// </summary>
		private System.Drawing.Color backColor = System.Drawing.Color.White;
		private int leftBorder;
		private int rightBorder;
		private int topBorder;
		private int bottomBorder;
		private int allBorder;

		/// <summary>
		/// Ширина.
		/// </summary>
		public Length Width {
			get {
				return width;
			}
			set {
				width = value;
			}
		}

		/// <summary>
		/// Выравнивание текста в столбце.
		/// </summary>
		public ContentAlignment Align {
			get {
				return align;
			}
			set {
				align = value;
			}
		}

		/// <summary>
        /// Левая граница столбца.
		/// </summary>
		public int LeftBorder {
			get {
				return leftBorder;
			}
			set {
				leftBorder = value;
			}
		}

		/// <summary>
		/// Правая граница столбца.
		/// </summary>
		public int RightBorder {
			get {
				return rightBorder;
			}
			set {
				rightBorder = value;
			}
		}

		/// <summary>
		/// Верхняя граница столбца.
		/// </summary>
		public int TopBorder {
			get {
				return topBorder;
			}
			set {
				topBorder = value;
			}
		}

		/// <summary>
		/// Нижняя граница столбца.
		/// </summary>
		public int BottomBorder {
			get {
				return bottomBorder;
			}
			set {
				bottomBorder = value;
			}
		}

		/// <summary>
		/// Граница со всех сторон.
		/// </summary>
		public int AllBorder {
			get {
				return allBorder;
			}
			set {
				allBorder = value;
			}
		}

		/// <summary>
        /// Верхняя граница столбца, реальная (с учетом всех значений границы).
		/// </summary>
		public int RealTopBorder {
			get {
				// A positive AllBorder overrides the individual side width. A value of 0 or less
				// falls back to the side value.
				if (allBorder > 0) return allBorder;
				return topBorder;
			}
		}

		/// <summary>
        /// Нижняя граница столбца, реальная (с учетом всех значений границы).
		/// </summary>
		public int RealBottomBorder {
			get {
				if (allBorder > 0) return allBorder;
				return bottomBorder;
			}
		}

		/// <summary>
        /// Левая граница столбца, реальная (с учетом всех значений границы).
		/// </summary>
		public int RealLeftBorder {
			get {
				if (allBorder > 0) return allBorder;
				return leftBorder;
			}
		}

		/// <summary>
        /// Правая граница столбца, реальная (с учетом всех значений границы).
		/// </summary>
		public int RealRightBorder {
			get {
				if (allBorder > 0) return allBorder;
				return rightBorder;
			}
		}

		/// <summary>
		/// Фоновый цвет.
		/// </summary>
		public System.Drawing.Color BackColor
        {
			get
            {
				return backColor;
			}
			set
            {
				backColor = value;
			}
		}
	}

	/// <summary>
	/// Колекция наименования колонок.
	/// </summary>
	public class TableBlockColumnCollection: CollectionBase {
		/// <summary>
		///	Конструктор колекции.
		/// </summary>
		public TableBlockColumnCollection() {
		}

		/// <summary>
		/// Конструктор колекции.
		/// </summary>
		/// <param name="collection"> Значения для начальной инициализации.</param>
		public TableBlockColumnCollection(System.Collections.ICollection collection)
		{
			if (collection == null)
			{
				throw new System.ArgumentNullException("collection");
			}

			foreach (object o in collection)
			{
				// Every element is validated before any is added, so one bad element leaves the
				// collection empty rather than partly filled.
				this.OnValidate(o);
			}

			this.InnerList.AddRange(collection);
		}

		/// <summary>
		/// Переопределенный метод проверки новых элементов.
		/// </summary>
		protected override void OnValidate(object element)
		{
			if (element == null || !typeof(TableBlockColumn).IsAssignableFrom(element.GetType()))
			{
				throw new System.ArgumentException(
					this.GetType().ToString() + " cannot contain '" + 
					(element == null ? "<null>" : element.ToString()) + 
					"'. It can only contain objects of " + typeof(TableBlockColumn).FullName + " type");
			}
			base.OnValidate(element);
		}

		/// <summary>
		/// Переопределенный метод set индексатора.
		/// </summary>
		protected override void OnSet(int index, object oldValue, object newValue)
		{
			// Replacing an item through the indexer is rejected, so columns can only be added or
			// removed.
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Добавить элемент в колекцию.
		/// </summary>
		/// <param name="column">Новая колонка таблицы.</param>
		public int Add(TableBlockColumn column)
		{
			return this.List.Add( column );
		}

		/// <summary>
		/// Получить индекс элемента.
		/// </summary>
		/// <param name="column">Искомый элемент.</param>
		public int IndexOf(TableBlockColumn column)
		{
			return this.List.IndexOf( column );
		}

		/// <summary>
		/// Проверка  наличия элемента.
		/// </summary>
		/// <param name="column">Тестовый элемент.</param>
		public bool Contains(TableBlockColumn column)
		{
			return this.List.Contains( column );
		}

		/// <summary>
		/// Удаление элемента.
		/// </summary>
		/// <param name="column">Удаляемый элемент.</param>
		public void Remove(TableBlockColumn column)
		{
			this.List.Remove( column );
		}

		/// <summary>
		/// Получить элемент массива по индексу.
		/// </summary>
		/// <param name="index">Индекс.</param>
		/// <returns>Колонка таблицы.</returns>
		public TableBlockColumn this[int index]
		{
			get {
				// The validation in OnValidate ensures the cast yields a column rather than null.
				return this.List[index] as TableBlockColumn;
			}
		}

		/// <summary>
		/// Суммарная ширина колонок в пикселях.
		/// </summary>
		/// <returns>Ширина в пикселях.</returns>
		public int GetTotalPixels()
		{
			return GetTotalWidth(Alnotor.CompactForms.LengthUnits.Pixels);
		}

		/// <summary>
		/// Суммарная ширина колонок в процентах.
		/// </summary>
		/// <returns>Ширина в процентах.</returns>
		public int GetTotalPercents()
		{
			return GetTotalWidth(Alnotor.CompactForms.LengthUnits.Percent);
		}

		/// <summary>
		/// Суммарная ширина колонок в данных единицах измерения.
		/// </summary>
		/// <param name="units">Единица измерения (в пикселях или процентах).</param>
		/// <returns>Ширина.</returns>
		public int GetTotalWidth(Alnotor.CompactForms.LengthUnits units)
		{
			int result = 0;
			foreach (TableBlockColumn column in this)
			{
				// Columns measured in other units are ignored, so pixel and percentage totals are
				// kept separate.
				if (column.Width.Units == units)
				{
					result += column.Width.Value;
				}
			}
			return result;
		}
	}

	/// <summary>
	/// Строка таблицы блока.
	/// </summary>
	public class TableBlockRow
    {
        private StringCollection cells = new StringCollection();

		/// <summary>
		/// Параметры ячеек.
		/// </summary>
		public StringCollection Cells => cells;
	}

	/// <summary>
	/// Описание содержимого строки таблицы.
	/// </summary>
	public class TableBlockRowCollection: CollectionBase {
		/// <summary>
		///	Конструктор колекции.
		/// </summary>
		public TableBlockRowCollection() {
		}

		/// <summary>
		/// Конструктор колекции.
		/// </summary>
		/// <param name="collection"> Значения для начальной инициализации.</param>
		public TableBlockRowCollection(System.Collections.ICollection collection)
		{
			if (collection == null)
			{
				throw new System.ArgumentNullException("collection");
			}

			foreach (object o in collection)
			{
				// Every element is validated before any is added, so one bad element leaves the
				// collection empty rather than partly filled.
				this.OnValidate(o);
			}

			this.InnerList.AddRange(collection);
		}

		/// <summary>
		/// Переопределенный метод проверки новых элементов.
		/// </summary>
		protected override void OnValidate(object element)
		{
			if (element == null || !typeof(TableBlockRow).IsAssignableFrom(element.GetType()))
			{
				throw new System.ArgumentException(
					this.GetType().ToString() + " cannot contain '" + 
					(element == null ? "<null>" : element.ToString()) + 
					"'. It can only contain objects of " + typeof(TableBlockRow).FullName + " type");
			}
			base.OnValidate(element);
		}

		/// <summary>
		/// Переопределенный метод set индексатора.
		/// </summary>
		protected override void OnSet(int index, object oldValue, object newValue)
		{
			// Replacing an item through the indexer is rejected, so rows can only be added or
			// removed.
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Добавить элемент в колекцию.
		/// </summary>
		/// <param name="column">Добавляемая строка таблицы.</param>
		public int Add(TableBlockRow column)
		{
			return this.List.Add( column );
		}

		/// <summary>
		/// Получить индекс элемента.
		/// </summary>
		/// <param name="column">Искомый элемент.</param>
		public int IndexOf(TableBlockRow column)
		{
			return this.List.IndexOf( column );
		}

		/// <summary>
		/// Проверка  наличия элемента.
		/// </summary>
		/// <param name="column">Тестовый элемент.</param>
		public bool Contains(TableBlockRow column)
		{
			return this.List.Contains( column );
		}

		/// <summary>
		/// Удаление элемента.
		/// </summary>
		/// <param name="column">Удаляемый элемент.</param>
		public void Remove(TableBlockRow column)
		{
			this.List.Remove( column );
		}

		/// <summary>
		/// Получить элемент массива по индексу.
		/// </summary>
		/// <param name="index">Индекс.</param>
		/// <returns>Строка таблицы.</returns>
		public TableBlockRow this[int index]
		{
			get {
				return this.List[index] as TableBlockRow;
			}
		}
	}
}
