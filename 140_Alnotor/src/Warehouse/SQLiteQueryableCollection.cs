using System;
using System.Collections;
using System.Collections.Generic;
using Alnotor.Warehouse.Compact;
using Alnotor.DataCollection;
using Alnotor.Warehouse.SQLite;
using Alnotor.Warehouse.HYDB;
using Alnotor.Parsing;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Коллекция, члены которой можно посчитать и по номеру вернуть объект
    /// </summary>
    [EntityType(EntityTypeCode.VersatileEntity), Intellisense(true)]
    public abstract class QueryableCollectionBase<TModel> : CollectionBase, IDisposable where TModel : Expandable
    {
        /// <summary>
        /// Коллекция по имени
        /// </summary>
        protected abstract string TableName { get; }

        /// <summary>
        /// Создает Коллекцию того же класса, Используется далее для возвращения результатов запросов
        /// </summary>
        /// <returns></returns>
        protected abstract QueryableCollectionBase<TModel> CreateModelCollection();


        /// <summary>
        /// Найти коллекцию типового класса объектов по статическому полю записи
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual ICollection Find(string fieldName, object value)
        {
            // Goes through FindByField, so subclass overrides of FindByField also change Find.
            return FindByField(fieldName, value);
        }

        /// <summary>
        /// Найти коллекцию типового класса объектов по статическому полю записи
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual ICollection FindByField(string fieldName, object value)
        {
            // The value is bound to the temporary variable "__val__" and never written into the
            // expression text. Only fieldName is inserted verbatim.
            ActionSessionTemp localScope = new ActionSessionTemp(ActionSession.ActiveSession, new string[] { "__val__" });
            localScope.SetVariableValue("__val__", value);
            DocumentQuery dq = new DocumentQuery();
            dq.From = TableName;
            //C# не разбирает один равенство ('=='), а т.к. в данном случае мы можем безопасно использовать ==, то пусть работает так
            dq.WhereExpression = string.Format("Item.{0}==__val__", fieldName);
            ICollection relults = base.SelectLines(localScope, dq);
            // Results are copied into a new collection of the same concrete class, separate from
            // this one.
            QueryableCollectionBase<TModel> retValue = CreateModelCollection(); 
            retValue.AddRange(relults);
            return retValue;
        }

        /// <summary>
        /// Найти первый попавшийся элемент коллекции типового класса объектов по статическому полю записи
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual TModel FindFirstByField(string fieldName, object value)
        {
            ICollection relults = FindByField(fieldName, value);
            if (relults == null || relults.Count == 0)
                return default(TModel);

            // Returns the first enumerated element. An element that is not a TModel comes back as
            // null.
            foreach (object o in relults)
                return o as TModel;

            return default(TModel);
        }

        [Intellisense(false)]
        public virtual int Add(TModel obj)
        {
            return List.Add(obj);
        }

        [Intellisense(false)]
        public void Remove(TModel obj)
        {
            List.Remove(obj);
        }

        protected override object GetThisByIndex(int index)
        {
            // Remote proxy collections index through the base class. Others go through GetAt, so
            // subclasses can fetch rows on demand.
            if (IsRemoteProxyCollection)
                return base.GetThisByIndex(index);    
            return GetAt(index);
        }

        protected override void SetThisByIndex(int index, object value)
        {
            // Only remote proxy collections accept assignment by index. For the others the call
            // has no effect.
            if (IsRemoteProxyCollection)
                base.SetThisByIndex(index, value);
        }

        /// <summary>
        /// Получить запись по индексу
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        protected virtual TModel GetAt(int index)
        {
                // Proxy collections read through List, and local ones through InnerList.
                if (IsRemoteProxyCollection)
                    return List[index] as TModel;
                else
                    return InnerList[index] as TModel;
        }

        protected override void OnValidate(object element)
        {
            // Null and objects not assignable to TModel are rejected with an ArgumentException
            // naming both types.
            if (element == null || !typeof(TModel).IsAssignableFrom(element.GetType()))
                throw new ArgumentException(this.GetType().ToString() + " cannot contain '" +
                    ((element == null) ? "<null>" : element.ToString()) +
                    "'. It can only contain objects of " + typeof(TModel).FullName + " type");
            base.OnValidate(element);
        }

        public override string ToString()
        {
            return "Collection of " + typeof(TModel).Name;
        }


    }//end QueryableCollectionBase<TModel>




    /// <summary>
    /// Коллекция, членты которой можно посчитать и получить как по индексу, так и по идентификатору (при условии, что коллекция - проиндексированная)
    /// </summary>
    [EntityType(EntityTypeCode.VersatileEntity), Intellisense(true)]
    public abstract class SQLiteQueryableCollection<TModel> : QueryableCollectionBase<TModel> where TModel:Expandable
    {
        protected ISQLiteQuerySupportProvider _metaInfo;
        SQLiteQueryData _query;
        /// <summary>
        /// When true, reads go to the local SQLite storage through _metaInfo. When false, the
        /// collection acts as an in-memory list through the base class.
        /// </summary>
        protected bool _isSQLSource;
        
        /// <summary>
        /// Создает провайдер запроса
        /// </summary>
        /// <returns></returns>
        protected abstract ISQLiteQuerySupportProvider CreateMetaProvider();
        protected abstract HYDBSettings HYDBSettings { get; }
        protected abstract TModel CreateModelObject(IList<SQLiteFieldValue> fieldValues);
        /// <summary>
        /// Создает Коллекцию того же класса, Используется далее для возвращения результатов запросов
        /// </summary>
        /// <returns></returns>
        protected abstract SQLiteQueryableCollection<TModel> CreateModelCollection(SQLiteQueryData query);
        protected abstract SQLiteQueryableCollection<TModel> CreateModelCollection(bool isSQLSource);

        internal virtual Alnotor.Warehouse.Compact.IQueryable GetServerTableQueryable()
        {
            return new ServerTable(_metaInfo.TableInfo);
        }

        public SQLiteQueryableCollection()
        {
            // This constructor never calls CallStdInit, so _metaInfo stays null and only the
            // in-memory paths may be used.
            _isSQLSource = false;
        }

        public SQLiteQueryableCollection(bool isSQLSource)
        {
            // Не использовать этот конструктор напрямую, только через конструкторы наследников, т.к. полное приведение объекта типу TA
            _isSQLSource = isSQLSource;
            
            // CallStdInit runs inside the base constructor and calls the abstract
            // CreateMetaProvider. Overrides must not rely on fields set in a derived constructor
            // body.
            CallStdInit();
        }

        protected SQLiteQueryableCollection(SQLiteQueryData query) : this(true)
        {
            // The collection takes ownership of the query and disposes it in Dispose.
            _query = query;
        }

        ~SQLiteQueryableCollection()
        {
            // Dispose clears each field after disposing it, so running it again here after an
            // explicit Dispose does nothing.
            Dispose();
        }

        public override void Dispose()
        {
            if (_query != null)
            {
                _query.Dispose();
                _query = null;
            }

            if (_metaInfo != null)
            {
                _metaInfo.Dispose();
                _metaInfo = null;
            }
        }

        public override ICollection FindByField(string fieldName, object value)
        {
            if (!_isSQLSource)
                return base.FindByField(fieldName, value);
            // Without a local file, the result is an empty in-memory collection and no server
            // search is made.
            if (!_metaInfo.IsStorageExists)
                return CreateModelCollection(false);
            ActionSessionTemp localScope = new ActionSessionTemp(ActionSession.ActiveSession, new string[] { "__val__" });
            localScope.SetVariableValue("__val__", value);
            DocumentQuery dq = new DocumentQuery();
            dq.From = TableName;
            //C# не разбирает один равенство ('=='), а т.к. в данном случае мы можем безопасно использовать ==, то пусть работает так
            dq.WhereExpression = string.Format("Item.{0}==__val__", fieldName);

            // Local and server searches are passed as callbacks together with IsLocalStorageEmpty.
            // HYDBUtils picks which one runs according to HYDBSettings.
            return PerformSelectLinesHYDB(localScope, dq);
        }

        public override TModel FindFirstByField(string fieldName, object value)
        {
            if (!_isSQLSource)
                return base.FindFirstByField(fieldName, value);
            if (!_metaInfo.IsStorageExists)
                return default(TModel);

            // Unlike FindByField, this reads only the local storage and never falls back to the
            // server.
            return SelectByFieldValue(fieldName, value);
        }


        public override int Count
        {
            get
            {
                if (!_isSQLSource)
                    return base.Count;
                if (!_metaInfo.IsStorageExists)
                    return 0;
                // Without a query, the count is the whole table's. GetAt creates a full-table
                // query on first access, after which that query's row count is used.
                if (_query == null)
                    return _metaInfo.TotalRecordCount;
                return _query.RowCount;
            }

        }

        protected override QueryableCollectionBase<TModel> CreateModelCollection()
        {
            return CreateModelCollection(false);
        }

        public override IEnumerator GetEnumerator()
        {
            if (!_isSQLSource)
                return base.GetEnumerator();
            // Remote proxies are enumerated by index. SQL collections use
            // SQLiteQueryableCollectionEnumerator, which also indexes.
            if (this.IsRemoteProxyCollection) // обращаемся по индексу
                return new CollectionBaseEnumerator(this);
            return new SQLiteQueryableCollectionEnumerator<TModel>(this);
        }

        public override CollectionBase Pump()
        {
            if (!_isSQLSource)
                return base.Pump();
            DocumentQuery dq = new DocumentQuery();

            // All rows of the current query are loaded at once into a new in-memory collection, so
            // memory grows with the row count.
            SQLiteTableQueryDataBuilder queryMarker = new SQLiteTableQueryDataBuilder(_metaInfo);
            SQLiteQueryDataPageRetriever qr = queryMarker.CreateQueryRetriever(_query, null, dq);

            List<List<SQLiteFieldValue>> fieldValueCollection = qr.GetAll();
            SQLiteQueryableCollection<TModel> retValue = CreateModelCollection(false);
            foreach (List<SQLiteFieldValue> fieldValues in fieldValueCollection)
            {
                TModel model = CreateModelObject(fieldValues);
                retValue.List.Add(model);
            }
            return retValue;
        }

        protected override TModel GetAt(int index)
        {
            if (!_isSQLSource)
                return base.GetAt(index);
            // Only negative indexes are checked here. The upper bound is left to _query.GetRow.
            if(index < 0)
                throw new ArgumentOutOfRangeException(@"index");
            if (_query == null)
            {
                // With no query yet, a full-table query is built on first access and cached in
                // _query for later reads and Count.
                SQLiteTableQueryDataBuilder queryMarker = new SQLiteTableQueryDataBuilder(_metaInfo);
                DocumentQuery dq = new DocumentQuery();
                dq.From = TableName;

                _query = queryMarker.MakeQuery(_query, ActionSession.ActiveSession, dq);
            }

            return CreateModelObject(_query.GetRow(index));
        }

        public override ICollection SelectLines(ILocalScope localScope, DocumentQuery dq)
        {
            // Remote proxies and in-memory collections use the base implementation.
            if (!_isSQLSource || IsRemoteProxyCollection)
                return base.SelectLines(localScope, dq);

            return PerformSelectLinesHYDB(localScope, dq);
        }

        public override object SelectLine(ILocalScope localScope, DocumentQuery dq)
        {
            if (!_isSQLSource || IsRemoteProxyCollection)
                return base.SelectLine(localScope, dq);

            return PerformSelectLineHYDB(localScope, dq);
        }

        public override int DeleteLines(ILocalScope localScope, DocumentQuery dq)
        {
            if (!_isSQLSource)
                return base.DeleteLines(localScope, dq);

            // Deleting from SQL-backed collections is not supported and always throws.
            throw new NotSupportedException();
        }

        protected virtual void CallStdInit()
        {
            _metaInfo = CreateMetaProvider();
        }

        protected virtual bool IsLocalStorageEmpty()
        {
            // Local storage counts as empty only when the file is missing, not when the table has
            // no rows.
            return !_metaInfo.IsStorageExists;
        }

        private TModel SelectByFieldValue(string fieldName, object fieldValue)
        {
            // The current query, if any, is passed to the field-value retriever, and only the
            // first matching row is used.
            using (SQLiteQueryDataPageRetriever cf =
                    new SQLiteTableQueryDataBuilder(_metaInfo).GetRetrieverByFieldValue(_query, fieldName, fieldValue))
            {
                object o = cf.GetFirstRecord();
                if (o == null)
                    return default(TModel);

                return CreateModelObject(o as List<SQLiteFieldValue>);
            }
        }

        private object PerformSelectLineHYDB(ILocalScope localScope, DocumentQuery dq)
        {
            // Arguments are packed as localScope then dq. The local and server callbacks read them
            // back by positions 0 and 1, so this order must stay.
            object[] arguments = new object[] { localScope, dq };
            return HYDBUtils.Instance.Search<TModel>(
                HYDBSettings,
                PerformSelectLineLocal,
                PerformSelectLineServer,
                IsLocalStorageEmpty,
                arguments);
        }

        private ICollection PerformSelectLinesHYDB(ILocalScope localScope, DocumentQuery dq)
        {
            object[] arguments = new object[] { localScope, dq };
            return HYDBUtils.Instance.Search<ICollection>(
                HYDBSettings,
                PerformSelectLinesLocal,
                PerformSelectLinesServer,
                IsLocalStorageEmpty,
                arguments);
        }

        private TModel PerformSelectLineServer(object[] searchArguments)
        {
            ILocalScope localScope = searchArguments[0] as ILocalScope;
            DocumentQuery dq = searchArguments[1] as DocumentQuery;

            return GetServerTableQueryable().SelectLine(localScope, dq) as TModel;
        }

        private ICollection PerformSelectLinesServer(object[] searchArguments)
        {
            ILocalScope localScope = searchArguments[0] as ILocalScope;
            DocumentQuery dq = searchArguments[1] as DocumentQuery;

            return GetServerTableQueryable().SelectLines(localScope, dq);
        }

        private TModel PerformSelectLineLocal(object[] searchArguments)
        {
            SQLiteQueryableCollection<TModel> col = PerformSelectLinesLocal(searchArguments);

            // Only the first row of the local result is returned, and an empty result gives null.
            if (col == null || col.Count == 0)
                return default(TModel);

            return col.GetAt(0);
        }

        private SQLiteQueryableCollection<TModel> PerformSelectLinesLocal(object[] searchArguments)
        {
            return PerformSelectLinesLocal(searchArguments[0] as ILocalScope,
                searchArguments[1] as DocumentQuery);
        }

        private SQLiteQueryableCollection<TModel> PerformSelectLinesLocal(ILocalScope localScope, DocumentQuery dq)
        {
            // Without a local file, this collection itself is returned instead of a new result.
            if (!_metaInfo.IsStorageExists)
                return this;
            // Stays an empty in-memory collection unless CheckWhereToSchemaFields accepts the
            // where expression against the table schema plus GetAdditionalValidFields.
            SQLiteQueryableCollection<TModel> retValue = CreateModelCollection() as SQLiteQueryableCollection<TModel>;
            // нет синхронизированных заказов - возвращяем пустую коллекцию
            if (SQLiteTableQueryDataBuilder.CheckWhereToSchemaFields(dq.WhereExpression, _metaInfo.TableInfo, GetAdditionalValidFields()))
            {
                SQLiteTableQueryDataBuilder queryMarker = new SQLiteTableQueryDataBuilder(_metaInfo);
                SQLiteQueryData sqliteData = queryMarker.MakeQuery(_query, localScope, dq);
                retValue = CreateModelCollection(sqliteData);
            }
            // Выборка по шаблонам
            SQLiteQueryableCollection<TModel> templatedCollection = GetAllTemplatedRecords();
            QueryableCollectionBase<TModel> resultCollection = CreateModelCollection();
            if (templatedCollection != null && templatedCollection.Count > 0)
            {
                // Перебираем все объекты полученные по шаблонам. 
                // Для каждого такого объекта пытаемся сформировать средствами парсера запись соответствующего типа.
                // Парсер делаем таким образом, что если все значения в переменной удалось заменить на определенные посимвольно (например все URL разобраны), 
                // то запись считается подходящей и добавляется в список доступных записей. если не удалось - товар не соответствует запросу, пропускаем его.

                // Храним найденные уже ИД, чтобы локации не подгружать
                Dictionary<string, string> hierIdCache = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                // The id cache is shared by all templated records in this call and compares ids
                // ignoring case.
                foreach (IExpandable currentRecord in templatedCollection)
                {
                    TemplateDescription templateDescription;
                    ParsingResult parseResult = CheckTemplateByQuery(currentRecord, dq, localScope, hierIdCache, out templateDescription);

                    // Records whose where expression evaluates to null or false yield no parse
                    // result and are skipped.
                    if (parseResult != null)
                        // записи из шаблона добавляются отдельно и перезаписывают результаты запроса (второй слой приоритетов шаблона)
                        resultCollection.Add(CreateTemplatedObject(currentRecord, parseResult, templateDescription, GetObjectTemplatedFields()));
                }                
            }
            // добавляем к результатам запроса результаты по шаблонам
            if (templatedCollection == null || resultCollection.Count == 0)
                return retValue;
            // When the SQL result is empty, the templated matches are returned alone. The cast
            // relies on CreateModelCollection() returning an SQLiteQueryableCollection, as it does
            // in this class.
            if(retValue == null || retValue.Count == 0)
                return resultCollection as SQLiteQueryableCollection<TModel>;
            // The merged result holds the SQL rows first, then the templated rows, in a new
            // collection.
            QueryableCollectionBase<TModel> templatedRetValue = CreateModelCollection();
            // Проблема - если будем напрямую перемещать элемент из одной коллекции в другую, будем терять ссылки. В этом случае одна коллекция будет перетирать другую.
            // Поэтому делаем напрямую упрощенную копию через объекты
            foreach (object o in retValue)
                templatedRetValue.Add(o as TModel);
            foreach (object o in resultCollection)
                templatedRetValue.Add(o as TModel);
            return templatedRetValue as SQLiteQueryableCollection<TModel>;
        }

        private ParsingResult CheckTemplateByQuery(IExpandable expObject, DocumentQuery documentQuery,
            ILocalScope localScope, Dictionary<string, string> hierIdCache, out TemplateDescription templatDescription)
        {
            templatDescription = null;
            // An empty where expression matches no template.
            if (String.IsNullOrEmpty(documentQuery.WhereExpression))
                return null;
            // создаем виртуальные обертки, описывающие детали шаблонов (регулярные выражения) и т.д.
            // будем передавать его в запрос.
            string targetObjectVariableName = documentQuery.GetTableNameForWhereExpression();
            // The record is wrapped and bound under the variable name used by the where
            // expression, in a scope for the query's table layered over the caller's scope.
            TableLocalScope templatedParseScope = new TableLocalScope(
                documentQuery.From, localScope);
            TemplateSupportItemObjectWrapper expObjectWrapper = new TemplateSupportItemObjectWrapper(expObject);
            expObjectWrapper.HierCache = hierIdCache;
            expObjectWrapper.HierarchicalParams = new Platform.Data.DocumentQueryHierarchicalParams()
            {
                LocatedInFuncName = _metaInfo.TableInfo.GetFakeLocatedInFuncName(),
                RealIdFieldName = _metaInfo.TableInfo.GetRealHierarchicalIdFieldName(),
                RealParentIdFieldName = _metaInfo.TableInfo.GetRealHierarchicalParentIdFieldName()
            };
            // устанавливаем темповые переменные
            templatedParseScope.SetVariableValue(targetObjectVariableName, expObjectWrapper);
            object o = SessionHelper.EvaluateExpression(
                    documentQuery.WhereExpression,
                    templatedParseScope);
            // Не могла переменная, создаваемая для проверки - иметь null значение, т.к. мы знаем ее абсолютные коллекции
            if (o == null)
                return null;
            // Any non-null result is converted to bool. On true, the parse result and template
            // description are taken from the wrapper after evaluation.
            if (Convertion.ToBoolean(o))
            {
                templatDescription = expObjectWrapper.ParsedTemplatedDescription;
                return expObjectWrapper.ParsedTemplatedResult;
            }
            return null;
        }

        // Создает объекты на основаниии шаблонов по объекту, для которого они сформированы (IExpandable) и списка разбора шаблонов (ParsingResult)
        // Объекты, созданные по шаблону перекрывают своими полями объект-родитель
        // По объекту, для которого формируется шаблон, создается объект типа TModel и заполняются поля templatedFields из базового объекта
        // в TemplateDescription заполняются доп. значения. В DBItemOrder это значения из ProductRegion для определенного региона.
        private TModel CreateTemplatedObject(IExpandable expObject, ParsingResult parsingResult, TemplateDescription templateDescription, IEnumerable<string> templatedFields)
        {

            // Starts from an empty field list, so only the fields set below are filled.
            TModel returnObject = CreateModelObject(new List<SQLiteFieldValue>());
            // копирование всех "общих" полей в результирующий объект.
            foreach (string fieldName in templatedFields)
                returnObject.SetField(fieldName, expObject.GetField(fieldName));
            // теперь имея результирующий объект и данные по шаблону обрабатываем шаблонные поля
            foreach (string key in parsingResult.Values.Keys)
            {
                // Each key's value replaces "{key}" in every templated field. Example: field
                // "SN-{Serial}", key "Serial" and value "123" give "SN-123".
                string valueForProcess = parsingResult.Values[key];
                // парсим шаблонные поля
                foreach (string fieldName in templatedFields)
                {
                    returnObject.SetField(fieldName, ProcessFieldByParsedResultNode(Convertion.ToString(returnObject.GetField(fieldName)), key, valueForProcess));
                    // заменяем также по значениям в region
                    if (templateDescription != null)
                    {
                        // The region form is "{key:info}" with info taken from KeyToInfo. For key
                        // "Serial" and info "R1" the placeholder is "{Serial:R1}".
                        string templateKey = key + ":" + templateDescription.KeyToInfo[key];
                        returnObject.SetField(fieldName, ProcessFieldByParsedResultNode(Convertion.ToString(returnObject.GetField(fieldName)), templateKey, valueForProcess));
                    }
                }
                // ставим само значение ключа шаблона - например ситуация с SerialNumber. Не участвует в обработке полей (UnknowProperties, Quantity)
                returnObject.SetField(key, valueForProcess);
            }
            return returnObject;
        }

        private string ProcessFieldByParsedResultNode(string currentValue, string templateKey, string templateValue)
        {
            // String.Replace is ordinal and case-sensitive and replaces every occurrence. A value
            // without the placeholder is returned unchanged.
            return currentValue.Replace("{" + templateKey + "}", templateValue);
        }

        //
        // Вызываются переопределениями классов наследников
        //
        protected virtual SQLiteQueryableCollection<TModel> GetAllTemplatedRecords()
        {
            // The base returns null, so without an override the SQL result is returned without
            // template matching.
            return null;
        }

        protected virtual IEnumerable<string> GetObjectTemplatedFields()
        {
            // No templated fields by default, so templated objects only receive their key fields.
            return new List<string>();
        }

        protected virtual List<string> GetAdditionalValidFields()
        {
            // LocatedIn is accepted in where expressions besides the schema fields, so such
            // queries still run against SQLite.
            return new List<string>() { "LocatedIn" };
        }
    }

    /// <summary>
    /// Walks the collection by index. Count is read on every step, so for an SQL collection it is
    /// the query's row count or the table total.
    /// </summary>
    public class SQLiteQueryableCollectionEnumerator<TModel> : IEnumerator where TModel : Expandable
    {
        private SQLiteQueryableCollection<TModel> _collection;
        private int _index = -1;

        public SQLiteQueryableCollectionEnumerator(SQLiteQueryableCollection<TModel> collection)
        {
            this._collection = collection;
        }

        public object Current
        {
            get
            {
                if (_collection == null)
                    throw new NullReferenceException(LR.Get("Enumerator created for a null object"));
                if (_index < 0 || _index >= _collection.Count)
                    throw new IndexOutOfRangeException(LR.Get("The enumerator does not point to any element of the collection."));
                // Every read of Current fetches through the collection's indexer, and the element
                // is not cached.
                return _collection[_index];
            }
        }

        public bool MoveNext()
        {
            // Once past the end the index stops growing, so further MoveNext calls keep returning
            // false until Reset.
            if (_index >= _collection.Count)
                return false;
            _index++;
            if (_index >= _collection.Count)
                return false; 
            return true;
        }

        public void Reset()
        {
            _index = -1;
        }
    }//end SQLiteQueryableCollectionEnumerator
}
