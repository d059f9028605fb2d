using System;
using System.Collections.Generic;
using System.Text;

namespace Alnotor.Warehouse
{
	#region CollectionBase

	/// <summary>
	/// Базовый класс любых списков
	/// </summary>
	/// <resource cat="Intellisense">DocCollectionBase</resource>
	/// <remarks><para>Основные методы:</para>
	/// <list type="bullet">
	/// <item>Count</item>
	/// <item><see cref="CollectionBase.Add"/></item>
	/// <item>AddCopy</item>
	/// <item>AddNew</item>
	/// <item>Insert</item>
	/// <item>Remove</item>
	/// <item>RemoveAt</item>
	/// <item>Clear</item>
	/// <item>Sum</item>
	/// <item>Contains</item>
	/// <item>Index</item>
	/// </list>
	/// <para>Методы модификации для строчных документов:</para>
	/// <list type="bullet">
	/// <item><see cref="SelectLines"/></item>
	/// <item><see cref="SelectLine"/></item>
	/// <item><see cref="DeleteLines"/></item>
	/// <item><see cref="ChangeItemIndex"/></item>
	/// <item><see cref="AddRange"/></item>
	/// </list>
	/// </remarks>
	/// <example>
	/// <code language="Legacy">
	/// Локальная groupChange с типом InvoiceLine1[]
	/// Выполнить GroupChange<InvoiceLine1>
	/// Для Каждого скан Из scanGroup
	/// 	line = RemoteDocs.SelectLine(groupChange, «ean=%», toString(scan.barcode));
	/// 	Если line <> NULL Тогда
	/// 		continue; // Элемент обработан, переход к следующему
	/// 	КонецЕсли;
	/// 
	/// КонецЦикла;
	/// 	
	/// line = new InvoiceLine1();
	/// line.barcode = barcode;
	/// line.clcCount = 1;
	/// line.name = RemoteData.UnitArticle;
	/// line.comment = scanGroup[0].execPlace;	
	/// 
	/// // Данные о месте
	/// locations = RemoteData.SelectLocations(0, 0, «ar2=%», toString(nomenc.ar2));
	/// Если locations.Count <> 0 Тогда
	/// 	loc = locations[0]; // Место определено
	/// 	line.shZoneCode = loc.shZoneCode;
	/// 	line.shZone = loc.shZone;
	/// 	line.shCode = loc.shCode;
	/// КонецЕсли;
	/// groupChange.Add(line);	
	/// </code>
	/// </example>
	[Intellisense(false)]
	public class CollectionBase : System.Collections.CollectionBase,
		System.Collections.ICollection, System.Collections.IEnumerable, System.Collections.IList,
		Compact.IQueryable,
		IDisposable,
		Alnotor.DataCollection.Xml.IXmlSerializable
	{
		/// <summary>
		/// Данных о кол-ве строк по-умолчанию
		/// </summary>
		public const int DEFAULT_ROW_COUNT = 100;

		/// <summary>
		/// Конструктор
		/// </summary>
		[Intellisense(false)]
		public CollectionBase()
		{
		}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="capacity">Емкость (нач размер)</param>
		[Intellisense(false)]
		public CollectionBase(int capacity)
			: base(capacity)
		{
		}


		/// <summary>
		/// Рекреация кэша для перезагрузки данных
		/// </summary>
		/// <param name="loadTwoPages">Загружать 2 страницы сразу</param>
		/// <returns>Новый кэш</returns>
		protected virtual DataCache CreateDataCache(bool loadTwoPages)
		{
			// Pages hold DEFAULT_ROW_COUNT (100) rows.
			return new DataCache(this.DataRetriever, DEFAULT_ROW_COUNT, loadTwoPages);
		}


		#region Private Fields

		/// <summary>
		/// Кэш данных
		/// </summary>
		private CollectionBaseDataPageRetriever _retriever;
		/// <summary>
		/// Кэш данных
		/// </summary>
		private DataCache _cache;

		#endregion


		#region Common Properties

		/// <summary>
		/// Date retriever
		/// </summary>
		private CollectionBaseDataPageRetriever DataRetriever
		{
			get
			{
				if (_retriever == null)
				{
					// The retriever is created once and bound to this collection.
					_retriever = new CollectionBaseDataPageRetriever(this);
				}
				return _retriever;
			}
		}

		/// <summary>
		/// Кэш данных
		/// </summary>
		private DataCache _Cache
		{
			get
			{
				if (_cache == null)
				{
					// The default cache loads one page at a time.
					_cache = this.CreateDataCache(false);
				}
				return _cache;
			}
		}

		private string _guidCollection;
		/// <summary>
		/// GUID - идентификатор коллекции в Collection Handler
		/// </summary>
		[Intellisense(false)]
		public string GuidCollection
		{
			get { return _guidCollection; }
			set
			{
				// Switching between an empty and a non-empty GUID flips the collection between
				// local and remote mode, so the implementation is rebuilt. Changing one non-empty
				// GUID to another keeps the current implementation.
				if ((string.IsNullOrEmpty(_guidCollection) && !string.IsNullOrEmpty(value)) ||
					(!string.IsNullOrEmpty(_guidCollection) && string.IsNullOrEmpty(value)))
				{
					_guidCollection = value;
					this.RecreateBaseImplementation();
				}
				else
					_guidCollection = value;
			}
		}

		/// <summary>
		/// Коллекция - remote юзабельная?
		/// </summary>
		[Intellisense(false)]
		public bool IsRemoteProxyCollection
		{
			get
			{
				return _guidCollection != null && _guidCollection != string.Empty;
			}
		}

		/// <summary>
		/// Индекс - service от 1
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		/// <resource cat="Intellisense">DocCollectionBase_Index</resource>
		[Intellisense(false)]
		public int Index(object value)
		{
			// The result is one-based, and a missing item gives 0. The call goes through the IList
			// implementation, so in remote mode the cache or server is searched.
			return ((System.Collections.IList)this).IndexOf(value) + 1;
		}


		private int _remoteProxyCountValue = -1;

		/// <summary>
		/// For debug
		/// </summary>
		[Intellisense(false)]
		public int RemoteProxyCountValue
		{
			get { return _remoteProxyCountValue; }
			set { _remoteProxyCountValue = value; }
		}

		/// <summary>
		/// The number of elements contained in the Alnotor.Warehouse.CollectionBase instance.
		///
		/// <para/>
		/// If CollectionBase is a client, then Count will be very fast.
		/// <para/>
		/// If CollectionBase is on server - then Count will perform a roundtrip.
		/// If it is possible - consider to cache value of Count
		/// </summary>
		public virtual int Count
		{
			get
			{
				// In remote mode the count comes from the cache, not from InnerList.
				if (this.IsRemoteProxyCollection)
					return this._Cache.GetLastCount();
				else
					return base.Count;
			}
		}

		/// <summary>
		/// Explicit ICollection callers get the same remote-aware count.
		/// </summary>
		int System.Collections.ICollection.Count
		{
			get { return this.Count; }
		}

		/// <resource cat="Intellisense">DocvCollectionBase_getItem</resource>
		public virtual object this[int index]
		{
			get { return GetThisByIndex(index); }

			set { SetThisByIndex(index, value); }
		}

		// The indexer's get and set, which collections that fetch their rows on demand (SQLiteQueryableCollection) override
		protected virtual object GetThisByIndex(int index)
		{
				if (this.IsRemoteProxyCollection)
				{
					bool refreshed;
					// The refreshed flag is not used.
					object element = this._Cache.RetrieveElement(index, out refreshed);

					this.OnRemoteElementRetrieved(index, element);
					return OnGetItem(element, index);
				}

				else
					return OnGetItem(this.InnerList[index], index);
		}

		protected virtual void SetThisByIndex(int index, object value)
		{
				// Items of a remote collection cannot be replaced through the indexer.
				if (this.IsRemoteProxyCollection)
					throw new NotImplementedException();
				else
					this.InnerList[index] = value;
		}

		object System.Collections.IList.this[int index]
		{
			get
			{
				// this[index] has already passed the item through OnGetItem.
				return this[index];
			}
			set
			{
				this[index] = value;
			}
		}

		/// <summary>
		/// Событие доступа к элементу коллекции
		/// </summary>
		/// <param name="item">Элемент</param>
		/// <param name="index">Индекс: 0..</param>
		protected virtual object OnGetItem(object item, int index)
		{
			return item;
		}

		#endregion
		#region Common Methods

		void System.Collections.IList.Remove(object obj)
		{
			// A null or absent item is ignored without error.
			if (obj == null) return;
			int idx = List.IndexOf(obj);
			if (idx < 0) return;
			this.RemoveAt(idx);
		}


		/// <summary>
		/// Изменить порядок записей на обратный - локальный метод
		/// </summary>
		[Intellisense(false)]
		public void Reverse()
		{
			// Fewer than two items means there is nothing to reverse. The original last item stays
			// put as a marker; each pass moves the front item into the slot just before the items
			// already moved. Example: [A,B,C,D] becomes [B,C,D,A], then [C,D,B,A], then [D,C,B,A],
			// and the loop stops when D reaches the front.
			int index = Count - 1;
			if (index < 1) return;

			object last = this.List[Count - 1];

			// This is a reference comparison, so the loop stops as soon as the front holds the
			// same reference as the original last item.
			while (this.List[0] != last)
			{
				object first = this.List[0];
				this.RemoveAt(0);
				this.List.Insert(index, first);
				index = index - 1;
			}
		}

		/// <summary>
		/// Перемещает объект к другому индексу.
		/// </summary>
		/// <param name="currentIndex"></param>
		/// <param name="newIndex"></param>
		/// <resource cat="Intellisense">DocCollectionBase_ChangeItemIndex</resource>
		[Intellisense(false)]
		public void ChangeItemIndex(int currentIndex, int newIndex)
		{
			// This works directly on InnerList, so no validation runs and no events fire. newIndex
			// counts positions after the removal: moving 1 to 3 in [A,B,C,D] gives [A,C,D,B].
			object tempObject = InnerList[currentIndex];
			InnerList.RemoveAt(currentIndex);
			InnerList.Insert(newIndex, tempObject);
		}

		/// <summary>
		/// Событие изменения коллекции
		/// </summary>
		public event System.ComponentModel.ListChangedEventHandler ListChanged;

		/// <summary>
		/// On insert complete
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		protected override void OnInsertComplete(int index, object value)
		{
			// ListChanged fires before the base completion hook runs.
			if (this.ListChanged != null)
				this.ListChanged(this, new System.ComponentModel.ListChangedEventArgs(
					System.ComponentModel.ListChangedType.ItemAdded, index));

			base.OnInsertComplete(index, value);
		}

		/// <summary>
		/// Event when remote element has been retrieved
		/// </summary>
		/// <param name="index">Retrieved document</param>
		/// <param name="value">Value</param>
		protected virtual void OnRemoteElementRetrieved(int index, object value)
		{ }

		/// <summary>
		/// On remove complete
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		protected override void OnRemoveComplete(int index, object value)
		{
			if (this.ListChanged != null)
				this.ListChanged(this, new System.ComponentModel.ListChangedEventArgs(
					System.ComponentModel.ListChangedType.ItemDeleted, index));

			base.OnRemoveComplete(index, value);
		}

		/// <summary>
		/// Новый элемент с возвратом
		/// </summary>
		/// <returns>Новый элемент</returns>
		/// <resource cat="Intellisense">DocCollectionBase_AddNew</resource>
		[Intellisense(false)]
		public object AddNew()
		{
			System.Type itemType = null;

			// The item type comes from the return type of a non-public instance method named
			// GetAt. If there is none, it comes from the first public property named Item. Without
			// either, null is returned and nothing is added.
			System.Reflection.MethodInfo method = this.GetType().GetMethod("GetAt", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

			if (method != null)
				itemType = method.ReturnType;
			else
			{
				foreach (System.Reflection.MemberInfo mem in this.GetType().GetMember("Item"))
				{
					System.Reflection.PropertyInfo prop = mem as System.Reflection.PropertyInfo;
					if (prop != null)
					{
						itemType = prop.PropertyType;
						break;
					}
				}
			}

			if (itemType == null)
				return null;

			// The item type needs a parameterless constructor. Adding through AddRange sends the
			// item down the local or remote path.
			object item = System.Activator.CreateInstance(itemType);

			this.AddRange(new object[] { item });

			return item;
		}

		/// <summary>
		/// Очистить
		/// </summary>
		public virtual void Clear()
		{
			base.Clear();
		}

		void System.Collections.IList.Clear()
		{
			Clear();
		}

		/// <resource cat="Intellisense">DocvCollectionBase_Sum</resource>
		[Intellisense(false)]
		public object Sum(string template)
		{
			return System.List.Sum(this, template);
		}

		/// <summary>
		/// Возвратить индекс элемента в коллекции по элементу
		/// </summary>
		/// <param name="value">Элемент</param>
		/// <returns>Индекс. -1 - если не нашли</returns>
		[Intellisense(false)]
		public virtual int IndexOf(object value)
		{
			// This searches only the local items, even in remote mode. Remote lookup goes through
			// IList.IndexOf.
			return this.InnerList.IndexOf(value);
		}

		int System.Collections.IList.IndexOf(object value)
		{
			if (this.IsRemoteProxyCollection)
			{
				int index;

				// The pages already cached are checked first, which avoids a server roundtrip. The
				// retriever is asked only when the item is not found there.
				index = this._Cache.GetGlobalIndexInCache(value);
				if (index >= 0)
					return index;

				try
				{
					index = this.DataRetriever.IndexOf(value);
					return index;
				}
				catch (Exception e)
				{
					// The failure is logged and then rethrown to the caller.
					Log.Write("CollectionBase.IList.IndexOf DataRetriever.IndexOf", e);
					throw e;
				}
			}

			else
				return this.IndexOf(value);
		}

		/// <summary>
		/// Содержит элемент
		/// </summary>
		/// <param name="obj">Объект</param>
		/// <returns>true - если есть</returns>
		[Intellisense(false)]
		public bool Contains(object obj)
		{
			// Only local items are checked, so in remote mode this is false unless an item is held
			// locally.
			return this.InnerList.Contains(obj);
		}

		/// <summary>
		/// Наверх/низ элемент
		/// </summary>
		/// <param name="obj">Элемент</param>
		/// <param name="top"><b>True</b> - если наверх, <b>false</b> - если в низ</param>
		/// <resource cat="Intellisense">DocCollectionBase_TopBottom</resource>
		[Intellisense(false)]
		public virtual void TopBottom(object obj, bool top)
		{
			this.BaseImpl.TopBottom(obj, top);
		}

		/// <summary>
		/// Наверх/низ элемент
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="top"></param>
		[Intellisense(false)]
		public void TopBottomLine(object obj, bool top)
		{
			// An absent item is inserted at the top or appended. A present item is moved through
			// InnerList, so the move raises no events. An item already at the requested end is
			// left alone.
			int idx = List.IndexOf(obj);

			if (idx < 0)
			{
				if (top) List.Insert(0, obj);
				else List.Add(obj);
			}

			else
				if (top && idx != 0)
				{
					InnerList.RemoveAt(idx);
					InnerList.Insert(0, obj);
				}

				else if (!top && idx != InnerList.Count - 1)
				{
					InnerList.RemoveAt(idx);
					InnerList.Add(obj);
				}
		}

		#endregion
		#region Not Common Methods

		/// <summary>
		/// Возвращает помощник итератора
		/// </summary>
		/// <returns>Итератор</returns>
		/// <resource cat="Intellisense">DocCollectionBase_GetEnumerator</resource>
		[Intellisense(false)]
		public virtual System.Collections.IEnumerator GetEnumerator()
		{
			// Remote items are enumerated page by page through the cache.
			if (this.IsRemoteProxyCollection)
				return new CollectionBaseEnumerator(this);
			else
				return base.GetEnumerator();
		}

		/// <summary>
		/// Освобождение ресурсов
		/// </summary>
		[Intellisense(false)]
		public virtual void Dispose()
		{
			// Only the cache is released. The next access to _Cache creates a fresh one.
			if (_cache != null)
			{
				_cache.Dispose();
				this._cache = null;
			}
		}

		/// <summary>
		/// Вставка в позицию - событийная модель
		/// </summary>
		/// <param name="index">Индекс</param>
		/// <param name="obj">Объект</param>
		[Intellisense(false)]
		public virtual void Insert(int index, object obj)
		{
			// Validation first!
			this.OnValidate(obj);

			this.OnInsert(index, obj);

			this.InnerList.Insert(index, obj);

			this.OnInsertComplete(index, obj);
		}

		/// <summary>
		/// Remove - event model
		/// </summary>
		/// <param name="index"></param>
		[Intellisense(false)]
		public virtual void RemoveAt(int index)
		{
			base.RemoveAt(index);
		}

		/// <summary>
		/// Pump - получить данные с сервера в реальном времени
		/// !Возвращает новую колекцию!
		/// </summary>
		/// <resource cat="Intellisense">DocCollectionBase_Pump</resource>
		[Intellisense(false)]
		public virtual CollectionBase Pump()
		{
			// A local collection returns itself, not a copy.
			if (!this.IsRemoteProxyCollection)
				return this;

			// The new instance has no GUID, so it is local and holds a snapshot of the rows.
			var list = Activator.CreateInstance(this.GetType()) as System.Collections.IList;

			var r = new CollectionBaseDataPageRetriever(this); // DataRetriever has additional cache, but no problem

			// All rows from index 0 are requested as one page. Reading Count may itself cost a
			// roundtrip.
			var arr = r.SupplyPageOfData(0, this.Count);

			if (arr != null)
				foreach (object obj in arr)
					list.Add(obj);

			return list as CollectionBase;
		}

		#endregion
		#region Locals and remote Methods

		/// <summary>
		/// Add range диапазон строк к документу
		/// </summary>
		/// <param name="ie">Список</param>
		/// <resource cat="Intellisense">DocCollectionBase_AddRange</resource>
		[Intellisense(false)]
		public virtual void AddRange(System.Collections.IEnumerable ie)
		{
			this.BaseImpl.AddRange(ie);
		}

		/// <summary>
		/// Выборка би-уровневая
		/// </summary>
		/// <param name="localScope">Значения для параметров локальной переменной.
		/// Типа = скоуп данных</param>
		/// <param name="dq">Запрос к документу (интерфейс клиента)
		/// Типа = запрос данных по сети</param>
		/// <returns>Значения</returns>
		/// <resource cat="Intellisense">DocCollectionBase_SelectLines</resource>
		[Intellisense(false)]
		public virtual System.Collections.ICollection SelectLines(Alnotor.Parsing.ILocalScope localScope, Compact.DocumentQuery dq)
		{
			return this.BaseImpl.SelectLines(localScope, dq);
		}

		/// <summary>
		/// Выборка единичной записи
		/// </summary>
		/// <param name="localScope">Значения для параметров локальной переменной.
		/// Типа = скоуп данных</param>
		/// <param name="dq">Запрос к документу (интерфейс клиента)
		/// Типа = запрос данных по сети</param>
		/// <returns>Значение</returns>
		/// <resource cat="Intellisense">DocCollectionBase_SelectLine</resource>
		[Intellisense(false)]
		public virtual object SelectLine(Alnotor.Parsing.ILocalScope localScope, Compact.DocumentQuery dq)
		{
			return this.BaseImpl.SelectLine(localScope, dq);
		}

		/// <summary>
		/// DeleteLines - удаляет строки выборки
		/// </summary>
		/// <param name="localScope">Локальный скоуп</param>
		/// <param name="dq">Запрос за данными</param>
		/// <returns>Кол-во удаленных</returns>
		/// <resource cat="Intellisense">DocCollectionBase_DeleteLines</resource>
		[Intellisense(false)]
		public virtual int DeleteLines(Alnotor.Parsing.ILocalScope localScope,
			Compact.DocumentQuery dq)
		{
			return this.BaseImpl.DeleteLines(localScope, dq);
		}


		#endregion


		#region Base Implementation

		private CollectionBaseImpl _baseImpl;

		/// <summary>
		/// Base Implementation
		/// </summary>
		private CollectionBaseImpl BaseImpl
		{
			get
			{
				// The implementation is created lazily, for the mode in effect at that moment.
				if (this._baseImpl == null)
					this.RecreateBaseImplementation();

				return this._baseImpl;
			}
		}

		private void RecreateBaseImplementation()
		{
			if (this.IsRemoteProxyCollection)
				this._baseImpl = new CollectionBaseProxyImpl(this);
			else
				this._baseImpl = new CollectionBaseLocalImpl(this);
		}

		#endregion


		/// <summary>
		/// given value creates a Serializable object.
		/// The necessary information required to serialize the target object
		/// is provided by schema
		/// </summary>
		/// <param name="schema"></param>
		/// <returns>Serializable Object</returns>
		[Intellisense(false)]
		public Alnotor.DataCollection.Xml.XmlSerializationInfo GetObjectData(Alnotor.DataCollection.Xml.XmlSerializationSchema schema)
		{
			var result = new Alnotor.DataCollection.Xml.XmlSerializationInfo(schema);
			lock (this)
			{
				if (!string.IsNullOrEmpty(this.GuidCollection))
				{
					// A remote collection serializes no items, only its GUID.
					object[] items = new object[0];

					result.OverrideItems(items);
					result.AddValue("guidCollection", this.GuidCollection);
				}
				else
				{
					// A local collection serializes its own items.
					result.OverrideItems(this);
				}

				return result;
			}
		}

		/// <summary>
		/// Serializable string only.
		/// It will throw a serialization exception on non serializable objects 
		/// </summary>
		/// <returns>string</returns>
		public override string ToString()
		{
			var result = new StringBuilder();
			// Null items are skipped and the rest are joined as "A; B". In remote mode this
			// enumeration pulls every page.
			foreach (object item in this)
			{
				if (item != null)
				{
					if (result.Length > 0)
						result.Append("; ");

					result.Append(item.ToString());
				}
			}

			return result.ToString();
		}

		/// <summary>
		/// Get hashcode
		/// </summary>
		/// <returns>int</returns>
		[Intellisense(false)]
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	#endregion
}
