using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Alnotor.Eaf;

namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// Адаптер коллекции EntryList, делающий редактирование коллекции (добавление/удаление строк).
	/// </summary>
	public static class Spreadsheet_EntryListAdapter
	{
		public static Spreadsheet_IDataAdapter Create(EntryList entryList)
		{
			if (entryList == null) throw new ArgumentNullException("entryList");

			// Get type parameters
			var entryListTypeDef = typeof(EntryList<,>);
			var entryListType = entryList.GetType();
			// Walks up the base types until the closed EntryList<,> is found; if entryList does
			// not derive from it, BaseType becomes null and the loop throws.
			while (!entryListType.IsGenericType || entryListType.GetGenericTypeDefinition() != entryListTypeDef)
				entryListType = entryListType.BaseType;
			var arguments = entryListType.GetGenericArguments();
			Type TEntity = arguments[0];
			Type TEntry = arguments[1];
			// Builds the closed adapter type from the list's own type arguments so the typed
			// constructor below can accept the list.
			Type typeofAdapter = typeof (Spreadsheet_EntryListAdapter<,>).MakeGenericType(TEntity, TEntry);
			return Activator.CreateInstance(typeofAdapter, entryList) as Spreadsheet_IDataAdapter;
		}

	}

	/// <summary>
	/// Адаптер к EntryList. Строку или колонку можно не указывать.
	/// </summary>
	public class Spreadsheet_EntryListAdapter<TEntity, TEntry> : Spreadsheet_IDataAdapter,
		Spreadsheet_IBindingList, ICollection, IEnumerable
		where TEntity : EntityObject
		where TEntry : EntryObject<TEntity>
	{
		// событие Changed
		public event EventHandler Changed;
		protected void OnChanged()
		{
			var temp = this.Changed;
			if (temp != null)
				temp(this, EventArgs.Empty);
		}


		private EntryList<TEntity, TEntry> entryList;
		/// <summary>
		/// Subscribes to the list's events and never unsubscribes, so the list keeps this adapter
		/// alive for as long as the list itself lives.
		/// </summary>
		public Spreadsheet_EntryListAdapter(EntryList<TEntity, TEntry> entryList)
		{			
			this.entryList = entryList;
			this.entryList.EntryAdded += entryList_EntryAdded;
			this.entryList.EntryRemoved += entryList_EntryRemoved;
			this.entryList.EntryChanged += entryList_EntryChanged;
			this.entryList.Changed += entryList_Changed;
		}
		void entryList_EntryAdded(object sender, DomainObjectEventArgs e)
		{
			if (RowAdded != null)
				this.RowAdded(e.DomainObj);
		}
		void entryList_EntryChanged(object sender, DomainObjectChangedEventArgs e)
		{
			if (ValueChanged != null)
				this.ValueChanged(this, new ObjectChangedEventArgs(e.DomainObj, e.PropertyName));
			// Property edits raise both ValueChanged and Changed, whereas adds and removes raise
			// only the row events here.
			OnChanged();
		}
		void entryList_EntryRemoved(object sender, DomainObjectEventArgs e)
		{
			if (RowRemoved != null)
				this.RowRemoved(e.DomainObj);
		}
		void entryList_Changed(object sender, EventArgs e)
		{
			OnChanged();
		}

		/// <summary>
		/// Вернуть цвет для ColumnBrush.Foreground для ячейки.
		/// </summary>
		public virtual System.Windows.Media.Brush GetForeground(Spreadsheet spreadsheet, int rowIndex, int columnIndex, System.Windows.Media.Brush defaultColumnBrush)
		{
			return defaultColumnBrush;
		}

		/// <summary>
		/// Вызывается, когда произошло полное обновление данных в EntryList (по идее, это надо вызвать извне, т.к. изменения уже внесены в EntryList)
		/// </summary>
		public void RebuildContent(Spreadsheet spreadsheet)
		{
			// Index of the last data row, so an empty list gives -1.
			spreadsheet.SetValue(Spreadsheet.LastDataSourceRowIndexPropertyKey, entryList.Count - 1);
			// Columns are counted by distinct Name; for example, five definitions using three
			// names give 2.
			spreadsheet.SetValue(Spreadsheet.LastDataSourceColumnIndexPropertyKey, spreadsheet.ColumnDefinitions.GroupBy(i => i.Name).Count() - 1);

			// задать типы колонок и возможности
			PropertyInfo prop;
			foreach (var column in spreadsheet.ColumnDefinitions)
			{
				// Columns with no matching property on TEntry stay visible but become read-only.
				prop = typeof(TEntry).GetPathProperty(column.Name);
				if (prop == null)
				{
					spreadsheet.SetColumnReadOnly(column.Index, true);
				}
				else
				{
					spreadsheet.SetColumnType(column.Index, prop.PropertyType);
					if (!prop.CanWrite)
						spreadsheet.SetColumnReadOnly(column.Index, true);
				}
			}

			// переинициализировать менеджер объектов (если он задан) на текущий перечень объектов
			var scope = ServerData.GetScope(spreadsheet);
			// Every current entry is registered with the scope when one is set on the spreadsheet.
			if (scope != null)
				foreach (TEntry obj in this.entryList)
					scope.AddObject(obj);
		}

		/// <summary>
		/// Методы, которые надо вызывать после какого-либо обновления (например, если данные в entryList меняются извне)
		/// </summary>
		public void Update(Spreadsheet spreadsheet)
		{
			spreadsheet.SetValue(Spreadsheet.LastDataSourceRowIndexPropertyKey, entryList.Count - 1);
		}

		/// <summary>
		/// Запрос к адаптеру на перечитывания данных.
		/// </summary>
		public void Refresh(Spreadsheet spreadsheet)
		{
			// ничего не делаем
		}

		/// <summary>
		/// Вернуть данные для заданной ячейки
		/// </summary>		
		public object GetDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex)
		{
			// Only the upper bound is checked; a negative rowIndex reaches the list indexer.
			if (rowIndex >= entryList.Count) return null;

			string columnName = spreadsheet.GetDataAdapterColumnName(columnIndex);
			if (columnName == null) return null;
			var reflPath = typeof (TEntry).GetPathMember(columnName);
			if (reflPath == null) return null;

			var value = typeof (TEntry).GetPath(columnName, entryList[rowIndex]);
			return value;
		}

		/// <summary>
		/// Вернуть true, если разрешено записывать данные в заданную ячейку.
		/// </summary>		
		public bool CanSetDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex)
		{
			// условие бесконечного добавления строки
			if (columnIndex >= spreadsheet.ColumnDefinitions.Count)
				return false;

			// rowIndex equal to Count is allowed: it is the blank row after the last entry, which
			// SetDataAt turns into a new entry.
			if (rowIndex > entryList.Count)
				return false;

			string columnName = spreadsheet.GetDataAdapterColumnName(columnIndex);
			if (columnName == null) return false;

			// типизированная запись
			PropertyInfo prop = typeof(TEntry).GetPathProperty(columnName);
			if (prop == null) return false;
			var setter = prop.GetSetMethod();
			if (setter == null) return false;
			// Rejects any setter whose attributes lack the Public flag: OR-ing Public changes the
			// value only when the flag is missing.
			if ((setter.Attributes | MethodAttributes.Public) != setter.Attributes) return false;

			return true;
		}

		/// <summary>
		/// Установить данные в заданную ячейку
		/// </summary>
		public void SetDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex, object value)
		{
			if (rowIndex > entryList.Count) return;
			// Writing into the row just past the end appends a new entry first, so typing in the
			// blank row grows the list by one.
			if (rowIndex == entryList.Count)
				entryList.Add();
			string columnName = spreadsheet.GetDataAdapterColumnName(columnIndex);
			if (columnName == null) return;

			typeof(TEntry).SetPath(columnName, entryList[rowIndex], value);
		}

		/// <summary>
		/// Вызывается Spreadsheet перед вставкой перечисленного набора ячеек.
		/// </summary>		
		public virtual void BeforePasteRange(int[] rowIndexes, int[] columnIndexes)
		{
		}

		/// <summary>
		/// Очистить данные в заданной ячейке
		/// </summary>		
		public void ClearDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex)
		{
			if (rowIndex >= entryList.Count) return;

			// Clearing writes null through SetPath, so it fails or stores null depending on the
			// property type.
			SetDataAt(spreadsheet, rowIndex, columnIndex, null);
		}

		/// <summary>
		/// Clears the row. If inner object is to be deleted, should return True. Inner object won't be deleted, if method returns false, or throws an exception. Also if spreadsheet isn't writable, neither row would be cleared, nor object would be removed.
		/// </summary>
		/// <param name="spreadsheet">Spreadsheet.</param>
		/// <param name="rowIndex">Row Index.</param>
		/// <returns>True, если строку удалили полностью и надо делать remove из списка.</returns>
		public bool ClearRow(Spreadsheet spreadsheet, int rowIndex)
		{
			if (rowIndex >= entryList.Count) return false;
			
			// The entry is removed from the list here, so true means the row is already gone.
			entryList.RemoveAt(rowIndex);
			
			return true;
		}

		// IRowAdapter

		public int GetRowIndex(TEntry obj)
		{
			return entryList.IndexOf(obj);
		}

		// Этим методом можно запретить выбирать только определенные данные
		public bool Validate(Spreadsheet spreadsheet, int rowIndex, int columnIndex, object value)
		{
			return true;
		}

		//
		// DataControllerAdapter
		//

		/// <summary>
		/// Список строк
		/// </summary>
		public IList Rows
		{
			get { return this.entryList; }
		}
		
		/// <summary>
		/// Возникает при добавлении строки. Интересует только, если используется SpreadSheet
		/// </summary>
		public event Action<object> RowAdded;

		/// <summary>
		/// Возникает при удалении строки. Интересует только, если используется SpreadSheet
		/// </summary>
		public event Action<object> RowRemoved;

		/// <summary>
		/// Возникает при изменении свойства.  Интересует только, если используется SpreadSheet
		/// </summary>
		public event ObjectChangedEventHandler ValueChanged;

		public object GetRow(Spreadsheet spreadsheet, int rowIndex)
		{
			// Maps the view row to a data row before indexing; the other GetRow overload takes a
			// data row index directly.
			rowIndex = spreadsheet.GetDataAdapterRowIndex(rowIndex);
			if (rowIndex >= entryList.Count) return null;

			return entryList[rowIndex];
		}

		void ICollection.CopyTo(Array array, int index)
		{
			((ICollection)entryList).CopyTo(array, index);
		}

		int ICollection.Count
		{
			// Uses the LINQ Count() extension, which enumerates the list unless it exposes
			// ICollection.
			get { return entryList.Count(); }
		}

		bool ICollection.IsSynchronized
		{
			get { return ((ICollection)entryList).IsSynchronized; }
		}

		object ICollection.SyncRoot
		{
			get { return ((ICollection)entryList).SyncRoot; }
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.entryList.GetEnumerator();
		}

		public TEntry GetRow(int rowIndex)
		{
			// безопасная реализация
			if (rowIndex >= entryList.Count) return null;
			return entryList[rowIndex];
		}
	}
}
