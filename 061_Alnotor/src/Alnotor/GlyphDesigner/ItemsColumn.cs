using System;
using Alnotor.GlyphDesigner;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Design;

namespace Alnotor.GlyphDesigner {
	/// <summary>
	///   Колонка коллекции линий
	/// </summary>
	[Serializable]
	public class ItemsColumn {
		private string title;
		private string format;
		private Length width;
		/// <summary>
		/// Align defaults to TopLeft. Title and Format start null, and Width starts as a default
		/// Length.
		/// </summary>
		private TextAlignment align = TextAlignment.TopLeft;

		/// <summary>
		///   Текст колонки
		/// </summary>
		public string Title { get { return title; } set { title = value; } }

		/// <summary>
		///   Формат
		/// </summary>
		public string Format { get { return format; } set { format = value; } }

		/// <summary>
		///   Ширина колонки
		/// </summary>
		public Length Width { get { return width; } set { width = value; } }

		/// <summary>
		///   Прилегание в ячейке
		/// </summary>
		[System.ComponentModel.Editor(typeof(TextAlignmentEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public TextAlignment Align { get { return align; } set { align = value; } }

		public override string ToString() {
			// This is the text shown in the columns list. Title "Qty", null format, TopLeft and
			// 50% give {"Qty", "", TopLeft,50%}.
			return "{\"" + title + "\", \"" + format + "\", " + align + ',' + width + '}';
		}
	}

	/// <summary>
	///   Коллекция колонок
	/// </summary>
	[Serializable]
	public class ItemsColumnCollection : System.Collections.CollectionBase {
		/// <inheritdoc />
		public ItemsColumnCollection() { }
		
		/// <inheritdoc />
		public ItemsColumnCollection(
			System.Collections.ICollection collection
		) {
			// Every item is validated before any is added, so one bad item leaves the collection
			// empty.
			if (collection == null)
				throw new ArgumentNullException("collection");
				
			foreach (object item in collection)
				this.OnValidate(item);
				
			// InnerList.AddRange skips the OnValidate hook, which is why the loop above checks
			// each item.
			this.InnerList.AddRange(collection);
		}
		
		/// <inheritdoc />
		protected override void OnValidate(object element) {
			// Null and non-ItemsColumn items are rejected, while subclasses of ItemsColumn are
			// accepted.
			if (element == null || !typeof(ItemsColumn).IsAssignableFrom(element.GetType()))
				throw new ArgumentException(this.GetType().ToString() + " cannot contain '" + (element == null ? "<null>" : element.ToString()) + "'. It can only contain objects of " + typeof(ItemsColumn).FullName + " type");
				
			base.OnValidate(element);
		}

		/// <inheritdoc />
		protected override void OnSet(
			int index,
			object oldValue,
			object newValue
		) { throw new NotSupportedException(); }

		/// <summary>
		///   Добавить колонку
		/// </summary>
		public int Add(ItemsColumn column) { return this.List.Add(column); }

		/// <summary>
		///   Индекс для колонки
		/// </summary>
		public int IndexOf(ItemsColumn column) { return this.List.IndexOf(column); }

		/// <summary>
		///   Проверка наличия колонки
		/// </summary>
		public bool Contains(ItemsColumn column) { return this.List.Contains(column); }

		/// <summary>
		///   Удалить колонку
		/// </summary>
		public void Remove(ItemsColumn column) { this.List.Remove(column); }

		/// <summary>
		///   Получить столонку по индексу
		/// </summary>
		public ItemsColumn this[int index] { get { return this.List[index] as ItemsColumn; } }
		
		/// <summary>
		///   Вставить колонку
		/// </summary>
		public void Insert(int index, ItemsColumn column) { this.List.Insert(index, column); }

		/// <summary>
		///   Получить длину в пикселях
		/// </summary>
		public int GetTotalPixels() { return GetTotalWidth(LengthUnits.Pixels); }

		/// <summary>
		///   Получить ширину в процентах
		/// </summary>
		public int GetTotalPercents() { return GetTotalWidth(LengthUnits.Percents); }

		/// <summary>
		///   Возвращает общую ширину в указанных единицах.
		/// </summary>
		public int GetTotalWidth(LengthUnits units) {
			int width = 0;

			// Only columns in the requested units count, and units are never converted. For 50%,
			// 30% and 120 px, percents total 80 and pixels total 120.
			foreach (ItemsColumn column in this) {
				if (column.Width.Units == units)
					width += column.Width.Value;
			}

			return width;
		}
	}
}
