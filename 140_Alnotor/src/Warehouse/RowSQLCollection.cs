#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

using Alnotor.Parsing;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.SQLite;

#endregion

namespace Alnotor.Warehouse {
  /// <summary>
  /// Серверная часть таблицы документа.
  /// </summary>
  [ComVisible(false)]
  public class RowSQLCollection : RowCollection, IQueryable, IList {
    #region Fields

    SQLiteTableFile _tableFile = null;
    SQLiteQueryData _query = null;
    bool _ownsTableFile = true;

    #endregion // Fields

    /// <summary>
    /// Создать серверную часть таблицы документа.
    /// </summary>
    public RowSQLCollection(DocumentTable table)
      : base() {
      this.internalSetTable(table);
      // The public constructor always ends with a query over the whole table.
      VerifyQueryNotNull();
    }

    /// <summary>
    /// Создать серверную часть таблицы документа.
    /// </summary>
    protected RowSQLCollection(DocumentTable table, SQLiteQueryData query, SQLiteTableFile tableFile)
      : base() {
      // Selections pass in a ready query and a shared file, so no default query is built here.
      this.internalSetTable(table);
      this._tableFile = tableFile;
      this._ownsTableFile = false;
      this._query = query;
    }

    #region IDisposable
    /// <summary>
    /// деструктор
    /// </summary>
    ~RowSQLCollection() {
      this.Dispose();
    }

    /// <summary>
    /// Освободить ресурсы.
    /// </summary>
    public override void Dispose() {
      // _tableFile is set to null so a second Dispose call does nothing.
      if (_tableFile != null) {
        if (_ownsTableFile) {
          _tableFile.Dispose();
        }
        _tableFile = null;
      }
    }
    #endregion //IDisposable

    #region private

    /// <summary>
    /// Проверить выполнен ли запрос и, если нет, то выполнить его.
    /// </summary>
    void VerifyQueryNotNull() {
      if (_query == null) {
        //Создать запрос и выполнить его.
        SQLiteTableQueryDataBuilder queryBuilder = new SQLiteTableQueryDataBuilder(this.ParentTable.Name, this.TableFile);
        _query = queryBuilder.MakeQuery(null, null, new DocumentQuery());
      }
    }

    #endregion //private

    #region serversites

    /// <summary>
    /// Получить файл серверной части таблицы.
    /// </summary>
    SQLiteTableFile TableFile {
      get {
        if (_tableFile == null) {
          // The file is opened on first use in read-write mode from the Tables folder under the
          // documents path.
          _tableFile = GetTableFile(this.ParentTable.Info);
          _ownsTableFile = true;
        }
        return _tableFile;
      }
    }

    /// <summary>
    /// Получить файл таблицы по информации о таблице.
    /// </summary>
    /// <param name="info">Информация о таблице.</param>
    static SQLiteTableFile GetTableFile(DocumentTableInfo info) {
      return SQLiteFile.GetEnvironmentTableFile(Path.Combine(PathConfiguration.DocumentsPath, "Tables"), info, SQLiteFile.OpenType.ReadWrite);
    }

    /// <summary>
    /// Обновить значения полей записи.
    /// </summary>
    /// <param name="row">Строка для которой нужно обновить значения.</param>
    public void UpdateFieldValue(Row row) {
      this.TableFile.EnvironmentTable.UpdateRow(row);
    }
    /// <summary>
    /// Обновить значения полей записи.
    /// </summary>
    /// <param name="info">Информация о таблице для обновления..</param>
    /// <param name="row">Строка для которой нужно обновить значения.</param>
    public static void UpdateFieldValue(DocumentTableInfo info, Row row) {
      SQLiteTableFile tableFile = GetTableFile(info);
      tableFile.EnvironmentTable.UpdateRow(row);
    }
    /// <summary>
    /// Обновить значения полей всех строк коллекции.
    /// </summary>
    /// <param name="fieldName">Имя поля.</param>
    /// <param name="value">Значение поля.</param>
    public override void SetField(string fieldName, object value) {
      // With no table file on disk there are no rows to update, so the call does nothing.
      if (!this.TableFile.FileExists) {
        return;
      }
      //Создать новый объект информации о запросе.
      SQLiteQueryInfo info = null;
      if (_query != null) {
        info = _query.GetInfo();
      }

      // Обновить значения полей строк.
      this.TableFile.EnvironmentTable.Update(fieldName, value, info);
      // The query's cache is reset after the update so that rows read later do not show the old
      // field values.
      if (_query != null)
        _query.ResetCache();
    }
    /// <summary>
    /// Получить строку с заданным значением поля.
    /// </summary>
    /// <param name="fieldName">Имя поля.</param>
    /// <param name="fieldValue">Значение поля.</param>
    /// <returns>Строка с заданным значением поля.</returns>
    Row SelectField(string fieldName, object fieldValue) {
      // Создать конструктор запроса.
      SQLiteTableQueryDataBuilder queryBuilder = new SQLiteTableQueryDataBuilder(this.ParentTable.Name, this.TableFile);
      // Создать запрос.
      using (SQLiteQueryDataPageRetriever retriever = queryBuilder.GetRetrieverByFieldValue(_query, fieldName, fieldValue)) {
        // Получить значения требуемых полей.
        object records = retriever.GetFirstRecord();
        if (records == null) {
          return null;
        }

        List<SQLiteFieldValue> values = records as List<SQLiteFieldValue>;

        // Создать строку и вернуть её.
        Row row = SQLiteTableCommon.GetRowFromValues(this.TableFile.TableInfo.Name, values);
        row.InternalSetRowCollection(this);
        return row;
      }
    }
    /// <summary>
    /// Выбрать строки удовлеворяющие заданным условиям.
    /// </summary>
    /// <param name="localScope">Скоуп с переменными, используемыми в условиях.</param>
    /// <param name="dq">Условия для строк.</param>
    RowSQLCollection PerformSelectLines(ILocalScope localScope, DocumentQuery dq) {
      // When the file is missing, this same collection is returned instead of a new filtered one.
      if (!this.TableFile.FileExists) {
        return this;
      }

      //Создать конструктор запроса.
      var queryBuilder = new SQLiteTableQueryDataBuilder(this.ParentTable.Name, this.TableFile);
      var newQuery = queryBuilder.MakeQuery(_query, localScope, dq);

      // The new collection shares this open table file. Its query is built on the current one, so
      // repeated selections narrow the result further.
      return new RowSQLCollection(this.ParentTable as DocumentTable, newQuery, this.TableFile);
    }

    /// <summary>
    /// Выбрать строки удовлеворяющие заданным условиям.
    /// </summary>
    /// <param name="localScope">Скоуп с переменными, используемыми в условиях.</param>
    /// <param name="dq">Условия для строк.</param>
    public override ICollection SelectLines(ILocalScope localScope, DocumentQuery dq) {
      return this.PerformSelectLines(localScope, dq);
    }

    /// <summary>
    /// Выбрать первую строку, удовлеворяющую заданным условиям.
    /// </summary>
    /// <param name="localScope">Скоуп с переменными, используемыми в условиях.</param>
    /// <param name="dq">Условия для строк.</param>
    public override object SelectLine(ILocalScope localScope, DocumentQuery dq) {
      var rows = this.PerformSelectLines(localScope, dq);
      // The whole filtered query is built and counted before the first row is taken.
      if (rows.Count == 0) {
        return null;
      }

      return rows.GetAt(0);
    }

    /// <summary>
    /// Удалить строки, удовлеворяющие заданным условиям.
    /// </summary>
    /// <remarks>
    /// Количество удалённых строк.
    /// </remarks>
    /// <param name="localScope">Скоуп с переменными, используемыми в условиях.</param>
    /// <param name="dq">Условия для строк.</param>
    public override int DeleteLines(ILocalScope localScope, DocumentQuery dq) {
      // DeleteLines returns 0, with nothing removed, when the table is unavailable or its file
      // does not exist.
      if (this.TableFile == null || this.TableFile.EnvironmentTable == null) {
        Log.Write(string.Format("Не удалось удалить из SQL таблицы строки. TableFile пустой.", new object[0]), Log.LogType.Error);
        return 0;
      }
      if (!this.TableFile.FileExists) {
        return 0;
      }

      string where;
      List<DocumentQueryInternalParameter> parameters;
      SQLiteTableQueryDataBuilder.GetCreateTableWhereParams(localScope, dq, this.TableFile.EnvironmentTable.TableInfo, this._query, out where, out parameters);
      return this.TableFile.EnvironmentTable.RemoveRows(where, parameters);
    }
    /// <summary>
    /// Добавить запись в конец коллекции.
    /// </summary>
    /// <param name="row">Значение добавляемой строки.</param>
    public override int Add(Row row) {
      // Add returns -1 when the table is unavailable or writing throws (the exception is logged),
      // and 0 on success. It never returns the row's position.
      if (this.TableFile == null || this.TableFile.EnvironmentTable == null) {
        return -1;
      }

      // Кэш для информации о полях.
      SQLiteTableCommon.FieldInfoCache cache = new SQLiteTableCommon.FieldInfoCache();
      try {
        // Записать строку.
        this.TableFile.EnvironmentTable.AddRow(row, cache);
      } catch (Exception e) {
        Log.Write(e);
        return -1;
      }
      return 0;
    }
    /// <summary>
    /// Удалить запись.
    /// </summary>
    /// <param name="row">Номер удаляемой строки.</param>
    public override void Remove(Row row) {
      if (this.TableFile == null || this.TableFile.EnvironmentTable == null) {
        Log.Write(string.Format("Не удалось удалить из SQL таблицы строку. TableFile пустой.", new object[0]), Log.LogType.Error);
        return;
      }
      // Удалить запись с заданным номером.
      RowCollection rows = new RowCollection();
      // The single row is wrapped in a collection so the batch RemoveRows can be reused.
      rows.Add(row);
      this.TableFile.EnvironmentTable.RemoveRows(rows);
    }
    /// <summary>
    /// Удалить заданный диапазон строк.
    /// </summary>
    /// <param name="rows">Строки для удаления.</param>
    /// <returns>Общее количество удаленных строк.</returns>
    public override int Remove(RowCollection rows) {
      if (this.TableFile == null || this.TableFile.EnvironmentTable == null) {
        Log.Write(string.Format("Не удалось удалить из SQL таблицы строки. TableFile пустой.", new object[0]), Log.LogType.Error);
        return 0;
      }
      //Проверить тип переданной коллекции
      object tableRowCollection = rows as RowSQLCollection;
      // A RowSQLCollection argument is removed through its own WHERE expression in one statement,
      // not row by row.
      if (tableRowCollection != null) {
        SQLiteQueryData queryData = (tableRowCollection as RowSQLCollection)._query;

        if (queryData == null) {
          return 0;
        }
        //Получить выражение условия
        string whereExpression = queryData.WhereExpression;

        // An argument with no filter removes nothing and returns 0. It does not empty the table.
        if (string.IsNullOrEmpty(whereExpression)) {
          return 0;
        }
        //Удалить строки
        return this.TableFile.EnvironmentTable.RemoveRows(whereExpression, queryData.ParamList);
      }

      // Remote proxy collections are skipped. For other collections the count is read before
      // removal, and that count is the value returned.
      if (!rows.IsRemoteProxyCollection) {
        int crows = rows.Count;
        this.TableFile.EnvironmentTable.RemoveRows(rows);
        return crows;
      } else {
        return 0;
      }
    }

    /// <summary>
    /// Возвращает N символов
    /// </summary>
    /// <param name="fieldName"></param>
    /// <param name="charIndex"></param>
    public IList<string> GetNChars(string fieldName, int charIndex) {
      DocumentQuery dq = new DocumentQuery();
      SQLiteTableQueryDataBuilder queryBuilder = new SQLiteTableQueryDataBuilder(this.ParentTable.Name, this.TableFile);

      // Inner double quotes are doubled, following SQL identifier quoting. For example, a"b
      // becomes "a""b". A null name is treated as empty.
      string quotedFieldName = "\"" + (fieldName ?? string.Empty).Replace("\"", "\"\"") + "\"";
      // SQLite SUBSTR counts from 1, so the zero-based charIndex is shifted. For example,
      // charIndex 0 gives SUBSTR(field,1,1), the first character. DISTINCT returns each character
      // only once.
      SQLiteField field = new SQLiteField(string.Format("DISTINCT(SUBSTR({0},{1},1))", quotedFieldName, charIndex + 1), typeof(string), false, false, false);
      SQLiteField[] fields = new SQLiteField[] { field };
      List<List<SQLiteFieldValue>> jsonRows = queryBuilder.CreateLowLevelFieldsRetriever(_query, null, fields).GetAll();
      List<string> inRows = new List<string>();
      foreach (List<SQLiteFieldValue> row in jsonRows) {
        // Each result row holds exactly one value, the single computed field requested above.
        inRows.Add(row[0].FieldValue.ToString());
      }
      return inRows;
    }
    /// <summary>
    /// Получить номер строки.
    /// </summary>
    /// <param name="row">Значение строки, для которой нужно получить номер строки.</param>
    public override int IndexOf(Row row) {
      if (String.IsNullOrEmpty(row.Uid)) {
        throw new Exception(Alnotor.LR.Get("The Row object does not contain a unique identifier."));
      }
      //Ищем необходимую строку в соответствии с информацией о формате хранения
      Row foundRow = null;
      // Tables with a __UID__ column are searched by it. Otherwise the Uid is in the older form
      // and is mapped to a ROWID.
      if (this.TableFile.EnvironmentTable.HasUIDField) {
        foundRow = SelectField("__UID__", row.Uid);
      } else {
        foundRow = SelectField("ROWID", SQLiteTableCommon.GetROWIDFromOldUID(row.Uid));
      }

      // A row missing from the table returns -1 before any position lookup.
      if (foundRow == null) {
        return -1;
      }

      //Создать конструктор запроса
      SQLiteTableQueryDataBuilder queryBuilder = new SQLiteTableQueryDataBuilder(this.ParentTable.Name, this.TableFile);
      //Получить или сделать запрос

      SQLiteQueryData theQuery = this._query;

      // Without a query, the position is taken from an unfiltered query over the whole table. It
      // is built locally, so _query stays null.
      if (theQuery == null) {
        //Создать запрос и выполнить его.
        theQuery = queryBuilder.MakeQuery(null, null, new DocumentQuery());
      }

      // поищем номер строки с таким же UID
      int result = -1;
      if (this.TableFile.EnvironmentTable.HasUIDField) {
        // A row can exist in the file but lie outside this view's filter. In that case it is not
        // found here and the result is forced to -1.
        if (null == theQuery.FindRowByFieldValue("__UID__", foundRow.Uid, ref result)) {
          result = -1;
        }
      } else {
        if (null == theQuery.FindRowByFieldValue("ROWID", SQLiteTableCommon.GetROWIDFromOldUID(foundRow.Uid), ref result)) {
          result = -1;
        }
      }

      return result;
    }
    /// <summary>
    /// Проверить наличие заданной строки в коллекции.
    /// </summary>
    /// <param name="row">Значение строки, которую необходимо проверить.</param>
    public override bool Contains(Row row) {
      if (String.IsNullOrEmpty(row.Uid)) {
        throw new Exception(Alnotor.LR.Get("The Row object does not contain a unique identifier."));
      }
      //Ищем необходимую строку в соответствии с информацией о формате хранения
      Row foundRow = null;
      if (this.TableFile.EnvironmentTable.HasUIDField) {
        foundRow = SelectField("__UID__", row.Uid);
      } else {
        foundRow = SelectField("ROWID", SQLiteTableCommon.GetROWIDFromOldUID(row.Uid));
      }

      return foundRow != null;
    }
    /// <summary>
    /// Удалить все строки.
    /// </summary>
    public override void Clear() {
      base.Clear();

      // The file is deleted only for an unfiltered view. A filtered view keeps the file, and only
      // base.Clear runs.
      if (_query == null || string.IsNullOrEmpty(_query.WhereExpression)) {
        //Удалить файл таблицы.
        if (this.TableFile.FileExists) {
          var filename = this.TableFile.FileName;
          // Connections to the file are closed under a table lock before deleting, because Windows
          // will not delete a file that still has open handles. The release is in finally so a
          // failed delete does not leave the table locked.
          SQLiteConnectionPool.Instance.LockTableAndCloseConnections(filename);
          try {
            SQLiteConnectionPool.Instance.CloseConnections(filename);
            File.Delete(filename);
          } finally {
            SQLiteConnectionPool.Instance.ReleaseTableWrite(filename); 
          }
          
        }
        // Dropping the file object makes the next TableFile access open the table again through
        // GetTableFile.
        _tableFile = null;
      }
    }
    #endregion //serversites

    /// <summary>
    /// Получить объект строки по заданному номеру.
    /// </summary>
    /// <param name="index">Порядковый номер строки.</param>
    protected override Row GetAt(int index) {
      if (!this.TableFile.FileExists) {
        return null;
      }
      // The query is created lazily, so the first GetAt on an unfiltered view builds a query over
      // the whole table. The index is a position within that query's result.
      this.VerifyQueryNotNull();
      var record = _query.GetRow(index);

      //Создать строку и вернуть её.
      Row row = SQLiteTableCommon.GetRowFromValues(this.TableFile.TableInfo.Name, record);
      row.InternalSetRowCollection(this);
      row.Index = index;
      return row;
    }
    /// <summary>
    /// Выбрать строки с заданным значением поля.
    /// </summary>
    /// <param name="fieldName">Имя поля.</param>
    /// <param name="value">Значение поля.</param>
    public override RowCollection FindByField(string fieldName, object value) {
      if (!this.TableFile.FileExists) {
        return new RowCollection();
      }
      ILocalScope localScope = new ActionSessionTemp(ActionSession.ActiveSession, new string[] { "__val__" });
      localScope.SetVariableValue("__val__", value);
      //Создать экземпляр задания.
      DocumentQuery dq = new DocumentQuery();
      // Указать какое значение мы ищем.
      dq.WhereExpression = string.Format("Item.{0}==__val__", fieldName);
      return PerformSelectLines(localScope, dq);
    }
    /// <summary>
    /// Выбрать первую строку с заданным значением поля.
    /// </summary>
    /// <param name="fieldName">Имя поля.</param>
    /// <param name="value">Значение поля.</param>
    public override Row FindFirstByField(string fieldName, object value) {
      if (!this.TableFile.FileExists) {
        return null;
      }
      return SelectField(fieldName, value);
    }
    /// <summary>
    /// Количество строк в коллекции.
    /// </summary>
    public override int Count {
      get {
        if (!this.TableFile.FileExists) {
          return 0;
        }
        // Without a query, the count comes straight from the table's record count and no query is
        // run.
        if (_query == null) {
          return (int)this.TableFile.EnvironmentTable.RecordsCount;
        }
        return _query.RowCount;
      }
    }
    /// <summary>
    /// Получить перечислитель для коллекции.
    /// </summary>
    /// <returns></returns>
    public override IEnumerator GetEnumerator() {
      // Remote proxy collections are expanded through CollectionBaseEnumerator. Other collections
      // read rows on demand by index.
      if (this.IsRemoteProxyCollection) //если это прокси-представление, раскрываем полностью
      {
        return new CollectionBaseEnumerator(this);
      }
      return new RowSQLCollectionEnumerator(this);
    }

    /// <summary>
    /// Раскрыть коллекцию целиком в память.
    /// Воспринимать этот метод как эвристику: раскрытие всей коллекции может пройти гладко, а может и нет.
    /// В случае возникновения ошибки - искать ошибку в этом методе (часто проблемы здесь из-за неподдерживаемых фильтров)
    /// </summary>
    public override RowCollection Pump() {
      // создаём строку запроса
      DocumentQuery dq = new DocumentQuery();
      SQLiteTableQueryDataBuilder queryBuilder = new SQLiteTableQueryDataBuilder(this.ParentTable.Name, this.TableFile);

      // The empty DocumentQuery adds no condition, so only this view's own filter applies. Rows
      // are numbered from 0 and attached to the new in-memory collection.
      List<List<SQLiteFieldValue>> jsonRows = queryBuilder.CreateQueryRetriever(_query, null, dq).GetAll();
      RowCollection retval = new RowCollection();
      retval.internalSetTable(this.ParentTable);
      int ind = 0;
      foreach (List<SQLiteFieldValue> record in jsonRows) {
        //Создать строку и вернуть её.
        Row row = SQLiteTableCommon.GetRowFromValues(this.TableFile.TableInfo.Name, record);
        row.InternalSetRowCollection(retval);
        row.Index = ind;
        retval.Add(row);
        ind++;
      }
      return retval;
    }

    #region IList overridings

    int System.Collections.IList.IndexOf(object obj) {
      Row r = obj as Row;
      // Objects that are not a Row give -1 rather than an exception.
      if (r == null) {
        return -1;
      }

      return this.IndexOf(r);
    }
    #endregion //IList overridings
  }
  /// <summary>
  /// Перечислитель коллекции RowCollection. Используется при
  /// рассматривании результата запросов к серверной части с использованием SELECT.
  /// </summary>
  public class RowSQLCollectionEnumerator : IEnumerator {

    #region Fields
    private RowSQLCollection _coll;
    private int _index = -1;

    #endregion //Fields
    /// <summary>
    /// определяем перечислитель для коллекции
    /// </summary>
    public RowSQLCollectionEnumerator(RowSQLCollection coll) {
      _coll = coll;
    }
    #region public
    /// <summary>
    /// Возвращает текущий объект
    /// </summary>
    public object Current {
      get {
        if (_coll == null) {
          throw new NullReferenceException(Alnotor.LR.Get("Enumerator created for a null object"));
        }
        if (_index < 0 || _index >= _coll.Count) {
          throw new IndexOutOfRangeException(Alnotor.LR.Get("The enumerator does not point to any element of the collection."));
        }
        return _coll[_index];
      }
    }
    /// <summary>
    /// Перемещает указатель к следующему объекту в collection
    /// </summary>
    public bool MoveNext() {
      // Once the index has passed the end it stays there, so repeated calls keep returning false.
      if (_index >= _coll.Count) {
        return false; // конец перечисления
      }
      _index++;
      if (_index >= _coll.Count) {
        return false; // конец перечисления
      }
      return true;
    }
    /// <summary>
    /// Возвращает указатель к начальному положению.
    /// </summary>
    public void Reset() {
      _index = -1;
    }

    #endregion //public
  }
}
