using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using Alnotor.Diagnostics;
using Alnotor.Parsing;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
	#region ItemCollection

	/// <summary>
	/// Provides methods to access data for serverHosted document.
	/// Contains details for each item (specified ProductID, PackageType...
	/// </summary>
	public class ServerHostedDocumentItemCollection : Expandable, System.Collections.IList, IMethodCaller, IXmlSelfSerializable, Compact.IServerQueryObject, Compact.IQueryable, ICollectionSupportPrefetchAdditionalData
	{
		Compact.DocumentQuery query;
		bool initializedOnServer = true;
		private Document document;
		private string uid;
		private int count;

		private static List<string> localFields = new List<string>(new string[] { "Count", });
		private static List<string> localInvokes = new List<string>(new string[] { "Index", "IndexOf", });

		private Guid curFlowGuid = Guid.Empty;
		private Dictionary<int, IServerHostedItem> cache = new Dictionary<int, IServerHostedItem>();
		private Dictionary<string, int> indexCache = new Dictionary<string, int>();


		/// <summary>
		/// С клиента вызывается этот конструктор в том случае, если запрос должен выполнится на сервере 
		/// после его обработки в методе SelectLines.
		/// </summary>
		/// <param name="query"></param>
		/// <param name="baseDocument"></param>
		public ServerHostedDocumentItemCollection(Compact.DocumentQuery query, Document baseDocument)
		{
			if (query == null)
				throw new ArgumentException(LR.Get("This field cannot be empty."), "query");
			if (baseDocument == null)
				throw new ArgumentException(LR.Get("This field cannot be empty."), "baseDocument");
			this.query = query;
			this.document = baseDocument;
			// Only this constructor leaves the collection uninitialized; the server selection is
			// created later by Initialize.
			this.initializedOnServer = false;
		}

		/// <summary>
		/// Инициализация с сервера.
		/// </summary>
		private bool Initialize()
		{
			// A collection built from a client query asks the server for its selection only on
			// first use. On failure the flag stays false, so every later call tries again.
			if (this.initializedOnServer == true)
				return true;
			ServerHostedDocumentItemCollection shCollection = Compact.DataExchanging.SHSelectLines(this.document, this.query);
			if (shCollection != null)
			{
				this.uid = shCollection.uid;
				this.count = shCollection.count;
				this.initializedOnServer = true;
				return true;
			}
			return false;
		}


		/// <summary>
		/// На клиенте возникает необходимость положить копию объекта для десериализации
		/// </summary>
		/// <param name="uid"></param>
		/// <param name="count"></param>
		public ServerHostedDocumentItemCollection(string uid, int count)
		{
			this.uid = uid;
			this.count = count;
			this.initializedOnServer = true;
		}

		public string Uid
		{
			get
			{
				Initialize();
				return this.uid;
			}
		}

		/// <summary>
		/// Должен вызываться только сразу после создания объекта с клиента, для установки ссылки на документ.
		/// </summary>
		/// <param name="document"></param>
		internal void InternalSetDocument(Document document)
		{
			this.document = document;
		}

		#region IList Members

		/// <summary>
		/// Если кэш устарел - почистить и перейти на новый документ.
		/// </summary>
		private void CheckFlowChanging()
		{
			//при смене актвиного потока - все сбрасываем из кэша, т.к. он мог быть подменен
			//самый простой способ сравнивать Flow по Guid (Uid), и для случаев с ФизическойОперацией, и для ВизуальныхПотоков
			//в общем - получение Uid'а из класса Flow не делаем, а юзаем глобальный синглетон (класс) ActionsApplication.FlowGuid
			if (Compact.ActionsApplication.FlowGuid != this.curFlowGuid)
			{
				ResetCache();
				this.curFlowGuid = Compact.ActionsApplication.FlowGuid;
			} //IF
		}

		private void ResetCache()
		{
			lock (this.cache)
			{
				this.cache.Clear();
			} //LOCK
			this.indexCache.Clear();
		}

		public int Add(object value)
		{
			throw new NotSupportedException();
		}

		public void Clear()
		{
			throw new NotSupportedException();
		}

		public bool Contains(object value)
		{
			if (value is IServerHostedItem == false) return false; //контракт на тип

			if (this.Initialize() == false) return false;

			// A line found among the cached pages counts as contained without a server call.
			if (this.cache.ContainsValue(value as IServerHostedItem)) return true;

			return IndexOf(value) != -1;
		}

		public int IndexOf(object value)
		{
			if (value is IServerHostedItem == false) return -1; //контракт на тип

			if (this.Initialize() == false) return -1;

			IServerHostedItem shValue = value as IServerHostedItem;
			if (string.IsNullOrEmpty(shValue.Uid)) return -1;

			//В индексе ищем индекс элемента
			if (this.indexCache.ContainsKey(shValue.Uid))
				return this.indexCache[(value as IServerHostedItem).Uid];

			// Only non-negative answers are cached; a line that is not found returns -1 and is
			// asked for again next time.
			int idx = Compact.DataExchanging.SHGetLineIndexFromSelection(this.uid, shValue);
			if (idx >= 0)
				this.indexCache[shValue.Uid] = idx;
			return idx;
		}

		public int Index(object value)
		{
			// One-based position: the first line gives 1, and a line not in the selection gives 0.
			return this.IndexOf(value) + 1;
		}

		public void Insert(int index, object value)
		{
			throw new NotSupportedException();
		}

		public bool IsFixedSize
		{
			get { return false; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public void Remove(object value)
		{
			throw new NotSupportedException();
		}

		public void RemoveAt(int index)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Работает по lazy-схеме (чтение данных формы потенциально может быть сгруппированно в запросы к серверу)
		/// также фетчина прокладывается несколько выше и ниже того индекса, который был запрошен (фетч-пре-персайз)
		/// </summary>
		public object this[int index]
		{
			get
			{
				if (this.Initialize() == false)
					return null;

				// This runs only after Initialize succeeds. A change of
				// ActionsApplication.FlowGuid empties both caches before any cached line is
				// returned.
				CheckFlowChanging();

				lock (this.cache)
				{
					if (this.cache.ContainsKey(index))
						return OnGetItem(this.cache[index], index);
				} //LOCK

				int pageStart = index - 5;
				if (pageStart < 0) pageStart = 0;

				//получаем порцию строк (100 штук), начиная с pageStart, и пишем СЕБЕ в индексированный кэш.
				IList items = Compact.DataExchanging.SHGetLinesFromSelection(this.uid, pageStart, 100);
				lock (this.cache)
				{
					if (items == null)
						return null;

					for (int i = 0; i < items.Count; i++)
					{
						IServerHostedItem shRow = items[i] as IServerHostedItem;
						// Each fetched line is stored under its absolute position, and its Uid is
						// mapped back to that position, so a later IndexOf for any line of the
						// page needs no server call.
						this.cache[i + pageStart] = shRow;
						this.indexCache[shRow.Uid] = i + pageStart;
					}

					// The server can return fewer than 100 lines, for example near the end of the
					// selection, so the requested index may still be missing and null is returned.
					if (!this.cache.ContainsKey(index))
						return null;
					else
						return OnGetItem(cache[index], index);
				} //LOCK
			}
			set
			{
				// nothing
			}
		}

		/// <summary>
		/// Отметились в кэше по текущей строке, запомнить у себя индекс.
		/// </summary>
		/// <param name="item">Кэшированный элемент </param>
		/// <param name="index">Индекс, по которому он найден в кэше</param>
		/// <returns> IServerHostedItem</returns>
		protected IServerHostedItem OnGetItem(IServerHostedItem item, int index)
		{
			// Lines handed out remember this collection and their position in it.
			if (item is DocumentItem)
				(item as DocumentItem).SetOwnerCollection(this, index);

			return item;
		}


		public void CopyTo(Array array, int index)
		{
			if (array == null)
			{
				throw new ArgumentNullException("array", "ServerHostedDocumentItemCollection.CopyTo");
			}
			// The start index must lie inside the array. Running past its end throws from
			// SetValue.
			if (index < 0 || index >= array.Length)
			{
				throw new IndexOutOfRangeException("ServerHostedDocumentItemCollection.CopyTo");
			}

			foreach (object obj in this)
			{
				array.SetValue(obj, index);
				index++;
			}
		}


		public int Count
		{
			get
			{
				// A selection that could not be created reports zero lines.
				if (this.Initialize() == false) return 0;
				return this.count;
			}
		}

		public bool IsSynchronized
		{
			get { return true; }
		}


		public object SyncRoot
		{
			get { return null; }
		}

		public IEnumerator GetEnumerator()
		{
			if (this.Initialize() == false) return new object[0].GetEnumerator();
			return (IEnumerator)new SHDocumentItemsEnumerator(this);
		}


		/// <summary>
		/// SHDocumentItemsEnumerator
		/// </summary>
		public class SHDocumentItemsEnumerator : IEnumerator
		{
			ServerHostedDocumentItemCollection collection;
			int index = -1;

			public SHDocumentItemsEnumerator(ServerHostedDocumentItemCollection coll)
			{
				if (coll == null)
					throw new ArgumentNullException("collection", "");
				collection = coll;
			}

			public object Current
			{
				get { return collection[index]; }
			}

			public bool MoveNext()
			{
				index++;
				if (index >= collection.Count)
					return false;

				return true;
			}

			public void Reset()
			{
				index = -1;
			}
		}
		#endregion

		/// <summary>
		/// Возвращает описание поля из типа документа.
		/// </summary>
		/// <param name="fieldName"></param>
		/// <returns></returns>
		public override FieldInfo GetAssociatedFieldInfo(string fieldName)
		{
			if (document == null)
				return null;
			DocumentType docType = Alnotor.Warehouse.Environment.DocumentTypes.FindByName(document.DocumentTypeName);
			if (docType == null)
				return base.GetAssociatedFieldInfo(fieldName);

			FieldInfo fi = docType.Columns.FindByFieldName(fieldName);
			if (fi != null)
				return fi;

			return base.GetAssociatedFieldInfo(fieldName);
		}

		/// <summary>
		/// Возвращает группу полей из типа документа.
		/// </summary>
		/// <param name="groupName"></param>
		/// <returns></returns>
		public override FieldGroup GetAssociatedFieldGroup(string groupName)
		{
			if (document == null)
				return null;
			DocumentType docType = Alnotor.Warehouse.Environment.DocumentTypes.FindByName(document.DocumentTypeName);
			if (docType == null)
				return base.GetAssociatedFieldGroup(groupName);

			FieldGroup fg = GetFieldGroup(groupName, docType.Columns);
			if (fg != null)
				return fg;

			return base.GetAssociatedFieldGroup(groupName);
		}

		/// <summary>
		/// Вызываем метод коллекции строк на сервере.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="args"></param>
		/// <returns></returns>
		public object Invoke(string name, object[] args)
		{
			if (Initialize() == false) return null;

			object localResult = null;
			// Index and IndexOf are answered here, in any letter case, so they can use the local
			// index cache. Both read args[0], so an argument is required.
			if (TryLocalInvoke(name, args, out localResult))
				return localResult;

			object result = Compact.DataExchanging.SHInvokeMethod(ServerObjectType.ItemCollection, this.uid, name, args);

			// Remove and RemoveAt clear the cached pages only when the server returns boolean
			// true, because positions after the removed line shift. Insert always clears them.
			if (NeetResetCacheAfterInvoke(name, result))
				ResetCache();

			// Count drops by one only for a remove that returned true. Add and Insert raise it by
			// one whatever the server returned.
			UpdateCountAfterInvoke(name, result);

			return result;
		}

		private bool TryLocalInvoke(string name, object[] args, out object result)
		{
			result = null;

			switch (name.ToLowerInvariant())
			{
				case "index":
					result = this.Index(args[0]);
					return true;
				case "indexof":
					result = this.IndexOf(args[0]);
					return true;
				default:
					return false;
			}
		}


		private static string[] NEED_RESET_CACHE_MEMBERS = new string[]
		{
			"remove",
			"removeat",
		};

		private static string[] DECREASE_COUNT_MEMBER_NAMES = new string[]
		{
			"remove",
			"removeat",
		};

		private static string[] INCREASE_COUNT_MEMBER_NAMES = new string[]
		{
			"add",
			"insert",
		};

		private bool NeetResetCacheAfterInvoke(string methodName, object invokeResult)
		{
			string testName = methodName.ToLowerInvariant();
			return (this.IfInvokeResultIsTrue(invokeResult)
				&& Array.IndexOf(NEED_RESET_CACHE_MEMBERS, testName) >= 0) || testName == "insert";
		}

		private bool IfInvokeResultIsTrue(object invokeResult)
		{
			if (invokeResult == null)
				return false;

			return (invokeResult is bool && (bool)invokeResult);
		}

		private void UpdateCountAfterInvoke(string memberName, object invokeResult)
		{
			string testName = memberName.ToLowerInvariant();

			if (this.IfInvokeResultIsTrue(invokeResult) && Array.IndexOf(DECREASE_COUNT_MEMBER_NAMES, testName) >= 0)
			{
				this.count--;
				return;
			}

			if (Array.IndexOf(INCREASE_COUNT_MEMBER_NAMES, testName) >= 0)
			{
				this.count++;
				return;
			}

		}


		/// <summary>
		/// Конструктор вызывается с клиента при разборе сериализованных данных
		/// </summary>
		/// <param name="schema"></param>
		/// <param name="formater"></param>
		public ServerHostedDocumentItemCollection(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			this.uid = formater.ReadAttribute(schema, "uid", true);
			this.count = Convertion.ToInt32(formater.ReadAttribute(schema, "count", false));
			this.initializedOnServer = true;
		}

	
		public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			// Initialize runs first so that a collection built from a client query is sent with
			// its server uid and count.
			Initialize();
			formater.WriteAttribute(schema, "uid", this.uid, false);
			formater.WriteAttribute(schema, "count", this.count, false);
		}

		/// <summary>
		/// Подставляет в запрос идентификатор серверной выборки.
		/// </summary>
		/// <param name="dq"></param>
		/// <param name="olddq"></param>
		public void FillQuery(Compact.DocumentQuery dq, Compact.DocumentQuery olddq)
		{
			Initialize();
			// A query built on this collection reads from its server selection.
			dq.From = this.uid;
		}

		/// <summary>
		/// Строит запрос к строкам на сервере с учетом первоначального запроса
		/// и возвращает новую серверную коллекцию строк.
		/// </summary>
		/// <param name="localScope"></param>
		/// <param name="selquery"></param>
		/// <returns></returns>
		public ICollection SelectLines(ILocalScope localScope, Compact.DocumentQuery selquery)
		{
			// A selection that is still client-side stays lazy unless the original query groups.
			// With GroupBy it is run on the server first, and its uid becomes the source.
			if (this.initializedOnServer == false)
			{
				//Если мы тут то запрос формировался на клиенте.
				if (this.query == null)
					throw new Exception(LR.Get("Query in ServerHostedDocumentItemCollection should not be empty."));

				//Если есть группировки значит уже есть данные и можно выполнить запрос.
				if (this.query.GroupBy.Count > 0)
				{
					//Удаленная инициализация
					if (this.Initialize() == false)
					{
						//возвращаем пустую коллекцию, ничего нету.
						return new DocumentItemCollection();
					}
				}
			}

			localScope.SetVariableValue("Item", new ServerMathItem());

			Compact.DocumentQuery aggregateDQ = new Compact.DocumentQuery();
			if (this.initializedOnServer == true)
			{
				aggregateDQ.From = this.uid;
			}
			else
			{
				aggregateDQ.From = this.query.From;
				aggregateDQ.DocumentLines = this.query.DocumentLines;
			}

			string exp = selquery.WhereExpression;
			if (this.initializedOnServer == false)
			{
				//ВНИМАНИЕ - предваительная фильтрация по значениям оригинального запроса.
				//выполняется в том случае если были WhereExpression и перед ним или после 
				//добавилось выражение. сборка их вручную нужна для того чтобы скобки расставить.
				if (string.IsNullOrEmpty(exp))
				{
					exp = this.query.WhereExpression;
				}
				else if (!string.IsNullOrEmpty(this.query.WhereExpression))
				{
					// Both filters are wrapped in brackets so that the operators of one part
					// cannot bind into the other; "A" and "B||C" give "(A)&&(B||C)".
					exp = string.Format("({0})&&({1})", this.query.WhereExpression, exp);
				}
			}

			if (!string.IsNullOrEmpty(exp))
			{
				aggregateDQ.SetRemoteWhereExpression(localScope, exp);
			}
			aggregateDQ.SortBy = selquery.SortBy;
			// An explicit sort in the new selection wins. The original sort is used only when none
			// was given and the source is still the client query.
			if (this.initializedOnServer == false && aggregateDQ.SortBy.Count == 0)
			{
				//Раз в выборке клиенты не упомянули правила сортировки тогда мы им передадим то что было
				//указано в первоначальном запросе.
				aggregateDQ.SortBy = this.query.SortBy;
			}

			aggregateDQ.GroupBy = selquery.GroupBy;
			aggregateDQ.Fields = selquery.Fields;
			aggregateDQ.TableAlias = selquery.TableAlias;
			aggregateDQ.UseTableAliasForItem = selquery.UseTableAliasForItem;

			// The result is a new, uninitialized collection, so the combined query reaches the
			// server only when it is first read.
			return new ServerHostedDocumentItemCollection(aggregateDQ, localScope.GetVariableValue("Document") as Document);
		}

		public object SelectLine(ILocalScope localScope, Compact.DocumentQuery query)
		{
			if (this.Initialize() == false)
				return null;

			Compact.DocumentQuery aggregateDQ = new Compact.DocumentQuery();
			aggregateDQ.From = uid;
			if (!string.IsNullOrEmpty(query.WhereExpression))
			{
				ServerHybridMath shmath = new ServerHybridMath();
				// An alias other than "Item" (compared ignoring case) is registered under its own
				// name so the where expression can refer to it.
				if (query.UseTableAliasForItem && String.Compare(query.TableAlias, "Item", true) != 0)
				{
					ServerMathItem item = new ServerMathItem(query.TableAlias, false);
					localScope.SetVariableValue(query.TableAlias, item);
				}
				else
				{
					localScope.SetVariableValue("Item", new ServerMathItem());
				}

				object exp = CompiledExpression.Compile(query.WhereExpression).Evaluate(localScope, CompiledExpression.DefaultGlobalScope, shmath);
				// When evaluation yields a ServerMathItem, its text is the server form of the
				// filter; otherwise the expression is passed on as written.
				if (exp is ServerMathItem)
					aggregateDQ.WhereExpression = exp.ToString();
				else
					aggregateDQ.WhereExpression = query.WhereExpression;
			}

			aggregateDQ.SortBy = query.SortBy;
			aggregateDQ.GroupBy = query.GroupBy;
			aggregateDQ.Fields = query.Fields;
			aggregateDQ.TableAlias = query.TableAlias;
			aggregateDQ.UseTableAliasForItem = query.UseTableAliasForItem;

			return Compact.DataExchanging.SHSelectLine(localScope.GetVariableValue("Document") as Document, aggregateDQ);
		}

		public int DeleteLines(ILocalScope localScope, Compact.DocumentQuery dq)
		{
			Log.Write("Удаление в серверной таблице запросом с клиента не поддерживается.", Log.LogType.Warning);
			return 0;
		}


		public ICollection FindByProductId(string productId)
		{
			return this.FindByFieldInt("ProductId", productId);
		}

		public ICollection FindByField(string fieldName, object objValue)
		{
			return this.FindByFieldInt(fieldName, objValue);
		}

		private ICollection FindByFieldInt(string fieldName, object objValue)
		{
			Compact.DocumentQuery dq = CreateNewQueryByField(fieldName, objValue);

			//Если мы начинаем поиск этих данных с клиента тогда возвращаем обычный сериализуемый класс
			if (this.query != null)
			{
				// With an original query, the filter is appended to it and evaluation is deferred.
				// Otherwise the search runs at once against this server selection in the active
				// session.
				return new ServerHostedDocumentItemCollection(dq, this.document);
			}

			//Если мы уже проводили поиске по данным лежащим на сервере тогда вызываем на выполнение поиск
			//через базу данных и возвращем результат клиенту.
			return this.SelectLines(Compact.ActionSession.ActiveSession, dq);
		}

		private Compact.DocumentQuery CreateNewQueryByField(string fieldName, object objValue)
		{
			Compact.DocumentQuery dq;
			string value = objValue == null ? "" : objValue.ToString();

			//Достраиваем условие
			if (this.query != null)
			{
				dq = this.query.Clone();
				if (string.IsNullOrEmpty(dq.WhereExpression))
				{
					//Если нету фильтра тогда делаем на основе пришедших данных свой запрос
					dq.WhereExpression = string.Format("Item.{0} == \"{1}\"", fieldName, value);
				}
				else
				{
					//Если фильтр есть тогда дополняем запрос
					dq.WhereExpression = string.Format("({0}) && (Item.{1} == \"{2}\")", dq.WhereExpression, fieldName, value);
				}
			}
			else
			{
				//Если нету фильтра тогда делаем на основе пришедших данных свой запрос
				dq = new Compact.DocumentQuery();
				dq.WhereExpression = string.Format("Item.{0} == \"{1}\"", fieldName, value);
			}

			return dq;
		}

        /// <summary>
		/// Подкачка данных для строки документа в кэш на сервере
		/// </summary>
		/// <param name="itemIndex"></param>
		public void PrefetchAdditionalData(int itemIndex)
		{
			// Prefetching runs only when there is no current group or the group has
			// ServerSideInventory enabled.
			if (Compact.MainApp.CurrentGroup != null && Compact.MainApp.CurrentGroup.ServerSideInventory == false)
				return;
			if (this.cache == null)
				return;

            ServerHostedDocumentItem item = null;
			lock (this.cache)
			{
				IServerHostedItem resultItem;
				// Only lines already in the page cache can be prefetched; an index that was never
				// read is skipped.
				if (!cache.TryGetValue(itemIndex, out resultItem))
					return;
				item = resultItem as ServerHostedDocumentItem;
			} //LOCK
			if (item == null)
				return;

			// Если уже подгружено - не нужно
			if (item.IsAdditionalDataLoaded)
				return;

			// Если продукт уже там есть - не требуется
			if (ProductsManager.FindByIds(item.ProductId, item.PackingId, false) != null)
				return;

			this.LoadCacheAdditionalData(itemIndex);

		}

		/// <summary>
		/// Подкачка данных для строки документа на сервере
		/// </summary>
		/// <param name="index"></param>
		private void LoadCacheAdditionalData(int index)
		{
			if (Compact.MainApp.CurrentGroup != null && Compact.MainApp.CurrentGroup.ServerSideInventory == false)
				return;
			if (this.cache == null)
				return;

			//только грузим пачками
			IList lines = new List<DocumentItem>();
			lock (this.cache)
			{
				IServerHostedItem item = null;
                if (!cache.TryGetValue(index, out item))
					return;
                ServerHostedDocumentItem shi = item as ServerHostedDocumentItem;
                if (ProductsManager.FindByIds(shi.ProductId, shi.PackingId, false) != null)
					return; //уже есть в цачке.

				lines = new List<DocumentItem>();
				// Products are loaded in batches, from five lines before to fifty after the index,
				// clipped to the last line; index 3 with Count 20 covers 0..19. Lines not in the
				// cache are left out.
				int start = Math.Max(0, index - 5);
				int end = Math.Min(index + 50, this.Count - 1);
				for (int i = start; i <= end; i++)
				{
					if (cache.TryGetValue(i, out item))
					{
						ServerHostedDocumentItem newitem = item as ServerHostedDocumentItem;
						if (newitem != null)
							lines.Add(newitem);
					}
				}
			} //LOCK

			// This runs outside the lock. Every line in the batch is then marked loaded, so
			// PrefetchAdditionalData skips them afterwards.
			ProductsManager.CacheProductsByIds(lines);

			foreach (DocumentItem item in lines)
				item.SetAdditionalDataLoaded();
		}

		#region IServerHosted Members

		public ServerObjectType ServerObjectType
		{
			get { return ServerObjectType.ItemCollection; }
		}

		#endregion

	}

	#endregion

	/// <summary>
	/// Кэш значений серверных объектов, сбрасываемый при смене потока
	/// </summary>
	internal class ServerHostedValueCache
	{
		static Dictionary<string, object> values;
		static Guid currentFlowGuid;

		static ServerHostedValueCache()
		{
			currentFlowGuid = Guid.Empty;
			values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		}

		public static void Set(ServerObjectType st, string uid, object value)
		{
			CheckNClean();
			// Keys join the object type and the uid, as "Row_" followed by the uid, and compare
			// ignoring case.
			string key = st.ToString() + "_" + uid;
			values[key] = value;
		}

		public static object Get(ServerObjectType st, string uid)
		{
			CheckNClean();
			string key = st.ToString() + "_" + uid;
			if (values.ContainsKey(key))
				return values[key];
			return null;
		}

		public static bool Contains(ServerObjectType st, string uid)
		{
			CheckNClean();
			string key = st.ToString() + "_" + uid;
			return values.ContainsKey(key);
		}

		private static void CheckNClean()
		{
			//при смене актвиного потока - все сбрасываем из кэша, т.к. он мог быть подменен
			if (Compact.ActionsApplication.FlowVisualGuid != currentFlowGuid)
			{
				// This cache follows FlowVisualGuid, not the FlowGuid that the item collection
				// uses, so the two can be cleared at different times.
				values.Clear();
				currentFlowGuid = Alnotor.Warehouse.Compact.ActionsApplication.FlowVisualGuid;
			}
		}
	}

	/// <summary>
	/// Строка серверного документа.
	/// Для клиентского док. - строка содержит только UID серверной строки, и передает ее на сервер каждый раз при вызове SHInvokeMethod,
	/// а значения полей подгружаются с сервера по требованию.
	/// </summary>
	public class ServerHostedRow : Row, IMethodCaller
	{
		#region LocalFields

		private static List<string> localFields = new List<string>(new string[] { "Uid", "Clone", "ContainsField", "Contains", });

		bool loaded = false;

		bool isDataHolder = false;//флаг - что несет в себе строка - или серверные данные - или локальные
		ServerHostedRow dataHolderLine;

		protected ServerHostedRow(string uid)
		{
			this.Uid = uid;
			this.loaded = false;
			this._sourceTableSearched = false;
		}


		/// <summary>
		/// Десериализация строки
		/// </summary>
		/// <param name="schema">Схема находит соответствия каждого элемента и члена класса, сериализованному класс</param>
		/// <param name="formater">Конвертирует элементы данных XML в класс</param>
		public ServerHostedRow(XmlSerializationSchema schema, XmlSerializationFormatter formater) :
			base(schema, formater)
		{
			//установить значение Uid в статический класс который сопоставляет для каждого потока Uid - Loaded
			//обнуляем так как только что сконвертнули в класс
			//данные и только что записали предыдущего - доверия уже на сервере к ним никакое не может быть.
			if (!string.IsNullOrEmpty(this.Uid))
				ServerHostedValueCache.Set(ServerObjectType.Row, this.Uid, true);

			//Перерэстим источник данных
			FieldValue fv = this.fields.FindByFieldName(FAKE_SOURCE_TABLE_NAME);
			// The source table name travels as an extra field. It is taken out so it never appears
			// among the row's own fields.
			if (fv != null)
			{
				this.fields.Remove(fv);
				this._sourceTableName = fv.Value as string;
			}

			this.loaded = true;
		}

		public override void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			// Only the uid is written; field values are fetched again from the server after
			// transfer.
			formater.WriteAttribute(schema, "serverHostedUid", this.Uid);
		}


        private const string FAKE_SOURCE_TABLE_NAME = "STNNN";
        private string _sourceTableName;
        private DocumentTableInfo _sourceTableInfo;
        private bool _sourceTableSearched;

        private string SourceTableName
        {
            get { return _sourceTableName; }
        }

        protected override DocumentTableInfo GetDocumentTableInfo()
        {
            // The lookup result is remembered once it is made, even when nothing was found, so a
            // missing table is not searched again.
            if (_sourceTableSearched)
                return _sourceTableInfo;
            
			//до предков
            DocumentTableInfo info = base.GetDocumentTableInfo();

            // Info from the base class wins. Without a source table name nothing further is looked
            // up and nothing is remembered.
            if (info != null || string.IsNullOrEmpty(this.SourceTableName))
                return info;

            //если это серверный документ - то можно перекрыть доступ к инфо если там динамическая таблица
            ServerHostedDocument SHDocument = Compact.ActionSession.ActiveSession != null && Compact.ActionSession.ActiveSession.Document != null && Compact.ActionSession.ActiveSession.Document.ServerHosted
                ? Compact.ActionSession.ActiveSession.Document as ServerHostedDocument
                : null;
            // Tables of the active server-hosted document are searched before the global table
            // list.
            if (SHDocument != null)
            {
                //таблица документа
                DocumentTable tab = SHDocument.Tables.FindByName(this.SourceTableName);
                if (tab != null)
                    _sourceTableInfo = tab.Info;
            }

            //иначе - глобальный поиск
            if (_sourceTableInfo == null)
                _sourceTableInfo = Alnotor.Warehouse.Environment.Tables.FindByName(this.SourceTableName);

            _sourceTableSearched = true;
            return _sourceTableInfo;
        }

		#endregion

		#region GetField

		/// <summary>
		/// Требует обновления кэша строки только в том случае, если поле в настоящий
		/// момент трребует обращения к серверу
		/// </summary>
		/// <param name="fieldName"></param>
		/// <returns></returns>
		public override object GetField(string fieldName)
		{
			//если строка уже "локализованная", т.е. данные уже пришли с сервера или с базы данных клиента
			// (получены средствами ServerHostedRow)
			if (this.isDataHolder)
				return base.GetField(fieldName); //local

			//строку создали на сервере и получают ее же?
			if (string.IsNullOrEmpty(this.Uid)) //ServerHosted было!
				return base.GetField(fieldName);//local

			// Uid - поле всегда на сервере (т.к.конкретная строка)
			if (localFields.Contains(fieldName))
				return base.GetField(fieldName);

			// Values are fetched again when this row was never loaded, or when the shared cache
			// has no true mark for its Uid, as after the visual flow changes.
			if (!loaded || !ServerHostedValueCache.Contains(ServerObjectType.Row, this.Uid) || !((bool)ServerHostedValueCache.Get(ServerObjectType.Row, this.Uid)))
			{
				this.RefreshFromServer();
			}

			// After a refresh the values live in the holder row. If the server returned none, the
			// row's own fields are read.
			if (dataHolderLine != null)
				return dataHolderLine.GetField(fieldName);

			return base.GetField(fieldName);
		}

		#endregion

		#region SetField

		public override void SetField(string fieldName, object value)
		{
			if (string.IsNullOrEmpty(this.Uid))
				throw new Exception(LR.Get("You can't edit the field because the line doesn't have a Uid."));

			if (localFields.Contains(fieldName))
				throw new Exception(string.Format(LR.Get("The {0} field is not allowed to be changed from the configuration."), fieldName));

			// Проверим, не запрещено ли записывать это поле с точки зрения схемы (ReadOnly, наличие)
			FieldInfo fi = this.GetAssociatedFieldInfo(fieldName);
			if (fi != null)
			{
				// A read-only field is skipped silently rather than rejected.
				if (fi.ReadOnly)
					return;

				System.Type t = fi.FieldNativeType;
				// The value is converted to the schema's native type before it is sent. Fields
				// without schema info are sent as given.
				if (t != null)
					value = Convertion.Convert(value, t);
			}

			//Если выполняется динамическое добавление поле тогда сначало мы попадаем сюда.
			Alnotor.Warehouse.Compact.DataExchanging.SHSetFieldValue(ServerObjectType.Row, this.Uid, fieldName, value);
			// Dropping the holder and the loaded flag makes the next read fetch fresh values,
			// including any server-side effects of this write.
			this.dataHolderLine = null; //этот член вынужден "откатиться"
			this.loaded = false; //ставим значение что в него ничего не положили


		}


		#endregion

		/// <summary>
		/// Получаем с сервера все значения сразу, и только в тех случаях когда действительно нужно обращаться к их значениям
		/// (через метод GetField)
		/// Отполучает данные для серверной строки в соответствии с её Uid
		/// </summary>
		/// <returns></returns>
		private bool RefreshFromServer()
		{
			//серверные события здесь обрабатывать/создавать - нетбольтвоута, т.к. это клиентский класс.
			if (Alnotor.Warehouse.Compact.ActionSession.ActiveSession == null || Alnotor.Warehouse.Compact.ActionSession.ActiveSession.Document == null)
				return false;
			if (Alnotor.Warehouse.Compact.ActionSession.ActiveSession.Document as ServerHostedDocument == null)
				return false;

			if (this == null)
				return false;


			//Получить данные с сервера

			ServerHostedRow newline = Alnotor.Warehouse.Compact.DataExchanging.SHGetFieldValue(ServerObjectType.Row, this.Uid, "") as ServerHostedRow;
			ServerHostedValueCache.Set(ServerObjectType.Row, this.Uid, true);
			// The row counts as loaded even when the server returned nothing, so a failed fetch is
			// not repeated until the shared cache is cleared.
			this.loaded = true;
			this.dataHolderLine = newline;
			
			//их может не быть - из-за ошибки/строки - это случай упаковывания системного ордера - [новая] операция не определена
			if (newline == null)
				return false;

			// Marking the holder makes its own GetField read locally instead of going back to the
			// server.
			dataHolderLine.isDataHolder = true;
			return true;
		}

		#region IMethodCaller Members

		/// <summary>
		/// Выполняет вызов метода на сервере для строки с заданным Uid
		/// </summary>
		/// <param name="name"></param>
		/// <param name="args"></param>
		/// <returns></returns>
		public object Invoke(string name, object[] args)
		{
			// Uid - поле всегда на сервере (т.к.конкретная строка)
			if (localFields.Contains(name))
				return Reflection.InvokeMethod(this, name, args);

			// Every name other than the local ones needs a Uid and is run on the server for this
			// line.
			if (string.IsNullOrEmpty(this.Uid))
				throw new Exception(LR.Get("The Uid of the server string is not set."));

			return Alnotor.Warehouse.Compact.DataExchanging.SHInvokeMethod(ServerObjectType.Row, this.Uid, name, args);
		}

		#endregion

		#region Row

		public override Row Clone()
		{
			// Клонируется lazy-схема, поэтому если строка не загружалась - обращаемся к серверу

			//строку создали на сервере и получают ее же?
			if (this.isDataHolder || string.IsNullOrEmpty(this.Uid)) //ServerHosted было!
				return base.Clone();

			if (!loaded || !ServerHostedValueCache.Contains(ServerObjectType.Row, this.Uid) || !((bool)ServerHostedValueCache.Get(ServerObjectType.Row, this.Uid)))
			{
				this.RefreshFromServer();
			}

			if (dataHolderLine != null)
				return dataHolderLine.Clone();

			return base.Clone();
		}

		public override bool Contains(string fieldName)
		{
			//строку создали на сервере и получают ее же?
			if (this.isDataHolder || string.IsNullOrEmpty(this.Uid)) //ServerHosted было!
				return base.Contains(fieldName);

			// Вспомнить, возможно, состояние уже было закэшировано
			if (!loaded || !ServerHostedValueCache.Contains(ServerObjectType.Row, this.Uid) || !((bool)ServerHostedValueCache.Get(ServerObjectType.Row, this.Uid)))
			{
				this.RefreshFromServer();
			}

			if (dataHolderLine != null)
				return dataHolderLine.Contains(fieldName);

			return base.Contains(fieldName);
		}

		public override string ToString()
		{
			return "SHRow->" + base.ToString();
		}

		#endregion

	}
}
