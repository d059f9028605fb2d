using System;
using System.Collections;
using System.Reflection;
using System.Runtime.Serialization;

using Alnotor.Warehouse.Compact;
using Alnotor.DataCollection;
using Alnotor.Parsing;
using Alnotor.Warehouse;
using Alnotor;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Представляет коллекцию строк документа или таблицы.
	/// </summary>
	[EntityType(EntityTypeCode.Lines)]
	[Intellisense(true)]
	public class RowCollection : CollectionBase, ISerializable, IExpandable, IDisposable, ISearchable
	{
		#region Методы, унаследованные от ObjectWithFields
		/// <summary>
		/// Cached on first GetField so the reflection type lookup runs once per instance.
		/// </summary>
		private Type thisType;

		[Intellisense(false)]
		public FieldValueCollection Fields
		{
			get
			{
				return new FieldValueCollection();
			}
		}

		[Intellisense(false)]
		public PropertyInfo GetProperty(string propertyName, FieldInfoCollection declaredFields)
		{
			return null;
		}

		[Intellisense(false)]
		public PropertyInfo[] GetProperties(FieldInfoCollection declaredFields)
		{
			return new PropertyInfo[0] { };
		}

		[Intellisense(false)]
		public object GetField(string fieldName)
		{
			if (thisType == null)
				thisType = this.GetType();
			// A real property of the collection wins over a row field of the same name; the lookup
			// ignores case and includes non-public and static members.
			PropertyInfo propInfo = thisType.GetProperty(fieldName, BindingFlags.IgnoreCase 
				| BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
			if (propInfo!=null)
				return propInfo.GetValue(this, null);

			// Any name that is not a property is treated as a row field and summed across the
			// collection.
			return GetCollectionFieldValue(fieldName);
		}

		[Intellisense(false)]
		public virtual void SetField(string fieldName, object value)
		{
            // A derived class that returns true here takes over completely, and the rows are not
            // touched one by one.
            if (SetFieldByQuery(fieldName, value))
			    return;
            
            foreach (Row row in this)
                row.SetField(fieldName, value);
		}

        /// <summary>
        /// Returns the sum of a numeric field over all rows, or null when the table layout is
        /// unknown, the field is missing or not numeric, or the sum cannot be converted.
        /// </summary>
        private object GetCollectionFieldValue(string fieldName)
        {
            DocumentTableInfo tableInfo = null;
            // Without a parent table the layout is taken from the first row, so an empty
            // collection with no parent table always yields null.
            if (ParentTable == null)
            {
                Row row = null;
                if (this.Count > 0)
                {
                    // A remote proxy is summed by the storage service without checking the field
                    // type, because its rows are not read locally.
                    if (this.IsRemoteProxyCollection)
                        return MainApp.DataStorageService.GetCollectionSum(this.GuidCollection, fieldName);

                    row = this.GetAt(0);
                    if (row != null && row.ParentTable != null)
                        tableInfo = row.ParentTable.Info;
                }
            }
            else if (ParentTable.Info != null)
                tableInfo = ParentTable.Info;

            if (tableInfo == null)
                return null;

            FieldInfo fieldInfo = tableInfo.Fields.FindByFieldName(fieldName);
            if (fieldInfo == null)
                return null;

            // Non-numeric fields are logged and give null rather than concatenating or failing.
            if (!FieldInfo.IsTypeCodeNumber(fieldInfo.FieldTypeCode))
            {
                Log.Write(LR.Get("Automatic summation is supported only for a numeric field. Field is used:") + fieldName);
                return null;
            }

            if (this.IsRemoteProxyCollection)
                return MainApp.DataStorageService.GetCollectionSum(this.GuidCollection, fieldName);

            // SQL-backed tables are summed with one aggregate query instead of walking every row.
            IQueryable queryableCollection = this as IQueryable;
            if ((queryableCollection != null) && (tableInfo != null) && (tableInfo.IsSQLTable))
            {
                DocumentQuery dq = new DocumentQuery();

                // The aggregate list holds the function name followed by the field name, and the
                // result row carries the sum as its first field.
                dq.AggregateFields.Add("SUM");
                dq.AggregateFields.Add(fieldName);

                object resObj = queryableCollection.SelectLine(CompiledExpression.DefaultLocalScope, dq);

                if (resObj == null)
                    return null;

                Row summingRow = resObj as Row;
                if (summingRow == null)
                    return null;

                if (summingRow.Fields.Count <= 0)
                    return null;

                FieldValue summFieldValue = summingRow.Fields[0];
                if (summFieldValue.Value == null)
                    return null;

                try
                {
                    // The aggregate result is converted to the field's declared type, so an
                    // integer field gives an integer sum and not the provider's type.
                    return Convertion.Convert(summFieldValue.Value, fieldInfo.FieldNativeType);
                }
                catch(Exception exc)
                {
                    Log.Write("Can not convert summing filed to the number value " + resObj.ToString(), exc);
                    return null;
                }
            }
            else
                return GetCollectionFieldValueByCycle(fieldName);
        }

        /// <summary>
        /// Runs through every row locally; with no rows the result stays null, not zero.
        /// </summary>
        private object GetCollectionFieldValueByCycle(string fieldName)
        {
            object fieldValue = null;
            foreach (Row row in this)
                fieldValue = DocumentQuery.FieldFetch.Add(fieldValue, row.GetField(fieldName));
            return fieldValue;
        }

        #endregion //Методы, унаследованные от ObjectWithFields

        /// <summary>
        /// Индексирует строки по значениям в определённом поле.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, FieldIndexer<Row, RowCollection>> _fieldIndexes = new System.Collections.Generic.Dictionary<string, FieldIndexer<Row, RowCollection>>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
        /// Фабрика. Создаёт коллекцию строк.
		/// </summary>
		public RowCollection()
			: base()
		{			
		}

		/// <summary>
        /// Фабрика. Создаёт множество строк для определённого документа или таблицы БД.
		/// </summary>
		/// <param name="parentTable"></param>
		public RowCollection(DocumentTable parentTable)
		{
			// This constructor only records the parent table and does not call the parameterless
			// base constructor.
			internalSetTable(parentTable);
		}

        /// <summary>
        /// Если переопределить этот метод в наследуемом классе то при установке 
        /// значения некоторого поля во всей коллекции (вызови метод SetField) сначала будет выполнен этот метод,
        /// который вызывается с параметрами fieldName и value - значения, которые собираются установить.
        /// Если метод вернет false, то код SetField получит управление и выполнит обычную логику (установку поля) - 
        /// Если вернёт true, значит метод сам сделал всё необходимое и логика его выполнения завершается.
        /// 
        /// Таким образом данный метод (или некоторые его реализации) можно использовать только там, где это явно указано.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        protected virtual bool SetFieldByQuery(string fieldName, object value)
        {
            return false;
        }

        [Intellisense(false)]
        public ITable ParentTable { get; private set; }

        /// <summary>
        /// Internal method to store document table to apply it as RowCollection's parent table
        /// </summary>
        /// <param name="table"></param>
        internal void internalSetTable(ITable table)
        {
            this.ParentTable = table;
        }

		/// <summary>
		/// Initializes a new instance of the Alnotor.Warehouse.RowCollection class, 
		/// containing elements copied from the specified collection.
		/// </summary>	
		/// <param name="collection">Коллекция объектов, которые попадут в коллекцию при создании.</param>		
		public RowCollection(System.Collections.ICollection collection)
			: this()
		{
			// Every element is validated before any is added, so one bad element leaves the
			// collection unchanged.
			if (collection == null)
				throw new System.ArgumentNullException("collection");

			System.Collections.ArrayList tempCollection = new System.Collections.ArrayList();

			foreach (object row in collection)
			{
				OnValidate(row);
				tempCollection.Add(row);
			}

			// Adding through InnerList skips OnInsert, so these rows get no Index, no parent
			// collection, no field index entry and no Added event.
			InnerList.AddRange(tempCollection);
			tempCollection.Clear();
		}

		/// <summary>
		/// Создает экземпляр класса RoeCollection.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		private RowCollection(SerializationInfo info, StreamingContext context)
			: this()
		{
		}

		#region Члены ISerializable

		/// <summary>
		/// Nothing is written, and the deserializing constructor reads nothing, so a serialized
		/// collection always comes back empty.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
		}

		#endregion //Члены ISerializable


		[Intellisense(false)]
		public override ICollection SelectLines(ILocalScope localScope, DocumentQuery dq)
		{
			// The result set gets this collection's parent table so its rows can still resolve
			// field layout and sums.
			ICollection res = base.SelectLines (localScope, dq);
			RowCollection resc = res as RowCollection;

			if (resc != null)
				resc.internalSetTable(ParentTable);

			return res;
		}

		[Intellisense(false)]
		public override object SelectLine(ILocalScope localScope, DocumentQuery dq)
		{
			object res = base.SelectLine (localScope, dq);
			Row resr = res as Row;
			if (resr != null)
				resr.InternalSetParentTable(ParentTable);
 			return res;
		}

		/// <summary>
		/// Kept as an override point; it only defers to the base check.
		/// </summary>
		protected override void OnValidate(object element)
		{
			base.OnValidate(element);
		}

		/// <summary>
		/// Размещение строки в ее коллекции.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		protected override void OnInsert(int index, object value)
		{
			// Index is one-based; insertion at position 0 gives Index 1.
			Row row = value as Row;
			row.Index = index + 1;

			// Rows owned by a table keep that owner; only free rows are attached to this
			// collection.
			if (row.ParentTable == null)
			{
				row.InternalSetRowCollection(this);
			}

			// Indexes are updated before the row is stored, so a handler that runs later already
			// finds the row through them.
			if (_fieldIndexes != null)
			{
				foreach (FieldIndexer<Row, RowCollection> idx in _fieldIndexes.Values)
					idx.Add(row);
			}

			base.OnInsert(index, value);

			if (Added != null)
			{
				Added(this, row, index);
			}
		}

		/// <summary>
		/// Выдает строку из ее коллекции.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		protected override void OnRemove(int index, object value)
		{			
			Row row = value as Row;
			// Index 0 marks a row that no longer belongs to a collection.
			row.Index = 0;

            if (_fieldIndexes != null)
			{
				foreach (FieldIndexer<Row, RowCollection> idx in _fieldIndexes.Values)
					idx.Remove(row);
			}

			base.OnRemove(index, value);

            if (Removed != null)
            {
                Removed(this, value, index);
            }
        }

        /// <summary>
        /// Метод UpdateFieldIndex обновляет индекс по определённому полю при изменении значения этого поля в строке.
		/// </summary>
		/// <param name="row"></param>
		/// <param name="fieldName">Имя проиндексированного поля.</param>
		/// <param name="oldVal"></param>
		/// <param name="newVal"></param>
        internal void UpdateFieldIndex(Row row, string fieldName, object oldVal, object newVal)
        {
            // Fields without an index are ignored, so callers may report every field change.
            if (!_fieldIndexes.ContainsKey(fieldName))
                return;
            
            _fieldIndexes[fieldName].Update(row, oldVal, newVal);
        }

		/// <summary>
        ///  Метод ContainsFieldIndex проверяет, что данное поле проиндексированно в данной коллекции.
		/// </summary>
		/// <param name="fieldName">Имя проверяемого поля.</param>
		/// <returns> Возвращает true если поле проиндексированно, иначе false.</returns>
        internal bool ContainsFieldIndex(string fieldName)
        {
            return _fieldIndexes.ContainsKey(fieldName);
        }

		/// <summary>
		/// Событие, вызываемое при добавлении элемента в коллекцию.
		/// </summary>
		public event CollectionChangeEventHandler Added;

		/// <summary>
		/// Cобытие, вызываемое при удалении элемента из коллекции.
		/// </summary>
		public event CollectionChangeEventHandler Removed;

		#region Реализация требуемых виртуальных методов CollectionBase
		protected override void OnRemoteElementRetrieved(int index, object value)
		{
			Row row = value as Row;
			if (row != null)
				row.InternalSetRowCollection(this);
		}

		/// <summary>
		/// Replacing an element by position is not supported; rows must be removed and inserted.
		/// </summary>
		protected override void OnSet(int index, object oldValue, object newValue)
		{
			throw new NotSupportedException ();
		}
		#endregion //Реализация требуемых виртуальных методов CollectionBase

		/// <summary>
		/// Добавляет строку продукта в коллекцию.
		/// </summary>
		/// <param name="row">Добавляемая строка.</param>
		/// <returns></returns>
		public virtual int Add(Row row)
		{
			return List.Add(row);
		}

		/// <summary>
		/// Добавляет строку в конец или начало коллекции.
		/// </summary>
        /// <param name="obj">Объект, которы нужно вставить в коллекцию.</param>
		/// <param name="top">true - добавлять к началу коллекции. false - добавлять в конец.</param>
		[Intellisense(false)]
		public override void TopBottom(object obj, bool top)
		{
			// Anything other than a Row is ignored silently.
			if (!(obj is Row))
				return;

			int index = this.List.IndexOf(obj);

			if (index < 0)
			{
				if (top)
					this.Insert(0, obj);
				else
					this.Add(obj as Row);
			}
			else
			{
				// A row already at the requested end stays where it is, so no remove or insert
				// events fire.
				if ((top) && (index != 0))
				{
					RemoveAt(index);
					Insert(0, obj);
				}
				else if ((!top) && (index != (List.Count-1)))
				{
					RemoveAt(index);
					// Goes through List so the insert hooks run for the moved row.
					this.List.Add(obj as Row);
				}
			}

		}


		/// <summary>
		/// Возвращает индекс данной строки в коллекции.
		/// </summary>
		/// <param name="row">Искомая строка.</param>
		/// <returns></returns>
		public virtual int IndexOf(Row row)
		{
			return InnerList.IndexOf(row);
		}

		public override int IndexOf(object value)
		{
			if (value is Row)
				return IndexOf((Row)value);
			return -1;
		}

		/// <summary>
		/// Проверяет, что данная строка присутствует в коллекции.
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		public virtual bool Contains(Row row)
		{
			return List.Contains(row);
		}

		/// <summary>
		/// Удаляет указанную строку из коллекции.
		/// 
		/// <para>
        /// Не вызывает исключения, если данный объект не содержится в коллекции.
		/// </para>
		/// </summary>
		/// <param name="row">Удаляемая строка.</param>
		public virtual void Remove(Row row)
		{
			// Removing a row that is not present, or null, does nothing, as documented.
			List.Remove(row);		

			if (row == null)
				return;

			// The owner link is cleared only if it points here, so a row that was moved elsewhere
			// keeps its new owner.
			if (row.ParentCollection == this)
				row.InternalSetRowCollection(null);
		}
		
        /// <summary>
        /// Удаляет из коллекции все строки, содержищиеся в указанной коллекции.
        /// </summary>
        /// <param name="rows">Множество удаляемых элементов.</param>
		/// <returns>Количество удалённых строк.</returns>
		public virtual int Remove(RowCollection rows)
		{
			if (rows == null)
				return 0;

			// The count is taken from the argument, so rows that were not in this collection are
			// counted as removed too.
			int cnt = rows.Count;

			foreach (Row row in rows)			
				Remove(row);			

			return cnt;
		}


		/// <summary>
		/// Выдает строку коллекции по ее индексу.
		/// </summary>
		/// <param name="index">Индекс извлекаемой строки.</param>
		/// <returns></returns>
		protected virtual Row GetAt(int index)
		{
			return base[index] as Row;
		}

        /// <summary>
        /// Индексатор для доступа к строкам по порядковому индексу.
        /// </summary>
		public override object this[int index]
		{
			get
			{
				return GetAt(index);
			}
			// Assigning by index does nothing here; only GeneralRowCollection forwards it.
			set
			{
			}
		}

		protected Row FindByFieldInRemoteCollection(string fieldName, object value)
		{
			return MainApp.DataStorageService.GetCollectionFind(this.GuidCollection, fieldName, value);
		}

		/// <summary>
        /// Ищет все строки, со значением field равным данному.
		/// </summary>
		/// <param name="fieldName"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public virtual RowCollection FindByField(string fieldName, object value)
		{
			RowCollection res = new RowCollection();

			// A remote proxy returns at most one match, because the storage service only finds the
			// first.
			if (IsRemoteProxyCollection)
			{
				Row row = FindByFieldInRemoteCollection(fieldName, value);
				if (row != null)
					res.Add(row);
				return res; 
			}
						
			FieldIndexer<Row, RowCollection> indexer = null;
            // An indexed field is answered from the index and skips the null and empty-string
            // matching of the scan below.
            if (_fieldIndexes != null && _fieldIndexes.TryGetValue(fieldName, out indexer))
            {
                return indexer.Find(value);
            }

            foreach (Row row in this)
            {
                object cellvalue = row.GetField(fieldName);
                if (cellvalue == null)
                {
                    // While scanning, a row with a null cell matches both a null value and a value
                    // whose text is empty.
                    if ((value == null) || value.ToString() == String.Empty)
                    {
                        res.Add(row);
                    }
                    continue;
                }
                // Equals is exact, so the boxed value must have the same type as the cell; an int
                // does not match a decimal cell.
                if (cellvalue.Equals(value))
                    res.Add(row);
            }
            
            return res;
		}

		/// <summary>
		/// Поиск первой строки, со значением field равным данному
		/// </summary>
		/// <param name="fieldName">Имя поля</param>
		/// <param name="value">Значение</param>
		/// <returns>Первая по счету строка или nil</returns>
		public virtual Row FindFirstByField(string fieldName, object value)
		{
			if (IsRemoteProxyCollection)
				return FindByFieldInRemoteCollection(fieldName, value);
            
			FieldIndexer<Row, RowCollection> idx = null;
			if (_fieldIndexes !=null && _fieldIndexes.TryGetValue(fieldName, out idx))
			{
				return idx.FindFirst(value);
			}
            
			foreach (Row row in this)
			{
                object cellvalue = row.GetField(fieldName);
                if (cellvalue == null)
                {
                    if ((value == null) || value.ToString() == String.Empty)
                        return row;
                    continue;
                }
				if (cellvalue.Equals(value))
					return row;
			}

            return null;
        }

		/// <summary>
		/// Ищет первую строку, со значением field равным данному значению.
		/// </summary>
		/// <param name="fieldName">Имя поля.</param>
		/// <param name="value">Значение.</param>
        /// <returns>Первая по счету строка или nil.</returns>		
		[Intellisense(false)]
		public Row Find(string fieldName, object value)
		{
			return FindFirstByField(fieldName, value);
		}

		/// <summary>
		/// Проиндексирует все поля, которые отвечают данной таблице (описанной в виде параметра table), учитывая флаг найденного индекса (IsSQLIndex=true)
        /// Может вызываться больше одного раза
		/// </summary>
		/// <param name="table"></param>
		[Intellisense(false)]
		public void Hash(ITable table)
		{
			// Without a field list the previous indexes are kept and nothing is rebuilt.
			if (table.Info == null || table.Info.Fields == null)
				return;

			// Clearing first makes repeat calls rebuild the indexes instead of adding the same key
			// twice.
			_fieldIndexes.Clear();

			DateTime d1 = DateTime.Now;

			foreach (FieldInfo fld in table.Info.Fields)
			{
				// Only fields marked as SQL indexes get an in-memory index.
				if (fld.IsSQLIndex)
				{
					FieldIndexer<Row, RowCollection> idx = new FieldIndexer<Row, RowCollection>(fld.FieldName);

					_fieldIndexes.Add(fld.FieldName, idx);

					foreach (Row row in this)
					{
						if (row != null)
							idx.Add(row);
					}

				}
			}

			TimeSpan ts2 = DateTime.Now - d1;
			Log.Write(String.Format("table index - {0}", ts2), Log.LogType.Speed);
		}

		/// <summary>
		/// Создает коллекцию выбранного типа с точно такими же строками, как у текущей.
        /// </summary>
		/// <returns></returns>
		[Intellisense(false)]
		public virtual RowCollection Pump()
		{
			return base.Pump() as RowCollection;
		}

		#region Ротация коллекции Rows
		/// <summary>
		/// Создаёт новую коллекцию со строками в обратном порядке.
		/// </summary>
		/// <returns></returns>
		public RowCollection Rotate()
		{
			// A new plain collection; the rows are attached to it and get new one-based indexes in
			// reverse order.
			RowCollection res = new RowCollection();
			for (int i = Count-1; i >= 0; i--)
			{
				res.Add(GetAt(i));
			}
			return res;
		}

		/// <summary>
		/// Виртуальное коллекция Rows, в которой ротация эмулирована.
		/// </summary>
		/// <returns>Виртуальное коллекция Rows.</returns>
		public RotateCollection VirtualRotate()
		{
			return new RotateCollection(this);
		}
		#endregion

		#region ISearchable Members

		public bool IsIndexedField(string fieldName)
		{
			if (string.IsNullOrEmpty(fieldName))
				return false;
			// The dictionary already ignores case, so lowering the name has no effect on the
			// result.
			return _fieldIndexes.ContainsKey(fieldName.ToLower());
		}

		public IList SearchByField(string fieldName, object value)
		{
			return this.FindByField(fieldName, value);
		}

		public object SearchFirstByField(string fieldName, object value)
		{
			return this.FindFirstByField(fieldName, value);
		}

		#endregion

        /// <summary>
        /// A view that sends every operation to the rows of the table in the document, or to a
        /// lazily created SQL collection for SQL tables.
        /// </summary>
        internal class GeneralRowCollection : RowCollection, IQueryable, IDisposable
	    {
	        private readonly DocumentTable _parentTable;

	        private RowSQLCollection _sqlRows;
	        
            public GeneralRowCollection(DocumentTable parentTable)
	        {
	            _parentTable = parentTable;
                base.internalSetTable(parentTable);
	        }

            public override void Insert(int index, object obj)
	        {
	            // Inserts go to the backing rows, so this wrapper's own list always stays empty.
	            Rows.Insert(index, obj);
	        }

	        public override ICollection SelectLines(ILocalScope localScope, DocumentQuery dq)
	        {
	            // Rows is never null here, because every branch of the Rows getter returns a
	            // collection.
	            if (Rows != null)
	                return ((IQueryable) Rows).SelectLines(localScope, dq);
                else return dq.SelectLines(Rows, localScope);
	        }

            public override object SelectLine(ILocalScope localScope, DocumentQuery dq)
	        {
	            if (Rows != null)
	                return ((IQueryable) Rows).SelectLine(localScope, dq);
                else return dq.SelectLine(Rows, localScope);
	        }

            public override int DeleteLines(ILocalScope localScope, DocumentQuery dq)
	        {
	            if (Rows != null)
	                return ((IQueryable) Rows).DeleteLines(localScope, dq);
                else return dq.DeleteLines(Rows, localScope);
	        }

	        public override void Dispose()
	        {
                if (Rows != null)
                    Rows.Dispose(); 
	        }
            private DocumentTableInfo Info {
                get
                {
                    return ParentTable.Info;
                }
            }

            /// <summary>
            /// Document tables, tables without a layout and non-SQL tables use the table's own
            /// rows; only SQL tables get the separate SQL collection, created on first use.
            /// </summary>
            internal RowCollection Rows
            {
                get
                {
                    if (_parentTable.IsTableInDocument)
                        return _parentTable.rows;

                    if (Info == null)
                        return _parentTable.rows;

                    if (!Info.IsSQLTable)
                        return _parentTable.rows;

                    if (_sqlRows == null)
                        _sqlRows = new RowSQLCollection(_parentTable);

                    return _sqlRows;
                }
            }

            public override int Add(Row row)
            {
                return Rows.Add(row);
            }

            public override void RemoveAt(int index)
            {
                Rows.RemoveAt(index);
            }            

            public override int Remove(RowCollection rows)
            {
                return Rows.Remove(rows);
            }

            #region Overrides
            public override bool Contains(Row row)
            {
                return Rows.Contains(row);
            }

            public override int Count
            {
                get
                {
                    return Rows.Count;
                }
            }

            public void Clear()
            {
                Rows.Clear();
            }            

            public override RowCollection FindByField(string fieldName, object value)
            {
                return Rows.FindByField(fieldName, value);
            }

            public override IEnumerator GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            public override int IndexOf(Row row)
            {
                return Rows.IndexOf(row);
            }

            public override RowCollection Pump()
            {
                return Rows.Pump() ;
            }            

            public override void Remove(Row row)
            {
                Rows.Remove(row);
            }

            public override object this[int index]
            {
                get
                {
                    return Rows[index]; 
                }
                set
                {
                    Rows[index] = value;                 
                }
            }
            
            protected override Row GetAt(int index)
            {
                return Rows.GetAt(index); 
            }

            protected override void OnClear()
            {
                Rows.OnClear();
            }

            protected override void OnClearComplete()
            {
                Rows.OnClearComplete(); 
            }            

            protected override void OnInsert(int index, object value)
            {
                Rows.OnInsert(index, value);
            }

            protected override void OnInsertComplete(int index, object value)
            {
                Rows.OnInsertComplete(index, value);
            }

            protected override void OnRemoteElementRetrieved(int index, object value)
            {
                Rows.OnRemoteElementRetrieved(index, value);
            }

            protected override void OnRemove(int index, object value)
            {
                Rows.OnRemove(index, value);
            }

            protected override void OnRemoveComplete(int index, object value)
            {
                Rows.OnRemoveComplete(index, value);
            }

            protected override void OnSet(int index, object oldValue, object newValue)
            {
                Rows.OnSet(index, oldValue, newValue);
            }

            protected override void OnSetComplete(int index, object oldValue, object newValue)
            {
                Rows.OnSetComplete(index, oldValue, newValue);
            }

            protected override void OnValidate(object element)
            {
                Rows.OnValidate(element);
            }

            /// <summary>
            /// The matching table of the active session's document is searched first, so its rows
            /// take priority over the rows held here.
            /// </summary>
            public override Row FindFirstByField(string fieldName, object value)
            {
				Document doc = ActionSession.ActiveSession.Document;
				if (doc != null && _parentTable != null)
				{
					DocumentTable realtable = doc.Tables.FindByName(_parentTable.Name);
					if (realtable != null)
					{
						Row row = realtable.RealRows.FindFirstByField(fieldName, value);
						if (row != null)
							return row;
					}
				}

				return Rows.FindFirstByField(fieldName, value);
            }
            #endregion //Overrides            
	    }
        
	}
}
